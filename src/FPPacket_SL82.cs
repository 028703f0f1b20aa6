/*
 * Decodes server packets for a slot table with a 6 by 4 grid and a gauge counter, and encodes two
 * client requests. CreateHeader builds an empty packet for a recognised high/low word pair. The
 * caller then runs ReadContent, which reads fields in wire order from a running offset and returns
 * the offset after the last byte. The select request and the bonus step request only write: their
 * ReadContent returns the index unchanged, and WriteContent appends their bytes to an ArrayList.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class FPPacketSL82
{
	public const int HPD_SL82 = 4178;
			
	public const int MPSC_SL82_TABLE_INFO_TAG			= 1;
	public const int MPSC_SL82_START_GAME_TAG			= 2;
	public const int MPCS_SL82_SELECT_REQ_TAG			= 11;
	public const int MPSC_SL82_RESULT_INFO_TAG			= 12;
	public const int MPSC_SL82_EXTRAGAME_RESULT_TAG		= 13;

	public const int MPCS_SL82_BONUS_INFO_REQ_TAG		= 16;
	public const int MPSC_SL82_BONUS_INFO_TAG			= 17;
	public const int MPCS_SL82_BONUS_STEP_TAG			= 18;
	public const int MPCS_SL82_BONUS_RESULT_REQ_TAG	= 19;

	/// <summary>
	/// Only five low words map to objects. 11, 16, 18 and 19 have no case and return null, as does
	/// any high word other than 4178. Tag 17 yields MPSC_SL82_BONUS_RESULT.
	/// </summary>
	public static HS_PK_HEADER CreateHeader( int HWord, int LWord )
	{
		int iHpdTictacToe = HPD_SL82;
		if( HWord == iHpdTictacToe )
		{
			switch( LWord )
			{
			case MPSC_SL82_TABLE_INFO_TAG:
				return new MPSC_SL82_TABLE_INFO();
			case MPSC_SL82_START_GAME_TAG:
				return new MPSC_SL82_START_GAME();	
			case MPSC_SL82_EXTRAGAME_RESULT_TAG:
				return new MPSC_SL82_EXTRAGAME_RESULT();	
			case MPSC_SL82_RESULT_INFO_TAG:
				return new MPSC_SL82_RESULT_INFO();	
			case MPSC_SL82_BONUS_INFO_TAG:
				return new MPSC_SL82_BONUS_RESULT();	
			}
		}
		return null;
	}
}

public class MPSC_SL82_TABLE_INFO : HS_PK_HEADER
{
	public uint dwTableNo;
	public long n64DBAccount;
	public uint dwShareReward;
	public MS_SL82_MS_PAYTALBE rPayTable;
	public long[] n64BetChip = new long[4]; 
	
	public MPSC_SL82_TABLE_INFO()
	{
	}

	/// <summary>
	/// Uses the same 48-byte fixed layout as the SL80 table info before the pay table: table
	/// number, account, four bet chips and share reward.
	/// </summary>
	public override int ReadContent( byte[] buff, int index )
	{
		dwTableNo = BitConverter.ToUInt32(buff, index);
		index += sizeof(uint);
		
		n64DBAccount = BitConverter.ToInt64(buff, index);
		index += sizeof(long);
		
		for( int i = 0; i < 4; ++i )
		{
			n64BetChip[i] = BitConverter.ToInt64(buff, index);
			index += sizeof(long);			
		}
		
		dwShareReward = BitConverter.ToUInt32(buff, index);
		index += sizeof(uint);			
		
		rPayTable = new MS_SL82_MS_PAYTALBE();
		index = rPayTable.ReadContents(buff, index);
		return index;
	}

	public override void WriteContent (System.Collections.ArrayList buffer)
	{
	}
}

public class MPSC_SL82_START_GAME : HS_PK_HEADER
{
	public sbyte cSeat;
	public long n64RemainMoney;
	public uint dwBetMoney;

	public byte bBonus;
	public byte bFreeSpinCnt;
	public uint dwTableActionID;
	public byte[] bGaugeCnt = new byte[4];

	public MPSC_SL82_START_GAME()
	{
	}

	/// <summary>
	/// Consumes 23 bytes. The four gauge bytes sit between the free-spin count and the action ID.
	/// </summary>
	public override int ReadContent( byte[] buff, int index )
	{				
		cSeat = (sbyte)buff[index];
		index += sizeof(sbyte);				
		
		n64RemainMoney = BitConverter.ToInt64(buff, index);
		index += sizeof(long);				
		
		dwBetMoney = BitConverter.ToUInt32(buff, index);
		index += sizeof(uint);				
		
		bBonus = buff[index];
		index += sizeof(byte);				

		bFreeSpinCnt = buff[index];
		index += sizeof(byte);				

		// The loop length comes from the array, so resizing bGaugeCnt changes how many bytes are
		// consumed and shifts dwTableActionID.
		for( int i = 0; i < bGaugeCnt.Length; ++i )
		{
			bGaugeCnt[i] = buff[index];
			index += sizeof(byte);				
		}

		dwTableActionID = BitConverter.ToUInt32(buff, index);
		index += sizeof(uint);
		return index;
	}

	public override void WriteContent (ArrayList buffer)
	{
	}
}

public class MPSC_SL82_EXTRAGAME_RESULT : HS_PK_HEADER
{
	public byte bType;
	public long n64TotalEarnMoney;
	public byte bEarnFreeSpin;

	public MPSC_SL82_EXTRAGAME_RESULT()
	{
	}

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

public class MPSC_SL82_RESULT_INFO : HS_PK_HEADER
{
	public int nSocialIndex;
	public byte bSpinMode;
	public byte[,] bSymbols = new byte[ 6, 4 ];
	public byte bGaugeCount;
	public long n64ReserveMoney;
	public byte bBonus;
	
	public byte[] bPayLine_Result = new byte[ 50 ];
	public byte[,] bMarkedSymbols = new byte[ 6, 4 ];
	public byte[,] bTensionSymbols = new byte[ 6, 4 ];
	public byte[] bTensionLine = new byte[6];
	public byte bFreeSpin_Count;
	public long n64GainMoney;
	public uint dwTableActionID;

	public MPSC_SL82_RESULT_INFO ()
	{
	}

	/// <summary>
	/// Reads 156 bytes: 4 + 1, 24 symbols, 50 payline bytes, 24 marked, 24 tension and 6
	/// tension-line bytes. These are followed by gauge 1, reserve 8, bonus 1, free spin 1, gain 8
	/// and action ID 4. bGaugeCount, n64ReserveMoney and bBonus are declared beside the symbols but
	/// arrive only after the tension line.
	/// </summary>
	public override int ReadContent (byte[] buff, int index)
	{
		nSocialIndex = BitConverter.ToInt32(buff, index);
		index += sizeof(int);				
				
		bSpinMode = buff[index];
		index += sizeof(byte);				
		
		// Each grid is 6 by 4 and filled with the first index outer, so byte k of a 24-byte block
		// lands at [k/4, k%4].
		for( int i = 0; i < 6; ++i )
		{
			for( int j = 0; j < 4; ++j )
			{
				bSymbols[i,j] = buff[index];
				index += sizeof(byte);				
			}
		}
		
		for( int i = 0; i < 50; ++i )
		{
			bPayLine_Result[i] = buff[index];
			index += sizeof(byte);
		}
					
		for( int i = 0; i < 6; ++i )
		{
			for( int j = 0; j < 4; ++j )
			{
				bMarkedSymbols[i,j] = buff[index];
				index += sizeof(byte);				
			}
		}
		
		for( int i = 0; i < 6; ++i )
		{
			for( int j = 0; j < 4; ++j )
			{
				bTensionSymbols[i,j] = buff[index];
				index += sizeof(byte);				
			}
		}

		// Reads six bytes here, one per first-index column, where the 5-wide games read five.
		for( int i = 0; i < 6; ++i )
		{
			bTensionLine[i] = buff[index];
			index += sizeof(byte);				
		}		

		bGaugeCount = buff[index];
		index += sizeof(byte);				

		n64ReserveMoney = BitConverter.ToInt64(buff, index);
		index += sizeof(long);				
		
		bBonus = buff[index];
		index += sizeof(byte);				

		bFreeSpin_Count = buff[index];
		index += sizeof(byte);				
		
		n64GainMoney = BitConverter.ToInt64(buff, index);
		index += sizeof(long);				
		
		dwTableActionID = BitConverter.ToUInt32(buff, index);
		index += sizeof(uint);
		return index;
	}

	public override void WriteContent (ArrayList buffer)
	{
	}
}

public class MPCS_SL82_SELECT_REQ : HS_PK_HEADER
{
	public byte bActionType;
	public uint dwBetMoney;
	public uint dwTableActionID;
	
	public MPCS_SL82_SELECT_REQ()
	{
	}
	
	public override int ReadContent (byte[] buff, int index)
	{
		return index;
	}
	
	public override void WriteContent (ArrayList buffer)
	{
		// Writes 9 bytes: the action byte, the 4-byte bet and the 4-byte action ID.
		buffer.Add(bActionType);
		buffer.AddRange(BitConverter.GetBytes(dwBetMoney));
		buffer.AddRange(BitConverter.GetBytes(dwTableActionID));
	}
}

public class MPSC_SL82_BONUS_RESULT : HS_PK_HEADER
{
	public MS_SL82_BONUS_INFO bonusInfo = new MS_SL82_BONUS_INFO();
	
	public MPSC_SL82_BONUS_RESULT()
	{
	}
	
	/// <summary>
	/// Decoding is delegated wholly to bonusInfo, which returns the offset after its own bytes.
	/// </summary>
	public override int ReadContent( byte[] buff, int index )
	{
		index = bonusInfo.ReadContents(buff, index);
		return index;
	}
	
	public override void WriteContent (ArrayList buffer)
	{
	}
}

public class MPCS_SL82_BONUS_STEP : HS_PK_HEADER
{
	public byte bBonusStep;
	
	public MPCS_SL82_BONUS_STEP()
	{
	}
	
	public override int ReadContent (byte[] buff, int index)
	{
		return index;
	}
	
	/// <summary>
	/// Writes a single byte, since the request carries nothing else.
	/// </summary>
	public override void WriteContent (ArrayList buffer)
	{
		buffer.Add(bBonusStep);
	}
}
