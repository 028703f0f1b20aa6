/*
 * Carries one 4-byte stage number, read and written in the byte order BitConverter uses on the
 * running platform.
 */
using System;
using System.Collections;
using System.Text;

public class MPCS_STAGE_END_RES : HS_PK_HEADER
{
	public uint dwStageNo;	
	
	public MPCS_STAGE_END_RES() { }
	
	public override int ReadContent( byte[] buff, int index )
	{
		dwStageNo = BitConverter.ToUInt32(buff, index);     index += 4;

		return index;
	}
	
	public override void WriteContent( ArrayList buffer )
	{
		buffer.AddRange(BitConverter.GetBytes (dwStageNo));
	}
}
