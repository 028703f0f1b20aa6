/*
 * Bankrupt packet carrying one 4-byte value, dwBankruptSeatMark, read in platform byte order.
 * Writing emits nothing.
 */
using System;
using System.Collections;

public class MPSC_BANKRUPT : HS_PK_HEADER
{
	public uint dwBankruptSeatMark = 0u;

	public MPSC_BANKRUPT()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		this.dwBankruptSeatMark = BitConverter.ToUInt32(buff, index);
		index += 4;
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}
