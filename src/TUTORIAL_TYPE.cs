/// <summary>
/// Bits of the "tutorial" preference: the baccarat table's guide takes the bit between the
/// lobby's (1) and the hold'em tables' (4).
/// </summary>
public enum TUTORIAL_TYPE
{
    T_BACAAT = 0x02,
}
