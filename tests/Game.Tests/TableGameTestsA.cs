using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static NetworkTests;

// The table games' rounds through each game's manager, as the Player loads its scene.
public class TableGameTestsA : WorldTest
{
    static byte[] Many(int n, byte[] one) => Enumerable.Repeat(one, n).SelectMany(b => b).ToArray();

    // One seat's record (MS_SeatData): state, user, chips, nick.
    internal static byte[] Seat(uint state, int user, long chips, string nick) =>
        B(BitConverter.GetBytes(state), I32(user), I64(chips), B(1, 5), I64(0), Text(nick, 33), B(0, 0), Text("", 3), B(0), I32(0), Text("", 51), I16(0));

    // Loads the managers and the game's scene as the lobby's connect and the game link's answer do, for the user 70001.
    static GameObject Enter(string scene, byte gameType)
    {
        TestHost.Started();
        PlayerLoop.LoadScene("ManagerScene");
        // The game levels as the start downloads them into basic_info: the level gauge reads them at each stage end.
        using (var file = new CDATABASE_INFO("basic_info"))
        {
            file.sqlite.NonQuery("DROP TABLE IF EXISTS GAME_LEVEL_INFO;");
            file.sqlite.NonQuery("CREATE TABLE GAME_LEVEL_INFO (GAME_LEVEL INTEGER, START_POINT INTEGER, END_POINT INTEGER, BONUS_POINT INTEGER);");
            file.sqlite.NonQuery("INSERT INTO GAME_LEVEL_INFO VALUES (0, 0, 1000, 0), (1, 1000, 5000, 100);");
        }
        AndroidManager.Instance.sqlitemanager.Init("basic_info");
        DataHelper.Instance().Overwrite<UserNo>(new UserNo(70001));
        DataHelper.Instance().Overwrite<TargetGameTable>(new TargetGameTable(0, 0, TargetGameTable.eJoinType.ROOM_CONNECT_JOIN, 0));
        LobbyManager.Instance.bGameType = gameType;
        Application.LoadLevelAdditive(scene);
        GameObject root = GameObject.Find(scene);
        TestHost.Frames(0.1f);
        return root;
    }

    // Baccarat entered, its table: bets 100 to 100 000, chips 100 to 10 000, 15 s to bet; every seat empty.
    static BCGameManager BaccaratTable()
    {
        var m = Enter("Baccarat", 51).GetComponent<BCGameManager>();
        SceneManager.Instance._eSceneState = SceneManager.eScene.BCGame; // as the game link's answer sets it: the manager takes packets only there
        m.OnPacket(Popped(FPPacketBC.HPD_BC, FPPacketBC.MPSC_BC_TABLE_OPTION_TAG, B(12, 51, 0), I64(100), I64(100000), I64(100), I64(500), I64(1000), I64(5000), I64(10000), I16(60), I32(0), B(15, 3)));
        m.OnPacket(Popped(FPPacketBC.HPD_BC, FPPacketBC.MPSC_BC_TABLE_INFO2_TAG, I32(1), I32(0), I32(1), B(1, 0xFF), I64(100000), I64(0), I16(0), B(0), I32(0),
            Many(12, Seat(0, 0, 0, "")), B(0x80, 0x80, 0x80, 0x80, 0x80, 0x80), Many(60, I64(0)), new byte[12], B(0xFF), new byte[64]));
        TestHost.Frames(0.2f);
        return m;
    }

