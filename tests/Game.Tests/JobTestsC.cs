/*
 * Tests roulette, bingo, blackjack, hold'em, buddy-list, daily-bonus, ticket-wheel, tournament,
 * starter-store and quest components by building by hand the GameObjects and fields their scenes
 * would hold. Each test starts with TestHost.NewScene. Components are mostly added to inactive
 * objects and wired before activation, so their Awake sees every assigned field. Time is advanced
 * with PlayerLoop.Frame or TestHost.Frames, and the tests then assert on labels, sprite and
 * animation names and transforms. Static state that a test overwrites, such as GlobalData.g_iUSN
 * and the StringPack texts, is restored in a finally block; RouletteManager.sndPlayer and
 * BJManager.instance stay set.
 */
using System;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using Xunit;

// Table games and lobby jobs not covered elsewhere, driven through the game's own classes.
public class JobTestsC : WorldTest
{
    // An area of the roulette board, with a collider as the scene gives it.
    static RLBetArea Area(Transform board, string name, byte target)
    {
        // Each area gets its own child object under the board transform. The BoxCollider is added
        // before RLBetArea, so the collider already exists when that component is attached.
        var go = new GameObject(name);
        go.transform.parent = board;
        go.AddComponent<BoxCollider>();
        var area = go.AddComponent<RLBetArea>();
        // targetNum is the number an area is found by. For example, Areas(t, "dozen", 3) gives
        // targets 1, 2 and 3, which is why findBetArea(Dozen, 2) returns element 1 of
        // DozenBetAreas.
        area.targetNum = target;
        return area;
    }

    /// <summary>
    /// Builds count areas named kind1..kindN with targets 1..N in order, so element i holds target
    /// i+1.
    /// </summary>
    static RLBetArea[] Areas(Transform board, string kind, int count) =>
        Enumerable.Range(1, count).Select(i => Area(board, kind + i, (byte)i)).ToArray();

    [Fact]
    public void A_roulette_result_lights_the_winning_areas_of_each_bet_type_and_marks_the_number()
    {
        TestHost.NewScene();
        // The sound player gets an empty clip array and is stored in the static
        // RouletteManager.sndPlayer, where it stays for any later test in the same process.
        var sound = new GameObject("sound").AddComponent<N_SoundPlayer>();
        sound.soundClips = new AudioClip[0];
        RouletteManager.sndPlayer = sound;

        // The board is built inactive, as in the scene, so its Awake sees the areas.
        var go = new GameObject("gameBoard");
        // The object is deactivated before the board component is added, so the board's Awake
        // waits until activation below, after every array here is assigned.
        go.SetActive(false);
        var board = go.AddComponent<RLGameBoard>();
        Transform t = go.transform;
        // 36 straight areas with targets 1..36, then zero with target 50 and double zero with
        // target 51: 38 elements in all.
        board.StraightBetAreas = Enumerable.Range(1, 36).Select(i => Area(t, "n" + i, (byte)i)).Append(Area(t, "zero", 50)).Append(Area(t, "dzero", 51)).ToArray();
        board.ColumnBetAreas = Areas(t, "column", 3);
        board.DozenBetAreas = Areas(t, "dozen", 3);
        board.High_LowBetAreas = Areas(t, "highLow", 2);
        board.Even_OddBetAreas = Areas(t, "evenOdd", 2);
        board.ColorBetAreas = Areas(t, "color", 2);
        // Every public RLBetArea[] field still null after the explicit assignments gets a one-area
        // array, so no public area array is null when Awake runs, even for bet types this test
        // never checks.
        foreach (var f in typeof(RLGameBoard).GetFields().Where(f => f.FieldType == typeof(RLBetArea[]) && f.GetValue(board) == null))
            f.SetValue(board, new[] { Area(t, f.Name, 1) });
        // Fifty inactive animation slots; every slot the test expects to light (17, 37, 39 to 48)
        // lies inside this range.
        board.BetAreaAniObjs = Enumerable.Range(0, 50).Select(i =>
        {
            var ani = new GameObject("ani" + i);
            ani.AddComponent<SkeletonAnimation>();
            ani.SetActive(false);
            return ani;
        }).ToArray();
        // Six personal win animations; the test expects the first one to play the winning number.
        board.myWinAnis = Enumerable.Range(0, 6).Select(i =>
        {
            var ani = new GameObject("myWin" + i);
            ani.AddComponent<SkeletonAnimation>();
            ani.SetActive(false);
            return ani;
        }).ToArray();
        go.SetActive(true);
        // One frame after activation lets the board's Awake and Start run before anything is
        // queried.
        PlayerLoop.Frame(0.02f);

        // Awake stamps each area with its bet type, by which a server bet finds its area.
        RLBetArea dozen2 = board.findBetArea(MS_BET_INFO.BET_TYPE.Dozen, 2);
        Assert.Same(board.DozenBetAreas[1], dozen2);
        Assert.Equal((byte)MS_BET_INFO.BET_TYPE.Dozen, dozen2.bBetType);
        Assert.Equal((byte)MS_BET_INFO.BET_TYPE.Color, board.findBetArea(MS_BET_INFO.BET_TYPE.Color, 2).bBetType);
        // Only three dozen areas exist, so target 4 is expected to come back null rather than
        // throw.
        Assert.Null(board.findBetArea(MS_BET_INFO.BET_TYPE.Dozen, 4));

        // A lit area of the last round goes off; 17 wins with column 1, the second dozen, low, odd, black.
        board.BetAreaAniObjs[5].SetActive(true);
        // The expected slots show the straight number lighting its own index (17) and the other
        // bet types lighting slots above the 38 straight ones. Slot 5, switched on just before, is
        // expected to be off afterwards.
        board.showWinAreas(new byte[] { 17, 1, 2, 1, 2, 2 });
        // Pairs each active slot's index with its animation name, in index order, so the assertion
        // checks which slots are on and what each one plays.
        string[] lit = board.BetAreaAniObjs.Select((a, i) => (a, i)).Where(x => x.a.activeSelf)
            .Select(x => x.i + ":" + x.a.GetComponent<SkeletonAnimation>().AnimationName).ToArray();
        Assert.Equal(new[] { "17:17_win", "39:1to18_win", "42:black_win", "43:2nd12_win", "45:odd_win", "48:2to1_2_win" }, lit);
        Assert.True(board.myWinAnis[0].activeSelf);
        Assert.Equal("17", board.myWinAnis[0].GetComponent<SkeletonAnimation>().AnimationName);

        // The double zero lights its own slot.
        board.hideWinAreas();
        Assert.DoesNotContain(board.BetAreaAniObjs, a => a.activeSelf);
        // Hiding only deactivates the slots: slot 17 keeps its last animation name.
        Assert.Equal("17", board.BetAreaAniObjs[17].GetComponent<SkeletonAnimation>().AnimationName);
        board.showWinAreas(new byte[] { 51, 0, 0, 0, 0, 0 });
        // 51 is the double zero's target. With the other five bytes 0, the test expects slot 37
        // alone to be lit, with no other bet type.
        Assert.Equal(new[] { 37 }, board.BetAreaAniObjs.Select((a, i) => (a, i)).Where(x => x.a.activeSelf).Select(x => x.i).ToArray());
        Assert.Equal("00_win", board.BetAreaAniObjs[37].GetComponent<SkeletonAnimation>().AnimationName);
    }

