/// <summary>
/// Packet families of the hold'em tables (FPPacketHO): the quick hold'em and the server hold'em.
/// </summary>
public enum PROTOCOL_TYPE
{
    HW_SERVER_HOLDEM = FPPacketHO.HPD_HO,
    HW_QUICKHOLDEM = FPPacketHO.HPD_QHO,
}
