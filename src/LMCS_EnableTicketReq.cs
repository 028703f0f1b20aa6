/*
 * Request whose body is only nTournamentNo as four bytes. The constructor sets the header words
 * from literal values rather than named constants.
 */
using UnityEngine;
using System.Collections;

public class LMCS_EnableTicketReq : HS_PK_HEADER
{
    public int nTournamentNo;

    public LMCS_EnableTicketReq()
    {
        HWord = 0x5006;
        LWord = 0x7064;
    }

    public override int ReadContent(byte[] buff, int index)
    {
        return 0;
    }

    public override void WriteContent(ArrayList buffer)
    {
        buffer.AddRange(System.BitConverter.GetBytes(this.nTournamentNo));
    }
}
