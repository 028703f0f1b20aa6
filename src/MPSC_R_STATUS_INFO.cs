/*
 * Parses a room status notice: a type byte, then one 8-byte value whose meaning depends on that
 * type. Nothing is written back, since WriteContent adds nothing.
 */
using System;
using System.Collections;

public class MPSC_R_STATUS_INFO : HS_PK_HEADER
{
	/// <summary>
	/// Entries take 0 to 8 in the order they are declared.
	/// </summary>
	public enum Type
	{
		eSI_NEED_MINBLIND,
		eSI_CANT_SITIN,
		eSI_DEALER_SEAT,
		eSI_ROOM_MASTER,
		eSI_JACKPOT_MONEY,
		eSI_SEED_MONEY,
		eSI_REAL_PATICIPTATE,
		eSI_HIDE_PCARD,
		eSI_TRANSFER
	}

	public byte bType = 0;

	public long n64Data = 0L;

	public MPSC_R_STATUS_INFO()
	{
	}

	/// <summary>
	/// Reads 9 bytes: the type selects which Type entry n64Data belongs to.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		this.bType = buff[index];
		index++;
		this.n64Data = BitConverter.ToInt64(buff, index);
		index += 8;
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}
