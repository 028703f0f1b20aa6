// Derby (game type 85): the machine's scene, as the code looks its objects up.
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent DerbySlot = new SceneContent("DerbySlot")
        .Add("DerbySlotManager", typeof(DerbySlotManager), typeof(DerbySlotObjManager)) // the root; Awake: GetComponent<DerbySlotObjManager>()
        .Set<DerbySlotObjManager>(o =>                                                 // the inspector arrays its code indexes (sizes from those indexes)
        {
            o.spinBts = new GameObject[7];          // setSpinBt(0..6)
            o.autoSpinBts = new GameObject[2];      // setAutoSpin(0/1)
            o.autoSpinCnts = new int[4];            // setAutoSpinListLabel: one per auto-spin item
            o.autoSpinListItems = new Transform[4];
            o.horseMover = new GameObject[3];       // the three horses
        })
        .BetTab<DerbySlotObjManager>("DerbySlotManager", (o, bets) => o.betTabObjs = bets)
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))                                   // FindObjectOfType<N_SoundPlayer>()
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[27])                     // its clips, played by index (up to 26; playBGM doesn't check the index)
        .Add("DerbyRillManager", typeof(DerbyRillManager))                             // FindObjectOfType<DerbyRillManager>()
        .Set<DerbyRillManager>(m =>
        {
            m.rillLines = FindNumbered<DerbyRillLine>("DerbyRillManager/rillLine", 5); // its five reels (an inspector array the reels can't run without)
            m.symbolMarkPre = new Transform[13];                       // a mark effect per symbol id (getSymbolMark indexes it)
        })
        .Numbered<DerbyRillLine>("DerbyRillManager/rillLine", 5);
}
