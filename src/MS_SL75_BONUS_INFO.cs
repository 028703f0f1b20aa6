/*
 * Decodes a bet, a 3×8 wheel board, three result indexes and a double-up value, 35 bytes in that
 * order.
 */
using UnityEngine;
using System;

[Serializable]
public class MS_SL75_BONUS_INFO
{
	public enum BONUS_TYPE { NONE = 0, MONEY, FREESPIN }

	public uint 		dwBetMoney;
	public uint			dwDoubleUp;
	/// <summary>
	/// Holds one row of eight entries per wheel, and bResultIndex holds one byte per wheel.
	/// </summary>
	public byte[,]		bWheelBoard = new byte[FPDefineSL75.SL75_NUM_OF_WHEEL, FPDefineSL75.SL75_PRESENT_PACK];
	public byte[] 		bResultIndex = new byte[FPDefineSL75.SL75_NUM_OF_WHEEL];	

	public MS_SL75_BONUS_INFO() {}

	public int ReadContents( byte[] buff, int index )
	{
		int i = 0;
		int j = 0;

		dwBetMoney 	 = BitConverter.ToUInt32(buff, index);
		index 		+= sizeof(uint);

		for(i = 0 ; i < FPDefineSL75.SL75_NUM_OF_WHEEL ; ++i)
		{		
			for(j = 0 ; j < FPDefineSL75.SL75_PRESENT_PACK ; ++j)
			{
				bWheelBoard[i, j] = buff[index];
				index++;
			}
		}

		for(i = 0 ; i < bResultIndex.Length ; ++i)
		{
			bResultIndex[i] = buff[index];
			index++;
		}
		
		// Read last, even though it is declared second.
		dwDoubleUp				= BitConverter.ToUInt32(buff, index);
		index					+= 4;

		return index;
	}
}
