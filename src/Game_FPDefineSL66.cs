/*
 * Sizes and enums for a three-wheel, three-row layout, plus a seat record that appends an 8-byte
 * point and a ranking row that appends one byte to the MS_SOCIAL_RESULTBOARD layout.
 */
using System;

public class FPDefineSL66
{
    public const UInt16 MD_RSL_HI_VERSION = 1;
    public const UInt16 MD_RSL_LO_VERSION = 210;

    public const int SL66_MAX_SEAT = 6;
    public const int SL66_MAX_PAYLINE = 9;
    public const int SL66_VIEW_LINE = 3;
    public const int SL66_MARK_IN_WHEEL = 13;
    public const int SL66_NUM_OF_WHEEL = 3;
    public const int SL66_MAX_WHEEL_ASSIGN = 125;

    public enum ME_SL66_BOSS_TYPE
    {
        BOSS_1 = 0,
        BOSS_2,
        BOSS_3,
        BOSS_4
    }
    public enum ME_SL66_ACTION_TYPE
    {
        NORMAL = 0,
        FREE_SPIN,
        DOUBLE_UP_BONUS
    }
}
public class MS_SL66_SEAT_DATA : MS_SeatData
{
    public Int64 n64UserPoint = 0;

    public MS_SL66_SEAT_DATA()
    {
    }
    /// <summary>
    /// Base fields come first in the buffer, so base.ReadContents must run before the point is
    /// read.
    /// </summary>
    public override int ReadContents(byte[] buff, int index)
    {
        index = base.ReadContents(buff, index);

        n64UserPoint = BitConverter.ToInt64(buff, index);
        index += 8;
        return index;
    }
}

public class MS_SL66_SOCIAL_RESULTBOARD : MS_SOCIAL_RESULTBOARD
{
    public byte bLastAttack = 0;
    public MS_SL66_SOCIAL_RESULTBOARD()
    {
    }
    /// <summary>
    /// Consumes the base layout first, then one byte; the extra byte sits after every base field.
    /// </summary>
    public override int ReadContents(byte[] buff, int index)
    {
        index = base.ReadContents(buff, index);
        bLastAttack = buff[index];
        index += 1;
        return index;
    }
}
