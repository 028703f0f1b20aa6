/*
 * Runs one slot table scene: it turns server packets into game state and UI, sends spin requests
 * and chains spins in normal, free-spin, re-spin and auto modes. OnPacket and OnQuickPacket only
 * enqueue. Each Update pumps the NetworkManager, sends at most one queued request, and, while
 * NetworkLock is false, starts the handler coroutine for one quick packet or else one normal
 * packet, looked up by exact runtime type in handlerTable. A spin goes spinClick → spin →
 * sendSpinPacket → send queue, and the result comes back through OnResResultInfo. Then onSpinEnd
 * hands over to the achievement manager, whose all-out callback (OnAllAhieveOut) calls
 * spinContinue to pick the next spin. Social, payment and bankrupt packets that arrive mid-round
 * are parked in fields and replayed once gameStatus is End.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using static MGASClient;

using SimpleJSON;
public class GOFSlotManager : MonoBehaviour {
	/// <summary>
	/// Static, and filled in Awake from the scene; every UI click here plays sounds through it, so
	/// it must be found before the first click.
	/// </summary>
	public static N_SoundPlayer sndPlayer = null;

	/// <summary>
	/// Handlers are coroutines, so one can wait before it finishes; OnResBankrupt, for example,
	/// only clears NetworkLock after two seconds.
	/// </summary>
	private delegate System.Collections.IEnumerator PacketHandler( object packet ); 
	/// <summary>
	/// Keyed by the packet's exact runtime type, so every dispatch here is an exact-type lookup and
	/// a subclass never matches a base-type entry.
	/// </summary>
	private Dictionary<System.Type, PacketHandler> handlerTable;
	/// <summary>
	/// The null guard makes repeat calls harmless; without it, Dictionary.Add would throw on the
	/// second registration of each type. Start calls it before the first Update, so Update never
	/// dispatches through a null table.
	/// </summary>
	private void InitHandlerTable()
	{
		if( handlerTable != null ) return;
		
		handlerTable = new Dictionary<System.Type, PacketHandler>();
		handlerTable.Add( typeof( MPSC_CHANGE_ACCOUNT ), OnResChangeAccount );
		handlerTable.Add( typeof( MPSC_SL90_START_GAME ), OnStartGame );
		handlerTable.Add( typeof( MPSC_SL90_TABLE_INFO ), OnResTableInfo );
		handlerTable.Add( typeof( MPSC_SC_BETTING_CHIPS ), OnResBettingChips );
		handlerTable.Add( typeof( MPSC_SL90_RESULT_INFO ), OnResResultInfo );
		handlerTable.Add( typeof( MPSC_CONNECT_CLOSE_RES ), OnCloseInfo );
		handlerTable.Add( typeof( MPSC_BANKRUPT ), OnResBankrupt );
		handlerTable.Add( typeof( MPSC_R_STATUS_INFO ), OnResRStatusInfo );
		handlerTable.Add( typeof( MPSC_STAGE_CLEAR ), OnStageClear );
		handlerTable.Add( typeof( MPSC_SL90_POINT_TIME ), OnPointTime );
		handlerTable.Add( typeof( MPSC_SEAT_INFO ), OnResSeatInfo );
		handlerTable.Add( typeof( MPSC_SEAT_DOWN3 ), OnResSitDown );
		handlerTable.Add( typeof( MPSC_SL90_SOCIAL_INFO ), OnSocialInfo );
		handlerTable.Add( typeof( MPBT_MSG ), OnSysMsg );
		handlerTable.Add( typeof( MPSC_SL90_POINT_PAYMENT ), OnPointPayment );
		handlerTable.Add( typeof( MPSC_SL90_EXTRAGAME_RESULT ), OnExtraGameResult );
		handlerTable.Add( typeof( MPSC_SL90_BONUS_INFO ), OnBonusGameInfo );
		handlerTable.Add( typeof( MPSC_QUEST_COMPLETE ), OnResQuestComplete );

		handlerTable.Add( typeof(MPSC_SL_OPTION_INFO), OnUserLevelLimit);
	}


	//------------------------------------------------------------------------------------------------------------
	//数据定义
	public enum eSpin
	{
		/// <summary>
		/// sendSpinPacket maps Normal, FreeSpin and ReSpin to bActionType 0, 1 and 2 in the select
		/// request.
		/// </summary>
		Normal,
		FreeSpin,
		ReSpin
	}
	
	/// <summary>
	/// OnPacket fills this queue and Update takes one packet per frame from it; every access is
	/// inside lock(packetQueue).
	/// </summary>
	Queue<object> packetQueue	= new Queue<object>( 64 );
	/// <summary>
	/// Update drains this queue ahead of packetQueue; a frame that handles a quick packet returns
	/// without touching packetQueue.
	/// </summary>
	Queue<object> quickPacketQueue = new Queue<object>( 64 ); 
	/// <summary>
	/// popNextAchieveQueue takes one packet per call from here before it falls back to the parked
	/// payment packet.
	/// </summary>
	Queue<object> achieveQueue	= new Queue<object>( 64 );
	/// <summary>
	/// Outgoing requests; Update sends at most one per frame, and only while isCanSendPacket is
	/// true.
	/// </summary>
	Queue<HS_PK_HEADER> sendPacketQueue = new Queue<HS_PK_HEADER>( 64 ); 
	bool networkLock;
		
	/// <summary>
	/// While true, Update stops dispatching incoming packets, though queued sends still go out.
	/// Most handlers set it to false as their last step.
	/// </summary>
	bool NetworkLock
	{
		get 			{ return networkLock;				}
		set	{ networkLock = value;									}
	}
	
	/// <summary>
	/// Taken from this same GameObject, while the user and reel managers are found anywhere in the
	/// scene.
	/// </summary>
	GOFSlotObjManager objManager;
	GOFUserManager userInfoManager;

	public GOFRillManager rillManager;
	/// <summary>
	/// The FS pair are the free-spin UI copies; spin() resets both win labels to 0, and the result
	/// paths set them to resultGainMoney.
	/// </summary>
	public N_UITKTextNumUpdater winchipUpdater, totalWinchipUpdater, FSwinchipUpdater, FStotalWinchipUpdater;
	
	PanelTopUIMenu scrTopMenu;
	public GameObject nguiTopAnchor;
	/// <summary>
	/// Stored by OnUserLevelLimit just before the bet list and auto-spin labels are refreshed.
	/// </summary>
	public MPSC_SL_OPTION_INFO slotOptionInfo;

	/// <summary>
	/// Caches the user number and scene references in Awake, so they exist before any Start or
	/// packet handler runs.
	/// </summary>
	void Awake()
	{
		GlobalData.g_iMyUserNo = DataHelper.Instance().Find<UserNo>().userNo;
		objManager = GetComponent<GOFSlotObjManager>();
		userInfoManager = GameObject.FindObjectOfType<GOFUserManager>();
		rillManager = GameObject.FindObjectOfType<GOFRillManager>();
		sndPlayer = GameObject.FindObjectOfType<N_SoundPlayer>();
	}

	/// <summary>
	/// Builds the handler table before the first Update can dispatch, wires the achievement
	/// callbacks that drive the spin chain, keeps the screen awake, and moves the shared top menu
	/// under this scene's anchor before calling Init on it.
	/// </summary>
	void Start () 
	{
		Time.timeScale = 1f;
		AudioManager.Instance.SetBGM(3);

		SceneManager.Instance.SetSceneObject( gameObject );
		InitHandlerTable();
		
		N_AchieveManager.Instance.initAchieveManager();
		// OnAllAhieveOut resumes the spin chain once the achievement manager has nothing left to
		// show; packets it does not handle itself come back through OnUnHandleAhieveOut into the
		// handler table.
		N_AchieveManager.Instance.achieveAllOutCallBack = OnAllAhieveOut;
		N_AchieveManager.Instance.unHandleAchieveOutCallBack = OnUnHandleAhieveOut;
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		AssignManager.Instance.goPanelTopMenu.transform.parent = nguiTopAnchor.transform;
		scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();

		scrTopMenu.Init( gameObject );
		PopupManager.Instance.ClearLoading();
	}

	/// <summary>
	/// Does not clear NetworkLock.
	/// </summary>
	IEnumerator OnUserLevelLimit(object packet)
	{
		Debug.LogWarning("OnUserLevelLimit");
		slotOptionInfo = packet as MPSC_SL_OPTION_INFO;
		objManager.setBetListLock();
		objManager.setAutoSpinListLabel();
		yield break;
	}
		
	/// <summary>
	/// Both amounts are added to the global totals, not assigned, so the packet carries changes;
	/// handling the same packet twice would count it twice.
	/// </summary>
	IEnumerator OnResChangeAccount(object packet)
	{
		MPSC_CHANGE_ACCOUNT pck = packet as MPSC_CHANGE_ACCOUNT;
		GlobalData.userTotalAccount += pck.n64DBAccount;
		GlobalData.userTotalPlayingAccount += pck.n64InplayMoney;
		GlobalData.updateTopMenuMoney();
		Debug.Log( changeAccountNum++ + " OnResChangeAccount " + pck.n64DBAccount + " " + pck.n64InplayMoney );
		NetworkLock = false;
		yield break;
	}
			
	/// <summary>
	/// The setter copies each new value to objManager.freeSpinCnt, so writes should go through the
	/// property; the decrement in sendSpinPacket does.
	/// </summary>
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
	
	
	/// <summary>
	/// Same mirroring as bFreeSpin_Count, into objManager.reSpinCnt.
	/// </summary>
	public byte bReSpin_Count
	{
		get
		{
			return _bReSpin_Count;
		}
		
		set
		{
			_bReSpin_Count = value;
			objManager.reSpinCnt = bReSpin_Count;
		}
	}

	/// <summary>
	/// Used only as a running number in the account-change log.
	/// </summary>
	public int changeAccountNum = 0;
	
	/// <summary>
	/// Taken from the start-game packet and from each result, and echoed in every spin request.
	/// </summary>
	public uint dwTableActionID = 0;
	/// <summary>
	/// -1 means no social round is tracked. OnPointTime adopts the first index it sees;
	/// OnResTableInfo and socialResultPopClose reset it.
	/// </summary>
	int nSocialIndex = -1;
	
	/// <summary>
	/// spin() sets Spin, and the end-of-round paths set End. The social-info and point-payment
	/// handlers apply their packets only at End and park them otherwise.
	/// </summary>
	eSLGameStatus gameStatus = eSLGameStatus.Ready;
	
	/// <summary>
	/// Cleared by each result and set again by OnStageClear or the first start-game packet;
	/// spinContinue waits on it.
	/// </summary>
	bool isStageClear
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
	 
	byte _bFreeSpin_Count = 0;
	byte _bReSpin_Count = 0;
	bool _isStageClear;
	public eSpin _espin = eSpin.Normal;
	/// <summary>
	/// Bet tab selected at the last normal spin; when it is 0, an unaffordable spin shows no store
	/// popup.
	/// </summary>
	int sentBetIndex;
	public byte bBonusStep;
	/// <summary>
	/// On a repeat start-game, the handler re-enables sending and returns; it also reconnects if
	/// the last spin's result never arrived, since isResultRecived stays false from send until
	/// result. The first time, it seeds the action id, spin counts and bet, then resumes either the
	/// bonus scatter or the spin chain.
	/// </summary>
	IEnumerator OnStartGame(object packet)
	{
		MPSC_SL90_START_GAME pck = packet as MPSC_SL90_START_GAME;
		if( !isResultRecived && isInited )
			NetworkManager.instance.tryConnectToNowGame( true );
		// Set before the early return, so a repeat start-game after a disconnect reopens the send
		// queue.
		isCanSendPacket = true;

		if( isInited ) 
		{
			yield break;
		}

		isInited = true;
		startGameCheck = true;
		dwTableActionID = pck.dwTableActionID;
		bFreeSpin_Count = pck.bFreeSpinCnt;
		bReSpin_Count = pck.bReSpinCnt;
		//-------------------------------Header--------------------------------------------
		objManager.setBetChipCurrent( pck.dwBetMoney );
		sentBetIndex = objManager.betTabObjs.SelectedIndex;
		//-------------------------------Header--------------------------------------------
		addUserTutoArrow();
		Debug.Log("OnStartGame bFreeSpin_Count " + bFreeSpin_Count);
		// Marked clear here so the spinContinue below does not start waiting for a stage-clear
		// packet.
		isStageClear = true;
		bPlayBonusGame = false;
		// A non-zero bBonus sends control to the reels' scatter display instead of the spin chain.
		if( pck.bBonus > 0  )
		{
			rillManager.isBonusGame = true;
			rillManager.showScatterSpin();
		}
		else
		{
			spinContinue();
		}
		
		NetworkLock = false;
		yield break;
	}
	
	bool isInited = false;
	
	public bool startGameCheck = false;
	public bool bPlayBonusGame = false;
	/// <summary>
	/// Checks once per frame; when the flag turns true it re-runs spinContinue, which re-evaluates
	/// every branch from the top.
	/// </summary>
	IEnumerator waitStageClear()
	{
		while( !isStageClear )
		{
			yield return 0;
		}
		spinContinue();
	}
	
	/// <summary>
	/// The four-second pause leaves the "you have free spins" message up before the free spin
	/// starts.
	/// </summary>
	IEnumerator spinInterval()
	{
	 	yield return new WaitForSeconds( 4.0f );
		spinBetMoney = objManager.getBetChip();
		spin();
	}

	public void spinDirect()
	{
		spinBetMoney = objManager.getBetChip();
		spin();
	}
	
	/// <summary>
	/// Checks run in priority order: an active bonus stops the chain, a bonus game shows the
	/// scatter, an uncleared stage waits, and a parked bankrupt packet is handled. After that,
	/// re-spins beat free spins, which beat normal play. Entering a new mode only switches the UI;
	/// the spin itself comes on a later call, when _espin already matches.
	/// </summary>
	void spinContinue()
	{
		Debug.Log( "spinContinue " );
		
		if( rillManager.isBonusActived )
		{
			return;
		}

		if( rillManager.isBonusGame )
		{
			rillManager.showScatterSpin();
			return;
		}
		
		if( !isStageClear )
		{
			StartCoroutine( waitStageClear() );
			return;
		}
		
		// OnPacket parks the bankrupt packet, so its popup shows here between spins and not in the
		// middle of a spin.
		if( bankrupPck != null )
		{
			callOnePacketHandle( bankrupPck );
			bankrupPck = null;
		}
		
		if( bReSpin_Count > 0 )
		{
			objManager.closeTabs();
			objManager.betBt.SetActive( false );
			if( _espin != eSpin.ReSpin )
			{
				_espin = eSpin.ReSpin;
				objManager.showRespinMode( bReSpin_Count );
			}
			else
			{
				spinBetMoney = objManager.getBetChip();
				spin();
			}
		}
		else if( bFreeSpin_Count > 0 || freeSpinGet > 0 )
		{
			isTutorialActived = false;
			if(tutoBetArrowObj != null) tutoBetArrowObj.SetActive(false);
			objManager.closeTabs();
			objManager.betBt.SetActive( false );
			if( _espin != eSpin.FreeSpin )
			{
				_espin = eSpin.FreeSpin;
				objManager.changeToUIMode( true, bFreeSpin_Count );
			}
			else
			{
				// New free spins are announced first, and the spin comes four seconds later
				// through showScatterInterval and spinInterval.
				if(freeSpinGet > 0)
				{
					StartCoroutine( showScatterInterval() );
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
			if( _espin != eSpin.Normal )
			{
				_espin = eSpin.Normal;
				objManager.changeToUIMode( false, 0 );
			}
			else
			{
				checkAutoSpin();
			}
		}
		// Line bet labels are reset with -1 whenever the round is not a free spin or a re-spin.
		if( _espin != eSpin.FreeSpin && _espin != eSpin.ReSpin )
		{
			objManager.setLineBetLabels(-1);
		}
	}
	
	/// <summary>
	/// Waits one frame and shows the award. freeSpinGet is cleared right after the delayed spin is
	/// scheduled, so the next spinContinue spins directly.
	/// </summary>
	IEnumerator showScatterInterval()
	{
		yield return 0;
		objManager.showYouHaveFreeSpin( freeSpinGet );
		StartCoroutine( spinInterval() );
		freeSpinGet = 0;
	}
	
	/// <summary>
	/// Decrements before spinning. For example, with a count of 1 it drops to 0, that spin goes
	/// out, and auto mode switches off, so the next normal continue shows the bet button.
	/// </summary>
	public void checkAutoSpin()
	{
		if( isAutoSpin )
		{
			nowAutoSpinCnt--;
			spinBetMoney = objManager.getBetChip();
			spin();
			
			if( nowAutoSpinCnt <=  0 )
			{
				setAutoSpin( false );
			}
		}
		else
		{
			objManager.betBt.SetActive( true );
		}
	}
	
	/// <summary>
	/// Ignored until the stage is clear, so the list cannot open mid-round.
	/// </summary>
	public void showAutoSpinList()
	{
		if( !isStageClear ) return;

		sndPlayer.playSound( 2 );
		objManager.autoSpinList.SetActive( true );
	}
	
	public void selectAutoSpin( tk2dUIItem p_item )
	{
		// The index comes from the item's name: "autoSpin2" gives 2 and selects autoSpinCnts[2].
		// int.Parse throws if the name doesn't follow that pattern.
		int idx = int.Parse(p_item.name.Replace("autoSpin",string.Empty));
		setAutoSpin( true, objManager.autoSpinCnts[ idx ] );
		objManager.autoSpinList.SetActive( false );
	}
	
	/// <summary>
	/// Turning auto on spins at once only when the table is idle (gameStatus End with no free spins
	/// left); otherwise it only arms the counter for checkAutoSpin. Turning it off zeroes the
	/// counter and resets the auto UI.
	/// </summary>
	void setAutoSpin( bool p_isAuto, int p_autoSpinCnt = 0 )
	{
		if( p_isAuto )
		{			
			isAutoSpin = true;
			objManager.setAutoSpin( 1 );
			nowAutoSpinCnt = p_autoSpinCnt;
			if( gameStatus == eSLGameStatus.End && bFreeSpin_Count == 0 )
			{
				objManager.betBt.SetActive( false );
				nowAutoSpinCnt--;
				spinBetMoney = objManager.getBetChip();
				spin();
				if( nowAutoSpinCnt <=  0 )
				{
					setAutoSpin( false );
				}
			}

		}
		else
		{
			nowAutoSpinCnt = 0;
			objManager.setAutoSpin( 0 );
			isAutoSpin = false;
		}
		
	}
	
	public void autoSpinOff()
	{
		sndPlayer.playSound( 2 );
		setAutoSpin( false, 0 );
	}
	
	int _nowAutoSpinCnt;
	public tk2dTextMesh autoSpinCntTxt;
	/// <summary>
	/// The setter also writes the count to autoSpinCntTxt, so that text must be assigned before any
	/// auto-spin state changes.
	/// </summary>
	int nowAutoSpinCnt
	{
		get{ return _nowAutoSpinCnt; }
		set
		{
			_nowAutoSpinCnt = value;
			autoSpinCntTxt.text = _nowAutoSpinCnt.ToString();
		}
	}

	/// <summary>
	/// Win labels and gameStatus change even when isSpined blocks the send. isSpined is set in
	/// sendSpinPacket and cleared in onSpinEnd, so only one select request is outstanding at a
	/// time.
	/// </summary>
	public void spin()
	{
		winchipUpdater.setLabelLongWithOrigin(0);
		FSwinchipUpdater.setLabelLongWithOrigin(0);
		gameStatus = eSLGameStatus.Spin ;
		
		if( isSpined )
		{
			return;
		} 
		StartCoroutine( sendSpinPacket() );
	}
	
	GameObject spinTimeMsgToast;
	void OnDestroy()
	{
		if( spinTimeMsgToast != null ) 
			Destroy( spinTimeMsgToast );
	}
	
	/// <summary>
	/// Started and stopped by name so stopSpinTimeToast can cancel it. If no result cancels it
	/// within 10 seconds, it shows the network-condition toast with a 10000-second display time.
	/// </summary>
	IEnumerator spinTimeCheck()
	{
		if( spinTimeMsgToast != null ) 
			Destroy( spinTimeMsgToast );
		yield return new WaitForSeconds( 10.0f );
		spinTimeMsgToast = PopupManager.Instance.showToastMsg( StringPack.STRING_CHECK_NET_CONDITION, 10000.0f, N_ToastMsg.ePopType.POP2 );
	}
	
	/// <summary>
	/// Stops any running timer first, so two countdowns never overlap.
	/// </summary>
	public void startSpinTimeToast()
	{
		stopSpinTimeToast();
		
		StartCoroutine( "spinTimeCheck" );
	}
	
	/// <summary>
	/// Fades an existing toast through SendMessage instead of destroying it; DontRequireReceiver
	/// avoids an error if it has no setFadeTime.
	/// </summary>
	void stopSpinTimeToast()
	{
		StopCoroutine( "spinTimeCheck" );
		if( spinTimeMsgToast != null )
			spinTimeMsgToast.SendMessage( "setFadeTime", 0, SendMessageOptions.DontRequireReceiver );
	}
	
	/// <summary>
	/// Builds the select request for the current mode. A normal spin charges bet × lines locally
	/// and aborts if money would go negative. Free spins and re-spins decrement their counters
	/// before the server answers, and a counter already at 0 triggers a reconnect instead. On
	/// success the reels start, the request is queued, and isSpined and isResultRecived record that
	/// a result is pending.
	/// </summary>
	public IEnumerator sendSpinPacket()
	{
		// No spin is sent once the game is quitting.
		if( N_GData.instance.isGameQuiting ) yield break;

		MPCS_SL90_SELECT_REQ selectResPck = new MPCS_SL90_SELECT_REQ();
		selectResPck.HWord =FPPacketSL90.HPD_SL90;
		selectResPck.LWord =FPPacketSL90.MPCS_SL90_SELECT_REQ_TAG;
		
		Debug.Log("MPCS_SL90_SELECT_REQ sendSpinPacket ");
		startSpinTimeToast();
		PopupManager.Instance.hideJackpotGuide();
		long lGameMoney = GlobalData.g_lGameMoney;
		switch(_espin)
		{
			case eSpin.Normal:
			
				objManager.setLineBetLabels(spinBetMoney);
				sndPlayer.playBGM(3);
				deleteTutoArrow();
				objManager.setSpinBt(1);
				
				sentBetIndex = objManager.betTabObjs.SelectedIndex;
				selectResPck.dwBetMoney = (uint)spinBetMoney;
				
				selectResPck.bActionType = 0;
				lastBetMoney = spinBetMoney;
				// Example: with money 1000, a bet of 50 and 25 lines, 1000 − 1250 = −250, so the
				// spin is refused below and auto spin stops.
				lGameMoney -= (spinBetMoney*(long)objManager.getSelectedLine());
				if(lGameMoney < 0)
				{
					Debug.LogWarning("Error not Money");
					stopSpinTimeToast();
					// The store offer appears only when the bet is above the lowest tab (index 0).
					if( sentBetIndex != 0 )
					{

						PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_STORE_GETCHIP, PopupManager.Instance.ShowStore ,false);
					}
					gameStatus = eSLGameStatus.End;
					nowAutoSpinCnt = 0;	
					objManager.setSpinBt(0);
					objManager.betBt.SetActive( true );
					isAutoSpin = false;
					yield break;
				}
				objManager.lastBetIndex = objManager.findBetIndex(lastBetMoney);
				
				// Points rise by the total bet; gamePoint becoming positive also stops
				// addUserTutoArrow from showing the arrow again.
				GlobalData.g_lFPPoint += (spinBetMoney*(long)objManager.getSelectedLine());
				AssignManager.Instance.gameLVTopUI.gamePoint += (spinBetMoney*(long)objManager.getSelectedLine());
				scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();

				Debug.Log("spinBetMoney " + spinBetMoney);
				GlobalData.SetUserGameMoney(lGameMoney);
				break;
				
			case eSpin.FreeSpin:
				sndPlayer.playBGM(4);
				// A free-spin mode with no spins left resyncs with the server by reconnecting
				// instead of sending.
				if(bFreeSpin_Count == 0)
				{
					NetworkManager.instance.tryConnectToNowGame( true );
					yield break;
				}
				bFreeSpinedCount++;
				bFreeSpin_Count--;
				
				objManager.setSpinBt(5);
				// Free spins send the current bet chip from objManager, not spinBetMoney, although
				// lastBetMoney still takes spinBetMoney.
				selectResPck.dwBetMoney = (uint)objManager.getBetChip();
				
				selectResPck.bActionType = 1;
				lastBetMoney = spinBetMoney;
				break;
			case eSpin.ReSpin:
				sndPlayer.playBGM(24);
				if(bReSpin_Count == 0)
				{
					NetworkManager.instance.tryConnectToNowGame( true );
					yield break;
				}
				bReSpinedCount++;
				bReSpin_Count--;
				
				objManager.setSpinBt(6);
				selectResPck.dwBetMoney = (uint)objManager.getBetChip();
				
				selectResPck.bActionType =2;
				lastBetMoney = spinBetMoney;
				break;
		}
		
		rillManager.startRoll(); 
		
		// Free spins skip the money animation; the if guards only this one call.
		if( _espin != eSpin.FreeSpin )
		scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(GlobalData.g_lTotAccount,0.5f);
		selectResPck.dwTableActionID = dwTableActionID;
		selectResPck.wKeyIndex = 0;
		selectResPck.bRelay = 0;
		selectResPck.bPacketType = 0;
		// Queued, not sent directly; Update sends it once isCanSendPacket is true.
		addSendPackQueue( selectResPck );
		// Lets a repeat start-game detect that this spin's result was lost.
		isResultRecived = false;
		isSpined = true;
		
		yield return 0;
	}
	
	
	/// <summary>
	/// Ignored during auto spin and outside normal mode; it hides the bet button before spinning at
	/// the current bet chip.
	/// </summary>
	public void spinClick()
	{
		if( isAutoSpin )
		{
			return;
		}

		if( _espin != eSpin.Normal ) return;

		objManager.betBt.SetActive( false );
		deleteTutoArrow();

		spinBetMoney = objManager.getBetChip();
		spin();
	}
	
	/// <summary>
	/// Same guards as spinClick, but it spins at the maximum bet chip without hiding the bet
	/// button.
	/// </summary>
	public void maxBetClick()
	{
		if( isAutoSpin )
		{
			return;
		}

		if( _espin != eSpin.Normal ) return;

		spinBetMoney = objManager.getMaxBetChip();
		spin();
	}
	IEnumerator OnResQuestComplete(object packet)
	{
		MPSC_QUEST_COMPLETE pck = packet as MPSC_QUEST_COMPLETE;
		Debug.Log("Quest Complete Packet : " + pck.wQuestInx);

		QuestManager.Instance.RegisterCompleteQuest(pck.wQuestInx);
		QuestManager.Instance.CheckShowCompleteQuest();

		NetworkLock = false;
		yield break;
	}

	IEnumerator popNextInterval( float p_time )
	{
		yield return new WaitForSeconds( p_time );
		N_AchieveManager.Instance.popNextAchieve();
	}
	
	/// <summary>
	/// Handles at most one packet per call, under a lock on the queue passed in; packets with no
	/// handler are dropped without a log.
	/// </summary>
	public void popPacketQueue( Queue<object> packetQueue )
	{
		lock( packetQueue )
		{
			object pck = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;
			
			if( pck != null )
			{
				System.Type packetType = pck.GetType();
				if( handlerTable.ContainsKey( packetType ) )
					StartCoroutine( handlerTable[packetType]( pck ) );
			}
		}
	}
	
	/// <summary>
	/// Runs the handler at once, bypassing both queues and NetworkLock; parked packets are replayed
	/// through here.
	/// </summary>
	public void callOnePacketHandle( object p_packet )
	{
		System.Type packetType = p_packet.GetType();
		if( handlerTable.ContainsKey( packetType ) )
			StartCoroutine( handlerTable[packetType]( p_packet ) );
	}
	
	/// <summary>
	/// Tries three steps in order: the next achieve packet, then the parked payment packet, and
	/// otherwise it ends the round, flushes parked social info and continues spinning.
	/// </summary>
	public void popNextAchieveQueue()
	{
		if( achieveQueue.Count > 0 )
		{
			popPacketQueue( achieveQueue );
		}
		else if( paymentPacket != null )
		{
			gameStatus = eSLGameStatus.End;
			callOnePacketHandle( paymentPacket ); 
		}
		else
		{
			gameStatus = eSLGameStatus.End;
			if( socialPointPrePck != null )
			{
				StartCoroutine( handlerTable[typeof( MPSC_SL90_SOCIAL_INFO )]( socialPointPrePck ) );
			}
			socialPointPrePck = null;
			spinContinue();
		}
	}
	
	/// <summary>
	/// Achievement and extra-game results go to the achievement manager. A bankrupt packet is
	/// parked for spinContinue, and a second one before then replaces the first. Everything else
	/// goes to the normal queue.
	/// </summary>
	public void OnPacket( object pck )
	{
		System.Type type = pck.GetType();
		
		Debug.Log("OnPacket ####### "+type.ToString());
		if( typeof( MPSC_ACHIEVE_INFO ) == type )
		{
			N_AchieveManager.Instance.addAchieve( pck );
		}
		else if( typeof( MPSC_SL90_EXTRAGAME_RESULT ) == type )
		{
			N_AchieveManager.Instance.addAchieve( pck );
		}
		else if( typeof( MPSC_BANKRUPT ) == type )
		{
			bankrupPck = pck;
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
	
	/// <summary>
	/// Null requests are ignored.
	/// </summary>
	public void addSendPackQueue( HS_PK_HEADER sendPck )
	{
		if( sendPck != null )
		{
			lock( sendPacketQueue )
			{
				sendPacketQueue.Enqueue( sendPck );
			}
		}
	}

	/// <summary>
	/// Blocks sending; queued requests stay queued until a start-game packet sets isCanSendPacket
	/// again.
	/// </summary>
	public void OnGameServerDisConnected()
	{
		N_GData.instance.isPreSceneLobby = false;
		isCanSendPacket = false;
		Debug.Log( "OnGameServerDisConnected" );
	}

	/// <summary>
	/// Each frame: pump the network manager, send at most one request, then, if unlocked, handle
	/// one quick packet or else one normal packet.
	/// </summary>
	void Update()
	{
		if( NetworkManager.instance )
			NetworkManager.instance.PopPacket( );

		lock( sendPacketQueue )
		{
			if( isCanSendPacket )
			{
                HS_PK_HEADER sendPck = sendPacketQueue.Count > 0 ? sendPacketQueue.Dequeue() : null;
				
				if( sendPck != null ) 
				{
					NetworkManager.SendPacketToGame( sendPck );
				}
			}
		}
		if( !NetworkLock )
		{
			lock( quickPacketQueue )
			{
				object quickPck = quickPacketQueue.Count > 0 ? quickPacketQueue.Dequeue() : null;
				
				if( quickPck != null )
				{
					System.Type packetType = quickPck.GetType();
					if( handlerTable.ContainsKey( packetType ) )
					{
						Debug.Log( "Quick Packet Queue Deque! " + packetType.Name );
						StartCoroutine( handlerTable[packetType]( quickPck ) );
					}
					// Returning here means the normal queue waits at least one more frame after a
					// quick packet.
					return;
				}
			}
			
			lock( packetQueue )
			{
				object pck = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;
				
				if( pck != null )
				{
					System.Type packetType = pck.GetType();
					if( handlerTable.ContainsKey( packetType ) )
					{
						Debug.Log( "Packet Queue Deque! " + packetType.Name );
						StartCoroutine( handlerTable[packetType]( pck ) );
					}
					else
					{
						Debug.Log("Received Game Packet, but Not handled. "+pck.GetType().Name);
					}
				}
			}
		}
		
	}

	
	/// <summary>
	/// Zero or negative gains show no coin effect.
	/// </summary>
	public void showCointEffect( long p_gainMoney )
	{
		if( p_gainMoney <= 0 ) return;
		CPopupManager.Instance.showEarnMoneyCoinEff( p_gainMoney , 0 , objManager.getTotalBet() );
	}

	public void setEarnMoney()
	{
	}

	/// <summary>
	/// False until the first start-game packet, so requests queued before then wait.
	/// </summary>
	bool isCanSendPacket;
	/// <summary>
	/// Seconds left for a parked point-time packet; timerMinus counts it down.
	/// </summary>
	ushort wTimeForSocial;
	/// <summary>
	/// A point-time packet for a social index other than the tracked one, kept until
	/// socialResultPopClose replays it.
	/// </summary>
	MPSC_SL90_POINT_TIME pointTimePck = null;
	/// <summary>
	/// Latest social info that could not be applied yet; replayed when the round ends or a matching
	/// point-time arrives.
	/// </summary>
	MPSC_SL90_SOCIAL_INFO socialPointPrePck = null;
	/// <summary>
	/// Payment packet parked by OnPointPayment and replayed by popNextAchieveQueue or
	/// OnAllAhieveOut.
	/// </summary>
	object paymentPacket = null;
	
	/// <summary>
	/// OnResRStatusInfo reads the first four entries.
	/// </summary>
	long[] n64BetChip;
	uint[] bonusTableInfo;
	
	long resultGainMoney;
	byte bWinningMode;
	public long lastBetMoney = 0;
	public GameObject stopBt, skipBt;
	
	/// <summary>
	/// Set by OnPacket and consumed by spinContinue.
	/// </summary>
	object bankrupPck = null;
	
	bool isJackpotGuideShow = false;
	
	long jackpotMoney = 0;
	long FreespinResultGainMoney = 0;
	
	public GOFBonusGame bonusGame;
	GameObject msgPop;
	bool isLockCheck = false;
	long bonusResult = 0;
	byte bonusFreeSpin = 0;
	bool isAutoSpin;

	byte bFreeSpinedCount = 0;
	byte bReSpinedCount = 0;
	public bool isSpined = false;
	long spinBetMoney = 0;
	/// <summary>
	/// Free spins newly won since the last count update, set by setFreeSpinGet.
	/// </summary>
	byte freeSpinGet = 0;
	public bool isBonusGameResult = false;
	bool isResultRecived = true; //When First Start.
	/// <summary>
	/// Ticks once per second until stopped by name.
	/// </summary>
	IEnumerator timerMinus()
	{
		while(true)
		{
			yield return new WaitForSeconds(1);
			wTimeForSocial--;
		}
	}
	
	/// <summary>
	/// The first index seen is adopted. A packet for the tracked index shows the saved countdown
	/// when one was parked for that same index, and otherwise the packet's own time; it also
	/// flushes parked social info. A packet for another index is parked and its countdown starts.
	/// Example: tracking 3, packet 4 with 60 arrives and counts down; socialResultPopClose later
	/// resets to -1 and replays it, index 4 is adopted, the remaining seconds are shown, and the
	/// parked packet is cleared.
	/// </summary>
	IEnumerator OnPointTime(object packet)
	{
		MPSC_SL90_POINT_TIME pck = packet as MPSC_SL90_POINT_TIME;
		StopCoroutine( "timerMinus" );
		if( nSocialIndex == -1 )
		{
			nSocialIndex = pck.nSocialIndex;
		}
		
		if( nSocialIndex == pck.nSocialIndex  )
		{
			if( pointTimePck != null && pointTimePck.nSocialIndex == pck.nSocialIndex )
			{
				objManager.socialTimer.setTimeText( wTimeForSocial , false );
				Debug.LogWarning( "set before time " + pck.nSocialIndex + " Time:" + wTimeForSocial );
			}
			else
			{
				objManager.socialTimer.setTimeText( pck.wTime , false );
				Debug.LogWarning( "set  time " + pck.nSocialIndex + " Time:" + pck.wTime );
			}
			
		
			if( socialPointPrePck != null ) StartCoroutine( handlerTable[typeof( MPSC_SL90_SOCIAL_INFO )](socialPointPrePck ) );
			socialPointPrePck = null;
			if (pointTimePck != null && pointTimePck.nSocialIndex != pck.nSocialIndex)
				StartCoroutine("timerMinus");
			else
				pointTimePck = null;
		}
		else
		{
			pointTimePck = pck;
			StartCoroutine( "timerMinus" );
			wTimeForSocial = pck.wTime;
			
			Debug.Log( "save time " + pck.nSocialIndex + " Time:" + pointTimePck );
		}
		
		yield break;
	}
	
	/// <summary>
	/// Passes the seat state straight to the user manager.
	/// </summary>
	IEnumerator OnResSeatInfo( object packet )
	{		
		MPSC_SEAT_INFO pck = packet as MPSC_SEAT_INFO;
		userInfoManager.setSeatState( pck );
		yield break;
	}
	
	/// <summary>
	/// Adds the seated user's data at the packet's seat.
	/// </summary>
	IEnumerator OnResSitDown( object packet )
	{		
		MPSC_SEAT_DOWN3 pck = packet as MPSC_SEAT_DOWN3;
		userInfoManager.addUserInfo( pck.cSeat, pck.rSeatData );
		yield break;
	}

	/// <summary>
	/// Applied only for the tracked index once the round has ended; otherwise it is parked, and a
	/// newer packet replaces an older one.
	/// </summary>
	IEnumerator OnSocialInfo( object packet )
	{
		MPSC_SL90_SOCIAL_INFO pck = packet as MPSC_SL90_SOCIAL_INFO;
		
		if( pck.nSocialIndex == nSocialIndex && gameStatus == eSLGameStatus.End )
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
		
		// Only type 6 is handled; other message types are ignored.
		if( pck.bType == 6 ) // 이모티콘
		{
			Debug.Log("Robin Emoticon ________________________________________ : "+pck.pMsg);
			Debug.Log("Robin Emoticon ________ "+pck.cSeat);

			userInfoManager.showEmoticon( pck.cSeat, pck.pMsg );
		}
		yield break;
	}
	
	/// <summary>
	/// Plays the click sound and opens the emoticon picker.
	/// </summary>
	public void OnClickEmoticon()
	{
		sndPlayer.playSound( 2 );
		PopupManager.Instance.ShowEmoticon();
	}
	
	/// <summary>
	/// Zeroes table and seat points for six seats, stops tracking the social index, replays any
	/// parked point-time packet, and resumes the achievement flow if the round is over.
	/// </summary>
	public void socialResultPopClose()
	{
		objManager.setSocialPoint( 0 );

		long[] remainpoints = new long[6]{ 0,0,0,0,0,0 };
		userInfoManager.setUsersSoclaiPoint( remainpoints );
		
		nSocialIndex = -1;
		
		if( pointTimePck != null )
			StartCoroutine( handlerTable[typeof( MPSC_SL90_POINT_TIME )](pointTimePck ) );

		if( gameStatus == eSLGameStatus.End )
		N_AchieveManager.Instance.popNextAchieve();
	}
	
	/// <summary>
	/// Shown only when the round has ended, no achieve packets are queued and the UI is not
	/// mid-change; otherwise it is parked. Unlike the other handlers it writes the lock field
	/// directly, which has the same effect.
	/// </summary>
	IEnumerator OnPointPayment( object packet )
	{		
		MPSC_SL90_POINT_PAYMENT pck = packet as MPSC_SL90_POINT_PAYMENT;
		if( gameStatus == eSLGameStatus.End && achieveQueue.Count == 0 && !objManager.isUIChanging  )
		{
			paymentPacket = null;
			userInfoManager.showSocialResult( pck );
		}
		else { paymentPacket = packet; }
		networkLock = false;
		yield break;
	}
	
	/// <summary>
	/// Assigns (not adds) the DB account, resets social tracking and stores bet chips, pay table
	/// and seats. When already initialized it waits one frame, then finds this user's seat by user
	/// number to set in-play money; if the user is missing, the seat becomes -1 and in-play money
	/// 0.
	/// </summary>
	IEnumerator OnResTableInfo( object pak)
	{
		MPSC_SL90_TABLE_INFO pck =  pak as MPSC_SL90_TABLE_INFO;
		GlobalData.userTotalAccount =  pck.n64DBAccount ;
		nSocialIndex = -1;
		
		Debug.Log("nSocialIndex OnResTableInfo "+nSocialIndex + " DBAccount = "+pck.n64DBAccount);
		n64BetChip = pck.n64BetChip;
		bonusTableInfo = pck.rPayTable.dwBonusReward;
		
		objManager.socialTimer.maxTimeValue = pck.wSocialLimitTime;
		
		objManager.setBetChips( pck.n64BetChip );

		userInfoManager.addUsersInfo( pck.rSeatData );

		AndroidManager.Instance.sendBuyPacket();

		objManager.paytableInfo = pck.rPayTable;
	   if( isInited ) yield return 0;

        // A negative seat means this user is not seated, so in-play money is zeroed.
        if( GlobalData.g_bMySeat >= 0 )
		{
			bool found = false; 
			for( int i = 0; i< pck.rSeatData.Length; ++i )
			{
				if( pck.rSeatData[i].nUserNo == GlobalData.g_iMyUserNo )
                {
					found = true;
                    GlobalData.userTotalPlayingAccount = pck.rSeatData[i].n64InplayMoney;
                    if (GlobalData.g_bMySeat != i)
                    { 
                        GlobalData.g_bMySeat = (sbyte)i;
                    }
                }
			}
			if( !found )
			{
				Debug.Log( "myseat " + GlobalData.g_bMySeat +" is > 0 but not found in table !!!" );
				GlobalData.g_bMySeat = -1; 
				GlobalData.userTotalPlayingAccount = 0 ;
			}
		}
		else
		{
			GlobalData.userTotalPlayingAccount = 0 ;
		}
		GlobalData.updateTopMenuMoney();

		gameStatus = eSLGameStatus.End;
		NetworkLock = false;
		
		yield break;
	}
	
	/// <summary>
	/// Replaces the bet chip list and clears NetworkLock.
	/// </summary>
	IEnumerator OnResBettingChips( object packet)
	{		
		MPSC_SC_BETTING_CHIPS pck = packet as MPSC_SC_BETTING_CHIPS;
		
		objManager.setBetChips( pck.n64BetChip );
		NetworkLock = false;
		
		yield break;
	}
	
	
	/// <summary>
	/// The new award is the server count minus the local count; for example, server 8 with 5 local
	/// gives 3. With no local spins left, the count is taken as-is and nothing is announced.
	/// </summary>
	void setFreeSpinGet(byte p_freeSpinCnt)
	{
		freeSpinGet = 0;
		freeSpinGet = (byte)(p_freeSpinCnt - bFreeSpin_Count);
		if(bFreeSpin_Count <= 0)
		{
			freeSpinGet = 0;
			bFreeSpin_Count = p_freeSpinCnt;
		}
	}

	/// <summary>
	/// Cancels the network toast and bumps the level-UI result counter, animating and resetting at
	/// gameResultShowCnt (every fifth result when it is 5). bSpinMode 3 ends the spin directly; any
	/// other mode updates the spin counts and hands the result to the reels. Clearing isStageClear
	/// makes the next spinContinue wait for OnStageClear.
	/// </summary>
	IEnumerator OnResResultInfo(object packet)
	{
		stopSpinTimeToast();
		AssignManager.Instance.gameLVTopUI.gameResultCnt++;
		if(AssignManager.Instance.gameLVTopUI.gameResultCnt >= AssignManager.Instance.gameLVTopUI.gameResultShowCnt)
		{
			AssignManager.Instance.gameLVTopUI.showAni();
			AssignManager.Instance.gameLVTopUI.gameResultCnt = 0;
		}

		MPSC_SL90_RESULT_INFO pck = packet as MPSC_SL90_RESULT_INFO;
		resultGainMoney = pck.n64GainMoney;
		isStageClear = false;
		isResultRecived = true;
		if(pck.bSpinMode == 3)
		{
			onSpinEnd();
		} else {
			
			setFreeSpinGet(pck.bFreeSpin_Count);
			bReSpin_Count = pck.bReSpin_Count;
			
			rillManager.setResult( pck );
		}
		
		dwTableActionID = pck.dwTableActionID; 
		Debug.Log("pck.bFreeSpin_Count " + pck.bFreeSpin_Count );
		Debug.Log("bFreeSpin_Count " + bFreeSpin_Count );

		NetworkLock = false;
		yield break;
	}
	
	/// <summary>
	/// Hides the skip button so it can't be pressed twice, then skips the reel animation.
	/// </summary>
	public void clickSkip()
	{
		skipBt.SetActive(false);
		rillManager.skip();
	}
	
	/// <summary>
	/// Hides the stop button, then stops the reels.
	/// </summary>
	public void clickStopBt()
	{
		stopBt.SetActive(false);
		rillManager.rillStop();
	}
	
	/// <summary>
	/// Requests the time bonus while no "timebonus" preference exists, sets the BGM, credits quest
	/// 575 for a big win in re-spin, and clears isSpined so a new spin can be sent. It then passes
	/// the total bet to the achievement manager and pops the next achievement; OnAllAhieveOut is
	/// registered as that manager's all-out callback.
	/// </summary>
	public void onSpinEnd()
	{
		//BigWin 계산중, bgm 리셋처리 AchieveManager isHasBigWin 체크
		if(!PlayerPrefs.HasKey("timebonus"))
		{
			// The parameter lambda returns false when the user number is 0 or the login token is
			// empty; otherwise it appends user number, token and 0 as URI parameters.
			AndroidManager.Instance.mgasclient.Enq(MGASElement.Create().SetController("/TimeBonus").SetParam(new MGASSetParam((el) =>
			{
				if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) return false;
	      	  	
				el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken).AddURiParam(0);
				
				return true;
			})).SetCallback(ApiTimeBonusCallback));
		}
		
		
		if( N_AchieveManager.Instance.isHasBigWin() && _espin != eSpin.FreeSpin)
		{
			sndPlayer.stopBGM();
		}
		else
		{
			sndPlayer.stopBGMContinue();
		}
		
		if(N_AchieveManager.Instance.isHasBigWin() && _espin == eSpin.ReSpin)
		{
			QuestManager.Instance.CheckCompleteQuest(575, 1);
		}
		startGameCheck = false;
		AssignManager.Instance.gameLVTopUI.updateGage();
		scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();

		isSpined = false;

		objManager.setSpinBt(1);

		N_AchieveManager.Instance.totalBet = objManager.getTotalBet();
		N_AchieveManager.Instance.popNextAchieve();
	}
	/// <summary>
	/// Parses the JSON reply; PROC_STAT "00" registers the bonus type and remaining seconds unless
	/// the preference key appeared meanwhile. The other listed codes do nothing, and a failed call
	/// only logs.
	/// </summary>
	void ApiTimeBonusCallback(RESULT result, string text)
	{
		if( result == RESULT.SUCCESS )
		{
			string szResult = text;
			
			Debug.Log( string.Format("CBApiTimeBonusCollect => {0}", szResult) );
			
			JSONNode N = JSON.Parse( szResult );
			if( N == null )
			{
				return;
			}
			
			Debug.Log( "EQManager::ReceiveApi Node:"+ N.ToString() );
			switch( N["Result"]["PROC_STAT"].Value )
			{
			case "00" :
				{
					if(!PlayerPrefs.HasKey("timebonus"))
					{
						int BonusType = N["List"]["BONUS_TYPE"].AsInt;
						int remainTime = N["List"]["REMAIN_SECOND"].AsInt;
						GameManager.Instance.RegisterTimeBonus(BonusType,remainTime);
					}
				}
				break;
				
			case "21":// 잘못된 파라메터
				break;
			case "22":// TimeOut
				break;
			case "23" : // Exception
				break;
			} // Switch
		}
		else
		{
			FailedCBApiTimeBonus();
		}
	}
	
	void FailedCBApiTimeBonus()
	{
		Debug.Log( "FailedCBApiTimeBonusInfo" );
	}
	
	/// <summary>
	/// Records client and server totals before going to the lobby. StopAllCoroutines runs last and
	/// also stops timers such as timerMinus.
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
	
	/// <summary>
	/// Shows the bankrupt and offer popups and clears NetworkLock only after two seconds.
	/// </summary>
	IEnumerator OnResBankrupt( object packet )
	{
		MPSC_BANKRUPT pck = packet as MPSC_BANKRUPT;
		Debug.Log("OnResBankrupt dwBankruptSeatMark:"+pck.dwBankruptSeatMark);
		PopupManager.Instance.ShowBankup();
		PopupManager.Instance.ShowOffer();
		
		
		yield return new WaitForSeconds(2f);
		NetworkLock = false;
	}
	
	/// <summary>
	/// Type 4 updates the jackpot, but not while a bonus is active. The first time, it builds the
	/// guide from bet × lines for four chips; for example, chips {100,200,500,1000} with 20 lines
	/// give {2000,4000,10000,20000}, and 20000 is passed as the fourth. n64BetChip needs at least
	/// four entries.
	/// </summary>
	IEnumerator OnResRStatusInfo( object packet )
	{
		MPSC_R_STATUS_INFO pck = packet as MPSC_R_STATUS_INFO;
		if( pck.bType == 4 && !rillManager.isBonusActived  )
		{
			AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().OnJackpotRenew(pck.n64Data);
			if(!isJackpotGuideShow)
			{
				long[] tBetChips = new long[4];
				for( int i = 0; i < tBetChips.Length; i++ )
				{
					tBetChips[i] = n64BetChip[i] * objManager.getSelectedLine();
				}
				
				
				PopupManager.Instance.initJackpotGuide( 0, null, pck.n64Data, tBetChips[3], tBetChips );
				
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
	/// Releases waitStageClear; NetworkLock is left as it is.
	/// </summary>
	IEnumerator OnStageClear( object packet )
	{
		isStageClear = true;
		yield break;
	}
	
	/// <summary>
	/// bType 2 shows the re-spin summary and resets its counter. bType 1 tweens the win labels for
	/// 0.7 s, shows the free-spin end UI, waits 2.2 s, then shows the summary. bType 3 awards
	/// scatter spins unless a big win is pending. Any other type closes through resultClose.
	/// </summary>
	IEnumerator OnExtraGameResult( object packet )
	{
		MPSC_SL90_EXTRAGAME_RESULT pck = packet as MPSC_SL90_EXTRAGAME_RESULT;
		Debug.Log("MPSC_SL90_EXTRAGAME_RESULT pck.bType "+pck.bType);
		if( pck.bType == 2 ) // respin
		{
			objManager.showReSpinResult( bReSpinedCount,pck.n64TotalEarnMoney , resultClose );
			bReSpinedCount = 0;
		}
		else if( pck.bType == 1 ) //free spin
		{
			FreespinResultGainMoney = 0;
			if(totalWinchipUpdater.gameObject.activeSelf) totalWinchipUpdater.setLabelLongTextTween(totalWinchipUpdater.originalValue + resultGainMoney ,0f,0.7f,false);
			winchipUpdater.setLabelLongWithOrigin(resultGainMoney);
			
			if(FStotalWinchipUpdater.gameObject.activeSelf) FStotalWinchipUpdater.setLabelLongTextTween(FStotalWinchipUpdater.originalValue + resultGainMoney ,0f,0.7f,false);
			FSwinchipUpdater.setLabelLongWithOrigin(resultGainMoney);
			
			FreespinResultGainMoney = pck.n64TotalEarnMoney;
			yield return new WaitForSeconds(0.7f);

			objManager.FreespinEndUIShow();

			yield return new WaitForSeconds(2.2f);
			objManager.showFreeSpinResult(bFreeSpinedCount,pck.n64TotalEarnMoney, freeSpinResultClose);
			bFreeSpinedCount = 0;
		}
		else if( pck.bType == 3 ) // scatter
		{
			if( !N_AchieveManager.Instance.isHasBigWin()  )
			{
				setFreeSpinGet(pck.bEarnFreeSpin);
				showCointEffect( pck.n64TotalEarnMoney );
				objManager.showBonusResult( pck.bEarnFreeSpin, pck.n64TotalEarnMoney, resultClose );
			}
		}
		else
		{
			resultClose();
		}
		
		NetworkLock = false;
		yield break;
	}
	
	/// <summary>
	/// Shows the coin effect unless a big win is pending, then runs the same level gate as
	/// resultClose before popping the next achievement.
	/// </summary>
	public void freeSpinResultClose()
	{
		if(!N_AchieveManager.Instance.isHasBigWin()  )
		{
			showCointEffect( FreespinResultGainMoney );
		}
		
		sndPlayer.stopBGMContinue();
		if(!isLockCheck)
		{
			foreach(SimpleJSON.JSONNode node in N_GData.instance.gameOpenConditionByUserLv)
			{
				if(node["gameType"].AsInt == LobbyManager.Instance.bGameType)
				{
					if(GlobalData.g_bLevel < node["usrLv"].AsInt)
					{
						msgPop = PopupManager.Instance.CreatePopup_Ok( 
						string.Format( StringPack.STRING_EVENT_OUT_MSG , node["usrLv"].Value ), onEventOutMsgClose, false);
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
	/// Checks the level gate for the current game type: the first matching entry decides, and a
	/// user below its level gets a popup and is sent to the lobby without popping the achievement.
	/// isLockCheck is set only when the gate passes, so a passed check is not repeated.
	/// </summary>
	public void resultClose()
	{
		sndPlayer.stopBGMContinue();
		if(!isLockCheck)
		{
			foreach(SimpleJSON.JSONNode node in N_GData.instance.gameOpenConditionByUserLv)
			{
				if(node["gameType"].AsInt == LobbyManager.Instance.bGameType)
				{
					if(GlobalData.g_bLevel < node["usrLv"].AsInt)
					{
						msgPop = PopupManager.Instance.CreatePopup_Ok( 
						string.Format( StringPack.STRING_EVENT_OUT_MSG , node["usrLv"].Value ), onEventOutMsgClose, false);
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
	/// Closes the bonus game and restores the UI; bonusGameType 4 calls AllUIShow(false) while
	/// every other type calls it with true. The bonus result request is queued 1.2 s later by
	/// BonusGameEnd.
	/// </summary>
	public void bonusResultClose(byte bonusGameType)
	{
		scrTopMenu.TopUIShow( false );

		rillManager.isBonusActived = false;
		bonusGame.gameObject.SetActive( false );
		objManager.autoSpinBts[0].transform.GetComponent<BoxCollider>().enabled = true;

	    objManager.socialTimer.transform.gameObject.SetActive( true );
		if(bonusGameType == 4) objManager.AllUIShow(false);
		else objManager.AllUIShow(true);
		StartCoroutine("BonusGameEnd");
	}
	
	/// <summary>
	/// Sends the bonus-result request as an empty-body packet tagged with the SL90 header words.
	/// </summary>
	IEnumerator BonusGameEnd()
	{
		yield return new WaitForSeconds(1.2f);
		MPCS_EMPTY selectResPck = new MPCS_EMPTY();
		selectResPck.HWord = FPPacketSL90.HPD_SL90;
		selectResPck.LWord = FPPacketSL90.MPCS_SL90_BONUS_RESULT_REQ_TAG;
		addSendPackQueue( selectResPck );
	}
	
	public void OnTopUIClose()
	{
	}

	public void onHideTopUI()
	{
		scrTopMenu.TopUIHide(true);
	}
	
	/// <summary>
	/// Calls onSpinEnd after the given delay.
	/// </summary>
	IEnumerator onSpinEndInterval( float p_time )
	{
		yield return new WaitForSeconds( p_time );
		onSpinEnd();
	}
	
	
	/// <summary>
	/// Destroys the level popup, returns to the lobby and stops all coroutines.
	/// </summary>
	public void onEventOutMsgClose()
	{
		Destroy( msgPop );
		NetworkManager.instance.OnGotoCasinoLobby();
        StopAllCoroutines();
	}

	/// <summary>
	/// Static, so the flag is shared by all instances and keeps its value between loads of this
	/// scene.
	/// </summary>
	public static bool isTutorialActived = false;
	public GameObject tutoBetArrowObj;
	
	/// <summary>
	/// Shows the bet arrow only to players with no game points yet, and only once while the flag
	/// stays set.
	/// </summary>
	public void addUserTutoArrow()
	{
		if(AssignManager.Instance.gameLVTopUI.gamePoint > 0) return; 
		if(isTutorialActived) return;
		if(tutoBetArrowObj == null) return;
		isTutorialActived = true;
		tutoBetArrowObj.SetActive(true);
	}
	
	/// <summary>
	/// Destroys the arrow and nulls the field, so addUserTutoArrow returns early from then on.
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
	/// Follows the same order as popNextAchieveQueue but checks the manager's achieveCnt; before
	/// continuing, it also settles the win labels to resultGainMoney.
	/// </summary>
	public void OnAllAhieveOut()
	{
		objManager.setBetListLock();
		objManager.setAutoSpinListLabel();

		if( N_AchieveManager.Instance.achieveCnt > 0 )
		{
			N_AchieveManager.Instance.popNextAchieve();
		}
		else if( paymentPacket != null  )
		{
			gameStatus = eSLGameStatus.End;
			callOnePacketHandle( paymentPacket ); 
		}
		else
		{
			gameStatus = eSLGameStatus.End;
			if( socialPointPrePck != null )
			{
				StartCoroutine( handlerTable[typeof( MPSC_SL90_SOCIAL_INFO )]( socialPointPrePck ) );
			}
			socialPointPrePck = null;
			//초기화하면 원래 적용되지 못했던 배당값이 적용됨으로 얼럿이 이때 초기화해준다.
			if(totalWinchipUpdater.gameObject.activeSelf) totalWinchipUpdater.setLabelLongTextTween(totalWinchipUpdater.originalValue + resultGainMoney ,0f,0.7f,false);
			winchipUpdater.setLabelLongWithOrigin(resultGainMoney);
			
			if(FStotalWinchipUpdater.gameObject.activeSelf) FStotalWinchipUpdater.setLabelLongTextTween(FStotalWinchipUpdater.originalValue + resultGainMoney ,0f,0.7f,false);
			FSwinchipUpdater.setLabelLongWithOrigin(resultGainMoney);
			
			spinContinue();
		}
	
	}
	
	/// <summary>
	/// Sends packets the achievement manager did not handle straight to their handlers, bypassing
	/// the queues.
	/// </summary>
	public void OnUnHandleAhieveOut(object pck)
	{
		callOnePacketHandle( pck );
	}
	
	/// <summary>
	/// Passes the bonus packet to the bonus game and clears NetworkLock.
	/// </summary>
	IEnumerator OnBonusGameInfo(object packet)
	{
		MPSC_SL90_BONUS_INFO pck = packet as MPSC_SL90_BONUS_INFO;
		bonusGame.bonusGamePacketCheck( pck );
		NetworkLock = false;
		yield break;
	}
	
	/// <summary>
	/// Entry 3 is shown as money scaled by the total bet (50 × 1000 = 50000), and the others as raw
	/// numbers. bonusTableInfo comes from OnResTableInfo and needs at least as many entries as
	/// there are labels.
	/// </summary>
	public void BonusGameRewardInfo()
	{
		for(int i = 0; i < bonusRewardInfoTxt.Length; i++)
		{
			if(i == 3) bonusRewardInfoTxt[i].GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(bonusTableInfo[i]*objManager.getTotalBet(), GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL );
			else bonusRewardInfoTxt[i].GetComponent<tk2dTextMesh>().text = bonusTableInfo[i].ToString();
		}
	}
	
	public GameObject[] bonusRewardInfoTxt;
}
