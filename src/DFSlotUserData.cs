/*
 * Plain record of one seat's occupant, with picture, money, social point and rank.
 */
using UnityEngine;

public class DFSlotUserData {
    public sbyte seatNo;
    public int userNo;
    public string name = string.Empty;
    public Texture2D userPicTexture;
    public string userUrl;
    public long   userAccount;
    public long   userSocialPoint;
    public int gameRank;           // 레벨에 해당
}
