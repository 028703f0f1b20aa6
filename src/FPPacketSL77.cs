/*
 * Turns raw message bytes for the game whose HWord is 4173 into typed objects, and writes its
 * outgoing requests into a byte list. CreateHeader picks a message class from the HWord and LWord
 * pair, and the caller then runs that object's ReadContent on the buffer. ReadContent copies
 * fields in a fixed wire order and returns the index just past what it used. Fixed-size arrays are
 * allocated when each object is made. Nested records (seats, pay table, bonus data, result boards)
 * are read by their own ReadContents, each starting where the previous read stopped. Request
 * classes work the other way in WriteContent, appending bytes to an ArrayList.
 */
using System;
using System.Collections;

public class FPPacketSL77
{
	/// <summary>
	/// HWord value that routes a message to this game's classes; CreateHeader returns null for any
	/// other HWord.
	/// </summary>
	public const int HPD_SL77 = 4173;

	/// <summary>
	/// LWord tags. Every MPSC tag here is matched in CreateHeader; the MPCS tags (11, 16, 18, 19)
	/// are not, so they produce null there.
	/// </summary>
	public const int MPSC_SL77_TABLE_INFO_TAG  = 1;
	public const int MPSC_SL77_START_GAME_TAG  = 2;
	public const int MPCS_SL77_SELECT_REQ_TAG  = 11;
	public const int MPSC_SL77_RESULT_INFO_TAG = 12;
	public const int MPSC_SL77_EXTRAGAME_RESULT_TAG = 13;
	public const int MPCS_SL77_BONUS_INFO_REQ_TAG = 16;
	public const int MPSC_SL77_BONUS_INFO_TAG = 17;
	public const int MPCS_SL77_BONUS_STEP_TAG = 18;
	public const int MPCS_SL77_BONUS_RESULT_REQ_TAG = 19;
	public const int MPSC_SL77_POINT_TIME_TAG = 21;
	public const int MPSC_SL77_SOCIAL_INFO_TAG = 31;
	public const int MPSC_SL77_POINT_PAYMENT_TAG = 32;


	/// <summary>
	/// Returns a new, empty message object for a known tag pair, ready for ReadContent to fill. An
	/// unknown HWord, or an LWord not listed under 4173, falls through to null, so callers must
	/// check the result before reading. For example (4173, 17) yields an MPSC_SL77_BONUS_RESULT,
	/// while (4173, 11) yields null.
	/// </summary>
	public static HS_PK_HEADER CreateHeader(int HWord, int LWord)
	{
		switch(HWord)
		{
		case HPD_SL77:
			{
				switch(LWord)
				{		
				case MPSC_SL77_TABLE_INFO_TAG:
					return new MPSC_SL77_TABLE_INFO();
					
				case MPSC_SL77_START_GAME_TAG:
					return new MPSC_SL77_START_GAME();
					
				case MPSC_SL77_RESULT_INFO_TAG:
					return new MPSC_SL77_RESULT_INFO();
					
				case MPSC_SL77_EXTRAGAME_RESULT_TAG:
					return new MPSC_SL77_EXTRAGAME_RESULT();

				case MPSC_SL77_BONUS_INFO_TAG:
					return new MPSC_SL77_BONUS_RESULT();

				case MPSC_SL77_POINT_TIME_TAG:
					return new MPSC_SL77_POINT_TIME();

				case MPSC_SL77_SOCIAL_INFO_TAG:
					return new MPSC_SL77_SOCIAL_INFO();

				case MPSC_SL77_POINT_PAYMENT_TAG:
					return new MPSC_SL77_POINT_PAYMENT();
				}
			}
			break;
		}
		
		return null;
	}
}

/// <summary>
/// Table snapshot: 62 fixed bytes (4 + 4 + 8 + 4×8 + 2 + 4 + 8), followed by twelve seat records
/// and one pay table whose sizes are set by their own readers.
/// </summary>
public class MPSC_SL77_TABLE_INFO : HS_PK_HEADER
{
	public uint dwTableNo;
	public int nSocialIndex;
	public Int64 n64DBAccount;
	public Int64[] n64BetChip = new Int64[4];
	public UInt16 wSocialLimitTime;
	public UInt32 dwShareReward;
	public Int64 n64TablePoint;
	/// <summary>
	/// Slots stay null until ReadContent creates all twelve.
	/// </summary>
	public SL_SeatData[] rSeatData = new SL_SeatData[12];
	public MS_SL77_MS_PAYTALBE rPayTable;

	public MPSC_SL77_TABLE_INFO()
	{
	}
	
