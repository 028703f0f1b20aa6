/// <summary>
/// Baccarat table definitions: the manual sit-down without buy-in option, and the achievement share types (4 the big win
/// shown to all, 1 one shown to the user).
/// </summary>
public enum BD
{
    NO_BUYIN_OPTION = 0,
    BD_MANUAL_SIT_DOWN = 1,
    BD_ACHIEVE_OPEN_USER = 1,
    BD_ACHIEVE_OPEN_ALL = 4,
}
