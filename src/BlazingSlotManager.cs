/*
 * Runs one slot-machine scene by turning server packets into UI and reel actions and sending spin
 * requests back. Incoming packets pass through OnPacket or OnQuickPacket into locked queues, and
 * Update dispatches at most one per frame through handlerTable, each handler running as a
 * coroutine. Outgoing requests wait in sendPacketQueue and go out one per frame once a start-game
 * packet has enabled sending. A round runs spin, then sendSpinPacket (charge and queue the
 * request), then OnResResultInfo (hand the result to rillManager), then onSpinEnd. After that,
 * achievements are popped until OnAllAhieveOut calls spinContinue, which uses _espin and the
 * free-spin and re-spin counts to choose the next spin.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using static MGASClient;
using SimpleJSON;

/// <summary>
/// Scene controller for the slot; keeps the spin mode, counters and packet queues that tie the
/// handlers and the spin cycle together.
/// </summary>
public class BlazingSlotManager : MonoBehaviour 
{
    /// <summary>
    /// Handlers are iterator methods, so they only run when passed to StartCoroutine; calling one
    /// directly does nothing.
    /// </summary>
    private delegate IEnumerator PacketHandler(object packet);
    /// <summary>
    /// Keyed by the exact runtime Type from GetType, so a packet type not added in InitHandlerTable
    /// is never dispatched.
    /// </summary>
    private Dictionary<Type, PacketHandler> handlerTable;
    /// <summary>
    /// While true, Update still polls the network and sends queued requests but dispatches no
    /// queued packet; most handlers clear it when they finish.
    /// </summary>
    private bool networkLock;
    private BlazingSlotObjManager objManager;
    private BlazingTopUI TopUi;
    public BlazingRillManager rillManager;
    public N_UITKTextNumUpdater winchipUpdater, totalWinchipUpdater;
    //Top menu gameobject
    PanelTopUIMenu scrTopMenu;
    public GameObject nguiTopAnchor;
    #region _public values
    public MPSC_SL_OPTION_INFO slotOptionInfo;
    #endregion
    #region _private values
    private eSLGameStatus gameStatus;
    private int changeAccountNum;
    public uint dwTableActionID;
    private int nSocialIndex;
    private byte _bFreeSpin_Count;
    private byte _bReSpin_Count;
    public eSpin _espin;
    private int sentBetIndex;
    private bool _isStageClear;
    
    public byte bBonusStep;
    private byte bBonus;
    private bool isInited;
    public int bonusCount;
    private int _nowAutoSpinCnt;
    public tk2dTextMesh autoSpinCntTxt;
    /// <summary>
    /// Filled by OnPacket for every type it does not route elsewhere, and drained one item per
    /// frame by Update; always accessed under its own lock.
    /// </summary>
    private Queue<object> packetQueue = new Queue<object>(64);
    /// <summary>
    /// Checked before packetQueue in Update, so any packet here is dispatched ahead of all ordinary
    /// packets.
    /// </summary>
    private Queue<object> quickPacketQueue = new Queue<object>(64);
    /// <summary>
    /// Drained by popNextAchieveQueue one packet at a time.
    /// </summary>
    private Queue<object> achieveQueue = new Queue<object>(64);

    private GameObject spinTimeMsgToast;
    #endregion

    public Transform choiceBGOut;
    public Transform choiceBGIn;
    
    public static N_SoundPlayer sndPlayer = null;

    private bool isAutoSpin;

    /// <summary>
    /// bFreeSpinedCount goes up by one for each free-spin request and returns to zero after the
    /// final free-spin result screen.
    /// </summary>
    private byte bFreeSpinedCount, bReSpinedCount;

    #region Bonus Multiple Value
        public bool isSpined;
        private long spinBetMoney;
        public int selectBonus;
        private string[] multipleText = { "X0, X0, X0", "X2, X3, X5", "X3, X5, X8", "X5, X8, X10", "X8, X10, X15", "X10, X15, X30", "X15, X30, X50" };
        public tk2dTextMesh multipleView;
        public Transform scatterCount;
        public tk2dTextMesh bonusGameCnt;
        /// <summary>
        /// Free spins awarded by the last extra-game packet of type 1; while nonzero, result
        /// packets do not overwrite bFreeSpin_Count, and spinContinue shows the award before
        /// spinning again.
        /// </summary>
        private byte freeSpinGet;
        public bool isBonusGameResult;
    #endregion

    #region Share Msg Data
        private ME_SHARET BigWinType;

    #endregion

    #region Social Data
    private bool isCanSendPacket;
    private ushort wTimeForSocial;
    private object paymentPacket;
    #endregion

    /// <summary>
    /// Bet chip values from the table-info packet; OnResRStatusInfo reads the first four entries.
    /// </summary>
    private long[] n64BetChip;
    private long resultGainMoney;
    private byte bWinningMode;
    public long lastBetMoney;
    public GameObject stopBt;
    public GameObject skipBt;
    /// <summary>
    /// A bankrupt packet is held here instead of being queued, and spinContinue dispatches it only
    /// after the stage has cleared.
    /// </summary>
    private object bankrupPck;
    private bool isJackpotGuideShow;
    /// <summary>
    /// False from the moment a spin request is queued until its result arrives; a repeated
    /// start-game packet during that gap triggers a reconnect.
    /// </summary>
    private bool isResultRecived = true;
    private GameObject msgPop;
    /// <summary>
    /// Set once the user has passed the level check in resultClose or freeSpinResultClose, so later
    /// closes skip the check.
    /// </summary>
    private bool isLockCheck;
    /// <summary>
    /// Outgoing requests; Update sends at most one per frame and only while isCanSendPacket is
    /// true.
    /// </summary>
    private Queue<HS_PK_HEADER> sendPacketQueue = new Queue<HS_PK_HEADER>(64);
    private long bonusResult;
    private byte bonusFreeSpin;

    public static bool isTutorialActived;
    public GameObject tutoBetArrowObj;
    public enum eSpin
    {
        Normal, FreeSpin, ReSpin, 
    }
    // spinBts indexes: re-spin is the one slot the others (0 spin, 1 lock, 3 end, 4 skip, 5 free spin) leave; a free spin starts on 5
    public enum eSpinBtns
    {
        SPIN_BT_RESPIN = 2,
        SPIN_BT_STOP = 5,
    }

    /// <summary>
    /// Builds the type-to-handler map once; later calls return early. MPSC_ACHIEVE_INFO has no
    /// entry here because OnPacket sends it to the achievement manager instead.
    /// </summary>
    private void InitHandlerTable()
    {
        if (handlerTable != null)
            return;
        handlerTable = new Dictionary<Type, PacketHandler>();

        handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT), new PacketHandler(OnResChangeAccount));
        handlerTable.Add(typeof(MPSC_SL88_START_GAME), new PacketHandler(OnStartGame));
        handlerTable.Add(typeof(MPSC_SL88_TABLE_INFO), new PacketHandler(OnResTableInfo));
        handlerTable.Add(typeof(MPSC_SC_BETTING_CHIPS), new PacketHandler(OnResBettingChips));
        handlerTable.Add(typeof(MPSC_SL88_RESULT_INFO), new PacketHandler(OnResResultInfo));
        handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES), new PacketHandler(OnCloseInfo));
        handlerTable.Add(typeof(MPSC_BANKRUPT), new PacketHandler(OnResBankrupt));
        handlerTable.Add(typeof(MPSC_R_STATUS_INFO), new PacketHandler(OnResRStatusInfo));
        handlerTable.Add(typeof(MPSC_STAGE_CLEAR), new PacketHandler(OnStageClear));
        handlerTable.Add(typeof(MPSC_SEAT_INFO), new PacketHandler(OnResSeatInfo));
        handlerTable.Add(typeof(MPSC_SEAT_DOWN3), new PacketHandler(OnResSitDown));
        handlerTable.Add(typeof(MPBT_MSG), new PacketHandler(OnSysMsg));
        handlerTable.Add(typeof(MPSC_SL88_EXTRAGAME_RESULT), new PacketHandler(OnExtraGameResult));
        handlerTable.Add(typeof(MPSC_QUEST_COMPLETE), new PacketHandler(OnResQuestComplete));
        handlerTable.Add(typeof(MPSC_SL_OPTION_INFO), new PacketHandler(OnUserLevelLimit));
        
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

    // Use this for initialization
    void Awake()
    {
        // Resolves the scene collaborators; each FindObjectOfType result is used without a null
        // check, so the scene must contain these components.
        GlobalData.g_iMyUserNo = DataHelper.Instance().Find<UserNo>().userNo;

        objManager = GetComponent<BlazingSlotObjManager>();
        TopUi = FindObjectOfType<BlazingTopUI>();
        rillManager = FindObjectOfType<BlazingRillManager>();
        sndPlayer = FindObjectOfType<N_SoundPlayer>();


        N_Utils.is4x3Resolution();
        winchipUpdater.setLabelLongWithOrigin(0);
        totalWinchipUpdater.setLabelLongWithOrigin(0);
    }
    
    
    /// <summary>
    /// Resets time scale and screen sleep, builds the handler table and attaches the shared top
    /// menu under this scene's NGUI anchor.
    /// </summary>
    void Start()
    {
        Time.timeScale = 1.0f;

        AudioManager.Instance.SetBGM(3, false);

        SceneManager.Instance.SetSceneObject(this.gameObject);
        InitHandlerTable();

        N_AchieveManager.Instance.initAchieveManager();
        N_AchieveManager.Instance.achieveAllOutCallBack = OnAllAhieveOut;
        N_AchieveManager.Instance.unHandleAchieveOutCallBack = OnUnHandleAhieveOut;
        
        Screen.sleepTimeout = SleepTimeout.NeverSleep;


        AssignManager.Instance.goPanelTopMenu.transform.parent = nguiTopAnchor.transform;
        scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
        scrTopMenu.Init(gameObject);

        PopupManager.Instance.ClearLoading();
    }

    /// <summary>
    /// Stores the option info, then refreshes the bet-list locks and auto-spin labels from
    /// objManager.
    /// </summary>
    private IEnumerator OnUserLevelLimit(object packet)
    {
        Debug.LogWarning("OnUserLevelLimit");
        slotOptionInfo = packet as MPSC_SL_OPTION_INFO;
        objManager.setBetListLock();
        objManager.setAutoSpinListLabel();
        yield break;
    }

    /// <summary>
    /// Applies the packet's values as deltas, not totals: n64DBAccount 500 and n64InplayMoney -100
    /// raise one total by 500 and lower the other by 100.
    /// </summary>
    private IEnumerator OnResChangeAccount(object packet)
    {
        MPSC_CHANGE_ACCOUNT pck = packet as MPSC_CHANGE_ACCOUNT;
        GlobalData.userTotalAccount += pck.n64DBAccount;
        GlobalData.userTotalPlayingAccount += pck.n64InplayMoney;
        GlobalData.updateTopMenuMoney();
        Debug.Log("" + changeAccountNum++ + " OnResChangeAccount " + pck.n64DBAccount + " " + pck.n64InplayMoney);
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// The setter copies every change to objManager.freeSpinCnt, so each decrement in
    /// sendSpinPacket also updates that counter.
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

    private bool isStageClear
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
    /// <summary>
    /// Only the first start-game packet initialises the table. Later ones, such as after a
    /// reconnect, only re-enable sending and, if a spin result is still outstanding, ask for
    /// another reconnect.
    /// </summary>
    private IEnumerator OnStartGame(object packet)
    {
        MPSC_SL88_START_GAME pck = packet as MPSC_SL88_START_GAME;

        if (isResultRecived == false && isInited == true)
        {
            NetworkManager.instance.tryConnectToNowGame(true);  
        }
        isCanSendPacket = true;
        // Everything below runs once per scene.
        if (isInited == true) yield break;
        isInited = true;
        dwTableActionID = pck.dwTableActionID;
		bFreeSpin_Count = pck.bFreeSpinCnt;


        BonusUIShowAnim(bonusCount);

        objManager.setBetChipCurrent(pck.dwBetMoney);
		sentBetIndex = objManager.betTabObjs.SelectedIndex;

        TopUi.InitBlazingReserveMoney(pck.n64ReserveMoney);

        addUserTutoArrow();

        // Marks the stage as cleared so spinContinue does not wait for a stage-clear packet before
        // the first spin.
        isStageClear = true;

		if(bFreeSpin_Count > 0)
		{
			spinContinue();
		}
		else
		{
			spinContinue();
		}

        NetworkLock = false;
        // Looks the button up by GameObject name; an inactive or renamed object would make this
        // throw.
        GameObject.Find("autospinOnBt").GetComponent<BoxCollider>().enabled = true;


        objManager.PayTableUp();
        if (pck.bFreeSpinCnt > 0)
        {
            objManager.PayTableOff();
        }
        yield break;
    }

    /// <summary>
    /// Polls every frame until OnStageClear or OnStartGame sets the flag, then runs spinContinue
    /// again.
    /// </summary>
    private IEnumerator waitStageClear()
    {
        while (isStageClear == false)
            yield return 0;
        spinContinue();
    }

    /// <summary>
    /// Gives the free-spin award message four seconds on screen before the next free spin is
    /// requested.
    /// </summary>
    private IEnumerator spinInterval()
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
    /// Decides what happens after a round or mode change. It first hands off to a pending bonus
    /// game, waits for stage clear and flushes a held bankrupt packet. It then prefers re-spins
    /// over free spins over normal play. Entering a new mode only switches the UI, and the spin
    /// itself happens on a later call once _espin already matches.
    /// </summary>
    private void spinContinue()
    {
        Debug.Log("spinContinue ");
        if (rillManager.isBonusActived) return;
        // Pending bonus rounds take over only after all free spins are used: bonusCount 1 with
        // bFreeSpin_Count 0 switches to the bonus game.
        if (bonusCount > 0 && bFreeSpin_Count <= 0)
        {
            Debug.LogWarning("bonusCount ~~~~~~  : " + bonusCount + "|||   freespin 0000   : " + bFreeSpin_Count);
            rillManager.isBonusGame = true;
            _espin = eSpin.Normal;
        }
        if (rillManager.isBonusGame)
        {
            rillManager.showScatterSpin();
            return;
        }

        objManager.autoSpinBts[0].GetComponent<BoxCollider>().enabled = true;
        objManager.betBt.GetComponent<BoxCollider>().enabled = true;
    
        // The buttons are re-enabled above before this wait, so the player can open lists while
        // the stage has not cleared.
        if (isStageClear == false)
        {
            StartCoroutine(waitStageClear());
            return;
        }
        if (bankrupPck != null)
        {
            callOnePacketHandle(bankrupPck);
            bankrupPck = null;
        }
		//ReSpin
		if(bReSpin_Count > 0)
		{
			objManager.closeTabs();
			objManager.betBt.SetActive(false);
			if (_espin != eSpin.ReSpin)
            {
				_espin = eSpin.ReSpin;
				objManager.showRespinMode();
			}
            else
            { 
				spinBetMoney = objManager.getBetChip();
				spin();
			}
		}
		//FreeSpin
		else if (bFreeSpin_Count > 0)
        {
            isTutorialActived = false;
            if (tutoBetArrowObj != null)
            {
                tutoBetArrowObj.SetActive(false);
            }
            
			objManager.closeTabs();
			objManager.betBt.SetActive(false);
			if (_espin != eSpin.FreeSpin)
            {
				_espin = eSpin.FreeSpin;
				objManager.changeToUIMode(true, bFreeSpin_Count);
			}
            else
            {
				// A fresh award is shown first; showScatterInterval then spins after the delay,
				// and this branch spins at once when there is no award.
				if(freeSpinGet > 0)
				{
					StartCoroutine(showScatterInterval());
				}
				else
				{
					spinBetMoney = objManager.getBetChip();
					spin();
				}
			}
		}
		//Normal
		else
		{
            addUserTutoArrow();
            objManager.setSpinBt(0);

			if(_espin != eSpin.Normal)
			{
				_espin = eSpin.Normal;
				objManager.changeToUIMode(false, 0);
			}
			else
			{		
                checkAutoSpin();
			}
		}
        // -1 is passed for every mode except free spin, including re-spin.
        if (_espin != eSpin.FreeSpin)
        {
            objManager.setLineBetLabels(-1);
        }
	}

    /// <summary>
    /// Waits one frame before showing the award. freeSpinGet is cleared after the delayed spin is
    /// started, so the next result packet may again set bFreeSpin_Count.
    /// </summary>
    private IEnumerator showScatterInterval()
    {
        yield return 0;
        objManager.showYouHaveFreeSpin(freeSpinGet);
        StartCoroutine(spinInterval());
        freeSpinGet = 0;
    }

    /// <summary>
    /// The count drops before each spin: starting from 3, spins leave 2, 1 and 0, and auto-spin
    /// turns off right after the spin that reaches 0.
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
        else
        {
            objManager.PayTableUp();
            objManager.betBt.SetActive(true);
        }
    }
    public void showAutoSpinList()
    {
        sndPlayer.playSound(0);
        objManager.autoSpinList.SetActive(true);
    }
    
    /// <summary>
    /// The parent object's name gives the index, e.g. "autoSpin2" gives 2 into autoSpinCnts; any
    /// other suffix makes int.Parse throw.
    /// </summary>
    public void selectAutoSpin(tk2dUIItem p_item)
    {
        int n = int.Parse(p_item.transform.parent.name.Replace("autoSpin", string.Empty));
        setAutoSpin(true, objManager.autoSpinCnts[n]);
        objManager.autoSpinList.SetActive(false);
    }

    /// <summary>
    /// If the game is idle and no free spins remain, the first auto spin starts at once. Otherwise
    /// the auto spins begin when spinContinue later reaches checkAutoSpin.
    /// </summary>
    private void setAutoSpin(bool p_isAuto, int p_autoSpinCnt = 0)
    {
        if (p_isAuto)
        {
            isAutoSpin = true;
            objManager.setAutoSpin(1);
            nowAutoSpinCnt = p_autoSpinCnt;
            if (gameStatus == eSLGameStatus.End && bFreeSpin_Count == 0)
            {
                objManager.betBt.SetActive(false);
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
        setAutoSpin(false);
    }


    /// <summary>
    /// The setter also writes the value to autoSpinCntTxt, so every change is shown at once.
    /// </summary>
    private int nowAutoSpinCnt
    {
        get
        {
            return _nowAutoSpinCnt;
        }
        set
        {
            _nowAutoSpinCnt = value;
            autoSpinCntTxt.text = _nowAutoSpinCnt.ToString();
        }
    }

    /// <summary>
    /// gameStatus becomes Spin before the isSpined check, so the status changes even when no
    /// request is sent.
    /// </summary>
    public void spin()
    {
        gameStatus = eSLGameStatus.Spin;
        if (isSpined) return;
        StartCoroutine(sendSpinPacket());
    }

    private void OnDestroy()
    {
        if (spinTimeMsgToast != null)
        {
            Destroy(spinTimeMsgToast);
        }
    }

    /// <summary>
    /// Shows the network-condition toast if no result has stopped this coroutine within ten seconds
    /// of the spin request.
    /// </summary>
    private IEnumerator spinTimeCheck()
    {
        if (spinTimeMsgToast != null)
        {
            Destroy(spinTimeMsgToast);
        }
        yield return new WaitForSeconds(10f);
        spinTimeMsgToast = PopupManager.Instance.showToastMsg(StringPack.STRING_CHECK_NET_CONDITION, 10000f, 1000);
    }

    /// <summary>
    /// Started by name so that stopSpinTimeToast can stop it with StopCoroutine by the same name.
    /// </summary>
    public void startSpinTimeToast()
    {
        stopSpinTimeToast();
        StartCoroutine("spinTimeCheck");
    }

    /// <summary>
    /// Fades an already visible toast instead of destroying it; the receiver method is optional.
    /// </summary>
    void stopSpinTimeToast()
    {
        StopCoroutine("spinTimeCheck");

        if (spinTimeMsgToast != null)
        {
            spinTimeMsgToast.SendMessage("setFadeTime", 0, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void BonusUIShowAnim(int p_cnt)
    {
    }

    public void BonusUIHideAnim()
    {
    }

    /// <summary>
    /// Builds the spin request and charges for it. A Normal spin costs spinBetMoney times 25: a bet
    /// of 100 deducts 2500 and adds 2500 points. A FreeSpin uses up one free spin without charging.
    /// For ReSpin neither case runs, so nothing is deducted and dwBetMoney and bActionType keep
    /// their default values. The request is queued only after the reels start, and for Normal only
    /// inside the SetUiMode(1) callback, so isSpined stays false until that callback runs.
    /// </summary>
    public IEnumerator sendSpinPacket()
    {
        // No request is built while the game is quitting.
        if (N_GData.instance.isGameQuiting == true)
        {
            yield break;
        }

        MPCS_SL88_SELECT_REQ selectResPck = new MPCS_SL88_SELECT_REQ();
        selectResPck.HWord = FPPacketSL88.HPD_SL88;
        selectResPck.LWord = FPPacketSL88.MPCS_SL88_SELECT_REQ_TAG;
        Debug.Log("MPCS_SL88_SELECT_REQ sendSpinPacket " );

        startSpinTimeToast();

        PopupManager.Instance.hideJackpotGuide();

        long lGameMoney = GlobalData.g_lGameMoney;
		switch(_espin)
		{
		case eSpin.Normal:
			{
                objManager.setLineBetLabels(spinBetMoney);
                deleteTutoArrow();
				objManager.setSpinBt(1);
				sentBetIndex = objManager.betTabObjs.SelectedIndex;
                
				selectResPck.dwBetMoney = (uint)spinBetMoney;
				selectResPck.bActionType = 0;

                lastBetMoney = spinBetMoney * 25;
				lGameMoney -= lastBetMoney;
				// When money would go negative, the round is undone: auto-spin stops, the bet
				// button returns, and the store popup is offered unless the lowest bet tab is
				// selected.
				if (lGameMoney < 0)
				{
				    Debug.LogWarning("Error not Money");
                    stopSpinTimeToast(); 
                    
                    if(sentBetIndex != 0)
                    {
                        PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_STORE_GETCHIP, PopupManager.Instance.ShowStore, false);                                               
                    }
                    
                    gameStatus = eSLGameStatus.End;
					nowAutoSpinCnt = 0;
					objManager.setSpinBt(0);
					objManager.betBt.SetActive(true);
					isAutoSpin = false;
					yield break;
				}
            
				objManager.lastBetIndex = objManager.findBetIndex(lastBetMoney);

                GlobalData.g_lFPPoint += spinBetMoney * 25;
                AssignManager.Instance.gameLVTopUI.gamePoint += spinBetMoney * 25;
                scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
                
                Debug.Log("spinBetMoney " + spinBetMoney);
				GlobalData.SetUserGameMoney(lGameMoney);

                sndPlayer.playBGM(1);


            }break;
		case eSpin.FreeSpin:
			{
                // A free spin requested with none left starts a reconnect instead of sending a
                // request.
                if (bFreeSpin_Count == 0)
                {
                    Debug.LogWarning("---------->>>>>   bFreeSpin_Count" + bFreeSpin_Count);
                    NetworkManager.instance.tryConnectToNowGame(true);     
                    yield break;
                }
                bFreeSpinedCount++;
                if(bFreeSpin_Count > 0)
                bFreeSpin_Count--;

				objManager.setSpinBt(5);
				selectResPck.dwBetMoney = (uint)objManager.getBetChip();
				selectResPck.bActionType = 1;
                lastBetMoney = spinBetMoney;

                sndPlayer.playBGM(15);

                rillManager.SetFreeSpinImgSetting();
                rillManager.SpecialSymbolCnt.nFeverBlazingHit = 0;
                TopUi.SetFeverOnParam();




			}break;
		}

        BigWinType = ME_SHARET.None;

        objManager.PayTableOff();
        rillManager.SpecialSymbolCnt.nFeverBlazingHit = 0;
        rillManager.SpecialSymbolCnt.nFeverGames = 0;
        rillManager.SpecialSymbolCnt.nNormalBlazingHit = 0;
        // Sends the action ID from the most recent start or result packet; OnResResultInfo
        // replaces it for the next request.
        selectResPck.dwTableActionID = dwTableActionID;
        selectResPck.wKeyIndex = 0;
        selectResPck.bRelay = 0;
        selectResPck.bPacketType = 0;
		if(_espin == eSpin.Normal)
		{
			TopUi.SetUiMode(1, ()=>
				{
					rillManager.SetBlackBG(false);
					rillManager.startRoll();
					scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(GlobalData.g_lTotAccount, 0.5f);
					TopUi.SavingBlazingMoney();
					addSendPackQueue(selectResPck);
					isResultRecived = false;
					isSpined = true;
				});
		}
		else
		{
			rillManager.SetBlackBG(false);
			rillManager.startRoll();
			scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(GlobalData.g_lTotAccount, 0.5f);
			addSendPackQueue(selectResPck);
			isResultRecived = false;
			isSpined = true;
		}
        yield return 0;
    }

    /// <summary>
    /// Manual spin works only in Normal mode with auto-spin off; other modes spin through
    /// spinContinue.
    /// </summary>
    public void spinClick()
    {
        if (isAutoSpin)
        {
            return;
        }

        if (_espin != eSpin.Normal)
        {
            return;
        }

        objManager.betBt.SetActive(false);

        deleteTutoArrow();
        spinBetMoney = objManager.getBetChip();
        spin();
    }

    public void maxBetClick()
    {
        if (isAutoSpin) return;
        if (_espin != eSpin.Normal) return;
        
		spinBetMoney = objManager.getMaxBetChip();
        spin();
    }

    private IEnumerator OnResQuestComplete(object packet)
    {
        MPSC_QUEST_COMPLETE pck = packet as MPSC_QUEST_COMPLETE;
        Debug.Log("Quest Complete Packet : " + pck.wQuestInx);
        QuestManager.Instance.RegisterCompleteQuest(pck.wQuestInx);
        QuestManager.Instance.CheckShowCompleteQuest();
        
        NetworkLock = false;
        yield break;
    }

    public byte getFreespinGet()
    {
        return this.freeSpinGet;
    }

    private IEnumerator popNextInterval(float p_time)
    {
        yield return new WaitForSeconds(p_time);
        N_AchieveManager.Instance.popNextAchieve();
    }

    /// <summary>
    /// Dispatches at most one packet from the given queue; a packet of an unmapped type is removed
    /// and dropped without a log.
    /// </summary>
    public void popPacketQueue(Queue<object> packetQueue)
    {
        lock (packetQueue)
        {
            object packet = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;
            if (packet != null)
            {
                Type t = packet.GetType();
                if (handlerTable.ContainsKey(t))
                    StartCoroutine((handlerTable[t])(packet));
            }
        }
    }

    /// <summary>
    /// Runs a handler immediately, bypassing the queues and NetworkLock; types without a handler
    /// are ignored.
    /// </summary>
    public void callOnePacketHandle(object p_packet)
    {
        Type t = p_packet.GetType();
        if (handlerTable.ContainsKey(t))
            StartCoroutine((handlerTable[t])(p_packet));
    }

    /// <summary>
    /// Empties the achievement queue first, then a pending payment packet, and only then continues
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
            spinContinue();
        }
    }

    public ME_SHARET GetBigWinType
    {
        get
        { return BigWinType; }
    }

    /// <summary>
    /// Routes each incoming packet by type. Achievements record the big-win type and then have
    /// their big-win bits cleared, so wShareType 4096|4|1 reaches the achievement manager as 1.
    /// Extra-game results also go to the achievement manager, after noting any free-spin award.
    /// Bankrupt packets are held for spinContinue, and everything else is queued for Update.
    /// </summary>
    public void OnPacket(object pck)
    {
        Type t = pck.GetType();
        if (typeof(MPSC_ACHIEVE_INFO) == t)
        {
            BigWinType = ME_SHARET.None;

            MPSC_ACHIEVE_INFO res = pck as MPSC_ACHIEVE_INFO;

            CheckBigWinType(res);
            res.wShareType = (ushort)(res.wShareType & ~4);
            res.wShareType = (ushort)(res.wShareType & ~4096);
            res.wShareType = (ushort)(res.wShareType & ~8192);
            res.wShareType = (ushort)(res.wShareType & ~16384);
            res.wShareType = (ushort)(res.wShareType & ~32768);

            N_AchieveManager.Instance.addAchieve(res);
        }
        else if (typeof(MPSC_SL88_EXTRAGAME_RESULT) == t)
        {
            MPSC_SL88_EXTRAGAME_RESULT res = pck as MPSC_SL88_EXTRAGAME_RESULT;
            if (res.bType == 1)  // 0 : bouns 1: freespin
            {
                freeSpinGet = res.bEarnFreeSpin;
            }
            N_AchieveManager.Instance.addAchieve(pck);
        }
        else if (typeof(MPSC_BANKRUPT) == t)
        {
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

    /// <summary>
    /// Packets queued here overtake the ordinary queue: Update handles one and returns that frame.
    /// </summary>
    public void OnQuickPacket(object pck)
    {
        lock (quickPacketQueue)
        {
            quickPacketQueue.Enqueue(pck);
        }
    }

    /// <summary>
    /// Null requests are ignored; the rest wait for Update and for isCanSendPacket.
    /// </summary>
    public void addSendPackQueue(HS_PK_HEADER sendPck)
    {
        if (sendPck == null) return;

        lock (sendPacketQueue)
        {
            sendPacketQueue.Enqueue(sendPck);
        }
    }

	
	
	/// <summary>
	/// Stops Update from sending; queued requests stay queued until a start-game packet sets
	/// isCanSendPacket again.
	/// </summary>
	public void OnGameServerDisConnected()
	{
		N_GData.instance.isPreSceneLobby = false;
        isCanSendPacket = false;
        Debug.Log("OnGameServerDisConnected");
	}
	
    // Update is called once per frame
    void Update()
    {
        #region Check Packet FROM Game Server

        if ((bool)NetworkManager.instance)
            NetworkManager.instance.PopPacket();
        #endregion

        #region Send Packet TO Game Server
        lock (sendPacketQueue)
        {
            if (isCanSendPacket)
            {
                HS_PK_HEADER sendPck = sendPacketQueue.Count > 0 ? sendPacketQueue.Dequeue() : null;
                if (sendPck != null)
                {
                    NetworkManager.SendPacketToGame(sendPck);
                }
            }
        }
        #endregion
        if (NetworkLock == true)
        {
            return;
        }

        #region Check QuickPacket Queue
        lock (quickPacketQueue)
        {
            object packet = quickPacketQueue.Count > 0 ? quickPacketQueue.Dequeue() : null;
            if (packet != null)
            {
                Type t = packet.GetType();
                if (handlerTable.ContainsKey(t))
                {
                    Debug.Log("Quick Packet Queue Deque! " + t.Name);
                    StartCoroutine((handlerTable[t])(packet));
                }
                // Returning here leaves the ordinary queue untouched for the rest of the frame.
                return;
            }
        }
        #endregion

        #region Check Packet Queue
        lock (packetQueue)
        {
            object packet = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;
            if (packet != null)
            {
                Type t = packet.GetType();
                if (handlerTable.ContainsKey(t))
                {
                    Debug.Log("Packet Queue Deque! " + t.Name);
                    StartCoroutine((handlerTable[t])(packet));
                }
                else
                {
                    Debug.Log("Received Game Packet, but Not handled. " + packet.GetType().Name);
                }
            } 
        }
        #endregion
    }

    /// <summary>
    /// Zero or negative winnings show no coin effect.
    /// </summary>
    public void showCointEffect(long p_gainMoney)
    {
        if (p_gainMoney <= 0)
        {
            return;
        }
        CPopupManager.Instance.showEarnMoneyCoinEff(p_gainMoney, 0L, objManager.getTotalBet());
    }

    public void setEarnMoney()
    {
    }

    /// <summary>
    /// Counts down once per second without stopping; below zero the ushort wraps to 65535.
    /// </summary>
    private IEnumerator timerMinus()
    {
        while (true)
        {
            yield return new WaitForSeconds(1.0f);
            wTimeForSocial--;
        }
    }

    private IEnumerator OnResSeatInfo(object packet)
    {
        MPSC_SEAT_INFO pck = packet as MPSC_SEAT_INFO;
        yield break;
    }

    /// <summary>
    /// Stores the seat number the server assigned to this user.
    /// </summary>
    private IEnumerator OnResSitDown(object packet)
    {
        MPSC_SEAT_DOWN3 pck = packet as MPSC_SEAT_DOWN3;
        GlobalData.g_bMySeat = pck.cSeat;
        yield break;
    }

    /// <summary>
    /// Only message type 6 is handled, and only by logging it.
    /// </summary>
    private IEnumerator OnSysMsg(object packet)
    {
        MPBT_MSG pck = packet as MPBT_MSG;
        
        if (pck.bType == 6)
        {
            Debug.Log("Robin Emoticon ________________________________________ : " + pck.pMsg);
        }
        yield break;
    }

    public void OnClickEmoticon()
    {
        PopupManager.Instance.ShowEmoticon();
    }

    public void socialResultPopClose()
    {
        
    }
    /// <summary>
    /// Resets the account totals and stores the pay table and bet chips. When already initialised
    /// it waits one frame before refreshing the money display, then marks the game idle and unlocks
    /// dispatch.
    /// </summary>
    private IEnumerator OnResTableInfo(object packet)
    {
        MPSC_SL88_TABLE_INFO pck = packet as MPSC_SL88_TABLE_INFO;
        GlobalData.userTotalAccount = pck.n64DBAccount;
		GlobalData.userTotalPlayingAccount = 0;
        objManager.paytableInfo = pck.rPayTable;
        nSocialIndex = -1;

		n64BetChip = pck.n64BetChip;
        objManager.setBetChips(pck.n64BetChip);


        AndroidManager.Instance.sendBuyPacket();
        if (isInited == true) yield return 0;
        GlobalData.updateTopMenuMoney();

        FindObjectOfType<BlazingTopUI>().SetBlazingTable(pck.rPayTable.dwBlazingTable);
        FindObjectOfType<BlazingTopUI>().SetBlazingRake(pck.rPayTable.dwBlazingRake);
        gameStatus = eSLGameStatus.End;
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResBettingChips(object packet)
    {
        MPSC_SC_BETTING_CHIPS pck = packet as MPSC_SC_BETTING_CHIPS;
        objManager.setBetChips(pck.n64BetChip);
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Counts results for the level UI and plays its animation on every gameResultShowCnt-th
    /// result, e.g. the fifth when that is 5, then resets the count. The stage stays uncleared
    /// until a stage-clear packet arrives, and the server's free-spin count is applied only when no
    /// award is pending.
    /// </summary>
    private IEnumerator OnResResultInfo(object packet)
    {
        stopSpinTimeToast();
        AssignManager.Instance.gameLVTopUI.gameResultCnt++;
        if (AssignManager.Instance.gameLVTopUI.gameResultCnt >= AssignManager.Instance.gameLVTopUI.gameResultShowCnt)
        {
            AssignManager.Instance.gameLVTopUI.showAni();
            AssignManager.Instance.gameLVTopUI.gameResultCnt = 0;
        }
        MPSC_SL88_RESULT_INFO pck = packet as MPSC_SL88_RESULT_INFO;

        resultGainMoney = pck.n64GainMoney;
        isStageClear = false;
		if(freeSpinGet == 0)
		{
			bFreeSpin_Count = pck.bFreeSpin_Count;
		}

        isResultRecived = true;

        rillManager.setResult(pck);
        TopUi.SetBlazingReserveMoney(pck.n64ReserveMoney);
        TopUi.SetFeverOnCnt();
        dwTableActionID = pck.dwTableActionID;

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Switches the spin button to state 3.
    /// </summary>
    public void clickSkip()
    {
        objManager.setSpinBt(3);
    }

    /// <summary>
    /// Stopping the reels early is allowed only in Normal mode.
    /// </summary>
    public void clickStopBt()
    {
        if(_espin != eSpin.Normal)
        {
            return;
        }
        stopBt.SetActive(false);
        rillManager.rillStop();
    }

    public void SkipBtnOff()
    {
        stopBt.SetActive(false);
    }
    /// <summary>
    /// Finishes a round. It requests a time bonus when none is stored, updates level and
    /// experience, and sets the music. It then clears isSpined so the next spin can be sent and
    /// starts popping achievements, which eventually reach OnAllAhieveOut.
    /// </summary>
    public void onSpinEnd()
    {
        if (!PlayerPrefs.HasKey("timebonus"))
        {
            AndroidManager.Instance.mgasclient.Enq(
               MGASClient.MGASElement.Create()
               .SetController("/TimeBonus")
               .SetParam(el =>
               {
                   // Returning false here means there is no user number or login token, so no
                   // request parameters are built.
                   if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
                       return false;

                   el.AddURiParam(GlobalData.g_iUSN)
                   .AddURiParam(GlobalData.g_strLoginToken)
                   .AddURiParam(0);
                   return true;
               })
               .SetCallback(ApiTimeBonusCallback)
            );
        }

        AssignManager.Instance.gameLVTopUI.updateGage();

        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();

        if (N_AchieveManager.Instance.isHasBigWin())
        {
            sndPlayer.stopBGM();
        }
        else
        {
            sndPlayer.stopBGMContinue();
        }

        isSpined = false;
		if(_espin == eSpin.FreeSpin)
		{
			objManager.setSpinBt(5);
		}
		else
		{
			objManager.setSpinBt(1);
		}
        TopUi.SyncBlazingReserveMoney();
        N_AchieveManager.Instance.totalBet = objManager.getTotalBet();
        N_AchieveManager.Instance.popNextAchieve();
    }

    /// <summary>
    /// Only PROC_STAT "00" does anything, registering the bonus type and remaining seconds unless a
    /// time bonus is already stored. Other codes are ignored, and a failed request is only logged.
    /// </summary>
    private void ApiTimeBonusCallback(RESULT result, string text)
    {
        if (result == RESULT.SUCCESS)
        {
            Debug.Log(string.Format("CBApiTimeBonusCollect => {0}", text));
            JSONNode json = JSON.Parse(text);
            if (json == null) return;
            Debug.Log("EQManager::ReceiveApi Node:" + json.ToString());
            switch (json["Result"]["PROC_STAT"].Value)
            {
                case "00":
                    if (PlayerPrefs.HasKey("timebonus"))
                    {
                        return;
                    }
                    int BONUS_TYPE = (int)json["List"]["BONUS_TYPE"].AsInt;
                    int REMAIN_SECOND = (int)json["List"]["REMAIN_SECOND"].AsInt;

                    GameManager.Instance.RegisterTimeBonus(BONUS_TYPE, REMAIN_SECOND);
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
    /// Copies the local and server totals, returns to the lobby and stops all of this component's
    /// coroutines, this one included.
    /// </summary>
    private IEnumerator OnCloseInfo(object packet)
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
    /// Shows the bankrupt and offer popups, then keeps dispatch locked for two more seconds.
    /// </summary>
    private IEnumerator OnResBankrupt(object packet)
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
    /// Type 4 renews the jackpot. The first time it also builds the guide from the first four bet
    /// chips times 25: chips 10, 50, 100 and 500 become 250, 1250, 2500 and 12500, with the fourth
    /// passed separately. This needs table info with at least four chips to have arrived first.
    /// </summary>
    private IEnumerator OnResRStatusInfo(object packet)
    {
        MPSC_R_STATUS_INFO pck = packet as MPSC_R_STATUS_INFO;
        if (pck.bType == 4)
        {
            AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().OnJackpotRenew(pck.n64Data);
            if(isJackpotGuideShow == false)
            {
                long[] tBetChips = new long[4];

                for(int i = 0; i < tBetChips.Length; i ++)
                {
                    tBetChips[i] = n64BetChip[i] * 25;
                }

                PopupManager.Instance.initJackpotGuide(
                    0, null, pck.n64Data, tBetChips[3],tBetChips);
                PopupManager.Instance.setJackPotGuideMyPos(objManager.betTabObjs.SelectedIndex);
                isJackpotGuideShow = true;
            }
        }
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Releases waitStageClear and lets spinContinue go past its stage check.
    /// </summary>
    private IEnumerator OnStageClear(object packet)
    {
        isStageClear = true;
        yield break;
    }

    /// <summary>
    /// For a free-spin result with spins still left, the result closes at once. When none are left,
    /// the close waits for the SetUiMode(8) transition and then resets the spun count. Any other
    /// type goes to resultClose.
    /// </summary>
    private IEnumerator OnExtraGameResult(object packet)
    {
        MPSC_SL88_EXTRAGAME_RESULT pck = packet as MPSC_SL88_EXTRAGAME_RESULT;
        Debug.Log("MPSC_SL88_EXTRAGAME_RESULT pck.bType " + pck.bType);
        Debug.Log("MPSC_SL88_EXTRAGAME_RESULT pck.bType " + bFreeSpin_Count);
        Debug.Log("MPSC_SL88_EXTRAGAME_RESULT pck.bEarnFreeSpin " + pck.bEarnFreeSpin);
        if (pck.bType == 1)  // 0 : bouns 1: freespin
        {
			if(bFreeSpin_Count > 0)
			{
            	freeSpinResultClose();
			}
			else
			{
				TopUi.SetUiMode(8, ()=>
				{
					freeSpinResultClose();
                    bFreeSpinedCount = 0;
				});
			}
        }
        else
        {
            resultClose();
        }
        NetworkLock = false;
        yield break;
    }

    public void onHideTopUI()
    {
        scrTopMenu.TopUIHide(true);
    }

    /// <summary>
    /// Before popping the next achievement, the first rule matching the current game type is
    /// checked once. If the user's level is below its usrLv, a popup is shown whose close returns
    /// to the lobby, and achievements stop here. If no rule matches, the check passes.
    /// </summary>
    public void resultClose()
    {
        if (!isLockCheck)
        {
            foreach (JSONNode data in N_GData.instance.gameOpenConditionByUserLv)
            {
                if (data["gameType"].AsInt == LobbyManager.Instance.bGameType)
                {
                    if (GlobalData.g_bLevel < data["usrLv"].AsInt)
                    {
                        msgPop = PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.STRING_EVENT_OUT_MSG, data["usrLv"].Value), onEventOutMsgClose, false);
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
    /// The same level check as resultClose, used after free-spin results.
    /// </summary>
    public void freeSpinResultClose()
    {
        if (!isLockCheck)
        {
            foreach (JSONNode data in N_GData.instance.gameOpenConditionByUserLv)
            {
                if (data["gameType"].AsInt == LobbyManager.Instance.bGameType)
                {
                    if (GlobalData.g_bLevel < data["usrLv"].AsInt)
                    {
                        msgPop = PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.STRING_EVENT_OUT_MSG, data["usrLv"].Value), onEventOutMsgClose, false);
                        return;
                    }
                    break;
                }
            }
            isLockCheck = true;
        }
        N_AchieveManager.Instance.popNextAchieve();
    }

    public void bonusResultClose(long p_reward, int p_freeSpinCnt)
    {

    }

    public void OnTopUIClose()
    {
    }

    /// <summary>
    /// Delays onSpinEnd by the given seconds.
    /// </summary>
    private IEnumerator onSpinEndInterval(float p_time)
    {
        yield return new WaitForSeconds(p_time);
        onSpinEnd();
    }

    /// <summary>
    /// Closes the level popup and leaves for the lobby, stopping every coroutine on this component.
    /// </summary>
    public void onEventOutMsgClose()
    {
        Destroy(msgPop);
        NetworkManager.instance.OnGotoCasinoLobby();
        StopAllCoroutines();
    }

    /// <summary>
    /// The arrow appears only while gamePoint is 0; each Normal spin adds its cost to gamePoint, so
    /// it stops appearing after the first charged spin.
    /// </summary>
    public void addUserTutoArrow()
    {
        if (AssignManager.Instance.gameLVTopUI.gamePoint > 0) return;
        if (isTutorialActived == true) return;
        if (tutoBetArrowObj == null) return;

        isTutorialActived = true;
        tutoBetArrowObj.SetActive(true);
    }

    /// <summary>
    /// Destroys the arrow for good; afterwards addUserTutoArrow returns early because the reference
    /// is null.
    /// </summary>
    public void deleteTutoArrow()
    {
        if (tutoBetArrowObj != null)
        {
            Destroy(tutoBetArrowObj);
            tutoBetArrowObj = null;
        }
    }

    /// <summary>
    /// Called when the achievement manager runs out. It continues with remaining achievements, then
    /// a payment packet, and otherwise shows the round's winnings and moves to the next spin
    /// through spinContinue.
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
            if (totalWinchipUpdater.gameObject.activeSelf && resultGainMoney > 0)
            {
                totalWinchipUpdater.setLabelLongTextTween(resultGainMoney, 0.0f, 0.7f);
            }
            if (resultGainMoney > 0)
            {
                winchipUpdater.setLabelLongWithOrigin(resultGainMoney);
            }
            spinContinue();
        }
    }

    /// <summary>
    /// Achievements the manager does not handle are sent straight to their packet handler, e.g. an
    /// extra-game result reaching OnExtraGameResult.
    /// </summary>
    public void OnUnHandleAhieveOut(object pck)
    {
        callOnePacketHandle(pck);
    }

    /// <summary>
    /// The first matching bit in this order wins: 8192|16384 gives BIGWIN_2, and 4 or 4096 gives
    /// BIGWIN_1.
    /// </summary>
    void CheckBigWinType(MPSC_ACHIEVE_INFO achivePck)
    {
        if ((achivePck.wShareType & 4) > 0 ||
            (achivePck.wShareType & 4096) > 0)
        {
            BigWinType = ME_SHARET.BIGWIN_1;
        }
        else if ((achivePck.wShareType & 8192) > 0)
        {
            BigWinType = ME_SHARET.BIGWIN_2;
        }
        else if ((achivePck.wShareType & 16384) > 0)
        {
            BigWinType = ME_SHARET.BIGWIN_3;
        }
        else if ((achivePck.wShareType & 32768) > 0)
        {
            BigWinType = ME_SHARET.BIGWIN_4;
        }
        else
        {
            BigWinType = ME_SHARET.None;
        }
    }
}
