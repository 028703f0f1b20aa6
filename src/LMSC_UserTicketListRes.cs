/*
 * Parses a two-byte body, a count byte then a send-all flag byte, and returns the index just past
 * them.
 */
using UnityEngine;
using System.Collections;

public class LMSC_UserTicketListRes : HS_PK_HEADER
{
    public byte bTicketInfoCnt;
    public byte bSendAll;

    public LMSC_UserTicketListRes()
    {
    }

    public override int ReadContent(byte[] buff, int index)
    {
        this.bTicketInfoCnt = buff[index];
        index++;
        this.bSendAll = buff[index];
        index++;
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}
