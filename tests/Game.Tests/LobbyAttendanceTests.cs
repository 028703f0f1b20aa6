using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The lobby's attendance popup, fed the server's /AttendanceEvent answer as MGASClient hands it over.
public class LobbyAttendanceTests
{
    static GameObject Day(int i)
    {
        var item = new GameObject(i.ToString());
        item.AddComponent<BoxCollider>();
        foreach (string part in new[] { "Background", "completed", "todayFrame", "light" })
        {
            var child = new GameObject(part);
            if (part == "Background" || part == "light") child.AddComponent<tk2dSprite>();
            child.transform.parent = item.transform;
        }
        return item;
    }

    static CPopUpAttendance Popup(params int[] statuses)
    {
        TestHost.NewScene();
        var popup = new GameObject("attendance").AddComponent<CPopUpAttendance>();
        popup.items = Enumerable.Range(0, statuses.Length).Select(Day).ToArray();
        popup.Reset(1);
        string list = string.Join(",", statuses.Select(s => "{\"ORDER_STATUS\":\"" + s + "\"}"));
        typeof(CPopUpAttendance).GetMethod("ApiBeginnerAttendanceEventGet", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(popup, new object[] { MGASClient.RESULT.SUCCESS, "{\"Result\":{\"PROC_STAT\":\"00\"},\"List\":[" + list + "]}" });
        return popup;
    }

    static string State(GameObject item) =>
        (item.transform.Find("completed").gameObject.activeSelf ? "done" : item.transform.Find("todayFrame").gameObject.activeSelf ? "today" : "-")
        + (item.GetComponent<BoxCollider>().enabled ? "+" : "");

    [Fact]
    public void Claimed_days_are_sealed_and_todays_day_is_framed_and_clickable()
    {
        var popup = Popup(1, 1, 2, 3, 0);
        Assert.Equal(new[] { "done", "done", "today+", "-+", "-+" }, popup.items.Select(State).ToArray());
        Assert.Equal("g_beginner_event_bg2", popup.items[0].transform.Find("light").GetComponent<tk2dSprite>().CurrentSprite.name);
        Assert.Equal(0.5f, popup.items[1].transform.Find("Background").GetComponent<tk2dSprite>().color.r);
    }

    [Fact]
    public void Without_a_claimable_day_every_coming_day_is_framed()
    {
        var popup = Popup(1, 3, 3);
        Assert.Equal(new[] { "done", "today+", "today+" }, popup.items.Select(State).ToArray());
    }
}
