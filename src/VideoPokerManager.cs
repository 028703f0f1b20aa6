/*
 * Runs a five-card draw poker table scene. OnPacket and OnQuickPacket put server packets into
 * queues, and Update handles one quick packet, or else one regular packet, per frame while
 * NetworkLock is false. Each packet goes through handlerTable, by its runtime type, to a
 * coroutine. Player actions (deal, draw, double up, card pick, collect) build request packets and
 * queue them in sendPacketQueue, which Update sends one per frame once isCanSendPacket is set.
 * Achievement, point-payment, social and bankruptcy packets are held aside and replayed when the
 * achievement chain or the round ends; InitHandlerTable in Start must run before any dispatch.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using JsonFx.Json;
using SimpleJSON;

using Holoville.HOTween;
using Holoville.HOTween.Core;

public class VideoPokerManager : MonoBehaviour
{
    /// <summary>
    /// Every handler takes the packet boxed as object and runs as a coroutine, so it can wait on
    /// card animations before finishing.
    /// </summary>
    delegate IEnumerator PacketHandler(object packet);
    /// <summary>
    /// Stays null until Start calls InitHandlerTable; the dispatch paths index it directly, so
    /// nothing may be dispatched before then.
    /// </summary>
    Dictionary<Type, PacketHandler> handlerTable = null;
    /// <summary>
    /// Regular inbound packets, filled by OnPacket and drained by Update; every access locks the
    /// queue object itself.
    /// </summary>
    Queue<object> packetQueue = new Queue<object>(64);
    /// <summary>
    /// Drained ahead of packetQueue: on a frame where a quick packet is present, Update handles it
    /// and returns without touching packetQueue.
    /// </summary>
    Queue<object> quickPacketQueue = new Queue<object>(64);
    /// <summary>
    /// Its count decides whether OnPointPayment shows a payment at once or parks it, and whether
    /// popNextAchieveQueue pops it before anything else.
    /// </summary>
    Queue<object> achieveQueue = new Queue<object>(64);

	private VideoPokerObjManager objManager;
	private VideoPokerUserManager userInfoManager;
	public N_UITKTextNumUpdater totalWinchipUpdater;
    /// <summary>
    /// -1 means no pending double-up outcome; a double-up result of 0 stores 3 and a result of 1
    /// stores 4, and that value is replayed through OnDoubleupEff on the next double-up bet or on
    /// collect.
    /// </summary>
    private int DoubleupAdjudge = -1;
    /// <summary>
    /// Card index picked during double-up, parsed from the clicked item's name in CardSelectBtn;
    /// onResDoubleUpResultPacket reveals playCards at this index, so it must hold a value from 1 to
    /// 4 by the time that result arrives.
    /// </summary>
    private int doubleUpSelectIdx = -1;

    [SerializeField]
    GameObject goBtnMenu;
    public GameObject blockColliderPre;
    PanelTopUIMenu scrTopMenu;
    GameObject topMenuBlockObj;

	public GameObject nguiTopAnchor;
	public MPSC_SL_OPTION_INFO slotOptionInfo;

	int changeAccountNum;

	/// <summary>
	/// Table state copied from most table packets; at round end state 3 shows the double-up button,
	/// and while it is 4 a card click sends a double-up pick instead of toggling a hold.
	/// </summary>
	public uint dwTableActionID ;

	/// <summary>
	/// Set to -1 by socialResultPopClose, after which the next point-time packet adopts its own
	/// social index as the current one.
	/// </summary>
	private int nSocialIndex;

	private int sentBetIndex = 0;
    private bool _isStageClear = false;
    private bool isInited = false;
    private bool checkinitGame = false;

    /// <summary>
    /// The five live card transforms; index i pairs with startCardPos[i], endCardPos[i],
    /// activeHoldBts[i] and deactiveHoldBts[i], and the cards are destroyed and recreated several
    /// times per round.
    /// </summary>
    private Transform[] playCards;
    public Transform[] startCardPos;
    public Transform[] endCardPos;
    public Transform playDeck;

    /// <summary>
    /// Whether activeHoldBts[i] is visible is itself the hold flag for card i; onClickDrawBT and
    /// the result display read activeSelf rather than any separate state.
    /// </summary>
    public GameObject[] activeHoldBts;
    public GameObject[] deactiveHoldBts;

	private long gainMoney = 0;
    private bool firstGameCheck = false;

    /// <summary>
    /// Outbound requests; the action handlers only enqueue, and Update sends at most one per frame
    /// while isCanSendPacket is true.
    /// </summary>
    private Queue<HS_PK_HEADER> sendPacketQueue = new Queue<HS_PK_HEADER>(64);

    //서버로 보낼 데이터들
    private byte[] holdSelect;

    /// <summary>
    /// Number of result hands still to show; displayResult shows the entry at resultHandSize-1 and
    /// then decrements, so hands are shown from the last array entry down to the first.
    /// </summary>
    private int resultHandSize = 0;
    /// <summary>
    /// In-play balance from the result packet, applied to the profile only at round end, after
    /// every hand has been animated.
    /// </summary>
    private long gameResulti64InPlayMoney = 0;

	private VP_RESULT[] resultData ;
    private bool gameEndCheck = false;
    private bool isResultRecived = true;
    /// <summary>
    /// Winnings carried into double-up: set from the round total in onVPGameEnd and from the payout
    /// after each double-up result, and shown on the win label when the double-up deal arrives.
    /// </summary>
    private long doubleupMoney = 0;

    public GameObject VPCard;

	/// <summary>
	/// True until a standby or restore packet arrives; while true, social boards from OnSocialInfo
	/// are applied with the last argument false instead of true.
	/// </summary>
	bool initPckData = true;

	private bool isAutoSpin = false;
	private byte bFreeSpinedCount = 0;
	private byte bReSpinedCount = 0;
	private long spinBetMoney ;

	/// <summary>
	/// Sum of every hand's win in one round, built up pass by pass in displayResult and reset to 0
	/// in onVPGameEnd.
	/// </summary>
	private long resultGainMoney = 0;

	public MPSC_ACHIEVE_INFO jackpotAchivePck ;

	/// <summary>
	/// Gate for Update's sender: standby, the deal click and both restore handlers open it, and a
	/// server disconnect closes it.
	/// </summary>
	private bool isCanSendPacket = false;

	/// <summary>
	/// Local social countdown in seconds, loaded from a parked point-time packet and decremented
	/// once a second by timerMinus.
	/// </summary>
	private ushort wTimeForSocial ;

	/// <summary>
	/// Point-time packet for a social index other than the current one, parked until
	/// socialResultPopClose replays it.
	/// </summary>
	MPSC_VP_POINT_TIME pointTimePck ;

	eSLGameStatus gameStatus = eSLGameStatus.End;
	/// <summary>
	/// Social info that could not be applied yet (index mismatch or UI mid-change); replayed by
	/// OnPointTime, popNextAchieveQueue or OnAllAhieveOut, and applied once more in onGameEnd.
	/// </summary>
	MPSC_VP_SOCIAL_INFO socialPointPrePck = null ;
	/// <summary>
	/// Point payment deferred because a round was running or achievements were queued; replayed
	/// through callOnePacketHandle when the achievement chain empties.
	/// </summary>
	object paymentPacket = null ;
	long[] n64BetChip ;

    /// <summary>
    /// Makes the first-card deal and button setup in OnResTableInfo happen only on the first
    /// table-info packet.
    /// </summary>
    private bool checkPayment = false;

	byte bWinningMode = 0;
	public long lastBetMoney = 0;
	/// <summary>
	/// Bankruptcy packet held by OnPacket so it is handled only at the end of onGameEnd, after the
	/// round has been shown.
	/// </summary>
	object bankrupPck  = null ;

    private bool networkLock = false;
    private bool NetworkLock
    {
        set { networkLock = value; }
        get { return networkLock; }
    }

    private bool isJackpotGuideShow = false;
	private long jackpotMoney = 0 ;
	/// <summary>
	/// Updated from status packets of type 4 in OnResRStatusInfo together with the top menu's
	/// jackpot display.
	/// </summary>
	public long JackpotMoney
	{
		set
		{
			jackpotMoney = value;
		}

		get
		{
			return jackpotMoney;
		}
	}

	GameObject msgPop = null;

	/// <summary>
	/// Set once the level-limit check in resultClose or freeSpinResultClose passes, so later closes
	/// skip the check.
	/// </summary>
	private bool isLockCheck = false;

	/// <summary>
	/// Static, so once the tutorial arrow has been shown it stays flagged for the rest of the
	/// process, across scene reloads.
	/// </summary>
	public static bool isTutorialActived = false;
	public GameObject tutoBetArrowObj;
	public static N_SoundPlayer sndPlayer = null;

    public GameObject HoldBts;

    /// <summary>
    /// Dictionary.Add throws on a duplicate key, so the early return keeps a second call from
    /// failing; each packet type maps to exactly one handler.
    /// </summary>
    void InitHandlerTable()
    {
        if (handlerTable != null)
            return;

        handlerTable = new Dictionary<Type, PacketHandler>();
        handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT), OnResChangeAccount);
        handlerTable.Add(typeof(MPSC_SC_BETTING_CHIPS), OnResBettingChips);
        handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES), OnCloseInfo);
        handlerTable.Add(typeof(MPSC_BANKRUPT), OnResBankrupt);
        handlerTable.Add(typeof(MPSC_R_STATUS_INFO), OnResRStatusInfo);
        handlerTable.Add(typeof(MPSC_STAGE_CLEAR), OnStageClear);
        handlerTable.Add(typeof(MPSC_SEAT_INFO), OnResSeatInfo);
        handlerTable.Add(typeof(MPSC_SEAT_DOWN3), OnResSitDown);
        handlerTable.Add(typeof(MPBT_MSG), OnSysMsg);
        handlerTable.Add(typeof(MPSC_QUEST_COMPLETE), OnResQuestComplete);
        handlerTable.Add(typeof(MS_LEVEL_LIMIT), OnUserLevelLimit);
        handlerTable.Add(typeof(MPSC_VP_TABLE_INFO), OnResTableInfo);
        handlerTable.Add(typeof(MPSC_VP_RESTORE_DEAL), onResRestoreDeal);
        handlerTable.Add(typeof(MPSC_VP_RESTORE_DOUBLE_UP), onResRestoreDoubleUp);
        handlerTable.Add(typeof(MPSC_VP_STANDBY), OnStandByGame);
        handlerTable.Add(typeof(MPSC_VP_DEAL), onResDealPacket);
        handlerTable.Add(typeof(MPSC_VP_RESULT), onResResultPacket);
        handlerTable.Add(typeof(MPSC_VP_DOUBLE_UP_DEAL), onResDoubleUpDealPacket);
        handlerTable.Add(typeof(MPSC_VP_DOUBLE_UP_RESULT), onResDoubleUpResultPacket);
        handlerTable.Add(typeof(MPSC_VP_DOUBLE_UP_COLLECT_RESULT), onResDoubleUpCollectResultPacket);
        handlerTable.Add(typeof(MPSC_VP_SOCIAL_INFO), OnSocialInfo);
        handlerTable.Add(typeof(MPSC_VP_POINT_PAYMENT), OnPointPayment);
        handlerTable.Add(typeof(MPSC_VP_POINT_TIME), OnPointTime);
    }

	/// <summary>
	/// Sets the starting state before any packet arrives: hand index 1, room for five card slots
	/// that firstCardSettings fills later, and hold buttons reset and hidden by initHoldBts.
	/// </summary>
	void Awake()
	{
		gameStatus = eSLGameStatus.End;
		N_GData.instance.nVideoPokerHandIdx = 1;
		GlobalData.g_iMyUserNo = DataHelper.Instance().Find<UserNo>().userNo;
		objManager = GetComponent<VideoPokerObjManager>();
        userInfoManager = FindObjectOfType<VideoPokerUserManager>();
		sndPlayer = FindObjectOfType<N_SoundPlayer>();

        // Bet and hand buttons stay hidden until the first table-info packet turns them back on.
        objManager.betBt.SetActive(false);
        objManager.handBt.SetActive(false);

        playCards = new Transform[5];
        initHoldBts();
	}
    public void OnTopUIClose()
    {
        goBtnMenu.SetActive(true);
    }
    /// <summary>
    /// Opens the top menu, puts the block collider on layer 17 and hides the menu button until
    /// OnTopUIClose shows it again.
    /// </summary>
    public void OnClickMenu()
    {
        scrTopMenu.TopUIShow(true);

        topMenuBlockObj.layer = 17;
        goBtnMenu.SetActive(false);
    }
	/// <summary>
	/// Builds the handler table, hooks the achievement callbacks, moves the shared top menu under
	/// this scene's anchor and adds a block collider under its click sensor.
	/// </summary>
	void Start()
	{
		Time.timeScale = 1f;

        AudioManager.Instance.SetBGM(3);
		SceneManager.Instance.SetSceneObject(this.gameObject);
		InitHandlerTable();

        N_AchieveManager.Instance.initAchieveManager();
        N_AchieveManager.Instance.achieveAllOutCallBack = OnAllAhieveOut;
        N_AchieveManager.Instance.unHandleAchieveOutCallBack = OnUnHandleAhieveOut;

		// Keeps the device screen on for the whole scene.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		AssignManager.Instance.goPanelTopMenu.transform.parent = nguiTopAnchor.transform;
		scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
		scrTopMenu.Init(this.gameObject);
        topMenuBlockObj = Instantiate(blockColliderPre) as GameObject;
        topMenuBlockObj.transform.parent = scrTopMenu.goSensorClick.transform;
        topMenuBlockObj.transform.localPosition = Vector3.zero;
        topMenuBlockObj.name = "blockCollider";
        topMenuBlockObj.layer = 17;

        // The menu button shows only on screens that are not 4:3, and 16:10 screens place it
        // higher (y 372.1) than other shapes (y 333).
        goBtnMenu.SetActive(!N_Utils.is4x3Resolution());
        if (!N_Utils.is4x3Resolution())
        {
            if (N_Utils.is16x10Resolution())
            {
                Debug.Log("`11111");
                goBtnMenu.transform.localPosition = new Vector3(567, 372.1f, 300);
            }
            else
            {
                Debug.Log("`222222");
                goBtnMenu.transform.localPosition = new Vector3(567, 333.0f, 300);
            }
        }

		PopupManager.Instance.ClearLoading();

        sndPlayer.playBGM(2);
    }

	#region recv_Packet
	/// <summary>
	/// The as cast gives null unless the packet is an MPSC_SL_OPTION_INFO, so slotOptionInfo keeps
	/// its old value otherwise; the bet list lock is refreshed either way.
	/// </summary>
	IEnumerator OnUserLevelLimit(object packet)
	{//레벨제한
		Debug.LogWarning("OnUserLevelLimit");
		MPSC_SL_OPTION_INFO pck = packet as MPSC_SL_OPTION_INFO;
		if (pck != null)
			slotOptionInfo = pck;
		objManager.setBetListLock();
		yield break;
	}

	/// <summary>
	/// Copies the stored and in-play balances into GlobalData and refreshes the top menu;
	/// changeAccountNum goes up twice per call, once for each log line.
	/// </summary>
	IEnumerator OnResChangeAccount(object packet)
	{
		MPSC_CHANGE_ACCOUNT pck = packet as MPSC_CHANGE_ACCOUNT;
		GlobalData.userTotalAccount = pck.n64DBAccount;
		GlobalData.userTotalPlayingAccount = pck.n64InplayMoney;
		GlobalData.updateTopMenuMoney();
		Debug.LogWarning(changeAccountNum++ + " OnResChangeAccount " + pck.n64DBAccount + " " + pck.n64InplayMoney);
		Debug.LogWarning(changeAccountNum++ + " OnResChangeAccount2 " + GlobalData.userTotalAccount + " " + GlobalData.userTotalPlayingAccount);
        NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Read by standByGame and waitStageClear; standby and stage-clear packets set it true.
	/// </summary>
	private bool isStageClear
	{
		set
		{
			_isStageClear = value;
		}
		get
		{
			return _isStageClear;
		}
	}

	/// <summary>
	/// Opens the send gate, records the table state and ends the init phase; the start info panel
	/// is shown only the first time, guarded by checkinitGame.
	/// </summary>
	IEnumerator OnStandByGame(object packet)
	{
        MPSC_VP_STANDBY pck = packet as MPSC_VP_STANDBY;
        isCanSendPacket = true;
        dwTableActionID = pck.dwTableState;

        initPckData = false;
		isStageClear = true;
		//기본화면

		NetworkLock = false;

		if(!checkinitGame)
		{
			objManager.StartOrEndInfo(0);
			checkinitGame = true;
		}
		standByGame();
        yield break;
	}

	/// <summary>
	/// Polls once per frame until a stage-clear or standby packet sets the flag, then runs
	/// standByGame again, which then takes the clear branch.
	/// </summary>
	IEnumerator waitStageClear()
	{
		while(!isStageClear)
			yield return 0;
		standByGame();
	}

	/// <summary>
	/// When the stage is not clear it starts a waiter coroutine, and each such call starts another
	/// one; when it is clear it only logs.
	/// </summary>
	void standByGame()
	{
		Debug.Log("standByGame ");
		if(!isStageClear)
		{
			StartCoroutine(waitStageClear());
		}
		else
		{
			Debug.LogWarning("13131313 standByGame ");
        }
    }

    /// <summary>
    /// Creates five face-down cards at their start slots and, after 0.3 s, slides them to their end
    /// slots 0.2 s apart with a flick sound, so the last slide starts about 1.1 s in.
    /// </summary>
    IEnumerator firstCardSettings()
    {
        
        for(int i=0;i<5;i++)
        {
            playCards[i] = Instantiate(VPCard.transform) as Transform;
            playCards[i].parent = playDeck;
            playCards[i].name = i.ToString();
            playCards[i].localPosition = startCardPos[i].localPosition;
            playCards[i].Find("front").gameObject.SetActive(false);
        }
        yield return new WaitForSeconds(0.3f);
        for(int i=0;i<5;i++)
        {
            HotweenAnimation.MoveTo(playCards[i], endCardPos[i].localPosition, 0, 0.15f, EaseType.Linear);
            yield return new WaitForSeconds(0.1f);
            sndPlayer.playSound(3); //sicbo card flick
            yield return new WaitForSeconds(0.1f);
        }
            
        yield return 0;
    }
    /// <summary>
    /// Resets the board for a new round (effects, holds, total win label, per-round win) and opens
    /// the send gate before queueing the bet request.
    /// </summary>
    public void onClickDeal()
    {
        gameStatus = eSLGameStatus.Ready;
        objManager.isUIChanging = true;
        objManager.initResultEff();
        objManager.setmainBt(1);
        sndPlayer.playSound((int)eChannel_SCENESFX.SFX_BUTTON);
        objManager.betBt.SetActive(false);
        objManager.handBt.SetActive(false);
        objManager.doubleUpGroup.SetActive(false);
        initHoldBts();

		totalWinchipUpdater.setLabelLongTextTween(0,0,0);

        gainMoney = 0;
        DoubleupAdjudge = -1;
        isCanSendPacket = true;
        checkinitGame = true;
        StartCoroutine(clickDealPacket());
        
	}
    /// <summary>
    /// Checks the balance on the client side: cost is bet chip times hand count, e.g. 1000 money,
    /// 100 chip and 5 hands leaves 500 and the bet is sent, while a 300 chip leaves -500 and opens
    /// the store popup and brings back the betting buttons instead.
    /// </summary>
    IEnumerator clickDealPacket()
    {
		long lGameMoney = GlobalData.g_lGameMoney;
        lGameMoney -= objManager.getBetChip()*objManager.getHandIdx();

		sentBetIndex = objManager.betTabObjs.SelectedIndex ;
        if (lGameMoney < 0)
		{
			Debug.LogWarning("Error not Money lmonye");
            PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_STORE_GETCHIP, PopupManager.Instance.ShowStore);
            objManager.setmainBt(0);
			objManager.betBt.SetActive(true);
			objManager.handBt.SetActive(true);
			yield break;
		}
        // The request carries the selected chip tab index and the hand mode, not the amount; the
        // server works out the stake from them.
        MPCS_VP_BET selectResPck = new MPCS_VP_BET();
        selectResPck.HWord = FPPacketVP.HPD_VP;
        selectResPck.LWord = FPPacketVP.MPCS_VP_BET_TAG;
        selectResPck.bBetChipIndex = (byte)objManager.betTabObjs.SelectedIndex;
        selectResPck.bPlayModeHand = (byte)objManager.playIdxHand;
        addSendPackQueue(selectResPck);
        yield return 0;
    }

    /// <summary>
    /// Applies the new in-play balance, adds the total bet to the client-side point and level
    /// gauge, then deals and reveals the five cards and applies the server's auto-holds.
    /// </summary>
    IEnumerator onResDealPacket(object packet)
    {
        Debug.LogWarning("MPSC_VP_DEAL    start");
        MPSC_VP_DEAL pck = packet as MPSC_VP_DEAL;
		dwTableActionID = pck.dwTableState;
		Debug.LogWarning("MPSC_VP_DEAL    dwTableActionID : "+dwTableActionID);

		scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(pck.i64InPlayMoney, 0.5f);
		GlobalData.userTotalPlayingAccount = pck.i64InPlayMoney;
		GlobalData.g_lFPPoint += objManager.getBetChip()*objManager.getHandIdx(); // 클라이언트 전용 포인트 갱신
		AssignManager.Instance.gameLVTopUI.gamePoint += objManager.getBetChip()*objManager.getHandIdx();
		scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
		objManager.OnHandCount(objManager.getHandIdx());
		objManager.StartOrEndInfo(-1);

        // After the first round the previous cards are still on the table and are destroyed and
        // redealt; on the very first deal the cards from OnResTableInfo's firstCardSettings are
        // reused.
        if(firstGameCheck)
        {
            for(int i=0;i<5;i++)
            {
                Destroy(playCards[i].gameObject);
            }
            yield return new WaitForSeconds(0.2f);
            // StartCoroutine runs firstCardSettings up to its first yield at once, so all five new
            // transforms exist in playCards before changeCardSpr touches them below.
            StartCoroutine(firstCardSettings());
            yield return new WaitForSeconds(0.2f);
        }

		for (int i = 0; i < 5; i++) {
			Debug.LogWarning("MPSC_VP_DEAL    pck.bTableCards [i] : "+pck.bTableCards [i]);
		}
		// Sprites are set while the fronts are still hidden, then each front is shown 0.1 s apart.
		for (int i = 0; i < 5; i++)
			changeCardSpr(playCards[i], pck.bTableCards[i]);
        yield return new WaitForSeconds(0.2f);

        for (int i = 0; i < 5; i++)
        {
            playCards[i].Find("front").gameObject.SetActive(true); 
            yield return new WaitForSeconds(0.1f);
        }
                
        // Shows the hold panel with every hold cleared and every collider off, so no hold can be
        // toggled while the auto-holds are applied.
        ingameHoldBts();
        yield return new WaitForSeconds(0.5f);
		for(int i=0;i<5;i++)
			Debug.LogWarning("MPSC_VP_DEAL    pck.bAutoHold[i] : "+pck.bAutoHold[i]);
		for (int i = 0; i < 5; i++)
		{
			// A value of 1 in bAutoHold pre-holds that card; any other value leaves it unheld.
			if(pck.bAutoHold[i] == 1)
			{
                activeHoldBts[i].SetActive(true);
                sndPlayer.playSound((int)eChannel_SCENESFX.SFX_FLICK);
            }
			else
			{
                activeHoldBts[i].SetActive(false);
            }
		}

        objManager.setmainBt(2);
        // Only now are the hold colliders enabled, so the player edits holds starting from the
        // auto-hold state.
        inGameHoldCollider();
		objManager.changelowInfoSpr(1);

        NetworkLock = false;
        yield break;
    }
	
    /// <summary>
    /// Freezes the holds by disabling every hold collider, then turns the visible hold buttons into
    /// a byte per card for the draw request.
    /// </summary>
    public void onClickDrawBT()
    {
        Debug.LogWarning("onClickDrawBT");
        objManager.doubleUpGroup.SetActive(false);
        sndPlayer.playSound((int)eChannel_SCENESFX.SFX_BUTTON);
        holdSelect = new byte[5];

        for (int i = 0; i < 5; i++)
        {
            activeHoldBts[i].GetComponent<BoxCollider>().enabled = false;
            deactiveHoldBts[i].GetComponent<BoxCollider>().enabled = false;
        }
        for (int i = 0; i < 5; i++)
        {
            if (activeHoldBts[i].activeSelf)
            {
				holdSelect[i] = 1;
            }
            else
            {
                holdSelect[i] = 0;
            }
        }
		for (int i = 0; i < 5; i++)
			Debug.LogWarning("onClickDrawBT  holdSelect[i] : "+holdSelect[i]);
        MPCS_VP_HOLD_AND_DRAW selectResPck = new MPCS_VP_HOLD_AND_DRAW();
        selectResPck.HWord = FPPacketVP.HPD_VP;
        selectResPck.LWord = FPPacketVP.MPCS_VP_HOLD_AND_DRAW_TAG;
        selectResPck.bHoldSelect = holdSelect;
        addSendPackQueue(selectResPck);
        objManager.setmainBt(3);
	}

    /// <summary>
    /// Copies the first bResultSize hand results and the final balance, then starts showing hands
    /// one at a time.
    /// </summary>
    IEnumerator onResResultPacket(object packet)
    {
        gameResulti64InPlayMoney = 0;
        Debug.LogWarning("onResResultPacket");
        MPSC_VP_RESULT pck = packet as MPSC_VP_RESULT;
        dwTableActionID = pck.dwTableState;
        Debug.LogWarning("onResResultPacket  dwTableActionID  : "+dwTableActionID);
        resultHandSize = pck.bResultSize;
        Debug.LogWarning("onResResultPacket  resultHandSize  : "+resultHandSize);
        resultData = new VP_RESULT[resultHandSize];
        for (int i = 0; i < resultHandSize; i++)
            resultData [i] = pck.VPRESULT [i];
        gameResulti64InPlayMoney = pck.i64InPlayMoney;

        StartResult();
        NetworkLock = false;

        yield break;
    }
    /// <summary>
    /// Destroys only the unheld cards; held cards stay on the table for every hand of a multi-hand
    /// round.
    /// </summary>
    void StartResult()
    {
        Debug.LogWarning("StartResult");
        objManager.changelowInfoSpr(-1);
        for (int i = 0; i < 5; i++)
        {
            if (!activeHoldBts[i].activeSelf)
            {
                Destroy(playCards[i].gameObject);
            }
        }
        StartCoroutine(displayResult());
    }

    /// <summary>
    /// Redraws each unheld card from the current result entry; duration counts redrawn cards, so
    /// with 3 redrawn the wait after the slides is 3*0.02+0.18 = 0.24 s.
    /// </summary>
    IEnumerator displayResult()
    {
        yield return new WaitForSeconds(0.1f);
        int duration = 0;
        for(int i=0;i<5;i++)
        {
            if(!activeHoldBts[i].activeSelf)
            {
                duration ++;
                playCards[i] = Instantiate(VPCard.transform) as Transform;
                playCards[i].parent = playDeck;
                playCards[i].name = i.ToString();
                playCards[i].localPosition = startCardPos[i].localPosition;
                playCards[i].Find("front").gameObject.SetActive(true);

				Debug.LogWarning("displayResult  resultData[resultHandSize-1].bResultCards[i]  : "+resultData[resultHandSize-1].bResultCards[i]);
                changeCardSpr(playCards[i], resultData[resultHandSize-1].bResultCards[i]);
                HotweenAnimation.MoveTo(playCards[i], endCardPos[i].localPosition, 0, 0.15f, EaseType.Linear);
                yield return new WaitForSeconds(0.1f);
                sndPlayer.playSound((int)eChannel_SCENESFX.SFX_SICBO_FLICK);
            }
        }
        yield return new WaitForSeconds(duration*0.02f+0.18f);
		gainMoney = 0;
		gainMoney = resultData[resultHandSize-1].n64Win;
		Debug.LogWarning("displayResult  resultData [resultHandSize-1].n64Win  : "+resultData[resultHandSize-1].n64Win);

        // Plays a sound per hand code; codes without a case play nothing.
        switch (resultData[resultHandSize-1].bHands)
        {
    	    case 0:
            Debug.LogWarning("displayResult  INVALID_HAND");
            break;
        case 1:
            Debug.LogWarning("displayResult  JACKS_OR_BETTER");
            sndPlayer.playSound((int)eChannel_SCENESFX.SFX_JACK_OR_BETTER);
            break;
        case 2:
            Debug.LogWarning("displayResult  TWO_PAIRS");
            sndPlayer.playSound((int)eChannel_SCENESFX.SFX_TWO_PAIR);
            break;
            case 3:
            Debug.LogWarning("displayResult  THREE_OF_A_KIND");
            sndPlayer.playSound((int)eChannel_SCENESFX.SFX_THREE_A_KIND);
            break;
            case 4:
            Debug.LogWarning("displayResult  STRAIGHT");
            sndPlayer.playSound((int)eChannel_SCENESFX.SFX_STRIAGHT);
            break;
            case 7:
            Debug.LogWarning("displayResult  FLUSH");
            sndPlayer.playSound((int)eChannel_SCENESFX.SFX_FLUSH);
            break;
            case 8:
            Debug.LogWarning("displayResult  FULL_HOUSE");
            sndPlayer.playSound((int)eChannel_SCENESFX.SFX_FULLHOUSE);
        	break;
            case 9:
            Debug.LogWarning("displayResult  FOUR_OF_A_KIND");
            sndPlayer.playSound((int)eChannel_SCENESFX.SFX_TWO_A_KIND);
            break;
            case 10:
            Debug.LogWarning("displayResult  STRAIGHT_FLUSH");
            sndPlayer.playSound((int)eChannel_SCENESFX.SFX_STRIAGHT_FLUSH);
            break;
            case 12:
            Debug.LogWarning("displayResult  ROYAL_FLUSH");
            sndPlayer.playSound((int)eChannel_SCENESFX.SFX_ROYAL_FLUSH);
    		break;
        }
        // On a win only the cards flagged in bHandSCardsSelect light up, and the table animation
        // runs for 1.65 s before both are reset.
        if (gainMoney > 0)
        {
            for (int i = 0; i < 5; i++)
            {
                if(resultData[resultHandSize-1].bHandSCardsSelect[i] > 0)
                {
                   objManager.cardResultEffs[i].SetActive(true);
				   objManager.cardResultEffs[i].GetComponent<Spine.Unity.SkeletonAnimation>().Reset();
                }
                else
                {
                   objManager.cardResultEffs[i].SetActive(false);
                }
            }
            objManager.changelowInfoSpr(2, gainMoney);
            objManager.OnResultEff(resultData[resultHandSize-1].bHands);
            objManager.ResultTableAni(resultData[resultHandSize-1].bHands);
            yield return new WaitForSeconds(1.65f);
            objManager.ResultTableAni(0);
            objManager.ResetCardResultEff();
        }
        else
        {
			objManager.changelowInfoSpr(-1);
        }
		Debug.LogWarning("displayResult  totalWinchipUpdater.originalValue  : "+totalWinchipUpdater.originalValue);
		Debug.LogWarning("displayResult  gainMoney  : "+gainMoney);
		Debug.LogWarning("displayResult  resultGainMoney  : "+resultGainMoney);
		// Simplifies to: no big win, or more than one hand; with a big win in single-hand mode the
		// total win label is left to onVPGameEnd.
		if(!N_AchieveManager.Instance.isHasBigWin() || (objManager.playIdxHand != 1 && N_AchieveManager.Instance.isHasBigWin()))
		{
		totalWinchipUpdater.setLabelLongTextTween(totalWinchipUpdater.originalValue + gainMoney, 0, 0.7f);
			if(!N_AchieveManager.Instance.isHasBigWin() && gainMoney > 0)
				objManager.totalwinGreen.SetActive(true);
		}
		resultGainMoney += gainMoney ;
		gainMoney = 0 ;
		Debug.LogWarning("displayResult  totalWinchipUpdater.originalValue  : "+totalWinchipUpdater.originalValue);
		Debug.LogWarning("displayResult  gainMoney  : "+gainMoney);
		Debug.LogWarning("displayResult  resultGainMoney  : "+resultGainMoney);
        firstGameCheck = true;
        // With hands left, the counter label shows hand count minus remaining plus one, e.g. 5
        // hands with 4 left shows 2, and StartResult redraws the unheld cards for the next entry.
        resultHandSize--;
		if (resultHandSize > 0)
		{
			objManager.handCntLabel.text = (objManager.getHandIdx()-resultHandSize+1).ToString();
            StartResult();
		}
		else
		{
			StartCoroutine (onVPGameEnd ());
		}
    }
    /// <summary>
    /// Closes a round: without a big win the round total becomes doubleupMoney, gets a coin effect,
    /// and the final balance is applied; with a big win doubleupMoney is also set and the total
    /// label is updated only in single-hand mode.
    /// </summary>
    IEnumerator onVPGameEnd()
    {
		objManager.changelowInfoSpr(-1);
		objManager.OnHandCount(-1);
		Debug.LogWarning("onVPGameEnd  gameResulti64InPlayMoney  : "+gameResulti64InPlayMoney);
		if(!N_AchieveManager.Instance.isHasBigWin())
		{
			doubleupMoney = resultGainMoney;
			Debug.LogWarning("displayResult  resultGainMoney  : "+resultGainMoney);
			showCointEffect(resultGainMoney); 
			resultGainMoney = 0;
			// At table state 3 the info sprite switches to 8 after a 2 s pause.
			if(dwTableActionID == 3)
			{
				yield return new WaitForSeconds(2.0f);
				objManager.changelowInfoSpr(8);
			}
			Debug.LogWarning("onVPGameEnd  ssssss"+gameResulti64InPlayMoney);
	        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(gameResulti64InPlayMoney, 0.5f);
            GlobalData.userTotalPlayingAccount = gameResulti64InPlayMoney;
		}
		if(N_AchieveManager.Instance.isHasBigWin())
		{
			Debug.LogWarning("onVPGameEnd  ssssss111111"+gameResulti64InPlayMoney);
			doubleupMoney = resultGainMoney;
			objManager.changelowInfoSpr(8);
			if(objManager.playIdxHand == 1)
			{
				totalWinchipUpdater.setLabelLongTextTween(totalWinchipUpdater.originalValue + resultGainMoney, 0, 0.7f);
				objManager.totalwinGreen.SetActive(true);
			}
		}
		resultGainMoney = 0;


		objManager.StartOrEndInfo(1);//소셜포인트 리스트에 안뜰수도 있기때문에 추가
		yield return new WaitForSeconds(0.2f);

        // A per-user play counter in PlayerPrefs goes up after each round until the event flag is
        // set; from the 10th round on, every round calls sendSicboEventEnd until its callback sets
        // the flag.
        bool isSended = PlayerPrefs.GetInt("isVPEventEnd_" + DataHelper.Instance().Find<UserNo>().userNo, 0) == 1 ? true : false;
        if (!isSended) 
        {
            int sicboPlayCnt = PlayerPrefs.GetInt("VPPlayCnt_" + DataHelper.Instance().Find<UserNo>().userNo, 0);
            PlayerPrefs.SetInt("VPPlayCnt_" + DataHelper.Instance().Find<UserNo>().userNo, ++sicboPlayCnt);

            if (sicboPlayCnt >= 10)
            {
                sendSicboEventEnd();
            }
        }
        objManager.isUIChanging = false;
        onGameEnd();
        yield return 0;
    }

    /// <summary>
    /// Queues the double-up bet, replays any pending outcome effect, hides the betting controls,
    /// and shows the double-up panel with every hold cleared and every collider off; picking is
    /// enabled later by the double-up deal.
    /// </summary>
    void onClickDoubleUpBtn()
    {
        MPCS_VP_DOUBLE_UP_BET selectResPck = new MPCS_VP_DOUBLE_UP_BET();
        selectResPck.HWord = FPPacketVP.HPD_VP;
        selectResPck.LWord = FPPacketVP.MPCS_VP_DOUBLE_UP_BET_TAG;
        addSendPackQueue(selectResPck);
        if (DoubleupAdjudge != -1)
        {
            objManager.OnDoubleupEff(DoubleupAdjudge);
        }
        objManager.StartOrEndInfo(-1);//소셜포인트 리스트에 안뜰수도 있기때문에 추가
        sndPlayer.playSound((int)eChannel_SCENESFX.SFX_BUTTON);
        objManager.setmainBt(5);
        objManager.doubleUpBT.SetActive(false);
        objManager.betBt.SetActive(false);
        objManager.handBt.SetActive(false);
        HoldBts.SetActive(true);
        
        objManager.doubleupPanel.SetActive(true);
        objManager.changelowInfoSpr(10);
		for(int i=0;i<5;i++)
        {
            activeHoldBts[i].GetComponent<BoxCollider>().enabled = false;
            deactiveHoldBts[i].GetComponent<BoxCollider>().enabled = false;
            activeHoldBts[i].SetActive(false);
        }
    }

    /// <summary>
    /// Ignored unless the table state is 4; it replaces the five cards with new face-down ones,
    /// reveals card 0 as the dealer card and enables picking only on cards 1 to 4.
    /// </summary>
    IEnumerator onResDoubleUpDealPacket(object packet)
    {
		MPSC_VP_DOUBLE_UP_DEAL pck = packet as MPSC_VP_DOUBLE_UP_DEAL ;
		dwTableActionID = pck.dwTableState;
		if(dwTableActionID != 4)
			yield break;

		objManager.totalwinGreen.SetActive(true);
        gameEndCheck = false;
		totalWinchipUpdater.setLabelLongTextTween(doubleupMoney, 0, 0); 
		scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(pck.i64InPlayMoney, 0.5f);
        for (int i = 0; i < 5; i++)
        {
            Destroy(playCards[i].gameObject);
        }
        yield return new WaitForSeconds(0.3f);
        for(int i=0;i<5;i++)
        {
            playCards[i] = Instantiate(VPCard.transform) as Transform;
            playCards[i].parent = playDeck;
            playCards[i].name = i.ToString();
            playCards[i].localPosition = startCardPos[i].localPosition;
            playCards[i].Find("front").gameObject.SetActive(false);
        }
        yield return new WaitForSeconds(0.3f);
        for(int i=0;i<5;i++)
        {
            HotweenAnimation.MoveTo(playCards[i], endCardPos[i].localPosition, 0, 0.15f, EaseType.Linear);
            yield return new WaitForSeconds(0.1f);
            sndPlayer.playSound((int)eChannel_SCENESFX.SFX_SICBO_FLICK);
            yield return new WaitForSeconds(0.1f);
        }
		Debug.LogWarning("onResDoubleUpDealPacket  pck.bUserCard : "+pck.bDealerCard);
        yield return new WaitForSeconds(0.2f);
        changeCardSpr(playCards[0], pck.bDealerCard);
        playCards[0].Find("front").gameObject.SetActive(true);
        sndPlayer.playSound(14);
        for(int i=1; i<5; i++)
        {
             deactiveHoldBts[i].GetComponent<BoxCollider>().enabled = true;
        }
        yield break;
    }
    /// <summary>
    /// Reveals the picked card and branches on bAdjudge: 0 and 1 keep double-up available with
    /// different info sprites, while 2 zeroes the win label, waits 1.35 s and resets the controls
    /// for a new bet.
    /// </summary>
    IEnumerator onResDoubleUpResultPacket(object packet)
    {
		MPSC_VP_DOUBLE_UP_RESULT pck = packet as MPSC_VP_DOUBLE_UP_RESULT;
		dwTableActionID = pck.dwTableState;
		Debug.LogWarning("onResDoubleUpResultPacket  pck.bOpenCard : "+pck.bOpenCard);
		Debug.LogWarning("onResDoubleUpResultPacket  pck.bAdjudge : "+pck.bAdjudge);
        // Relies on CardSelectBtn having stored an index from 1 to 4; -1 would fail here.
        changeCardSpr(playCards[doubleUpSelectIdx], pck.bOpenCard);
        playCards[doubleUpSelectIdx].Find("front").gameObject.SetActive(true);
        sndPlayer.playSound(14);
        switch ((int)pck.bAdjudge)
        {
            case 0:
            objManager.doubleUpGroup.SetActive(true);
            objManager.doubleUpBT.SetActive(true);
            objManager.setmainBt(4);
            objManager.changelowInfoSpr(5);
            DoubleupAdjudge = 3;
                sndPlayer.playSound((int)eChannel_SCENESFX.SFX_DOUBLEUP);
            break;
            case 1:
            objManager.doubleUpGroup.SetActive(true);
            objManager.doubleUpBT.SetActive(true);
            objManager.setmainBt(4);
            objManager.changelowInfoSpr(7);
            DoubleupAdjudge = 4;
            break;
            case 2:
            objManager.changelowInfoSpr(6);
            objManager.totalwinRed.SetActive(true);
            totalWinchipUpdater.setLabelLongTextTween(0, 0, 0.7f);
            DoubleupAdjudge = -1;
            break;
        }
		Debug.LogWarning("13131313 onResDoubleUpResultPacket (int)pck.bAdjudge " + (int)pck.bAdjudge);
        objManager.OnDoubleupEff((int)pck.bAdjudge);
		if((int)pck.bAdjudge == 2)
		{
			yield return new WaitForSeconds(1.35f);
			objManager.StartOrEndInfo(0);
		}
		
		if((int)pck.bAdjudge < 2)
		{
			Debug.LogWarning("onResDoubleUpResultPacket  totalWinchipUpdater.originalValue : "+totalWinchipUpdater.originalValue);
			Debug.LogWarning("onResDoubleUpResultPacket  pck.n64PayoutAfterAccount : "+pck.n64PayoutAfterAccount);
			Debug.LogWarning("onResDoubleUpResultPacket  pck.i64InPlayMoney : "+pck.i64InPlayMoney);
			totalWinchipUpdater.setLabelLongTextTween(pck.n64PayoutAfterAccount, 0, 0.7f); 
			if((int)pck.bAdjudge == 0)
				objManager.totalwinGreen.SetActive(true);
			yield return new WaitForSeconds(0.4f);
		}
        else
        {
			GlobalData.userTotalPlayingAccount = pck.i64InPlayMoney;
            objManager.doubleupPanel.GetComponent<VideoPokerPanelMover>().DisablePanel();
            objManager.doubleUpBT.SetActive(false);
            objManager.doubleUpGroup.SetActive(false);
            objManager.setmainBt(0);
            objManager.betBt.SetActive(true);
            objManager.handBt.SetActive(true);
        }

		// Taken from the payout for every outcome, so the next double-up deal shows the current
		// stake.
		doubleupMoney = pck.n64PayoutAfterAccount;

        yield break;
    }

    /// <summary>
    /// Shows a coin effect only for a positive payout, applies the balance, replays any pending
    /// outcome effect for 1.3 s, then returns the UI to betting.
    /// </summary>
    IEnumerator onResDoubleUpCollectResultPacket (object packet)
    {
		Debug.LogWarning("onResDoubleUpCollectResultPacket   start");
		MPSC_VP_DOUBLE_UP_COLLECT_RESULT pck = packet as MPSC_VP_DOUBLE_UP_COLLECT_RESULT;
		Debug.LogWarning("onResDoubleUpCollectResultPacket   totalWinchipUpdater.originalValue : "+totalWinchipUpdater.originalValue);
		Debug.LogWarning("onResDoubleUpCollectResultPacket   pck.i64PayoutAccount : "+pck.i64PayoutAccount);
		Debug.LogWarning("onResDoubleUpCollectResultPacket   pck.i64InPlayMoney : "+pck.i64InPlayMoney);
        if (pck.i64PayoutAccount > 0)
        {
			showCointEffect(pck.i64PayoutAccount);
        }
		scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(pck.i64InPlayMoney, 0.5f);
        GlobalData.userTotalPlayingAccount = pck.i64InPlayMoney;

        if (DoubleupAdjudge != -1)
        {
            objManager.OnDoubleupEff(DoubleupAdjudge);
            yield return new WaitForSeconds(1.3f);
        }
    Debug.LogWarning("13131313 onCollectResultPck ");
        objManager.doubleupPanel.GetComponent<VideoPokerPanelMover>().DisablePanel();
        objManager.doubleUpBT.SetActive(false);
        objManager.doubleUpGroup.SetActive(false);
        objManager.StartOrEndInfo(0);
        objManager.setmainBt(0);
		objManager.changelowInfoSpr(-1);
        objManager.betBt.SetActive(true);
        objManager.handBt.SetActive(true);
		Debug.LogWarning("onResDoubleUpCollectResultPacket   end");
        yield break;
    }
    /// <summary>
    /// Queues the collect request and hides the double-up controls; the rest of the UI reset waits
    /// for the collect result packet.
    /// </summary>
    public void onCollectBtn()
    {
        MPCS_VP_DOUBLE_UP_COLLECT selectResPck = new MPCS_VP_DOUBLE_UP_COLLECT();
        selectResPck.HWord = FPPacketVP.HPD_VP;
        selectResPck.LWord = FPPacketVP.MPCS_VP_DOUBLE_UP_COLLECT_TAG;
        addSendPackQueue(selectResPck);
        sndPlayer.playSound((int)eChannel_SCENESFX.SFX_BUTTON);
        objManager.setmainBt(5);
        objManager.doubleUpBT.SetActive(false);
		objManager.doubleUpGroup.SetActive(false);
        Debug.LogWarning("13131313 onCollectBtn ");
    }
    /// <summary>
    /// The digits in the clicked item's name give the card index, and int.Parse throws if the name
    /// has none; in state 4 the click is a double-up pick that also locks the other picks,
    /// otherwise names of 8 or more characters set the hold and shorter names clear it.
    /// </summary>
    public void CardSelectBtn(tk2dUIItem p_item)
	{
        Debug.Log(p_item.name);

        if (dwTableActionID == 4)
        {
            doubleUpSelectIdx = -1;

            for (int i = 1; i < 5; i++)
            {
                deactiveHoldBts[i].GetComponent<BoxCollider>().enabled = false;
            }
            string str = Regex.Replace(p_item.name, @"\D", string.Empty);
            doubleUpSelectIdx = int.Parse(str);

            MPCS_VP_DOUBLE_UP_SELECT selectResPck = new MPCS_VP_DOUBLE_UP_SELECT();
            selectResPck.HWord = FPPacketVP.HPD_VP;
            selectResPck.LWord = FPPacketVP.MPCS_VP_DOUBLE_UP_SELECT_TAG;
            addSendPackQueue(selectResPck);
        }
        else
        {
            string str = Regex.Replace(p_item.name, @"\D", string.Empty);
            int idx = int.Parse(str);
            bool isHold = false;
            if (p_item.name.Length >= 8)
                isHold = true;
            else
                isHold = false;
            activeHoldBts[idx].SetActive(isHold);

            sndPlayer.playSound((int)eChannel_SCENESFX.SFX_FLICK);
        }
	}

    /// <summary>
    /// Rebuilds a deal in progress after reconnecting: restores chip and hand selection, reveals
    /// the cards on the existing playCards without moving them, applies auto-holds and opens the
    /// send gate.
    /// </summary>
    IEnumerator onResRestoreDeal(object packet)
    {
        Debug.LogWarning("onResRestoreDeal   Start");
        MPSC_VP_RESTORE_DEAL pck = packet as MPSC_VP_RESTORE_DEAL;
        objManager.RestoreDealSettingChip(pck.bBetChipIndex);
        objManager.RestoreDealSettingHand(pck.bPlayModeHand);
        objManager.totalbet.text = GameManager.Instance.ToStringMoney(objManager.getBetChip()*objManager.getHandIdx(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        objManager.OnHandCount(objManager.getHandIdx());
        objManager.betBt.SetActive(false);
        objManager.handBt.SetActive(false);
        objManager.doubleUpGroup.SetActive(false);
        dwTableActionID = pck.dwTableState;
        checkinitGame = true;
        yield return new WaitForSeconds(0.2f);

        for (int i = 0; i < 5; i++)
            Debug.LogWarning("MPSC_VP_RESTORE_DEAL    pck.bTableCards [i] : " + pck.bTableCards[i]);
        for (int i = 0; i < 5; i++)
        {
            changeCardSpr(playCards[i], pck.bTableCards[i]);
            playCards[i].Find("front").gameObject.SetActive(true);
        }
        yield return new WaitForSeconds(1.2f);

        ingameHoldBts();
        for (int i = 0; i < 5; i++)
        {
            if (pck.bAutoHold[i] == 1)
            {
                activeHoldBts[i].SetActive(true);
                sndPlayer.playSound((int)eChannel_SCENESFX.SFX_FLICK);
            }
            else
            {
                activeHoldBts[i].SetActive(false);
            }
        }

        objManager.setmainBt(2);
        inGameHoldCollider();
        isCanSendPacket = true;
        firstGameCheck = true;
        initPckData = false;
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Rebuilds a double-up in progress: restores the bet display and double-up stake, slides the
    /// existing cards into place, reveals the dealer card and enables picks on cards 1 to 4.
    /// </summary>
    IEnumerator onResRestoreDoubleUp(object packet)
    {
        Debug.LogWarning("onResRestoreDoubleUp   Start");
        MPSC_VP_RESTORE_DOUBLE_UP pck = packet as MPSC_VP_RESTORE_DOUBLE_UP;
        objManager.doubleupPanel.SetActive(true);
        objManager.RestoreDealSettingChip(pck.bBetChipIndex);
        objManager.RestoreDealSettingHand(pck.bPlayModeHand);
        objManager.totalbet.text = GameManager.Instance.ToStringMoney(objManager.getBetChip()*objManager.getHandIdx(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        totalWinchipUpdater.setLabelLongTextTween(pck.n64DoubleUpBet, 0, 0);
        objManager.betBt.SetActive(false);
        objManager.handBt.SetActive(false);
        objManager.doubleUpGroup.SetActive(true);
        objManager.setmainBt(5);
        objManager.doubleUpBT.SetActive(false);
        dwTableActionID = pck.dwTableState;
        checkinitGame = true;
        yield return new WaitForSeconds(0.6f);

        for (int i = 0; i < 5; i++)
        {
            HotweenAnimation.MoveTo(playCards[i], endCardPos[i].localPosition, 0, 0.15f, EaseType.Linear);
            yield return new WaitForSeconds(0.2f);
        }
        Debug.LogWarning("onResDoubleUpDealPacket  pck.bUserCard : " + pck.bDealerCard);
        yield return new WaitForSeconds(0.2f);
        changeCardSpr(playCards[0], pck.bDealerCard);
        playCards[0].Find("front").gameObject.SetActive(true);
        HoldBts.SetActive(true);
        for (int i = 1; i < 5; i++)
        {
            deactiveHoldBts[i].GetComponent<BoxCollider>().enabled = true;
        }

        isCanSendPacket = true;
        firstGameCheck = true;
        initPckData = false;
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Runs after every round: requests the time bonus while no timebonus key is stored, applies
    /// held social info, refreshes the gauge and achievements, shows double-up at state 3, and
    /// handles a held bankruptcy packet last.
    /// </summary>
    public void onGameEnd()
    {
		if (!PlayerPrefs.HasKey("timebonus"))
		{
			AndroidManager.Instance.mgasclient.Enq(
				MGASClient.MGASElement.Create().SetController("/TimeBonus").SetParam(new MGASClient.MGASSetParam((MGASClient.MGASElement el) =>
			    {
				// The parameter callback returns false without adding parameters when there is no
				// user number or login token.
				if( GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken) )	return false;

				el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken).AddURiParam(0);

				return true;
			    })).SetCallback(ApiTimeBonusCallback)
			);
		}

		if (socialPointPrePck != null)
		{
			userInfoManager.setUsersSoclaiPoint(socialPointPrePck.rSocialBoard, 0, false);
		}

		gameStatus = eSLGameStatus.End;
		AssignManager.Instance.gameLVTopUI.updateGage();
		scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
        // Gives the achievement manager the round's total bet (bet times hand count) before it
        // pops the next achievement.
        N_AchieveManager.Instance.totalBet = objManager.getTotalBet()*objManager.getHandIdx();
		N_AchieveManager.Instance.popNextAchieve();
		if(dwTableActionID == 3)
		{
			objManager.doubleUpGroup.SetActive(true);
			objManager.doubleUpBT.SetActive(true);
			gameEndCheck = true;
		}
		else
		{
			objManager.doubleUpGroup.SetActive(false);
		}


        objManager.betBt.SetActive(true);
        objManager.handBt.SetActive(true);
        
        objManager.setmainBt(0);
		if(bankrupPck != null)
		{
		Debug.LogWarning("Error not Money bankrup");
			callOnePacketHandle(bankrupPck);
			bankrupPck = null ;
		}
    }

    /// <summary>
    /// Removes the network toast if one is showing so it does not outlive the scene.
    /// </summary>
    void OnDestroy()
    {
        if (spinTimeMsgToast != null)
        {
            Destroy(spinTimeMsgToast);
        }
    }
    GameObject spinTimeMsgToast;//네트워크 상황이 않좋을때 10초 후에 토스트 메시지 출력
    /// <summary>
    /// Destroys any old toast, then shows the network-condition toast if 10 s pass without
    /// stopSpinTimeToast stopping this coroutine.
    /// </summary>
    IEnumerator spinTimeCheck()
    {
        if (spinTimeMsgToast != null)
        {
            Destroy(spinTimeMsgToast);
        }

        yield return new WaitForSeconds(10.0f);
        spinTimeMsgToast = PopupManager.Instance.showToastMsg(StringPack.STRING_CHECK_NET_CONDITION, 10000); 
    }
    /// <summary>
    /// Started by string name so that StopCoroutine("spinTimeCheck") in stopSpinTimeToast can stop
    /// it.
    /// </summary>
    public void startSpinTimeToast()
    {
        stopSpinTimeToast();
        StartCoroutine("spinTimeCheck");
    }
    void stopSpinTimeToast()
    {
        StopCoroutine("spinTimeCheck");
        // Asks the toast to fade with time 0; DontRequireReceiver keeps this silent if nothing
        // handles the message.
        if (spinTimeMsgToast != null)
            spinTimeMsgToast.SendMessage("setFadeTime", 0, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Registers the completed quest index with QuestManager and lets it show any completion popup.
    /// </summary>
    IEnumerator OnResQuestComplete(object packet)
    {
        MPSC_QUEST_COMPLETE pck = packet as MPSC_QUEST_COMPLETE;
        Debug.Log("Quest Complete Packet : " + pck.wQuestInx);
        QuestManager.Instance.RegisterCompleteQuest(pck.wQuestInx);
        QuestManager.Instance.CheckShowCompleteQuest();
        
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Pops the next achievement after the given delay.
    /// </summary>
    IEnumerator popNextInterval(float p_time)
    {
        yield return new WaitForSeconds(p_time);
        N_AchieveManager.Instance.popNextAchieve();
    }

    #endregion//recv

    #region packet...!
    /// <summary>
    /// The parameter hides the field of the same name, so whichever queue is passed is the one
    /// locked and drained; it handles at most one packet and drops types that have no handler.
    /// </summary>
    public void popPacketQueue(Queue<object> packetQueue)
    {
        lock (packetQueue)
        {
            object pck = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;

            if (pck != null)
            {
                Type packetType = pck.GetType();
                if (handlerTable.ContainsKey(packetType))
                {
                    StartCoroutine(handlerTable[packetType](pck));
                }
            }
        }
    }


    /// <summary>
    /// Dispatches one packet at once, bypassing every queue and lock; used for deferred bankruptcy
    /// and payment packets and for achievement leftovers.
    /// </summary>
    public void callOnePacketHandle(object p_packet)
    {
        Type packetType = p_packet.GetType();
        if (handlerTable.ContainsKey(packetType))
        {
            StartCoroutine(handlerTable[packetType](p_packet));
        }
    }

    /// <summary>
    /// Order of priority: queued achievement packets, then a deferred payment, then held social
    /// info followed by standByGame.
    /// </summary>
    public void popNextAchieveQueue()
    {
        if (achieveQueue.Count > 0)
        {
            popPacketQueue(achieveQueue);
        }
        else if (paymentPacket != null)
        {
            callOnePacketHandle(paymentPacket);
        }
        else
        {
            if (socialPointPrePck != null)
                StartCoroutine(handlerTable[typeof(MPSC_VP_SOCIAL_INFO)](socialPointPrePck));
            socialPointPrePck = null;
            standByGame();
        }
    }

    /// <summary>
    /// Achievement packets go to the achievement manager, bankruptcy is parked until round end, and
    /// everything else joins packetQueue.
    /// </summary>
    public void OnPacket(object pck)
    {
        Type packetType = pck.GetType();
        Debug.Log("OnPacket ####### "+ packetType);
        if (typeof(MPSC_ACHIEVE_INFO) == packetType)
        {
            MPSC_ACHIEVE_INFO achieveInfo = pck as MPSC_ACHIEVE_INFO;
            // Any of bits 2, 256, 512, 1024 or 2048 (mask 3842) marks the jackpot case, e.g. a
            // share type of 513 has bit 512 set and qualifies.
            if ((achieveInfo.wShareType & 2) > 0 ||
                (achieveInfo.wShareType & 256) > 0 ||
                (achieveInfo.wShareType & 512) > 0 ||
                (achieveInfo.wShareType & 1024) > 0 ||
                (achieveInfo.wShareType & 2048) > 0)
            {
                jackpotAchivePck = achieveInfo;
                objManager.changelowInfoSpr(3);
            }
            N_AchieveManager.Instance.addAchieve(pck);
        }
        else if (typeof(MPSC_BANKRUPT) == packetType)
        {
            bankrupPck = pck;
        }
        else
        {
            lock (packetQueue)
            {
                packetQueue.Enqueue(pck);
            }
        }
    }
    /// <summary>
    /// Packets queued here are handled ahead of every regular packet.
    /// </summary>
    public void OnQuickPacket(object pck)
    {
        lock (quickPacketQueue)
        {
            quickPacketQueue.Enqueue(pck);
        }
    }

    /// <summary>
    /// Null requests are dropped; the rest wait for Update's sender.
    /// </summary>
    public void addSendPackQueue(HS_PK_HEADER sendPck)
    {
        if (sendPck != null)
        {
            lock (sendPacketQueue)
            {
                sendPacketQueue.Enqueue(sendPck);
            }
        }
    }

    #endregion


    #region gameServer Connect


    /// <summary>
    /// Closes the send gate so queued requests stay queued, and clears the flag marking the lobby
    /// as the previous scene.
    /// </summary>
    public void OnGameServerDisConnected()
    {
        N_GData.instance.isPreSceneLobby = false;
        isCanSendPacket = false;
        Debug.Log("OnGameServerDisConnected");
    }

	/// <summary>
	/// Each frame: let NetworkManager deliver packets, send at most one queued request, then handle
	/// at most one inbound packet, trying the quick queue first; three queued requests thus take
	/// three frames to go out.
	/// </summary>
	void Update()
	{
		if (NetworkManager.instance)
			NetworkManager.instance.PopPacket();

		lock (sendPacketQueue) 
		{
            if (isCanSendPacket)
            {
                HS_PK_HEADER sendPck = sendPacketQueue.Count > 0 ? sendPacketQueue.Dequeue() : null;

                if (sendPck != null)
                {
                    NetworkManager.SendPacketToGame(sendPck);
                }
            }
		}

		if (!NetworkLock)
		{
			lock (quickPacketQueue)
			{
				object pck = quickPacketQueue.Count > 0 ? quickPacketQueue.Dequeue() : null;

				if (pck != null)
				{
					Type packetType = pck.GetType();
					if (handlerTable.ContainsKey(packetType))
					{
						Debug.Log("Quick Packet Queue Deque! " + packetType.Name);
						StartCoroutine(handlerTable[packetType](pck));
					}
					// Returns even when the quick packet had no handler, so the regular queue
					// waits at least one more frame.
					return;
				}
			}

			lock (packetQueue)
			{
				object pck = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;
				
				if (pck != null)
				{
					Type packetType = pck.GetType();
					if (handlerTable.ContainsKey(packetType))
					{
						Debug.Log("Packet Queue Deque! "+ packetType.Name);
						StartCoroutine(handlerTable[packetType](pck));
					}
					else
					{
						Debug.Log("Received Game Packet, but Not handled. "+ pck.GetType().Name);
					}
				}
				
			}
		}

	}
	#endregion.//gameserver connect

	#region endResult
	/// <summary>
	/// No effect for zero or negative amounts; the effect is told not to update the balance itself,
	/// which the round-end code does.
	/// </summary>
	public void showCointEffect(long p_gainMoney)
	{
        if (p_gainMoney <= 0) return;

		CPopupManager.Instance.showEarnMoneyCoinEffNoMoneyUpdate(p_gainMoney,0,objManager.getTotalBet());
	}
	public void setEarnMoney()
	{

	}

	#endregion//endResult

	#region socialPoint

	/// <summary>
	/// Endless one-second countdown of wTimeForSocial; only stopping it by name ends it.
	/// </summary>
	IEnumerator timerMinus ()
	{
		while (true) 
		{ 
			yield return new WaitForSeconds(1);
			wTimeForSocial--;}
	}
	
	/// <summary>
	/// Stops any running countdown first so countdowns never stack; a packet for the current social
	/// index updates the timer and releases held social info, and a packet for another index is
	/// parked and counted down locally from its remaining time.
	/// </summary>
	IEnumerator OnPointTime(object packet)
	{
		MPSC_VP_POINT_TIME pck = packet as MPSC_VP_POINT_TIME;
		StopCoroutine("timerMinus");
		Debug.LogWarning("OnPointTime pck.wTime: " + pck.wRemainTime);
		Debug.LogWarning("OnPointTime pck.nSocialIndex: " + pck.nSocialIndex);
		Debug.LogWarning("OnPointTime nSocialIndex: " + nSocialIndex);
		if (nSocialIndex == -1)
		{
			nSocialIndex = pck.nSocialIndex;
		}
		if(nSocialIndex == pck.nSocialIndex)
		{
			if(pointTimePck != null && pointTimePck.nSocialIndex == pck.nSocialIndex)
			{			
				// When a stored time packet for this round exists, the time is taken from the local
				// countdown instead of from this packet.
				objManager.socialTimer.setTimeText(wTimeForSocial);
                Debug.Log("set before time " + pck.nSocialIndex + " Time:" + wTimeForSocial);
            }
			else
			{			
				objManager.socialTimer.setTimeText(pck.wRemainTime);
                Debug.Log("set  time " + pck.nSocialIndex + " Time:" + pck.wRemainTime);
            }    
            if (socialPointPrePck != null)
				StartCoroutine(handlerTable[typeof(MPSC_VP_SOCIAL_INFO)](socialPointPrePck));
			socialPointPrePck = null;
			// The countdown restarts only when the parked packet belongs to a different index;
			// otherwise the parked packet is dropped.
			if (pointTimePck != null && pointTimePck.nSocialIndex != pck.nSocialIndex)
				StartCoroutine("timerMinus");
			else
				pointTimePck = null;
		}
		else
		{
			pointTimePck = pck;
			StartCoroutine ("timerMinus");
			wTimeForSocial = pck.wRemainTime;
            Debug.Log("save time " + pck.nSocialIndex + " Time:" + pointTimePck);
        }
		yield break;
	}

	#endregion

	#region seatInfo
	/// <summary>
	/// Hands the seat state straight to the user manager.
	/// </summary>
	IEnumerator OnResSeatInfo(object packet)
	{
		MPSC_SEAT_INFO pck = packet as MPSC_SEAT_INFO;
		userInfoManager.setSeatState(pck);
		yield break;
	}
	/// <summary>
	/// Adds the seated user's info for the given seat.
	/// </summary>
	IEnumerator OnResSitDown(object packet)
	{
		MPSC_SEAT_DOWN3 pck = packet as MPSC_SEAT_DOWN3;

		userInfoManager.addUserInfo(pck.cSeat,pck.rSeatData,true);
		yield break;
	}

	#endregion

	#region socialpoint
	/// <summary>
	/// Applies table points and the board only when the packet's index is the current one and the
	/// UI is not mid-change; otherwise it is held in socialPointPrePck and replayed later.
	/// </summary>
	IEnumerator OnSocialInfo(object packet)
	{
		MPSC_VP_SOCIAL_INFO pck = packet as MPSC_VP_SOCIAL_INFO;
		Debug.LogWarning("OnSocialInfo " + pck.nSocialIndex);
		Debug.LogWarning("OnSocialInfo " + nSocialIndex);
		if(pck.nSocialIndex == nSocialIndex &&!objManager.isUIChanging)
		{
			objManager.setSocialPoint(pck.n64TablePoint);
            if (initPckData)
            {
                userInfoManager.setUsersSoclaiPoint(pck.rSocialBoard, 0, false);
            }
            else
            {
                userInfoManager.setUsersSoclaiPoint(pck.rSocialBoard, 0, true);
            }
            socialPointPrePck = null;
		}
		else
		{
			socialPointPrePck = pck;
		}
		yield break;
	}

    /// <summary>
    /// Only messages of type 6 are handled, shown as an emoticon at the sender's seat; all other
    /// types are ignored.
    /// </summary>
    IEnumerator OnSysMsg(object packet)
    {
        MPBT_MSG pck = packet as MPBT_MSG;

        if (pck.bType == 6)
        {
            Debug.Log("Sam Emoticon ________________________________________ : " + pck.pMsg);
            userInfoManager.showEmoticon(pck.cSeat, pck.pMsg);
        }

        yield break;
    }

    public void OnClickEmoticon()
	{
        PopupManager.Instance.ShowEmoticon();
	}

	/// <summary>
	/// Clears the social display with six zeroed ranks, sets the index to -1 so the next point-time
	/// packet adopts its own, replays any parked time packet, then continues the achievement chain.
	/// </summary>
	public void socialResultPopClose()
	{
        Debug.LogWarning("socialResultPopClose");
        objManager.setSocialPoint(0);
        long[] rankInfos = new long[6]; //for initailizing
        userInfoManager.setUsersSoclaiPoint(rankInfos, 0);
        nSocialIndex = -1;
        //Value Initialize

		if(pointTimePck != null)
			StartCoroutine(handlerTable[typeof(MPSC_VP_POINT_TIME)](pointTimePck));
		
		N_AchieveManager.Instance.popNextAchieve();
	}
	
	/// <summary>
	/// The result board is shown only when no round is running and no achievements are queued;
	/// otherwise the packet is kept in paymentPacket for the achievement chain to replay.
	/// </summary>
	IEnumerator OnPointPayment(object packet)
	{
        Debug.Log("OnPointPayment   :: gameStatus =  " + gameStatus);
        MPSC_VP_POINT_PAYMENT pck = packet as MPSC_VP_POINT_PAYMENT;
		if(gameStatus == eSLGameStatus.End &&achieveQueue.Count == 0)
		{
            Debug.Log("OnPointPayment   :: 11 =  ");
            paymentPacket = null;
            userInfoManager.showSocialResult(pck.rSResultBoard);
		}
		else
		{
            Debug.Log("OnPointPayment   :: 22 =  ");
            paymentPacket = packet;
		}
		for (int i = 0; i < pck.rSResultBoard.Length ; i++)
		{
			Debug.LogWarning("MPSC_VP_POINT_PAYMENT    pck.rSResultBoard[i].nUserNo " + pck.rSResultBoard[i].nUserNo);
			Debug.LogWarning("MPSC_VP_POINT_PAYMENT    pck.rSResultBoard[i].n64Reward " + pck.rSResultBoard[i].n64Reward);
			Debug.LogWarning("MPSC_VP_POINT_PAYMENT    pck.rSResultBoard[i].osNickName " + pck.rSResultBoard[i].osNickName);
		}
        // Writes the backing field directly, with the same effect as clearing NetworkLock.
        networkLock = false;
        yield break;
	}
	#endregion

	#region table_start
	/// <summary>
	/// Applies the table snapshot on entry: balances, social index and timer, own seat lookup and,
	/// when no round is running, bet options; the first call also deals face-down cards and shows
	/// the betting buttons.
	/// </summary>
	IEnumerator OnResTableInfo(object packet)
	{//테이블정보 입장했을 때 받는것
		MPSC_VP_TABLE_INFO pck = packet as MPSC_VP_TABLE_INFO;
		Debug.LogWarning("OnResTableInfo   --- > pck.n64DBAccount : " + pck.n64DBAccount);
		Debug.LogWarning("OnResTableInfo   --- > pck.i64InPlayMoney : " + pck.i64InPlayMoney);

        GlobalData.userTotalAccount = pck.n64DBAccount;
		GlobalData.userTotalPlayingAccount = 0;

		
		Debug.LogWarning("OnResTableInfo   --- > GlobalData.userTotalAccount : " + GlobalData.userTotalAccount);
		Debug.LogWarning("OnResTableInfo   --- > GlobalData.userTotalPlayingAccount : " + GlobalData.userTotalPlayingAccount);

		nSocialIndex = pck.nSocialIndex;

		n64BetChip = pck.n64BetChip;
		Debug.LogWarning("OnResTableInfo   --- >nSocialIndex : " + nSocialIndex);
		objManager.socialTimer.maxTimeValue = pck.wSocialLimitTime;
		objManager.socialTimer.setTimeText(pck.wRemainSocialTime);
		objManager.socialTablePointTxt.text = GameManager.Instance.ToStringMoney(pck.n64TableSocialPoint, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		Debug.LogWarning("OnResTableInfo   --- >pck.wSocialLimitTime : " + pck.wSocialLimitTime);
		Debug.LogWarning("OnResTableInfo   --- > pck.wRemainSocialTime : " + pck.wRemainSocialTime);
        Debug.LogWarning("OnResTableInfo   --- > pck.n64TableSocialPoint : " + pck.n64TableSocialPoint);
		AndroidManager.Instance.sendBuyPacket();
        if (isInited)
		{
			// Only delays one frame; execution then goes on through the rest of the setup.
			yield return 0 ;
		}

		if(GlobalData.g_bMySeat >= 0)
		{
			Debug.Log("myseat " + GlobalData.g_bMySeat);
			Debug.Log("pck.rSeatData.Length " + pck.rSeatData.Length);
			Debug.Log("GlobalData.g_iMyUserNo " + GlobalData.g_iMyUserNo);
			bool found = false;

			// Finds the local user by user number and moves GlobalData.g_bMySeat to that slot; if
			// the user is not found the seat becomes -1 and in-play money 0.
			for (int i = 0; i < pck.rSeatData.Length; i++)
			{
				Debug.LogWarning ("OnResTableInfo    pck.rSeatData[i].nUserNo " + pck.rSeatData[i].nUserNo);
				Debug.LogWarning ("OnResTableInfo    GlobalData.g_iMyUserNo " + GlobalData.g_iMyUserNo);
				if (pck.rSeatData[i].nUserNo == GlobalData.g_iMyUserNo)
				{
					found = true;
					Debug.LogWarning ("OnResTableInfo    pck.rSeatData[i].n64InplayMoney " + pck.rSeatData[i].n64InplayMoney);
					Debug.LogWarning ("OnResTableInfo    pck.i64InPlayMoney " + pck.i64InPlayMoney);
					GlobalData.userTotalPlayingAccount = pck.i64InPlayMoney;
					if (GlobalData.g_bMySeat != i)
					{
						GlobalData.g_bMySeat = (sbyte)i;
					}
				}
			}

			if(!found)
			{
				Debug.Log("myseat " + GlobalData.g_bMySeat+" is > 0 but not found in table !!!");
				GlobalData.g_bMySeat = -1;
				GlobalData.userTotalPlayingAccount = 0;
			}
		}else{
            Debug.Log("myseat2222 " + GlobalData.g_bMySeat + " is > 0 but not found in table !!!");
            GlobalData.userTotalPlayingAccount = 0;
		}

		if(gameStatus == eSLGameStatus.End)
		{
			// Hand-count choices offered to the player; setHandCurrent(1) then selects one of
			// them.
			int[] tempHand = new int[4]{1,3,5,10};
			objManager.setHandIdx(tempHand);
			objManager.setBetChips(pck.n64BetChip);
            objManager.totalbet.text = GameManager.Instance.ToStringMoney(objManager.getBetChip()*objManager.getHandIdx(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
			userInfoManager.addUsersInfo(pck.rSeatData);
			slotOptionInfo = pck.rLvlLimit;
			objManager.setBetListLock();
			Debug.Log("nSocialIndex OnResTableInfo " + nSocialIndex + " DBAccount = " + pck.n64DBAccount);
			objManager.setHandCurrent(1);
			objManager.setBetChipCurrent2(pck.n64MinBet);	
		}

        GlobalData.updateTopMenuMoney();

		if (!checkPayment){
            firstGameCheck = false;
            StartCoroutine(firstCardSettings());		
			objManager.changelowInfoSpr(-1);
			objManager.setmainBt(0);
			objManager.betBt.SetActive(true);
			objManager.handBt.SetActive(true);
			checkPayment = true;
		}
		gameEndCheck = false;

		NetworkLock = false;

		yield break;
	}
	#endregion

	#region bettingChip
	/// <summary>
	/// Replaces the selectable bet chip values.
	/// </summary>
	IEnumerator OnResBettingChips(object packet)
	{
		MPSC_SC_BETTING_CHIPS pck = packet as MPSC_SC_BETTING_CHIPS;
		objManager.setBetChips(pck.n64BetChip);
		NetworkLock = false;
		yield break;
	}
	#endregion

	#region resultInfo
	/// <summary>
	/// Counts results and plays the level animation when the count reaches gameResultShowCnt, e.g.
	/// with a show count of 5 it plays on every fifth result and resets to 0.
	/// </summary>
	IEnumerator OnResResultInfo(object packet)       
	{
		stopSpinTimeToast();		
		AssignManager.Instance.gameLVTopUI.gameResultCnt += 1;
		if(AssignManager.Instance.gameLVTopUI.gameResultCnt >= AssignManager.Instance.gameLVTopUI.gameResultShowCnt)
		{
			AssignManager.Instance.gameLVTopUI.showAni();					
			AssignManager.Instance.gameLVTopUI.gameResultCnt = 0;
		}	

		MPSC_VP_RESULT pck = packet as MPSC_VP_RESULT;
		isStageClear = false;
		isResultRecived = true;
		dwTableActionID = pck.dwTableState;

		NetworkLock = false;
		yield break;
	} 
	#endregion//resultInfo

	#region FreeSpin...??
	#region Timebonus
	/// <summary>
	/// Only PROC_STAT "00" registers a time bonus, and only while no timebonus key is stored; "21",
	/// "22", "23" and other codes do nothing, and a failed call just logs.
	/// </summary>
	private void ApiTimeBonusCallback(MGASClient.RESULT result, string text)
	{
		if (result == MGASClient.RESULT.SUCCESS)
		{
			Debug.Log(string.Format("CBApiTimeBonusCollect => {0}", text));
			SimpleJSON.JSONNode node = SimpleJSON.JSON.Parse(text);

			if (node == null)
				return;
			
			Debug.Log("EQManager::ReceiveApi Node:" + node.ToString());

			switch (node["Result"]["PROC_STAT"].Value)
			{
			case "00":
				if (PlayerPrefs.HasKey("timebonus"))
					return;
				int iBonusType = node["List"]["BONUS_TYPE"].AsInt;
				int iRemainSecond = node["List"]["REMAIN_SECOND"].AsInt;

				GameManager.Instance.RegisterTimeBonus(iBonusType, iRemainSecond);
				break;
			case "21":
				break;
			case "22":
				break;
			case "23":
				break;
			}

		}
		else
		{
			FailedCBApiTimeBonus();
		}
	}
	
	private void FailedCBApiTimeBonus()
	{
		Debug.Log("FailedCBApiTimeBonusInfo");
	}

	IEnumerator OnCloseInfo(object packet)//서버에서 203번 패킷보내면 로비로 가게됨 Casino 에러가 안남
	{
		// Saves the local and server account totals for the top menu, returns to the casino lobby
		// and stops every coroutine on this object, this one included.
		MPSC_CONNECT_CLOSE_RES pck = packet as MPSC_CONNECT_CLOSE_RES;
        Debug.Log("FailedCBApiTimeBonusInfo1111111");
        Debug.Log("FailedCBApiTimeBonusInfo1111111" + GlobalData.g_lTotAccount);
        Debug.Log("FailedCBApiTimeBonusInfo1111111" + pck.n64TotalAccount);
        Debug.Log("FailedCBApiTimeBonusInfo1111111" + GlobalData.userTotalAccount);
        GlobalData.tGAccountMoney = GlobalData.userTotalAccount;
        GlobalData.tSTAccountMoney = pck.n64TotalAccount;
        GlobalData.updateTopMoneyWithServerTotal();
		NetworkManager.instance.OnGotoCasinoLobby();
		StopAllCoroutines();
		yield break;
	}
	#endregion//Timebonus

	/// <summary>
	/// Shows the bankruptcy and offer popups, then unlocks packet handling after 2 s.
	/// </summary>
	IEnumerator OnResBankrupt(object packet)
	{
		MPSC_BANKRUPT pck = packet as MPSC_BANKRUPT;
		Debug.Log("OnResBankrupt dwBankruptSeatMark:" + pck.dwBankruptSeatMark);
		PopupManager.Instance.ShowBankup();
		PopupManager.Instance.ShowOffer();
		yield return new WaitForSeconds(2.0f);
		NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Only status type 4 is handled, updating the jackpot amount in both the top menu and
	/// JackpotMoney.
	/// </summary>
	IEnumerator OnResRStatusInfo(object packet)
	{
		MPSC_R_STATUS_INFO pck = packet as MPSC_R_STATUS_INFO;
		if (pck.bType == 4)
		{
			AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().OnJackpotRenew(pck.n64Data);
			JackpotMoney = pck.n64Data;
		}
		NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Releases any waitStageClear coroutine that is waiting.
	/// </summary>
	IEnumerator OnStageClear(object packet)
	{
		isStageClear = true;
		yield break;
	}

	public void onHideTopUI()
	{
		scrTopMenu.TopUIHide(true);
	}

    /// <summary>
    /// The first level-rule entry for this game type decides: below its required level a popup
    /// opens and the achievement chain stops until onEventOutMsgClose leaves for the lobby;
    /// otherwise the check is marked passed and the next achievement pops.
    /// </summary>
    public void freeSpinResultClose()
    {
        if (!isLockCheck)
        {
            foreach (JSONNode a in N_GData.instance.gameOpenConditionByUserLv)
            {
                if (a["gameType"].AsInt == LobbyManager.Instance.bGameType)
                {
                    if (GlobalData.g_bLevel < a["usrLv"].AsInt)
                    {
                        msgPop = PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.STRING_EVENT_OUT_MSG, a["usrLv"].Value), onEventOutMsgClose);
                        return;
                    }
                    break;
                }
            }
            isLockCheck = true;
        }
        N_AchieveManager.Instance.popNextAchieve();
    }
/// <summary>
/// Same level gate as freeSpinResultClose, then pops the next achievement.
/// </summary>
public void resultClose()
	{
		if (!isLockCheck)
		{
		foreach(JSONNode a in N_GData.instance.gameOpenConditionByUserLv)
		{	
			if(a["gameType"].AsInt == LobbyManager.Instance.bGameType)
			{
					if (GlobalData.g_bLevel < a["usrLv"].AsInt)
					{
                        msgPop = PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.STRING_EVENT_OUT_MSG, a["usrLv"].Value), onEventOutMsgClose);
						return ;
					}
					break;
				}
			}
			isLockCheck = true;
		}
		N_AchieveManager.Instance.popNextAchieve();
	}

    /// <summary>
    /// Closes the level popup, returns to the casino lobby and stops every coroutine on this
    /// object.
    /// </summary>
    public void onEventOutMsgClose()
    {
        Destroy(msgPop);
        NetworkManager.instance.OnGotoCasinoLobby();
        StopAllCoroutines();
    }
    /// <summary>
    /// Shows the bet arrow at most once per process, only for a player with zero game points and
    /// only while the arrow object still exists.
    /// </summary>
    public void addUserTutoArrow()
    {
         if (AssignManager.Instance.gameLVTopUI.gamePoint > 0)
			return;
         if (isTutorialActived)
             return;
         if (tutoBetArrowObj == null)
             return;

		isTutorialActived = true;
		tutoBetArrowObj.SetActive(true);
    }

	/// <summary>
	/// Destroys the arrow and clears the reference, so addUserTutoArrow can never show it again.
	/// </summary>
	public void deleteTutoArrow()
	{
         if (tutoBetArrowObj != null)
         {
			Destroy(tutoBetArrowObj);
			tutoBetArrowObj = null;
		 }
	}
	#endregion

	//////////////////////////////////////////////////////////
	public void OnAllAhieveOut()
	{
		// Called when every achievement popup has closed; follows the same priority order as
		// popNextAchieveQueue, but checks the manager's achievement count instead of achieveQueue.
		Debug.LogWarning("OnAllAhieveOut   OnAllAhieveOut   OnAllAhieveOut  OnAllAhieveOut   OnAllAhieveOut   OnAllAhieveOut");
		objManager.setBetListLock();
		if(N_AchieveManager.Instance.achieveCnt > 0)
		{
		Debug.LogWarning("OnAllAhieveOut   1111111t");
				N_AchieveManager.Instance.popNextAchieve();
		}
		else if(paymentPacket != null )
		{
		Debug.LogWarning("OnAllAhieveOut   222222222");
			callOnePacketHandle(paymentPacket);
		}
		else
		{
		Debug.LogWarning("OnAllAhieveOut   333333333");
            if (socialPointPrePck != null)
                StartCoroutine(handlerTable[typeof(MPSC_VP_SOCIAL_INFO)](socialPointPrePck));
            socialPointPrePck = null;
            Debug.LogWarning("OnAllAhieveOut");
			standByGame();
		}
	}

	/// <summary>
	/// Achievement packets the manager did not handle are sent straight to their handler.
	/// </summary>
	public void OnUnHandleAhieveOut(object pck)
	{
		callOnePacketHandle(pck);
	}

    /// <summary>
    /// Looks up the sprite named after the card id plus one in decimal, e.g. card id 0 selects
    /// sprite "1".
    /// </summary>
    public void changeCardSpr(Transform p_obj, int p_symbolId)
    {
        p_symbolId++; //To use 5hand reward Data
        GameObject obj = p_obj.Find("front").gameObject;
        tk2dSprite spr = obj.GetComponent<tk2dSprite>();
        spr.SetSprite(spr.GetSpriteIdByName(p_symbolId.ToString()));
    }

    /// <summary>
    /// Shows the hold panel with every hold cleared and every collider off; inGameHoldCollider is
    /// what turns input back on.
    /// </summary>
    public void ingameHoldBts()
    {
        HoldBts.SetActive(true);
        for (int i = 0; i < activeHoldBts.Length; i++)
            activeHoldBts[i].SetActive(false);

        for (int i = 0; i < 5; i++)
        {
            activeHoldBts[i].GetComponent<BoxCollider>().enabled = false;
            deactiveHoldBts[i].GetComponent<BoxCollider>().enabled = false;
        }
    }
    /// <summary>
    /// Turns on the colliders of both button sets for all five cards.
    /// </summary>
    public void inGameHoldCollider()
    {
        for (int i = 0; i < 5; i++)
        {
            activeHoldBts[i].GetComponent<BoxCollider>().enabled = true;
            deactiveHoldBts[i].GetComponent<BoxCollider>().enabled = true;
        }
    }
    /// <summary>
    /// Clears holds and enables the colliders while the panel is active, then hides the panel,
    /// leaving it ready for the next deal.
    /// </summary>
    public void initHoldBts()
    {
        HoldBts.SetActive(true);
        for (int i = 0; i < activeHoldBts.Length; i++)
            activeHoldBts[i].SetActive(false);

        for (int i = 0; i < 5; i++)
        {
            activeHoldBts[i].GetComponent<BoxCollider>().enabled = true;
            deactiveHoldBts[i].GetComponent<BoxCollider>().enabled = true;
        }
        HoldBts.SetActive(false);
    }
    /// <summary>
    /// Posts the event application only while this user's event flag is unset; the callback sets
    /// the flag.
    /// </summary>
    public void sendSicboEventEnd()
    {
        bool isSended = PlayerPrefs.GetInt("isVPEventEnd_" + DataHelper.Instance().Find<UserNo>().userNo, 0) == 1 ? true : false;
        if (isSended)
        {
            return;
        }

        AndroidManager.Instance.mgasclient.Enq(
            MGASClient.MGASElement.Create().SetController("/EventApplicant").SetParam(new MGASClient.MGASSetParam((MGASClient.MGASElement el) =>
            {
                if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) return false;
                el.AddBodyParam("event_seq", 45)
                .AddBodyParam("usn", GlobalData.g_iUSN)
                .AddBodyParam("login_token", GlobalData.g_strLoginToken);
                return true;
            })).SetCallback(ApiEventApplicantCallback)
        );
    }
	/// <summary>
	/// "00" shows the event-end message and sets the flag, and "31" sets it without a message; any
	/// other code leaves it unset, so a later round sends again.
	/// </summary>
	public void ApiEventApplicantCallback(MGASClient.RESULT result, string text)
	{
		if(result == MGASClient.RESULT.SUCCESS)
		{
			Debug.Log("sendRouletteEventEnd ResponseApi => " + text);
			SimpleJSON.JSONNode node = SimpleJSON.JSONNode.Parse(text);
			
			if(node == null) return;

			string procStat = string.Empty;

			JSONNode procStatNode = node["PROC_STAT"];
			if(procStatNode != null){
				procStat = procStatNode.Value;
			}

			Debug.Log("결과 에러코드 => " + procStat);

			if(procStat.Equals("00")){
                CPopupManager.Instance.ShowMessageOk(StringPack.STRING_VP_EVENTEND, null, 0);
                PlayerPrefs.SetInt("isVPEventEnd_" + DataHelper.Instance().Find<UserNo>().userNo, 1);
			}
			else if(procStat.Equals("31")){
				PlayerPrefs.SetInt("isVPEventEnd_" + DataHelper.Instance().Find<UserNo>().userNo, 1);
			}

		}
	}
}
