// Kitties (game type 87): the machine's scene, as the code looks its objects up.
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent KittiesSlot = new SceneContent("KittiesSlot")
        .Add("KittiesSlotManager", typeof(KittiesSlotManager), typeof(KittiesSlotObjManager)) // the root; Awake: GetComponent<KittiesSlotObjManager>()
        .Set<KittiesSlotObjManager>(o =>                                                     // the inspector arrays its code indexes (sizes from those indexes)
        {
            o.spinBts = new GameObject[7];          // setSpinBt(0..6)
            o.autoSpinBts = new GameObject[2];      // setAutoSpin(0/1)
            o.autoSpinCnts = new int[4];            // setAutoSpinListLabel: one per auto-spin item
            o.autoSpinListItems = new Transform[4];
        })
        .BetTab<KittiesSlotObjManager>("KittiesSlotManager", (o, bets) => o.betTabObjs = bets)
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))                                         // FindObjectOfType<N_SoundPlayer>()
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[18])                           // its clips, played by index (up to 17: the object manager's Start takes clip 17)
        .Add("KittiesUserManager", typeof(KittiesUserManager))                               // FindObjectOfType<KittiesUserManager>(): the table's seats, Find("user" + i)
        .Seats<KittiesUserProfile>(i => "KittiesUserManager/user" + i, "profile/pic", "profile/name", "profile/account", "profile/bg/rankBg", "profile/myBg", "profile/rank")
        .Add("KittiesRillManager", typeof(KittiesRillManager))                               // FindObjectOfType<KittiesRillManager>()
        .Set<KittiesRillManager>(m =>
        {
            m.rillLines = FindNumbered<KittiesRillLine>("KittiesRillManager/rillLine", 5); // its five reels (an inspector array the reels can't run without)
            m.symbolMarkPre = new Transform[13];                           // a mark effect per symbol id (getSymbolMark indexes it)
        })
        .Numbered<KittiesRillLine>("KittiesRillManager/rillLine", 5);
}
