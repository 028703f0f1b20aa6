/*
 * A transfer request with no body, and an info packet that hands all of its body parsing to
 * MS_TransSVData.
 */
using System.Collections;

public class MPCS_TransferReq : HS_PK_HEADER
{
	public MPCS_TransferReq()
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

public class MPSC_TRANSFER_INFO : HS_PK_HEADER
{
	public MS_TransSVData trans_data = new MS_TransSVData();

	public MPSC_TRANSFER_INFO()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		// The position returned is whatever MS_TransSVData.ReadContents reports, so this packet's
		// length is set by that type.
		return this.trans_data.ReadContents(buff, index);
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}
