/*
 * Parses a 5-byte show request, a seat byte then 4-byte button flags; MPCS_HO_SHOW_RES carries a
 * stage number and flags in the other direction.
 */
using System.Collections;
using System;

public class MPSC_HO_SHOW_REQ : HS_PK_HEADER
{
	public sbyte cSeat;     // 1byte                              
	public uint dwBtnFlags;     // 4byte                              
	
	public MPSC_HO_SHOW_REQ()
	{ }
	
	public override int ReadContent( byte[] buff, int index )
	{
		cSeat         = (sbyte)buff[index];     index += 1;
		dwBtnFlags    = BitConverter.ToUInt32(buff, index);     index += 4;
		
		return index;
	}
	
	public override void WriteContent( ArrayList buffer )
	{
	}
}
