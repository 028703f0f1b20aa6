/*
 * Account response read from a fixed 23-byte body: type, a byte kept as bNotInUse, seat, a 4-byte
 * user number, 8-byte in-play money and a trailing 8-byte n64NotInUse.
 */
using System;
using System.Collections;

public class MPSC_ACCOUNT_RES : HS_PK_HEADER
{
	public enum Type
	{
		eAR_BUYIN,
		eAR_REBUY,
		eAR_BANKRUPT
	}

	public byte bType = 0;

	public byte bNotInUse = 0;

	public sbyte cSeat = 0;

	public int nUserNo = 0;

	public long n64InplayMoney = 0L;

	public long n64NotInUse = 0L;

	public MPSC_ACCOUNT_RES()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		this.bType = buff[index];
		index++;
		this.bNotInUse = buff[index];
		index++;
		// The seat is read as signed, so 0xFF becomes -1.
		this.cSeat = (sbyte)buff[index];
		index++;
		this.nUserNo = BitConverter.ToInt32(buff, index);
		index += 4;
		this.n64InplayMoney = BitConverter.ToInt64(buff, index);
		index += 8;
		this.n64NotInUse = BitConverter.ToInt64(buff, index);
		index += 8;
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}
