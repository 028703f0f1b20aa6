using UnityEngine;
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

    [Fact]
    public void The_video_poker_total_win_blinks_twice_and_hides()
    {
        TestHost.NewScene();
        var go = new GameObject("totalWin");
        var sprite = go.AddComponent<tk2dSprite>();
        go.AddComponent<VideoPokerTotalWin>();
        PlayerLoop.Frame(0.05f);

        TestHost.Frames(0.2f, 0.05f);
        Assert.Equal(1f, sprite.color.a, 2);
        TestHost.Frames(0.4f, 0.05f);
        Assert.True(go.activeSelf);
        TestHost.Frames(0.6f, 0.05f);
        Assert.False(go.activeSelf);

        // Shown again, it blinks again from the start.
        go.SetActive(true);
        PlayerLoop.Frame(0.05f);
        Assert.True(go.activeSelf);
        Assert.Equal(0.2f, sprite.color.a, 2);
    }
}
