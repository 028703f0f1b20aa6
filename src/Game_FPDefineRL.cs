/*
 * Holds constants for a 38-number table and readers whose ReadContents copy fields from a byte
 * buffer at a start index in declaration order. Each reader returns the offset just past what it
 * consumed, so calls can be chained. Multi-byte values go through BitConverter in the host's byte
 * order. A buffer too short for the layout makes a read throw part-way, leaving the earlier fields
 * already filled.
 */
using System;
public class FPDefineRL
{
    public const int RL_MAX_SEAT = 6;
    public const int RL_MAX_LOG = 15;       //최대 배팅 히스토리
    public const int RL_MAX_BET_TABLE = 5;

    public const int RL_NOMAL_NUM_COUNT = 36;
    public const int RL_EX_NUM_COUNT = 2;
    /// <summary>
    /// 36 regular numbers plus 2 extra give 38.
    /// </summary>
    public const int RL_TOTAL_NUM_COUNT = (RL_NOMAL_NUM_COUNT + RL_EX_NUM_COUNT);

    /// <summary>
    /// Codes 50 and 51 lie above the 36 regular numbers, so the 0 and 00 entries cannot collide
    /// with a regular number.
    /// </summary>
    public const int RL_NUM_OF_ZERO = 50; //0
    public const int RL_NUM_OF_DOUBLE_ZERO = 51;  //00

    public const int RL_MAX_ROULETTE_HISTORY = 100;
    public const int RL_SOCIAL_LIMIT_TIME = 600;

    public const int MD_RRL_HI_VERSION = 1;
    public const int MD_RRL_LO_VERSION = 207;
}
public class MS_ROULETTE_HISTORY
{
    public byte[] bRoulette = new byte[FPDefineRL.RL_MAX_ROULETTE_HISTORY];

    public MS_ROULETTE_HISTORY()
    {
    }
    /// <summary>
    /// Copies exactly 100 bytes, one per slot, and returns index + 100.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        for (int i = 0; i < FPDefineRL.RL_MAX_ROULETTE_HISTORY; ++i)
        {
            bRoulette[i] = buff[index];
            index += 1;
        }
        return index;
    }
}
public class MS_BET_INFO
{
    public enum BET_TYPE
    {
        Straight,
        Column,
        Dozen,
        High_Low,
        Even_Odd,
        Color,
        Split_Col,
        Split_Row,
        Street,
        Conner,
        Line,
        Split_Z,
        Split_Dz,
        Street_EX,
        Basket,
        FiveNumber,
        Courtesy,
        TYPE_MAX
    };

    public enum CHIP_TYPE
    {
        NONE = 0,
        CHIP_1,
        CHIP_2,
        CHIP_3,
        CHIP_4,
        CHIP_5,
        OneMore,
        Ready,
        TimeOut
    };
    public byte bBetType;
    public byte bTargetNum;
    public byte bChipAmount;
    public byte bChipType;

    public MS_BET_INFO()
    { }

    /// <summary>
    /// Reads 4 raw bytes; bBetType and bChipType are not checked against BET_TYPE or CHIP_TYPE, so
    /// an out-of-range byte passes through unchanged.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        bBetType = buff[index];
        index += 1;
        bTargetNum = buff[index];
        index += 1;
        bChipAmount = buff[index];
        index += 1;
        bChipType = buff[index];
        index += 1;

        return index;
    }
}
public class RL_BIGWHEELINFO
{
    private int nSocialIndex;
    public byte bSelectedCell;

    public byte[] bUserRank = new byte[FPDefineRL.RL_MAX_SEAT];
    /// <summary>
    /// Holds one slot more than the seat count, so it is 7 bytes.
    /// </summary>
    public byte[] bSocialCell = new byte[FPDefineRL.RL_MAX_SEAT + 1];

    public sbyte cSeat;
    public MS_SeatData rSeatData;
    public long n64Reward;

    public RL_BIGWHEELINFO()
    { }

    /// <summary>
    /// Measured from the start offset, the 4-byte int is at 0, the selected cell at 4, the 6 rank
    /// bytes at 5, the 7 cell bytes at 11, the seat byte at 18 and the seat data from 19. The
    /// 8-byte reward follows the seat data, whose size is whatever MS_SeatData.ReadContents
    /// consumes.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        nSocialIndex = BitConverter.ToInt32(buff, index);
        index += 4;

        bSelectedCell = buff[index];
        index += 1;

        for (int i = 0; i < bUserRank.Length; ++i)
        {
            bUserRank[i] = buff[index];
            index += 1;
        }

        for (int i = 0; i < bSocialCell.Length; ++i)
        {
            bSocialCell[i] = buff[index];
            index += 1;
        }

        // The cast to sbyte makes a byte of 255 read as -1.
        cSeat = (sbyte)buff[index];
        index += 1;

        // A new seat object replaces the old one on each call, and its reader decides where the
        // reward starts.
        rSeatData = new MS_SeatData();
        index = rSeatData.ReadContents(buff, index);

        n64Reward = BitConverter.ToInt64(buff, index);
        index += 8;
        return index;
    }
}
