/*
 * Holds one seated player's display fields, which EQSlotUserProfile shows through setUserData.
 */
using UnityEngine;

public class EQSlotUserData{

    public sbyte seatNo;
    public string name;
    public int userNo;
    public Texture2D userPicTexture;
    public string userUrl;
    public long userAccount;
    public long userSocialPoint;
    public int  gameRank;
}
