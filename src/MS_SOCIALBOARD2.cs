/*
 * Reads a 99-byte ranking row. Compared with MS_SOCIALBOARD's 46 bytes, it adds a 51-byte user ID
 * and a 16-bit rank between the user number and the nickname.
 */
using System;

public class MS_SOCIALBOARD2
{
    public byte bRank;
    public int nUserNo;
    public string szUserID = string.Empty;
    public ushort wUserRank;
    public string osNickName;
    public long n64SocialPoint;

    public MS_SOCIALBOARD2()
    {

    }

    public int ReadContents(byte[] buff, int index)
    {
        bRank = buff[index];
        index++;
        nUserNo = BitConverter.ToInt32(buff, index);
        index += sizeof(Int32);
        // The user ID and rank come before the nickname here; reading them in MS_SOCIALBOARD's
        // order would misalign every later field.
        szUserID = HS_PK_HEADER.ReadASCIIArray(buff, index, 51); //MD_MAX_USER_ID
        index += 51;
        wUserRank = BitConverter.ToUInt16(buff, index);
        index += sizeof(UInt16);
        osNickName = HS_PK_HEADER.ReadASCIIArray(buff, index, 33); //MD_MAX_NICKNAME
        index += 33;
        n64SocialPoint = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);

        return index;
    }
}
