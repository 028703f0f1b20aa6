/*
 * Header-only packet whose constructor fixes its codes at HWord 0xFF00 and LWord 3. It has no
 * body.
 */
using System.Collections;

public class MPCS_SecretCLRPT : HS_PK_HEADER
{
    public MPCS_SecretCLRPT()
    {
        HWord = 0xFF00;
        LWord = 3;
    }

    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }


    public override void WriteContent(ArrayList buffer)
    {
    }

}
