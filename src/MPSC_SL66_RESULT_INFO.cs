/*
 * Incoming spin result with a fixed 82-byte body on a 3×3 grid with 13 lines. It holds the index,
 * symbols, line results, marks, per-line values, free-spin count, attack, gain and action ID, in
 * that order.
 */
using System;
using UnityEngine;
using System.Collections;

public class MPSC_SL66_RESULT_INFO : HS_PK_HEADER
{
	public int nBossIndex;
	public byte[,] bSymbols = new byte[3, 3];
	public byte[] bPayLine_Result = new byte[13];
	public byte[,] bMarkedSymbols = new byte[3, 3];
	public ushort[] wPowPerLine = new ushort[13];
	public byte bFreeSpin_Count;	
	public long n64Attack;
	public long n64GainMoney;
	public uint dwTableActionID;
	
	public MPSC_SL66_RESULT_INFO()
	{

	}
	
	public override int ReadContent(byte[] buff, int index)
	{
		nBossIndex = System.BitConverter.ToInt32(buff, index);
		index += sizeof(int);
		
		// The grid is filled row by row. Byte k of the 9 lands at [k / 3, k % 3].
		for (int i = 0; i < 3; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				bSymbols[i, j] = buff[index];
				index++;
			}
		}
		
		for (int i = 0; i < 13; i++)
		{
			bPayLine_Result[i] = buff[index];
			index++;
		}
		
		for (int i = 0; i < 3; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				bMarkedSymbols[i, j] = buff[index];
				index++;
			}
		}
		
		// Thirteen 2-byte unsigned values take 26 bytes.
		for (int i = 0; i < 13; i++)
		{
			wPowPerLine[i] = System.BitConverter.ToUInt16(buff, index);
			index += 2;
		}

		bFreeSpin_Count = buff[index];
		index++;
		
		n64Attack = System.BitConverter.ToInt64(buff, index);
		index += sizeof(long);
		
		n64GainMoney = System.BitConverter.ToInt64(buff, index);
		index += sizeof(long);
		
		dwTableActionID = System.BitConverter.ToUInt32(buff, index);
		index += sizeof(UInt32);
		
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}
