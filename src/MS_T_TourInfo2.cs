/*
 * Extends the tournament entry by one tournament type byte, read after the base fields, for 28
 * bytes in all.
 */
using UnityEngine;

public class MS_T_TourInfo2 : MS_T_TourInfo
{
    public byte				bTournamentType;

    public override int ReadContents(byte[] buff, int index)
    {
        index = base.ReadContents(buff, index);
        bTournamentType = buff[index];
        index++;

        return index;
    }
}
