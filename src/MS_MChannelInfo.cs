/*
 * Decodes a 30-byte channel summary: a two-byte option number, three 64-bit amounts and a 32-bit
 * user count, read in that order from the given offset. The returned offset points past the count,
 * so a caller reading a list of channels can pass it straight to the next entry's ReadContents.
 */
using UnityEngine;
using System.Collections;

public class MS_MChannelInfo 
{
    public ushort               wTableOptionNo;
    public long                 n64SmallMoney;
    public long                 n64BigMoney;
    public long                 n64JackpotMoney;
	public int					nUserCnt;

    // packet READ
    public virtual int ReadContents(byte[] buff, int index)
    {
        wTableOptionNo = System.BitConverter.ToUInt16(buff, index); index += 2;
        n64SmallMoney     = System.BitConverter.ToInt64(buff, index); index += 8;
        n64BigMoney          = System.BitConverter.ToInt64(buff, index); index += 8;
        n64JackpotMoney   = System.BitConverter.ToInt64(buff, index); index += 8;
        nUserCnt = System.BitConverter.ToInt32(buff, index); index += 4;
        
        return index;
    }

    // packet WRITE
    public virtual void WriteContents(System.Collections.ArrayList buffer)
    {
    }
}
