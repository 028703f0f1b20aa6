/*
 * Seat record for SL80. It adds nothing to the MS_SeatData it extends.
 */
using UnityEngine;

public class MS_SL80_SEAT_DATA : MS_SeatData
{
	public MS_SL80_SEAT_DATA()
	{
		
	}
}
