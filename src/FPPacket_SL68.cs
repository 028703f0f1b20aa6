/*
 * Decodes and encodes the messages of protocol group 4164, a twelve-seat slot table with 30
 * paylines. CreateHeader turns a (HWord, LWord) pair into an empty message object. The caller then
 * passes the received bytes to that object's ReadContent, which reads fields in a fixed wire order
 * from a start index and returns the index just past the last byte it used. In this group the
 * server messages only read, and their WriteContent is empty. The client requests only write,
 * appending bytes to an ArrayList, and their ReadContent returns the index unchanged. Multi-byte
 * fields go through BitConverter in host byte order, and nested seat and result-board records
 * report their own end index.
 */
using System;
using System.Collections;

public class FPPacketSL68
{
	/// <summary>
	/// The high word is (4 &lt;&lt; 10) + 68 = 4164. The tags repeat the low values of the other
	/// games and are told apart only by this group.
	/// </summary>
	public const int HPD_SL68 = (4<<10)+68;//4164
	
	/// <summary>
	/// These are the low-word tags. The values in use are 1–2, 11–16, 21 and 31–32, and any other
	/// low word makes CreateHeader return null.
	/// </summary>
	public const int MPSC_SL68_TABLE_INFO_TAG = 1;
	public const int MPSC_SL68_START_GAME_TAG = 2;
	public const int MPCS_SL68_SELECT_REQ_TAG = 11;
	public const int MPSC_SL68_RESULT_INFO_TAG = 12;
	public const int MPSC_SL68_EXTRAGAME_RESULT_TAG = 13;
	public const int MPCS_SL68_DOUBLE_BONUS_REQ_TAG = 14;
	public const int MPSC_SL68_DOUBLE_BONUS_RES_TAG = 15;
	public const int MPSC_SL68_BONUS_RESULT_INFO_TAG = 16;
	public const int MPSC_SL68_POINT_TIME_TAG = 21;
	public const int MPSC_SL68_SOCIAL_INFO_TAG = 31;
	public const int MPSC_SL68_POINT_PAYMENT_TAG = 32;
	
	/// <summary>
	/// Returns a new, empty message for the pair, or null for any other group or tag, so the caller
	/// must check for null before calling ReadContent. For example, (4164, 12) gives
	/// MPSC_SL68_RESULT_INFO, but (4163, 12) returns null here even though the low word matches,
	/// because the outer switch accepts only HPD_SL68.
	/// </summary>
	public static HS_PK_HEADER CreateHeader(int HWord, int LWord)
	{
		switch(HWord)
		{
		case HPD_SL68:
			switch(LWord)
			{
			case MPSC_SL68_TABLE_INFO_TAG: return new MPSC_SL68_TABLE_INFO();
			case MPSC_SL68_START_GAME_TAG: return new MPSC_SL68_START_GAME();
			case MPCS_SL68_SELECT_REQ_TAG: return new MPCS_SL68_SELECT_REQ();
			case MPSC_SL68_RESULT_INFO_TAG: return new MPSC_SL68_RESULT_INFO();
			case MPSC_SL68_EXTRAGAME_RESULT_TAG: return new MPSC_SL68_EXTRAGAME_RESULT();
			case MPCS_SL68_DOUBLE_BONUS_REQ_TAG: return new MPCS_SL68_DOUBLE_BONUS_REQ();
			case MPSC_SL68_DOUBLE_BONUS_RES_TAG: return new MPSC_SL68_DOUBLE_BONUS_RES();
			case MPSC_SL68_BONUS_RESULT_INFO_TAG: return new MPSC_SL68_BONUS_RESULT_INFO();
			case MPSC_SL68_POINT_TIME_TAG: return new MPSC_SL68_POINT_TIME();
			case MPSC_SL68_SOCIAL_INFO_TAG: return new MPSC_SL68_SOCIAL_INFO();
			case MPSC_SL68_POINT_PAYMENT_TAG: return new MPSC_SL68_POINT_PAYMENT();
			}
			// A low word that matches no case leaves the inner switch here and falls through to
			// the shared null return.
			break;
		}
		return null;
	}
}
/// <summary>
/// The same as the first game's start message, but with no bullet counts: 1 + 8 + 4 + 1 + 1 + 4 =
/// 19 bytes.
/// </summary>
public class MPSC_SL68_START_GAME : HS_PK_HEADER
{
	public sbyte		cSeat;
	public Int64		n64RemainMoney;
	public uint		dwBetMoney;
	public byte		bFreeSpinCnt;
	public byte		bBonus;
	public uint		dwTableActionID;
	
