/*
 * Decodes a bet, four character bytes, a count and ten multiplier bytes, 19 bytes in that order,
 * and turns a chosen index into a bonus amount.
 */
using UnityEngine;
using System;


[Serializable]
public class MS_SL71_BONUS_INFO
{
	public uint 		dwBetMoney;					// Bonus Money
	public byte 		bPresentCnt;				// Choose Count
	public byte[] 		bCharacter			= new byte[FPDefineSL71.SL71_CHOOSE_CHARACTERS];
	public byte[] 		bPresent			= new byte[FPDefineSL71.SL71_CHOOSE_ROSES];		// Bonus Multiple


	public MS_SL71_BONUS_INFO() {}

	/// <summary>
	/// Returns the first character byte.
	/// </summary>
	public byte GetLife() {
		return bCharacter[0];
	}

	public Int64 GetBonusMoney(byte bIdx) 
	{
		// Accepts indexes 0–9; a bet of 50 with multiplier 3 gives 150, and any other index gives
		// 0.
		if(0 <= bIdx && bIdx < FPDefineSL71.SL71_CHOOSE_ROSES)
			return dwBetMoney * bPresent[bIdx];
		return 0;
	}

	public int ReadContents( byte[] buff, int index )
	{
		int i = 0;

		dwBetMoney 	 = BitConverter.ToUInt32(buff, index);
		index 		+= sizeof(uint);

		for(i = 0 ; i < bCharacter.Length ; ++i)
		{
			bCharacter[i] = buff[index];
			index++;
		}
		bPresentCnt	= buff[index];
		index++;

		for(i = 0 ; i < bPresent.Length ; ++i)
		{
			bPresent[i] = buff[index];
			index++;
		}

		return index;
	}
}
