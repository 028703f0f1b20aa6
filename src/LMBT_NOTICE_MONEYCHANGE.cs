/*
 * Packet type with no body fields: neither its read nor its write handles any payload bytes.
 */
using UnityEngine;
using System.Collections;

public class LMBT_NOTICE_MONEYCHANGE : HS_PK_HEADER
{
    public LMBT_NOTICE_MONEYCHANGE()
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
