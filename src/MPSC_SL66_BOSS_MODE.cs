/*
 * Incoming 15-byte message: boss index (4), type (1), stamina (8) and a 2-byte unsigned jackpot
 * time, read in that order.
 */
using UnityEngine;
using System.Collections;

public class MPSC_SL66_BOSS_MODE : HS_PK_HEADER
{
	public int nBossIndex;
	public byte bBossType;
	public long n64BossStamina;
	public ushort wJackpotLimitTime;
	
	public MPSC_SL66_BOSS_MODE()
	{

	}
	
	public override int ReadContent(byte[] buff, int index)
	{
		nBossIndex = System.BitConverter.ToInt32(buff, index);
		index += sizeof(int);
		
		bBossType = buff[index];
		index++;

		n64BossStamina = System.BitConverter.ToInt64(buff, index);
		index += sizeof(long);
		
		wJackpotLimitTime = System.BitConverter.ToUInt16(buff, index);
		index += 2;
		
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}
