/*
 * Decodes messages for HWord 4174 and encodes its select request. CreateHeader maps a tag pair to
 * an empty message object, ReadContent fills it in wire order and returns the index past the last
 * byte used, and WriteContent appends request bytes to an ArrayList. Compared with the 4173
 * layouts, the table info has no social or seat fields. The start and result messages carry a bean
 * count and an eight-byte reserve amount, and a spin result covers 50 lines instead of 25.
 */
using System;
using System.Collections;

public class FPPacketSL78
{
	public const int HPD_SL78 = 4174;

	public const int MPSC_SL78_TABLE_INFO_TAG  = 1;
	public const int MPSC_SL78_START_GAME_TAG  = 2;
	public const int MPCS_SL78_SELECT_REQ_TAG  = 11;
	public const int MPSC_SL78_RESULT_INFO_TAG = 12;
	public const int MPSC_SL78_EXTRAGAME_RESULT_TAG = 13;
	public const int MPCS_SL78_BONUS_INFO_REQ_TAG = 16;
	public const int MPSC_SL78_BONUS_INFO_TAG = 17;
	public const int MPCS_SL78_BONUS_RESULT_REQ_TAG = 18;

	/// <summary>
	/// Unlike the 4173 factory, tag 11 is mapped here, to the select request, whose ReadContent
	/// consumes no bytes. Tags 16 and 18, and any other unlisted LWord, return null.
	/// </summary>
	public static HS_PK_HEADER CreateHeader(int HWord, int LWord)
	{
		switch(HWord)
		{
		case HPD_SL78:
			{
				switch(LWord)
				{		
				case MPSC_SL78_TABLE_INFO_TAG:
					return new MPSC_SL78_TABLE_INFO();
					
				case MPSC_SL78_START_GAME_TAG:
					return new MPSC_SL78_START_GAME();
					
				case MPSC_SL78_EXTRAGAME_RESULT_TAG:
					return new MPSC_SL78_EXTRAGAME_RESULT();
					
				case MPSC_SL78_RESULT_INFO_TAG:
					return new MPSC_SL78_RESULT_INFO();
					
				case MPCS_SL78_SELECT_REQ_TAG:
					return new MPCS_SL78_SELECT_REQ();
					
				// Tag 17 yields the bonus result wrapper.
				case MPSC_SL78_BONUS_INFO_TAG:
					return new MPSC_SL78_BONUS_RESULT();
				}
			}
			break;
		}
		
		return null;
	}
}

/// <summary>
/// 48 fixed bytes (4 + 8 + 4×8 + 4) followed by the pay table.
/// </summary>
public class MPSC_SL78_TABLE_INFO : HS_PK_HEADER
{
	public uint dwTableNo;
	public Int64 n64DBAccount;
	public Int64[] n64BetChip = new Int64[4];
	public UInt32 dwShareReward;
	public MS_SL78_MS_PAYTALBE rPayTable;
	
	public MPSC_SL78_TABLE_INFO()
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
				
		// The pay table is created anew on every read and starts at the byte just after the share
		// reward.
		rPayTable = new MS_SL78_MS_PAYTALBE();
		index = rPayTable.ReadContents(buff, index);
		
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}

/// <summary>
/// 28 bytes: seat, remaining money, bet, bonus, free-spin count, bean count, reserve money, action
/// id.
/// </summary>
public class MPSC_SL78_START_GAME : HS_PK_HEADER
{
	public SByte cSeat;
	public Int64 n64RemainMoney;
	public UInt32 dwBetMoney;
	public byte bBonus;
	public byte bFreeSpinCnt;
	public byte bBeansCount;
	public Int64 n64ReserveMoney;
	public UInt32 dwTableActionID;

	public MPSC_SL78_START_GAME()
	{
	}
	
	// read content
	public override int ReadContent(byte []buff, int index)
	{
		// The cast to signed turns values above 127 negative; for example 200 becomes -56.
		cSeat = (SByte)buff[index];
		++index;
		
		n64RemainMoney = BitConverter.ToInt64(buff, index);
		index += 8;
		
		dwBetMoney = BitConverter.ToUInt32(buff, index);
		index += 4;
		
		bBonus = buff[index];
		++index;
		
		bFreeSpinCnt = buff[index];
		++index;
		
		bBeansCount = buff[index];
		++index;
		
		n64ReserveMoney = BitConverter.ToInt64(buff, index);
		index += 8;
				
		dwTableActionID = BitConverter.ToUInt32(buff, index);
		index += 4;
		
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}

public class MPSC_SL78_EXTRAGAME_RESULT : HS_PK_HEADER
{
	public byte bType;
	public Int64 n64TotalEarnMoney;
	public byte bEarnFreeSpin;
	
