// The trick-or-treat slot machine's scene (game type 70, TOTSlotManager): what the manager and its parts find.
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent TrickOrTreatSlot = new SceneContent("TrickOrTreatSlot")
        .PayTable<TOTSlotObjManager, TOTSlotPayTable>("TOTSlotManager", 5) // showPayTable: its pay table popup and pages (Slots.cs)
        .Add("TOTSlotManager", typeof(TOTSlotManager), typeof(TOTSlotObjManager))  // the root; its ObjManager by GetComponent
        .Inactive<TOTSlotManager>("bonusGame")            // the bonus game, shown when a bonus result comes (enabled, it starts its intro)
        // The spin button lights one of six states (setSpinBt 0..5), the auto-spin list has four counts.
        .Set<TOTSlotObjManager>(o => { o.spinBts = new GameObject[6]; o.autoSpinBts = new GameObject[2]; o.autoSpinListItems = new Transform[4]; })
        .BetTab<TOTSlotObjManager>("TOTSlotManager", (o, bets) => o.betTabObjs = bets)
        .Add("TOTSlotUserManager", typeof(TOTSlotUserManager))                      // FindObjectOfType
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))                                // FindObjectOfType
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[23])                  // the machine's sounds, played by index (0..22)
        .Add("TOTRillManager", typeof(TOTRillManager))                              // FindObjectOfType
        // The five reels (a reel tells its manager, its parent's parent, of scatters), each knowing
        // its index (its stop sounds), and one symbol prefab per symbol id (a result's id n lands
        // as symbolPre[n - 1]), its symbol behaviour holding the id, and the mark each id shows
        // (makeRillMarkEff).
        .Set<TOTRillManager>(m =>
        {
            m.rillLines = FindNumbered<TOTRillLine>("TOTRillManager/rillObj/rill", 5, (r, i) => r.rillLineIndex = i);
            m.symbolPre = SymbolPrefabs<TOTSymbol>(FPDefineSL70.SL70_MARK_IN_WHEEL, (s, i) => s.symbolId = i);
            m.symbolMarkPre = new Transform[FPDefineSL70.SL70_MARK_IN_WHEEL];
        })
        .Numbered<TOTRillLine>("TOTRillManager/rillObj/rill", 5);
}
