/*
 * Decodes the messages for header word 0x104A in the same way. CreateHeader picks the message
 * class, and ReadContent walks the buffer field by field with BitConverter in host byte order,
 * returning the offset after the last byte consumed. The select request is the only class that
 * writes. Compared with the 0x1049 messages, the table info carries a pay table after the seats,
 * the result grid is 5×4 with 50 pay lines, and start-game puts the gauge bytes before the bonus
 * and free-spin bytes.
 */
using System;
using System.Collections;

public class FPPacketSL74 {

	public const int HPD_SL74 = 0x104A;

	public const int MPSC_SL74_TABLE_INFO_TAG = 1;
	public const int MPSC_SL74_START_GAME_TAG = 2;
	public const int MPCS_SL74_SELECT_REQ_TAG = 11;
	public const int MPSC_SL74_RESULT_INFO_TAG = 12;
	public const int MPSC_SL74_EXTRAGAME_RESULT_TAG = 13;
	
	public const int MPCS_SL74_BONUS_INFO_REQ_TAG = 16;
	public const int MPSC_SL74_BONUS_INFO_TAG = 17;	
	public const int MPCS_SL74_BONUS_RESULT_REQ_TAG = 19;

	public const int MPSC_SL74_POINT_TIME_TAG = 21;
	public const int MPSC_SL74_SOCIAL_INFO_TAG = 31;
	public const int MPSC_SL74_POINT_PAYMENT_TAG = 32;

	/// <summary>
	/// Returns null for any other high word and for tags with no case here, including 11, 16 and
	/// 19. Tag 17 gives MPSC_SL74_BONUS_RESULT.
	/// </summary>
	public static HS_PK_HEADER CreateHeader(int HWord, int LWord) {
		switch (HWord) {
		case HPD_SL74:
		{
			switch (LWord) {
			// M_TO_S
			case MPSC_SL74_TABLE_INFO_TAG					: return new MPSC_SL74_TABLE_INFO();
			case MPSC_SL74_START_GAME_TAG					: return new MPSC_SL74_START_GAME();
			case MPSC_SL74_RESULT_INFO_TAG					: return new MPSC_SL74_RESULT_INFO();
			case MPSC_SL74_EXTRAGAME_RESULT_TAG				: return new MPSC_SL74_EXTRAGAME_RESULT();
			case MPSC_SL74_BONUS_INFO_TAG					: return new MPSC_SL74_BONUS_RESULT();
			case MPSC_SL74_POINT_TIME_TAG					: return new MPSC_SL74_POINT_TIME();
			case MPSC_SL74_SOCIAL_INFO_TAG					: return new MPSC_SL74_SOCIAL_INFO();
			case MPSC_SL74_POINT_PAYMENT_TAG				: return new MPSC_SL74_POINT_PAYMENT();
			default 										: break;
			}	
		}	break;

		default : break;
		}

		return null;		
	}
}

public class MPSC_SL74_TABLE_INFO : HS_PK_HEADER {

	public uint dwTableNo;
	public int nSocialIndex;
	public Int64 n64DBAccount;
	public ushort wSocialLimitTime;
	public uint dwShareReward;
	public Int64 n64TablePoint;
	public MS_SL74_MS_PAYTALBE rPayTable;

	public Int64[] n64BetChip;
	public SL_SeatData[] rSeatData;

	public MPSC_SL74_TABLE_INFO() {
		n64BetChip = new Int64[4];
		rSeatData = new SL_SeatData[12];
	}

	/// <summary>
	/// Reads the same 62-byte prefix as the 0x1049 table info, then twelve seat records, then a pay
	/// table. Each nested reader returns the offset where the next one starts, so their order must
	/// match the sender's.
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
			rSeatData[i] = new SL_SeatData();
			index = rSeatData[i].ReadContents(buff, index);
		}

		// A new pay table is created on each read and is read only after all twelve seats.
		rPayTable = new MS_SL74_MS_PAYTALBE();
		index = rPayTable.ReadContents(buff, index);
		
		return index;
	}

	public override void WriteContent(System.Collections.ArrayList buffer) {
		
	}
}

public class MPSC_SL74_START_GAME : HS_PK_HEADER {

	public sbyte cSeat;
	public Int64 n64RemainMoney;
	public uint dwBetMoney;
	public byte[] bGaugeData;
	public byte bBonus;
	public byte bFreeSpinCnt;
	public uint dwTableActionID;

	public MPSC_SL74_START_GAME() {
		bGaugeData = new byte[4];
	}

	/// <summary>
	/// Consumes 23 bytes: seat, remaining money, bet, the gauge bytes, the bonus flag, the
	/// free-spin count and the action id.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {

		cSeat = (sbyte)buff[index++];
        n64RemainMoney = BitConverter.ToInt64(buff, index); index += 8;
		dwBetMoney = BitConverter.ToUInt32(buff, index); index += 4;
		
		// The loop runs to bGaugeData.Length, so the array size set in the constructor decides how
		// many gauge bytes are read. With 4, they take the four bytes right after the bet.
		for (int i = 0; i < bGaugeData.Length; i++) {
			bGaugeData[i] = buff[index];
			index++;
		}
	
		bBonus = buff[index++];
		bFreeSpinCnt = buff[index++];
		dwTableActionID = BitConverter.ToUInt32(buff, index); index += 4;
			
		return index;
	}

	public override void WriteContent(System.Collections.ArrayList buffer) {
		
	}
}

