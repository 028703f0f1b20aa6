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
        // AddRange puts each byte of the 4-byte array into the list, as the other requests
        // do.
        buffer.AddRange(System.BitConverter.GetBytes(this.nTicketNo));
    }
}
