/*
 * Parses a 39-byte seat-down notice: the seat, a 4-byte seat state and two 8-byte money amounts.
 * Then come a level byte with its 8-byte points and a G-level byte with its own 8-byte points.
 */
using System.Collections;
using System;

public class MPSC_SEATDOWN_CASINO : HS_PK_HEADER
{
	public sbyte cSeat;
	public uint dwSeatState;
	public long n64DBAccount;
	public long n64InplayMoney;

	public byte bLevel;
	public long n64LevelPoint;		// TM의 현재 경점
	public byte bGLevel;
	public long n64GLevelPoint;		// TM의 현재 경점
	
	public MPSC_SEATDOWN_CASINO()
	{ }
	
	public override int ReadContent( byte[] buff, int index )
	{
		cSeat      = (sbyte) buff[index];
		index++;
		dwSeatState   = BitConverter.ToUInt32 (buff, index);   index += 4;
		n64DBAccount        = BitConverter.ToInt64 (buff, index);     index += 8;
		n64InplayMoney      = BitConverter.ToInt64 (buff, index);     index += 8;
		
		// Each level byte is followed directly by its 8-byte points, so n64LevelPoint starts at
		// offset 22 and n64GLevelPoint at 31.
		bLevel        = buff[index];	index += 1;
		n64LevelPoint = BitConverter.ToInt64 (buff, index);	index += 8;
		
		bGLevel       = buff[index];	index += 1;		
		n64GLevelPoint = BitConverter.ToInt64 (buff, index);	index += 8;	

		return index;
	}
	
	public override void WriteContent( ArrayList buffer )
	{
	}
}
