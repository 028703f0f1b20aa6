/*
 * Reserve packet whose body is one 8-byte cash amount, read in platform byte order. Nothing is
 * written.
 */
using System;
using System.Collections;

public class MPSC_ACCOUNT_RESERVE : HS_PK_HEADER
{
	public long n64Cash = 0L;

	public MPSC_ACCOUNT_RESERVE()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		this.n64Cash = BitConverter.ToInt64(buff, index);
		index += 8;
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}
