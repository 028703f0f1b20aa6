/*
 * Tests for the lobby's packets and widgets. LobbyTests builds raw server packets with
 * NetworkTests' helpers and either reads them straight through a packet class's ReadPacket or
 * sends them through Received, which scrambles them, takes them back, and lets the header words
 * pick the class. The WorldTest classes share engine state through TestHost. Their helpers make a
 * fresh scene, or load ManagerScene, and wire up a widget's fields. They then invoke the widget's
 * private API callback by reflection with a JSON answer, as MGASClient would hand it over.
 */
using System.Linq;
using System.Reflection;
using Spine.Unity;
using UnityEngine;
using Xunit;
using static NetworkTests;

// The lobby's jobs as their packets carry them: buddies, quests, attendance, tournaments, store.
public class LobbyTests
{
    /// <summary>
    /// Fields in wire order: index byte, table word, nickname in 33 fixed bytes, user number, level
    /// byte, Facebook number, win-rate byte, FP and position byte. That is 1+2+33+4+1+8+1+8+1 = 59
    /// bytes per entry.
    /// </summary>
    static byte[] Buddy(byte index, ushort table, string nick, int userNo, byte level, long fbNo, byte winRate, long fp, byte pos) =>
        new[] { B(index), I16(table), Text(nick, 33), I32(userNo), B(level), I64(fbNo), B(winRate), I64(fp), B(pos) }.SelectMany(b => b).ToArray();

    [Fact]
    public void The_buddy_list_is_read_into_one_entry_per_buddy()
    {
        // Header words are zero because ReadPacket is called directly and no factory picks the
        // class. The body is a count byte of 2 followed by two 59-byte entries, 119 bytes in all.
        byte[] raw = ServerPacket(0, 0, B(2),
            Buddy(0, 12, "Mina", 70001, 15, 1234567890123L, 48, 2500000000L, 3),
            Buddy(1, 0, "Jo", 70002, 7, 0, 0, 90, 0));
        var res = new LMSC_BUDDYLIST_RES();
        // ReadPacket returns the offset where it stopped reading, so equality with raw.Length
        // below shows every byte was consumed, no more and no fewer.
        int end = res.ReadPacket(raw);

        Assert.Equal(raw.Length, end);
        Assert.Equal(2, res.rBuddyInfos.Length);
        MS_BuddyInfo a = res.rBuddyInfos[0], b = res.rBuddyInfos[1];
        // The narrow fields are cast to int because a tuple of ushort or byte never equals a tuple
        // of int literals, even with the same values.
        Assert.Equal(("Mina", 12, 70001, 15, 1234567890123L, 48, 2500000000L, 3),
            (a.osNickName, (int)a.wTableNo, a.nUserNo, (int)a.bUserLevel, a.u64FacebookNo, (int)a.bWinningRateHoldem, a.n64FP, (int)a.bPosition));
        Assert.Equal(("Jo", 70002, 90L), (b.osNickName, b.nUserNo, b.n64FP));
    }

    [Fact]
    public void An_empty_buddy_list_leaves_no_entries()
    {
        var res = new LMSC_BUDDYLIST_RES();
        // A count byte of 0 with no entries after it.
        byte[] raw = ServerPacket(0, 0, B(0));
        Assert.Equal(raw.Length, res.ReadPacket(raw));
        // An empty list leaves the array null rather than empty, so readers of rBuddyInfos must
        // check for null.
        Assert.Null(res.rBuddyInfos);
    }

    // The lobby's /GameServerBlind answer, as CasinoLobby hands it to getBlindStep to pick the table
    // an event click joins (a blackjack player with 10,000,000 chips or more: step 2).
    [Fact]
    public void The_blind_step_is_looked_up_among_all_the_listed_blinds()
    {
        // The entries have steps 1 to 4 with option numbers 11 to 14, so step n carries option 10
        // + n.
        string blind(int step) => "{\"BLIND_STEP\":\"" + step + "\",\"BLIND_OPTION_NO\":\"" + (10 + step) + "\"}";
        var answer = SimpleJSON.JSON.Parse("{\"Result\":{\"PROC_STAT\":\"00\"},\"List\":{\"GAME_BLIND_INFO\":["
            + string.Join(",", Enumerable.Range(1, 4).Select(blind)) + "]}}");

        // Asking for 2 is expected to give option 13, the entry whose BLIND_STEP is "3". The ?.
        // chain turns a null lookup into a failed comparison instead of an exception.
        Assert.Equal("13", N_gameServerConnector.getBlindStep(answer, 2)?["BLIND_OPTION_NO"].Value);
    }

