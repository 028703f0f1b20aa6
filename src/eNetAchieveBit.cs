/// <summary>
/// Jackpot bits of an achievement's share type, as the slot managers test them (2 and 256 to
/// 2048).
/// </summary>
public enum eNetAchieveBit
{
    JACKPOT_TOUCH = 2,
    JACKPOT_MINI = 256,
    JACKPOT_MINOR = 512,
    JACKPOT_MAJOR = 1024,
    JACKPOT_GRAND = 2048,
}
