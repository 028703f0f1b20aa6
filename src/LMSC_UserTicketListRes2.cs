/*
 * Reads two bytes, the count then the send-all flag; the returned index is two past the start.
 */
using UnityEngine;
using System.Collections;

public class LMSC_UserTicketListRes2 : HS_PK_HEADER
{
    public byte bTicketInfoCnt;
    public byte bSendAll;

    public LMSC_UserTicketListRes2()
    {
        
    }

    public override int ReadContent(byte[] buff, int index)
    {
        this.bTicketInfoCnt = buff[index]; index++;
        this.bSendAll = buff[index]; index++;

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {

    }
}
