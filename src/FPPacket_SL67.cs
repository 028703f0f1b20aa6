/*
 * Maps a protocol code pair to a packet object and defines the binary layout of each packet in the
 * HPD_SL67 group. CreateHeader picks a class by the high word and then the low-word tag. The
 * returned object overrides ReadContent and WriteContent from HS_PK_HEADER. Incoming classes
 * decode their fields in a fixed order with BitConverter, advancing the index and returning it so
 * reads can be chained. Outgoing classes append their fields to an ArrayList. Nested records such
 * as seats, result boards and bonus info are parsed by their own ReadContents, which return the
 * next index in the same way.
 */
using System;
using System.Collections;

public class FPPacketSL67
{
	/// <summary>
	/// Compared against the high word in CreateHeader; the low-word tags below only have meaning
	/// under this value.
	/// </summary>
	public const int HPD_SL67 = (4<<10)+67;//4163

	public const int MPSC_SL67_TABLE_INFO_TAG = 1;
	public const int MPSC_SL67_START_GAME_TAG = 2;
	/// <summary>
	/// Tags are not contiguous, with gaps after 2, 18 and 21, so a new tag needs its own explicit
	/// case in CreateHeader.
	/// </summary>
	public const int MPCS_SL67_SELECT_REQ_TAG = 11;
	public const int MPSC_SL67_RESULT_INFO_TAG = 12;
	public const int MPSC_SL67_EXTRAGAME_RESULT_TAG = 13;
	public const int MPCS_SL67_DOUBLE_BONUS_REQ_TAG = 14;
	public const int MPSC_SL67_DOUBLE_BONUS_RES_TAG = 15;
	public const int MPCS_SL67_BONUS_INFO_REQ_TAG = 16;
	public const int MPSC_SL67_BONUS_INFO_TAG = 17;
	public const int MPCS_SL67_BONUS_RESULT_TAG = 18;
	public const int MPSC_SL67_POINT_TIME_TAG = 21;
	public const int MPSC_SL67_SOCIAL_INFO_TAG = 31;
	public const int MPSC_SL67_POINT_PAYMENT_TAG = 32;

	/// <summary>
	/// Returns a fresh, empty packet for a known pair and null otherwise. For example, (4163, 12)
	/// gives an MPSC_SL67_RESULT_INFO, while (4163, 3) or any other high word reaches the null
	/// return, so callers must check the result before reading.
	/// </summary>
	public static HS_PK_HEADER CreateHeader(int HWord, int LWord)
	{
		switch(HWord)
		{
		case HPD_SL67:
			switch(LWord)
			{
			case MPSC_SL67_TABLE_INFO_TAG: return new MPSC_SL67_TABLE_INFO();
			case MPSC_SL67_START_GAME_TAG: return new MPSC_SL67_START_GAME();
			case MPCS_SL67_SELECT_REQ_TAG: return new MPCS_SL67_SELECT_REQ();
			case MPSC_SL67_RESULT_INFO_TAG: return new MPSC_SL67_RESULT_INFO();
			case MPSC_SL67_EXTRAGAME_RESULT_TAG: return new MPSC_SL67_EXTRAGAME_RESULT();
			case MPCS_SL67_DOUBLE_BONUS_REQ_TAG: return new MPCS_SL67_DOUBLE_BONUS_REQ();
			case MPSC_SL67_DOUBLE_BONUS_RES_TAG: return new MPSC_SL67_DOUBLE_BONUS_RES();
			case MPCS_SL67_BONUS_INFO_REQ_TAG : return new MPCS_SL67_BONUS_INFO_REQ();
			case MPSC_SL67_BONUS_INFO_TAG : return new MPSC_SL67_BONUS_INFO();
			case MPCS_SL67_BONUS_RESULT_TAG : return new MPCS_SL67_BONUS_RESULT();
			case MPSC_SL67_POINT_TIME_TAG: return new MPSC_SL67_POINT_TIME();
			case MPSC_SL67_SOCIAL_INFO_TAG: return new MPSC_SL67_SOCIAL_INFO();
			case MPSC_SL67_POINT_PAYMENT_TAG: return new MPSC_SL67_POINT_PAYMENT();

			}
			// An unmatched low word leaves the inner switch here and falls through to the null
			// return.
			break;
		}
		return null;
	}
}

