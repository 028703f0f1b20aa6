/*
 * Drives two screen components through frames: a bet timer whose minutes:seconds text and gauge
 * fill follow the seconds left out of its maximum, and a tip text that turns every ten seconds,
 * showing an icon and shifting right only for some tips.
 */
using UnityEngine;
using Xunit;

// The slot machines' screens, driven through the player loop as the machines drive them.
public class SlotTests : WorldTest
{
    [Fact]
    public void The_social_bet_timer_counts_down_by_the_second_and_fills_its_gauge()
    {
        TestHost.NewScene();
        var go = new GameObject("socialTimer");
        var timer = go.AddComponent<N_NGUISocialTimer>();
        timer.timeText = new GameObject("time").AddComponent<UILabel>();
        timer.timeGage = new GameObject("gage").AddComponent<UISprite>();
        timer.maxTimeValue = 100;

        timer.setTimeText(62);
        Assert.Equal("1:02", timer.timeText.text);
        // The gauge fills 1 - 62/100 = 0.38.
        Assert.Equal(0.38f, timer.timeGage.fillAmount, 3);

        TestHost.Frames(1.05f);
        Assert.Equal("1:01", timer.timeText.text);
        // 1.05 + 3.2 = 4.25 seconds pass, so four whole seconds are counted off: 62 - 4 = 58,
        // filling 0.42.
        TestHost.Frames(3.2f);
        Assert.Equal("0:58", timer.timeText.text);
        Assert.Equal(0.42f, timer.timeGage.fillAmount, 3);

        timer.setTimeText(1);
        TestHost.Frames(1.05f);
        Assert.Equal("0:00", timer.timeText.text);
    }

    [Fact]
    public void The_kitties_tips_turn_every_ten_seconds_with_an_icon_only_for_some()
    {
        TestHost.NewScene();
        // Nine tips, so the turn wraps after the ninth.
        for (int i = 0; i < 9; i++) StringPack.STRING_KITTIES_INFOTEXT[i] = "tip " + i;
        var go = new GameObject("infoText");
        var text = go.AddComponent<SysFontText>();
        var info = go.AddComponent<KittiesInfoText>();
        info.infoSpr = new GameObject("icon");
        var icon = info.infoSpr.AddComponent<tk2dSprite>();
        PlayerLoop.Frame(0.02f);

        Assert.Equal("tip 0", text.Text);
        Assert.False(info.infoSpr.activeSelf);
        Assert.Equal(-426f, go.transform.localPosition.x);

        TestHost.Frames(10.1f);
        Assert.Equal("tip 1", text.Text);
        Assert.True(info.infoSpr.activeSelf);
        Assert.Equal("kitties_special_13", icon.CurrentSprite.name);
        Assert.Equal(-380f, go.transform.localPosition.x);

        // After 10.1 + 80.5 = 90.6 seconds, nine turns have passed, and 9 mod 9 brings back the
        // first tip.
        TestHost.Frames(80.5f);
        Assert.Equal("tip 0", text.Text);
    }
}
