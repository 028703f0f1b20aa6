/*
 * Reads a 40-byte waiting player entry: a 32-bit user number, then a fixed 33-byte nickname slot
 * and a 3-byte country slot.
 */
using UnityEngine;

public class MS_Wait_UserInfo  
{
	public int		nUserNo;
	public string	osNickName					= string.Empty;
	public string	szCountry					= string.Empty;

    public int ReadContents(byte[] buff, int index)
    {
        nUserNo = System.BitConverter.ToInt32(buff, index); index += 4;
        osNickName = HS_PK_HEADER.ReadASCIIArray(buff, index, 33); index += 33;
        szCountry = HS_PK_HEADER.ReadASCIIArray(buff, index, 3); index += 3;

        return index;
    }
}
