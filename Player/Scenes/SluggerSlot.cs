// The slot machine SG (game type 77): its scene as the code looks it up.
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent SluggerSlot = new SceneContent("SluggerSlot")
        .Add("SGSlotManager", typeof(SGSlotManager), typeof(SGSlotObjManager))  // the root; Awake: GetComponent<SGSlotObjManager>()
        .Inactive<SGSlotManager>("bonusGame")                                   // the bonus game, shown when one is won (its OnEnable starts it)
        .Set<SGSlotObjManager>(o => o.autoSpinListItems = new Transform[4])     // the four auto-spin choices (setAutoSpinListLabel)
        .Set<SGSlotObjManager>(o => o.spinBts = new GameObject[7])              // the spin button's states 0 to 6 (setSpinBt)
        .BetTab<SGSlotObjManager>("SGSlotManager", (o, bets) => o.betTabObjs = bets)
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))                           // FindObjectOfType<N_SoundPlayer>()
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[26])               // the machine's sounds, by the numbers it plays
        .HeldReels<SGRillManager, SGRillLine>(5, (m, r) => m.rillLines = r)     // FindObjectOfType<SGRillManager>(), its five reels
        .Add("SGSlotUserManager", typeof(SGSlotUserManager));                  // FindObjectOfType<SGSlotUserManager>()
}
