using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static NetworkTests;

// Blackjack, bingo and video poker: a round through each game's manager as the Player loads its
// scene, the requests its buttons send read off the game link, the answers written to the link and
// handed to the scene by NetworkManager as the network hands them.
public class TableGameTestsB : WorldTest
{
    const int Usn = 4321;

    // MS_SeatData: an empty seat, or the player seated (state 2) with these chips.
    static byte[] Seat(int usn, long chips) => GameLink.Body(new object[] { usn == 0 ? 0u : 2u, usn, chips, (byte)0, (byte)1, 0L,
        Text(usn == 0 ? "" : "Guest", 33), (byte)0, (byte)0, Text("", 3), (byte)0, 0, Text("", 51), (ushort)0 });

    // The managers' scene, then the game's scene added as the middle loading scene adds it, its
    // manager past Start, and the game link up (as the handshake's end leaves it). The level gauges read basic_info, as the start downloads it: level 1 of
    // the user and of the game.
    static GameLink Table(string scene)
    {
        TestHost.Started();
        DataHelper.Instance().Overwrite(new UserNo(Usn));
        TestHost.Downloaded("basic_info", "DROP TABLE IF EXISTS LEVEL_INFO; CREATE TABLE LEVEL_INFO (STD_LEVEL INTEGER, START_POINT INTEGER, END_POINT INTEGER);"
            + "DROP TABLE IF EXISTS GAME_LEVEL_INFO; CREATE TABLE GAME_LEVEL_INFO (GAME_LEVEL INTEGER, START_POINT INTEGER, END_POINT INTEGER);"
            + "INSERT INTO LEVEL_INFO VALUES (1, 0, 1000); INSERT INTO GAME_LEVEL_INFO VALUES (1, 0, 1000);");
        PlayerLoop.LoadScene("ManagerScene");
        PlayerLoop.Frame(0.02f);
        Application.LoadLevelAdditive(scene);
        TestHost.Frames(0.1f);
        var link = new GameLink();
        NetworkManager.getNetworker(1).CONNECTED = true;
        return link;
    }

    [Fact]
    public void Blackjack_sends_the_bet_from_the_deal_button_and_shows_the_hand_lost()
    {
        using GameLink link = Table("BlackJack");
        BJManager bj = BJManager.instance;
        long[] chips = { 100, 500, 1000, 5000, 10000 };
        link.Answer(FPPacketBJ.HPD_BJ, FPPacketBJ.MPSC_BJ_TABLE_INFO_TAG, 1u, 1, (sbyte)-1, 1000000L, (byte)1, chips.SelectMany(BitConverter.GetBytes).ToArray(),
            100L, 10000L, (ushort)600, 0u, 0L, (ushort)600, 0u, Enumerable.Range(0, 6).SelectMany(i => Seat(0, 0).Concat(new byte[8])).ToArray());
        link.Answer(FPPacket.HPD_PLAY, FPPacket.MPSC_SEAT_DOWN3_TAG, (sbyte)0, Seat(Usn, 1000000));
        link.Answer(FPPacketBJ.HPD_BJ, FPPacketBJ.MPSC_BJ_BET_REQ_TAG, new byte[24], 0x1Fu, 0);
        TestHost.Frames(1f);

        // The first chip (100) on the first area, then the deal: one chip of kind 1 on area 0.
        bj.SendMessage("OnDownChipSelection", GameObject.Find("BlackJack/0").GetComponent<tk2dUIItem>());
        var area = GameObject.Find("BlackJack/BettingArea0/BetArea").GetComponent<BJBetArea>();
        bj.SendMessage("OnClickBetChipArea", area.GetComponent<tk2dUIItem>());
        TestHost.Frames(0.5f);
        bj.OnClickDeal();
        Assert.Equal(new byte[] { 1, 0, 1, 0 }, link.Request(FPPacketBJ.HPD_BJ, FPPacketBJ.MPCS_BJ_BET_RES_TAG).Skip(HS_PK_HEADER.header_length));
        link.Request(FPPacketBJ.HPD_BJ, FPPacketBJ.MPCS_BJ_DEAL_REQ_TAG);

        // Five and six to the area, ten to the dealer; the area stands.
        link.Answer(FPPacketBJ.HPD_BJ, FPPacketBJ.MPSC_BJ_FIRST_CARD_INFO_TAG, new byte[] { 1, 0, 0, 10, 5, 6, 0, 0, 0, 0, 11, 0, 0 });
        link.Answer(FPPacketBJ.HPD_BJ, FPPacketBJ.MPSC_BJ_COMMAND_REQ_TAG, (byte)0, (byte)0, 3u);
        TestHost.Frames(4f);
        Assert.Equal("11", area.bundles[0].score.scoreTxt.text);
        bj.OnClickCommand(GameObject.Find("BtnStand").GetComponent<tk2dUIItem>());
        TestHost.Frames(0.1f);
        Assert.Equal(new byte[] { 0, 0, 2, 0, 0, 0 }, link.Request(FPPacketBJ.HPD_BJ, FPPacketBJ.MPCS_BJ_COMMAND_RES_TAG).Skip(HS_PK_HEADER.header_length));

        // The dealer's hidden four, the area lost with nothing paid, the round's result.
        link.Answer(FPPacketBJ.HPD_BJ, FPPacketBJ.MPSC_BJ_DEALERCARD_INFO_TAG, (byte)2, new byte[] { 10, 30, 0, 0, 0, 0, 0, 0, 0, 0, 0 });
        link.Answer(FPPacketBJ.HPD_BJ, FPPacketBJ.MPSC_BJ_PLACERESULT_INFO_TAG, (byte)0, (byte)0, (byte)ME_BJResult.LOSE, (byte)11, (byte)0, 0L, 0L);
        link.Answer(FPPacketBJ.HPD_BJ, FPPacketBJ.MPSC_BJ_RESULT_INFO_TAG, 1, 0L);
        TestHost.Frames(6f);
        Assert.Equal("14", GameObject.Find("/tk2dCamera/DealerArea/Result/playpos/2/s").GetComponentInChildren<BJScore>().scoreTxt.text);
        Assert.True(area.bundles[0].score.resultAni.gameObject.activeSelf);
        Assert.False(area.bundles[0].chipbundle.gameObject.activeSelf);
        Assert.Equal(999900L, bj.userInfoManager.myProfile.userAccount);
    }

