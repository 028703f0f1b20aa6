/*
 * Reads the MS_T_ChipInfo block first, then the four-byte tournament number after it, and returns
 * the index past that number.
 */
using System;
using System.Collections;

public class LMSC_TLRenewChipInfo : HS_PK_HEADER {
    public int nTournamentNo = 0;

    public MS_T_ChipInfo chip_info = new MS_T_ChipInfo();

    public LMSC_TLRenewChipInfo() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        index = chip_info.ReadContents(buff, index);
        nTournamentNo = BitConverter.ToInt32(buff, index);            index += 4;
        
        return index;
    }

    public override void WriteContent(ArrayList buffer) {
    }

}
