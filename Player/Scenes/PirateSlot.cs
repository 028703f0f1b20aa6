// Pirate (game type 66): the scene "PirateSlot", its manager and what its path finds.
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent PirateSlot = new SceneContent("PirateSlot")
        .PayTable<PirateObjManager, PiratePayTable>("PirateManager", 5, t => { for (int r = 0; r < 9; r++) Serialized(t, "bet" + r, new tk2dTextMesh[r < 5 ? 7 : 6]); }) // showPayTable: its pay table popup and pages (Slots.cs)
        .Add("PirateManager", typeof(PirateManager), typeof(PirateObjManager))       // Awake: GetComponent<PirateObjManager>()
        .Inactive<PirateManager>("doubleUpObj")                                       // the double-up game, shown when won (onClickDoubleUp)
        .Set<PirateObjManager>(o => o.autoSpinListItems = new Transform[4])         // its four auto-spin rows (setAutoSpinListLabel)
        .Set<PirateObjManager>(o => (o.spinBts, o.autoSpinBts) = (new GameObject[5], new GameObject[2])) // the spin button's states, auto-spin off and on (setSpinBt, setAutoSpin)
        .Set<PirateObjManager>(o => o.bossChar = new GameObject[4])                 // the four bosses by type (initCharObjPos, setBossChar)
        .BetTab<PirateObjManager>("PirateManager", (o, bets) => o.betTabObjs = bets)
        .Add("userManager", typeof(PirateUserManager), typeof(UserPicDownLoader))    // FindObjectOfType<PirateUserManager>(); its GetComponent<UserPicDownLoader>()
        .Seats<PirateUserProfile>(i => "userManager/user" + i, "profile/pic", "profile/name", "profile/account", "profile/bg/rankBg", "profile/myBg", "profile/rank")
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))                                  // Awake: FindObjectOfType<N_SoundPlayer>()
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[33])                   // the clips it plays by index (0 to 32)
        .Add("rillManager", typeof(PirateRillManager))                                // FindObjectOfType<PirateRillManager>()
        .Set<PirateRillManager>(m => m.symbolPre = SymbolPrefabs<PirateSymbol>(FPDefineSL66.SL66_MARK_IN_WHEEL, (s, i) => s.symbolId = i)) // its 13 symbols by id (initRillLine; a result's id less one)
        .Set<PirateRillManager>(m => m.symbolMarkPre = new Transform[FPDefineSL66.SL66_MARK_IN_WHEEL])    // the mark each symbol shows, by id (makeRillMarkEff)
        .Set<PirateRillManager>(m => m.rillLines = FindNumbered<PirateRillLine>("rillManager/rills/rill", 3, (r, i) => r.rillLineIndex = i))
        .Numbered<PirateRillLine>("rillManager/rills/rill", 3);                       // two below their manager (PirateSymbol: parent.parent.parent.SendMessage)
}
