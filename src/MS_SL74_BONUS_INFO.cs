/*
 * Decodes a bet, eight multipliers, eight types and two counts, 22 bytes in all; it has no payout
 * helper.
 */
using UnityEngine;
using System;

// Dragon's Fire Bonus
[Serializable]
public class MS_SL74_BONUS_INFO
{
	public enum BONUS_TYPE { MONEY = 0, FREESPIN, MORE }

	public uint 		dwBetMoney;
	public byte			bPresentBaseCnt;
	public byte			bPresentTotalCnt;
	public byte[] 		bPresentMultiply 	= new byte[FPDefineSL74.SL74_PRESENT_PACK];	
	public byte[] 		bPresentType		= new byte[FPDefineSL74.SL74_PRESENT_PACK];

	public MS_SL74_BONUS_INFO() {}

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
		for(i = 0 ; i < bPresentType.Length ; ++i)
		{
			bPresentType[i] = buff[index];
			index++;
		}

		// In the buffer the two counts come after both arrays, even though they are declared
		// before them, so reads must keep this order.
		bPresentBaseCnt	= buff[index];
		index++;
		bPresentTotalCnt = buff[index];
		index++;

		return index;
	}
}
