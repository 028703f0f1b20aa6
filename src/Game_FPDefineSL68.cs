/*
 * Sizes for a five-wheel, three-row layout with a bonus wheel, plus a seat record that appends an
 * 8-byte point after the shared seat fields.
 */
using System;

public class FPDefineSL68
{
    public const UInt16 MD_RSL_HI_VERSION = 1;
    public const UInt16 MD_RSL_LO_VERSION = 210;

    public const int SL68_MAX_SEAT = 12;
    public const int SL68_MAX_PAYLINE = 30;
    public const int SL68_VIEW_LINE = 3;
    public const int SL68_MARK_IN_WHEEL = 14;
    public const int SL68_BONUS_WHEEL = 8;
    public const int SL68_NUM_OF_WHEEL = 5;
    public const int SL68_NUM_OF_BONUS_WHEEL = 4;
    public const int SL68_MAX_WHEEL_ASSIGN = 132;
}
public class MS_SL68_SEAT_DATA : MS_SeatData
{
    public Int64 n64UserPoint = 0;

    public MS_SL68_SEAT_DATA()
    {
    }
    /// <summary>
    /// Reads the base fields first, since they come before the point.
    /// </summary>
    public override int ReadContents(byte[] buff, int index)
    {
        index = base.ReadContents(buff, index);

        n64UserPoint = BitConverter.ToInt64(buff, index);
        index += 8;
        return index;
    }
}
