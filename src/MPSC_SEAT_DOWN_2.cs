/*
 * Parses a seat byte and then a record; unlike MPSC_SEAT_DOWN3 and MPSC_SeatDown, the record after
 * the seat is an MS_SEAT_INFO.
 */
using System.Collections;

public class MPSC_SEAT_DOWN_2 : HS_PK_HEADER
{
	public sbyte cSeat;
	public MS_SEAT_INFO rSeatData = new MS_SEAT_INFO();
	
	public MPSC_SEAT_DOWN_2()
	{ }
	
	public override int ReadContent( byte[] buff, int index )
	{
		cSeat   = (sbyte)buff[index];
		index++;
		index   = rSeatData.ReadContents( buff, index);
		return index;
	}
	
	public override void WriteContent( ArrayList buffer )
	{
	}
}
