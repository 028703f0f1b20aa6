/*
 * Reads a 54-byte result row, which is the MS_SOCIALBOARD layout followed by a 64-bit reward.
 */
using System;

public class MS_SOCIAL_RESULTBOARD
{
    public byte bRank;
    public int nUserNo;
    public string osNickName;
    public long n64SocialPoint;
    public long n64Reward;

    public MS_SOCIAL_RESULTBOARD()
    {

    }

    /// <summary>
    /// Virtual so a derived row can read these 54 bytes and continue from the returned index; a
    /// short buffer throws partway through, with earlier fields already set.
    /// </summary>
    public virtual int ReadContents(byte[] buff, int index)
    {
        bRank = buff[index];
        index++;
        nUserNo = BitConverter.ToInt32(buff, index);
        index += sizeof(Int32);
        osNickName = HS_PK_HEADER.ReadASCIIArray(buff, index, 33); //MD_MAX_NICKNAME
        index += 33;
        n64SocialPoint = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);
        n64Reward = BitConverter.ToInt64(buff, index);
        index += sizeof(Int64);

        return index;
    }
}
