/*
 * Message classes for a board-style game. The table snapshot adds a board tile record after the
 * pay table, the start message carries four tile index bytes, and a board game message wraps a
 * nested board record. Each ReadContent copies fields in a fixed wire order and returns the index
 * past its last byte, and the request classes append their bytes in WriteContent.
 */
using System;
using System.Collections;

/// <summary>
/// 62 fixed bytes laid out like the 4173 table, then twelve seats, the pay table and the board tile
/// record, in that order.
/// </summary>
public class MPSC_SL76_TABLE_INFO : HS_PK_HEADER
{
	public uint dwTableNo;
	public int nSocialIndex;
	public Int64 n64DBAccount;
	public Int64[] n64BetChip = new Int64[4];
	public UInt16 wSocialLimitTime;
	public UInt32 dwShareReward;
	public Int64 n64TablePoint;
	public SL_SeatData[] rSeatData = new SL_SeatData[12];
	public MS_SL76_PAYTALBE rPayTable;
	public MS_SL76_BOARD_TILE rBoardTable;
	
	public MPSC_SL76_TABLE_INFO()
	{
	}
	
	// read content
	public override int ReadContent(byte []buff, int index)
	{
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

		for (int i = 0; i < 12; ++i)
		{
			rSeatData[i] = new SL_SeatData();
			index = rSeatData[i].ReadContents(buff, index);
		}
		
		rPayTable = new MS_SL76_PAYTALBE();
		index = rPayTable.ReadContents(buff, index);

		// The board record starts at the index the pay table returned, so these two reads must
		// keep this order.
		rBoardTable = new MS_SL76_BOARD_TILE();
		index = rBoardTable.ReadContents(buff, index);
		
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}

/// <summary>
/// 24 bytes; the four tile indexes sit between the free-spin count and the action id.
/// </summary>
public class MPSC_SL76_START_GAME : HS_PK_HEADER
{
	public SByte cSeat;
	public Int64 n64RemainMoney;
	public UInt32 dwBetMoney;
	public byte bBonus;
	public byte bReSpinCnt;
	public byte bFreeSpinCnt;
	public byte[] bTileIndex = new byte[4];
	public UInt32 dwTableActionID;
	
	public MPSC_SL76_START_GAME()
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
		
		bBonus = buff[index];
		++index;

		bReSpinCnt = buff[index];
		++index;
		
		bFreeSpinCnt = buff[index];
		++index;
		
