using System.Collections;

public class MPCS_MoreChipsReq : HS_PK_HEADER
{
	public byte bButton = (byte)0;

	public byte bMethod = (byte)0;

	/// <summary>
	/// The constructor sets header words 35/132.
	/// </summary>
	public MPCS_MoreChipsReq()
	{
		this.HWord = 35;
		this.LWord = 132;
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