	public MPSC_SL68_START_GAME()
	{
	}
	
	/// <summary>
	/// Returns index + 19. cSeat is cast to a signed byte, so a wire byte of 0xFF reads as -1.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{		
		
		cSeat = (sbyte)buff[index];
		index += sizeof(sbyte);
		
		n64RemainMoney = BitConverter.ToInt64(buff, index);
		index += sizeof(Int64);
		
		dwBetMoney = BitConverter.ToUInt32(buff, index);
		index += sizeof(UInt32);
		
		bFreeSpinCnt = buff[index];
		index += sizeof(byte);
		
		bBonus = buff[index];
		index += sizeof(byte);
		
		dwTableActionID = BitConverter.ToUInt32(buff, index);
		index += sizeof(Int32);
		
		return index;
	}
	
	public override void WriteContent (ArrayList buffer)
	{}
}
/// <summary>
/// This message is 9 bytes: a type byte, then an 8-byte total. Unlike the 25-line game's extra-game
/// result, no free-spin byte follows the total, so reading one here would shift every later offset
/// by one.
/// </summary>
public class MPSC_SL68_EXTRAGAME_RESULT : HS_PK_HEADER
{
	public byte bType;
	public Int64 n64TotalEarnMoney;
	
	public MPSC_SL68_EXTRAGAME_RESULT()
	{
	}
	
	public override int ReadContent(byte[] buff, int index)
	{
		bType = buff[index];
		index += sizeof(byte);
		
		n64TotalEarnMoney = BitConverter.ToInt64(buff, index);
		index += sizeof(Int64);
		
		return index;
	}
	
	public override void WriteContent (ArrayList buffer)
	{
	}
}
/// <summary>
/// Result for a 5x3 grid with 30 paylines. It is laid out like the 25-line variant minus bullet
/// counts: 4 + 1 + 15 + 30 + 15 + 60 + 1 + 1 + 8 + 4 = 139 bytes.
/// </summary>
public class MPSC_SL68_RESULT_INFO : HS_PK_HEADER
{
	public int	nSocialIndex;
	public byte	bSpinMode;
	public byte	bBonus;
	public byte	bFreeSpin_Count;
	public Int64	n64GainMoney;
	public uint	dwTableActionID;
	
	public byte[,]		bSymbols = new byte[5, 3];
	public byte[] bPayLine_Result = new byte[30];
	
	public byte[,] bMarkedSymbols = new byte[5, 3];
	public ushort[] wPowPerLine = new ushort[30];

	public MPSC_SL68_RESULT_INFO()
	{
	}
	
	/// <summary>
	/// Returns index + 139. The symbol grid and the marked grid each fill [column, row] for 5
	/// columns of 3 rows, 15 bytes per grid, in the same reel-major order.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		nSocialIndex = BitConverter.ToInt32(buff, index);
		index += sizeof(Int32);
		
		bSpinMode = buff[index];
		index += sizeof(byte);
		
		for(int i=0 ; i<5 ; i++)
		{
			for(int j=0 ; j<3 ; j++)
			{
				bSymbols[i,j] = buff[index];
				index+=sizeof(byte);
			}
		}
		
		// The count 30 must match the size of bPayLine_Result. A larger loop would throw
		// IndexOutOfRangeException.
		for(int i=0 ; i<30 ; i++)
		{
			bPayLine_Result[i] = buff[index];
			index += sizeof(byte);
		}
		
		for(int i=0 ; i<5 ; i++)
		{
			for(int j=0 ; j<3 ; j++)
			{
				bMarkedSymbols[i,j] = buff[index];
				index+=sizeof(byte);
			}
		}
		
		// Thirty 2-byte multipliers take 60 bytes.
		for(int i=0 ; i<30 ; i++)
		{
			wPowPerLine[i] = BitConverter.ToUInt16 (buff, index);
			index += sizeof(UInt16);
		}
		
		// Here the bonus flag and free-spin count follow the multipliers directly, with no
		// bullet-count bytes in between as in the 25-line result.
		bBonus = buff[index];
		index += sizeof(byte);
		
