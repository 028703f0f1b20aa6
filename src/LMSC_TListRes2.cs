/*
 * Decodes bSINo, a two-byte tournament count and bSendAll, then that many MS_T_TourInfo2 records
 * read in sequence. Last comes one UTF-16 name in a fixed 102-byte field.
 */
using System;
using System.Collections;

public class LMSC_TListRes2 : HS_PK_HEADER {
    public byte bSINo = 0;
    public ushort wTournamentCnt = 0;
    public byte bSendAll = 0;

    public MS_T_TourInfo2[] infos;

    public string wszTournamentName = string.Empty;

    public LMSC_TListRes2() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        bSINo = buff[index];        index++;
        wTournamentCnt = BitConverter.ToUInt16(buff, index);    index += 2;
        bSendAll = buff[index];     index++;

        // A zero count allocates nothing, so infos stays null on a new instance and the name
        // starts directly at byte 4 of the body.
        if (wTournamentCnt > 0) {
            infos = new MS_T_TourInfo2[wTournamentCnt];

            for (int a = 0; a < wTournamentCnt; ++a) {
                infos[a] = new MS_T_TourInfo2();
                index = infos[a].ReadContents(buff, index);
            }
        }

        wszTournamentName = ReadUTF16Array(buff, index, 50 * 2 + 1);     index += 50 * 2 + 2;

        return index; 
    }

    public override void WriteContent(ArrayList buffer) {
    }
}
