/*
 * Defines the lobby's request and response packets on top of HS_PK_HEADER. Request classes append
 * their fields to an ArrayList in WriteContent. Response classes parse a byte array in
 * ReadContent: they read each field at a cursor, move it by the field's width, and return the
 * position just past the last byte, so the caller can carry on from there. Nested records such as
 * MS_BlindInfo and the tournament types parse themselves through ReadContents and return the
 * cursor the same way. Numbers use BitConverter in host byte order, and text is read from
 * fixed-width fields, so the cursor always skips the full width whatever the text length.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

// 로비 - 서버 접속 요청
public class LMCS_M_USERACCOUNT_INFO_REQ : HS_PK_HEADER
{
	public uint		dwReqIndex;

	public LMCS_M_USERACCOUNT_INFO_REQ() : base()
	{
	}

	/// <summary>
	/// Write-only request: returns 0 rather than the index it was given.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		return 0;
	}

	public override void WriteContent(ArrayList buffer)
	{
		// The whole body is this single 4-byte value.
		buffer.AddRange(BitConverter.GetBytes(dwReqIndex));
	}
}

// 로비 - 서버 접속 응답
public class LMSC_M_USERACCOUNT_INFO_RES : HS_PK_HEADER
{
	public uint		dwReqIndex;
	public int		nResult;
	public long		n64TotalMoney;
	public long		n64AccountReal;
	public long		n64InplayMoney;
	public long		n64RemainAccount;
	public byte		bUserLevel;
	public long		n64FP;
	public LMSC_M_USERACCOUNT_INFO_RES() : base()
	{
	}

	/// <summary>
	/// Reads 49 bytes: two 4-byte ints, four 8-byte amounts, one level byte and one more 8-byte
	/// value. Starting at index 10 it returns 59; a buffer shorter than index + 49 makes
	/// BitConverter throw instead of yielding partial data.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		dwReqIndex = BitConverter.ToUInt32(buff, index);
		index += 4;

		nResult = BitConverter.ToInt32(buff, index);
		index += 4;

		n64TotalMoney = BitConverter.ToInt64(buff, index);
		index += 8;

		n64AccountReal = BitConverter.ToInt64(buff, index);
		index += 8;

		n64InplayMoney = BitConverter.ToInt64(buff, index);
		index += 8;

		n64RemainAccount = BitConverter.ToInt64(buff, index);
		index += 8;

		// The single level byte puts the next 8-byte read at offset 41 from the start, which is
		// unaligned; BitConverter accepts any start offset.
		bUserLevel = buff[index];
		index += 1;

		n64FP = BitConverter.ToInt64(buff, index);
		index += 8;
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}

// 로비 - 게임서버 IP + port 정보 요청
public class LMCS_M_GAMESERVER_INFO_REQ : HS_PK_HEADER
{
	public uint		dwReqIndex;
	public byte		bGameType;
	public int		nBlindOptionNo;
	public int		nGameServerVersion;
	public byte		bSuitedChannel;
	public LMCS_M_GAMESERVER_INFO_REQ() : base()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		return 0;
	}

	/// <summary>
	/// The body is 14 bytes, 4 + 1 + 4 + 4 + 1, in exactly this order.
	/// </summary>
	public override void WriteContent(ArrayList buffer)
	{
		buffer.AddRange(BitConverter.GetBytes(dwReqIndex));
		buffer.Add(bGameType);
		buffer.AddRange(BitConverter.GetBytes(nBlindOptionNo));
		buffer.AddRange(BitConverter.GetBytes(nGameServerVersion));
		buffer.Add(bSuitedChannel);
	}
}

// 로비 - 게임서버 IP + port 정보 응답
public class LMSC_M_GAMESERVER_INFO_RES : HS_PK_HEADER
{
	public uint		dwReqIndex;
	public int		nResult;
	public byte		bGameServerNo;
	public uint		dwServerIP;
	public ushort	wGameServerPort;
	public string	szServerIPV6 = string.Empty;
	public LMSC_M_GAMESERVER_INFO_RES() : base()
	{
	}

	/// <summary>
	/// Reads 47 bytes (4+4+1+4+2+32) and logs every field and the final cursor as it goes.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		Debug.Log("LMSC_M_GAMESERVER_INFO_RES::ReadContent(byte[], int) : buff.len = " + buff.Length + " index = " + index);

		dwReqIndex = BitConverter.ToUInt32(buff, index);
		index += 4;

		Debug.Log("LMSC_M_GAMESERVER_INFO_RES::ReadContent(byte[], int) : dwReqIndex = " + dwReqIndex);

		nResult = BitConverter.ToInt32(buff, index);
		index += 4;

		Debug.Log("LMSC_M_GAMESERVER_INFO_RES::ReadContent(byte[], int) : nResult = " + nResult);

		bGameServerNo = buff[index];
		index += 1;

		Debug.Log("LMSC_M_GAMESERVER_INFO_RES::ReadContent(byte[], int) : bGameServerNo = " + bGameServerNo);

		// The address arrives as one 4-byte unsigned value in host byte order; turning it into a
		// usable address is left to the caller.
		dwServerIP = BitConverter.ToUInt32(buff, index);
		index += 4;

		Debug.Log("LMSC_M_GAMESERVER_INFO_RES::ReadContent(byte[], int) : dwServerIP = " + dwServerIP);

		wGameServerPort = BitConverter.ToUInt16(buff, index);
		index += 2;

		Debug.Log("LMSC_M_GAMESERVER_INFO_RES::ReadContent(byte[], int) : wGameServerPort = " + wGameServerPort);

		// The IPv6 text comes from a fixed 32-byte field, and the cursor moves past all 32 bytes
		// after the read, however short the text is.
		szServerIPV6 = ReadASCIIArray(buff, index, 32);
		Debug.Log("LMSC_M_GAMESERVER_INFO_RES::ReadContent(byte[], int) : szServerIPV6 = " + szServerIPV6);
		index += 32;

		Debug.Log("LMSC_M_GAMESERVER_INFO_RES::ReadContent(byte[], int) : index = " + index);

		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}

// 로비 - 블라인드/입장제한 정보 요청
public class LMCS_M_BLINDLIST_GET_REQ : HS_PK_HEADER
{
	public byte		bGameType;
	public uint		dwReqIndex;

	public LMCS_M_BLINDLIST_GET_REQ() : base()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		return 0;
	}

	/// <summary>
	/// The wire order is dwReqIndex then bGameType, the reverse of the field declarations, for 5
	/// bytes in all.
	/// </summary>
	public override void WriteContent(ArrayList buffer)
	{
		buffer.AddRange(BitConverter.GetBytes(dwReqIndex));
		buffer.Add(bGameType);
	}
}

// 로비 - 블라인드/입장제한 정보 응답
public class LMSC_M_BLINDLIST_GET_RES : HS_PK_HEADER
{
	public uint	dwReqIndex;
	public int	nResult;
	public MS_BlindInfo[]	rBlindInfo;

	public ushort	wGameLevel;
	public long		n64GameLevelPoint;
	public long		n64StartPoint;
	public long		n64EndPoint;

	public LMSC_M_BLINDLIST_GET_RES() : base()
	{
	}

	/// <summary>
	/// The blind list has no count on the wire. Exactly 6 MS_BlindInfo records are read back to
	/// back, each starting where the previous ReadContents left the cursor. They are followed by 26
	/// bytes of level data (2+8+8+8).
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		dwReqIndex = BitConverter.ToUInt32(buff, index);
		index += 4;

		nResult = BitConverter.ToInt32(buff, index);
		index += 4;

		// 블라인드 정보
		rBlindInfo = new MS_BlindInfo[6];
		for (int i = 0; i < rBlindInfo.Length; i++)
		{
			rBlindInfo[i] = new MS_BlindInfo();
			index = rBlindInfo[i].ReadContents(buff, index);
		}

		wGameLevel = BitConverter.ToUInt16(buff, index);
		index += 2;

		n64GameLevelPoint = BitConverter.ToInt64(buff, index);
		index += 8;

		n64StartPoint = BitConverter.ToInt64(buff, index);
		index += 8;

		n64EndPoint = BitConverter.ToInt64(buff, index);
		index += 8;

		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}

public class LMSC_SYS_ERROR : HS_PK_HEADER
{
	public enum Code
	{
		eSE_DISCONNECT = 0,
		/// <summary>
		/// eSE_DISPLAY takes the implicit value 1.
		/// </summary>
		eSE_DISPLAY,
	}

	public byte		bType;
	public uint		dwCode;
	
	public LMSC_SYS_ERROR() : base()
	{
	}

	/// <summary>
	/// Reads 9 bytes: a type byte, a 4-byte code and two 2-byte words. The last two overwrite this
	/// object's own HWord and LWord, so after parsing they hold the words carried in the body.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		bType = buff[index];
		index += 1;

		dwCode = BitConverter.ToUInt32(buff, index);
		index += 4;
		
		HWord = BitConverter.ToUInt16(buff, index);
		index += 2;

		LWord = BitConverter.ToUInt16(buff, index);
		index += 2;

		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}

public class LMCS_COUPONE_CHECK_REQ : HS_PK_HEADER
{
	public int nUserNo;
	public string szCouponNo;

	public LMCS_COUPONE_CHECK_REQ() : base()
	{
	}

	/// <summary>
	/// Reads a 4-byte user number and then 33 UTF-16 units, moving the cursor 4 + 66 = 70 bytes.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		nUserNo = BitConverter.ToInt32(buff, index);
		index += 4;

		szCouponNo = ReadUTF16Array(buff, index, 33);
		index += 33 * 2;

		return index;
	}

	/// <summary>
	/// Writes the user number and then passes the coupon to WriteASCIIArray with a width of 33.
	/// </summary>
	public override void WriteContent(ArrayList buffer)
	{
		buffer.AddRange(BitConverter.GetBytes(nUserNo));

		WriteASCIIArray(buffer, szCouponNo, 33);
	}
}

public class LMSC_COUPONE_CHECK_RES : HS_PK_HEADER
{
	/// <summary>
	/// Result values for the check response. eR_ETC_ERROR is 11 here but 1 in LMSC_COUPONE_USE_RES,
	/// so one enum cannot stand in for the other.
	/// </summary>
	public enum ResultCode
	{
		eR_SUCCESS			= 0,
		eR_ETC_ERROR		= 11,
		
	}

	public int nResult;
	public byte bSerialCheck;

	public LMSC_COUPONE_CHECK_RES() : base()
	{
	}

	/// <summary>
	/// 5 bytes: a 4-byte result, then one serial-check byte.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		nResult = BitConverter.ToInt32(buff, index);
		index += 4;

		bSerialCheck = buff[index];
		index += 1;

		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}

public class LMCS_COUPONE_USE_REQ : HS_PK_HEADER
{
	public int nUserNo;
	public string szCouponNo;
	public string szSerialNo;

	public LMCS_COUPONE_USE_REQ() : base()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		// Nothing is parsed, and the given index comes back unchanged, unlike the request types
		// above, which return 0.
		return index;
	}

	/// <summary>
	/// The body is the 4-byte user number followed by the coupon and then the serial, each passed
	/// to WriteASCIIArray with a width of 33.
	/// </summary>
	public override void WriteContent(ArrayList buffer)
	{
		buffer.AddRange(BitConverter.GetBytes(nUserNo));

		WriteASCIIArray(buffer, szCouponNo, 33);
		WriteASCIIArray(buffer, szSerialNo, 33);
	}
}

public class LMSC_COUPONE_USE_RES : HS_PK_HEADER
{
	public enum ResultCode
	{
		eR_SUCCESS			= 0,
		eR_ETC_ERROR		= 1,
		
	}

	public int nResult;
	public long n64Chips;

	public LMSC_COUPONE_USE_RES() : base()
	{
	}

	/// <summary>
	/// 12 bytes: a 4-byte result and an 8-byte chip amount.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		nResult = BitConverter.ToInt32(buff, index);
		index += 4;

		n64Chips = BitConverter.ToInt64(buff, index);
		index += 8;

		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}

public class LMCS_ATTENDANCE_INFO_REQ : HS_PK_HEADER
{
	public int nBuddyCount;

		
	public LMCS_ATTENDANCE_INFO_REQ() : base()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
		// The whole body is the 4-byte buddy count.
		buffer.AddRange(BitConverter.GetBytes(nBuddyCount));
	}
}

public class LMSC_ATTENDANCE_INFO_RES : HS_PK_HEADER
{

	public byte bResult;
	public int nAttCount;
	public int nFriend;
	public long n64Reward;
	public long n64FriendReward;
	public long n64TotalReward;

	public LMSC_ATTENDANCE_INFO_RES() : base()
	{
	}

	/// <summary>
	/// 33 bytes: one result byte, two 4-byte counts and three 8-byte rewards, in declared order.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		bResult = buff[index];
		index += 1;

		nAttCount = BitConverter.ToInt32(buff, index);
		index += 4;

		nFriend = BitConverter.ToInt32(buff, index);
		index += 4;

		n64Reward = BitConverter.ToInt64(buff, index);
		index += 8;

		n64FriendReward = BitConverter.ToInt64(buff, index);
		index += 8;

		n64TotalReward = BitConverter.ToInt64(buff, index);
		index += 8;

		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}

public class LMCS_ATTENDANCE_REWARD_REQ : HS_PK_HEADER
{
	public int nBuddyCount;

		
	public LMCS_ATTENDANCE_REWARD_REQ() : base()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
		buffer.AddRange(BitConverter.GetBytes(nBuddyCount));
	}
}

public class LMSC_ATTENDANCE_REWARD_RES : HS_PK_HEADER
{

	public byte bResult;
	public int nAccSeqNo;
	public long n64AccReal;
	public int nAttCount;
	public int nFriend;
	public byte bWheelSpin;
	public int nReward;

	public LMSC_ATTENDANCE_REWARD_RES() : base()
	{
	}

	/// <summary>
	/// 26 bytes (1+4+8+4+4+1+4). The one-byte bWheelSpin sits between the friend count and nReward,
	/// so nReward's offset depends on it.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{

		bResult = buff[index];
		index += 1;

		nAccSeqNo = BitConverter.ToInt32(buff, index);
		index += 4;

		n64AccReal = BitConverter.ToInt64(buff, index);
		index += 8;

		nAttCount = BitConverter.ToInt32(buff, index);
		index += 4;

		nFriend = BitConverter.ToInt32(buff, index);
		index += 4;

		bWheelSpin = buff[index];
		index += 1;

		nReward = BitConverter.ToInt32(buff, index);
		index += 4;

		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}

public class LMCS_ADEVENT_CHECK_REQ : HS_PK_HEADER
{
	public LMCS_ADEVENT_CHECK_REQ() : base()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		return index;
	}

	/// <summary>
	/// Empty body: only the header identifies this request.
	/// </summary>
	public override void WriteContent(ArrayList buffer)
	{
	}
}

public class LMSC_ADEVENT_CHECK_RES : HS_PK_HEADER
{
	public int nResult;
	public int nEventSeq;

	public LMSC_ADEVENT_CHECK_RES() : base()
	{
	}


	public override int ReadContent(byte[] buff, int index)
	{
		nResult = BitConverter.ToInt32(buff, index);
		index += 4;

		nEventSeq = BitConverter.ToInt32(buff, index);
		index += 4;

		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}

public class LMCS_ADEVENT_GET_REQ : HS_PK_HEADER
{
	public int nEventSeq;

	public LMCS_ADEVENT_GET_REQ() : base()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
		buffer.AddRange(BitConverter.GetBytes(nEventSeq));
	}
}

public class LMSC_ADEVENT_GET_RES : HS_PK_HEADER
{
	public int nResult;
	public int nEventStart;
	public int nEventEnd;
	public int nRadomCheck;
	public int nRandomCount;
	public int nCareCheck;
	public int nCareCount;
	public int nLimitSecond;

	public int n1stEventCnt;
	public int n1stFromChip;
	public int n1stToChip;

	public int n2stEventCnt;
	public int n2stChip;

	public LMSC_ADEVENT_GET_RES() : base()
	{
	}


	/// <summary>
	/// Reads thirteen 4-byte ints in declared order, 52 bytes in all; starting at index 0 it
	/// returns 52.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		nResult = BitConverter.ToInt32(buff, index);
		index += 4;

		nEventStart = BitConverter.ToInt32(buff, index);
		index += 4;

		nEventEnd = BitConverter.ToInt32(buff, index);
		index += 4;

		nRadomCheck = BitConverter.ToInt32(buff, index);
		index += 4;

		nRandomCount = BitConverter.ToInt32(buff, index);
		index += 4;

		nCareCheck = BitConverter.ToInt32(buff, index);
		index += 4;

		nCareCount = BitConverter.ToInt32(buff, index);
		index += 4;

		nLimitSecond = BitConverter.ToInt32(buff, index);
		index += 4;

		n1stEventCnt = BitConverter.ToInt32(buff, index);
		index += 4;

		n1stFromChip = BitConverter.ToInt32(buff, index);
		index += 4;

		n1stToChip = BitConverter.ToInt32(buff, index);
		index += 4;

		n2stEventCnt = BitConverter.ToInt32(buff, index);
		index += 4;

		n2stChip = BitConverter.ToInt32(buff, index);
		index += 4;

		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}

public class LMCS_ADEVENT_SET_REQ : HS_PK_HEADER
{
	public int nEventSeq;
	public byte bADType;

	public LMCS_ADEVENT_SET_REQ() : base()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		return index;
	}

	/// <summary>
	/// 5 bytes: the 4-byte event number, then the one-byte AD type.
	/// </summary>
	public override void WriteContent(ArrayList buffer)
	{
		buffer.AddRange(BitConverter.GetBytes(nEventSeq));
		buffer.Add(bADType);
	}
}

public class LMSC_ADEVENT_SET_RES : HS_PK_HEADER
{
	public int nResult;

	public LMSC_ADEVENT_SET_RES() : base()
	{
	}


	public override int ReadContent(byte[] buff, int index)
	{
		nResult = BitConverter.ToInt32(buff, index);
		index += 4;

		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}

public class LMCS_LOGIN_POPUP_CHK_REQ : HS_PK_HEADER
{
	public int nBuddyCount;
	public int nEventSeq;

	public int nEventSeq2;

	public LMCS_LOGIN_POPUP_CHK_REQ() : base()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		return index;
	}

	/// <summary>
	/// 12 bytes: three ints in the order buddy count, event, second event.
	/// </summary>
	public override void WriteContent(ArrayList buffer)
	{
		buffer.AddRange(BitConverter.GetBytes(nBuddyCount));
		buffer.AddRange(BitConverter.GetBytes(nEventSeq));

		buffer.AddRange(BitConverter.GetBytes(nEventSeq2));
	}
}

public class LMSC_LOGIN_POPUP_CHK_RES : HS_PK_HEADER
{
	public byte		bResult;
	public byte		bRewardChek;
	public int		nUsnEventChek;
	public byte		bShareCheck;
	public int		nItemCnt;
	public int		nItemQty;
	/* payment info */
	public byte		bPaymentChek;
	public int		nTImeChek;
	public string	szOderId;
	/* launching info */
	public byte		bLaunchingCheck;
	/* slot machin */
	public byte		bEqSlotCheck;
	public byte		bPayCnt;
	public byte		bMaxCnt;
	/* chip order*/
	public string	szChipOderId;
	public byte		bChipOderStatus;

	public long		n64Chip1;
	public long		n64Chip2;
	public long		n64Chip3;

	public float	fSpecialPrice;

	public int		nItemNo;
	public int		nEventSeq;
	public int		nOrderCnt;
	public string	szPreOrderKey;
	public long		n64OrderSeq;

	public byte		bLoginBoxCheck;
	public long		n64LoginBoxChip1;
	public long		n64LoginBoxChip2;
	public long		n64LoginBoxChip3;
	public string	szLoginBoxText;

	public byte		bPaymentBoxCheck;
	public string	szPaymentOrderId;
	public byte		bPaymentOrderState;
	public long		n64PaymentBoxChip1;
	public long		n64PaymentBoxChip2;
	public long		n64PaymentBoxChip3;
	public float	fPaymentBoxPrice;
	public int		nPaymentBoxItemNo;

	public byte		bDailyCheck;
	public string	szDailyOderId;
	public byte		bDailyOderStatus;
	public byte		bDailyChipNo;
	public long		n64DailyChip;
	public int		nDailyItemNo;

    public ushort wCount;
    public ushort[] orderData;
    
	public LMSC_LOGIN_POPUP_CHK_RES() : base()
	{
	}
    
	/// <summary>
	/// The fixed part is 537 bytes, followed by wCount 2-byte entries, so with wCount 3 the cursor
	/// ends 543 bytes past the start. Text fields are read at widths 64, 64, 32, 100, 64 and 64,
	/// and the cursor always skips the full width.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		bResult = buff[index];		index += 1;
		bRewardChek = buff[index];	index += 1;
		nUsnEventChek = BitConverter.ToInt32(buff, index);	index += 4;
		bShareCheck = buff[index];	index += 1;
		nItemCnt = BitConverter.ToInt32(buff, index);	index += 4;
		nItemQty = BitConverter.ToInt32(buff, index);	index += 4;
		bPaymentChek = buff[index]; index += 1;
		nTImeChek = BitConverter.ToInt32(buff, index);	index += 4;
		szOderId = ReadUTF8Array(buff, index, 64);	index += 64;
		/* lanunching */
		bLaunchingCheck = buff[index];	index += 1;
		/* slot mechine */
		bEqSlotCheck = buff[index];	index += 1;
		bPayCnt = buff[index];	index += 1;
		bMaxCnt = buff[index];	index += 1;
		/* chip event */
		szChipOderId = ReadUTF8Array(buff, index, 64); index += 64;
		bChipOderStatus = buff[index]; index += 1;

		n64Chip1 = BitConverter.ToInt64(buff, index); index += 8;
		n64Chip2 = BitConverter.ToInt64(buff, index); index += 8;
		n64Chip3 = BitConverter.ToInt64(buff, index); index += 8;
		// A 4-byte float in host byte order.
		fSpecialPrice = BitConverter.ToSingle(buff, index); index += 4;
        /* Shop */
		nItemNo = BitConverter.ToInt32(buff, index); index += 4;
		/* Tournament */
		nEventSeq = BitConverter.ToInt32(buff, index); index += 4;
		nOrderCnt = BitConverter.ToInt32(buff, index); index += 4;
		szPreOrderKey = ReadUTF8Array(buff, index, 32); index += 32;
		n64OrderSeq = BitConverter.ToInt64(buff, index); index += 8;

		/* Login Event Dialog */
		bLoginBoxCheck = buff[index];		index += 1;
		n64LoginBoxChip1 = BitConverter.ToInt64(buff, index); index += 8;
		n64LoginBoxChip2 = BitConverter.ToInt64(buff, index); index += 8;
		n64LoginBoxChip3 = BitConverter.ToInt64(buff, index); index += 8;
		szLoginBoxText = ReadUTF8Array(buff, index, 100);		index += 100;

		/* Payment BoxDialog */
		bPaymentBoxCheck = buff[index];		index += 1;
		szPaymentOrderId = ReadUTF8Array(buff, index, 64);	index += 64;
		bPaymentOrderState = buff[index];	index += 1;

		n64PaymentBoxChip1 = BitConverter.ToInt64(buff, index); index += 8;
		n64PaymentBoxChip2 = BitConverter.ToInt64(buff, index); index += 8;
		n64PaymentBoxChip3 = BitConverter.ToInt64(buff, index); index += 8;
		fPaymentBoxPrice = BitConverter.ToSingle(buff, index); index += 4;
		nPaymentBoxItemNo = BitConverter.ToInt32(buff, index); index += 4;

		/* Daily Bonus */
		bDailyCheck = N_BitConverter.ToInt8(buff, index);		index += 1;
		// The daily block starts at offset 456 and is read with N_BitConverter instead of
		// BitConverter; its order id spans the 64 bytes from offset 457.
		szDailyOderId = N_BitConverter.ReadUTF8Array(buff, index, 64, false); index += 64;
		bDailyOderStatus = buff[index];		index += 1;
		bDailyChipNo = N_BitConverter.ToInt8(buff, index);		index += 1;
		n64DailyChip = N_BitConverter.ToInt64(buff, index);		index += 8;
		nDailyItemNo = N_BitConverter.ToInt32(buff, index);		index += 4;

		// wCount sizes orderData. A count of 0 gives an empty array and skips the loop; otherwise
		// the buffer must hold 2 * wCount more bytes, or the loop throws partway.
		wCount = N_BitConverter.ToUInt16(buff, index);		index += 2;
        
        Debug.LogWarning("wCount " + wCount);
        orderData = new ushort[wCount];
        for (int a = 0; a < orderData.Length; ++a)
        {
            // Entries are read with BitConverter, 2 bytes each, and each one is logged as a
            // warning.
            orderData[a] = BitConverter.ToUInt16(buff, index);
            index += 2;
            Debug.LogWarning("orderData[" + a + "] " + orderData[a]);
        }
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}

