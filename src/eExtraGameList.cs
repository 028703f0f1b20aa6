/// <summary>
/// Kinds of the DF extra-game result (bType): free spins, bonus and re-spins ended.
/// </summary>
public enum eExtraGameList
{
    FreeSpinEndSummary = 1,
    BonusEndSummary = 2,
    ReSpinEndSummary = 3,
}
