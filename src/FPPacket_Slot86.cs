/*
 * Packet tags, a factory and message classes for the SL86 slot game under high word 4182.
 * CreateHeader maps eleven low-word tags to new message objects, including the action tags 11 and
 * 16. It returns null for tags 14 and 18 and for any unknown pair. Each reading class walks the
 * buffer in a fixed order with BitConverter and single-byte reads and returns the index after its
 * last byte. Nested records such as SL_SeatData and MS_SL86_MS_PAYTALBE advance the index
 * themselves. MPCS_SL86_SELECT_REQ writes the same 10-byte layout as the SL83 select request.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class FPPacketSL86
{
	#region IPacketTag Members
	public const int HPD_SL86= 4182;
	
	public const int MPSC_SL86_TABLE_INFO_TAG 				= 1;	//_EVENT(SC->CS) 
	public const int MPSC_SL86_START_GAME_TAG 				= 2;	//_EVENT(SC->CS) 
	public const int MPCS_SL86_SELECT_REQ_TAG 				= 11;	//_ACTION(CS->SC)	
	public const int MPSC_SL86_RESULT_INFO_TAG 				= 12;	//_EVENT(SC->CS)	
	public const int MPSC_SL86_EXTRAGAME_RESULT_TAG 		= 13;	//_EVENT(SC->CS)
	public const int MPCS_SL86_BONUS_CHECK_REQ_TAG			= 14;	//_ACTION(CS->SC)
	public const int MPSC_SL86_BONUS_CHECK_TAG				= 15;   //_EVENT(SC->CS)
	public const int MPCS_SL86_BONUS_INFO_REQ_TAG			= 16;	//_ACTION(CS->SC)
	public const int MPSC_SL86_BONUS_INFO_TAG				= 17;	//_EVENT(SC->CS)
	public const int MPCS_SL86_BONUS_RESULT_REQ_TAG			= 18;	//_ACTION(CS->SC)
	
	public const int MPSC_SL86_POINT_TIME_TAG				= 21;   //_EVENT(SC->CS)

	public const int MPSC_SL86_SOCIAL_INFO_TAG				= 31;	//_EVENT(SC->CS)
	public const int MPSC_SL86_POINT_PAYMENT_TAG			= 32;	//_EVENT(SC->CS)
	#endregion
	
	/// <summary>
	/// Example: (4182, 21) yields a point-time message; (4182, 14) and (4182, 18) have no case and
	/// fall through to null.
	/// </summary>
	static public HS_PK_HEADER CreateHeader(int HWord, int LWord)
	{
		switch (HWord)
		{
		case HPD_SL86:
			{               
				switch (LWord)              
				{
				case MPSC_SL86_TABLE_INFO_TAG: 		return new MPSC_SL86_TABLE_INFO();	
				case MPSC_SL86_START_GAME_TAG: 		return new MPSC_SL86_START_GAME();	
				case MPCS_SL86_SELECT_REQ_TAG: 		return new MPCS_SL86_SELECT_REQ();	
				case MPSC_SL86_RESULT_INFO_TAG: 	return new MPSC_SL86_RESULT_INFO();	
				case MPSC_SL86_EXTRAGAME_RESULT_TAG: return new MPSC_SL86_EXTRAGAME_RESULT();	
				case MPSC_SL86_BONUS_CHECK_TAG:	    return new MPSC_SL86_BONUS_CHECK();
				case MPCS_SL86_BONUS_INFO_REQ_TAG:	return new MPCS_SL86_BONUS_INFO_REQ();
				case MPSC_SL86_BONUS_INFO_TAG:		return new MPSC_SL86_BONUS_INFO();
				
				case MPSC_SL86_POINT_TIME_TAG:		return new MPSC_SL86_POINT_TIME();
				
				case MPSC_SL86_SOCIAL_INFO_TAG: 	return new MPSC_SL86_SOCIAL_INFO();		
				case MPSC_SL86_POINT_PAYMENT_TAG: 	return new MPSC_SL86_POINT_PAYMENT();		
				}
				break;
			}
		}
		return null;
	}
}

public class MPSC_SL86_TABLE_INFO : HS_PK_HEADER
{
	public uint	dwTableNo = 0;
	public int	nSocialIndex = 0;
	public long	n64DBAccount = 0;
	public ushort wSocialLimitTime = 0;
	public uint dwShareReward = 0;
	public long n64TablePoint = 0;
	
	public long[] 					n64BetChip;
	public MS_SL86_MS_PAYTALBE			rPayTable;
	/// <summary>
	/// Sized 6 at declaration, and ReadContent fills exactly six entries with a literal bound, so
	/// the two must stay equal.
	/// </summary>
	public SL_SeatData[] rSeatData = new SL_SeatData[6];
	public MPSC_SL86_TABLE_INFO()
	{
		n64BetChip		= new long[4];
	}

	/// <summary>
	/// Fixed part is 4 + 4 + 8 + 4×8 + 2 + 4 + 8 = 62 bytes, then six seat records and finally the
	/// pay table.
	/// </summary>
	public override int 	ReadContent (byte[] buff, int index)
	{
		dwTableNo		= System.BitConverter.ToUInt32	(buff, index);	index += System.BitConverter.GetBytes(dwTableNo).Length;
		nSocialIndex	= System.BitConverter.ToInt32	(buff, index);	index += System.BitConverter.GetBytes(nSocialIndex).Length;
		n64DBAccount	= System.BitConverter.ToInt64	(buff, index);	index += System.BitConverter.GetBytes(n64DBAccount).Length;

		//배팅금액 n64BetChip[]
		for (int i = 0; i < 4; i++)
		{
			n64BetChip[i] = System.BitConverter.ToInt64(buff, index);	index += System.BitConverter.GetBytes(n64BetChip[i]).Length;
		}
		
		// A ushort, so the index moves by 2, not 4.
		wSocialLimitTime = System.BitConverter.ToUInt16(buff, index);	index += System.BitConverter.GetBytes(wSocialLimitTime).Length;
		dwShareReward = System.BitConverter.ToUInt32	(buff, index);	index += System.BitConverter.GetBytes(dwShareReward).Length;
		n64TablePoint = System.BitConverter.ToInt64	(buff, index);  index += System.BitConverter.GetBytes(n64TablePoint).Length;
		
		for (int i = 0; i < 6; i++)
		{
			rSeatData[i]	= new SL_SeatData();
			index = rSeatData[i].ReadContents(buff, index);
		}

		rPayTable = new MS_SL86_MS_PAYTALBE();
		index = rPayTable.ReadContents(buff, index);
		
		return index;
	}
	
	public override void 	WriteContent (System.Collections.ArrayList buffer)
	{
		
	}	
}

public class MPSC_SL86_START_GAME : HS_PK_HEADER
{
	public sbyte	cSeat;
	public long		n64RemainMoney;
	public uint		dwBetMoney;
	public byte		bBonusCount				= 0;
	public byte		bFreeSpinCnt		= 0;
	public byte		bFreeSpinType		= 0;
	public uint		dwTableActionID = 0;
	
	public MPSC_SL86_START_GAME()
	{
	}

	/// <summary>
	/// 20 bytes: seat, money, bet, three single-byte fields and the action ID.
	/// </summary>
	public override int 	ReadContent (byte[] buff, int index)
	{
		cSeat		    = (sbyte)buff[index];					index++;
		n64RemainMoney	= System.BitConverter.ToInt64	(buff, index);	index += System.BitConverter.GetBytes(n64RemainMoney).Length;
		dwBetMoney		= System.BitConverter.ToUInt32	(buff, index);	index += System.BitConverter.GetBytes(dwBetMoney).Length;
		bBonusCount		= buff[index];							index++;
		bFreeSpinCnt	= buff[index];							index++;
		bFreeSpinType	= buff[index];					        index++;
		dwTableActionID	= System.BitConverter.ToUInt32	(buff, index);	index += System.BitConverter.GetBytes(dwTableActionID).Length;
		// Writes the bonus count to the Unity console on every decode.
		Debug.LogWarning("bBonusCount = " + bBonusCount);
		return index;
	}
	
	public override void 	WriteContent (System.Collections.ArrayList buffer)
	{	
	}	
}

public class MPSC_SL86_EXTRAGAME_RESULT : HS_PK_HEADER
{
	public	byte		bType			= 0;
	public	long		n64TotalEarnMoney = 0;
	public	byte		bEarnFreeSpin	= 0;
	
	public MPSC_SL86_EXTRAGAME_RESULT()
	{
	}
	/// <summary>
	/// 10 bytes: type, the 8-byte total and one free-spin byte; there is no re-spin byte as in
	/// SL85.
	/// </summary>
	public override int 	ReadContent (byte[] buff, int index)
	{
		bType			= buff[index];									index++;
		n64TotalEarnMoney = System.BitConverter.ToInt64	(buff, index);	index += System.BitConverter.GetBytes(n64TotalEarnMoney).Length;
		bEarnFreeSpin	= buff[index];									index++;
		
		return index;
	}
	public override void 	WriteContent (System.Collections.ArrayList buffer)
	{	}	
}

public class MPSC_SL86_RESULT_INFO : HS_PK_HEADER
{
	public int				nSocialIndex = 0;
	public byte				bSpinMode = 0;
	public byte[]			bSymbol_Result = new byte[25];
	
	public byte[,]			bMarkedSymbols;		//표시됨
	public byte[,]			bTensionSymbols;	//긴장감표시
	public byte[]			bTensionLine;		//지정가능
	
	
	public byte				bBonusCount		= 0;
	public byte				bFreeSpin_Count	= 0;
	public byte 			bFreeSpin_type;
	
	public long				n64GainMoney = 0;
	public uint				dwTableActionID = 0;
	
	public byte[,]			bSymbols;
	
	
	public MPSC_SL86_RESULT_INFO()
	{
		bSymbols = new byte[5,3];
		bMarkedSymbols = new byte[5,3];
		bTensionSymbols = new byte[5,3];
		bTensionLine = new byte[5];
	}
	/// <summary>
	/// 95 bytes: int, spin mode, 15 symbols, 25 result bytes, 15 marked, 15 tension, 5
	/// tension-line, three single bytes, a long and a uint.
	/// </summary>
	public override int 	ReadContent (byte[] buff, int index)
	{
		//Result
		nSocialIndex	= System.BitConverter.ToInt32	(buff, index);	index += System.BitConverter.GetBytes(nSocialIndex).Length;
		
		bSpinMode		= buff[index];									index++;
		for (int i = 0; i < 5; i++)
		{
			for (int j = 0; j < 3; j++) 
			{
				bSymbols[i, j] = buff[index++];
			}
		}
		// 25 result bytes here, compared with 11 in SL83 and 30 in SL85; the bound must match the
		// array size declared above.
		for (int j = 0; j < 25; j++) 
		{
			bSymbol_Result[j] = buff[index++];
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
				
		// Bonus count, free-spin count and free-spin type follow the tension line as three
		// consecutive single bytes.
		bBonusCount 		= buff[index]; 						index++; 

		
		bFreeSpin_Count	= buff[index];									index++;
		bFreeSpin_type 	= buff[index]; 									index++; 

		n64GainMoney	= System.BitConverter.ToInt64	(buff, index);	index += System.BitConverter.GetBytes(n64GainMoney).Length;
		dwTableActionID	= System.BitConverter.ToUInt32	(buff, index);	index += System.BitConverter.GetBytes(dwTableActionID).Length;

		return index;
	}
	
	public override void 	WriteContent (System.Collections.ArrayList buffer)
	{	}	
}

public class MPCS_SL86_SELECT_REQ : HS_PK_HEADER
{
	public byte		bActionType = 0;
	public byte		bFreeSpinSet = 0;
	public uint		dwBetMoney = 0;
	public uint		dwTableActionID = 0;

	public MPCS_SL86_SELECT_REQ()
	{
	}

	public override int 	ReadContent (byte[] buff, int index)
	{
		return index;
	}

	/// <summary>
	/// Appends 10 items: the two single bytes as boxed byte elements, then bet and action ID as 4
	/// bytes each in BitConverter order.
	/// </summary>
	public override void 	WriteContent (System.Collections.ArrayList buffer)
	{
		buffer.Add(bActionType);
		buffer.Add(bFreeSpinSet);
		
		buffer.AddRange(System.BitConverter.GetBytes(dwBetMoney));
		buffer.AddRange(System.BitConverter.GetBytes(dwTableActionID));
	}
}
