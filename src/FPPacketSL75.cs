/*
 * Handles the messages for header word 0x104B. CreateHeader turns a tag into an empty message,
 * ReadContent fills it from the buffer in a fixed field order using BitConverter's host byte order
 * and returns the next offset, and the request classes append their bytes in WriteContent. Besides
 * the spin flow (table info, start, result, extra-game result) there are double-up exchanges: a
 * choice byte goes out, and a result comes back with either a gain or a multiplier. The table info
 * has no seats or social fields, and the spin result uses a 3×3 grid with five pay lines plus
 * extra tension data.
 */
using System;
using System.Collections;

public class FPPacketSL75 {

	public const int HPD_SL75 = 0x104B;

	public const int MPSC_SL75_TABLE_INFO_TAG = 1;
	public const int MPSC_SL75_START_GAME_TAG = 2;
	public const int MPCS_SL75_SELECT_REQ_TAG = 11;
	public const int MPSC_SL75_RESULT_INFO_TAG = 12;
	public const int MPSC_SL75_EXTRAGAME_RESULT_TAG = 13;	

	public const int MPCS_SL75_DOUBLE_BONUS_REQ_TAG = 14;	
	public const int MPSC_SL75_DOUBLE_BONUS_RES_TAG = 15;	


	public const int MPCS_SL75_BONUS_INFO_REQ_TAG = 16;
	public const int MPSC_SL75_BONUS_INFO_TAG = 17;	
	public const int MPSC_SL75_BONUS_DUBLE_UP_REQ_TAG = 18;
	public const int MPSC_SL75_BONUS_DUBLE_UP_RES_TAG = 19;
	
	public const int MPCS_SL75_BONUS_RESULT_REQ_TAG = 20;	

	/// <summary>
	/// Maps tags 1, 2, 12, 13, 15, 17 and 19 to messages and returns null for everything else,
	/// including tags 11, 14, 16, 18 and 20.
	/// </summary>
	public static HS_PK_HEADER CreateHeader(int HWord, int LWord) {
		switch (HWord) {
		case HPD_SL75:
		{
			switch (LWord) {
			// M_TO_S
			case MPSC_SL75_TABLE_INFO_TAG					: return new MPSC_SL75_TABLE_INFO();
			case MPSC_SL75_START_GAME_TAG					: return new MPSC_SL75_START_GAME();
			case MPSC_SL75_RESULT_INFO_TAG					: return new MPSC_SL75_RESULT_INFO();
			case MPSC_SL75_EXTRAGAME_RESULT_TAG				: return new MPSC_SL75_EXTRAGAME_RESULT();
			case MPSC_SL75_DOUBLE_BONUS_RES_TAG				: return new MPSC_SL75_DOUBLE_BONUS_RES();
			case MPSC_SL75_BONUS_INFO_TAG					: return new MPSC_SL75_BONUS_INFO();
			case MPSC_SL75_BONUS_DUBLE_UP_RES_TAG			: return new MPSC_SL75_BONUS_DOUBLE_RES();
			default 										: break;
			}	
		}	break;

		default : break;
		}

		return null;		
	}
}

public class MPSC_SL75_TABLE_INFO : HS_PK_HEADER {

	public uint dwTableNo;
	public Int64 n64DBAccount;
	public uint dwShareReward;
	public MS_SL75_PAYTALBE rPayTable;

	public Int64[] n64BetChip;

	public MPSC_SL75_TABLE_INFO() {
		n64BetChip = new Int64[4];
	}

	/// <summary>
	/// Reads 48 fixed bytes (4 + 8 + 4×8 + 4), then the pay table, whose reader supplies the final
	/// offset.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {

		dwTableNo = BitConverter.ToUInt32(buff, index); index += 4;
		n64DBAccount = BitConverter.ToInt64(buff, index); index += 8;

		for(int i= 0 ; i < 4; i++)
		{
			n64BetChip[i] = BitConverter.ToInt64(buff, index); index += 8;
		}
		dwShareReward = BitConverter.ToUInt32(buff, index); index += 4;
		
