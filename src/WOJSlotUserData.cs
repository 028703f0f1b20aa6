/*
 * Plain record of one seat's player, picture, money and points.
 */
using UnityEngine;

public class WOJSlotUserData {
	public sbyte seatNo;
	public string name;
	public int userNo;
	public Texture2D userPicTexture;
	public string userUrl;
	public long userAccount;
	public long userSocialPoint;
}
