/*
 * Decodes one tournament ranking entry of 109 bytes. The nickname and user ID sit in fixed 33-byte
 * and 51-byte slots, so the offset moves by those widths whatever text they hold. The ranking, two
 * 64-bit amounts and a game type byte follow.
 */
using System;

public class MS_TOUR_RANK
{
    public int      nUserNo;
    public string   osNickName        = string.Empty;
    public string   szUserID          = string.Empty;
    public int      nUserRanking;
    public long     n64TourPoint;
    public long     n64TourReward;
    public byte     bGameType;
    // packet READ
    public int ReadContents(byte[] buff, int index)
    {
        nUserNo = System.BitConverter.ToInt32(buff, index); index += 4;
        osNickName = HS_PK_HEADER.ReadASCIIArray(buff, index, 33); index += 33;
        szUserID = HS_PK_HEADER.ReadASCIIArray(buff, index, 51); index += 51;
        nUserRanking = System.BitConverter.ToInt32(buff, index); index += 4;
        n64TourPoint = System.BitConverter.ToInt64(buff, index); index += 8;
        n64TourReward = System.BitConverter.ToInt64(buff, index); index += 8;
        bGameType = buff[index]; index++;

        return index;
    }
}
