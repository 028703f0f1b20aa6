/*
 * Reads the SL81 pay table and then the combo table from a byte buffer. The pay rows come from
 * SL81_MARK_IN_NORMAL (10), not from the wheel mark count.
 */
using UnityEngine;

public class MS_SL81_MS_PAYTALBE
{
	public uint[,] dwPayTable = new uint[FPDefineSL81.SL81_MARK_IN_NORMAL, FPDefineSL81.SL81_NUM_OF_WHEEL];
	public uint[] dwComboTable = new uint[FPDefineSL81.SL81_MAX_COMBO_COUNT];

	public MS_SL81_MS_PAYTALBE()
	{
		
	}

	public int ReadContents(byte[] buff, int index)
	{
		int i = 0;
		int j = 0;
		
		for(i = 0; i < FPDefineSL81.SL81_MARK_IN_NORMAL; i++)
		{
			for(j = 0; j < FPDefineSL81.SL81_NUM_OF_WHEEL; j++)
			{
				dwPayTable[i, j] = System.BitConverter.ToUInt32(buff, index);
				index += 4;
			}
		}

		// This read runs after the 10 × 5 pay table (200 bytes) and adds 7 × 4 = 28 bytes, so the
		// whole record is 228 bytes.
		for(i = 0; i < dwComboTable.Length; i++)
		{
			dwComboTable[i] = System.BitConverter.ToUInt32(buff, index);
			index += 4;
		}
		return index;
	}
}
