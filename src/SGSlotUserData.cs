/*
 * One seat's player record: seat, user number, picture, name, money, social points and rank.
 */
using UnityEngine;

public class SGSlotUserData
{
    public sbyte seatNo;

    public int userNo;

    public Texture2D userPicTexture;
    public string userUrl;

    public string name = string.Empty;
    public long userAccount;

    public long userSocialPoint;
    public int gameRank;
}
