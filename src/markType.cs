/// <summary>
/// Mark bits of a JW result cell: a winning line, a wild, a jackpot.
/// </summary>
public enum markType
{
    Line = 1,
    Wild = 2,
    JackPot = 4,
}
