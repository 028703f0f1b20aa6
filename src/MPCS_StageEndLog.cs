/*
 * Stage-end log sent as a 4-byte stage number followed by one end-type byte, 5 bytes in all.
 */
using System;
using System.Collections;

public class MPCS_StageEndLog : HS_PK_HEADER
{
	private enum eErrorCode
	{
		ET_NORMAL_END,
		ER_REBUY_OK,
		ER_REBUY_CANCLE,
		ER_REBUY_TIMEOVER,
		ER_T_STATUS,
		ER_STAGE_CLEAR
	}

	public uint dwStageNo = 0u;

	public byte bEndType = 0;

	public MPCS_StageEndLog()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
		buffer.AddRange(BitConverter.GetBytes(this.dwStageNo));
		// bEndType is a plain byte. The private eErrorCode enum numbers its members from
		// ET_NORMAL_END at 0 to ER_STAGE_CLEAR at 5.
		buffer.Add(this.bEndType);
	}
}
