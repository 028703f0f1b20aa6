/*
 * Sit-down request body: a type byte (eSR_DEL is 0, eSR_ADD is 1), an auto-sit-down type byte,
 * then the seat as one byte.
 */
using System;
using System.Collections;

public class MPCS_SitDownReq : HS_PK_HEADER
{
	public enum Type
	{
		eSR_DEL,
		eSR_ADD
	}

	public byte bType = 0;

	public byte bAutoSitdownType = 0;

	public sbyte cSeat = 0;

	public MPCS_SitDownReq()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		return 0;
	}

	public override void WriteContent(ArrayList buffer)
	{
		buffer.Add(this.bType);
		buffer.Add(this.bAutoSitdownType);
		// The signed seat is cast to byte, so -1 is sent as 0xFF.
		buffer.Add((byte)this.cSeat);
	}
}
