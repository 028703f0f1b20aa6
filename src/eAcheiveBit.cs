/// <summary>
/// Jackpot bits of a Kitties achievement's share type (the electric one and the four jackpots).
/// </summary>
public enum eAcheiveBit
{
    electric = (int)eNetAchieveBit.JACKPOT_TOUCH,
    mini = (int)eNetAchieveBit.JACKPOT_MINI,
    minor = (int)eNetAchieveBit.JACKPOT_MINOR,
    major = (int)eNetAchieveBit.JACKPOT_MAJOR,
    grand = (int)eNetAchieveBit.JACKPOT_GRAND,
}
