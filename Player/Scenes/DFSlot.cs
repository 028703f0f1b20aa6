// The dreaming-freezy slot machine's scene (game type 73, DFSlotManager): what the manager and its parts find.
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent DreamingFreezySlot = new SceneContent("DreamingFreezySlot")
        .PayTable<DFSlotObjManager, DFSlotPayTable>("DFSlotManager", 5) // showPayTable: its pay table popup and pages (Slots.cs)
        .Add("DFSlotManager", typeof(DFSlotManager), typeof(DFSlotObjManager))    // the root; its ObjManager by GetComponent
        .Inactive<DFSlotManager>("bonusGame", "leftSideCon")  // the bonus game, shown when a bonus result comes (enabled, it starts its
        // intro), and a TOM gauge the manager declares and never uses (enabled, it looks for TOM's manager)
        // The spin button lights one of seven states (setSpinBt 0..6), the auto-spin list has four
        // counts, the background (mainBg[0]) shakes.
        .Set<DFSlotObjManager>(o => { o.spinBts = new GameObject[7]; o.autoSpinBts = new GameObject[2]; o.autoSpinListItems = new Transform[4]; o.mainBg = new GameObject[1]; })
        .BetTab<DFSlotObjManager>("DFSlotManager", (o, bets) => o.betTabObjs = bets)
        .Add("DFSlotUserManager", typeof(DFSlotUserManager))                        // FindObjectOfType
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))                                // FindObjectOfType
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[26])                  // the machine's sounds, played by index (0..25)
        .Add("DFRillManager", typeof(DFRillManager))                                // FindObjectOfType
        // The five reels (a reel tells its manager, its parent's parent, of scatters), each knowing
        // its index (its stop sounds), and one symbol prefab per symbol id (a result's id n lands
        // as symbolPre[n - 1]), its symbol behaviour holding the id, and the mark each id shows
        // (makeRillMarkEff).
        .Set<DFRillManager>(m =>
        {
            m.rillLines = FindNumbered<DFRillLine>("DFRillManager/rillObj/rill", 5, (r, i) => r.rillLineIndex = i);
            m.symbolPre = SymbolPrefabs<DFSymbol>(FPDefineSL73.SL73_MARK_IN_WHEEL, (s, i) => s.symbolId = i);
            m.symbolMarkPre = new Transform[FPDefineSL73.SL73_MARK_IN_WHEEL];
        })
        .Numbered<DFRillLine>("DFRillManager/rillObj/rill", 5);
}
