using System;

/// <summary>
/// One row of the baccarat social reward board: rank, user, nickname, points and reward.
/// </summary>
public class HGS_BC_SOCIAL_RESULTBOARD
{
    public byte bRank = 0;
    public int nUserNo = 0;
    public long n64SocialPoint = 0;
    public long n64Reward = 0;
    public string osNickName = string.Empty;

    public HGS_BC_SOCIAL_RESULTBOARD()
    {
    }

    /// <summary>
    /// 1 + 4 + 33 + 8 + 8 = 54 bytes, the same layout as the sic bo board.
    /// </summary>
    public int ReadContents(byte[] buff, int index)
    {
        bRank = buff[index];
        index += 1;
        nUserNo = BitConverter.ToInt32(buff, index);
        index += 4;
        osNickName = HS_PK_HEADER.ReadASCIIArray(buff, index, 33);
        index += 33;
        n64SocialPoint = BitConverter.ToInt64(buff, index);
        index += 8;
        n64Reward = BitConverter.ToInt64(buff, index);
        index += 8;

        return index;
    }
}
