// Hero (game type 52): the scene "Slot", its manager and what its path finds.
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent HeroSlot = new SceneContent("Slot")
        .PayTable<HeroObjManager, SLPopupPayTable>("HeroSlotManager", 4) // showPayTable: its pay table popup and pages (Slots.cs)
        .Add("HeroSlotManager", typeof(HeroSlotManager), typeof(HeroObjManager))   // Awake: GetComponent<HeroObjManager>()
        .Set<HeroObjManager>(o => o.autoSpinListItems = new Transform[4])         // its four auto-spin rows (setAutoSpinListLabel)
        .Set<HeroObjManager>(o => (o.spinBts, o.autoSpinBts) = (new GameObject[5], new GameObject[2])) // the spin button's five states, auto-spin off and on (setSpinBt, setAutoSpin)
        .BetTabs<HeroObjManager>("HeroSlotManager", 4, 5, (o, bets, lines) => (o.betTabObjs, o.payLineTabObjs) = (bets, lines))
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))                               // Awake: FindObjectOfType<N_SoundPlayer>()
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[32])                // the clips it plays by index, up to sound_list.HERO_FRIENDS2 (31)
        .Add("rillManager", typeof(HeroRillManager))                               // FindObjectOfType<HeroRillManager>()
        .Set<HeroRillManager>(m => m.symbolPre = SymbolPrefabs<HeroSymbol>(15, (s, i) => s.symbolId = i)) // its 15 symbols by id (initRillLine; a result's id less one)
        .Set<HeroRillManager>(m => m.symbolMarkPre = new Transform[15])    // the mark each symbol shows, by id (makeRillMarkEff)
        .Set<HeroRillManager>(m => m.rillLines = FindNumbered<HeroRillLine>("rillManager/rills/rill", 5, (r, i) => r.rillLineIndex = i))
        .Numbered<HeroRillLine>("rillManager/rills/rill", 5);                         // two below their manager (HeroRillLine: parent.parent.SendMessage)
}
