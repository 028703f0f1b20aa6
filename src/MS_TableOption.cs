/*
 * Reads and writes a 20-byte table-option record: a 16-bit option number, two 64-bit money amounts
 * and two single bytes.
 */
using System;
using System.Collections;

public class MS_TableOption
{
    public ushort wTableOptionNo;
    public long n64SeedMoney;
    public long n64TableMoney;
    public byte bUseType;
    public byte bSINo;

    public MS_TableOption()
    {
    }

    public int ReadContents(byte[] buff, int index)
    {
        wTableOptionNo = BitConverter.ToUInt16(buff, index);
        index += sizeof(UInt16);
        n64SeedMoney = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);
        n64TableMoney = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);
        bUseType = buff[index];
        index++;
        bSINo = buff[index];
        index++;

        return index;
    }

    /// <summary>
    /// Writes the fields in the order ReadContents reads them, in BitConverter's host byte order,
    /// so a written record round-trips. Keep both methods in step when adding a field.
    /// </summary>
    public void WriteContents(ArrayList buffer)
    {
        buffer.AddRange(BitConverter.GetBytes(wTableOptionNo));
        buffer.AddRange(BitConverter.GetBytes(n64SeedMoney));
        buffer.AddRange(BitConverter.GetBytes(n64TableMoney));
        buffer.Add(bUseType);
        buffer.Add(bSINo);
    }
}
