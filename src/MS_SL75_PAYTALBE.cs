/*
 * Reads an 11-mark by 3-wheel grid of uints, 132 bytes, mark by mark, and returns the offset past
 * it.
 */
using UnityEngine;
using System;

// Paytable of Money&Scatter
public class MS_SL75_PAYTALBE
{
	public uint[,] 		dwPayTable = new uint[FPDefineSL75.SL75_MARK_IN_WHEEL, FPDefineSL75.SL75_NUM_OF_WHEEL];
	
	public MS_SL75_PAYTALBE() {}

	public int ReadContents( byte[] buff, int index )
	{
		int i = 0;
		int j = 0;

		for(i = 0 ; i < FPDefineSL75.SL75_MARK_IN_WHEEL ; ++i)
		{
			for(j = 0 ; j < FPDefineSL75.SL75_NUM_OF_WHEEL ; ++j)
			{
				// Each value is read in the machine's byte order.
				dwPayTable[i, j] = BitConverter.ToUInt32(buff, index);
				index += 4;
			}
		}

		return index;
	}
}
