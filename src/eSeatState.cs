/// <summary>
/// Seat states the server sends (FPDefine.MD_ST_*): no one seated, and seated and ready.
/// </summary>
public enum eSeatState : uint
{
    NOT_SITED = FPDefine.MD_ST_NONE,
    READY = FPDefine.MD_ST_SITDOWN,
}