    [Fact]
    public void A_completed_quest_arrives_under_the_event_words()
    {
        // Its body is the single quest index word 517, and the words HPD_EVENT and
        // MPSC_QUEST_COMPLETE_TAG must lead CreateHeader to MPSC_QUEST_COMPLETE.
        var pck = Received(ServerPacket(FPPacket.HPD_EVENT, FPPacket.MPSC_QUEST_COMPLETE_TAG, I16(517)));
        Assert.Equal(517, Assert.IsType<MPSC_QUEST_COMPLETE>(pck).wQuestInx);
    }

    [Fact]
    public void The_attendance_request_carries_the_buddy_count_and_its_answer_the_rewards()
    {
        var req = new LMCS_ATTENDANCE_INFO_REQ { nBuddyCount = 6 };
        // Written includes the header, so skipping header_length must leave exactly the 4-byte
        // buddy count and nothing else.
        Assert.Equal(I32(6), Written(req).Skip(HS_PK_HEADER.header_length).ToArray());

        var res = new LMSC_ATTENDANCE_INFO_RES();
        // Body: result byte, attendance count, friend count, then reward, friend reward and total
        // reward as longs.
        byte[] raw = ServerPacket(0, 0, B(1), I32(4), I32(6), I64(5000), I64(600), I64(5600));
        Assert.Equal(raw.Length, res.ReadPacket(raw));
        Assert.Equal((1, 4, 6, 5000L, 600L, 5600L), ((int)res.bResult, res.nAttCount, res.nFriend, res.n64Reward, res.n64FriendReward, res.n64TotalReward));
    }

    /// <summary>
    /// Each rank entry is 4+33+51+4+8+8+1 = 109 bytes: user number, nickname, id, ranking, point,
    /// reward and a trailing byte.
    /// </summary>
    static byte[] Rank(int userNo, string nick, int ranking, long point, long reward) =>
        new[] { I32(userNo), Text(nick, 33), Text("id" + userNo, 51), I32(ranking), I64(point), I64(reward), B(1) }.SelectMany(b => b).ToArray();

    [Fact]
    public void A_tournament_is_read_with_its_title_times_and_blind_level_limit()
    {
        // State byte 2, tournament number, prize pool, blind step 3, five bytes, five words, five
        // small-blind longs, a 64-byte title, start time and limit. FPPacketSlot.CreateHeader is
        // passed because the slot tags are looked up there rather than in FPPacket.
        byte[] raw = ServerPacket(FPPacketSlot.HPD_SL_TOURNAMENT, FPPacketSlot.MPSC_SL_TOUR_INFO_TAG,
            B(2), I32(31), I64(10000000), B(3), B(1, 2, 3, 4, 5),
            I16(10), I16(20), I16(30), I16(40), I16(50), I64(100), I64(200), I64(400), I64(800), I64(1600),
            Text("Sunday Cup", 64), I32(1700000000), I32(3600));
        MS_TOUR_INFO info = Assert.IsType<MPSC_SL_TOUR_INFO>(Received(raw, FPPacketSlot.CreateHeader)).tour_info;

        // The state byte 2 is expected to read as STATE.On.
        Assert.Equal(MS_TOUR_STATE.STATE.On, info.tour_state.bState);
        Assert.Equal((31, 10000000L, "Sunday Cup", 1700000000, 3600), (info.nTournamentNo, info.n64PrizePool, info.szTitle, info.tStartTime, info.tLimitTime));
        Assert.Equal(new long[] { 100, 200, 400, 800, 1600 }, info.n64SmallMoney);
        // getBlindLvLimit follows bBlindStep: 3 as read gives 8, and setting it to 0 gives 0.
        Assert.Equal(8, info.getBlindLvLimit());
        info.bBlindStep = 0;
        Assert.Equal(0, info.getBlindLvLimit());
    }

