/*
 * A request with no body: ReadContent returns the index as given and WriteContent adds no bytes.
 */
using System.Collections;


public class MPCS_STORE_OPEN_REQ : HS_PK_HEADER
{
	public MPCS_STORE_OPEN_REQ()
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
