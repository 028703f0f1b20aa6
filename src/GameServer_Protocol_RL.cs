/*
 * Decodes server messages for a second table game under group id 4110 and encodes two client-sent
 * messages, using the same CreateHeader-then-ReadContent pattern. Several payloads hold a count
 * byte followed by that many MS_BET_INFO records, and the readers size their collections from that
 * count. Some readers also write trace lines through UnityEngine's Debug.Log while decoding.
 * Nested records such as seat data, big-wheel info and history read themselves and return the
 * offset where the outer reader continues.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FPPacketRL
{
	/// <summary>
	/// Group id for this game; CreateHeader returns null for any other value in HWord.
	/// </summary>
	public const int HPD_RL = 4110;
	public const int MPSC_RL_TABLE_OPTION_TAG = 1;
	public const int MPSC_RL_TABLE_INFO_TAG = 2;
	public const int MPSC_RL_ACCOUNT_ANI_TAG = 6;
	public const int MPSC_RL_SELECT_REQ_TAG = 11;
	public const int MPCS_RL_SELECT_RES_TAG = 12;
	public const int MPSC_RL_OTHERSSELECT_INFO_TAG = 13;
	public const int MPSC_RL_SELECT_RESULT_TAG = 16;
	public const int MPSC_RL_RESULT_INFO_TAG = 17;
	public const int MPSC_RL_POINT_TIME_TAG = 21;
	public const int MPSC_RL_SOCIAL_INFO_TAG = 22;
	public const int MPSC_RL_BIG_WHEEL_BONUS_TAG = 25;
	public const int MPBT_RL_BIG_WHEEL_SPIN_TAG = 26;

	/// <summary>
	/// Builds a message only for group 4110 and a listed tag. Tag 12 (MPCS_RL_SELECT_RES) has no
	/// case and yields null. Tag 26 returns MPBT_RL_BIG_WHEEL_SPIN, which both reads and writes a
	/// payload.
	/// </summary>
	public static HS_PK_HEADER CreateHeader(int HWord, int LWord)
	{
		if (HWord != HPD_RL)
		{
			return null;
		}

		switch (LWord)
		{
		case 1: return new MPSC_RL_TABLE_OPTION();
		case 2: return new MPSC_RL_TABLE_INFO();
		case 6: return new MPSC_RL_ACCOUNT_ANI();
		case 11: return new MPSC_RL_SELECT_REQ();
		case 13: return new MPSC_RL_OTHERSELECT_INFO();
		case 16: return new MPSC_RL_SELECT_RESULT();
		case 17: return new MPSC_RL_RESULT_INFO();
		case 21: return new MPSC_RL_POINT_TIME();
		case 22: return new MPSC_RL_SOCIAL_INFO();
		case 25: return new MPSC_RL_BIG_WHEEL_BONUS();
		case 26: return new MPBT_RL_BIG_WHEEL_SPIN();
		}

		return null;
	}
}

public class MPSC_RL_TABLE_OPTION : HS_PK_HEADER
{
	public byte bMaxPlayer;
	public byte bGameType;
	public long n64MinBet;
	public long n64MaxBet;
	public long[] n64BetChip = new long[5];
	public ushort wSocialLimitTime;
	public uint dwShareReward;
	public byte bSelectTime;
	public byte bLockTime;
	public byte bSelectTimeForBigWheel;
	public byte bExtraTimeForBigWheel;

	/// <summary>
	/// Fixed layout of 1+1+8+8+40+2+4+1+1+1+1 = 68 bytes, with the five chip values read as
	/// consecutive 8-byte longs.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		bMaxPlayer = buff[index];
		index++;

		bGameType = buff[index];
		index++;

		n64MinBet = BitConverter.ToInt64(buff, index);
		index += 8;

		n64MaxBet = BitConverter.ToInt64(buff, index);
		index += 8;

		for (int i = 0; i < 5; i++)
		{
			n64BetChip[i] = BitConverter.ToInt64(buff, index);
			index += 8;
		}

		wSocialLimitTime = BitConverter.ToUInt16(buff, index);
		index += 2;

		dwShareReward = BitConverter.ToUInt32(buff, index);
		index += 4;

		bSelectTime = buff[index];
		index++;

		bLockTime = buff[index];
		index++;

		bSelectTimeForBigWheel = buff[index];
		index++;

		bExtraTimeForBigWheel = buff[index];
		index++;

		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{

	}
}

public class MPSC_RL_TABLE_INFO : HS_PK_HEADER
{
	public uint dwTableNo;
	public int nSocialIndex;
	public uint dwStageNo;
	public byte bBlindStep;
	public sbyte cSeat;
	public long n64DBAccount;
	public long n64TablePoint;
	public ushort wTimeForSocial;
	public byte bTime;
	public uint dwTableState;
	public MS_SeatData[] rSeatData = new MS_SeatData[6];
	public byte[] bWinRelayCnt = new byte[6];
	public sbyte cHotPlayerSeatIdx;
	public RL_BIGWHEELINFO rBigWheel;
	public MS_ROULETTE_HISTORY rHistroy;

	/// <summary>
	/// The fixed prefix is 4+4+4+1+1+8+8+2+1+4 = 37 bytes. After it come six seat records, six
	/// relay-count bytes, the hot-seat byte, and then the big-wheel and history records, each
	/// chained through the returned offset.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		// Logs the whole buffer length, not the length of this payload, on every read.
		Debug.Log("MPSC_RL_TABLE_INFO length " + buff.Length);
		dwTableNo = BitConverter.ToUInt32(buff, index);
		index += 4;

		nSocialIndex = BitConverter.ToInt32(buff, index);
		index += 4;

		dwStageNo = BitConverter.ToUInt32(buff, index);
		index += 4;

		bBlindStep = buff[index];
		index++;

		cSeat = (sbyte)buff[index];
		index++;

		n64DBAccount = BitConverter.ToInt64(buff, index);
		index += 8;

		n64TablePoint = BitConverter.ToInt64(buff, index);
		index += 8;

		wTimeForSocial = BitConverter.ToUInt16(buff, index);
		index += 2;

		bTime = buff[index];
		index++;

		dwTableState = BitConverter.ToUInt32(buff, index);
		index += 4;

		for (int i = 0; i < 6; i++)
		{
			rSeatData[i] = new MS_SeatData();
			index = rSeatData[i].ReadContents(buff, index);
			Debug.Log("MPSC_RL_TABLE_INFO MS_SeatData index " + index) ;
		}

		for (int i = 0; i < 6; i++)
		{
			bWinRelayCnt[i] = buff[index];
			index++;
		}

		// Read as a signed byte, so 0xFF gives -1.
		cHotPlayerSeatIdx = (sbyte)buff[index];
		index++;

		rBigWheel = new RL_BIGWHEELINFO();
		index = rBigWheel.ReadContents(buff, index);

		rHistroy = new MS_ROULETTE_HISTORY();
		index = rHistroy.ReadContents(buff, index);

		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{

	}
}

public class MPSC_RL_ACCOUNT_ANI : HS_PK_HEADER
{
	public byte[] bAccountChanged = new byte[6];

	public override int ReadContent(byte[] buff, int index)
	{
		for (int i = 0; i < 6; i++)
		{
			bAccountChanged[i] = buff[index];
			index++;
		}

		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{

	}
}

public class MPSC_RL_SELECT_REQ : HS_PK_HEADER
{
	public uint dwTableActionID;
	public byte bBetCount;
	public List<MS_BET_INFO> rBetInfo = new List<MS_BET_INFO>();

	/// <summary>
	/// A 4-byte action id and a count byte precede the records, so a count of 0 consumes only 5
	/// bytes. Records are appended to rBetInfo, which starts empty only on a new instance.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		dwTableActionID = BitConverter.ToUInt32(buff, index);
		index += 4;

		bBetCount = buff[index];
		index++;

		for (int i = 0; i < bBetCount; i++)
		{
			MS_BET_INFO betInfo = new MS_BET_INFO();
			index = betInfo.ReadContents(buff, index);
			rBetInfo.Add(betInfo);
		}

		return index;
	}

	public override void WriteContent(ArrayList buffer){
		
	}
}

public class MPCS_RL_SELECT_RES : HS_PK_HEADER
{
	public uint dwTableActionID;
	public MS_BET_INFO rBetInfo = new MS_BET_INFO();

	/// <summary>
	/// Nothing is read for this client-sent message; the offset is returned unchanged.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		return index;
	}

	/// <summary>
	/// Writes the 4-byte action id in host byte order, then the four bet fields in this fixed
	/// order.
	/// </summary>
	public override void WriteContent(ArrayList buffer)
	{
		buffer.AddRange(BitConverter.GetBytes(dwTableActionID));
		buffer.Add(rBetInfo.bBetType);
		buffer.Add(rBetInfo.bTargetNum);
		buffer.Add(rBetInfo.bChipAmount);
		buffer.Add(rBetInfo.bChipType);
	}
}

public class MPSC_RL_OTHERSELECT_INFO : HS_PK_HEADER
{
	public sbyte cSeatIdx;
	public long n64Account;
	public byte bBetCount;
	public byte bChipType;
	public MS_BET_INFO[] rBetInfo;

	public override int ReadContent(byte[] buff, int index)
	{
		Debug.Log("MPSC_RL_OTHERSELECT_INFO size " + buff.Length);
		cSeatIdx = (sbyte)buff[index];
		index++;

		// An 8-byte account value follows the one-byte seat index.
		n64Account = BitConverter.ToInt64(buff, index);
		index += 8;

		bBetCount = buff[index];
		index++;

		bChipType = buff[index];
		index++;

		Debug.Log("bBetCount " + bBetCount + " bChipType " + bChipType);

		// The array length equals bBetCount, so a count of 0 leaves an empty array rather than
		// null.
		rBetInfo = new MS_BET_INFO[bBetCount];

		for (int i = 0; i < bBetCount; i++)
		{
			rBetInfo[i] = new MS_BET_INFO();
			index = rBetInfo[i].ReadContents(buff, index);
		}

		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}

public class MPSC_RL_SELECT_RESULT : HS_PK_HEADER
{
	public uint dwTableActionID;
	public byte bSelectedCell;
	public long[] n64Account = new long[6];

	/// <summary>
	/// Fixed 53 bytes: a 4-byte id, a one-byte cell, then six 8-byte account values in seat order.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		dwTableActionID = BitConverter.ToUInt32(buff, index);
		index += 4;

		bSelectedCell = buff[index];
		index++;

		for (int i = 0; i < 6; i++)
		{
			n64Account[i] = BitConverter.ToInt64(buff, index);
			index += 8;
		}

		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{

	}
}

public class MPSC_RL_RESULT_INFO : HS_PK_HEADER
{
	public long[] n64Account = new long[6];
	public sbyte cHotPlayerSeatIdx;
	public long[] n64GainMoney = new long[6];
	public byte[] bMarkedArea = new byte[6];
	public byte[] bWinRelayCnt = new byte[6];
	public byte[] bWinCount = new byte[6];
	public List<MS_BET_INFO>[] winBetInfo = new List<MS_BET_INFO>[6];

	/// <summary>
	/// The fixed part is 48+48+6+6+1+6 = 115 bytes. All six win counts are read before any records,
	/// and then the records follow grouped by seat.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		for (int i = 0; i < 6; i++)
		{
			n64Account[i] = BitConverter.ToInt64(buff, index);
			index += 8;
		}

		for (int i = 0; i < 6; i++)
		{
			n64GainMoney[i] = BitConverter.ToInt64(buff, index);
			index += 8;
		}

		for (int i = 0; i < bMarkedArea.Length; i++)
		{
			bMarkedArea[i] = buff[index];
			index++;
		}

		for (int i = 0; i < 6; i++)
		{
			bWinRelayCnt[i] = buff[index];
			index++;
		}

		cHotPlayerSeatIdx = (sbyte)buff[index];
		index++;

		for (int i = 0; i < 6; i++)
		{
			bWinCount[i] = buff[index];	
			index++;
		}
		
		// For example, counts {2,0,1,0,0,0} read three records: two go into winBetInfo[0] and one
		// into winBetInfo[2], while the other seats get empty lists.
		for (int i = 0; i < 6; i++)
		{
			winBetInfo[i] = new List<MS_BET_INFO>();
			Debug.Log("MPSC_RL_RESULT_INFO bWinCount[i] " +  bWinCount[i]);
			for (int b = 0; b < bWinCount[i]; b++)
			{
				MS_BET_INFO winInfo = new MS_BET_INFO();
				index = winInfo.ReadContents(buff, index);
				winBetInfo[i].Add(winInfo);
			}
		}

		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{

	}
}

public class MPSC_RL_BIG_WHEEL_BONUS : HS_PK_HEADER
{
	public RL_BIGWHEELINFO wheelInfo;

	/// <summary>
	/// The whole payload is one RL_BIGWHEELINFO record, and its returned offset is passed through.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		wheelInfo = new RL_BIGWHEELINFO();
		index = wheelInfo.ReadContents(buff, index);
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{

	}
}

public class MPBT_RL_BIG_WHEEL_SPIN : HS_PK_HEADER
{
	public uint dwTableActionID;

	/// <summary>
	/// Four bytes each way; WriteContent emits the same uint in host byte order.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		dwTableActionID = BitConverter.ToUInt32(buff, index);
		index += 4;
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
		buffer.AddRange(BitConverter.GetBytes(dwTableActionID));
	}
}

public class MPSC_RL_SOCIAL_INFO : HS_PK_HEADER
{
	public int nSocialIndex;
	public long n64TablePoint;
	public MS_SOCIALBOARD[] rSocialBoard = new MS_SOCIALBOARD[6];

	/// <summary>
	/// Same layout as the other game's social message: a 4-byte int, an 8-byte long and six board
	/// records, here of type MS_SOCIALBOARD.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		nSocialIndex = BitConverter.ToInt32(buff, index);
		index += 4;

		n64TablePoint = BitConverter.ToInt64(buff, index);
		index += 8;

		for (int i = 0; i < 6; i++)
		{
			rSocialBoard[i] = new MS_SOCIALBOARD();
			index = rSocialBoard[i].ReadContents(buff, index);
		}

		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{

	}
}

public class MPSC_RL_POINT_TIME : HS_PK_HEADER
{
	public int nSocialIndex;
	public ushort dwTime;

	/// <summary>
	/// Fixed 6-byte payload; dwTime is a ushort, so only two bytes follow the 4-byte index.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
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
