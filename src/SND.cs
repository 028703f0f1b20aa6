/// <summary>
/// Sounds of the WA and Panda machines' screens, as indexes into the scene's sound player list.
/// </summary>
public class SND
{
    public const int Button = 1;
    public const int LINE_CNT = 2;
    public const int YOU_HAVE_FREESPIN = 20;
    public const int FREESPIN_OPENING = 21;
    public const int FREESPIN_VOICE = 22;
    public const int eagle = 23;
    public const int EagleVoice = 24;
    public const int EagleScene = 25;
}
