// EQ (game type 65): the scene "EQSlot", its manager and what its path finds.
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent EQSlot = new SceneContent("EQSlot")
        .PayTable<EQObjManager, EQPayTable>("EQManager", 5) // showPayTable: its pay table popup and pages (Slots.cs)
        .Add("EQManager", typeof(EQManager), typeof(EQObjManager))                  // Awake: GetComponent<EQObjManager>()
        .Inactive<EQManager>("doubleUpObj", "moneyWheel")                             // the double-up and money-wheel games, shown when won (onClickDoubleUp, moneyWheelShowInterval)
        .Set<EQObjManager>(o => o.autoSpinListItems = new Transform[4])            // its four auto-spin rows (setAutoSpinListLabel)
        .Set<EQObjManager>(o => (o.spinBts, o.autoSpinBts) = (new GameObject[5], new GameObject[2])) // the spin button's five states, auto-spin off and on (setSpinBt, setAutoSpin)
        .BetTabs<EQObjManager>("EQManager", 4, 3, (o, bets, types) => (o.betTabObjs, o.gameTypeTabObjs, types.sendMessageTarget) = (bets, types, o.gameObject), "gameTypeTabObjs") // its three game types stand for the line tab; a change is told to it (gameTypeChanged)
        .Add("userManager", typeof(EQUserManager), typeof(UserPicDownLoader))       // FindObjectOfType<EQUserManager>(); its GetComponent<UserPicDownLoader>()
        .Seats<EQSlotUserProfile>(i => "userManager/user" + i, "profile/pic", "profile/name", "profile/account", "profile/bg", "profile/myBg", "profile/rank")
        .Add("bgScaler", typeof(EQBGScaler))                                         // FindObjectOfType<EQBGScaler>()
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))                                 // Awake: FindObjectOfType<N_SoundPlayer>()
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[55])                  // the clips it plays by index, up to EQSEType.BONUS_RESULT (54)
        .Add("rillManager", typeof(EQRillManager))                                   // FindObjectOfType<EQRillManager>()
        .Set<EQRillManager>(m => m.symbolPre = SymbolPrefabs<EQSlotSymbol>(FPDefineSL65.SL65_MARK_IN_WHEEL, (s, i) => s.symbolId = i)) // its 14 symbols by id (initRillLine; a result's id less one)
        .Set<EQRillManager>(m => m.symbolMarkPre = new Transform[FPDefineSL65.SL65_MARK_IN_WHEEL])    // the mark each symbol shows, by id (makeRillMarkEff)
        .Set<EQRillManager>(m => m.rillLines = FindNumbered<SlotLineRoller>("rillManager/rills/rill", 5, (r, i) => r.rillLineIndex = i))
        .Numbered<SlotLineRoller>("rillManager/rills/rill", 5);                      // two below their manager (SlotLineRoller: parent.parent.SendMessage)
}
