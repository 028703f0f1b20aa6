using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static NetworkTests;

// The slot machines TOT, BAB, TOM, DF, GD, WOJ, JW and CosmicWild: each scene as the Player loads
// it, its table and start answers handed to the manager's OnPacket as the network hands them, the
// spin button's spinClick sending the spin request on the game link, and the reels landing on the
// result's symbols.
public class SlotsB2Tests : WorldTest
{
    const int Usn = 1001;

    // The log-in's user, the managers' scene, then the machine's scene added as the middle loading
    // scene adds it; its first frames run (Awake, Start: the manager takes packets from then on).
    static GameObject Enter(string scene)
    {
        TestHost.Started();
        DataHelper.Instance().Overwrite(new UserNo(Usn));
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

    static readonly byte[] Bets = I64(100, 200, 500, 1000);

    // Seat records (MS_SeatData and the machine's tail): the user in seat 0, the others empty.
    static byte[] Seats(int count, int tail)
    {
        byte[] seats = new byte[count * (122 + tail)];
        BitConverter.GetBytes(1u).CopyTo(seats, 0);
        BitConverter.GetBytes(Usn).CopyTo(seats, 4);
        return seats;
    }

    // The table info as most of these machines have it: table, social round, account, the bets
    // (100 to 1000 a line), social time, share reward, table points, twelve seats with their
    // points, then what the machine adds.
    static byte[] SocialTable(int tail = 0) => new byte[16].Concat(Bets).Concat(new byte[14]).Concat(Seats(12, 8)).Concat(new byte[tail]).ToArray();

    // A round as the network hands it to the machine's manager: its table, the options (every bet
    // open), the chips brought in (100,000), its start (bet 100 a line, action id 7: seat,
    // remaining money, bet, then the machine's counts); the spin button's spinClick, whose
    // request goes out on the game link and whose bet (on each line) is taken from the play money;
    // then its result (social round, the machine's fields before the symbols, the symbols, those
    // after them, no gain, action id 8) and the stage clear, and what the player presses while the
    // reels roll. The reels then land.
    static void Round(GameObject scene, GameLink link, Func<int, int, HS_PK_HEADER> factory, byte[] table, int startCounts,
        HS_PK_HEADER request, int lines, byte[,] symbols, int beforeSymbols, int afterSymbols, Action rolling = null)
    {
        int group = request.HWord;
        Answer(scene, ServerPacket(group, 1, table), factory);
        Answer(scene, ServerPacket(FPPacketSL.HPD_SL_COMMON, FPPacketSL.MPSC_SL_OPTION_INFO_TAG, new byte[48]), FPPacketSL.CreateHeader);
        Answer(scene, ServerPacket(FPPacket.HPD_SYS, FPPacket.MPSC_CHANGE_ACCOUNT_TAG, I64(-100000, 100000)));
        Answer(scene, ServerPacket(group, 2, new byte[1], I64(100000), BitConverter.GetBytes(100u), new byte[startCounts], BitConverter.GetBytes(7u)), factory);
        TestHost.Frames(0.2f);

        scene.SendMessage("spinClick");
        TestHost.Frames(0.1f);
        Assert.Equal(Written(request), link.Request());
        Assert.Equal(100000 - 100 * lines, GlobalData.g_lGameMoney);

        Answer(scene, ServerPacket(group, 12, new byte[4 + beforeSymbols], symbols.Cast<byte>().ToArray(), new byte[afterSymbols], I64(0), BitConverter.GetBytes(8u)), factory);
        Answer(scene, ServerPacket(FPPacket.HPD_PLAY, FPPacket.MPSC_STAGE_CLEAR_TAG));
        rolling?.Invoke();
        TestHost.Frames(3f);
    }

    // The machine's symbol prefabs, each marked (its layer) with its index, so that a reel's cell
    // shows which prefab it was made from.
    static void Mark(Transform[] symbolPre)
    {
        for (int i = 0; i < symbolPre.Length; i++) symbolPre[i].gameObject.layer = i;
    }

    // Each reel's cells where the result lands (rows spaced 150 apart, the middle one at 0, as
    // insertCurrectSymbol places them), bottom up, by the prefab each was made from (or by what id
    // gives), against the result's symbols (ids from 1).
    static void Landed(Component[] reels, byte[,] symbols, Func<Transform, int> id = null)
    {
        int rows = symbols.GetLength(1);
        for (int reel = 0; reel < symbols.GetLength(0); reel++)
        {
            var cells = Enumerable.Range(0, reels[reel].transform.childCount).Select(reels[reel].transform.GetChild).Where(t => int.TryParse(t.name, out _)).ToArray();
            Assert.Equal(Enumerable.Range(0, rows).Select(row => symbols[reel, row] - 1),
                Enumerable.Range(0, rows).Select(k => cells.Single(t => Mathf.Abs(t.localPosition.y - 150f * (k - rows / 2)) < 1f)).Select(id ?? (t => t.gameObject.layer)));
        }
    }

    [Fact]
    public void TOT_a_spin_sends_its_request_and_the_reels_land_on_the_results_symbols()
    {
        GameObject scene = Enter("TrickOrTreatSlot");
        var manager = scene.GetComponent<TOTSlotManager>();
        Mark(manager.rillManager.symbolPre);
        using var link = new GameLink();
        // The start's free spins and bonus; the result's spin mode, then its pay lines, marks, line wins, bonus, free spins.
        byte[,] symbols = { { 1, 2, 3 }, { 4, 5, 6 }, { 7, 8, 9 }, { 10, 1, 2 }, { 3, 4, 5 } };
        Round(scene, link, FPPacketSL70.CreateHeader, SocialTable(), 2,
            new MPCS_SL70_SELECT_REQ { HWord = FPPacketSL70.HPD_SL70, LWord = 11, dwBetMoney = 100, dwTableActionID = 7 }, 20, symbols, 1, 20 + 15 + 40 + 2);
        Landed(manager.rillManager.rillLines, symbols);
        Assert.Equal(8u, manager.dwTableActionID);
    }

    [Fact]
    public void BAB_a_spin_sends_its_request_and_the_reels_land_on_the_results_symbols()
    {
        GameObject scene = Enter("BeautyAndBeastSlot");
        var manager = scene.GetComponent<BABSlotManager>();
        Mark(manager.rillManager.symbolPre);
        using var link = new GameLink();
        byte[,] symbols = { { 1, 2, 3, 4 }, { 5, 6, 1, 2 }, { 3, 4, 5, 6 }, { 2, 1, 4, 3 }, { 6, 5, 2, 1 } };
        Round(scene, link, FPPacketSL71.CreateHeader, SocialTable(), 2,
            new MPCS_SL71_SELECT_REQ { HWord = FPPacketSL71.HPD_SL71, LWord = 11, dwBetMoney = 100, dwTableActionID = 7 }, 40, symbols, 1, 40 + 20 + 80 + 2);
        Landed(manager.rillManager.rillLines, symbols);
        Assert.Equal(8u, manager.dwTableActionID);
    }

    [Fact]
    public void BAB_an_auto_spin_of_one_spins_once()
    {
        GameObject scene = Enter("BeautyAndBeastSlot");
        var manager = scene.GetComponent<BABSlotManager>();
        TestHost.NoGameLevels();
        using var link = new GameLink();
        Func<int, int, HS_PK_HEADER> factory = FPPacketSL71.CreateHeader;
        int group = FPPacketSL71.HPD_SL71;
        // The options' auto-spin counts 1, 10, 25 and 50, every bet and count open.
        Answer(scene, ServerPacket(group, 1, SocialTable()), factory);
        Answer(scene, ServerPacket(FPPacketSL.HPD_SL_COMMON, FPPacketSL.MPSC_SL_OPTION_INFO_TAG, new byte[32], new[] { 1u, 10u, 25u, 50u }.SelectMany(BitConverter.GetBytes).ToArray()), FPPacketSL.CreateHeader);
        Answer(scene, ServerPacket(FPPacket.HPD_SYS, FPPacket.MPSC_CHANGE_ACCOUNT_TAG, I64(-100000, 100000)));
        Answer(scene, ServerPacket(group, 2, new byte[1], I64(100000), BitConverter.GetBytes(100u), new byte[2], BitConverter.GetBytes(7u)), factory);
        TestHost.Frames(0.2f);

        // The auto-spin list's first item: one spin, sent at once.
        manager.selectAutoSpin(new GameObject("autoSpin0").AddComponent<tk2dUIItem>());
        TestHost.Frames(0.1f);
        Assert.Equal(Written(new MPCS_SL71_SELECT_REQ { HWord = FPPacketSL71.HPD_SL71, LWord = 11, dwBetMoney = 100, dwTableActionID = 7 }), link.Request());

        byte[,] symbols = { { 1, 2, 3, 4 }, { 5, 6, 1, 2 }, { 3, 4, 5, 6 }, { 2, 1, 4, 3 }, { 6, 5, 2, 1 } };
        Answer(scene, ServerPacket(group, 12, new byte[5], symbols.Cast<byte>().ToArray(), new byte[40 + 20 + 80 + 2], I64(0), BitConverter.GetBytes(8u)), factory);
        Answer(scene, ServerPacket(FPPacket.HPD_PLAY, FPPacket.MPSC_STAGE_CLEAR_TAG));
        TestHost.Frames(8f);
        // The spin over, no second one is taken: the play money lost one bet (100 on each of 40 lines).
        Assert.Equal(100000 - 100 * 40, GlobalData.g_lGameMoney);
    }

    [Fact]
    public void TOM_a_spin_sends_its_request_and_the_reels_land_on_the_results_symbols()
    {
        GameObject scene = Enter("TreasureOfMayaSlot");
        var manager = scene.GetComponent<TOMSlotManager>();
        Mark(manager.rillManager.symbolPre);
        using var link = new GameLink();
        // The start's free spins, gauge and bonus; the result's bonus, free spins and gauge after the line wins.
        byte[,] symbols = { { 1, 2, 3, 4 }, { 5, 6, 1, 2 }, { 3, 4, 5, 6 }, { 2, 1, 4, 3 }, { 6, 5, 2, 1 } };
        Round(scene, link, FPPacketSL72.CreateHeader, SocialTable(), 3,
            new MPCS_SL72_SELECT_REQ { HWord = FPPacketSL72.HPD_SL72, LWord = 11, dwBetMoney = 100, dwTableActionID = 7 }, 40, symbols, 1, 40 + 20 + 80 + 3);
        Landed(manager.rillManager.rillLines, symbols);
        Assert.Equal(8u, manager.dwTableActionID);
    }

    [Fact]
    public void DF_a_spin_sends_its_request_and_the_reels_land_on_the_results_symbols()
    {
        GameObject scene = Enter("DreamingFreezySlot");
        var manager = scene.GetComponent<DFSlotManager>();
        Mark(manager.rillManager.symbolPre);
        using var link = new GameLink();
        // The start's re-spins, free spins, four gauges and bonus; the result's bonus, re-spins, free spins and gauge.
        byte[,] symbols = { { 1, 2, 3 }, { 4, 5, 6 }, { 1, 3, 5 }, { 2, 4, 6 }, { 6, 5, 4 } };
        Round(scene, link, FPPacketSL73.CreateHeader, SocialTable(), 7,
            new MPCS_SL73_SELECT_REQ { HWord = FPPacketSL73.HPD_SL73, LWord = 11, dwBetMoney = 100, dwTableActionID = 7 }, 20, symbols, 1, 20 + 15 + 40 + 4);
        Landed(manager.rillManager.rillLines, symbols);
        Assert.Equal(8u, manager.dwTableActionID);
    }

    // A dancing wild: a reel's cell of id 7 becomes 21 and turns the next cells of its figure
    // (here an 8, to 22); a plain symbol (3) after them stays.
    [Fact]
    public void DF_and_TOM_a_dancing_wild_turns_the_cells_of_its_figure()
    {
        var df = Enter("DreamingFreezySlot").GetComponent<DFSlotManager>().rillManager.rillLines[0];
        DFSymbol Df(int i) => df.getRillObj(i).GetComponent<DFSymbol>();
        Df(5).symbolId = 7; Df(6).symbolId = 8; Df(7).symbolId = 3;
        Df(5).changeToDanceWild();
        Assert.Equal(new[] { 21, 22, 3 }, new[] { 5, 6, 7 }.Select(i => Df(i).symbolId));

        var tom = Enter("TreasureOfMayaSlot").GetComponent<TOMSlotManager>().rillManager.rillLines[0];
        TOMSymbol Tom(int i) => tom.getRillObj(i).GetComponent<TOMSymbol>();
        Tom(5).symbolId = 7; Tom(6).symbolId = 8; Tom(7).symbolId = 3;
        Tom(5).changeToDanceWild();
        Assert.Equal(new[] { 21, 22, 3 }, new[] { 5, 6, 7 }.Select(i => Tom(i).symbolId));
    }

    [Fact]
    public void GD_a_spin_sends_its_request_and_the_reels_land_on_the_results_symbols()
    {
        GameObject scene = Enter("GoldenDragonSlot");
        var manager = scene.GetComponent<GDSlotManager>();
        using var link = new GameLink();
        // The table's pay table after the seats; the start's four gauges, bonus and free spins.
        // Each cell is the one symbol prefab, its picture and id set from the result (ids from 0).
        byte[,] symbols = { { 1, 2, 3, 4 }, { 5, 6, 7, 8 }, { 9, 10, 1, 2 }, { 3, 4, 5, 6 }, { 7, 8, 9, 10 } };
        Round(scene, link, FPPacketSL74.CreateHeader, SocialTable(4 * 11 * 5), 6,
            new MPCS_SL74_SELECT_REQ { HWord = FPPacketSL74.HPD_SL74, LWord = 11, dwBetMoney = 100, dwTableActionID = 7 }, 50, symbols, 1, 50 + 20 + 100 + 3);
        Landed(manager.rillManager.rillLines, symbols, t => t.GetComponent<GDSymbol>().symbolId);
        Assert.Equal(8u, manager.dwTableActionID);
    }

    [Fact]
    public void WOJ_a_spin_sends_its_request_and_the_reels_land_on_the_results_symbols()
    {
        GameObject scene = Enter("WheelOfJackpotSlot");
        var manager = scene.GetComponent<WOJManager>();
        Mark(manager.rillManager.symbolPre);
        using var link = new GameLink();
        // No seats in its table: the seat comes as the player sits down, and the user list shows it.
        SeatWOJ(scene);
        Assert.Equal(Usn, UnityEngine.Object.FindObjectOfType<WWUserManager>().userDatas.Single(u => u.seatNo == 0).userNo);
        byte[,] symbols = { { 1, 2, 3 }, { 4, 5, 6 }, { 7, 1, 2 } };
        RoundWOJ(scene, link, symbols);
        Landed(manager.rillManager.rillLines, symbols);
    }

    static void SeatWOJ(GameObject scene)
    {
        scene.SendMessage("OnQuickPacket", Received(ServerPacket(FPPacket.HPD_PLAY, FPPacket.MPSC_SEAT_DOWN3_TAG, new byte[1], Seats(1, 0))));
        TestHost.Frames(0.1f);
    }

    // The table: table, account, bets, share reward, pay table; the start's bonus and free
    // spins; the result's tension cells and lines, gauge, bonus, free spins after the line wins.
    static void RoundWOJ(GameObject scene, GameLink link, byte[,] symbols, Action rolling = null) =>
        Round(scene, link, FPPacketSL75.CreateHeader, new byte[12].Concat(Bets).Concat(new byte[4 + 4 * 11 * 3]).ToArray(), 2,
            new MPCS_SL75_SELECT_REQ { HWord = FPPacketSL75.HPD_SL75, LWord = 11, dwBetMoney = 100, dwTableActionID = 7 }, 5, symbols, 1, 5 + 9 + 10 + 9 + 3 + 3, rolling);

    [Fact]
    public void WOJ_a_stop_then_a_skip_while_the_reels_stop_ends_the_spin_once()
    {
        GameObject scene = Enter("WheelOfJackpotSlot");
        var manager = scene.GetComponent<WOJManager>();
        using var link = new GameLink();
        SeatWOJ(scene);
        TestHost.NoGameLevels();
        int ends = 0;
        var next = N_AchieveManager.Instance.achieveAllOutCallBack;
        N_AchieveManager.Instance.achieveAllOutCallBack = () => { ends++; next(); };
        // The spin button's first press stops the reels; its second, while they stop, skips to the end.
        RoundWOJ(scene, link, new byte[,] { { 1, 2, 3 }, { 4, 5, 6 }, { 7, 1, 2 } }, () =>
        {
            TestHost.Frames(0.5f);
            manager.spinClick();
            manager.spinClick();
        });
        TestHost.Frames(5f);
        Assert.Equal(1, ends);
    }

    [Fact]
    public void WOJ_a_jackpot_renewal_shows_the_pools_share_on_the_first_back_jackpot_label()
    {
        GameObject scene = Enter("WheelOfJackpotSlot");
        var manager = scene.GetComponent<WOJManager>();
        // The table's pay table: row 10 (its third column) a 5 percent share of the pool.
        byte[] payTable = new byte[4 * 11 * 3];
        BitConverter.GetBytes(5u).CopyTo(payTable, 4 * (10 * 3 + 2));
        Answer(scene, ServerPacket(FPPacketSL75.HPD_SL75, 1, new byte[12].Concat(Bets).Concat(new byte[4]).Concat(payTable).ToArray()), FPPacketSL75.CreateHeader);
        TestHost.Frames(0.1f);
        // A pool of 1,000,000 at the first bet (100 of the top 1000): 1,000,000 * 0.1 * 5% = 5,000,
        // as the table's start shows it.
        Answer(scene, ServerPacket(FPPacket_R.HPD_PLAY_R, FPPacket_R.MPSC_R_STATUS_INFO_TAG, B(4), I64(1000000)), FPPacket_R.CreateHeader);
        TestHost.Frames(0.1f);
        Assert.Equal(GameManager.Instance.ToStringMoney(5000), manager.wojElectronic.betInfoBack[0].GetComponent<tk2dTextMesh>().text);
    }

    [Fact]
    public void JW_a_spin_sends_its_request_and_the_reels_land_on_the_results_symbols()
    {
        GameObject scene = Enter("JourneyToTheWestSlot");
        var manager = scene.GetComponent<JWManager>();
        using var link = new GameLink();
        // The table's pay table and plain board after the seats; the start's bonus, re-spins, free
        // spins and four tiles; the result's tension cells and lines, bonus, free spins, re-spins.
        byte[,] symbols = { { 1, 2, 3 }, { 4, 5, 6 }, { 7, 8, 9 }, { 10, 1, 2 }, { 3, 4, 5 } };
        Round(scene, link, FPPacketSL76.CreateHeader, SocialTable(4 * 14 * 5 + 32), 7,
            new MPCS_SL76_SELECT_REQ { HWord = FPPacketSL76.HPD_SL76, LWord = 11, dwBetMoney = 100, dwTableActionID = 7 }, 30, symbols, 1, 30 + 15 + 60 + 15 + 5 + 3);
        Landed(manager.rillManager.rillLines, symbols, t => t.GetComponent<JWSymbol>().symbolId);
    }

    [Fact]
    public void CosmicWild_a_spin_sends_its_request_and_the_reels_land_on_the_results_symbols()
    {
        CosmicWildRound(new byte[,] { { 1, 0, 2, 0, 3 }, { 0, 4, 0, 5, 0 }, { 6, 0, 7, 0, 1 } });
    }

    static void CosmicWildRound(byte[,] symbols)
    {
        GameObject scene = Enter("CosmicSlot");
        var manager = scene.GetComponent<CosmicWildSlotManager>();
        using var link = new GameLink();
        // The table: table, social round, account, bets, share reward, six seats (points and
        // gauge), pay table, star counts; the start has no counts; the result's pay line, marks,
        // tension cells and lines, multiplier rows after the symbols. Each reel's five cells
        // alternate symbol and gap (0, id -1 on the reel).
        Round(scene, link, FPPacketSL84.CreateHeader, new byte[16].Concat(Bets).Concat(new byte[4]).Concat(Seats(6, 9)).Concat(new byte[4 * 7 * 3 + 4]).ToArray(), 0,
            new MPCS_SL84_SELECT_REQ { HWord = FPPacketSL84.HPD_SL84, LWord = 11, dwBetMoney = 100, dwTableActionID = 7 }, 1, symbols, 0, 1 + 12);
        Landed(manager.rillManager.rillLines, symbols, t => t.GetComponent<CosmicWildSymbol>().symbolId);
    }

    // The central symbol's cells (16 to 19, ids 15 to 18 on the reel) land like any other.
    [Fact]
    public void CosmicWild_the_central_symbols_cells_land_on_the_reel()
    {
        CosmicWildRound(new byte[,] { { 1, 0, 16, 0, 3 }, { 0, 17, 0, 18, 0 }, { 19, 0, 7, 0, 1 } });
    }
}
