// Blazing (game type 88): the machine's scene, as the code looks its objects up.
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent BlazingSlot = new SceneContent("BlazingSlot")
        .Add("BlazingSlotManager", typeof(BlazingSlotManager), typeof(BlazingSlotObjManager)) // the root; Awake: GetComponent<BlazingSlotObjManager>()
        .Set<BlazingSlotObjManager>(o =>                                                     // the inspector arrays its code indexes (sizes from those indexes)
        {
            o.spinBts = new GameObject[6];          // setSpinBt(0..5)
            o.autoSpinBts = new GameObject[2];      // setAutoSpin(0/1)
            o.autoSpinCnts = new int[4];            // setAutoSpinListLabel: one per auto-spin item
            o.autoSpinListItems = new Transform[4];
            o.arrGoPayTableBtn = new GameObject[3]; // the pay table button's states (0..2)
        })
        .BetTab<BlazingSlotObjManager>("BlazingSlotManager", (o, bets) => o.betTabObjs = bets)
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))                                         // FindObjectOfType<N_SoundPlayer>()
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[19])                           // its clips, played by index (up to 18; playBGM doesn't check the index)
        .Add("autospinOnBt")                                                                 // GameObject.Find("autospinOnBt").GetComponent<BoxCollider>()
        .Add("paytableBt")                                                                   // BlazingSlotObjManager.Awake: GameObject.Find("paytableBt").GetComponent<BoxCollider>()
        .Add("BlazingTopUI", typeof(BlazingTopUI))                                           // FindObjectOfType<BlazingTopUI>(): the bonus meter over the reels
        .Set<BlazingTopUI>(t =>
        {
            t.arrGoUi = new GameObject[7];          // one per UiArrIndex mode
            Serialized(t, "arrTmCongratulation", new tk2dTextMesh[2]);                  // the congratulation's title and money (Awake takes [1])
            Serialized(t, "arrTktNormalBlazingReserve", new N_UITKTextNumUpdater[5]);   // the five reserve labels
        })
        .Add("BlazingTopUI/bgFireNormal")                                                    // its Awake: transform.FindChild(...) of its four fires
        .Add("BlazingTopUI/DoorFire")
        .Add("BlazingTopUI/bgFireWinGame")
        .Add("BlazingTopUI/bgFirePayTable")
        .Add("BlazingRillManager", typeof(BlazingRillManager))                               // FindObjectOfType<BlazingRillManager>()
        .Set<BlazingRillManager>(m =>
        {
            m.rillLines = FindNumbered<BlazingRillLine>("BlazingRillManager/rillLine", 5); // its five reels (an inspector array the reels can't run without)
            m.symbolMarkPre = new Transform[12];                           // a mark effect per symbol id (getSymbolMark indexes it)
        })
        .Numbered<BlazingRillLine>("BlazingRillManager/rillLine", 5);
}
