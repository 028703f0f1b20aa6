// The slot machine SeaStory (game type 79): its scene as the code looks it up.
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent SeaStorySlot = new SceneContent("SeaStorySlot")
        .Add("SeaStoryManager", typeof(SeaStoryManager), typeof(SeaStoryObjManager)) // the root; Awake: GetComponent<SeaStoryObjManager>()
        .Set<SeaStoryManager>(m => m.bgAnis = new Spine.Unity.SkeletonAnimation[2])   // its two background animations (Awake)
        .Set<SeaStoryObjManager>(o => o.autoSpinListItems = new Transform[4])         // the four auto-spin choices (setAutoSpinListLabel)
        .Set<SeaStoryObjManager>(o => o.spinBts = new GameObject[7])                  // the spin button's states 0 to 6 (setSpinBt)
        .BetTab<SeaStoryObjManager>("SeaStoryManager", (o, bets) => o.betTabObjs = bets)
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))                                 // FindObjectOfType<N_SoundPlayer>()
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[35])                     // the machine's sounds, by the numbers it plays (eCommonSESound up to 34)
        .HeldReels<SeaStoryRillmanager, SeaStoryRillLine>(5, (m, r) => m.rillLines = r);  // FindObjectOfType<SeaStoryRillmanager>(), its five reels
}
