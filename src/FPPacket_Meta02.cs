/*
 * Dealer-tip packets: the request writes no body, and the response's whole body is one signed seat
 * byte.
 */
using System.Collections;

public class MPCS_DealerTipReq : HS_PK_HEADER
{
	public MPCS_DealerTipReq()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		return 0;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}

public class MPSC_DEALER_TIP_RES : HS_PK_HEADER
{
	public sbyte cSeat = 0;

	public MPSC_DEALER_TIP_RES()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		// The raw byte is read as signed, so 0xFF becomes -1.
		this.cSeat = (sbyte)buff[index];
		index++;
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}
