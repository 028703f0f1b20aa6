/*
 * Builds SL71 packet objects from an identifier pair and decodes or encodes their bodies. The
 * layout matches the SL70 set, except that the result grids are 5x4 and the per-line arrays hold
 * 40 entries. CreateHeader is called first to get an empty object. ReadContent then fills it from
 * a buffer and returns the next offset, so a caller can keep reading the same array. The only
 * encoder, MPCS_SL71_SELECT_REQ, appends bytes in field order through BitConverter's native byte
 * order. Nested records (SL_SeatData, MS_SOCIAL_RESULTBOARD, MS_SL71_BONUS_INFO) report their own
 * length through the offsets they return.
 */
using System;

public class FPPacketSL71
{
	public const	int HPD_SL71 = 4167;
	
	public const	int MPSC_SL71_TABLE_INFO_TAG = 1;
	public const	int MPSC_SL71_START_GAME_TAG = 2;
	public const	int MPCS_SL71_SELECT_REQ_TAG = 11;
	public const	int MPSC_SL71_RESULT_INFO_TAG = 12;
	public const	int MPSC_SL71_EXTRAGAME_RESULT_TAG = 13;
	public const	int MPCS_SL71_BONUS_INFO_REQ_TAG = 16;
	public const	int MPSC_SL71_BONUS_RESULT_TAG = 17;
	public const	int MPCS_SL71_BONUS_RESULT_REQ_TAG = 18;
	public const	int MPSC_SL71_POINT_TIME_TAG = 21;
	public const	int MPSC_SL71_SOCIAL_INFO_TAG = 31;
	public const	int MPSC_SL71_POINT_PAYMENT_TAG = 32;
	
	/// <summary>
	/// The inner switch runs only when HWord equals HPD_SL71; a wrong HWord, or the LWord values 16
	/// and 18, leaves the method returning null.
	/// </summary>
	public static HS_PK_HEADER CreateHeader (int HWord, int LWord)
	{
		switch (HWord) {
		case HPD_SL71:
			switch (LWord) {
			case MPSC_SL71_TABLE_INFO_TAG:
				return new MPSC_SL71_TABLE_INFO ();
			case MPSC_SL71_START_GAME_TAG:
				return new MPSC_SL71_START_GAME ();
			case MPCS_SL71_SELECT_REQ_TAG:
				return new MPCS_SL71_SELECT_REQ ();
			case MPSC_SL71_RESULT_INFO_TAG:
				return new MPSC_SL71_RESULT_INFO ();
			case MPSC_SL71_EXTRAGAME_RESULT_TAG:
				return new MPSC_SL71_EXTRAGAME_RESULT ();
			case MPSC_SL71_BONUS_RESULT_TAG:
				return new MPSC_SL71_BONUS_RESULT ();
			case MPSC_SL71_POINT_TIME_TAG:
				return new MPSC_SL71_POINT_TIME ();
			case MPSC_SL71_SOCIAL_INFO_TAG:
				return new MPSC_SL71_SOCIAL_INFO ();
			case MPSC_SL71_POINT_PAYMENT_TAG:
				return new MPSC_SL71_POINT_PAYMENT ();
			}
			break;
		}
		return null;
	}
}

public class MPSC_SL71_TABLE_INFO : HS_PK_HEADER
{
	public	uint		dwTableNo;						//배당정보 index
	public	int			nSocialIndex;					//이번판의 사회이벤트 배당정보
	public	long		n64DBAccount;					//박스에 놓인 금액, 박스당 세션누적
	public	ushort      wSocialLimitTime;				//사회이벤트시간(초단위)
	public	uint		dwShareReward;					//공유사이트 점수점보너스 index
	public	long		n64TablePoint;					//지급한 포인트의 누적점수판
	public	long [] 	n64BetChip = new long[4];		//진행중인 유저가 하나도 없으면 4개의 배팅금이 default(4의 배수로 세팅)
	
	public	SL_SeatData [] rSeatData = new SL_SeatData[12];		//12개의 배열

	public MPSC_SL71_TABLE_INFO ()
	{

	}

	/// <summary>
	/// Eight bytes into the body comes n64DBAccount. The four bet chips follow it and occupy bytes
	/// 16 to 47, then wSocialLimitTime is read at offset 48, dwShareReward at 50 and n64TablePoint
	/// at 54. The seat records begin at offset 62.
	/// </summary>
	public override int ReadContent (byte[] buff, int index)
	{
		this.dwTableNo = BitConverter.ToUInt32 (buff, index);	
		index += 4;
		this.nSocialIndex = BitConverter.ToInt32(buff, index);	
		index += 4;
		this.n64DBAccount = BitConverter.ToInt64(buff, index);
		index += 8;
		for (int i = 0; i < 4; i++) {
			this.n64BetChip[i] = BitConverter.ToInt64(buff, index);
			index += 8;
		}
		this.wSocialLimitTime = BitConverter.ToUInt16(buff, index);
		index += 2;
		this.dwShareReward = BitConverter.ToUInt32(buff, index);
		index += 4;
		this.n64TablePoint = BitConverter.ToInt64(buff, index);
		index += 8;
		// The seat count of 12 matches the array size; a seat reader that returns a wrong offset
		// would shift every later field.
		for (int i = 0; i < 12; i++) {
			rSeatData [i] = new SL_SeatData ();
			index = rSeatData [i].ReadContents (buff, index);
		}
		return index;
	}

