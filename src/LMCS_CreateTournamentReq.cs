/*
 * Request whose body is one four-byte integer, nDelayStartMinute in host byte order; ReadContent
 * consumes nothing and returns 0.
 */
using UnityEngine;
using System.Collections;

public class LMCS_CreateTournamentReq : HS_PK_HEADER
{
    public int nDelayStartMinute;   // 지연 시작 시간(분)

    public LMCS_CreateTournamentReq()
    {
    }

    public override int ReadContent(byte[] buff, int index)
    {
        return 0;
    }

    public override void WriteContent(ArrayList buffer)
    {
        buffer.AddRange(System.BitConverter.GetBytes(this.nDelayStartMinute));
    }
}