    /// <summary>
    /// Returns a bare transform used as a mark prefab. The cells are expected to clone it, which is
    /// why a later lookup searches for "tension(Clone)".
    /// </summary>
    static Transform Mark(string name)
    {
        var go = new GameObject(name);
        return go.transform;
    }

    [Fact]
    public void A_called_bingo_ball_flags_its_cell_and_a_marked_row_makes_a_bingo_that_earns_a_bonus_ball()
    {
        TestHost.NewScene();
        // The cell prefab: its number label under graph/num, a button, and the marks it puts up.
        var cellPre = new GameObject("bingoBt");
        var graph = new GameObject("graph");
        graph.transform.parent = cellPre.transform;
        var num = new GameObject("num");
        num.transform.parent = graph.transform;
        num.AddComponent<tk2dTextMesh>();
        cellPre.AddComponent<tk2dUIItem>();
        var cell = cellPre.AddComponent<BingoCell>();
        cell.noticePre = Mark("notice");
        cell.checkPre = Mark("check");
        cell.tensionPre = Mark("tension");
        cell.jackpotNoticePre = Mark("jackpotNotice");
        var aniPre = new GameObject("bingoAni");
        aniPre.AddComponent<SkeletonAnimation>();

        var boardGo = new GameObject("board0");
        var board = boardGo.AddComponent<BingoBoard>();
        board.bingoBtPre = cellPre.transform;
        board.bingoAniPre = aniPre.transform;
        board.hasCellNoticeObj = new GameObject("hasCellNotice");
        // Starts inactive so the test can see the first called ball switch it on.
        board.hasCellNoticeObj.SetActive(false);

        var go = new GameObject("boardManager");
        // Inactive while its fields are assigned, so Awake already sees the board, the golden-ball
        // button, the label and the interval.
        go.SetActive(false);
        var manager = go.AddComponent<BingoBoardManager>();
        manager.boards = new[] { board };
        manager.goldenBallBt = new GameObject("goldenBall").AddComponent<tk2dUIItem>();
        manager.ballNumTxt = new GameObject("ballNum").AddComponent<tk2dTextMesh>();
        // One second between balls: after the first ball, TestHost.Frames(1f) is expected to bring
        // the second one, 60.
        manager.ballInterval = 1f;
        go.SetActive(true);
        PlayerLoop.Frame(0.02f);
        // initBoard is called only after the frame, so the manager's Awake and Start have already
        // run.
        manager.initBoard();

        // The server's game: the card holds 1..25 by cell, the first balls are 3, 60, 7.
        var game = new MS_BG_GAME { bBoardsCnt = 1 };
        // Cell i holds number i+1, so ball 3 sits in cell 2 and ball 7 sits in cell 6.
        for (int i = 0; i < 25; i++) game.bBoard[0, i] = (byte)(i + 1);
        // From the fourth ball on the numbers are 43..71, none of them on this 1..25 card, so only
        // the first three balls can touch it.
        for (int i = 0; i < 32; i++) game.bNormalNumber[i] = (byte)(40 + i);
        game.bNormalNumber[0] = 3;
        game.bNormalNumber[1] = 60;
        game.bNormalNumber[2] = 7;
        game.bBonusNumber = new byte[] { 71, 72, 73, 74 };
        manager.setBoardsData(game);
        // The last cell, 24, shows "25", which confirms that number i+1 went to cell i.
        Assert.Equal("25", board.bingoCells[24].transform.Find("graph/num").GetComponent<tk2dTextMesh>().text);

        manager.startBallGet();
        PlayerLoop.Frame(0.02f);
        Assert.Equal("3", manager.ballNumTxt.text);
        // Cell 12 is left out of the check. Of the other cells, only cell 2 (number 3) is expected
        // to carry a notice.
        Assert.Equal(new[] { 2 }, Enumerable.Range(0, 25).Where(i => i != 12 && board.bingoCells[i].isHasNotice()).ToArray());
        Assert.True(board.hasCellNoticeObj.activeSelf);
        TestHost.Frames(1f);
        Assert.Equal("60", manager.ballNumTxt.text);
        // No line is complete yet, so the count is 0.
        Assert.Equal(0, manager.getLimitBingoCnt());

        // The game goes on with the top row and three of the first column marked: a bingo on line 1,
        // the column's last cell waits in tension, and the bingo earns a bonus ball.
        var process = new MS_BG_GAME_PROCESS { bUsedBallCnt = 2 };
        // Cells 0..4 form the top row. Cells 0, 5, 10 and 15 are four of the first column's five,
        // leaving only 20 unmarked.
        foreach (int i in new[] { 0, 1, 2, 3, 4, 5, 10, 15 }) process.bResultBoard[0, i] = 1;
        manager.setContinueGame(process);
        PlayerLoop.Frame(0.02f);
        Assert.Equal(1, board.getBingoCnt());
        Assert.Equal(1, manager.getLimitBingoCnt());
        // Exactly one non-null bingo animation is expected, sitting in slot 0 and playing line_1.
        GameObject bingo = Assert.Single(board.bingoAniObjs.Where(a => a != null));
        Assert.Equal("line_1", bingo.GetComponent<SkeletonAnimation>().AnimationName);
        Assert.Same(bingo, board.bingoAniObjs[0]);
        // The first cell of the completed row is expected to be flagged as sent.
        Assert.True(board.bingoCells[0].isSended);
        // Cell 2 is now marked, so its notice is expected to be gone.
        Assert.False(board.bingoCells[2].isHasNotice());
        // The tension mark is expected on cell 20, the column's only unmarked cell. Cell 19 lies
        // on neither line and gets none.
        Assert.NotNull(board.bingoCells[20].transform.Find("tension(Clone)"));
        Assert.Null(board.bingoCells[19].transform.Find("tension(Clone)"));
        Assert.Equal("7", manager.ballNumTxt.text);
        // Ball 7 is in cell 6, which now carries the notice.
        Assert.True(board.bingoCells[6].isHasNotice());
    }

