/// <summary>
/// Symbol ids of the JB machine (JBSymbol.symbolSprNames; ME_SL78_SPECIAL_SYMBOL).
/// </summary>
public class GameConfigBS
{
    public enum NumType
    {
        bonus = (int)ME_SL78_SPECIAL_SYMBOL.BONUS,
        scatter = (int)ME_SL78_SPECIAL_SYMBOL.SCATTER,
        wild_dragon_01 = (int)ME_SL78_SPECIAL_SYMBOL.WILD_x1,
        wild_dragon_04 = (int)ME_SL78_SPECIAL_SYMBOL.WILD_1x3,
    }
}
