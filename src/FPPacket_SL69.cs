/*
 * Decodes and encodes the messages of protocol group 4165, a twelve-seat slot table whose spin
 * result carries a variable number of nested result records. CreateHeader maps a (HWord, LWord)
 * pair to an empty message. ReadContent then fills that message from a byte buffer, starting at an
 * index and returning the index after the last byte read. That returned index is how nested
 * MS_SL69_RESULT and SL_SeatData records are chained one after another. Server messages such as
 * the table, start and result messages read, while MPCS_SL69_SELECT_REQ writes into an ArrayList.
 * The result message also writes progress lines to the Unity console while it reads.
 */
using System;
using System.Collections;
using UnityEngine;

public class FPPacketSL69
{
	/// <summary>
	/// The high word is (4 &lt;&lt; 10) + 69 = 4165.
	/// </summary>
	public const int HPD_SL69 = (4<<10)+69;//4165

	public const int MPSC_SL69_TABLE_INFO_TAG = 1;
	public const int MPSC_SL69_START_GAME_TAG = 2;
	public const int MPCS_SL69_SELECT_REQ_TAG = 11;
	public const int MPSC_SL69_RESULT_INFO_TAG = 12;
	public const int MPSC_SL69_EXTRAGAME_RESULT_TAG = 13;
	public const int MPCS_SL69_BONUS_INFO_REQ_TAG = 15;
	public const int MPSC_SL69_BONUS_INFO_TAG = 16;
	public const int MPCS_SL69_BONUS_PICK_REQ_TAG = 17;
	public const int MPCS_SL69_BONUS_RESULT_REQ_TAG = 18;
	public const int MPSC_SL69_POINT_TIME_TAG = 21;
	public const int MPSC_SL69_SOCIAL_INFO_TAG = 31;
	public const int MPSC_SL69_POINT_PAYMENT_TAG = 32;

	/// <summary>
	/// The pick and result request tags (15, 17, 18) have no case here, so this method returns null
	/// for them.
	/// </summary>
	public static HS_PK_HEADER CreateHeader(int HWord, int LWord)
	{
		switch(HWord)
		{
		// Any HWord other than 4165 skips the inner switch and returns null. For example, a pair
		// from group 4164 with tag 12 gets null here.
		case HPD_SL69:
			switch(LWord)
			{
			case MPSC_SL69_TABLE_INFO_TAG: return new MPSC_SL69_TABLE_INFO();
			case MPSC_SL69_START_GAME_TAG: return new MPSC_SL69_START_GAME();
			case MPCS_SL69_SELECT_REQ_TAG: return new MPCS_SL69_SELECT_REQ();
			case MPSC_SL69_RESULT_INFO_TAG: return new MPSC_SL69_RESULT_INFO();
			case MPSC_SL69_EXTRAGAME_RESULT_TAG: return new MPSC_SL69_EXTRAGAME_RESULT();
			case MPSC_SL69_BONUS_INFO_TAG: return new MPSC_SL69_BONUS_INFO();
			case MPSC_SL69_POINT_TIME_TAG: return new MPSC_SL69_POINT_TIME();
			case MPSC_SL69_SOCIAL_INFO_TAG: return new MPSC_SL69_SOCIAL_INFO();
			case MPSC_SL69_POINT_PAYMENT_TAG: return new MPSC_SL69_POINT_PAYMENT();

			}
			break;
		}
		return null;
	}
}

/// <summary>
/// Same wire layout as the twelve-seat table info of group 4164: a 62-byte fixed part with the bet
/// chips before wSocialLimitTime, then twelve seat records, each reporting its own end.
/// </summary>
public class MPSC_SL69_TABLE_INFO : HS_PK_HEADER
{
	public uint dwTableNo;
	public int nSocialIndex;
	public Int64 n64DBAccount;
	public ushort wSocialLimitTime;
	public uint dwShareReward;
	public Int64 n64TablePoint;
	
	public Int64[] n64BetChip = new Int64[4];
	public SL_SeatData[] rSeatData = new SL_SeatData[12];
	
	public MPSC_SL69_TABLE_INFO()
	{
	}
	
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

/// <summary>
/// The four bSpecial bytes come between bFreeSpinCnt and bBonus on the wire.
/// </summary>
public class MPSC_SL69_START_GAME : HS_PK_HEADER
{
	public sbyte	cSeat;
	public Int64	n64RemainMoney;
	public uint		dwBetMoney;
	public byte		bFreeSpinCnt;
	public byte		bBonus;
	public uint		dwTableActionID;
	public byte[]	bSpecial = new byte[4];
	
	public MPSC_SL69_START_GAME()
	{
	}
	
	/// <summary>
	/// Returns index + 23, made up of 1 + 8 + 4 + 1 + 4 + 1 + 4. The loop over bSpecial.Length
	/// makes the 4 there depend on the array size set at construction.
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
		
		for(int i=0 ; i<bSpecial.Length ; i++)
		{
			bSpecial[i] = buff[index];
			index += sizeof(byte);
		}
		
		bBonus = buff[index];
		index += sizeof(byte);
		
		dwTableActionID = BitConverter.ToUInt32(buff, index);
		index += sizeof(Int32);
		
		return index;
	}
	
