/*
 * Decodes server packets for another slot table with social points and bonus checks, following the
 * same factory-plus-reader pattern as the other slot packet sets. CreateHeader accepts only the
 * high word HPD_SL83 and returns an empty packet for each recognised low word, or null otherwise.
 * Each ReadContent then consumes its fields from a running offset and returns the offset after
 * them, with nested seat and pay-table records reading from the same buffer.
 */
using UnityEngine;
using System;
using System.Collections;

public class FPPacketSL83
{
	public const int HPD_SL83 = 4179;
	
	public const int MPSC_SL83_TABLE_INFO_TAG			= 1;
	public const int MPSC_SL83_START_GAME_TAG			= 2;
	public const int MPCS_SL83_SELECT_REQ_TAG			= 11;
	public const int MPSC_SL83_RESULT_INFO_TAG			= 12;
	public const int MPSC_SL83_EXTRAGAME_RESULT_TAG		= 13;
	public const int MPCS_SL83_BONUS_CHECK_REQ_TAG		= 14;
	public const int MPSC_SL83_BONUS_CHECK_TAG			= 15;
	public const int MPCS_SL83_BONUS_INFO_REQ_TAG		= 16;
	public const int MPSC_SL83_BONUS_INFO_TAG			= 17;
	public const int MPCS_SL83_BONUS_RESULT_REQ_TAG	= 18;
	
	public const int MPSC_SL83_POINT_TIME_TAG			= 21;
	public const int MPSC_SL83_SOCIAL_INFO_TAG			= 31;
	public const int MPSC_SL83_POINT_PAYMENT_TAG		= 32;
	/// <summary>
	/// Unlike the SL82 factory, this one returns a select request object for tag 11. Tags 14, 16
	/// and 18 have no case and give null. Tag 15 yields an MPSC_SL83_BONUS_CHECK and tag 17 an
	/// MPSC_SL83_BONUS_RESULT.
	/// </summary>
	public static HS_PK_HEADER CreateHeader( int HWord, int LWord )
	{
		int iHpdTictacToe = HPD_SL83;
		if( HWord == iHpdTictacToe )
		{
			switch( LWord )
			{
			case MPSC_SL83_TABLE_INFO_TAG:
				return new MPSC_SL83_TABLE_INFO();
			case MPSC_SL83_START_GAME_TAG:
				return new MPSC_SL83_START_GAME();
			case MPCS_SL83_SELECT_REQ_TAG:
				return new MPCS_SL83_SELECT_REQ();	
			case MPSC_SL83_RESULT_INFO_TAG:
				return new MPSC_SL83_RESULT_INFO();	
			case MPSC_SL83_EXTRAGAME_RESULT_TAG:
				return new MPSC_SL83_EXTRAGAME_RESULT();	
			case MPSC_SL83_BONUS_INFO_TAG:
				return new MPSC_SL83_BONUS_RESULT();								
			case MPSC_SL83_BONUS_CHECK_TAG:
				return new MPSC_SL83_BONUS_CHECK();							
			case MPSC_SL83_POINT_TIME_TAG:
				return new MPSC_SL83_POINT_TIME();
			case MPSC_SL83_SOCIAL_INFO_TAG:
				return new MPSC_SL83_SOCIAL_INFO();
			case MPSC_SL83_POINT_PAYMENT_TAG:
				return new MPSC_SL83_POINT_PAYMENT();				
			}
		}
		return null;
	}
}

public class MPSC_SL83_TABLE_INFO : HS_PK_HEADER
{
	public uint dwTableNo;
	
	public int nSocialIndex;
	public long n64DBAccount;
	public ushort wSocialLimitTime;
	public uint dwShareReward;
	public long n64TablePoint;

	public MS_SL83_MS_PAYTALBE rPayTable;
	public long[] n64BetChip = new long[4]; 
	/// <summary>
	/// Holds six slots, half the SL81 count, and the reader fills exactly this many.
	/// </summary>
	public SL_SeatData[] rSeatData = new SL_SeatData[6];
	
	public MPSC_SL83_TABLE_INFO()
	{
	}
	
	/// <summary>
	/// Matches the SL81 table info up to the seat records, with the same 62 fixed bytes. It then
	/// reads six seat records instead of twelve before the pay table.
	/// </summary>
	public override int ReadContent( byte[] buff, int index )
	{
		dwTableNo = BitConverter.ToUInt32(buff, index);
		index += sizeof(uint);
		
		nSocialIndex = BitConverter.ToInt32(buff, index);
		index += sizeof(int);			
		
		n64DBAccount = BitConverter.ToInt64(buff, index);
		index += sizeof(long);
		
		for( int i = 0; i < 4; ++i )
		{
			n64BetChip[i] = BitConverter.ToInt64(buff, index);
			index += sizeof(long);			
		}
		
		wSocialLimitTime = BitConverter.ToUInt16(buff, index);
		index += sizeof(ushort);				
		
		dwShareReward = BitConverter.ToUInt32(buff, index);
		index += sizeof(uint);				
		
		n64TablePoint = BitConverter.ToInt64(buff, index);
		index += sizeof(long);			
		
		for( int i = 0; i < 6; ++i )
		{
			rSeatData[i] = new SL_SeatData();
			index = rSeatData[i].ReadContents( buff, index );
		}
		
		rPayTable = new MS_SL83_MS_PAYTALBE();
		index = rPayTable.ReadContents(buff, index);
		return index;
	}
	
	public override void WriteContent (System.Collections.ArrayList buffer)
	{
	}
}

public class MPSC_SL83_START_GAME : HS_PK_HEADER
{
	public sbyte cSeat;
	public long n64RemainMoney;
	public uint dwBetMoney;
	public byte bBonusCount;
	public byte bFreeSpinCnt;
	public byte bFreeSpinType;
	public uint dwTableActionID;
	
	public MPSC_SL83_START_GAME()
	{
	}
	
	/// <summary>
	/// Consumes 20 bytes: the seat, remaining money and bet, then three single bytes (bonus count,
	/// free-spin count, free-spin type) and the action ID.
	/// </summary>
	public override int ReadContent( byte[] buff, int index )
	{
		cSeat = (sbyte)buff[index];
		index += sizeof(sbyte);			
		
		n64RemainMoney = BitConverter.ToInt64(buff, index);
		index += sizeof(long);				
		
		dwBetMoney = BitConverter.ToUInt32(buff, index);
		index += sizeof(uint);				

		bBonusCount = buff[index];
		index += sizeof(byte);			
		
		bFreeSpinCnt = buff[index];
		index += sizeof(byte);						
		
		bFreeSpinType = buff[index];
		index += sizeof(byte);

		dwTableActionID = BitConverter.ToUInt32(buff, index);
		index += sizeof(uint);
		return index;
	}

	public override void WriteContent (ArrayList buffer)
	{
	}
}

public class MPSC_SL83_EXTRAGAME_RESULT : HS_PK_HEADER
{
	public byte bType;
	public long n64TotalEarnMoney;
	public byte bEarnFreeSpin;

	public MPSC_SL83_EXTRAGAME_RESULT()
	{
	}

	/// <summary>
	/// Consumes 10 bytes, with the same layout as the SL80 to SL82 extra-game results.
	/// </summary>
	public override int ReadContent( byte[] buff, int index )
	{
		bType = buff[index];
		index += sizeof(byte);
		
		n64TotalEarnMoney = BitConverter.ToInt64(buff, index);
		index += sizeof(long);		
		
		bEarnFreeSpin = buff[index];
		index += sizeof(byte);
		return index;
	}

	public override void WriteContent (ArrayList buffer)
	{
	}
}
