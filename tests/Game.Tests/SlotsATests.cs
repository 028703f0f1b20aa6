using System.Linq;
using UnityEngine;
using Xunit;
using static NetworkTests;

// Slot machines, first group: each machine's scene as the Player loads it, the table's answers
// handed to its manager as the network hands them, a spin sent from its spin button's method and
// the result landing on its reels.
public class SlotsATests : WorldTest
{
    // The machine's scene as the Player loads it after the log-in: the user, the game levels the
    // start downloads (basic_info), the managers' scene, then the machine's; past its Start.
    static T Enter<T>(string scene) where T : MonoBehaviour
    {
        TestHost.Started();
        TestHost.Downloaded("basic_info", "DROP TABLE IF EXISTS GAME_LEVEL_INFO; CREATE TABLE GAME_LEVEL_INFO (GAME_LEVEL INTEGER, START_POINT INTEGER, END_POINT INTEGER, BONUS_POINT INTEGER);"
            + "INSERT INTO GAME_LEVEL_INFO VALUES (0, 0, 1000, 0), (1, 1000, 3000, 0);");
        DataHelper.Instance().Overwrite(new UserNo(70000));
        Application.LoadLevelAdditive("ManagerScene");
        _ = NetworkManager.instance; // the game link's, its links made in its Start
        Application.LoadLevelAdditive(scene);
        TestHost.Frames(0.06f);
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    // An answer as NetworkManager.PopPacket hands it to the scene: read by the client's factory.
    static void Hand(MonoBehaviour scene, int hword, int lword, params byte[][] body)
    {
        scene.SendMessage("OnPacket", Received(ServerPacket(hword, lword, body), (h, l) => Popped(hword, lword, body)));
        TestHost.Frames(0.1f);
    }

    // A machine's common answers before a spin: its options (no level limits; auto-spin counts),
    // then, after its table info, all the chips brought into play (MPSC_CHANGE_ACCOUNT).
    static void Options(MonoBehaviour scene) => Hand(scene, FPPacketSL.HPD_SL_COMMON, FPPacketSL.MPSC_SL_OPTION_INFO_TAG, U32(0, 0, 0, 0), U32(0, 0, 0, 0), U32(10, 25, 50, 100));
    static void InPlay(MonoBehaviour scene, long chips) => Hand(scene, FPPacket.HPD_SYS, FPPacket.MPSC_CHANGE_ACCOUNT_TAG, I64(-chips, chips));

    // The cells a reel shows (its symbols placed within one row of its middle), bottom up.
    static T[] Shown<T>(Component reel) where T : Component =>
        Enumerable.Range(0, reel.transform.childCount).Select(reel.transform.GetChild)
            .Where(t => char.IsDigit(t.name[0]) && Mathf.Abs(t.localPosition.y) < 151f).OrderBy(t => t.localPosition.y)
            .Select(t => t.GetComponent<T>()).ToArray();

    // Hero's table (the chips 100, 1 000, 5 000 and 10 000, all in play) and its start: seat,
    // money, the bet and lines, no free spins, the table's action id.
    static void Started(HeroSlotManager hero)
    {
        Options(hero);
        Hand(hero, FPPacketSL52.HPD_SL52, FPPacketSL52.MPSC_SL52_TABLE_INFO_TAG, B(0), U32(1), I64(1000000), I64(100, 1000, 5000, 10000), U32(0));
        InPlay(hero, 1000000);
        Hand(hero, FPPacketSL52.HPD_SL52, FPPacketSL52.MPSC_SL52_START_GAME_TAG, B(0), I64(1000000), U32(1000), B(20, 0), U32(7));
    }

    [Fact]
    public void Hero_a_spin_sends_the_bet_and_its_reels_land_on_the_servers_symbols()
    {
        var hero = Enter<HeroSlotManager>("Slot");
        using var link = new GameLink();
        Started(hero);

        hero.spinClick();
        // MPCS_SL52_SELECT_REQ: a paid spin (action 0), the chip, the lines, the action id.
        Assert.Equal(ServerPacket(FPPacketSL52.HPD_SL52, FPPacketSL52.MPCS_SL52_SELECT_REQ_TAG, B(0), U32(1000), B(20), U32(7)), link.Request());
        Assert.Equal(1000000 - 1000 * 20, GlobalData.g_lGameMoney);

        // The result: reel by reel, bottom up, 1-based symbol ids; nothing won.
        byte[] symbols = B(1, 8, 2, 9, 3, 10, 4, 11, 5, 12, 6, 13, 7, 1, 8);
        Hand(hero, FPPacketSL52.HPD_SL52, FPPacketSL52.MPSC_SL52_RESULT_INFO_TAG, B(0, 20), symbols, new byte[20], new byte[15], new byte[40], B(0, 0), I64(0), U32(8));
        TestHost.Frames(5f);
        var reels = UnityEngine.Object.FindObjectOfType<HeroRillManager>().rillLines;
        for (int i = 0; i < 5; i++)
        {
            Assert.True(reels[i].isRollEnd);
            Assert.Equal(symbols.Skip(3 * i).Take(3).Select(s => s - 1), Shown<HeroSymbol>(reels[i]).Select(s => s.symbolId));
        }
    }

    [Fact]
    public void A_bet_tab_button_pressed_sets_the_next_spins_bet()
    {
        var hero = Enter<HeroSlotManager>("Slot");
        using var link = new GameLink();
        Started(hero);

        // The tab's third button (5 000), clicked as the scene's button is: its toggle selects it.
        var button = GameObject.Find("HeroSlotManager/betTabObjs/bet2/RadioBtn").GetComponent<tk2dUIItem>();
        button.Press(default);
        button.Release(true);
        hero.spinClick();
        Assert.Equal(ServerPacket(FPPacketSL52.HPD_SL52, FPPacketSL52.MPCS_SL52_SELECT_REQ_TAG, B(0), U32(5000), B(20), U32(7)), link.Request());
    }

    [Fact]
    public void Classic_a_spin_sends_the_bet_and_its_reels_land_on_the_servers_symbols()
    {
        var classic = Enter<ClassicSlotManager>("ClassicSlot");
        using var link = new GameLink();
        Options(classic);
        Hand(classic, FPPacketSL.HPD_SL, FPPacketSL.MPSC_SL_TABLE_INFO_TAG, U32(1), I64(1000000, 100, 200), B(0));
        Hand(classic, FPPacketSL.HPD_SL, FPPacketSL.MPSC_SC_BETTING_CHIPS_TAG, I64(100, 1000, 5000, 10000));
        InPlay(classic, 1000000);
        Hand(classic, FPPacketSL.HPD_SL, FPPacketSL.MPSC_SL_START_GAME_TAG, B(0), I64(1000000), U32(1000), B(20, 0), U32(7));

        classic.spinClick();
        // MPCS_SL_SELECT_REQ under the machine's own group: the chip, the lines, the action id.
        Assert.Equal(ServerPacket(FPPacketSL.HPD_SL62, FPPacketSL.MPCS_SL_SELECT_REQ_TAG, U32(1000), B(20), U32(7)), link.Request());
        Assert.Equal(1000000 - 1000 * 20, GlobalData.g_lGameMoney);

        byte[] symbols = B(1, 8, 2, 9, 3, 10, 4, 11, 5, 6, 6, 7, 7, 1, 8);
        Hand(classic, FPPacketSL.HPD_SL62, FPPacketSL.MPSC_SL62_RESULT_INFO_TAG, symbols, new byte[20], B(0), I64(0), U32(8));
        TestHost.Frames(5f);
        var reels = UnityEngine.Object.FindObjectOfType<ClassicRillManager>().rillLines;
        for (int i = 0; i < 5; i++)
        {
            Assert.True(reels[i].isRollEnd);
            Assert.Equal(symbols.Skip(3 * i).Take(3).Select(s => s - 1), Shown<ClassicSymbol>(reels[i]).Select(s => s.symbolId));
        }
    }

    [Fact]
    public void Vegas_a_spin_sends_the_bet_and_its_reels_land_on_the_servers_symbols()
    {
        var vegas = Enter<VegasSlotManager>("SocialSlot");
        using var link = new GameLink();
        Options(vegas);
        // The table: table, social round, account, blinds, no bonus or re-spin, table points, six empty seats.
        Hand(vegas, FPPacketSocialSL.HPD_SL63, FPPacketSocialSL.MPSC_SL63_TABLE_INFO_TAG, U32(1, 0), I64(1000000, 100, 200), B(0, 0, 0), I64(0), new byte[6 * 130]);
        Hand(vegas, FPPacketSL.HPD_SL, FPPacketSL.MPSC_SC_BETTING_CHIPS_TAG, I64(100, 1000, 5000, 10000));
        InPlay(vegas, 1000000);
        Hand(vegas, FPPacketSL.HPD_SL, FPPacketSL.MPSC_SL_START_GAME_TAG, B(0), I64(1000000), U32(1000), B(25, 0), U32(7));

        vegas.spinClick();
        // MPCS_SL63_SELECT_REQ: the chip, the lines, the action id, a plain spin (SL63_REQ_SELECT).
        Assert.Equal(ServerPacket(FPPacketSocialSL.HPD_SL63, FPPacketSocialSL.MPCS_SL63_SELECT_REQ_TAG, U32(1000), B(25), U32(7), B(0)), link.Request());
        Assert.Equal(1000000 - 1000 * 25, GlobalData.g_lGameMoney);

        byte[] symbols = B(1, 8, 2, 9, 3, 10, 4, 11, 5, 12, 6, 13, 7, 1, 8);
        Hand(vegas, FPPacketSocialSL.HPD_SL63, FPPacketSocialSL.MPSC_SL63_RESULT_INFO_TAG, U32(0), B(0), symbols, new byte[25], B(0, 0, 0, 0), I64(0), U32(8));
        TestHost.Frames(5f);
        var reels = UnityEngine.Object.FindObjectOfType<VegasSlotRillManager>().rillLines;
        for (int i = 0; i < 5; i++)
        {
            Assert.True(reels[i].isRollEnd);
            Assert.Equal(symbols.Skip(3 * i).Take(3).Select(s => s - 1), Shown<VegasSlotSymbol>(reels[i]).Select(s => s.symbolId));
        }
    }

    [Fact]
    public void Vegas_a_player_sitting_down_before_the_table_comes_shows_in_the_user_list()
    {
        var vegas = Enter<VegasSlotManager>("SocialSlot");
        // MPSC_SEAT_DOWN3 in seat 0 while the other five seats are still as the list starts them
        // (no name, no points): the user, seated.
        byte[] seat = new byte[122];
        System.BitConverter.GetBytes(1u).CopyTo(seat, 0);
        System.BitConverter.GetBytes(70000).CopyTo(seat, 4);
        Hand(vegas, FPPacket.HPD_PLAY, FPPacket.MPSC_SEAT_DOWN3_TAG, B(0), seat);
        TestHost.Frames(0.5f);
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<VegasSlotProfile>(), p => p.userNo == 70000);
    }

