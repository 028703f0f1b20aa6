/// <summary>
/// What the WOJ top display shows: the win points or the jackpot.
/// </summary>
public class WOJ_TOP_DISPLAY_STATE
{
    public const int TOP_POINT1 = 0;
    public const int JACKPOT = 1;
}
