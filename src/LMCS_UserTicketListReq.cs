/*
 * Sends one byte, the country code, as the entire body. Nothing is decoded on read.
 */
using System.Collections;

public class LMCS_UserTicketListReq : HS_PK_HEADER {
    public byte bCountryCode = 0;
    public LMCS_UserTicketListReq() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        return 0;
    }

    public override void WriteContent(ArrayList buffer) {
        buffer.Add(bCountryCode);  
    }
}
