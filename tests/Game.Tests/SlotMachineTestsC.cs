using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static NetworkTests;

// Slot machines C (SG, JB, SeaStory, WA, Panda, Alice, FSB): a spin as the Player plays it. The
// machine's scene is loaded from the scene map beside the managers' scene; the game server's
// answers come over the game link to the client's own Networker and reach the manager's OnPacket
// through NetworkManager.PopPacket; the spin button's method sends the request over that link.
public class SlotMachineTestsC : WorldTest
{
    // The user after the log-in, fresh managers, then the machine's scene as the middle loading
    // scene adds it; the manager past its Start.
    static T Enter<T>(string scene, int gameType) where T : MonoBehaviour
    {
        TestHost.Started();
        DataHelper.Instance().Overwrite(new UserNo(70000));
        Application.LoadLevelAdditive("ManagerScene");
        LobbyManager.Instance.bGameType = (byte)gameType;
        _ = NetworkManager.instance; // the game link's, its links made in its Start
        Application.LoadLevelAdditive(scene);
        TestHost.Frames(0.1f);
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    // Runs frames until the condition holds (the link's packets arrive on the socket's thread).
    static void Until(Func<bool> done, float seconds = 5f)
    {
        for (float t = 0; t < seconds && !done(); t += 0.02f)
        {
            PlayerLoop.Frame(0.02f);
            System.Threading.Thread.Sleep(2);
        }
        Assert.True(done());
    }

    // The table as the server opens it: every bet open (option info), the table info, the user's
    // million chips brought to the table, then the start with table action 7.
    static void Open(GameLink link, int hword, byte[] table, byte[] start)
    {
        link.Answer(FPPacketSL.HPD_SL_COMMON, FPPacketSL.MPSC_SL_OPTION_INFO_TAG, new byte[48]);
        link.Answer(hword, 0x01, table);
        link.Answer(FPPacket.HPD_SYS, FPPacket.MPSC_CHANGE_ACCOUNT_TAG, I64(-1000000), I64(1000000));
        link.Answer(hword, 0x02, start);
    }

    // The table's four bets per line.
    static readonly byte[] Bets = B(I64(100), I64(1000), I64(10000), I64(100000));

    // The spin button's method sends the spin request with the start's table action (its last field).
    static void Spun(GameLink link, Action spinClick, int hword)
    {
        spinClick();
        TestHost.Frames(0.1f);
        byte[] req = link.Request();
        Assert.Equal((hword, 0x0B), GameLink.Words(req));
        Assert.Equal(7u, BitConverter.ToUInt32(req, req.Length - 4));
    }

    // The result (table action 8, nothing won), then the stage cleared; the reels then stop.
    static void Answered(GameLink link, int hword, Func<uint> actionId, params byte[][] result)
    {
        link.Answer(hword, 0x0C, result.Append(I32(8)).ToArray());
        link.Answer(FPPacket.HPD_PLAY, FPPacket.MPSC_STAGE_CLEAR_TAG);
        Until(() => actionId() == 8);
        TestHost.Frames(3f);
    }

    // Each reel's visible cells hold the result's symbols, reel by reel (a result id is its symbol id + 1).
    static void Landed<TSymbol>(byte[] symbols, Component[] reels, Func<TSymbol, int> id, int rows = 3) where TSymbol : Component
    {
        for (int i = 0; i < reels.Length; i++)
            Assert.Equal(symbols.Skip(rows * i).Take(rows).Select(s => s - 1), Cells(reels[i].transform, id, rows));
    }

    // A reel's visible cells in the order of the result's rows, as the symbols' own ids: the reel
    // places the rows upwards 150 apart, the top one at 150; its cells are named by their place on
    // its strip.
    static int[] Cells<TSymbol>(Transform reel, Func<TSymbol, int> id, int rows) where TSymbol : Component =>
        Enumerable.Range(0, reel.childCount).Select(reel.GetChild)
            .Where(t => int.TryParse(t.name, out _) && t.localPosition.y > 299f - 150f * rows && t.localPosition.y < 151f)
            .OrderBy(t => t.localPosition.y).Select(t => id(t.GetComponent<TSymbol>())).ToArray();

    static readonly byte[] Symbols5x3 = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 1, 2, 3, 4 };

