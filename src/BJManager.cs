/*
 * Runs the client side of a blackjack table. Server packets are queued and then replayed one at a
 * time as animation coroutines. Player input on chips, betting areas and action buttons becomes
 * local bet state and outgoing packets. OnPacket and OnQuickPacket only enqueue; Update handles
 * one quick packet per frame or, while NetworkLock is clear, one ordinary packet, looking up its
 * handler by runtime type in handlerTable. Most handlers set NetworkLock on entry and clear it
 * when their sequence ends, so animations never overlap; shared state includes Areas (built by the
 * first table-info packet), dealerCards, the account in userInfoManager.myProfile, and the
 * betChipAreaDisabled input guard.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using SimpleJSON;

public class BJManager : Manager
{
	/// <summary>
	/// Set in Awake, so the most recently awakened manager wins. DealerCheckBlackJack reads its
	/// sound player through this field rather than through this.
	/// </summary>
	public static BJManager instance = null;

	/// <summary>
	/// A handler receives the boxed packet and returns a coroutine, so it can wait on animations
	/// between steps. Update, popPacketQueue and callOnePacketHandle are the places that start
	/// these coroutines.
	/// </summary>
	private delegate IEnumerator PacketHandler(object packet);

	/// <summary>
	/// These two arrays run in parallel by chip index, and the same index selects betChipValues.
	/// chipsPos holds each chip's home slot with "Disabled", "Effect" and "Amount" children;
	/// chipsBtns holds the draggable button with "Effect", "Amount" and "BG" children. The chip
	/// loops elsewhere run over five entries.
	/// </summary>
	[SerializeField] private Transform[] chipsPos;
	[SerializeField] private Transform[] chipsBtns;

	/// <summary>
	/// Each entry must have a "BetArea" child carrying a BJBetArea. onTableInfo builds Areas from
	/// these in the same order, so the index here becomes the area index sent to and received from
	/// the server.
	/// </summary>
	[SerializeField] private Transform[] BettingArea;

	[SerializeField] private Transform trsBasicBettingUI;
	[SerializeField] private Transform trsReBettingUI;
	/// <summary>
	/// BtnBetX2 and BtnBet are looked up lazily under trsReBettingUI the first time ShowRebettingUI
	/// runs. setBetChipAble dereferences both whenever the rebetting panel is active.
	/// </summary>
	private tk2dUIUpDownButtonExt BtnBetX2;
	private tk2dUIUpDownButton BtnBet;
	private tk2dUIUpDownButton BtnClearBet;

	[SerializeField] private Transform trsPlayUI;
	/// <summary>
	/// Stays null until the first onTableInfo. Every method that loops over Areas or indexes it
	/// directly depends on that packet having been handled.
	/// </summary>
	private BJBetArea[] Areas;
	[SerializeField] private tk2dUIUpDownButtonExt BtnDeal;
	[SerializeField] private tk2dUIUpDownButtonExt BtnMaxDeal;
	[SerializeField] private tk2dUIUpDownButtonExt BtnDouble;
	[SerializeField] private tk2dUIUpDownButtonExt BtnHit;
	[SerializeField] private tk2dUIUpDownButtonExt BtnStand;

	[SerializeField] private GameObject goEvenMoney;
	[SerializeField] private GameObject goInsure;
	[SerializeField] private GameObject goBtnSkip;

	[SerializeField] private tk2dTextMesh txtPrize;
	[SerializeField] private tk2dClippedSprite sprSPGauge;
	[SerializeField] private tk2dTextMesh txtSPTime;

	/// <summary>
	/// Filled from the table-info packet. Placing chip i subtracts betChipValues[i] from the local
	/// account and adds it to the area and the total-bet label.
	/// </summary>
	public long[] betChipValues;

	[SerializeField] private Spine.Unity.SkeletonAnimation spineShuffle;
	[SerializeField] private Spine.Unity.SkeletonAnimation spineSplitCard;

	/// <summary>
	/// totalBet and win share one display slot. SetTotalBet and AddTotalBet show totalBet and hide
	/// win; SetWin and AddWin do the reverse.
	/// </summary>
	public N_UITKTextNumUpdater totalBet;
	public N_UITKTextNumUpdater win;
	public N_UITKTextNumUpdater buyIn;

	/// <summary>
	/// Maps a packet's runtime Type to its handler. A dequeued packet whose type has no entry is
	/// dropped without running anything.
	/// </summary>
	private Dictionary<Type, PacketHandler> handlerTable;
	/// <summary>
	/// While networkLock is true, Update leaves the ordinary queue untouched. lockTime adds up
	/// frame time spent locked and is reset to zero each time an ordinary packet's handler starts.
	/// </summary>
	bool networkLock;
	float lockTime;

	bool NetworkLock
	{
		get => networkLock;
		set => networkLock = value;
	}

	/// <summary>
	/// Records the type of the packet most recently taken from either queue in Update, just before
	/// its handler starts.
	/// </summary>
	protected System.Type lockPacketType;
	/// <summary>
	/// Three separate queues: ordinary packets wait for the lock, quick packets are handled even
	/// while it is set, and achieveQueue is drained one packet per call through
	/// popNextAchieveQueue.
	/// </summary>
	private Queue<object> packetQueue = new Queue<object>(64);
	private Queue<object> quickPacketQueue = new Queue<object>(64);
	private Queue<object> achieveQueue = new Queue<object>(64);

	private PanelTopUIMenu scrTopMenu;

	/// <summary>
	/// An instance of blockColliderPre placed under the top menu's click sensor. Its layer is set
	/// to 17 when it is created and again whenever the menu is opened.
	/// </summary>
	GameObject topMenuBlockObj;
	public GameObject blockColliderPre;

	public BJUserManager userInfoManager;
	public long myTotalBet
	{
		get
		{
			long total = 0;
			// Needs Areas, which is created in onTableInfo; reading this earlier throws.
			for (int i = 0; i < Areas.Length; i++)
			{
				total += Areas[i].Total;
			}
			return total;
		}
	}
	/// <summary>
	/// Sums every entry of n64ReBet, so it covers the whole array taken from the last bet request,
	/// not only the three areas that Rebet and RebetX2 charge.
	/// </summary>
	long myTotalRebet
	{
		get
		{
			long total = 0;
			for (int i = 0; i < n64ReBet.Length; i++)
			{
				total += n64ReBet[i];
			}
			return total;
		}
	}
	/// <summary>
	/// Holds the previous round's stake per area. onBetReq replaces the whole array with the
	/// packet's array, so its length afterwards follows the packet.
	/// </summary>
	long[] n64ReBet = new long[35];

	/// <summary>
	/// Shown from Start until the player has a seat. It is destroyed by OnResSitDown for the
	/// player's own user number, by onTableInfo once a profile exists or a hand is running, by
	/// onMySeatDown and by OnDestroy; leaveMySeat shows it again.
	/// </summary>
	GameObject sitDownToast;
	GameObject PlaceYourBets;

	public N_SoundPlayer sndPlayer;

	[SerializeField] GameObject goBtnMenu;
	[SerializeField] public GameObject nguiTopAnchor;

	/// <summary>
	/// The guard makes a second call keep the existing dictionary. Without it, Dictionary.Add would
	/// throw on the first duplicate key.
	/// </summary>
	void InitHandlerTable()
	{
		if (handlerTable != null)
		{
			return;
		}
		handlerTable = new Dictionary<System.Type, PacketHandler>();

		handlerTable.Add(typeof(MPSC_BJ_TABLE_INFO), new PacketHandler(onTableInfo));
		handlerTable.Add(typeof(MPSC_BJ_BET_REQ), new PacketHandler(onBetReq));
		handlerTable.Add(typeof(MPSC_BJ_FIRST_CARD_INFO), new PacketHandler(onFirstCardInfo));
		handlerTable.Add(typeof(MPSC_BJ_CARD_INFO), new PacketHandler(onCardInfo));
		handlerTable.Add(typeof(MPSC_BJ_DEALERCARD_INFO), new PacketHandler(onDealerCardInfo));
		handlerTable.Add(typeof(MPSC_BJ_PLACERESULT_INFO), new PacketHandler(onPlaceResultInfo));
		handlerTable.Add(typeof(MPSC_BJ_RESULT_INFO), new PacketHandler(onResultInfo));
		handlerTable.Add(typeof(MPSC_BJ_INSURANCE_REQ), new PacketHandler(onInsuranceReq));
		handlerTable.Add(typeof(MPSC_BJ_INSURANCE_INFO), new PacketHandler(onInsuranceInfo));
		handlerTable.Add(typeof(MPSC_BJ_COMMAND_REQ), new PacketHandler(onCommandReq));
		handlerTable.Add(typeof(MPSC_BJ_CARD_SHUFFLE), new PacketHandler(onCardShuffle));
		handlerTable.Add(typeof(MPSC_BJ_POINT_TIME), new PacketHandler(onPointTime));
		handlerTable.Add(typeof(MPSC_BJ_SOCIAL_INFO), new PacketHandler(onSocialInfo));
		handlerTable.Add(typeof(MPSC_BJ_POINT_PAYMENT), new PacketHandler(onPointPayment));

		handlerTable.Add(typeof(MPSC_BANKRUPT), new PacketHandler(OnResBankrupt));
		handlerTable.Add(typeof(MPSC_SEAT_DOWN3), new PacketHandler(OnResSitDown));
		handlerTable.Add(typeof(MPSC_ACCOUNT_RES), new PacketHandler(OnResAccountCash));

		handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT), new PacketHandler(OnResChangeAccount));

		handlerTable.Add(typeof(MPSC_SEAT_INFO), new PacketHandler(OnResSeatInfo));
		handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES), new PacketHandler(OnCloseInfo));

		handlerTable.Add(typeof(MPBT_MSG), new PacketHandler(OnSysMsg));

		handlerTable.Add(typeof(MPSC_STAGE_CLEAR), new PacketHandler(OnStageClear));
		handlerTable.Add(typeof(MPSC_STAGE_END_REQ), new PacketHandler(onStageEndReq));
		handlerTable.Add(typeof(MPSC_STAGE_INFO), new PacketHandler(OnStageInfo));

		handlerTable.Add(typeof(MPSC_ACHIEVEMENT_INFO), new PacketHandler(OnAchievementInfo));
		handlerTable.Add(typeof(MPSC_R_STATUS_INFO), new PacketHandler(OnResRStatusInfo));

		handlerTable.Add(typeof(MPSC_QUEST_COMPLETE), new PacketHandler(OnResQuestComplete));
    }

	/// <summary>
	/// Publishes the instance and copies the local user number into GlobalData before any packet
	/// can arrive. OnResSitDown and onPointPayment compare server user numbers against that value.
	/// </summary>
	void Awake()
	{
		instance = this;
		UserNo myUserNo = DataHelper.Instance().Find<UserNo>();
		GlobalData.g_iMyUserNo = myUserNo.userNo;

		dealerAni = FindObjectOfType<BJDealerAni>();
	}

	/// <summary>
	/// Brings back the menu button that OnClickMenu hid when the top menu opened.
	/// </summary>
	public void OnTopUIClose()
	{
		goBtnMenu.SetActive(true);
	}

	/// <summary>
	/// Opens the top menu, moves the blocking collider to layer 17 and hides the menu button until
	/// OnTopUIClose restores it.
	/// </summary>
	public void OnClickMenu()
	{
		sndPlayer.playSound(2);
		scrTopMenu.TopUIShow(true);

		topMenuBlockObj.layer = 17;
		goBtnMenu.SetActive(false);
	}

	/// <summary>
	/// initBetSprArr must run first, because setBetBtLimit, which onTableInfo calls, writes into
	/// the sprite array it fills. The resolution branch then picks the deck and trash dummies for
	/// the aspect ratio, and the handler table is built before Update can dispatch any packet.
	/// </summary>
	void Start()
	{
		initBetSprArr();

		PlaceYourBets = GameObject.Find("/tk2dCamera/PlaceYourBets");
		PlaceYourBets.SetActive(true);

		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// parent = deck, trash
		if (N_Utils.is4x3Resolution())
		{
			Debug.Log("Resolution 4 x 3");
			deck = GameObject.Find("/tk2dCamera/NewDummy/4x3").transform;
			trash = GameObject.Find("/tk2dCamera/TrashDummy/4x3").transform;

            Camera[] cams = Camera.allCameras;
            foreach (Camera camItem in cams)
            {
                if (camItem.orthographic == false)
                {
                    // The perspective camera's depth is set per aspect ratio to fit the table.
                    camItem.transform.localPosition = new Vector3(0f, 0f, -200f);
                }
            }
        }
		else if (N_Utils.is3x2Resolution())
		{
			Debug.Log("Resolution 3 x 2");
			deck = GameObject.Find("/tk2dCamera/NewDummy/3x2").transform;
			trash = GameObject.Find("/tk2dCamera/TrashDummy/3x2").transform;

            Camera[] cams = Camera.allCameras;
            foreach (Camera camItem in cams)
            {
                if (camItem.orthographic == false)
                {
                    camItem.transform.localPosition = new Vector3(0f, 0f, -100f);
                }
            }
        }
		else if (N_Utils.is16x10Resolution())
		{
			Debug.Log("Resolution 16 x 10");
			deck = GameObject.Find("/tk2dCamera/NewDummy/16x10").transform;
			trash = GameObject.Find("/tk2dCamera/TrashDummy/16x10").transform;

            Camera[] cams = Camera.allCameras;
            foreach (Camera camItem in cams)
            {
                if (camItem.orthographic == false)
                {
                    camItem.transform.localPosition = new Vector3(0f, 0f, -50f);
                }
            }
        }
		else
		{
			Debug.Log("Default :: Resolution 16 x 9");
			deck = GameObject.Find("/tk2dCamera/NewDummy/16x9").transform;
			trash = GameObject.Find("/tk2dCamera/TrashDummy/16x9").transform;

            Camera[] cams = Camera.allCameras;
            foreach (Camera camItem in cams)
            {
                if (camItem.orthographic == false)
                {
                    camItem.transform.localPosition = new Vector3(0f, 0f, -10f);
                }
            }
        }

		// Resets the global time scale so HOTween tweens and WaitForSeconds delays in the handlers
		// run at normal speed.
		Time.timeScale = 1f;

		// On a 4:3 screen the menu button starts hidden.
		goBtnMenu.SetActive(!N_Utils.is4x3Resolution());

		// The 999999 duration keeps this toast up until one of the seat paths destroys it.
		sitDownToast = PopupManager.Instance.showToastMsg(StringPack.STRING_SICBO_SEATDOWNMSG, 999999, 1000);
		SceneManager.Instance.SetSceneObject(this.gameObject);

		sndPlayer = GetComponent<N_SoundPlayer>();
		sndPlayer.playBGM(0);
		InitHandlerTable();

		N_AchieveManager.Instance.initAchieveManager();
		// OnAllAhieveOut runs after the achievement manager has shown everything it holds.
		// OnUnHandleAhieveOut hands packets that manager does not process back to this class's
		// handler table.
		N_AchieveManager.Instance.achieveAllOutCallBack = new N_AchieveManager.AchieveAllOutCallBack(OnAllAhieveOut);
		N_AchieveManager.Instance.unHandleAchieveOutCallBack = new N_AchieveManager.UnHandleAchieveOutCallback(OnUnHandleAhieveOut);

		if (userInfoManager == null)
		{
			userInfoManager = GameObject.Find("/tk2dCamera/Users").GetComponent<BJUserManager>();
		}

        // The shared top-menu panel is moved under this scene's NGUI anchor before its script is
        // initialised with this manager's object.
        AssignManager.Instance.goPanelTopMenu.transform.parent = nguiTopAnchor.transform;

        scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
		scrTopMenu.Init(this.gameObject);

		topMenuBlockObj = Instantiate(blockColliderPre);
		topMenuBlockObj.transform.parent = scrTopMenu.goSensorClick.transform;
		topMenuBlockObj.transform.localPosition = Vector3.zero;
		topMenuBlockObj.name = "blockCollider";
		topMenuBlockObj.layer = 17;

		PopupManager.Instance.ClearLoading();

		sndPlayer.playSound(9);
		// Deal stays disabled until a chip lands on an area, which happens in Done,
		// OnReleaseDraggableChip, the rebet coroutines or OnClickMaxDeal.
		BtnDeal.Disabled = true;

		Debug.Log("Done BJManager.Start()");
	}

    void OnDestroy()
	{
		Destroy(sitDownToast);
	}

	/// <summary>
	/// Rebet is offered only when the player is seated, the stored rebet sum fits in the account,
	/// the sum is not zero, and the account still covers the table minimum. Example: account 1,000
	/// with a rebet sum of 1,200 fails the second check.
	/// </summary>
	public bool IsRebetBtnActive()
	{
		if (GlobalData.g_bMySeat == -1)
		{
			Debug.Log("myseat is -1");
			return false;
		}

		long rebetSum = myTotalRebet;

		if (rebetSum > userInfoManager.myProfile.userAccount)
		{
			Debug.Log("not enough money : " + rebetSum + " / " + userInfoManager.myProfile.userAccount);
			return false;
		}
		if (rebetSum == 0)
		{
			Debug.Log("rebet is 0");
			return false;
		}

		if (userInfoManager.myProfile.userAccount < n64MinBet)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Each stored stake doubled must stay within n64MaxBet, and the doubled sum must fit in the
	/// account. Example: maximum 500 with one stored stake of 300 gives 600 and fails. This check
	/// has no zero-sum test, so an all-zero rebet passes whenever the account covers the minimum.
	/// </summary>
	public bool IsRebetX2BtnActive()
	{
		if (GlobalData.g_bMySeat == -1)
		{
			return false;
		}

		long rebetSum = myTotalRebet;
		for (int i = 0; i < n64ReBet.Length; i++)
		{
			if (n64ReBet[i] * 2 > n64MaxBet)
			{
				return false;
			}
		}

		if (rebetSum * 2 > userInfoManager.myProfile.userAccount)
		{
			return false;
		}

		if (userInfoManager.myProfile.userAccount < n64MinBet)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Uses the whole area total at cmdAreaIdx, doubled, and compares it against both the account
	/// and n64MaxBet.
	/// </summary>
	public bool IsDoublebetBtnActive()
	{
		if (GlobalData.g_bMySeat == -1)
		{
			return false;
		}

		long betSum = myTotalBet;
		if (betSum == 0)
		{
			return false;
		}

		// cmdAreaIdx comes from the latest command request.
		if (Areas[(int)cmdAreaIdx].Total * 2 > userInfoManager.myProfile.userAccount)
		{
			return false;
		}

		if ((Areas[(int)cmdAreaIdx].Total * 2) > n64MaxBet)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// chip button enable
	/// </summary>
	/// <param name="p_index"> 블랙잭 칩 인덱스 </param>
	/// <param name="enable"> 활성화 여부 </param>
	public void setChipAble(int p_index, bool enable)
	{
		// Sets three things from enable: the button's Disabled flag, its drag component, and the
		// slot's "Disabled" child. The chip's two "Effect" highlights are cleared only while this
		// manager component itself is disabled.
		if ((p_index >= 0) && (p_index <= chipsBtns.Length))
		{
			chipsBtns[p_index].gameObject.GetComponent<tk2dUIUpDownButtonExt>().Disabled = !enable;
			chipsBtns[p_index].gameObject.GetComponent<tk2dUIDragItem>().enabled = enable;
			chipsPos[p_index].Find("Disabled").gameObject.SetActive(enable);

			if (this.enabled == false)
			{
				chipsPos[p_index].Find("Effect").gameObject.SetActive(false);
				chipsBtns[p_index].Find("Effect").gameObject.SetActive(false);
			}
		}

		// The level caps run after the normal enable, so at low levels they override it: chips
		// from index 3 up need level 5, and chips from index 1 up need level 3.
		if (p_index >= 3 && GlobalData.g_bLevel < 5)
		{
			chipsBtns[p_index].gameObject.GetComponent<tk2dUIDragItem>().enabled = false;
		}
		else if (p_index >= 1 && GlobalData.g_bLevel < 3)
		{
			chipsBtns[p_index].gameObject.GetComponent<tk2dUIDragItem>().enabled = false;
		}
	}

	/// <summary>
	/// Clears every area, then recomputes chip availability only when the player is seated and has
	/// a profile. onTableInfo and ClearBet both end the stage through this method.
	/// </summary>
	public void cleanStage()
	{
		Debug.Log("cleanStage called!!!!!!!");

		for (int i = 0; i < Areas.Length; i++)
		{
			Areas[i].Clear();
		}

		if (GlobalData.g_bMySeat != -1 && userInfoManager.myProfile != null)
		{
			setBetChipAble(userInfoManager.myProfile.userAccount, n64MaxBet);
		}
	}

	/// <summary>
	/// Accumulates frame time for the once-per-second countdown in Update.
	/// </summary>
	float t;
	/// <summary>
	/// OnDownChipSelection sets isDragging and selectedChip and OnReleaseDraggableChip clears them.
	/// Update reads them to highlight the area under the dragged chip.
	/// </summary>
	bool isDragging;
	tk2dUIItem selectedChip;

	public GameObject tutoBetArrowObj;
	public GameObject tutoDealArrowObj;

	void Update()
	{
		// While a chip is dragged, each unlocked area whose collider overlaps the chip's collider
		// plays its selected look and every other unlocked area plays its basic look. Locked areas
		// are not touched.
		if (isDragging && selectedChip != null)
		{
			for (int i = 0; i < Areas.Length; i++)
			{
				if (Areas[i].isLockedArea() == false)
				{
					if (selectedChip.GetComponent<Collider>().bounds.Intersects(Areas[i].GetComponent<Collider>().bounds))
					{
						Areas[i].PlaySelect();
					}
					else
					{
						Areas[i].PlayBasic();
					}
				}
			}
		}
		else
		{
			isDragging = false;
			selectedChip = null;
		}

		t += Time.deltaTime;

		// Counts down once per second. SPTimeRemain can reach -1, after which the countdown stops
		// until a packet resets it.
		if (t >= 1f && SPTimeRemain >= 0)
		{
			// t is set to zero rather than reduced by one second, so any fraction of a second past
			// the tick is dropped.
			t = 0f;
			SPTimeRemain--;
			if (SPTimeRemain >= 0)
			{
				// Converts the remaining seconds to mm:ss. Example: 125 gives "02:05". The minute
				// is taken modulo 60, so hours are not shown.
				int second = SPTimeRemain % 60;
				int minute = ((SPTimeRemain - second) / 60) % 60;
				txtSPTime.text = string.Format("{0:00}:{1:00}", minute, second);
			}
			else
			{
				txtSPTime.text = string.Format("{0:00}:{1:00}", 0, 0);
			}
			// The gauge fills as time runs out. Example: 30 left of 120 gives a clip width of
			// 0.75.
			sprSPGauge.ClipRect = new Rect(0f, 0f, 1f - (((float)SPTimeRemain) / ((float)SPTimeLimit)), 1f);
		}

		// The network manager is pumped once per frame before either queue is read.
		if (NetworkManager.instance)
			NetworkManager.instance.PopPacket();

		// Quick packets skip the network lock and take priority. While any are queued, the early
		// return leaves the ordinary queue untouched for that frame.
		lock (quickPacketQueue)
		{
			object packet = quickPacketQueue.Count > 0 ? quickPacketQueue.Dequeue() : null;
			if (packet != null)
			{
				System.Type packetType = packet.GetType();
				lockPacketType = packetType;
				if (handlerTable.ContainsKey(packetType))
				{
					Debug.Log("Quick Packet Queue Deque! " + packetType.Name);
					StartCoroutine(handlerTable[packetType](packet));
				}
				// Only one packet is handled per frame.
				return;
			}
		}

		// Ordinary packets go through one at a time. Each handler sets NetworkLock on entry and
		// clears it when done, so the next packet starts only after the current animation sequence
		// has finished.
		if (NetworkLock == false)
		{
			lock (packetQueue)
			{
				object packet = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;
				if (packet == null)
					return;
				System.Type packetType = packet.GetType();
				lockPacketType = packetType;
				if(handlerTable.ContainsKey(packetType))
				{
					// The locked-time counter restarts with each ordinary packet's handler.
					lockTime = 0;
					StartCoroutine(handlerTable[packetType](packet));
				}
			}
		}
		else
		{
			lockTime += Time.deltaTime;
		}
	}

	/// <summary>
	/// Handles a drop after dragging. The first area whose collider overlaps the chip decides the
	/// outcome: a locked area shows the VIP toast, an area whose first place already holds
	/// n64MaxBet shows the limit toast, and any other area takes the chip. A button renamed
	/// "limited" is ignored entirely.
	/// </summary>
	private void OnReleaseDraggableChip(tk2dUIItem item)
	{
		BJBetArea currentArea = null;
		if (item.name == "limited")
		{
			return;
		}

		for (int i = 0; i < Areas.Length; i++)
		{
			if (item.GetComponent<Collider>().bounds.Intersects(Areas[i].GetComponent<Collider>().bounds))
			{
				if (Areas[i].isLockedArea())
				{
					PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_LOW_VIP_LEVEL, Areas[i].UnlockVipLv), 1f, 1000);
				}
				else if (Areas[i].bundles[0].chipbundle.Total == n64MaxBet)
				{
					PopupManager.Instance.showToastMsg(StringPack.STRING_EXCESS_MAX_BETTING, 1f, 1000);
				}
				else
				{
					currentArea = Areas[i];
				}
				break;
			}
		}

		int itemIndex = -1;
		if (currentArea != null)
		{
			// The button's name is its chip index. If the name does not parse, or the area refuses
			// the chip for the current total, no bet is placed but the chip still snaps back.
			if (int.TryParse(item.name, out itemIndex) && currentArea.IsAddable(itemIndex, myTotalBet))
			{
				sndPlayer.playSound(2);
				currentArea.Add(itemIndex);
				if (tutoBetArrowObj != null)
				{
					Destroy(tutoBetArrowObj);
					tutoBetArrowObj = null;
					if (tutoDealArrowObj != null)
					{
						tutoDealArrowObj.SetActive(true);
					}
				}
				// On this drag path the account is charged right away, and the chip is added to
				// the area in the same call. The tap path instead splits the work between
				// OnClickBetChipArea and Done.
				userInfoManager.myProfile.userAccount -= betChipValues[itemIndex];
				AddTotalBet(betChipValues[itemIndex]);
				setBetChipAble(userInfoManager.myProfile.userAccount, n64MaxBet);
				BtnDeal.Disabled = false;
				currentArea.PlayBetting();
			}
		}

		// The chip always snaps back to its slot, whether or not the bet was placed.
		Vector3 pos = chipsPos[int.Parse(item.name)].localPosition;
		item.transform.localPosition = new Vector3(pos.x, pos.y, item.transform.localPosition.z);

		selectedChip = null;
		isDragging = false;
	}

	/// <summary>
	/// For players below level 5, pressing one of the five buttons at a level-capped index shows a
	/// toast naming the required level and stops. Otherwise the pressed chip becomes the selection:
	/// its index is stored, dragging starts, and only its two "Effect" children are lit.
	/// </summary>
	void OnDownChipSelection(tk2dUIItem item)
	{
		if (GlobalData.g_bLevel < 5)
		{
			for (int i = 0; i < 5; i++)
			{
				if (item.transform == chipsBtns[i])
				{
					if (i >= 3 && GlobalData.g_bLevel < 5)
					{
						PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERLEVEL_LIMITED, 5), 1f, 1000);
						return;
					}
					else if (i >= 1 && GlobalData.g_bLevel < 3)
					{
						PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_USERLEVEL_LIMITED, 3), 1f, 1000);
						return;
					}
				}
			}
		}

		if (item.gameObject.name == "limited")
		{
			return;
		}

		if (item.GetComponent<tk2dUIUpDownButtonExt>().Disabled)
		{
			return;
		}

		// chipsBtnIdx keeps this index for the tap path. A later tap on an area identifies the
		// selected chip by the lit "Effect" child set below.
		chipsBtnIdx = int.Parse(item.name);

		isDragging = true;
		selectedChip = item;
		for (int i = 0; i < chipsPos.Length; i++)
		{
			if (int.Parse(item.name) == i)
			{
				chipsPos[i].Find("Effect").gameObject.SetActive(true);
				chipsBtns[i].Find("Effect").gameObject.SetActive(true);
			}
			else
			{
				chipsPos[i].Find("Effect").gameObject.SetActive(false);
				chipsBtns[i].Find("Effect").gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// lockBetChipArea is taken around every read and write of betChipAreaDisabled. The flag is
	/// what turns away a second input: C# Monitor locks are re-entrant on one thread, and Unity
	/// input, coroutines and tween callbacks all run on the main thread.
	/// </summary>
	object lockBetChipArea = new object();
	/// <summary>
	/// Set by the chip press, then set again to the lit chip when an area is tapped. Done reads it
	/// after the tween, so it must not change between the tap and the callback.
	/// </summary>
	int chipsBtnIdx;
	BJBetArea betArea;
	bool betChipAreaDisabled;
	/// <summary>
	/// Handles a tap on a betting area. It finds the area whose transform was tapped, rejects
	/// locked or full areas, picks the first chip whose effect is lit and whose button is enabled,
	/// checks that the area accepts it and that the account covers it, then flies the button to the
	/// area's next chip position.
	/// </summary>
	void OnClickBetChipArea(tk2dUIItem item)
	{
		lock (lockBetChipArea)
		{
			if (betChipAreaDisabled)
			{
				Debug.Log("locked ...");
				return;
			}
			else
			{
				// betChipAreaDisabled guards against re-entry. Every early return below must clear
				// it again; otherwise taps on the betting area stay blocked until Done() or
				// another reset runs.
				betChipAreaDisabled = true;
			}

			BJBetArea currentArea = null;
			Transform currentPos = null;
			for (int i = 0; i < Areas.Length; i++)
			{
				if (item.transform == Areas[i].transform)
				{
					if (Areas[i].isLockedArea())
					{
						PopupManager.Instance.showToastMsg(string.Format(StringPack.STRING_LOW_VIP_LEVEL, Areas[i].UnlockVipLv), 1f, 1000);
						betChipAreaDisabled = false;
						return;
					}
					else if (Areas[i].bundles[0].chipbundle.Total == n64MaxBet)
					{
						PopupManager.Instance.showToastMsg(StringPack.STRING_EXCESS_MAX_BETTING, 1f, 1000);
						betChipAreaDisabled = false;
						return;
					}
					currentArea = Areas[i];
					currentPos = Areas[i].bundles[0].chipbundle.GetNextPos();
					break;
				}
			}

			if (currentArea == null)
			{
				betChipAreaDisabled = false;
				Debug.Log("area null");
				return;
			}

			// Only one chip has its effect lit at a time, because OnDownChipSelection turns the
			// others off. If none is lit, the loop ends and the guard flag is released below.
			for (int i = 0; i < chipsPos.Length; i++)
			{
				if ((chipsPos[i].Find("Effect").gameObject.activeSelf && (chipsBtns[i].GetComponent<tk2dUIUpDownButtonExt>().Disabled == false)))
				{
					if (currentArea.IsAddable(i, myTotalBet) && userInfoManager.myProfile.userAccount >= betChipValues[chipsBtnIdx])
					{
						sndPlayer.playSound(2);

						if (tutoBetArrowObj != null)
						{
							Destroy(tutoBetArrowObj);
							tutoBetArrowObj = null;
                            if (tutoDealArrowObj != null)
                            {
                                tutoDealArrowObj.SetActive(true);
                            }
                        }
						chipsBtnIdx = i;
						betArea = currentArea;

						// This finds the drop point in the button's own parent space. Assigning
						// Transform.parent keeps the world position, so the button is briefly
						// parented to the target, placed at its origin, then moved back. Its local
						// position at that moment is the target seen from the original parent. The
						// real position is then restored so the tween can start from it.
						Transform tmpParent = chipsBtns[i].parent;
						Vector3 tmpLocalPos = chipsBtns[i].localPosition;
						chipsBtns[i].parent = currentPos;
						chipsBtns[i].localPosition = new Vector3(0f, 0f, -20f);
						chipsBtns[i].parent = tmpParent;

						Vector3 back = new Vector3(chipsBtns[i].localPosition.x, chipsBtns[i].localPosition.y, chipsBtns[i].localPosition.z);
						chipsBtns[i].localPosition = tmpLocalPos;

						// The chip's value is taken from the account before the tween starts.
						// Done() only adds the chip to the area and the total bet, so the two
						// halves must stay paired.
						userInfoManager.myProfile.userAccount -= betChipValues[chipsBtnIdx];

						// The 0.15-second tween calls Done on completion, and Done finishes the
						// bet that this click started.
						HotweenAnimation.MoveTo(chipsBtns[i], back, 0f, 0.15f, Holoville.HOTween.EaseType.EaseOutQuad, Done);
					}
					else
					{
						Debug.Log("addable false?");
						betChipAreaDisabled = false;
					}
					return;
				}
			}
			Debug.Log("disabled all buttons?");
			betChipAreaDisabled = false;
		}
	}

	/// <summary>
	/// Runs when the chip tween completes. It relies on betArea and chipsBtnIdx still holding the
	/// values set by the click that started the tween.
	/// </summary>
	private void Done()
	{
		// Runs under the same lock as the click. It adds the chip to the area, raises the
		// total-bet label, recomputes chip availability from the already charged account, and then
		// returns the button to its home slot.
		lock (lockBetChipArea)
		{
			betArea.Add(chipsBtnIdx);
			AddTotalBet(betChipValues[chipsBtnIdx]);
			setBetChipAble(userInfoManager.myProfile.userAccount, n64MaxBet);
			betArea.PlayBetting();

			Vector3 pos = chipsPos[chipsBtnIdx].localPosition;
			chipsBtns[chipsBtnIdx].parent = chipsPos[chipsBtnIdx].parent;
			// The button is snapped back to its home slot. The z of -200 keeps it in front of the
			// table.
			chipsBtns[chipsBtnIdx].localPosition = new Vector3(pos.x, pos.y, -200f);

			// Releasing betArea and the flag here lets the next tap on an area proceed. Deal
			// becomes available now that a chip is on the table.
			betArea = null;
			betChipAreaDisabled = false;
			BtnDeal.Disabled = false;
		}
	}

	/// <summary>
	/// Refreshes the top-menu money and recomputes chips from GlobalData.g_lTotAccount rather than
	/// the local profile. Max Deal is enabled again, and Deal only while some bet remains.
	/// </summary>
	public void UnDo()
	{
		sndPlayer.playSound(29);
		GlobalData.updateTopMenuMoney();
		setBetChipAble(GlobalData.g_lTotAccount, n64MaxBet);
		BtnMaxDeal.Disabled = false;
		if (myTotalBet == 0)
		{
			BtnDeal.Disabled = true;
		}
	}

	/// <summary>
	/// Slides the basic betting panel 200 units down over 0.3 seconds and hands the tween callback
	/// on to the caller.
	/// </summary>
	void HideBasicBettingUI(Holoville.HOTween.Core.TweenDelegate.TweenCallback del)
	{
		HotweenAnimation.MoveTo(trsBasicBettingUI, new Vector3(trsBasicBettingUI.localPosition.x, trsBasicBettingUI.localPosition.y - 200f, trsBasicBettingUI.localPosition.z), 0f, 0.3f, Holoville.HOTween.EaseType.EaseOutQuad, del);
	}

	/// <summary>
	/// Sets both the input guard and NetworkLock so that no queued packet runs between the old
	/// round's cleanup and the new bet. RebetX2 clears both flags when it finishes.
	/// </summary>
	void OnClickBtnBetX2()
	{
		lock (lockBetChipArea)
		{
			if (betChipAreaDisabled || BtnBetX2.Disabled)
			{
				return;
			}
			betChipAreaDisabled = true;

			sndPlayer.playSound(2);
			NetworkLock = true;
			PlaceYourBets.SetActive(false);
			StartCoroutine(RebetX2());
		}
	}

	/// <summary>
	/// Clears last round's table and rebets every stored stake at twice its value. Dealer cards and
	/// all bundles are sent to the trash and insurance money is collected. After a one-second wait,
	/// each area is refilled, the first three doubled stakes are charged, and the bet and deal
	/// packets are sent. The play UI then appears.
	/// </summary>
	IEnumerator RebetX2()
	{
		lock (lockBetChipArea)
		{
			trsBasicBettingUI.gameObject.SetActive(false);
			trsReBettingUI.gameObject.SetActive(false);

			totalSum = 0;
			totalBetCount = 0;
			winCount = 0;

			StartCoroutine(TrashDealerCards());
			// The trash coroutines run in parallel. Only the one-second wait below holds the
			// refill back until they are done.
			for (int i = 0; i < Areas.Length; i++)
			{
				Areas[i].GainInsuranceMoney();
				for (int j = 0; j < Areas[i].bundles.Length; j++)
				{
					StartCoroutine(Areas[i].bundles[j].Trash());
				}
			}
			// Waits for the trash animations before the areas are cleared and refilled.
			yield return new WaitForSeconds(1f);

			sndPlayer.playSound(25);

			win.setLabelLongWithOrigin(0);
			SetTotalBet(0);
			for (int i = 0; i < Areas.Length; i++)
			{
				Areas[i].Clear();
				// Every area is set to its doubled stake. Example: a stored stake of 200 on area 1
				// becomes a total of 400 there.
				Areas[i].SetTotal(n64ReBet[i] * 2);
			}
			// Only areas 0 to 2 are charged, matching the three betting areas.
			userInfoManager.myProfile.userAccount -= (n64ReBet[0] * 2) + (n64ReBet[1] * 2) + (n64ReBet[2] * 2);
			SetTotalBet((n64ReBet[0] * 2) + (n64ReBet[1] * 2) + (n64ReBet[2] * 2));
			setBetChipAble(userInfoManager.myProfile.userAccount, n64MaxBet);

			NetworkLock = false;
			BtnDeal.Disabled = false;

			Areas[0].ResetBet();
			Areas[1].ResetBet();
			Areas[2].ResetBet();

			// The bet packet carries area 0 and an amount of zero. The only difference from Rebet
			// is bMoneyType, 0x40 here and 0x20 there. The deal request follows straight after it.
			MPCS_BJ_BET_RES packet = new MPCS_BJ_BET_RES();
			packet.HWord = FPPacketBJ.HPD_BJ;
			packet.LWord = FPPacketBJ.MPCS_BJ_BET_RES_TAG;
			packet.cAreaIdx = 0;
			packet.bMoneyType = 0x40;
			packet.wBetAmount = 0;
			NetworkManager.SendPacketToGame(packet);

			NetworkManager.SendPacketToGame(new MPCS_BJ_DEAL_REQ() { HWord = FPPacketBJ.HPD_BJ, LWord = FPPacketBJ.MPCS_BJ_DEAL_REQ_TAG });
			trsBasicBettingUI.gameObject.SetActive(false);
			trsReBettingUI.gameObject.SetActive(false);

			ShowPlayUI();

			betChipAreaDisabled = false;
		}
	}

	/// <summary>
	/// Rebet runs only when bit 0x20 of the stored button mask is set and IsRebetBtnActive passes.
	/// When either check fails, the not-enough-money popup opens, and closing it opens the store.
	/// </summary>
	void OnClickBtnBet()
	{
		lock (lockBetChipArea)
		{
			if (betChipAreaDisabled)
			{
				return;
			}

			if ((dwCommand & 0x0020) == 0x0020 && IsRebetBtnActive())
			{
				betChipAreaDisabled = true;
				sndPlayer.playSound(2);
				NetworkLock = true;
				PlaceYourBets.SetActive(false);
				StartCoroutine(Rebet());
			}
			else
			{
				PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_ENOUGH_MONEY, OnCloseNotEnoughMoney, false);
			}
		}
	}

	void OnCloseNotEnoughMoney()
	{
		PopupManager.Instance.ShowStore();
	}

	/// <summary>
	/// Same sequence as RebetX2, but with single stakes. Here the win and total-bet labels are
	/// reset before the trash animations rather than after the wait. The bet packet uses money type
	/// 0x20.
	/// </summary>
	IEnumerator Rebet()
	{
		lock (lockBetChipArea)
		{
			trsBasicBettingUI.gameObject.SetActive(false);
			trsReBettingUI.gameObject.SetActive(false);

			totalSum = 0;
			totalBetCount = 0;
			winCount = 0;

			win.setLabelLongWithOrigin(0);
			SetTotalBet(0);

			StartCoroutine(TrashDealerCards());
			for (int i = 0; i < Areas.Length; i++)
			{
				Areas[i].GainInsuranceMoney();
				for (int j = 0; j < Areas[i].bundles.Length; j++)
				{
					StartCoroutine(Areas[i].bundles[j].Trash());
				}
			}
			yield return new WaitForSeconds(1f);

			for (int i = 0; i < Areas.Length; i++)
			{
				Areas[i].Clear();
				Areas[i].SetTotal(n64ReBet[i]);
			}

			userInfoManager.myProfile.userAccount -= n64ReBet[0] + n64ReBet[1] + n64ReBet[2];
			SetTotalBet((n64ReBet[0] + n64ReBet[1] + n64ReBet[2]));
			setBetChipAble(userInfoManager.myProfile.userAccount, n64MaxBet);

			NetworkLock = false;
			BtnDeal.Disabled = false;

			sndPlayer.playSound(2);

			Areas[0].ResetBet();
			Areas[1].ResetBet();
			Areas[2].ResetBet();

			MPCS_BJ_BET_RES packet = new MPCS_BJ_BET_RES();
			packet.HWord = FPPacketBJ.HPD_BJ;
			packet.LWord = FPPacketBJ.MPCS_BJ_BET_RES_TAG;
			packet.cAreaIdx = 0;
			packet.bMoneyType = 0x20;
			packet.wBetAmount = 0;
			NetworkManager.SendPacketToGame(packet);

			NetworkManager.SendPacketToGame(new MPCS_BJ_DEAL_REQ() { HWord = FPPacketBJ.HPD_BJ, LWord = FPPacketBJ.MPCS_BJ_DEAL_REQ_TAG });

			ShowPlayUI();

			betChipAreaDisabled = false;
		}
	}

	/// <summary>
	/// n64MaxBet is the per-area limit in use, and setBetBtLimit rewrites it from the player's
	/// level. n64MinBet comes from the table-info packet and also feeds that level cap.
	/// </summary>
	public long n64MaxBet;
	long n64MinBet;

	/// <summary>
	/// SPTimeRemain holds the seconds left on the social-point timer. Table info, point time and
	/// point payment set it, and Update counts it down. SPTimeLimit is the full period and serves
	/// as the gauge's denominator.
	/// </summary>
	int SPTimeRemain;
	ushort SPTimeLimit;

	public GameObject BJCard;
	public GameObject BJCardScore;

	BJDealerAni dealerAni;
	GameObject dealerScore;
	/// <summary>
	/// Area and place from the latest command request. SetCommand, SendCommand and
	/// IsDoublebetBtnActive act on this hand.
	/// </summary>
	sbyte cmdAreaIdx;
	sbyte cmdPlaceIdx;
	/// <summary>
	/// Index 0 is the dealer's up card and index 1 the hidden card. The insurance peek and both
	/// reveal paths index [1] directly, so the hidden card must already be in the list.
	/// </summary>
	List<Transform> dealerCards = new List<Transform>();

	Transform deck;
	Transform trash;
	/// <summary>
	/// Spawns a card at the deck position and moves it to the target slot. Its sorting orders come
	/// from the current dealer card count. Example: with two dealer cards already, the front gets 3
	/// and the back 4, and ChangeOrder swaps them to front 3, back 0 after 0.1 seconds. With back
	/// true, the card keeps its back on top. The caller adds the returned transform to dealerCards.
	/// </summary>
	Transform DealCard(string card, Transform to, float delay = 0f, bool back = false)
	{
		sndPlayer.playSound(3);

		Transform trs = ((GameObject)Instantiate(BJCard)).transform;
		trs.Find("front").GetComponent<tk2dSprite>().SetSprite(card);
		// The sorting orders grow with the dealer card count, so later cards draw over earlier
		// ones. The back stays above the front until DealCardDone lowers it.
		trs.Find("front").GetComponent<tk2dSprite>().SortingOrder = dealerCards.Count + 1;
		trs.Find("back").GetComponent<tk2dSprite>().SortingOrder = dealerCards.Count + 2;
		trs.parent = deck;
		trs.localPosition = Vector3.zero;
		trs.localRotation = Quaternion.Euler(Vector3.zero);
		trs.localScale = Vector3.one;
		if (back == false)
		{
			StartCoroutine(MoveCard(trs, to, delay, DealCardDone(trs, dealerCards.Count + 1)));
			StartCoroutine(ChangeOrder(trs, dealerCards.Count + 1));
		}
		else
		{
			StartCoroutine(MoveCardCoroutine(trs, to, delay));
		}

		return trs;
	}

	/// <summary>
	/// After 0.1 seconds of travel, the face is drawn above the back. The card therefore turns face
	/// up while it is still moving.
	/// </summary>
	IEnumerator ChangeOrder(Transform trs, int cnt)
	{
		yield return new WaitForSeconds(0.1f);
		trs.Find("front").GetComponent<tk2dSprite>().SortingOrder = cnt;
		trs.Find("back").GetComponent<tk2dSprite>().SortingOrder = 0;
	}

	/// <summary>
	/// Repeats the same ordering once the 0.6-second move has ended, so the card shows its face
	/// even if ChangeOrder's change was overwritten.
	/// </summary>
	IEnumerator DealCardDone(Transform trs, int cnt)
	{
		trs.Find("front").GetComponent<tk2dSprite>().SortingOrder = cnt;
		trs.Find("back").GetComponent<tk2dSprite>().SortingOrder = 0;
		yield break;
	}

	/// <summary>
	/// Reparents the card, then tweens it to the new parent's origin with unit scale and zero
	/// rotation. Because assigning the parent keeps the world position, the move starts from where
	/// the card currently sits on screen.
	/// </summary>
	void MoveCard(Transform trs, Transform to, float delay = 0f, float duration = 0f)
	{
		trs.parent = to;
		HotweenAnimation.MoveTo(trs, Vector3.zero, delay, duration, Holoville.HOTween.EaseType.EaseOutQuad, null);
		HotweenAnimation.ScaleTo(trs, Vector3.one, delay, duration, Holoville.HOTween.EaseType.EaseOutQuad, null);
		HotweenAnimation.RotationTo(trs, Vector3.zero, delay, duration, Holoville.HOTween.EaseType.EaseOutQuad, null);
	}

	/// <summary>
	/// Same move with a fixed 0.6-second duration. When the move ends, it runs the given coroutine
	/// and waits for it to finish.
	/// </summary>
	IEnumerator MoveCard(Transform trs, Transform to, float delay, IEnumerator callback)
	{
		trs.parent = to;
		HotweenAnimation.MoveTo(trs, Vector3.zero, delay, 0.6f, Holoville.HOTween.EaseType.EaseOutQuad, null);
		HotweenAnimation.ScaleTo(trs, Vector3.one, delay, 0.6f, Holoville.HOTween.EaseType.EaseOutQuad, null);
		HotweenAnimation.RotationTo(trs, Vector3.zero, delay, 0.6f, Holoville.HOTween.EaseType.EaseOutQuad, null);

		yield return new WaitForSeconds(0.6f);
		yield return StartCoroutine(callback);
	}

	/// <summary>
	/// Same move without a callback. DealCard starts it without waiting on it, so the caller never
	/// blocks on the travel.
	/// </summary>
	IEnumerator MoveCardCoroutine(Transform trs, Transform to, float delay)
	{
		trs.parent = to;
		HotweenAnimation.MoveTo(trs, Vector3.zero, delay, 0.6f, Holoville.HOTween.EaseType.EaseOutQuad, null);
		HotweenAnimation.ScaleTo(trs, Vector3.one, delay, 0.6f, Holoville.HOTween.EaseType.EaseOutQuad, null);
		HotweenAnimation.RotationTo(trs, Vector3.zero, delay, 0.6f, Holoville.HOTween.EaseType.EaseOutQuad, null);

		yield return new WaitForSeconds(0.6f);
	}

	void OnClickEmoticon()
	{
		sndPlayer.playSound(2);
		PopupManager.Instance.ShowEmoticon();
	}

	/// <summary>
	/// Resets and hides the dealer score, then sends each card to the trash in sequence. After the
	/// wait, it returns the play-position group from the result area to the play area, turns the
	/// hidden-card slot face down, and destroys every dealer card. dealerScore must already exist
	/// here.
	/// </summary>
	IEnumerator TrashDealerCards()
	{
		dealerScore.GetComponent<BJScore>().SetScore(0, 0);
		dealerScore.SetActive(false);

		float step = 0f;
		// Each card starts 0.05 s after the previous one. The wait below covers the last start
		// plus the 0.6 s move.
		for (int i = 0; i < dealerCards.Count; i++)
		{
			MoveCard(dealerCards[i], trash, step, 0.6f);
			StartCoroutine(DealCardChangeOrder(dealerCards[i].transform));
			step += 0.05f;
		}

		yield return new WaitForSeconds(step + 0.6f);

		Transform p = GameObject.Find("/tk2dCamera/DealerArea/Result/playpos").transform;
		if (p != null)
		{
			p.parent = GameObject.Find("/tk2dCamera/DealerArea/Play").transform;
			p.localPosition = Vector3.zero;
			p.localScale = Vector3.one;
			p.localRotation = Quaternion.Euler(0, 0, 0);
		}

		// Restores the hidden-card slot to face-down for the next deal.
		GameObject.Find("/tk2dCamera/DealerArea/FirstDeal/1/pos").transform.localRotation = Quaternion.Euler(0f, 180f, 0f);

		// Removes from the end so the remaining indexes stay valid while cards are destroyed.
		for (int i = dealerCards.Count - 1; i >= 0; i--)
		{
			Destroy(dealerCards[i].gameObject);
			dealerCards.RemoveAt(i);
		}
		dealerCards.Clear();
	}

	/// <summary>
	/// After 0.01 seconds, the back is drawn over the face, so each card arrives in the trash face
	/// down.
	/// </summary>
	IEnumerator DealCardChangeOrder(Transform trs)
	{
		yield return new WaitForSeconds(0.01f);
		trs.Find("front").GetComponent<tk2dSprite>().SortingOrder = 0;
		trs.Find("back").GetComponent<tk2dSprite>().SortingOrder = 1;
		yield return new WaitForSeconds(0.1f);
	}

	void OnClickHelp()
	{
		sndPlayer.playSound(2);

		sndPlayer.playSound(28);
		PopupManager.Instance.CreateGameGuidePopup();
	}

	public GameObject socialGuidePop;
	bool isSPHelpInited = false;

	void OnClickSPHelp()
	{
		sndPlayer.playSound(2);

		sndPlayer.playSound(28);
		socialGuidePop.SetActive(true);
	}

	void spHelpInit()
	{
		if (isSPHelpInited)
		{
			return;
		}

		isSPHelpInited = true;

		Transform trsTemp = socialGuidePop.transform;
		trsTemp.Find("bg/txt1").localPosition = new Vector3(trsTemp.Find("bg/txt1").localPosition.x, trsTemp.Find("bg/txt1").localPosition.y - 20, trsTemp.Find("bg/txt1").localPosition.z);
		trsTemp.Find("bg/txt2").localPosition = new Vector3(trsTemp.Find("bg/txt2").localPosition.x, trsTemp.Find("bg/txt2").localPosition.y - 20, trsTemp.Find("bg/txt2").localPosition.z);
		trsTemp.Find("bg/txt3").localPosition = new Vector3(trsTemp.Find("bg/txt3").localPosition.x, trsTemp.Find("bg/txt3").localPosition.y - 20, trsTemp.Find("bg/txt3").localPosition.z);
	}

	/// <summary>
	/// Opens the account popup in display mode 2 and passes p_obj to it as the callback object.
	/// </summary>
	public void showVipPop(GameObject p_obj = null)
	{
		N_MyAccountPop tVipPop = PopupManager.Instance.showAccount().GetComponent<N_MyAccountPop>();
		tVipPop.showType = 2;
		tVipPop.callbackObj = p_obj;
	}

	public override void OnPacket(object pck)
	{
		System.Type packetType = pck.GetType();
		Debug.Log("------------------------ " + packetType.ToString());

		// Achievement packets bypass both queues and go to the achievement manager. Every other
		// packet waits its turn in Update.
		if (typeof(MPSC_ACHIEVE_INFO) == packetType)
		{
			N_AchieveManager.Instance.addAchieve(pck);
		}
		else
		{
			// The queue is shared with Update, so every enqueue and dequeue takes the same lock.
			lock (packetQueue)
			{
				packetQueue.Enqueue(pck);
			}
		}
	}

	/// <summary>
	/// Quick packets bypass NetworkLock. Update takes at most one of them per frame and, on that
	/// frame, skips the ordinary queue.
	/// </summary>
	public override void OnQuickPacket(object pck)
	{
		Debug.Log("onpacket QUICK");
		lock (quickPacketQueue)
		{
			quickPacketQueue.Enqueue(pck);
		}
	}

	/// <summary>
	/// Rebuilds the whole table from a snapshot. It sets the seat, users, money, chip values and
	/// bet limits, builds Areas once and clears the stage. It then restores the social timer and
	/// prize and hides every panel. If a hand is in progress, it also lays out player cards, chip
	/// totals, result effects, insurance or even-money state and dealer cards without dealing
	/// animations.
	/// </summary>
	IEnumerator onTableInfo(object packet)
	{
		NetworkLock = true;
		MPSC_BJ_TABLE_INFO pck = (MPSC_BJ_TABLE_INFO)packet;

		GameObject.Find("ChannelInfo").gameObject.SetActive(false);

		GlobalData.userTotalAccount = pck.n64DBAccount;
		GlobalData.userTotalPlayingAccount = 0;

		GlobalData.g_bMySeat = pck.cSeatIdx;

		GlobalData.updateTopMenuMoney();

		userInfoManager.addUsersInfo(pck.rSeatData);

		Debug.Log("OnTableInfo : mySeat : " + pck.cSeatIdx + " myProfile is null? " + (userInfoManager.myProfile == null) + " sitDownToast is null ? " + (sitDownToast == null));
		if (userInfoManager.myProfile != null)
		{
			DestroyImmediate(sitDownToast);
			sitDownToast = null;
		}

		AndroidManager.Instance.sendBuyPacket();

		// Chip values, the minimum and the server maximum are stored before setBetBtLimit derives
		// n64MaxBet. cleanStage, further down, then checks chips against both values.
		betChipValues = pck.n64BetChip;
		n64MinBet = pck.n64MinBet;
		_baseMaxBet = pck.n64MaxBet;
		setBetBtLimit();

		Debug.Log("MAXBET :: " + _baseMaxBet);

		SPTimeLimit = pck.wSocialLimitTime;

		// Each chip's button and home slot are labelled with its formatted value. This loop
		// indexes betChipValues by button, so the packet must carry at least one value per button.
		for (int i = 0; i < chipsBtns.Length; i++)
		{
			chipsBtns[i].Find("Amount").GetComponent<tk2dTextMesh>().text = N_Utils.makeMoneyString(betChipValues[i], 3, 0);
			chipsPos[i].Find("Amount").GetComponent<tk2dTextMesh>().text = N_Utils.makeMoneyString(betChipValues[i], 3, 0);
		}

		// Areas are built on the first table info only, and later snapshots reuse them. The third
		// area's unlock level comes from the list below, and each area's two bundles are given the
		// deck and trash dummies.
		if (Areas == null)
		{
			Areas = new BJBetArea[BettingArea.Length];
			// The unlock VIP levels are listed per betting area and assume three areas; the third
			// area needs VIP level 1.
			int[] unlockVipLv = new int[] { 0, 0, 1 };
			for (int i = 0; i < BettingArea.Length; i++)
			{
				Areas[i] = BettingArea[i].Find("BetArea").GetComponent<BJBetArea>();
				Areas[i].Init((sbyte)i, unlockVipLv[i]);
				Areas[i].bundles[0].Init(deck, trash, 40);
				Areas[i].bundles[1].Init(deck, trash, 20);
				Areas[i].SetSpine();
			}
		}

		cleanStage();

		sprSPGauge.ClipRect = new Rect(0f, 0f, (float)(pck.wTimeForSocial / SPTimeLimit), 1f);
		Debug.Log(string.Format("{0}/{1}", pck.wTimeForSocial, pck.wSocialLimitTime));
		int second = 0;
		int minute = 0;
		SPTimeRemain = pck.wTimeForSocial;
		// A remaining time of zero or less shows 00:00.
		if (SPTimeRemain > 0)
		{
			second = SPTimeRemain % 60;
			minute = ((SPTimeRemain - second) / 60) % 60;
		}
		txtSPTime.text = string.Format("{0:00}:{1:00}", minute, second);

		txtPrize.text = GameManager.Instance.ToStringMoney(pck.dwShareReward, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);

        trsBasicBettingUI.gameObject.SetActive(false);
		trsReBettingUI.gameObject.SetActive(false);
		trsPlayUI.gameObject.SetActive(false);
		goBtnSkip.SetActive(false);

		Debug.Log("Playing Game??? " + pck.dwHandState + " myProfile is null??? " + (userInfoManager.myProfile == null) + " game is null??? " + (pck.bjGame == null));

		// Any non-zero hand state removes the sit-down toast, even before the player's profile
		// exists.
		if (pck.dwHandState > 0 && sitDownToast != null)
		{
			DestroyImmediate(sitDownToast);
			sitDownToast = null;
		}

		// 현재 진행 중인 게임이 있다면
		if ((pck.dwHandState & 0x0E) > 0 && pck.bjGame != null)
		{
			Areas[0].ClearSpine();
			Areas[1].ClearSpine();
			Areas[2].ClearSpine();

			bool showDealerCard = false;
			bool setInsurance = false;
			bool setEvenmoney = false;
			// rCard is indexed by area, then place. Only places that hold cards are rebuilt; place
			// 1 also switches the area into its split layout. Each rebuilt place sets
			// showDealerCard, so dealer cards are laid out only when some player hand exists.
			for (int i = 0; i < pck.bjGame.rCard.Length; i++)
			{
				for (int j = 0; j < pck.bjGame.rCard[i].Length; j++)
				{
					if ((pck.bjGame.rCard[i][j] != null) && (pck.bjGame.rCard[i][j].bCardCnt > 0))
					{
						Areas[i].bundles[j].AddCards(pck.bjGame.rCard[i][j].bCard, pck.bjGame.rCard[i][j].bCardCnt);

						if (j == 1)
						{
							Areas[i].SettingSplit();
						}

						Areas[i].bundles[j].chipbundle.SetTotal(pck.bjGame.n64BetMoney[i][j]);

						Debug.Log("AreaPlace(" + i + "," + j + ") BetMoney : " + pck.bjGame.n64BetMoney[i][j] + " SideMoney : " + pck.bjGame.n64SideBetMoney[i] + " sum : " + pck.bjGame.bCardSum[i][j] + " result : " + pck.bjGame.bResult[i][j] + " command : " + pck.bjGame.dwLastCommand[i][j]);

						// A short pause lets the added cards settle before the score is positioned
						// over them.
						yield return new WaitForSeconds(0.1f);
						Areas[i].bundles[j].ReposScore();
						switch ((ME_BJResult)pck.bjGame.bResult[i][j])
						{
							case ME_BJResult.WIN:
								if (pck.bjGame.bJackpotType[i][j] > 0)
								{
									Areas[i].bundles[j].score.PlayJackPot();
								}
								else
								{
									Areas[i].bundles[j].score.PlayWin();
								}
								sndPlayer.playSound(21 + UnityEngine.Random.Range(0, 2));
								break;
							case ME_BJResult.LOSE:
								break;
							case ME_BJResult.PUSH:
							case ME_BJResult.BLACKJACK_PUSH:
								sndPlayer.playSound(12);
								Areas[i].bundles[j].score.PlayPush();
								break;
							case ME_BJResult.BUST:
								sndPlayer.playSound(15);
								Areas[i].bundles[j].score.PlayBust();
								break;
							case ME_BJResult.BLACKJACK_WIN:
								sndPlayer.playSound(11);
								Areas[i].bundles[j].score.PlayBlackJack();
								break;
							// A place with no final result gets extra restoring only when the hand
							// state is exactly 0x04. A two-card 21 shows blackjack and offers even
							// money unless the last command was 0x20. A last command of 0x10
							// restores the insurance side bet, if any. Every other hand is offered
							// insurance. The last two cases also restore the score.
							default:
								if (pck.dwHandState == 0x04)
								{
									bool setscore = false;
									if (pck.bjGame.rCard[i][j].bCardCnt == 2 && pck.bjGame.bCardSum[i][j] == 21)
									{
										sndPlayer.playSound(11);
										Areas[i].bundles[j].score.PlayBlackJack();

										if (pck.bjGame.dwLastCommand[i][j] != 0x20)
										{
											setEvenmoney = true;
											Debug.Log("set even : " + i + " " + j);
											Areas[i].SetEvenMoney();
										}
										else
										{
											Areas[i].SetEvenMoneyClicked();
										}
									}
									else if (pck.bjGame.dwLastCommand[i][j] == 0x10)
									{
										if (pck.bjGame.n64SideBetMoney[i] > 0)
										{
											Debug.Log("set side sinurance : " + i + " " + j);
											Areas[i].SetInsurance(pck.bjGame.n64SideBetMoney[i]);
										}
										setscore = true;
									}
									else
									{
										Debug.Log("set insurance : " + i + " " + j);
										setInsurance = true;
										Areas[i].SetInsure();
										setscore = true;
									}

									if (setscore)
									{
										Areas[i].bundles[j].score.SetScore(pck.bjGame.bCardSum[i][j], 0);
									}
								}
								break;
						}
						showDealerCard = true;
					}
				}
			}

			// The dealer layout depends on the known card count: one card gets the up card plus a
			// face-down placeholder in the first-deal slots. Two cards use the first-deal slots,
			// and more than two use the play-position layout for that count.
			if (showDealerCard)
			{
				bool hasAce = false;
				Transform trs;
				// With one known dealer card, a face-down placeholder sprite "b" is added for the
				// hidden second card.
				if (pck.bjGame.rDealerCard.bCardCnt == 1)
				{
					trs = ((GameObject)Instantiate(BJCard)).transform;
					trs.Find("front").GetComponent<tk2dSprite>().SetSprite(pck.bjGame.rDealerCard.bCard[0].ToString());
					trs.Find("front").GetComponent<tk2dSprite>().SortingOrder = 1;
					trs.parent = GameObject.Find("/tk2dCamera/DealerArea/FirstDeal/0/pos").transform;
					trs.localPosition = Vector3.zero;
					trs.localRotation = Quaternion.Euler(Vector3.zero);
					trs.localScale = Vector3.one;
					dealerCards.Add(trs);

					trs = ((GameObject)Instantiate(BJCard)).transform;
					trs.Find("front").GetComponent<tk2dSprite>().SetSprite("b");
					trs.Find("front").GetComponent<tk2dSprite>().SortingOrder = 2;
					trs.parent = GameObject.Find("/tk2dCamera/DealerArea/FirstDeal/1/pos").transform;
					trs.localPosition = Vector3.zero;
					trs.localRotation = Quaternion.Euler(Vector3.zero);
					trs.localScale = Vector3.one;
					dealerCards.Add(trs);
				}
				else if (pck.bjGame.rDealerCard.bCardCnt == 2)
				{
					for (int i = 0; i < pck.bjGame.rDealerCard.bCardCnt; i++)
					{
						Debug.Log("dealercard : " + pck.bjGame.rDealerCard.bCard[i]);
						trs = ((GameObject)Instantiate(BJCard)).transform;
						// 0x80 marks a card that is still face down.
						if (pck.bjGame.rDealerCard.bCard[i] == 0x80) //back
						{
							trs.Find("front").GetComponent<tk2dSprite>().SetSprite("b");
						}
						else
						{
							trs.Find("front").GetComponent<tk2dSprite>().SetSprite(pck.bjGame.rDealerCard.bCard[i].ToString());
						}
						trs.Find("front").GetComponent<tk2dSprite>().SortingOrder = i + 1;
						trs.parent = GameObject.Find("/tk2dCamera/DealerArea/FirstDeal/" + i + "/pos").transform;
						trs.localPosition = Vector3.zero;
						trs.localRotation = Quaternion.Euler(Vector3.zero);
						trs.localScale = Vector3.one;
						dealerCards.Add(trs);

						if (hasAce == false)
						{
							hasAce = FPDefineBJ.CardScore(pck.bjGame.rDealerCard.bCard[i]) == 1;
						}
					}
				}
				else if (pck.bjGame.rDealerCard.bCardCnt > 1)
				{
					for (int i = 0; i < pck.bjGame.rDealerCard.bCardCnt; i++)
					{
						Debug.Log("dealercard : " + pck.bjGame.rDealerCard.bCard[i]);
						trs = ((GameObject)Instantiate(BJCard)).transform;
						if (pck.bjGame.rDealerCard.bCard[i] == 0x80) //back
						{
							trs.Find("front").GetComponent<tk2dSprite>().SetSprite("b");
						}
						else
						{
							trs.Find("front").GetComponent<tk2dSprite>().SetSprite(pck.bjGame.rDealerCard.bCard[i].ToString());
						}
						trs.Find("front").GetComponent<tk2dSprite>().SortingOrder = i + 1;
						// Layouts for more than two cards are named after the card count plus one.
						trs.parent = GameObject.Find("/tk2dCamera/DealerArea/Play/playpos/" + (pck.bjGame.rDealerCard.bCardCnt + 1) + "/" + i).transform;
						trs.localPosition = Vector3.zero;
						trs.localRotation = Quaternion.Euler(Vector3.zero);
						trs.localScale = Vector3.one;
						dealerCards.Add(trs);

						if (hasAce == false)
						{
							hasAce = FPDefineBJ.CardScore(pck.bjGame.rDealerCard.bCard[i]) == 1;
						}
					}
				}
			}

			// If both insurance and even money are flagged, the insurance panel wins.
			if (setInsurance)
			{
				sndPlayer.playBGM(1);
				ShowInsure();
			}
			else if (setEvenmoney)
			{
				sndPlayer.playBGM(1);
				ShowEvenMoney();
			}
		}

		NetworkLock = false;
	}

	/// <summary>
	/// Stores last round's stakes and hides the play UI. The handler then waits, with the lock
	/// still set, until the player has a seat and a profile. When there was no previous bet, chip
	/// availability follows the server's button mask; otherwise it follows the account. The loop
	/// then chooses between the rebetting UI, leaving the current betting state alone, or the basic
	/// betting UI.
	/// </summary>
	IEnumerator onBetReq(object packet)
	{
		NetworkLock = true;
		MPSC_BJ_BET_REQ pck = (MPSC_BJ_BET_REQ)packet;

		n64ReBet = pck.n64ReBet;

		trsPlayUI.gameObject.SetActive(false);
		goBtnSkip.SetActive(false);

		while (GlobalData.g_bMySeat == -1)
		{
			Debug.Log("GlobalData.g_bMySeat");
			yield return null;
		}
		while (userInfoManager.myProfile == null)
		{
			Debug.Log("userInfoManager.myProfile");
			yield return null;
		}

		// With no stake on the first three areas there is nothing to rebet, so the server's button
		// bits decide the chips.
		if (n64ReBet[0] == 0 && n64ReBet[1] == 0 && n64ReBet[2] == 0)
		{
			setBetChipAble(pck.dwButton);
		}
		else
		{
			setBetChipAble(userInfoManager.myProfile.userAccount, n64MaxBet);
		}

		for (int i = 0; i < n64ReBet.Length; i++)
		{
			Debug.Log("n64ReBet[" + i + "] = " + n64ReBet[i]);
			// The rebetting UI opens for the first area that had a stake, still holds chips on its
			// first place, and has no basic betting UI showing. An area with no stake but chips on
			// it while the basic UI shows means betting is already under way, so the handler stops
			// there.
			if ((n64ReBet[i] > 0) && ((Areas[i].bundles[0].chipbundle.Total > 0) && (!trsBasicBettingUI.gameObject.activeSelf)))
			{
				if (chipsBtns[0].gameObject.GetComponent<tk2dUIUpDownButtonExt>().Disabled == false)
				{
					PlaceYourBets.SetActive(true);
					sndPlayer.playSound(26);
				}

				if (userInfoManager.myProfile.userAccount >= n64MinBet)
				{
					BtnMaxDeal.Disabled = false;
				}
				else
				{
					BtnMaxDeal.Disabled = true;
				}

				trsBasicBettingUI.gameObject.SetActive(false);
				ShowRebettingUI(pck.dwButton);
				NetworkLock = false;
				yield break;
			}
			else if ((n64ReBet[i] == 0) && ((Areas[i].Total > 0) && trsBasicBettingUI.gameObject.activeSelf))
			{
				NetworkLock = false;
				yield break;
			}
		}

		if (userInfoManager.myProfile.userAccount >= n64MinBet)
		{
			BtnMaxDeal.Disabled = false;
		}
		else
		{
			BtnMaxDeal.Disabled = true;
		}

		trsReBettingUI.gameObject.SetActive(false);
		ShowBettingUI(pck.dwButton);

		yield return null;
		NetworkLock = false;
	}

	long _baseMaxBet;
	uint dwCommand;
	/// <summary>
	/// Stores the server's button mask for OnClickBtnBet and ClearBet. It places the rebetting
	/// panel 110 units low and slides it up over 0.6 seconds. Double rebet is enabled only when bit
	/// 0x40 is set and IsRebetX2BtnActive passes.
	/// </summary>
	void ShowRebettingUI(uint dwCommand)
	{
		this.dwCommand = dwCommand;

		Areas[0].SetSpine();
		Areas[1].SetSpine();
		Areas[2].SetSpine();

		trsReBettingUI.localPosition = new Vector3(0f, -110f, trsReBettingUI.localPosition.z);
		trsReBettingUI.gameObject.SetActive(true);

		if (BtnBetX2 == null)
		{
			BtnBetX2 = trsReBettingUI.Find("BtnBetX2").GetComponent<tk2dUIUpDownButtonExt>();
		}
		if (BtnBet == null)
		{
			BtnBet = trsReBettingUI.Find("BtnBet").GetComponent<tk2dUIUpDownButton>();
		}

		if ((dwCommand & 0x0040) == 0x0040)
		{
			BtnBetX2.Disabled = !IsRebetX2BtnActive();
		}
		else
		{
			BtnBetX2.Disabled = true;
		}
		HotweenAnimation.MoveTo(trsReBettingUI, new Vector3(0f, 0f, trsReBettingUI.localPosition.z), 0f, 0.6f, Holoville.HOTween.EaseType.EaseOutQuad, null);
	}

	/// <summary>
	/// Takes the input guard and starts ClearBet. The guard is released only when the basic betting
	/// panel finishes sliding in, in OnShowBettingUI.
	/// </summary>
	void OnClickClearBet()
	{
		lock (lockBetChipArea)
		{
			if (betChipAreaDisabled)
			{
				return;
			}
			else
			{
				betChipAreaDisabled = true;
			}

			sndPlayer.playSound(2);
			StartCoroutine(ClearBet());
		}
	}

	/// <summary>
	/// Resets the round counters and labels, then trashes dealer cards and every bundle. After one
	/// frame it sets Max Deal from seat, profile and minimum, disables Deal, cleans the stage and
	/// reopens the basic betting UI with the stored mask.
	/// </summary>
	IEnumerator ClearBet()
	{
		lock (lockBetChipArea)
		{
			totalSum = 0;
			totalBetCount = 0;
			winCount = 0;

			win.setLabelLongWithOrigin(0);
			SetTotalBet(0);

			StartCoroutine(TrashDealerCards());
			for (int i = 0; i < Areas.Length; i++)
			{
				Areas[i].GainInsuranceMoney();
				for (int j = 0; j < Areas[i].bundles.Length; j++)
				{
					StartCoroutine(Areas[i].bundles[j].Trash());
				}
			}

			sndPlayer.playSound(4);

			yield return null;

			if (GlobalData.g_bMySeat != -1 && userInfoManager.myProfile != null && userInfoManager.myProfile.userAccount >= n64MinBet)
			{
				BtnMaxDeal.Disabled = false;
			}
			else
			{
				BtnMaxDeal.Disabled = true;
			}
			BtnDeal.Disabled = true;

			cleanStage();

			trsReBettingUI.gameObject.SetActive(false);
			ShowBettingUI(dwCommand);
		}
	}

	/// <summary>
	/// Places the panel 120 units low and slides it to the origin over 0.3 seconds. The completion
	/// callback is where the input guard is released for paths that leave it set, such as ClearBet.
	/// </summary>
	void ShowBettingUI(uint dwCommand)
	{
		this.dwCommand = dwCommand;

		Areas[0].SetSpine();
		Areas[1].SetSpine();
		Areas[2].SetSpine();

		trsBasicBettingUI.localPosition = new Vector3(0f, -120f, 0f);
		trsBasicBettingUI.gameObject.SetActive(true);
		HotweenAnimation.MoveTo(trsBasicBettingUI, Vector3.zero, 0f, 0.3f, Holoville.HOTween.EaseType.EaseOutQuad, OnShowBettingUI);
	}

	void OnShowBettingUI()
	{
		betChipAreaDisabled = false;
	}

	public static bool isTutorialActived = false;
	/// <summary>
	/// The bet tutorial arrow appears only for a player with zero game points, and only once per
	/// run of the app, because isTutorialActived is static. In every other case the arrow is
	/// destroyed.
	/// </summary>
	public void addUserTutoArrow()
	{
		if (AssignManager.Instance.gameLVTopUI.gamePoint > 0)
		{
			Destroy(tutoBetArrowObj);
			tutoBetArrowObj = null;
			return;
		}
		if (isTutorialActived)
		{
			Destroy(tutoBetArrowObj);
			tutoBetArrowObj = null;
			return;
		}
		isTutorialActived = true;
		if (tutoBetArrowObj == null)
		{
			return;
		}

		tutoBetArrowObj.SetActive(true);
	}

	/// <summary>
	/// Order matters here. The guard is taken, Deal is disabled and the banner is hidden; each area
	/// then sends its own bet before the deal request goes out. The play UI replaces the betting
	/// panels, and the guard is released at the end.
	/// </summary>
	public void OnClickDeal()
	{
		if (BtnDeal.Disabled)
		{
			return;
		}

		lock (lockBetChipArea)
		{
			if (betChipAreaDisabled)
			{
				return;
			}
			betChipAreaDisabled = true;
		}

		BtnDeal.Disabled = true;
		PlaceYourBets.SetActive(false);
		if (tutoDealArrowObj != null)
		{
			Destroy(tutoDealArrowObj);
			tutoDealArrowObj = null;
		}
		sndPlayer.playSound(2);

		Areas[0].SendBet();
		Areas[1].SendBet();
		Areas[2].SendBet();

		totalBetCount = 0;
		winCount = 0;

		NetworkManager.SendPacketToGame(new MPCS_BJ_DEAL_REQ() { HWord = FPPacketBJ.HPD_BJ, LWord = FPPacketBJ.MPCS_BJ_DEAL_REQ_TAG });
		trsBasicBettingUI.gameObject.SetActive(false);
		trsReBettingUI.gameObject.SetActive(false);

		ShowPlayUI();

		lock (lockBetChipArea)
		{
			betChipAreaDisabled = false;
		}
	}

	/// <summary>
	/// Replaces any current bet with the maximum on each available area. Example: maximum 500, VIP
	/// level 0, account 1,200 charges 1,000 and puts 500 on each of areas 0 and 1. When the account
	/// falls short, the fallback below bets once on area 1 only.
	/// </summary>
	public void OnClickMaxDeal()
	{
		if (BtnMaxDeal.Disabled)
		{
			return;
		}

		lock (lockBetChipArea)
		{
			if (betChipAreaDisabled)
			{
				return;
			}
			betChipAreaDisabled = true;
		}

		if (tutoBetArrowObj != null)
		{
			Destroy(tutoBetArrowObj);
			if (tutoDealArrowObj != null)
			{
				tutoDealArrowObj.SetActive(true);
			}
		}

		BtnMaxDeal.Disabled = true;
		sndPlayer.playSound(2);

		Areas[0].Clear();
		Areas[1].Clear();
		Areas[2].Clear();

		// x2Index is the number of areas filled at the maximum bet: two areas normally, three once
		// the VIP level unlocks the third.
		int x2Index = 2;
		if (GlobalData.userVipLv >= 1) {
			x2Index = 3;
		}

		if (userInfoManager.myProfile.userAccount >= x2Index * n64MaxBet)
		{
			userInfoManager.myProfile.userAccount -= x2Index * n64MaxBet;
			SetTotalBet(x2Index * n64MaxBet);
			setBetChipAble(userInfoManager.myProfile.userAccount, n64MaxBet);
			BtnDeal.Disabled = false;

			Areas[0].SetTotal(n64MaxBet);
			Areas[0].PlayBetting();
			Areas[1].SetTotal(n64MaxBet);
			Areas[1].PlayBetting();
			if (x2Index >= 3) {
				Areas[2].SetTotal(n64MaxBet);
				Areas[2].PlayBetting();
			}
		}
		else
		{
			// Fallback when the account cannot fill every area at the maximum. A single bet of at
			// most the maximum is placed, rounded down to a multiple of the minimum bet. Example:
			// account 2,350, maximum 5,000, minimum 100 gives 2,300 on area 1. n64MinBet must be
			// non-zero here, or the modulo throws.
			long maxDeal = Math.Min(GlobalData.g_lTotAccount, n64MaxBet);

			maxDeal -= maxDeal % n64MinBet;

			userInfoManager.myProfile.userAccount -= maxDeal;
			SetTotalBet(maxDeal);
			setBetChipAble(userInfoManager.myProfile.userAccount, n64MaxBet);
			BtnDeal.Disabled = false;

			Areas[1].SetTotal(maxDeal);
			Areas[1].PlayBetting();
		}

		lock (lockBetChipArea)
		{
			betChipAreaDisabled = false;
		}
	}

	/// <summary>
	/// The three action buttons start disabled. Only a command request's bits enable them, through
	/// SetCommand.
	/// </summary>
	void ShowPlayUI()
	{
		BtnDouble.Disabled = true;
		BtnHit.Disabled = true;
		BtnStand.Disabled = true;

		trsBasicBettingUI.gameObject.SetActive(false);
		trsPlayUI.gameObject.SetActive(true);

		trsPlayUI.localPosition = new Vector3(0f, -110f, 0f);
		HotweenAnimation.MoveTo(trsPlayUI, Vector3.zero, 0f, 0.3f, Holoville.HOTween.EaseType.EaseOutQuad, null);
	}

	/// <summary>
	/// Deals the dealer's up card and a face-down second card. Player cards follow in rounds, 0.1
	/// seconds apart. After the wait, each area with a two-card blackjack is raised, celebrated and
	/// lowered. If the up card is ten-valued, the dealer's peek plays before the lock is released.
	/// </summary>
	IEnumerator onFirstCardInfo(object packet)
	{
		NetworkLock = true;
		MPSC_BJ_FIRST_CARD_INFO pck = (MPSC_BJ_FIRST_CARD_INFO)packet;

		float delay = 0f;

		Debug.Log("Dealer's First Card : " + pck.bDealerCard);
		dealerCards.Add(DealCard(pck.bDealerCard.ToString(), GameObject.Find("/tk2dCamera/DealerArea/FirstDeal/0/pos").transform, delay, false));
		delay += 0.1f;
		// The hidden card is dealt with back true, so its back stays on top and no face order
		// change is scheduled.
		dealerCards.Add(DealCard("b", GameObject.Find("/tk2dCamera/DealerArea/FirstDeal/1/pos").transform, delay, true));

		// Cards are dealt in rounds: the first card to every area, then the second. A card value
		// of 0 means the area received no card.
		for (int j = 0; j < 2; j++)
		{
			for (int i = 0; i < pck.bCard.Length; i++)
			{
				if (pck.bCard[i][j] > 0)
				{
					delay += 0.1f;
					Debug.Log("PlayerCard(" + i + "," + j + ") " + pck.bCard[i][j]);
					Areas[i].bundles[0].DealCard(pck.bCard[i][j]);

					yield return new WaitForSeconds(0.1f);
				}
			}
		}
		// delay counts 0.1 seconds per card dealt after the first. Example: three areas of two
		// cards each give 0.7, so this wait is 1.4 seconds.
		yield return new WaitForSeconds(delay + 0.7f);

		for (int i = 0; i < Areas.Length; i++)
		{
			if (Areas[i].bundles[0].Cards.Count == 2)
			{
				Debug.Log(i + " card = 2 " + (FPDefineBJ.CardScore(Areas[i].bundles[0].Cards[0].card) == 1)
					+ " " + (FPDefineBJ.CardScore(Areas[i].bundles[0].Cards[1].card) == 10)
					+ " " + (FPDefineBJ.CardScore(Areas[i].bundles[0].Cards[1].card) == 1)
					+ " " + (FPDefineBJ.CardScore(Areas[i].bundles[0].Cards[0].card) == 10));
				// Two-card blackjack check: an ace (score 1) together with a ten-valued card
				// (score 10), in either order.
				if (((FPDefineBJ.CardScore(Areas[i].bundles[0].Cards[0].card) == 1)
					&& (FPDefineBJ.CardScore(Areas[i].bundles[0].Cards[1].card) == 10))
					||
					((FPDefineBJ.CardScore(Areas[i].bundles[0].Cards[1].card) == 1)
					&& (FPDefineBJ.CardScore(Areas[i].bundles[0].Cards[0].card) == 10)))
				{
					Areas[i].bundles[0].MoveToPlay();
					yield return new WaitForSeconds(0.7f);

					sndPlayer.playSound(11);
					Areas[i].bundles[0].score.PlayBlackJack();
					yield return new WaitForSeconds(0.7f);
					Areas[i].bundles[0].MoveToGround();
					yield return new WaitForSeconds(0.7f);
				}
			}
		}

		//dealer check black jack
		if (FPDefineBJ.isTen(pck.bDealerCard))
		{
			yield return StartCoroutine(DealerCheckBlackJack());
		}

		NetworkLock = false;
		yield return null;
	}

	/// <summary>
	/// This only animates a peek: the hidden card is lifted toward the camera, tilted, then put
	/// back. It reveals nothing.
	/// </summary>
	IEnumerator DealerCheckBlackJack()
	{
		// Lifts the hidden card's slot to z -50 and tilts the card 10 degrees over 0.3 seconds. It
		// holds until 0.8 seconds, then turns both back over 0.3 seconds; the whole peek takes 1.4
		// seconds.
		instance.sndPlayer.playSound(6);
		Transform trs = dealerCards[1];
		float posz = trs.parent.localPosition.z;
		HotweenAnimation.MoveTo(trs.parent, new Vector3(trs.parent.localPosition.x, trs.parent.localPosition.y, -50f), 0f, 0.3f, Holoville.HOTween.EaseType.EaseOutQuad, null);
		HotweenAnimation.RotationTo(trs, new Vector3(0f, 0f, 10f), 0f, 0.3f, Holoville.HOTween.EaseType.EaseOutQuad, null);
		yield return new WaitForSeconds(0.8f);
		HotweenAnimation.RotationTo(trs, Vector3.zero, 0f, 0.3f, Holoville.HOTween.EaseType.EaseOutQuad, null);
		HotweenAnimation.MoveTo(trs.parent, new Vector3(trs.parent.localPosition.x, trs.parent.localPosition.y, posz), 0f, 0.3f, Holoville.HOTween.EaseType.EaseOutQuad, null);
		yield return new WaitForSeconds(0.6f);

		Debug.Log("dealer check black jack done ...");
	}

	/// <summary>
	/// Insurance type 0x10 opens the insurance panel and 0x20 the even-money panel. Each unlocked
	/// area then gets the button its own command bits ask for, insurance taking precedence over
	/// even money.
	/// </summary>
	IEnumerator onInsuranceReq(object packet)
	{
		sndPlayer.playBGM(1);

		MPSC_BJ_INSURANCE_REQ pck = (MPSC_BJ_INSURANCE_REQ)packet;

		if (pck.dwInsuranceType == 0x10)
		{
			sndPlayer.playSound(13);
			ShowInsure();
		}
		else if (pck.dwInsuranceType == 0x20)
		{
			sndPlayer.playSound(14);
			ShowEvenMoney();
		}

		for (int i = 0; i < pck.dwCommand.Length; i++)
		{
			if (Areas[i].isLockedArea() == false)
			{
				if ((pck.dwCommand[i] & 0x0010) != 0)
				{
					Areas[i].SetInsure();
				}
				else if ((pck.dwCommand[i] & 0x0020) != 0)
				{
					Areas[i].bundles[0].score.PlayBlackJack();
					Areas[i].SetEvenMoney();
				}
			}
		}

		yield return null;
	}

	/// <summary>
	/// Both panels hide the play UI and show the Skip button. OnClickSkip or CheckSkip closes them
	/// again.
	/// </summary>
	void ShowEvenMoney()
	{
		goEvenMoney.SetActive(true);
		trsPlayUI.gameObject.SetActive(false);

		goBtnSkip.SetActive(true);
	}

	void ShowInsure()
	{
		goInsure.SetActive(true);
		trsPlayUI.gameObject.SetActive(false);

		goBtnSkip.SetActive(true);
	}

	/// <summary>
	/// Dropping the seat to -1 and recomputing with an account of zero disables every chip. The
	/// sit-down toast is shown again unless it already exists.
	/// </summary>
	public void leaveMySeat()
	{
		Debug.Log("leaveMySeat");
		GlobalData.g_bMySeat = -1;

		setBetChipAble(0, n64MaxBet);

		if (sitDownToast == null)
		{
			sitDownToast = PopupManager.Instance.showToastMsg(StringPack.STRING_SICBO_SEATDOWNMSG, 999999, 1000);
		}
	}

	/// <summary>
	/// The panels close only after all three areas have a non-zero answer for both even money and
	/// insurance. The normal background music then returns.
	/// </summary>
	public void CheckSkip()
	{
		if (Areas[0].CheckedEvenMoney != 0
			&& Areas[1].CheckedEvenMoney != 0
			&& Areas[2].CheckedEvenMoney != 0
			&& Areas[0].CheckedInsure != 0
			&& Areas[1].CheckedInsure != 0
			&& Areas[2].CheckedInsure != 0
			)
		{
			goEvenMoney.SetActive(false);
			goInsure.SetActive(false);
			goBtnSkip.SetActive(false);

			sndPlayer.playBGM(0);
		}
	}

	/// <summary>
	/// Under the input guard, each area records a skip, both panels close and the play UI returns.
	/// </summary>
	public void OnClickSkip()
	{
		lock (lockBetChipArea)
		{
			if (betChipAreaDisabled)
			{
				return;
			}
			betChipAreaDisabled = true;
		}

		sndPlayer.playSound(2);

		sndPlayer.playBGM(0);

		Areas[0].AttemptSkip();
		Areas[1].AttemptSkip();
		Areas[2].AttemptSkip();
		goEvenMoney.SetActive(false);
		goInsure.SetActive(false);
		goBtnSkip.SetActive(false);
		trsPlayUI.gameObject.SetActive(true);

		lock (lockBetChipArea)
		{
			betChipAreaDisabled = false;
		}
	}

	/// <summary>
	/// Plays the dealer's peek first. A non-zero hidden card means the dealer has blackjack: the
	/// card is flipped and moved as in onDealerCardInfo, the dealer blackjack score is shown, and
	/// the cards go to the result area. Every area whose command was 0x10 then either collects its
	/// insurance payout or loses the side bet.
	/// </summary>
	IEnumerator onInsuranceInfo(object packet)
	{
		NetworkLock = true;
		MPSC_BJ_INSURANCE_INFO pck = (MPSC_BJ_INSURANCE_INFO)packet;

		Areas[0].HideButtons();
		Areas[1].HideButtons();
		Areas[2].HideButtons();

		yield return StartCoroutine(DealerCheckBlackJack());

		if (pck.bDealerHiddenCard > 0)
		{
			Debug.Log("dealer black jack !!!");	

			// The new face is set while the back is ordered on top. The orders are swapped partway
			// through the flip below.
			dealerCards[1].Find("front").GetComponent<tk2dSprite>().SortingOrder = 0;
			dealerCards[1].Find("front").GetComponent<tk2dSprite>().SetSprite(pck.bDealerHiddenCard.ToString());
			dealerCards[1].Find("back").GetComponent<tk2dSprite>().SortingOrder = 3;

			Transform p = GameObject.Find("/tk2dCamera/DealerArea/Play/playpos").transform;

			p.Find("2/1").localRotation = Quaternion.Euler(new Vector3(0f, 180f, 2f));

			for (int i = 0; i < 2; i++)
			{
				// With two dealer cards, the slots are "2/0" and "2/1".
				MoveCard(dealerCards[i], p.Find(dealerCards.Count + "/" + i), 0f, 0.4f);
			}

			yield return new WaitForSeconds(0.3f);
			sndPlayer.playSound(9);

			Transform tmp = p.Find("2/1");
			HotweenAnimation.MoveTo(p.Find("2/1"), new Vector3(tmp.localPosition.x, tmp.localPosition.y, -50f), 0f, 0.3f, Holoville.HOTween.EaseType.EaseOutQuad, null);
			HotweenAnimation.RotationTo(p.Find("2/1"), new Vector3(0f, 0f, -2f), 0.3f, 0.3f, Holoville.HOTween.EaseType.EaseInQuad, null);
			HotweenAnimation.MoveTo(p.Find("2/1"), new Vector3(tmp.localPosition.x, tmp.localPosition.y, 0f), 0.6f, 0.3f, Holoville.HOTween.EaseType.EaseOutQuad, null);
			yield return new WaitForSeconds(0.45f);
			dealerCards[1].Find("front").GetComponent<tk2dSprite>().SortingOrder = 2;
			dealerCards[1].Find("back").GetComponent<tk2dSprite>().SortingOrder = 0;

			yield return new WaitForSeconds(0.4f);

			if (dealerScore == null)
			{
				dealerScore = (GameObject)Instantiate(BJCardScore);
				dealerScore.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
			}
			else
			{
				dealerScore.SetActive(true);
			}
			Areas[0].bundles[0].MoveScore(dealerScore.transform, p.Find("2/s"));
			BJScore cardScore = dealerScore.GetComponent<BJScore>();
			cardScore.PlayDealerBlackJack();

			sndPlayer.playSound(55);
			yield return new WaitForSeconds(0.7f);

			p = dealerCards[0].parent.parent.parent;
			MoveCard(p, GameObject.Find("/tk2dCamera/DealerArea/Result").transform, 0f, 0.4f);

			yield return new WaitForSeconds(0.3f);
			Areas[0].bundles[0].MoveScore(dealerScore.transform, p.Find("" + dealerCards.Count + "/s"));
		}
		else
		{
			Debug.Log("dealer no black jack !!!");
		}

		for (int i = 0; i < pck.n64GainMoney.Length; i++)
		{
			Debug.Log("insurance command : " + pck.dwCommand[i] + " " + pck.n64GainMoney[i]);
			// Only areas that took insurance are settled. The payout is added to the account and
			// the win label only when the dealer had blackjack.
			if (pck.dwCommand[i] == 0x10)
			{
				if (pck.bDealerHiddenCard > 0)
				{
					userInfoManager.myProfile.userAccount += pck.n64GainMoney[i];
					AddWin(pck.n64GainMoney[i]);
					Areas[i].MoveInsuranceMoneyToUser(0.3f);
					StartCoroutine(Areas[i].ChipAni(0, 0));
				}
				else
				{
					Areas[i].MoveInsuranceMoneyToDealer(0.3f);
				}
			}
		}

		NetworkLock = false;
	}

	/// <summary>
	/// Raises the area, rotates a split hand to the right place if needed, and deals the card after
	/// 0.3 seconds. It then waits 0.7 seconds for the card to land. A jackpot card also shows its
	/// effect and releases one pending achievement from each source.
	/// </summary>
	IEnumerator onCardInfo(object packet)
	{
		NetworkLock = true;

		MPSC_BJ_CARD_INFO pck = (MPSC_BJ_CARD_INFO)packet;

		Debug.Log("Get Card : " + pck.cAreaIdx + ", " + pck.cPlaceIdx + " " + pck.bCard + " is jackpot? " + pck.bJackpotType);

		Areas[pck.cAreaIdx].MoveToPlay();
		// With a split hand, the view rotates to the other place unless that place holds a single
		// card.
		if ((Areas[pck.cAreaIdx].activePlace != pck.cPlaceIdx)
			&& (Areas[pck.cAreaIdx].bundles[pck.cPlaceIdx].Cards.Count != 1))
		{
			yield return StartCoroutine(Areas[pck.cAreaIdx].RotationPlace());
		}

		yield return new WaitForSeconds(0.3f);

		Areas[pck.cAreaIdx].bundles[pck.cPlaceIdx].DealCard(pck.bCard);

		yield return new WaitForSeconds(0.7f);

		if (pck.bJackpotType != 0)
		{
			Areas[pck.cAreaIdx].bundles[pck.cPlaceIdx].score.PlayJackPot();
			yield return new WaitForSeconds(0.5f);
			
			// 2012. 07. 05 Jackpot Card 받으면 업적으로 쏴줌
			N_AchieveManager.Instance.popNextAchieve();
			popNextAchieveQueue();
		}

		NetworkLock = false;
	}

	/// <summary>
	/// Gain from the most recent place result. OnAllAhieveOut uses it to decide whether to resync
	/// the account.
	/// </summary>
	long myGainMoney;
	/// <summary>
	/// Sets the place's score and plays the result effect. After 0.7 seconds it animates the chips
	/// away on a zero gain or pays the place otherwise. It then adds the gain to the account and
	/// the payout to the win label, and updates the round counters.
	/// </summary>
	IEnumerator onPlaceResultInfo(object packet)
	{
		NetworkLock = true;
		myGainMoney = 0;

		MPSC_BJ_PLACERESULT_INFO pck = (MPSC_BJ_PLACERESULT_INFO)packet;

		Debug.Log("Place result : " + pck.cAreaIdx + " " + pck.cPlaceIdx + " " + (ME_BJResult)pck.bResult + " " + pck.bCardSum + " " + pck.n64PayMoney + " " + pck.n64GainMoney);
		BJScore score = Areas[pck.cAreaIdx].bundles[pck.cPlaceIdx].score;

		score.SetScore(pck.bCardSum, 0);

		switch ((ME_BJResult)pck.bResult)
		{
			case ME_BJResult.WIN:
				sndPlayer.playSound(5);
				sndPlayer.playSound(30);       
				score.PlayWin();
				break;
			case ME_BJResult.LOSE:
				sndPlayer.playSound(31);
				score.PlayLose();
				break;
			case ME_BJResult.PUSH:
				sndPlayer.playSound(12);
				score.PlayPush();
				break;
			case ME_BJResult.BUST:
				score.PlayBust();
				sndPlayer.playSound(15);
				break;
			case ME_BJResult.BLACKJACK_WIN:
				break;
			case ME_BJResult.BLACKJACK_PUSH:
				sndPlayer.playSound(12);
				score.PlayPush();
				break;
		}
		yield return new WaitForSeconds(0.7f);

		// A gain of zero takes the loss path even for a push, because only n64GainMoney is tested
		// here.
		if (pck.n64GainMoney == 0)
		{
			Debug.LogWarning("BJ Player Lose");
			dealerAni.DealerGameLose();
			yield return StartCoroutine(Areas[pck.cAreaIdx].ChipAni(pck.cPlaceIdx, 0));
		}
		else
		{
			Debug.LogWarning("BJ Player Win");
			Areas[pck.cAreaIdx].bundles[pck.cPlaceIdx].GainMoney(pck.n64PayMoney);

			if(pck.bResult == ( byte ) ME_BJResult.BLACKJACK_WIN || pck.bResult == ( byte ) ME_BJResult.WIN){
				dealerAni.DealerGameWin();
				// winCount counts only wins and blackjack wins, so a push counts toward the total
				// but never toward the all-win check in onResultInfo.
				winCount++;
			}
		}

		totalBetCount++;

		long money = 0;
		// money is the net result for the place: payout minus stake. Example: bet 100, pay 200
		// gives +100; a loss with pay 0 gives -100.
		money = pck.n64PayMoney - Areas[pck.cAreaIdx].bundles[pck.cPlaceIdx].chipbundle.Total;
		// The account grows by the gain, while the win label grows by the payout. The two amounts
		// come separately from the server.
		myGainMoney = pck.n64GainMoney;

		userInfoManager.myProfile.userAccount += pck.n64GainMoney;

		AddWin(pck.n64PayMoney);
		totalSum += money;
		setBetChipAble(userInfoManager.myProfile.userAccount, n64MaxBet);

		NetworkLock = false;
	}

	/// <summary>
	/// Lowers every area, flips the hidden card and moves both dealer cards into the two-card
	/// layout. It shows the score, then deals each extra card while re-laying out the existing
	/// ones. Finally it announces the total and moves the whole group to the result area.
	/// </summary>
	IEnumerator onDealerCardInfo(object packet)
	{
		NetworkLock = true;
		Areas[0].MoveToGround();
		Areas[1].MoveToGround();
		Areas[2].MoveToGround();

		MPSC_BJ_DEALERCARD_INFO pck = (MPSC_BJ_DEALERCARD_INFO)packet;

		string strCards = string.Empty;

		for (int j = 0; j < pck.bDealerCard.Length; j++)
		{
			strCards += " " + FPDefineBJ.CardScore(pck.bDealerCard[j]);
		}

		Debug.Log(pck.bCardCount + " : " + strCards);

		// The hidden card's face is set while the back sprite is ordered on top. The two orders
		// are swapped mid-flip, so the new face appears only once the card has turned.
		dealerCards[1].Find("front").GetComponent<tk2dSprite>().SortingOrder = 0;
		dealerCards[1].Find("front").GetComponent<tk2dSprite>().SetSprite(pck.bDealerCard[1].ToString());
		dealerCards[1].Find("back").GetComponent<tk2dSprite>().SortingOrder = 3;

		Transform p = GameObject.Find("/tk2dCamera/DealerArea/Play/playpos").transform;

		// The second card's slot starts turned 180 degrees about y. It lifts to z -50, turns face
		// up between 0.3 and 0.6 seconds, and settles back to z 0 by 0.9 seconds.
		p.Find("2/1").localRotation = Quaternion.Euler(new Vector3(0f, 180f, 2f));

		for (int i = 0; i < 2; i++)
		{
			MoveCard(dealerCards[i], p.Find(dealerCards.Count + "/" + i), 0f, 0.4f);
		}

		yield return new WaitForSeconds(0.3f);
		sndPlayer.playSound(9);

		Transform tmp = p.Find("2/1");
		HotweenAnimation.MoveTo(p.Find("2/1"), new Vector3(tmp.localPosition.x, tmp.localPosition.y, -50f), 0f, 0.3f, Holoville.HOTween.EaseType.EaseOutQuad, null);
		HotweenAnimation.RotationTo(p.Find("2/1"), new Vector3(0f, 0f, -2f), 0.3f, 0.3f, Holoville.HOTween.EaseType.EaseInQuad, null);
		HotweenAnimation.MoveTo(p.Find("2/1"), new Vector3(tmp.localPosition.x, tmp.localPosition.y, 0f), 0.6f, 0.3f, Holoville.HOTween.EaseType.EaseOutQuad, null);
		yield return new WaitForSeconds(0.45f);
		dealerCards[1].Find("front").GetComponent<tk2dSprite>().SortingOrder = 2;
		dealerCards[1].Find("back").GetComponent<tk2dSprite>().SortingOrder = 0;

		yield return new WaitForSeconds(0.4f);

		if (dealerScore == null)
		{
			dealerScore = (GameObject)Instantiate(BJCardScore);
			dealerScore.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
		}
		else
		{
			dealerScore.SetActive(true);
		}
		Areas[0].bundles[0].MoveScore(dealerScore.transform, p.Find("2/s"));
		BJScore cardScore = dealerScore.GetComponent<BJScore>();

		// The score counts an ace as 1. When an ace is present and adding 10 stays at or under 21,
		// the soft total is shown as well. Example: A and 6 show 7/17.
		bool hasAce = false;
		// score counts every ace as 1. The soft total is only shown, and it is added to score just
		// before the final comparison.
		int score;
		if ((FPDefineBJ.CardScore(pck.bDealerCard[0]) == 1)
			&& (FPDefineBJ.CardScore(pck.bDealerCard[1]) == 1))
		{
			hasAce = true;
			score = 2;
			// Two aces show 2 and 12.
			cardScore.SetScore(2, 12);
		}
		else if (FPDefineBJ.CardScore(pck.bDealerCard[0]) == 1)
		{
			hasAce = true;
			if (FPDefineBJ.CardScore(pck.bDealerCard[1]) == 10)
			{
				score = 21;
				cardScore.PlayDealerBlackJack();
			}
			else
			{
				score = 1 + FPDefineBJ.CardScore(pck.bDealerCard[1]);
				cardScore.SetScore(1 + FPDefineBJ.CardScore(pck.bDealerCard[1]), 11 + FPDefineBJ.CardScore(pck.bDealerCard[1]));
			}
		}
		else if (FPDefineBJ.CardScore(pck.bDealerCard[1]) == 1)
		{
			hasAce = true;
			if (FPDefineBJ.CardScore(pck.bDealerCard[0]) == 10)
			{
				score = 21;
				cardScore.PlayDealerBlackJack();
			}
			else
			{
				score = 1 + FPDefineBJ.CardScore(pck.bDealerCard[0]);
				cardScore.SetScore(1 + FPDefineBJ.CardScore(pck.bDealerCard[0]), 11 + FPDefineBJ.CardScore(pck.bDealerCard[0]));
			}
		}
		else
		{
			score = FPDefineBJ.CardScore(pck.bDealerCard[0]) + FPDefineBJ.CardScore(pck.bDealerCard[1]);
			cardScore.SetScore(score, 0);
		}

		// Cards from index 2 on are extra draws. Example: with two cards down, the existing cards
		// move to "3/0" and "3/1", the score moves to "3/s", and the new card goes to "3/2".
		for (int j = 2; j < pck.bCardCount; j++)
		{
			// Before each extra dealer card, the existing cards move into the layout slot for one
			// more card. Slot names are "<card count>/<index>", with "s" for the score.
			for (int i = 0; i < dealerCards.Count; i++)
			{
				MoveCard(dealerCards[i], p.Find("" + (dealerCards.Count + 1) + "/" + i), 0f, 0.4f);
			}
			Areas[0].bundles[0].MoveScore(dealerScore.transform, p.Find("" + (dealerCards.Count + 1) + "/s"));

			dealerCards.Add(DealCard(pck.bDealerCard[j].ToString(), p.Find("" + (dealerCards.Count + 1) + "/" + dealerCards.Count), 0f, false));

			yield return new WaitForSeconds(0.7f);

			if (hasAce == false)
			{
				if (FPDefineBJ.CardScore(pck.bDealerCard[j]) == 1)
				{
					hasAce = true;
				}
			}
			score += FPDefineBJ.CardScore(pck.bDealerCard[j]);
			if (hasAce)
			{
				// Example: ace and 5 then a 4 give score 10, and 10 plus 10 is 20, so 10/20 is
				// shown. Reaching exactly 21 shows only 21.
				if (score + 10 < 21)
				{
					cardScore.SetScore(score, score + 10);
				}
				else if (score + 10 == 21)
				{
					cardScore.SetScore(21, 0);
				}
				else
				{
					cardScore.SetScore(score, 0);
				}
			}
			else
			{
				cardScore.SetScore(score, 0);
			}

			yield return new WaitForSeconds(0.4f);
		}

		cardScore.FixScore();

		// The final comparison uses the best total: one ace is counted as 11 whenever that does
		// not bust.
		if (hasAce && score + 10 <= 21)
		{
			score += 10;
		}

		if (score > 21)
		{
			sndPlayer.playSound(16);
			cardScore.PlayBust();
		}
		else if (score == 21)
		{
			// Only a two-card 21 gets the blackjack sound. A 21 made with more cards gets a
			// different one.
			if (dealerCards.Count == 2)
			{
				sndPlayer.playSound(55);
			}
			else
			{
				sndPlayer.playSound(54);
			}
		}
		else
		{
			// For totals below 21, the sound index is derived from the total. Example: 17 plays
			// sound 47.
			sndPlayer.playSound(score + 30);
		}

		yield return new WaitForSeconds(0.7f);

		// Climbs three levels up from the first card to the whole play-position group, which is
		// then moved to the result area. This depends on the scene hierarchy.
		p = dealerCards[0].parent.parent.parent;
		MoveCard(p, GameObject.Find("/tk2dCamera/DealerArea/Result").transform, 0f, 0.4f);

		yield return new WaitForSeconds(0.3f);
		Areas[0].bundles[0].MoveScore(dealerScore.transform, p.Find("" + dealerCards.Count + "/s"));

		NetworkLock = false;

		yield return null;
	}

	IEnumerator onResultInfo(object packet)
	{
		NetworkLock = true;

		Debug.Log("win/total = " + winCount + "/" + totalBetCount);
		// The extra celebration sound plays only when there was more than one hand and every hand
		// won.
		if (totalBetCount > 1 &&
			totalBetCount == winCount)
		{
			sndPlayer.playSound(21 + UnityEngine.Random.Range(0, 2));
			yield return new WaitForSeconds(1.0f);
		}

		// 로비 입장 블랙잭 10번 플레이 하고나서 받았는지 여부
		bool isSended = (PlayerPrefs.GetInt("isBlackJackEventEnd" + GlobalData.g_iUSN, 0) == 1) ? true : false;
		// 10번 블랙잭 게임을 플레이하고 아직 서버로 상태 전송을 시도들 하지 않았을 경우
		if (!isSended && myTotalBet > 0) {
			// The counter is stored per user number in PlayerPrefs and grows by one for each round
			// with a bet until the event flag is set.
			int blackjackPlayCnt = PlayerPrefs.GetInt("blackjackPlayCnt" + GlobalData.g_iUSN, 0);
			// 플레이 회수 ++
			PlayerPrefs.SetInt("blackjackPlayCnt" + GlobalData.g_iUSN, ++blackjackPlayCnt);
			// 10번 째 플레이 했을 때 로비 이벤트 응모 서버 api를 보낸다.
			if (blackjackPlayCnt >= 10) {
				// The done flag is stored only after a "00" or "31" reply, so every later round
				// sends the request again until one of those arrives.
				sendBlackJackEventEnd();
			}
		}

		// The round's total bet is added to the point total and the game point shown in the top
		// UI, and the profile's experience display is refreshed.
		GlobalData.g_lFPPoint += myTotalBet;
		AssignManager.Instance.gameLVTopUI.gamePoint += myTotalBet;
		scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();

		// Time bonus is requested only while no "timebonus" key is stored. The callback checks the
		// key again, since it may have been written while the request was pending.
		if (!PlayerPrefs.HasKey("timebonus")) {
			AndroidManager.Instance.mgasclient.Enq(
				MGASClient.MGASElement.Create()
				.SetController("/TimeBonus")
				.SetParam(new MGASClient.MGASSetParam((MGASClient.MGASElement el) =>
				{
					if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) 
						return false;

					el.AddURiParam(GlobalData.g_iUSN)
						.AddURiParam(GlobalData.g_strLoginToken)
						.AddURiParam(WalletType.POINT);

					return true;
				}))
				.SetCallback(ApiTimeBonusCallback)
			);
		}

		// The achievement manager receives this round's total bet before the next achievement is
		// popped.
		N_AchieveManager.Instance.totalBet = myTotalBet;

		N_AchieveManager.Instance.popNextAchieve();
		popNextAchieveQueue();
		NetworkLock = false;


		yield return null;
	}
	/// <summary>
	/// Only result code "00" acts: it registers the bonus type and remaining seconds unless a
	/// "timebonus" key has appeared meanwhile. Codes "21", "22" and "23", and any other code, leave
	/// things unchanged. A failed request only logs.
	/// </summary>
	private void ApiTimeBonusCallback(MGASClient.RESULT result, string text)
	{
		if (result == MGASClient.RESULT.SUCCESS)
		{

			Debug.Log(string.Format("CBApiTimeBonusCollect => {0}", text));

			JSONNode node = JSON.Parse(text);
			if (node == null) return;
			Debug.Log("BJManager::ReceiveApi Node:" + node.ToString());

			switch (node["Result"]["PROC_STAT"].Value)
			{
				case "00":
					if (PlayerPrefs.HasKey("timebonus")) break;
					int type = node["List"]["BONUS_TYPE"].AsInt;
					int time = node["List"]["REMAIN_SECOND"].AsInt;
					
					GameManager.Instance.RegisterTimeBonus(type, time);
					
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
	/// Skips the request once the per-user event flag is stored. The parameter callback returns
	/// false without adding anything when the user number or login token is missing.
	/// </summary>
	public void sendBlackJackEventEnd()
	{
		// 이미 응모 받았을 때 요청 안보냄
		bool a = (PlayerPrefs.GetInt("isBlackJackEventEnd" + GlobalData.g_iUSN, 0) == 1) ? true : false;
		if (a) {
			return;
		}
		// 로비 이벤트 응모 서버 api
		AndroidManager.Instance.mgasclient.Enq(
			MGASClient.MGASElement.Create()
			.SetController("/EventApplicant")
			.SetParam(new MGASClient.MGASSetParam((MGASClient.MGASElement el) => {
				if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
					return false;

				el.AddBodyParam("usn", GlobalData.g_iUSN)
					.AddBodyParam("login_token", GlobalData.g_strLoginToken)
					.AddBodyParam("event_seq", ( int ) AppEventType.SesamTreasureHuntGame); 

				return true;
			}))
			.SetCallback(ApiEventApplicantCallback)
		);
	}

	/// <summary>
	/// The result code is read from the top-level "PROC_STAT" field. When the field is absent, the
	/// code stays empty and nothing is stored.
	/// </summary>
	public void ApiEventApplicantCallback(MGASClient.RESULT result, string text)
	{
		if (result == MGASClient.RESULT.SUCCESS)
		{
			Debug.Log("sendBlackJackEventEnd ResponseApi => " + text);
			JSONNode node = JSONNode.Parse(text);
			
			if (node != null)
			{
				string err = string.Empty;
				JSONNode error = node["PROC_STAT"];
				if (error != null) err = error.Value;

				Debug.Log("결과 에러코드 => " + err);

				// "00" and "31" both mark the event as done for this user; only "00" shows the
				// popup.
				if (err.Equals("00"))
				{
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_BLACKJACK_EVENTEND, null, false);
					PlayerPrefs.SetInt("isBlackJackEventEnd" + GlobalData.g_iUSN, 1);
				}
				else if (err.Equals("31"))
				{
					PlayerPrefs.SetInt("isBlackJackEventEnd" + GlobalData.g_iUSN, 1);
				}
			}
		}
	}

	IEnumerator onCommandReq(object packet)
	{
		NetworkLock = true;

		MPSC_BJ_COMMAND_REQ pck = (MPSC_BJ_COMMAND_REQ)packet;

		Debug.Log("" + pck.cAreaIdx + ", " + pck.cPlaceIdx + ", " + pck.dwCommand);
		// The indexes are stored before any wait, so a button press during the animations below
		// already acts on this hand.
		cmdAreaIdx = pck.cAreaIdx;
		cmdPlaceIdx = pck.cPlaceIdx;

		// Areas before the commanded one have finished their turn and are lowered.
		for (int i = 0; i < pck.cAreaIdx; i++)
		{
			Areas[i].MoveToGround();
		}
		// Only area indexes 0 to 2 that are unlocked get the area animation. Otherwise just the
		// buttons are updated.
		if (((pck.cAreaIdx >= 0) && (pck.cAreaIdx <= 2)) && (Areas[pck.cAreaIdx].isLockedArea() == false))
		{
			bool moved = Areas[pck.cAreaIdx].MoveToPlay();
			yield return new WaitForSeconds(0.3f);

			if (Areas[pck.cAreaIdx].activePlace != pck.cPlaceIdx)
			{
				Debug.Log("Rotation place ... ");
				if (Areas[pck.cAreaIdx].bundles[pck.cPlaceIdx].Cards.Count != 1)
				{
					yield return StartCoroutine(Areas[pck.cAreaIdx].RotationPlace());
				}
			}
			else if (moved)
			{
				Areas[pck.cAreaIdx].bundles[pck.cPlaceIdx].score.PlayScore();
			}

			Areas[(int)pck.cAreaIdx].SetCommand(pck.dwCommand);
			SetCommand(pck.dwCommand);
		}
		else
		{
			// For an area outside 0 to 2, or a locked one, only the buttons change.
			SetCommand(pck.dwCommand);
		}

		NetworkLock = false;

		yield return null;
	}

	/// <summary>
	/// Called with 0 to keep the play UI shown with every action button disabled.
	/// </summary>
	void SetCommand(uint dwCommand)
	{
		// Bit 0x40 replaces the play buttons with the skip button. Bits 0x01 and 0x02 enable hit
		// and stand.
		if ((dwCommand & 0x40) > 0)
		{
			trsPlayUI.gameObject.SetActive(false);
			goBtnSkip.SetActive(true);
		}
		else
		{
			trsPlayUI.gameObject.SetActive(true);
			BtnDouble.Disabled = true;
			// Double is offered only when the server allows it (0x04) and the account still covers
			// the stake a second time.
			if (((dwCommand & 0x04) > 0)
				&& (Areas[cmdAreaIdx].bundles[cmdPlaceIdx].chipbundle.Total <= userInfoManager.myProfile.userAccount))
			{
				BtnDouble.Disabled = false;
			}
			BtnHit.Disabled = (dwCommand & 0x01) == 0;
			BtnStand.Disabled = (dwCommand & 0x02) == 0;
		}
	}

	/// <summary>
	/// The command codes sent are 0x01 for hit, 0x02 for stand and 0x04 for double, the same bits
	/// SetCommand reads from the server's mask.
	/// </summary>
	public void SendCommand(sbyte areaOrder, sbyte placeIdx, ushort command)
	{
		NetworkManager.SendPacketToGame(new MPCS_BJ_COMMAND_RES() { HWord = FPPacketBJ.HPD_BJ, LWord = FPPacketBJ.MPCS_BJ_COMMAND_RES_TAG, cAreaIdx = areaOrder, cPlaceIdx = placeIdx, dwCommand = command });
	}

	/// <summary>
	/// Waits one frame, then acts on the clicked button's name. Stand fixes the score before
	/// sending, and double charges the stake again first. An unknown name sends nothing. In every
	/// case the input guard is released at the end.
	/// </summary>
	IEnumerator SendCommand(string command)
	{
		yield return null;

		switch (command)
		{
			case "BtnStand":
				sndPlayer.playSound(19);
				Areas[cmdAreaIdx].bundles[cmdPlaceIdx].score.FixScore();
				SendCommand(cmdAreaIdx, cmdPlaceIdx, 0x0002);
				break;
			case "BtnHit":
				sndPlayer.playSound(18);
				SendCommand(cmdAreaIdx, cmdPlaceIdx, 0x0001);
				break;
			case "BtnDouble":
				sndPlayer.playSound(20);
				// Doubling takes the same stake again from the account and doubles the place's
				// chip total before the command goes out.
				userInfoManager.myProfile.userAccount -= Areas[cmdAreaIdx].bundles[cmdPlaceIdx].chipbundle.Total;
				AddTotalBet(Areas[cmdAreaIdx].bundles[cmdPlaceIdx].chipbundle.Total);
				Areas[cmdAreaIdx].bundles[cmdPlaceIdx].chipbundle.SetTotal(Areas[cmdAreaIdx].bundles[cmdPlaceIdx].chipbundle.Total * 2);
				SendCommand(cmdAreaIdx, cmdPlaceIdx, 0x0004);
				break;
		}

		lock (lockBetChipArea)
		{
			betChipAreaDisabled = false;
		}
	}

	/// <summary>
	/// A click on a disabled button is ignored. All three buttons are then disabled before the
	/// guard is checked, so they stay off until the next command request enables them again.
	/// </summary>
	public void OnClickCommand(tk2dUIItem item)
	{
		if ((item.name == "BtnStand" && BtnStand.Disabled)
			|| (item.name == "BtnHit" && BtnHit.Disabled)
			|| (item.name == "BtnDouble" && BtnDouble.Disabled))
		{
			return;
		}

		// 이중클릭방지.
		BtnDouble.Disabled = true;
		BtnHit.Disabled = true;
		BtnStand.Disabled = true;

		lock (lockBetChipArea)
		{
			if (betChipAreaDisabled)
			{
				return;
			}
			betChipAreaDisabled = true;

			sndPlayer.playSound(2);
			SetCommand(0);

			Areas[0].HideButtons();
			Areas[1].HideButtons();
			Areas[2].HideButtons();

			StartCoroutine(SendCommand(item.name));
		}
	}

	/// <summary>
	/// Parents the split animation to the given transform and disables every action button. The
	/// handler is detached and reattached before the animation plays.
	/// </summary>
	public void PlaySplitSpine(Transform trs)
	{
		// The lock holds ordinary packets until the split animation completes.
		NetworkLock = true;
		SetCommand(0);
		sndPlayer.playSound(52);
		spineSplitCard.transform.parent = trs;
		spineSplitCard.transform.localPosition = Vector3.zero;
	
		spineSplitCard.gameObject.SetActive(true);
		spineSplitCard.Reset();
		// Removing the handler before adding it keeps a single subscription when the animation
		// plays more than once.
		spineSplitCard.state.Complete -= OnCompleteSplit;
		spineSplitCard.state.Complete += OnCompleteSplit;
	}

	/// <summary>
	/// The split animation's completion releases the lock set in PlaySplitSpine and hides the
	/// animation.
	/// </summary>
	void OnCompleteSplit(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		NetworkLock = false;
		spineSplitCard.gameObject.SetActive(false);
	}

	/// <summary>
	/// The coroutine ends at once, but the lock stays set until OnCompleteShuffle runs at the end
	/// of the shuffle animation.
	/// </summary>
	IEnumerator onCardShuffle(object packet)
	{
		sndPlayer.playSound(9);
		NetworkLock = true;
		spineShuffle.gameObject.SetActive(true);
		spineShuffle.Reset();
		spineShuffle.state.Complete -= OnCompleteShuffle;
		spineShuffle.state.Complete += OnCompleteShuffle;
		yield break;
	}

	void OnCompleteShuffle(Spine.AnimationState state, int trackIndex, int loopCount)
	{
		NetworkLock = false;		
		spineShuffle.gameObject.SetActive(false);
	}

	/// <summary>
	/// Resets the countdown from the server and leaves NetworkLock as it is. Because t is not
	/// reset, the next tick may come in under a second.
	/// </summary>
	IEnumerator onPointTime(object packet)
	{
		MPSC_BJ_POINT_TIME pck = (MPSC_BJ_POINT_TIME)packet;
		SPTimeRemain = pck.wTime;

		Debug.Log("onPointTime : " + pck.wTime);

		yield return null;
	}

	/// <summary>
	/// Writing the field directly has the same effect as the NetworkLock property, which only wraps
	/// it.
	/// </summary>
	IEnumerator onSocialInfo(object packet)
	{
		NetworkLock = true;
		MPSC_BJ_SOCIAL_INFO pck = (MPSC_BJ_SOCIAL_INFO)packet;
		
		string strSocialPoint = string.Empty;
		
		for (int index = 0; index < pck.rSocialBoard.Length; ++index)
		{
			strSocialPoint += " " + index + " ; " + pck.rSocialBoard[index].n64SocialPoint;
		}
		
		Debug.Log("table point : " + pck.n64TablePoint + " user point : " + strSocialPoint);

		userInfoManager.setUsersSocialPoint(pck.rSocialBoard);
		txtPrize.text = GameManager.Instance.ToStringMoney(pck.n64TablePoint, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);

		networkLock = false;
		yield return null;
	}

	public GameObject socialPointResultPop;

	/// <summary>
	/// Fills the result popup row by row. Each row uses the player's portrait material when that
	/// user is seated here, and null otherwise. The local player's reward is added to the account.
	/// With SPTimeRemain at 0, the next Update tick takes it to -1, shows 00:00 and halts the
	/// countdown.
	/// </summary>
	IEnumerator onPointPayment(object packet)
	{
		MPSC_BJ_POINT_PAYMENT pck = (MPSC_BJ_POINT_PAYMENT)packet;
		
		socialPointResultPop.SetActive(true);
		AudioManager.Instance.SetSound(68);
		N_SocialResultManager rManager = socialPointResultPop.GetComponent<N_SocialResultManager>();
		
		for (int index = 0; index < pck.rSResultBoard.Length; ++index)
		{
			if (GlobalData.g_iMyUserNo == pck.rSResultBoard[index].nUserNo)
			{
				userInfoManager.myProfile.userAccount += pck.rSResultBoard[index].n64Reward;
				Debug.Log("point payment : " + pck.rSResultBoard[index].n64Reward);
			}

			N_SocialResultUserData tUserData = new N_SocialResultUserData();
			
			tUserData.userName = pck.rSResultBoard[index].osNickName;
			tUserData.point = pck.rSResultBoard[index].n64SocialPoint;
			tUserData.prize = pck.rSResultBoard[index].n64Reward;
			tUserData.userNo = pck.rSResultBoard[index].nUserNo;
			BJUserProfile tProfile = userInfoManager.getUserProfile(tUserData.userNo);
			
			if (tProfile != null)
			{
				tUserData.userPic = tProfile.userPic.material;
			}
			else
			{
				tUserData.userPic = null;
			}
			rManager.setSocialResult(index, tUserData);
		}

		SPTimeRemain = 0;

		yield return null;
	}

	int changeAccountNum;

	/// <summary>
	/// For the player's own seat, the in-play amount becomes the account, minus any total bet shown
	/// while the basic betting panel is up. Example: in-play 10,000 with 300 on the table gives
	/// 9,700. The handler waits for a profile before applying it.
	/// </summary>
	IEnumerator OnResAccountCash(object packet)
	{
		MPSC_ACCOUNT_RES pck = (MPSC_ACCOUNT_RES)packet;

		if (pck.bType == 1)
		{
			BJUserProfile profile = userInfoManager.getUserProfile(pck.nUserNo);
		}

		if (pck.cSeat == GlobalData.g_bMySeat)
		{
			GlobalData.userTotalPlayingAccount = pck.n64InplayMoney;

			if (this.trsBasicBettingUI.gameObject.activeSelf && totalBet.gameObject.activeSelf && totalBet.originalValue > 0)
			{
				GlobalData.userTotalPlayingAccount -= totalBet.originalValue;
			}

			while (userInfoManager.myProfile == null)
			{
				yield return null;
			}
			userInfoManager.myProfile.userAccount = GlobalData.userTotalPlayingAccount;
			setBetChipAble(GlobalData.userTotalPlayingAccount, n64MaxBet);
		}

		NetworkLock = false;
	}

	/// <summary>
	/// The packet holds deltas, which are added to the global totals. The local account then takes
	/// the new in-play total once a profile exists.
	/// </summary>
	IEnumerator OnResChangeAccount(object packet)
	{
		MPSC_CHANGE_ACCOUNT pck = (MPSC_CHANGE_ACCOUNT)packet;

		GlobalData.userTotalAccount += pck.n64DBAccount;
		GlobalData.userTotalPlayingAccount += pck.n64InplayMoney;

		while (userInfoManager.myProfile == null)
		{
			yield return null;
		}
		userInfoManager.myProfile.userAccount = GlobalData.userTotalPlayingAccount;
		Debug.Log(changeAccountNum++ + " OnResChangeAccount " + pck.n64DBAccount + " " + pck.n64InplayMoney);
	}

	/// <summary>
	/// Shows the bankrupt and offer popups, then waits two seconds before releasing the lock.
	/// </summary>
	IEnumerator OnResBankrupt(object packet)
	{
		//  파산
		MPSC_BANKRUPT pck = (MPSC_BANKRUPT)packet;
		
		Debug.Log("OnResBankrupt dwBankruptSeatMark:" + pck.dwBankruptSeatMark);
		Debug.Log("OnResBankrupt N_GData.instance.starterPackOrderCnt:" + N_GData.instance.starterPackOrderCnt);
		
		PopupManager.Instance.ShowBankup();
		PopupManager.Instance.ShowOffer();

		yield return new WaitForSeconds(2f);

		NetworkLock = false;
		yield break;
	}
	
	public bool isStageEnded;
	/// <summary>
	/// For the player's own user number, the toast is removed, the seat is stored and the tutorial
	/// arrow check runs before the user is added. After half a second, chip availability is
	/// recomputed from the new profile.
	/// </summary>
	IEnumerator OnResSitDown(object packet)
	{
		MPSC_SEAT_DOWN3 pck = (MPSC_SEAT_DOWN3)packet;

		Debug.Log("#############%%%%%%%%%%%%% OnResSitDown #############@@@@@@@@@@@@@");
		Debug.Log("###################################################################");
		Debug.Log("seat no " + pck.cSeat + "  user no " + pck.rSeatData.nUserNo + " state " + pck.rSeatData.dwSeatState);
		
		if (pck.rSeatData.nUserNo == GlobalData.g_iMyUserNo)
		{
			Destroy(sitDownToast);
			sitDownToast = null;
            
			GlobalData.g_bMySeat = pck.cSeat;
            addUserTutoArrow();
        }

		userInfoManager.addUserInfo(pck.cSeat, pck.rSeatData, true);
		if (pck.rSeatData.nUserNo == GlobalData.g_iMyUserNo)
		{
			yield return new WaitForSeconds(0.5f);
			if (userInfoManager.myProfile != null)
			{
				setBetChipAble(userInfoManager.myProfile.userAccount, n64MaxBet);
			}
		}

		yield return null;
	}

	/// <summary>
	/// Same toast removal as the sit-down path. It is safe to call when the toast is already gone.
	/// </summary>
	public void onMySeatDown()
	{
		if (sitDownToast != null)
		{
			Destroy(sitDownToast);
		}
		sitDownToast = null;
	}

	IEnumerator OnResSeatInfo(object packet)
	{
		NetworkLock = true;
		MPSC_SEAT_INFO pck = (MPSC_SEAT_INFO)packet;

		userInfoManager.setSeatState(pck);

		NetworkLock = false;
		yield return null;
	}

	/// <summary>
	/// Clears unsent bets if the betting panel is up and stores the client and server totals for
	/// the top menu. It then heads back to the casino lobby, stops every running coroutine and sets
	/// the lock for good.
	/// </summary>
	IEnumerator OnCloseInfo(object packet)
	{
		sndPlayer.playSound(17);

		MPSC_CONNECT_CLOSE_RES pck = (MPSC_CONNECT_CLOSE_RES)packet;

		if (trsBasicBettingUI.gameObject.activeSelf)
		{
			Areas[0].Clear();
			Areas[1].Clear();
			Areas[2].Clear();
		}
		Debug.Log("OnCloseInfo : cli (" + GlobalData.g_lTotAccount + ") - svr (" + pck.n64TotalAccount + ") = " + (GlobalData.g_lTotAccount - pck.n64TotalAccount));

		// 데이터&UI최신화
		GlobalData.tGAccountMoney = GlobalData.g_lTotAccount;
		GlobalData.tSTAccountMoney = pck.n64TotalAccount;

		GlobalData.updateTopMoneyWithServerTotal();

		NetworkManager.instance.OnGotoCasinoLobby();

		// After a close notice the lock is left set, so no further queued packet is handled in
		// this scene.
		StopAllCoroutines();
		NetworkLock = true;

		yield return null;
	}

	/// <summary>
	/// Message type 6 carries an emoticon for the given seat; other types are ignored.
	/// </summary>
	IEnumerator OnSysMsg(object packet)
	{
		MPBT_MSG pck = (MPBT_MSG)packet;

		if (pck.bType == 6)
		{
			userInfoManager.setUserEmoticon(pck.cSeat, pck.pMsg);
		}

		yield return null;
	}

	IEnumerator OnStageClear(object packet)
	{
		yield return null;
	}

	/// <summary>
	/// Requests the time bonus under the same "timebonus" key rule as onResultInfo, then marks the
	/// stage as ended.
	/// </summary>
	IEnumerator onStageEndReq(object packet)
	{
		if (!PlayerPrefs.HasKey("timebonus")) {
			AndroidManager.Instance.mgasclient.Enq(
				MGASClient.MGASElement.Create()
				.SetController("/TimeBonus")
				.SetParam(new MGASClient.MGASSetParam((MGASClient.MGASElement el) =>
				{
					if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) 
						return false;

					el.AddURiParam(GlobalData.g_iUSN)
						.AddURiParam(GlobalData.g_strLoginToken)
						.AddURiParam(WalletType.POINT);

					return true;
				}))
				.SetCallback(ApiTimeBonusCallback)
			);
		}

		isStageEnded = true;

		yield return null;
	}

	uint dwStageNo;
	IEnumerator OnStageInfo(object packet)
	{
		MPSC_STAGE_INFO pck = (MPSC_STAGE_INFO)packet;

		dwStageNo = pck.dwStageNo;

		yield return null;
	}

	public void popNextAchieveQueue()
	{
		popPacketQueue(achieveQueue);
	}

	/// <summary>
	/// The parameter shadows the packetQueue field, so the lock is taken on the queue passed in.
	/// One packet is dequeued and its handler started immediately, whatever the state of
	/// NetworkLock.
	/// </summary>
	public void popPacketQueue(Queue<object> packetQueue)
	{
		lock (packetQueue)
		{
			object packet = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;
			if (packet != null)
			{
				System.Type packetType = packet.GetType();
				if (handlerTable.ContainsKey(packetType))
				{
					StartCoroutine(handlerTable[packetType](packet));
				}
				return;
			}
			Debug.Log("pop achieve none, network unlock ....");
			// An empty achievement queue is the point where the lock is released. When a packet
			// was dequeued, its own handler is left to release it.
			NetworkLock = false;
		}
	}

	/// <summary>
	/// Round counters: totalSum adds up net results, totalBetCount counts settled places, and
	/// winCount counts places that won. Rebet, RebetX2, ClearBet and OnClickDeal reset them.
	/// </summary>
	long totalSum;
	int totalBetCount;
	int winCount;

	/// <summary>
	/// Both share types re-apply the level limits, since the level may have changed. The next
	/// achievement is popped, and the lock is cleared here as well.
	/// </summary>
	IEnumerator OnAchievementInfo(object packet)
	{
		NetworkLock = true;

		MPSC_ACHIEVEMENT_INFO pck = (MPSC_ACHIEVEMENT_INFO)packet;

		if (pck.bShareType == 0)
		{
			setBetBtLimit();
		}
		else if (pck.bShareType == 1)
		{
			setBetBtLimit();
		}

		popNextAchieveQueue();

		NetworkLock = false;

		yield return null;
	}

	/// <summary>
	/// Type 4 carries a new jackpot amount for the top menu. The lock is cleared for every type.
	/// </summary>
	IEnumerator OnResRStatusInfo(object packet)
	{
		MPSC_R_STATUS_INFO pck = (MPSC_R_STATUS_INFO)packet;

		if (pck.bType == 4)
		{
			scrTopMenu.OnJackpotRenew(pck.n64Data);
		}

		NetworkLock = false;

		yield return null;
	}

	/// <summary>
	/// Registers the finished quest and asks the quest manager to show it. The lock is cleared at
	/// the end.
	/// </summary>
	IEnumerator OnResQuestComplete(object packet)
	{
		MPSC_QUEST_COMPLETE pck = (MPSC_QUEST_COMPLETE)packet;

		QuestManager.Instance.RegisterCompleteQuest(pck.wQuestInx);
		QuestManager.Instance.CheckShowCompleteQuest();

		NetworkLock = false;

		yield break;
	}

	/// <summary>
	/// Covers exactly five chips, one bit each from the lowest bit up.
	/// </summary>
	public void setBetChipAble(uint dwButton)
	{
		// Bit i of dwButton enables chip i. Example: 0x05 enables chips 0 and 2 and disables the
		// rest.
		uint setNum = 0x0001;
		for (int i = 0; i < 5; i++)
		{
			setChipAble(i, (dwButton & setNum) == setNum);
			setNum <<= 1;
		}
	}

	/// <summary>
	/// The table-wide cap is n64MaxBet times the number of unlocked areas. When the rebetting panel
	/// is visible, both rebet buttons are shown and double rebet is checked again against the new
	/// account.
	/// </summary>
	public void setBetChipAble(long p_account, long maxBet)
	{
		int areaNum = 0;
		for (int i = 0; i < Areas.Length; i++)
		{
			if (Areas[i].isLockedArea() == false)
			{
				areaNum += 1;
			}
		}
		for (int i = 0; i < 5; i++)
		{
			long val = betChipValues[i];
			// A chip is disabled when the account cannot pay for it, or when adding it would push
			// the total bet past the maximum times the number of unlocked areas. Example: maximum
			// 500, two unlocked areas, current bet 900, chip 500 gives 1,400 > 1,000, so the chip
			// is disabled.
			if ((p_account < val) || ((myTotalBet + val) > maxBet * areaNum))
			{
				setChipAble(i, false);
			}
			else
			{
				setChipAble(i, true);
			}
		}

		if (trsReBettingUI.gameObject.activeSelf)
		{
			BtnBet.gameObject.SetActive(true);
			BtnBetX2.gameObject.SetActive(true);
			BtnBetX2.Disabled = !IsRebetX2BtnActive();
		}
	}

	/// <summary>
	/// Sets the label outright and switches the display from win to total bet.
	/// </summary>
	public void SetTotalBet(long totalbet)
	{
		if (totalBet.gameObject.activeSelf == false)
		{
			win.gameObject.SetActive(false);
			totalBet.gameObject.SetActive(true);
		}

		totalBet.setLabelLongWithOrigin(totalbet);
		// A negative total bet is moved back into the account and the label is reset to 0.
		if (totalBet.originalValue < 0)
		{
			userInfoManager.myProfile.userAccount += totalBet.originalValue;
			totalBet.setLabelLongTextTween(0, 0f, 0.3f, false);
		}
	}

	/// <summary>
	/// The new target is the label's originalValue plus addval. A negative result is returned to
	/// the account, as in SetTotalBet.
	/// </summary>
	public void AddTotalBet(long addval)
	{
		if (totalBet.gameObject.activeSelf == false)
		{
			win.gameObject.SetActive(false);
			totalBet.gameObject.SetActive(true);
		}

		Debug.Log("AddTotalBet : " + totalBet.longValue + " " + addval);
		totalBet.setLabelLongTextTween(totalBet.originalValue + addval, 0f, 0.3f, false);
		if (totalBet.originalValue < 0)
		{
			userInfoManager.myProfile.userAccount += totalBet.originalValue;
			totalBet.setLabelLongTextTween(0, 0f, 0.3f, false);
		}
	}

	public void SetWin(long winval)
	{
		if (win.gameObject.activeSelf == false)
		{
			win.gameObject.SetActive(true);
			totalBet.gameObject.SetActive(false);
		}

		win.setLabelLongTextTween(winval, 0f, 0.3f, false);
	}

	/// <summary>
	/// A zero amount changes nothing, so a loss does not swap the display from total bet to win.
	/// </summary>
	public void AddWin(long addval)
	{
		if (addval == 0)
		{
			return;
		}

		if (win.gameObject.activeSelf == false)
		{
			win.gameObject.SetActive(true);
			totalBet.gameObject.SetActive(false);
		}
		Debug.Log("addval = " + addval + " original = " + win.originalValue);
		win.setLabelLongTextTween(win.originalValue + addval, 0f, 0.3f, false);
	}

	/// <summary>
	/// bBlindStep is 1-based: 1 picks the first sprite name and 4 the last. On 4:3 screens the
	/// label is also moved to y -150.
	/// </summary>
	public void UpdateChannelInfo(byte bBlindStep)
	{
		string[] sprNames = new string[] { "gamelist_bigginer", "gamelist_regular", "gamelist_advanced", "gamelist_superior" };
		Transform channelGO = GameObject.Find("ChannelInfo").transform;

		if(N_Utils.is4x3Resolution()){
			channelGO.localPosition = new Vector3(channelGO.localPosition.x, -150f, channelGO.localPosition.z);
		}

		channelGO.gameObject.GetComponent<UISprite>().spriteName = sprNames[bBlindStep - 1];
		channelGO.gameObject.GetComponent<UISprite>().Invalidate(false);
	}

	/// <summary>
	/// betChipBtnSprArr holds the five buttons' "BG" sprites, filled in Start. bjChipSprNames gives
	/// one sprite per chip index, and its sixth entry is the look used for locked chips.
	/// </summary>
	tk2dSprite[] betChipBtnSprArr = new tk2dSprite[5];
	string[] bjChipSprNames = new string[] { "chip_100", "chip_500", "chip_1k", "chip_5k", "chip_10k", "chip_00" };

	void initBetSprArr(){
		for (int i = 0; i < chipsBtns.Length; i++)
		{
			betChipBtnSprArr[i] = chipsBtns[i].Find("BG").GetComponent<tk2dSprite>();
		}
	}

	/// <summary>
	/// Re-applied on table info, achievement info and once all achievements are shown, because the
	/// player's level can change during play. Each chip's sprite and name are set, then the level
	/// cap is written into n64MaxBet.
	/// </summary>
	public void setBetBtLimit(){
		for (int i = 0; i < betChipBtnSprArr.Length; i++)
		{
			if (GlobalData.g_bLevel < 3 && i > 0){
				betChipBtnSprArr[i].spriteId = betChipBtnSprArr[i].GetSpriteIdByName(bjChipSprNames[5]);
				// Renaming the button to "limited" is what makes the click and drag handlers
				// ignore it. Other code parses the name back to the chip index, so unlocked
				// buttons must keep their index as their name.
				chipsBtns[i].name = "limited";
			}else if (GlobalData.g_bLevel < 5 && i > 2){
				betChipBtnSprArr[i].spriteId = betChipBtnSprArr[i].GetSpriteIdByName(bjChipSprNames[5]);
				chipsBtns[i].name = "limited";
			}else{
				betChipBtnSprArr[i].spriteId = betChipBtnSprArr[i].GetSpriteIdByName(bjChipSprNames[i]);
				chipsBtns[i].name = i.ToString();
			}
		}

		// Low levels cap the maximum bet at a multiple of the table minimum, ignoring the server
		// maximum. Example: minimum 100 gives a cap of 500 below level 3 and 1,000 below level 5.
		if (GlobalData.g_bLevel < 3){
			n64MaxBet = n64MinBet * 5;
		}else if (GlobalData.g_bLevel < 5){
			n64MaxBet = n64MinBet * 10;
		}else{
			n64MaxBet = _baseMaxBet;
		}
	}

	/// <summary>
	/// Once all achievement popups are gone, the level limits are re-applied and every area is
	/// asked to unlock.
	/// </summary>
	public void OnAllAhieveOut()
	{
		setBetBtLimit();
		Areas[0].unlockArea();
		Areas[1].unlockArea();
		Areas[2].unlockArea();
		
		// After the achievement popups, a pending win is re-synced from the server's in-play
		// amount.
		if(myGainMoney > 0)
		{
			myGainMoney = 0;
			userInfoManager.myProfile.userAccount = GlobalData.userTotalPlayingAccount;
			setBetChipAble(userInfoManager.myProfile.userAccount, n64MaxBet);
		}
	}

	public void OnUnHandleAhieveOut(object pck)
	{
		callOnePacketHandle(pck);
	}

	/// <summary>
	/// Starts the handler at once, outside both queues and without checking NetworkLock. A type
	/// with no handler is ignored.
	/// </summary>
	public void callOnePacketHandle(object p_packet)
	{
		System.Type packetType = p_packet.GetType();
		if (handlerTable.ContainsKey(packetType))
		{
			StartCoroutine(handlerTable[packetType](p_packet));
		}
	}
}
