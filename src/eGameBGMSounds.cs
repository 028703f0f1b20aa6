/// <summary>
/// Sea Story music, as indexes into the scene's sound player list.
/// </summary>
public enum eGameBGMSounds
{
    FREESPIN = 1,
}
