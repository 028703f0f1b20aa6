// The beauty-and-beast slot machine's scene (game type 71, BABSlotManager): what the manager and its parts find.
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent BeautyAndBeastSlot = new SceneContent("BeautyAndBeastSlot")
        .PayTable<BABSlotObjManager, BABSlotPayTable>("BABSlotManager", 5) // showPayTable: its pay table popup and pages (Slots.cs)
        .Numbered<MeshRenderer>("BABSlotManager/payTable/pages0/bg2/mark", 8)       // BABSlotPayTable.OnEnable: its first page's marks, by child index (GetChild(2), (7))
        .Add("BABSlotManager", typeof(BABSlotManager), typeof(BABSlotObjManager))  // the root; its ObjManager by GetComponent
        .Inactive<BABSlotManager>("bonusGame")            // the bonus game, shown when a bonus result comes (enabled, it starts its intro)
        // The spin button lights one of six states (setSpinBt 0..5), the auto-spin list has four counts.
        .Set<BABSlotObjManager>(o => { o.spinBts = new GameObject[6]; o.autoSpinBts = new GameObject[2]; o.autoSpinListItems = new Transform[4]; })
        .BetTab<BABSlotObjManager>("BABSlotManager", (o, bets) => o.betTabObjs = bets)
        .Add("BABSlotUserManager", typeof(BABSlotUserManager))                      // FindObjectOfType
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))                                // FindObjectOfType
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[27])                  // the machine's sounds, played by index (0..26)
        .Add("BABRillManager", typeof(BABRillManager))                              // FindObjectOfType
        // The five reels (a reel tells its manager, its parent's parent, of its marks), each knowing
        // its index, and one symbol prefab per symbol id (a result's id n lands as symbolPre[n - 1]),
        // its symbol behaviour holding the id, and the mark each id shows (makeRillMarkEff).
        .Set<BABRillManager>(m =>
        {
            m.rillLines = FindNumbered<BABRillLine>("BABRillManager/rillObj/rill", 5, (r, i) => r.rillLineIndex = i);
            m.symbolPre = SymbolPrefabs<BABSymbol>(FPDefineSL71.SL71_MARK_IN_WHEEL, (s, i) => s.symbolId = i);
            m.symbolMarkPre = new Transform[FPDefineSL71.SL71_MARK_IN_WHEEL];
        })
        .Numbered<BABRillLine>("BABRillManager/rillObj/rill", 5);
}
