/*
 * Break-time packet read as a show-message byte, a break index byte and a 4-byte dwBreakTime, 6
 * bytes in all. Nothing is written.
 */
using System;
using System.Collections;

public class MPSC_BreakTimeInfo : HS_PK_HEADER
{
	public byte bShowMsg = 0;

	public byte bBreakTimeIndex = 0;

	public uint dwBreakTime = 0u;

	public MPSC_BreakTimeInfo()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		this.bShowMsg = buff[index];
		index++;
		this.bBreakTimeIndex = buff[index];
		index++;
		this.dwBreakTime = BitConverter.ToUInt32(buff, index);
		index += 4;
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}
