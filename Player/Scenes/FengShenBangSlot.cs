// The slot machine FSB (game type 83): its scene as the code looks it up.
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent FengShenBangSlot = new SceneContent("FengShenBangSlot")
        .Add("FSBSlotManager", typeof(FSBSlotManager), typeof(FSBSlotObjManager)) // the root; Awake: GetComponent<FSBSlotObjManager>()
        .Inactive<FSBSlotManager>("bonusGame")                                    // the bonus game, shown when one is won (its OnEnable starts it)
        .Set<FSBSlotObjManager>(o => o.autoSpinListItems = new Transform[4])      // the four auto-spin choices (setAutoSpinListLabel)
        .Set<FSBSlotObjManager>(o => o.spinBts = new GameObject[7])               // the spin button's states 0 to 6 (setSpinBt)
        .Set<FSBSlotObjManager>(o => o.autoSpinBts = new GameObject[2])           // the auto-spin button off and on (spinContinue, setAutoSpin)
        .BetTab<FSBSlotObjManager>("FSBSlotManager", (o, bets) => o.betTabObjs = bets)
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))                             // FindObjectOfType<N_SoundPlayer>()
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[36])                 // the machine's sounds, by the numbers it plays (EFSBSound up to 35)
        .HeldReels<FSBRillManager, FSBRillLine>(5, (m, r) => m.rillLines = r)     // FindObjectOfType<FSBRillManager>(), its five reels
        .Set<FSBRillManager>(m => m.symbolPaylinePre = new Transform[6])           // the win boxes a reel places (initSymbolBox: 1, 4 and 5)
        .Add("FSBUserManager2", typeof(FSBUserManager2))                         // FindObjectOfType<FSBUserManager2>()
        .Seats<FSBUserProfile2>(i => "FSBUserManager2/user" + i, "profile/pic", "profile/name", "profile/account", "profile/bg/rankBg", "profile/myBg", "profile/rank"); // its six seats, Find("user" + i), and the parts each finds
}
