/*
 * Parses a two-byte body, one unsigned 16-bit quest index, and returns the index just past it.
 */
using UnityEngine;
using System.Collections;

public class LMSC_M_QUEST_COMPLETE : HS_PK_HEADER
{
    public ushort wQuestInx;
    

    public LMSC_M_QUEST_COMPLETE()
	{
		
	}

	public override int ReadContent(byte[] buff, int index)
	{
        this.wQuestInx = System.BitConverter.ToUInt16(buff, index); index += 2;
        
        return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}
