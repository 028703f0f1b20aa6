/*
 * Writes two bytes, bReqCount and then bAdd, in that order. ReadContent consumes nothing.
 */
using System.Collections;

public class LMCS_WaitListReq : HS_PK_HEADER {
    public byte bReqCount = 0;
    public byte bAdd = 0;

    public LMCS_WaitListReq() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        return index; 
    }

    public override void WriteContent(ArrayList buffer) {
        buffer.Add(bReqCount);  
        buffer.Add(bAdd);  
    }

}
