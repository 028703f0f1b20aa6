using System.Linq;
using UnityEngine;
using Xunit;

// Slot machines B: the server's spin result lands on the reels as the machines' own reels place it.
public class SlotMachineTestsB
{
    [Fact]
    public void Galaxy_reel_marks_only_the_winning_cell_of_its_landed_result()
    {
        TestHost.NewScene();
        var snd = new GameObject("sound").AddComponent<N_SoundPlayer>();
        snd.soundClips = new AudioClip[0];
        GalaxySlotManager.sndPlayer = snd;

        // One symbol prefab per symbol id, with its sprite, and one win-mark effect prefab per id.
        var symbols = new Transform[11];
        var marks = new Transform[11];
        for (int i = 0; i < 11; i++)
        {
            var pre = new GameObject("symbol" + i);
            new GameObject("spr").transform.parent = pre.transform;
            pre.AddComponent<GalaxySymbol>().symbolId = i;
            symbols[i] = pre.transform;
            var mark = new GameObject("mark" + i);
            mark.AddComponent<Spine.Unity.SkeletonAnimation>();
            mark.AddComponent<N_SpinAniContinue>();
            marks[i] = mark.transform;
        }

        var reel = new GameObject("rill0").AddComponent<GalaxyRillLine>();
        reel.rillMarkEffPre = marks;
        PlayerLoop.Frame(0.02f);
        reel.initLine(symbols);

        // The server's result for this reel (1-based ids) with the middle cell marked as part of a win.
        reel.setResult(new byte[] { 2, 11, 5 }, new byte[] { 0, 1, 0 }, 0f);
        TestHost.Frames(1f);

        var visible = Enumerable.Range(0, reel.transform.childCount).Select(reel.transform.GetChild)
            .Where(t => Mathf.Abs(t.localPosition.y) < 151f)
            .OrderBy(t => t.localPosition.y).ToArray();
        Assert.Equal(new[] { 1, 10, 4 }, visible.Select(t => t.GetComponent<GalaxySymbol>().symbolId).ToArray());

        reel.showMark();
        PlayerLoop.Frame(0.02f);
        // The winning wild hides its picture for the wild's win effect; the others stay as they are.
        Assert.False(visible[1].Find("spr").gameObject.activeSelf);
        Assert.NotNull(visible[1].Find("mark10(Clone)"));
        Assert.True(visible[0].Find("spr").gameObject.activeSelf);
        Assert.True(visible[2].Find("spr").gameObject.activeSelf);
        Assert.Equal(1, visible[0].childCount);
        Assert.Equal(1, visible[2].childCount);
    }

