/*
 * Incoming spin result with a fixed 139-byte body. The wire order differs from the field
 * declarations: the free-spin and money-wheel counts come after the per-line values, near the end,
 * so reads must follow this method and not the field list.
 */
using System;
using UnityEngine;
using System.Collections;

public class MPSC_SL65_RESULT_INFO : HS_PK_HEADER
{
	public int nSocialIndex;
	public byte bSpinMode;
	public byte bFreeSpin_Count;
	
	public byte[,] bSymbols = new byte[5, 3];
	public byte[] bPayLine_Result = new byte[30];
	public byte bMoneyWheelCnt;
	
	public byte[,] bMarkedSymbols = new byte[5, 3];
	public ushort[] wPowPerLine = new ushort[30];
		
	public long n64GainMoney;
	public uint  dwTableActionID;
	
	public MPSC_SL65_RESULT_INFO()
	{

	}
	
	public override int ReadContent(byte[] buff, int index)
	{
		nSocialIndex = System.BitConverter.ToInt32(buff, index);
		index += sizeof(int);
		
		bSpinMode = buff[index];
		index++;
		
		// The grid is filled reel by reel. Byte k of the 15 lands at [k / 3, k % 3], so byte 4
		// goes to [1, 1].
		for (int i = 0; i < 5; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				bSymbols[i, j] = buff[index];
				index++;
			}
		}
		
		for (int i = 0; i < 30; i++)
		{
			bPayLine_Result[i] = buff[index];
			index++;
		}
		
		// Same 15-byte layout and fill order as the symbol grid.
		for (int i = 0; i < 5; i++)
		{
			for (int j = 0; j < 3; j++)
			{
				bMarkedSymbols[i, j] = buff[index];
				index++;
			}
		}
		
		// Thirty 2-byte unsigned values take 60 bytes.
		for (int i = 0; i < 30; i++)
		{
			wPowPerLine[i] = System.BitConverter.ToUInt16(buff, index);
			index += 2;
		}

		bFreeSpin_Count = buff[index];
		index++;
		
        bMoneyWheelCnt = buff[index];
		index++;
		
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