public class MPSC_SL67_TABLE_INFO : HS_PK_HEADER
{
	public uint dwTableNo;
	public int nSocialIndex;
	public long n64DBAccount;
	public ushort wSocialLimitTime;
	public uint dwShareReward;
	public long n64TablePoint;

	public ushort wTimeForSocial;
	public byte bMaxBulletsCnt;
	/// <summary>
	/// Arrays are sized up front; ReadContent overwrites every slot, and rSeatData slots stay null
	/// until it runs.
	/// </summary>
	public Int64[] n64BetChip = new Int64[4];
	public SL_SeatData[] rSeatData = new SL_SeatData[6];
	
	public MPSC_SL67_TABLE_INFO()
	{
	}
	
	/// <summary>
	/// Wire order differs from declaration order: the four bet chips follow n64DBAccount directly.
	/// The fixed part before the seats is 4+4+8+32+2+4+8+2+1 = 65 bytes, so with index 0 the first
	/// seat record starts at 65.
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

		wTimeForSocial = BitConverter.ToUInt16(buff, index);
		index += sizeof(UInt16);
		
		// Single bytes are copied directly; multi-byte values go through BitConverter in the
		// platform's byte order.
		bMaxBulletsCnt = buff[index];
		index += sizeof(byte);

		// A new SL_SeatData is created for each slot on every read, so reusing this object
		// replaces earlier seats rather than mutating them.
		for (int i = 0; i < 6; i++) {
			rSeatData[i] = new SL_SeatData ();
			index = rSeatData [i].ReadContents (buff, index);
		}
		
		return index;		
	}
	
	public override void WriteContent (ArrayList buffer)
	{}
}

public class MPSC_SL67_START_GAME : HS_PK_HEADER
{
	public sbyte		cSeat;
	public Int64		n64RemainMoney;
	public uint		dwBetMoney;
	public byte		bFreeSpinCnt;
	public byte		bBonus;
	public uint		dwTableActionID;
	public byte[]	bBulletsCnt = new byte[4];
	
	public MPSC_SL67_START_GAME()
	{
	}
	
	/// <summary>
	/// The layout is 1+8+4+1+4+1+4 = 23 bytes; the bullet counts sit between the free-spin count
	/// and bBonus, not where they are declared.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{		
		
		// The raw byte is reinterpreted as signed, so 0xFF becomes -1.
		cSeat = (sbyte)buff[index];
		index += sizeof(sbyte);
		
		n64RemainMoney = BitConverter.ToInt64(buff, index);
		index += sizeof(Int64);

		dwBetMoney = BitConverter.ToUInt32(buff, index);
		index += sizeof(UInt32);

		bFreeSpinCnt = buff[index];
		index += sizeof(byte);

		for(int i=0 ; i<bBulletsCnt.Length ; i++)
		{
			bBulletsCnt[i] = buff[index];
			index += sizeof(byte);
		}
		bBonus = buff[index];
		index += sizeof(byte);
		
		dwTableActionID = BitConverter.ToUInt32(buff, index);
		// sizeof(Int32) equals sizeof(UInt32), so the index still advances by 4.
		index += sizeof(Int32);

		return index;
	}
	
	public override void WriteContent (ArrayList buffer)
	{}
}

public class MPCS_SL67_SELECT_REQ : HS_PK_HEADER
{
	public byte		bActionType;
	public uint		dwBetMoney;
	public uint		dwTableActionID;
	
	public MPCS_SL67_SELECT_REQ()
	{
	}
	
	/// <summary>
	/// Nothing is parsed for this outgoing request, so the index comes back unchanged.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		return index;
	}
	
	/// <summary>
	/// Appends 9 bytes: the action type as one boxed byte, then the 4 bytes of each uint in
	/// platform byte order. The order of these calls is the wire order.
	/// </summary>
	public override void WriteContent (ArrayList buffer)
	{
		buffer.Add (bActionType);
		buffer.AddRange (BitConverter.GetBytes (dwBetMoney));
		buffer.AddRange (BitConverter.GetBytes (dwTableActionID));
	}
}

