/*
 * Handles the packet set for a slot table with social point features. CreateHeader turns a
 * high/low word pair into an empty packet object. Each object's ReadContent decodes itself from a
 * shared buffer, taking a running offset and returning it after its last byte. Several packets
 * delegate to nested records (seat data, pay table, result entries, result boards, bonus info)
 * that read from the same buffer and return the advanced offset, so the call order is the wire
 * format. The result packet sizes two of its arrays from a count it reads from its own bytes. The
 * select request goes the other way and appends its bytes to an ArrayList.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class FPPacketSL81
{
	public const int HPD_SL81 = 4177;
	
	public const int MPSC_SL81_TABLE_INFO_TAG			= 1;
	public const int MPSC_SL81_START_GAME_TAG			= 2;
	public const int MPCS_SL81_SELECT_REQ_TAG			= 11;
	public const int MPSC_SL81_RESULT_INFO_TAG			= 12;
	public const int MPSC_SL81_EXTRAGAME_RESULT_TAG		= 13;
	
	public const int MPCS_SL81_BONUS_INFO_REQ_TAG		= 16;
	public const int MPSC_SL81_BONUS_INFO_TAG			= 17;
	public const int MPCS_SL81_BONUS_RESULT_REQ_TAG	= 18;

	public const int MPSC_SL81_POINT_TIME_TAG			= 21;
	public const int MPSC_SL81_SOCIAL_INFO_TAG			= 31;
	public const int MPSC_SL81_POINT_PAYMENT_TAG		= 32;
	/// <summary>
	/// Only the listed low words yield objects, so 16 and 18 have no case and return null. Tag 17
	/// produces MPSC_SL81_BONUS_RESULT, the class that reads the bonus info.
	/// </summary>
	public static HS_PK_HEADER CreateHeader( int HWord, int LWord )
	{
		int iHpdTictacToe = HPD_SL81;
		if( HWord == iHpdTictacToe )
		{
			switch( LWord )
			{
			case MPSC_SL81_TABLE_INFO_TAG:
				return new MPSC_SL81_TABLE_INFO();				
			case MPSC_SL81_START_GAME_TAG:
				return new MPSC_SL81_START_GAME();
			case MPSC_SL81_EXTRAGAME_RESULT_TAG:
				return new MPSC_SL81_EXTRAGAME_RESULT();
			case MPSC_SL81_RESULT_INFO_TAG:
				return new MPSC_SL81_RESULT_INFO();
			case MPCS_SL81_SELECT_REQ_TAG:
				return new MPCS_SL81_SELECT_REQ();			
			case MPSC_SL81_POINT_TIME_TAG:
				return new MPSC_SL81_POINT_TIME();
			case MPSC_SL81_SOCIAL_INFO_TAG:
				return new MPSC_SL81_SOCIAL_INFO();
			case MPSC_SL81_POINT_PAYMENT_TAG:
				return new MPSC_SL81_POINT_PAYMENT();				
			case MPSC_SL81_BONUS_INFO_TAG:
				return new MPSC_SL81_BONUS_RESULT();
			}
		}
		return null;
	}
}

public class MPSC_SL81_TABLE_INFO : HS_PK_HEADER
{
	public uint dwTableNo;
	
	public int nSocialIndex;
	public long n64DBAccount;
	public ushort wSocialLimitTime;
	public uint dwShareReward;
	
	public long n64TablePoint;

	public MS_SL81_MS_PAYTALBE rPayTable;
	public long[] n64BetChip = new long[4]; 
	/// <summary>
	/// Holds twelve slots, each replaced with a new object on every ReadContent.
	/// </summary>
	public SL_SeatData[] rSeatData = new SL_SeatData[12];
	
	public MPSC_SL81_TABLE_INFO()
	{
	}
	
	/// <summary>
	/// Reads 62 fixed bytes (4 + 4 + 8 + 32 + 2 + 4 + 8), then twelve seat records and finally the
	/// pay table. Each nested reader returns the offset where the next one starts, so reordering
	/// them would shift every later field.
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
		
		for( int i = 0; i < 12; ++i )
		{
			rSeatData[i] = new SL_SeatData();
			index = rSeatData[i].ReadContents( buff, index );
		}
		
		rPayTable = new MS_SL81_MS_PAYTALBE();
		index = rPayTable.ReadContents(buff, index);
		return index;
	}
	
	public override void WriteContent (System.Collections.ArrayList buffer)
	{
	}
}

public class MPSC_SL81_START_GAME : HS_PK_HEADER
{
	public sbyte cSeat;
	public long n64RemainMoney;
	public uint dwBetMoney;
	public byte bFreeSpinCnt;
	public uint dwTableActionID;
	
	public MPSC_SL81_START_GAME()
	{
	}
	
	/// <summary>
	/// Consumes 18 bytes. Unlike the SL80 start packet, there is no re-spin byte between the
	/// free-spin count and the action ID.
	/// </summary>
	public override int ReadContent( byte[] buff, int index )
	{				
		cSeat = (sbyte)buff[index];
		index += sizeof(sbyte);				
		
		n64RemainMoney = BitConverter.ToInt64(buff, index);
		index += sizeof(long);				
		
		dwBetMoney = BitConverter.ToUInt32(buff, index);
		index += sizeof(uint);				
		
		bFreeSpinCnt = buff[index];
		index += sizeof(byte);				
		
		dwTableActionID = BitConverter.ToUInt32(buff, index);
		index += sizeof(uint);
		return index;
	}
	
	public override void WriteContent (ArrayList buffer)
	{
	}
}

public class MPSC_SL81_EXTRAGAME_RESULT : HS_PK_HEADER
{
	public byte bType;
	public long n64TotalEarnMoney;
	public byte bEarnFreeSpin;
	
	public MPSC_SL81_EXTRAGAME_RESULT()
	{
	}
	
	/// <summary>
	/// Consumes 10 bytes: the type, an 8-byte total and a free-spin byte.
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

public class MPSC_SL81_RESULT_INFO : HS_PK_HEADER
{
	public int nSocialIndex;
	public byte bSpinMode;
	
	public byte bResultCnt;			// 결과리스트 개수
	public byte bComboCnt;			// 콤보 횟수
	public byte bRetryCnt;			// 재도전 횟수
	
	public byte bFreeSpin_Count;	// 프리스핀 카운트
	public byte bBonusCnt;			// 보너스 횟수
	public MS_SL81_RESULT[] sl81ResultData;
	public byte[,] bSelectedMarks;
	public byte[,] bTensionSymbols = new byte[ 5, 3 ];
	public byte[] bTensionLine = new byte[5 ];
	
	public long n64GainMoney;		// 당첨금
	public uint dwTableActionID;

	public MPSC_SL81_RESULT_INFO ()
	{
	}

	/// <summary>
	/// The first 42 bytes are fixed: 4 + 1, the 15-byte tension grid, 5 tension-line bytes, five
	/// single-byte counts, the 8-byte gain and the 4-byte action ID. Only bResultCnt shapes what
	/// follows: that many MS_SL81_RESULT records, then a 5 by 3·bResultCnt mark grid.
	/// </summary>
	public override int ReadContent (byte[] buff, int index)
	{
		nSocialIndex = BitConverter.ToInt32(buff, index);
		index += sizeof(int);				
				
		bSpinMode = buff[index];
		index += sizeof(byte);				

		for( int i = 0; i < 5; ++i )
		{
			for( int j = 0; j < 3; ++j )
			{
				bTensionSymbols[i,j] = buff[index];
				index += sizeof(byte);				
			}
		}

		for( int i = 0; i < 5; ++i )
		{
			bTensionLine[i] = buff[index];
			index += sizeof(byte);
		}		
		
		bResultCnt = buff[index];		
		index += sizeof(byte);

		bComboCnt = buff[index];		
		index += sizeof(byte);			
		
		bRetryCnt = buff[index];		
		index += sizeof(byte);

		bFreeSpin_Count = buff[index];
		index += sizeof(byte);				
		
		bBonusCnt = buff[index];
		index += sizeof(byte);			
		
		n64GainMoney = BitConverter.ToInt64(buff, index);
		index += sizeof(long);				
		
		dwTableActionID = BitConverter.ToUInt32(buff, index);
		index += sizeof(uint);

		// A zero count leaves an empty array and a 5 by 0 mark grid, so nothing more is read. With
		// bResultCnt set to 2, two records are read, then 5 × 6 = 30 mark bytes.
		sl81ResultData = new MS_SL81_RESULT[bResultCnt];
		for( int i = 0; i < sl81ResultData.Length; ++i )
		{
			sl81ResultData[i] = new MS_SL81_RESULT();
			index = sl81ResultData[i].ReadContents(buff, index);
		}

		// Allocated anew on each read because its width depends on the count. Since the count is a
		// byte, the widest row is 3 × 255 = 765 columns.
		bSelectedMarks = new byte[5, 3*bResultCnt];
		for( int i = 0; i < 5; ++i )
		{	// 총 표시된 마크 개수
			// Each row i takes 3·bResultCnt consecutive bytes. With a count of 2, byte k of the
			// block lands at [k/6, k%6].
			for( int j = 0; j < 3*bResultCnt; ++j )
			{
				bSelectedMarks[i,j] = buff[index];
				index += sizeof(byte);				
			}
		}

		return index;
	}

	public override void WriteContent (ArrayList buffer)
	{
	}
}

public class MPSC_SL81_SOCIAL_INFO : HS_PK_HEADER
{
	public int nSocialIndex;
	public long n64TablePoint;
	public long[] n64UserPoint = new long[12];
	
	public MPSC_SL81_SOCIAL_INFO()
	{
	}
	
	/// <summary>
	/// Consumes 108 bytes: 4 for the index, 8 for the table point, then 96 for twelve 8-byte user
	/// points.
	/// </summary>
	public override int ReadContent( byte[] buff, int index )
	{
		nSocialIndex = BitConverter.ToInt32(buff, index);
		index += sizeof(int);			
		
		n64TablePoint = BitConverter.ToInt64(buff, index);
		index += sizeof(long);							

		for( int i = 0; i < 12; ++i )
		{
			n64UserPoint[i] = BitConverter.ToInt64(buff, index);
			index += sizeof(long);			
		}
		return index;
	}
	
	public override void WriteContent (ArrayList buffer)
	{
	}
}

public class MPCS_SL81_SELECT_REQ : HS_PK_HEADER
{
	public byte bActionType;
	public uint dwBetMoney;
	public uint dwTableActionID;
	
	public MPCS_SL81_SELECT_REQ()
	{
	}
	
	public override int ReadContent (byte[] buff, int index)
	{
		return index;
	}
	
	/// <summary>
	/// Writes 9 bytes: the action byte, then the bet and the action ID as 4 bytes each.
	/// </summary>
	public override void WriteContent (ArrayList buffer)
	{
		buffer.Add(bActionType);
		buffer.AddRange(BitConverter.GetBytes(dwBetMoney));
		buffer.AddRange(BitConverter.GetBytes(dwTableActionID));
	}
}

public class MPSC_SL81_POINT_TIME : HS_PK_HEADER
{
	public int nSocialIndex;
	public ushort wTime;
	
	public MPSC_SL81_POINT_TIME()
	{
	}
	
	/// <summary>
	/// Consumes 6 bytes: a 4-byte index and a 2-byte time.
	/// </summary>
	public override int ReadContent( byte[] buff, int index )
	{
		nSocialIndex = BitConverter.ToInt32(buff, index);
		index += sizeof(int);			
		
		wTime = BitConverter.ToUInt16(buff, index);
		index += sizeof(ushort);							

		return index;
	}
	
	public override void WriteContent (ArrayList buffer)
	{
	}
}

public class MPSC_SL81_POINT_PAYMENT : HS_PK_HEADER
{
	public int nSocialIndex;
	public MS_SOCIAL_RESULTBOARD[] rSResultBoard = new MS_SOCIAL_RESULTBOARD[12];
	
	public MPSC_SL81_POINT_PAYMENT()
	{
	}
	
	/// <summary>
	/// Reads the index, then twelve result boards in sequence, each continuing from the offset
	/// where the previous board ended.
	/// </summary>
	public override int ReadContent( byte[] buff, int index )
	{
		nSocialIndex = BitConverter.ToInt32(buff, index);
		index += sizeof(int);			

		for( int i = 0; i < 12; ++i )
		{
			rSResultBoard[i] = new MS_SOCIAL_RESULTBOARD();
			index = rSResultBoard[i].ReadContents( buff, index );
		}
		return index;
	}
	
	public override void WriteContent (ArrayList buffer)
	{
	}
}

public class MPSC_SL81_BONUS_RESULT : HS_PK_HEADER
{
	public MS_SL81_BONUS_INFO bonusInfo = new MS_SL81_BONUS_INFO();

	public MPSC_SL81_BONUS_RESULT()
	{
	}
	
	/// <summary>
	/// All decoding is done by bonusInfo, which is created along with the packet. The second
	/// Debug.Log runs only if the nested read returns without throwing, so the pair shows in the
	/// Unity log whether that read completed.
	/// </summary>
	public override int ReadContent( byte[] buff, int index )
	{
		Debug.Log("MPSC_SL81_BONUS_RESULT1  ");
		index = bonusInfo.ReadContents(buff, index);
		Debug.Log("MPSC_SL81_BONUS_RESULT2  ");
		return index;
	}

	public override void WriteContent (ArrayList buffer)
	{
	}
}
