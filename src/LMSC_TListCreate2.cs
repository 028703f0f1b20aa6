/*
 * Reads an MS_T_TourInfo2 block, then a UTF-16 name from a fixed 102-byte field. The index always
 * advances the full 102 bytes.
 */
using System.Collections;

public class LMSC_TListCreate2 : HS_PK_HEADER {
    public MS_T_TourInfo2 t_tour_info = new MS_T_TourInfo2();

    public string wszTournamentName = string.Empty;

    public LMSC_TListCreate2() : base() { }

    public override int ReadContent(byte[] buff, int index) {
        index = t_tour_info.ReadContents(buff, index);
        wszTournamentName = ReadUTF16Array(buff, index, 50 * 2 + 1);     index += 50 * 2 + 2;

        return index;
    }

    public override void WriteContent(ArrayList buffer) {
    }
}
