using Spine.Unity;
using UnityEngine;
using Xunit;

// The slot machine Blazing: a won pay line shown as its reel manager shows it after a spin's result
// is in.
public class SlotMachineTestsA : WorldTest
{
    // A pay line object as the machines' scenes hold it: a Spine animation and the line's behaviour,
    // past its first frame (Awake and Start have run).
    static BlazingPayLine PayLine(string sceneClip)
    {
        TestHost.NewScene();
        var go = new GameObject("payLine");
        go.AddComponent<SkeletonAnimation>().AnimationName = sceneClip;
        var line = go.AddComponent<BlazingPayLine>();
        PlayerLoop.Frame(0.02f);
        return line;
    }

    static SkeletonAnimation Ani(MonoBehaviour line) => line.GetComponent<SkeletonAnimation>();

    [Fact]
    public void Blazing_a_won_line_plays_its_clip_once()
    {
        var line = PayLine("1");
        line.payLineId = 2;
        line.showNomalAni();
        Assert.Equal("3", Ani(line).AnimationName);
        Assert.False(Ani(line).loop);
    }
}
