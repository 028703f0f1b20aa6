/// <summary>
/// Mark bits of a GOF result cell (ME_SL90_MARK): a winning symbol, a wild, a bonus, a wild
/// waiting for the bonus, and a symbol that plays its animation.
/// </summary>
public enum eObjMark
{
    Main = (int)ME_SL90_MARK.NORMAL,
    Wild = (int)ME_SL90_MARK.WILD,
    Bonus = (int)ME_SL90_MARK.BONUS,
    WildWaitBonus = (int)ME_SL90_MARK.RESPIN,
    AniPlay = (int)ME_SL90_MARK.JACKPOT,
}
