using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using syviTia;
using UnityEngine;
using Xunit;
using static NetworkTests;

// The slot machines TOT, BAB, TOM, DF, GD, WOJ, JW and CosmicWild: each scene as the Player loads
// it, its table and start answers handed to the manager's OnPacket as the network hands them, the
// spin button's spinClick sending the spin request on the game link, and the reels landing on the
// result's symbols.
public class SlotsB2Tests
{
    const int Usn = 1001;

    // The game link as NetworkManager holds it, connected to this test: the requests the client sends.
    sealed class GameLink : IDisposable
    {
        readonly TcpClient m_Client;
        readonly NetworkStream m_Stream;
        readonly HSRecvBuffer m_Recv = new HSRecvBuffer();

        public GameLink()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            NetworkManager.ConnectToGame("127.0.0.1", (ushort)((IPEndPoint)listener.LocalEndpoint).Port);
            m_Client = listener.AcceptTcpClient();
            listener.Stop();
            m_Stream = m_Client.GetStream();
            m_Stream.ReadTimeout = 5000;
            m_Recv.InitBuf();
            Assert.Equal(Written(new MPCS_SecretNumReq()), Request());
        }

        // The next request, as the client wrote it (the handshake's own scrambling undone).
        public byte[] Request()
        {
            var buf = new byte[8192];
            while (m_Recv.EndReadWaiting() == 0)
            {
                int got = m_Stream.Read(buf, 0, buf.Length);
                Assert.True(got > 0);
                m_Recv.AddRecvData(buf.Take(got).ToArray());
            }
            return ((byte[])m_Recv.recvPacketData.ToArray(typeof(byte))).Take((int)m_Recv.recvPacketSize).ToArray();
        }

