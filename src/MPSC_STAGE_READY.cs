/*
 * Stage-ready packet whose one-byte body, bWaitTime, ranges from 0 to 255. Nothing is written.
 */
using System.Collections;

public class MPSC_STAGE_READY : HS_PK_HEADER
{
	public byte bWaitTime = 0;

	public MPSC_STAGE_READY()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		this.bWaitTime = buff[index];
		index++;
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}
