/// <summary>
/// The id and password (or login token) the lobby login sends; facebookNo is 0 for a guest.
/// </summary>
public class UserID
{
	public string id;
	public string pw;
	public long facebookNo;

	public UserID(string id, string pw, long facebookNo)
	{
		this.id = id;
		this.pw = pw;
		this.facebookNo = facebookNo;
	}
}
