/*
 * Packet that CreateHeader builds for tag 129 of group 35. Its body is one button byte, and
 * nothing is written.
 */
using System.Collections;

public class MPSC_MoreChipsButton : HS_PK_HEADER
{
	public byte bButton = 0;

	public MPSC_MoreChipsButton()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		this.bButton = buff[index];
		index++;
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}
