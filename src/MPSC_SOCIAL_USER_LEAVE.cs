/*
 * Parses a single 4-byte user number; nothing is written.
 */
using System.Collections;
using System;

public class MPSC_SOCIAL_USER_LEAVE : HS_PK_HEADER
{
	public int nUserNo;
	
	public MPSC_SOCIAL_USER_LEAVE()
	{
	}
	
	public override int ReadContent( byte[] buff, int index )
	{
		nUserNo = BitConverter.ToInt32(buff, index);       index += 4;
		
		return index;
	}
	
	public override void WriteContent( ArrayList buffer )
	{
	}
}
