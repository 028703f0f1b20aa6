/*
 * Client request whose only body is an 8-byte signed amount written by WriteContent. ReadContent
 * consumes nothing and leaves the index where it was.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;

public class MPCS_ACCOUNT_WITHDRAW : HS_PK_HEADER
{
    public Int64 n64Account;    

    public MPCS_ACCOUNT_WITHDRAW() { }

    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }


    public override void WriteContent(ArrayList buffer)
    {
        buffer.AddRange(BitConverter.GetBytes(n64Account));
    }
}
