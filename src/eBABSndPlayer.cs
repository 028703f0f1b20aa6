/// <summary>
/// Sounds of the BAB reels, as indexes into the scene's sound player list.
/// </summary>
public class eBABSndPlayer
{
    public enum eBgm
    {
        Bonus_Game = 2,
    }

    public enum eStopSnd
    {
        PayLine = 30,
        Bonus = 31,
        Castle = 32,
    }
}
