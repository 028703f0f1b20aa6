// Zeus (game type 86): the machine's scene, as the code looks its objects up.
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent ZeusSlot = new SceneContent("ZeusSlot")
        .Add("ZeusSlotManager", typeof(ZeusSlotManager), typeof(ZeusSlotObjManager))   // the root; Awake: GetComponent<ZeusSlotObjManager>()
        .Set<ZeusSlotObjManager>(o =>                                                  // the inspector arrays its code indexes (sizes from those indexes)
        {
            o.spinBts = new GameObject[7];          // setSpinBt(0..6)
            o.autoSpinBts = new GameObject[2];      // setAutoSpin(0/1)
            o.autoSpinCnts = new int[4];            // setAutoSpinListLabel: one per auto-spin item
            o.autoSpinListItems = new Transform[4];
        })
        .BetTab<ZeusSlotObjManager>("ZeusSlotManager", (o, bets) => o.betTabObjs = bets)
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))                                   // FindObjectOfType<N_SoundPlayer>()
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[25])                     // its clips, played by index (up to 24: eSND.THUNDER_EVENT; playBGM doesn't check the index)
        .Add("ZeusUserManager", typeof(ZeusUserManager))                               // FindObjectOfType<ZeusUserManager>(): the table's seats, Find("user" + i)
        .Seats<ZeusUserProfile>(i => "ZeusUserManager/user" + i, "profile/pic", "profile/name", "profile/account", "profile/bg/userBox", "profile/rank", "profile/myBg")
        .Add("ZeusThunderManager", typeof(ZeusThunderManager))                         // ZeusRillManager: FindObjectOfType<ZeusThunderManager>()
        .Set<ZeusThunderManager>(t =>                                                  // its effect pools, one effect a cell, standing hidden till taken
        {
            Serialized(t, "arrSkaThuderChangeEff", Hidden<Spine.Unity.SkeletonAnimation>("ZeusThunderManager/changeEff", 15));
            Serialized(t, "arrSkaThuderChangeLineEff", Hidden<Spine.Unity.SkeletonAnimation>("ZeusThunderManager/lineEff", 15));
        })
        .Numbered<Spine.Unity.SkeletonAnimation>("ZeusThunderManager/changeEff", 15)
        .Numbered<Spine.Unity.SkeletonAnimation>("ZeusThunderManager/lineEff", 15)
        .Add("autospinOnBt")                                                           // OnStartGame: GameObject.Find("autospinOnBt").GetComponent<BoxCollider>()
        .Add("ZeusRillManager", typeof(ZeusRillManager))                               // FindObjectOfType<ZeusRillManager>()
        .Set<ZeusRillManager>(m =>
        {
            m.rillLines = FindNumbered<ZeusRillLine>("ZeusRillManager/rillLine", 5); // its five reels (an inspector array the reels can't run without)
            m.symbolMarkPre = new Transform[16];                     // a mark effect per symbol id (getSymbolMark indexes it)
        })
        .Numbered<ZeusRillLine>("ZeusRillManager/rillLine", 5);
}
