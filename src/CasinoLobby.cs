using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using SimpleJSON;

using static MGASClient;

using Spine.Unity;

using DEF = GameDef;
using DEFCS = DefineCS;

public class CasinoLobby : MonoBehaviour
{
    /// <summary>
    /// Event codes, not a dense range: the values jump, and HeroSlot is 100 while
    /// DreamingFreezySlot is 25. A member's integer value is used as an index into
    /// N_LobbyManager.lobbyEventCalled and as the event_seq sent to the event APIs, so GodOfFortune
    /// gives both index and event number 49.
    /// </summary>
    public enum LobbyEventType
    {
        EQSlot                          = 8,
        BlackJack                       = 9,
        WildWest                        = 10,
        GalaxySlot                      = 11,
        CandyBreak                      = 12,
        TrickOrTreat                    = 13,
        BeautyAndBeastSlot              = 19,
        TreasureOfMaya                  = 20,
        Bingo                           = 24,

        VIP_TOT                         = 101,
        VIP_WW                          = 102,

        HeroSlot                        = 100,
        DreamingFreezySlot              = 25,
        GoldenDragonSlot                = 26,
        WheelOfJackpotSlot                = 27,
        JourneyToTheWestSlot                = 28,
        SluggerSlot                       = 29,
        JackAndBeanstalkSlot            = 30,
        Roulette                      = 31,
        SeaStorySlot                    = 32,
        WildAfricaSlot                  = 34,
        PandaSlot                       = 35,
        AliceSlot                       = 36,
        FengShenBangSlot                = 37,
        CosmicSlot                     = 38,
        DerbySlot                      = 39,
        ZeusSlot                       = 41,
        KittiesSlot                    = 42,
        BlazingSlot                    = 44,
        VideoPoker                     = 45,
        MadnessOfSollevia                  = 47,
        GodOfFortune                    = 49
    }

    /// <summary>
    /// Starts false and is set by the LMSC_M_USERACCOUNT_INFO_RES handler. loginPopCheckInterval
    /// polls it every frame, and nothing in this class clears it again.
    /// </summary>
    private bool isUserMoneyInfoRecieved;

    public List<GameObject> lBuddy = new List<GameObject>();

    /// <summary>
    /// Stopped as soon as LMSC_M_TABLELIST_RES arrives.
    /// </summary>
    public N_TimeChecker timeChecker;
    /// <summary>
    /// May be null. Both coupon handlers check it before use, and a successful result while it is
    /// null is not applied to any UI.
    /// </summary>
    public N_CouponPop couponUI;

    /// <summary>
    /// Latest attendance info packet, kept after the handler runs.
    /// </summary>
    public LMSC_ATTENDANCE_INFO_RES dailyInfoPck;
    /// <summary>
    /// Latest attendance reward packet, handed on to the daily bonus panel.
    /// </summary>
    public LMSC_ATTENDANCE_REWARD_RES dailyRewardPck;

    /// <summary>
    /// Login pop-up check reply, kept for the whole login sequence. checkNextPopup and the two
    /// callDailyOrPopCheck methods test it for null, but showNextOrderPop, callDaily,
    /// checkLimmitedOffer, DailyCheckCallback and the attendance and share checks read its fields
    /// with no null check, so it must have arrived before any of them runs.
    /// </summary>
    public LMSC_LOGIN_POPUP_CHK_RES popupChkPck;

    /// <summary>
    /// Current turn of the ordered sequence. loginPopCheckPro sets it to 0 and showNextOrderPop
    /// adds one before each checkNextPopup call, so the first turn looked up is 1.
    /// </summary>
    public int nowPopIndex;

    public GameObject goBuddyPanel;
    public UISprite spriteBuddyBG;

    public GameObject goAnchorTop;
    public GameObject goAnchorPopup;

    /// <summary>
    /// Cached in Awake. It registers this object with SceneManager and is the target handed to the
    /// quest manager.
    /// </summary>
    protected Transform myTrans;

    /// <summary>
    /// Assigned in Start from the shared top menu. The account info, profile and new-image code
    /// paths all use it, so they rely on Start having run.
    /// </summary>
    private PanelTopUIMenu scrTopMenu;

    public GameObject goBonusButton;
    public GameObject goLimmitedButton;
    public GameObject goStaterOfferButton;

    public GameObject panelGameList;
    public GameObject panelDailyBonus;

    public GameObject popupTutorial;
    public UIScrollView slotListPannel;

    public GameObject panelTimeBonus;
    public GameObject[] goButtonPos;

    public GameObject goBaccaratButton;
    public GameObject goHoldemButton;
    public GameObject goSlotButton;
    public GameObject goClassicSlotButton;
    public GameObject goSocialSlotButton;
    public GameObject goSicboButton;
    public GameObject goPangSlotButton;

    private int iBuddyCount = 0;

    public GameObject goPopupCallenge;
    public GameObject goPopupReview;

    public N_SoundPlayer sndPlayer;

    public SysFontText[] timeBonusText;
    public tk2dTextMesh timerText;

    /// <summary>
    /// One flag per preload step. setApiLoaded sets the flags and checkAPIPreLoad polls them, and
    /// the length of 10 fixes the valid indices at 0 to 9.
    /// </summary>
    private bool[] isPreLoadApis = new bool[10];

    public GameObject lobbyAniObj;
    public SkeletonDataAsset[] lobbyAnis;

    public GameObject lobbyBGObj;
    /// <summary>
    /// Background file names indexed by the season number ClientInfo.Instance._nSeasonsLobbyNum.
    /// initSeasonLobby reads an entry only for a non-zero season.
    /// </summary>
    private string[] bgImgFileName = new string[] {
        string.Empty,
        "xmas_bg.jpg",
        string.Empty
    };

    /// <summary>
    /// Event code for the launch event. It is read in popType 5, checkEventGame and clickEvent1,
    /// and clickEvent1's callback pairs it with game type 90.
    /// </summary>
    private LobbyEventType launchGameEvtId = LobbyEventType.GodOfFortune;

    /// <summary>
    /// Event code for the level event. The applicant callback pairs it with game type 65 in
    /// setAttGameEventCode and then opens lvEventGameId.
    /// </summary>
    private LobbyEventType lvEventGameEvtId = LobbyEventType.EQSlot;

    /// <summary>
    /// Game id passed to downLoadOrSetGame when the level event is joined.
    /// </summary>
    private int lvEventGameId = 65;

    /// <summary>
    /// Event code for the second event game. clickEvent1's callback pairs it with game type 70.
    /// </summary>
    private LobbyEventType eventGameEvtId = LobbyEventType.TrickOrTreat;

    /// <summary>
    /// Static, so it outlives this lobby instance. popTypes 4, 7 and 11 set it when they show a
    /// store or offer, and from then on popTypes 4, 7, 9 and 11 advance straight away.
    /// </summary>
    public static bool isShopShowed = false;

    /// <summary>
    /// Static flag that is set when PanelGameEvent2 is shown.
    /// </summary>
    public static bool isTEventShowed;

    /// <summary>
    /// Lobby manager used by most steps. Some branches refresh it with FindObjectOfType before use.
    /// </summary>
    public N_LobbyManager nLobbyManager;

    public GameObject eventGamePop;
    public GameObject[] eventPops;
    public GameObject[] webPlayerEventPops;

    /// <summary>
    /// Toast shown while waiting to join an invited game. OnDestroy removes it if it is still
    /// there.
    /// </summary>
    private GameObject blockedToast;

    public N_ToastMsg toastMsg;

    public N_GameBlindList nBlindList;
    public N_GameBlindList nBlindListHoldem;

    /// <summary>
    /// True only when DailyCheckCallback actually opened the daily bonus panel. While it is true,
    /// the PanelReview, top-up and lucky chip pop-ups are held back, so they do not stack on the
    /// panel.
    /// </summary>
    private bool isDailyActive;
    /// <summary>
    /// Attendance packet last passed to either daily callback.
    /// </summary>
    private LMSC_ATTENDANCE_INFO_RES Infopacket;
    /// <summary>
    /// Beginner attendance event sequence. A value above 0 means the event applies, and it is kept
    /// for OnClickBeginnerAttendanceEvent.
    /// </summary>
    private int attendanceEventSeq;
    /// <summary>
    /// Set when the Facebook share pop-up opens. It blocks the first lucky chip roll in popType 7
    /// and in checkLimmitedOffer.
    /// </summary>
    private bool isShareEventOpened;
    /// <summary>
    /// One-shot flag saved by checkFacebookShareEvent. ApiFacebookShareCheck clears it after it
    /// shows the guest prompt once.
    /// </summary>
    private bool isAttActiveFBGuestPeristalsis;

    public GameObject premiumMemberShipEventObj;
    public N_lobbyBuddyList buddyList;

    /// <summary>
    /// Static route for the next blind list reply: 1 goes to the tournament pop-up, 2 to the quest
    /// window, 3 to the new-slot pop-up, and any other value to the lobby's own handling.
    /// </summary>
    public static int isForBlindType;

    void OnResponse( LMSC_BUDDYRANKING_RES packet )
    {

        Debug.Log("Robin Buddy Ranking Res Test Buddy Count : " + packet.bBuddyCnt);

        // With no buddies, the panel is left as it was.
        if (0 < packet.bBuddyCnt)
        {
            // The item count comes from LobbyManager's ranking list while the items come from the
            // packet, so both must hold the same number of entries.
            goBuddyPanel.GetComponent<UIDraggablePanel2>().Init(LobbyManager.Instance.listBuddyRanking.Count,
                delegate (UIListItem item, int index)
                {
                    item.Target.SendMessage("SetBuddy", packet.rBuddyInfos[index]);
                });

            // Under 10 entries the panel does not scroll.
            if (LobbyManager.Instance.listBuddyRanking.Count < 10)
            {
                goBuddyPanel.GetComponent<UIDraggablePanel2>().disableDragIfFits = true;
            }
        }
    }

    void OnResponse( LMSC_TABLEOPTION_LIST packet )
    {
    }

    void OnResponse( LMSC_TABLEOPTION_ADD packet )
    {
    }

    void OnResponse( LMSC_TABLEOPTION_CHANGE packet )
    {
    }

    void OnResponse( LMSC_GSLIST packet )
    {
        GameServerList gsList = DataHelper.Instance().Find<GameServerList>();
        if( gsList == null )
        {
            // Stored only the first time. Later lists are ignored, and the add and delete packets
            // keep it current.
            DataHelper.Instance().Overwrite<GameServerList>( new GameServerList( packet.gslist ) );
            // The loop logs bGSCount entries, so gslist must hold at least that many.
            for (int i = 0; i < packet.bGSCount; i++)
            {
                Debug.Log("LMSC_GSList bGSNo:" + packet.gslist[i].bGSNo + " bSINo:" + packet.gslist[i].bSINo);
            }
        }
    }

    void OnResponse( LMSC_ADD_GS packet )
    {
        // Needs the list from LMSC_GSLIST to be stored first, since Find returns it without
        // creating one.
        DataHelper.Instance().Find<GameServerList>().Add( packet.gs_info );
    }

    void OnResponse( LMSC_DEL_GS packet )
    {
        // Removes a server by its number. Like the add handler, it needs the stored list.
        DataHelper.Instance().Find<GameServerList>().Remove( packet.bGSNo );
    }

    void OnResponse( LMSC_ACCOUNT_INFO packet )
    {
        StopCoroutine("userAccountInfoInterval");
        StartCoroutine("userAccountInfoInterval", packet);
    }
    
    /// <summary>
    /// Debounce: each LMSC_ACCOUNT_INFO stops the pending run and restarts a one-second wait, so a
    /// burst of packets produces one update holding the last packet's values. The coroutine is
    /// started by name because StopCoroutine(string) only stops coroutines started with a string.
    /// </summary>
    private IEnumerator userAccountInfoInterval(LMSC_ACCOUNT_INFO packet)
    {
        yield return new WaitForSeconds(1.0f);


        // Only these three values come from the packet. The money passed to UpdateMoney is
        // GlobalData.g_lTotAccount, which this coroutine does not change.
        GlobalData.g_lRakeBack = packet.account_info.n64RakeBack;
        GlobalData.g_usTicketCount = packet.account_info.wTicketCount;
        GlobalData.g_lFPPoint = packet.account_info.n64FP;

        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoney( GlobalData.g_lTotAccount );
    }

    void OnResponse( LMSC_USER_PROFILE_RES packet )
    {
        Debug.Log("Robin LMSC_USER_PROFILE_RES Test : Level : " + packet.user_profile.bUserLevel + ", Name : " + packet.user_profile.osNickName);
        // The profile requested in Start arrives here and fills the top menu's profile.
        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().SetUserProfile( packet.user_profile );
    }

    void OnResponse( LMSC_NOTICE_SLIPPAPER packet )
    {
        // The note packet is only logged.
        Debug.Log( "LMSC_NoticeSlippaper:" + packet.nFromUserNo );
    }

    void OnResponse( LMBT_NOTICE_NEWTHING packet )
    {
        Debug.Log( "LMBT_NOTICE_NEWTHING NoticeCode:" + packet.bNoticeCode + " UserNo:" + packet.nUserNo );

        PanelTopUIMenu ptm = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();

        // Notice code 0 lights new-image 1; any other code lights image 0, unless
        // CheckAllTutorialQuest returns true.
        int iCase = packet.bNoticeCode == 0 ? 1 : 0;

        if (iCase == 0)
        {
            if (QuestManager.Instance.CheckAllTutorialQuest())
            {
                return;
            }
        }

        ptm.ShowNewImage(iCase);
    }

