/*
 * Reads a 16-row by 5-wheel grid of uints, 320 bytes, with rows sized by MARK_IN_NORMAL rather
 * than MARK_IN_WHEEL.
 */
using UnityEngine;
using System;

// Paytable of Money&Scatter
public class MS_SL77_MS_PAYTALBE
{
	public uint[,] 		dwPayTable	= new uint[FPDefineSL77.SL77_MARK_IN_NORMAL, FPDefineSL77.SL77_NUM_OF_WHEEL];

	public MS_SL77_MS_PAYTALBE() {}

	public int ReadContents( byte[] buff, int index )
	{
		int i = 0;
		int j = 0;

		for(i = 0 ; i < FPDefineSL77.SL77_MARK_IN_NORMAL ; ++i)
		{
			for(j = 0 ; j < FPDefineSL77.SL77_NUM_OF_WHEEL ; ++j)
			{
				// Each value is read in the machine's byte order.
				dwPayTable[i, j] = BitConverter.ToUInt32(buff, index);
				index += 4;
			}
		}

		return index;
	}
}
