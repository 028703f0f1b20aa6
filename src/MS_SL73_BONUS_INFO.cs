/*
 * Decodes a bet and three multiplier bytes, 7 bytes in all, into a bonus amount per index.
 */
using UnityEngine;
using System;


[Serializable]
public class MS_SL73_BONUS_INFO
{
	public uint 		dwBetMoney;
	public byte[] 		bPresentMultiply 	= new byte[FPDefineSL73.SL73_PRESENT_PACK];	// Bonus Multiply


	public MS_SL73_BONUS_INFO() {}

	public Int64 GetBonusMoney(byte bIdx) 
	{
		// The multiplier is in tenths: a bet of 1000 at 15 pays 1500, and integer division
		// truncates, so a bet of 3 at 5 pays 1.
		return ((0 <= bIdx && bIdx < FPDefineSL73.SL73_PRESENT_PACK)) ? (dwBetMoney * bPresentMultiply[bIdx] / 10) : 0;
	}

	public int ReadContents( byte[] buff, int index )
	{
		dwBetMoney 	 = BitConverter.ToUInt32(buff, index);
		index 		+= sizeof(uint);

		for(int i = 0 ; i < bPresentMultiply.Length ; ++i)
		{
			bPresentMultiply[i] = buff[index];
			index++;
		}

		return index;
	}
}