	public MPSC_SL78_EXTRAGAME_RESULT()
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

/// <summary>
/// 228 bytes in total. The pay-line array and the two-byte line values each hold 50 entries, and
/// the 5×3 grids are read with the first index outer.
/// </summary>
public class MPSC_SL78_RESULT_INFO : HS_PK_HEADER
{
	public Int32 nSocialIndex;
	public byte bSpinMode;
	public byte[,] bSymbols = new byte[5, 3];
	public byte[] bPayLine_Result = new byte[50];
	public byte[,] bMarkedSymbols = new byte[5, 3];
	public UInt16[] wPowPerLine = new UInt16[50];
	public byte[,] bTensionSymbols = new byte[5, 3];
	public byte[] bTensionLine = new byte[5];
	public byte   bBeansCount;
	public Int64  n64ReserveMoney;
	public byte   bBonus;
	public byte   bFreeSpin_Count;
	public Int64   n64GainMoney;
	public UInt32   dwTableActionID;
	
	public MPSC_SL78_RESULT_INFO()
	{
	}
	
	// read content
	public override int ReadContent(byte []buff, int index)
	{
		nSocialIndex = BitConverter.ToInt32(buff, index);
		index += 4;
		
		bSpinMode = buff[index];
		++index;
		
		for (int i = 0; i < 5; ++i)
		{
			for (int j = 0; j < 3; ++j)
			{
				bSymbols[i, j] = buff[index];
				++index;
			}
		}
		
		for (int i = 0; i < 50; ++i)
		{
			bPayLine_Result[i] = buff[index];
			++index;
		}
		
		
		for (int i = 0; i < 5; ++i)
		{
			for (int j = 0; j < 3; ++j)
			{
				bMarkedSymbols[i, j] = buff[index];
				++index;
			}
		}
		
		for (int i = 0; i < 50; ++i)
		{
			wPowPerLine[i] = BitConverter.ToUInt16(buff, index);
			index += 2;
		}
		
		for (int i = 0; i < 5; ++i)
		{
			for (int j = 0; j < 3; ++j)
			{
				bTensionSymbols[i, j] = buff[index];
				++index;
			}
		}
		
		for (int i = 0; i < 5; ++i)
		{
			bTensionLine[i] = buff[index];
			++index;
		}
		
		// After the tension line come the bean count and reserve money, then bonus and free-spin
		// count; this layout has no re-spin byte.
		bBeansCount = buff[index];
		++index;
		
		n64ReserveMoney = BitConverter.ToInt64(buff, index);
		index += 8;
		
		bBonus = buff[index];
		++index;
		
		bFreeSpin_Count = buff[index];
		++index;
		
		n64GainMoney = BitConverter.ToInt64(buff, index);
		index += 8;
		
		dwTableActionID = BitConverter.ToUInt32(buff, index);
		index += 4;
		
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}

/// <summary>
/// Client request: reads nothing, and appends 9 bytes (the action byte plus two host-order
/// UInt32s).
/// </summary>
public class MPCS_SL78_SELECT_REQ : HS_PK_HEADER
{
	public byte bActionType;
	public UInt32 dwBetMoney;
	public UInt32 dwTableActionID;
	
	public MPCS_SL78_SELECT_REQ()
	{
	}
	
	// read content
	public override int ReadContent(byte []buff, int index)
	{
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
		buffer.Add(bActionType);
		buffer.AddRange(BitConverter.GetBytes(dwBetMoney));
		buffer.AddRange(BitConverter.GetBytes(dwTableActionID));
	}
}

/// <summary>
/// Payload is only the nested bonus record, allocated once and refilled on each read.
/// </summary>
public class MPSC_SL78_BONUS_RESULT : HS_PK_HEADER
{
	public MS_SL78_BONUS_INFO bonusInfo = new MS_SL78_BONUS_INFO();
	
	public MPSC_SL78_BONUS_RESULT()
	{
	}
	
	// read content
	public override int ReadContent(byte []buff, int index)
	{
		index = bonusInfo.ReadContents(buff, index);
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}