    [Fact]
    public void Pang_a_spin_sends_the_bet_and_the_servers_symbols_drop_onto_its_board()
    {
        var pang = Enter<PangSlotManager>("PangSlot");
        using var link = new GameLink();
        Options(pang);
        // The table: table, social round, account, chips, social limit, share reward, table points, social time, gauge, six empty seats.
        Hand(pang, FPPacketSL64.HPD_SL64, FPPacketSL64.MPSC_SL64_TABLE_INFO_TAG, U32(1, 0), I64(1000000, 100, 1000, 5000, 10000), B(88, 2), U32(0), I64(0), B(0, 0, 15), new byte[6 * 130]);
        InPlay(pang, 1000000);
        Hand(pang, FPPacketSL64.HPD_SL64, FPPacketSL64.MPSC_SL64_START_GAME_TAG, B(0), I64(1000000), U32(1000), B(30, 0), U32(0), U32(7));

        pang.spinClick();
        // MPCS_SL64_SELECT_REQ: the chip, the lines, the action id, a paid spin.
        Assert.Equal(ServerPacket(FPPacketSL64.HPD_SL64, FPPacketSL64.MPCS_SL64_SELECT_REQ_TAG, U32(1000), B(30), U32(7), B(0)), link.Request());
        Assert.Equal(1000000 - 1000 * 30, GlobalData.g_lGameMoney);

        // One drop that clears nothing: its 30 lines and marks, no gain or jackpot, then the symbols column by column.
        byte[] symbols = B(1, 8, 2, 9, 3, 10, 4, 11, 5, 12, 6, 12, 7, 1, 8);
        Hand(pang, FPPacketSL64.HPD_SL64, FPPacketSL64.MPSC_SL64_RESULT_INFO_TAG, U32(0), B(1), U32(0), B(0), I64(0), B(0), U32(8), new byte[30 + 15 + 16], symbols);
        TestHost.Frames(5f);
        var board = pang.symbolControler;
        for (int x = 0; x < 5; x++)
            Assert.Equal(symbols.Skip(3 * x).Take(3).Select(s => s - 1), Enumerable.Range(0, 3).Select(y => board.pangLines[x, y].symbolIndex));
    }

