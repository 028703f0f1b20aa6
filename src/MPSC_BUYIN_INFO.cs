/*
 * Buy-in info read from a fixed 34-byte body: type and seat bytes, then n64Max, n64Min, n64Account
 * and n64DefaultBuyinAccount as 8-byte values.
 */
using System;
using System.Collections;

public class MPSC_BUYIN_INFO : HS_PK_HEADER
{
	public enum Type
	{
		eBI_NORMAL = 1,
		/// <summary>
		/// eBI_RATHOLING is 2 because it follows eBI_NORMAL = 1, and eBI_ADVANCED_CASH is set to 4
		/// explicitly.
		/// </summary>
		eBI_RATHOLING,
		eBI_ADVANCED_CASH = 4
	}

	public byte bType = 0;

	public sbyte cSeat = 0;

	public long n64Max = 0L;

	public long n64Min = 0L;

	public long n64Account = 0L;

	public long n64DefaultBuyinAccount = 0L;

	public MPSC_BUYIN_INFO()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		this.bType = buff[index];
		index++;
		// The seat is signed, so 0xFF becomes -1.
		this.cSeat = (sbyte)buff[index];
		index++;
		this.n64Max = BitConverter.ToInt64(buff, index);
		index += 8;
		this.n64Min = BitConverter.ToInt64(buff, index);
		index += 8;
		this.n64Account = BitConverter.ToInt64(buff, index);
		index += 8;
		this.n64DefaultBuyinAccount = BitConverter.ToInt64(buff, index);
		index += 8;
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}
