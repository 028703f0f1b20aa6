/*
 * More-chips request that sets its own id (35, 132) and sends a button byte followed by a method
 * byte.
 */
using System.Collections;

public class MPCS_MoreChipsReq : HS_PK_HEADER
{
	public byte bButton = 0;

	public byte bMethod = 0;

	public MPCS_MoreChipsReq()
	{
		this.HWord = FPPacket_T.HPD_PLAY_T;
		this.LWord = FPPacket_T.MPCS_MORECHIPS_REQ_TAG;
	}

	public override int ReadContent(byte[] buff, int index)
	{
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
		buffer.Add(this.bButton);
		buffer.Add(this.bMethod);
	}
}
