/*
 * Reads the MS_T_TourInfo2 block, then the bRemainMin byte, then the name from a fixed 102-byte
 * UTF-16 field. After the block the index advances by 103 bytes in all.
 */
using System.Collections;
using UnityEngine;

public class LMSC_Tournament_Notice2 : HS_PK_HEADER {
    public byte bRemainMin = 0;

    public MS_T_TourInfo2 tour_info = new MS_T_TourInfo2();

    public string wszTournamentName = string.Empty;

    public LMSC_Tournament_Notice2() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        Debug.Log("Robin Packet Test Tournament Notice Packet Receive~~~~~~~~~~~~~~~~~~~~~~~");
        index = tour_info.ReadContents(buff, index);
        bRemainMin = buff[index];
        index++;
        wszTournamentName = ReadUTF16Array(buff, index, 50 * 2 + 1);     index += 50 * 2 + 2;

        return index;
    }

    public override void WriteContent(ArrayList buffer) {
    }

}
