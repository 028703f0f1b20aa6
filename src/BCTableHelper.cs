/// <summary>
/// Definitions of the baccarat table (FPPacketBC): the bet target bits, the chip bits of a bet,
/// the special selection flags, the result's pair bits, the card value of a card not drawn, and
/// the betting spots.
/// </summary>
public class BCTableHelper
{
    // wBetTarget bits.
    public const int BC_BET_TARGET_PLAYER = 1;
    public const int BC_BET_TARGET_BANKER = 2;
    public const int BC_BET_TARGET_TIE = 4;
    public const int BC_BET_TARGET_PPAIR = 8;
    public const int BC_BET_TARGET_BPAIR = 16;

    // Pair bits of a result and of the history (as BaccaratManager and BCCardShower read them).
    public const int BET_PLAYER_PAIR = 0x10;
    public const int BET_BANKER_PAIR = 0x08;

    // wMoneyType: one bit per chip, or one of the requests below.
    public const int BETTING_TYPE_1X = 1;
    public const int BETTING_TYPE_2X = 2;
    public const int BETTING_TYPE_4X = 4;
    public const int BETTING_TYPE_8X = 8;
    public const int BETTING_TYPE_16X = 16;
    public const int BC_RES_REBET_FLAG = 64;
    public const int BC_RES_REBET_DOUBLE_FLAG = 128;
    public const int BC_RES_TIME_OUT_FLAG = 256;

    // A third card of this value was not drawn.
    public const int BC_RESULT_CANCEL_CARD = 0x80;

    public enum ePositionIndex
    {
        PLAYER = 0,
        BANKER,
        TIE,
        PLAYER_PAIR,
        BANKER_PAIR,
    }
}
