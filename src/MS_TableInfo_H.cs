/*
 * Reads a 7-byte entry: the table number and option number as 16-bit values, followed by three
 * single bytes. Returns the index after the last byte.
 */
using System;

public class MS_TableInfo_H
{
    public ushort wTableNo;
    public ushort wTableOptionNo;
    public byte bReal;
    public byte bMaxSeat;
    public byte bOptionType;

    public MS_TableInfo_H()
    {
    }

    public int ReadContents(byte[] buff, int index)
    {
        wTableNo = BitConverter.ToUInt16(buff, index);
        index += sizeof(UInt16);
        wTableOptionNo = BitConverter.ToUInt16(buff, index);
        index += sizeof(UInt16);
        bReal = buff[index];
        index++;
        bMaxSeat = buff[index];
        index++;
        bOptionType = buff[index];
        index++;

        return index;
    }
}
