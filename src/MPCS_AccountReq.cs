/*
 * Account request whose body is a type byte (eAR_BUYIN is 0, eAR_REBUY is 1) followed by an 8-byte
 * cash amount, 9 bytes in all.
 */
using System;
using System.Collections;

public class MPCS_AccountReq : HS_PK_HEADER
{
	public enum Type
	{
		eAR_BUYIN,
		eAR_REBUY
	}

	public byte bType = 0;

	public long n64Cash = 0L;

	public MPCS_AccountReq()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		return 0;
	}

	public override void WriteContent(ArrayList buffer)
	{
		buffer.Add(this.bType);
		buffer.AddRange(BitConverter.GetBytes(this.n64Cash));
	}
}
