/// <summary>
/// The social-system requests a table sends (HPD_CASINO_SYS tags).
/// </summary>
public enum ESocialPacket
{
    MPCS_SOCIAL_INFO_REQ = FPPacket.MPCS_SOCIAL_INFO_REQ_TAG,
}
