/*
 * Runs one slot table scene. It queues server packets, drives each spin, and decides what the next
 * spin should be. OnPacket and OnQuickPacket queue received packets, and Update dispatches at most
 * one of them per frame through handlerTable to coroutine handlers. Outgoing requests wait in
 * sendPacketQueue and leave one per frame once a start-game packet has set isCanSendPacket. A spin
 * goes from spinClick, maxBetClick or auto spin through spin to sendSpinPacket, and the result
 * packet hands the outcome to the reels. onSpinEnd starts the N_AchieveManager chain, whose
 * all-out callback settles deferred payment and social packets and calls spinContinue to pick
 * re-spin, free spin or normal/auto mode. gameStatus, isStageClear, _espin and the spin counters
 * are shared across these steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SGSlotManager : MonoBehaviour
{
	/// <summary>
	/// Handlers are coroutines, so a handler can wait before finishing, as OnResBankrupt does
	/// before clearing NetworkLock.
	/// </summary>
	private delegate IEnumerator PacketHandler(object packet);

	/// <summary>
	/// The value chosen here decides which branch sendSpinPacket takes, and bActionType is sent as
	/// 0, 1 or 2 to match it.
	/// </summary>
	public enum eSpin
	{
		Normal = 0,
		FreeSpin = 1,
		ReSpin = 2
	}

	/// <summary>
	/// Keyed by the exact runtime type from GetType, so a packet whose type has no entry is dropped
	/// or logged rather than dispatched.
	/// </summary>
	private Dictionary<Type, PacketHandler> handlerTable;

	public static N_SoundPlayer sndPlayer = null;

	/// <summary>
	/// Filled by OnPacket and drained by Update only when quickPacketQueue is empty, one packet per
	/// frame, always under a lock on the queue itself.
	/// </summary>
	private Queue<object> packetQueue = new Queue<object>(64);

	private Queue<object> quickPacketQueue = new Queue<object>(64);

	private Queue<object> achieveQueue = new Queue<object>(64);

	/// <summary>
	/// Outgoing requests; Update sends at most one per frame and only while isCanSendPacket is
	/// true.
	/// </summary>
	private Queue<HS_PK_HEADER> sendPacketQueue = new Queue<HS_PK_HEADER>(64);

	/// <summary>
	/// False from the moment a spin request is queued until its result packet arrives; OnStartGame
	/// reconnects if a start packet comes while this is false.
	/// </summary>
	private bool isResultRecived = true;

	private bool networkLock = false;

	private SGSlotObjManager objManager;

	private SGSlotUserManager userInfoManager;

	public SGRillManager rillManager;

	public N_UITKTextNumUpdater winchipUpdater;

	public N_UITKTextNumUpdater totalWinchipUpdater;

	private PanelTopUIMenu scrTopMenu;

	public GameObject nguiTopAnchor;

	public MPSC_SL_OPTION_INFO slotOptionInfo;

	/// <summary>
	/// Set to Spin by spin() and to End by table info and when achievements run out; auto-spin
	/// start, social point display and payment display all check for End.
	/// </summary>
	private eSLGameStatus gameStatus;

	private int changeAccountNum;

	public uint dwTableActionID;

	/// <summary>
	/// -1 means no social round has been adopted; the next POINT_TIME packet adopts its index.
	/// </summary>
	private int nSocialIndex = -1;

	private byte _bFreeSpin_Count;

	private byte _bReSpin_Count;

	public eSpin _espin = eSpin.Normal;

	private int sentBetIndex;

	private bool _isStageClear;

	public byte bBonusStep;

	private bool isInited;

	private int _nowAutoSpinCnt;

	public tk2dTextMesh autoSpinCntTxt;

	private GameObject spinTimeMsgToast;

	private bool isAutoSpin;

	/// <summary>
	/// Counts spins sent in free-spin mode; the free-spin result popup shows it and it is then
	/// reset to zero.
	/// </summary>
	private byte bFreeSpinedCount;

	private byte bReSpinedCount;

	/// <summary>
	/// True from sending a spin request until onSpinEnd, so spin() does not queue a second request
	/// while one is outstanding.
	/// </summary>
	public bool isSpined;

	private long spinBetMoney;

	/// <summary>
	/// Free spins newly awarded by a result and not yet added to bFreeSpin_Count;
	/// showScatterInterval adds them and resets this.
	/// </summary>
	private byte freeSpinGet;

	public bool isBonusGameResult;

	private bool isCanSendPacket;

	/// <summary>
	/// Remaining seconds for a held POINT_TIME round, decremented once per second by timerMinus.
	/// </summary>
	private ushort wTimeForSocial;

	/// <summary>
	/// A POINT_TIME packet for a social index other than the current one, kept until that round can
	/// be shown.
	/// </summary>
	private MPSC_SL77_POINT_TIME pointTimePck = null;

	/// <summary>
	/// A SOCIAL_INFO packet that arrived while the index differed or the game was not at End; it is
	/// replayed when the game settles.
	/// </summary>
	private MPSC_SL77_SOCIAL_INFO socialPointPrePck = null;

	/// <summary>
	/// A POINT_PAYMENT packet deferred until achievements are done; OnAllAhieveOut and
	/// popNextAchieveQueue hand it back to its handler.
	/// </summary>
	private object paymentPacket = null;

	private long[] n64BetChip;

	/// <summary>
	/// Gain of the last result, added to the win labels once all achievements are out.
	/// </summary>
	private long resultGainMoney;

	private byte bWinningMode;

	public long lastBetMoney;

	public GameObject stopBt;

	public GameObject skipBt;

	/// <summary>
	/// A bankrupt packet that OnPacket holds instead of queuing; spinContinue dispatches it before
	/// picking the next mode, and a newer one overwrites an older one.
	/// </summary>
	private object bankrupPck;

	private bool isJackpotGuideShow;

	private long jackpotMoney;

	public SGBonusGame bonusGame;

	private GameObject msgPop;

	/// <summary>
	/// Once the level check in resultClose or freeSpinResultClose passes, it is skipped for the
	/// rest of the scene.
	/// </summary>
	private bool isLockCheck;

	private long bonusResult;

	/// <summary>
	/// Free spins the player won in the bonus game, recorded by bonusResultClose and awarded when
	/// the type 3 extra-game result arrives.
	/// </summary>
	private byte bonusFreeSpin;

	/// <summary>
	/// Static, so the tutorial arrow state survives a reload of this scene.
	/// </summary>
	public static bool isTutorialActived = false;

	public GameObject tutoBetArrowObj;

	private static MGASClient.MGASSetParam drc;

	private static Dictionary<string, int> drd;

	/// <summary>
	/// While true, Update still pumps and sends, but it does not dispatch any received packet; most
	/// handlers clear it when they finish.
	/// </summary>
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
	/// The setter mirrors the count to objManager, so objManager must already be set; Awake sets
	/// it.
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

	/// <summary>
	/// Every change, including the decrements during auto spin, updates the on-screen counter.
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
	/// Caches the managers; objManager must sit on the same GameObject. Awake runs before Start and
	/// before any packet handler, so the property setters can use these managers.
	/// </summary>
	private void Awake()
	{
		GlobalData.g_iMyUserNo = DataHelper.Instance().Find<UserNo>().userNo;
		objManager = GetComponent<SGSlotObjManager>();
		userInfoManager = UnityEngine.Object.FindObjectOfType<SGSlotUserManager>();
		rillManager = UnityEngine.Object.FindObjectOfType<SGRillManager>();
		sndPlayer = UnityEngine.Object.FindObjectOfType<N_SoundPlayer>();
		N_Utils.is4x3Resolution();
	}

	/// <summary>
	/// The handler table is built here; Unity calls Update only after Start, so the table exists
	/// before the first packet is dispatched. A sleepTimeout of -1 keeps the screen from dimming
	/// during play.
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
	/// The guard makes a second call harmless; without it, Dictionary.Add would throw on the
	/// duplicate keys.
	/// </summary>
	private void InitHandlerTable()
	{
		if (handlerTable != null)
		{
			return;
		}
		handlerTable = new Dictionary<Type, PacketHandler>();
		handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT), OnResChangeAccount);
		handlerTable.Add(typeof(MPSC_SL77_START_GAME), OnStartGame);
		handlerTable.Add(typeof(MPSC_SL77_TABLE_INFO), OnResTableInfo);
		handlerTable.Add(typeof(MPSC_SC_BETTING_CHIPS), OnResBettingChips);
		handlerTable.Add(typeof(MPSC_SL77_RESULT_INFO), OnResResultInfo);
		handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES), OnCloseInfo);
		handlerTable.Add(typeof(MPSC_BANKRUPT), OnResBankrupt);
		handlerTable.Add(typeof(MPSC_R_STATUS_INFO), OnResRStatusInfo);
		handlerTable.Add(typeof(MPSC_STAGE_CLEAR), OnStageClear);
		handlerTable.Add(typeof(MPSC_SL77_POINT_TIME), OnPointTime);
		handlerTable.Add(typeof(MPSC_SEAT_INFO), OnResSeatInfo);
		handlerTable.Add(typeof(MPSC_SEAT_DOWN3), OnResSitDown);
		handlerTable.Add(typeof(MPSC_SL77_SOCIAL_INFO), OnSocialInfo);
		handlerTable.Add(typeof(MPBT_MSG), OnSysMsg);
		handlerTable.Add(typeof(MPSC_SL77_POINT_PAYMENT), OnPointPayment);
		handlerTable.Add(typeof(MPSC_SL77_EXTRAGAME_RESULT), OnExtraGameResult);
		handlerTable.Add(typeof(MPSC_SL77_BONUS_RESULT), OnBonusGameResult);
		handlerTable.Add(typeof(MPSC_QUEST_COMPLETE), OnResQuestComplete);
		handlerTable.Add(typeof(MPSC_SL_OPTION_INFO), OnUserLevelLimit);
	}

	/// <summary>
	/// Stores the option packet, then asks objManager to refresh the bet list lock and the
	/// auto-spin labels; unlike most handlers, it leaves NetworkLock as it was.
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
	/// The packet carries deltas, which are added to the global totals rather than replacing them.
	/// </summary>
	private IEnumerator OnResChangeAccount(object packet)
	{
		MPSC_CHANGE_ACCOUNT pck = packet as MPSC_CHANGE_ACCOUNT;
		GlobalData.userTotalAccount += pck.n64DBAccount;
		GlobalData.userTotalPlayingAccount += pck.n64InplayMoney;
		GlobalData.updateTopMenuMoney();
		Debug.Log(changeAccountNum++ + " OnResChangeAccount " + pck.n64DBAccount + " " + pck.n64InplayMoney);
		NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Every start packet re-enables sending, but only the first one initializes the table. A later
	/// start packet that arrives while a spin result is still outstanding triggers a reconnect.
	/// </summary>
	private IEnumerator OnStartGame(object packet)
	{
		MPSC_SL77_START_GAME pck = packet as MPSC_SL77_START_GAME;
		if (!isResultRecived && isInited)
		{
			NetworkManager.instance.tryConnectToNowGame(true);
		}
		isCanSendPacket = true;
		if (isInited)
		{
			yield break;
		}
		isInited = true;
		dwTableActionID = pck.dwTableActionID;
		bFreeSpin_Count = pck.bFreeSpinCnt;
		bReSpin_Count = pck.bReSpinCnt;
		objManager.ballData = pck.bBallCount;
		objManager.setBetChipCurrent(pck.dwBetMoney);
		sentBetIndex = objManager.betTabObjs.SelectedIndex;
		addUserTutoArrow();
		Debug.Log("pck.bBonus  " + pck.bBonusStep);
		Debug.Log("OnStartGame bFreeSpin_Count " + bFreeSpin_Count);
		// Marking the stage clear first lets spinContinue go on at once instead of waiting for a
		// STAGE_CLEAR packet.
		isStageClear = true;
		// Pending free spins take priority over a pending bonus step; with neither, the game
		// enters normal play through spinContinue.
		if (bFreeSpin_Count > 0)
		{
			sndPlayer.playSound(11);
			spinContinue();
		}
		else if (pck.bBonusStep > 0)
		{
			bBonusStep = pck.bBonusStep;
			rillManager.isBonusGame = true;
			rillManager.showScatterSpin();
		}
		else
		{
			sndPlayer.playSound(11);
			spinContinue();
		}
		NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Polls each frame until a STAGE_CLEAR packet or another setter marks the stage clear, then
	/// calls spinContinue again.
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
	/// Waits four seconds and reads the bet chip at the moment of spinning, so a bet change during
	/// the wait is used.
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
	/// Checks in this order: an active bonus stops here, a pending bonus game shows the scatter, an
	/// uncleared stage waits, and a held bankrupt packet is dispatched. Then it picks re-spin over
	/// free spin over normal. The call that switches into a mode only changes the UI and does not
	/// spin; a spin happens on a later call while already in that mode.
	/// </summary>
	private void spinContinue()
	{
		Debug.Log("spinContinue ");
		if (rillManager.isBonusActived)
		{
			return;
		}
		if (rillManager.isBonusGame)
		{
			rillManager.showScatterSpin();
			return;
		}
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
		else if (bFreeSpin_Count > 0 || freeSpinGet > 0)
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
			// A non-zero value means the previous mode was a free spin or re-spin, so the UI is
			// switched back first; in normal mode, auto spin is checked instead.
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
		// Outside free-spin and re-spin modes, the line bet labels are reset with -1.
		if (_espin != eSpin.FreeSpin && _espin != eSpin.ReSpin)
		{
			objManager.setLineBetLabels(-1L);
		}
	}

	/// <summary>
	/// Example: with 2 free spins left and 3 awarded, the count becomes 5 after three seconds.
	/// spinInterval spins four seconds later, and freeSpinGet is cleared before that spin because
	/// spinInterval's first step is a wait.
	/// </summary>
	private IEnumerator showScatterInterval()
	{
		yield return new WaitForSeconds(3f);
		objManager.showYouHaveFreeSpin(freeSpinGet);
		bFreeSpin_Count += freeSpinGet;
		StartCoroutine(spinInterval());
		freeSpinGet = 0;
	}

	/// <summary>
	/// The counter is decremented before each spin and auto spin turns off at zero. Example:
	/// choosing 3 spins gives an immediate spin (3 to 2) in setAutoSpin, then spins at 2 to 1 and 1
	/// to 0 here, for three spins in all.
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
		if (isStageClear)
		{
			sndPlayer.playSound(1);
			objManager.autoSpinList.SetActive(true);
		}
	}

	/// <summary>
	/// The item name must be "autoSpin" followed by an integer index into autoSpinCnts; int.Parse
	/// throws FormatException otherwise.
	/// </summary>
	public void selectAutoSpin(tk2dUIItem p_item)
	{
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
			// Auto spin starts at once only when the game is idle and no free spins are pending;
			// otherwise the first auto spin waits for checkAutoSpin.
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
		sndPlayer.playSound(1);
		setAutoSpin(false);
	}

	/// <summary>
	/// The win label is cleared and the status set to Spin even when a request is already
	/// outstanding; in that case no second request is sent.
	/// </summary>
	public void spin()
	{
		winchipUpdater.setLabelLongWithOrigin(0L);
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
			UnityEngine.Object.Destroy(spinTimeMsgToast);
		}
	}

	/// <summary>
	/// If no result arrives within ten seconds, shows a network-condition toast and keeps it so
	/// stopSpinTimeToast or OnDestroy can remove it.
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

	/// <summary>
	/// Started by name because Unity can stop a coroutine by name only if it was started by name,
	/// which stopSpinTimeToast relies on.
	/// </summary>
	public void startSpinTimeToast()
	{
		stopSpinTimeToast();
		StartCoroutine("spinTimeCheck");
	}

	private void stopSpinTimeToast()
	{
		StopCoroutine("spinTimeCheck");
		if (spinTimeMsgToast != null)
		{
			// Fades any shown toast; DontRequireReceiver keeps SendMessage from logging an error
			// if the toast has no setFadeTime.
			spinTimeMsgToast.SendMessage("setFadeTime", 0, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Builds one select request; only normal spins cost money. Example: a bet of 100 on 20 lines
	/// deducts 2000 locally, so 5000 becomes 3000, and the same 2000 is added to the level points.
	/// Free spins and re-spins instead use one from their counter; a zero counter means the client
	/// is out of step with the server, so it reconnects.
	/// </summary>
	public IEnumerator sendSpinPacket()
	{
		if (N_GData.instance.isGameQuiting)
		{
			yield break;
		}
		MPCS_SL77_SELECT_REQ selectResPck = new MPCS_SL77_SELECT_REQ();
		selectResPck.HWord = FPPacketSL77.HPD_SL77;
		selectResPck.LWord = FPPacketSL77.MPCS_SL77_SELECT_REQ_TAG;
		Debug.Log("MPCS_SL77_SELECT_REQ sendSpinPacket ");
		startSpinTimeToast();
		PopupManager.Instance.hideJackpotGuide();
		long currentMoney = GlobalData.g_lGameMoney;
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
			currentMoney -= spinBetMoney * objManager.getSelectedLine();
			// Not enough money: the spin is abandoned, the spin UI is restored and auto spin is
			// cancelled. The store popup appears only when the selected bet is not the first tab.
			if (currentMoney < 0)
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
			else
			{
				objManager.lastBetIndex = objManager.findBetIndex(lastBetMoney);
				GlobalData.g_lFPPoint += spinBetMoney * objManager.getSelectedLine();
				AssignManager.Instance.gameLVTopUI.gamePoint += spinBetMoney * objManager.getSelectedLine();
				scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
				Debug.Log("spinBetMoney " + spinBetMoney);
				GlobalData.SetUserGameMoney(currentMoney);
			}
			break;
		case eSpin.FreeSpin:
			if (bFreeSpin_Count == 0)
			{
				NetworkManager.instance.tryConnectToNowGame(true);
				yield break;
			}
			bFreeSpinedCount++;
			bFreeSpin_Count--;
			objManager.setSpinBt(5);
			selectResPck.dwBetMoney = (uint)objManager.getBetChip();
			selectResPck.bActionType = 1;
			lastBetMoney = spinBetMoney;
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
			selectResPck.bActionType = 2;
			lastBetMoney = spinBetMoney;
			break;
		}
		// Reels start rolling before the server answers; OnResResultInfo later hands them the
		// outcome.
		rillManager.startRoll();
		scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(GlobalData.g_lTotAccount, 0.5f);
		selectResPck.dwTableActionID = dwTableActionID;
		selectResPck.wKeyIndex = 0;
		selectResPck.bRelay = 0;
		selectResPck.bPacketType = 0;
		// Queued rather than sent directly, so Update sends it on a later frame once sending is
		// allowed.
		addSendPackQueue(selectResPck);
		isResultRecived = false;
		isSpined = true;
		yield return 0;
	}

	/// <summary>
	/// Manual spins are accepted only outside auto spin and outside free-spin and re-spin modes.
	/// </summary>
	public void spinClick()
	{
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

	private IEnumerator popNextInterval(float p_time)
	{
		yield return new WaitForSeconds(p_time);
		N_AchieveManager.Instance.popNextAchieve();
	}

	/// <summary>
	/// Dispatches at most one packet from the given queue; a packet whose type has no handler is
	/// dropped without a log.
	/// </summary>
	public void popPacketQueue(Queue<object> packetQueue)
	{
		lock (packetQueue)
		{
			object packet = (packetQueue.Count <= 0) ? null : packetQueue.Dequeue();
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
	/// Dispatches immediately, bypassing the queues and NetworkLock.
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
	/// Settles the end of a spin in the same order as OnAllAhieveOut: queued achievements first,
	/// then a deferred payment, then deferred social info and the next spin.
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
				StartCoroutine(handlerTable[typeof(MPSC_SL77_SOCIAL_INFO)](socialPointPrePck));
			}
			socialPointPrePck = null;
			spinContinue();
		}
	}

	/// <summary>
	/// Achievement and extra-game packets go to N_AchieveManager, a bankrupt packet is held for
	/// spinContinue, and everything else waits in packetQueue.
	/// </summary>
	public void OnPacket(object pck)
	{
		Type type = pck.GetType();
		Debug.Log("OnPacket ####### " + type.ToString());
		if (typeof(MPSC_ACHIEVE_INFO) == type)
		{
			N_AchieveManager.Instance.addAchieve(pck);
		}
		else if (typeof(MPSC_SL77_EXTRAGAME_RESULT) == type)
		{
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

	/// <summary>
	/// Packets queued here are dispatched before any in packetQueue.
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
	/// Per frame: pump the network, send at most one request, then, unless locked, dispatch one
	/// quick packet or else one normal packet. Example: with 3 quick and 2 normal packets queued,
	/// they are handled over five frames, quick ones first.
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
				HS_PK_HEADER sendPck = (sendPacketQueue.Count <= 0) ? null : sendPacketQueue.Dequeue();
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
			object packet = (quickPacketQueue.Count <= 0) ? null : quickPacketQueue.Dequeue();
			if (packet != null)
			{
				Type type = packet.GetType();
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
			object packet = (packetQueue.Count <= 0) ? null : packetQueue.Dequeue();
			if (packet == null)
			{
				return;
			}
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

	/// <summary>
	/// Shows the coin effect only for a positive gain.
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
	/// Handles social round timing. A packet for the current index shows either the saved
	/// countdown, if it was held for this index, or the server time, and replays deferred social
	/// info. A packet for another index is held, with a local countdown starting from its time.
	/// </summary>
	private IEnumerator OnPointTime(object packet)
	{
		MPSC_SL77_POINT_TIME pck = packet as MPSC_SL77_POINT_TIME;
		StopCoroutine("timerMinus");
		if (nSocialIndex == -1)
		{
			nSocialIndex = pck.nSocialIndex;
		}
		if (nSocialIndex == pck.nSocialIndex)
		{
			if (pointTimePck != null && pointTimePck.nSocialIndex == pck.nSocialIndex)
			{
				objManager.socialTimer.setTimeText(wTimeForSocial, false);
				Debug.LogWarning("set before time " + pck.nSocialIndex + " Time:" + wTimeForSocial);
			}
			else
			{
				objManager.socialTimer.setTimeText(pck.wTime, false);
				Debug.LogWarning("set  time " + pck.nSocialIndex + " Time:" + pck.wTime);
			}
			if (socialPointPrePck != null)
			{
				StartCoroutine(handlerTable[typeof(MPSC_SL77_SOCIAL_INFO)](socialPointPrePck));
			}
			socialPointPrePck = null;
			// The held packet is kept and its countdown resumed only if it belongs to another
			// round; otherwise it has just been shown and is dropped.
			if (pointTimePck != null && pointTimePck.nSocialIndex != pck.nSocialIndex)
				StartCoroutine("timerMinus");
			else
				pointTimePck = null;
		}
		else
		{
			pointTimePck = pck;
			// Starting the timer before storing the time is harmless, because timerMinus waits one
			// second before its first decrement.
			StartCoroutine("timerMinus");
			wTimeForSocial = pck.wTime;
			Debug.Log("save time " + pck.nSocialIndex + " Time:" + pointTimePck);
		}
		yield break;
	}

	/// <summary>
	/// Runs until stopped by name in OnPointTime.
	/// </summary>
	private IEnumerator timerMinus()
	{
		while (true)
		{
			yield return new WaitForSeconds(1f);
			wTimeForSocial--;
		}
	}

	private IEnumerator OnResSeatInfo(object packet)
	{
		MPSC_SEAT_INFO pck = packet as MPSC_SEAT_INFO;
		userInfoManager.setSeatState(pck);
		yield break;
	}

	private IEnumerator OnResSitDown(object packet)
	{
		MPSC_SEAT_DOWN3 pck = packet as MPSC_SEAT_DOWN3;
		userInfoManager.addUserInfo(pck.cSeat, pck.rSeatData, true);
		yield break;
	}

	/// <summary>
	/// Points are shown only for the adopted social round once the spin has settled; otherwise the
	/// packet is kept for replay.
	/// </summary>
	private IEnumerator OnSocialInfo(object packet)
	{
		MPSC_SL77_SOCIAL_INFO pck = packet as MPSC_SL77_SOCIAL_INFO;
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
		MPBT_MSG pck = packet as MPBT_MSG;
		// Only message type 6, an emoticon for a seat, is acted on; other types are ignored.
		if (pck.bType == 6)
		{
			Debug.Log("Kestrel Emoticon ________________________________________ : " + pck.pMsg);
			Debug.Log("Kestrel Emoticon ________ " + pck.cSeat);
			userInfoManager.showEmoticon(pck.cSeat, pck.pMsg);
		}
		yield break;
	}

	public void OnClickEmoticon()
	{
		sndPlayer.playSound(1);
		PopupManager.Instance.ShowEmoticon();
	}

	/// <summary>
	/// Clears the table point and the 12 seat points and frees the social index, so a replayed held
	/// POINT_TIME is adopted as the new round.
	/// </summary>
	public void socialResultPopClose()
	{
		objManager.setSocialPoint(0L);
		long[] n64Points = new long[12];
		userInfoManager.setUsersSoclaiPoint(n64Points);
		nSocialIndex = -1;
		if (pointTimePck != null)
		{
			StartCoroutine(handlerTable[typeof(MPSC_SL77_POINT_TIME)].Invoke(pointTimePck));
		}
		if (gameStatus == eSLGameStatus.End)
		{
			N_AchieveManager.Instance.popNextAchieve();
		}
	}

	private IEnumerator OnPointPayment(object packet)
	{
		MPSC_SL77_POINT_PAYMENT pck = packet as MPSC_SL77_POINT_PAYMENT;
		// The social result is shown only when the spin has ended, no achievements are queued and
		// the UI is not changing; otherwise the packet waits in paymentPacket.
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

	/// <summary>
	/// Refreshes bet chips, seats and pay table. For a table info after initialization, the seat
	/// lookup waits one frame. The own seat is found by user number over all seats, with the last
	/// match kept; if it is missing, the seat and in-play money are reset.
	/// </summary>
	private IEnumerator OnResTableInfo(object packet)
	{
		MPSC_SL77_TABLE_INFO pck = packet as MPSC_SL77_TABLE_INFO;
		GlobalData.userTotalAccount = pck.n64DBAccount;
		nSocialIndex = -1;
		Debug.Log("nSocialIndex OnResTableInfo " + nSocialIndex + " DBAccount = " + pck.n64DBAccount);
		n64BetChip = pck.n64BetChip;
		objManager.socialTimer.maxTimeValue = pck.wSocialLimitTime;
		objManager.setBetChips(pck.n64BetChip);
		userInfoManager.addUsersInfo(pck.rSeatData);
		AndroidManager.Instance.sendBuyPacket();
		objManager.paytableInfo = pck.rPayTable;
		if (isInited)
		{
			yield return 0;
		}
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
		yield break;
	}

	private IEnumerator OnResBettingChips(object packet)
	{
		MPSC_SC_BETTING_CHIPS pck = packet as MPSC_SC_BETTING_CHIPS;
		objManager.setBetChips(pck.n64BetChip);
		NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Example: with 3 free spins left and the server reporting 5, freeSpinGet becomes 2. With none
	/// left, the count is set straight to 5 and nothing is announced.
	/// </summary>
	private void setFreeSpinGet(byte p_freeSpinCnt)
	{
		freeSpinGet = 0;
		freeSpinGet = (byte)(p_freeSpinCnt - bFreeSpin_Count);
		if (bFreeSpin_Count <= 0)
		{
			freeSpinGet = 0;
			bFreeSpin_Count = p_freeSpinCnt;
		}
	}

	/// <summary>
	/// Every result counts toward the level UI animation. Spin mode 3 ends the spin at once without
	/// the reels; any other mode records the awards and passes the result to the reels. The stage
	/// stays uncleared until a STAGE_CLEAR packet.
	/// </summary>
	private IEnumerator OnResResultInfo(object packet)
	{
		stopSpinTimeToast();
		AssignManager.Instance.gameLVTopUI.gameResultCnt++;
		if (AssignManager.Instance.gameLVTopUI.gameResultCnt >= AssignManager.Instance.gameLVTopUI.gameResultShowCnt)
		{
			AssignManager.Instance.gameLVTopUI.showAni();
			AssignManager.Instance.gameLVTopUI.gameResultCnt = 0;
		}
		MPSC_SL77_RESULT_INFO pck = packet as MPSC_SL77_RESULT_INFO;
		resultGainMoney = pck.n64GainMoney;
		isStageClear = false;
		isResultRecived = true;
		if (pck.bSpinMode == 3)
		{
			onSpinEnd();
		}
		else
		{
			setFreeSpinGet(pck.bFreeSpin_Count);
			bReSpin_Count = pck.bReSpin_Count;
			rillManager.setResult(pck);
		}
		// The table action ID from each result is sent back with the next spin request.
		dwTableActionID = pck.dwTableActionID;
		Debug.Log("pck.bFreeSpin_Count " + pck.bFreeSpin_Count);
		Debug.Log("bFreeSpin_Count " + bFreeSpin_Count);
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

	/// <summary>
	/// Requests the time bonus while no "timebonus" key is stored. The parameter callback returns
	/// false and adds no URI parameters when the user number is 0 or the login token is empty.
	/// Clearing isSpined allows the next spin request, and popNextAchieve starts the chain that
	/// ends in OnAllAhieveOut.
	/// </summary>
	public void onSpinEnd()
	{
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
		isSpined = false;
		objManager.setSpinBt(1);
		N_AchieveManager.Instance.totalBet = objManager.getTotalBet();
		N_AchieveManager.Instance.popNextAchieve();
	}

	/// <summary>
	/// Registers the time bonus only for a PROC_STAT of "00", and only if no "timebonus" key was
	/// stored in the meantime; every other status is ignored.
	/// </summary>
	private void ApiTimeBonusCallback(MGASClient.RESULT result, string text)
	{
		if (result == MGASClient.RESULT.SUCCESS)
		{
			Debug.Log($"CBApiTimeBonusCollect => {text}");
			SimpleJSON.JSONNode node = SimpleJSON.JSON.Parse(text);
			if (node != null)
			{
				Debug.Log("EQManager::ReceiveApi Node:" + node.ToString());
				switch (node["Result"]["PROC_STAT"].Value)
				{
				case "00":
					if (!PlayerPrefs.HasKey("timebonus"))
					{
						int bType = node["List"]["BONUS_TYPE"].AsInt;
						int p_time = node["List"]["REMAIN_SECOND"].AsInt;
						GameManager.Instance.RegisterTimeBonus(bType, p_time);
					}
					break;
				case "21":
				case "22":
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
	/// Records the client and server totals, then leaves for the lobby. StopAllCoroutines also ends
	/// timers, waits and this handler.
	/// </summary>
	private IEnumerator OnCloseInfo(object packet)
	{
		MPSC_CONNECT_CLOSE_RES pck = packet as MPSC_CONNECT_CLOSE_RES;
		GlobalData.tGAccountMoney = GlobalData.g_lTotAccount;
		GlobalData.tSTAccountMoney = pck.n64TotalAccount;
		GlobalData.updateTopMoneyWithServerTotal();
		NetworkManager.instance.OnGotoCasinoLobby();
		StopAllCoroutines();
		yield break;
	}

	/// <summary>
	/// Keeps NetworkLock unchanged for two seconds after the popups appear before clearing it.
	/// </summary>
	private IEnumerator OnResBankrupt(object packet)
	{
		MPSC_BANKRUPT pck = packet as MPSC_BANKRUPT;
		Debug.Log("OnResBankrupt dwBankruptSeatMark:" + pck.dwBankruptSeatMark);
		PopupManager.Instance.ShowBankup();
		PopupManager.Instance.ShowOffer();
		yield return new WaitForSeconds(2f);
		NetworkLock = false;
		yield break;
	}

	private IEnumerator OnResRStatusInfo(object packet)
	{
		MPSC_R_STATUS_INFO pck = packet as MPSC_R_STATUS_INFO;
		// Type 4 carries a jackpot amount, which is ignored while a bonus is active. The guide is
		// set up once and needs table info with at least four bet chips, because index 3 is read.
		if (pck.bType == 4 && !rillManager.isBonusActived)
		{
			AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().OnJackpotRenew(pck.n64Data);
			if (!isJackpotGuideShow)
			{
				PopupManager.Instance.initJackpotGuide(0, null, pck.n64Data, n64BetChip[3], n64BetChip);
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

	/// <summary>
	/// Type 2 shows the re-spin summary and type 1 the free-spin summary, each resetting its spin
	/// count. Type 3 awards the bonus game's free spins, unless a big win is pending. Any other
	/// type closes the result straight away.
	/// </summary>
	private IEnumerator OnExtraGameResult(object packet)
	{
		MPSC_SL77_EXTRAGAME_RESULT pck = packet as MPSC_SL77_EXTRAGAME_RESULT;
		Debug.Log("MPSC_SL77_EXTRAGAME_RESULT pck.bType " + pck.bType);
		if (pck.bType == 2)
		{
			objManager.showReSpinResult(bReSpinedCount, pck.n64TotalEarnMoney, resultClose);
			bReSpinedCount = 0;
		}
		else if (pck.bType == 1)
		{
			objManager.showFreeSpinResult(bFreeSpinedCount, pck.n64TotalEarnMoney, freeSpinResultClose);
			bFreeSpinedCount = 0;
		}
		else if (pck.bType == 3)
		{
			if (!N_AchieveManager.Instance.isHasBigWin())
			{
				setFreeSpinGet(bonusFreeSpin);
				showCointEffect(pck.n64TotalEarnMoney);
				objManager.showBonusResult(bonusFreeSpin, pck.n64TotalEarnMoney, resultClose);
			}
		}
		else
		{
			resultClose();
		}
		NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Hides the top UI and hands the packet to the bonus game, starting at the bonus step given by
	/// the server.
	/// </summary>
	private IEnumerator OnBonusGameResult(object packet)
	{
		MPSC_SL77_BONUS_RESULT pck = packet as MPSC_SL77_BONUS_RESULT;
		scrTopMenu.TopUIHide(true);
		bonusGame.gameObject.SetActive(value: true);
		bonusGame.setPck(pck);
		bonusGame.setStep(pck.bonusInfo.bBonusStep);
		NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// For the current game type, a player below the required level gets a popup, and the
	/// achievement chain stops there; closing the popup leaves for the lobby. Once the check
	/// passes, later calls skip it.
	/// </summary>
	public void freeSpinResultClose()
	{
		sndPlayer.playSound(11);
		if (!isLockCheck)
		{
			foreach (SimpleJSON.JSONNode item in N_GData.instance.gameOpenConditionByUserLv)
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

	/// <summary>
	/// Same level gate as freeSpinResultClose, without the sound.
	/// </summary>
	public void resultClose()
	{
		if (!isLockCheck)
		{
			foreach (SimpleJSON.JSONNode item in N_GData.instance.gameOpenConditionByUserLv)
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

	/// <summary>
	/// Restores the UI, records the bonus free spins for the type 3 extra-game result, and queues
	/// an empty bonus-result request.
	/// </summary>
	public void bonusResultClose(long p_reward, int p_freeSpinCnt)
	{
		scrTopMenu.TopUIShow(false);
		rillManager.isBonusActived = false;
		objManager.AllUIShow();
		Debug.Log("bonusResultClose " + p_freeSpinCnt);
		bonusFreeSpin = (byte)p_freeSpinCnt;
		MPCS_EMPTY emptyPck = new MPCS_EMPTY();
		emptyPck.HWord = FPPacketSL77.HPD_SL77;
		emptyPck.LWord = FPPacketSL77.MPCS_SL77_BONUS_RESULT_REQ_TAG;
		addSendPackQueue(emptyPck);
		bonusResult = p_reward;
	}

	public void OnTopUIClose()
	{
	}

	/// <summary>
	/// Calls onSpinEnd after the given delay.
	/// </summary>
	private IEnumerator onSpinEndInterval(float p_time)
	{
		yield return new WaitForSeconds(p_time);
		onSpinEnd();
	}

	/// <summary>
	/// Closes the level popup, leaves for the lobby and stops this object's coroutines.
	/// </summary>
	public void onEventOutMsgClose()
	{
		UnityEngine.Object.Destroy(msgPop);
		NetworkManager.instance.OnGotoCasinoLobby();
		StopAllCoroutines();
	}

	/// <summary>
	/// Shown only before any game points exist and only once. After deleteTutoArrow destroys the
	/// arrow, the null check keeps this from doing anything.
	/// </summary>
	public void addUserTutoArrow()
	{
		if (AssignManager.Instance.gameLVTopUI.gamePoint <= 0 && !isTutorialActived && !(tutoBetArrowObj == null))
		{
			isTutorialActived = true;
			tutoBetArrowObj.SetActive(true);
		}
	}

	public void deleteTutoArrow()
	{
		if ((bool)tutoBetArrowObj)
		{
			UnityEngine.Object.Destroy(tutoBetArrowObj);
			tutoBetArrowObj = null;
		}
	}

	/// <summary>
	/// Called when N_AchieveManager has no more achievements to show. Remaining achievements are
	/// popped first, then a deferred payment is handled. Only when neither exists does it settle
	/// social info, add resultGainMoney to the win labels and move on to the next spin.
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
				StartCoroutine(handlerTable[typeof(MPSC_SL77_SOCIAL_INFO)](socialPointPrePck));
			}
			socialPointPrePck = null;
			if (totalWinchipUpdater.gameObject.activeSelf)
			{
				totalWinchipUpdater.setLabelLongTextTween(totalWinchipUpdater.originalValue + resultGainMoney, 0f, 0.7f, false);
			}
			winchipUpdater.setLabelLongWithOrigin(resultGainMoney);
			spinContinue();
		}
	}

	/// <summary>
	/// Packets the achievement manager does not handle are dispatched immediately, bypassing the
	/// queues and NetworkLock.
	/// </summary>
	public void OnUnHandleAhieveOut(object pck)
	{
		callOnePacketHandle(pck);
	}
}
