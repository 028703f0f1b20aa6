/*
 * Decodes server packets for one slot table and encodes one select request for sending.
 * CreateHeader accepts only a high word equal to HPD_SL80 and picks a class by the low word,
 * returning null otherwise. The caller then fills the object through ReadContent, which advances
 * an offset field by field and returns the offset after the last byte. The pay table reads itself
 * from the same buffer and hands back the new offset, so every read must run in exactly the wire
 * order.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class FPPacketSL80
{
	public const int HPD_SL80 = 4176;

	public const int MPSC_SL80_TABLE_INFO_TAG			= 1;
	public const int MPSC_SL80_START_GAME_TAG			= 2;
	public const int MPCS_SL80_SELECT_REQ_TAG			= 11;
	public const int MPSC_SL80_RESULT_INFO_TAG			= 12;
	public const int MPSC_SL80_EXTRAGAME_RESULT_TAG		= 13;

	/// <summary>
	/// Returns a fresh, empty instance on each call, and the same low-word values reappear in the
	/// other slot factories, so the high-word check is what separates them. For example, (4176, 12)
	/// gives an MPSC_SL80_RESULT_INFO, while (4177, 12) or (4176, 16) give null.
	/// </summary>
	public static HS_PK_HEADER CreateHeader( int HWord, int LWord )
	{
		int iHpdTictacToe = HPD_SL80;
		if( HWord == iHpdTictacToe )
		{
			switch( LWord )
			{
			case MPSC_SL80_TABLE_INFO_TAG:
				return new MPSC_SL80_TABLE_INFO();
			case MPSC_SL80_START_GAME_TAG:
				return new MPSC_SL80_START_GAME();
			case MPSC_SL80_EXTRAGAME_RESULT_TAG:
				return new MPSC_SL80_EXTRAGAME_RESULT();	
			case MPSC_SL80_RESULT_INFO_TAG:
				return new MPSC_SL80_RESULT_INFO();
			case MPCS_SL80_SELECT_REQ_TAG:
				return new MPCS_SL80_SELECT_REQ();
			}
		}
		return null;
	}
}

public class MPSC_SL80_TABLE_INFO : HS_PK_HEADER
{
	public uint dwTableNo;

	public long n64DBAccount;

	public uint dwShareReward;
	public MS_SL80_MS_PAYTALBE rPayTable;
	public long[] n64BetChip = new long[4]; 

	public MPSC_SL80_TABLE_INFO()
	{
	}

	/// <summary>
	/// Reads 48 fixed bytes: 4 for dwTableNo, 8 for n64DBAccount, 32 for the four bet chips and 4
	/// for dwShareReward. It then lets the pay table consume the rest and returns its offset. The
	/// bet chips come before dwShareReward on the wire, although the fields are declared the other
	/// way round.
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
		
		rPayTable = new MS_SL80_MS_PAYTALBE();
		index = rPayTable.ReadContents(buff, index);
		return index;
	}

	public override void WriteContent (System.Collections.ArrayList buffer)
	{
	}
}

public class MPSC_SL80_START_GAME : HS_PK_HEADER
{
	public sbyte cSeat;
	public long n64RemainMoney;
	public uint dwBetMoney;
	public byte bFreeSpinCnt;
	public byte bReSpinCnt;
	public uint dwTableActionID;

	public MPSC_SL80_START_GAME()
	{
	}

	/// <summary>
	/// Consumes 19 bytes. cSeat is a single byte reinterpreted as signed, so 0xFF becomes -1.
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
		
		bReSpinCnt = buff[index];
		index += sizeof(byte);				
		
		dwTableActionID = BitConverter.ToUInt32(buff, index);
		index += sizeof(uint);
		return index;
	}

	public override void WriteContent (ArrayList buffer)
	{
	}
}

public class MPSC_SL80_EXTRAGAME_RESULT : HS_PK_HEADER
{
	public byte bType;
	public long n64TotalEarnMoney;
	public byte bEarnFreeSpin;

	public MPSC_SL80_EXTRAGAME_RESULT()
	{
	}

	/// <summary>
	/// Consumes 10 bytes: the type, an 8-byte total, then a free-spin byte.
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

public class MPSC_SL80_RESULT_INFO : HS_PK_HEADER
{
	public byte bSpinMode;
	public byte[,] bSymbols = new byte[ 5, 4 ];
	public byte[,] bMarkedSymbols = new byte[ 5, 4 ];
	public ushort[] wPowPerLine = new ushort[ 13 ];
	public byte[,] bTensionSymbols = new byte[ 5, 4 ];
	public byte[] bTensionLine = new byte[5];

	public byte bFreeSpin_Count;
	public long n64GainMoney;
	public uint dwTableActionID;

	public MPSC_SL80_RESULT_INFO ()
	{
	}

	/// <summary>
	/// Reads 105 bytes for a 5 by 4 grid: 1 + 20 + 20 + 26 for the 13 ushorts + 20 + 5 + 1 + 8 + 4.
	/// Unlike the SL79 result, there is no leading social index, no payline array and no re-spin
	/// count.
	/// </summary>
	public override int ReadContent (byte[] buff, int index)
	{
		bSpinMode = buff[index];
		index += sizeof(byte);				
		
		// With the first index outer and 4 rows inner, byte k of each 20-byte block lands at [k/4,
		// k%4].
		for( int i = 0; i < 5; ++i )
		{
			for( int j = 0; j < 4; ++j )
			{
				bSymbols[i,j] = buff[index];
				index += sizeof(byte);				
			}
		}
		
		for( int i = 0; i < 5; ++i )
		{
			for( int j = 0; j < 4; ++j )
			{
				bMarkedSymbols[i,j] = buff[index];
				index += sizeof(byte);				
			}
		}

		for( int i = 0; i < 13; ++i )
		{
			wPowPerLine[i] = BitConverter.ToUInt16(buff, index);
			index += sizeof(ushort);				
		}
		
		for( int i = 0; i < 5; ++i )
		{
			for( int j = 0; j < 4; ++j )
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

public class MPCS_SL80_SELECT_REQ : HS_PK_HEADER
{
	public byte bActionType;
	public uint dwBetMoney;
	public uint dwTableActionID;
	
	public MPCS_SL80_SELECT_REQ()
	{
	}
	
	public override int ReadContent (byte[] buff, int index)
	{
		return index;
	}
	
	/// <summary>
	/// Has the same 9-byte layout as the other select requests: the action byte, the bet, then the
	/// action ID.
	/// </summary>
	public override void WriteContent (ArrayList buffer)
	{
		buffer.Add(bActionType);
		buffer.AddRange(BitConverter.GetBytes(dwBetMoney));
		buffer.AddRange(BitConverter.GetBytes(dwTableActionID));
	}
}
