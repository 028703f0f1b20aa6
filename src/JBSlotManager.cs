/*
 * Runs the slot machine scene by exchanging packets with the game server and turning them into
 * reel, UI and money updates. Incoming packets go into queues through OnPacket and OnQuickPacket.
 * Each frame, Update starts a handler coroutine for at most one of them, chosen by runtime type
 * from handlerTable, and only while NetworkLock is false. Outgoing requests wait in
 * sendPacketQueue and go out one per frame once OnStartGame has allowed sending. A spin runs from
 * spin and sendSpinPacket to OnResResultInfo, then onSpinEnd and the achievement callbacks, and
 * back through spinContinue, which picks the next step from the shared state _espin,
 * bFreeSpin_Count, freeSpinGet, isStageClear and isAutoSpin.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class JBSlotManager : MonoBehaviour {
	
	/// <summary>
	/// Handlers are coroutines so they can wait, such as the timed waits in OnResBankrupt and
	/// OnBonusGameResult, before clearing NetworkLock.
	/// </summary>
	private delegate IEnumerator PacketHandler(object packet);
	/// <summary>
	/// Maps a packet's runtime type to its handler. It stays null until InitHandlerTable runs in
	/// Start, so dispatch before Start would throw.
	/// </summary>
	private Dictionary<System.Type, PacketHandler> handlerTable = null;
	/// <summary>
	/// While true, Update starts no queued handler. Handlers that must finish before the next
	/// packet runs set it at their start, because the code before a coroutine's first yield runs
	/// inside StartCoroutine.
	/// </summary>
	private bool networkLock= false;
	
	Queue<object> 				packetQueue = new Queue<object>(64);
	Queue<object> 				quickPacketQueue = new Queue<object>(64);	
	Queue<object> 				achieveQueue = new Queue<object>(64);
	
	/// <summary>
	/// Cleared when a spin request is queued and set again when its result arrives. OnStartGame
	/// uses it to spot a spin that had no result before a reconnect.
	/// </summary>
	private bool isResultRecived = true;
	
	/// <summary>
	/// Filled by addSendPackQueue and drained by Update one packet per frame, only while
	/// isCanSendPacket is true.
	/// </summary>
	Queue<HS_PK_HEADER>			sendPacketQueue = new Queue<HS_PK_HEADER>(64);
	
	private JBSlotObjManager objManager;
	public JBRillManager rillManager;
	public N_UITKTextNumUpdater winchipUpdater;
	
	private PanelTopUIMenu scrTopMenu;
	public GameObject nguiTopAnchor;
	
	public MPSC_SL_OPTION_INFO slotOptionInfo;
	
	private eSLGameStatus gameStatus = eSLGameStatus.End;
	
	private int changeAccountNum = 0;
	/// <summary>
	/// Copied from the start and result packets and sent with every spin request, so each request
	/// carries the ID from the latest server reply.
	/// </summary>
	public uint dwTableActionID;
	private int nSocialIndex = -1;
	private byte _bFreeSpin_Count;
	public eSpin _espin =eSpin.Normal;
	private int sentBetIndex;
	private bool _isStageClear;
	public byte bBonusStep = 0;
	public byte beansCount=0;
	public long savedMoney = 0;
	private bool isInited= false;
	private int _nowAutoSpinCnt=0;
	public tk2dTextMesh autoSpinCntTxt;
	private GameObject spinTimeMsgToast;
	private bool isAutoSpin = false;
	private byte bFreeSpinedCount=0;
	public bool isSpined = false;
	private long spinBetMoney =0;
	private byte freeSpinGet=0;
	public bool isBonusGameResult = false;
	private bool isCanSendPacket = false;
	private ushort wTimeForSocial = 0;
	private object paymentPacket;
	
	private long[] n64BetChip;
	
	public enum eSpin
	{
		Normal = 0,
		FreeSpin = 1,
	}
	
	/// <summary>
	/// Static, so any code can reach the scene's sound player once Awake has found it.
	/// </summary>
	public static N_SoundPlayer	sndPlayer = null;
	
	void InitHandlerTable(){
		// The guard makes repeat calls harmless; without it, Dictionary.Add would throw on the
		// second registration of a type.
		if(handlerTable != null)
			return;
		
		handlerTable = new Dictionary<System.Type, PacketHandler>();
		
		handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT), OnResChangeAccount);
		handlerTable.Add(typeof(MPSC_SL78_START_GAME), OnStartGame);
		handlerTable.Add(typeof(MPSC_SL78_TABLE_INFO), OnResTableInfo);
		handlerTable.Add(typeof(MPSC_SC_BETTING_CHIPS), OnResBettingChips);
		handlerTable.Add(typeof(MPSC_SL78_RESULT_INFO), OnResResultInfo);
		handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES), OnCloseInfo);
		
		handlerTable.Add(typeof(MPSC_BANKRUPT), OnResBankrupt);
		handlerTable.Add(typeof(MPSC_R_STATUS_INFO), OnResRStatusInfo);
		handlerTable.Add(typeof(MPSC_STAGE_CLEAR), OnStageClear);
		handlerTable.Add(typeof(MPSC_SEAT_INFO), OnResSeatInfo);
		handlerTable.Add(typeof(MPBT_MSG), OnSysMsg);
		handlerTable.Add(typeof(MPSC_SL78_EXTRAGAME_RESULT), OnExtraGameResult);
		handlerTable.Add (typeof (MPSC_SL78_BONUS_RESULT), OnBonusGameResult);
		handlerTable.Add (typeof (MPSC_QUEST_COMPLETE), OnResQuestComplete);
		
		handlerTable.Add(typeof(MPSC_SL_OPTION_INFO), OnUserLevelLimit);
	}
	
	private bool NetworkLock {
		get { return networkLock; }
		set { networkLock = value; }
	}
	
	void Awake(){
		// Finds objManager on this same GameObject, but finds the reel manager and sound player
		// anywhere in the scene.
		GlobalData.g_iMyUserNo = DataHelper.Instance().Find<UserNo>().userNo;
		
		objManager = GetComponent<JBSlotObjManager>();
		rillManager = FindObjectOfType(typeof(JBRillManager)) as JBRillManager;
		sndPlayer = FindObjectOfType(typeof(N_SoundPlayer)) as N_SoundPlayer;
		
		if(!N_Utils.is4x3Resolution()){
		}
	}
	
	// Use this for initialization
	void Start () {
		// Resets the time scale to normal speed in case an earlier scene changed it.
		Time.timeScale = 1;
		AudioManager.Instance.SetBGM(3 , false);
		SceneManager.Instance.SetSceneObject(gameObject);
		
		InitHandlerTable();
		
		N_AchieveManager.Instance.initAchieveManager();
		// These two callbacks carry the spin flow on after achievements are shown: OnAllAhieveOut
		// continues to the next spin, and OnUnHandleAhieveOut hands a packet back to the handler
		// table.
		N_AchieveManager.Instance.achieveAllOutCallBack = OnAllAhieveOut;
		N_AchieveManager.Instance.unHandleAchieveOutCallBack = OnUnHandleAhieveOut;
		
		// -1 is Unity's SleepTimeout.NeverSleep, so the screen stays on during play.
		Screen.sleepTimeout = -1;
		
		// Moves the shared top menu under this scene's anchor before it is initialised with this
		// GameObject.
		AssignManager.Instance.goPanelTopMenu.transform.parent = nguiTopAnchor.transform;
		scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
		scrTopMenu.Init(gameObject);
		
		PopupManager.Instance.ClearLoading();
	}
	
	/// <summary>
	/// Stores the option limits, then refreshes the bet list lock and auto-spin labels from them.
	/// It does not clear NetworkLock.
	/// </summary>
	IEnumerator OnUserLevelLimit(object packet){
		Debug.LogWarning("OnUserLevelLimit");
		slotOptionInfo = packet as MPSC_SL_OPTION_INFO;
		
		objManager.setBetListLock();
		objManager.setAutoSpinListLabel();
		
		yield break;
	}
	
	IEnumerator OnResChangeAccount(object packet){
		MPSC_CHANGE_ACCOUNT pck = packet as MPSC_CHANGE_ACCOUNT;
		
		// The packet carries deltas, which are added to the running totals, not absolute values.
		GlobalData.userTotalAccount += pck.n64DBAccount;
		GlobalData.userTotalPlayingAccount += pck.n64InplayMoney;
		GlobalData.updateTopMenuMoney();
		
		Debug.Log(this.changeAccountNum++ +  " OnResChangeAccount " + pck.n64DBAccount + " " + pck.n64InplayMoney);
		
		NetworkLock = false;
		yield break;
	}
	
	/// <summary>
	/// Every change, including ++, -- and +=, goes through the setter, so objManager.freeSpinCnt
	/// always matches the count.
	/// </summary>
	public byte bFreeSpin_Count
	{
		get{
			return _bFreeSpin_Count;
		}
		set
		{
			_bFreeSpin_Count = value;
			objManager.freeSpinCnt = bFreeSpin_Count;
		}
	}
	
	bool isStageClear
	{
		get{
			return _isStageClear;	
		}
		set{
			_isStageClear = value;
		}
	}
	
	/// <summary>
	/// Runs on the first start and again after every reconnect, but the table setup below runs only
	/// the first time.
	/// </summary>
	IEnumerator OnStartGame(object packet){
		MPSC_SL78_START_GAME pck = packet as MPSC_SL78_START_GAME;
		
		// A reconnect while a spin request is still waiting for its result asks NetworkManager to
		// connect to the current game again.
		if(!isResultRecived && isInited)
		{
			NetworkManager.instance.tryConnectToNowGame(true);
		}
		
		// Set on every start, so sending resumes after OnGameServerDisConnected had stopped it.
		isCanSendPacket =true;
		
		if(isInited)
			yield break;
		
		isInited = true;
		
		dwTableActionID = pck.dwTableActionID;
		
		bFreeSpin_Count = pck.bFreeSpinCnt;
		
		objManager.setBetChipCurrent(pck.dwBetMoney);
		sentBetIndex = objManager.betTabObjs.SelectedIndex;
		
		beansCount = pck.bBeansCount;
		savedMoney = pck.n64ReserveMoney;
		
		objManager.setBonusSpinInitGage(beansCount);
		objManager.setSavedMoney(savedMoney);
		objManager.setBeansCount(beansCount);
		
		addUserTutoArrow();
		
		Debug.Log("pck.bBonus  " + pck.bBonus);
		Debug.Log("OnStartGame bFreeSpin_Count " + bFreeSpin_Count);
		
		// Starts as cleared so the first spinContinue can go ahead without waiting for a
		// stage-clear packet.
		isStageClear = true;
		
		if(pck.bBonus > 0)
			rillManager.isBonusGame = true;
		
		Debug.LogWarning("OnStartGame pck.bBonus : " + pck.bBonus);
		Debug.LogWarning("OnStartGame pck.Beans : " + pck.bBeansCount);
		
		if(rillManager.isBonusGame )
		{
			bBonusStep = pck.bBonus;
			rillManager.showScatterSpin(false);
		}
		else
		{
			spinContinue();
		}
		
		NetworkLock = false;
	}
	
	/// <summary>
	/// Checks the flag once per frame until OnStageClear sets it, then continues the spin flow.
	/// </summary>
	IEnumerator waitStageClear(){
		while(!isStageClear){
			yield return 0;
		}
		
		spinContinue();
	}
	
	/// <summary>
	/// Waits 4 seconds so the free-spin award message can show before the next spin.
	/// </summary>
	IEnumerator spinInterval(){
		yield return new WaitForSeconds(4.0f);
		
		spinBetMoney = objManager.getBetChip();
		spin();
	}
	
	public void spinDirect(){
		spinBetMoney = objManager.getBetChip();
		spin();
	}
	
	/// <summary>
	/// Chooses what happens after a spin or a mode change. The order matters: an active or pending
	/// bonus game stops it first, and an uncleared stage defers it. A held bankrupt packet is
	/// handled only after that, and then the free-spin, auto-spin or idle branch is chosen.
	/// </summary>
	private void spinContinue(){
		Debug.Log("spinContinue ");
		
		if(rillManager.isBonusActived)
			return;
		
		if(rillManager.isBonusGame){
			rillManager.showScatterSpin(false);
			return;
		}
		
		if(!isStageClear){
			StartCoroutine(waitStageClear());
			return;
		}
		
		// OnPacket holds back MPSC_BANKRUPT and keeps only the latest one, so the bankrupt popup
		// shows only between spins.
		if(bankrupPck != null)
		{
			callOnePacketHandle(bankrupPck);
			bankrupPck = null;
		}
		
		if(bFreeSpin_Count > 0 || freeSpinGet >0 ){
			objManager.closeTabs();
			objManager.betBt.SetActive(false);
			
			// On entering free-spin mode the first call only switches the UI and does not spin.
			// Later calls spin, or first show newly won spins.
			if(_espin != eSpin.FreeSpin){
				_espin = eSpin.FreeSpin;
				objManager.showFreespinMode();
			}
			else{
				if(freeSpinGet >0){
					StartCoroutine(showScatterInterval());
				}else
				{
					spinBetMoney = objManager.getBetChip();
					spin();
				}
				
			}
		}
		else{
			
			addUserTutoArrow();
			objManager.setSpinBt(0);
			
			// Leaving free-spin mode restores the normal UI without spinning. Only a call made
			// already in normal mode runs auto-spin.
			if(_espin != eSpin.Normal){
				_espin = eSpin.Normal;
				objManager.changeToUIMode(false);
			}
			else{
				checkAutoSpin();
			}
		}
		
		if(_espin != eSpin.FreeSpin){
			objManager.setLineBetLabels(-1);
		}
	}
	
	/// <summary>
	/// Adds the newly won spins to the count after 3 seconds, then spins 4 seconds later.
	/// freeSpinGet is cleared at once, so spinContinue does not show the same award twice.
	/// </summary>
	IEnumerator showScatterInterval(){
		
		yield return new  WaitForSeconds(3f);
		
		objManager.showYouHaveFreeSpin(freeSpinGet);
		
		bFreeSpin_Count += freeSpinGet;
		
		StartCoroutine(spinInterval());
		
		freeSpinGet = 0;
	}
	
	/// <summary>
	/// The count is decremented before each spin, and auto-spin is turned off after the spin that
	/// reaches 0.
	/// </summary>
	public void checkAutoSpin()
	{
		if(isAutoSpin)
		{
			nowAutoSpinCnt --;
			
			spinBetMoney = objManager.getBetChip();
			spin();
			
			if(nowAutoSpinCnt <= 0){
				setAutoSpin(false);
			}
		}
		else
		{
			objManager.betBt.SetActive(true);		
		}
	}
	
	public void showAutoSpinList(){
		if(!isStageClear)
			return;
		
		sndPlayer.playSound(0);
		objManager.autoSpinList.SetActive(true);
	}
	
	public void selectAutoSpin(tk2dUIItem p_item){
		// Takes the list index from the item's name, so "autoSpin2" selects autoSpinCnts[2]. A
		// name with any other suffix makes int.Parse throw.
		int id = int.Parse(p_item.name.Replace("autoSpin" ,""));
		setAutoSpin(true , objManager.autoSpinCnts[id]);
		objManager.autoSpinList.SetActive(false);
	}
	
	/// <summary>
	/// Choosing 10 while idle spins once at once, leaving 9. checkAutoSpin then spins at 8, 7 and
	/// so on down to 0, which makes 10 spins in all. If a spin is running or free spins remain,
	/// only the count is set, and spinContinue starts the spins later.
	/// </summary>
	private void setAutoSpin(bool p_isAuto , int p_autoSpinCnt = 0){
		
		if(p_isAuto){
			isAutoSpin = true;
			objManager.setAutoSpin(1);
			nowAutoSpinCnt = p_autoSpinCnt;
			
			if(gameStatus == eSLGameStatus.End && bFreeSpin_Count == 0 ){
				objManager.betBt.SetActive(false);
				nowAutoSpinCnt --;
				spinBetMoney = objManager.getBetChip();
				spin();
				if(nowAutoSpinCnt <= 0){
					setAutoSpin(false);
				}
			}
		}else{
			nowAutoSpinCnt = 0;
			
			objManager.setAutoSpin(0);
			isAutoSpin = false;
		}
	}
	
	public void autoSpinOff(){
		sndPlayer.playSound(0);
		setAutoSpin(false);
	}
	
	/// <summary>
	/// The setter keeps the on-screen counter in step with every change.
	/// </summary>
	private int nowAutoSpinCnt{
		get{
			return _nowAutoSpinCnt;
		}
		
		set{
			_nowAutoSpinCnt = value;
			autoSpinCntTxt.text = _nowAutoSpinCnt.ToString();
		}
	}
	
	public void spin(){
		// Clears the win label to 0 before the new spin. OnAllAhieveOut writes the new win back
		// later.
		winchipUpdater.setLabelLongWithOrigin(0);
		
		gameStatus = eSLGameStatus.Spin;
		
		StartCoroutine(sendSpinPacket());
	}
	
	void OnDestroy(){
		if(spinTimeMsgToast != null)
			GameObject.Destroy(spinTimeMsgToast);
	}
	
	/// <summary>
	/// Shows the network-condition toast if no result has arrived 10 seconds after the spin. It is
	/// started by name so stopSpinTimeToast can stop it by name.
	/// </summary>
	IEnumerator spinTimeCheck(){
		if(spinTimeMsgToast != null)
			GameObject.Destroy(spinTimeMsgToast);
		
		yield return new WaitForSeconds(10f);
		spinTimeMsgToast = PopupManager.Instance.showToastMsg(StringPack.STRING_CHECK_NET_CONDITION , 10000f, 1000);
	}
	
	public void startSpinTimeToast(){
		stopSpinTimeToast();
		
		StartCoroutine("spinTimeCheck");
	}
	
	private void stopSpinTimeToast(){
		StopCoroutine("spinTimeCheck");
		
		if(spinTimeMsgToast != null)
			spinTimeMsgToast.SendMessage("setFadeTime", 0, SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// isSpined blocks a second request until onSpinEnd clears it, so repeated clicks or auto-spin
	/// calls during a spin send nothing.
	/// </summary>
	public IEnumerator sendSpinPacket()
	{
		if (N_GData.instance.isGameQuiting) yield break;
		if (isSpined) yield break;
		
		MPCS_SL78_SELECT_REQ selectResPck = new MPCS_SL78_SELECT_REQ();
		selectResPck.HWord = FPPacketSL78.HPD_SL78;
		selectResPck.LWord = FPPacketSL78.MPCS_SL78_SELECT_REQ_TAG;
		
		Debug.Log("MPCS_SL78_SELECT_REQ sendSpinPacket ");
		
		startSpinTimeToast();
		PopupManager.Instance.hideJackpotGuide();
		
		long checkMoney = GlobalData.g_lGameMoney;
		
		switch(_espin){
		case eSpin.Normal:
			objManager.setLineBetLabels(spinBetMoney);
			
			sndPlayer.playBGM(1);
			deleteTutoArrow();
			
			objManager.setSpinBt(1);
			sentBetIndex = objManager.betTabObjs.SelectedIndex;
			
			selectResPck.dwBetMoney = (uint)spinBetMoney;
			selectResPck.bActionType = 0;
			
			lastBetMoney = spinBetMoney;
			
			// The whole stake is bet times the number of selected lines. With 1000 money, a bet of
			// 50 and 25 lines, the result is -250, so the spin is refused.
			checkMoney -= spinBetMoney * objManager.getSelectedLine();
			
			if(checkMoney < 0){
				Debug.LogWarning("Error not Money");
				
				
				stopSpinTimeToast();
				
				// The store offer shows only when a bet tab other than the first is selected.
				if(sentBetIndex != 0)
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_STORE_GETCHIP, PopupManager.Instance.ShowStore , false);
				
				// Undoes the state spin had set: status back to End, auto-spin stopped and the bet
				// button shown again.
				gameStatus = eSLGameStatus.End;
				
				nowAutoSpinCnt = 0;
				
				objManager.setSpinBt(0);
				objManager.betBt.SetActive(true);
				
				isAutoSpin = false;
				
				yield break;
			}
			
			GlobalData.g_lFPPoint += spinBetMoney * objManager.getSelectedLine();
			
			AssignManager.Instance.gameLVTopUI.gamePoint +=  spinBetMoney * objManager.getSelectedLine();
			scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
			
			Debug.Log("spinBetMoney " + spinBetMoney);
			
			// The stake is taken from local money and points at once, before the server confirms
			// the result.
			GlobalData.SetUserGameMoney(checkMoney);			
			break;
		case eSpin.FreeSpin:	// Free Spin
			// A free-spin request with no spins left is not sent. The client asks for a reconnect
			// so that OnStartGame can resync the count.
			if (bFreeSpin_Count == 0) {
				// Not FreeSpin... Reconnect Packet requested
				NetworkManager.instance.tryConnectToNowGame(true);
				yield break;
			}
			
			sndPlayer.playBGM(2);
			
			bFreeSpinedCount ++;
			// The count drops before the result arrives. setFreeSpinGet compares the server's
			// count with this lowered value.
			bFreeSpin_Count --;
			objManager.setSpinBt(5);
			
			selectResPck.dwBetMoney = (uint)objManager.getBetChip();
			// Free spins send bActionType 1 and the current bet chip. No local money is taken,
			// unlike in the normal branch.
			selectResPck.bActionType = 1;
			
			lastBetMoney = objManager.getBetChip();
			
			break;
		}
		
		rillManager.startRoll();
		
		scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(GlobalData.g_lTotAccount, 0.5f);
		
		selectResPck.dwTableActionID = dwTableActionID;
		selectResPck.wKeyIndex = 0;
		selectResPck.bRelay = 0;
		selectResPck.bPacketType = 0;
		
		addSendPackQueue(selectResPck);
		
		// A spin is now waiting. OnStartGame reads this flag after a reconnect.
		isResultRecived = false;
		
		isSpined = true;
		yield return 0;
	}
	
	public void spinClick(){
		if(isAutoSpin)
			return;
		
		if(_espin != eSpin.Normal)
			return;
		
		objManager.betBt.SetActive(false);
		deleteTutoArrow();
		
		spinBetMoney = objManager.getBetChip();
		
		spin();
	}
	
	public void maxBetClick(){
		if( isAutoSpin )
			return;
		
		if(_espin != eSpin.Normal)
			return;
		
		spinBetMoney = objManager.getMaxBetChip();
		
		spin();
	}
	
	IEnumerator OnResQuestComplete (object packet)
	{
		MPSC_QUEST_COMPLETE pck = packet as MPSC_QUEST_COMPLETE;
		
		Debug.Log ("Quest Complete Packet : " + pck.wQuestInx);
		QuestManager.Instance.RegisterCompleteQuest (pck.wQuestInx);
		QuestManager.Instance.CheckShowCompleteQuest ();
		
		NetworkLock = false;
		yield break;
	}
	
	private static MGASClient.MGASSetParam mgasParam;
	private static Dictionary<string, int> mgasKeyTable;
	
	private IEnumerator popNextInterval(float p_time){
		yield return new  WaitForSeconds(p_time);
		
		N_AchieveManager.Instance.popNextAchieve();
	}
	
	/// <summary>
	/// The parameter hides the field of the same name, so this dequeues from whichever queue is
	/// passed in, such as achieveQueue. It starts at most one handler, and a packet of a type not
	/// in the table is dropped.
	/// </summary>
	public void popPacketQueue(Queue<object> packetQueue){
		lock (packetQueue){
			var tmpData = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;
			
			if(tmpData != null ){
				Type packetType = tmpData.GetType();
				
				if (handlerTable.ContainsKey(packetType))
				{
					StartCoroutine(handlerTable[packetType].Invoke(tmpData));
				}
			}
		}
	}
	
	/// <summary>
	/// Starts the handler at once, without the queues and without checking NetworkLock. Types not
	/// in the table are ignored.
	/// </summary>
	public void callOnePacketHandle(object p_packet){
		Type packetType = p_packet.GetType();
		
		if (handlerTable.ContainsKey(packetType))
		{
			StartCoroutine(handlerTable[packetType].Invoke(p_packet));
		}
	}
	
	/// <summary>
	/// Order of precedence: queued achievements first, then a held payment packet, then the next
	/// spin.
	/// </summary>
	public void popNextAchieveQueue(){
		if(achieveQueue.Count > 0){
			popPacketQueue(achieveQueue);
		}else if(paymentPacket != null){
			gameStatus = eSLGameStatus.End;
			
			callOnePacketHandle(paymentPacket);
		}else{
			gameStatus = eSLGameStatus.End;
			spinContinue();
		}
	}
	
	/// <summary>
	/// Achievement and extra-game results go to the achievement manager, and bankrupt packets are
	/// held for spinContinue. Everything else waits in packetQueue for Update.
	/// </summary>
	public void OnPacket (object pck)
	{
		Type packetType = pck.GetType ();
		
		Debug.LogWarning("OnPacket ####### " + packetType.ToString());
		
		if ((typeof (MPSC_ACHIEVE_INFO) == packetType)) {
			N_AchieveManager.Instance.addAchieve(pck);
		} else if ((typeof (MPSC_SL78_EXTRAGAME_RESULT) == packetType)) {
			N_AchieveManager.Instance.addAchieve(pck);
		} else if((typeof(MPSC_BANKRUPT) == packetType)){
			bankrupPck = pck;
		} else{
			lock (packetQueue){
				packetQueue.Enqueue (pck);
			}
		}
	}
	
	public void OnQuickPacket (object pck)
	{
		lock (quickPacketQueue){
			quickPacketQueue.Enqueue (pck);
		}
	}
	
	/// <summary>
	/// Stops Update from sending queued requests until the next OnStartGame. Queued requests stay
	/// in the queue.
	/// </summary>
	public void OnGameServerDisConnected ()
	{
		N_GData.instance.isPreSceneLobby = false;
		isCanSendPacket = false;
		
		Debug.Log ("OnGameServerDisConnected");
	}
	
	public void addSendPackQueue(HS_PK_HEADER sendPck){
		if(sendPck != null){
			lock(sendPacketQueue){
				sendPacketQueue.Enqueue (sendPck);
			}
		}
	}
	
	/// <summary>
	/// Sends at most one queued request per frame. It then handles at most one incoming packet, and
	/// only while unlocked.
	/// </summary>
	void Update ()
	{
		if (NetworkManager.instance != null) {
			NetworkManager.instance.PopPacket ();
		}
		
		lock (sendPacketQueue) {
			if(isCanSendPacket){
				var tmpSendData = sendPacketQueue.Count > 0 ? sendPacketQueue.Dequeue () : null;
				if (tmpSendData != null) {
					NetworkManager.SendPacketToGame (tmpSendData);
				}
			}
		}
		
		
		// A dequeued quick packet uses up this frame's slot even if its type has no handler.
		// packetQueue is only served on frames when the quick queue is empty.
		if (!NetworkLock) {
			lock (quickPacketQueue){
				var qdata = quickPacketQueue.Count > 0 ? quickPacketQueue.Dequeue () : null;
				if (qdata != null) {
					Type packetType = qdata.GetType ();
					
					if (handlerTable.ContainsKey (packetType)) {
						
						String logMsg = "Quick Packet Queue Deque! " + packetType.Name;
						
						Debug.Log (logMsg);
						
						StartCoroutine (handlerTable [packetType].Invoke (qdata));
					}
					
					return;
				}
			}
			
			lock (packetQueue)
			{
				var tmpData = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;
				
				if(tmpData == null){
					return;
				}
				
				Type packetType = tmpData.GetType ();
				
				if (handlerTable.ContainsKey (packetType)) {
					
					String logMsg = "Packet Queue Deque! " + packetType.Name;
					
					Debug.Log (logMsg);
					
					StartCoroutine (handlerTable [packetType].Invoke (tmpData));
				} else {
					Debug.Log ("Received Game Packet, but Not handled. " + tmpData.GetType ().Name);
				}
			}
		}
	}
	
	public void showCointEffect(long p_gainMoney)
	{
		// A win of zero or less shows no coin effect.
		if(p_gainMoney <= 0)
			return;
		
		CPopupManager.Instance.showEarnMoneyCoinEff(p_gainMoney, 0 , objManager.getTotalBet());
	}
	public void setEarnMoney(){
		
	}
	
	/// <summary>
	/// Decrements wTimeForSocial once a second until the coroutine is stopped.
	/// </summary>
	IEnumerator timerMinus(){
		while (true){
			yield return new WaitForSeconds(1f);
			
			wTimeForSocial --;
		}
	}
	
	
	IEnumerator OnSysMsg (object packet)
	{
		MPBT_MSG pck = packet as MPBT_MSG;
		
		// Type 6 messages carry an emoticon. The resolved sprite index is only stored in a local.
		if(pck.bType == 6)
		{
			Debug.Log("Robin Emoticon ________________________________________ : " + pck.pMsg);
			int sprName = GameManager.Instance.GetEmoticonName(pck.pMsg);
		}
		yield break;
	}
	
	public void OnClickEmoticon()
	{
		sndPlayer.playSound(0);
		PopupManager.Instance.ShowEmoticon();
	}
	
	public void socialResultPopClose(){
		objManager.setSavedMoney (0);
		
		long[] n64BetArray = new long[20];
		
		nSocialIndex = -1;
		
		if(gameStatus == eSLGameStatus.End)
			N_AchieveManager.Instance.popNextAchieve();
	}
	
	IEnumerator OnResSeatInfo (object packet)
	{
		MPSC_SEAT_INFO pck = packet as MPSC_SEAT_INFO;
		GlobalData.g_bMySeat = pck.cSeat;
		
		yield break;
	}
	
	IEnumerator OnResSitDown (object packet)
	{
		MPSC_SEAT_DOWN3 pck = packet as MPSC_SEAT_DOWN3;
		
		yield break;
	}
	
	IEnumerator OnPointPayment(object packet){
		// The payment is kept for later if a spin, achievements or a UI change is still running.
		// popNextAchieveQueue and OnAllAhieveOut dispatch it once play is idle.
		if(gameStatus == eSLGameStatus.End && achieveQueue.Count == 0 && !objManager.isUIChanging)
			paymentPacket = null;
		else
			paymentPacket = packet;
		
		networkLock = false;
		yield break;
	}
	
	IEnumerator OnResTableInfo (object packet)
	{
		MPSC_SL78_TABLE_INFO pck = packet as MPSC_SL78_TABLE_INFO;
		
		// Sets the account outright and resets the in-play amount. OnResChangeAccount then adds
		// deltas to these values.
		GlobalData.userTotalAccount = pck.n64DBAccount;
		
		GlobalData.userTotalPlayingAccount = 0;
		
		nSocialIndex = -1;
		
		Debug.Log("nSocialIndex OnResTableInfo " + nSocialIndex + " DBAccount = " + pck.n64DBAccount);
		
		
		// Kept because OnResRStatusInfo reads n64BetChip[3] for the jackpot guide, so this must
		// arrive first and hold at least four chips.
		n64BetChip = pck.n64BetChip;
		
		Debug.LogWarning("OnResTableInfo() - n64BetChip : " + pck.n64BetChip);
		
		objManager.setBetChips(pck.n64BetChip);
		objManager.paytableInfo = pck.rPayTable;
		
		// After a reconnect it waits one frame before updating the money display.
		if(isInited){
			yield return 0;
		}
		
		GlobalData.updateTopMenuMoney ();
		
		AndroidManager.Instance.sendBuyPacket();
		
		gameStatus = eSLGameStatus.End;
		NetworkLock = false;
	}
	
	IEnumerator OnResBettingChips (object packet)
	{
		MPSC_SC_BETTING_CHIPS pck = packet as MPSC_SC_BETTING_CHIPS;
		
		objManager.setBetChips(pck.n64BetChip);
		
		NetworkLock = false;
		yield break;
	}
	
	/// <summary>
	/// Works out the free spins won by this result. If the local count is 3 and the server reports
	/// 8, then 5 were won and are added later by showScatterInterval. If the local count is 0, the
	/// server's count is taken directly and no award message is queued.
	/// </summary>
	private void setFreeSpinGet(byte p_freeSpinCnt){
		freeSpinGet = 0;
		
		freeSpinGet = (byte)(p_freeSpinCnt -  bFreeSpin_Count);
		
		if(bFreeSpin_Count <= 0)
		{
			freeSpinGet = 0;
			bFreeSpin_Count = p_freeSpinCnt;
		}
	}
	
	private long resultGainMoney = 0;
	private byte bWinningMode;
	public long lastBetMoney;
	
	IEnumerator OnResResultInfo (object packet)
	{
		// Stops the network-condition toast. The game-level animation plays once every
		// gameResultShowCnt results, and then the counter starts again.
		stopSpinTimeToast();
		AssignManager.Instance.gameLVTopUI.gameResultCnt += 1;
		if (AssignManager.Instance.gameLVTopUI.gameResultCnt>=AssignManager.Instance.gameLVTopUI.gameResultShowCnt)
		{
			AssignManager.Instance.gameLVTopUI.showAni();
			AssignManager.Instance.gameLVTopUI.gameResultCnt=0;
		}
		
		MPSC_SL78_RESULT_INFO pck = packet as MPSC_SL78_RESULT_INFO;
		
		resultGainMoney = pck.n64GainMoney;
		
		beansCount = pck.bBeansCount;
		savedMoney = pck.n64ReserveMoney;
		
		// Blocks spinContinue until an MPSC_STAGE_CLEAR packet arrives.
		isStageClear = false;
		
		isResultRecived = true;
		// Spin mode 2 ends the spin at once. Any other mode updates free spins and passes the
		// result to the reels to animate.
		if(pck.bSpinMode == 2) { 
			onSpinEnd();
		}else{
			setFreeSpinGet(pck.bFreeSpin_Count);
			
			rillManager.setResult(pck);
		}
		
		dwTableActionID = pck.dwTableActionID;
		
		Debug.Log("pck.bFreeSpin_Count " + pck.bFreeSpin_Count);
		Debug.Log("bFreeSpin_Count " + bFreeSpin_Count);
		
		NetworkLock = false;
		yield break;
	}
	
	public void clickSkip(){
		skipBt.SetActive(false);
		rillManager.skip();
	}
	
	public void clickStopBt(){
		stopBt.SetActive(false);
		rillManager.rillStop();
		
	}
	
	/// <summary>
	/// Asks for the time bonus only while PlayerPrefs has no "timebonus" key. The parameter
	/// callback returns false, so no call is made, when the user number is 0 or the login token is
	/// empty.
	/// </summary>
	public void onSpinEnd(){
		
		if( !PlayerPrefs.HasKey( "timebonus" ) )
		{
			AndroidManager.Instance.mgasclient.Enq( MGASClient.MGASElement.Create()
			                                       .SetController( "/TimeBonus" )
			                                       .SetParam( new MGASClient.MGASSetParam( el =>
			                                                                              {
				if( GlobalData.g_iUSN == 0 || string.IsNullOrEmpty( GlobalData.g_strLoginToken ) ) return false;
				
				el.AddURiParam( GlobalData.g_iUSN )
					.AddURiParam( GlobalData.g_strLoginToken )
						.AddURiParam( 0 );
				
				return true;
			} ) ) // MGASSetParam.MGASSetParam end
			                                       .SetCallback( ApiTimeBonusCallback )
			                                       ); // mgasclient.Enq end
		}
		AssignManager.Instance.gameLVTopUI.updateGage();
		scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
		
		// Clearing isSpined allows the next sendSpinPacket. The spin continues through the
		// achievement callbacks, not directly.
		isSpined = false;
		objManager.setSpinBt(1);
		
		N_AchieveManager.Instance.totalBet = objManager.getTotalBet();
		N_AchieveManager.Instance.popNextAchieve();
	}
	
	void ApiTimeBonusCallback( MGASClient.RESULT result, string text ){
		if( result == MGASClient.RESULT.SUCCESS ){
			string strRecvData = text;
			
			Debug.Log( string.Format( "CBApiTimeBonusCollect => {0}" , strRecvData ) );
			
			SimpleJSON.JSONNode node = SimpleJSON.JSON.Parse( strRecvData );
			
			if( node == null )
				return;
			
			Debug.Log( "EQManager::ReceiveApi Node:" + node.ToString() );
			
			// Only PROC_STAT "00" registers a bonus, using BONUS_TYPE and REMAIN_SECOND. It is
			// skipped if the key appeared while the request was pending. All other codes are
			// ignored.
			switch ( node[ "Result" ][ "PROC_STAT" ].Value ){
			case "00" :
				if( PlayerPrefs.HasKey( "timebonus" ) )
					return;
				
				int bonusType = node[ "List" ][ "BONUS_TYPE" ].AsInt;
				int remainSecond = node[ "List" ][ "REMAIN_SECOND" ].AsInt;
				GameManager.Instance.RegisterTimeBonus( bonusType, remainSecond );
				
				break;
			case "21" :
				break;
			case "22" :
				break;
			case "23" :
				break;
			default :
				break;
			}
			
		}else{
			FailedCBApiTimeBonus();
		}
	}
	
	void FailedCBApiTimeBonus(){
		Debug.Log("FailedCBApiTimeBonusInfo");
	}
	
	IEnumerator OnCloseInfo (object packet)
	{
		MPSC_CONNECT_CLOSE_RES pck = packet as MPSC_CONNECT_CLOSE_RES;
		
		// Keeps the client's total and the server's total apart so that
		// updateTopMoneyWithServerTotal can use both.
		GlobalData.tGAccountMoney = GlobalData.g_lTotAccount;
		GlobalData.tSTAccountMoney = pck.n64TotalAccount;
		GlobalData.updateTopMoneyWithServerTotal();
		
		NetworkManager.instance.OnGotoCasinoLobby();
		// Stops every coroutine on this component, including any pending spin or bonus timers,
		// before the scene changes.
		StopAllCoroutines();
		yield break;
	}
	
	IEnumerator OnResBankrupt (object packet)
	{
		// Holds dispatch for 2 seconds while the bankrupt and offer popups open.
		NetworkLock = true;
		MPSC_BANKRUPT pck = packet as MPSC_BANKRUPT;
		Debug.Log ("OnResBankrupt dwBankruptSeatMark:" + pck.dwBankruptSeatMark);
		PopupManager.Instance.ShowBankup ();
		PopupManager.Instance.ShowOffer ();
		yield return new WaitForSeconds (2f);
		NetworkLock = false;
		yield break;
	}
	
	IEnumerator OnResRStatusInfo (object packet)
	{
		MPSC_R_STATUS_INFO pck = packet as MPSC_R_STATUS_INFO;
		
		// Type 4 carries the jackpot amount. The guide is set up only once per instance, at the
		// currently selected bet tab.
		if(pck.bType == 4){
			AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu> ().OnJackpotRenew (pck.n64Data);
			
			if(!isJackpotGuideShow){
				PopupManager.Instance.initJackpotGuide(0 , null , pck.n64Data , n64BetChip[3] , n64BetChip);
				
				PopupManager.Instance.setJackPotGuideMyPos( objManager.betTabObjs.SelectedIndex );
				
				isJackpotGuideShow = true;
			}
			
			JackpotMoney = pck.n64Data;
		}
		NetworkLock = false;
		yield break;
	}
	
	public long JackpotMoney
	{
		get{
			return jackpotMoney;
		}
		set{
			this.jackpotMoney = value;
		}
	}
	
	IEnumerator OnStageClear(object packet){
		isStageClear = true;
		yield break;
	}
	
	private long jackpotMoney =0;
	
	public JBBonusGame bonusGame;
	/// <summary>
	/// OnPacket sends this type to the achievement manager, not to packetQueue. Type 1 ends free
	/// spins and shows how many were played. Type 2 shows the bonus total unless a big win is
	/// pending. Any other type closes at once.
	/// </summary>
	IEnumerator OnExtraGameResult (object packet)
	{
		MPSC_SL78_EXTRAGAME_RESULT pck = packet as MPSC_SL78_EXTRAGAME_RESULT;
		
		Debug.Log("MPSC_SL78_EXTRAGAME_RESULT pck.bType " + pck.bType);
		
		if(pck.bType == 1) {
			rillManager.changeEndFreeSpinMode();
			
			yield return new WaitForSeconds(1.5f);
			
			objManager.showFreeSpinResult(bFreeSpinedCount , pck.n64TotalEarnMoney , freeSpinResultClose);
			
			// Reset so the next free-spin round counts from zero.
			bFreeSpinedCount = 0;
		}else if(pck.bType == 2){
			if(!N_AchieveManager.Instance.isHasBigWin()){
				showCointEffect(pck.n64TotalEarnMoney);
				
				objManager.showBonusResult ( pck.n64TotalEarnMoney , freeSpinResultClose);
				
				objManager.setSpinBt(0);
				objManager.autoSpinBts[0].transform.GetComponent<BoxCollider>().enabled = true;
				
				objManager.betBt.SetActive(true);
			}
		}
		else{
			freeSpinResultClose();
		}
		
		NetworkLock = false;
	}
	
	IEnumerator OnBonusGameResult (object packet)
	{
		// Holds dispatch for the 8.2 second wait, so no other packet runs before the bonus game
		// gets its result.
		NetworkLock = true;
		MPSC_SL78_BONUS_RESULT pck = packet as MPSC_SL78_BONUS_RESULT;
		Debug.LogWarning("OnBonusGameResult : " + pck);
		scrTopMenu.TopUIHide (true);
		objManager.setBonusSpinInitGage(0);
		
		yield return new WaitForSeconds(8.2f);
		bonusGame.gameObject.SetActive(true);
		bonusGame.setResult(pck);
		NetworkLock = false;
	}
	
	public void freeSpinResultClose(){
		
		// Runs the level check once. The first row for the current game type decides. If the
		// player's level is below that row's usrLv, the popup leads to the lobby and isLockCheck
		// stays false. In that case no achievement is popped.
		if(!isLockCheck){
			foreach (var row in N_GData.instance.gameOpenConditionByUserLv) {
				if (row ["gameType"].AsInt == LobbyManager.Instance.bGameType) {
					if (GlobalData.g_bLevel < row ["usrLv"].AsInt){
						msgPop = PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.STRING_EVENT_OUT_MSG, row ["usrLv"].Value),onEventOutMsgClose , false);
						return;
						
					}
					break;
				}
			}
			isLockCheck = true;
		}
		
		N_AchieveManager.Instance.popNextAchieve();
	}
	
	private long bonusResult = 0;
	private byte bonusFreeSpin = 0;
	
	
	/// <summary>
	/// Resets the beans and saved-money display before the return sequence. The reward is stored in
	/// bonusResult.
	/// </summary>
	public void bonusResultClose(long p_reward){
		objManager.setBeansCount(0);
		objManager.setSavedMoney(0);
		
		bonusResult = p_reward;
		
		StartCoroutine("BonusResultCorutine");
	}
	
	IEnumerator BonusResultCorutine(){
		objManager.AllUIShow();
		
		yield return new WaitForSeconds(2.5f);
		scrTopMenu.TopUIShow(false);
		sndPlayer.stopBGM();
		// Clearing isBonusActived lets spinContinue go ahead again.
		rillManager.isBonusActived = false;
		yield return new WaitForSeconds(1.2f + 0.2f);
		
		// Sent directly rather than through sendPacketQueue, so it skips both the one-per-frame
		// queue and the isCanSendPacket check.
		NetworkManager.SendPacketToGame(new MPCS_EMPTY{HWord=FPPacketSL78.HPD_SL78, LWord= FPPacketSL78.MPCS_SL78_BONUS_RESULT_REQ_TAG});
	}
	
	
	
	public void OnTopUIClose(){
	}
	
	IEnumerator onSpinEndInterval(float p_time){
		yield return new WaitForSeconds(p_time);
		onSpinEnd();
	}
	
	/// <summary>
	/// Closes the level popup from freeSpinResultClose, leaves for the lobby and stops this
	/// component's coroutines.
	/// </summary>
	public void onEventOutMsgClose()
	{
		Destroy (msgPop);
		NetworkManager.instance.OnGotoCasinoLobby ();
		StopAllCoroutines ();
		
	}
	
	/// <summary>
	/// Shows the bet arrow only to a player with no game points, and only once, because
	/// isTutorialActived is static and lasts across scene loads.
	/// </summary>
	public void addUserTutoArrow()
	{
		if(AssignManager.Instance.gameLVTopUI.gamePoint > 0) return;
		if(isTutorialActived ) return;
		if(tutoBetArrowObj == null ) return;
		
		isTutorialActived = true;
		tutoBetArrowObj.SetActive(true);
	}
	
	/// <summary>
	/// The arrow is destroyed, not hidden, so addUserTutoArrow cannot show it again in this scene.
	/// </summary>
	public void deleteTutoArrow()
	{
		if( tutoBetArrowObj != null )
		{
			Destroy( tutoBetArrowObj );
			tutoBetArrowObj = null;
		}
	}
	
	/// <summary>
	/// Called when the achievement manager has shown everything. It pops more achievements if any
	/// remain, then a held payment. Otherwise it shows the stored win and goes on to the next spin.
	/// </summary>
	public void OnAllAhieveOut(){
		objManager.setBetListLock();
		objManager.setAutoSpinListLabel();
		
		if(N_AchieveManager.Instance.achieveCnt > 0)
			N_AchieveManager.Instance.popNextAchieve();
		else if(paymentPacket != null){
			gameStatus = eSLGameStatus.End;
			callOnePacketHandle(paymentPacket);
		}else{
			gameStatus = eSLGameStatus.End;
			
			winchipUpdater.setLabelLongWithOrigin(resultGainMoney);
			spinContinue();
		}
	}
	
	/// <summary>
	/// Hands a packet the achievement manager did not consume back to the handler table.
	/// </summary>
	public void OnUnHandleAhieveOut (object pck) {
		callOnePacketHandle (pck);
	}
	
	public string getBeansSavedMoney(){
		return objManager.getSavedMoney().ToString();
	}
	
	public long getBeansMoney(){
		return objManager.getSavedMoney();
	}
	
	
	public static bool isTutorialActived = false;
	
	public GameObject tutoBetArrowObj;
	
	private bool isLockCheck;
	
	private bool isJackpotGuideShow = false;
	
	public GameObject stopBt;
	public GameObject skipBt;
	
	/// <summary>
	/// The latest MPSC_BANKRUPT from OnPacket. spinContinue dispatches it and then clears it.
	/// </summary>
	private object bankrupPck = null;
	
	private GameObject msgPop;
}
