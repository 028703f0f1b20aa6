/*
 * Plain per-seat record of a player's name, number, picture, money, social points and rank, filled
 * by CosmicWildUserManager.
 */
using UnityEngine;

public class CosmicSlotUserData {
    public sbyte    seatNo;
    public string   name;
    public int      userNo;
    public Texture2D userPicTexture;
    public string   userUrl;
    public long     userAccount;
    public long     userSocialPoint;
    public int      gameRank;
}
