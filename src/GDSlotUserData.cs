/*
 * Plain per-player slot record that the profile component copies into its display.
 */
using UnityEngine;

public class GDSlotUserData {
	public string name="";
	public sbyte seatNo;
	public int userNo;
	public Texture2D userPicTexture;
	public string userUrl;

	public long userAccount;
	public long userSocialPoint;
	
	public int gameRank;
}
