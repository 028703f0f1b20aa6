// Roulette's scene (game type 14): its manager and the objects its code finds by name, path or type.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class SceneMap
{
    static RLBetArea Spot(string name) => GameObject.Find("gameBoard/" + name).GetComponent<RLBetArea>();
    // A spot given its target number (what a bet on it sends, and what a result marks).
    static RLBetArea Spot(string name, int target) { RLBetArea a = Spot(name); a.targetNum = (byte)target; return a; }
    // The board's 38 numbers: "0" to "36" and "00".
    static string[] Numbers => Enumerable.Range(0, 37).Select(n => n.ToString()).Append("00").ToArray();

    static readonly SceneContent Roulette = new SceneContent("Roulette")
        .Add("Roulette", typeof(RouletteManager), typeof(RouletteObjManager)) // the manager takes its RouletteObjManager from its own object
        .Set<RouletteManager>(m => { m.gameTxts = new GameObject[3]; m.redColorBetArea = Spot("red"); m.userProfiles = SeatsOf(6); }) // the round's three banners, shown by index (1 at the bet time's end, 2 at the big wheel); the red spot tells the result's colour; the seats, where chips fly from
        .Set<RouletteObjManager>(o => { o.chipPointers = new GameObject[5]; o.chipPointerChipTxt = new tk2dTextMesh[5]; }) // a pointer for each of the five chips, shown with its chip, and its value
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))          // FindObjectOfType<N_SoundPlayer>()
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[62]) // the scene's sounds by index: Start plays music 39 (playBGM has no range check), the table plays up to 61
        .Add("gameBoard", typeof(RLGameBoard))                // FindObjectOfType<RLGameBoard>()
        .Set<RLGameBoard>(b =>
        {
            // Each bet type's spots, typed by initBetAreas, found by findBetArea and lit by showWinAreas
            // in the order it reads them (its second column lights 2to1_1); a number's target is the
            // number (50 for 0, 51 for 00), an outside spot's 1, 2, 3 (column k holds k, k+3, ...).
            b.StraightBetAreas = Numbers.Select(n => Spot(n, n == "0" ? 50 : n == "00" ? 51 : int.Parse(n))).ToArray();
            b.ColumnBetAreas = new[] { Spot("2to1_2", 2), Spot("2to1_1", 1), Spot("2to1_3", 3) };
            b.DozenBetAreas = new[] { Spot("1st12", 1), Spot("2nd12", 2), Spot("3rd12", 3) };
            b.High_LowBetAreas = new[] { Spot("1to18", 1), Spot("19to36", 2) };
            b.Even_OddBetAreas = new[] { Spot("even", 1), Spot("odd", 2) };
            b.ColorBetAreas = new[] { Spot("red", 1), Spot("black", 2) };
            b.BetAreaAniObjs = new GameObject[50]; // each area's win animation: the numbers' 0 to 37 (37 for 00), the outside bets' 38 to 49
            b.myWinAnis = new GameObject[1];       // the drawn number's point (showStraightPoint's 0)
        })
        .Spots(Numbers.Concat(new[] { "2to1_1", "2to1_2", "2to1_3", "1st12", "2nd12", "3rd12", "1to18", "19to36", "odd", "black" }))
        .Add("gameBoard/red", typeof(RLBetArea))              // red and even with the numbers each covers (the history counts colours and evens by them)
        .Set<RLBetArea>(a => a.nearAreas = new byte[] { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 })
        .Add("gameBoard/even", typeof(RLBetArea))
        .Set<RLBetArea>(a => a.nearAreas = new byte[] { 2, 4, 6, 8, 10, 12, 14, 16, 18, 20, 22, 24, 26, 28, 30, 32, 34, 36 })
        .Add("history", typeof(RLHistory))                    // FindObjectOfType<RLHistory>()
        .Set<RLHistory>(h => { h.gages = new tk2dClippedSprite[6]; h.gagePerTxts = new tk2dTextMesh[6]; h.redColorBetArea = Spot("red"); h.evenBetArea = Spot("even"); }) // its six shares (red, black, even, odd, high, low)
        .Add("labels/min").Add("labels/max")                  // RouletteObjManager.setLabels: GameObject.Find("labels")
        .Add("ChannelInfo")                                   // UpdateChannelInfo: GameObject.Find("ChannelInfo")
        .Add("Users", typeof(RLUserManager))                  // GameObject.Find("Users")
        .Seats(6, typeof(RLUserProfile), "pic", "name", "myPicAni", "sitAni", "chip", "userAni", "hotPlayer", "mvpPlayer", "fireAni", "rank", "ready");

    static SceneContent Spots(this SceneContent scene, IEnumerable<string> names)
    {
        foreach (string name in names) scene.Add("gameBoard/" + name, typeof(RLBetArea));
        return scene;
    }
}