    [Fact]
    public void Cards_dealt_to_a_blackjack_hand_fly_to_their_places_and_its_score_counts_an_ace_both_ways()
    {
        TestHost.NewScene();
        // The card prefab (its front and back) and the table's sound, as the blackjack scene has them.
        var card = new GameObject("BJCard");
        foreach (string side in new[] { "front", "back" })
        {
            var s = new GameObject(side);
            s.AddComponent<tk2dSprite>();
            s.transform.parent = card.transform;
        }
        var managerGo = new GameObject("BJManager");
        // Inactive so BJManager's Awake does not run; the manager is used only as the card and
        // sound source.
        managerGo.SetActive(false);
        var manager = managerGo.AddComponent<BJManager>();
        manager.BJCard = card;
        manager.sndPlayer = new GameObject("sound").AddComponent<N_SoundPlayer>();
        manager.sndPlayer.soundClips = new AudioClip[0];
        BJManager.instance = manager; // as its Awake does; the rest of its Awake needs the logged-in user

        var hand = new GameObject("bundle").AddComponent<BJBundle>();
        hand.trsCard = new GameObject("cards").transform;
        hand.trsCard.parent = hand.transform;
        // The hand's cards start at x=100, and each following card sits cardStep (20) further
        // along, so card index 1 lands at x=120.
        hand.trsCard.position = new Vector3(100, 0, 0);
        hand.cardStep = new Vector3(20, 0, 0);
        // The score badge sits 50 units above the latest card.
        hand.scoreOffset = new Vector3(0, 50, 0);
        hand.score = new GameObject("score").AddComponent<BJScore>();
        hand.score.scoreTxt = new GameObject("scoreTxt").AddComponent<tk2dTextMesh>();
        var deck = new GameObject("deck").transform;
        // The deck at (-300, 200, 0) is where dealt cards start their flight.
        deck.position = new Vector3(-300, 200, 0);
        hand.Init(deck, new GameObject("trash").transform, 10);
        PlayerLoop.Frame(0.02f);

        // CX_MAKE_CARDNUM takes a suit and a zero-based rank, so 0 is the ace, 5 the six and 12
        // the king.
        byte ace = (byte)CardDefine.CX_MAKE_CARDNUM(CardDefine.CX_CARD_HEART, 0);
        byte six = (byte)CardDefine.CX_MAKE_CARDNUM(CardDefine.CX_CARD_CLOVER, 5);
        byte king = (byte)CardDefine.CX_MAKE_CARDNUM(CardDefine.CX_CARD_SPADE, 12);
        hand.DealCard(ace);
        hand.DealCard(six);
        // Ace and six total 1+6=7 or 11+6=17, and both totals are shown.
        Assert.Equal("7/17", hand.score.scoreTxt.text);
        Transform second = hand.Cards[1].t;
        Assert.Equal(six.ToString(), second.Find("front").GetComponent<tk2dSprite>().CurrentSprite.name);
        // For the second card, the front sprite is expected one sorting order above its back (13
        // over 12).
        Assert.Equal((13, 12), (second.Find("front").GetComponent<tk2dSprite>().SortingOrder, second.Find("back").GetComponent<tk2dSprite>().SortingOrder));

        // After the flight the card lies one step along the hand, and the score badge sits over it.
        TestHost.Frames(0.7f);
        Assert.Same(hand.trsCard, second.parent);
        Assert.Equal(new Vector3(120, 0, 0), second.position);
        // Badge position = card position (120, 0, 0) + scoreOffset (0, 50, 0).
        Assert.Equal(new Vector3(120, 50, 0), hand.score.transform.position);

        // A king makes the soft total bust, so the ace counts 1: 17.
        hand.DealCard(king);
        // 11+6+10=27 would bust, so only 1+6+10=17 is shown.
        Assert.Equal("17", hand.score.scoreTxt.text);
        // Cards keeps the dealt bytes in deal order.
        Assert.Equal(new[] { ace, six, king }, hand.Cards.Select(c => c.card).ToArray());

        // A stand (BJManager's BtnStand) shows only the best total.
        hand.score.FixScore();
        // FixScore leaves the single total, 17, unchanged.
        Assert.Equal("17", hand.score.scoreTxt.text);
    }

