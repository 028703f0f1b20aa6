// Pang (game type 64): the scene "PangSlot", its manager and what its path finds.
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent PangSlot = new SceneContent("PangSlot")
        .PayTable<PangSlotObjManager, N_Paytable>("PangSlotManager", 4) // showPayTable: its pay table popup and pages (Slots.cs)
        .Add("PangSlotManager", typeof(PangSlotManager), typeof(PangSlotObjManager))  // Awake: GetComponent<PangSlotObjManager>()
        .Set<PangSlotObjManager>(o => o.autoSpinListItems = new Transform[4])       // its four auto-spin rows (setAutoSpinListLabel)
        .Set<PangSlotObjManager>(o => (o.spinBts, o.autoSpinBts) = (new GameObject[5], new GameObject[3])) // the spin button's five states, the three auto-spin modes (setSpinBt, setAutoSpin)
        .BetTabs<PangSlotObjManager>("PangSlotManager", 4, 6, (o, bets, lines) => (o.betTabObjs, o.lineTabObjs) = (bets, lines), "lineTabObjs", "line") // its buttons named line0..
        .Add("userManager", typeof(PangSlotUserManager), typeof(UserPicDownLoader))  // FindObjectOfType<PangSlotUserManager>(); its GetComponent<UserPicDownLoader>()
        .Seats<PangSlotUserProfile>(i => "userManager/user" + i, "profile/pic", "profile/name", "profile/account", "profile/bg", "profile/myBg", "profile/rank")
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))                                  // Awake: FindObjectOfType<N_SoundPlayer>()
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[20])                   // the clips it plays by index (0 to 18)
        .Add("symbolControler", typeof(PangSymboGenerator))                           // PangSlotManager.symbolControler, the board its symbols fall on
        .Set<PangSymboGenerator>(g => g.Symbols = SymbolPrefabs<PangSymbolMover>(12, (s, i) => s.symbolIndex = i)); // its 12 symbols by index (makeFirstSymbols draws 0 to 11; a result's id less one)
}
