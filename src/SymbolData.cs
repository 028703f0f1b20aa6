/// <summary>
/// Symbol ids of the Kitties machine (KittiesSymbol.symbolSprNames): the three cats start at
/// SWORD, the specials follow ME_SL87_SPECIAL_SYMBOL.
/// </summary>
public class SymbolData
{
    public const int SWORD = 6;
    public const int T_BONUS = (int)ME_SL87_SPECIAL_SYMBOL.JACKPOT;
    public const int KITTIE_GLOBE = (int)ME_SL87_SPECIAL_SYMBOL.JACKPOT;
    public const int DRAGONWILD = (int)ME_SL87_SPECIAL_SYMBOL.WILD;
    public const int BLACKTIGERWILD = (int)ME_SL87_SPECIAL_SYMBOL.WILD;
    public const int T_SCATTER = (int)ME_SL87_SPECIAL_SYMBOL.SCATTER;
}
