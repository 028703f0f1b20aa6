/*
 * Game-start packet that adds the seat and the bShowStartBtn flag to the buffer as single values.
 * Reading consumes nothing.
 */
using System.Collections;

public class MPSC_GameStartReq : HS_PK_HEADER
{
	public sbyte cSeat = 0;

	public byte bShowStartBtn = 0;

	public MPSC_GameStartReq()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
		buffer.Add(this.cSeat);
		buffer.Add(this.bShowStartBtn);
	}
}
