/*
 * Reads the SL82 pay table, which has one row more than SL82_MARK_IN_NORMAL. That gives 11 rows by
 * 6 wheels, 66 uints, or 264 bytes.
 */
using UnityEngine;

public class MS_SL82_MS_PAYTALBE
{
	public uint[,] dwPayTable = new uint[FPDefineSL82.SL82_MARK_IN_NORMAL + 1, FPDefineSL82.SL82_NUM_OF_WHEEL];

	public MS_SL82_MS_PAYTALBE()
	{
		
	}

	public int ReadContents(byte[] buff, int index)
	{
		int i = 0;
		int j = 0;
		
		for(i = 0; i < FPDefineSL82.SL82_MARK_IN_NORMAL + 1; i++)
		{
			for(j = 0; j < FPDefineSL82.SL82_NUM_OF_WHEEL; j++)
			{
				dwPayTable[i, j] = System.BitConverter.ToUInt32(buff, index);
				index += 4;
			}
		}
		return index;
	}
}
