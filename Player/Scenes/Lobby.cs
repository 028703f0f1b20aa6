// The lobby's popups: the prefabs the lobby loads by name whose parts hold a behaviour that no line takes by type (a tab shown by SetActive, a row sent a message).
using System.Linq;
using Spine.Unity;
using UnityEngine;

public static partial class SceneMap
{
    // N_GameBlindList.SetCasinoPop: bundleManager.Load("lobby/blindListTitle"), its first child the game's title animation.
    static readonly SceneContent BlindListTitle = new SceneContent("blindListTitle") { Prefab = true }
        .Add("blindListTitle/title", typeof(SkeletonAnimation));

    // CPopupManager.ShowGiftBox: CreatePopup("lobby/Gift"); CPopGift shows its tabs (tapObjs) by SetActive.
    static readonly SceneContent Gift = new SceneContent("Gift") { Prefab = true }
        .Add("Gift", typeof(CPopGift))
        .Inactive<CPopGift>("tapObjs")                        // both tabs hidden: onShow shows the gift box's
        .Add("Gift/tapObjs0", typeof(CPopGift_GiftBox))       // the gift box tab: loads the gifts OnEnable
        .Set<CPopGift_GiftBox>(g => g.contentObj = g.transform.Find("scrollArea/contentObj"))
        .Add("Gift/tapObjs0/scrollArea/contentObj")           // its rows' parent: a row's ReceiveGift finds the box three parents up
        .Add("Gift/tapObjs1", typeof(CPopGift_SendGift));     // the send-gift tab: the Facebook friends

    // CPopupManager.showAccount: CreatePopup("manager/PopupMyAccount"); its tabs (accountObjs) are shown by SetActive.
    static readonly SceneContent PopupMyAccount = new SceneContent("PopupMyAccount") { Prefab = true }
        .Add("PopupMyAccount", typeof(N_MyAccountPop))
        .Set<N_MyAccountPop>(p => p.accountObjs = new[] { p.transform.Find("window/accountObjs0").gameObject, null, p.transform.Find("window/accountObjs2").gameObject })
        .Add("PopupMyAccount/window/accountObjs0", typeof(N_AccountProfile)) // the profile tab: asks /ProfileInfo OnEnable, finds the popup two parents up
        .Add("PopupMyAccount/window/accountObjs2", typeof(N_AccountVip))     // the VIP tab (showVip): the daily chips and points of the VIP level
        .Add("PopupMyAccount/window/accountObjs2/vipAllTitle", typeof(N_ObjChanger)) // its all-tiers title and rows (listVipAllItem) switch
        .Set<N_ObjChanger>(o => o.objs = new GameObject[2])                          // between two pages (setObj 0 and 1)
        .Add("PopupMyAccount/window/accountObjs2/listVipAllItem", typeof(N_ObjChanger))
        .Set<N_ObjChanger>(o => o.objs = new GameObject[2]);

    // CasinoLobby's beginner attendance event: ShowPopUp("lobby/PanelBeginnerAttendance"); its seven days
    // (items), each named for its place, which OnClickItem parses back.
    static readonly SceneContent PanelBeginnerAttendance = Days(new SceneContent("PanelBeginnerAttendance") { Prefab = true }
        .Add("PanelBeginnerAttendance", typeof(CPopUpAttendance))
        .Set<CPopUpAttendance>(p => p.items = Enumerable.Range(0, 7).Select(i => p.transform.Find("days/" + i).gameObject).ToArray()));

    static SceneContent Days(SceneContent popup)
    {
        for (int i = 0; i < 7; i++) popup.Add("PanelBeginnerAttendance/days/" + i);
        return popup;
    }

