/// <summary>
/// Holds seat and hand limits, button and state bit flags, and static helpers that turn a card byte
/// into a rank from 1 to 10, with isAce, isTen and CardScore all built on CardNumber.
/// </summary>
public class FPDefineBJ
{
    public const int BJ_MAX_SEAT = 6;
    public const int BJ_MAX_CARD_LIST = 11;
    public const int BJ_MAX_SPLIT_COUNT = 2;
    public const int BJ_MAX_AREA_COUNT = 3;
    public const int BJ_SOCIAL_LIMIT_TIME = 600;

    /// <summary>
    /// Each button value is a single distinct bit from 1 to 64, so several can be OR-ed into one
    /// mask and each tested with a bitwise AND.
    /// </summary>
    public const int MD_BTN_NONE = 0;
    public const int MD_BTN_HIT = 1;//    (0x01)//HIT
    public const int MD_BTN_STAND = 2;//    (0x02)//STAND
    public const int MD_BTN_DOUBLE = 4;//    (0x04)//DOUBLE
    public const int MD_BTN_SPLIT = 8;//    (0x08)//SPLIT
    public const int MD_BTN_INSURANCE = 16;//    (0x10)//INSURANCE
    public const int MD_BTN_EVENMONEY = 32;//    (0x20)//EVEN MONEY
    public const int MD_BTN_SKIP = 64;//    (0x40)//SKIP

    public const int BJ_STATE_NONE = 0;
    public const int BJ_STATE_BET = 1;
    public const int BJ_STATE_DEAL = 2;
    public const int BJ_STATE_INSURANCE = 4;
    public const int BJ_STATE_COMMAND = 8;
    public const int BJ_STATE_END = 16;

    /// <summary>
    /// Adding three distinct bits equals OR-ing them (2 + 4 + 8 = 14), so state &amp;
    /// BJG_STATE_PLAYING is nonzero in any of those three states.
    /// </summary>
    public const int BJG_STATE_PLAYING = (BJ_STATE_DEAL + BJ_STATE_INSURANCE + BJ_STATE_COMMAND);

    public const int BJ_BTN_BET1 = 0x01;
    public const int BJ_BTN_BET2 = 0x02;
    public const int BJ_BTN_BET3 = 0x04;
    public const int BJ_BTN_BET4 = 0x08;
    public const int BJ_BTN_BET5 = 0x10;
    public const int BJ_BTN_REBET = 0x20;
    public const int BJ_BTN_D_REBET = 0x40;
    public const int BJ_BTN_MAXBET = 0x80;

    public const int MD_BJ_HI_VERSION = 1;
    public const int MD_BJ_LO_VERSION = 207;

    /// <summary>
    /// Takes (card - 1) % 13 as a rank index and folds indexes 10 to 12 into 10, so card 1 gives 1,
    /// 14 gives 1, 13 gives 10 and 23 gives 10; a zero byte gives 0, since -1 % 13 is -1 in C#.
    /// </summary>
    public static int CardNumber(byte card)
    {
        return (10 <= ((card - 1) % 13)) ? 10 : (((card - 1) % 13) + 1);
    }
    public static bool isAce(byte card)
    {
        return 1 == CardNumber(card);
    }

    public static bool isTen(byte card)
    {
        // True for rank indexes 9 to 12, such as cards 10, 11, 12 and 13.
        return CardNumber(card) >= 10;
    }
    public static int CardScore(byte card)
    {
        // An ace scores 1 here, and any other ace value is left to the caller.
        int n = CardNumber(card);
        return (n >= 10) ? 10 : n;
    }
}
