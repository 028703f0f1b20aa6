/*
 * Game-server info request that writes a game-type byte, then the blind option number and the
 * server version as 4-byte ints, 9 bytes in all. Reading consumes nothing.
 */
using System;
using System.Collections;

public class MPCS_GAMESERVER_INFO_REQ : HS_PK_HEADER
{
	public byte bGameType = 0;

	public int nBlindOptionNo = 0;

	public int nGameServerVersion = 0;

	public MPCS_GAMESERVER_INFO_REQ()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
		buffer.Add(this.bGameType);
		buffer.AddRange(BitConverter.GetBytes(this.nBlindOptionNo));
		buffer.AddRange(BitConverter.GetBytes(this.nGameServerVersion));
	}
}
