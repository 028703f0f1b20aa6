/*
 * Reads the SL89 pay table and then a three-dimensional bonus wheel table from a byte buffer, and
 * writes a Unity warning log line before and after the read.
 */
using UnityEngine;

public class MS_SL89_MS_PAYTALBE
{
    public uint[,] dwPayTable = new uint[FPDefineSL89.SL89_MARK_IN_NORMAL,
                                        FPDefineSL89.SL89_NUM_OF_WHEEL];

    /// <summary>
    /// The middle dimension is SL89_PRESENT_PACK − 1, which is 2, so the table holds 3 × 2 × 14 =
    /// 84 entries.
    /// </summary>
    public uint[,,] dwBonusWheel = new uint[FPDefineSL89.SL89_CLOCK_KIND,
                                            FPDefineSL89.SL89_PRESENT_PACK - 1,
                                            FPDefineSL89.SL89_REWARD_KIND];

    public MS_SL89_MS_PAYTALBE()
    {

    }

    /// <summary>
    /// The read takes 9 × 5 pay uints (180 bytes) and then 84 bonus uints, with the reward index
    /// varying fastest (336 bytes), for 516 bytes in total.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        Debug.LogWarning("MS_SL89_MS_PAYTALBE - 1");
        int i = 0;
        int j = 0;

        for (i = 0; i < FPDefineSL89.SL89_MARK_IN_NORMAL; i++)
        {
            for (j = 0; j < FPDefineSL89.SL89_NUM_OF_WHEEL; j++)
            {
                dwPayTable[i, j] = System.BitConverter.ToUInt32(buff, index);
                index += 4;
            }
        }

        for (i = 0; i < FPDefineSL89.SL89_CLOCK_KIND; i++)
        {
            for (j = 0; j < FPDefineSL89.SL89_PRESENT_PACK - 1; j++)
            {
                for (int k = 0; k < FPDefineSL89.SL89_REWARD_KIND; k++)
                {
                    dwBonusWheel[i, j, k] = System.BitConverter.ToUInt32(buff, index);
                    index += 4;
                }
            }
        }
        Debug.LogWarning("MS_SL89_MS_PAYTALBE - 2");
        return index;
    }
}
