/*
 * Parses one 2-byte unsigned quest index; WriteContent sends nothing.
 */
using System;
using System.Collections;


public class MPSC_QUEST_COMPLETE : HS_PK_HEADER
{
	public ushort wQuestInx;
	
	public MPSC_QUEST_COMPLETE()
	{ }
	
	public override int ReadContent( byte[] buff, int index )
	{
		wQuestInx     = BitConverter.ToUInt16(buff, index);     index += 2;
		return index;
	}
	
	public override void WriteContent( ArrayList buffer )
	{
	}
}
