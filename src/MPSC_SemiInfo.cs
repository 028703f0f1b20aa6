/*
 * Packet built for tag 161 of group 36. It reads wRemaining, wEntrants and wRank as 2-byte values
 * and tInBreakTime as a 4-byte value, 10 bytes in all.
 */
using System;
using System.Collections;

public class MPSC_SemiInfo : HS_PK_HEADER
{
	public ushort wRemaining = 0;

	public ushort wEntrants = 0;

	public ushort wRank = 0;

	public uint tInBreakTime = 0u;

	public MPSC_SemiInfo()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		this.wRemaining = BitConverter.ToUInt16(buff, index);
		index += 2;
		this.wEntrants = BitConverter.ToUInt16(buff, index);
		index += 2;
		this.wRank = BitConverter.ToUInt16(buff, index);
		index += 2;
		this.tInBreakTime = BitConverter.ToUInt32(buff, index);
		index += 4;
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}
