/// <summary>
/// Sounds of the JW character's board walk, as indexes into the scene's sound player list.
/// </summary>
public enum __SND
{
    DICE_MOVE = 40,
    LANDING_ARRIVE = 41,
    PANEL_COUNT_UP = 42,
}
