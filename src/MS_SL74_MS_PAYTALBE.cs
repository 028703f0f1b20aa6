/*
 * Reads an 11-mark by 5-wheel grid of uints, 220 bytes, mark by mark, and returns the offset past
 * it.
 */
using UnityEngine;
using System;

// Paytable of Money&Scatter
public class MS_SL74_MS_PAYTALBE
{
	public uint[,] 		dwPayTable = new uint[FPDefineSL74.SL74_MARK_IN_NORMAL, FPDefineSL74.SL74_NUM_OF_WHEEL];
	
	public MS_SL74_MS_PAYTALBE() {}

	public int ReadContents( byte[] buff, int index )
	{
		int i = 0;
		int j = 0;

		for(i = 0 ; i < FPDefineSL74.SL74_MARK_IN_NORMAL ; ++i)
		{
			for(j = 0 ; j < FPDefineSL74.SL74_NUM_OF_WHEEL ; ++j)
			{
				// Each value is read in the machine's byte order.
				dwPayTable[i, j] = BitConverter.ToUInt32(buff, index);
				index += 4;
			}
		}

		return index;
	}
}
