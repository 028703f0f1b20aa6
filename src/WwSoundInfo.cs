/// <summary>
/// Sounds of the WOJ reels, as indexes into the scene's sound player list.
/// </summary>
public class WwSoundInfo
{
    public const int STOP_3 = 30;
    public const int BIG_WIN_00 = 31;
    public const int BIG_WIN_01 = 32;
    public const int BIG_WIN_02 = 33;
    public const int BIG_WIN_03 = 34;
}
