/*
 * Level update read as a level byte, then n64Ante, n64SBlind and n64BBlind as 8-byte values, then
 * a 2-byte wRemainSec, 27 bytes in all.
 */
using System;
using System.Collections;

public class MPSC_LevelInfo : HS_PK_HEADER
{
	public byte bLevel = 0;

	public long n64Ante = 0L;

	public long n64SBlind = 0L;

	public long n64BBlind = 0L;

	public ushort wRemainSec = 0;

	public MPSC_LevelInfo()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		this.bLevel = buff[index];
		index++;
		this.n64Ante = BitConverter.ToInt64(buff, index);
		index += 8;
		this.n64SBlind = BitConverter.ToInt64(buff, index);
		index += 8;
		this.n64BBlind = BitConverter.ToInt64(buff, index);
		index += 8;
		// wRemainSec is unsigned 16-bit, so it ranges from 0 to 65535.
		this.wRemainSec = BitConverter.ToUInt16(buff, index);
		index += 2;
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}