    [Fact]
    public void A_baccarat_round_takes_the_bets_from_the_place_button_refuses_one_over_the_limit_and_deals_the_cards()
    {
        var m = BaccaratTable();
        // Seated at 3 with the chips brought in, then the stage's start and betting time.
        m.OnQuickPacket(Popped(FPPacket.HPD_PLAY, FPPacket.MPSC_SEAT_DOWN3_TAG, B(3), Seat(2, 70001, 100000, "me")));
        m.OnPacket(Popped(FPPacket.HPD_SYS, FPPacket.MPSC_CHANGE_ACCOUNT_TAG, I64(-100000), I64(100000)));
        m.OnPacket(Popped(FPPacket.HPD_PLAY, FPPacket.MPSC_STAGE_INFO_TAG, I32(7), B(0), I32(0)));
        m.OnPacket(Popped(FPPacket.HPD_PLAY, FPPacket.MPSC_TABLE_STATE_TAG, I32(1)));
        m.OnPacket(Popped(FPPacket.HPD_PLAY, FPPacket.MPSC_TABLE_STATE_TAG, I32(2)));
        m.OnPacket(Popped(FPPacketBC.HPD_BC, FPPacketBC.MPSC_BC_SELECT_REQ_TAG, B(3), I32(99), Many(5, I64(0))));
        m.OnPacket(Popped(FPPacket.HPD_PLAY, FPPacket.MPSC_TIME_INFO_TAG, B(1, 3, 0xFF)));
        TestHost.Frames(0.2f);
        Assert.Equal(3, GlobalData.g_bMySeat);

        // Five 100 chips on the player (the place pressed and released); a level-1 player may bet
        // five times the table's smallest bet, so the sixth is refused with a toast and not sent.
        UIEventTrigger.current = Resources.Load<UIEventTrigger>("btn_player");
        for (int i = 0; i < 5; i++) { m.SendMessage("OnPressBetting"); m.SendMessage("OnReleaseBetting"); }
        int toasts = UnityEngine.Object.FindObjectsOfType<N_ToastMsg>().Length;
        m.SendMessage("OnPressBetting");
        UIEventTrigger.current = null;
        Assert.Equal((500L, 99500L), (m.bettedMoney, GlobalData.userTotalPlayingAccount));
        Assert.Equal(toasts + 1, UnityEngine.Object.FindObjectsOfType<N_ToastMsg>().Length);

        // The bet time runs out; the bets (a seat's are tie, banker, player, banker pair, player
        // pair), the cards (player king of clubs and king of hearts, banker ace and seven of
        // diamonds, no third cards), the banker's win with the player's pair (2 | 16) and the seat's gain.
        TestHost.Frames(3.5f);
        m.OnPacket(Popped(FPPacketBC.HPD_BC, FPPacketBC.MPSC_BC_SELECT_RESULT_TAG, Many(17, I64(0)), I64(500), Many(42, I64(0)), Many(3, I64(0)), I64(99500), Many(8, I64(0))));
        m.OnPacket(Popped(FPPacketBC.HPD_BC, FPPacketBC.MPSC_BC_CARDDEAL_INFO_TAG, B(27, 33, 0x80, 13, 26, 0x80, 18)));
        m.OnPacket(Popped(FPPacketBC.HPD_BC, FPPacketBC.MPSC_BC_RESULT_INFO_TAG, Many(15, I64(0)), I64(1000), Many(8, I64(0)), new byte[60], new byte[12], B(0xFF)));
        m.OnPacket(Popped(FPPacket.HPD_PLAY, FPPacket.MPSC_STAGE_END_REQ_TAG));
        TestHost.Frames(15f);
        Assert.Equal(new[] { "ck", "hk", "da", "d7" }, new[] { m.cardResult.pCard[0], m.cardResult.pCard[1], m.cardResult.bCard[0], m.cardResult.bCard[1] }.Select(c => c.spriteName).ToArray());
        Assert.Equal((1, "room_history_PP"), (m.historyList.iBanker, m.historyList.transform.Find("0 , 0/pairBg").GetComponent<tk2dSprite>().CurrentSprite.name));
        Assert.Equal("$ 1,000", m.winMoneyLabel.text);
    }

    [Fact]
    public void A_baccarat_result_shows_the_seats_balance_as_the_server_counts_it()
    {
        var m = BaccaratTable();
        m.OnQuickPacket(Popped(FPPacket.HPD_PLAY, FPPacket.MPSC_SEAT_DOWN3_TAG, B(3), Seat(2, 70001, 100000, "me")));
        m.OnPacket(Popped(FPPacket.HPD_SYS, FPPacket.MPSC_CHANGE_ACCOUNT_TAG, I64(-100000), I64(100000)));
        TestHost.Frames(0.2f);
        Assert.Equal(100000L, GlobalData.userTotalPlayingAccount);

        // The round's result: seat 3 won 1,000, its balance now 101,000 (n64Account, then n64Earn).
        m.OnPacket(Popped(FPPacketBC.HPD_BC, FPPacketBC.MPSC_BC_RESULT_INFO_TAG, Many(3, I64(0)), I64(101000), Many(8, I64(0)),
            Many(3, I64(0)), I64(1000), Many(8, I64(0)), new byte[60], new byte[12], B(0xFF)));
        TestHost.Frames(5f);
        Assert.Equal(101000L, GlobalData.userTotalPlayingAccount);
    }

