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
}
