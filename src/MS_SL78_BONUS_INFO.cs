/*
 * Decodes a 64-bit bet, unlike the 32-bit bets of the other bonus records, then four pack bytes,
 * 12 bytes in all.
 */
using UnityEngine;
using System;

[Serializable]
public class MS_SL78_BONUS_INFO
{
	public enum BONUS_TYPE { NONE = 0, MONEY}

	public Int64 		dwBetMoney;
	public byte[] 		bPresentPack 	= new byte[FPDefineSL78.SL78_PRESENT_PACK];	// Bonus Multiply			

	public MS_SL78_BONUS_INFO() {}

	public int ReadContents( byte[] buff, int index )
	{
		dwBetMoney 	 = BitConverter.ToInt64(buff, index);
		index 		+= sizeof(Int64);

		for(int i = 0 ; i < bPresentPack.Length ; ++i)
		{
			bPresentPack[i] = buff[index];
			index++;
		}

		return index;
	}
}
