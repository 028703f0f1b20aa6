/*
 * Defines protocol 4184's messages. CreateHeader maps a tag to a new packet object, four
 * server-to-client classes decode a byte buffer field by field, and one request encodes its fields
 * into an ArrayList. Readers take the offset where the payload starts and return the offset after
 * their last byte, passing it through the nested seat and pay-table readers. This table carries a
 * single seat rather than six, uses 5×3 symbol grids, and includes reserve-money values in both
 * the start and result packets.
 */
using UnityEngine;
using System;
using System.Collections;

public class FPPacketSL88
{
	public const int HPD_SL88 = 4184;    //프로토콜 넘버
	
	public const int MPSC_SL88_TABLE_INFO_TAG = 1;
	public const int MPSC_SL88_START_GAME_TAG = 2;
	public const int MPCS_SL88_SELECT_REQ_TAG = 11;
	public const int MPSC_SL88_RESULT_INFO_TAG = 12;
	public const int MPSC_SL88_EXTRAGAME_RESULT_TAG = 13;
    
	public FPPacketSL88()
	{
    }

    /// <summary>
    /// Only five tags are recognised for protocol 4184; a tag such as 21 or 31 falls through to the
    /// break and yields null, as does any other protocol number.
    /// </summary>
    public static HS_PK_HEADER CreateHeader(int HWord, int LWord)
    {
        switch (HWord)
        {
            case HPD_SL88:
                switch (LWord)
                {
                    //Server->Client
                    case MPSC_SL88_TABLE_INFO_TAG: return new MPSC_SL88_TABLE_INFO();
                    case MPSC_SL88_START_GAME_TAG: return new MPSC_SL88_START_GAME();
                    case MPSC_SL88_RESULT_INFO_TAG: return new MPSC_SL88_RESULT_INFO();
                    case MPSC_SL88_EXTRAGAME_RESULT_TAG: return new MPSC_SL88_EXTRAGAME_RESULT();

                    //Client->Server
                    case MPCS_SL88_SELECT_REQ_TAG: return new MPCS_SL88_SELECT_REQ();
                }
                break;
        }
        return null;
    }
}

public class MPSC_SL88_TABLE_INFO : HS_PK_HEADER
{
	public uint dwTableNo;                                //테이블 번호
	public long n64DBAccount;							  //해당 유저 db account
	public long[] n64BetChip = new long[ 4 ];			  //칩 배팅 정보
    public uint dwShareReward;                            //배팅 포인트 환산 비율 (100:1,000->100.000)    
	public SL_SeatData rSeatData; 						  //좌석 정보 (Cash mode or Free mode)
    public MS_SL88_PAYTABLE rPayTable;                    //페이블	

	public MPSC_SL88_TABLE_INFO()
	{
	}
	
	///MPSC_SL88_TABLE_INFO========================
	public override int ReadContent( byte[] buff, int index )
	{
	    // Reads 48 bytes (4 table number, 8 account, four 8-byte chips, 4 share reward), then one
	    // seat record and the pay table through their own readers, each taking and returning the
	    // running offset.
	    dwTableNo = BitConverter.ToUInt32(buff, index);
		index += System.Runtime.InteropServices.Marshal.SizeOf( dwTableNo );
		n64DBAccount = BitConverter.ToInt64(buff, index);
		index += sizeof(long);

	    // The loop bound is the array length, so changing the allocation size changes how many
	    // 8-byte chip values are consumed.
	    for (int i = 0; i < n64BetChip.Length; i++)
	    {
	        n64BetChip[i] = BitConverter.ToInt64(buff, index);
	        index += sizeof(long);
	    }

		dwShareReward = BitConverter.ToUInt32(buff, index);
		index += System.Runtime.InteropServices.Marshal.SizeOf( dwShareReward );

        rSeatData = new SL_SeatData();
        index = rSeatData.ReadContents(buff, index);

        rPayTable = new MS_SL88_PAYTABLE();		
		index = rPayTable.ReadContents(buff, index);

		return index;
	}

	public override void WriteContent( System.Collections.ArrayList buffer )
	{
	}
	///MPSC_SL88_TABLE_INFO========================
}

