/// <summary>
/// JB reel definitions: the mark bits of a result cell (ME_SL78_MARK), the bonus symbol, and the
/// last card symbol.
/// </summary>
public class GameConfig
{
    public enum symbolMarks
    {
        NROMAL_EARNING = (int)ME_SL78_MARK.NORMAL,
        CENTRAL = (int)ME_SL78_MARK.WILD,
        SCATTER = (int)ME_SL78_MARK.SCATTER,
        BONUS = (int)ME_SL78_MARK.BONUS,
        JACKPOT = (int)ME_SL78_MARK.JACKPOT,
    }

    public enum lineTypes
    {
        BONUS = (int)ME_SL78_SPECIAL_SYMBOL.BONUS,
    }

    // The card symbols (drawn larger) end here.
    public enum symbols
    {
        DIAMOND = 4,
    }
}
