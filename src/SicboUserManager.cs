/// <summary>
/// The sic bo table's seat definitions: the seat states the server sends (FPDefine.MD_ST_*).
/// </summary>
public class SicboUserManager
{
    public enum eSEAT_STATE : uint
    {
        EMPTY = FPDefine.MD_ST_NONE,
        SITDOWN = FPDefine.MD_ST_SITDOWN,
    }
}
