/// <summary>
/// Hold'em requests (FPPacketHO tags): the action, the show, the quick fold and the check option.
/// </summary>
public enum HGS_HO_PROTOCOL
{
    HGS_HO_REQ_CHECKOPTION_INFO = FPPacketHO.MPBT_HO_CHECKOPTION_INFO_TAG,
    HGS_HO_REQ_SELECT = FPPacketHO.MPCS_HO_SELECT_RES_TAG,
    HGS_HO_REQ_SHOW = FPPacketHO.MPCS_HO_SHOW_RES_TAG,
    HGS_HO_REQ_QUICKFOLD = FPPacketHO.MPCS_HO_QUICKFOLD_REQ_TAG,
}
