/*
 * Runs one poker table scene, in either normal or quick mode, by turning server packets into seat,
 * chip, card and button updates. OnPacket and OnQuickPacket put incoming packet objects on two
 * queues. Each frame, Update takes at most one packet, looks up a coroutine handler by the
 * packet's exact runtime type in _handlerTable, and starts it. NetworkLock pauses the normal queue
 * until the running handler clears it, often after an animation wait, and it is forced off after
 * five seconds. Quick mode (LobbyManager bGameType 2) swaps in its own rebuy controls and
 * background and moves between tables by reloading the scene. Static fields carry the target table
 * across that reload.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;

using Holoville.HOTween;

using SimpleJSON;

public class QHGameScene : MonoBehaviour
{
	/// <summary>
	/// Static, so it survives scene reloads. The value 255 means no channel is known yet, and Awake
	/// then hides the channel sprite. UpdateChannelInfo overwrites it with the blind step it
	/// receives.
	/// </summary>
	public static byte channelType = 255;

	public GameObject dummyObj;

	/// <summary>
	/// Set by the first table-info snapshot. OnTableMoveNotice plays the camera slide to the next
	/// table only once this is true.
	/// </summary>
	bool isTableInfoRecieved = false;
	/// <summary>
	/// Makes sure updateRebuyState is sent only once per scene instance, the first time the local
	/// seat becomes known through table info or seat-down.
	/// </summary>
	bool isRebuyStateInited = false;

	/// <summary>
	/// Set by OnResSelectInfo when the local seat bets more than zero. isBetted gates the
	/// time-bonus request after stage end. bettedMoney holds the most recent bet amount, not a
	/// running total, and is handed to the achievement manager in OnResResultInfo.
	/// </summary>
	bool isBetted = false;
	long bettedMoney = 0L;

	GameObject sitDownToast;

	/// <summary>
	/// Set from the table option as big blind times wForPlayRecommandLimit. For example, a big
	/// blind of 100 and a limit of 40 give 4000. updateRebuyBt compares the in-play money against
	/// it.
	/// </summary>
	long defaultRebuyMoney = 0L;

	public QHDisconnectPop disconnectPop;

	long myGainMoney = 0L;
	int changeAccountNum = 0;

	/// <summary>
	/// A quick-mode stage-end request that arrived while achievements were still pending. OnPacket
	/// holds it here instead of queuing it, and OnAllAhieveOut replays it.
	/// </summary>
	public MPSC_STAGE_END_REQ qhStageEndPck;
	
	/// <summary>
	/// The last hands-info packet. OnResPotInfo reads winners' hand ranks and best cards from it,
	/// so a hands-info packet has to arrive before the pot info.
	/// </summary>
	MPSC_HO_HANDS_INFO tmpHandsInfo;

	public Transform bottomBtUI;

	public QHUser dummyMyUserSlot;

	GameObject waitToastMsg;

	/// <summary>
	/// True while the table-move camera slide runs. OnTableMoveReq waits in a loop until
	/// qhNotiMoveDone clears it before it reloads the scene.
	/// </summary>
	bool isQuickTableMoveAni = false;

	public Camera hoMainCamera;
	public GameObject moveCamera;

	public GameObject moveTableObj;
	/// <summary>
	/// Static, so the table number set by OnTableMoveReq survives Application.LoadLevel and can be
	/// read by sendTableMove in the new scene instance.
	/// </summary>
	public static ushort targetWTableNo;

	/// <summary>
	/// Returns true when any bit of _f is also set in _b. For example, _b = 3 and _f = 1 gives
	/// true, while _b = 2 and _f = 1 gives false.
	/// </summary>
	bool BITCOMPARE(uint _b, uint _f) { return ((_b & _f) != 0) ? true : false; }

	public QHOptionUI optionUI;
	public GameObject optionDimBt;

	/// <summary>
	/// Static flag set just before the quick-mode scene reload. sendTableMove consumes it in the
	/// next Start and clears it, so the move is sent only once.
	/// </summary>
	public static bool isQuickMove = false;

	// 퀵홀덤 빠른테이블 이동
	public static bool isQuickHoldem = false;

	[SerializeField]
	protected QHUserSlot _goUserSlot;

	[SerializeField]
	protected QHTableCard _goTableCard;

	[SerializeField]
	protected QHUserChip _goUserChip;

	[SerializeField]
	protected UserCard _goUserCard;

	[SerializeField]
	protected QHHandRankings _goHandRanking;

	public QHEventBetButtonController _goBetEventController;

	[SerializeField]
	protected tk2dSpriteAnimator _goTableAni;

	[SerializeField]
	protected UISprite _spriteTable;

	[SerializeField]
	protected GameObject _goBtnAddon;

	// 이모티콘.
	[SerializeField]
	protected tk2dUIUpDownButtonExt _BtnEmoticon;

	[SerializeField]
	protected GameObject goAnchorTop;

	// Control button
	[SerializeField]
    private GameObject goBtnMenu;
	[SerializeField]
    private GameObject goBtnTrans;
	[SerializeField]
	private GameObject goBtnTimeLimmit;

	public QHBonusUI bonusUI;
	
	public tk2dUIToggleControl rebuyBt;

	private PanelTopUIMenu scrTopMenu = null;

	// TOP
	public UILabel _lbRoomNum;
	public UILabel _lbBlind;
    public UILabel _lbTime;

	//SCENE Control
    public GameObject[] backgrounds;

	// 블럼
    public long _lSBlind = 0L;
    public long _lBBlind = 0L;

	// 토너먼트
	public float _fLevelupTime = 0f;
	public float _fBreakTime = 0f;

	// 시그널 - 현재 프로세싱 상태
	private bool _NetworkLock = false;
	/// <summary>
	/// Counts the seconds NetworkLock has been held. Update releases the lock by force when this
	/// passes 5.
	/// </summary>
	private float _fLockTime = 0f;

    /// <summary>
    /// While true, Update starts no handler from the normal queue. Handlers clear it as their last
    /// step, usually after a WaitForSeconds, so the animations of consecutive packets play one
    /// after another instead of overlapping.
    /// </summary>
    public bool NetworkLock
    {
        get
        {
            return _NetworkLock;
        }
        set
        {
            _NetworkLock = value;
        }
    }

	/// <summary>
	/// The type of the most recently dispatched packet. It is used only to name the packet in the
	/// lock-timeout error log.
	/// </summary>
	protected System.Type _LockPacketType = null;

	/// <summary>
	/// Handlers are coroutines, so they can yield waits before releasing NetworkLock.
	/// </summary>
	private delegate IEnumerator PacketHandler( object packet );

	/// <summary>
	/// Seat count taken from the table option packet. It bounds every per-seat loop. It is 0 until
	/// that packet arrives, so seat loops in earlier handlers run zero times.
	/// </summary>
	private byte _bMaxUser = 0;
	/// <summary>
	/// Maps each packet's exact runtime type to its handler. It is filled once by InitHandlerTable
	/// in Start. A subclass of a registered type finds no entry and is dropped.
	/// </summary>
	private Dictionary<Type, PacketHandler> _handlerTable = null;
	protected GameObject goScene = null;
	
	MPSC_ACHIEVEMENT_INFO _tmpBigwinAchievementInfo;
	MPSC_ACHIEVEMENT_INFO _tmpJackpotAchievementInfo;
	MPSC_ACHIEVEMENT_INFO _tmpLevelupAchievementInfo;	

	public GameObject rebuyBtQH;
	public GameObject rebuyDimQH;

	public GameObject[] handRankBt;

	public GameObject popCameraObj;

	public static bool isQuickHoldemSitAniPlayed = false;

	public GameObject optionUIBt;

	bool isRebuySended = false;
	public GameObject rebuyDimObj;

	long achieveGetAccount = 0L;

	Transform channelInfoSprTran;
	public Transform bonusResult;
	public GameObject bonusGuide;

	#region DuplicateCodeExe
	/// <summary>
	/// _packetQueue is drained only while NetworkLock is false. _packetQuickQueue is drained every
	/// frame whatever the lock state. Every access to either queue goes through a lock on the queue
	/// object.
	/// </summary>
	private Queue<object> _packetQueue = new Queue<object>( 64 );
	private Queue<object> _packetQuickQueue = new Queue<object>(64);


	Queue<object> achieveQueue = new Queue<object>(64);
	#endregion   
	void Awake()
	{
		// Sets the table animation's x position while keeping its y and z.
		_goTableAni.transform.localPosition = new Vector3(3.14f, _goTableAni.transform.localPosition.y, _goTableAni.transform.localPosition.z);
		goScene = gameObject;

		channelInfoSprTran = transform.Find("Anchor_TopLeft/ChannelInfo");
		// With no channel known yet, the channel badge stays hidden. Otherwise it is drawn at once
		// from the stored blind step.
		if(channelType == 255)
		{
			channelInfoSprTran.gameObject.SetActive(false);
		}
		else
		{
			UpdateChannelInfo(channelType);
		}

		var t = bonusResult.Find("sprTotalWin").Find("bg");
		t.localPosition = t.localPosition + Vector3.forward * 0.005f;

		GlobalData.g_iMyUserNo = DataHelper.Instance().Find<UserNo>().userNo;

		// The static isQuickHoldem is read by almost every handler below, so it has to be fixed
		// here before Start builds the handler table.
		if (LobbyManager.Instance.bGameType == 2)
		{
			isQuickHoldem = true;
		}
		else
		{
			isQuickHoldem = false;
        }

		if (isQuickHoldem == true)
		{
			optionUIBt.SetActive(false);
			N_Utils.setObjActiveInArr(handRankBt, 1);

			rebuyDimObj.SetActive(false);
			// From here on rebuyDimObj and rebuyBt point at the quick-mode objects. hideRebuyBt,
			// hideRebuyBtInterval, Start and clickRebuy therefore drive the quick controls without
			// checking the mode again.
			rebuyDimObj = rebuyDimQH;
			rebuyBt.gameObject.SetActive(false);
			rebuyDimQH.SetActive(true);
			rebuyBtQH.SetActive(true);
	
			rebuyBt = rebuyBtQH.GetComponent<tk2dUIToggleControl>();

			bonusUI.gameObject.SetActive(false);

			N_Utils.setObjActiveInArr(backgrounds, 1);

			dummyObj.SetActive(true);

			// While the table snapshot is still on its way, a placeholder slot shows the cached
			// money, provided dummyUserMoney is not negative. OnResTableInfo2 hides the
			// placeholder again.
			if (QHUser.dummyUserMoney >= 0) {
				dummyMyUserSlot.gameObject.SetActive(true);
				dummyMyUserSlot.setMyUserInfo(QHUser.dummyUserMoney, null);
			}
		}
		else
		{
			N_Utils.setObjActiveInArr(backgrounds, 0);
			dummyObj.SetActive(false);
		}

		// The quick-fold object starts hidden in both modes.
		_goBetEventController._objQuickFold.SetActive(false);
	}

	void Start()
	{
		// Resets the time scale to 1 in case an earlier scene left it changed.
		Time.timeScale = 1f;

		goBtnMenu.SetActive(!N_Utils.is4x3Resolution());

		SceneManager.Instance.SetSceneObject( goScene );

		if (isQuickHoldem == true)
		{
			// Restores the rebuy toggle from the PlayerPrefs key of the current mode. Normal and
			// quick mode keep separate settings.
			rebuyBt.IsOn = isQHRebuyActive;
		}
		else
		{
        	rebuyBt.IsOn = isRebuyActive;
        
		}
		// In quick mode with no seat yet, this leaves the rebuy dim cover switched on.
		hideRebuyBt(0f);

        // -1 is SleepTimeout.NeverSleep, so the screen stays on during play.
        Screen.sleepTimeout = -1;

		// Emoticons stay disabled until the player holds a seat, which happens in table info or
		// seat-down.
		_BtnEmoticon.Disabled = true;


		PlayerPrefs.SetInt("daily", 0);//캐릭터 뒤에 'DAILY' 스프라이트용

		AssignManager.Instance.iSceneNum = this.gameObject.layer;

		// Update indexes _handlerTable without a null check, so the table has to be built here,
		// before the first Update runs.
		InitHandlerTable();

		N_AchieveManager.Instance.initAchieveManager();
		N_AchieveManager.Instance.achieveAllOutCallBack = OnAllAhieveOut;
		N_AchieveManager.Instance.unHandleAchieveOutCallBack = OnUnHandleAhieveOut;
		
		// Parents the shared top menu under this scene's top anchor. OnTableMoveReq moves it back
		// under AssignManager before the reload.
		AssignManager.Instance.goPanelTopMenu.transform.parent = goAnchorTop.transform;
		
		scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
		scrTopMenu.Init(gameObject);
        AudioManager.Instance.SetBGM(3, false);


		CheckGuide();

		// After a quick-mode reload, this tells the server which table to join.
		sendTableMove();
	}

	public void sendTableMove() {
		Debug.Log("sendTableMove");
		// Runs only right after a quick-mode reload triggered by OnTableMoveReq. It sends the
		// stored target table number and then clears isQuickMove, so a later Start does not send
		// it again.
		if (isQuickMove && isQuickHoldem)
		{
			Debug.Log("sendTableMove res");
            MPCS_HO_TABLEMOVE_RES sendPacket = new MPCS_HO_TABLEMOVE_RES();
            Debug.Log("sendTableMove res 1");
            if (isQuickHoldem == true)
			{
			    Debug.Log("sendTableMove res 2 - 1");
			    sendPacket.HWord = FPPacketHO.HPD_QHO; //receiveHWord
			}
			else
			{
				Debug.Log("sendTableMove res 2 - 2");
				sendPacket.HWord = FPPacketHO.HPD_HO; //receiveHWord
			}
			Debug.Log("sendTableMove res 3");
            sendPacket.LWord = FPPacketHO.MPCS_HO_TABLEMOVE_RES_TAG; //receiveLWord
			Debug.Log("sendTableMove res 4");
            sendPacket.wTableNo = targetWTableNo;
			Debug.Log("sendTableMove res 5");
            NetworkManager.SendPacketToGame(sendPacket);
			Debug.Log("sendTableMove res 6");
            isQuickMove = false;
        }
	}

	/// <summary>
	/// Keeps tutorial flags as bits of the "tutorial" PlayerPrefs integer. If bit 2 (value 4) is
	/// already set it returns. Otherwise it sets that bit, so a stored 3 becomes 7 and a missing
	/// key becomes 4.
	/// </summary>
	private void CheckGuide()
	{
		int gid = 0;
		if (PlayerPrefs.HasKey("tutorial"))
		{
			gid = PlayerPrefs.GetInt("tutorial");
			if((gid & (1 << 2)) > 0)
				return;
		}
		
		gid |= (1 << 2);
		PlayerPrefs.SetInt("tutorial", gid);
	}

	private IEnumerator TestCode()
	{
		yield break;
	}

	private void Destroy()
	{
		Screen.sleepTimeout = -2;
	}

    private IEnumerator OnLoginRes2( object packet )
    {
		Debug.Log("OnLoginRes2");
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Table setup packet. The stored copy in DataHelper is edited later by OnLevelInfo. It has to
    /// come before table info, because it sizes the seat and chip arrays and sets _bMaxUser, which
    /// bounds the seat loops.
    /// </summary>
    private IEnumerator OnResTableOption( object packet )
    {
        MPSC_HO_TABLE_OPTION pck = packet as MPSC_HO_TABLE_OPTION;
        DataHelper.Instance().Overwrite<MPSC_HO_TABLE_OPTION>( pck );

		_lSBlind = pck.n64SBlind;
		_lBBlind = pck.n64BBlind;

		defaultRebuyMoney = pck.n64BBlind * pck.wForPlayRecommandLimit;

		GlobalData.g_iMyUserNo = DataHelper.Instance().Find<UserNo>().userNo;

		// Maximum buy-in is wForPlayMaxLimit big blinds. For example, 100 × 200 gives 20000.
		optionUI.setMaxBuyIn(pck.wForPlayMaxLimit * _lBBlind);

        _bMaxUser = pck.bMaxPlayer;

		_goUserSlot.InitUserSlot(_bMaxUser);
		_goUserChip.InitChips(_bMaxUser);

		NetworkLock = false;

        yield break;
    }

    /// <summary>
    /// Rebuilds the whole table from a snapshot: seats, hole cards, bets, dealer, board cards and
    /// pots. It also settles the local seat's rebuy state and sends the client options to the
    /// server.
    /// </summary>
    private IEnumerator OnResTableInfo2( object packet )
    {
		isTableInfoRecieved = true;

		dummyObj.SetActive(false);
		dummyMyUserSlot.gameObject.SetActive(false);

        MPSC_HO_TABLE_INFO pck = packet as MPSC_HO_TABLE_INFO;
		
		_goBetEventController.EvtShowMuck_SetStageNo(pck.dwStageNo);

        UpdateChannelInfo(pck.bBlindStep);

		GlobalData.g_bMySeat = pck.cSeat;

		// A short dim of 0.01 s in quick mode. If the player is not seated, the dim stays on.
		hideRebuyBt(0.01f);	
		if (GlobalData.g_bMySeat >= 0) {
			if (!isRebuyStateInited)
			{
				updateRebuyState();
			}

			isRebuyStateInited = true;
		}

		AndroidManager.Instance.sendBuyPacket();

		GlobalData.userTotalAccount = pck.n64DBAccount;
		Debug.Log("GlobalData.userTotalAccount "+ GlobalData.userTotalAccount);

		Debug.Log("QH Table Info GlobalData.g_bMySeat "+ GlobalData.g_bMySeat);

		GameManager.Instance.dwTableNo = pck.dwTableNo;

        if (DataHelper.Instance().Find<TargetGameTable>().GetJoinType == TargetGameTable.eJoinType.ROOM_CONNECT_TOURNAMENT)
        {
            GameManager.Instance.GameType = GameManager.eGameType.GAME_TYPE_TOURNAMENT;
        }
		// Indexes rSeatData, rPCard and n64PBet by seat number, from 0 to _bMaxUser - 1.
		for(byte i = 0; i < _bMaxUser; i++)
		{
			Debug.Log("pck.rSeatData[i] userId "+ pck.rSeatData[i].szUserID);

			// If the table state has any of the masked bits, occupied seats are drawn with their
			// cards. Seats with seat-state bit 8 get their cards set and shown. A seat with no
			// cards is shown as away (bit 4) or ready. A seat with cards but without bit 8 is
			// shown as away or folded.
			if((pck.dwTableState & (2 | 4 | 8 | 16 | 32 | 64 | 512)) > 0)
			{
				Debug.Log("OnResTableInfo i:"+i+" usn:"+pck.rSeatData[i].nUserNo+" state:"+pck.rSeatData[i].dwSeatState+" BetMoney:"+pck.n64PBet[i]);

				if(pck.rSeatData[i].dwSeatState > 0)
				{
					_goUserSlot.EvtUser(i, pck.rSeatData[i]);
					if((pck.rSeatData[i].dwSeatState & 8) > 0)
					{
						_goUserSlot.EvtUserCard_Setting(i, pck.rPCard[i].bCard);
						_goUserSlot.EvtUserCard_ShowCard(i);

						Debug.Log("OnResTableInfo PLAYING i:"+i+" usn:"+pck.rSeatData[i].nUserNo+" state:"+pck.rSeatData[i].dwSeatState+" BetMoney:"+pck.n64PBet[i]);
					}
					else if(pck.rPCard[i].bCount == 0)
					{
						_goUserSlot.EvtUserCard_HideCard(i);
						if((pck.rSeatData[i].dwSeatState & 4) > 0)
						{
							_goUserSlot.EvtUser_SetAway(i);
							Debug.Log("OnResTableInfo AWAY i:"+i+" usn:"+pck.rSeatData[i].nUserNo+" state:"+pck.rSeatData[i].dwSeatState+" BetMoney:"+pck.n64PBet[i]);
						}
						else
						{
							Debug.Log("OnResTableInfo READY i:"+i+" usn:"+pck.rSeatData[i].nUserNo+" state:"+pck.rSeatData[i].dwSeatState+" BetMoney:"+pck.n64PBet[i]);
							_goUserSlot.EvtUser_SetReady(i);
						}
					}
					else
					{
						_goUserSlot.EvtUserCard_ShowCard(i);
						_goUserSlot.EvtUserCard_Setting(i, pck.rPCard[i].bCard);
						if((pck.rSeatData[i].dwSeatState & 4) > 0)
						{
							_goUserSlot.EvtUser_SetAway(i);
							Debug.Log("OnResTableInfo AWAY has CARD i:"+i+" usn:"+pck.rSeatData[i].nUserNo+" state:"+pck.rSeatData[i].dwSeatState+" BetMoney:"+pck.n64PBet[i]);
						}
						else
						{
							_goUserSlot.EvtUser_SetFold(i);
							Debug.Log("OnResTableInfo FOLD i:"+i+" usn:"+pck.rSeatData[i].nUserNo+" state:"+pck.rSeatData[i].dwSeatState+" BetMoney:"+pck.n64PBet[i]);
						}
					}
				}

				// The bet chips of every seat are restored, including empty seats.
				_goUserChip.EvtBetChip_AddBetting(i, pck.n64PBet[i]);
			}
			else
			{
				// Outside those table states, only occupancy and the away flag (bit 4) are
				// restored.
				if(pck.rSeatData[i].dwSeatState > 0)
				{
					_goUserSlot.EvtUser(i, pck.rSeatData[i]);
					if((pck.rSeatData[i].dwSeatState & 4) > 0)
					{ 
						_goUserSlot.EvtUser_SetAway(i);
						Debug.Log("OnResTableInfo AWAY has CARD i:"+i+" usn:"+pck.rSeatData[i].nUserNo+" state:"+pck.rSeatData[i].dwSeatState+" BetMoney:"+pck.n64PBet[i]);
					}
				}
			}
		}

		if(GlobalData.g_bMySeat >= 0)
		{
			_BtnEmoticon.Disabled = false;

			// In quick mode, the recharge marker appears when the seat's in-play money is greater
			// than the cached placeholder money.
			if(isQuickHoldem == true && QHUser.dummyUserMoney < pck.rSeatData[GlobalData.g_bMySeat].n64InplayMoney)
			{
				_goUserSlot.EvtUser_SetReCharge(GlobalData.g_bMySeat);
			}

			_goUserSlot.EvtUser_ResetPos(GlobalData.g_bMySeat, pck);
			_goUserChip.EvtChip_ResetPos(GlobalData.g_bMySeat);

			_goBetEventController.EvtSitoutCheck_SetSitout(pck.rSeatData[GlobalData.g_bMySeat].dwSeatState);

			// Auto-rebuy is sent as 1 when the float pref "autotopup" is non-zero. The percentage
			// is "autotop" × 100 truncated to a byte, so 0.5 is sent as 50.
			byte bAutoRebuy = (byte)(PlayerPrefs.GetFloat("autotopup") == 0f ? 0 : 1);
			byte bAutoRebuyPer = (byte)(PlayerPrefs.GetFloat("autotop") * 100f);
			Debug.Log("Send ClientOption AutoRebuy:" + bAutoRebuy + " Per:" + bAutoRebuyPer + "(" + PlayerPrefs.GetFloat("autotop") + ")");

			MPCS_HO_CLIENTOPTION_INFO sendPacket = new MPCS_HO_CLIENTOPTION_INFO();

			if (isQuickHoldem == true)
			{
				sendPacket.HWord = FPPacketHO_R.HPD_RQHO; //receiveHWord
			}
			else
			{
				sendPacket.HWord = FPPacketHO_R.HPD_RHO; //receiveHWord
			}
			sendPacket.LWord = FPPacketHO_R.MPCS_HO_CLIENTOPTION_INFO_TAG; //receiveLWord
			sendPacket.bUseAutoRebuy = bAutoRebuy;
			sendPacket.bRebuyPercent = bAutoRebuyPer;
			NetworkManager.SendPacketToGame(sendPacket);

			GlobalData.userTotalPlayingAccount = pck.rSeatData[GlobalData.g_bMySeat].n64InplayMoney;
        } else {
			GlobalData.userTotalPlayingAccount = 0;
		}


		GlobalData.updateTopMenuMoney();
		
		_goUserChip.EvtDealerChip_SetPos(pck.cDealerSeat);
		_goUserSlot.bDealer = (byte)pck.cDealerSeat;

		_goTableCard.EvtTableCard_Setting(pck.rBCard.bCount, pck.rBCard.bCard);

		// The first two pot entries are shown separately, and entries 2 to 8 are added together
		// into a third display. The total is the sum of all nine. For example, pots 100, 50, 30
		// and 20 with the rest 0 show 100, 50 and 50, with a total of 200.
		long lPotMoney = 0;

		long lTotMoney = pck.n64CurPot[0] + pck.n64CurPot[1];
		for(byte i = 2; i < 9; i++)
		{
			lPotMoney += pck.n64CurPot[i];
			lTotMoney += pck.n64CurPot[i];
		}

		_goUserChip.EvtPotMoney(0, pck.n64CurPot[0]);
		_goUserChip.EvtPotMoney(1, pck.n64CurPot[1]);
		_goUserChip.EvtPotMoney(2, lPotMoney);

		_goUserChip.EvtTotMoney_SetMoney(lTotMoney);

		NetworkLock = false;

        yield break;
    }

    /// <summary>
    /// A seat's action. Its chips animate toward the table, and after 0.5 s the amount is added to
    /// the bet stack. For the local seat the amount is also added to the point counters and
    /// recorded for the time-bonus check.
    /// </summary>
    private IEnumerator OnResSelectInfo( object packet )
    {
        MPSC_HH_SELECT_INFO pck = packet as MPSC_HH_SELECT_INFO;

		// When the seat's remaining account is zero, the fixed flag 1 << 8 is shown in place of
		// the reported button flags.
		if(pck.n64Account == 0L){
			_goUserSlot.EvtUser_SetBet(pck.cSeat, (1 << 8));
		}else{
			_goUserSlot.EvtUser_SetBet(pck.cSeat, pck.dwBtnFlags);
		}
		_goUserSlot.EvtUser_SetPanMoney(pck.cSeat, pck.n64Account);
		_goUserChip.EvtChipAni((byte)pck.cSeat, pck.n64Bet);

		_goBetEventController.EvtBetData_AddBet((byte)pck.cSeat, pck.n64Bet);

		_goBetEventController.EvtBettingBtnClear();

		// Any action from the seat clears its disconnect marker and closes the disconnect popup.
		_goUserSlot.showUserDisconnect(pck.cSeat, false);

		disconnectPop.gameObject.SetActive(false);
		
		if(pck.n64Bet > 0)
		{
			yield return new WaitForSeconds(0.5f);

			if(pck.cSeat == GlobalData.g_bMySeat)
			{
				GlobalData.g_lFPPoint += pck.n64Bet;
				AssignManager.Instance.gameLVTopUI.gamePoint += pck.n64Bet;

				bettedMoney = pck.n64Bet;
				isBetted = true;
                scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
			}

			_goUserChip.EvtBetChip_AddBetting((byte)pck.cSeat, pck.n64Bet);
		}

		NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResReturnChipInfo( object packet )
    {
        MPSC_HO_RETURNCHIP_INFO pck = packet as MPSC_HO_RETURNCHIP_INFO;

		
		_goUserChip.EvtReturnMoney( (byte)pck.cSeat, pck.n64Chips );
		// Returned chips leave the bet stack and the seat's money is reset from the packet.
		_goUserChip.EvtBetChip_SubBetting((byte)pck.cSeat, pck.n64Chips);
		_goUserSlot.EvtUser_SetPanMoney(pck.cSeat, pck.n64Account);

		NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResPCardInfo( object packet )
    {
        MPSC_HO_PCARD_INFO pck = packet as MPSC_HO_PCARD_INFO;

		_goUserSlot.EvtUserCard_PCardInfo((byte)pck.cSeat, pck.rPCard.bCard);

		// The waits in the card handlers keep NetworkLock held until the deal animation has had
		// time to play: 0.2 s for a hole card, 1.5 s for the flop and 0.5 s for turn or river.
		yield return new WaitForSeconds(0.2f);
		
		NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResBCard3Info( object packet )
    {
        MPSC_HO_BCARD3_INFO pck = packet as MPSC_HO_BCARD3_INFO;
		
		_goTableCard.EvtTableCard_Flop(pck.bCard);
		
		yield return new WaitForSeconds(1.5f);
		
		NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResBCard1Info( object packet )
    {
        MPSC_HO_BCCARD1_INFO pck = packet as MPSC_HO_BCCARD1_INFO;
		
		// Board card index 3 is dealt as the turn, and any other index as the river.
		if(pck.bCardIndex == 3) { _goTableCard.EvtTableCard_Turn(pck.bCard); }
		else { _goTableCard.EvtTableCard_River(pck.bCard); }
		
		yield return new WaitForSeconds(0.5f);
		
		NetworkLock = false;
        yield break;
    }
	
	void makeSitDownToast()
	{
		// Destroys the previous toast first, so only one sit-down toast exists. Its 999999 s
		// duration keeps it up until OnResSeatDown2 or OnDestroy removes it.
		if(sitDownToast) { GameObject.Destroy(sitDownToast); }
        sitDownToast = PopupManager.Instance.showToastMsg(StringPack.STRING_SICBO_SEATDOWNMSG, 999999f, 800);
	}
	
	void OnDestroy()
	{
		if(sitDownToast != null) { GameObject.Destroy(sitDownToast); }
		if(waitToastMsg != null) { GameObject.Destroy(waitToastMsg); }
	}

	private IEnumerator OnResSeatInfo( object packet )
    {
		MPSC_SEAT_INFO pck = packet as MPSC_SEAT_INFO;
		Debug.Log("OnResSeatInfo seat:"+pck.cSeat+" dwState:"+pck.dwSeatState);
		
		if(GlobalData.g_bMySeat == pck.cSeat)
		{
			_goBetEventController.EvtSitoutCheck_SetSitout(pck.dwSeatState);
		}
		
		// A state with any of bits 2, 4 or 8 keeps the seat and updates its state. Any other state
		// removes the seat's chips and user. If that seat is the local one, the player is treated
		// as standing up: no seat, rebuy dimmed, stand-up popup deleted and the sit-down toast
		// shown.
		if((pck.dwSeatState & (2 | 4 | 8)) > 0)
		{
			_goUserSlot.EvtUser_SetUserState(pck.cSeat, pck.dwSeatState);
			if(GlobalData.g_bMySeat == pck.cSeat) { GlobalData.g_bMySeat = pck.cSeat; hideRebuyBt(0.01f); }
		}
		else
		{
			_goUserChip.EvtBetChip_OutUser(pck.cSeat);
			_goUserSlot.EvtUser_OutUser(pck.cSeat);
			if(GlobalData.g_bMySeat == pck.cSeat)
			{ 
				GlobalData.g_bMySeat = -1;
				hideRebuyBt(0f);
				PopupManager.Instance.DeletePopup_Ok(StringPack.STRING_SYS_STAND_UP);
				makeSitDownToast();
			}
		}
		NetworkLock = false;
        yield break;
    }

	/// <summary>
	/// Quick-mode rebuy setting stored as PlayerPrefs int 1 or 0. A missing key reads as false.
	/// </summary>
	public bool isQHRebuyActive
	{
		get {
			if(PlayerPrefs.GetInt("isQHRebuyActive", 0) == 1) return true;
			return false;
		}
		set{
			if(value == true)
			{
				PlayerPrefs.SetInt("isQHRebuyActive", 1);
			}
			else
			{
				PlayerPrefs.SetInt("isQHRebuyActive", 0);
			}

		}
	}
	/// <summary>
	/// Normal-mode rebuy setting under its own key, with the same 1/0 storage and a default of
	/// false.
	/// </summary>
	public bool isRebuyActive
	{
		get {
			if(PlayerPrefs.GetInt("isRebuyActive", 0) == 1) return true;
			return false;
		}
		set{
			if(value == true)
			{
				PlayerPrefs.SetInt("isRebuyActive", 1);
			}
			else
			{
				PlayerPrefs.SetInt("isRebuyActive", 0);
			}

		}
	}
	private IEnumerator OnResSeatDown2( object packet )
    {
        MPSC_SEAT_DOWN_2 pck = packet as MPSC_SEAT_DOWN_2;

		Debug.Log("MPSC_SEAT_DOWN_New userId "+ pck.rSeatData.szUserID);
		_goUserSlot.EvtUser((byte)pck.cSeat, pck.rSeatData);
        _goUserSlot.EvtUser_SeatDown((byte)pck.cSeat);
		
		// Only the local player's own seat-down records the seat. It then sends the one-time rebuy
		// state and the same client-option packet as table info, and removes the sit-down toast.
		if(pck.rSeatData.nUserNo == GlobalData.g_iMyUserNo)
		{
			GlobalData.g_bMySeat = pck.cSeat;
			hideRebuyBt(0.01f);
			
			if (!isRebuyStateInited)
			{
				updateRebuyState();
				isRebuyStateInited = true;
			}

			
           	_BtnEmoticon.Disabled = false;
			_goUserSlot.EvtUser_ResetPos(GlobalData.g_bMySeat, null);
			_goUserChip.EvtChip_ResetPos(GlobalData.g_bMySeat);

			byte bAutoRebuy = (byte)(PlayerPrefs.GetFloat("autotopup") == 0f ? 0 : 1);
			byte bAutoRebuyPer = (byte)(PlayerPrefs.GetFloat("autotop") * 100f);
			Debug.Log("Send ClientOption AutoRebuy:" + bAutoRebuy + " Per:" + bAutoRebuyPer + "(" + PlayerPrefs.GetFloat("autotop") + ")");

			MPCS_HO_CLIENTOPTION_INFO sendPacket = new MPCS_HO_CLIENTOPTION_INFO();
			if (isQuickHoldem == true)
			{
				sendPacket.HWord = FPPacketHO_R.HPD_RQHO; //receiveHWord
			}
			else
			{
				sendPacket.HWord = FPPacketHO_R.HPD_RHO; //receiveHWord
			}
			sendPacket.LWord = FPPacketHO_R.MPCS_HO_CLIENTOPTION_INFO_TAG; //receiveLWord
			sendPacket.bUseAutoRebuy = bAutoRebuy;
			sendPacket.bRebuyPercent = bAutoRebuyPer;
			NetworkManager.SendPacketToGame(sendPacket);

			if(sitDownToast != null) { GameObject.Destroy(sitDownToast); }

		}

		NetworkLock = false;
        yield break;
    }

	/// <summary>
	/// Resets the table between hands. isRebuySended is cleared so that updateRebuyBt can run its
	/// check again.
	/// </summary>
	private IEnumerator OnResStageClear( object packet )
    {
		Debug.Log("OnResStageClear");
		isRebuySended = false;

		_goUserSlot.EvtUser_StageClear();
		_goTableCard.EvtTalbeCard_Clear();
		_goTableCard.EvtTableCard_ResetEdge();
        
		_goUserChip.EvtPotMoney_Clear();


		hideRebuyBt(0.1f);
		
		_goBetEventController.ResetSpeedButton();
		_goBetEventController.EvtShowMuck_SetFlag(0);
		_goBetEventController.EvtSpeedBtn_UnCheckExcept(null);

		_goHandRanking.SetHandRanking(0xFFFF);

		updateRebuyBt();

		NetworkLock = false;
        yield break;
    }

	public void updateRebuyBt() {

		// Skipped after a rebuy has been sent this hand. Otherwise it only writes a log line when
		// the seated player's in-play money is below defaultRebuyMoney.
		if (isRebuySended)	return;

		if(GlobalData.g_bMySeat != -1 && 
			GlobalData.userTotalPlayingAccount < defaultRebuyMoney)
		{
			Debug.Log("GlobalData.userTotalPlayingAccount "+ GlobalData.userTotalPlayingAccount + " GlobalData.g_lTotAccount "+GlobalData.g_lTotAccount);
		}

	}
    /// <summary>
    /// Unlike most handlers it does not clear NetworkLock. The normal queue therefore stays paused
    /// until OnPacketUnLock is called or Update's five-second timeout releases the lock.
    /// </summary>
    private IEnumerator OnResDealtCardInfo( object pakcet )
    {
		MPSC_HO_DEALTCARD_INFO pck = pakcet as MPSC_HO_DEALTCARD_INFO;
		
        _goUserSlot.EvtUserCard_SetCard(pck);
		_goBetEventController.setQuickFoldBtSpr(false);
        yield break;
    }
	
    private IEnumerator OnResStageInfo( object packet )
    {
        MPSC_STAGE_INFO pck = packet as MPSC_STAGE_INFO;

		// Unlike OnResTableInfo2, which only places the dealer chip, this animates the chip to the
		// new dealer seat.
		_goUserChip.EvtDealerChip_Move(pck.cDealerSeat);
		_goUserSlot.bDealer = (byte)pck.cDealerSeat;
		
		_goBetEventController.EvtShowMuck_SetStageNo(pck.dwStageNo);
		
		_goUserSlot.EvtUser_SetPlayUser(pck.dwSeatedMark);
		NetworkLock = false;
        yield break;
    }
	
	/// <summary>
	/// A blind post. It follows the same two steps as OnResSelectInfo, an animation and then the
	/// stack 0.5 s later, and it always credits the local seat's point counters.
	/// </summary>
	private IEnumerator OnResBlindInfo( object packet )
	{
        MPSC_HO_BLIND_INFO pck = packet as MPSC_HO_BLIND_INFO;
		_goUserSlot.EvtUser_SetBet(pck.cSeat, pck.rBlind.dwBtnFlags);
		_goUserSlot.EvtUser_SetPanMoney(pck.cSeat, pck.n64Account);

		if(pck.cSeat == GlobalData.g_bMySeat)
		{
			GlobalData.g_lFPPoint += pck.rBlind.n64Bet;
			AssignManager.Instance.gameLVTopUI.gamePoint += pck.rBlind.n64Bet;
			scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
		}

		_goBetEventController.EvtBetData_AddBet((byte)pck.cSeat, pck.rBlind.n64Bet);
		_goUserChip.EvtChipAni((byte)pck.cSeat, pck.rBlind.n64Bet);
		
		yield return new WaitForSeconds(0.5f);
		
		_goUserChip.EvtBetChip_AddBetting((byte)pck.cSeat, pck.rBlind.n64Bet);

		NetworkLock = false;
		yield break;
	}
	
	private IEnumerator OnResTableState( object packet )
	{
        MPSC_TABLE_STATE pck = packet as MPSC_TABLE_STATE;
		Debug.Log("________________________________________Table State : " + pck.dwTableState);
		// Exact equality: only a state of exactly 4 plays the sound and the table animation. A
		// state of 4 combined with other bits goes to the clearing branch below.
		if(pck.dwTableState == (1 << 2))
		{
			AudioManager.Instance.SetSound(11);
			_goTableAni.Play();
		}
		
		if(pck.dwTableState != (1 << 2))
		{
			_goUserSlot.EvtUser_TableState();
			_goUserChip.EvtBetChip_Delete();
			_goBetEventController.EvtBetData_Clear();
		}

		NetworkLock = false;
        yield break;
	}

	private IEnumerator OnResTimeInfo( object packet )
	{
        MPSC_TIME_INFO pck = packet as MPSC_TIME_INFO;
		
		Debug.Log("OnResTimeInfo Seat:" + pck.cSeat + "Type:" + pck.bTimerType + " Time:" + pck.bTime);

		MPSC_TIME_INFO.TimerType t_type = (MPSC_TIME_INFO.TimerType)pck.bTimerType;
		// Every timer packet first clears the seat's disconnect marker. Only the lock timer type
		// shows it again, with the popup counting down from bTime.
		_goUserSlot.showUserDisconnect(pck.cSeat, false);

		disconnectPop.gameObject.SetActive(false);
		switch(t_type)
		{
			case MPSC_TIME_INFO.TimerType.eTI_HIDE:
				break;
			case MPSC_TIME_INFO.TimerType.eTI_NORMAL:
				_goUserSlot.EvtUser_SetTurn(pck.cSeat, pck.bTime);
				if(GlobalData.g_bMySeat == pck.cSeat) { _goBetEventController.EvtBet_SetTurn(pck.bTime); }
				break;
			case MPSC_TIME_INFO.TimerType.eTI_LOCK:
				_goUserSlot.showUserDisconnect(pck.cSeat, true);
				disconnectPop.timeCount = pck.bTime;
				disconnectPop.gameObject.SetActive(true);
				break;
		}
		
		NetworkLock = false;
		yield break;
	}

    private IEnumerator OnResResultInfo( object packet )
	{

		myGainMoney = 0L;
		// Shows the level-up top animation once every boardGameResultShowCnt results. With a count
		// of 3, the third, sixth and later results trigger it, and the counter resets each time.
		AssignManager.Instance.gameLVTopUI.gameResultCnt++;
		if(AssignManager.Instance.gameLVTopUI.gameResultCnt >= AssignManager.Instance.gameLVTopUI.boardGameResultShowCnt)
		{
			AssignManager.Instance.gameLVTopUI.showAni();
			AssignManager.Instance.gameLVTopUI.gameResultCnt = 0;
		}
		MPSC_HO_RESULT_INFO pck = packet as MPSC_HO_RESULT_INFO;
        for (SByte i = 0; i < _bMaxUser; i++)
			_goUserSlot.EvtUser_AddPanMoney(i, pck.n64Account[i]);

		// A 999 s dim keeps the rebuy cover on until a later hideRebuyBt call stops that
		// coroutine.
		hideRebuyBt(999);

		N_AchieveManager.Instance.totalBet = bettedMoney;

		// Hands the achievement manager this scene's last bet and then shows the next queued
		// achievement.
		N_AchieveManager.Instance.popNextAchieve();

		NetworkLock = false;
        yield break;
	}

	private IEnumerator OnResSpeedBtnInfo( object packet )
	{
        MPSC_HO_SPEEDBTN_INFO pck = packet as MPSC_HO_SPEEDBTN_INFO;
        // The per-seat speed button flags are indexed by the local seat, so they are applied only
        // while the player is seated.
        if (GlobalData.g_bMySeat >= 0) {
        	_goBetEventController.EvtSpeedBtn_ActiveFlag( pck.dwSpeedBtn[GlobalData.g_bMySeat] );
        }
		NetworkLock = false;
		
		yield break;
	}

	private IEnumerator OnResWaitForBB( object packet )
	{
        MPSC_HO_WAITFORBB pck = packet as MPSC_HO_WAITFORBB;
		_goBetEventController.EvtWaitBB_ShowButton( pck.bShow == 0 ? false : true );
		_goBetEventController.EvtWaitBB_Check( pck.bCheck == 0 ? false : true );
		
		NetworkLock = false;
		yield break;
	}

	private IEnumerator OnResSelectReq( object packet )
	{
        MPSC_HO_SELECT_REQ pck = packet as MPSC_HO_SELECT_REQ;
		
		_goUserSlot.EvtUser_SetActionID(pck.cSeat, pck.dwTableActionID);
		_goBetEventController.EvtBettingBtn(pck.cSeat, pck.n64Account, pck.rSelect, pck.dwTableActionID);

		// The lock is released before the turn sound is played.
		NetworkLock = false;

		AudioManager.Instance.SetSound(1);
		yield break;
	}

	void ResponseSelectButton()
	{

	}

	private IEnumerator OnResChangeAccount( object packet )
	{
        MPSC_CHANGE_ACCOUNT pck = packet as MPSC_CHANGE_ACCOUNT;
        // The packet carries changes, not totals. For example, a database change of +500 and an
        // in-play change of -500 move 500 from the table stack back to the account.
        GlobalData.userTotalAccount += pck.n64DBAccount;
        GlobalData.userTotalPlayingAccount += pck.n64InplayMoney;
        GlobalData.updateTopMenuMoney();
		_goUserSlot.EvtUser_SetPanMoney(GlobalData.g_bMySeat, GlobalData.userTotalPlayingAccount);
		Debug.Log(changeAccountNum ++ + "OnResChangeAccount "+pck.n64DBAccount + " " + pck.n64InplayMoney + " GlobalData.userTotalPlayingAccount "+GlobalData.userTotalPlayingAccount);
		NetworkLock = false;
        yield break;
	}

	private IEnumerator OnResAccountCashRes( object packet )
	{
        MPSC_ACCOUNT_RES pck = packet as MPSC_ACCOUNT_RES;
        
		// The in-play money is applied only when bNotInUse is 0.
		if(pck.bNotInUse == 0)
		{
			_goUserSlot.EvtUser_SetPanMoney(pck.cSeat, pck.n64InplayMoney);
		}
		NetworkLock = false;
        yield break;
	}
	
	private IEnumerator OnResRStatusInfo( object packet )
	{
        MPSC_R_STATUS_INFO pck = packet as MPSC_R_STATUS_INFO;
		Debug.Log("Dev OnResRStatusInfo Test : "+pck.bType + "Jackpot Money : " +pck.n64Data);
		// bType selects what n64Data means: a dealer seat, a participation mark, or a jackpot
		// amount for the top menu.
		if(pck.bType == (byte)MPSC_R_STATUS_INFO.Type.eSI_DEALER_SEAT) { _goUserChip.EvtDealerChip_Move( (int)pck.n64Data ); _goUserSlot.bDealer = (byte)pck.n64Data; }
		if(pck.bType == (byte)MPSC_R_STATUS_INFO.Type.eSI_REAL_PATICIPTATE) { _goUserSlot.EvtUser_SetPlayUser(pck.n64Data); }
		if(pck.bType == (byte)MPSC_R_STATUS_INFO.Type.eSI_HIDE_PCARD) { Debug.Log("OnResRStatusInfo~~~~~~~~~~ eSI_HIDE_PCARD :" + pck.n64Data); }
		if (pck.bType == (byte)MPSC_R_STATUS_INFO.Type.eSI_JACKPOT_MONEY)
		{
			AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().OnJackpotRenew(pck.n64Data);
		}
		NetworkLock = false;
        yield break;
	}

	private IEnumerator OnResChipTableInfo( object packet )
	{
        MPSC_HO_CHIPTABLE_INFO pck = packet as MPSC_HO_CHIPTABLE_INFO;
        _goBetEventController.EvtToggleBtnClear();

		long lPotMoney = 0;

		// Uses the same pot grouping as the table snapshot: entries 0 and 1 on their own and 2 to
		// 8 summed. Bet chips are then swept into the pot.
		long lTotMoney = pck.n64CurPot[0] + pck.n64CurPot[1];
		for (SByte i = 2; i < 9; i++)
		{
			lPotMoney += pck.n64CurPot[i];
			lTotMoney += pck.n64CurPot[i];
		}

		_goUserChip.EvtPotMoney(0, pck.n64CurPot[0]);
		_goUserChip.EvtPotMoney(1, pck.n64CurPot[1]);
		_goUserChip.EvtPotMoney(2, lPotMoney);

		_goUserChip.EvtBetChip_MovePot();
        _goUserChip.EvtTotMoney_SetMoney(lTotMoney);
        
        // Holds the lock 1 s at a showdown and 0.5 s otherwise, so the pot animation finishes
        // before the next packet runs.
        if(_goUserSlot.EvtUser_CheckShowDown()) {
			yield return new WaitForSeconds(1f);
		} else {
			yield return new WaitForSeconds(0.5f);
		}

		NetworkLock = false;
		yield break;
	}

	private IEnumerator OnResShowReq(object packet)
	{
		MPSC_HO_SHOW_REQ pck = packet as MPSC_HO_SHOW_REQ;
		_goBetEventController.EvtShowMuck_SetFlag(pck.dwBtnFlags);

		NetworkLock = false;
	    yield break;
	}

	private IEnumerator OnResShowInfo(object packet)
	{
		NetworkLock = false;
	    yield break;
	}

	private IEnumerator OnResStageEndReq(object packet)
	{
		// Replies to the stage end through the bet controller. After 0.5 s it either requests the
		// time bonus or sends quick fold.
		_goBetEventController.sendStageEndRes();


		yield return new WaitForSeconds(0.5f);


		sendQuickMoveCheckTimeBonus();

		NetworkLock = false;
	    yield break;
	}

	public void sendQuickMoveCheckTimeBonus() {

		// The time bonus is asked for only when no "timebonus" key is stored and the player bet in
		// this scene. Either path ends in sendQuickFoldPck: directly in the else branch, or from
		// ApiTimeBonusCallback once the request completes.
		if(!PlayerPrefs.HasKey("timebonus") && isBetted == true)
		{
			AndroidManager.Instance.mgasclient.Enq(
				MGASClient.MGASElement.Create()
			.SetController("/TimeBonus")
			.SetParam(new MGASClient.MGASSetParam((el) => {
				
					// Adds no parameters and returns false when the user number is 0 or the login
					// token is empty.
					if(GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
					{
						return false;
					}

					el.AddURiParam(GlobalData.g_iUSN)
					.AddURiParam(GlobalData.g_strLoginToken)

					.AddURiParam(0); // proc
	
				return true;
			}))

			.SetCallback(ApiTimeBonusCallback)
			);
		} else {
			_goBetEventController.sendQuickFoldPck();
		}
	
	}

	private void SendStageEndRes() {
	}

	private IEnumerator OnResMuckCardInfo(object packet)
	{
		NetworkLock = false;
	    yield break;
	}

	private IEnumerator OnResResultUserInfo(object packet)
	{
		MPCS_HO_RESULT_USERSINFO pck = packet as MPCS_HO_RESULT_USERSINFO;
		_goUserSlot.EvtUser_ResultUserInfo( pck );
		NetworkLock = false;

	    yield break;
	}

	/// <summary>
	/// Only caches the packet for OnResPotInfo.
	/// </summary>
	private IEnumerator OnResHandsInfo(object packet)
	{
		MPSC_HO_HANDS_INFO pck = packet as MPSC_HO_HANDS_INFO;

		tmpHandsInfo = pck;

		for(byte i = 0; i < _bMaxUser; i++)
		{
			string msg = "OnResHandsInfo Seat:" + i +" bEnableHi:"+pck.rCardHand[i].bEnableHi;

			for(byte j = 0; j < 5; j ++){
				msg = msg + " (" + j + "-" + pck.rCardHand[i].bCardHi[j] + ") ";
			}
		}

		NetworkLock = false;

	    yield break;
	}

	private IEnumerator OnResPotInfo(object packet)
	{
		MPSC_HO_POT_INFO pck = packet as MPSC_HO_POT_INFO;


		uint uiPKHandHi = 0;
		int iWinnerSeat = -1;

		_goTableCard.EvtTableCard_ResetEdge();

		// Darkens every card first, so the highlights added below stand out.
		for(Int32 i = 0; i < _bMaxUser; i++){ _goUserSlot.EvtUserCard_SetDark((byte)i); }
		_goTableCard.EvtTableCard_SetDarkAll();

		for(byte i = 0; i < _bMaxUser; i ++)
		{
			_goUserSlot.EvtUserCard_ResetEdge(i);

			// A seat with a positive return is a winner of this pot. Its hand rank is shown only
			// if bEnableHi is set.
			if (pck.n64ReturnHi[i] > 0)
			{
				_goUserSlot.EvtUser_ReturnMoney(i, pck.n64ReturnHi[i]);

				_goUserSlot.EvtUser_SetWinner(i);
				if(tmpHandsInfo.rCardHand[i].bEnableHi > 0)
				{
					_goUserSlot.EvtUser_Jokbo(i, tmpHandsInfo.rCardHand[i].dwPKHandHi);

					// Uses <=, so on equal hand values the later seat wins. With seats 1 and 4 on
					// the same value, seat 4 is used.
					if(uiPKHandHi <= tmpHandsInfo.rCardHand[i].dwPKHandHi)
					{
						uiPKHandHi = tmpHandsInfo.rCardHand[i].dwPKHandHi;
						iWinnerSeat = i;
					}
				}
			}
		}

		Debug.Log("GameRoomNetHandler::OnResPotInfo PotIndex:" + pck.bPotIndex);

		// Winning cards are highlighted only for the main pot (index 0).
		if (pck.bPotIndex == 0)
		{
			if (iWinnerSeat >= 0)
			{
				Debug.Log("GameRoomNetHandler::OnResPotInfo iWinnerSeat:" + iWinnerSeat +" WinnerEnable:"+tmpHandsInfo.rCardHand[iWinnerSeat].bEnableHi);

				_goUserChip.SetWinningHand_SetJokbo(uiPKHandHi);

				if(tmpHandsInfo.rCardHand[iWinnerSeat].bEnableHi > 0)
				{
					for(byte j = 0; j < 5; j ++)
					{
						// A card entry above 1 is a table card and gets a board highlight. Entries
						// 0 and 1 are passed to the winner's own card highlight.
						if(tmpHandsInfo.rCardHand[iWinnerSeat].bCardHi[j] > 1) { _goTableCard.EvtTableCard_SetWinnerEdge(tmpHandsInfo.rCardHand[iWinnerSeat].bCardHi[j]); }
						else
						{
							_goUserSlot.EvtUser_Winner((byte)iWinnerSeat);
							_goUserSlot.EvtUserCard_SetEdge((byte)iWinnerSeat, tmpHandsInfo.rCardHand[iWinnerSeat].bCardHi[j]);
						}
					}
				}
			}
		}
		_goUserChip.EvtPotMoney_MoveToWinner(pck);
        yield return new WaitForSeconds(0.7f);

		// The lock is released 0.7 s after the pot starts moving to the winner. The level gauge
		// and profile experience are refreshed afterwards.
		NetworkLock = false;
        AssignManager.Instance.gameLVTopUI.updateGage();
		scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();

		yield break;
	}

	private IEnumerator OnResCardHandInfo(object packet)
	{
		MPSC_HO_CARDHAND_INFO pck = packet as MPSC_HO_CARDHAND_INFO;

		// Only the local seat's hand is shown. Edges are cleared first, and new ones are drawn
		// only when the hand value is non-zero, using the same above-1 rule as OnResPotInfo.
		if(pck.cSeat == GlobalData.g_bMySeat)
		{
			_goTableCard.EvtTableCard_ResetEdge();
			_goUserSlot.EvtUserCard_ResetEdge((byte)pck.cSeat);

			_goUserSlot.EvtUser_Jokbo((byte)pck.cSeat, pck.rCardHand.dwPKHandHi);
			_goHandRanking.SetHandRanking(pck.rCardHand.dwPKHandHi);

			if(pck.rCardHand.dwPKHandHi != 0)
			{
				string msg = "OnResCardHandInfo ";
				for(byte i = 0; i < 5; i ++)
				{
					msg = msg + i + "-" + pck.rCardHand.bCardHi[i] + ", ";
					if(pck.rCardHand.bCardHi[i] > 1) { _goTableCard.EvtTableCard_SetEdge(pck.rCardHand.bCardHi[i]); }
					else { _goUserSlot.EvtUserCard_SetEdge((byte)pck.cSeat, pck.rCardHand.bCardHi[i]); }
				}
			}
		}

		NetworkLock = false;
	    yield break;
	}

	private IEnumerator OnResCheckOptionInfo(object packet)
	{
		MPBT_HO_CHECKOPTION_INFO pck = packet as MPBT_HO_CHECKOPTION_INFO;

		Debug.Log("MPBT_HO_CheckOptionInfo cSeat:"+pck.cSeat+" bType:"+pck.bType+" bCheck:"+pck.bCheck);

		NetworkLock = false;
	    yield break;
	}

    private IEnumerator OnBuyinInfo(object packet)
    {
        MPSC_BUYIN_INFO pck = packet as MPSC_BUYIN_INFO; 
        // For the local seat it sets up the buy-in UI and at once sends an account request of type
        // 0 with the chosen buy-in amount.
        if (GlobalData.g_bMySeat == pck.cSeat)
        {
			optionUI.initBuyIn(pck);
			
			MPCS_AccountReq buyPacket = new MPCS_AccountReq();
			buyPacket.HWord = FPPacket_R.HPD_PLAY_R;
			buyPacket.LWord = FPPacket_R.MPCS_ACCOUNT_REQ_TAG;
			buyPacket.bType = 0;
			buyPacket.n64Cash = optionUI.getBuyInMoney();
			NetworkManager.SendPacketToGame(buyPacket);
        }

        NetworkLock = false;
        yield break;
    
    }
    
    private IEnumerator OnCloseInfo( object packet )
    {
		MPSC_CONNECT_CLOSE_RES pck = packet as MPSC_CONNECT_CLOSE_RES;

		// Stores the client total and the server total, then returns to the lobby. NetworkLock is
		// left true and all coroutines are stopped, so no further packets are handled in this
		// scene.
		GlobalData.tGAccountMoney = GlobalData.g_lTotAccount;
		GlobalData.tSTAccountMoney = pck.n64TotalAccount;
		GlobalData.updateTopMoneyWithServerTotal();

		NetworkManager.instance.OnGotoCasinoLobby();
		
        NetworkLock = true;
        StopAllCoroutines();
        yield break;
    }
    
    private IEnumerator OnSysMsg( object packet )
	{
        MPBT_MSG pck = packet as MPBT_MSG;

		// Only message type 6 is shown, as a chat bubble over the sender's seat.
		if(pck.bType == 6)
		{
			_goUserSlot.EvtUser_Chat((byte)pck.cSeat, pck.pMsg);
		}
		
		NetworkLock = false;
		yield break;
	}

	private IEnumerator OnSysError( object packet )
	{
		
		
		NetworkLock = false;
		yield break;
	}

	private IEnumerator OnTransferInfo( object packet )
	{
		MPSC_TRANSFER_INFO pck = (packet as MPSC_TRANSFER_INFO);
		Debug.Log("OnTransferInfo wTableNo:"+ pck.trans_data.wTableNo);

		// Table number 0 means the transfer failed and only shows a popup. Otherwise the game
		// connection is closed, and after a 1 s wait the target table is stored and a new
		// connection opened.
		if(pck.trans_data.wTableNo != 0)
		{
			NetworkManager.instance.DisconnectFromGame();

			yield return new WaitForSeconds(1.0f);

			DataHelper.Instance().Overwrite<TargetGameTable>(new TargetGameTable(pck.trans_data.wTableNo, 0, TargetGameTable.eJoinType.ROOM_CONNECT_JOIN, 0));

			// The address is built from the four dwIp entries joined with dots, in array order.
			string ip_add = string.Format( "{0}.{1}.{2}.{3}", pck.trans_data.dwIp[0], pck.trans_data.dwIp[1], pck.trans_data.dwIp[2], pck.trans_data.dwIp[3] );
			Debug.Log("OnTransferInfo Connect IP:"+ ip_add +" port:"+pck.trans_data.wPort);

			NetworkManager.ConnectToGame( ip_add, pck.trans_data.wPort );
		}
		else
		{
			PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_TABLE_TRANSFER_FAIL, null, false);
		}
		NetworkLock = false;
		yield break;
	}

	private IEnumerator OnTournamentOption( object packet )
	{
		MPSC_HO_TournamentOption pck = packet as MPSC_HO_TournamentOption;
		Debug.Log("OnTournamentOption bCurrentState:"+pck.bCurrentState+
			" dwRemainOrPassedTime:"+pck.dwRemainOrPassedTime+
			" bMaxLevel:"+pck.bMaxLevel+
			" dwRequireRebuyMoney:"+pck.lRequireRebuyMoney+
			" dwRebuyChips:"+pck.lRebuyChips+
			" dwRequireAddonMoney:"+pck.lRequireAddonMoney+
			" dwAddonChips:"+pck.lAddonChips
			);
		
		GameManager.Instance.lTournamentRebuyMoney = pck.lRequireRebuyMoney;
		GameManager.Instance.lTournamentAddonMoney = pck.lRequireAddonMoney;
		GameManager.Instance.lTournamentAddonChips = pck.lAddonChips;

		NetworkLock = false;
		yield break;
	}

	private IEnumerator OnTStatusInfo( object packet )
	{
		MPSC_T_StatusInfo pck = packet as MPSC_T_StatusInfo;
		Debug.Log("OnTStatusInfo Type:"+pck.bType+" Data:"+pck.n64Data);

		// Of the status types, only the final-table type (with data 1) causes any action.
		switch((MPSC_T_StatusInfo.eType)pck.bType)
		{
			case MPSC_T_StatusInfo.eType.eSI_FINAL_TABLE:
			{
				if(pck.n64Data == 1L)
				{
					_goUserSlot.OnFinal();
				}
			}
				break;
			case MPSC_T_StatusInfo.eType.eSI_END_REBUYADDON: 
				break;
			case MPSC_T_StatusInfo.eType.eSI_CHANGE_TABLE: 
				break;
			case MPSC_T_StatusInfo.eType.eSI_HAND_FOR_HAND:
			case MPSC_T_StatusInfo.eType.eSI_EARLY_END: 
				break;
			case MPSC_T_StatusInfo.eType.eSI_TOURNAMENT_STATE: 
				break;
			case MPSC_T_StatusInfo.eType.eSI_REBUYADDON_END: break;
			case MPSC_T_StatusInfo.eType.eSI_HIDE_PCARD: break;
		}
		
		NetworkLock = false;
		yield break;
	}

	private IEnumerator OnTournamentStart( object packet )
	{
		NetworkLock = false;
		yield break;
	}

	private IEnumerator OnLevelInfo( object packet )
	{
		MPSC_LevelInfo pck = packet as MPSC_LevelInfo;
		Debug.Log("OnLevelInfo bLevel:"+pck.bLevel+" n64Ante:"+pck.n64Ante+" Blind:"+pck.n64SBlind+"/"+pck.n64BBlind+" wRemainSec:"+pck.wRemainSec);

		// Updates the stored table option in place, so later readers get the new blinds.
		// _fLevelupTime is counted down each frame in Update.
		DataHelper.Instance().Find<MPSC_HO_TABLE_OPTION>().n64SBlind = pck.n64SBlind;
		DataHelper.Instance().Find<MPSC_HO_TABLE_OPTION>().n64BBlind = pck.n64BBlind;
		
		_lSBlind = pck.n64SBlind;
		_lBBlind = pck.n64BBlind;
		_fLevelupTime = pck.wRemainSec;
		NetworkLock = false;
		yield break;
	}
    
	private IEnumerator OnMoreChipsButton( object packet )
	{
		NetworkLock = false;
		yield break;
	}

	private IEnumerator OnMoreChipsInfo( object packet )
	{
		MPSC_MoreChipsInfo pck = packet as MPSC_MoreChipsInfo;
		Debug.Log("OnMoreChipsInfo cSeat:"+pck.cSeat+" bMode:"+pck.bMode+" bButton:"+pck.bButton+" bWaitTime:"+pck.bWaitTime);
		NetworkLock = false;
		yield break;
	}

	private IEnumerator OnMoreChipsResult( object packet )
	{
		MPSC_MoreChipsResult pck = packet as MPSC_MoreChipsResult;
		Debug.Log("MPSC_MoreChipsResult bErrorCode:"+pck.bErrorCode+" bButton:"+pck.bButton+" cSeat:"+pck.cSeat+" n64Chips:"+pck.n64Chips +" bMethod:"+pck.bMethod);
		// A non-zero error code shows a popup that includes the code. Otherwise the seat's money
		// is set to the new chip count.
		if(pck.bErrorCode == 0)
		{
			_goUserSlot.EvtUser_SetPanMoney(pck.cSeat, pck.n64Chips);
		}
		else
		{
			PopupManager.Instance.CreatePopup_Ok("OnMoreChipsResult Error code("+pck.bErrorCode+")", null, false);
		}

		NetworkLock = false;
		yield break;
	}

	private IEnumerator OnSemiInfo( object packet )
	{
		MPSC_SemiInfo pck = packet as MPSC_SemiInfo;
		Debug.Log("MPSC_SemiInfo wRank:"+pck.wRank+" (wRemaining:"+pck.wRemaining+" /wEntrants:"+pck.wEntrants+") BreakTime:"+pck.tInBreakTime);
		_lbBlind.text = string.Format(StringPack.STRING_TOURNAMENT_INFO_1, pck.wRemaining, pck.wEntrants);
		// The break countdown is set only when it has run out, so repeated packets do not restart
		// a countdown already running.
		if(_fBreakTime <= 0f) { _fBreakTime = (float)pck.tInBreakTime; }
		NetworkLock = false;
		yield break;
	}

	private IEnumerator OnResBankrupt(object packet)
	{
		MPSC_BANKRUPT pck = packet as MPSC_BANKRUPT;
		Debug.Log("OnResBankrupt dwBankruptSeatMark:"+pck.dwBankruptSeatMark);
        
		PopupManager.Instance.ShowBankup();
		PopupManager.Instance.ShowOffer();
		// Holds the lock 2 s while the bankrupt and offer popups open.
		yield return new WaitForSeconds(2.0f);
			
		NetworkLock = false;
		yield break;
	}

    private IEnumerator OnResQuestComplete(object packet)
    {
        MPSC_QUEST_COMPLETE pck = packet as MPSC_QUEST_COMPLETE;
		QuestManager.Instance.RegisterCompleteQuest(pck.wQuestInx);
		QuestManager.Instance.CheckShowCompleteQuest();
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResBiggestMVP(object packet)
    {
        MPSC_BIGGEST_MVP pck = packet as MPSC_BIGGEST_MVP;
        // Shows the first entry of szNickName.
        _goUserSlot.EvtUser_SetMVP( pck.szNickName[0] );
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResHotPlayer(object packet)
    {
        NetworkLock = false;
        yield break;
    }

	public void showQuickMoveWaitMsg(string p_msg) {

		// Only one wait toast exists at a time. It stays up until OnTableMoveReq or OnDestroy
		// removes it.
		if(waitToastMsg != null) { GameObject.Destroy(waitToastMsg); }
        waitToastMsg = PopupManager.Instance.showToastMsg(p_msg, 100000000, 280);
	}

	/// <summary>
	/// Quick-mode notice that a table move is coming. It clears the seats, shows the placeholder
	/// slot with the in-play money and a wait message, and slides the camera to the next table if a
	/// snapshot had already arrived.
	/// </summary>
	private IEnumerator OnTableMoveNotice(object packet)
	{

		Debug.Log("OnTableMoveNotice 1");
        _goUserSlot.EvtUser_StageClear();
		PopupManager.Instance.DeleteOpenPopup();
		
        MPSC_HO_TABLEMOVE_NOTICE pck = packet as MPSC_HO_TABLEMOVE_NOTICE;
		_goBetEventController._objQuickFold.SetActive(false);
		_goBetEventController.setQuickMoveNotiBts(pck);

		dummyMyUserSlot.gameObject.SetActive(true);
		dummyMyUserSlot.setMyUserInfo(pck.n64InplayMoney, null);

		// Bit 1 of wMoveType chooses the returning message over the plain wait message.
		if(BITCOMPARE(pck.wMoveType, 1) == true) {  //TABLEMOVE_BACK (1)
			showQuickMoveWaitMsg(StringPack.STRING_QUICKMOVE_IMBACK);
		} else {
			showQuickMoveWaitMsg(StringPack.STRING_QUICKMOVE_WAIT);
		}
        
		if(isTableInfoRecieved == true) 
		{
			Debug.Log("OnTableMoveNotice 2");

			popCameraObj.gameObject.SetActive(false);
			dummyMyUserSlot.transform.localPosition = new Vector3(1466.473f, dummyMyUserSlot.transform.localPosition.y, dummyMyUserSlot.transform.localPosition.z);
			moveTableObj.SetActive(true);
			moveCamera.SetActive(true);
			
			hoMainCamera.enabled = false;

			isQuickTableMoveAni = true;
			_goUserSlot.userBoxCollDisable();

			// One-second camera move to x = 1280. qhNotiMoveDone clears isQuickTableMoveAni when
			// the move ends, which lets OnTableMoveReq go on.
			HotweenAnimation.MoveTo(moveCamera.transform, Vector3.right * 1280f, 0f, 1f, EaseType.EaseInBounce, qhNotiMoveDone);
		}

		NetworkLock = false;
		// Stops every coroutine of this component, including running handlers and the rebuy dim
		// timer. The camera tween keeps running because it is not one of them.
		StopAllCoroutines();
		yield break;
	}

	public void qhNotiMoveDone() {
	
		isQuickTableMoveAni = false;
		goBtnMenu.SetActive(true);
	
	}
	


	/// <summary>
	/// Stores the target table and the static isQuickMove flag, hands the top menu back to
	/// AssignManager, and waits for the slide to finish. It then reloads the "Holdem" scene, whose
	/// Start sends the move through sendTableMove.
	/// </summary>
	private IEnumerator OnTableMoveReq(object packet)
	{
		MPSC_HO_TABLEMOVE_REQ pck = packet as MPSC_HO_TABLEMOVE_REQ;

		targetWTableNo = pck.wTableNo;

		isQuickMove = true;

		AssignManager.Instance.goPanelTopMenu.transform.parent = AssignManager.Instance.transform;

		// Waits one frame at a time until the slide animation has finished.
		while(isQuickTableMoveAni == true) {
			yield return 0;
		}

		if(waitToastMsg != null) { GameObject.Destroy(waitToastMsg); }

		Application.LoadLevel("Holdem");

		NetworkLock = false;
		yield break;
	}

	private IEnumerator OnBonusInfo(object packet)
    {
		MPSC_HO_BONUSSYSTEM_INFO pck = packet as MPSC_HO_BONUSSYSTEM_INFO;

		bonusUI.setBonusUI(pck);

		NetworkLock = false;
		yield break;
	}

	private IEnumerator OnBonusResult(object packet)
    {
		MPSC_HO_BONUSSYSTEM_RESULT pck = packet as MPSC_HO_BONUSSYSTEM_RESULT;

		// bonusResultClose is the callback that resets the bonus UI when the result panel is
		// hidden.
		showBonusResult(pck.n64Reward, bonusResultClose);

		NetworkLock = false;
		yield break;
	}

	public void bonusResultClose()
	{
		bonusUI.resetUI();
	}

	private IEnumerator OnAccountAni(object packet)
    {
		MPSC_HO_ACCOUNT_ANI pck = packet as MPSC_HO_ACCOUNT_ANI;

		// Goes through nine seat entries. Value 1 marks a recharge. Value 2 marks bankruptcy, and
		// for the local seat it also opens the bankrupt and offer popups.
		for(int i = 0 ; i < 9 ; i ++)
		{
			if(pck.bAccountChanged[i] == 1)
			{
				_goUserSlot.EvtUser_SetReCharge((sbyte)i);
			}
			else if(pck.bAccountChanged[i] == 2)
			{
				if(i == GlobalData.g_bMySeat) 
				{
					PopupManager.Instance.ShowBankup();
					PopupManager.Instance.ShowOffer();
				}
				
				_goUserSlot.EvtUser_Bankrup(i);
			}
		}
		 
		NetworkLock = false;
		yield break;
	}

	public void clickOptionBt() {
		optionDimBt.gameObject.SetActive(true);
		optionUI.gameObject.SetActive(true);
	}


//======================================================================
// BUTTON EVENT
//======================================================================
	
    public void clickRebuy()
    {
		// Ignored while not seated. Otherwise it stores the toggle under the current mode's key.
		// Only quick mode sends the new state right away and dims the button for 1 s.
		if (GlobalData.g_bMySeat == -1) {
			return;
		}

		if (isQuickHoldem == true) {
			isQHRebuyActive = rebuyBt.IsOn;
		}
		else
		{
        	isRebuyActive = rebuyBt.IsOn;
		}
        if(isQuickHoldem == true)
        {
			updateRebuyState();
			hideRebuyBt(1f);
        }
    }

	/// <summary>
	/// Sends the auto-rebuy on/off state from the toggle together with the buy-in amount currently
	/// chosen in the option UI.
	/// </summary>
	public void updateRebuyState()
	{
		MPCS_AUTO_REBUY packet = new MPCS_AUTO_REBUY();
		packet.HWord = FPPacket_R.HPD_PLAY_R;
		packet.LWord = FPPacket_R.MPCS_AUTO_REBUY_TAG;
		
		if(rebuyBt.IsOn)
		{
			packet.bAutoRebuy = 1;
		}
		else
		{
			packet.bAutoRebuy = 0;
		}

		packet.n64RebuyMoney = optionUI.getBuyInMoney();

		Debug.Log("updateRebuyState "+packet.bAutoRebuy);
		NetworkManager.SendPacketToGame(packet);
	}
        
	public void hideRebuyBt(float hideTIme)
	{
		// Has no effect in normal mode. In quick mode it first stops a running dim timer, which
		// works because the timer was started by name.
		if (isQuickHoldem == false) return;

		StopCoroutine("hideRebuyBtInterval");
    	
		// Without a seat the cover simply stays on. A seated player gets the cover for hideTIme
		// seconds and then loses it.
		if (GlobalData.g_bMySeat == -1)
		{
			rebuyDimObj.SetActive(true);
			return;
		}

		StartCoroutine("hideRebuyBtInterval", hideTIme);
	}

	IEnumerator hideRebuyBtInterval(float p_hideTime)
	{
		rebuyDimObj.SetActive(true);
		yield return new WaitForSeconds(p_hideTime);
        rebuyDimObj.SetActive(false);
	}

	public void OnClickHandRanking() {
		
		if(_goHandRanking.isShow) {
				_goHandRanking.Hide();
		}
		else {
				_goHandRanking.Show();
		}

        
    }
    
    public void OnClickMenu()
    {
		scrTopMenu.TopUIShow(true);
		goBtnMenu.SetActive(false);
		
    }

    public void OnTopUIClose()
    {
        goBtnMenu.SetActive(true);
    }

	private void SetTransButtonActive(bool isActive)
	{
		if(isActive)
		{
			goBtnTrans.SetActive(true);
			goBtnTrans.transform.localPosition = new Vector3(5, 50, 0f);
			// Slides the transfer button in from y = 50 to y = -5 over 0.5 s.
			HotweenAnimation.MoveTo(goBtnTrans.transform, new Vector3(5, -5, 0), 0f, 0.5f, EaseType.EaseOutBack, null);
			goBtnTimeLimmit.SetActive(false);
		}
		else
		{
			goBtnTrans.SetActive(false);
			if(LimmitedOfferPop.isOfferOpenedTime15M() == true)
				goBtnTimeLimmit.SetActive(true);
        }
	}

    public void OnClickTransfer()
    {
		Debug.Log("Transfer");
		NetworkManager.SendPacketToGame(new MPCS_TransferReq(){HWord = FPPacket_R.HPD_PLAY_R, LWord = FPPacket_R.MPCS_TRANSFER_REQ_TAG});
    }

    #region 이모티콘
	public void OnEmoticonButtonClick()
	{
        PopupManager.Instance.ShowEmoticon();
	}
	#endregion

		//--------------------------------------------------------------------------

		private void InitHandlerTable()
		{
			// Builds the table only once. Dictionary.Add throws on a repeated key, so each packet
			// type can have only one handler.
			if(_handlerTable != null) { return; }
			
			_handlerTable = new Dictionary< System.Type, PacketHandler >();
			
			_handlerTable.Add(typeof(MPSC_HO_TABLE_OPTION),				new PacketHandler( OnResTableOption));
			_handlerTable.Add(typeof(MPSC_HO_TABLE_INFO),				new PacketHandler( OnResTableInfo2));
			_handlerTable.Add(typeof(MPSC_HH_SELECT_INFO),				new PacketHandler( OnResSelectInfo));
			_handlerTable.Add(typeof(MPSC_HO_PCARD_INFO),				new PacketHandler( OnResPCardInfo));
			_handlerTable.Add(typeof(MPSC_HO_BCARD3_INFO),				new PacketHandler( OnResBCard3Info));
			_handlerTable.Add(typeof(MPSC_HO_BCCARD1_INFO),				new PacketHandler( OnResBCard1Info));
			_handlerTable.Add(typeof(MPSC_SEAT_INFO),					new PacketHandler( OnResSeatInfo));
			_handlerTable.Add(typeof(MPSC_SEAT_DOWN_2),                 new PacketHandler( OnResSeatDown2));
			_handlerTable.Add(typeof(MPSC_STAGE_CLEAR),					new PacketHandler( OnResStageClear));
			_handlerTable.Add(typeof(MPSC_HO_DEALTCARD_INFO),			new PacketHandler( OnResDealtCardInfo));
			_handlerTable.Add(typeof(MPSC_STAGE_INFO),					new PacketHandler( OnResStageInfo));
			_handlerTable.Add(typeof(MPSC_HO_BLIND_INFO),				new PacketHandler( OnResBlindInfo));
			_handlerTable.Add(typeof(MPSC_TABLE_STATE),					new PacketHandler( OnResTableState));
			_handlerTable.Add(typeof(MPSC_TIME_INFO),					new PacketHandler( OnResTimeInfo));
			_handlerTable.Add(typeof(MPSC_HO_RESULT_INFO),				new PacketHandler( OnResResultInfo));
			_handlerTable.Add(typeof(MPSC_HO_SPEEDBTN_INFO),			new PacketHandler( OnResSpeedBtnInfo));
			_handlerTable.Add(typeof(MPSC_HO_WAITFORBB),				new PacketHandler( OnResWaitForBB));
			
			_handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT),				new PacketHandler( OnResChangeAccount));
			_handlerTable.Add(typeof(MPSC_ACCOUNT_RES),					new PacketHandler( OnResAccountCashRes));
			_handlerTable.Add(typeof(MPSC_R_STATUS_INFO),				new PacketHandler( OnResRStatusInfo));
			_handlerTable.Add(typeof(MPSC_HO_CHIPTABLE_INFO),			new PacketHandler( OnResChipTableInfo));
			_handlerTable.Add(typeof(MPSC_HO_SHOW_REQ),					new PacketHandler( OnResShowReq));
			_handlerTable.Add(typeof(MPSC_HO_SHOW_INFO),				new PacketHandler( OnResShowInfo));
			_handlerTable.Add(typeof(MPSC_HO_POT_INFO),					new PacketHandler( OnResPotInfo));
			_handlerTable.Add(typeof(MPSC_STAGE_END_REQ),				new PacketHandler( OnResStageEndReq));
			_handlerTable.Add(typeof(MPSC_HO_MUCKCARD_INFO),			new PacketHandler( OnResMuckCardInfo));
			_handlerTable.Add(typeof(MPCS_HO_RESULT_USERSINFO),			new PacketHandler( OnResResultUserInfo));
			_handlerTable.Add(typeof(MPSC_HO_HANDS_INFO),				new PacketHandler( OnResHandsInfo));
			_handlerTable.Add(typeof(MPSC_HO_SELECT_REQ),				new PacketHandler( OnResSelectReq));
			_handlerTable.Add(typeof(MPSC_HO_CARDHAND_INFO),			new PacketHandler( OnResCardHandInfo));
			
			_handlerTable.Add(typeof(MPBT_HO_CHECKOPTION_INFO),			new PacketHandler( OnResCheckOptionInfo));
			_handlerTable.Add(typeof(MPSC_HO_RETURNCHIP_INFO),			new PacketHandler( OnResReturnChipInfo));
			_handlerTable.Add(typeof(MPSC_BUYIN_INFO),            		new PacketHandler( OnBuyinInfo));
			
			_handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES),          new PacketHandler( OnCloseInfo));
			_handlerTable.Add(typeof(MPBT_MSG),							new PacketHandler( OnSysMsg));
			_handlerTable.Add(typeof(MPBT_SYS_ERROR),            		new PacketHandler( OnSysError));
			
			_handlerTable.Add(typeof(MPSC_TRANSFER_INFO),            	new PacketHandler( OnTransferInfo));
			
			_handlerTable.Add(typeof(MPSC_BANKRUPT),            		new PacketHandler( OnResBankrupt));

			// 토너먼트
			_handlerTable.Add(typeof(MPSC_HO_TournamentOption),         new PacketHandler( OnTournamentOption));
			_handlerTable.Add(typeof(MPSC_T_StatusInfo),                new PacketHandler( OnTStatusInfo));
			_handlerTable.Add(typeof(MPSC_TournamentStart),             new PacketHandler( OnTournamentStart));
			_handlerTable.Add(typeof(MPSC_LevelInfo),                   new PacketHandler( OnLevelInfo));
			
			_handlerTable.Add(typeof(MPSC_MoreChipsButton),            	new PacketHandler( OnMoreChipsButton));
			_handlerTable.Add(typeof(MPSC_MoreChipsInfo),                new PacketHandler( OnMoreChipsInfo));
			_handlerTable.Add(typeof(MPSC_MoreChipsResult),				new PacketHandler( OnMoreChipsResult));
			_handlerTable.Add(typeof(MPSC_SemiInfo),                	new PacketHandler( OnSemiInfo));

			_handlerTable.Add(typeof(MPSC_QUEST_COMPLETE),				new PacketHandler(OnResQuestComplete));

			_handlerTable.Add(typeof(MPSC_BIGGEST_MVP),                 new PacketHandler( OnResBiggestMVP));
			_handlerTable.Add(typeof(MPSC_HOT_PLAYER),                 	new PacketHandler( OnResHotPlayer));

			_handlerTable.Add(typeof(MPSC_HO_ACCOUNT_ANI),				new PacketHandler( OnAccountAni));
			_handlerTable.Add(typeof(MPSC_HO_TABLEMOVE_NOTICE),			new PacketHandler( OnTableMoveNotice));
			_handlerTable.Add(typeof(MPSC_HO_TABLEMOVE_REQ),			new PacketHandler( OnTableMoveReq));

			_handlerTable.Add(typeof(MPSC_HO_BONUSSYSTEM_INFO),			new PacketHandler( OnBonusInfo));
			_handlerTable.Add(typeof(MPSC_HO_BONUSSYSTEM_RESULT),		new PacketHandler( OnBonusResult));
		}
        //--------------------------------------------------------------------------
        private void Update()
		{
			// Does nothing unless this scene is the one SceneManager reports as open.
			if (SceneManager.Instance && SceneManager.Instance.goOpenScene != this.gameObject) return;
			

	        if(GameManager.Instance.GameType == GameManager.eGameType.GAME_TYPE_TOURNAMENT)
	        {
		        // In tournaments the level timer keeps counting down past zero, while the break
		        // timer is clamped at 0.
		        _fLevelupTime -= Time.deltaTime;
		        _fBreakTime -= Time.deltaTime;
		        if(_fBreakTime < 0f) { _fBreakTime = 0f; }
	        }

			// Lets the network manager hand over pending packets before the queues are checked.
			if(NetworkManager.instance) { NetworkManager.instance.PopPacket(); }

			// 퀵패킷 처리.
			lock( _packetQuickQueue )
			{
				// Dispatches at most one quick packet per frame, whatever the lock state. It also
				// sets NetworkLock, and the return skips the normal queue for that frame. A packet
				// type with no handler is dequeued and dropped.
				object netObj = _packetQuickQueue.Count > 0 ? _packetQuickQueue.Dequeue() : null;
				if(netObj != null)
				{
					Type pckType = netObj.GetType();
					
					_LockPacketType = pckType;
					if(_handlerTable.ContainsKey(pckType))
					{
						NetworkLock = true;
        				_fLockTime = 0f;

						StartCoroutine(_handlerTable[pckType].Invoke(netObj));
					}
		            return;
                }
            }

            // Dispatches at most one normal packet per frame, only while unlocked. Unknown types
            // are dropped without taking the lock.
            if (!NetworkLock)
			{
				lock( _packetQueue )
				{
					object netObj = _packetQueue.Count > 0 ? _packetQueue.Dequeue() : null;
					if(netObj == null) { return; }

					Type pckType = netObj.GetType();

					_LockPacketType = pckType;
					if(_handlerTable.ContainsKey(pckType))
		            {
					NetworkLock = true;
					_fLockTime = 0f;

		                StartCoroutine(_handlerTable[pckType].Invoke(netObj));
		            }
				}
			}
	        else
	        {
		        _fLockTime += Time.deltaTime;
		        // If a handler has not released the lock within 5 s, it is forced off and an error
		        // is logged with the last packet's type.
		        if(_fLockTime > 5f) {
			        NetworkLock = false;
			        _fLockTime = 0f;
			        Debug.LogError("Error Network Lock(LastPacketName:"+_LockPacketType.ToString()+")");
		        }
	        }
		}

		//--------------------------------------------------------------------------
		void showlevelUpByQuestReward(MPSC_ACHIEVEMENT_INFO pck)
		{
			// Records the reward and sets the player level from nExtraData before opening the
			// level-up reward popup.
			achieveGetAccount = pck.n64AchievementReward1;

			GlobalData.g_bLevel = (byte)pck.nExtraData;
			long bonusValue = 0;
			
			bonusValue = AndroidManager.Instance.sqlitemanager.GetVIPShareBonusRatio(GlobalData.userVipLv+1);
			
			PopupManager.Instance.CreateLevelUpByRewardPopup(pck.n64AchievementReward1, ClientInfo.Instance.shareBonus, bonusValue, pck.szShareKey, (UInt16)pck.nExtraData, 0);
		}

		void showBigWin(MPSC_ACHIEVEMENT_INFO pck)
		{
			AudioManager.Instance.SetSound(50);
			
			long bonusValue = 0;
			
			bonusValue = AndroidManager.Instance.sqlitemanager.GetVIPShareBonusRatio(GlobalData.userVipLv+1);
			
			PopupManager.Instance.CreateBigwinPopup(pck.n64AchievementReward1, ClientInfo.Instance.shareBonus, bonusValue, pck.szShareKey);
		}
		
		void showlevelUp(MPSC_ACHIEVEMENT_INFO pck)
		{
			achieveGetAccount = pck.n64AchievementReward1;

			GlobalData.g_bLevel = (byte)pck.nExtraData;
			
			scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp(); 
			
			long bonusValue = 0;
			
			bonusValue = AndroidManager.Instance.sqlitemanager.GetVIPShareBonusRatio(GlobalData.userVipLv+1);
			
			PopupManager.Instance.CreateLevelUpPopup(pck.n64AchievementReward1, ClientInfo.Instance.shareBonus, bonusValue, pck.szShareKey, (UInt16)pck.nExtraData, 0);
		}
		
		void showJackpot(MPSC_ACHIEVEMENT_INFO pck)
		{
			AudioManager.Instance.SetSound(50);
			achieveGetAccount = pck.n64AchievementReward1;
			
			long bonusValue = 0;
			
			bonusValue = AndroidManager.Instance.sqlitemanager.GetVIPShareBonusRatio(GlobalData.userVipLv+1);
			
			PopupManager.Instance.CreateJackpotPopup(pck.n64AchievementReward1, ClientInfo.Instance.shareBonus, bonusValue, pck.szShareKey);
		}
		
        /// <summary>
        /// Achievement packets go to the achievement manager instead of the queue. In quick mode a
        /// stage-end request is queued only when no achievements are pending. Otherwise it is held
        /// in qhStageEndPck, replacing any earlier one, until OnAllAhieveOut runs. All other
        /// packets go to the normal queue.
        /// </summary>
        private void OnPacket( object pck )
        {
            Type type = pck.GetType();
			
			Debug.Log(" OnPacket ####### "+type.ToString());

            if (typeof(MPSC_ACHIEVE_INFO) == type)
            {
                N_AchieveManager.Instance.addAchieve(pck);
			}
			else if( isQuickHoldem == true && typeof(MPSC_STAGE_END_REQ) == type)
			{
				if(N_AchieveManager.Instance.achieveCnt == 0)
				{
					lock(_packetQueue)
					{
						_packetQueue.Enqueue(pck);
					}
				}
				else{
					qhStageEndPck = pck as MPSC_STAGE_END_REQ;
				}
			}
            else
			{
                lock (_packetQueue)
                {
                    _packetQueue.Enqueue(pck);
                }
            }
        }

		/// <summary>
		/// Every packet given here goes to the quick queue, which Update serves ahead of the normal
		/// one.
		/// </summary>
		private void OnQuickPacket(object pck)
		{
			Type type = pck.GetType();
			
			Debug.Log(" OnQuickPacket ####### "+type.ToString());

			lock (_packetQuickQueue)
			{
				_packetQuickQueue.Enqueue(pck);
			}
		}
		
		
        /// <summary>
        /// Lets outside code release the lock, for example after a handler such as
        /// OnResDealtCardInfo that does not release it itself.
        /// </summary>
        public void OnPacketUnLock()
        {
            NetworkLock = false;
        }
		
		public void OnSysError(UInt32 iCode)
		{
			Debug.Log("OnError Code:" + iCode);
		}
		

        void ApiTimeBonusCallback(MGASClient.RESULT result, string text) {
			
			// Quick fold is sent before the result is even looked at, so it goes out on success
			// and on failure alike.
			_goBetEventController.sendQuickFoldPck();
			if(result == MGASClient.RESULT.SUCCESS)
			{
				Debug.Log(string.Format("CBApiTimeBonusCollect => {0}", text));

				var node = SimpleJSON.JSON.Parse(text);
				if(node == null)
				{
					return;
				}

				// Only PROC_STAT "00" has an effect: it registers the bonus type and remaining
				// seconds, unless a "timebonus" key is already stored. The other listed codes do
				// nothing.
				switch(node["Result"]["PROC_STAT"].Value)
				{
					case "00":
						// success
						if(PlayerPrefs.HasKey("timebonus"))
						{
							return ;
						}

						int type = node["List"]["BONUS_TYPE"].AsInt;
						int remain = node["List"]["REMAIN_SECOND"].AsInt;
						GameManager.Instance.RegisterTimeBonus(type , remain);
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
				return;
			}
        }

		private void FailedCBApiTimeBonus() {
			Debug.Log("FailedCBApiTimeBonusInfo");
		}
		
		//--------------------------------------------------------------------------
		public void popPacketQueue( Queue<object> packetQueue )
		{
			// Dispatches one packet from the given queue. It neither checks nor sets NetworkLock.
			lock( packetQueue )
			{
				object netObj = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;
				if(netObj != null)
				{
					Type pckType = netObj.GetType();
					if(_handlerTable.ContainsKey(pckType))
					{
						StartCoroutine(_handlerTable[pckType].Invoke(netObj));
					}
				}
			}
			
		}
		//-----------------------------------------------------------------------------
		public void UpdateChannelInfo( byte bBlindStep )
		{
		    Debug.LogWarning("UpdateChannelInfoUpdateChannelInfoUpdateChannelInfoUpdateChannelInfo    :     "+bBlindStep);
		    channelType = bBlindStep;
            channelInfoSprTran.gameObject.SetActive(true);

            // Sprite names by channel index 0 to 5.
            string[] channelName = { "gamelist_bigginer", "gamelist_regular", "gamelist_advanced", "gamelist_superior", "gamelist_vip", "gamelist_vvip" };
            if (N_Utils.is4x3Resolution())
            {
                channelInfoSprTran.localPosition = new Vector3(channelInfoSprTran.localPosition.x, -140, channelInfoSprTran.localPosition.z);
            }

			// When bGameType is 1, step 5 maps to index 0, step 6 to index 5, and any other step
			// to the index equal to the step. In every other mode the index is step - 1, so step 3
			// gives "gamelist_advanced", and steps outside 1 to 6 fall outside the array.
			if (LobbyManager.Instance.bGameType == 1)
			{
			    if (bBlindStep == 5)
			    {
			        channelInfoSprTran.gameObject.GetComponent<tk2dSprite>().SetSprite(channelName[0]);
			    }
			    else if (bBlindStep == 6)
			    {
			        channelInfoSprTran.gameObject.GetComponent<tk2dSprite>().SetSprite(channelName[bBlindStep - 1]);
			    }
			    else
				{
			        channelInfoSprTran.gameObject.GetComponent<tk2dSprite>().SetSprite(channelName[bBlindStep]);
			    }
			}
			else
			{
				channelInfoSprTran.gameObject.GetComponent<tk2dSprite>().SetSprite(channelName[bBlindStep - 1]);
			}
		}

		public void showBonusResult(long p_totalGain, ObjectCallBack p_callback)
		{
			CPopupManager.Instance.makeMoneyAni();
			
			bonusResult.gameObject.SetActive(true);
			// The auto-hide component calls p_callback when the result panel hides itself.
			bonusResult.GetComponent<N_ObjAutoHide>().callBackObj = p_callback;

			bonusResult.Find("totalWinTxt").GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_totalGain, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
		}

		public void showBonusGuide()
		{
			bonusGuide.SetActive(true);
		}

		public void setQHUserFoldEnd(bool p_foldEnd)
		{
			_goBetEventController.setQhUserFoldEnd(p_foldEnd);
		}

		public void OnAllAhieveOut()
		{
			// Replays the held stage-end request straight through its handler, bypassing the queue
			// and NetworkLock.
			if(isQuickHoldem == true && qhStageEndPck != null)
			{
				Type pckType = qhStageEndPck.GetType();
				StartCoroutine(_handlerTable[pckType].Invoke(qhStageEndPck ));
	
			}

		}
		 public void OnUnHandleAhieveOut(System.Object pck)
		 {
		 }
	}
