/*
 * Decodes only an MS_GSInfo block and returns whatever index that block's ReadContents reports.
 * Nothing is written.
 */
using System.Collections;

public class LMSC_ADD_GS : HS_PK_HEADER {
    public MS_GSInfo gs_info = new MS_GSInfo();
    
    public LMSC_ADD_GS() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        return gs_info.ReadContents(buff, index);
    }

    public override void WriteContent(ArrayList buffer) {
    }

}
