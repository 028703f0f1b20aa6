/*
 * Decodes a bet and five multiplier bytes, 9 bytes in all, and turns a chosen index into a bonus
 * amount.
 */
using UnityEngine;
using System;


[Serializable]
public class MS_SL70_BONUS_INFO
{
	public uint 		dwBetMoney;
	public byte[] 		bPresentMultiply 	= new byte[FPDefineSL70.SL70_MAX_PRESENT_PACK];	// Bonus Multiply


	public MS_SL70_BONUS_INFO() {}

	public Int64 GetBonusMoney(byte bIdx) 
	{
		// Pays only for indexes 0–2, even though five multipliers are stored; a bet of 100 with
		// multiplier 4 gives 400.
		return ((0 <= bIdx && bIdx < FPDefineSL70.SL70_PRESENT_PACK)) ? (dwBetMoney * bPresentMultiply[bIdx]) : 0;
	}

	public int ReadContents( byte[] buff, int index )
	{
		int i = 0;

		dwBetMoney 	 = BitConverter.ToUInt32(buff, index);
		index 		+= sizeof(uint);

		for(i = 0 ; i < bPresentMultiply.Length ; ++i)
		{
			bPresentMultiply[i] = buff[index];
			index++;
		}

		return index;
	}
}