public class LMSC_TOURNAMENT_LIST_RES : HS_PK_HEADER
{
	public ushort wTourCount;
	public List<MS_TOUR_INFO>   tour_info_arr = new List<MS_TOUR_INFO>();
	public LMSC_TOURNAMENT_LIST_RES()
		: base()
	{
	}
	public override int ReadContent(byte[] buff, int index)
	{
		// Count-prefixed list: a 2-byte count, then that many MS_TOUR_INFO records, each parsed
		// from where the previous one left the cursor.
		wTourCount = BitConverter.ToUInt16(buff, index);	index += 2;
		for (int i = 0; i < wTourCount; i++)
		{
			MS_TOUR_INFO tourInfo = new MS_TOUR_INFO();
			index = tourInfo.ReadContents(buff, index);
			// The list is created with the object and is not cleared here, so a second ReadContent
			// on the same instance appends after the earlier entries.
			tour_info_arr.Add(tourInfo);
		}
		return index;
	}
	public override void WriteContent(ArrayList buffer)
	{
	}
}

public class LMSC_TOURNAMENT_INFO: HS_PK_HEADER
{
	public MS_TOUR_INFO		tour_info;
	public LMSC_TOURNAMENT_INFO()
		: base()
	{
	}
	/// <summary>
	/// The body is exactly one MS_TOUR_INFO, with no count before it.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		tour_info	= new MS_TOUR_INFO();
		index		= tour_info.ReadContents(buff, index);
		return index;
	}
	public override void WriteContent(ArrayList buffer)
	{
	}
}