	public override void WriteContent (System.Collections.ArrayList buffer)
	{
	}

}

public class MPSC_SL71_START_GAME : HS_PK_HEADER
{
	public	sbyte    cSeat;				// -1 = 못 앉은 자리, 0 = [ 1 줄 5 칸 가로 ], 1 = [ 짝수 줄 ] 3 = 테이블

	public	long     n64RemainMoney;	
	public	uint		dwBetMoney;				// 남은 액수, int상위 2자리는 지속게임진행의미

	public	byte		bFreeSpinCnt;			// freeSpin And double 진행카운트
	public	byte		bBonus;					// 일반당첨게임안내여부, , 0=일반당첨게임없음, 1=일반당첨게임있음
	
	public	uint		dwTableActionID;		// 슬롯굿즈 테이블 Action ID

	public MPSC_SL71_START_GAME ()
	{
	}

	/// <summary>
	/// Reads 19 bytes. The sbyte cast keeps the seat signed, so a wire value of 0xFF reads as -1.
	/// </summary>
	public override int ReadContent (byte[] buff, int index)
	{
		this.cSeat = (sbyte)buff[index];	index ++;
		this.n64RemainMoney = BitConverter.ToInt64(buff, index);		index += 8;
		this.dwBetMoney = BitConverter.ToUInt32(buff, index);			index += 4;
		this.bFreeSpinCnt = buff[index];								index ++;
		this.bBonus = buff[index];										index ++;
		this.dwTableActionID = BitConverter.ToUInt32(buff, index);		index += 4;
		return index;
	}
	
	
	public override void WriteContent (System.Collections.ArrayList buffer)
	{	
	}
}



public class MPCS_SL71_SELECT_REQ : HS_PK_HEADER
{
	public	byte bActionType;	//0: plus, 1:minus, 2:max l, 3:max r, 4:spin
	public	uint dwBetMoney;
	public	uint dwTableActionID;		// 슬롯굿즈 테이블 Action ID

	public MPCS_SL71_SELECT_REQ ()
	{

	}

	public override int ReadContent (byte[] buff, int index)
	{
		return index;
	}
	
	/// <summary>
	/// Appends 9 bytes in the order action type, bet, action ID; the 4-byte values go through
	/// BitConverter.GetBytes.
	/// </summary>
	public override void WriteContent (System.Collections.ArrayList buffer)
	{
		buffer.Add(bActionType);
		buffer.AddRange(BitConverter.GetBytes(dwBetMoney));
		buffer.AddRange(BitConverter.GetBytes(dwTableActionID));
	}
}

public class MPSC_SL71_RESULT_INFO : HS_PK_HEADER
{
	public	int			nSocialIndex;	//발생한 사회이벤트 배당index(없으면0)
	public	byte [,]		bSymbols = new byte[5, 4];

	public	byte			bSpinMode;		//0 = free, 1 = normal
	public	byte 		bBonus;			//돌리는 상태 bit_Mask, 0x01 : 일반Bonus, 0x02 : 잭팟 Super
	public	byte []		bPayLine_Result = new byte[40];
	public	byte			bFreeSpin_Count;
	public	long			n64GainMoney;
	public	uint 		dwTableActionID;

	public	byte [,] 	bMarkedSymbols = new byte[5, 4];
	public	ushort []	wPowPerLine = new ushort[40];
	public	MPSC_SL71_RESULT_INFO ()
	{
	}

