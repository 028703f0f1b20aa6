/*
 * Holds the data for one seat in the slot user list. A userSocialPoint of -1 marks an empty seat,
 * so it sorts last.
 */
using UnityEngine;

public class PandaSlotUserData  {
	    
    public sbyte seatNo;
    public int userNo;
    public Texture2D userPicTexture;
    public string userUrl;
    public long userAccount;

    public long userSocialPoint;

    public int gameRank;

    public string name = string.Empty;

    
}