		rPayTable = new MS_SL75_PAYTALBE();
		index = rPayTable.ReadContents(buff, index);

		return index;
	}

	public override void WriteContent(System.Collections.ArrayList buffer) {
		
	}
}

public class MPSC_SL75_START_GAME : HS_PK_HEADER {

	public sbyte cSeat;
	public Int64 n64RemainMoney;
	public uint dwBetMoney;
	public byte bBonus;
	public byte bFreeSpinCnt;
	public uint dwTableActionID;
	
	public MPSC_SL75_START_GAME() {
	}

	/// <summary>
	/// Consumes 19 bytes; this layout has no gauge bytes.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		cSeat = (sbyte)buff[index++];
        n64RemainMoney = BitConverter.ToInt64(buff, index); index += 8;
		dwBetMoney = BitConverter.ToUInt32(buff, index); index += 4;
		bBonus = buff[index++];
		bFreeSpinCnt = buff[index++];
		dwTableActionID = BitConverter.ToUInt32(buff, index); index += 4;

        return index;
	}

	public override void WriteContent(System.Collections.ArrayList buffer) {
		
	}
}

public class MPCS_SL75_SELECT_REQ : HS_PK_HEADER {

	public byte bActionType;
	public uint dwBetMoney;
	public uint dwTableActionID;
	
	public MPCS_SL75_SELECT_REQ() {
	}

	public override int ReadContent(byte[] buff, int index) {
		return index;
	}

	/// <summary>
	/// Appends 9 bytes: action type, then bet, then action id.
	/// </summary>
	public override void WriteContent(System.Collections.ArrayList buffer) {
		buffer.Add(bActionType);
		buffer.AddRange(BitConverter.GetBytes(dwBetMoney));
		buffer.AddRange(BitConverter.GetBytes(dwTableActionID));
	}
}

public class MPSC_SL75_RESULT_INFO : HS_PK_HEADER {

	public int nSocialIndex;
	public byte bSpinMode;
	public byte[,] bSymbols;
	public byte[] bPayLine_Result;
	public byte[,] bMarkedSymbols;
	public ushort[] wPowPerLine;
	public byte[,] bTensionSymbols;
	public byte[] bTensionLine;
	public byte bGaugeCnt;
	public byte bBonus;
	public byte bFreeSpin_Count;
	public Int64 n64GainMoney;
	public uint dwTableActionID;

	public MPSC_SL75_RESULT_INFO() {
		bSymbols 			= new byte[3,3];
		bPayLine_Result 	= new byte[5];
		bMarkedSymbols 		= new byte[3,3];
		wPowPerLine 		= new ushort[5];
		bTensionSymbols		= new byte[3,3];
		bTensionLine 		= new byte[3];
	}
	/// <summary>
	/// Reads 65 bytes: 4 + 1, a 3×3 symbol grid (9), 5 pay-line bytes, a 3×3 marked grid (9), 5
	/// two-byte multipliers (10), a 3×3 tension grid (9), 3 tension-line bytes, three counters, 8
	/// for the gain and 4 for the action id.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		nSocialIndex = BitConverter.ToInt32(buff, index); index += 4;
		bSpinMode = buff[index++];
		
		// Byte k of each grid goes to [k / 3, k % 3]. The grids come in the order symbols, marked,
		// tension, with the line data read between them.
		for (int i = 0; i < 3; i++) {
			for (int j = 0; j < 3; j++) {
				bSymbols[i,j] = buff[index++];
			}
		}

		for (int i = 0; i < 5; i++) {
			bPayLine_Result[i] = buff[index++];
		}

		for (int i = 0; i < 3; i++) {
			for (int j = 0; j < 3; j++) {
				bMarkedSymbols[i,j] = buff[index++];
			}
		}

		for (int i = 0; i < 5; i++) {
			wPowPerLine[i] = BitConverter.ToUInt16(buff, index); index += 2;
		}

