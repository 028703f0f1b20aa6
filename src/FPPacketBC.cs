/*
 * Builds and decodes one game group's binary messages. CreateHeader maps a group word and a tag
 * word to a new, empty message object. That object's ReadContent then fills its public fields from
 * a byte buffer in a fixed wire order, starting at a given offset and returning the offset after
 * the last byte it read, so the caller can continue from there. Multi-byte values go through
 * BitConverter, so they use the machine's byte order. The few WriteContent bodies that do work
 * append fields to an ArrayList in wire order; the others append nothing.
 */
using System;

public class FPPacketBC {
    /// <summary>
    /// Group word that CreateHeader's outer switch checks; any other group value falls through to
    /// the null return.
    /// </summary>
    public const int HPD_BC							= 0x1033;

    //MPSC
    public const int MPSC_BC_TABLE_OPTION_TAG		= 0x0101 ;	//Table Option 정보를 받는다.
    public const int MPSC_BC_SELECT_REQ_TAG			= 0x0111 ;	//선택 요청
    public const int MPCS_BC_SELECT_RES_TAG			= 0x0112 ;	//선택 요청 응답
    public const int MPSC_BC_OTHERBETTING_INFO_TAG	= 0x0113 ;	//다른 사람의 선택 정보
    public const int MPSC_BC_OTHERREBET_INFO_TAG	= 0x0114 ;	//다른 사람의 선택(re betting) 정보
    public const int MPSC_BC_SELECT_RESULT_TAG		= 0x0115 ;	//자신의 선택 결과 
    public const int MPSC_BC_CARDDEAL_INFO_TAG		= 0x0116 ;	//카드 분배 정보 
    public const int MPSC_BC_RESULT_INFO_TAG		= 0x0121 ;	//다른 사람의 선택 정보
    public const int MPSC_BC_SOCIALPOINT_TAG		= 0x0122 ;	//서버로 부터 받은 사회적점수
    public const int MPSC_BC_SOCIALREWARD_TAG		= 0x0123 ;	//서버로 부터 받은 사회적 보상 지급.
    public const int MPSC_BC_TABLE_INFO2_TAG		= 0x0130 ;	//테이블의 진행중 정보
    public const int MPSC_BC_ACCOUNT_ANI_TAG		= 0x0131 ;	//자산 바뀐 캐릭터 정보
    public const int MPSC_BC_HISTORY_RESET_TAG		= 0x0140 ;	//이력을 초기화 시킨다.
    public const int MPSC_BC_POINT_TIME_TAG			= 0x0150 ;	//사회적 공헌도 완료 시간받기.
    public const int MPSC_BC_SOCIAL_INFO_TAG		= 0x0151 ;	//사회적 공헌도 정보받기.
    public const int MPSC_BC_POINT_PAYMENT_TAG		= 0x0152 ;	//사회적 공헌도 지급.

    public FPPacketBC () {}
    /// <summary>
    /// Returns a fresh message whose fields keep their defaults until its ReadContent is called
    /// with the payload. Returns null when HWord is not HPD_BC or LWord matches no case, so callers
    /// must check for null before reading. Example: (HPD_BC, MPSC_BC_SELECT_RESULT_TAG) yields an
    /// MPSC_BC_SELECT_RESULT whose arrays are still all zero.
    /// </summary>
    public static HS_PK_HEADER CreateHeader( int HWord, int LWord ) {
        switch( HWord ) {
        case HPD_BC :
            switch(LWord)
            {
            case MPSC_BC_TABLE_OPTION_TAG:		return new MPSC_BC_TABLE_OPTION();
            case MPSC_BC_CARDDEAL_INFO_TAG:		return new MPSC_BC_CARDDEAL_INFO();
            case MPSC_BC_SELECT_REQ_TAG:		return new MPSC_BC_SELECT_REQ();
            // The TABLE_INFO2 tag is decoded by the class named MPSC_BC_TABLE_INFO.
            case MPSC_BC_TABLE_INFO2_TAG:		return new MPSC_BC_TABLE_INFO();
            case MPSC_BC_OTHERBETTING_INFO_TAG:	return new MPSC_BC_OTHERBETTING_INFO();
            case MPSC_BC_OTHERREBET_INFO_TAG:	return new MPSC_BC_OTHERREBET_INFO();
            case MPSC_BC_SELECT_RESULT_TAG:		return new MPSC_BC_SELECT_RESULT();
            case MPSC_BC_RESULT_INFO_TAG:		return new MPSC_BC_RESULT_INFO();
            case MPSC_BC_SOCIALPOINT_TAG:		return new MPSC_BC_SOCIALPOINT();
            case MPSC_BC_SOCIALREWARD_TAG:		return new MPSC_BC_SOCIALREWARD();
            case MPSC_BC_ACCOUNT_ANI_TAG	:	return new MPSC_BC_ACCOUNT_ANI();
            case MPSC_BC_HISTORY_RESET_TAG:		return new MPSC_BC_HISTORY_RESET();
            case MPSC_BC_POINT_TIME_TAG:		return new MPSC_BC_POINT_TIME();			
            case MPSC_BC_SOCIAL_INFO_TAG:		return new MPSC_BC_SOCIAL_INFO();			
            case MPSC_BC_POINT_PAYMENT_TAG:		return new MPSC_BC_POINT_PAYMENT();			
            }
            // An unknown tag inside this group leaves the inner switch here and reaches the shared
            // null return.
            break;	
        }
        return null;
    }
}

