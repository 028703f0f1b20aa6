/*
 * Encodes and decodes protocol 4185 traffic. CreateHeader picks a fresh packet object for a tag,
 * each server-to-client class reads its payload from a byte buffer at a given offset and returns
 * the offset after it, and the selection request appends its fields to an ArrayList. Table info
 * chains six seat records and a pay table, the point-payment packet chains six result boards, and
 * bonus info hands all decoding to SL89_BONUS_INFO. Besides spin and free-spin counts, the start
 * and result packets carry bonus and re-spin state.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class FPPacketSL89
{
	public const int HPD_SL89 = 4185;    //프로토콜 넘버
	
	public const int MPSC_SL89_TABLE_INFO_TAG = 1;
	public const int MPSC_SL89_START_GAME_TAG = 2;
	public const int MPCS_SL89_SELECT_REQ_TAG = 11;
	public const int MPSC_SL89_RESULT_INFO_TAG = 12;
    public const int MPSC_SL89_EXTRAGAME_RESULT_TAG = 13;
    public const int MPCS_SL89_BONUS_INFO_REQ_TAG = 16;
    public const int MPSC_SL89_BONUS_INFO_TAG = 17;
    public const int MPCS_SL89_BONUS_RESULT_REQ_TAG = 18;
    public const int MPSC_SL89_POINT_TIME_TAG = 21;
	public const int MPSC_SL89_SOCIAL_INFO_TAG = 31;
	public const int MPSC_SL89_POINT_PAYMENT_TAG = 32;
	
	public FPPacketSL89()
	{
    }

    /// <summary>
    /// For example (4185, 17) yields an MPSC_SL89_BONUS_INFO; tags without a case below, and any
    /// other protocol number, return null after the break.
    /// </summary>
    public static HS_PK_HEADER CreateHeader(int HWord, int LWord)
    {
        switch (HWord)
        {
            case HPD_SL89:
                switch (LWord)
                {
                    //Server->Client
                    case MPSC_SL89_TABLE_INFO_TAG: return new MPSC_SL89_TABLE_INFO();
                    case MPSC_SL89_START_GAME_TAG: return new MPSC_SL89_START_GAME();
                    case MPSC_SL89_RESULT_INFO_TAG: return new MPSC_SL89_RESULT_INFO();
                    case MPSC_SL89_EXTRAGAME_RESULT_TAG: return new MPSC_SL89_EXTRAGAME_RESULT();
                    case MPSC_SL89_BONUS_INFO_TAG: return new MPSC_SL89_BONUS_INFO();
                    case MPSC_SL89_POINT_TIME_TAG: return new MPSC_SL89_POINT_TIME();
                    case MPSC_SL89_SOCIAL_INFO_TAG: return new MPSC_SL89_SOCIAL_INFO();
                    case MPSC_SL89_POINT_PAYMENT_TAG: return new MPSC_SL89_POINT_PAYMENT();

                    //Client->Server
                    case MPCS_SL89_SELECT_REQ_TAG: return new MPCS_SL89_SELECT_REQ();
                }
                break;
        }
        return null;
    }
}

public class MPSC_SL89_TABLE_INFO : HS_PK_HEADER
{
	public uint dwTableNo;                                //테이블 번호
	public int nSocialIndex;                              //소셜 테이블 인덱스
	public long n64DBAccount;							  //해당 유저 db account
	public long[] n64BetChip = new long[4];        //칩 배팅 정보
    public ushort wSocialLimitTime;                       //소셜 테이블 제한 시간
    public uint dwShareReward;                            //배팅 포인트 환산 비율 (100:1,000->100.000)    
	public long n64TablePoint;							  //테이블 포인트 (Tournament mode)
    public MS_SL89_MS_PAYTALBE rPayTable;                 //페이블	
	/// <summary>
	/// Elements stay null until ReadContent allocates and fills all six.
	/// </summary>
	public SL_SeatData[] rSeatData = new SL_SeatData[6];  //좌석 정보 (Cash mode or Free mode)

	public MPSC_SL89_TABLE_INFO()
	{
	}
	///MPSC_SL89_TABLE_INFO========================
	public override int ReadContent( byte[] buff, int index )
	{
	    // Reads a fixed 62-byte prefix: 4 table number, 4 social index, 8 account, four 8-byte
	    // chips, 2 limit time, 4 share reward and 8 table point. Six seat records follow, then the
	    // pay table, even though the pay table field is declared first. Both the seats and the pay
	    // table are new objects on every call.
	    dwTableNo = BitConverter.ToUInt32(buff, index);
		index += System.Runtime.InteropServices.Marshal.SizeOf( dwTableNo );
		nSocialIndex = BitConverter.ToInt32(buff, index);
		index += System.Runtime.InteropServices.Marshal.SizeOf( nSocialIndex );
	    n64DBAccount = BitConverter.ToInt64(buff, index);
		index += sizeof(long);		
		
        for (int i = 0; i < 4; i++)
        {
            n64BetChip[i] = BitConverter.ToInt64(buff, index);
            index += sizeof(long);
        }
        wSocialLimitTime = BitConverter.ToUInt16(buff, index);
        index += System.Runtime.InteropServices.Marshal.SizeOf( wSocialLimitTime );
        dwShareReward = BitConverter.ToUInt32(buff, index);
        index += System.Runtime.InteropServices.Marshal.SizeOf( dwShareReward );
        n64TablePoint = BitConverter.ToInt64(buff, index);
		index += sizeof(long);

		for (int i = 0; i < 6; i++)
		{			
            rSeatData[i] = new SL_SeatData();
			index = rSeatData[i].ReadContents(buff, index);
		}

		rPayTable = new MS_SL89_MS_PAYTALBE();		
		index = rPayTable.ReadContents(buff, index);

		return index;
	}

	public override void WriteContent( System.Collections.ArrayList buffer )
	{
	}
	///MPSC_SL89_TABLE_INFO========================
}

public class MPSC_SL89_START_GAME : HS_PK_HEADER
{
	public sbyte cSeat;			                           //내 자리
	public long n64RemainMoney;		                       //남은 머니
	public uint dwBetMoney;                                //배팅 금액
    public byte bBonus;                                    //Bonusgame 여부
    public byte bFreeSpinCnt;                              //FreeSpin 횟수
    public byte bReSpinCnt;                                //ReSpin 횟수
    public byte bReSpinType;                               //ReSpin 설정 타입(0:Cancel 1:Start)
    public uint dwTableActionID;                           //게임 진행 ID(유일)

	public MPSC_SL89_START_GAME()
	{
	}

	///MPSC_SL89_START_GAME========================
	public override int ReadContent( byte[] buff, int index )
	{		
	    // Consumes 21 bytes: 1 signed seat byte, 8 remaining money, 4 bet, four 1-byte fields
	    // (bonus, free spins, re-spins, re-spin type), then the 4-byte action ID.
	    cSeat = (sbyte)buff[index];
		index += System.Runtime.InteropServices.Marshal.SizeOf( cSeat );
		n64RemainMoney = BitConverter.ToInt64(buff, index);
		index += sizeof(long);
		dwBetMoney = BitConverter.ToUInt32(buff, index);
		index += System.Runtime.InteropServices.Marshal.SizeOf( dwBetMoney );
        bBonus = buff[index];
        index += System.Runtime.InteropServices.Marshal.SizeOf( bBonus );
        bFreeSpinCnt = buff[index];
        index += System.Runtime.InteropServices.Marshal.SizeOf( bFreeSpinCnt );
        bReSpinCnt = buff[index];
        index += System.Runtime.InteropServices.Marshal.SizeOf( bReSpinCnt );
        bReSpinType = buff[index];
        index += System.Runtime.InteropServices.Marshal.SizeOf(bReSpinType);
        dwTableActionID = BitConverter.ToUInt32(buff, index);
        index += System.Runtime.InteropServices.Marshal.SizeOf( dwTableActionID );

		return index;
	}

	public override void WriteContent( System.Collections.ArrayList buffer )
	{
	}
	///MPSC_SL89_START_GAME========================
}

public class MPSC_SL89_EXTRAGAME_RESULT : HS_PK_HEADER
{
    public byte bType;                      //Result type (falling / collecting(cursor moving) / picking(target click))
    public long n64TotalEarnMoney;          //추가로 획득한 금액 합계(collecting)
    public byte bEarnFreeSpin;              //획득한 FreeSpin 횟수
    public byte bEarnReSpin;                //획득한 ReSpin 횟수

    public MPSC_SL89_EXTRAGAME_RESULT()
    {
    }

    ///MPSC_SL89_EXTRAGAME_RESULT========================
    public override int ReadContent( byte[] buff, int index )
    {
        // The warning is logged on every call before any byte is read. The read consumes 11 bytes,
        // one more than the 4183 and 4184 variants because of the trailing re-spin count.
        Debug.LogWarning("읽는다 MPSC_SL89_EXTRAGAME_RESULT - 1");
        bType = buff[index];
        index += System.Runtime.InteropServices.Marshal.SizeOf( bType );
        n64TotalEarnMoney = BitConverter.ToInt64(buff, index);
        index += sizeof(long);
        bEarnFreeSpin = buff[index];
        index += System.Runtime.InteropServices.Marshal.SizeOf( bEarnFreeSpin );
        bEarnReSpin = buff[index];
        index += System.Runtime.InteropServices.Marshal.SizeOf(bEarnReSpin);

        return index;
    }

    public override void WriteContent( System.Collections.ArrayList buffer )
    {
    }
    ///MPSC_SL89_EXTRAGAME_RESULT========================
}

public class MPSC_SL89_RESULT_INFO : HS_PK_HEADER
{	                                                         
    public byte bSpinMode;                                   //Spin 모드
    public byte bBonus;                                      //Bonusgame 여부
    public byte bFreeSpin_Count;                             //현재 FreeSpin의 개수
    public byte bReSpin_Count;                               //현재 ReSpin의 개수
    public byte bReSpinType;               //ReSpin 설정 타입(0:Cancel 1:Start)
    public long n64GainMoney;                                //획득한 금액
    public uint dwTableActionID;
    public byte[,] bSymbols = new byte[5, 3];                //릴에 사용될 심볼 정보
    public byte[] bPayLine_Result = new byte[25];            //페이라인별 승리 결과
    public byte[,] bMarkedSymbols = new byte[5, 3];          //승리라인 심볼을 표시할 정보
    public byte[,] bTensionSymbols = new byte[5, 3];         //Tension으로 표시할 피겨 정보
    public byte[] bTensionLine = new byte[5];                //Tension 라인 정보

	public MPSC_SL89_RESULT_INFO()
	{
	}
	
	///MPSC_SL89_RESULT_INFO========================
	public override int ReadContent( byte[] buff, int index )
	{
	    // Consumes 92 bytes and, unlike the 4183 and 4184 result packets, begins with the spin
	    // mode because there is no social index. The layout is 1 mode, 15 symbols, 25 results, 15
	    // marked, 15 tension, 5 tension lines, four status bytes, 8 gain and 4 action ID.
	    Debug.LogWarning("읽는다 MPSC_SL89_RESULT_INFO - 1");
        bSpinMode = buff[index];
        index += System.Runtime.InteropServices.Marshal.SizeOf(bSpinMode);

        // The k-th byte of each 5×3 grid goes to [k / 3, k % 3]; for example byte 14 lands in [4,
        // 2], the last cell.
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                bSymbols[i, j] = buff[index];
                index += System.Runtime.InteropServices.Marshal.SizeOf(bSymbols[i, j]);
            }
        }

        for (int i = 0; i < 25; i++)
        {
            bPayLine_Result[i] = buff[index];
            index += System.Runtime.InteropServices.Marshal.SizeOf(bPayLine_Result[i]);
        }

        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                bMarkedSymbols[i, j] = buff[index];
                index += System.Runtime.InteropServices.Marshal.SizeOf(bMarkedSymbols[i, j]);
            }
        }

        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                bTensionSymbols[i, j] = buff[index];
                index += System.Runtime.InteropServices.Marshal.SizeOf(bTensionSymbols[i, j]);
            }
        }

        for (int i = 0; i < 5; i++)
        {
            bTensionLine[i] = buff[index];
            index += System.Runtime.InteropServices.Marshal.SizeOf(bTensionLine[i]);
        }
        // These four status bytes are declared first but arrive after the tension lines; reading
        // them in declaration order would shift every later field.
        bBonus = buff[index];
        index += System.Runtime.InteropServices.Marshal.SizeOf(bBonus);
        bFreeSpin_Count = buff[index];
        index += System.Runtime.InteropServices.Marshal.SizeOf(bFreeSpin_Count);
        bReSpin_Count = buff[index];
        index += System.Runtime.InteropServices.Marshal.SizeOf(bReSpin_Count);
        bReSpinType = buff[index];
        index += System.Runtime.InteropServices.Marshal.SizeOf(bReSpinType);
        n64GainMoney = BitConverter.ToInt64(buff, index);
        index += sizeof(long);
        dwTableActionID = BitConverter.ToUInt32(buff, index);
        index += System.Runtime.InteropServices.Marshal.SizeOf(dwTableActionID);

        return index;
	}

	public override void WriteContent( System.Collections.ArrayList buffer )
	{
	}
	///MPSC_SL89_RESULT_INFO========================
}

public class MPSC_SL89_SOCIAL_INFO : HS_PK_HEADER
{
	public int nSocialIndex;           //소셜 테이블 인덱스
	public long n64TablePoint;           //테이블 포인트
	public long[] n64UserPoint = new long[6];   //각 유저의 포인트

	public MPSC_SL89_SOCIAL_INFO()
	{
	}

	///MPSC_SL89_SOCIAL_INFO========================
	public override int ReadContent( byte[] buff, int index )
	{
		// Consumes 60 bytes: 4 index, 8 table point and six 8-byte user points, overwriting the
		// array allocated with the packet.
		nSocialIndex = BitConverter.ToInt32( buff, index );
		index += System.Runtime.InteropServices.Marshal.SizeOf( nSocialIndex );
		n64TablePoint = BitConverter.ToInt64(buff, index);
		index += sizeof(long);

		for (int i = 0; i < 6; i++)
		{
			n64UserPoint[i] = BitConverter.ToInt64( buff, index );
			index += sizeof( long );
		}
        
		return index ;
    }

	public override void WriteContent( System.Collections.ArrayList buffer )
	{
	}
	///MPSC_SL89_SOCIAL_INFO========================
}

public class MPSC_SL89_POINT_TIME : HS_PK_HEADER
{
	public int nSocialIndex;        //소셜 테이블 인덱스
	public ushort wTime;              //제한시간(초)
    
	public MPSC_SL89_POINT_TIME()
	{
	}
	
	///MPSC_SL89_POINT_TIME========================
	public override int ReadContent( byte[] buff, int index )
	{		
		// Consumes 6 bytes; wTime is unsigned, so it ranges from 0 to 65535.
		nSocialIndex = BitConverter.ToInt32( buff, index );
		index += System.Runtime.InteropServices.Marshal.SizeOf( nSocialIndex );
        wTime = BitConverter.ToUInt16(buff, index);
        index += sizeof(ushort);
	
        return index ;
    }

	public override void WriteContent( System.Collections.ArrayList buffer )
	{
	}
	///MPSC_SL89_POINT_TIME========================
}

public class MPSC_SL89_POINT_PAYMENT : HS_PK_HEADER
{
	public int nSocialIndex;        //소셜 테이블 인덱스
	
	public MS_SOCIAL_RESULTBOARD[] rSResultBoard = new MS_SOCIAL_RESULTBOARD[6];    //소셜테이블별 결과 정보
    
	public MPSC_SL89_POINT_PAYMENT()
	{
    }

    ///MPSC_SL89_POINT_PAYMENT========================
	public override int ReadContent( byte[] buff, int index )
	{		
		// The index is followed by six result boards, each created fresh; the offset each one
		// returns is where the next starts, so the total length depends on that record's layout.
		nSocialIndex = BitConverter.ToInt32 (buff, index );
		index += System.Runtime.InteropServices.Marshal.SizeOf( nSocialIndex );
        
		for (int i = 0; i < 6; i++)
		{			
			rSResultBoard[i] = new MS_SOCIAL_RESULTBOARD();
			index = rSResultBoard[i].ReadContents(buff, index);
		}
        
		return index;
	}

	public override void WriteContent( System.Collections.ArrayList buffer )
	{
	}
	///MPSC_SL89_POINT_PAYMENT========================
}

public class MPCS_SL89_SELECT_REQ : HS_PK_HEADER
{
    public byte bActionType;  //0:Start, 1:get ReSpin reel, 2:stop ReSpin, 3:-, 4:BonusON, 5:FreeOn
    public byte bRespinSet;   //0:Cancel 1:Start
	public uint dwBetMoney;
	public uint dwTableActionID;

    public MPCS_SL89_SELECT_REQ()
    {
    }
	
	///MPCS_SL89_SELECT_REQ========================
	public override int ReadContent( byte[] buff, int index )
	{		
		// Client-to-server only: nothing is parsed, and the offset comes back unchanged.
		return index;
	}

	/// <summary>
	/// Appends 10 bytes: action type, re-spin setting, bet and action ID. The two integers go
	/// through BitConverter.GetBytes, so a bet of 500 adds F4 01 00 00 on a little-endian device.
	/// </summary>
	public override void WriteContent( System.Collections.ArrayList buffer )
	{
        buffer.Add(bActionType);
        buffer.Add(bRespinSet);
	    buffer.AddRange(BitConverter.GetBytes(dwBetMoney));
		buffer.AddRange(BitConverter.GetBytes(dwTableActionID));
	}
	///MPCS_SL89_SELECT_REQ========================
}

public class MPSC_SL89_BONUS_INFO : HS_PK_HEADER
{
    /// <summary>
    /// Null until the first ReadContent call.
    /// </summary>
    public SL89_BONUS_INFO BonusInfo;

    public MPSC_SL89_BONUS_INFO()
	{
	}
	
	///MPSC_SL89_BONUS_INFO========================
	public override int ReadContent( byte[] buff, int index )
	{
	    // A new bonus record replaces the previous one on each read, unlike the SL86 bonus
	    // packets, which reuse one allocated with the packet; its ReadContents decides how many
	    // bytes are consumed.
	    BonusInfo = new SL89_BONUS_INFO();
	    index = BonusInfo.ReadContents(buff, index);

		return index;
	}

	public override void WriteContent( System.Collections.ArrayList buffer )
	{
	}
	///MPSC_SL89_BONUS_INFO========================
}
