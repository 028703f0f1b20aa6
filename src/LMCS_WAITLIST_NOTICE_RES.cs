/*
 * Decodes four bytes in order: bGSNo, a two-byte wTableNo, then bNoThanks. WriteContent adds
 * nothing.
 */
using System;
using System.Collections;

public class LMCS_WAITLIST_NOTICE_RES : HS_PK_HEADER {
    public byte bGSNo = 0;
    public ushort wTableNo = 0;
    public byte bNoThanks = 0;

    public LMCS_WAITLIST_NOTICE_RES() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        bGSNo = buff[index];            index++;
        // ToUInt16 reads two bytes in the host's byte order, so the index moves by 2.
        wTableNo = BitConverter.ToUInt16(buff, index);          index += 2;
        bNoThanks = buff[index];            index++;

        return index; 
    }

    public override void WriteContent(ArrayList buffer) {
    }

}
