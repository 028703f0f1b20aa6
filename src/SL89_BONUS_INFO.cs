/*
 * Decodes SL89 bonus information: a step byte, three per-clock arrays, and an 8-byte bet.
 */
using UnityEngine;

public class SL89_BONUS_INFO
{
    public byte bBonusStep;
    public byte[] bClockIndex = new byte[FPDefineSL89.SL89_CLOCK_KIND];
    public byte[] bClockType = new byte[FPDefineSL89.SL89_CLOCK_KIND];
    /// <summary>
    /// This array holds ushorts, so each entry takes 2 bytes on the wire.
    /// </summary>
    public ushort[] bClockValue = new ushort[FPDefineSL89.SL89_CLOCK_KIND];

    public long n64BetMoney;

    public SL89_BONUS_INFO()
    {

    }

    /// <summary>
    /// Each array has one entry per SL89_CLOCK_KIND (3), so the read consumes 1 + 3 + 3 + 6 + 8 =
    /// 21 bytes. The three arrays are read one after another, not interleaved per clock.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        bBonusStep = buff[index];
        index++;

        for (int i = 0; i < bClockIndex.Length; i++)
        {
            bClockIndex[i] = buff[index];
            index++;
        }

        for (int i = 0; i < bClockType.Length; i++)
        {
            bClockType[i] = buff[index];
            index++;
        }

        for (int i = 0; i < bClockValue.Length; i++)
        {
            bClockValue[i] = System.BitConverter.ToUInt16(buff, index);
            index += 2;
        }

        n64BetMoney = System.BitConverter.ToInt64(buff, index);
        index += 8;

        return index;
    }
}
