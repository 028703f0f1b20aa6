/*
 * Incoming 6-byte message: a 4-byte index then a 2-byte unsigned time. The returned index is the
 * start plus 6.
 */
using UnityEngine;
using System.Collections;

public class MPSC_SL65_POINT_TIME : HS_PK_HEADER
{
	public int nSocialIndex;
	public ushort dwTime;
	
	public MPSC_SL65_POINT_TIME()
	{

	}
	
	public override int ReadContent(byte[] buff, int index)
	{
		nSocialIndex = System.BitConverter.ToInt32(buff, index);
		index += sizeof(int);
		
		dwTime = System.BitConverter.ToUInt16(buff, index);
		index += 2;
		
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}