    [Fact]
    public void A_tournament_result_keeps_the_top_three_at_most()
    {
        // The player's own rank comes first, then a count word of 5, then five entries.
        byte[] five = ServerPacket(0, 0, Rank(7, "me", 12, 900, 0), I16(5),
            Rank(1, "a", 1, 5000, 300), Rank(2, "b", 2, 4000, 200), Rank(3, "c", 3, 3000, 100), Rank(4, "d", 4, 2000, 0), Rank(5, "e", 5, 1000, 0));
        var res = new MPSC_SL_TOUR_RESULT();
        // Reading stops after three entries, so the returned offset falls 2 × 109 = 218 bytes
        // short of the end: the fourth and fifth entries are left unread.
        Assert.Equal(five.Length - 2 * 109, res.ReadPacket(five));
        Assert.Equal(("me", 12, 900L), (res.rUserRank.osNickName, res.rUserRank.nUserRanking, res.rUserRank.n64TourPoint));
        Assert.Equal(new[] { "a", "b", "c" }, res.userTopInfo.Select(r => r.osNickName).ToArray());
        Assert.Equal(300L, res.userTopInfo[0].n64TourReward);

        byte[] one = ServerPacket(0, 0, Rank(7, "me", 1, 900, 50), I16(1), Rank(7, "me", 1, 900, 50));
        res = new MPSC_SL_TOUR_RESULT();
        Assert.Equal(one.Length, res.ReadPacket(one));
        // With a count of 1 there are still three top slots, and the two not filled keep empty
        // nicknames.
        Assert.Equal(new[] { "me", "", "" }, res.userTopInfo.Select(r => r.osNickName).ToArray());
    }
}

