/*
 * Converts a room-creation record to and from its 30-byte packet form: three single bytes around a
 * two-byte option number, then a 25-byte password slot. ReadContents and WriteContents handle the
 * fields in the same order, so a change to one must be matched in the other.
 */
using UnityEngine;
using System.Collections;

public class MS_CreateRoom 
{
	public byte		bSINo;
	public ushort	wTableOptionNo;
	public byte		bOptionType;
	public byte		bMaxSeat;
	public string	szTablePW					= string.Empty;

    public int ReadContents(byte[] buff, int index)
    {
        bSINo = buff[index]; index++;
        wTableOptionNo = System.BitConverter.ToUInt16(buff, index); index += 2;
        bOptionType = buff[index]; index++;
        bMaxSeat = buff[index]; index++;
        szTablePW = HS_PK_HEADER.ReadASCIIArray(buff, index, 25); index += 25;

        return index;
    }

    public void WriteContents(System.Collections.ArrayList buffer)
    {
        buffer.Add(bSINo);
        buffer.AddRange(System.BitConverter.GetBytes(wTableOptionNo));
        buffer.Add(bOptionType);
        buffer.Add(bMaxSeat);
        HS_PK_HEADER.WriteASCIIArray(buffer, szTablePW, 25);
    }
}
