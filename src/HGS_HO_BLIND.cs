/*
 * Converts a 20-byte record to and from bytes: a uint mask and two 64-bit amounts, in the host
 * byte order that BitConverter uses.
 */
using System;
using System.Collections;

public class HGS_HO_BLIND
{
    public uint dwBtnFlags;
    public long n64Bet;
    public long n64Dead;

    public HGS_HO_BLIND()
    {
    }

    /// <summary>
    /// Returns the index just past the record so the next one can be read from the same buffer; too
    /// few bytes throws after earlier fields are already set.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        dwBtnFlags = BitConverter.ToUInt32(buff, index);
        index += sizeof(UInt32);
        n64Bet = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);
        n64Dead = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);

        return index;
    }

    /// <summary>
    /// Appends the three fields in read order, so output from this method reads back with
    /// ReadContents.
    /// </summary>
    public void WriteContents(ArrayList buffer)
    {
        buffer.AddRange(BitConverter.GetBytes(dwBtnFlags));
        buffer.AddRange(BitConverter.GetBytes(n64Bet));
        buffer.AddRange(BitConverter.GetBytes(n64Dead));
    }
}
