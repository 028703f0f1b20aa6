/*
 * Incoming 26-byte wheel reply: a 15-byte board, a result byte, a 64-bit gain, then the jackpot
 * and free-spin bytes. The board is copied byte by byte into the fixed 15-element array, so the
 * gain starts 16 bytes in.
 */
using UnityEngine;
using System.Collections;

public class MPSC_SL65_MONEYWHEEL_RES : HS_PK_HEADER
{
	public byte[] bBoard = new byte[15];
	public byte bResult;
	public long n64GainMoney;
	
	public byte bJackpotYN;
	public byte bFreespinCnt;
	
	public MPSC_SL65_MONEYWHEEL_RES()
	{

	}
	
	public override int ReadContent(byte[] buff, int index)
	{
		for (int i = 0; i < 15; i++)
		{
			bBoard[i] = buff[index];
			index++;
		}
		
		bResult = buff[index];
		index++;
		
		n64GainMoney = System.BitConverter.ToInt64(buff, index);
		index += sizeof(long);
		
		bJackpotYN = buff[index];
		index++;
		
		bFreespinCnt = buff[index];
		index++;
		
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}