//서버에서 받는 패킷
public class MPSC_BC_SHUFFLE_CARD_RES : HS_PK_HEADER {
    public MPSC_BC_SHUFFLE_CARD_RES(){}
    /// <summary>
    /// No payload: the offset comes back unchanged, so zero bytes are consumed.
    /// </summary>
    public override int	ReadContent(byte[] buff, int index) {
        return	index;
    }
    public override void	WriteContent(System.Collections.ArrayList buffer) { }
}

//Betting Phase 시작. 클라이언트는 시간 정보 표출 요청
public class MPCS_BC_TIMER_INFO_REQ : HS_PK_HEADER {
    public MPCS_BC_TIMER_INFO_REQ(){}
    public override int	ReadContent(byte[] buff, int index) {
        return	index;
    }
    public override void	WriteContent(System.Collections.ArrayList buffer) { }
}

/// <summary>
/// Wire layout: one seat byte, three 16-bit values, then one 64-bit account, read in exactly that
/// order.
/// </summary>
public class MPSC_BC_OTHERBETTING_INFO : HS_PK_HEADER {
    public sbyte	cSeat;
    public ushort	wMoneyType;
    public ushort	wBetTarget;
    public ushort   wBetAmount;
    public long		n64Account;	
    public MPSC_BC_OTHERBETTING_INFO() { }
    public override int ReadContent(byte[] buff, int index) {
        // The raw byte is reinterpreted as signed, so values 128 to 255 arrive as -128 to -1; for
        // example 255 becomes -1.
        cSeat			= (sbyte)buff[index];	index++;
        // ToUInt16 reads two bytes at index and throws if fewer remain; the advance uses
        // SIZE_WORD, so that constant must match the width read.
        wMoneyType		= BitConverter.ToUInt16(buff, index);		index += MS_PK_HEADER.SIZE_WORD;
        wBetTarget		= BitConverter.ToUInt16(buff, index);		index += MS_PK_HEADER.SIZE_WORD;
        wBetAmount		= BitConverter.ToUInt16(buff, index);		index += MS_PK_HEADER.SIZE_WORD;
        // ToInt64 reads eight bytes; if the buffer is too short it throws, and the fields read
        // before it stay assigned.
        n64Account		= BitConverter.ToInt64(buff, index);		index += MS_PK_HEADER.SIZE_LONG;
        return index;
    }
    public override void	WriteContent(System.Collections.ArrayList buffer) { }
}

