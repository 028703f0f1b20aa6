/*
 * Builds SL70 packet objects from an identifier pair, then decodes or encodes their bodies.
 * FPPacketSL70.CreateHeader picks a class from HWord and LWord. The caller then passes the body
 * buffer and a start offset to ReadContent, which returns the offset past the last byte it
 * consumed. Server packets read fixed-size fields, fixed-length arrays and nested records
 * (SL_SeatData, MS_SOCIAL_RESULTBOARD, MS_SL70_BONUS_INFO) and write nothing, while SELECT_REQ
 * only writes. Multi-byte values go through BitConverter and so use the platform's native byte
 * order. A buffer that ends early makes BitConverter or the array indexer throw.
 */
using System;

public class FPPacketSL70
{
	public const	int HPD_SL70 = 4166;
	
	public const	int MPSC_SL70_TABLE_INFO_TAG = 1;
	public const	int MPSC_SL70_START_GAME_TAG = 2;
	public const	int MPCS_SL70_SELECT_REQ_TAG = 11;
	public const	int MPSC_SL70_RESULT_INFO_TAG = 12;
	public const	int MPSC_SL70_EXTRAGAME_RESULT_TAG = 13;
	public const	int MPCS_SL70_BONUS_INFO_REQ_TAG = 16;
	public const	int MPSC_SL70_BONUS_RESULT_TAG = 17;
	public const	int MPCS_SL70_BONUS_RESULT_REQ_TAG = 18;
	public const	int MPSC_SL70_POINT_TIME_TAG = 21;
	public const	int MPSC_SL70_SOCIAL_INFO_TAG = 31;
	public const	int MPSC_SL70_POINT_PAYMENT_TAG = 32;
	
	/// <summary>
	/// Returns a new, empty packet only when HWord equals HPD_SL70 and LWord matches one of the
	/// listed tags. Any other HWord, and the LWord values 16 and 18, fall through to null, so
	/// callers must check the result before calling ReadContent.
	/// </summary>
	public static HS_PK_HEADER CreateHeader (int HWord, int LWord)
	{
		switch (HWord) {
		case HPD_SL70:
			switch (LWord) {
			case MPSC_SL70_TABLE_INFO_TAG:
				return new MPSC_SL70_TABLE_INFO ();
			case MPSC_SL70_START_GAME_TAG:
				return new MPSC_SL70_START_GAME ();
			case MPCS_SL70_SELECT_REQ_TAG:
				return new MPCS_SL70_SELECT_REQ ();
			case MPSC_SL70_RESULT_INFO_TAG:
				return new MPSC_SL70_RESULT_INFO ();
			case MPSC_SL70_EXTRAGAME_RESULT_TAG:
				return new MPSC_SL70_EXTRAGAME_RESULT ();
			case MPSC_SL70_BONUS_RESULT_TAG:
				return new MPSC_SL70_BONUS_RESULT ();
			case MPSC_SL70_POINT_TIME_TAG:
				return new MPSC_SL70_POINT_TIME ();
			case MPSC_SL70_SOCIAL_INFO_TAG:
				return new MPSC_SL70_SOCIAL_INFO ();
			case MPSC_SL70_POINT_PAYMENT_TAG:
				return new MPSC_SL70_POINT_PAYMENT ();
			}
			break;
		}
		return null;
	}

}

public class MPSC_SL70_TABLE_INFO : HS_PK_HEADER
{
	public uint			dwTableNo;						//배당정보 index
	public int			nSocialIndex;					//이번판의 사회이벤트 배당정보
	public long			n64DBAccount;					//박스에 놓인 금액, 박스당 세션누적
	public ushort       wSocialLimitTime;				//사회이벤트시간(초단위)
	public uint			dwShareReward;					//공유사이트 점수점보너스 index
	public long			n64TablePoint;					//지급한 포인트의 누적점수판
	public long [] 		n64BetChip = new long[4];		//진행중인 유저가 하나도 없으면 4개의 배팅금이 default(4의 배수로 세팅)
	
	public SL_SeatData [] rSeatData = new SL_SeatData[12];		//12개의 배열

	public MPSC_SL70_TABLE_INFO ()
	{

	}

