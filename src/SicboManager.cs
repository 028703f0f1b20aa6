/*
 * Drives one client seat at a sicbo dice table. Server packets become table state, bet-place
 * animations and UI, and bet-button presses become select packets. Packets arrive through OnPacket
 * and OnQuickPacket. A few run at once; most wait in packetQueue, and Update starts at most one
 * queued handler per frame, and only while NetworkLock is clear. Handlers are coroutines looked up
 * by packet type in handlerTable, which Start fills, so dispatch needs Start to have run. A round
 * runs from select request through local betting, select result, dice roll and result payout to
 * stage end, sharing betBtData per place and totalBetResult per seat and place.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Holoville.HOTween;

using static MGASClient;
using JsonFx.Json;
using SimpleJSON;

public class SicboManager : Manager {
	/// <summary>
	/// Every server packet handler has this shape: it takes the packet as object, casts it to its
	/// own type and runs as a coroutine, so it can wait between animation steps.
	/// </summary>
	private delegate IEnumerator PacketHandler(object packet);

	private PanelTopUIMenu						scrTopMenu;

	SicboObjectManager							objManager;
	/// <summary>
	/// When true, Update stops taking packets from packetQueue. The quick queue and the packets
	/// OnPacket runs directly are not held back. Handlers that start long animations set it, and
	/// later handlers or timers clear it.
	/// </summary>
	bool										networkLock;
	/// <summary>
	/// Seconds spent with the lock held. Update adds Time.deltaTime while locked and resets it to 0
	/// each time a queued packet is handed to a handler.
	/// </summary>
	float										lockTime;
	/// <summary>
	/// Type of the last packet Update took from either queue.
	/// </summary>
	protected Type								lockPacketType;

	/// <summary>
	/// Maps each packet type to its coroutine. InitHandlerTable fills it once, and Update,
	/// popPacketQueue, callOnePacketHandle and OnPacket read it.
	/// </summary>
	private Dictionary<Type, PacketHandler> 	handlerTable;
	/// <summary>
	/// Normal packets waiting for NetworkLock to clear. OnPacket enqueues and Update dequeues, both
	/// under a lock on this queue object.
	/// </summary>
	Queue<object> 								packetQueue = new Queue<object>(64);
	/// <summary>
	/// Drained before packetQueue and regardless of NetworkLock, one packet per frame.
	/// </summary>
	Queue<object> 								quickPacketQueue = new Queue<object>(64);

	/// <summary>
	/// Drained one packet at a time, and only by popNextAchieveQueue.
	/// </summary>
	Queue<object> 								achieveQueue = new Queue<object>(64);

	public SicboHistory sicboHistory;
	DiceGageBtManager diceGageBtManager;

	N_SoundPlayer sndPlayer;

	public tk2dTextMesh	testLabe;
	
	public GameObject blockColliderPre;
	GameObject		  topMenuBlockObj;

	public GameObject	nguiTopAnchor;

	GameObject sitDownToast;


	public Transform	betBtsObj;
	public Transform	chipBgPre;
	

	public bool isBetTimeEnd;

	/// <summary>
	/// Bet button held past the one-second hold delay. sendPackSelectEnd's flush uses it to send
	/// chips still counted in wBetAmount.
	/// </summary>
	tk2dUIItem nowPressingBtObj;
	
	
	public Transform 	chipPre;
	
	public Transform[] 	userProfiles;
	
	/// <summary>
	/// One entry per bet place, keyed by the ME_BetPlace parsed from each button name in
	/// initBetBts. Loops across the class index it with (ME_BetPlace)0 to Count-1, so the place
	/// values must run contiguously from 0.
	/// </summary>
	public Dictionary<ME_BetPlace, SicboBetBtData> betBtData = new Dictionary<ME_BetPlace, SicboBetBtData>();
	
	/// <summary>
	/// Index into betChipValues, moneyType and chipNames for the chip the player taps with.
	/// </summary>
	public int				selectedChipIndex;
	
	
	/// <summary>
	/// Chips added locally since the last select packet. sendPackSelect sends the count and resets
	/// it to 0, and it skips sending when the count is 0.
	/// </summary>
	ushort					wBetAmount=0;
	
	
	/// <summary>
	/// Chip denominations from onTableOption. The chip-count loops walk it from the last index
	/// down, and index j draws chipNames[j].
	/// </summary>
	public long[]			betChipValues;

	public byte				bSelectTimeForDice;
	public byte				bExtraTimeForDice;

	// 유저 하나가 베팅할 수있는 최대 액수.
	long					_baseMaxBet;
	/// <summary>
	/// Per-player betting ceiling checked by isBetable and IsDoublebetBtnActive. setMaxBetLimit
	/// derives it from the player level.
	/// </summary>
	public long				n64MaxBet;
	long					n64MinBet;

	/// <summary>
	/// Money type sent for each chip index: index i sends i+1, and getMoneyTypeToIndex maps it
	/// back.
	/// </summary>
	int[] moneyType = {
		1,
		2,
		3,
		4,
		5,
	};
	byte _dicePow = 50;	

	/// <summary>
	/// My stake per place for the rebet button, one slot for each of the 35 places. onSelectReq and
	/// setPlaceBetChips fill it.
	/// </summary>
	long[]					n64ReBet = new long[35];

	/// <summary>
	/// Bets of every seat on every place (6 seats by 35 places) from the select result.
	/// onResultInfo uses it to split chips between the dealer and the winners.
	/// </summary>
	long[,]					totalBetResult;

	bool					isBetted;
	/// <summary>
	/// Sums this player's stake over all places, recomputed on every read. betChip is kept by
	/// updateMyBet, setPlaceBetChips and cleanBetLabels.
	/// </summary>
	public long			myTotalBet {
		get {
			long total = 0;
			for (int i = 0; i < betBtData.Count; i++) {
				total += betBtData[(ME_BetPlace)i].betChip;
			}
			
			return total;
		}
	}

	/// <summary>
	/// Same sum, but over totalBetChip, the stake of every seat on each place.
	/// </summary>
	public long			userTotalBet {
		get {
			long total = 0;
			for (int i = 0; i < betBtData.Count; i++) {
				total += betBtData[(ME_BetPlace)i].totalBetChip;
			}			
			return total;
		}
	}
	long					_myWinChip;

	public bool				isGameResult;

	public bool				isStageEnded;

	bool					isGameLvUpped;

	public uint				dwTableActionID;
	
	bool					isSelectStart;
	
	SicboBetTimer			betTimer;
	
	SicboUserInfoManager	userInfoManager;

	/// <summary>
	/// Current table phase from onTableInfo or OnResTableStatus. Chip animations in betToBtn and
	/// the rebet and double buttons act only during SB_STATE_BET_TIME.
	/// </summary>
	public uint				dwTableState;
	public byte[]			diceResult;

	public sbyte			cSeatIdxForDice;

	public	tk2dTextMesh	myTotalBetlabel;
	public	tk2dTextMesh	winBetLabel;
	
	public Transform		bottomAnchor;
	
	public GameObject diceRollBt;
	
	bool					NetworkLock
	{
		get {
			return networkLock;
		}
		set {
			networkLock	= value;
		}
	}

	int						changeAccountNum;

	public GameObject		goBtnMenu;
	public GameObject		otherTableBt;
	uint					dwStageNo;
	
	/// <summary>
	/// Sprite names indexed by chip index, in step with betChipValues and moneyType.
	/// </summary>
	static string[] chipNames = {
		"chip_8",
		"chip_9",
		"chip_11",
		"chip_10",
		"chip_6",
	};
	int 					mainTimeId;
	
	/// <summary>
	/// Countdown for a point-time packet saved under another social index. timerMinus lowers it
	/// once a second, and OnPointTime shows it when that index becomes current.
	/// </summary>
	ushort 					wTimeForSocial;
	/// <summary>
	/// Point-time packet kept while its nSocialIndex differs from the current one.
	/// </summary>
	MPSC_SB_POINT_TIME		pointTimePck;
	/// <summary>
	/// Social-info packet held until OnPointTime switches to its index.
	/// </summary>
	MPSC_SB_SOCIAL_INFO		socialPointPrePck;
	/// <summary>
	/// Social round this client shows. -1 means none yet, and OnPointTime then adopts the next
	/// packet's index.
	/// </summary>
	int 					nSocialIndex;

	
	/// <summary>
	/// Total of the stakes the rebet button would place.
	/// </summary>
	long			myTotalRebet {
		get {
			long total = 0;
			for (int i = 0; i < n64ReBet.Length; i++) {
				total += n64ReBet[i];
			}
			
			return total;
		}
	}
	/// <summary>
	/// Returns early when already built, so a second call keeps the existing delegates.
	/// Dictionary.Add throws on a repeated type, so each packet type can be listed only once.
	/// </summary>
	void InitHandlerTable()	{
		if ( handlerTable != null )
			return;

		handlerTable = new Dictionary<Type, PacketHandler>();
		handlerTable.Add(typeof(MPSC_SB_TABLE_OPTION),	new PacketHandler(onTableOption));
		handlerTable.Add(typeof(MPSC_SB_TABLE_INFO),	new PacketHandler(onTableInfo));

		handlerTable.Add(typeof(MPSC_SB_SELECT_REQ),	new PacketHandler(onSelectReq));
		handlerTable.Add(typeof(MPSC_SB_OTHERSELECT_INFO),	new PacketHandler(onOtherSelectInfo));
		
		handlerTable.Add(typeof(MPSC_SB_SELECT_RESULT),	new PacketHandler(onSelectResult));	
		
		handlerTable.Add(typeof(MPBT_SB_DICE_POWER),	new PacketHandler(onDicePower));	
		

		handlerTable.Add(typeof(MPSC_SB_RESULT_INFO),	new PacketHandler(onResultInfo));
		
		handlerTable.Add(typeof(MPSC_SB_ACCOUNT_ANI),	new PacketHandler(onUserAni));	
		
		
		handlerTable.Add(typeof(MPSC_SEAT_DOWN3),		new PacketHandler(OnResSitDown));
		
		handlerTable.Add(typeof(MPSC_TABLE_STATE),		new PacketHandler(OnResTableStatus));

		handlerTable.Add(typeof(MPSC_ACCOUNT_RES),		new PacketHandler(OnResAccountCash));		
		
		handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT),	new PacketHandler(OnResChangeAccount));

		handlerTable.Add(typeof(MPSC_TIME_INFO),		new PacketHandler(OnResTimeInfo));
		
		handlerTable.Add(typeof(MPSC_SEAT_INFO),		new PacketHandler(OnResSeatInfo));
		
	
		
		handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES),new PacketHandler(OnCloseInfo));
		handlerTable.Add(typeof(MPBT_MSG),				new PacketHandler(OnSysMsg));
		
		
		handlerTable.Add(typeof(MPSC_STAGE_CLEAR),				new PacketHandler(OnStageClear));
		handlerTable.Add(typeof(MPSC_STAGE_END_REQ),				new PacketHandler(onStageEndReq));
		handlerTable.Add(typeof(MPSC_STAGE_INFO),				new PacketHandler(OnStageInfo));
		handlerTable.Add(typeof(MPSC_ACHIEVEMENT_INFO),				new PacketHandler(OnAchievementInfo));

		
		handlerTable.Add(typeof(MPSC_R_STATUS_INFO),			new PacketHandler(OnResRStatusInfo));
		handlerTable.Add(typeof(MPSC_QUEST_COMPLETE),			new PacketHandler(OnResQuestComplete));
		
		
		
		handlerTable.Add(typeof(MPSC_TRANSFER_INFO),		new PacketHandler(OnTransferInfo));
		handlerTable.Add(typeof(MPSC_SB_POINT_TIME),		new PacketHandler(OnPointTime));
		handlerTable.Add(typeof(MPSC_SB_SOCIAL_INFO),		new PacketHandler(OnSocialInfo));
		handlerTable.Add(typeof(MPSC_SB_POINT_PAYMENT),		new PacketHandler(OnPointPayment));                                   
		
	}
	
	/// <summary>
	/// Builds betBtData first, because later code looks places up there. It also caches the sound
	/// player, object manager, dice gauge, user info and bet timer, found by name or type in the
	/// scene, so those objects must exist when the scene loads.
	/// </summary>
	void Awake()
	{
		initBetBts();

		sndPlayer = GameObject.FindObjectOfType<N_SoundPlayer>();

		objManager	= GetComponent<SicboObjectManager>();

		diceGageBtManager = diceRollBt.GetComponent<DiceGageBtManager>();
		userInfoManager = GameObject.Find("Users").GetComponent<SicboUserInfoManager>();
		betTimer = GameObject.Find("betTimer").GetComponent<SicboBetTimer>();
	
		
		// Stores the local user number that seat and bet checks compare against.
		GlobalData.g_iMyUserNo	= DataHelper.Instance().Find<UserNo>().userNo;

	}
	
	/// <summary>
	/// Writes a formatted sample amount to testLabe every 2 seconds, without end.
	/// </summary>
	IEnumerator test() {
		long tLong = 1L;
		while (true) {
			testLabe.text = N_Utils.makeMoneyString(999999, 3,0);
			yield return new WaitForSeconds(2);
			tLong*=10;
		}
	}
	void Start()
	{
	

		// Resets the time scale so the WaitForSeconds delays in the handlers run at normal speed.
		Time.timeScale = 1;	

		// The menu button is hidden on 4:3 screens.
		goBtnMenu.SetActive(!N_Utils.is4x3Resolution());

		// The seat-down toast stays up until the player takes a seat.
		makeSitDownToast();

		AudioManager.Instance.SetBGM(3);

		SceneManager.Instance.SetSceneObject(gameObject);

		// The handler table is built here, so Update can dispatch from the first frame after
		// Start.
		InitHandlerTable();
		
		N_AchieveManager.Instance.initAchieveManager();
		// The achievement manager reports back here. OnUnHandleAhieveOut runs the packets it did
		// not handle through the normal handler table.
		N_AchieveManager.Instance.achieveAllOutCallBack = new N_AchieveManager.AchieveAllOutCallBack(OnAllAhieveOut);
		N_AchieveManager.Instance.unHandleAchieveOutCallBack = new N_AchieveManager.UnHandleAchieveOutCallback(OnUnHandleAhieveOut);

		

		// Keeps the screen from dimming during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		// Moves the shared top menu under this scene's anchor and initialises it with this object.
		AssignManager.Instance.goPanelTopMenu.transform.parent=nguiTopAnchor.transform;
		scrTopMenu =  AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>(); 
		scrTopMenu.Init(gameObject);		

		// Blocking collider placed under the top menu's click sensor, on layer 0.
		topMenuBlockObj = Instantiate(blockColliderPre) as GameObject;
		topMenuBlockObj.transform.parent = scrTopMenu.goSensorClick.transform;
		topMenuBlockObj.transform.localPosition = Vector3.zero;
		topMenuBlockObj.name = "blockCollider";
		topMenuBlockObj.layer = 0;

		

		
		
		PopupManager.Instance.ClearLoading();
	}
	
	/// <summary>
	/// Each child of betBtsObj must be a tk2dUIItem named after an ME_BetPlace member, with
	/// ButtonGraphic, chipSpr, topLabel, bottomLabel and lightSpr children. Enum.Parse throws on an
	/// unknown name, and Dictionary.Add throws on a repeated one.
	/// </summary>
	void initBetBts()
	{
		foreach (Transform btObj in betBtsObj)
		{
			tk2dUIItem uiItem = btObj.GetComponent<tk2dUIItem>();
			btObj.Find("ButtonGraphic").GetComponent<tk2dUITweenItem>().onDownScale =  Vector3.one*0.99f;
			
			// Button presses come back to this object as betBtDown and betBtRelease through
			// SendMessage.
			uiItem.sendMessageTarget = gameObject;
			uiItem.SendMessageOnDownMethodName = "betBtDown";
			uiItem.SendMessageOnReleaseMethodName = "betBtRelease";
			
			SicboBetBtData data = new SicboBetBtData();
			data.uiItem = uiItem;
			
			data.chipSpr = btObj.Find("chipSpr").GetComponent<tk2dSprite>();
			// Each place gets its own chip background, parented to its chip sprite and hidden
			// until used.
			Transform chipBg = Instantiate(chipBgPre) as Transform;
			chipBg.parent = data.chipSpr.transform;
			chipBg.localPosition = new Vector3(-0.92f, 1.95f, 0.00001f);

			data.chipSprBg = chipBg.GetComponent<tk2dSprite>();
			chipBg.gameObject.SetActive(false);
			
			data.topChip   = btObj.Find("topLabel").GetComponent<tk2dTextMesh>();
			data.bottomChip   = btObj.Find("bottomLabel").GetComponent<tk2dTextMesh>();
			data.bottomChip.scale = Vector3.one*0.5f;
			data.btLight = btObj.Find("lightSpr").GetComponent<SicboBtLight>();
			data.btLight.minAlpha = 0;
			data.btLight.maxAlpha = 0.7f;
			
			data.btId = (ME_BetPlace)System.Enum.Parse(typeof(ME_BetPlace), uiItem.name); 
			
			// The chip sprite and the top and bottom labels start hidden.
			data.chipSpr.gameObject.SetActive(false);
			data.topChip.gameObject.SetActive(false);
			data.bottomChip.gameObject.SetActive(false);
			
			betBtData.Add(data.btId, data);
		}
	}
	
	/// <summary>
	/// Handles a press. The first chip is counted, sent at once through sendPackSelect, animated
	/// and booked locally, and betPressing then takes over while the button is held. The local
	/// booking comes after the send, which has already reset wBetAmount to 0.
	/// </summary>
	void betBtDown(tk2dUIItem btObj)
	{
		if(isBetable() == false)
			return;
		
		wBetAmount++;		
		AudioManager.Instance.SetSound(25);
		userInfoManager.tutoBetArrow.SetActive(false);
		sendPackSelect(btObj);


		// The place comes from the button name, the same way initBetBts keyed betBtData.
		ME_BetPlace  btId = (ME_BetPlace)System.Enum.Parse(typeof(ME_BetPlace), btObj.name); 

		
		betToBtn(betBtData[btId], GlobalData.g_bMySeat);
		updateMyBet(btId, betChipValues[selectedChipIndex]);
	
		setTotalbetLabel();
		// Enables or disables the chip buttons for the remaining balance and the ceiling.
		objManager.setBetChipAble(userInfoManager.myProfile.userAccount, n64MaxBet);		

		// Started by name so betBtRelease and sendPackSelectEndInteval can stop it with
		// StopCoroutine(string).
		StartCoroutine("betPressing",btObj);

	}

	/// <summary>
	/// Books p_chip on one place for the local player. The user manager is told of the bet, and the
	/// place's own stake and all-seat total both grow by p_chip. The profile's per-place array gets
	/// the new own stake. Example: with 2000 already on a place, adding 500 leaves betChip and
	/// userBetChip[place] at 2500.
	/// </summary>
	public void updateMyBet(ME_BetPlace p_place, long p_chip) {
		userInfoManager.betUserAccount( GlobalData.g_iMyUserNo, p_chip);
		betBtData[p_place].betChip+=p_chip;
		if (userInfoManager.myProfile == null) {
			Debug.Log("userInfoManager.myProfile is null");
		}
		if (userInfoManager.myProfile.userBetChip == null) {
			Debug.Log("userInfoManager.myProfile userBetChip is null");
		}

		userInfoManager.myProfile.userBetChip[(int)p_place]=betBtData[p_place].betChip;
		betBtData[p_place].totalBetChip+=p_chip;
		
	}


	
	/// <summary>
	/// Auto-repeat while a button is held. After 1 s it adds one chip every 0.1 s and sends the
	/// accumulated count after each batch of 10, so a 3 s hold sends about two batches. When
	/// isBetable turns false it stops, leaving the unsent count for betBtRelease or
	/// sendPackSelectEndInteval.
	/// </summary>
	IEnumerator betPressing(tk2dUIItem btObj)
	{
		// Cleared for the first second, so a short tap is not treated as a held button by the
		// end-of-betting flush.
		nowPressingBtObj = null;
		yield return new WaitForSeconds(1f);
		while (true) {
			nowPressingBtObj= btObj;
			for (int i = 0; i < 10; i++) {
				if(isBetable()==false)
				{
					yield break;
				}
				if (isBetTimeEnd)
				{
					ushort wFlag = 7;
					setTotalbetLabel();
					sendPackSelect(btObj, wFlag);
					yield break;
				}
				wBetAmount++;		
				AudioManager.Instance.SetSound(25);
				
				ME_BetPlace  btId = (ME_BetPlace)System.Enum.Parse(typeof(ME_BetPlace), btObj.name); 
				
				
				betToBtn(betBtData[btId], GlobalData.g_bMySeat);
				updateMyBet( (ME_BetPlace)System.Enum.Parse(typeof(ME_BetPlace), btObj.name),  betChipValues[selectedChipIndex]);
				
				objManager.setBetChipAble(userInfoManager.myProfile.userAccount, n64MaxBet);
		

				yield return new WaitForSeconds(0.1f);
			}
			

			setTotalbetLabel();
			sendPackSelect(btObj);      
		}
	}
	
	/// <summary>
	/// Stops the auto-repeat and sends any chips counted since the last batch. If nothing is
	/// pending, sendPackSelect returns without sending.
	/// </summary>
	void betBtRelease(tk2dUIItem btObj)
	{
		StopCoroutine("betPressing");
		nowPressingBtObj = null;

		sendPackSelect(btObj);
	}
	
	public void OnClickEmoticon()
	{
		PopupManager.Instance.ShowEmoticon();
	}
	
	/// <summary>
	/// Animates only during the bet phase; the callers book the bet locally either way.
	/// </summary>
	void betToBtn(SicboBetBtData btObj, int userSeat)
	{
		if (dwTableState != FPDefineSB.SB_STATE_BET_TIME)
			return;

		setTotalbetLabel();
		setBetChipAni(btObj, userSeat, selectedChipIndex);
				
	}
	
	/// <summary>
	/// Spawns one chip on the betting seat's profile, flies it to a random spot on the place and
	/// then into the place centre, fades it and destroys it. The offsets keep a 34 by 30 chip
	/// inside the button collider: for a collider 100 wide, rX lies between 17-50 = -33 and 50-17 =
	/// 33. The second move and the fade both use 0.65 (0.5 + 0.05 + 0.1), and the chip is destroyed
	/// at 0.85.
	/// </summary>
	public void setBetChipAni(SicboBetBtData btObj, int userSeat, int p_selectChip) { // 베팅된 칩의 animation
		
		Transform chip = ((Transform)Instantiate(chipPre));
		chip.parent=userProfiles[userSeat];
		chip.localPosition = Vector3.back*0.001f;
		tk2dSprite chipSpr = chip.GetComponent<tk2dSprite>();
		chipSpr.spriteId = chipSpr.GetSpriteIdByName(chipNames[p_selectChip]);
		
		Vector2 rRange = new Vector2(34,30);
		Vector2 btArea = btObj.uiItem.GetComponent<Collider>().bounds.size;

		
		float rX = UnityEngine.Random.Range(rRange.x/2 - btArea.x/2, btArea.x/2 - rRange.x/2); 
		float rY = UnityEngine.Random.Range(rRange.y/2 - btArea.y/2, btArea.y/2 - rRange.y/2);
		
		// Reparenting keeps the chip's world position, so it still starts over the seat profile.
		chip.parent=betBtsObj;

		Transform	chipBg = chip.Find("bg");
		tk2dSprite	sprChipBg = chipBg.GetComponent<tk2dSprite>();
		// MVP chips keep the background as the prefab has it, hot-player chips get a red one, and
		// all others hide it. The place flags set here are cleared by cleanBetLabels.
		if(userInfoManager.getSeatData(userSeat).isMvpPlayer)
		{
			btObj.isMvpPlayerBetted = true;
		}
		else if(userInfoManager.getSeatData(userSeat).isHotPlayer)
		{
			sprChipBg.color = Color.red;
			btObj.isHotPlayerBetted = true;
		}
		else
		{
			sprChipBg.gameObject.SetActive(false);
		}

		const float showTime = 0.5f;
		
		Tweener result = HotweenAnimation.MoveTo(chip, 
		                                         new Vector3(btObj.uiItem.transform.localPosition.x + rX, btObj.uiItem.transform.localPosition.y-rY, -0.2f), 
		                                         0.05f, 
		                                         showTime, 
		                                         (EaseType)31);
		
		HotweenAnimation.MoveTo(chip, 
		                        new Vector3(btObj.uiItem.transform.localPosition.x, btObj.uiItem.transform.localPosition.y, -0.2f), 
		                        showTime+0.05f+0.1f, 
		                        0.1f, 
		                        (EaseType)31);

		chip.GetComponent<N_tk2dFadeOut>().spriteFadeOutInTime(0.2f, showTime + 0.05f + 0.1f);


		Destroy(chip.gameObject, showTime+0.05f+0.3f);
	}

	void showBtAniInterval(SicboBetBtData btObj) {

	}

	/// <summary>
	/// Places one chip at a random spot on a losing place and moves it to a fixed point, destroying
	/// it after 0.55 s. Unparenting keeps its world position over the button.
	/// </summary>
	public void setDealerGetChipAni(tk2dUIItem btObj, int p_selectChip) {
	
		Vector2 rRange = new Vector2(34,30);
		Vector2 btArea = btObj.GetComponent<Collider>().bounds.size;
		
		
		float rX = UnityEngine.Random.Range(rRange.x/2 - btArea.x/2, btArea.x/2 - rRange.x/2); 
		float rY = UnityEngine.Random.Range(rRange.y/2 - btArea.y/2, btArea.y/2 - rRange.y/2);
		
		Transform chip = ((Transform)Instantiate(chipPre));

		Transform	chipBg = chip.Find("bg");
		tk2dSprite	sprChipBg = chipBg.GetComponent<tk2dSprite>();
		sprChipBg.gameObject.SetActive(false);

		chip.parent=btObj.transform;
		chip.localPosition = new Vector3(rX, rY, -0.001f);
		tk2dSprite chipSpr = chip.GetComponent<tk2dSprite>();
		chipSpr.spriteId = chipSpr.GetSpriteIdByName(chipNames[p_selectChip]);
		
		chip.parent = null;
		
		const float showTime = 0.5f;
		
		HotweenAnimation.MoveTo(chip, 
		                        new Vector3(-0.5f, 271.02f, -0.001f), 
		                        0.05f, 
		                        showTime, 
		                        (EaseType)31);
		
		Destroy(chip.gameObject, showTime+0.05f);
	}

	/// <summary>
	/// Places one chip at a random spot on a winning place, reparents it under the winner's seat
	/// profile and moves it, destroying it after 0.55 s.
	/// </summary>
	public void setGainChipAni(tk2dUIItem btObj, int userSeat, int p_selectChip) {
		
		Vector2 rRange = new Vector2(34,30);
		Vector2 btArea = btObj.GetComponent<Collider>().bounds.size;
		
		
		float rX = UnityEngine.Random.Range(rRange.x/2 - btArea.x/2, btArea.x/2 - rRange.x/2); 
		float rY = UnityEngine.Random.Range(rRange.y/2 - btArea.y/2, btArea.y/2 - rRange.y/2);
		
		Transform chip = ((Transform)Instantiate(chipPre));

		Transform	chipBg = chip.Find("bg");
		tk2dSprite	sprChipBg = chipBg.GetComponent<tk2dSprite>();
		sprChipBg.gameObject.SetActive(false);

		chip.parent=btObj.transform;
		chip.localPosition = new Vector3(rX, rY, -0.001f);
		tk2dSprite chipSpr = chip.GetComponent<tk2dSprite>();
		chipSpr.spriteId = chipSpr.GetSpriteIdByName(chipNames[p_selectChip]);
		
		
		
		chip.parent=userProfiles[userSeat];
		
		const float showTime = 0.5f;
		
		Tweener result = HotweenAnimation.MoveTo(chip, 
		                                         new Vector3(0,0, -0.1f), 
		                                         0.05f, 
		                                         showTime, 
		                                         (EaseType)31);
		
		Destroy(chip.gameObject, showTime+0.05f);

		
	}

	/// <summary>
	/// Breaks each place's amount into chips greedily from the last denomination down and animates
	/// one chip per unit toward the seat. Before dividing by betChipValues[j], it removes what the
	/// previous denomination took. Example with values 100, 500, 1000 and an amount of 1600: one
	/// 1000 chip, then one 500 chip from the remaining 600, then one 100 chip from the remaining
	/// 100. A remainder below betChipValues[0] draws nothing, and places with 0 are skipped.
	/// </summary>
	void getGainMoney(int userSeat, long[] bettedValue) {
		for(int i = 0; i < betBtData.Count; i++)
		{
			if(bettedValue[i] == 0)
				continue;
			long rChip = bettedValue[i];
			int fixeds = 0; 
			for(int j = betChipValues.Length-1; j >= 0; j--)
			{
				if(fixeds > 0)
					rChip -= fixeds*betChipValues[j+1];
				fixeds= (int)(rChip/betChipValues[j]);
				for(int k = 0; k < fixeds; k++)
				{
					
					setGainChipAni(betBtData[(ME_BetPlace)i].uiItem, userSeat, j);
				}
			}
		}		
	}

	/// <summary>
	/// Same chip breakdown as getGainMoney, but the chips fly to the dealer. A place's own and
	/// total stakes are zeroed once at least one chip is drawn for it. The sound plays when any
	/// place had a non-zero amount.
	/// </summary>
	void getDealerGainMoney(long[] bettedValue) {
		bool isGained = false;
		for(int i = 0; i < betBtData.Count; i++)
		{
			if(bettedValue[i] == 0)
				continue;
			isGained = true;
			long rChip = bettedValue[i];
			int fixeds = 0; 
			for(int j = betChipValues.Length-1; j >= 0; j--)
			{
				if(fixeds > 0)
					rChip -= fixeds*betChipValues[j+1];
				fixeds= (int)(rChip/betChipValues[j]);
				for(int k = 0; k < fixeds; k++)
				{
					betBtData[(ME_BetPlace)i].totalBetChip = 0;
					betBtData[(ME_BetPlace)i].betChip = 0;
					setDealerGetChipAni(betBtData[(ME_BetPlace)i].uiItem, j);
				}
			}
		}		
		if (isGained) {
			AudioManager.Instance.SetSound(26);
		}
	}

	/// <summary>
	/// Same breakdown, but each chip goes from the seat onto the place through setBetChipAni, using
	/// denomination index j rather than selectedChipIndex.
	/// </summary>
	void rebetToBtn(int userSeat, long[] bettedValue) {
		for(int i = 0; i < betBtData.Count; i++)
		{
			if(bettedValue[i] == 0)
				continue;
			long rChip = bettedValue[i];
			int fixeds = 0; 
			for(int j = betChipValues.Length-1; j >= 0; j--)
			{
				if(fixeds > 0)
					rChip -= fixeds*betChipValues[j+1];
				fixeds= (int)(rChip/betChipValues[j]);
				for(int k = 0; k < fixeds; k++)
				{
					
					setBetChipAni(betBtData[(ME_BetPlace)i], userSeat, j);
				}
			}
		}		

	}


	
	/// <summary>
	/// Returns the position of a money type in moneyType, or -1 when it is not listed. Example:
	/// type 3 gives index 2.
	/// </summary>
	public int getMoneyTypeToIndex(int m_type) {
		for (int i = 0; i < moneyType.Length; i++) {
			if (moneyType[i]==m_type) {
				return i;
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Gate for every chip the player adds, and on each call it also refreshes chip availability
	/// through objManager. The checks run in order: seated and selection open, balance covers the
	/// selected chip, betting not closed, then the ceiling, which alone shows a toast. Example:
	/// 4500 already bet, a 1000 chip and a ceiling of 5000 give 5500 &gt; 5000, so the toast shows
	/// and false is returned.
	/// </summary>
	public bool isBetable()
	{
		if(GlobalData.g_bMySeat == -1 || !isSelectStart)
			return false;
		objManager.setBetChipAble(userInfoManager.myProfile.userAccount, n64MaxBet);
		if (userInfoManager.myProfile.userAccount < betChipValues[selectedChipIndex]) { // 잔액부족
			return false;
		}
		
		if (isBetTimeEnd) {
			return false;
		}

		if (myTotalBet + betChipValues[selectedChipIndex] > n64MaxBet) {
			PopupManager.Instance.showToastMsg(StringPack.STRING_EXCESS_MAX_BETTING, 1f, 1000);

			return false;
		}	

		return true;
	}
	
	/// <summary>
	/// Sends the chips counted in wBetAmount as one packet, for the place named by p_uiItem and the
	/// selected chip's money type, then clears the count. Nothing is sent when the count is 0, so
	/// repeated calls after a batch send nothing extra. dwTableActionID is echoed from the last
	/// select request or result.
	/// </summary>
	void sendPackSelect(tk2dUIItem p_uiItem, ushort wFlag =0)
	{
		if(wBetAmount == 0)
		{
			return ;
		}
		MPCS_SB_SELECT_RES pck = new MPCS_SB_SELECT_RES();
		pck.bMoneyType = (byte)moneyType[selectedChipIndex];
		
		pck.bBetTarget = (byte)((ME_BetPlace)System.Enum.Parse(typeof(ME_BetPlace), p_uiItem.name));
		
		Debug.Log("sendPackSelect Bet : wBetAmount"+wBetAmount);
		
		
		pck.dwTableActionID = dwTableActionID;
		pck.HWord = FPPacketSB.HPD_SB;
		pck.LWord = FPPacketSB.MPCS_SB_SELECT_RES_TAG;//벳팅정보 보내기
		pck.wBetAmount = wBetAmount;
		pck.wKeyIndex  = 0;
		pck.bRelay     = 0;
		pck.bPacketType= 0;
		NetworkManager.SendPacketToGame(pck);		
		wBetAmount=0;
	}
	
	/// <summary>
	/// Closing select packet for the end of betting. It uses money type 7 and target 0 and carries
	/// whatever wBetAmount holds, without resetting it.
	/// </summary>
	void sendPackSelectEnd()
	{
		Debug.Log("sendPackSelectEnd wBetAmount"+wBetAmount);		

		MPCS_SB_SELECT_RES pck = new MPCS_SB_SELECT_RES();
		
		pck.bMoneyType = 7;
		pck.bBetTarget = 0;
		
		pck.dwTableActionID = dwTableActionID;
		pck.HWord = FPPacketSB.HPD_SB;
		pck.LWord = FPPacketSB.MPCS_SB_SELECT_RES_TAG;//벳팅정보 보내기
		pck.wBetAmount = wBetAmount;
		pck.wKeyIndex  = 0;
		pck.bRelay     = 0;
		pck.bPacketType= 0;
		NetworkManager.SendPacketToGame(pck);		

	}
	
	/// <summary>
	/// Below level 3 the ceiling is five times the minimum bet, below level 5 ten times, and
	/// otherwise the table maximum. Example: a minimum of 1000 at level 4 gives 10000.
	/// </summary>
	public void setMaxBetLimit() {
		
		if (GlobalData.g_bLevel <3) { // 베기너
			n64MaxBet = n64MinBet*5;
		}
		else if (GlobalData.g_bLevel <5) { // 레귤러, 고급자
			n64MaxBet = n64MinBet*10;
		}
		else {
			n64MaxBet = _baseMaxBet;
		}
	}
	
	/// <summary>
	/// Stores the table's limits, chip values and timers. betChipValues is also handed to
	/// SicboBetBtData's static betValues, so both refer to the same array.
	/// </summary>
	IEnumerator onTableOption(object packet) { // 프로토콜
		yield return null;
		MPSC_SB_TABLE_OPTION pck = packet as MPSC_SB_TABLE_OPTION;
		_baseMaxBet = pck.n64MaxBet;
		n64MinBet = pck.n64MinBet;
		betChipValues = pck.n64BetChip;
		objManager.setLabels(pck.n64MinBet, pck.n64MaxBet);
		objManager.setChiplabels(pck.n64BetChip);     
        
		objManager.n_socialTimer.maxTimeValue = pck.wSocialLimitTime;
		SicboBetBtData.betValues = betChipValues;
		betTimer.maxTime = pck.bSelectTime;
		bSelectTimeForDice =  pck.bSelectTimeForDice;
		bExtraTimeForDice =  pck.bExtraTimeForDice;
		
		objManager.setBetBtLimit();
		yield return null;
	}

	/// <summary>
	/// Mirrors another seat's bet. It updates that seat's total and balance, then animates either
	/// the whole breakdown for money type 6 (the type OnClickReBet and OnClickDoubleBet send) or
	/// wBetAmount chips 0.05 s apart. Finally it rebuilds each place total from all users.
	/// </summary>
	IEnumerator onOtherSelectInfo(object packet) { // 프로토콜
		MPSC_SB_OTHERSELECT_INFO pck =packet as MPSC_SB_OTHERSELECT_INFO;

	
		userInfoManager.setUserTotalBet(pck.cSeatIdx, pck.n64BetTotal);
		userInfoManager.setUserAccount(pck.cSeatIdx, pck.n64Account);

		
		Debug.Log(" onOtherSelectInfo %%%%%%%%%%%$$$$$$$$$$$$$$  seat "+pck.cSeatIdx);	
		

		if (pck.bMoneyType == 6) { // 리벳 다 했네요 근데 다른사람꺼 내가 확인할수 없을것 같네요.
			rebetToBtn(pck.cSeatIdx, pck.n64BetTotal);
		}
		else {

			int chipCnt = pck.wBetAmount;
			
			for (int i=0; i<chipCnt; i++) {
				setBetChipAni(betBtData[(ME_BetPlace)pck.bBetTarget], pck.cSeatIdx, getMoneyTypeToIndex(pck.bMoneyType));
				
				yield return new WaitForSeconds(0.05f);
			}
		}
		
		setPlaceTotalbet();
		
		yield return null;

	}

	/// <summary>
	/// Sums a 6 by 35 seat-by-place table into per-place totals; a smaller array throws on
	/// indexing. Example: seats 0 and 3 betting 500 and 200 on place 4 give placeBets[4] = 700.
	/// </summary>
	public long[] getBetPlaceTotalBets(long[,] userBets)
	{
		long[] placeBets = new long[35];
		for(int i = 0; i < 35; i++)
		{
			long totalBet = 0;
			for(int j = 0; j < 6; j++)
			{
				totalBet+=userBets[j,i];
			}
			placeBets[i] = totalBet;
		}
		return placeBets;
	}
	IEnumerator onSelectResult(object packet) { // 프로토콜
		MPSC_SB_SELECT_RESULT pck =packet as MPSC_SB_SELECT_RESULT;

		
		isGameResult = true;

		dwTableActionID = pck.dwTableActionID;
		
		userInfoManager.setUsersAccount(pck.n64Account);

		setPlaceBetChips(pck.n64Bet);
		
		totalBetResult = pck.n64Bet;
		cSeatIdxForDice = pck.cSeatIdxForDice;
		// Dice force from the server; onDicePower replaces it later.
		defaultDicePow = pck.bForceForDice;
		diceResult =  pck.bSelectedDice;
	

		
		setTotalbetLabel();
		
		objManager.hideBetChips();


		StartCoroutine( showDiceRoll());
		GlobalData.g_lFPPoint+=myTotalBet;
		AssignManager.Instance.gameLVTopUI.gamePoint+=myTotalBet;
		if (myTotalBet>0) {
			isBetted = true;
		}
		scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
		N_AchieveManager.Instance.totalBet = myTotalBet;
		yield return null;
	}


	
	/// <summary>
	/// Holds packetQueue while the dice are rolled, and the roll button appears after 2 s. The lock
	/// is released by sendPacketStageEnd, which diceStop calls.
	/// </summary>
	IEnumerator showDiceRoll() { // 다이스를 던지라는 버튼이 나옴 
		NetworkLock = true;
		yield return new WaitForSeconds(2f);
		diceRollBt.SetActive(true);
	}

	/// <summary>
	/// Three equal dice are Triple before the sum is checked. Otherwise a sum of 4 to 10 is Small
	/// and anything else is Big. Examples: 2,2,2 is Triple, 1,2,3 sums to 6 and is Small, 3,4,6
	/// sums to 13 and is Big. The array needs at least three entries.
	/// </summary>
	public static DiceResultType getDiceResultType(byte[] p_diceInfo) {
		if (p_diceInfo[0]==p_diceInfo[1] && p_diceInfo[1] == p_diceInfo[2]) {
			return DiceResultType.Triple;
		}
		
		int total = 0;
		for (int i = 0; i < p_diceInfo.Length; i++) {
			total+=p_diceInfo[i];
		}
		if (total>=4 && total<=10) {
			return DiceResultType.Small;
		}
		else {
			return DiceResultType.Big;
		}
		
	}
	
	/// <summary>
	/// Setting it also rewrites winBetLabel, so assigning 0 clears the display.
	/// </summary>
	long					myWinChip {
		get {
			return _myWinChip;
		}
		set {
			_myWinChip = value;
			winBetLabel.text = GameManager.Instance.ToStringMoney( _myWinChip, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		}
	}
	
	/// <summary>
	/// Checks all 6 seats. A flag of 1 or 2 adds an achievement, and for flag 2 on my own seat the
	/// bankrupt and offer popups open first.
	/// </summary>
	IEnumerator onUserAni(object packet) {
		MPSC_SB_ACCOUNT_ANI pck = packet as MPSC_SB_ACCOUNT_ANI;

		for (int i = 0; i < 6; i++) {
			SicboUserProfile tUserProfile = userInfoManager.getSeatData(i);
			if (pck.bAccountChanged[i]==1) { // 리바이브
				tUserProfile.addAchievement(new SICBO_REBUY());
			}
			else if (pck.bAccountChanged[i]==2) { // 파산
				if (tUserProfile.userNo == GlobalData.g_iMyUserNo) {

					PopupManager.Instance.ShowBankup();
					PopupManager.Instance.ShowOffer();

				}
				tUserProfile.addAchievement(new SICBO_BANKRUP());
			}			
		}
		yield return null;
	}

	/// <summary>
	/// Result sequence of about 7.5 s. After 2.5 s, winning places are lit for 5 s and the others
	/// dimmed. 2 s later, losing stakes fly to the dealer, and 1 s after that winnings fly to the
	/// seats. Balances, streaks and gains then update, and after 2 s more the lock is released and
	/// the stage end waits for the server's request. The separate 7.5 s timer also clears the lock.
	/// </summary>
	IEnumerator onResultInfo(object packet) {
		AssignManager.Instance.gameLVTopUI.gameResultCnt++;
		if(AssignManager.Instance.gameLVTopUI.gameResultCnt >= AssignManager.Instance.gameLVTopUI.gameResultShowCnt)
		{
			AssignManager.Instance.gameLVTopUI.showAni();
			AssignManager.Instance.gameLVTopUI.gameResultCnt = 0;
		}
		
		
		MPSC_SB_RESULT_INFO pck = packet as MPSC_SB_RESULT_INFO;
		
		Debug.Log("Game Result !!!!!!@@@@@@@@@@@@ ");
		
		NetworkLock = true;
		StartCoroutine(networkLockTimer(7.5f));
		
		bool[] isCurrectPlace = new bool[35];
		
		bool isMoneyGained = false;
		
		
		bool isSended = PlayerPrefs.GetInt("isSicboEventEnd",0)==1?true:false;
		if (!isSended && myTotalBet>0) {
			int playCnt = PlayerPrefs.GetInt("sicboPlayCnt",0);
			
			PlayerPrefs.SetInt("sicboPlayCnt", ++playCnt);
			if (playCnt>=10) {
				sendSicboEventEnd();
			}
		}
		
		

		yield return new WaitForSeconds(2.5f);
		
		// A place counts as winning if any seat has a positive bBetPotWin on it.
		for(int i = 0; i < 6; i++ ) {
			long[] gainedMoney = new long[35];
			
			for(int j = 0; j < 35; j++ ) {
				if(pck.bBetPotWin[i,j] > 0) {
					isCurrectPlace[j] = true;
				}
			}
		}
		
		for(int i = 0; i < 35; i++ ) { // 베팅판을 불켜고 끄고 해줌
			if (isCurrectPlace[i]) {
				betBtData[(ME_BetPlace)i].btLight.setFadeAni(5f);
			}
			else {
				betBtData[(ME_BetPlace)i].btLight.setColorInTime(new Color(0,0,0,0.5f), 5f);
			}
		}
		
		
		yield return new WaitForSeconds(2);	

		// Dealer share. In a copy, each seat's winning entries (stake times bBetPotWin above 0)
		// are zeroed, and the per-place sums of what is left go to the dealer. Example: seats 1
		// and 4 bet 1000 and 300 on place 7 with bBetPotWin 2 and 0; only the 300 is drawn to the
		// dealer.
		long[,] dealerMoney = (long[,])totalBetResult.Clone();
		if(dealerMoney != null)
		{
			for(int i = 0; i < 6; i++ ) {
				long[] gainedMoney = new long[35];
				
				for(int j = 0; j < 35; j++ ) {
					gainedMoney[j] = dealerMoney[i,j] * pck.bBetPotWin[i,j];
					if(gainedMoney[j]>0) {
						dealerMoney[i,j] = 0;
					}
				}			
			}
		}
		
		getDealerGainMoney(getBetPlaceTotalBets(dealerMoney));
		
		yield return new WaitForSeconds(1);		
		
		// Each seat is drawn stake times bBetPotWin per place as chips; a stake of 1000 with
		// bBetPotWin 3 gives 3000 worth of chips.
		if(totalBetResult != null) // 딜러가 돈을 가지고 와서 다른 플레이어에게 나눠줘야함. 
		{
			for(int i = 0; i < 6; i++ ) {
				long[] gainedMoney = new long[35];
				
				for(int j = 0; j < 35; j++ ) {
					gainedMoney[j] = totalBetResult[i,j] * pck.bBetPotWin[i,j];
					if(gainedMoney[j]>0) {
						isMoneyGained = true;
					}
				}			
				getGainMoney(i, gainedMoney);
			}
		}
		if (isMoneyGained) {
			AudioManager.Instance.SetSound(26);
		}
		
		
		userInfoManager.addUsersAccount(pck.n64Account);

		
		userInfoManager.setUserWinCount(pck.bWinRelayCnt);
		
		userInfoManager.showUsersGainMoney(pck.n64GainMoney);
		
		if(GlobalData.g_bMySeat != -1) // 자신이 상금을 받았는지. 
		{
			// Indexed by my seat, so it is only read while seated.
			myWinChip = pck.n64GainMoney[GlobalData.g_bMySeat];
			if (myWinChip>0) {
				sndPlayer.playSound(22);
			}
		}
		
		cleanBetLabels();
		userInfoManager.setHotPlayer(pck.cHotPlayerSeatIdx);
		yield return new WaitForSeconds(2f);


		
		NetworkLock = false;

		// Waits for onStageEndReq before sending the stage end.
		StartCoroutine(sendStageEndInteval());
		
		yield return null;
		
	}


	
	/// <summary>
	/// Releases the lock after p_time seconds, whatever the handler that set it is still doing.
	/// </summary>
	IEnumerator networkLockTimer(float p_time) {
		yield return new WaitForSeconds(p_time);
		NetworkLock = false;
	}

	/// <summary>
	/// Setting nSocialIndex to -1 lets the saved point-time packet, replayed through its handler,
	/// become the current social round.
	/// </summary>
	public void setUISocialPoint( long p_point) {
				objManager.n64TotialSocialPoint = p_point;

		nSocialIndex = -1;

		if (pointTimePck != null) 
			StartCoroutine(handlerTable[typeof(MPSC_SB_POINT_TIME)].Invoke(pointTimePck));

		N_AchieveManager.Instance.popNextAchieve();
	}

	IEnumerator OnStageClear(object packet) { 
		cleanStage();
		yield return null;
	}
	IEnumerator onStageEndReq(object packet) { 
		
		MPSC_STAGE_END_REQ pck = packet as MPSC_STAGE_END_REQ;

		if (!PlayerPrefs.HasKey("timebonus") && isBetted) {
			
			AndroidManager.Instance.mgasclient.Enq(
				MGASElement.Create()
				.SetController("/TimeBonus")
				.SetParam(new MGASClient.MGASSetParam(delegate(MGASClient.MGASElement el) {
					// Returns false when the user number or login token is missing. Otherwise it
					// adds both and 0 as URI parameters.
					if(GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) {
						return false;
					}
					el
					.AddURiParam( GlobalData.g_iUSN )
					.AddURiParam( GlobalData.g_strLoginToken )
					.AddURiParam (0 );
					return true;
				}))				
				.SetCallback(ApiTimeBonusCallback));	
			
		}
		isStageEnded = true; 

		yield return null;
	}
	
	/// <summary>
	/// Only a successful call with PROC_STAT 00 registers the bonus type and remaining seconds, and
	/// only while no timebonus key is stored. Codes 21 to 23 and any other code do nothing, and a
	/// failed call only logs.
	/// </summary>
	void ApiTimeBonusCallback(MGASClient.RESULT result, string text)
	{
		if (result == RESULT.SUCCESS)
		{

//				{"Result":{"PROC_STAT":"31","ERRMSG":"타임보너스 정보 조회 실패  !!"}}

//			{"List":{"BONUS_TYPE":3,"REMAIN_SECOND":1175},"Result":{"PROC_STAT":"00","ERRMSG":""}}

			Debug.Log(string.Format("CBApiTimeBonusCollect => {0}",  text));
			var node = JSON.Parse(text);
			
			if (node == null)
			{
				return;
			}

			Debug.Log("SicboManager::ReceiveApi Node:" + node.ToString());

			switch( node["Result"]["PROC_STAT"].Value )
			{
			case "00":			
				if ( PlayerPrefs.HasKey("timebonus") )
					return;

				int nTimeBonusType = node["List"]["BONUS_TYPE"].AsInt;

				int nTimeBonusTime = node["List"]["REMAIN_SECOND"].AsInt;

				GameManager.Instance.RegisterTimeBonus(nTimeBonusType, nTimeBonusTime);
				break;

			case "21": break; // 조회결과 없음 (정지계정)
			case "22": break; // 조회결과 없음 (강제로그아웃 상태)
			case "23": break; // 조회결과 없음 (DORMANT유저) ( 휴면 계정 )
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
	/// Acts only for my own seat: it refreshes bet limits, starts the next packet from achieveQueue
	/// and adds the achievement to my profile. The lock is cleared for every seat.
	/// </summary>
	IEnumerator OnAchievementInfo(object packet) { 

		MPSC_ACHIEVEMENT_INFO pck = packet as MPSC_ACHIEVEMENT_INFO;


		if (GlobalData.g_bMySeat == pck.cSeatIdx) 
		{
			if (pck.bShareType == 0)
			{
				objManager.setBetBtLimit();
			}
			else if (pck.bShareType == 1)
			{
				objManager.setBetBtLimit();
			}

			popNextAchieveQueue();
			
			userInfoManager.getSeatData(pck.cSeatIdx).addAchievement(pck);	
		}
		
		NetworkLock = false;

		

		
		yield break;
	}
	
	
	public void showDiceReuslt() {
		sicboHistory.addHistoryItem(true, diceResult);
	}
	
	/// <summary>
	/// Runs when the dice stop. It refreshes the level gauge and experience, asks the achievement
	/// manager for its next item and releases the lock set by showDiceRoll. It sends no packet
	/// itself; sendStageEndInteval does that.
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
	/// Checks once per frame until isStageEnded is set, sends the stage end with the number from
	/// OnStageInfo, then clears the flag for the next round.
	/// </summary>
	IEnumerator sendStageEndInteval() {
		
		while (!isStageEnded) 
		{
			yield return null;	
		}
		NetworkManager.SendPacketToGame(new MPCS_STAGE_END_RES(){HWord = FPPacket.HPD_PLAY, LWord = FPPacket.MPCS_STAGE_END_RES_TAG, dwStageNo = dwStageNo});
		isStageEnded = false;
		NetworkLock = false;
	}
	
	public byte defaultDicePow {
		get {
			return _dicePow;
		}
		
		set {
			_dicePow = value;
		}
	}
	

	
	/// <summary>
	/// OnPacket hands this on at once, so it is applied even while the dice-roll lock holds
	/// packetQueue.
	/// </summary>
	IEnumerator onDicePower(object packet) { // 프로토콜
		MPBT_SB_DICE_POWER pck = packet as MPBT_SB_DICE_POWER;
		Debug.Log("onDicePower #$$$$ "+pck.bForceForDice);
		defaultDicePow = pck.bForceForDice;
		diceGageBtManager.powerPack = pck;
		yield return null;
	}
	
	/// <summary>
	/// Rebuilds place state from a seat-by-place table. Every place total is the column sum, and
	/// when seated my own row becomes both betChip and the rebet snapshot. When not seated, own
	/// stakes are zeroed and n64ReBet is left as it is.
	/// </summary>
	public void setPlaceBetChips(long[,] p_values)
	{
		long[] totalChips = getBetPlaceTotalBets(p_values);
		for (int i = 0; i < betBtData.Count; i++) {

			betBtData[(ME_BetPlace)i].totalBetChip = totalChips[i];
		}

		
		if(GlobalData.g_bMySeat != -1) {
			for (int i = 0; i < betBtData.Count; i++) {


				betBtData[(ME_BetPlace)i].betChip = p_values[GlobalData.g_bMySeat, i];

				n64ReBet[i] = p_values[GlobalData.g_bMySeat, i];

			}
		}
		else {
			for (int i = 0; i < betBtData.Count; i++) {
				
				betBtData[(ME_BetPlace)i].betChip = 0;
			}
		}
	}
	
	/// <summary>
	/// Opens betting. It stores the action ID that every select packet echoes, replaces n64ReBet
	/// with the server's values and sets isSelectStart, which isBetable, rebet and double require.
	/// </summary>
	IEnumerator onSelectReq(object packet) { // 프로토콜
		
		MPSC_SB_SELECT_REQ pck = packet as MPSC_SB_SELECT_REQ;
		dwTableActionID	 = pck.dwTableActionID;	

		n64ReBet= pck.n64ReBet;

		
		objManager.setBetChipAble(userInfoManager.myProfile.userAccount, n64MaxBet);
		isSelectStart = true;
		
		yield return null;

	}
	
	/// <summary>
	/// Full resync on joining. It clears the stage, then loads channel, seat, balances, social
	/// round, table phase, dice data, seat profiles, place stakes and history. The phase decides
	/// what resumes: during betting the timer restarts with endBetTime as its callback and the
	/// places pulse; in the dice phase the roll button is shown.
	/// </summary>
	IEnumerator onTableInfo(object packet) { 
		yield return null;
		cleanStage();

	
		MPSC_SB_TABLE_INFO pck =packet as MPSC_SB_TABLE_INFO;
		UpdateChannelInfo(pck.bBlindStep);
		

		GlobalData.userTotalAccount = pck.n64DBAccount;
		GlobalData.g_bMySeat		= pck.cSeat;
		
		// A negative seat means watching, and then no in-play balance is kept.
		if ( GlobalData.g_bMySeat >= 0 ) {
			GlobalData.userTotalPlayingAccount = pck.rSeatData[GlobalData.g_bMySeat].n64InplayMoney;
		} else {
			GlobalData.userTotalPlayingAccount = 0;
		}


		if (pck.wTimeForSocial > 0) {
			nSocialIndex = pck.nSocialIndex;
		}
		else {
			nSocialIndex = -1;
		}

		objManager.n_socialTimer.setTimeText(pck.wTimeForSocial,false);

		GlobalData.updateTopMenuMoney();

		dwTableState		= pck.dwTableState;
		defaultDicePow				= pck.bForceForDice;
		diceResult= pck.bDice;
		cSeatIdxForDice = pck.cSeatIdxForDice;

		userInfoManager.setUserProfiles(pck.rSeatData, pck.rPlayerBet);
		userInfoManager.setHotPlayer(pck.cHotPlayerSeatIdx);

		setPlaceBetChips(pck.rPlayerBet);
		
		AndroidManager.Instance.sendBuyPacket();
		
		for (int i = 0; i < pck.rHistroy.Length; i++) {
			
			sicboHistory.addHistoryItem(false, pck.rHistroy[i].bDice);

		}
		
		if( dwTableState == FPDefineSB.SB_STATE_BET_TIME) // 게임 중간에 들어왔을때. 
		{
			Debug.Log("SB_STATE_BET_TIME");
			
			betTimer.setTimer(pck.bTime, endBetTime);
			
			for(int i = 0; i < 35; i++)
			{	
				betBtData[(ME_BetPlace)i].btLight.setFadeAni(3,30);
			}
		}
		else if(dwTableState == FPDefineSB.SB_STATE_START_TIME)
		{
			Debug.Log("SB_STATE_START_TIME");
		}
		else if( dwTableState == FPDefineSB.SB_STATE_DICE) // 다이스 값이 이미 결정된 후에 들어옴. 
		{
			Debug.Log("SB_STATE_DICE");   		
			StartCoroutine( showDiceRoll());
		}
		else if( dwTableState == FPDefineSB.SB_STATE_END) {
			Debug.Log("SB_STATE_END");
		}
		else if( dwTableState == FPDefineSB.SB_STATE_NONE) {
			Debug.Log("SB_STATE_NONE");
			betTimer.timeCount = pck.bTime;
		}
		objManager.setBetBtLimit();
		yield return null;
	}
	
	public void setTotalbetLabel() {
		myTotalBetlabel.text = GameManager.Instance.ToStringMoney( myTotalBet, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
	}
	
	/// <summary>
	/// Dims every place with a 9999 s color tween, so the dimming lasts the rest of the round, then
	/// flushes and closes betting.
	/// </summary>
	void endBetTime() // 공식적으로 베팅 마감.
	{
		
		for(int i = 0; i < 35; i++)
		{
			betBtData[(ME_BetPlace)i].btLight.setColorInTime(new Color(0,0,0,0.5f), 9999f);
		}		
		

		StartCoroutine(sendPackSelectEndInteval());
	}
	/// <summary>
	/// Stops the auto-repeat, sends any chips still counted for the held button and waits 0.1 s
	/// before the closing packet, so the last select goes out first. Chips counted without a held
	/// button stay in wBetAmount and go out with sendPackSelectEnd.
	/// </summary>
	IEnumerator sendPackSelectEndInteval() // 응답을 받지 못했을 가능성에 대비. 마지막으로 bettime최종 select packet.
	{
		StopCoroutine("betPressing");
		if (wBetAmount>0) {
			setTotalbetLabel();
			if (nowPressingBtObj) {
				sendPackSelect(nowPressingBtObj, 0);
				yield return new WaitForSeconds(0.1f);
			}
			
		}
		nowPressingBtObj = null;
		
		isSelectStart = false;
		myWinChip =0;
		
		sendPackSelectEnd();
	}
	
	public void diceStop() { // 다이스가 딱 멈춘 순간.
		sendPacketStageEnd();
	}
	
	
	public void popNextAchieveQueue()
	{
		popPacketQueue(achieveQueue);
	}
	
	
	/// <summary>
	/// Only the jackpot type updates the top menu; the lock is cleared for every type.
	/// </summary>
	IEnumerator OnResRStatusInfo(object packet) { // 잭팟
		
		MPSC_R_STATUS_INFO pck = packet as MPSC_R_STATUS_INFO;

		Debug.Log("JacPot ");

			if(pck.bType == (byte)MPSC_R_STATUS_INFO.Type.eSI_JACKPOT_MONEY)
			{
				AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().OnJackpotRenew (pck.n64Data);
			}

			NetworkLock = false;	
			
		yield return null;
	}
	
	
	IEnumerator OnResQuestComplete(object packet) { // 목표달성
		MPSC_QUEST_COMPLETE pck = packet as MPSC_QUEST_COMPLETE;
		
		QuestManager.Instance.RegisterCompleteQuest(pck.wQuestInx);
		QuestManager.Instance.CheckShowCompleteQuest();
		

		
		NetworkLock = false;	
		
		yield break;

	}
	
	
	IEnumerator OnResSitDown(object packet) { // 자리에 앉혀라~
		MPSC_SEAT_DOWN3 pck = packet as MPSC_SEAT_DOWN3;
		
		if(pck.rSeatData.nUserNo == GlobalData.g_iMyUserNo)
		{
			
			Destroy(sitDownToast);

		}

		userInfoManager.setUserProfile(pck.cSeat, pck.rSeatData);		
			
			if ( GlobalData.g_bMySeat != -1  )
			{
			objManager.setChipAble(0);
			}
		
		yield return null;
	}
	
	public void onMySeatDown()
	{
		Destroy(sitDownToast);
	}
	
	/// <summary>
	/// Applies the packet as deltas to the stored and in-play totals, then copies the new in-play
	/// total into my profile if one exists.
	/// </summary>
	IEnumerator OnResChangeAccount(object packet) { // 돈 변경 
		MPSC_CHANGE_ACCOUNT pck = packet as MPSC_CHANGE_ACCOUNT;
		GlobalData.userTotalAccount += pck.n64DBAccount;
		GlobalData.userTotalPlayingAccount		+= pck.n64InplayMoney;
		
		GlobalData.updateTopMenuMoney();
		if (userInfoManager.myProfile) {
			userInfoManager.myProfile.userAccount = GlobalData.userTotalPlayingAccount;
		}
		
		Debug.Log(changeAccountNum++ + "OnResChangeAccount "+pck.n64DBAccount+" "+pck.n64InplayMoney);
		yield return null;
	}
	
	/// <summary>
	/// Sets the seat's in-play balance, and bType 1 first plays the rebuy animation. For my own
	/// seat, the chip buttons are re-enabled against the new balance.
	/// </summary>
	IEnumerator OnResAccountCash(object packet) { // 돈 변경
		
		MPSC_ACCOUNT_RES pck = packet as MPSC_ACCOUNT_RES;
		
		if (pck.bType == 1) { // 리벤
			
			SicboUserProfile tUserProfile = userInfoManager.getSeatData(pck.cSeat);

			tUserProfile.playAnimation(SicboUserProfile.UserAniType.rebuy);
		}

		userInfoManager.setUserAccount(pck.cSeat, pck.n64InplayMoney);
		
		if(pck.cSeat == GlobalData.g_bMySeat)
		{
			objManager.setBetChipAble(pck.n64InplayMoney, n64MaxBet);
		}
		
		NetworkLock = false;
		
		
		yield break;
	}
	
	/// <summary>
	/// Keeps the server's total, returns to the lobby and stops every coroutine on this object,
	/// animations included. The lock set afterwards keeps Update from starting further queued
	/// handlers.
	/// </summary>
	IEnumerator OnCloseInfo(object packet) { //종료정보 받기....정상 종료전 들어온다. (메모리 챙기는 시간 체크)
		MPSC_CONNECT_CLOSE_RES pck = packet as MPSC_CONNECT_CLOSE_RES;
		
		GlobalData.tGAccountMoney = GlobalData.g_lTotAccount;
		GlobalData.tSTAccountMoney = pck.n64TotalAccount;
		
		GlobalData.updateTopMoneyWithServerTotal();
		NetworkManager.instance.OnGotoCasinoLobby();
		StopAllCoroutines();
		
		NetworkLock = true;
		
		yield return null;
	}
	
	
	
	/// <summary>
	/// Runs straight from OnPacket. When not seated, the seat-down toast shows again; when seated,
	/// the tutorial arrow is added.
	/// </summary>
	IEnumerator OnResSeatInfo(object packet) { // 유저들이 앉은 state가 나옴.
		MPSC_SEAT_INFO pck = packet as MPSC_SEAT_INFO;
		
		userInfoManager.setUserSeatState(pck);
		
		if(GlobalData.g_bMySeat == -1)
		{
			makeSitDownToast();
		}
		
		if(GlobalData.g_bMySeat >= 0)
		{
			userInfoManager.addUserTutoArrow();
		}

		yield return null;
	}
	
	/// <summary>
	/// Destroys any earlier toast first, so at most one exists. Its 999999 s duration keeps it up
	/// until a seat is taken, leaveMySeat replaces it or this object is destroyed.
	/// </summary>
	void makeSitDownToast()
	{
		if (sitDownToast) {
			Destroy(sitDownToast);
		}
		sitDownToast = PopupManager.Instance.showToastMsg(StringPack.STRING_SICBO_SEATDOWNMSG, 999999f, 800);
	}
	
	/// <summary>
	/// Only the start phase does more than store dwTableState: it clears the previous round through
	/// cleanStage.
	/// </summary>
	IEnumerator OnResTableStatus(object packet) { // 테이블 state가 바꼈을때. 
		MPSC_TABLE_STATE pck = packet as MPSC_TABLE_STATE;
		dwTableState		= pck.dwTableState;
		
		if( dwTableState == FPDefineSB.SB_STATE_BET_TIME) // 게임 중간에 들어왔을때. 
		{
			Debug.Log("SB_STATE_BET_TIME");
		}
		else if(dwTableState == FPDefineSB.SB_STATE_START_TIME)
		{
			cleanStage();
			Debug.Log("SB_STATE_START_TIME");
		}
		else if( dwTableState == FPDefineSB.SB_STATE_DICE) // 다이스 값이 이미 결정된 후에 들어옴. 
		{
			Debug.Log("SB_STATE_DICE");   	

		}
		else if( dwTableState == FPDefineSB.SB_STATE_END) {
			Debug.Log("SB_STATE_END");
		}
		else if( dwTableState == FPDefineSB.SB_STATE_NONE) {
			Debug.Log("SB_STATE_NONE");
		}
		


		yield return null;
	}
	
	IEnumerator OnStageInfo(object packet) { // 프로토콜  스테이지 정보.
		MPSC_STAGE_INFO pck = packet as MPSC_STAGE_INFO;
		// Stage number that sendStageEndInteval echoes.
		dwStageNo=pck.dwStageNo;
		yield return null;
	}
	
	IEnumerator OnSysMsg(object packet) { // 채팅. 
		
		MPBT_MSG pck = packet as MPBT_MSG;
		if (pck.bType == 6) { // 이모티콘 , 채팅은 그냥 버림. 
			userInfoManager.setUserEmoticon(pck.cSeat, pck.pMsg);
		}
		yield return null;
	}
	
	
	
	// rebet 및 double betting
	
	public bool IsRebetBtnActive()
	{
		// Rebet is offered only when seated, with nothing bet yet this round, and with saved
		// stakes that are positive and within my balance. Example: saved stakes summing 3000
		// against a balance of 2000 keep it off.
		if(GlobalData.g_bMySeat == -1)
			return false;
		// 현재 유저가 이 라운드에 베팅한 액수
		long  tMyTotalBet							= myTotalBet; //포커에는 있는데, 바카라 에는 없어서 만들었음.. 
		long tMyTotalRebet = myTotalRebet;
		if ( tMyTotalBet > 0 )
			return false;
		
		if (tMyTotalRebet > userInfoManager.myProfile.userAccount ) // 보유머니보다 많으면 불가.
			return false;

		if (tMyTotalRebet ==  0 )
			return false;
		
		return true;
	}
	
	public bool IsDoublebetBtnActive()
	{
		// Double needs a positive stake, no larger than my balance, whose double stays within
		// n64MaxBet. Example: 3000 staked with a ceiling of 5000 gives 6000 > 5000, so it is off.
		if(GlobalData.g_bMySeat == -1)
			return false;
		
		long  tMyTotalBet							= myTotalBet;
		
		if ( tMyTotalBet == 0 )
			return false;
		
		if (tMyTotalBet > userInfoManager.myProfile.userAccount )
			return false;
		
		if (tMyTotalBet * 2 > n64MaxBet)
			return false;
		
		return true;
	}
	
	/// <summary>
	/// Sends one packet with money type 6 and no target or count, then doubles locally. Each
	/// place's current stake is read before updateMyBet adds it again, so 1000 becomes 2000. Chips
	/// for the added amounts are then animated from my seat.
	/// </summary>
	public void OnClickDoubleBet()
	{
		if(GlobalData.g_bMySeat == -1 || !isSelectStart)
			return;
		MPCS_SB_SELECT_RES pck;

		if(dwTableState == FPDefineSB.SB_STATE_BET_TIME)
		{
			pck = new MPCS_SB_SELECT_RES();
			pck.HWord = FPPacketSB.HPD_SB;
			pck.LWord = FPPacketSB.MPCS_SB_SELECT_RES_TAG;
			pck.bMoneyType =6;//UI 갱신할때 버튼 셋팅
			pck.dwTableActionID = dwTableActionID;
			pck.wKeyIndex		= 0;
			pck.bRelay			= 0;
			pck.bPacketType		= 0;
			NetworkManager.SendPacketToGame(pck);

			AudioManager.Instance.SetSound(26);
			long[] doubleBet = new long[35];

			for(int i = 0; i < doubleBet.Length; i++)
			{
				doubleBet[i] = betBtData[(ME_BetPlace)i].betChip;

				updateMyBet((ME_BetPlace)i, doubleBet[i]);

			}
			
			
			rebetToBtn(GlobalData.g_bMySeat, doubleBet);
			
			
			objManager.setBetChipAble(userInfoManager.myProfile.userAccount, n64MaxBet);
			setTotalbetLabel();
		}
	}
	
	public void setPlaceTotalbet() {
		
		// Place totals are taken from the user manager's per-place sums of all users.
		long[] userTotalBets = userInfoManager.getAllUserTotalBet();
		
		for (int i = 0; i < betBtData.Count; i++) {
			
			betBtData[(ME_BetPlace)i].totalBetChip = userTotalBets[i];

		}
	}
	
	/// <summary>
	/// Sends the same packet as the double bet. Locally, every saved n64ReBet stake is added to its
	/// place and animated from my seat.
	/// </summary>
	public void OnClickReBet()
	{
		if(GlobalData.g_bMySeat == -1 || !isSelectStart)
			return;
		
		MPCS_SB_SELECT_RES pck;		
		
		if(dwTableState == FPDefineSB.SB_STATE_BET_TIME)
		{
			Debug.Log("OnClickReBet SendSelectRes(type:Rebet)");
			
			pck = new MPCS_SB_SELECT_RES();
			pck.HWord = FPPacketSB.HPD_SB;
			pck.LWord = FPPacketSB.MPCS_SB_SELECT_RES_TAG;
			pck.bMoneyType = 6;//UI 갱신할때 버튼 셋팅
			pck.dwTableActionID = dwTableActionID;
			pck.wKeyIndex		= 0;
			pck.bRelay			= 0;
			pck.bPacketType		= 0;
			NetworkManager.SendPacketToGame(pck);

			AudioManager.Instance.SetSound(26);
			for(int i = 0; i < n64ReBet.Length; i++)
			{
				updateMyBet((ME_BetPlace)i, n64ReBet[i]);
			
			}
			
			rebetToBtn(GlobalData.g_bMySeat, n64ReBet);
			
			
			
			objManager.setBetChipAble(userInfoManager.myProfile.userAccount, n64MaxBet);
			setTotalbetLabel();
		}
		
	}
	
	/// <summary>
	/// Starts the handler for one packet from the given queue, if it holds one; unknown types are
	/// dropped silently. The parameter hides the packetQueue field, so the lock is on whichever
	/// queue is passed.
	/// </summary>
	public void popPacketQueue(Queue<object> packetQueue) {
		lock (packetQueue)
		{	
			object payload = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;
			if (payload != null)
			{
				Type p = payload.GetType();
				if (handlerTable.ContainsKey(p))
				{
					StartCoroutine(handlerTable[p](payload));
				}
			}
			return;
		}
	}
	
	/// <summary>
	/// Timer type 0 stops the timer and ends betting at once. Type 1 restarts the countdown, but
	/// only during the bet phase.
	/// </summary>
	IEnumerator OnResTimeInfo(object packet) {
		MPSC_TIME_INFO pck = packet as MPSC_TIME_INFO;
		Debug.Log("pck.bTimerType  "+pck.bTimerType);
		if (pck.bTimerType == 0) {
			betTimer.stopTimer();
			endBetTime();
		}
		else if (pck.bTimerType == 1) {
			
			Debug.Log("SetTimer @#$$$$$$$$$ "+pck.bTime);
			if( dwTableState == FPDefineSB.SB_STATE_BET_TIME)
			{
				betTimer.setTimer(pck.bTime, endBetTime);
				for(int i = 0; i < 35; i++)
				{	
					betBtData[(ME_BetPlace)i].btLight.setFadeAni(3,15);
				}
			}
		}
		yield return null;
	}
	
	/// <summary>
	/// Routes each incoming packet. Achievement and point-payment packets go to N_AchieveManager,
	/// seat info, dice power and point time run at once past the lock, and all others queue for
	/// Update.
	/// </summary>
	public override void OnPacket(object pck)  // 네트워크릴 통해서 packet이 날아왔을때.
	{
		Type pType = pck.GetType();
		Debug.Log("OnPacket  "+pType.ToString());
		if (typeof(MPSC_ACHIEVE_INFO) == pType) { // 업적 recieve queue 
			N_AchieveManager.Instance.addAchieve(pck);
		}
		else if (typeof(MPSC_SB_POINT_PAYMENT) == pType) { // 업적 recieve queue 
			N_AchieveManager.Instance.addAchieve(pck);
		}

		else if (typeof(MPSC_SEAT_INFO) ==pType || typeof(MPBT_SB_DICE_POWER) ==pType) {

			StartCoroutine(handlerTable[pType](pck));	

		}
		else if (typeof(MPSC_SB_POINT_TIME) == pType) {

			StartCoroutine(handlerTable[pType](pck));	
		}
		
		
		else {
			lock(packetQueue)
			{
				packetQueue.Enqueue(pck);
			}
		}
	}
	
	
	public override void OnQuickPacket(object pck)
	{
		// Quick packets are drained by Update even while NetworkLock is set.
		lock(quickPacketQueue)
		{
			quickPacketQueue.Enqueue(pck);
		}
	}
	
	public void OnSysError(uint iCode)
	{
		Debug.Log("OnError Code:" + iCode);
	}

	public void OnTopUIClose()
{
	goBtnMenu.SetActive(true);
}
public void OnClickMenu()
{
		scrTopMenu.TopUIShow(true);

	topMenuBlockObj.layer = 0;
	goBtnMenu.SetActive(false);
}


	/// <summary>
	/// Each frame pulls network packets in, then starts at most one handler. A waiting quick packet
	/// goes first and returns before the normal queue; otherwise one normal packet starts when the
	/// lock is clear. Unknown normal packets are logged and dropped.
	/// </summary>
	void Update()
	{
		if( NetworkManager.instance )
			NetworkManager.instance.PopPacket();

		
		lock(quickPacketQueue)
		{
			object payload = quickPacketQueue.Count > 0 ? quickPacketQueue.Dequeue() : null;
			if (payload != null)
			{
				Type packetType = payload.GetType();
				lockPacketType = packetType;
				if (handlerTable.ContainsKey(packetType))
				{
					Debug.Log("Quick Packet Queue Deque! " + packetType.Name);
					StartCoroutine(handlerTable[packetType](payload));
				}
				return;
			}
		}
		
		if (NetworkLock==false) {
			lock (packetQueue)
			{
				object payload = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;
				if (payload == null)
				{
					return;
				}
				
				Type packetType = payload.GetType();
				lockPacketType = packetType;
				if (handlerTable.ContainsKey(packetType))
				{
					lockTime = 0;
					Debug.Log("Packet Queue Deque! " + packetType.Name);
					StartCoroutine(handlerTable[packetType](payload));
				}	
				else {
					Debug.Log("Received Game Packet, but Not handled. " + payload.GetType().Name);
				}
			}
		}
		else {
			lockTime += Time.deltaTime;
		}
	}
	
	
	public void OnClickTransfer()
	{
		Debug.Log ("OnClickTransfer");
		// The button stays hidden until OnTransferInfo answers.
		otherTableBt.SetActive(false);
			MPCS_TransferReq pck = new MPCS_TransferReq();
			pck.HWord = FPPacket_R.HPD_PLAY_R;
			pck.LWord = FPPacket_R.MPCS_TRANSFER_REQ_TAG;
			NetworkManager.SendPacketToGame(pck);
		
	}
	
	
	/// <summary>
	/// A table number of 0 means the move failed. Otherwise the client disconnects, waits 1 s,
	/// records the target table and connects to the dotted address built from the four dwIp entries
	/// and the given port.
	/// </summary>
	IEnumerator OnTransferInfo(object packet) { 
		otherTableBt.SetActive(true);
		MPSC_TRANSFER_INFO pck = packet as MPSC_TRANSFER_INFO;

		Debug.Log("OnTransferInfo wTableNo:"+pck.trans_data.wTableNo);

		if (pck.trans_data.wTableNo != 0) {
			
		
			NetworkManager.instance.DisconnectFromGame();
			yield return new WaitForSeconds(1f);
			
			DataHelper.Instance().Overwrite<TargetGameTable>(new TargetGameTable(
				pck.trans_data.wTableNo, 0, TargetGameTable.eJoinType.ROOM_CONNECT_JOIN, 0));
			
			string ip_add = string.Format("{0}.{1}.{2}.{3}", 
			                              pck.trans_data.dwIp[0],
			                              pck.trans_data.dwIp[1],
			                              pck.trans_data.dwIp[2],
			                              pck.trans_data.dwIp[3]
			                              );
			NetworkManager.ConnectToGame( ip_add, pck.trans_data.wPort );
		}
		else {
			
			PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_TABLE_TRANSFER_FAIL, null, false);	
		}
		NetworkLock = false;
	}

		IEnumerator OnResHotPlayer(object packet) {

			MPSC_HOT_PLAYER pck = packet as MPSC_HOT_PLAYER;
		
			NetworkLock = false;
		
		yield break;
		
	}
		
		
		/// <summary>
		/// Lowers wTimeForSocial once a second until stopped by name.
		/// </summary>
		IEnumerator timerMinus() { 
			while (true) {
				yield return new WaitForSeconds(1f);

				wTimeForSocial--;
			}
		}
		
		
		
		/// <summary>
		/// Keeps at most one social round current. A packet for the current index, or any index
		/// when none is set, updates the timer text: from the saved countdown if the saved packet
		/// has the same index, otherwise from the packet. A held social-info packet is then
		/// replayed, and the countdown either restarts for a saved packet of another index or the
		/// saved packet is dropped. A packet for another index is saved, with its countdown started
		/// from dwTime.
		/// </summary>
		IEnumerator OnPointTime(object packet) { 
		
			MPSC_SB_POINT_TIME pck = packet as MPSC_SB_POINT_TIME;
		

			StopCoroutine("timerMinus");
		if (nSocialIndex == -1) 
		{
			nSocialIndex = pck.nSocialIndex;
		}
			if (nSocialIndex == pck.nSocialIndex) {

				if (pointTimePck != null && pointTimePck.nSocialIndex == pck.nSocialIndex) {
					objManager.n_socialTimer.setTimeText(wTimeForSocial,false);

					Debug.Log("set before time "+pck.nSocialIndex+" Time:"+wTimeForSocial);
				}
				else {
					objManager.n_socialTimer.setTimeText(pck.dwTime,false);
					
					Debug.Log("set  time "+pck.nSocialIndex+" Time:"+pck.dwTime);
				}
				
				
				
				if (socialPointPrePck != null) {
					StartCoroutine(handlerTable[typeof(MPSC_SB_SOCIAL_INFO)](socialPointPrePck));
				}
				
				socialPointPrePck = null;
				if (pointTimePck != null && pointTimePck.nSocialIndex != pck.nSocialIndex)
					StartCoroutine("timerMinus");
				else
					pointTimePck = null;

			}
			else {
				this.pointTimePck = pck;
				
				StartCoroutine("timerMinus");
				
				wTimeForSocial = pck.dwTime;
				
				Debug.Log("save time "+pck.nSocialIndex+" Time:"+pointTimePck);
			}
			yield break;
		}
		
		
		
		/// <summary>
		/// When the packet's index is current, it applies the board and table points and makes the
		/// top-ranked user MVP if a rank is set. Otherwise it holds the packet for OnPointTime to
		/// replay. rSocialBoard needs at least one entry.
		/// </summary>
		IEnumerator OnSocialInfo(object packet) { 
			
			MPSC_SB_SOCIAL_INFO pck = packet as MPSC_SB_SOCIAL_INFO;
		
			Debug.Log ("OnSocialInfo nSocialIndex "+pck.nSocialIndex);
			Debug.Log ("onSocialPoint "+pck.n64TablePoint);
			Debug.Log ("pck.rSocialBoard[0].bRank "+pck.rSocialBoard[0].bRank);

			if (pck.nSocialIndex == nSocialIndex) {
				
				Debug.Log ("onSocialPoint "+pck.n64TablePoint);
				
				objManager.n64TotialSocialPoint = pck.n64TablePoint;
				
				objManager.setUserSicialBoard(pck.rSocialBoard);
				
				
				
				
				if (pck.rSocialBoard[0].bRank > 0) {
				userInfoManager.setMvp(pck.rSocialBoard[0].nUserNo);
				}
				
				socialPointPrePck = null;
			}
			else {
				socialPointPrePck = pck;
			}
			yield break;
		}
		
		
		/// <summary>
		/// Shows each user's social result and hides all social rank marks.
		/// </summary>
		IEnumerator OnPointPayment(object packet) { 
			
			MPSC_SB_POINT_PAYMENT pck = packet as MPSC_SB_POINT_PAYMENT;

			Debug.Log ("onSocialPointReward ");

			userInfoManager.showSocialResult(pck.rSResultBoard);
			objManager.socialRankHideAll();
			yield return null;
		}
		
		
		
		/// <summary>
		/// Marks me as unseated, shows the sit buttons, clears my win display, sets chip
		/// availability for a balance of 0 and brings back the seat-down toast.
		/// </summary>
		public void leaveMySeat()
		{
			Debug.Log("leaveMySeat");
			GlobalData.g_bMySeat = -1;
			
			userInfoManager.activeSitBts(true);
			
			myWinChip = 0;
			objManager.setBetChipAble(0, n64MaxBet);
			
			makeSitDownToast();
		}
		
		/// <summary>
		/// Resets one round: place stakes and flags, the 6 by 35 result table, labels, lights and
		/// all users' bets. n64ReBet is cleared only while isGameResult is unset; once a select
		/// result has set it, the last stakes stay for rebet.
		/// </summary>
		public void cleanStage()
		{
			
			cleanBetLabels();
			totalBetResult = new long[6,35];
			setTotalbetLabel();
			
			Debug.Log("cleanStage called!!!!!!!3"+GlobalData.g_iMyUserNo);
			if (GlobalData.g_bMySeat != -1 && userInfoManager.myProfile != null) {
				objManager.setBetChipAble(userInfoManager.myProfile.userAccount, n64MaxBet);
			}
			
			
			if(!isGameResult)
				n64ReBet = new long[35];
			

			for (int i =0; i<35; i++) {
				betBtData[(ME_BetPlace)i].btLight.hide();
			}
			
			userInfoManager.cleanAllUserBet();
			
		}
		void setMvpBetPlace()
		{
			
		}
		
		/// <summary>
		/// Clears the hot and MVP flags and both stake counters on every place.
		/// </summary>
		void cleanBetLabels() {
			for(int i = 0; i < betBtData.Count; i++) {
				
				betBtData[(ME_BetPlace)i].isHotPlayerBetted	= false;
				betBtData[(ME_BetPlace)i].isMvpPlayerBetted = false;
				
				betBtData[(ME_BetPlace)i].totalBetChip = 0;
				betBtData[(ME_BetPlace)i].betChip = 0;
			}
		}
		
		
		/// <summary>
		/// Drops every queued packet and the current round, clears achievements, stops the timer,
		/// hides chips, closes selection and clears the lock so queued packets flow again.
		/// </summary>
		public void resetPackQue() {
			
			packetQueue.Clear();
			quickPacketQueue.Clear();
			achieveQueue.Clear();
			
			
			cleanStage();
			
			userInfoManager.clearAchieve();
			
			
			betTimer.stopTimer();
			
			objManager.hideBetChips();
			
			
			NetworkLock = false;
			isSelectStart = false;
			
			
			myWinChip = 0;
		}
		
		void OnDestroy() {
			Destroy(sitDownToast);
		}
		
		/// <summary>
		/// bBlindStep 1 to 4 picks the channel sprite; step 2, for example, shows gamelist_regular.
		/// On 4:3 screens the panel moves to y = -150.
		/// </summary>
		public void UpdateChannelInfo(byte bBlindStep)
		{
			string[] chanlStr = {"gamelist_bigginer","gamelist_regular","gamelist_advanced","gamelist_superior"};
			
			Transform channelInfo = GameObject.Find("ChannelInfo").transform;
			if(channelInfo == null)
			{
				return ;
			}
			if (N_Utils.is4x3Resolution()) {
				channelInfo.localPosition = new Vector3(channelInfo.localPosition.x, -150f, channelInfo.localPosition.z);
			}
			
			tk2dSprite	spr		= channelInfo.gameObject.GetComponent<tk2dSprite>();
			if(spr != null)
			{
				spr.SetSprite(chanlStr[bBlindStep-1]);
			}
		}

		/// <summary>
		/// Sends the event entry at most until the isSicboEventEnd flag is saved, and the callback
		/// saves it on code 00 or 31.
		/// </summary>
		public void sendSicboEventEnd() {
			
			bool isSended = PlayerPrefs.GetInt("isSicboEventEnd",0)==1?true:false;
			if (isSended) {
				return ;
			}
			
			AndroidManager.Instance.mgasclient.Enq(
				MGASElement.Create()
				.SetController("/EventApplicant")                        
				.SetParam(new MGASClient.MGASSetParam(delegate(MGASClient.MGASElement el) {
					if(GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) {
						return false;
					}
					el
					.AddBodyParam("event_seq",3)//	String	이벤트 일련번호
					.AddBodyParam("usn", GlobalData.g_iUSN)
					.AddBodyParam("login_token", GlobalData.g_strLoginToken);
					return true;
				}))				
				.SetCallback(ApiEventApplicantCallback));	
		}
		
		/// <summary>
		/// Only a successful call with a readable PROC_STAT changes state: 00 shows the entry popup
		/// and saves the flag, 31 saves the flag alone, and other codes only log.
		/// </summary>
		public void ApiEventApplicantCallback(MGASClient.RESULT result, string text)
		{
			if (result == RESULT.SUCCESS)
			{
				Debug.Log("sendSicboEventEnd ResponseApi => " + text);		
				
				var node = JSONNode.Parse(text);
				if (node!=null) {
					string procStat = string.Empty;
					
					var nodePROC_STAT = node["PROC_STAT"]; //	String	결과 에러코드
					if (nodePROC_STAT!=null) {
						procStat = nodePROC_STAT.Value;
					}
					
					Debug.Log("결과 에러코드 => " + procStat);	//	String	결과 에러코드
					
					//	00 : 처리 성공
					//	21 : 조회 결과 없음
					//	31 : 조회할 열이 없음
					//	42 : 오늘 이미 참여함
					//	43 : 레벨이 낮음
					//	50 : SERVER_ERROR 에러
					
					if (procStat.Equals("00")) { // 이벤트 응모성공 => 현재 Context 팝업("응모완료" OK버튼.)
						CPopupManager.Instance.ShowMessageOk(StringPack.STRING_SICBO_EVENTEND, null, 0);
						PlayerPrefs.SetInt("isSicboEventEnd", 1);
					} else if (procStat.Equals("31")) { // "이미응모한 이벤트
						PlayerPrefs.SetInt("isSicboEventEnd", 1);				
					}
				}
				
				
			}
			
		}


	// ach out call back
	public void OnAllAhieveOut()
	{
	}
	
	public void OnUnHandleAhieveOut(object pck)
	{
		callOnePacketHandle(pck);
	}
	
	/// <summary>
	/// Runs a handler at once, without the queue or the lock. Unknown types are ignored.
	/// </summary>
	public void callOnePacketHandle(object p_packet) {
		Type pType = p_packet.GetType();
		if (handlerTable.ContainsKey(pType))
		{
			StartCoroutine(handlerTable[pType](p_packet));
		}
	}
}