public class MPSC_BC_OTHERREBET_INFO : HS_PK_HEADER {
    public sbyte 	cSeat;
    /// <summary>
    /// Allocated once per instance; ReadContent overwrites this same array, so reusing an instance
    /// replaces earlier values in place.
    /// </summary>
    public long[]	l64BetTotal = new long[5];
    public long		n64Account;
    public MPSC_BC_OTHERREBET_INFO() { }
    public override int ReadContent(byte[] buff, int index) {
        cSeat = (sbyte)buff[index];							    index++;
        // Five 64-bit totals follow the seat byte, and the account comes after them.
        for(int i = 0; i < 5; ++i) {
            l64BetTotal[i]	= BitConverter.ToInt64(buff, index);	index += MS_PK_HEADER.SIZE_LONG;
        }
        n64Account			= BitConverter.ToInt64(buff, index);	index += MS_PK_HEADER.SIZE_LONG;
        return index;
    }
    public override void	WriteContent(System.Collections.ArrayList buffer) { }
}

public class MPSC_BC_SELECT_RESULT : HS_PK_HEADER {
    public long[,]  n64Bet		= new long[12, 5];
    public long[]	n64Account	= new long[12];
    public MPSC_BC_SELECT_RESULT() { }
    public override int ReadContent(byte[] buff, int index) {
        // The grid is read seat by seat: all five slots of seat 0, then seat 1, and so on. So [i,
        // j] is the long at zero-based position i*5 + j; for example [2, 3] is position 13. Sixty
        // longs come before the twelve accounts.
        for(int i = 0; i < 12; ++i) {
            for(int j = 0; j < 5; ++j) {
                n64Bet[i, j] = BitConverter.ToInt64(buff, index);	index += MS_PK_HEADER.SIZE_LONG;
            }
        }
        // The accounts start right after the 60 grid values, one per seat.
        for(int i = 0; i < 12; ++i) {
            n64Account[i]	= BitConverter.ToInt64(buff, index);	index += MS_PK_HEADER.SIZE_LONG;
        }
        return index;
    }
    public override void	WriteContent(System.Collections.ArrayList buffer) { }
}

//딜러의 카드분배 정보를 받는다.
public class MPSC_BC_CARDDEAL_INFO : HS_PK_HEADER {
    public byte		nResult;
    public byte[]	rBankerCard		= new byte[3];
    public byte[]	rPlayerCard		= new byte[3];

    public MPSC_BC_CARDDEAL_INFO() {
    }
    /// <summary>
    /// Seven bytes in all: three banker cards, three player cards, then the result byte last, even
    /// though it is declared first. Starting at index 10 it returns 17.
    /// </summary>
    public override int ReadContent(byte[] buff, int index) {
        for(int i = 0; i < 3; ++i) {
            rBankerCard[i]		= buff[index];		index++;
        }
        for(int i = 0; i < 3; ++i) {
            rPlayerCard[i]		= buff[index];		index++;
        }
        nResult					= buff[index];		index++;
        return	index;
    }
    public override void	WriteContent(System.Collections.ArrayList buffer) { }
}

public class MPSC_BC_SELECT_REQ : HS_PK_HEADER {
    public sbyte   	cSeat;
    public uint    	dwTableActionID;
    public long[]  	n64ReBet = new long[5];
    public MPSC_BC_SELECT_REQ() { }
    public override int ReadContent(byte[] buff, int index) {
        // Seat byte, then a 32-bit action id, then five 64-bit re-bet values.
        cSeat		= (sbyte)buff[index];			    index++;
        dwTableActionID	= BitConverter.ToUInt32(buff, index);	index += MS_PK_HEADER.SIZE_DWORD;
        for(int i = 0; i < 5; ++i) {
            n64ReBet[i]	= BitConverter.ToInt64(buff, index);	index += MS_PK_HEADER.SIZE_LONG;
        }
        return	index;
    }	
    public override void	WriteContent(System.Collections.ArrayList buffer) { }
}

public class MPCS_BC_SELECT_RES : HS_PK_HEADER {
    public uint		dwTableActionID;
    public ushort	wMoneyType;
    public ushort	wBetTarget;
    public ushort	wBetAmount;

