/// <summary>
/// Board sounds of the baccarat table, as indexes into the scene's sound player list.
/// </summary>
public class SoundBaccarat
{
    public const int CHIP_BUTTON_SELECT = 2;
    public const int TOGGLE = 3;
    public const int STARTED = 20;
    public const int STOPED = 21;
    public const int WIN = 22;
}
