/*
 * Reads a 9-byte record: four raw IP bytes, a 16-bit port, a server byte and a 16-bit table
 * number.
 */
using System;

public class MS_TransSVData
{
    public byte[] dwIp;
    public ushort wPort;
    public byte bGSNo;
    public ushort wTableNo;

    public MS_TransSVData()
    {
        dwIp = new byte[4];
    }

    public int ReadContents(byte[] buff, int index)
    {
        // The IP is copied unconverted into the array that the constructor allocates.
        Buffer.BlockCopy(buff, index, dwIp, 0, 4);
        index += 4;
        wPort = BitConverter.ToUInt16(buff, index);
        index += 2;
        bGSNo = buff[index];
        index++;
        wTableNo = BitConverter.ToUInt16(buff, index);
        index += 2;

        return index;
    }
}
