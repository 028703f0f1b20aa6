/*
 * Runs one networked slot table. OnPacket and OnQuickPacket queue incoming server packets, and
 * Update drains them one per frame, dispatching each by its runtime type through handlerTable to a
 * coroutine handler. Outgoing requests wait in sendPacketQueue until a start-game packet enables
 * sending. A spin runs spin, then sendSpinPacket (local bet deduction and a queued select
 * request), then OnResResultInfo and the reel result, then onSpinEnd and the achievement popups,
 * and finally OnAllAhieveOut, whose call to spinContinue chooses respin, free spin, bonus, auto
 * spin or idle. Bankrupt, payment, social-info and point-time packets can be parked in fields and
 * replayed once gameStatus reaches End.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using static MGASClient;
using ALSALIA.GameData.Types;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// Expects a ZeusSlotObjManager on the same GameObject, because Awake fetches it with GetComponent,
/// and finds its other managers anywhere in the scene.
/// </summary>
public class ZeusSlotManager : MonoBehaviour
{
	/// <summary>
	/// Mode of the current spin. sendSpinPacket has cases only for Normal and FreeSpin, so a ReSpin
	/// request skips both the bet deduction and the free-spin countdown.
	/// </summary>
	public enum eSpin
	{
		Normal,
		FreeSpin,
		ReSpin
	}

	// Sound list indexes: 3 is the free-spin win that showFreeSpin also plays; the thunder sounds follow the bonus ones (SOUNDNUM).
	public enum eSND
	{
		GETFREE = 3,
		THUNDER_START = 22,
		THUNDER_START_1,
		THUNDER_EVENT
	}

	/// <summary>
	/// Handlers are coroutines so that one can wait, as OnResBankrupt does, before clearing
	/// NetworkLock.
	/// </summary>
	private delegate IEnumerator PacketHandler(object packet);

	public static N_SoundPlayer sndPlayer = null;

	/// <summary>
	/// Keyed by the exact runtime type from GetType(), so a packet of an unregistered subtype finds
	/// no handler and is dropped or only logged.
	/// </summary>
	private Dictionary<Type, PacketHandler> handlerTable;

	/// <summary>
	/// While true, Update still sends queued requests but stops dequeuing received packets.
	/// </summary>
	private bool networkLock;

	private ZeusSlotObjManager objManager;

	private ZeusUserManager userInfoManager;

	public ZeusRillManager rillManager;

	public N_UITKTextNumUpdater winchipUpdater;

	public N_UITKTextNumUpdater totalWinchipUpdater;

	private PanelTopUIMenu scrTopMenu;

	public GameObject nguiTopAnchor;

	public MPSC_SL_OPTION_INFO slotOptionInfo;

	/// <summary>
	/// Set to Spin by spin() and to End by the table-info and achievement-completion paths; social
	/// info, payment results and an immediate auto spin all wait for End.
	/// </summary>
	private eSLGameStatus gameStatus;

	private int changeAccountNum;

	public uint dwTableActionID;

	/// <summary>
	/// -1 means no social round has been adopted yet; OnPointTime adopts the index of the next
	/// point-time packet it sees.
	/// </summary>
	private int nSocialIndex;

	/// <summary>
	/// Change it only through bFreeSpin_Count so that objManager's counter stays in step.
	/// </summary>
	private byte _bFreeSpin_Count;

	private byte _bReSpin_Count;

	public eSpin _espin;

	/// <summary>
	/// Bet tab index captured when a normal spin is sent; index 0 suppresses the store popup when
	/// money runs short.
	/// </summary>
	private int sentBetIndex;

	private bool _isStageClear;

	public byte bBonusStep;

	private byte bBonus;

	private bool isInited;

	public int bonusCount;

	private int _nowAutoSpinCnt;

	public tk2dTextMesh autoSpinCntTxt;

	private GameObject spinTimeMsgToast;

	public Transform choiceBGOut;

	public Transform choiceBGIn;

	private bool isAutoSpin;

	/// <summary>
	/// Free spins played since the last summary; OnExtraGameResult shows this number and resets it
	/// once no free spins remain.
	/// </summary>
	private byte bFreeSpinedCount;

	private byte bReSpinedCount;

	public bool isSpined;

	private long spinBetMoney;

	public int selectBonus;

	private string[] multipleText = new string[7] { "X0, X0, X0", "X2, X3, X5", "X3, X5, X8", "X5, X8, X10", "X8, X10, X15", "X10, X15, X30", "X15, X30, X50" };

	public tk2dTextMesh multipleView;

	public Transform scatterCount;

	public tk2dTextMesh bonusGameCnt;

	/// <summary>
	/// Free spins just earned, taken from a type-1 extra-game packet in OnPacket. While nonzero,
	/// OnResResultInfo leaves the free-spin count alone and spinContinue shows the award before
	/// spinning. showScatterInterval clears it.
	/// </summary>
	private byte freeSpinGet;

	public bool isBonusGameResult;

	/// <summary>
	/// Update sends queued requests only while this is true; OnStartGame sets it and
	/// OnGameServerDisConnected clears it.
	/// </summary>
	private bool isCanSendPacket;

	/// <summary>
	/// False from sending a select request until its result arrives; a repeated OnStartGame seen
	/// while false forces a reconnect.
	/// </summary>
	private bool isResultRecived = true;

	/// <summary>
	/// Received packets for ordinary handling; every access is under a lock on the queue itself.
	/// </summary>
	private Queue<object> packetQueue = new Queue<object>(64);

	/// <summary>
	/// Drained ahead of packetQueue: when a quick packet is handled in a frame, no regular packet
	/// is handled in that frame.
	/// </summary>
	private Queue<object> quickPacketQueue = new Queue<object>(64);

	private Queue<object> achieveQueue = new Queue<object>(64);

	/// <summary>
	/// Outgoing requests; Update sends at most one per frame.
	/// </summary>
	private Queue<HS_PK_HEADER> sendPacketQueue = new Queue<HS_PK_HEADER>(64);

	/// <summary>
	/// Remaining seconds for a saved point-time packet; timerMinus counts it down once per second.
	/// </summary>
	private ushort wTimeForSocial;

	/// <summary>
	/// Point-time packet for a social index other than the adopted one, kept until
	/// socialResultPopClose replays it.
	/// </summary>
	private MPSC_SL86_POINT_TIME pointTimePck;

	/// <summary>
	/// Social-info packet kept until its index matches and gameStatus is End.
	/// </summary>
	private MPSC_SL86_SOCIAL_INFO socialPointPrePck;

	/// <summary>
	/// Payment packet held back while a spin or its popups are still running; it is replayed
	/// through callOnePacketHandle.
	/// </summary>
	private object paymentPacket;

	/// <summary>
	/// Bet chip list from the table info; OnResRStatusInfo reads its first four entries.
	/// </summary>
	private long[] n64BetChip;

	/// <summary>
	/// Win amount from the latest result, shown by OnAllAhieveOut after the popups finish.
	/// </summary>
	private long resultGainMoney;

	private byte bWinningMode;

	public long lastBetMoney;

	public GameObject stopBt;

	public GameObject skipBt;

	/// <summary>
	/// Bankrupt packet kept out of the queues by OnPacket and handled on the next spinContinue that
	/// gets past the stage-clear wait.
	/// </summary>
	private object bankrupPck;

	private bool isJackpotGuideShow;

	public ZeusBonusGame bonusGame;

	private GameObject msgPop;

	/// <summary>
	/// Set once the user-level check in resultClose or freeSpinResultClose has passed, so the check
	/// runs at most once.
	/// </summary>
	private bool isLockCheck;

	private long bonusResult;

	private byte bonusFreeSpin;

	public static bool isTutorialActived = false;

	public GameObject tutoBetArrowObj;

	private static MGASSetParam dks;

	private static Dictionary<string, int> dkt;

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

	private void Awake()
	{
		// Stores the local user number globally; OnResTableInfo relies on it to find this player's
		// seat.
		GlobalData.g_iMyUserNo = DataHelper.Instance().Find<UserNo>().userNo;
		objManager = GetComponent<ZeusSlotObjManager>();
		userInfoManager = UnityEngine.Object.FindObjectOfType<ZeusUserManager>();
		rillManager = UnityEngine.Object.FindObjectOfType<ZeusRillManager>();
		sndPlayer = UnityEngine.Object.FindObjectOfType<N_SoundPlayer>();
		if (N_Utils.is4x3Resolution())
		{
		}
		// Both win labels start at zero.
		winchipUpdater.setLabelLongWithOrigin(0L);
		totalWinchipUpdater.setLabelLongWithOrigin(0L);
	}

	private void Start()
	{
		Time.timeScale = 1f;
		AudioManager.Instance.SetBGM(DefineLibrary.BGM_TYPE.SLOT_BG, false);
		SceneManager.Instance.SetSceneObject(base.gameObject);
		// The handler table must exist before Update dispatches anything, and Update first runs
		// after Start.
		InitHandlerTable();
		N_AchieveManager.Instance.initAchieveManager();
		N_AchieveManager.Instance.achieveAllOutCallBack = OnAllAhieveOut;
		N_AchieveManager.Instance.unHandleAchieveOutCallBack = OnUnHandleAhieveOut;
		// -1 is Unity's SleepTimeout.NeverSleep, so the screen stays on during play.
		Screen.sleepTimeout = -1;
		// Reparents the shared top menu under this scene's anchor before initialising it with this
		// GameObject.
		AssignManager.Instance.goPanelTopMenu.transform.parent = nguiTopAnchor.transform;
		scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
		scrTopMenu.Init(base.gameObject);
		PopupManager.Instance.ClearLoading();
	}

	private void InitHandlerTable()
	{
		// Dictionary.Add throws on a duplicate key, so a second call returns early.
		if (handlerTable != null)
		{
			return;
		}
		handlerTable = new Dictionary<Type, PacketHandler>();
		handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT), OnResChangeAccount);
		handlerTable.Add(typeof(MPSC_SL86_START_GAME), OnStartGame);
		handlerTable.Add(typeof(MPSC_SL86_TABLE_INFO), OnResTableInfo);
		handlerTable.Add(typeof(MPSC_SC_BETTING_CHIPS), OnResBettingChips);
		handlerTable.Add(typeof(MPSC_SL86_RESULT_INFO), OnResResultInfo);
		handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES), OnCloseInfo);
		handlerTable.Add(typeof(MPSC_BANKRUPT), OnResBankrupt);
		handlerTable.Add(typeof(MPSC_R_STATUS_INFO), OnResRStatusInfo);
		handlerTable.Add(typeof(MPSC_STAGE_CLEAR), OnStageClear);
		handlerTable.Add(typeof(MPSC_SL86_POINT_TIME), OnPointTime);
		handlerTable.Add(typeof(MPSC_SEAT_INFO), OnResSeatInfo);
		handlerTable.Add(typeof(MPSC_SEAT_DOWN3), OnResSitDown);
		handlerTable.Add(typeof(MPSC_SL86_SOCIAL_INFO), OnSocialInfo);
		handlerTable.Add(typeof(MPBT_MSG), OnSysMsg);
		handlerTable.Add(typeof(MPSC_SL86_POINT_PAYMENT), OnPointPayment);
		handlerTable.Add(typeof(MPSC_SL86_EXTRAGAME_RESULT), OnExtraGameResult);
		handlerTable.Add(typeof(MPSC_SL86_BONUS_INFO), OnBonusGameResult);
		handlerTable.Add(typeof(MPSC_SL86_BONUS_CHECK), OnBonusGameCheckResult);
		handlerTable.Add(typeof(MPSC_QUEST_COMPLETE), OnResQuestComplete);
		handlerTable.Add(typeof(MPSC_SL_OPTION_INFO), OnUserLevelLimit);
	}

	/// <summary>
	/// Stores the option packet, then refreshes the bet list lock and the auto-spin labels that
	/// depend on it. NetworkLock is left as it is.
	/// </summary>
	private IEnumerator OnUserLevelLimit(object packet)
	{
		Debug.LogWarning("OnUserLevelLimit");
		slotOptionInfo = packet as MPSC_SL_OPTION_INFO;
		objManager.setBetListLock();
		objManager.setAutoSpinListLabel();
		yield break;
	}

	private IEnumerator OnResChangeAccount(object packet)
	{
		MPSC_CHANGE_ACCOUNT pck = packet as MPSC_CHANGE_ACCOUNT;
		// The packet carries deltas, which are added to the totals, not assignments.
		GlobalData.userTotalAccount += pck.n64DBAccount;
		GlobalData.userTotalPlayingAccount += pck.n64InplayMoney;
		GlobalData.updateTopMenuMoney();
		object[] logParts = new object[5]
		{
			changeAccountNum++,
			" OnResChangeAccount ",
			pck.n64DBAccount,
			" ",
			pck.n64InplayMoney
		};
		Debug.Log(string.Concat(logParts));
		NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// The setter writes the same value to objManager.freeSpinCnt, so assigning it updates the
	/// free-spin UI.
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

	private IEnumerator OnStartGame(object packet)
	{
		MPSC_SL86_START_GAME pck = packet as MPSC_SL86_START_GAME;
		// A start-game packet after initialisation while a spin result is still pending means the
		// spin was lost, so the client reconnects to the current game.
		if (!isResultRecived && isInited)
		{
			NetworkManager.instance.tryConnectToNowGame(true);
		}
		// Sending is enabled on every start-game packet, including repeats after a reconnect.
		isCanSendPacket = true;
		// Only the first start-game packet restores the table state; later ones stop here.
		if (isInited)
		{
			yield break;
		}
		isInited = true;
		dwTableActionID = pck.dwTableActionID;
		bFreeSpin_Count = pck.bFreeSpinCnt;
		selectBonus = pck.bFreeSpinType;
		bonusCount = pck.bBonusCount;
		BonusUIShowAnim(bonusCount);
		objManager.setBetChipCurrent(pck.dwBetMoney);
		sentBetIndex = objManager.betTabObjs.SelectedIndex;
		addUserTutoArrow();
		isStageClear = true;
		// Both branches call spinContinue; the else branch first marks a pending bonus game so
		// that spinContinue opens the scatter spin.
		if (bFreeSpin_Count > 0)
		{
			spinContinue();
		}
		else
		{
			if (pck.bBonusCount > 0)
			{
				rillManager.isBonusGame = true;
			}
			spinContinue();
		}
		NetworkLock = false;
		// Requires a scene object named "autospinOnBt" with a BoxCollider.
		GameObject.Find("autospinOnBt").GetComponent<BoxCollider>().enabled = true;
	}

	/// <summary>
	/// Polls every frame until OnStageClear (or the first OnStartGame) sets isStageClear, then
	/// resumes the spin flow.
	/// </summary>
	private IEnumerator waitStageClear()
	{
		while (!isStageClear)
		{
			yield return 0;
		}
		spinContinue();
	}

	private IEnumerator spinInterval()
	{
		// The 4-second pause leaves time for the free-spin award message from showScatterInterval.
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
	/// Decides what follows a finished spin. A running bonus blocks everything, and a pending bonus
	/// with no free spins starts the bonus game. The flow then waits for stage clear, replays any
	/// parked bankrupt packet, and gives respin priority over free spin over normal play. In each
	/// branch the first pass into a new mode only switches the UI; a later pass performs the spin.
	/// </summary>
	private void spinContinue()
	{
		Debug.Log("spinContinue ");
		if (rillManager.isBonusActived)
		{
			return;
		}
		// For example, bonusCount 1 with bFreeSpin_Count 0 switches to the bonus game and resets
		// the mode to Normal.
		if (bonusCount > 0 && bFreeSpin_Count <= 0)
		{
			Debug.LogWarning("bonusCount ~~~~~~  : " + bonusCount + "|||   freespin 0000   : " + bFreeSpin_Count);
			rillManager.isBonusGame = true;
			_espin = eSpin.Normal;
		}
		if (rillManager.isBonusGame)
		{
			rillManager.showScatterSpin();
			return;
		}
		objManager.autoSpinBts[0].GetComponent<BoxCollider>().enabled = true;
		objManager.betBt.GetComponent<BoxCollider>().enabled = true;
		// Results set isStageClear to false and a stage-clear packet sets it back, so the next
		// spin cannot start before the server says the stage is done.
		if (!isStageClear)
		{
			StartCoroutine(waitStageClear());
			return;
		}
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
			// A value of 0 is eSpin.Normal, so this branch runs when returning from a free spin or
			// respin mode to normal.
			if (_espin != 0)
			{
				_espin = eSpin.Normal;
				objManager.changeToUIMode(false, 0);
			}
			else
			{
				checkAutoSpin();
			}
		}
		// Resets the per-line bet labels except during free spins.
		if (_espin != eSpin.FreeSpin)
		{
			objManager.setLineBetLabels(-1L);
		}
	}

	private IEnumerator showScatterInterval()
	{
		// Waits one frame before showing the award.
		yield return 0;
		objManager.showYouHaveFreeSpin(freeSpinGet);
		StartCoroutine(spinInterval());
		// Cleared right away so that the next spinContinue spins instead of showing the award
		// again.
		freeSpinGet = 0;
	}

	/// <summary>
	/// The count is decremented before each spin, and auto mode ends when it reaches 0. For
	/// example, with a count of 3 the next three calls spin at counts 2, 1 and 0, and the last call
	/// also turns auto spin off.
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
		sndPlayer.playSound(18);
		objManager.autoSpinList.SetActive(true);
	}

	public void selectAutoSpin(tk2dUIItem p_item)
	{
		sndPlayer.playSound(18);
		// The index comes from the parent object's name, so "autoSpin2" selects autoSpinCnts[2]; a
		// name without a number after "autoSpin" makes int.Parse throw.
		int p_autoSpinCnt = int.Parse(p_item.transform.parent.name.Replace("autoSpin", string.Empty));
		setAutoSpin(true, objManager.autoSpinCnts[p_autoSpinCnt]);
		objManager.autoSpinList.SetActive(false);
	}

	private void setAutoSpin(bool p_isAuto, int p_autoSpinCnt = 0)
	{
		if (p_isAuto)
		{
			isAutoSpin = true;
			objManager.setAutoSpin(1);
			nowAutoSpinCnt = p_autoSpinCnt;
			// When the table is idle and no free spins remain, the first auto spin starts here.
			// For example, choosing 10 spins runs one spin now (count 9) and nine more through
			// checkAutoSpin.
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
		setAutoSpin(false);
	}

	/// <summary>
	/// The setter keeps the on-screen auto-spin counter equal to the stored value.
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

	public void spin()
	{
		// The status becomes Spin even when isSpined blocks the request.
		gameStatus = eSLGameStatus.Spin;
		// isSpined stays true from a sent request until onSpinEnd, so repeated calls send nothing.
		if (!isSpined)
		{
			StartCoroutine(sendSpinPacket());
		}
	}

	private void OnDestroy()
	{
		if (spinTimeMsgToast != null)
		{
			UnityEngine.Object.Destroy(spinTimeMsgToast);
		}
	}

	/// <summary>
	/// If no result cancels this coroutine within 10 seconds, it shows a network-condition toast
	/// for 10000 seconds.
	/// </summary>
	private IEnumerator spinTimeCheck()
	{
		if (spinTimeMsgToast != null)
		{
			UnityEngine.Object.Destroy(spinTimeMsgToast);
		}
		yield return new WaitForSeconds(10f);
		spinTimeMsgToast = PopupManager.Instance.showToastMsg(StringPack.STRING_CHECK_NET_CONDITION, 10000f, 1000);
	}

	public void startSpinTimeToast()
	{
		stopSpinTimeToast();
		// Started by name because Unity can stop a coroutine by name only if it was started by
		// name.
		StartCoroutine("spinTimeCheck");
	}

	private void stopSpinTimeToast()
	{
		StopCoroutine("spinTimeCheck");
		if (spinTimeMsgToast != null)
		{
			// The fade time of 0 closes the toast; DontRequireReceiver avoids an error if no
			// component handles the message.
			spinTimeMsgToast.SendMessage("setFadeTime", 0, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void BonusUIShowAnim(int p_cnt)
	{
	}

	public void BonusUIHideAnim()
	{
	}

	public IEnumerator sendSpinPacket()
	{
		// Sends nothing while the game is quitting, so no reels roll and no money moves.
		if (N_GData.instance.isGameQuiting)
		{
			yield break;
		}
		MPCS_SL86_SELECT_REQ selectReq = new MPCS_SL86_SELECT_REQ();
		selectReq.HWord = FPPacketSL86.HPD_SL86;
		selectReq.LWord = FPPacketSL86.MPCS_SL86_SELECT_REQ_TAG;
		Debug.Log("MPCS_SL86_SELECT_REQ sendSpinPacket ");
		startSpinTimeToast();
		PopupManager.Instance.hideJackpotGuide();
		long gameMoney = GlobalData.g_lGameMoney;
		switch (_espin)
		{
		case eSpin.Normal:
			objManager.setLineBetLabels(spinBetMoney);
			deleteTutoArrow();
			objManager.setSpinBt(1);
			sentBetIndex = objManager.betTabObjs.SelectedIndex;
			selectReq.dwBetMoney = (uint)spinBetMoney;
			selectReq.bActionType = 0;
			selectReq.bFreeSpinSet = (byte)selectBonus;
			// The total bet is the line bet times 25, so a line bet of 100 deducts 2500 from the
			// local game money before the server replies.
			lastBetMoney = spinBetMoney * 25;
			gameMoney -= lastBetMoney;
			// When money is short the spin is cancelled before anything is sent: the table goes
			// back to idle and auto spin is switched off. The store offer appears only if the bet
			// tab is not the first.
			if (gameMoney < 0)
			{
				Debug.LogWarning("Error not Money");
				stopSpinTimeToast();
				if (sentBetIndex != 0)
				{
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_STORE_GETCHIP, PopupManager.Instance.ShowStore, false);
				}
				gameStatus = eSLGameStatus.End;
				nowAutoSpinCnt = 0;
				objManager.setSpinBt(0);
				objManager.betBt.SetActive(true);
				isAutoSpin = false;
				yield break;
			}
			objManager.lastBetIndex = objManager.findBetIndex(lastBetMoney);
			// The same total bet is added to the player's point counters, which also lets
			// addUserTutoArrow stop offering the tutorial.
			GlobalData.g_lFPPoint += spinBetMoney * 25;
			AssignManager.Instance.gameLVTopUI.gamePoint += spinBetMoney * 25;
			scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
			Debug.Log("spinBetMoney " + spinBetMoney);
			GlobalData.SetUserGameMoney(gameMoney);
			sndPlayer.playBGM(10);
			break;
		case eSpin.FreeSpin:
			// A free spin requested with no free spins left means the client is out of step, so it
			// reconnects to resync instead of sending.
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
			// Free spins reuse the current bet chip and deduct no money.
			selectReq.dwBetMoney = (uint)objManager.getBetChip();
			selectReq.bActionType = 1;
			selectReq.bFreeSpinSet = (byte)selectBonus;
			Debug.Log("selectResPck.bFreeSpinSet " + selectBonus);
			lastBetMoney = spinBetMoney;
			sndPlayer.playBGM(0);
			break;
		}
		// These steps are shared by both modes: the reels start rolling locally before the request
		// is queued, and the answer arrives as a result packet.
		rillManager.SetBlackBG(false);
		rillManager.startRoll();
		QuestManager.Instance.CheckCompleteQuest(510, 1);
		scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(GlobalData.g_lTotAccount, 0.5f);
		selectReq.dwTableActionID = dwTableActionID;
		selectReq.wKeyIndex = 0;
		selectReq.bRelay = 0;
		selectReq.bPacketType = 0;
		addSendPackQueue(selectReq);
		// Both flags stay set until the result comes back and the spin ends.
		isResultRecived = false;
		isSpined = true;
		yield return 0;
	}

	public void spinClick()
	{
		// Manual spins and max bet work only in normal mode with auto spin off.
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
		if (!isAutoSpin && _espin == eSpin.Normal)
		{
			spinBetMoney = objManager.getMaxBetChip();
			spin();
		}
	}

	private IEnumerator OnResQuestComplete(object packet)
	{
		MPSC_QUEST_COMPLETE pck = packet as MPSC_QUEST_COMPLETE;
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
	/// The parameter hides the field of the same name. One packet is taken from the given queue,
	/// and a type without a handler is dropped without logging.
	/// </summary>
	public void popPacketQueue(Queue<object> packetQueue)
	{
		lock (packetQueue)
		{
			object packet = ((packetQueue.Count > 0) ? packetQueue.Dequeue() : null);
			if (packet != null)
			{
				Type type = packet.GetType();
				if (handlerTable.ContainsKey(type))
				{
					StartCoroutine(handlerTable[type](packet));
				}
			}
		}
	}

	/// <summary>
	/// Runs a handler at once, bypassing the queues and NetworkLock; it is used to replay packets
	/// that were parked in fields.
	/// </summary>
	public void callOnePacketHandle(object p_packet)
	{
		Type type = p_packet.GetType();
		if (handlerTable.ContainsKey(type))
		{
			StartCoroutine(handlerTable[type](p_packet));
		}
	}

	/// <summary>
	/// Same completion path as OnAllAhieveOut: pending achievement packets first, then a parked
	/// payment, and only then social info and the next spin.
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
				StartCoroutine(handlerTable[typeof(MPSC_SL86_SOCIAL_INFO)](socialPointPrePck));
			}
			socialPointPrePck = null;
			spinContinue();
		}
	}

	public void OnPacket(object pck)
	{
		Type type = pck.GetType();
		Debug.Log("OnPacket ####### " + type.ToString());
		// Achievement and extra-game packets go to the achievement manager instead of the queues.
		// Bankrupt packets are parked, and everything else waits in packetQueue.
		if (typeof(MPSC_ACHIEVE_INFO) == type)
		{
			N_AchieveManager.Instance.addAchieve(pck);
		}
		else if (typeof(MPSC_SL86_EXTRAGAME_RESULT) == type)
		{
			MPSC_SL86_EXTRAGAME_RESULT extraPck = pck as MPSC_SL86_EXTRAGAME_RESULT;
			if (extraPck.bType == 1)
			{
				// Earned free spins are recorded on arrival so that the next result packet and
				// spinContinue see them before the popup runs.
				freeSpinGet = extraPck.bEarnFreeSpin;
			}
			N_AchieveManager.Instance.addAchieve(pck);
		}
		else if (typeof(MPSC_BANKRUPT) == type)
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

	public void OnQuickPacket(object pck)
	{
		lock (quickPacketQueue)
		{
			quickPacketQueue.Enqueue(pck);
		}
	}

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

	public void OnGameServerDisConnected()
	{
		N_GData.instance.isPreSceneLobby = false;
		isCanSendPacket = false;
		Debug.Log("OnGameServerDisConnected");
	}

	/// <summary>
	/// Each frame pulls network packets, sends at most one queued request, and then handles either
	/// one quick packet or one regular packet, so three queued packets take three frames.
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
				HS_PK_HEADER sendPck = ((sendPacketQueue.Count > 0) ? sendPacketQueue.Dequeue() : null);
				if (sendPck != null)
				{
					NetworkManager.SendPacketToGame(sendPck);
				}
			}
		}
		// Sending above happens even while locked; only received packets wait.
		if (NetworkLock)
		{
			return;
		}
		lock (quickPacketQueue)
		{
			object packet = ((quickPacketQueue.Count > 0) ? quickPacketQueue.Dequeue() : null);
			if (packet != null)
			{
				Type type = packet.GetType();
				if (handlerTable.ContainsKey(type))
				{
					Debug.Log("Quick Packet Queue Deque! " + type.Name);
					StartCoroutine(handlerTable[type](packet));
				}
				// A dequeued quick packet uses up this frame's turn even when no handler matches
				// it.
				return;
			}
		}
		lock (packetQueue)
		{
			object packet = ((packetQueue.Count > 0) ? packetQueue.Dequeue() : null);
			if (packet != null)
			{
				Type type = packet.GetType();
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

	public void showCointEffect(long p_gainMoney)
	{
		// Non-positive gains show no coin effect.
		if (p_gainMoney > 0)
		{
			CPopupManager.Instance.showEarnMoneyCoinEff(p_gainMoney, 0L, objManager.getTotalBet());
		}
	}

	public void setEarnMoney()
	{
	}

	private IEnumerator timerMinus()
	{
		while (true)
		{
			yield return new WaitForSeconds(1f);
			// Runs until stopped by name in OnPointTime.
			wTimeForSocial--;
		}
	}

	private IEnumerator OnPointTime(object packet)
	{
		MPSC_SL86_POINT_TIME pck = packet as MPSC_SL86_POINT_TIME;
		// Any running countdown stops and is restarted below only when a saved packet still
		// belongs to another social index.
		StopCoroutine("timerMinus");
		if (nSocialIndex == -1)
		{
			nSocialIndex = pck.nSocialIndex;
		}
		// Example: nSocialIndex is -1 and a packet saved for index 5 is replayed. Index 5 is
		// adopted, the counted-down wTimeForSocial is shown instead of the packet's original time,
		// and the saved packet is cleared.
		if (nSocialIndex == pck.nSocialIndex)
		{
			if (pointTimePck != null && pointTimePck.nSocialIndex == pck.nSocialIndex)
			{
				objManager.socialTimer.setTimeText(wTimeForSocial, false);
				Debug.Log("set before time " + pck.nSocialIndex + " Time:" + wTimeForSocial);
			}
			else
			{
				objManager.socialTimer.setTimeText(pck.wTime, false);
				Debug.Log("set  time " + pck.nSocialIndex + " Time:" + pck.wTime);
			}
			if (socialPointPrePck != null)
			{
				StartCoroutine(handlerTable[typeof(MPSC_SL86_SOCIAL_INFO)](socialPointPrePck));
			}
			socialPointPrePck = null;
			// A saved packet for a different round keeps counting down so its remaining time is
			// correct when it is replayed.
			if (pointTimePck != null && pointTimePck.nSocialIndex != pck.nSocialIndex)
				StartCoroutine("timerMinus");
			else
				pointTimePck = null;
		}
		else
		{
			// A packet for a round other than the adopted one is saved, and its time starts
			// counting down from now.
			pointTimePck = pck;
			StartCoroutine("timerMinus");
			wTimeForSocial = pck.wTime;
			Debug.Log("save time " + pck.nSocialIndex + " Time:" + pointTimePck);
		}
		yield break;
	}

	private IEnumerator OnResSeatInfo(object packet)
	{
		MPSC_SEAT_INFO p_pck = packet as MPSC_SEAT_INFO;
		userInfoManager.setSeatState(p_pck);
		yield break;
	}

	private IEnumerator OnResSitDown(object packet)
	{
		MPSC_SEAT_DOWN3 pck = packet as MPSC_SEAT_DOWN3;
		userInfoManager.addUserInfo(pck.cSeat, pck.rSeatData, true);
		yield break;
	}

	private IEnumerator OnSocialInfo(object packet)
	{
		MPSC_SL86_SOCIAL_INFO pck = packet as MPSC_SL86_SOCIAL_INFO;
		// Points are applied only for the adopted round once the spin and its popups are over;
		// otherwise the packet waits in socialPointPrePck.
		if (pck.nSocialIndex == nSocialIndex && gameStatus == eSLGameStatus.End)
		{
			objManager.setSocialPoint(pck.n64TablePoint);
			userInfoManager.setUsersSoclaiPoint(pck.n64UserPoint, 0, false);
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
		MPBT_MSG pck = packet as MPBT_MSG;
		if (pck.bType == 6)
		{
			Debug.Log("Tobin Emoticon ________________________________________ : " + pck.pMsg);
			userInfoManager.showEmoticon(pck.cSeat, pck.pMsg);
		}
		yield break;
	}

	public void OnClickEmoticon()
	{
		sndPlayer.playSound(18);
		PopupManager.Instance.ShowEmoticon();
	}

	public void socialResultPopClose()
	{
		objManager.setSocialPoint(0L);
		// Six zero entries clear every user's displayed social point.
		long[] userPoints = new long[6];
		userInfoManager.setUsersSoclaiPoint(userPoints, 0, false);
		// Resetting the index lets the replayed point-time packet below become the new adopted
		// round.
		nSocialIndex = -1;
		if (pointTimePck != null)
		{
			StartCoroutine(handlerTable[typeof(MPSC_SL86_POINT_TIME)](pointTimePck));
		}
		if (gameStatus == eSLGameStatus.End)
		{
			N_AchieveManager.Instance.popNextAchieve();
		}
	}

	private IEnumerator OnPointPayment(object packet)
	{
		MPSC_SL86_POINT_PAYMENT pck = packet as MPSC_SL86_POINT_PAYMENT;
		// The social result is shown only when the table is idle, no achievement packets are
		// queued and the UI is not mid-transition; otherwise the packet is parked for
		// OnAllAhieveOut or popNextAchieveQueue.
		if (gameStatus == eSLGameStatus.End && achieveQueue.Count == 0 && !objManager.isUIChanging)
		{
			paymentPacket = null;
			userInfoManager.showSocialResult(pck);
		}
		else
		{
			paymentPacket = packet;
		}
		// Writes the field directly, with the same effect as setting NetworkLock.
		networkLock = false;
		yield break;
	}

	private IEnumerator OnResTableInfo(object packet)
	{
		MPSC_SL86_TABLE_INFO pck = packet as MPSC_SL86_TABLE_INFO;
		GlobalData.userTotalAccount = pck.n64DBAccount;
		nSocialIndex = -1;
		n64BetChip = pck.n64BetChip;
		objManager.socialTimer.maxTimeValue = pck.wSocialLimitTime;
		objManager.setBetChips(pck.n64BetChip);
		userInfoManager.addUsersInfo(pck.rSeatData);
		AndroidManager.Instance.sendBuyPacket();
		objManager.paytableInfo = pck.rPayTable;
		// On a table-info packet after initialisation, seat matching waits one frame.
		if (isInited)
		{
			yield return 0;
		}
		// The stored seat is replaced by the index where this user's number appears in the seat
		// list; if the user is absent, the seat becomes -1 and in-play money is zeroed.
		if (GlobalData.g_bMySeat >= 0)
		{
			bool found = false;
			for (int i = 0; i < pck.rSeatData.Length; i++)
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
		gameStatus = eSLGameStatus.End;
		NetworkLock = false;
	}

	private IEnumerator OnResBettingChips(object packet)
	{
		MPSC_SC_BETTING_CHIPS pck = packet as MPSC_SC_BETTING_CHIPS;
		objManager.setBetChips(pck.n64BetChip);
		NetworkLock = false;
		yield break;
	}

	private IEnumerator OnResResultInfo(object packet)
	{
		stopSpinTimeToast();
		AssignManager.Instance.gameLVTopUI.gameResultCnt++;
		// Plays the level animation every gameResultShowCnt results; with a value of 5, every
		// fifth result shows it.
		if (AssignManager.Instance.gameLVTopUI.gameResultCnt >= AssignManager.Instance.gameLVTopUI.gameResultShowCnt)
		{
			AssignManager.Instance.gameLVTopUI.showAni();
			AssignManager.Instance.gameLVTopUI.gameResultCnt = 0;
		}
		MPSC_SL86_RESULT_INFO pck = packet as MPSC_SL86_RESULT_INFO;
		selectBonus = pck.bFreeSpin_type;
		resultGainMoney = pck.n64GainMoney;
		// Cleared so that spinContinue waits for the server's stage-clear packet before the next
		// spin.
		isStageClear = false;
		// While freshly earned free spins are pending, the local count is kept and the server's
		// count is ignored.
		if (freeSpinGet == 0)
		{
			bFreeSpin_Count = pck.bFreeSpin_Count;
		}
		isResultRecived = true;
		// With spin mode 2 the reel animation is skipped and the spin ends at once; other modes
		// hand the result to the reels.
		if (pck.bSpinMode == 2)
		{
			onSpinEnd();
		}
		else
		{
			rillManager.setResult(pck);
		}
		// Each result carries the action ID that the next request must echo.
		dwTableActionID = pck.dwTableActionID;
		NetworkLock = false;
		yield break;
	}

	public void clickSkip()
	{
		objManager.setSpinBt(3);
	}

	public void clickStopBt()
	{
		if (_espin == eSpin.Normal)
		{
			stopBt.SetActive(false);
			rillManager.rillStop();
		}
	}

	public void onSpinEnd()
	{
		if (!PlayerPrefs.HasKey("timebonus"))
		{
			// A time-bonus request is queued only while no "timebonus" preference exists. Its
			// parameter builder returns false, leaving the request unfilled, when there is no user
			// number or login token.
			AndroidManager.Instance.mgasclient.Enq(MGASElement.Create().SetController("/TimeBonus").SetParam(new MGASSetParam(delegate(MGASElement el)
			{
				if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
				{
					return false;
				}
				el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken).AddURiParam(0);
				return true;
			})).SetCallback(new MGASCallback(ApiTimeBonusCallback)));
		}
		AssignManager.Instance.gameLVTopUI.updateGage();
		scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
		// A pending big win stops the music outright; otherwise it stops in its continuing form.
		if (N_AchieveManager.Instance.isHasBigWin())
		{
			sndPlayer.stopBGM();
		}
		else
		{
			sndPlayer.stopBGMContinue();
		}
		// Clearing isSpined makes the next spin request possible.
		isSpined = false;
		if (_espin == eSpin.FreeSpin)
		{
			objManager.setSpinBt(5);
		}
		else
		{
			objManager.setSpinBt(1);
		}
		// The achievement manager gets the total bet before the popup chain starts, and the chain
		// ends in OnAllAhieveOut.
		N_AchieveManager.Instance.totalBet = objManager.getTotalBet();
		N_AchieveManager.Instance.popNextAchieve();
	}

	private void ApiTimeBonusCallback(RESULT result, string text)
	{
		if (result == RESULT.SUCCESS)
		{
			Debug.Log($"CBApiTimeBonusCollect => {text}");
			JSONNode node = JSON.Parse(text);
			// Unparseable text ends the callback quietly.
			if (node == null)
			{
				return;
			}
			Debug.Log("EQManager::ReceiveApi Node:" + node.ToString());
			// Only PROC_STAT "00" has an effect: it registers the time bonus with its type and
			// remaining seconds unless the preference was set in the meantime. The other listed
			// codes do nothing.
			switch (node["Result"]["PROC_STAT"].Value)
			{
			case "00":
			{
				if (PlayerPrefs.HasKey("timebonus"))
				{
					break;
				}
				int p_type = node["List"]["BONUS_TYPE"].AsInt;
				int p_RemainTimeMax = node["List"]["REMAIN_SECOND"].AsInt;
				GameManager.Instance.RegisterTimeBonus(p_type, p_RemainTimeMax);
				break;
			}
			case "21":
				break;
			case "22":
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

	private IEnumerator OnCloseInfo(object packet)
	{
		MPSC_CONNECT_CLOSE_RES pck = packet as MPSC_CONNECT_CLOSE_RES;
		// Records the local and server totals before reconciling the top-menu money, leaving for
		// the lobby and stopping this behaviour's coroutines, including timers and the spin toast.
		GlobalData.tGAccountMoney = GlobalData.g_lTotAccount;
		GlobalData.tSTAccountMoney = pck.n64TotalAccount;
		GlobalData.updateTopMoneyWithServerTotal();
		NetworkManager.instance.OnGotoCasinoLobby();
		StopAllCoroutines();
		yield break;
	}

	private IEnumerator OnResBankrupt(object packet)
	{
		MPSC_BANKRUPT p_pck = packet as MPSC_BANKRUPT;
		Debug.Log("OnResBankrupt dwBankruptSeatMark:" + p_pck.dwBankruptSeatMark);
		PopupManager.Instance.ShowBankup();
		PopupManager.Instance.ShowOffer();
		// Keeps NetworkLock as it is for 2 seconds, then clears it.
		yield return new WaitForSeconds(2f);
		NetworkLock = false;
		yield break;
	}

	private IEnumerator OnResRStatusInfo(object packet)
	{
		MPSC_R_STATUS_INFO pck = packet as MPSC_R_STATUS_INFO;
		// Only status type 4 is handled. It carries jackpot data, which refreshes the top menu.
		if (pck.bType == 4)
		{
			AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().OnJackpotRenew(pck.n64Data);
			// The jackpot guide is set up once, with four total bets (line chip × 25), using the
			// fourth as the top tier. This needs n64BetChip from table info with at least four
			// entries.
			if (!isJackpotGuideShow)
			{
				long[] totalBets = new long[4];
				for (int i = 0; i < totalBets.Length; i++)
				{
					totalBets[i] = n64BetChip[i] * 25;
				}
				PopupManager.Instance.initJackpotGuide(0, null, pck.n64Data, totalBets[3], totalBets);
				PopupManager.Instance.setJackPotGuideMyPos(objManager.betTabObjs.SelectedIndex);
				isJackpotGuideShow = true;
			}
		}
		NetworkLock = false;
		yield break;
	}

	private IEnumerator OnStageClear(object packet)
	{
		// Releases a waitStageClear loop and lets the next spinContinue proceed.
		isStageClear = true;
		yield break;
	}

	private IEnumerator OnExtraGameResult(object packet)
	{
		MPSC_SL86_EXTRAGAME_RESULT pck = packet as MPSC_SL86_EXTRAGAME_RESULT;
		Debug.Log("MPSC_SL86_EXTRAGAME_RESULT pck.bType " + pck.bType);
		Debug.Log("MPSC_SL86_EXTRAGAME_RESULT pck.bType " + bFreeSpin_Count);
		Debug.Log("MPSC_SL86_EXTRAGAME_RESULT pck.bEarnFreeSpin " + pck.bEarnFreeSpin);
		// Type 1 ends a free-spin stage: the summary appears only when no free spins remain, and
		// the spin counter is reset after it is shown. Type 2 shows coins and closes unless a big
		// win is pending. Other types close right away.
		if (pck.bType == 1)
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
		else if (pck.bType == 2)
		{
			if (!N_AchieveManager.Instance.isHasBigWin())
			{
				Debug.Log("MPSC_SL86_EXTRAGAME_RESULT pck.bType aaaaaaaaaaaaaaa" + pck.bType);
				showCointEffect(pck.n64TotalEarnMoney);
				resultClose();
			}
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
		MPSC_SL86_BONUS_INFO pck = packet as MPSC_SL86_BONUS_INFO;
		// The bonus-game object handles the result, and the lock is released once it has the
		// packet.
		bonusGame.setResult(pck);
		NetworkLock = false;
		yield break;
	}

	private IEnumerator OnBonusGameCheckResult(object packet)
	{
		MPSC_SL86_BONUS_CHECK pck = packet as MPSC_SL86_BONUS_CHECK;
		bonusGame.setBonusCheck(pck);
		NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Identical to resultClose apart from its caller. On the first call it checks the level
	/// required for this game type. If the user is below that level, a popup that leads back to the
	/// lobby replaces the next achievement. Otherwise the check is not repeated.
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
						msgPop = PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.STRING_EVENT_OUT_MSG, item["usrLv"].Value), onEventOutMsgClose, false);
						return;
					}
					// Only the first entry matching the game type is checked; if no entry matches,
					// the check also counts as passed.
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
						msgPop = PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.STRING_EVENT_OUT_MSG, item["usrLv"].Value), onEventOutMsgClose, false);
						return;
					}
					break;
				}
			}
			isLockCheck = true;
		}
		N_AchieveManager.Instance.popNextAchieve();
	}

	public void bonusResultClose(long p_reward, int p_freeSpinCnt)
	{
		// Ends the bonus game by restoring the slot UI and reel state, and keeps the free-spin
		// count it granted.
		sndPlayer.stopBGM();
		bonusGame.gameObject.SetActive(false);
		scrTopMenu.TopUIShow(false);
		rillManager.isBonusActived = false;
		objManager.AllUIShow();
		Debug.Log("bonusResultClose " + p_freeSpinCnt);
		bonusFreeSpin = (byte)p_freeSpinCnt;
		// An empty request tells the server the bonus result was seen; it waits in the send queue
		// like other requests.
		MPCS_EMPTY emptyPck = new MPCS_EMPTY();
		emptyPck.HWord = FPPacketSL86.HPD_SL86;
		emptyPck.LWord = FPPacketSL86.MPCS_SL86_BONUS_RESULT_REQ_TAG;
		addSendPackQueue(emptyPck);
	}

	public void OnTopUIClose()
	{
	}

	private IEnumerator onSpinEndInterval(float p_time)
	{
		// Ends the spin after a delay in seconds.
		yield return new WaitForSeconds(p_time);
		onSpinEnd();
	}

	public void onEventOutMsgClose()
	{
		// Closes the level popup, leaves for the lobby and stops this behaviour's coroutines.
		UnityEngine.Object.Destroy(msgPop);
		NetworkManager.instance.OnGotoCasinoLobby();
		StopAllCoroutines();
	}

	public void addUserTutoArrow()
	{
		// Shown only to a player with no game points, once per run, because isTutorialActived is
		// static, and only while the arrow object still exists.
		if (AssignManager.Instance.gameLVTopUI.gamePoint <= 0 && !isTutorialActived && !(tutoBetArrowObj == null))
		{
			isTutorialActived = true;
			tutoBetArrowObj.SetActive(true);
		}
	}

	public void deleteTutoArrow()
	{
		if (tutoBetArrowObj != null)
		{
			// The arrow is destroyed and the reference nulled, so addUserTutoArrow has nothing
			// left to show.
			UnityEngine.Object.Destroy(tutoBetArrowObj);
			tutoBetArrowObj = null;
		}
	}

	/// <summary>
	/// Called when every achievement popup is gone. More pending achievements pop first and a
	/// parked payment runs next. Only after both does the table become idle: social points are
	/// applied, the win labels updated, and the next spin chosen.
	/// </summary>
	public void OnAllAhieveOut()
	{
		objManager.setBetListLock();
		objManager.setAutoSpinListLabel();
		if (N_AchieveManager.Instance.achieveCnt > 0)
		{
			N_AchieveManager.Instance.popNextAchieve();
			return;
		}
		if (paymentPacket != null)
		{
			gameStatus = eSLGameStatus.End;
			callOnePacketHandle(paymentPacket);
			return;
		}
		gameStatus = eSLGameStatus.End;
		if (socialPointPrePck != null)
		{
			StartCoroutine(handlerTable[typeof(MPSC_SL86_SOCIAL_INFO)](socialPointPrePck));
		}
		socialPointPrePck = null;
		// The total-win label animates only when it is visible, and neither label changes on a
		// zero result.
		if (totalWinchipUpdater.gameObject.activeSelf && resultGainMoney > 0)
		{
			totalWinchipUpdater.setLabelLongTextTween(resultGainMoney, 0f, 0.7f, false);
		}
		if (resultGainMoney > 0)
		{
			winchipUpdater.setLabelLongWithOrigin(resultGainMoney);
		}
		spinContinue();
	}

	/// <summary>
	/// Packets that the achievement manager hands back unhandled go to their registered handler
	/// right away.
	/// </summary>
	public void OnUnHandleAhieveOut(object pck)
	{
		callOnePacketHandle(pck);
	}
}
