/*
 * Sends the single byte bSINo as the whole body. ReadContent leaves the index unchanged.
 */
using System.Collections;

public class LMCS_TListReq : HS_PK_HEADER {
    public byte bSINo = 0;

    public LMCS_TListReq() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        return index; 
    }

    public override void WriteContent(ArrayList buffer) {
        buffer.Add(bSINo);   
    }

}
