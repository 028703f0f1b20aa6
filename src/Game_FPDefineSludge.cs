/*
 * Constants for a five-wheel, three-row layout with 20 paylines, one-byte bet button masks, state
 * bits and timings, plus a seat record that appends an 8-byte point to the shared seat fields.
 */
using System;

public class FPDefineHeroSL
{
    public const UInt16 MD_RSL_HI_VERSION = 1;
    public const UInt16 MD_RSL_LO_VERSION = 102;

    public const int SL_MAX_SEAT = 20;
    public const int SL_MAX_PAYLINE = 20;
    public const int SL_MAX_BET_RATIO = 10;
    public const int SL_VIEW_LINE = 3;
    public const int SL_MARK_IN_WHEEL = 15;
    public const int SL_NUM_OF_WHEEL = 5;

    public const int SL_BONUS_3MARK = 2;
    public const int SL_BONUS_4MARK = 3;
    public const int SL_BONUS_5MARK = 5;

    /// <summary>
    /// Eight distinct bits from 0x01 to 0x80, so any set of bet buttons fits in one byte.
    /// </summary>
    public const int SL_BTN_BET1 = 0x01;
    public const int SL_BTN_BET2 = 0x02;
    public const int SL_BTN_BET3 = 0x04;
    public const int SL_BTN_BET4 = 0x08;
    public const int SL_BTN_BET5 = 0x10;
    public const int SL_BTN_BET6 = 0x20;
    public const int SL_BTN_BET7 = 0x40;
    public const int SL_BTN_BET8 = 0x80;

    /// <summary>
    /// States are distinct bits; TRANSFER is bit 11 (0x800), clear of the others, so it can be set
    /// alongside any of them.
    /// </summary>
    public const int SL_STATE_NONE = 0x00;
    public const int SL_STATE_START_TIME = 0x01;
    public const int SL_STATE_BET_TIME = 0x02;
    public const int SL_STATE_SEND_TIME = 0x04;
    public const int SL_STATE_END = 0x08;
    public const int SL_STATE_TRANSFER = 0x800;

    public const int SL_ANI_TIME = 14;
    public const int SL_RESULT_TIME = 8;
    public const int SL_BET_TIME = 5;
}
public class SL_SeatData : MS_SeatData
{
    public Int64 n64UserPoint = 0;

    public SL_SeatData()
    {
    }
    /// <summary>
    /// Reads the base fields first, then 8 bytes.
    /// </summary>
    public override int ReadContents(byte[] buff, int index)
    {
        index = base.ReadContents(buff, index);
        n64UserPoint = BitConverter.ToInt64(buff, index);
        index += 8;
        return index;
    }
}
