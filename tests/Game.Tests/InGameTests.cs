using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;
using static NetworkTests;

// What a player does in a game beside playing it: leaving it, an emoticon shown at a seat.
public class InGameTests : WorldTest
{
    // Leaving Hero from its top menu's home button: the close request, the server's answer with the
    // chips it holds, then the lobby link's log-in by token (the servers' stand-in, as the lobby
    // server) and the lobby's scene (its packs taken as loaded: the start's CDN is not here), before
    // the 3 s fallback that leaves without an answer.
    [Fact]
    public void Leaving_a_game_takes_the_servers_chips_from_the_close_answer_and_loads_the_lobby()
    {
        GameServer.Server.Start(0, 0);
        Program.PointApiAt("http://127.0.0.1:" + GameServer.Server.HttpPort);
        GlobalDefine._isAssetBundleScene = false;
        GameServer.Account user = GameServer.Accounts.Create();
        (user.Id, user.Token) = ("guest" + user.Usn, "token" + user.Usn);
        TestHost.Started();
        TestHost.Downloaded("basic_info", "DROP TABLE IF EXISTS GAME_LEVEL_INFO; CREATE TABLE GAME_LEVEL_INFO (GAME_LEVEL INTEGER, START_POINT INTEGER, END_POINT INTEGER, BONUS_POINT INTEGER);"
            + "INSERT INTO GAME_LEVEL_INFO VALUES (0, 0, 1000, 0), (1, 1000, 3000, 0);");
        (GlobalData.g_iUSN, GlobalData.g_strLoginToken) = (user.Usn, user.Token);
        DataHelper.Instance().Overwrite(new UserNo(user.Usn));
        DataHelper.Instance().Overwrite(new UserID(user.Id, "", 0));
        (N_GData.instance.originLobbyIP, N_GData.instance.lobbyPort) = ("127.0.0.1", GameServer.Server.TcpPort);
        Application.LoadLevelAdditive("ManagerScene");
        _ = NetworkManager.instance;
        Application.LoadLevelAdditive("Slot");
        TestHost.Frames(0.06f);
        using var link = new GameLink();

        float left = Time.time;
        CPopupManager.Instance.OnRoomBack();   // the top menu's Btn_Home, not seated
        link.Request(FPPacket.HPD_CONNECT, FPPacket.MPCS_CONNECT_CLOSE_REQ_TAG);
        link.Answer(FPPacket.HPD_CONNECT, FPPacket.MPSC_CONNECT_CLOSE_RES_TAG, (byte)0, 987654L);
        var clock = Stopwatch.StartNew();
        while (clock.Elapsed.TotalSeconds < 30 && GameObject.Find("CasinoLobby") == null)
        {
            PlayerLoop.Frame(0.02f);
            Thread.Sleep(5);
        }

        Assert.Equal(987654L, GlobalData.tSTAccountMoney);
        Assert.NotNull(GameObject.Find("CasinoLobby"));
        Assert.Equal(SceneManager.eScene.CasinoLobby, SceneManager.Instance._eSceneState);
        Assert.True(Time.time - left < 3f);
    }

    // A player's emoticon as the server relays it (type 6, the sender's seat): shown over that seat.
    [Fact]
    public void A_relayed_emoticon_is_shown_at_the_senders_seat()
    {
        TestHost.Started();
        PlayerLoop.LoadScene("ManagerScene");
        DataHelper.Instance().Overwrite(new UserNo(70002));
        LobbyManager.Instance.bGameType = 51;
        Application.LoadLevelAdditive("Baccarat");
        var m = GameObject.Find("Baccarat").GetComponent<BCGameManager>();
        SceneManager.Instance._eSceneState = SceneManager.eScene.BCGame;
        TestHost.Frames(0.1f);
        m.OnQuickPacket(Popped(FPPacket.HPD_PLAY, FPPacket.MPSC_SEAT_DOWN3_TAG, B(3), TableGameTestsA.Seat(2, 70002, 100000, "me")));
        TestHost.Frames(0.1f);

        string sad = GameManager.Instance.GetEmoticonMsg(1);
        byte[] text = Encoding.Unicode.GetBytes(sad);
        m.OnQuickPacket(Popped(FPPacket.HPD_SYS, FPPacket.MPBT_MSG_TAG, B(6, 3, 8, 3), I16(sad.Length + 1), text, B(0, 0)));
        TestHost.Frames(0.1f);

        BC5Player seat = GameObject.Find("Baccarat/player3").GetComponent<BC5Player>();
        Assert.Equal(seat.transform.localPosition, seat.goEmoticon.transform.localPosition);
        Assert.True(seat.goEmoticon.activeInHierarchy);
    }
}
