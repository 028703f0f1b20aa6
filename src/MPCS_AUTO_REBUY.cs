/*
 * Auto-rebuy packet that writes a flag byte and then an 8-byte rebuy amount, 9 bytes in all.
 * Reading takes only the flag byte.
 */
using System;
using System.Collections;

public class MPCS_AUTO_REBUY : HS_PK_HEADER
{
	public byte bAutoRebuy = 0;

	public long n64RebuyMoney = 0L;

	public MPCS_AUTO_REBUY()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		this.bAutoRebuy = buff[index];
		index++;
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
		buffer.Add(this.bAutoRebuy);
		buffer.AddRange(BitConverter.GetBytes(this.n64RebuyMoney));
	}
}
