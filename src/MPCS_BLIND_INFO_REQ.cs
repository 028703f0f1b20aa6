/*
 * Blind-info request whose whole body is one game-type byte. Reading consumes nothing and returns
 * the index unchanged.
 */
using System.Collections;

public class MPCS_BLIND_INFO_REQ : HS_PK_HEADER
{
	public byte bGameType = 0;

	public MPCS_BLIND_INFO_REQ()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
		buffer.Add(this.bGameType);
	}
}
