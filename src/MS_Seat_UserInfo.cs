/*
 * Decodes one seated player entry of 50 bytes, with a fixed 33-byte nickname slot and a 3-byte
 * country slot, and returns the offset after it.
 */
using UnityEngine;

public class MS_Seat_UserInfo 
{
	public int		nUserNo;
	public string	osNickName					= string.Empty;
	public byte 	bSiteKey;
	public string	szCountry					= string.Empty;
	public long		n64Chips;
	public sbyte	cSeat;

    public int ReadContents(byte[] buff, int index)
    {
        nUserNo         = System.BitConverter.ToInt32(buff, index); index += 4;
        osNickName          = HS_PK_HEADER.ReadASCIIArray(buff, index, 33); index += 33;
        bSiteKey        = buff[index]; index++;
        szCountry       = HS_PK_HEADER.ReadASCIIArray(buff, index, 3); index += 3;
        n64Chips        = System.BitConverter.ToInt64(buff, index); index += 8;
        // The raw byte is reinterpreted as signed, so 0xFF becomes -1 rather than 255.
        cSeat           = (sbyte)buff[index]; index++;

        return index;
    }
}
