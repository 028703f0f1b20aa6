/*
 * Builds a mobile-group request whose whole body is one service number byte. The constructor fixes
 * the message ID, and ReadContent returns 0.
 */
using UnityEngine;
using System.Collections;

public class LMCS_MTableListReq : HS_PK_HEADER
{
    public byte bSINo;
    
    public LMCS_MTableListReq()
	{
        HWord = FPPacket_LSMC.HPD_MOBILE;
        LWord = FPPacket_LSMC.LMCS_M_TABLELIST_REQ_TAG;
	}
    public override int ReadContent(byte[] buff, int index)
	{	
		return 0;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
        // The body is the single service number byte.
        buffer.Add(bSINo);
	}
}
