/*
 * Readers for a hand-based card table. The seat record appends an 8-byte point to the shared seat
 * fields, MS_BJ_CARDS reads one hand, and MS_BJ_GAME reads the dealer hand and then blocks indexed
 * by area and split. Each reader takes a buffer and a start offset and returns the offset past its
 * fields. MS_BJ_GAME allocates fresh arrays on each call, replacing earlier ones.
 */
using System;
public class MS_BJ_SEAT_DATA : MS_SeatData
{
    public long n64UserPoint;

    public MS_BJ_SEAT_DATA()
    {
    }

    /// <summary>
    /// Reads the base fields first, then the point.
    /// </summary>
    public override int ReadContents(byte[] buff, int index)
    {
        index = base.ReadContents(buff, index);

        n64UserPoint = BitConverter.ToInt64(buff, index);
        index += 8;

        return index;
    }
}
public class MS_BJ_CARDS
{
    public byte bCardCnt;
    public byte[] bCard = new byte[FPDefineBJ.BJ_MAX_CARD_LIST];

    public MS_BJ_CARDS()
    {
    }
    /// <summary>
    /// Reads a count, then all 11 card bytes regardless of the count, 12 bytes in all; slots past
    /// the count keep whatever the buffer holds.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        bCardCnt = buff[index];
        index += 1;

        for (int i = 0; i < bCard.Length; ++i)
        {
            bCard[i] = buff[index];
            index += 1;
        }
        return index;
    }
}

public class MS_BJ_GAME
{
    public MS_BJ_CARDS rDealerCard;

    /// <summary>
    /// The bracketed comments give the sizes ReadContents allocates; these arrays stay null until
    /// it runs.
    /// </summary>
    public MS_BJ_CARDS[][] rCard;    /*[BJ_MAX_AREA_COUNT][BJ_MAX_SPLIT_COUNT]*/
    public long[] n64SideBetMoney;	/*[BJ_MAX_AREA_COUNT] */
    public long[][] n64BetMoney; /*[BJ_MAX_AREA_COUNT][BJ_MAX_SPLIT_COUNT] */
    public uint[][] dwLastCommand;	/*[BJ_MAX_AREA_COUNT][BJ_MAX_SPLIT_COUNT]*/
    public byte[][] bCardSum;	 /*[BJ_MAX_AREA_COUNT][BJ_MAX_SPLIT_COUNT] */
    public byte[][] bResult;	 /*[BJ_MAX_AREA_COUNT][BJ_MAX_SPLIT_COUNT] */
    public byte[][] bJackpotType;	 /*[BJ_MAX_AREA_COUNT][BJ_MAX_SPLIT_COUNT] */

    public MS_BJ_GAME()
    {
    }

    /// <summary>
    /// Reads 198 bytes: dealer hand at 0 to 11, 6 hands at 12 to 83, 3 side bets at 84 to 107, 6
    /// bets at 108 to 155 and 6 commands at 156 to 179. Card sums, results and jackpot types follow
    /// at 6 bytes each, ending at 197.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        rDealerCard = new MS_BJ_CARDS();

        index = (rDealerCard.ReadContents(buff, index));

        // Each block is area-major with splits inside each area, so element [i][ii] is entry i * 2
        // + ii of its block; bet [1][0] is at 108 + 2 * 8 = 124.
        rCard = new MS_BJ_CARDS[FPDefineBJ.BJ_MAX_AREA_COUNT][];
        for (int i = 0; i < FPDefineBJ.BJ_MAX_AREA_COUNT; ++i)
        {
            rCard[i] = new MS_BJ_CARDS[FPDefineBJ.BJ_MAX_SPLIT_COUNT];

            for (int ii = 0; ii < FPDefineBJ.BJ_MAX_SPLIT_COUNT; ++ii)
            {
                rCard[i][ii] = new MS_BJ_CARDS();
                index = rCard[i][ii].ReadContents(buff, index);
            }
        }

        n64SideBetMoney = new long[FPDefineBJ.BJ_MAX_AREA_COUNT];
        for (int i = 0; i < FPDefineBJ.BJ_MAX_AREA_COUNT; ++i)
        {
            n64SideBetMoney[i] = BitConverter.ToInt64(buff, index);
            index += 8;
        }

        n64BetMoney = new long[FPDefineBJ.BJ_MAX_AREA_COUNT][];
        for (int i = 0; i < FPDefineBJ.BJ_MAX_AREA_COUNT; ++i)
        {
            n64BetMoney[i] = new long[FPDefineBJ.BJ_MAX_SPLIT_COUNT];

            for (int ii = 0; ii < FPDefineBJ.BJ_MAX_SPLIT_COUNT; ++ii)
            {
                n64BetMoney[i][ii] = BitConverter.ToInt64(buff, index);
                index += 8;
            }
        }

        dwLastCommand = new uint[FPDefineBJ.BJ_MAX_AREA_COUNT][];
        for (int i = 0; i < FPDefineBJ.BJ_MAX_AREA_COUNT; ++i)
        {
            dwLastCommand[i] = new uint[FPDefineBJ.BJ_MAX_SPLIT_COUNT];

            for (int ii = 0; ii < FPDefineBJ.BJ_MAX_SPLIT_COUNT; ++ii)
            {
                // These are 4-byte unsigned values, so this block is 24 bytes.
                dwLastCommand[i][ii] = BitConverter.ToUInt32(buff, index);
                index += 4;
            }
        }

        bCardSum = new byte[FPDefineBJ.BJ_MAX_AREA_COUNT][];
        for (int i = 0; i < FPDefineBJ.BJ_MAX_AREA_COUNT; ++i)
        {
            bCardSum[i] = new byte[FPDefineBJ.BJ_MAX_SPLIT_COUNT];

            for (int ii = 0; ii < FPDefineBJ.BJ_MAX_SPLIT_COUNT; ++ii)
            {
                bCardSum[i][ii] = buff[index];
                index += 1;
            }
        }

        bResult = new byte[FPDefineBJ.BJ_MAX_AREA_COUNT][];
        for (int i = 0; i < FPDefineBJ.BJ_MAX_AREA_COUNT; ++i)
        {
            bResult[i] = new byte[FPDefineBJ.BJ_MAX_SPLIT_COUNT];

            for (int ii = 0; ii < FPDefineBJ.BJ_MAX_SPLIT_COUNT; ++ii)
            {
                bResult[i][ii] = buff[index];
                index += 1;
            }
        }

        bJackpotType = new byte[FPDefineBJ.BJ_MAX_AREA_COUNT][];
        for (int i = 0; i < FPDefineBJ.BJ_MAX_AREA_COUNT; ++i)
        {
            bJackpotType[i] = new byte[FPDefineBJ.BJ_MAX_SPLIT_COUNT];

            for (int ii = 0; ii < FPDefineBJ.BJ_MAX_SPLIT_COUNT; ++ii)
            {
                bJackpotType[i][ii] = buff[index];
                index += 1;
            }
        }
        return index;
    }
}
