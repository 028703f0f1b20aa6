/*
 * Decodes a four-byte tournament number followed by the prize-set byte and returns index + 5.
 * WriteContent writes nothing.
 */
using System;
using System.Collections;

public class LMSC_TLChangePrizeSet : HS_PK_HEADER {
    public int nTournamentNo = 0;
    public byte bPrizeSet = 0;

    public LMSC_TLChangePrizeSet() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        nTournamentNo = BitConverter.ToInt32(buff, index);          index += 4;
        bPrizeSet = buff[index];        index++;
        
        return index;
    }

    public override void WriteContent(ArrayList buffer) {
    }

}
