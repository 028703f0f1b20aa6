/*
 * Parses the same seat-plus-MS_SeatData layout as MPSC_SeatDown, and logs the record's wUserRank
 * after every read.
 */
using System.Collections;

public class MPSC_SEAT_DOWN3 : HS_PK_HEADER
{
	public sbyte cSeat;
	public MS_SeatData rSeatData = new MS_SeatData();
	
	public MPSC_SEAT_DOWN3()
	{ }
	
	public override int ReadContent( byte[] buff, int index )
	{
		cSeat   = (sbyte)buff[index];
		index++;
		index   = rSeatData.ReadContents( buff, index);
		Debug.Log("MPSC_SEAT_DOWN3 wUserRank " + rSeatData.wUserRank);
		return index;
	}
	
	public override void WriteContent( ArrayList buffer )
	{
	}
}
