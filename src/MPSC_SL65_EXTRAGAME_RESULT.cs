/*
 * Incoming result parsed from 9 bytes, a type byte followed by a signed 64-bit total in host byte
 * order. The returned index is the start plus 9.
 */
using UnityEngine;
using System.Collections;

public class MPSC_SL65_EXTRAGAME_RESULT : HS_PK_HEADER
{
	public byte bType;
	public long n64TotalEarnMoney;
	
	public MPSC_SL65_EXTRAGAME_RESULT()
	{

	}
	
	public override int ReadContent(byte[] buff, int index)
	{
		bType = buff[index];
		index++;
		
		n64TotalEarnMoney = System.BitConverter.ToInt64(buff, index);
		index += sizeof(long);
		
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}
