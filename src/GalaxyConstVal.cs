/// <summary>
/// Sounds of the Galaxy screens, as indexes into the scene's sound player list.
/// </summary>
public class GalaxyConstVal
{
    public enum AUDIO_VALUE
    {
        CLICK = 1,
        DOUBLEUP = 30,
        DOUBLEUP_SELECT = 31,
        DOUBLEUP_WIN = 32,
        DOUBLEUP_LOSE = 33,
    }
}
