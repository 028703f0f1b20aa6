// The start's scenes: the loading scene (Splash), the middle loading scene, the managers, the log-in and the lobby.
using System.Linq;
using UnityEngine;

public static partial class SceneMap
{
    // The first scene; the Player takes it as Splash.
    static readonly SceneContent LoadingScene = new SceneContent("LoadingScene", "Splash")
        .Add("Splash", typeof(Splash))
        .Add("BtnHelpDesk", typeof(HelpDesk))              // AndroidManager.Awake: GameObject.Find("BtnHelpDesk").GetComponent<HelpDesk>()
        .Add("LoadingBF", typeof(ButtonFunction))          // ClientInfo.preLogin, SceneManager: GameObject.Find("LoadingBF")
        .Set<ButtonFunction>(b => b.isLoadingSceneBF = true); // the loading scene's one: kept over the loads, pumps the packets (ButtonFunction.Awake, Update)

    // CAssetBundleManager.LoadLevelAddScene sets CMiddleSceneLoader.nextSceneName and loads it.
    static readonly SceneContent MiddleLoadingScene = new SceneContent("middleLoadingScene")
        .Add("middleLoadingScene", typeof(CMiddleSceneLoader));

    // The managers that live on over the loads (each found through its Instance).
    static readonly SceneContent ManagerScene = new SceneContent("ManagerScene")
        .Add("ManagerScene", typeof(GameManager), typeof(LobbyManager), typeof(AssignManager), typeof(PopupManager), typeof(CPopupManager),
            typeof(QuestManager), typeof(ButtonManager))     // found through their Instance in the lobby and the games
        .Set<AssignManager>(a => a.goPanelTopMenu = GameObject.Find("PanelTopUIMenu")) // the top menu that each scene takes in and SceneManager hands back to AssignManager
        .Set<AssignManager>(a => a.goEmoticon = new GameObject[16]) // the 16 emoticons' prefabs, by GameManager.GetEmoticonName's index (a seat's emoticon)
        .Set<LobbyManager>(l => l._listBCGiftPool = Enumerable.Range(0, 44).Select(i => GameObject.Find("ManagerScene/goObjectPool").transform.Find("gift" + i).gameObject).ToList()) // the pooled items of baccarat's gift popup (BCPopupGift.InitGift takes 0 to 43)
        .Set<PopupManager>(p => { p._goPopup = Resources.Load<GameObject>("Popup"); p.goHelpDesk = Resources.Load<GameObject>("PopupHelpDesk"); }) // the prefabs of its message box and help desk (below)
        .Add("ManagerScene/goObjectPool").Open()                    // LobbyManager's pool of items
        .Add("ManagerScene/Camera", typeof(Camera))                 // PopupManager: transform.FindChild("Camera"), its depth lowered behind a jackpot guide and back
        .Add("ManagerScene/PanelTopUIMenu", typeof(PanelTopUIMenu))  // PopupJackpotGuide: GameObject.Find("PanelTopUIMenu")
        .Set<PanelTopUIMenu>(p => p.vecTopSlidePos = new Vector3[2]) // its two slide positions (0 hidden, 1 shown), read by Init and the slides
        .Set<PanelTopUIMenu>(p => p.goChangeBtn = new GameObject[4]) // its four button sets, switched by ChangeButton (0 to 3)
        .Set<PanelTopUIMenu>(p => p.goNewImage = new GameObject[5]); // its buttons' five new-marks, shown and hidden by ShowNewImage/HideNewImage (0 to 4)

    // PopupManager's message box (CreatePopup_Ok and its siblings copy it, then send it SetPopup), its help desk
    // (ShowHelpDesk: the copy is named "HelpDesk", which the prefab's name must not be) and its toast
    // (showToastMsg: Resources.Load("Atlas/MessageBox/TostMsg"), whose text and sprite fade out by messages).
    static readonly SceneContent Popup = new SceneContent("Popup") { Prefab = true }
        .Add("Popup", typeof(SetPopUp));
    static readonly SceneContent PopupHelpDesk = new SceneContent("PopupHelpDesk") { Prefab = true }
        .Add("PopupHelpDesk", typeof(HelpDeskPop));
    static readonly SceneContent TostMsg = new SceneContent("TostMsg") { Prefab = true }
        .Add("TostMsg", typeof(N_ToastMsg))
        .Add("TostMsg/Text", typeof(N_SpriteFadeOut))
        .Add("TostMsg/Sprite", typeof(N_SpriteFadeOut));

    // CPopupManager's message box: ShowMessagePopOk takes it by CPopupBase, then by CPopMessage (the other message
    // helpers by CPopMessage alone), so the prefab holds its one popup behaviour.
    static readonly SceneContent Message = new SceneContent("Message") { Prefab = true }
        .Add("Message", typeof(CPopMessage));

    static readonly SceneContent LoginScene = new SceneContent("LoginScene")
        .Add("LoginScene", typeof(LoginScene))             // ButtonFunction.Awake: GameObject.Find("LoginScene")
        .Add("ButtonFunction", typeof(ButtonFunction));    // its buttons' target; CPopDeviceSwitchingInputCode: GameObject.Find("ButtonFunction")

