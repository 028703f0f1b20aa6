/*
 * Connect request that sets its id to (33, 1) and writes client, version, table and login fields
 * in a fixed order and size. Numbers are written in the platform byte order through BitConverter.
 * The two strings fill fixed 51-byte and 33-byte fields written by WriteASCIIArray.
 */
using System;
using System.Collections;

public class MPCS_T_ConnectReq : HS_PK_HEADER
{
	public ushort wClientType = 0;

	public ushort wVersionHigh = 0;

	public ushort wVersionLow = 0;

	public byte bPlatform = 0;

	public byte bLanguage = 0;

	public int nTournamentNo = 0;

	public ushort wTableNo = 0;

	public string szUserID = string.Empty;

	public string szLoginToken = string.Empty;

	public int nMCUserNo = 0;

	public byte bTakeMySeat = 0;

	public MPCS_T_ConnectReq()
	{
		this.HWord = FPPacket_T.HPD_CONNECT_T;
		this.LWord = FPPacket_T.MPCS_T_CONNECT_REQ_TAG;
	}

	public override int ReadContent(byte[] buff, int index)
	{
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
		// The order of these writes is the wire order, and moving or resizing any write shifts
		// every field after it.
		buffer.AddRange(BitConverter.GetBytes(this.wClientType));
		buffer.AddRange(BitConverter.GetBytes(this.wVersionHigh));
		buffer.AddRange(BitConverter.GetBytes(this.wVersionLow));
		buffer.Add(this.bPlatform);
		buffer.Add(this.bLanguage);
		buffer.AddRange(BitConverter.GetBytes(this.nTournamentNo));
		buffer.AddRange(BitConverter.GetBytes(this.wTableNo));
		// The width argument fixes how many bytes the field takes, whatever the length of
		// szUserID.
		HS_PK_HEADER.WriteASCIIArray(buffer, this.szUserID, 51);
		HS_PK_HEADER.WriteASCIIArray(buffer, this.szLoginToken, 33);
		buffer.AddRange(BitConverter.GetBytes(this.nMCUserNo));
		buffer.Add(this.bTakeMySeat);
	}
}
