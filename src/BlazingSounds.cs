/// <summary>
/// Pay table sounds of the Blazing machine, as indexes into the scene's sound player list.
/// </summary>
public class BlazingSounds
{
    public const int SND_PL_SFX_POPUP = 31;
}
