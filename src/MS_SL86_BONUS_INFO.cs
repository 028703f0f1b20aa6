/*
 * Decodes SL86 bonus information: a type byte followed by one free-spin count byte per kind, 1 + 5
 * = 6 bytes.
 */
using UnityEngine;

public class MS_SL86_BONUS_INFO
{
	public byte bSelectType;
    public byte[] bFreeSpinCount = new byte[FPDefineSL86.SL86_FREESPIN_KIND];

    public MS_SL86_BONUS_INFO()
	{

	}

	public int ReadContents(byte[] buff, int index)
	{
        bSelectType = buff[index];
		index++;

        for (int i = 0; i < bFreeSpinCount.Length; i++)
        {
            bFreeSpinCount[i] = buff[index];
            index++;
        }

		return index;
	}
}
