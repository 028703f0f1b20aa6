/// <summary>
/// Hold'em check options a player sets ahead: wait for the big blind; auto not play is the sit-out
/// that "I'm back" turns off (EventBetButtonController sends it as 2).
/// </summary>
public enum HGS_HO_CHECKOPTION_CODE
{
    HGS_HO_AUTO_WAIT_FOR_BB = 1,
    HGS_HO_AUTO_NOT_PLAY = 2,
}
