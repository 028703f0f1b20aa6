/*
 * A packet with no body: ReadContent returns the index unchanged and WriteContent adds nothing.
 */
using System.Collections;


public class MPCS_EMPTY : HS_PK_HEADER
{
	public MPCS_EMPTY()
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
