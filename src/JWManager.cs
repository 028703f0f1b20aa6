/*
 * Runs one slot table scene by turning server packets and player input into a chain of spins.
 * Packets come in through OnPacket and OnQuickPacket. Update takes at most one packet per frame,
 * quick queue first, and starts the coroutine registered in handlerTable for its exact type,
 * unless NetworkLock is set. spin and sendSpinPacket send the select request. After that, result,
 * stage-clear and achievement callbacks lead back to spinContinue, which picks the board game, a
 * respin, a free spin, an auto spin or idle from bonusCnt, the spin counters and the pending
 * grants. InitHandlerTable must run before any packet is dispatched.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class JWManager : MonoBehaviour {
	/// <summary>
	/// Every handler returns an IEnumerator so the dispatcher can start it with StartCoroutine and
	/// the handler can wait across frames.
	/// </summary>
	private delegate IEnumerator PacketHandler(object packet);
	/// <summary>
	/// Keyed by the packet's runtime type; lookups are exact, so only the listed concrete types are
	/// dispatched and anything else is dropped.
	/// </summary>
	private Dictionary<System.Type, PacketHandler> handlerTable;
	/// <summary>
	/// Regular packets from OnPacket. Update drains it only on frames when the quick queue is
	/// empty, and every shown access locks on the queue object itself.
	/// </summary>
	private Queue<object> packetQueue = new Queue<object>(64);
	/// <summary>
	/// Has priority over packetQueue: on a frame where Update finds a quick packet, it handles it
	/// and returns without touching packetQueue.
	/// </summary>
	private Queue<object> quickPacketQueue = new Queue<object>(64);
	/// <summary>
	/// While true, Update still calls PopPacket but dispatches nothing from either queue.
	/// OnResBonusInfo and OnBoardGameInfo set it; most other handlers and the result close
	/// callbacks clear it.
	/// </summary>
	private bool networkLock;
	private Queue<object> achieveQueue = new Queue<object>(64);

	private void InitHandlerTable()
	{
		// A repeat call keeps the existing table, so Dictionary.Add never sees a duplicate key and
		// cannot throw.
		if (handlerTable != null) return;
		handlerTable = new Dictionary<System.Type, PacketHandler>();
		// Each type is added once; a second Add of the same type would throw ArgumentException.
		handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT), new PacketHandler(OnResChangeAccount));
		handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES), new PacketHandler(OnCloseInfo));
		handlerTable.Add(typeof(MPSC_STAGE_CLEAR), new PacketHandler(OnStageClear));
		handlerTable.Add(typeof(MPSC_BANKRUPT), new PacketHandler(OnResBankrupt));
		handlerTable.Add(typeof(MPSC_R_STATUS_INFO), new PacketHandler(OnResRStatusInfo));
		handlerTable.Add(typeof(MPSC_SEAT_INFO), new PacketHandler(OnResSeatInfo));
		handlerTable.Add(typeof(MPSC_SEAT_DOWN3), new PacketHandler(OnResSitDown));
		handlerTable.Add(typeof(MPBT_MSG), new PacketHandler(OnSysMsg));
		handlerTable.Add(typeof(MPSC_QUEST_COMPLETE), new PacketHandler(OnResQuestComplete));
		// Game Handler
		handlerTable.Add(typeof(MPSC_SL76_TABLE_INFO), new PacketHandler(OnResTableInfo));
		handlerTable.Add(typeof(MPSC_SL76_START_GAME), new PacketHandler(OnStartGame));
		handlerTable.Add(typeof(MPSC_SL76_RESULT_INFO), new PacketHandler(OnResResultInfo));
		handlerTable.Add(typeof(MPSC_SL76_EXTRAGAME_RESULT), new PacketHandler(OnExtraGameResult));
		handlerTable.Add(typeof(MPSC_SL76_BOARD_GAME), new PacketHandler(OnBoardGameInfo));
		handlerTable.Add(typeof(MPSC_SL76_BONUS_INFO), new PacketHandler(OnResBonusInfo));
		handlerTable.Add(typeof(MPSC_SL76_POINT_TIME), new PacketHandler(OnPointTime));		//소셜포인트\                                  
		handlerTable.Add(typeof(MPSC_SL76_SOCIAL_INFO), new PacketHandler(OnSocialInfo));        //소셜포인트/
		handlerTable.Add(typeof(MPSC_SL76_POINT_PAYMENT), new PacketHandler(OnPointPayment));	//소셜포인트지급
		handlerTable.Add(typeof(MPSC_SL_OPTION_INFO), new PacketHandler(OnUserLevelLimit));
	}

	private bool NetworkLock
	{
		get {return networkLock;}
		set { networkLock = value; }
	}
	/// <summary>
	/// Starts a uniform scale tween on background toward to. With waitforsecond the coroutine ends
	/// after delay + timeScale seconds (e.g. 0.5 + 1.0 = 1.5 s); otherwise it ends after one frame.
	/// </summary>
	public IEnumerator RescaleBackground(float to, float delay , float timeScale, bool waitforsecond = false)
	{
		HotweenAnimation.ScaleTo(background,new Vector3(to,to,to),delay,timeScale,Holoville.HOTween.EaseType.EaseInSine);
		if (waitforsecond) {
			yield return new WaitForSeconds(delay+timeScale);		
		}
		else
			yield return 0;
	}
	private JWObjManager objManager;
	private JWUserManager userInfoManager;
    public JWBonusMode jwBonusModeObj;
    private JWBigGame jwBigGameObj;
	public N_UITKTextNumUpdater earnMoney;
	public Transform background;
	Transform diceBtn;
	PanelTopUIMenu scrTopMenu;
	public GameObject nguiTopAnchor;
	/// <summary>
	/// spin sets Spin; OnResTableInfo, the failed-money path and OnAllAhieveOut set End.
	/// setAutoSpin only fires a spin at once when the status is End.
	/// </summary>
	public eSLGameStatus	gameStatus = eSLGameStatus.Ready;
	/// <summary>
	/// Counter used only to number the log lines of OnResChangeAccount.
	/// </summary>
	int changeAccountNum = 0;
	/// <summary>
	/// Caches scene components found by type. jwBonusModeObj is dereferenced at the end, so a scene
	/// without a JWBonusMode throws here.
	/// </summary>
	void Awake()
	{
		GlobalData.g_iMyUserNo = DataHelper.Instance().Find<UserNo>().userNo;
		objManager = GetComponent<JWObjManager>();
		userInfoManager = FindObjectOfType<JWUserManager>();
		jwBonusModeObj = FindObjectOfType<JWBonusMode>();
        jwBigGameObj = FindObjectOfType<JWBigGame>();
		sndPlayer = FindObjectOfType<N_SoundPlayer>();
		// On 4:3 screens the earned-money label is moved to y = -320 while its x and z stay the
		// same.
		if (N_Utils.is4x3Resolution()) {
			earnMoney.transform.localPosition = new Vector3(earnMoney.transform.localPosition.x , -320 , earnMoney.transform.localPosition.z);
		}else {}
		// A static field keeps its value across scene loads, so the flag is cleared each time this
		// manager wakes.
		isBoardGameActived = false;
		diceBtn = jwBonusModeObj.getDiceRollBtn();
		// The dice button stays unclickable until bonusGameShowInterval enables its collider.
		diceBtn.GetComponent<BoxCollider>().enabled = false;
	}
	public static N_SoundPlayer sndPlayer = null;
	// Use this for initialization
	void Start () 
	{
		// Time scale is reset to 1 in case an earlier scene left it changed.
		Time.timeScale = 1;

		AudioManager.Instance.SetBGM(3, false);

		SceneManager.Instance.SetSceneObject(gameObject);

		// The table is built here; Unity runs Start before the first Update, so dispatching in
		// Update always finds it.
		InitHandlerTable();
		objManager.betBtAni.SetActive(false);

		N_AchieveManager.Instance.initAchieveManager();
		// The all-out callback is where the spin flow resumes once queued achievements are done,
		// and the unhandled callback sends packets back through callOnePacketHandle.
		N_AchieveManager.Instance.achieveAllOutCallBack = OnAllAhieveOut;
		N_AchieveManager.Instance.unHandleAchieveOutCallBack = OnUnHandleAhieveOut;

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		// The shared top menu is moved under this scene's anchor before Init, which receives this
		// game object.
		AssignManager.Instance.goPanelTopMenu.transform.parent = nguiTopAnchor.transform;
		scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
		scrTopMenu.Init(gameObject);	
		PopupManager.Instance.ClearLoading();
	}
	/// <summary>
	/// Applies the packet values as deltas, not replacements: an account of 1000 with n64DBAccount
	/// -200 becomes 800. It then releases the network lock.
	/// </summary>
	IEnumerator OnResChangeAccount(object packet)
	{
		MPSC_CHANGE_ACCOUNT pck = packet as MPSC_CHANGE_ACCOUNT;
		GlobalData.userTotalAccount += pck.n64DBAccount;
		GlobalData.userTotalPlayingAccount += pck.n64InplayMoney;
		GlobalData.updateTopMenuMoney();
		Debug.Log("["+(changeAccountNum++)+"] OnResChangeAccount "+pck.n64DBAccount+" "+ pck.n64InplayMoney);
		
		NetworkLock = false;
		yield break;
    }
	/// <summary>
	/// The setter copies the value into objManager.reSpinCnt, so assign through the property to
	/// keep the reel UI in step.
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
	/// Same mirroring as bReSpin_Count, into objManager.freeSpinCnt.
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
	/// Bet tab index saved at the last normal spin or game start; MoneyEffect uses it to look up
	/// the bet chip.
	/// </summary>
	public int SentBetIndex
	{
		get
		{
			return sentBetIndex;
		}
	}
	/// <summary>
	/// Mode of the next spin. sendSpinPacket maps Normal, FreeSpin and ReSpin to action types 0, 1
	/// and 2; Board has no case there, so nothing in that switch runs for it.
	/// </summary>
	public enum eSpin
	{
		Normal=0,
		FreeSpin,
		ReSpin,
		Board,
	}
	// Sound list indexes: 1 is the button click the other buttons play; the rest follow the last index played by number (26)
	public enum eSoundList
	{
		eBet = 1,
		eObtainSpin = 27,
		/// <summary>
		/// Takes 28 implicitly, one after eObtainSpin.
		/// </summary>
		eParticleMove,
	}
	byte _bReSpin_Count = 0;
	byte _bFreeSpin_Count = 0;
	public eSpin _espin = eSpin.Normal;
	/// <summary>
	/// Set when spinContinue first enters free spins and cleared only when it finds no free spins
	/// or grants left.
	/// </summary>
	public bool isInFreeSpin = false;
	int sentBetIndex;
	/// <summary>
	/// OnResResultInfo clears it after each result; OnStageClear and OnStartGame set it.
	/// spinContinue waits for it through waitStageClear.
	/// </summary>
	bool isStageClear{
		get{return _isStageClear;}
		set{_isStageClear = value;}
	}
	bool _isStageClear = false;
	public MPSC_SL_OPTION_INFO slotOptionInfo;
	public byte[]	bulletCollectedCount;
	/// <summary>
	/// Holds the array reference from the start packet, not a copy.
	/// </summary>
	public byte[]	CurrentCharPos;

	/// <summary>
	/// Stores the option packet and refreshes the bet list lock and auto-spin labels. It does not
	/// touch NetworkLock.
	/// </summary>
	private IEnumerator OnUserLevelLimit(object packet)
	{
        Debug.LogWarning("OnUserLevelLimit" + packet.ToString());
		slotOptionInfo = (packet as MPSC_SL_OPTION_INFO);
		objManager.setBetListLock ();	
		objManager.setAutoSpinListLabel ();
		yield break;
	}
	/// <summary>
	/// Restores the table state from the start packet, sets the bet chip with
	/// objManager.setBetChipCurrent and records the bet index. Marking the stage as cleared lets
	/// spinContinue go on at once instead of waiting.
	/// </summary>
	private IEnumerator OnStartGame(object packet)
	{

		MPSC_SL76_START_GAME pck = packet as MPSC_SL76_START_GAME;
		dwTableActionID = pck.dwTableActionID;
		bFreeSpin_Count = pck.bFreeSpinCnt;
		CurrentCharPos = pck.bTileIndex;
		bReSpin_Count = pck.bReSpinCnt;
		objManager.setBetChipCurrent(pck.dwBetMoney, 30);
		sentBetIndex = objManager.betTabObjs.SelectedIndex;
		addUserTutoArrow();
		
		isStageClear = true; 

		spinContinue();
		NetworkLock = false;
		yield break;
	}
	/// <summary>
	/// Polls once per frame until the stage-clear flag is set, then calls spinContinue again.
	/// </summary>
	IEnumerator waitStageClear()
	{
		while(isStageClear == false)
		{
			yield return 0;
		}
		spinContinue();
	}		
	/// <summary>
	/// Echoed in every select request; replaced by the start packet and by each result.
	/// </summary>
	uint dwTableActionID;
	/// <summary>
	/// -1 means no social round has been adopted yet; OnPointTime adopts the index of the next
	/// packet it sees.
	/// </summary>
	int nSocialIndex = -1;//소셜포인트
	/// <summary>
	/// Counts free spins played since the last free-spin summary; OnExtraGameResult type 1 shows it
	/// and resets it to 0.
	/// </summary>
	byte bFreeSpinedCount;
	byte bReSpinedCount;
	/// <summary>
	/// Per-line bet read from objManager before each spin. For normal spins the money charged is
	/// this times getSelectedLine().
	/// </summary>
	long spinBetMoney;
	/// <summary>
	/// Waits 0.5 s, rereads the bet chip and spins; each free-spin or respin intro runs it after
	/// its 3.2 s display.
	/// </summary>
	private IEnumerator spinInterval()
	{
		yield return new WaitForSeconds(0.5f);
		spinBetMoney = objManager.getBetChip();
		spin ();
	}
	/// <summary>
	/// Order matters. A bonus count of 3 starts the board game first. Then nothing moves while a
	/// board or big game is active. A held bankrupt packet is played, the step waits for stage
	/// clear, and finally respins beat free spins, which beat auto or idle.
	/// </summary>
	void spinContinue()
	{
		Debug.Log ("spinContinue ");

		objManager.betBtAni.SetActive(false);
		// When three bonuses are collected the counters reset and the board game intro starts; it
		// returns early, so no spin is sent.
		if (bonusCnt == 3) {
			
			bulletCollectCnt = 0;
			if(isInFreeSpin == false)
			{
				objManager.DisableBtnsForBonusGame();
			}
			bonusCnt = 0;
			StartCoroutine (bonusGameShowInterval ());
			_espin = eSpin.Board;
			
			return;
		}
		

		if (isBoardGameActived || isBigGameActived) return;
		// A bankrupt packet held back by OnPacket is dispatched here, between spins, and then
		// dropped.
		if (bankrupPck != null) {
			callOnePacketHandle (bankrupPck);
			bankrupPck = null;
		}
		// waitStageClear calls spinContinue again once the flag is set, so this call ends here.
		if (isStageClear == false) {
			StartCoroutine (waitStageClear ());
			return;		
		}

		if (bReSpin_Count > 0) 
		{
			objManager.closeTabs();
			objManager.betBtAni.SetActive(false);
			objManager.respinObj.SetActive(true);
			isTutorialActived = false;
			if(tutoBetArrowObj != null)
			{
				tutoBetArrowObj.SetActive(false);
			}
			//check fs state
			if(_espin != eSpin.ReSpin && _espin != eSpin.Board)
			{
				// First respin entry plays the intro through StartRespinRoll. Respins granted
				// during a running respin or board (reSpinGet > 0) show the new count first. Any
				// other case spins at once.
				print("~~~~~~~~~~~~~~~~Respin Select 1"+_espin);
				_espin = eSpin.ReSpin;
				StartCoroutine (StartRespinRoll ());
			}
			else if(reSpinGet > 0)
			{
				print("~~~~~~~~~~~~~~~Respin Select 2"+_espin);
				StartCoroutine (inGameRespinRoll ());
				reSpinGet = 0;
			}
			else
			{
				spin ();		
			}
			return;
		} 
		else 
		{
			objManager.respinObj.SetActive(false);
			// freeSpinGet holds spins granted by an extra game that are not yet added to
			// bFreeSpin_Count, so either source starts or continues free spins.
			if (bFreeSpin_Count > 0 || freeSpinGet > 0) 
			{
				objManager.closeTabs();
				objManager.betBtAni.SetActive(false);
				isTutorialActived = false;
				if(tutoBetArrowObj != null)
				{
					tutoBetArrowObj.SetActive(false);
				}
				if(isInFreeSpin == false)
				{//First Try
					isInFreeSpin = true;
					_espin = eSpin.FreeSpin;
					// Started by name so one argument can be passed. The count shown is held plus
					// granted: 0 held and 5 granted shows 5.
					StartCoroutine ("StartFreespinRoll",(freeSpinGet + bFreeSpin_Count));	
				}
				else
				{
					// Inside this branch isInFreeSpin is already true, so the mode is always set
					// to FreeSpin here.
					if(isInFreeSpin){_espin = eSpin.FreeSpin;}			
					if(freeSpinGet > 0)
					{
                        StartCoroutine ("StartFreespinRoll",freeSpinGet);
					}
					else
						spin ();		
				}
			} 
			else 
			{
				// No spins are left. Both branches call checkAutoSpin; the mode is reset to Normal
				// only if it was something else.
				isInFreeSpin = false;
				objManager.setSpinBt(0);
				if(_espin != eSpin.Normal)
				{
					_espin = eSpin.Normal;
					checkAutoSpin ();
				}
				else
				{
					checkAutoSpin ();
				}
			}			
		}
		// Only free-spin, auto and idle paths get here, because the bonus and respin paths return
		// earlier. Outside free spins the line bet labels are reset with -1.
		if(_espin != eSpin.FreeSpin)
		{
			objManager.setLineBetLabels(-1);
		}

	}

	/// <summary>
	/// Decrements before spinning and turns auto off once the count reaches 0; a count of 1 becomes
	/// 0, sends one spin and ends auto spin. Without auto, the bet button animation shows only when
	/// no free spins or respins remain.
	/// </summary>
	public void checkAutoSpin()
	{
		if(isAutoSpin)
		{
			nowAutoSpinCnt--;
			spinBetMoney = objManager.getBetChip();
			spin ();
			if(nowAutoSpinCnt <= 0)
			{
				setAutoSpin(false,0);
			}
		} else if(bFreeSpin_Count > 0 || bReSpin_Count > 0) {
			objManager.betBtAni.SetActive(false);
		}
		else
		{
			objManager.betBtAni.SetActive(true);
		}
		
	}
	/// <summary>
	/// Shows the given count, folds the pending grants into bFreeSpin_Count and clears them, then
	/// waits 3.2 s before spinInterval adds its 0.5 s.
	/// </summary>
	IEnumerator StartFreespinRoll(int p_freeSpinCnt)
	{
		objManager.showYouHaveFreeSpin(p_freeSpinCnt);
		bFreeSpin_Count += (byte)freeSpinGet;
		freeSpinGet = 0;
		_espin = eSpin.FreeSpin;
		yield return new WaitForSeconds(3.2f);
		StartCoroutine(spinInterval());
	}
	bool isGameStarted = false;
	IEnumerator StartRespinRoll()
	{
		if(isGameStarted == false)
		{
			rillManager.initRollRespin();
			yield return new WaitForSeconds(2f);
			rillManager.rillLines[1].stopRillRespin();
			rillManager.rillLines[3].stopRillRespin ();
			yield return new WaitForSeconds(1.0f);
		}
		objManager.showYouHaveReSpin(bReSpin_Count);
		yield return new WaitForSeconds(3.2f);
		StartCoroutine(spinInterval());
		isGameStarted = true;
	}
	/// <summary>
	/// Respin intro without the reel sequence, used for respins granted while respins or the board
	/// are already running.
	/// </summary>
	IEnumerator inGameRespinRoll()
	{
		objManager.showYouHaveReSpin(bReSpin_Count);
		_espin = eSpin.ReSpin;
		yield return new WaitForSeconds(3.2f);
		StartCoroutine(spinInterval());
	}
	bool isAutoSpin = false;
	int _nowAutoSpinCnt = 0;
	/// <summary>
	/// The setter also writes the count to autoSpinCntTxt, so that label must be assigned before
	/// any auto spin.
	/// </summary>
	int nowAutoSpinCnt{
		set{
			_nowAutoSpinCnt = value;
			autoSpinCntTxt.text = _nowAutoSpinCnt.ToString();
		}
		get{
			return _nowAutoSpinCnt;
		}
	}
	public tk2dTextMesh autoSpinCntTxt;
	/// <summary>
	/// Opens the count list only when auto spin is off and the list is closed; any other state
	/// turns auto spin off.
	/// </summary>
	public void showAutoSpinList()
	{
		sndPlayer.playSound(1);
		if(isAutoSpin == false && objManager.autoSpinList.activeSelf == false)
		{
			objManager.autoSpinList.SetActive(true);
		}
		else
		{
			setAutoSpin(false);
		}
	}
	/// <summary>
	/// The item name minus "autoSpin" must parse as an int index into objManager.autoSpinCnts;
	/// "autoSpin2" gives index 2. A non-numeric rest makes int.Parse throw.
	/// </summary>
	public void selectAutoSpin(tk2dUIItem p_item)
	{
		int p_index = int.Parse((p_item.name).Replace("autoSpin",string.Empty));
		setAutoSpin(true,objManager.autoSpinCnts[p_index]);
		
		objManager.autoSpinList.SetActive(false);
	}	
	/// <summary>
	/// Turning auto on fires the first spin at once only if the round has ended, no free spins
	/// remain and the mode is not Board. Otherwise the next checkAutoSpin uses the count.
	/// </summary>
	void setAutoSpin(bool p_isAuto, int p_autoSpinCnt = 0)
	{
		if(p_isAuto == true)
		{
			isAutoSpin = true;
			objManager.setAutoSpin(1);
			nowAutoSpinCnt = p_autoSpinCnt;
			if(gameStatus == eSLGameStatus.End&&bFreeSpin_Count == 0&&_espin!=eSpin.Board)
			{
				objManager.betBtAni.SetActive(false);
				nowAutoSpinCnt--;
				spinBetMoney = objManager.getBetChip();
				spin ();
				if(nowAutoSpinCnt <= 0)
				{
					setAutoSpin(false,0);
				}
			}
		}
		else
		{
			nowAutoSpinCnt =0;
			objManager.setAutoSpin(0);
			isAutoSpin = false;
		}
	}
	public JWRillManager rillManager;
	public void autoSpinOff()
	{
		setAutoSpin(false);
	}
	GameObject spinTimeMsgToast;
	/// <summary>
	/// Callers set spinBetMoney first; the request itself is built in sendSpinPacket.
	/// </summary>
	public void spin()
	{
		gameStatus = eSLGameStatus.Spin;
		StartCoroutine(sendSpinPacket());
	}
	/// <summary>
	/// Removes a timeout toast still on screen when the scene object goes away.
	/// </summary>
	void OnDestroy()
	{
		if(spinTimeMsgToast != null)
		{
			Destroy(spinTimeMsgToast);
		}
	}
	/// <summary>
	/// If no result arrives within 10 s after a spin, a network-condition toast is shown with a
	/// 10000.0f duration argument.
	/// </summary>
	IEnumerator spinTimeCheck()
	{
		if(spinTimeMsgToast != null)
		{
			Destroy(spinTimeMsgToast);
		}
		yield return new WaitForSeconds(10);
		spinTimeMsgToast = PopupManager.Instance.showToastMsg(StringPack.STRING_CHECK_NET_CONDITION, 10000.0f);
	}
	/// <summary>
	/// Started by string so StopCoroutine("spinTimeCheck") can stop it, and stopped first so only
	/// one timer runs.
	/// </summary>
	void startSpinTimeToast()
	{
		stopSpinTimeToast();
		StartCoroutine("spinTimeCheck");
	}
	/// <summary>
	/// Called when a result arrives or a spin is refused. A toast already shown is sent setFadeTime
	/// 0, with no error if nothing receives it.
	/// </summary>
	void stopSpinTimeToast()
	{
		StopCoroutine("spinTimeCheck");
		if(spinTimeMsgToast != null)
		{
			spinTimeMsgToast.SendMessage("setFadeTime",0,SendMessageOptions.DontRequireReceiver);
		}
	}
	public bool isCheckedHighSnd = false;
	/// <summary>
	/// Reports true during free spins too, not only when the auto-spin toggle is on.
	/// </summary>
	public bool IsAutoSpin{get{return isAutoSpin || _espin == eSpin.FreeSpin;}}
	/// <summary>
	/// Set once a select request is sent and cleared in onSpinEnd, so a second request cannot go
	/// out while one spin is unfinished.
	/// </summary>
	bool isSpined = false;
	public static bool isBoardGameActived;
	public bool isBigGameActived;
	public WWBonusGame bonusGameObj;
	bool isFirstBulletCheck;
	/// <summary>
	/// Builds and sends one select request. Normal spins are checked and charged locally first;
	/// free spins and respins only update counters. isSpined is set only after a successful send.
	/// </summary>
	public IEnumerator sendSpinPacket()
	{
		if (N_GData.instance.isGameQuiting) yield break;
		if (isSpined) yield break;
		isCheckedHighSnd = true;

		MPCS_SL76_SELECT_REQ selectResPck = new MPCS_SL76_SELECT_REQ();
		selectResPck.HWord = FPPacketSL76.HPD_SL76;
		selectResPck.LWord = FPPacketSL76.MPCS_SL76_SELECT_REQ_TAG;
		startSpinTimeToast();
		PopupManager.Instance.hideJackpotGuide();

		// Local copy of the money: 10000 with a bet of 100 on 30 selected lines leaves 7000, which
		// is saved through SetUserGameMoney.
		long fakeGameMoney = GlobalData.g_lGameMoney;
		switch(_espin)
		{
		case eSpin.Normal:
			deleteTutoArrow();
			objManager.setLineBetLabels(spinBetMoney);
			objManager.setSpinBt(1);
			sentBetIndex = objManager.betTabObjs.SelectedIndex;
			selectResPck.dwBetMoney = (uint)spinBetMoney;
			lastBetMoney = spinBetMoney;
			selectResPck.bActionType = 0;
			objManager.setLastBetIndex(objManager.getFindSelectedBetIndex(lastBetMoney));
			Debug.Log("spintype normal");
            fakeGameMoney -= spinBetMoney * objManager.getSelectedLine();
			
			// Not enough money. The toast timer stops, the store popup is offered unless the
			// lowest bet tab is selected, auto spin ends, and no packet is sent, so isSpined stays
			// false.
			if (fakeGameMoney < 0)
			{
				Debug.LogWarning ("Error not Money " + fakeGameMoney);
				stopSpinTimeToast ();
				if (sentBetIndex != 0)
				{
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_STORE_GETCHIP, PopupManager.Instance.ShowStore);
				}
				gameStatus = eSLGameStatus.End;   
				nowAutoSpinCnt = 0;
				objManager.setSpinBt(0);
				isAutoSpin = false;
				yield break;
			}

			sndPlayer.playBGM(0);
			
			// Points and the level gauge grow by the same total bet that was taken from the money.
			GlobalData.g_lFPPoint += spinBetMoney * objManager.getSelectedLine();//FP
			AssignManager.Instance.gameLVTopUI.gamePoint += spinBetMoney * objManager.getSelectedLine();
			scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp ();
			 GlobalData.SetUserGameMoney(fakeGameMoney);
			break;
		case eSpin.FreeSpin:
			Debug.Log("spintype freespin");
			sndPlayer.playBGM(7);
			// Counts this spin for the free-spin summary and uses one held free spin; no money is
			// charged.
			bFreeSpinedCount++;
			bFreeSpin_Count --;
			objManager.setSpinBt(5);
			selectResPck.dwBetMoney = (uint)spinBetMoney;
			lastBetMoney = spinBetMoney;
			selectResPck.bActionType = 1;
			break;
		case eSpin.ReSpin:
			sndPlayer.playBGM(7);
			bReSpinedCount++;
			bReSpin_Count -- ;
			selectResPck.dwBetMoney = (uint)spinBetMoney;
			selectResPck.bActionType = 2;
			lastBetMoney = spinBetMoney;
			Debug.Log("spintype respin");
			// Respins use their own roll start; the startRoll call below is skipped for them.
			rillManager.startRollRespin();
			break;
		}
		
		if(_espin != eSpin.ReSpin)
			rillManager.startRoll();

		//show Play game money
		scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(GlobalData.g_lTotAccount, 0.5f);

		selectResPck.dwTableActionID = dwTableActionID;
		selectResPck.wKeyIndex = 0;
		selectResPck.bRelay = 0;
		selectResPck.bPacketType = 0;
		// The send happens before isSpined is set, so a failed path above leaves the flag clear.
		NetworkManager.SendPacketToGame(selectResPck);
		isSpined = true;

		yield return 0;
	}
	/// <summary>
	/// Ignored during auto spin or any non-normal mode, so a manual press cannot add a second spin.
	/// </summary>
	public void spinClick()
	{
		if(isAutoSpin)
		{
			return;
		}
		if(_espin != eSpin.Normal)
		{
			return;
		}
		objManager.betBtAni.SetActive(false);
		deleteTutoArrow();
		spinBetMoney = objManager.getBetChip();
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
	
	/// <summary>
	/// Marks the big game active and passes the packet to JWBigGame. The lock stays set so no other
	/// packet runs until bigGameResultInterval or SetNetworkLock clears it.
	/// </summary>
	IEnumerator OnResBonusInfo(object packet)
	{
        isBigGameActived = true;
        jwBigGameObj.setResult(packet);

		NetworkLock = true;
		yield break;
	}
	/// <summary>
	/// Pops one packet from the given queue, not the field of the same name, and starts its
	/// handler. Types without a handler are dropped without a log.
	/// </summary>
	public void popPacketQueue(Queue<object> packetQueue)
	{
		lock (packetQueue)
		{
			object packet = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;
			if (packet != null) {
                System.Type t = packet.GetType();
                if (handlerTable.ContainsKey(t)) 
                {
                    StartCoroutine(handlerTable[t](packet));
				} 
			}
		}
	}
	/// <summary>
	/// Runs a handler at once, bypassing both queues and NetworkLock. A null packet throws on
	/// GetType.
	/// </summary>
	public void callOnePacketHandle(object p_packet)
	{
		System.Type t = p_packet.GetType();
		if(handlerTable.ContainsKey(t))		
		{
			StartCoroutine(handlerTable[t](p_packet));	
		}
	}
    /// <summary>
    /// Sets the board flag first so spinContinue stops. The dice button is enabled only after
    /// 0.2+0.1+0.2+2.1+1.5+1.8 = 5.9 s of intro.
    /// </summary>
    IEnumerator bonusGameShowInterval()
    {
		isBoardGameActived = true;
		yield return new WaitForSeconds(0.2f);
		objManager.Reload(-1);
		yield return new WaitForSeconds(0.1f);
        rillManager.blackBg.SetActive(false);

        rillManager.hideAllPayline();
        rillManager.hideAllMark();
		yield return new WaitForSeconds(0.2f);
		
		sndPlayer.playSound(19);
        rillManager.showAllWildMarkToLine(5);	
        JWRillManager.wildRillStopCnt = 0;
		yield return new WaitForSeconds(2.1f);
        yield return new WaitForSeconds(1.5f);
        sndPlayer.playSound(25);
        jwBigGameObj.ShowBigChancePopup();
        QuestManager.Instance.CheckCompleteQuest(207, 1);
        yield return new WaitForSeconds(1.8f);
		objManager.AllUIHide();
		sndPlayer.playSound(6);
		jwBonusModeObj.getDiceRollBtn().GetComponent<BoxCollider>().enabled = true;
		jwBonusModeObj.initRollButton();
    }

   
	/// <summary>
	/// Routes by type. Achievement and extra-game results go to the achievement manager. A point
	/// payment runs at once when the bet button animation is showing and is queued as an
	/// achievement otherwise. A bankrupt packet is held for spinContinue. Everything else joins
	/// packetQueue.
	/// </summary>
	public void OnPacket(object pck)
	{
		System.Type t = pck.GetType();

		Debug.Log("OnPacket ####### "+t.ToString());

		if (typeof(MPSC_ACHIEVE_INFO) == t)
		{
			N_AchieveManager.Instance.addAchieve(pck);

		}else if (typeof(MPSC_SL76_EXTRAGAME_RESULT) == t)
        {
            N_AchieveManager.Instance.addAchieve(pck);
        }else if(typeof(MPSC_SL76_POINT_PAYMENT) == t)
        {
			Debug.Log("add Achieve~~~~~~~~~~~~~~~~~~~~~~~~~~");
			if(objManager.betBtAni.activeSelf)
			{
				callOnePacketHandle(pck);
			}
			else
			{
				N_AchieveManager.Instance.addAchieve(pck);
			}
        }
		else if (typeof(MPSC_BANKRUPT) == t)
		{
			// Only the latest bankrupt packet is kept; an earlier held one is overwritten.
			bankrupPck = pck;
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
		lock(quickPacketQueue)
		{
			quickPacketQueue.Enqueue(pck);
		}
	}
	// Update is called once per frame
	void Update () 
	{
		// Pulls network data every frame, even while locked, so packets keep arriving in the
		// queues.
		if (NetworkManager.instance) NetworkManager.instance.PopPacket();
		if (NetworkLock) return;
		
		lock(quickPacketQueue)
		{
			object packet = quickPacketQueue.Count > 0 ? quickPacketQueue.Dequeue() : null;
			if (packet != null)
			{
				System.Type t = packet.GetType();
				if (handlerTable.ContainsKey(t))
				{
					Debug.Log("Quick Packet Queue Deque! " + t.Name);
					StartCoroutine (handlerTable[t](packet));
				}
				// A quick packet uses up this frame even when no handler exists, and such packets
				// are dropped without a log.
				return;
			}
		}
		lock(packetQueue)
		{
			object packet = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;
			if (packet == null) return;
			System.Type t = packet.GetType();
			if (handlerTable.ContainsKey(t)) 
			{
				Debug.Log("Packet Queue Deque! " + t.Name);
				StartCoroutine(handlerTable[t](packet));
			} 
			else 
			{
				Debug.Log("Received Game Packet, but Not handled. " + packet.GetType().Name);
			}
		}
	}
	#region winning coin animation
	/// <summary>
	/// Zero or negative amounts show no effect.
	/// </summary>
	public void showCointEffect(long p_gainMoney)
	{
		if(p_gainMoney <= 0)
		{
			return;
		}
		CPopupManager.Instance.showEarnMoneyCoinEff(p_gainMoney,0,objManager.getTotalBet());
	}
	/// <summary>
	/// The total bet is the chip at sentBetIndex times 30: a chip of 100 gives 3000. The coroutine
	/// runs 1.0 + 1.5 + 1.3 = 3.8 s.
	/// </summary>
	IEnumerator MoneyEffect(long earn)
	{
		PassCoin coin = new PassCoin();
		
		coin.lEarn = earn;
		coin.lTotalBet = objManager.n64BetChip[sentBetIndex] * 30;
		scrTopMenu.CoinAnimation(coin,new Vector3(110,-75,0.0f));
		earnMoney.gameObject.SetActive(true);
		earnMoney.longValue = 0;
		earnMoney.originalValue = 0;
		earnMoney.setLabelLongTextTween(earn, 0, 0.7f);
		
		GlobalData.userTotalPlayingAccount  += earn;		
		
		yield return new WaitForSeconds(1.0f);


		GlobalData.updateTopMenuMoney();

		yield return new WaitForSeconds(1.5f);


		earnMoney.gameObject.SetActive(false);

		yield return new WaitForSeconds(1.3f);		
	}
	public void setEarnMoney()
	{
	}
	#endregion
	#region social point
	/// <summary>
	/// Set from the table info; OnResRStatusInfo reads index 3, so it needs table info first and at
	/// least four entries.
	/// </summary>
	long[] n64BetChip;
	/// <summary>
	/// Flattened pay values filled by OnResTableInfo.
	/// </summary>
	public uint[] symbolBetArr = new uint[30];
	public int bulletCollectCnt;
	long resultGainMoney;
	/// <summary>
	/// Ticks the saved time down once per second. It is started and stopped by name, so only the
	/// string form of StopCoroutine stops it.
	/// </summary>
	IEnumerator timerMinus()
	{
		while(true)
		{
			yield return new WaitForSeconds(1f);
			wTimeForSocial--;
		}
	}
	ushort wTimeForSocial = 0;
	/// <summary>
	/// Point time for a social index other than the current one, kept until the current round
	/// closes.
	/// </summary>
	MPSC_SL76_POINT_TIME pointTimePck;
	/// <summary>
	/// Social info held back because it did not match the current index or the round had not ended;
	/// OnPointTime and OnAllAhieveOut replay it.
	/// </summary>
	MPSC_SL76_SOCIAL_INFO socialPointPrePck;
	/// <summary>
	/// Say the current index is 5 and a packet for 6 comes with time 120: it is saved and ticks
	/// down. socialResultPopClose resets the index to -1 and replays it, so 6 is adopted and the
	/// timer shows the ticked value, such as 90, instead of 120.
	/// </summary>
	IEnumerator OnPointTime(object packet)
	{
		MPSC_SL76_POINT_TIME pck = packet as MPSC_SL76_POINT_TIME;
		StopCoroutine("timerMinus");
		if(nSocialIndex == -1)
		{
			nSocialIndex = pck.nSocialIndex;
		}
		if(nSocialIndex == pck.nSocialIndex)
		{
			if(pointTimePck != null && pointTimePck.nSocialIndex == pck.nSocialIndex)
			{
				objManager.socialTimer.setTimeText(wTimeForSocial);
				Debug.Log("set before time " + pck.nSocialIndex + " Time:" + wTimeForSocial);
			}
			else
			{
				objManager.socialTimer.setTimeText(pck.dwTime);
				Debug.Log("set  time " + pck.nSocialIndex + " Time:" + pck.dwTime);
			}
			if(socialPointPrePck != null)
			{
				StartCoroutine(handlerTable[socialPointPrePck.GetType()] (socialPointPrePck));	
			}
			socialPointPrePck = null;
			if (pointTimePck != null && pointTimePck.nSocialIndex != pck.nSocialIndex)
				StartCoroutine("timerMinus");
			else
				pointTimePck = null;
		}
		else
		{
			pointTimePck = pck;
			//save pointTimePck
			StartCoroutine("timerMinus");
			wTimeForSocial = pck.dwTime;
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
	/// Applied only when the index matches and the round has ended; otherwise only the latest
	/// packet is deferred.
	/// </summary>
	IEnumerator OnSocialInfo(object packet)
	{
		MPSC_SL76_SOCIAL_INFO pck = packet as MPSC_SL76_SOCIAL_INFO;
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
	
	/// <summary>
	/// Only messages of type 6 are used; their text goes to showEmoticon for the sender's seat.
	/// </summary>
	IEnumerator OnSysMsg(object packet)
	{
		MPBT_MSG pck = packet as MPBT_MSG;
		if(pck.bType == 6)
		{
			Debug.Log("Dana Emoticon ________________________________________ : " + pck.pMsg);
			userInfoManager.showEmoticon(pck.cSeat, pck.pMsg);
		}
		yield break;
	}
	
	public void OnClickEmoticon()
	{
		sndPlayer.playSound(1);
		PopupManager.Instance.ShowEmoticon();
	}
	/// <summary>
	/// Clears the table point and all 12 user points and resets the index. A saved point-time
	/// packet is then replayed and becomes the current round.
	/// </summary>
	public void socialResultPopClose()
	{
		objManager.setSocialPoint(0);
		long[] tUserPoint = new long[12];
		userInfoManager.setUsersSoclaiPoint(tUserPoint);
		nSocialIndex = -1;
		if(pointTimePck != null)
		{
			StartCoroutine(handlerTable[pointTimePck.GetType()] (pointTimePck));	
		}
		N_AchieveManager.Instance.popNextAchieve();
	}
	/// <summary>
	/// When non-null, OnAllAhieveOut dispatches it instead of going on with the spin flow.
	/// </summary>
	object paymentPacket;
	/// <summary>
	/// Shows the social result and clears the pending payment and the lock.
	/// </summary>
	IEnumerator OnPointPayment(object packet)
	{
		Debug.Log("OnPointPayment~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
		MPSC_SL76_POINT_PAYMENT pck = packet as MPSC_SL76_POINT_PAYMENT;
		userInfoManager.showSocialResult(pck);
		paymentPacket = null;
		networkLock = false;
		yield break;
	}
	#endregion
	/// <summary>
	/// Resets the table state from the server: money, bet chips, seats, board info and pay table.
	/// It then finds this user's seat, refreshes the money and ends in status End with the lock
	/// cleared.
	/// </summary>
	IEnumerator OnResTableInfo(object packet)
	{
		MPSC_SL76_TABLE_INFO pck = packet as MPSC_SL76_TABLE_INFO;
		GlobalData.userTotalAccount = pck.n64DBAccount;
		nSocialIndex = -1;
		Debug.Log("nSocialIndex OnResTableInfo " + nSocialIndex + " DBAccount = "+pck.n64DBAccount);
		n64BetChip = pck.n64BetChip;
        objManager.socialTimer.maxTimeValue = pck.wSocialLimitTime;
		objManager.setBetChips(pck.n64BetChip);
		userInfoManager.addUsersInfo(pck.rSeatData);       

        jwBonusModeObj.initBoardInfo(packet);

        MS_SL76_PAYTALBE pt = pck.rPayTable;
		// The pay table is two-dimensional, so total length over row count gives the column count.
		int iLength = pt.dwPayTable.Length / pt.dwPayTable.GetLength(0);
		// 페이 테이블 정보
		for (int i = 0; i < pt.dwPayTable.GetLongLength(0) - 4; i++)
		{
			for (int j = 2; j < iLength; j++)
			{
				
				// Skips the last 4 rows and the first 2 columns. A 10x5 table gives iLength 5 and
				// rows 0..5 with 3 values each, 18 entries at indexes i*3+(j-2); the result must
				// fit in the 30 slots.
				Debug.Log("pay table info 76 [" + ( i * (iLength -2)+ (j -2)) + "] : " + pt.dwPayTable[i,j]);
				symbolBetArr[i*(iLength-2)+(j-2)] = pt.dwPayTable[i,j];
			}
		}

		// The loop does not stop at a match, so the last seat holding this user number wins; if
		// none matches, the seat becomes -1 and in-play money 0.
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
				GlobalData.userTotalPlayingAccount = 0;
			}
		} 
		else
		{
			GlobalData.userTotalPlayingAccount = 0;
		}



		GlobalData.updateTopMenuMoney();

		AndroidManager.Instance.sendBuyPacket ();

		gameStatus = eSLGameStatus.End;
		
		NetworkLock = false;

        
		yield break;
	}
	/// <summary>
	/// Taken from each result: 3 starts the board game in spinContinue, and 4 requests bonus info
	/// in OnResResultInfo and is reset there.
	/// </summary>
	public int bonusCnt;
	byte bWinningMode;
	public long lastBetMoney;
	/// <summary>
	/// Grants from the last extra game, used up by spinContinue and StartFreespinRoll.
	/// </summary>
	int freeSpinGet;
	int reSpinGet;
	/// <summary>
	/// Stores the result, clears the stage flag and passes the reels their result only for spin
	/// modes 0 to 2. On a bonus count of 4 it sends a bonus info request.
	/// </summary>
	IEnumerator OnResResultInfo(object packet)
	{
		stopSpinTimeToast();
		// After gameResultShowCnt results the level animation plays and the counter starts again
		// from 0.
		AssignManager.Instance.gameLVTopUI.gameResultCnt++;
		if(AssignManager.Instance.gameLVTopUI.gameResultCnt >= AssignManager.Instance.gameLVTopUI.gameResultShowCnt)
		{
			AssignManager.Instance.gameLVTopUI.showAni();
			AssignManager.Instance.gameLVTopUI.gameResultCnt = 0;
		}

		MPSC_SL76_RESULT_INFO pck = packet as MPSC_SL76_RESULT_INFO;
		bonusCnt = pck.bBonus;
		resultGainMoney = pck.n64GainMoney;
		
		isStageClear = false;
		
		bReSpin_Count = pck.bReSpin_Count;
		dwTableActionID = pck.dwTableActionID;
		
		Debug.Log("bonusCnt " + bonusCnt);
		Debug.Log("pck.bFreeSpin_Count " + pck.bFreeSpin_Count);
		Debug.Log("bReSpin_Count " + bReSpin_Count);
		Debug.Log("bulletCollectCount " + bulletCollectCnt);
		Debug.Log("bSpinMode " + pck.bSpinMode);
		Debug.Log("resultGainMoney " + resultGainMoney);

		if(pck.bSpinMode == 0
		   || pck.bSpinMode == 1
		   || pck.bSpinMode == 2)
		{
			rillManager.setResult(pck);
		}
		
		if(bonusCnt == 4)
		{
			Debug.Log("result spinMode : BigChance / Reqeust MPCS_SL76_BONUS_INFO_REQ_TAG");
			NetworkManager.SendPacketToGame(new MPCS_EMPTY()
                                            {
                                                HWord = FPPacketSL76.HPD_SL76,
                                                LWord = FPPacketSL76.MPCS_SL76_BONUS_INFO_REQ_TAG
                                            });
			bonusCnt = 0;
		}

		NetworkLock = false;

		yield break;
	}
    public void clickSkip()
    {
		skipBt.SetActive(false);
		rillManager.skip();
	}

	public GameObject stopBt;
	public GameObject skipBt;

	public void clickStopBt()
	{		
		stopBt.SetActive(false);
		rillManager.rillStop();
	}
	object bankrupPck;
	/// <summary>
	/// Runs the local end-of-spin steps. A time-bonus API call is queued only while the "timebonus"
	/// pref is missing, and its parameter delegate cancels it when the user number or token is
	/// empty. Popping the next achievement leads through OnAllAhieveOut back to spinContinue.
	/// </summary>
	public void onSpinEnd()
	{
		if(PlayerPrefs.HasKey("timebonus") == false)
		{
			AndroidManager.Instance.mgasclient.Enq(
			MGASClient.MGASElement.Create()
			                      .SetController("/TimeBonus")
			                      .SetParam(delegate(MGASClient.MGASElement el){
				if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
				{
					return false;
				}               
				el.AddURiParam(GlobalData.g_iUSN)
				  .AddURiParam(GlobalData.g_strLoginToken)
				  .AddURiParam(0);
				return true;
			})
			                      .SetCallback(ApiTimeBonusCallback)
			);		
		}
		AssignManager.Instance.gameLVTopUI.updateGage();
		scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp ();
		// Clearing this is what lets sendSpinPacket send the next request.
		isSpined = false;
		if(isInFreeSpin == false)
		{
			objManager.setSpinBt(1);
		}
		N_AchieveManager.Instance.totalBet = objManager.getTotalBet();
		N_AchieveManager.Instance.popNextAchieve();
	}
	/// <summary>
	/// On success, PROC_STAT "00" registers the bonus type and remaining seconds unless the pref
	/// exists by then; "21", "22", "23" and any other value do nothing. Unparsable JSON returns
	/// early, and a failed call only logs.
	/// </summary>
	private void ApiTimeBonusCallback(MGASClient.RESULT result, string text)
	{
		if (result == MGASClient.RESULT.SUCCESS)
		{
			string json = text;
			Debug.Log(string.Format("CBApiTimeBonusCollect => {0}", json));
			SimpleJSON.JSONNode node = SimpleJSON.JSON.Parse(json);
			if(node == null)
			{
				return;
			}
			Debug.Log("JWManager::ReceiveApi Node:" + node.ToString());
			switch (node["Result"]["PROC_STAT"].Value)
			{
			case "00":
				if(PlayerPrefs.HasKey("timebonus") == true)
				{
					return;
				}
				int bonusType = node["List"]["BONUS_TYPE"].AsInt;
				int remainSecond = node["List"]["REMAIN_SECOND"].AsInt;
				GameManager.Instance.RegisterTimeBonus(bonusType,remainSecond);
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
	/// Records the local and server totals for the money display, then leaves for the lobby and
	/// stops every coroutine on this behaviour. The cast throws on a wrong type, unlike the as
	/// casts elsewhere.
	/// </summary>
	IEnumerator OnCloseInfo(object packet)
	{
		MPSC_CONNECT_CLOSE_RES pck = (MPSC_CONNECT_CLOSE_RES)packet;
		GlobalData.tGAccountMoney = GlobalData.g_lTotAccount;
		GlobalData.tSTAccountMoney = pck.n64TotalAccount; 	
		GlobalData.updateTopMoneyWithServerTotal();	

		NetworkManager.instance.OnGotoCasinoLobby();

		StopAllCoroutines ();
		yield break;
	}
	/// <summary>
	/// Shows the bankrupt and offer popups and releases the lock after 2 s.
	/// </summary>
	IEnumerator OnResBankrupt(object packet)
	{
		MPSC_BANKRUPT pck = (MPSC_BANKRUPT)packet;
		Debug.Log("OnResBankrupt dwBankruptSeatMark:"+pck.dwBankruptSeatMark);
		PopupManager.Instance.ShowBankup();

		PopupManager.Instance.ShowOffer();
		yield return new WaitForSeconds(2.0f);

		NetworkLock = false;
		yield break;
	}
	/// <summary>
	/// Only type 4 is used: the jackpot value is shown in the top menu. The guide is set up once
	/// with chip index 3 and the full chip list, so table info must have arrived first.
	/// </summary>
	IEnumerator OnResRStatusInfo(object packet)
	{
		MPSC_R_STATUS_INFO pck = packet as MPSC_R_STATUS_INFO;
		
		if(pck.bType == 4)
		{
			AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().OnJackpotRenew(pck.n64Data);
			if(isJackpotGuideShow == false)
			{
				PopupManager.Instance.initJackpotGuide(0,null,pck.n64Data,n64BetChip[3],n64BetChip);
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
		get{return _jackpotMoney;}
		set{_jackpotMoney = value;}
	}
	long _jackpotMoney = 0;
	bool isJackpotGuideShow = false;
	long earnBonusMoney;
	/// <summary>
	/// Releases a waitStageClear loop so the next spin can go ahead.
	/// </summary>
	IEnumerator OnStageClear(object packet)
	{
		isStageClear = true;
		yield break;
	}
	
	/// <summary>
	/// Hands the result to the board and keeps the queue paused until a result close callback or
	/// SetNetworkLock clears the lock.
	/// </summary>
	IEnumerator OnBoardGameInfo(object packet)
	{
        jwBonusModeObj.ResultBoardInfo(packet);

		NetworkLock = true;
		yield break;
	}


    /// <summary>
    /// Clears the lock so Update resumes dispatching; public so other objects can resume the queue.
    /// </summary>
    public void SetNetworkLock()
    {
        NetworkLock = false;
    }

	/// <summary>
	/// Types 4 and 3 show the big-chance and board results, store free-spin grants in freeSpinGet
	/// and replace, not add to, the respin count when respins are granted. Types 1 and 2 show the
	/// free-spin and respin summaries and reset their counters. Any other type only releases the
	/// lock; the shown ones leave it for their close callback.
	/// </summary>
	IEnumerator OnExtraGameResult(object packet)
	{
		MPSC_SL76_EXTRAGAME_RESULT pck = packet as MPSC_SL76_EXTRAGAME_RESULT;
		Debug.Log("OnExtraGameResult : " + (FPDefineSL76.ME_SL76_ACTION_TYPE)pck.bType + " " + pck.n64TotalEarnMoney + " " +  pck.bEarnFreeSpin + " " + pck.bEarnReSpin);

		if(pck.bType == 4)
		{
			freeSpinGet = pck.bEarnFreeSpin;
			if(pck.bEarnReSpin != 0)
			{
				bReSpin_Count = pck.bEarnReSpin;
				reSpinGet = pck.bEarnReSpin;
			}
			earnBonusMoney = (pck.n64TotalEarnMoney);
            dynamicResultPos(pck.n64TotalEarnMoney, pck.bEarnFreeSpin, pck.bEarnReSpin, objManager.bigGameResult);
			objManager.showBigChanceGameResult(pck.bEarnFreeSpin,pck.bEarnReSpin,pck.n64TotalEarnMoney,bigGameResultClose);
			sndPlayer.playSound(26);
		}
		else if(pck.bType == 3)
		{
            freeSpinGet = pck.bEarnFreeSpin;
			if(pck.bEarnReSpin != 0)
			{
				bReSpin_Count = pck.bEarnReSpin;
				reSpinGet = pck.bEarnReSpin;
			}
			earnBonusMoney = pck.n64TotalEarnMoney;
            dynamicResultPos(pck.n64TotalEarnMoney, pck.bEarnFreeSpin, pck.bEarnReSpin, objManager.boardGameResult);
			objManager.showBoardGameResult(pck.bEarnFreeSpin,pck.bEarnReSpin,pck.n64TotalEarnMoney,boardGameResultClose);
			sndPlayer.playSound(26);

		}
		else if(pck.bType == 1)
		{
			objManager.showFreeSpinResult(bFreeSpinedCount,pck.n64TotalEarnMoney, freeSpinResultClose);
			bFreeSpinedCount = 0;
			sndPlayer.playSound(26);
		}
		else if(pck.bType == 2)
		{
			objManager.showReSpinResult(bReSpinedCount,pck.n64TotalEarnMoney, reSpinResultClose);
			bReSpinedCount = 0;
			sndPlayer.playSound(26);
		}
		else
		{
			NetworkLock = false;
		}

        yield break;
	}
    #region 결과 팝업 레이아웃.
    /// <summary>
    /// Lays out the rows named tinfo, finfo and rinfo for money, free spins and respins: hidden
    /// rows go inactive and visible ones shift. Money &gt; 0 and free spins &gt; 0 with no respins
    /// puts both at y -50. All zero, or negative money, matches no branch and leaves the layout as
    /// it was.
    /// </summary>
    private void dynamicResultPos(long money, byte fCnt, byte rCnt, Transform resultPop)
    {
        if (money > 0 && fCnt > 0 && rCnt > 0)
        {
            resultPop.Find("tinfo").localPosition = new Vector3(0, 0);
            resultPop.Find("finfo").localPosition = new Vector3(0, 0);
            resultPop.Find("rinfo").localPosition = new Vector3(0, 0);

            resultPop.Find("tinfo").gameObject.SetActive(true);
            resultPop.Find("finfo").gameObject.SetActive(true);
            resultPop.Find("rinfo").gameObject.SetActive(true);
        }
        else if (money > 0 && fCnt > 0 && rCnt == 0)
        {
            resultPop.Find("tinfo").localPosition = new Vector3(0, -50f);
            resultPop.Find("finfo").localPosition = new Vector3(0, -50f);
            resultPop.Find("rinfo").localPosition = new Vector3(0, 0);

            resultPop.Find("tinfo").gameObject.SetActive(true);
            resultPop.Find("finfo").gameObject.SetActive(true);
            resultPop.Find("rinfo").gameObject.SetActive(false);
        }
        else if (money > 0 && fCnt == 0 && rCnt > 0)
        {
            resultPop.Find("tinfo").localPosition = new Vector3(0, -50f);
            resultPop.Find("finfo").localPosition = new Vector3(0, 0);
            resultPop.Find("rinfo").localPosition = new Vector3(0, 50f);

            resultPop.Find("tinfo").gameObject.SetActive(true);
            resultPop.Find("finfo").gameObject.SetActive(false);
            resultPop.Find("rinfo").gameObject.SetActive(true);
        }
        else if (money > 0 && fCnt == 0 && rCnt == 0)
        {
            resultPop.Find("tinfo").localPosition = new Vector3(0, -100f);
            resultPop.Find("finfo").localPosition = new Vector3(0, 0);
            resultPop.Find("rinfo").localPosition = new Vector3(0, 0);

            resultPop.Find("tinfo").gameObject.SetActive(true);
            resultPop.Find("finfo").gameObject.SetActive(false);
            resultPop.Find("rinfo").gameObject.SetActive(false);
        }
        else if (money == 0 && fCnt > 0 && rCnt > 0)
        {
            resultPop.Find("tinfo").localPosition = new Vector3(0, 0);
            resultPop.Find("finfo").localPosition = new Vector3(0, 50f);
            resultPop.Find("rinfo").localPosition = new Vector3(0, 50f);

            resultPop.Find("tinfo").gameObject.SetActive(false);
            resultPop.Find("finfo").gameObject.SetActive(true);
            resultPop.Find("rinfo").gameObject.SetActive(true);
        }
        else if (money == 0 && fCnt > 0 && rCnt == 0)
        {
            resultPop.Find("tinfo").localPosition = new Vector3(0, 0);
            resultPop.Find("finfo").localPosition = new Vector3(0, 20f);
            resultPop.Find("rinfo").localPosition = new Vector3(0, 0);

            resultPop.Find("tinfo").gameObject.SetActive(false);
            resultPop.Find("finfo").gameObject.SetActive(true);
            resultPop.Find("rinfo").gameObject.SetActive(false);
        }
        else if (money == 0 && fCnt == 0 && rCnt > 0)
        {
            resultPop.Find("tinfo").localPosition = new Vector3(0, 0);
            resultPop.Find("finfo").localPosition = new Vector3(0, 00);
            resultPop.Find("rinfo").localPosition = new Vector3(0, 100);

            resultPop.Find("tinfo").gameObject.SetActive(false);
            resultPop.Find("finfo").gameObject.SetActive(false);
            resultPop.Find("rinfo").gameObject.SetActive(true);
        }
    }
    #endregion

	/// <summary>
	/// On the first close, if the user's level is below the level the current game type needs, it
	/// shows the leave popup and returns without popping the next achievement or setting
	/// isLockCheck. Otherwise the check is marked done.
	/// </summary>
	public void freeSpinResultClose()
	{
		NetworkLock = false;
		if(isLockCheck == false)
		{
			foreach(SimpleJSON.JSONNode node in N_GData.instance.gameOpenConditionByUserLv)
			{
				if(node["gameType"].AsInt == LobbyManager.Instance.bGameType)
				{
					if(GlobalData.g_bLevel < node["usrLv"].AsInt)
					{
						msgPop = PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.STRING_EVENT_OUT_MSG,node["usrLv"].Value),onEventOutMsgClose);
						return;				
					}
					break;
				}
			}
			isLockCheck = true;
		}
		N_AchieveManager.Instance.popNextAchieve();
	}
	public void reSpinResultClose()
	{
		NetworkLock = false;
		N_AchieveManager.Instance.popNextAchieve();
	}
	bool disableSpinContinueWhenAchieveQueue = false;
	public void bonusGameResultClose()
	{
		NetworkLock = false;
		disableSpinContinueWhenAchieveQueue = true;
		N_AchieveManager.Instance.popNextAchieve();
		if(earnBonusMoney > 0)
		{
			sndPlayer.playSound(1);
			showCointEffect(earnBonusMoney);
		}
	}
	public void bigGameResultClose()
	{
		StartCoroutine(bigGameResultInterval());
	}
	/// <summary>
	/// The coin effect adds 1.5 s when money was won. After another 1.5 s it clears both game flags
	/// so spinContinue may run again, releases the lock and pops the next achievement.
	/// </summary>
	IEnumerator bigGameResultInterval()
	{
		if(earnBonusMoney > 0)
		{
			sndPlayer.playSound(1);
			showCointEffect(earnBonusMoney);
			yield return new WaitForSeconds(1.5f);
		}
		objManager.AllUIShow ();
		bonusCnt = 0;
		yield return new WaitForSeconds(1.5f);
		isBoardGameActived = false;
		isBigGameActived = false;
		NetworkLock = false;
		disableSpinContinueWhenAchieveQueue = true;
		N_AchieveManager.Instance.popNextAchieve();
	}

	public void boardGameResultClose()
	{
		StartCoroutine(boardGameResultInterval());

	}
	IEnumerator boardGameResultInterval()
	{
		if(earnBonusMoney > 0)
		{
			sndPlayer.playSound(1);
			showCointEffect(earnBonusMoney);
			yield return new WaitForSeconds(1.5f);
		}
		objManager.AllUIShow ();	
		bonusCnt = 0;
		yield return new WaitForSeconds(1.5f);
		isBoardGameActived = false;
		isBigGameActived = false;
		NetworkLock = false;
		disableSpinContinueWhenAchieveQueue = true;
		N_AchieveManager.Instance.popNextAchieve();
	}
	

	GameObject msgPop;
	bool isLockCheck = false;
	/// <summary>
	/// Closes the popup, goes to the lobby and stops every coroutine on this behaviour.
	/// </summary>
	public void onEventOutMsgClose()
	{
		Destroy(msgPop);
		NetworkManager.instance.OnGotoCasinoLobby();
		StopAllCoroutines ();

	}
	public static bool isTutorialActived = false;
	public GameObject tutoBetArrowObj;
	/// <summary>
	/// Shows the bet arrow only for a user with no game points, only once, and only while the arrow
	/// object still exists.
	/// </summary>
	public void addUserTutoArrow()
	{
		if(AssignManager.Instance.gameLVTopUI.gamePoint > 0)
		{
			return;
		}
		if(isTutorialActived == true)
		{
			return;
		}
		if(tutoBetArrowObj == null)
		{
			return;
		}
		isTutorialActived = true;
		tutoBetArrowObj.SetActive(true);
	}
	/// <summary>
	/// Destroys the arrow for good; after this addUserTutoArrow always returns early.
	/// </summary>
	public void deleteTutoArrow()
	{
		if(tutoBetArrowObj != null)
		{
			Destroy(tutoBetArrowObj);
			tutoBetArrowObj = null;
		}
	}
	static MGASClient.MGASSetParam der;
	/// <summary>
	/// Order of the queue-empty callback: more achievements pop first, then a pending payment runs.
	/// Otherwise the round ends: status End, held social info is replayed and spinContinue picks
	/// the next step.
	/// </summary>
	public void OnAllAhieveOut()
	{
		objManager.setBetListLock();
		objManager.setAutoSpinListLabel();
		if(N_AchieveManager.Instance.achieveCnt > 0)
		{
			
			N_AchieveManager.Instance.popNextAchieve();
		}
		else if(paymentPacket != null)
		{
			gameStatus = eSLGameStatus.End;
			callOnePacketHandle(paymentPacket);
		}		
		else
		{
			gameStatus = eSLGameStatus.End;   
			//socialPoint
			if(socialPointPrePck != null)
			{
				StartCoroutine(handlerTable[socialPointPrePck.GetType()] (socialPointPrePck));	
			}
			socialPointPrePck = null;
			Debug.Log("OnAllAhieveOut resultGainMoney " + resultGainMoney);
			spinContinue ();
		}
	}
	static Dictionary<string,int> des;
	public void OnUnHandleAhieveOut(object pck)
	{
		callOnePacketHandle(pck);
	}
	
	/// <summary>
	/// Same guards as spinClick but bets the highest chip; sendSpinPacket removes the tutorial
	/// arrow for normal spins.
	/// </summary>
	public void maxBetClick()
	{
		if(isAutoSpin)
		{
			return;
		}
		if(_espin != eSpin.Normal)
		{
			return;
		}
        spinBetMoney = objManager.getMaxBetChip();
		objManager.betBtAni.SetActive(false);
		spin();
	}
}
