/// <summary>
/// Poker seat states (FPDefine.MD_ST_*): taking part in the hand.
/// </summary>
public enum e_SeatState : uint
{
    E_SS_PLAYING = FPDefine.MD_ST_SITPLAY,
}
