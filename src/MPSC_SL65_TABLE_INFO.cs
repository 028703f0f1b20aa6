/*
 * Incoming table snapshot: a 64-byte fixed part, then six seat records. The fixed part runs table
 * number, index, account, four bet chips, social limit time, share reward, table point and social
 * time.
 */
using System;
using UnityEngine;
using System.Collections;

public class MPSC_SL65_TABLE_INFO : HS_PK_HEADER
{
	public uint dwTableNo;
	public int nSocialIndex;
	public long n64DBAccount;
	public long[] n64BetChip = new long[4];
	public ushort wSocialLimitTime;
	public uint dwShareReward;
	public long n64TablePoint;
	public ushort wTimeForSocial;
	public SL_SeatData[] rSeatData = new SL_SeatData[6];
	
	public MPSC_SL65_TABLE_INFO()
	{

	}
	
	public override int ReadContent(byte[] buff, int index)
	{
		// Logs a fixed message on every parse, before any field is read.
		Debug.Log("MPSC_SL65_TABLE_INFO 11111 ");
		dwTableNo = System.BitConverter.ToUInt32(buff, index);
		index += sizeof(UInt32);
		
		nSocialIndex = System.BitConverter.ToInt32(buff, index);
		index += sizeof(int);
		
		n64DBAccount = System.BitConverter.ToInt64(buff, index);
		index += sizeof(long);
		
		for (int i = 0; i < 4; i++)
		{
			n64BetChip[i] = System.BitConverter.ToInt64(buff, index);
			index += sizeof(long);
		}
		
		wSocialLimitTime = System.BitConverter.ToUInt16(buff, index);
		index += 2;
		
		dwShareReward = System.BitConverter.ToUInt32(buff, index);
		index += sizeof(UInt32);
		
		n64TablePoint = System.BitConverter.ToInt64(buff, index);
		index += sizeof(long);
		
		wTimeForSocial = System.BitConverter.ToUInt16(buff, index);
		index += 2;
		
		
		// Each SL_SeatData.ReadContents starts at the offset the previous seat returned, so the
		// final index covers all six seats.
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
