/*
 * Builds a request in the buddy group whose body is two bytes. The constructor sets the message ID
 * and WriteContent appends the paging fields.
 */
using UnityEngine;
using System.Collections;

public class LMCS_BuddyRankingReq : HS_PK_HEADER
{
    public byte bPageNo;
    public byte bListCnt;
    
    public LMCS_BuddyRankingReq()
	{
        HWord = FPPacket_LSMC.HPD_BUDDY;
        LWord = FPPacket_LSMC.LMCS_BUDDYRANKING_REQ_TAG;
	}

	/// <summary>
	/// Returns 0 and does not read buff.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{	
		return 0;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
        // Page number, then list count, one byte each.
        buffer.Add(bPageNo);
        buffer.Add(bListCnt);
	}
}
