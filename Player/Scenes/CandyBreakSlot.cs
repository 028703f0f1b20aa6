// CandyBreak (game type 69): the scene "CandyBreakSlot", its manager and what its path finds.
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent CandyBreakSlot = new SceneContent("CandyBreakSlot")
        .PayTable<CandyBreakSlotObjManager, CandyBreakSlotPayTable>("CandyBreakSlotManager", 3, t => t.candyBreakSlotSysFonts = new SysFontText[StringPack.STRING_CANDYBREAKSLOT_PAYTABLE.Length]) // showPayTable: its pay table popup and pages (Slots.cs)
        .Add("CandyBreakSlotManager", typeof(CandyBreakSlotManager), typeof(CandyBreakSlotObjManager)) // Awake: GetComponent<CandyBreakSlotObjManager>(); CandyBreakSlotPayTable: GameObject.Find("CandyBreakSlotManager")
        .Set<CandyBreakSlotObjManager>(o => o.autoSpinListItems = new Transform[4])       // its four auto-spin rows (setAutoSpinListLabel)
        .Set<CandyBreakSlotObjManager>(o => o.specialSymbols = new Transform[FPDefineSL69.SL69_MAX_SPECIAL_COUNT]) // the seven special candies collected per bet (setCollectedSpecial)
        .BetTab<CandyBreakSlotObjManager>("CandyBreakSlotManager", (o, bets) => o.betTabObjs = bets)
        .Add("CandyBreakSlotManager/spinBt")                                                 // GameObject.Find("spinBt").GetComponent<BoxCollider>()
        .Add("userManager", typeof(CandyBreakSlotUserManager), typeof(UserPicDownLoader))   // FindObjectOfType<CandyBreakSlotUserManager>(); its GetComponent<UserPicDownLoader>(); its twelve rows come from a prefab
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))                                         // Awake: FindObjectOfType<N_SoundPlayer>()
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[34])                          // the clips it plays by index, up to SND_IDX.SL_BONUS_MATCH (33)
        .Add("symbolController", typeof(CandyBreakSymbolGenerator))                          // CandyBreakSlotManager.symbolController, the board its candies fall on
        .Set<CandyBreakSymbolGenerator>(g => g.Symbols = SymbolPrefabs<CandyBreakSymbolMover>(14, (s, i) => s.symbolIndex = i + 1)); // its 14 candies by id (1 to 14, insertSymbol; makeFirstSymbols draws the first half)
}
