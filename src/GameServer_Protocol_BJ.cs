/*
 * Decodes the payloads of server-to-client messages for one card-table game and encodes the few
 * client replies, all identified by a group id plus a per-message tag. CreateHeader turns a
 * (group, tag) pair into a new, empty message object. That object's ReadContent then reads its
 * fields in a fixed wire order with BitConverter, starting at the given offset. Each read advances
 * the offset and the method returns the position just past its last field, so nested records and
 * later readers continue from there. The client-reply types append their fields to an ArrayList in
 * the same order their ReadContent reads them.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class FPPacketBJ
{
	/// <summary>
	/// Group id for every message in this class; CreateHeader returns null for any other value in
	/// HWord.
	/// </summary>
	public const int HPD_BJ = 4108;
	public const int MPSC_BJ_TABLE_INFO_TAG = 1;
	public const int MPSC_BJ_BET_REQ_TAG = 11;
	public const int MPCS_BJ_BET_RES_TAG = 12;
	public const int MPCS_BJ_DEAL_REQ_TAG = 20;
	public const int MPSC_BJ_FIRST_CARD_INFO_TAG = 21;
	public const int MPSC_BJ_CARD_INFO_TAG = 22;
	public const int MPSC_BJ_DEALERCARD_INFO_TAG = 23;
	public const int MPSC_BJ_PLACERESULT_INFO_TAG = 24;
	public const int MPSC_BJ_RESULT_INFO_TAG = 25;
	public const int MPSC_BJ_INSURANCE_REQ_TAG = 30;
	public const int MPCS_BJ_INSURANCE_RES_TAG = 31;
	public const int MPSC_BJ_INSURANCE_INFO_TAG = 32;
	public const int MPSC_BJ_COMMAND_REQ_TAG = 40;
	public const int MPCS_BJ_COMMAND_RES_TAG = 41;
	public const int MPSC_BJ_CARD_SHUFFLE_TAG = 50;
	public const int MPSC_BJ_POINT_TIME_TAG = 60;
	public const int MPSC_BJ_SOCIAL_INFO_TAG = 61;
	public const int MPSC_BJ_POINT_PAYMENT_TAG = 62;

	/// <summary>
	/// Returns a new message object only when HWord equals HPD_BJ and LWord matches a case. The
	/// client-to-server tags 12, 20, 31 and 41 have no case and also yield null. For example,
	/// (4108, 22) gives an MPSC_BJ_CARD_INFO, while (4110, 22) or (4108, 12) gives null.
	/// </summary>
	public static HS_PK_HEADER CreateHeader(int HWord, int LWord)
	{
		if (HWord != HPD_BJ)
		{
			return null;
		}

		// The case labels are literal numbers rather than the tag constants, so editing a constant
		// above does not change this mapping.
		switch (LWord)
		{
		case 1: return new MPSC_BJ_TABLE_INFO();
		case 11: return new MPSC_BJ_BET_REQ();
		case 21: return new MPSC_BJ_FIRST_CARD_INFO();
		case 22: return new MPSC_BJ_CARD_INFO();
		case 23: return new MPSC_BJ_DEALERCARD_INFO();
		case 24: return new MPSC_BJ_PLACERESULT_INFO();
		case 25: return new MPSC_BJ_RESULT_INFO();
		case 30: return new MPSC_BJ_INSURANCE_REQ();
		case 32: return new MPSC_BJ_INSURANCE_INFO();
		case 40: return new MPSC_BJ_COMMAND_REQ();
		case 50: return new MPSC_BJ_CARD_SHUFFLE();
		case 60: return new MPSC_BJ_POINT_TIME();
		case 61: return new MPSC_BJ_SOCIAL_INFO();
		case 62: return new MPSC_BJ_POINT_PAYMENT();
		}
	
		return null;
	}
}

public class MPSC_BJ_SOCIAL_INFO : HS_PK_HEADER
{
	public int nSocialIndex;
	public long n64TablePoint;
	public MS_SOCIALBOARD2[] rSocialBoard = new MS_SOCIALBOARD2[6];

	/// <summary>
	/// Reads a 4-byte int and an 8-byte long, then six MS_SOCIALBOARD2 records, and each record's
	/// ReadContents returns the offset for the next. Starting at 0, the first board begins at
	/// offset 12.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		nSocialIndex = BitConverter.ToInt32(buff, index);
		index += 4;

		n64TablePoint = BitConverter.ToInt64(buff, index);
		index += 8;

		for (int i = 0; i < 6; i++)
		{
			// A fresh record is created for each slot on every read, so no data from an earlier
			// read of this object carries over.
			rSocialBoard[i] = new MS_SOCIALBOARD2();
			index = rSocialBoard[i].ReadContents(buff, index);
		}

		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{

	}
}

public class MPSC_BJ_POINT_TIME : HS_PK_HEADER
{
	public int nSocialIndex;
	public ushort wTime;

	/// <summary>
	/// Fixed 6-byte payload made of a 4-byte int and a 2-byte ushort; starting at index 0 it
	/// returns 6.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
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

public class MPSC_BJ_POINT_PAYMENT : HS_PK_HEADER
{
	public int nSocialIndex;
	public MS_SOCIAL_RESULTBOARD[] rSResultBoard = new MS_SOCIAL_RESULTBOARD[6];

	/// <summary>
	/// A 4-byte int followed by six MS_SOCIAL_RESULTBOARD records, which are read in slot order and
	/// chained through the returned offset.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		nSocialIndex = BitConverter.ToInt32(buff, index);
		index += 4;

		for (int i = 0; i < 6; i++)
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

public class MPSC_BJ_TABLE_INFO : HS_PK_HEADER
{
	public uint dwTableNo;
	public int nSocialIndex;
	public sbyte cSeatIdx;
	public long n64DBAccount;
	public byte bBlindStep;
	public long[] n64BetChip = new long[5];
	public long n64MinBet;
	public long n64MaxBet;
	public ushort wSocialLimitTime;
	public uint dwShareReward;
	public long n64TablePoint;
	public ushort wTimeForSocial;
	public uint dwHandState;
	public MS_BJ_GAME bjGame;
	public MS_BJ_SEAT_DATA[] rSeatData = new MS_BJ_SEAT_DATA[6];

	/// <summary>
	/// The fixed prefix is 4+4+1+8+1+40+8+8+2+4+8+2+4 = 94 bytes, so the six seat records start at
	/// index + 94.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		dwTableNo = BitConverter.ToUInt32(buff, index);
		index += 4;

		nSocialIndex = BitConverter.ToInt32(buff, index);
		index += 4;
						
		// A single byte is reinterpreted as signed, so 0xFF reads as -1.
		cSeatIdx = (sbyte)buff[index++];

		n64DBAccount = BitConverter.ToInt64(buff, index);
		index += 8;

		bBlindStep = buff[index++];
		
		// Five consecutive 8-byte values make up 40 bytes of the prefix.
		for (int i = 0; i < n64BetChip.Length; i++)
		{
			n64BetChip[i] = BitConverter.ToInt64(buff, index);
			index += 8;
		}
		
		n64MinBet = BitConverter.ToInt64(buff, index);
		index += 8;

		n64MaxBet = BitConverter.ToInt64(buff, index);
		index += 8;

		wSocialLimitTime = BitConverter.ToUInt16(buff, index);
		index += 2;

		dwShareReward = BitConverter.ToUInt32(buff, index);
		index += 4;

        n64TablePoint = BitConverter.ToInt64(buff, index);
		index += 8;

		wTimeForSocial = BitConverter.ToUInt16(buff, index);
		index += 2;

		dwHandState = BitConverter.ToUInt32(buff, index);
		index += 4;

		for (int i = 0; i < rSeatData.Length; i++)
		{
			rSeatData[i] = new MS_BJ_SEAT_DATA();
			index = rSeatData[i].ReadContents(buff, index);
		}

		// The mask tests bits 1 to 3. A state of 0x04 or 0x0A reads the game block, while 0x01 or
		// 0x10 skips it and leaves bjGame unset (null on a new instance).
		if ((dwHandState & 0x0E) > 0)
		{
            bjGame = new MS_BJ_GAME();
			bjGame.ReadContents(buff, index);
		}

		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{

	}
}

public class MPSC_BJ_BET_REQ : HS_PK_HEADER
{
	/// <summary>
	/// Three 8-byte values read in array order.
	/// </summary>
	public long[] n64ReBet = new long[3];
	public uint dwButton;

	public override int ReadContent(byte[] buff, int index)
	{
		for (int i = 0; i < n64ReBet.Length; i++)
		{
			n64ReBet[i] = BitConverter.ToInt64(buff, index);
			index += 8;
		}

		dwButton = BitConverter.ToUInt32(buff, index);
		index += 8;
		
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{

	}
}

public class MPCS_BJ_BET_RES : HS_PK_HEADER
{
	public byte bMoneyType;
	public sbyte cAreaIdx;
	public ushort wBetAmount;

	/// <summary>
	/// Fixed 4-byte layout of byte, signed byte and 2-byte ushort, matching the order WriteContent
	/// produces.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{		
		bMoneyType = buff[index];
		index++;
		
		cAreaIdx = (sbyte)buff[index];
		index++;
		
		wBetAmount = BitConverter.ToUInt16(buff, index);
		index += 2;
		
		return index;
	}

	/// <summary>
	/// Appends one byte per field and two bytes for the amount. cAreaIdx is cast back to a byte, so
	/// -1 goes out as 0xFF. GetBytes uses host byte order, the same order BitConverter reads with.
	/// </summary>
	public override void WriteContent(ArrayList buffer)
	{
		buffer.Add(bMoneyType);
		buffer.Add((byte)cAreaIdx);
		buffer.AddRange(BitConverter.GetBytes(wBetAmount));
	}
}

public class MPSC_BJ_FIRST_CARD_INFO : HS_PK_HEADER
{
	public byte bDealerCard;
	public byte[] bUsingPlace = new byte[3];
	public byte[][] bCard = new byte[3][];
	public byte[] bCardSum = new byte[3];

	/// <summary>
	/// Wire order differs from declaration order. From index 0, the place flags are at bytes 0–2
	/// and the dealer card at 3. The card pairs follow row by row at 4–5, 6–7 and 8–9, and the sums
	/// sit at 10–12, for 13 bytes in total.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		for (int i = 0; i < bUsingPlace.Length; i++)
		{
			bUsingPlace[i] = buff[index];
			index++;
		}

		bDealerCard = buff[index];
		index++;

		for (int if1 = 0; if1 < bCard.Length; if1++)
		{
			// Each of the three rows is reallocated as a two-card array on every read.
			bCard[if1] = new byte[2];
			for (int if2 = 0; if2 < 2; if2++)
			{
				bCard[if1][if2] = buff[index];
				index++;
			}
		}

		for (int i = 0; i < bCardSum.Length; i++)
		{
			bCardSum[i] = buff[index];
			index++;
		}

		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{

	}
}

public class MPSC_BJ_CARD_INFO : HS_PK_HEADER
{
	public sbyte cAreaIdx;
	public sbyte cPlaceIdx;
	public byte bDealMode;
	public byte bCard;
	public byte bSum;
	public byte bJackpotType;

	/// <summary>
	/// Six single-byte fields, so the offset advances by exactly 6.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		cAreaIdx = (sbyte)buff[index];
		index++;

		cPlaceIdx = (sbyte)buff[index];
		index++;

		bDealMode = buff[index];
		index++;

		bCard = buff[index];
		index++;

		bSum = buff[index];
		index++;

		bJackpotType = buff[index];
		index++;

		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{

	}
}

public class MPSC_BJ_DEALERCARD_INFO : HS_PK_HEADER
{
	public byte bCardCount;
	public byte[] bDealerCard = new byte[11];

	/// <summary>
	/// bCardCount does not bound the loop. All 11 card slots are always read, so the payload is
	/// always 12 bytes.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		bCardCount = buff[index];
		index++;

		for (int if1 = 0; if1 < bDealerCard.Length; if1++)
		{
			bDealerCard[if1] = buff[index];
			index++;
		}

		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{

	}
}

public class MPSC_BJ_PLACERESULT_INFO : HS_PK_HEADER
{
	public sbyte cAreaIdx;
	public sbyte cPlaceIdx;
	public byte bResult;
	public byte bCardSum;
	public byte bDoubleBetYN;
	public long n64PayMoney;
	public long n64GainMoney;

	/// <summary>
	/// Five one-byte fields followed by two 8-byte values, 21 bytes in total.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		cAreaIdx = (sbyte)buff[index];
		index++;

		cPlaceIdx = (sbyte)buff[index];
		index++;

		bResult = buff[index];
		index++;

		bCardSum = buff[index];
		index++;

		bDoubleBetYN = buff[index];
		index++;

		n64PayMoney = BitConverter.ToInt64(buff, index);
		index += 8;

		n64GainMoney = BitConverter.ToInt64(buff, index);
		index += 8;

		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{

	}
}

public class MPSC_BJ_RESULT_INFO : HS_PK_HEADER
{
	public int nSocialIndex;
	public long n64PayTotal;

	/// <summary>
	/// A 4-byte int plus an 8-byte long, 12 bytes in total.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		nSocialIndex = BitConverter.ToInt32(buff, index);
		index += 4;

		n64PayTotal = BitConverter.ToInt64(buff, index);
		index += 8;

		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{

	}
}

public class MPSC_BJ_INSURANCE_REQ : HS_PK_HEADER
{
	public uint dwInsuranceType;
	public uint[] dwCommand = new uint[3];

	/// <summary>
	/// A 4-byte type followed by three 4-byte commands, 16 bytes in total.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		dwInsuranceType = BitConverter.ToUInt32(buff, index);
		index += 4;

		for (int i = 0; i < dwCommand.Length; i++)
		{
			dwCommand[i] = BitConverter.ToUInt32(buff, index);
			index += 4;
		}

		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{

	}
}

public class MPCS_BJ_INSURANCE_RES : HS_PK_HEADER
{
	public sbyte cAreaIdx;
	public uint dwCommand;

	/// <summary>
	/// Five bytes: a signed byte and a 4-byte uint, the same order WriteContent appends.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		cAreaIdx = (sbyte)buff[index];
		index++;

		dwCommand = BitConverter.ToUInt32(buff, index);
		index = index + 4;

		return index;
	}

	/// <summary>
	/// Writes the area index as one raw byte and then the command's four bytes in host byte order.
	/// </summary>
	public override void WriteContent(ArrayList buffer)
	{
		buffer.Add((byte)cAreaIdx);
		buffer.AddRange(BitConverter.GetBytes(dwCommand));
	}
}

public class MPSC_BJ_INSURANCE_INFO : HS_PK_HEADER
{
	public uint[] dwCommand = new uint[3];
	public long[] n64GainMoney = new long[3];
	public byte bDealerHiddenCard;

	/// <summary>
	/// The hidden-card byte comes first on the wire even though it is declared last. Three uints
	/// and three longs follow, for 1 + 12 + 24 = 37 bytes.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		bDealerHiddenCard = buff[index];
		index++;

		for (int i = 0; i < dwCommand.Length; i++)
		{
			dwCommand[i] = BitConverter.ToUInt32(buff, index);
			index = index + 4;
		}

		for (int i = 0; i < n64GainMoney.Length; i++)
		{
			n64GainMoney[i] = BitConverter.ToInt64(buff, index);
			index = index + 8;
		}

		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{

	}
}

public class MPSC_BJ_COMMAND_REQ : HS_PK_HEADER
{
	public sbyte cAreaIdx;
	public sbyte cPlaceIdx;
	public uint dwCommand;

	/// <summary>
	/// Six bytes: two signed single bytes and a 4-byte command. This is the same layout
	/// MPCS_BJ_COMMAND_RES writes.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		cAreaIdx = (sbyte)buff[index];
		index++;

		cPlaceIdx = (sbyte)buff[index];
		index++;

		dwCommand = BitConverter.ToUInt32(buff, index);
		index += 4;

		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
		
	}
}

public class MPCS_BJ_COMMAND_RES : HS_PK_HEADER
{
	public sbyte cAreaIdx;
	public sbyte cPlaceIdx;
	public uint dwCommand;

	public override int ReadContent(byte[] buff, int index)
	{
		cAreaIdx = (sbyte)buff[index];
		index++;

		cPlaceIdx = (sbyte)buff[index];
		index++;

		dwCommand = BitConverter.ToUInt32(buff, index);
		index = index + 4;

		return index;
	}

	/// <summary>
	/// Emits the six bytes in the order ReadContent consumes them, so a reply can be read back with
	/// the same layout.
	/// </summary>
	public override void WriteContent(ArrayList buffer)
	{
		buffer.Add((byte)cAreaIdx);
		buffer.Add((byte)cPlaceIdx);
		buffer.AddRange(BitConverter.GetBytes(dwCommand));
	}
}

public class MPCS_BJ_DEAL_REQ : HS_PK_HEADER
{
	/// <summary>
	/// This message has no payload, so the offset is returned unchanged.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{

	}
}

public class MPSC_BJ_CARD_SHUFFLE : HS_PK_HEADER
{
	/// <summary>
	/// Tag 50 maps here. There are no payload bytes, so reading leaves the offset where it was.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{

	}
}
