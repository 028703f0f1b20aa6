// Galaxy (game type 68): the scene "galaxySlot", its manager and what its path finds.
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent GalaxySlot = new SceneContent("galaxySlot")
        .PayTable<GalaxyObjManager, GalaxySlotPayTable>("GalaxySlotManager", 5) // showPayTable: its pay table popup and pages (Slots.cs)
        .Add("GalaxySlotManager", typeof(GalaxySlotManager), typeof(GalaxyObjManager)) // Awake: GetComponent<GalaxyObjManager>()
        .Inactive<GalaxySlotManager>("doubleUpObj")                                     // the double-up game, shown when won (onClickDoubleUp)
        .Set<GalaxyObjManager>(o => o.autoSpinListItems = new Transform[4])           // its four auto-spin rows (setAutoSpinListLabel)
        .Set<GalaxyObjManager>(o => (o.spinBts, o.autoSpinBts) = (new GameObject[6], new GameObject[2])) // the spin button's six states, auto-spin off and on (setSpinBt, setAutoSpin)
        .Set<GalaxyObjManager>(o => o.betBt = GameObject.Find("GalaxySlotManager/betBt").GetComponent<N_SpineButton>())
        .BetTab<GalaxyObjManager>("GalaxySlotManager", (o, bets) => o.betTabObjs = bets)
        .Add("GalaxySlotManager/betBt", typeof(N_SpineButton))                        // the bet and double-up buttons: each one's two states by index (setBtIndex 0 and 1),
        .Set<N_SpineButton>(b => b.btAniNames = new string[2])                         // no animation named for either in blank art
        .Add("GalaxySlotManager/doubleUpBt", typeof(N_SpineButton))                   // GalaxyObjManager.doubleUpBt: GetComponent<N_SpineButton>()
        .Set<N_SpineButton>(b => b.btAniNames = new string[2])
        .Add("userManager", typeof(GalaxyUserManager), typeof(UserPicDownLoader))      // FindObjectOfType<GalaxyUserManager>(); its GetComponent<UserPicDownLoader>(); its twelve rows come from a prefab
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))                                    // Awake: FindObjectOfType<N_SoundPlayer>()
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[21])                     // the clips it plays by index (0 to 20)
        .Add("rillManager", typeof(GalaxyRillManager))                                  // FindObjectOfType<GalaxyRillManager>()
        .Inactive<GalaxyRillManager>("spaceRill")                                       // the bonus game's reel, shown for a bonus (setBonusResultInterval)
        .Set<GalaxyRillManager>(m => m.charArr = new GameObject[2])                    // its two characters (showUp on a win)
        .Set<GalaxyRillManager>(m => m.symbolPre = SymbolPrefabs<GalaxySymbol>(FPDefineSL68.SL68_MARK_IN_WHEEL, (s, i) => s.symbolId = i)) // its 14 symbols by id (initRillLine; a result's id less one)
        .Set<GalaxyRillManager>(m => m.symbolMarkPre = new Transform[FPDefineSL68.SL68_MARK_IN_WHEEL])    // the mark each symbol shows, by id (makeRillMarkEff)
        .Set<GalaxyRillManager>(m => m.rillLines = FindNumbered<GalaxyRillLine>("rillManager/rills/rill", 5, (r, i) => r.rillLineIndex = i))
        .Numbered<GalaxyRillLine>("rillManager/rills/rill", 5);
}
