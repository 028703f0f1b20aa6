/*
 * Holds one result decoded from a byte buffer: two 5×4 symbol grids, seven break values, seven
 * per-line values, a combo byte and a special byte.
 */
using UnityEngine;
using System;


[Serializable]
public class MS_SL69_RESULT
{
	public byte		bCombo;
	public byte		bSpecial;
	public byte[,]	bSymbols			= new byte[5, 4];
	public byte[,]	bMarkedSymbols		= new byte[5, 4];
	public byte[]	bBreakSymbol_Result	= new byte[7];
	public ushort[]	wPowPerLine			= new ushort[7];

	public MS_SL69_RESULT() {}

	/// <summary>
	/// Reads 20 + 20 + 7 bytes, then seven ushorts, then two bytes, 63 bytes in all, so a read from
	/// index 0 returns 63. Each grid fills wheel by wheel, four entries per wheel.
	/// </summary>
	public int ReadContents( byte[] buff, int index )
	{
		int i = 0;
		int j = 0;

		for(i = 0 ; i < 5 ; ++i)
		{
			for(j = 0 ; j < 4 ; ++j)
			{
				bSymbols[i, j] = buff[index++];
			}
		}

		for(i = 0 ; i < 5 ; ++i)
		{
			for(j = 0 ; j < 4 ; ++j)
			{
				bMarkedSymbols[i, j] = buff[index++];
			}
		}

		for(i = 0 ; i < 7 ; ++i)
		{
			bBreakSymbol_Result[i] = buff[index++];
		}

		for(i = 0 ; i < 7 ; ++i)
		{
			// BitConverter reads in the machine's byte order.
			wPowPerLine[i] = BitConverter.ToUInt16(buff, index);
			index += sizeof(ushort);
		}

		bCombo						= buff[index++];
		bSpecial					= buff[index++];

		return index;
	}
}
