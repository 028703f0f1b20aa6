/*
 * Incoming 61-byte message: a 4-byte boss index, an init byte, a 64-bit stamina, then six 64-bit
 * user points. The user points are stored in the preallocated six-slot array.
 */
using UnityEngine;
using System.Collections;

public class MPSC_SL66_BOSS_INFO : HS_PK_HEADER
{
	public int nBossIndex;
	public byte bInit;
	public long n64BossStamina;
	public long[] n64UserPoint = new long[6];
	
	public MPSC_SL66_BOSS_INFO()
	{

	}
	
	public override int ReadContent(byte[] buff, int index)
	{
		nBossIndex = System.BitConverter.ToInt32(buff, index);
		index += sizeof(int);
		
		bInit = buff[index];
		index++;
		
		n64BossStamina = System.BitConverter.ToInt64(buff, index);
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