    [Fact]
    public void Bingo_buys_the_boards_chosen_from_the_start_button_and_shows_the_result_when_the_balls_run_out()
    {
        using GameLink link = Table("Bingo");
        var obj = UnityEngine.Object.FindObjectOfType<BingoObjManager>();
        var boards = UnityEngine.Object.FindObjectOfType<BingoBoardManager>();
        long[] chips = { 100, 200, 500, 1000 };
        link.Answer(FPPacketBG.HPD_BG, FPPacketBG.MPSC_BG_OPTION_INFO_TAG, 1u, 1u, 1u, 1u);
        link.Answer(FPPacketBG.HPD_BG, FPPacketBG.MPSC_BG_TABLE_INFO_TAG, 1u, (byte)1, 0u, (byte)0, (ushort)1, (ushort)2, (ushort)5, (ushort)10,
            chips.SelectMany(BitConverter.GetBytes).ToArray(), new byte[4], new byte[] { 10, 30, 100 }, new byte[] { 1, 2, 3, 4, 5, 6 });
        link.Answer(FPPacket.HPD_PLAY, FPPacket.MPSC_SEATDOWN_CASINO_TAG, (sbyte)0, 2u, 0L, 1000000L, (byte)1, 0L, (byte)1, 0L);
        TestHost.Frames(0.5f);
        link.Request(FPPacket.HPD_CASINO_SYS, FPPacket.MPCS_SOCIAL_INFO_REQ_TAG);
        link.Request(FPPacketBG.HPD_BG, FPPacketBG.MPCS_BG_CHECK_INDEX_TAG);
        link.Answer(FPPacketBG.HPD_BG, FPPacketBG.MPSC_BG_INDEX_INFO_TAG, (byte)0, 0, 0);
        link.Answer(FPPacketBG.HPD_BG, FPPacketBG.MPBT_BG_NEXT_GAME_TAG);
        TestHost.Frames(1f);

        // The choice offered at level 1 with a million chips, two cards of 100; three are refused
        // below level 3 (the choice stays), one is taken.
        Assert.True(obj.boardSelectPopUI.activeSelf);
        foreach (int card in new[] { 2, 0 })
        {
            GameObject.Find("BingoObjManager/boardSelectGroup/board" + card + "/RadioBtn").SendMessage("ButtonClick");
            obj.onClickSelCard();
            Assert.Equal(card == 2 ? 1 : 0, obj.boardSelectGroup.SelectedIndex);
        }
        obj.onClickStartGame();
        TestHost.Frames(0.1f);
        Assert.Equal(new byte[] { 1, 0 }, link.Request(FPPacketBG.HPD_BG, FPPacketBG.MPCS_BGIDX_BUY_BOARDS_TAG).Skip(HS_PK_HEADER.header_length));
        Assert.Equal(999900L, GlobalData.g_lGameMoney);

        // Cards 1 to 25, 26 to 50, ... (the centre free), balls 1 to 36; the 32 balls are called 3 s
        // apart, the golden ball's offer passes, and the client tells the balls it used.
        byte[] cards = Enumerable.Range(0, 4).SelectMany(b => Enumerable.Range(1, 25).Select(n => (byte)(n == 13 ? 0 : b * 25 + n))).ToArray();
        link.Answer(FPPacketBG.HPD_BG, FPPacketBG.MPSC_BGIDX_START_GAME_TAG, (byte)1, (byte)0, new byte[6], cards, Enumerable.Range(1, 36).Select(n => (byte)n).ToArray());
        TestHost.Frames(100f, 0.5f);
        Assert.Equal(25, boards.boards[0].bingoCells[24].num);
        Assert.False(boards.boards[1].gameObject.activeSelf);
        Assert.Equal(new byte[] { 32, 0 }, link.Request(FPPacketBG.HPD_BG, FPPacketBG.MPCS_BGIDX_SELECT_CELL_TAG).Skip(HS_PK_HEADER.header_length));

        // No bingo, nothing paid: the card's line shows it.
        link.Answer(FPPacketBG.HPD_BG, FPPacketBG.MPSC_BGIDX_RESULT_INFO_TAG, new byte[4], new byte[32], new byte[4], 0L, 0L);
        TestHost.Frames(4f);
        Assert.True(obj.resultPopUI.activeSelf);
        Assert.Equal(new[] { "-", "" }, obj.bingoTxts.Take(2).Select(t => t.text).ToArray());
    }

