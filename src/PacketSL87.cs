/*
 * Defines the message set for protocol 4183: a factory that maps a header's tag to an empty packet
 * object, and one class per packet. The caller gets an instance from CreateHeader, then calls
 * ReadContent with the buffer and the offset where the payload starts. Each reader walks its
 * fields in a fixed wire order and returns the offset just past what it consumed, and nested seat,
 * pay-table and result-board records continue from that offset through their own ReadContents. The
 * one client-to-server packet instead appends its fields to an ArrayList in WriteContent.
 * Multi-byte values go through BitConverter and so follow the platform's byte order.
 */
using UnityEngine;
using System;
using System.Collections;

public class FPPacketSL87
{
	public const int HPD_SL87 = 4183;    //프로토콜 넘버
	
	public const int MPSC_SL87_TABLE_INFO_TAG = 1;
	public const int MPSC_SL87_START_GAME_TAG = 2;
	public const int MPCS_SL87_SELECT_REQ_TAG = 11;
	public const int MPSC_SL87_RESULT_INFO_TAG = 12;
    public const int MPSC_SL87_EXTRAGAME_RESULT_TAG = 13;
    public const int MPSC_SL87_POINT_TIME_TAG = 21;
	public const int MPSC_SL87_SOCIAL_INFO_TAG = 31;
	public const int MPSC_SL87_POINT_PAYMENT_TAG = 32;
	
	public FPPacketSL87()
	{
    }

    /// <summary>
    /// Returns a new, unread packet for protocol 4183 and the given tag, for example (4183, 12)
    /// gives an MPSC_SL87_RESULT_INFO. An unmatched tag breaks out of the inner switch and, like
    /// any other protocol number, ends in null, so callers must check for null before calling
    /// ReadContent.
    /// </summary>
    public static HS_PK_HEADER CreateHeader(int HWord, int LWord)
    {
        switch (HWord)
        {
            case HPD_SL87:
                switch (LWord)
                {
                    //Server->Client
                    case MPSC_SL87_TABLE_INFO_TAG: return new MPSC_SL87_TABLE_INFO();
                    case MPSC_SL87_START_GAME_TAG: return new MPSC_SL87_START_GAME();
                    case MPSC_SL87_RESULT_INFO_TAG: return new MPSC_SL87_RESULT_INFO();
                    case MPSC_SL87_EXTRAGAME_RESULT_TAG: return new MPSC_SL87_EXTRAGAME_RESULT();
                    case MPSC_SL87_POINT_TIME_TAG: return new MPSC_SL87_POINT_TIME();
                    case MPSC_SL87_SOCIAL_INFO_TAG: return new MPSC_SL87_SOCIAL_INFO();
                    case MPSC_SL87_POINT_PAYMENT_TAG: return new MPSC_SL87_POINT_PAYMENT();

                    //Client->Server
                    case MPCS_SL87_SELECT_REQ_TAG: return new MPCS_SL87_SELECT_REQ();
                }
                break;
        }
        return null;
    }
}

public class MPSC_SL87_TABLE_INFO : HS_PK_HEADER
{
	public uint dwTableNo;                                //테이블 번호
	public int nSocialIndex;                              //소셜 테이블 인덱스
	public long n64DBAccount;							  //해당 유저 db account
	public long[] n64BetChip = new long[4];        //칩 배팅 정보
    public ushort wSocialLimitTime;                       //소셜 테이블 제한 시간
    public uint dwShareReward;                            //배팅 포인트 환산 비율 (100:1,000->100.000)    
	public long n64TablePoint;							  //테이블 포인트 (Tournament mode)
    /// <summary>
    /// Declared before rSeatData but read after all six seats on the wire.
    /// </summary>
    public MS_SL87_MS_PAYTALBE rPayTable;                 //페이블	
	/// <summary>
	/// Elements stay null until ReadContent allocates and fills all six.
	/// </summary>
	public SL_SeatData[] rSeatData = new SL_SeatData[6];  //좌석 정보 (Cash mode or Free mode)

	public MPSC_SL87_TABLE_INFO()
	{
	}
	///MPSC_SL87_TABLE_INFO========================
	public override int ReadContent( byte[] buff, int index )
	{
	    // Reads a fixed 62-byte prefix (4 table number + 4 social index + 8 account + 4×8 chips +
	    // 2 limit time + 4 share reward + 8 table point), then six seat records, then the pay
	    // table, passing the running offset through each nested reader. Marshal.SizeOf on these
	    // boxed values gives their unmanaged sizes (4 for uint and int, 2 for ushort). The seats
	    // and the pay table are reallocated on every call, so references taken earlier keep the
	    // old data.
	    dwTableNo = BitConverter.ToUInt32(buff, index);
		index += System.Runtime.InteropServices.Marshal.SizeOf( dwTableNo );
		nSocialIndex = BitConverter.ToInt32(buff, index);
		index += System.Runtime.InteropServices.Marshal.SizeOf( nSocialIndex );
	    n64DBAccount = BitConverter.ToInt64(buff, index);
		index += sizeof(long);		
		
        // Exactly four chip values are read, matching the array's allocation of four slots.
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

		rPayTable = new MS_SL87_MS_PAYTALBE();		
		index = rPayTable.ReadContents(buff, index);

		return index;
	}

