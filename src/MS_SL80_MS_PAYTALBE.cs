/*
 * Reads the SL80 pay table row by row, sized from FPDefineSL80, in host byte order. 13 × 5 = 65
 * uints, or 260 bytes, are consumed.
 */
using UnityEngine;

public class MS_SL80_MS_PAYTALBE
{
	public uint[,] dwPayTable = new uint[FPDefineSL80.SL80_MARK_IN_WHEEL, FPDefineSL80.SL80_NUM_OF_WHEEL];

	public MS_SL80_MS_PAYTALBE()
	{
		
	}

	public int ReadContents(byte[] buff, int index)
	{
		int i = 0;
		int j = 0;
		
		for(i = 0; i < FPDefineSL80.SL80_MARK_IN_WHEEL; i++)
		{
			for(j = 0; j < FPDefineSL80.SL80_NUM_OF_WHEEL; j++)
			{
				dwPayTable[i, j] = System.BitConverter.ToUInt32(buff, index);
				index += 4;
			}
		}
		return index;
	}
}
