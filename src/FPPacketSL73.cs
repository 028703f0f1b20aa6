/*
 * Decodes the server messages for header word 0x1049 and encodes its one client request.
 * CreateHeader turns a high/low word pair into a new, empty message object. The caller then passes
 * the received bytes and a start offset to ReadContent. Each class reads its fields in a fixed
 * order with BitConverter, in the host's byte order, and returns the offset just past what it
 * consumed. Nested records such as seat data and bonus info are read by their own ReadContents,
 * and the offset they return is carried on. MPCS_SL73_SELECT_REQ works the other way and appends
 * its bytes to an ArrayList in WriteContent.
 */
using System;
using System.Collections;

public class FPPacketSL73 {

	public const int HPD_SL73 = 0x1049;

	public const int MPSC_SL73_TABLE_INFO_TAG = 1;
	public const int MPSC_SL73_START_GAME_TAG = 2;
	public const int MPCS_SL73_SELECT_REQ_TAG = 11;
	public const int MPSC_SL73_RESULT_INFO_TAG = 12;
	public const int MPSC_SL73_EXTRAGAME_RESULT_TAG = 13;	

	public const int MPCS_SL73_BONUS_INFO_REQ_TAG = 16;
	public const int MPSC_SL73_BONUS_INFO_TAG = 17;	
	public const int MPCS_SL73_BONUS_RESULT_REQ_TAG = 19;

	public const int MPSC_SL73_POINT_TIME_TAG = 21;
	public const int MPSC_SL73_SOCIAL_INFO_TAG = 31;
	public const int MPSC_SL73_POINT_PAYMENT_TAG = 32;

	/// <summary>
	/// Returns a new message for a known pair, or null when either word is unknown, so callers must
	/// check for null before reading. Only server-sent tags have cases here, so tags 11, 16 and 19
	/// fall to the default and also give null. Tag 17 yields an MPSC_SL73_BONUS_RESULT, whose
	/// payload is one bonus-info record.
	/// </summary>
	public static HS_PK_HEADER CreateHeader(int HWord, int LWord) {
		switch (HWord) {
		case HPD_SL73:
		{
			switch (LWord) {
			// M_TO_S
			case MPSC_SL73_TABLE_INFO_TAG					: return new MPSC_SL73_TABLE_INFO();
			case MPSC_SL73_START_GAME_TAG					: return new MPSC_SL73_START_GAME();
			case MPSC_SL73_RESULT_INFO_TAG					: return new MPSC_SL73_RESULT_INFO();
			case MPSC_SL73_EXTRAGAME_RESULT_TAG				: return new MPSC_SL73_EXTRAGAME_RESULT();
			case MPSC_SL73_BONUS_INFO_TAG					: return new MPSC_SL73_BONUS_RESULT();
			case MPSC_SL73_POINT_TIME_TAG					: return new MPSC_SL73_POINT_TIME();
			case MPSC_SL73_SOCIAL_INFO_TAG					: return new MPSC_SL73_SOCIAL_INFO();
			case MPSC_SL73_POINT_PAYMENT_TAG				: return new MPSC_SL73_POINT_PAYMENT();
			default 										: break;
			}	
		}	break;

		default : break;
		}

		return null;		
	}
}

public class MPSC_SL73_TABLE_INFO : HS_PK_HEADER {

	public uint dwTableNo;
	public int nSocialIndex;
	public Int64 n64DBAccount;
	public ushort wSocialLimitTime;
	public uint dwShareReward;
	public Int64 n64TablePoint;

	public Int64[] n64BetChip;
	public SL_SeatData[] rSeatData;

	/// <summary>
	/// The arrays are allocated once here so ReadContent can fill them in place, and their lengths
	/// fix how many entries are read.
	/// </summary>
	public MPSC_SL73_TABLE_INFO() {
		n64BetChip = new Int64[4];
		rSeatData = new SL_SeatData[12];
	}

	/// <summary>
	/// Reads 62 fixed bytes (4 + 4 + 8 + 4×8 + 2 + 4 + 8), then twelve seat records, each sized by
	/// what SL_SeatData.ReadContents returns. On the wire the four bet chips come right after the
	/// account, before wSocialLimitTime. A buffer that is too short makes BitConverter throw, and
	/// by then the earlier fields have already been overwritten.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {

		dwTableNo = BitConverter.ToUInt32(buff, index); index += 4;
		nSocialIndex = BitConverter.ToInt32(buff, index); index += 4;
		n64DBAccount = BitConverter.ToInt64(buff, index); index += 8;

		for(int i= 0 ; i < 4; i++)
		{
			n64BetChip[i] = BitConverter.ToInt64(buff, index); index += 8;
		}

		wSocialLimitTime = BitConverter.ToUInt16(buff, index); index += 2;
		dwShareReward = BitConverter.ToUInt32(buff, index); index += 4;
		n64TablePoint = BitConverter.ToInt64(buff, index); index += 8;

		for(int i= 0 ; i < 12; i++) {
			// A new seat object goes into each slot, so a reused message keeps no records from an
			// earlier read.
			rSeatData[i] = new SL_SeatData();
			index = rSeatData[i].ReadContents(buff, index);
		}
		return index;
	}

	public override void WriteContent(System.Collections.ArrayList buffer) {
		
	}
}

public class MPSC_SL73_START_GAME : HS_PK_HEADER {

	public sbyte cSeat;
	public Int64 n64RemainMoney;
	public uint dwBetMoney;
	public byte bReSpinCount;
	public byte bFreeSpinCnt;
	public byte bBonus;
	public byte[] bGaugeCnt;
	public uint dwTableActionID;

	public MPSC_SL73_START_GAME() {
		bGaugeCnt 	= new byte[4];
	}

	/// <summary>
	/// Consumes 24 bytes: seat, remaining money, bet, respin and free-spin counts, four gauge
	/// bytes, the bonus flag and the action id.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		// The cast reads the byte as signed, so 0xFF becomes -1.
		cSeat = (sbyte)buff[index++];
        n64RemainMoney = BitConverter.ToInt64(buff, index); index += 8;
		dwBetMoney = BitConverter.ToUInt32(buff, index); index += 4;
		bReSpinCount = buff[index++];
		bFreeSpinCnt = buff[index++];
		for (int i = 0; i < 4 ; i++) {
			bGaugeCnt[i] = buff[index++];
		}
		bBonus = buff[index++];
		dwTableActionID = BitConverter.ToUInt32(buff, index); index += 4;

        return index;
	}

	public override void WriteContent(System.Collections.ArrayList buffer) {
		
	}
}

/// <summary>
/// Client request: only WriteContent does any work, and ReadContent returns the offset unchanged.
/// </summary>
public class MPCS_SL73_SELECT_REQ : HS_PK_HEADER {

	public byte bActionType;
	public uint dwBetMoney;
	public uint dwTableActionID;
	
	public MPCS_SL73_SELECT_REQ() {
	}

	public override int ReadContent(byte[] buff, int index) {
		return index;
	}

	/// <summary>
	/// Appends 9 bytes: the action type, then the bet and the action id as 4 bytes each in host
	/// byte order. Add stores the byte as one element, while AddRange adds each byte of the arrays
	/// separately.
	/// </summary>
	public override void WriteContent(System.Collections.ArrayList buffer) {
		buffer.Add(bActionType);
		buffer.AddRange(BitConverter.GetBytes(dwBetMoney));
		buffer.AddRange(BitConverter.GetBytes(dwTableActionID));
	}
}

public class MPSC_SL73_RESULT_INFO : HS_PK_HEADER {

	public int nSocialIndex;
	public byte bSpinMode;
	public byte[,] bSymbols;
	public byte[] bPayLine_Result;
	public byte[,] bMarkedSymbols;
	public ushort[] wPowPerLine;
	public byte bBonus;
	public byte bReSpinCount;
	public byte bFreeSpin_Count;
	public byte bGaugeCnt;
	public Int64 n64GainMoney;
	public uint dwTableActionID;

	public MPSC_SL73_RESULT_INFO() {
		bSymbols 			= new byte[5,3];
		bPayLine_Result 	= new byte[20];
		bMarkedSymbols 		= new byte[5,3];
		wPowPerLine 		= new ushort[20];
	}
	/// <summary>
	/// Reads 111 bytes: 4 + 1, a 5×3 symbol grid (15), 20 pay-line bytes, a 5×3 marked grid (15),
	/// 20 two-byte multipliers (40), four single-byte counters, 8 for the gain and 4 for the action
	/// id.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		nSocialIndex = BitConverter.ToInt32(buff, index); index += 4;
		bSpinMode = buff[index++];
		