public class MPSC_SL67_RESULT_INFO : HS_PK_HEADER
{
	public int	nSocialIndex;
	public byte	bSpinMode;
	public byte	bBonus;
	public byte	bFreeSpin_Count;
	public Int64	n64GainMoney;
	public uint	dwTableActionID;
	
	public byte[,]		bSymbols = new byte[5, 3];
	public byte[] bPayLine_Result = new byte[25];
	
	public byte[,] bMarkedSymbols = new byte[5, 3];
	public ushort[] wPowPerLine = new ushort[25];
	public byte[] bBulletsCnt = new byte[4];

	public MPSC_SL67_RESULT_INFO()
	{
	}
	
	/// <summary>
	/// Consumes 128 bytes: 4+1, then 15 symbol bytes, 25 line results, 15 marks, 50 bytes for the
	/// 25 ushorts, 4 bullet counts, and finally 1+1+8+4.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		nSocialIndex = BitConverter.ToInt32(buff, index);
		index += sizeof(Int32);
		
		bSpinMode = buff[index];
		index += sizeof(byte);
		
		// The first index is outer, so bytes fill each group of three in turn; the fourth symbol
		// byte lands in bSymbols[1,0].
		for(int i=0 ; i<5 ; i++)
		{
			for(int j=0 ; j<3 ; j++)
			{
				bSymbols[i,j] = buff[index];
				index+=sizeof(byte);
			}
		}
		
		for(int i=0 ; i<25 ; i++)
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
		
		for(int i=0 ; i<25 ; i++)
		{
			// Each entry takes two bytes, so entry 24 starts 48 bytes after entry 0.
			wPowPerLine[i] = BitConverter.ToUInt16 (buff, index);
			index += sizeof(UInt16);
		}

		for(int i=0 ; i<bBulletsCnt.Length ; i++)
		{
			bBulletsCnt[i] = buff[index];
			index += sizeof(byte);
		}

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

public class MPSC_SL67_EXTRAGAME_RESULT : HS_PK_HEADER
{
	public byte bType;
	public Int64 n64TotalEarnMoney;
	public byte bEarnFreeSpin;
	
	public MPSC_SL67_EXTRAGAME_RESULT()
	{
	}
	
	/// <summary>
	/// Fixed 10-byte layout: a type byte, an 8-byte total and a free-spin byte.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		bType = buff[index];
		index += sizeof(byte);
		
		n64TotalEarnMoney = BitConverter.ToInt64(buff, index);
		index += sizeof(Int64);
		
		bEarnFreeSpin = buff[index];
		index += sizeof(byte);

		return index;
	}
	
	public override void WriteContent (ArrayList buffer)
	{
	}
}


public class MPSC_SL67_POINT_TIME : HS_PK_HEADER
{
	public int nSocialIndex;
	public ushort dwTime;
	
	public MPSC_SL67_POINT_TIME()
	{
	}
	
	/// <summary>
	/// Reads 4 + 2 = 6 bytes; the time field is a ushort, so it advances by only 2.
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

public class MPSC_SL67_SOCIAL_INFO : HS_PK_HEADER
{
	public int nSocialIndex;
	public Int64 n64TablePoint;
	public Int64[] n64UserPoint = new Int64[6];
	
	public MPSC_SL67_SOCIAL_INFO()
	{
	}
	
	/// <summary>
	/// Reads 4 + 8 + 6*8 = 60 bytes, taking the six user points in slot order.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		nSocialIndex = BitConverter.ToInt32 (buff, index);
		index += sizeof(UInt32);
		
		n64TablePoint = BitConverter.ToInt64(buff, index);
		index += sizeof(Int64);

		for(int i=0 ; i<6 ; i++)
		{			
			n64UserPoint[i] = BitConverter.ToInt64(buff, index);
			index += sizeof(Int64);
		}
		return index;
	}
	
	public override void WriteContent (ArrayList buffer)
	{}
}

public class MPSC_SL67_POINT_PAYMENT : HS_PK_HEADER
{
	public int nSocialIndex;	
	public MS_SOCIAL_RESULTBOARD[] rSResultBoard = new MS_SOCIAL_RESULTBOARD[6];

	public MPSC_SL67_POINT_PAYMENT()
	{
	}
	