	/// <summary>
	/// The wire order is not the declaration order: the four bet chips come straight after
	/// n64DBAccount, ahead of wSocialLimitTime. The fixed part takes 4 + 4 + 8 + 32 + 2 + 4 + 8 =
	/// 62 bytes. The twelve seat records follow, and each one's length is decided by SL_SeatData.
	/// </summary>
	public override int ReadContent (byte[] buff, int index)
	{
		dwTableNo = BitConverter.ToUInt32 (buff, index);
		index += 4;
		nSocialIndex = BitConverter.ToInt32(buff, index);
		index += 4;
		n64DBAccount = BitConverter.ToInt64(buff, index);
		index += 8;
		for (int i = 0; i < 4; i++) {
			n64BetChip[i] = BitConverter.ToInt64(buff, index);
			index += 8;
		}
		wSocialLimitTime = BitConverter.ToUInt16(buff, index);
		index += 2;
		dwShareReward = BitConverter.ToUInt32(buff, index);
		index += 4;
		n64TablePoint = BitConverter.ToInt64(buff, index);
		index += 8;
		for (int i = 0; i < 12; i++) {
			// Each pass stores a new SL_SeatData in the slot, so the array holds nulls until the
			// first read.
			rSeatData [i] = new SL_SeatData ();
			index = rSeatData [i].ReadContents (buff, index);
		}
		return index;
	}

	public override void WriteContent (System.Collections.ArrayList buffer)
	{
	}

}

public class MPSC_SL70_START_GAME : HS_PK_HEADER
{
	public sbyte    cSeat;					// -1 = 못 앉은 자리, 0 = [ 1 줄 5 칸 가로 ], 1 = [ 짝수 줄 ] 3 = 테이블
	public long     n64RemainMoney;	
	public uint		dwBetMoney;				// 남은 액수, int상위 2자리는 지속게임진행의미
	public byte		bFreeSpinCnt;			// freeSpin 진행카운트
	public byte		bBonus;					//일반당첨게임안내여부, 0=일반당첨게임없음, 1=일반당첨게임있음
	public uint		dwTableActionID;		// 슬롯굿즈 테이블 Action ID

	public MPSC_SL70_START_GAME ()
	{
	}

	/// <summary>
	/// Reads 19 bytes. The seat byte is cast to sbyte, so a wire value of 0xFF becomes -1; it is
	/// followed by 8 bytes of remaining money, the 4-byte bet, the free-spin and bonus bytes, and
	/// the 4-byte action ID.
	/// </summary>
	public override int ReadContent (byte[] buff, int index)
	{
		cSeat = (sbyte)buff[index];	index ++;
		n64RemainMoney = BitConverter.ToInt64(buff, index);			index += 8;
		dwBetMoney = BitConverter.ToUInt32(buff, index);			index += 4;
		bFreeSpinCnt = buff[index];									index ++;
		bBonus = buff[index];										index ++;
		dwTableActionID = BitConverter.ToUInt32(buff, index);		index += 4;
		return index;
	}
	
	
	public override void WriteContent (System.Collections.ArrayList buffer)
	{	
	}
}

public class MPCS_SL70_SELECT_REQ : HS_PK_HEADER
{
	public byte bActionType;			//0: plus, 1:minus, 2:max l, 3:max r, 4:spin
	public uint dwBetMoney;
	public uint dwTableActionID;		// 슬롯굿즈 테이블 Action ID

	public MPCS_SL70_SELECT_REQ ()
	{

	}

	public override int ReadContent (byte[] buff, int index)
	{
		return index;
	}
	
	/// <summary>
	/// Appends 9 bytes: the action type byte, then the bet and the action ID at 4 bytes each.
	/// </summary>
	public override void WriteContent (System.Collections.ArrayList buffer)
	{
		buffer.Add(bActionType);
		buffer.AddRange(BitConverter.GetBytes(dwBetMoney));
		buffer.AddRange(BitConverter.GetBytes(dwTableActionID));
	}
}

public class MPSC_SL70_RESULT_INFO : HS_PK_HEADER
{
	public int			nSocialIndex;	//발생한 사회이벤트 배당index(없으면0)
	public byte [,]		bSymbols = new byte[5, 3];

	public byte			bSpinMode;		//0 = free, 1 = normal
	public byte 		bBonus;			//돌리는 상태 bit_Mask, 0x01 : 일반Bonus, 0x02 : 잭팟 Super
	public byte []		bPayLine_Result = new byte[20];
	public byte			bFreeSpin_Count;
	public long			n64GainMoney;
	public uint 		dwTableActionID;

	public byte [,] 	bMarkedSymbols = new byte[5, 3];
	public ushort []	wPowPerLine = new ushort[20];
	public MPSC_SL70_RESULT_INFO ()
	{
	}

