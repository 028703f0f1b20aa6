/*
 * Outgoing request with a 10-byte body: bet (4), pay line (1), table action ID (4) and type (1),
 * appended in that order in host byte order.
 */
using UnityEngine;
using System.Collections;

public class MPCS_SL64_SELECT_REQ : HS_PK_HEADER
{
	public uint dwBetMoney;
	public byte bPayLine;
	public uint dwTableActionID;
	public byte bType;
	
	
	public MPCS_SL64_SELECT_REQ()
	{

	}
	
	public override int ReadContent(byte[] buff, int index)
	{
		// Nothing is read back, so the index is returned unchanged.
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
		buffer.AddRange(System.BitConverter.GetBytes(dwBetMoney));
		buffer.Add(bPayLine);
		buffer.AddRange(System.BitConverter.GetBytes(dwTableActionID));
		buffer.Add(bType);
	}
}
