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
}
