/*
 * Wait-list packet whose one-byte body, bAdd, is stored as read. Nothing is written.
 */
using System.Collections;

public class MPSC_WAITLIST_INFO : HS_PK_HEADER
{
	public byte bAdd = 0;

	public MPSC_WAITLIST_INFO()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		this.bAdd = buff[index];
		index++;
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}
