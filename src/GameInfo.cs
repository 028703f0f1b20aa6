/// <summary>
/// One game button of the lobby: game type number (-1 for a placeholder), sprite name, VIP level
/// needed (0 for none), hot/new mark (0 for none, else the mark's animation number) and whether it
/// takes a big button.
/// </summary>
public class GameInfo
{
	public int gameNo;
	public string sprName;
	public int level;
	public int mark;
	public bool isBig;

	public GameInfo(int gameNo, string sprName, int level, int mark, bool isBig)
	{
		this.gameNo = gameNo;
		this.sprName = sprName;
		this.level = level;
		this.mark = mark;
		this.isBig = isBig;
	}
}
