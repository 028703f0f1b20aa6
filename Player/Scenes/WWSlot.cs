// WW, Wild Western (game type 67): the scene "WildWesternSlot", its manager and what its path finds.
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent WWSlot = new SceneContent("WildWesternSlot")
        .PayTable<WWObjManager, WWPayTable>("WWManager", 5) // showPayTable: its pay table popup and pages (Slots.cs)
        .Add("WWManager", typeof(WWManager), typeof(WWObjManager))                   // Awake: GetComponent<WWObjManager>()
        .Inactive<WWManager>("doubleUpObj", "bonusGameObj")                           // the double-up and bonus games, shown when won (onClickDoubleUp, bonusGameShowInterval)
        .Set<WWObjManager>(o => o.autoSpinListItems = new Transform[4])             // its four auto-spin rows (setAutoSpinListLabel)
        .BetTab<WWObjManager>("WWManager", (o, bets) => o.betTabObjs = bets)
        .Add("userManager", typeof(WWUserManager), typeof(UserPicDownLoader))        // FindObjectOfType<WWUserManager>(); its GetComponent<UserPicDownLoader>()
        .Seats<WWSlotUserProfile>(i => "userManager/user" + i, "profile/pic", "profile/name", "profile/account", "profile/rank")
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))                                  // Awake: FindObjectOfType<N_SoundPlayer>()
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[24])                   // the clips it plays by index (0 to 23)
        .Add("rillManager", typeof(WWRillManager))                                    // FindObjectOfType<WWRillManager>()
        .Set<WWRillManager>(m => m.symbolPre = SymbolPrefabs<WWSlotSymbol>(FPDefineSL67.SL67_MARK_IN_WHEEL, (s, i) => s.symbolId = i)) // its 14 symbols by id (initRillLine; a result's id less one)
        .Set<WWRillManager>(m => m.symbolMarkPre = new Transform[FPDefineSL67.SL67_MARK_IN_WHEEL])    // the mark each symbol shows, by id (makeRillMarkEff)
        .Set<WWRillManager>(m => m.rillLines = FindNumbered<WWRillLine>("rillManager/rills/rill", 5, (r, i) => r.rillLineIndex = i))
        .Numbered<WWRillLine>("rillManager/rills/rill", 5);                           // two below their manager (WWRillLine: parent.parent.SendMessage)
}
