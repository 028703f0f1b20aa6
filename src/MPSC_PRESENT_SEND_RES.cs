/*
 * Parses a 6-byte reply in the same layout as MPCS_PresentSendReq: from-seat and to-seat as signed
 * bytes, then a 4-byte present code.
 */
using System.Collections;
using System;

public class MPSC_PRESENT_SEND_RES : HS_PK_HEADER
{
	public sbyte cFromSeat;
	public sbyte cToSeat;
	public int nPresentCode;
	

	public MPSC_PRESENT_SEND_RES()
	{
		
	}

	public override int ReadContent( byte[] buff, int index )
	{
		cFromSeat = (sbyte)buff[index];     index += 1;
		cToSeat = (sbyte)buff[index];     index += 1;
		nPresentCode = BitConverter.ToInt32(buff, index); index += 4;
		return index;
	}
	
	public override void WriteContent( ArrayList buffer )
	{
		
	}
}
