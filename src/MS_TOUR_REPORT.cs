/*
 * Reads an 8-byte record of two 32-bit integers, a tournament number and a player count, and
 * returns the next offset.
 */
using System;

public class MS_TOUR_REPORT
{
    public int              nTournamentNo;
    public int              nPlyaerCount;

    // packet READ
    public int ReadContents(byte[] buff, int index)
    {
        nTournamentNo = System.BitConverter.ToInt32(buff, index); index += 4;
        nPlyaerCount = System.BitConverter.ToInt32(buff, index); index += 4;
        return index;
    }
}
