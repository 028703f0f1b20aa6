/*
 * Carries one check-option setting for a seat as three single bytes. ReadContent and WriteContent
 * use the same order: type, check flag, then seat.
 */
using System.Collections;


public class MPBT_HO_CHECKOPTION_INFO : HS_PK_HEADER
{
	public byte bType;	///< 타입 OPTION_TYPE_SIDE_POT(0) ~ OPTION_TYPE_AUTO_MUCK(2) - GameConstants.h
	public byte bCheck;
	public sbyte cSeat;
	
	public MPBT_HO_CHECKOPTION_INFO()
	{ }
	
	public override int ReadContent( byte[] buff, int index )
	{
		bType       = buff[index];
		index++;
		bCheck      = buff[index];
		index++;
		// cSeat is signed, so a wire byte of 0xFF reads back as -1, and the (byte) cast on write
		// turns -1 back into 0xFF.
		cSeat       = (sbyte)buff[index];
		index++;
		
		return index;
	}
	
	public override void WriteContent( ArrayList buffer )
	{
		buffer.Add (bType);
		buffer.Add (bCheck);
		buffer.Add ((byte)cSeat);
	}
}