	public override void WriteContent( System.Collections.ArrayList buffer )
	{
	}
	///MPSC_SL87_TABLE_INFO========================
}

public class MPSC_SL87_START_GAME : HS_PK_HEADER
{
	public sbyte cSeat;			                //내 자리
	public long n64RemainMoney;		            //남은 머니
	public uint dwBetMoney;                     //배팅 금액
    public byte bFreeSpinCnt;                   //FreeSpin 횟수
    public uint dwTableActionID;                //게임 진행 ID(유일)

	public MPSC_SL87_START_GAME()
	{
	}

	///MPSC_SL87_START_GAME========================
	public override int ReadContent( byte[] buff, int index )
	{		
	    // Consumes 18 bytes in total: 1 signed seat byte, 8 remaining money, 4 bet, 1 free-spin
	    // count and 4 action ID. The raw seat byte is reinterpreted as signed, so a stored 255
	    // reads as -1.
	    cSeat = (sbyte)buff[index];
		index += System.Runtime.InteropServices.Marshal.SizeOf( cSeat );
		n64RemainMoney = BitConverter.ToInt64(buff, index);
		index += sizeof(long);
        dwBetMoney = BitConverter.ToUInt32(buff, index);
        index += System.Runtime.InteropServices.Marshal.SizeOf( dwBetMoney );
        bFreeSpinCnt = buff[index];
        index += System.Runtime.InteropServices.Marshal.SizeOf( bFreeSpinCnt );
        dwTableActionID = BitConverter.ToUInt32(buff, index);
        index += System.Runtime.InteropServices.Marshal.SizeOf( dwTableActionID );

		return index;
	}

	public override void WriteContent( System.Collections.ArrayList buffer )
	{
	}
	///MPSC_SL87_START_GAME========================
}

public class MPSC_SL87_EXTRAGAME_RESULT : HS_PK_HEADER
{
    public byte bType;                      //Result type (falling / collecting(cursor moving) / picking(target click))
    public long n64TotalEarnMoney;          //추가로 획득한 금액 합계(collecting)
    public byte bEarnFreeSpin;              //획득한 FreeSpin 횟수

    public MPSC_SL87_EXTRAGAME_RESULT()
    {
    }

    ///MPSC_SL87_EXTRAGAME_RESULT========================
    public override int ReadContent( byte[] buff, int index )
    {		
        // Consumes 10 bytes: the type byte, the 8-byte money total and the free-spin byte, in that
        // order.
        bType = buff[index];
        index += System.Runtime.InteropServices.Marshal.SizeOf( bType );
        n64TotalEarnMoney = BitConverter.ToInt64(buff, index);
        index += sizeof(long);
        bEarnFreeSpin = buff[index];
        index += System.Runtime.InteropServices.Marshal.SizeOf( bEarnFreeSpin );

        return index;
    }

    public override void WriteContent( System.Collections.ArrayList buffer )
    {
    }
    ///MPSC_SL87_EXTRAGAME_RESULT========================
}

public class MPSC_SL87_RESULT_INFO : HS_PK_HEADER
{	                                                         
    public int  nSocialIndex;                              //소셜 테이블 인덱스
    public byte bSpinMode;                                   //Spin 모드
    public byte[,] bSymbols = new byte[5, 4];                //릴에 사용될 심볼 정보
    public byte[] bPayLine_Result = new byte[50];            //페이라인별 승리 결과
    public byte[,] bMarkedSymbols = new byte[5, 4];          //승리라인 심볼을 표시할 정보
    public byte[,] bTensionSymbols = new byte[5, 4];         //Tension으로 표시할 피겨 정보
    public byte[] bTensionLine = new byte[5];                //Tension 라인 정보
    public byte bValiableSymbol;                             //보너스 심볼이 유효한지 판단
    public byte bFreeSpin_Count;                             //현재 FreeSpin의 개수
    public long n64GainMoney;                                //획득한 금액
	public uint dwTableActionID;

	public MPSC_SL87_RESULT_INFO()
	{
	}
	
