/*
 * Writes the tournament number as the whole body: four bytes from BitConverter.GetBytes, in the
 * host's byte order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class LMCS_TSemiInfoReq : HS_PK_HEADER {
    public int nTournamentNo = 0;

    public LMCS_TSemiInfoReq() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        return 0;
    }

    public override void WriteContent(ArrayList buffer) {
        buffer.AddRange(BitConverter.GetBytes(nTournamentNo));
    }

}