    [Fact]
    public void Hero_three_scatters_in_the_servers_result_are_counted_and_shown_after_the_reels_stop()
    {
        TestHost.NewScene();
        var snd = new GameObject("sound").AddComponent<N_SoundPlayer>();
        snd.soundClips = new AudioClip[0];
        HeroSlotManager.sndPlayer = snd;

        // Symbol prefabs and their win effects, one per symbol id; a pay line prefab.
        var symbols = new Transform[15];
        var marks = new Transform[15];
        for (int i = 0; i < 15; i++)
        {
            var pre = new GameObject("symbol" + i);
            new GameObject("spr").transform.parent = pre.transform;
            pre.AddComponent<HeroSymbol>().symbolId = i;
            symbols[i] = pre.transform;
            marks[i] = new GameObject("mark" + i).transform;
        }
        var linePre = new GameObject("paylinePre");
        linePre.AddComponent<Spine.Unity.SkeletonAnimation>();
        linePre.AddComponent<HeroPayLine>();

        // The machine's reel board: the manager, and its five reels under a holder.
        var managerGo = new GameObject("rillManager");
        var manager = managerGo.AddComponent<HeroRillManager>();
        manager.symbolPre = symbols;
        manager.symbolMarkPre = marks;
        manager.paylinePre = linePre.transform;
        manager.paylineTran = new GameObject("paylines").transform;
        manager.blackBg = new GameObject("blackBg");
        var holder = new GameObject("rills").transform;
        holder.parent = managerGo.transform;
        manager.rillLines = new HeroRillLine[5];
        for (int i = 0; i < 5; i++)
        {
            var reelGo = new GameObject("rill" + i);
            reelGo.transform.parent = holder;
            manager.rillLines[i] = reelGo.AddComponent<HeroRillLine>();
            manager.rillLines[i].rillLineIndex = i;
        }
        PlayerLoop.Frame(0.02f);

        // The server's spin: scatters (id 14) on the top row of reels 0, 2 and 4, no pay line, nothing won.
        var pck = new MPSC_SL52_RESULT_INFO();
        for (int i = 0; i < 5; i++)
            for (int j = 0; j < 3; j++)
                pck.bSymbols[i, j] = (byte)(1 + (i + j) % 9);
        pck.bSymbols[0, 0] = 14;
        pck.bSymbols[2, 0] = 14;
        pck.bSymbols[4, 0] = 14;
        manager.setResult(pck);
        TestHost.Frames(8f);

        Assert.Equal(3, manager.scatterCnt);
        for (int i = 0; i < 5; i++)
        {
            var cells = Enumerable.Range(0, manager.rillLines[i].transform.childCount).Select(manager.rillLines[i].transform.GetChild)
                .Where(t => Mathf.Abs(t.localPosition.y) < 151f).OrderBy(t => t.localPosition.y).ToArray();
            Assert.Equal(3, cells.Length);
            // Each scatter shows its effect; no other cell does.
            for (int j = 0; j < 3; j++)
            {
                bool scatter = pck.bSymbols[i, j] == 14;
                Assert.Equal(scatter ? 13 : pck.bSymbols[i, j] - 1, cells[j].GetComponent<HeroSymbol>().symbolId);
                Assert.Equal(scatter, cells[j].Find("mark13(Clone)") != null);
            }
        }
    }

    [Fact]
    public void JB_a_bonus_spin_shows_the_scatter_marked_cells_once_the_reels_stop_then_clears_them()
    {
        TestHost.NewScene();
        var snd = new GameObject("sound").AddComponent<N_SoundPlayer>();
        snd.soundClips = new AudioClip[0];
        JBSlotManager.sndPlayer = snd;
        // The machine's managers (the board only asks them for the spin mode and its buttons).
        var slotManager = new GameObject("slotManager").AddComponent<JBSlotManager>();
        slotManager.stopBt = new GameObject("stopBt");
        slotManager.skipBt = new GameObject("skipBt");
        new GameObject("objManager").AddComponent<JBSlotObjManager>();
        JBSlotManager.sndPlayer = snd;

        var pre = new GameObject("symbolPre");
        var symbol = pre.AddComponent<JBSymbol>();
        symbol.spr = new GameObject("spr");
        symbol.spr.AddComponent<tk2dSprite>();
        symbol.spr.transform.parent = pre.transform;
        var marks = Enumerable.Range(0, 20).Select(i => new GameObject("mark" + i).AddComponent<Spine.Unity.SkeletonAnimation>().transform).ToArray();

        // The reel board as the scene holds it: the manager, its reels under a holder.
        var managerGo = new GameObject("rillManager");
        managerGo.SetActive(false);
        var manager = managerGo.AddComponent<JBRillManager>();
        manager.symbolPre = pre.transform;
        manager.symbolMarkPre = marks;
        manager.paylineTran = new GameObject("paylines").transform;
        var holder = new GameObject("rills").transform;
        holder.parent = managerGo.transform;
        manager.rillLines = new JBRillLine[5];
        for (int i = 0; i < 5; i++)
        {
            var reelGo = new GameObject("rill" + i);
            reelGo.transform.parent = holder;
            manager.rillLines[i] = reelGo.AddComponent<JBRillLine>();
            manager.rillLines[i].thrillBoxLine = new GameObject("thrill" + i);
        }
        managerGo.SetActive(true);
        PlayerLoop.Frame(0.02f);

        // The server's spin: a bonus, won by the bonus symbols marked as scatters in the middle row of reels 0, 1 and 3
        // (the fifth reel is the machine's own side reel, which this stop doesn't land).
        int bonus = (int)GameConfigBS.NumType.bonus;
        var pck = new MPSC_SL78_RESULT_INFO();
        for (int i = 0; i < 5; i++)
            for (int j = 0; j < 3; j++)
                pck.bSymbols[i, j] = (byte)(1 + (i + j) % 5);
        foreach (int i in new[] { 0, 1, 3 })
        {
            pck.bSymbols[i, 1] = (byte)(bonus + 1);
            pck.bMarkedSymbols[i, 1] = (byte)GameConfig.symbolMarks.SCATTER;
        }
        pck.bBonus = 1;
        manager.setResult(pck);
        TestHost.Frames(2f);

        Assert.True(manager.isBonusActived);
        JBSymbol[][] cells = manager.rillLines.Take(4).Select(r => Enumerable.Range(0, r.transform.childCount).Select(r.transform.GetChild)
            .Where(t => Mathf.Abs(t.localPosition.y) < 151f).OrderBy(t => t.localPosition.y)
            .Select(t => t.GetComponent<JBSymbol>()).ToArray()).ToArray();
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(3, cells[i].Length);
            for (int j = 0; j < 3; j++)
            {
                bool marked = pck.bMarkedSymbols[i, j] != 0;
                Assert.Equal(pck.bSymbols[i, j] - 1, cells[i][j].symbolId);
                Assert.Equal(marked, !cells[i][j].spr.activeSelf);
                Assert.Equal(marked, cells[i][j].transform.Find("mark" + bonus + "(Clone)") != null);
            }
        }