	/// <summary>
	/// Reads 179 bytes. Counting from the start, the symbols begin at 5, the pay-line bytes at 25,
	/// the marked symbols at 65 and the twenty... forty ushorts at 85; bonus sits at 165, the
	/// free-spin count at 166, the gain at 167 and the action ID at 175.
	/// </summary>
	public override int ReadContent (byte[] buff, int index)
	{
		this.nSocialIndex = BitConverter.ToInt32(buff, index);			index += 4;

		this.bSpinMode = buff[index]; index++;
		// Row-major over a 5x4 shape: bSymbols[i, j] is read at start + 5 + i*4 + j, so [2, 1]
		// comes from start + 14.
		for (int i = 0; i < 5; i++) {
			for (int j = 0; j < 4; j++) {
				this.bSymbols[i, j] = buff[index]; index++;
			}
		}
		for (int i = 0; i < 40; i++) {
			this.bPayLine_Result[i] = buff[index]; index++;
		}
		for (int i = 0; i < 5; i++) {
			for (int j = 0; j < 4; j++) {
				this.bMarkedSymbols[i, j] = buff[index]; index++;
			}
		}
		// Forty 2-byte values consume 80 bytes, which is the largest block in this packet.
		for (int i = 0; i < 40; i++) {
			this.wPowPerLine[i] = BitConverter.ToUInt16 (buff, index); index += 2;
		}
		this.bBonus = buff[index]; index++;
		this.bFreeSpin_Count = buff[index]; index++;
		this.n64GainMoney = BitConverter.ToInt64(buff, index); index += 8;
		this.dwTableActionID = BitConverter.ToUInt32 (buff, index); index += 4;
		
		return index;
	}

	public override void WriteContent (System.Collections.ArrayList buffer)
	{
	}
}

public class MPSC_SL71_EXTRAGAME_RESULT : HS_PK_HEADER
{
	public byte bType;
	public long n64TotalEarnMoney;
	
	public MPSC_SL71_EXTRAGAME_RESULT ()
	{
	}

	public override int ReadContent (byte[] buff, int index)
	{
		// The body is a fixed 9 bytes: the type byte, then the 8-byte total.
		this.bType = buff[index]; index++;
		this.n64TotalEarnMoney = BitConverter.ToInt64 (buff, index); index += 8;
		return index;
	}

	public override void WriteContent (System.Collections.ArrayList buffer)
	{
	}
}

public class MPSC_SL71_BONUS_RESULT : HS_PK_HEADER
{
	public MS_SL71_BONUS_INFO bonusInfo = new MS_SL71_BONUS_INFO();
	
	public MPSC_SL71_BONUS_RESULT()
	{
	}
	
	public override int ReadContent (byte[] buff, int index)
	{
		// Delegates the whole body to MS_SL71_BONUS_INFO and passes back the offset it returns.
		index = this.bonusInfo.ReadContents(buff, index);
		return index;
	}
	
	public override void WriteContent (System.Collections.ArrayList buffer)
	{
	}
}

public class MPSC_SL71_POINT_TIME : HS_PK_HEADER
{
	public int			nSocialIndex;
	public ushort		wTime;

	public MPSC_SL71_POINT_TIME()
	{
	}

	public override int ReadContent (byte[] buff, int index)
	{
		// The body is six bytes: the index, then a 2-byte time value.
		nSocialIndex = BitConverter.ToInt32(buff, index);
		index += 4;
		wTime = BitConverter.ToUInt16(buff, index);
		index += 2;
		return index;
	}

	public override void WriteContent (System.Collections.ArrayList buffer)
	{
	}
}

public class MPSC_SL71_SOCIAL_INFO : HS_PK_HEADER
{
	public	int nSocialIndex;	// 이번사회이벤트게임에서 발생시킨 이벤트게임index 없으면 0리턴
	public	long 		n64TablePoint;
	public	long [] 	n64UserPoint = new long[12];

	public	MPSC_SL71_SOCIAL_INFO ()
	{
		
	}
	
	public	override int ReadContent (byte[] buff, int index)
	{
		this.nSocialIndex = BitConverter.ToInt32 (buff, index);	index += 4;
		this.n64TablePoint = BitConverter.ToInt64 (buff, index);	index += 8;
		// The twelve 8-byte points follow the 12-byte head, so the body ends 108 bytes after the
		// start.
		for (int i = 0; i < 12; i++) {
			this.n64UserPoint[i] = BitConverter.ToInt64(buff, index);
			index += 8;
		}
		return index;
	}
	
	public	override void WriteContent (System.Collections.ArrayList buffer)
	{
	}
}

public class MPSC_SL71_POINT_PAYMENT : HS_PK_HEADER
{
	public	int nSocialIndex;
	public	MS_SOCIAL_RESULTBOARD [] rSResultBoard = new MS_SOCIAL_RESULTBOARD[12];

	public	MPSC_SL71_POINT_PAYMENT()
	{
	}

	public override int ReadContent (byte[] buff, int index)
	{
		this.nSocialIndex = BitConverter.ToInt32(buff, index);
		index += 4;
		// Each entry is built new before it is read, so earlier contents of the array are dropped.
		// The offset advances by however many bytes each board reports.
		for(int i = 0; i < 12; i++) {
			rSResultBoard[i] = new MS_SOCIAL_RESULTBOARD();
			index = rSResultBoard[i].ReadContents(buff, index);
		}
		return index;
	}

	public override void WriteContent (System.Collections.ArrayList buffer)
	{
	}
}
