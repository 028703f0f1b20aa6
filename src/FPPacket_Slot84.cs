/*
 * Declares the SL84 slot game's packet tags and the message classes they map to. CreateHeader
 * takes the two halves of a packet ID. The high word must equal HPD_SL84 and the low word picks
 * one of seven classes; any other pair yields null, which a caller must handle before calling
 * ReadContent. Each MPSC_ class decodes its fields in a fixed order and returns the index after
 * its last byte. Nested records such as SL84_SEAT_DATA, MS_SL84_PAYTABLE and SL84_STAR_SIGN read
 * themselves. MPCS_SL84_SELECT_REQ is the only class here whose WriteContent appends anything.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class FPPacketSL84
{
	#region IPacketTag Members
	
	/// <summary>
	/// High word shared by every tag below; CreateHeader matches it before it looks at the low
	/// word.
	/// </summary>
	public const int HPD_SL84= 4180;
	
	public const int MPSC_SL84_TABLE_INFO_TAG 				= 1;	//_EVENT(SC->CS) 
	public const int MPSC_SL84_START_GAME_TAG 				= 2;	//_EVENT(SC->CS) 
	public const int MPCS_SL84_SELECT_REQ_TAG 				= 11;	//_ACTION(CS->SC)	
	public const int MPSC_SL84_RESULT_INFO_TAG 				= 12;	//_EVENT(SC->CS)	  
	public const int MPSC_SL84_SIGN_INFO_TAG 				= 30;	//_EVENT(SC->CS)
	public const int MPSC_SL84_SOCIAL_INFO_TAG				= 31;	//_EVENT(SC->CS)
	public const int MPSC_SL84_POINT_PAYMENT_TAG			= 32;	//_EVENT(SC->CS)
	
	#endregion
	
	/// <summary>
	/// Example: (4180, 12) returns a new MPSC_SL84_RESULT_INFO. (4180, 3) matches no inner case,
	/// hits the break and returns null, as does any high word other than 4180.
	/// </summary>
	static public HS_PK_HEADER CreateHeader(int HWord, int LWord)
	{
		switch (HWord)
		{
		case HPD_SL84:
			{               
				switch (LWord)              
				{
				case MPSC_SL84_TABLE_INFO_TAG: 		return new MPSC_SL84_TABLE_INFO();	
				case MPSC_SL84_START_GAME_TAG: 		return new MPSC_SL84_START_GAME();	
				case MPCS_SL84_SELECT_REQ_TAG: 		return new MPCS_SL84_SELECT_REQ();	
				case MPSC_SL84_RESULT_INFO_TAG: 	return new MPSC_SL84_RESULT_INFO();
				case MPSC_SL84_SIGN_INFO_TAG: 		return new MPSC_SL84_SIGN_INFO();			
				case MPSC_SL84_SOCIAL_INFO_TAG: 	return new MPSC_SL84_SOCIAL_INFO();		
				case MPSC_SL84_POINT_PAYMENT_TAG: 	return new MPSC_SL84_POINT_PAYMENT();		
				}
				break;
			}
		}
		return null;
	}
}

public class MPSC_SL84_TABLE_INFO : HS_PK_HEADER
{
	public uint	dwTableNo = 0;
	public int	nSocialIndex = 0;
	public long	n64DBAccount = 0;
	
	/// <summary>
	/// Four bet amounts, read as four consecutive 8-byte longs.
	/// </summary>
	public long[] 					n64BetChip;
	public uint						dwShareReward = 0;
	public MS_SL84_PAYTABLE			rPayTable;
	public SL84_SEAT_DATA[]			rSeatData;	
	
	public byte[]					bStarSignCount;
	
	public MPSC_SL84_TABLE_INFO()
	{
		n64BetChip	 	= new long[4];
		rSeatData		= new SL84_SEAT_DATA[6];
		bStarSignCount	= new byte[4];
	}

	/// <summary>
	/// Fixed part is 4 + 4 + 8 + 4×8 + 4 = 52 bytes, then six seat records, the pay table and four
	/// star-sign count bytes. Seat data comes before the pay table on the wire, although the fields
	/// are declared the other way round, so this read order must match the sender.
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
	
		dwShareReward	= System.BitConverter.ToUInt32	   (buff, index);	index += System.BitConverter.GetBytes(dwShareReward).Length;

		// The bound is rSeatData.Length, so the six-element array from the constructor decides how
		// many seat records are consumed.
		for (int i = 0; i < rSeatData.Length; i++)
		{
			rSeatData[i]	= new SL84_SEAT_DATA();
			index = rSeatData[i].ReadContents(buff, index);
		}
		
		// A fresh pay table object is made on every read, replacing any earlier one.
		rPayTable		= new MS_SL84_PAYTABLE();
		index			= rPayTable.ReadContents(buff, index);

		
		// Four single bytes, bounded by the array length set in the constructor.
		for (int i = 0; i < bStarSignCount.Length; i++)
		{
			bStarSignCount[i] = buff[index++];
		}


		return index;
	}
	
	public override void 	WriteContent (System.Collections.ArrayList buffer)
	{
		
	}	
}

public class MPSC_SL84_START_GAME : HS_PK_HEADER
{
	public sbyte	cSeat;
	public long		n64RemainMoney;
	public uint		dwBetMoney;
	public uint		dwTableActionID;
	public MPSC_SL84_START_GAME()
	{
	}

	/// <summary>
	/// 17 bytes: seat, remaining money, bet and action ID.
	/// </summary>
	public override int 	ReadContent (byte[] buff, int index)
	{
		// The byte is reinterpreted as signed, so 0xFF reads as -1 and any value from 128 to 255
		// becomes negative.
		cSeat		    = (sbyte)buff[index];					index++;
		n64RemainMoney	= System.BitConverter.ToInt64	(buff, index);	index += System.BitConverter.GetBytes(n64RemainMoney).Length;
		dwBetMoney		= System.BitConverter.ToUInt32	(buff, index);	index += System.BitConverter.GetBytes(dwBetMoney).Length;
		dwTableActionID	= System.BitConverter.ToUInt32	(buff, index);	index += System.BitConverter.GetBytes(dwTableActionID).Length;
		
		return index;
	}
	
	public override void 	WriteContent (System.Collections.ArrayList buffer)
	{	
	}	
}

public class MPSC_SL84_RESULT_INFO : HS_PK_HEADER
{
	public int			nSocialIndex = 0;
	/// <summary>
	/// The grid here is 3 by 5, the transpose of the 5 by 3 grids in the other slot results. It is
	/// filled row by row, so the first five bytes land in [0,0] through [0,4].
	/// </summary>
	public byte[,]		bSymbols;
	public byte			bPayLine_Result = 0;

	public byte[]		bMarkedSymbols = new byte[3]; //표시됨
	public byte[]		bTensionSymbols = new byte[3];    //긴장감표시
	public byte[]		bTensionLine = new byte[3];   // 지정가능
	public byte[]		bMultipleMark = new byte[3];  //배수표시줄

	public long			n64GainMoney = 0;
	public uint			dwTableActionID = 0;
	
	public MPSC_SL84_RESULT_INFO()
	{
		bSymbols	= new byte[3, 5];
		bMarkedSymbols = new byte[3];
		bTensionSymbols = new byte[3];
		bTensionLine = new byte[3];
		bMultipleMark = new byte[3];
	}
	
	/// <summary>
	/// 44 bytes: int, 15 symbol bytes, one pay-line byte, four 3-byte arrays, a long and a uint.
	/// </summary>
	public override int 	ReadContent (byte[] buff, int index)
	{
		nSocialIndex = System.BitConverter.ToInt32(buff, index); index += System.BitConverter.GetBytes(nSocialIndex).Length;

		for (int i = 0; i < 3; i++)
		{
			for (int j = 0; j < 5; j++)
			{
				bSymbols[i, j] = buff[index++];
			}
		}

		//Pay라인 획득
		bPayLine_Result = buff[index++];

		// The four 3-byte arrays are read strictly in the order marked, tension, tension line,
		// multiple mark.
		for (int i = 0; i < 3; i++)
		{
			bMarkedSymbols[i] = buff[index++];
		}

		for (int i = 0; i < 3; i++)
		{
			bTensionSymbols[i] = buff[index++];
		}

		for (int i = 0; i < 3; i++)
		{
			bTensionLine[i] = buff[index++];
		}

		for (int i = 0; i < 3; i++)
		{
			bMultipleMark[i] = buff[index++];
		}
		
		n64GainMoney = System.BitConverter.ToInt64(buff, index);	index += System.BitConverter.GetBytes(n64GainMoney).Length;
		dwTableActionID = System.BitConverter.ToUInt32(buff, index);	index += System.BitConverter.GetBytes(dwTableActionID).Length;
		
		return index;
	}
	public override void 	WriteContent (System.Collections.ArrayList buffer)
	{
		
	}
	
}

public class MPCS_SL84_SELECT_REQ : HS_PK_HEADER
{
	public uint		dwBetMoney = 0;
	public uint		dwTableActionID = 0;
	
	public MPCS_SL84_SELECT_REQ()
	{
	}
	
	public override int 	ReadContent (byte[] buff, int index)
	{
		return index;
	}
	
	/// <summary>
	/// Appends 8 bytes, the bet then the action ID, 4 each in BitConverter order; unlike the SL83
	/// and SL86 requests there are no single-byte fields.
	/// </summary>
	public override void 	WriteContent (System.Collections.ArrayList buffer)
	{
		buffer.AddRange(System.BitConverter.GetBytes(dwBetMoney));
		buffer.AddRange(System.BitConverter.GetBytes(dwTableActionID));
	}
}

public class MPSC_SL84_SOCIAL_INFO : HS_PK_HEADER
{
	public int				nSocialIndex;
	public long[]			n64UserPoint;
	
	public SL84_STAR_SIGN	StarSign;
	
	public MPSC_SL84_SOCIAL_INFO()
	{
		n64UserPoint	= new long[6];
		StarSign		= new SL84_STAR_SIGN();
	}
	
	/// <summary>
	/// The star-sign record is read first, before the social index. Whatever SL84_STAR_SIGN
	/// consumes is followed by 4 + 6×8 = 52 bytes.
	/// </summary>
	public override int 	ReadContent (byte[] buff, int index)
	{
		index = StarSign.ReadContents (buff, index);

		nSocialIndex = System.BitConverter.ToInt32(buff, index);		index += System.BitConverter.GetBytes(nSocialIndex).Length;
		
		for (int i = 0; i < n64UserPoint.Length; i++)
		{
			n64UserPoint[i] = System.BitConverter.ToInt64(buff, index);	index += System.BitConverter.GetBytes(n64UserPoint[i]).Length;
		}
		
		return index;
	}
	
	public override void 	WriteContent (System.Collections.ArrayList buffer)
	{	
	}
}

public class MPSC_SL84_POINT_TIME : HS_PK_HEADER
{
	public int			nSocialIndex;
	public ushort		wTime;
	
	public MPSC_SL84_POINT_TIME ()
	{
	}
	
	/// <summary>
	/// Same 6-byte layout as the SL83 point-time message: int then ushort.
	/// </summary>
	public override int 	ReadContent (byte[] buff, int index)
	{
		nSocialIndex = System.BitConverter.ToInt32(buff, index);		index += System.BitConverter.GetBytes(nSocialIndex).Length;
		wTime 		 = System.BitConverter.ToUInt16(buff, index);	index += System.BitConverter.GetBytes(wTime).Length;
		return index;
	}
	
	public override void 	WriteContent (System.Collections.ArrayList buffer)
	{
	}
}

public class MPSC_SL84_POINT_PAYMENT : HS_PK_HEADER
{
	public int						nSocialIndex;
	public MS_SOCIAL_RESULTBOARD[]	rSResultBoard;
	
	public MPSC_SL84_POINT_PAYMENT ()
	{
		rSResultBoard = new MS_SOCIAL_RESULTBOARD[6];
	}
	
	public override int 	ReadContent (byte[] buff, int index)
	{
		nSocialIndex = System.BitConverter.ToInt32(buff, index);		index += System.BitConverter.GetBytes(nSocialIndex).Length;
		
		// Six boards, from the array length set in the constructor, each read by its own
		// ReadContents.
		for (int i = 0; i < rSResultBoard.Length; i++)
		{
			rSResultBoard[i] = new MS_SOCIAL_RESULTBOARD();
			index = rSResultBoard[i].ReadContents(buff, index);
		}
		
		return index;
	}
	
	public override void 	WriteContent (System.Collections.ArrayList buffer)
	{	
	}
}

public class MPSC_SL84_SIGN_INFO : HS_PK_HEADER
{
	public int			nSocialIndex;
	public byte			bSingType;
	public byte			bMaxSignGauge;
	
	public MPSC_SL84_SIGN_INFO ()
	{
	}
	
	/// <summary>
	/// 6 bytes: a 4-byte index, then the sign type and maximum gauge as one byte each.
	/// </summary>
	public override int 	ReadContent (byte[] buff, int index)
	{
		nSocialIndex = System.BitConverter.ToInt32(buff, index);
		index += System.BitConverter.GetBytes(nSocialIndex).Length;
		
		bSingType = buff[index]; 	index += 1;
		bMaxSignGauge = buff[index]; index += 1;

		return index;
	}
	
	public override void 	WriteContent (System.Collections.ArrayList buffer)
	{	
	}
}
