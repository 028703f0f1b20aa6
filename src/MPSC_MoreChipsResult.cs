/*
 * More-chips result read as error, button and seat bytes, an 8-byte chip count and a method byte,
 * 12 bytes in all.
 */
using System;
using System.Collections;

public class MPSC_MoreChipsResult : HS_PK_HEADER
{
	/// <summary>
	/// ER_NO is the only member, with the value 0.
	/// </summary>
	private enum eErrorCode
	{
		ER_NO
	}

	public byte bErrorCode = 0;

	public byte bButton = 0;

	public sbyte cSeat = 0;

	public long n64Chips = 0L;

	public byte bMethod = 0;

	public MPSC_MoreChipsResult()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		this.bErrorCode = buff[index];
		index++;
		this.bButton = buff[index];
		index++;
		// The seat is signed, so 0xFF becomes -1.
		this.cSeat = (sbyte)buff[index];
		index++;
		this.n64Chips = BitConverter.ToInt64(buff, index);
		index += 8;
		this.bMethod = buff[index];
		index++;
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}
