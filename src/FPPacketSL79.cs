/*
 * Decodes messages for HWord 4175. CreateHeader maps an LWord to an empty message object, and
 * ReadContent fills it in wire order and returns the index past the bytes it used. The table
 * snapshot carries four jackpot percentage bytes and a pay table. The start message carries
 * free-spin and re-spin counts, and the extra-game result reports a type, a total and free spins
 * earned.
 */
using System;
using System.Collections;

public class FPPacketSL79
{
	public const int HPD_SL79 = 4175;
	
	public const int MPSC_SL79_TABLE_INFO_TAG  = 1;
	public const int MPSC_SL79_START_GAME_TAG  = 2;
	public const int MPCS_SL79_SELECT_REQ_TAG  = 11;
	public const int MPSC_SL79_RESULT_INFO_TAG = 12;
	public const int MPSC_SL79_EXTRAGAME_RESULT_TAG = 13;
	
	/// <summary>
	/// Returns null for any HWord other than 4175, and for any LWord other than 1, 2, 11, 12 or 13.
	/// </summary>
	public static HS_PK_HEADER CreateHeader(int HWord, int LWord)
	{
		switch(HWord)
		{
		case HPD_SL79:
		{
			switch(LWord)
			{		
			case MPSC_SL79_TABLE_INFO_TAG:
				return new MPSC_SL79_TABLE_INFO();
				
			case MPSC_SL79_START_GAME_TAG:
				return new MPSC_SL79_START_GAME();
				
			case MPSC_SL79_EXTRAGAME_RESULT_TAG:
				return new MPSC_SL79_EXTRAGAME_RESULT();
				
			case MPSC_SL79_RESULT_INFO_TAG:
				return new MPSC_SL79_RESULT_INFO();
				
			case MPCS_SL79_SELECT_REQ_TAG:
				return new MPCS_SL79_SELECT_REQ();
			}
		}
			break;
		}
		
		return null;
	}
}

/// <summary>
/// 52 fixed bytes (4 + 8 + 4×8 + 4 + 4), then the pay table.
/// </summary>
public class MPSC_SL79_TABLE_INFO : HS_PK_HEADER
{
	public uint dwTableNo;
	public Int64 n64DBAccount;
	public Int64[] n64BetChip = new Int64[4];
	public UInt32 dwShareReward;
	public MS_SL79_MS_PAYTALBE rPayTable;
	public byte[] bJackpotPercent = new byte[4];

	public MPSC_SL79_TABLE_INFO()
	{
	}
	
	// read content
	public override int ReadContent(byte []buff, int index)
	{
		dwTableNo = BitConverter.ToUInt32(buff, index);
		index += 4;
		
		n64DBAccount = BitConverter.ToInt64(buff, index);
		index += 8;
		
		for (int i = 0; i < 4; ++i)
		{
			n64BetChip[i] = BitConverter.ToInt64(buff, index);
			index += 8;
		}
		
		dwShareReward = BitConverter.ToUInt32(buff, index);
		index += 4;

		// The four jackpot bytes come before the pay table on the wire even though the field is
		// declared after it, so the pay table read starts 52 bytes in.
		for (int i = 0; i < 4; ++i)
		{
			bJackpotPercent[i] = buff[index];
			++index;
		}

		rPayTable = new MS_SL79_MS_PAYTALBE();
		index = rPayTable.ReadContents(buff, index);
		
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}

/// <summary>
/// 19 bytes: seat, remaining money, bet, free-spin count, re-spin count, action id. Free spins come
/// before re-spins here, the reverse of the 4173 layout.
/// </summary>
public class MPSC_SL79_START_GAME : HS_PK_HEADER
{
	public SByte cSeat;
	public Int64 n64RemainMoney;
	public UInt32 dwBetMoney;
	public byte bFreeSpinCnt;
	public byte bReSpinCnt;
	public UInt32 dwTableActionID;

	public MPSC_SL79_START_GAME()
	{
	}
	
	// read content
	public override int ReadContent(byte []buff, int index)
	{
		cSeat = (SByte)buff[index];
		++index;
		
		n64RemainMoney = BitConverter.ToInt64(buff, index);
		index += 8;
		
		dwBetMoney = BitConverter.ToUInt32(buff, index);
		index += 4;
		
		bFreeSpinCnt = buff[index];
		++index;
		
		bReSpinCnt = buff[index];
		++index;

		dwTableActionID = BitConverter.ToUInt32(buff, index);
		index += 4;
		
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}

/// <summary>
/// Ten bytes: type, total earned, free spins earned.
/// </summary>
public class MPSC_SL79_EXTRAGAME_RESULT : HS_PK_HEADER
{
	public byte bType;
	public Int64 n64TotalEarnMoney;
	public byte bEarnFreeSpin;

	
	public MPSC_SL79_EXTRAGAME_RESULT()
	{
	}
	
	// read content
	public override int ReadContent(byte []buff, int index)
	{
		bType = buff[index];
		++index;
		
		n64TotalEarnMoney = BitConverter.ToInt64(buff, index);
		index += 8;
		
		bEarnFreeSpin = buff[index];
		++index;
				
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}
