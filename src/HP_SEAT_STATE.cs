/// <summary>
/// Hold'em seat states (FPDefine.MD_ST_*): taking part in the hand.
/// </summary>
public enum HP_SEAT_STATE : uint
{
    E_HOLDEM_SS_PLAYING = FPDefine.MD_ST_SITPLAY,
}
