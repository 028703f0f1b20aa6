/// <summary>
/// Bonus game sounds of the Zeus machine, as indexes into the scene's sound player list.
/// </summary>
public enum SOUNDNUM
{
    BGM_ZEUSBONUS = 2,
    ZEUS_BONUSOPEN_SND = 20,
    ZEUS_BONUSSELECT_SND,
}
