/*
 * Constants and static byte-mark helpers for a five-wheel layout with 4 visible rows: marks 0 to 7
 * count as normal, 8 to 14 as special, and a special mark shares its color with the mark 7 below
 * it.
 */
using System;

public class FPDefineSL69
{
    public const UInt16 MD_RSL_HI_VERSION = 1;
    public const UInt16 MD_RSL_LO_VERSION = 210;

    public const int SL69_MAX_SEAT = 12;
    public const int SL69_MAX_BREAKSYMBOL = 7;
    public const int SL69_NUM_OF_WHEEL = 5;
    public const int SL69_MAX_BREAK_LINE = 12;
    public const int SL69_VIEW_LINE = 4;
    public const int SL69_BLIND_LINE = 8;
    public const int SL69_MAX_SPECIAL_COUNT = 7;
    public const int SL69_MAX_RATIO = 10;
    public const int SL69_MAX_WHEEL_ASSIGN = 132;
    public const int SL69_SOCIAL_LIMIT_TIME = 600;
    public const int SL69_FREESPIN_COUNT = 10;
    public const byte SL69_FULL_SPECIAL_SYMBOL = 127;  // byte

    /// <summary>
    /// Zero passes as normal, and any mark above 14 is neither normal nor special.
    /// </summary>
    public static bool SL69_IS_NORMAL_MARK(byte x) { return x <= 7;}
    public static bool SL69_IS_SPECIAL_MARK(byte x) { return x > 7 && x <= 14;}
    /// <summary>
    /// Subtracts 7 from any mark above 7, so 12 gives 5 while 5 stays 5.
    /// </summary>
    public static byte SL69_CONVERT_SAME_COLOR(byte x){ return (byte)(x > 7 ? x - 7 : x);}
    /// <summary>
    /// Compares remainders mod 7, so 5 and 12 match, and so do 0, 7 and 14.
    /// </summary>
    public static bool SL69_IS_SAME_COLOR(byte x, byte y){ return ((x % 7) == (y % 7));}

    /// <summary>
    /// Distinct bit values, so several marks can be combined in one mask.
    /// </summary>
    public enum ME_SL69_MARK
    {
        NORMAL = 0x1,
        SPECIAL = 0x2,
        SINGLE = 0x4,
        JACPOT = 0x8
    }

    public enum ME_SL69_ACTION_TYPE
    {
        NORMAL = 0,
        FREE_SPIN,
        BONUS,
        END
    }

    public enum ME_SL69_BONUS_RESULT
    {
        BONUS_ERROR = -1,
        BONUS_CONTINUE = 0,
        BONUS_END = 1
    }
}
