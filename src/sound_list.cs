/// <summary>
/// Sounds of the Hero machine, as indexes into the scene's sound player list.
/// </summary>
public class sound_list
{
    public const int BUTTON = 1;
    public const int FREE_SPIN_START = 30;
    public const int HERO_FRIENDS2 = 31;
}
