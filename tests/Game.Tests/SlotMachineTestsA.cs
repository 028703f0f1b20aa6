using Spine.Unity;
using UnityEngine;
using Xunit;

// The slot machines Blazing, Classic and EQ: a reel
// landing on the server's result (and the cells it marks), and the won pay lines shown as the
// machines' reel managers show them after a spin's result is in.
public class SlotMachineTestsA
{
    // A pay line object as the machines' scenes hold it: a Spine animation and the line's behaviour,
    // past its first frame (Awake and Start have run).
    static T PayLine<T>(string sceneClip = null) where T : MonoBehaviour
    {
        TestHost.NewScene();
        var go = new GameObject("payLine");
        var ani = go.AddComponent<SkeletonAnimation>();
        if (sceneClip != null) ani.AnimationName = sceneClip;
        T line = go.AddComponent<T>();
        PlayerLoop.Frame(0.02f);
        return line;
    }

    static SkeletonAnimation Ani(MonoBehaviour line) => line.GetComponent<SkeletonAnimation>();

    [Fact]
    public void Blazing_a_won_line_plays_its_clip_once()
    {
        var line = PayLine<BlazingPayLine>("1");
        line.payLineId = 2;
        line.showNomalAni();
        Assert.Equal("3", Ani(line).AnimationName);
        Assert.False(Ani(line).loop);

        // Played once, the clip is over after its length; the line is still there.
        TestHost.Frames(1.1f);
        Assert.Null(Ani(line).AnimationName);
        Assert.True(line.gameObject.activeSelf);
    }

    [Fact]
    public void EQ_a_won_line_blinks_and_the_line_by_line_blink_removes_it_when_done()
    {
        var line = PayLine<EQPayLine>();
        line.payLineId = 4;
        line.showNomalAni();
        Assert.Equal("05_blink", Ani(line).AnimationName);

        line.payLineId = 13;
        line.showArrAni();
        Assert.Equal("14_blink", Ani(line).AnimationName);
        TestHost.Frames(0.7f);
        Assert.True(line != null);
        TestHost.Frames(0.5f);
        Assert.True(line == null);
    }

    // A reel symbol prefab: its child names which symbol it is (the reel renames the clones).
    static Transform Symbol(int id)
    {
        var go = new GameObject("symbolPre" + id);
        new GameObject("symbol" + id).transform.parent = go.transform;
        go.SetActive(false);
        return go.transform;
    }

    static string SymbolAt(Transform reel, float y)
    {
        foreach (Transform child in reel)
            if (Mathf.Abs(child.localPosition.y - y) < 0.5f) return child.GetChild(0).name;
        return null;
    }

    [Fact]
    public void Classic_a_spun_reel_lands_on_the_servers_three_symbols()
    {
        TestHost.NewScene();
        var snd = new GameObject("sound").AddComponent<N_SoundPlayer>();
        snd.soundClips = new AudioClip[10];
        ClassicSlotManager.sndPlayer = snd;
        var prefabs = new Transform[6];
        for (int i = 0; i < prefabs.Length; i++) prefabs[i] = Symbol(i + 1);

        var reel = new GameObject("rillLine0").AddComponent<ClassicRillLine>();
        PlayerLoop.Frame(0.02f);
        reel.initLine(prefabs, 30);
        reel.spinTime = 1f;
        reel.spinLine();
        Assert.False(reel.isRollEnd);

        TestHost.Frames(0.3f);
        // The result is 1-based symbol ids; the reel lays them upward around its middle row.
        reel.setResult(new byte[] { 4, 2, 6 }, new byte[3], 0f);
        TestHost.Frames(2f);

        Assert.True(reel.isRollEnd);
        Assert.Equal("symbol4", SymbolAt(reel.transform, -150f));
        Assert.Equal("symbol2", SymbolAt(reel.transform, 0f));
        Assert.Equal("symbol6", SymbolAt(reel.transform, 150f));
    }
}
