/// <summary>
/// Mark bits of a TOM result cell: a scatter, the TOT bonus, a wild, a broken wheel.
/// </summary>
public enum ENUM_objMarkKind
{
    SCATTER = 2,
    TOT = 8,
    WILD = 16,
    BROKENWHEEL = 32,
}
