// Roulette's scene (game type 14): its manager and the objects its code finds by name, path or type.
using UnityEngine;

public static partial class SceneMap
{
    static RLBetArea Spot(string name) => GameObject.Find("gameBoard/" + name).GetComponent<RLBetArea>();

    static readonly SceneContent Roulette = new SceneContent("Roulette")
        .Add("Roulette", typeof(RouletteManager), typeof(RouletteObjManager)) // the manager takes its RouletteObjManager from its own object
        .Set<RouletteManager>(m => { m.gameTxts = new GameObject[3]; m.redColorBetArea = Spot("red"); m.userProfiles = SeatsOf(6); }) // the round's three banners, shown by index (1 at the bet time's end, 2 at the big wheel); the red spot tells the result's colour; the seats, where chips fly from
        .Set<RouletteObjManager>(o => { o.chipPointers = new GameObject[5]; o.chipPointerChipTxt = new tk2dTextMesh[5]; }) // a pointer for each of the five chips, shown with its chip, and its value
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))          // FindObjectOfType<N_SoundPlayer>()
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[62]) // the scene's sounds by index: Start plays music 39 (playBGM has no range check), the table plays up to 61
        .Add("gameBoard", typeof(RLGameBoard))                // FindObjectOfType<RLGameBoard>()
        .Set<RLGameBoard>(b => { b.ColorBetAreas = new[] { Spot("red") }; b.Even_OddBetAreas = new[] { Spot("even") }; }) // typed by initBetAreas (5 colour, 4 even/odd), found by findBetArea
        .Add("gameBoard/red", typeof(RLBetArea))              // the board's bet spots here: red and even, with the numbers each covers (the history counts colours and evens by them)
        .Set<RLBetArea>(a => a.nearAreas = new byte[] { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 })
        .Add("gameBoard/even", typeof(RLBetArea))
        .Set<RLBetArea>(a => a.nearAreas = new byte[] { 2, 4, 6, 8, 10, 12, 14, 16, 18, 20, 22, 24, 26, 28, 30, 32, 34, 36 })
        .Add("history", typeof(RLHistory))                    // FindObjectOfType<RLHistory>()
        .Set<RLHistory>(h => { h.gages = new tk2dClippedSprite[6]; h.gagePerTxts = new tk2dTextMesh[6]; h.redColorBetArea = Spot("red"); h.evenBetArea = Spot("even"); }) // its six shares (red, black, even, odd, high, low)
        .Add("labels/min").Add("labels/max")                  // RouletteObjManager.setLabels: GameObject.Find("labels")
        .Add("ChannelInfo")                                   // UpdateChannelInfo: GameObject.Find("ChannelInfo")
        .Add("Users", typeof(RLUserManager))                  // GameObject.Find("Users")
        .Seats(6, typeof(RLUserProfile), "pic", "name", "myPicAni", "sitAni", "chip", "userAni", "hotPlayer", "mvpPlayer", "fireAni", "rank", "ready");
}
