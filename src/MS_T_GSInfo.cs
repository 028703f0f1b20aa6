/*
 * Reads a 6-byte server address entry: four raw address bytes copied as they are, then a two-byte
 * port.
 */
using UnityEngine;

public class MS_T_GSInfo
{
	public ushort				wPort;
	public byte[]				dwServerIp				= new byte[4];

    public int ReadContents(byte[] buff, int index)
    {
        System.Buffer.BlockCopy(buff, index, dwServerIp, 0, 4); index += 4;
        wPort = System.BitConverter.ToUInt16(buff, index); index += 2;

        return index;
    }
}