    [Fact]
    public void EQ_a_spin_sends_the_bet_and_its_reels_land_on_the_servers_symbols()
    {
        var eq = Enter<EQManager>("EQSlot");
        using var link = new GameLink();
        Options(eq);
        // The table: table, social round, account, chips, social limit, share reward, table points, social time, six empty seats.
        Hand(eq, FPPacketSL65.HPD_SL65, FPPacketSL65.MPSC_SL65_TABLE_INFO_TAG, U32(1, 0), I64(1000000, 100, 1000, 5000, 10000), B(88, 2), U32(0), I64(0), B(0, 0), new byte[6 * 130]);
        InPlay(eq, 1000000);
        Hand(eq, FPPacketSL65.HPD_SL65, FPPacketSL65.MPSC_SL65_START_GAME_TAG, B(0), I64(1000000), U32(1000), B(15, 0), U32(7));

        eq.spinClick();
        // MPCS_SL65_SELECT_REQ: the chip, the normal game's spin mode (1, 15 lines), the action id, a paid spin.
        Assert.Equal(ServerPacket(FPPacketSL65.HPD_SL65, FPPacketSL65.MPCS_SL65_SELECT_REQ_TAG, U32(1000), B(1), U32(7), B(0)), link.Request());
        Assert.Equal(1000000 - 1000 * 15, GlobalData.g_lGameMoney);

        byte[] symbols = B(1, 8, 2, 9, 3, 10, 4, 11, 5, 12, 6, 13, 7, 1, 8);
        Hand(eq, FPPacketSL65.HPD_SL65, FPPacketSL65.MPSC_SL65_RESULT_INFO_TAG, U32(0), B(1), symbols, new byte[30 + 15 + 60], B(0, 0), I64(0), U32(8));
        TestHost.Frames(5f);
        var reels = UnityEngine.Object.FindObjectOfType<EQRillManager>().rillLines;
        for (int i = 0; i < 5; i++)
        {
            Assert.True(reels[i].isRollEnd);
            Assert.Equal(symbols.Skip(3 * i).Take(3).Select(s => s - 1), Shown<EQSlotSymbol>(reels[i]).Select(s => s.symbolId));
        }
    }