        public void Dispose()
        {
            NetworkManager.instance.DisconnectFromGame();
            m_Client.Dispose();
        }
    }

    // The log-in's user, the managers' scene (a fresh one: the last test's lives on over loads, as
    // Unity keeps it), then the machine's scene added as the middle loading scene adds it; its
    // first frames run (Awake, Start: the manager takes packets from then on).
    static GameObject Enter(string scene)
    {
        TestHost.NewScene();
        TestHost.Started();
        DataHelper.Instance().Overwrite(new UserNo(Usn));
        if (AssignManager.Instance != null) UnityEngine.Object.DestroyImmediate(AssignManager.Instance.gameObject);
        PlayerLoop.LoadScene("ManagerScene");
        Application.LoadLevelAdditive(scene);
        TestHost.Frames(0.1f);
        return SceneManager.Instance.goOpenScene;
    }

    // A packet handed to the open scene as NetworkManager.PopPacket hands it.
    static void Answer(GameObject scene, byte[] raw, Func<int, int, HS_PK_HEADER> factory = null)
    {
        scene.SendMessage("OnPacket", Received(raw, factory));
    }

    static byte[] Longs(params long[] v) => v.SelectMany(BitConverter.GetBytes).ToArray();

    // Seat records (MS_SeatData and the machine's tail): the user in seat 0, the others empty.
    static byte[] Seats(int count, int tail)
    {
        byte[] seats = new byte[count * (122 + tail)];
        BitConverter.GetBytes(1u).CopyTo(seats, 0);
        BitConverter.GetBytes(Usn).CopyTo(seats, 4);
        return seats;
    }

    // The table's options (every bet open), then the chips moved to the table.
    static void OptionsAndMoney(GameObject scene, long money)
    {
        Answer(scene, ServerPacket(FPPacketSL.HPD_SL_COMMON, FPPacketSL.MPSC_SL_OPTION_INFO_TAG, new byte[48]), FPPacketSL.CreateHeader);
        Answer(scene, ServerPacket(FPPacket.HPD_SYS, FPPacket.MPSC_CHANGE_ACCOUNT_TAG, Longs(-money, money)));
    }

    // The machine's symbol prefabs, each marked (its layer) with its index, so that a reel's cell
    // shows which prefab it was made from.
    static void Mark(Transform[] symbolPre)
    {
        for (int i = 0; i < symbolPre.Length; i++) symbolPre[i].gameObject.layer = i;
    }

    // The reel's cells where a result lands (rows spaced by the reel's item distance, the middle
    // one at 0, as insertCurrectSymbol places them), bottom up, by the prefab each was made from
    // (or by what id gives).
    static int[] Shown(Component reel, int rows, Func<Transform, int> id = null, float spacing = 150f)
    {
        var cells = Enumerable.Range(0, reel.transform.childCount).Select(reel.transform.GetChild).Where(t => int.TryParse(t.name, out _)).ToArray();
        return Enumerable.Range(0, rows).Select(k => spacing * (k - rows / 2))
            .Select(y => cells.Single(t => Mathf.Abs(t.localPosition.y - y) < 1f)).Select(id ?? (t => t.gameObject.layer)).ToArray();
    }

    [Fact]
    public void TOT_a_spin_sends_its_request_and_the_reels_land_on_the_results_symbols()
    {
        GameObject scene = Enter("TrickOrTreatSlot");
        var manager = scene.GetComponent<TOTSlotManager>();
        using var link = new GameLink();
        const int H = FPPacketSL70.HPD_SL70;
        // The table (the user seated with no money in play yet; bets 100 to 1000 a line), the chips brought in, the start.
        Answer(scene, ServerPacket(H, 1, new byte[16], Longs(100, 200, 500, 1000), new byte[14], Seats(12, 8)), FPPacketSL70.CreateHeader);
        OptionsAndMoney(scene, 100000);
        Answer(scene, ServerPacket(H, 2, new byte[1], Longs(100000), BitConverter.GetBytes(100u), new byte[2], BitConverter.GetBytes(7u)), FPPacketSL70.CreateHeader);
        TestHost.Frames(0.2f);
        Mark(manager.rillManager.symbolPre);

        scene.SendMessage("spinClick");
        TestHost.Frames(0.1f);
        Assert.Equal(Written(new MPCS_SL70_SELECT_REQ { HWord = H, LWord = 11, bActionType = 0, dwBetMoney = 100, dwTableActionID = 7 }), link.Request());
        // The bet (100 a line, 20 lines) is taken from the play money as the request goes.
        Assert.Equal(98000, GlobalData.g_lGameMoney);

        byte[,] symbols = { { 1, 2, 3 }, { 4, 5, 6 }, { 7, 8, 9 }, { 10, 1, 2 }, { 3, 4, 5 } };
        Answer(scene, ServerPacket(H, 12, new byte[5], symbols.Cast<byte>().ToArray(), new byte[20 + 15 + 40 + 2], Longs(0), BitConverter.GetBytes(8u)), FPPacketSL70.CreateHeader);
        Answer(scene, ServerPacket(FPPacket.HPD_PLAY, FPPacket.MPSC_STAGE_CLEAR_TAG));
        TestHost.Frames(3f);

        for (int reel = 0; reel < 5; reel++)
            Assert.Equal(new[] { symbols[reel, 0] - 1, symbols[reel, 1] - 1, symbols[reel, 2] - 1 }, Shown(manager.rillManager.rillLines[reel], 3));
        Assert.Equal(8u, manager.dwTableActionID);
    }

    [Fact]
    public void BAB_a_spin_sends_its_request_and_the_reels_land_on_the_results_symbols()
    {
        GameObject scene = Enter("BeautyAndBeastSlot");
        var manager = scene.GetComponent<BABSlotManager>();
        using var link = new GameLink();
        const int H = FPPacketSL71.HPD_SL71;
        Answer(scene, ServerPacket(H, 1, new byte[16], Longs(100, 200, 500, 1000), new byte[14], Seats(12, 8)), FPPacketSL71.CreateHeader);
        OptionsAndMoney(scene, 100000);
        Answer(scene, ServerPacket(H, 2, new byte[1], Longs(100000), BitConverter.GetBytes(100u), new byte[2], BitConverter.GetBytes(7u)), FPPacketSL71.CreateHeader);
        TestHost.Frames(0.2f);
        Mark(manager.rillManager.symbolPre);

        scene.SendMessage("spinClick");
        TestHost.Frames(0.1f);
        Assert.Equal(Written(new MPCS_SL71_SELECT_REQ { HWord = H, LWord = 11, bActionType = 0, dwBetMoney = 100, dwTableActionID = 7 }), link.Request());
        // 100 a line, 40 lines.
        Assert.Equal(96000, GlobalData.g_lGameMoney);

        byte[,] symbols = { { 1, 2, 3, 4 }, { 5, 6, 1, 2 }, { 3, 4, 5, 6 }, { 2, 1, 4, 3 }, { 6, 5, 2, 1 } };
        Answer(scene, ServerPacket(H, 12, new byte[5], symbols.Cast<byte>().ToArray(), new byte[40 + 20 + 80 + 2], Longs(0), BitConverter.GetBytes(8u)), FPPacketSL71.CreateHeader);
        Answer(scene, ServerPacket(FPPacket.HPD_PLAY, FPPacket.MPSC_STAGE_CLEAR_TAG));
        TestHost.Frames(3f);

        for (int reel = 0; reel < 5; reel++)
            Assert.Equal(Enumerable.Range(0, 4).Select(row => symbols[reel, row] - 1), Shown(manager.rillManager.rillLines[reel], 4));
        Assert.Equal(8u, manager.dwTableActionID);
    }

    [Fact]
    public void TOM_a_spin_sends_its_request_and_the_reels_land_on_the_results_symbols()
    {
        GameObject scene = Enter("TreasureOfMayaSlot");
        var manager = scene.GetComponent<TOMSlotManager>();
        using var link = new GameLink();
        const int H = FPPacketSL72.HPD_SL72;
        Answer(scene, ServerPacket(H, 1, new byte[16], Longs(100, 200, 500, 1000), new byte[14], Seats(12, 8)), FPPacketSL72.CreateHeader);
        OptionsAndMoney(scene, 100000);
        // The start: seat, remaining money, bet, free spins, gauge, bonus, action id.
        Answer(scene, ServerPacket(H, 2, new byte[1], Longs(100000), BitConverter.GetBytes(100u), new byte[3], BitConverter.GetBytes(7u)), FPPacketSL72.CreateHeader);
        TestHost.Frames(0.2f);
        Mark(manager.rillManager.symbolPre);

        scene.SendMessage("spinClick");
        TestHost.Frames(0.1f);
        Assert.Equal(Written(new MPCS_SL72_SELECT_REQ { HWord = H, LWord = 11, bActionType = 0, dwBetMoney = 100, dwTableActionID = 7 }), link.Request());
        // 100 a line, 40 lines.
        Assert.Equal(96000, GlobalData.g_lGameMoney);

        byte[,] symbols = { { 1, 2, 3, 4 }, { 5, 6, 1, 2 }, { 3, 4, 5, 6 }, { 2, 1, 4, 3 }, { 6, 5, 2, 1 } };
        Answer(scene, ServerPacket(H, 12, new byte[5], symbols.Cast<byte>().ToArray(), new byte[40 + 20 + 80 + 3], Longs(0), BitConverter.GetBytes(8u)), FPPacketSL72.CreateHeader);
        Answer(scene, ServerPacket(FPPacket.HPD_PLAY, FPPacket.MPSC_STAGE_CLEAR_TAG));
        TestHost.Frames(3f);

        for (int reel = 0; reel < 5; reel++)
            Assert.Equal(Enumerable.Range(0, 4).Select(row => symbols[reel, row] - 1), Shown(manager.rillManager.rillLines[reel], 4));
        Assert.Equal(8u, manager.dwTableActionID);
    }

    [Fact]
    public void DF_a_spin_sends_its_request_and_the_reels_land_on_the_results_symbols()
    {
        GameObject scene = Enter("DreamingFreezySlot");
        var manager = scene.GetComponent<DFSlotManager>();
        using var link = new GameLink();
        const int H = FPPacketSL73.HPD_SL73;
        Answer(scene, ServerPacket(H, 1, new byte[16], Longs(100, 200, 500, 1000), new byte[14], Seats(12, 8)), FPPacketSL73.CreateHeader);
        OptionsAndMoney(scene, 100000);
        // The start: seat, remaining money, bet, re-spins, free spins, four gauges, bonus, action id.
        Answer(scene, ServerPacket(H, 2, new byte[1], Longs(100000), BitConverter.GetBytes(100u), new byte[7], BitConverter.GetBytes(7u)), FPPacketSL73.CreateHeader);
        TestHost.Frames(0.2f);
        Mark(manager.rillManager.symbolPre);

        scene.SendMessage("spinClick");
        TestHost.Frames(0.1f);
        Assert.Equal(Written(new MPCS_SL73_SELECT_REQ { HWord = H, LWord = 11, bActionType = 0, dwBetMoney = 100, dwTableActionID = 7 }), link.Request());
        // 100 a line, 20 lines.
        Assert.Equal(98000, GlobalData.g_lGameMoney);

        byte[,] symbols = { { 1, 2, 3 }, { 4, 5, 6 }, { 1, 3, 5 }, { 2, 4, 6 }, { 6, 5, 4 } };
        Answer(scene, ServerPacket(H, 12, new byte[5], symbols.Cast<byte>().ToArray(), new byte[20 + 15 + 40 + 4], Longs(0), BitConverter.GetBytes(8u)), FPPacketSL73.CreateHeader);
        Answer(scene, ServerPacket(FPPacket.HPD_PLAY, FPPacket.MPSC_STAGE_CLEAR_TAG));
        TestHost.Frames(3f);

        for (int reel = 0; reel < 5; reel++)
            Assert.Equal(Enumerable.Range(0, 3).Select(row => symbols[reel, row] - 1), Shown(manager.rillManager.rillLines[reel], 3));
        Assert.Equal(8u, manager.dwTableActionID);
    }

    [Fact]
    public void GD_a_spin_sends_its_request_and_the_reels_land_on_the_results_symbols()
    {
        GameObject scene = Enter("GoldenDragonSlot");
        var manager = scene.GetComponent<GDSlotManager>();
        using var link = new GameLink();
        const int H = FPPacketSL74.HPD_SL74;
        // The table (its pay table after the seats), the chips brought in, the start (seat,
        // remaining money, bet, four gauges, bonus, free spins, action id).
        Answer(scene, ServerPacket(H, 1, new byte[16], Longs(100, 200, 500, 1000), new byte[14], Seats(12, 8), new byte[4 * 11 * 5]), FPPacketSL74.CreateHeader);
        OptionsAndMoney(scene, 100000);
        Answer(scene, ServerPacket(H, 2, new byte[1], Longs(100000), BitConverter.GetBytes(100u), new byte[6], BitConverter.GetBytes(7u)), FPPacketSL74.CreateHeader);
        TestHost.Frames(0.2f);

        scene.SendMessage("spinClick");
        TestHost.Frames(0.1f);
        Assert.Equal(Written(new MPCS_SL74_SELECT_REQ { HWord = H, LWord = 11, bActionType = 0, dwBetMoney = 100, dwTableActionID = 7 }), link.Request());
        // 100 a line, 50 lines.
        Assert.Equal(95000, GlobalData.g_lGameMoney);

        byte[,] symbols = { { 1, 2, 3, 4 }, { 5, 6, 7, 8 }, { 9, 10, 1, 2 }, { 3, 4, 5, 6 }, { 7, 8, 9, 10 } };
        Answer(scene, ServerPacket(H, 12, new byte[5], symbols.Cast<byte>().ToArray(), new byte[50 + 20 + 100 + 3], Longs(0), BitConverter.GetBytes(8u)), FPPacketSL74.CreateHeader);
        Answer(scene, ServerPacket(FPPacket.HPD_PLAY, FPPacket.MPSC_STAGE_CLEAR_TAG));
        TestHost.Frames(3f);

        // Each cell is the one symbol prefab, its picture and id set from the result (ids from 0).
        for (int reel = 0; reel < 5; reel++)
            Assert.Equal(Enumerable.Range(0, 4).Select(row => symbols[reel, row] - 1), Shown(manager.rillManager.rillLines[reel], 4, t => t.GetComponent<GDSymbol>().symbolId));
        Assert.Equal(8u, manager.dwTableActionID);
    }

    [Fact]
    public void WOJ_a_spin_sends_its_request_and_the_reels_land_on_the_results_symbols()
    {
        GameObject scene = Enter("WheelOfJackpotSlot");
        var manager = scene.GetComponent<WOJManager>();
        using var link = new GameLink();
        const int H = FPPacketSL75.HPD_SL75;
        // The table (no seats; its pay table), the player seated, the chips brought in, the start
        // (seat, remaining money, bet, bonus, free spins, action id).
        Answer(scene, ServerPacket(H, 1, new byte[12], Longs(100, 200, 500, 1000), new byte[4 + 4 * 11 * 3]), FPPacketSL75.CreateHeader);
        scene.SendMessage("OnQuickPacket", Received(ServerPacket(FPPacket.HPD_PLAY, FPPacket.MPSC_SEAT_DOWN3_TAG, new byte[1], Seats(1, 0))));
        OptionsAndMoney(scene, 100000);
        Answer(scene, ServerPacket(H, 2, new byte[1], Longs(100000), BitConverter.GetBytes(100u), new byte[2], BitConverter.GetBytes(7u)), FPPacketSL75.CreateHeader);
        TestHost.Frames(0.2f);
        // The user list shows the seated player.
        Assert.Equal(Usn, UnityEngine.Object.FindObjectOfType<WWUserManager>().userDatas.Single(u => u.seatNo == 0).userNo);
        Mark(manager.rillManager.symbolPre);

        scene.SendMessage("spinClick");
        TestHost.Frames(0.1f);
        Assert.Equal(Written(new MPCS_SL75_SELECT_REQ { HWord = H, LWord = 11, bActionType = 0, dwBetMoney = 100, dwTableActionID = 7 }), link.Request());
        // 100 a line, 5 lines.
        Assert.Equal(99500, GlobalData.g_lGameMoney);

        byte[,] symbols = { { 1, 2, 3 }, { 4, 5, 6 }, { 7, 1, 2 } };
        Answer(scene, ServerPacket(H, 12, new byte[5], symbols.Cast<byte>().ToArray(), new byte[5 + 9 + 10 + 9 + 3 + 3], Longs(0), BitConverter.GetBytes(8u)), FPPacketSL75.CreateHeader);
        Answer(scene, ServerPacket(FPPacket.HPD_PLAY, FPPacket.MPSC_STAGE_CLEAR_TAG));
        TestHost.Frames(3f);

        for (int reel = 0; reel < 3; reel++)
            Assert.Equal(Enumerable.Range(0, 3).Select(row => symbols[reel, row] - 1), Shown(manager.rillManager.rillLines[reel], 3));
    }

    [Fact]
    public void JW_a_spin_sends_its_request_and_the_reels_land_on_the_results_symbols()
    {
        GameObject scene = Enter("JourneyToTheWestSlot");
        var manager = scene.GetComponent<JWManager>();
        using var link = new GameLink();
        const int H = FPPacketSL76.HPD_SL76;
        // The table (its pay table and plain board after the seats), the chips brought in, the
        // start (seat, remaining money, bet, bonus, re-spins, free spins, four tiles, action id).
        Answer(scene, ServerPacket(H, 1, new byte[16], Longs(100, 200, 500, 1000), new byte[14], Seats(12, 8), new byte[4 * 14 * 5 + 32]), FPPacketSL76.CreateHeader);
        OptionsAndMoney(scene, 100000);
        Answer(scene, ServerPacket(H, 2, new byte[1], Longs(100000), BitConverter.GetBytes(100u), new byte[7], BitConverter.GetBytes(7u)), FPPacketSL76.CreateHeader);
        TestHost.Frames(0.2f);

        scene.SendMessage("spinClick");
        TestHost.Frames(0.1f);
        Assert.Equal(Written(new MPCS_SL76_SELECT_REQ { HWord = H, LWord = 11, bActionType = 0, dwBetMoney = 100, dwTableActionID = 7 }), link.Request());
        // 100 a line, 30 lines.
        Assert.Equal(97000, GlobalData.g_lGameMoney);

        byte[,] symbols = { { 1, 2, 3 }, { 4, 5, 6 }, { 7, 8, 9 }, { 10, 1, 2 }, { 3, 4, 5 } };
        Answer(scene, ServerPacket(H, 12, new byte[5], symbols.Cast<byte>().ToArray(), new byte[30 + 15 + 60 + 15 + 5 + 3], Longs(0), BitConverter.GetBytes(8u)), FPPacketSL76.CreateHeader);
        Answer(scene, ServerPacket(FPPacket.HPD_PLAY, FPPacket.MPSC_STAGE_CLEAR_TAG));
        TestHost.Frames(3f);

        // Each cell is the one symbol prefab, its picture and id set from the result (ids from 0).
        for (int reel = 0; reel < 5; reel++)
            Assert.Equal(Enumerable.Range(0, 3).Select(row => symbols[reel, row] - 1), Shown(manager.rillManager.rillLines[reel], 3, t => t.GetComponent<JWSymbol>().symbolId));
    }

    [Fact]
    public void CosmicWild_a_spin_sends_its_request_and_the_reels_land_on_the_results_symbols()
    {
        GameObject scene = Enter("CosmicSlot");
        var manager = scene.GetComponent<CosmicWildSlotManager>();
        using var link = new GameLink();
        const int H = FPPacketSL84.HPD_SL84;
        // The table (six seats, each with points and gauge; its pay table and star counts), the
        // chips brought in, the start (seat, remaining money, bet, action id).
        Answer(scene, ServerPacket(H, 1, new byte[16], Longs(100, 200, 500, 1000), new byte[4], Seats(6, 9), new byte[4 * 7 * 3 + 4]), FPPacketSL84.CreateHeader);
        OptionsAndMoney(scene, 100000);
        Answer(scene, ServerPacket(H, 2, new byte[1], Longs(100000), BitConverter.GetBytes(100u), BitConverter.GetBytes(7u)), FPPacketSL84.CreateHeader);
        TestHost.Frames(0.2f);

        scene.SendMessage("spinClick");
        TestHost.Frames(0.1f);
        Assert.Equal(Written(new MPCS_SL84_SELECT_REQ { HWord = H, LWord = 11, dwBetMoney = 100, dwTableActionID = 7 }), link.Request());
        // 100 on its one line.
        Assert.Equal(99900, GlobalData.g_lGameMoney);

        // Each reel's five cells alternate symbol and gap (0).
        byte[,] symbols = { { 1, 0, 2, 0, 3 }, { 0, 4, 0, 5, 0 }, { 6, 0, 7, 0, 1 } };
        Answer(scene, ServerPacket(H, 12, new byte[4], symbols.Cast<byte>().ToArray(), new byte[1 + 12], Longs(0), BitConverter.GetBytes(8u)), FPPacketSL84.CreateHeader);
        Answer(scene, ServerPacket(FPPacket.HPD_PLAY, FPPacket.MPSC_STAGE_CLEAR_TAG));
        TestHost.Frames(3f);

        // Each cell is the one symbol prefab, its picture and id set from the result (ids from 0, a gap -1).
        for (int reel = 0; reel < 3; reel++)
            Assert.Equal(Enumerable.Range(0, 5).Select(row => symbols[reel, row] - 1), Shown(manager.rillManager.rillLines[reel], 5, t => t.GetComponent<CosmicWildSymbol>().symbolId));
    }
}
