/*
 * Create-room response holding one error byte. Code numbers its values 0 to 3, with ER_NO as 0,
 * and the byte is stored as read.
 */
using System.Collections;

public class MPSC_CREATEROOM_RES : HS_PK_HEADER
{
	public byte bErrorCode = 0;

	public MPSC_CREATEROOM_RES()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		this.bErrorCode = buff[index];
		index++;
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}

	public enum Code
	{
		ER_NO = 0,
		ER_NO_NEUTRALTABLE = 1,
		ER_NO_OPTION = 2,
		ER_CANT_ADDLIST = 3
	}
}