public class MPSC_SL88_START_GAME : HS_PK_HEADER
{
	public sbyte cSeat;			                                //내 자리
	public long n64RemainMoney;		     //남은 머니
	public uint dwBetMoney;                  //배팅 금액
    public byte bFreeSpinCnt;                //FreeSpin 횟수
    public uint dwTableActionID;             //게임 진행 ID(유일)
    public long[,] n64ReserveMoney = new long[ 4, 5 ]; //배당금액

	public MPSC_SL88_START_GAME()
	{
	}

	///MPSC_SL88_START_GAME========================
	public override int ReadContent( byte[] buff, int index )
	{
	    // Consumes 178 bytes: 14 for seat, money, bet and free-spin count, 160 for the 4×5 reserve
	    // grid, then the 4-byte action ID. The action ID is declared before the grid but comes
	    // last on the wire.
	    cSeat = (sbyte)buff[index];
		index += System.Runtime.InteropServices.Marshal.SizeOf( cSeat );
        n64RemainMoney = BitConverter.ToInt64(buff, index);
        index += sizeof(long);
        dwBetMoney = BitConverter.ToUInt32(buff, index);
        index += System.Runtime.InteropServices.Marshal.SizeOf( dwBetMoney );
        bFreeSpinCnt = buff[index];
        index += System.Runtime.InteropServices.Marshal.SizeOf( bFreeSpinCnt );

        // The grid is filled row by row: the k-th 8-byte value lands at [k / 5, k % 5], so the
        // seventh value (k = 6) goes to [1, 1].
        for ( int i = 0; i < 4; i++ )
        {
            for ( int j = 0; j < 5; j++ )
            {
                n64ReserveMoney[i, j] = BitConverter.ToInt64(buff, index);
                index += sizeof(long);
            }
        }

        dwTableActionID = BitConverter.ToUInt32(buff, index);
        index += System.Runtime.InteropServices.Marshal.SizeOf( dwTableActionID );

		return index;
	}

	public override void WriteContent( System.Collections.ArrayList buffer )
	{
	}
	///MPSC_SL88_START_GAME========================
}

public class MPSC_SL88_EXTRAGAME_RESULT : HS_PK_HEADER
{
    public byte bType;                      //Result type (falling / collecting(cursor moving) / picking(target click))
    public long n64TotalEarnMoney;          //추가로 획득한 금액 합계(collecting)
    public byte bEarnFreeSpin;              //획득한 FreeSpin 횟수

    public MPSC_SL88_EXTRAGAME_RESULT()
    {
    }

    ///MPSC_SL88_EXTRAGAME_RESULT========================
    public override int ReadContent( byte[] buff, int index )
    {		
        // Consumes 10 bytes: a type byte, an 8-byte total and a free-spin byte.
        bType = buff[index];
        index += System.Runtime.InteropServices.Marshal.SizeOf(bType);
        n64TotalEarnMoney = BitConverter.ToInt64(buff, index);
        index += sizeof(long);
        bEarnFreeSpin = buff[index];
        index += System.Runtime.InteropServices.Marshal.SizeOf(bEarnFreeSpin);

        return index;
    }

    public override void WriteContent( System.Collections.ArrayList buffer )
    {
    }
    ///MPSC_SL88_EXTRAGAME_RESULT========================
}

public class MPSC_SL88_RESULT_INFO : HS_PK_HEADER
{	                                                         
    public int nSocialIndex;                                //소셜 테이블 인덱스
    public byte bSpinMode;                                  //Spin 모드
    public byte bFreeSpin_Count;                            //현재 FreeSpin의 개수
    public long n64GainMoney;                               //획득한 금액
    public uint dwTableActionID;
    public byte[,] bSymbols = new byte[ 5, 3 ];				//릴에 사용될 심볼 정보
    public byte[] bSymbol_Result = new byte[ 25 ];				//페이라인별 승리 결과
    public byte[,] bMarkedSymbols = new byte[ 5, 3 ];          //승리라인 심볼을 표시할 정보
    public byte[,] bTensionSymbols = new byte[ 5, 3 ];         //Tension으로 표시할 피겨 정보
    public byte[] bTensionLine = new byte[ 5 ];                //Tension 라인 정보
    public long[] n64ReserveMoney = new long[ 5 ]; //배당금액

