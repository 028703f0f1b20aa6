using UnityEngine;
using System.Collections;

public class LMCS_BuddyListReq : HS_PK_HEADER
{
    public LMCS_BuddyListReq()
	{
        // Sets the message ID; the request has no body.
        HWord = 0x5009;
        LWord = 0xA001;
	}

	public override int ReadContent(byte[] buff, int index)
	{	
		return 0;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}
