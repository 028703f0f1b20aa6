/*
 * Parses a 17-byte notice for one seat: the seat byte, then an 8-byte chip amount and an 8-byte
 * account amount, both signed. WriteContent sends nothing.
 */
using System.Collections;
using System;

public class MPSC_HO_RETURNCHIP_INFO : HS_PK_HEADER
{
	public sbyte cSeat;     // 1byte                              
	public long n64Chips;      // 8byte                              
	public long n64Account;    // 8byte                              
	
	public MPSC_HO_RETURNCHIP_INFO()
	{}
	
	public override int ReadContent( byte[] buff, int index )
	{
		cSeat      = (sbyte)buff[index];     index += 1;
		n64Chips        = BitConverter.ToInt64(buff, index);     index += 8;
		n64Account      = BitConverter.ToInt64(buff, index);     index += 8;
		return index;
	}
	
	public override void WriteContent( ArrayList buffer )
	{
	}
}
