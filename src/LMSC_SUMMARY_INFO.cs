/*
 * Reads the MS_TableInfo_T block first, then bGSNo and a two-byte wTableNo after it, and returns
 * the index three bytes past the block.
 */
using System;
using System.Collections;

public class LMSC_SUMMARY_INFO : HS_PK_HEADER {
    public byte bGSNo = 0;
    public ushort wTableNo = 0;
    public MS_TableInfo_T table_info_t = new MS_TableInfo_T();

    public LMSC_SUMMARY_INFO() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        index = table_info_t.ReadContents(buff, index);
        bGSNo = buff[index];   index++;
        wTableNo = BitConverter.ToUInt16(buff, index);      index += 2;

        return index; 
    }

    public override void WriteContent(ArrayList buffer) {
    }

}