		for (int i = 0; i < 3; i++) {
			for (int j = 0; j < 3; j++) {
				bTensionSymbols[i,j] = buff[index++];
			}
		}

		for (int i = 0; i < 3; i++) {
			bTensionLine[i] = buff[index++];
		}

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

public class MPSC_SL75_EXTRAGAME_RESULT : HS_PK_HEADER {

	public byte bType;
	public Int64 n64TotalEarnMoney;
	public byte bEarnFreeSpin;

	public MPSC_SL75_EXTRAGAME_RESULT() {
	}

	/// <summary>
	/// Consumes 10 bytes; the free-spin byte comes after the 8-byte total.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		bType = buff[index++];
		n64TotalEarnMoney = BitConverter.ToInt64(buff, index); index += 8;
		bEarnFreeSpin = buff[index++];

		return index;
	}

	public override void WriteContent(System.Collections.ArrayList buffer) {
		
	}
}
/*

	Double UP

 */
public class MPCS_SL75_DOUBLE_BONUS_REQ : HS_PK_HEADER {

	public byte bChoice;
	
	public MPCS_SL75_DOUBLE_BONUS_REQ() {
	}

	public override int ReadContent(byte[] buff, int index) {
		return index;
	}

	/// <summary>
	/// Sends only the one choice byte.
	/// </summary>
	public override void WriteContent(System.Collections.ArrayList buffer) {
		buffer.Add(bChoice);
	}
}

public class MPSC_SL75_DOUBLE_BONUS_RES : HS_PK_HEADER {

	public byte bResult;
	public Int64 n64GainMoney;
	
	public MPSC_SL75_DOUBLE_BONUS_RES() {
	}

	/// <summary>
	/// Consumes 9 bytes: the result byte, then the 8-byte gain.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		bResult = buff[index++];
		n64GainMoney = BitConverter.ToInt64(buff, index); index += 8;

		return index;
	}

	public override void WriteContent(System.Collections.ArrayList buffer) {
		
	}
}

public class MPCS_SL75_BONUS_INFO_REQ : HS_PK_HEADER {

	public byte bHitsCnt;
	
	
	public MPCS_SL75_BONUS_INFO_REQ() {
	}

	/// <summary>
	/// Reads back the single byte that WriteContent writes, so the class can also decode its own
	/// output.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		bHitsCnt = buff[index++];

		return index;
	}

	public override void WriteContent(System.Collections.ArrayList buffer) {
		buffer.Add(bHitsCnt);
	}
}

public class MPSC_SL75_BONUS_INFO : HS_PK_HEADER {

	public MS_SL75_BONUS_INFO bonusInfo;
	
	
	public MPSC_SL75_BONUS_INFO() {
		bonusInfo = new MS_SL75_BONUS_INFO();
	}

	/// <summary>
	/// The bonus record's reader decides both the layout and the returned offset.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		return bonusInfo.ReadContents(buff, index);
	}

	public override void WriteContent(System.Collections.ArrayList buffer) {
		
	}
}

/// <summary>
/// Holds no fields, so reading and writing both leave the offset and the buffer unchanged.
/// </summary>
public class MPCS_SL75_BONUS_RESULT : HS_PK_HEADER {

	public MPCS_SL75_BONUS_RESULT() {
	}

	public override int ReadContent(byte[] buff, int index) {
		return index;
	}

	public override void WriteContent(System.Collections.ArrayList buffer) {

	}
}

public class MPSC_SL75_BONUS_DOUBLE_RES : HS_PK_HEADER {

	public byte bResult;
	public uint dwMultiple;
	
	public MPSC_SL75_BONUS_DOUBLE_RES() {
	}

	/// <summary>
	/// Consumes 5 bytes: the result byte, then a 4-byte unsigned multiplier.
	/// </summary>
	public override int ReadContent(byte[] buff, int index) {
		
		bResult = buff[index++];		
		dwMultiple = BitConverter.ToUInt32(buff, index); index += 4;

		return index;
	}

	public override void WriteContent(System.Collections.ArrayList buffer) {
		
	}
}
