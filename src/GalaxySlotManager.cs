/*
 * Runs a networked slot table scene by turning server packets into reel, money and popup updates
 * and by deciding when the next spin starts. OnPacket and OnQuickPacket put packets into locked
 * queues, except for achievement and extra-game results, which go to the achievement manager, and
 * bankrupt packets, which are held aside. While NetworkLock is false, Update dispatches at most
 * one packet per frame, quick packets first, through a table of coroutine handlers keyed by packet
 * type. A spin sends a select request, and for normal spins it deducts the bet locally; the result
 * goes to the reel manager. When the reels stop, onSpinEnd and the achievement callbacks walk a
 * fixed chain of bonus result, achievements, pending point payment and bonus game before
 * spinContinue picks the next spin. Free spin count, auto spin count, gameStatus and the deferred
 * packets are shared across these paths.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/**
 * @brief 게임 전반을 컨트롤하는 매니저
 */
public class GalaxySlotManager : MonoBehaviour {
	/// <summary>
	/// Handlers are coroutines started with StartCoroutine, so a handler can wait across frames, as
	/// OnResBankrupt does for 2 seconds before it unlocks.
	/// </summary>
	delegate IEnumerator PacketHandler(object packet);
	
	/// <summary>
	/// Lookups use the packet's exact runtime type from GetType, so a derived packet type matches
	/// only if it has its own entry.
	/// </summary>
	Dictionary<Type, PacketHandler> handlerTable;

	/// <summary>
	/// When this is true, Update dispatches nothing from either queue. Most response handlers set
	/// it back to false once they finish.
	/// </summary>
	bool networkLock;
	GalaxyObjManager objManager;
	GalaxyUserManager userInfoManager;
	/// <summary>
	/// End marks the idle state between rounds and spin() sets Spin. setAutoSpin, OnSocialInfo,
	/// OnPointPayment and socialResultPopClose only act at once when the state is End.
	/// </summary>
	eSLGameStatus gameStatus;
	
	// 자동 스핀 횟수
	int nowAutoSpinCnt{
		get{
			return _nowAutoSpinCnt;
		}
		// Every write also refreshes autoSpinCntTxt, including the decrements in spinContinue and
		// setAutoSpin.
		set{
			_nowAutoSpinCnt = value;
			autoSpinCntTxt.text = _nowAutoSpinCnt.ToString();
		}
	}
	
	/// <summary>
	/// Holds general packets for Update. Every access takes a lock on the queue because OnPacket
	/// may enqueue while Update dequeues.
	/// </summary>
	Queue<object> packetQueue = new Queue<object>(64);
	/// <summary>
	/// Update drains this queue before packetQueue, and each frame that finds a quick packet
	/// handles nothing else.
	/// </summary>
	Queue<object> quickPacketQueue = new Queue<object>(64);
	/// <summary>
	/// popNextAchieveQueue drains this queue, and OnPointPayment defers the payment popup while it
	/// is not empty.
	/// </summary>
	Queue<object> achieveQueue = new Queue<object>(64);
	Queue<object> questQueue = new Queue<object>(64);
	
	// 스핀 방식
	public enum eSpin{ Normal = 0, FreeSpin = 1 ,}


	// 상단 메뉴에 붙이는 돈 이펙트
	public N_UITKTextNumUpdater earnMoney;
	public N_UITKTextNumUpdater winchipUpdater;
	public static N_SoundPlayer sndPlayer;
	PanelTopUIMenu scrTopMenu;
	public GameObject nguiTopAnchor;

	public MPSC_SL_OPTION_INFO slotOptionInfo;

	public GalaxyRillManager rillManager;
	/// <summary>
	/// A social info packet that arrived during a spin or for another social index. It is replayed
	/// once the game returns to End.
	/// </summary>
	MPSC_SL68_SOCIAL_INFO socialPointPrePck;
	/// <summary>
	/// Filled from table info. OnResRStatusInfo reads index 3, so it needs at least four entries
	/// before a jackpot status arrives.
	/// </summary>
	long[] n64BetChip;
	long resultGainMoney;
	byte bWinningMode;
	public long lastBetMoney;
	public EQAniCon eqAniCon;
	/// <summary>
	/// The latest bankrupt packet, held back by OnPacket and handled at the next spinContinue after
	/// the stage has cleared.
	/// </summary>
	object bankrupPck;


