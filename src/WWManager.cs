/*
 * Runs one slot table scene: server packets are queued, then dispatched by their runtime type to
 * coroutine handlers from a lookup table, and their results drive the spin cycle. Update pumps the
 * network and, unless NetworkLock is set, starts at most one handler per frame, taking the quick
 * queue before the normal queue. A spin sends a select request, and the result packet hands the
 * reels to rillManager. When the spin ends, the code runs through achievements, a bonus game at
 * seven or more bullets, point payments and held social info, and then spinContinue starts the
 * next free or auto spin. Shared fields decide which step runs next: gameStatus, isStageClear,
 * bFreeSpin_Count, and the held packets bankrupPck, paymentPacket, socialPointPrePck and
 * pointTimePck.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using static FPDefineSL67;
using Holoville.HOTween;
using Spine.Unity;
using UnityEngine;

public class WWManager : MonoBehaviour
{
	/// <summary>
	/// Handlers are coroutines, so a handler can wait before it releases NetworkLock, as
	/// OnResBankrupt does.
	/// </summary>
	private delegate IEnumerator PacketHandler(object packet);

	public enum eSpin
	{
		Normal = 0,
		FreeSpin = 1
	}

	/// <summary>
	/// Keyed by the exact runtime type, because every lookup uses GetType(). A packet of a derived
	/// type finds no handler and is dropped or only logged.
	/// </summary>
	private Dictionary<Type, PacketHandler> handlerTable;

	/// <summary>
	/// While true, Update still pumps the network but starts no handler from either queue.
	/// OnResBonusInfo is the only handler that sets it, and it stays set until a close callback or
	/// a later handler clears it.
	/// </summary>
	private bool networkLock = false;

	/// <summary>
	/// Filled by OnPacket and drained one packet per frame by Update. Every access locks on the
	/// queue object itself.
	/// </summary>
	private Queue<object> packetQueue = new Queue<object>(64);

	/// <summary>
	/// Filled by OnQuickPacket. Update serves this queue first, and a frame that dequeues a quick
	/// packet leaves packetQueue until the next frame.
	/// </summary>
	private Queue<object> quickPacketQueue = new Queue<object>(64);

	/// <summary>
	/// popNextAchieveQueue drains this queue one packet per call, and OnPointPayment defers the
	/// payment while it holds anything.
	/// </summary>
	private Queue<object> achieveQueue = new Queue<object>(64);

	private WWObjManager objManager;

	private WWUserManager userInfoManager;

	public N_UITKTextNumUpdater earnMoney;

	public N_UITKTextNumUpdater winchipUpdater;

	public Transform background;

	private PanelTopUIMenu scrTopMenu;

	public GameObject nguiTopAnchor;

	public MPSC_SL_OPTION_INFO slotOptionInfo;

	/// <summary>
	/// Set to Spin by spin() and back to End by table info, by the payment and social steps after a
	/// spin, or by a bet that fails for lack of money. Social info, point payment and starting an
	/// auto spin all check for End.
	/// </summary>
	private eSLGameStatus gameStatus;

	private int changeAccountNum = 0;

	private uint dwTableActionID;

	/// <summary>
	/// -1 means no current social round. OnResTableInfo and socialResultPopClose set -1, and
	/// OnPointTime then adopts the index of the next point time packet.
	/// </summary>
	private int nSocialIndex;

	private byte _bFreeSpin_Count;

	public eSpin _espin = eSpin.Normal;

	/// <summary>
	/// The bet tab index at game start or at the last normal spin. It indexes the bullet counts and
	/// n64BetChip.
	/// </summary>
	private int sentBetIndex;

	private bool _isStageClear;

	/// <summary>
	/// One bullet count per bet index, from the start game and result packets. The start game log
	/// reads indices 0 to 3, so it needs at least four entries.
	/// </summary>
	public byte[] bulletCollectedCount;

	public SkeletonAnimation btnAutoSpin;

	private int _nowAutoSpinCnt;

	public tk2dTextMesh autoSpinCntTxt;

	public WWRillManager rillManager;

	private GameObject spinTimeMsgToast;

	private bool isAutoSpin;

	/// <summary>
	/// Counts free spin requests sent. It is shown in the free spin summary and reset to 0 there.
	/// </summary>
	private byte bFreeSpinedCount;

	public bool enableStopBtn = false;

	private bool enableSkipBtn = false;

	public WWDoubleUp doubleUpObj;

	public WWBonusGame bonusGameObj;

	private bool isFirstBulletCheck;

	/// <summary>
	/// Seconds left for a saved point time packet. timerMinus lowers it by one each second.
	/// </summary>
	private ushort wTimeForSocial;

	/// <summary>
	/// A point time packet whose social index differs from the current one. It is kept and replayed
	/// by socialResultPopClose once the current round's popup closes.
	/// </summary>
	private MPSC_SL67_POINT_TIME pointTimePck;

	/// <summary>
	/// Social info that arrived while a spin was running or for another index. It is replayed when
	/// gameStatus returns to End.
	/// </summary>
	private MPSC_SL67_SOCIAL_INFO socialPointPrePck;

	/// <summary>
	/// A point payment deferred because a spin was running or achievements were queued. It is
	/// handled later by popNextAchieveQueue or OnAllAhieveOut.
	/// </summary>
	private object paymentPacket;

	private long[] n64BetChip;

	/// <summary>
	/// Bullet count at sentBetIndex from the latest result. A value of 7 or more starts the bonus
	/// game and resets it to 0.
	/// </summary>
	public int bulletCollectCnt;

	private long resultGainMoney;

	private byte bWinningMode;

	public static N_SoundPlayer sndPlayer = null;

	public long lastBetMoney;

	private int freeSpinGet;

	/// <summary>
	/// OnPacket stores a bankrupt packet here instead of queueing it, and spinContinue handles it
	/// once the stage is clear. A second one before that replaces the first.
	/// </summary>
	private object bankrupPck;

	private bool isJackpotGuideShow;

	private long jackpotMoney;

	private long earnBonusMoney;

	private GameObject msgPop;

	private bool isLockCheck;

	private bool disableSpinContinueWhenAchieveQueue;

	/// <summary>
	/// Static, so its value outlives this instance and is shared by every instance.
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
	/// Scales the background uniformly. With waitforsecond set, it yields for delay plus timeScale
	/// seconds so a caller that yields on it resumes after both spans; otherwise it yields one
	/// frame.
	/// </summary>
	public IEnumerator RescaleBackground(float to, float delay, float timeScale, bool waitforsecond = false)
	{
		HotweenAnimation.ScaleTo(background, new Vector3(to, to, to), delay, timeScale, EaseType.EaseInSine);
		if (waitforsecond)
		{
			yield return new WaitForSeconds(delay + timeScale);
		}
		else
		{
			yield return 0;
		}
	}

	/// <summary>
	/// Caches the scene components and the user number. On 4:3 screens it moves the earned money
	/// label to y = -320.
	/// </summary>
	private void Awake()
	{
		GlobalData.g_iMyUserNo = DataHelper.Instance().Find<UserNo>().userNo;
		objManager = GetComponent<WWObjManager>();
		userInfoManager = UnityEngine.Object.FindObjectOfType<WWUserManager>();
		sndPlayer = UnityEngine.Object.FindObjectOfType<N_SoundPlayer>();
		if (N_Utils.is4x3Resolution())
		{
			earnMoney.transform.localPosition = new Vector3(earnMoney.transform.localPosition.x, -320f, earnMoney.transform.localPosition.z);
		}
	}

	/// <summary>
	/// The null guard makes repeat calls keep the first table; without it, Dictionary.Add would
	/// throw on the duplicate keys.
	/// </summary>
	private void InitHandlerTable()
	{
		if (handlerTable != null)
		{
			return;
		}
		handlerTable = new Dictionary<Type, PacketHandler>();
		handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT), OnResChangeAccount);
		handlerTable.Add(typeof(MPSC_SL67_START_GAME), OnStartGame);
		handlerTable.Add(typeof(MPSC_SL67_TABLE_INFO), OnResTableInfo);
		handlerTable.Add(typeof(MPSC_SL67_RESULT_INFO), OnResResultInfo);
		handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES), OnCloseInfo);
		handlerTable.Add(typeof(MPSC_BANKRUPT), OnResBankrupt);
		handlerTable.Add(typeof(MPSC_R_STATUS_INFO), OnResRStatusInfo);
		handlerTable.Add(typeof(MPSC_STAGE_CLEAR), OnStageClear);
		handlerTable.Add(typeof(MPSC_SL67_POINT_TIME), OnPointTime);
		handlerTable.Add(typeof(MPSC_SEAT_INFO), OnResSeatInfo);
		handlerTable.Add(typeof(MPSC_SEAT_DOWN3), OnResSitDown);
		handlerTable.Add(typeof(MPSC_SL67_SOCIAL_INFO), OnSocialInfo);
		handlerTable.Add(typeof(MPBT_MSG), OnSysMsg);
		handlerTable.Add(typeof(MPSC_SL67_POINT_PAYMENT), OnPointPayment);
		handlerTable.Add(typeof(MPSC_SL67_EXTRAGAME_RESULT), OnExtraGameResult);
		handlerTable.Add(typeof(MPSC_QUEST_COMPLETE), OnResQuestComplete);
		handlerTable.Add(typeof(MPSC_SL67_DOUBLE_BONUS_RES), OnResDoubleUp);
		handlerTable.Add(typeof(MPSC_SL67_BONUS_INFO), OnResBonusInfo);
		handlerTable.Add(typeof(MPSC_SL_OPTION_INFO), OnUserLevelLimit);
	}

	/// <summary>
	/// Start resets time scale, wires the achievement callbacks, builds the handler table before
	/// Update can dispatch, moves the shared top menu under this scene's anchor and keeps the
	/// screen awake (-1 is SleepTimeout.NeverSleep).
	/// </summary>
	private void Start()
	{
		Time.timeScale = 1f;
		AudioManager.Instance.SetBGM(3);
		sndPlayer.playSound(20);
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
	/// Stores the option info and refreshes the bet list lock and auto spin labels. It leaves
	/// NetworkLock unchanged.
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
	/// Adds the packet values to the running totals as deltas rather than replacing them.
	/// changeAccountNum only numbers the log lines.
	/// </summary>
	private IEnumerator OnResChangeAccount(object packet)
	{
		MPSC_CHANGE_ACCOUNT pck = packet as MPSC_CHANGE_ACCOUNT;
		GlobalData.userTotalAccount += pck.n64DBAccount;
		GlobalData.userTotalPlayingAccount += pck.n64InplayMoney;
		GlobalData.updateTopMenuMoney();
		Debug.Log(string.Concat(new object[5] { changeAccountNum++, " OnResChangeAccount ", pck.n64DBAccount, " ", pck.n64InplayMoney }));
		NetworkLock = false;
		yield break;
	}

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

	public int SentBetIndex
	{
		get
		{
			return sentBetIndex;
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
	/// Setting isStageClear before spinContinue lets a game that starts with pending free spins
	/// resume them at once, instead of waiting for a stage clear packet.
	/// </summary>
	private IEnumerator OnStartGame(object packet)
	{
		MPSC_SL67_START_GAME pck = packet as MPSC_SL67_START_GAME;
		dwTableActionID = pck.dwTableActionID;
		bFreeSpin_Count = pck.bFreeSpinCnt;
		bulletCollectedCount = pck.bBulletsCnt;
		objManager.setBetChipCurrent(pck.dwBetMoney, 25);
		sentBetIndex = objManager.betTabObjs.SelectedIndex;
		addUserTutoArrow();
		Debug.Log(string.Concat(new object[10] { "OnStartGame : (", sentBetIndex, ") ", bulletCollectedCount[0], " ", bulletCollectedCount[1], " ", bulletCollectedCount[2], " ", bulletCollectedCount[3] }));
		isStageClear = true;
		spinContinue();
		NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Polls once per frame until OnStageClear sets the flag, then retries spinContinue. Each call
	/// to spinContinue made while the stage is not clear starts another poller.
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
	/// The 4-second pause lets the "you have free spins" message show before the automatic spin.
	/// </summary>
	private IEnumerator spinInterval()
	{
		yield return new WaitForSeconds(4f);
		spin();
	}

	/// <summary>
	/// The order is: wait for stage clear, handle a held bankrupt packet, then free spins take
	/// precedence over auto spin. On the first free spin it switches to FreeSpin mode, shows the
	/// count and spins after 4 s. If a bonus game just added spins (freeSpinGet = 5, say), it shows
	/// 5, spins after 4 s and clears freeSpinGet; otherwise it spins at once. With no free spins
	/// left, it returns to Normal and re-enables betting.
	/// </summary>
	private void spinContinue()
	{
		Debug.Log("spinContinue ");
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
		if (bFreeSpin_Count > 0)
		{
			isTutorialActived = false;
			if (tutoBetArrowObj != null)
			{
				tutoBetArrowObj.SetActive(false);
			}
			objManager.setSpinBt(3);
			if (_espin != eSpin.FreeSpin)
			{
				_espin = eSpin.FreeSpin;
				objManager.showYouHaveFreeSpin(bFreeSpin_Count);
				StartCoroutine(spinInterval());
			}
			else if (freeSpinGet > 0)
			{
				objManager.showYouHaveFreeSpin(freeSpinGet);
				StartCoroutine(spinInterval());
				freeSpinGet = 0;
			}
			else
			{
				spin();
			}
			return;
		}
		if (_espin != eSpin.Normal)
		{
			_espin = eSpin.Normal;
		}
		objManager.setSpinBt(0);
		objManager.EnableBetBt(true);
		// The count is decremented before spinning. With 1 left, it drops to 0, this last spin
		// still runs, and then auto spin turns off.
		if (isAutoSpin)
		{
			nowAutoSpinCnt--;
			spin();
			if (nowAutoSpinCnt <= 0)
			{
				setAutoSpin(false);
			}
		}
	}

	/// <summary>
	/// Acts only between stages. It opens the auto spin list when auto spin is off and the list is
	/// hidden; in every other state it turns auto spin off.
	/// </summary>
	public void showAutoSpinList()
	{
		if (isStageClear)
		{
			if (!isAutoSpin && !objManager.autoSpinList.activeSelf)
			{
				sndPlayer.playSound(1);
				objManager.autoSpinList.SetActive(true);
			}
			else
			{
				sndPlayer.playSound(1);
				setAutoSpin(false);
			}
		}
	}

	/// <summary>
	/// The item name must be "autoSpin" followed by an integer index into autoSpinCnts; for
	/// example, "autoSpin2" selects autoSpinCnts[2]. int.Parse throws on any other suffix.
	/// </summary>
	public void selectAutoSpin(tk2dUIItem p_item)
	{
		int autoIndex = int.Parse(p_item.name.Replace("autoSpin", string.Empty));
		setAutoSpin(true, objManager.autoSpinCnts[autoIndex]);
		objManager.autoSpinList.SetActive(false);
	}

	/// <summary>
	/// When enabled while idle (gameStatus End and no free spins), the first auto spin starts right
	/// away; otherwise spinContinue takes over after the current spin. Enabling also disables the
	/// double-up button.
	/// </summary>
	private void setAutoSpin(bool p_isAuto, int p_autoSpinCnt = 0)
	{
		if (p_isAuto)
		{
			isAutoSpin = true;
			btnAutoSpin.AnimationName = "auto";
			nowAutoSpinCnt = p_autoSpinCnt;
			autoSpinCntTxt.gameObject.SetActive(true);
			objManager.doubleUpBt.AnimationName = "doubleup_disable";
			objManager.doubleUpBt.loop = false;
			objManager.doubleUpBt.Reset();
			if (gameStatus == eSLGameStatus.End && bFreeSpin_Count == 0)
			{
				nowAutoSpinCnt--;
				spin();
				if (nowAutoSpinCnt <= 0)
				{
					setAutoSpin(false);
				}
			}
		}
		else
		{
			btnAutoSpin.AnimationName = "autospin";
			autoSpinCntTxt.gameObject.SetActive(false);
			isAutoSpin = false;
		}
		btnAutoSpin.Reset();
	}

	public void autoSpinOff()
	{
		setAutoSpin(false);
	}

	/// <summary>
	/// Every write also refreshes the on-screen counter text.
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

	/// <summary>
	/// Disables double-up and zeroes the win label before the request coroutine runs.
	/// </summary>
	public void spin()
	{
		objManager.doubleUpBt.AnimationName = "doubleup_disable";
		objManager.doubleUpBt.loop = false;
		objManager.doubleUpBt.Reset();
		winchipUpdater.setLabelLongWithOrigin(0L);
		gameStatus = eSLGameStatus.Spin;
		StartCoroutine(sendSpinPacket());
	}

	private void OnDestroy()
	{
		if (spinTimeMsgToast != null)
		{
			UnityEngine.Object.Destroy(spinTimeMsgToast);
		}
	}

	/// <summary>
	/// If no result has arrived within 10 seconds, it shows a network-condition toast. It is
	/// started by name so that StopCoroutine(string) can cancel it.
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
	/// Stops any previous timer first, so at most one runs per spin.
	/// </summary>
	private void startSpinTimeToast()
	{
		stopSpinTimeToast();
		StartCoroutine("spinTimeCheck");
	}

	/// <summary>
	/// Cancels the pending timer and fades out a toast already shown. DontRequireReceiver keeps
	/// SendMessage from logging an error if nothing handles setFadeTime.
	/// </summary>
	private void stopSpinTimeToast()
	{
		StopCoroutine("spinTimeCheck");
		if (spinTimeMsgToast != null)
		{
			spinTimeMsgToast.SendMessage("setFadeTime", 0, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Also true during free spins, so callers treat both modes as hands-off.
	/// </summary>
	public bool IsAutoSpin
	{
		get
		{
			return isAutoSpin || _espin == eSpin.FreeSpin;
		}
	}

	/// <summary>
	/// Builds and sends the spin request. A normal spin charges bet chip × selected lines from the
	/// local money before sending: with 1000 money, a chip of 10 and 25 lines, money becomes 750.
	/// The cost is also added to points and the level gauge. A free spin charges nothing and sends
	/// bActionType 1.
	/// </summary>
	public IEnumerator sendSpinPacket()
	{
		if (N_GData.instance.isGameQuiting)
		{
			yield break;
		}
		sndPlayer.playBGM(0);
		MPCS_SL67_SELECT_REQ selectResPck = new MPCS_SL67_SELECT_REQ();
		selectResPck.HWord = FPPacketSL67.HPD_SL67;
		selectResPck.LWord = FPPacketSL67.MPCS_SL67_SELECT_REQ_TAG;
		startSpinTimeToast();
		PopupManager.Instance.hideJackpotGuide();
		long money = GlobalData.g_lGameMoney;
		switch (_espin)
		{
		case eSpin.Normal:
			deleteTutoArrow();
			objManager.setSpinBt(1);
			sentBetIndex = objManager.betTabObjs.SelectedIndex;
			selectResPck.dwBetMoney = (uint)objManager.getBetChip();
			lastBetMoney = objManager.getBetChip();
			selectResPck.bActionType = 0;
			money -= objManager.getBetChip() * objManager.getSelectedLine();
			// Not enough money: the spin is aborted, the table returns to idle and auto spin
			// stops. The store popup appears only when a bet tab other than index 0 is selected.
			if (money < 0)
			{
				Debug.LogWarning("Error not Money " + money);
				stopSpinTimeToast();
				if (sentBetIndex != 0)
				{
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_STORE_GETCHIP, PopupManager.Instance.ShowStore);
				}
				gameStatus = eSLGameStatus.End;
				nowAutoSpinCnt = 0;
				objManager.setSpinBt(0);
				objManager.EnableBetBt(true);
				isAutoSpin = false;
				yield break;
			}
			// Points and the gauge are credited locally before the server answers.
			GlobalData.g_lFPPoint += objManager.getBetChip() * objManager.getSelectedLine();
			AssignManager.Instance.gameLVTopUI.gamePoint += objManager.getBetChip() * objManager.getSelectedLine();
			scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
			GlobalData.SetUserGameMoney(money);
			break;
		case eSpin.FreeSpin:
			bFreeSpinedCount++;
			objManager.setSpinBt(3);
			selectResPck.dwBetMoney = (uint)objManager.getBetChip();
			lastBetMoney = objManager.getBetChip();
			selectResPck.bActionType = 1;
			break;
		}
		objManager.EnableBetBt(false);
		rillManager.startRoll();
		scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(GlobalData.g_lTotAccount);
		selectResPck.dwTableActionID = dwTableActionID;
		selectResPck.wKeyIndex = 0;
		selectResPck.bRelay = 0;
		selectResPck.bPacketType = 0;
		NetworkManager.SendPacketToGame(selectResPck);
		yield return 0;
	}

	public void setSkipEnable()
	{
		enableSkipBtn = true;
	}

	public void setSkipDisable()
	{
		enableSkipBtn = false;
	}

	public bool IsEnableSkipBtn()
	{
		return enableSkipBtn;
	}

	/// <summary>
	/// The action depends on the spin button's current animation. "spin" starts a manual spin only
	/// in Normal mode without auto spin. "skip" skips the reels. Any other name stops the reels
	/// once, unless the button shows "skip_disable" or the stop is not yet enabled.
	/// </summary>
	public void spinClick()
	{
		if (objManager.spinBtn.AnimationName == "spin")
		{
			if (isAutoSpin)
			{
				return;
			}
			if (_espin != eSpin.Normal)
			{
				return;
			}
			deleteTutoArrow();
			spin();
		}
		else if (objManager.spinBtn.AnimationName == "skip")
		{
			rillManager.skip();
		}
		else
		{
			if (objManager.spinBtn.AnimationName == "skip_disable" || !enableStopBtn)
			{
				return;
			}
			// Cleared before stopping, so repeated taps issue only one rillStop.
			enableStopBtn = false;
			rillManager.rillStop();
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

	public void onDoubleUpClose(long p_result)
	{
		objManager.AllUIShow();
		objManager.doubleUpBt.AnimationName = "doubleup_disable";
		objManager.doubleUpBt.loop = false;
		objManager.doubleUpBt.Reset();
		winchipUpdater.setLabelLongWithOrigin(p_result);
	}

	private IEnumerator OnResDoubleUp(object packet)
	{
		MPSC_SL67_DOUBLE_BONUS_RES pck = packet as MPSC_SL67_DOUBLE_BONUS_RES;
		Debug.Log("OnResDoubleUp  : " + pck.bResult);
		doubleUpObj.setResult(pck);
		NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Sets NetworkLock to true instead of clearing it, so queued packets wait while the bonus game
	/// plays until a later handler or close callback clears it.
	/// </summary>
	private IEnumerator OnResBonusInfo(object packet)
	{
		MPSC_SL67_BONUS_INFO pck = packet as MPSC_SL67_BONUS_INFO;
		Debug.Log("OnResBonusInfo : " + pck.bonusInfo.bPresentCnt);
		bonusGameObj.setResult(pck);
		NetworkLock = true;
		yield break;
	}

	/// <summary>
	/// Starts the handler for one packet from the given queue. The parameter hides the field of the
	/// same name, and a packet with no registered handler is dropped without a log.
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
	/// Runs a handler immediately, bypassing both queues and NetworkLock.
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
	/// Bonus game entry sequence: after 1.333 s the revolver pulses to 1.5× (two yoyo loops) and
	/// reloads; 0.5 s later paylines and marks hide; 1.5 s after that the bonus game shows and the
	/// main UI hides.
	/// </summary>
	private IEnumerator bonusGameShowInterval()
	{
		yield return new WaitForSeconds(1.333f);
		HotweenAnimation.ScaleFromTo(objManager.revolver.transform, Vector3.one, new Vector3(1.5f, 1.5f, 1.5f), 0f, 0.5f, EaseType.Linear, null, 2, LoopType.Yoyo);
		objManager.Reload();
		yield return new WaitForSeconds(0.5f);
		rillManager.hideAllPayline();
		rillManager.hideAllMark();
		yield return new WaitForSeconds(1.5f);
		bonusGameObj.gameObject.SetActive(true);
		objManager.AllUIHide();
	}

	/// <summary>
	/// After a spin, takes the first step that applies: bonus game at 7 or more bullets, the next
	/// queued achievement packet, a deferred payment, or finally held social info followed by
	/// spinContinue.
	/// </summary>
	public void popNextAchieveQueue()
	{
		if (bulletCollectCnt >= 7)
		{
			bulletCollectCnt = 0;
			objManager.DisableBtnsForBonusGame();
			StartCoroutine(bonusGameShowInterval());
		}
		else if (achieveQueue.Count > 0)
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
				StartCoroutine(handlerTable[typeof(MPSC_SL67_SOCIAL_INFO)](socialPointPrePck));
			}
			socialPointPrePck = null;
			spinContinue();
		}
	}

	/// <summary>
	/// Achievement info and extra game results go to N_AchieveManager rather than to the packet
	/// queue, so they are shown through its achievement flow. Bankrupt packets are held for
	/// spinContinue, and everything else waits in packetQueue.
	/// </summary>
	public void OnPacket(object pck)
	{
		Type type = pck.GetType();
		if (typeof(MPSC_ACHIEVE_INFO) == type)
		{
			Debug.Log("OnPacket ####### " + type.ToString());
			N_AchieveManager.Instance.addAchieve(pck);
		}
		else if (typeof(MPSC_SL67_EXTRAGAME_RESULT) == type)
		{
			Debug.Log("OnPacket ####### " + type.ToString());
			N_AchieveManager.Instance.addAchieve(pck);
		}
		else
		{
			Debug.Log("OnPacket ####### " + type.ToString());
			if (typeof(MPSC_BANKRUPT) == type)
			{
				bankrupPck = pck;
				return;
			}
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
	/// The network is pumped every frame, even while locked, so incoming packets keep filling the
	/// queues.
	/// </summary>
	private void Update()
	{
		if ((bool)NetworkManager.instance)
		{
			NetworkManager.instance.PopPacket();
		}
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
				// Returns even when the quick packet had no handler, so the normal queue is served
				// no earlier than the next frame.
				return;
			}
		}
		lock (packetQueue)
		{
			object packet = ((packetQueue.Count > 0) ? packetQueue.Dequeue() : null);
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
				// Unhandled normal packets are only logged and then discarded.
				Debug.Log("Received Game Packet, but Not handled. " + packet.GetType().Name);
			}
		}
	}

	/// <summary>
	/// Zero or negative gains show no effect.
	/// </summary>
	public void showCointEffect(long p_gainMoney)
	{
		if (p_gainMoney > 0)
		{
			CPopupManager.Instance.showEarnMoneyCoinEff(p_gainMoney, 0L, objManager.getTotalBet());
		}
	}

	/// <summary>
	/// Shows the earned amount with the total bet taken as the chip at sentBetIndex × 30. It
	/// credits the playing account at once, refreshes the top menu after 1 s, and hides the label
	/// 1.5 s later.
	/// </summary>
	private IEnumerator MoneyEffect(long earn)
	{
		PassCoin coin = new PassCoin();
		coin.lEarn = earn;
		coin.lTotalBet = objManager.n64BetChip[sentBetIndex] * 30;
		scrTopMenu.CoinAnimation(coin, new Vector3(110f, -75f, 0f));
		earnMoney.gameObject.SetActive(true);
		earnMoney.longValue = 0L;
		earnMoney.originalValue = 0L;
		earnMoney.setLabelLongTextTween(earn, 0f, 0.7f, false);
		GlobalData.userTotalPlayingAccount += earn;
		yield return new WaitForSeconds(1f);
		GlobalData.updateTopMenuMoney();
		yield return new WaitForSeconds(1.5f);
		earnMoney.gameObject.SetActive(false);
		yield return new WaitForSeconds(1.3f);
	}

	public void setEarnMoney()
	{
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

	/// <summary>
	/// When the packet matches the current social index, it shows either the counted-down saved
	/// time or the packet's time and replays held social info. It keeps counting down a saved
	/// packet of another index, or drops the saved one. A packet for a different index is instead
	/// saved and counted down. The first matching packet also checks the bullets at sentBetIndex
	/// for a bonus game pending since game start.
	/// </summary>
	private IEnumerator OnPointTime(object packet)
	{
		MPSC_SL67_POINT_TIME pck = packet as MPSC_SL67_POINT_TIME;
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
				Debug.Log(string.Concat("set before time ", pck.nSocialIndex, " Time:", wTimeForSocial));
			}
			else
			{
				objManager.socialTimer.setTimeText(pck.dwTime);
				Debug.Log(string.Concat("set  time ", pck.nSocialIndex, " Time:", pck.dwTime));
			}
			if (socialPointPrePck != null)
			{
				StartCoroutine(handlerTable[typeof(MPSC_SL67_SOCIAL_INFO)](socialPointPrePck));
			}
			socialPointPrePck = null;
			if (pointTimePck != null && pointTimePck.nSocialIndex != pck.nSocialIndex)
				StartCoroutine("timerMinus");
			else
				pointTimePck = null;
			if (!isFirstBulletCheck && bulletCollectedCount.Length > 0)
			{
				Debug.LogWarning("sentBetIndex : " + sentBetIndex);
				Debug.Log(string.Concat("OnPointTime first check : ", sentBetIndex, " - ", bulletCollectedCount[sentBetIndex]));
				isFirstBulletCheck = true;
				if (bulletCollectedCount[sentBetIndex] >= 7)
				{
					objManager.DisableBtnsForBonusGame();
					bulletCollectCnt = 0;
					StartCoroutine(bonusGameShowInterval());
				}
			}
		}
		else
		{
			pointTimePck = pck;
			StartCoroutine("timerMinus");
			wTimeForSocial = pck.dwTime;
			Debug.Log(string.Concat("save time ", pck.nSocialIndex, " Time:", pointTimePck));
		}
		yield break;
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

	private IEnumerator OnSocialInfo(object packet)
	{
		MPSC_SL67_SOCIAL_INFO pck = packet as MPSC_SL67_SOCIAL_INFO;
		// Applied only for the current social round and while no spin is running; otherwise it is
		// held and replayed later.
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
		// Type 6 carries an emoticon. It is shown only while the bottom UI sits exactly at its
		// first position, compared component by component.
		if (pck.bType == 6)
		{
			Debug.Log("Robin Emoticon ________________________________________ : " + pck.pMsg);
			if (objManager.bottomUIObj.localPosition.x == objManager.firstBottomUIPos.x && objManager.bottomUIObj.localPosition.y == objManager.firstBottomUIPos.y && objManager.bottomUIObj.localPosition.z == objManager.firstBottomUIPos.z)
			{
				userInfoManager.showEmoticon(pck.cSeat, pck.pMsg);
			}
		}
		yield break;
	}

	public void OnClickEmoticon()
	{
		sndPlayer.playSound(1);
		PopupManager.Instance.ShowEmoticon();
	}

	/// <summary>
	/// Ends the social round with -1 so the replayed point time packet is adopted as the new round.
	/// It resumes the achievement chain only if no spin is running.
	/// </summary>
	public void socialResultPopClose()
	{
		nSocialIndex = -1;
		if (pointTimePck != null)
		{
			StartCoroutine(handlerTable[typeof(MPSC_SL67_POINT_TIME)](pointTimePck));
		}
		if (gameStatus == eSLGameStatus.End)
		{
			N_AchieveManager.Instance.popNextAchieve();
		}
	}

	/// <summary>
	/// Shown immediately only when idle and no achievements are queued; otherwise it is kept for
	/// the end of the spin. The lock is cleared either way, through the field directly.
	/// </summary>
	private IEnumerator OnPointPayment(object packet)
	{
		MPSC_SL67_POINT_PAYMENT pck = packet as MPSC_SL67_POINT_PAYMENT;
		if (gameStatus == eSLGameStatus.End && achieveQueue.Count == 0)
		{
			userInfoManager.showSocialResult(pck);
			paymentPacket = null;
		}
		else
		{
			paymentPacket = packet;
		}
		networkLock = false;
		yield break;
	}

	/// <summary>
	/// Loads bets, the social timer and seats, and sets the playing money from this user's seat
	/// entry. For example, with g_bMySeat 2 and the user found at index 4, the seat becomes 4. If
	/// the user is not found, the seat becomes -1 and the playing money 0. It ends with the table
	/// idle and unlocked.
	/// </summary>
	private IEnumerator OnResTableInfo(object packet)
	{
		MPSC_SL67_TABLE_INFO pck = packet as MPSC_SL67_TABLE_INFO;
		GlobalData.userTotalAccount = pck.n64DBAccount;
		if (pck.wTimeForSocial > 0)
		{
			nSocialIndex = pck.nSocialIndex;
		}
		else
		{
			nSocialIndex = -1;
		}
		Debug.Log(string.Concat("nSocialIndex OnResTableInfo ", nSocialIndex, " DBAccount = ", pck.n64DBAccount));
		n64BetChip = pck.n64BetChip;
		objManager.socialTimer.maxTimeValue = pck.wSocialLimitTime;
		objManager.socialTimer.setTimeText(pck.wTimeForSocial);
		objManager.setBetChips(pck.n64BetChip);
		userInfoManager.addUsersInfo(pck.rSeatData);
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
		AndroidManager.Instance.sendBuyPacket();
		gameStatus = eSLGameStatus.End;
		NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Each result bumps the level UI counter, which plays its animation and resets once it reaches
	/// gameResultShowCnt. isStageClear stays false until a stage clear packet arrives, which holds
	/// spinContinue back. Only spin modes 0 and 1 pass the result to the reels.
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
		freeSpinGet = 0;
		MPSC_SL67_RESULT_INFO pck = packet as MPSC_SL67_RESULT_INFO;
		// sentBetIndex must lie within the packet's bullet array.
		bulletCollectCnt = pck.bBulletsCnt[sentBetIndex];
		bulletCollectedCount = pck.bBulletsCnt;
		resultGainMoney = pck.n64GainMoney;
		isStageClear = false;
		bFreeSpin_Count = pck.bFreeSpin_Count;
		dwTableActionID = pck.dwTableActionID;
		Debug.Log("bFreeSpin_Count " + bFreeSpin_Count);
		Debug.Log("bulletCollectCount " + bulletCollectCnt);
		Debug.Log("bSpinMode " + pck.bSpinMode);
		Debug.Log("resultGainMoney " + resultGainMoney);
		if (pck.bSpinMode == 0 || pck.bSpinMode == 1)
		{
			rillManager.setResult(pck);
		}
		NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Works only while the button shows "doubleup". It removes the current win from the playing
	/// account before handing that amount to the double-up game.
	/// </summary>
	public void onClickDoubleUp()
	{
		Debug.Log(string.Empty + objManager.doubleUpBt.AnimationName);
		if (objManager.doubleUpBt.AnimationName != "doubleup")
		{
			return;
		}
		sndPlayer.playSound(1);
		GlobalData.userTotalPlayingAccount -= winchipUpdater.originalValue;
		GlobalData.updateTopMenuMoney();
		doubleUpObj.winMoney = winchipUpdater.originalValue;
		objManager.AllUIHide();
		doubleUpObj.gameObject.SetActive(true);
	}

	/// <summary>
	/// Requests a time bonus only when no "timebonus" preference exists. The parameter callback
	/// returns false without adding parameters when the USN is 0 or the login token is empty. It
	/// then either starts the bonus game at 7 or more bullets or passes the total bet to the
	/// achievement chain.
	/// </summary>
	public void onSpinEnd()
	{
		if (!PlayerPrefs.HasKey("timebonus"))
		{
			AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create().SetController("/TimeBonus").SetParam(delegate(MGASClient.MGASElement el)
			{
				if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
				{
					return false;
				}
				el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken).AddURiParam(0);
				return true;
			})
				.SetCallback(ApiTimeBonusCallback));
		}
		AssignManager.Instance.gameLVTopUI.updateGage();
		scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
		objManager.setSpinBt(1);
		for (int i = 0; i < rillManager.rillLines.Length; i++)
		{
			rillManager.rillLines[i].CheckRillObj();
		}
		if (bulletCollectCnt >= 7)
		{
			bulletCollectCnt = 0;
			objManager.DisableBtnsForBonusGame();
			StartCoroutine(bonusGameShowInterval());
		}
		else
		{
			N_AchieveManager.Instance.totalBet = objManager.getTotalBet();
			N_AchieveManager.Instance.popNextAchieve();
		}
	}

	/// <summary>
	/// PROC_STAT "00" registers the bonus type and remaining seconds unless a "timebonus"
	/// preference appeared meanwhile. Codes 21 to 23 and unlisted codes do nothing, and a failed
	/// request is only logged.
	/// </summary>
	private void ApiTimeBonusCallback(MGASClient.RESULT result, string text)
	{
		if (result == MGASClient.RESULT.SUCCESS)
		{
			string jsonText = text;
			Debug.Log(string.Format("CBApiTimeBonusCollect => {0}", jsonText));
			SimpleJSON.JSONNode jsonNode = SimpleJSON.JSON.Parse(jsonText);
			if (jsonNode == null)
			{
				return;
			}
			Debug.Log("WWManager::ReceiveApi Node:" + jsonNode.ToString());
			switch (jsonNode["Result"]["PROC_STAT"].Value)
			{
			case "00":
				if (PlayerPrefs.HasKey("timebonus"))
				{
					break;
				}
				int bonusType = jsonNode["List"]["BONUS_TYPE"].AsInt;
				int remain_second = jsonNode["List"]["REMAIN_SECOND"].AsInt;
				GameManager.Instance.RegisterTimeBonus(bonusType, remain_second);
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

	/// <summary>
	/// Saves local and server totals for the top menu, leaves for the lobby and stops every
	/// coroutine on this object.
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
	/// Shows the bankrupt and offer popups, then clears NetworkLock only after 2 seconds, so queued
	/// packets wait behind the popups.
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

	/// <summary>
	/// Type 4 renews the jackpot. The guide is set up once, using n64BetChip[3], so table info with
	/// at least four bet chips must arrive first.
	/// </summary>
	private IEnumerator OnResRStatusInfo(object packet)
	{
		MPSC_R_STATUS_INFO pck = packet as MPSC_R_STATUS_INFO;
		if (pck.bType == 4)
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
	/// Releases any waitStageClear pollers on their next frame.
	/// </summary>
	private IEnumerator OnStageClear(object packet)
	{
		isStageClear = true;
		yield break;
	}

	/// <summary>
	/// Type 3 ends a bonus game: its free spins are added to the count and to freeSpinGet for
	/// spinContinue's message. Type 1 ends free spins and shows how many were spun. For these two
	/// types the lock is left for the close callbacks; other types clear it here.
	/// </summary>
	private IEnumerator OnExtraGameResult(object packet)
	{
		MPSC_SL67_EXTRAGAME_RESULT pck = packet as MPSC_SL67_EXTRAGAME_RESULT;
		Debug.Log(string.Concat(new object[6]
		{
			"OnExtraGameResult : ",
			(ME_SL67_ACTION_TYPE)pck.bType,
			" ",
			pck.n64TotalEarnMoney,
			" ",
			pck.bEarnFreeSpin
		}));
		if (pck.bType == 3)
		{
			bFreeSpin_Count += pck.bEarnFreeSpin;
			freeSpinGet = pck.bEarnFreeSpin;
			earnBonusMoney = pck.n64TotalEarnMoney;
			objManager.showBonusGameResult(pck.bEarnFreeSpin, pck.n64TotalEarnMoney, bonusGameResultClose);
		}
		else if (pck.bType == 1)
		{
			objManager.showFreeSpinResult(bFreeSpinedCount, pck.n64TotalEarnMoney, freeSpinResultClose);
			bFreeSpinedCount = 0;
		}
		else
		{
			NetworkLock = false;
		}
		yield break;
	}

	/// <summary>
	/// Runs the level check once per scene. If the user's level is below the requirement for this
	/// game type, it shows a leave-table popup and returns without resuming achievements.
	/// isLockCheck then stays false, so the next close checks again.
	/// </summary>
	public void freeSpinResultClose()
	{
		NetworkLock = false;
		if (!isLockCheck)
		{
			foreach (SimpleJSON.JSONNode item in N_GData.instance.gameOpenConditionByUserLv)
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

	/// <summary>
	/// Resumes the achievement chain before playing the coin effect for the bonus money.
	/// </summary>
	public void bonusGameResultClose()
	{
		Debug.Log("bonusGameResultClose !!! ");
		NetworkLock = false;
		disableSpinContinueWhenAchieveQueue = true;
		N_AchieveManager.Instance.popNextAchieve();
		if (earnBonusMoney > 0)
		{
			sndPlayer.playSound(1);
			showCointEffect(earnBonusMoney);
		}
	}

	/// <summary>
	/// Closes the popup, returns to the lobby and stops every coroutine on this object.
	/// </summary>
	public void onEventOutMsgClose()
	{
		UnityEngine.Object.Destroy(msgPop);
		NetworkManager.instance.OnGotoCasinoLobby();
		StopAllCoroutines();
	}

	/// <summary>
	/// Re-enables the buttons disabled for the bonus game and resumes the achievement chain.
	/// </summary>
	public void OnCloseBonusGame()
	{
		Debug.Log("OnCloseBonusGame !!! ");
		objManager.EnableBtnsForBonusGame();
		N_AchieveManager.Instance.popNextAchieve();
	}

	public void onMiniGameTest()
	{
	}

	/// <summary>
	/// Shows the bet arrow only to a user with no game points, and only once while the static flag
	/// stays set.
	/// </summary>
	public void addUserTutoArrow()
	{
		if (AssignManager.Instance.gameLVTopUI.gamePoint <= 0 && !isTutorialActived)
		{
			if (tutoBetArrowObj == null)
			{
				return;
			}
			isTutorialActived = true;
			tutoBetArrowObj.SetActive(true);
		}
	}

	/// <summary>
	/// Destroys the arrow, so addUserTutoArrow has nothing to show afterwards.
	/// </summary>
	public void deleteTutoArrow()
	{
		if (tutoBetArrowObj != null)
		{
			UnityEngine.Object.Destroy(tutoBetArrowObj);
			tutoBetArrowObj = null;
		}
	}

	/// <summary>
	/// Called when the achievement manager runs out. It pops further achievements if any remain,
	/// else handles a deferred payment, else replays held social info, sets the win label to the
	/// last result's gain and continues spinning.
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
				StartCoroutine(handlerTable[typeof(MPSC_SL67_SOCIAL_INFO)](socialPointPrePck));
			}
			socialPointPrePck = null;
			Debug.Log("OnAllAhieveOut resultGainMoney " + resultGainMoney);
			winchipUpdater.setLabelLongWithOrigin(resultGainMoney);
			spinContinue();
		}
	}

	/// <summary>
	/// Packets the achievement manager did not handle are sent to their handlers here directly.
	/// </summary>
	public void OnUnHandleAhieveOut(object pck)
	{
		callOnePacketHandle(pck);
	}
}