    [Fact]
    public void EQ_the_double_ups_buttons_stay_off_while_it_closes_after_a_loss_or_a_collect()
    {
        var eq = Enter<EQManager>("EQSlot");
        using var link = new GameLink();
        var doubleUp = eq.doubleUpObj;
        bool[] live() => doubleUp.togglBts.Select(t => t.uiItem.GetComponent<Collider>()).Append(doubleUp.collectBt.GetComponent<Collider>()).Select(c => c.enabled).ToArray();

        eq.onClickDoubleUp();
        TestHost.Frames(3.3f);
        doubleUp.onWaterClick();
        // The pick is lost: nothing won, the coin's end, then the round closes by itself.
        Hand(eq, FPPacketSL65.HPD_SL65, FPPacketSL65.MPSC_SL65_DOUBLE_BONUS_RES_TAG, B(1), I64(0));
        doubleUp.onCoinAniComplete();
        TestHost.Frames(5.2f);
        Assert.All(live(), on => Assert.False(on));
        TestHost.Frames(3.3f);
        Assert.False(doubleUp.gameObject.activeSelf);

        // Opened again, its buttons are back; a collect turns them off while it closes.
        eq.onClickDoubleUp();
        TestHost.Frames(3.3f);
        Assert.All(live(), on => Assert.True(on));
        doubleUp.clickCollection();
        TestHost.Frames(0.5f);
        Assert.All(live(), on => Assert.False(on));
    }

