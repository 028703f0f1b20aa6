/*
 * Builds and decodes the message objects of a second game group. CreateHeader picks a message from
 * a group word and a tag word, and ReadContent then fills it from a byte buffer, returning the
 * offset after the last byte it used. Tags from 31 to 42 are written in decimal and the rest in
 * hex, but all share one inner switch, so every tag value must stay distinct. Several messages
 * hand their whole payload to nested structures, whose ReadContents decide how many bytes are
 * taken. Messages with a WriteContent body append their fields to an ArrayList in wire order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FPPacketBG {
    public const int HPD_BG				= 0x100D;

    //MPSC
    public const int MPSC_BG_TABLE_INFO_TAG				= 0x0001;	//기본 테이블 정보 요청
    public const int MPCS_BG_CHECK_INDEX_TAG			= 0x0002;	//인덱스 요청
    public const int MPSC_BG_INDEX_INFO_TAG				= 0x0003;	//인덱스 응답
    public const int MPSC_BG_UNFINISHED_INFO_TAG		= 0x0004;	//미처리 작업 응답
    public const int MPBT_BG_NEXT_GAME_TAG				= 0x0005;	//다음 라운드를 호출한다
    public const int MPSC_BG_OPTION_INFO_TAG			= 0x0006;	//보드 레벨제한 정보 받기
    public const int MPSC_BG_USABLE_EXITEM_TAG			= 0x0007;	//황금공 표시 여부

    public const int MPCS_BGIDX_BUY_BOARDS_TAG			= 31 ;	//보드를 샀을 때
    public const int MPSC_BGIDX_START_GAME_TAG			= 32 ;	//보드 생성 정보 
    public const int MPCS_BGIDX_SELECT_CELL_TAG			= 33 ;	//볼을 뽑을 때 
    public const int MPCS_BGIDX_CHANGE_TIME_TAG			= 34 ;	//보드의 시간이 바뀌었다.
    public const int MPSC_BGIDX_ACHIEVE_INFO_TAG		= 35 ;	//볼이 추첨되었을 때
    public const int MPSC_BGIDX_RESULT_INFO_TAG			= 36 ;	//보드 결과 정보
    public const int MPCS_BGIDX_USE_GOLDEN_BALL_TAG		= 41 ;	//황금볼 사용시
    public const int MPSC_BGIDX_GOLDEN_BALL_INFO_TAG	= 42 ;	//황금볼 결과 정보

    public FPPacketBG() { }
    /// <summary>
    /// Only tags with a case here produce an object, and MPSC_BG_OPTION_INFO_TAG yields
    /// MS_LEVEL_LIMIT. An unknown tag or an unknown group returns null.
    /// </summary>
    public static HS_PK_HEADER CreateHeader( int HWord, int LWord ) {
        switch( HWord ) {
        case HPD_BG :
            switch( LWord ) {
            case MPSC_BG_INDEX_INFO_TAG:			return new MPSC_BG_INDEX_INFO();
            case MPSC_BG_TABLE_INFO_TAG:			return new MPSC_BG_TABLE_INFO();
            case MPSC_BG_UNFINISHED_INFO_TAG:		return new MPSC_BG_UNFINISHED_INFO();
            case MPBT_BG_NEXT_GAME_TAG:			    return new MPBT_BG_NEXT_GAME();

            case MPSC_BGIDX_START_GAME_TAG:	        return new MPSC_BGIDX_START_GAME();
            case MPSC_BGIDX_RESULT_INFO_TAG:		return new MPSC_BGIDX_RESULT_INFO();

            case MPSC_BG_OPTION_INFO_TAG:			return new MS_LEVEL_LIMIT();
            case MPSC_BG_USABLE_EXITEM_TAG:			return new MPSC_BG_USABLE_EXITEM();
            case MPSC_BGIDX_GOLDEN_BALL_INFO_TAG: 	return new MPSC_BGIDX_GOLDEN_BALL_INFO();
            }
            break;
        }
        return null; 
    }
}

//서버와 일치여부 검사.
public class MPCS_BG_CHECK_INDEX : HS_PK_HEADER {
    public int nSendIdx;
    public int nRecvIdx;

    public MPCS_BG_CHECK_INDEX() { }
    /// <summary>
    /// Two 32-bit ints, nSendIdx then nRecvIdx. Since sizeof(int) is 4, reading from index 0
    /// returns 8. WriteContent appends the same two values in the same order.
    /// </summary>
    public override int ReadContent(byte[] buff, int index) {
        nSendIdx		= BitConverter.ToInt32(buff, index);	index += sizeof(int);
        nRecvIdx		= BitConverter.ToInt32(buff, index);	index += sizeof(int);
        return	index;
    }
    public override void	WriteContent(System.Collections.ArrayList buffer) {
        buffer.AddRange(BitConverter.GetBytes(nSendIdx));
        buffer.AddRange(BitConverter.GetBytes(nRecvIdx));
    }
}


//보드 레벨별 금액제한
public class MS_LEVEL_LIMIT : HS_PK_HEADER {
    public uint[] dwBetLimit	= new uint[4];
    public MS_LEVEL_LIMIT() { }
    public override int ReadContent(byte[] buff, int index) {
        // Logs the buffer length and start offset to Unity's console on every read, before
        // decoding.
        Debug.Log("MS_LEVEL_LIMIT " + buff.Length + " index " + index);
        // Four 32-bit limits, read one after another.
        for(int i = 0; i < 4; ++i) {
            dwBetLimit[i]	= BitConverter.ToUInt32(buff, index);	index += MS_PK_HEADER.SIZE_DWORD;
        }
        return	index;
    }
    public override void	WriteContent(System.Collections.ArrayList buffer) { }
}


//시간이 다됬을 때 호출된다.
public class MPSC_BG_INDEX_INFO : HS_PK_HEADER {
    /// <summary>
    /// By default enum numbering, eContinue is 0 and eReset is 1. bNeedReset keeps the raw byte and
    /// is not converted here.
    /// </summary>
    public enum NEEDRESET_STATE {
        eContinue,
        eReset
    };
    public byte bNeedReset;
    public int nSendIdx;
    public int nRecvIdx;
    public MPSC_BG_INDEX_INFO() { }
    /// <summary>
    /// One flag byte, then the same nSendIdx and nRecvIdx pair as MPCS_BG_CHECK_INDEX, here
    /// advanced by SIZE_DWORD.
    /// </summary>
    public override int	ReadContent(byte[] buff, int index) {
        bNeedReset	= buff[index];			        index += MS_PK_HEADER.SIZE_BYTE;
        nSendIdx	= BitConverter.ToInt32(buff, index);	    index += MS_PK_HEADER.SIZE_DWORD;
        nRecvIdx	= BitConverter.ToInt32(buff, index);	    index += MS_PK_HEADER.SIZE_DWORD;
        return	index;
    }
    public override void	WriteContent(System.Collections.ArrayList buffer) { }
}

public class MPSC_BG_TABLE_INFO : HS_PK_HEADER {
    public uint dwTableNo;
    public byte bBlindStep;
    public uint dwShareReward;
    public byte bExtraTimes;
    public ushort[] wRewardMultiply = new ushort[4];
    public long[] n64BetChip		= new long[4];
    public byte[] bFreeBoardsCnt	= new byte[4];
    public byte[] bJackpotPercent	= new byte[3];
    public byte[] bJackpotBall      = new byte[6];
    public MPSC_BG_TABLE_INFO() { }
    /// <summary>
    /// Scalar fields, then five arrays read back to back.
    /// </summary>
    public override int ReadContent(byte[] buff, int index) {
        dwTableNo				= BitConverter.ToUInt32(buff, index);			index += MS_PK_HEADER.SIZE_DWORD;
        bBlindStep				= buff[index];									index += MS_PK_HEADER.SIZE_BYTE;
        dwShareReward			= BitConverter.ToUInt32(buff, index);			index += MS_PK_HEADER.SIZE_DWORD;
        bExtraTimes				= buff[index];									index += MS_PK_HEADER.SIZE_BYTE;
        for(int i = 0; i < 4; ++i) {
            wRewardMultiply[i]	= BitConverter.ToUInt16(buff, index);			index += MS_PK_HEADER.SIZE_WORD;
        }
        for(int i = 0; i < 4; ++i) {
            n64BetChip[i]		= BitConverter.ToInt64(buff, index);			index += MS_PK_HEADER.SIZE_LONG;
        }
        for(int i = 0; i < 4; ++i) {
            bFreeBoardsCnt[i]	= buff[index];									index += MS_PK_HEADER.SIZE_BYTE;
        }
        for(int i = 0; i < 3; ++i) {
            bJackpotPercent[i]	= buff[index];									index += MS_PK_HEADER.SIZE_BYTE;
        }
        // The byte count of this loop follows bJackpotBall.Length, so resizing that array changes
        // how many bytes are consumed.
        for(int i = 0; i < bJackpotBall.Length; ++i) {
            bJackpotBall[i] = buff[index]; index++;
        }
        return index;
    }
    public override void	WriteContent(System.Collections.ArrayList buffer) { }
}

public class MPSC_BG_UNFINISHED_INFO : HS_PK_HEADER {
    public MS_BG_GAME				bg_game;
    public MS_BG_GAME_PROCESS		bg_game_process;
    public MS_BG_GOLDEN_GAME        golden_Info;
    public MPSC_BG_UNFINISHED_INFO() { }
    /// <summary>
    /// Three nested structures read in sequence, each starting where the previous one stopped;
    /// reordering them would misalign all three.
    /// </summary>
    public override int ReadContent(byte[] buff, int index) {
        bg_game		= new MS_BG_GAME();
        index = bg_game.ReadContents(buff, index);
        bg_game_process		= new MS_BG_GAME_PROCESS();
        index = bg_game_process.ReadContents(buff, index);
        golden_Info = new MS_BG_GOLDEN_GAME();
        index = golden_Info.ReadContents(buff, index);
        return	index;
    }
    public override void	WriteContent(System.Collections.ArrayList buffer) { }
}

public class MPCS_BGIDX_BUY_BOARDS : HS_PK_HEADER {
    public byte bBoardsCnt;
    public byte bBetPerCardIdx;
    public MPCS_BGIDX_BUY_BOARDS() { }
    public override int ReadContent(byte[] buff, int index) {
        bBoardsCnt			= buff[index];	index++;
        bBetPerCardIdx		= buff[index];	index++;
        return	index;
    }
    /// <summary>
    /// Two bytes, count then bet index, the same order ReadContent expects.
    /// </summary>
    public override void	WriteContent(System.Collections.ArrayList buffer) { 
        buffer.Add(bBoardsCnt);
        buffer.Add(bBetPerCardIdx);
    }
}

public class MPSC_BGIDX_START_GAME : HS_PK_HEADER {
    public MS_BG_GAME bg_game;
    public MPSC_BGIDX_START_GAME() { }
    public override int	ReadContent(byte[] buff, int index) {
        bg_game		= new MS_BG_GAME();
        index = bg_game.ReadContents(buff, index);
        return	index;
    }
    public override void	WriteContent(System.Collections.ArrayList buffer) { }
}

//볼이 선택되었다.
public class MPCS_BGIDX_SELECT_CELL : HS_PK_HEADER {
    public byte					bUsedBallCnt;
    public byte					bSelectCnt;
    public MS_BG_SELECT_CELL[]  lpSelectCell;
    public MPCS_BGIDX_SELECT_CELL() { }
    public override int	ReadContent(byte[] buff, int index) {
        return	index;
    }
    /// <summary>
    /// Emits 2 + 2*bSelectCnt entries: the two counts, then a board index and a select index for
    /// each cell. For example, bSelectCnt 3 gives 8 entries, and bSelectCnt 0 writes only the
    /// counts. lpSelectCell must hold at least bSelectCnt elements, or the loop throws.
    /// </summary>
    public override void	WriteContent(System.Collections.ArrayList buffer) { 
        buffer.Add(bUsedBallCnt);
        buffer.Add(bSelectCnt);

        for(int i = 0; i < bSelectCnt; ++i) {
            buffer.Add(lpSelectCell[i].bBoardIdx);
            buffer.Add(lpSelectCell[i].bSelectIdx);
        }
    }
}

public class MPCS_BGIDX_CHANGE_TIME : HS_PK_HEADER {
    public byte bCurrentTime;
    public MPCS_BGIDX_CHANGE_TIME() { }
    public override int	ReadContent(byte[] buff, int index) {
        bCurrentTime		= buff[index];	index++;
        return	index;
    }
    /// <summary>
    /// One byte, the same single field ReadContent reads.
    /// </summary>
    public override void	WriteContent(System.Collections.ArrayList buffer) { 
        buffer.Add(bCurrentTime);
    }
}

public class MPSC_BGIDX_RESULT_INFO : HS_PK_HEADER {
    public long		n64GainMoney;
    public long		n64LevelPoint;
    public byte[]    bBingoCnt		= new byte[4];
    public long[]    n64PayMoney	= new long[4];
    public byte[]	bFreeBoardsCnt	= new byte[4];

    public MPSC_BGIDX_RESULT_INFO() { }
    /// <summary>
    /// The per-board arrays come first and the two 64-bit totals last, the reverse of their
    /// declaration order.
    /// </summary>
    public override int ReadContent(byte[] buff, int index) {
        for(int i = 0; i < 4; ++i) {
            bBingoCnt[i]			= buff[index];							index++;
        }
        for(int i = 0; i < 4; ++i) {
            n64PayMoney[i]			= BitConverter.ToInt64(buff, index);	index += MS_PK_HEADER.SIZE_LONG;
        }
        for(int i = 0; i < 4; ++i) {
            bFreeBoardsCnt[i]		= buff[index];							index += MS_PK_HEADER.SIZE_BYTE;
        }
        n64GainMoney					= BitConverter.ToInt64(buff, index);	index += MS_PK_HEADER.SIZE_LONG;
        n64LevelPoint					= BitConverter.ToInt64(buff, index);	index += MS_PK_HEADER.SIZE_LONG;

        return	index;
    }
    public override void	WriteContent(System.Collections.ArrayList buffer) { }
}

public class MPBT_BG_NEXT_GAME : HS_PK_HEADER {
    public MPBT_BG_NEXT_GAME() { }
    public override int ReadContent(byte[] buff, int index) {
        return	index;
    }
    public override void	WriteContent(System.Collections.ArrayList buffer) { }
}

public class MPSC_BG_USABLE_EXITEM : HS_PK_HEADER {
    public MS_EXTRA_ITEM extraItem;
    public MPSC_BG_USABLE_EXITEM() { }
    /// <summary>
    /// The whole payload is one MS_EXTRA_ITEM, which sets how far the offset moves.
    /// </summary>
    public override int ReadContent(byte[] buff, int index) {
        extraItem			= new MS_EXTRA_ITEM();
        index = extraItem.ReadContents(buff, index);
        return	index;
    }
    public override void	WriteContent(System.Collections.ArrayList buffer) { }
}

public class MPSC_BGIDX_GOLDEN_BALL_INFO : HS_PK_HEADER {
    public MS_BG_GOLDEN_GAME info;
    public MPSC_BGIDX_GOLDEN_BALL_INFO() { }
    public override int ReadContent(byte[] buff, int index) {
        // The same MS_BG_GOLDEN_GAME structure that ends MPSC_BG_UNFINISHED_INFO.
        info = new MS_BG_GOLDEN_GAME();
        index = info.ReadContents(buff, index);
        return index;
    }
    public override void WriteContent(ArrayList buffer) { }
}

public class MPCS_BGIDX_USE_GOLDEN_BALL : HS_PK_HEADER {
    public byte bItemIdx;
    public uint dwItemNo;
    public MPCS_BGIDX_USE_GOLDEN_BALL() { }
    public override int ReadContent(byte[] buff, int index) {
        bItemIdx = buff[index]; index++;
        return index;
    }
    /// <summary>
    /// Emits five entries: the item index byte, then the four bytes of dwItemNo in the machine's
    /// byte order.
    /// </summary>
    public override void WriteContent(ArrayList buffer) { 
        buffer.Add(bItemIdx);
        buffer.AddRange(BitConverter.GetBytes(dwItemNo));
    }
}
