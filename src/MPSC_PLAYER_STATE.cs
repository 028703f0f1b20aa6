/*
 * Parses a 5-byte player event: a 4-byte user number and one event byte.
 */
using System.Collections;
using System;




public class MPSC_PLAYER_STATE : HS_PK_HEADER
{
	/// <summary>
	/// Members take implicit values 0, 1 and 2; bEventType holds the raw byte, not this enum.
	/// </summary>
	public enum EVENT_TYPE
	{
		eBankrupt,
		eJackpot,
		eBigwin0,
	}
	
	public int nUserNo;
	public byte bEventType;
	
	public MPSC_PLAYER_STATE ()
	{
	}
	
	public override int ReadContent( byte[] buff, int index )
	{
		nUserNo      = BitConverter.ToInt32(buff, index);     index += 4;
		bEventType   = buff[index];		index += 1;
		
		return index;
	}	
	
	public override void WriteContent( ArrayList buffer )
	{
	}
}
