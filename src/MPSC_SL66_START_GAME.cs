/*
 * Incoming 18-byte game-start message: seat, remaining money, bet, free-spin count and action ID,
 * read in that order.
 */
using System;
using UnityEngine;
using System.Collections;

public class MPSC_SL66_START_GAME : HS_PK_HEADER
{
	public sbyte cSeat;
	public long n64RemainMoney;
	public uint dwBetMoney;
	public byte bFreeSpinCnt;
	public uint dwTableActionID;
	
	public MPSC_SL66_START_GAME()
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
		
		bFreeSpinCnt = buff[index];
		index++;
		
		dwTableActionID = System.BitConverter.ToUInt32(buff, index);
		index += sizeof(UInt32);
		
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}
