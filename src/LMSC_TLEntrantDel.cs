/*
 * Parses an incoming entrant-removal message; ReadContent decodes the fields in order and returns
 * the index just past the nine bytes read, while WriteContent adds nothing.
 */
using System;
using System.Collections;

public class LMSC_TLEntrantDel : HS_PK_HEADER {
    public int nTournamentNo = 0;
    public byte bRegistrationType = 0;
    public int nUserNo = 0;

    public LMSC_TLEntrantDel() : base() { }

    public override int ReadContent(byte[] buff, int index) {
        nTournamentNo = BitConverter.ToInt32(buff, index);  index += 4;
        bRegistrationType = buff[index];    index++;
        nUserNo = BitConverter.ToInt32(buff, index);        index += 4;

        return index;
    }

    public override void WriteContent(ArrayList buffer) {
    }
}