    // Roulette entered, its table: bets 100 to 100 000, chips 100 to 10 000, 3 s to bet; every seat empty.
    static RouletteManager RouletteTable()
    {
        var m = Enter("Roulette", 14).GetComponent<RouletteManager>();
        m.OnPacket(Popped(FPPacketRL.HPD_RL, FPPacketRL.MPSC_RL_TABLE_OPTION_TAG, B(6, 14), I64(100), I64(100000), I64(100), I64(500), I64(1000), I64(5000), I64(10000), I16(60), I32(0), B(3, 3, 5, 5)));
        m.OnPacket(Popped(FPPacketRL.HPD_RL, FPPacketRL.MPSC_RL_TABLE_INFO_TAG, I32(1), I32(0), I32(1), B(1, 0xFF), I64(100000), I64(0), I16(0), B(0), I32(1),
            Many(6, Seat(0, 0, 0, "")), new byte[6], B(0xFF), I32(0), new byte[14], B(0xFF), Seat(0, 0, 0, ""), I64(0), new byte[100]));
        TestHost.Frames(0.2f);
        return m;
    }

    [Fact]
    public void A_roulette_round_takes_the_bets_from_the_spots_refuses_one_over_the_limit_shows_the_wheels_number_and_lights_the_won_straight()
    {
        var m = RouletteTable();
        // Seated at 2 with the chips brought in, then the stage's betting time.
        GameObject.Find("Users/user2").SendMessage("sitButtonClick");
        m.OnQuickPacket(Popped(FPPacket.HPD_PLAY, FPPacket.MPSC_SEAT_DOWN3_TAG, B(2), Seat(2, 70001, 100000, "me")));
        m.OnPacket(Popped(FPPacket.HPD_SYS, FPPacket.MPSC_CHANGE_ACCOUNT_TAG, I64(-100000), I64(100000)));
        m.OnPacket(Popped(FPPacket.HPD_PLAY, FPPacket.MPSC_STAGE_INFO_TAG, I32(7), B(0), I32(0)));
        m.OnPacket(Popped(FPPacket.HPD_PLAY, FPPacket.MPSC_TABLE_STATE_TAG, I32(4)));
        m.OnPacket(Popped(FPPacketRL.HPD_RL, FPPacketRL.MPSC_RL_SELECT_REQ_TAG, I32(99), B(0)));
        m.OnPacket(Popped(FPPacket.HPD_PLAY, FPPacket.MPSC_TIME_INFO_TAG, B(1, 3, 0xFF)));
        TestHost.Frames(0.2f);
        Assert.Equal(2, GlobalData.g_bMySeat);

        // A 100 chip on 14 and four on red; a level-1 player may bet five times the table's smallest
        // bet, so the sixth is refused with a toast and not sent.
        var red = GameObject.Find("gameBoard/red");
        GameObject.Find("gameBoard/14").SendMessage("onClickArea");
        for (int i = 0; i < 4; i++) red.SendMessage("onClickArea");
        int toasts = UnityEngine.Object.FindObjectsOfType<N_ToastMsg>().Length;
        red.SendMessage("onClickArea");
        Assert.Equal((500L, 99500L), (m.myTotalBet, GlobalData.userTotalPlayingAccount));
        Assert.Equal(toasts + 1, UnityEngine.Object.FindObjectsOfType<N_ToastMsg>().Length);

        // The bet time runs out; the wheel stops on 14, which marks its areas (14, second column and
        // dozen, low, even, red), nothing won; the stage ends.
        TestHost.Frames(3.5f);
        m.OnPacket(Popped(FPPacketRL.HPD_RL, FPPacketRL.MPSC_RL_SELECT_RESULT_TAG, I32(99), B(14), Many(6, I64(0))));
        m.OnPacket(Popped(FPPacketRL.HPD_RL, FPPacketRL.MPSC_RL_RESULT_INFO_TAG, Many(12, I64(0)), B(14, 2, 2, 1, 1, 1), new byte[6], B(0xFF), new byte[6]));
        m.OnPacket(Popped(FPPacket.HPD_PLAY, FPPacket.MPSC_STAGE_END_REQ_TAG));
        TestHost.Frames(12f);
        Assert.True(m.rouletteResultTxt.gameObject.activeSelf);
        Assert.Equal(("14", "roulette_number_bg2"), (m.rouletteResultTxt.text, m.rouletteResultBg.CurrentSprite.name));

        // Once the wheel has stopped the board slides back and the straight's win lights 14.
        TestHost.Frames(2.5f);
        Assert.Equal(-210.4f, m.GetComponent<RouletteObjManager>().gameBoardTran.localPosition.x, 2);
        Assert.True(m.gameBoard.BetAreaAniObjs[14].activeSelf && m.gameBoard.myWinAnis[0].activeSelf);
    }

