/// <summary>
/// Symbol ids of the TOM reels: the scatter and the house (bonus).
/// </summary>
public enum ENUM_symbolKind
{
    SCT = 11,
    HOUSE = 12,
}
