/*
 * An outgoing quest-add packet: a type byte, a count byte, then that many 2-byte quest values.
 * Nothing is read back.
 */
using System;
using System.Collections;
using System.Text;
using System.Collections.Generic;

public class MPCS_QUEST_ADD : HS_PK_HEADER
{
	/// <summary>
	/// 1 - QUEST_CLEAR
	/// </summary>
	public byte bType;
	public byte bAddCount;
	public List<ushort> array = null;
	
	public enum QUEST_ADD_TYPE
	{
		NONE = 0x00,
		QUEST_CLEARE = 1
	};
	
	public MPCS_QUEST_ADD()
	{
	}
	
	public override int ReadContent( byte[] buff, int index )
	{
		return index;
	}
	
	public override void WriteContent( ArrayList buffer )
	{
		buffer.Add (bType);
		buffer.Add (bAddCount);
		
		// The values are appended only when the list exists, is non-empty and its size equals
		// bAddCount. Otherwise only the two leading bytes go out, with bAddCount as set.
		if(array != null && bAddCount > 0 && array.Count == bAddCount)
		{
			foreach(ushort d in array)
			{
				buffer.AddRange(BitConverter.GetBytes(d));
			}
		}
	}
}
