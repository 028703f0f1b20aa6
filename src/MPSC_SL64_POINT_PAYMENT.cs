/*
 * Incoming payment message: a 4-byte index followed by six result boards laid back to back. Each
 * board is created fresh, and its ReadContents returns the offset where the next board begins.
 */
using UnityEngine;
using System.Collections;

public class MPSC_SL64_POINT_PAYMENT : HS_PK_HEADER
{
	public int nSocialIndex;
	public MS_SL64_SOCIAL_RESULTBOARD[] rSResultBoard = new MS_SL64_SOCIAL_RESULTBOARD[6];
	
	public MPSC_SL64_POINT_PAYMENT()
	{

	}
	
	public override int ReadContent(byte[] buff, int index)
	{
		nSocialIndex = System.BitConverter.ToInt32(buff, index);
		index += sizeof(int);
		
		for (int rel = 0; rel < 6; rel++)
		{
			rSResultBoard[rel] = new MS_SL64_SOCIAL_RESULTBOARD();
			index = rSResultBoard[rel].ReadContents(buff, index);
		}
		
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}
