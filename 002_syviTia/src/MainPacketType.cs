/// <summary>
/// Packet families of the poker tables: the table game family (19).
/// </summary>
public enum MainPacketType
{
    P_GAME = 19,
}
