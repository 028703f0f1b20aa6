// Vegas (game type 63): the scene "SocialSlot", its manager and what its path finds.
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent VegasSlot = new SceneContent("SocialSlot")
        .PayTable<VegasSlotObjManager, SSPayTable>("VegasSlotManager", 4) // showPayTable: its pay table popup and pages (Slots.cs)
        .Add("VegasSlotManager", typeof(VegasSlotManager), typeof(VegasSlotObjManager)) // Awake: GetComponent<VegasSlotObjManager>()
        .Set<VegasSlotObjManager>(o => o.autoSpinListItems = new Transform[4])          // its four auto-spin rows (setAutoSpinListLabel)
        .Set<VegasSlotObjManager>(o => (o.spinBts, o.autoSpinBts) = (new GameObject[6], new GameObject[2])) // the spin button's six states, auto-spin off and on (setSpinBt, setAutoSpin)
        .BetTabs<VegasSlotObjManager>("VegasSlotManager", 4, 6, (o, bets, lines) => (o.betTabObjs, o.payLineTabObjs) = (bets, lines))
        .Add("userManager", typeof(VegasSlotUserManager), typeof(UserPicDownLoader))    // FindObjectOfType<VegasSlotUserManager>(); its GetComponent<UserPicDownLoader>()
        .Seats<VegasSlotProfile>(i => "userManager/user" + i, "profile/pic", "profile/name", "profile/account", "profile/bg", "profile/myBg", "profile/rank")
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))                                     // Awake: FindObjectOfType<N_SoundPlayer>()
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[20])                      // the clips it plays by index (0 to 19)
        .Add("rillManager", typeof(VegasSlotRillManager))                                // FindObjectOfType<VegasSlotRillManager>()
        .Set<VegasSlotRillManager>(m => m.symbolPre = SymbolPrefabs<VegasSlotSymbol>(FPDefineSocialSL.SL_MARK_IN_WHEEL, (s, i) => s.symbolId = i)) // its 13 symbols by id (initRillLine; a result's id less one)
        .Set<VegasSlotRillManager>(m => m.symbolMarkPre = new Transform[FPDefineSocialSL.SL_MARK_IN_WHEEL])    // the mark each symbol shows, by id (makeRillMarkEff)
        .Set<VegasSlotRillManager>(m => m.rillLines = FindNumbered<VegasSlotRillLine>("rillManager/rills/rill", 5, (r, i) => r.rillLineIndex = i))
        .Numbered<VegasSlotRillLine>("rillManager/rills/rill", 5);                       // two below their manager (VegasSlotRillLine: parent.parent.SendMessage)
}
