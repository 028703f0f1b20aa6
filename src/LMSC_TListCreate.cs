/*
 * Reads an MS_T_TourInfo block, then a UTF-16 name from a fixed 102-byte field. The index moves
 * the full 102 bytes whatever the length of the text.
 */
using System.Collections;

public class LMSC_TListCreate : HS_PK_HEADER {
    public MS_T_TourInfo t_tour_info = new MS_T_TourInfo();

    public string wszTournamentName = string.Empty;

    public LMSC_TListCreate() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        index = t_tour_info.ReadContents(buff, index);
        wszTournamentName = ReadUTF16Array(buff, index, 50 * 2 + 1);     index += 50 * 2 + 2;

        return index; 
    }

    public override void WriteContent(ArrayList buffer) {
    }

}
