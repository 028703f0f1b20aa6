/// <summary>
/// Symbol ids of the WOJ reels: the blank, the bonus, and the right button.
/// </summary>
public enum WOJ_SYMBOL
{
    BLANK = 0,
    BONUS = 10,
    RIGHT_BUTTON = 11,
}
