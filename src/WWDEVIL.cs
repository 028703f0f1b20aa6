/// <summary>
/// Special symbol ids of the WW machine, after its nine plain symbols.
/// </summary>
public enum WWDEVIL
{
    DEVIL = 9,
    DEVIL2_0 = 10,
    DEVIL2_1 = 11,
    DEVIL2_2 = 12,
    JOKER = 13,
    BULLET = 14,
}