    static readonly SceneContent LobbyScene = new SceneContent("LobbyScene")
        .Add("CasinoLobby", typeof(CasinoLobby))           // GameObject.Find("CasinoLobby"), FindObjectOfType<CasinoLobby>()
        .Set<CasinoLobby>(c => c.lobbyAnis = new Spine.Unity.SkeletonDataAsset[3]) // one lobby animation a season (0 to 2, as bgImgFileName), read by initSeasonLobby
        // its two channel lists (below), and the lobby manager, read as hold'em's and blackjack's lists open (the code sets it too, so no blank stands for it)
        .Set<CasinoLobby>(c => { c.nBlindList = ChannelList("nBlindList"); c.nBlindListHoldem = ChannelList("nBlindListHoldem"); c.nLobbyManager = GameObject.Find("tkLobbyManager").GetComponent<N_LobbyManager>(); })
        .Inactive<CasinoLobby>("nBlindList", "nBlindListHoldem", "panelDailyBonus") // the channel lists, shown when a game is picked (their OnEnable blocks the lobby), and the daily bonus
        .Add("CasinoLobby/panelDailyBonus", typeof(N_DailyBonus)).Open() // ShowDailyBonus, RewardDailyBonus: panelDailyBonus.SendMessage("SetDailyBonus"/"DailyBonusResultResPck", the packet)
        .Set<N_DailyBonus>(d => d.casinoLobbyObj = GameObject.Find("CasinoLobby")) // its collect hands on to the lobby's next popup
        .Add("CasinoLobby/panelTimeBonus", typeof(N_TimeBonusUI)).Open() // the lobby's time bonus: asks /TimeBonusInfo at Start, its button sends the message the answer set
        .Add("tkLobbyManager", typeof(N_LobbyManager)).Plain() // GameObject.Find("tkLobbyManager"); the top menu's balance skips while it holds a LuckyChipBoxSelection, which the scene doesn't put there
        .Set<N_LobbyManager>(l => l.listShadowTran = new Transform[2]) // the slot list's two shadows, placed by initGameBtPosScale (0 and 1)
        .Set<N_LobbyManager>(l => l.newIcons = new GameObject[2]) // its two new-marks, shown by showNewIcon (0 and 1; 2 returns before)
        .Add("N_SoundPlayer", typeof(N_SoundPlayer))       // CasinoLobby.Awake: FindObjectOfType<N_SoundPlayer>()
        .Set<N_SoundPlayer>(s => s.soundClips = new AudioClip[7]) // the lobby's sounds by index: its music 1 (playBGMFadeIn), the daily bonus and attendance up to 6
        .Add("TutorialManager", typeof(TutorialManager))   // CasinoLobby, N_LobbyManager, N_GameBlindList: FindObjectOfType<TutorialManager>()
        .Set<TutorialManager>(t => t.tutorialObjArr = new GameObject[3])     // one step a TutorialItem (0 to 2), shown by showTutorialItem
        .Set<TutorialManager>(t => t.tutorial3X4ObjArr = new GameObject[3])  // the same for 4:3 screens
        .Add("N_gameServerConnector", typeof(N_gameServerConnector)) // a channel's join: FindObjectOfType<N_gameServerConnector>().connectGame
        .Channels("nBlindList", 4).Channels("nBlindListHoldem", 6);

    static N_GameBlindList ChannelList(string name) => GameObject.Find("CasinoLobby/" + name).GetComponent<N_GameBlindList>();

    // A channel list (N_GameBlindList) under CasinoLobby: its rows (lCommonTable, a channel each by
    // its blind step: four, six in hold'em's), each an N_GameBlindItem with its "bg" and its join
    // button, named by the game class GoRoomIn reads from it (int.Parse); Start finds "PopupGameList/bg_black".
    static SceneContent Channels(this SceneContent scene, string name, int rows)
    {
        string list = "CasinoLobby/" + name;
        scene.Add(list, typeof(N_GameBlindList))
            .Set<N_GameBlindList>(l => l.lCommonTable = Enumerable.Range(0, rows).Select(i => GameObject.Find(list + "/row" + i)).ToList())
            .Add(list + "/PopupGameList/bg_black")
            .Add(list + "/PopupGameList/channelUI", typeof(N_ChannelList)) // hold'em's list snaps its "channelList/Content" and shows its five suited labels
            .Set<N_ChannelList>(c => c.suitedLabel = new GameObject[5])
            .Add(list + "/PopupGameList/channelUI/channelList/Content");
        for (int i = 0; i < rows; i++)
        {
            string row = list + "/row" + i, join = row + "/" + i;
            scene.Add(row, typeof(N_GameBlindItem)).Set<N_GameBlindItem>(b => b.joinBt = GameObject.Find(join).GetComponent<tk2dUIItem>())
                .Add(row + "/bg").Add(join);
        }
        return scene;
    }
}
