// The slot machine Alice (game type 82): its scene as the code looks it up.
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent AliceSlot = new SceneContent("AliceSlot")
        .Add("AliceSlotManager", typeof(AliceSlotManager), typeof(AliceSlotObjManager)) // the root; Awake: GetComponent<AliceSlotObjManager>()
        .Inactive<AliceSlotManager>("bonusGame")                                        // the bonus game, shown when one is won (its OnEnable starts it)
        .Set<AliceSlotObjManager>(o => o.autoSpinListItems = new Transform[4])          // the four auto-spin choices (setAutoSpinListLabel)
        .Set<AliceSlotObjManager>(o => o.spinBts = new GameObject[7])                   // the spin button's states 0 to 6 (setSpinBt)
        .BetTab<AliceSlotObjManager>("AliceSlotManager", (o, bets) => o.betTabObjs = bets)
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))                                   // FindObjectOfType<N_SoundPlayer>()
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[24])                       // the machine's sounds, by the numbers it plays
        .HeldReels<AliceSlotRillmanager, AliceSlotRillLine>(6, (m, r) => m.rillLines = r);  // FindObjectOfType<AliceSlotRillmanager>(), its six reels
}