	public override void WriteContent (ArrayList buffer)
	{}
}

public class MPCS_SL69_SELECT_REQ : HS_PK_HEADER
{
	public byte		bActionType;
	public uint		dwBetMoney;
	public uint		dwTableActionID;
	
	public MPCS_SL69_SELECT_REQ()
	{
	}
	
	public override int ReadContent(byte[] buff, int index)
	{
		return index;
	}
	
	/// <summary>
	/// Appends 9 bytes: the action byte, then the bet and the action ID at 4 bytes each in host
	/// byte order.
	/// </summary>
	public override void WriteContent (ArrayList buffer)
	{
		buffer.Add (bActionType);
		buffer.AddRange (BitConverter.GetBytes (dwBetMoney));
		buffer.AddRange (BitConverter.GetBytes (dwTableActionID));
	}
}

/// <summary>
/// Spin result with a variable tail. The fixed 27-byte header is followed by bBreakCheckCnt
/// MS_SL69_RESULT records.
/// </summary>
public class MPSC_SL69_RESULT_INFO : HS_PK_HEADER
{
	public int	nSocialIndex;
	public byte	bSpinMode;
	public byte	bBonus;
	public byte	bFreeSpin_Count;
	public byte	bBreakCheckCnt;
	public byte	bComboCnt;
	public Int64	n64GainMoney;
	public uint	dwTableActionID;
	public MS_SL69_RESULT[] result;
	public byte[] bSpecial = new byte[4];
	
	public MPSC_SL69_RESULT_INFO()
	{
	}
	
	/// <summary>
	/// The fixed fields take 4 + 1 + 1 + 1 + 1 + 1 + 4 + 8 + 4 = 25 bytes, with bSpecial between
	/// bComboCnt and the gain. The records follow. With bBreakCheckCnt = 2, the records start at
	/// index + 25.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		// Logs the start index and the full buffer length on every call. The logging does not
		// change parsing.
		Debug.Log("MPSC_SL69_RESULT_INFO read start Length "+index+" "+buff.Length);
		
		nSocialIndex = BitConverter.ToInt32(buff, index);
		index += sizeof(Int32);
		
		bSpinMode = buff[index];
		index += sizeof(byte);
		
		bBonus = buff[index];
		index += sizeof(byte);
		
		bFreeSpin_Count = buff[index];
		index += sizeof(byte);
		
		// The count is read here, ahead of the money fields, but it is used only after
		// dwTableActionID to size the record array.
		bBreakCheckCnt = buff[index];
		index += sizeof(byte);
		
		bComboCnt = buff[index];
		index += sizeof(byte);
		
		// The variable i is declared outside the loops so that the result loop below can reuse it.
		int i = 0;
		for(i=0 ; i<4 ; i++)
		{
			bSpecial[i] = buff[index];
			index+=sizeof(byte);
		}
		
		// Building this log string allocates on every message. It reads the four values just
		// filled and does not move index.
		Debug.Log("++++++++++++++ specialCollectCount " + bSpecial[0] + " " + bSpecial[1] + " " + bSpecial[2] + " " + bSpecial[3]);
		
		n64GainMoney = BitConverter.ToInt64(buff, index);
		index += sizeof(Int64);
		
		dwTableActionID = BitConverter.ToUInt32(buff, index);
		index += sizeof(Int32);
		
		// The array length comes from the wire byte, 0 to 255. A count of 0 gives an empty array
		// and reads nothing more.
		result = new MS_SL69_RESULT[bBreakCheckCnt];
		// Records are read strictly in order, each from the index the previous one returned. A
		// wrong count would misalign everything after the first extra or missing record.
		for(i=0; i<bBreakCheckCnt; i++)
		{
			// One log line is written per record, so a count of 255 writes 255 lines.
			Debug.Log("read RESULT : "+i+" / "+bBreakCheckCnt);
			result[i] = new MS_SL69_RESULT();
			// Each record returns its end index, so the records must be read in order.
			index = result[i].ReadContents(buff,index);
		}
		
		return index;
	}
	
	public override void WriteContent (ArrayList buffer)
	{
	}
}

public class MPSC_SL69_EXTRAGAME_RESULT : HS_PK_HEADER
{
	public byte bType;
	public Int64 n64TotalEarnMoney;
	
	public MPSC_SL69_EXTRAGAME_RESULT()
	{
	}
	
	/// <summary>
	/// Reads 9 bytes: a type byte, then the 8-byte total, with no free-spin byte after it.
	/// </summary>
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
/// wTime is 2 bytes, read after the 4-byte social index, 6 bytes in all.
/// </summary>
public class MPSC_SL69_POINT_TIME : HS_PK_HEADER
{
	public int nSocialIndex;
	public ushort wTime;
	
	public MPSC_SL69_POINT_TIME()
	{
	}
	
	/// <summary>
	/// Returns index + 6, and wTime takes the last 2 of those bytes.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{		
		nSocialIndex = BitConverter.ToInt32(buff,index);
		index += sizeof(Int32);
		
		wTime = BitConverter.ToUInt16(buff, index);
		index += sizeof(UInt16);
		
		return index;
	}
	
	public override void WriteContent (ArrayList buffer)
	{}
}
