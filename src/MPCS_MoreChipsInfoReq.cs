/*
 * More-chips info request that sets its own id pair and sends one mode byte (eMCI_REBUY is 0,
 * eMCI_ADDON is 1).
 */
using System.Collections;

public class MPCS_MoreChipsInfoReq : HS_PK_HEADER
{
	public enum eType
	{
		eMCI_REBUY,
		eMCI_ADDON
	}

	public byte bMode = 0;

	public MPCS_MoreChipsInfoReq()
	{
		// The id pair (35, 130) is set here, so the caller does not set it.
		this.HWord = FPPacket_T.HPD_PLAY_T;
		this.LWord = FPPacket_T.MPCS_MORECHIPS_INFO_REQ_TAG;
	}

	public override int ReadContent(byte[] buff, int index)
	{
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
		buffer.Add(this.bMode);
	}
}
