/*
 * Reads an MS_T_EntrantInfo block, then a four-byte tournament number and the registration-type
 * byte, and returns the index past them.
 */
using System;
using System.Collections;

public class LMSC_TLEntrantAdd : HS_PK_HEADER {
    public int nTournamentNo = 0;
    public byte bRegistrationType = 0;

    public MS_T_EntrantInfo t_entrant_info = new MS_T_EntrantInfo();

    public LMSC_TLEntrantAdd() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        index = t_entrant_info.ReadContents(buff, index);
        nTournamentNo = BitConverter.ToInt32(buff, index);  index += 4;
        bRegistrationType = buff[index];    index++;
        
        return index;
    }

    public override void WriteContent(ArrayList buffer) {
    }

}
