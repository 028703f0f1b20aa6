/*
 * Carries a 60-byte record: a 4-byte uint mask followed by seven 64-bit amounts. ReadContents and
 * WriteContents use the same field order, so a written record reads back unchanged.
 */
using System;
using System.Collections;

public class HGS_HO_SELECT
{
    public uint dwBtnFlags;
    public long n64TopStakes;
    public long n64Bet;
    public long n64Raise;
    public long n64MaxRaise;
    public long n64HighPot;
    public long n64MiddlePot;
    public long n64LowPot;

    public HGS_HO_SELECT()
    {
    }

    /// <summary>
    /// Each field is read at the current index, which then advances by that field's size: 4 for the
    /// mask and 8 for each Int64. Starting at 0, the returned index is 4 + 7 × 8 = 60. A buffer
    /// that is too short makes BitConverter throw, and any fields read before that point are
    /// already overwritten.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        dwBtnFlags = BitConverter.ToUInt32(buff, index);
        index += sizeof(UInt32);
        n64TopStakes = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);
        n64Bet = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);
        n64Raise = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);
        n64MaxRaise = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);
        n64HighPot = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);
        n64MiddlePot = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);
        n64LowPot = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);

        return index;
    }

    /// <summary>
    /// Appends 60 boxed bytes to the ArrayList in BitConverter's host byte order, matching the read
    /// layout.
    /// </summary>
    public void WriteContents(ArrayList buffer)
    {
        buffer.AddRange(BitConverter.GetBytes(dwBtnFlags));
        buffer.AddRange(BitConverter.GetBytes(n64TopStakes));
        buffer.AddRange(BitConverter.GetBytes(n64Bet));
        buffer.AddRange(BitConverter.GetBytes(n64Raise));
        buffer.AddRange(BitConverter.GetBytes(n64MaxRaise));
        buffer.AddRange(BitConverter.GetBytes(n64HighPot));
        buffer.AddRange(BitConverter.GetBytes(n64MiddlePot));
        buffer.AddRange(BitConverter.GetBytes(n64LowPot));
    }
}