	/// <summary>
	/// Each of the six result boards is built fresh and parsed by its own ReadContents, which
	/// returns where the next board starts.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		nSocialIndex = BitConverter.ToInt32 (buff, index);
		index += sizeof(UInt32);

		for(int i=0; i<6;i++)
		{
			rSResultBoard[i] = new MS_SOCIAL_RESULTBOARD();
			index = rSResultBoard[i].ReadContents(buff,index);
		}
		
		return index;
	}
	
	public override void WriteContent (ArrayList buffer)
	{
	}
}

public class MPCS_SL67_DOUBLE_BONUS_REQ : HS_PK_HEADER
{
	public byte bChoice;
	
	public MPCS_SL67_DOUBLE_BONUS_REQ()
	{}
	
	public override int ReadContent(byte[] buff, int index)
	{
		return index;
	}
	
	/// <summary>
	/// Sends exactly one byte, the choice, with no other body.
	/// </summary>
	public override void WriteContent (ArrayList buffer)
	{
		buffer.Add (bChoice);
	}
}

public class MPSC_SL67_DOUBLE_BONUS_RES : HS_PK_HEADER 
{
	public byte bResult;
	public Int64 n64GainMoney;
	
	public MPSC_SL67_DOUBLE_BONUS_RES()
	{
		
	}
	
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
	
public class MPCS_SL67_MONEYWHEEL_REQ : HS_PK_HEADER
{
	public byte	bChoice;
	
	public MPCS_SL67_MONEYWHEEL_REQ()
	{
	}
	
	public override int ReadContent(byte[] buff, int index)
	{
		return index;
	}
	
	/// <summary>
	/// Serializes a single choice byte; the ReadContent above parses nothing.
	/// </summary>
	public override void WriteContent (ArrayList buffer)
	{
		buffer.Add (bChoice);
	}

}

public class MPSC_SL67_MONEYWHEEL_RES : HS_PK_HEADER
{
	public	byte	bResult;
	public Int64	n64GainMoney;
	public byte	bJackpotYN;
	public byte	bFreespinCnt;
	public byte[]	bBoard = new byte[15];
	
	public MPSC_SL67_MONEYWHEEL_RES()
	{
		
	}
	
	/// <summary>
	/// Board bytes come first on the wire, then the result, gain, jackpot flag and free-spin count,
	/// for 15+1+8+1+1 = 26 bytes.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		for (int i = 0; i<15; i++)
		{
			bBoard[i] = buff[index];
			index += sizeof(byte);
		}

		bResult = buff[index];
		index += sizeof(byte);
		
		n64GainMoney = BitConverter.ToInt64(buff, index);
		index += sizeof(Int64);
		
		bJackpotYN = buff[index];
		index += sizeof(byte);
		
		bFreespinCnt = buff[index];
		index += sizeof(byte);
		
		return index;
	}
	
	public override void WriteContent (ArrayList buffer)
	{
	}
}


public class MPCS_SL67_BONUS_INFO_REQ : HS_PK_HEADER
{
	public byte	bHitsCnt;

	public MPCS_SL67_BONUS_INFO_REQ()
	{}
	
	/// <summary>
	/// Reads and writes the same single byte, so this field round-trips through both methods.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		bHitsCnt = buff[index];
		index += sizeof(byte);

		return index;
	}
	
	public override void WriteContent (ArrayList buffer)
	{
		buffer.Add (bHitsCnt);
	}
}

public class MPSC_SL67_BONUS_INFO : HS_PK_HEADER 
{
	public MS_BONUS_INFO bonusInfo = new MS_BONUS_INFO();

	public MPSC_SL67_BONUS_INFO()
	{
		
	}
	
	/// <summary>
	/// Parsing is delegated entirely to MS_BONUS_INFO, and its returned index is passed through as
	/// this packet's end.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		return bonusInfo.ReadContents (buff, index);
	}
	
	public override void WriteContent (ArrayList buffer)
	{
	}
}

public class MPCS_SL67_BONUS_RESULT: HS_PK_HEADER
{	
	public MPCS_SL67_BONUS_RESULT()
	{
	}
	
	/// <summary>
	/// No body: reading consumes nothing and WriteContent appends nothing.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		return index;
	}
	
	public override void WriteContent (ArrayList buffer)
	{
	}
}
