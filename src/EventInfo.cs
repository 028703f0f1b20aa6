/// <summary>
/// The sit-down request's kinds as the hold'em seat button sends them: sitting down is the 1 every
/// table sends (MPCS_SitDownReq.Type.eSR_ADD), a plain seat with no automatic buy-in 0.
/// </summary>
public class EventInfo
{
    public enum eSatTableType
    {
        REQ_SAT_DOWN = 1,
    }

    public enum eExecSitDownType
    {
        REQ_NORMAL_USER = 0,
    }
}
