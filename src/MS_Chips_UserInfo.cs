/*
 * Reads a 12-byte pair, a 32-bit user number and a 64-bit chip count, and returns the following
 * offset.
 */
using UnityEngine;

public class MS_Chips_UserInfo 
{
	public int		nUserNo;
	public long		n64Chips;

    public int ReadContents(byte[] buff, int index)
    {
        nUserNo         = System.BitConverter.ToInt32(buff, index); index += 4;
        n64Chips        = System.BitConverter.ToInt64(buff, index); index += 8;

        return index;
    }
}