		bFreeSpin_Count = buff[index];
		index += sizeof(byte);
		
		n64GainMoney = BitConverter.ToInt64(buff, index);
		index += sizeof(Int64);
		
		dwTableActionID = BitConverter.ToUInt32(buff, index);
		index += sizeof(Int32);
		
		return index;
	}
	
	public override void WriteContent (ArrayList buffer)
	{
	}
}

/// <summary>
/// A one-byte request: WriteContent appends only bChoice, and ReadContent consumes nothing.
/// </summary>
public class MPCS_SL68_DOUBLE_BONUS_REQ : HS_PK_HEADER
{
	public byte bChoice;
	
	public MPCS_SL68_DOUBLE_BONUS_REQ()
	{}
	
	public override int ReadContent(byte[] buff, int index)
	{
		return index;
	}
	
	public override void WriteContent (ArrayList buffer)
	{
		buffer.Add (bChoice);
	}
}


public class MPSC_SL68_DOUBLE_BONUS_RES : HS_PK_HEADER
{
	public byte bResult;
	public Int64 n64GainMoney;
	
	public MPSC_SL68_DOUBLE_BONUS_RES()
	{
	}
	
	/// <summary>
	/// Reads 9 bytes: a 1-byte result, then the 8-byte gain.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		bResult = buff[index];
		index += sizeof(byte);
		
		n64GainMoney = BitConverter.ToInt64(buff, index);
		index += sizeof(Int64);
		
		return index;
	}
	
	public override void WriteContent (ArrayList buffer)
	{
	}
}

public class MPSC_SL68_POINT_TIME : HS_PK_HEADER
{
	public int nSocialIndex;
	public ushort dwTime;
	
	public MPSC_SL68_POINT_TIME()
	{
	}
	
	/// <summary>
	/// Reads 6 bytes: the 4-byte social index, then 2 bytes into dwTime.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{		
		nSocialIndex = BitConverter.ToInt32(buff,index);
		index += sizeof(Int32);
		
		dwTime = BitConverter.ToUInt16(buff, index);
		index += sizeof(UInt16);
		
		return index;
	}
	
	public override void WriteContent (ArrayList buffer)
	{}
}
/// <summary>
/// Twelve seats here: 4 + 8 + 12 × 8 = 108 bytes.
/// </summary>
public class MPSC_SL68_SOCIAL_INFO : HS_PK_HEADER
{
	public int nSocialIndex;
	public Int64 n64TablePoint;
	public Int64[] n64UserPoint = new Int64[12];
	
	public MPSC_SL68_SOCIAL_INFO()
	{
	}
	
	/// <summary>
	/// nSocialIndex is read as an Int32 but stepped by sizeof(UInt32). Both are 4 bytes, so the
	/// offset is the same.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		nSocialIndex = BitConverter.ToInt32 (buff, index);
		index += sizeof(UInt32);
		
		n64TablePoint = BitConverter.ToInt64(buff, index);
		index += sizeof(Int64);
		
		// The loop count of 12 must match the length of n64UserPoint. A larger count would throw
		// IndexOutOfRangeException partway through, after the earlier points were already written.
		for(int i=0 ; i<12 ; i++)
		{			
			n64UserPoint[i] = BitConverter.ToInt64(buff, index);
			index += sizeof(Int64);
		}
		return index;
	}
	
	public override void WriteContent (ArrayList buffer)
	{}
}
public class MPCS_SL68_SELECT_REQ : HS_PK_HEADER
{
	public byte		bActionType;
	public uint		dwBetMoney;
	public uint		dwTableActionID;
	
	public MPCS_SL68_SELECT_REQ()
	{
	}
	
	public override int ReadContent(byte[] buff, int index)
	{
		return index;
	}
	
	/// <summary>
	/// Appends 9 bytes: the action byte, then the bet and the action ID at 4 bytes each in host
	/// byte order. AddRange adds each byte of the two arrays as a separate element.
	/// </summary>
	public override void WriteContent (ArrayList buffer)
	{
		buffer.Add (bActionType);
		buffer.AddRange (BitConverter.GetBytes (dwBetMoney));
		buffer.AddRange (BitConverter.GetBytes (dwTableActionID));
	}
}


