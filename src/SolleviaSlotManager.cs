/*
 * Runs one slot table scene: server packets arrive through OnPacket or OnQuickPacket, are queued,
 * and Update dispatches at most one per frame to a coroutine handler chosen by the packet's
 * runtime type. Outgoing requests go into sendPacketQueue, and Update transmits one per frame once
 * a start-game packet has allowed sending. A spin starts in spin, which runs sendSpinPacket; for a
 * normal spin that coroutine deducts the bet locally, and for free spins or re-spins it decrements
 * the counter, then starts the reels and queues a select request. The result packet goes to the
 * reel manager or to onSpinEnd, which hands off to the achievement manager; when achievements run
 * out, any deferred payment or social packet is replayed and spinContinue picks the next mode.
 * While NetworkLock is true, Update dispatches no incoming packets, and many handlers clear it
 * when they finish.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Holoville.HOTween;
using SimpleJSON;
using UnityEngine;

public class SolleviaSlotManager : MonoBehaviour
{
	/// <summary>
	/// Each handler receives the packet as object and runs as a coroutine, so it can wait before
	/// finishing; OnResBankrupt, for example, waits 2 seconds before clearing NetworkLock.
	/// </summary>
	private delegate IEnumerator PacketHandler(object packet);

	/// <summary>
	/// Keyed by the exact runtime type from GetType, so only the registered types match. Filled
	/// once by InitHandlerTable from Start.
	/// </summary>
	private Dictionary<System.Type, PacketHandler> handlerTable;

	/// <summary>
	/// The mode that sendSpinPacket switches on; the value sent as bActionType matches it: 0 for
	/// Normal, 1 for FreeSpin, 2 for ReSpin.
	/// </summary>
	public enum eSpin
	{
		Normal = 0,
		FreeSpin = 1,
		ReSpin = 2
	}

	/// <summary>
	/// While true, Update skips both incoming queues but still pulls network packets and sends
	/// outbound ones.
	/// </summary>
	private bool networkLock;

	private SolleviaSlotObjManager objManager;

	private SolleviaUserManager userInfoManager;

	public SolleviaRillManager rillManager;

	public N_UITKTextNumUpdater winchipUpdater;

	public N_UITKTextNumUpdater totalWinchipUpdater;

	private PanelTopUIMenu scrTopMenu;

	public GameObject nguiTopAnchor;

	public MPSC_SL_OPTION_INFO slotOptionInfo;

	private eSLGameStatus gameStatus;

	/// <summary>
	/// Packets that OnPacket does not route elsewhere; accessed under lock, and Update dequeues at
	/// most one per frame.
	/// </summary>
	private Queue<object> packetQueue = new Queue<object>(64);

	/// <summary>
	/// Takes priority over packetQueue: a frame that dequeues a quick packet returns before
	/// packetQueue is looked at.
	/// </summary>
	private Queue<object> quickPacketQueue = new Queue<object>(64);

	/// <summary>
	/// Drained one packet per call by popNextAchieveQueue, before any deferred payment or social
	/// packet is replayed.
	/// </summary>
	private Queue<object> achieveQueue = new Queue<object>(64);

	private int changeAccountNum;

	/// <summary>
	/// Taken from the start-game packet, refreshed from each result packet, and echoed in every
	/// select request.
	/// </summary>
	public uint dwTableActionID;

	/// <summary>
	/// -1 means no social round is tracked; table info and closing the social result reset it, and
	/// the next point-time packet adopts its index.
	/// </summary>
	private int nSocialIndex;

	private byte _bFreeSpin_Count;

	private byte _bReSpin_Count;

	/// <summary>
	/// The current spin mode; spinContinue changes it, and spinClick and maxBetClick only act while
	/// it is Normal.
	/// </summary>
	public eSpin _espin;

	/// <summary>
	/// Bet tab index at the time the last normal spin was sent; index 0 suppresses the store popup
	/// when money runs short.
	/// </summary>
	private int sentBetIndex;

	/// <summary>
	/// Cleared by every result packet and set by the stage-clear packet; spinContinue waits on it
	/// through waitStageClear.
	/// </summary>
	private bool _isStageClear;

	public byte bBonusStep;

	/// <summary>
	/// Lets OnStartGame apply the table state only once; later start packets only re-enable sending
	/// and may reconnect.
	/// </summary>
	private bool isInited;

	public int bonusCount;

	private int _nowAutoSpinCnt;

	public tk2dTextMesh autoSpinCntTxt;

	private GameObject spinTimeMsgToast;

	public Transform choiceBGOut;

	public Transform choiceBGIn;

	private bool isAutoSpin;

	/// <summary>
	/// Cleared when the first result packet arrives.
	/// </summary>
	public bool isFirstSpin = true;

	/// <summary>
	/// Free spins sent in the current run; shown in the free-spin result popup, then reset to 0.
	/// </summary>
	private byte bFreeSpinedCount;

	/// <summary>
	/// Re-spins sent in the current run; shown in the re-spin result popup, then reset to 0.
	/// </summary>
	private byte bReSpinedCount;

	/// <summary>
	/// Outbound requests; Update sends one per frame, only while isCanSendPacket is true.
	/// </summary>
	private Queue<HS_PK_HEADER> sendPacketQueue = new Queue<HS_PK_HEADER>(64);

	/// <summary>
	/// True from queuing a select request until onSpinEnd; while it is true, spin sends nothing.
	/// </summary>
	public bool isSpined;

	/// <summary>
	/// Per-line bet for the next spin; for a normal spin the amount deducted is this times
	/// getSelectedLine().
	/// </summary>
	private long spinBetMoney;

	public int selectBonus;

	public tk2dTextMesh multipleView;

	public Transform scatterCount;

	public tk2dTextMesh bonusGameCnt;

	[HideInInspector]
	public bool isHideBigScaleRill;

	/// <summary>
	/// Free spins earned, taken from an extra-game result with bType 1. While it is nonzero, result
	/// packets do not overwrite bFreeSpin_Count and spinContinue shows the earned-spins message
	/// first; showScatterInterval resets it to 0.
	/// </summary>
	private byte freeSpinGet;

	/// <summary>
	/// False between sending a select request and receiving its result; a repeat start packet
	/// arriving in that window triggers a reconnect.
	/// </summary>
	private bool isResultRecived = true;

	/// <summary>
	/// Set by OnStartGame and cleared on disconnect; queued requests wait until it is true again.
	/// </summary>
	private bool isCanSendPacket;

	/// <summary>
	/// Seconds counted down once per second by timerMinus for a saved point-time packet of another
	/// social index.
	/// </summary>
	private ushort wTimeForSocial;

	/// <summary>
	/// Point-time packet saved while a different social index is tracked; replayed by
	/// socialResultPopClose.
	/// </summary>
	private MPSC_SL89_POINT_TIME pointTimePck;

	/// <summary>
	/// Social-info packet held until its index is current and the game is idle; replayed by
	/// OnPointTime, popNextAchieveQueue and OnAllAhieveOut.
	/// </summary>
	private MPSC_SL89_SOCIAL_INFO socialPointPrePck;

	/// <summary>
	/// Point-payment packet held until the game is idle, no achievements are queued and the UI is
	/// not changing.
	/// </summary>
	private object paymentPacket;

	public static N_SoundPlayer sndPlayer;

	/// <summary>
	/// Bet chip list from table info; OnResRStatusInfo reads its first four entries.
	/// </summary>
	private long[] n64BetChip;

	public long resultGainMoney;

	private byte bWinningMode;

	public long lastBetMoney;

	private string[] multipleText = new string[7] { "X0, X0, X0", "X2, X3, X5", "X3, X5, X8", "X5, X8, X10", "X8, X10, X15", "X10, X15, X30", "X15, X30, X50" };

	public GameObject stopBt;

	public GameObject skipBt;

	/// <summary>
	/// Bankrupt packet held by OnPacket instead of being queued; spinContinue dispatches it once
	/// the stage is clear, then drops it.
	/// </summary>
	private object bankrupPck;

	/// <summary>
	/// Ensures the jackpot guide is initialised only on the first jackpot status packet.
	/// </summary>
	private bool isJackpotGuideShow;

	private long jackpotMoney;

	public SolleviaBonusGame bonusGame;

	private GameObject msgPop;

	/// <summary>
	/// Set once the level check in the result-close methods passes, so later closes skip the check.
	/// </summary>
	private bool isLockCheck;

	private long bonusResult;

	private byte bonusFreeSpin;

	/// <summary>
	/// Static, so the tutorial arrow state is shared by every instance; entering free spins clears
	/// it.
	/// </summary>
	public static bool isTutorialActived;

	public GameObject tutoBetArrowObj;

	private bool NetworkLock
	{
		get
		{
			return networkLock;
		}
		set
		{
			networkLock = value;
		}
	}

	/// <summary>
	/// Every assignment also writes objManager.freeSpinCnt, so the decrements in sendSpinPacket
	/// reach the object manager.
	/// </summary>
	public byte bFreeSpin_Count
	{
		get
		{
			return _bFreeSpin_Count;
		}
		set
		{
			_bFreeSpin_Count = value;
			objManager.freeSpinCnt = bFreeSpin_Count;
		}
	}

	/// <summary>
	/// Every assignment also writes objManager.reSpinCnt.
	/// </summary>
	public byte bReSpin_Count
	{
		get
		{
			return _bReSpin_Count;
		}
		set
		{
			_bReSpin_Count = value;
			objManager.reSpinCnt = bReSpin_Count;
		}
	}

	/// <summary>
	/// Every assignment, decrements included, rewrites autoSpinCntTxt.
	/// </summary>
	private int nowAutoSpinCnt
	{
		get
		{
			return _nowAutoSpinCnt;
		}
		set
		{
			_nowAutoSpinCnt = value;
			autoSpinCntTxt.text = _nowAutoSpinCnt.ToString();
		}
	}

	private bool isStageClear
	{
		get
		{
			return _isStageClear;
		}
		set
		{
			_isStageClear = value;
		}
	}

	public long JackpotMoney
	{
		get
		{
			return jackpotMoney;
		}
		set
		{
			jackpotMoney = value;
		}
	}

	/// <summary>
	/// Caches the scene managers that the handlers use and zeroes the win label before any packet
	/// is handled.
	/// </summary>
	private void Awake()
	{
		GlobalData.g_iMyUserNo = DataHelper.Instance().Find<UserNo>().userNo;
		objManager = GetComponent<SolleviaSlotObjManager>();
		userInfoManager = Object.FindObjectOfType<SolleviaUserManager>();
		rillManager = Object.FindObjectOfType<SolleviaRillManager>();
		sndPlayer = Object.FindObjectOfType<N_SoundPlayer>();
		winchipUpdater.setLabelLongWithOrigin(0L);
	}

	/// <summary>
	/// Builds the handler table and sets the achievement callbacks before the first Update
	/// dispatches packets. -1 is Unity's SleepTimeout.NeverSleep, so the screen stays awake.
	/// </summary>
	private void Start()
	{
		Time.timeScale = 1f;
		AudioManager.Instance.SetBGM(3, false);
		SceneManager.Instance.SetSceneObject(base.gameObject);
		InitHandlerTable();
		N_AchieveManager.Instance.initAchieveManager();
		N_AchieveManager.Instance.achieveAllOutCallBack = OnAllAhieveOut;
		N_AchieveManager.Instance.unHandleAchieveOutCallBack = OnUnHandleAhieveOut;
		Screen.sleepTimeout = -1;
		AssignManager.Instance.goPanelTopMenu.transform.parent = nguiTopAnchor.transform;
		scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
		scrTopMenu.Init(base.gameObject);
		PopupManager.Instance.ClearLoading();
	}

	/// <summary>
	/// The early return makes repeat calls harmless; a second Add of the same type would throw.
	/// </summary>
	private void InitHandlerTable()
	{
		if (handlerTable != null)
		{
			return;
		}
		handlerTable = new Dictionary<System.Type, PacketHandler>();
		handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT), OnResChangeAccount);
		handlerTable.Add(typeof(MPSC_SL89_START_GAME), OnStartGame);
		handlerTable.Add(typeof(MPSC_SL89_TABLE_INFO), OnResTableInfo);
		handlerTable.Add(typeof(MPSC_SC_BETTING_CHIPS), OnResBettingChips);
		handlerTable.Add(typeof(MPSC_SL89_RESULT_INFO), OnResResultInfo);
		handlerTable.Add(typeof(MPSC_SL89_BONUS_INFO), OnResBonusInfo);
		handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES), OnCloseInfo);
		handlerTable.Add(typeof(MPSC_BANKRUPT), OnResBankrupt);
		handlerTable.Add(typeof(MPSC_R_STATUS_INFO), OnResRStatusInfo);
		handlerTable.Add(typeof(MPSC_STAGE_CLEAR), OnStageClear);
		handlerTable.Add(typeof(MPSC_SL89_POINT_TIME), OnPointTime);
		handlerTable.Add(typeof(MPSC_SEAT_INFO), OnResSeatInfo);
		handlerTable.Add(typeof(MPSC_SEAT_DOWN3), OnResSitDown);
		handlerTable.Add(typeof(MPSC_SL89_SOCIAL_INFO), OnSocialInfo);
		handlerTable.Add(typeof(MPBT_MSG), OnSysMsg);
		handlerTable.Add(typeof(MPSC_SL89_POINT_PAYMENT), OnPointPayment);
		handlerTable.Add(typeof(MPSC_SL89_EXTRAGAME_RESULT), OnExtraGameResult);
		handlerTable.Add(typeof(MPSC_QUEST_COMPLETE), OnResQuestComplete);
		handlerTable.Add(typeof(MPSC_SL_OPTION_INFO), OnUserLevelLimit);
	}

	/// <summary>
	/// Stores the option info and refreshes the bet-list locks and auto-spin labels; NetworkLock is
	/// left as it is.
	/// </summary>
	private IEnumerator OnUserLevelLimit(object packet)
	{
		Debug.LogWarning("OnUserLevelLimit");
		slotOptionInfo = packet as MPSC_SL_OPTION_INFO;
		objManager.setBetListLock();
		objManager.setAutoSpinListLabel();
		yield break;
	}

	/// <summary>
	/// Adds the deltas to the account totals rather than replacing them, then refreshes the top
	/// menu.
	/// </summary>
	private IEnumerator OnResChangeAccount(object packet)
	{
		MPSC_CHANGE_ACCOUNT pck = (MPSC_CHANGE_ACCOUNT)packet;
		GlobalData.userTotalAccount += pck.n64DBAccount;
		GlobalData.userTotalPlayingAccount += pck.n64InplayMoney;
		GlobalData.updateTopMenuMoney();
		Debug.Log(string.Concat(new object[5] { this.changeAccountNum++, " OnResChangeAccount ", pck.n64DBAccount, " ", pck.n64InplayMoney }));
		NetworkLock = false;
		yield break;
	}

	private IEnumerator OnStartGame(object packet)
	{
		MPSC_SL89_START_GAME pck = (MPSC_SL89_START_GAME)packet;
		// A start packet after initialisation while a result is still pending means the spin was
		// interrupted, so the client reconnects to the current game.
		if (!isResultRecived && isInited)
		{
			NetworkManager.instance.tryConnectToNowGame(true);
		}
		// Sending is enabled on every start packet, including repeats.
		isCanSendPacket = true;
		if (isInited)
		{
			yield break;
		}
		isInited = true;
		dwTableActionID = pck.dwTableActionID;
		bFreeSpin_Count = pck.bFreeSpinCnt;
		selectBonus = pck.bReSpinType;
		BonusUIShowAnim(bonusCount);
		objManager.setBetChipCurrent(pck.dwBetMoney);
		sentBetIndex = objManager.betTabObjs.SelectedIndex;
		addUserTutoArrow();
		// Marked clear so that the spinContinue calls below do not wait for a stage-clear packet.
		isStageClear = true;
		rillManager.ReSpinType = (ME_SL89_RESPIN_TYPE)pck.bReSpinType;
		bReSpin_Count = pck.bReSpinCnt;
		// Both branches call spinContinue; only the else branch flags a bonus game, and that makes
		// spinContinue show the scatter spin and return.
		if (bFreeSpin_Count > 0)
		{
			spinContinue();
		}
		else
		{
			if (pck.bBonus > 0)
			{
				rillManager.isBonusGame = true;
			}
			spinContinue();
		}
		NetworkLock = false;
	}

	/// <summary>
	/// Polls once per frame until a stage-clear packet arrives, then retries spinContinue.
	/// </summary>
	private IEnumerator waitStageClear()
	{
		while (!isStageClear)
		{
			yield return 0;
		}
		spinContinue();
	}

	/// <summary>
	/// Waits 4 seconds, then spins with the bet that is current at that moment.
	/// </summary>
	private IEnumerator spinInterval()
	{
		yield return new WaitForSeconds(4f);
		spinBetMoney = objManager.getBetChip();
		spin();
	}

	public void spinDirect()
	{
		spinBetMoney = objManager.getBetChip();
		spin();
	}

	/// <summary>
	/// Chooses the next step after a round, in this order: bonus game, wait for stage clear,
	/// pending bankrupt, re-spin, free spin, normal. Does nothing while a bonus is active. On first
	/// entry to re-spin, free-spin or normal mode it only switches _espin and the UI; the spin
	/// itself happens on a later call that finds the mode already set.
	/// </summary>
	private void spinContinue()
	{
		Debug.Log("spinContinue ");
		if (!rillManager.isBonusActived)
		{
			// Forces Normal before the branches, so the normal branch goes on to checkAutoSpin
			// instead of switching the UI.
			if (bonusCount > 0 && bFreeSpin_Count <= 0)
			{
				Debug.LogWarning("bonusCount ~~~~~~  : " + bonusCount + "|||   freespin 0000   : " + bFreeSpin_Count);
				_espin = eSpin.Normal;
			}
			if (rillManager.isBonusGame)
			{
				rillManager.showScatterSpin();
				return;
			}
			// The colliders are re-enabled before the stage-clear wait, so the buttons respond
			// while waiting.
			objManager.autoSpinBts[0].GetComponent<BoxCollider>().enabled = true;
			objManager.betBt.GetComponent<BoxCollider>().enabled = true;
			if (!isStageClear)
			{
				StartCoroutine(waitStageClear());
				return;
			}
			// The deferred bankrupt packet is handled only once the stage is clear.
			if (bankrupPck != null)
			{
				callOnePacketHandle(bankrupPck);
				bankrupPck = null;
			}
			if (bReSpin_Count > 0)
			{
				objManager.closeTabs();
				objManager.betBt.SetActive(false);
				if (_espin != eSpin.ReSpin)
				{
					_espin = eSpin.ReSpin;
					objManager.showRespinMode();
				}
				else
				{
					spinBetMoney = objManager.getBetChip();
					spin();
				}
			}
			else if (bFreeSpin_Count > 0)
			{
				isTutorialActived = false;
				if (tutoBetArrowObj != null)
				{
					tutoBetArrowObj.SetActive(false);
				}
				objManager.closeTabs();
				objManager.betBt.SetActive(false);
				if (_espin != eSpin.FreeSpin)
				{
					_espin = eSpin.FreeSpin;
					objManager.changeToUIMode(true, bFreeSpin_Count);
				}
				else if (freeSpinGet > 0)
				{
					StartCoroutine(showScatterInterval());
				}
				else
				{
					spinBetMoney = objManager.getBetChip();
					spin();
				}
			}
			else
			{
				addUserTutoArrow();
				objManager.setSpinBt(0);
				// Compares against Normal (0).
				if (_espin != 0)
				{
					_espin = eSpin.Normal;
					objManager.changeToUIMode();
				}
				else
				{
					checkAutoSpin();
				}
			}
			// Line bet labels are refreshed in every mode except free spin.
			if (_espin != eSpin.FreeSpin)
			{
				objManager.setLineBetLabels();
			}
		}
	}

	/// <summary>
	/// Waits one frame, shows the earned count, starts the delayed spin and clears freeSpinGet
	/// before that spin runs, so the next result can update bFreeSpin_Count again.
	/// </summary>
	private IEnumerator showScatterInterval()
	{
		yield return 0;
		objManager.showYouHaveFreeSpin(freeSpinGet);
		StartCoroutine(spinInterval());
		freeSpinGet = 0;
	}

	/// <summary>
	/// Spins once per call and turns auto mode off after the spin that brings the count to 0.
	/// Example: choosing 10 gives 10 spins as the count goes 9, 8, … 0.
	/// </summary>
	public void checkAutoSpin()
	{
		if (isAutoSpin)
		{
			nowAutoSpinCnt--;
			spinBetMoney = objManager.getBetChip();
			spin();
			if (nowAutoSpinCnt <= 0)
			{
				setAutoSpin(false);
			}
		}
		else
		{
			objManager.betBt.SetActive(true);
		}
	}

	public void showAutoSpinList()
	{
		sndPlayer.playSound(25);
		objManager.autoSpinList.SetActive(true);
	}

	public void selectAutoSpin(tk2dUIItem p_item)
	{
		// The number after "autoSpin" in the item name indexes autoSpinCnts; for example
		// "autoSpin2" gives index 2. int.Parse throws on a name without a number.
		int autoSpinIndex = int.Parse(p_item.name.Replace("autoSpin", string.Empty));
		setAutoSpin(true, objManager.autoSpinCnts[autoSpinIndex]);
		objManager.autoSpinList.SetActive(false);
	}

	private void setAutoSpin(bool p_isAuto, int p_autoSpinCnt = 0)
	{
		if (p_isAuto)
		{
			isAutoSpin = true;
			objManager.setAutoSpin(1);
			nowAutoSpinCnt = p_autoSpinCnt;
			// When idle with no free spins, the first auto spin fires at once; otherwise the
			// remaining auto spins are driven from checkAutoSpin.
			if (gameStatus == eSLGameStatus.End && bFreeSpin_Count == 0)
			{
				objManager.betBt.SetActive(false);
				nowAutoSpinCnt--;
				spinBetMoney = objManager.getBetChip();
				spin();
				if (nowAutoSpinCnt <= 0)
				{
					setAutoSpin(false);
				}
			}
		}
		else
		{
			nowAutoSpinCnt = 0;
			objManager.setAutoSpin(0);
			isAutoSpin = false;
		}
	}

	public void autoSpinOff()
	{
		sndPlayer.playSound(25);
		setAutoSpin(false);
	}

	/// <summary>
	/// Resets both win labels and sets status to Spin even when isSpined blocks sending.
	/// </summary>
	public void spin()
	{
		winchipUpdater.setLabelLongWithOrigin(0L);
		totalWinchipUpdater.setLabelLongWithOrigin(0L);
		gameStatus = eSLGameStatus.Spin;
		if (!isSpined)
		{
			StartCoroutine(sendSpinPacket());
		}
	}

	private void OnDestroy()
	{
		if (spinTimeMsgToast != null)
		{
			Object.Destroy(spinTimeMsgToast);
		}
	}

	/// <summary>
	/// Shows the network-condition toast if no result arrives within 10 seconds; it is started by
	/// name so that StopCoroutine("spinTimeCheck") can stop it.
	/// </summary>
	private IEnumerator spinTimeCheck()
	{
		if (spinTimeMsgToast != null)
		{
			Object.Destroy(spinTimeMsgToast);
		}
		yield return new WaitForSeconds(10f);
		spinTimeMsgToast = PopupManager.Instance.showToastMsg(StringPack.STRING_CHECK_NET_CONDITION, 10000f, 1000);
	}

	public void startSpinTimeToast()
	{
		stopSpinTimeToast();
		StartCoroutine("spinTimeCheck");
	}

	/// <summary>
	/// Stops the pending check and fades out a toast already shown; the toast object is not
	/// destroyed here.
	/// </summary>
	private void stopSpinTimeToast()
	{
		StopCoroutine("spinTimeCheck");
		if (spinTimeMsgToast != null)
		{
			spinTimeMsgToast.SendMessage("setFadeTime", 0, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void BonusUIShowAnim(int p_cnt)
	{
	}

	public void BonusUIHideAnim()
	{
		HotweenAnimation.MoveTo(scatterCount, choiceBGOut.localPosition, 0f, 1f, EaseType.AnimationCurve);
	}

	/// <summary>
	/// Builds and queues one select request for the current mode; nothing is sent directly, as
	/// Update transmits the queue.
	/// </summary>
	public IEnumerator sendSpinPacket()
	{
		if (N_GData.instance.isGameQuiting)
		{
			yield break;
		}
		MPCS_SL89_SELECT_REQ selectResPck = new MPCS_SL89_SELECT_REQ();
		selectResPck.HWord = FPPacketSL89.HPD_SL89;
		selectResPck.LWord = FPPacketSL89.MPCS_SL89_SELECT_REQ_TAG;
		Debug.Log("MPCS_SL89_SELECT_REQ sendSpinPacket ");
		// The toast timer starts before the money check; the insufficient-money path stops it
		// again.
		startSpinTimeToast();
		PopupManager.Instance.hideJackpotGuide();
		long tot = GlobalData.g_lGameMoney;
		switch (_espin)
		{
		case eSpin.Normal:
			objManager.setLineBetLabels(spinBetMoney);
			deleteTutoArrow();
			objManager.setSpinBt(1);
			sentBetIndex = objManager.betTabObjs.SelectedIndex;
			selectResPck.dwBetMoney = (uint)spinBetMoney;
			selectResPck.bActionType = 0;
			lastBetMoney = spinBetMoney;
			// Example: money 1000, bet 20 and 25 lines gives 500 left; a bet of 50 gives -250 and
			// aborts.
			tot -= spinBetMoney * objManager.getSelectedLine();
			if (tot < 0)
			{
				Debug.LogWarning("Error not Money");
				stopSpinTimeToast();
				if (sentBetIndex != 0)
				{
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_STORE_GETCHIP, PopupManager.Instance.ShowStore, false);
				}
				// The abort resets auto spin and the spin button and leaves isSpined false, so
				// another spin can be tried.
				gameStatus = eSLGameStatus.End;
				nowAutoSpinCnt = 0;
				objManager.setSpinBt(0);
				objManager.betBt.SetActive(true);
				isAutoSpin = false;
				yield break;
			}
			objManager.lastBetIndex = objManager.findBetIndex(lastBetMoney);
			// The total bet is added to both point counters; a positive gamePoint also stops
			// addUserTutoArrow from showing the arrow.
			GlobalData.g_lFPPoint += spinBetMoney * objManager.getSelectedLine();
			AssignManager.Instance.gameLVTopUI.gamePoint += spinBetMoney * objManager.getSelectedLine();
			scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
			Debug.Log("spinBetMoney " + spinBetMoney);
			// Local money is reduced before the server replies.
			GlobalData.SetUserGameMoney(tot);
			sndPlayer.playBGM(1);
			break;
		case eSpin.FreeSpin:
			// No free spins left in free-spin mode: reconnect instead of sending.
			if (bFreeSpin_Count == 0)
			{
				Debug.LogWarning("---------->>>>>   bFreeSpin_Count" + bFreeSpin_Count);
				NetworkManager.instance.tryConnectToNowGame(true);
				yield break;
			}
			bFreeSpinedCount++;
			if (bFreeSpin_Count > 0)
			{
				bFreeSpin_Count--;
			}
			objManager.setSpinBt(5);
			// Free spins and re-spins send the current bet chip rather than spinBetMoney, and
			// nothing is deducted locally.
			selectResPck.dwBetMoney = (uint)objManager.getBetChip();
			selectResPck.bActionType = 1;
			Debug.Log("selectResPck.bFreeSpinSet " + selectBonus);
			lastBetMoney = spinBetMoney;
			sndPlayer.playBGM(19);
			break;
		case eSpin.ReSpin:
			if (bReSpin_Count == 0)
			{
				NetworkManager.instance.tryConnectToNowGame(true);
				yield break;
			}
			bReSpinedCount++;
			bReSpin_Count--;
			objManager.setSpinBt(6);
			selectResPck.dwBetMoney = (uint)objManager.getBetChip();
			Debug.LogWarning("rillManager.ReSpinType - " + (byte)rillManager.ReSpinType);
			// The re-spin request carries the reel manager's re-spin type.
			selectResPck.bRespinSet = (byte)rillManager.ReSpinType;
			selectResPck.bActionType = 2;
			lastBetMoney = spinBetMoney;
			sndPlayer.playBGM(19);
			break;
		}
		rillManager.startRoll();
		scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(GlobalData.g_lTotAccount, 0.5f);
		selectResPck.dwTableActionID = dwTableActionID;
		selectResPck.wKeyIndex = 0;
		selectResPck.bRelay = 0;
		selectResPck.bPacketType = 0;
		addSendPackQueue(selectResPck);
		// Both flags are set after queuing; the result handler sets isResultRecived again and
		// onSpinEnd clears isSpined.
		isResultRecived = false;
		isSpined = true;
		yield return 0;
	}

	public void spinClick()
	{
		// Manual spins are accepted only in Normal mode with auto spin off.
		if (!isAutoSpin && _espin == eSpin.Normal)
		{
			objManager.betBt.SetActive(false);
			deleteTutoArrow();
			spinBetMoney = objManager.getBetChip();
			spin();
		}
	}

	public void maxBetClick()
	{
		// Same guard as spinClick, but uses the maximum bet and leaves the bet button and tutorial
		// arrow alone.
		if (!isAutoSpin && _espin == eSpin.Normal)
		{
			spinBetMoney = objManager.getMaxBetChip();
			spin();
		}
	}

	private IEnumerator OnResQuestComplete(object packet)
	{
		MPSC_QUEST_COMPLETE pck = (MPSC_QUEST_COMPLETE)packet;
		Debug.Log("Quest Complete Packet : " + pck.wQuestInx);
		QuestManager.Instance.RegisterCompleteQuest(pck.wQuestInx);
		QuestManager.Instance.CheckShowCompleteQuest();
		NetworkLock = false;
		yield break;
	}

	public byte getFreespinGet()
	{
		return freeSpinGet;
	}

	private IEnumerator popNextInterval(float p_time)
	{
		yield return new WaitForSeconds(p_time);
		N_AchieveManager.Instance.popNextAchieve();
	}

	/// <summary>
	/// Dequeues at most one packet from the queue it is given and starts its handler; packets of
	/// unregistered types are dropped without a log.
	/// </summary>
	public void popPacketQueue(Queue<object> packetQueue)
	{
		object packet = null;
		lock (packetQueue)
		{
			packet = ((packetQueue.Count <= 0) ? null : packetQueue.Dequeue());
			if (packet != null)
			{
				System.Type type = packet.GetType();
				if (handlerTable.ContainsKey(type))
				{
					StartCoroutine(handlerTable[type](packet));
				}
			}
		}
	}

	/// <summary>
	/// Bypasses the queues and NetworkLock, starting the handler at once; unregistered types are
	/// ignored.
	/// </summary>
	public void callOnePacketHandle(object p_packet)
	{
		System.Type type = p_packet.GetType();
		if (handlerTable.ContainsKey(type))
		{
			StartCoroutine(handlerTable[type](p_packet));
		}
	}

	/// <summary>
	/// Resumes in priority order: the next queued achievement packet, then the deferred payment,
	/// then any deferred social info followed by spinContinue.
	/// </summary>
	public void popNextAchieveQueue()
	{
		if (achieveQueue.Count > 0)
		{
			popPacketQueue(achieveQueue);
		}
		else if (paymentPacket != null)
		{
			gameStatus = eSLGameStatus.End;
			callOnePacketHandle(paymentPacket);
		}
		else
		{
			gameStatus = eSLGameStatus.End;
			if (socialPointPrePck != null)
			{
				StartCoroutine(handlerTable[typeof(MPSC_SL89_SOCIAL_INFO)](socialPointPrePck));
			}
			socialPointPrePck = null;
			spinContinue();
		}
	}

	public void OnPacket(object pck)
	{
		System.Type type = pck.GetType();
		Debug.Log("OnPacket ####### " + type.ToString());
		// Achievement packets go to the achievement manager instead of the queue.
		if (typeof(MPSC_ACHIEVE_INFO) == type)
		{
			N_AchieveManager.Instance.addAchieve(pck);
		}
		else if (typeof(MPSC_SL89_EXTRAGAME_RESULT) == type)
		{
			MPSC_SL89_EXTRAGAME_RESULT extraResult = pck as MPSC_SL89_EXTRAGAME_RESULT;
			Debug.Log("MPSC_SL89_EXTRAGAME_RESULT pck.bType " + extraResult.bType);
			Debug.Log("MPSC_SL89_EXTRAGAME_RESULT pck.bType " + bFreeSpin_Count);
			Debug.Log("MPSC_SL89_EXTRAGAME_RESULT pck.bEarnFreeSpin " + extraResult.bEarnFreeSpin);
			// An extra-game result with bType 1 records the earned free spins before it is passed
			// to the achievement manager.
			if (extraResult.bType == 1)
			{
				freeSpinGet = extraResult.bEarnFreeSpin;
			}
			N_AchieveManager.Instance.addAchieve(pck);
		}
		else if (typeof(MPSC_BANKRUPT) == type)
		{
			// Held rather than queued; a second bankrupt packet replaces the first.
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
	/// Quick packets are queued without any routing and are dispatched ahead of the normal queue.
	/// </summary>
	public void OnQuickPacket(object pck)
	{
		lock (quickPacketQueue)
		{
			quickPacketQueue.Enqueue(pck);
		}
	}

	public void addSendPackQueue(HS_PK_HEADER sendPck)
	{
		// Null requests are ignored.
		if (sendPck != null)
		{
			lock (sendPacketQueue)
			{
				sendPacketQueue.Enqueue(sendPck);
			}
		}
	}

	public void OnGameServerDisConnected()
	{
		N_GData.instance.isPreSceneLobby = false;
		// Stops transmission; requests already queued stay in the queue.
		isCanSendPacket = false;
		Debug.Log("OnGameServerDisConnected");
	}

	/// <summary>
	/// Per frame: pull network packets, send at most one request, then, unless locked, dispatch one
	/// quick packet or else one normal packet.
	/// </summary>
	private void Update()
	{
		if ((bool)NetworkManager.instance)
		{
			NetworkManager.instance.PopPacket();
		}
		lock (sendPacketQueue)
		{
			if (isCanSendPacket)
			{
				HS_PK_HEADER sendPck = ((sendPacketQueue.Count <= 0) ? null : sendPacketQueue.Dequeue());
				if (sendPck != null)
				{
					NetworkManager.SendPacketToGame(sendPck);
				}
			}
		}
		if (NetworkLock)
		{
			return;
		}
		lock (quickPacketQueue)
		{
			object packet = ((quickPacketQueue.Count <= 0) ? null : quickPacketQueue.Dequeue());
			if (packet != null)
			{
				System.Type type = packet.GetType();
				if (handlerTable.ContainsKey(type))
				{
					Debug.Log("Quick Packet Queue Deque! " + type.Name);
					StartCoroutine(handlerTable[type](packet));
				}
				return;
			}
		}
		lock (packetQueue)
		{
			object packet = ((packetQueue.Count <= 0) ? null : packetQueue.Dequeue());
			if (packet != null)
			{
				System.Type type = packet.GetType();
				if (handlerTable.ContainsKey(type))
				{
					Debug.Log("Packet Queue Deque! " + type.Name);
					StartCoroutine(handlerTable[type](packet));
				}
				else
				{
					Debug.Log("Received Game Packet, but Not handled. " + packet.GetType().Name);
				}
			}
		}
	}

	/// <summary>
	/// Plays the coin effect only for a positive gain.
	/// </summary>
	public void showCointEffect(long p_gainMoney)
	{
		if (p_gainMoney > 0)
		{
			CPopupManager.Instance.showEarnMoneyCoinEff(p_gainMoney, 0L, objManager.getTotalBet());
		}
	}

	public void setEarnMoney()
	{
	}

	/// <summary>
	/// Runs until stopped by name, decrementing wTimeForSocial once per second.
	/// </summary>
	private IEnumerator timerMinus()
	{
		while (true)
		{
			yield return new WaitForSeconds(1f);
			wTimeForSocial--;
		}
	}

	/// <summary>
	/// Tracks the social round timer. A packet for the tracked index shows either the counted-down
	/// time, when a saved packet of that index exists, or its own time. A packet for another index
	/// is saved and counted down. Example: tracking 3, a packet for index 4 with 60 arrives and is
	/// saved; after the popup closes it is replayed, index 4 is adopted, and after 15 seconds 45 is
	/// shown.
	/// </summary>
	private IEnumerator OnPointTime(object packet)
	{
		MPSC_SL89_POINT_TIME pck = (MPSC_SL89_POINT_TIME)packet;
		// Any running countdown is stopped first; the branches below restart it when needed.
		StopCoroutine("timerMinus");
		if (nSocialIndex == -1)
		{
			nSocialIndex = pck.nSocialIndex;
		}
		if (nSocialIndex == pck.nSocialIndex)
		{
			if (pointTimePck != null && pointTimePck.nSocialIndex == pck.nSocialIndex)
			{
				objManager.socialTimer.setTimeText(wTimeForSocial);
				Debug.Log("set before time " + pck.nSocialIndex + " Time:" + wTimeForSocial);
			}
			else
			{
				objManager.socialTimer.setTimeText(pck.wTime);
				Debug.Log("set  time " + pck.nSocialIndex + " Time:" + pck.wTime);
			}
			if (socialPointPrePck != null)
			{
				StartCoroutine(handlerTable[typeof(MPSC_SL89_SOCIAL_INFO)](socialPointPrePck));
			}
			socialPointPrePck = null;
			// A saved packet for a different round keeps counting; otherwise the saved packet has
			// been consumed and is cleared.
			if (pointTimePck != null && pointTimePck.nSocialIndex != pck.nSocialIndex)
				StartCoroutine("timerMinus");
			else
				pointTimePck = null;
		}
		else
		{
			pointTimePck = pck;
			StartCoroutine("timerMinus");
			wTimeForSocial = pck.wTime;
			Debug.Log("save time " + pck.nSocialIndex + " Time:" + pointTimePck.wTime);
		}
		yield break;
	}

	private IEnumerator OnResSeatInfo(object packet)
	{
		MPSC_SEAT_INFO pck = (MPSC_SEAT_INFO)packet;
		userInfoManager.setSeatState(pck);
		yield break;
	}

	private IEnumerator OnResSitDown(object packet)
	{
		MPSC_SEAT_DOWN3 pck = (MPSC_SEAT_DOWN3)packet;
		userInfoManager.addUserInfo(pck.cSeat, pck.rSeatData, true);
		yield break;
	}

	private IEnumerator OnSocialInfo(object packet)
	{
		MPSC_SL89_SOCIAL_INFO pck = (MPSC_SL89_SOCIAL_INFO)packet;
		// Applied only for the tracked round while idle; otherwise it replaces any earlier
		// deferred social packet.
		if (pck.nSocialIndex == nSocialIndex && gameStatus == eSLGameStatus.End)
		{
			objManager.setSocialPoint(pck.n64TablePoint);
			userInfoManager.setUsersSoclaiPoint(pck.n64UserPoint);
			socialPointPrePck = null;
		}
		else
		{
			socialPointPrePck = pck;
		}
		yield break;
	}

	private IEnumerator OnSysMsg(object packet)
	{
		MPBT_MSG pck = (MPBT_MSG)packet;
		// Only type 6 (emoticon) is handled; other message types are ignored.
		if (pck.bType == 6)
		{
			Debug.Log("Chat Emoticon ________________________________________ : " + pck.pMsg);
			userInfoManager.showEmoticon(pck.cSeat, pck.pMsg);
		}
		yield break;
	}

	public void OnClickEmoticon()
	{
		sndPlayer.playSound(0);
		PopupManager.Instance.ShowEmoticon();
	}

	/// <summary>
	/// Zeroes the table point and six seat points, stops tracking the round, replays a saved
	/// point-time packet and, when idle, resumes the achievements.
	/// </summary>
	public void socialResultPopClose()
	{
		objManager.setSocialPoint(0L);
		long[] socialPoints = new long[6];
		userInfoManager.setUsersSoclaiPoint(socialPoints);
		nSocialIndex = -1;
		if (pointTimePck != null)
		{
			StartCoroutine(handlerTable[typeof(MPSC_SL89_POINT_TIME)](pointTimePck));
		}
		if (gameStatus == eSLGameStatus.End)
		{
			N_AchieveManager.Instance.popNextAchieve();
		}
	}

	private IEnumerator OnPointPayment(object packet)
	{
		MPSC_SL89_POINT_PAYMENT pck = (MPSC_SL89_POINT_PAYMENT)packet;
		// Shown at once only when idle, with no achievements queued and no UI change; otherwise it
		// is deferred to the achievement callbacks.
		if (gameStatus == eSLGameStatus.End && achieveQueue.Count == 0 && !objManager.isUIChanging)
		{
			paymentPacket = null;
			userInfoManager.showSocialResult(pck);
		}
		else
		{
			paymentPacket = packet;
		}
		networkLock = false;
		yield break;
	}

	private IEnumerator OnResTableInfo(object packet)
	{
		MPSC_SL89_TABLE_INFO pck = (MPSC_SL89_TABLE_INFO)packet;
		GlobalData.userTotalAccount = pck.n64DBAccount;
		nSocialIndex = -1;
		n64BetChip = pck.n64BetChip;
		objManager.socialTimer.maxTimeValue = pck.wSocialLimitTime;
		objManager.setBetChips(pck.n64BetChip);
		userInfoManager.addUsersInfo(pck.rSeatData);
		AndroidManager.Instance.sendBuyPacket();
		objManager.paytableInfo = pck.rPayTable;
		bonusGame.SetWheelType(pck.rPayTable);
		// When already initialised, waits one frame before looking up the seat.
		if (isInited)
		{
			yield return 0;
		}
		// Searches the seats for this user; the last match sets the seat index and in-play money.
		// No match resets the seat to -1 and in-play money to 0.
		if (GlobalData.g_bMySeat >= 0)
		{
			bool found = false;
			int i = 0;
			while (i < pck.rSeatData.Length)
			{
				if (pck.rSeatData[i].nUserNo == GlobalData.g_iMyUserNo)
				{
					found = true;
					GlobalData.userTotalPlayingAccount = pck.rSeatData[i].n64InplayMoney;
					if (GlobalData.g_bMySeat != i)
					{
						GlobalData.g_bMySeat = (sbyte)i;
					}
				}
				i++;
			}
			if (!found)
			{
				Debug.Log("myseat " + GlobalData.g_bMySeat + " is > 0 but not found in table !!!");
				GlobalData.g_bMySeat = -1;
				GlobalData.userTotalPlayingAccount = 0L;
			}
		}
		else
		{
			GlobalData.userTotalPlayingAccount = 0L;
		}
		GlobalData.updateTopMenuMoney();
		// Marks the game idle so deferred social and payment packets can be applied.
		gameStatus = eSLGameStatus.End;
		NetworkLock = false;
	}

	private IEnumerator OnResBettingChips(object packet)
	{
		MPSC_SC_BETTING_CHIPS pck = (MPSC_SC_BETTING_CHIPS)packet;
		objManager.setBetChips(pck.n64BetChip);
		NetworkLock = false;
		yield break;
	}

	private IEnumerator OnResResultInfo(object packet)
	{
		isFirstSpin = false;
		stopSpinTimeToast();
		AssignManager.Instance.gameLVTopUI.gameResultCnt++;
		// Counts results and plays the level UI animation every gameResultShowCnt results.
		if (AssignManager.Instance.gameLVTopUI.gameResultCnt >= AssignManager.Instance.gameLVTopUI.gameResultShowCnt)
		{
			AssignManager.Instance.gameLVTopUI.showAni();
			AssignManager.Instance.gameLVTopUI.gameResultCnt = 0;
		}
		MPSC_SL89_RESULT_INFO pck = (MPSC_SL89_RESULT_INFO)packet;
		resultGainMoney = pck.n64GainMoney;
		isStageClear = false;
		// The server's free-spin count is skipped while earned spins are pending, so their message
		// still shows.
		if (freeSpinGet == 0)
		{
			bFreeSpin_Count = pck.bFreeSpin_Count;
		}
		isResultRecived = true;
		// Spin mode 3 ends the spin here; other modes update the re-spin count and pass the result
		// to the reels.
		if (pck.bSpinMode == 3)
		{
			if (!N_AchieveManager.Instance.isHasBigWin() && pck.n64GainMoney > 0)
			{
				showCointEffect(pck.n64GainMoney);
			}
			onSpinEnd();
		}
		else
		{
			bReSpin_Count = pck.bReSpin_Count;
			rillManager.setResult(pck);
		}
		// The refreshed action id is used by the next select request.
		dwTableActionID = pck.dwTableActionID;
		NetworkLock = false;
		yield break;
	}

	public void clickSkip()
	{
		skipBt.SetActive(false);
		rillManager.skip();
	}

	public void clickStopBt()
	{
		stopBt.SetActive(false);
		rillManager.rillStop();
	}

	public void onSpinEnd()
	{
		// Requests the time bonus only while the "timebonus" key is absent; the parameter delegate
		// returns false, and so adds no parameters, when the user number or login token is
		// missing.
		if (!PlayerPrefs.HasKey("timebonus"))
		{
			AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create().SetController("/TimeBonus").SetParam(new MGASClient.MGASSetParam(delegate(MGASClient.MGASElement el)
			{
				if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
				{
					return false;
				}
				el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken).AddURiParam(0);
				return true;
			})).SetCallback(ApiTimeBonusCallback));
		}
		AssignManager.Instance.gameLVTopUI.updateGage();
		scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
		if (N_AchieveManager.Instance.isHasBigWin())
		{
			sndPlayer.stopBGM();
		}
		else
		{
			sndPlayer.stopBGMContinue();
		}
		// Cleared here so the next spin can send.
		isSpined = false;
		if (_espin == eSpin.FreeSpin)
		{
			objManager.setSpinBt(5);
		}
		else
		{
			objManager.setSpinBt(1);
		}
		N_AchieveManager.Instance.totalBet = objManager.getTotalBet();
		// Hands off to the achievement manager, whose all-out callback is OnAllAhieveOut.
		N_AchieveManager.Instance.popNextAchieve();
	}

	private void ApiTimeBonusCallback(MGASClient.RESULT result, string text)
	{
		if (result == MGASClient.RESULT.SUCCESS)
		{
			Debug.Log(string.Format("CBApiTimeBonusCollect => {0}", text));
			JSONNode node = JSON.Parse(text);
			if (node != null)
			{
				Debug.Log("EQManager::ReceiveApi Node:" + node);
				// Only PROC_STAT "00" registers a bonus, and only while the key is still absent;
				// "21", "22", "23" and other codes do nothing.
				switch (node["Result"]["PROC_STAT"].Value)
				{
				case "00":
				{
					if (PlayerPrefs.HasKey("timebonus"))
					{
						break;
					}
					int aBonus = node["List"]["BONUS_TYPE"].AsInt;
					int remainSeconds = node["List"]["REMAIN_SECOND"].AsInt;
					GameManager.Instance.RegisterTimeBonus(aBonus, remainSeconds);
					break;
				}
				case "21":
					break;
				case "22":
					break;
				case "23":
					break;
				}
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

	/// <summary>
	/// Records the local and server totals, returns to the lobby and stops every coroutine on this
	/// object.
	/// </summary>
	private IEnumerator OnCloseInfo(object packet)
	{
		MPSC_CONNECT_CLOSE_RES pck = (MPSC_CONNECT_CLOSE_RES)packet;
		GlobalData.tGAccountMoney = GlobalData.g_lTotAccount;
		GlobalData.tSTAccountMoney = pck.n64TotalAccount;
		GlobalData.updateTopMoneyWithServerTotal();
		NetworkManager.instance.OnGotoCasinoLobby();
		StopAllCoroutines();
		yield break;
	}

	private IEnumerator OnResBankrupt(object packet)
	{
		MPSC_BANKRUPT pck = (MPSC_BANKRUPT)packet;
		Debug.Log("OnResBankrupt dwBankruptSeatMark:" + pck.dwBankruptSeatMark);
		PopupManager.Instance.ShowBankup();
		PopupManager.Instance.ShowOffer();
		// The lock state is held for 2 seconds while the bankrupt and offer popups show.
		yield return new WaitForSeconds(2f);
		NetworkLock = false;
		yield break;
	}

	private IEnumerator OnResRStatusInfo(object packet)
	{
		MPSC_R_STATUS_INFO pck = (MPSC_R_STATUS_INFO)packet;
		// Type 4 carries the jackpot amount. The first one builds the guide from four bet chips
		// times 25; for example a chip of 100 gives 2500, and index 3 supplies the maximum. This
		// needs table info to have set n64BetChip with at least four entries.
		if (pck.bType == 4)
		{
			AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().OnJackpotRenew(pck.n64Data);
			if (!isJackpotGuideShow)
			{
				long[] tBetChips = new long[4];
				for (int i = 0; i < tBetChips.Length; i++)
				{
					tBetChips[i] = n64BetChip[i] * 25;
				}
				PopupManager.Instance.initJackpotGuide(0, null, pck.n64Data, tBetChips[3], tBetChips);
				PopupManager.Instance.setJackPotGuideMyPos(objManager.betTabObjs.SelectedIndex);
				isJackpotGuideShow = true;
			}
			JackpotMoney = pck.n64Data;
		}
		NetworkLock = false;
		yield break;
	}

	private IEnumerator OnStageClear(object packet)
	{
		isStageClear = true;
		yield break;
	}

	private IEnumerator OnExtraGameResult(object packet)
	{
		MPSC_SL89_EXTRAGAME_RESULT pck = (MPSC_SL89_EXTRAGAME_RESULT)packet;
		Debug.LogWarning("MPSC_SL89_EXTRAGAME_RESULT pck.bType " + pck.bType);
		Debug.LogWarning("MPSC_SL89_EXTRAGAME_RESULT pck.bType " + bFreeSpin_Count);
		Debug.LogWarning("MPSC_SL89_EXTRAGAME_RESULT pck.bEarnFreeSpin " + pck.bEarnFreeSpin);
		// bType 2 shows the re-spin summary, bType 1 the free-spin summary unless free spins
		// remain, bType 3 the bonus close, and others the plain close. Each close then resumes the
		// achievements.
		if (pck.bType == 2)
		{
			objManager.showReSpinResult(bReSpinedCount, pck.n64TotalEarnMoney, resultClose);
			bReSpinedCount = 0;
		}
		else if (pck.bType == 1)
		{
			if (bFreeSpin_Count > 0)
			{
				freeSpinResultClose();
			}
			else
			{
				objManager.showFreeSpinResult(bFreeSpinedCount, pck.n64TotalEarnMoney, freeSpinResultClose);
				bFreeSpinedCount = 0;
			}
		}
		else if (pck.bType == 3)
		{
			resultBonusClose();
		}
		else
		{
			resultClose();
		}
		NetworkLock = false;
		yield break;
	}

	public void onHideTopUI()
	{
		scrTopMenu.TopUIHide(true);
	}

	private IEnumerator OnBonusGameResult(object packet)
	{
		NetworkLock = false;
		yield break;
	}

	private IEnumerator OnBonusGameCheckResult(object packet)
	{
		NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// The first close checks the required user level for this game type. A user below it gets a
	/// popup whose close returns to the lobby, and the achievements are not resumed. Passing, or
	/// finding no matching entry, sets isLockCheck.
	/// </summary>
	public void freeSpinResultClose()
	{
		if (!isLockCheck)
		{
			foreach (JSONNode item in N_GData.instance.gameOpenConditionByUserLv)
			{
				if (item["gameType"].AsInt == LobbyManager.Instance.bGameType)
				{
					if (GlobalData.g_bLevel < item["usrLv"].AsInt)
					{
						msgPop = PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.STRING_EVENT_OUT_MSG, item["usrLv"].Value), onEventOutMsgClose);
						return;
					}
					break;
				}
			}
			isLockCheck = true;
		}
		N_AchieveManager.Instance.popNextAchieve();
	}

	public void resultClose()
	{
		if (!isLockCheck)
		{
			foreach (JSONNode item in N_GData.instance.gameOpenConditionByUserLv)
			{
				if (item["gameType"].AsInt == LobbyManager.Instance.bGameType)
				{
					if (GlobalData.g_bLevel < item["usrLv"].AsInt)
					{
						msgPop = PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.STRING_EVENT_OUT_MSG, item["usrLv"].Value), onEventOutMsgClose);
						return;
					}
					break;
				}
			}
			isLockCheck = true;
		}
		N_AchieveManager.Instance.popNextAchieve();
	}

	public void resultBonusClose()
	{
		if (!isLockCheck)
		{
			foreach (JSONNode item in N_GData.instance.gameOpenConditionByUserLv)
			{
				if (item["gameType"].AsInt == LobbyManager.Instance.bGameType)
				{
					if (GlobalData.g_bLevel < item["usrLv"].AsInt)
					{
						msgPop = PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.STRING_EVENT_OUT_MSG, item["usrLv"].Value), onEventOutMsgClose);
						return;
					}
					break;
				}
			}
			isLockCheck = true;
		}
		Debug.LogWarning("!");
		N_AchieveManager.Instance.popNextAchieve();
	}

	/// <summary>
	/// Restores the UI after the bonus and queues the bonus-result request after 0.8 seconds
	/// through Invoke by name.
	/// </summary>
	public void bonusResultClose()
	{
		sndPlayer.stopBGM();
		sndPlayer.playSound(7);
		scrTopMenu.TopUIShow(false);
		rillManager.isBonusActived = false;
		objManager.AllUIShow();
		Invoke("SendBonusGetPacket", 0.8f);
	}

	/// <summary>
	/// The request has an empty body; only its bonus-result tag identifies it.
	/// </summary>
	public void SendBonusGetPacket()
	{
		MPCS_EMPTY emptyPck = new MPCS_EMPTY();
		emptyPck.HWord = FPPacketSL89.HPD_SL89;
		emptyPck.LWord = FPPacketSL89.MPCS_SL89_BONUS_RESULT_REQ_TAG;
		addSendPackQueue(emptyPck);
	}

	public void OnTopUIClose()
	{
	}

	private IEnumerator onSpinEndInterval(float p_time)
	{
		yield return new WaitForSeconds(p_time);
		onSpinEnd();
	}

	/// <summary>
	/// Leaves the game after the level popup: the popup is destroyed, the client returns to the
	/// lobby and the coroutines stop.
	/// </summary>
	public void onEventOutMsgClose()
	{
		Object.Destroy(msgPop);
		NetworkManager.instance.OnGotoCasinoLobby();
		StopAllCoroutines();
	}

	public void addUserTutoArrow()
	{
		// Shown only with no game points yet, when not already active and while the object exists;
		// deleteTutoArrow destroys it, so later calls do nothing.
		if (AssignManager.Instance.gameLVTopUI.gamePoint <= 0L && !isTutorialActived && !(tutoBetArrowObj == null))
		{
			isTutorialActived = true;
			tutoBetArrowObj.SetActive(true);
		}
	}

	public void deleteTutoArrow()
	{
		if (tutoBetArrowObj != null)
		{
			Object.Destroy(tutoBetArrowObj);
			tutoBetArrowObj = null;
		}
	}

	/// <summary>
	/// Refreshes the bet locks and labels, then resumes in the same order as popNextAchieveQueue,
	/// but checks the achievement manager's count.
	/// </summary>
	public void OnAllAhieveOut()
	{
		objManager.setBetListLock();
		objManager.setAutoSpinListLabel();
		if (N_AchieveManager.Instance.achieveCnt > 0)
		{
			N_AchieveManager.Instance.popNextAchieve();
		}
		else if (paymentPacket != null)
		{
			gameStatus = eSLGameStatus.End;
			callOnePacketHandle(paymentPacket);
		}
		else
		{
			gameStatus = eSLGameStatus.End;
			if (socialPointPrePck != null)
			{
				StartCoroutine(handlerTable[typeof(MPSC_SL89_SOCIAL_INFO)](socialPointPrePck));
			}
			socialPointPrePck = null;
			spinContinue();
		}
	}

	/// <summary>
	/// Achievement packets the manager does not handle are dispatched straight to their handlers.
	/// </summary>
	public void OnUnHandleAhieveOut(object pck)
	{
		callOnePacketHandle(pck);
	}

	private IEnumerator OnResBonusInfo(object packet)
	{
		// Clears the lock first, then passes the bonus info to the bonus game.
		MPSC_SL89_BONUS_INFO pck = (MPSC_SL89_BONUS_INFO)packet;
		NetworkLock = false;
		Debug.LogWarning("OnResBonusInfo - 읽었다.");
		bonusGame.SetBonusInfo(pck.BonusInfo);
		yield break;
	}
}
