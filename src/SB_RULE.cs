/// <summary>
/// Sizes of the sic bo table's packets: seats, bet places, dice and remembered games.
/// </summary>
public enum SB_RULE
{
    SEAT_MAX = FPDefineSB.SB_MAX_SEAT,
    BET_MAX = (int)ME_BetPlace.MAX,
    DICE_COUNT = 3,
    GAME_HISTORY_MAX = FPDefineSB.SB_MAX_LOG,
}
