/*
 * Tests the table games' shared rules: CardDefine's card numbering, sic bo and video poker packets
 * built byte by byte with ServerPacket or Written and read back through Received with each game's
 * header factory, the baccarat history and bead boards, a flying bet-chip animation and the video
 * poker total-win blink. The board tests build their objects by hand through HistoryBoard and set
 * private prefab and label fields by reflection. Frame-driven tests advance time with
 * TestHost.Frames and check the state at chosen points.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static NetworkTests;

// The table games' shared card rules.
public class TableGameTests : WorldTest
{
    [Fact]
    public void A_card_number_splits_into_suit_and_rank_and_back()
    {
        // 1..13 clubs, 14..26 hearts, 27..39 diamonds, 40..52 spades; rank 0 is the ace.
        Assert.Equal((CardDefine.CX_CARD_CLOVER, 0), (CardDefine.CX_CARD_SUIT(1), CardDefine.CX_CARD_NUMBER(1)));
        // 26 is the last heart (14 to 26), so its rank is 26 - 14 = 12; 52 is the last spade, also
        // rank 12.
        Assert.Equal((CardDefine.CX_CARD_HEART, 12), (CardDefine.CX_CARD_SUIT(26), CardDefine.CX_CARD_NUMBER(26)));
        Assert.Equal((CardDefine.CX_CARD_SPADE, 12), (CardDefine.CX_CARD_SUIT(52), CardDefine.CX_CARD_NUMBER(52)));
        // Every card from 1 to CX_CARD_SET must rebuild to the same number from its suit and rank.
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
        // Zero-based or out-of-deck values such as NOTUSE, 53 and BLANK are all rejected, while
        // both jokers pass.
        Assert.False(CardDefine.IS_VALID_CX_CARD_INDEX(CardDefine.CX_CARD_NOTUSE));
        Assert.False(CardDefine.IS_VALID_CX_CARD_INDEX(53));
        Assert.False(CardDefine.IS_VALID_CX_CARD_INDEX(CardDefine.CX_CARD_BLANK));
    }

    [Fact]
    public void The_sic_bo_round_arrives_with_the_dice_and_each_seats_win_by_bet_place()
    {
        // Per-seat, per-place arrays are flat and seat-major, so seat 1's BIG bet sits at index 1
        // * 35 + BIG.
        const int seats = 6, places = 35;
        // Writes n values f(0) to f(n-1), each as BitConverter's 8 bytes, in the order the packet
        // reads them.
        byte[] Longs(int n, Func<int, long> f) => Enumerable.Range(0, n).SelectMany(i => BitConverter.GetBytes(f(i))).ToArray();

        // The bets and the dice: the action id, every seat's bet per place, the accounts, three dice, the dice seat and force.
        byte[] select = ServerPacket(FPPacketSB.HPD_SB, FPPacketSB.MPSC_SB_SELECT_RESULT_TAG, BitConverter.GetBytes(77u),
            Longs(seats * places, i => i == 1 * places + (int)ME_BetPlace.BIG ? 500 : 0), Longs(seats, i => 1000 * i), new byte[] { 4, 5, 6, 2, 90 });
        // The flat bet list must come back as a [seat, place] array; seat 5's account is 1000 * 5
        // = 5000.
        var bets = Assert.IsType<MPSC_SB_SELECT_RESULT>(Received(select, FPPacketSB.CreateHeader));
        Assert.Equal(500, bets.n64Bet[1, (int)ME_BetPlace.BIG]);
        Assert.Equal(5000, bets.n64Account[5]);
        Assert.Equal(new byte[] { 4, 5, 6 }, bets.bSelectedDice);
        Assert.Equal((2, 90), (bets.cSeatIdxForDice, bets.bForceForDice));

        // The result: accounts, gains, each seat's multiplier per place, win streaks, the hot seat.
        byte[] wins = new byte[seats * places];
        // Seat 1 wins 2 on BIG and 6 on SUM_15; every other cell stays 0, which the SMALL check
        // confirms.
        wins[1 * places + (int)ME_BetPlace.BIG] = 2;
        wins[1 * places + (int)ME_BetPlace.SUM_15] = 6;
        byte[] result = ServerPacket(FPPacketSB.HPD_SB, FPPacketSB.MPSC_SB_RESULT_INFO_TAG,
            Longs(seats, i => 2000 + i), Longs(seats, i => i == 1 ? 1000 : 0), wins, new byte[] { 0, 3, 0, 0, 0, 0 }, new byte[] { 1 });
        var res = Assert.IsType<MPSC_SB_RESULT_INFO>(Received(result, FPPacketSB.CreateHeader));
        Assert.Equal((2, 6, 0), (res.bBetPotWin[1, (int)ME_BetPlace.BIG], res.bBetPotWin[1, (int)ME_BetPlace.SUM_15], res.bBetPotWin[1, (int)ME_BetPlace.SMALL]));
        // Seat 5's account is 2000 + 5 = 2005, seat 1 gained 1000, its streak byte is the 3 in {0,
        // 3, 0, 0, 0, 0}, and the final byte names seat 1 as the hot seat.
        Assert.Equal((2005L, 1000L, 3, 1), (res.n64Account[5], res.n64GainMoney[1], (int)res.bWinRelayCnt[1], (int)res.cHotPlayerSeatIdx));
    }

    [Fact]
    public void A_video_poker_draw_sends_the_held_cards_and_the_result_names_the_hand()
    {
        // As VideoPokerManager's draw button sends it: 1 for each held card.
        var draw = new MPCS_VP_HOLD_AND_DRAW { HWord = 0x100f, LWord = FPPacketVP.MPCS_VP_HOLD_AND_DRAW_TAG, bHoldSelect = new byte[] { 1, 0, 0, 1, 1 } };
        // The written header must carry HPD_VP at byte offset 2, and the body after header_length
        // must be exactly the five hold flags.
        byte[] raw = Written(draw);
        Assert.Equal((ushort)FPPacketVP.HPD_VP, BitConverter.ToUInt16(raw, 2));
        Assert.Equal(new byte[] { 1, 0, 0, 1, 1 }, raw.Skip(HS_PK_HEADER.header_length).ToArray());

        // Spade ranks 9 to 12 with the ace (rank 0) put first: the cards read back as ranks 0, 9,
        // 10, 11, 12.
        byte[] royal = Enumerable.Range(9, 4).Select(n => (byte)CardDefine.CX_MAKE_CARDNUM(CardDefine.CX_CARD_SPADE, n))
            .Prepend((byte)CardDefine.CX_MAKE_CARDNUM(CardDefine.CX_CARD_SPADE, 0)).ToArray();
        // Total win 400,000, a hand count of one (Assert.Single on VPRESULT matches it), table
        // state 3, in-play money 1,400,000, the five cards, their five flags, the hand type and
        // that hand's win.
        byte[] result = ServerPacket(FPPacketVP.HPD_VP, FPPacketVP.MPSC_VP_RESULT_TAG, BitConverter.GetBytes(400000L), new byte[] { 1 },
            BitConverter.GetBytes(3u), BitConverter.GetBytes(1400000L),
            royal, new byte[] { 1, 1, 1, 1, 1 }, new byte[] { (byte)MPSC_VP_RESULT.E_HAND_TYPE.ROYAL_FLUSH }, BitConverter.GetBytes(400000L));
        var res = Assert.IsType<MPSC_VP_RESULT>(Received(result, FPPacketVP.CreateHeader));
        Assert.Equal((400000L, 3u, 1400000L), (res.n64TotalWin, res.dwTableState, res.i64InPlayMoney));
        VP_RESULT hand = Assert.Single(res.VPRESULT);
        Assert.Equal(MPSC_VP_RESULT.E_HAND_TYPE.ROYAL_FLUSH, (MPSC_VP_RESULT.E_HAND_TYPE)hand.bHands);
        Assert.Equal(new[] { 0, 9, 10, 11, 12 }, hand.bResultCards.Select(c => CardDefine.CX_CARD_NUMBER(c)).ToArray());
        Assert.Equal(400000L, hand.n64Win);
    }

    // The baccarat room's history board as the table sets it up: a point prefab (with its pair
    // mark), the content the points go under, and the tk2d scroll it keeps in view.
    static (BaccaraOneHistory board, Transform content) HistoryBoard()
    {
        // Starts from a new scene so objects from earlier tests are not picked up by the board.
        TestHost.NewScene();
        var pointPre = new GameObject("hisPoint");
        pointPre.AddComponent<tk2dSprite>();
        var pair = new GameObject("pairBg");
        pair.AddComponent<tk2dSprite>();
        pair.transform.parent = pointPre.transform;
        pair.SetActive(false);

        var board = new GameObject("history").AddComponent<BaccaraOneHistory>();
        // The board reads its points from this private prefab field; each point is checked as a
        // child carrying its sprite and a pairBg child.
        typeof(BaccaraOneHistory).GetField("hisPointPre", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(board, pointPre);
        board.pointContent = new GameObject("pointContent");
        board.scrollArea = new GameObject("scroll").AddComponent<tk2dUIScrollableArea>();
        board.scrollAdd = new GameObject("scrollAdd").AddComponent<N_TkScrollAdd>();
        board.scrollAdd.scrollArea = board.scrollArea;
        board.scrollAdd.transform.parent = board.scrollArea.transform;
        // One frame lets the components' first-frame setup run with every field already set.
        PlayerLoop.Frame(0.02f);
        return (board, board.pointContent.transform);
    }

    /// <summary>
    /// Gives a point as its sprite name plus local x and y, so a whole column can be compared as
    /// strings.
    /// </summary>
    static string Point(Transform content, int i)
    {
        Transform p = content.GetChild(i);
        return p.GetComponent<tk2dSprite>().CurrentSprite.name + "@" + p.localPosition.x + "," + p.localPosition.y;
    }

    [Fact]
    public void The_baccarat_history_runs_a_side_down_its_column_and_starts_a_column_on_a_change()
    {
        var (board, content) = HistoryBoard();
        // The first banker carries the pair flag, so only cell 0 shows pairBg with the PP sprite.
        // Cells are 20 apart: a tie stays in the current column at (0, -40), and each change of
        // side opens the next column, at x = 20 and then x = 40.
        board.AddHistoryItem((int)Common.Baccarat.Result.BankerWin, true, false);
        board.setBankerWin();
        board.setTie();
        board.setPlayerWin();
        board.setPlayerWin();
        board.setBankerWin();

        Assert.Equal(new[] { "room_history_BW@0,0", "room_history_BW@0,-20", "room_history_tie@0,-40",
            "room_history_PW@20,0", "room_history_PW@20,-20", "room_history_BW@40,0" },
            Enumerable.Range(0, content.childCount).Select(i => Point(content, i)).ToArray());
        Transform pair = content.GetChild(0).Find("pairBg");
        Assert.True(pair.gameObject.activeSelf);
        Assert.Equal("room_history_PP", pair.GetComponent<tk2dSprite>().CurrentSprite.name);
        Assert.False(content.GetChild(1).Find("pairBg").gameObject.activeSelf);
    }

    [Fact]
    public void A_baccarat_streak_longer_than_the_column_turns_right_along_the_bottom_row()
    {
        var (board, content) = HistoryBoard();
        // A column holds six cells (y from 0 down to -100); the sixth win sits at (0, -100), and
        // the seventh and eighth turn right along that row to x = 20 and x = 40.
        for (int i = 0; i < 8; i++) board.setPlayerWin();
        Assert.Equal("room_history_PW@0,-100", Point(content, 5));
        Assert.Equal("room_history_PW@20,-100", Point(content, 6));
        Assert.Equal("room_history_PW@40,-100", Point(content, 7));

        // The next banker opens the second column, whose top is still free.
        board.setBankerWin();
        // The streak used only the bottom row of the second column, so its top at (20, 0) is free
        // for the banker.
        Assert.Equal("room_history_BW@20,0", Point(content, 8));
    }

    [Fact]
    public void The_baccarat_bead_board_counts_results_and_drops_its_oldest_column_when_full()
    {
        var (oneHistory, _) = HistoryBoard();
        var list = new GameObject("historyList").AddComponent<BC5HistoryList>();
        list.oneHistory = oneHistory;
        var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
        var cell = new GameObject("cell");
        cell.AddComponent<tk2dSprite>();
        var pair = new GameObject("pairBg");
        pair.AddComponent<tk2dSprite>();
        pair.transform.parent = cell.transform;
        pair.SetActive(false);
        // The cell prefab and the three count labels are private, so they are set by reflection.
        typeof(BC5HistoryList).GetField("prefab", flags).SetValue(list, cell);
        var labels = new[] { "lblBanker", "lblPlayer", "lblTie" }.Select(n =>
        {
            var label = new GameObject(n).AddComponent<tk2dTextMesh>();
            typeof(BC5HistoryList).GetField(n, flags).SetValue(list, label);
            return label;
        }).ToArray();

        int[] codes = { (int)Common.Baccarat.Result.BankerWin, (int)Common.Baccarat.Result.PlayerWin, (int)Common.Baccarat.Result.Tie };
        // 66 items cycling banker, player and tie make 22 of each and fill 11 columns of 6. Item 7
        // (7 % 3 = 1, a player) carries the third flag and lands at column 1, row 1, which is (20,
        // -20), with the BP pair sprite.
        for (int i = 0; i < 66; i++) list.AddHistoryItem(codes[i % 3], false, i == 7);
        Assert.Equal("room_history_P@20,-20", Name(list.historyArray[1, 1]));
        Assert.Equal("room_history_BP", list.historyArray[1, 1].transform.Find("pairBg").GetComponent<tk2dSprite>().CurrentSprite.name);

        // The 67th item (66 % 3 = 0, a banker) overflows the 11 columns; a frame passes before the
        // labels are read.
        list.AddHistoryItem(codes[66 % 3], false, false);
        PlayerLoop.Frame(0.02f);
        // Counts include the dropped column: banker 23, player 22, tie 22.
        Assert.Equal(new[] { "23", "22", "22" }, labels.Select(l => l.text).ToArray());
        // Dropping the oldest column's 6 cells leaves 66 - 6 + 1 = 61 children.
        Assert.Equal(61, list.transform.childCount);
        // Columns shift one to the left: item 7 moves from (20, -20) to (0, -20), and the new
        // banker opens column 10 at x = 10 * 20 = 200.
        Assert.Equal("room_history_P@0,-20", Name(list.historyArray[0, 1]));
        Assert.Equal("room_history_B@200,0", Name(list.historyArray[10, 0]));
    }

    static string Name(GameObject g) =>
        g.GetComponent<tk2dSprite>().CurrentSprite.name + "@" + g.transform.localPosition.x + "," + g.transform.localPosition.y;

    [Fact]
    public void A_bet_flies_as_chips_of_its_leading_digits_and_they_fade_after_the_flight()
    {
        TestHost.NewScene();
        var chip = new GameObject("chipUnit");
        chip.AddComponent<UISprite>();
        chip.AddComponent<TweenPosition>();
        chip.AddComponent<TweenAlpha>();
        chip.AddComponent<ChipUnit>();
        var go = new GameObject("betChipAni");
        go.AddComponent<TweenPosition>();
        var ani = go.AddComponent<BetChipAni>();
        ani._objChipUnit = chip;
        PlayerLoop.Frame(0.02f);

        // A bet of 4500 is checked as four chip_3 sprites for its 4 followed by five chip_2
        // sprites for its 5. The 20 sprites counted include disabled ones, found through
        // GetComponentsInChildren(true).
        ani.EvtBetChipAni_Play(Vector3.zero, new Vector3(100, 50, 0), 4500);
        UISprite[] chips = go.GetComponentsInChildren<UISprite>(true);
        Assert.Equal(20, chips.Length);
        Assert.Equal(Enumerable.Repeat("chip_3", 4).Concat(Enumerable.Repeat("chip_2", 5)).ToArray(),
            chips.Where(c => c.enabled).Select(c => c.spriteName).ToArray());

        // After 0.6 seconds every chip has faded out. After 0.5 more, the carrier object itself
        // has reached the target (100, 50, 0).
        TestHost.Frames(0.6f);
        Assert.DoesNotContain(chips, c => c.enabled);
        TestHost.Frames(0.5f);
        Assert.Equal(new Vector3(100, 50, 0), go.transform.localPosition);
    }

    [Fact]
    public void The_video_poker_total_win_blinks_twice_and_hides()
    {
        TestHost.NewScene();
        var go = new GameObject("totalWin");
        var sprite = go.AddComponent<tk2dSprite>();
        go.AddComponent<VideoPokerTotalWin>();
        PlayerLoop.Frame(0.05f);

        // In 0.05-second frames: full alpha at 0.2 seconds, still shown at 0.6 seconds in total,
        // and hidden by 1.2 seconds.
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
        // One frame after it is shown again, alpha is back at 0.2, so the blink restarts instead
        // of resuming.
        Assert.Equal(0.2f, sprite.color.a, 2);
    }
}
