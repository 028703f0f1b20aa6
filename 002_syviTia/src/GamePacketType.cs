/// <summary>
/// Requests of the table game packet family (MainPacketType.P_GAME).
/// </summary>
public enum GamePacketType
{
    MP_GAME_SITDOWN_C_S_REQ = 49,
}
