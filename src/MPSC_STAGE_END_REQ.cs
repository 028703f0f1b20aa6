/*
 * A packet with no body: ReadContent hands back the index as given and WriteContent appends
 * nothing.
 */
using System.Collections;

public class MPSC_STAGE_END_REQ : HS_PK_HEADER
{
    public MPSC_STAGE_END_REQ()
    {
    }
		
	public override int ReadContent( byte[] buff, int index )
	{
		return index;
	}

	public override void WriteContent( ArrayList buffer )
	{
	}
}