		// The second index varies fastest, so grid byte k goes to [k / 3, k % 3]; for example, k =
		// 3 lands in bSymbols[1,0].
		for (int i = 0; i < 5; i++) {
			for (int j = 0; j < 3; j++) {
				bSymbols[i,j] = buff[index++];
			}
		}

		for (int i = 0; i < 20; i++) {
			bPayLine_Result[i] = buff[index++];
		}

		for (int i = 0; i < 5; i++) {
			for (int j = 0; j < 3; j++) {
				bMarkedSymbols[i,j] = buff[index++];
			}
		}

		for (int i = 0; i < 20; i++) {
			wPowPerLine[i] = BitConverter.ToUInt16(buff, index); index += 2;
		}

		bBonus = buff[index++];
		bReSpinCount = buff[index++];
		bFreeSpin_Count = buff[index++];
		bGaugeCnt = buff[index++];
		n64GainMoney = BitConverter.ToInt64(buff, index); index += 8;

		dwTableActionID = BitConverter.ToUInt32(buff, index); index += 4;

		return index;
	}

	public override void WriteContent(System.Collections.ArrayList buffer) {
		
	}
}

public class MPSC_SL73_EXTRAGAME_RESULT : HS_PK_HEADER {

	public byte bType;
	public Int64 n64TotalEarnMoney;

	public MPSC_SL73_EXTRAGAME_RESULT() {
	}

	/// <summary>
	/// Consumes 9 bytes: the type byte, then the 8-byte total.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		bType = buff[index++];
		n64TotalEarnMoney = BitConverter.ToInt64(buff, index); index += 8;

		return index;
	}

	public override void WriteContent(System.Collections.ArrayList buffer) {

	}
}

public class MPSC_SL73_POINT_TIME : HS_PK_HEADER {

	public int nSocialIndex;
	public ushort wTime;

	public MPSC_SL73_POINT_TIME() {
	}

	public override int ReadContent(byte[] buff, int index) {
		nSocialIndex = BitConverter.ToInt32(buff, index); index += 4;
		wTime = BitConverter.ToUInt16(buff, index); index += 2;

		return index;
	}

	public override void WriteContent(System.Collections.ArrayList buffer) {

	}
}

public class MPSC_SL73_SOCIAL_INFO : HS_PK_HEADER {

	public int nSocialIndex;
	public Int64 n64TablePoint;
	public Int64[] n64UserPoint;

	public MPSC_SL73_SOCIAL_INFO() {
		n64UserPoint = new Int64[12];
	}

	/// <summary>
	/// Consumes 108 bytes: 4 + 8 + 12×8 user points.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {

		nSocialIndex = BitConverter.ToInt32(buff, index); index += 4;
		n64TablePoint = BitConverter.ToInt64(buff, index); index += 8;

		for (int i = 0; i < 12; i++) {
			n64UserPoint[i] = BitConverter.ToInt64(buff, index); index += 8;
		}
		return index;
	}

	public override void WriteContent(System.Collections.ArrayList buffer) {

	}
}

public class MPSC_SL73_POINT_PAYMENT : HS_PK_HEADER {

	public int nSocialIndex;
	public MS_SOCIAL_RESULTBOARD[] rSResultBoard;

	public MPSC_SL73_POINT_PAYMENT() {
		rSResultBoard = new MS_SOCIAL_RESULTBOARD[12];
	}

	/// <summary>
	/// Twelve result-board records follow the 4-byte index, and each one moves the offset on by
	/// whatever its ReadContents returns.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {

		nSocialIndex = BitConverter.ToInt32(buff, index); index += 4;

		for(int i = 0; i < 12; i++) {
			rSResultBoard[i] = new MS_SOCIAL_RESULTBOARD();
			index = rSResultBoard[i].ReadContents(buff, index);

		}
		return index;
	}

	public override void WriteContent(System.Collections.ArrayList buffer) {

	}
}

public class MPSC_SL73_BONUS_RESULT : HS_PK_HEADER {

	public MS_SL73_BONUS_INFO bonusInfo;

	public MPSC_SL73_BONUS_RESULT() {
		bonusInfo = new MS_SL73_BONUS_INFO();
	}

	/// <summary>
	/// The whole payload is one bonus-info record, and the offset it returns is where this message
	/// ends.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		index = bonusInfo.ReadContents(buff, index);
		return index;
	}

	public override void WriteContent(System.Collections.ArrayList buffer) {

	}
}
