/*
 * Decodes a free-spin bonus record from a byte buffer. ReadContents copies the type byte and then
 * the count array in order, and returns the next unread offset.
 */
using UnityEngine;

public class MS_SL87_BONUS_INFO
{
    public byte bFreeSpinType;
    public byte[] bFreeSpinCount = new byte[FPDefineSL87.SL87_FREESPIN_KIND];


    public MS_SL87_BONUS_INFO()
	{

	}

	/// <summary>
	/// Reads a type byte and then 14 count bytes.
	/// </summary>
	public int ReadContents(byte[] buff, int index)
	{
        int i = 0;

        bFreeSpinType = buff[index];
        index++;

        for (i = 0; i < bFreeSpinCount.Length; i++)
        {
            bFreeSpinCount[i] = buff[index];
            index++;
        }

		return index;
	}
}