/// <summary>
/// Twelve result boards are read sequentially, each returning its own end index.
/// </summary>
public class MPSC_SL68_POINT_PAYMENT : HS_PK_HEADER
{
	public int nSocialIndex;	
	public MS_SOCIAL_RESULTBOARD[] rSResultBoard = new MS_SOCIAL_RESULTBOARD[12];
	
	public MPSC_SL68_POINT_PAYMENT()
	{
	}
	
	/// <summary>
	/// The size of this message is 4 bytes plus whatever the twelve boards consume, because only
	/// MS_SOCIAL_RESULTBOARD knows the size of a board.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		nSocialIndex = BitConverter.ToInt32 (buff, index);
		index += sizeof(UInt32);
		
		for(int i=0; i<12;i++)
		{
			// A fresh board is created on every call, so reading the message again replaces all
			// twelve entries rather than refilling the old objects.
			rSResultBoard[i] = new MS_SOCIAL_RESULTBOARD();
			index = rSResultBoard[i].ReadContents(buff,index);
		}
		
		return index;
	}
	
	public override void WriteContent (ArrayList buffer)
	{
	}
}

/// <summary>
/// The bonus grid is 8 symbols followed by 8 marks, 16 bytes in total.
/// </summary>
public class MPSC_SL68_BONUS_RESULT_INFO : HS_PK_HEADER
{
	public byte[]	bSymbols = new byte[8];	
	public byte[] bMarkedSymbols = new byte[8];
	
	public MPSC_SL68_BONUS_RESULT_INFO()
	{
	}
	
	/// <summary>
	/// Returns index + 16. All 8 symbols are read before any mark, so mark k sits 8 bytes after
	/// symbol k on the wire.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		for(int i=0 ; i<8 ; i++)
		{
			bSymbols[i] = buff[index];
			index+=sizeof(byte);
		}
		
		for(int i=0 ; i<8 ; i++)
		{
			bMarkedSymbols[i] = buff[index];
			index+=sizeof(byte);
		}

		return index;
	}
	
	public override void WriteContent (ArrayList buffer)
	{
	}
}
/// <summary>
/// Twelve-seat table info. Unlike the six-seat variant, it has no wTimeForSocial or bMaxBulletsCnt
/// after the table point.
/// </summary>
public class MPSC_SL68_TABLE_INFO : HS_PK_HEADER
{
	public uint dwTableNo;
	public int nSocialIndex;
	public Int64 n64DBAccount;
	public ushort wSocialLimitTime;
	public uint dwShareReward;
	public Int64 n64TablePoint;
	
	public Int64[] n64BetChip = new Int64[4];
	public SL_SeatData[] rSeatData = new SL_SeatData[12];
	
	public MPSC_SL68_TABLE_INFO()
	{
	}
	
	/// <summary>
	/// The fixed part is 4 + 4 + 8 + 4 × 8 + 2 + 4 + 8 = 62 bytes, with the four bet chips placed
	/// before wSocialLimitTime. The twelve seat records follow it.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{		
		dwTableNo = BitConverter.ToUInt32(buff, index);
		index += sizeof(UInt32);
		
		nSocialIndex = BitConverter.ToInt32(buff, index);
		index += sizeof(Int32);
		
		n64DBAccount = BitConverter.ToInt64(buff, index);
		index += sizeof(Int64);
		
		for(int i=0 ; i<4 ; i++)
		{
			n64BetChip[i] = BitConverter.ToInt64(buff, index);
			index += sizeof(Int64);
		}
		
		wSocialLimitTime = BitConverter.ToUInt16 (buff, index);
		index += sizeof(UInt16);
		
		dwShareReward = BitConverter.ToUInt32(buff, index);
		index += sizeof(UInt32);
		
		n64TablePoint = BitConverter.ToInt64(buff, index);
		index += sizeof(Int64);
		
		// Each seat starts reading at the index the previous seat returned. Seats therefore cannot
		// be read out of order or skipped, and the loop count of 12 must match the length of
		// rSeatData.
		for (int i = 0; i < 12; i++) 
		{
			rSeatData[i] = new SL_SeatData ();
			index = rSeatData [i].ReadContents (buff, index);
		}
		
		return index;		
	}
	
	public override void WriteContent (ArrayList buffer)
	{}
}