public class LMSC_TOURNAMENT_STATE: HS_PK_HEADER
{
	public MS_TOUR_STATE		tour_state;
    public int                  nTournamentNo;
	public LMSC_TOURNAMENT_STATE()
		: base()
	{
	}
	public override int ReadContent(byte[] buff, int index)
	{
		Debug.Log("LMSC_TOURNAMENT_STATE " + buff.Length);

        // The 4-byte tournament number follows the state record, so it is read at the cursor that
        // ReadContents returns.
        tour_state      = new MS_TOUR_STATE();
        index           = tour_state.ReadContents(buff, index);
		nTournamentNo	= BitConverter.ToInt32(buff, index); index += 4;
		return index;
	}
	public override void WriteContent(ArrayList buffer)
	{
	}
}

public class LMSC_TOURNAMENT_REPORT_RES : HS_PK_HEADER
{
	public int								tServerTime;
	public ushort							wTourCount;
	public MS_TOUR_REPORT[]					tour_report_arr;
	public LMSC_TOURNAMENT_REPORT_RES()
		: base()
	{
	}
	public override int ReadContent(byte[] buff, int index)
	{
		
						// A 4-byte server time, then a 2-byte count. The array is rebuilt at that
						// size on every call, so a count of 0 leaves an empty array and no records
						// are read.
						tServerTime	= BitConverter.ToInt32(buff, index);	index += 4;
		wTourCount						= BitConverter.ToUInt16(buff, index);	index += 2;
		tour_report_arr				= new MS_TOUR_REPORT[wTourCount];
		for (int i= 0; i < tour_report_arr.Length; i++)
		{
			tour_report_arr[i]		= new MS_TOUR_REPORT();
			index					= tour_report_arr[i].ReadContents(buff, index);
		}
		return index;
	}
	public override void WriteContent(ArrayList buffer)
	{
	}
}
