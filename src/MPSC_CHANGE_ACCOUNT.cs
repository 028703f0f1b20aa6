/*
 * Server notice carrying two 8-byte signed amounts, the DB account first and the in-play money
 * second, for a 16-byte body. Nothing is written back.
 */
using System;
using System.Collections;

public class MPSC_CHANGE_ACCOUNT : HS_PK_HEADER
{
    public Int64 n64DBAccount;
    public Int64 n64InplayMoney;

    public MPSC_CHANGE_ACCOUNT() { }

    public override int ReadContent(byte[] buff, int index)
    {
        n64DBAccount = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);
        n64InplayMoney = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {

    }
}
