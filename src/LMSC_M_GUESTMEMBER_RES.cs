/*
 * Parses a fixed 145-byte guest sign-in reply. Integers are read in host byte order. Each string
 * occupies a fixed slot that is skipped in full: 51 bytes for the user ID, 33 for the token, 16
 * for the password and 33 for the nickname.
 */
using UnityEngine;
using System.Collections;


public class LMSC_M_GUESTMEMBER_RES : HS_PK_HEADER
{
	public uint dwReqIndex;				// Request index
	public int nResult;					// Result code
	public string szUserID; 			// UserID
	public int nUserNo;					// User number
	public string szLoginToken; 		// Login token
	public string szPW; 				// Password
	public string osNickName;			// NickName

	public LMSC_M_GUESTMEMBER_RES()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{	
		this.dwReqIndex = System.BitConverter.ToUInt32(buff, index); index += 4;
		this.nResult = System.BitConverter.ToInt32(buff, index); index += 4;
		this.szUserID = ReadUTF8Array(buff, index, 51); index += 51;
		// The user number sits between the ID slot and the token slot.
		this.nUserNo = System.BitConverter.ToInt32(buff, index); index += 4;
		this.szLoginToken = ReadASCIIArray(buff, index, 33); index += 33;
		this.szPW = ReadASCIIArray(buff, index, 16); index += 16;
		this.osNickName = ReadASCIIArray(buff, index, 33); index += 33; 	// 닉네임
		
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}
