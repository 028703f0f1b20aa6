/*
 * Plain data for one seated user (picture, points, ranks, name), which SolleviaUserProfile reads.
 */
using UnityEngine;

public class SolleviaUserData {
	public sbyte seatNo;
	public int userNo;
	public Texture2D userPicTexture;
	public string userUrl;
	public long userAccount;
	public long userSocialPoint;
	public int rank;
	public int gameRank;
	public string name = string.Empty;
}
