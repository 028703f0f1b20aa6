/*
 * Request whose body is only nTicketNo, written as four bytes in host byte order; ReadContent
 * consumes nothing and returns 0.
 */
using UnityEngine;
using System.Collections;

public class LMCS_EnableRegTourReq : HS_PK_HEADER
{
    public int nTicketNo;

    public LMCS_EnableRegTourReq()
    {
    }

    public override int ReadContent(byte[] buff, int index)
    {
        return 0;
    }

    public override void WriteContent(ArrayList buffer)
    {
        buffer.AddRange(System.BitConverter.GetBytes(this.nTicketNo));
    }
}
