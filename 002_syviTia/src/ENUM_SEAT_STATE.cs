/// <summary>
/// Seat states the server sends (FPDefine.MD_ST_*): seated and ready.
/// </summary>
public enum ENUM_SEAT_STATE
{
    SEAT_STATE_READY = FPDefine.MD_ST_SITDOWN,
}
