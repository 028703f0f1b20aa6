/*
 * Reads a 10-byte entry, a 64-bit average pot followed by two single bytes, and returns index +
 * 10.
 */
using System;

public class MS_TableInfo_T
{
    public long n64AvgPot;
    public byte bPlrsFlop;
    public byte bHandsHour;

    public MS_TableInfo_T()
    {

    }

    public int ReadContents(byte[] buff, int index)
    {
        n64AvgPot = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);
        bPlrsFlop = buff[index];
        index++;
        bHandsHour = buff[index];
        index++;

        return index;
    }
}