	/// <summary>
	/// Reads 109 bytes: 4 for the social index, 1 for the spin mode, 15 symbols, 20 pay-line bytes,
	/// 15 marked symbols, 40 for twenty ushorts, then bonus, free-spin count, 8 for the gain and 4
	/// for the action ID. bSpinMode comes right after the social index, while bBonus and
	/// bFreeSpin_Count come only after the per-line values.
	/// </summary>
	public override int ReadContent (byte[] buff, int index)
	{
		nSocialIndex = BitConverter.ToInt32 (buff, index);			index += 4;
	
		bSpinMode = buff[index]; index++;
		// Both 5x3 grids are filled row-major: bSymbols[i, j] is read at start + 5 + i*3 + j, so
		// [2, 1] sits at start + 12.
		for (int i = 0; i < 5; i++) {
			for (int j = 0; j < 3; j++) {
				bSymbols[i, j] = buff[index]; index++;
			}
		}
		for (int i = 0; i < 20; i++) {
			bPayLine_Result[i] = buff[index]; index++;
		}
		for (int i = 0; i < 5; i++) {
			for (int j = 0; j < 3; j++) {
				bMarkedSymbols[i, j] = buff[index]; index++;
			}
		}
		// Each of the 20 line values takes 2 bytes, so this loop consumes 40 bytes.
		for (int i = 0; i < 20; i++) {
			wPowPerLine[i] = BitConverter.ToUInt16 (buff, index); index += 2;
		}
		bBonus = buff[index]; index++;
		bFreeSpin_Count = buff[index]; index++;
		n64GainMoney = BitConverter.ToInt64 (buff, index); index += 8;
		dwTableActionID = BitConverter.ToUInt32 (buff, index); index += 4;
		return index;
	}

	public override void WriteContent (System.Collections.ArrayList buffer)
	{
	}
}
public class MPSC_SL70_EXTRAGAME_RESULT : HS_PK_HEADER
{
	public byte bType;
	public long n64TotalEarnMoney;
	
	public MPSC_SL70_EXTRAGAME_RESULT ()
	{
	}

	public override int ReadContent (byte[] buff, int index)
	{
		// The body is a fixed 9 bytes: one type byte, then an 8-byte total.
		bType = buff[index]; index++;
		n64TotalEarnMoney = BitConverter.ToInt64 (buff, index); index += 8;
		return index;
	}

	public override void WriteContent (System.Collections.ArrayList buffer)
	{
	}
}

public class MPSC_SL70_BONUS_RESULT : HS_PK_HEADER
{
	public	MS_SL70_BONUS_INFO bonusInfo = new MS_SL70_BONUS_INFO();
	
	public MPSC_SL70_BONUS_RESULT()
	{
	}
	
	public override int ReadContent (byte[] buff, int index)
	{
		// The nested bonus record decides how many bytes to consume, and its returned offset is
		// passed back unchanged.
		index = this.bonusInfo.ReadContents(buff, index);
		return index;
	}
	
	public override void WriteContent (System.Collections.ArrayList buffer)
	{
	}
}

public class MPSC_SL70_POINT_TIME : HS_PK_HEADER
{
	public int			nSocialIndex;
	public ushort		wTime;

	public MPSC_SL70_POINT_TIME()
	{
	}

	/// <summary>
	/// The body is six bytes: a 4-byte social index followed by a 2-byte time value.
	/// </summary>
	public override int ReadContent (byte[] buff, int index)
	{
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

public class MPSC_SL70_SOCIAL_INFO : HS_PK_HEADER
{
	public int nSocialIndex;	// 이번사회이벤트게임에서 발생시킨 이벤트게임index 없으면 0리턴
	public long n64TablePoint;
	public long [] n64UserPoint = new long[12];

	public MPSC_SL70_SOCIAL_INFO()
	{

	}

	public override int ReadContent (byte[] buff, int index)
	{
		nSocialIndex = BitConverter.ToInt32(buff, index);
		index += 4;
		n64TablePoint = BitConverter.ToInt64(buff, index);
		index += 8;
		// One 8-byte point for each of the 12 entries brings the body to 108 bytes.
		for(int i=0; i<12; i++) {
			n64UserPoint[i] = BitConverter.ToInt64(buff, index);
			index += 8;
		}
		return index;
	}

	public override void WriteContent (System.Collections.ArrayList buffer)
	{
	}

}

public class MPSC_SL70_POINT_PAYMENT : HS_PK_HEADER
{
	public int nSocialIndex;
	public MS_SOCIAL_RESULTBOARD [] rSResultBoard = new MS_SOCIAL_RESULTBOARD[12];

	public MPSC_SL70_POINT_PAYMENT()
	{
	}

	public override int ReadContent (byte[] buff, int index)
	{
		nSocialIndex = BitConverter.ToInt32(buff, index);
		index += 4;
		// Each board is created new before it is read. The boards are read back to back, each
		// starting where the previous one's reader stopped.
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
