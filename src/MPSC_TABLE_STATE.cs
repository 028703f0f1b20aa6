/*
 * Parses one 4-byte unsigned table state and returns the index 4 bytes further on; nothing is
 * written.
 */
using System;
using System.Collections;

public class MPSC_TABLE_STATE : HS_PK_HEADER
{
	public uint dwTableState;
	
	public MPSC_TABLE_STATE() { }
	
	public override int ReadContent( byte[] buff, int index )
	{
		dwTableState = BitConverter.ToUInt32 (buff, index);
		index += 4;		
		return index;
	}
	
	public override void WriteContent( ArrayList buffer )
	{
	}
}