// The lobby's time bonus widget, fed the server's /TimeBonusInfo answer as MGASClient hands it over.
public class LobbyTimeBonusTests : WorldTest
{
    /// <summary>
    /// The GameObject is inactive while its fields are assigned, so the widget's Awake and OnEnable
    /// only run once every reference is set. GameManager is added only when missing, so repeated
    /// calls in one run don't make a second one.
    /// </summary>
    static N_TimeBonusUI Widget(string answer)
    {
        TestHost.NewScene();
        TestHost.Started();
        if (GameManager.Instance == null) new GameObject("GameManager").AddComponent<GameManager>();
        var go = new GameObject("timeBonus");
        go.SetActive(false);
        var ui = go.AddComponent<N_TimeBonusUI>();
        ui.timeBonusTime = new GameObject("time").AddComponent<tk2dTextMesh>();
        ui.gageAni = new GameObject("gage").AddComponent<SkeletonAnimation>();
        ui.rewartTxt1 = new GameObject("reward1").AddComponent<SysFontText>();
        ui.rewartTxt2 = new GameObject("reward2").AddComponent<SysFontText>();
        ui.collectBt = new GameObject("collect").AddComponent<tk2dUIItem>();
        ui.timeBonusStateObjs = Enumerable.Range(0, 4).Select(i => new GameObject("state" + i)).ToArray();
        go.SetActive(true);
        // One frame lets Start run before the answer arrives.
        PlayerLoop.Frame(0.02f);
        typeof(N_TimeBonusUI).GetMethod("ApiTimeBonusInfoCallback", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(ui, new object[] { MGASClient.RESULT.SUCCESS, answer });
        return ui;
    }

    /// <summary>
    /// The index of the first active state object, or -1 if none is shown.
    /// </summary>
    static int ActiveState(N_TimeBonusUI ui) => System.Array.FindIndex(ui.timeBonusStateObjs, o => o.activeSelf);

    [Fact]
    public void A_pending_time_bonus_counts_down_its_minutes_and_seconds()
    {
        // 125 seconds left is 2 minutes 5 seconds.
        var ui = Widget("{\"List\":[{\"BONUS_TYPE\":\"1\",\"REMAIN_SECOND\":\"125\",\"REWARD_YN\":\"0\",\"REWARD_CHIP\":\"626\",\"BONUS_CHIP\":\"1878\"}]}");
        Assert.Equal("02", ui.gageAni.AnimationName);
        Assert.Equal(0, ActiveState(ui));
        Assert.Equal("OnTimerCouting", ui.collectBt.SendMessageOnClickMethodName);
        Assert.Equal("$  ?", ui.rewartTxt1.Text);
        // The reward text clears the time as the countdown starts; the next second shows it.
        TestHost.Frames(1.05f);
        // After a little over a second the count shows 2:04. The pattern also accepts 2:05 in case
        // the frame timing ticks late.
        Assert.Matches("^02 : 0[45]$", ui.timeBonusTime.text);
    }

    [Fact]
    public void A_time_bonus_more_than_an_hour_away_counts_its_hours_in_the_minutes()
    {
        // 7325 seconds is 122 minutes and 5 seconds.
        var ui = Widget("{\"List\":[{\"BONUS_TYPE\":\"1\",\"REMAIN_SECOND\":\"7325\",\"REWARD_YN\":\"0\",\"REWARD_CHIP\":\"626\",\"BONUS_CHIP\":\"1878\"}]}");
        TestHost.Frames(1.05f);
        // The hours are not split out: 7325 / 60 = 122 stays in the minutes field.
        Assert.Matches("^122 : 0[45]$", ui.timeBonusTime.text);
    }

    [Fact]
    public void A_claimed_or_missing_time_bonus_shows_its_day_state()
    {
        // Type 3 with REWARD_YN 1 is already claimed today: animation "10", state 2, and the
        // button calls OnCompletedToday.
        var claimed = Widget("{\"List\":[{\"BONUS_TYPE\":\"3\",\"REMAIN_SECOND\":\"0\",\"REWARD_YN\":\"1\",\"REWARD_CHIP\":\"0\",\"BONUS_CHIP\":\"0\"}]}");
        Assert.Equal("10", claimed.gageAni.AnimationName);
        Assert.Equal(2, ActiveState(claimed));
        Assert.Equal("OnCompletedToday", claimed.collectBt.SendMessageOnClickMethodName);

        // Type 2 with nothing remaining and not yet claimed can be collected now: state 1, and the
        // button calls OnCollect.
        var due = Widget("{\"List\":[{\"BONUS_TYPE\":\"2\",\"REMAIN_SECOND\":\"0\",\"REWARD_YN\":\"0\",\"REWARD_CHIP\":\"10\",\"BONUS_CHIP\":\"20\"}]}");
        Assert.Equal("06", due.gageAni.AnimationName);
        Assert.Equal(1, ActiveState(due));
        Assert.Equal("OnCollect", due.collectBt.SendMessageOnClickMethodName);

        // An empty list falls back to animation "01", state 3 and OnBeforePlay.
        var none = Widget("{\"List\":[]}");
        Assert.Equal("01", none.gageAni.AnimationName);
        Assert.Equal(3, ActiveState(none));
        Assert.Equal("OnBeforePlay", none.collectBt.SendMessageOnClickMethodName);
    }
}

// The lobby's attendance popup, fed the server's /AttendanceEvent answer as MGASClient hands it over.
public class LobbyAttendanceTests : WorldTest
{
    /// <summary>
    /// Only Background and light get sprites, because those are the two the popup tints or swaps
    /// below. The item's BoxCollider carries whether the day can be clicked.
    /// </summary>
    static GameObject Day(int i)
    {
        var item = new GameObject(i.ToString());
        item.AddComponent<BoxCollider>();
        foreach (string part in new[] { "Background", "completed", "todayFrame", "light" })
        {
            var child = new GameObject(part);
            if (part == "Background" || part == "light") child.AddComponent<tk2dSprite>();
            child.transform.parent = item.transform;
        }
        return item;
    }

