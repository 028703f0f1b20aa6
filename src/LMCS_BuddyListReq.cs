/*
 * Request with an empty body; the constructor stamps the buddy header words, so only the header
 * identifies the request.
 */
using UnityEngine;
using System.Collections;

public class LMCS_BuddyListReq : HS_PK_HEADER
{
    public LMCS_BuddyListReq()
	{
        HWord = FPPacket_LSMC.HPD_BUDDY;
        LWord = FPPacket_LSMC.LMCS_BUDDYLIST_REQ_TAG;
	}

	public override int ReadContent(byte[] buff, int index)
	{	
		return 0;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}
