/*
 * Delegates all body parsing to MS_AccountInfo.ReadContents and returns the end index it reports.
 * Writing emits no body.
 */
using System.Collections;

public class MPSC_CHANGE_ACCOUNT_OLD : HS_PK_HEADER
{
    public MS_AccountInfo account_info = new MS_AccountInfo();

    public MPSC_CHANGE_ACCOUNT_OLD() { }       

    public override int ReadContent(byte[] buff, int index)
    {
        return account_info.ReadContents(buff, index);
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}
