/// <summary>
/// Sounds of the Pang seats, as indexes into the scene's sound player list.
/// </summary>
public enum SOUND_ENUM
{
    BINGO_BINGO = 30,
}
