/// <summary>
/// Sounds of the Kitties machine, as indexes into the scene's sound player list.
/// </summary>
public enum KITTIES_SOUND
{
    KITTIES_ETC0002 = 2,
    KITTIES_ETC0015 = 15,
    KITTIES_PRO0045 = 45,
}
