// The slot machine JB (game type 78): its scene as the code looks it up.
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent JackAndBeanstalkSlot = new SceneContent("JackAndBeanstalkSlot")
        .Add("JBSlotManager", typeof(JBSlotManager), typeof(JBSlotObjManager))  // the root; Awake: GetComponent<JBSlotObjManager>()
        .Inactive<JBSlotManager>("bonusGame")                                   // the bonus game, shown when one is won (its OnEnable starts it)
        .Set<JBSlotObjManager>(o => o.autoSpinListItems = new Transform[4])     // the four auto-spin choices (setAutoSpinListLabel)
        .Set<JBSlotObjManager>(o => o.spinBts = new GameObject[6])              // the spin button's states 0 to 5 (setSpinBt)
        .BetTab<JBSlotObjManager>("JBSlotManager", (o, bets) => o.betTabObjs = bets)
        .Add("JBSlotManager/jack", typeof(JBSlotJackMover))                    // JBSlotObjManager.jack, the bonus gauge's runner
        .Set<JBSlotJackMover>(j => j.jackPosPoint = new Transform[6])            // its six points (setFirstPos)
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))                           // FindObjectOfType<N_SoundPlayer>()
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[24])               // the machine's sounds, by the numbers it plays
        .HeldReels<JBRillManager, JBRillLine>(5, (m, r) => m.rillLines = r);    // FindObjectOfType<JBRillManager>(), its five reels
}
