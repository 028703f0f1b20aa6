/*
 * Reads the MS_TableInfo_M block first, then the bGSNo and two-byte wTableNo placed after it, and
 * returns the index past those three bytes.
 */
using System;
using System.Collections;

public class LMSC_MIDDLE_TABLEINFO : HS_PK_HEADER {
    public byte bGSNo = 0;
    public ushort wTableNo = 0;
    public MS_TableInfo_M table_info_m = new MS_TableInfo_M();

    public LMSC_MIDDLE_TABLEINFO() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        index = table_info_m.ReadContents(buff, index);
        bGSNo = buff[index];   index++;
        wTableNo = BitConverter.ToUInt16(buff, index);      index += 2;

        return index; 
    }

    public override void WriteContent(ArrayList buffer) {
    }

}
