/*
 * Client reply carrying one 4-byte table action ID in machine byte order. ReadContent leaves the
 * index where it was, so incoming bytes are ignored.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;

//패킷을 응답한다.
public class MPCS_TIMEOUT_INFO : HS_PK_HEADER
{
    public uint dwTableActionID;

    public MPCS_TIMEOUT_INFO() { }

    public override int ReadContent(byte[] buff, int index)
    {
        return index;
    }

    public override void WriteContent(ArrayList buffer)
    {
        buffer.AddRange(BitConverter.GetBytes(dwTableActionID));
    }
}