    [Fact]
    public void A_holdem_seat_card_is_dealt_face_down_and_turns_to_its_face_after_the_move()
    {
        TestHost.NewScene();
        // The card as the hold'em table's seat has it: the card sprite, its rank edge and its fold mark.
        var go = new GameObject("card");
        // Inactive until the three sprites and the start position are assigned.
        go.SetActive(false);
        var card = go.AddComponent<QHCard>();
        tk2dSprite Part(string name)
        {
            var p = new GameObject(name);
            p.transform.parent = go.transform;
            p.AddComponent<MeshRenderer>();
            return p.AddComponent<tk2dSprite>();
        }
        card._sprCard = Part("card");
        card._sprEdge = Part("edge");
        card._sprFold = Part("fold");
        // After activation the card is expected to sit at _posStart.
        card._posStart = new Vector3(0, 300, 0);
        go.SetActive(true);
        PlayerLoop.Frame(0.02f);
        // Before any card is set, the card sprite shows its back.
        Assert.Equal("card_back", card._sprCard.CurrentSprite.name);
        Assert.Equal(new Vector3(0, 300, 0), go.transform.position);

        // The seat's king of spades: it flies to the seat face down, then turns.
        byte king = (byte)CardDefine.CX_MAKE_CARDNUM(CardDefine.CX_CARD_SPADE, 12);
        card.SetFrontCard(king);
        // The move takes 0.5 seconds. At 0.4 seconds the card is still face down; by 0.9 seconds
        // it has arrived and shows its face.
        card.SetMoveTurn(new Vector3(40, -100, 0), 0.5f);
        TestHost.Frames(0.4f);
        Assert.Equal("card_back", card._sprCard.CurrentSprite.name);
        TestHost.Frames(0.5f);
        // The king of spades is named "sk".
        Assert.Equal("sk", card._sprCard.CurrentSprite.name);
        Assert.Equal(new Vector3(40, -100, 0), go.transform.localPosition);
        // After the turn the scale is expected to be back to one.
        Assert.Equal(Vector3.one, go.transform.localScale);
        Assert.Equal(king, card.bCardNum);

        // Number cards are named by suit letter and number; a fold shows the fold mark.
        card.SetCard(Vector3.zero, (byte)CardDefine.CX_MAKE_CARDNUM(CardDefine.CX_CARD_HEART, 6));
        Assert.Equal("h7", card._sprCard.CurrentSprite.name);
        // The fold mark's renderer stays off until SetFold.
        Assert.False(card._sprFold.GetComponent<MeshRenderer>().enabled);
        card.SetFold();
        Assert.True(card._sprFold.GetComponent<MeshRenderer>().enabled);
    }

    [Fact]
    public void A_buddy_row_shows_the_buddys_level_name_win_rate_and_chips_with_the_buddy_button()
    {
        TestHost.NewScene();
        TestHost.Started();
        // The singletons are created only if an earlier test has not left them in place.
        if (GameManager.Instance == null) new GameObject("GameManager").AddComponent<GameManager>();
        if (AssignManager.Instance == null) new GameObject("AssignManager").AddComponent<AssignManager>();
        // SetBuddy's labels and button array are non-public, so they are set by reflection with
        // these flags.
        var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;

        // A row of the lobby's buddy list, with its labels and its four buttons.
        var go = new GameObject("buddyRow");
        go.SetActive(false);
        var row = go.AddComponent<SetBuddy>();
        // Creates a UILabel, stores it in the named private field and returns it, so the test can
        // read the label's text later.
        UILabel Label(string field)
        {
            var label = new GameObject(field).AddComponent<UILabel>();
            typeof(SetBuddy).GetField(field, flags).SetValue(row, label);
            return label;
        }
        UILabel index = Label("uiIndex"), level = Label("uiLevel"), name = Label("uiName"), rate = Label("uiPlayrate"), money = Label("uiMoney");
        GameObject[] buttons = Enumerable.Range(0, 4).Select(i =>
        {
            var b = new GameObject("button" + i);
            b.AddComponent<UIButton>();
            return b;
        }).ToArray();
        // Four buttons; for an AT_BUDDY entry the test expects only index 2 to be visible.
        typeof(SetBuddy).GetField("goButton", flags).SetValue(row, buttons);
        row.uiMyProfile = new GameObject("profile").AddComponent<UITexture>();
        go.SetActive(true);
        PlayerLoop.Frame(0.02f);

        // A buddy from the server's list, as the lobby's list hands each row its entry.
        int usn = GlobalData.g_iUSN;
        // 70000 differs from the buddy's 70001, so the row describes another player.
        GlobalData.g_iUSN = 70000;
        try
        {
        var buddy = new MS_BuddyInfo { bIndex = 3, bUserLevel = 15, osNickName = "Mina", bWinningRateHoldem = 48, n64FP = 2500000000L,
            nUserNo = 70001, bPosition = (byte)E_TO_ASSIGN_BUDDY.AT_BUDDY };
        row.SetBuddyLabel(buddy);

        // 2,500,000,000 chips are shown divided by a thousand with grouping, "2,500,000 FP". The
        // level gets "Lv." in front and the win rate " %" after it.
        Assert.Equal(("3", "Lv.15", "Mina", "48 %", "2,500,000 FP"), (index.text, level.text, name.text, rate.text, money.text));
        Assert.Equal(70001, row.iJoinNo);
        Assert.Equal(new[] { false, false, true, false }, buttons.Select(b => b.activeSelf).ToArray());
        // The visible button carries exactly one click handler.
        Assert.Single(buttons[2].GetComponent<UIButton>().onClick);

        // Under a million the chips show in thousands with decimals.
        buddy.n64FP = 12500;
        // 12500 / 1000 = 12.5, shown as "12.5 FP".
        row.SetBuddyLabel(buddy);
        Assert.Equal("12.5 FP", money.text);
        }
        finally { GlobalData.g_iUSN = usn; }
    }

