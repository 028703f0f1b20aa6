/// <summary>
/// Betting clock sounds of the baccarat table, as indexes into the scene's sound player list.
/// </summary>
public enum SOUND_BACCARAT
{
    betTimer = 0,
    stopBet = 1,
    readyToFood = 12,
    betTimerCurr = 13,
}
