/*
 * Parses a fixed 16-byte body: ticket number (4), money per ticket (8) and ticket count (4), all
 * in host byte order.
 */
using UnityEngine;
using System.Collections;

public class LMSC_TicketExchangeInfoRes : HS_PK_HEADER
{
    public int nTicketNo;
    public long n64MoneyPerTicket;
    public int nTicketCnt;    

    public LMSC_TicketExchangeInfoRes()
    {
    }

    public override int ReadContent(byte[] buff, int index)
    {
        this.nTicketNo = System.BitConverter.ToInt32(buff, index); index += 4;
        this.n64MoneyPerTicket = System.BitConverter.ToInt64(buff, index); index += 8;
        this.nTicketCnt = System.BitConverter.ToInt32(buff, index); index += 4;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}