	// read content
	public override int ReadContent(byte []buff, int index)
	{
		// Values are taken in BitConverter's host byte order, and each step moves index forward by
		// the size just read. A buffer that ends early throws instead of returning a partial
		// count.
		dwTableNo = BitConverter.ToUInt32(buff, index);
		index += 4;
		
		nSocialIndex = BitConverter.ToInt32(buff, index);
		index += 4;
		
		n64DBAccount = BitConverter.ToInt64(buff, index);
		index += 8;
		
		for (int i = 0; i < 4; ++i)
		{
			n64BetChip[i] = BitConverter.ToInt64(buff, index);
			index += 8;
		}
		
		wSocialLimitTime = BitConverter.ToUInt16(buff, index);
		index += 2;
		
		dwShareReward = BitConverter.ToUInt32(buff, index);
		index += 4;
		
		n64TablePoint = BitConverter.ToInt64(buff, index);
		index += 8;
		
		// Each seat is created fresh and reads from where the previous one stopped, so the twelve
		// seats must come before the pay table on the wire.
		for (int i = 0; i < 12; ++i)
		{
			rSeatData[i] = new SL_SeatData();
			index = rSeatData[i].ReadContents(buff, index);
		}
		
		rPayTable = new MS_SL77_MS_PAYTALBE();
		index = rPayTable.ReadContents(buff, index);
		
		return index;
	}
	
	/// <summary>
	/// Incoming-only message: appends nothing.
	/// </summary>
	public override void WriteContent(ArrayList buffer)
	{
	}
}

/// <summary>
/// 24 bytes: seat, remaining money, bet, bonus step, re-spin count, free-spin count, four ball
/// counts, action id.
/// </summary>
public class MPSC_SL77_START_GAME : HS_PK_HEADER
{
	public SByte cSeat;
	public Int64 n64RemainMoney;
	public UInt32 dwBetMoney;
	public byte bBonusStep;
	public byte[] bBallCount = new byte[4];
	public byte bReSpinCnt;
	public byte bFreeSpinCnt;
	public UInt32 dwTableActionID;
	
	public MPSC_SL77_START_GAME()
	{
	}
	
	// read content
	public override int ReadContent(byte []buff, int index)
	{
		// The byte is reinterpreted as signed, so 255 becomes -1.
		cSeat = (SByte)buff[index];
		++index;
		
		n64RemainMoney = BitConverter.ToInt64(buff, index);
		index += 8;
		
		dwBetMoney = BitConverter.ToUInt32(buff, index);
		index += 4;
		
		bBonusStep = buff[index];
		++index;
		
		// Wire order differs from declaration order: the two spin counts come before the four ball
		// counts. Reordering these reads would shift every later field.
		bReSpinCnt = buff[index];
		++index;
		
		bFreeSpinCnt = buff[index];
		++index;
		
		// Length is 4 from the field initializer, so this loop consumes exactly four bytes.
		for (int i = 0; i < bBallCount.Length; ++i)
		{
			bBallCount[i] = buff[index];
			++index;
		}
		
		dwTableActionID = BitConverter.ToUInt32(buff, index);
		index += 4;
		
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}

/// <summary>
/// Client request: ReadContent consumes nothing and WriteContent appends nine bytes.
/// </summary>
public class MPCS_SL77_SELECT_REQ : HS_PK_HEADER
{
	public byte bActionType;
	public UInt32 dwBetMoney;
	public UInt32 dwTableActionID;
	
	public MPCS_SL77_SELECT_REQ()
	{
	}
	
	// read content
	public override int ReadContent(byte []buff, int index)
	{
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
		// Appends one boxed byte, then the four bytes of each UInt32 in host order, giving 1 + 4 +
		// 4 = 9 list entries.
		buffer.Add(bActionType);
		buffer.AddRange(BitConverter.GetBytes(dwBetMoney));
		buffer.AddRange(BitConverter.GetBytes(dwTableActionID));
	}
}

/// <summary>
/// Spin result, 150 bytes in all: 4 + 1 + 15 + 25 + 15 + 50 + 15 + 5 + 4 + 4 + 8 + 4.
/// </summary>
public class MPSC_SL77_RESULT_INFO : HS_PK_HEADER
{
	public Int32 nSocialIndex;
	public byte bSpinMode;
	public byte[,] bSymbols = new byte[5, 3];
	public byte[] bPayLine_Result = new byte[25];
	public byte[,] bMarkedSymbols = new byte[5, 3];
	public UInt16[] wPowPerLine = new UInt16[25];
	public byte[,] bTensionSymbols = new byte[5, 3];
	public byte[] bTensionLine = new byte[5];
	public byte[] bBallCount = new byte[4];
	public byte bBallResult;
	public byte bBonus;
	public byte bFreeSpin_Count;
	public byte bReSpin_Count;
	public Int64   n64GainMoney;
	public UInt32   dwTableActionID;
	
