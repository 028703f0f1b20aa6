using System.Linq;
using UnityEngine;
using Xunit;

// Slot machines B: the server's spin result lands on the reels as the machines' own reels place it.
public class SlotMachineTestsB
{
    [Fact]
    public void GOF_reel_lands_the_servers_result_in_its_three_visible_cells()
    {
        TestHost.NewScene();
        var snd = new GameObject("sound").AddComponent<N_SoundPlayer>();
        snd.soundClips = new AudioClip[0];
        // The machine's manager, which the reels ask for the spin mode (a normal spin here).
        new GameObject("slotManager").AddComponent<GOFSlotManager>();
        GOFSlotManager.sndPlayer = snd;

        // The symbol prefab the reel strips are built from.
        var pre = new GameObject("symbolPre");
        var symbol = pre.AddComponent<GOFSymbol>();
        symbol.spr = new GameObject("spr");
        symbol.spr.AddComponent<tk2dSprite>();
        symbol.spr.transform.parent = pre.transform;

        var reel = new GameObject("rill1").AddComponent<GOFRillLine>();
        reel.rillLineIndex = 1;
        reel.thrillBoxLine = new GameObject("thrill");
        PlayerLoop.Frame(0.02f);
        reel.initLine(pre.transform, (int)eSLOT_BIG_SYMBOL_TYPE.CrestCoin);

        // The server's result for this reel (1-based symbol ids), no marks, no tension: the reel stops at once.
        reel.setResult(new byte[] { 3, 7, 5 }, new byte[3], 0f, new byte[3], 0);
        TestHost.Frames(1f);
        Assert.True(reel.isRollEnd);

        var visible = Enumerable.Range(0, reel.rillSize).Select(reel.getRillObj)
            .Where(t => Mathf.Abs(t.localPosition.y) < 151f)
            .OrderBy(t => t.localPosition.y)
            .Select(t => t.GetComponent<GOFSymbol>().symbolId).ToArray();
        // The cells from the bottom up hold the result's ids, 0-based for the sprites.
        Assert.Equal(new[] { 2, 6, 4 }, visible);
    }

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
        Assert.True(reel.isRollEnd);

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
}
