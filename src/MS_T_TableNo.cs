/*
 * Reads a 6-byte pairing of a 32-bit user number with a two-byte table number.
 */
using UnityEngine;

public class MS_T_TableNo
{
   public int				nUserNo;
   public ushort			wTableNo;

    public int ReadContents(byte[] buff, int index)
    {
        nUserNo = System.BitConverter.ToInt32(buff, index); index += 4;
        wTableNo = System.BitConverter.ToUInt16(buff, index); index += 2;

        return index;
    }
}
