/*
 * Runs the client side of a multiplayer roulette table in Unity. Server packets arrive through
 * OnPacket and OnQuickPacket and are queued. Update pops at most one queued packet per frame and
 * starts the coroutine that InitHandlerTable registered for the packet's runtime type. Quick
 * packets go first and ignore NetworkLock; normal packets wait while the lock is set, which the
 * result, big wheel and close handlers raise and later release. Player bets flow from betToBtn and
 * OnClickReBet into chip animations on the board, a deduction from GlobalData's playing account
 * and an MPCS_RL_SELECT_RES packet. Round state such as table state, action id, stage number,
 * rebet list and deferred social points lives in fields shared by the handlers, so they rely on
 * the server's packet order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using JsonFx.Json;
using SimpleJSON;
using Spine.Unity;
using UnityEngine;

public class RouletteManager : MonoBehaviour
{
	/// <summary>
	/// Every handler receives the boxed packet and returns a coroutine, so it can wait across
	/// frames; callers run it with StartCoroutine.
	/// </summary>
	private delegate IEnumerator PacketHandler(object packet);

	/// <summary>
	/// Normal server packets, filled by OnPacket and drained by Update only while NetworkLock is
	/// clear; every access locks on the queue object.
	/// </summary>
	private Queue<object> packetQueue = new Queue<object>(64);

	/// <summary>
	/// Filled by OnQuickPacket; Update serves one of these before any normal packet, even while
	/// NetworkLock is set.
	/// </summary>
	private Queue<object> quickPacketQueue = new Queue<object>(64);

	private Queue<object> achieveQueue = new Queue<object>(64);

	private PanelTopUIMenu scrTopMenu;

	private RouletteObjManager objManager;

	/// <summary>
	/// While true, Update leaves packetQueue alone, so later normal packets are held until a
	/// handler, networkLockTimer, resetPackQue or a stage-end path clears it.
	/// </summary>
	private bool networkLock;

	/// <summary>
	/// Reset when a normal packet is dispatched, and grows by Time.deltaTime only on frames where
	/// NetworkLock is set and no quick packet was handled, because every other path through Update
	/// returns first.
	/// </summary>
	private float lockTime;

	/// <summary>
	/// Type of the last packet Update dequeued, quick or normal, recorded even when no handler
	/// exists for it.
	/// </summary>
	protected Type lockPacketType;

	/// <summary>
	/// Maps a packet's runtime type to its handler; built once in Start by InitHandlerTable.
	/// </summary>
	private Dictionary<Type, PacketHandler> handlerTable;

	public RLHistory history;

	public static N_SoundPlayer sndPlayer;

	public tk2dTextMesh testLabe;

	public GameObject blockColliderPre;

	private GameObject topMenuBlockObj;

	public GameObject nguiTopAnchor;

	private GameObject sitDownToast;

	public Transform betBtsObj;

	public Transform chipBgPre;

	public bool isBetTimeEnd;

	public Transform chipPre;

	public Transform[] userProfiles;

	public GameObject tipObj;

	/// <summary>
	/// Depth subtracted from each new chip's z so later chips sit in front of earlier ones;
	/// setBetChipAni raises it by betDepthDis after every chip.
	/// </summary>
	private float betDepthValue;

	private float betDepthDis = 0.0001f;

	/// <summary>
	/// Index into betChipValues for the chosen chip; bets cost betChipValues[selectedChipIndex] and
	/// are sent as chip type selectedChipIndex + 1.
	/// </summary>
	public int selectedChipIndex;

	private ushort wBetAmount;

	public GameObject readyBtObj;

	/// <summary>
	/// Chip denominations from MPSC_RL_TABLE_OPTION; entry i belongs to chip type moneyType[i],
	/// which is i + 1.
	/// </summary>
	public long[] betChipValues;

	/// <summary>
	/// Table maximum from the table option packet; setMaxBetLimit uses it unchanged only for levels
	/// 5 and up.
	/// </summary>
	private long _baseMaxBet;

	/// <summary>
	/// Per-round cap checked by isBetable, IsDoublebetBtnActive and the chip buttons; derived by
	/// setMaxBetLimit.
	/// </summary>
	public long n64MaxBet;

	private long n64MinBet;

	/// <summary>
	/// Chip type codes in denomination order; getMoneyTypeToIndex searches it to turn a packet's
	/// chip type into a betChipValues index.
	/// </summary>
	private int[] moneyType = new int[5] { 1, 2, 3, 4, 5 };

	/// <summary>
	/// The player's bets used for rebetting; sendPackSelect appends to it, onSelectReq replaces it
	/// with the server's list and updateRebet doubles it.
	/// </summary>
	private List<MS_BET_INFO> rebetInfo = new List<MS_BET_INFO>();

	/// <summary>
	/// Sprite names for the flying chip animations, indexed by the chip index passed to
	/// setDealerGetChipAni and setGainChipAni.
	/// </summary>
	private static string[] chipNames = new string[5] { "chip_8", "chip_9", "chip_11", "chip_10", "chip_6" };

	public RLGameBoard gameBoard;

	private long[,] totalBetResult;

	private bool isBetted;

	/// <summary>
	/// True from the start of onSelectResult until its wheel animation and history update end;
	/// onResultInfo waits on it before showing winners.
	/// </summary>
	private bool isRillStarted;

	public tk2dTextMesh rouletteResultTxt;

	public tk2dSprite rouletteResultBg;

	public RLBetArea redColorBetArea;

	private long _myWinChip;

	private long _myBuyin;

	public bool isGameResult;

	public SkeletonAnimation rouletteAni;

	/// <summary>
	/// True while a result is on screen; OnSocialInfo stores its packet in socialPointPrePck
	/// instead of applying it during that time.
	/// </summary>
	private bool isResultAction;

	/// <summary>
	/// True during the big wheel bonus; OnPacket then stores MPSC_RL_POINT_TIME and counts the
	/// social timer down locally, and setUISocialPoint clears it and replays the stored packet.
	/// </summary>
	private bool isBigwheelTime;

	public bool isStageEnded;

	private bool isGameLvUpped;

	/// <summary>
	/// Server id of the current betting action, copied from select request and select result
	/// packets and echoed in every MPCS_RL_SELECT_RES.
	/// </summary>
	public uint dwTableActionID;

	/// <summary>
	/// Set by onSelectReq and cleared when betting ends; isBetable and OnClickReBet refuse to bet
	/// while it is false.
	/// </summary>
	private bool isSelectStart;

	private bool isTipActived;

	public RLBetTimer betTimer;

	public RLUserManager userInfoManager;

	/// <summary>
	/// Table state code from the server; the logs in onTableInfo and OnResTableStatus label 4 as
	/// bet time, and betToBtn and OnClickReBet act only in state 4.
	/// </summary>
	public uint dwTableState;

	public tk2dTextMesh myTotalBetlabel;

	public tk2dTextMesh winBetLabel;

	public tk2dTextMesh buyInLabel;

	public Transform bottomAnchor;

	private int changeAccountNum;

	private uint dwStageNo;

	private int mainTimeId;

	/// <summary>
	/// Seconds of betting left as counted locally by checkBetTime; OnPacket seeds it from
	/// MPSC_TIME_INFO and OnResTimeInfo restarts betTimer from it.
	/// </summary>
	private byte nowTime;

	public GameObject goBtnMenu;

	public GameObject otherTableBt;

	/// <summary>
	/// Social timer seconds, taken from MPSC_RL_POINT_TIME, counted down by timerMinus and shown by
	/// OnPointTime.
	/// </summary>
	private ushort wTimeForSocial;

	/// <summary>
	/// Point time packet held back during the big wheel; setUISocialPoint replays it and
	/// OnPointTime clears it.
	/// </summary>
	private MPSC_RL_POINT_TIME pointTimePck;

	/// <summary>
	/// Social info that arrived while a result was on screen; onResultInfo, OnPointTime and the big
	/// wheel end apply or drop it later.
	/// </summary>
	private MPSC_RL_SOCIAL_INFO socialPointPrePck;

	private int nSocialIndex;

	public RLBigWheel bigWheel;

	/// <summary>
	/// Set once OnBigWheelBonus has finished preparing the wheel; OnBigWheelSpin waits on it before
	/// spinning.
	/// </summary>
	private bool isBigWheelReady;

	public GameObject[] gameTxts;

	public SkeletonAnimation dealerAni;

	private static Dictionary<string, int> dqs;

	private static MGASClient.MGASSetParam dqt;

	/// <summary>
	/// Sums originBetMoney over the player's chips on the board, skipping null entries; chips of
	/// 100 and 500 give 600.
	/// </summary>
	public long myTotalBet
	{
		get
		{
			long total = 0L;
			List<RLChipData> userBetChips = gameBoard.getUserBetChips(GlobalData.g_bMySeat);
			foreach (RLChipData chip in userBetChips)
			{
				if (chip != null)
				{
					total += chip.originBetMoney;
				}
			}
			return total;
		}
	}

	/// <summary>
	/// Makes the same sum as myTotalBet but returns the chip list, or null when the sum is zero, so
	/// OnClickReBet can choose between doubling the board and replaying the last round.
	/// </summary>
	public List<RLChipData> getMyBetList()
	{
		long total = 0L;
		List<RLChipData> userBetChips = gameBoard.getUserBetChips(GlobalData.g_bMySeat);
		foreach (RLChipData chip in userBetChips)
		{
			if (chip != null)
			{
				total += chip.originBetMoney;
			}
		}
		if (total == 0L)
		{
			return null;
		}
		return userBetChips;
	}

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
	/// Looks up the scene objects this class drives and caches the player's user number, which
	/// later handlers compare against seat data.
	/// </summary>
	private void Awake()
	{
		sndPlayer = UnityEngine.Object.FindObjectOfType<N_SoundPlayer>();
		objManager = GetComponent<RouletteObjManager>();
		userInfoManager = GameObject.Find("Users").GetComponent<RLUserManager>();
		gameBoard = UnityEngine.Object.FindObjectOfType<RLGameBoard>();
		history = UnityEngine.Object.FindObjectOfType<RLHistory>();
		GlobalData.g_iMyUserNo = DataHelper.Instance().Find<UserNo>().userNo;
	}

	private IEnumerator test()
	{
		long tLong = 1L;
		while (true)
		{
			testLabe.text = N_Utils.makeMoneyString(999999L, 3);
			yield return new WaitForSeconds(2f);
			tLong *= 10;
		}
	}

	/// <summary>
	/// Prepares the scene: sound, top menu reparented under the NGUI anchor with a blocking
	/// collider, handler table, achievement callbacks and the sit-down toast.
	/// </summary>
	private void Start()
	{
		tipObj.transform.Find("txt1").GetComponent<SysFontText>().Text = StringPack.STRING_ROULETTE_TIP;
		Time.timeScale = 1f;
		goBtnMenu.SetActive(!N_Utils.is4x3Resolution());
		makeSitDownToast();
		AudioManager.Instance.SetBGM(3);
		SceneManager.Instance.SetSceneObject(base.gameObject);
		sndPlayer.playBGM(39);
		// The table must exist before Update can dispatch any queued packet.
		InitHandlerTable();
		N_AchieveManager.Instance.initAchieveManager();
		N_AchieveManager.Instance.achieveAllOutCallBack = OnAllAhieveOut;
		N_AchieveManager.Instance.unHandleAchieveOutCallBack = OnUnHandleAhieveOut;
		// -1 is Unity's SleepTimeout.NeverSleep, keeping the screen on during play.
		Screen.sleepTimeout = -1;
		AssignManager.Instance.goPanelTopMenu.transform.parent = nguiTopAnchor.transform;
		scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
		scrTopMenu.Init(base.gameObject);
		topMenuBlockObj = UnityEngine.Object.Instantiate(blockColliderPre);
		topMenuBlockObj.transform.parent = scrTopMenu.goSensorClick.transform;
		topMenuBlockObj.transform.localPosition = Vector3.zero;
		topMenuBlockObj.name = "blockCollider";
		topMenuBlockObj.layer = 0;
		PopupManager.Instance.ClearLoading();
	}

	public void OnClickEmoticon()
	{
		sndPlayer.playSound(38);
		PopupManager.Instance.ShowEmoticon();
	}

	/// <summary>
	/// Places one chip of the selected denomination during state 4: it shows the chip at the
	/// pointer, takes its value from the playing account at once, sends the bet and refreshes the
	/// chip buttons and total label. Funds and limits are checked in isBetable, not here.
	/// </summary>
	public void betToBtn(RLBetArea btObj, int userSeat, Transform p_pointer)
	{
		if (dwTableState == 4)
		{
			setBetChipAni(btObj, userSeat, (uint)betChipValues[selectedChipIndex], false, p_pointer);
			MS_BET_INFO betInfo = new MS_BET_INFO();
			betInfo.bBetType = btObj.bBetType;
			betInfo.bTargetNum = btObj.targetNum;
			betInfo.bChipAmount = 1;
			// Chip type is the index plus one, matching moneyType; selectedChipIndex 2 is sent as
			// type 3.
			betInfo.bChipType = (byte)(selectedChipIndex + 1);
			GlobalData.userTotalPlayingAccount -= betChipValues[selectedChipIndex];
			GlobalData.updateTopMenuMoney();
			myBuyin = GlobalData.userTotalPlayingAccount;
			sendPackSelect(betInfo);
			objManager.setBetChipAble(GlobalData.userTotalPlayingAccount, n64MaxBet);
			setTotalbetLabel(myTotalBet);
			readyBtObj.SetActive(true);
		}
	}

	public void tipOff()
	{
		tipObj.SetActive(false);
		isTipActived = true;
	}

	/// <summary>
	/// Spawns a chip for a seat on a bet area. If that seat already has a chip there, the amount is
	/// added to that chip's originBetMoney and the new chip is not added to chipDataList. The chip
	/// then jumps to p_targetTran, tweens into the area, or is placed instantly.
	/// </summary>
	public void setBetChipAni(RLBetArea btObj, int userSeat, uint p_betMoney, bool p_isAni = true, Transform p_targetTran = null)
	{
		if (btObj == null)
		{
			return;
		}
		Transform chipTran = UnityEngine.Object.Instantiate(chipPre);
		chipTran.parent = userProfiles[userSeat];
		chipTran.localPosition = Vector3.back * 0.001f;
		RLChipData chipData = chipTran.GetComponent<RLChipData>();
		Vector2 chipSize = new Vector2(34f, 30f);
		Vector2 boundarySize = btObj.boundarySize;
		// Random offsets keep the 34 by 30 chip inside the area; for a boundary width of 100,
		// offsetX falls between -33 and 33.
		float offsetX = UnityEngine.Random.Range(chipSize.x / 2f - boundarySize.x / 2f, boundarySize.x / 2f - chipSize.x / 2f);
		float offsetY = UnityEngine.Random.Range(chipSize.y / 2f - boundarySize.y / 2f, boundarySize.y / 2f - chipSize.y / 2f);
		chipTran.parent = betBtsObj;
		chipTran.localPosition = new Vector3(chipTran.localPosition.x, chipTran.localPosition.y, 0f);
		chipData.seatIndex = userSeat;
		chipData.targetNum = btObj.targetNum;
		chipData.bBetType = btObj.bBetType;
		chipData.betMoney = p_betMoney;
		chipData.originBetMoney = p_betMoney;
		chipData.targetChipData = btObj.getChipData(userSeat);
		RLUserProfile seatData = userInfoManager.getSeatData(userSeat);
		if (seatData != null && seatData.isHotPlayer)
		{
			chipData.isHotPlayerBetted = true;
		}
		if (chipData.targetChipData != null)
		{
			chipData.targetChipData.originBetMoney += p_betMoney;
		}
		float delay = 0.5f;
		if (chipData.targetChipData == null)
		{
			btObj.chipDataList.Add(chipData);
		}
		if (p_targetTran != null)
		{
			// Keeps the chip's own z, pushed forward by betDepthValue, while taking the pointer's
			// x and y.
			chipTran.position = new Vector3(p_targetTran.position.x, p_targetTran.position.y, chipTran.position.z - betDepthValue);
			chipData.onMoveEnd();
		}
		else if (p_isAni)
		{
			// onMoveEnd is handed to the tween here, while the other two branches call it
			// directly.
			HotweenAnimation.MoveTo(chipTran, new Vector3(btObj.transform.localPosition.x + offsetX, btObj.transform.localPosition.y - offsetY, -0.2f - betDepthValue), 0.05f, delay, EaseType.EaseInStrong, chipData.onMoveEnd);
		}
		else
		{
			chipTran.localPosition = new Vector3(btObj.transform.localPosition.x + offsetX, btObj.transform.localPosition.y - offsetY, -0.2f - betDepthValue);
			chipData.onMoveEnd();
		}
		sndPlayer.playSound(40);
		betDepthValue += betDepthDis;
	}

	private void showBtAniInterval(SicboBetBtData btObj)
	{
	}

	/// <summary>
	/// Spawns a chip sprite of the given denomination at a random point inside the item's collider,
	/// detaches it, tweens it to a fixed point and destroys it 0.55 seconds later.
	/// </summary>
	public void setDealerGetChipAni(tk2dUIItem btObj, int p_selectChip)
	{
		Vector2 chipSize = new Vector2(34f, 30f);
		Vector2 areaSize = btObj.GetComponent<Collider>().bounds.size;
		float offsetX = UnityEngine.Random.Range(chipSize.x / 2f - areaSize.x / 2f, areaSize.x / 2f - chipSize.x / 2f);
		float offsetY = UnityEngine.Random.Range(chipSize.y / 2f - areaSize.y / 2f, areaSize.y / 2f - chipSize.y / 2f);
		Transform chipTran = UnityEngine.Object.Instantiate(chipPre);
		tk2dSprite chipBg = chipTran.Find("bg").GetComponent<tk2dSprite>();
		chipBg.gameObject.SetActive(false);
		chipTran.parent = btObj.transform;
		chipTran.localPosition = new Vector3(offsetX, offsetY, -0.001f);
		tk2dSprite chipSprite = chipTran.GetComponent<tk2dSprite>();
		chipSprite.spriteId = chipSprite.GetSpriteIdByName(chipNames[p_selectChip]);
		chipTran.parent = null;
		float delay = 0.5f;
		HotweenAnimation.MoveTo(chipTran, new Vector3(-0.5f, 271.02f, -0.001f), 0.05f, delay, EaseType.EaseInStrong, null);
		UnityEngine.Object.Destroy(chipTran.gameObject, delay + 0.05f);
	}

	/// <summary>
	/// Like setDealerGetChipAni, but parents the chip to the seat's profile and tweens it to that
	/// profile's origin.
	/// </summary>
	public void setGainChipAni(tk2dUIItem btObj, int userSeat, int p_selectChip)
	{
		Vector2 chipSize = new Vector2(34f, 30f);
		Vector2 areaSize = btObj.GetComponent<Collider>().bounds.size;
		float offsetX = UnityEngine.Random.Range(chipSize.x / 2f - areaSize.x / 2f, areaSize.x / 2f - chipSize.x / 2f);
		float offsetY = UnityEngine.Random.Range(chipSize.y / 2f - areaSize.y / 2f, areaSize.y / 2f - chipSize.y / 2f);
		Transform chipTran = UnityEngine.Object.Instantiate(chipPre);
		tk2dSprite chipBg = chipTran.Find("bg").GetComponent<tk2dSprite>();
		chipBg.gameObject.SetActive(false);
		chipTran.parent = btObj.transform;
		chipTran.localPosition = new Vector3(offsetX, offsetY, -0.001f);
		tk2dSprite chipSprite = chipTran.GetComponent<tk2dSprite>();
		chipSprite.spriteId = chipSprite.GetSpriteIdByName(chipNames[p_selectChip]);
		chipTran.parent = userProfiles[userSeat];
		float delay = 0.5f;
		HotweenAnimation.MoveTo(chipTran, new Vector3(0f, 0f, -0.001f), 0.05f, delay, EaseType.EaseInStrong, null);
		UnityEngine.Object.Destroy(chipTran.gameObject, delay + 0.05f);
	}

	/// <summary>
	/// Replays rebetInfo onto the board for the seat and returns the total placed; two chips of
	/// type 2 with betChipValues[1] of 100 add 200.
	/// </summary>
	private long rebetToBtn(int userSeat)
	{
		long total = 0L;
		foreach (MS_BET_INFO betInfo in rebetInfo)
		{
			total += (uint)(betChipValues[getMoneyTypeToIndex(betInfo.bChipType)] * betInfo.bChipAmount);
			setBetChipAni(gameBoard.findBetArea((MS_BET_INFO.BET_TYPE)betInfo.bBetType, betInfo.bTargetNum), userSeat, (uint)(betChipValues[getMoneyTypeToIndex(betInfo.bChipType)] * betInfo.bChipAmount));
		}
		return total;
	}

	/// <summary>
	/// Places a second chip equal to each current chip, so the returned total equals the current
	/// bet and the board doubles.
	/// </summary>
	private long doubleBet(List<RLChipData> tMyBetList)
	{
		long total = 0L;
		for (int i = 0; i < tMyBetList.Count; i++)
		{
			total += tMyBetList[i].originBetMoney;
			setBetChipAni(gameBoard.findBetArea((MS_BET_INFO.BET_TYPE)tMyBetList[i].bBetType, tMyBetList[i].targetNum), GlobalData.g_bMySeat, tMyBetList[i].originBetMoney);
		}
		return total;
	}

	/// <summary>
	/// Returns -1 when the type is not in moneyType.
	/// </summary>
	public int getMoneyTypeToIndex(int m_type)
	{
		for (int i = 0; i < moneyType.Length; i++)
		{
			if (moneyType[i] == m_type)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Checks in order: seated and betting open, chip buttons refreshed, enough money, bet time not
	/// over, cap. With a cap of 5000, 4800 bet and a 500 chip, it shows the max-bet toast and
	/// returns false.
	/// </summary>
	public bool isBetable()
	{
		if (GlobalData.g_bMySeat == -1 || !isSelectStart)
		{
			return false;
		}
		objManager.setBetChipAble(GlobalData.userTotalPlayingAccount, n64MaxBet);
		if (GlobalData.userTotalPlayingAccount < betChipValues[selectedChipIndex])
		{
			return false;
		}
		if (isBetTimeEnd)
		{
			return false;
		}
		if (myTotalBet + betChipValues[selectedChipIndex] > n64MaxBet)
		{
			PopupManager.Instance.showToastMsg(StringPack.STRING_EXCESS_MAX_BETTING, 1f, 1000);
			return false;
		}
		return true;
	}

	/// <summary>
	/// Sends one bet and records it in rebetInfo so the round can be replayed.
	/// </summary>
	private void sendPackSelect(MS_BET_INFO betInfo)
	{
		MPCS_RL_SELECT_RES selectRes = new MPCS_RL_SELECT_RES();
		selectRes.dwTableActionID = dwTableActionID;
		selectRes.HWord = FPPacketRL.HPD_RL;
		selectRes.LWord = FPPacketRL.MPCS_RL_SELECT_RES_TAG;
		selectRes.wKeyIndex = 0;
		selectRes.bRelay = 0;
		selectRes.bPacketType = 0;
		selectRes.rBetInfo = betInfo;
		Debug.Log("sendPackSelect MPCS_RL_SELECT_RES");
		NetworkManager.SendPacketToGame(selectRes);
		rebetInfo.Add(betInfo);
		wBetAmount = 0;
	}

	/// <summary>
	/// Sent when betting ends; chip type 8 carries no bet and marks the end.
	/// </summary>
	private void sendPackSelectEnd()
	{
		MPCS_RL_SELECT_RES selectRes = new MPCS_RL_SELECT_RES();
		selectRes.dwTableActionID = dwTableActionID;
		selectRes.HWord = FPPacketRL.HPD_RL;
		selectRes.LWord = FPPacketRL.MPCS_RL_SELECT_RES_TAG;
		selectRes.wKeyIndex = 0;
		selectRes.bRelay = 0;
		selectRes.bPacketType = 0;
		selectRes.rBetInfo.bChipType = 8;
		NetworkManager.SendPacketToGame(selectRes);
	}

	/// <summary>
	/// Hides the chip buttons, sends chip type 7, which onOtherSelectInfo treats as ready for other
	/// seats, and marks the player's seat ready.
	/// </summary>
	public void sendPackReady()
	{
		objManager.hideBetChips();
		MPCS_RL_SELECT_RES selectRes = new MPCS_RL_SELECT_RES();
		selectRes.dwTableActionID = dwTableActionID;
		selectRes.HWord = FPPacketRL.HPD_RL;
		selectRes.LWord = FPPacketRL.MPCS_RL_SELECT_RES_TAG;
		selectRes.wKeyIndex = 0;
		selectRes.bRelay = 0;
		selectRes.bPacketType = 0;
		selectRes.rBetInfo.bChipType = 7;
		NetworkManager.SendPacketToGame(selectRes);
		readyBtObj.SetActive(false);
		userInfoManager.getSeatData(GlobalData.g_bMySeat).setReady(true);
	}

	/// <summary>
	/// With a minimum bet of 100, levels 0 to 2 cap at 500, levels 3 and 4 at 1000, and level 5 or
	/// more at the table maximum.
	/// </summary>
	public void setMaxBetLimit()
	{
		if (GlobalData.g_bLevel < 3)
		{
			n64MaxBet = n64MinBet * 5;
		}
		else if (GlobalData.g_bLevel < 5)
		{
			n64MaxBet = n64MinBet * 10;
		}
		else
		{
			n64MaxBet = _baseMaxBet;
		}
	}

	/// <summary>
	/// Stores limits, chip values and timer lengths from the table option; RLChipData.betValues is
	/// a static shared with every chip. It does not call setMaxBetLimit.
	/// </summary>
	private IEnumerator onTableOption(object packet)
	{
		MPSC_RL_TABLE_OPTION pck = packet as MPSC_RL_TABLE_OPTION;
		_baseMaxBet = pck.n64MaxBet;
		n64MinBet = pck.n64MinBet;
		betChipValues = pck.n64BetChip;
		objManager.setBetBtLimit();
		objManager.setChiplabels(pck.n64BetChip);
		objManager.n_socialTimer.maxTimeValue = pck.wSocialLimitTime;
		bigWheel.spinWaitTime = pck.bSelectTimeForBigWheel;
		RLChipData.betValues = betChipValues;
		betTimer.maxTime = pck.bSelectTime;
		objManager.setBetBtLimit();
		yield return 0;
	}

	/// <summary>
	/// Animates another seat's bets with 0.05 seconds between chips. Chip type 6, which
	/// OnClickReBet sends, subtracts what the seat already has on each area so only the difference
	/// is added; a rebet of 300 where 100 already lies adds 200. Type 7 marks the seat ready.
	/// </summary>
	private IEnumerator onOtherSelectInfo(object packet)
	{
		MPSC_RL_OTHERSELECT_INFO pck = packet as MPSC_RL_OTHERSELECT_INFO;
		Debug.Log(" onOtherSelectInfo %%%%%%%%%%%$$$$$$$$$$$$$$  seat " + pck.cSeatIdx);
		List<RLChipData> tUserChipList = gameBoard.getUserBetChips(pck.cSeatIdx);
		if (pck.bChipType == 6)
		{
			int i = 0;
			while (i < pck.bBetCount)
			{
				uint tBetMoney = (uint)(betChipValues[getMoneyTypeToIndex(pck.rBetInfo[i].bChipType)] * pck.rBetInfo[i].bChipAmount);
				Debug.Log("tBetMoney " + tBetMoney);
				RLBetArea tBetArea = gameBoard.findBetArea((MS_BET_INFO.BET_TYPE)pck.rBetInfo[i].bBetType, pck.rBetInfo[i].bTargetNum);
				RLChipData tChipData = tBetArea.getChipData(pck.cSeatIdx);
				if (tChipData != null)
				{
					tBetMoney -= tChipData.originBetMoney;
				}
				setBetChipAni(tBetArea, pck.cSeatIdx, tBetMoney);
				yield return new WaitForSeconds(0.05f);
				i++;
			}
		}
		else if (pck.bChipType == 7)
		{
			userInfoManager.getSeatData(pck.cSeatIdx).setReady(true);
		}
		else
		{
			int j = 0;
			while (j < pck.bBetCount)
			{
				setBetChipAni(gameBoard.findBetArea((MS_BET_INFO.BET_TYPE)pck.rBetInfo[j].bBetType, pck.rBetInfo[j].bTargetNum), pck.cSeatIdx, (uint)(betChipValues[getMoneyTypeToIndex(pck.rBetInfo[j].bChipType)] * pck.rBetInfo[j].bChipAmount));
				yield return new WaitForSeconds(0.05f);
				j++;
			}
		}
		yield return 0;
	}

	/// <summary>
	/// Sums the six seats for each of 35 places; userBets must be at least 6 by 35.
	/// </summary>
	public long[] getBetPlaceTotalBets(long[,] userBets)
	{
		long[] totals = new long[35];
		for (int i = 0; i < 35; i++)
		{
			long sum = 0L;
			for (int j = 0; j < 6; j++)
			{
				sum += userBets[j, i];
			}
			totals[i] = sum;
		}
		return totals;
	}

	/// <summary>
	/// Locks in the round: adds the player's total bet to the point counters, then waits, hides the
	/// board and plays the wheel animation for the selected cell. After 6 seconds it shows the
	/// number, plays its sound, adds it to history and clears isRillStarted two seconds later.
	/// </summary>
	private IEnumerator onSelectResult(object packet)
	{
		isRillStarted = true;
		isResultAction = true;
		rouletteResultTxt.gameObject.SetActive(false);
		MPSC_RL_SELECT_RESULT pck = packet as MPSC_RL_SELECT_RESULT;
		isGameResult = true;
		dwTableActionID = pck.dwTableActionID;
		tipObj.SetActive(false);
		objManager.hideBetChips();
		userInfoManager.hideAllReady();
		long tMyTotalBet = myTotalBet;
		GlobalData.g_lFPPoint += tMyTotalBet;
		AssignManager.Instance.gameLVTopUI.gamePoint += tMyTotalBet;
		setTotalbetLabel(tMyTotalBet);
		if (tMyTotalBet > 0)
		{
			isBetted = true;
		}
		scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
		N_AchieveManager.Instance.totalBet = tMyTotalBet;
		yield return new WaitForSeconds(1.5f);
		objManager.setBoardPlace(false);
		yield return new WaitForSeconds(1f);
		sndPlayer.playSound(42);
		if (UnityEngine.Random.Range(0f, 1f) < 0.5f)
		{
			sndPlayer.playSound(54);
		}
		else
		{
			sndPlayer.playSound(60);
		}
		rouletteAni.state.SetAnimation(0, "idle", loop: false);
		int sndIndex = 0;
		// Cells below 50 are numbers whose own value names the animation and the sound; 50 is
		// shown as "0" and 51 as "00", which uses sound 37.
		if (pck.bSelectedCell < 50)
		{
			rouletteAni.state.AddAnimation(0, pck.bSelectedCell.ToString(), loop: false, 0f);
			rouletteResultTxt.text = pck.bSelectedCell.ToString();
			sndIndex = pck.bSelectedCell;
			bool isRedNum = false;
			// A number gets the red background when it appears in redColorBetArea.nearAreas.
			foreach (byte tNearNum in redColorBetArea.nearAreas)
			{
				if (tNearNum == pck.bSelectedCell)
				{
					isRedNum = true;
					break;
				}
			}
			if (isRedNum)
			{
				rouletteResultBg.SetSprite("roulette_number_bg2");
			}
			else
			{
				rouletteResultBg.SetSprite("roulette_number_bg");
			}
		}
		else if (pck.bSelectedCell == 50)
		{
			rouletteAni.state.AddAnimation(0, "0", loop: false, 0f);
			rouletteResultTxt.text = "0";
			rouletteResultBg.SetSprite("roulette_number_bg3");
		}
		else if (pck.bSelectedCell == 51)
		{
			sndIndex = 37;
			rouletteAni.state.AddAnimation(0, "00", loop: false, 0f);
			rouletteResultTxt.text = "00";
			rouletteResultBg.SetSprite("roulette_number_bg3");
		}
		yield return new WaitForSeconds(6f);
		rouletteResultTxt.gameObject.SetActive(true);
		sndPlayer.playSound(sndIndex);
		history.insertNum(pck.bSelectedCell);
		yield return new WaitForSeconds(2f);
		isRillStarted = false;
		yield return 0;
	}

	/// <summary>
	/// Setting the value also refreshes the win label.
	/// </summary>
	private long myWinChip
	{
		get
		{
			return _myWinChip;
		}
		set
		{
			_myWinChip = value;
			winBetLabel.text = GameManager.Instance.ToStringMoney(_myWinChip, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		}
	}

	/// <summary>
	/// Stores the value as given but shows zero for negatives, so -200 displays as 0.
	/// </summary>
	public long myBuyin
	{
		get
		{
			return _myBuyin;
		}
		set
		{
			_myBuyin = value;
			long shownMoney = _myBuyin;
			if (shownMoney < 0)
			{
				shownMoney = 0L;
			}
			buyInLabel.text = GameManager.Instance.ToStringMoney(shownMoney, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		}
	}

	/// <summary>
	/// For each of six seats, state 1 adds a rebuy effect and state 2 a bankrupt effect; the
	/// player's own bankruptcy also opens the bankrupt and offer popups.
	/// </summary>
	private IEnumerator onUserAni(object packet)
	{
		MPSC_RL_ACCOUNT_ANI pck = packet as MPSC_RL_ACCOUNT_ANI;
		for (int i = 0; i < 6; i++)
		{
			RLUserProfile tUserProfile = userInfoManager.getSeatData(i);
			if (pck.bAccountChanged[i] == 1)
			{
				tUserProfile.addAchievement(new RL_REBUY());
			}
			else if (pck.bAccountChanged[i] == 2)
			{
				if (tUserProfile.userNo == GlobalData.g_iMyUserNo)
				{
					PopupManager.Instance.ShowBankup();
					PopupManager.Instance.ShowOffer();
				}
				tUserProfile.addAchievement(new RL_BANKRUP());
			}
		}
		yield return 0;
	}

	/// <summary>
	/// Shows a result. A positive first marked area means a normal round: the network is locked
	/// with a 7.5 second safety timer, the wheel is awaited, winners are shown, chips go to dealer
	/// and winners and the player's win is paid. Both branches then apply hot player, win streaks
	/// and deferred social info, release the lock and wait for stage end.
	/// </summary>
	private IEnumerator onResultInfo(object packet)
	{
		AssignManager.Instance.gameLVTopUI.gameResultCnt++;
		if (AssignManager.Instance.gameLVTopUI.gameResultCnt >= AssignManager.Instance.gameLVTopUI.gameResultShowCnt)
		{
			AssignManager.Instance.gameLVTopUI.showAni();
			AssignManager.Instance.gameLVTopUI.gameResultCnt = 0;
		}
		MPSC_RL_RESULT_INFO pck = packet as MPSC_RL_RESULT_INFO;
		Debug.Log("Game Result !!!!!!@@@@@@@@@@@@ ");
		if (pck.bMarkedArea[0] > 0)
		{
			NetworkLock = true;
			StartCoroutine(networkLockTimer(7.5f));
			bool isMoneyGained = false;
			// Counts rounds with a bet per user in PlayerPrefs until the event flag is set.
			bool isSended = PlayerPrefs.GetInt("isRouletteEventEnd_" + DataHelper.Instance().Find<UserNo>().userNo, 0) == 1;
			if (!isSended && myTotalBet > 0)
			{
				int playCount = PlayerPrefs.GetInt("roulettePlayCnt_" + DataHelper.Instance().Find<UserNo>().userNo, 0);
				// playCount is incremented before storing and comparing, so a stored 9 becomes 10
				// and triggers sendSicboEventEnd.
				PlayerPrefs.SetInt("roulettePlayCnt_" + DataHelper.Instance().Find<UserNo>().userNo, playCount += 1);
				if (playCount >= 10)
				{
					sendSicboEventEnd();
				}
			}
			// Waits for onSelectResult's wheel animation before showing winners.
			while (isRillStarted)
			{
				yield return 0;
			}
			yield return new WaitForSeconds(1f);
			objManager.setBoardPlace(true);
			yield return new WaitForSeconds(1f);
			gameBoard.showWinAreas(pck.bMarkedArea);
			yield return new WaitForSeconds(2f);
			// Counts winning bet entries across all seats, not distinct players; it only selects
			// the sound.
			int getUserCnt = 0;
			for (int i = 0; i < 6; i++)
			{
				foreach (MS_BET_INFO tBetInfo in pck.winBetInfo[i])
				{
					Debug.Log("tBetInfo.bBetType " + tBetInfo.bBetType + " tBetInfo.bTargetNum " + tBetInfo.bTargetNum);
					RLChipData chipData = gameBoard.findBetArea((MS_BET_INFO.BET_TYPE)tBetInfo.bBetType, tBetInfo.bTargetNum).getChipData(i);
					if (chipData != null)
					{
						chipData.isUserGain = true;
					}
					if (i == GlobalData.g_bMySeat)
					{
						isMoneyGained = true;
					}
					getUserCnt++;
				}
			}
			rouletteResultTxt.gameObject.SetActive(false);
			if (gameBoard.dealerGainMoney())
			{
				sndPlayer.playSound(41);
			}
			yield return new WaitForSeconds(1f);
			gameBoard.userGainMoney();
			if (isMoneyGained)
			{
				sndPlayer.playSound(61);
			}
			else if (getUserCnt > 0)
			{
				sndPlayer.playSound(55);
			}
			userInfoManager.setUserWinCount(pck.bWinRelayCnt);
			if (GlobalData.g_bMySeat != -1)
			{
				// The server's per-seat result amount is added to the playing account.
				myWinChip = pck.n64Account[GlobalData.g_bMySeat];
				GlobalData.userTotalPlayingAccount += myWinChip;
				GlobalData.updateTopMenuMoney();
				myBuyin = GlobalData.userTotalPlayingAccount;
				if (myWinChip > 0)
				{
					sndPlayer.playSound(41);
					// A copy of the buy-in label shows the win, fades and rises for 1.5 seconds
					// and is destroyed at 1.7 seconds.
					Transform gainMoneyObj = UnityEngine.Object.Instantiate(buyInLabel.transform);
					gainMoneyObj.parent = buyInLabel.transform;
					gainMoneyObj.localPosition = Vector3.zero;
					gainMoneyObj.GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(myWinChip, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
					UnityEngine.Object.Destroy(gainMoneyObj.gameObject, 1.7f);
					HotweenAnimation.AlphaTo(gainMoneyObj.GetComponent<tk2dTextMesh>(), 0f, 0f, 1.5f, EaseType.Linear);
					HotweenAnimation.MoveTo(gainMoneyObj, Vector3.up * 50f, 0f, 1.5f, EaseType.EaseInStrong, null);
				}
			}
			isResultAction = false;
			userInfoManager.setHotPlayer(pck.cHotPlayerSeatIdx);
			userInfoManager.setUserWinCount(pck.bWinRelayCnt);
			if (socialPointPrePck != null)
			{
				StartCoroutine(handlerTable[typeof(MPSC_RL_SOCIAL_INFO)](socialPointPrePck));
			}
			socialPointPrePck = null;
			yield return new WaitForSeconds(2f);
		}
		else
		{
			isResultAction = false;
			userInfoManager.setHotPlayer(pck.cHotPlayerSeatIdx);
			userInfoManager.setUserWinCount(pck.bWinRelayCnt);
			if (socialPointPrePck != null)
			{
				StartCoroutine(handlerTable[typeof(MPSC_RL_SOCIAL_INFO)](socialPointPrePck));
			}
			socialPointPrePck = null;
		}
		NetworkLock = false;
		StartCoroutine(sendStageEndInteval());
		yield return 0;
	}

	public void OnBigwinOpen()
	{

	}

	/// <summary>
	/// Releases NetworkLock after p_time, even if the handler that set it is still waiting.
	/// </summary>
	private IEnumerator networkLockTimer(float p_time)
	{
		yield return new WaitForSeconds(p_time);
		NetworkLock = false;
	}

	/// <summary>
	/// Ends the big wheel state, stores the social point total and replays a point time packet held
	/// during the wheel.
	/// </summary>
	public void setUISocialPoint(long p_point)
	{
		isBigwheelTime = false;
		objManager.n64TotialSocialPoint = p_point;
		nSocialIndex = -1;
		if (pointTimePck != null)
		{
			StartCoroutine(handlerTable[typeof(MPSC_RL_POINT_TIME)](pointTimePck));
		}
		N_AchieveManager.Instance.popNextAchieve();
	}

	private IEnumerator OnStageClear(object packet)
	{
		cleanStage();
		yield return 0;
	}

	/// <summary>
	/// Requests a time bonus once a round with a bet ends and no "timebonus" key is stored, then
	/// sets isStageEnded, which sendStageEndInteval waits for.
	/// </summary>
	private IEnumerator onStageEndReq(object packet)
	{
		MPSC_STAGE_END_REQ pck = packet as MPSC_STAGE_END_REQ;
		if (!PlayerPrefs.HasKey("timebonus") && isBetted)
		{
			AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create().SetController("/TimeBonus").SetParam(delegate(MGASClient.MGASElement el)
			{
				// Without a user number or login token the parameter step returns false and adds
				// nothing.
				if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
				{
					return false;
				}
				el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken).AddURiParam(0);
				return true;
			}).SetCallback(ApiTimeBonusCallback));
		}
		isStageEnded = true;
		yield return 0;
	}

	/// <summary>
	/// A non-zero result logs a failure; PROC_STAT "00" registers the bonus type and remaining
	/// seconds unless a "timebonus" key already exists.
	/// </summary>
	private void ApiTimeBonusCallback(MGASClient.RESULT result, string text)
	{
		if (result != 0)
		{
			FailedCBApiTimeBonus();
			return;
		}
		Debug.Log(string.Format("CBApiTimeBonusCollect => {0}", text));
		JSONNode node = JSON.Parse(text);
		if (node == null)
		{
			return;
		}
		Debug.Log("SicboManager::ReceiveApi Node:" + node.ToString());
		switch (node["Result"]["PROC_STAT"].Value)
		{
		case "00":
		{
			if (PlayerPrefs.HasKey("timebonus"))
			{
				break;
			}
			int aType = node["List"]["BONUS_TYPE"].AsInt;
			int aDuration = node["List"]["REMAIN_SECOND"].AsInt;
			GameManager.Instance.RegisterTimeBonus(aType, aDuration);
			break;
		}
		}
	}

	private void FailedCBApiTimeBonus()
	{
		Debug.Log("FailedCBApiTimeBonusInfo");
	}

	/// <summary>
	/// Refreshes the level gauge and profile exp, shows the next achievement and releases the lock;
	/// it sends no packet.
	/// </summary>
	public void sendPacketStageEnd()
	{
		Debug.Log("stageEnd!@##########$$$$$$$$$$$$$$");
		AssignManager.Instance.gameLVTopUI.updateGage();
		scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
		isGameLvUpped = false;
		N_AchieveManager.Instance.popNextAchieve();
		NetworkLock = false;
	}

	/// <summary>
	/// Polls every frame until onStageEndReq sets isStageEnded, then refreshes the same UI, sends
	/// MPCS_STAGE_END_RES with the current stage number, resets the flag and releases the lock.
	/// </summary>
	private IEnumerator sendStageEndInteval()
	{
		while (!isStageEnded)
		{
			yield return 0;
		}
		AssignManager.Instance.gameLVTopUI.updateGage();
		scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
		isGameLvUpped = false;
		N_AchieveManager.Instance.popNextAchieve();
		MPCS_STAGE_END_RES packet = new MPCS_STAGE_END_RES
		{
			HWord = FPPacket.HPD_PLAY,
			LWord = FPPacket.MPCS_STAGE_END_RES_TAG,
			dwStageNo = dwStageNo
		};
		NetworkManager.SendPacketToGame(packet);
		isStageEnded = false;
		NetworkLock = false;
	}

	/// <summary>
	/// Uses chip type minus one as the index, which matches getMoneyTypeToIndex for types 1 to 5;
	/// two chips of type 3 with betChipValues[2] of 1000 give 2000.
	/// </summary>
	private long myTotalRebet
	{
		get
		{
			long total = 0L;
			for (int i = 0; i < rebetInfo.Count; i++)
			{
				total += rebetInfo[i].bChipAmount * betChipValues[rebetInfo[i].bChipType - 1];
			}
			return total;
		}
	}

	/// <summary>
	/// Opens betting for a new action; the server's rebet list replaces the local one, and the tip
	/// appears only while seated and not yet dismissed.
	/// </summary>
	private IEnumerator onSelectReq(object packet)
	{
		MPSC_RL_SELECT_REQ pck = packet as MPSC_RL_SELECT_REQ;
		dwTableActionID = pck.dwTableActionID;
		rebetInfo = pck.rBetInfo;
		rouletteResultTxt.gameObject.SetActive(false);
		objManager.setBetChipAble(GlobalData.userTotalPlayingAccount, n64MaxBet);
		isSelectStart = true;
		if (!isTipActived && GlobalData.g_bMySeat >= 0)
		{
			tipObj.SetActive(true);
		}
		yield return 0;
	}

	/// <summary>
	/// Waits a frame, clears the board and loads a full table snapshot. A negative seat means
	/// watching, with zero playing money. State 4 starts the bet timer with endBetTime as its
	/// callback; state 1 only sets the count.
	/// </summary>
	private IEnumerator onTableInfo(object packet)
	{
		yield return 0;
		cleanStage();
		MPSC_RL_TABLE_INFO pck = packet as MPSC_RL_TABLE_INFO;
		dwStageNo = pck.dwStageNo;
		UpdateChannelInfo(pck.bBlindStep);
		history.setHistory(pck.rHistroy);
		GlobalData.userTotalAccount = pck.n64DBAccount;
		GlobalData.g_bMySeat = pck.cSeat;
		if (GlobalData.g_bMySeat >= 0)
		{
			GlobalData.userTotalPlayingAccount = pck.rSeatData[GlobalData.g_bMySeat].n64InplayMoney;
		}
		else
		{
			GlobalData.userTotalPlayingAccount = 0L;
		}
		myBuyin = GlobalData.userTotalPlayingAccount;
		if (pck.wTimeForSocial > 0)
		{
			nSocialIndex = pck.nSocialIndex;
		}
		else
		{
			nSocialIndex = -1;
		}
		objManager.n_socialTimer.setTimeText(pck.wTimeForSocial);
		GlobalData.updateTopMenuMoney();
		dwTableState = pck.dwTableState;
		userInfoManager.setUserProfiles(pck.rSeatData);
		userInfoManager.sortUserData();
		userInfoManager.setHotPlayer(pck.cHotPlayerSeatIdx);
		AndroidManager.Instance.sendBuyPacket();
		if (dwTableState == 4)
		{
			Debug.Log("ME_RL_STATE.BET_TIME");
			betTimer.setTimer(pck.bTime, endBetTime);
		}
		else if (dwTableState == 2)
		{
			Debug.Log("ME_RL_STATE.START_TIME");
		}
		else if (dwTableState == 48)
		{
			Debug.Log("ME_RL_STATE.BIG_WHEEL_SPIN");
		}
		else if (dwTableState == 1)
		{
			Debug.Log("ME_RL_STATE.NONE");
			betTimer.timeCount = pck.bTime;
		}
		yield return 0;
	}

	public void setTotalbetLabel(long p_totalBet)
	{
		myTotalBetlabel.text = GameManager.Instance.ToStringMoney(p_totalBet, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}

	/// <summary>
	/// Closes betting locally and sends the end-of-selection packet through a coroutine.
	/// </summary>
	private void endBetTime()
	{
		objManager.hideBetChips();
		isSelectStart = false;
		StartCoroutine(sendPackSelectEndInteval());
	}

	private IEnumerator sendPackSelectEndInteval()
	{
		isSelectStart = false;
		myWinChip = 0L;
		sendPackSelectEnd();
		yield return 0;
	}

	public void diceStop()
	{
		sendPacketStageEnd();
	}

	/// <summary>
	/// Type 4 carries the jackpot amount for the top menu; the lock is released either way.
	/// </summary>
	private IEnumerator OnResRStatusInfo(object packet)
	{
		MPSC_R_STATUS_INFO pck = packet as MPSC_R_STATUS_INFO;
		Debug.Log("JacPot ");
		if (pck.bType == 4)
		{
			AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().OnJackpotRenew(pck.n64Data);
		}
		NetworkLock = false;
		yield return 0;
	}

	private IEnumerator OnResQuestComplete(object packet)
	{
		MPSC_QUEST_COMPLETE pck = packet as MPSC_QUEST_COMPLETE;
		QuestManager.Instance.RegisterCompleteQuest(pck.wQuestInx);
		QuestManager.Instance.CheckShowCompleteQuest();
		NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Removes the sit-down toast when the packet is for the player, fills the seat and re-sorts
	/// profiles.
	/// </summary>
	private IEnumerator OnResSitDown(object packet)
	{
		MPSC_SEAT_DOWN3 pck = packet as MPSC_SEAT_DOWN3;
		if (pck.rSeatData.nUserNo == GlobalData.g_iMyUserNo)
		{
			UnityEngine.Object.Destroy(sitDownToast);
		}
		userInfoManager.setUserProfile(pck.cSeat, pck.rSeatData);
		if (GlobalData.g_bMySeat != -1)
		{
			objManager.setChipAble(0);
		}
		userInfoManager.sortUserData();
		yield return 0;
	}

	public void onMySeatDown()
	{
		UnityEngine.Object.Destroy(sitDownToast);
	}

	/// <summary>
	/// Amounts are deltas added to both accounts, not replacements; changeAccountNum only numbers
	/// the log lines.
	/// </summary>
	private IEnumerator OnResChangeAccount(object packet)
	{
		MPSC_CHANGE_ACCOUNT pck = packet as MPSC_CHANGE_ACCOUNT;
		GlobalData.userTotalAccount += pck.n64DBAccount;
		GlobalData.userTotalPlayingAccount += pck.n64InplayMoney;
		GlobalData.updateTopMenuMoney();
		myBuyin = GlobalData.userTotalPlayingAccount;
		object[] logParts = new object[5]
		{
			changeAccountNum++,
			"OnResChangeAccount ",
			pck.n64DBAccount,
			" ",
			pck.n64InplayMoney
		};
		Debug.Log(string.Concat(logParts));
		yield return 0;
	}

	/// <summary>
	/// Type 1 plays the rebuy animation; for the player's seat while betting is open, chip buttons
	/// are refreshed from the new in-play money.
	/// </summary>
	private IEnumerator OnResAccountCash(object packet)
	{
		MPSC_ACCOUNT_RES pck = packet as MPSC_ACCOUNT_RES;
		if (pck.bType == 1)
		{
			RLUserProfile tUserProfile = userInfoManager.getSeatData(pck.cSeat);
			tUserProfile.playAnimation(RLUserProfile.UserAniType.rebuy);
		}
		if (pck.cSeat == GlobalData.g_bMySeat && !isBetTimeEnd)
		{
			objManager.setBetChipAble(pck.n64InplayMoney, n64MaxBet);
		}
		NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Saves account totals, leaves for the lobby and stops every coroutine; the lock is set last
	/// so no further normal packet is handled.
	/// </summary>
	private IEnumerator OnCloseInfo(object packet)
	{
		MPSC_CONNECT_CLOSE_RES pck = packet as MPSC_CONNECT_CLOSE_RES;
		GlobalData.tGAccountMoney = GlobalData.g_lTotAccount;
		GlobalData.tSTAccountMoney = pck.n64TotalAccount;
		GlobalData.updateTopMoneyWithServerTotal();
		NetworkManager.instance.OnGotoCasinoLobby();
		StopAllCoroutines();
		NetworkLock = true;
		yield return 0;
	}

	/// <summary>
	/// Shows the sit-down toast while unseated and the tutorial arrow once seated.
	/// </summary>
	private IEnumerator OnResSeatInfo(object packet)
	{
		MPSC_SEAT_INFO pck = packet as MPSC_SEAT_INFO;
		userInfoManager.setUserSeatState(pck);
		if (GlobalData.g_bMySeat == -1)
		{
			makeSitDownToast();
		}
		if (GlobalData.g_bMySeat >= 0)
		{
			userInfoManager.addUserTutoArrow();
		}
		userInfoManager.sortUserData();
		yield return 0;
	}

	/// <summary>
	/// Destroys any existing toast first so only one exists; the 999999 second duration keeps it up
	/// until a sit down or OnDestroy removes it.
	/// </summary>
	private void makeSitDownToast()
	{
		if ((bool)sitDownToast)
		{
			UnityEngine.Object.Destroy(sitDownToast);
		}
		sitDownToast = PopupManager.Instance.showToastMsg(StringPack.STRING_SICBO_SEATDOWNMSG, 999999f, 800);
	}

	private IEnumerator OnResTableStatus(object packet)
	{
		MPSC_TABLE_STATE pck = packet as MPSC_TABLE_STATE;
		dwTableState = pck.dwTableState;
		Debug.Log("OnResTableStatus @@@@@@@@@######## ");
		if (dwTableState == 4)
		{
			Debug.Log("ME_RL_STATE.BET_TIME");
		}
		else if (dwTableState == 2)
		{
			Debug.Log("ME_RL_STATE.START_TIME");
		}
		else if (dwTableState == 48)
		{
			Debug.Log("ME_RL_STATE.BIG_WHEEL_SPIN");
		}
		else if (dwTableState == 1)
		{
			Debug.Log("ME_RL_STATE.NONE");
		}
		yield return 0;
	}

	private IEnumerator OnStageInfo(object packet)
	{
		MPSC_STAGE_INFO pck = packet as MPSC_STAGE_INFO;
		dwStageNo = pck.dwStageNo;
		yield return 0;
	}

	private IEnumerator OnSysMsg(object packet)
	{
		MPBT_MSG pck = packet as MPBT_MSG;
		if (pck.bType == 6)
		{
			userInfoManager.setUserEmoticon(pck.cSeat, pck.pMsg);
		}
		yield return 0;
	}

	/// <summary>
	/// Active only when seated, nothing is bet yet this round and the rebet total is positive and
	/// affordable; a rebet of 600 with 500 playing money returns false.
	/// </summary>
	public bool IsRebetBtnActive()
	{
		if (GlobalData.g_bMySeat == -1)
		{
			return false;
		}
		long totalBet = myTotalBet;
		long totalRebet = myTotalRebet;
		if (totalBet > 0)
		{
			return false;
		}
		if (totalRebet > GlobalData.userTotalPlayingAccount)
		{
			return false;
		}
		if (totalRebet == 0L)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Needs a positive bet that is affordable and stays under the cap when doubled; with a cap of
	/// 5000, 2000 passes and 3000 fails.
	/// </summary>
	public bool IsDoublebetBtnActive()
	{
		if (GlobalData.g_bMySeat == -1)
		{
			return false;
		}
		long totalBet = myTotalBet;
		if (totalBet == 0L)
		{
			return false;
		}
		if (totalBet > GlobalData.userTotalPlayingAccount)
		{
			return false;
		}
		if (totalBet * 2 > n64MaxBet)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Sends chip type 6, then doubles the bets on the board if any exist, otherwise replays
	/// rebetInfo, and takes the placed amount from the playing account.
	/// </summary>
	public void OnClickReBet()
	{
		sndPlayer.playSound(38);
		if (GlobalData.g_bMySeat != -1 && isSelectStart && dwTableState == 4)
		{
			isTipActived = true;
			tipObj.SetActive(false);
			Debug.Log("OnClickReBet SendSelectRes(type:Rebet)");
			MPCS_RL_SELECT_RES selectRes = new MPCS_RL_SELECT_RES();
			selectRes.HWord = FPPacketRL.HPD_RL;
			selectRes.LWord = FPPacketRL.MPCS_RL_SELECT_RES_TAG;
			selectRes.dwTableActionID = dwTableActionID;
			selectRes.wKeyIndex = 0;
			selectRes.bRelay = 0;
			selectRes.bPacketType = 0;
			selectRes.rBetInfo.bChipType = 6;
			NetworkManager.SendPacketToGame(selectRes);
			AudioManager.Instance.SetSound(26);
			long betMoney = 0L;
			List<RLChipData> myBets = getMyBetList();
			betMoney = ((myBets != null) ? doubleBet(myBets) : rebetToBtn(GlobalData.g_bMySeat));
			GlobalData.userTotalPlayingAccount -= betMoney;
			GlobalData.updateTopMenuMoney();
			myBuyin = GlobalData.userTotalPlayingAccount;
			// Doubles rebetInfo so it matches the chips now on the board.
			updateRebet();
			objManager.setBetChipAble(GlobalData.userTotalPlayingAccount, n64MaxBet);
			setTotalbetLabel(myTotalBet);
			readyBtObj.SetActive(true);
		}
	}

	/// <summary>
	/// Captures the count first so only the original entries are appended; three entries become
	/// six.
	/// </summary>
	private void updateRebet()
	{
		int count = rebetInfo.Count;
		for (int i = 0; i < count; i++)
		{
			rebetInfo.Add(rebetInfo[i]);
		}
	}

	/// <summary>
	/// Dispatches one packet from the given queue; a type without a handler is dropped without a
	/// log.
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
	/// Timer type 0 ends betting now and shows game text 1 for 1.5 seconds. Type 1 during state 4
	/// restarts betTimer from nowTime, which OnPacket seeded on arrival and checkBetTime has been
	/// lowering, so time spent queued is already subtracted.
	/// </summary>
	private IEnumerator OnResTimeInfo(object packet)
	{
		MPSC_TIME_INFO pck = packet as MPSC_TIME_INFO;
		Debug.Log("pck.bTimerType  " + pck.bTimerType);
		if (pck.bTimerType == 0)
		{
			betTimer.stopTimer();
			endBetTime();
			N_Utils.setObjActiveInArr(gameTxts, 1);
			yield return new WaitForSeconds(1.5f);
			N_Utils.setObjActiveInArr(gameTxts, -1);
		}
		else if (pck.bTimerType == 1)
		{
			Debug.Log("SetTimer @#$$$$$$$$$ " + pck.bTime);
			if (dwTableState == 4)
			{
				StopCoroutine("checkBetTime");
				betTimer.setTimer(nowTime, endBetTime);
			}
		}
		yield return 0;
	}

	/// <summary>
	/// Started by name so StopCoroutine with the same string can stop it.
	/// </summary>
	public void startCheckBetTime()
	{
		StopCoroutine("checkBetTime");
		StartCoroutine("checkBetTime");
	}

	/// <summary>
	/// Lowers nowTime once per second until it reaches zero.
	/// </summary>
	private IEnumerator checkBetTime()
	{
		while (nowTime > 0)
		{
			yield return new WaitForSeconds(1f);
			nowTime--;
		}
	}

	/// <summary>
	/// Achievements go to the achievement manager; social info, seat info, point time and big wheel
	/// spin bypass the queue and run at once; everything else, time info included, is queued for
	/// Update.
	/// </summary>
	public void OnPacket(object pck)
	{
		Type type = pck.GetType();
		Debug.Log("OnPacket  " + type.ToString());
		if (typeof(MPSC_ACHIEVE_INFO) == type)
		{
			N_AchieveManager.Instance.addAchieve(pck);
		}
		else if (typeof(MPSC_RL_SOCIAL_INFO) == type)
		{
			StartCoroutine(handlerTable[type](pck));
		}
		else if (typeof(MPSC_SEAT_INFO) == type)
		{
			StartCoroutine(handlerTable[type](pck));
		}
		else if (typeof(MPSC_RL_POINT_TIME) == type)
		{
			// During the big wheel the packet is stored and the social timer counts down locally;
			// otherwise it is handled at once.
			MPSC_RL_POINT_TIME pointTime = pck as MPSC_RL_POINT_TIME;
			wTimeForSocial = pointTime.dwTime;
			StopCoroutine("timerMinus");
			if (isBigwheelTime)
			{
				pointTimePck = pck as MPSC_RL_POINT_TIME;
				StartCoroutine("timerMinus");
			}
			else
			{
				StartCoroutine(handlerTable[type](pck));
			}
		}
		else if (typeof(MPBT_RL_BIG_WHEEL_SPIN) == type)
		{
			StartCoroutine(handlerTable[type](pck));
		}
		else if (typeof(MPSC_TIME_INFO) == type)
		{
			MPSC_TIME_INFO timeInfo = pck as MPSC_TIME_INFO;
			// Timer type 1 seeds the local countdown on arrival so the delay before its handler
			// runs is counted.
			if (timeInfo.bTimerType == 1)
			{
				nowTime = timeInfo.bTime;
				startCheckBetTime();
			}
			lock (packetQueue)
			{
				packetQueue.Enqueue(pck);
			}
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

	public void OnSysError(uint iCode)
	{
		Debug.Log("OnError Code:" + iCode);
	}

	/// <summary>
	/// Pumps the network, then handles one quick packet if any; only without one, and while
	/// unlocked, does it handle one normal packet.
	/// </summary>
	private void Update()
	{
		if ((bool)NetworkManager.instance)
		{
			NetworkManager.instance.PopPacket();
		}
		lock (quickPacketQueue)
		{
			object quickPacket = (quickPacketQueue.Count <= 0) ? null : quickPacketQueue.Dequeue();
			if (quickPacket != null)
			{
				Type quickType = quickPacket.GetType();
				lockPacketType = quickType;
				if (handlerTable.ContainsKey(quickType))
				{
					Debug.Log("Quick Packet Queue Deque! " + quickType.Name);
					StartCoroutine(handlerTable[quickType](quickPacket));
				}
				// Returning here limits each frame to a single handled packet.
				return;
			}
		}
		if (!NetworkLock)
		{
			lock (packetQueue)
			{
				object packet = (packetQueue.Count <= 0) ? null : packetQueue.Dequeue();
				if (packet == null)
				{
					return;
				}
				Type packetType = packet.GetType();
				lockPacketType = packetType;
				if (handlerTable.ContainsKey(packetType))
				{
					lockTime = 0f;
					Debug.Log("Packet Queue Deque! " + packetType.Name);
					StartCoroutine(handlerTable[packetType](packet));
				}
				else
				{
					Debug.Log("Received Game Packet, but Not handled. " + packet.GetType().Name);
				}
				return;
			}
		}
		lockTime += Time.deltaTime;
	}

	public void OnTopUIClose()
	{
		goBtnMenu.SetActive(true);
	}

	/// <summary>
	/// Opens the top menu and hides the menu button until OnTopUIClose shows it again.
	/// </summary>
	public void OnClickMenu()
	{
		scrTopMenu.TopUIShow(true);
		topMenuBlockObj.layer = 0;
		goBtnMenu.SetActive(false);
	}

	/// <summary>
	/// Hides the other-table button until OnTransferInfo answers.
	/// </summary>
	public void OnClickTransfer()
	{
		Debug.Log("OnClickTransfer");
		otherTableBt.SetActive(false);
		MPCS_TransferReq packet = new MPCS_TransferReq
		{
			HWord = FPPacket_R.HPD_PLAY_R,
			LWord = FPPacket_R.MPCS_TRANSFER_REQ_TAG
		};
		NetworkManager.SendPacketToGame(packet);
	}

	/// <summary>
	/// Table number 0 shows a failure popup; otherwise it disconnects, waits a second, stores the
	/// target table and connects to the dotted address built from the four address bytes.
	/// </summary>
	private IEnumerator OnTransferInfo(object packet)
	{
		otherTableBt.SetActive(true);
		MPSC_TRANSFER_INFO pck = packet as MPSC_TRANSFER_INFO;
		Debug.Log("OnTransferInfo wTableNo:" + pck.trans_data.wTableNo);
		if (pck.trans_data.wTableNo != 0)
		{
			NetworkManager.instance.DisconnectFromGame();
			yield return new WaitForSeconds(1f);
			DataHelper.Instance().Overwrite(new TargetGameTable(pck.trans_data.wTableNo, 0, TargetGameTable.eJoinType.ROOM_CONNECT_JOIN, 0));
			string serverIp = $"{pck.trans_data.dwIp[0]}.{pck.trans_data.dwIp[1]}.{pck.trans_data.dwIp[2]}.{pck.trans_data.dwIp[3]}";
			NetworkManager.ConnectToGame(serverIp, pck.trans_data.wPort);
		}
		else
		{
			PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_TABLE_TRANSFER_FAIL, null, false);
		}
		NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Only releases the lock.
	/// </summary>
	private IEnumerator OnResHotPlayer(object packet)
	{
		MPSC_HOT_PLAYER pck = packet as MPSC_HOT_PLAYER;
		NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Lowers wTimeForSocial once per second until zero; OnPacket and OnPointTime stop it by name.
	/// </summary>
	private IEnumerator timerMinus()
	{
		while (wTimeForSocial > 0)
		{
			yield return new WaitForSeconds(1f);
			wTimeForSocial--;
		}
	}

	/// <summary>
	/// Shows the locally counted wTimeForSocial, not a value from this packet, and applies any
	/// deferred social info.
	/// </summary>
	private IEnumerator OnPointTime(object packet)
	{
		MPSC_RL_POINT_TIME pck = packet as MPSC_RL_POINT_TIME;
		StopCoroutine("timerMinus");
		objManager.n_socialTimer.setTimeText(wTimeForSocial);
		if (socialPointPrePck != null)
		{
			StartCoroutine(handlerTable[typeof(MPSC_RL_SOCIAL_INFO)](socialPointPrePck));
		}
		socialPointPrePck = null;
		pointTimePck = null;
		yield break;
	}

	/// <summary>
	/// Sets up the bonus wheel over about 3 seconds, then sets the lock so normal packets wait
	/// until onBigWheelEndInterval; quick packets and directly routed ones still run.
	/// </summary>
	private IEnumerator OnBigWheelBonus(object packet)
	{
		isBigWheelReady = false;
		MPSC_RL_BIG_WHEEL_BONUS pck = packet as MPSC_RL_BIG_WHEEL_BONUS;
		sndPlayer.playSound(52);
		isBigwheelTime = true;
		N_Utils.setObjActiveInArr(gameTxts, 2);
		gameBoard.hideWinAreas();
		dealerAni.state.SetAnimation(0, "table_fadeout", loop: false);
		yield return new WaitForSeconds(2f);
		N_Utils.setObjActiveInArr(gameTxts, -1);
		bigWheel.gameObject.SetActive(true);
		bigWheel.initBigWheel(pck);
		bigWheel.setBonusMode(isOn: true);
		userInfoManager.showAllAccountTxt(false);
		objManager.setBonusPlace(false);
		yield return new WaitForSeconds(1f);
		bigWheel.bgColliderObj.SetActive(true);
		bigWheel.dealerAni.gameObject.SetActive(true);
		bigWheel.dealerAni.state.SetAnimation(0, "move", loop: false);
		isBigWheelReady = true;
		NetworkLock = true;
		yield break;
	}

	/// <summary>
	/// OnPacket runs this directly, so it may arrive before the wheel is ready and waits for
	/// isBigWheelReady.
	/// </summary>
	private IEnumerator OnBigWheelSpin(object packet)
	{
		MPBT_RL_BIG_WHEEL_SPIN pck = packet as MPBT_RL_BIG_WHEEL_SPIN;
		while (!isBigWheelReady)
		{
			yield return 0;
		}
		bigWheel.startSpin();
		yield break;
	}

	public void onBigWheelEnd()
	{
		StartCoroutine(onBigWheelEndInterval());
	}

	/// <summary>
	/// Restores the table view, resets social state, waits for stage end and releases the lock.
	/// </summary>
	private IEnumerator onBigWheelEndInterval()
	{
		bigWheel.dealerAni.gameObject.SetActive(false);
		objManager.setBonusPlace(true);
		bigWheel.setBonusMode(isOn: false);
		userInfoManager.showAllAccountTxt(true);
		bigWheel.bgColliderObj.SetActive(false);
		yield return new WaitForSeconds(1f);
		dealerAni.state.SetAnimation(0, "table_fadein", loop: false);
		dealerAni.state.AddAnimation(0, "table", loop: true, 0f);
		setUISocialPoint(0L);
		socialPointPrePck = null;
		StartCoroutine(sendStageEndInteval());
		NetworkLock = false;
	}

	/// <summary>
	/// While a result is on screen the packet is kept for later. Otherwise each known player's
	/// social points are applied, showing a gain for positive differences; an account of 1000
	/// moving to 1500 shows 500.
	/// </summary>
	private IEnumerator OnSocialInfo(object packet)
	{
		MPSC_RL_SOCIAL_INFO pck = packet as MPSC_RL_SOCIAL_INFO;
		Debug.Log("OnSocialInfo nSocialIndex " + pck.nSocialIndex);
		Debug.Log("onSocialPoint " + pck.n64TablePoint);
		Debug.Log("pck.rSocialBoard[0].bRank " + pck.rSocialBoard[0].bRank);
		if (!isResultAction)
		{
			Debug.Log("onSocialPoint " + pck.n64TablePoint);
			objManager.n64TotialSocialPoint = pck.n64TablePoint;
			for (int i = 0; i < pck.rSocialBoard.Length; i++)
			{
				Debug.Log("pck.rSocialBoard[i].nUserNo " + pck.rSocialBoard[i].nUserNo + "  " + pck.rSocialBoard[i].n64SocialPoint);
				if (pck.rSocialBoard[i].nUserNo > 0)
				{
					RLUserProfile userProfile = userInfoManager.getUserProfile(pck.rSocialBoard[i].nUserNo);
					if (userProfile != null)
					{
						long tPointDis = pck.rSocialBoard[i].n64SocialPoint - userProfile.userAccount;
						if (tPointDis > 0)
						{
							userProfile.showGainMoney(tPointDis);
						}
						userProfile.userAccount = pck.rSocialBoard[i].n64SocialPoint;
					}
				}
			}
			userInfoManager.sortUserData();
			socialPointPrePck = null;
		}
		else
		{
			socialPointPrePck = pck;
		}
		yield break;
	}

	private IEnumerator OnPointPayment(object packet)
	{
		MPSC_SB_POINT_PAYMENT pck = packet as MPSC_SB_POINT_PAYMENT;
		Debug.Log("onSocialPointReward ");
		userInfoManager.showSocialResult(pck.rSResultBoard);
		objManager.socialRankHideAll();
		yield return 0;
	}

	/// <summary>
	/// Marks the player unseated, re-enables seat buttons, disables chips and shows the sit-down
	/// toast.
	/// </summary>
	public void leaveMySeat()
	{
		Debug.Log("leaveMySeat");
		GlobalData.g_bMySeat = -1;
		userInfoManager.activeSitBts(true);
		myWinChip = 0L;
		objManager.setBetChipAble(0L, n64MaxBet);
		makeSitDownToast();
	}

	/// <summary>
	/// Clears the board, ready marks and total label; rebetInfo is kept once onSelectResult has set
	/// isGameResult.
	/// </summary>
	public void cleanStage()
	{
		gameBoard.clearAllBetAreas();
		userInfoManager.hideAllReady();
		setTotalbetLabel(0L);
		Debug.Log("cleanStage called!!!!!!!3" + GlobalData.g_iMyUserNo);
		if (!isGameResult)
		{
			rebetInfo = null;
		}
	}

	private void setMvpBetPlace()
	{
	}

	/// <summary>
	/// Drops both queues and resets betting state, releasing the lock.
	/// </summary>
	public void resetPackQue()
	{
		packetQueue.Clear();
		quickPacketQueue.Clear();
		cleanStage();
		userInfoManager.clearAchieve();
		betTimer.stopTimer();
		objManager.hideBetChips();
		NetworkLock = false;
		isSelectStart = false;
		myWinChip = 0L;
	}

	/// <summary>
	/// Requests the event entry unless the per-user PlayerPrefs flag is already set.
	/// </summary>
	public void sendSicboEventEnd()
	{
		bool isSended = PlayerPrefs.GetInt("isRouletteEventEnd_" + DataHelper.Instance().Find<UserNo>().userNo, 0) == 1;
		if (!isSended)
		{
			AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create().SetController("/EventApplicant").SetParam(delegate(MGASClient.MGASElement el)
			{
				if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
				{
					return false;
				}
				el.AddBodyParam("event_seq", 31).AddBodyParam("usn", GlobalData.g_iUSN).AddBodyParam("login_token", GlobalData.g_strLoginToken);
				return true;
			}).SetCallback(ApiEventApplicantCallback));
		}
	}

	/// <summary>
	/// "00" shows a message and sets the flag; "31" sets the flag without a message.
	/// </summary>
	public void ApiEventApplicantCallback(MGASClient.RESULT result, string text)
	{
		if (result != 0)
		{
			return;
		}
		Debug.Log("sendRouletteEventEnd ResponseApi => " + text);
		JSONNode node = JSONNode.Parse(text);
		if (node == null)
		{
			return;
		}
		string resultCode = string.Empty;
		JSONNode procStat = node["PROC_STAT"];
		if (procStat != null)
		{
			resultCode = procStat.Value;
		}
		Debug.Log("결과 에러코드 => " + resultCode);
		if (resultCode.Equals("00"))
		{
			CPopupManager.Instance.ShowMessageOk(StringPack.STRING_SICBO_EVENTEND, null, 0);
			PlayerPrefs.SetInt("isRouletteEventEnd_" + DataHelper.Instance().Find<UserNo>().userNo, 1);
		}
		else if (resultCode.Equals("31"))
		{
			PlayerPrefs.SetInt("isRouletteEventEnd_" + DataHelper.Instance().Find<UserNo>().userNo, 1);
		}
	}

	private void OnDestroy()
	{
		UnityEngine.Object.Destroy(sitDownToast);
	}

	/// <summary>
	/// Blind step 1 to 4 picks the channel sprite, so step 2 uses the second name; 4:3 screens move
	/// the badge to y -150.
	/// </summary>
	public void UpdateChannelInfo(byte bBlindStep)
	{
		string[] spriteNames = new string[4] { "gamelist_bigginer", "gamelist_regular", "gamelist_advanced", "gamelist_superior" };
		Transform channelInfo = GameObject.Find("ChannelInfo").transform;
		if (N_Utils.is4x3Resolution())
		{
			channelInfo.localPosition = new Vector3(channelInfo.localPosition.x, -150f, channelInfo.localPosition.z);
		}
		channelInfo.gameObject.GetComponent<UISprite>().spriteName = spriteNames[bBlindStep - 1];
		channelInfo.gameObject.GetComponent<UISprite>().Invalidate(false);
	}

	public void OnAllAhieveOut()
	{
	}

	/// <summary>
	/// Achievement packets the achievement manager does not handle are passed to their normal
	/// handlers.
	/// </summary>
	public void OnUnHandleAhieveOut(object pck)
	{
		callOnePacketHandle(pck);
	}

	public void callOnePacketHandle(object p_packet)
	{
		Type type = p_packet.GetType();
		if (handlerTable.ContainsKey(type))
		{
			StartCoroutine(handlerTable[type](p_packet));
		}
	}

	/// <summary>
	/// Returns at once if already built; Dictionary.Add throws on a repeated key, so each packet
	/// type is registered once.
	/// </summary>
	private void InitHandlerTable()
	{
		if (handlerTable != null)
		{
			return;
		}
		handlerTable = new Dictionary<Type, PacketHandler>();
		handlerTable.Add(typeof(MPSC_RL_TABLE_OPTION), onTableOption);
		handlerTable.Add(typeof(MPSC_RL_TABLE_INFO), onTableInfo);
		handlerTable.Add(typeof(MPSC_RL_SELECT_REQ), onSelectReq);
		handlerTable.Add(typeof(MPSC_RL_OTHERSELECT_INFO), onOtherSelectInfo);
		handlerTable.Add(typeof(MPSC_RL_SELECT_RESULT), onSelectResult);
		handlerTable.Add(typeof(MPSC_RL_RESULT_INFO), onResultInfo);
		handlerTable.Add(typeof(MPSC_RL_ACCOUNT_ANI), onUserAni);
		handlerTable.Add(typeof(MPSC_SEAT_DOWN3), OnResSitDown);
		handlerTable.Add(typeof(MPSC_TABLE_STATE), OnResTableStatus);
		handlerTable.Add(typeof(MPSC_ACCOUNT_RES), OnResAccountCash);
		handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT), OnResChangeAccount);
		handlerTable.Add(typeof(MPSC_TIME_INFO), OnResTimeInfo);
		handlerTable.Add(typeof(MPSC_SEAT_INFO), OnResSeatInfo);
		handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES), OnCloseInfo);
		handlerTable.Add(typeof(MPBT_MSG), OnSysMsg);
		handlerTable.Add(typeof(MPSC_STAGE_CLEAR), OnStageClear);
		handlerTable.Add(typeof(MPSC_STAGE_END_REQ), onStageEndReq);
		handlerTable.Add(typeof(MPSC_STAGE_INFO), OnStageInfo);
		handlerTable.Add(typeof(MPSC_R_STATUS_INFO), OnResRStatusInfo);
		handlerTable.Add(typeof(MPSC_QUEST_COMPLETE), OnResQuestComplete);
		handlerTable.Add(typeof(MPSC_TRANSFER_INFO), OnTransferInfo);
		handlerTable.Add(typeof(MPSC_RL_POINT_TIME), OnPointTime);
		handlerTable.Add(typeof(MPSC_RL_SOCIAL_INFO), OnSocialInfo);
		handlerTable.Add(typeof(MPSC_RL_BIG_WHEEL_BONUS), OnBigWheelBonus);
		handlerTable.Add(typeof(MPBT_RL_BIG_WHEEL_SPIN), OnBigWheelSpin);
	}
}
