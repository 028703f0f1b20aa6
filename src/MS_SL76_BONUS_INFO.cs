/*
 * A base bonus record that holds only a bet, and two subclasses that read the bet plus their own
 * fields. The subclasses' ReadContents hide the base method rather than override it, so a call
 * through an MS_SL76_BONUS_INFO reference reads only the 4-byte bet.
 */
using UnityEngine;
using System;

[Serializable]
public class MS_SL76_BONUS_INFO
{
	// bigbonus bTileType
	public enum BONUS_TYPE { NONE = 0, MONEY, FREESPIN, RESPIN, BIG_CHANCE, ONE_MORE }

	public uint 		dwBetMoney;

	public MS_SL76_BONUS_INFO() {}

	public int ReadContents( byte[] buff, int index )
	{
		dwBetMoney 	 = BitConverter.ToUInt32(buff, index);
		index 		+= sizeof(uint);

		return index;
	}
}

[Serializable]
public class MS_SL76_BOARD_GAME : MS_SL76_BONUS_INFO
{
	public byte			bDiceCnt;
	public byte			bTileNum;
	public byte			bTileType;
	public byte			bTileValue;
	public byte			bAround;

	public MS_SL76_BOARD_GAME() {}

	public Int64 GetBonusMoney() 
	{
		// Type 1 equals BONUS_TYPE.MONEY: a bet of 20 on tile value 5 gives 100, and any other
		// type gives 0.
		return (bTileType == 1) ? (dwBetMoney * bTileValue) : 0;
	}

	/// <summary>
	/// Reads the bet and then five single bytes, 9 bytes in all.
	/// </summary>
	public int ReadContents( byte[] buff, int index )
	{
		dwBetMoney		 = BitConverter.ToUInt32(buff, index);
		index 			+= sizeof(uint);

		bDiceCnt		 = buff[index];
		index			+= 1;
		bTileNum		 = buff[index];
		index			+= 1;
		bTileType		 = buff[index];
		index			+= 1;
		bTileValue		 = buff[index];
		index			+= 1;
		bAround			 = buff[index];
		index			+= 1;

		return index;
	}
}

[Serializable]
public class MS_SL76_BIGBONUS_INFO : MS_SL76_BONUS_INFO
{
	public byte			bApplyCnt;
	/// <summary>
	/// 3 + 5 gives eight entries.
	/// </summary>
	public byte[] 		bPresentPack 	= new byte[FPDefineSL76.SL76_BIG_CHANCE_CNT + 5];
	public byte[]		bPresentType	= new byte[FPDefineSL76.SL76_BIG_CHANCE_CNT + 5];	// GRAND, MAJOR, MINOR, MINI, IND0 .... ED7

	public MS_SL76_BIGBONUS_INFO() {}

	/// <summary>
	/// Has no bounds check, so bIdx must be below 8. It overloads object.GetType() with a byte
	/// parameter rather than hiding it.
	/// </summary>
	public byte GetType(byte bIdx) {
		return bPresentType[bIdx];
	}

	public Int64 GetBonusMoney(byte bIdx) 
	{
		// Type 1 pays the bet times the pack byte, and other types pay 0; bIdx must be below 8.
		return (bPresentType[bIdx] == 1) ? (dwBetMoney * bPresentPack[bIdx]) : 0;
	}

	/// <summary>
	/// Reads the bet, the apply count, eight pack bytes and eight type bytes, 21 bytes in all.
	/// </summary>
	public int ReadContents( byte[] buff, int index )
	{
		dwBetMoney 	 	 = BitConverter.ToUInt32(buff, index);
		index 		 	+= sizeof(uint);

		int i = 0;
		bApplyCnt		 = buff[index];
		index			+= 1;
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

		return index;
	}
}
