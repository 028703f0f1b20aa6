/*
 * Reads three consecutive single-byte values in a fixed order and returns the offset three bytes
 * further on.
 */
using UnityEngine;

public class MS_T_GSSyncData
{
	public byte				bGSSynced;
	public byte				bSendPrepationSV;
	public byte				bSendStartPrevReq;

    public int ReadContents(byte[] buff, int index)
    {
        bGSSynced = buff[index]; index++;
        bSendPrepationSV = buff[index]; index++;
        bSendStartPrevReq = buff[index]; index++;

        return index;
    }
}
