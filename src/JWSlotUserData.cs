/*
 * Holds one seat's player data, with userSocialPoint -1 marking an empty seat.
 */
using UnityEngine;

public class JWSlotUserData
{
	public sbyte seatNo;

	public int userNo;

	public Texture2D userPicTexture;

	public string userUrl;

	public long userAccount;

	public long userSocialPoint;

	public int gameRank;

	public string name = string.Empty;
}
