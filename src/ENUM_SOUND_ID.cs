/// <summary>
/// Sounds of the Vegas screen, as indexes into the scene's sound player list.
/// </summary>
public class ENUM_SOUND_ID
{
    public const int INGAME_BGM_JANGRYANG = 0;
    public const int INGAME_BTN = 1;
    public const int INGAME_BTN_CANCEL = 2;
}