    // PopupManager.ShowQuest: CreatePopup("manager/PopupQuest"): the daily tab's countdown, three labels in
    // a row that the popup shows and hides by the first label's parent.
    static readonly SceneContent PopupQuest = new SceneContent("PopupQuest") { Prefab = true }
        .Add("PopupQuest", typeof(N_QuestPopup))
        .Set<N_QuestPopup>(p => p.lbl_Endsin = new[] { p.transform.Find("endsIn/lbl_Endsin0").GetComponent<tk2dTextMesh>() })
        .Add("PopupQuest/endsIn/lbl_Endsin0", typeof(tk2dTextMesh));

    // N_LobbyManager.showRanking: CPopupManager.ShowChallangePop, CreatePopup("lobby/ChallangePop"): the weekly
    // rankings, four lists (rankType 0 to 3) whose parts its code takes by that index.
    static readonly SceneContent ChallangePop = new SceneContent("ChallangePop") { Prefab = true }
        .Add("ChallangePop", typeof(N_ChallangePop))
        .Set<N_ChallangePop>(p => { p.rankObjs = new GameObject[4]; p.contents = new Transform[4]; p.topMasks = new Transform[4]; })
        .Set<N_ChallangePop>(p => { p.rankScrollAreas = new tk2dUIScrollableArea[4]; p.myRanks = new N_ChallangeListItem[4]; });

    // N_LobbyManager.onClickTournament: CreatePopup("lobby/TournamentListPop"); a row (tournaListItemPre) has a
    // button for each of the tournament's five games (bGSNo), gameBt0 to gameBt4, which initGameBts names and fills;
    // each button's level lock (levelLimit) starts hidden: checkUserLvLimit shows it when the user's level is too low.
    static readonly SceneContent TournamentListPop = new SceneContent("TournamentListPop") { Prefab = true }
        .Add("TournamentListPop", typeof(N_TournamentListPop))
        .Add("TournamentListPop/tournaListItemPre", typeof(N_TournamentListItem))
        .Set<N_TournamentListItem>(i => i.gameBts = Enumerable.Range(0, 5).Select(n => i.transform.Find("gameBt" + n)).ToArray())
        .Set<N_TournamentListItem>(i => { foreach (Transform b in i.gameBts) b.Find("levelLimit").gameObject.SetActive(false); });

    // CPopupManager.showDailyBigWheel: CreatePopup("lobby/DailyBigWheel"); its two looks (typeObjs by showType:
    // 0 the wheel on sale, 1 the bought wheel's spin).
    static readonly SceneContent DailyBigWheel = new SceneContent("DailyBigWheel") { Prefab = true }
        .Add("DailyBigWheel", typeof(N_Lobby_BigWheel))
        .Set<N_Lobby_BigWheel>(w => w.typeObjs = new GameObject[2]);

    // CPopGift_GiftBox.InitPanel: bundleManager.Load("lobby/GiftBoxItem"), then SendMessage("Set", gift).
    static readonly SceneContent GiftBoxItem = new SceneContent("GiftBoxItem") { Prefab = true }
        .Add("GiftBoxItem", typeof(CPopGift_GiftBox_Item));

    // Popups that CPopupManager.ShowPopUp (or CreatePopup) opens and their opener then takes by their own class
    // (N_TimeBonusUI.OnCollect, PopupManager.ShowLimmitedOffer, CasinoLobby's special day boxes): each holds it.
    static readonly SceneContent TimeBonus = new SceneContent("TimeBonus") { Prefab = true }.Add("TimeBonus", typeof(CPopUpTimeBonus));
    static readonly SceneContent LimitedTimeOffer = new SceneContent("LimitedTimeOffer") { Prefab = true }.Add("LimitedTimeOffer", typeof(LimmitedOfferPop));
    static readonly SceneContent SpecialDayEvent_Free = new SceneContent("SpecialDayEvent_Free") { Prefab = true }.Add("SpecialDayEvent_Free", typeof(SpecialDayFree));
    static readonly SceneContent SpecialDayEvent_Cash = new SceneContent("SpecialDayEvent_Cash") { Prefab = true }.Add("SpecialDayEvent_Cash", typeof(SpecialDayCash));
}
