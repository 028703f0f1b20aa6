using System.Collections;

public class MPCS_MoreChipsInfoReq : HS_PK_HEADER
{
	public enum eType
	{
		eMCI_REBUY,
		eMCI_ADDON
	}

	public byte bMode = (byte)0;

	/// <summary>
	/// The constructor sets header words 35/130.
	/// </summary>
	public MPCS_MoreChipsInfoReq()
	{
		this.HWord = 35;
		this.LWord = 130;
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
