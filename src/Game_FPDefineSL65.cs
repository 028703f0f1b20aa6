/*
 * Sizes and enums for a five-wheel, three-row layout with a 15-slot money wheel, plus a seat
 * record and a 54-byte ranking row. Both readers start from an offset and return the offset after
 * their fields.
 */
using System;

public class FPDefineSL65
{
    public const UInt16 MD_RSL_HI_VERSION = 1;
    public const UInt16 MD_RSL_LO_VERSION = 210;

    public const int SL65_MAX_SEAT = 6;
    public const int SL65_MAX_PAYLINE = 15;  //max display pay lines
    public const int SL65_VIEW_LINE = 3;
    public const int SL65_MARK_IN_WHEEL = 14;
    public const int SL65_NUM_OF_WHEEL = 5;
    public const int SL65_MAX_WHEEL_ASSIGN = 125;

    public const int SL65_MONEYWHEEL_MAX = 15;

    /// <summary>
    /// Values follow declaration order from 0 to 17, and MAX is 18, the item count, so inserting an
    /// item shifts every later value and MAX.
    /// </summary>
    public enum ME_SL65_WHEELITEM
    {
        BET_2 = 0,                      //beginning
        BET_3 = 1,
        BET_4,
        JACKPOT_30,
        FREESPIN_5,
        BET_15,
        BET_30,
        BET_5,
        FREESPIN_8,
        BET_6,
        BET_0,
        BET_50,
        BET_200,
        FREESPIN_10,
        FREESPIN_15,
        BET_60,
        BET_100,
        BET_300,

        MAX
    };

    public enum ME_SL65_SPIN_MODE
    {
        /// <summary>
        /// Bits 0 and 4 give values 1 and 16, and BOTH is 17, so (mode &amp; FIRE) != 0 is true for
        /// FIRE and for BOTH.
        /// </summary>
        WATER = (1 << 0),
        FIRE = (1 << 4),
        BOTH = (FIRE | WATER)
    }

    public enum ME_SL65_ACTION_TYPE
    {
        NORMAL = 0,
        FREE_SPIN,
        MONEY_WHEEL,
        DOUBLE_UP_BONUS
    }
}
public class MS_SL65_SEAT_DATA : MS_SeatData
{
    public Int64 n64UserPoint = 0;
    public MS_SL65_SEAT_DATA()
    {
    }

    /// <summary>
    /// Reads the base fields first, then the 8-byte point.
    /// </summary>
    public override int ReadContents(byte[] buff, int index)
    {
        index = base.ReadContents(buff, index);
        n64UserPoint = BitConverter.ToInt64(buff, index);
        index += 8;
        return index;
    }
}
public class MS_SL65_SOCIAL_RESULTBOARD
{
    public byte bRank = 0;
    public int nUserNo = 0;
    public Int64 n64SocialPoint = 0;
    public Int64 n64Reward = 0;
    public string osNickName = string.Empty;

    public MS_SL65_SOCIAL_RESULTBOARD()
    {
    }

    /// <summary>
    /// Reads 54 bytes, with the 33-byte nickname field before the point and reward.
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
