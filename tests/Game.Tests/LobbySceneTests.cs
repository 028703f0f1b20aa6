using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The lobby's shared parts as the Player builds them (the managers' scene, then the lobby's), pressed
// as the typed input presses the scene's buttons.
public class LobbySceneTests : WorldTest
{
    static CasinoLobby Lobby()
    {
        TestHost.Started();
        PlayerLoop.LoadScene("ManagerScene");
        Application.LoadLevelAdditive("LobbyScene");
        TestHost.Frames(0.1f);
        return GameObject.Find("CasinoLobby").GetComponent<CasinoLobby>();
    }

    static void Press(string line)
    {
        TypedInput.Add("0 " + line);
        TestHost.Frames(0.3f);
    }

    [Fact]
    public void The_channel_list_blocks_the_lobby_until_it_closes()
    {
        CasinoLobby lobby = Lobby();
        lobby.nBlindList.gameObject.SetActive(true); // shown as a game is picked
        Assert.True(lobby.nLobbyManager.nguiBlock.activeSelf);

        // Its close shrinks it, then hides it: its OnDisable lifts the block.
        lobby.nBlindList.ClosePop();
        TestHost.Frames(0.5f);
        Assert.False(lobby.nBlindList.gameObject.activeSelf);
        Assert.False(lobby.nLobbyManager.nguiBlock.activeSelf);
    }

