/*
 * Parses the server's more-chips notice: four single bytes, seat, mode, button and wait time, read
 * in that order; WriteContent adds nothing.
 */
using System.Collections;

public class MPSC_MoreChipsInfo : HS_PK_HEADER
{
	public enum eType
	{
		eMCI_REBUY,
		eMCI_ADDON
	}

	public sbyte cSeat = 0;

	public byte bMode = 0;

	public byte bButton = 0;

	/// <summary>
	/// One byte, so the wait ranges from 0 to 255.
	/// </summary>
	public byte bWaitTime = 0;

	public MPSC_MoreChipsInfo()
	{
	}

	/// <summary>
	/// Reads four single bytes; the seat is reinterpreted as signed.
	/// </summary>
	public override int ReadContent(byte[] buff, int index)
	{
		this.cSeat = (sbyte)buff[index];
		index++;
		this.bMode = buff[index];
		index++;
		this.bButton = buff[index];
		index++;
		this.bWaitTime = buff[index];
		index++;
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}
