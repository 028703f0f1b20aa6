/*
 * Parses a four-byte body holding the sender's user number and returns the index just past it.
 */
using UnityEngine;
using System.Collections;

public class LMSC_NOTICE_SLIPPAPER : HS_PK_HEADER
{
    public int nFromUserNo; //쪽지 보내는 사람 번호

    public LMSC_NOTICE_SLIPPAPER()
	{
	}
	public override int ReadContent(byte[] buff, int index)
	{
		this.nFromUserNo = System.BitConverter.ToInt32(buff, index);index+=4;

        return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
	}
}
