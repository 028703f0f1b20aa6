using System;
using System.Linq;
using Spine.Unity;
using UnityEngine;
using Xunit;

// Table games and lobby jobs not covered elsewhere, driven through the game's own classes.
public class JobTestsC
{
    // An area of the roulette board, with a collider as the scene gives it.
    static RLBetArea Area(Transform board, string name, byte target)
    {
        var go = new GameObject(name);
        go.transform.parent = board;
        go.AddComponent<BoxCollider>();
        var area = go.AddComponent<RLBetArea>();
        area.targetNum = target;
        return area;
    }

    static RLBetArea[] Areas(Transform board, string kind, int count) =>
        Enumerable.Range(1, count).Select(i => Area(board, kind + i, (byte)i)).ToArray();

    [Fact]
    public void A_roulette_result_lights_the_winning_areas_of_each_bet_type_and_marks_the_number()
    {
        TestHost.NewScene();
        var sound = new GameObject("sound").AddComponent<N_SoundPlayer>();
        sound.soundClips = new AudioClip[0];
        RouletteManager.sndPlayer = sound;

        // The board is built inactive, as in the scene, so its Awake sees the areas.
        var go = new GameObject("gameBoard");
        go.SetActive(false);
        var board = go.AddComponent<RLGameBoard>();
        Transform t = go.transform;
        board.StraightBetAreas = Enumerable.Range(1, 36).Select(i => Area(t, "n" + i, (byte)i)).Append(Area(t, "zero", 50)).Append(Area(t, "dzero", 51)).ToArray();
        board.ColumnBetAreas = Areas(t, "column", 3);
        board.DozenBetAreas = Areas(t, "dozen", 3);
        board.High_LowBetAreas = Areas(t, "highLow", 2);
        board.Even_OddBetAreas = Areas(t, "evenOdd", 2);
        board.ColorBetAreas = Areas(t, "color", 2);
        foreach (var f in typeof(RLGameBoard).GetFields().Where(f => f.FieldType == typeof(RLBetArea[]) && f.GetValue(board) == null))
            f.SetValue(board, new[] { Area(t, f.Name, 1) });
        board.BetAreaAniObjs = Enumerable.Range(0, 50).Select(i =>
        {
            var ani = new GameObject("ani" + i);
            ani.AddComponent<SkeletonAnimation>();
            ani.SetActive(false);
            return ani;
        }).ToArray();
        board.myWinAnis = Enumerable.Range(0, 6).Select(i =>
        {
            var ani = new GameObject("myWin" + i);
            ani.AddComponent<SkeletonAnimation>();
            ani.SetActive(false);
            return ani;
        }).ToArray();
        go.SetActive(true);
        PlayerLoop.Frame(0.02f);

        // Awake stamps each area with its bet type, by which a server bet finds its area.
        RLBetArea dozen2 = board.findBetArea(MS_BET_INFO.BET_TYPE.Dozen, 2);
        Assert.Same(board.DozenBetAreas[1], dozen2);
        Assert.Equal((byte)MS_BET_INFO.BET_TYPE.Dozen, dozen2.bBetType);
        Assert.Equal((byte)MS_BET_INFO.BET_TYPE.Color, board.findBetArea(MS_BET_INFO.BET_TYPE.Color, 2).bBetType);
        Assert.Null(board.findBetArea(MS_BET_INFO.BET_TYPE.Dozen, 4));

        // A lit area of the last round goes off; 17 wins with column 1, the second dozen, low, odd, black.
        board.BetAreaAniObjs[5].SetActive(true);
        board.showWinAreas(new byte[] { 17, 1, 2, 1, 2, 2 });
        string[] lit = board.BetAreaAniObjs.Select((a, i) => (a, i)).Where(x => x.a.activeSelf)
            .Select(x => x.i + ":" + x.a.GetComponent<SkeletonAnimation>().AnimationName).ToArray();
        Assert.Equal(new[] { "17:17_win", "39:1to18_win", "42:black_win", "43:2nd12_win", "45:odd_win", "48:2to1_2_win" }, lit);
        Assert.True(board.myWinAnis[0].activeSelf);
        Assert.Equal("17", board.myWinAnis[0].GetComponent<SkeletonAnimation>().AnimationName);

        // The double zero lights its own slot.
        board.hideWinAreas();
        Assert.DoesNotContain(board.BetAreaAniObjs, a => a.activeSelf);
        Assert.Equal("17", board.BetAreaAniObjs[17].GetComponent<SkeletonAnimation>().AnimationName);
        board.showWinAreas(new byte[] { 51, 0, 0, 0, 0, 0 });
        Assert.Equal(new[] { 37 }, board.BetAreaAniObjs.Select((a, i) => (a, i)).Where(x => x.a.activeSelf).Select(x => x.i).ToArray());
        Assert.Equal("00_win", board.BetAreaAniObjs[37].GetComponent<SkeletonAnimation>().AnimationName);
    }
}
