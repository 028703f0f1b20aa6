/// <summary>
/// The signed-in user's number, as the lobby's login answer gives it.
/// </summary>
public class UserNo
{
	public int userNo;

	public UserNo(int userNo)
	{
		this.userNo = userNo;
	}
}