    [Fact]
    public void Video_poker_deals_the_hands_chosen_from_the_deal_button_draws_around_the_held_card_and_ends_the_hand()
    {
        using GameLink link = Table("VideoPoker");
        var vp = UnityEngine.Object.FindObjectOfType<VideoPokerManager>();
        var obj = vp.GetComponent<VideoPokerObjManager>();
        long[] chips = { 100, 200, 500, 1000 };
        link.Answer(FPPacket.HPD_PLAY, FPPacket.MPSC_SEAT_DOWN3_TAG, (sbyte)1, Seat(Usn, 1000000));
        link.Answer(FPPacketVP.HPD_VP, FPPacketVP.MPSC_VP_TABLE_INFO_TAG, 1u, (byte)1, 0L, 1000000L, (byte)1, chips.SelectMany(BitConverter.GetBytes).ToArray(), 100L, 1000L,
            new byte[48], Enumerable.Range(0, 6).SelectMany(i => Seat(i == 1 ? Usn : 0, 1000000).Append((byte)0)).ToArray(), 1, (ushort)600, (ushort)600, 0L);
        link.Answer(FPPacketVP.HPD_VP, FPPacketVP.MPSC_VP_STANDBY_TAG, 1u);
        TestHost.Frames(2f);

        // A million chips in play take the highest chip a hundred times (1 000); the hand tab's
        // second choice, three hands.
        obj.onClickHands();
        GameObject.Find("VideoPoker/handTabObjs/bet1/RadioBtn").SendMessage("ButtonClick");
        obj.onSelectHandTap();
        vp.onClickDeal();
        TestHost.Frames(0.1f);
        Assert.Equal(new byte[] { 3, 3 }, link.Request(FPPacketVP.HPD_VP, FPPacketVP.MPCS_VP_BET_TAG).Skip(HS_PK_HEADER.header_length));
        link.Answer(FPPacketVP.HPD_VP, FPPacketVP.MPSC_VP_DEAL_TAG, new byte[] { 0, 14, 27, 40, 5 }, new byte[5], (byte)0, 2u, 999000L);
        TestHost.Frames(2f);

        // The third card held, the others drawn.
        vp.CardSelectBtn(new GameObject("holdcard2").AddComponent<tk2dUIItem>());
        vp.onClickDrawBT();
        TestHost.Frames(0.1f);
        Assert.Equal(new byte[] { 0, 0, 1, 0, 0 }, link.Request(FPPacketVP.HPD_VP, FPPacketVP.MPCS_VP_HOLD_AND_DRAW_TAG).Skip(HS_PK_HEADER.header_length));
        link.Answer(FPPacketVP.HPD_VP, FPPacketVP.MPSC_VP_RESULT_TAG, 0L, (byte)1, 1u, 999000L, new byte[] { 1, 2, 27, 3, 4 }, new byte[5], (byte)0, 0L);
        link.Answer(FPPacket.HPD_PLAY, FPPacket.MPSC_STAGE_CLEAR_TAG);
        TestHost.Frames(4f);

        // No hand, nothing won: the hand-over banner, the chips in play as the result gives them,
        // and the bet buttons back.
        Assert.Equal("video_handover", obj.SEObj.transform.Find("textSpr").GetComponent<tk2dSprite>().CurrentSprite.name);
        Assert.Equal(0f, obj.SEObj.transform.localPosition.x);
        Assert.Equal(0L, vp.totalWinchipUpdater.originalValue);
        Assert.Equal(999000L, GlobalData.g_lGameMoney);
        Assert.True(obj.betBt.activeSelf && obj.handBt.activeSelf);
    }
}
