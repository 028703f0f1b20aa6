/*
 * Runs a networked slot-machine scene in Unity. Incoming game packets are queued and dispatched
 * once per frame, by exact runtime type, to coroutine handlers, and only while NetworkLock is
 * false. A spin goes through four steps: spin() sends a select request; OnResResultInfo stores the
 * free-spin and respin counts and gives the result to the reel manager; onSpinEnd either asks for
 * bonus info or lets the achievement manager drain; then OnAllAhieveOut calls spinContinue, which
 * picks the next spin from the respin type, the free-spin count and the auto-spin state. Bankrupt,
 * social-info, point-time and payment packets that arrive at the wrong moment are saved and
 * replayed later.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VegasSlotManager : MonoBehaviour
{
    #region Define Region

	/// <summary>
	/// Static, so it is shared by every instance; it is filled in Awake with the first
	/// N_SoundPlayer found in the scene.
	/// </summary>
	public static N_SoundPlayer sndPlayer = null;

    /// <summary>
    /// Every handler is a coroutine, so a handler can wait (OnResBankrupt waits two seconds) before
    /// it clears NetworkLock.
    /// </summary>
    private delegate IEnumerator PacketHandler(object packet);
    /// <summary>
    /// Keyed by exact runtime type: lookups use packet.GetType(), so a subclass of a registered
    /// packet type finds no handler.
    /// </summary>
    private Dictionary<System.Type, PacketHandler> handlerTable;

    /// <summary>
    /// 64 is only the starting capacity and the queue grows past it. Access is wrapped in lock on
    /// both the enqueue side (OnPacket) and the dequeue side (Update, popPacketQueue).
    /// </summary>
    private Queue<object> packetQueue = new Queue<object>(64);
    private Queue<object> quickPacketQueue = new Queue<object>(64);
    /// <summary>
    /// Nothing here enqueues into it; OnPointPayment reads its Count only as one of the conditions
    /// for showing the payment result at once.
    /// </summary>
    private Queue<object> achieveQueue = new Queue<object>(64);

    /// <summary>
    /// Builds the type-to-handler map once. The null check matters because Dictionary.Add throws on
    /// a duplicate key, so a second call would fail without it.
    /// </summary>
    private void InitHandlerTable()
    {
        // Update reads this table every frame, so Start must run this before the first Update
        // call.
        if (handlerTable != null)
            return;
        handlerTable = new Dictionary<System.Type, PacketHandler>();
        handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT), new PacketHandler(OnResChangeAccount));
        handlerTable.Add(typeof(MPSC_SL_START_GAME), new PacketHandler(OnStartGame));
        handlerTable.Add(typeof(MPSC_SL63_TABLE_INFO), new PacketHandler(OnResTableInfo));
        handlerTable.Add(typeof(MPSC_SC_BETTING_CHIPS), new PacketHandler(OnResBettingChips));
        handlerTable.Add(typeof(MPSC_SL63_RESULT_INFO), new PacketHandler(OnResResultInfo));
        handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES), new PacketHandler(OnCloseInfo));
        handlerTable.Add(typeof(MPSC_BANKRUPT), new PacketHandler(OnResBankrupt));
        handlerTable.Add(typeof(MPSC_R_STATUS_INFO), new PacketHandler(OnResRStatusInfo));
        handlerTable.Add(typeof(MPSC_STAGE_CLEAR), new PacketHandler(OnStageClear));
        handlerTable.Add(typeof(MPSC_SL63_POINT_TIME), new PacketHandler(OnPointTime));
        handlerTable.Add(typeof(MPSC_SEAT_INFO), new PacketHandler(OnResSeatInfo));
        handlerTable.Add(typeof(MPSC_SEAT_DOWN3), new PacketHandler(OnResSitDown));
        handlerTable.Add(typeof(MPSC_SL63_SOCIAL_INFO), new PacketHandler(OnSocialInfo));
        handlerTable.Add(typeof(MPBT_MSG), new PacketHandler(OnSysMsg));
        handlerTable.Add(typeof(MPSC_SL63_POINT_PAYMENT), new PacketHandler(OnPointPayment));
        handlerTable.Add(typeof(MPSC_SL_EXTRAGAME_RESULT), new PacketHandler(OnExtraGameResult));
        handlerTable.Add(typeof(MPSC_QUEST_COMPLETE), new PacketHandler(OnResQuestComplete));
        handlerTable.Add(typeof(MPSC_SL63_BONUS_INFO), new PacketHandler(OnBonusInfo));
        handlerTable.Add(typeof(MPSC_SL_OPTION_INFO), new PacketHandler(OnUserLevelLimit));
    }

    /// <summary>
    /// While this is true, Update leaves both queues alone. Many handlers reset it to false when
    /// they finish, but a few do not (OnUserLevelLimit, OnStageClear, the bonus branch of
    /// OnResResultInfo).
    /// </summary>
    private bool networkLock;
    private bool NetworkLock{
        get{ return networkLock; }
        set{ networkLock = value; }
    }

    private VegasSlotObjManager objManager;
    private VegasSlotUserManager userInfoManager; 
	public N_UITKTextNumUpdater earnMoney;
    public N_UITKTextNumUpdater winchipUpdater;

    public GameObject topBg;

    private PanelTopUIMenu scrTopMenu;
    public GameObject nguiTopAnchor;

	public MPSC_SL_OPTION_INFO slotOptionInfo;

    /// <summary>
    /// Set to Spin by spin(). Set to End by OnResTableInfo, by a spin that fails its money check,
    /// and by OnAllAhieveOut. Social info, point payment and auto-spin start all wait for End.
    /// </summary>
    private eSLGameStatus gameStatus;
    /// <summary>
    /// Copied into every outgoing request, and refreshed from OnStartGame and from each spin
    /// result.
    /// </summary>
    private uint dwTableActionID;

    /// <summary>
    /// Caches the user number and the sibling managers before Start. Start calls sndPlayer right
    /// away, so the sound player must already exist in the scene.
    /// </summary>
    void Awake()
    {   
        GlobalData.g_iMyUserNo = DataHelper.Instance().Find<UserNo>().userNo;
        this.objManager = this.GetComponent<VegasSlotObjManager>();
        this.userInfoManager = FindObjectOfType<VegasSlotUserManager>();
		sndPlayer = FindObjectOfType<N_SoundPlayer> ();
        // On a 4:3 screen the earn-money label moves to y = -281.1 and keeps its x and z. On any
        // other aspect ratio the top background is hidden instead.
        if (N_Utils.is4x3Resolution())
        {
            earnMoney.transform.localPosition = new Vector3( earnMoney.transform.localPosition.x, -281.1f, earnMoney.transform.localPosition.z);
        }
        else
        {
            topBg.SetActive(false);
        }
    }
    // Use this for initialization
	void Start () {
		// Resets the time scale to 1 in case an earlier scene left it paused or scaled.
		Time.timeScale = 1f;
		AudioManager.Instance.SetBGM(3,false);
		SceneManager.Instance.SetSceneObject(this.gameObject);
		
        InitHandlerTable();
		
		N_AchieveManager.Instance.initAchieveManager ();
		// OnAllAhieveOut is where the next spin gets chosen. OnUnHandleAhieveOut sends packets the
		// achievement manager hands back into the normal handler table.
		N_AchieveManager.Instance.achieveAllOutCallBack = OnAllAhieveOut;
        N_AchieveManager.Instance.unHandleAchieveOutCallBack = OnUnHandleAhieveOut;
		
		// Stops the device screen from dimming during long auto or free-spin runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// Moves the shared top-menu object under this scene's anchor, then initialises it with
		// this game object.
		AssignManager.Instance.goPanelTopMenu.transform.parent = nguiTopAnchor.transform;
        this.scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
		this.scrTopMenu.Init(this.gameObject);

        PopupManager.Instance.ClearLoading();

        sndPlayer.playSound(ENUM_SOUND_ID.INGAME_BGM_JANGRYANG);
	}

    IEnumerator OnUserLevelLimit(object packet)
    {

        // Stores the option packet so the bet-list lock and the auto-spin labels can read it when
        // they refresh. This handler leaves NetworkLock as it is.
        Debug.LogWarning("OnUserLevelLimit");

        slotOptionInfo = packet as MPSC_SL_OPTION_INFO;
        objManager.setBetListLock();
        objManager.setAutoSpinListLabel();
        yield break;
    }


    #region QUEST
    IEnumerator OnResQuestComplete(object packet)
    {
        // Registers the completed quest index with QuestManager and then asks it to show any
        // completed quests.
        MPSC_QUEST_COMPLETE pck = packet as MPSC_QUEST_COMPLETE;
        Debug.Log("Quest Complete Packet : " + pck.wQuestInx);
        //Quest 팝업 업데이트!
        QuestManager.Instance.RegisterCompleteQuest(pck.wQuestInx);
        QuestManager.Instance.CheckShowCompleteQuest();
        NetworkLock = false;
        yield break;
    }
    #endregion QUEST

	//일단 초기에 필요해서 씀ㅋㅋ
	IEnumerator OnResChangeAccount(object packet)
	{
		MPSC_CHANGE_ACCOUNT pck = packet as MPSC_CHANGE_ACCOUNT;
		// Adds the packet's amounts to the running totals instead of replacing them, so each
		// change-account packet is treated as a delta.
		GlobalData.userTotalAccount += pck.n64DBAccount;
		GlobalData.userTotalPlayingAccount += pck.n64InplayMoney;
		GlobalData.updateTopMenuMoney();
        Debug.Log(changeAccountNum++ +" OnResChangeAccount " + pck.n64DBAccount + " " + pck.n64InplayMoney);
		
		this.NetworkLock = false;
		yield break;
	}

    private byte _bFreeSpin_Count;
    public byte remainFreeSpinCnt;

    /// <summary>
    /// Setter copies the value to objManager.freeSpinCnt, so each increment or decrement made
    /// through this property also updates the on-screen counter.
    /// </summary>
    public byte bFreeSpin_Count
    {
        get { return _bFreeSpin_Count; }
        set
        {
            this._bFreeSpin_Count = value;
            // Same mirroring pattern as bReSpin_Count below: writing through the property keeps
            // objManager's copy equal to this field.
            this.objManager.freeSpinCnt = bFreeSpin_Count;
        }
    }

    private byte _bReSpin_Count;
    public byte bReSpin_Count
    {
        get { return _bReSpin_Count; }
        set
        {
            this._bReSpin_Count = value;
            this.objManager.reSpinCnt = this._bReSpin_Count;
        }
    }

    public bool isBonus;

    /// <summary>
    /// Spin mode of the next request. sendSpinPacket switches on Normal, Respin/RespinCenter and
    /// FreeSpin; Bonus_Info and Bonus_Result are not used as modes in this class.
    /// </summary>
    public enum eSpin
    {
         Normal = 0,
         Bonus_Info = 1,   //  보너스 정보 요청
         Bonus_Result = 2,
         Respin = 3,
         FreeSpin = 4,
		RespinCenter = 5,
    }
    
    /// <summary>
    /// Changed only by spinContinue/spinNoReSpin. spinClick refuses manual spins unless this is
    /// Normal.
    /// </summary>
    public eSpin _espin = eSpin.Normal;

    /// <summary>
    /// Bet tab index recorded when a spin or game start happens. MoneyEffect uses it to pick the
    /// chip value, and the out-of-money path uses it to decide whether to offer the store.
    /// </summary>
    private int sentBetIndex;

    /// <summary>
    /// False from a non-bonus result until MPSC_STAGE_CLEAR arrives. spinContinue waits on it, and
    /// showAutoSpinList is ignored while it is false.
    /// </summary>
    private bool _isStageClear = false;

    private bool isStageClear
    {
        get
        {
            return _isStageClear;
        }
        set
        {
            this._isStageClear = value;
        }
    }
    private int _nowAutoSpinCnt;
    public tk2dTextMesh autoSpinCntTxt;
    public VegasSlotRillManager rillManager;
    private GameObject spinTimeMsgToast = null;

    private bool isSpined = false;
    private bool isAutoSpin = false;

    /// <summary>
    /// Spins played in the current free-spin run. OnExtraGameResult shows this count in the
    /// free-spin summary and then resets it to 0.
    /// </summary>
    private byte bFreeSpinedCount = 0;
    private byte bReSpinedCount = 0;

    /// <summary>
    /// Free spins newly awarded during a free-spin run, worked out in OnResResultInfo. spinNoReSpin
    /// adds them to bFreeSpin_Count and announces them.
    /// </summary>
    private byte freeSpinGet = 0;

    /// <summary>
    /// Seconds left on a saved social timer. timerMinus counts it down while OnPointTime keeps a
    /// packet for a different social index.
    /// </summary>
    private uint wTimeForSocial = 0;
    private MPSC_SL63_POINT_TIME pointTimePck = null;

    /// <summary>
    /// Newest social-info packet that could not be shown yet. Only one is kept, so a later packet
    /// replaces an earlier one.
    /// </summary>
    private MPSC_SL63_SOCIAL_INFO socialPointPrePck = null;

    /// <summary>
    /// Point-payment packet held back until OnAllAhieveOut replays it.
    /// </summary>
    private object paymentPacket = null;

    /// <summary>
    /// Chip values from MPSC_SC_BETTING_CHIPS. OnResRStatusInfo reads index 3, so it needs this
    /// array filled with at least four entries.
    /// </summary>
    private long[] n64BetChip = null;

    private VegasBonusGame vsBonusGameObj = null;

    public int moneyWheelCnt;
    #endregion Define Region

    #region Debug Region

    int changeAccountNum = 0;

    #endregion Debug Region

    #region Packet Handle Region

    /// <summary>
    /// Puts the table into its starting state from the server: action id, free-spin count, current
    /// bet and lines. It then marks the stage clear, so spinContinue runs at once instead of
    /// waiting.
    /// </summary>
    IEnumerator OnStartGame(object packet)
    {
        MPSC_SL_START_GAME pck = (packet as MPSC_SL_START_GAME);
        this.dwTableActionID = pck.dwTableActionID;

        // Goes through the property so objManager's free-spin counter is set too.
        this.bFreeSpin_Count = pck.bFreeSpinCnt;

        objManager.setBetChipCurrent(pck.nBetMoney, pck.bPayLine);

        this.sentBetIndex = objManager.betTabObjs.SelectedIndex;

        this.addUserTutoArrow();

        // Must come before spinContinue: otherwise spinContinue would start waitStageClear and
        // wait for a stage-clear packet.
        this.isStageClear = true;
        this.spinContinue();

        NetworkLock = false;
        yield break;
    }
    private long resultGainMoney = 0;
    private long tBonusMoney;
    private byte bWinningMode;
    private byte bReSpinType;

    public long lastBetMoney = 0;

    MPSC_SL63_RESULT_INFO resultInfoPck;

    public GameObject stopBt;

    /// <summary>
    /// Bankrupt packet kept by OnPacket. It is handled at the start of the next spinContinue rather
    /// than in the middle of a spin.
    /// </summary>
    private object bankrupPck;

    /// <summary>
    /// Polls once per frame until OnStageClear (or OnStartGame) sets isStageClear, then continues.
    /// It has no timeout.
    /// </summary>
    IEnumerator waitStageClear()
    {
        while (!isStageClear)
            yield return 0;
        this.spinContinue();
    }

    /// <summary>
    /// Delay before a spin. Announcement paths pass 2 or 5.5 seconds; the default is 4.
    /// </summary>
    IEnumerator spinInterval(float p_Interval = 4f)
    {
        yield return new WaitForSeconds(p_Interval);
        this.spin();
    }

    
    /// <summary>
    /// Picks the next action after a spin has fully ended. It waits for stage clear, handles any
    /// held bankrupt packet, then branches on the respin type from the last result. For either
    /// respin type, the first entry into that mode shows an announcement and delays the spin. If
    /// the mode is already active, it spins at once.
    /// </summary>
    private void spinContinue()
    {
        Debug.Log("spinContinue ");
        
        // Returns after starting the poll; waitStageClear calls back into this method once the
        // flag is set.
        if (!isStageClear)
        {
            StartCoroutine(waitStageClear());
            return;
        }
        
        // Dispatched directly, bypassing the queues and NetworkLock, and cleared so it is handled
        // only once.
        if (this.bankrupPck != null)
        {
            this.callOnePacketHandle(this.bankrupPck);
            this.bankrupPck = null;
        }

        // bReSpinType comes from the last non-bonus spin result.
        switch ((FPDefineSocialSL.ME_SL_RESPIN_TYPE)this.bReSpinType)
        {
            case FPDefineSocialSL.ME_SL_RESPIN_TYPE.RESPINE_NONE:
                this.objManager.respinBoxEff.gameObject.SetActive(false);
                this.objManager.reSpinObj.SetActive(false);
                spinNoReSpin();
                break;
			case FPDefineSocialSL.ME_SL_RESPIN_TYPE.RESPINE_CENTER: 
				isTutorialActived = false;
				if(tutoBetArrowObj != null)
				tutoBetArrowObj.SetActive (false);
				
				
				objManager.setSpinBt (5);
				objManager.setActiveGameTypeBts (false);
				// Centre respin: announcement, wait 2 s, show the centre respin, wait 2 s more,
				// then spin. Later respins in the same run spin with no delay.
				if (_espin != eSpin.RespinCenter) {
					this._espin = eSpin.RespinCenter;

					StartCoroutine (respinCenterInterval ());
					
				} else {
					
					spin ();
				}
				break;
                    
				
            case FPDefineSocialSL.ME_SL_RESPIN_TYPE.RESPINE_GROUP: 
				isTutorialActived = false;
				if(tutoBetArrowObj != null)
				tutoBetArrowObj.SetActive (false);
				
				
				objManager.setSpinBt (5);
				objManager.setActiveGameTypeBts (false);
				// Group respin uses the same 2 s announcement, but waits 5.5 s after showing the
				// group respin before spinning.
				if (_espin != eSpin.Respin) {
					this._espin = eSpin.Respin;
					
					StartCoroutine (respinGroupInterval ());
					
				} else {
					spin ();
				}
				break;
                
        }
    }
	/// <summary>
	/// Shows the respin count, waits, reveals the respin UI, then hands off to spinInterval. Each
	/// step happens in that order inside one coroutine.
	/// </summary>
	IEnumerator respinCenterInterval()
	{
		objManager.showYouHaveReSpin(bReSpin_Count);
		yield return new WaitForSeconds(2f);
		objManager.reSpinObj.SetActive(true);
		
		rillManager.showCenterRespin();
		StartCoroutine(spinInterval(2f));
	}
	IEnumerator respinGroupInterval()
	{
		objManager.showYouHaveReSpin(bReSpin_Count);
		yield return new WaitForSeconds(2f);
		objManager.reSpinObj.SetActive(true);

        rillManager.showGroupRespin();
		StartCoroutine(spinInterval(5.5f));
	}

    /// <summary>
    /// Handles the no-respin case. Free spins pending or just awarded lead to the free-spin path.
    /// Otherwise the UI goes back to normal mode, and an auto spin is started if auto is on.
    /// </summary>
    private void spinNoReSpin()
    {
        // freeSpinGet is checked as well, because new free spins can arrive while the stored count
        // has already reached 0.
        if (this.bFreeSpin_Count > 0 || freeSpinGet > 0)
        {
			isTutorialActived = false;
			if(tutoBetArrowObj != null)
			tutoBetArrowObj.SetActive (false);
			
            objManager.setSpinBt(3);
        
            objManager.freeSpinCntObj.SetActive(true);

			objManager.setActiveGameTypeBts (false);

            // First entry into free-spin mode: store the remaining count for the UI, announce the
            // full count, and spin after 2 s.
            if ((int)_espin != (int)eSpin.FreeSpin)
            {
                _espin = eSpin.FreeSpin;
                remainFreeSpinCnt = bFreeSpin_Count;

                objManager.showYouHaveFreeSpin(bFreeSpin_Count);

                StartCoroutine(spinInterval(2f));
            }
            else
            {
                // Already in free-spin mode. If the last result awarded more spins, announce just
                // the new ones, add them to the count, spin after 2 s, and clear the award so it
                // is not added twice.
                if (freeSpinGet > 0)
                {
                    objManager.showYouHaveFreeSpin(freeSpinGet);
                    // Example: 2 spins left and 3 newly awarded gives 5.
                    bFreeSpin_Count += freeSpinGet;

                    StartCoroutine(spinInterval(2f));

                    freeSpinGet = 0;
                } 
                else
                {
                    spin();
                }
                
            }
        }
        else
        {
            // No free spins left: restore the bet and game-type buttons and hide the free-spin and
            // respin counters before any auto spin.
            objManager.setActiveGameTypeBts(true);
            if (_espin != eSpin.Normal)
            {
                _espin = eSpin.Normal;
            }
            objManager.setSpinBt(0);
            objManager.betBt.SetActive(true);
            objManager.freeSpinCntObj.SetActive(false);
            objManager.reSpinObj.SetActive(false);

            // Decrements before spinning and turns auto off once the count reaches 0. Example:
            // choosing 10 while idle spins once in setAutoSpin (9 left), then once after each spin
            // down to 0, for 10 spins in total.
            if (isAutoSpin)
            {
                nowAutoSpinCnt--;

                spin();

                if (nowAutoSpinCnt <= 0)
                {
                    setAutoSpin(false);
                }
            }
        }
    }

    /// <summary>
    /// Does nothing while a spin result is still waiting for stage clear.
    /// </summary>
    public void showAutoSpinList()
    {
        if (!isStageClear)
            return;

        sndPlayer.playSound(ENUM_SOUND_ID.INGAME_BTN);

        objManager.autoSpinList.SetActive(true);
    }

    /// <summary>
    /// Gets the index from the item's name after removing "autoSpin": an item named autoSpin2 picks
    /// autoSpinCnts[2]. int.Parse throws if the rest of the name is not an integer.
    /// </summary>
    public void selectAutoSpin(tk2dUIItem p_item)
    {
        int selectIndex = int.Parse(p_item.name.Replace("autoSpin", ""));


        this.setAutoSpin(true, objManager.autoSpinCnts[selectIndex]);

        objManager.autoSpinList.SetActive(false);
        objManager.betBt.SetActive(false);
    }

    /// <summary>
    /// Turning auto on while idle (status End, with no free spins or respins pending) starts the
    /// first spin at once. Otherwise the next spinNoReSpin picks up the count.
    /// </summary>
    private void setAutoSpin(bool p_isAuto, int p_autoSpinCnt = 0)
    {
        if (p_isAuto)
        {
            isAutoSpin  = true;
            objManager.setAutoSpin(1);
            this.nowAutoSpinCnt = p_autoSpinCnt;

            // If free spins or respins are pending, spinContinue drives those first and auto spin
            // resumes only when they end.
            if (this.gameStatus == eSLGameStatus.End && this.bFreeSpin_Count == 0 && this.bReSpin_Count == 0)
            {
                this.nowAutoSpinCnt--;
                this.spin();
                if (nowAutoSpinCnt <= 0)
                {
                    setAutoSpin(false);
                }
            }
        }
        else
        {
            objManager.setAutoSpin(0);
            isAutoSpin  = false;            
        }
    }

    public void autoSpinOff()
    {
        sndPlayer.playSound(ENUM_SOUND_ID.INGAME_BTN_CANCEL);
        this.setAutoSpin(false);
    }

    /// <summary>
    /// Setter also refreshes the on-screen auto-spin count, so every decrement is shown.
    /// </summary>
    private int nowAutoSpinCnt{
        get
        {
            return this._nowAutoSpinCnt;
        }
        set
        {
            this._nowAutoSpinCnt = value;
            this.autoSpinCntTxt.text = this._nowAutoSpinCnt.ToString();
        }
    }

    /// <summary>
    /// Clears the win label and marks the game as spinning before the request coroutine starts, so
    /// handlers that wait for End defer their work.
    /// </summary>
    public void spin()
    {
        this.winchipUpdater.setLabelLongWithOrigin(0);
        this.gameStatus = eSLGameStatus.Spin;
        StartCoroutine(sendSpinPacket());
    }

    void OnDestroy()
    {
        if (this.spinTimeMsgToast != null)
            Destroy(this.spinTimeMsgToast);
    }

    /// <summary>
    /// Shows a network-condition toast if no result cancels this within 10 seconds. Any toast
    /// already showing is destroyed first.
    /// </summary>
    IEnumerator spinTimeCheck()
    {
        if (this.spinTimeMsgToast != null)
            Destroy(this.spinTimeMsgToast);
        yield return new WaitForSeconds(10.0f);
        this.spinTimeMsgToast = PopupManager.Instance.showToastMsg(StringPack.STRING_CHECK_NET_CONDITION, 10000, 1000);
    }

    /// <summary>
    /// Started by name on purpose: Unity's StopCoroutine(string) stops only coroutines started with
    /// the same string, which is how stopSpinTimeToast cancels it.
    /// </summary>
    private void startSpinTimeToast()
    {
        this.stopSpinTimeToast();
        StartCoroutine("spinTimeCheck");
    }

    /// <summary>
    /// Cancels the pending timer. A toast already on screen is told to fade; DontRequireReceiver
    /// avoids an error if it has no setFadeTime method.
    /// </summary>
    private void stopSpinTimeToast()
    {
        StopCoroutine("spinTimeCheck");
        if (this.spinTimeMsgToast != null)
            this.spinTimeMsgToast.SendMessage("setFadeTime", 0, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Builds and sends one select request for the current spin mode. It deducts the bet locally on
    /// a normal spin and starts the reels. isSpined blocks further requests until onSpinEnd clears
    /// it.
    /// </summary>
    public IEnumerator sendSpinPacket()
    {
        if (N_GData.instance.isGameQuiting)
        {
            yield break;
        }

        // Only one spin request may be outstanding; spin() calls made in the meantime do nothing.
        if (isSpined)
        {
            yield break;
        }
        
		
		
        MPCS_SL63_SELECT_REQ selectResPck = new MPCS_SL63_SELECT_REQ();
        selectResPck.HWord = FPPacketSocialSL.HPD_SL63;
        selectResPck.LWord = FPPacketSocialSL.MPCS_SL63_SELECT_REQ_TAG;


        startSpinTimeToast();

        PopupManager.Instance.hideJackpotGuide();

        // Works on a copy of the money, so nothing is spent unless the check below passes.
        long lGameMoney = GlobalData.g_lGameMoney;  //내돈 먹고 시작하게 앞에서~~

        switch (this._espin)
        {
            case eSpin.Normal:
                deleteTutoArrow();
    
                objManager.setSpinBt(1);

                this.sentBetIndex = objManager.betTabObjs.SelectedIndex;
                selectResPck.nBetMoney = (int)objManager.getBetChip();

                lastBetMoney = objManager.getBetChip();
                selectResPck.bType = (byte)Me_SL63_REQUEST.SL63_REQ_SELECT;

                // Cost is the chip value times the selected line count. Example: 1000 money, chip
                // 50 and 30 lines gives 1000 - 1500 = -500, so the spin is refused.
                lGameMoney -= objManager.getBetChip() * objManager.getSelectedLine();

                // Refusal resets the UI to idle and cancels auto spin. The store popup appears
                // only when the bet tab is not the first (index 0).
                if (lGameMoney < 0)
                {
                    Debug.LogWarning( "Error not Money");
                    this.stopSpinTimeToast();

					if(this.sentBetIndex != 0)
	                    PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_STORE_GETCHIP, PopupManager.Instance.ShowStore, false);
                    
                    this.gameStatus = eSLGameStatus.End;
                    this.nowAutoSpinCnt = 0;
                    objManager.setSpinBt(0);
                    objManager.betBt.SetActive(true);
                    this.isAutoSpin = false;
                    yield break; 
                }

                // The staked total is added to the level points and the top-UI game points before
                // the local money is lowered.
                GlobalData.g_lFPPoint += objManager.getBetChip() * objManager.getSelectedLine();
               AssignManager.Instance.gameLVTopUI.gamePoint += objManager.getBetChip() * objManager.getSelectedLine();
                this.scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
				GlobalData.SetUserGameMoney(lGameMoney);
                break;

            // Respins send no bet amount; they only count the respin and set the request type.
            case eSpin.Respin:
            case eSpin.RespinCenter:
                objManager.setSpinBt(5);
                this.bReSpinedCount++;
                selectResPck.bType = (byte)Me_SL63_REQUEST.SL63_REQ_RESPIN;
                break;

            // Each free spin reduces both the remaining counter and the property-backed count, and
            // adds to the spun counter used in the summary.
            case eSpin.FreeSpin:
                this.remainFreeSpinCnt--;

                this.bFreeSpinedCount++;
                this.bFreeSpin_Count--;

                objManager.setSpinBt(3);
                selectResPck.nBetMoney = (int)objManager.getBetChip();
                lastBetMoney = objManager.getBetChip();
                selectResPck.bType = (byte)Me_SL63_REQUEST.SL63_REQ_FREESPIN;
                break;
        }
		
        objManager.betBt.SetActive(false);
        rillManager.startRoll();
        this.scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(GlobalData.g_lTotAccount, 0.5f);
        selectResPck.bPayLine = objManager.getSelectedLine();
        selectResPck.dwTableActionID = this.dwTableActionID;
        selectResPck.wKeyIndex = 0;
        selectResPck.bRelay = 0;
        selectResPck.bPacketType = (byte)Me_SuperSocial.SC_PACKET_TYPE.SC_TCP;
		// isSpined is set only after a successful send; the early-return paths leave it false.
		NetworkManager.SendPacketToGame (selectResPck);
		isSpined = true;

        yield return 0;
    }

    /// <summary>
    /// Manual spins are ignored during auto spin and in any mode other than Normal.
    /// </summary>
    public void spinClick()
    {
        if (this.isAutoSpin)
            return;

        if ((int)_espin != (int)eSpin.Normal)
            return;

		sndPlayer.playSound(ENUM_SOUND_ID.INGAME_BTN);
        this.spin();
    }

    IEnumerator popNextInterval(float p_time)
	{
		yield return new WaitForSeconds(p_time);
	}

    /// <summary>
    /// Dispatches at most one packet from the given queue. Packets with no registered handler are
    /// dropped silently. It does not check NetworkLock.
    /// </summary>
    public void popPacketQueue(Queue<object> packetQueue)
    {
        lock (packetQueue)
        {
            object packet = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;
            if (packet != null)
            {
                System.Type t = packet.GetType();
                if (this.handlerTable.ContainsKey(t))
                {
                    StartCoroutine(this.handlerTable[t].Invoke(packet));
                }
            }
            return;
        }
    }

    /// <summary>
    /// Runs a handler straight away, skipping the queues and NetworkLock. Packets of unregistered
    /// types are ignored.
    /// </summary>
    public void callOnePacketHandle(object p_packet)
    {
        System.Type t = p_packet.GetType();
        if (this.handlerTable.ContainsKey(t))
        {
            StartCoroutine(this.handlerTable[t].Invoke(p_packet));
        }
    }
    /// <summary>
    /// Sorts an incoming packet. Achievement and extra-game results go to the achievement manager,
    /// a bankrupt packet is kept for spinContinue, and every other type joins the regular queue.
    /// </summary>
    public void OnPacket(object pck)
    {
        System.Type t = pck.GetType();

        Debug.Log("OnPacket ####### " + t.ToString());
        if (typeof(MPSC_ACHIEVE_INFO) == t)
        {
            N_AchieveManager.Instance.addAchieve(pck);
        }
        else if (typeof(MPSC_SL_EXTRAGAME_RESULT) == t)
        {
            N_AchieveManager.Instance.addAchieve(pck);
        }
        else if (typeof(MPSC_BANKRUPT) == t)
        {
            // Only the most recent bankrupt packet is kept.
            this.bankrupPck = pck;
        }
        else
        {
            { // Enqueue
                lock (packetQueue)
                    packetQueue.Enqueue(pck);
            }
        }
    }

    /// <summary>
    /// Quick packets skip OnPacket's sorting. Update serves them before the regular queue.
    /// </summary>
    public void OnQuickPacket(object pck)
    {
        lock (quickPacketQueue)
            quickPacketQueue.Enqueue(pck);
    }

    // Update is called once per frame
    void Update()
    {
        // Polled every frame, whether or not the lock is set.
        if (NetworkManager.instance)
        {
            NetworkManager.instance.PopPacket();
        }
        // At most one packet is dispatched per frame. If a quick packet was dequeued, the regular
        // queue waits until the next frame.
        if (!NetworkLock)
        {
            // quick packet queue check
            lock (quickPacketQueue)
            {
                object packet = quickPacketQueue.Count > 0 ? quickPacketQueue.Dequeue() : null;
                if (packet != null)
                {
                    Type t = packet.GetType();
                    if (this.handlerTable.ContainsKey(t))
                    {
                        Debug.Log("Quick Packet Queue Deque! " + t.Name);
                        StartCoroutine(this.handlerTable[t].Invoke(packet));
                    }
                    // Also returns when the quick packet's type has no handler, so that frame
                    // dispatches nothing.
                    return;
                }
            }

            lock (packetQueue)
            {
                object packet = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;
                if (packet != null)
                {
                    System.Type t = packet.GetType();
                    if (this.handlerTable.ContainsKey(t))
                    {
                        Debug.Log("Packet Queue Deque! " + t.Name);
                        StartCoroutine(this.handlerTable[t].Invoke(packet));
                    }
                    else
                    {
                        Debug.Log("Received Game Packet, but Not handled. " + packet.GetType().Name);
                    }
                }
            }
        }
    }
    #endregion Packet Handle Region

    /// <summary>
    /// Zero or negative amounts show no coin effect.
    /// </summary>
    public void showCointEffect(long p_gainMoney)
    {
        if (p_gainMoney <= 0)
            return;

        CPopupManager.Instance.showEarnMoneyCoinEff(p_gainMoney, 0, this.objManager.getTotalBet());
    }

	/// <summary>
	/// Plays the earn animation and count-up. It adds the earnings to the displayed playing money
	/// at once, refreshes the top menu after 1 s, and hides the label 1.5 s later.
	/// </summary>
	IEnumerator MoneyEffect(Int64 earn)
	{
        PassCoin coin = new PassCoin();
        coin.lEarn = earn;
        // Total bet is the chip at the recorded tab times 30. Example: chip 100 gives 3000.
        coin.lTotalBet = this.objManager.n64BetChip[this.sentBetIndex] * 30;
        this.scrTopMenu.CoinAnimation(coin, false);
        this.earnMoney.gameObject.SetActive(true);

        this.earnMoney.longValue = 0;
        this.earnMoney.originalValue = 0;
		earnMoney.setLabelLongTextTween(earn, 0f, 0.7f);

		GlobalData.userTotalPlayingAccount = GlobalData.userTotalPlayingAccount + earn;  //display only
		yield return new WaitForSeconds(1.0f);
		GlobalData.updateTopMenuMoney();

        yield return new WaitForSeconds(1.5f);
        this.earnMoney.gameObject.SetActive(false);
		yield return new WaitForSeconds(1.3f);
	}

    public void setEarnMoney()
    {
        
    }

    /// <summary>
    /// Counts wTimeForSocial down by one each second, forever, until stopped by name.
    /// </summary>
    IEnumerator timerMinus()
    {
        while (true)
        {
            yield return new WaitForSeconds(1.0f);
            this.wTimeForSocial--;
        }
    }


    #region 소셜 포인트 정보
    /// <summary>
    /// Tracks the social timer for one social index at a time. The first packet adopts its index.
    /// Packets for other indexes are saved and their time keeps counting down, so they can be shown
    /// later with the time that has passed.
    /// </summary>
    IEnumerator OnPointTime(object packet)
    {
        MPSC_SL63_POINT_TIME pck = (packet as MPSC_SL63_POINT_TIME);
        StopCoroutine("timerMinus");
        // -1 means no index is adopted yet; socialResultPopClose and OnResTableInfo reset it to
        // -1.
        if (this.nSocialIndex == -1)
            this.nSocialIndex = pck.nSocialIndex;

        if (this.nSocialIndex == pck.nSocialIndex)
        {
            // A saved packet for this same index means its counted-down time is more current than
            // the packet's own time.
            if (this.pointTimePck != null && pointTimePck.nSocialIndex == pck.nSocialIndex)
            {
                this.objManager.socialTimer.setTimeText((int)this.wTimeForSocial);
                Debug.Log("set before time " + pck.nSocialIndex + " Time:" + this.wTimeForSocial);
            }
            else
            {
                this.objManager.socialTimer.setTimeText((int)pck.dwTime);
                Debug.Log("set  time " + pck.nSocialIndex + " Time:" + pck.dwTime);
            }

            if (this.socialPointPrePck != null)
            {
                StartCoroutine(this.handlerTable[typeof(MPSC_SL63_SOCIAL_INFO)].Invoke(this.socialPointPrePck));
            }
            
            this.socialPointPrePck = null;
            // A saved packet for a different index stays saved and its countdown restarts.
            // Otherwise the saved packet is discarded.
            if (pointTimePck != null && pointTimePck.nSocialIndex != pck.nSocialIndex)
                StartCoroutine("timerMinus");
            else
                this.pointTimePck = null;

        }
        else
        {
			// The countdown can start before wTimeForSocial is set because timerMinus waits one
			// second before its first decrement.
			this.pointTimePck = pck;

            StartCoroutine("timerMinus");
            this.wTimeForSocial = pck.dwTime;

            Debug.Log("save time " + pck.nSocialIndex + " Time:" + this.pointTimePck);
        }


        yield break;
    }

    #endregion 소셜 포인트 정보

    #region 랭킹 정보 갱신(SeatInfo)
    /// <summary>
    /// Passes seat state straight to the user manager.
    /// </summary>
    IEnumerator OnResSeatInfo(object packet)
    {
        MPSC_SEAT_INFO pck = (packet as MPSC_SEAT_INFO);
        userInfoManager.setSeatState(pck);

        yield break;
    }
    #endregion 랭킹 정보 갱신(SeatInfo)

    #region User Info 갱신(자리에 사람 앉힘 - SitDown)
    /// <summary>
    /// Adds the seated user's data for that seat.
    /// </summary>
    IEnumerator OnResSitDown(object packet)
    {
        MPSC_SEAT_DOWN3 pck = (packet as MPSC_SEAT_DOWN3);
        this.userInfoManager.addUserInfo(pck.cSeat, pck.rSeatData, true);
        yield break;
    }
    #endregion User Info 갱신(자리에 사람 앉힘 - SitDown)


    #region Social State Info
    /// <summary>
    /// Social points are applied only for the adopted index and only while idle. Otherwise the
    /// packet is kept and replayed from OnPointTime or OnAllAhieveOut.
    /// </summary>
    IEnumerator OnSocialInfo(object packet)
    {
        MPSC_SL63_SOCIAL_INFO pck = (packet as MPSC_SL63_SOCIAL_INFO);

        if (pck.nSocialIndex == this.nSocialIndex && this.gameStatus == eSLGameStatus.End)
        {
            this.objManager.setSocialPoint(pck.n64TablePoint);

            userInfoManager.setUsersSoclaiPoint(pck.n64UserPoint);

            this.socialPointPrePck = null;
        }
        else
        {
            this.socialPointPrePck = pck;
        }
        yield break;
    }

    /// <summary>
    /// Only player-chat messages are handled; they show as an emoticon on the sender's seat. Other
    /// types are ignored.
    /// </summary>
    IEnumerator OnSysMsg(object packet)
    {
        MPBT_MSG pck = packet as MPBT_MSG;

        if (pck.bType == (byte)MPBT_MSG.Type.eB_CHAT_PLAYER)
        {
            Debug.Log("Robin Emoticon ________________________________________ : " + pck.pMsg);
            this.userInfoManager.showEmoticon(pck.cSeat, pck.pMsg);
        }

        yield break;
    }

    public void OnClickEmoticon()
    {
        sndPlayer.playSound(ENUM_SOUND_ID.INGAME_BTN);
        PopupManager.Instance.ShowEmoticon();
    }

    /// <summary>
    /// Frees the social index so a saved point-time packet can be adopted when it is replayed. If
    /// idle, it also asks for the next achievement.
    /// </summary>
    public void socialResultPopClose()
    {
        this.nSocialIndex = -1;

        if (this.pointTimePck != null)
        {
            StartCoroutine(this.handlerTable[typeof(MPSC_SL63_POINT_TIME)].Invoke(this.pointTimePck));
        }

        if (this.gameStatus == eSLGameStatus.End)
			N_AchieveManager.Instance.popNextAchieve();
    }


    /// <summary>
    /// Shows the social result only when idle and achieveQueue is empty. Otherwise it saves the
    /// packet, and OnAllAhieveOut sets End before replaying it.
    /// </summary>
    IEnumerator OnPointPayment(object packet)
    {
        MPSC_SL63_POINT_PAYMENT pck = (packet as MPSC_SL63_POINT_PAYMENT);

        if (this.gameStatus == eSLGameStatus.End && achieveQueue.Count == 0)
        {
			userInfoManager.showSocialResult(pck);
			paymentPacket = null;
        }
        else
        {
            this.paymentPacket = packet;
        }
		networkLock = false;
        yield break;
    }

    #endregion Social State Info

    private int nSocialIndex = -1;
    #region Packet Handler - MPSC_SL63_TABLE_INFO
    /// <summary>
    /// Rebuilds table state: account, seats and own-seat money. It clears the social index and
    /// leaves the game idle.
    /// </summary>
    IEnumerator OnResTableInfo(object packet)
    {
        MPSC_SL63_TABLE_INFO pck = (packet as MPSC_SL63_TABLE_INFO);
        GlobalData.userTotalAccount = pck.n64DBAccount;
        nSocialIndex = -1;
        Debug.Log("nSocialIndex OnResTableInfo " + nSocialIndex + " DBAccount = " + pck.n64DBAccount);

        // Sets the social timer's maximum to 600.
        objManager.socialTimer.maxTimeValue = 600;

        userInfoManager.addUsersInfo(pck.rSeatData);

        // Scans every seat for this user's number. A changed seat index is taken from the table.
        // If the user is not found, seat and playing money are reset to -1 and 0.
        if (GlobalData.g_bMySeat >= 0) {
            bool found = false;
            for (int i = 0; i < pck.rSeatData.Length; i++)
            {
                if (pck.rSeatData[i].nUserNo == GlobalData.g_iMyUserNo) {
                    found = true;

                    GlobalData.userTotalPlayingAccount = pck.rSeatData[i].n64InplayMoney;

                    if (GlobalData.g_bMySeat != i)
                    {
                        GlobalData.g_bMySeat = (sbyte)i;
                    }
                }
            }
            if (!found) {
                Debug.Log("myseat " + GlobalData.g_bMySeat + " is > 0 but not found in table !!!");
                GlobalData.g_bMySeat = -1;
                GlobalData.userTotalPlayingAccount = 0;
            }
        }
        else {
            GlobalData.userTotalPlayingAccount = 0;
        }
        GlobalData.updateTopMenuMoney();
		AndroidManager.Instance.sendBuyPacket();

        this.gameStatus = eSLGameStatus.End;
        this.NetworkLock = false;
		
		yield break;
	}
    #endregion Packet Handler - MPSC_SL63_TABLE_INFO

    #region Packet Handler - MPSC_SC_BettingChips
    /// <summary>
    /// Chip values are stored here for jackpot lookups and also passed to the object manager for
    /// the bet tabs.
    /// </summary>
    IEnumerator OnResBettingChips(object packet)
    {
        MPSC_SC_BETTING_CHIPS pck = (packet as MPSC_SC_BETTING_CHIPS);
        this.n64BetChip = pck.n64BetChip;
        objManager.setBetChips(pck.n64BetChip);
        this.NetworkLock = false;

        yield break;
    }
    #endregion Packet Handler - MPSC_SC_BettingChips

    #region Packet Handler - MPSC_SL63_BONUS_INFO
    /// <summary>
    /// Copies exactly 12 sums and 4 multipliers into long arrays, so the packet arrays must be at
    /// least that long. It then replaces any existing bonus game.
    /// </summary>
    IEnumerator OnBonusInfo(object packet)
    {
        MPSC_SL63_BONUS_INFO pck = (packet as MPSC_SL63_BONUS_INFO);

        long[] nWheelSumNum = new long[12];
        long[] bWheelMulNum = new long[4];

        for (int i = 0; i < 12; i++)
            nWheelSumNum[i] = pck.nWheelSumNum[i];

        for (int i = 0; i < 4; i++)
            bWheelMulNum[i] = pck.bWheelMulNum[i];
        
        AudioManager.Instance.SetSound(AudioManager.eSound.RandomGame_Bonus);

        // Only one bonus game object exists at a time.
        if (this.vsBonusGameObj != null)
        {
            Destroy( this.vsBonusGameObj.gameObject);
        }
        
        this.vsBonusGameObj = objManager.makeBonusGame();
        this.vsBonusGameObj.initBonusGame(nWheelSumNum, bWheelMulNum, this.gameObject);

        networkLock = false;
        yield break;
    }
    
    /// <summary>
    /// Sends the bonus-result request with zero bet and lines. The value is kept so the bonus
    /// branch of OnResResultInfo can show it as a coin effect.
    /// </summary>
    public void bounsGameResult(long value)
    {
        this.tBonusMoney = value;

        MPCS_SL63_SELECT_REQ selectResPck = new MPCS_SL63_SELECT_REQ();
        selectResPck.HWord = FPPacketSocialSL.HPD_SL63;
        selectResPck.LWord = FPPacketSocialSL.MPCS_SL63_SELECT_REQ_TAG;

        selectResPck.nBetMoney = 0;
        selectResPck.bPayLine = 0;
        selectResPck.bType = (byte)Me_SL63_REQUEST.SL63_REQ_BONUS_RESULT;
        selectResPck.dwTableActionID = this.dwTableActionID;
        selectResPck.wKeyIndex = 0;
        selectResPck.bRelay = 0;
        selectResPck.bPacketType = (byte)Me_SuperSocial.SC_PACKET_TYPE.SC_TCP;
		NetworkManager.SendPacketToGame (selectResPck);
    }
    #endregion Packet Handler - MPSC_SL63_BONUS_INFO

    #region Packet Handler - OnResResultInfo

    /// <summary>
    /// 스핀 결과 처리 코루틴
    /// </summary>
    /// <param name="packet">스핀 결과 패킷 정보</param>
    /// <returns></returns>
    IEnumerator OnResResultInfo(object packet)
    {
        stopSpinTimeToast();
		
		// Counts results and plays the level animation every gameResultShowCnt results, then
		// restarts the count.
		AssignManager.Instance.gameLVTopUI.gameResultCnt++;
		if(AssignManager.Instance.gameLVTopUI.gameResultCnt >= AssignManager.Instance.gameLVTopUI.gameResultShowCnt)
		{
			AssignManager.Instance.gameLVTopUI.showAni();
			
			AssignManager.Instance.gameLVTopUI.gameResultCnt = 0;
		}

		freeSpinGet = 0;
        MPSC_SL63_RESULT_INFO pck = packet as MPSC_SL63_RESULT_INFO;
        // A bonus wrap-up result ends the bonus game and shows the stored bonus win. It returns
        // without storing counts or clearing NetworkLock.
        if (pck.bBonusResult > 0)
        {
            this.isBonus = false;
            if (this.vsBonusGameObj != null)
            {
                Destroy( this.vsBonusGameObj.gameObject);
            }
            this.showCointEffect(this.tBonusMoney);
            this.tBonusMoney = 0;
            rillManager.showScatter();
            yield break;
        }
        else
        {
            this.resultInfoPck = pck;
            this.resultGainMoney = pck.n64GainMoney;
            
            // New awards are the server count minus the local count. The local count was already
            // lowered in sendSpinPacket. Example: 2 left locally and 5 from the server gives 3
            // awarded.
            this.freeSpinGet = (byte)(pck.bFreeSpin_Count - this.bFreeSpin_Count);

            // If no free spins were running locally, the server count is taken directly and
            // nothing is counted as newly awarded. spinNoReSpin's first-entry path then announces
            // the full count.
            if (this.bFreeSpin_Count <= 0)
            {
                this.freeSpinGet = 0;
                this.bFreeSpin_Count = pck.bFreeSpin_Count;
            }

            // spinContinue will wait until MPSC_STAGE_CLEAR sets this back.
            this.isStageClear = false;
            this.bReSpin_Count = pck.bReSpin_Count;
            this.bReSpinType = pck.bReSpinType;
            this.isBonus = pck.bBonus == 0 ? false : true;

            this.rillManager.setResult(pck);
            this.dwTableActionID = pck.dwTableActionID;

            Debug.Log("bFreeSpin_Count " + this.bFreeSpin_Count);
            Debug.Log("bReSpin_Count " + this.bReSpin_Count);
        }
        this.NetworkLock = false;
        yield break;

    }
    #endregion Packet Handler - OnResResultInfo

    public void clickSkip()
    {
        this.rillManager.skip();
    }

    public void clickStopBt()
    {
        objManager.setSpinBt(4);
        rillManager.rillStop();
    }



    /// <summary>
    /// Runs after the reels finish. It may queue a time-bonus request, clears isSpined so the next
    /// request can go out, then either asks for bonus info or starts draining achievements.
    /// </summary>
    public void onSpinEnd() {
        
        // Once the "timebonus" key exists in PlayerPrefs, no further requests are made.
        if(!PlayerPrefs.HasKey("timebonus"))
        {
            AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create().SetController("/TimeBonus").SetParam(delegate(MGASClient.MGASElement el)
            {
                // The parameter callback returns false and adds nothing when there is no user
                // number or login token.
                if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
                    return false;

                el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken).AddURiParam(0);
                return true;
            }).SetCallback(ApiTimeBonusCallback));
        }


        if (resultGainMoney > 0)
        {
            QuestManager.Instance.CheckCompleteQuest(87, 1);
        }
        AssignManager.Instance.gameLVTopUI.updateGage();
        this.scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
        objManager.setSpinBt(1);
        isSpined = false;
        // A bonus result skips achievements for now; showBonusGame sends the bonus-info request
        // instead.
        if (this.isBonus)
        {
            this.showBonusGame();
        }
        else
        {
            N_AchieveManager.Instance.totalBet = objManager.getTotalBet();
            N_AchieveManager.Instance.popNextAchieve();
        }
    }


    /// <summary>
    /// Same request shape as bounsGameResult, but of the bonus-info type. The reply is handled by
    /// OnBonusInfo.
    /// </summary>
    private void showBonusGame()
    {
        MPCS_SL63_SELECT_REQ selectResPck = new MPCS_SL63_SELECT_REQ();
        selectResPck.HWord = FPPacketSocialSL.HPD_SL63;
        selectResPck.LWord = FPPacketSocialSL.MPCS_SL63_SELECT_REQ_TAG;

        selectResPck.nBetMoney = 0;
        selectResPck.bPayLine = 0;
        selectResPck.bType = (byte)Me_SL63_REQUEST.SL63_REQ_BONUS_INFO;
        selectResPck.dwTableActionID = this.dwTableActionID;
        selectResPck.wKeyIndex = 0;
        selectResPck.bRelay = 0;
        selectResPck.bPacketType = (byte)Me_SuperSocial.SC_PACKET_TYPE.SC_TCP;
		NetworkManager.SendPacketToGame (selectResPck);
        NetworkLock = false;
    }


    // 타임보너스 API Callback
    void ApiTimeBonusCallback(MGASClient.RESULT result, string text)
    {
        // Only a successful call is parsed. A null parse result is ignored.
        if (result == MGASClient.RESULT.SUCCESS)
        {
            Debug.Log(string.Format("CBApiTimeBonusCollect => {0}", text));

            // Json Parsing
            SimpleJSON.JSONNode jsonNode = SimpleJSON.JSON.Parse(text);
            if (jsonNode == null)
                return;


            Debug.Log("VegasSlotManager::ReceiveApi Node:" + jsonNode.ToString());



            switch (jsonNode["Result"]["PROC_STAT"].Value)
            {
                case "00":     //Success
                    {
                        // Checked again in the callback, so a bonus that was stored while the
                        // request was in flight is not registered twice.
                        if(PlayerPrefs.HasKey("timebonus"))
                        return;

                        int bonusType = jsonNode["List"]["BONUS_TYPE"].AsInt;
                        int remainSeconds = jsonNode["List"]["REMAIN_SECOND"].AsInt;

                        GameManager.Instance.RegisterTimeBonus(bonusType, remainSeconds);
                    }
                    break;
                case "21":     //토큰(USN) 확인 불가. 토큰 인증 오류
                    break;
                case "22":     //계정 중복 체크
                    break;
                case "23":     //지급조건에 만족하지 않았습니다
                    break;
            }
        }
        else
        {
            FailedCBApiTimeBonus();
        }
    }

    // 타임보너스 API 실패 처리
    void FailedCBApiTimeBonus()
    {
        Debug.Log("FailedCBApiTimeBonusInfo");
    }



    #region OnCloseInfo
    /// <summary>
    /// Keeps both the client and server totals for the top-money update, goes back to the lobby,
    /// and stops every coroutine on this component.
    /// </summary>
    IEnumerator OnCloseInfo(object packet)
    {
        MPSC_CONNECT_CLOSE_RES pck = (packet as MPSC_CONNECT_CLOSE_RES);
        GlobalData.tGAccountMoney = GlobalData.g_lTotAccount;
        GlobalData.tSTAccountMoney = pck.n64TotalAccount;

        GlobalData.updateTopMoneyWithServerTotal();

        NetworkManager.instance.OnGotoCasinoLobby();
        this.StopAllCoroutines();

        yield break;
    }
    #endregion OnCloseInfo

    #region OnResBankrupt
    /// <summary>
    /// Shows the bankrupt and offer popups, then waits two seconds before accepting the next
    /// packet.
    /// </summary>
    IEnumerator OnResBankrupt(object packet)
    {
        MPSC_BANKRUPT pck = (packet as MPSC_BANKRUPT);
        
        Debug.Log("OnResBankrupt dwBankruptSeatMark:" + pck.dwBankruptSeatMark);

		PopupManager.Instance.ShowBankup();
		PopupManager.Instance.ShowOffer ();
        yield return new WaitForSeconds(2.0f);

        NetworkLock = false;
        yield break;
    }
    #endregion OnResBankrupt

    #region OnResRStatusInfo
    /// <summary>
    /// Only jackpot status is handled. NetworkLock is cleared for every status type.
    /// </summary>
    IEnumerator OnResRStatusInfo(object packet)
    {
        MPSC_R_STATUS_INFO pck = (packet as MPSC_R_STATUS_INFO);
        if (pck.bType == (byte)Me_Gameshared.R_STATUS_JACKPOT)
        {
            AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().OnJackpotRenew(pck.n64Data);
            // The guide is set up once for the life of this component, using chip index 3 and the
            // tab that is currently selected.
            if (!this.isJackpotGuideShow)
            {
                PopupManager.Instance.initJackpotGuide(0, null, pck.n64Data, n64BetChip[3], this.n64BetChip);
                PopupManager.Instance.setJackPotGuideMyPos(objManager.betTabObjs.SelectedIndex);
                isJackpotGuideShow = true;
            }

            this.JackpotMoney = pck.n64Data;
        }
        NetworkLock = false;
        yield break;
    }

    private bool isJackpotGuideShow = false;
    private long jackpotMoney = 0;
    private GameObject msgPop;
    private bool isLockCheck = false;
    public long JackpotMoney
    {
        get { return jackpotMoney; }
        set { jackpotMoney = value; }
    }


    #endregion OnResRStatusInfo

    /// <summary>
    /// 스핀 동작 및 보상 연출 종료후 SLOT 서버로부터 최종 결과 정보가 왔을때 처리하는 함수
    /// </summary>
    /// <param name="packet">패킷 정보</param>
    /// <returns></returns>
    IEnumerator OnStageClear(object packet)
    {
        MPSC_STAGE_CLEAR pck = (packet as MPSC_STAGE_CLEAR);
        // Releases waitStageClear, or lets the next spinContinue go ahead. NetworkLock is left as
        // it is.
        isStageClear = true;
        yield break;
    }

    /// <summary>
    /// OnPacket sends this type to the achievement manager instead of the regular queue. A bType of
    /// 3 shows the respin summary; any other value shows the free-spin summary. Each path resets
    /// only its own spun counter.
    /// </summary>
    IEnumerator OnExtraGameResult(object packet)
    {
        MPSC_SL_EXTRAGAME_RESULT pck = (packet as MPSC_SL_EXTRAGAME_RESULT);

        if (pck.bType == 3)
        {
            objManager.showReSpinResult(bReSpinedCount, pck.n64TotalEarnMoney, freeSpinResultClose);
            this.bReSpinedCount = 0;
        }
        else
        {
            objManager.showFreeSpinResult(bFreeSpinedCount, pck.n64TotalEarnMoney, freeSpinResultClose);
            this.bFreeSpinedCount = 0;
        }
        NetworkLock = false;
        yield break;
    }


    /// <summary>
    /// Closing a summary checks the user's level against the level required for this game type,
    /// once. If the level is too low, an exit popup appears and achievements stay paused. Otherwise
    /// the check is marked done and the next achievement is requested.
    /// </summary>
    public void freeSpinResultClose()
    {
        if(!isLockCheck)
        {
            foreach(SimpleJSON.JSONNode node in N_GData.instance.gameOpenConditionByUserLv)
            {
                if(node["gameType"].AsInt == LobbyManager.Instance.bGameType)
                {
                    if(GlobalData.g_bLevel < node["usrLv"].AsInt)
                    {
                        // The check is not marked done on this path, so it runs again the next
                        // time a summary closes.
                        msgPop = PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.STRING_EVENT_OUT_MSG, node["usrLv"].Value), onEventOutMsgClose, false); 
                        return;
                    }
                    break;
                }
            }
            // Also set when no entry matches the game type, so the loop is not repeated.
            isLockCheck = true;
        }
        N_AchieveManager.Instance.popNextAchieve();
    }

    /// <summary>
    /// Removes the level popup and leaves for the lobby, stopping this component's coroutines.
    /// </summary>
    public void onEventOutMsgClose()
    {
        Destroy(msgPop);
        NetworkManager.instance.OnGotoCasinoLobby();
        StopAllCoroutines();
    }



    /// <summary>
    /// Static, so once shown, the arrow is not shown again by any instance until something resets
    /// this flag.
    /// </summary>
    public static bool isTutorialActived = false;
    public GameObject tutoBetArrowObj;

    /// <summary>
    /// Shows the bet arrow only when the user has no game points, it is not already active, and the
    /// arrow still exists.
    /// </summary>
    public void addUserTutoArrow()
    {
        if(AssignManager.Instance.gameLVTopUI.gamePoint > 0)
            return;

        if(isTutorialActived)
            return;

        if(this.tutoBetArrowObj == null)
            return;

        isTutorialActived = true;
        tutoBetArrowObj.SetActive(true);
    }

    /// <summary>
    /// Destroys the arrow for good on the first normal spin; later calls do nothing.
    /// </summary>
    public void deleteTutoArrow()
    {
        if (this.tutoBetArrowObj != null)
        {
            Destroy(this.tutoBetArrowObj);
            this.tutoBetArrowObj = null;
        }
    }

    /// <summary>
    /// Runs when the achievement manager has nothing left to show. It refreshes the bet UI, then
    /// either asks for the next achievement, replays a held payment, or finishes the spin.
    /// </summary>
    public void OnAllAhieveOut()
    {

		objManager.setBetListLock();
        objManager.setAutoSpinListLabel();
		
        if (N_AchieveManager.Instance.achieveCnt > 0)
		{
			N_AchieveManager.Instance.popNextAchieve();
		}
		else if(this.paymentPacket != null)
		{
			// OnPointPayment shows the result only while status is End, so End must be set before
			// the replay.
			gameStatus = eSLGameStatus.End;
			
			callOnePacketHandle(this.paymentPacket);
		}
		else
		{
            // Finishing path: go idle, apply any held social info, show the last win, then choose
            // the next spin.
            gameStatus = eSLGameStatus.End;

            if (this.socialPointPrePck != null)
            {
                StartCoroutine(this.handlerTable[typeof(MPSC_SL63_SOCIAL_INFO)].Invoke(this.socialPointPrePck));
            }

            this.socialPointPrePck = null;
            this.winchipUpdater.setLabelLongWithOrigin(this.resultGainMoney);
			
			this.spinContinue();
		}
    }

    /// <summary>
    /// Packets the achievement manager did not consume go to their normal handler straight away.
    /// </summary>
    public void OnUnHandleAhieveOut(object pck)
    {
        callOnePacketHandle (pck);
    }
}