    [Fact]
    public void A_roulette_seat_shows_its_next_players_rebuy_after_its_last_player_left_marked_bankrupt()
    {
        var m = RouletteTable();
        // Another player at 4 is marked bankrupt and leaves at once (the seat's leave is handled as it comes).
        m.OnQuickPacket(Popped(FPPacket.HPD_PLAY, FPPacket.MPSC_SEAT_DOWN3_TAG, B(4), Seat(2, 70002, 100000, "p2")));
        TestHost.Frames(0.2f);
        m.OnPacket(Popped(FPPacketRL.HPD_RL, FPPacketRL.MPSC_RL_ACCOUNT_ANI_TAG, B(0, 0, 0, 0, 2, 0)));
        m.OnPacket(Popped(FPPacket.HPD_PLAY, FPPacket.MPSC_SEAT_INFO_TAG, B(4), I32(0)));
        TestHost.Frames(0.5f);
        // The next player there rebuys: the seat plays its rebuy.
        m.OnQuickPacket(Popped(FPPacket.HPD_PLAY, FPPacket.MPSC_SEAT_DOWN3_TAG, B(4), Seat(2, 70003, 100000, "p3")));
        TestHost.Frames(0.2f);
        m.OnPacket(Popped(FPPacketRL.HPD_RL, FPPacketRL.MPSC_RL_ACCOUNT_ANI_TAG, B(0, 0, 0, 0, 1, 0)));
        TestHost.Frames(0.5f);
        var userAni = m.userInfoManager.getSeatData(4).transform.Find("profile/userAni").GetComponent<tk2dSpriteAnimator>();
        var clip = (tk2dSpriteAnimationClip)typeof(tk2dSpriteAnimator).GetField("currentClip", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(userAni);
        Assert.Equal("rebuy", clip?.name);
    }

    // One hold'em seat's record (MS_SEAT_INFO): state, user, chips, nick.
    static byte[] HSeat(uint state, int user, long chips, string nick) =>
        B(BitConverter.GetBytes(state), I32(user), I64(chips), B(1, 5), I64(0), Text(nick, 33), B(0, 0), Text("", 3), B(0), I32(0), I32(0), Text("", 51), I16(0));
    static byte[] Select(uint flags, long top, long bet, long raise, long maxRaise) =>
        B(BitConverter.GetBytes(flags), I64(top), I64(bet), I64(raise), I64(maxRaise), I64(0), I64(0), I64(0));
    const int HO = FPPacketHO.HPD_HO;
    const uint CHECK = 1 << 4, BET = 1 << 5, CALL = 1 << 6, RAISE = 1 << 7, FOLD = 1 << 10;

    [Fact]
    public void A_holdem_hand_calls_from_the_call_button_folds_on_the_flop_and_shows_the_pot_going_to_the_winner()
    {
        var m = Enter("Holdem", 1).GetComponent<QHGameScene>();
        var buttons = m._goBetEventController;
        void Hand(int hword, int lword, params byte[][] body) => m.SendMessage("OnPacket", Popped(hword, lword, body));
        // The table: nine seats, blinds 100/200; the stand-in's player at seat 4.
        Hand(HO, FPPacketHO.MPSC_HO_TABLE_OPTION_TAG, B(9, 1, 0), I64(100), I64(200), I16(100), B(15, 3), I16(200), I16(20));
        Hand(HO, FPPacketHO.MPSC_HO_TABLE_INFO_TAG, I32(1), I32(0), B(1, 0xFF), I64(100000), B(0), I32(0), B(0xFF, 0xFF, 0, 0),
            Many(4, HSeat(0, 0, 0, "")), HSeat(2, 9, 50000, "dealer"), Many(4, HSeat(0, 0, 0, "")), Many(9, new byte[3]), new byte[6], Many(18, I64(0)));
        TestHost.Frames(0.5f);
        // Seated at 0 with the chips brought in.
        GameObject.Find("_SitButton(Clone)").SendMessage("OnSitButtonClick");
        m.SendMessage("OnQuickPacket", Popped(FPPacket.HPD_PLAY, FPPacket.MPSC_SEAT_DOWN2_TAG, B(0), HSeat(2, 70001, 100000, "me")));
        Hand(FPPacket.HPD_SYS, FPPacket.MPSC_CHANGE_ACCOUNT_TAG, I64(-100000), I64(100000));
        // The hand: the blinds (the user small), the cards, the user's turn to call 100.
        Hand(FPPacket.HPD_PLAY, FPPacket.MPSC_STAGE_CLEAR_TAG);
        Hand(FPPacket.HPD_PLAY, FPPacket.MPSC_TABLE_STATE_TAG, I32(4));
        Hand(FPPacket.HPD_PLAY, FPPacket.MPSC_STAGE_INFO_TAG, I32(7), B(0), I32(1 | 1 << 4));
        Hand(HO, FPPacketHO.MPSC_HO_BLIND_INFO_TAG, B(0), I64(99900), I32(0), I64(100), I64(0), I64(100));
        Hand(HO, FPPacketHO.MPSC_HO_BLIND_INFO_TAG, B(4), I64(49800), I32(0), I64(200), I64(0), I64(200));
        Hand(HO, FPPacketHO.MPSC_HO_DEALTCARD_INFO_TAG, B(2, 0, 0), Many(3, new byte[3]), B(2, 0, 0), Many(4, new byte[3]));
        Hand(HO, FPPacketHO.MPSC_HO_PCARD_INFO_TAG, B(0), B(2, 1, 14));
        Hand(HO, FPPacketHO.MPSC_HO_SELECT_REQ_TAG, B(0), I64(99900), Select(CALL | RAISE | FOLD, 200, 100, 300, 99900), I32(5));
        Hand(FPPacket.HPD_PLAY, FPPacket.MPSC_TIME_INFO_TAG, B(1, 15, 0));
        TestHost.Frames(3f);
        Assert.Equal(0, GlobalData.g_bMySeat);
        Assert.True(buttons._objCall.activeSelf);
        buttons.OnCallButton();
        Assert.False(buttons._objCall.activeSelf);

        // The call and the stand-in's check, the flop, the user's turn to check or bet: a fold.
        Hand(HO, FPPacketHO.MPSC_HO_SELECT_INFO_TAG, B(0, 0), I64(99800), I32((int)CALL), I64(100), I64(200));
        Hand(HO, FPPacketHO.MPSC_HO_SELECT_INFO_TAG, B(0, 4), I64(49800), I32((int)CHECK), I64(0), I64(200));
        Hand(HO, FPPacketHO.MPSC_HO_CHIPTABLE_INFO_TAG, B(1), I64(400), Many(8, I64(0)), Many(9, I64(0)));
        Hand(HO, FPPacketHO.MPSC_HO_BCARD3_INFO_TAG, B(20, 30, 40));
        Hand(HO, FPPacketHO.MPSC_HO_SELECT_INFO_TAG, B(0, 4), I64(49800), I32((int)CHECK), I64(0), I64(0));
        Hand(HO, FPPacketHO.MPSC_HO_SELECT_REQ_TAG, B(0), I64(99800), Select(CHECK | BET | FOLD, 0, 200, 0, 99800), I32(6));
        TestHost.Frames(3f);
        Assert.True(buttons._objFold.activeSelf);
        buttons.OnFoldButton();

        // The fold, the hands, the pot to the stand-in's seat, nothing paid, the stage's end.
        Hand(HO, FPPacketHO.MPSC_HO_SELECT_INFO_TAG, B(0, 0), I64(99800), I32((int)FOLD), I64(0), I64(0));
        Hand(HO, FPPacketHO.MPSC_HO_CHIPTABLE_INFO_TAG, B(1), I64(400), Many(8, I64(0)), Many(9, I64(0)));
        Hand(HO, FPPacketHO.MPSC_HO_HANDS_INFO_TAG, Many(9, new byte[10]));
        Hand(HO, FPPacketHO.MPSC_HO_POT_INFO_TAG, B(0), I64(400), Many(4, I64(0)), I64(400), Many(4, I64(0)));
        Hand(HO, FPPacketHO.MPSC_HO_RESULT_INFO_TAG, Many(18, I64(0)));
        Hand(FPPacket.HPD_PLAY, FPPacket.MPSC_STAGE_END_REQ_TAG);
        TestHost.Frames(4f);
        QHUser winner = UnityEngine.Object.FindObjectsOfType<QHUser>().Single(u => u._bServerSeatNum == 4);
        Assert.True(winner._objWinner.activeSelf);
    }

    [Fact]
    public void A_holdem_table_shows_a_player_whose_nick_holds_braces()
    {
        var m = Enter("Holdem", 1).GetComponent<QHGameScene>();
        void Hand(int hword, int lword, params byte[][] body) => m.SendMessage("OnPacket", Popped(hword, lword, body));
        Hand(HO, FPPacketHO.MPSC_HO_TABLE_OPTION_TAG, B(9, 1, 0), I64(100), I64(200), I16(100), B(15, 3), I16(200), I16(20));
        Hand(HO, FPPacketHO.MPSC_HO_TABLE_INFO_TAG, I32(1), I32(0), B(1, 0xFF), I64(100000), B(0), I32(0), B(0xFF, 0xFF, 0, 0),
            Many(4, HSeat(0, 0, 0, "")), HSeat(2, 9, 50000, "{dealer}"), Many(4, HSeat(0, 0, 0, "")), Many(9, new byte[3]), new byte[6], Many(18, I64(0)));
        TestHost.Frames(0.5f);
        QHUser seat = UnityEngine.Object.FindObjectsOfType<QHUser>().Single(u => u._bServerSeatNum == 4);
        Assert.Equal(("{dealer}", 50000L), (seat._labelName.Text, seat.lUserMoney));
    }

    // The table's social points and their payment, one board a seat, come in under sic bo's words.
    [Fact]
    public void A_sic_bo_social_point_result_and_its_reward_are_read()
    {
        byte[] Board(int rank, int user, long point) => B(B(rank), I32(user), Text("p" + user, 33), I64(point));
        var point = Assert.IsType<MPSC_SB_SOCIALPOINT>(Popped(FPPacketSB.HPD_SB, FPPacketSB.MPSC_SB_SOCIALPOINT_TAG, I64(900), Board(1, 70001, 600), Board(2, 70002, 300), Many(4, Board(0, 0, 0))));
        Assert.Equal((900L, 1, 70002, 300L), (point.n64TotialSocialPoint, (int)point.rSocialBoard[0].bRank, point.rSocialBoard[1].nUserNo, point.rSocialBoard[1].n64SocialPoint));
        var reward = Assert.IsType<MPSC_SB_SOCIALREWARD>(Popped(FPPacketSB.HPD_SB, FPPacketSB.MPSC_SB_SOCIALREWARD_TAG, Board(1, 70001, 600), I64(5000), Many(5, B(Board(0, 0, 0), I64(0)))));
        Assert.Equal(("p70001", 600L, 5000L), (reward.rSRBoard[0].osNickName, reward.rSRBoard[0].n64SocialPoint, reward.rSRBoard[0].n64Reward));
    }

    // Baccarat's table points reach its ranking, and their payment the paid seat's money.
    [Fact]
    public void A_baccarat_social_point_result_and_its_reward_reach_the_table()
    {
        var m = BaccaratTable();
        byte[] Board(int rank, int user, long point) => B(B(rank), I32(user), Text("p" + user, 33), I64(point));
        m.OnPacket(Popped(FPPacketBC.HPD_BC, FPPacketBC.MPSC_BC_SOCIALPOINT_TAG, I64(900), Board(1, 70001, 600), Board(2, 70002, 300), Many(10, Board(0, 0, 0))));
        TestHost.Frames(0.1f);
        Assert.Equal(900L, m.socialRankObj.n64TotialSocialPoint);
        long before = GlobalData.userTotalPlayingAccount;
        m.OnPacket(Popped(FPPacketBC.HPD_BC, FPPacketBC.MPSC_BC_SOCIALREWARD_TAG, Board(1, 70001, 600), I64(5000), Many(11, B(Board(0, 0, 0), I64(0)))));
        TestHost.Frames(0.1f);
        Assert.Equal(before + 5000, GlobalData.userTotalPlayingAccount);
    }

    [Fact]
    public void A_sic_bo_round_takes_the_bets_refuses_one_over_the_limit_and_shows_the_result_once_the_thrown_dice_rest()
    {
        var m = Enter("Sicbo", 11).GetComponent<SicboManager>();
        const int SB = FPPacketSB.HPD_SB;
        // The table: bets 100 to 100 000, chips 100 to 10 000, 3 s to bet and 3 s to throw; every seat empty.
        m.OnPacket(Popped(SB, FPPacketSB.MPSC_SB_TABLE_OPTION_TAG, B(6, 11, 0), I64(100), I64(100000), I64(100), I64(500), I64(1000), I64(5000), I64(10000), I16(60), I32(0), B(3, 3, 3, 2)));
        m.OnPacket(Popped(SB, FPPacketSB.MPSC_SB_TABLE_INFO_TAG, I32(1), I32(0), I32(1), B(1, 0xFF), I64(100000), I64(0), I16(0), B(0), I32(0), B(0xFF, 1, 1, 1, 50),
            Many(6, Seat(0, 0, 0, "")), B(0xFF), Many(6 * 35, I64(0)), new byte[6], new byte[15 * 3]));
        TestHost.Frames(0.2f);
        // Seated at 1, then the stage's betting time.
        GameObject.Find("Users/user1").SendMessage("sitButtonClick");
        m.OnQuickPacket(Popped(FPPacket.HPD_PLAY, FPPacket.MPSC_SEAT_DOWN3_TAG, B(1), Seat(2, 70001, 100000, "me")));
        m.OnPacket(Popped(FPPacket.HPD_PLAY, FPPacket.MPSC_STAGE_INFO_TAG, I32(7), B(0), I32(0)));
        m.OnPacket(Popped(FPPacket.HPD_PLAY, FPPacket.MPSC_TABLE_STATE_TAG, I32(2)));
        m.OnPacket(Popped(SB, FPPacketSB.MPSC_SB_SELECT_REQ_TAG, I32(99), Many(35, I64(0))));
        m.OnPacket(Popped(FPPacket.HPD_PLAY, FPPacket.MPSC_TIME_INFO_TAG, B(1, 3, 0xFF)));
        TestHost.Frames(0.2f);
        Assert.Equal(1, GlobalData.g_bMySeat);

        // Five 100 chips on big; the sixth, over a level-1 player's five times the smallest bet, is
        // refused with a toast and not sent.
        var big = GameObject.Find("Sicbo/betBtsObj/BIG").GetComponent<tk2dUIItem>();
        for (int i = 0; i < 5; i++) { m.SendMessage("betBtDown", big); m.SendMessage("betBtRelease", big); }
        int toasts = UnityEngine.Object.FindObjectsOfType<N_ToastMsg>().Length;
        m.SendMessage("betBtDown", big);
        Assert.Equal((500L, 99500L), (m.myTotalBet, GlobalData.userTotalPlayingAccount));
        Assert.Equal(toasts + 1, UnityEngine.Object.FindObjectsOfType<N_ToastMsg>().Length);

        // The bet time runs out; the bets and the dice (2, 5, 5), the user's seat to throw them.
        TestHost.Frames(3.5f);
        m.OnPacket(Popped(SB, FPPacketSB.MPSC_SB_SELECT_RESULT_TAG, I32(99), Many(35, I64(0)), I64(0), I64(500), Many(33, I64(0)), Many(4 * 35, I64(0)),
            I64(0), I64(99500), Many(4, I64(0)), B(2, 5, 5), B(1, 50)));
        m.OnPacket(Popped(SB, FPPacketSB.MPSC_SB_RESULT_INFO_TAG, Many(6, I64(0)), I64(0), I64(1000), Many(4, I64(0)), new byte[6 * 35], new byte[6], B(0xFF)));
        m.OnPacket(Popped(FPPacket.HPD_PLAY, FPPacket.MPSC_STAGE_END_REQ_TAG));
        TestHost.Frames(3.5f);
        // The throw: the gauge pressed and let go; the dice fall, rest on the floor, and the result shows.
        var gauge = m.diceRollBt.GetComponent<DiceGageBtManager>();
        gauge.gageBtDown();
        TestHost.Frames(0.3f);
        gauge.gageBtUp();
        TestHost.Frames(20f);
        Assert.Equal("$ 1,000", m.winBetLabel.text);
        Assert.Equal("12", m.sicboHistory.diceHistoryObj.GetChild(m.sicboHistory.diceHistoryObj.childCount - 1).Find("num").GetComponent<tk2dTextMesh>().text);
    }
}
