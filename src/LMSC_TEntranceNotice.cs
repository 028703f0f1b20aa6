/*
 * Reads an MS_T_GSInfo block, then a four-byte tournament number and one entrance-type byte, and
 * returns the index past them.
 */
using System;
using System.Collections;

public class LMSC_TEntranceNotice : HS_PK_HEADER {
    /// <summary>
    /// Names the values 0 to 2. bEntranceType is kept as a raw byte and is not converted to this
    /// enum here.
    /// </summary>
    public enum Type {
        ePrevEnter = 0,
        eTournamentStart = 1,
        eTournamentReEntry = 2
    }

    public int nTournamentNo = 0;
    public byte bEntranceType = 0;

    public MS_T_GSInfo gs_info = new MS_T_GSInfo();

    public LMSC_TEntranceNotice() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        index = gs_info.ReadContents(buff, index);
        nTournamentNo = BitConverter.ToInt32(buff, index);          index += 4;
        bEntranceType = buff[index];    index++;
        
        return index;
    }

    public override void WriteContent(ArrayList buffer) {
    }

}
