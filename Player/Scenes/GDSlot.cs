// The golden-dragon slot machine's scene (game type 74, GDSlotManager): what the manager and its parts find.
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent GoldenDragonSlot = new SceneContent("GoldenDragonSlot")
        .Add("GDSlotManager", typeof(GDSlotManager), typeof(GDSlotObjManager))    // the root; its ObjManager by GetComponent
        .Inactive<GDSlotManager>("bonusGame")            // the bonus game, shown when a bonus result comes (enabled, it starts its intro)
        // The spin button lights one of six states (setSpinBt 0..5), the auto-spin list has four counts.
        .Set<GDSlotObjManager>(o => { o.spinBts = new GameObject[6]; o.autoSpinBts = new GameObject[2]; o.autoSpinListItems = new Transform[4]; })
        .BetTab<GDSlotObjManager>("GDSlotManager", (o, bets) => o.betTabObjs = bets)
        .Add("GDSlotUserManager", typeof(GDSlotUserManager))                        // FindObjectOfType
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))                                // FindObjectOfType
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[27])                  // the machine's sounds, played by index (0..26)
        .Add("GDRillManager", typeof(GDRillManager))                                // FindObjectOfType
        // The five reels (a reel tells its manager, its parent's parent, of its marks); the manager
        // gives each its index. Each cell is the one symbol prefab with its picture set by id.
        .Set<GDRillManager>(m => m.rillLines = FindNumbered<GDRillLine>("GDRillManager/rillObj/rill", 5))
        .Set<GDRillManager>(m => m.symbolMarkPre = new Transform[FPDefineSL74.SL74_MARK_IN_WHEEL]) // the mark each symbol id shows (makeRillMarkEff)
        .Numbered<GDRillLine>("GDRillManager/rillObj/rill", 5);
}
