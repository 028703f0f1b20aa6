/*
 * Packet with no fields: it reads no body bytes and writes none.
 */
using UnityEngine;
using System.Collections;

public class LMSC_MAILADDRESS_AUTH : HS_PK_HEADER
{
    public LMSC_MAILADDRESS_AUTH ()
	{
	}
	public override int ReadContent(byte[] buff, int index)
	{
		return 0;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}
