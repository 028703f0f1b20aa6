/*
 * Converts a 4-byte waiting-seat record to and from packet form: a one-byte number, a two-byte
 * table number and a signed seat byte.
 */
using UnityEngine;
using System.Collections;

public class MS_WaitInfo 
{
    public byte bGSNo;
    public ushort wTableNo;
    public sbyte cSeat;

    public int ReadContents(byte[] buff, int index)
    {
        bGSNo = buff[index]; index++;
        wTableNo = System.BitConverter.ToUInt16(buff, index); index += 2;
        cSeat = (sbyte)buff[index]; index++;

        return index;
    }

    /// <summary>
    /// Fields are appended in the same order ReadContents reads them.
    /// </summary>
    public void WriteContents(System.Collections.ArrayList buffer)
    {
        buffer.Add(bGSNo);
        buffer.AddRange(System.BitConverter.GetBytes(wTableNo));
        buffer.Add(cSeat);
    }
}