    void OnResponse( LMSC_SYS_ERROR packet )
    {
        Debug.Log("CasinoNetHandler::OnResponse(LMSC_SYS_ERROR) Code :" + packet.dwCode + " Type:" + packet.bType + " (H:" + packet.HWord + " L:" + packet.LWord + ")");

        OnCBEvent okEvent = null;

        // An ERROR_RETURN error drops the connection and clears the session data, and OK leads to
        // the login page. For other error types okEvent stays null, so OK only closes the message.
        if( packet.bType == (int)GameDef.EM_TYPE_ERROR.ERROR_RETURN )
        {
            NetworkManager.instance.ChangeNetworkState( (int)DEF.EM_RECV_PACKET.RECV_DISCONNECT, syviTia.EM_NETWORK.RECV_DISCONNECT );
                PopupManager.Instance.ClearLoading();
                GlobalData.InitData();
                okEvent = NetworkManager.instance.OnGotoLoginPage;
        }

        // Each listed code shows its own message, and okEvent, which is either null or the login
        // redirect, becomes the OK action.
        switch( packet.dwCode )
        {
            case (int)GameDef.EM_SYS_ERROR.ERROR_SERVER_ROOM_MAX_USER:                      // 해당 방 설정인원 초과
                PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_SYS_MAX_USER_ERROR, okEvent );
                break;
            case (int)GameDef.EM_SYS_ERROR.ERROR_SERVER_ROOM_FIXED_SEAT:                   // 해당 방 자리 고정 사용중
                PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_SYS_FIX_SEAT_ERROR, okEvent );
                break;
            case (int)GameDef.EM_SYS_ERROR.ERROR_SERVER_ROOM_PERMISSION:                   // 해당 방 입장 권한 없음
                PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_SYS_TABLE_ENTER_ERROR, okEvent );
                break;
            case (int)GameDef.EM_SYS_ERROR.ERROR_SERVER_ROOM_PASSWORD:                     // 해당 방 비밀번호 미일치
                PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_SYS_TABLE_ENTER_PW_ERROR, okEvent );
                break;
            case (int)GameDef.EM_SYS_ERROR.ERROR_SERVER_ROOM_GRADE:                        // 해당 방 계급 낮음
                PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_SYS_TABLE_LEVEL_ERROR, okEvent );
                break;
            case (int)GameDef.EM_SYS_ERROR.ERROR_SERVER_ACCEPT_FULL:                       // 서버 로그인 허락 마켓 초과
                PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_SYS_ACCEPT_FULL, okEvent );
                break;
            case (int)GameDef.EM_SYS_ERROR.ERROR_SERVER_VERSION:                           // 글로벌 서버 버전과 접속요청 서버버전 미일치
                PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_SYS_VERSION_ERROR, okEvent );
                break;
            case (int)GameDef.EM_SYS_ERROR.ERROR_SERVER_ENOUGH_MONEY_FULL:                 // 최대 허용 금액 초과 (127ea까지만 됨)
            {
                // The store type is reset to None before the store can be opened from this
                // message.
                GameManager.Instance._eStoreType = eStoreType.None; 
                // Without the ERROR_RETURN redirect, OK on the money-limit message opens the
                // store.
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_ENOUGH_MONEY, okEvent == null ? PopupManager.Instance.ShowStore : okEvent);
                break;
            }
            case (int)GameDef.EM_SYS_ERROR.ERROR_SERVER_MULTI_PROCESS:                     // 다중 로그인 발생
                PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_SYS_MULTI_LOGIN_ERROR_LOBBY, okEvent );
                break;
            case (int)GameDef.EM_SYS_ERROR.ERROR_SERVER_GAME_END:                          // 게임종료 에러(확인버튼사용)
                // Errors that show no message still run the login redirect when one was set.
                if( null != okEvent ) { okEvent(); }
                break;
            case (int)GameDef.EM_SYS_ERROR.ERROR_SERVER_REV_DESTROY:                       // 해당 방 서버 예약 파괴됨
                PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_SYS_SERVER_REV_DESTROY, okEvent );
                break;
            case (int)GameDef.EM_SYS_ERROR.ERROR_SERVER_TABLE_REV_DESTROY:                 // 해당 방 테이블 예약 파괴됨
                PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_SYS_TABLE_REV_DESTROY, okEvent );
                break;
            case (int)GameDef.EM_SYS_ERROR.ERROR_SERVER_HAND_MONEY_FULL:                   // 핸드당 최대 보유 금액 초과
                PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_SYS_MONEY_FOR_HAND, okEvent );
                break;
            case (int)GameDef.EM_SYS_ERROR.ERROR_SERVER_PLAYER_INFO_ERROR:                 // 공개 필드와 개인정보 정보 상반
                // Shows no message, like the game-end case.
                if( null != okEvent ) { okEvent(); }
                break;
            case (int)GameDef.EM_SYS_ERROR.ERROR_SERVER_RESERVED_SEAT:                     // 해당 좌석이 예약 상태
                PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_SYS_RESERVEED_SEAT, okEvent );
                break;
            case (int)GameDef.EM_SYS_ERROR.ERROR_SERVER_AUTOREBUY_OPTION_ERROR:            // 자동소진 옵션이 0
                PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_SYS_AUTOREBUY_OPTION, okEvent );
                break;
            case (int)GameDef.EM_SYS_ERROR.ERROR_SERVER_SITDOWN_BUYIN_FAILED:              // 자리에 앉기 최소 금액 미달 (선주문자라면 > 명령 실행 에러)
                PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_SYS_ENOUGH_MONEY_FOR_SITDOWN, okEvent );
                break;
            case (int)GameDef.EM_SYS_ERROR.ERROR_SERVER_HEADSUP_SITDOWN_FAILED:            // 헤드업 상태에서 SITOUT STATE가 좌석에 하나라도 있음
                PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_SYS_HEADUP_SITOUT_USERCLOSE, okEvent );
                break;
            case (int)GameDef.EM_SYS_ERROR.ERROR_SERVER_DB_SET_ACCOUNT_ERROR:              // DB의 sp_set_account동작중 에러
                PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_SYS_DB_SET_ACCOUNT_ERROR, okEvent );
                break;
            case (int)GameDef.EM_SYS_ERROR.ERROR_SERVER_CT_NOT_EMPTY_SEAT_STATE:           // 해당 액션이 비어있지 않는 좌석에서 적용됨
                PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_SYS_NOT_EMPTY_SEAT, okEvent );
                break;
            case (int)GameDef.EM_SYS_ERROR.ERROR_SERVER_CT_FULL_SEATED:                    // 해당 좌석이 이미 다른유저가 존재 하는 경우
                PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_SYS_FULL_SEATED, okEvent );
                break;
            case (int)GameDef.EM_SYS_ERROR.ERROR_SERVER_CT_SAME_IP_EXISTENCE:              // 동일 IP접속자 발견
                PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_SYS_SAME_IP_EXISTENCE, okEvent );
                break;
            case (int)GameDef.EM_SYS_ERROR.ERROR_SERVER_CT_DB_FUNCTION_ERROR:              // DB함수 처리중 에러 발생
                PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_SYS_DB_ERROR, okEvent );
                break;
            case (int)GameDef.EM_SYS_ERROR.ERROR_JOIN_SERVER_ALREADY_BESENT_OFF:           // 운영자에 의해 접속 불가 상태(접속시)
                PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_SYS_BE_SENT_OFF, okEvent );
                break;
            case (int)GameDef.EM_SYS_ERROR.ERROR_SEATED_SERVER_ALREADY_BESENT_OFF:         // 운영자에 의해 접속 불가 상태(입장시)
                PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_SYS_CANT_JOIN_BY_BE_SENT_OFF, okEvent );
                break;
            case (int)GameDef.EM_SYS_ERROR.ERROR_SERVER_BLOCKED_USER:                       // 블록된 유저가 해당 테이블 입장함
                PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_SYS_BLOCKED_USER, okEvent );
                break;
            default:
                // Unlisted codes are only logged and then treated like the silent cases.
                Debug.Log("LMSC_SysError Code:" + packet.dwCode);
                if( null != okEvent ) { okEvent(); }
                break;
        }
    }

    void OnResponse( LMSC_ENTRANCE_NOTICE packet )
    {
        Debug.Log("LMSC_EntranceNotice ");

        // The server's table entrance notice is followed only right after login. At any other time
        // it is ignored.
        if( SceneManager.Instance._eSceneStatePrev != SceneManager.eScene.Login )
        {
            return;
        }

        // bConnectType 3 marks a join from this notice. InviteJoinGameRoom uses 2, and the
        // table-list shortcut leaves the value unchanged.
        LobbyManager.Instance.bGameType = packet.bSINo;
        LobbyManager.Instance.bConnectType = 3;
        // The target table and then the server address are stored in DataHelper before
        // ConnectToGame is called.
        DataHelper.Instance().Overwrite<TargetGameTable>( new TargetGameTable( packet.wTableNo, 0, TargetGameTable.eJoinType.ROOM_CONNECT_JOIN, 0 ) );
        // The server IPv4 address comes as four octets and is joined in dotted form, for example
        // 10.0.0.5.
        string ip = string.Format( "{0}.{1}.{2}.{3}", packet.dwServerip[0], packet.dwServerip[1], packet.dwServerip[2], packet.dwServerip[3] );
        DataHelper.Instance().Overwrite<GSInfo>( new GSInfo( ip, packet.wPort ) );
        NetworkManager.ConnectToGame( ip, packet.wPort );
    }

    void OnResponse( LMSC_EnabelTicketRes packet )
    {
        // The ticket count is stored before the UI is updated.
        LobbyManager.Instance.iTicketCnt = packet.nTicketCnt;

        // Needs an active object named Registration with a SetTicketText receiver, because
        // GameObject.Find returns only active objects.
        GameObject go = GameObject.Find("Registration");
        go.SendMessage("SetTicketText", packet.nTicketCnt);
    }

    void OnResponse( LMSC_M_TABLELIST_RES packet )
    {
        // The list has arrived, so the time checker is stopped before anything else runs.
        timeChecker.stop();

        Debug.Log("Robin Packet Test LMSC_MTableListRes Hword : " + packet.HWord + ", Lword : " + packet.LWord);
        Debug.Log("Robin Table List Test : " + packet.bChannelCnt);

        // Event games and games with an attendance event skip the table list. The first channel's
        // table option is joined straight away, so the packet must hold at least one channel.
        if (LobbyManager.Instance.bGameType == 65 && N_GData.instance.isEventGamePop ||
            (LobbyManager.Instance.bGameType == 69 && N_GData.instance.isEventGamePop) ||
            N_GData.instance.getAttGameEventCode(LobbyManager.Instance.bGameType) > 0)
        {
            // The first channel's jackpot refreshes the top menu before the join request goes out.
            AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().OnJackpotRenew(packet.bChnnelInfo[0].n64JackpotMoney);

            LMCS_MTableInfoReq reqPck = new LMCS_MTableInfoReq();

            // The room number is recorded before the table info request is sent.
            LobbyManager.Instance.iEnterRoomNo = packet.bChnnelInfo[0].wTableOptionNo;

            reqPck.bSINo = LobbyManager.Instance.bGameType;
            reqPck.wTalbeOptionNo = packet.bChnnelInfo[0].wTableOptionNo;
            reqPck.isBotPlayer = 0;

            // The reply goes to the LMSC_M_TABLEINFO_RES handler, which connects only when a port
            // is given.
            NetworkManager.SendPacketToLobby(reqPck);
        }
        else
        {
            // In every other case the list panel opens and receives the whole packet by
            // SendMessage.
            panelGameList.SetActive(true);
            panelGameList.SendMessage("SetCasinoPop", packet);
        }

        if (popupTutorial.activeSelf)
        {
            // An open tutorial is told that the list arrived.
            popupTutorial.SendMessage("OnTableListRes");
        }
    }

    void OnResponse(LMSC_M_TABLEINFO_RES packet)
    {
        Debug.Log("Robin Packet Test LMSC_MTableInfoRes" + packet.wPort);
        // Port 0 means no game server was given, and nothing happens.
        if (0 != packet.wPort)
        {
            // Same order as the entrance notice: the table is stored, then the address, and then
            // the connection starts.
            DataHelper.Instance().Overwrite<TargetGameTable>(new TargetGameTable(packet.wTableNo, 0, TargetGameTable.eJoinType.ROOM_CONNECT_JOIN, 0));
            string ip = string.Format("{0}.{1}.{2}.{3}", packet.dwServerip[0], packet.dwServerip[1], packet.dwServerip[2], packet.dwServerip[3]);
            DataHelper.Instance().Overwrite<GSInfo>(new GSInfo(ip, packet.wPort));
            NetworkManager.ConnectToGame(ip, packet.wPort);
        }
    }

    void OnResponse( LMSC_M_QUEST_COMPLETE packet )
    {
        Debug.Log("Robin Quest Success Number : " + packet.wQuestInx );

        // The quest is registered before CheckShowCompleteQuest looks for quests to show.
        QuestManager.Instance.RegisterCompleteQuest( packet.wQuestInx );

        QuestManager.Instance.CheckShowCompleteQuest();
    }

    void OnResponse(LMBT_NOTICE_MONEYCHANGE packet)
    {
        // Same debounce as for account info: a burst of money-change notices triggers a single
        // money request one second after the last notice.
        StopCoroutine("getUserMoneyInfoInterval");
        StartCoroutine("getUserMoneyInfoInterval");
    }

    void OnResponse(LMSC_NOTICE_JACKPOT packet)
    {
        // Jackpot notices are queued in the notice manager that Start sets up.
        CPopupManager.Instance.jackPotNoticeManager.InsertJackPot(packet);
    }
    void OnResponse(LMSC_COUPONE_CHECK_RES packet)
    {
        Debug.Log("pck.nResult " + packet.nResult);

        // The loading cover is cleared and the coupon UI leaves its sending state before the
        // result is read, so no outcome leaves the UI waiting.
        PopupManager.Instance.ClearLoading();
        if (couponUI != null) couponUI.setSendingState(false);

        // Success is compared through the enum's GetHashCode, which for an int-based enum is its
        // numeric value. bSerialCheck 0 applies the coupon, 1 asks for a second check, and any
        // other value does nothing. Failures map 1 to FAIL1, 2 and -1 to FAIL3, and anything else
        // to FAILE, and a success while couponUI is null also reaches these checks.
        if (packet.nResult == LMSC_COUPONE_CHECK_RES.ResultCode.eR_SUCCESS.GetHashCode() && couponUI != null)
        {
            if (packet.bSerialCheck == 0)
            {
                couponUI.useCoupon();
            }
            else if (packet.bSerialCheck == 1)
            {
                couponUI.showSecondAuth();
            }
        }
        else if (packet.nResult == 1)
        {
            CPopupManager.Instance.ShowMessagePopOk(StringPack.STRING_COUPON_FAIL1);
        }
        else if (packet.nResult == 2)
        {
            CPopupManager.Instance.ShowMessagePopOk(StringPack.STRING_COUPON_FAIL3);
        }
        else if (packet.nResult == -1)
        {
            CPopupManager.Instance.ShowMessagePopOk(StringPack.STRING_COUPON_FAIL3);
        }
        else
        {
            CPopupManager.Instance.ShowMessagePopOk(StringPack.STRING_COUPON_FAILE);
        }
    }


    void OnResponse(LMSC_COUPONE_USE_RES packet)
    {

        Debug.Log("pck.nResult " + packet.nResult);

        PopupManager.Instance.ClearLoading();
        if (couponUI != null) couponUI.setSendingState(false);

        // Result map: success applies the chips, 42 gives FAIL1, 26 and 27 give FAIL2, the limit
        // codes 23, 24, 25 and 28 give FAIL4, and every other code, listed or not, gives FAIL3.
        if (packet.nResult == LMSC_COUPONE_USE_RES.ResultCode.eR_SUCCESS.GetHashCode() && couponUI != null)
        {
            couponUI.coupon777UseDone(packet.n64Chips);
        }
        else if (packet.nResult == 42)
        {
            CPopupManager.Instance.ShowMessagePopOk(StringPack.STRING_COUPON_FAIL1);
        }
        else if (packet.nResult == 26 || packet.nResult == 27)
        {
            //이미 유저가 등록한 플렛폼의 쿠폰, 이미 유저가 등록한 캠페인 쿠폰
            CPopupManager.Instance.ShowMessagePopOk(StringPack.STRING_COUPON_FAIL2);
        }
        else if (packet.nResult == 21 || packet.nResult == 22 || packet.nResult == 41 || packet.nResult == 43 || packet.nResult == 44 || packet.nResult == 99)
        {
            //기간만료, 쿠폰 정보 없음, 사용불가,  fail , , 기존 쿠폰 12자리 , 유저 시리얼 정보 DB에 없음
            CPopupManager.Instance.ShowMessagePopOk(StringPack.STRING_COUPON_FAIL3);
        }
        else if (packet.nResult == 23 || packet.nResult == 24 || packet.nResult == 25 || packet.nResult == 28)
        {
            //발급한도 초과,  일 발급한도 초과, 주 발급한도 초과 , 월 발급한도 초과
            CPopupManager.Instance.ShowMessagePopOk(StringPack.STRING_COUPON_FAIL4);
        }
        else
        {
            CPopupManager.Instance.ShowMessagePopOk(StringPack.STRING_COUPON_FAIL3);
        }
    }

    void OnResponse(LMSC_ADEVENT_CHECK_RES packet)
    {
        // Looked up on every call rather than taken from nLobbyManager.
        N_LobbyManager nLobby = FindObjectOfType<N_LobbyManager>();

        Debug.Log("ppppppppppp pck.nResult " + packet.nResult);

        PopupManager.Instance.ClearLoading();
        // All three branches pass the same result and sequence to ActiveTopupFreeButton, and only
        // the log text differs, so the button decides from those values.
        if (packet.nResult == -1)
        {
            Debug.LogWarning("이벤트 중이 아님....." + packet.nEventSeq + " / " + packet.nResult);
            nLobby.ActiveTopupFreeButton(packet.nResult, packet.nEventSeq);
        }
        else if (packet.nResult == 0)
        {
            Debug.LogWarning("이벤트 중....." + packet.nEventSeq + " / " + packet.nResult);
            nLobby.ActiveTopupFreeButton(packet.nResult, packet.nEventSeq);
        }
        else
        {
            Debug.LogWarning("잘못된 결과 호출...  이벤트 중도 아니고...  성공도 아님.");
            nLobby.ActiveTopupFreeButton(packet.nResult, packet.nEventSeq);
        }
    }

    void OnResponse(LMSC_ADEVENT_GET_RES packet)
    {
        N_LobbyManager nLobby = FindObjectOfType<N_LobbyManager>();

        LMSC_ADEVENT_GET_RES result = packet;                                                                    //L8

        Debug.Log("LMSC_ADEVENT_GET_RES pck.nResult " + result.nResult);

        // The top-up button is re-enabled and set back to opaque white before the result is read,
        // so it can be used again after either outcome.
        nLobby.topupFreeButton.GetComponent<BoxCollider>().enabled = true;
        nLobby.topupFreeButton.FindChild("ButtonGraphic").transform.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
        if (result.nResult == 0)
        {
            Debug.LogWarning("LMSC_ADEVENT_GET_RES    packet complete~~~~~~ : " + result.nResult);

            // The ad event limits come from the server and are all stored before the top-up pop-up
            // opens.
            N_GData.instance.nEventStart = result.nEventStart;										//L8
            N_GData.instance.nEventEnd = result.nEventEnd;											//L8
            N_GData.instance.nRadomCheck = result.nRadomCheck;										//L8
            N_GData.instance.nRandomCount = result.nRandomCount;									//L8
            N_GData.instance.nCareCheck = result.nCareCheck;										//L8
            N_GData.instance.nCareCount = result.nCareCount;										//L8
            N_GData.instance.nLimitSecond = result.nLimitSecond;									//L8
            N_GData.instance.nEvent1MaxCount = result.n1stEventCnt;
            N_GData.instance.nEvent1FromChip = result.n1stFromChip;
            N_GData.instance.nEvent1UpChip = result.n1stToChip;
            N_GData.instance.nEvent2MaxCount = result.n2stEventCnt;
            N_GData.instance.nEvent2Chip = result.n2stChip;

            AndroidManager.Instance.NSLog(
                "LMSC_ADEVENT_GET_RES    packet complete value : " +
                result.nEventStart + " / " +
                result.nEventEnd + " / " +
                result.nRadomCheck + " / " +
                result.nRandomCount + " / " +
                result.nCareCheck + " / " +
                result.nCareCount + " / " +
                result.nLimitSecond + " / " +
                result.n1stEventCnt + " / " +
                result.n1stFromChip + " / " +
                result.n1stToChip + " / " +
                result.n2stEventCnt + " / " +
                result.n2stChip);

            // With the limits stored, the free top-up pop-up opens.
            nLobby.onShowTopUpFree();
        }
        else
        {
            Debug.LogWarning("LMSC_ADEVENT_GET_RES    packet Fail~~~~~~~ : " + result.nResult);
            // A failed reply marks the event as used up and shows the run-out message.
            nLobby.TopupFreeEventRunOut();
            PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_ADMOB_EVENT_RUNOUT); 
        }
    }

    void OnResponse(LMSC_ADEVENT_SET_RES packet)
    {
        Debug.Log("LMSC_ADEVENT_GET_RES pck.nResult " + packet.nResult);

        PopupManager.Instance.ClearLoading();
        // Result map: 0 is success, 1 and 2 are the two watched-all messages, 3 shows only the
        // code, 4 and 5 show a message plus the code, -1 is run out, and 99 or any other value
        // shows the generic error with the code. For example, 4 shows REWARD_ERROR1 followed by "
        // -4".
        switch(packet.nResult)
        {
            case 0:
                Debug.LogWarning("Success");
                CPopupManager.Instance.ShowMessagePopOk(StringPack.STRING_ADMOB_REWARD_SUCCESS);                                           //L8    
      
                break;
            case 1:
                Debug.LogWarning("이벤트가 진행 중이나 이미 무료랜덤 보상을 다 받은경우");
                CPopupManager.Instance.ShowMessagePopOk(StringPack.STRING_ADMOB_EVENT1_WATCHEDALL);                                        //L8
                break;
            case 2:
                Debug.LogWarning("이벤트가 진행 중이나 이미 오링 보상을 다 받은경우");
                CPopupManager.Instance.ShowMessagePopOk(StringPack.STRING_ADMOB_EVENT2_WATCHEDALL);                                        //L8
                break;
            case 3:
                Debug.LogWarning("이벤트가 진행중이나 보유 칩이 충분할 경우");
                // Code 3, when the user already holds enough chips, shows only the code, "-3".
                CPopupManager.Instance.ShowMessagePopOk("-" + packet.nResult);
                break;
            case 4:
                Debug.LogWarning("칩 지급 과정에서 오류");
                CPopupManager.Instance.ShowMessagePopOk(StringPack.STRING_ADMOB_REWARD_ERROR1 + " -" + packet.nResult);
                break;
            case 5:
                Debug.LogWarning("체크하지 못한 케이스 발생, INPUT 체크");
                CPopupManager.Instance.ShowMessagePopOk(StringPack.STRING_ADMOB_EXCEPTION_ERROR + " -" + packet.nResult);
                break;
            case -1:
                Debug.LogWarning("이벤트 중이 아님");
                CPopupManager.Instance.ShowMessagePopOk(StringPack.STRING_ADMOB_EVENT_RUNOUT);                                             //L8
                break;
            case 99:
            default:
                Debug.LogWarning("실행 오류");
                CPopupManager.Instance.ShowMessagePopOk(StringPack.STRING_ADMOB_REWARD_ERROR2 + " -" + packet.nResult);
                break;
        }
    }

    void OnResponse(LMSC_ATTENDANCE_INFO_RES packet)
    {
        dailyInfoPck = packet;
        Debug.LogWarning("LMSC_ATTENDANCE_INFO_RES [ "
                   + "bResult : " + dailyInfoPck.bResult + "//" + "nAttCount : "
                   + dailyInfoPck.nAttCount + "//" + "nFriend : " + dailyInfoPck.nFriend
                   + "//" + "n64Reward : " + dailyInfoPck.n64Reward + "//" + "n64FriendReward : "
                   + dailyInfoPck.n64FriendReward + "//" + "n64TotalReward : " + dailyInfoPck.n64TotalReward);


        // dailyBonusPck tells the two callers apart. callDaily sets it to 1, which means the login
        // flow with review and offer logic. OnClickDailyBonus sets it to 2, which only continues
        // the ordered sequence. The value must be set before the response arrives.
        if (N_GData.instance.dailyBonusPck.Equals(1))
        {
            DailyCheckCallback(dailyInfoPck);
            return;
        }
        else
        {
            DailyCheckCallback2(dailyInfoPck);
            return;
        }
    }

    void OnResponse(LMSC_ATTENDANCE_REWARD_RES packet)
    {
        dailyRewardPck = packet;

        Debug.LogWarning("LMSC_ATTENDANCE_REWARD_RES [ "
               + "bResult : " + dailyRewardPck.bResult + "//" + "nAccSeqNo : "
               + dailyRewardPck.nAccSeqNo + "//" + "n64AccReal : " + dailyRewardPck.n64AccReal
               + "//" + "nAttCount : " + dailyRewardPck.nAttCount + "//" + "nFriend : " + dailyRewardPck.nFriend
               + "//" + "bWheelSpin : " + dailyRewardPck.bWheelSpin + "//" + "nReward : " + dailyRewardPck.nReward);


        // The reward result goes to the daily bonus panel.
        RewardDailyBonus(dailyRewardPck);
    }

    void OnResponse(LMSC_LOGIN_POPUP_CHK_RES packet)
    {
        // Kept for the whole login sequence, which reads it step by step.
        popupChkPck = packet;

        // The starter-pack order count goes into N_GData as soon as the packet arrives.
        N_GData.instance.starterPackOrderCnt = popupChkPck.nOrderCnt;

        // Starts the login chain with the share reward step.
        checkFacebookShareRewardKeyAndCallDaily();
    }

    public void loginPopCheck()
    {
        // The wait for the money packet happens inside the coroutine, so this returns at once.
        StartCoroutine(loginPopCheckInterval());
    }

    /// <summary>
    /// Order of checks: the first-tutorial gate comes first, then the non-zero bResult path (the
    /// lucky chip box, with no ordered sequence), and only then the server order table. Each early
    /// return leaves nowPopIndex untouched.
    /// </summary>
    private void loginPopCheckPro()
    {
        // A user with no FP points who has not yet seen the lobby tutorial gets the tutorial and
        // nothing else.
        if (GlobalData.g_lFPPoint.Equals(0) && !TutorialManager.lobbyTutorialActived)
        {
            FindObjectOfType<TutorialManager>().showFirstTutorialUI();
            return;
        }

        if (!popupChkPck.bResult.Equals(0))
        {
            // A non-zero bResult means there is no order table. The lucky chip box selection is
            // shown, and the ordered chain does not start.
            nLobbyManager.ShowLuckyChipBoxSelection();
            return;
        }

        // The pre-order key and sequence are handed to AndroidManager, and the order count is
        // saved in PlayerPrefs under isOrderBefore.
        AndroidManager.Instance._pre_order_key = popupChkPck.szPreOrderKey;                      //L8
        AndroidManager.Instance._pre_order_seq = popupChkPck.n64OrderSeq.ToString();             //L8
        PlayerPrefs.SetInt("isOrderBefore", popupChkPck.nOrderCnt);

        Debug.Log("popupChkPck.szPreOrderKey " + popupChkPck.szPreOrderKey
            + " popupChkPck.n64OrderSeq " + popupChkPck.n64OrderSeq + " popupChkPck.nOrderCnt " + popupChkPck.nOrderCnt);

        nLobbyManager.checkShopNewIcon();

        // bPayCnt 0 forces the lucky chip box condition on. Any other value leaves the flag as it
        // was before initVisibleLuckyChipBoxConditional runs.
        if (popupChkPck.bPayCnt == 0)
        {
            nLobbyManager.isVisibleLuckyChipBoxConditional = true;
        }

        nLobbyManager.initVisibleLuckyChipBoxConditional();

        // Resets the turn counter before any pop-up can call showNextOrderPop, so the ordered
        // sequence starts from turn 0.
        nowPopIndex = 0;
        // A pending chip order, payment order or daily wheel is shown ahead of the ordered
        // sequence. When the pop-up helper returns null, the sequence continues at once.
        if (popupChkPck.bChipOderStatus == 0)
        {
            // The three chip amounts go into one array for the selection pop-up.
            long[] chipArray = new long[3];
            chipArray[0] = popupChkPck.n64Chip1;
            chipArray[1] = popupChkPck.n64Chip2;
            chipArray[2] = popupChkPck.n64Chip3;

            // This branch shows the chip selection and does not call showNextOrderPop itself.
            nLobbyManager.showLuckyChipSelectByPck(chipArray, popupChkPck.szChipOderId);
        }
        else if (popupChkPck.bPaymentOrderState == 0)
        {
            // A returned pop-up takes over from the sequence. null means nothing was shown, so the
            // sequence continues.
            if (null == CPopupManager.Instance.ShowSpecialDayCash(popupChkPck.szPaymentOrderId, popupChkPck.n64PaymentBoxChip1, popupChkPck.n64PaymentBoxChip2, popupChkPck.n64PaymentBoxChip3))
            {
                showNextOrderPop();
            }

            return;
        }
        else if (popupChkPck.bDailyOderStatus == 0)
        {
            if( null == CPopupManager.Instance.showDailyBigWheel( 1, popupChkPck ) )
            {
                showNextOrderPop();
            }
        }
        else
        {
            // Nothing is pending, so the ordered sequence starts at turn 1.
            showNextOrderPop();
        }
    }

    /// <summary>
    /// The sequence checks chip totals, so it waits until LMSC_M_USERACCOUNT_INFO_RES has set the
    /// flag. The flag is never reset here, so later calls run at once.
    /// </summary>
    private IEnumerator loginPopCheckInterval()
    {
        while (!isUserMoneyInfoRecieved)
        {
            // yield return 0 waits one frame between checks.
            yield return 0;
        }

        loginPopCheckPro();
    }

    private void checkShowReviewPop()
    {
        // Review rule: the user is level 2 or above, was not shown the daily bonus, has not had
        // the review pop-up yet, came from neither login nor the lobby, holds over 30,000 chips,
        // and total minus purchases and bonuses minus the first amount is at least the first
        // amount. For example, 100,000 - (20,000 + 10,000) - 30,000 = 40,000 >= 30,000, so the
        // pop-up shows.
        if (GlobalData.g_bLevel >= 2 && !isDailyActive && !N_GData.instance.isReviewPopped && SceneManager.Instance._eSceneStatePrev != SceneManager.eScene.Login
            && SceneManager.Instance._eSceneStatePrev != SceneManager.eScene.CasinoLobby && GlobalData.g_lTotAccount > 30000L
            && GlobalData.g_lTotAccount - (N_GData.instance.reviewConditionBoughtMoney + N_GData.instance.reviewConditionBonusMoney) - N_GData.instance.reviewConditionFirstMoney >= N_GData.instance.reviewConditionFirstMoney)
        {
            N_GData.instance.isReviewPopped = true;
            CPopupManager.Instance.ShowPopUp("lobby/PanelReview");
        }
    }

    public void checkNextPopup()
    {
        // Without a login pop-up packet there is no sequence, so only the background music starts.
        if (null == popupChkPck)
        {
            sndPlayer.playBGMFadeIn(1);

            return;
        }

        // The sequence ends once nowPopIndex passes orderData.Length. An index equal to the length
        // still goes through one more lookup, finds no slot, and advances again before the review
        // check runs.
        if (popupChkPck.orderData.Length < nowPopIndex)
        {
            checkShowReviewPop();

            return;
        }

        // orderData maps a slot to its turn: slot i shows at turn orderData[i], and popType is i +
        // 1. With orderData {2, 1, 3} and nowPopIndex 1, slot 1 matches, so popType is 2 (beginner
        // attendance). If two slots hold the same turn, the later slot wins.
        int popType = 0;

        for (int i = 0; i < popupChkPck.orderData.Length; ++i)
        {
            if (nowPopIndex.Equals(popupChkPck.orderData[i]))
            {
                popType = i + 1;
            }
        }

        Debug.Log("@@@@@@@@ popType " + popType);

        // No slot is scheduled for this turn, so step to the next turn. A slot whose turn is 0 is
        // never shown, because nowPopIndex only counts up from 0.
        if (popType.Equals(0))
        {
            showNextOrderPop();
        }
        else
        {
            if (popupChkPck.orderData[popType - 1] == 0) { showNextOrderPop(); return; }
            // Slot 1 is the daily bonus. If the reward is not taken, callDaily sets dailyBonusPck
            // to 1 and the reply goes to DailyCheckCallback. If it is taken, the music starts and
            // the turn advances.
            if (popType == 1)
            {
                if (popupChkPck.bRewardChek == 0)
                {
                    callDaily();
                    return;
                }
                else
                {
                    sndPlayer.playBGMFadeIn(1);
                    showNextOrderPop();
                }
            }
            else if (popType == 2)
            {
                // Slot 2 takes the sequence from the packet instead of asking the server.
                attendanceEventSeq = popupChkPck.nUsnEventChek;
                if (attendanceEventSeq > 0)
                {
                    if (popupChkPck.bRewardChek == 0)
                    {
                        // A positive sequence means the beginner attendance event is running for
                        // this user. If today's reward is already taken, only the lobby button is
                        // shown.
                        CPopupManager.Instance.ShowPopUp("lobby/PanelBeginnerAttendance").GetComponent<CPopUpAttendance>().Reset(attendanceEventSeq, false);
                    }
                    else
                    {
                        // Today's reward is already taken, so only the lobby button is set before
                        // the turn advances.
                        checkBeginnerAttendanceEventWithOutPopup();
                        showNextOrderPop();
                    }
                }
                else
                {
                    // No event for this user, so the button is hidden.
                    nLobbyManager.beginnerAttendanceBt.gameObject.SetActive(false);
                    showNextOrderPop();
                }
            }
            else if (popType == 3)
            {
                // Slot 3, Facebook share, needs under 10,000 chips, a non-guest account, and
                // either arrival from login or the share flag, and the flag is then cleared. The
                // server's bShareCheck 1 opens the pop-up; otherwise the turn advances.
                if (GlobalData.g_lTotAccount < 10000 && (SceneManager.Instance._eSceneStatePrev == SceneManager.eScene.Login || LobbyManager.Instance.checkShowFacebookSharePopup)
                    && !LobbyManager.Instance.bGuest)
                {
                    LobbyManager.Instance.checkShowFacebookSharePopup = false;

                    if (popupChkPck.bShareCheck == 1)
                    {
                        CPopupManager.Instance.ShowPopupFacebookShareEvent(popupChkPck.nItemCnt, popupChkPck.nItemQty);
                        isShareEventOpened = true;
                    }
                    else
                    {
                        showNextOrderPop();
                    }
                }
                else if (GlobalData.g_lTotAccount < 10000 && LobbyManager.Instance.checkShowFacebookSharePopup
                    && !LobbyManager.Instance.bGuest)
                {
                    LobbyManager.Instance.checkShowFacebookSharePopup = false;

                    if (popupChkPck.bShareCheck == 1)
                    {
                        CPopupManager.Instance.ShowPopupFacebookShareEvent(popupChkPck.nItemCnt, popupChkPck.nItemQty);
                        isShareEventOpened = true;
                    }
                    else
                    {
                        showNextOrderPop();
                    }
                }
                else
                {
                    showNextOrderPop();
                }
            }
            else if (popType == 4)
            {
                // Slot 4 is the store and offer slot. Once a store was shown this session, it
                // advances at once.
                if (isShopShowed)
                {
                    showNextOrderPop();
                    return;
                }

                float randomCheck = UnityEngine.Random.Range(0.0f, 1.0f);
                // The limited offer is tried only outside the starter offer's 30 minutes and when
                // the monthly premium pop-up would not be chosen. The premium pop-up needs all of
                // these: its 24-hour window is open, the roll is 0.5 or above, the user came from
                // login, holds under 100,000 chips and is level 5 or higher.
                if (!N_StarterStore.isOfferOpenedTime30M() &&
                    (!LimmitedOfferPop.isPremiumOpenTime24H() ||
                     randomCheck < 0.5f ||
                     SceneManager.Instance._eSceneStatePrev != SceneManager.eScene.Login ||
                    GlobalData.g_lTotAccount >= 100000L ||
                     GlobalData.g_bLevel < 5) &&
                     checkLimmitedOffer())
                {
                    // checkLimmitedOffer already showed something, so the slot is marked and the
                    // turn is not advanced.
                    isShopShowed = true;
                    checkLimitBtToShow();

                    return;
                }

                // A payment flag from the server marks the user as a monthly package buyer for the
                // rest of the session. The flag is only ever set to true here.
                if( popupChkPck.bPaymentChek == 1 )
                {
                    GlobalData.g_bMonthlyPackageBoughtUser = true;
                }

                if (!GlobalData.g_bMonthlyPackageBoughtUser && LimmitedOfferPop.isPremiumOpenTime24H()
                    && GlobalData.g_bLevel >= 5)
                {
                    // Monthly membership pop-up for level 5 and above, while its 24-hour window is
                    // open and no monthly package was bought.
                    CPopupManager.Instance.ShowPopUp("lobby/PanelEventMonthlyMem");
                    // Records the show time, so the premium pop-up waits for the next 24-hour
                    // window.
                    LimmitedOfferPop.setPremiumOpenTime();
                }
                else if (N_GData.instance.specialOfferCompareMoney * 0.5 > GlobalData.g_lTotAccount)
                {
                    if (UnityEngine.Random.Range(0.0f, 1f) < 0.5f)
                    {
                        // ShowOffer takes the turn, so the sequence is not advanced here.
                        PopupManager.Instance.ShowOffer();

                        return;
                    }

                    showNextOrderPop();
                }
                else if (!N_StarterStore.isOfferOpenedTime30M())
                {
                    // Outside the starter offer's 30 minutes, the limited offer is tried again
                    // here. A true result means a pop-up is showing, so only the shop flag is set.
                    bool check = checkLimmitedOffer();
                    if (!check)
                    {
                        showNextOrderPop();
                    }
                    else
                    {
                        isShopShowed = true;
                    }
                }
                else
                {
                    showNextOrderPop();
                }
            }
            else if (popType == 5)
            {
                // Slot 5, launch event: bLaunchingCheck 0 means the launch event is offered.
                if (popupChkPck.bLaunchingCheck == 0)
                {
                    // lobbyEventCalled is indexed by event code, up to 102, so the event pop-up is
                    // shown once per event in each run.
                    if (!N_LobbyManager.lobbyEventCalled[(int)launchGameEvtId])
                    {
                        // The base UI is set before the event pop-up opens, and isEventGamePop is
                        // set so that a later table list for game type 65 or 69 joins directly.
                        nLobbyManager.setBaseUI();
                        CPopupManager.Instance.ShowPopUp("lobby/PanelGameEvent");
                        N_GData.instance.isEventGamePop = true;

                        N_LobbyManager.lobbyEventCalled[(int)launchGameEvtId] = true;
                    }
                    else
                    {
                        // Already shown in this run, so a special offer may appear under the usual
                        // half-money rule and 50% roll. Otherwise the turn advances.
                        if (N_GData.instance.specialOfferCompareMoney * 0.5 > GlobalData.g_lTotAccount && UnityEngine.Random.Range(0.0f, 1f) < 0.5f)
                        {
                            PopupManager.Instance.ShowOffer();

                            return;
                        }

                        showNextOrderPop();
                    }
                }
                else
                {
                    showNextOrderPop();
                }
            }
            else if (popType == 6)
            {
                // The level event is offered only when the launch event check is non-zero, which
                // means the launch pop-up was not used.
                if (popupChkPck.bEqSlotCheck == 0 && popupChkPck.bLaunchingCheck != 0)
                {
                    if (!N_LobbyManager.lobbyEventCalled[(int)lvEventGameEvtId])
                    {
                        // The level event needs VIP level 1. nowEventCode is set so that
                        // clickEvent1 applies for this event.
                        if (GlobalData.userVipLv >= 1)
                        {
                            nowEventCode = (int)lvEventGameEvtId;
                            CPopupManager.Instance.ShowPopUp("lobby/PanelEvent1");

                            N_LobbyManager.lobbyEventCalled[(int)lvEventGameEvtId] = true;
                        }
                        else
                        {
                            // Below VIP level 1, the usual special offer roll takes its place.
                            if (N_GData.instance.specialOfferCompareMoney * 0.5 > GlobalData.g_lTotAccount && UnityEngine.Random.Range(0.0f, 1f) < 0.5f)
                            {
                                PopupManager.Instance.ShowOffer();

                                return;
                            }

                            showNextOrderPop();
                        }
                    }
                    else
                    {
                        if (N_GData.instance.specialOfferCompareMoney * 0.5 > GlobalData.g_lTotAccount && UnityEngine.Random.Range(0.0f, 1f) < 0.5f)
                        {
                            PopupManager.Instance.ShowOffer();

                            return;
                        }

                        showNextOrderPop();
                    }
                }
                else
                {
                    if (N_GData.instance.specialOfferCompareMoney * 0.5 > GlobalData.g_lTotAccount && UnityEngine.Random.Range(0.0f, 1f) < 0.5f)
                    {
                        PopupManager.Instance.ShowOffer();

                        return;
                    }

                    showNextOrderPop();
                }
            }
            else if (popType == 7)
            {
                if (isShopShowed) { showNextOrderPop(); return; }

                // The lucky chip store opens at most once per session through isShopShowed. A
                // share event already open this session blocks the first roll.
                if (!isShareEventOpened && nLobbyManager.isVisibleLuckyChipBoxConditional && UnityEngine.Random.Range(0.0f, 1.0f) <= 0.5f)
                {
                    isShopShowed = true;
                    PopupManager.Instance.showStoreWithMode(5);
                }
                else if (!N_GData.instance.isEventGamePop && !isDailyActive &&
                         N_GData.instance.gcmInvitedFriendCount >= 3 &&
                         SceneManager.Instance._eSceneStatePrev != SceneManager.eScene.Login &&
                         SceneManager.Instance._eSceneStatePrev != SceneManager.eScene.CasinoLobby &&
                         nLobbyManager.isVisibleLuckyChipBoxConditional &&
                         UnityEngine.Random.Range(0.0f, 1.0f) <= 0.5f)
                {
                    isShopShowed = true;
                    PopupManager.Instance.showStoreWithMode(5);
                }
                else
                {
                    if (N_GData.instance.specialOfferCompareMoney * 0.5 > GlobalData.g_lTotAccount && UnityEngine.Random.Range(0.0f, 1f) < 0.5f)
                    {
                        PopupManager.Instance.ShowOffer();

                        return;
                    }

                    showNextOrderPop();
                }
            }
            else if (popType == 8)
            {
                // Guests with few chips get the free top-up once. AdmobPopupCheck is set to true
                // for guests and back to false for logged-in users, so each kind of account gets
                // its own turn.
                if (GlobalData.g_lTotAccount < 10000L && LobbyManager.Instance.bGuest && !N_GData.instance.AdmobPopupCheck)
                {
                    // While AdmobEventActive is 0 the top-up shows, and the turn then advances at
                    // once instead of waiting for the pop-up.
                    if (N_GData.instance.AdmobEventActive == 0)
                    {
                        N_GData.instance.AdmobPopupCheck = true;

                        // nLobbyManager is refreshed with FindObjectOfType before the top-up is
                        // shown.
                        nLobbyManager = FindObjectOfType<N_LobbyManager>();
                        nLobbyManager.showTopupFree();
                        showNextOrderPop();
                    }
                    else
                    {
                        if (N_GData.instance.specialOfferCompareMoney * 0.5 > GlobalData.g_lTotAccount && UnityEngine.Random.Range(0.0f, 1f) < 0.5f)
                        {
                            PopupManager.Instance.ShowOffer();

                            return;
                        }

                        showNextOrderPop();
                    }
                }
                else if (GlobalData.g_lTotAccount < 10000L && !LobbyManager.Instance.checkShowFacebookSharePopup && !LobbyManager.Instance.bGuest
                    && N_GData.instance.AdmobPopupCheck)
                {
                    if (N_GData.instance.AdmobEventActive == 0)
                    {
                        N_GData.instance.AdmobPopupCheck = false;
                        nLobbyManager = FindObjectOfType<N_LobbyManager>();
                        nLobbyManager.showTopupFree();
                        showNextOrderPop();
                    }
                    else
                    {
                        if (N_GData.instance.specialOfferCompareMoney * 0.5 > GlobalData.g_lTotAccount && UnityEngine.Random.Range(0.0f, 1f) < 0.5f)
                        {
                            PopupManager.Instance.ShowOffer();

                            return;
                        }

                        showNextOrderPop();
                    }
                }
                else
                {
                    if (N_GData.instance.specialOfferCompareMoney * 0.5 > GlobalData.g_lTotAccount && UnityEngine.Random.Range(0.0f, 1f) < 0.5f)
                    {
                        PopupManager.Instance.ShowOffer();

                        return;
                    }

                    showNextOrderPop();
                }
            }
            else if (popType == 9)
            {
                if (isShopShowed) { showNextOrderPop(); return; }

                // The starter-pack button is refreshed only for users with no starter-pack order
                // yet.
                N_GData.instance.starterPackOrderCnt = popupChkPck.nOrderCnt;
                if (N_GData.instance.starterPackOrderCnt == 0)
                {
                    checkLimitBtToShow();
                }

                if (N_GData.instance.specialOfferCompareMoney * 0.5 > GlobalData.g_lTotAccount && UnityEngine.Random.Range(0.0f, 1f) < 0.5f)
                {
                    PopupManager.Instance.ShowOffer();

                    return;
                }

                showNextOrderPop();
            }
            else if (popType == 10)
            {
                // Slot 10, free login box: bLoginBoxCheck 0 shows the special-day box with three
                // chip amounts and its text, and the turn is not advanced here.
                if (popupChkPck.bLoginBoxCheck == 0)
                {
                    CPopupManager.Instance.ShowPopUp("specialdayevent/SpecialDayEvent_Free").GetComponent<SpecialDayFree>()
                        .InitEventBox(popupChkPck.n64LoginBoxChip1, popupChkPck.n64LoginBoxChip2, popupChkPck.n64LoginBoxChip3, popupChkPck.szLoginBoxText);
                }
                else
                {
                    showNextOrderPop();
                }

            }
            else if (popType == 11)
            {
                if (isShopShowed) { showNextOrderPop(); return; }
                // Slot 11, paid box: the shop flag is set before the pop-up is tried, so it stays
                // set even when ShowSpecialDayCash returns null and the turn advances.
                if (popupChkPck.bPaymentBoxCheck == 0)
                {
                    isShopShowed = true;

                    if (null != CPopupManager.Instance.ShowSpecialDayCash(popupChkPck.fPaymentBoxPrice, popupChkPck.nPaymentBoxItemNo,
                           popupChkPck.n64PaymentBoxChip1, popupChkPck.n64PaymentBoxChip2, popupChkPck.n64PaymentBoxChip3))
                    {
                        return;
                    }
                    else
                    {
                        showNextOrderPop();
                    }
                }
                else
                {
                    showNextOrderPop();
                }
            }
            else if (popType == 12)
            {
                // Shown at most once per calendar day per user. The key holds the user number, and
                // the stored value is the day of the year.
                if (PlayerPrefs.GetInt("RankingAlramShowDay" + DataHelper.Instance().Find<UserNo>().userNo, 0) != System.DateTime.Now.DayOfYear)
                {
                    // This method only reads the day key and does not save a day itself.
                    CPopupManager.Instance.showRankingAlram();
                }
                else
                {
                    showNextOrderPop();
                }
            }
            else if (popType == 14)
            {
                // Slot 14, daily big wheel: it is shown when bDailyCheck is 0 and the static
                // isDailyBigWheelShowed is still false.
                if (popupChkPck.bDailyCheck == 0)
                {
                    if (!N_Lobby_BigWheel.isDailyBigWheelShowed)
                    {
                        CPopupManager.Instance.showDailyBigWheel( 0, popupChkPck );
                    }
                    else
                    {
                        showNextOrderPop();
                    }
                }
                else
                {
                    showNextOrderPop();
                }
            }
            else if (popType == 13)
            {
                // Slot 13 follows the same once-a-day rule as slot 12, under its own key of
                // NotiEventShowDay plus the user number.
                if (PlayerPrefs.GetInt("NotiEventShowDay" + DataHelper.Instance().Find<UserNo>().userNo, 0) != System.DateTime.Now.DayOfYear)
                {
                    CPopupManager.Instance.showEventWebViewWithLoginPop();
                }
                else
                {
                    showNextOrderPop();
                }
            }
            else
            {
                // Any other slot number shows nothing and advances.
                showNextOrderPop();
            }
        }
    }

    public void checkLimitBtToShow()
    {
        // The same button rule as at the end of showNextPop. The starter offer wins over the
        // limited offer.
        if (N_StarterStore.isOfferOpenedTime30M())
        {
            // Starter offer button on, and the limited button is left as it is.
            goStaterOfferButton.SetActive(true);
        }
        else
        {
            goStaterOfferButton.SetActive(false);

            if (LimmitedOfferPop.isOfferOpenedTime15M())
            {
                goLimmitedButton.SetActive(true);
            }
            else
            {
                goLimmitedButton.SetActive(false);
            }
        }
    }

    public void showNextOrderPop()
    {
        // The buttons are refreshed first, so they are current even when bResult stops the chain.
        checkLimitBtToShow();

        // Only a zero bResult means the server sent an order table. Any other value stops the
        // chain, and the non-ordered path through showNextPop takes over.
        if (!popupChkPck.bResult.Equals(0)) return;

        // Every branch that shows nothing must end here or in some other path to showNextOrderPop,
        // or the login sequence stalls. A branch that does show a pop-up is expected to resume the
        // chain when that pop-up closes.
        nowPopIndex++;
        checkNextPopup();
    }

    private IEnumerator getUserMoneyInfoInterval()
    {
        // After one quiet second, the top menu asks the server for the user's money.
        yield return new WaitForSeconds(1.0f);
        scrTopMenu.getUserMoneyInfo();
    }

    void OnResponse( LMSC_TOURNAMENT_LIST_RES packet )
    {
        // Stored in a static even when no tournament pop-up is open.
        N_TournamentListPop.tournamentListPck = packet;

        N_TournamentListPop nTourList = CPopupManager.Instance.getTournamentListpop();
        if (nTourList != null)
        {
            nTourList.OnResponse(packet);
        }

    }

    void OnResponse( LMSC_TOURNAMENT_REPORT_RES packet )
    {
        // The pop-up handles the report before tServerTime is updated below.
        N_TournamentListPop nTourList = CPopupManager.Instance.getTournamentListpop();
        if (nTourList != null)
        {
            nTourList.OnResponse(packet);
        }

        N_TournamentListPop.tServerTime = packet.tServerTime;
    }

    void OnResponse( LMSC_TOURNAMENT_INFO packet )
    {
        // Tournament info is stored statically first and then forwarded if the pop-up is open.
        N_TournamentListPop.setTournaInfo( packet.tour_info );
        N_TournamentListPop nTourList = CPopupManager.Instance.getTournamentListpop();

        if (nTourList != null)
        {
            nTourList.OnResponse(packet);
        }
    }

    void OnResponse( LMSC_TOURNAMENT_STATE packet )
    {
        // Forwarded only while the tournament pop-up exists.
        N_TournamentListPop nTourList = CPopupManager.Instance.getTournamentListpop();

        if (nTourList != null)
        {
            nTourList.OnResponse(packet);
        }
    }

    private IEnumerator testServerTimeCheck()
    {
        while(true)
        {
            yield return new WaitForSeconds(1.0f);
            Debug.Log("tServerTime " + N_TournamentListPop.tServerTime);
        }
    }

    void Awake()
    {
        // Order in Awake: the transform is cached, the sound player is found, static game values
        // are reset, and then the season setup starts.
        myTrans = transform;

        sndPlayer = FindObjectOfType<N_SoundPlayer>();

        initStaticValues();

        StartCoroutine(initSeasonLobby());
    }

    private IEnumerator initSeasonLobby()
    {
        // _nSeasonsLobbyNum indexes both lobbyAnis and bgImgFileName, so both arrays need an entry
        // for every season number.
        lobbyAniObj.GetComponent<SkeletonAnimation>().skeletonDataAsset = lobbyAnis[ClientInfo.Instance._nSeasonsLobbyNum];
        // The first atlas asset is also copied over explicitly.
        lobbyAniObj.GetComponent<SkeletonAnimation>().skeletonDataAsset.atlasAssets[0] = lobbyAnis[ClientInfo.Instance._nSeasonsLobbyNum].atlasAssets[0];

        // The skeleton and atlas are reset one frame after the assets are swapped, and the
        // animation is then rebuilt with Initialize(true).
        yield return new WaitForEndOfFrame();

        //여기서 초기화가 이루어져야 함, 제대로 작동하지 않음.
        if (lobbyAniObj.GetComponent<SkeletonAnimation>().skeletonDataAsset != null)
        {
            if (lobbyAniObj.GetComponent<SkeletonAnimation>().skeletonDataAsset.atlasAssets[0] != null)
            {
                lobbyAniObj.GetComponent<SkeletonAnimation>().skeletonDataAsset.atlasAssets[0].Reset();
            }

            lobbyAniObj.GetComponent<SkeletonAnimation>().skeletonDataAsset.Reset();
        }

        // Initialize(true) rebuilds the animation from the swapped data.
        lobbyAniObj.GetComponent<SkeletonAnimation>().Initialize(true);

        // Season 0 has no background image and uses the default text colours.
        if (ClientInfo.Instance._nSeasonsLobbyNum != 0)
        {
            Texture2D tex = new Texture2D(640, 480, TextureFormat.ARGB32, false);
            // Read from a project-relative path, so the file must exist under that folder on the
            // running device.
            byte[] by = System.IO.File.ReadAllBytes(
                string.Format("Assets/Graphic/Lobby/{0}/{1}", ClientInfo.Instance.GetSeasonName(), bgImgFileName[ClientInfo.Instance._nSeasonsLobbyNum]));

            // LoadImage resizes the texture to the image's own size, so 640x480 above is only a
            // starting size.
            tex.LoadImage(by);
            // The material uses the tk2d BlendVertexColor shader found by name, and the new
            // texture is set on the renderer's material.
            Shader photoShader = Shader.Find("tk2d/BlendVertexColor");
            Material picMaterial = new Material(photoShader);
            lobbyBGObj.GetComponent<MeshRenderer>().material = picMaterial;
            lobbyBGObj.GetComponent<MeshRenderer>().material.mainTexture = tex;
            // Scaled to twice the texture size in pixels, for example 640x480 becomes 1280x960,
            // with depth unchanged.
            lobbyBGObj.transform.localScale = new Vector3(tex.width * 2, tex.height * 2, lobbyBGObj.transform.localScale.z);
            lobbyBGObj.SetActive(true);

            // Season 1 switches the time bonus outline and the timer text to dark colours. Other
            // non-zero seasons keep the colours they already have.
            if (ClientInfo.Instance._nSeasonsLobbyNum == 1)
            {
                for (int i = 0; i < timeBonusText.Length; ++i)
                {
                    timeBonusText[i].OutColor = new Color32(12, 40, 0, 255);
                }

                timerText.color = new Color32(0, 0, 0, 255);
            }
        }
        else
        {
            lobbyBGObj.SetActive(false);
            timerText.color = new Color32(133, 66, 6, 255);

            for (int i = 0; i < timeBonusText.Length; ++i)
            {
                timeBonusText[i].OutColor = new Color32(108, 56, 0, 255);
            }
        }
    }

    /// <summary>
    /// Resets the per-visit game state each time the lobby is created.
    /// </summary>
    public void initStaticValues()
    {
        QHGameScene.channelType = 255;
        QHGameScene.isQuickHoldemSitAniPlayed = false;
        N_GData.instance.defaultBetMoney = 0;
        N_GData.instance.isPreSceneLobby = true;
        N_AchieveManager.Instance.totalBet = 0;
        PopupManager.Instance.isFirstGameStart = true;
    }

    public void setApiLoaded(int p_index)
    {
        // p_index must be 0 to 9, the length of isPreLoadApis.
        isPreLoadApis[p_index] = true;
    }

    private IEnumerator checkAPIPreLoad()
    {
        while (true)
        {
            yield return 0;

            bool isAllLoaded = true;
            // Finishes only when all ten flags are set.
            for (int i = 0; i < isPreLoadApis.Length; ++i)
            {
                if (!isPreLoadApis[i])
                {
                    isAllLoaded = false;
                    break;
                }
            }

            if (isAllLoaded)
            {
                yield break;
            }
        }
    }

    public void Reconnected()
    {
        // After a reconnect, the lobby registers itself as the scene object again.
        SceneManager.Instance.SetSceneObject(myTrans.gameObject);

        // Pending purchases are retried only when billing is ready.
        if (AndroidManager.Instance.isCanGooglePay())
        {
            AndroidManager.Instance.checkAndTryPurchase();
        }
    }

    void Start()
    {
        // Restores normal time in case a previous scene paused or slowed it.
        Time.timeScale = 1f;

        if (SceneManager.Instance._eSceneStatePrev == SceneManager.eScene.Login)
        {
            LobbyManager.Instance.bDailyBonus = false;
        }

        if (SceneManager.Instance._eSceneStatePrev == SceneManager.eScene.Login)
        {
            LobbyManager.Instance.bDailyBonus = false;
        }

        // Sends the device's UTC offset with the user number and token.
        AndroidManager.Instance.mgasclient.Enq(
            MGASElement.Create().
            SetController("/TimeZone").
            SetParam(new MGASSetParam((MGASElement el) => {
                // Returning false leaves the request without a body while the user number or login
                // token is not set yet. The same guard precedes every API call in this class.
                if (0 == GlobalData.g_iUSN || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) { return false; }
                DateTime nowTime = DateTime.Now;
                // The local offset from UTC in fractional hours. +05:30 gives 5 + 30/60 = 5.5.
                // -03:30 gives -3 + (-30/60) = -3.5, because both TimeSpan parts carry the sign.
                TimeSpan utcMinus = nowTime - nowTime.ToUniversalTime();
                float timezone = utcMinus.Hours + (utcMinus.Minutes / 60f);
                el.AddBodyParam("usn", GlobalData.g_iUSN).AddBodyParam("login_token", GlobalData.g_strLoginToken).AddBodyParam("timezone", timezone);
                return true;
            }
            )));

        AndroidManager.Instance.mgasclient.Enq(
            MGASElement.Create().
            SetController("/TimeEvent").
            SetParam(new MGASSetParam((MGASElement el) => {
                // Unlike the other guards, this one also bumps the element's retry counter when it
                // declines.
                if (0 == GlobalData.g_iUSN || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) { el.m_RetrySetParamCount++; return false; }
                el.AddBodyParam("usn", GlobalData.g_iUSN).AddBodyParam("login_token", GlobalData.g_strLoginToken);
                return true;
            }
            )).
            SetCallback(delegate (MGASClient.RESULT result, string aText) {
                // The reply is only logged.
                Debug.Log("/TimeEvent Callback : " + result + " " + aText);
            }));

        // The coin markers on lobby games come from /GameDownloadInfo.
        initDownCoinObjs();

        // The VIP daily bonus check lights a top-menu marker when a bonus is waiting.
        checkVipDailyBonus();

        GlobalData.g_bMySeat = -1;
        SceneManager.Instance.SetSceneObject(myTrans.gameObject);
        // The lobby uses the device's own sleep setting.
        Screen.sleepTimeout = SleepTimeout.SystemSetting;

        // Without Google Play billing ready, the payment key is fetched first. If it is ready,
        // pending purchases are retried only on arrival from login.
        if (!AndroidManager.Instance.isCanGooglePay())
        {
            Debug.Log("##### not initialized google purhcase");
            AndroidManager.Instance.mgasclient.Enq(
                MGASElement.Create().
                SetController("Payment/PaymentPublicKey").
                SetParam(new MGASSetParam((MGASElement el) => {
                    if (0 == GlobalData.g_iUSN || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) { return false; }
                    el.AddBodyParam("usn", GlobalData.g_iUSN).AddBodyParam("login_token", GlobalData.g_strLoginToken);
                    return true;
                }
                )).
                SetRetryCount(2).
                SetTimeout(10).
                SetCallback(delegate (MGASClient.RESULT result, string aText) {
                    // Only a successful call with a non-empty key starts in-app billing. Every
                    // other outcome calls purchaseNothing.
                    if (result == MGASClient.RESULT.SUCCESS)
                    {
                        JSONNode vRecv = JSON.Parse(aText);
                        // A missing or empty key disables purchases for this session.
                        if (vRecv == null || vRecv["PAYMENT_PUBLIC_KEY"] == null || string.Equals(vRecv["PAYMENT_PUBLIC_KEY"].Value, string.Empty))
                        {
                            Debug.LogError("cannot gain google payment public key, you cannot payment!!! " + aText);
                            AndroidManager.Instance.purchaseNothing();
                        }
                        else
                        {
                            // The key is stored in N_GData before billing is initialised.
                            N_GData.instance.payment_public_key = vRecv["PAYMENT_PUBLIC_KEY"].Value;
                            AndroidManager.Instance.initAndroidiapp();
                            Debug.Log("Get Google Payment Key Success !!!!");
                        }
                    }
                    else
                    {
                        Debug.LogError("cannot gain google payment public key, you cannot payment!!! " + aText);
                        AndroidManager.Instance.purchaseNothing();
                    }
                }));
        }
        else if (SceneManager.Instance._eSceneStatePrev == SceneManager.eScene.Login)
        {
            Debug.Log("##### initialized google purhcase, try purchase");
            AndroidManager.Instance.checkAndTryPurchase();
        }
        else
        {
            Debug.Log("##### initialized google purhcase, but do not try purchase");
            AndroidManager.Instance.purchaseNothing();
        }

        // The top menu object is shared across scenes, so it is moved under this lobby's top
        // anchor before use.
        AssignManager.Instance.goPanelTopMenu.transform.parent = goAnchorTop.transform;
        scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
        // Init, the money check and the jackpot refresh run after the menu is reparented and its
        // script is cached.
        scrTopMenu.Init(null);
        scrTopMenu.checkGameLobbyMoney();
        scrTopMenu.setJackPotMoney();

        if (N_GData.instance.isEventNoti)
        {
            // A pending event notice lights top-menu image 2.
            scrTopMenu.ShowNewImage(2);
        }

        // Asks the lobby server for the user's profile. The reply fills the top menu through the
        // LMSC_USER_PROFILE_RES handler.
        LMCS_UserProfileReq req = new LMCS_UserProfileReq();
        req.HWord = FPPacket_LSMC.HPD_LM_ASK;
        req.LWord = FPPacket_LSMC.LMCS_USER_PROFILE_REQ_TAG;
        req.nUserNo = DataHelper.Instance().Find<UserNo>().userNo;
        NetworkManager.SendPacketToLobby(req);

        // Background music is stopped on entry. sndPlayer.playBGMFadeIn is called later in several
        // daily bonus branches.
        AudioManager.Instance.stopBGM();

        AndroidManager.Instance.GetGcmState();

        // Any loading cover left over is cleared.
        PopupManager.Instance.ClearLoading();

        AndroidManager.Instance.mgasclient.Enq(
            MGASElement.Create().
            SetController("/NotificationInfo").
            SetParam(new MGASSetParam((MGASElement el) => {
                if (0 == GlobalData.g_iUSN || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) { return false; }
                // This call puts the user number and token in the URI, not in the body.
                el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken);
                return true;
            }
            )).
            SetCallback(ApiNotificationCallback));

        // SetDailyBonus runs when alarms are on and the saved system option is missing or equal to
        // 1.
        if (AndroidManager.Instance.isAlram())
        {
            if (!PlayerPrefs.HasKey("system") || PlayerPrefs.GetFloat("system") == 1)
            {
                AndroidManager.Instance.SetDailyBonus();
            }
        }

        AndroidManager.Instance.mgasclient.Enq(
            MGASElement.Create().
            SetController("/Push").
            SetParam(new MGASSetParam((MGASElement el) => {
                if (0 == GlobalData.g_iUSN || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) { return false; }
                el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken);
                return true;
            }
            )).
            SetCallback(ApiPushCallback));

        // The quest list is loaded one second after Start.
        StartCoroutine(questLoadInterval());

        // The jackpot and big win notice managers get the same interval and destroy timing from
        // N_GData.
        CPopupManager.Instance.jackPotNoticeManager.Setup(N_GData.instance.jackpotNotificationInterval, N_GData.instance.jackpotNotificationPopupDestroy);
        CPopupManager.Instance.jackPotNoticeManager.Start();

        CPopupManager.Instance.bigwinNoticeManager.Setup(N_GData.instance.jackpotNotificationInterval, N_GData.instance.jackpotNotificationPopupDestroy);
        CPopupManager.Instance.bigwinNoticeManager.Start();

        N_TournamentListPop.sendPlayingUserReq();
        N_TournamentListPop.checkDateOver();
    }

    private IEnumerator testDisConnect()
    {
        yield return new WaitForSeconds(10.0f);
        NetworkManager.instance.DisconnectFromLobby();
    }

    private IEnumerator questLoadInterval()
    {
        yield return new WaitForSeconds(1.0f);
        QuestManager.Instance.RecvQuestList(myTrans.gameObject);
    }

    private void ApiPushCallback(MGASClient.RESULT result, string text)
    {
        if (result == MGASClient.RESULT.SUCCESS)
        {
            JSONNode node = JSON.Parse(text);
            if (node != null && node["List"] != null)
            {
                // The server's notification settings are stored in option slots 6 and 7.
                SceneManager.Instance.fOption[6] = node["List"]["SYSTEM"].AsInt;
                SceneManager.Instance.fOption[7] = node["List"]["FRIENDS"].AsInt;
            }
        }
    }

    public LobbyEventType getLaunchGameEvtId()
    {
        return launchGameEvtId;
    }

    public LobbyEventType getSecEventGameEvtId()
    {
        return lvEventGameEvtId;
    }

    #region EvenGameCheckpop
    private void checkEventGame()
    {
        Debug.LogWarning("+++++++++++++++ checkEventGame");

        // Users with FP points check the launch event once per run. A user with none goes straight
        // to the daily bonus step.
        if (GlobalData.g_lFPPoint > 0)
        {
            if (!N_LobbyManager.lobbyEventCalled[(int)launchGameEvtId])
            {
                AndroidManager.Instance.mgasclient.Enq(
                MGASElement.Create().
                SetController("/EventApplicantCheck").
                SetParam(new MGASSetParam((MGASElement el) => {
                    if (0 == GlobalData.g_iUSN || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) { return false; }
                    // event_seq is the launch event code.
                    el.AddBodyParam("usn", GlobalData.g_iUSN).AddBodyParam("login_token", GlobalData.g_strLoginToken).AddBodyParam("event_seq", (int)launchGameEvtId);
                    return true;
                }
                )).
                SetCallback(ApiEventApplicantGameCheckCallback));
            }
            else
            {
                // Already checked, so the chain moves on to the level event check.
                showNextPop("checkEventApplicant8");
            }
        }
        else
        {
            showNextPop("PanelDailyBonus");
        }
    }

    private void checkEventTempGame()
    {
        Debug.Log("+++++++++++++++ checkEventTempGame");

        if (GlobalData.g_lFPPoint > 0)
        {
            if (!N_LobbyManager.lobbyEventCalled[(int)eventGameEvtId])
            {
                AndroidManager.Instance.mgasclient.Enq(
                MGASElement.Create().
                SetController("/EventApplicantCheck").
                SetParam(new MGASSetParam((MGASElement el) => {
                    if (0 == GlobalData.g_iUSN || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) { return false; }
                    el.AddBodyParam("usn", GlobalData.g_iUSN).AddBodyParam("login_token", GlobalData.g_strLoginToken).AddBodyParam("event_seq", (int)eventGameEvtId);
                    return true;
                }
                )).
                SetCallback(ApiEventApplicantEventGameCheckCallback));
            }
            else
            {
                showNextOrderPop();
            }
        }
        else
        {
            showNextOrderPop();
        }
    }

    private void ApiEventApplicantEventGameCheckCallback(MGASClient.RESULT result, string text)
    {
        if (result == MGASClient.RESULT.SUCCESS)
        {
            Debug.Log(string.Format("ApiEventApplicantEventGameCheckCallback => {0}", text));

            JSONNode node = JSON.Parse(text);
            if (node == null) { return; }

            switch (node["PROC_STAT"].Value)
            {
                case "00":  // join rega
                    isTEventShowed = true;
                    nLobbyManager.setBaseUI();
                    CPopupManager.Instance.ShowPopUp("lobby/PanelGameEvent2");
                    N_GData.instance.isEventGamePop = true;
                    break;
                default:    // 종료
                    showNextOrderPop();
                    break;
            }

            N_LobbyManager.lobbyEventCalled[(int)eventGameEvtId] = true;
        }
    }

    private void showLaunchGameEPop()
    {
        if (popupChkPck.bLaunchingCheck == 0 && !isTEventShowed)
        {
            nLobbyManager.setBaseUI();
            CPopupManager.Instance.ShowPopUp("lobby/PanelGameEvent");
            N_GData.instance.isEventGamePop = true;

            N_LobbyManager.lobbyEventCalled[(int)launchGameEvtId] = true;
        }
        else
        {
            showNextOrderPop();
        }
    }

    /// <summary>
    /// -1 means no event is selected. clickEvent1 and the applicant callbacks read the value, and
    /// the setter logs every change.
    /// </summary>
    private int _nowEventCode = -1;
    private int nowEventCode
    {
        get
        {
            return _nowEventCode;
        }
        set
        {
            Debug.Log("nowEventCode " + value);
            _nowEventCode = value;
        }
    }

    private void checkEventApplicant(int p_eventCode)
    {
        // Event codes already checked in this run skip straight to the daily bonus step.
        if (!N_LobbyManager.lobbyEventCalled[p_eventCode])
        {
			// Set before queueing, because the body lambda reads the field when it runs, not when
			// it is created, so the request sends whatever nowEventCode holds at that moment.
			nowEventCode = p_eventCode;
            AndroidManager.Instance.mgasclient.Enq(
                MGASElement.Create().
                SetController("/EventApplicantCheck").
                SetParam(new MGASSetParam((MGASElement el) => {
                    if (0 == GlobalData.g_iUSN || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) { return false; }
                    el.AddBodyParam("usn", GlobalData.g_iUSN).AddBodyParam("login_token", GlobalData.g_strLoginToken).AddBodyParam("event_seq", nowEventCode);
                    return true;
                }
                )).
                SetCallback(ApiEventApplicantCheckCallback));
        }
        else
        {
            showNextPop("PanelDailyBonus");
        }
    }

    public void checkEventApplicantHero()
    {
        // Hero event 100 applies through /EventApplicant once per run. Later calls open game 52
        // directly.
        if (!N_LobbyManager.lobbyEventCalled[100])
        {
            AndroidManager.Instance.mgasclient.Enq(
                MGASElement.Create().
                SetController("/EventApplicant").
                SetParam(new MGASSetParam((MGASElement el) => {
                    if (0 == GlobalData.g_iUSN || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) { return false; }
                    el.AddBodyParam("usn", GlobalData.g_iUSN).AddBodyParam("login_token", GlobalData.g_strLoginToken).AddBodyParam("event_seq", 100);
                    return true;
                }
                )).
                SetCallback(ApiEventApplicantCheckHeroCallback));
        }
        else
        {
            nLobbyManager.downLoadOrSetGame(52);
        }
    }

    private void ApiEventApplicantCheckHeroCallback(MGASClient.RESULT result, string text)
    {
        if (result == MGASClient.RESULT.SUCCESS)
        {
            Debug.Log(string.Format("######### ApiEventApplicantCheckHeroCallback => {0}", text));

            JSONNode node = JSON.Parse(text);
            if (node == null) { return; }

            switch (node["PROC_STAT"].Value)
            {
                case "00":  // join rega
                    // Accepted, so event pop-up 5 offers the event instead of opening the game.
                    showEventPop(5);
                    break;
                default:    // 종료
                    // Not accepted, so game 52's event code is set to 0 before the game opens.
                    N_GData.instance.setAttGameEventCode(52, 0);

                    nLobbyManager.downLoadOrSetGame(52);
                    break;
            }

            // Event 100 is checked once per run. On a failed request the game still opens, without
            // the event.
            N_LobbyManager.lobbyEventCalled[100] = true;
        }
        else
        {
            // A failed call still opens game 52 and leaves event 100 unmarked, so it is checked
            // again next time.
            nLobbyManager.downLoadOrSetGame(52);
        }
    }

    public void playHeroEvent()
    {
        // Closes the event pop-ups, marks game 52 with event 100, and then opens the game under a
        // loading cover.
        nLobbyManager.baseUIChanged();

        eventGamePop.SetActive(false);
        N_Utils.setObjActiveInArr(eventPops, -1);
        N_Utils.setObjActiveInArr(webPlayerEventPops, -1);

        N_GData.instance.setAttGameEventCode(52, 100);

        nLobbyManager.downLoadOrSetGame(52);
        PopupManager.Instance.AddLoading();

    }

    private void ApiEventApplicantCheckCallback(MGASClient.RESULT result, string text)
    {
        if (result == MGASClient.RESULT.SUCCESS)
        {
            Debug.Log(string.Format("######### checkEventApplicantResult => {0}", text));

            JSONNode node = JSON.Parse(text);
            if (node == null) { return; }

            switch (node["PROC_STAT"].Value)
            {
                case "00":  // join rega
                    // "00" means the user may join. Levels 1, 3 and 2 are the VIP minimums for the
                    // level event, 101 and 102. Below the minimum the flow moves on to the review
                    // step.
                    if (nowEventCode == (int)lvEventGameEvtId)
                    {
                        if (GlobalData.userVipLv >= 1)
                        {
                            CPopupManager.Instance.ShowPopUp("lobby/PanelEvent1");
                        }
                        else
                        {
                            showNextPop("PanelReview");
                        }
                    }

                    if (nowEventCode == 101)
                    {
                        if (GlobalData.userVipLv >= 3)
                        {
                            showEventPop(7);
                        }
                        else
                        {
                            showNextPop("PanelReview");
                        }
                    }

                    if (nowEventCode == 102)
                    {
                        if (GlobalData.userVipLv >= 2)
                        {
                            showEventPop(6);
                        }
                        else
                        {
                            showNextPop("PanelReview");
                        }
                    }

                    // Event 7 has no VIP gate and opens the web-player event pop-up.
                    if (nowEventCode == 7)
                    {
                        CPopupManager.Instance.ShowPopUp("lobby/PanelWebPEvent1");
                        nLobbyManager.setBaseUI();
                    }

                    break;
                default:    // 종료
                    // Not accepted, so the chain continues with the daily bonus step.
                    showNextPop("PanelDailyBonus");
                    break;
            }

            // Marked called whatever PROC_STAT was, so the check runs once per event per run. An
            // unparsed reply returns before this line and leaves the event unmarked.
            N_LobbyManager.lobbyEventCalled[nowEventCode] = true;
        }
    }

    private IEnumerator waitForUserLvInitEventPro( string objName )
    {
        //무한 루프처럼 작용되는 방지책 5초가 지나도 유저레벨 세팅이 안되었다면 그냥 진행한다.
        float tWaitTime = 5.0f;
        // Waits for the user level to be set, but for at most 5 seconds, after which it goes on
        // anyway.
        while( !GlobalData.isUserLvSetted )
        {
            // deltaTime is subtracted each frame. At 60 frames a second, the wait ends after about
            // 300 frames.
            tWaitTime -= Time.deltaTime;
            if( tWaitTime < 0.0f ) break;
            yield return 0;
        }
        showNextPop( objName );
    }

    public void showEventPop(int p_index)
    {
        // The base UI is set first, and then p_index is passed to setObjActiveInArr for eventPops.
        nLobbyManager.setBaseUI();
        N_Utils.setObjActiveInArr(eventPops, p_index);
    }

    public void clickEvent1()
    {
        Debug.Log("clickEvent1 " + nowEventCode);
        // Only these event codes send an application. Any other code just closes the check pop-up.
        if (nowEventCode == (int)eventGameEvtId || nowEventCode == (int)lvEventGameEvtId || nowEventCode == (int)launchGameEvtId
            || nowEventCode == 101 || nowEventCode == 102)
        {
            AndroidManager.Instance.mgasclient.Enq(
            MGASElement.Create().
            SetController("/EventApplicant").
            SetParam(new MGASSetParam((MGASElement el) => {
                if (0 == GlobalData.g_iUSN || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) { return false; }
                el.AddBodyParam("usn", GlobalData.g_iUSN).AddBodyParam("login_token", GlobalData.g_strLoginToken).AddBodyParam("event_seq", nowEventCode);
                return true;
            }
            )).
            SetCallback(ApiEventApplicantEvent1Callback));
        }
        // The check pop-up closes whether or not an application was sent.
        closeEventGameCheckpop();
    }

    private void ApiEventApplicantEvent1Callback(MGASClient.RESULT result, string text)
    {
        Debug.LogWarning("ApiEventApplicantEvent1Callback - " + result.ToString());
        Debug.LogWarning("text - "+ text);
        if (result == MGASClient.RESULT.SUCCESS)
        {
            Debug.Log(string.Format("checkEvent1Result => {0}", text));

            JSONNode node = JSON.Parse(text);
            if (node == null) { return; }

            switch (node["PROC_STAT"].Value)
            {
                case "00":  // join rega
                    if (nowEventCode == (int)lvEventGameEvtId)
                    {

                        // Each event is tied to the game type it opens. The game type goes with
                        // the event code in setAttGameEventCode and is then downloaded or opened.
                        N_GData.instance.setAttGameEventCode(65, (int)lvEventGameEvtId);
                        nLobbyManager.downLoadOrSetGame(lvEventGameId);
                    }
                    else if (nowEventCode == 24)//빙고
                    {
                        N_GData.instance.setAttGameEventCode(13, 24);
                        nLobbyManager.downLoadOrSetGame(13);
                    }
                    else if (nowEventCode == (int)launchGameEvtId)
                    {
                        N_GData.instance.setAttGameEventCode(90, (int)launchGameEvtId);
                        nLobbyManager.downLoadOrSetGame(90);
                    }
                    else if (nowEventCode == (int)eventGameEvtId)
                    {
                        N_GData.instance.setAttGameEventCode(70, (int)eventGameEvtId);
                        nLobbyManager.downLoadOrSetGame(70);
                    }
                    else if (nowEventCode == 101)
                    {
                        // VIP events 101 and 102 open game types 70 and 67.
                        N_GData.instance.setAttGameEventCode(70, 101);
                        nLobbyManager.downLoadOrSetGame(70);
                    }
                    else if (nowEventCode == 102)
                    {
                        N_GData.instance.setAttGameEventCode(67, 102);
                        nLobbyManager.downLoadOrSetGame(67);
                    }

                    break;
                default:    // 종료
                    break;
            }

            // Cleared after any parsed reply, so clickEvent1 does nothing until nowEventCode is
            // set again.
            nowEventCode = -1;
        }
    }

    public void showNewGameEventGameDownPop()
    {
        closeEventGameCheckpop();
		// Must be set before clickEvent1, which reads it to decide whether to apply.
		nowEventCode = (int)launchGameEvtId;
        clickEvent1();
    }

    public void showEventGameDownPop()
    {
        closeEventGameCheckpop();
		// Same order as above, for the event game code.
		nowEventCode = (int)eventGameEvtId;
        clickEvent1();
    }

    private void fbNotiResult(string p_item)
    {
        Debug.Log(string.Format("fbNotiResult => {0}", p_item));

        // Any reply shows the same confirmation.
        PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_FBNOTI_MSG);
    }

    public void sendAppRequestME()
    {
        // Non-guest users send a Facebook notification to themselves through a web call, and
        // guests get the guest prompt. Both event pop-up arrays are closed afterwards.
        if (!LobbyManager.Instance.bGuest)
        {
            string appRequestURL = "http://fh.example/facebook/notifications.php?uid=" +
                          GlobalData.g_fbid + "&msg=" + StringPack.STRING_FBNOTI_SENDMSG;

            N_SimpleAPICALL.Instance.callApi(
                appRequestURL,
                fbNotiResult,
                null,
                null);
        }
        else
        {
            ButtonManager.Instance.GeustPeristalsis(null);
        }


        N_Utils.setObjActiveInArr(webPlayerEventPops, -1);
        N_Utils.setObjActiveInArr(eventPops, -1);
    }

    public void closeEventGameCheckpop()
    {
        // Closing the check pop-up restores the base lobby UI.
        nLobbyManager.baseUIChanged();
    }
    #endregion

    public void checkVipDailyBonus()
    {
        // The reply goes to ApiVIPDailyBonusReceiveCheckCallback, which sets N_AccountVip's daily
        // flags.
        AndroidManager.Instance.mgasclient.Enq(
        MGASElement.Create().
        SetController("/VIPDailyBonusReceiveCheck").
        SetParam(new MGASSetParam((MGASElement el) => {
            if (0 == GlobalData.g_iUSN || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) { return false; }
            el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken);
            return true;
        }
        )).
        SetCallback(ApiVIPDailyBonusReceiveCheckCallback));
    }

    private void ApiVIPDailyBonusReceiveCheckCallback(MGASClient.RESULT result, string text)
    {
        if (result == MGASClient.RESULT.SUCCESS)
        {
            Debug.Log(string.Format("dailyVipBonusResult => {0}", text));

            N_AccountVip.isDailyChipBonus = false;
            N_AccountVip.isDailyExpBonus = false;

            JSONNode node = JSON.Parse(text);
            if (node == null) { return; }

            // Both flags are cleared before parsing, so a reply that cannot be parsed leaves no
            // VIP bonus marked.
            if (node["List"][0]["CHIP_RECEIVE_YN"].AsInt == 0)
            {
                N_AccountVip.isDailyChipBonus = true;
                scrTopMenu.ShowNewImage(4);
            }

            if (node["List"][0]["LEVEL_POINT_RECEIVE_YN"].AsInt == 0)
            {
                N_AccountVip.isDailyExpBonus = true;
                scrTopMenu.ShowNewImage(4);
            }
        }
    }

    private void ApiEventApplicantGameCheckCallback(MGASClient.RESULT result, string text)
    {
        if (result == MGASClient.RESULT.SUCCESS)
        {
            Debug.Log(string.Format("eventGameCheckResult => {0}", text));

            JSONNode node = JSON.Parse(text);
            if (node == null) { return; }

            switch (node["PROC_STAT"].Value)
            {
                case "00":  // join rega
                    // Accepted, so the launch event pop-up opens and isEventGamePop is set.
                    nLobbyManager.setBaseUI();
                    CPopupManager.Instance.ShowPopUp("lobby/PanelGameEvent");
                    N_GData.instance.isEventGamePop = true;
                    break;
                default:    // 종료
                    // Not accepted, so the chain goes on to the level event check.
                    showNextPop("checkEventApplicant8");
                    break;
            }

            // The launch event is marked as called after any parsed reply.
            N_LobbyManager.lobbyEventCalled[(int)launchGameEvtId] = true;
        }
    }

    public void lobby_loadingEnd()
    {
        // The end of loading runs the PanelReview step, which is the monthly and limited offer
        // check.
        showNextPop("PanelReview");
    }

    public T GetChildComponent<T>(GameObject p_goObject, string p_szChildName) where T : Component
    {
        T sReturn = null;

        // Looks only under p_goObject by child name, and returns null when there is no such child
        // or component.
        Transform sChild = p_goObject.transform.FindChild(p_szChildName);
        if (sChild)
        {
            sReturn = sChild.GetComponent<T>();
        }

        return sReturn;
    }

    public void OnGCMAutoRoomEnter(string p_szMessage)
    {
        // An empty message is ignored.
        if (string.IsNullOrEmpty(p_szMessage)) { return; }

        // Backslashes are stripped before parsing so that escaped quotes in the push payload
        // become plain JSON.
        p_szMessage = p_szMessage.Replace("\\", string.Empty);

        //결과값 중 room_no가 null로 찍혀서 나와 동적으로 변수를 못받아오네요 따로 처리했습니다.
        //{"room_no":null,"game_type":"25","send_time":"2014-06-26 09:30:24"}
        Debug.Log(string.Format("OnGCMAutoRoomEnter => {0}", p_szMessage));

        JSONNode node = JSON.Parse(p_szMessage);
        if (node != null)
        {
            // Missing keys leave these values empty. An empty room or game type ends the method
            // after any event call.
            string room_no = string.Empty;
            string game_type = string.Empty;
            string send_time = string.Empty;
            string sz_eventcode = string.Empty;
            string sz_senderId = string.Empty;

            JSONNode tNode = node["room_no"];
            if (tNode != null)
            {
                room_no = tNode.Value;
            }

            tNode = node["game_type"];
            if (tNode != null)
            {
                game_type = tNode.Value;
            }

            tNode = node["send_time"];
            if (tNode != null)
            {
                send_time = tNode.Value;
            }

            tNode = node["senderId"];
            if (tNode != null)
            {
                sz_senderId = tNode.Value;
            }

            tNode = node["eventCode"];
            if (tNode != null)
            {
                sz_eventcode = tNode.Value;
                Debug.Log("sz_eventcode ##### " + sz_eventcode);

                AndroidManager.Instance.mgasclient.Enq(
                    MGASElement.Create().
                    SetController("/GcmEventCall").
                    SetParam(new MGASSetParam((MGASElement el) => {
                        if (0 == GlobalData.g_iUSN || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) { return false; }
                        // The event code goes into the URI after the user number and token.
                        el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken).AddURiParam(sz_eventcode);
                        return true;
                    }
                    )).
                    SetCallback(ApiGcmEventCallCallback));
            }

            Debug.Log("Robin Game Room room_no : " + room_no);
            Debug.Log("Robin Game Room game_type : " + game_type);
            Debug.Log("Robin Game Room send_time : " + send_time);
            Debug.Log(" sz_senderId  " + sz_senderId);

            // Both a room and a game type are needed to join. An eventCode by itself only triggers
            // the /GcmEventCall request above.
            if (string.IsNullOrEmpty(room_no) || string.IsNullOrEmpty(game_type)) { return; }

            // ushort.Parse and byte.Parse throw on text that is not a number in range (0..65535
            // and 0..255).
            ushort tTableNo = ushort.Parse(room_no);
            byte tGameType = byte.Parse(game_type);

            // Invites expire one hour after send_time. For example, sent at 09:30 and opened at
            // 10:31 by getNPUTCTime, the invite is dropped. send_time is compared as parsed, with
            // no zone conversion.
            DateTime dt = DateTime.Parse(send_time);
            DateTime dt2 = dt.AddHours(1);
            if(AndroidManager.Instance.mgasclient.getNPUTCTime() > dt2)
            {
                Debug.Log("OnGCMAutoRoomEnter : time out 1 hour...");
                return;
            }

            AndroidManager.Instance.mgasclient.Enq(
                MGASElement.Create().
                SetController("/GameInviteJoinReward").
                SetParam(new MGASSetParam((MGASElement el) => {
                    if (0 == GlobalData.g_iUSN || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) { return false; }
                    // The sender id is passed along as sender_usn.
                    el.AddBodyParam("usn", GlobalData.g_iUSN).AddBodyParam("login_token", GlobalData.g_strLoginToken).AddBodyParam("sender_usn", sz_senderId);
                    return true;
                }
                )).
                SetCallback(ApiGameInviteJoinRewardCallback));

            // A game type with no lobby slot stops here, after the join reward has already been
            // requested.
            int targetGameIndex = N_LobbyManager.getLobbyGameIndexByGameType(tGameType);
            if (targetGameIndex == -1) return;

            // A blocking toast covers the wait for the invited game's download.
            blockedToast = PopupManager.Instance.showBlockedToastMsg("Wait For Join Game ", 1);

            // Kept for enterTheInvitedRoom, which joins the room once the invited game's download
            // has finished.
            _bGCMGameType = tGameType;
            _uGCMTableNo = tTableNo;
            // Starts the download for the invite, using the game type and its lobby index.
            nLobbyManager.downloadForInvite(tGameType, targetGameIndex);
        }
    }

    private void OnDestroy()
    {
        // The waiting toast is removed if the lobby is destroyed first.
        if (blockedToast != null)
        {
            Destroy(blockedToast);
        }
    }

    private byte _bGCMGameType;
    private ushort _uGCMTableNo;
    private void enterTheInvitedRoom()
    {
        InviteJoinGameRoom(_bGCMGameType, _uGCMTableNo);
    }

    private void ApiGameInviteJoinRewardCallback(MGASClient.RESULT result, string text)
    {
        Debug.Log("inviteRecieverRewardResult => " + text);
    }

    public void ApiGcmEventCallCallback(MGASClient.RESULT result, string text)
    {
        if (result == MGASClient.RESULT.SUCCESS)
        {
            Debug.Log("gcmeventResponse => " + text);
        }
        else
        {
            Debug.Log("gcmeventfail");
        }
    }

    public void InviteJoinGameRoom(byte p_gameType, ushort p_roomNo)
    {
        Debug.Log(string.Format("InviteJoinGameRoom => {0}, {1}", p_gameType, p_roomNo));

        // bConnectType 2 marks an invite join. The room number is used as the table option number
        // and as iEnterRoomNo, and the reply is handled by the LMSC_M_TABLEINFO_RES handler.
        LobbyManager.Instance.bGameType = p_gameType;
        LobbyManager.Instance.bConnectType = 2;

        LMCS_MTableInfoReq reqPck = new LMCS_MTableInfoReq();

        reqPck.bSINo = p_gameType;
        reqPck.wTalbeOptionNo = p_roomNo;
        reqPck.isBotPlayer = 0;
        LobbyManager.Instance.iEnterRoomNo = p_roomNo;

        NetworkManager.SendPacketToLobby(reqPck);
    }

    public void refreshBuddyList() {
    }

    #region Quest
    public void OnUpdateQuestList() {
        bool bOn = false;
        // Quest indices are 1-based, from 1 to QuestCount. The first completed quest turns the
        // marker on.
        for( int i = 0, iEnd = QuestManager.Instance.QuestCount; i < iEnd; ++i )
        {
            QuestList quest = QuestManager.Instance.FindQuestIndex( i+1 );
            if( null == quest ) continue;

            if( quest.bComplete == true )
            {
                bOn = true;
                break;
            }
        }

        if( bOn == true )
        {
            scrTopMenu.ShowNewImage( 0 );
        }
        else
        {
            scrTopMenu.HideNewImage( 0 );
        }

        // VIP levels 1 and 2 complete quests 93 and 94.
        if (GlobalData.userVipLv >= 1)
        {
            QuestManager.Instance.CheckCompleteQuest(93, 1);
        }

        if (GlobalData.userVipLv >= 2)
        {
            QuestManager.Instance.CheckCompleteQuest(94, 1);
        }
    }
    #endregion

    #region game asset down gift
    void initDownCoinObjs()
    {
        // The reply goes to ApiGameDownloadInfo, which turns each game's coin marker on or off.
        AndroidManager.Instance.mgasclient.Enq(
            MGASElement.Create().
            SetController("/GameDownloadInfo").
            SetParam(new MGASSetParam((MGASElement el) => {
                if (0 == GlobalData.g_iUSN || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) { return false; }
                el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken);
                return true;
            }
            )).
            SetCallback(ApiGameDownloadInfo));
    }

    private void requestAssetDownGift()
    {
        int targetGameIndex = N_LobbyManager.getLobbyGameIndexByGameType(LobbyManager.Instance.bGameType);
        // The gift is requested only while the game's new-coin marker is on. The index is saved
        // for the callback to hide that marker.
        if (targetGameIndex >= 0 && nLobbyManager.isCoinObjActive(targetGameIndex))
        { //신규 마크가 있을 때만, 최초 진입 시 다운로드된 데이터가 있으면 신규 표시 하지 않는다.
            tCoinObjId = targetGameIndex;
            AndroidManager.Instance.mgasclient.Enq(
                MGASElement.Create().
                SetController("/GameDownloadInfo").
                SetParam(new MGASSetParam((MGASElement el) => {
                    if (0 == GlobalData.g_iUSN || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) { return false; }
                    el.AddBodyParam("usn", GlobalData.g_iUSN).AddBodyParam("login_token", GlobalData.g_strLoginToken).AddBodyParam("game_type", (int)LobbyManager.Instance.bGameType);
                    return true;
                }
                )).
                SetCallback(ApiGameDownloadInfoCallback));
        }
        else
        {
            // Otherwise the marker for that index is hidden.
            nLobbyManager.showCoinObj(targetGameIndex, false);
        }
    }

    /// <summary>
    /// Lobby index saved by requestAssetDownGift for its callback. A second request made before the
    /// reply overwrites it.
    /// </summary>
    private int tCoinObjId = 0;
    private void ApiGameDownloadInfoCallback(MGASClient.RESULT result, string text)
    {
        if (result == MGASClient.RESULT.SUCCESS)
        {
            Debug.Log(string.Format("gameDownGiftResult => {0}", text));

            JSONNode node = JSON.Parse(text);
            if (node == null) { return; }

            switch (node["PROC_STAT"].Value)
            {
                // 00 grants the reward: a toast is shown, new icon 1 lights up and the coin marker
                // is hidden. Other codes change nothing.
                case "00":
                    PopupManager.Instance.showToastMsg(StringPack.STRING_ASSETDOWN_REWARD, 1);
                    nLobbyManager.showNewIcon(1, true);
                    nLobbyManager.showCoinObj(tCoinObjId, false);
                    break;
                default:    // 종료
                    break;
            }
        }
    }

    private void ApiGameDownloadInfo(MGASClient.RESULT result, string text)
    {
        if (result == MGASClient.RESULT.SUCCESS)
        {
            Debug.Log(string.Format("gameDownInfoResult => {0}", text));

            JSONNode node = JSON.Parse(text);
            if (node == null) { return; }

            switch (node["Result"]["PROC_STAT"].Value)
            {
                case "00":
                    // Each list entry is matched to a lobby slot, and game types with no slot are
                    // skipped.
                    for (int i = 0; i < node["List"].Count; i++)
                    {
                        // A DOWNLOAD_YN of 0 means the game has not been downloaded yet, so its
                        // coin marker is shown.
                        int tGameType = System.Convert.ToInt32((string)node["List"][i]["GAME_TYPE"]);
                        int tDownInfo = System.Convert.ToInt32((string)node["List"][i]["DOWNLOAD_YN"]);

                        int targetGameIndex = N_LobbyManager.getLobbyGameIndexByGameType(tGameType);
                        if (targetGameIndex >= 0)
                        {
                            // A tDownInfo of 0 shows the marker, and any other value hides it.
                            nLobbyManager.showCoinObj(targetGameIndex, tDownInfo == 0);
                        }
                    }
                    break;
                default:    // 종료
                    break;
            }
        }
    }
    #endregion

    // 버튼 연타시 팅기는 현상 방지
    public void EnableButton(UIButton _button)
    {
        // Re-enables the button one second later, so fast repeated taps cannot fire it again
        // meanwhile.
        StartCoroutine("OnEnableButton", _button);
    }

    /// <summary>
    /// Raises the enable button event.
    /// </summary>
    /// <returns>The enable button.</returns>
    /// <param name="_button">Button.</param>
    private IEnumerator OnEnableButton(UIButton _button)
    {
        // Only re-enables the button after one second. This method never disables it.
        yield return new WaitForSeconds(1.0f);
        _button.isEnabled = true;
    }

    private void tempCallBack()
    {
        if (blockedToast != null)
        {
            Destroy(blockedToast);
        }
    }

    public void SetFinished()
    {
        
        // The blind list request always goes first. Game types 1 and 2 then also try the download
        // gift.
        getGameBlindList();
        // Only game types 1 and 2 try the download gift after the blind list request.
        if (LobbyManager.Instance.bGameType == 1 || LobbyManager.Instance.bGameType == 2)
        {
            requestAssetDownGift();
        }
    }

    /// <summary>
    /// Request index for the blind list. Only the socket reply handler increments it.
    /// </summary>
    private uint blindListSeq = 0;

    private void getGameBlindList()
    {
        LMCS_M_BLINDLIST_GET_REQ _lmsc = new LMCS_M_BLINDLIST_GET_REQ();
        _lmsc.HWord = FPPacket_LSMC.HPD_MOBILE;
        _lmsc.LWord = FPPacket_LSMC.LMCS_M_BLINDLIST_GET_REQ_TAG;
        _lmsc.dwReqIndex = blindListSeq;
        _lmsc.bGameType = LobbyManager.Instance.bGameType;

        NetworkManager.SendPacketToLobby(_lmsc);
        // A loading cover is added with each request.
        PopupManager.Instance.AddLoading();

        // Started by name so that either response path can stop it with
        // StopCoroutine("loadingInterval"). If no response arrives in time, the loading cover is
        // cleared and a weak-network toast is shown.
        StartCoroutine("loadingInterval");
    }

    private IEnumerator loadingInterval()
    {
        // Runs its body only if no reply stopped it within ClientInfo.loadingIntervalTime seconds.
        yield return new WaitForSeconds(ClientInfo.loadingIntervalTime);

        PopupManager.Instance.ClearLoading();
        PopupManager.Instance.showToastMsg(StringPack.STRING_WEAK_NETWORK, 1);
    }

    private void ApiGameServerBlindCallback(MGASClient.RESULT result, string text)
    {
        PopupManager.Instance.DeleteLoading();
        StopCoroutine("loadingInterval");
        //게임에 이벤트 파라메터가 있으므로 이벤트 오픈 빼고 그냥 다운로드만
        DataManager.Instance.DownloadTableData((MD_CLIENTTYPE_ID)LobbyManager.Instance.bGameType);

        if (result == MGASClient.RESULT.SUCCESS)
        {
            Debug.Log(string.Format("gameBlindListResult => {0}", text));

            JSONNode node = JSON.Parse(text);
            if (node == null) { return; }

            switch (node["Result"]["PROC_STAT"].Value)
            {
                case "00":
                    // Game type 14 is left out of the direct event join and falls through to the
                    // ordinary list.
                    if (N_GData.instance.getAttGameEventCode(LobbyManager.Instance.bGameType) > 0
                        && LobbyManager.Instance.bGameType != 14)
                    {
                        //이벤트가 리가면서 볼링게임이 아니면 무조건 입장
                        JSONNode lowestBlind = N_gameServerConnector.getBlindStep(JSON.Parse(text), 0);

                        if (lowestBlind != null)
                        {
                            FindObjectOfType<N_gameServerConnector>().connectGame(
                                Convert.ToInt32(lowestBlind["BLIND_OPTION_NO"].Value));
                        }
                    }
                    else if (LobbyManager.Instance.bGameType == 12 && nLobbyManager.isBJEventClick)
                    {
                        nLobbyManager.isBJEventClick = false;
                        int blindStep = -1;

                        JSONNode decidedStep = null;

                        // Chip bands for the blackjack event click: under 1,000 the user picks a
                        // table from the list; under 1,000,000 is step 0; under 10,000,000 is step
                        // 1; under 100,000,000 is step 2; anything else is step 3. For example,
                        // 2,500,000 chips gives step 1.
                        if (GlobalData.g_lTotAccount < 1000)
                        {
                            nBlindList.gameObject.SetActive(true);
                            nBlindList.SetCasinoPop(text);
                        }
                        else if (GlobalData.g_lTotAccount < 1000000)
                        {
                            blindStep = 0;
                        }
                        else if (GlobalData.g_lTotAccount < 10000000)
                        {
                            blindStep = 1;
                        }
                        else if (GlobalData.g_lTotAccount < 100000000)
                        {
                            blindStep = 2;
                        }
                        else
                        {
                            blindStep = 3;
                        }

                        if (blindStep >= 0)
                        {
                            decidedStep = N_gameServerConnector.getBlindStep(JSON.Parse(text), blindStep);
                            if (decidedStep != null)
                            {
                                FindObjectOfType<N_gameServerConnector>().connectGame(
                                    Convert.ToInt32(decidedStep["BLIND_OPTION_NO"].Value));
                            }
                        }
                    }
                    else if (LobbyManager.Instance.bGameType == 1 && nLobbyManager.isBJEventClick)
                    {
                        nLobbyManager.isBJEventClick = false;
                        int blindStep = -1;

                        JSONNode decidedStep = null;

                        if (GlobalData.g_lTotAccount < 1000)
                        {
                            nBlindListHoldem.gameObject.SetActive(true);
                            nBlindListHoldem.SetCasinoPop(text);
                        }
                        else if (GlobalData.g_lTotAccount < 1000000)
                        {
                            blindStep = 0;
                        }
                        else if (GlobalData.g_lTotAccount < 10000000)
                        {
                            blindStep = 1;
                        }
                        else if (GlobalData.g_lTotAccount < 100000000)
                        {
                            blindStep = 2;
                        }
                        else
                        {
                            blindStep = 3;
                        }

                        if (blindStep >= 0)
                        {
                            decidedStep = N_gameServerConnector.getBlindStep(JSON.Parse(text), blindStep);
                            if (decidedStep != null)
                            {
                                FindObjectOfType<N_gameServerConnector>().connectGame(
                                    Convert.ToInt32(decidedStep["BLIND_OPTION_NO"].Value));
                            }
                        }
                    }
                    else if (N_GData.instance.bg_goldenBall_step >= 0) {
                        JSONNode assignStep = N_gameServerConnector.getBlindStep(JSON.Parse(text), N_GData.instance.bg_goldenBall_step);
                        if (assignStep != null)
                        {
                            FindObjectOfType<N_gameServerConnector>().connectGame(
                                Convert.ToInt32(assignStep["BLIND_OPTION_NO"].Value));
                        }

                        N_GData.instance.bg_goldenBall_step = -1;
                    }
                    else if (LobbyManager.Instance.bGameType == 1)
                    {
                        nBlindListHoldem.gameObject.SetActive(true);
                        nBlindListHoldem.SetCasinoPop(text);
                    }
                    else
                    {
                        nBlindList.gameObject.SetActive(true);
                        nBlindList.SetCasinoPop(text);
                    }

                    break;
                default:    // 종료
                    break;
            }
        }
        else
        {
            // Any failed call re-requests the blind list over the lobby socket, which also
            // restarts the loading timeout.
            getGameBlindList();
        }
    }

    private void ApiNotificationCallback(MGASClient.RESULT result, string text)
    {
        if (result == MGASClient.RESULT.SUCCESS)
        {
            JSONNode node = JSON.Parse(text);
            Debug.Log("CBApiNotificationInfo1 node:" + text);
            if (node["Result"]["PROC_STAT"].Value.Equals("00"))
            {
                Debug.Log("CBApiNotificationInfo2 ");
                // Every list entry is checked, and only entries with NEW_YN 1 go further.
                for (int i = 0; i < node["List"].Count; ++i)
                {
                    Debug.Log("CBApiNotificationInfo3");
                    if (node["List"][i]["NEW_YN"].AsInt == 1)
                    {
                        Debug.Log("CBApiNotificationInfo4 ");
                        int target = -1;
                        // Only QUEST and GIFT types light a marker. GIFT also shows the gift box
                        // icon.
                        if (node["List"][i]["NEW_TYPE"].Value.Equals("QUEST"))
                        {
                            target = 0;
                        }
                        else if (node["List"][i]["NEW_TYPE"].Value.Equals("GIFT"))
                        {
                            target = 1;
                        }
                        else
                        {
                            continue;
                        }

                        if (target == 1)
                        {
                            nLobbyManager.showNewIcon(1, true);
                        }

                        // QUEST lights image 0 and GIFT lights image 1.
                        scrTopMenu.ShowNewImage(target);
                    }
                }
            }
        }
    }

    public void DailyCheckCallback(LMSC_ATTENDANCE_INFO_RES pck)
    {
        // Starts false, so only a bonus that is actually shown keeps the later pop-ups from
        // appearing on top of it.
        isDailyActive = false;
        Infopacket = pck;

        // bResult 0: the panel opens if today's bonus is not yet taken; otherwise only the bonus
        // button shows.
        if (Infopacket.bResult == 0)
        {
            if (!LobbyManager.Instance.bDailyBonus)
            {
                isDailyActive = true;
                ShowDailyBonus(Infopacket);
            }
            else
            {
                if (goBonusButton)
                {
                    goBonusButton.SetActive(true);
                }
            }
        }
        else if (Infopacket.bResult == 22) //  "00": "PROC_STAT":-1, "ResultCode":22 -> 로비  오늘 매일 접속자 보상은 받았음
        {
            LobbyManager.Instance.bDailyBonus = true;

            if (goBonusButton)
            {
                goBonusButton.SetActive(false);
            }

            // Today's reward is taken or the result is something else, so the lobby music starts.
            sndPlayer.playBGMFadeIn(1);
        }
        else
        {
            sndPlayer.playBGMFadeIn(1);
        }

        Debug.Log(string.Format(
            "+++ isReviewPopped {0}, prev login scene : {1}, total account over 30000 : {2}\n({3} - ({4} + {5})) - {6} >= {7} ? {8}\nisDailyActive : {9}",
            N_GData.instance.isReviewPopped,
            SceneManager.Instance._eSceneStatePrev == SceneManager.eScene.Login,
            GlobalData.g_lTotAccount > 30000L,
            GlobalData.g_lTotAccount, N_GData.instance.reviewConditionBoughtMoney, N_GData.instance.reviewConditionBonusMoney,
            N_GData.instance.reviewConditionFirstMoney, N_GData.instance.reviewConditionFirstMoney,
            GlobalData.g_lTotAccount - (N_GData.instance.reviewConditionBoughtMoney + N_GData.instance.reviewConditionBonusMoney) - N_GData.instance.reviewConditionFirstMoney >= N_GData.instance.reviewConditionFirstMoney,
            isDailyActive));

        // The first branch records the new VIP level once, and on that call the review and top-up
        // checks are skipped.
        if (!isDailyActive && GlobalData.userVipLv != N_LobbyManager.lobbyEventCalledVipLv)
        {   //이벤트 습득후 레벨업 체크 타이밍 입장후 일일 보너스가 있었는지 검사
            N_LobbyManager.lobbyEventCalledVipLv = GlobalData.userVipLv;
        }
        else if (GlobalData.g_bLevel >= 2 && !isDailyActive && !N_GData.instance.isReviewPopped && SceneManager.Instance._eSceneStatePrev != SceneManager.eScene.Login
            && SceneManager.Instance._eSceneStatePrev != SceneManager.eScene.CasinoLobby && GlobalData.g_lTotAccount > 30000L
            && GlobalData.g_lTotAccount - (N_GData.instance.reviewConditionBoughtMoney + N_GData.instance.reviewConditionBonusMoney) - N_GData.instance.reviewConditionFirstMoney >= N_GData.instance.reviewConditionFirstMoney)
        {
            N_GData.instance.isReviewPopped = true;
            CPopupManager.Instance.ShowPopUp("lobby/PanelReview");
        }
        else if (popupChkPck.bResult != 0 && GlobalData.g_lTotAccount < 10000L && LobbyManager.Instance.checkShowFacebookSharePopup && !LobbyManager.Instance.bGuest)
        {
            LobbyManager.Instance.checkShowFacebookSharePopup = false;

            AndroidManager.Instance.mgasclient.Enq(
                MGASElement.Create().
                SetController("/FacebookShareCheck").
                SetParam(new MGASSetParam((MGASElement el) => {
                    if (0 == GlobalData.g_iUSN || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) { return false; }
                    el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken);
                    return true;
                }
                )).
                SetCallback(ApiFacebookShareCheck));
        }
        else if (popupChkPck.bResult != 0 && GlobalData.g_lTotAccount < 10000L && LobbyManager.Instance.bGuest
            && !N_GData.instance.AdmobPopupCheck)
        {
            // Guests under 10,000 chips get the free top-up once while AdmobEventActive is 0, and
            // showing it sets AdmobPopupCheck.
            if (N_GData.instance.AdmobEventActive == 0)
            {
                N_GData.instance.AdmobPopupCheck = true;

                nLobbyManager = FindObjectOfType<N_LobbyManager>();
                nLobbyManager.showTopupFree();
            }
        }
        else if (popupChkPck.bResult != 0 && GlobalData.g_lTotAccount < 10000L && !LobbyManager.Instance.checkShowFacebookSharePopup && !LobbyManager.Instance.bGuest
            && N_GData.instance.AdmobPopupCheck)
        {
            // Non-guest users without the share flag get the top-up while AdmobPopupCheck is true,
            // and showing it resets the flag.
            if (N_GData.instance.AdmobEventActive == 0)
            {
                N_GData.instance.AdmobPopupCheck = false;
                nLobbyManager = FindObjectOfType<N_LobbyManager>();
                nLobbyManager.showTopupFree();
            }
        }

        // With no daily panel open, the beginner attendance button is refreshed now.
        if (!isDailyActive)
        {
            checkBeginnerAttendanceEventWithOutPopup();
        }

        // The lucky chip store also opens for users who invited three or more friends, on a 50%
        // roll, on the non-ordered path.
        if (popupChkPck.bResult != 0 && !isDailyActive && N_GData.instance.gcmInvitedFriendCount >= 3 &&
            SceneManager.Instance._eSceneStatePrev != SceneManager.eScene.Login &&
            SceneManager.Instance._eSceneStatePrev != SceneManager.eScene.CasinoLobby &&
            nLobbyManager.isVisibleLuckyChipBoxConditional && UnityEngine.Random.Range(0.0f, 1.0f) <= 0.5f)
        {
            PopupManager.Instance.showStoreWithMode(5);
        }
    }

    private void OnOkLeadingWritingReview()
    {

        PlayerPrefs.SetInt("isReviewed", 1);
        WebManager.Instance.OpenURL(ClientInfo.Instance._client_info.BASIC_INFO[0].apple_market);
    }

    public void showNextPop(string objName)
    {
        // Event and review choices depend on the user level, so the call is retried through the
        // wait coroutine until the level is set.
        if (!GlobalData.isUserLvSetted)
        {
            StartCoroutine(waitForUserLvInitEventPro(objName));
            return;
        }

        Debug.LogWarning("###################### prev scene state = " + SceneManager.Instance._eSceneStatePrev);
        // If the bonus is not taken yet, this name does nothing more, and the bonus panel drives
        // what follows.
        if (objName == "PanelDailyBonus")
        {
            Debug.Log("PanelDailyBonus !!!!!!!!! $$$$$$$$$$$$$ ");
            if (LobbyManager.Instance.bDailyBonus)
            {
                // The bonus is already taken, so the chain goes on to the PanelReview step.
                showNextPop("PanelReview");
            }
        }

        else if (objName == "beginnerAttendanceEvent")
        {
            // Step names map to checks: beginnerAttendanceEvent runs the attendance check,
            // facebookShareEvent the share check, eventGame the launch event, the
            // checkEventApplicant names the event checks, and PanelReview the monthly offer check.
            // Any other name only refreshes the offer buttons below.
            checkBeginnerAttendanceEvent();
        }
        else if (objName == "facebookShareEvent")
        {
            // false here means no guest prompt follows the share check.
            checkFacebookShareEvent(false);
        }
        else if (objName == "eventGame")
        {
            checkEventGame();
        }
        else if (objName == "checkEventApplicant8")
        {
            checkEventApplicant((int)lvEventGameEvtId);
        }
        else if (objName == "checkEventApplicant7")
        {
            checkEventApplicant(7);
        }
        else if (objName == "checkEventApplicant10")
        {
            checkEventApplicant(10);
        }

        else if (objName == "checkEventApplicantHero")
        {
            checkEventApplicant(100);
        }
        else if (objName == "PanelReview")
        {
            checkMonthlyEvent();
        }

        // Button rule: the starter offer button shows during its 30 minutes; otherwise the limited
        // button shows during its own 15 minutes. The two buttons are never both shown.
        if (N_StarterStore.isOfferOpenedTime30M())
        {
            goStaterOfferButton.SetActive(true);
        }
        else
        {
            goStaterOfferButton.SetActive(false);

            if (LimmitedOfferPop.isOfferOpenedTime15M())
            {
                goLimmitedButton.SetActive(true);
            }
            else
            {
                goLimmitedButton.SetActive(false);
            }
        }
    }

    #region Beginner Attendance Event
    private void checkBeginnerAttendanceEvent()
    {
        AndroidManager.Instance.mgasclient.Enq(
        MGASElement.Create().
        SetController("/AttendanceEventCheck").
        SetParam(new MGASSetParam((MGASElement el) => {
            if (0 == GlobalData.g_iUSN || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) { return false; }
            el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken).AddURiParam(1);
            return true;
        }
        )).
        SetCallback(ApiBeginnerAttendanceEventCheck));
    }
    public void ApiBeginnerAttendanceEventCheck(MGASClient.RESULT result, string text) {
        Debug.Log("ApiBeginnerAttendanceEvent : " + text);
        if (result == MGASClient.RESULT.SUCCESS)
        {
            JSONNode node = JSON.Parse(text);

            if ("00".Equals(node["Result"]["PROC_STAT"].Value))
            {
                // A positive USN_CHECK opens the attendance pop-up. Anything else hides the button
                // and continues with the share event.
                attendanceEventSeq = node["List"]["USN_CHECK"].AsInt;
                if (attendanceEventSeq > 0)
                {
                    CPopupManager.Instance.ShowPopUp("lobby/PanelBeginnerAttendance").GetComponent<CPopUpAttendance>().Reset(attendanceEventSeq, false);
                    return;
                }
            }
        }

        // Reached on a failed call, any other status, or no event.
        nLobbyManager.beginnerAttendanceBt.gameObject.SetActive(false);
        showNextPop("facebookShareEvent");
    }

    private void checkBeginnerAttendanceEventWithOutPopup()
    {
        // With an order table the sequence comes from the packet; otherwise the server is asked
        // for it.
        if (popupChkPck.bResult == 0)
        {
            attendanceEventSeq = popupChkPck.nUsnEventChek;
            if (attendanceEventSeq > 0)
            {
                nLobbyManager.beginnerAttendanceBt.gameObject.SetActive(true);
            }
        }
        else
        {
            AndroidManager.Instance.mgasclient.Enq(
            MGASElement.Create().
            SetController("/AttendanceEventCheck").
            SetParam(new MGASSetParam((MGASElement el) => {
                if (0 == GlobalData.g_iUSN || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) { return false; }
                el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken).AddURiParam("1");
                return true;
            }
            )).
            SetCallback(ApiBeginnerAttendanceEventCheckWithOutPopup));
        }
    }

    public void ApiBeginnerAttendanceEventCheckWithOutPopup(MGASClient.RESULT result, string text)
    {
        Debug.Log("ApiBeginnerAttendanceEvent : " + text);
        if (result == MGASClient.RESULT.SUCCESS)
        {
            JSONNode node = JSON.Parse(text);

            if ("00".Equals(node["Result"]["PROC_STAT"].Value))
            {
                attendanceEventSeq = node["List"]["USN_CHECK"].AsInt;
                if (attendanceEventSeq > 0)
                {
                    nLobbyManager.beginnerAttendanceBt.gameObject.SetActive(true);
                }
            }
        }

        // Whatever the result, the chain continues with the share event.
        showNextPop("facebookShareEvent");
    }

    public void OnClickBeginnerAttendanceEvent() {
        AudioManager.Instance.SetSound(63);
        // Opened from the button with true as Reset's second argument, while the login path passes
        // false.
        CPopupManager.Instance.ShowPopUp("lobby/PanelBeginnerAttendance").GetComponent<CPopUpAttendance>().Reset(attendanceEventSeq, true);
    }
    #endregion

    #region facebook share event
    //		0 : 이벤트 대상, 이벤트 시나리오 참고
    //		다 : 이벤트 종료 (이미 진행 또는 대상자가 아님)
    //		1 : 실행 실패 (이벤트가 실행중이나 대상자가 아닌 경우)
    //		2 : 실행 오류 (이벤트 참여중, 시스템 오류)
    //
    //페이스북 환경에 대한 고려나, 이벤트 기간 만료에 대한 고려는 불필요 함.

    private void checkFacebookShareEvent(bool p_isAttActiveFBGuestPeristalsis)
    {
        // With an order table the share pop-up is run as slot 3 of checkNextPopup, so this path
        // returns at once.
        if (popupChkPck.bResult == 0) return;
        // Saved for ApiFacebookShareCheck, which reads it when the reply arrives.
        isAttActiveFBGuestPeristalsis = p_isAttActiveFBGuestPeristalsis;
		Debug.Log("checkFacebookShareEvent ::: " + GlobalData.g_lTotAccount + " < 10000 is prev login scene ? " + (SceneManager.Instance._eSceneStatePrev == SceneManager.eScene.Login) + " is offered? " + LobbyManager.Instance.checkShowFacebookSharePopup);
        // Same share rule as slot 3: under 10,000 chips, not a guest, and either arrival from
        // login or the share flag.
        if (GlobalData.g_lTotAccount < 10000L &&
            (SceneManager.Instance._eSceneStatePrev == SceneManager.eScene.Login || LobbyManager.Instance.checkShowFacebookSharePopup)
            && !LobbyManager.Instance.bGuest)
        {
            LobbyManager.Instance.checkShowFacebookSharePopup = false;

            AndroidManager.Instance.mgasclient.Enq(
                MGASElement.Create().
                SetController("/FacebookShareCheck").
                SetParam(new MGASSetParam((MGASElement el) => {
                    if (0 == GlobalData.g_iUSN || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) { return false; }
                    el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken);
                    return true;
                }
                )).
                SetCallback(ApiFacebookShareCheck));
        }
        else if (GlobalData.g_lTotAccount < 10000L && LobbyManager.Instance.bGuest
            && !N_GData.instance.AdmobPopupCheck)
        {
            // These top-up branches show the pop-up and do not continue the chain here.
            if (N_GData.instance.AdmobEventActive == 0)
            {
                N_GData.instance.AdmobPopupCheck = true;

                N_LobbyManager nLobby = FindObjectOfType<N_LobbyManager>();
                nLobby.showTopupFree();
            }
        }
        else if (GlobalData.g_lTotAccount < 10000L && !LobbyManager.Instance.checkShowFacebookSharePopup && !LobbyManager.Instance.bGuest
            && N_GData.instance.AdmobPopupCheck)
        {
            if (N_GData.instance.AdmobEventActive == 0)
            {
                N_GData.instance.AdmobPopupCheck = false;
                N_LobbyManager nLobby = FindObjectOfType<N_LobbyManager>();
                nLobby.showTopupFree();
            }
        }
        else
        {
            // No share or top-up case applies, so the chain goes to the launch event check.
            checkEventGame();
        }

        // Cleared on every path, so the share check runs at most once per request flag.
        LobbyManager.Instance.checkShowFacebookSharePopup = false;
    }

    public void onCloseFBGuestPeristalsis()
    {
        // Continues the chain with the launch event check.
        checkEventGame();
    }

    private void ApiFacebookShareCheck(MGASClient.RESULT result, string text)
    {
        if (result == MGASClient.RESULT.SUCCESS)
        {
            Debug.Log("ApiFacebookShareCheck - " + text);
            JSONNode node = JSONNode.Parse(text);
            if (node["Result"]["PROC_STAT"].Value.Equals("00") && node["List"]["SHARE_CHECK"].AsInt == 1)
            {
                CPopupManager.Instance.ShowPopupFacebookShareEvent(node["List"]["ITEM_CNT"].AsInt, node["List"]["ITEM_QTY"].AsLong);
                isShareEventOpened = true;
                return;
            }
        }

        // A guest sees the guest prompt once per check and then goes on to the event game check. A
        // logged-in user goes straight on.
        if (LobbyManager.Instance.bGuest && isAttActiveFBGuestPeristalsis)
        {	//게스트 끈질김
            isAttActiveFBGuestPeristalsis = false;
            // The guest prompt receives this object.
            ButtonManager.Instance.GeustPeristalsis(gameObject);
        }
        else
        {
            checkEventGame();
        }
    }
    #endregion
    #region cash shop pop
    private void checkMonthlyEvent()
    {
        float randomCheck = UnityEngine.Random.Range(0.0f, 1.0f);

        // Without the premium conditions the limited offer is tried. Otherwise the server is asked
        // whether the monthly package was bought, and buyers get the limited offer instead.
        if (!LimmitedOfferPop.isPremiumOpenTime24H() ||
            randomCheck < 0.5f ||
            SceneManager.Instance._eSceneStatePrev != SceneManager.eScene.Login ||
            GlobalData.g_lTotAccount >= 100000L ||
            GlobalData.g_bLevel < 5)
        {
            checkLimmitedOffer();
        }
        else
        {
            AndroidManager.Instance.mgasclient.Enq(
            MGASElement.Create().
            SetController("Payment/PaymentMonthCheck").
            SetParam(new MGASSetParam((MGASElement el) =>
            {
                if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) { return false; }
                el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken);
                return true;
            }
            )).
            SetCallback((MGASClient.RESULT result, string text) =>
            {
                if (result == MGASClient.RESULT.SUCCESS)
                {
                    Debug.Log("PaymentMonthCheck - " + text);
                    JSONNode node = JSONNode.Parse(text);
                    // Any failed or unparsed reply falls back to the limited offer check.
                    if (node["List"] != null && node["List"]["PAYMENT_CHK"] != null && node["List"]["PAYMENT_CHK"].AsBool)
                        GlobalData.g_bMonthlyPackageBoughtUser = true;

                    // Non-buyers see the monthly membership pop-up and its show time is saved.
                    // Buyers fall back to the limited offer.
                    if (!GlobalData.g_bMonthlyPackageBoughtUser)
                    {
                        CPopupManager.Instance.ShowPopUp("lobby/PanelEventMonthlyMem");
                        LimmitedOfferPop.setPremiumOpenTime();
                    }
                    else
                    {
                        checkLimmitedOffer();
                    }
                }
                else { checkLimmitedOffer(); }
            }));
        }
    }

    public void onShowStore()
    {
        // Closes the event check pop-up and opens the premium store.
        closeEventGameCheckpop();
        PopupManager.Instance.ShowPreminumStore();
    }
    #endregion
    #region LimitedOffer
    private bool checkLimmitedOffer()
    {
        // Returns true when some pop-up (limited offer, store or special offer) is shown, so
        // callers must not advance the sequence themselves.
        bool beingPopped = false;

        // The limited offer needs all of these: not shown in this run, outside its 15-minute
        // window, inside its 48-hour window, and arrival from login.
        if (!N_GData.instance.isLimmitedPopped &&
            !LimmitedOfferPop.isOfferOpenedTime15M() && LimmitedOfferPop.isOfferOpenTime48H() &&
            SceneManager.Instance._eSceneStatePrev == SceneManager.eScene.Login)
        {
            float randomCheck = UnityEngine.Random.Range(0.0f, 1.0f);
            Debug.Log("ran !!!!!!!!!!!!!~~~~~~~~~~~~ " + randomCheck);

            // A 50% roll. Either way the last-check time is saved, so a miss still waits for the
            // next 48-hour chance.
            if (randomCheck < 0.5f)
            {
                N_GData.instance.isLimmitedPopped = true;
                beingPopped = true;

                // Both the last-check time and the open time are saved before the offer shows.
                LimmitedOfferPop.setTimeOfferLastTime();
                LimmitedOfferPop.setTimeOfferOpenTime();

                PopupManager.Instance.ShowLimmitedOffer();

                return true;
            }
            else
            {
                LimmitedOfferPop.setTimeOfferLastTime();
            }
        }
        else
        {
            Debug.Log("check open or not limmited offer next chance ... (48h)");

            // Outside those conditions, the lucky chip store may open instead on a 50% roll.
            if (!isShareEventOpened && nLobbyManager.isVisibleLuckyChipBoxConditional && UnityEngine.Random.Range(0.0f, 1.0f) <= 0.5f)
            {
                PopupManager.Instance.showStoreWithMode(5);
                return true;
            }
        }

        // The special offer here serves only the non-ordered path (non-zero bResult), and only
        // when the limited offer was not shown just now.
        if (popupChkPck.bResult != 0 && !beingPopped && N_GData.instance.specialOfferCompareMoney * 0.5 > GlobalData.g_lTotAccount && UnityEngine.Random.Range(0.0f, 1f) < 0.5f)
        {
            PopupManager.Instance.ShowOffer();
            return true;
        }

        // Nothing was shown, so the caller must continue the chain itself.
        return false;
    }
    #endregion

    public void n_TimeDone()
    {
        toastMsg.showMsg(StringPack.STRING_WEAK_NETWORK);
    }

    #region GooglePlayKey, Facebook Reward Key
    /// <summary>
    /// Step order on login: share reward key first, then link reward, then the order table or the
    /// daily bonus. Each step hands on in its callback.
    /// </summary>
    public void checkFacebookShareRewardKeyAndCallDaily()
    {
        string shareKey = AndroidManager.Instance.GetFacebookShareRewardKey();

        // No saved share key, so the chain goes straight to the link reward step.
        if (string.IsNullOrEmpty(shareKey))
        {
            callReward();
            return;
        }

        AndroidManager.Instance.mgasclient.Enq(
            MGASElement.Create().
            SetController("/FacebookShare").
            SetParam(new MGASSetParam((MGASElement el) => {
                if (0 == GlobalData.g_iUSN || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) { return false; }
                el.AddBodyParam("usn", GlobalData.g_iUSN).AddBodyParam("login_token", GlobalData.g_strLoginToken).AddBodyParam("share_type", 2).AddBodyParam("share_key", shareKey); 
                return true;
            }
            )).
            SetCallback(ApiFacebookShare));
    }

    private void ApiFacebookShare(MGASClient.RESULT result, string text)
    {
        if (result == MGASClient.RESULT.SUCCESS)
        {
            JSONNode node = JSON.Parse(text);
            Debug.Log("ApiFacebookShare result is " + text);

            string resultCode = node["PROC_STAT"].Value;

            // Every outcome, including an unparsed or unknown result, ends in a popup whose OK
            // resumes the login flow, so the sequence never stalls.
            if (resultCode.Equals("00"))
            {
                // Success also lights new icon 1.
                nLobbyManager.showNewIcon(1, true);
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_CHECK_YOUR_GIFT_BOX, callDailyOrPopCheckAtFacebookShare);
                return;
            }
            else if (resultCode.Equals("21"))
            {
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_WRONG_APPROACH, callDailyOrPopCheckAtFacebookShare);
                return;
            }
            else if (resultCode.Equals("22"))
            {
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SHARE_EVENT_AVAILABLE_ONCE_A_DAY, callDailyOrPopCheckAtFacebookShare);
                return;
            }
            else if (resultCode.Equals("24"))
            {
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_INVALID_RECEIVING_REWARD_USER, callDailyOrPopCheckAtFacebookShare);
                return;
            }
            else if (resultCode.Equals("25") || resultCode.Equals("26"))
            {
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_EXPIRED_LINK, callDailyOrPopCheckAtFacebookShare);
                return;
            }
        }

        // An unparsed reply or unlisted code shows the expired-link message and still resumes the
        // chain.
        PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_EXPIRED_LINK, callDailyOrPopCheckAtFacebookShare);
    }

    public void callDailyOrPopCheckAtFacebookShare()
    {
        // With an order table the ordered sequence runs; otherwise the daily bonus path runs. A
        // null packet also takes the daily path, which reads bResult in callDaily.
        if (null != popupChkPck && popupChkPck.bResult == 0)
        {
            loginPopCheck();
        }
        else
        {
            callDaily();
        }
    }

    public void callReward()
    {
        AndroidManager.REWARD_INFO rewardInfo = AndroidManager.Instance.GetRewardKey();

        // No saved link reward, so the chain goes straight to the next step.
        if (null == rewardInfo)
        {
            callDailyOrPopCheckAtLinkReward();
            return;
        }

        AndroidManager.Instance.mgasclient.Enq(
            MGASElement.Create().
            SetController("/LinkReward").
            SetParam(new MGASSetParam((MGASElement el) => {
                if (0 == GlobalData.g_iUSN || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) { return false; }
                el.AddBodyParam("usn", GlobalData.g_iUSN).AddBodyParam("login_token", GlobalData.g_strLoginToken).AddBodyParam("reward_no", rewardInfo.rewardNo).AddBodyParam("reward_key", rewardInfo.rewardKey).AddBodyParam("reward_auth_key", rewardInfo.rewardAuthKey);
                return true;
            }
            )).
            SetCallback(ApiCallReward));
    }

    public void callDailyOrPopCheckAtLinkReward()
    {
		if (null != popupChkPck && popupChkPck.bResult == 0)
        {
            loginPopCheck();
        }
        else
        {
            callDaily();
        }
    }

    private void ApiCallReward(MGASClient.RESULT result, string text)
    {
        if (result == MGASClient.RESULT.SUCCESS)
        {
            JSONNode node = JSON.Parse(text);
            Debug.Log("ApiCallReward result is " + text);

            string resultCode = node["Result"]["PROC_STAT"].Value;
            // The result code itself, not the reward key, is stored under "rewardKey".
            PlayerPrefs.SetString("rewardKey", resultCode);

            if (resultCode.Equals("00"))
            {
                // Success also lights new icon 1.
                nLobbyManager.showNewIcon(1, true);
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_LINK_REWARD_SUCCESS, callDailyOrPopCheckAtLinkReward);
                return;
            }
            else if (resultCode.Equals("21"))
            {
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_LINK_REWARD_ERROR_21, callDailyOrPopCheckAtLinkReward);
                return;
            }
            else if (resultCode.Equals("22"))
            {
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_LINK_REWARD_ERROR_22, callDailyOrPopCheckAtLinkReward);
                return;
            }
            else if (resultCode.Equals("23"))
            {
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_LINK_REWARD_ERROR_23, callDailyOrPopCheckAtLinkReward);
                return;
            }
            else if (resultCode.Equals("24"))
            {
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_LINK_REWARD_ERROR_24, callDailyOrPopCheckAtLinkReward);
                return;
            }
            else if (resultCode.Equals("41"))
            {
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_LINK_REWARD_ERROR_41, callDailyOrPopCheckAtLinkReward);
                return;
            }
        }

        // Failures and unlisted codes show the ERROR_23 message and still resume the chain.
        PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_LINK_REWARD_ERROR_23, callDailyOrPopCheckAtLinkReward);
    }

    public void callDaily()
    {
        // The tutorial gate applies only on the non-ordered path. With an order table the same
        // check already ran in loginPopCheckPro.
        if (popupChkPck.bResult != 0 && GlobalData.g_lFPPoint == 0 && !TutorialManager.lobbyTutorialActived)
        {
            FindObjectOfType<TutorialManager>().showFirstTutorialUI();
            return;
        }

        Debug.Log("Robin Daily Bonus Bug Test 1 : " + LobbyManager.Instance._iDaily);
        Debug.Log("Robin Daily Bonus Bug Test 2 : " + LobbyManager.Instance._bDaily);
        Debug.Log("API_EVENT_DAILY_POPUP =" + GlobalData.g_iUSN);

        // Every branch makes the same request with the same flag, so _iDaily and _bDaily are only
        // logged.
        if (LobbyManager.Instance._iDaily == 1 && LobbyManager.Instance._bDaily)
        {
            AndroidManager.Instance.DailyBonusInfo();
            N_GData.instance.dailyBonusPck = 1;
        }
        else if( LobbyManager.Instance._iDaily == 0 && LobbyManager.Instance._bDaily)
        {
            AndroidManager.Instance.DailyBonusInfo();
            N_GData.instance.dailyBonusPck = 1;
        }
        else
        {
            AndroidManager.Instance.DailyBonusInfo();
            N_GData.instance.dailyBonusPck = 1;
        }
    }
    #endregion

    #region Daily Bonus UI
    private void FailedCBBlindList()
    {
        PopupManager.Instance.ClearLoading();
        PopupManager.Instance.CreatePopup_Ok("Blind Error #");
    }

    private void ShowDailyBonus(LMSC_ATTENDANCE_INFO_RES pck)
    {

        // The bonus button is hidden while the panel opens.
        if (goBonusButton)
        {
            goBonusButton.SetActive(false);
        }

        if (panelDailyBonus)
        {
            Debug.Log("CasinoLobby::ShowDailyBonus(JSONNode) 1");
            // Plays sound 0, opens the panel and passes it the attendance packet by SendMessage.
            sndPlayer.playSound(0);
            Debug.Log("CasinoLobby::ShowDailyBonus(JSONNode) 2");
            panelDailyBonus.SetActive(true);
            Debug.Log("CasinoLobby::ShowDailyBonus(JSONNode) 3");

            panelDailyBonus.SendMessage("SetDailyBonus", pck);

            Debug.Log("CasinoLobby::ShowDailyBonus(JSONNode) 4");
        }
    }

    private void RewardDailyBonus(LMSC_ATTENDANCE_REWARD_RES pck)
    {
        // The panel needs a DailyBonusResultResPck receiver.
        panelDailyBonus.SendMessage("DailyBonusResultResPck", pck);
    }

    public void OnClickDailyBonus()
    {
        // dailyBonusPck 2 sends the reply to DailyCheckCallback2, which continues the ordered
        // sequence.
        AndroidManager.Instance.DailyBonusInfo();
        N_GData.instance.dailyBonusPck = 2;
    }

    public void DailyCheckCallback2(LMSC_ATTENDANCE_INFO_RES pck)
    {
        bool beIsDailyShowed = false;
        Infopacket = pck;
        // Only a panel that opens holds the sequence. Every other case advances it.
        if (Infopacket.bResult == 0)
        {
            if (!LobbyManager.Instance.bDailyBonus)
            {
                beIsDailyShowed = true;
                ShowDailyBonus(Infopacket);
            }
            else
            {
                if (goBonusButton)
                {
                    goBonusButton.SetActive(true);
                }
                
                showNextOrderPop();
            }
        }
        else if (Infopacket.bResult == 22) // "00": "PROC_STAT":-1, "ResultCode":22 -> 로비  오늘 매일 접속자 보상은 받았음
        {
            if (goBonusButton)
            {
                goBonusButton.SetActive(false);
            }

            LobbyManager.Instance.bDailyBonus = true;

            showNextOrderPop();
        }
        else
        {
            showNextOrderPop();
        }
    }
    #endregion

    #region Limitted
    public void OnClickShowLimmited()
    {
        PopupManager.Instance.ShowLimmitedOffer();
    }
    #endregion

    #region Tutorial
    public void CheckTutorial()
    {
        Debug.Log("CasinoLobby::CheckTutorial" + GlobalData.g_bLevel);
        // Runs only when no tutorial flag has been saved yet and the user is level 1.
        if (!PlayerPrefs.HasKey("tutorial") && GlobalData.g_bLevel == 1)
        {
            OnPlayTutorial();
        }
    }

    private void OnPlayTutorial()
    {
        // GetInt returns 0 when the key is missing, so with nothing saved the result is just the
        // lobby bit.
        int iFlag = PlayerPrefs.GetInt("tutorial");
        // Sets the lobby bit and keeps any other tutorial bits already saved.
        iFlag |= (int)DEFCS.EM_UI_TUTORIAL._UI_TUTORIAL_LOBBY;

        PlayerPrefs.SetInt("tutorial", iFlag);

        if (popupTutorial)
        {
            popupTutorial.SetActive(true);
        }
    }
    #endregion

    void Update()
    {
        // Packets are taken from the queue only while the lobby is the open scene, so they wait in
        // the queue during a scene change.
        if (SceneManager.Instance.goOpenScene != gameObject) { return; }
        NetworkManager.instance.PopPacket();
    }

    void OnPacket(object pck)
    {
        Debug.Log(" #@###  OnPacket : " + pck.ToString());
        // Packet dispatch. Any type not listed here is dropped without notice.
        if (pck is LMSC_TABLEOPTION_LIST)
        {
            OnResponse(pck as LMSC_TABLEOPTION_LIST);
        }
        else if (pck is MPBT_SYS_ERROR)
        {
            MPBT_SYS_ERROR _mpbt = (pck as MPBT_SYS_ERROR);
            Debug.Log(" MPBT_SYS_ERROR dwcode : " + _mpbt.dwCode);
        }
        else if (pck is LMSC_TABLEOPTION_ADD)
        {
            OnResponse(pck as LMSC_TABLEOPTION_ADD);
        }
        else if (pck is LMSC_TABLEOPTION_CHANGE)
        {
            OnResponse(pck as LMSC_TABLEOPTION_CHANGE);
        }
        else if (pck is LMSC_GSLIST)
        {
            OnResponse(pck as LMSC_GSLIST);
        }
        else if (pck is LMSC_ADD_GS)
        {
            OnResponse(pck as LMSC_ADD_GS);
        }
        else if (pck is LMSC_DEL_GS)
        {
            OnResponse(pck as LMSC_DEL_GS);
        }
        else if (pck is LMSC_ACCOUNT_INFO)
        {
            OnResponse(pck as LMSC_ACCOUNT_INFO);
        }
        else if (pck is LMSC_ENTRANCE_NOTICE)
        {
            OnResponse(pck as LMSC_ENTRANCE_NOTICE);
        }
        else if (pck is LMSC_USER_PROFILE_RES)
        {
            OnResponse(pck as LMSC_USER_PROFILE_RES);
        }
        else if (pck is LMSC_NOTICE_SLIPPAPER)
        {
            OnResponse(pck as LMSC_NOTICE_SLIPPAPER);
        }
        else if (pck is LMBT_NOTICE_NEWTHING)
        {
            OnResponse(pck as LMBT_NOTICE_NEWTHING);
        }
        else if (pck is LMSC_SYS_ERROR)
        {
            OnResponse(pck as LMSC_SYS_ERROR);
        }
        else if (pck is LMSC_EnabelTicketRes)
        {
            OnResponse(pck as LMSC_EnabelTicketRes);
        }
        else if (pck is LMSC_M_TABLELIST_RES)
        {
            OnResponse(pck as LMSC_M_TABLELIST_RES);
        }
        else if (pck is LMSC_M_TABLEINFO_RES)
        {
            OnResponse(pck as LMSC_M_TABLEINFO_RES);
        }
        else if (pck is LMSC_M_QUEST_COMPLETE)
        {
            OnResponse(pck as LMSC_M_QUEST_COMPLETE);
        }
        else if (pck is LMBT_NOTICE_MONEYCHANGE)
        {
            OnResponse(pck as LMBT_NOTICE_MONEYCHANGE);
        }
        else if (pck is LMSC_NOTICE_JACKPOT)
        {
            OnResponse(pck as LMSC_NOTICE_JACKPOT);
        }
        else if (pck is LMSC_NOTICE_MESSAGE)
        {
            // NORMAL_TEXT is handled and ignored.
            LMSC_NOTICE_MESSAGE nMessage = (pck as LMSC_NOTICE_MESSAGE);
            switch (nMessage.bMessageCode)
            {
                // Both a block and a server shutdown end in a return to login when OK is pressed,
                // and the shutdown path opens a page first.
                case (int)NOTICEMSG_CODE.BLOCK_USER:
                    PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_GAME_BLCOK_MSG, OnBlockByServer);
                    break;
                case (int)NOTICEMSG_CODE.SYSTEM_DOWN:
                    PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYSTEM_DOWN_MSG, OnExitByServer);
                    break;
                case (int)NOTICEMSG_CODE.NORMAL_TEXT:
                    break;
            }
        }
        else if (pck is LMSC_COUPONE_CHECK_RES)
        {
            OnResponse(pck as LMSC_COUPONE_CHECK_RES);
        }
        else if (pck is LMSC_COUPONE_USE_RES)
        {
            OnResponse(pck as LMSC_COUPONE_USE_RES);
        }
        else if (pck is LMSC_M_INITIALIZE_INFO)
        {
            OnResponse(pck as LMSC_M_INITIALIZE_INFO);
        }

        else if (pck is LMSC_M_USERACCOUNT_INFO_RES)
        {
            OnResponse(pck as LMSC_M_USERACCOUNT_INFO_RES);
        }
        else if (pck is LMSC_M_GAMESERVER_INFO_RES)
        {
            OnResponse(pck as LMSC_M_GAMESERVER_INFO_RES);
        }
        else if (pck is LMSC_M_BLINDLIST_GET_RES)
        {
            OnResponse(pck as LMSC_M_BLINDLIST_GET_RES);
        }
        else if (pck is LMSC_ADEVENT_CHECK_RES)
        {
            OnResponse(pck as LMSC_ADEVENT_CHECK_RES);
        }
        else if (pck is LMSC_ADEVENT_GET_RES)
        {
            OnResponse(pck as LMSC_ADEVENT_GET_RES);
        }
        else if (pck is LMSC_ADEVENT_SET_RES)
        {
            OnResponse(pck as LMSC_ADEVENT_SET_RES);
        }
        else if (pck is LMSC_LOGIN_POPUP_CHK_RES)
        {
            OnResponse(pck as LMSC_LOGIN_POPUP_CHK_RES);
        }
        else if (pck is LMSC_ATTENDANCE_INFO_RES)
        {
            OnResponse(pck as LMSC_ATTENDANCE_INFO_RES);
        }
        else if (pck is LMSC_ATTENDANCE_REWARD_RES)
        {
            OnResponse(pck as LMSC_ATTENDANCE_REWARD_RES);
        }
        else if( pck is LMSC_TOURNAMENT_LIST_RES )
        {
            OnResponse( pck as LMSC_TOURNAMENT_LIST_RES );
        }
        else if( pck is LMSC_TOURNAMENT_REPORT_RES )
        {
            OnResponse( pck as LMSC_TOURNAMENT_REPORT_RES );
        }
        else if( pck is LMSC_TOURNAMENT_INFO )
        {
            OnResponse( pck as LMSC_TOURNAMENT_INFO );
        }
        else if( pck is LMSC_TOURNAMENT_STATE )
        {
            OnResponse( pck as LMSC_TOURNAMENT_STATE );
        }
    }

    private void OnResponse(LMSC_M_INITIALIZE_INFO packet)
    {
        // Stores the new lobby port from the init packet.
        N_GData.instance.lobbyPort = packet.wNewPort;
    }

    private void OnResponse(LMSC_M_USERACCOUNT_INFO_RES packet)
    {
        // Releases loginPopCheckInterval. It must be set before the top menu handles the packet so
        // that a waiting check does not see stale money.
        isUserMoneyInfoRecieved = true;
        scrTopMenu.OnResponse(packet);
    }

    private void OnResponse(LMSC_M_GAMESERVER_INFO_RES packet)
    {
        // Game server info goes to the connector in the scene.
        FindObjectOfType<N_gameServerConnector>().OnResponse(packet);
    }

    private void OnResponse(LMSC_M_BLINDLIST_GET_RES packet)
    {
        // Advances after every response, so the next request carries a new dwReqIndex.
        blindListSeq++;

        PopupManager.Instance.DeleteLoading();
        // Cancels the weak-network timeout started by getGameBlindList. It works only because that
        // timeout was started by name.
        StopCoroutine("loadingInterval");

        // A non-zero isForBlindType sends the blind list to the tournament, quest or new-slot
        // pop-up and skips the lobby's own table download and join.
        if (isForBlindType == 1)
        {
            CPopupManager.Instance.getTournamentListpop().OnResponse(packet);
            return;
        }
        else if (isForBlindType == 2)
        {
            CPopupManager.Instance.FindQuestWindow().GetComponent<N_QuestPopup>().OnResponse(packet);
            return;
        }
        else if (isForBlindType == 3)
        {
            CPopupManager.Instance.getNewSlotOpenPop().OnResponse(packet);
            return;
        }

        //게임에 이벤트 파라메터가 있으므로 이벤트 오픈 빼고 그냥 다운로드만 
        DataManager.Instance.DownloadTableData((MD_CLIENTTYPE_ID)LobbyManager.Instance.bGameType);

        // Only result 0 is handled. Any other result leaves the lobby as it is after the table
        // download.
        if (packet.nResult == 0)
        {
            MS_BlindInfo lowestBlind;
            // An active attendance event for this game joins the lowest blind at once, with no
            // list.
            if (N_GData.instance.getAttGameEventCode(LobbyManager.Instance.bGameType) > 0)
            {
                // Step 0 is the lowest blind.
                lowestBlind = N_gameServerConnector.getBlindStep(packet.rBlindInfo, 0);

                if (lowestBlind != null)
                {
                    FindObjectOfType<N_gameServerConnector>().connectGame(
                        (int)lowestBlind.wBlindOptionNo);
                }
            }
            else if (LobbyManager.Instance.bGameType == 12 && nLobbyManager.isBJEventClick)
            {
                nLobbyManager.isBJEventClick = false;
                int blindStep = -1;

                // Same bands as the JSON path: under 1,000 shows the list, then steps 0 to 3 at
                // each tenfold of chips. 50,000 chips gives step 0.
                if (GlobalData.g_lTotAccount < 1000)
                {
                    nBlindList.gameObject.SetActive(true);
                    nBlindList.SetCasinoPop(packet);
                }
                else if (GlobalData.g_lTotAccount < 1000000)
                {
                    blindStep = 0;
                }
                else if (GlobalData.g_lTotAccount < 10000000)
                {
                    blindStep = 1;
                }
                else if (GlobalData.g_lTotAccount < 100000000)
                {
                    blindStep = 2;
                }
                else
                {
                    blindStep = 3;
                }

                if (blindStep >= 0)
                {
                    lowestBlind = N_gameServerConnector.getBlindStep(packet.rBlindInfo, blindStep);
                    if (lowestBlind != null)
                    {
                        FindObjectOfType<N_gameServerConnector>().connectGame(
                            (int)lowestBlind.wBlindOptionNo);
                    }
                }
            }
            else if (LobbyManager.Instance.bGameType == 1 && nLobbyManager.isBJEventClick)
            {
                nLobbyManager.isBJEventClick = false;
                int blindStep = -1;

                if (GlobalData.g_lTotAccount < 1000)
                {
                    nBlindListHoldem.gameObject.SetActive(true);
                    nBlindListHoldem.SetCasinoPop(packet);
                }
                else if (GlobalData.g_lTotAccount < 1000000)
                {
                    blindStep = 0;
                }
                else if (GlobalData.g_lTotAccount < 10000000)
                {
                    blindStep = 1;
                }
                else if (GlobalData.g_lTotAccount < 100000000)
                {
                    blindStep = 2;
                }
                else
                {
                    blindStep = 3;
                }

                if (blindStep >= 0)
                {
                    lowestBlind = N_gameServerConnector.getBlindStep(packet.rBlindInfo, blindStep);
                    if (lowestBlind != null)
                    {
                        FindObjectOfType<N_gameServerConnector>().connectGame(
                            (int)lowestBlind.wBlindOptionNo);
                    }
                }
            }
            else if (N_GData.instance.bg_goldenBall_step >= 0)
            {
                // A golden ball step is used once: the join is attempted, and then the step is
                // cleared to -1 whether or not that step existed.
                lowestBlind = N_gameServerConnector.getBlindStep(packet.rBlindInfo, N_GData.instance.bg_goldenBall_step);

                if (lowestBlind != null)
                {
                    FindObjectOfType<N_gameServerConnector>().connectGame(
                        (int)lowestBlind.wBlindOptionNo);
                }
                N_GData.instance.bg_goldenBall_step = -1;

            }
            else if (LobbyManager.Instance.bGameType == 1)
            {
                // Otherwise game type 1 uses the hold'em list and every other type uses the
                // general list.
                nBlindListHoldem.gameObject.SetActive(true);
                nBlindListHoldem.SetCasinoPop(packet);
            }
            else
            {
                nBlindList.gameObject.SetActive(true);
                nBlindList.SetCasinoPop(packet);
            }
        }
    }

    void OnBlockByServer()
    {
        // Any open message is removed first.
        PopupManager.Instance.DeleteOpenMessage();

        // Drops whichever connection the current scene uses before clearing data and going back to
        // login.
        if (SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby)
        {
            NetworkManager.instance.DisconnectFromLobby();
        }
        else
        {
            NetworkManager.instance.DisconnectFromGame();
        }

        // The profile is reset before the global data is cleared and the login scene is set.
        AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().goUserProfile.GetComponent<CasinoProfile>().InitProfile();

        GlobalData.InitData();
        SceneManager.Instance.SetScene(SceneManager.eScene.Login);
    }

    void OnExitByServer()
    {
        // Opens the page first, then runs the same disconnect and return to login as a block.
        WebManager.Instance.OpenURL("https://social.example/casino-page");

        OnBlockByServer();
    }

    public void OnGameServerDisConnected()
    {
        // Only logged.
        Debug.Log("OnGameServerDisConnected");
    }
}
