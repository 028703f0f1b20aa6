/// <summary>
/// Symbol ids of the GOF machine (GOFSymbol.symbolSprNames; the specials follow
/// ME_SL90_SPECIAL_SYMBOL): A is the last card symbol, Robert the last plain one, DragonBall the
/// three-cell picture.
/// </summary>
public enum eSLOT_BIG_SYMBOL_TYPE
{
    A = 3,
    Robert = 8,
    CrestCoin = (int)ME_SL90_SPECIAL_SYMBOL.JACKPOT,
    Wild = (int)ME_SL90_SPECIAL_SYMBOL.WILD,
    Bonus = (int)ME_SL90_SPECIAL_SYMBOL.BONUS,
    DragonBall = 13,
}

/// <summary>
/// GOF ids only the client uses: the bonus, and the four dragon-ball wilds the reels count.
/// </summary>
public enum eSLOT_BIG_SYMBOL_TYPE_CLIENT
{
    Bonus = (int)ME_SL90_SPECIAL_SYMBOL.BONUS,
    DragonBall1 = 16,
    DragonBall4 = 19,
}
