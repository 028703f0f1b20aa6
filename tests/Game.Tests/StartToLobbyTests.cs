using System.Diagnostics;
using System.Threading;
using UnityEngine;
using Xunit;

// The start as the Player runs it, against the servers' stand-in: Splash, the managers, the log-in
// scene, the guest log-in typed as the README gives it, the lobby.
public class StartToLobbyTests : WorldTest
{
    [Fact]
    public void The_guest_log_in_reaches_the_lobby_whose_start_asks_the_servers_for_the_profile()
    {
        GameServer.Server.Start(0, 0);
        Program.PointApiAt("http://127.0.0.1:" + GameServer.Server.HttpPort);
        N_TournamentListPop._tournamentListPck = null;
        TutorialManager.lobbyTutorialActived = false;
        PlayerLoop.LoadScene("Splash");
        TypedInput.Add("0 ButtonFunction OnButtons Btn_Guest");

        // The lobby's Start asks the lobby server for the user's profile; its answer names the
        // guest in the top menu's profile. The tournament report's server time makes the lobby ask
        // for the day's tournaments; the log-in popup check asks the plug-in (none here) for a
        // share or link reward, then a new guest (no level points) gets the first tutorial.
        CasinoProfile profile = null;
        var clock = Stopwatch.StartNew();
        while (clock.Elapsed.TotalSeconds < 90 && (profile == null || string.IsNullOrEmpty(profile.sysFontNick.Text)
               || N_TournamentListPop._tournamentListPck == null || !TutorialManager.lobbyTutorialActived))
        {
            PlayerLoop.Frame(0.05f);
            Thread.Sleep(5);
            if (GameObject.Find("CasinoLobby") != null)
                profile = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().goUserProfile.GetComponent<CasinoProfile>();
        }

        Assert.NotNull(profile);
        Assert.Equal(SceneManager.eScene.CasinoLobby, SceneManager.Instance._eSceneState);
        Assert.Same(GameObject.Find("CasinoLobby"), NetworkManager.instance._CurrentSceneHandler);
        Assert.Equal(GameServer.Accounts.Find(GlobalData.g_iUSN).Nick, profile.sysFontNick.Text);
        Assert.True(N_TournamentListPop.isTournaActived()); // the stand-in's tournament of the day
        Assert.True(TutorialManager.lobbyTutorialActived);
        // The guest's id is kept for the log-in screen; its log-in token is not kept in the prefs.
        Assert.Equal(GlobalData.g_UserID, PlayerPrefs.GetString("id"));
        Assert.False(PlayerPrefs.HasKey("pw"));
    }

    [Fact]
    public void The_log_in_fields_take_the_saved_id_and_password_and_the_saved_password_is_dropped()
    {
        PlayerPrefs.SetString("id", "guest1001");
        PlayerPrefs.SetString("pw", "7dc57d2434814185");
        var loadid = new GameObject("Login").AddComponent<Loadid>();
        loadid.uiId = new GameObject("id").AddComponent<UIInput>();
        loadid.uiPw = new GameObject("pw").AddComponent<UIInput>();
        PlayerLoop.Frame(0.05f);

        Assert.Equal("guest1001", loadid.uiId.value);
        Assert.Equal("7dc57d2434814185", loadid.uiPw.value);
        Assert.False(PlayerPrefs.HasKey("pw"));
        Assert.Equal("guest1001", PlayerPrefs.GetString("id"));
    }

    // A game's scene set from the lobby and, before its packs are in, the lobby set again: the
    // lobby is what loads, as the scene state says.
    [Fact]
    public void A_scene_set_while_another_downloads_is_the_one_loaded()
    {
        GameServer.Server.Start(0, 0);
        Program.PointApiAt("http://127.0.0.1:" + GameServer.Server.HttpPort);
        PlayerLoop.LoadScene("Splash");
        TypedInput.Add("0 ButtonFunction OnButtons Btn_Guest");
        var clock = Stopwatch.StartNew();
        while (clock.Elapsed.TotalSeconds < 90 && NetworkManager.instance?._CurrentSceneHandler?.name != "CasinoLobby")
        {
            PlayerLoop.Frame(0.05f);
            Thread.Sleep(5);
        }

        SceneManager.Instance.SetScene(SceneManager.eScene.Sicbo);
        SceneManager.Instance.SetScene(SceneManager.eScene.CasinoLobby);
        for (int i = 0; i < 100; i++) { PlayerLoop.Frame(0.05f); Thread.Sleep(20); }
        Assert.Equal(SceneManager.eScene.CasinoLobby, SceneManager.Instance._eSceneState);
        Assert.NotNull(GameObject.Find("CasinoLobby"));
        Assert.Null(GameObject.Find("Sicbo"));
    }
}
