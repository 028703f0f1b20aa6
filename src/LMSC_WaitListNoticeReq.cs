/*
 * Writes only the MS_WaitInfo block, through its WriteContents. ReadContent returns the index
 * unchanged.
 */
using System.Collections;

public class LMSC_WaitListNoticeReq : HS_PK_HEADER {

    public MS_WaitInfo wait_info = new MS_WaitInfo();

    public LMSC_WaitListNoticeReq() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        return index;
    }

    public override void WriteContent(ArrayList buffer) {
        wait_info.WriteContents(buffer); 
    }

}
