/// <summary>
/// Lights of the WOJ electronic board.
/// </summary>
public enum WOJ_ELECTRONIC
{
    MARK_7 = 0,
    WIN_MARK_BAR_01 = 1,
    FREE_WIN_MARK_BAR_01 = 2,
}
