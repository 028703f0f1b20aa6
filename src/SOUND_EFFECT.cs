/// <summary>
/// Music of the Classic machine, as indexes into the scene's sound player list.
/// </summary>
public class SOUND_EFFECT
{
    public const int BGM_BIG_ADVENTURE = 0;
}
