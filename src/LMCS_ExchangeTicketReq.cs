/*
 * Request with an eight-byte body: nTicketNo followed by nChangeCnt, each a four-byte integer in
 * host byte order. Swapping the two AddRange calls would swap the fields on the wire.
 */
using UnityEngine;
using System.Collections;

public class LMCS_ExchangeTicketReq : HS_PK_HEADER
{
    public int nTicketNo;
    public int nChangeCnt;    

    public LMCS_ExchangeTicketReq()
    {
    }

    public override int ReadContent(byte[] buff, int index)
    {
        return 0;
    }

    public override void WriteContent(ArrayList buffer)
    {
        buffer.AddRange(System.BitConverter.GetBytes(this.nTicketNo));
        buffer.AddRange(System.BitConverter.GetBytes(this.nChangeCnt));
    }
}
