using Xunit;

// The table games' shared card rules.
public class TableGameTests
{
    [Fact]
    public void A_card_number_splits_into_suit_and_rank_and_back()
    {
        // 1..13 clubs, 14..26 hearts, 27..39 diamonds, 40..52 spades; rank 0 is the ace.
        Assert.Equal((CardDefine.CX_CARD_CLOVER, 0), (CardDefine.CX_CARD_SUIT(1), CardDefine.CX_CARD_NUMBER(1)));
        Assert.Equal((CardDefine.CX_CARD_HEART, 12), (CardDefine.CX_CARD_SUIT(26), CardDefine.CX_CARD_NUMBER(26)));
        Assert.Equal((CardDefine.CX_CARD_SPADE, 12), (CardDefine.CX_CARD_SUIT(52), CardDefine.CX_CARD_NUMBER(52)));
        for (int card = 1; card <= CardDefine.CX_CARD_SET; card++)
            Assert.Equal(card, CardDefine.CX_MAKE_CARDNUM(CardDefine.CX_CARD_SUIT(card), CardDefine.CX_CARD_NUMBER(card)));
    }

    [Fact]
    public void Only_the_deck_and_the_two_jokers_are_cards()
    {
        Assert.True(CardDefine.IS_VALID_CX_CARD_INDEX(1));
        Assert.True(CardDefine.IS_VALID_CX_CARD_INDEX(52));
        Assert.True(CardDefine.IS_VALID_CX_CARD_INDEX(CardDefine.CX_CARD_JOKER_BLACK));
        Assert.True(CardDefine.IS_VALID_CX_CARD_INDEX(CardDefine.CX_CARD_JOKER_RED));
        Assert.False(CardDefine.IS_VALID_CX_CARD_INDEX(CardDefine.CX_CARD_NOTUSE));
        Assert.False(CardDefine.IS_VALID_CX_CARD_INDEX(53));
        Assert.False(CardDefine.IS_VALID_CX_CARD_INDEX(CardDefine.CX_CARD_BLANK));
    }
}