    public MPCS_BC_SELECT_RES() { }
    public override int ReadContent(byte[] buff, int index) {
        return	index;
    }
    /// <summary>
    /// Emits ten entries: the four bytes of dwTableActionID, then two bytes each for wMoneyType,
    /// wBetTarget and wBetAmount, in the machine's byte order. ReadContent consumes nothing for
    /// this message.
    /// </summary>
    public override void	WriteContent(System.Collections.ArrayList buffer) { 
        buffer.AddRange(BitConverter.GetBytes(dwTableActionID));		//Client에서 Host로 되돌아 올 때 쓰인다.
        buffer.AddRange(BitConverter.GetBytes(wMoneyType));
        buffer.AddRange(BitConverter.GetBytes(wBetTarget));
        buffer.AddRange(BitConverter.GetBytes(wBetAmount));
        return;
    }
}

public class MPSC_BC_TABLE_INFO : HS_PK_HEADER {
    public uint 	dwTableNo;
    public int 	    nSocialIndex;
    public uint	    dwStageNo;
    public byte		bBlindStep;
    public sbyte	cSeat;
    public long		n64DBAccount;
    public long		n64TablePoint;
    public ushort	wTimeForSocial;
    public byte		bTime;
    public uint		dwTableState;
    public sbyte	cHotPlayerSeatIdx;
    /// <summary>
    /// Holds 12 references that ReadContent replaces with new objects on each read.
    /// </summary>
    public MS_SeatData[]	rSeatData  = new MS_SeatData[12];
    public byte[]	rBankerCard			 = new byte[3];
    public byte[]	rPlayerCard			 = new byte[3];
    public long[,]	rPlayerBet			 = new long[12, 5];
    public byte[]	bWinRelayCnt		 = new byte[12];
    public byte[]	bHistory			 = new byte[64];

    public MPSC_BC_TABLE_INFO() { }
    /// <summary>
    /// The wire order, not the field declaration order, is the contract. For example,
    /// cHotPlayerSeatIdx is declared before the arrays but read between bWinRelayCnt and bHistory.
    /// Changing any step shifts every later field.
    /// </summary>
    public override int ReadContent(byte[] buff, int index) {
        dwTableNo						= BitConverter.ToUInt32(buff, index);			index += MS_PK_HEADER.SIZE_DWORD;
        // nSocialIndex is signed but still advances by SIZE_DWORD, the same width as the unsigned
        // fields around it.
        nSocialIndex                    = BitConverter.ToInt32(buff, index);			index += MS_PK_HEADER.SIZE_DWORD;
        dwStageNo						= BitConverter.ToUInt32(buff, index);			index += MS_PK_HEADER.SIZE_DWORD;
        bBlindStep						= buff[index];									index++;
        cSeat							= (sbyte)buff[index];							index++;
        n64DBAccount					= BitConverter.ToInt64(buff, index);			index += MS_PK_HEADER.SIZE_LONG;
        n64TablePoint					= BitConverter.ToInt64(buff, index);			index += MS_PK_HEADER.SIZE_LONG;
        wTimeForSocial					= BitConverter.ToUInt16(buff, index);			index += MS_PK_HEADER.SIZE_WORD;
        bTime							= buff[index];									index++;
        dwTableState					= BitConverter.ToUInt32(buff, index);			index += MS_PK_HEADER.SIZE_DWORD;

        // Each of the 12 seats gets its own MS_SeatData, whose ReadContents decides how many bytes
        // it takes. The offset it returns is where the banker cards start.
        for(int i = 0; i < 12; ++i) {
            // Array slots start out null, so each seat object is created before its ReadContents
            // call.
            rSeatData[i]			= new MS_SeatData();
            index = rSeatData[i].ReadContents(buff, index);
        }
        for (int i = 0; i < 3; ++i) {
            rBankerCard[i]			= buff[index];									index += 1;
        }
        for (int i = 0; i < 3; ++i) {
            rPlayerCard[i]	   	 	= buff[index];									index++;
        }
        // Same seat-by-seat 12 by 5 layout as MPSC_BC_SELECT_RESULT, as 60 consecutive longs.
        for(int i = 0; i < 12; ++i) {
            for(int j = 0; j < 5; ++j) {
                rPlayerBet[i, j]	= BitConverter.ToInt64(buff, index);			index += MS_PK_HEADER.SIZE_LONG;
            }
        }
        for(int i = 0; i < 12; ++i) {
            bWinRelayCnt[i]	   	 	= buff[index];									index++;
        }
        cHotPlayerSeatIdx			= (sbyte)buff[index];								index++;
        // A fixed 64 history bytes end the message; the returned offset is the one just after
        // them.
        for(int i = 0; i < 64; ++i) {
            bHistory[i]		        = buff[index];									index++;
        }
        return index;
    }
    public override void	WriteContent(System.Collections.ArrayList buffer) { }
}

