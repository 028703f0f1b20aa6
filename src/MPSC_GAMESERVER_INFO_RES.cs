/*
 * Game-server info response read from a fixed 43-byte body: a 4-byte result, a server number byte,
 * a 4-byte address, a 2-byte port and a 32-byte ASCII domain field.
 */
using System;
using System.Collections;

public class MPSC_GAMESERVER_INFO_RES : HS_PK_HEADER
{
	public int nResult = 0;

	public byte bGameServerNo = 0;

	public uint dwServerIp = 0u;

	public ushort wGameServerPort = 0;

	public string szDomainAddr;

	public MPSC_GAMESERVER_INFO_RES()
	{
	}

	public override int ReadContent(byte[] buff, int index)
	{
		this.nResult = BitConverter.ToInt32(buff, index);
		index += 4;
		this.bGameServerNo = buff[index];
		index++;
		// The address is kept as a raw uint in platform byte order, and it is not converted to any
		// other form here.
		this.dwServerIp = BitConverter.ToUInt32(buff, index);
		index += 4;
		this.wGameServerPort = BitConverter.ToUInt16(buff, index);
		index += 2;
		this.szDomainAddr = HS_PK_HEADER.ReadASCIIArray(buff, index, 32);
		index += 32;
		return index;
	}

	public override void WriteContent(ArrayList buffer)
	{
	}
}
