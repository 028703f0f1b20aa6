/*
 * An outgoing present request of 6 bytes: from-seat and to-seat as one byte each, then a 4-byte
 * present code. ReadContent reads nothing.
 */
using System.Collections;
using System;
using System.Text;

public class MPCS_PresentSendReq : HS_PK_HEADER
{
	public sbyte cFromSeat;
	public sbyte cToSeat;
	public int nPresentCode;
	
	public MPCS_PresentSendReq()
	{
	}
	
	public override int ReadContent( byte[] buff, int index )
	{
		return index;
	}
	
	public override void WriteContent( ArrayList buffer )
	{
		buffer.Add ((byte)cFromSeat);
		buffer.Add ((byte)cToSeat);
		buffer.AddRange (BitConverter.GetBytes (nPresentCode));

	}
}
