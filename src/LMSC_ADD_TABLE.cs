/*
 * Reads the MS_TableInfo_H block, then one trailing byte, bGSNo, and returns the index just past
 * that byte. WriteContent writes nothing.
 */
using System.Collections;

public class LMSC_ADD_TABLE : HS_PK_HEADER {
    public byte bGSNo = 0;
    public MS_TableInfo_H table_info_h = new MS_TableInfo_H();

    public LMSC_ADD_TABLE() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        index = table_info_h.ReadContents(buff, index);
        bGSNo = buff[index];   index++;

        return index; 
    }

    public override void WriteContent(ArrayList buffer) {
    }

}
