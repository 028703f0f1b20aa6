/*
 * Reads the MS_T_SemiInfo block, then a four-byte tournament number, then the description from a
 * fixed 102-byte UTF-16 field. It returns the index past that field.
 */
using System;
using System.Collections;

public class LMSC_TSemiInfoRes : HS_PK_HEADER {
    public int nTournamentNo = 0;

    public MS_T_SemiInfo t_semi_info = new MS_T_SemiInfo();

    public string wszDescription = string.Empty;

    public LMSC_TSemiInfoRes() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        index = t_semi_info.ReadContent(buff, index);
        nTournamentNo = BitConverter.ToInt32(buff, index);      index += 4;
        wszDescription = ReadUTF16Array(buff, index, 50 * 2 + 1);     index += 50 * 2 + 2;

        return index; 
    }

    public override void WriteContent(ArrayList buffer) {
    }

}
