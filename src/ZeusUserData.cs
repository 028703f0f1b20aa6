/*
 * Plain record for one seat: who sits there, their money, social point, picture and ranks.
 */
using UnityEngine;

public class ZeusUserData
{
    public sbyte seatNo;
    public int userNo;
    public string name = string.Empty;
    public Texture2D userPicTexture;
    public string userUrl;
    public long userAccount;
    public long userSocialPoint;
    public int rank;
    public int gameRank;
}