public class MPSC_BC_TABLE_OPTION : HS_PK_HEADER {
    public byte		bMaxPlayer;
    public byte		bGameType;
    public byte		bOptionType;
    public long		n64MinBet;
    public long		n64MaxBet;
    public ushort	wSocialLimitTime;
    public uint		dwShareReward;
    public byte   	bSelectTime;
    public byte   	bLockTime;
    public long[]	n64BetChip = new long[5];

    public MPSC_BC_TABLE_OPTION() { }
    /// <summary>
    /// Wire order: three option bytes, min and max bet, the five chip values, then social limit
    /// time, share reward and the two time bytes. n64BetChip is declared last but read in the
    /// middle.
    /// </summary>
    public override int ReadContent(byte[] buff, int index) {
        bMaxPlayer						= buff[index];									index += MS_PK_HEADER.SIZE_BYTE;
        bGameType						= buff[index];									index += MS_PK_HEADER.SIZE_BYTE;
        bOptionType						= buff[index];									index += MS_PK_HEADER.SIZE_BYTE;
        n64MinBet						= BitConverter.ToInt64(buff, index);			index += MS_PK_HEADER.SIZE_LONG;
        n64MaxBet						= BitConverter.ToInt64(buff, index);			index += MS_PK_HEADER.SIZE_LONG;
        for(int i = 0; i < 5; ++i) {
            n64BetChip[i]				= BitConverter.ToInt64(buff, index);			index += MS_PK_HEADER.SIZE_LONG;
        }
        wSocialLimitTime				= BitConverter.ToUInt16(buff, index);			index += MS_PK_HEADER.SIZE_WORD;	
        dwShareReward					= BitConverter.ToUInt32(buff, index);			index += MS_PK_HEADER.SIZE_DWORD;
        bSelectTime						= buff[index];									index += MS_PK_HEADER.SIZE_BYTE;
        bLockTime						= buff[index];									index += MS_PK_HEADER.SIZE_BYTE;

        return	index;
    }
    public override void	WriteContent(System.Collections.ArrayList buffer) { }
}

public class MPSC_BC_BETTING_CHIPS : HS_PK_HEADER {
    public long[] n64BetChip = new long[5];	
    public MPSC_BC_BETTING_CHIPS() { }
    /// <summary>
    /// Five 64-bit chip values, the same layout as the chip block inside MPSC_BC_TABLE_OPTION.
    /// </summary>
    public override int ReadContent(byte[] buff, int index) {
        for(int i = 0; i < 5; ++i) {
            n64BetChip[i]          = BitConverter.ToInt64(buff, index);			    index += MS_PK_HEADER.SIZE_LONG;
        }
        return	index;
    }
    public override void	WriteContent(System.Collections.ArrayList buffer) { }
}

public class MPSC_BC_ACCOUNT_ANI : HS_PK_HEADER {
    public byte[] bAccountChanged = new byte[12];
    public MPSC_BC_ACCOUNT_ANI() { }
    public override int ReadContent(byte[] buff, int index) {
        // One byte per seat for all 12 seats, read in seat order.
        for(int i = 0; i < 12; ++i) {
            bAccountChanged[i]	= buff[index];	index++;
        }
        return	index;
    }
    public override void	WriteContent(System.Collections.ArrayList buffer) { }
}

//응답받는 패킷
public class MPSC_BC_RESULT_INFO : HS_PK_HEADER {
    public sbyte cHotPlayerSeatIdx;
    public long[]	n64Account = new long[12];						
    public long[]	n64Earn	= new long[12];							
    /// <summary>
    /// One byte per seat and slot, where the bet grids in the other messages use longs.
    /// </summary>
    public byte[,]	bBetPotWin = new byte[12 ,5];						
    public byte[]	bWinRelayCnt = new byte [12];	

