/*
 * Incoming 60-byte message: a 4-byte index, a 64-bit table point, then six 64-bit user points. The
 * user points go into the six-slot array the field initialiser allocated, overwriting it on each
 * parse.
 */
using UnityEngine;
using System.Collections;

public class MPSC_SL64_SOCIAL_INFO : HS_PK_HEADER
{
	public int nSocialIndex;
	public long n64TablePoint;
	public long[] n64UserPoint = new long[6];
	
	public MPSC_SL64_SOCIAL_INFO()
	{

	}
	
	public override int ReadContent(byte[] buff, int index)
	{
		nSocialIndex = System.BitConverter.ToInt32(buff, index);
		index += sizeof(int);
		
		n64TablePoint = System.BitConverter.ToInt64(buff, index);
		index += sizeof(long);
		
		for (int rel = 0; rel < 6; rel++)
		{
			n64UserPoint[rel] = System.BitConverter.ToInt64(buff, index);
			index += sizeof(long);
		}
		
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}
