/*
 * Sizes, mark tests and enums for a five-wheel, three-row layout with 14 marks per wheel, plus a
 * seat record and a 19-byte bonus reader. The mark tests are instance methods, so they need an
 * FPDefineSL67 object, unlike the static helpers of FPDefineSL69 and FPDefineBJ.
 */
using System;

public class FPDefineSL67
{
    public const UInt16 MD_RSL_HI_VERSION = 1;
    public const UInt16 MD_RSL_LO_VERSION = 210;

    public const int SL67_MAX_SEAT = 6;
    public const int SL67_MAX_PAYLINE = 25;
    public const int SL67_VIEW_LINE = 3;
    public const int SL67_MARK_IN_WHEEL = 14;
    public const int SL67_NUM_OF_WHEEL = 5;
    public const int SL67_NUM_OF_BONUS_WHEEL = 4;
    public const int SL67_MAX_WHEEL_ASSIGN = 132;
    public const int SL67_MAX_BULLETS = 7;
    public const int SL67_SOCIAL_LIMIT_TIME = 600;
    public const int SL67_FREESPIN_COUNT = 10;

    /// <summary>
    /// Marks below 10 are normal and 10 itself is the bullets mark; both tests compare against
    /// SL67_FREESPIN_COUNT, so changing that count moves these limits too.
    /// </summary>
    public bool SL67_IS_NORMAL_MARK(Int32 x) { return x < SL67_FREESPIN_COUNT; }
    public bool SL67_IS_WILD_MARK(Int32 x) { return x == 11; }
    public bool SL67_IS_BULLETS_MARK(Int32 x) { return x == SL67_FREESPIN_COUNT; }
    /// <summary>
    /// 12, 13 and 14 count as jackpot, where 14 comes from SL67_MARK_IN_WHEEL.
    /// </summary>
    public bool SL67_IS_JACKPOT_MARK(Int32 x) { return x == 12 || x == 13 || x == SL67_MARK_IN_WHEEL; }
    /// <summary>
    /// Compares remainders mod 14, so 3 and 17 match, and so do 0 and 14.
    /// </summary>
    public bool SL67_IS_CONTINUOUS_MARK(Int32 x, Int32 y) { return x % SL67_MARK_IN_WHEEL == y % SL67_MARK_IN_WHEEL; }

    /// <summary>
    /// The values from 1 to 8 are distinct bits and can be combined; CLIENT_TMP_GIRL is 0xFF, so an
    /// AND with it is nonzero for any of the others.
    /// </summary>
    public enum ME_SL67_MARK
    {
        NORMAL = 0x1,
        BULLETS = 0x2,
        WILD = 0x4,
        JACKPOT = 0x8,
        CLIENT_TMP_GIRL = 0xFF
    }
    public enum ME_SL67_ACTION_TYPE
    {
        NORMAL = 0,
        FREE_SPIN,
        DOUBLE_UP_BONUS,
        BONUS
    }
}

public class MS_SL67_SEAT_DATA : MS_SeatData
{
    public Int64 n64UserPoint = 0;

    public MS_SL67_SEAT_DATA()
    {
    }
    public override int ReadContents(byte[] buff, int index)
    {
        index = base.ReadContents(buff, index);

        n64UserPoint = BitConverter.ToInt64(buff, index);
        index += 8;
        return index;
    }
}

public class MS_BONUS_INFO
{
    public enum BONUS_TYPE
    {
        MONEY = 0,
        FREESPIN
    }
    public UInt32 dwBetMoney;
    public byte bPresentCnt;
    public byte[] bPresentMultiply = new byte[FPDefineSL67.SL67_MAX_BULLETS];
    public byte[] bPresentType = new byte[FPDefineSL67.SL67_MAX_BULLETS];

    public MS_BONUS_INFO()
    {
    }
    /// <summary>
    /// Reads 19 bytes: a 4-byte bet, 7 multipliers, 7 types, then the count. All 7 slots are read
    /// whatever the count, which comes last.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        Int32 i = 0;

        dwBetMoney = BitConverter.ToUInt32(buff, index);
        index += 4;

        for (i = 0; i < bPresentMultiply.Length; ++i)
        {
            bPresentMultiply[i] = buff[index];
            index += 1;
        }

        for (i = 0; i < bPresentType.Length; ++i)
        {
            bPresentType[i] = buff[index];
            index += 1;
        }

        bPresentCnt = buff[index];
        index += 1;
        return index;
    }
}
