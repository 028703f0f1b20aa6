// The slot machine WA (game type 80): its scene as the code looks it up.
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent WildAfricaSlot = new SceneContent("WildAfricaSlot")
        .Add("WASlotManager", typeof(WASlotManager), typeof(WASlotObjManager))  // the root; Awake: GetComponent<WASlotObjManager>()
        .Set<WASlotObjManager>(o => o.autoSpinListItems = new Transform[4])     // the four auto-spin choices (setAutoSpinListLabel)
        .Set<WASlotObjManager>(o => o.spinBts = new GameObject[6])              // the spin button's states 0 to 5 (setSpinBt)
        .BetTab<WASlotObjManager>("WASlotManager", (o, bets) => o.betTabObjs = bets)
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))                           // FindObjectOfType<N_SoundPlayer>()
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[26])               // the machine's sounds, by the numbers it plays (SND up to 25)
        .HeldReels<WASlotRillManager, WASlotRillLine>(5, (m, r) => m.rillLines = r); // FindObjectOfType<WASlotRillManager>(), its five reels
}
