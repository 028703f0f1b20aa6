// Hold'em's scene (game types 1 and 2, quick hold'em): its root behaviour and the objects its code finds by name or path.
using UnityEngine;

public static partial class SceneMap
{
    static readonly SceneContent Holdem = new SceneContent("Holdem")
        .Add("Holdem", typeof(QHGameScene))
        .Set<QHGameScene>(s => { s.backgrounds = new GameObject[2]; s.handRankBt = new GameObject[2]; }) // the two layouts' backgrounds and hand-ranking buttons (0 hold'em, 1 quick hold'em), shown by index
        .Set<QHGameScene>(s => { s.rebuyBt = GameObject.Find("Holdem/rebuyBt").GetComponent<tk2dUIToggleControl>(); s.rebuyDimObj = GameObject.Find("Holdem/rebuyDimObj"); }) // hold'em's rebuy toggle and its dim (quick hold'em's replace them in Awake)
        .Add("Holdem/rebuyBt").Add("Holdem/rebuyDimObj")
        .Add("Holdem/optionUI", typeof(QHOptionUI))            // the buy-in picker: its two arrows (left, right), shown by the steps
        .Set<QHOptionUI>(o => o.arwBts = new GameObject[2])
        .Add("Holdem/_goUserChip", typeof(QHUserChip))         // the chips: its three pots (main and two side pots), by pot index
        .Set<QHUserChip>(c => c._chipPots = new QHChip[3])
        .Add("Holdem/_goUserSlot", typeof(QHUserSlot))         // the seats: the deal's animation tells the scene (its _objGameScene) to take the next packet
        .Set<QHUserSlot>(u => u._objGameScene = GameObject.Find("Holdem"))
        .Add("Holdem/_goBetEventController", typeof(QHEventBetButtonController)) // the bet buttons (fold, check, call, raise...), the scene's buttons' target; its three bet and three pot shortcuts
        .Set<QHEventBetButtonController>(b => { b._qbtnBet = new QHUIQuickBetButton[3]; b._qbtnPot = new QHUIQuickBetButton[3]; })
        .Add("Holdem/_goTableCard", typeof(QHTableCard))       // the five board cards: the places they are dealt to (blank positions)
        .Set<QHTableCard>(t => t._posTargetList = new Vector3[5])
        .Add("Holdem/Anchor_TopLeft/ChannelInfo")              // Awake: transform.Find("Anchor_TopLeft/ChannelInfo"), the channel's badge
        .Add("Holdem/ChatLabel", typeof(ChatLabel));           // the table's chat input: its text field's submit sends OnSubmit (the seats show the relayed line, QHUserSlot.EvtUser_Chat)
}
