/// <summary>
/// What the TOM top board refreshes: the jackpot (the room's status notice of type 4, as
/// MPSC_R_STATUS_INFO.Type.eSI_JACKPOT_MONEY).
/// </summary>
public enum eRefreshType
{
    Jackpot = 4,
}
