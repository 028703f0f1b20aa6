/*
 * Packet classes for a video poker game. Each class derives from HS_PK_HEADER and overrides
 * ReadContent and WriteContent. ReadContent parses fields in order from a byte buffer, starting at
 * index, and returns the index just past the last byte it consumed. WriteContent appends payload
 * bytes to an ArrayList, and only MPCS_VP_HOLD_AND_DRAW writes anything. Nested record arrays pass
 * the running index through each element's ReadContents, so each field starts where the previous
 * one ended. The order of reads is the wire layout: changing the order or size of one read shifts
 * every field after it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class MPCS_VP_HOLD_AND_DRAW : HS_PK_HEADER
{
    /// <summary>
    /// Always sent as five bytes. WriteContent appends the whole array, so assigning an array of
    /// another length changes the packet size.
    /// </summary>
    public byte[] bHoldSelect = new byte[5];

    public MPCS_VP_HOLD_AND_DRAW()
    {
    }

    /// <summary>
    /// Consumes nothing and hands back the index it was given, so a caller's offset stays where it
    /// was.
    /// </summary>
    public override int ReadContent(Byte[] buff, int index)
    {
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
        buffer.AddRange(bHoldSelect);
    }
}

public class MPSC_VP_RESULT : HS_PK_HEADER
{
    /// <summary>
    /// Values count up from zero in declaration order. ReadContent does not use them to interpret
    /// any field.
    /// </summary>
    public enum E_HAND_TYPE
    {
        INVALID_HAND = 0,		//무효패
		JACKS_OR_BETTER,		//잭 이상 하이 원페어
		TWO_PAIRS,				//투페어
		THREE_OF_A_KIND,		//트리플(쓰리 카드)
		STRAIGHT,				//스트레이트
		BACK_STRAIGHT,			//백 스트레이트
		MOUNTAIN,				//마운틴
		FLUSH,					//플러쉬
		FULL_HOUSE,				//풀 하우스
		FOUR_OF_A_KIND,			//포카드
		STRAIGHT_FLUSH,			//스트레이트 플러쉬
		BACK_STRAIGHT_FLUSH,	//백 스트레이트 플러쉬
		ROYAL_FLUSH,			//로얄 플러쉬
    }

    public Int64 n64TotalWin;
    /// <summary>
    /// Gives how many VP_RESULT records follow the fixed fields. Because it is one byte, there can
    /// be at most 255 records.
    /// </summary>
    public byte bResultSize;
    public UInt32 dwTableState;
    public Int64 i64InPlayMoney;
    public VP_RESULT[] VPRESULT;

    public MPSC_VP_RESULT()
    {
    }

    /// <summary>
    /// The fixed part is 8 + 1 + 4 + 8 = 21 bytes, so if index starts at 0, the first VP_RESULT is
    /// read from offset 21.
    /// </summary>
    public override int ReadContent(Byte[] buff, int index)
    {
        n64TotalWin = BitConverter.ToInt64(buff, index); index += sizeof(Int64);
        bResultSize = buff[index]; index += sizeof(byte);
        dwTableState = BitConverter.ToUInt32(buff, index); index += sizeof(uint);
        i64InPlayMoney = BitConverter.ToInt64(buff, index); index += sizeof(Int64);

        // A count of zero gives an empty array, and the method returns the start index plus 21.
        VPRESULT = new VP_RESULT[bResultSize];
        for (int i = 0; i < bResultSize; ++i)
        {
            VPRESULT[i] = new VP_RESULT();
            index = VPRESULT[i].ReadContents(buff, index);
        }

       return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}


public class MPCS_VP_DOUBLE_UP_BET : HS_PK_HEADER
{
    public MPCS_VP_DOUBLE_UP_BET()
    {
    }

    public override int ReadContent(Byte[] buff, int index)
    {
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class MPSC_VP_DOUBLE_UP_DEAL : HS_PK_HEADER
{
    public byte bDealerCard;
    public UInt32 dwTableState;
    public Int64 i64InPlayMoney;

    public MPSC_VP_DOUBLE_UP_DEAL()
    {
    }

    public override int ReadContent(Byte[] buff, int index)
    {
        // Reads 1 + 4 + 8 = 13 bytes in total.
        bDealerCard = buff[index]; index += sizeof(byte);
        dwTableState = BitConverter.ToUInt32(buff, index); index += sizeof(UInt32);
        i64InPlayMoney = BitConverter.ToInt64(buff, index); index += sizeof(Int64);

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class MPCS_VP_DOUBLE_UP_SELECT : HS_PK_HEADER
{
    public MPCS_VP_DOUBLE_UP_SELECT()
    {
    }

    public override int ReadContent(Byte[] buff, int index)
    {
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class MPSC_VP_DOUBLE_UP_RESULT : HS_PK_HEADER
{
    public byte bOpenCard;
    public byte bAdjudge;
    public Int64 n64PayoutAfterAccount;
    public UInt32 dwTableState;
    public Int64 i64InPlayMoney;

    public MPSC_VP_DOUBLE_UP_RESULT()
    {
    }

    public override int ReadContent(Byte[] buff, int index)
    {
        // Reads 1 + 1 + 8 + 4 + 8 = 22 bytes, with the two single-byte fields first.
        bOpenCard = buff[index]; index += sizeof(byte);
        bAdjudge = buff[index]; index += sizeof(byte);
        n64PayoutAfterAccount = BitConverter.ToInt64(buff, index); index += sizeof(Int64);
        dwTableState = BitConverter.ToUInt32(buff, index); index += sizeof(UInt32);
        i64InPlayMoney = BitConverter.ToInt64(buff, index); index += sizeof(Int64);

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class MPSC_VP_DOUBLE_UP_COLLECT_RESULT : HS_PK_HEADER
{
    public Int64 i64PayoutAccount;
    public Int64 i64InPlayMoney;

    public MPSC_VP_DOUBLE_UP_COLLECT_RESULT()
    {
    }

    public override int ReadContent(Byte[] buff, int index)
    {
        // Reads two 8-byte values, 16 bytes in total.
        i64PayoutAccount = BitConverter.ToInt64(buff, index); index += sizeof(Int64);
        i64InPlayMoney = BitConverter.ToInt64(buff, index); index += sizeof(Int64);

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class MPCS_VP_DOUBLE_UP_COLLECT : HS_PK_HEADER
{
    public MPCS_VP_DOUBLE_UP_COLLECT()
    {
    }

    public override int ReadContent(Byte[] buff, int index)
    {
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class MPSC_VP_SOCIAL_INFO : HS_PK_HEADER
{
    public int nSocialIndex;
    public UInt16 wSocialLimitTime;
    public UInt16 wRemainTime;
    public Int64 n64TablePoint;

    /// <summary>
    /// The length is fixed at six. ReadContent fills every slot with a new board, so exactly six
    /// boards are always parsed, whatever the data.
    /// </summary>
    public VP_SOCIALBOARD[] rSocialBoard= new VP_SOCIALBOARD[6];

    public MPSC_VP_SOCIAL_INFO()
    {
    }

    public override int ReadContent(Byte[] buff, int index)
    {
        // The fixed part is 4 + 2 + 2 + 8 = 16 bytes, and the six boards start right after it.
        nSocialIndex = BitConverter.ToInt32(buff, index); index += sizeof(int);
        wSocialLimitTime = BitConverter.ToUInt16(buff, index); index += sizeof(UInt16);
        wRemainTime = BitConverter.ToUInt16(buff, index); index += sizeof(UInt16);
        n64TablePoint = BitConverter.ToInt64(buff, index); index += sizeof(Int64);

        for (int i = 0; i < rSocialBoard.Length; ++i)
        {
            rSocialBoard[i] = new VP_SOCIALBOARD();
            index = rSocialBoard[i].ReadContents(buff, index);
        }

       return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class MPSC_VP_POINT_TIME : HS_PK_HEADER
{
    public int nSocialIndex;
    public UInt16 wRemainTime;

    public MPSC_VP_POINT_TIME()
    {
    }

    public override int ReadContent(Byte[] buff, int index)
    {
        // Reads 6 bytes: a 4-byte index followed by a 2-byte time.
        nSocialIndex = BitConverter.ToInt32(buff, index); index += sizeof(int);
        wRemainTime = BitConverter.ToUInt16(buff, index); index += sizeof(UInt16);

       return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}

public class MPSC_VP_POINT_PAYMENT : HS_PK_HEADER
{
    public int nSocialIndex;
    public MS_SOCIAL_RESULTBOARD[] rSResultBoard = new MS_SOCIAL_RESULTBOARD[6];

    public MPSC_VP_POINT_PAYMENT()
    {
    }

    public override int ReadContent(Byte[] buff, int index)
    {
        // After these 4 bytes come six MS_SOCIAL_RESULTBOARD records, each read from where the
        // previous one ended.
        nSocialIndex = BitConverter.ToInt32(buff, index); index += sizeof(int);

        for (int i = 0; i < rSResultBoard.Length; ++i)
        {
            rSResultBoard[i] = new MS_SOCIAL_RESULTBOARD();
            index = rSResultBoard[i].ReadContents(buff, index);
        }

       return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}