public class MPCS_SL74_SELECT_REQ : HS_PK_HEADER {

	public byte bActionType;
	public uint dwBetMoney;
	public uint dwTableActionID;
	
	public MPCS_SL74_SELECT_REQ() {
	}

	public override int ReadContent(byte[] buff, int index) {
		return index;
	}

	/// <summary>
	/// Writes 9 bytes in the same layout as the other select requests: action type, then bet, then
	/// action id.
	/// </summary>
	public override void WriteContent(System.Collections.ArrayList buffer) {
		buffer.Add(bActionType);
		buffer.AddRange(BitConverter.GetBytes(dwBetMoney));
		buffer.AddRange(BitConverter.GetBytes(dwTableActionID));
		
	}
}

public class MPSC_SL74_RESULT_INFO : HS_PK_HEADER {

	public int nSocialIndex;
	public byte bSpinMode;
	public byte[,] bSymbols;
	public byte[] bPayLine_Result;
	public byte[,] bMarkedSymbols;
	public ushort[] wPowPerLine;
	public byte bGaugeCnt;
	public byte bBonus;
	public byte bFreeSpin_Count;
	public Int64 n64GainMoney;
	public uint dwTableActionID;

	public MPSC_SL74_RESULT_INFO() {
		bSymbols 			= new byte[5,4];
		bPayLine_Result 	= new byte[50];
		bMarkedSymbols		= new byte[5,4];
		wPowPerLine 		= new ushort[50];
	}

	/// <summary>
	/// Reads 210 bytes: 4 + 1, a 5×4 symbol grid (20), 50 pay-line bytes, a 5×4 marked grid (20),
	/// 50 two-byte multipliers (100), 3 counters, 8 for the gain and 4 for the action id.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		nSocialIndex = BitConverter.ToInt32(buff, index); index += 4;
		bSpinMode = buff[index++];

		// Each first index holds four entries, so grid byte k goes to [k / 4, k % 4]; for example,
		// k = 5 lands in bSymbols[1,1].
		for (int i = 0; i < 5; i++) {
			for (int j = 0; j < 4; j++) {
				bSymbols[i,j] = buff[index++];
			}
		}
		for (int i = 0; i < 50; i++) {
			bPayLine_Result[i] = buff[index++];
		}

		for (int i = 0; i < 5; i++) {
			for (int j = 0; j < 4; j++) {
				bMarkedSymbols[i,j] = buff[index++];
			}
		}

		for (int i = 0; i < 50; i++) {
			wPowPerLine[i] = BitConverter.ToUInt16(buff, index); index += 2;
		}
		// Unlike the 0x1049 result there is no respin count here, and the gauge byte comes before
		// the bonus flag.
		bGaugeCnt = buff[index++];
		bBonus = buff[index++];
		bFreeSpin_Count = buff[index++];
		n64GainMoney = BitConverter.ToInt64(buff, index); index += 8;

		dwTableActionID = BitConverter.ToUInt32(buff, index); index += 4;
		
		return index;
	}

	public override void WriteContent(System.Collections.ArrayList buffer) {
		
	}
}

public class MPSC_SL74_EXTRAGAME_RESULT : HS_PK_HEADER {

	public byte bType;
	public Int64 n64TotalEarnMoney;

	public MPSC_SL74_EXTRAGAME_RESULT() {
	}

	public override int ReadContent(byte[] buff, int index) {
		bType = buff[index++];
		n64TotalEarnMoney = BitConverter.ToInt64(buff, index); index += 8;

		return index;
	}

	public override void WriteContent(System.Collections.ArrayList buffer) {

	}
}

public class MPSC_SL74_BONUS_RESULT : HS_PK_HEADER {

	public MS_SL74_BONUS_INFO bonusInfo;

	public MPSC_SL74_BONUS_RESULT() {
		bonusInfo = new MS_SL74_BONUS_INFO();
	}

	/// <summary>
	/// The payload is one bonus-info record, and its returned offset ends the message.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		index = bonusInfo.ReadContents(buff, index);
		return index;
	}

	public override void WriteContent(System.Collections.ArrayList buffer) {

	}
}

public class MPSC_SL74_POINT_TIME : HS_PK_HEADER {

	public int nSocialIndex;
	public ushort wTime;

	public MPSC_SL74_POINT_TIME() {
	}

	public override int ReadContent(byte[] buff, int index) {
		nSocialIndex = BitConverter.ToInt32(buff, index); index += 4;
		wTime = BitConverter.ToUInt16(buff, index); index += 2;

		return index;
	}

	public override void WriteContent(System.Collections.ArrayList buffer) {

	}
}

public class MPSC_SL74_SOCIAL_INFO : HS_PK_HEADER {

	public int nSocialIndex;
	public Int64 n64TablePoint;
	public Int64[] n64UserPoint;

	public MPSC_SL74_SOCIAL_INFO() {
		n64UserPoint = new Int64[12];
	}

	/// <summary>
	/// Consumes 108 bytes: the index, the table point, then twelve 8-byte user points.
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

public class MPSC_SL74_POINT_PAYMENT : HS_PK_HEADER {

	public int nSocialIndex;
	public MS_SOCIAL_RESULTBOARD[] rSResultBoard;

	public MPSC_SL74_POINT_PAYMENT() {
		rSResultBoard = new MS_SOCIAL_RESULTBOARD[12];
	}

	/// <summary>
	/// Twelve board records follow the index, and each one moves the offset on by what its reader
	/// returns.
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
