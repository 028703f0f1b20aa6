/*
 * Holds one seat's player record, which is sorted by points and shown in a profile row.
 */
using UnityEngine;

//유저 한명의 기본 정보값들
public class TOTSlotUserData
{
	public sbyte seatNo;
	/// <summary>
	/// Zero means the seat is empty.
	/// </summary>
	public int userNo;
	public string name = string.Empty;
	public Texture2D userPicTexture;
	public string userUrl;

	public long userAccount;

	public long userSocialPoint;
	public int gameRank;
}
