/*
 * Incoming table snapshot: a 72-byte fixed part, then six seat records. After the four bet chips
 * come a 2-byte jackpot time and a 64-bit stamina, then share reward, table point and social time.
 */
using System;
using UnityEngine;
using System.Collections;

public class MPSC_SL66_TABLE_INFO : HS_PK_HEADER
{
	public uint dwTableNo;
	public int nBossIndex;
	public long  n64DBAccount;
	public long[] n64BetChip = new long[4];
	public ushort wJackpotLimitTime;
	public long  n64BossStamina;
	public uint  dwShareReward;
	public long n64TablePoint;
	public ushort wTimeForSocial;
	public SL_SeatData[] rSeatData = new SL_SeatData[6];
	
	public MPSC_SL66_TABLE_INFO()
	{

	}
	
	public override int ReadContent(byte[] buff, int index)
	{
		// Every fixed read assumes enough bytes remain. BitConverter throws when fewer bytes are
		// left than the value needs.
		dwTableNo = System.BitConverter.ToUInt32(buff, index);
		index += sizeof(UInt32);
		
		nBossIndex = System.BitConverter.ToInt32(buff, index);
		index += sizeof(int);
		
		n64DBAccount = System.BitConverter.ToInt64(buff, index);
		index += sizeof(long);
		
		for (int i = 0; i < 4; i++)
		{
			n64BetChip[i] = System.BitConverter.ToInt64(buff, index);
			index += sizeof(long);
		}
		
		wJackpotLimitTime = System.BitConverter.ToUInt16(buff, index);
		index += 2;
		
		n64BossStamina = System.BitConverter.ToInt64(buff, index);
		index += sizeof(long);
		
		dwShareReward = System.BitConverter.ToUInt32(buff, index);
		index += sizeof(UInt32);
		
		n64TablePoint = System.BitConverter.ToInt64(buff, index);
		index += sizeof(long);
		
		wTimeForSocial = System.BitConverter.ToUInt16(buff, index);
		index += 2;

		// Each SL_SeatData.ReadContents returns the offset where the next seat starts, so the
		// returned index reflects all six seats.
		for (int rel = 0; rel < 6; rel++)
		{
			rSeatData[rel] = new SL_SeatData();
			index = rSeatData[rel].ReadContents(buff, index);
		}
		
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}
