/*
 * Reads the MS_T_GSInfo block first, then the four-byte tournament number after it, and returns
 * the index past that number.
 */
using System;
using System.Collections;

public class LMSC_TLGameServerInfo : HS_PK_HEADER {
    public int nTournamentNo = 0;

    public MS_T_GSInfo t_gs_info = new MS_T_GSInfo();
    
    public LMSC_TLGameServerInfo() : base() { }

    public override int ReadContent(byte[] buff, int index) {
        index = t_gs_info.ReadContents(buff, index);
        nTournamentNo = BitConverter.ToInt32(buff, index);  index += 4;

        return index;
    }

    public override void WriteContent(ArrayList buffer) {
    }

}
