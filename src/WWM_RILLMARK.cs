/// <summary>
/// Mark bits of a WW result cell: a winning symbol, a bullet, a wild with a number, a jackpot.
/// </summary>
public enum WWM_RILLMARK
{
    NORMAL = 1,
    BULLET = 2,
    WILD_NUMBER = 4,
    JACKPOT = 8,
}
