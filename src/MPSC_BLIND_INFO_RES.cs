/*
 * Blind info response: a 4-byte result code followed by six MS_BlindInfo records, each of which
 * parses itself.
 */
using System;
using System.Collections;

public class MPSC_BLIND_INFO_RES : HS_PK_HEADER
{
	public int nResult = 0;

	public MS_BlindInfo[] rBlindInfo = new MS_BlindInfo[6];

	public MPSC_BLIND_INFO_RES()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		this.nResult = BitConverter.ToInt32(buff, index);
		index += 4;
		for (int i = 0; i < this.rBlindInfo.Length; i++)
		{
			// Each slot gets a new record, and index is passed from one ReadContents call to the
			// next, so the total size depends on that type.
			this.rBlindInfo[i] = new MS_BlindInfo();
			index = this.rBlindInfo[i].ReadContents(buff, index);
		}
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}
