/*
 * Reads a 13-byte chip update made of a 32-bit user number, a one-byte update type and a 64-bit
 * chip amount.
 */
using UnityEngine;

public class MS_T_ChipUpdate 
{
	public int					nUserNo;
	public byte					bUpdateType;
	public long					n64Chips;

    public int ReadContents(byte[] buff, int index)
    {
        nUserNo = System.BitConverter.ToInt32(buff, index); index += 4;
        bUpdateType = buff[index]; index++;
        n64Chips = System.BitConverter.ToInt64(buff, index); index += 8;

        return index;
    }
}
