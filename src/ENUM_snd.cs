/// <summary>
/// Reel sounds of the TOM machine, as indexes into the scene's sound player list.
/// </summary>
public enum ENUM_snd
{
    RESULT = 5,
    THRILL = 10,
    THRILL2 = 11,
    HITSTOP2 = 12,
    G_STICK = 15,
}
