/*
 * Sizes for a five-wheel, three-row layout and readers for a spin result, a seat record and a
 * ranking row. Each reader takes a buffer and a start offset and returns the offset after its
 * fields. The seat record reads the shared MS_SeatData fields before its own.
 */
using System;

public class FPDefineSL64
{
    public const UInt16 MD_SL64_HI_VERSION = 1;
    public const UInt16 MD_SL64_LO_VERSION = 210;

    public const int SL_MAX_SEAT = 6;
    public const int SL64_MAX_PAYLINE = 30;
    public const int SL64_VIEW_LINE = 3;
    public const int SL64_MARK_IN_WHEEL = 10;
    public const int SL64_NUM_OF_WHEEL = 5;
    /// <summary>
    /// 5 * 25 = 125.
    /// </summary>
    public const int SL64_MAX_WHEEL_ASSIGN = 5 * 25;
    public const int SL64_FREESPIN_COUNT = 15;

    public const int SL64_MAX_COLLAPSE_COUNT = 5;
}
public class MS_SL64_RESULT
{
    public byte[] bPayLine_Result = new byte[FPDefineSL64.SL64_MAX_PAYLINE];
    public byte[,] bEventMark = new byte[FPDefineSL64.SL64_NUM_OF_WHEEL, FPDefineSL64.SL64_VIEW_LINE];
    public Int64 n64GainMoney;
    public Int64 n64JackpotMoney;

    public MS_SL64_RESULT()
    {
    }
    /// <summary>
    /// Reads 61 bytes: 30 payline bytes, 15 wheel bytes, then two 8-byte amounts. It is named
    /// ReadContent, without the final s the other readers use.
    /// </summary>
    public int ReadContent(byte[] buff, int index)
    {
        for (int i = 0; i < FPDefineSL64.SL64_MAX_PAYLINE; ++i)
        {
            bPayLine_Result[i] = buff[index];
            index += 1;
        }

        // Wheel-major order puts all 3 rows of wheel 0 first, so bEventMark[w, r] sits 30 + w * 3
        // + r bytes in, and [2, 1] is at 37.
        for (int i = 0; i < FPDefineSL64.SL64_NUM_OF_WHEEL; ++i)
        {
            for (int ii = 0; ii < FPDefineSL64.SL64_VIEW_LINE; ++ii)
            {
                bEventMark[i, ii] = buff[index];
                index += 1;
            }
        }

        n64GainMoney = BitConverter.ToInt64(buff, index);
        index += 8;
        n64JackpotMoney = BitConverter.ToInt64(buff, index);
        index += 8;
        return index;
    }
}
public class MS_SL64_SEAT_DATA : MS_SeatData
{
    public Int64 n64UserPoint = 0;

    public MS_SL64_SEAT_DATA()
    { }

    /// <summary>
    /// Base fields must be read first because they come before the point in the buffer.
    /// </summary>
    public override int ReadContents(byte[] buff, int index)
    {
        index = base.ReadContents(buff, index);
        n64UserPoint = BitConverter.ToInt64(buff, index);
        index += 8;
        return index;
    }
}
public class MS_SL64_SOCIAL_RESULTBOARD
{
    public byte bRank = 0;
    public int nUserNo = 0;
    public Int64 n64SocialPoint = 0;
    public Int64 n64Reward = 0;
    public string osNickName = string.Empty;

    public MS_SL64_SOCIAL_RESULTBOARD()
    {
    }
    /// <summary>
    /// Reads 54 bytes in this order: rank, user number, 33-byte nickname, point, reward; the
    /// nickname comes before the point in the buffer.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        bRank = buff[index];
        index += 1;
        nUserNo = BitConverter.ToInt32(buff, index);
        index += 4;
        osNickName = HS_PK_HEADER.ReadASCIIArray(buff, index, 33);
        index += 33;
        n64SocialPoint = BitConverter.ToInt64(buff, index);
        index += 8;
        n64Reward = BitConverter.ToInt64(buff, index);
        index += 8;
        return index;
    }
}
