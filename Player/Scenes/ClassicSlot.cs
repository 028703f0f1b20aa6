// Classic (game type 62): the scene "ClassicSlot", its manager and what its path finds.
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent ClassicSlot = new SceneContent("ClassicSlot")
        .PayTable<ClassicObjManager, CSLPayTable>("ClassicSlotManager", 3) // showPayTable: its pay table popup and pages (Slots.cs)
        .Add("ClassicSlotManager", typeof(ClassicSlotManager), typeof(ClassicObjManager)) // Awake: GetComponent<ClassicObjManager>()
        .Set<ClassicObjManager>(o => o.autoSpinListItems = new Transform[4])         // its four auto-spin rows (setAutoSpinListLabel)
        .Set<ClassicObjManager>(o => (o.spinBts, o.autoSpinBts) = (new GameObject[5], new GameObject[2])) // the spin button's five states, auto-spin off and on (setSpinBt, setAutoSpin)
        .BetTabs<ClassicObjManager>("ClassicSlotManager", 4, 5, (o, bets, lines) => (o.betTabObjs, o.payLineTabObjs) = (bets, lines))
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))                                  // Awake: FindObjectOfType<N_SoundPlayer>()
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[7])                    // the clips it plays by index (0 to 6)
        .Add("rillManager", typeof(ClassicRillManager))                               // FindObjectOfType<ClassicRillManager>()
        .Set<ClassicRillManager>(m => m.symbolPre = SymbolPrefabs<ClassicSymbol>(FPDefineClassicSL.CS_MARK_IN_WHEEL, (s, i) => s.symbolId = i)) // its 11 symbols by id (initRillLine; a result's id less one)
        .Set<ClassicRillManager>(m => m.symbolMarkPre = new Transform[FPDefineClassicSL.CS_MARK_IN_WHEEL])    // the mark each symbol shows, by id (makeRillMarkEff)
        .Set<ClassicRillManager>(m => m.rillLines = FindNumbered<ClassicRillLine>("rillManager/rills/rill", 5, (r, i) => r.rillLineIndex = i))
        .Numbered<ClassicRillLine>("rillManager/rills/rill", 5);
}
