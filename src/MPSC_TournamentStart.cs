/*
 * Start packet with no body, built for tag 113 of group 35. Reading consumes nothing and writing
 * emits nothing.
 */
using System.Collections;

public class MPSC_TournamentStart : HS_PK_HEADER
{
	public MPSC_TournamentStart()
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
