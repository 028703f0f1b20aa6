/*
 * Parses a fixed 93-byte reply: request index (4), result (4), user ID in a 51-byte UTF-8 slot,
 * login token in a 33-byte ASCII slot, and a new-member flag byte.
 */
using UnityEngine;
using System.Collections;

public class LMSC_M_FACEBOOKMEMBER_SET_RES : HS_PK_HEADER
{

	public uint dwReqIndex;
	public int nResult;
	public string szUserID;
	public string szLoginToken;
	public byte bNewMemberYN;

	public LMSC_M_FACEBOOKMEMBER_SET_RES()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		this.dwReqIndex = System.BitConverter.ToUInt32(buff, index); index += 4; 
		this.nResult = System.BitConverter.ToInt32(buff, index); index += 4; 
		// The index advances by the full slot width whatever the text length.
		this.szUserID = ReadUTF8Array(buff, index, 51); index += 51; 
		this.szLoginToken = ReadASCIIArray(buff, index, 33); index += 33; 
		this.bNewMemberYN = buff[index]; index++; 

		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}
