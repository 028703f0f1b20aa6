/*
 * Decodes a bet, a step byte, a prize and a 4×9 slate, 45 bytes in all, and derives the prize and
 * multiplier from the slate's first cell.
 */
using UnityEngine;
using System;


[Serializable]
public class MS_SL72_BONUS_INFO
{
	public uint			dwBetMoney;									// Bonus Money
	public byte			bBonusStep;
	public uint			dwPrize;
	public byte[,]		bSlate		= new byte[FPDefineSL72.SL72_TREASURE_COUNT, FPDefineSL72.SL72_TREASURE_SELECT];	// Bonus Multiple


	public MS_SL72_BONUS_INFO() {}

	public void SetPrize(uint dwBetMoney)
	{
		// The parameter hides the field, so the prize uses the bet passed in, not the decoded one.
		dwPrize	= dwBetMoney * bSlate[0, 0];
	}

	public byte GetMultiply(byte bIdx) 
	{
		// Any index up to bBonusStep gets the first slate cell; at step 2, index 3 gives 0.
		return (bIdx > bBonusStep) ? (byte)0x00 : bSlate[0, 0];
	}

	public int ReadContents( byte[] buff, int index )
	{
		dwBetMoney 		 = BitConverter.ToUInt32(buff, index);
		index 			+= sizeof(uint);

		bBonusStep		 = buff[index];
		index++;

		dwPrize			 = BitConverter.ToUInt32(buff, index);
		index 			+= sizeof(uint);

		int i = 0;
		int j = 0;

		for(i = 0 ; i < bSlate.GetLength(0) ; ++i)
		{
			for(j = 0 ; j < bSlate.GetLength(1) ; ++j)
			{
				bSlate[i, j] = buff[index];
				index++;
			}
		}

		return index;
	}
}
