/*
 * Seat record for SL84 that appends a point value and a gauge byte to the MS_SeatData fields.
 */
using UnityEngine;

public class SL84_SEAT_DATA : MS_SeatData
{
	public long n64UserPoint;
    public byte bUserGauge;

    public SL84_SEAT_DATA()
	{
		
	}

    /// <summary>
    /// This method is declared new, so it hides the base method. A call through an MS_SeatData
    /// reference runs the base version and skips these extra 9 bytes.
    /// </summary>
    public new int ReadContents(byte[] buff, int index)
    {
        index = base.ReadContents(buff, index);

        n64UserPoint = System.BitConverter.ToInt64(buff, index);
        index += 8;

        bUserGauge = buff[index];
        index++;

        return index;
    }
}
