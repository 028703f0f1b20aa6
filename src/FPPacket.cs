/*
 * Defines the binary messages for two slot games, a slot tournament and video poker, plus three
 * factories that turn a group number and a tag into an empty message object of the matching class.
 * Server-to-client classes decode in ReadContent: it reads each field in wire order from a byte
 * array at a running offset and returns the offset just past the last byte it consumed, so the
 * caller can go on from there. Nested records decode through their own ReadContents, and the
 * offset they return becomes the start of the next field. Client-to-server classes ignore
 * ReadContent and instead append their fields, in wire order, to an ArrayList in WriteContent.
 * Values read with System.BitConverter use the host machine's byte order.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// Table snapshot for the 90-series slot. It has 62 fixed bytes, then six seat records, then a pay
/// table, and the seat and pay-table readers decide their own lengths.
/// </summary>
public class MPSC_SL90_TABLE_INFO : HS_PK_HEADER
{
    public uint              dwTableNo 					= 0;
    public Int32             nSocialIndex                = 0;
    public Int64             n64DBAccount 				= 0;      //딜러 - 0      플레이어-해당유저 db acc
    /// <summary>
    /// Four chip values, filled in order by the first loop in ReadContent, eight bytes each.
    /// </summary>
    public long[]            n64BetChip = new long[4];
    public UInt16            wSocialLimitTime            = 0;
    public uint              dwShareReward               = 0;
    public Int64             n64TablePoint               = 0;
    /// <summary>
    /// The array has six slots from construction, but each entry stays null until ReadContent puts
    /// a decoded seat in it.
    /// </summary>
    public SL_SeatData[]     rSeatData                   = new SL_SeatData[6];
    /// <summary>
    /// Stays null until ReadContent has run, so code that reads it before decoding gets null.
    /// </summary>
    public MS_SL90_MS_PAYTABLE rPayTable                 = null;
    public MPSC_SL90_TABLE_INFO()
    {

    }
    /// <summary>
    /// Starting at offset 0, the table number takes bytes 0-3 and the social index 4-7. The account
    /// takes 8-15, the four bet chips 16-47, the limit time 48-49, the share reward 50-53 and the
    /// table point 54-61, so the first seat begins at 62.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        dwTableNo                                        = System.BitConverter.ToUInt32(buff, index);
        index += 4;
        nSocialIndex                                     = System.BitConverter.ToInt32(buff, index);
        index += 4;
        n64DBAccount                                     = System.BitConverter.ToInt64(buff, index);
        index += 8;
        // The loop bound is fixed at 4 and matches the array length. Changing one without the
        // other either leaves chips unread or throws IndexOutOfRangeException.
        for (int i = 0; i < 4; ++i)
        {
            n64BetChip[i]                                = System.BitConverter.ToInt64(buff, index);
            index += 8;
        }
        wSocialLimitTime                                 = System.BitConverter.ToUInt16(buff, index);
        index += 2;
        dwShareReward                                    = System.BitConverter.ToUInt32(buff, index);
        index += 4;
        n64TablePoint                                    = System.BitConverter.ToInt64(buff, index);
        index += 8;

        // Each seat gets a new object, and the offset flows through each one. Seat i+1 starts
        // wherever seat i's reader stopped, so seat records may differ in length.
        for (int i = 0; i < 6; ++i)
        {
            rSeatData[i]                                 = new SL_SeatData();
            index = rSeatData[i].ReadContents(buff, index);
        }

        // The pay table comes after all six seats, so its start depends on the total size of the
        // seat records. Reordering these steps would misread both.
        rPayTable                                        = new MS_SL90_MS_PAYTABLE();
        index                                            = rPayTable.ReadContents(buff, index);

        // The returned offset points past the pay table, so any data after this message stays
        // available to the caller.
        return index;
    }
    /// <summary>
    /// Left empty: this message is only decoded, so encoding it appends nothing.
    /// </summary>
    public override void WriteContent(System.Collections.ArrayList buffer)
    {

    }
}

/// <summary>
/// Game-start notice for the 90-series slot, a fixed 21 bytes: 1 + 8 + 4 + four single bytes + 4.
/// </summary>
public class MPSC_SL90_START_GAME : HS_PK_HEADER
{
    public sbyte            cSeat                   = 0;
    public Int64            n64RemainMoney           = 0;	
    public uint             dwBetMoney               = 0;		
    public byte             bBonus                   = 0;	
    public byte             bFreeSpinCnt             = 0;		
    public byte             bReSpinCnt               = 0;	
    public byte             bMultipleFreeSpin        = 0;	
    public uint             dwTableActionID          = 0;

    public MPSC_SL90_START_GAME() : base()
    {

    }
    /// <summary>
    /// Offsets from the start are: seat 0, remaining money 1-8, bet 9-12, the four counters 13-16,
    /// and the action id 17-20. The method returns start + 21.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        // The cast reads the raw byte as signed, so 0xFF becomes -1 and 0x05 stays 5.
        cSeat                                         = (sbyte)buff[index];
        ++index;
        n64RemainMoney                                = System.BitConverter.ToInt64(buff, index);
        index += 8;
        dwBetMoney                                    = System.BitConverter.ToUInt32(buff, index);
        index += 4;
        bBonus                                        = buff[index];
        ++index;
        bFreeSpinCnt                                  = buff[index];
        ++index;
        bReSpinCnt                                    = buff[index];
        ++index;
        bMultipleFreeSpin                             = buff[index];
        ++index;
        dwTableActionID                               = System.BitConverter.ToUInt32(buff, index);
        index += 4;

        return index;
    }
    public override void WriteContent(System.Collections.ArrayList buffer)
    {

    }
}

/// <summary>
/// Extra-game result, a fixed 11 bytes: type 1, total earnings 8, then one byte each for free spins
/// and re-spins earned.
/// </summary>
public class MPSC_SL90_EXTRAGAME_RESULT : HS_PK_HEADER
{
    public byte             bType           = 0;    //예외 심볼이 떠서 추가적인 결과가 나오는 형태(1:bonus / 2:free / 3:re)
    public long             n64TotalEarnMoney = 0;
    public byte             bEarnFreeSpin   = 0;
    public byte             bEarnReSpin     = 0;

    public MPSC_SL90_EXTRAGAME_RESULT() : base()
    {

    }
    public override int ReadContent(byte[] buff, int index)
    {
        bType                                                   = buff[index];
        ++index;
        n64TotalEarnMoney                                       = System.BitConverter.ToInt64(buff, index);
        index += 8;
        bEarnFreeSpin                                           = buff[index];
        ++index;
        bEarnReSpin                                             = buff[index];
        ++index;

        return index;
    }
    public override void WriteContent(System.Collections.ArrayList buffer)
    {

    }
}

public class MPSC_SL90_RESULT_INFO : HS_PK_HEADER
{
    public byte             bSpinMode               = 0;   //0:basic/1:free
    /// <summary>
    /// The first dimension has 5 entries and the second 4, and this matches the nested loops in
    /// ReadContent. The three grids share this shape.
    /// </summary>
    public byte[,]          bSymbols                = new byte[5, 4];   
    public byte[]           bPayLine_Result         = new byte[40];  
    public byte[,]          bMarkedSymbols          = new byte[5, 4];   
    public byte[,]          bTensionSymbols         = new byte[5, 4];   
    public byte[]           bTensionLine            = new byte[5]; 

    public byte             bBonus                  = 0;   //(1:free spin/ 2:re spin/ 3:multiple free spin)
    public byte             bFreeSpin_Count         = 0;
    public byte             bReSpin_Count           = 0;
    public byte             bMultipleFreeSpin       = 0;
    public long             n64GainMoney            = 0;
    public UInt32           dwTableActionID         = 0;

    public MPSC_SL90_RESULT_INFO() : base()
    {

    }
    public override int ReadContent(byte[] buff, int index)
    {
        bSpinMode                                       = buff[index];
        ++index;

        // The outer loop runs over the first index, so bytes fill the grid row by row. Symbol byte
        // k lands in [k / 4, k % 4], so the sixth symbol byte (k = 5) goes to [1, 1].
        for (int i = 0; i < 5; ++i)
        {
            for (int j = 0; j < 4; ++j)
            {
                bSymbols[i, j]                          = buff[index];
                ++index;
            }
        }
        
        // One byte per pay line, 40 in all, read straight after the 20 symbol bytes.
        for (int i = 0; i < 40; ++i)
        {
            bPayLine_Result[i]                          = buff[index];
            ++index;
        }

        // The marked and tension grids use the same row-by-row order as the symbol grid, each
        // taking 20 bytes.
        for (int i = 0; i < 5; ++i)
        {
            for (int j = 0; j < 4; ++j)
            {
                bMarkedSymbols[i, j]                    = buff[index];
                ++index;
            }
        }

        for (int i = 0; i < 5; ++i)
        {
            for (int j = 0; j < 4; ++j)
            {
                bTensionSymbols[i, j]                   = buff[index];
                ++index;
            }
        }

        // Five bytes follow the tension grid, one per element of bTensionLine.
        for (int i = 0; i < 5; ++i)
        {
            bTensionLine[i]                             = buff[index];
            ++index;
        }

        // Four single-byte counters come before the 8-byte gain and 4-byte action id. Their order
        // here is the wire order.
        bBonus                                          = buff[index];
        ++index;
        bFreeSpin_Count                                 = buff[index];
        ++index;
        bReSpin_Count                                   = buff[index]; 
        ++index;
        bMultipleFreeSpin                               = buff[index];
        ++index;
        n64GainMoney                                    = System.BitConverter.ToInt64(buff, index);
        index += 8;
        dwTableActionID                                 = System.BitConverter.ToUInt32(buff, index);
        index += 4;

        return index;
    }
    public override void WriteContent(System.Collections.ArrayList buffer)
    {

    }
}

/// <summary>
/// Social point update, a fixed 60 bytes: 4-byte index, 8-byte table point, then six 8-byte user
/// points.
/// </summary>
public class MPSC_SL90_SOCIAL_INFO : HS_PK_HEADER
{
    public Int32            nSocialIndex            = 0;
    public Int64            n64TablePoint           = 0;
    public long[]           n64UserPoint            = new long[6];

    public MPSC_SL90_SOCIAL_INFO() : base()
    {

    }
    public override int ReadContent(byte[] buff, int index)
    {
        nSocialIndex                                 = System.BitConverter.ToInt32(buff, index);
        index += 4;
        n64TablePoint                                = System.BitConverter.ToInt64(buff, index);
        index += 8;
        // Six points are read in array order, 48 bytes in all.
        for (int i = 0; i < 6; ++i)
        {
            n64UserPoint[i]                          = System.BitConverter.ToInt64(buff, index);
            index += 8;
        }

        return index;
    }
    public override void WriteContent(System.Collections.ArrayList buffer)
    {

    }
}

/// <summary>
/// Point timer notice, a fixed 6 bytes. Here the time is 16 bits wide, unlike the 63-series timer
/// below.
/// </summary>
public class MPSC_SL90_POINT_TIME : HS_PK_HEADER
{
    public Int32            nSocialIndex            = 0;
    public UInt16           wTime                   = 0;

    public MPSC_SL90_POINT_TIME() : base()
    {

    }
    public override int ReadContent(byte[] buff, int index)
    {
        nSocialIndex                                = System.BitConverter.ToInt32(buff, index);
        index += 4;
        wTime                                       = System.BitConverter.ToUInt16(buff, index);
        index += 2;

        return index;
    }
    public override void WriteContent(System.Collections.ArrayList buffer)
    {

    }
}


/// <summary>
/// Point payout: a 4-byte social index, then six result boards that each decode their own length.
/// </summary>
public class MPSC_SL90_POINT_PAYMENT : HS_PK_HEADER
{
    public Int32                    nSocialIndex        = 0;
    public MS_SOCIAL_RESULTBOARD[]  rSResultBoard       = new MS_SOCIAL_RESULTBOARD[6];

    public MPSC_SL90_POINT_PAYMENT() : base()
    {

    }
    public override int ReadContent(byte[] buff, int index)
    {
        nSocialIndex                = System.BitConverter.ToInt32(buff, index);
        index += 4;

        // Each board starts where the previous board's reader stopped.
        for (int i = 0; i < 6; ++i)
        {
            rSResultBoard[i]                         = new MS_SOCIAL_RESULTBOARD();
            index = rSResultBoard[i].ReadContents(buff, index);
        }

        return index;
    }

    public override void WriteContent(System.Collections.ArrayList buffer)
    {

    }
}

/// <summary>
/// Selection request sent to the server, encoded as 10 bytes: two single bytes, then two 4-byte
/// values.
/// </summary>
public class MPCS_SL90_SELECT_REQ : HS_PK_HEADER
{
    public byte     bActionType         = 0;    //board클릭(0)/isDouble or not(re클릭이후 1:아니오 2:예)
    public byte     bRespinSet          = 0;    //re ary 위치 1~4, 5~f

    public uint     dwBetMoney          = 0;    //uesr betmoney client sending, 이 값을 기준(게임중이지 않다)
    public uint     dwTableActionID     = 0;

    public MPCS_SL90_SELECT_REQ() : base()
    {
    }
    /// <summary>
    /// Decodes nothing and returns the offset unchanged.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }
    /// <summary>
    /// The write order here is the wire order. GetBytes on a uint yields four bytes in host byte
    /// order, and AddRange appends them as four separate elements.
    /// </summary>
    public override void WriteContent(System.Collections.ArrayList buffer)
    {
        // Add puts a single boxed byte into the list, so each single-byte field adds one element.
        buffer.Add(bActionType);
        buffer.Add(bRespinSet);
        buffer.AddRange(System.BitConverter.GetBytes(dwBetMoney));
        buffer.AddRange(System.BitConverter.GetBytes(dwTableActionID));
    }
}

/// <summary>
/// Wraps one bonus-info record. bonusInfo is null until ReadContent builds it and lets it decode
/// its own length.
/// </summary>
public class MPSC_SL90_BONUS_INFO : HS_PK_HEADER
{
    public MS_SL90_BONUS_INFO   bonusInfo       = null;
    public MPSC_SL90_BONUS_INFO() : base()
    {
    }
    public override int ReadContent(byte[] buff, int index)
    {
        bonusInfo                                   = new MS_SL90_BONUS_INFO();
        index = bonusInfo.ReadContents(buff, index);

        return index;
    }
    public override void WriteContent(System.Collections.ArrayList buffer)
    {

    }
}


/// <summary>
/// Factory and tag numbers for the slot tournament messages, all in group 32. The comments on the
/// tags give the direction of each message.
/// </summary>
public class FPPacketSlot
{
    public const int  HPD_SL_TOURNAMENT	= 32;
    public const int  MPSC_SL_TOUR_INFO_TAG	                = 11;        // S -> C
    public const int  MPSC_SL_TOUR_STATE_TAG	            = 12;        // S -> C
    public const int  MPCS_SL_TOUR_UI_STATE_TAG	            = 15;        // C -> S
    public const int  MPSC_SL_TOUR_REPORT_TAG	            = 16;        // S -> C
    public const int  MPSC_SL_TOUR_RESULT_TAG	            = 18;        // S -> C
    public const int  MPSC_SL_TOUR_THUMBNAIL_TAG	        = 19;        // S -> C

    /// <summary>
    /// Only group 32 is recognised. Within it, tags 11, 12, 16, 18 and 19 give a new empty object
    /// of the matching class. Every other group or tag, including tag 15, gives null, so callers
    /// must check the result.
    /// </summary>
    public static HS_PK_HEADER CreateHeader(int HWord, int LWord)
    {
        HS_PK_HEADER packet;

        switch (HWord)
        {
            case HPD_SL_TOURNAMENT:
            {
                switch(LWord)
                {
                case MPSC_SL_TOUR_INFO_TAG:
                    packet = new MPSC_SL_TOUR_INFO();
                    return packet;

                case MPSC_SL_TOUR_STATE_TAG:
                    packet = new MPSC_SL_TOUR_STATE();
                    return packet;

                case MPSC_SL_TOUR_REPORT_TAG:
                    packet = new MPSC_SL_TOUR_REPORT();
                    return packet;

                case MPSC_SL_TOUR_RESULT_TAG:
                    packet = new MPSC_SL_TOUR_RESULT();
                    return packet;

                case MPSC_SL_TOUR_THUMBNAIL_TAG:
                    packet = new MPSC_SL_TOUR_THUMBNAIL();
                    return packet;
                }
                // An unknown tag breaks out of the inner switch and falls through to the final
                // return null.
                break;
            }
        }

        return null;
    }
}

/// <summary>
/// Wraps a tournament info record, which is null until ReadContent builds it.
/// </summary>
public class MPSC_SL_TOUR_INFO : HS_PK_HEADER
{
    public MS_TOUR_INFO tour_info = null;
    public MPSC_SL_TOUR_INFO() : base()
    {
    }
    public override int ReadContent(byte[] buff, int index)
    {
        tour_info                           = new MS_TOUR_INFO();
        index = tour_info.ReadContents(buff, index);

        return index;
    }
    public override void WriteContent(System.Collections.ArrayList buffer)
    {
    }
}

/// <summary>
/// Tournament state: a nested state record of its own length, followed by a 4-byte tournament
/// number.
/// </summary>
public class MPSC_SL_TOUR_STATE : HS_PK_HEADER
{

    public MS_TOUR_STATE    tour_state          = null;
    public Int32            nTournamentNo       = 0;
    public MPSC_SL_TOUR_STATE() : base()
    {
    }
    public override int ReadContent(byte[] buff, int index)
    {
        tour_state                          = new MS_TOUR_STATE();
        index = tour_state.ReadContents(buff, index);

        // The number is read only after the nested record, at whatever offset that record's reader
        // returned.
        nTournamentNo                       = System.BitConverter.ToInt32(buff, index);
        index += 4;
        return index;
    }
    public override void WriteContent(System.Collections.ArrayList buffer)
    {
    }
}



/// <summary>
/// Tournament UI state sent to the server as one byte. CLOSE is 0 and OPEN is 1.
/// </summary>
public class MPCS_SL_TOUR_UI_STATE : HS_PK_HEADER
{
    public enum UI_STATE : int
    {
        CLOSE = 0,
        OPEN,
    }
    public Byte   bIsOpen       = 0;
    public MPCS_SL_TOUR_UI_STATE() : base()
    {
    }
    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }
    public override void WriteContent(System.Collections.ArrayList buffer)
    {
        // Writes bIsOpen as the only element of the message.
        buffer.Add(bIsOpen);
    }
}

/// <summary>
/// Tournament report: one report record, then three nearby ranks, then three top ranks, each
/// decoding its own length.
/// </summary>
public class MPSC_SL_TOUR_REPORT : HS_PK_HEADER
{
    public MS_TOUR_REPORT tour_report = null; 
    public MS_TOUR_RANK[] rNearRanker = new MS_TOUR_RANK[3];
    public MS_TOUR_RANK[] rTopRanker = new MS_TOUR_RANK[3];

    public MPSC_SL_TOUR_REPORT() : base()
    { 
    }
    public override int ReadContent(byte[] buff, int index)
    {
        tour_report                         = new MS_TOUR_REPORT();
        index = tour_report.ReadContents(buff, index);

        // Both loops run to the array length, so resizing rNearRanker or rTopRanker changes how
        // many rank records are read.
        for (int i = 0; i < rNearRanker.Length; ++i)
        {
            rNearRanker[i]                         = new MS_TOUR_RANK();
            index = rNearRanker[i].ReadContents(buff, index);
        }

        for (int i = 0; i < rTopRanker.Length; ++i)
        {
            rTopRanker[i]                         = new MS_TOUR_RANK();
            index = rTopRanker[i].ReadContents(buff, index);
        }

        return index;
    }
    public override void WriteContent(System.Collections.ArrayList buffer)
    {
    }
}

/// <summary>
/// Tournament thumbnail, a fixed 12 bytes: three 4-byte integers read in declaration order.
/// </summary>
public class MPSC_SL_TOUR_THUMBNAIL : HS_PK_HEADER
{
    public Int32    nTournamentNo   = 0;
    public Int32    nPlyaerCount    = 0;
    public Int32    nUserRanking    = 0;
    public MPSC_SL_TOUR_THUMBNAIL() : base()
    {
    }
    public override int ReadContent(byte[] buff, int index)
    {
        nTournamentNo               = System.BitConverter.ToInt32(buff, index);
        index                       += 4;
        nPlyaerCount                = System.BitConverter.ToInt32(buff, index);
        index                       += 4;
        nUserRanking                = System.BitConverter.ToInt32(buff, index);
        index                       += 4;
        return index;
    }
    public override void WriteContent(System.Collections.ArrayList buffer)
    {
    }
}

/// <summary>
/// Final tournament result: the user's own rank, a 16-bit count, then up to three top-rank records.
/// </summary>
public class MPSC_SL_TOUR_RESULT : HS_PK_HEADER
{
    public MS_TOUR_RANK     rUserRank = null;
    public UInt16           wCount = 0;
    public MS_TOUR_RANK []  userTopInfo = null;
    public MPSC_SL_TOUR_RESULT() : base()
    {
    }
    /// <summary>
    /// Logs the buffer length and the offset at the start, after the count, after each top record
    /// and at the end.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        Debug.Log("MPSC_SL_TOUR_RESULT " + buff.Length + " index " + index);
        rUserRank = new MS_TOUR_RANK();
        index = rUserRank.ReadContents(buff, index);

        // The count comes straight after the user's rank record and sets how many top records are
        // read.
        wCount = System.BitConverter.ToUInt16(buff, index);
        index += 2;
        Debug.Log("MPSC_SL_TOUR_RESULT wCount " + wCount + " index " + index);

        // Three entries are allocated on every decode whatever the count, so userTopInfo never
        // holds null entries after ReadContent.
        userTopInfo = new MS_TOUR_RANK[3];

        for (int i = 0; i < 3; ++i)
        {
            userTopInfo[i] = new MS_TOUR_RANK();
        }  


        // The loop reads at most three records. With wCount = 5, topCount is 3. With wCount = 1,
        // only entry 0 is decoded and entries 1 and 2 stay newly constructed. With wCount = 0,
        // none are read.
        int topCount = Math.Min((int)wCount, userTopInfo.Length);
        for (int i = 0; i < topCount; ++i)
        {
             // The returned offset ends after the last record read, so any further records in the
             // buffer are left unread by this method.
             index = userTopInfo[i].ReadContents(buff, index);
             Debug.Log("MPSC_SL_TOUR_RESULT i " + i + " index " + index);
        }
       

        Debug.Log("ON MPSC_SL_TOUR_RESULT ");
        return index;
    }
    public override void WriteContent(System.Collections.ArrayList buffer)
    {

    }
}

/// <summary>
/// Factory and tag numbers for the 63-series social slot, all in group 4159.
/// </summary>
public class FPPacketSocialSL
{
    //----------------- HEADER --------------------------------

    public const int  HPD_SL63	=	4159;		//Slot

    public const int  MPSC_SL63_RESULT_INFO_TAG	      =	        1;

    public const int  MPCS_SL63_SELECT_REQ_TAG	      =	        2;
    public const int  MPSC_SL63_RANKING_INFO_TAG      =        3;

    public const int  MPSC_SL63_POINT_TIME_TAG	      =	        4;
    public const int  MPSC_SL63_POINT_PAYMENT_TAG     =        5;

    public const int  MPCS_SL63_BONUS_INFO_TAG        =        6;
    public const int  MPCS_SL63_BONUS_SELECT_REQ_TAG  =        7;
    public const int  MPSC_SL63_BONUS_SELECT_RES_TAG  =	        8;

    public const int  MPSC_SL63_ACCOUNT_INFO_TAG      =        9;

    public const int  MPSC_SL63_SOCIAL_INFO_TAG       =       11;

    public const int  MPSC_SL63_TABLE_INFO_TAG        =       20;

    /// <summary>
    /// Only group 4159 is recognised. Tags 1, 2, 3, 4, 5, 6, 9, 11 and 20 give a new empty object.
    /// Any other group or tag, including 7 and 8, gives null.
    /// </summary>
    public static HS_PK_HEADER CreateHeader(int HWord, int LWord)
    {
        HS_PK_HEADER packet;

        switch(HWord)
        {

            case HPD_SL63:
            {
                switch(LWord)
                {
                    case MPSC_SL63_RESULT_INFO_TAG:
                    packet	= new MPSC_SL63_RESULT_INFO();
                    return	packet;

                    // Tag 2 builds the request class, whose ReadContent consumes nothing.
                    case MPCS_SL63_SELECT_REQ_TAG:
                    packet	= new MPCS_SL63_SELECT_REQ();
                    return	packet;

                    case MPSC_SL63_RANKING_INFO_TAG:
                    packet	= new MPSC_SL63_RANKING_INFO();
                    return	packet;
		
                    case MPSC_SL63_POINT_TIME_TAG:
                    packet	= new MPSC_SL63_POINT_TIME();
                    return	packet;
		
                    case MPSC_SL63_POINT_PAYMENT_TAG:
                    packet	= new MPSC_SL63_POINT_PAYMENT();
                    return	packet;

                    // Tag 6 builds the bonus-info reader MPSC_SL63_BONUS_INFO, even though the
                    // constant's name starts with MPCS.
                    case MPCS_SL63_BONUS_INFO_TAG:
                    packet	= new MPSC_SL63_BONUS_INFO();
                    return	packet;

                    case MPSC_SL63_ACCOUNT_INFO_TAG:
                    packet	= new MPSC_SL63_ACCOUNT_INFO();
                    return	packet;

                    case MPSC_SL63_SOCIAL_INFO_TAG:
                    packet	= new MPSC_SL63_SOCIAL_INFO();
                    return	packet;

                    case MPSC_SL63_TABLE_INFO_TAG:
                    packet	= new MPSC_SL63_TABLE_INFO();
                    return	packet;
                }
                break;
            }
        }

        return null;
    }
}

public class MPSC_SL63_RESULT_INFO : HS_PK_HEADER
{
    public int      nSocialIndex            = 0;
    public byte     bBonusResult            = 0;         //비트 5부터 시작 (ex bBonusResult & (1 << 5) ) (1:free/2:re/3:multiple(1<<2))
    public byte[,]  bSelectedMarks          = new byte[5, 3];
    public byte[]   bPayLine_Result         = new byte[25];
    public byte     bBonus                  = 0;      
    public byte     bReSpinType             = 0;
    public byte     bReSpin_Count           = 0;         
    public byte     bFreeSpin_Count         = 0;   
    public long     n64GainMoney            = 0;
    public uint     dwTableActionID         = 0;

    public MPSC_SL63_RESULT_INFO() : base()
    {
    }
    public override int ReadContent(byte[] buff, int index)
    {
        nSocialIndex                                    = System.BitConverter.ToInt32(buff, index);
        index += 4;
        bBonusResult                                    = buff[index];
        ++index;

        // The grid is 5 by 3 and filled row by row. Mark byte k lands in [k / 3, k % 3], so k = 7
        // goes to [2, 1].
        for (int i = 0; i < 5; ++i)
        {
            for( int j=0; j < 3; ++j)
            {
                bSelectedMarks[i, j]                    = buff[index];
                ++index;
            }
        }
        
        // Twenty-five pay-line bytes follow the 15 grid bytes directly.
        for (int i = 0; i < 25; ++i)
        {
            bPayLine_Result[i]                          = buff[index];
            ++index;
        }

        // Four single-byte counters, in this wire order, come before the 8-byte gain.
        bBonus                                          = buff[index];
        ++index;
        bReSpinType                                     = buff[index];
        ++index; 
        bReSpin_Count                                   = buff[index];
        ++index;
        bFreeSpin_Count                                 = buff[index];
        ++index;
        n64GainMoney                                    = System.BitConverter.ToInt64(buff, index);
        index += 8;
        dwTableActionID                                 = System.BitConverter.ToUInt32(buff, index);
        index += 4;

        return index;
    }
    public override void WriteContent(System.Collections.ArrayList buffer)
    {

    }
}

public class MPCS_SL63_SELECT_REQ : HS_PK_HEADER
{
    public int      nBetMoney               = 0;                
    public byte     bPayLine                = 0;                    // 0, 1, 2, 3, 4 (1, 3, 5, 7, 9Line)            
    public UInt32   dwTableActionID         = 0;
    public byte     bType                   = 0; // 0:회전/ 1:re / 2:multiple / 3:double
    public MPCS_SL63_SELECT_REQ() : base()
    {
    }
    /// <summary>
    /// Decodes nothing and returns the offset unchanged.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }
    /// <summary>
    /// nBetMoney is an int, so it adds four bytes. The two single-byte fields sit at positions 4
    /// and 9 of the encoded message.
    /// </summary>
    public override void WriteContent(System.Collections.ArrayList buffer)
    {
        buffer.AddRange(System.BitConverter.GetBytes(nBetMoney));
        buffer.Add(bPayLine);
        buffer.AddRange(System.BitConverter.GetBytes(dwTableActionID));
        buffer.Add(bType);
    }
}

/// <summary>
/// Six one-byte ranks, read in array order, for a fixed 6 bytes.
/// </summary>
public class MPSC_SL63_RANKING_INFO : HS_PK_HEADER
{
    public byte[] bRank = new byte[6];

    public MPSC_SL63_RANKING_INFO() : base()
    {
    }
    public override int ReadContent(byte[] buff, int index)
    {
        for (int i = 0; i < 6; ++i)
        {
            bRank[i]                    = buff[index];
            ++index;
        }
        return index;
    }

    public override void WriteContent(System.Collections.ArrayList buffer)
    {

    }
}

/// <summary>
/// Point timer for the 63-series slot, a fixed 8 bytes. The time is a 4-byte uint here, unlike the
/// 2-byte time of the 90-series timer.
/// </summary>
public class MPSC_SL63_POINT_TIME : HS_PK_HEADER
{
    public int      nSocialIndex            = 0;
    public uint     dwTime                  = 0;
    public MPSC_SL63_POINT_TIME() : base()
    {

    }
    public override int ReadContent(byte[] buff, int index)
    {
        nSocialIndex                                = System.BitConverter.ToInt32(buff, index);
        index += 4;
        dwTime                                      = System.BitConverter.ToUInt32(buff, index);
        index += 4;

        return index;
    }

    public override void WriteContent(System.Collections.ArrayList buffer)
    {

    }
}

/// <summary>
/// Point payout for the 63-series slot: a 4-byte index, then six 63-series result boards that each
/// decode their own length.
/// </summary>
public class MPSC_SL63_POINT_PAYMENT : HS_PK_HEADER
{
    public int                      nSocialIndex = 0;
    public MS_SL63_SOCIAL_RESULTBOARD[] rSResultBoard = new MS_SL63_SOCIAL_RESULTBOARD[6];
    public MPSC_SL63_POINT_PAYMENT() : base()
    {
     
    }
    public override int ReadContent(byte[] buff, int index)
    {
        nSocialIndex                = System.BitConverter.ToInt32(buff, index);
        index += 4;

        for (int i = 0; i < 6; ++i)
        {
            rSResultBoard[i]                         = new MS_SL63_SOCIAL_RESULTBOARD();
            index = rSResultBoard[i].ReadContents(buff, index);
        }

        return index;
    }

    public override void WriteContent(System.Collections.ArrayList buffer)
    {

    }
}

/// <summary>
/// Bonus wheel data, a fixed 52 bytes: twelve 4-byte integers (48 bytes) followed by four single
/// bytes.
/// </summary>
public class MPSC_SL63_BONUS_INFO : HS_PK_HEADER
{
    public int[]            nWheelSumNum    = new int[12];
    public byte[]           bWheelMulNum    = new byte[4];

    public MPSC_SL63_BONUS_INFO() : base()
    {
    }
    public override int ReadContent(byte[] buff, int index)
    {
        // All twelve integers are read before any of the four single bytes, so the byte values
        // begin 48 bytes after the start.
        for (int i = 0; i < 12; ++i)
        {
            nWheelSumNum[i]                 = System.BitConverter.ToInt32(buff, index);
            index += 4;
        }
        for (int i = 0; i < 4; ++i)
        {
            bWheelMulNum[i]         = buff[index];
            ++index;
        }

        return index;
    }
    public override void WriteContent(System.Collections.ArrayList buffer)
    {

    }
}

/// <summary>
/// Account notice, a fixed 12 bytes. The first 4 bytes are kept in nReserved, so the 8-byte account
/// starts at offset 4.
/// </summary>
public class MPSC_SL63_ACCOUNT_INFO : HS_PK_HEADER
{
    public int      nReserved   = 0;
    public Int64    n64Account  = 0;

    public MPSC_SL63_ACCOUNT_INFO() : base()
    {
    }
    public override int ReadContent(byte[] buff, int index)
    {
        nReserved                   = System.BitConverter.ToInt32(buff, index);
        index += 4;
        n64Account                  = System.BitConverter.ToInt64(buff, index);
        index += 8;

        return index;
    }
    public override void WriteContent(System.Collections.ArrayList buffer)
    {

    }
}

/// <summary>
/// Table snapshot for the 63-series slot: 43 fixed bytes (4 + 4 + 8 + 8 + 8 + three single bytes +
/// 8), then six seat records.
/// </summary>
public class MPSC_SL63_TABLE_INFO : HS_PK_HEADER
{
    public uint              dwTableNo 	            = 0;
    public Int32             nSocialIndex           = 0;
    public Int64             n64DBAccount 				= 0;      //딜러 - 0      플레이어-해당유저 db acc
    public Int64             n64SmallBlind              = 0;
    public Int64             n64BigBlind                = 0;
    public byte              bBonus                     = 0;
    public byte              bReSpinType                = 0;
    public byte              bReSpin_Count              = 0;
    public Int64             n64TablePoint              = 0;
    public SL_SeatData[]     rSeatData                  = new SL_SeatData[6];

    public MPSC_SL63_TABLE_INFO() : base()
    {
    }
    public override int ReadContent(byte[] buff, int index)
    {
        dwTableNo                                        = System.BitConverter.ToUInt32(buff, index);
        index += 4;
        nSocialIndex                                    = System.BitConverter.ToInt32(buff, index);
        index += 4;
        n64DBAccount                                    = System.BitConverter.ToInt64(buff, index);
        index += 8;
        n64SmallBlind                                    = System.BitConverter.ToInt64(buff, index);
        index += 8;
        n64BigBlind                                     = System.BitConverter.ToInt64(buff, index);
        index += 8;
        // Three single-byte fields sit between the blinds and the table point, so the table point
        // begins at offset 35.
        bBonus                                          = buff[index];
        ++index;
        bReSpinType                                     = buff[index];
        ++index;
        bReSpin_Count                                   = buff[index];
        ++index;
        n64TablePoint                                   = System.BitConverter.ToInt64(buff, index);
        index += 8;

        // Seats are decoded in order, each starting where the previous one ended, and the method
        // returns the offset after seat 5.
        for (int i = 0; i < 6; ++i)
        {
            rSeatData[i]                                = new SL_SeatData();
            index = rSeatData[i].ReadContents(buff, index);
        }

        return index;
    }
    public override void WriteContent(System.Collections.ArrayList buffer)
    {

    }
}

/// <summary>
/// Point totals, a fixed 56 bytes: an 8-byte table point, then six 8-byte user points. This is the
/// social-info layout without the leading index.
/// </summary>
public class MPSC_SL63_POINT_INFO : HS_PK_HEADER
{
    public Int64            n64TablePoint           = 0;
    public long[]           n64UserPoint            = new long[6];

    public MPSC_SL63_POINT_INFO() : base()
    {
    }
    public override int ReadContent(byte[] buff, int index)
    {
        n64TablePoint                               = System.BitConverter.ToInt64(buff, index);
        index += 8;
        for (int i = 0; i < 6; ++i)
        {
            n64UserPoint[i]                         = System.BitConverter.ToInt64(buff, index);
            index += 8;
        }

        return index;
    }
    public override void WriteContent(System.Collections.ArrayList buffer)
    {

    }
}

/// <summary>
/// Social info for the 63-series slot, the same 60-byte layout as the 90-series social info: 4-byte
/// index, 8-byte table point, six 8-byte user points.
/// </summary>
public class MPSC_SL63_SOCIAL_INFO : HS_PK_HEADER
{
    public int              nSocialIndex            = 0;
    public Int64            n64TablePoint           = 0;
    public long[]           n64UserPoint            = new long[6];

    public MPSC_SL63_SOCIAL_INFO() : base()
    {

    }
    public override int ReadContent(byte[] buff, int index)
    {
        nSocialIndex                                = System.BitConverter.ToInt32(buff, index);
        index += 4;
        n64TablePoint                               = System.BitConverter.ToInt64(buff, index);
        index += 8;
        for (int i = 0; i < 6; ++i)
        {
            n64UserPoint[i]                         = System.BitConverter.ToInt64(buff, index);
            index += 8;
        }

        return index;
    }
    public override void WriteContent(System.Collections.ArrayList buffer)
    {

    }

}

/// <summary>
/// Factory and tag numbers for video poker, all in group 4111.
/// </summary>
public class FPPacketVP
{
    public const int  HPD_VP	                    = 4111;

    public const int  MPSC_VP_TABLE_INFO_TAG	                = 1;

    public const int  MPSC_VP_RESTORE_DEAL_TAG	                = 2;
    public const int  MPSC_VP_RESTORE_DOUBLE_UP_TAG             = 3;

    public const int  MPSC_VP_STANDBY_TAG		                = 4;

    public const int  MPCS_VP_BET_TAG			                = 5;

    public const int  MPSC_VP_DEAL_TAG			                = 6;
    public const int  MPCS_VP_HOLD_AND_DRAW_TAG	                = 7;

    public const int  MPSC_VP_RESULT_TAG			            = 8;

    public const int  MPCS_VP_DOUBLE_UP_BET_TAG		            = 9;
    public const int  MPSC_VP_DOUBLE_UP_DEAL_TAG	            = 10;
    public const int  MPCS_VP_DOUBLE_UP_SELECT_TAG	            = 11;
    public const int  MPSC_VP_DOUBLE_UP_RESULT_TAG	            = 12;
    public const int  MPCS_VP_DOUBLE_UP_COLLECT_TAG	            = 13;
    public const int  MPSC_VP_DOUBLE_UP_COLLECT_RESULT_TAG		= 14;

    public const int  MPSC_VP_SOCIAL_INFO_TAG	                = 15;

    public const int  MPSC_VP_POINT_TIME_TAG	                = 16;
    public const int  MPSC_VP_POINT_PAYMENT_TAG	                = 17;

    /// <summary>
    /// Only group 4111 is recognised. Tags 5, 11 and 13 have no case and, like any unknown group or
    /// tag, give null. Each matching tag gives a new empty object.
    /// </summary>
    public static HS_PK_HEADER CreateHeader(int HWord, int LWord)
    {
        HS_PK_HEADER packet;

        switch(HWord)
        {
            case HPD_VP:
            {
                switch(LWord)
                {
                    case MPSC_VP_TABLE_INFO_TAG:
                        packet	= new MPSC_VP_TABLE_INFO();
                        return	packet;

                    case MPSC_VP_RESTORE_DEAL_TAG:
                        packet	= new MPSC_VP_RESTORE_DEAL();
                        return	packet;

                    case MPSC_VP_RESTORE_DOUBLE_UP_TAG:
                        packet	= new MPSC_VP_RESTORE_DOUBLE_UP();
                        return	packet;

                    case MPSC_VP_STANDBY_TAG:
                        packet	= new MPSC_VP_STANDBY();
                        return	packet;

                    case MPSC_VP_DEAL_TAG:
                        packet	= new MPSC_VP_DEAL();
                        return	packet;

                    case MPCS_VP_HOLD_AND_DRAW_TAG:
                        packet	= new MPCS_VP_HOLD_AND_DRAW();
                        return	packet;

                    case MPSC_VP_RESULT_TAG:
                        packet	= new MPSC_VP_RESULT();
                        return	packet;

                    case MPCS_VP_DOUBLE_UP_BET_TAG:
                        packet	= new MPCS_VP_DOUBLE_UP_BET();
                        return	packet;

                    case MPSC_VP_DOUBLE_UP_DEAL_TAG:
                        packet	= new MPSC_VP_DOUBLE_UP_DEAL();
                        return	packet;

                    case MPSC_VP_DOUBLE_UP_RESULT_TAG:
                        packet	= new MPSC_VP_DOUBLE_UP_RESULT();
                        return	packet;
			
                    case MPSC_VP_DOUBLE_UP_COLLECT_RESULT_TAG:
                        packet	= new MPSC_VP_DOUBLE_UP_COLLECT_RESULT();
                        return	packet;

                    case MPSC_VP_SOCIAL_INFO_TAG:
                        packet	= new MPSC_VP_SOCIAL_INFO();
                        return	packet;

                    case MPSC_VP_POINT_TIME_TAG:
                        packet	= new MPSC_VP_POINT_TIME();
                        return	packet;

                    case MPSC_VP_POINT_PAYMENT_TAG:
                        packet	= new MPSC_VP_POINT_PAYMENT();
                        return	packet;
                }
                break;
            }
        }

        return null;
    }
}



/// <summary>
/// Video poker table snapshot. It is decoded with N_BitConverter, unlike the System.BitConverter
/// reads elsewhere. The layout is 70 fixed bytes, an option record, six seat records, then 16 more
/// fixed bytes.
/// </summary>
public class MPSC_VP_TABLE_INFO : HS_PK_HEADER
{
    public uint              dwTableNo 				= 0;
    public sbyte             cSeatIdx                   = 0;
    public Int64             n64DBAccount 				= 0;      //딜러 - 0      플레이어-해당유저 db acc
    public Int64             i64InPlayMoney = 0;
    public byte              bBlindStep                 = 0;
    public long[]            n64BetChip = new long[4];
    public Int64             n64MinBet                  = 0;
    public Int64             n64MaxBet                  = 0;
    public MPSC_SL_OPTION_INFO rLvlLimit                 = null; 
    public MS_VP_SEAT_DATA[] rSeatData                  = new MS_VP_SEAT_DATA[6];      // 0번째 = 딜러
    public Int32             nSocialIndex               = 0;
    public UInt16            wSocialLimitTime           = 0;
    public UInt16            wRemainSocialTime          = 0;
    public Int64             n64TableSocialPoint        = 0;
    public MPSC_VP_TABLE_INFO() : base()
    {

    }

    /// <summary>
    /// From offset 0: table number 0-3, seat 4, account 5-12, in-play money 13-20, blind step 21,
    /// bet chips 22-53, min bet 54-61, max bet 62-69. The option record starts at 70.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        dwTableNo = N_BitConverter.ToUInt32(buff, index);
        index += 4;
        cSeatIdx = N_BitConverter.ToUInt8(buff, index);
        ++index;
        n64DBAccount = N_BitConverter.ToInt64(buff, index);
        index += 8;
        i64InPlayMoney = N_BitConverter.ToInt64(buff, index);
        index += 8;
        bBlindStep = N_BitConverter.ToInt8(buff, index);
        ++index;
        for (int i = 0; i < 4; ++i)
        {
            n64BetChip[i] = N_BitConverter.ToInt64(buff, index);
            index += 8;
        }
        n64MinBet = N_BitConverter.ToInt64(buff, index);
        index += 8;
        n64MaxBet = N_BitConverter.ToInt64(buff, index);
        index += 8;

        // The option record is itself a packet class, so it is decoded through ReadContent rather
        // than ReadContents. Its returned offset is where the seat records begin.
        rLvlLimit                                            = new MPSC_SL_OPTION_INFO();
        index = rLvlLimit.ReadContent(buff, index);

        // Six seats, with entry 0 first on the wire, each beginning where the previous reader
        // stopped.
        for (int i = 0; i < 6; ++i)
        {
            rSeatData[i]                                     = new MS_VP_SEAT_DATA();
            index = rSeatData[i].ReadContents(buff, index);
        }

        // The social fields follow the last seat: index 4 bytes, limit time 2, remaining time 2,
        // table social point 8.
        nSocialIndex                                         = N_BitConverter.ToInt32(buff, index);
        index                                                += 4;
        wSocialLimitTime                                     = N_BitConverter.ToUInt16(buff, index);
        index                                                += 2;
        wRemainSocialTime                                    = N_BitConverter.ToUInt16(buff, index);
        index                                                += 2;
        n64TableSocialPoint                                  = N_BitConverter.ToInt64(buff, index);
        index                                                += 8;
        return index;
    }
    public override void WriteContent(System.Collections.ArrayList buffer)
    {

    }
}

/// <summary>
/// Restored deal state, a fixed 25 bytes. bAutoHands is the last byte on the wire even though it is
/// declared before the arrays, so the read order must not follow the declaration order.
/// </summary>
public class MPSC_VP_RESTORE_DEAL : HS_PK_HEADER
{
    public byte              bBetChipIndex          = 0;
    public byte              bPlayModeHand          = 0;
    public Int64             n64TotalBet            = 0;
    public uint              dwTableState           = 0;
    public byte              bAutoHands             = 0;
    public byte[]            bTableCards            = new byte[5];    
    public byte[]            bAutoHold              = new byte[5];

    public MPSC_VP_RESTORE_DEAL() : base()
    {
    }
    public override int ReadContent(byte[] buff, int index)
    {
        bBetChipIndex                                = buff[index];
        ++index;
        bPlayModeHand                                = buff[index];
        ++index;
        n64TotalBet                                  = System.BitConverter.ToInt64(buff, index);
        index += 8; 
        dwTableState                                 = System.BitConverter.ToUInt32(buff, index);
        index += 4;

        // Five card bytes, then five hold bytes, start at offset 14 after the two single bytes,
        // the 8-byte total bet and the 4-byte state.
        for (int i = 0; i < 5; ++i )
        {
            bTableCards[i]                           = buff[index];
            ++index;
        }

        for (int i = 0; i < 5; ++i )
        {
            bAutoHold[i]                             = buff[index];
            ++index;
        }

        bAutoHands                                   = buff[index];
        ++index;
        return index;
    }
    public override void WriteContent(System.Collections.ArrayList buffer)
    {

    }
}

/// <summary>
/// Restored double-up state, a fixed 23 bytes: two single bytes, two 8-byte bets, a 4-byte state
/// and one dealer card byte.
/// </summary>
public class MPSC_VP_RESTORE_DOUBLE_UP : HS_PK_HEADER
{
    public byte             bBetChipIndex               = 0;
    public byte             bPlayModeHand               = 0;
    public Int64            n64TotalBet                 = 0;
    public Int64            n64DoubleUpBet              = 0;
    public uint             dwTableState                = 0;
    public byte             bDealerCard                 = 0;

    public MPSC_VP_RESTORE_DOUBLE_UP() : base()
    {
    }
    public override int ReadContent(byte[] buff, int index)
    {
        bBetChipIndex                                   = buff[index];
        ++index;
        bPlayModeHand                                   = buff[index];
        ++index;
        n64TotalBet                                     = System.BitConverter.ToInt64(buff, index);
        index += 8;
        n64DoubleUpBet                                  = System.BitConverter.ToInt64(buff, index);
        index += 8; 
        dwTableState                                    = System.BitConverter.ToUInt32(buff, index);
        index += 4;
        bDealerCard                                     = buff[index];
        ++index;

        return index;
    }
    public override void WriteContent(System.Collections.ArrayList buffer)
    {

    }
}

/// <summary>
/// Standby notice carrying only a 4-byte table state.
/// </summary>
public class MPSC_VP_STANDBY : HS_PK_HEADER
{
    public uint     dwTableState            = 0;
    public MPSC_VP_STANDBY() : base()
    {
    }
    public override int ReadContent(byte[] buff, int index)
    {
        dwTableState                        = System.BitConverter.ToUInt32(buff, index);
        index += 4;

        return index;
    }
    public override void WriteContent(System.Collections.ArrayList buffer)
    {
    }
}

/// <summary>
/// Bet sent to the server, encoded as two bytes: chip index, then play mode.
/// </summary>
public class MPCS_VP_BET : HS_PK_HEADER
{
    public byte     bBetChipIndex       = 0;
    public byte     bPlayModeHand       = 0;

    public MPCS_VP_BET() : base()
    {
    }
    /// <summary>
    /// Decodes nothing and returns the offset unchanged.
    /// </summary>
    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }
    public override void WriteContent(System.Collections.ArrayList buffer)
    {
        buffer.Add(bBetChipIndex);
        buffer.Add(bPlayModeHand);
    }
}

/// <summary>
/// Deal result, a fixed 23 bytes: five card bytes, five hold bytes, one auto-hands byte, a 4-byte
/// state and 8-byte in-play money. The card and hold part uses the same order as the restored deal.
/// </summary>
public class MPSC_VP_DEAL : HS_PK_HEADER
{
    public byte[]           bTableCards         = new byte[5];    
    public byte[]           bAutoHold           = new byte[5];    
    public byte             bAutoHands          = 0;
    public uint             dwTableState        = 0;
    public Int64            i64InPlayMoney      = 0;

    public MPSC_VP_DEAL() : base()
    {
    }
    public override int ReadContent(byte[] buff, int index)
    {
        for (int i = 0; i < 5; ++i )
        {
            bTableCards[i]                       = buff[index];
            ++index;
        }

        for (int i = 0; i < 5; ++i )
        {
            bAutoHold[i]                         = buff[index];
            ++index;
        }

        // Here the auto-hands byte comes directly after the holds at offset 10, followed by the
        // state and the money.
        bAutoHands                               = buff[index];
        ++index;
        dwTableState                             = System.BitConverter.ToUInt32(buff, index);
        index += 4;
        i64InPlayMoney                           = System.BitConverter.ToInt64(buff, index);
        index += 8;
        return index; 
    }
    public override void WriteContent(System.Collections.ArrayList buffer)
    {
    }
}
