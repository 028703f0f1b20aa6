/*
 * Two seat records for SL85. One extends SL_SeatData and the other extends MS_SeatData, and
 * neither adds members.
 */
using UnityEngine;

public class MS_SL85_SEAT_DATA : SL_SeatData
{
	public MS_SL85_SEAT_DATA()
	{
		
	}
}

public class MS_SL85_SeatData_98 : MS_SeatData
{
	public MS_SL85_SeatData_98()
	{

	}
}