	public MPSC_SL77_RESULT_INFO()
	{
	}
	
	// read content
	public override int ReadContent(byte []buff, int index)
	{
		nSocialIndex = BitConverter.ToInt32(buff, index);
		index += 4;
		
		bSpinMode = buff[index];
		++index;
		
		// The 5×3 grids are filled with the first index outer, so grid byte k lands in [k / 3, k %
		// 3]; for example k = 4 goes to [1, 1].
		for (int i = 0; i < 5; ++i)
		{
			for (int j = 0; j < 3; ++j)
			{
				bSymbols[i, j] = buff[index];
				++index;
			}
		}

		for (int i = 0; i < 25; ++i)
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
		
		// Twenty-five two-byte values, 50 bytes in total.
		for (int i = 0; i < 25; ++i)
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
		
		for (int i = 0; i < 4; ++i)
		{
			bBallCount[i] = buff[index];
			++index;
		}	

		bBallResult = buff[index];
		++index;
		
		bBonus = buff[index];
		++index;
		
		bFreeSpin_Count = buff[index];
		++index;
		
		bReSpin_Count = buff[index];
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
/// Ten bytes: type, eight-byte total, free-spin count.
/// </summary>
public class MPSC_SL77_EXTRAGAME_RESULT : HS_PK_HEADER
{
	public byte bType;
	public Int64 n64TotalEarnMoney;
	public byte bEarnFreeSpin;
	
	public MPSC_SL77_EXTRAGAME_RESULT()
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
/// Payload is only the nested bonus record, which is allocated at construction and overwritten in
/// place on every read.
/// </summary>
public class MPSC_SL77_BONUS_RESULT : HS_PK_HEADER
{
	public MS_SL77_BONUS_INFO bonusInfo = new MS_SL77_BONUS_INFO();
	
	public MPSC_SL77_BONUS_RESULT()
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

/// <summary>
/// Six bytes: four-byte index, then two-byte time.
/// </summary>
public class MPSC_SL77_POINT_TIME : HS_PK_HEADER
{
	public Int32 nSocialIndex;
	public UInt16 wTime;
	
	public MPSC_SL77_POINT_TIME()
	{
	}
	
	// read content
	public override int ReadContent(byte []buff, int index)
	{
		nSocialIndex = BitConverter.ToInt32(buff, index);
		index += 4;
		
		wTime = BitConverter.ToUInt16(buff, index);
		index += 2;
		
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}

/// <summary>
/// 108 bytes: index, table point, then twelve eight-byte user points.
/// </summary>
public class MPSC_SL77_SOCIAL_INFO : HS_PK_HEADER
{
	public Int32 nSocialIndex;
	public Int64 n64TablePoint;
	public Int64[] n64UserPoint = new Int64[12];
	
	public MPSC_SL77_SOCIAL_INFO()
	{
	}
	
	// read content
	public override int ReadContent(byte []buff, int index)
	{
		nSocialIndex = BitConverter.ToInt32(buff, index);
		index += 4;
		
		n64TablePoint = BitConverter.ToInt64(buff, index);
		index += 8;
		
		for (int i = 0; i < 12; ++i)
		{
			n64UserPoint[i] = BitConverter.ToInt64(buff, index);
			index += 8;
		}
		
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}

/// <summary>
/// Four-byte index, then twelve result boards read back to back, each starting at the index the
/// previous one returned.
/// </summary>
public class MPSC_SL77_POINT_PAYMENT : HS_PK_HEADER
{
	public Int32 nSocialIndex;
	public MS_SOCIAL_RESULTBOARD[] rSResultBoard = new MS_SOCIAL_RESULTBOARD[12];
	
	public MPSC_SL77_POINT_PAYMENT()
	{
	}
	
	// read content
	public override int ReadContent(byte []buff, int index)
	{
		nSocialIndex = BitConverter.ToInt32(buff, index);
		index += 4;
		
		for (int i = 0; i < 12; ++i)
		{
			rSResultBoard[i] = new MS_SOCIAL_RESULTBOARD();
			index = rSResultBoard[i].ReadContents(buff, index);
		}
		
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}

/// <summary>
/// Outgoing request: ReadContent consumes nothing, and WriteContent appends the single step byte.
/// </summary>
public class MPSC_SL77_BONUS_STEP : HS_PK_HEADER
{
	public byte bBonusStep;
	
	public MPSC_SL77_BONUS_STEP()
	{
	}
	
	// read content
	public override int ReadContent(byte []buff, int index)
	{
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
		buffer.Add(bBonusStep);
	}
}
