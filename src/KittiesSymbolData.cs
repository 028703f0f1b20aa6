/// <summary>
/// Kitties reel definitions: the mark bits of a result cell, the kind of result a reel lands, and
/// the reel numbers.
/// </summary>
public class KittiesSymbolData
{
    // Mark bits of a cell, as the server sets them (ME_SL87_MARK), plus the client's own.
    public enum KittiesHide
    {
        MaskSymbolLine = (int)ME_SL87_MARK.NORMAL,
        MaskWild = (int)ME_SL87_MARK.WILD,
        MaskScatter = (int)ME_SL87_MARK.SCATTER,
        MaskBigScaleUpdown = 0x08,
        MaskTrans = (int)ME_SL87_MARK.VARIABLE,
        MaskSymbolBonus = (int)ME_SL87_MARK.JACKPOT,
        MaskWildBoxAni = 0x40,
    }

    // 0: the server's result is being landed, 1: a near-miss before it.
    public enum KittiesResultType
    {
        Normal = 0,
        FakeThrill = 1,
    }

    public enum RillLineId
    {
        Line1 = 1,
        Line2 = 2,
        Line3 = 3,
        Line4 = 4,
    }
}
