/*
 * Incoming 9-byte reply: a result byte then a signed 64-bit gain. The returned index is the start
 * plus 9.
 */
using UnityEngine;
using System.Collections;

public class MPSC_SL66_DOUBLE_BONUS_RES : HS_PK_HEADER
{
	public byte bResult;
	public long n64GainMoney;
	
	public MPSC_SL66_DOUBLE_BONUS_RES()
	{

	}
	
	public override int ReadContent(byte[] buff, int index)
	{
		bResult = buff[index];
		index++;
		
		n64GainMoney = System.BitConverter.ToInt64(buff, index);
		index += sizeof(long);
		
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}
