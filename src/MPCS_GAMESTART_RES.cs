/*
 * Packet with no body: it writes nothing, and reading returns the index unchanged.
 */
using System.Collections;

public class MPCS_GAMESTART_RES : HS_PK_HEADER
{
	public MPCS_GAMESTART_RES()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}
