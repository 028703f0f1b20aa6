/*
 * Seat record for SL82. It adds nothing to the MS_SeatData it extends.
 */
using UnityEngine;

public class MS_SL82_SEAT_DATA : MS_SeatData
{
	public MS_SL82_SEAT_DATA()
	{
		
	}
}