    public MPSC_BC_RESULT_INFO() {
    }
    /// <summary>
    /// Reads 12 accounts, 12 earnings, the 12 by 5 win bytes seat by seat, 12 relay counts, and
    /// finally the hot-seat byte. Unlike MPSC_BC_TABLE_INFO, the hot seat comes last here.
    /// </summary>
    public override int ReadContent(byte[] buff, int index) {
        for(int i = 0; i < 12; ++i) {
            n64Account[i]		= BitConverter.ToInt64(buff, index);	index += MS_PK_HEADER.SIZE_LONG;
        }
        for(int i = 0; i < 12; ++i) {
            n64Earn[i]			= BitConverter.ToInt64(buff, index);	index += MS_PK_HEADER.SIZE_LONG;
        }

        for(int i = 0; i < 12; ++i) {
            for(int j = 0; j < 5; ++j) {
                bBetPotWin[i, j]	= buff[index];							index = index + MS_PK_HEADER.SIZE_BYTE ;
            }
        }
        for(int i = 0; i < 12; ++i) {
            bWinRelayCnt[i]		= buff[index];							index ++;
        }
        cHotPlayerSeatIdx			= (sbyte)buff[index];					index ++;
        return	index;
    }
    public override void	WriteContent(System.Collections.ArrayList buffer) { }
}

//기본획득 사회적 점수
public class	MPSC_BC_SOCIALPOINT : HS_PK_HEADER{
    public long n64TotialSocialPoint;
    public MS_SOCIALBOARD[] rSocialBoard  = new MS_SOCIALBOARD[12];

    public MPSC_BC_SOCIALPOINT() {}
    /// <summary>
    /// A 64-bit total followed by 12 board entries, each read by its own MS_SOCIALBOARD, so the
    /// total length depends on that type.
    /// </summary>
    public override int	ReadContent(byte[] buff, int index) {
        n64TotialSocialPoint			    = BitConverter.ToInt64(buff, index);			index += MS_PK_HEADER.SIZE_LONG;
        for(int i = 0; i < 12; ++i) {
            // A new board for each slot, because the array's slots start out null.
            rSocialBoard[i]					= new MS_SOCIALBOARD();
            index = rSocialBoard[i].ReadContents(buff, index);
        }
        return index;
    }	
    public override void	WriteContent(System.Collections.ArrayList buffer) { }
}

//테이블에 모인 점수(공헌도)로 표출할 대상 목록을 보냄.
public class	MPSC_BC_SOCIALREWARD : HS_PK_HEADER {
    public HGS_BC_SOCIAL_RESULTBOARD[] rSRBoard = new HGS_BC_SOCIAL_RESULTBOARD[12];

    public MPSC_BC_SOCIALREWARD() {}
    /// <summary>
    /// Twelve result boards back to back, with no leading field before them.
    /// </summary>
    public override int ReadContent(byte[] buff, int index) {
        for(int i = 0; i < 12; ++i) {
            rSRBoard[i] = new HGS_BC_SOCIAL_RESULTBOARD();
            index = rSRBoard[i].ReadContents(buff, index);
        }
        return index;
    }
    public override void	WriteContent(System.Collections.ArrayList buffer) { }
}

public class MPSC_BC_HISTORY_RESET : HS_PK_HEADER {
    public MPSC_BC_HISTORY_RESET() { }
    /// <summary>
    /// The tag alone is the message; no payload bytes are read.
    /// </summary>
    public override int ReadContent(byte[] buff, int index) {
        return	index;
    }
    public override void	WriteContent(System.Collections.ArrayList buffer) { }
}

//열쇠 서버로 부터 리바이의 옵션정보를 받는다.
public class	MPCS_BC_CLIENTOPTION_INFO : HS_PK_HEADER{
    public byte		bUseAutoRebuy;			//리바이 자동 여부
    public byte     bRebuyPercent;			//리바이 자동일때 리바이 성공 퍼센티지
    public MPCS_BC_CLIENTOPTION_INFO() {}
    public override int	ReadContent(byte[] buff, int index) { return 0; }
    /// <summary>
    /// Writes exactly two boxed bytes, auto flag first.
    /// </summary>
    public override void	WriteContent(System.Collections.ArrayList buffer) { 
        buffer.Add(bUseAutoRebuy);	
        buffer.Add(bRebuyPercent);
    }
}

