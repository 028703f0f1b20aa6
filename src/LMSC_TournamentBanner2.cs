/*
 * Reads an MS_T_TourInfo2 block, then the tournament name from a fixed 102-byte UTF-16 field. The
 * index always advances those 102 bytes.
 */
using System.Collections;

public class LMSC_TournamentBanner2 : HS_PK_HEADER {
    public MS_T_TourInfo2 tour_info = new MS_T_TourInfo2();

    public string wszTournamentName = string.Empty;

    public LMSC_TournamentBanner2() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        index = tour_info.ReadContents(buff, index);
        wszTournamentName = ReadUTF16Array(buff, index, 50 * 2 + 1);     index += 50 * 2 + 2;

        return index;
    }

    public override void WriteContent(ArrayList buffer) {
    }

}
