/// <summary>
/// Reel sounds of the Blazing symbols, as indexes into the scene's sound player list.
/// </summary>
public enum SND_TYPE
{
    REEL_STOP_LIGHT_ON = 30,
}