    [Fact]
    public void The_daily_bonus_shows_the_attendance_then_spins_the_wheel_to_its_slot_and_counts_up_the_rewards()
    {
        TestHost.NewScene();
        TestHost.Started();
        if (GameManager.Instance == null) new GameObject("GameManager").AddComponent<GameManager>();

        // The daily bonus panel as the lobby has it: the wheel, its spin button, the bonus badge and the reward labels.
        var go = new GameObject("PanelDailyBonus");
        // Built inactive so the panel's Awake sees the wheel, the spin button with its Background
        // sprite, and every label.
        go.SetActive(false);
        var panel = go.AddComponent<PanelDailyBonus>();
        var wheel = new GameObject("PopupWheel");
        wheel.transform.parent = go.transform;
        var spin = new GameObject("Btn_Spin");
        spin.transform.parent = wheel.transform;
        var spinBg = new GameObject("Background");
        spinBg.transform.parent = spin.transform;
        spinBg.AddComponent<UISprite>();
        panel.trWheel = wheel.transform;
        panel.btnSpin = spin.AddComponent<UIButton>();
        panel.btnClose = new GameObject("close").AddComponent<UIButton>();
        panel.btnLobbyDaily = new GameObject("lobbyDaily").AddComponent<UIButton>();
        panel.texWheel = new GameObject("wheel").AddComponent<RotUITexture>();
        panel.texEffect2 = new GameObject("effect2").AddComponent<UITexture>();
        panel.trBonus = new GameObject("bonus").transform;
        // The bonus badge starts hidden; the test expects it to appear only after the wheel stops.
        panel.trBonus.gameObject.SetActive(false);
        panel.lblSpinBonus = new GameObject("spinBonus").AddComponent<UILabel>();
        panel.trBottomUI = new GameObject("bottomUI").transform;
        panel.lblMoneyDailyBonus = new GameObject("daily").AddComponent<TGLabel>();
        panel.lblMoneyFriendsBonus = new GameObject("friends").AddComponent<TGLabel>();
        panel.lblMoneyTotBonus = new GameObject("total").AddComponent<TGLabel>();
        panel.lblDays = new GameObject("days").AddComponent<UILabel>();
        panel.lblFriends = new GameObject("friendCnt").AddComponent<UILabel>();
        panel.lblActiveFriends = new GameObject("activeFriends").AddComponent<UILabel>();
        go.SetActive(true);
        PlayerLoop.Frame(0.02f);

        // The server's /api_daily_bonus answer: 4 days in a row, 5 friends of whom 2 came, 600 for the friends.
        panel.SetDailyBonus(SimpleJSON.JSON.Parse("{\"DAILY_BONUS\":[{\"proc_stat\":\"00\",\"seq_att_cnt\":\"4\",\"tot_friend_reward\":\"600\",\"active_friend_cnt\":\"2\",\"friend_cnt\":\"5\"}]}"));
        Assert.Equal(("4", "5", "2"), (panel.lblDays.text, panel.lblFriends.text, panel.lblActiveFriends.text));
        Assert.Equal(("$ 0", "$ 0", "$ 0"), (panel.lblMoneyDailyBonus.text, panel.lblMoneyFriendsBonus.text, panel.lblMoneyTotBonus.text));

        // The spin's result: slot 3 of the 15 (72 degrees past four turns), a base of 1000 times 3.
        typeof(PanelDailyBonus).GetMethod("CBApiDailyBonusResult", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .Invoke(panel, new object[] { SimpleJSON.JSON.Parse("{\"DAILY_BONUS\":[{\"proc_stat\":\"00\",\"base_reward\":\"1000\",\"att_cnt\":\"3\",\"account_real\":\"99000\",\"wheel_spin\":\"3\"}]}") });
        // Frames are 0.05 seconds long. After 6.5 seconds the wheel is expected near 1440 + 72 =
        // 1512 degrees: with 15 slots of 360/15 = 24 degrees each, slot 3 is 3 × 24 = 72. The
        // window is -10 to +9 degrees.
        TestHost.Frames(6.5f, 0.05f);
        Assert.InRange(panel.texWheel.angle, 1440f + 72f - 10f, 1440f + 72f + 9f);
        Assert.False(panel.trBonus.gameObject.activeSelf);

        // One more second and the badge is on, showing base_reward 1000.
        TestHost.Frames(1f, 0.05f);
        Assert.True(panel.trBonus.gameObject.activeSelf);
        Assert.Equal("$ 1,000", panel.lblSpinBonus.text);

        // Each count runs half a second, a second apart; each is read between two of them.
        TestHost.Frames(1.6f, 0.05f);
        // 3000 = base_reward 1000 × att_cnt 3.
        Assert.Equal("$ 3,000", panel.lblMoneyDailyBonus.text);
        TestHost.Frames(1.0f, 0.05f);
        // 600 comes from tot_friend_reward in the first answer.
        Assert.Equal("$ 600", panel.lblMoneyFriendsBonus.text);
        TestHost.Frames(0.9f, 0.05f);
        // Total = 3000 + 600 = 3600.
        Assert.Equal("$ 3,600", panel.lblMoneyTotBonus.text);
    }

    [Fact]
    public void The_fortune_wheel_turns_a_wheel_that_stopped_outside_its_prizes_segment_back_to_its_edge()
    {
        TestHost.NewScene();
        // The ticket wheel's spin button under its daily row, as the lobby has it.
        var row = new GameObject("Roulette");
        // The parent row has its own SetDaily with a separate ticket label.
        row.AddComponent<SetDaily>().labelTicket = new GameObject("rowTickets").AddComponent<UILabel>();
        var button = new GameObject("spin");
        button.transform.parent = row.transform;
        button.AddComponent<UIImageButton>();
        var roulette = button.AddComponent<RouletteTest>();
        roulette.goLobby = new GameObject("lobby");
        roulette.goWheel = new GameObject("wheel");
        roulette.goWheel.AddComponent<Rigidbody2D>();
        roulette.labelTicket = new GameObject("tickets").AddComponent<UILabel>();
        // The spin's own ticket label starts at "9".
        roulette.labelTicket.text = "9";
        PlayerLoop.Frame(0.02f);

        // Prize 1 lies at 21..66 degrees, prize 7 at 336..381 (past a full turn): where the wheel stopped, where it rests.
        foreach (var (prize, stop, rest) in new[] { ("1", 70f, 65.5f), ("1", 15f, 22.5f), ("7", 25f, 20.5f), ("7", 10f, 10f) })
        {
            // Each round begins with a click, then the answer whose third entry names the prize.
            button.SendMessage("OnClick");
            roulette.ReceiveData(new[] { "100", "chip", prize, "00", "", "", "8" });
            PlayerLoop.Frame(0.02f);
            // The stop angle is set directly after a frame; the following 3 seconds give the
            // correction time to finish.
            roulette.goWheel.transform.rotation = Quaternion.Euler(0f, 0f, stop);
            TestHost.Frames(3f);
            Assert.InRange(roulette.goWheel.transform.eulerAngles.z, rest - 0.2f, rest + 0.2f);
        }
    }

    [Fact]
    public void A_tournament_finish_names_the_rank_and_prize_with_fireworks_and_a_rebuy_offer_closes_after_its_time()
    {
        TestHost.NewScene();
        TestHost.Started();
        if (GameManager.Instance == null) new GameObject("GameManager").AddComponent<GameManager>();
        // The texts as the string table loads them.
        string[] saved = { StringPack.STRING_TOURNAMENT_FINISH_THANK_YOU, StringPack.STRING_TOURNAMENT_FINISH_THANK_YOU_MSG, StringPack.STRING_TOURNAMENT_FINISH_PRIZE, StringPack.STRING_TOURNAMENT_REBUY };
        StringPack.STRING_TOURNAMENT_FINISH_THANK_YOU = "Thank you";
        StringPack.STRING_TOURNAMENT_FINISH_THANK_YOU_MSG = "You finished #{0}";
        StringPack.STRING_TOURNAMENT_FINISH_PRIZE = "Prize {0}";
        StringPack.STRING_TOURNAMENT_REBUY = "Rebuy for {0}?";
        try
        {
            var popup = NewTournamentPopup();

            // Third place with a prize of 250,000.
            popup.SetPopupFinishMoney(3, 250000);
            Assert.True(popup._Panel.enabled);
            Assert.Equal("popup_title_finished", popup._sprTitle.spriteName);
            // The prize text formats 250000 as "$ 250,000" inside the {0} slot.
            Assert.Equal(("Thank you", "You finished #3", "Prize $ 250,000"), (popup._lblMsg0.text, popup._lblMsg1.text, popup._lblMsg2.text));
            // A finish shows only the close button.
            Assert.Equal((true, false, false), (popup._btnClose.gameObject.activeSelf, popup._btnOk.gameObject.activeSelf, popup._btnCancel.gameObject.activeSelf));
            Transform bursts = popup._objPointFirework.transform;
            // One firework burst appears at once. By 2.1 seconds there are three, at x = -400, 450
            // and -450.
            Assert.Equal(1, bursts.childCount);
            TestHost.Frames(2.1f);
            Assert.Equal(new[] { -400f, 450f, -450f }, Enumerable.Range(0, bursts.childCount).Select(i => bursts.GetChild(i).localPosition.x).ToArray());

            // A rebuy with double down offered (bit 2), waiting 3 seconds.
            popup.SetPopUpRebuy(3, 3);
            Assert.Equal("popup_title_rebuy", popup._sprTitle.spriteName);
            Assert.True(popup._objToggle.activeSelf);
            Assert.False(popup._lblMsg1.enabled);
            Assert.Equal((false, true, true), (popup._btnClose.gameObject.activeSelf, popup._btnOk.gameObject.activeSelf, popup._btnCancel.gameObject.activeSelf));
            // At 2.9 seconds the offer is still open; at 3.1 seconds it has closed.
            TestHost.Frames(2.9f);
            Assert.True(popup._Panel.enabled);
            TestHost.Frames(0.2f);
            Assert.False(popup._Panel.enabled);
        }
        finally
        {
            (StringPack.STRING_TOURNAMENT_FINISH_THANK_YOU, StringPack.STRING_TOURNAMENT_FINISH_THANK_YOU_MSG, StringPack.STRING_TOURNAMENT_FINISH_PRIZE, StringPack.STRING_TOURNAMENT_REBUY)
                = (saved[0], saved[1], saved[2], saved[3]);
        }
    }

    // The in-game tournament report's rows when the first three share rank 1: the top three prizes
    // pooled and split among them, each keeping its rank.
    [Fact]
    public void A_three_way_tie_at_rank_1_splits_the_top_three_prizes_among_the_three()
    {
        TestHost.NewScene();
        var go = new GameObject("TournamentInfoPop");
        go.SetActive(false);
        var pop = go.AddComponent<N_TournamentInfoPop>();
        var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
        // rewardsArr is private and holds the prizes for ranks 1 to 4, so it is set by reflection.
        typeof(N_TournamentInfoPop).GetField("rewardsArr", flags).SetValue(pop, new long[] { 500, 300, 100, 50 });
        // Three rankers, all at rank 1.
        var rankers = Enumerable.Range(0, 3).Select(i => new MS_TOUR_RANK { nUserRanking = 1 }).ToArray();
        typeof(N_TournamentInfoPop).GetMethod("setRankRewardSameType", flags).Invoke(pop, new object[] { rankers });
        // (500 + 300 + 100) / 3 = 300 each, and each ranker keeps rank 1. The fourth prize, 50,
        // plays no part.
        Assert.Equal(new[] { (1, 300L), (1, 300L), (1, 300L) }, rankers.Select(r => (r.nUserRanking, r.n64TourReward)).ToArray());
    }

    // The tournament popup with its parts, hidden until a call shows it.
    static TournamentPopup NewTournamentPopup()
    {
        // Inactive while the parts are assigned. The panel is disabled so a test can see a show
        // call enable it.
        var go = new GameObject("TournamentPopup");
        go.SetActive(false);
        var popup = go.AddComponent<TournamentPopup>();
        popup._Panel = go.AddComponent<UIPanel>();
        popup._Panel.enabled = false;
        popup._sprTitle = new GameObject("title").AddComponent<UISprite>();
        popup._objToggle = new GameObject("toggle");
        popup._lblDouble = new GameObject("double").AddComponent<UILabel>();
        popup._lblMsg0 = new GameObject("msg0").AddComponent<UILabel>();
        popup._lblMsg1 = new GameObject("msg1").AddComponent<UILabel>();
        popup._lblMsg2 = new GameObject("msg2").AddComponent<UILabel>();
        popup._btnOk = new GameObject("ok").AddComponent<UIImageButton>();
        popup._btnCancel = new GameObject("cancel").AddComponent<UIImageButton>();
        popup._btnClose = new GameObject("close").AddComponent<UIImageButton>();
        popup._objFirework = new GameObject("firework");
        popup._objPointFirework = new GameObject("fireworkPoint");
        popup._objAddon = new GameObject("addon");
        go.SetActive(true);
        PlayerLoop.Frame(0.02f);
        return popup;
    }

    [Fact]
    public void A_rebuy_taken_before_its_time_leaves_the_finish_that_follows_open()
    {
        TestHost.NewScene();
        TestHost.Started();
        if (GameManager.Instance == null) new GameObject("GameManager").AddComponent<GameManager>();
        var popup = NewTournamentPopup();
        // The rebuy toggle gets a UIToggle for the OK path to read.
        popup._objToggle.AddComponent<UIToggle>();

        // A rebuy offered for 3 seconds, taken after 1; the game ends a second later with a prize.
        popup.SetPopUpRebuy(1, 3);
        TestHost.Frames(1.0f);
        // Taken at 1 second, the OK closes the panel at once.
        popup.OnOKButtonClick();
        Assert.False(popup._Panel.enabled);
        TestHost.Frames(1.0f);
        // The finish arrives 2 seconds after the offer was made.
        popup.SetPopupFinishMoney(3, 250000);
        // At 3.5 seconds, past the offer's 3-second limit, the finish is expected to stay open:
        // the timer of the rebuy already taken does not close it.
        TestHost.Frames(1.5f);
        Assert.True(popup._Panel.enabled);
        Assert.Equal("popup_title_finished", popup._sprTitle.spriteName);
    }

    [Fact]
    public void The_starter_store_fills_its_rows_from_the_offer_table_newest_first_and_counts_down_the_offer()
    {
        TestHost.NewScene();
        TestHost.Started();
        if (GameManager.Instance == null) new GameObject("GameManager").AddComponent<GameManager>();
        // Sets user number 70000, which names the player's data folder.
        DataHelper.Instance().Overwrite(new UserNo(70000));

        // The offers as the start downloads them into basic_info, beside the player's data folder; one
        // regular (type 0) offer is not a starter offer.
        TestHost.Downloaded("basic_info", "DROP TABLE IF EXISTS ALL_OFFER_LIST; CREATE TABLE ALL_OFFER_LIST (SEQ INTEGER, ITEM_NAME TEXT, ITEM_PRICE REAL, ITEM_INFO TEXT, BONUS_RATIO INTEGER, OFFER_TYPE TEXT);"
            + "INSERT INTO ALL_OFFER_LIST VALUES (11,'a',1.99,'200000',100,'1'),(12,'b',4.99,'1000000',150,'1'),(13,'c',9.99,'3000000',200,'1'),(20,'d',0.99,'50000',0,'0');");

        var go = new GameObject("N_StarterStore");
        go.SetActive(false);
        var store = go.AddComponent<N_StarterStore>();
        var items = new GameObject("Items").transform;
        var window = new GameObject("window").transform;
        window.parent = go.transform;
        items.parent = window;
        // Three rows, each with the named parts the store finds by path; the chip label sits under
        // chipBg.
        for (int i = 0; i < 3; i++)
        {
            var row = new GameObject("BuyItem" + i);
            row.transform.parent = items;
            row.AddComponent<tk2dSlicedSprite>();
            GameObject Part(string name, Transform parent)
            {
                var p = new GameObject(name);
                p.transform.parent = parent;
                return p;
            }
            Part("best", row.transform).AddComponent<tk2dSprite>();
            Part("gold", row.transform).AddComponent<tk2dSprite>();
            Part("chip", Part("chipBg", row.transform).transform).AddComponent<tk2dTextMesh>();
            Part("per1chip", row.transform).AddComponent<tk2dTextMesh>();
            Part("price", row.transform).AddComponent<tk2dTextMesh>();
            Part("bonusPer", row.transform).AddComponent<tk2dTextMesh>();
            Part("bonusBg", row.transform).AddComponent<tk2dSprite>();
        }
        // Three end-time labels: index 0 is expected to hold the hours and index 1 the minutes.
        store.lbl_Endsin = Enumerable.Range(0, 3).Select(i => new GameObject("endsin" + i).AddComponent<tk2dTextMesh>()).ToArray();
        go.SetActive(true);
        PlayerLoop.Frame(0.02f);

        // The lobby opened the offer 15 minutes ago; the store is shown (nothing is bought).
        PlayerPrefs.SetString(N_StarterStore.getTimeOfferOpenTimeName(), (DateTime.Now.Ticks - TimeSpan.FromMinutes(15).Ticks).ToString());
        store.setFirstStore();
        string Text(int row, string path) => items.GetChild(row).Find(path).GetComponent<tk2dTextMesh>().text;
        string Sprite(int row, string path) => items.GetChild(row).Find(path).GetComponent<tk2dSprite>().CurrentSprite.name;

        // Rows are renamed to their offers' numbers, newest first, so a tap buys that offer.
        Assert.Equal(new[] { "13", "12", "11" }, Enumerable.Range(0, 3).Select(i => items.GetChild(i).name).ToArray());
        Assert.Equal(new[] { "$ 9.99", "$ 4.99", "$ 1.99" }, Enumerable.Range(0, 3).Select(i => Text(i, "price")).ToArray());
        // BONUS_RATIO is shown with a leading "+".
        Assert.Equal(new[] { "+200", "+150", "+100" }, Enumerable.Range(0, 3).Select(i => Text(i, "bonusPer")).ToArray());
        // The top row (offer 13) shows its ITEM_INFO of 3,000,000 chips in the game's money
        // format.
        Assert.Equal(GameManager.Instance.ToStringMoney(3000000, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY), Text(0, "chipBg/chip"));
        // Offer 12: 1,000,000 chips / $4.99 ≈ 200,400.8, expected as 200,400.
        Assert.Equal(GameManager.Instance.ToStringMoney(200400, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY), Text(1, "per1chip"));
        // The goods sprite number runs 3, 2, 1 from the top row down.
        Assert.Equal(new[] { "shop_goods_3", "shop_goods_2", "shop_goods_1" }, Enumerable.Range(0, 3).Select(i => Sprite(i, "gold")).ToArray());
        Assert.Equal(new[] { "shop_more_gold", "shop_more_silver", "shop_more_brinze" }, Enumerable.Range(0, 3).Select(i => Sprite(i, "bonusBg")).ToArray());
        // The first row is the best offer, the second the hit; the third has no badge.
        Assert.Equal("g_shop_specialbarbg_2", items.GetChild(0).GetComponent<tk2dSlicedSprite>().CurrentSprite.name);
        Assert.Equal("shop_hitgoods", Sprite(1, "best"));
        Assert.False(items.GetChild(2).Find("best").gameObject.activeSelf);

        // The offer's hour has 45 minutes left.
        Assert.Equal("0", store.lbl_Endsin[0].text);
        // 60 − 15 = 45 minutes, minus the seconds the test has used. The value can fall just under
        // 45, so "44" is also accepted.
        Assert.Contains(store.lbl_Endsin[1].text, new[] { "44", "45" });
    }

    [Fact]
    public void The_quest_list_joins_the_servers_progress_to_the_quest_texts_and_leaves_out_quests_without_text()
    {
        TestHost.NewScene();
        TestHost.Started();
        // The quest texts as the start downloads them ({language}_gtql2, beside the player's data folder).
        TestHost.Downloaded(ClientInfo.Instance.GetLanguageName() + "_gtql2", "DROP TABLE IF EXISTS QUEST; CREATE TABLE QUEST (SEQ INTEGER, REPEAT_YN INTEGER, NESTED_YN INTEGER, REWARD_TYPE INTEGER, REWARD_AMOUNT INTEGER, NEXT_QUEST INTEGER, GAME_TYPE INTEGER, QUEST_NAME TEXT, QUEST_DETAIL TEXT);"
            + "INSERT INTO QUEST VALUES (243,0,1,2,25000,244,7,'Red wins','Win on red'),(245,1,0,1,3,0,7,'Low wins','Win on 1 to 18');");

        var manager = new GameObject("QuestManager").AddComponent<QuestManager>();
        PlayerLoop.Frame(0.02f);
        // Builds one list entry with the quest number, completion count, achieved count and done
        // flag; the user number and reset flag are fixed.
        string Row(int seq, int complete, int achieve, bool done) =>
            "{\"USN\":\"70000\",\"QUEST_SEQ\":\"" + seq + "\",\"COMPLETE_CNT\":\"" + complete + "\",\"ACHIEVE_CNT\":\"" + achieve + "\",\"RESET_CHK\":\"false\",\"COMPLETE_YN\":\"" + (done ? "true" : "false") + "\"}";
        // The server's /DailyQuestComplete answer: quest 999 has no text and is left out.
        typeof(QuestManager).GetMethod("ApiQuestListCallback", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .Invoke(manager, new object[] { MGASClient.RESULT.SUCCESS, "{\"Result\":{\"PROC_STAT\":\"00\"},\"List\":[" + Row(243, 5, 2, false) + "," + Row(999, 1, 0, false) + "," + Row(245, 3, 3, true) + "]}" });

        // Quest 999 has no QUEST row, so two quests remain.
        Assert.Equal(2, manager.QuestCount);
        QuestList red = manager.FindQuestSeqNum(243);
        // iIndex 1 is quest 243's position in the server's list.
        Assert.Equal(("Red wins", "Win on red", 1, 5, 2, false), (red.sQuestName, red.sQuestContents, red.iIndex, red.iCompleteCnt, red.iAchieveCnt, red.bComplete));
        // A chips reward (type 2) is kept in thousands; a nested quest names the next one; REPEAT_YN 0 is a main quest.
        Assert.Equal((2, 25, 244, true, 7), (red.iRewardType, red.iRewardCnt, red.linked, red.isMain, red.iGameType));
        QuestList low = manager.FindQuestIndex(3);
        // Quest 245 is third in the list, so its index is 3. NEXT_QUEST 0 gives linked -1,
        // REPEAT_YN 1 makes it not a main quest, and a type 1 reward keeps its amount, 3.
        Assert.Equal((245, 3, -1, false, true), (low.iQuestNum, low.iRewardCnt, low.linked, low.isMain, low.bComplete));
        Assert.Null(manager.FindQuestSeqNum(999));
        // Index 2 was quest 999's place, and nothing was kept there.
        Assert.Null(manager.FindQuestIndex(2));
    }
}
