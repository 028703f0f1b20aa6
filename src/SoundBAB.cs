/// <summary>
/// Sounds of the BAB bonus boxes, as indexes into the scene's sound player list.
/// </summary>
public class SoundBAB
{
    public const int SLOT_BARREL_BTN_ON = 40;
    public const int SLOT_BARREL_BTN_OFF = 41;
    public const int SLOT_CHARGEN_BTN_ON = 42;
}
