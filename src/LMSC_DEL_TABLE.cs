/*
 * Decodes a server-number byte and a two-byte table number in host byte order, then returns index
 * + 3.
 */
using System;
using System.Collections;

public class LMSC_DEL_TABLE : HS_PK_HEADER {
    public byte bGSNo = 0;
    public ushort wTableNo = 0;

    public LMSC_DEL_TABLE() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        bGSNo = buff[index];           index++;
        wTableNo = BitConverter.ToUInt16(buff, index);      index += 2;

        return index; 
    }

    public override void WriteContent(ArrayList buffer) {
    }

}
