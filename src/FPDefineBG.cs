/// <summary>
/// Compile-time sizes and limits for a 5-by-5 board of 25 cells whose center is index 12 (row 2,
/// column 2, counting from zero), plus seat, number and board counts and a high/low version pair.
/// </summary>
public class FPDefineBG
{
    public const int BG_MAX_SEAT = 12;
    public const int BG_SOCIAL_BINGO_COUNT = 40;
    public const int BG_MAX_NORMAL_NUMBER = 32;
    public const int BG_MAX_BONUS_NUMBER = 4;
    public const int BG_MAX_GOLDEN_NUMBER = 4;
    public const int BG_MAX_BOARDS_COUNT = 4;
    public const int BG_MAX_BETPERCARD_INDEX = 4;
    public const int BG_MAX_COLUMNS = 5;
    public const int BG_MAX_ROWS = 5;
    public const int BG_MAX_CELLS = 25;
    public const int BG_BINGO_LINE = 13;
    public const int BG_CENTER_CELL_INDEX = 12;
    public const int MD_BG_HI_VERSION = 1;
    public const int MD_BG_LO_VERSION = 207;
}
