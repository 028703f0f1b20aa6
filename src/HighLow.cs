/// <summary>
/// Card parts as CardDefine splits a card code: the suit (CX_CARD_SUIT) and the number
/// (CX_CARD_NUMBER, the face value less one).
/// </summary>
public class HighLow
{
    public enum ResultCardShape
    {
        CLOVER = CardDefine.CX_CARD_CLOVER,
        HEART = CardDefine.CX_CARD_HEART,
        DIAMOND = CardDefine.CX_CARD_DIAMOND,
        SPADE = CardDefine.CX_CARD_SPADE,
    }

    public enum ResultCardNumber
    {
        ACE = 0,
        JACK = 10,
        QUEEN = 11,
        KING = 12,
    }
}
