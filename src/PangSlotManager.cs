/*
 * Runs a networked slot game scene. Incoming game packets are sorted by OnPacket and OnQuickPacket
 * into queues or held aside. Update hands at most one packet per frame to a coroutine handler
 * looked up by the packet's exact runtime type, with the quick queue served first. A turn runs
 * spin, then sendSpinPacket, then the result handler dropping symbols, then onPangEnd, then the
 * achievement callbacks, and finally pangContinue picks the next normal, free or auto spin.
 * gameStatus, isStageClear, isSpined and _espin gate that cycle, and the bankrupt, payment, social
 * and point-time packets that arrive mid-turn are stored in fields and replayed once the turn is
 * idle.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using System;
using System.Collections.Generic;
using static MGASClient;


public class PangSlotManager : Manager
{
	
	/// <summary>
	/// Each handler gets the boxed packet and returns a coroutine; every dispatch path runs it
	/// through StartCoroutine, so a handler may wait before clearing NetworkLock.
	/// </summary>
	private delegate IEnumerator PacketHandler( object packet);
	/// <summary>
	/// Keyed by packet.GetType(), so only the exact registered class matches; a derived or
	/// unregistered type is not dispatched.
	/// </summary>
	Dictionary<System.Type, PacketHandler> handlerTable;


	private bool networkLock;
	/// <summary>
	/// Normal packets, enqueued by OnPacket and drained one per frame by Update; every access is
	/// under lock(packetQueue).
	/// </summary>
	private Queue<object> packetQueue = new Queue<object>(64);
	/// <summary>
	/// Priority packets from OnQuickPacket; Update serves one of these before anything in
	/// packetQueue.
	/// </summary>
	private Queue<object> quickPacketQueue = new Queue<object>(64);
	/// <summary>
	/// OnPointPayment defers the payment popup unless this queue is empty.
	/// </summary>
	private Queue<object> achieveQueue = new Queue<object>(64);

	PangSlotObjManager objManager;
	PangSlotUserManager userInfoManager;
	public PangSymboGenerator symbolControler;
	public N_UITKTextNumUpdater earnMoney;

	private PanelTopUIMenu scrTopMenu;
	public GameObject nguiTopAnchor;
	public static N_SoundPlayer sndPlayer = null;
	public MPSC_SL_OPTION_INFO slotOptionInfo = null;
	eSLGameStatus gameStatus;

	void InitHandlerTable()
	{
		// Dictionary.Add throws on a duplicate key, so the table is built only once.
		if( handlerTable != null ) return;
		
		handlerTable = new Dictionary<System.Type, PacketHandler>();
		
		handlerTable.Add(typeof( MPSC_CHANGE_ACCOUNT ), OnResChangeAccount );
		handlerTable.Add(typeof( MPSC_SL64_START_GAME ), OnStartGame );
		handlerTable.Add(typeof( MPSC_SL64_TABLE_INFO ), OnResTableInfo );
		handlerTable.Add(typeof( MPSC_SC_BETTING_CHIPS ), OnResBettingChips );
		handlerTable.Add(typeof( MPSC_SL64_RESULT_INFO ), OnResResultInfo );
		handlerTable.Add(typeof( MPSC_CONNECT_CLOSE_RES ), OnCloseInfo );
		handlerTable.Add(typeof( MPSC_BANKRUPT ), OnResBankrupt );
		handlerTable.Add(typeof( MPSC_R_STATUS_INFO ), OnResRStatusInfo );
		handlerTable.Add(typeof( MPSC_STAGE_CLEAR ), OnStageClear );
		
		handlerTable.Add(typeof( MPSC_SL64_POINT_TIME ), OnPointTime );
		handlerTable.Add(typeof( MPSC_SEAT_INFO ), OnResSeatInfo );
		handlerTable.Add(typeof( MPSC_SEAT_DOWN3 ), OnResSitDown );
		handlerTable.Add(typeof( MPSC_SL64_SOCIAL_INFO ), OnSocialInfo );
		handlerTable.Add(typeof( MPBT_MSG ), OnSysMsg );
		handlerTable.Add(typeof( MPSC_SL64_POINT_PAYMENT ), OnPointPayment );
		handlerTable.Add(typeof( MPSC_SL64_EXTRAGAME_RESULT ), OnExtraGameResult );
		handlerTable.Add(typeof( MPSC_QUEST_COMPLETE ), OnResQuestComplete );
		handlerTable.Add(typeof( MPSC_SL_OPTION_INFO ), OnUserLevelLimit);
	}
	
	/// <summary>
	/// While true, Update still pumps NetworkManager but dispatches nothing; most handlers set it
	/// false when they finish.
	/// </summary>
	bool NetworkLock
	{
		get {
			return networkLock;
		}
		set {
			networkLock = value;
		}
	}
	
	// Use this for initialization
	void Awake()
	{
		GlobalData.g_iMyUserNo = DataHelper.Instance().Find<UserNo>().userNo;
		objManager = GetComponent<PangSlotObjManager>();
		userInfoManager = FindObjectOfType<PangSlotUserManager>();
		sndPlayer = FindObjectOfType<N_SoundPlayer>();

		// Taller screens get the earn label lower: 1024x768 gives 0.75 > 0.748 and moves it to y =
		// -281.1, while 1920x1080 gives 0.5625 and leaves it alone.
		if(((float)Screen.height / (float)Screen.width) > 0.748f){
			earnMoney.transform.localPosition = new Vector3(earnMoney.transform.localPosition.x, -281.1f,earnMoney.transform.localPosition.z);
		}

	}
	
	void Start()
	{


		// WaitForSeconds in the handlers uses scaled time, so a leftover time scale would stretch
		// or freeze the result and interval delays.
		Time.timeScale = 1f;

		AudioManager.Instance.SetBGM( 3, false );
		sndPlayer.playSound(0);
		SceneManager.Instance.SetSceneObject(gameObject);
		
		// Start runs before the first Update, so the table is in place before any queue is
		// drained.
		InitHandlerTable();
		N_AchieveManager.Instance.initAchieveManager();
		// OnAllAhieveOut resumes the game flow once the achievement manager has nothing left to
		// show.
		N_AchieveManager.Instance.achieveAllOutCallBack = OnAllAhieveOut;
		N_AchieveManager.Instance.unHandleAchieveOutCallBack = OnUnHandleAhieveOut;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		AssignManager.Instance.goPanelTopMenu.transform.parent = nguiTopAnchor.transform;
		scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
		scrTopMenu.Init(gameObject);

		PopupManager.Instance.ClearLoading();
	}
	
	IEnumerator OnUserLevelLimit(object packet)
	{
		Debug.LogWarning("OnUserLevelLimit");
		// The cast gives null for any other type, but this handler is registered only for
		// MPSC_SL_OPTION_INFO.
		slotOptionInfo = packet as MPSC_SL_OPTION_INFO;

		objManager.setBetListLock();
		objManager.setAutoSpinListLabel();
		yield break;
	}
	
	/// <summary>
	/// When set, OnAllAhieveOut applies this account snapshot to GlobalData and then clears it.
	/// </summary>
	MPSC_CHANGE_ACCOUNT_OLD _tmpChangeAccount;
	int changeAccountNum;
	IEnumerator OnResChangeAccount( object packet )
	{
		MPSC_CHANGE_ACCOUNT pck = packet as MPSC_CHANGE_ACCOUNT;
		// The packet carries deltas, which are added to the totals rather than replacing them.
		GlobalData.userTotalAccount += pck.n64DBAccount;
		GlobalData.userTotalPlayingAccount += pck.n64InplayMoney;
		// top user menu UI
		GlobalData.updateTopMenuMoney();
		Debug.Log((changeAccountNum++) + "OnResChangeAccount " + pck.n64DBAccount 
		          + " " + pck.n64InplayMoney);
		
		NetworkLock = false;
		yield break;
	}

	private	uint	dwTableActionID;
	
	private int nSocialIndex;

	private ushort wTimeForSocial;
	long[] n64BetChip;
	uint	dwShareReward;
	public byte[] getFreeSpinCnts(){
		return freeSpinCnts;
	}
	byte[] freeSpinCnts = new byte[4];
	/// <summary>
	/// Opens a game: stores the action ID echoed in every select request, loads free-spin count and
	/// gauges, then forces isStageClear so pangContinue can choose the first spin state at once.
	/// </summary>
	IEnumerator OnStartGame( object packet )
	{
		MPSC_SL64_START_GAME pck = packet as MPSC_SL64_START_GAME;
		
		dwTableActionID = pck.dwTableActionID;
		bFreeSpin_Count = pck.bFreeSpinCnt;
		
		objManager.setBetChipCurrent( pck.dwBetMoney );
		sentBetIndex = objManager.betTabObjs.SelectedIndex;
		// The gauge shown is the one for the bet tab selected right now; freeSpinCnts keeps all of
		// them for getFreeSpinCnts.
		freeSpinGage = pck.bFreeSpin_Gauge[sentBetIndex];
		objManager.setFreeSpinGage(freeSpinGage);
		for(int i = 0; i < pck.bFreeSpin_Gauge.Length; i++){
			freeSpinCnts[i] = pck.bFreeSpin_Gauge[i];
		}
		if(GlobalData.userVipLv >= 1){
			QuestManager.Instance.CheckCompleteQuest( WEEK_QUEST_TYPE.VIP_SLOT_MORE_THEN_LEVEL, 1 );
		}
		isStageClear = true;
		pangContinue();
		NetworkLock = false;
		yield break;
	}
	/// <summary>
	/// Lowers the saved social time by one each second with no end; it is started and stopped by
	/// name so OnPointTime can halt it with StopCoroutine("timerMinus").
	/// </summary>
	IEnumerator timerMinus(){
		while(true){
			yield return new WaitForSeconds(1);
			wTimeForSocial--;
		}
	}
	/// <summary>
	/// Full table snapshot: sets the account to an absolute value, loads bet chips and seats, finds
	/// this user's seat, then marks the game idle.
	/// </summary>
	IEnumerator OnResTableInfo( object packet )
	{
		MPSC_SL64_TABLE_INFO pck = packet as MPSC_SL64_TABLE_INFO;
		GlobalData.userTotalAccount = pck.n64DBAccount;
		
		// A zero remaining time means no social round is running; -1 lets the next OnPointTime
		// adopt whatever index it brings.
		if( pck.wTimeForSocial > 0 )
		{
			nSocialIndex = pck.nSocialIndex;
		}
		else
		{
			nSocialIndex = -1;
		}
		Debug.Log("nSocialIndex OnResTableInfo " + nSocialIndex);
		
		Debug.Log("bFreespinMaxGauge OnResTableInfo " + pck.bFreespinMaxGauge);
		
		n64BetChip = pck.n64BetChip;
		dwShareReward = pck.dwShareReward;
		
		objManager.socialTimer.maxTimeValue = pck.wSocialLimitTime;
		objManager.socialTimer.setTimeText(pck.wTimeForSocial);
		objManager.setBetChips(pck.n64BetChip);
		objManager.bFreespinMaxGauge = pck.bFreespinMaxGauge;
		userInfoManager.addUsersInfo(pck.rSeatData);
		
		// Reset first so a user missing from the seat list ends up with seat -1 and zero in-play
		// money.
		GlobalData.g_bMySeat = -1;
		PangSlotUserData mySlotData = userInfoManager.getUserData(GlobalData.g_iMyUserNo); 
		if( mySlotData != null )
		{
			GlobalData.g_bMySeat = mySlotData.seatNo;
		}
		Debug.Log("GlobalData.g_bMySeat " + GlobalData.g_bMySeat);
		
		if( GlobalData.g_bMySeat >= 0 )
		{
			GlobalData.userTotalPlayingAccount = userInfoManager.getUserData(GlobalData.g_bMySeat).userAccount;
			Debug.Log("GlobalData.userTotalPlayingAccount " + GlobalData.userTotalPlayingAccount);
		}
		else
		{
			GlobalData.userTotalPlayingAccount = 0;            
		}

		AndroidManager.Instance.sendBuyPacket();
		GlobalData.updateTopMenuMoney();
		
		// End lets OnSocialInfo and OnPointPayment apply their packets immediately instead of
		// holding them.
		gameStatus = eSLGameStatus.End;
		NetworkLock = false;
		yield break;
	}
	
	IEnumerator OnResBettingChips( object packet )
	{
		MPSC_SC_BETTING_CHIPS pck = packet as MPSC_SC_BETTING_CHIPS;
		objManager.setBetChips(pck.n64BetChip);
		NetworkLock = false;
		yield break;
	}
	
	private byte _bFreeSpin_Count;
	/// <summary>
	/// Every assignment is mirrored into objManager.freeSpinCnt, so the UI count follows the
	/// handlers and pangContinue.
	/// </summary>
	public byte bFreeSpin_Count
	{
		get {
			return _bFreeSpin_Count;
		}
		set {
			_bFreeSpin_Count = value;
			objManager.freeSpinCnt = bFreeSpin_Count;
		}
	}
	public byte freeSpinGage;
	

	long resultGainMoney;
	/// <summary>
	/// Counts free spins sent by sendSpinPacket; OnExtraGameResult reports it and resets it to 0.
	/// </summary>
	byte bFreeSpinedCount = 0;
	/// <summary>
	/// Plays one spin result: counts results for the level banner, updates gauges, drops and
	/// refills symbols, waits, and starts the pang sequence.
	/// </summary>
	IEnumerator OnResResultInfo( object packet )
	{
		stopSpinTimeToast();
		AssignManager.Instance.gameLVTopUI.gameResultCnt++;
		// With gameResultShowCnt at 5, for example, the fifth result plays the animation and the
		// counter starts again from 0.
		if(AssignManager.Instance.gameLVTopUI.gameResultCnt >= AssignManager.Instance.gameLVTopUI.gameResultShowCnt){
			AssignManager.Instance.gameLVTopUI.showAni();
			AssignManager.Instance.gameLVTopUI.gameResultCnt = 0;
		}
		
		
		MPSC_SL64_RESULT_INFO pck = packet as MPSC_SL64_RESULT_INFO;
		resultGainMoney = pck.n64Account;
		
		// pangContinue will now wait in waitStageClear until OnStageClear or OnStartGame sets this
		// again.
		isStageClear = false;		
		
		objManager.setIglooAni(0);
		freeSpinGage = pck.bFreeSpin_Gauge[sentBetIndex];
		objManager.changeFreeSpinGage(sentBetIndex);
		bFreeSpin_Count = pck.bFreeSpin_Count;
		for(int i = 0; i < pck.bFreeSpin_Gauge.Length; i++){
			freeSpinCnts[i] = pck.bFreeSpin_Gauge[i];
		}
		symbolControler.dropAllSymbol();
		// Three marks per result row, so bResultCnt = 4 passes 12.
		symbolControler.setSymbolData(pck.bSelectedMarks, (3*pck.bResultCnt));
		yield return new WaitForSeconds(1);
		symbolControler.checkPlace();
		yield return new WaitForSeconds(PangSymboGenerator.dropWaitTime);
		symbolControler.startPang(pck.sl64ResultData);
		dwTableActionID = pck.dwTableActionID;
		Debug.Log("bFreeSpin_Count "+ bFreeSpin_Count);
		// Cleared only after both waits, so Update dispatches nothing during the drop animation.
		NetworkLock = false;
		yield break;
	}
	
	IEnumerator OnExtraGameResult(object packet)
	{
		MPSC_SL64_EXTRAGAME_RESULT pck = packet as MPSC_SL64_EXTRAGAME_RESULT;
		// The popup's close callback is freeSpinResultClose, which continues the achievement
		// chain.
		objManager.showFreeSpinResult(bFreeSpinedCount, pck.n64TotalEarnMoney, freeSpinResultClose);
		bFreeSpinedCount = 0;
		NetworkLock = false;
		yield break;
	}
	bool isLockCheck = false; 
	GameObject msgPop;
	/// <summary>
	/// On the first call only, checks whether the user's level still meets the opening condition
	/// for the current game type; the first node with a matching gameType decides.
	/// </summary>
	public void freeSpinResultClose(){
		if(!isLockCheck){
			JSONNode lockList = N_GData.instance.gameOpenConditionByUserLv;
			foreach (JSONNode LockNode in lockList) {
				
				if(LockNode["gameType"].AsInt == LobbyManager.Instance.bGameType)
				{
					// Below the required level the popup's close sends the user to the lobby, and
					// isLockCheck stays false so no achievement is popped.
					if(GlobalData.g_bLevel < LockNode["usrLv"].AsInt){
						msgPop = PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.STRING_EVENT_OUT_MSG, LockNode["usrLv"].Value), onEventOutMsgClose, false);
						return;
					}
					break;
				}
			}
			isLockCheck = true;
		}
		N_AchieveManager.Instance.popNextAchieve();
	}
	public void onEventOutMsgClose(){
		Destroy(msgPop);
		NetworkManager.instance.OnGotoCasinoLobby();
		StopAllCoroutines();
		
	}

	/// <summary>
	/// Called when the pang animation finishes; it unlocks sendSpinPacket and either delays or
	/// resumes the achievement chain.
	/// </summary>
	public void onPangEnd()
	{
		objManager.setIglooAni(0);
		
		// A stored "timebonus" key skips the request; the parameter builder returns false without
		// adding URI parameters when there is no user number or login token.
		if( !PlayerPrefs.HasKey("timebonus") )
		{
			AndroidManager.Instance.mgasclient.Enq( 
			                                       MGASElement.Create().SetController("/TimeBonus").SetParam(new MGASSetParam(el=>{
				
				if( GlobalData.g_iUSN==0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken) )
					return false;
				
				el.AddURiParam(GlobalData.g_iUSN)
					.AddURiParam(GlobalData.g_strLoginToken)
					.AddURiParam(0);
				return true;
			})).SetCallback( ApiTimeBonusCallback ) );
		}
		
		
		// Clears the one-request guard so the next sendSpinPacket can send.
		isSpined = false;
		// Free spins were just won: wait two seconds in pangEndInterval before popping
		// achievements.
		if(bFreeSpin_Count > 0 && _espin != eSpin.FreeSpin) {
			StartCoroutine( pangEndInterval());
		} else {
			AssignManager.Instance.gameLVTopUI.updateGage();
			scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
			
			N_AchieveManager.Instance.totalBet = objManager.getTotalBet();
			N_AchieveManager.Instance.popNextAchieve();
		}
	}
	/// <summary>
	/// Only PROC_STAT "00" does anything, and the preference key is checked again because it may
	/// have been set while the request was pending; codes 21 to 23 and any others are ignored.
	/// </summary>
	void ApiTimeBonusCallback(MGASClient.RESULT result, string text)
	{
		if (result != RESULT.SUCCESS) {
			FailedCBApiTimeBonus();
			return;
		}
		
		Debug.Log(string.Format("CBApiTimeBonusCollect => {0}", text));
		
		JSONNode result_node = JSON.Parse(text);
		
		if (result_node == null) {
			return;
		}
		
		Debug.Log("PangSlotManager::ReceiveApi Node:" + result_node.ToString());
		
		switch(result_node["Result"]["PROC_STAT"].Value) 
		{
		case "00":
			if( PlayerPrefs.HasKey("timebonus") )
				return;
			
			int bonustype = result_node["List"]["BONUS_TYPE"].AsInt;
			int second = result_node["List"]["REMAIN_SECOND"].AsInt;
			
			GameManager.Instance.RegisterTimeBonus( bonustype, second );
			break;
		case "21": break;
		case "22": break;
		case "23":break;
		}
	}
	private void FailedCBApiTimeBonus()
	{
		Debug.Log("FailedCBApiTimeBonusInfo");
	}
	IEnumerator pangEndInterval()
	{
		
		yield return new WaitForSeconds(2);
		N_AchieveManager.Instance.popNextAchieve();
	}
	IEnumerator waitStageClear()
	{
		// Polls once per frame until a stage-clear or start-game packet sets the flag.
		while(!isStageClear)
			yield return 0;
		
		pangContinue();		
	}
	/// <summary>
	/// Chooses the next step after a turn: wait for stage clear, replay a held bankrupt packet,
	/// then free-spin, normal, or auto-spin handling.
	/// </summary>
	public void pangContinue() 
	{
		if( !isStageClear ){
			StartCoroutine( waitStageClear() );
			return;
		}
		
		if( bankrupPck != null )
		{
			callOnePacketHandle( bankrupPck );
			bankrupPck = null;
		}
		
		// Entering free spins switches the UI using the last sent line and bet indices and spins
		// after seven seconds; later free spins go out immediately.
		if(bFreeSpin_Count > 0 ) {
			isTutorialActived = false;
			if(tutoBetArrowObj != null)
				tutoBetArrowObj.SetActive(false);
			
			if(_espin != eSpin.FreeSpin) {
				_espin = eSpin.FreeSpin;
				objManager.setFreeSpinState(true, sentLineIndex, sentBetIndex);
				StartCoroutine(spinInterval());
			} else {
				spin();
			}
		} else {
			addUserTutoArrow();
			
			if(_espin != eSpin.Normal) {
				_espin = eSpin.Normal;
				objManager.setFreeSpinState(false, 0, 0);
			}
			
			objManager.setSpinBt(0);
			objManager.SetClickBetBtnParm(true);
			// With one auto spin left, the count drops to 0, that spin is still sent, and auto
			// mode then switches off.
			if(isAutoSpin) {
				nowAutoSpinCnt--;
				spin();
				if(nowAutoSpinCnt <= 0) {
					setAutoSpin(false);
				}
			}
		}
	}
	int _nowAutoSpinCnt;
	public tk2dTextMesh autoSpinCntTxt;
	/// <summary>
	/// The setter also updates autoSpinCntTxt, so each change is shown.
	/// </summary>
	int nowAutoSpinCnt{
		get{return _nowAutoSpinCnt;}
		set{
			_nowAutoSpinCnt = value;
			autoSpinCntTxt.text = _nowAutoSpinCnt.ToString();
		}
	}
	IEnumerator spinInterval() {
		yield return new WaitForSeconds(7f);
		spin();
	}
	
	public void onPangSkipDim() 
	{
		objManager.setSpinBt(4);
		
	}
	
	public void onPangContinue()
	{
		objManager.setSpinBt(2);
	}
	
	public void onPangJackPot()
	{
		
	}
	public void showCointEffect(long p_gainMoney){
		CPopupManager.Instance.showEarnMoneyCoinEff(p_gainMoney, 0, objManager.getTotalBet());
	}
	/// <summary>
	/// Total bet is the chip at the sent bet index times 30, e.g. a chip of 100 gives 3000; the
	/// earned amount is added to in-play money before the top menu refreshes one second later.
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
		
		earnMoney.setLabelLongTextTween(earn, 0, 0.7f);
		GlobalData.userTotalPlayingAccount += earn;
		
		yield return new WaitForSeconds(1.0f);
		GlobalData.updateTopMenuMoney();
		
		yield return new WaitForSeconds(1.5f);
		earnMoney.gameObject.SetActive(false);
		yield return new WaitForSeconds(1.3f);
	}
	public void setEarnMoney(){
	}
	
	private MPSC_SL64_POINT_TIME pointTimePck;
	
	/// <summary>
	/// Syncs the social countdown: a packet for the tracked round sets the timer and replays any
	/// held social info, while a packet for another round is saved and counted down in timerMinus.
	/// </summary>
	IEnumerator OnPointTime( object packet )
	{
		MPSC_SL64_POINT_TIME pck = packet as MPSC_SL64_POINT_TIME;
		
		StopCoroutine("timerMinus");
		
		if( nSocialIndex == -1 )
		{
			nSocialIndex = pck.nSocialIndex;
		}
		
		if( nSocialIndex == pck.nSocialIndex)
		{
			// If this round was saved earlier, the locally counted time is shown instead of the
			// packet's.
			if(pointTimePck != null && pointTimePck.nSocialIndex == pck.nSocialIndex){
				objManager.socialTimer.setTimeText( wTimeForSocial );
				Debug.Log("set before time " + pck.nSocialIndex + " Time:" + wTimeForSocial );
			}
			else{
				objManager.socialTimer.setTimeText( pck.dwTime );
				Debug.Log("set  time " + pck.nSocialIndex + " Time:" + pck.dwTime );
			}
			
			if( socialPointPrePck != null )
			{
				StartCoroutine( handlerTable[ typeof(MPSC_SL64_SOCIAL_INFO) ](socialPointPrePck) );
			}
			
			socialPointPrePck = null;
			// A saved packet from a different round keeps counting; otherwise the saved packet is
			// dropped.
			if (pointTimePck != null && pointTimePck.nSocialIndex != pck.nSocialIndex)
				StartCoroutine("timerMinus");
			else
				pointTimePck = null;	
		}
		else
		{
			
			pointTimePck = pck;
			// timerMinus first decrements after one second, so assigning the time just after
			// starting it is still read in time.
			StartCoroutine( "timerMinus" );
			wTimeForSocial = pck.dwTime;
			Debug.Log("save time " + pck.nSocialIndex + " Time:" + pointTimePck );
			
		}
		
		yield break;
	}

	IEnumerator OnResSeatInfo( object packet )
	{
		MPSC_SEAT_INFO pck = packet as MPSC_SEAT_INFO;

		userInfoManager.setSeatState( pck );
		yield break;
	}
	
	
	IEnumerator OnResSitDown( object packet )
	{
		MPSC_SEAT_DOWN3 pck = packet as MPSC_SEAT_DOWN3;
		
		userInfoManager.addUserInfo( pck.cSeat, pck.rSeatData, true );
		yield break;
	}
	
	private MPSC_SL64_SOCIAL_INFO socialPointPrePck;
	
	/// <summary>
	/// Applies social points only for the tracked round while the game is idle; otherwise the
	/// packet is held for OnPointTime or OnAllAhieveOut to replay.
	/// </summary>
	IEnumerator OnSocialInfo( object packet )
	{
		MPSC_SL64_SOCIAL_INFO pck = packet as MPSC_SL64_SOCIAL_INFO;
		
		if( pck.nSocialIndex == nSocialIndex && gameStatus == eSLGameStatus.End)
		{
			objManager.setSocialPoint( pck.n64TablePoint );
			userInfoManager.setUsersSoclaiPoint( pck.n64UserPoint );
			socialPointPrePck = null;
		}
		else
		{
			socialPointPrePck = pck;
		}
		yield break;
	}
	
	IEnumerator OnSysMsg( object packet )
	{
		MPBT_MSG pck = packet as MPBT_MSG;
		
		// Only type 6 is handled, shown as an emoticon from the given seat; other types are
		// ignored.
		if( pck.bType == 6 )
		{
			Debug.Log("Robin Emoticon ________________________________________ : " + pck.pMsg );
			userInfoManager.showEmoticon( pck.cSeat, pck.pMsg );
		}
		yield break;
	}
	
	public void OnClickEmoticon()
	{
		PopupManager.Instance.ShowEmoticon();
	}
	
	/// <summary>
	/// Resetting the index to -1 lets a replayed point-time packet adopt its own round before play
	/// continues.
	/// </summary>
	public void socialResultPopClose()
	{
		nSocialIndex = -1;
		if(pointTimePck != null){
			StartCoroutine( handlerTable[ typeof(MPSC_SL64_POINT_TIME) ](pointTimePck) );
		}
		
		pangContinue();
	}
	
	private object paymentPacket;
	IEnumerator OnPointPayment( object packet )
	{
		MPSC_SL64_POINT_PAYMENT pck = packet as MPSC_SL64_POINT_PAYMENT;
		
		// During a spin, or with achievements queued, the packet is held; OnAllAhieveOut replays
		// it after setting gameStatus to End.
		if( gameStatus == eSLGameStatus.End && achieveQueue.Count == 0 )
		{
			userInfoManager.showSocialResult( pck );
			paymentPacket = null;
		}
		else
		{
			paymentPacket = packet;
		}
		
		networkLock = false;
		yield break;
	}
	
	private bool _isStageClear;
	bool isStageClear
	{
		get{
			return _isStageClear;
		}
		set
		{
			_isStageClear = value;
			Debug.Log("isStageClear " + _isStageClear);
		}
	}
	
	IEnumerator OnStageClear( object packet )
	{
		isStageClear =  true;
		yield break;
	}
	
	/// <summary>
	/// Stores the pre-close total and the server total for the lobby's money update, leaves for the
	/// lobby, and stops every coroutine on this component, this one included.
	/// </summary>
	IEnumerator OnCloseInfo( object packet )
	{
		MPSC_CONNECT_CLOSE_RES pck = packet as MPSC_CONNECT_CLOSE_RES;
		
		GlobalData.tGAccountMoney = GlobalData.g_lTotAccount;
		GlobalData.tSTAccountMoney = pck.n64TotalAccount;
		
		GlobalData.updateTopMoneyWithServerTotal();
		NetworkManager.instance.OnGotoCasinoLobby();
		
		
		StopAllCoroutines();
		yield break;
	}
	
	
	IEnumerator OnResRStatusInfo( object packet )
	{
		MPSC_R_STATUS_INFO pck = packet as MPSC_R_STATUS_INFO;
		
		if( pck.bType == RSTATUS.JACK_POT )
		{
			AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().OnJackpotRenew(pck.n64Data);
			
			//JackPot Guide Popup
			if( !isJackpotGuideShow ){
				// Indexes n64BetChip[3], so a table info packet with at least four chips must come
				// first; the guide opens once per scene.
				PopupManager.Instance.initJackpotGuide(0, null, pck.n64Data, n64BetChip[3], n64BetChip);
				PopupManager.Instance.setJackPotGuideMyPos(objManager.betTabObjs.SelectedIndex);
				isJackpotGuideShow = true;
			}
			JackpotMoney = pck.n64Data;
		}
		
		NetworkLock = false;
		yield break;
	}
	
	private long jackpotMoney;
	
	public long JackpotMoney{
		get{
			return jackpotMoney;
		}
		set{
			jackpotMoney = value;
		}
	}
	
	private bool isJackpotGuideShow = false;
	
	bool isAutoSpin = false;
	
	public void showAutoSpinList()
	{
		objManager.autoSpinList.SetActive(true);
	}
	
	public void selectAutoSpin( tk2dUIItem p_item )
	{
		// The index comes from the button name, e.g. "autoSpinBt2" gives 2 and picks
		// objManager.autoSpinCnts[2].
		int idx = int.Parse (p_item.name.Replace ("autoSpinBt", string.Empty));
		setAutoSpin(true, objManager.autoSpinCnts[idx]);
		objManager.autoSpinList.SetActive (false);
	}
	
	/// <summary>
	/// Turning auto on while idle with no free spins spends one count and spins at once, e.g. 10
	/// becomes 9; otherwise pangContinue spends the counts after each turn.
	/// </summary>
	void setAutoSpin( bool p_isAuto, int p_autoSpinCnt = 0)
	{
		if(p_isAuto)
		{
			isAutoSpin = true;
			objManager.setAutoSpin(1);
			nowAutoSpinCnt = p_autoSpinCnt;
			if(gameStatus == eSLGameStatus.End && bFreeSpin_Count == 0){
				nowAutoSpinCnt--;
				spin();
				if(nowAutoSpinCnt <= 0) {
					setAutoSpin(false);
				}
			}
			return;
		}
		
		objManager.setAutoSpin(0);
		isAutoSpin = false;
	}
	
	public void autoSpinOff(){
		setAutoSpin(false);
	}
	
	private eSpin _espin;
	public void skip() {
		
		objManager.setSpinBt(4);
		symbolControler.skipAni();
	}
	
	/// <summary>
	/// Manual spins are ignored while auto spin or free spins are running.
	/// </summary>
	public void spinClick() {


		if(isAutoSpin)
			return;
		
		
		if( _espin != eSpin.Normal ) return;
		
		AudioManager.Instance.SetSound( 62 );
		spin();
	}
	IEnumerator OnResQuestComplete( object packet )
	{
		MPSC_QUEST_COMPLETE pck = packet as MPSC_QUEST_COMPLETE;
		Debug.Log("Quest Complete Packet : "+ pck.wQuestInx);
		QuestManager.Instance.RegisterCompleteQuest(pck.wQuestInx);
		QuestManager.Instance.CheckShowCompleteQuest(); 
		NetworkLock = false;
		yield break;
	}
	
	public void spin() {
		objManager.winchipUpdater.setLabelLongWithOrigin(0);
		// Spin status makes social and payment packets wait until OnAllAhieveOut returns the game
		// to End.
		gameStatus = eSLGameStatus.Spin;
		StartCoroutine( sendSpinPacket() );
	}
	/// <summary>
	/// If no result arrives within ten seconds, a network-condition toast appears;
	/// stopSpinTimeToast, called when a result arrives, cancels it by name.
	/// </summary>
	IEnumerator spinTimeCheck(){
		if(spinTimeMsgToast != null)
			Destroy(spinTimeMsgToast);
		yield return new WaitForSeconds(10f);
		spinTimeMsgToast = PopupManager.Instance.showToastMsg(StringPack.STRING_CHECK_NET_CONDITION, 10000f, 1000);
	}
	GameObject spinTimeMsgToast;
	void startSpinTimeToast(){
		stopSpinTimeToast();
		StartCoroutine("spinTimeCheck");
	}
	void stopSpinTimeToast(){
		StopCoroutine("spinTimeCheck");
		if(spinTimeMsgToast != null){
			// The toast is told to fade out rather than destroyed, and having no receiver is not
			// an error.
			spinTimeMsgToast.SendMessage("setFadeTime", 0, SendMessageOptions.DontRequireReceiver);
		}
	}
	bool isSpined = false;
	/// <summary>
	/// Builds and sends one select request; isSpined blocks another until onPangEnd clears it.
	/// </summary>
	public IEnumerator sendSpinPacket() {
		if(N_GData.instance.isGameQuiting)
			yield break;
		if(isSpined){
			
			yield break;
		}
		MPCS_SL64_SELECT_REQ selectResPck = new MPCS_SL64_SELECT_REQ();
		selectResPck.HWord = FPPacketSL64.HPD_SL64;
		selectResPck.LWord = FPPacketSL64.MPCS_SL64_SELECT_REQ_TAG;
		startSpinTimeToast();
		PopupManager.Instance.hideJackpotGuide();
		long gameMoney = GlobalData.g_lGameMoney;
		switch(_espin) {
		case eSpin.Normal : 
			
			deleteTutoArrow();
			
			objManager.setSpinBt(1);
			
			sentBetIndex = objManager.betTabObjs.SelectedIndex;
			selectResPck.dwBetMoney = (uint)objManager.getBetChip();
			selectResPck.bType = 0;
			// Checked on a local copy: money 5000 with chip 100 on 30 lines leaves 2000 and sends,
			// while chip 200 gives -1000 and aborts.
			gameMoney -= objManager.getBetChip() *  objManager.getSelectedLine();
			// The abort resets the buttons and auto spin and offers the store only when the bet
			// index is not 0; isSpined stays false.
			if(gameMoney < 0) {
				Debug.LogWarning("Error not Money");
				stopSpinTimeToast();
				if(sentBetIndex != 0)
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_STORE_GETCHIP, PopupManager.Instance.ShowStore, false);
				
				gameStatus = eSLGameStatus.End;
				nowAutoSpinCnt = 0;
				objManager.setSpinBt(0);
				objManager.SetClickBetBtnParm(true);
				isAutoSpin = false;
				
				yield break;
			}
			// The same stake is added to both point counters that drive the level display.
			GlobalData.g_lFPPoint +=  objManager.getBetChip() *  objManager.getSelectedLine();
			AssignManager.Instance.gameLVTopUI.gamePoint +=  objManager.getBetChip() *  objManager.getSelectedLine();
			scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
			GlobalData.SetUserGameMoney(gameMoney);
			break;
		// Free spins deduct nothing and send bType 1.
		case eSpin.FreeSpin :
			bFreeSpinedCount++;
			objManager.setSpinBt(3);
			selectResPck.dwBetMoney = (uint)objManager.getBetChip();
			selectResPck.bType = 1;
			
			break;
		}
		objManager.SetClickBetBtnParm(false);
		scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(GlobalData.g_lTotAccount, 0.5f);
		
		// Remembered so pangContinue can restore this line choice when free spins begin.
		sentLineIndex = objManager.lineTabObjs.SelectedIndex;
		selectResPck.bPayLine = objManager.getSelectedLine();
		selectResPck.dwTableActionID = dwTableActionID;
		selectResPck.wKeyIndex = 0;
		selectResPck.bRelay = 0;
		selectResPck.bPacketType = 0;
		
		NetworkManager.SendPacketToGame( selectResPck );
		isSpined = true;
		
		yield return 0;
	}
	
	
	/// <summary>
	/// The parameter hides the packetQueue field; one packet is dispatched per call, and a type
	/// with no handler is dropped without a log.
	/// </summary>
	public void popPacketQueue( Queue<object> packetQueue )
	{
		lock (packetQueue) 
		{
			object packet = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;
			
			if( packet != null )
			{
				System.Type pktType;
				pktType = packet.GetType();
				
				if( handlerTable.ContainsKey(pktType) )
				{
					StartCoroutine( handlerTable[ pktType ]( packet ) );
				}
			}
		}
	}
	
	/// <summary>
	/// Dispatches at once, bypassing both queues and NetworkLock; used for packets that were held
	/// back or come from the achievement manager.
	/// </summary>
	public void callOnePacketHandle( object p_packet )
	{
		System.Type pktType;
		pktType = p_packet.GetType();
		
		if( handlerTable.ContainsKey(pktType) )
		{
			StartCoroutine( handlerTable[ pktType ]( p_packet ) );
		}
		
	}
	private object bankrupPck;
	
	/// <summary>
	/// Reached through pangContinue; NetworkLock is cleared two seconds after the popups open.
	/// </summary>
	IEnumerator OnResBankrupt( object packet )
	{
		MPSC_BANKRUPT pck = packet as MPSC_BANKRUPT;
		
		Debug.Log("OnResBankrupt dwBankruptSeatMark:"+pck.dwBankruptSeatMark);
		
		PopupManager.Instance.ShowBankup();
		PopupManager.Instance.ShowOffer();
		
		yield return new WaitForSeconds(2);
		
		NetworkLock = false;
		yield break;
	}
	/// <summary>
	/// Achievement info and extra-game results go to the achievement manager; a bankrupt packet is
	/// held for pangContinue, a later one replacing an earlier one; everything else is queued.
	/// </summary>
	public void OnPacket( object pck )
	{
		System.Type pktType;
		pktType = pck.GetType();
		
		Debug.Log("OnPacket ####### " + pktType.ToString());
		if(typeof(MPSC_ACHIEVE_INFO) == pktType)
		{
			N_AchieveManager.Instance.addAchieve( pck );
		}
		else if( typeof(MPSC_SL64_EXTRAGAME_RESULT) == pktType )
		{
			N_AchieveManager.Instance.addAchieve ( pck );
		}
		else if( typeof(MPSC_BANKRUPT) == pktType )
		{
			bankrupPck = pck ;
		}
		else
		{
			lock( packetQueue )
			{
				packetQueue.Enqueue( pck );
			}
		}
	}
	
	public void OnQuickPacket( object pck )
	{
		lock( quickPacketQueue )
		{
			quickPacketQueue.Enqueue( pck );
		}
	}
	
	void Update()
	{
		// Pumping happens before the lock check, so packets keep arriving while dispatch is
		// paused.
		if( NetworkManager.instance ) NetworkManager.instance.PopPacket();
		
		if( NetworkLock ) return;
		
		// At most one packet per frame: a dequeued quick packet ends this frame even when it has
		// no handler.
		lock (quickPacketQueue) 
		{
			object packet = quickPacketQueue.Count > 0 ? quickPacketQueue.Dequeue() : null;
			
			if( packet != null )
			{
				System.Type pktType;
				pktType = packet.GetType();
				
				if( handlerTable.ContainsKey(pktType) )
				{
					Debug.Log( "Quick Packet Queue Deque! " + pktType.Name );
					
					StartCoroutine( handlerTable[ pktType ]( packet ) );
				}
				
				return;
			}
		}
		
		lock (packetQueue) 
		{
			object packet = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;
			
			if( packet == null ) return;
			
			System.Type pktType;
			pktType = packet.GetType();
			
			if( handlerTable.ContainsKey(pktType) ) 
			{
				Debug.Log( "Packet Queue Deque! " + pktType.Name );
				StartCoroutine( handlerTable[ pktType ]( packet ) );
			}
			else
			{
				Debug.Log( "Received Game Packet, but Not handled. " + packet.GetType().Name );
			}
		}
		
	}
	
	
	void OnDestroy()
	{
		// Resets the static index and removes any network toast still shown.
		N_Tk2dSpiteChanger.nowGIndex = 0 ;
		if(spinTimeMsgToast != null)
			Destroy(spinTimeMsgToast);
	}
	
	public static bool isTutorialActived;
	public GameObject tutoBetArrowObj;
	
	/// <summary>
	/// Shows the bet arrow only to a user with no game points yet, once, and only while the arrow
	/// object still exists.
	/// </summary>
	public void addUserTutoArrow()
	{
		if(AssignManager.Instance.gameLVTopUI.gamePoint > 0)
			return;
		
		if(isTutorialActived == true)
			return;
		
		if(tutoBetArrowObj == null)
			return;
		
		isTutorialActived = true;
		tutoBetArrowObj.SetActive(true);
	}
	
	/// <summary>
	/// The first normal spin destroys the arrow, so addUserTutoArrow does nothing afterwards.
	/// </summary>
	public void deleteTutoArrow()
	{
		if(tutoBetArrowObj != null)
		{
			Destroy(tutoBetArrowObj);
			tutoBetArrowObj = null;
		}
	}
	
	
	/// <summary>
	/// Called when the achievement manager runs out: shows the remaining achievements first, then a
	/// held payment, and otherwise applies pending account and social data before continuing play.
	/// </summary>
	public void OnAllAhieveOut()
	{
		objManager.setBetListLock();
		objManager.setAutoSpinListLabel();
		if(N_AchieveManager.Instance.achieveCnt > 0)
		{
			N_AchieveManager.Instance.popNextAchieve();
		}
		else if( paymentPacket != null )
		{
			gameStatus = eSLGameStatus.End;
			// The payment handler now sees End; if achieveQueue is empty it shows the social
			// result, whose close path, socialResultPopClose, calls pangContinue.
			callOnePacketHandle( paymentPacket );
		}
		else
		{
			gameStatus = eSLGameStatus.End;
			if(_tmpChangeAccount != null){
				GlobalData.SetUserAccount( _tmpChangeAccount.account_info.n64TotalAccount, _tmpChangeAccount.account_info.nAccountSeqNo );
				GlobalData.SetUserGameMoney( _tmpChangeAccount.account_info.n64TotalPlayMoney );
				scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(GlobalData.g_lTotAccount, 0.5f);
				if(_tmpChangeAccount.account_info.bUserLevel !=0){
					GlobalData.g_bLevel = _tmpChangeAccount.account_info.bUserLevel;
					GlobalData.g_lFPPoint = _tmpChangeAccount.account_info.n64FP;
					Debug.Log("_tmpChangeAccount.account_info.n64FP " + _tmpChangeAccount.account_info.n64FP);
					scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
				}
				_tmpChangeAccount = null;
			}
			if( socialPointPrePck != null ){
				StartCoroutine( handlerTable[ typeof(MPSC_SL64_SOCIAL_INFO) ](socialPointPrePck) );
			}
			
			socialPointPrePck = null;
			
			pangContinue();
		}
	}
	
	public void OnUnHandleAhieveOut( object pck )
	{
		callOnePacketHandle(pck);
	}
	/// <summary>
	/// Used by pangContinue when free spins start; it stays 5 until the first sendSpinPacket
	/// records the selected line tab.
	/// </summary>
	int sentLineIndex = 5;
	int sentBetIndex;

	private enum eSpin
	{
		Normal = 0,
		FreeSpin = 1,
	}
}
