/// <summary>
/// Cards are encoded as ints. 1 to 52 are the regular cards (13 per suit, clover first), 129 and
/// 130 are jokers, and 0 and 128 are not cards.
/// </summary>
public class CardDefine
{
    public const int CX_CARD_NOTUSE            = 0; 
    public const int CX_CARD_STARTNO           = 1; //  카드 표현을 위한 시작위치

    //중복되면 안될 항목
    public const int CX_CARD_BLANK			   = 128; // 비활성 카드

    public const int CX_CARD_JOKER_BLACK       = 129; // 조커 Black
    public const int CX_CARD_JOKER_RED         = 130; // 조커 Red

    public const int CX_CARD_TOTAL             = 54; //총 카드 개수..
    public const int CX_CARD_SET               = 52; // 52카드..

    public const int CX_CARD_CLOVER            = 0 ;  //! 클로버
    public const int CX_CARD_HEART             = 1 ; //! 하트
    public const int CX_CARD_DIAMOND           = 2;  //! 다이아몬드
    public const int CX_CARD_SPADE             = 3 ; //! 스페이드

    public const int CX_CARD_SUIT_JOKER        = 4; // 조커


    /// <summary>
    /// 슈트 가져오기
    /// </summary>
    /// <param name="x"></param>
    /// <returns></returns>
    public static int CX_CARD_SUIT(int x)
    {
        return ((x - 1) % CX_CARD_SET) / 13;
    }

    /// <summary>
    /// 숫자 가져오기
    /// </summary>
    /// <param name="x"></param>
    /// <returns></returns>
    public static int CX_CARD_NUMBER(int x)
    {
        return (x - 1) % 13;
    }

    /// <summary>
    /// The inverse of the two functions above. Example: suit 2 and number 0 give 2 * 13 + 1 = 27.
    /// </summary>
    public static int CX_MAKE_CARDNUM(int suit, int number)
    {
        return (suit * 13) + (number + 1);
    }

    /// <summary>
    /// Accepts 1 to 52, 129 and 130. 0 (not used) and 128 (blank) are rejected.
    /// </summary>
    public static bool IS_VALID_CX_CARD_INDEX(int cd)
    {
        return (0 < cd && CX_CARD_SET >= cd)  // 일반 카드 범위이거나,.
            || (cd == CX_CARD_JOKER_BLACK) // 조커 Black
            || (CX_CARD_JOKER_RED == cd) ;  // 조커 Red
    }
}
