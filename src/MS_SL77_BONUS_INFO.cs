/*
 * Decodes a step byte, three pack bytes, three type bytes and a bet, 11 bytes in all, with the bet
 * read last.
 */
using UnityEngine;
using System;

[Serializable]
public class MS_SL77_BONUS_INFO
{
	/// <summary>
	/// The tens digit gives the stage and the units digit is 0 for stand or 1 for end, so 21 is
	/// stage two ended; every value fits in the step byte.
	/// </summary>
	public enum BONUS_STEP	{ BONUS_OFF = 0, BONUS_REDY = 1, BONUS_1st_Stand = 10, BONUS_1st_End = 11, BONUS_2st_Stand = 20, BONUS_2st_End = 21, BONUS_3st_Stand = 30, BONUS_3st_End = 31 }
	public enum BONUS_TYPE { NONE = 0, MONEY, FREESPIN }

	public byte 		bBonusStep;
	public uint 		dwBetMoney;
	public byte[] 		bPresentPack 	= new byte[3];
	public byte[]		bPresentType	= new byte[3];	

	public MS_SL77_BONUS_INFO() {}

	public int ReadContents( byte[] buff, int index )
	{
		int i = 0;

		//BonusInfo//////////////////////////////////////////////
		bBonusStep		 = buff[index];
		index 			+= 1;

		for(i = 0 ; i < bPresentPack.Length ; ++i)
		{
			bPresentPack[i] = buff[index];
			index++;
		}

		for(i = 0 ; i < bPresentType.Length ; ++i)
		{
			bPresentType[i] = buff[index];
			index++;
		}

		dwBetMoney 		 = BitConverter.ToUInt32(buff, index);
		index 		 	+= sizeof(uint);
	           
		return index;
	}

}
