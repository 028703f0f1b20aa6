/*
 * Reads three Int32 values named for the dealer, small-blind and big-blind seats from a 12-byte
 * record.
 */
using System;

public class MS_TransTableData
{
    public int nDealerSeat;
    public int nSBlindSeat;
    public int nBBlindSeat;

    public MS_TransTableData()
    {

    }

    /// <summary>
    /// Returns index + 12; the values are stored as read, so a negative or out-of-range seat passes
    /// through unchanged.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        nDealerSeat = BitConverter.ToInt32(buff, index);
        index += sizeof(Int32);
        nSBlindSeat = BitConverter.ToInt32(buff, index);
        index += sizeof(Int32);
        nBBlindSeat = BitConverter.ToInt32(buff, index);
        index += sizeof(Int32);

        return index;
    }
}