    static CPopUpAttendance Popup(params int[] statuses)
    {
        TestHost.NewScene();
        var popup = new GameObject("attendance").AddComponent<CPopUpAttendance>();
        // One day item per status, in the same order as the statuses passed.
        popup.items = Enumerable.Range(0, statuses.Length).Select(Day).ToArray();
        TestHost.Started();
        popup.Reset(1);
        // Each status becomes one ORDER_STATUS entry of the answer's list.
        string list = string.Join(",", statuses.Select(s => "{\"ORDER_STATUS\":\"" + s + "\"}"));
        typeof(CPopUpAttendance).GetMethod("ApiBeginnerAttendanceEventGet", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(popup, new object[] { MGASClient.RESULT.SUCCESS, "{\"Result\":{\"PROC_STAT\":\"00\"},\"List\":[" + list + "]}" });
        return popup;
    }

    /// <summary>
    /// "done" when the completed mark is shown, else "today" when framed, else "-". A "+" is added
    /// when the collider is enabled.
    /// </summary>
    static string State(GameObject item) =>
        (item.transform.Find("completed").gameObject.activeSelf ? "done" : item.transform.Find("todayFrame").gameObject.activeSelf ? "today" : "-")
        + (item.GetComponent<BoxCollider>().enabled ? "+" : "");

    [Fact]
    public void Claimed_days_are_sealed_and_todays_day_is_framed_and_clickable()
    {
        var popup = Popup(1, 1, 2, 3, 0);
        // Statuses 1, 1, 2, 3, 0 give two sealed days, day 2 framed and clickable, and the last
        // two clickable without a frame.
        Assert.Equal(new[] { "done", "done", "today+", "-+", "-+" }, popup.items.Select(State).ToArray());
        Assert.Equal("g_beginner_event_bg2", popup.items[0].transform.Find("light").GetComponent<tk2dSprite>().CurrentSprite.name);
        Assert.Equal(0.5f, popup.items[1].transform.Find("Background").GetComponent<tk2dSprite>().color.r);
    }

    [Fact]
    public void Without_a_claimable_day_every_coming_day_is_framed()
    {
        // With no status 2 in the list, every day after the claimed one is framed.
        var popup = Popup(1, 3, 3);
        Assert.Equal(new[] { "done", "today+", "today+" }, popup.items.Select(State).ToArray());
    }

    [Fact]
    public void A_refused_claim_leaves_todays_day_clickable()
    {
        var popup = Popup(1, 1, 2, 3, 0);
        // OnClickItem needs a tk2dUIItem, and the day item is given a sprite of its own too before
        // the click.
        popup.items[2].AddComponent<tk2dSprite>();
        popup.OnClickItem(popup.items[2].AddComponent<tk2dUIItem>());
        // PROC_STAT "01" is a refusal, so the day must stay framed and clickable.
        typeof(CPopUpAttendance).GetMethod("ApiBeginnerAttendanceEventRewardReceived", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(popup, new object[] { MGASClient.RESULT.SUCCESS, "{\"Result\":{\"PROC_STAT\":\"01\"}}" });
        Assert.Equal("today+", State(popup.items[2]));
    }
}

// The gift box, fed the server's /GiftBoxReceive pages as MGASClient hands them over.
public class LobbyGiftTests : WorldTest
{
    static CPopGift_GiftBox GiftBox()
    {
        TestHost.NewScene();
        TestHost.Started();
        // Kept inactive until the receive-all button and its collider are attached, so the box's
        // enable-time code finds them.
        var go = new GameObject("giftBox");
        go.SetActive(false);
        var box = go.AddComponent<CPopGift_GiftBox>();
        box.btnReceiveAll = new GameObject("receiveAll").AddComponent<tk2dUIUpDownButtonExt>();
        box.btnReceiveAll.gameObject.AddComponent<BoxCollider>();
        go.SetActive(true);
        return box;
    }

    /// <summary>
    /// Wraps one or more gift entries in a successful answer.
    /// </summary>
    static void Answer(CPopGift_GiftBox box, string list) =>
        typeof(CPopGift_GiftBox).GetMethod("ApiGiftBoxReceiveCallback", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(box, new object[] { MGASClient.RESULT.SUCCESS, "{\"Result\":{\"PROC_STAT\":\"00\"},\"List\":[" + list + "]}" });

    [Fact]
    public void A_page_of_gifts_is_read_into_the_gift_list()
    {
        var box = GiftBox();
        // The day digit is i % 9 + 1 so it stays a single character. For i = 3 this gives day 4,
        // sequence 903, avatar a3 and quantity 3000.
        string gift(int i) => "{\"SENDER_AVATAR\":\"a" + i + "\",\"SEND_DAY\":\"2026-12-0" + (i % 9 + 1) + "\",\"GIFT_SEQ\":\"" + (900 + i) + "\",\"SUBJECT\":\"Mina\",\"ITEM_NAME\":\"chips\",\"ITEM_QTY\":\"" + (1000 * i) + "\"}";
        Answer(box, string.Join(",", Enumerable.Range(1, 20).Select(gift)));

        // Every one of the twenty entries is kept.
        Assert.Equal(20, box.giftList.Count);
        Gift third = box.giftList[2];
        Assert.Equal(("Mina", "chips", "903", "2026-12-04", "a3", 3000), (third.sNick, third.sGift, third.sGiftSeq, third.sDay, third.sAvatarUrl, third.iItemQty));
    }

    [Fact]
    public void A_gift_of_several_shows_the_whole_amount_of_a_decimal_gift_text()
    {
        TestHost.Started();
        // ManagerScene supplies GameManager, whose money formatter the row's text is checked
        // against.
        PlayerLoop.LoadScene("ManagerScene");
        var go = new GameObject("giftBox");
        go.SetActive(false);
        var box = go.AddComponent<CPopGift_GiftBox>();
        box.btnReceiveAll = new GameObject("receiveAll").AddComponent<tk2dUIUpDownButtonExt>();
        box.btnReceiveAll.gameObject.AddComponent<BoxCollider>();
        // A scroll area is given because this answer is built into a row.
        box.scrollArea = new GameObject("scroll").AddComponent<tk2dUIScrollableArea>();
        go.SetActive(true);
        // One gift of two "1.5K CHIP" boxes, a row built from the page.
        Answer(box, "{\"SENDER_AVATAR\":\"\",\"SEND_DAY\":\"0\",\"GIFT_SEQ\":\"901\",\"SUBJECT\":\"Mina\",\"ITEM_NAME\":\"1.5K CHIP\",\"ITEM_QTY\":\"2\"}");

        var row = Object.FindObjectOfType<CPopGift_GiftBox_Item>();
        // Two boxes of 1.5K make 3000, formatted as ToStringMoney formats 3000 with
        // MONEY_TYPE_NODALAR_FLOAT, then " CHIP" is appended.
        Assert.Equal(GameManager.Instance.ToStringMoney(3000, GameManager.eMoneyPrintType.MONEY_TYPE_NODALAR_FLOAT) + " CHIP", row.txtItem.Text);
    }

    // A buddy row's gift button locks itself for two seconds as it opens the gift box
    // (CasinoBuddy.GiftBoxOpen); a second buddy's button pressed meanwhile comes back too.
    [Fact]
    public void The_gift_buttons_of_two_buddies_pressed_in_turn_both_come_back()
    {
        TestHost.NewScene();
        // EnableButton is called on AssignManager, so one is made when none is in the fresh scene.
        if (AssignManager.Instance == null) new GameObject("AssignManager").AddComponent<AssignManager>();
        var first = new GameObject("giftFirst").AddComponent<UIButton>();
        var second = new GameObject("giftSecond").AddComponent<UIButton>();

        AssignManager.Instance.EnableButton(first);
        TestHost.Frames(1f);
        AssignManager.Instance.EnableButton(second);
        // The first button was pressed 3.5 seconds ago and the second 2.5 seconds ago, both past
        // the two-second lock, so neither lock may keep its button off.
        TestHost.Frames(2.5f);

        Assert.True(first.isEnabled);
        Assert.True(second.isEnabled);
    }
}

// A bonus reaches the chips shown: its callers (the daily bonus's collect, the rewards) leave the new
// total to the top menu's coin effect, which adds what was paid to the account and a win to the play money.
public class LobbyEarnMoneyTests : WorldTest
{
    [Fact]
    public void A_bonus_paid_adds_to_the_account_and_a_win_to_the_play_money()
    {
        TestHost.Started();
        PlayerLoop.LoadScene("ManagerScene");
        // The starting total is 1,000,000.
        GlobalData.SetUserInfo(new MS_DBLoginInfo2 { n64TotalAccount = 1000000 });

        CPopupManager.Instance.showEarnMoneyCoinEff(0, 4000);
        CPopupManager.Instance.showEarnMoneyCoinEff(6000, 0, 1000);

        // The account gains the 4000 paid and the play money holds the 6000 won. The total of
        // 1,010,000 is the starting 1,000,000 plus both amounts.
        Assert.Equal((1004000L, 6000L, 1010000L), (GlobalData.g_lAccountMoney, GlobalData.g_lGameMoney, GlobalData.g_lTotAccount));
    }
}
