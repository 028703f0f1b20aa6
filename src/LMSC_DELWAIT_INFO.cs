/*
 * Decodes seven bytes: bGSNo, a two-byte wTableNo and a four-byte nUserNo, moving the index by 1,
 * 2 and 4 in turn. Nothing is written.
 */
using System;
using System.Collections;

public class LMSC_DELWAIT_INFO : HS_PK_HEADER {
    public byte bGSNo = 0;
    public ushort wTableNo = 0;
    public int nUserNo = 0;

    public LMSC_DELWAIT_INFO() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        bGSNo = buff[index];           index++;
        wTableNo = BitConverter.ToUInt16(buff, index);      index += 2;
        nUserNo = BitConverter.ToInt32(buff, index);        index += 4;

        return index; 
    }

    public override void WriteContent(ArrayList buffer) {
    }

}
