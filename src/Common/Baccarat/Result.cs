namespace Common.Baccarat
{
	/// <summary>
	/// A round's result as the history gets it: the tie bit (1), else the banker bit (2), else
	/// the player (4), as BCGameManager and BaccaratManager decode bHistory.
	/// </summary>
	public enum Result
	{
		Tie = 1,
		BankerWin = 2,
		PlayerWin = 4,
	}
}
