using System.Diagnostics;
using System.Threading;
using UnityEngine;
using Xunit;

// The start: the first scene, Splash, as the host loads it.
public class StartTests : WorldTest
{
    [Fact]
    public void Splash_starts_the_client_info_request_and_fails_over_to_the_saved_CDN_when_offline()
    {
        GameObject scene = PlayerLoop.LoadScene("Splash");
        var splash = scene.GetComponent<Splash>();

        // Awake: the scene's goJason marks the real build, the loading UI goes to ClientInfo,
        // the server picker stays hidden and the request is made.
        Assert.Equal(MY_DEVELOPER.REAL, GlobalDefine._My_Developer);
        Assert.Same(splash._uiSlider, ClientInfo.Instance._uiSlider);
        Assert.True(splash._goLoadingSprite.activeSelf);
        Assert.False(splash.devBts.activeSelf);

        // No network here: Initialize fails on the main API, then on the beta one, and the start
        // falls back to the CDN saved (or built in) for offline starts.
        var clock = Stopwatch.StartNew();
        while (GlobalDefine._szFtpUrl != "https://cdn-download.example/publish/fullhousecasino" && clock.Elapsed.TotalSeconds < 20)
        {
            PlayerLoop.Frame(0.05f);
            Thread.Sleep(5);
        }
        Assert.StartsWith(GlobalDefine._szApiUrlBeta, AndroidManager.Instance.mgasclient.ApiUrl);
        Assert.Equal("https://cdn-download.example/publish/fullhousecasino", GlobalDefine._szFtpUrl);
    }
}
