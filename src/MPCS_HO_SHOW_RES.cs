/*
 * An 8-byte show response: the stage number, then button flags. ReadContent consumes nothing, so
 * both fields carry only what the caller set before WriteContent.
 */
using System.Collections;
using System;
using System.Text;



public class MPCS_HO_SHOW_RES : HS_PK_HEADER
{
	public uint dwStageNo;     // 4byte                              
	public uint dwBtnFlags;     // 4byte                              
	
	public MPCS_HO_SHOW_RES()
	{ }
	
	public override int ReadContent( byte[] buff, int index )
	{
		return index;
	}
	
	public override void WriteContent( ArrayList buffer )
	{
		buffer.AddRange(BitConverter.GetBytes (dwStageNo));
		buffer.AddRange(BitConverter.GetBytes (dwBtnFlags));
	}
}
