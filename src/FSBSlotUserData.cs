/*
 * Plain per-seat record of one player's number, name, picture, money and social points.
 */
using UnityEngine;

public class FSBSlotUserData
{
	public sbyte seatNo;

	public int userNo;

	public Texture2D userPicTexture;

	public string name = string.Empty;

	public string userUrl;

	public long userAccount;

	public long userSocialPoint;
}
