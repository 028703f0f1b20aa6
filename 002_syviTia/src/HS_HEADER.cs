/// <summary>
/// High words (game families) of the packets the bingo table sends: the bingo game's own
/// (FPPacketBG.HPD_BG) and the casino's social system (HPD_CASINO_SYS).
/// </summary>
public class HS_HEADER
{
    public const int GAME_BINGO = FPPacketBG.HPD_BG;
    public const int GAME_SOCIAL = FPPacket.HPD_CASINO_SYS;
}
