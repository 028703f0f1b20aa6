/*
 * Seat record for SL83. It adds nothing to the MS_SeatData it extends.
 */
using UnityEngine;

public class MS_SL83_SEAT_DATA : MS_SeatData
{
    public MS_SL83_SEAT_DATA()
	{
		
	}
}
