/// <summary>
/// Hold'em check options a player sets ahead: wait for the big blind.
/// </summary>
public enum HGS_HO_CHECKOPTION_CODE
{
    HGS_HO_AUTO_WAIT_FOR_BB = 1,
}
