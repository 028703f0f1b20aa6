/*
 * Runs a networked slot-machine table scene by turning incoming server packets into game state,
 * reel animation and popups, and by sending spin requests back. NetworkManager hands packets to
 * OnPacket or OnQuickPacket, which queue them (bankrupt and achievement packets are routed
 * elsewhere). Update then dispatches at most one queued packet per frame, through a table that
 * maps each packet type to a coroutine handler. A spin runs spin, then sendSpinPacket, then
 * OnResResultInfo, then onSpinEnd, then money wheel or achievement popups, and finally
 * OnAllAhieveOut or popNextAchieveQueue, which set gameStatus to End and call spinContinue to
 * choose a free spin, an auto spin or idle. Payment, social and bankrupt packets that arrive
 * mid-spin are parked in fields and replayed once the table is idle.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EQManager : MonoBehaviour
{
	/// <summary>
	/// Maps each packet's runtime type to its handler coroutine; filled once by InitHandlerTable
	/// from Start, and packets whose type is missing here are logged or dropped by the dispatchers.
	/// </summary>
	private Dictionary<Type, EQManager.PacketHandler> handlerTable;

	/// <summary>
	/// While true, Update leaves both queues untouched; handlers clear it when they finish.
	/// </summary>
	private bool networkLock;

	private EQObjManager objManager;

	private EQUserManager userInfoManager;

	private EQBGScaler bgScaler;

	public N_UITKTextNumUpdater earnMoney;

	public N_UITKTextNumUpdater winchipUpdater;

	public static N_SoundPlayer sndPlayer;

	private PanelTopUIMenu scrTopMenu;

	public GameObject nguiTopAnchor;

	public MPSC_SL_OPTION_INFO slotOptionInfo;

	private eSLGameStatus gameStatus;

	/// <summary>
	/// Normal packets from OnPacket, drained one per frame by Update after the quick queue; every
	/// access is wrapped in a lock on the queue object.
	/// </summary>
	private Queue<object> packetQueue = new Queue<object>(64);

	/// <summary>
	/// Drained ahead of packetQueue, so a waiting quick packet delays normal packets by at least
	/// one frame.
	/// </summary>
	private Queue<object> quickPacketQueue = new Queue<object>(64);

	/// <summary>
	/// Drained only through popNextAchieveQueue, which consults it before a deferred payment.
	/// </summary>
	private Queue<object> achieveQueue = new Queue<object>(64);

	private int changeAccountNum;

	/// <summary>
	/// Taken from the start-game and result packets and echoed in every select request.
	/// </summary>
	private uint dwTableActionID;

	/// <summary>
	/// Social round index; -1 means none is active, so the next point-time packet adopts its own
	/// index.
	/// </summary>
	private int nSocialIndex;

	private byte _bFreeSpin_Count;

	/// <summary>
	/// Current spin mode, switched by spinContinue according to the remaining free spins.
	/// </summary>
	public EQManager.eSpin _espin;

	/// <summary>
	/// Bet tab index captured when a spin is sent; MoneyEffect indexes n64BetChip with it, and
	/// index 0 suppresses the store popup when funds run short.
	/// </summary>
	private int sentBetIndex;

	private bool _isStageClear;

	private int _nowAutoSpinCnt;

	public tk2dTextMesh autoSpinCntTxt;

	public EQRillManager rillManager;

	private GameObject spinTimeMsgToast;

	/// <summary>
	/// Set after a select request is sent and cleared in onSpinEnd, so a second send before the
	/// result ends is ignored.
	/// </summary>
	private bool isSpined;

	private bool isAutoSpin;

	/// <summary>
	/// Counts free-spin requests sent; shown in the free-spin result popup and then zeroed.
	/// </summary>
	private byte bFreeSpinedCount;

	public EQDoubleUp doubleUpObj;

	/// <summary>
	/// Free spins just won on the money wheel, announced once by spinContinue before it is reset to
	/// 0.
	/// </summary>
	private byte freeSpinGet;

	public EQMoneyWheel moneyWheel;

	/// <summary>
	/// Seconds left on a social countdown, decremented once per second by timerMinus.
	/// </summary>
	private ushort wTimeForSocial;

	/// <summary>
	/// Point-time packet held for a social index other than the active one; replayed when the
	/// social result popup closes.
	/// </summary>
	private MPSC_SL65_POINT_TIME pointTimePck;

	/// <summary>
	/// Social info held until the table is idle with a matching index; replayed when a spin
	/// finishes or a point-time packet is handled.
	/// </summary>
	private MPSC_SL65_SOCIAL_INFO socialPointPrePck;

	/// <summary>
	/// Point-payment packet held until gameStatus is End and no achievements are queued.
	/// </summary>
	private object paymentPacket;

	private long[] n64BetChip;

	/// <summary>
	/// Set from each result; a value of 3 or more makes the money wheel appear and resets it to 0.
	/// </summary>
	public int moneyWheelCnt;

	private long resultGainMoney;

	private byte bWinningMode;

	public long lastBetMoney;

	public GameObject stopBt;

	public EQAniCon eqAniCon;

	/// <summary>
	/// Bankrupt packet held by OnPacket instead of queued; spinContinue handles it before starting
	/// the next spin.
	/// </summary>
	private object bankrupPck;

	private bool isJackpotGuideShow;

	private long jackpotMoney;

	private GameObject msgPop;

	/// <summary>
	/// Set once the level requirement in freeSpinResultClose has been passed, so the check runs
	/// only until it succeeds.
	/// </summary>
	private bool isLockCheck;

	public EQManager()
	{
	}

	/// <summary>
	/// The early return lets this run more than once, since Dictionary.Add throws on a duplicate
	/// key.
	/// </summary>
	private void InitHandlerTable()
	{
		if (this.handlerTable != null)
		{
			return;
		}
		this.handlerTable = new Dictionary<Type, EQManager.PacketHandler>();
		this.handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT), new EQManager.PacketHandler(this.OnResChangeAccount));
		this.handlerTable.Add(typeof(MPSC_SL65_START_GAME), new EQManager.PacketHandler(this.OnStartGame));
		this.handlerTable.Add(typeof(MPSC_SL65_TABLE_INFO), new EQManager.PacketHandler(this.OnResTableInfo));
		this.handlerTable.Add(typeof(MPSC_SC_BETTING_CHIPS), new EQManager.PacketHandler(this.OnResBettingChips));
		this.handlerTable.Add(typeof(MPSC_SL65_RESULT_INFO), new EQManager.PacketHandler(this.OnResResultInfo));
		this.handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES), new EQManager.PacketHandler(this.OnCloseInfo));
		this.handlerTable.Add(typeof(MPSC_BANKRUPT), new EQManager.PacketHandler(this.OnResBankrupt));
		this.handlerTable.Add(typeof(MPSC_R_STATUS_INFO), new EQManager.PacketHandler(this.OnResRStatusInfo));
		this.handlerTable.Add(typeof(MPSC_STAGE_CLEAR), new EQManager.PacketHandler(this.OnStageClear));
		this.handlerTable.Add(typeof(MPSC_SL65_POINT_TIME), new EQManager.PacketHandler(this.OnPointTime));
		this.handlerTable.Add(typeof(MPSC_SEAT_INFO), new EQManager.PacketHandler(this.OnResSeatInfo));
		this.handlerTable.Add(typeof(MPSC_SEAT_DOWN3), new EQManager.PacketHandler(this.OnResSitDown));
		this.handlerTable.Add(typeof(MPSC_SL65_SOCIAL_INFO), new EQManager.PacketHandler(this.OnSocialInfo));
		this.handlerTable.Add(typeof(MPBT_MSG), new EQManager.PacketHandler(this.OnSysMsg));
		this.handlerTable.Add(typeof(MPSC_SL65_POINT_PAYMENT), new EQManager.PacketHandler(this.OnPointPayment));
		this.handlerTable.Add(typeof(MPSC_SL65_EXTRAGAME_RESULT), new EQManager.PacketHandler(this.OnExtraGameResult));
		this.handlerTable.Add(typeof(MPSC_QUEST_COMPLETE), new EQManager.PacketHandler(this.OnResQuestComplete));
		this.handlerTable.Add(typeof(MPSC_SL65_DOUBLE_BONUS_RES), new EQManager.PacketHandler(this.OnResDoubleUp));
		this.handlerTable.Add(typeof(MPSC_SL65_MONEYWHEEL_RES), new EQManager.PacketHandler(this.OnResMoneyWheel));
		this.handlerTable.Add(typeof(MPSC_SL_OPTION_INFO), new EQManager.PacketHandler(this.OnUserLevelLimit));
	}

	private bool NetworkLock
	{
		get
		{
			return this.networkLock;
		}
		set
		{
			this.networkLock = value;
		}
	}

	/// <summary>
	/// Finds the sibling managers and adjusts layout: on a 4:3 screen only the earn-money label
	/// moves, otherwise the double-up and money-wheel objects are shrunk and moved.
	/// </summary>
	private void Awake()
	{
		GlobalData.g_iMyUserNo = DataHelper.Instance().Find<UserNo>().userNo;
		this.bgScaler = UnityEngine.Object.FindObjectOfType<EQBGScaler>();
		this.objManager = base.GetComponent<EQObjManager>();
		this.userInfoManager = UnityEngine.Object.FindObjectOfType<EQUserManager>();
		EQManager.sndPlayer = UnityEngine.Object.FindObjectOfType<N_SoundPlayer>();
		if (N_Utils.is4x3Resolution())
		{
			this.earnMoney.transform.localPosition = new Vector3(this.earnMoney.transform.localPosition.x, -3f, this.earnMoney.transform.localPosition.z);
		}
		else
		{
			this.doubleUpObj.transform.localScale = this.doubleUpObj.transform.localScale * 0.93f;
			this.doubleUpObj.transform.localPosition = new Vector3(this.doubleUpObj.transform.localPosition.x, 0.9f, this.doubleUpObj.transform.localPosition.z);
			this.moneyWheel.transform.localScale = this.moneyWheel.transform.localScale * 0.75f;
			this.moneyWheel.transform.localPosition += Vector3.down * 0.6f;
		}
	}

	/// <summary>
	/// Builds the handler table, hooks the achievement callbacks that end a spin, keeps the screen
	/// awake (-1 is Unity's never-sleep value) and moves the shared top menu under this scene's
	/// anchor.
	/// </summary>
	private void Start()
	{
		Time.timeScale = 1f;
		AudioManager.Instance.SetBGM(3, false);
		SceneManager.Instance.SetSceneObject(base.gameObject);
		this.InitHandlerTable();
		N_AchieveManager.Instance.initAchieveManager();
		N_AchieveManager.Instance.achieveAllOutCallBack = new N_AchieveManager.AchieveAllOutCallBack(this.OnAllAhieveOut);
		N_AchieveManager.Instance.unHandleAchieveOutCallBack = new N_AchieveManager.UnHandleAchieveOutCallback(this.OnUnHandleAhieveOut);
		Screen.sleepTimeout = -1;
		AssignManager.Instance.goPanelTopMenu.transform.parent = this.nguiTopAnchor.transform;
		this.scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
		this.scrTopMenu.Init(base.gameObject);
		PopupManager.Instance.ClearLoading();
	}

	/// <summary>
	/// Stores the option packet and refreshes the bet and auto-spin lists from it; unlike most
	/// handlers it leaves NetworkLock alone.
	/// </summary>
	private IEnumerator OnUserLevelLimit(object packet)
	{
		Debug.LogWarning("OnUserLevelLimit");
		this.slotOptionInfo = (packet as MPSC_SL_OPTION_INFO);
		this.objManager.setBetListLock();
		this.objManager.setAutoSpinListLabel();
		yield break;
	}

	/// <summary>
	/// Adds the packet's amounts as deltas to the running totals rather than replacing them; the
	/// counter in the log is post-incremented, so the first line shows 0.
	/// </summary>
	private IEnumerator OnResChangeAccount(object packet)
	{
		MPSC_CHANGE_ACCOUNT pck = packet as MPSC_CHANGE_ACCOUNT;
		GlobalData.userTotalAccount += pck.n64DBAccount;
		GlobalData.userTotalPlayingAccount += pck.n64InplayMoney;
		GlobalData.updateTopMenuMoney();
		Debug.Log(string.Concat(new object[]
		{
			this.changeAccountNum++,
			" OnResChangeAccount ",
			pck.n64DBAccount,
			" ",
			pck.n64InplayMoney
		}));
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// The setter also copies the value to objManager.freeSpinCnt so the display follows every
	/// change.
	/// </summary>
	public byte bFreeSpin_Count
	{
		get
		{
			return this._bFreeSpin_Count;
		}
		set
		{
			this._bFreeSpin_Count = value;
			this.objManager.freeSpinCnt = this.bFreeSpin_Count;
		}
	}

	private bool isStageClear
	{
		get
		{
			return this._isStageClear;
		}
		set
		{
			this._isStageClear = value;
		}
	}

	/// <summary>
	/// Syncs the action id, free-spin count and bet with the server, then marks the stage clear so
	/// spinContinue proceeds at once instead of waiting.
	/// </summary>
	private IEnumerator OnStartGame(object packet)
	{
		MPSC_SL65_START_GAME pck = packet as MPSC_SL65_START_GAME;
		this.dwTableActionID = pck.dwTableActionID;
		this.bFreeSpin_Count = pck.bFreeSpinCnt;
		this.objManager.setBetChipCurrent(pck.dwBetMoney);
		this.sentBetIndex = this.objManager.betTabObjs.SelectedIndex;
		if (GlobalData.userVipLv >= 2)
		{
			QuestManager.Instance.CheckCompleteQuest(94, 1);
		}
		this.isStageClear = true;
		this.spinContinue();
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Polls once per frame until a start-game or stage-clear packet sets isStageClear, then
	/// resumes the spin flow.
	/// </summary>
	private IEnumerator waitStageClear()
	{
		while (!this.isStageClear)
		{
			yield return 0;
		}
		this.spinContinue();
		yield break;
	}

	/// <summary>
	/// Gives the free-spin announcement four seconds on screen before the spin is sent.
	/// </summary>
	private IEnumerator spinInterval()
	{
		yield return new WaitForSeconds(4f);
		this.spin();
		yield break;
	}

	/// <summary>
	/// Decides what follows a finished spin. For example, with 5 free spins while in Normal mode it
	/// switches to FreeSpin, announces 5 and spins after 4 seconds, and later calls spin at once.
	/// With auto spin and a count of 1, the count drops to 0, one more spin is sent, and auto spin
	/// is then switched off.
	/// </summary>
	private void spinContinue()
	{
		Debug.Log("spinContinue ");
		if (!this.isStageClear)
		{
			base.StartCoroutine(this.waitStageClear());
			return;
		}
		// A held bankrupt packet is handled before any further spin is started.
		if (this.bankrupPck != null)
		{
			this.callOnePacketHandle(this.bankrupPck);
			this.bankrupPck = null;
		}
		if (this.bFreeSpin_Count > 0)
		{
			this.objManager.setSpinBt(3);
			this.objManager.setActiveGameTypeBts(false);
			if (this._espin != EQManager.eSpin.FreeSpin)
			{
				this._espin = EQManager.eSpin.FreeSpin;
				this.objManager.showYouHaveFreeSpin(this.bFreeSpin_Count);
				base.StartCoroutine(this.spinInterval());
				return;
			}
			if (this.freeSpinGet > 0)
			{
				this.objManager.showYouHaveFreeSpin(this.freeSpinGet);
				base.StartCoroutine(this.spinInterval());
				this.freeSpinGet = 0;
				return;
			}
			this.spin();
		}
		else
		{
			this.objManager.setActiveGameTypeBts(true);
			if (this._espin != EQManager.eSpin.Normal)
			{
				this._espin = EQManager.eSpin.Normal;
			}
			this.objManager.setSpinBt(0);
			this.objManager.betBt.SetActive(true);
			if (this.isAutoSpin)
			{
				this.nowAutoSpinCnt--;
				this.spin();
				if (this.nowAutoSpinCnt <= 0)
				{
					this.setAutoSpin(false, 0);
				}
			}
		}
	}

	public void showAutoSpinList()
	{
		EQManager.sndPlayer.playSound(1);
		this.objManager.autoSpinList.SetActive(true);
	}

	/// <summary>
	/// The item name minus "autoSpin" must parse as an index into autoSpinCnts, so "autoSpin2"
	/// selects entry 2; int.Parse throws on any other remainder.
	/// </summary>
	public void selectAutoSpin(tk2dUIItem p_item)
	{
		int autoSpinIndex = int.Parse(p_item.name.Replace("autoSpin", string.Empty));
		this.setAutoSpin(true, this.objManager.autoSpinCnts[autoSpinIndex]);
		this.objManager.autoSpinList.SetActive(false);
	}

	/// <summary>
	/// Starts spinning at once only when the table is idle and has no free spins; otherwise the
	/// count is only stored and spinContinue uses it up after each spin.
	/// </summary>
	private void setAutoSpin(bool p_isAuto, int p_autoSpinCnt = 0)
	{
		if (p_isAuto)
		{
			this.isAutoSpin = true;
			this.objManager.setAutoSpin(1);
			this.nowAutoSpinCnt = p_autoSpinCnt;
			if (this.gameStatus == eSLGameStatus.End && this.bFreeSpin_Count == 0)
			{
				this.nowAutoSpinCnt--;
				this.spin();
				if (this.nowAutoSpinCnt <= 0)
				{
					this.setAutoSpin(false, 0);
				}
			}
		}
		else
		{
			this.objManager.setAutoSpin(0);
			this.isAutoSpin = false;
		}
	}

	public void autoSpinOff()
	{
		EQManager.sndPlayer.playSound(2);
		this.setAutoSpin(false, 0);
	}

	/// <summary>
	/// The setter also writes the count to the on-screen label.
	/// </summary>
	private int nowAutoSpinCnt
	{
		get
		{
			return this._nowAutoSpinCnt;
		}
		set
		{
			this._nowAutoSpinCnt = value;
			this.autoSpinCntTxt.text = this._nowAutoSpinCnt.ToString();
		}
	}

	/// <summary>
	/// Clears the win label and marks the table as spinning before the request coroutine runs.
	/// </summary>
	public void spin()
	{
		this.objManager.doubleUpBt.gameObject.SetActive(false);
		this.winchipUpdater.setLabelLongWithOrigin(0L);
		this.gameStatus = eSLGameStatus.Spin;
		base.StartCoroutine(this.sendSpinPacket());
	}

	private void OnDestroy()
	{
		if (this.spinTimeMsgToast != null)
		{
			UnityEngine.Object.Destroy(this.spinTimeMsgToast);
		}
	}

	/// <summary>
	/// Shows a network-condition toast if no result arrives within 10 seconds; it is started by
	/// name so stopSpinTimeToast can cancel it with StopCoroutine(string).
	/// </summary>
	private IEnumerator spinTimeCheck()
	{
		if (this.spinTimeMsgToast != null)
		{
			UnityEngine.Object.Destroy(this.spinTimeMsgToast);
		}
		yield return new WaitForSeconds(10f);
		this.spinTimeMsgToast = PopupManager.Instance.showToastMsg(StringPack.STRING_CHECK_NET_CONDITION, 10000f, 1000);
		yield break;
	}

	private void startSpinTimeToast()
	{
		this.stopSpinTimeToast();
		base.StartCoroutine("spinTimeCheck");
	}

	/// <summary>
	/// Cancels the pending toast, and tells one already shown to fade with a zero fade time.
	/// </summary>
	private void stopSpinTimeToast()
	{
		base.StopCoroutine("spinTimeCheck");
		if (this.spinTimeMsgToast != null)
		{
			this.spinTimeMsgToast.SendMessage("setFadeTime", 0, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Builds and sends one select request unless the game is quitting or a request is already in
	/// flight. Normal spins are charged locally in advance, and free spins are sent with bType 1 at
	/// no cost.
	/// </summary>
	public IEnumerator sendSpinPacket()
	{
		if (N_GData.instance.isGameQuiting)
		{
			yield break;
		}
		if (this.isSpined)
		{
			yield break;
		}
		MPCS_SL65_SELECT_REQ selectResPck = new MPCS_SL65_SELECT_REQ();
		selectResPck.HWord = FPPacketSL65.HPD_SL65;
		selectResPck.LWord = FPPacketSL65.MPCS_SL65_SELECT_REQ_TAG;
		this.startSpinTimeToast();
		PopupManager.Instance.hideJackpotGuide();
		long lGameMoney = GlobalData.g_lGameMoney;
		switch (this._espin)
		{
		case EQManager.eSpin.Normal:
			this.objManager.setSpinBt(1);
			this.sentBetIndex = this.objManager.betTabObjs.SelectedIndex;
			selectResPck.dwBetMoney = (uint)this.objManager.getBetChip();
			this.lastBetMoney = this.objManager.getBetChip();
			selectResPck.bType = 0;
			// Cost is bet chip times selected lines; for example, a bet of 100 on 30 lines with
			// 2500 in hand leaves -500, so the spin is cancelled and the table returns to idle
			// with auto spin off.
			lGameMoney -= this.objManager.getBetChip() * this.objManager.getSelectedLine();
			if (lGameMoney < 0L)
			{
				Debug.LogWarning("Error not Money");
				this.stopSpinTimeToast();
				if (this.sentBetIndex != 0)
				{
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_STORE_GETCHIP, new OnCBEvent(PopupManager.Instance.ShowStore), false);
				}
				this.gameStatus = eSLGameStatus.End;
				this.nowAutoSpinCnt = 0;
				this.objManager.setSpinBt(0);
				this.objManager.betBt.SetActive(true);
				this.isAutoSpin = false;
				yield break;
			}
			// The stake is added to the experience points and level gauge at the same moment the
			// money is deducted.
			GlobalData.g_lFPPoint += this.objManager.getBetChip() * this.objManager.getSelectedLine();
			AssignManager.Instance.gameLVTopUI.gamePoint += this.objManager.getBetChip() * this.objManager.getSelectedLine();
			this.scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
			GlobalData.SetUserGameMoney(lGameMoney);
			break;
		case EQManager.eSpin.FreeSpin:
			this.bFreeSpinedCount += 1;
			this.objManager.setSpinBt(3);
			selectResPck.dwBetMoney = (uint)this.objManager.getBetChip();
			this.lastBetMoney = this.objManager.getBetChip();
			selectResPck.bType = 1;
			break;
		}
		this.objManager.betBt.SetActive(false);
		this.rillManager.startRoll();
		this.scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(GlobalData.g_lTotAccount, 0.5f);
		selectResPck.bSpinMode = this.objManager.getSpinMode();
		selectResPck.dwTableActionID = this.dwTableActionID;
		selectResPck.wKeyIndex = 0;
		selectResPck.bRelay = 0;
		selectResPck.bPacketType = 0;
		NetworkManager.SendPacketToGame(selectResPck);
		// Set only after sending, so every early exit above leaves new spins possible.
		this.isSpined = true;
		yield return 0;
		yield break;
	}

	/// <summary>
	/// Manual spins are ignored while auto spin or free spins are running.
	/// </summary>
	public void spinClick()
	{
		if (this.isAutoSpin)
		{
			return;
		}
		if (this._espin != EQManager.eSpin.Normal)
		{
			return;
		}
		EQManager.sndPlayer.playSound(1);
		this.spin();
	}

	private IEnumerator OnResQuestComplete(object packet)
	{
		MPSC_QUEST_COMPLETE pck = packet as MPSC_QUEST_COMPLETE;
		Debug.Log("Quest Complete Packet : " + (int)pck.wQuestInx);
		QuestManager.Instance.RegisterCompleteQuest(pck.wQuestInx);
		QuestManager.Instance.CheckShowCompleteQuest();
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Restores the UI after double-up and shows its outcome as the win amount.
	/// </summary>
	public void onDoubleUpClose(long p_result)
	{
		this.objManager.AllUIShow();
		this.bgScaler.setCurrentMode();
		this.objManager.doubleUpBt.gameObject.SetActive(false);
		this.winchipUpdater.setLabelLongWithOrigin(p_result);
	}

	private IEnumerator OnResDoubleUp(object packet)
	{
		MPSC_SL65_DOUBLE_BONUS_RES pck = packet as MPSC_SL65_DOUBLE_BONUS_RES;
		Debug.Log("OnResDoubleUp  : " + pck.bResult);
		this.doubleUpObj.setResult(pck);
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Adds the wheel's free spins to the counter and keeps them in freeSpinGet for a one-time
	/// announcement, then pops the next achievement after 1.1 seconds.
	/// </summary>
	public void onMoneyWheelClose(MPSC_SL65_MONEYWHEEL_RES pck)
	{
		this.objManager.AllUIShow();
		this.bgScaler.setCurrentMode();
		this.bFreeSpin_Count += pck.bFreespinCnt;
		this.freeSpinGet = pck.bFreespinCnt;
		if (this.freeSpinGet > 0)
		{
			QuestManager.Instance.CheckCompleteQuest(89, 1);
		}
		base.StartCoroutine(this.popNextInterval(1.1f));
	}

	private IEnumerator popNextInterval(float p_time)
	{
		yield return new WaitForSeconds(p_time);
		N_AchieveManager.Instance.popNextAchieve();
		yield break;
	}

	private IEnumerator OnResMoneyWheel(object packet)
	{
		MPSC_SL65_MONEYWHEEL_RES pck = packet as MPSC_SL65_MONEYWHEEL_RES;
		Debug.Log("OnResMoneyWheel  : " + pck.bResult);
		this.moneyWheel.setMoneyWheel(pck);
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Dequeues at most one packet and runs its handler; an empty queue does nothing and an
	/// unregistered type is dropped without a log.
	/// </summary>
	public void popPacketQueue(Queue<object> packetQueue)
	{
		lock (packetQueue)
		{
			object obj = (packetQueue.Count <= 0) ? null : packetQueue.Dequeue();
			if (obj != null)
			{
				Type type = obj.GetType();
				if (this.handlerTable.ContainsKey(type))
				{
					base.StartCoroutine(this.handlerTable[type](obj));
				}
			}
		}
	}

	/// <summary>
	/// Runs a single packet through the handler table outside the queues; p_packet must be non-null
	/// because GetType is called on it.
	/// </summary>
	public void callOnePacketHandle(object p_packet)
	{
		Type type = p_packet.GetType();
		if (this.handlerTable.ContainsKey(type))
		{
			base.StartCoroutine(this.handlerTable[type](p_packet));
		}
	}

	/// <summary>
	/// Plays the reel's money-wheel animation for 1.5 seconds before showing the wheel and hiding
	/// the rest of the UI.
	/// </summary>
	private IEnumerator moneyWheelShowInterval()
	{
		this.rillManager.hideAllPayline();
		this.rillManager.hideAllMark();
		this.rillManager.showAllMoneyWheelActiveAni();
		yield return new WaitForSeconds(1.5f);
		this.moneyWheel.gameObject.SetActive(true);
		this.objManager.AllUIHide();
		yield break;
	}

	/// <summary>
	/// Chooses the next step after a spin in priority order: money wheel, queued achievement, held
	/// payment, then held social info followed by spinContinue.
	/// </summary>
	public void popNextAchieveQueue()
	{
		if (this.moneyWheelCnt >= 3)
		{
			this.moneyWheelCnt = 0;
			base.StartCoroutine(this.moneyWheelShowInterval());
			return;
		}
		if (this.achieveQueue.Count > 0)
		{
			this.popPacketQueue(this.achieveQueue);
			return;
		}
		if (this.paymentPacket != null)
		{
			this.gameStatus = eSLGameStatus.End;
			this.callOnePacketHandle(this.paymentPacket);
			return;
		}
		this.gameStatus = eSLGameStatus.End;
		if (this.socialPointPrePck != null)
		{
			base.StartCoroutine(this.handlerTable[typeof(MPSC_SL65_SOCIAL_INFO)](this.socialPointPrePck));
		}
		this.socialPointPrePck = null;
		this.spinContinue();
	}

	/// <summary>
	/// Achievement and extra-game results go to the achievement manager and a bankrupt packet is
	/// parked, so none of these passes through the handler table here.
	/// </summary>
	public void OnPacket(object pck)
	{
		Type type = pck.GetType();
		Debug.Log("OnPacket ####### " + type.ToString());
		if (typeof(MPSC_ACHIEVE_INFO) == type)
		{
			N_AchieveManager.Instance.addAchieve(pck);
		}
		else if (typeof(MPSC_SL65_EXTRAGAME_RESULT) == type)
		{
			N_AchieveManager.Instance.addAchieve(pck);
		}
		else if (typeof(MPSC_BANKRUPT) == type)
		{
			this.bankrupPck = pck;
		}
		else
		{
			lock (this.packetQueue)
			{
				this.packetQueue.Enqueue(pck);
			}
		}
	}

	public void OnQuickPacket(object pck)
	{
		lock (this.quickPacketQueue)
		{
			this.quickPacketQueue.Enqueue(pck);
		}
	}

	/// <summary>
	/// Polls the network first, then handles at most one packet per frame. A quick packet ends the
	/// frame even if its type has no handler, and normal packets run only when the quick queue is
	/// empty.
	/// </summary>
	private void Update()
	{
		if (NetworkManager.instance)
		{
			NetworkManager.instance.PopPacket();
		}
		if (!this.NetworkLock)
		{
			lock (this.quickPacketQueue)
			{
				object quickPacket = (this.quickPacketQueue.Count <= 0) ? null : this.quickPacketQueue.Dequeue();
				if (quickPacket != null)
				{
					Type quickPacketType = quickPacket.GetType();
					if (this.handlerTable.ContainsKey(quickPacketType))
					{
						Debug.Log("Quick Packet Queue Deque! " + quickPacketType.Name);
						base.StartCoroutine(this.handlerTable[quickPacketType](quickPacket));
					}
					return;
				}
			}
			lock (this.packetQueue)
			{
				object packet = (this.packetQueue.Count <= 0) ? null : this.packetQueue.Dequeue();
				if (packet == null)
				{
					return;
				}
				Type packetType = packet.GetType();
				if (this.handlerTable.ContainsKey(packetType))
				{
					Debug.Log("Packet Queue Deque! " + packetType.Name);
					base.StartCoroutine(this.handlerTable[packetType](packet));
				}
				else
				{
					Debug.Log("Received Game Packet, but Not handled. " + packet.GetType().Name);
				}
			}
		}
	}

	/// <summary>
	/// Amounts of zero or less show no coin effect.
	/// </summary>
	public void showCointEffect(long p_gainMoney)
	{
		if (p_gainMoney <= 0L)
		{
			return;
		}
		CPopupManager.Instance.showEarnMoneyCoinEff(p_gainMoney, 0L, this.objManager.getTotalBet());
	}

	/// <summary>
	/// Total bet is the chip at the sent bet index times 30 lines; a chip of 100 gives 3000. The
	/// playing total is raised at once, the top menu catches up after 1 second, and the label hides
	/// 1.5 seconds later.
	/// </summary>
	private IEnumerator MoneyEffect(long earn)
	{
		PassCoin coin = new PassCoin();
		coin.lEarn = earn;
		coin.lTotalBet = this.objManager.n64BetChip[this.sentBetIndex] * 30L;
		this.scrTopMenu.CoinAnimation(coin, false);
		this.earnMoney.gameObject.SetActive(true);
		this.earnMoney.longValue = 0L;
		this.earnMoney.originalValue = 0L;
		this.earnMoney.setLabelLongTextTween(earn, 0f, 0.7f, false);
		GlobalData.userTotalPlayingAccount += earn;
		yield return new WaitForSeconds(1f);
		GlobalData.updateTopMenuMoney();
		yield return new WaitForSeconds(1.5f);
		this.earnMoney.gameObject.SetActive(false);
		yield return new WaitForSeconds(1.3f);
		yield break;
	}

	public void setEarnMoney()
	{
	}

	/// <summary>
	/// Runs until stopped by name; OnPointTime stops it before restarting it, so only one countdown
	/// is active.
	/// </summary>
	private IEnumerator timerMinus()
	{
		while (true)
		{
			yield return new WaitForSeconds(1f);
			this.wTimeForSocial -= 1;
		}
	}

	/// <summary>
	/// When the packet's index matches the active social round, it shows either the locally counted
	/// time (if a packet for that index was saved) or the server's time. It then flushes held
	/// social info and either restarts the countdown for another saved index or drops the saved
	/// packet. A packet for a different index is saved and counted down locally.
	/// </summary>
	private IEnumerator OnPointTime(object packet)
	{
		MPSC_SL65_POINT_TIME pck = packet as MPSC_SL65_POINT_TIME;
		base.StopCoroutine("timerMinus");
		if (this.nSocialIndex == -1)
		{
			this.nSocialIndex = pck.nSocialIndex;
		}
		if (this.nSocialIndex == pck.nSocialIndex)
		{
			if (this.pointTimePck != null && pointTimePck.nSocialIndex == pck.nSocialIndex)
			{
				this.objManager.socialTimer.setTimeText((long)((ulong)this.wTimeForSocial), false);
				Debug.Log(string.Concat(new object[]
				{
					"set before time ",
					pck.nSocialIndex,
					" Time:",
					this.wTimeForSocial
				}));
			}
			else
			{
				this.objManager.socialTimer.setTimeText((long)((ulong)pck.dwTime), false);
				Debug.Log(string.Concat(new object[]
				{
					"set  time ",
					pck.nSocialIndex,
					" Time:",
					pck.dwTime
				}));
			}
			if (this.socialPointPrePck != null)
			{
				base.StartCoroutine(this.handlerTable[typeof(MPSC_SL65_SOCIAL_INFO)](this.socialPointPrePck));
			}
			this.socialPointPrePck = null;
			if (pointTimePck != null && pointTimePck.nSocialIndex != pck.nSocialIndex)
				StartCoroutine("timerMinus");
			else
				this.pointTimePck = null;
		}
		else
		{
			this.pointTimePck = pck;
			base.StartCoroutine("timerMinus");
			this.wTimeForSocial = pck.dwTime;
			Debug.Log(string.Concat(new object[]
			{
				"save time ",
				pck.nSocialIndex,
				" Time:",
				this.pointTimePck
			}));
		}
		yield break;
	}

	private IEnumerator OnResSeatInfo(object packet)
	{
		MPSC_SEAT_INFO pck = packet as MPSC_SEAT_INFO;
		this.userInfoManager.setSeatState(pck);
		yield break;
	}

	private IEnumerator OnResSitDown(object packet)
	{
		MPSC_SEAT_DOWN3 pck = packet as MPSC_SEAT_DOWN3;
		this.userInfoManager.addUserInfo(pck.cSeat, pck.rSeatData, true);
		yield break;
	}

	/// <summary>
	/// Applied only when the index matches and the table is idle; otherwise it is held (replacing
	/// any earlier one) until popNextAchieveQueue, OnAllAhieveOut or OnPointTime replays it.
	/// </summary>
	private IEnumerator OnSocialInfo(object packet)
	{
		MPSC_SL65_SOCIAL_INFO pck = packet as MPSC_SL65_SOCIAL_INFO;
		if (pck.nSocialIndex == this.nSocialIndex && this.gameStatus == eSLGameStatus.End)
		{
			this.objManager.setSocialPoint(pck.n64TablePoint);
			this.userInfoManager.setUsersSoclaiPoint(pck.n64UserPoint);
			this.socialPointPrePck = null;
		}
		else
		{
			this.socialPointPrePck = pck;
		}
		yield break;
	}

	/// <summary>
	/// Only message type 6 is acted on, shown as an emoticon at the sender's seat.
	/// </summary>
	private IEnumerator OnSysMsg(object packet)
	{
		MPBT_MSG pck = packet as MPBT_MSG;
		if (pck.bType == 6)
		{
			Debug.Log("Robin Emoticon ________________________________________ : " + pck.pMsg);
			this.userInfoManager.showEmoticon(pck.cSeat, pck.pMsg);
		}
		yield break;
	}

	public void OnClickEmoticon()
	{
		PopupManager.Instance.ShowEmoticon();
	}

	/// <summary>
	/// Resetting the index to -1 lets the replayed point-time packet adopt its own index as the new
	/// active round.
	/// </summary>
	public void socialResultPopClose()
	{
		this.nSocialIndex = -1;
		if (this.pointTimePck != null)
		{
			base.StartCoroutine(this.handlerTable[typeof(MPSC_SL65_POINT_TIME)](this.pointTimePck));
		}
		if (this.gameStatus == eSLGameStatus.End)
		{
			this.spinContinue();
		}
	}

	/// <summary>
	/// Shown at once only when idle with no queued achievements; otherwise it is held until the
	/// achievement flow replays it.
	/// </summary>
	private IEnumerator OnPointPayment(object packet)
	{
		MPSC_SL65_POINT_PAYMENT pck = packet as MPSC_SL65_POINT_PAYMENT;
		if (this.gameStatus == eSLGameStatus.End && this.achieveQueue.Count == 0)
		{
			this.userInfoManager.showSocialResult(pck);
			this.paymentPacket = null;
		}
		else
		{
			this.paymentPacket = packet;
		}
		this.networkLock = false;
		yield break;
	}

	/// <summary>
	/// Initializes the table from the server. A running social timer sets the active index, bet
	/// chips and seats are loaded, and the player's seat is looked up by user number; for example,
	/// a match at rSeatData[2] makes the seat 2 and loads that seat's in-play money.
	/// </summary>
	private IEnumerator OnResTableInfo(object packet)
	{
		MPSC_SL65_TABLE_INFO pck = packet as MPSC_SL65_TABLE_INFO;
		GlobalData.userTotalAccount = pck.n64DBAccount;
		if (pck.wTimeForSocial > 0)
		{
			this.nSocialIndex = pck.nSocialIndex;
		}
		else
		{
			this.nSocialIndex = -1;
		}
		Debug.Log(string.Concat(new object[]
		{
			"nSocialIndex OnResTableInfo ",
			this.nSocialIndex,
			" DBAccount = ",
			pck.n64DBAccount
		}));
		this.n64BetChip = pck.n64BetChip;
		this.objManager.socialTimer.maxTimeValue = (long)((ulong)pck.wSocialLimitTime);
		this.objManager.socialTimer.setTimeText((long)((ulong)pck.wTimeForSocial), false);
		this.objManager.setBetChips(pck.n64BetChip);
		this.userInfoManager.addUsersInfo(pck.rSeatData);
		if (GlobalData.g_bMySeat >= 0)
		{
			bool found = false;
			for (int i = 0; i < pck.rSeatData.Length; i++)
			{
				if (pck.rSeatData[i].nUserNo == GlobalData.g_iMyUserNo)
				{
					found = true;
					GlobalData.userTotalPlayingAccount = pck.rSeatData[i].n64InplayMoney;
					if ((int)GlobalData.g_bMySeat != i)
					{
						GlobalData.g_bMySeat = (sbyte)i;
					}
				}
			}
			// If the saved seat is missing from the table, it is cleared and in-play money set to
			// 0.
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
		AndroidManager.Instance.sendBuyPacket();
		this.gameStatus = eSLGameStatus.End;
		this.NetworkLock = false;
		yield break;
	}

	private IEnumerator OnResBettingChips(object packet)
	{
		MPSC_SC_BETTING_CHIPS pck = packet as MPSC_SC_BETTING_CHIPS;
		this.objManager.setBetChips(pck.n64BetChip);
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Records the spin outcome for onSpinEnd and the reels. Clearing isStageClear makes the next
	/// spinContinue wait for a stage-clear packet.
	/// </summary>
	private IEnumerator OnResResultInfo(object packet)
	{
		this.stopSpinTimeToast();
		// The level animation plays every gameResultShowCnt results, and then the counter
		// restarts.
		AssignManager.Instance.gameLVTopUI.gameResultCnt++;
		if (AssignManager.Instance.gameLVTopUI.gameResultCnt >= AssignManager.Instance.gameLVTopUI.gameResultShowCnt)
		{
			AssignManager.Instance.gameLVTopUI.showAni();
			AssignManager.Instance.gameLVTopUI.gameResultCnt = 0;
		}
		this.freeSpinGet = 0;
		MPSC_SL65_RESULT_INFO pck = packet as MPSC_SL65_RESULT_INFO;
		this.moneyWheel.wheelMode = pck.bSpinMode;
		this.moneyWheelCnt = (int)pck.bMoneyWheelCnt;
		this.resultGainMoney = pck.n64GainMoney;
		this.isStageClear = false;
		this.bFreeSpin_Count = pck.bFreeSpin_Count;
		this.rillManager.setResult(pck);
		this.dwTableActionID = pck.dwTableActionID;
		Debug.Log("bFreeSpin_Count " + this.bFreeSpin_Count);
		this.NetworkLock = false;
		yield break;
	}

	public void clickSkip()
	{
		this.rillManager.skip();
	}

	public void clickStopBt()
	{
		this.stopBt.SetActive(false);
		EQManager.sndPlayer.playSound(2);
		this.rillManager.rillStop();
	}

	/// <summary>
	/// The win leaves the shown playing total while it is staked in double-up; onDoubleUpClose then
	/// shows the returned result.
	/// </summary>
	public void onClickDoubleUp()
	{
		GlobalData.userTotalPlayingAccount -= this.winchipUpdater.originalValue;
		GlobalData.updateTopMenuMoney();
		this.doubleUpObj.winMoney = this.winchipUpdater.originalValue;
		this.objManager.AllUIHide();
		this.bgScaler.setBothMode();
		this.doubleUpObj.gameObject.SetActive(true);
	}

	/// <summary>
	/// Called when the reels stop. It requests a time bonus unless one is already stored, updates
	/// the experience displays and re-enables spin requests. It then shows the money wheel if three
	/// or more were counted, otherwise it starts the achievement popups.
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
			})).SetCallback(new MGASClient.MGASCallback(this.ApiTimeBonusCallback)));
		}
		// Quest 87 is checked only when the spin paid and the wheel mode equals 17.
		if (this.resultGainMoney > 0L && this.moneyWheel.wheelMode == 17)
		{
			QuestManager.Instance.CheckCompleteQuest(87, 1);
		}
		AssignManager.Instance.gameLVTopUI.updateGage();
		this.scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
		this.objManager.setSpinBt(1);
		this.isSpined = false;
		if (this.moneyWheelCnt >= 3)
		{
			this.moneyWheelCnt = 0;
			base.StartCoroutine(this.moneyWheelShowInterval());
		}
		else
		{
			N_AchieveManager.Instance.totalBet = this.objManager.getTotalBet();
			N_AchieveManager.Instance.popNextAchieve();
		}
		this.eqAniCon.queenSetBasic();
	}

	/// <summary>
	/// Only status "00" acts: it registers the bonus type and remaining seconds, unless the
	/// preference key appeared in the meantime. A null parse result or any other status does
	/// nothing.
	/// </summary>
	private void ApiTimeBonusCallback(MGASClient.RESULT result, string text)
	{
		if (result == MGASClient.RESULT.SUCCESS)
		{
			Debug.Log(string.Format("CBApiTimeBonusCollect => {0}", text));
			SimpleJSON.JSONNode jsonNode = SimpleJSON.JSON.Parse(text);
			if (jsonNode == null)
			{
				return;
			}
			Debug.Log("EQManager::ReceiveApi Node:" + jsonNode.ToString());
			string value = jsonNode["Result"]["PROC_STAT"].Value;
			switch (value)
			{
			case "00":
			{
				if (PlayerPrefs.HasKey("timebonus"))
				{
					return;
				}
				int i = jsonNode["List"]["BONUS_TYPE"].AsInt;
				int seconds = jsonNode["List"]["REMAIN_SECOND"].AsInt;
				GameManager.Instance.RegisterTimeBonus(i, seconds);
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
		else
		{
			this.FailedCBApiTimeBonus();
		}
	}

	private void FailedCBApiTimeBonus()
	{
		Debug.Log("FailedCBApiTimeBonusInfo");
	}

	/// <summary>
	/// Snapshots the local and server totals for the lobby, returns there, and stops every
	/// coroutine on this object.
	/// </summary>
	private IEnumerator OnCloseInfo(object packet)
	{
		MPSC_CONNECT_CLOSE_RES pck = packet as MPSC_CONNECT_CLOSE_RES;
		GlobalData.tGAccountMoney = GlobalData.g_lTotAccount;
		GlobalData.tSTAccountMoney = pck.n64TotalAccount;
		GlobalData.updateTopMoneyWithServerTotal();
		NetworkManager.instance.OnGotoCasinoLobby();
		base.StopAllCoroutines();
		yield break;
	}

	/// <summary>
	/// Waits 2 seconds after the bankrupt and offer popups before releasing NetworkLock.
	/// </summary>
	private IEnumerator OnResBankrupt(object packet)
	{
		MPSC_BANKRUPT pck = packet as MPSC_BANKRUPT;
		Debug.Log("OnResBankrupt dwBankruptSeatMark:" + pck.dwBankruptSeatMark);
		PopupManager.Instance.ShowBankup();
		PopupManager.Instance.ShowOffer();
		yield return new WaitForSeconds(2f);
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Type 4 updates the jackpot. The guide is initialized only once and reads n64BetChip[3], so
	/// table info with at least four chips must have arrived first.
	/// </summary>
	private IEnumerator OnResRStatusInfo(object packet)
	{
		MPSC_R_STATUS_INFO pck = packet as MPSC_R_STATUS_INFO;
		if (pck.bType == 4)
		{
			AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().OnJackpotRenew(pck.n64Data);
			if (!this.isJackpotGuideShow)
			{
				PopupManager.Instance.initJackpotGuide(0, null, pck.n64Data, this.n64BetChip[3], this.n64BetChip);
				PopupManager.Instance.setJackPotGuideMyPos(this.objManager.betTabObjs.SelectedIndex);
				this.isJackpotGuideShow = true;
			}
			this.JackpotMoney = pck.n64Data;
		}
		this.NetworkLock = false;
		yield break;
	}

	public long JackpotMoney
	{
		get
		{
			return this.jackpotMoney;
		}
		set
		{
			this.jackpotMoney = value;
		}
	}

	private IEnumerator OnStageClear(object packet)
	{
		this.isStageClear = true;
		yield break;
	}

	/// <summary>
	/// Shows how many free spins were played and their total; the counter resets for the next run
	/// of free spins.
	/// </summary>
	private IEnumerator OnExtraGameResult(object packet)
	{
		MPSC_SL65_EXTRAGAME_RESULT pck = packet as MPSC_SL65_EXTRAGAME_RESULT;
		this.objManager.showFreeSpinResult(this.bFreeSpinedCount, pck.n64TotalEarnMoney, new ObjectCallBack(this.freeSpinResultClose));
		this.bFreeSpinedCount = 0;
		this.NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Checks the current game type against its required user level. If the player is below it, a
	/// popup that leads back to the lobby is shown and achievements stop. If the player meets it,
	/// or no entry matches the game type, the check is marked done.
	/// </summary>
	public void freeSpinResultClose()
	{
		if (!this.isLockCheck)
		{
			foreach (SimpleJSON.JSONNode jsonNode in N_GData.instance.gameOpenConditionByUserLv)
			{
				if (jsonNode["gameType"].AsInt == (int)LobbyManager.Instance.bGameType)
				{
					if ((int)GlobalData.g_bLevel < jsonNode["usrLv"].AsInt)
					{
						this.msgPop = PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.STRING_EVENT_OUT_MSG, jsonNode["usrLv"].Value), new OnCBEvent(this.onEventOutMsgClose), false);
						return;
					}
					break;
				}
			}
			this.isLockCheck = true;
		}
		N_AchieveManager.Instance.popNextAchieve();
	}

	public void onEventOutMsgClose()
	{
		UnityEngine.Object.Destroy(this.msgPop);
		NetworkManager.instance.OnGotoCasinoLobby();
		base.StopAllCoroutines();
	}

	/// <summary>
	/// Runs once no achievements remain. It pops any new ones first, then a held payment, and
	/// otherwise ends the spin: it flushes social info, shows the win and calls spinContinue.
	/// </summary>
	public void OnAllAhieveOut()
	{
		this.objManager.setBetListLock();
		this.objManager.setAutoSpinListLabel();
		if (N_AchieveManager.Instance.achieveCnt > 0)
		{
			N_AchieveManager.Instance.popNextAchieve();
		}
		else if (this.paymentPacket != null)
		{
			this.gameStatus = eSLGameStatus.End;
			this.callOnePacketHandle(this.paymentPacket);
		}
		else
		{
			this.gameStatus = eSLGameStatus.End;
			if (this.socialPointPrePck != null)
			{
				base.StartCoroutine(this.handlerTable[typeof(MPSC_SL65_SOCIAL_INFO)](this.socialPointPrePck));
			}
			this.socialPointPrePck = null;
			this.winchipUpdater.setLabelLongWithOrigin(this.resultGainMoney);
			this.spinContinue();
		}
	}

	public void OnUnHandleAhieveOut(object pck)
	{
		this.callOnePacketHandle(pck);
	}

	public enum eSpin
	{
		Normal,
		FreeSpin
	}

	/// <summary>
	/// Handler signature shared by every entry in handlerTable; each handler is started as a
	/// coroutine.
	/// </summary>
	private delegate IEnumerator PacketHandler(object packet);
}
