/*
 * Reads a 46-byte ranking row: a rank byte, a user number, a 33-byte nickname and a 64-bit point
 * total. It returns the index just past the row so rows can be read back to back.
 */
using System;

public class MS_SOCIALBOARD
{
    public byte bRank;
    public int nUserNo;
    public string osNickName;
    public long n64SocialPoint;

    public MS_SOCIALBOARD()
    {

    }

    public int ReadContents(byte[] buff, int index)
    {
        bRank = buff[index];
        index++;
        nUserNo = BitConverter.ToInt32(buff, index);
        index += sizeof(Int32);
        osNickName = HS_PK_HEADER.ReadASCIIArray(buff, index, 33); //MD_MAX_NICKNAME
        index += 33;
        n64SocialPoint = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);

        return index;
    }
}
