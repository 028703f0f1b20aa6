/*
 * Runs one slot table scene: it takes server packets in, hands each to a coroutine handler picked
 * by packet type, and builds and queues the spin requests started by the player, auto-spin or free
 * spins. OnPacket and OnQuickPacket buffer incoming packets, with achievement, some extra-game and
 * bankrupt packets routed elsewhere. Each frame, Update pumps NetworkManager, sends at most one
 * queued outgoing packet once sending is allowed, and then, unless NetworkLock is set, starts the
 * handler for one quick packet or else one normal packet. A spin runs from spin through
 * sendSpinPacket, OnResResultInfo, onSpinEnd and the achievement popups to OnAllAhieveOut or
 * popNextAchieveQueue, and ends in spinContinue, which picks the next free, normal or auto spin.
 * Shared flags (isSpined, isStageClear, gameStatus, _espin) gate each step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Spine;
using Spine.Unity;
using SimpleJSON;


public class PandaSlotManager : MonoBehaviour
{
    /// <summary>
    /// Keyed by exact runtime type, because lookups use packet.GetType(), so a subclass of a
    /// registered packet type finds no handler. InitHandlerTable fills it in Start.
    /// </summary>
    private Dictionary<Type, PacketHandler> handlerTable;
    /// <summary>
    /// Ordinary incoming packets, handled one per frame by Update, and only when the quick queue is
    /// empty and NetworkLock is off. 64 is only the starting capacity.
    /// </summary>
    private Queue<object> packetQueue = new Queue<object>(64);
    /// <summary>
    /// Packets from OnQuickPacket, which Update handles ahead of packetQueue.
    /// </summary>
    private Queue<object> quickPacketQueue = new Queue<object>(64);
    /// <summary>
    /// popNextAchieveQueue handles one entry per call, and OnPointPayment defers a payment while
    /// this queue is not empty.
    /// </summary>
    private Queue<object> achieveQueue = new Queue<object>(64);
    /// <summary>
    /// Outgoing requests; Update sends one per frame, and only while isCanSendPacket is true.
    /// </summary>
    private Queue<HS_PK_HEADER> sendPacketQueue = new Queue<HS_PK_HEADER>(64);

    /// <summary>
    /// Set to false once a spin request is queued and back to true when its result arrives. A
    /// repeated start-game packet that arrives while it is false triggers a reconnect.
    /// </summary>
    private bool isResultRecived = true;
    /// <summary>
    /// Handlers are coroutines so that one can wait before finishing, as OnResBankrupt does for 2
    /// seconds.
    /// </summary>
    private delegate IEnumerator PacketHandler(object packet);

    /// <summary>
    /// While true, Update still sends outgoing packets but starts no incoming handlers. Most
    /// handlers set it back to false when they finish.
    /// </summary>
    private bool networkLock;

    private PandaSlotObjManager objManager;
    private PandaSlotUserManager userInfoManager;
    public PandaSlotRillManager rillManager;

    public N_UITKTextNumUpdater winchipUpdater;
    public N_UITKTextNumUpdater totalWinchipUpdater;
    public PandaSlotBonusGame bonusGame;

    private PanelTopUIMenu scrTopMenu;
    public GameObject nguiTopAnchor;

    public MPSC_SL_OPTION_INFO slotOptionInfo;


    /// <summary>
    /// Starts as End. spin sets it to Spin, and the table-info, payment and achievement paths set
    /// it back to End. Social info and payments are applied at once only while it is End.
    /// </summary>
    private eSLGameStatus gameStatus = eSLGameStatus.End;

    /// <summary>
    /// Used only to number the OnResChangeAccount log lines.
    /// </summary>
    private int changeAccountNum;
    public uint dwTableActionID;

    /// <summary>
    /// -1 means no social round has been adopted yet. OnPointTime adopts the first index it sees,
    /// and OnResTableInfo and socialResultPopClose reset it.
    /// </summary>
    private int nSocialIndex = -1;

    /// <summary>
    /// Backing field for bFreeSpin_Count, whose setter also copies the value to objManager.
    /// </summary>
    private byte _bFreeSpin_Count;

    /// <summary>
    /// Chooses the branch in sendSpinPacket: Normal charges the bet, FreeSpin uses up one free
    /// spin, and retry charges the retry price.
    /// </summary>
    public enum eSpin
    {
        Normal,
        FreeSpin,
        retry
    }

    // Sound list indexes of the bonus game's end voices; they follow the last screen sound (SND.EagleScene, 25)
    public enum SOUND_TYPE
    {
        VOICE_BONUS_FAIL = 26,
        VOICE_BONUS_PERFECT,
    }

    public eSpin _espin;

    /// <summary>
    /// Bet tab index taken at start and on every normal spin. When money runs short, the store
    /// popup is offered only if this is not 0.
    /// </summary>
    private int sentBetIndex;

    public byte bBonusStep;

    /// <summary>
    /// Set by the first OnStartGame. Later start packets only reopen sending and may reconnect.
    /// </summary>
    private bool isInited;

    /// <summary>
    /// Free spins used in the current run. It is shown in the free-spin result popup and then reset
    /// to 0.
    /// </summary>
    private byte bFreeSpinedCount;
    private byte bReSpinedCount;

    /// <summary>
    /// Per-line bet for the next request. A normal spin charges this times the number of selected
    /// lines.
    /// </summary>
    private long spinBetMoney;
    /// <summary>
    /// Free spins newly awarded by the last result, worked out by setFreeSpinGet and added into
    /// bFreeSpin_Count by showScatterInterval.
    /// </summary>
    private byte freeSpinGet;

    public bool isBonusGameResult;

    /// <summary>
    /// True from OnStartGame until OnGameServerDisConnected. Outgoing packets wait in their queue
    /// while it is false.
    /// </summary>
    private bool isCanSendPacket;

    /// <summary>
    /// Seconds left on a saved social timer; timerMinus takes one off each second.
    /// </summary>
    private ushort wTimeForSocial;

    /// <summary>
    /// Social info held back because its index differed or a spin was in progress. It is replayed
    /// through its handler once play is idle.
    /// </summary>
    private MPSC_SL81_SOCIAL_INFO socialPointPrePck;
    /// <summary>
    /// Point payment held back by OnPointPayment and replayed by popNextAchieveQueue or
    /// OnAllAhieveOut.
    /// </summary>
    private object paymentPacket;

    public long lastBetMoney;

    /// <summary>
    /// OnPacket keeps the bankrupt packet here instead of queueing it, and spinContinue handles it
    /// at the next continuation.
    /// </summary>
    private object bankrupPck;

    /// <summary>
    /// Level-lock popup, destroyed by onEventOutMsgClose.
    /// </summary>
    private GameObject msgPop;
    /// <summary>
    /// Set once the level-lock check has passed, so the result-close methods skip the check
    /// afterwards.
    /// </summary>
    private bool isLockCheck;

    private bool NetworkLock
    {
        get { return networkLock; }
        set
        {
            networkLock = value;
        }
    }

    /// <summary>
    /// Static, so it stays set across instances; Awake assigns it.
    /// </summary>
    public static N_SoundPlayer sndPlayer = null;

    //---------------------- Unity Frameworks --------------------------------
    private void InitHandlerTable()
    {
        if (handlerTable != null) return;

        handlerTable = new Dictionary<Type, PacketHandler>();

        handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT), new PacketHandler(OnResChangeAccount));
        handlerTable.Add(typeof(MPSC_SL81_START_GAME), new PacketHandler(OnStartGame));
        handlerTable.Add(typeof(MPSC_SL81_TABLE_INFO), new PacketHandler(OnResTableInfo));
        handlerTable.Add(typeof(MPSC_SC_BETTING_CHIPS), new PacketHandler(OnResBettingChips));
        handlerTable.Add(typeof(MPSC_SL81_RESULT_INFO), new PacketHandler(OnResResultInfo));
        handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES), new PacketHandler(OnCloseInfo));

        handlerTable.Add(typeof(MPSC_BANKRUPT), new PacketHandler(OnResBankrupt));
        handlerTable.Add(typeof(MPSC_R_STATUS_INFO), new PacketHandler(OnResRStatusInfo));

        handlerTable.Add(typeof(MPSC_STAGE_CLEAR), new PacketHandler(OnStageClear));

        handlerTable.Add(typeof(MPSC_SL81_POINT_TIME), new PacketHandler(OnPointTime));
        handlerTable.Add(typeof(MPSC_SEAT_INFO), new PacketHandler(OnResSeatInfo));
        handlerTable.Add(typeof(MPSC_SEAT_DOWN3), new PacketHandler(OnResSitDown));
        handlerTable.Add(typeof(MPSC_SL81_SOCIAL_INFO), new PacketHandler(OnSocialInfo));
        handlerTable.Add(typeof(MPBT_MSG), new PacketHandler(OnSysMsg));
        handlerTable.Add(typeof(MPSC_SL81_POINT_PAYMENT), new PacketHandler(OnPointPayment));
        handlerTable.Add(typeof(MPSC_SL81_EXTRAGAME_RESULT), new PacketHandler(OnExtraGameResult));
        handlerTable.Add(typeof(MPSC_SL81_BONUS_RESULT), new PacketHandler(OnBonusGameResult));
		handlerTable.Add(typeof(MPSC_QUEST_COMPLETE), new PacketHandler(OnResQuestComplete));
        handlerTable.Add(typeof(MPSC_SL_OPTION_INFO), new PacketHandler(OnUserLevelLimit));
    }
    private void Awake()
    {
        // Caches the local user number, which OnResTableInfo matches against seat data.
        GlobalData.g_iMyUserNo = DataHelper.Instance().Find<UserNo>().userNo;

        objManager = GetComponent<PandaSlotObjManager>();
        // FindObjectOfType returns null if no such object is active, and later calls would then
        // fail.
        userInfoManager = FindObjectOfType<PandaSlotUserManager>();
        rillManager = FindObjectOfType<PandaSlotRillManager>();

        sndPlayer = FindObjectOfType<N_SoundPlayer>();

        N_Utils.is4x3Resolution();
    }

    private void Start()
    {
        Time.timeScale = 1f;
        AudioManager.Instance.SetBGM(3, false);

        SceneManager.Instance.SetSceneObject(gameObject);

        // Start runs before the first Update, so the table is filled before any queued packet is
        // handled.
        InitHandlerTable();

        N_AchieveManager.Instance.initAchieveManager();
        // Achievement popups report back through OnAllAhieveOut, and packets they do not handle
        // come back through OnUnHandleAhieveOut.
        N_AchieveManager.Instance.achieveAllOutCallBack = OnAllAhieveOut;
        N_AchieveManager.Instance.unHandleAchieveOutCallBack = OnUnHandleAhieveOut;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // The shared top menu is reparented under this scene's anchor before it is initialised.
        AssignManager.Instance.goPanelTopMenu.transform.parent = nguiTopAnchor.transform;
        scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
        scrTopMenu.Init(gameObject);

        PopupManager.Instance.ClearLoading();
    }
    /// <summary>
    /// Stores the option info and refreshes the bet-list lock and auto-spin labels. It does not
    /// clear NetworkLock.
    /// </summary>
    private IEnumerator OnUserLevelLimit(object packet)
    {
        slotOptionInfo = packet as MPSC_SL_OPTION_INFO;

        objManager.setBetListLock();
        objManager.setAutoSpinListLabel();
        yield break;
    }
    /// <summary>
    /// Adds the packet's amounts to the global totals as deltas, not absolute values, then
    /// refreshes the top-menu money.
    /// </summary>
    private IEnumerator OnResChangeAccount(object packet)
    {
        MPSC_CHANGE_ACCOUNT pck = packet as MPSC_CHANGE_ACCOUNT;

        GlobalData.userTotalAccount += pck.n64DBAccount;
        GlobalData.userTotalPlayingAccount += pck.n64InplayMoney;
        GlobalData.updateTopMenuMoney();

        // Post-increment, so the first log line is numbered 0.
        Debug.Log(changeAccountNum++ + " OnResChangeAccount " + pck.n64DBAccount + " " + pck.n64InplayMoney);

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Every write, including ++ and --, also updates objManager.freeSpinCnt. For example, the
    /// decrement in sendSpinPacket from 5 writes 4 to both.
    /// </summary>
    public byte bFreeSpin_Count
    {
        get { return _bFreeSpin_Count;}
        set { _bFreeSpin_Count = value; objManager.freeSpinCnt = bFreeSpin_Count; }
    }

    private bool _isStageClear = false;

    /// <summary>
    /// Set to false when a result arrives and to true by the stage-clear packet. spinContinue and
    /// showAutoSpinList wait on it.
    /// </summary>
    private bool isStageClear
    {
        get { return _isStageClear; }
        set
        {
            _isStageClear = value;
        }
    }
    /// <summary>
    /// Every start packet reopens sending, but only the first one initialises the table state and
    /// starts play.
    /// </summary>
    private IEnumerator OnStartGame(object packet)
    {
        MPSC_SL81_START_GAME pck = packet as MPSC_SL81_START_GAME;

        // A start packet after initialisation while a spin result is still pending means the game
        // was restarted, so a reconnect is requested.
        if (!isResultRecived && isInited)
        {
            NetworkManager.instance.tryConnectToNowGame(true);
        }
        isCanSendPacket = true;

        if (isInited)
            yield break;

        // The action ID from here is echoed in every spin request until a result replaces it.
        dwTableActionID = pck.dwTableActionID;
        bFreeSpin_Count = pck.bFreeSpinCnt;

        objManager.setBetChipCurrent(pck.dwBetMoney);

        sentBetIndex = objManager.betTabObjs.SelectedIndex;
        isInited = true;

        addUserTutoArrow();

        Debug.Log("OnStartGame bFreeSpin_Count "+bFreeSpin_Count);

        // Forced true so the first spinContinue goes ahead without waiting for a stage-clear
        // packet.
        isStageClear = true;


        // spinContinue chooses between free and normal play itself, based on bFreeSpin_Count.
        if (bFreeSpin_Count > 0)
        {
            spinContinue();
        }
        else
        {
            spinContinue();
        }

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// yield return 0 waits one frame, so this checks once per frame until the stage clears.
    /// </summary>
    private IEnumerator waitStageClear()
    {
        while (!isStageClear)
        {
            yield return 0;
        }
        spinContinue();
    }

    /// <summary>
    /// The 4-second wait gives the free-spin announcement time before the spin. The bet is read
    /// after the wait.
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
    /// Moves spinContinue to the next frame.
    /// </summary>
    private IEnumerator spinContinueInterval()
    {
        yield return 0;
        spinContinue();
    }

    /// <summary>
    /// Central step after a spin. It does nothing while the bonus game runs, waits for the stage to
    /// clear, handles any held bankrupt packet, then follows either the free-spin path or the
    /// normal path.
    /// </summary>
    private void spinContinue()
    {
        Debug.Log("spinContinue ");
        if(rillManager.comboMaker.isNowBonusGame)
        {
            return;
        }
        if (!isStageClear)
        {
            StartCoroutine(waitStageClear());
            return;
        }

        if (bankrupPck != null)
        {
            // Cleared after dispatch so the held bankrupt packet is handled only once.
            callOnePacketHandle(bankrupPck);
            bankrupPck = null;
        }

        // The free path is taken while spins remain or while newly awarded spins have not yet been
        // added.
        if (bFreeSpin_Count > 0 || freeSpinGet > 0)
        {
            isTutorialActived = false;
            if (tutoBetArrowObj  != null)
            {
                tutoBetArrowObj.SetActive(false);
            }
            
            objManager.closeTabs();
            objManager.betBt.SetActive(false);

            // Entering free-spin mode only switches the UI and does not spin on this call.
            if (_espin != eSpin.FreeSpin)
            {
                _espin = eSpin.FreeSpin;
                objManager.changeToUIMode(true, bFreeSpin_Count);
            }
            else
            {
                // Newly awarded spins during a free run go through showScatterInterval, which adds
                // them and spins after its delays.
                if (freeSpinGet > 0)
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
        else
        {
            addUserTutoArrow();

            objManager.setSpinBt(0);
            // Returning to normal mode likewise only switches the UI. Otherwise auto-spin decides
            // whether to spin again or to re-enable the bet button.
            if (_espin != eSpin.Normal)
            {
                _espin = eSpin.Normal;
                objManager.changeToUIMode(false, 0);
            }
            else
            {
                checkAutoSpin();
            }
        }
        
        objManager.setLineBetLabels(-1);


    }

    /// <summary>
    /// Plays the looping scatter animation, waits 2 s, announces the award, adds it to the count,
    /// then starts the 4-second delayed spin. For example, 3 left plus 5 awarded gives 8.
    /// </summary>
    private IEnumerator showScatterInterval()
    {
        pandaAni.state.SetAnimation(0, "freespin_3loop", true);

        yield return new WaitForSeconds(2f);

        objManager.showYouHaveFreeSpin(freeSpinGet);

        bFreeSpin_Count += freeSpinGet;
        StartCoroutine(spinInterval());
        
        // Safe to clear after starting spinInterval, because that coroutine does not read
        // freeSpinGet.
        freeSpinGet = 0;
    }

    public SkeletonAnimation pandaAni;



    private GameObject spinTimeMsgToast;
    /// <summary>
    /// The count is reduced before each spin, and auto mode ends after the spin that brings it to
    /// 0. With 10 selected, setAutoSpin spins with 9 left, and nine more calls here spin down to 0:
    /// 10 spins in all.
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
                setAutoSpin(false, 0);
            }
        }
        else
        {
            objManager.betBt.SetActive(true);
        }
    }

    /// <summary>
    /// Ignored until the stage has cleared.
    /// </summary>
    public void showAutoSpinList()
    {
        if (!isStageClear)
        {
            return;
        }
        sndPlayer.playSound(16);

        objManager.autoSpinList.SetActive(true);

    }

    public void selectAutoSpin(tk2dUIItem p_item)
    {
        // Item names have the form "autoSpin" followed by an index into autoSpinCnts, so
        // "autoSpin2" selects entry 2. A suffix that is not a number makes int.Parse throw.
        int selectIndex = int.Parse(p_item.name.Replace("autoSpin", string.Empty));
        setAutoSpin(true,objManager.autoSpinCnts[selectIndex]);
        objManager.autoSpinList.SetActive(false);
    }

    /// <summary>
    /// Turning auto-spin on stores the count. Turning it off zeroes the count and the button state.
    /// </summary>
    private void setAutoSpin(bool p_isAuto, int p_autoSpinCnt = 0)
    {
        if (p_isAuto)
        {
            isAutoSpin = true;
            objManager.setAutoSpin(1);
            nowAutoSpinCnt = p_autoSpinCnt;

            // Spins at once only when idle and not in free spins; otherwise the next checkAutoSpin
            // uses the stored count.
            if (gameStatus == eSLGameStatus.End && bFreeSpin_Count == 0)
            {
                objManager.betBt.SetActive(false);
                nowAutoSpinCnt--;

                spinBetMoney = objManager.getBetChip();
                spin();
                if (nowAutoSpinCnt <= 0)
                {
                    setAutoSpin(false, 0);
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
        sndPlayer.playSound(16);
        setAutoSpin(false);
    }

    private int _nowAutoSpinCnt;

    public tk2dTextMesh autoSpinCntTxt;

    /// <summary>
    /// Each write also updates the counter label.
    /// </summary>
    private int nowAutoSpinCnt
    {
        get { return _nowAutoSpinCnt; }
        set { _nowAutoSpinCnt = value; autoSpinCntTxt.text = _nowAutoSpinCnt.ToString(); }
    }
    /// <summary>
    /// Clears the win label and marks the status as Spin even if a request is already out. isSpined
    /// then stops a second request.
    /// </summary>
    public void spin()
    {
        winchipUpdater.setLabelLongWithOrigin(0);

        gameStatus = eSLGameStatus.Spin;

        if (isSpined)
            return;

        StartCoroutine(sendSpinPacket());
    }

    private bool isAutoSpin;

    private void OnDestroy()
    {
        if (spinTimeMsgToast != null)
        {
            Destroy(spinTimeMsgToast);
        }
    }
    /// <summary>
    /// Shows the network-condition toast if 10 s pass with no result. Any earlier toast is
    /// destroyed first.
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

    public void startSpinTimeToast()
    {
        stopSpinTimeToast();

        // Started by name so that StopCoroutine with the same name can cancel it; stopping first
        // leaves only one timer running.
        StartCoroutine("spinTimeCheck");
    }

    /// <summary>
    /// Cancels the pending timer and sends a fade time of 0 to any toast already shown.
    /// </summary>
    private void stopSpinTimeToast()
    {
        StopCoroutine("spinTimeCheck");
        if (spinTimeMsgToast != null)
        {
            spinTimeMsgToast.SendMessage("setFadeTime", 0, SendMessageOptions.DontRequireReceiver);
        }
    }
    /// <summary>
    /// Switches to retry mode and clears the retry-popup flag before requesting, so
    /// socialResultPopClose can pop achievements again.
    /// </summary>
    public void RetrySpin()
    {
        Debug.LogWarning("RetrySpi-RetrySpin");
        _espin = eSpin.retry;
        isRetryPoped = false;

        if (isSpined)
            return;
        StartCoroutine(sendSpinPacket());
    }
    /// <summary>
    /// True from the moment a request is queued until onSpinEnd, and blocks duplicate requests.
    /// </summary>
    public bool isSpined;
    /// <summary>
    /// Builds the select request for the current mode, starts the reels and queues the request.
    /// Update sends it on a later frame.
    /// </summary>
    public IEnumerator sendSpinPacket()
    {
        if (N_GData.instance.isGameQuiting)
        {
            yield break;
        }
        MPCS_SL81_SELECT_REQ selectResPck = new MPCS_SL81_SELECT_REQ();
        selectResPck.HWord = FPPacketSL81.HPD_SL81;
        selectResPck.LWord = FPPacketSL81.MPCS_SL81_SELECT_REQ_TAG;
        Debug.Log("MPCS_SL81_SELECT_REQ sendSpinPacket ");
        startSpinTimeToast();

        PopupManager.Instance.hideJackpotGuide();

        // Works on a local copy so the stored balance changes only after the affordability check
        // passes.
        long lGameMoney = GlobalData.g_lGameMoney;

        switch(_espin)
        {

            case eSpin.Normal:
                objManager.setLineBetLabels(spinBetMoney);


                deleteTutoArrow();

                objManager.setSpinBt(1);
                sentBetIndex = objManager.betTabObjs.SelectedIndex;
                selectResPck.dwBetMoney = (uint)spinBetMoney;


                selectResPck.bActionType = 0;

                lastBetMoney = spinBetMoney;
                sndPlayer.playBGM(0);
                
                
                winchipUpdater.gameObject.SetActive(true);

                // The total bet is the per-line bet times the lines; 100 × 20 = 2000 against 1500
                // leaves -500, and the spin is aborted.
                lGameMoney -= spinBetMoney * objManager.getSelectedLine();

                // The abort restores an idle state: status End, auto-spin off, bet button back. No
                // packet is sent and isSpined stays false.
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

                // Game points grow by the full total bet charged.
                GlobalData.g_lFPPoint += spinBetMoney * objManager.getSelectedLine();
                AssignManager.Instance.gameLVTopUI.gamePoint += spinBetMoney * objManager.getSelectedLine();
                scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
                
                Debug.Log("spinBetMoney " + spinBetMoney);

                GlobalData.SetUserGameMoney(lGameMoney);
                comboCnt = 0; 
                
                pandaAni.state.SetAnimation(0, "idle", true);


                break;

            case eSpin.FreeSpin:
                sndPlayer.playBGM(9);

                // Being in free mode with no spins left means the local state is out of step, so a
                // reconnect is requested instead of a send.
                if (bFreeSpin_Count <= 0)
                {
                    NetworkManager.instance.tryConnectToNowGame(true);
                    yield break;
                }
                else
                {
                    // Uses up one free spin; the setter updates the shown count.
                    bFreeSpinedCount++;
                    bFreeSpin_Count--;
                    objManager.setSpinBt(5);
                    // Free and retry spins send the current chip bet instead of spinBetMoney.
                    selectResPck.dwBetMoney = (uint)objManager.getBetChip();

                    selectResPck.bActionType = 2;

                    lastBetMoney = spinBetMoney;

                    comboCnt = 0; 
                    winchipUpdater.gameObject.SetActive(false);
                }

                break;

            case eSpin.retry:
               
                // The retry price is taken from the local balance, and retryCnt is cleared.
                lGameMoney -= objManager.getRetryMoney();
                retryCnt = 0;
                selectResPck.dwBetMoney = (uint)objManager.getBetChip();
                selectResPck.bActionType = 1;
                lastBetMoney = spinBetMoney;

                GlobalData.SetUserGameMoney(lGameMoney);
                sndPlayer.playBGM(0);
                break;


        }
        Debug.LogWarning("startRollstartRollstartRollstartRollstartRoll");
        // The reels start before the request actually leaves, since sending happens in Update.
        rillManager.startRoll();

        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(GlobalData.g_lTotAccount, 0.5f);
        selectResPck.dwTableActionID = dwTableActionID;
        selectResPck.wKeyIndex = 0;
        selectResPck.bRelay = 0;
        selectResPck.bPacketType = 0;

        addSendPackQueue(selectResPck);

        // Cleared here and set again by OnResResultInfo; OnStartGame reads it to detect a restart
        // mid-spin.
        isResultRecived = false;

        isSpined = true;

        yield return 0;
    }

    /// <summary>
    /// Ignored during auto-spin or outside normal mode. It hides the bet button and tutorial arrow
    /// before spinning.
    /// </summary>
    public void spinClick()
    {
        if (isAutoSpin)
            return;
        if (_espin != eSpin.Normal) return;

        objManager.betBt.SetActive(false);
        deleteTutoArrow();

        spinBetMoney = objManager.getBetChip();
        spin();
    }

    /// <summary>
    /// Like spinClick, but bets the maximum chip and leaves the bet button and arrow as they are.
    /// </summary>
    public void maxBetClick()
    {
        if (isAutoSpin)
            return;
        if (_espin != eSpin.Normal) return;

        spinBetMoney = objManager.getMaxBetChip();
        spin();
    }

	/// <summary>
	/// Registers the completed quest and shows it, then unlocks dispatch.
	/// </summary>
	private IEnumerator OnResQuestComplete(object packet)
    {
        MPSC_QUEST_COMPLETE pck = packet as MPSC_QUEST_COMPLETE;

        Debug.Log("Quest Complete Packet : " + pck.wQuestInx);

        QuestManager.Instance.RegisterCompleteQuest(pck.wQuestInx);
        QuestManager.Instance.CheckShowCompleteQuest();

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Waits the given time, then shows the next achievement.
    /// </summary>
    private IEnumerator popNextInterval(float p_time)
    {
        yield return new WaitForSeconds(p_time);
        N_AchieveManager.Instance.popNextAchieve();

    }



    /// <summary>
    /// Takes one packet from the given queue, locked on that queue, and starts its handler. Packets
    /// of unregistered types are dropped without a log.
    /// </summary>
    public void popPacketQueue(Queue<object> packetQueue)
    {
        lock (packetQueue)
        {
            object packet = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;

            if (packet != null)
            {
                Type packetType = packet.GetType();

                if (handlerTable.ContainsKey(packetType))
                {
                    StartCoroutine(handlerTable[packetType](packet));
                }
            }
        }
    }

    /// <summary>
    /// Starts a handler directly, bypassing the queues and NetworkLock. Unregistered types are
    /// ignored.
    /// </summary>
    public void callOnePacketHandle(object p_packet)
    {
        Type packetType = p_packet.GetType();

        if (handlerTable.ContainsKey(packetType))
        {
            StartCoroutine(handlerTable[packetType](p_packet));
        }
    }

    /// <summary>
    /// Order of work: queued achievements first, then a deferred payment, then deferred social info
    /// and the next spin. paymentPacket is left set here; OnPointPayment clears it once it is
    /// shown.
    /// </summary>
    public void popNextAchieveQueue()
    {
        if (achieveQueue.Count > 0)
        {
            popPacketQueue(achieveQueue);
        }
        else
        {
            if (paymentPacket != null)
            {
                gameStatus = eSLGameStatus.End;
                callOnePacketHandle(paymentPacket);
            }
            else
            {
                gameStatus = eSLGameStatus.End;
                if (socialPointPrePck != null)
                {
                    StartCoroutine(handlerTable[typeof(MPSC_SL81_SOCIAL_INFO)](socialPointPrePck));
                }
                socialPointPrePck = null;
                spinContinue();
            }
        }
    }

    /// <summary>
    /// Routes incoming packets before queueing. Achievement info goes to the achievement manager.
    /// Extra-game results of type 2 go there too, type 3 is queued, and any other type is
    /// discarded. Bankrupt packets are held, and everything else is queued.
    /// </summary>
    public void OnPacket(object pck)
    {
        Type pckType = pck.GetType();

        Debug.Log("OnPacket ####### " + pckType.ToString());

        if (typeof(MPSC_ACHIEVE_INFO) == pckType)
        {
            N_AchieveManager.Instance.addAchieve(pck);
            return;
        }
        if (typeof(MPSC_SL81_EXTRAGAME_RESULT) == pckType)
        {
            MPSC_SL81_EXTRAGAME_RESULT extraResultPck = pck as MPSC_SL81_EXTRAGAME_RESULT;
            if (extraResultPck.bType == 2)
            {
                N_AchieveManager.Instance.addAchieve(pck);
                return;
            }
            if (extraResultPck.bType == 3)
            {
                lock (packetQueue)
                {
                    packetQueue.Enqueue(pck);
                }
                return;
            }
            return;
        }

        if (typeof(MPSC_BANKRUPT) == pckType)
        {
            // Only the latest bankrupt packet is kept; a newer one overwrites it.
            bankrupPck = pck;
            return;
        }



        lock (packetQueue)
        {
            packetQueue.Enqueue(pck);
        }
    }
    public void OnQuickPacket(object pck)
    {
        lock (quickPacketQueue)
        {
            quickPacketQueue.Enqueue(pck);
        }
    }

    /// <summary>
    /// Null requests are ignored.
    /// </summary>
    public void addSendPackQueue(HS_PK_HEADER sendPck)
    {

        if (sendPck != null)
        {
            lock (sendPacketQueue)
            {
                sendPacketQueue.Enqueue(sendPck);
            }
        }
    }

    /// <summary>
    /// Stops sending only. Queued requests stay until the next start packet allows sending again.
    /// </summary>
    public void OnGameServerDisConnected()
    {
        N_GData.instance.isPreSceneLobby = false;

        isCanSendPacket = false;
        Debug.Log("OnGameServerDisConnected");
    }


    /// <summary>
    /// Order each frame: pump the network, send at most one request, then, unless locked, handle
    /// one quick packet or else one normal packet.
    /// </summary>
    void Update()
    {
        if (NetworkManager.instance != null)
        {
            NetworkManager.instance.PopPacket();
        }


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
        if (NetworkLock)
            return;

        // The return after a quick packet makes normal packets wait for a later frame. Quick
        // packets of unregistered types are dropped without a log.
        lock (quickPacketQueue)
        {
            object packet = quickPacketQueue.Count > 0 ? quickPacketQueue.Dequeue() : null;

            if (packet != null)
            {
                Type packetType = packet.GetType();

                if (handlerTable.ContainsKey(packetType))
                {
                    Debug.Log("Quick Packet Queue Deque! " + packetType.Name + "");
                    StartCoroutine(handlerTable[packetType](packet));
                }

                return;
            }
        }

        lock (packetQueue)
        {
            object packet = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;

            if (packet != null)
            {
                Type packetType = packet.GetType();

                if (handlerTable.ContainsKey(packetType))
                {
                    Debug.Log("Packet Queue Deque! " + packetType.Name );
                    StartCoroutine(handlerTable[packetType](packet));
                }
                else
                {
                    Debug.Log("Received Game Packet, but Not handled. " + packet.GetType().Name);
                }
            }
        }
    }

    /// <summary>
    /// Zero or negative gains show no coin effect.
    /// </summary>
    public void showCointEffect(long p_gainMoney)
    {
        if (p_gainMoney <= 0)
            return;

        CPopupManager.Instance.showEarnMoneyCoinEff(p_gainMoney, 0, objManager.getTotalBet());
    }

    public void setEarnMoney()
    {
    }
    /// <summary>
    /// Runs until stopped by name in OnPointTime.
    /// </summary>
    private IEnumerator timerMinus()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            wTimeForSocial--;
        }
    }
    /// <summary>
    /// Point-time packet for a different social index, saved while the current round runs.
    /// socialResultPopClose replays it.
    /// </summary>
    private MPSC_SL81_POINT_TIME pointTimePck;
    /// <summary>
    /// Example: with the index at -1, index 7 is adopted and the timer shows its wTime. Index 8 is
    /// then saved and counted down locally. On replay after the result popup, index 8 is adopted,
    /// the remaining countdown is shown, and the saved packet is cleared.
    /// </summary>
    private IEnumerator OnPointTime(object packet)
    {
        MPSC_SL81_POINT_TIME pck = packet as MPSC_SL81_POINT_TIME;

        // Any local countdown stops first; it restarts only if another index's packet is still
        // saved.
        StopCoroutine("timerMinus");

        if (nSocialIndex == -1)
        {
            nSocialIndex = pck.nSocialIndex;
        }
        if (nSocialIndex == pck.nSocialIndex)
        {


            // A replayed saved packet shows the time left on the countdown, not its original time.
            if (pointTimePck != null && pointTimePck.nSocialIndex == pck.nSocialIndex)
            {
                objManager.socialTimer.setTimeText((int)wTimeForSocial, false);
                Debug.LogWarning("set before time " + pck.nSocialIndex + " Time:" + wTimeForSocial);
            }
            else
            {
                objManager.socialTimer.setTimeText(pck.wTime, false);
                Debug.LogWarning("set  time " + pck.nSocialIndex + " Time:" + pck.wTime);
            }

            // Deferred social info is replayed now that the index is settled. Its handler may
            // defer it again if a spin is running.
            if (socialPointPrePck != null)
            {
                StartCoroutine(handlerTable[typeof(MPSC_SL81_SOCIAL_INFO)](socialPointPrePck));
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
            StartCoroutine("timerMinus");
            wTimeForSocial = pck.wTime;
            Debug.Log("save time " + pck.nSocialIndex + " Time:" + pointTimePck);
        }


        yield break;
    }

    private IEnumerator OnResSeatInfo(object packet)
    {
        MPSC_SEAT_INFO pck = packet as MPSC_SEAT_INFO;

        userInfoManager.setSeatState(pck);
        yield break;
    }

    private IEnumerator OnResSitDown(object packet)
    {
        MPSC_SEAT_DOWN3 pck = packet as MPSC_SEAT_DOWN3;
        userInfoManager.addUserInfo(pck.cSeat, pck.rSeatData, true);
        yield break;
    }

    /// <summary>
    /// Applies table and user points only for the current index while idle. Otherwise it keeps the
    /// latest packet for later, replacing older ones.
    /// </summary>
    private IEnumerator OnSocialInfo(object packet)
    {

        MPSC_SL81_SOCIAL_INFO pck = packet as MPSC_SL81_SOCIAL_INFO;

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
    /// Only type 6 is handled; it shows an emoticon at the given seat.
    /// </summary>
    private IEnumerator OnSysMsg(object packet)
    {
        MPBT_MSG pck = packet as MPBT_MSG;

        if (pck.bType == 6)
        {
            Debug.Log("Dev Emoticon ________________________________________ : "+pck.pMsg + " / " + pck.cSeat);
            Debug.Log("Dev Emoticon ________ " + pck.cSeat);
            userInfoManager.showEmoticon(pck.cSeat, pck.pMsg);
        }


        yield break;
    }

    public void OnClickEmoticon()
    {
        sndPlayer.playSound(16);

        PopupManager.Instance.ShowEmoticon();
    }
    /// <summary>
    /// Clears the table point and all twelve user points, frees the social index, and replays any
    /// saved point-time packet. It resumes achievements only when idle and no retry popup is open.
    /// </summary>
    public void socialResultPopClose()
    {
        objManager.setSocialPoint(0);
        long[] p = new long[12];

        userInfoManager.setUsersSoclaiPoint(p);
        nSocialIndex = -1;

        if (pointTimePck != null)
        {
            StartCoroutine(handlerTable[typeof(MPSC_SL81_POINT_TIME)](pointTimePck));
        }
        if (gameStatus == eSLGameStatus.End && isRetryPoped == false)
            N_AchieveManager.Instance.popNextAchieve();
    }

    /// <summary>
    /// Shows the social result only when idle, with no queued achievements and no UI change in
    /// progress. Otherwise the packet is stored to be replayed later.
    /// </summary>
    private IEnumerator OnPointPayment(object packet)
    {
        MPSC_SL81_POINT_PAYMENT pck = packet as MPSC_SL81_POINT_PAYMENT;
        if (gameStatus == eSLGameStatus.End && achieveQueue.Count == 0 && !objManager.isUIChanging)
        {
            paymentPacket = null;
            userInfoManager.showSocialResult(pck);

        }
        else
        {
            paymentPacket = packet;
        }

        networkLock = false;
        yield break;
    }

    /// <summary>
    /// Sets the stored account as an absolute value and loads bet chips, seats and paytable. It
    /// resets the social index and sets the status to End.
    /// </summary>
    private IEnumerator OnResTableInfo(object packet)
    {
        MPSC_SL81_TABLE_INFO pck = packet as MPSC_SL81_TABLE_INFO;

        GlobalData.userTotalAccount = pck.n64DBAccount;
        nSocialIndex = -1;
        Debug.Log("nSocialIndex OnResTableInfo " + nSocialIndex + " DBAccount = " + pck.n64DBAccount);
        n64BetChip = pck.n64BetChip;
        objManager.socialTimer.maxTimeValue = pck.wSocialLimitTime;

        objManager.setBetChips(pck.n64BetChip);
        userInfoManager.addUsersInfo(pck.rSeatData);

        AndroidManager.Instance.sendBuyPacket();

        objManager.paytableInfo = pck.rPayTable;

        // On a table refresh after initialisation, seat handling waits one frame.
        if (isInited) yield return 0;

        // Finds the local user's seat in the seat data; the loop has no break, so the last match
        // wins. If the saved seat is 2 but the user sits at 4, seat 4 and its in-play money are
        // used.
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

            // A saved seat that is no longer in the table is cleared, along with its in-play
            // money.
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
    /// Bet chips from table info. OnResRStatusInfo reads entry 3, so it needs at least four
    /// entries.
    /// </summary>
    long[] n64BetChip;

    public long resultGainMoney;

    private byte bWinningMode = 0;

    /// <summary>
    /// The server sends the total remaining, so the difference is the new award: 3 held and 8
    /// reported gives 5. When no free spins are held, the total is taken directly and nothing
    /// counts as new.
    /// </summary>
    private void setFreeSpinGet(byte p_freeSpinCnt)
    {
        freeSpinGet = 0;
        freeSpinGet = (byte)(p_freeSpinCnt - bFreeSpin_Count);
        if (bFreeSpin_Count <= 0)
        {
            freeSpinGet = 0;
            bFreeSpin_Count = p_freeSpinCnt;
        }
    }
    private int _comboCnt = 0;

    /// <summary>
    /// Same values are ignored, and negative values become 0 with no animation. 0 plays idle, 1 to
    /// 7 plays "0N" once then loops "0N_loop", and above 7 queues "07_loop". For example, 3 plays
    /// "03" then "03_loop".
    /// </summary>
    public int comboCnt
    {
        get { return _comboCnt; }
        set
        {
            if (_comboCnt == value)
                return;

            _comboCnt = value;
            if (_comboCnt < 0)
            {
                _comboCnt = 0;
                return;
            }

            if (_comboCnt == 0)
            {
                comboGageAni.state.SetAnimation(0, "idle", true);
            }
            else
            {
                if (_comboCnt > 7)
                {
                    comboGageAni.state.AddAnimation(0, "07_loop", true, 0);
                }
                else
                {
                    comboGageAni.state.SetAnimation(0, "0" + _comboCnt, false);
                    comboGageAni.state.AddAnimation(0, "0" + _comboCnt + "_loop", true, 0);
                }
            }
        }
    }
	public SkeletonAnimation comboGageAni;

    /// <summary>
    /// Counts results for the level UI and plays its animation every gameResultShowCnt results.
    /// Spin mode 3 skips the reel result; every result updates the action ID and marks the result
    /// received.
    /// </summary>
    private IEnumerator OnResResultInfo(object packet)
    {
        stopSpinTimeToast();
        AssignManager.Instance.gameLVTopUI.gameResultCnt++;
        if(AssignManager.Instance.gameLVTopUI.gameResultCnt >= AssignManager.Instance.gameLVTopUI.gameResultShowCnt)
        {
            AssignManager.Instance.gameLVTopUI.showAni();
            AssignManager.Instance.gameLVTopUI.gameResultCnt = 0;
        }


        MPSC_SL81_RESULT_INFO pck = packet as MPSC_SL81_RESULT_INFO;

        Debug.LogWarning("n64GainMoney OnResTableInfo " + pck.n64GainMoney + " bComboCnt = " + pck.bComboCnt + " bResultCnt = " + pck.bResultCnt + " retryCnt = " + pck.bRetryCnt);
        Debug.LogWarning("bBonusCnt OnResTableInfo " + pck.bBonusCnt + " bPacketType = " + pck.bPacketType);
        
        if (pck.bSpinMode == 3)
        {
            //do nothing
        }
        else
        {
            rillManager.setResult(pck);
            setFreeSpinGet(pck.bFreeSpin_Count);
            resultGainMoney = pck.n64GainMoney;
            retryCnt = pck.bRetryCnt;

            // The next continuation waits until the stage-clear packet arrives.
            isStageClear = false;
        }

        dwTableActionID = pck.dwTableActionID;

        isResultRecived = true;

        Debug.Log("pck.bFreeSpin_Count " + pck.bFreeSpin_Count);
        Debug.Log("bFreeSpin_Count "+ bFreeSpin_Count);

        NetworkLock = false;
        yield break;
    }
    public GameObject bonusGameIntroMSG;

    public void clickSkip()
    {
        skipBt.SetActive(false);
        rillManager.skip();

    }

    public int retryCnt;

    public GameObject stopBt;
    public GameObject skipBt;
    /// <summary>
    /// Hides the stop button and asks the reels to stop.
    /// </summary>
    public void clickStopBt()
    {
        stopBt.SetActive(false);


        sndPlayer.playSound(16);
        rillManager.rillStop();
    }


    /// <summary>
    /// Requests the time bonus only while no local "timebonus" key exists. It then refreshes level
    /// and experience, clears isSpined so the next request can go out, and starts the achievement
    /// sequence.
    /// </summary>
    public void onSpinEnd()
    {
        if (!PlayerPrefs.HasKey("timebonus"))
        {
            AndroidManager.Instance.mgasclient.Enq(
                MGASClient.MGASElement.Create().SetController("/TimeBonus").SetParam(
                    new MGASClient.MGASSetParam((el) =>
                    {
                        // The builder returns false when the user number is 0 or the login token
                        // is empty; otherwise it adds user number, token and 0 and returns true.
                        if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
                        {
                            return false;
                        }

                        el.AddURiParam(GlobalData.g_iUSN)
                            .AddURiParam(GlobalData.g_strLoginToken)
                            .AddURiParam(0);
                        return true;
                    }))
                    .SetCallback(ApiTimeBonusCallback)
                );
        }

        AssignManager.Instance.gameLVTopUI.updateGage();

        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();

        sndPlayer.stopBGMContinue();

        isSpined = false;
        objManager.setSpinBt(1);
        N_AchieveManager.Instance.totalBet = objManager.getTotalBet();
        N_AchieveManager.Instance.popNextAchieve();


    }

    /// <summary>
    /// Parses the JSON reply. Code "00" registers the bonus type and remaining seconds, unless the
    /// local key appeared meanwhile. Codes 21 to 23 and any others do nothing, and failures are
    /// only logged.
    /// </summary>
    private void ApiTimeBonusCallback(MGASClient.RESULT result, string text)
    {
        if (result == MGASClient.RESULT.SUCCESS)
        {

            Debug.Log(string.Format("CBApiTimeBonusCollect => {0}", text));

            SimpleJSON.JSONNode node = SimpleJSON.JSON.Parse(text);

            if (node == null) return;
            Debug.Log("EQManager::ReceiveApi Node:" + node.ToString());

            switch (node["Result"]["PROC_STAT"].Value)
            {
                case "00":
                    if (PlayerPrefs.HasKey("timebonus")) return;

                    int bonustype = node["List"]["BONUS_TYPE"].AsInt;
                    int remainsecond = node["List"]["REMAIN_SECOND"].AsInt;

                    GameManager.Instance.RegisterTimeBonus(bonustype, remainsecond);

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
    /// Records both totals and refreshes money, returns to the lobby, and stops every coroutine on
    /// this object, this one included.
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
    /// Shows the bankrupt and offer popups, then waits 2 s before unlocking dispatch.
    /// </summary>
    private IEnumerator OnResBankrupt(object packet)
    {
        MPSC_BANKRUPT pck = packet as MPSC_BANKRUPT;
        Debug.Log("OnResBankrupt dwBankruptSeatMark:" + pck.dwBankruptSeatMark);
        
        PopupManager.Instance.ShowBankup();
        PopupManager.Instance.ShowOffer();
        yield return new WaitForSeconds(2f);

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// For type 4, renews the jackpot display. The first time, it waits for initialisation before
    /// building the jackpot guide from bet chip entry 3 and the selected tab.
    /// </summary>
    private IEnumerator OnResRStatusInfo(object packet)
    {
        MPSC_R_STATUS_INFO pck = packet as MPSC_R_STATUS_INFO;

        if (pck.bType == 4)
        {
            AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().OnJackpotRenew(pck.n64Data);
            if (isJackpotGuideShow == false)
            {
                while (!isInited)
                {
                    yield return 0;
                }

                PopupManager.Instance.initJackpotGuide(0, null, pck.n64Data, n64BetChip[3], n64BetChip);
                PopupManager.Instance.setJackPotGuideMyPos(objManager.betTabObjs.SelectedIndex);
                isJackpotGuideShow = true;
            }
            JackpotMoney = pck.n64Data;
        }
        NetworkLock = false;
        yield break;
    }
    private bool isJackpotGuideShow;
    private long jackpotMoney;

    public long JackpotMoney
    {
        get { return jackpotMoney; }
        set { jackpotMoney = value; }
    }


    private IEnumerator OnStageClear(object packet)
    {
        isStageClear = true;
        yield break;
    }


    private long bonusResult;

    /// <summary>
    /// Free spins won in the bonus game, shown in the bonus result popup.
    /// </summary>
    private byte bonusFreeSpin;

    /// <summary>
    /// Type 2 plays the free-spin end animation, waits 4.5 s, then shows spins used and earnings.
    /// Type 3 shows the bonus result, or closes it at once when nothing was earned. Type 1 does
    /// nothing, and other types run resultClose.
    /// </summary>
    private IEnumerator OnExtraGameResult(object packet)
    {
        MPSC_SL81_EXTRAGAME_RESULT pck = packet as MPSC_SL81_EXTRAGAME_RESULT;

        Debug.Log("MPSC_SL81_EXTRAGAME_RESULT pck.bType " + pck.bType);
        if (pck.bType == 1)
        {

        }
        else if (pck.bType == 2)
        {
            pandaAni.state.SetAnimation(0, "freespin_4", false);
            pandaAni.state.AddAnimation(0, "idle", true, 0);
            yield return new WaitForSeconds(4.5f);
            objManager.showFreeSpinResult(bFreeSpinedCount, pck.n64TotalEarnMoney, freeSpinResultClose);
            bFreeSpinedCount = 0;
        }
        else if (pck.bType == 3)
        {
            
            if (pck.n64TotalEarnMoney <= 0)
            {
                bonusResultClose();
            }
            else
            {
                showCointEffect(pck.n64TotalEarnMoney);

                objManager.showBonusResult(bonusFreeSpin, pck.n64TotalEarnMoney, bonusResultClose);
            }
        }
        else
        {
            resultClose();
        }
        NetworkLock = false;
        yield break;
    }


    public GameObject tutoBetArrowObj;

    /// <summary>
    /// Static, so once the arrow has been shown it stays suppressed for later instances of this
    /// scene.
    /// </summary>
    public static bool isTutorialActived = false;
    /// <summary>
    /// Hides the top UI and hands the result to the bonus game object.
    /// </summary>
    private IEnumerator OnBonusGameResult(object packet)
    {
        MPSC_SL81_BONUS_RESULT pck = packet as MPSC_SL81_BONUS_RESULT;


        scrTopMenu.TopUIHide(true);

        bonusGame.gameObject.SetActive(true);
        bonusGame.setResult(pck);

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Level gate: the first entry whose game type matches decides. If the entry requires level 10
    /// and the user is level 7, the popup sends the user to the lobby and achievements are not
    /// resumed. No match, or enough level, passes the check for good.
    /// </summary>
    public void freeSpinResultClose()
    {
        if (!isLockCheck)
        {
            JSONArray timeArr = N_GData.instance.gameOpenConditionByUserLv;

            foreach (JSONNode node in timeArr)
            {
                if (node["gameType"].AsInt == LobbyManager.Instance.bGameType)
                {
                    if (GlobalData.g_bLevel < node["usrLv"].AsInt)
                    {
                        msgPop = PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.STRING_EVENT_OUT_MSG, node["usrLv"].Value), onEventOutMsgClose, false);
                        return;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            isLockCheck = true;
        }

        N_AchieveManager.Instance.popNextAchieve();
    }

    /// <summary>
    /// Resumes combo play, then applies the same level gate; it does not resume achievements.
    /// </summary>
    public void bonusResultClose()
    {
        rillManager.comboMaker.pangContinue();
        if (!isLockCheck)
        {
            JSONArray timeArr = N_GData.instance.gameOpenConditionByUserLv;

            foreach (JSONNode node in timeArr)
            {
                if (node["gameType"].AsInt == LobbyManager.Instance.bGameType)
                {
                    if (GlobalData.g_bLevel < node["usrLv"].AsInt)
                    {
                        msgPop = PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.STRING_EVENT_OUT_MSG, node["usrLv"].Value), onEventOutMsgClose, false);
                        return;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            isLockCheck = true;
        }
    }

    /// <summary>
    /// Applies only the level gate.
    /// </summary>
    public void resultClose()
    {
        if (!isLockCheck)
        {
            JSONArray timeArr = N_GData.instance.gameOpenConditionByUserLv;

            foreach (JSONNode node in timeArr)
            {
                if (node["gameType"].AsInt == LobbyManager.Instance.bGameType)
                {
                    if (GlobalData.g_bLevel < node["usrLv"].AsInt)
                    {
                        msgPop = PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.STRING_EVENT_OUT_MSG, node["usrLv"].Value), onEventOutMsgClose, false);
                        return;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            isLockCheck = true;
        }
    }

    /// <summary>
    /// Called when the bonus game ends: restores the UI, stores the won free spins as a byte, and
    /// queues the bonus-result request.
    /// </summary>
    public void bonusResultClose(long p_reward, int p_freeSpinCnt)
    {

        scrTopMenu.TopUIShow(false);
        objManager.AllUIShow();


        Debug.Log("bonusResultClose " + p_freeSpinCnt);
        bonusFreeSpin = (byte)p_freeSpinCnt;

        MPCS_EMPTY sendPacket = new MPCS_EMPTY();
        sendPacket.HWord = FPPacketSL81.HPD_SL81;
        sendPacket.LWord = FPPacketSL81.MPCS_SL81_BONUS_RESULT_REQ_TAG;

        addSendPackQueue(sendPacket);

        bonusResult = p_reward;
    }

    public void OnTopUIClose()
    {
    }

    private IEnumerator onSpinEndInterval(float p_time)
    {
        yield return new WaitForSeconds(p_time);
        onSpinEnd();
    }

    public bool isRetryPoped;

    /// <summary>
    /// Destroys the level popup and leaves for the lobby, stopping all coroutines.
    /// </summary>
    public void onEventOutMsgClose()
    {
        Destroy(msgPop);
        NetworkManager.instance.OnGotoCasinoLobby();
        StopAllCoroutines();
    }

    /// <summary>
    /// Shows the arrow only for a user with no game points, once, and only while the arrow object
    /// still exists.
    /// </summary>
    public void addUserTutoArrow()
    {
        if(AssignManager.Instance.gameLVTopUI.gamePoint > 0)
        {
            return;
        }
        if (isTutorialActived)
        {
            return;
        }


        if (tutoBetArrowObj == null)
        {
            return;
        }

        isTutorialActived = true;
        tutoBetArrowObj.SetActive(true);
    }

    /// <summary>
    /// Destroys the arrow for good; addUserTutoArrow then returns early on null.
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
    /// Refreshes the bet-list lock and auto-spin labels. It then pops further achievements, replays
    /// a deferred payment, or replays deferred social info and starts the win display that leads to
    /// the next spin.
    /// </summary>
    public void OnAllAhieveOut()
    {

        objManager.setBetListLock();
        objManager.setAutoSpinListLabel();

        if (N_AchieveManager.Instance.achieveCnt > 0)
        {
            N_AchieveManager.Instance.popNextAchieve();
        }
        else
        {

            if (paymentPacket != null)
            {
                gameStatus = eSLGameStatus.End;
                callOnePacketHandle(paymentPacket);
            }
            else
            {
                gameStatus = eSLGameStatus.End;

                if (socialPointPrePck != null)
                {
                    StartCoroutine(handlerTable[typeof(MPSC_SL81_SOCIAL_INFO)](socialPointPrePck));
                }
                socialPointPrePck = null;

                StartCoroutine(WinchipUpdaterInterval());
            }
        }
        
    }

    /// <summary>
    /// Adds the result gain to the total label if it is visible and shows the win. After 0.3 s it
    /// continues play unless showRetryPop returns true.
    /// </summary>
    private IEnumerator WinchipUpdaterInterval()
    {
        if (totalWinchipUpdater.gameObject.activeSelf)
        {
            totalWinchipUpdater.setLabelLongTextTween(totalWinchipUpdater.originalValue + resultGainMoney, 0, 0.2f, false);
        }
        winchipUpdater.setLabelLongWithOrigin(resultGainMoney);

        yield return new WaitForSeconds(0.3f);
        if (!rillManager.showRetryPop())
        {

            StartCoroutine(spinContinueInterval());
        }

        
    }
    /// <summary>
    /// Packets the achievement manager did not handle are dispatched at once, bypassing the queues.
    /// </summary>
    public void OnUnHandleAhieveOut(object pck)
    {
        callOnePacketHandle(pck);

    }

}