    [Fact]
    public void SG_a_spin_is_sent_from_its_button_and_lands_on_the_servers_result()
    {
        var manager = Enter<SGSlotManager>("SluggerSlot", 77);
        using var link = new GameLink();
        Open(link, FPPacketSL77.HPD_SL77, B(I32(1), I32(0), I64(1000000), Bets, I16(600), I32(0), I64(0), new byte[12 * 130], new byte[16 * 5 * 4]),
            B(B(0), I64(1000000), I32(100), B(0, 0, 0), new byte[4], I32(7)));
        Until(() => manager.dwTableActionID == 7);
        Spun(link, manager.spinClick, FPPacketSL77.HPD_SL77);
        Answered(link, FPPacketSL77.HPD_SL77, () => manager.dwTableActionID, I32(0), B(0), Symbols5x3, new byte[25 + 15 + 50 + 15 + 5 + 4 + 4 + 8]);
        Landed<SGSymbol>(Symbols5x3, manager.rillManager.rillLines, s => s.symbolId);
    }

    [Fact]
    public void JB_a_spin_is_sent_from_its_button_and_lands_on_the_servers_result()
    {
        var manager = Enter<JBSlotManager>("JackAndBeanstalkSlot", 78);
        using var link = new GameLink();
        Open(link, FPPacketSL78.HPD_SL78, B(I32(1), I64(1000000), Bets, I32(0), new byte[11 * 5 * 4]),
            B(B(0), I64(1000000), I32(100), B(0, 0, 0), I64(0), I32(7)));
        Until(() => manager.dwTableActionID == 7);
        Spun(link, manager.spinClick, FPPacketSL78.HPD_SL78);
        Answered(link, FPPacketSL78.HPD_SL78, () => manager.dwTableActionID, I32(0), B(0), Symbols5x3, new byte[50 + 15 + 100 + 15 + 5 + 1 + 8 + 1 + 1 + 8]);
        Landed<JBSymbol>(Symbols5x3, manager.rillManager.rillLines, s => s.symbolId);
    }

    [Fact]
    public void SeaStory_a_spin_is_sent_from_its_button_and_lands_on_the_servers_result()
    {
        var manager = Enter<SeaStoryManager>("SeaStorySlot", 79);
        using var link = new GameLink();
        Open(link, FPPacketSL79.HPD_SL79, B(I32(1), I64(1000000), Bets, I32(0), B(30, 15, 10, 5), new byte[13 * 5 * 4]),
            B(B(0), I64(1000000), I32(100), B(0, 0), I32(7)));
        Until(() => manager.dwTableActionID == 7);
        Spun(link, manager.spinClick, FPPacketSL79.HPD_SL79);
        Answered(link, FPPacketSL79.HPD_SL79, () => manager.dwTableActionID, I32(0), B(0), Symbols5x3, new byte[50 + 15 + 100 + 15 + 5 + 1 + 1 + 8]);
        Landed<SeaStorySymbol>(Symbols5x3, manager.rillManager.rillLines, s => s.symbolId);
    }

    [Fact]
    public void WA_a_spin_is_sent_from_its_button_and_lands_on_the_servers_result()
    {
        var manager = Enter<WASlotManager>("WildAfricaSlot", 80);
        using var link = new GameLink();
        Open(link, FPPacketSL80.HPD_SL80, B(I32(1), I64(1000000), Bets, I32(0), new byte[13 * 5 * 4]), B(B(0), I64(1000000), I32(100), B(0, 0), I32(7)));
        Until(() => manager.dwTableActionID == 7);
        Spun(link, manager.spinClick, FPPacketSL80.HPD_SL80);
        byte[] symbols = Symbols5x3.Concat(B(5, 6, 7, 8, 9)).ToArray();
        Answered(link, FPPacketSL80.HPD_SL80, () => manager.dwTableActionID, B(0), symbols, new byte[20 + 26 + 20 + 5 + 1 + 8]);
        Landed<WASlotSymbol>(symbols, manager.rillManager.rillLines, s => s.symbolId, 4);
    }

    [Fact]
    public void Panda_a_spin_is_sent_from_its_button_and_lands_on_the_servers_result()
    {
        var manager = Enter<PandaSlotManager>("PandaSlot", 81);
        using var link = new GameLink();
        Open(link, FPPacketSL81.HPD_SL81, B(I32(1), I32(0), I64(1000000), Bets, I16(600), I32(0), I64(0), new byte[12 * 130], new byte[(10 * 5 + 7) * 4]),
            B(B(0), I64(1000000), I32(100), B(0), I32(7)));
        Until(() => manager.dwTableActionID == 7);
        Spun(link, manager.spinClick, FPPacketSL81.HPD_SL81);
        // One screen, no cascade: its record (nothing marked or won), then its symbols.
        byte[] symbols = Symbols5x3.Select(s => (byte)(1 + s % 10)).ToArray();
        link.Answer(FPPacketSL81.HPD_SL81, 0x0C, I32(0), B(0), new byte[20], B(1, 0, 0, 0, 0), I64(0), I32(8), new byte[15 + 30 + 8 + 1], symbols);
        link.Answer(FPPacket.HPD_PLAY, FPPacket.MPSC_STAGE_CLEAR_TAG);
        Until(() => manager.dwTableActionID == 8);
        TestHost.Frames(3f);
        Landed<PandaSlotSymbol>(symbols, manager.rillManager.rillLines, s => s.symbolId);
    }

