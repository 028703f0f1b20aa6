/// <summary>
/// Seat states the server sends (FPDefine.MD_ST_*): seated and waiting for the next game.
/// </summary>
public enum N_SeatState : uint
{
    eSEAT_STATE_WAIT = FPDefine.MD_ST_SITDOWN,
}