    [Fact]
    public void Pirate_a_spin_sends_the_bet_and_its_reels_land_on_the_servers_symbols()
    {
        var pirate = Enter<PirateManager>("PirateSlot");
        using var link = new GameLink();
        Options(pirate);
        // The table: table, boss, account, chips, jackpot limit, boss stamina, share reward, table points, social time, six empty seats.
        Hand(pirate, FPPacketSL66.HPD_SL66, FPPacketSL66.MPSC_SL66_TABLE_INFO_TAG, U32(1, 0), I64(1000000, 100, 1000, 5000, 10000), B(88, 2), I64(0), U32(0), I64(0), B(0, 0), new byte[6 * 130]);
        InPlay(pirate, 1000000);
        Hand(pirate, FPPacketSL66.HPD_SL66, FPPacketSL66.MPSC_SL66_START_GAME_TAG, B(0), I64(1000000), U32(1000), B(0), U32(7));

        pirate.spinClick();
        // MPCS_SL66_SELECT_REQ: the chip (the whole bet), the action id, a paid spin.
        Assert.Equal(ServerPacket(FPPacketSL66.HPD_SL66, FPPacketSL66.MPCS_SL66_SELECT_REQ_TAG, U32(1000, 7), B(0)), link.Request());
        Assert.Equal(1000000 - 1000, GlobalData.g_lGameMoney);

        byte[] symbols = B(1, 8, 2, 9, 3, 10, 4, 11, 13);
        Hand(pirate, FPPacketSL66.HPD_SL66, FPPacketSL66.MPSC_SL66_RESULT_INFO_TAG, U32(0), symbols, new byte[13 + 9 + 26], B(0), I64(0, 0), U32(8));
        TestHost.Frames(5f);
        var reels = UnityEngine.Object.FindObjectOfType<PirateRillManager>().rillLines;
        for (int i = 0; i < 3; i++)
        {
            Assert.True(reels[i].isRollEnd);
            Assert.Equal(symbols.Skip(3 * i).Take(3).Select(s => s - 1), Shown<PirateSymbol>(reels[i]).Select(s => s.symbolId));
        }
    }

    [Fact]
    public void WW_a_spin_sends_the_bet_and_its_reels_land_on_the_servers_symbols()
    {
        var ww = Enter<WWManager>("WildWesternSlot");
        using var link = new GameLink();
        Options(ww);
        // The table: table, social round, account, chips, social limit, share reward, table points, social time, bullets to a bonus, six empty seats.
        Hand(ww, FPPacketSL67.HPD_SL67, FPPacketSL67.MPSC_SL67_TABLE_INFO_TAG, U32(1, 0), I64(1000000, 100, 1000, 5000, 10000), B(88, 2), U32(0), I64(0), B(0, 0, 7), new byte[6 * 130]);
        InPlay(ww, 1000000);
        // The start: seat, money, the bet, no free spins, no bullets, no bonus, the action id.
        Hand(ww, FPPacketSL67.HPD_SL67, FPPacketSL67.MPSC_SL67_START_GAME_TAG, B(0), I64(1000000), U32(1000), B(0), U32(0), B(0), U32(7));

        ww.spinClick();
        // MPCS_SL67_SELECT_REQ: a paid spin, the chip (on 25 lines), the action id.
        Assert.Equal(ServerPacket(FPPacketSL67.HPD_SL67, FPPacketSL67.MPCS_SL67_SELECT_REQ_TAG, B(0), U32(1000, 7)), link.Request());
        Assert.Equal(1000000 - 1000 * 25, GlobalData.g_lGameMoney);

        byte[] symbols = B(1, 8, 2, 9, 3, 10, 4, 11, 5, 12, 6, 13, 7, 1, 8);
        Hand(ww, FPPacketSL67.HPD_SL67, FPPacketSL67.MPSC_SL67_RESULT_INFO_TAG, U32(0), B(0), symbols, new byte[25 + 15 + 50 + 4], B(0, 0), I64(0), U32(8));
        TestHost.Frames(5f);
        var reels = UnityEngine.Object.FindObjectOfType<WWRillManager>().rillLines;
        for (int i = 0; i < 5; i++)
        {
            Assert.True(reels[i].isRollEnd);
            Assert.Equal(symbols.Skip(3 * i).Take(3).Select(s => s - 1), Shown<WWSlotSymbol>(reels[i]).Select(s => s.symbolId));
        }
    }