	#region Packet_Handler
	/// <summary>
	/// The null guard makes repeat calls harmless, since Dictionary.Add throws on a duplicate key.
	/// </summary>
	void InitHandlerTable(){
		if(handlerTable != null)
			return;

		handlerTable = new Dictionary<Type, PacketHandler>();
		handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT), OnResChangeAccount);
		handlerTable.Add(typeof(MPSC_SL68_START_GAME), OnStartGame);
		
		handlerTable.Add(typeof(MPSC_SL68_TABLE_INFO), OnResTableInfo);

		handlerTable.Add(typeof(MPSC_SC_BETTING_CHIPS), OnResBettingChips);
		handlerTable.Add(typeof(MPSC_SL68_RESULT_INFO), OnResResultInfo);

		handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES), OnCloseInfo);
		
		handlerTable.Add(typeof(MPSC_BANKRUPT), OnResBankrupt);
		handlerTable.Add(typeof(MPSC_R_STATUS_INFO), OnResRStatusInfo);
		handlerTable.Add(typeof(MPSC_STAGE_CLEAR), OnStageClear);
		handlerTable.Add(typeof(MPSC_SL68_POINT_TIME), OnPointTime);

		handlerTable.Add(typeof(MPSC_SEAT_INFO), OnResSeatInfo);
		handlerTable.Add(typeof(MPSC_SEAT_DOWN3), OnResSitDown);
		
		handlerTable.Add(typeof(MPSC_SL68_SOCIAL_INFO), OnSocialInfo);
		handlerTable.Add(typeof(MPBT_MSG), OnSysMsg);
		handlerTable.Add(typeof(MPSC_SL68_POINT_PAYMENT), OnPointPayment);
		handlerTable.Add(typeof(MPSC_SL68_EXTRAGAME_RESULT), OnExtraGameResult);

		handlerTable.Add(typeof(MPSC_QUEST_COMPLETE), OnResQuestComplete);

		handlerTable.Add(typeof(MPSC_SL68_DOUBLE_BONUS_RES), OnResDoubleUp);
		handlerTable.Add(typeof(MPSC_SL68_BONUS_RESULT_INFO), OnBonusResultInfo);

		handlerTable.Add(typeof(MPSC_SL_OPTION_INFO), OnUserLevelLimit);
	}
	
	bool NetworkLock{
		get{ return this.networkLock; }
		set{ this.networkLock = value; }
	}
	#endregion // Packet_Handler
	
	/// <summary>
	/// Caches the scene managers and moves the earned-money label on 4:3 screens.
	/// </summary>
	void Awake() {
		GlobalData.g_iMyUserNo = DataHelper.Instance ().Find<UserNo>().userNo;
		this.objManager = GetComponent<GalaxyObjManager>();
		this.userInfoManager = FindObjectOfType<GalaxyUserManager>();
		rillManager = FindObjectOfType<GalaxyRillManager>();
		sndPlayer = FindObjectOfType<N_SoundPlayer> ();

		if (N_Utils.is4x3Resolution ()) {
			earnMoney.transform.localPosition = new Vector3 (earnMoney.transform.localPosition.x, -281.1f,  earnMoney.transform.localPosition.z);
		} else {
		}
	}

	// Use this for initialization
	void Start () {
		// WaitForSeconds in this class's coroutines scales with timeScale, so it is reset to 1
		// here.
		Time.timeScale = 1;

		AudioManager.Instance.SetBGM (3,false);
		SceneManager.Instance.SetSceneObject (this.gameObject);
		// Start runs before the first Update, so the table exists before any packet is dispatched.
		this.InitHandlerTable ();

		N_AchieveManager.Instance.initAchieveManager ();
		// The achievement manager calls back here when its queue runs out or when it meets a
		// packet it does not handle.
		N_AchieveManager.Instance.achieveAllOutCallBack = OnAllAhieveOut;
		N_AchieveManager.Instance.unHandleAchieveOutCallBack = OnUnHandleAhieveOut;
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// 통 메뉴 // ------------------------
		AssignManager.Instance.goPanelTopMenu.transform.parent = this.nguiTopAnchor.transform;

		this.scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
		this.scrTopMenu.Init(this.gameObject);
		// 통 메뉴 // ------------------------

		PopupManager.Instance.ClearLoading();
	}

	/// <summary>
	/// Stores the option packet and refreshes the bet list lock and the auto spin labels. Unlike
	/// most handlers, it leaves NetworkLock unchanged.
	/// </summary>
	IEnumerator OnUserLevelLimit(object packet){
		Debug.LogWarning ("OnUserLevelLimit");
		slotOptionInfo = packet as MPSC_SL_OPTION_INFO;
		objManager.setBetListLock ();
		objManager.setAutoSpinListLabel ();
		yield break;
	}

	#region Response
	// 계정 정보 변화
	IEnumerator OnResChangeAccount(object packet){
		MPSC_CHANGE_ACCOUNT pck = packet as MPSC_CHANGE_ACCOUNT;
		
		// The packet carries deltas that are added to the totals, not absolute values.
		GlobalData.userTotalAccount += pck.n64DBAccount;
		GlobalData.userTotalPlayingAccount += pck.n64InplayMoney;
		GlobalData.updateTopMenuMoney();
		
		Debug.Log("["+(changeAccountNum++)+"] OnResChangeAccount "+pck.n64DBAccount+ " " + pck.n64InplayMoney);
		NetworkLock = false;
		yield break;
	}
	#endregion // Response
	
	#region start_game 
	public byte bFreeSpin_Count{
		get{
			return _bFreeSpin_Count;
		}
		set{
			_bFreeSpin_Count = value;
			// The count is mirrored to objManager each time it is set, so the display follows
			// OnStartGame and OnResResultInfo.
			objManager.freeSpinCnt = bFreeSpin_Count;
		}
	}

	bool isStageClear{
		get{
			return _isStageClear;
		}
		set{
			this._isStageClear = value;
		}
	}

	int changeAccountNum = 0;
	public uint dwTableActionID = 0;
	int nSocialIndex = 0;
	
	public eSpin _espin = eSpin.Normal;
	int sentBetIndex = 0;
	byte _bFreeSpin_Count = 0;
	bool _isStageClear = false;
	/// <summary>
	/// Records the action id and free spins, syncs the bet display, and marks the stage clear. It
	/// then calls spinContinue, so a table that starts with free spins goes straight into free spin
	/// mode.
	/// </summary>
	IEnumerator OnStartGame(object packet){
		MPSC_SL68_START_GAME pck = packet as MPSC_SL68_START_GAME;
		
		this.dwTableActionID = pck.dwTableActionID;
		this.bFreeSpin_Count = pck.bFreeSpinCnt;

		this.objManager.setBetChipCurrent (pck.dwBetMoney);
		sentBetIndex = this.objManager.betTabObjs.SelectedIndex;
		isStageClear = true;
		spinContinue ();

		NetworkLock = false;
		yield break;
	}
	
	/// <summary>
	/// Polls once per frame until OnStartGame or OnStageClear sets isStageClear, then resumes the
	/// spin decision.
	/// </summary>
	IEnumerator waitStageClear(){
		while(!isStageClear){
			yield return 0;
		}
		spinContinue();
	}
	
	/// <summary>
	/// The 4 second delay gives the free spin notice time to show before the spin starts.
	/// </summary>
	IEnumerator spinInterval(){
		yield return new WaitForSeconds(4);
		spin ();
	}
	
	/// <summary>
	/// Decides what follows a round. Example: with bFreeSpin_Count 3 and mode Normal, it switches
	/// to FreeSpin, shows 3 and spins after 4 seconds. Later calls in FreeSpin mode spin at once
	/// unless freeSpinGet is above 0. With no free spins left, it drops back to Normal and, if auto
	/// spin is on, spends one count.
	/// </summary>
	void spinContinue(){
		Debug.Log("spinContinue ");

		if(!isStageClear){
			StartCoroutine(waitStageClear());
			return;
		}
		
		// The held bankrupt packet is dispatched before any further spin, bypassing the queues.
		if(bankrupPck != null){
			callOnePacketHandle(bankrupPck);
			bankrupPck = null;
		}
		
		if(bFreeSpin_Count > 0){
			objManager.setSpinBt( 5 );
			
			if(_espin != eSpin.FreeSpin){
				_espin = eSpin.FreeSpin;
				objManager.showYouHaveFreeSpin(bFreeSpin_Count);
				StartCoroutine(spinInterval());
			}else{
				if(freeSpinGet > 0){
					objManager.showYouHaveFreeSpin(freeSpinGet);
					StartCoroutine(spinInterval());
					freeSpinGet = 0;
				}else{
					spin ();
				}
			}
		}else{
			if(_espin != eSpin.Normal)
				_espin = eSpin.Normal;
			
			objManager.setSpinBt(0);
			this.objManager.betBt.setBtIndex(0);
			// The count drops before the spin, and auto mode is switched off after the spin whose
			// decrement reaches 0. Example: a count of 1 becomes 0, that last spin still runs, and
			// then auto mode turns off.
			if(isAutoSpin){
				this.nowAutoSpinCnt--;
				spin();
				if(nowAutoSpinCnt <= 0){
					setAutoSpin(false,0);
				}
			}
		}
	}
	#endregion // start_game 
	
	public void showAutoSpinList(){
		sndPlayer.playSound (1);
		this.objManager.autoSpinList.SetActive(true);
	}
	
	public void selectAutoSpin(tk2dUIItem p_item){
		// An item named "autoSpin2" gives index 2 into autoSpinCnts. int.Parse throws if the name
		// does not end in an integer.
		int p_idx = int.Parse(p_item.name.Replace("autoSpin", string.Empty));
		setAutoSpin(true, objManager.autoSpinCnts[p_idx]);
		
		objManager.autoSpinList.SetActive(false);
	}
	
	/// <summary>
	/// Turning auto spin on while idle with no free spins starts a spin at once and uses one count.
	/// Example: choosing 10 shows 9 and spins. Otherwise the first count is used by spinContinue
	/// after the current round.
	/// </summary>
	void setAutoSpin( bool p_isAuto, int p_autoSpinCnt = 0 ){
		if(p_isAuto){
			isAutoSpin = true;
			objManager.setAutoSpin( 1 );
			nowAutoSpinCnt = p_autoSpinCnt;
			if(gameStatus == eSLGameStatus.End && bFreeSpin_Count == 0){
				nowAutoSpinCnt--;
				spin();
				if(nowAutoSpinCnt <= 0){
					setAutoSpin(false,0);
				}
			}
		}else{
			objManager.setAutoSpin( 0);
			isAutoSpin = false;
		}
	}
	
	public void autoSpinOff(){
		sndPlayer.playSound (1);
		setAutoSpin(false, 0);
	}
	
	/// <summary>
	/// Clears the win label to 0 and marks the state Spin before the request coroutine runs.
	/// </summary>
	public void spin(){
		this.objManager.doubleUpBt.GetComponent<N_SpineButton>().setBtIndex(1);
		winchipUpdater.setLabelLongWithOrigin(0);
		gameStatus = eSLGameStatus.Spin;
		StartCoroutine(sendSpinPacket());
	}

	void OnDestroy(){
		if(spinTimeMsgToast != null){
			GameObject.Destroy(spinTimeMsgToast);
		}
	}

	/// <summary>
	/// Shows a check-network toast if 10 seconds pass with no result, after destroying any earlier
	/// toast.
	/// </summary>
	IEnumerator spinTimeCheck(){
		if(spinTimeMsgToast != null){
			GameObject.Destroy(spinTimeMsgToast);
		}
		yield return new WaitForSeconds(10);
		spinTimeMsgToast = PopupManager.Instance.showToastMsg(StringPack.STRING_CHECK_NET_CONDITION, 10000, 1000);
	}

	public void startSpinTimeToast(){
		stopSpinTimeToast ();
		// It is started by name because StopCoroutine with a string only stops coroutines that
		// were started with that string.
		StartCoroutine ("spinTimeCheck");
	}
	
	void stopSpinTimeToast(){
		StopCoroutine ("spinTimeCheck");
		if(spinTimeMsgToast != null){
			// A fade time of 0 closes a toast already showing. DontRequireReceiver avoids an error
			// if nothing handles the message.
			spinTimeMsgToast.SendMessage("setFadeTime", 0, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	GameObject spinTimeMsgToast = null;

	/// <summary>
	/// isSpined blocks a second request until onSpinEnd clears it. In Normal mode the cost is bet
	/// times lines. Example: bet 100 and 30 lines cost 3000, so with 2000 in hand the result is
	/// negative and the spin aborts, auto spin resets, and the store popup shows only if the bet
	/// index is not 0. If the money suffices, the cost is deducted locally and the same amount is
	/// added to the point and game-point totals. FreeSpin mode deducts nothing and counts the spin
	/// in bFreeSpinedCount.
	/// </summary>
	public IEnumerator sendSpinPacket(){
		if(N_GData.instance.isGameQuiting)
			yield break;

		if(this.isSpined)
			yield break;

		sndPlayer.playBGM(0);

		MPCS_SL68_SELECT_REQ selectResPck = new MPCS_SL68_SELECT_REQ();
		selectResPck.HWord = FPPacketSL68.HPD_SL68;
		selectResPck.LWord = FPPacketSL68.MPCS_SL68_SELECT_REQ_TAG;
		Debug.Log("MPCS_SL68_SELECT_REQ sendSpinPacket " );

		this.startSpinTimeToast();
		PopupManager.Instance.hideJackpotGuide();
		long curGameMoney = GlobalData.g_lGameMoney;
		switch(_espin){
			case eSpin.Normal:
				this.objManager.setSpinBt( 1 );
				sentBetIndex = this.objManager.betTabObjs.SelectedIndex;
				
				selectResPck.dwBetMoney = (uint)this.objManager.getBetChip();
				lastBetMoney = this.objManager.getBetChip();
				
				curGameMoney -= this.objManager.getBetChip() * this.objManager.getSelectedLine();
				if( curGameMoney < 0 ){
					Debug.LogWarning("Error not Money");
					this.stopSpinTimeToast();
					if( sentBetIndex != 0 )	PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_STORE_GETCHIP, PopupManager.Instance.ShowStore, false );
					this.gameStatus = eSLGameStatus.End;
					this.nowAutoSpinCnt = 0;
					this.objManager.setSpinBt(0);
					this.objManager.betBt.setBtIndex(0);
					this.isAutoSpin = false;
					yield break;
				}
				GlobalData.g_lFPPoint += (this.objManager.getBetChip() * this.objManager.getSelectedLine());
				AssignManager.Instance.gameLVTopUI.gamePoint +=(this.objManager.getBetChip() * this.objManager.getSelectedLine());

				this.scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
				GlobalData.SetUserGameMoney(curGameMoney);
				break;
			case eSpin.FreeSpin:
				bFreeSpinedCount++;
				this.objManager.setSpinBt( 3 );
				
				selectResPck.dwBetMoney = (uint)this.objManager.getBetChip();
				lastBetMoney = this.objManager.getBetChip();
				break;
		}
		this.objManager.betBt.setBtIndex(1);
		rillManager.startRoll();

		this.scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(GlobalData.g_lTotAccount, 0.5f);
		// Echoes the action id from the last start or result packet.
		selectResPck.dwTableActionID = dwTableActionID;
		selectResPck.wKeyIndex = 0;
		selectResPck.bRelay = 0;
		selectResPck.bPacketType = 0;
		NetworkManager.SendPacketToGame( selectResPck );
		this.isSpined = true;
		yield return 0;
	}
	
	/// <summary>
	/// Manual clicks are ignored during auto spin and free spin mode, so those spins come only from
	/// spinContinue.
	/// </summary>
	public void spinClick(){
		if(isAutoSpin)
			return;
		
		if(_espin != eSpin.Normal)
			return;

		spin();
	}
	
	#region resultPacket
	
	IEnumerator OnResQuestComplete(object packet){
		MPSC_QUEST_COMPLETE pck = packet as MPSC_QUEST_COMPLETE;
		Debug.Log("Quest Complete Packet : " + pck.wQuestInx);
		QuestManager.Instance.RegisterCompleteQuest(pck.wQuestInx);
		QuestManager.Instance.CheckShowCompleteQuest();
		NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Counts free spins sent. OnExtraGameResult reports it and resets it to 0.
	/// </summary>
	byte bFreeSpinedCount = 0;
	byte freeSpinGet = 0;
	
	public GalaxyDoubleUp doubleUpObj;
	/// <summary>
	/// Restores the UI hidden by onClickDoubleUp and shows the double-up outcome as the win.
	/// </summary>
	public void onDoubleUpClose(long p_result){
		objManager.AllUIShow();
		this.objManager.doubleUpBt.GetComponent<N_SpineButton>().setBtIndex(1);
		winchipUpdater.setLabelLongWithOrigin(p_result);
	}

	IEnumerator OnResDoubleUp(object packet){
		MPSC_SL68_DOUBLE_BONUS_RES pck = packet as MPSC_SL68_DOUBLE_BONUS_RES;
		Debug.Log("OnResDoubleUp  : " + pck.bResult);
		doubleUpObj.setResult(pck);
		NetworkLock = false;
		yield break;
	}

	public bool isBonusGameResult;

	IEnumerator OnBonusResultInfo(object packet){
		stopSpinTimeToast();
		MPSC_SL68_BONUS_RESULT_INFO pck = packet as MPSC_SL68_BONUS_RESULT_INFO;
		rillManager.spaceRill.setResult(pck);
		NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// The parameter hides the field of the same name. The lock covers only the dequeue, so the
	/// handler starts outside it, and a packet with no handler is dropped without a log.
	/// </summary>
	public void popPacketQueue(Queue<object> packetQueue){
		object pck;
		
		lock(packetQueue){
			pck = (packetQueue.Count > 0)
				? packetQueue.Dequeue()
					: null;
		}
		
		if(pck == null)
			return;
		
		Type pckType = pck.GetType();
		if(handlerTable.ContainsKey(pckType)){
			StartCoroutine(handlerTable[pckType](pck));
		}
	}

	/// <summary>
	/// Starts the handler directly, skipping both the queues and the NetworkLock check.
	/// </summary>
	public void callOnePacketHandle(object p_packet){
		Type pckType = p_packet.GetType();
		if(handlerTable.ContainsKey(pckType)){
			StartCoroutine(handlerTable[pckType](p_packet));
		}
	}
	
	

	/// <summary>
	/// Follows the same priority chain as OnAllAhieveOut but reads achieveQueue and does not
	/// refresh the win label. Each branch that replays the payment packet first sets End so that
	/// OnPointPayment shows it instead of deferring it again.
	/// </summary>
	public void popNextAchieveQueue(){
		if( isBonusGameResult && !rillManager.isJackpot ){
			isBonusGameResult = false;
			objManager.showBonusResult(winchipUpdater.originalValue, bonusResultClose);
		}else if(achieveQueue.Count > 0){
			popPacketQueue(achieveQueue);
		}else if( paymentPacket != null ){
			gameStatus = eSLGameStatus.End;
			callOnePacketHandle(paymentPacket);
		}else if(rillManager.isBonusGame){
			rillManager.startBonusGame();
		}else{
			gameStatus = eSLGameStatus.End;
			if(socialPointPrePck != null){
				StartCoroutine(handlerTable[ typeof(MPSC_SL68_SOCIAL_INFO) ](socialPointPrePck));				
			}
			socialPointPrePck = null;
			spinContinue();
		}
	}
	
	/// <summary>
	/// A new bankrupt packet replaces any one still held. All types not routed elsewhere go to
	/// packetQueue, even those with no handler; Update later logs and drops those.
	/// </summary>
	public void OnPacket(object pck){
		Type pckType = pck.GetType();
		Debug.Log("OnPacket ####### "+ pckType.ToString());
		if(typeof(MPSC_ACHIEVE_INFO) == pckType){
			N_AchieveManager.Instance.addAchieve(pck);
		}else if(typeof(MPSC_SL68_EXTRAGAME_RESULT) == pckType){
			N_AchieveManager.Instance.addAchieve(pck);
		}else if(typeof(MPSC_BANKRUPT) == pckType){
			bankrupPck = pck;
		}else{
			lock(packetQueue){
				packetQueue.Enqueue(pck);
			}
		}
	}
	
	public void OnQuickPacket(object pck){
		lock(quickPacketQueue){
			quickPacketQueue.Enqueue(pck);
		}
	}
	
	/// <summary>
	/// The quick branch returns as soon as it dequeues anything, even a packet with no handler, so
	/// a frame never handles both queues. For a normal packet, StartCoroutine runs the handler up
	/// to its first yield while packetQueue is still locked.
	/// </summary>
	void Update(){
		if(NetworkManager.instance){
			NetworkManager.instance.PopPacket();
		}
		
		if(!NetworkLock){
			lock(quickPacketQueue){
				object quickPck = (quickPacketQueue.Count > 0)
					? quickPacketQueue.Dequeue()
						: null;
				
				if(quickPck != null){
					Type pckType = quickPck.GetType();
					if(handlerTable.ContainsKey( pckType )){
						Debug.Log("Quick Packet Queue Deque! " + pckType.Name );
						StartCoroutine(handlerTable[pckType](quickPck));
					}
					return;
				}
			}
			
			lock(packetQueue){
				object pck;
				
				pck = (packetQueue.Count > 0) ? packetQueue.Dequeue() : null;
				
				if(pck == null)
					return;
				
				Type pckType = pck.GetType();
				if(handlerTable.ContainsKey(pckType)){
					Debug.Log("Packet Queue Deque! " + pckType.Name );
					StartCoroutine(handlerTable[pckType](pck));
				}else{
					Debug.Log("Received Game Packet, but Not handled. "+pck.GetType().Name );
				}
			}
		}
	}
	
	public void showCointEffect(long p_gainMoney){
		// Zero or negative gains show no coin effect.
		if( p_gainMoney <= 0 )
			return;

		CPopupManager.Instance.showEarnMoneyCoinEff( p_gainMoney, 0, objManager.getTotalBet());
	}

	/// <summary>
	/// The coin animation's total bet is the bet at sentBetIndex times 30. On a timeline from 0,
	/// the label tweens up over 0.7 s, the top money refreshes at 1 s, and the label hides at 2.5
	/// s.
	/// </summary>
	IEnumerator MoneyEffect(long earn){
		PassCoin coin = new PassCoin ();
		coin.lEarn = earn;
		coin.lTotalBet = objManager.n64BetChip [sentBetIndex] * 30;
		scrTopMenu.CoinAnimation (coin, false);
		this.earnMoney.gameObject.SetActive( true );
		this.earnMoney.longValue = 0;
		this.earnMoney.originalValue = 0;
		this.earnMoney.setLabelLongTextTween( earn, 0f, 0.7f, false);

		GlobalData.userTotalPlayingAccount += earn;
		yield return new WaitForSeconds( 1 );
		GlobalData.updateTopMenuMoney();
		yield return new WaitForSeconds( 1.5f );
		this.earnMoney.gameObject.SetActive( false );
		yield return new WaitForSeconds( 1.3f );
	}

	public void setEarnMoney(){
	}

	/// <summary>
	/// Counts wTimeForSocial down once a second until it is stopped by name in OnPointTime.
	/// </summary>
	IEnumerator timerMinus()
	{
		while(true)
		{
			yield return new WaitForSeconds(1);
			wTimeForSocial--;
		}
	}
	

	int _nowAutoSpinCnt = 0;
	public tk2dTextMesh autoSpinCntTxt;
	bool isSpined = false;
	bool isAutoSpin = false;
	
	
	#endregion // resultPacket
	/// <summary>
	/// Seconds left for a saved point-time packet, counted down locally by timerMinus.
	/// </summary>
	ushort wTimeForSocial = 0;
	MPSC_SL68_POINT_TIME pointTimePck = null;
	/// <summary>
	/// An nSocialIndex of -1 means the next index that arrives is adopted. Example: with the
	/// current index 5, a packet for index 6 with dwTime 120 is saved and counted down. After
	/// socialResultPopClose sets -1 and replays it, index 6 is adopted, the remaining count is
	/// shown, and pointTimePck is cleared.
	/// </summary>
	IEnumerator OnPointTime(object packet){
		MPSC_SL68_POINT_TIME pck = packet as MPSC_SL68_POINT_TIME;
		base.StopCoroutine("timerMinus");
		if(nSocialIndex == -1){
			nSocialIndex = pck.nSocialIndex;
		}
		
		if(nSocialIndex == pck.nSocialIndex){
			if(pointTimePck != null && pointTimePck.nSocialIndex == pck.nSocialIndex){
				objManager.socialTimer.setTimeText(wTimeForSocial,false);
				Debug.Log("set before time "+pck.nSocialIndex+ " Time:"+wTimeForSocial);
			}else{
				objManager.socialTimer.setTimeText(pck.dwTime,false);
				Debug.Log("set  time "+pck.nSocialIndex+ " Time:"+pck.dwTime);
			}
			
			if(socialPointPrePck != null){
				StartCoroutine(handlerTable[ typeof(MPSC_SL68_SOCIAL_INFO) ](socialPointPrePck));
			}
			socialPointPrePck = null;
			// The countdown restarts only if a saved packet for a different index is still
			// waiting. Otherwise the saved packet has been used and is cleared.
			if (pointTimePck != null && pointTimePck.nSocialIndex != pck.nSocialIndex)
				StartCoroutine("timerMinus");
			else
				pointTimePck = null;
		}else{
			pointTimePck = pck;
			base.StartCoroutine("timerMinus");
			wTimeForSocial = pck.dwTime;
			Debug.Log("save time "+pck.nSocialIndex+ " Time:"+pointTimePck);
		}
		yield break;
	}
	
	#region User_Manage
	IEnumerator OnResSeatInfo(object packet){
		MPSC_SEAT_INFO pck = packet as MPSC_SEAT_INFO;
		userInfoManager.setSeatState(pck);
		
		yield break;
	}
	IEnumerator OnResSitDown(object packet){
		MPSC_SEAT_DOWN3 pck = packet as MPSC_SEAT_DOWN3;
		userInfoManager.addUserInfo(pck.cSeat, pck.rSeatData, true);
		yield break;
	}
	
	/// <summary>
	/// Points are applied only for the current social index while idle. Any other packet replaces
	/// the stored one and waits for replay.
	/// </summary>
	IEnumerator OnSocialInfo(object packet){
		
		MPSC_SL68_SOCIAL_INFO pck = packet as MPSC_SL68_SOCIAL_INFO;
		if(pck.nSocialIndex == nSocialIndex && gameStatus == eSLGameStatus.End){
			objManager.setSocialPoint(pck.n64TablePoint);
			userInfoManager.setUsersSoclaiPoint(pck.n64UserPoint);
			socialPointPrePck = null;
		}else{
			socialPointPrePck = pck;
		}
		yield break;
	}
	
	IEnumerator OnSysMsg(object packet){
		MPBT_MSG pck = packet as MPBT_MSG;
		// Only message type 6 is shown as an emoticon, and other types are ignored.
		if(pck.bType == 6){
			Debug.Log("Jason Emoticon ________________________________________ : "+ pck.pMsg);
			userInfoManager.showEmoticon(pck.cSeat, pck.pMsg);
		}
		yield break;
	}
	
	public void OnClickEmoticon(){
		sndPlayer.playSound (1);
		PopupManager.Instance.ShowEmoticon();
	}
	
	/// <summary>
	/// Clears the table point and 12 seat points, and sets the index to -1 so the next point time
	/// is adopted. It replays any saved point time, then continues the result chain if idle.
	/// </summary>
	public void socialResultPopClose(){
		this.objManager.setSocialPoint(0);
		long[] p_userPoints = new long[12];
		this.userInfoManager.setUsersSoclaiPoint(p_userPoints);
		nSocialIndex = -1;
		
		
		if(pointTimePck != null){
			StartCoroutine(handlerTable[typeof(MPSC_SL68_POINT_TIME)](pointTimePck));
		}

		 if(gameStatus == eSLGameStatus.End){ 
			if (isBonusGameResult && !rillManager.isJackpot) {
				isBonusGameResult = false;
				objManager.showBonusResult (winchipUpdater.originalValue, bonusResultClose);
			} else {
				N_AchieveManager.Instance.popNextAchieve ();
			}
		 }
	}

	object paymentPacket;

	/// <summary>
	/// The payment result shows at once only when idle and achieveQueue is empty. Otherwise it is
	/// kept for the result chain to replay.
	/// </summary>
	IEnumerator OnPointPayment(object packet){
		
		MPSC_SL68_POINT_PAYMENT pck = packet as MPSC_SL68_POINT_PAYMENT;
		if(gameStatus == eSLGameStatus.End && achieveQueue.Count == 0){
			paymentPacket	= null;
			userInfoManager.showSocialResult(pck);
		} else{
			paymentPacket	= packet;
		}

		this.networkLock = false;
		yield break;
	}
	#endregion // User_Manage
	
	#region gamePacket
	/// <summary>
	/// Resets the account totals and looks up the player's seat again. Example: if g_bMySeat is 2
	/// but the player's user number is at index 4, the seat becomes 4. If it is not found, the seat
	/// becomes -1 and the in-play money 0. The loop does not break, so the last match wins.
	/// </summary>
	IEnumerator OnResTableInfo(object packet){
		MPSC_SL68_TABLE_INFO pck = packet as MPSC_SL68_TABLE_INFO;
		GlobalData.userTotalAccount = pck.n64DBAccount;
		nSocialIndex = -1;
		Debug.Log("nSocialIndex OnResTableInfo "+nSocialIndex + " DBAccount = " + pck.n64DBAccount);
		n64BetChip =  pck.n64BetChip;
		objManager.socialTimer.maxTimeValue = pck.wSocialLimitTime;
		objManager.setBetChips( pck.n64BetChip );
	
		userInfoManager.addUsersInfo( pck.rSeatData );
		if(GlobalData.g_bMySeat>=0) {
			bool found = false;
			for(int i=0;i<pck.rSeatData.Length;++i) {
				if(pck.rSeatData[i].nUserNo == GlobalData.g_iMyUserNo) {
					found = true;
					GlobalData.userTotalPlayingAccount = pck.rSeatData[i].n64InplayMoney;
					if(GlobalData.g_bMySeat!=i) GlobalData.g_bMySeat = (sbyte)i;
				}
			}
			if(!found) {
				Debug.Log("myseat "+GlobalData.g_bMySeat+" is > 0 but not found in table !!!");
				GlobalData.g_bMySeat = -1;
				GlobalData.userTotalPlayingAccount = 0;
			}
		} else {
			GlobalData.userTotalPlayingAccount = 0;
		}
		GlobalData.updateTopMenuMoney();
		
		AndroidManager.Instance.sendBuyPacket();
		
		gameStatus = eSLGameStatus.End;
		NetworkLock = false;
		yield break;
	}
	
	IEnumerator OnResBettingChips(object packet){
		MPSC_SC_BETTING_CHIPS pck = packet as MPSC_SC_BETTING_CHIPS;
		objManager.setBetChips( pck.n64BetChip );
		
		NetworkLock = false;
		yield break;
	}
	
	/// <summary>
	/// The level UI animation plays each time the result counter reaches gameResultShowCnt, and
	/// then the counter restarts at 0.
	/// </summary>
	IEnumerator OnResResultInfo(object packet){
		stopSpinTimeToast ();

		AssignManager.Instance.gameLVTopUI.gameResultCnt ++;

		if (AssignManager.Instance.gameLVTopUI.gameResultCnt >= AssignManager.Instance.gameLVTopUI.gameResultShowCnt) {

			AssignManager.Instance.gameLVTopUI.showAni ();
			AssignManager.Instance.gameLVTopUI.gameResultCnt = 0;
		}


		freeSpinGet = 0;
		MPSC_SL68_RESULT_INFO pck = packet as MPSC_SL68_RESULT_INFO;
		resultGainMoney = pck.n64GainMoney;


		// Clearing this makes the next spinContinue wait in waitStageClear until OnStageClear
		// arrives.
		isStageClear = false;
		bFreeSpin_Count = pck.bFreeSpin_Count;
		rillManager.setResult(pck);
		dwTableActionID = pck.dwTableActionID;
		Debug.Log("bFreeSpin_Count " + bFreeSpin_Count);
		NetworkLock = false;

		yield break;
	}

	
	public void clickSkip(){
		rillManager.skip();
	}

	public GameObject stopBt;
	public void clickStopBt(){
		stopBt.SetActive(false);
		sndPlayer.playSound (2);
		rillManager.rillStop();
	}
	
	/// <summary>
	/// Removes the win from the in-play total before the gamble. onDoubleUpClose then shows the
	/// outcome.
	/// </summary>
	public void onClickDoubleUp(){
		GlobalData.userTotalPlayingAccount -= winchipUpdater.originalValue;
		GlobalData.updateTopMenuMoney();
		doubleUpObj.winMoney = winchipUpdater.originalValue;
		objManager.AllUIHide();
		doubleUpObj.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// The time bonus request is queued only while the "timebonus" key is absent. Its parameter
	/// builder returns false when the user number is 0 or the login token is empty. Clearing
	/// isSpined here is what allows the next sendSpinPacket.
	/// </summary>
	public void onSpinEnd(){
		// 타임보너스 API 통신
		if(!PlayerPrefs.HasKey("timebonus")){
			AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create()
			                                       .SetController("/TimeBonus")
			                                       .SetParam(
			new MGASClient.MGASSetParam(
				(MGASClient.MGASElement el) => 
				{
					if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) return false;
					el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken).AddURiParam(0);
					return true;
				}
				)
			)
			                                       .SetCallback(ApiTimeBonusCallback)
			                                       );
		}
		// 경험치 바 최신화
		AssignManager.Instance.gameLVTopUI.updateGage();
		scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
		isSpined = false;
		objManager.setSpinBt(1);
		if( isBonusGameResult && !rillManager.isJackpot ){
			isBonusGameResult = false;
			objManager.showBonusResult(winchipUpdater.originalValue, bonusResultClose);
		}else{
			N_AchieveManager.Instance.totalBet = objManager.getTotalBet();
			N_AchieveManager.Instance.popNextAchieve();
		}
	}

	private void ApiTimeBonusCallback(MGASClient.RESULT result, string text){
		if(result == MGASClient.RESULT.SUCCESS){
			string jsonStr = text;
			Debug.Log(string.Format("CBApiTimeBonusCollect => {0}", jsonStr));
			
			SimpleJSON.JSONNode node = SimpleJSON.JSON.Parse(jsonStr);
			if (null == node) return;
			
			Debug.Log("EQManager::ReceiveApi Node:" + node.ToString());
			
			// Only "00" acts, registering the bonus unless the key has been set meanwhile. The
			// other codes do nothing.
			string PROC_STAT = node["Result"]["PROC_STAT"].Value;
			switch(PROC_STAT)
			{
			case "00":
				if (PlayerPrefs.HasKey("timebonus")) return;
				int bonusType = node["List"]["BONUS_TYPE"].AsInt;
				int remainSec = node["List"]["REMAIN_SECOND"].AsInt;
				GameManager.Instance.RegisterTimeBonus(bonusType, remainSec);
				break;
			case "21": //사용가능시간아님
				break;
			case "22": //모든누적보너스사용중
				break;
			case "23": //보너스 사용 대기중
				break;
			default:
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
	/// Records the local and server totals, returns to the lobby, and stops every coroutine on this
	/// object.
	/// </summary>
	IEnumerator OnCloseInfo(object packet){
		MPSC_CONNECT_CLOSE_RES pck = packet as MPSC_CONNECT_CLOSE_RES;
		
		GlobalData.tGAccountMoney = GlobalData.g_lTotAccount;
		GlobalData.tSTAccountMoney = pck.n64TotalAccount;
		GlobalData.updateTopMoneyWithServerTotal();
		
		// 메뉴 닫아줌
		NetworkManager.instance.OnGotoCasinoLobby();
		base.StopAllCoroutines();
		yield break;
	}

	/// <summary>
	/// NetworkLock is released only after the 2 second wait.
	/// </summary>
	IEnumerator OnResBankrupt(object packet){
		MPSC_BANKRUPT pck = packet as MPSC_BANKRUPT;
		
		Debug.Log("OnResBankrupt dwBankruptSeatMark:"+pck.dwBankruptSeatMark);
		
		PopupManager.Instance.ShowBankup();
		PopupManager.Instance.ShowOffer();
		yield return new WaitForSeconds(2);
		NetworkLock = false;
		yield break;
	}
	
	public long JackpotMoney{
		get{
			return jackpotMoney;
		}
		set{
			this.jackpotMoney = value;
		}
	}

	IEnumerator OnResRStatusInfo(object packet){
		MPSC_R_STATUS_INFO pck = packet as MPSC_R_STATUS_INFO;
		// Status type 4 carries the jackpot amount. The jackpot guide is set up only once per
		// scene.
		if(pck.bType == 4){
			AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().OnJackpotRenew(pck.n64Data);
			if(!isJackpotGuideShow){
				PopupManager.Instance.initJackpotGuide( 0, null ,pck.n64Data, n64BetChip[3], this.n64BetChip);
				PopupManager.Instance.setJackPotGuideMyPos(objManager.betTabObjs.SelectedIndex);
				isJackpotGuideShow = true;
			}
			JackpotMoney = pck.n64Data;
		}
		NetworkLock = false;
		yield break;
	}

	/// <summary>
	/// Releases waitStageClear so that spinContinue can proceed.
	/// </summary>
	IEnumerator OnStageClear(object packet){
		isStageClear = true;
		yield break;
	}
	
	bool isJackpotGuideShow = false;
	long jackpotMoney = 0;
	
	/// <summary>
	/// Shows the count of free spins played and the total earned, then resets the count for the
	/// next run.
	/// </summary>
	IEnumerator OnExtraGameResult(object packet){
		MPSC_SL68_EXTRAGAME_RESULT pck=  packet as MPSC_SL68_EXTRAGAME_RESULT;
		
		objManager.showFreeSpinResult(bFreeSpinedCount, pck.n64TotalEarnMoney, freeSpinResultClose);
		bFreeSpinedCount = 0;
		NetworkLock = false;
		yield break;
	}

	GameObject msgPop;
	bool isLockCheck = false;
	/// <summary>
	/// Runs the level check only until it passes once. The first entry for this game type decides:
	/// if the player's level is below it, a popup leads back to the lobby and the chain stops.
	/// isLockCheck stays false in that case.
	/// </summary>
	public void freeSpinResultClose(){
		if(!isLockCheck){
			foreach(SimpleJSON.JSONNode i in N_GData.instance.gameOpenConditionByUserLv){
				if(i["gameType"].AsInt == LobbyManager.Instance.bGameType){
					if(GlobalData.g_bLevel < i["usrLv"].AsInt){
						msgPop = PopupManager.Instance.CreatePopup_Ok( string.Format(StringPack.STRING_EVENT_OUT_MSG, i["usrLv"].Value), onEventOutMsgClose, false);
						return;
					}
					break;
				}
			}
			isLockCheck = true;
		}
		N_AchieveManager.Instance.popNextAchieve();
	}

	public void bonusResultClose(){
		N_AchieveManager.Instance.popNextAchieve();
	}
	
	/// <summary>
	/// Destroys the popup, returns to the lobby, and stops all of this object's coroutines.
	/// </summary>
	public void onEventOutMsgClose(){
		Destroy(msgPop);
		NetworkManager.instance.OnGotoCasinoLobby();
		base.StopAllCoroutines();
	}
	
	/// <summary>
	/// Once the achievements run out, it shows any non-jackpot bonus result, then any remaining
	/// achievements, then the pending payment, then the bonus game. Only after all of these does it
	/// return to End, replay social info, show resultGainMoney and call spinContinue.
	/// </summary>
	public void OnAllAhieveOut(){
		objManager.setBetListLock();
		objManager.setAutoSpinListLabel();
		
		if( isBonusGameResult && !rillManager.isJackpot ){
			isBonusGameResult = false;
			objManager.showBonusResult(winchipUpdater.originalValue, bonusResultClose);
		}else if(N_AchieveManager.Instance.achieveCnt > 0){
			N_AchieveManager.Instance.popNextAchieve();
		}else if( paymentPacket != null ){
			gameStatus = eSLGameStatus.End;
			callOnePacketHandle(paymentPacket);
		}else if(rillManager.isBonusGame){
			rillManager.startBonusGame();
		}else{
			gameStatus = eSLGameStatus.End;
			if(socialPointPrePck != null){
				StartCoroutine(handlerTable[ typeof(MPSC_SL68_SOCIAL_INFO) ](socialPointPrePck));				
			}
			socialPointPrePck = null;
			winchipUpdater.setLabelLongWithOrigin(resultGainMoney);
			spinContinue();
		}
	}

	/// <summary>
	/// Packets the achievement manager does not handle come back here and go to their own handler.
	/// </summary>
	public void OnUnHandleAhieveOut(object pck){
		callOnePacketHandle(pck);
	}

	#endregion // gamePacket

}
