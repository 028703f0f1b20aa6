/*
 * Drives one slot-machine table screen by turning incoming game packets into coroutine handlers
 * and into spin requests. OnPacket sends achievement and extra-game packets to N_AchieveManager
 * and holds back bankrupt packets. Every other packet goes into a queue, and Update dispatches at
 * most one packet per frame, only while NetworkLock is false. A normal round runs spin, then
 * sendSpinPacket (local bet deduction and request), then OnResResultInfo, then onSpinEnd and the
 * achievement chain. That chain ends in OnAllAhieveOut, which calls spinContinue to choose the
 * next free spin, auto spin or idle state. Payment, social and point-time packets are held in
 * fields until gameStatus is End and can be replayed later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using static MGASClient;

public class BABSlotManager : MonoBehaviour
{
	/// <summary>
	/// Lookup uses the packet's exact runtime type from GetType, so a packet type with no entry
	/// here is logged or dropped by the dispatchers.
	/// </summary>
	private Dictionary<Type, PacketHandler> handlerTable;
	private bool networkLock;

	/// <summary>
	/// Handlers are coroutines so that a handler can wait, as OnResBankrupt does. Each dispatch
	/// wraps the handler in StartCoroutine.
	/// </summary>
	private delegate IEnumerator PacketHandler(object packet);
	public static N_SoundPlayer sndPlayer = null;
	/// <summary>
	/// Filled by OnPacket and drained one item per frame in Update, after quickPacketQueue is found
	/// empty. Access is locked on the queue object itself on both sides.
	/// </summary>
	private Queue<object> packetQueue = new Queue<object>(64);
	private Queue<object> quickPacketQueue = new Queue<object>(64);
	/// <summary>
	/// Read only by popNextAchieveQueue. Its count also makes OnPointPayment hold the payment back.
	/// </summary>
	private Queue<object> achieveQueue = new Queue<object>(64);

	private BABSlotObjManager objManager;
	private BABSlotUserManager userInfoManager;
	public BABRillManager rillManager;
	public N_UITKTextNumUpdater earnMoney;
	public N_UITKTextNumUpdater winchipUpdater;
	private PanelTopUIMenu scrTopMenu;
	public MPSC_SL_OPTION_INFO slotOptionInfo;
	/// <summary>
	/// Set to Spin by spin(). Set to End by OnResTableInfo, by a bet the player cannot afford, and
	/// when the achievement chain runs out. End is required to start auto spin at once, to apply
	/// social points, to show payments and to continue achievements after the social popup closes.
	/// </summary>
	private eSLGameStatus gameStatus;
	private int changeAccountNum;
	public uint dwTableActionID;
	/// <summary>
	/// -1 means no current social round. OnPointTime adopts the index of the next point-time packet
	/// it sees.
	/// </summary>
	private int nSocialIndex;
	private byte _bFreeSpin_Count;
	public eSpin _espin;
	/// <summary>
	/// Bet tab index at game start or at the last normal spin. MoneyEffect uses it to index
	/// n64BetChip, and a value of 0 skips the store popup when money runs short.
	/// </summary>
	private int sentBetIndex;
	private bool _isStageClear;
	private int _nowAutoSpinCnt;
	public tk2dTextMesh autoSpinCntTxt;
	private GameObject spinTimeMsgToast;
	private bool isAutoSpin;
	private byte bFreeSpinedCount;
	private bool isSpined;
	private long spinBetMoney;
	/// <summary>
	/// Free spins awarded by the last result that are not yet added to bFreeSpin_Count.
	/// showScatterInterval adds them.
	/// </summary>
	private byte freeSpinGet;
	public bool isBonusGameResult;
	/// <summary>
	/// Countdown in seconds for a stored point-time packet that belongs to another social index. It
	/// is ushort, so decrementing past 0 wraps to 65535.
	/// </summary>
	private ushort wTimeForSocial;
	private MPSC_SL71_POINT_TIME pointTimePck;
	private MPSC_SL71_SOCIAL_INFO socialPointPrePck;
	private object paymentPacket;
	private long[] n64BetChip;
	private long resultGainMoney;
	private byte bWinningMode;
	public long lastBetMoney;
	public GameObject stopBt;
	public GameObject skipBt;
	public EQAniCon eqAniCon;
	/// <summary>
	/// Bankrupt packets skip the queue and wait here until spinContinue reaches the stage-clear
	/// branch. A newer bankrupt packet overwrites an older one.
	/// </summary>
	private object bankrupPck;
	private bool isJackpotGuideShow;
	private long jackpotMoney;
	private GameObject msgPop;
	private bool isLockCheck;
	public BABBonusGame bonusGame;
	private long bonusResult;

	/// <summary>
	/// The null guard makes repeated calls harmless; a second set of Add calls would throw on the
	/// duplicate keys. This must run before Update or any dispatcher reads handlerTable.
	/// </summary>
	void InitHandlerTable()
	{
		if (null != handlerTable)
			return;

		handlerTable = new Dictionary<Type, PacketHandler>();
		handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT), new PacketHandler(OnResChangeAccount));
		handlerTable.Add(typeof(MPSC_SL71_START_GAME), new PacketHandler(OnStartGame));
		handlerTable.Add(typeof(MPSC_SL71_TABLE_INFO), new PacketHandler(OnResTableInfo));
		handlerTable.Add(typeof(MPSC_SC_BETTING_CHIPS), new PacketHandler(OnResBettingChips));
		handlerTable.Add(typeof(MPSC_SL71_RESULT_INFO), new PacketHandler(OnResResultInfo));
		
		handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES), new PacketHandler(OnCloseInfo));

		handlerTable.Add(typeof(MPSC_BANKRUPT), new PacketHandler(OnResBankrupt));
		handlerTable.Add(typeof(MPSC_R_STATUS_INFO), new PacketHandler(OnResRStatusInfo));

		handlerTable.Add(typeof(MPSC_STAGE_CLEAR), new PacketHandler(OnStageClear));

		handlerTable.Add(typeof(MPSC_SL71_POINT_TIME), new PacketHandler(OnPointTime));
		handlerTable.Add(typeof(MPSC_SEAT_INFO), new PacketHandler(OnResSeatInfo));
		handlerTable.Add(typeof(MPSC_SEAT_DOWN3), new PacketHandler(OnResSitDown));

		handlerTable.Add(typeof(MPSC_SL71_SOCIAL_INFO), new PacketHandler(OnSocialInfo));

		handlerTable.Add(typeof(MPBT_MSG), new PacketHandler(OnSysMsg));



		handlerTable.Add(typeof(MPSC_SL71_POINT_PAYMENT), new PacketHandler(OnPointPayment));
		handlerTable.Add(typeof(MPSC_SL71_EXTRAGAME_RESULT), new PacketHandler(OnExtraGameResult));
		handlerTable.Add(typeof(MPSC_SL71_BONUS_RESULT), new PacketHandler(OnBonusGameResult));




		handlerTable.Add(typeof(MPSC_QUEST_COMPLETE), new PacketHandler(OnResQuestComplete));
		handlerTable.Add(typeof(MPSC_SL_OPTION_INFO), new PacketHandler(OnUserLevelLimit));
	}

	private bool NetworkLock
	{
		get { return networkLock; }
		set { networkLock = value; }
	}

	public UnityEngine.GameObject nguiTopAnchor;


	// Use this for initialization
	void Awake()
	{
		// Caches the user number and sibling managers. On 4:3 screens the earned-money label is
		// moved to y = -281.1, keeping its x and z.
		GlobalData.g_iMyUserNo = DataHelper.Instance().Find<UserNo>().userNo;
		objManager = GetComponent<BABSlotObjManager>();
		userInfoManager = FindObjectOfType<BABSlotUserManager>();
		rillManager = FindObjectOfType<BABRillManager>();
		sndPlayer = FindObjectOfType<N_SoundPlayer>();
		if (N_Utils.is4x3Resolution())
			earnMoney.transform.localPosition = new UnityEngine.Vector3(earnMoney.transform.localPosition.x, -281.1f, earnMoney.transform.localPosition.z);

	}


	// Use this for initialization
	void Start()
	{
		// Restores normal time speed and connects the achievement manager's callbacks. This makes
		// the end of the achievement chain flow back into OnAllAhieveOut and OnUnHandleAhieveOut.
		UnityEngine.Time.timeScale = 1f;
		AudioManager.Instance.SetBGM(3);
		SceneManager.Instance.SetSceneObject(this.gameObject);

		InitHandlerTable();

		N_AchieveManager.Instance.initAchieveManager();
		N_AchieveManager.Instance.achieveAllOutCallBack = OnAllAhieveOut;
		N_AchieveManager.Instance.unHandleAchieveOutCallBack = OnUnHandleAhieveOut;
        
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// The shared top menu is reparented under this scene's anchor before it is initialised
		// with this game object.
		AssignManager.Instance.goPanelTopMenu.transform.parent = nguiTopAnchor.transform;
		scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
		scrTopMenu.Init(this.gameObject);
		
		PopupManager.Instance.ClearLoading();
		
		

	}



	#region user limit

	/// <summary>
	/// Stores the option packet and refreshes the bet-list lock and auto-spin labels. Unlike most
	/// handlers, it leaves NetworkLock unchanged.
	/// </summary>
	IEnumerator OnUserLevelLimit(object packet)
	{
		MPSC_SL_OPTION_INFO pck = packet as MPSC_SL_OPTION_INFO;
		Debug.LogWarning("OnUserLevelLimit");
		slotOptionInfo = pck;
		objManager.setBetListLock();
		objManager.setAutoSpinListLabel();
		yield break;
	}

	#endregion

	#region  change account

	/// <summary>
	/// Adds the packet's amounts to the totals instead of replacing them, so each packet is a
	/// delta. changeAccountNum only numbers the log lines.
	/// </summary>
	IEnumerator OnResChangeAccount(object packet)
	{
		MPSC_CHANGE_ACCOUNT pck = packet as MPSC_CHANGE_ACCOUNT;
		GlobalData.userTotalAccount += pck.n64DBAccount;
		GlobalData.userTotalPlayingAccount += pck.n64InplayMoney;

		GlobalData.updateTopMenuMoney();
		Debug.Log(changeAccountNum++ + " OnResChangeAccount " + pck.n64DBAccount + " " + pck.n64InplayMoney);
		NetworkLock = false;
		yield break;

	}

	#endregion

	#region start

	public byte bFreeSpin_Count
	{
		get { return _bFreeSpin_Count; }
		set
		{
			_bFreeSpin_Count = value;
			// Each write also pushes the count to objManager, keeping the displayed free-spin
			// count in step.
			objManager.freeSpinCnt = bFreeSpin_Count;
		}
	}

	bool isStageClear
	{
		get { return _isStageClear; }
		set { _isStageClear = value; }
	}

	/// <summary>
	/// isStageClear is set to true before spinContinue, so spinContinue goes straight to its
	/// free-spin or normal branch instead of waiting.
	/// </summary>
	IEnumerator OnStartGame(object packet)
	{
		MPSC_SL71_START_GAME pck = packet as MPSC_SL71_START_GAME;
		dwTableActionID = pck.dwTableActionID;
		bFreeSpin_Count = pck.bFreeSpinCnt;
		objManager.setBetChipCurrent(pck.dwBetMoney);
		sentBetIndex = objManager.betTabObjs.SelectedIndex;
		addUserTutoArrow();
		Debug.Log("OnStartGame bFreeSpin_Count " + bFreeSpin_Count);
		isStageClear = true;
		spinContinue();
		NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Polls once per frame until OnStageClear (or OnStartGame) sets isStageClear, then runs
	/// spinContinue again.
	/// </summary>
	IEnumerator waitStageClear()
	{
		while (!isStageClear)
		{
			yield return 0;
		}
		spinContinue();
	}

	#endregion

	#region spin

	/// <summary>
	/// Waits 4 seconds before spinning. This gives the free-spin award message time to show.
	/// </summary>
	IEnumerator spinInterval()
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
	/// Checks in this order: a bonus already active does nothing; a pending bonus game shows the
	/// scatter spin; an uncleared stage waits; otherwise the held bankrupt packet is dispatched and
	/// the free-spin or normal path runs. When the mode changes, this call only switches the UI and
	/// does not spin. Example: count 0, freeSpinGet 3, mode Normal switches to the FreeSpin UI
	/// only. On the next call (now FreeSpin, freeSpinGet still 3) it runs showScatterInterval.
	/// </summary>
	void spinContinue()
	{
		Debug.Log("spinContinue ");
		if (rillManager.isBonusActived)
		{
			return;
		}
		if (rillManager.isBonusGame)
		{
			rillManager.showScatterSpin();
		}

		else if (!isStageClear)
		{
			StartCoroutine(waitStageClear());
		}

		else
		{
			if (bankrupPck != null)
			{
				callOnePacketHandle(bankrupPck);
				bankrupPck = null;
			}

			if (bFreeSpin_Count > 0 || freeSpinGet > 0)
			{
				isTutorialActived = false;
				if (tutoBetArrowObj != null)
					tutoBetArrowObj.SetActive(false);

				objManager.closeTabs();
				objManager.betBt.SetActive(false);
				if (_espin != eSpin.FreeSpin)
				{
					_espin = eSpin.FreeSpin;
					objManager.changeToUIMode(true, bFreeSpin_Count);

				}
				else
				{
					if (freeSpinGet > 0)
					{
						StartCoroutine("showScatterInterval");

					}

					else
					{
						spinBetMoney = objManager.getBetChip();
						spin();
					}
				}
			}

			else
			{
				addUserTutoArrow();
				objManager.setSpinBt(0);
				objManager.betBt.SetActive(true);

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
			// Outside free spins the per-line bet labels are reset with -1.
			if (_espin != eSpin.FreeSpin)
				objManager.setLineBetLabels(-1);
		}


	}

	/// <summary>
	/// The new spins are added after a 3 second scatter display. freeSpinGet is zeroed right after
	/// spinInterval starts, which is still well before that coroutine's 4 second wait ends and it
	/// spins.
	/// </summary>
	IEnumerator showScatterInterval()
	{
		rillManager.showAllBonus();
		yield return new WaitForSeconds(3f);
		objManager.showYouHaveFreeSpin(freeSpinGet);
		bFreeSpin_Count += freeSpinGet;
		StartCoroutine(spinInterval());
		freeSpinGet = 0;
	}

	/// <summary>
	/// The count is decremented before the spin. Example: count 1 becomes 0, that spin is sent, and
	/// auto spin is switched off, so it is the last auto spin.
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
	}

	public void showAutoSpinList()
	{
		sndPlayer.playSound(1);
		objManager.autoSpinList.SetActive(true);
	}


	public void selectAutoSpin(tk2dUIItem p_item)
	{
		// The button name carries the index, so "autoSpin2" selects autoSpinCnts[2]. A suffix that
		// is not a number makes int.Parse throw.
		int p_index = int.Parse(p_item.name.Replace("autoSpin", string.Empty));
		setAutoSpin(true, objManager.autoSpinCnts[p_index]);
		objManager.autoSpinList.SetActive(false);
	}

	/// <summary>
	/// Turning auto spin on spins at once only when the table is idle (End) and no free spins
	/// remain. Otherwise the first auto spin comes from checkAutoSpin through spinContinue. A count
	/// of 1 spins once immediately and then turns auto spin off.
	/// </summary>
	void setAutoSpin(bool p_isAuto, int p_autoSpinCnt = 0)
	{
		if (p_isAuto)
		{
			isAutoSpin = true;
			objManager.setAutoSpin(1);
			nowAutoSpinCnt = p_autoSpinCnt;
			if (gameStatus == eSLGameStatus.End && bFreeSpin_Count == 0)
			{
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

	#region autospin label

	int nowAutoSpinCnt
	{
		get { return _nowAutoSpinCnt; }
		set
		{
			_nowAutoSpinCnt = value;
			// The setter also writes the remaining count to the on-screen label.
			autoSpinCntTxt.text = "" + _nowAutoSpinCnt;
		}
	}

	#endregion


	#region spin

	/// <summary>
	/// The win label is reset and the status set to Spin before the request coroutine starts.
	/// </summary>
	public void spin()
	{
		winchipUpdater.setLabelLongWithOrigin(0);
		gameStatus = eSLGameStatus.Spin;
		StartCoroutine("sendSpinPacket");
	}

	#endregion


	void OnDestroy()
	{
		if (spinTimeMsgToast != null)
			Destroy(spinTimeMsgToast);
	}

	/// <summary>
	/// Any old toast is destroyed first. The network-condition toast appears only if 10 seconds
	/// pass before stopSpinTimeToast cancels this coroutine by name.
	/// </summary>
	IEnumerator spinTimeCheck()
	{
		if (spinTimeMsgToast != null)
			Destroy(spinTimeMsgToast);
		yield return new WaitForSeconds(10);
		spinTimeMsgToast = PopupManager.Instance.showToastMsg(StringPack.STRING_CHECK_NET_CONDITION, 10000, 1000);
	}

	public void startSpinTimeToast()
	{
		stopSpinTimeToast();
		StartCoroutine("spinTimeCheck");
	}

	/// <summary>
	/// The toast is faded through SendMessage. DontRequireReceiver means no error is raised if
	/// nothing handles setFadeTime.
	/// </summary>
	void stopSpinTimeToast()
	{
		StopCoroutine("spinTimeCheck");
		if (spinTimeMsgToast != null)
			spinTimeMsgToast.SendMessage("setFadeTime", 0, SendMessageOptions.DontRequireReceiver);
	}



	/// <summary>
	/// isSpined blocks a second request until onSpinEnd clears it. It is set only after the packet
	/// is sent, so an early exit leaves it false.
	/// </summary>
	public IEnumerator sendSpinPacket()
	{
		if (N_GData.instance.isGameQuiting)
			yield break;


		if (isSpined)
			yield break;
		MPCS_SL71_SELECT_REQ selectResPck = new MPCS_SL71_SELECT_REQ();
		selectResPck.HWord = FPPacketSL71.HPD_SL71;
		selectResPck.LWord = FPPacketSL71.MPCS_SL71_SELECT_REQ_TAG;
		Debug.Log("MPCS_SL71_SELECT_REQ sendSpinPacket ");
		startSpinTimeToast();
		PopupManager.Instance.hideJackpotGuide();

		long tmpGameMoney = GlobalData.g_lGameMoney;

		switch (_espin)
		{
			case eSpin.Normal:

				objManager.setLineBetLabels(spinBetMoney);


				sndPlayer.playBGM(0);
				deleteTutoArrow();
				objManager.setSpinBt(1);
				sentBetIndex = objManager.betTabObjs.SelectedIndex;
				selectResPck.dwBetMoney = (uint)spinBetMoney;
				selectResPck.bActionType = 0;
				lastBetMoney = spinBetMoney;
   
				// The cost is the per-line bet times the selected lines. Example: 100 × 30 = 3000,
				// and 2500 in hand gives -500, so the spin is aborted before any packet is sent
				// and the UI returns to idle with auto spin off.
				tmpGameMoney -= (spinBetMoney * objManager.getSelectedLine());
				if (tmpGameMoney < 0)
				{
					Debug.LogWarning("Error not Money");
					stopSpinTimeToast();
					if (sentBetIndex != 0)
						PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_STORE_GETCHIP, new OnCBEvent(PopupManager.Instance.ShowStore));
					gameStatus = eSLGameStatus.End;
					nowAutoSpinCnt = 0;
					objManager.setSpinBt(0);
					objManager.betBt.SetActive(true);
					isAutoSpin = false;
					yield break;
				}

				// Points, level gauge and money are all updated locally before the server answers.
				GlobalData.g_lFPPoint += spinBetMoney * objManager.getSelectedLine();
				AssignManager.Instance.gameLVTopUI.gamePoint += spinBetMoney * objManager.getSelectedLine();
				scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();

				Debug.Log("spinBetMoney " + spinBetMoney);
				GlobalData.SetUserGameMoney(tmpGameMoney);

				break;
			// Free spins cost nothing locally. Counters move by one, the current chip is still
			// sent as the bet and action type 1 marks the spin as free.
			case eSpin.FreeSpin:
				bFreeSpinedCount++;
				bFreeSpin_Count--;
				objManager.setSpinBt(5);
				selectResPck.dwBetMoney = (uint)objManager.getBetChip();
				selectResPck.bActionType = 1;
				lastBetMoney = objManager.getBetChip();
				break;
		}
		
		objManager.betBt.SetActive(false);
		rillManager.startRoll();
		scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(GlobalData.g_lTotAccount);

		selectResPck.dwTableActionID = dwTableActionID;
		selectResPck.wKeyIndex = 0;
		selectResPck.bRelay = 0;
		selectResPck.bPacketType = 0;
		// The table action ID from the last start or result packet identifies this request.
		NetworkManager.SendPacketToGame(selectResPck);
		isSpined = true;
		yield return 0;
	}

	/// <summary>
	/// Manual spins are ignored during auto spin and during free spins. maxBetClick below follows
	/// the same rules but uses the highest chip.
	/// </summary>
	public void spinClick()
	{
		if (isAutoSpin)
			return;
		if (_espin != eSpin.Normal)
			return;
		deleteTutoArrow();
		spinBetMoney = objManager.getBetChip();
		spin();
	}

	public void maxBetClick()
	{
		if (isAutoSpin)
			return;
		if (_espin != eSpin.Normal)
			return;
		spinBetMoney = objManager.getMaxBetChip();
		spin();
	}

	#endregion

	#region quest

	IEnumerator OnResQuestComplete(object packet)
	{
		MPSC_QUEST_COMPLETE pck = packet as MPSC_QUEST_COMPLETE;
		Debug.Log("Quest Complete Packet : " + pck.wQuestInx);
		QuestManager.Instance.RegisterCompleteQuest(pck.wQuestInx);
		
		QuestManager.Instance.CheckShowCompleteQuest();
		
		NetworkLock = false;
		yield break;
	}



	#endregion


	#region queue & achievqueue
	IEnumerator popNextInterval(float p_time)
	{
		yield return new WaitForSeconds(p_time);
		N_AchieveManager.Instance.popNextAchieve();
	}


	/// <summary>
	/// Dequeues at most one packet, and a packet with no handler is dropped without a log. The
	/// parameter hides the packetQueue field, so any queue can be passed in.
	/// </summary>
	public void popPacketQueue(Queue<object> packetQueue)
	{
		lock (packetQueue)
		{
			object pck = (packetQueue.Count > 0) ? packetQueue.Dequeue() : null;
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
	/// Dispatches right away, bypassing the queues and NetworkLock. Types with no handler are
	/// ignored.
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
	/// Gives priority to queued achievements, then a held payment (OnPointPayment checks its
	/// conditions again), and otherwise ends the round. It replays held social points and continues
	/// spinning.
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
				StartCoroutine(handlerTable[typeof(MPSC_SL71_SOCIAL_INFO)](socialPointPrePck));
			socialPointPrePck = null;
			spinContinue();
		}
	}


	#endregion



	/// <summary>
	/// Achievement and extra-game packets go to N_AchieveManager, which can hand packets back
	/// through OnUnHandleAhieveOut. Bankrupt packets are held, and everything else is queued.
	/// </summary>
	public void OnPacket(object pck)
	{
		Type packetType = pck.GetType();
		Debug.Log("OnPacket ####### " + packetType.ToString());
		if (typeof(MPSC_ACHIEVE_INFO) == packetType)
		{
			N_AchieveManager.Instance.addAchieve(pck);
		}
		else if (typeof(MPSC_SL71_EXTRAGAME_RESULT) == packetType)
			N_AchieveManager.Instance.addAchieve(pck);
		else if (typeof(MPSC_BANKRUPT) == packetType)
		{
			bankrupPck = pck;
		}
		else
			lock (packetQueue)
			{
				packetQueue.Enqueue(pck);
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
	/// At most one packet is dispatched per frame. A waiting quick packet takes priority and ends
	/// the frame's dispatch even if no handler exists for it.
	/// </summary>
	void Update()
	{
		if (NetworkManager.instance)
			NetworkManager.instance.PopPacket();


		if (!NetworkLock)
		{

			lock (quickPacketQueue)
			{
				object pck = (quickPacketQueue.Count > 0) ? quickPacketQueue.Dequeue() : null;
				if (pck != null)
				{
					Type packetType = pck.GetType();

					if (handlerTable.ContainsKey(packetType))
					{
						Debug.Log("Quick Packet Queue Deque! " + packetType.Name);
						StartCoroutine(handlerTable[packetType](pck));
					}
					return;
				}
			}


			lock (packetQueue)
			{
				object pck = (packetQueue.Count > 0) ? packetQueue.Dequeue() : null;
				if (pck == null)
					return;

				Type packetType = pck.GetType();

				if (handlerTable.ContainsKey(packetType))
				{
					Debug.Log("Packet Queue Deque! " + packetType.Name);
					StartCoroutine(handlerTable[packetType](pck));
				}
				else
				{
					Debug.Log("Received Game Packet, but Not handled. " + pck.GetType().Name);
				}
			}
		}
	}

	/// <summary>
	/// Zero or negative winnings show no coin effect.
	/// </summary>
	public void showCointEffect(long p_gainMoney)
	{
		if (p_gainMoney <= 0)
			return;
		CPopupManager.Instance.showEarnMoneyCoinEff(p_gainMoney, 0, objManager.getTotalBet());
	}

	/// <summary>
	/// The total bet shown is the chip at sentBetIndex times 30, so a chip of 100 gives 3000. The
	/// playing account grows at once, the top menu refreshes after 1 s and the label hides after
	/// another 1.5 s.
	/// </summary>
	IEnumerator MoneyEffect(long earn)
	{
		PassCoin coin = new PassCoin();
		coin.lEarn = earn;
		coin.lTotalBet = objManager.n64BetChip[sentBetIndex] * 30;

		scrTopMenu.CoinAnimation(coin, false);
		earnMoney.gameObject.SetActive(true);

		earnMoney.longValue = 0;
		earnMoney.originalValue = 0;

		earnMoney.setLabelLongTextTween(earn);

		GlobalData.userTotalPlayingAccount += earn;

		yield return new WaitForSeconds(1);
		GlobalData.updateTopMenuMoney();
		yield return new WaitForSeconds(1.5f);
		earnMoney.gameObject.SetActive(false);
		yield return new WaitForSeconds(1.3f);
	}

	public void setEarnMoney()
	{
	}



	#region socialtimer

	/// <summary>
	/// Runs until OnPointTime stops it by name, counting wTimeForSocial down once per second.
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
	/// A packet for the current index shows either the counted-down time saved for that index or
	/// the packet's own time. A packet for another index is stored and counted down. Example: the
	/// current index is 5 and index 7 arrives, so it is saved. After socialResultPopClose resets to
	/// -1 and replays 7, index 7 is adopted and its remaining time is shown.
	/// </summary>
	IEnumerator OnPointTime(object packet)
	{
		MPSC_SL71_POINT_TIME pck = packet as MPSC_SL71_POINT_TIME;
		StopCoroutine("timerMinus");
		//read before ones
		if (nSocialIndex == -1)
		{
			nSocialIndex = pck.nSocialIndex;
		}
		if (nSocialIndex == pck.nSocialIndex)
		{
			//read saved ones
			if (pointTimePck != null && pointTimePck.nSocialIndex == pck.nSocialIndex)
			{
				objManager.socialTimer.setTimeText(wTimeForSocial);
				Debug.Log("set before time " + pck.nSocialIndex + " Time:" + wTimeForSocial);
				pointTimePck = null;
			}
			else
			{
				objManager.socialTimer.setTimeText(pck.wTime);
				Debug.Log("set  time " + pck.nSocialIndex + " Time:" + pck.wTime);
				if (pointTimePck != null)
					StartCoroutine("timerMinus");
			}
			if (socialPointPrePck != null)
				StartCoroutine(handlerTable[typeof(MPSC_SL71_SOCIAL_INFO)](socialPointPrePck));
			socialPointPrePck = null;

		}
		else
		{
			pointTimePck = pck;
			StartCoroutine("timerMinus");
			wTimeForSocial = pck.wTime;
			Debug.Log("save time " + pck.nSocialIndex + " Time:" + pointTimePck);
		}
		yield break;
	}



	IEnumerator OnResSeatInfo(object packet)
	{
		MPSC_SEAT_INFO pck = packet as MPSC_SEAT_INFO;
		userInfoManager.setSeatState(pck);
		yield break;
	}

	IEnumerator OnResSitDown(object packet)
	{
		MPSC_SEAT_DOWN3 pck = packet as MPSC_SEAT_DOWN3;
		userInfoManager.addUserInfo(pck.cSeat, pck.rSeatData, true);
		yield break;
	}


	/// <summary>
	/// Points are applied only for the current social index while the table is idle. Otherwise the
	/// packet is held and replayed by OnPointTime, popNextAchieveQueue or OnAllAhieveOut.
	/// </summary>
	IEnumerator OnSocialInfo(object packet)
	{
		MPSC_SL71_SOCIAL_INFO pck = packet as MPSC_SL71_SOCIAL_INFO;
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

	#endregion

	#region emoticon

	IEnumerator OnSysMsg(object packet)
	{
		MPBT_MSG pck = packet as MPBT_MSG;

		// Message types other than 6 are ignored.
		if (pck.bType == 6) // emoticon 
		{

			Debug.Log("Robin Emoticon ________________________________________ : " + pck.pMsg);
			userInfoManager.showEmoticon(pck.cSeat, pck.pMsg);
		}
		yield break;
	}

	public void OnClickEmoticon()
	{
		sndPlayer.playSound(1);
		PopupManager.Instance.ShowEmoticon();
	}
		
	#endregion

	#region socialpoint

	/// <summary>
	/// Clears the table points and a 12-entry array of per-user points, and forgets the social
	/// index. It replays any stored point-time packet, and continues the achievement chain only if
	/// the table is idle.
	/// </summary>
	public void socialResultPopClose()
	{
		objManager.setSocialPoint(0);
		long[] tmpzeroLongArray = new long[12];
		userInfoManager.setUsersSoclaiPoint(tmpzeroLongArray);
		nSocialIndex = -1;
		if (pointTimePck != null)
			StartCoroutine(handlerTable[typeof(MPSC_SL71_POINT_TIME)](pointTimePck));
		if (gameStatus == eSLGameStatus.End)
		{
			N_AchieveManager.Instance.popNextAchieve();
		}
		
	}


	/// <summary>
	/// The result popup is shown only when idle, with no queued achievements and no UI change
	/// running. Otherwise the packet is kept in paymentPacket for a later retry.
	/// </summary>
	IEnumerator OnPointPayment(object packet)
	{
		MPSC_SL71_POINT_PAYMENT pck = packet as MPSC_SL71_POINT_PAYMENT;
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


	#endregion

	/// <summary>
	/// Finds the local user's seat by user number among the seat data and corrects g_bMySeat if the
	/// index changed. If the user is absent, the seat becomes -1 and the playing money 0. The table
	/// then ends up idle.
	/// </summary>
	IEnumerator OnResTableInfo(object packet)
	{
		MPSC_SL71_TABLE_INFO pck = packet as MPSC_SL71_TABLE_INFO;
		GlobalData.userTotalAccount = pck.n64DBAccount;
		nSocialIndex = -1;
		Debug.Log("nSocialIndex OnResTableInfo " + nSocialIndex + " DBAccount = " + pck.n64DBAccount);
		n64BetChip = pck.n64BetChip;

		objManager.socialTimer.maxTimeValue = pck.wSocialLimitTime;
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
						GlobalData.g_bMySeat = (sbyte)i;
				}
			}
			if (!found)
			{
				Debug.Log("myseat " + GlobalData.g_bMySeat + " is > 0 but not found in table !!!");
				GlobalData.g_bMySeat = -1;
				GlobalData.userTotalPlayingAccount = 0;
			}
		}
		else
			GlobalData.userTotalPlayingAccount = 0;

		GlobalData.updateTopMenuMoney();

		AndroidManager.Instance.sendBuyPacket();

		gameStatus = eSLGameStatus.End;
		NetworkLock = false;
		yield break;
	}

	IEnumerator OnResBettingChips(object packet)
	{
		MPSC_SC_BETTING_CHIPS pck = packet as MPSC_SC_BETTING_CHIPS;

		objManager.setBetChips(pck.n64BetChip);
		NetworkLock = false;
		yield break;
	}


	/// <summary>
	/// New spins are the server count minus the local count, which sendSpinPacket has already
	/// decremented. Example: local 2 and server 5 give 3 new. When the local count is 0, the server
	/// count is taken directly and freeSpinGet stays 0.
	/// </summary>
	void setFreeSpinGet(byte p_freeSpinCnt)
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
	/// Every result advances the level-gauge counter and shows its animation when the threshold is
	/// reached. isStageClear becomes false, so spinContinue will wait for OnStageClear.
	/// </summary>
	IEnumerator OnResResultInfo(object packet)
	{
		stopSpinTimeToast();
		AssignManager.Instance.gameLVTopUI.gameResultCnt++;
		if (AssignManager.Instance.gameLVTopUI.gameResultCnt >= AssignManager.Instance.gameLVTopUI.gameResultShowCnt)
		{
			AssignManager.Instance.gameLVTopUI.showAni();
			AssignManager.Instance.gameLVTopUI.gameResultCnt = 0;
		}


		MPSC_SL71_RESULT_INFO pck = packet as MPSC_SL71_RESULT_INFO;
		setFreeSpinGet(pck.bFreeSpin_Count);
		resultGainMoney = pck.n64GainMoney;
		isStageClear = false;



		// In spin mode 2 the reels get no result. Either the scatter spin is shown, or onSpinEnd
		// runs at once through a zero-delay coroutine.
		if (pck.bSpinMode == 2)
		{
			if (rillManager.isShowBonus)
			{
				rillManager.showScatterSpin();
			}
			else
			{
				StartCoroutine(onSpinEndInterval(0));
			}
		}
		else
		{
			rillManager.setResult(pck);
		}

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
		sndPlayer.playSound(2);
		rillManager.rillStop();
	}

	/// <summary>
	/// Asks for the time bonus only while PlayerPrefs has no "timebonus" key. The parameter
	/// callback returns false without adding parameters when the user number or login token is
	/// missing. Clearing isSpined allows the next spin, and popNextAchieve starts the chain that
	/// ends in OnAllAhieveOut.
	/// </summary>
	public void onSpinEnd()
	{
		if (!PlayerPrefs.HasKey("timebonus"))
		{
			AndroidManager.Instance.mgasclient.Enq(
				MGASElement.Create()
					.SetController("/TimeBonus")
					.SetParam(new MGASSetParam(
				delegate(MGASElement el)
				{
					if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
						return false;
					el.AddURiParam(GlobalData.g_iUSN)
						.AddURiParam(GlobalData.g_strLoginToken).AddURiParam(0);
					return true;
				}))
					.SetCallback(ApiTimeBonusCallback)
			);
		}

		AssignManager.Instance.gameLVTopUI.updateGage();

		scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
		isSpined = false;
		objManager.setSpinBt(1);

		N_AchieveManager.Instance.totalBet = objManager.getTotalBet();
		N_AchieveManager.Instance.popNextAchieve();
	}

	/// <summary>
	/// Only PROC_STAT "00" registers a bonus, and the PlayerPrefs key is checked again before it
	/// does. Codes "21" to "23" and any other code do nothing, and an unparsable body returns
	/// early.
	/// </summary>
	void ApiTimeBonusCallback(RESULT result, string text)
	{
		if (result == RESULT.SUCCESS)
		{
			Debug.Log(string.Format("CBApiTimeBonusCollect => {0}", text));

			JSONNode root = JSON.Parse(text);
			if (root == null)
				return;
			Debug.Log("EQManager::ReceiveApi Node:" + root.ToString());
			switch (root["Result"]["PROC_STAT"].Value)
			{
				case "00":
					if (PlayerPrefs.HasKey("timebonus"))
						return;
					int bonusType = root["List"]["BONUS_TYPE"].AsInt;
					int remainSecond = root["List"]["REMAIN_SECOND"].AsInt;
					GameManager.Instance.RegisterTimeBonus(bonusType, remainSecond);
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

	void FailedCBApiTimeBonus()
	{
		Debug.Log("FailedCBApiTimeBonusInfo");
	}


	/// <summary>
	/// Records the local and server totals for the lobby's money display, then leaves for the
	/// lobby. StopAllCoroutines also ends pending spins and timers on this behaviour.
	/// </summary>
	IEnumerator OnCloseInfo(object packet)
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
	/// The popups stay up for 2 seconds before NetworkLock is cleared.
	/// </summary>
	IEnumerator OnResBankrupt(object packet)
	{
		MPSC_BANKRUPT pck = packet as MPSC_BANKRUPT;
		Debug.Log("OnResBankrupt dwBankruptSeatMark:" + pck.dwBankruptSeatMark);
		PopupManager.Instance.ShowBankup();
		PopupManager.Instance.ShowOffer();
		yield return new WaitForSeconds(2);
		NetworkLock = false;



		yield break;

	}

	/// <summary>
	/// Type 4 carries the jackpot amount. The guide is initialised once and reads n64BetChip[3], so
	/// it relies on OnResTableInfo having stored at least four chips.
	/// </summary>
	IEnumerator OnResRStatusInfo(object packet)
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
		get { return jackpotMoney; }
		set { jackpotMoney = value; }
	}

	/// <summary>
	/// Releases waitStageClear.
	/// </summary>
	IEnumerator OnStageClear(object packet)
	{
		isStageClear = true;
		yield break;
	}

	/// <summary>
	/// Type 1 shows the free-spin summary with the number of spins played and resets that counter;
	/// closing it runs freeSpinResultClose. Type 2 shows the win at once unless a big-win
	/// achievement is pending, then continues the chain.
	/// </summary>
	IEnumerator OnExtraGameResult(object packet)
	{

		MPSC_SL71_EXTRAGAME_RESULT pck = packet as MPSC_SL71_EXTRAGAME_RESULT;
		if (pck.bType == 1)
		{
			objManager.showFreeSpinResult(bFreeSpinedCount, pck.n64TotalEarnMoney, freeSpinResultClose);
			bFreeSpinedCount = 0;
		}
		else if (pck.bType == 2)
		{
			if (!N_AchieveManager.Instance.isHasBigWin())
			{
				showCointEffect(pck.n64TotalEarnMoney);
				winchipUpdater.setLabelLongTextTween(pck.n64TotalEarnMoney);
			}
			freeSpinResultClose();
		}
		NetworkLock = false;
		yield break;
	}

	IEnumerator OnBonusGameResult(object packet)
	{
		MPSC_SL71_BONUS_RESULT pck = packet as MPSC_SL71_BONUS_RESULT;
		bonusGame.gameObject.SetActive(true);
		bonusGame.setResult(pck);

		NetworkLock = false;
		yield break;
	}


	/// <summary>
	/// The level check runs until it passes once. If the user's level is below the one required for
	/// this game type, a popup is shown and the achievement chain stops; closing the popup goes to
	/// the lobby.
	/// </summary>
	public void freeSpinResultClose()
	{
		if (!isLockCheck)
		{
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

	/// <summary>
	/// Clears the bonus-active flag so spinContinue stops returning early, then asks the server for
	/// the bonus result and keeps the reward.
	/// </summary>
	public void bonusResultClose(long p_reward)
	{
		sndPlayer.stopBGM();
		rillManager.isBonusActived = false;
		NetworkManager.SendPacketToGame(new MPCS_EMPTY() { HWord = FPPacketSL71.HPD_SL71, LWord = FPPacketSL71.MPCS_SL71_BONUS_RESULT_REQ_TAG });
		bonusResult = p_reward;
	}


	IEnumerator onSpinEndInterval(float p_time)
	{
		yield return new WaitForSeconds(p_time);
		onSpinEnd();
	}

	/// <summary>
	/// Destroys the level popup and leaves for the lobby, stopping every coroutine on this
	/// behaviour.
	/// </summary>
	public void onEventOutMsgClose()
	{
		Destroy(msgPop);
		NetworkManager.instance.OnGotoCasinoLobby();
		StopAllCoroutines();
	}


	#region addTutoArrow
	/// <summary>
	/// Static, so it stays set across instances of this manager.
	/// </summary>
	public static bool isTutorialActived = false;
	public GameObject tutoBetArrowObj;

	/// <summary>
	/// The arrow appears only while no game points have been earned, and only once. deleteTutoArrow
	/// destroys it, after which it can never be shown again.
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
	public void deleteTutoArrow()
	{
		if (tutoBetArrowObj != null)
		{
			Destroy(tutoBetArrowObj);
			tutoBetArrowObj = null;
		}
	}
	#endregion

	/// <summary>
	/// Follows the same order as popNextAchieveQueue, except the achievement manager's count
	/// decides. Before continuing it also sets the win label to the last result's gain.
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
				StartCoroutine(handlerTable[typeof(MPSC_SL71_SOCIAL_INFO)](socialPointPrePck));
			socialPointPrePck = null;
			winchipUpdater.setLabelLongWithOrigin(resultGainMoney);
			spinContinue();
		}
	}

	public void OnUnHandleAhieveOut(object pck)
	{
		callOnePacketHandle(pck);
	}

	public enum eSpin
	{
		Normal,
		FreeSpin
	}
}