    public MPSC_SL88_RESULT_INFO()
	{
	}
	
	///MPSC_SL88_RESULT_INFO========================
	public override int ReadContent( byte[] buff, int index )
	{
	    // Consumes 133 bytes: 4 social index, 1 spin mode, 15 symbols, 25 results, 15 marked, 15
	    // tension, 5 tension lines, 1 free-spin count, 8 gain, 40 for five reserve amounts and 4
	    // action ID.
	    nSocialIndex = BitConverter.ToInt32(buff, index);
	    index += System.Runtime.InteropServices.Marshal.SizeOf( nSocialIndex );

		bSpinMode = buff[index];
		index += System.Runtime.InteropServices.Marshal.SizeOf( bSpinMode );

		// Each 5×3 grid is filled with the second index innermost, so byte k of a block lands at
		// [k / 3, k % 3]; for example byte 7 goes to [2, 1].
		for ( int i = 0; i < 5; i++ )
        {
            for ( int j = 0; j < 3; j++ )
            {
                bSymbols[i, j] = buff[index];
                index += System.Runtime.InteropServices.Marshal.SizeOf( bSymbols[ i, j ] );
            }
        }

		for ( int i = 0; i < 25; i++ )
        {
            bSymbol_Result[ i ] = buff[ index ];
            index += System.Runtime.InteropServices.Marshal.SizeOf( bSymbol_Result[ i ] );
        }

		for ( int i = 0; i < 5; i++ )
        {
            for ( int j = 0; j < 3; j++ )
            {
                bMarkedSymbols[ i, j ] = buff[ index ];
                index += System.Runtime.InteropServices.Marshal.SizeOf( bMarkedSymbols[ i, j ] );
            }
        }

		for ( int i = 0; i < 5; i++ )
        {
            for ( int j = 0; j < 3; j++ )
            {
                bTensionSymbols[ i , j ] = buff[ index ];
                index += System.Runtime.InteropServices.Marshal.SizeOf( bTensionSymbols[ i, j ] );
            }
		}

		for( int i = 0 ; i < 5 ; i++ )
		{
            bTensionLine[ i ] = buff[ index ];
			index += System.Runtime.InteropServices.Marshal.SizeOf( bTensionLine[ i ] );
		}

		// The free-spin count is declared near the top but read only after the tension lines; the
		// order of the reads, not of the declarations, defines the layout.
		bFreeSpin_Count = buff[ index ];
		index += System.Runtime.InteropServices.Marshal.SizeOf( bFreeSpin_Count );

        n64GainMoney = BitConverter.ToInt64(buff, index);
        index += sizeof(long);

		for ( int i = 0; i < 5; i++ )
		{
		    n64ReserveMoney[i] = BitConverter.ToInt64(buff, index);
		    index += sizeof(long);
		}

	    dwTableActionID = BitConverter.ToUInt32(buff, index);
	    index += System.Runtime.InteropServices.Marshal.SizeOf( dwTableActionID );

		return index;
	}

	public override void WriteContent( System.Collections.ArrayList buffer )
	{
	}
	///MPSC_SL88_RESULT_INFO========================
}


public class MPCS_SL88_SELECT_REQ : HS_PK_HEADER
{
    public byte bActionType;
    public uint dwBetMoney;
    public uint dwTableActionID;

    public MPCS_SL88_SELECT_REQ()
    {
    }
	
	///MPCS_SL88_SELECT_REQ========================
	public override int ReadContent( byte[] buff, int index )
	{		
		// Request-only packet: nothing to parse, so the offset is returned unchanged.
		return index;
	}

	/// <summary>
	/// Appends 9 bytes: the action type, the 4-byte bet and the 4-byte action ID, both integers
	/// from BitConverter.GetBytes. Having no second setting byte, this request is one byte shorter
	/// than the 4183 and 4185 selection requests.
	/// </summary>
	public override void WriteContent( System.Collections.ArrayList buffer )
	{
        buffer.Add(bActionType);
		buffer.AddRange(System.BitConverter.GetBytes(dwBetMoney));
		buffer.AddRange(System.BitConverter.GetBytes(dwTableActionID));
	}
	///MPCS_SL88_SELECT_REQ========================
}