    [Fact]
    public void Galaxy_a_spin_sends_the_bet_and_its_reels_land_on_the_servers_symbols()
    {
        var galaxy = Enter<GalaxySlotManager>("galaxySlot");
        using var link = new GameLink();
        Options(galaxy);
        // The table: table, social round, account, chips, social limit, share reward, table points, twelve empty seats.
        Hand(galaxy, FPPacketSL68.HPD_SL68, FPPacketSL68.MPSC_SL68_TABLE_INFO_TAG, U32(1, 0), I64(1000000, 100, 1000, 5000, 10000), B(88, 2), U32(0), I64(0), new byte[12 * 130]);
        InPlay(galaxy, 1000000);
        Hand(galaxy, FPPacketSL68.HPD_SL68, FPPacketSL68.MPSC_SL68_START_GAME_TAG, B(0), I64(1000000), U32(1000), B(0, 0), U32(7));

        galaxy.spinClick();
        // MPCS_SL68_SELECT_REQ: action 0, the chip (on 30 lines), the action id.
        Assert.Equal(ServerPacket(FPPacketSL68.HPD_SL68, FPPacketSL68.MPCS_SL68_SELECT_REQ_TAG, B(0), U32(1000, 7)), link.Request());
        Assert.Equal(1000000 - 1000 * 30, GlobalData.g_lGameMoney);

        byte[] symbols = B(1, 8, 2, 9, 3, 10, 4, 11, 5, 12, 6, 13, 7, 1, 8);
        Hand(galaxy, FPPacketSL68.HPD_SL68, FPPacketSL68.MPSC_SL68_RESULT_INFO_TAG, U32(0), B(0), symbols, new byte[30 + 15 + 60], B(0, 0), I64(0), U32(8));
        TestHost.Frames(5f);
        var reels = UnityEngine.Object.FindObjectOfType<GalaxyRillManager>().rillLines;
        for (int i = 0; i < 5; i++)
        {
            Assert.True(reels[i].isRollEnd);
            Assert.Equal(symbols.Skip(3 * i).Take(3).Select(s => s - 1), Shown<GalaxySymbol>(reels[i]).Select(s => s.symbolId));
        }
    }

    [Fact]
    public void CandyBreak_a_spin_sends_the_bet_and_the_servers_candies_fill_its_board()
    {
        // The pay table the lobby downloads for the machine (DataManager.DownloadTableData): its seven rates.
        typeof(DataManager).GetMethod("initTableData", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .Invoke(DataManager.Instance, new object[] { "table_candy", "{\"table_candy\":{\"0\":[\"1\"],\"1\":[\"2\"],\"2\":[\"3\"],\"3\":[\"4\"],\"4\":[\"5\"],\"5\":[\"6\"],\"6\":[\"7\"]}}" });
        var candy = Enter<CandyBreakSlotManager>("CandyBreakSlot");
        using var link = new GameLink();
        Options(candy);
        // The table: table, social round, account, the whole bets (25 lines each), social limit, share reward, table points, twelve empty seats.
        Hand(candy, FPPacketSL69.HPD_SL69, FPPacketSL69.MPSC_SL69_TABLE_INFO_TAG, U32(1, 0), I64(1000000, 2500, 25000, 125000, 250000), B(88, 2), U32(0), I64(0), new byte[12 * 130]);
        InPlay(candy, 1000000);
        // The start: seat, money, the whole bet, no free spins, no specials, no bonus, the action id.
        Hand(candy, FPPacketSL69.HPD_SL69, FPPacketSL69.MPSC_SL69_START_GAME_TAG, B(0), I64(1000000), U32(25000), B(0), U32(0), B(0), U32(7));

        // The spin goes once the button's click animation completes (OnClickSpin).
        candy.spinClick();
        TestHost.Frames(1.1f);
        // MPCS_SL69_SELECT_REQ: a paid spin, the whole bet, the action id.
        Assert.Equal(ServerPacket(FPPacketSL69.HPD_SL69, FPPacketSL69.MPCS_SL69_SELECT_REQ_TAG, B(0), U32(25000, 7)), link.Request());
        Assert.Equal(1000000 - 25000, GlobalData.g_lGameMoney);

        // One step: the board column by column, bottom up, nothing marked or broken.
        byte[] candies = B(1, 8, 2, 9, 3, 10, 4, 11, 5, 12, 6, 13, 7, 14, 8, 1, 2, 3, 4, 5);
        Hand(candy, FPPacketSL69.HPD_SL69, FPPacketSL69.MPSC_SL69_RESULT_INFO_TAG, U32(0), B(0, 0, 0, 1, 0), U32(0), I64(0), U32(8), candies, new byte[20 + 7 + 14 + 2]);
        TestHost.Frames(5f);
        var board = candy.symbolController.GetComponentsInChildren<CandyBreakSymbolMover>();
        for (int x = 0; x < 5; x++)
            Assert.Equal(candies.Skip(4 * x).Take(4).Select(s => (int)s), board.Where(m => m.col == x).OrderBy(m => m.row).Select(m => m.symbolIndex));
    }
}
