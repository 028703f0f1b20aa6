/// <summary>
/// General sounds of the Classic machine, as indexes into the scene's sound player list.
/// </summary>
public enum SOUND_GENERAL
{
    BUTTON = 1,
}
