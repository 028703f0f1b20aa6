/*
 * Writes the old password and then the new one, each through WriteASCIIArray with a field size of
 * 16. ReadContent returns the index unchanged.
 */
using System.Collections;

public class LMCS_PasswordChangeReq : HS_PK_HEADER {
    public string szOldPassword = string.Empty;
    public string szNewPassword = string.Empty;

    public LMCS_PasswordChangeReq() : base() {}

    public override int ReadContent(byte[] buff, int index) {
        return index;
    }

    public override void WriteContent(ArrayList buffer) {
        WriteASCIIArray(buffer, szOldPassword, 16);
        WriteASCIIArray(buffer, szNewPassword, 16);
    }

}