		for (int i = 0; i < bTileIndex.Length; ++i)
		{
			bTileIndex[i] = buff[index];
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
/// Client request: nothing is read, and nine bytes are appended: the action byte, then bet and
/// action id as host-order UInt32s.
/// </summary>
public class MPCS_SL76_SELECT_REQ : HS_PK_HEADER
{
	public byte bActionType;
	public UInt32 dwBetMoney;
	public UInt32 dwTableActionID;
	
	public MPCS_SL76_SELECT_REQ()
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
/// 160 bytes: 4 + 1 + 15 + 30 + 15 + 60 + 15 + 5 + 3 + 8 + 4, with 30 pay lines.
/// </summary>
public class MPSC_SL76_RESULT_INFO : HS_PK_HEADER
{
	public Int32 nSocialIndex;
	public byte bSpinMode;
	public byte[,] bSymbols = new byte[5, 3];
	public byte[] bPayLine_Result = new byte[30];
	public byte[,] bMarkedSymbols = new byte[5, 3];
	public UInt16[] wPowPerLine = new UInt16[30];
	public byte[,] bTensionSymbols = new byte[5, 3];
	public byte[] bTensionLine = new byte[5];
	public byte   bBonus;
	public byte   bFreeSpin_Count;
	public byte   bReSpin_Count;
	public Int64   n64GainMoney;
	public UInt32   dwTableActionID;

	public MPSC_SL76_RESULT_INFO()
	{
	}
	
	// read content
	public override int ReadContent(byte []buff, int index)
	{
		nSocialIndex = BitConverter.ToInt32(buff, index);
		index += 4;
		
		bSpinMode = buff[index];
		++index;

		// First index outer, so grid byte k goes to [k / 3, k % 3]; k = 14 fills [4, 2], the last
		// cell.
		for (int i = 0; i < 5; ++i)
		{
			for (int j = 0; j < 3; ++j)
			{
				bSymbols[i, j] = buff[index];
				++index;
			}
		}
		
		for (int i = 0; i < 30; ++i)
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

		for (int i = 0; i < 30; ++i)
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
/// Eleven bytes: the 4173 extra-game layout plus a trailing re-spin count.
/// </summary>
public class MPSC_SL76_EXTRAGAME_RESULT : HS_PK_HEADER
{
	public byte bType;
	public Int64 n64TotalEarnMoney;
	public byte bEarnFreeSpin;
	public byte bEarnReSpin;
	
	public MPSC_SL76_EXTRAGAME_RESULT()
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

		bEarnReSpin = buff[index];
		++index;
		
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}

/// <summary>
/// Six bytes; dwTime is a UInt16 and consumes two bytes.
/// </summary>
public class MPSC_SL76_POINT_TIME : HS_PK_HEADER
{
	public Int32 nSocialIndex;
	public UInt16 dwTime;
	
	public MPSC_SL76_POINT_TIME()
	{
	}
	
	// read content
	public override int ReadContent(byte []buff, int index)
	{
		nSocialIndex = BitConverter.ToInt32(buff, index);
		index += 4;

		dwTime = BitConverter.ToUInt16(buff, index);
		index += 2;
		
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}

/// <summary>
/// 108 bytes: 4 + 8 + 12×8.
/// </summary>
public class MPSC_SL76_SOCIAL_INFO : HS_PK_HEADER
{
	public Int32 nSocialIndex;
	public Int64 n64TablePoint;
	public Int64[] n64UserPoint = new Int64[12];

	public MPSC_SL76_SOCIAL_INFO()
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
/// Four-byte index, then twelve result boards, each created fresh and chained by the index its
/// reader returns.
/// </summary>
public class MPSC_SL76_POINT_PAYMENT : HS_PK_HEADER
{
	public Int32 nSocialIndex;
	public MS_SOCIAL_RESULTBOARD[] rSResultBoard = new MS_SOCIAL_RESULTBOARD[12];
	
	public MPSC_SL76_POINT_PAYMENT()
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
/// Payload is only the nested board record, allocated at construction and refilled in place.
/// </summary>
public class MPSC_SL76_BOARD_GAME : HS_PK_HEADER
{
	public MS_SL76_BOARD_GAME boardInfo = new MS_SL76_BOARD_GAME();

	public MPSC_SL76_BOARD_GAME()
	{
	}
	
	// read content
	public override int ReadContent(byte []buff, int index)
	{
		index = boardInfo.ReadContents(buff, index);
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}

/// <summary>
/// Reads and writes the same single hit-count byte, so a written request reads back to the same
/// value.
/// </summary>
public class MPCS_SL76_BONUS_INFO_REQ : HS_PK_HEADER
{
	public byte bHitsCnt;

	public MPCS_SL76_BONUS_INFO_REQ()
	{
	}
	
	// read content
	public override int ReadContent(byte []buff, int index)
	{
		bHitsCnt = buff[index];
		++index;

		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
		buffer.Add(bHitsCnt);
	}
}

/// <summary>
/// Wraps the big bonus record; reading is handed over to it entirely.
/// </summary>
public class MPSC_SL76_BONUS_INFO : HS_PK_HEADER
{
	public MS_SL76_BIGBONUS_INFO bonusInfo = new MS_SL76_BIGBONUS_INFO();
	
	public MPSC_SL76_BONUS_INFO()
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
/// Carries no payload: ReadContent returns the index unchanged and WriteContent appends nothing.
/// </summary>
public class MPCS_SL76_BONUS_RESULT : HS_PK_HEADER
{
	public MPCS_SL76_BONUS_RESULT()
	{
	}

	// read content
	public override int ReadContent(byte []buff, int index)
	{
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}
