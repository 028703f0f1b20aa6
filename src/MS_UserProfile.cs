/*
 * Decodes a 90-byte profile: three fixed text slots of 33, 51 and 3 bytes, then a level byte and a
 * two-byte weekly ranking, which is also logged.
 */
using UnityEngine;

public class MS_UserProfile 
{
	public byte					bUserLevel;
	public ushort				wWeekRanking;
	public string				osNickName					= string.Empty;
	public string				szUserID					= string.Empty;
	public string				szCountry					= string.Empty;

    public int ReadContents(byte[] buff, int index)
    {
        // The wire order starts with the text fields, unlike the declaration order above.
        osNickName = HS_PK_HEADER.ReadASCIIArray(buff, index, 33); index += 33;
        szUserID = HS_PK_HEADER.ReadASCIIArray(buff, index, 51); index += 51;
        szCountry = HS_PK_HEADER.ReadASCIIArray(buff, index, 3); index += 3;
        bUserLevel = buff[index]; index++;
        wWeekRanking = System.BitConverter.ToUInt16(buff, index); index += 2;

        Debug.Log("MS_UserProfile wWeekRanking " + wWeekRanking);

        return index;
    }
}
