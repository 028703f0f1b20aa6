// Madness of Sollevia (game type 89): the machine's scene, as the code looks its objects up.
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent MadnessOfSolleviaSlot = new SceneContent("MadnessOfSolleviaSlot")
        .Add("SolleviaSlotManager", typeof(SolleviaSlotManager), typeof(SolleviaSlotObjManager)) // the root; Awake: GetComponent<SolleviaSlotObjManager>()
        .Set<SolleviaSlotObjManager>(o =>                                                       // the inspector arrays its code indexes (sizes from those indexes)
        {
            o.spinBts = new GameObject[7];          // setSpinBt(0..6)
            o.autoSpinBts = new GameObject[2];      // setAutoSpin(0/1)
            o.autoSpinCnts = new int[4];            // setAutoSpinListLabel: one per auto-spin item
            o.autoSpinListItems = new Transform[4];
        })
        .Inactive<SolleviaSlotManager>("bonusGame")                                             // the wheel bonus stands hidden until one is won
        .BetTab<SolleviaSlotObjManager>("SolleviaSlotManager", (o, bets) => o.betTabObjs = bets)
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))                                            // FindObjectOfType<N_SoundPlayer>()
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[26])                              // its clips, played by index (up to 25; playBGM doesn't check the index)
        .Add("SolleviaBonusGame", typeof(SolleviaBonusGame))                                    // the manager's bonusGame: the table's wheel types go to it
        .Set<SolleviaBonusGame>(b => b.arrGoWheel = new GameObject[3])                          // its three wheels (RegisterWheelType indexes them)
        .Add("SolleviaBonusGame/WheelGame/WheelArrow/WheelArrow_0")                             // RegisterWheelType: FindChild("WheelGame/WheelArrow"), its three arrows
        .Add("SolleviaBonusGame/WheelGame/WheelArrow/WheelArrow_1")
        .Add("SolleviaBonusGame/WheelGame/WheelArrow/WheelArrow_2")
        .Add("Shake")                                                                           // SolleviaRillLine.ShakeCameraForWild: GameObject.Find("Shake")
        .Add("SolleviaUserManager", typeof(SolleviaUserManager))                                // FindObjectOfType<SolleviaUserManager>(): the table's seats, Find("user" + i)
        .Seats<SolleviaUserProfile>(i => "SolleviaUserManager/user" + i, "profile/pic", "profile/name", "profile/account", "profile/bg", "profile/myBg", "profile/rank")
        .Add("SolleviaRillManager", typeof(SolleviaRillManager))                                // FindObjectOfType<SolleviaRillManager>()
        .Set<SolleviaRillManager>(m =>
        {
            m.rillLines = FindNumbered<SolleviaRillLine>("SolleviaRillManager/rillLine", 5); // its five reels (an inspector array the reels can't run without)
            m.symbolMarkPre = new Transform[23];                             // a mark effect per symbol id (getSymbolMark indexes it)
        })
        .Numbered<SolleviaRillLine>("SolleviaRillManager/rillLine", 5);
}