    [Fact]
    public void Alice_a_spin_is_sent_from_its_button_and_lands_on_the_servers_result()
    {
        var manager = Enter<AliceSlotManager>("AliceSlot", 82);
        using var link = new GameLink();
        Open(link, FPPacketSL82.HPD_SL82, B(I32(1), I64(1000000), Bets, I32(0), new byte[11 * 6 * 4]), B(B(0), I64(1000000), I32(100), B(0, 0), new byte[4], I32(7)));
        Until(() => manager.dwTableActionID == 7);
        Spun(link, manager.spinClick, FPPacketSL82.HPD_SL82);
        byte[] symbols = Symbols5x3.Concat(Symbols5x3).Take(24).ToArray();
        Answered(link, FPPacketSL82.HPD_SL82, () => manager.dwTableActionID, I32(0), B(0), symbols, new byte[50 + 24 + 24 + 6 + 1 + 8 + 1 + 1 + 8]);
        Landed<AliceSlotSymbol>(symbols, manager.rillManager.rillLines, s => s.symbolId, 4);
    }

    [Fact]
    public void Alice_a_reel_given_no_result_after_a_spin_stops_at_once()
    {
        var manager = Enter<AliceSlotManager>("AliceSlot", 82);
        TestHost.NoGameLevels();
        using var link = new GameLink();
        Open(link, FPPacketSL82.HPD_SL82, B(I32(1), I64(1000000), Bets, I32(0), new byte[11 * 6 * 4]), B(B(0), I64(1000000), I32(100), B(0, 0), new byte[4], I32(7)));
        Until(() => manager.dwTableActionID == 7);
        Spun(link, manager.spinClick, FPPacketSL82.HPD_SL82);
        byte[] symbols = Symbols5x3.Concat(Symbols5x3).Take(24).ToArray();
        Answered(link, FPPacketSL82.HPD_SL82, () => manager.dwTableActionID, I32(0), B(0), symbols, new byte[50 + 24 + 24 + 6 + 1 + 8 + 1 + 1 + 8]);

        TestHost.Frames(3f);   // the spin's end (onSpinEnd) lets the next one go

        // The next spin's result gives the first reel no result (its first symbol 0): that reel
        // stops at once and the spin ends, every reel at rest.
        manager.spinClick();
        TestHost.Frames(0.1f);
        Assert.Equal((FPPacketSL82.HPD_SL82, 0x0B), GameLink.Words(link.Request()));
        byte[] second = B(0, 2, 3, 4).Concat(symbols.Skip(4)).ToArray();
        link.Answer(FPPacketSL82.HPD_SL82, 0x0C, I32(0), B(0), second, new byte[50 + 24 + 24 + 6 + 1 + 8 + 1 + 1 + 8], I32(9));
        link.Answer(FPPacket.HPD_PLAY, FPPacket.MPSC_STAGE_CLEAR_TAG);
        Until(() => manager.dwTableActionID == 9);
        Until(() => manager.rillManager.rillLines.All(r => r.isRollEnd), 10f);
    }

    [Fact]
    public void FSB_a_spin_is_sent_from_its_button_and_lands_on_the_servers_result()
    {
        var manager = Enter<FSBSlotManager>("FengShenBangSlot", 83);
        using var link = new GameLink();
        Open(link, FPPacketSL83.HPD_SL83, B(I32(1), I32(0), I64(1000000), Bets, I16(600), I32(0), I64(0), new byte[6 * 130], new byte[12 * 5 * 4 + 6 * 3 * 2]),
            B(B(0), I64(1000000), I32(100), B(0, 0, 0), I32(7)));
        Until(() => manager.dwTableActionID == 7);
        Spun(link, manager.spinClick, FPPacketSL83.HPD_SL83);
        Answered(link, FPPacketSL83.HPD_SL83, () => manager.dwTableActionID, I32(0), B(0), Symbols5x3, new byte[11 + 15 + 15 + 5 + 3 + 8]);
        Landed<FSBSymbol>(Symbols5x3, manager.rillManager.rillLines, s => s.symbolId);
    }
}
