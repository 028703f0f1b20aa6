/*
 * Status packet built for tag 81 of group 35, read as a type byte and an 8-byte n64Data value, 9
 * bytes in all. eType numbers its kinds 0 through 7.
 */
using System;
using System.Collections;

public class MPSC_T_StatusInfo : HS_PK_HEADER
{
	public enum eType
	{
		eSI_FINAL_TABLE,
		eSI_END_REBUYADDON,
		eSI_CHANGE_TABLE,
		eSI_HAND_FOR_HAND,
		eSI_EARLY_END,
		eSI_TOURNAMENT_STATE,
		eSI_REBUYADDON_END,
		eSI_HIDE_PCARD
	}

	public byte bType = 0;

	public long n64Data = 0L;

	public MPSC_T_StatusInfo()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		this.bType = buff[index];
		index++;
		// The same 8 bytes are read whatever value bType holds.
		this.n64Data = BitConverter.ToInt64(buff, index);
		index += 8;
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}
