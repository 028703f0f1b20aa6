/// <summary>
/// Double-up sounds of the EQ machine, as indexes into the scene's sound player list.
/// </summary>
public enum EQSEType
{
    COIN_IN = 41,
    BONUS_OPEN = 42,
    BONUS_CLICK = 43,
    BONUS_OBJ_IN = 44,
    BONUS_OBJ_IN_2 = 45,
    BONUS_HUSBAND = 46,
    BONUS_HUSBAND_2 = 47,
    BONUS_WIFE = 48,
    BONUS_WIFE_2 = 49,
    BONUS_WIN = 50,
    BONUS_WIN_2 = 51,
    BONUS_LOSE = 52,
    BONUS_LOSE_2 = 53,
    BONUS_RESULT = 54,
}
