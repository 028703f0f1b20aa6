/// <summary>
/// Music of the Sollevia machine, as indexes into the scene's sound player list.
/// </summary>
public enum ME_BGM_SOUND_INDEX
{
    FREESPIN = 19,
}
