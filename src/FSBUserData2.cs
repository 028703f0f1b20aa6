/// <summary>
/// Plain data for one seated player: seat, user number, name, picture, money values and ranks.
/// </summary>
public class FSBUserData2 {
	public sbyte seatNo;
	public int userNo;
    public string name = string.Empty;
	
    public UnityEngine.Texture2D userPicTexture;
	public string userUrl;
	public long userAccount;
	public long userSocialPoint;

    public int rank;
    public int gameRank;
}
