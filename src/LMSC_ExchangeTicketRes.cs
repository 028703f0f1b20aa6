/*
 * Parses a ticket exchange result with a fixed 21-byte body: error code byte, ticket number (4),
 * money (8), changed count (4) and remaining count (4).
 */
using System;
using UnityEngine;
using System.Collections;

public class LMSC_ExchangeTicketRes : HS_PK_HEADER
{
    /// <summary>
    /// Names error values 0 to 2; bErrorCode is stored as a raw byte and is not converted to this
    /// enum here.
    /// </summary>
    public enum Code
    {
        ER_NO = 0,
        ER_NO_TICKET,
        ER_DB_ERROR,
    }
	
    public byte bErrorCode;
    public int nTicketNo;
    public long n64Money;
    public int nChangedCnt;
    public int nRemainCnt;

    public LMSC_ExchangeTicketRes()
    {
    }

    public override int ReadContent(byte[] buff, int index)
    {
        this.bErrorCode = buff[index]; index++;
        this.nTicketNo = System.BitConverter.ToInt32(buff, index); index += sizeof(Int32);
        this.n64Money = System.BitConverter.ToInt64(buff, index); index += sizeof(Int64);
        this.nChangedCnt = System.BitConverter.ToInt32(buff, index); index += sizeof(Int32);
        this.nRemainCnt = System.BitConverter.ToInt32(buff, index); index += sizeof(Int32);

        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
    }
}
