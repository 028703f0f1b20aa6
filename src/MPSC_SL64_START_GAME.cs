/*
 * Incoming 23-byte game-start message, read in fixed order: seat, remaining money, bet, pay line,
 * free-spin count, four gauge bytes and action ID.
 */
using System;
using UnityEngine;
using System.Collections;

public class MPSC_SL64_START_GAME : HS_PK_HEADER
{
	public sbyte cSeat;
	public long n64RemainMoney;
	public uint dwBetMoney;
	public byte bPayLine;
	public byte bFreeSpinCnt;
    public byte[] bFreeSpin_Gauge = new byte[4];
	public uint dwTableActionID;
	
	public MPSC_SL64_START_GAME()
	{

	}
	
	public override int ReadContent(byte[] buff, int index)
	{
		// The byte is reinterpreted as signed, so 0xFF yields seat -1.
		cSeat = (sbyte)buff[index];
		index++;
		
		n64RemainMoney = System.BitConverter.ToInt64(buff, index);
		index += 8;
		
		dwBetMoney = System.BitConverter.ToUInt32(buff, index);
		// sizeof(int) is 4, the same size as the unsigned bet just read.
		index += sizeof(int);
		
		bPayLine = buff[index];
		index++;
		
		bFreeSpinCnt = buff[index];
		index++;

        for (int i = 0; i < 4; i++)
        {
		    bFreeSpin_Gauge[i] = buff[index];
		    index++;
        }
		
		dwTableActionID = System.BitConverter.ToUInt32(buff, index);
		index += sizeof(UInt32);
		
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}