        // After the show the marks are cleared for the bonus game.
        TestHost.Frames(2.5f);
        Assert.All(cells.SelectMany(c => c), c => Assert.True(c.spr.activeSelf));
    }

    [Fact]
    public void Pirate_marked_cells_are_shown_after_the_reels_stop_even_when_nothing_is_paid()
    {
        TestHost.NewScene();
        var snd = new GameObject("sound").AddComponent<N_SoundPlayer>();
        snd.soundClips = new AudioClip[0];
        // The machine's managers (the board only uses their stop and spin buttons).
        var pirateManager = new GameObject("pirateManager").AddComponent<PirateManager>();
        pirateManager.stopBt = new GameObject("stopBt");
        var objManager = new GameObject("objManager").AddComponent<PirateObjManager>();
        objManager.spinBts = Enumerable.Range(0, 4).Select(i => new GameObject("spinBt" + i)).ToArray();
        PirateManager.sndPlayer = snd;

        var box = new GameObject("boxLine").transform;
        var symbols = new Transform[15];
        var marks = new Transform[15];
        for (int i = 0; i < 15; i++)
        {
            var pre = new GameObject("symbol" + i);
            new GameObject("spr").transform.parent = pre.transform;
            var symbol = pre.AddComponent<PirateSymbol>();
            symbol.symbolId = i;
            symbol.boxLinePre = box;
            symbols[i] = pre.transform;
            marks[i] = new GameObject("mark" + i).transform;
        }

        // The reel board as the scene holds it: the manager, its three reels under a holder.
        var managerGo = new GameObject("rillManager");
        var manager = managerGo.AddComponent<PirateRillManager>();
        manager.symbolPre = symbols;
        manager.symbolMarkPre = marks;
        var holder = new GameObject("rills").transform;
        holder.parent = managerGo.transform;
        manager.rillLines = new PirateRillLine[3];
        for (int i = 0; i < 3; i++)
        {
            var reelGo = new GameObject("rill" + i);
            reelGo.transform.parent = holder;
            manager.rillLines[i] = reelGo.AddComponent<PirateRillLine>();
        }
        PlayerLoop.Frame(0.02f);

        // The server's spin: no money won, but the middle row marked (0 pays nothing, the marks still show).
        var pck = new MPSC_SL66_RESULT_INFO();
        for (int i = 0; i < 3; i++)
            for (int j = 0; j < 3; j++)
                pck.bSymbols[i, j] = (byte)(1 + (2 * i + j) % 9);
        for (int i = 0; i < 3; i++)
            pck.bMarkedSymbols[i, 1] = 1;
        manager.setResult(pck);
        TestHost.Frames(1.7f);

        for (int i = 0; i < 3; i++)
        {
            var cells = Enumerable.Range(0, manager.rillLines[i].transform.childCount).Select(manager.rillLines[i].transform.GetChild)
                .Where(t => Mathf.Abs(t.localPosition.y) < 151f).OrderBy(t => t.localPosition.y).ToArray();
            Assert.Equal(3, cells.Length);
            for (int j = 0; j < 3; j++)
            {
                int id = pck.bSymbols[i, j] - 1;
                bool marked = j == 1;
                Assert.Equal(id, cells[j].GetComponent<PirateSymbol>().symbolId);
                Assert.Equal(marked, cells[j].Find("mark" + id + "(Clone)") != null);
                Assert.Equal(marked, cells[j].Find("boxLine(Clone)") != null);
                Assert.Equal(!marked, cells[j].Find("spr").gameObject.activeSelf);
            }
        }
        Assert.True(objManager.spinBts[(int)PirateObjManager.BT_TYPE.SKIP].activeSelf);
    }

    [Fact]
    public void SG_a_paid_spin_draws_the_servers_winning_pay_lines_once_the_reels_stop()
    {
        TestHost.NewScene();
        var snd = new GameObject("sound").AddComponent<N_SoundPlayer>();
        snd.soundClips = new AudioClip[0];
        // The machine's managers (the board uses their buttons and the ball lamps).
        var slotManager = new GameObject("slotManager").AddComponent<SGSlotManager>();
        slotManager.stopBt = new GameObject("stopBt");
        slotManager.skipBt = new GameObject("skipBt");
        var objManager = new GameObject("objManager").AddComponent<SGSlotObjManager>();
        objManager.spinBts = Enumerable.Range(0, 5).Select(i => new GameObject("spinBt" + i)).ToArray();
        objManager.ballObjs = new GameObject[0];
        objManager.strikeObjs = new GameObject[0];
        objManager.outObjs = new GameObject[0];
        SGSlotManager.sndPlayer = snd;

        var pre = new GameObject("symbolPre");
        var symbol = pre.AddComponent<SGSymbol>();
        symbol.spr = new GameObject("spr");
        symbol.spr.AddComponent<tk2dSprite>();
        symbol.spr.transform.parent = pre.transform;
        var linePre = new GameObject("paylinePre");
        linePre.AddComponent<Spine.Unity.SkeletonAnimation>();
        linePre.AddComponent<SGPayLine>();

        // The reel board as the scene holds it: the manager, its reels under a holder.
        var managerGo = new GameObject("rillManager");
        managerGo.SetActive(false);
        var manager = managerGo.AddComponent<SGRillManager>();
        manager.symbolPre = pre.transform;
        manager.symbolMarkPre = Enumerable.Range(0, 20).Select(i => new GameObject("mark" + i).AddComponent<Spine.Unity.SkeletonAnimation>().transform).ToArray();
        manager.paylinePre = linePre.transform;
        manager.paylineTran = new GameObject("paylines").transform;
        var holder = new GameObject("rills").transform;
        holder.parent = managerGo.transform;
        manager.rillLines = new SGRillLine[5];
        for (int i = 0; i < 5; i++)
        {
            var reelGo = new GameObject("rill" + i);
            reelGo.transform.parent = holder;
            manager.rillLines[i] = reelGo.AddComponent<SGRillLine>();
            manager.rillLines[i].thrillBoxLine = new GameObject("thrill" + i);
        }
        managerGo.SetActive(true);
        PlayerLoop.Frame(0.02f);

        // The server's spin: money won on pay lines 3 and 10 (0-based).
        var pck = new MPSC_SL77_RESULT_INFO();
        for (int i = 0; i < 5; i++)
            for (int j = 0; j < 3; j++)
                pck.bSymbols[i, j] = (byte)(1 + (i + 2 * j) % 8);
        pck.bPayLine_Result[3] = 3;
        pck.bPayLine_Result[10] = 4;
        pck.n64GainMoney = 500;
        manager.setResult(pck);
        TestHost.Frames(1.6f);

        Assert.Equal(500, manager.getGainMoney());
        var lines = Enumerable.Range(0, manager.paylineTran.childCount).Select(i => manager.paylineTran.GetChild(i).GetComponent<SGPayLine>()).ToArray();
        Assert.Equal(new[] { 3, 10 }, lines.Select(l => l.payLineId));
        Assert.Equal(new[] { "4", "11" }, lines.Select(l => l.GetComponent<Spine.Unity.SkeletonAnimation>().AnimationName));
        Assert.True(slotManager.skipBt.activeSelf);
    }

    [Fact]
    public void SeaStory_a_tension_line_holds_back_its_reel_and_the_later_ones_behind_a_thrill_box()
    {
        TestHost.NewScene();
        var snd = new GameObject("sound").AddComponent<N_SoundPlayer>();
        snd.soundClips = new AudioClip[0];
        var slotManager = new GameObject("slotManager").AddComponent<SeaStoryManager>();
        slotManager.stopBt = new GameObject("stopBt");
        slotManager.skipBt = new GameObject("skipBt");
        SeaStoryManager.sndPlayer = snd;

        var pre = new GameObject("symbolPre");
        var symbol = pre.AddComponent<SeaStorySymbol>();
        symbol.spr = new GameObject("spr");
        symbol.spr.AddComponent<tk2dSprite>();
        symbol.spr.transform.parent = pre.transform;

        // The reel board as the scene holds it: the manager, its reels under a holder.
        var managerGo = new GameObject("rillManager");
        managerGo.SetActive(false);
        var manager = managerGo.AddComponent<SeaStoryRillmanager>();
        manager.symbolPre = pre.transform;
        manager.symbolMarkPre = Enumerable.Range(0, 20).Select(i => new GameObject("mark" + i).AddComponent<Spine.Unity.SkeletonAnimation>().transform).ToArray();
        manager.paylineTran = new GameObject("paylines").transform;
        var holder = new GameObject("rills").transform;
        holder.parent = managerGo.transform;
        manager.rillLines = new SeaStoryRillLine[5];
        for (int i = 0; i < 5; i++)
        {
            var reelGo = new GameObject("rill" + i);
            reelGo.transform.parent = holder;
            manager.rillLines[i] = reelGo.AddComponent<SeaStoryRillLine>();
            manager.rillLines[i].thrillBoxLine = new GameObject("thrill" + i);
            manager.rillLines[i].thrillBoxLine.SetActive(false);
        }
        managerGo.SetActive(true);
        PlayerLoop.Frame(0.02f);

        // The server's spin: nothing won, a tension line on the third reel.
        var pck = new MPSC_SL79_RESULT_INFO();
        for (int i = 0; i < 5; i++)
            for (int j = 0; j < 3; j++)
                pck.bSymbols[i, j] = (byte)(1 + (i + 2 * j) % 8);
        pck.bTensionLine[2] = 1;
        manager.setResult(pck);
        int[] Landed(int i) => Enumerable.Range(0, manager.rillLines[i].transform.childCount).Select(manager.rillLines[i].transform.GetChild)
            .Where(t => Mathf.Abs(t.localPosition.y) < 151f).OrderBy(t => t.localPosition.y).Select(t => t.GetComponent<SeaStorySymbol>().symbolId).ToArray();
        int[] Result(int i) => Enumerable.Range(0, 3).Select(j => pck.bSymbols[i, j] - 1).ToArray();

        // The first two reels land; the third waits behind its thrill box, the later ones wait too.
        TestHost.Frames(1.2f);
        Assert.Equal(Result(0), Landed(0));
        Assert.Equal(Result(1), Landed(1));
        Assert.True(manager.rillLines[2].thrillBoxLine.activeSelf);
        Assert.False(manager.rillLines[3].thrillBoxLine.activeSelf);
        Assert.True(manager.rillLines[2].thrillTime > 0 && manager.rillLines[4].thrillTime > 0);

        TestHost.Frames(1.8f);
        for (int i = 2; i < 5; i++)
            Assert.Equal(Result(i), Landed(i));
        Assert.False(manager.rillLines[2].thrillBoxLine.activeSelf);
    }
}
