/*
 * Outgoing request whose whole body is the single choice byte. Reading consumes nothing and
 * returns the index unchanged.
 */
using System.Collections;

public class MPCS_SL65_MONEYWHEEL_REQ : HS_PK_HEADER
{
	public byte bChoice;
	
	public MPCS_SL65_MONEYWHEEL_REQ()
	{

	}
	
	public override int ReadContent(byte[] buff, int index)
	{
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
		buffer.Add(bChoice);
	}
}
