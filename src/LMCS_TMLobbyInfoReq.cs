/*
 * Request carrying one tournament number, sent as four bytes. The field starts at -1, so a request
 * built without setting it sends -1 (bytes FF FF FF FF).
 */
using UnityEngine;
using System.Collections;

public class LMCS_TMLobbyInfoReq : HS_PK_HEADER
{
    public int nTournamentNo = -1;

    public LMCS_TMLobbyInfoReq()
	{
        HWord = FPPacket_LSMC.HPD_MOBILE;
        LWord = FPPacket_LSMC.LMCS_TM_LOBBYINFO_REQ_TAG;

	}

	public override int ReadContent(byte[] buff, int index)
	{
		return 0;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
        buffer.AddRange(System.BitConverter.GetBytes(nTournamentNo));
	}
}
