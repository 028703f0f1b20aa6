/*
 * A packet with no body: reading returns the given index untouched and writing adds no bytes.
 */
using System.Collections;

public class MPSC_STAGE_CLEAR : HS_PK_HEADER
{
	public MPSC_STAGE_CLEAR()
	{ }
	
	public override int ReadContent( byte[] buff, int index )
	{		
		return index;
	}
	
	public override void WriteContent( ArrayList buffer )
	{
	}
}
