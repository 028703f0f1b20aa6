/*
 * Server packets enter through OnPacket or OnQuickPacket into locked queues, and Update hands at
 * most one per frame to the coroutine that handlerTable maps to its type. A spin runs from
 * spinClick, maxBetClick or spinContinue through spin to sendSpinPacket. That method charges a
 * normal spin, starts the reels and sends the request, and isSpined then blocks another until
 * onSpinEnd. A result is handed to rillManager and clears isStageClear; when the reels end,
 * onSpinEnd pops the achieves, whose end (OnAllAhieveOut) calls spinContinue. spinContinue then
 * picks the bonus, free spins, auto spin or plain betting. gameStatus tells the social and payment
 * handlers whether to apply a packet now or hold it for later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Scene manager of the trick-or-treat machine (SL70): it takes the game server's packets one per
/// frame, sends the spins, and moves the round on from result to free spins, bonus and auto spin.
/// </summary>
public class TOTSlotManager : MonoBehaviour
{
	/// <summary>
	/// A Normal spin is charged from the local money; a FreeSpin uses up one of bFreeSpin_Count
	/// instead.
	/// </summary>
	public enum eSpin
	{
		Normal,
		FreeSpin
	}

	/// <summary>
	/// Each handler is a coroutine, so one can wait (OnResBankrupt waits 2 s) without holding up
	/// Update.
	/// </summary>
	private delegate IEnumerator PacketHandler(object packet);

	/// <summary>
	/// Static and set in Awake from the scene's N_SoundPlayer.
	/// </summary>
	public static N_SoundPlayer sndPlayer = null;

	/// <summary>
	/// Maps a packet's runtime type to its coroutine handler.
	/// </summary>
	private Dictionary<Type, PacketHandler> handlerTable;
	private bool networkLock;
	/// <summary>
	/// Both queues are only read or written inside a lock on the queue itself.
	/// </summary>
	private Queue<object> packetQueue = new Queue<object>(64);
	private Queue<object> quickPacketQueue = new Queue<object>(64);

	private TOTSlotObjManager objManager;
	private TOTSlotUserManager userInfoManager;
	public TOTRillManager rillManager;
	public TOTBonusGame bonusGame;
	public N_UITKTextNumUpdater winchipUpdater;
	public MPSC_SL_OPTION_INFO slotOptionInfo;
	public eSpin _espin;
	public GameObject stopBt;
	public GameObject skipBt;
	public GameObject nguiTopAnchor;
	public tk2dTextMesh autoSpinCntTxt;
	/// <summary>
	/// Taken from each start and result packet and sent back in the next select request.
	/// </summary>
	public uint dwTableActionID;
	public long lastBetMoney;

	private PanelTopUIMenu scrTopMenu;
	private eSLGameStatus gameStatus;
	private int nSocialIndex;
	/// <summary>
	/// _bFreeSpin_Count holds the free spins left, freeSpinGet holds newly won ones not yet added,
	/// and bFreeSpinedCount counts spins played in the current free run.
	/// </summary>
	private byte _bFreeSpin_Count;
	private byte freeSpinGet;
	private byte bFreeSpinedCount;
	/// <summary>
	/// isStageClear gates spinContinue until MPSC_STAGE_CLEAR arrives; isSpined stays true from a
	/// sent spin until onSpinEnd.
	/// </summary>
	private bool isStageClear;
	private bool isSpined;
	private bool isAutoSpin;
	private int _nowAutoSpinCnt;
	/// <summary>
	/// spinBetMoney is the bet per line, charged times the selected lines; resultGainMoney is shown
	/// on the win label once the achieves are done.
	/// </summary>
	private long spinBetMoney;
	private long resultGainMoney;
	private long[] n64BetChip;
	private ushort wTimeForSocial;
	private MPSC_SL70_POINT_TIME pointTimePck;
	private MPSC_SL70_SOCIAL_INFO socialPointPrePck;
	/// <summary>
	/// Packets held back to be replayed later through callOnePacketHandle.
	/// </summary>
	private object paymentPacket;
	private object bankrupPck;
	private bool isJackpotGuideShow;
	private GameObject spinTimeMsgToast;
	private GameObject msgPop;
	private bool isLockCheck;

	void InitHandlerTable()
	{
		// A second call keeps the existing table; Dictionary.Add would throw on a type added
		// twice.
		if (null != handlerTable)
			return;

		handlerTable = new Dictionary<Type, PacketHandler>();
		handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT), new PacketHandler(OnResChangeAccount));
		handlerTable.Add(typeof(MPSC_SL70_START_GAME), new PacketHandler(OnStartGame));
		handlerTable.Add(typeof(MPSC_SL70_TABLE_INFO), new PacketHandler(OnResTableInfo));
		handlerTable.Add(typeof(MPSC_SC_BETTING_CHIPS), new PacketHandler(OnResBettingChips));
		handlerTable.Add(typeof(MPSC_SL70_RESULT_INFO), new PacketHandler(OnResResultInfo));
		handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES), new PacketHandler(OnCloseInfo));
		handlerTable.Add(typeof(MPSC_BANKRUPT), new PacketHandler(OnResBankrupt));
		handlerTable.Add(typeof(MPSC_R_STATUS_INFO), new PacketHandler(OnResRStatusInfo));
		handlerTable.Add(typeof(MPSC_STAGE_CLEAR), new PacketHandler(OnStageClear));
		handlerTable.Add(typeof(MPSC_SL70_POINT_TIME), new PacketHandler(OnPointTime));
		handlerTable.Add(typeof(MPSC_SEAT_INFO), new PacketHandler(OnResSeatInfo));
		handlerTable.Add(typeof(MPSC_SEAT_DOWN3), new PacketHandler(OnResSitDown));
		handlerTable.Add(typeof(MPSC_SL70_SOCIAL_INFO), new PacketHandler(OnSocialInfo));
		handlerTable.Add(typeof(MPBT_MSG), new PacketHandler(OnSysMsg));
		handlerTable.Add(typeof(MPSC_SL70_POINT_PAYMENT), new PacketHandler(OnPointPayment));
		handlerTable.Add(typeof(MPSC_SL70_EXTRAGAME_RESULT), new PacketHandler(OnExtraGameResult));
		handlerTable.Add(typeof(MPSC_SL70_BONUS_RESULT), new PacketHandler(OnBonusGameResult));
		handlerTable.Add(typeof(MPSC_QUEST_COMPLETE), new PacketHandler(OnResQuestComplete));
		handlerTable.Add(typeof(MPSC_SL_OPTION_INFO), new PacketHandler(OnUserLevelLimit));
	}

	void Awake()
	{
		// Cached so OnResTableInfo can find the local seat by user number.
		GlobalData.g_iMyUserNo = DataHelper.Instance().Find<UserNo>().userNo;
		objManager = GetComponent<TOTSlotObjManager>();
		userInfoManager = FindObjectOfType<TOTSlotUserManager>();
		rillManager = FindObjectOfType<TOTRillManager>();
		sndPlayer = FindObjectOfType<N_SoundPlayer>();
	}

	void Start()
	{
		// WaitForSeconds runs on scaled time, so this keeps every wait in the handlers at its
		// stated length.
		Time.timeScale = 1f;
		SceneManager.Instance.SetSceneObject(this.gameObject);
		InitHandlerTable();

		N_AchieveManager.Instance.initAchieveManager();
		N_AchieveManager.Instance.achieveAllOutCallBack = OnAllAhieveOut;
		N_AchieveManager.Instance.unHandleAchieveOutCallBack = OnUnHandleAhieveOut;

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// The shared top menu is moved under this scene's anchor before it is initialised with
		// this object.
		AssignManager.Instance.goPanelTopMenu.transform.parent = nguiTopAnchor.transform;
		scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
		scrTopMenu.Init(this.gameObject);

		PopupManager.Instance.ClearLoading();
	}

	void OnDestroy()
	{
		if (spinTimeMsgToast != null)
			Destroy(spinTimeMsgToast);
	}

	/// <summary>
	/// The setter mirrors each change into objManager.freeSpinCnt, so ++, -- and += also update the
	/// UI; for example 3 left plus 5 won gives 8.
	/// </summary>
	public byte bFreeSpin_Count
	{
		get { return _bFreeSpin_Count; }
		set
		{
			_bFreeSpin_Count = value;
			objManager.freeSpinCnt = _bFreeSpin_Count;
		}
	}

	/// <summary>
	/// Every change is written to the counter text.
	/// </summary>
	int nowAutoSpinCnt
	{
		get { return _nowAutoSpinCnt; }
		set
		{
			_nowAutoSpinCnt = value;
			autoSpinCntTxt.text = "" + _nowAutoSpinCnt;
		}
	}

	#region packets

	public void OnPacket(object pck)
	{
		Type packetType = pck.GetType();
		// Achieves and extra-game results go through N_AchieveManager so they show in achieve
		// order; a bankrupt packet waits until the stage is clear.
		if (typeof(MPSC_ACHIEVE_INFO) == packetType || typeof(MPSC_SL70_EXTRAGAME_RESULT) == packetType)
		{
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

	public void OnQuickPacket(object pck)
	{
		lock (quickPacketQueue)
		{
			quickPacketQueue.Enqueue(pck);
		}
	}

	/// <summary>
	/// One packet per frame while no handler holds the network lock; a quick packet goes first.
	/// </summary>
	void Update()
	{
		// Called every frame, even while networkLock holds the queues.
		if (NetworkManager.instance)
			NetworkManager.instance.PopPacket();

		if (networkLock)
			return;

		lock (quickPacketQueue)
		{
			if (quickPacketQueue.Count > 0)
			{
				// Returning here keeps it to one packet per frame in total, whether quick or
				// normal.
				callOnePacketHandle(quickPacketQueue.Dequeue());
				return;
			}
		}

		lock (packetQueue)
		{
			if (packetQueue.Count > 0)
				callOnePacketHandle(packetQueue.Dequeue());
		}
	}

	public void callOnePacketHandle(object p_packet)
	{
		Type packetType = p_packet.GetType();
		// A type with no handler is logged and dropped.
		if (handlerTable.ContainsKey(packetType))
			StartCoroutine(handlerTable[packetType](p_packet));
		else
			Debug.Log("Received Game Packet, but Not handled. " + packetType.Name);
	}

	IEnumerator OnUserLevelLimit(object packet)
	{
		slotOptionInfo = packet as MPSC_SL_OPTION_INFO;
		objManager.setBetListLock();
		objManager.setAutoSpinListLabel();
		yield break;
	}

	IEnumerator OnResChangeAccount(object packet)
	{
		MPSC_CHANGE_ACCOUNT pck = packet as MPSC_CHANGE_ACCOUNT;
		// The amounts are added to the totals, not replacing them.
		GlobalData.userTotalAccount += pck.n64DBAccount;
		GlobalData.userTotalPlayingAccount += pck.n64InplayMoney;
		GlobalData.updateTopMenuMoney();
		networkLock = false;
		yield break;
	}

	IEnumerator OnResTableInfo(object packet)
	{
		MPSC_SL70_TABLE_INFO pck = packet as MPSC_SL70_TABLE_INFO;
		GlobalData.userTotalAccount = pck.n64DBAccount;
		// -1 means no social round is bound; the next OnPointTime binds one.
		nSocialIndex = -1;
		n64BetChip = pck.n64BetChip;

		objManager.socialTimer.maxTimeValue = pck.wSocialLimitTime;
		objManager.setBetChips(pck.n64BetChip);
		userInfoManager.addUsersInfo(pck.rSeatData);
		// The local seat is looked up by user number; a user no longer seated has no in-play money.
		GlobalData.userTotalPlayingAccount = 0;
		// Example: the local user in slot 2 sets g_bMySeat to 2 and takes that slot's in-play
		// money. Not found, g_bMySeat becomes -1 and in-play money stays 0. A user who was not
		// seated is not looked up.
		if (GlobalData.g_bMySeat >= 0)
		{
			bool found = false;
			for (int i = 0; i < pck.rSeatData.Length; i++)
			{
				if (pck.rSeatData[i].nUserNo == GlobalData.g_iMyUserNo)
				{
					found = true;
					GlobalData.userTotalPlayingAccount = pck.rSeatData[i].n64InplayMoney;
					GlobalData.g_bMySeat = (sbyte)i;
				}
			}
			if (!found)
				GlobalData.g_bMySeat = -1;
		}
		GlobalData.updateTopMenuMoney();
		AndroidManager.Instance.sendBuyPacket();

		// Between spins, so social and payment packets are applied at once.
		gameStatus = eSLGameStatus.End;
		networkLock = false;
		yield break;
	}

	IEnumerator OnResBettingChips(object packet)
	{
		MPSC_SC_BETTING_CHIPS pck = packet as MPSC_SC_BETTING_CHIPS;
		objManager.setBetChips(pck.n64BetChip);
		networkLock = false;
		yield break;
	}

	IEnumerator OnStartGame(object packet)
	{
		MPSC_SL70_START_GAME pck = packet as MPSC_SL70_START_GAME;
		dwTableActionID = pck.dwTableActionID;
		bFreeSpin_Count = pck.bFreeSpinCnt;
		objManager.setBetChipCurrent(pck.dwBetMoney);
		if (pck.bBonus > 0)
			rillManager.isBonusGame = true;
		// isStageClear is set before spinContinue so that a game resumed here is not held waiting
		// for a stage clear.
		isStageClear = true;
		spinContinue();
		networkLock = false;
		yield break;
	}

	/// <summary>
	/// Newly won free spins are the server count less the local one; with none left locally the
	/// server count is taken as it is.
	/// </summary>
	void setFreeSpinGet(byte p_freeSpinCnt)
	{
		// Example: 4 left before a spin drops to 3 when it is sent; a server count of 3 gives 0
		// won, and 6 gives 3. With 0 left locally the server count of 6 becomes bFreeSpin_Count
		// directly.
		freeSpinGet = (byte)(p_freeSpinCnt - bFreeSpin_Count);
		if (bFreeSpin_Count <= 0)
		{
			freeSpinGet = 0;
			bFreeSpin_Count = p_freeSpinCnt;
		}
	}

	IEnumerator OnResResultInfo(object packet)
	{
		stopSpinTimeToast();
		// The level top UI animates once every gameResultShowCnt results, then its counter
		// restarts.
		AssignManager.Instance.gameLVTopUI.gameResultCnt++;
		if (AssignManager.Instance.gameLVTopUI.gameResultCnt >= AssignManager.Instance.gameLVTopUI.gameResultShowCnt)
		{
			AssignManager.Instance.gameLVTopUI.showAni();
			AssignManager.Instance.gameLVTopUI.gameResultCnt = 0;
		}

		MPSC_SL70_RESULT_INFO pck = packet as MPSC_SL70_RESULT_INFO;
		setFreeSpinGet(pck.bFreeSpin_Count);
		resultGainMoney = pck.n64GainMoney;
		// The next spin waits for MPSC_STAGE_CLEAR.
		isStageClear = false;
		rillManager.setResult(pck);
		dwTableActionID = pck.dwTableActionID;
		networkLock = false;
		yield break;
	}

	IEnumerator OnStageClear(object packet)
	{
		isStageClear = true;
		yield break;
	}

	IEnumerator OnExtraGameResult(object packet)
	{
		MPSC_SL70_EXTRAGAME_RESULT pck = packet as MPSC_SL70_EXTRAGAME_RESULT;
		// Type 1 ends the free spins, type 2 reports a bonus total.
		if (pck.bType == 1)
		{
			// The number of free spins played is shown and then reset for the next free run;
			// freeSpinResultClose runs when the popup closes.
			objManager.showFreeSpinResult(bFreeSpinedCount, pck.n64TotalEarnMoney, freeSpinResultClose);
			bFreeSpinedCount = 0;
		}
		else if (pck.bType == 2)
		{
			objManager.showBonusResult(pck.n64TotalEarnMoney, freeSpinResultClose);
		}
		networkLock = false;
		yield break;
	}

	IEnumerator OnBonusGameResult(object packet)
	{
		MPSC_SL70_BONUS_RESULT pck = packet as MPSC_SL70_BONUS_RESULT;
		// The bonus object is activated before it is given the result.
		bonusGame.gameObject.SetActive(true);
		bonusGame.setResult(pck);
		networkLock = false;
		yield break;
	}

	IEnumerator OnCloseInfo(object packet)
	{
		MPSC_CONNECT_CLOSE_RES pck = packet as MPSC_CONNECT_CLOSE_RES;
		// The money totals are stored before going to the lobby, and StopAllCoroutines ends this
		// behaviour's timers and handlers.
		GlobalData.tGAccountMoney = GlobalData.g_lTotAccount;
		GlobalData.tSTAccountMoney = pck.n64TotalAccount;
		GlobalData.updateTopMoneyWithServerTotal();
		NetworkManager.instance.OnGotoCasinoLobby();
		StopAllCoroutines();
		yield break;
	}

	IEnumerator OnResBankrupt(object packet)
	{
		PopupManager.Instance.ShowBankup();
		PopupManager.Instance.ShowOffer();
		// The lock is released only after the bankrupt and offer popups have had 2 s.
		yield return new WaitForSeconds(2);
		networkLock = false;
	}

	IEnumerator OnResRStatusInfo(object packet)
	{
		MPSC_R_STATUS_INFO pck = packet as MPSC_R_STATUS_INFO;
		// Type 4 carries the jackpot money.
		if (pck.bType == 4)
		{
			AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().OnJackpotRenew(pck.n64Data);
			// The jackpot guide is shown once per scene, and only after table info has supplied
			// the bet chips; it is given the last entry of n64BetChip.
			if (!isJackpotGuideShow && n64BetChip != null)
			{
				PopupManager.Instance.initJackpotGuide(0, null, pck.n64Data, n64BetChip[n64BetChip.Length - 1], n64BetChip);
				PopupManager.Instance.setJackPotGuideMyPos(objManager.betTabObjs.SelectedIndex);
				isJackpotGuideShow = true;
			}
		}
		networkLock = false;
		yield break;
	}

	IEnumerator OnResQuestComplete(object packet)
	{
		MPSC_QUEST_COMPLETE pck = packet as MPSC_QUEST_COMPLETE;
		QuestManager.Instance.RegisterCompleteQuest(pck.wQuestInx);
		QuestManager.Instance.CheckShowCompleteQuest();
		networkLock = false;
		yield break;
	}

	IEnumerator OnResSeatInfo(object packet)
	{
		userInfoManager.setSeatState(packet as MPSC_SEAT_INFO);
		yield break;
	}

	IEnumerator OnResSitDown(object packet)
	{
		MPSC_SEAT_DOWN3 pck = packet as MPSC_SEAT_DOWN3;
		userInfoManager.addUserInfo(pck.cSeat, pck.rSeatData, true);
		yield break;
	}

	IEnumerator OnSysMsg(object packet)
	{
		MPBT_MSG pck = packet as MPBT_MSG;
		// Type 6 is an emoticon.
		if (pck.bType == 6)
			userInfoManager.showEmoticon(pck.cSeat, pck.pMsg);
		yield break;
	}

	#endregion

	#region social points

	/// <summary>
	/// Runs until stopped by name, which works because OnPointTime starts it by name.
	/// </summary>
	IEnumerator timerMinus()
	{
		while (true)
		{
			yield return new WaitForSeconds(1);
			wTimeForSocial--;
		}
	}

	/// <summary>
	/// A timer for another social round is kept and counted down here until that round is bound.
	/// </summary>
	IEnumerator OnPointTime(object packet)
	{
		MPSC_SL70_POINT_TIME pck = packet as MPSC_SL70_POINT_TIME;
		// Example: round 5 is bound and a time for round 6 arrives, so it is held in pointTimePck
		// and its wTime counts down. When socialResultPopClose resets the round and replays that
		// packet, round 6 binds and shows the counted-down time instead of the packet's original
		// one.
		StopCoroutine("timerMinus");
		if (nSocialIndex == -1)
			nSocialIndex = pck.nSocialIndex;
		if (nSocialIndex == pck.nSocialIndex)
		{
			objManager.socialTimer.setTimeText(pointTimePck != null && pointTimePck.nSocialIndex == pck.nSocialIndex ? wTimeForSocial : pck.wTime);
			// Social info held while the round was unbound is applied now.
			if (socialPointPrePck != null)
				StartCoroutine(OnSocialInfo(socialPointPrePck));
			socialPointPrePck = null;
			if (pointTimePck != null && pointTimePck.nSocialIndex != pck.nSocialIndex)
				StartCoroutine("timerMinus");
			else
				pointTimePck = null;
		}
		else
		{
			pointTimePck = pck;
			wTimeForSocial = pck.wTime;
			StartCoroutine("timerMinus");
		}
		yield break;
	}

	IEnumerator OnSocialInfo(object packet)
	{
		MPSC_SL70_SOCIAL_INFO pck = packet as MPSC_SL70_SOCIAL_INFO;
		// Applied only for the current round and between spins; otherwise kept for later.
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

	IEnumerator OnPointPayment(object packet)
	{
		MPSC_SL70_POINT_PAYMENT pck = packet as MPSC_SL70_POINT_PAYMENT;
		// The payment board shows only between spins and while no UI change runs; otherwise it
		// waits for OnAllAhieveOut.
		if (gameStatus == eSLGameStatus.End && !objManager.isUIChanging)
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

	// Called by the social result board when it closes.
	public void socialResultPopClose()
	{
		objManager.setSocialPoint(0);
		// Twelve zero points, one per seat.
		userInfoManager.setUsersSoclaiPoint(new long[12]);
		nSocialIndex = -1;
		if (pointTimePck != null)
			StartCoroutine(OnPointTime(pointTimePck));
		// Achieves resume here only between spins.
		if (gameStatus == eSLGameStatus.End)
			N_AchieveManager.Instance.popNextAchieve();
	}

	#endregion

	#region spin

	/// <summary>
	/// What follows a finished round: a pending bonus, the stage-clear wait, a held bankrupt
	/// packet, then free spins, auto spin or normal betting.
	/// </summary>
	void spinContinue()
	{
		// A pending bonus takes over through the reel manager's scatter and bonus step instead of
		// a new spin.
		if (rillManager.isBonusGame)
		{
			rillManager.showScatterSpin();
			return;
		}
		if (!isStageClear)
		{
			// Waits frame by frame for OnStageClear, then reruns these checks from the top.
			StartCoroutine(waitStageClear());
			return;
		}
		if (bankrupPck != null)
		{
			// The bankrupt handler runs as its own coroutine, so the checks below go on at once.
			callOnePacketHandle(bankrupPck);
			bankrupPck = null;
		}

		if (bFreeSpin_Count > 0 || freeSpinGet > 0)
		{
			objManager.closeTabs();
			objManager.betBt.SetActive(false);
			// The first entry into free spins only switches the UI; no spin is sent in this
			// branch.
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
				spinDirect();
			}
		}
		else
		{
			objManager.setSpinBt(0);
			objManager.betBt.SetActive(true);
			objManager.setLineBetLabels(-1);
			// Leaving free spins only switches the UI back; auto spin is checked only when already
			// in normal mode.
			if (_espin != eSpin.Normal)
			{
				_espin = eSpin.Normal;
				objManager.changeToUIMode(false, 0);
			}
			else
			{
				checkAutoSpin();
			}
		}
	}

	IEnumerator waitStageClear()
	{
		while (!isStageClear)
			yield return 0;
		spinContinue();
	}

	// Newly won free spins are shown first and added to the count before the next spin.
	IEnumerator showScatterInterval()
	{
		rillManager.showAllScatter();
		yield return new WaitForSeconds(3f);
		objManager.showYouHaveFreeSpin(freeSpinGet);
		// The scatter is shown for 3 s and the free-spin popup for 4 s; the count grows before the
		// next spin.
		bFreeSpin_Count += freeSpinGet;
		freeSpinGet = 0;
		yield return new WaitForSeconds(4f);
		spinDirect();
	}

	public void spinDirect()
	{
		spinBetMoney = objManager.getBetChip();
		spin();
	}

	public void spinClick()
	{
		// Clicks are ignored during auto spin and free spins.
		if (isAutoSpin || _espin != eSpin.Normal)
			return;
		spinDirect();
	}

	public void maxBetClick()
	{
		if (isAutoSpin || _espin != eSpin.Normal)
			return;
		spinBetMoney = objManager.getMaxBetChip();
		spin();
	}

	void spin()
	{
		// The win label goes back to 0, and the Spin status makes social and payment packets wait.
		winchipUpdater.setLabelLongWithOrigin(0);
		gameStatus = eSLGameStatus.Spin;
		StartCoroutine(sendSpinPacket());
	}

	public void checkAutoSpin()
	{
		if (!isAutoSpin)
			return;
		// A count of N gives N spins: the count goes down before each one.
		nowAutoSpinCnt--;
		spinDirect();
		// Example: a count of 1 spins once, reaches 0 and turns auto spin off.
		if (nowAutoSpinCnt <= 0)
			setAutoSpin(false);
	}

	public void showAutoSpinList()
	{
		sndPlayer.playSound(1);
		objManager.autoSpinList.SetActive(true);
	}

	public void selectAutoSpin(tk2dUIItem p_item)
	{
		// The list item is named "autoSpin" plus an index into autoSpinCnts.
		int p_index = int.Parse(p_item.name.Replace("autoSpin", string.Empty));
		setAutoSpin(true, objManager.autoSpinCnts[p_index]);
		objManager.autoSpinList.SetActive(false);
	}

	void setAutoSpin(bool p_isAuto, int p_autoSpinCnt = 0)
	{
		isAutoSpin = p_isAuto;
		objManager.setAutoSpin(p_isAuto ? 1 : 0);
		nowAutoSpinCnt = p_autoSpinCnt;
		// Starts at once only when idle with no free spins; otherwise the next spinContinue picks
		// it up.
		if (p_isAuto && gameStatus == eSLGameStatus.End && bFreeSpin_Count == 0)
			checkAutoSpin();
	}

	public void autoSpinOff()
	{
		sndPlayer.playSound(1);
		setAutoSpin(false);
	}

	IEnumerator spinTimeCheck()
	{
		// The network warning shows only if no result has stopped this within 10 s.
		yield return new WaitForSeconds(10);
		spinTimeMsgToast = PopupManager.Instance.showToastMsg(StringPack.STRING_CHECK_NET_CONDITION, 10000, 1000);
	}

	void stopSpinTimeToast()
	{
		StopCoroutine("spinTimeCheck");
		// DontRequireReceiver means a toast with no setFadeTime handler raises no error.
		if (spinTimeMsgToast != null)
			spinTimeMsgToast.SendMessage("setFadeTime", 0, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// A normal spin takes the line bet times the lines from the local money before the server
	/// answers; a free spin costs nothing.
	/// </summary>
	IEnumerator sendSpinPacket()
	{
		// Ignored while quitting or while a spin already waits for its result.
		if (N_GData.instance.isGameQuiting || isSpined)
			yield break;

		MPCS_SL70_SELECT_REQ selectResPck = new MPCS_SL70_SELECT_REQ();
		selectResPck.HWord = FPPacketSL70.HPD_SL70;
		selectResPck.LWord = FPPacketSL70.MPCS_SL70_SELECT_REQ_TAG;
		stopSpinTimeToast();
		StartCoroutine("spinTimeCheck");
		PopupManager.Instance.hideJackpotGuide();

		switch (_espin)
		{
			case eSpin.Normal:
				// Example: 10,000 money with 50 per line on 20 lines leaves 9,000. Below 0, the
				// spin is dropped and auto spin turned off, and the store popup shows unless the
				// first bet tab is selected.
				long tmpGameMoney = GlobalData.g_lGameMoney - spinBetMoney * objManager.getSelectedLine();
				if (tmpGameMoney < 0)
				{
					stopSpinTimeToast();
					if (objManager.betTabObjs.SelectedIndex != 0)
						PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_STORE_GETCHIP, new OnCBEvent(PopupManager.Instance.ShowStore));
					gameStatus = eSLGameStatus.End;
					setAutoSpin(false);
					objManager.setSpinBt(0);
					objManager.betBt.SetActive(true);
					yield break;
				}
				objManager.setLineBetLabels(spinBetMoney);
				sndPlayer.playBGM(0);
				objManager.setSpinBt(1);
				selectResPck.dwBetMoney = (uint)spinBetMoney;
				selectResPck.bActionType = 0;
				lastBetMoney = spinBetMoney;
				// Points and the level gauge grow by the total bet of the spin.
				GlobalData.g_lFPPoint += spinBetMoney * objManager.getSelectedLine();
				AssignManager.Instance.gameLVTopUI.gamePoint += spinBetMoney * objManager.getSelectedLine();
				scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
				GlobalData.SetUserGameMoney(tmpGameMoney);
				break;
			case eSpin.FreeSpin:
				// A free spin sends the current bet chip but takes no money.
				bFreeSpinedCount++;
				bFreeSpin_Count--;
				objManager.setSpinBt(5);
				selectResPck.dwBetMoney = (uint)objManager.getBetChip();
				selectResPck.bActionType = 1;
				lastBetMoney = objManager.getBetChip();
				break;
		}

		objManager.betBt.SetActive(false);
		// The reels start spinning before the request is sent.
		rillManager.startRoll();
		scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(GlobalData.g_lTotAccount);

		selectResPck.dwTableActionID = dwTableActionID;
		selectResPck.wKeyIndex = 0;
		selectResPck.bRelay = 0;
		selectResPck.bPacketType = 0;
		NetworkManager.SendPacketToGame(selectResPck);
		isSpined = true;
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

	public void showCointEffect(long p_gainMoney)
	{
		if (p_gainMoney <= 0)
			return;
		// Nothing is shown for a zero or negative win.
		CPopupManager.Instance.showEarnMoneyCoinEff(p_gainMoney, 0, objManager.getTotalBet());
	}

	/// <summary>
	/// The round's reels are done: the next spin may be sent once the achieves have been shown.
	/// </summary>
	public void onSpinEnd()
	{
		AssignManager.Instance.gameLVTopUI.updateGage();
		scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
		isSpined = false;
		objManager.setSpinBt(_espin == eSpin.FreeSpin ? 5 : 1);
		N_AchieveManager.Instance.totalBet = objManager.getTotalBet();
		N_AchieveManager.Instance.popNextAchieve();
	}

	/// <summary>
	/// Once per scene the player's level is checked against the one this game needs; below it, a
	/// popup sends them back to the lobby.
	/// </summary>
	public void freeSpinResultClose()
	{
		if (!isLockCheck)
		{
			// The first entry for this game type decides. Below its usrLv the popup shows and the
			// check stays open, with no achieves popped. At or above it, or with no entry, the
			// check is marked done.
			foreach (JSONNode node in N_GData.instance.gameOpenConditionByUserLv)
			{
				if (node["gameType"].AsInt == LobbyManager.Instance.bGameType)
				{
					if (GlobalData.g_bLevel < node["usrLv"].AsInt)
					{
						msgPop = PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.STRING_EVENT_OUT_MSG, node["usrLv"].Value), new OnCBEvent(onEventOutMsgClose));
						return;
					}
					break;
				}
			}
			isLockCheck = true;
		}
		N_AchieveManager.Instance.popNextAchieve();
	}

	public void onEventOutMsgClose()
	{
		// Destroys the level popup and goes back to the lobby.
		Destroy(msgPop);
		NetworkManager.instance.OnGotoCasinoLobby();
		StopAllCoroutines();
	}

	/// <summary>
	/// The bonus game has closed: the server is told, answers with the bonus total (extra-game
	/// result type 2), and the round ends.
	/// </summary>
	public void bonusResultClose(long p_reward)
	{
		sndPlayer.stopBGM();
		// The reward joins the result money that OnAllAhieveOut shows on the win label.
		resultGainMoney += p_reward;
		NetworkManager.SendPacketToGame(new MPCS_EMPTY() { HWord = FPPacketSL70.HPD_SL70, LWord = FPPacketSL70.MPCS_SL70_BONUS_RESULT_REQ_TAG });
		onSpinEnd();
	}

	#endregion

	public void OnAllAhieveOut()
	{
		objManager.setBetListLock();
		objManager.setAutoSpinListLabel();
		// Achieves are popped one at a time until none are left; then a held payment is shown, or
		// else the round finishes and spinContinue runs.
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
				StartCoroutine(OnSocialInfo(socialPointPrePck));
			socialPointPrePck = null;
			winchipUpdater.setLabelLongWithOrigin(resultGainMoney);
			spinContinue();
		}
	}

	public void OnUnHandleAhieveOut(object pck)
	{
		// Packets handed back by N_AchieveManager go through the same handler table.
		callOnePacketHandle(pck);
	}
}
