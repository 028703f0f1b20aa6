/*
 * Decodes five bytes: a four-byte tournament number, then the bust-out count byte. WriteContent
 * adds nothing.
 */
using System;
using System.Collections;

public class LMSC_TLBustOut : HS_PK_HEADER {
    public int nTournamentNo = 0;
    public byte bBustOutCnt = 0;

    public LMSC_TLBustOut() : base() { }

    public override int ReadContent(byte[] buff, int index) {
        nTournamentNo = BitConverter.ToInt32(buff, index);      index += 4;
        bBustOutCnt = buff[index];  index++;

        return index;
    }

    public override void WriteContent(ArrayList buffer) {
    }
}
