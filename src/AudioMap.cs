/// <summary>
/// Effect sounds of the WOJ screen, as indexes into the scene's sound player list.
/// </summary>
public class AudioMap
{
    public const int EFF_SETTING_P = 1;
}
