/// <summary>
/// Reel sounds of the Kitties machine, as indexes into the scene's sound player list.
/// </summary>
public enum SymbolSoundType
{
    SOUND_ROLLSTOP = 3,
    SOUND_BONUSHAVE = 4,
}
