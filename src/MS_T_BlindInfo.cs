/*
 * Decodes a blind level set: a two-byte set number, an ante level byte, a level count byte, then
 * that many 32-bit big-blind values.
 */
using UnityEngine;

public class MS_T_BlindInfo 
{
	public ushort			wLevelSetNo;
	public byte				bAnteLevel;
	public byte				bLevelCount;
	public uint[]			dwBigBlind;

    public int ReadContents(byte[] buff, int index)
    {
        wLevelSetNo = System.BitConverter.ToUInt16(buff, index); index += 2;
        bAnteLevel = buff[index]; index++;
        bLevelCount = buff[index]; index++;

        // With a count of 0 no array is created, so dwBigBlind stays null on a new object. A count
        // of 3 reads 12 more bytes.
        if (bLevelCount > 0)
        {
            dwBigBlind = new uint[bLevelCount];
            for (int i = 0; i < bLevelCount; ++i)
            {
                dwBigBlind[i] = System.BitConverter.ToUInt32(buff, index); index += 4;
            }
        }

        return index;
    }
}
