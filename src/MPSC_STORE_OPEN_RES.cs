/*
 * A response with no body: reading consumes nothing and writing adds no bytes.
 */
using System.Collections;

public class MPSC_STORE_OPEN_RES : HS_PK_HEADER
{
	public MPSC_STORE_OPEN_RES()
	{ }
	
	public override int ReadContent( byte[] buff, int index )
	{
		return index;
	}
	
	public override void WriteContent( ArrayList buffer )
	{
	}
}
