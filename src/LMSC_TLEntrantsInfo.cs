/*
 * Decodes the tournament number, a two-byte entrant count and bSendAll, then that many
 * MS_T_EntrantInfo records back to back. Each record starts at the index the previous one
 * returned.
 */
using System;
using System.Collections;

public class LMSC_TLEntrantsInfo : HS_PK_HEADER {
    public int nTournamentNo = 0;
    public ushort wTotalEntrantCnt = 0;
    public byte bSendAll = 0;

    public MS_T_EntrantInfo[] infos = null;

    public LMSC_TLEntrantsInfo() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        nTournamentNo = BitConverter.ToInt32(buff, index);  index += 4;
        wTotalEntrantCnt = BitConverter.ToUInt16(buff, index);  index += 2;
        bSendAll = buff[index];     index++;

        // With a count of 0 infos is not allocated and stays null on a new instance. The count can
        // reach 65535 records.
        if (wTotalEntrantCnt > 0) {
            infos = new MS_T_EntrantInfo[wTotalEntrantCnt];

            for (int a = 0; a < wTotalEntrantCnt; ++a) {
                infos[a] = new MS_T_EntrantInfo();
                index = infos[a].ReadContents(buff, index);
            }
        }

        return index; 
    }

    public override void WriteContent(ArrayList buffer) {
    }

}
