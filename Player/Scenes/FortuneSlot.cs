// God of Fortune (game type 90): the machine's scene, as the code looks its objects up.
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent FortuneSlot = new SceneContent("FortuneSlot")
        .Add("GOFSlotManager", typeof(GOFSlotManager), typeof(GOFSlotObjManager))    // the root; Awake: GetComponent<GOFSlotObjManager>()
        .Set<GOFSlotObjManager>(o =>                                                // the inspector arrays its code indexes (sizes from those indexes)
        {
            o.spinBts = new GameObject[7];          // setSpinBt(0..6), the normal and the free-spin buttons
            o.spinFSBts = new GameObject[7];
            o.autoSpinBts = new GameObject[2];      // setAutoSpin(0/1)
            o.autoSpinCnts = new int[4];            // setAutoSpinListLabel: one per auto-spin item
            o.autoSpinListItems = new Transform[4];
        })
        .Inactive<GOFSlotManager>("bonusGame")                                      // the pick bonus stands hidden until one is won
        .BetTab<GOFSlotObjManager>("GOFSlotManager", (o, bets) => o.betTabObjs = bets)
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))                                // FindObjectOfType<N_SoundPlayer>()
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[30])                  // its clips, played by index (up to 29: the object manager's Start takes clip 29)
        .Add("GOFUserManager", typeof(GOFUserManager))                              // FindObjectOfType<GOFUserManager>(): the table's seats, three on its left and three on its right
        .Seats<GOFUserProfile>(i => "GOFUserManager/" + (i < 3 ? "left" : "right") + "/user" + i, "profile/pic", "profile/name", "profile/account", "profile/bg/rankBg", "profile/myBg", "profile/rank")
        .Add("GOFRillManager", typeof(GOFRillManager))                              // FindObjectOfType<GOFRillManager>()
        .Set<GOFRillManager>(m =>
        {
            m.rillLines = FindNumbered<GOFRillLine>("GOFRillManager/rillLine", 5); // its five reels (an inspector array the reels can't run without)
            m.symbolMarkPre = new Transform[16];                   // a mark effect per symbol id (getSymbolMark indexes it)
        })
        .Numbered<GOFRillLine>("GOFRillManager/rillLine", 5);
}
