/*
 * Incoming payment message: a 4-byte index and a 64-bit stamina, 12 bytes in all, then six result
 * boards. Each board is parsed by its own ReadContents from the offset the previous one returned.
 */
using UnityEngine;
using System.Collections;

public class MPSC_SL66_POINT_PAYMENT : HS_PK_HEADER
{
	public int nSocialIndex;
	public long n64BossStamina;
	public MS_SL66_SOCIAL_RESULTBOARD[] rSResultBoard = new MS_SL66_SOCIAL_RESULTBOARD[6];
	
	public MPSC_SL66_POINT_PAYMENT()
	{

	}
	
	public override int ReadContent(byte[] buff, int index)
	{
		nSocialIndex = System.BitConverter.ToInt32(buff, index);
		index += sizeof(int);
		
		n64BossStamina = System.BitConverter.ToInt64(buff, index);
		index += sizeof(long);
		
		for (int rel = 0; rel < 6; rel++)
		{
			rSResultBoard[rel] = new MS_SL66_SOCIAL_RESULTBOARD();
			index = rSResultBoard[rel].ReadContents(buff, index);
		}
		
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}
