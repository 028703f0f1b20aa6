/// <summary>
/// The bingo requests the table sends (FPPacketBG tags).
/// </summary>
public enum EBingoPacket
{
    MPCS_BG_CHECK_INDEX = FPPacketBG.MPCS_BG_CHECK_INDEX_TAG,
    MPBT_BG_NEXT_GAME = FPPacketBG.MPBT_BG_NEXT_GAME_TAG,
    MPCS_BGIDX_BUY_BOARDS = FPPacketBG.MPCS_BGIDX_BUY_BOARDS_TAG,
}
