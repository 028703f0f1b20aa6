/*
 * Adds nothing and reads with MS_SeatData's layout unchanged.
 */
using UnityEngine;

public class MS_SL75_SEAT_DATA : MS_SeatData {

	public MS_SL75_SEAT_DATA() : base() {}
}
