using System.Collections;
using System;

public class MPSC_SEAT_INFO : HS_PK_HEADER
{
	public sbyte cSeat;
	///<summary>
	/// - 0x01 SS_LUCKY_SEAT
	/// - 0x02 SS_DEAL_SEAT
	/// - 0x04 SS_LAST_BET_SEAT
	/// - 0x08 SS_SHOW_CARDS
	/// - 0x10 SS_GIVE_UP_MOST_RANKED.
	///</summary>
	public uint dwSeatState;
	
	public MPSC_SEAT_INFO()
	{ }
	
	/// <summary>
	/// Fixed 5-byte payload: seat byte, then the 4-byte seat state flags.
	/// </summary>
	public override int ReadContent( byte[] buff, int index )
	{
		cSeat      = (sbyte) buff[index];
		index++;
		dwSeatState   = BitConverter.ToUInt32 (buff, index);		index += 4;
		
		return index;
	}
	
	public override void WriteContent( ArrayList buffer )
	{
	}
}
