/// <summary>
/// What the TOM top board refreshes: the jackpot.
/// </summary>
public enum eRefreshType
{
    Jackpot = 0,
}
