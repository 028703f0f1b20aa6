/*
 * Reads an 8-byte server entry: two number bytes, four IP bytes copied as-is, and then a 16-bit
 * port.
 */
using System;

public class MS_GSInfo
{
    public byte bSINo;
    public byte bGSNo;
    public ushort wGSPort;
    public byte[] dwServerIp;

    public MS_GSInfo()
    {
        dwServerIp = new byte[4];
    }

    public int ReadContents(byte[] buffer, int index)
    {
        bSINo = buffer[index];
        index++;
        bGSNo = buffer[index];
        index++;
        // The IP keeps its wire byte order as a raw array; the constructor allocates it so that
        // BlockCopy has a 4-byte target.
        Buffer.BlockCopy(buffer, index, dwServerIp, 0, 4);
        index += 4;
        wGSPort = BitConverter.ToUInt16(buffer, index);
        index += sizeof(UInt16);

        return index;
    }
}
