// The treasure-of-maya slot machine's scene (game type 72, TOMSlotManager): what the manager and its parts find.
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent TreasureOfMayaSlot = new SceneContent("TreasureOfMayaSlot")
        .PayTable<TOMSlotObjManager, TOMSlotPayTable>("TOMSlotManager", 5) // showPayTable: its pay table popup and pages (Slots.cs)
        .Add("TOMSlotManager", typeof(TOMSlotManager), typeof(TOMSlotObjManager))  // the root; its ObjManager by GetComponent
        .Inactive<TOMSlotManager>("bonusGame")            // the bonus game, shown when a bonus result comes (enabled, it starts its intro)
        // The spin button lights one of six states (setSpinBt 0..5), the auto-spin list has four
        // counts, the background (mainBg[0]) shakes in the earthquake.
        .Set<TOMSlotObjManager>(o => { o.spinBts = new GameObject[6]; o.autoSpinBts = new GameObject[2]; o.autoSpinListItems = new Transform[4]; o.mainBg = new GameObject[1]; })
        .BetTab<TOMSlotObjManager>("TOMSlotManager", (o, bets) => o.betTabObjs = bets)
        // The manager's free-spin gauge (leftSideCon), whose animation (leftAni) it sets as it is enabled.
        .Add("TOMSlotManager/leftSideCon", typeof(Spine.Unity.SkeletonAnimation), typeof(TOMLeftSideCon))
        .Add("TOMSlotUserManager", typeof(TOMSlotUserManager))                      // FindObjectOfType
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))                                // FindObjectOfType
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[27])                  // the machine's sounds, played by index (0..26)
        .Add("TOMRillManager", typeof(TOMRillManager))                              // FindObjectOfType
        // The five reels (a reel tells its manager, its parent's parent, of its marks), each knowing
        // its index, and one symbol prefab per symbol id (a result's id n lands as symbolPre[n - 1]),
        // its symbol behaviour holding the id, and the mark each id shows (makeRillMarkEff).
        .Set<TOMRillManager>(m =>
        {
            m.rillLines = FindNumbered<TOMRillLine>("TOMRillManager/rillObj/rill", 5, (r, i) => r.rillLineIndex = i);
            m.symbolPre = SymbolPrefabs<TOMSymbol>(FPDefineSL72.SL72_MARK_IN_WHEEL, (s, i) => s.symbolId = i);
            m.symbolMarkPre = new Transform[FPDefineSL72.SL72_MARK_IN_WHEEL];
        })
        .Numbered<TOMRillLine>("TOMRillManager/rillObj/rill", 5);
}
