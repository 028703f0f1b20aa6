/*
 * Runs the client side of a baccarat table. Server packets are queued by OnPacket and
 * OnQuickPacket. Update then takes them out and starts the matching coroutine from handlerTable,
 * one normal packet at a time while NetworkLock is held. Handlers rebuild round state: gameStatus,
 * timers, seats in sittingPlayers, card results, history, and the social and MVP boards. Most
 * handlers clear NetworkLock when done; the card deal leaves it set until the card animation
 * callback clears it. Player input goes the other way: chip and seat buttons change local money
 * and table chips at once, then send request packets carrying the round's actionID, while server
 * chip prices in betChips drive the chip buttons, the betting limits and the greedy split of
 * amounts into table chips.
 */
using Holoville.HOTween;
using static MGASClient;
using SimpleJSON;
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class BCGameManager : Manager
{
    /// <summary>
    /// Each value indexes arryPrefUserEffect in EffectUser, so the prefab array needs an entry at
    /// every index from 0 to 4 in this order; MAX_EFFECT_USER is the count, not an effect.
    /// </summary>
    public enum eUserEffect : int
    {
        EFFECT_USER_WINNER = 0,
        EFFECT_USER_REBUY = 1,
        EFFECT_USER_BIGWIN = 2,
        EFFECT_USER_LEVELUP = 3,
        EFFECT_USER_BANKRUP = 4,
        MAX_EFFECT_USER = 5,
    }

    // AudioManager sound numbers. ALL_04..ALL_07 run in a row, as the sibling tables play them by
    // number: sit down 29 (BaccaratUserProfile), bet timer tick 31 (SicboBetTimer), so the button
    // is 28. The dealer's voice lines (K/E/M, as BC5Result picks its win lines) come after the last
    // numbers taken (BC5Result's 84, the Vegas bonus wheel's 85), in the order this file plays them.
    public static class eSOUND
    {
        public const int THEME_BGM_01_JEETKUNEODO_ALL_04_BUTTON = 28;
        public const int THEME_BGM_01_JEETKUNEODO_ALL_05_SITDOWN = 29;
        public const int THEME_BGM_01_JEETKUNEODO_ALL_07_TIMERTICK = 31;
        public const int BC_PLACE_YOUR_BETS_K = 86;
        public const int BC_PLACE_YOUR_BETS_E = 87;
        public const int BC_PLACE_YOUR_BETS_M = 88;
        public const int BC_NOBET_K = 89;
        public const int BC_NOBET_E = 90;
        public const int BC_NOBET_M = 91;
    }

    /// <summary>
    /// Every packet handler is a coroutine that takes the packet boxed as object. Update,
    /// callOnePacketHandle and popPacketQueue look one up by the packet's runtime type and start
    /// it. A handler started from the main queue has to set NetworkLock back to false, or Update
    /// stops taking packets.
    /// </summary>
    delegate IEnumerator PacketHandler(object packet);

    //===================================================================
    // Network Integration
    //===================================================================
    public bool autoSeat;

    /// <summary>
    /// How long a held bet button collects chips before they go out as one request;
    /// sendSelectPacket rewinds fSendSelectTime to this value after each send.
    /// </summary>
    private const float SEND_SELECT_TIME = 3.0f;

    //===================================================================
    // Game Members
    //===================================================================
    public int userNumber = 12;	//받지 않는 정보
    /// <summary>
    /// Read by SitDown as the local player's number when seating locally.
    /// </summary>
    public int myUserNo = 55555;

    [SerializeField]
    private eBCGameStatus gameStatus = eBCGameStatus.StartTime;

    /// <summary>
    /// Read-only view of the round state; handlers and Update write the backing field directly.
    /// </summary>
    public eBCGameStatus GameStatus
    {
        get { return gameStatus; }
    }

    [SerializeField]
    private List<BC5Player> sittingPlayers = new List<BC5Player>();

    /// <summary>
    /// Scans sittingPlayers for the first entry flagged isMe and returns null when the local player
    /// holds no seat. ClickBetting, ChipButtonEnable and the rebet buttons stop early on null. The
    /// scan runs on every access, so code that reads it several times scans several times.
    /// </summary>
    public BC5Player user //내꺼!!
    {
        get
        {
            foreach (var player in sittingPlayers)
                if (player.isMe)
                    return player;

            return null;
        }
    }

    /// <summary>
    /// The local player's total stake for the current round. ClickBetting adds each chip, rebet and
    /// double bet replace it with the new total, and ResetGameSetting sets it to 0.
    /// IsRebetBtnActive, IsDoublebetBtnActive and the max-bet checks all read it.
    /// </summary>
    [SerializeField]
    private long _bettedMoney = 0;

    [SerializeField]
    public long bettedMoney
    {
        get { return this._bettedMoney; }
        set { this._bettedMoney = value; }
    }

    // Timer 변수
    private float _localTimer = 15f;

    /// <summary>
    /// Setting it also redraws the timer fill as a fraction of 15 seconds, so 7.5 gives a fill of
    /// 0.5. Update counts it down during BetTime and sends the timeout request once it reaches 0.
    /// </summary>
    public float localTimer
    {
        get { return this._localTimer; }
        set
        {
            _localTimer = value;
            spr_timer.fillAmount = _localTimer / 15f;
        }
    }

    [SerializeField]
    private float _dealTimer;

    /// <summary>
    /// Server times pass through here (OnResTimeInfo, OnResTableInfo2, OnResTableStatus); writing
    /// it also restarts localTimer at the same value.
    /// </summary>
    [SerializeField]
    public float dealTimer
    {
        get { return this._dealTimer; }
        set
        {
            _dealTimer = value;
            localTimer = _dealTimer;
        }
    }

    // Game
    [SerializeField]
    protected float bettingCoinFallingHeight = 16.0f;    //2017.01.16 중앙 배팅 칩, 칩 베팅할때 거품 칩 베팅 되는 문제로 칩 높이 조정

    [SerializeField]
    protected float bettingCoinInterval = 3.5f;
    // Game End

    [SerializeField]
    private uint currentChipNo = BCTableHelper.BETTING_TYPE_1X;

    /// <summary>
    /// Price of the selected chip, taken from betChips at the index whose flag is in currentChipNo;
    /// OnClickChip, InitBettingLimit and OnResSeatInfo keep the two in step.
    /// </summary>
    [SerializeField]
    private long currentChipMoney = 0L;

    [SerializeField]
    private GameObject[] btn_chips;

    [SerializeField]
    public GameObject currentChip;

    /// <summary>
    /// -1 until ShowResultCards stores a decoded result of 1, 2 or 4; OnCompleteCardResultAnimation
    /// adds no history while it is still -1.
    /// </summary>
    [SerializeField]
    private int gameResult = -1;

    [SerializeField]
    protected bool isPlayerPair = false;

    [SerializeField]
    protected bool isBankerPair = false;

    [SerializeField]
    protected bool isTimeOver = false;

    /// <summary>
    /// Five chip prices, replaced by OnResTableOption and OnResBetChips. Button index i sells
    /// betChips[i] and ChipFlagToUnit maps flags onto them. PutChips divides by each one, so all
    /// five must be nonzero before chips are drawn.
    /// </summary>
    private long[] betChips = new long[] { 0, 0, 0, 0, 0 };
    /// <summary>
    /// Per-region stakes the server reports for the previous round in OnSelectRequest, indexed by
    /// ePositionIndex. OnClickReBet replays them, and IsRebetBtnActive needs their sum to be
    /// positive and affordable.
    /// </summary>
    private long[] lRebet = new long[] { 0, 0, 0, 0, 0 };
    //===================================================================
    // Resource
    //===================================================================
    [SerializeField]
    private GameObject tblChipPrefab;
    public GameObject goEmoticon;
    //===================================================================
    // 참조
    //===================================================================
    public BC5Result cardResult;
    public BC5HistoryList historyList;
    [SerializeField]
    protected eBCResultCardNumbers resultCardNumbers = eBCResultCardNumbers.None;
    [SerializeField]
    private GameObject goAnchorTop, goAnchorCenter, anchorBottomLeft, anchorBottomRight, anchorBottom, objSitDown;
    [SerializeField]
    private GameObject[] btn_sitDownArray, btn_sitDownEff;
    [SerializeField]
    private UIButton btn_rebet, btn_double, btn_OtherTable;
    [SerializeField]
    private GameObject regionPlayer, regionBanker, regionTie, regionPlayerPair, regionBankerPair, goSitEff;
    [SerializeField]
    private UISprite sprTabMVP, sprTabHotPlayer;
    [SerializeField]
    private UILabel[] lblRankingNickName, lblRankingInfo;
    [SerializeField]
    private GameObject goBtnMenu, goBtnTrans, goPanelTutorial, goBtnLimmitedTime;
    [SerializeField]
    private GameObject[] arryPrefUserEffect;

    [SerializeField]
    private GameObject globalChipRegion,
                       dealerPosition;
    //===================================================================
    // EmoticonToggle
    //===================================================================
    [SerializeField]
    private BC5HistoryEmoticonToggle historyEmoticonToggle;
    // 테이블
    [SerializeField]
    private UILabel lbl_timer;
    [SerializeField]
    private UISprite spr_timer, spr_bettingLimit;
    [SerializeField]
    private GameObject obj_timer;

    [SerializeField]
    private BCDealerMent dealerMent;
    [SerializeField]
    private BCPlayerButtonList playerButtonList;
    [SerializeField]
    private BCMenuButtonList menuButtonList;
    [SerializeField]
    private BCShuffleCard shuffleCard;
    [SerializeField]
    private BCSendPresent sendPresent;
    [SerializeField]
    private BCBetLabelHandler panelTableLabel;
    [SerializeField]
    private UILabel lblRoomNo;
    [SerializeField]
    private UILabel lblRoomBlind;
    [SerializeField]
    private UILabel lblRoomState;

    public GameObject goHotAni = null;
    public GameObject goMvpAni = null;

    public UILabel winMoneyLabel;

    //===================================================================
    // Network
    //===================================================================
    private PanelTopUIMenu scrTopMenu;

    /// <summary>
    /// Round id from the latest MPSC_BC_SELECT_REQ; every select, rebet and double request echoes
    /// it in dwTableActionID.
    /// </summary>
    private uint actionID = 0;

    /// <summary>
    /// Table maximum from OnResTableOption; setBetBtnLimit gives it as the cap only to players at
    /// level 5 or above.
    /// </summary>
    private long n64MaxBet = 0;

    //===================================================================
    // GameFlow
    //===================================================================
    private bool networkLock = false;
    /// <summary>
    /// While true, Update leaves packetQueue alone, so one normal packet's coroutine finishes
    /// before the next starts. Quick packets and direct calls ignore it. OnCloseInfo sets it and
    /// does not clear it, which holds the queue while the table is left.
    /// </summary>
    private bool NetworkLock
    {
        get { return networkLock; }
        set
        {
            networkLock = value;
        }
    }
    /// <summary>
    /// Seconds the lock has been held; Update adds to it on each locked frame and zeroes it when a
    /// new packet takes the lock.
    /// </summary>
    private float lockTime = 0f;

    /// <summary>
    /// Type of the packet most recently taken from either queue.
    /// </summary>
    protected Type lockPacketType = null;

    /// <summary>
    /// Built once by InitHandlerTable in Start and maps each packet class to its coroutine; Update
    /// logs and drops packets of any other type.
    /// </summary>
    private Dictionary<Type, PacketHandler> handlerTable;

    #region Bet Sections

    /// <summary>
    /// Cap on the local player's total stake per round, set by setBetBtnLimit from level and blind;
    /// ClickBetting, ChipButtonEnable and IsDoublebetBtnActive test against it.
    /// </summary>
    private long lMaxBetMoney = 0;
    /// <summary>
    /// Seat count from OnResTableOption. Seat loops use it as their bound, while the result and
    /// account handlers walk a fixed 12 slots, so sittingPlayers must hold at least 12 entries.
    /// </summary>
    private byte _bMaxUser;
    /// <summary>
    /// Stage number saved by OnStageInfo and echoed back by OnStageEndReq.
    /// </summary>
    private uint dwStageNo;
    protected long lMinBet = 0;
    /// <summary>
    /// The bet region button being held. While it is non-null, the auto-repeat in Update runs and
    /// sendSelectPacket takes its target from this button's name.
    /// </summary>
    private GameObject goCurrentPressBet;
    /// <summary>
    /// fBetPressTime counts down while the button is held and sets how fast repeats come;
    /// fBetCurrentTime is the wait until the next repeated chip. The worked timing is in Update.
    /// </summary>
    private float fBetPressTime;
    private float fBetCurrentTime;
    /// <summary>
    /// Chips placed since the last select request; sent as wBetAmount and reset to 0 after each
    /// send.
    /// </summary>
    private int nAccrueBet = 0;
    /// <summary>
    /// Countdown to the next batched send while a bet button is held.
    /// </summary>
    private float fSendSelectTime;
    /// <summary>
    /// Set when a chip would pass lMaxBetMoney. It blocks ClickBetting until the button is released
    /// or the round resets, so the toast shows once per hold.
    /// </summary>
    private bool isMaxBetMoney = false;

    #endregion Bet Sections

    private long myEarnMoney;
    private int changeAccountNum;

    //===================================================================
    // Unity Event
    //===================================================================
    private void Awake()
    {
        // goScene must be set before Start hands it to SceneManager. The local user number goes
        // into GlobalData here so the result and account handlers can find the player's seat.
        goScene = this.gameObject;
        GlobalData.g_iMyUserNo = DataHelper.Instance().Find<UserNo>().userNo;
    }

    protected GameObject goScene = null;

    /// <summary>
    /// False until the first MPSC_BC_SELECT_REQ arrives; until then, pressing and releasing bet
    /// regions does nothing.
    /// </summary>
    private bool enableBetting = false;
    public GameObject tutorialUserArrow = null;

    /// <summary>
    /// Update stores the last occupied seat here on each betting frame.
    /// </summary>
    protected BC5Player Oneplayer;

    private void Start()
    {
        // Timers and coroutine waits in this manager run on scaled time, so the scale is forced
        // back to 1 on entry.
        Time.timeScale = 1f;
        goBtnMenu.SetActive(!N_Utils.is4x3Resolution());
        SceneManager.Instance.SetSceneObject(goScene);// 각 게임별 Bind 설정

        AudioManager.Instance.SetBGM(eBGM.N_BGM2, false);
        SetScaledScreenSize();
        SetAnchorsPosition();
        // SetCallback hooks the card animation end that releases NetworkLock after a deal. The
        // handler table is built here, before Update first reads it.
        SetCallback();
        InitHandlerTable();

        N_AchieveManager.Instance.initAchieveManager();
        N_AchieveManager.Instance.achieveAllOutCallBack = OnAllAhieveOut;
        N_AchieveManager.Instance.unHandleAchieveOutCallBack = OnUnHandleAhieveOut;

        Debug.Log("BCGameManager::Start");

        // The shared top menu is re-parented under this scene's top anchor and zeroed so it sits
        // in this layout.
        AssignManager.Instance.goPanelTopMenu.transform.parent = goAnchorTop.transform;
        AssignManager.Instance.goPanelTopMenu.transform.localPosition = Vector3.zero;
        scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
        scrTopMenu.Init(gameObject);

        // Emoticons stay disabled until OnResSitDown sees the local player seated.
        goEmoticon.GetComponent<UIButton>().isEnabled = false;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Both bet-repeat buttons start disabled and only one of the pair is shown: double when
        // IsDoublebetBtnActive holds, rebet otherwise. ShowResultCards and ChipButtonEnable repeat
        // the same swap.
        btn_rebet.isEnabled = false;

        btn_double.isEnabled = false;
        if (IsDoublebetBtnActive())
        {
            btn_rebet.gameObject.SetActive(false);
            btn_double.gameObject.SetActive(true);
        }
        else
        {
            btn_rebet.gameObject.SetActive(true);
            btn_double.gameObject.SetActive(false);
        }

        StartCoroutine("Test");

		PopupManager.Instance.ClearLoading();
    }

    // 게임방에 입장시 좌석 정보가 없을 때 (Ok Cancel 팝업(좌석 정보가 없다는 안내 메시지) , 10초간 안내 메시지)
    private GameObject sitDownToast;
    /// <summary>
    /// Keeps at most one sit-down toast by destroying any earlier one first. The very long duration
    /// keeps it up until OnResSitDown or OnDestroy removes it.
    /// </summary>
    void makeSitDownToast()
    {
        if (sitDownToast)
        {
            Destroy(sitDownToast);
        }
        sitDownToast = PopupManager.Instance.showToastMsg(StringPack.STRING_SICBO_SEATDOWNMSG, 999999, 800);
    }

    private void OnDestroy()
    {
        if (sitDownToast != null)
        {
            Destroy(sitDownToast);
        }
    }

    private IEnumerator Test()
    {
        yield break;
    }

    /// <summary>
    /// Shows the tutorial once per device. The baccarat bit is OR-ed into the "tutorial"
    /// PlayerPrefs int and checked on later calls: a stored 0 gets the bit and shows the panel, and
    /// the next call sees the bit and returns.
    /// </summary>
    void CheckGuide()
    {
        int iTutorial = 0;
        if (PlayerPrefs.HasKey("tutorial"))
        {
            iTutorial = PlayerPrefs.GetInt("tutorial");
            if ((iTutorial & (int)TUTORIAL_TYPE.T_BACAAT) > 0) return;
        }

        iTutorial = iTutorial | (int)TUTORIAL_TYPE.T_BACAAT;
        PlayerPrefs.SetInt("tutorial", iTutorial);
        goPanelTutorial.SetActive(true);
    }

    /// <summary>
    /// Only PROC_STAT "00" acts: it registers the bonus type and remaining seconds with
    /// GameManager, unless a "timebonus" PlayerPrefs key already exists. The other listed codes and
    /// a null parse end quietly, and a failed request only logs.
    /// </summary>
    private void ApiTimeBonusCallback(MGASClient.RESULT result, string text)
    {
        if (result == MGASClient.RESULT.SUCCESS)
        {
            Debug.Log(string.Format("CBApiTimeBonusCollect => {0}", text));

            JSONNode node = JSON.Parse(text);
            if (node == null) return;
            Debug.Log("BCGameManager::ReceiveApi Node:" + node.ToString());
            switch (node["Result"]["PROC_STAT"].Value)
            {
                case "00":                  // loading bonus
                    if (PlayerPrefs.HasKey("timebonus")) return;
                    int iType = node["List"]["BONUS_TYPE"].AsInt;
                    int iTime = node["List"]["REMAIN_SECOND"].AsInt;
                    GameManager.Instance.RegisterTimeBonus(iType, iTime);
                    return;
                case "21":              // not enough active member
                    return;
                case "22":              // 이전 보상이 지급되지 않음
                    return;
                case "23":              // active 승부게임 에러
                    return;
            }
        }
        else
        {
            FailedCBApiTimeBonus();
        }
    }

    void FailedCBApiTimeBonus()
    {
        Debug.Log("FailedCBApiTimeBonusInfo");
    }

    private void OnClickToLobby(GameObject go)
    {
        OnRoomBack();
    }

    /// <summary>
    /// Returns at once when the button is already in the asked state, so the drop is not replayed.
    /// Showing drops it from y 50 to -5 with a bounce over 0.5 s and hides the limited-offer
    /// button. Hiding brings that button back only while LimmitedOfferPop reports its window open.
    /// </summary>
    private void SetTransButtonActive(bool isActive)
    {
        if (goBtnTrans.activeSelf == isActive)
            return;

        if (isActive)
        {
            goBtnTrans.SetActive(true);
            goBtnTrans.transform.localPosition = new Vector3(5f, 50f, 0f);
            HotweenAnimation.MoveTo(goBtnTrans.transform, new Vector3(5f, -5f, 0f), 0f, 0.5f, EaseType.EaseOutBounce, null);
            goBtnLimmitedTime.SetActive(false);
        }
        else
        {
            goBtnTrans.SetActive(false);
            if (LimmitedOfferPop.isOfferOpenedTime15M())
                goBtnLimmitedTime.SetActive(true);
        }
    }

    /// <summary>
    /// The pressed button is disabled before sending so the request cannot go out twice;
    /// OnTransferInfo enables btn_OtherTable again when the reply arrives.
    /// </summary>
    public void OnClickTransfer()
    {
        UIButton.current.isEnabled = false;
        Debug.Log("OnClickTransfer");
        MPCS_TransferReq unk_Proto = new MPCS_TransferReq();
        unk_Proto.HWord = FPPacket_R.HPD_PLAY_R;
        unk_Proto.LWord = FPPacket_R.MPCS_TRANSFER_REQ_TAG;
        NetworkManager.SendPacketToGame(unk_Proto);
    }

    public void OnTopUIClose()
    {
        goBtnMenu.SetActive(true);
    }

    public void OnClickMenu()
    {
        scrTopMenu.TopUIShow(true);
        goBtnMenu.SetActive(false);
    }

    //히스토리 기록버튼
    private void OnClickHistory()
    {
        historyEmoticonToggle.ToggleContents(true);
    }

    //이모티콘 버튼 누를 시 이모티콘 화면 열림
    public void OnClickEmoticon()
    {
        PopupManager.Instance.ShowEmoticon();
    }

    /// <summary>
    /// Chooses which ranking tab UpdateMVPandHotPleyr draws.
    /// </summary>
    bool isMVP = true;

    /// <summary>
    /// Last MVP packet, kept so switching tabs can redraw without a new packet.
    /// </summary>
    MPSC_BIGGEST_MVP dataBiggestMVP = new MPSC_BIGGEST_MVP();

    /// <summary>
    /// Fills three ranking rows from the last MVP or hot-player packet, chosen by isMVP, and swaps
    /// the tab sprites so the chosen tab looks active. A null or empty nickname blanks its row.
    /// Both packets' arrays must have at least three entries.
    /// </summary>
    void UpdateMVPandHotPleyr()
    {
        if (isMVP == true)
        {
            //MVP 리본 활성화
            sprTabHotPlayer.spriteName = "room_tab_hotplayer1";
            sprTabMVP.spriteName = "room_tab_mvp2";
            for (int i = 0; i < 3; i++)
            {
                if (dataBiggestMVP.szNickName[i] != null && dataBiggestMVP.szNickName[i].Length > 0)
                {
                    lblRankingNickName[i].text = dataBiggestMVP.szNickName[i];
                    lblRankingInfo[i].text = GameManager.Instance.ToStringMoney(dataBiggestMVP.l64Money[i]);
                }
                else
                {
                    lblRankingNickName[i].text = string.Empty;
                    lblRankingInfo[i].text = string.Empty;
                }
            }
        }
        else
        {
            //Hotplayer 리본 활성화
            sprTabHotPlayer.spriteName = "room_tab_hotplayer2";
            sprTabMVP.spriteName = "room_tab_mvp1";
            for (int i = 0; i < 3; i++)
            {
                if (dataHotPlayer.szNickName[i] != null && dataHotPlayer.szNickName[i].Length > 0)
                {
                    lblRankingNickName[i].text = dataHotPlayer.szNickName[i];
                    lblRankingInfo[i].text = dataHotPlayer.nWinningCount[i].ToString();
                }
                else
                {
                    lblRankingNickName[i].text = string.Empty;
                    lblRankingInfo[i].text = string.Empty;
                }
            }
        }
    }

    public void OnClickMVP()
    {
        isMVP = true;
        UpdateMVPandHotPleyr();
    }

    public void OnClickHotPlayer()
    {
        isMVP = false;
        UpdateMVPandHotPleyr();
    }

    /// <summary>
    /// The seat button's collider stays off for one second, until AutoEnableButton restores it, so
    /// repeated taps are absorbed. When the local player already sits, these buttons mean invite:
    /// guests get the guest prompt, others the invitation popup. Otherwise the GameObject name is
    /// parsed as the seat number, so seat buttons must be named with digits. The seat is stored in
    /// GlobalData before the server answers.
    /// </summary>
    public void OnClickSit(GameObject go)
    {
        go.GetComponent<BoxCollider>().enabled = false;
        Debug.Log("OnClickSit");
        StartCoroutine("AutoEnableButton", go);

        //guest check
        if (user != null)//자리에 앉아있으면
        {
            Debug.Log("On click Invite");
            if (LobbyManager.Instance.bGuest)
            {
                ButtonManager.Instance.GeustPeristalsis(null);
            }
            else
            {
                CPopupManager.Instance.ShowGameInvitation();
                return;
            }
        }
        else
        {
            Debug.Log("On click Sit");
            int nEmptySeat = int.Parse(go.name);
            GlobalData.g_bMySeat = sbyte.Parse(go.name);

            AudioManager.Instance.SetSound(eSOUND.THEME_BGM_01_JEETKUNEODO_ALL_05_SITDOWN);
            MPCS_SitDownReq packet = new MPCS_SitDownReq();
            packet.HWord = FPPacket_R.HPD_PLAY_R;
            packet.LWord = FPPacket_R.MPCS_SITDOWN_REQ_TAG;
            packet.bType = 1;
            packet.bAutoSitdownType = 0;
            packet.cSeat = (sbyte)nEmptySeat;
            NetworkManager.SendPacketToGame(packet);
        }
    }

    IEnumerator AutoEnableButton(GameObject obj)
    {
        yield return new WaitForSeconds(1);

        Debug.Log("AutoEnableButton");
        obj.GetComponent<BoxCollider>().enabled = true;
    }

    public void OnPopupStore()
    {
    }

    private void CheckChipEnable()
    {

    }

    /// <summary>
    /// Starts a hold on a bet region: one chip goes down at once and the next after 1 second, then
    /// Update repeats faster, with fBetPressTime starting at 5. Nothing happens before the first
    /// select request has enabled betting.
    /// </summary>
    public void OnPressBetting()
    {
        Debug.Log("BCGameManager::OnPressBetting");

        if (!enableBetting)
        {
            Debug.Log("Cannot betting : left time is too small");
            return;
        }

        goCurrentPressBet = UIEventTrigger.current.gameObject;
        fBetPressTime = 5f;
        fBetCurrentTime = 1f;
        ClickBetting(goCurrentPressBet);
    }

    /// <summary>
    /// Sends the chips collected during the hold as one request, then ends the hold and clears the
    /// max-bet block so the next press can try again.
    /// </summary>
    public void OnReleaseBetting()
    {
        Debug.Log("BCGameManager::OnReleaseBetting");

        if (!enableBetting)
        {
            Debug.Log("Cannot betting : left time is too small");
            return;
        }

        SendSeletResPacket(0);
        goCurrentPressBet = null;
        isMaxBetMoney = false;
    }

    public void OnClickBetting()
    {
        Debug.Log("BCGameManager::OnClickBetting ");
    }

    //2017.01.16 시작. 최대 배팅 머니 예외처리 
    void ClickBetting(GameObject go)
    {
        // Places one chip of the selected price on the held region. It refuses when there is no
        // seat, the max-bet block is set, it is not BetTime, the player only observes, is moving,
        // has been dealt, or cannot pay. The cap test uses the running total: with lMaxBetMoney
        // 5000, bettedMoney 4500 and a 1000 chip, 5500 exceeds 5000, so the chip is refused and
        // isMaxBetMoney is set.
        Debug.Log("BCGameManager::ClickBetting");

        if (user == null)
        {
            return;
        }

        if (isMaxBetMoney)
        {
            return;
        }

        if (gameStatus != eBCGameStatus.BetTime || user.sitStatus == eBCSitStatus.Observe)
        {
            return;
        }

        if (user.isMoving)
        {
            return;
        }

        if (user.isDealt)
        {
            return;
        }

        if (user.userMoney < currentChipMoney)
        {
            Debug.Log("No Money");
            return;
        }

        if (bettedMoney + currentChipMoney > lMaxBetMoney)
        {
            isMaxBetMoney = true;
            PopupManager.Instance.showToastMsg(StringPack.STRING_EXCESS_MAX_BETTING, 1, 1000);
            return;
        }

        // pos indexes the table money labels and betRegion is the protocol target; the button name
        // chooses both.
        int pos = 0;
        int betRegion = 0;
        if (go.name == "btn_player")
        {
            pos = (int)BCTableHelper.ePositionIndex.PLAYER;
            betRegion = BCTableHelper.BC_BET_TARGET_PLAYER;
        }
        else if (go.name == "btn_banker")
        {
            pos = (int)BCTableHelper.ePositionIndex.BANKER;
            betRegion = BCTableHelper.BC_BET_TARGET_BANKER;
        }
        else if (go.name == "btn_tie")
        {
            pos = (int)BCTableHelper.ePositionIndex.TIE;
            betRegion = BCTableHelper.BC_BET_TARGET_TIE;
        }
        else if (go.name == "btn_playerPair")
        {
            pos = (int)BCTableHelper.ePositionIndex.PLAYER_PAIR;
            betRegion = BCTableHelper.BC_BET_TARGET_PPAIR;
        }
        else if (go.name == "btn_bankerPair")
        {
            pos = (int)BCTableHelper.ePositionIndex.BANKER_PAIR;
            betRegion = BCTableHelper.BC_BET_TARGET_BPAIR;
        }
        else
        {
            Debug.Log("[Error!] OnClickBetting : " + go.name);
        }

        // Money moves locally before the server confirms. The chip is counted in nAccrueBet for
        // the batched request, taken from the balance, added to bettedMoney and drawn on the
        // table; OnSelectResult later overwrites these with server values.
        AudioManager.Instance.SetSound(eSOUND.THEME_BGM_01_JEETKUNEODO_ALL_04_BUTTON);
        nAccrueBet++;
        user.userMoney -= currentChipMoney;
        bettedMoney += currentChipMoney;
        AddBetChip(user, (ushort)betRegion, (ushort)currentChipNo, 1, user.userMoney);
        BetChipsAnimation(user, betRegion, currentChipNo, 1);
        ChipButtonEnable();
        panelTableLabel.AddTmpTableMoney(user, pos, currentChipMoney);
    }

    //2017.02.02 시작. 서버 배팅 처리 부분
    void SendSeletResPacket(ushort wFlag = 0)
    {
        // Sending goes through a coroutine so a timeout can first flush pending chips and wait 0.1
        // s before the timeout request.
        StartCoroutine(SendSeletResPacketInterval(wFlag));
    }

    /// <summary>
    /// Builds one MPCS_BC_SELECT_RES: wMoneyType is the chip flag OR-ed with wFlag, and wBetAmount
    /// is the chip count, so three chips of one flag go out as that flag with amount 3. A normal
    /// send needs a held button and at least one chip, and an early return leaves the countdown
    /// unchanged. A timeout send skips the target and goes out even with zero chips.
    /// </summary>
    void sendSelectPacket(ushort wFlag = 0)
    {
        MPCS_BC_SELECT_RES packet = new MPCS_BC_SELECT_RES();
        packet.wMoneyType = (ushort)currentChipNo;
        if (wFlag != BCTableHelper.BC_RES_TIME_OUT_FLAG)
        {
            if (goCurrentPressBet == null)
            {
                return;
            }

            if (wFlag == 0 && nAccrueBet == 0)
                return;

            if (goCurrentPressBet.name == "btn_player")
            {
                packet.wBetTarget = BCTableHelper.BC_BET_TARGET_PLAYER;
            }
            else if (goCurrentPressBet.name == "btn_banker")
            {
                packet.wBetTarget = BCTableHelper.BC_BET_TARGET_BANKER;
            }
            else if (goCurrentPressBet.name == "btn_tie")
            {
                packet.wBetTarget = BCTableHelper.BC_BET_TARGET_TIE;
            }
            else if (goCurrentPressBet.name == "btn_playerPair")
            {
                packet.wBetTarget = BCTableHelper.BC_BET_TARGET_PPAIR;
            }
            else if (goCurrentPressBet.name == "btn_bankerPair")
            {
                packet.wBetTarget = BCTableHelper.BC_BET_TARGET_BPAIR;
            }
            else
            {
                Debug.Log("[Error!] OnClickBetting : " + goCurrentPressBet.name);
            }
        }

        packet.wMoneyType |= wFlag;

        packet.dwTableActionID = actionID;
        packet.HWord = FPPacketBC.HPD_BC;
        packet.LWord = FPPacketBC.MPCS_BC_SELECT_RES_TAG;
        packet.wBetAmount = (ushort)nAccrueBet;
        packet.wKeyIndex = 0;
        packet.bRelay = 0;
        packet.bPacketType = 0;
        Debug.Log("_______________SendSeletResPacket Time:" + fSendSelectTime + " actionID:" + actionID + "wMoneyType:" + packet.wMoneyType + " wBetAmount:" + packet.wBetAmount + " wBetTarget:" + packet.wBetTarget);
        NetworkManager.SendPacketToGame(packet);

        // Clearing the count after each send keeps chips from being sent twice, and the countdown
        // restarts at SEND_SELECT_TIME for the next batch.
        nAccrueBet = 0;
        fSendSelectTime = SEND_SELECT_TIME;
    }

    //2017.02.02 시작. 딜레이 타임 처리 
    IEnumerator SendSeletResPacketInterval(ushort wFlag = 0)
    {
        // At timeout, chips still held are sent first as a plain batch, which still needs
        // goCurrentPressBet. The timeout flag follows 0.1 s later with whatever count is left.
        if (wFlag == BCTableHelper.BC_RES_TIME_OUT_FLAG && nAccrueBet > 0)
        {
            sendSelectPacket();
            yield return new WaitForSeconds(0.1f);
        }
        sendSelectPacket(wFlag);
    }

    /// <summary>
    /// Sets the cap from the player's level: below 3 it is 5 blinds, below 5 it is 10 blinds, and
    /// otherwise the table maximum. With lMinBet 1000, level 2 gives 5000 and level 4 gives 10000.
    /// The chip buttons are then redrawn against the new cap.
    /// </summary>
    public void setBetBtnLimit()
    {
        Debug.Log("setBetBtnLimit GlobalData.g_bLevel " + GlobalData.g_bLevel);

        if (GlobalData.g_bLevel < 3)
        {
            lMaxBetMoney = lMinBet * 5;
        }
        else if (GlobalData.g_bLevel < 5)
        {
            lMaxBetMoney = lMinBet * 10;
        }
        else
        {
            lMaxBetMoney = n64MaxBet;
        }

        ChipButtonEnable();
    }

    /// <summary>
    /// Below level 5 the fourth and fifth chips are refused with a toast naming level 5, and below
    /// level 3 the second and third are refused naming level 3. A chip that passes and is flagged
    /// enabled becomes the selection: its flag goes to currentChipNo, its price from betChips to
    /// currentChipMoney, and the row is laid out around it.
    /// </summary>
    private void OnClickChip(GameObject go)
    {
        if (GlobalData.g_bLevel < 5)
        {
            for (int i = 0; i < 5; i++)
            {
                if (go == btn_chips[i])
                {
                    if (i >= 3 && GlobalData.g_bLevel < 5)
                    {
                        PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERLEVEL_LIMITED, 5), 1, 1000);
                        return;
                    }
                    else if (i >= 1 && GlobalData.g_bLevel < 3)
                    {
                        PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERLEVEL_LIMITED, 3), 1, 1000);
                        return;
                    }
                }
            }
        }

        if (go.GetComponent<BCChipButton>().isBtnEnable() == false) //가능한 칩만 여기 들어와야 한다.
        {
            return;
        }

        for (int i = 0; i < 5; i++)
        {
            if (go == btn_chips[i])
            {
                Debug.Log("Chip " + (i + 1).ToString() + " is Selected!");

                currentChip = go;

                switch (i)
                {
                    case 0:
                        currentChipNo = BCTableHelper.BETTING_TYPE_1X;
                        break;
                    case 1:
                        currentChipNo = BCTableHelper.BETTING_TYPE_2X;
                        break;
                    case 2:
                        currentChipNo = BCTableHelper.BETTING_TYPE_4X;
                        break;
                    case 3:
                        currentChipNo = BCTableHelper.BETTING_TYPE_8X;
                        break;
                    case 4:
                        currentChipNo = BCTableHelper.BETTING_TYPE_16X;
                        break;
                }

                currentChipMoney = betChips[i];

                RepositionChipButtons(i);

                return;
            }
        }
    }

    /// <summary>
    /// Asks the server to double every region and shows the result at once. BurstChipsAnimation
    /// runs while the player still holds the old stakes, so it draws only the difference.
    /// SetBetChip then stores the doubled stakes and takes half the new total from the balance.
    /// E.g. player 1000 and banker 500 become 2000 and 1000, bettedMoney becomes 3000, and 1500
    /// leaves the balance.
    /// </summary>
    public void OnClickDoubleBet()
    {
        if (user == null)
        {
            return;
        }

        if (!user.isDealt && gameStatus == eBCGameStatus.BetTime)
        {
            MPCS_BC_SELECT_RES packet = new MPCS_BC_SELECT_RES();
            packet.HWord = FPPacketBC.HPD_BC;
            packet.LWord = FPPacketBC.MPCS_BC_SELECT_RES_TAG;
            packet.wMoneyType = BCTableHelper.BC_RES_REBET_DOUBLE_FLAG;
            packet.dwTableActionID = actionID;
            packet.wKeyIndex = 0;
            packet.bRelay = 0;
            packet.bPacketType = 0;
            NetworkManager.SendPacketToGame(packet);

            long[] lBetMax = new long[5];
            lBetMax[(int)BCTableHelper.ePositionIndex.PLAYER] = user.userBettingPlayer * 2;
            lBetMax[(int)BCTableHelper.ePositionIndex.BANKER] = user.userBettingBanker * 2;
            lBetMax[(int)BCTableHelper.ePositionIndex.TIE] = user.userBettingTie * 2;
            lBetMax[(int)BCTableHelper.ePositionIndex.PLAYER_PAIR] = user.userBettingPlayerPair * 2;
            lBetMax[(int)BCTableHelper.ePositionIndex.BANKER_PAIR] = user.userBettingBankerPair * 2;

            Debug.Log("OnClickReBet SendSelectRes(type:DoubleBet) P:" + lBetMax[(int)BCTableHelper.ePositionIndex.PLAYER]
                            + " B:" + lBetMax[(int)BCTableHelper.ePositionIndex.BANKER]
                            + " T:" + lBetMax[(int)BCTableHelper.ePositionIndex.TIE]
                            + " PP:" + lBetMax[(int)BCTableHelper.ePositionIndex.PLAYER_PAIR]
                            + " BP:" + lBetMax[(int)BCTableHelper.ePositionIndex.BANKER_PAIR]);

            AudioManager.Instance.SetSound(eSOUND.THEME_BGM_01_JEETKUNEODO_ALL_04_BUTTON);

            BurstChipsAnimation(user, lBetMax[(int)BCTableHelper.ePositionIndex.PLAYER], lBetMax[(int)BCTableHelper.ePositionIndex.BANKER], lBetMax[(int)BCTableHelper.ePositionIndex.TIE], lBetMax[(int)BCTableHelper.ePositionIndex.PLAYER_PAIR], lBetMax[(int)BCTableHelper.ePositionIndex.BANKER_PAIR]);

            bettedMoney = lBetMax[(int)BCTableHelper.ePositionIndex.PLAYER] +
                           lBetMax[(int)BCTableHelper.ePositionIndex.BANKER] +
                           lBetMax[(int)BCTableHelper.ePositionIndex.TIE] +
                           lBetMax[(int)BCTableHelper.ePositionIndex.PLAYER_PAIR] +
                           lBetMax[(int)BCTableHelper.ePositionIndex.BANKER_PAIR];

            long userMoney = user.userMoney - (bettedMoney / 2);

            SetBetChip(user, userMoney, lBetMax[(int)BCTableHelper.ePositionIndex.PLAYER], lBetMax[(int)BCTableHelper.ePositionIndex.BANKER], lBetMax[(int)BCTableHelper.ePositionIndex.TIE], lBetMax[(int)BCTableHelper.ePositionIndex.PLAYER_PAIR], lBetMax[(int)BCTableHelper.ePositionIndex.BANKER_PAIR]);

            ChipButtonEnable();
        }
    }

    // 리벳인 경우
    public void OnClickReBet()
    {
        // Replays last round's stakes from lRebet. The server gets the rebet flag, chips fly for
        // the difference from the current stakes, bettedMoney becomes the lRebet total, and that
        // total leaves the balance. IsRebetBtnActive enables this only with nothing bet yet, so
        // lRebet of 1000 on player and 200 on tie gives bettedMoney 1200.
        if (user == null)
        {
            return;
        }

        if (!user.isDealt && gameStatus == eBCGameStatus.BetTime)
        {
            Debug.Log("OnClickReBet SendSelectRes(type:Rebet)");
            MPCS_BC_SELECT_RES packet = new MPCS_BC_SELECT_RES();
            packet.HWord = FPPacketBC.HPD_BC;
            packet.LWord = FPPacketBC.MPCS_BC_SELECT_RES_TAG;
            packet.wMoneyType = BCTableHelper.BC_RES_REBET_FLAG;
            packet.dwTableActionID = actionID;
            packet.wKeyIndex = 0;
            packet.bRelay = 0;
            packet.bPacketType = 0;
            NetworkManager.SendPacketToGame(packet);

            AudioManager.Instance.SetSound(eSOUND.THEME_BGM_01_JEETKUNEODO_ALL_04_BUTTON);

            BurstChipsAnimation(user, lRebet[(int)BCTableHelper.ePositionIndex.PLAYER], lRebet[(int)BCTableHelper.ePositionIndex.BANKER], lRebet[(int)BCTableHelper.ePositionIndex.TIE], lRebet[(int)BCTableHelper.ePositionIndex.PLAYER_PAIR], lRebet[(int)BCTableHelper.ePositionIndex.BANKER_PAIR]);

            bettedMoney = lRebet[(int)BCTableHelper.ePositionIndex.PLAYER] +
                           lRebet[(int)BCTableHelper.ePositionIndex.BANKER] +
                           lRebet[(int)BCTableHelper.ePositionIndex.TIE] +
                           lRebet[(int)BCTableHelper.ePositionIndex.PLAYER_PAIR] +
                           lRebet[(int)BCTableHelper.ePositionIndex.BANKER_PAIR];

            long userMoney = user.userMoney - bettedMoney;

            SetBetChip(user, userMoney, lRebet[(int)BCTableHelper.ePositionIndex.PLAYER], lRebet[(int)BCTableHelper.ePositionIndex.BANKER], lRebet[(int)BCTableHelper.ePositionIndex.TIE], lRebet[(int)BCTableHelper.ePositionIndex.PLAYER_PAIR], lRebet[(int)BCTableHelper.ePositionIndex.BANKER_PAIR]);

            ChipButtonEnable();
        }
    }

    private void OnClickPlayerProfile(GameObject go)
    {
        PopupManager.Instance.showUserAccount(go.GetComponent<BC5Player>().userNo, null);
    }

    /// <summary>
    /// Marks chip idx as selected and the rest as not, then places all five from row idx of
    /// chipButtonPosX, so the layout of the whole row follows the selection.
    /// </summary>
    void RepositionChipButtons(int idx)
    {
        for (int i = 0; i < 5; i++)
        {
            if (idx == i)
            {
                btn_chips[i].GetComponent<BCChipButton>().Selected();
            }
            else
            {
                btn_chips[i].GetComponent<BCChipButton>().NotSelected();
            }

            btn_chips[i].transform.localPosition = new Vector3(BC5StaticValue.chipButtonPosX[idx, i], 0, 0);
        }
    }

    // 좌석 버튼 표시 (빈 자리 : 앉기 / 착석 중 : 초대)
    private void ShowSitButtons()
    {
        // The sit-down prompt tween runs only while the local player has no seat. For each empty
        // seat up to _bMaxUser, the button shows the sit sprite and glow when the player is
        // unseated, or the invite sprite without glow when seated. Occupied seats hide their
        // button.
        TweenPosition tweenSitDown = objSitDown.GetComponent<TweenPosition>();
        tweenSitDown.enabled = (user == null);

        for (int i = 0; i < _bMaxUser; i++)
        {
            if (sittingPlayers[i].userNo != 0)
            {
                btn_sitDownArray[i].SetActive(false);
                continue;
            }

            btn_sitDownArray[i].SetActive(true);
            UISprite sprSit = btn_sitDownArray[i].GetComponentInChildren<UISprite>();
            if (user == null)
            {
                sprSit.spriteName = "room_sit1";
                btn_sitDownEff[i].SetActive(true);
            }
            else
            {
                sprSit.spriteName = "room_invite_1";
                btn_sitDownEff[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Fills the first userNumber seats with local placeholder players carrying ids from
    /// MakeRandomId; with autoSeat, seat 1 gets the number 55555, the same as the default myUserNo.
    /// </summary>
    private void AddUser()
    {
        for (byte x = 0; x < userNumber; x++)
        {
            MS_SeatData seatData = new MS_SeatData();
            seatData.nUserNo = MakeRandomId();

            seatData.osNickName = x.ToString();
            seatData.n64InplayMoney = 5000L;
            seatData.szCountry = "KW118";

            if (autoSeat && x == 1)
            {
                seatData.nUserNo = 55555;
            }

            sittingPlayers[x].SetUserInfo((sbyte)x, seatData);
        }
    }

    /// <summary>
    /// Walks a seat view from position 0 to toPos in 0.35 s linear steps through playerPos. Targets
    /// 1 and 2 go through index 2, and 1 then steps on to 1; targets 3 and 4 go through 3, and 4
    /// then steps on to 4. isMoving clears only at the end, and ClickBetting refuses chips until
    /// then.
    /// </summary>
    private IEnumerator MovePlayerFromZero(int toPos, Transform tran)
    {
        int maxCnt = 1;
        int firstPos = 2;
        bool isRight = false;
        if (toPos == 4 || toPos == 1)
        {
            maxCnt = 2;
        }
        if (toPos == 3 || toPos == 4)
        {
            isRight = true;
            firstPos = 3;
        }
        Debug.Log("maxCnt : " + maxCnt + " firstPos " + firstPos + " isRight " + isRight);
        for (int i = 0; i < maxCnt; i++)
        {
            if (isRight)
            {
                TweenParms parm = new TweenParms().Prop("localPosition", BC5StaticValue.playerPos[firstPos + i]).Ease(EaseType.Linear).Delay(0);
                HOTween.To(tran, 0.35f, parm);
                HOTween.Play();
                yield return new WaitForSeconds(0.35f);
            }
            else
            {
                TweenParms parm = new TweenParms().Prop("localPosition", BC5StaticValue.playerPos[firstPos - i]).Ease(EaseType.Linear).Delay(0);
                HOTween.To(tran, 0.35f, parm);
                HOTween.Play();
                yield return new WaitForSeconds(0.35f);
            }
        }

        tran.GetComponent<BC5Player>().isMoving = false;
    }

    /// <summary>
    /// The reverse walk: from 1 it passes playerPos 2 and from 4 it passes playerPos 3 before
    /// ending at 0, while 2 and 3 go straight to 0. Each step takes 0.35 s, and isMoving clears
    /// when the walk is done.
    /// </summary>
    private IEnumerator MovePlayerToZero(int fromPos, Transform tran)
    {
        int maxCnt = 1;
        bool isRight = true;
        if (fromPos == 4 || fromPos == 1)
        {
            maxCnt = 2;
        }
        if (fromPos == 3 || fromPos == 4)
        {
            isRight = false;
        }

        for (int i = 0; i < maxCnt; i++)
        {
            if (i == 1 || maxCnt == 1)
            {
                TweenParms parm = new TweenParms().Prop("localPosition", BC5StaticValue.playerPos[0]).Ease(EaseType.Linear).Delay(0);
                HOTween.To(tran, 0.35f, parm);
                HOTween.Play();
                yield return new WaitForSeconds(0.35f);
            }
            else
            {
                if (isRight)
                {
                    TweenParms parm = new TweenParms().Prop("localPosition", BC5StaticValue.playerPos[2]).Ease(EaseType.Linear).Delay(0);
                    HOTween.To(tran, 0.35f, parm);
                    HOTween.Play();
                    yield return new WaitForSeconds(0.35f);
                }
                else
                {
                    TweenParms parm = new TweenParms().Prop("localPosition", BC5StaticValue.playerPos[3]).Ease(EaseType.Linear).Delay(0);
                    HOTween.To(tran, 0.35f, parm);
                    HOTween.Play();
                    yield return new WaitForSeconds(0.35f);
                }
            }
        }
        tran.GetComponent<BC5Player>().isMoving = false;
    }

    /// <summary>
    /// Seats the local player at clickedPos with fixed local data; the following lines rely on user
    /// finding that seat right after SetUserInfo.
    /// </summary>
    private IEnumerator SitDown(int clickedPos)
    {
        MS_SeatData sData = new MS_SeatData();
        sData.nUserNo = myUserNo;
        sData.n64InplayMoney = 1000000;
        sData.osNickName = "it's me";
        sData.szCountry = "KR1";
        sittingPlayers[clickedPos].SetUserInfo((sbyte)clickedPos, sData);
        user.sitStatus = eBCSitStatus.Sit;
        user.userMoney = 100000;
        userNumber++;

        yield break;
    }

    /// <summary>
    /// Gives each occupied seat among the first 12 a fixed balance, waits 4 s and resets the round;
    /// earnMoney is only logged.
    /// </summary>
    private IEnumerator ResultChipAnimation()
    {
        MPSC_BC_RESULT_INFO pck = new MPSC_BC_RESULT_INFO();
        Int64[] money = { 50000, 50000, 50000, 50000, 50000, 50000, 50000, 50000, 50000, 50000, 50000, 50000 };
        pck.n64Earn = new Int64[] { 1000, 1000, 1000, 1000, 1000, 1000, 1000, 1000, 1000, 1000, 1000, 1000 };
        for (int i = 0; i < 12; i++)
        {
            if (sittingPlayers[i].userNo != 0)
            {
                Int64 earnMoney = 0;
                Debug.Log("Earn Money : " + pck.n64Earn[i]);
                if (earnMoney < 0)
                {
                    Debug.Log("????? earnMoney is wrong?");
                }

                sittingPlayers[i].userMoney = money[i];
            }
        }

        yield return new WaitForSeconds(4.0f);

        Debug.Log("reset!!");
        ResetGameSetting();
    }

    /// <summary>
    /// Seat i counts as free when five entries of sittingPlayers sit elsewhere. It returns the
    /// first such i from 0 to 4, or -1. The count means "nobody at i" only when the list holds
    /// exactly five players.
    /// </summary>
    private int FindEmptySeat()
    {
        int nEmptySeat = 0;
        for (int i = 0; i < 5; i++)
        {
            int nEmptyCnt = 0;
            foreach (BC5Player x in sittingPlayers)
            {
                if (x.userSeatNo != i)
                    nEmptyCnt++;
            }
            if (nEmptyCnt == 5)
            {
                return nEmptySeat;
            }
            nEmptySeat++;
        }
        return -1;
    }

    /// <summary>
    /// Index of the first player slot with userNo 0, or -1 when all are taken.
    /// </summary>
    private int FindEmptyPlayerIndex()
    {
        int cnt = 0;
        foreach (BC5Player p in sittingPlayers)
        {
            if (p.userNo == 0)
            {
                return cnt;
            }
            cnt++;
        }

        return -1;
    }

    /// <summary>
    /// The upper bound is exclusive, so ids run from 10000 to 24999.
    /// </summary>
    private int MakeRandomId()
    {
        return UnityEngine.Random.Range(10000, 25000);
    }

    /// <summary>
    /// Only opens and closes empty horizontal groups during betting; nothing is drawn.
    /// </summary>
    private void OnGUI()
    {
        if (gameStatus == eBCGameStatus.BetTime)
        {
            GUILayout.BeginHorizontal();
            GUILayout.EndHorizontal();

            if (bettedMoney > 0)
            {
                GUILayout.BeginHorizontal();
                GUILayout.EndHorizontal();
            }
        }
    }

    /// <summary>
    /// Does two jobs each frame. During BetTime it runs the countdown and the held-button repeat.
    /// Then, only in the baccarat scene, it dispatches packets, starting at most one per frame: a
    /// quick packet wins and ends the frame, and otherwise one normal packet starts only when
    /// NetworkLock is free.
    /// </summary>
    private void Update()
    {
        switch (gameStatus)
        {
            case eBCGameStatus.BetTime:
                localTimer -= Time.deltaTime;

                // Oneplayer ends as the last occupied seat in list order.
                int betCount = 0;
                foreach (BC5Player p in sittingPlayers)
                {
                    if (p.userNo != 0)
                    {
                        betCount++;
                        Oneplayer = p;
                    }
                }

                // 화면상의 구 표기, 정수단위로 표기함
                int intTime = (int)(localTimer + 1);
                // The label shows whole seconds rounded up: 4.3 left gives (int)5.3 = 5, and 0.2
                // left gives 1. The tick plays only when the shown number changes. lbl_timer must
                // always hold an integer string, and ResetGameSetting restores it to "15".
                if (int.Parse(lbl_timer.text) != intTime && intTime >= 0)
                {
                    AudioManager.Instance.SetSound(eSOUND.THEME_BGM_01_JEETKUNEODO_ALL_07_TIMERTICK);
                    lbl_timer.text = intTime.ToString();
                }

                // At zero the timeout request is sent once and gameStatus leaves BetTime, which
                // stops this branch until a handler sets BetTime again.
                if (localTimer <= 0)
                {
                    ushort wFlag = BCTableHelper.BC_RES_TIME_OUT_FLAG;
                    SendSeletResPacket(wFlag);

                    Debug.Log("+++++++++++++Time Out +++++++++++++++++");
                    gameStatus = eBCGameStatus.None; //잠깐 멈춤..
                }
                else if (goCurrentPressBet != null)
                {
                    // Hold repeat: after the first 1 s wait, each interval is sin(fBetPressTime /
                    // 5) / 10 with a floor of 0.05 s. fBetPressTime falls only during the waits,
                    // so the first repeat comes about 0.072 s later (fBetPressTime near 4, sin 0.8
                    // ≈ 0.717). Once fBetPressTime drops below about 2.6, the interval stays at
                    // 0.05 s.
                    if (fBetCurrentTime < 0)
                    {
                        fBetCurrentTime = Mathf.Sin(fBetPressTime / 5) / 10f;
                        if (fBetCurrentTime < 0.05f)
                            fBetCurrentTime = 0.05f;

                        ClickBetting(goCurrentPressBet);
                    }
                    else
                    {
                        fBetCurrentTime -= Time.deltaTime;
                        fBetPressTime -= Time.deltaTime;
                    }

                    // While the button is held, chips are also flushed every SEND_SELECT_TIME
                    // seconds, so a long hold sends several batches instead of one at release.
                    fSendSelectTime -= Time.deltaTime;
                    if (fSendSelectTime < 0)
                    {
                        SendSeletResPacket();
                    }
                }
                break;

            default:
                break;
        }

        // Packets stay queued while another scene is active.
        if (SceneManager.Instance._eSceneState != SceneManager.eScene.BCGame)
            return;

        if (NetworkManager.instance)
            NetworkManager.instance.PopPacket();

        // QuickPacket Handling
        lock (quickPacketQueue)
        {
            // Quick packets ignore NetworkLock and start even while a normal handler runs. One is
            // taken per frame, and the return keeps a normal packet from also starting that frame.
            // A quick packet with no handler is dropped silently.
            object quickPacket = quickPacketQueue.Count > 0 ? quickPacketQueue.Dequeue() : null;

            if (quickPacket != null)
            {
                Type pType = quickPacket.GetType();
                lockPacketType = pType;

                if (handlerTable.ContainsKey(pType))
                {
                    Debug.Log("Quick Packet Queue Deque! " + pType.Name);
                    StartCoroutine(handlerTable[pType].Invoke(quickPacket));
                }

                return;
            }
        }

        // The lock is taken before the coroutine starts, so even a handler that finishes at once
        // holds the queue until its own line clears the lock.
        if (!NetworkLock) //패킷이 다 처리 안됐으면
        {
            lock (packetQueue)
            {
                object packet = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;

                if (packet == null)
                    return;

                Type pType = packet.GetType();
                lockPacketType = pType;
                if (handlerTable.ContainsKey(pType))
                {
                    NetworkLock = true;
                    lockTime = 0f;
                    StartCoroutine(handlerTable[pType].Invoke(packet));
                }
                else
                {
                    Debug.Log("Received Game Packet, but Not handled. " + packet.GetType().Name);
                }
            }
        }
        else
        {
            lockTime += Time.deltaTime;
        }
    }

    IEnumerator BankrupTimeCheck()
    {
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// bBlindStep from 1 to 4 picks one of four channel sprites, so step 2 shows the second; other
    /// values fall outside the array. On 4:3 screens the badge moves to y -150.
    /// </summary>
    public void UpdateChannelInfo(byte bBlindStep)
    {
        string[] channelSprites = { "gamelist_bigginer", "gamelist_regular", "gamelist_advanced", "gamelist_superior" };
        Transform channelInfo = transform.Find("Camera/AnchorTopLeft/PanelUITopLeft/ChannelInfo");
        if (N_Utils.is4x3Resolution())
        {
            channelInfo.localPosition = new Vector3(channelInfo.localPosition.x, -150f, channelInfo.localPosition.z);
        }

        UISprite sprChannel = channelInfo.gameObject.GetComponent<UISprite>();
        sprChannel.spriteName = channelSprites[bBlindStep - 1];
        sprChannel.Invalidate(false);
    }

    #region PacketCodeSection

    /// <summary>
    /// 재접 시 받는 패킷 처리
    /// </summary>
    /// <param name="packet"></param>
    private IEnumerator OnResTableInfo2(object packet)
    {
        // Sent on join or reconnect, and rebuilds the whole table from one snapshot. The lobby
        // link is dropped and the game link is marked connected first.
        NetworkManager.instance.DisconnectFromLobby();
        NetworkManager.instance.ChangeNetworkState(PACKET_TYPE.GAME, syviTia.EM_NETWORK.CONNECTED);
        MPSC_BC_TABLE_INFO pck = packet as MPSC_BC_TABLE_INFO;
        GlobalData.g_bMySeat = pck.cSeat;

        // A positive remaining social time means a social round is running, and its index is
        // adopted. Otherwise -1 marks none, which lets OnPointTime adopt the next index it sees.
        if (pck.wTimeForSocial > 0)
        {
            nSocialIndex = pck.nSocialIndex;
        }
        else   // 소셜보너스 시간이 종료됨
        {
            nSocialIndex = -1;
        }
        n_socialTImer.setTimeText(pck.wTimeForSocial);
        Debug.Log("OnResTableInfo2 nSocialIndex " + nSocialIndex);

        AndroidManager.Instance.sendBuyPacket();

        UpdateChannelInfo(pck.bBlindStep);

        GlobalData.userTotalAccount = pck.n64DBAccount;
        // A negative seat means the player only watches, so no in-play money is counted.
        if (GlobalData.g_bMySeat >= 0)
        {
            GlobalData.userTotalPlayingAccount = pck.rSeatData[GlobalData.g_bMySeat].n64InplayMoney;
        }
        else
        {
            GlobalData.userTotalPlayingAccount = 0;
        }
        GlobalData.updateTopMenuMoney();

        lblRoomNo.text = string.Format("No:{0}", pck.dwTableNo);
        SetGameState(pck.dwTableState);

        // 좌석의 유저 정보 갱신
        int iEmptySeat = -1;
        for (byte i = 0; i < _bMaxUser; i++)
        {
            Debug.Log(i + "'s user : " + pck.rSeatData[i].osNickName + " " + pck.rSeatData[i].nUserNo);
            // A seat counts as filled when any bit under mask 0x0E is set in its state. iEmptySeat
            // keeps the last unfilled index for the tutorial.
            if ((pck.rSeatData[i].dwSeatState & 0x0000000E) > 0)
            {
                sittingPlayers[i].SetUserInfo((sbyte)i, pck.rSeatData[i]);
                sittingPlayers[i].userMoney = pck.rSeatData[i].n64InplayMoney;
                Debug.Log("player money : " + sittingPlayers[i].userMoney);
            }
            else
            {
                iEmptySeat = i;
            }
        }

        // 서버의 게임 상태 값에 따른 처리
        if (pck.dwTableState == (uint)eBCGameStatus.BetTime)
        {
            // Mid-bet reconnect: the timer resumes from the server's remaining seconds and every
            // filled seat gets its stakes back. rPlayerBet columns are tie, banker, player, banker
            // pair, player pair, the same order OnSelectResult and OnResResultInfo use. Seat money
            // arrives with these stakes already taken off.
            int remainTime = pck.bTime;
            obj_timer.SetActive(true);
            dealTimer = remainTime;
            gameStatus = eBCGameStatus.BetTime;
            int i = 0;
            foreach (BC5Player player in sittingPlayers)
            {
                if (player.userNo != 0)
                {
                    player.userBettingTie = pck.rPlayerBet[i, 0];
                    player.userBettingBanker = pck.rPlayerBet[i, 1];
                    player.userBettingPlayer = pck.rPlayerBet[i, 2];
                    player.userBettingBankerPair = pck.rPlayerBet[i, 3];
                    player.userBettingPlayerPair = pck.rPlayerBet[i, 4];
                    player.userMoney = pck.rSeatData[i].n64InplayMoney;  // 베팅이 이미 되어 있을 경우 베팅 금액을 빼준 상태로 넘어옴
                    PutChips(player);

                    if (player.isMe)
                    {
                        bettedMoney += player.userBettingPlayer + player.userBettingBanker + player.userBettingTie + player.userBettingPlayerPair + player.userBettingBankerPair;
                        Debug.Log(bettedMoney);
                    }
                }
                i++;
            }
        }
        else if (pck.dwTableState == (uint)eBCGameStatus.CardDeal || pck.dwTableState == (uint)eBCGameStatus.End)
        {
            // During dealing or after it, the cards are shown without animation and the stakes are
            // rebuilt the same way; gameStatus becomes CardDeal in both cases.
            gameStatus = eBCGameStatus.CardDeal;
            obj_timer.SetActive(false);

            int[] playerCards = new int[3];
            int[] bankerCards = new int[3];
            for (int i = 0; i < 3; i++)
            {
                playerCards[i] = pck.rPlayerCard[i];
                bankerCards[i] = pck.rBankerCard[i];
            }
            cardResult.gameObject.SetActive(true);
            cardResult.ShowCardsWithoutAnimation(playerCards, bankerCards);

            int seatIndex = 0;
            foreach (BC5Player player in sittingPlayers)
            {
                if (player.userNo != 0)
                {
                    player.userBettingTie = pck.rPlayerBet[seatIndex, 0];
                    player.userBettingBanker = pck.rPlayerBet[seatIndex, 1];
                    player.userBettingPlayer = pck.rPlayerBet[seatIndex, 2];
                    player.userBettingBankerPair = pck.rPlayerBet[seatIndex, 3];
                    player.userBettingPlayerPair = pck.rPlayerBet[seatIndex, 4];
                    player.userMoney = pck.rSeatData[seatIndex].n64InplayMoney;
                    PutChips(player);

                    if (player.isMe)
                    {
                        bettedMoney += player.userBettingPlayer + player.userBettingBanker + player.userBettingTie + player.userBettingPlayerPair + player.userBettingBankerPair;
                    }
                }
                seatIndex++;
            }
        }

        // History holds 64 slots, and 0 marks an empty one. Bit 1 gives result 1, otherwise bit 2
        // gives 2, otherwise 4, so a byte of 2 adds result 2; the pair bits add the pair marks.
        int historySize = 64;

        for (int i = 0; i < historySize; i++)
        {
            if (pck.bHistory[i] > 0)
            {
                int res = (pck.bHistory[i] & 1) > 0 ? 1 : (pck.bHistory[i] & 2) > 0 ? 2 : 4;
                bool pp = (pck.bHistory[i] & BCTableHelper.BET_PLAYER_PAIR) > 0 ? true : false;
                bool bp = (pck.bHistory[i] & BCTableHelper.BET_BANKER_PAIR) > 0 ? true : false;
                historyList.AddHistoryItem(res, pp, bp);
            }
        }

        if (goPanelTutorial.activeSelf)
            goPanelTutorial.SendMessage("SetEmptySeatBaccarat", iEmptySeat);

        // Seat buttons are drawn only after every seat has been filled in.
        ShowSitButtons();

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// 배팅칩 패킷 처리
    /// </summary>
    /// <param name="packet"></param>
    private IEnumerator OnResBetChips(object packet)
    {
        // The array is stored as sent, and InitBettingLimit then reselects the first chip and
        // reprices the five buttons.
        MPSC_BC_BETTING_CHIPS pck = packet as MPSC_BC_BETTING_CHIPS;
        Debug.Log("OnResBetChips###################################################");

        betChips = pck.n64BetChip;

        InitBettingLimit();

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// 바카라 테이블 정보 패킷 처리
    /// </summary>
    /// <param name="packet"></param>
    private IEnumerator OnResTableOption(object packet)
    {
        // Table settings, applied in order: setBetBtnLimit needs lMinBet and n64MaxBet first, and
        // InitBettingLimit then prints the lMaxBetMoney it set.
        MPSC_BC_TABLE_OPTION pck = packet as MPSC_BC_TABLE_OPTION;
        betChips = pck.n64BetChip;
        n_socialTImer.maxTimeValue = pck.wSocialLimitTime;
        _bMaxUser = pck.bMaxPlayer;
        lMinBet = pck.n64MinBet;                        //minimum blind
        n64MaxBet = pck.n64MaxBet;

        setBetBtnLimit();
        InitBettingLimit();

        lblRoomBlind.text = string.Format("Blind:{0:N0}", lMinBet);
        Debug.Log("Max Player : " + pck.bMaxPlayer);
        Debug.Log("Max Blind : " + pck.n64MaxBet);

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// 바카라 좌석앉기 패킷 처리
    /// </summary>
    /// <param name="packet"></param>
    private IEnumerator OnResSitDown(object packet)
    {
        // If the arriving user already appears at some seat, the seat is left as it is, so a
        // repeated packet adds no second copy or glow. Otherwise the seat data and glow effect are
        // applied. When the arriving user is the local player, the seat is recorded, sit buttons
        // turn into invite buttons, emoticons open and the sit-down toast closes.
        MPSC_SEAT_DOWN3 pck = packet as MPSC_SEAT_DOWN3;
        Debug.Log("OnResSitDown cSeat:" + pck.cSeat + " State:" + pck.rSeatData.dwSeatState);

        bool pass = false;
        foreach (BC5Player player in sittingPlayers)
        {
            if (player.userNo == pck.rSeatData.nUserNo)
                pass = true;
        }

        if (!pass)
        {
            sittingPlayers[pck.cSeat].SetUserInfo(pck.cSeat, pck.rSeatData);
            btn_sitDownArray[pck.cSeat].SetActive(false);
            GameObject go = NGUITools.AddChild(sittingPlayers[pck.cSeat].gameObject, goSitEff);
            go.transform.parent = sittingPlayers[pck.cSeat].transform;
            Destroy(go, 2.0f);
        }

        if (user != null)
        {
            Debug.Log("Gartatia Baccarat Bug Test ____________________________________________________________________: " + pck.rSeatData.nUserNo);

            if (user.userNo == pck.rSeatData.nUserNo)
            {
                GlobalData.g_bMySeat = pck.cSeat;
                ShowSitButtons();
                sittingPlayers[pck.cSeat].ShowAvatar(true);
                goEmoticon.GetComponent<UIButton>().isEnabled = true;
                if (sitDownToast != null)
                {
                    Destroy(sitDownToast);
                }
            }
            else
                sittingPlayers[pck.cSeat].ShowAvatar(false);
        }

        if (goPanelTutorial.activeSelf)
            goPanelTutorial.SendMessage("CompleteBacarratTutorial");

        yield break;
    }

    /// <summary>
    /// 좌석 상태 변경 패킷 처리 (일어나기 등)
    /// </summary>
    /// <param name="packet"></param>
    private IEnumerator OnResSeatInfo(object packet)
    {
        // State 0 means the seat emptied: its view is cleared, and a player button list aimed at
        // that player closes. If it was the local player, the seat becomes -1, rebet and double go
        // off, selection falls back to the first chip, chips are disabled and the sit-down toast
        // returns. Otherwise a set value-2 bit only refreshes the seat state.
        MPSC_SEAT_INFO pck = packet as MPSC_SEAT_INFO;
        Debug.Log("OnResSeatInfo cSeat:" + pck.cSeat + " State:" + pck.dwSeatState);

        if (pck.dwSeatState == 0)
        {
            Debug.Log("OnResSeatInfo , User's Seat : " + pck.cSeat + " , state : " + pck.dwSeatState);
            foreach (BC5Player player in sittingPlayers)
            {
                if (player.userSeatNo != pck.cSeat)
                    continue;

                Debug.Log("Player " + player.userName + " is sit up");
                // isMe is read before SitUp, so the check below reflects who sat there before the
                // seat was cleared.
                bool isMe = player.isMe;
                if (playerButtonList.targetPlayer != null && playerButtonList.targetPlayer.userNo == player.userNo)
                {
                    playerButtonList.gameObject.SetActive(false);
                }

                player.SitUp();
                ShowSitButtons();

                if (isMe)
                {
                    GlobalData.g_bMySeat = -1;
                    btn_rebet.isEnabled = false;
                    btn_double.isEnabled = false;
                    historyEmoticonToggle.ShowHistoryList();
                    currentChipNo = BCTableHelper.BETTING_TYPE_1X;
                    currentChipMoney = betChips[0];
                    ChipButtonDisable();
                    goEmoticon.GetComponent<UIButton>().isEnabled = false;
                    makeSitDownToast();
                }
            }
        }
        else if ((pck.dwSeatState & 2) > 0)
        {
            sittingPlayers[pck.cSeat].UpdateState(pck.dwSeatState);
        }

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// 바카라 게임 룸에서 로비 씬으로 되돌아갈 때 패킷 처리
    /// </summary>
    /// <param name="packet"></param>
    private IEnumerator OnCloseInfo(object packet)
    {
        // Leaving the table: the totals go to GlobalData and the lobby opens. NetworkLock stays
        // set and every coroutine on this manager stops, so no queued packet starts afterwards.
        MPSC_CONNECT_CLOSE_RES pck = packet as MPSC_CONNECT_CLOSE_RES;

        GlobalData.tGAccountMoney = GlobalData.g_lTotAccount;
        GlobalData.tSTAccountMoney = pck.n64TotalAccount;
        GlobalData.updateTopMoneyWithServerTotal();

        NetworkManager.instance.OnGotoCasinoLobby();
        NetworkLock = true;

        StopAllCoroutines();
        yield break;
    }

    /// <summary>
    /// 특정 유저가 파산했을 경우
    /// </summary>
    /// <param name="packet"></param>
    private IEnumerator OnResBankrupt(object packet)
    {
        // Bit n of dwBankruptSeatMark marks list entry n, so 0b101 marks entries 0 and 2. The
        // local player gets the bankrupt and offer popups, and the effect plays only while
        // GlobalData.g_lTotAccount is positive. The queue stays locked 2 s so the effects can
        // play.
        MPSC_BANKRUPT pck = packet as MPSC_BANKRUPT;
        Debug.Log("OnResBankrupt dwBankruptSeatMark:" + pck.dwBankruptSeatMark);
        int nNum = 0;
        foreach (BC5Player player in sittingPlayers)
        {
            if ((pck.dwBankruptSeatMark & (1 << nNum)) > 0)
            {
                if (player.isMe)
                {
                    PopupManager.Instance.ShowBankup();
                    PopupManager.Instance.ShowOffer();
                }

                if (GlobalData.g_lTotAccount > 0)
                    EffectUser((sbyte)nNum, eUserEffect.EFFECT_USER_BANKRUP);
            }
            nNum++;
        }

        yield return new WaitForSeconds(2.0f);
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// 다른 유저(자기 자신 배팅 정보 제외)의 배팅 정보가 왔을 때
    /// </summary>
    /// <param name="packet"></param>
    private IEnumerator OnResOtherBettingInfo(object packet)
    {
        // The local player's own echoes are ignored because ClickBetting already drew those chips.
        // The amount added is chip price times count, and the server's figure replaces the seat's
        // balance.
        MPSC_BC_OTHERBETTING_INFO pck = packet as MPSC_BC_OTHERBETTING_INFO;
        sbyte seatNo = pck.cSeat;
        foreach (BC5Player player in sittingPlayers)
        {
            if (player.userSeatNo == seatNo)
            {
                if (!player.isMe)
                {
                    AddBetChip(player, pck.wBetTarget, pck.wMoneyType, pck.wBetAmount, pck.n64Account);
                    BetChipsAnimation(player, pck.wBetTarget, pck.wMoneyType, pck.wBetAmount);
                    panelTableLabel.UpdateFixTableMoney(sittingPlayers, false);
                }
                break;
            }
        }

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// 다른 유저의 리벳 정보 패킷 처리
    /// </summary>
    /// <param name="packet"></param>
    private IEnumerator OnResOtherRebetInfo(object packet)
    {
        // l64BetTotal comes in the server's order (tie, banker, player, banker pair, player pair),
        // so index 2 is passed as player. Chips fly only for other players, as OnClickReBet
        // already drew the local ones, but stakes and balance are stored for everyone.
        MPSC_BC_OTHERREBET_INFO pck = packet as MPSC_BC_OTHERREBET_INFO;
        sbyte seatNo = pck.cSeat;

        Debug.Log("OnResOtherRebetInfo Seat:" + pck.cSeat + " Account:" + pck.n64Account + " P:" + pck.l64BetTotal[(int)BCTableHelper.ePositionIndex.PLAYER]
                        + " B:" + pck.l64BetTotal[(int)BCTableHelper.ePositionIndex.BANKER]
                        + " T:" + pck.l64BetTotal[(int)BCTableHelper.ePositionIndex.TIE]
                        + " PP:" + pck.l64BetTotal[(int)BCTableHelper.ePositionIndex.PLAYER_PAIR]
                        + " BP" + pck.l64BetTotal[(int)BCTableHelper.ePositionIndex.BANKER_PAIR]);

        foreach (BC5Player player in sittingPlayers)
        {
            if (player.userSeatNo == seatNo)
            {
                if (!player.isMe)
                    BurstChipsAnimation(player, pck.l64BetTotal[2], pck.l64BetTotal[1], pck.l64BetTotal[0], pck.l64BetTotal[4], pck.l64BetTotal[3]);
                SetBetChip(player, pck.n64Account, pck.l64BetTotal[2], pck.l64BetTotal[1], pck.l64BetTotal[0], pck.l64BetTotal[4], pck.l64BetTotal[3]);

                break;
            }
        }
        panelTableLabel.UpdateFixTableMoney(sittingPlayers, true);
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// 카드 분배
    /// </summary>
    /// <param name="packet"></param>
    private IEnumerator OnResDealtCardInfo(object packet)
    {
        // Decodes the winner (bit 1 gives 1, bit 2 gives 2, otherwise 4) and counts cards. Each
        // third card that is not the cancel-card value adds one to four, so a player third card
        // with none for the banker gives Five. NetworkLock stays set here and is cleared by
        // OnCompleteCardResultAnimation when the card animation finishes.
        MPSC_BC_CARDDEAL_INFO pck = packet as MPSC_BC_CARDDEAL_INFO;

        int result = (pck.nResult & 1) > 0 ? 1 : (pck.nResult & 2) > 0 ? 2 : 4;

        int[] playerCards = new int[3];
        int[] bankerCards = new int[3];
        resultCardNumbers = eBCResultCardNumbers.Four;
        for (int i = 0; i < 3; i++)
        {
            playerCards[i] = pck.rPlayerCard[i];
            bankerCards[i] = pck.rBankerCard[i];
        }

        if (playerCards[2] != BCTableHelper.BC_RESULT_CANCEL_CARD && bankerCards[2] == BCTableHelper.BC_RESULT_CANCEL_CARD)
            resultCardNumbers = eBCResultCardNumbers.Five;
        else if (playerCards[2] == BCTableHelper.BC_RESULT_CANCEL_CARD && bankerCards[2] != BCTableHelper.BC_RESULT_CANCEL_CARD)
            resultCardNumbers = eBCResultCardNumbers.Five;
        else if (playerCards[2] != BCTableHelper.BC_RESULT_CANCEL_CARD && bankerCards[2] != BCTableHelper.BC_RESULT_CANCEL_CARD)
            resultCardNumbers = eBCResultCardNumbers.Six;

        bool isPP = (pck.nResult & BCTableHelper.BET_PLAYER_PAIR) > 0 ? true : false;
        bool isBP = (pck.nResult & BCTableHelper.BET_BANKER_PAIR) > 0 ? true : false;

        ShowResultCards(playerCards, bankerCards, result, isPP, isBP);

        yield break;
    }

    /// <summary>
    /// 리벳 결과 처리(이긴사람이 획득하는 패킷)
    /// </summary>
    /// <param name="packet"></param>
    private IEnumerator OnResResultInfo(object packet)
    {
        // Pays out seat by seat over 12 slots, skipping empty ones and those with account -1, with
        // 0.1 s between seats. Each seat's chips go to the player for winning regions and to the
        // dealer for the rest, the gain or loss animates, and the account replaces the balance.
        // The queue then stays locked 3 s more so the payout plays out.
        MPSC_BC_RESULT_INFO pck = packet as MPSC_BC_RESULT_INFO;
        Int64[] money = pck.n64Account;

        myEarnMoney = 0;

        for (int i = 0; i < 12; i++)
        {
            if (sittingPlayers[i].userNo != 0 && pck.n64Account[i] != -1)
            {
                // Only the local player's gain goes to winMoneyLabel; OnResTableStatus sets it
                // back to 0 when dealing starts.
                Int64 earnMoney = pck.n64Earn[i];
                if (sittingPlayers[i].userNo == GlobalData.g_iMyUserNo)
                {
                    winMoneyLabel.text = GameManager.Instance.ToStringMoney(earnMoney);
                }
                Debug.Log("Earn Money is : " + earnMoney + " total is : " + money[i] + "  sittingPlayers[i].userNo " + sittingPlayers[i].userNo + " GlobalData.g_iMyUserNo " + GlobalData.g_iMyUserNo);
                sittingPlayers[i].setWinGage(pck.bWinRelayCnt[i]);

                yield return new WaitForSeconds(0.1f);
                ShareChips(sittingPlayers[i], pck.bBetPotWin[i, 0], pck.bBetPotWin[i, 1], pck.bBetPotWin[i, 2], pck.bBetPotWin[i, 3], pck.bBetPotWin[i, 4]);
                gameStatus = eBCGameStatus.End;
                if (earnMoney > 0)
                {
                    StartCoroutine(sittingPlayers[i].EarnMoney(earnMoney));
                }
                else if (earnMoney < 0)
                {
                    StartCoroutine(sittingPlayers[i].LoseMoney(earnMoney));
                }

                // n64Account is the seat's balance, so it replaces the current money.
                sittingPlayers[i].userMoney = money[i];

                // HotPlayer Setting
                int iTempPlayer = sittingPlayers[i].iHotPlayer;
                // The hot-player mark is cleared on each paid seat and set again only on
                // cHotPlayerSeatIdx. The animation plays only when that seat was not hot before,
                // so a seat that stays hot for two rounds animates once. The animation is named by
                // the two-digit seat number plus one, so seat 4 plays "05".
                sittingPlayers[i].iHotPlayer = 0;
                Debug.Log("pck.cHotPlayerSeatIdx " + pck.cHotPlayerSeatIdx + " i " + i);
                if (i == pck.cHotPlayerSeatIdx)
                {
                    sittingPlayers[i].iHotPlayer = 1;
                    if (iTempPlayer != 1)
                    {
                        GameObject go = NGUITools.AddChild(goAnchorCenter, goHotAni);
                        string sSeatNo = string.Format("{0:00}", sittingPlayers[i].userSeatNo + 1);
                        go.GetComponent<SkeletonAnimation>().AnimationName = sSeatNo;
                        Destroy(go, 1.5f);
                    }
                }
            }
        }

        // Every result raises the level bar's counter; the animation shows when it reaches
        // boardGameResultShowCnt, and the count then starts again at 0.
        AssignManager.Instance.gameLVTopUI.gameResultCnt++;
        if (AssignManager.Instance.gameLVTopUI.gameResultCnt >= AssignManager.Instance.gameLVTopUI.boardGameResultShowCnt)
        {
            AssignManager.Instance.gameLVTopUI.showAni();
            AssignManager.Instance.gameLVTopUI.gameResultCnt = 0;
        }

        // After the delay, the level gauge, profile exp and pending achievements are refreshed;
        // the achievement manager gets this round's bettedMoney as its total before the next pop.
        yield return new WaitForSeconds(3f);
        NetworkLock = false;
        AssignManager.Instance.gameLVTopUI.updateGage();

        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
        popNextAchieveQueue();
        N_AchieveManager.Instance.totalBet = bettedMoney;
        N_AchieveManager.Instance.popNextAchieve();
        yield break;
    }

    private IEnumerator onUserAni(object packet)
    {
        // Per slot, code 1 plays the rebuy effect and code 2 the bankrupt effect, plus the
        // bankrupt and offer popups for the local player; other values do nothing.
        MPSC_BC_ACCOUNT_ANI pck = packet as MPSC_BC_ACCOUNT_ANI;

        for (int i = 0; i < 12; i++)
        {
            Debug.Log("pck.bAccountChanged[i] " + pck.bAccountChanged[i]);
            if (pck.bAccountChanged[i] == 1)
            {
                EffectUser((sbyte)i, eUserEffect.EFFECT_USER_REBUY);
            }
            else if (pck.bAccountChanged[i] == 2)
            {
                Debug.Log("sittingPlayers[i].userNo " + sittingPlayers[i].userNo + "  " + GlobalData.g_iMyUserNo);
                if (sittingPlayers[i].userNo == GlobalData.g_iMyUserNo)
                {
                    PopupManager.Instance.ShowBankup();
                    PopupManager.Instance.ShowOffer();
                }
                EffectUser((sbyte)i, eUserEffect.EFFECT_USER_BANKRUP);
            }
        }

        NetworkLock = false;
        yield return 0;
    }

    private IEnumerator OnShuffleResponse(object packet)
    {
        // Holds the queue through the whole shuffle animation plus 2.5 s.
        yield return StartCoroutine(shuffleCard.ShuffleAnimation());
        yield return new WaitForSeconds(2.5f);
        NetworkLock = false;
    }

    IEnumerator OnSelectRequest(object packet)
    {
        // Opens betting for a new round: stores its action id, turns seated observers into sitting
        // players, and keeps last round's stakes in lRebet for the rebet button. ChipButtonEnable
        // then recomputes the chip and rebet or double buttons, and enableBetting lets presses
        // through from here on.
        MPSC_BC_SELECT_REQ pck = packet as MPSC_BC_SELECT_REQ;
        actionID = pck.dwTableActionID;

        gameStatus = eBCGameStatus.BetTime;

        for (int i = 0; i < _bMaxUser; i++)
        {
            BC5Player toFind = FindPlayer((sbyte)i);

            if (toFind != null && toFind.userNo != 0 && toFind.sitStatus == eBCSitStatus.Observe)
            {
                toFind.sitStatus = eBCSitStatus.Sit;
            }
        }

        Int64 _lRebetMoney = 0;
        for (int i = 0; i < 5; i++)
        {
            _lRebetMoney += pck.n64ReBet[i];
            lRebet[i] = pck.n64ReBet[i];
        }

        ChipButtonEnable();
        enableBetting = true;

        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResAccountCash(object packet)
    {
        // Replaces the in-play balance of every seat holding that user number.
        MPSC_ACCOUNT_RES pck = packet as MPSC_ACCOUNT_RES;

        foreach (BC5Player player in sittingPlayers)
        {
            if (player.userNo == pck.nUserNo)
            {
                Debug.Log("player money : " + pck.n64InplayMoney);
                player.userMoney = pck.n64InplayMoney;
            }
        }

        NetworkLock = false;
        yield break;
    }

    IEnumerator OnResChangeAccount(object packet)
    {
        // Adds the server deltas to the global totals and refreshes the top menu; changeAccountNum
        // only numbers the log lines.
        MPSC_CHANGE_ACCOUNT pck = packet as MPSC_CHANGE_ACCOUNT;

        GlobalData.userTotalAccount += pck.n64DBAccount;
        GlobalData.userTotalPlayingAccount += pck.n64InplayMoney;

        GlobalData.updateTopMenuMoney();

        Debug.Log(changeAccountNum++ + "OnResChangeAccount " + pck.n64DBAccount + " " + pck.n64InplayMoney);
        for (int i = 0; i < 12; i++)
        {
            if (sittingPlayers[i].userNo == GlobalData.g_iMyUserNo)
            {
                sittingPlayers[i].userMoney = sittingPlayers[i].userMoney;
                break;
            }
        }
        Debug.Log(changeAccountNum++ + "OnResChangeAccount " + pck.n64DBAccount + " " + pck.n64InplayMoney);

        NetworkLock = false;
        yield break;
    }

    IEnumerator OnHistoryReset(object packet)
    {
        // Clears the history, then holds the queue through the shuffle animation and 2.5 s more.
        historyList.ResetHistory();

        yield return StartCoroutine(shuffleCard.ShuffleAnimation());

        yield return new WaitForSeconds(2.5f);

        NetworkLock = false;
    }

    IEnumerator OnResTableStatus(object packet)
    {
        // Applies a server state change. Start resets the round. Bet plays the localized "place
        // your bets" clip (the MX setting uses the E clip), switches to BetTime and starts a 60 s
        // countdown. Card dealing plays the "no more bets" clip and zeroes the win label, and card
        // open clears the table money labels.
        MPSC_TABLE_STATE pck = packet as MPSC_TABLE_STATE;
        Debug.Log("OnResTableStatus State:___________________________________________" + pck.dwTableState);

        SetGameState(pck.dwTableState);

        if (pck.dwTableState == (uint)eGameState.STATE_START)
        {
            ResetGameSetting();
        }
        else if (pck.dwTableState == (uint)eGameState.STATE_BET)
        {
            switch (ClientInfo.Instance._nLangType)
            {
                case (int)eLang.L_KO:
                    AudioManager.Instance.SetSound(eSOUND.BC_PLACE_YOUR_BETS_K);
                    break;
                case (int)eLang.L_EN:
                    AudioManager.Instance.SetSound(eSOUND.BC_PLACE_YOUR_BETS_E);
                    break;
                case (int)eLang.L_MX:
                    AudioManager.Instance.SetSound(eSOUND.BC_PLACE_YOUR_BETS_E);
                    break;
                case (int)eLang.L_ZH:
                    AudioManager.Instance.SetSound(eSOUND.BC_PLACE_YOUR_BETS_M);
                    break;
            }
            gameStatus = eBCGameStatus.BetTime;
            dealTimer = 60; //원래 37이었는데 STATE_BET 오면 60초를 찍음...
        }
        else if (pck.dwTableState == (uint)eGameState.STATE_CARD_DEALING)
        {
            switch (ClientInfo.Instance._nLangType)
            {
                case (int)eLang.L_KO:
                    AudioManager.Instance.SetSound(eSOUND.BC_NOBET_K);
                    break;
                case (int)eLang.L_EN:
                    AudioManager.Instance.SetSound(eSOUND.BC_NOBET_E);
                    break;
                case (int)eLang.L_MX:
                    AudioManager.Instance.SetSound(eSOUND.BC_NOBET_E);
                    break;
                case (int)eLang.L_ZH:
                    AudioManager.Instance.SetSound(eSOUND.BC_NOBET_M);
                    break;
            }
            gameStatus = eBCGameStatus.CardDeal;
            winMoneyLabel.text = GameManager.Instance.ToStringMoney(0);
        }
        else if (pck.dwTableState == (uint)eGameState.STATE_CARD_OPEN)
        {
            panelTableLabel.TableMoneyClear();
        }

        NetworkLock = false;
        yield break;
    }

    IEnumerator OnResTimeInfo(object packet)
    {
        // Timer type 0 hides the timer, and type 1 shows it and restarts the countdown from bTime;
        // other types change nothing.
        MPSC_TIME_INFO pck = packet as MPSC_TIME_INFO;
        Debug.Log("OnResTimeInfo Type:" + pck.bTimerType + " bTime" + pck.bTime);

        int remainTime = pck.bTime;

        if (pck.bTimerType == 0)
        {
            obj_timer.SetActive(false);
        }
        else if (pck.bTimerType == 1)
        {
            obj_timer.SetActive(true);

            dealTimer = remainTime;
        }

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Only releases the queue.
    /// </summary>
    IEnumerator OnSysError(object packet)
    {
        NetworkLock = false;
        yield break;
    }

    IEnumerator OnSysMsg(object packet)
    {
        // Only type 6 is handled: the message becomes an emoticon on the sender's seat, and cSeat
        // indexes sittingPlayers directly.
        MPBT_MSG pck = packet as MPBT_MSG;

        switch (pck.bType)
        {
            case 6:     // 이모티콘
                Debug.Log("Gartatia Emoticon ________________________________________ : " + pck.pMsg);
                int sprName = GameManager.Instance.GetEmoticonName(pck.pMsg);
                sittingPlayers[pck.cSeat].SetEmoticon(sprName);
                Debug.Log(sittingPlayers[pck.cSeat].userName + "emoticon!1" + pck.pMsg + "2");
                break;
        }

        yield break;
    }

    IEnumerator OnResPresent(object packet)
    {
        // The present animation runs on its own coroutine, so the queue is released at once
        // instead of after the animation.
        MPSC_PRESENT_SEND_RES pck = packet as MPSC_PRESENT_SEND_RES;
        int id = pck.nPresentCode;
        sbyte toSeat = pck.cToSeat;
        sbyte fromSeat = pck.cFromSeat;

        StartCoroutine(sendPresent.SendPresent(fromSeat, toSeat, id));

        NetworkLock = false;
        yield break;
    }

    IEnumerator OnSelectResult(object packet)
    {
        // The server's answer to betting: every seat's balance and stakes are overwritten, with
        // columns in tie, banker, player, banker pair, player pair order. The local bettedMoney is
        // added to the global point counters, and isBetted records a stake so OnStageClear may ask
        // for a time bonus.
        MPSC_BC_SELECT_RESULT pck = packet as MPSC_BC_SELECT_RESULT;
        int nNum = 0;

        foreach (BC5Player p in sittingPlayers)
        {
            SyncMoney(p, nNum, pck.n64Account[nNum], pck.n64Bet[nNum, 2], pck.n64Bet[nNum, 1], pck.n64Bet[nNum, 0], pck.n64Bet[nNum, 4], pck.n64Bet[nNum, 3]);
            nNum++;
        }
        GlobalData.g_lFPPoint += bettedMoney;

        // 게임 Lv UI작업
        AssignManager.Instance.gameLVTopUI.gamePoint += bettedMoney;

        if (bettedMoney > 0)
        {
            isBetted = true;
        }

        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();

        panelTableLabel.UpdateFixTableMoney(sittingPlayers, true);

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Set once a select result arrives with a stake; OnStageClear asks for the time bonus only
    /// when it is true.
    /// </summary>
    bool isBetted = false;

    IEnumerator OnStageClear(object packet)
    {
        // Requests the time bonus only when none is stored in PlayerPrefs and the player has bet.
        // The parameter lambda returns false without adding parameters when the user number is 0
        // or the login token is empty, and the reply goes to ApiTimeBonusCallback.
        if (!PlayerPrefs.HasKey("timebonus") && isBetted)
        {
            AndroidManager.Instance.mgasclient.Enq(
                MGASElement.Create()
                    .SetController("/TimeBonus")
                    .SetParam(new MGASSetParam(el =>
                    {
                        if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) return false;
                        el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken).AddURiParam(0);
                        return true;
                    }))
                    .SetCallback(ApiTimeBonusCallback));
        }

        NetworkLock = false;

        yield break;
    }

    IEnumerator OnStageEndReq(object packet)
    {
        Debug.Log("OnStageEndReq");
        // Answers with the stage number saved by OnStageInfo.
        NetworkManager.SendPacketToGame(new MPCS_STAGE_END_RES { HWord = FPPacket.HPD_PLAY, LWord = FPPacket.MPCS_STAGE_END_RES_TAG, dwStageNo = dwStageNo });
        NetworkLock = false;
        yield break;
    }

    IEnumerator OnStageInfo(object packet)
    {
        MPSC_STAGE_INFO pck = packet as MPSC_STAGE_INFO;
        dwStageNo = pck.dwStageNo;
        NetworkLock = false;
        yield break;
    }

    IEnumerator OnAchievementInfo(object packet)
    {
        // Share type 4 plays the big-win effect and type 1 the level-up effect on that seat; then
        // the next queued achievement packet starts.
        MPSC_ACHIEVEMENT_INFO pck = packet as MPSC_ACHIEVEMENT_INFO;

        if (pck.bShareType == 4)
        {
            EffectUser(pck.cSeatIdx, eUserEffect.EFFECT_USER_BIGWIN);
        }
        else if (pck.bShareType == 1)
        {
            EffectUser(pck.cSeatIdx, eUserEffect.EFFECT_USER_LEVELUP);
        }

        popNextAchieveQueue();

        NetworkLock = false;
        yield break;
    }

    IEnumerator OnResRStatusInfo(object packet)
    {
        MPSC_R_STATUS_INFO pck = packet as MPSC_R_STATUS_INFO;

        // Only the game jackpot type is shown; other status types just release the queue.
        if (pck.bType == (int)RStatusType.GAME_JP)  //jp(캐비넷?)
        {
            AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().OnJackpotRenew(pck.n64Data);
        }

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Any earlier arrow is removed first. The new one lives 2 s, and tutoBetArrowShowInterval then
    /// shows the bet arrow from 2 s to 4 s.
    /// </summary>
    public void addUserTutorialArrow(GameObject p_userObj)
    {
        if (userTutoArrowObj != null)
            Destroy(userTutoArrowObj);

        userTutoArrowObj = NGUITools.AddChild(p_userObj, tutorialUserArrow);
        Destroy(userTutoArrowObj, 2f);
        StartCoroutine(tutoBetArrowShowInterval());
    }

    public GameObject tutoBetArrowObj = null;
    GameObject userTutoArrowObj;
    IEnumerator tutoBetArrowShowInterval()
    {
        yield return new WaitForSeconds(2f);
        tutoBetArrowObj.SetActive(true);
        yield return new WaitForSeconds(2f);
        tutoBetArrowObj.SetActive(false);
    }

    IEnumerator OnResQuestComplete(object packet)
    {
        MPSC_QUEST_COMPLETE pck = packet as MPSC_QUEST_COMPLETE;

        Debug.Log("Quest Complete Packet : " + pck.wQuestInx);

        QuestManager.Instance.RegisterCompleteQuest(pck.wQuestInx);
        QuestManager.Instance.CheckShowCompleteQuest();

        NetworkLock = false;
        yield break;
    }

    IEnumerator OnResBiggestMVP(object packet)
    {
        // Sets iMVP on seated players to their rank from 1 to 3 by matching nicknames, and to 0
        // for everyone else. The seat animation plays only when a player newly becomes rank 1. The
        // packet is kept for the ranking tab, which is redrawn.
        MPSC_BIGGEST_MVP pck = packet as MPSC_BIGGEST_MVP;

        foreach (BC5Player p in sittingPlayers)
        {
            if (p.userNo > 0)
            {
                int iTemp = p.iMVP;
                p.iMVP = 0;
                for (int i = 0; i < 3; i++)
                {
                    if (p.userName.Equals(pck.szNickName[i]))
                    {
                        Debug.Log("OnResBiggestMVP Cnt:" + i + " Money" + pck.l64Money[i] + " NickName:" + pck.szNickName[i]);
                        p.iMVP = i + 1;
                        if (i == 0 && iTemp != 1)
                        {
                            GameObject go = NGUITools.AddChild(goAnchorCenter, goMvpAni);
                            string sSeatNo = string.Format("{0:00}", p.userSeatNo + 1);
                            go.GetComponent<SkeletonAnimation>().AnimationName = sSeatNo;
                            Destroy(go, 1.5f);
                        }
                    }
                }
            }
        }
        dataBiggestMVP = pck;
        UpdateMVPandHotPleyr();

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Last hot-player packet, kept for the ranking tab.
    /// </summary>
    MPSC_HOT_PLAYER dataHotPlayer = new MPSC_HOT_PLAYER();

    IEnumerator OnResHotPlayer(object packet)
    {
        MPSC_HOT_PLAYER pck = packet as MPSC_HOT_PLAYER;

        dataHotPlayer = pck;
        UpdateMVPandHotPleyr();

        NetworkLock = false;
        yield break;
    }

    IEnumerator OnTransferInfo(object packet)
    {
        // Table number 0 means the transfer failed. Otherwise the game link is dropped, and after
        // 1 s the target table is stored for the join and the client connects to the dotted
        // address built from dwIp[0..3] on the given port.
        btn_OtherTable.GetComponent<UIButton>().isEnabled = true;
        MPSC_TRANSFER_INFO pck = packet as MPSC_TRANSFER_INFO;
        Debug.Log("OnTransferInfo wTableNo:" + pck.trans_data.wTableNo);
        if (pck.trans_data.wTableNo != 0)
        {
            NetworkManager.instance.DisconnectFromGame();
            yield return new WaitForSeconds(1f);
            DataHelper.Instance().Overwrite(new TargetGameTable(pck.trans_data.wTableNo, 0, TargetGameTable.eJoinType.ROOM_CONNECT_JOIN));

            string ip_add = string.Format("{0}.{1}.{2}.{3}", pck.trans_data.dwIp[0], pck.trans_data.dwIp[1], pck.trans_data.dwIp[2], pck.trans_data.dwIp[3]);
            NetworkManager.ConnectToGame(ip_add, pck.trans_data.wPort);
        }
        else
        {
            PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_TABLE_TRANSFER_FAIL, null);
        }

        NetworkLock = false;
        yield break;
    }

    IEnumerator onSocialPoint(object packet)
    {
        // Updates the social board. When rank 1 is filled, the crown (iMVP 1) goes to the seated
        // player who matches rank 1 with positive points, the other seated players lose it, and
        // the animation plays only for a new holder.
        MPSC_BC_SOCIALPOINT pck = packet as MPSC_BC_SOCIALPOINT;
        Debug.Log("onSocialPoint " + pck.n64TotialSocialPoint);
        Debug.Log("pck.rSocialBoard[0].bRank " + pck.rSocialBoard[0].bRank);
        socialRankObj.n64TotialSocialPoint = pck.n64TotialSocialPoint;
        socialRankObj.setUserSicialBoard(pck.rSocialBoard);

        if (pck.rSocialBoard[0].bRank > 0)
        {
            foreach (BC5Player p in sittingPlayers)
            {
                if (p.userNo > 0)
                {
                    int iTemp = p.iMVP;
                    p.iMVP = 0;
                    if (p.userNo == pck.rSocialBoard[0].nUserNo && pck.rSocialBoard[0].n64SocialPoint > 0)
                    {
                        p.iMVP = 1;
                        if (iTemp != 1)
                        {
                            GameObject go = NGUITools.AddChild(goAnchorCenter, goMvpAni);
                            string sSeatNo = string.Format("{0:00}", p.userSeatNo + 1);
                            go.GetComponent<SkeletonAnimation>().AnimationName = sSeatNo;
                            Destroy(go, 1.5f);
                        }
                    }
                }
            }
        }
        NetworkLock = false;
        yield return 0;
    }

    IEnumerator onSocialPointReward(object packet)
    {
        // Fills the payout popup row by row, using the seated player's portrait or AssignManager's
        // fallback texture for players not at the table. The local player's reward is added to the
        // playing total, and a positive reward also plays the money animation.
        MPSC_BC_SOCIALREWARD pck = packet as MPSC_BC_SOCIALREWARD;
        Debug.Log("onSocialPointReward ");

        socialPaymentPop.gameObject.SetActive(true);
        socialPaymentPop.InitPaymentUserLength();

        for (int i = 0; i < pck.rSRBoard.Length; i++)
        {
            BC5Player tPlayer = findUserWithUserNo(pck.rSRBoard[i].nUserNo);
            if (tPlayer != null)
            {
                socialPaymentPop.SetPaymentUser(pck.rSRBoard[i].bRank, tPlayer.portrait.mainTexture, pck.rSRBoard[i].osNickName, pck.rSRBoard[i].n64SocialPoint, pck.rSRBoard[i].n64Reward);
            }
            else
            {
                socialPaymentPop.SetPaymentUser(pck.rSRBoard[i].bRank, AssignManager.Instance.textureLoad, pck.rSRBoard[i].osNickName, pck.rSRBoard[i].n64SocialPoint, pck.rSRBoard[i].n64Reward);
            }
            if (pck.rSRBoard[i].nUserNo == GlobalData.g_iMyUserNo)
            {
                GlobalData.userTotalPlayingAccount += pck.rSRBoard[i].n64Reward;
                GlobalData.updateTopMenuMoney();
                socialPaymentPop.SetMeRanking(pck.rSRBoard[i].bRank);
                if (pck.rSRBoard[i].n64Reward > 0)
                {
                    CPopupManager.Instance.makeMoneyAni();
                }
            }
        }

        socialRankObj.socialRankHideAll();

        NetworkLock = false;
        yield return 0;
    }

    /// <summary>
    /// Numbers of 0 or below return null, so empty seats with userNo 0 never match.
    /// </summary>
    private BC5Player findUserWithUserNo(int p_userNo)
    {
        foreach (BC5Player player in sittingPlayers)
        {
            if (player.userNo == p_userNo && p_userNo > 0)
            {
                return player;
            }
        }
        return null;
    }

    /// <summary>
    /// Counts wTimeForSocial down once a second for a saved point-time packet; OnPointTime stops
    /// and restarts it by name, which needs the string form of StartCoroutine used here.
    /// </summary>
    private IEnumerator timerMinus()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            wTimeForSocial--;
        }
    }

    /// <summary>
    /// wTimeForSocial is the remaining time of the packet saved in pointTimePck, a point-time
    /// packet for a social round other than the current one; it waits there until
    /// OnClosePointPayment or a later packet applies it.
    /// </summary>
    ushort wTimeForSocial;
    MPSC_BC_POINT_TIME pointTimePck = null;
    public N_NGUISocialTimer n_socialTImer;

    IEnumerator OnPointTime(object packet)
    {
        // Runs straight from OnPacket, not from the queue, so it never touches NetworkLock. With
        // no current round (-1) the packet's index is adopted. On a match, the timer shows the
        // saved countdown when the saved packet is for this same round, and otherwise the packet's
        // own time; a deferred social info packet is then replayed. A packet for another round is
        // saved and counted down locally.
        MPSC_BC_POINT_TIME pck = packet as MPSC_BC_POINT_TIME;

        StopCoroutine("timerMinus");

        if(nSocialIndex == -1)
        {
            nSocialIndex = pck.nSocialIndex;
        }
        if (nSocialIndex == pck.nSocialIndex)
        {
            if (pointTimePck != null && pointTimePck.nSocialIndex == pck.nSocialIndex)
            {
                n_socialTImer.setTimeText(wTimeForSocial);
                Debug.Log("set before time "+ pck.nSocialIndex+" Time:" + wTimeForSocial);
            }
            else
            {
                n_socialTImer.setTimeText(pck.dwTime);
                Debug.Log("set  time " + pck.nSocialIndex + " Time:" + pck.dwTime);
            }
            if (socialPointPrePck != null)
            {
                StartCoroutine(handlerTable[typeof(MPSC_BC_SOCIAL_INFO)](socialPointPrePck));
            }

            socialPointPrePck = null;
            // A saved packet for another round keeps counting down; one for this round has now
            // been used and is dropped.
            if (pointTimePck != null && pointTimePck.nSocialIndex != pck.nSocialIndex)
                StartCoroutine("timerMinus");
            else
                pointTimePck = null;
        }
        else
        {
            pointTimePck = pck;
            StartCoroutine("timerMinus");
            wTimeForSocial = pck.dwTime;
            Debug.Log("save time " + pck.nSocialIndex + " Time:" + pointTimePck);
        }
        yield break;
    }

    MPSC_BC_SOCIAL_INFO socialPointPrePck = null;
    public BCSocialBoardList socialRankObj;
    public SocialPayment socialPaymentPop;
    /// <summary>
    /// Board data for a round other than nSocialIndex waits in socialPointPrePck until OnPointTime
    /// adopts that round. For the current round it updates the board and crown the same way
    /// onSocialPoint does.
    /// </summary>
    IEnumerator OnSocialInfo(object packet)
    {
        MPSC_BC_SOCIAL_INFO pck = packet as MPSC_BC_SOCIAL_INFO;

        Debug.Log("OnSocialInfo nSocialIndex " + pck.nSocialIndex);

        Debug.Log("onSocialPoint " + pck.n64TablePoint);
        Debug.Log("pck.rSocialBoard[0].bRank " + pck.rSocialBoard[0].bRank);
        if (pck.nSocialIndex != nSocialIndex)
        {
            socialPointPrePck = pck;
        }
        else
        {
            socialRankObj.n64TotialSocialPoint = pck.n64TablePoint;
            socialRankObj.setUserSicialBoard(pck.rSocialBoard);

            if (pck.rSocialBoard[0].bRank > 0)
            {
                foreach (BC5Player p in sittingPlayers)
                {
                    if (p.userNo > 0)
                    {
                        int iTemp = p.iMVP;
                        p.iMVP = 0;
                        if (p.userNo == pck.rSocialBoard[0].nUserNo && pck.rSocialBoard[0].n64SocialPoint > 0)
                        {
                            p.iMVP = 1;
                            if (iTemp != 1)
                            {
                                GameObject go = NGUITools.AddChild(goAnchorCenter, goMvpAni);
                                string sSeatNo = string.Format("{0:00}", p.userSeatNo + 1);
                                go.GetComponent<SkeletonAnimation>().AnimationName = sSeatNo;
                                Destroy(go, 1.5f);
                            }
                        }
                    }
                }
            }
            socialPointPrePck = null;
        }
        NetworkLock = false;
        yield break;
    }

    static Dictionary<string, int> dvb;
    /// <summary>
    /// Current social round; -1 means none. It is set to -1 when a payout popup closes or when the
    /// table snapshot shows no social time.
    /// </summary>
    private int nSocialIndex;

    /// <summary>
    /// Closing the payout popup ends the round (-1) and replays any saved point-time packet, which
    /// OnPointTime then adopts as the new round.
    /// </summary>
    public void OnClosePointPayment(Int64 tRewards)
    {
        nSocialIndex = -1;
        if (pointTimePck != null)
        {
            StartCoroutine(handlerTable[typeof(MPSC_BC_POINT_TIME)](pointTimePck));
        }
    }

    //소셜보너스 돈 얻은거 보여줌
    IEnumerator OnPointPayment(object packet)
    {
        // Same popup fill as onSocialPointReward, read from the payment board.
        MPSC_BC_POINT_PAYMENT pck = packet as MPSC_BC_POINT_PAYMENT;

        socialPaymentPop.gameObject.SetActive(true);
        socialPaymentPop.InitPaymentUserLength();

        for (int i = 0; i < pck.rSResultBoard.Length; i++)
        {
            BC5Player tPlayer = findUserWithUserNo(pck.rSResultBoard[i].nUserNo);
            if (tPlayer != null)
            {
                socialPaymentPop.SetPaymentUser(pck.rSResultBoard[i].bRank, tPlayer.portrait.mainTexture, pck.rSResultBoard[i].osNickName, pck.rSResultBoard[i].n64SocialPoint, pck.rSResultBoard[i].n64Reward);
            }
            else
            {
                socialPaymentPop.SetPaymentUser(pck.rSResultBoard[i].bRank, AssignManager.Instance.textureLoad, pck.rSResultBoard[i].osNickName, pck.rSResultBoard[i].n64SocialPoint, pck.rSResultBoard[i].n64Reward);
            }
            if (pck.rSResultBoard[i].nUserNo == GlobalData.g_iMyUserNo)
            {
                GlobalData.userTotalPlayingAccount += pck.rSResultBoard[i].n64Reward;
                GlobalData.updateTopMenuMoney();
                socialPaymentPop.SetMeRanking(pck.rSResultBoard[i].bRank);
                if (pck.rSResultBoard[i].n64Reward > 0)
                {
                    CPopupManager.Instance.makeMoneyAni();
                }
            }

        }

        socialRankObj.socialRankHideAll();

        NetworkLock = false;
        yield return 0;
    }

    #endregion PacketCodeSection

    // 모든 업적 아웃 시 호출
    public void OnAllAhieveOut()
    { }

    // 처리 하지 못한 업적 아웃 시 호출
    public void OnUnHandleAhieveOut(object pck)
    { }

    //===================================================================
    // Initialize
    //===================================================================
    public override void SetCallback()
    {
        // The card animation reports its end here, and that callback releases the queue after a
        // deal.
        cardResult.callback = OnCompleteCardResultAnimation;
    }

    /// <summary>
    /// Ends the deal. OnResDealtCardInfo left NetworkLock set and it is released here, so the next
    /// packet waits for the card animation. The result goes into history and into the record tally,
    /// where 4 counts as player, 2 as banker and 1 as tie. Each pair adds to its own count and to
    /// total, so a banker win with a player pair adds 2 to total.
    /// </summary>
    private void OnCompleteCardResultAnimation(bool isPP, bool isBP)
    {
        NetworkLock = false;

        // In case of unknown packet received, history could not add history. Can see gameResult during BetTime...
        if (gameResult != -1)
        {
            historyList.AddHistoryItem(gameResult, isPP, isBP);

            if ((gameResult & 4) > 0)
                menuButtonList.popupRecord.player += 1;
            else if ((gameResult & 2) > 0)
                menuButtonList.popupRecord.banker += 1;
            else if ((gameResult & 1) > 0)
                menuButtonList.popupRecord.tie += 1;

            menuButtonList.popupRecord.total += 1;

            if (isPP)
            {
                menuButtonList.popupRecord.playerPair += 1;
                menuButtonList.popupRecord.total += 1;
            }
            if (isBP)
            {
                menuButtonList.popupRecord.bankerPair += 1;
                menuButtonList.popupRecord.total += 1;
            }
        }
    }

    /// <summary>
    /// Hides the timer and disables rebet and double before the cards animate; the result and pair
    /// flags are kept for the animation's end.
    /// </summary>
    private void ShowResultCards(int[] pCard, int[] bCard, int result, bool isPP, bool isBP)
    {
        obj_timer.SetActive(false);

        btn_rebet.isEnabled = false;
        btn_double.isEnabled = false;
        if (IsDoublebetBtnActive())
        {
            btn_rebet.gameObject.SetActive(false);
            btn_double.gameObject.SetActive(true);
        }
        else
        {
            btn_rebet.gameObject.SetActive(true);
            btn_double.gameObject.SetActive(false);
        }

        gameStatus = eBCGameStatus.CardDeal;
        cardResult.gameObject.SetActive(true);
        StartCoroutine(cardResult.BaccaratCardOpenAnimation(pCard, bCard, isPP, isBP));
        gameResult = result;
        isPlayerPair = isPP;
        isBankerPair = isBP;
    }

    /// <summary>
    /// Round reset on STATE_START: clears every seat's round state, hides the cards, lifts the
    /// max-bet block and zeroes bettedMoney. lbl_timer goes back to "15" because Update parses it
    /// as a number.
    /// </summary>
    private void ResetGameSetting()
    {
        foreach (BC5Player p in sittingPlayers)
        {
            p.ResetPlayerSetting();
        }
        cardResult.gameObject.SetActive(false);
        isMaxBetMoney = false;

        isPlayerPair = false;
        isBankerPair = false;

        gameStatus = eBCGameStatus.StartTime;
        resultCardNumbers = eBCResultCardNumbers.None;
        bettedMoney = 0;
        lbl_timer.text = "15";
    }

    /// <summary>
    /// Selects the first chip and writes the min and max labels and the five chip prices;
    /// lMaxBetMoney must already be set by setBetBtnLimit for the max label to be right.
    /// </summary>
    private void InitBettingLimit()
    {
        long min = betChips[0];

        currentChipMoney = betChips[0];
        currentChipNo = BCTableHelper.BETTING_TYPE_1X;
        Debug.Log("###################################################");
        Debug.Log("GameManager.Instance.ToStringMoney(min, GameManager.eMoneyPrintType.MONEY_TYPE_TABLE) " + GameManager.Instance.ToStringMoney(min, GameManager.eMoneyPrintType.MONEY_TYPE_TABLE));
        spr_bettingLimit.transform.Find("minLabel").GetComponent<UILabel>().text = GameManager.Instance.ToStringMoney(lMinBet, GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);
        spr_bettingLimit.transform.Find("maxLabel").GetComponent<UILabel>().text = GameManager.Instance.ToStringMoney(lMaxBetMoney, GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);

        string[] aBet = new string[5];
        for (int i = 0; i < 5; i++)
        {
            aBet[i] = GameManager.Instance.ToStringMoney(betChips[i], GameManager.eMoneyPrintType.MONEY_TYPE_NODALAR);
            btn_chips[i].GetComponent<BCChipButton>().price.text = aBet[i];
        }
    }

    /// <summary>
    /// Spawns the effect prefab for eff on the player at cSeat and destroys it after 2 s; an
    /// unknown seat does nothing. Bankrupt is drawn at 0.8 scale, and level-up plays animation "01"
    /// once at half scale, 20 units lower.
    /// </summary>
    void EffectUser(sbyte cSeat, eUserEffect eff)
    {
        BC5Player p = FindPlayer(cSeat);
        if (p == null)
            return;

        GameObject effect = NGUITools.AddChild(p.gameObject, arryPrefUserEffect[(int)eff]);

        if (eff == eUserEffect.EFFECT_USER_BANKRUP)
            effect.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        else if (eff == eUserEffect.EFFECT_USER_LEVELUP)
        {
            Spine.TrackEntry entry = effect.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "01", false);
            entry.loop = false;
            effect.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            effect.transform.localPosition = new Vector3(0, -20, 0);
        }
        Destroy(effect, 2f);
    }

    /// <summary>
    /// Matches on the player's seat number, not the list index; returns null when nobody holds that
    /// seat.
    /// </summary>
    private BC5Player FindPlayer(sbyte cSeat)
    {
        foreach (BC5Player player in sittingPlayers)
        {
            if (player.userSeatNo == cSeat)
                return player;
        }
        return null;
    }

    /// <summary>
    /// Slides the bottom children up from y -170 over 0.3 s after a 0.2 s delay; the bottom row
    /// ends at x 100, y 73.
    /// </summary>
    private void MoveUpBottomAnchors()
    {
        anchorBottomLeft.SetActive(true);
        anchorBottom.SetActive(true);

        foreach (Transform child in anchorBottomLeft.transform)
        {
            child.localPosition = new Vector3(0f, -170f, 0f);
            HotweenAnimation.MoveTo(child, new Vector3(0f, 0f, 0f), 0.2f, 0.3f, EaseType.Linear, null);
        }

        foreach (Transform child in anchorBottom.transform)
        {
            child.localPosition = new Vector3(100f, -170f, 0f);
            HotweenAnimation.MoveTo(child, new Vector3(100f, 73f, 0f), 0.2f, 0.3f, EaseType.Linear, null);
        }
    }

    /// <summary>
    /// Greys and deselects every chip and flags it disabled so OnClickChip rejects it. Colliders
    /// stay on, so taps still arrive and are refused there.
    /// </summary>
    void ChipButtonDisable()
    {
        btn_rebet.isEnabled = false;
        btn_double.isEnabled = false;
        foreach (GameObject go in btn_chips)
        {
            go.GetComponent<UISprite>().spriteName = "Ui_Btn_Chip_Disable";
            go.GetComponent<BCChipButton>().NotSelected();
            go.GetComponent<BCChipButton>().setBtnEnable(false);
            go.GetComponent<Collider>().enabled = true;
        }
    }

    /// <summary>
    /// Rebuilds the chip row from the balance and the cap. Chip i's flag is 1 &lt;&lt; i, so
    /// ChipFlagToUnit finds a price only if the BETTING_TYPE flags are those bits. A chip is greyed
    /// when it costs more than the balance or would push bettedMoney past lMaxBetMoney.
    /// Level-locked chips are greyed yet still flagged enabled, because OnClickChip refuses them
    /// itself. E.g. with balance 3000, cap 5000 and 4000 already bet, a 1000 chip passes and a 2000
    /// chip is greyed.
    /// </summary>
    void ChipButtonEnable()
    {
        if (user == null)
        {
            return;
        }

        long eMoney = user.userMoney;
        int i = 0;
        foreach (GameObject go in btn_chips)
        {
            go.GetComponent<Collider>().enabled = true;
            uint btnFlag = (uint)1 << i;
            long iMoney = ChipFlagToUnit(btnFlag);
            if (iMoney > eMoney || bettedMoney + iMoney > lMaxBetMoney)   // 칩 버튼 비활성화
            {
                go.GetComponent<UISprite>().spriteName = "Ui_Btn_Chip_Disable";
            }
            else
            {
                if ((GlobalData.g_bLevel < 5 && i >= 4) || (GlobalData.g_bLevel < 3 && i >= 1))
                {
                    go.GetComponent<UISprite>().spriteName = "Ui_Btn_Chip_Disable";
                }
                else
                {
                    go.GetComponent<UISprite>().spriteName = "Ui_Btn_Chip_" + (i);
                }
                go.GetComponent<BCChipButton>().setBtnEnable(true);
            }

            i++;
        }

        // The selected chip is found again by price, and then the rebet and double pair is
        // recomputed.
        int idx = ChipFlagToIdx(currentChipNo);
        RepositionChipButtons(idx);

        btn_rebet.isEnabled = IsRebetBtnActive();
        btn_double.isEnabled = IsDoublebetBtnActive();
        if (IsDoublebetBtnActive())
        {
            btn_rebet.gameObject.SetActive(false);
            btn_double.gameObject.SetActive(true);
        }
        else
        {
            btn_rebet.gameObject.SetActive(true);
            btn_double.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// True only when nothing is staked yet this round and last round's total is positive and
    /// within the balance.
    /// </summary>
    bool IsRebetBtnActive()
    {
        if (user == null)
        {
            return false;
        }

        if (bettedMoney > 0)
        {
            return false;
        }

        long rebet_sum = lRebet[(int)BCTableHelper.ePositionIndex.PLAYER] +
                            lRebet[(int)BCTableHelper.ePositionIndex.BANKER] +
                                lRebet[(int)BCTableHelper.ePositionIndex.TIE] +
                                    lRebet[(int)BCTableHelper.ePositionIndex.PLAYER_PAIR] +
                                        lRebet[(int)BCTableHelper.ePositionIndex.BANKER_PAIR];

        if (rebet_sum > user.userMoney)
        {
            return false;
        }

        if (rebet_sum == 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// True when there is a stake, the balance can cover it again, and double the stake stays
    /// within the cap; e.g. a bet of 2000 with balance 5000 and cap 5000 passes, since 4000 ≤ 5000.
    /// </summary>
    bool IsDoublebetBtnActive()
    {
        if (user == null)
        {
            return false;
        }

        if (bettedMoney == 0)
        {
            return false;
        }

        if (bettedMoney > user.userMoney)
        {
            return false;
        }

        if (bettedMoney * 2 > lMaxBetMoney)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Unknown flags give 0.
    /// </summary>
    long ChipFlagToUnit(uint btnFlag)
    {
        long ret = 0;
        switch (btnFlag)
        {
            case BCTableHelper.BETTING_TYPE_1X:
                ret = betChips[0];
                break;
            case BCTableHelper.BETTING_TYPE_2X:
                ret = betChips[1];
                break;
            case BCTableHelper.BETTING_TYPE_4X:
                ret = betChips[2];
                break;
            case BCTableHelper.BETTING_TYPE_8X:
                ret = betChips[3];
                break;
            case BCTableHelper.BETTING_TYPE_16X:
                ret = betChips[4];
                break;
        }
        return ret;
    }

    /// <summary>
    /// Works through the price, so equal-priced chips resolve to the lower index, and an unknown
    /// flag falls to index 0 unless some chip is priced 0.
    /// </summary>
    int ChipFlagToIdx(uint btnFlag)
    {
        long ret = ChipFlagToUnit(btnFlag);
        int iRet = 0;
        for (int i = 0; i < 5; i++)
        {
            if (ret == betChips[i])
            {
                iRet = i;
                break;
            }
        }
        return iRet;
    }

    /// <summary>
    /// Indexes outside 0 to 4 map to the 1X flag.
    /// </summary>
    uint IdxToChipFlag(int i)
    {
        uint ret = 0;

        switch (i)
        {
            case 0:
                ret = BCTableHelper.BETTING_TYPE_1X;
                break;

            case 1:
                ret = BCTableHelper.BETTING_TYPE_2X;
                break;

            case 2:
                ret = BCTableHelper.BETTING_TYPE_4X;
                break;

            case 3:
                ret = BCTableHelper.BETTING_TYPE_8X;
                break;

            case 4:
                ret = BCTableHelper.BETTING_TYPE_16X;
                break;

            default:
                ret = BCTableHelper.BETTING_TYPE_1X;
                break;
        }

        return ret;
    }

    #region Chip Sections

    private GameObject GetBettingRegion(int betType)
    {
        switch (betType)
        {
            case BCTableHelper.BC_BET_TARGET_PLAYER:
                return regionPlayer;
            case BCTableHelper.BC_BET_TARGET_BANKER:
                return regionBanker;
            case BCTableHelper.BC_BET_TARGET_TIE:
                return regionTie;
            case BCTableHelper.BC_BET_TARGET_PPAIR:
                return regionPlayerPair;
            case BCTableHelper.BC_BET_TARGET_BPAIR:
                return regionBankerPair;
            default:
                return null;
        }
    }

    /// <summary>
    /// Overwrites the balance and all five stakes with server values; nNum plays no part.
    /// </summary>
    private void SyncMoney(BC5Player player, int nNum, long n64Account, long bPlayer, long bBanker, long bTie, long bPlayerPair, long bBankerPair)
    {
        player.userMoney = n64Account;
        player.userBettingPlayer = bPlayer;
        player.userBettingBanker = bBanker;
        player.userBettingTie = bTie;
        player.userBettingBankerPair = bBankerPair;
        player.userBettingPlayerPair = bPlayerPair;
    }

    /// <summary>
    /// Same stores as SyncMoney. Callers run BurstChipsAnimation before it, because that call needs
    /// the old stakes still in place.
    /// </summary>
    private void SetBetChip(BC5Player player, long n64Account, long bPlayer, long bBanker, long bTie, long bPlayerPair, long bBankerPair)
    {
        player.userBettingPlayer = bPlayer;
        player.userBettingBanker = bBanker;
        player.userBettingTie = bTie;
        player.userBettingPlayerPair = bPlayerPair;
        player.userBettingBankerPair = bBankerPair;
        player.userMoney = n64Account;
    }

    /// <summary>
    /// Adds price times count to the target region, so a 1000 chip sent three times adds 3000; an
    /// unknown target adds nothing. The balance is replaced, not reduced.
    /// </summary>
    private void AddBetChip(BC5Player player, ushort wBetTarget, ushort wMoneyType, ushort wBetAmount, long n64Account)
    {
        long betMoney = ChipFlagToUnit(wMoneyType) * wBetAmount;

        switch (wBetTarget)
        {
            case BCTableHelper.BC_BET_TARGET_BANKER:
                player.userBettingBanker += betMoney;
                break;
            case BCTableHelper.BC_BET_TARGET_PLAYER:
                player.userBettingPlayer += betMoney;
                break;
            case BCTableHelper.BC_BET_TARGET_TIE:
                player.userBettingTie += betMoney;
                break;
            case BCTableHelper.BC_BET_TARGET_BPAIR:
                player.userBettingBankerPair += betMoney;
                break;
            case BCTableHelper.BC_BET_TARGET_PPAIR:
                player.userBettingPlayerPair += betMoney;
                break;
        }

        player.userMoney = n64Account;
    }

    // 이전 베팅과의 차이만큼 칩을 날려 보냄
    private void BurstChipsAnimation(BC5Player player, long betPlayer, long betBanker, long betTie, long betPlayerPair, long betBankerPair)
    {
        // Draws differences only: a region going from 1000 to 2500 draws chips worth 1500. A
        // region that shrinks or stays the same draws none, because a zero or negative amount
        // yields no chip counts.
        PutChips(player, true,
            betPlayer - player.userBettingPlayer,
            betBanker - player.userBettingBanker,
            betTie - player.userBettingTie,
            betPlayerPair - player.userBettingPlayerPair,
            betBankerPair - player.userBettingBankerPair);
    }

    /// <summary>
    /// Creates wAmount chips of one price at the player's position and moves each over 0.4 s to a
    /// random point in the region, within plus or minus the range (upper bound excluded).
    /// Hot-player marking takes precedence over MVP. Each chip joins the player's list for that
    /// region so ShareChips can move it later.
    /// </summary>
    private void BetChipsAnimation(BC5Player player, int betType, uint btnFlag, ushort wAmount)
    {
        long chipPrice = ChipFlagToUnit(btnFlag);
        GameObject region = GetBettingRegion(betType);
        const float moveTime = 0.4f;
        const float moveDelay = 0.05f;
        System.Random rand = new System.Random();

        for (ushort n = 0; n < wAmount; n++)
        {
            GameObject go = NGUITools.AddChild(region, tblChipPrefab);
            BC5TableChip chip = go.GetComponent<BC5TableChip>();
            chip.sprite.spriteName = "chip_" + ChipFlagToIdx(btnFlag);
            chip.transform.position = player.transform.position;
            chip.price = chipPrice;
            chip.player = player;
            if (player.iHotPlayer == 1)
                chip.SetHotPlayer();
            else if (player.iMVP == 1)
                chip.SetMVP();

            int rangeX, rangeY;
            string namePrefix;
            List<BC5TableChip> chipList;
            switch (betType)
            {
                case BCTableHelper.BC_BET_TARGET_PLAYER:
                    rangeX = (int)BC5StaticValue.playerBetRegionRangeX;
                    rangeY = (int)BC5StaticValue.playerBetRegionRangeY;
                    namePrefix = "player_";
                    chip.betType = BCTableHelper.BC_BET_TARGET_PLAYER;
                    chipList = player.tblChips_Player;
                    break;
                case BCTableHelper.BC_BET_TARGET_BANKER:
                    rangeX = (int)BC5StaticValue.bankerBetRegionRangeX;
                    rangeY = (int)BC5StaticValue.bankerBetRegionRangeY;
                    namePrefix = "banker_";
                    chip.betType = BCTableHelper.BC_BET_TARGET_BANKER;
                    chipList = player.tblChips_Banker;
                    break;
                case BCTableHelper.BC_BET_TARGET_TIE:
                    rangeX = (int)BC5StaticValue.tieBetRegionRangeX;
                    rangeY = (int)BC5StaticValue.tieBetRegionRangeY;
                    namePrefix = "tie_";
                    chip.betType = BCTableHelper.BC_BET_TARGET_TIE;
                    chipList = player.tblChips_Tie;
                    break;
                case BCTableHelper.BC_BET_TARGET_PPAIR:
                    rangeX = (int)BC5StaticValue.playerPairBetRegionRangeX;
                    rangeY = (int)BC5StaticValue.playerPairBetRegionRangeY;
                    namePrefix = "playerPair_";
                    chip.betType = BCTableHelper.BC_BET_TARGET_PPAIR;
                    chipList = player.tblChips_PlayerPair;
                    break;
                case BCTableHelper.BC_BET_TARGET_BPAIR:
                    rangeX = (int)BC5StaticValue.bankerPairBetRegionRangeX;
                    rangeY = (int)BC5StaticValue.bankerPairBetRegionRangeY;
                    namePrefix = "bankerPair_";
                    chip.betType = BCTableHelper.BC_BET_TARGET_BPAIR;
                    chipList = player.tblChips_BankerPair;
                    break;
                default:
                    continue;
            }

            float x = rand.Next(-rangeX, rangeX);
            float y = rand.Next(-rangeY, rangeY);
            chip.gameObject.name = namePrefix + player.userName;
            HotweenAnimation.MoveTo(chip.transform, new Vector3(x, y, 0f), moveDelay, moveTime, EaseType.Linear, null);
            chipList.Add(chip);
        }
    }

    // 승리 영역의 칩은 플레이어에게, 나머지는 딜러에게 보냄
    private void ShareChips(BC5Player player, byte bBetWinTie, byte bBetWinBanker, byte bBetWinPlayer, byte bBetWinBPair, byte bBetWinPPair)
    {
        // Argument order is tie, banker, player, banker pair, player pair, matching the columns of
        // bBetPotWin; a nonzero byte means that region won.
        Debug.Log("BCGameManager::ShareChips Winer(P:" + bBetWinPlayer + " B:" + bBetWinBanker + " T" + bBetWinTie + ") (PP:" + bBetWinPPair + " BP:" + bBetWinBPair + ")");

        Vector3 playerPos = player.transform.localPosition;
        GatherChips(player.tblChips_Player, bBetWinPlayer > 0, playerPos);
        GatherChips(player.tblChips_Banker, bBetWinBanker > 0, playerPos);
        GatherChips(player.tblChips_Tie, bBetWinTie > 0, playerPos);
        GatherChips(player.tblChips_PlayerPair, bBetWinPPair > 0, playerPos);
        GatherChips(player.tblChips_BankerPair, bBetWinBPair > 0, playerPos);
    }

    /// <summary>
    /// Winning chips fly to the player's spot one after another, 0.01 s apart, so the 20th starts
    /// at 0.19 s, each with the button sound. Losing chips go to the point (15, 265) and are
    /// destroyed. Chips are first moved under globalChipRegion so they leave their region, and null
    /// entries are skipped.
    /// </summary>
    private void GatherChips(List<BC5TableChip> chips, bool isWin, Vector3 winnerPos)
    {
        Vector3 dst = isWin ? winnerPos : new Vector3(15f, 265f, 0f);
        int n = 0;
        foreach (BC5TableChip chip in chips)
        {
            if (chip == null)
                continue;

            chip.transform.parent = globalChipRegion.transform;
            if (isWin)
                StartCoroutine(WaitMoveChip(chip, dst, n * 0.01f, 0.2f, EaseType.Linear));
            else
                chip.MoveAndDestroy(dst, 2f, 0.2f, EaseType.Linear);
            n++;
        }
    }

    private IEnumerator WaitMoveChip(BC5TableChip chip, Vector3 dst, float delay, float timeScale, EaseType ease)
    {
        yield return new WaitForSeconds(delay);
        chip.MoveAndDestroy(dst, 0f, timeScale, ease);
        AudioManager.Instance.SetSound(eSOUND.THEME_BGM_01_JEETKUNEODO_ALL_04_BUTTON);
    }

    // 베팅 금액을 큰 칩부터 나누어 테이블에 배치
    private void PutChips(BC5Player player, bool isAnim = false, long pRegionCoins = 0, long bRegionCoins = 0, long tRegionCoins = 0, long ppRegionCoins = 0, long bpRegionCoins = 0)
    {
        // Splits each region's amount greedily from chip index 4 down to 0. With prices 100, 500,
        // 1000, 5000 and 10000, a 16600 stake becomes one chip of each, and any remainder below
        // the smallest price is not drawn. Without isAnim, the amounts come from the player's
        // stakes and existing chips are deleted first; with isAnim, the given differences are
        // added on top and fly in from the seat.
        long[] chipPrices = new long[5];
        for (int i = 0; i < 5; i++)
            chipPrices[i] = betChips[i];

        if (!isAnim)
        {
            pRegionCoins = player.userBettingPlayer;
            bRegionCoins = player.userBettingBanker;
            tRegionCoins = player.userBettingTie;
            ppRegionCoins = player.userBettingPlayerPair;
            bpRegionCoins = player.userBettingBankerPair;
            player.DeleteChipLists();
        }

        long[] pCount = new long[5];
        long[] bCount = new long[5];
        long[] tCount = new long[5];
        long[] ppCount = new long[5];
        long[] bpCount = new long[5];
        for (int i = 4; i >= 0; i--)
        {
            pCount[i] = pRegionCoins / chipPrices[i];
            bCount[i] = bRegionCoins / chipPrices[i];
            tCount[i] = tRegionCoins / chipPrices[i];
            ppCount[i] = ppRegionCoins / chipPrices[i];
            bpCount[i] = bpRegionCoins / chipPrices[i];

            pRegionCoins -= pCount[i] * chipPrices[i];
            bRegionCoins -= bCount[i] * chipPrices[i];
            tRegionCoins -= tCount[i] * chipPrices[i];
            ppRegionCoins -= ppCount[i] * chipPrices[i];
            bpRegionCoins -= bpCount[i] * chipPrices[i];
        }

        System.Random rand = new System.Random();
        for (int i = 4; i >= 0; i--)
        {
            for (int n = 0; n < pCount[i]; n++)
                player.tblChips_Player.Add(CreateTableChip(player, regionPlayer, "player_", i, chipPrices[i], (int)BC5StaticValue.playerBetRegionRangeX, (int)BC5StaticValue.playerBetRegionRangeY, rand, isAnim));

            for (int n = 0; n < bCount[i]; n++)
                player.tblChips_Banker.Add(CreateTableChip(player, regionBanker, "banker_", i, chipPrices[i], (int)BC5StaticValue.bankerBetRegionRangeX, (int)BC5StaticValue.bankerBetRegionRangeY, rand, isAnim));

            for (int n = 0; n < tCount[i]; n++)
                player.tblChips_Tie.Add(CreateTableChip(player, regionTie, "tie_", i, chipPrices[i], (int)BC5StaticValue.tieBetRegionRangeX, (int)BC5StaticValue.tieBetRegionRangeY, rand, isAnim));

            for (int n = 0; n < ppCount[i]; n++)
                player.tblChips_PlayerPair.Add(CreateTableChip(player, regionPlayerPair, "playerPair_", i, chipPrices[i], (int)BC5StaticValue.playerPairBetRegionRangeX, (int)BC5StaticValue.playerPairBetRegionRangeY, rand, isAnim));

            for (int n = 0; n < bpCount[i]; n++)
                player.tblChips_BankerPair.Add(CreateTableChip(player, regionBankerPair, "bankerPair_", i, chipPrices[i], (int)BC5StaticValue.bankerPairBetRegionRangeX, (int)BC5StaticValue.bankerPairBetRegionRangeY, rand, isAnim));
        }
    }

    /// <summary>
    /// Places the chip at a random point in its region, either directly or flying in from the
    /// player over 0.4 s after 0.05 s; hot-player marking takes precedence over MVP.
    /// </summary>
    private BC5TableChip CreateTableChip(BC5Player player, GameObject region, string namePrefix, int chipIdx, long price, int rangeX, int rangeY, System.Random rand, bool isAnim)
    {
        float x = rand.Next(-rangeX, rangeX);
        float y = rand.Next(-rangeY, rangeY);

        GameObject go = NGUITools.AddChild(region, tblChipPrefab);
        BC5TableChip chip = go.GetComponent<BC5TableChip>();
        chip.player = player;
        if (player.iHotPlayer == 1)
            chip.SetHotPlayer();
        else if (player.iMVP == 1)
            chip.SetMVP();

        chip.sprite.spriteName = "chip_" + chipIdx.ToString();
        chip.price = price;
        chip.gameObject.name = namePrefix + player.userName;

        if (!isAnim)
        {
            chip.transform.localPosition = new Vector3(x, y, 0f);
        }
        else
        {
            chip.transform.position = player.transform.position;
            HotweenAnimation.MoveTo(chip.transform, new Vector3(x, y, 0f), 0.05f, 0.4f, EaseType.Linear, null);
        }

        return chip;
    }

    #endregion Chip Sections

    #region HandlerTable

    /// <summary>
    /// Builds the table only once, so a later call keeps the first table; Dictionary.Add would
    /// throw on a duplicate type. MPSC_BC_POINT_TIME is listed although OnPacket runs it directly,
    /// because callOnePacketHandle and OnClosePointPayment look it up here.
    /// </summary>
    private void InitHandlerTable()
    {
        if (handlerTable != null)
            return;

        handlerTable = new Dictionary<Type, PacketHandler>();

        handlerTable.Add(typeof(MPSC_BC_TABLE_INFO), OnResTableInfo2);
        handlerTable.Add(typeof(MPSC_BC_OTHERBETTING_INFO), OnResOtherBettingInfo);
        handlerTable.Add(typeof(MPSC_BC_OTHERREBET_INFO), OnResOtherRebetInfo);
        handlerTable.Add(typeof(MPSC_BC_CARDDEAL_INFO), OnResDealtCardInfo);
        handlerTable.Add(typeof(MPSC_BC_SELECT_REQ), OnSelectRequest);
        handlerTable.Add(typeof(MPSC_BC_RESULT_INFO), OnResResultInfo);
        handlerTable.Add(typeof(MPSC_BC_ACCOUNT_ANI), onUserAni);
        handlerTable.Add(typeof(MPSC_BC_HISTORY_RESET), OnHistoryReset);
        handlerTable.Add(typeof(MPSC_BC_TABLE_OPTION), OnResTableOption);
        handlerTable.Add(typeof(MPSC_BC_BETTING_CHIPS), OnResBetChips);
        handlerTable.Add(typeof(MPSC_SEAT_DOWN3), OnResSitDown);
        handlerTable.Add(typeof(MPSC_TABLE_STATE), OnResTableStatus);
        handlerTable.Add(typeof(MPSC_ACCOUNT_RES), OnResAccountCash);
        handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT), OnResChangeAccount);
        handlerTable.Add(typeof(MPSC_TIME_INFO), OnResTimeInfo);
        handlerTable.Add(typeof(MPSC_SEAT_INFO), OnResSeatInfo);
        handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES), OnCloseInfo);
        handlerTable.Add(typeof(MPBT_MSG), OnSysMsg);
        handlerTable.Add(typeof(MPSC_BC_SHUFFLE_CARD_RES), OnShuffleResponse);
        handlerTable.Add(typeof(MPSC_PRESENT_SEND_RES), OnResPresent);
        handlerTable.Add(typeof(MPSC_BC_SELECT_RESULT), OnSelectResult);

        handlerTable.Add(typeof(MPSC_STAGE_CLEAR), OnStageClear);
        handlerTable.Add(typeof(MPSC_STAGE_END_REQ), OnStageEndReq);
        handlerTable.Add(typeof(MPSC_STAGE_INFO), OnStageInfo);
        handlerTable.Add(typeof(MPBT_SYS_ERROR), OnSysError);

        handlerTable.Add(typeof(MPSC_ACHIEVEMENT_INFO), OnAchievementInfo);

        handlerTable.Add(typeof(MPSC_R_STATUS_INFO), OnResRStatusInfo);

        handlerTable.Add(typeof(MPSC_QUEST_COMPLETE), OnResQuestComplete);
        handlerTable.Add(typeof(MPSC_BIGGEST_MVP), OnResBiggestMVP);
        handlerTable.Add(typeof(MPSC_HOT_PLAYER), OnResHotPlayer);

        handlerTable.Add(typeof(MPSC_TRANSFER_INFO), OnTransferInfo);

        handlerTable.Add(typeof(MPSC_BC_SOCIALPOINT), onSocialPoint);

        handlerTable.Add(typeof(MPSC_BC_SOCIALREWARD), onSocialPointReward);
        handlerTable.Add(typeof(MPSC_BC_POINT_TIME), OnPointTime);

        handlerTable.Add(typeof(MPSC_BC_SOCIAL_INFO), OnSocialInfo);

        handlerTable.Add(typeof(MPSC_BC_POINT_PAYMENT), OnPointPayment);
    }

    #endregion HandlerTable

    #region HandlerPacket

    /// <summary>
    /// Routes incoming packets. Achievement info goes straight to N_AchieveManager, and point time
    /// runs at once through callOnePacketHandle. Everything else waits in packetQueue for Update,
    /// and the queue is locked on every access.
    /// </summary>
    public override void OnPacket(object pck)
    {
        Type type = pck.GetType();

        Debug.Log(" onPacket " + type.ToString());
        if (typeof(MPSC_ACHIEVE_INFO) == type)	//업적 패킷은 따로 처리
            N_AchieveManager.Instance.addAchieve(pck);
        else if (typeof(MPSC_BC_POINT_TIME) == type)
            callOnePacketHandle(pck);
        else
        {
            lock (packetQueue)
                packetQueue.Enqueue(pck);
        }
    }

    /// <summary>
    /// Quick packets go to their own queue, which Update serves first and without NetworkLock.
    /// </summary>
    public override void OnQuickPacket(object pck)
    {
        lock (quickPacketQueue)
            quickPacketQueue.Enqueue(pck);
    }

    #endregion HandlerPacket

    public void OnSysError(UInt32 iCode)
    {
        Debug.Log("OnError Code:" + iCode);
    }

    /// <summary>
    /// Main queue, served one packet at a time under NetworkLock.
    /// </summary>
    private Queue<object> packetQueue = new Queue<object>(64);
    private Queue<object> quickPacketQueue = new Queue<object>(64);

    /// <summary>
    /// Served one packet at a time by popNextAchieveQueue after result and achievement packets.
    /// </summary>
    private Queue<object> achieveQueue = new Queue<object>(64);

    /// <summary>
    /// Maps a server state to the dealer's line and the state label, and card dealing also disables
    /// the chip buttons. Unknown states leave the dealer line alone and give an empty label value.
    /// </summary>
    public void SetGameState(uint iState)
    {
        string strRoomState = string.Empty;
        switch (iState)
        {
            case (uint)eGameState.STATE_NONE:
                dealerMent.ShowMent((int)BCDealerMent.eDealMent.STARTTIME);
                strRoomState = "STATE_NONE";
                break;

            case (uint)eGameState.STATE_START:
                dealerMent.ShowMent((int)BCDealerMent.eDealMent.STARTTIME);
                strRoomState = "STATE_START_TIME";
                break;

            case (uint)eGameState.STATE_BET:
                dealerMent.ShowMent((int)BCDealerMent.eDealMent.BET);
                strRoomState = "STATE_BET_TIME";
                break;

            case (uint)eGameState.STATE_CARD_DEALING:
                dealerMent.ShowMent((int)BCDealerMent.eDealMent.CARDDEAL);
                ChipButtonDisable();
                strRoomState = "STATE_CARDDEAL";
                break;

            case (uint)eGameState.STATE_CARD_OPEN:
                dealerMent.ShowMent((int)BCDealerMent.eDealMent.STARTTIME);
                strRoomState = "STATE_END";
                break;
        }

        lblRoomState.text = string.Format("State : {0}", strRoomState);
    }

    public void popNextAchieveQueue()
    {
        popPacketQueue(achieveQueue);
    }

    /// <summary>
    /// Starts a handler at once, outside the queue and its lock; types without a handler are
    /// dropped.
    /// </summary>
    public void callOnePacketHandle(object p_packet)
    {
        Type pType = p_packet.GetType();
        if (handlerTable.ContainsKey(pType))
        {
            StartCoroutine(handlerTable[pType](p_packet));
        }
    }

    /// <summary>
    /// Starts the handler for one packet from the given queue, if it holds any; a packet with no
    /// handler is still removed.
    /// </summary>
    public void popPacketQueue(Queue<object> packetQueue)
    {
        lock (packetQueue)
        {
            object packet = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;

            if (packet != null)
            {
                Type pType = packet.GetType();
                if (handlerTable.ContainsKey(pType))
                {
                    StartCoroutine(handlerTable[pType](packet));

                }
                return;
            }
        }
    }

    public void OnRoomBack()
    {
        CPopupManager.Instance.OnRoomBack();
    }
}
