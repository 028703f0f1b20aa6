/*
 * Header-only packet whose constructor fixes HWord 0xFF00 and LWord 1. It has no body to read or
 * write.
 */
using System.Collections;

public class MPCS_SecretNumReq : HS_PK_HEADER
{
    public MPCS_SecretNumReq()
    {
        HWord = 0xFF00;
        LWord = 1;
    }

    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }


    public override void WriteContent(ArrayList buffer)
    {
    }

}
