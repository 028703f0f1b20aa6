/*
 * Reads a 3-byte record: a two-byte level set number and a one-byte maximum level count.
 */
using UnityEngine;

public class MS_T_BlindSetInfo
{
	public ushort			wLevelSetNo;
	public byte				bMaxLevelCount;

    public int ReadContents(byte[] buff, int index)
    {
        wLevelSetNo = System.BitConverter.ToUInt16(buff, index); index += 2;
        bMaxLevelCount = buff[index]; index++;

        return index;
    }
}
