/*
 * Packet tags and message classes for the SL85 slot game, keyed by high word 4181. CreateHeader
 * returns new instances for six low-word tags, all marked _EVENT. It returns null for anything
 * else, including the action tags 11, 14, 16 and 18. The MPSC_ classes read a fixed byte layout
 * and return the index past it, and the two bonus messages hand their whole body to
 * MS_SL85_BONUS_INFO. The MPCS_ classes only append their fields to an ArrayList.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class FPPacketSL85
{
	#region IPacketTag Members
	public const int HPD_SL85= 4181;
	
	public const int MPSC_SL85_TABLE_INFO_TAG 				= 1;	//_EVENT(SC->CS) 
	public const int MPSC_SL85_START_GAME_TAG 				= 2;	//_EVENT(SC->CS) 
	public const int MPCS_SL85_SELECT_REQ_TAG 				= 11;	//_ACTION(CS->SC)	
	public const int MPSC_SL85_RESULT_INFO_TAG 				= 12;	//_EVENT(SC->CS)	
	public const int MPSC_SL85_EXTRAGAME_RESULT_TAG 		= 13;	//_EVENT(SC->CS)
	public const int MPCS_SL85_BONUS_CHECK_REQ_TAG			= 14;	//_ACTION(CS->SC)
	public const int MPSC_SL85_BONUS_CHECK_TAG				= 15;   //_EVENT(SC->CS)
	public const int MPCS_SL85_BONUS_INFO_REQ_TAG			= 16;	//_ACTION(CS->SC)
	public const int MPSC_SL85_BONUS_INFO_TAG				= 17;	//_EVENT(SC->CS)
	public const int MPCS_SL85_BONUS_RESULT_REQ_TAG			= 18;	//_ACTION(CS->SC)
	#endregion
	
	static public HS_PK_HEADER CreateHeader(int HWord, int LWord)
	{
		switch (HWord)
		{
		case HPD_SL85:
			{               
				switch (LWord)              
				{
				case MPSC_SL85_TABLE_INFO_TAG: 		return new MPSC_SL85_TABLE_INFO();	
				case MPSC_SL85_START_GAME_TAG: 		return new MPSC_SL85_START_GAME();	
				case MPSC_SL85_RESULT_INFO_TAG: 	return new MPSC_SL85_RESULT_INFO();	
				case MPSC_SL85_EXTRAGAME_RESULT_TAG: return new MPSC_SL85_EXTRAGAME_RESULT();	
				// Tag 17 builds an MPSC_SL85_BONUS_RESULT. That class and MPSC_SL85_BONUS_CHECK
				// both read one MS_SL85_BONUS_INFO, so tags 15 and 17 share a body layout.
				case MPSC_SL85_BONUS_INFO_TAG:			return new MPSC_SL85_BONUS_RESULT();
				case MPSC_SL85_BONUS_CHECK_TAG:		return new MPSC_SL85_BONUS_CHECK();
				}
				// Reached when the low word matches none of the six cases; control falls to the
				// final return of null.
				break;
			}
		}
		return null;
	}
}

public class MPSC_SL85_TABLE_INFO : HS_PK_HEADER
{
	public uint	dwTableNo = 0;
	public long	n64DBAccount = 0;
	public uint dwShareReward = 0;
	
	public long[] 						n64BetChip;
	public MS_SL85_MS_PAYTALBE			rPayTable;
	
	public MPSC_SL85_TABLE_INFO()
	{
		n64BetChip		= new long[4];
	}

	/// <summary>
	/// Fixed part is 4 + 8 + 4×8 + 4 = 48 bytes, then the pay table. Unlike the SL84 and SL86 table
	/// messages there is no social index and no seat data.
	/// </summary>
	public override int 	ReadContent (byte[] buff, int index)
	{
		dwTableNo		= System.BitConverter.ToUInt32	(buff, index);	index += System.BitConverter.GetBytes(dwTableNo).Length;
		n64DBAccount	= System.BitConverter.ToInt64	(buff, index);	index += System.BitConverter.GetBytes(n64DBAccount).Length;

		//배팅금액 n64BetChip[]
		for (int i = 0; i < 4; i++)
		{
			n64BetChip[i] = System.BitConverter.ToInt64(buff, index);	index += System.BitConverter.GetBytes(n64BetChip[i]).Length;
		}
		
		dwShareReward = System.BitConverter.ToUInt32	(buff, index);	index += System.BitConverter.GetBytes(dwShareReward).Length;
		rPayTable = new MS_SL85_MS_PAYTALBE();
		index = rPayTable.ReadContents(buff, index);
		
		return index;
	}
	
	public override void 	WriteContent (System.Collections.ArrayList buffer)
	{
		
	}	
}

public class MPSC_SL85_START_GAME : HS_PK_HEADER
{
	public sbyte	cSeat;
	public long		n64RemainMoney;
	public uint		dwBetMoney;
	public byte		bBonus				= 0;
	public byte		bFreeSpinCnt		= 0;
	public byte 	bReSpinCnt			= 0;
	public uint		dwTableActionID = 0;
	/// <summary>
	/// 4 by 3, filled with the first index outer: bytes 0 to 2 go to [0,0..2] and bytes 3 to 5 to
	/// [1,0..2].
	/// </summary>
	public byte[,]		bRanking;
	public	byte[] 		bGaugeCnt;
	/// <summary>
	/// 3 by 4, the opposite shape to bRanking; read with the first index outer over 3 and the
	/// second over 4.
	/// </summary>
	public byte[,]		bHorseCount;		//말 우승회수
		
	public MPSC_SL85_START_GAME()
	{
		bRanking = new byte[4,3];
		bGaugeCnt = new byte[4];
		bHorseCount = new byte[3,4];
	}

	/// <summary>
	/// 48 bytes: seat, money, bet, three counter bytes, 12 ranking bytes, 4 gauge bytes, 12
	/// horse-count bytes, and the action ID last.
	/// </summary>
	public override int 	ReadContent (byte[] buff, int index)
	{
		cSeat		    = (sbyte)buff[index];					index++;
		n64RemainMoney	= System.BitConverter.ToInt64	(buff, index);	index += System.BitConverter.GetBytes(n64RemainMoney).Length;
		dwBetMoney		= System.BitConverter.ToUInt32	(buff, index);	index += System.BitConverter.GetBytes(dwBetMoney).Length;
		bBonus			= buff[index];							index++;
		bFreeSpinCnt	= buff[index];							index++;
		bReSpinCnt		= buff[index];							index++;

		for (int i = 0; i < 4; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				bRanking[i,j] = buff[index];				index++;
			}
		}
		
		for (int i = 0; i < 4; i++)
		{
			bGaugeCnt[i] = buff[index];		index++;
		}
		
		for (int i = 0; i < 3; i++)
		{
			for (int j = 0; j < 4; j++)
			{
				bHorseCount[i,j] = buff[index];		index++;
			}
		}
		
		dwTableActionID	= System.BitConverter.ToUInt32(buff, index);	index += System.BitConverter.GetBytes(dwTableActionID).Length;
		
		return index;
	}
	
	public override void 	WriteContent (System.Collections.ArrayList buffer)
	{	
	}	
}

public class MPSC_SL85_EXTRAGAME_RESULT : HS_PK_HEADER
{
	public	byte		bType			= 0;
	public	long		n64TotalEarnMoney = 0;
	public	byte		bEarnFreeSpin	= 0;
	public	byte		bEarnReSpin		= 0;
	
	public MPSC_SL85_EXTRAGAME_RESULT()
	{
	}
	/// <summary>
	/// 11 bytes: type, the 8-byte total, then free-spin and re-spin counts.
	/// </summary>
	public override int 	ReadContent (byte[] buff, int index)
	{
		bType			= buff[index];									index++;
		n64TotalEarnMoney = System.BitConverter.ToInt64	(buff, index);	index += System.BitConverter.GetBytes(n64TotalEarnMoney).Length;
		bEarnFreeSpin	= buff[index];									index++;
		bEarnReSpin		= buff[index];									index++;
		
		return index;
	}
	public override void 	WriteContent (System.Collections.ArrayList buffer)
	{	}	
}

public class MPSC_SL85_RESULT_INFO : HS_PK_HEADER
{
	//Result 에만
	public	byte		bSpinMode		= 0;
	public	byte		bGaugeCount		= 0;	

	public	long		n64ReserveMoney = 0;
	public	byte		bBonus			= 0;
	public	byte		bFreeSpin_Count	= 0;
	public	byte        bReSpin_Count	= 0;
	
	public	long		n64GainMoney = 0;
	public	uint		dwTableActionID = 0;

	public byte[,]		bSymbols;
	public byte[]		bPayLine_Result = new byte[30];
	
	public byte[,]		bMarkedSymbols;				//표시됨
	public byte[,]		bTensionSymbols;			//긴장감표시
	public byte[]		bTensionLine;				//지정가능
	public byte[]		bHorseCount;
		
	public MPSC_SL85_RESULT_INFO()
	{
		bSymbols = new byte[5,3];
		bMarkedSymbols = new byte[5,3];
		bTensionSymbols = new byte[5,3];
		bTensionLine = new byte[5];
		bHorseCount  =	new byte[3];
	}
	
	/// <summary>
	/// 108 bytes in wire order: spin mode, 15 symbols, 30 pay-line bytes, 15 marked, 15 tension, 5
	/// tension-line, gauge, 3 horse counts, reserve money, three counters, gain money and action
	/// ID. The declaration order above differs, so only this sequence has to track the sender.
	/// </summary>
	public override int 	ReadContent (byte[] buff, int index)
	{
		//Result
		bSpinMode		= buff[index];									index++;
		for (int i = 0; i < 5; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				bSymbols[i, j] = buff[index++];
			}
		}
		// Reads 30 bytes to fill the 30-entry array declared above.
		for (int i = 0; i < 30; i++)
		{
			bPayLine_Result[i] = buff[index++];
		}
		for (int i = 0; i < 5; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				bMarkedSymbols[i, j] = buff[index++];
			}
		}
		for (int i = 0; i < 5; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				bTensionSymbols[i, j] = buff[index++];
			}
		}
		for (int i = 0; i < 5; i++)
		{
			bTensionLine[i] = buff[index++];
		}
		// Gauge and horse counts sit between the tension line and the reserve money, not next to
		// the other counters.
		bGaugeCount		= buff[index];									index++;
		for (int i = 0; i < 3; i++)
		{
			bHorseCount[i] = buff[index];								index++;
		}
		n64ReserveMoney = System.BitConverter.ToInt64	(buff, index);	index += System.BitConverter.GetBytes(n64ReserveMoney).Length;
		
		bBonus			= buff[index];									index++;
		bFreeSpin_Count	= buff[index];									index++;
		bReSpin_Count		= buff[index];									index++;
		
		n64GainMoney	= System.BitConverter.ToInt64	(buff, index);	index += System.BitConverter.GetBytes(n64GainMoney).Length;
		dwTableActionID	= System.BitConverter.ToUInt32	(buff, index);	index += System.BitConverter.GetBytes(dwTableActionID).Length;

		return index;
	}
	
	public override void 	WriteContent (System.Collections.ArrayList buffer)
	{	}	
}

public class MPSC_SL85_BONUS_CHECK : HS_PK_HEADER
{
	public MS_SL85_BONUS_INFO		bonusInfo;
		
	public MPSC_SL85_BONUS_CHECK ()
	{
		bonusInfo = new MS_SL85_BONUS_INFO();
	}
	
	public override int 	ReadContent (byte[] buff, int index)
	{
		// Fills the bonusInfo created in the constructor in place, returning the index that
		// ReadContents reports.
		index = bonusInfo.ReadContents(buff, index);
		return index;
	}
	
	public override void 	WriteContent (System.Collections.ArrayList buffer)
	{
	}	
}

public class MPCS_SL85_SELECT_REQ : HS_PK_HEADER
{
	public byte		bActionType = 0;
	public uint		dwBetMoney = 0;
	public uint		dwTableActionID = 0;

	public MPCS_SL85_SELECT_REQ()
	{
	}

	public override int 	ReadContent (byte[] buff, int index)
	{
		return index;
	}

	/// <summary>
	/// Appends 9 bytes: the action type as one boxed byte, then bet and action ID as 4 bytes each.
	/// </summary>
	public override void 	WriteContent (System.Collections.ArrayList buffer)
	{
		buffer.Add(bActionType);
		buffer.AddRange(System.BitConverter.GetBytes(dwBetMoney));
		buffer.AddRange(System.BitConverter.GetBytes(dwTableActionID));
	}
}


public class MPCS_SL85_BONUS_INFO_REQ : HS_PK_HEADER
{
	public byte		bSelectType;
	
	public MPCS_SL85_BONUS_INFO_REQ ()
	{
	}
	
	public override int 	ReadContent (byte[] buff, int index)
	{
		return index;
	}
	
	/// <summary>
	/// Appends the one select-type byte.
	/// </summary>
	public override void 	WriteContent (System.Collections.ArrayList buffer)
	{
		buffer.Add(bSelectType);
	}
}


public class MPSC_SL85_BONUS_RESULT : HS_PK_HEADER
{
	public MS_SL85_BONUS_INFO		bonusInfo;

	public MPSC_SL85_BONUS_RESULT ()
	{
		bonusInfo = new MS_SL85_BONUS_INFO();
	}
	
	public override int 	ReadContent (byte[] buff, int index)
	{
		// Same body as MPSC_SL85_BONUS_CHECK; the returned index comes straight from
		// MS_SL85_BONUS_INFO.
		index = bonusInfo.ReadContents(buff, index);
		return index;
	}
	
	public override void 	WriteContent (System.Collections.ArrayList buffer)
	{
	}	
}
