/*
 * Header-only close request with an empty body. Neither method reads or writes any bytes.
 */
using System.Collections;

public class MPCS_CONNECT_CLOSE_REQ : HS_PK_HEADER
{
    public MPCS_CONNECT_CLOSE_REQ() { }

    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}
