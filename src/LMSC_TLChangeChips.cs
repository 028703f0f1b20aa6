/*
 * Decodes two four-byte integers, the tournament number and then nChangeCnt, and returns index +
 * 8. No records are read after the count.
 */
using System;
using System.Collections;

public class LMSC_TLChangeChips : HS_PK_HEADER {
    public int nTournamentNo = 0;
    public int nChangeCnt = 0;

    public LMSC_TLChangeChips() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        nTournamentNo = BitConverter.ToInt32(buff, index);              index += 4;
        nChangeCnt = BitConverter.ToInt32(buff, index); index += 4;
        
        return index;
    }

    public override void WriteContent(ArrayList buffer) {
    }

}
