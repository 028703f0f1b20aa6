/*
 * Adds a 64-bit user point, read after the base seat fields; ReadContents returns the offset just
 * past it.
 */
using UnityEngine;
using System;

public class MS_SL70_SEAT_DATA : MS_SeatData {

	public Int64	n64UserPoint = 0;

	public MS_SL70_SEAT_DATA() : base() {}
	
	public override int ReadContents( byte[] buff, int index )
	{
		index = base.ReadContents(buff, index);
		
		n64UserPoint = BitConverter.ToInt64(buff, index);
		index += sizeof(Int64);

		return index;
	}
}
