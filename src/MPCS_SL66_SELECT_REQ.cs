/*
 * Outgoing request with a 9-byte body: bet (4), table action ID (4) and action type (1), appended
 * in that order in host byte order.
 */
using UnityEngine;
using System.Collections;

public class MPCS_SL66_SELECT_REQ : HS_PK_HEADER
{	
	public uint dwBetMoney;
	public uint dwTableActionID;
	public byte bActionType;

	public MPCS_SL66_SELECT_REQ()
	{

	}
	
	public override int ReadContent(byte[] buff, int index)
	{
		return index;
	}
	
	public override void WriteContent(ArrayList buffer)
	{
		buffer.AddRange(System.BitConverter.GetBytes(dwBetMoney));
		buffer.AddRange(System.BitConverter.GetBytes(dwTableActionID));
		buffer.Add(bActionType);
	}
}