	///MPSC_SL87_RESULT_INFO========================
	public override int ReadContent( byte[] buff, int index )
	{
        // Consumes a fixed 134 bytes: 4 social index, 1 spin mode, 20 symbols, 50 pay-line
        // results, 20 marked, 20 tension symbols, 5 tension lines, 1 bonus-valid flag, 1 free-spin
        // count, 8 gain money and 4 action ID. Any change to an array size shifts every later
        // field.
        nSocialIndex = BitConverter.ToInt32(buff, index);
        index += System.Runtime.InteropServices.Marshal.SizeOf(nSocialIndex);

        bSpinMode = buff[index];
        index += System.Runtime.InteropServices.Marshal.SizeOf(bSpinMode);

        // Each 5×4 grid is filled with the first index outer and the second inner, so the k-th
        // byte of the block lands at [k / 4, k % 4]; for example byte 6 goes to [1, 2].
        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                bSymbols[i, j] = buff[index];
                // Marshal.SizeOf of a boxed byte is 1, so each cell advances the offset by one.
                index += System.Runtime.InteropServices.Marshal.SizeOf(bSymbols[i, j]);
            }
        }

        // The count of 50 is fixed by the layout and must match what the sender writes.
        for (int i = 0; i < 50; i++)
        {
            bPayLine_Result[i] = buff[index];
            index += System.Runtime.InteropServices.Marshal.SizeOf(bPayLine_Result[i]);
        }

        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                bMarkedSymbols[i, j] = buff[index];
                index += System.Runtime.InteropServices.Marshal.SizeOf(bMarkedSymbols[i, j]);
            }
        }

        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 4; j++)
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
        bValiableSymbol = buff[index];
        index += System.Runtime.InteropServices.Marshal.SizeOf(bValiableSymbol);
        bFreeSpin_Count = buff[index];
        index += System.Runtime.InteropServices.Marshal.SizeOf(bFreeSpin_Count);
        n64GainMoney = BitConverter.ToInt64(buff, index);
        index += sizeof(long);
        dwTableActionID = BitConverter.ToUInt32(buff, index);
        index += System.Runtime.InteropServices.Marshal.SizeOf(dwTableActionID);

        return index;
	}

	public override void WriteContent( System.Collections.ArrayList buffer )
	{
	}
	///MPSC_SL87_RESULT_INFO========================
}


public class MPCS_SL87_SELECT_REQ : HS_PK_HEADER
{
    public byte bActionType;  //0:Start, 1:BonusON, 2:FreeON    
    public byte bFreeSpinSet;
	public uint dwBetMoney;
	public uint dwTableActionID;

    public MPCS_SL87_SELECT_REQ()
    {
    }
	
	///MPCS_SL87_SELECT_REQ========================
	public override int ReadContent( byte[] buff, int index )
	{		
		// Client-to-server only: nothing is parsed, and the offset is returned as given.
		return index;
	}

	public override void WriteContent( System.Collections.ArrayList buffer )
	{
	    // Appends 10 bytes in this order: action type, free-spin setting, then the 4-byte bet and
	    // the 4-byte action ID. Add stores each single byte as one ArrayList element, while
	    // AddRange adds the four bytes from BitConverter.GetBytes separately, so a bet of 1000
	    // contributes E8 03 00 00 on a little-endian device.
	    buffer.Add(bActionType);
	    buffer.Add(bFreeSpinSet);
	    buffer.AddRange(System.BitConverter.GetBytes(dwBetMoney));
		buffer.AddRange(System.BitConverter.GetBytes(dwTableActionID));
	}
	///MPCS_SL87_SELECT_REQ========================
}

public class MPSC_SL87_SOCIAL_INFO : HS_PK_HEADER
{
	public int nSocialIndex;           //소셜 테이블 인덱스
	public long n64TablePoint;           //테이블 포인트
	public long[] n64UserPoint = new long[6];   //각 유저의 포인트

	public MPSC_SL87_SOCIAL_INFO()
	{		
	}

	///MPSC_SL87_SOCIAL_INFO========================
	public override int ReadContent( byte[] buff, int index )
	{
		// Consumes 60 bytes: 4 social index, 8 table point and six 8-byte user points, written
		// into the array allocated at construction.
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
	///MPSC_SL87_SOCIAL_INFO========================
}

public class MPSC_SL87_POINT_TIME : HS_PK_HEADER
{
	public int nSocialIndex;        //소셜 테이블 인덱스
	public ushort wTime;              //제한시간(초)
    
	public MPSC_SL87_POINT_TIME()
	{
	}
	
	///MPSC_SL87_POINT_TIME========================
	public override int ReadContent( byte[] buff, int index )
	{		
		// Consumes 6 bytes, a 4-byte index then a 2-byte unsigned time.
		nSocialIndex = BitConverter.ToInt32( buff, index );
		index += System.Runtime.InteropServices.Marshal.SizeOf( nSocialIndex );
        wTime = BitConverter.ToUInt16(buff, index);
        index += sizeof(ushort);
	
        return index ;
    }

	public override void WriteContent( System.Collections.ArrayList buffer )
	{
	}
	///MPSC_SL87_POINT_TIME========================
}

public class MPSC_SL87_POINT_PAYMENT : HS_PK_HEADER
{
	public int nSocialIndex;        //소셜 테이블 인덱스
	
	public MS_SOCIAL_RESULTBOARD[] rSResultBoard = new MS_SOCIAL_RESULTBOARD[6];    //소셜테이블별 결과 정보
    
	public MPSC_SL87_POINT_PAYMENT()
	{
	}

	///MPSC_SL87_POINT_PAYMENT========================
	public override int ReadContent( byte[] buff, int index )
	{		
		// The index is followed by six result boards; each is created fresh and returns the offset
		// where the next board starts.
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
	///MPSC_SL87_POINT_PAYMENT========================
}
