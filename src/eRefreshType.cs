/// <summary>
/// What the TOM top board refreshes: the jackpot (the room's status notice of that type).
/// </summary>
public enum eRefreshType
{
    Jackpot = (int)MPSC_R_STATUS_INFO.Type.eSI_JACKPOT_MONEY,
}