    [Fact]
    public void The_gift_box_clears_the_gift_marks_and_a_pending_gift_at_the_lobbys_start_lights_them()
    {
        CasinoLobby lobby = Lobby();
        GameObject topMark = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().goNewImage[1];
        lobby.nLobbyManager.showGiftBox();
        Assert.False(lobby.nLobbyManager.newIcons[1].activeSelf);
        Assert.False(topMark.activeSelf);

        // The server's /NotificationInfo answer: a gift waits.
        typeof(CasinoLobby).GetMethod("ApiNotificationCallback", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(lobby, new object[] { MGASClient.RESULT.SUCCESS, "{\"Result\":{\"PROC_STAT\":\"00\"},\"List\":[{\"NEW_TYPE\":\"GIFT\",\"NEW_YN\":1}]}" });
        Assert.True(lobby.nLobbyManager.newIcons[1].activeSelf);
        Assert.True(topMark.activeSelf);
    }

    [Fact]
    public void Turning_the_last_notice_off_saves_every_notice_off_and_the_help_desk_mails_the_support()
    {
        Lobby();
        Array.Fill(SceneManager.Instance.fOption, 1f); // every option on, as a new user's start reads them
        CPopupManager.Instance.ShowOption();
        TestHost.Frames(0.3f);
        Press("PopupOption(Clone)0 OnButtons SystemOn");
        Press("PopupOption(Clone)0 OnButtons FriendOn");
        Assert.Equal((0f, 0f, 0f), (PlayerPrefs.GetFloat("gcm"), PlayerPrefs.GetFloat("system"), PlayerPrefs.GetFloat("friend")));
        Assert.Equal(0, PlayerPrefs.GetInt("isPushAlarm"));

        // The help desk's OK opens a mail to the support address, the device's details in its body.
        Press("PopupOption(Clone)0 OnButtons BtnHelpDesk");
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { Press("HelpDesk OnOkButton"); }
        finally { Console.SetOut(console); }
        Assert.Contains("Application.OpenURL: mailto:support@helpdesk.example?body=", log.ToString());
        Assert.Contains("OS%20%3A%20", log.ToString());
        Assert.Null(GameObject.Find("HelpDesk"));
    }

    [Fact]
    public void A_refusals_ok_box_leaves_the_popup_stack_as_it_was_once_closed()
    {
        Lobby();
        int before = CPopupManager.Instance.popupStack.Count;
        GameObject box = CPopupManager.Instance.ShowMessagePopOk("refused");
        TestHost.Frames(0.3f);
        Assert.Equal(before + 1, CPopupManager.Instance.popupStack.Count);
        box.GetComponent<CPopMessage>().OnClickBtnOk();
        TestHost.Frames(0.5f);
        Assert.Equal(before, CPopupManager.Instance.popupStack.Count);
    }

    // A casino game button grows and shrinks back once; the table list is asked as the grow ends, once.
    [Fact]
    public void A_casino_game_button_asks_the_table_list_once()
    {
        Lobby();
        new GameObject("GoHoldem").AddComponent<UIButton>();
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        Debug.DEBUGGER level = Debug.m_DebugLevel;
        Debug.m_DebugLevel = Debug.DEBUGGER.ON; // the game's log, where the link logs each packet sent
        try { Press("ManagerScene OnCasinoLobbyButton GoHoldem"); TestHost.Frames(1f); }
        finally { Console.SetOut(console); Debug.m_DebugLevel = level; }
        Assert.Single(Regex.Matches(log.ToString(), "SendPacket H:" + FPPacket_LSMC.HPD_MOBILE + " L:" + FPPacket_LSMC.LMCS_M_TABLELIST_REQ_TAG + "\\b"));
    }

    // A buddy's challenge with no table list known, or at no table of the list, finds no table to join.
    [Fact]
    public void A_challenge_to_a_buddy_at_no_listed_table_finds_no_table()
    {
        Lobby();
        var row = new GameObject("buddyRow").AddComponent<SetBuddy>();
        row.iJoinNo = 70002;
        var challenge = new GameObject("Challenge");
        challenge.transform.parent = row.transform;
        LobbyManager.Instance.listBuddyRanking.Add(new MS_BuddyInfo { nUserNo = 70002, wTableNo = 0, osNickName = "Jo" });
        (UIButton.current, UIEventTrigger.current) = (challenge.AddComponent<UIButton>(), challenge.AddComponent<UIEventTrigger>());
        try
        {
            ButtonManager.Instance.OnLobbyButton();
            Assert.Null(LobbyManager.Instance.joinTable);
            DataHelper.Instance().Overwrite(new GameTableList());
            ButtonManager.Instance.OnLobbyButton();
            Assert.Null(LobbyManager.Instance.joinTable);
        }
        finally
        {
            (UIButton.current, UIEventTrigger.current) = (null, null);
            DataHelper.Instance().Remove<GameTableList>();
        }
    }

    // The web event, event and attendance popups closed over another popup take only themselves off the stack.
    [Theory]
    [InlineData(typeof(CPopUpWebEvent))]
    [InlineData(typeof(CPopEvent1))]
    [InlineData(typeof(CPopEvent2))]
    [InlineData(typeof(CPopGameEvent))]
    [InlineData(typeof(CPopEventMonthlyMem))]
    [InlineData(typeof(CPopUpAttendance))]
    public void An_event_popup_closed_over_another_leaves_the_other_on_the_stack(Type popupType)
    {
        Lobby();
        CPopupBase under = CPopupManager.Instance.ShowMessagePopOk("under").GetComponent<CPopMessage>();
        TestHost.Frames(0.3f);
        var popup = (CPopupBase)new GameObject(popupType.Name).AddComponent(popupType);
        TestHost.Frames(0.3f);
        popup.Close();
        TestHost.Frames(0.5f);
        Assert.Contains(under, CPopupManager.Instance.popupStack);
    }

    // The server's friend details failing or refused ends the friends' load as failed, so the next load runs.
    [Fact]
    public void A_failed_friend_details_answer_ends_the_friends_load_as_failed()
    {
        const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
        foreach ((MGASClient.RESULT result, string text) in new[] { (MGASClient.RESULT.GENERAL_FAIL, "request time out"), (MGASClient.RESULT.SUCCESS, "{\"Result\":{\"PROC_STAT\":\"01\"}}") })
        {
            var friends = new FBFriendsManager();
            bool? loaded = null;
            typeof(FBFriendsManager).GetField("loadPlayerInfoPages", flags).SetValue(friends, 1);
            typeof(FBFriendsManager).GetField("loadNextGameFriendsCallback", flags).SetValue(friends, new FBFriendsManager.OnLoadComplete(ok => loaded = ok));
            typeof(FBFriendsManager).GetMethod("ApiFacebookFriendsCallback", flags).Invoke(friends, new object[] { result, text });
            Assert.False(loaded);
            Assert.Null(typeof(FBFriendsManager).GetField("loadNextGameFriendsCallback", flags).GetValue(friends));
        }
    }

    // A game invitation spends the day's quota and the friend's 24 hours only once the server has sent it.
    [Fact]
    public void A_game_invitation_spends_its_quota_only_when_sent()
    {
        Lobby();
        const BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
        LobbyManager.Instance.CreateFBFriendsManager();
        FBFriendsManager friends = LobbyManager.Instance.fbFriendsManager;
        var item = new GameObject("inviteRow").AddComponent<CPopGameInvitation_Item>();
        item.btnSend = new GameObject("send").AddComponent<tk2dUIUpDownButtonExt>();
        item.btnSend.gameObject.AddComponent<BoxCollider>();
        typeof(CPopGameInvitation_Item).GetField("fbid", flags).SetValue(item, "1234");
        MethodInfo answer = typeof(CPopGameInvitation_Item).GetMethod("ApiGcmSendInfo", flags);

        item.SendGift();
        answer.Invoke(item, new object[] { MGASClient.RESULT.GENERAL_FAIL, "request time out" });
        Assert.Equal(20, friends.getSendCount("GameInvitation"));
        Assert.True(friends.isOverSent24H("GameInvitation", "1234"));

        item.SendGift();
        answer.Invoke(item, new object[] { MGASClient.RESULT.SUCCESS, "{\"Result\":{\"PROC_STAT\":\"00\"}}" });
        Assert.Equal(19, friends.getSendCount("GameInvitation"));
        Assert.False(friends.isOverSent24H("GameInvitation", "1234"));
    }
}
