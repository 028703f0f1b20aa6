/*
 * Mutable per-seat record, filled by the user manager, holding a player's number, name, money,
 * points, rank and picture.
 */
using UnityEngine;

public class TOMSlotUserData {
    public sbyte seatNo;
    public int userNo;
    public Texture2D userPicTexture;
    public string userUrl;
    public long userAccount;
    public long userSocialPoint;
    public int gameRank;
    public string name = string.Empty;

    public TOMSlotUserData() {

    }
}
