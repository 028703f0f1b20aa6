/*
 * Receive-only close reply: a signed seat byte followed by an 8-byte total account, making a
 * 9-byte body.
 */
using System;
using System.Collections;

public class MPSC_CONNECT_CLOSE_RES : HS_PK_HEADER
{
    public sbyte cSeat;//! 수행할사람
    public Int64 n64TotalAccount;//! 해당 Player 총 돈
    
    public MPSC_CONNECT_CLOSE_RES()  { }

    /// <summary>
    /// 읽어들인다.
    /// </summary>
    /// <param name="buff"></param>
    /// <returns></returns>
    public override int ReadContent(byte[] buff, int index)
    {
        cSeat = (sbyte)buff[index];
        index += sizeof(sbyte);
        // The account starts right after the single seat byte, at index + 1, with no padding
        // between them.
        n64TotalAccount = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);

		return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}