public class MPBT_BC_CHECKOPTION_INFO : HS_PK_HEADER {
    public enum Type {
        eCI_STANDUPNEXTHAND	= 0x00			//Standup Next Hand - 다음 핸드에 자리비움
    };
    public byte 	bType;
    public byte     bCheck;
    public sbyte	cSeat;
    public MPBT_BC_CHECKOPTION_INFO() {}
    /// <summary>
    /// Three bytes: type, check flag, seat. WriteContent emits them in the same order, so reading
    /// its output restores the fields.
    /// </summary>
    public override int		ReadContent(byte[] buff, int index) {
        bType						= buff[index];              index += MS_PK_HEADER.SIZE_BYTE;
        bCheck						= buff[index];              index += MS_PK_HEADER.SIZE_BYTE;
        cSeat						= (sbyte)buff[index];		index += MS_PK_HEADER.SIZE_BYTE;
        return	index;
    }
    public override void	WriteContent(System.Collections.ArrayList buffer) { 
        buffer.Add(bType);					
        buffer.Add(bCheck);					
        // The cast keeps the bit pattern, so seat -1 goes out as 255 and reads back as -1.
        buffer.Add((byte)cSeat);				
    }
};


public class MPSC_BC_POINT_TIME : HS_PK_HEADER {
    public int	nSocialIndex;
    public ushort		dwTime;

    public MPSC_BC_POINT_TIME() {}
    /// <summary>
    /// A four-byte signed index, then dwTime, which is declared ushort and so read as two bytes.
    /// </summary>
    public override int ReadContent(byte[] buff, int index) {
        nSocialIndex                    = BitConverter.ToInt32(buff, index);			index += MS_PK_HEADER.SIZE_DWORD;
        dwTime							= BitConverter.ToUInt16(buff, index);			index += MS_PK_HEADER.SIZE_WORD;
        return index;
    }
    public override void	WriteContent(System.Collections.ArrayList buffer) { }
}

//사회적 점수 획득정보.
public class MPSC_BC_SOCIAL_INFO : HS_PK_HEADER {
    public int	nSocialIndex;
    public long n64TablePoint;
    public MS_SOCIALBOARD[] rSocialBoard  = new MS_SOCIALBOARD[12];

    public MPSC_BC_SOCIAL_INFO() {}
    /// <summary>
    /// Same board layout as MPSC_BC_SOCIALPOINT, but it starts with a 32-bit index, and its 64-bit
    /// value is stored in n64TablePoint.
    /// </summary>
    public override int	ReadContent(byte[] buff, int index) {
        nSocialIndex                        = BitConverter.ToInt32(buff, index);			index += MS_PK_HEADER.SIZE_DWORD;
        n64TablePoint						= BitConverter.ToInt64(buff, index);			index += MS_PK_HEADER.SIZE_LONG;
        for(int i = 0; i < 12; ++i) {
            rSocialBoard[i]					= new MS_SOCIALBOARD();
            index = rSocialBoard[i].ReadContents(buff, index);
        }
        return index;
    }	
    public override void	WriteContent(System.Collections.ArrayList buffer) { }
}

//사회적 점수 지급
public class	MPSC_BC_POINT_PAYMENT : HS_PK_HEADER {
    public int	nSocialIndex;
    public MS_SOCIAL_RESULTBOARD[] rSResultBoard = new MS_SOCIAL_RESULTBOARD[12];

    public MPSC_BC_POINT_PAYMENT() {}
    /// <summary>
    /// A 32-bit index, then 12 result boards, each moving the offset by however many bytes its
    /// ReadContents consumes.
    /// </summary>
    public override int ReadContent(byte[] buff, int index) {
        nSocialIndex                    = BitConverter.ToInt32(buff, index);			index += MS_PK_HEADER.SIZE_DWORD;
        for(int i = 0; i < 12; ++i) {
            rSResultBoard[i] = new MS_SOCIAL_RESULTBOARD();
            index = rSResultBoard[i].ReadContents(buff, index);
        }
        return index;
    }
    public override void	WriteContent(System.Collections.ArrayList buffer) { }
}
