using UnityEngine;
using System.Collections;

public class LMCS_TicketExchangeInfoReq : HS_PK_HEADER
{
    public int nTicketNo;

    public LMCS_TicketExchangeInfoReq()
    {
    }

    public override int ReadContent(byte[] buff, int index)
    {
        return 0;
    }

    public override void WriteContent(ArrayList buffer)
    {
        // Add puts the whole 4-byte array into the list as one element, where the other requests
        // use AddRange to add each byte.
        buffer.Add(System.BitConverter.GetBytes(this.nTicketNo));
    }
}
