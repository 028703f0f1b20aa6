using System.Linq;
using UnityEngine;
using Xunit;

// Slot machines B: the server's spin result lands on the reels as the machines' own reels place it.
public class SlotMachineTestsB
{
    [Fact]
    public void JW_jackpot_symbols_light_up_once_three_have_landed_and_go_out_when_the_fourth_reel_brings_none()
    {
        TestHost.NewScene();
        var snd = new GameObject("sound").AddComponent<N_SoundPlayer>();
        snd.soundClips = new AudioClip[0];
        new GameObject("jwManager").AddComponent<JWManager>();
        JWManager.sndPlayer = snd;

        var pre = new GameObject("symbolPre");
        new GameObject("spr").AddComponent<tk2dSprite>().transform.parent = pre.transform;
        pre.AddComponent<JWSymbol>();
        var marks = Enumerable.Range(0, 20).Select(i => new GameObject("mark" + i).AddComponent<Spine.Unity.SkeletonAnimation>().transform).ToArray();

        // The reel board as the scene holds it: the manager, its five reels under a holder.
        var managerGo = new GameObject("rillManager");
        var manager = managerGo.AddComponent<JWRillManager>();
        var holder = new GameObject("rills").transform;
        holder.parent = managerGo.transform;
        manager.rillLines = new JWRillLine[5];
        for (int i = 0; i < 5; i++)
        {
            var reelGo = new GameObject("rill" + i);
            reelGo.transform.parent = holder;
            var reel = manager.rillLines[i] = reelGo.AddComponent<JWRillLine>();
            reel.rillLineIndex = i;
            reel.thrillBoxLine = new GameObject("thrill" + i);
            reel.initLine(pre.transform, 8, 14);
            reel.rillMarkEffPre = marks;
        }
        PlayerLoop.Frame(0.02f);

        // The server's result as the manager hands it to the reels, left to right a second apart:
        // a jackpot (11) on each of the first three reels, none on the fourth.
        JWRillManager.jackpotCnt = 0;
        byte[][] result = { new byte[] { 11, 2, 3 }, new byte[] { 4, 11, 5 }, new byte[] { 6, 7, 11 }, new byte[] { 1, 2, 3 }, new byte[] { 4, 5, 6 } };
        for (int i = 0; i < 5; i++)
            manager.rillLines[i].setResult(result[i], new byte[3], new byte[5], i * 1f);
        int jackpot = (int)JWRillLine.JWSymbolType.Jackpot;
        JWSymbol[] Cells(int i) => Enumerable.Range(0, manager.rillLines[i].transform.childCount).Select(manager.rillLines[i].transform.GetChild)
            .Where(t => Mathf.Abs(t.localPosition.y) < 151f).OrderBy(t => t.localPosition.y).Select(t => t.GetComponent<JWSymbol>()).ToArray();
        bool Lit(JWSymbol c) => c.transform.Find("mark" + jackpot + "(Clone)") != null;

        TestHost.Frames(3.1f);
        Assert.Equal(3, JWRillManager.jackpotCnt);
        for (int i = 0; i < 3; i++)
        {
            var cells = Cells(i);
            Assert.Equal(result[i].Select(b => b - 1), cells.Select(c => c.symbolId));
            Assert.Equal(result[i].Select(b => b == 11), cells.Select(Lit));
        }

        TestHost.Frames(1f);
        Assert.Equal(3, JWRillManager.jackpotCnt);
        for (int i = 0; i < 4; i++)
            Assert.All(Cells(i), c => Assert.False(Lit(c)));
    }

}
