/*
 * Parses a seat byte and an MS_SeatData record, the same layout as MPSC_SEAT_DOWN207, with no
 * logging.
 */
using System.Collections;

public class MPSC_SeatDown : HS_PK_HEADER
{
	public sbyte cSeat;
	public MS_SeatData rSeatData = new MS_SeatData();
	
	public MPSC_SeatDown()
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
