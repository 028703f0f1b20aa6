/*
 * Writes only the mail address, through WriteASCIIArray with a field size of 64. ReadContent
 * returns the index unchanged.
 */
using System.Collections;

public class LMCS_MailAddressChangeReq : HS_PK_HEADER {
    public string szMailAddress = string.Empty;

    public LMCS_MailAddressChangeReq() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        return index;
    }

    public override void WriteContent(ArrayList buffer) {
        WriteASCIIArray(buffer, szMailAddress, 64);
    }

}
