/*
 * Incoming table snapshot: a 65-byte fixed part followed by six seat records. Fields are read
 * strictly in wire order, each advancing the index by its size, so inserting or reordering a read
 * shifts every field after it.
 */
using System;
using UnityEngine;
using System.Collections;

public class MPSC_SL64_TABLE_INFO : HS_PK_HEADER
{
	public uint dwTableNo;
	public int nSocialIndex;
	public long n64DBAccount;
	public long[] n64BetChip = new long[4];
	public ushort wSocialLimitTime;
	public uint dwShareReward;
	public long n64TablePoint;
	public ushort wTimeForSocial;
	public byte bFreespinMaxGauge;
	public SL_SeatData[] rSeatData = new SL_SeatData[6];
	
	public MPSC_SL64_TABLE_INFO()
	{

	}
	
	public override int ReadContent(byte[] buff, int index)
	{
		dwTableNo = System.BitConverter.ToUInt32(buff, index);
		index += sizeof(UInt32);
		
		nSocialIndex = System.BitConverter.ToInt32(buff, index);
		index += sizeof(int);
		
		n64DBAccount = System.BitConverter.ToInt64(buff, index);
		index += sizeof(long);
		
		// Four 64-bit chip values take 32 bytes.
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

        // This byte is the last of the 65-byte fixed part, and the seat records begin right after
        // it.
        bFreespinMaxGauge = buff[index++];
		
		// Each seat is a new SL_SeatData whose ReadContents returns the offset of the next one.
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
