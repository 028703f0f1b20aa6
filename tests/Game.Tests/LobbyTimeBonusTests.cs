using System.Linq;
using System.Reflection;
using Spine.Unity;
using UnityEngine;
using Xunit;

// The lobby's time bonus widget, fed the server's /TimeBonusInfo answer as MGASClient hands it over.
public class LobbyTimeBonusTests
{
    static N_TimeBonusUI Widget(string answer)
    {
        TestHost.NewScene();
        if (GameManager.Instance == null) new GameObject("GameManager").AddComponent<GameManager>();
        var go = new GameObject("timeBonus");
        go.SetActive(false);
        var ui = go.AddComponent<N_TimeBonusUI>();
        ui.timeBonusTime = new GameObject("time").AddComponent<tk2dTextMesh>();
        ui.gageAni = new GameObject("gage").AddComponent<SkeletonAnimation>();
        ui.rewartTxt1 = new GameObject("reward1").AddComponent<SysFontText>();
        ui.rewartTxt2 = new GameObject("reward2").AddComponent<SysFontText>();
        ui.collectBt = new GameObject("collect").AddComponent<tk2dUIItem>();
        ui.timeBonusStateObjs = Enumerable.Range(0, 4).Select(i => new GameObject("state" + i)).ToArray();
        go.SetActive(true);
        PlayerLoop.Frame(0.02f);
        typeof(N_TimeBonusUI).GetMethod("ApiTimeBonusInfoCallback", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(ui, new object[] { MGASClient.RESULT.SUCCESS, answer });
        return ui;
    }

    static int ActiveState(N_TimeBonusUI ui) => System.Array.FindIndex(ui.timeBonusStateObjs, o => o.activeSelf);

    [Fact]
    public void A_pending_time_bonus_counts_down_its_minutes_and_seconds()
    {
        var ui = Widget("{\"List\":[{\"BONUS_TYPE\":\"1\",\"REMAIN_SECOND\":\"125\",\"REWARD_YN\":\"0\",\"REWARD_CHIP\":\"626\",\"BONUS_CHIP\":\"1878\"}]}");
        Assert.Equal("02", ui.gageAni.AnimationName);
        Assert.Equal(0, ActiveState(ui));
        Assert.Equal("OnTimerCouting", ui.collectBt.SendMessageOnClickMethodName);
        Assert.Equal("$  ?", ui.rewartTxt1.Text);
        // The reward text clears the time as the countdown starts; the next second shows it.
        TestHost.Frames(1.05f);
        Assert.Matches("^02 : 0[45]$", ui.timeBonusTime.text);
    }

    [Fact]
    public void A_claimed_or_missing_time_bonus_shows_its_day_state()
    {
        var claimed = Widget("{\"List\":[{\"BONUS_TYPE\":\"3\",\"REMAIN_SECOND\":\"0\",\"REWARD_YN\":\"1\",\"REWARD_CHIP\":\"0\",\"BONUS_CHIP\":\"0\"}]}");
        Assert.Equal("10", claimed.gageAni.AnimationName);
        Assert.Equal(2, ActiveState(claimed));
        Assert.Equal("OnCompletedToday", claimed.collectBt.SendMessageOnClickMethodName);

        var due = Widget("{\"List\":[{\"BONUS_TYPE\":\"2\",\"REMAIN_SECOND\":\"0\",\"REWARD_YN\":\"0\",\"REWARD_CHIP\":\"10\",\"BONUS_CHIP\":\"20\"}]}");
        Assert.Equal("06", due.gageAni.AnimationName);
        Assert.Equal(1, ActiveState(due));
        Assert.Equal("OnCollect", due.collectBt.SendMessageOnClickMethodName);

        var none = Widget("{\"List\":[]}");
        Assert.Equal("01", none.gageAni.AnimationName);
        Assert.Equal(3, ActiveState(none));
        Assert.Equal("OnBeforePlay", none.collectBt.SendMessageOnClickMethodName);
    }
}
