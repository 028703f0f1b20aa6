// The slot machine Panda (game type 81): its scene as the code looks it up.
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent PandaSlot = new SceneContent("PandaSlot")
        .Add("PandaSlotManager", typeof(PandaSlotManager), typeof(PandaSlotObjManager)) // the root; Awake: GetComponent<PandaSlotObjManager>()
        .Inactive<PandaSlotManager>("bonusGame")                                        // the bonus game, shown when one is won (its OnEnable starts it)
        .Set<PandaSlotObjManager>(o => o.autoSpinListItems = new Transform[4])          // the four auto-spin choices (setAutoSpinListLabel)
        .Set<PandaSlotObjManager>(o => o.spinBts = new GameObject[7])                   // the spin button's states 0 to 6 (setSpinBt)
        .BetTab<PandaSlotObjManager>("PandaSlotManager", (o, bets) => o.betTabObjs = bets)
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))                                   // FindObjectOfType<N_SoundPlayer>()
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[26])                       // the machine's sounds, by the numbers it plays (SND up to 25)
        .Add("PandaSlotRillManager/comboMaker", typeof(PandaComboMaker))               // PandaSlotRillManager.comboMaker, the grid the cascades play on
        .Set<PandaComboMaker>(c => c.symbolMarkPre = new Transform[4])                   // the four letter marks it loads (loadCommonSymbolMark)
        .Set<PandaComboMaker>(c => c.commonSymbolCollectionData = new tk2dSpriteCollectionData[2]) // its two symbol atlases (changeSpr; initRillLine loads the first)
        .HeldReels<PandaSlotRillManager, PandaSlotRillLine>(5, (m, r) => m.rillLines = r)    // FindObjectOfType<PandaSlotRillManager>(), its five reels
        .Add("PandaSlotUserManager", typeof(PandaSlotUserManager));                     // FindObjectOfType<PandaSlotUserManager>()
}
