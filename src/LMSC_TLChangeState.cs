/*
 * Decodes a four-byte tournament number followed by the current-state byte and returns index + 5.
 * WriteContent writes nothing.
 */
using System;
using System.Collections;

public class LMSC_TLChangeState : HS_PK_HEADER {
    public int nTournamentNo = 0;
    public byte bCurrentState = 0;

    public LMSC_TLChangeState() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        nTournamentNo = BitConverter.ToInt32(buff, index);          index += 4;
        bCurrentState = buff[index];    index++;
        
        return index;
    }

    public override void WriteContent(ArrayList buffer) {
    }

}
