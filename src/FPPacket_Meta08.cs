/*
 * Auto-rebuy packets: the request's whole body is the one-byte bShow value, and the response reads
 * a 4-byte stage number.
 */
using System;
using System.Collections;

public class MPSC_AutoRebuyReq : HS_PK_HEADER
{
	public byte bShow = 0;

	public MPSC_AutoRebuyReq()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		return 0;
	}

	public override void WriteContent(ArrayList buffer)
	{
		buffer.Add(this.bShow);
	}
}

public class MPCS_AUTOREBUY_RES : HS_PK_HEADER
{
	public uint dwStageNo = 0u;

	public MPCS_AUTOREBUY_RES()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		// BitConverter reads in the platform's byte order, and index moves past the 4 bytes
		// consumed.
		this.dwStageNo = BitConverter.ToUInt32(buff, index);
		index += 4;
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}
