/*
 * Reads a 13-byte entry made of a server-index byte, a tournament number, an IP held as a uint,
 * and a port.
 */
using System;

public class MS_TournamentInfo
{
    public byte bSINo;
    public int nTournamentNo;
    public uint dwServerIp;
    public ushort wGSPort;

    public MS_TournamentInfo()
    {
    }

    public int ReadContents(byte[] buff, int index)
    {
        bSINo = buff[index];
        index++;
        nTournamentNo = BitConverter.ToInt32(buff, index);
        index += sizeof(Int32);
        // Unlike MS_GSInfo, the IP here is read as one uint in host byte order and not kept as
        // four separate bytes.
        dwServerIp = BitConverter.ToUInt32(buff, index);
        index += sizeof(UInt32);
        wGSPort = BitConverter.ToUInt16(buff, index);
        index += sizeof(UInt32); // 원래는 sizeof(UInt16)이다.

        // The record takes 1 + 4 + 4 + 4 = 13 bytes starting at index.
        return index;
    }
}
