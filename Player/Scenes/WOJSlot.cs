// The wheel-of-jackpot slot machine's scene (game type 75, WOJManager): what the manager and its parts find.
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent WheelOfJackpotSlot = new SceneContent("WheelOfJackpotSlot")
        .Add("WOJManager", typeof(WOJManager), typeof(WOJObjManager))              // the root; its ObjManager by GetComponent
        .Set<WOJObjManager>(o => o.autoSpinListItems = new Transform[4])            // the auto-spin list's four counts
        .BetTab<WOJObjManager>("WOJManager", (o, bets) => o.betTabObjs = bets)
        .Add("WOJManager/wojTopDisplayObj", typeof(WOJTopDisplay))                  // the top display (the manager's wojTopDisplayObj)
        .Set<WOJTopDisplay>(d => d.displayObj = new GameObject[9])                  // its nine screens (StartDisplay 0..8)
        .Add("WOJManager/wojElectronic", typeof(WOJElectronic))                     // the jackpot board (the manager's wojElectronic)
        .Set<WOJElectronic>(e => { e.betInfo = new GameObject[9]; e.betInfoBack = new GameObject[4]; }) // its nine bet labels and four backs
        .Add("WOJManager/wojElectronic/9")                                          // beside the backs: the mark a jackpot shows (FindChild("9"))
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))                                // FindObjectOfType
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[22])                  // the machine's sounds, played by index (0..21)
        .Add("WOJRillManager", typeof(WOJRillManager))                              // FindObjectOfType
        // The three reels (a reel tells its manager, its parent's parent, of its marks), each
        // knowing its index, and one symbol prefab per symbol id (a result's id n lands as symbolPre[n - 1]),
        // its symbol behaviour holding the id, and the mark each id shows (makeRillMarkEff).
        .Set<WOJRillManager>(m =>
        {
            m.rillLines = FindNumbered<WOJRillLine>("WOJRillManager/rillObj/rill", 3, (r, i) => r.rillLineIndex = i);
            m.symbolPre = SymbolPrefabs<WOJSlotSymbol>(FPDefineSL75.SL75_MARK_IN_WHEEL, (s, i) => s.symbolId = i);
            m.symbolMarkPre = new Transform[FPDefineSL75.SL75_MARK_IN_WHEEL];
        })
        .Numbered<WOJRillLine>("WOJRillManager/rillObj/rill", 3)
        .Add("WWUserManager", typeof(WWUserManager))                                // FindObjectOfType: the user list it shares with WW
        .Seats<WWSlotUserProfile>(i => "WWUserManager/user" + i, "profile/pic", "profile/name", "profile/account", "profile/rank"); // Find("user" + i)
}
