/*
 * Plain data for one seated player, which VegasSlotProfile reads to fill its card.
 */
using UnityEngine;

public class VegasSlotUserData {
	public sbyte seatNo;
	public string name;
	public int userNo;
	public Texture2D userPicTexture;
	public string userUrl;
	public long userAccount;
	public long userSocialPoint;
	public int gameRank;
}
