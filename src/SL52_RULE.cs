/// <summary>
/// Sizes of the SL52 machine's packets (FPDefineSL52): reels, rows, pay lines and bet chips.
/// </summary>
public enum SL52_RULE
{
    MAX_REEL = FPDefineSL52.SL52_NUM_OF_WHEEL,
    MAX_HEIGHT = FPDefineSL52.SL52_VIEW_LINE,
    MAX_PAY_LINE = FPDefineSL52.SL52_MAX_PAYLINE,
    CHIP_MAX = (int)SL_RULE.CHIP_MAX,
}
