/*
 * Writes five bytes: the four-byte tournament number from BitConverter in host byte order, then
 * bView. ReadContent returns the index unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class LMSC_TLViewChangeReq : HS_PK_HEADER {
    public int nTournamentNo = 0;
    public byte bView = 0;
    public LMSC_TLViewChangeReq() : base() { }

    public override int ReadContent(byte[] buff, int index) {
        return index;
    }

    public override void WriteContent(ArrayList buffer) {
        buffer.AddRange(BitConverter.GetBytes(nTournamentNo));
        buffer.Add(bView);
    }
}
