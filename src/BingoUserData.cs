/*
 * Holds one bingo seat's state: who sits there, their picture, points and rank.
 */
using UnityEngine;

public class BingoUserData {
	
	public sbyte seatNo;
	public int userNo;
	public string name = string.Empty;
	public Texture2D userPicTexture;
	public string userUrl;
	public long userAccount;
	public long userSocialPoint;
	public int gameRank;
	
	public BingoUserData(){}
}
