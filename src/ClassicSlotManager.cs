/*
 * Runs one slot-machine table scene: it queues incoming server packets, dispatches each to a
 * coroutine handler chosen by its runtime type, and drives the spin cycle of bet deduction, spin
 * request, result and continuation. Packets enter through OnPacket and OnQuickPacket, and Update
 * handles at most one per frame, quick queue first, skipping both while NetworkLock is set.
 * Bankrupt packets are held aside and only handled inside spinContinue, while achievement packets
 * go to N_AchieveManager, whose all-out callback finishes a spin by calling spinContinue. isSpined
 * blocks a second spin request until onSpinEnd clears it, and after a result isStageClear holds
 * spinContinue back until a stage-clear packet is handled.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ClassicSlotManager : MonoBehaviour {

    /// <summary>
    /// Handlers are coroutines so one can wait before finishing, as OnResBankrupt does for two
    /// seconds; the others end with yield break.
    /// </summary>
    private delegate IEnumerator PacketHandler(object packet);
    /// <summary>
    /// Keyed by exact runtime type, because lookups use GetType, so a subclass of a registered
    /// packet type would find no handler.
    /// </summary>
    private Dictionary<Type, PacketHandler> handlerTable;

    /// <summary>
    /// While true, Update still lets NetworkManager pop packets but dispatches nothing from either
    /// queue; most handlers set it back to false when they finish.
    /// </summary>
    private bool networkLock;
    private ClassicObjManager objManager;

    public enum eSpin
    {
        Normal,
        FreeSpin,
    };

    /// <summary>
    /// Normal packets waiting for Update, filled by OnPacket; 64 is only the starting capacity.
    /// </summary>
    private Queue<object> packetQueue = new Queue<object>(64);
    /// <summary>
    /// Served before packetQueue on every frame, so a quick packet overtakes any normal packets
    /// already waiting.
    /// </summary>
    private Queue<object> quickPacketQueue = new Queue<object>(64);
    private Queue<object> achieveQueue = new Queue<object>(64);

    public N_UITKTextNumUpdater earnMoney;
    public N_UITKTextNumUpdater winchipUpdater;

    public static N_SoundPlayer sndPlayer = null;

    private PanelTopUIMenu scrTopMenu;
    public GameObject nguiTopAnchor;

    public MPSC_SL_OPTION_INFO slotOptionInfo;

    private eSLGameStatus gameStatus;

    private int changeAccountNum;

    //------------------------------------------
    private uint dwTableActionID;

    private int nSocialIndex = 0; //사회자 인덱스

    private byte _bFreeSpin_Count;
    public byte bFreeSpin_Count
    {
        get
        {
            return _bFreeSpin_Count;
        }
        // Every write, including the decrement and += in the spin flow, is mirrored into
        // objManager.freeSpinCnt, so objManager must already be set, which Awake does.
        set
        {
            _bFreeSpin_Count = value;
            objManager.freeSpinCnt = bFreeSpin_Count;
        }
    }

    /// <summary>
    /// Current spin mode: spinContinue moves it to FreeSpin while free spins remain and back to
    /// Normal when none do, and sendSpinPacket picks bet deduction or free-spin countdown from it.
    /// </summary>
    public eSpin _espin = eSpin.Normal;

    /// <summary>
    /// Bet tab index captured at game start and when a normal spin is sent; MoneyEffect uses it to
    /// index objManager.n64BetChip.
    /// </summary>
    private int sentBetIndex;
    /// <summary>
    /// False from a spin result until the stage-clear packet arrives; spinContinue waits on it.
    /// </summary>
    private bool _isStageClear;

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
    //------------------------------------------

    #region AutoSpin
    private int _nowAutoSpinCnt;
    public tk2dTextMesh autoSpinCntTxt;

    /// <summary>
    /// Each write also refreshes autoSpinCntTxt, so the decrements in spinContinue and setAutoSpin
    /// show on screen at once.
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
    #endregion

    public ClassicRillManager rillManager;

    private GameObject spinTimeMsgToast;

    private bool isAutoSpin;

    /// <summary>
    /// Free spins sent since the last extra-game result; reported and reset to 0 in
    /// OnExtraGameResult.
    /// </summary>
    private byte bFreeSpinedCount;
    /// <summary>
    /// Set once a spin request is sent and cleared by onSpinEnd; while set, sendSpinPacket returns
    /// without sending.
    /// </summary>
    private bool isSpined;

    /// <summary>
    /// Extra free spins won by the latest result, computed in OnResResultInfo and added to
    /// bFreeSpin_Count by spinContinue.
    /// </summary>
    private byte freeSpinGet;

    /// <summary>
    /// Bet chip values from the server; OnResRStatusInfo reads index 3, so at least four entries
    /// must be present before a jackpot status arrives.
    /// </summary>
    private long[] n64BetChip;

    public int moneyWheelCnt;

    /// <summary>
    /// Gain of the last result, shown on winchipUpdater once every achievement popup is out.
    /// </summary>
    private long resultGainMoney;

    private byte bWinningMode;
    public long lastBetMoney;

    public GameObject stopBt;
    /// <summary>
    /// Bankrupt packet kept back by OnPacket so its popup appears at the next spinContinue instead
    /// of during a spin; a newer one replaces an older one.
    /// </summary>
    private object bankrupPck;

    /// <summary>
    /// Lets the jackpot guide be initialised only on the first jackpot status.
    /// </summary>
    private bool isJackpotGuideShow;

    private long _jackpotMoney;

    private GameObject msgPop;
    /// <summary>
    /// Set once the level check in freeSpinResultClose passes, after which that check is skipped.
    /// </summary>
    private bool isLockCheck;

    /// <summary>
    /// Static, so the tutorial state is shared by all instances and outlives this object.
    /// </summary>
    public static bool isTutorialActived;
    public GameObject tutoBetArrowObj;

    /// <summary>
    /// Builds the type-to-handler map once; a second call returns early, which also keeps
    /// Dictionary.Add from throwing on duplicate keys. Packet types not listed here are logged and
    /// dropped by Update.
    /// </summary>
    void InitHandlerTable()
    {
        if (handlerTable != null)
            return;

        handlerTable = new Dictionary<Type, PacketHandler>();
        handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT), OnResChangeAccount);
        handlerTable.Add(typeof(MPSC_SL_START_GAME), OnStartGame);
        handlerTable.Add(typeof(MPSC_SL_TABLE_INFO), OnResTableInfo);
        handlerTable.Add(typeof(MPSC_SC_BETTING_CHIPS), OnResBettingChips);
        handlerTable.Add(typeof(MPSC_SL_EXTRAGAME_RESULT), OnExtraGameResult);
        handlerTable.Add(typeof(MPSC_SL62_RESULT_INFO), OnResResultInfo);
        handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES), OnCloseInfo);
        handlerTable.Add(typeof(MPSC_BANKRUPT), OnResBankrupt);
        handlerTable.Add(typeof(MPSC_R_STATUS_INFO), OnResRStatusInfo);
        handlerTable.Add(typeof(MPSC_STAGE_CLEAR), OnStageClear);
        handlerTable.Add(typeof(MPSC_SEAT_INFO), OnResSeatInfo);
        handlerTable.Add(typeof(MPSC_QUEST_COMPLETE), OnResQuestComplete);
        handlerTable.Add(typeof(MPSC_SL_OPTION_INFO), OnUserLevelLimit);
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

    void Awake()
    {
        // Runs before Start, so objManager is ready for the bFreeSpin_Count setter before any
        // handler can run.
        GlobalData.g_iMyUserNo = DataHelper.Instance().Find<UserNo>().userNo;
        objManager = GetComponent<ClassicObjManager>();
        sndPlayer = FindObjectOfType<N_SoundPlayer>();
    }

    // Use this for initialization
    void Start()
    {
        // Normal time scale keeps the WaitForSeconds delays in this class running at real speed.
        Time.timeScale = 1;

        AudioManager.Instance.SetBGM(SOUND_EFFECT.BGM_BIG_ADVENTURE);

        SceneManager.Instance.SetSceneObject(gameObject);

        InitHandlerTable();

        N_AchieveManager.Instance.initAchieveManager();
        N_AchieveManager.Instance.achieveAllOutCallBack = OnAllAhieveOut;
        N_AchieveManager.Instance.unHandleAchieveOutCallBack = OnUnHandleAhieveOut;

        // -1 equals SleepTimeout.NeverSleep, keeping the screen on during play.
        Screen.sleepTimeout = -1;

        // The shared top menu is moved under this scene's anchor before being initialised with
        // this object.
        AssignManager.Instance.goPanelTopMenu.transform.parent = nguiTopAnchor.transform;
        scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
        scrTopMenu.Init(gameObject);

        PopupManager.Instance.ClearLoading();
    }

    #region packetHandler
    /// <summary>
    /// Stores the option info and refreshes the bet list lock and auto-spin labels; unlike most
    /// handlers it leaves NetworkLock unchanged.
    /// </summary>
    IEnumerator OnUserLevelLimit(object packet)
    {
        Debug.LogWarning("OnUserLevelLimit");
        slotOptionInfo = packet as MPSC_SL_OPTION_INFO;

        objManager.setBetListLock();
        objManager.setAutoSpinListLabel();

        yield break;
    }

    IEnumerator OnResChangeAccount(object packet)
    {
        MPSC_CHANGE_ACCOUNT pck = packet as MPSC_CHANGE_ACCOUNT;

        // Server values are deltas and are added, whereas OnResTableInfo replaces the totals.
        GlobalData.userTotalAccount += pck.n64DBAccount;
        GlobalData.userTotalPlayingAccount += pck.n64InplayMoney;

        GlobalData.updateTopMenuMoney();

        // The post-increment logs the running count of account changes, starting at 0.
        Debug.Log(changeAccountNum++ + " OnResChangeAccount " + pck.n64DBAccount + " " + pck.n64InplayMoney);

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Stores the table action id that every spin request echoes, the free-spin count and the
    /// current bet, then marks the stage clear so spinContinue proceeds at once; if the server
    /// reports free spins, they start automatically.
    /// </summary>
    IEnumerator OnStartGame(object packet)
    {
        MPSC_SL_START_GAME pck = packet as MPSC_SL_START_GAME;

        dwTableActionID = pck.dwTableActionID;

        bFreeSpin_Count = pck.bFreeSpinCnt;

        objManager.setBetChipCurrent(pck.nBetMoney, pck.bPayLine);

        sentBetIndex = objManager.betTabObjs.SelectedIndex;

        addUserTutoArrow();

        isStageClear = true;

        spinContinue();

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Polls once per frame until OnStageClear sets the flag, then re-enters spinContinue.
    /// </summary>
    IEnumerator waitStageClear()
    {
        while (!isStageClear)
        {
            yield return 0;
        }

        spinContinue();
    }

    /// <summary>
    /// The two-second pause lets the free-spin message show before the next spin starts.
    /// </summary>
    IEnumerator spinInterval()
    {
        yield return new WaitForSeconds(2);
        spin();
    }
    /// <summary>
    /// Decides what follows a finished spin. Example: a normal spin whose result grants 5 free
    /// spins leaves freeSpinGet 0 and bFreeSpin_Count 5, so the mode becomes FreeSpin, 5 is shown
    /// and a spin follows after two seconds. During free spins with count 3 and freeSpinGet 2, it
    /// shows 2, raises the count to 5 and spins after the pause. With neither positive it returns
    /// to Normal and serves auto spin.
    /// </summary>
    void spinContinue()
    {
        Debug.Log("spinContinue ");

        if (!isStageClear)
        {
            StartCoroutine(waitStageClear());
        }
        else
        {
            if (bankrupPck != null)
            {
                // Handled here, between spins, and cleared so it runs only once.
                callOnePacketHandle(bankrupPck);

                bankrupPck = null;
            }

            // Free-spin path: the tutorial arrow is hidden and game-type buttons are disabled so
            // the mode cannot be changed mid-sequence.
            if (bFreeSpin_Count > 0 || freeSpinGet > 0)
            {
                isTutorialActived = false;
                if (tutoBetArrowObj != null)
                {
                    tutoBetArrowObj.SetActive(false);
                }

                objManager.setSpinBt(3);
                objManager.setActiveGameTypeBts(false);

                if (_espin != eSpin.FreeSpin)
                {
                    _espin = eSpin.FreeSpin;

                    objManager.showYouHaveFreeSpin(bFreeSpin_Count);

                    StartCoroutine(spinInterval());
                }
                else
                {
                    if (freeSpinGet > 0)
                    {
                        objManager.showYouHaveFreeSpin(freeSpinGet);

                        bFreeSpin_Count += freeSpinGet;

                        StartCoroutine(spinInterval());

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
                objManager.setActiveGameTypeBts(true);

                if (_espin != eSpin.Normal)
                {
                    _espin = eSpin.Normal;
                }

                objManager.setSpinBt(0);
                objManager.betBt.SetActive(true);
                // Example: choosing 10 gives ten further spins; the counter goes from 10 to 9 on
                // the first, and the spin that brings it to 0 is still sent before auto mode turns
                // off.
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
    }

    public void showAutoSpinList()
    {
        sndPlayer.playSound((byte)SOUND_GENERAL.BUTTON);

        objManager.autoSpinList.SetActive(true);
    }

    public void selectAutoSpin(tk2dUIItem p_item)
    {
        sndPlayer.playSound((byte)SOUND_GENERAL.BUTTON);

        // The index comes from the item's name, so "autoSpin2" selects objManager.autoSpinCnts[2];
        // a name without a number after that text makes int.Parse throw.
        int autoSpinIndex = int.Parse(p_item.name.Replace("autoSpin", string.Empty));
        setAutoSpin(true, objManager.autoSpinCnts[autoSpinIndex]);

        objManager.autoSpinList.SetActive(false);
    }

    /// <summary>
    /// When turned on while idle (status End) with no free spins left, the first spin starts at
    /// once; otherwise the count is consumed by spinContinue after the current spin.
    /// </summary>
    void setAutoSpin(bool p_isAuto, int p_autoSpinCnt = 0)
    {
        if (p_isAuto)
        {
            isAutoSpin = true;
            objManager.setAutoSpin(1);
            nowAutoSpinCnt = p_autoSpinCnt;

            if (gameStatus == eSLGameStatus.End && bFreeSpin_Count == 0)
            {
                nowAutoSpinCnt--;
                spin();
                if (nowAutoSpinCnt <= 0)
                {
                    setAutoSpin(false);
                }
            }
        }
        else
        {
            objManager.setAutoSpin(0);

            isAutoSpin = false;
        }
    }

    public void autoSpinOff()
    {
        sndPlayer.playSound((byte)SOUND_GENERAL.BUTTON);

        setAutoSpin(false);
    }

    public void spin()
    {
        // Clears the win label before the new spin; sendSpinPacket may still abort without
        // sending.
        winchipUpdater.setLabelLongWithOrigin(0);

        gameStatus = eSLGameStatus.Spin;

        StartCoroutine(sendSpinPacket());
    }

    void OnDestroy()
    {
        // The warning toast is created through PopupManager, not under this object, so it is
        // destroyed explicitly.
        if(spinTimeMsgToast != null)
            Destroy(spinTimeMsgToast);
    }

    /// <summary>
    /// If stopSpinTimeToast is not called within 10 seconds, shows the network-condition toast; any
    /// earlier toast is destroyed first.
    /// </summary>
    IEnumerator spinTimeCheck()
    {
        if(spinTimeMsgToast != null)
            Destroy(spinTimeMsgToast);

        yield return new WaitForSeconds(10);//스핀이 10초 넘어가면
        spinTimeMsgToast = PopupManager.Instance.showToastMsg(StringPack.STRING_CHECK_NET_CONDITION, 10 * 1000);//경고 표시
    }

    void startSpinTimeToast()
    {
        stopSpinTimeToast();

        // Started by name so that StopCoroutine("spinTimeCheck") can stop it; a name-based stop
        // only affects coroutines started by name.
        StartCoroutine("spinTimeCheck");
    }

    void stopSpinTimeToast()
    {
        StopCoroutine("spinTimeCheck");

        if (spinTimeMsgToast != null)
        {
            // An existing toast is faded out rather than destroyed; DontRequireReceiver avoids an
            // error if it has no setFadeTime method.
            spinTimeMsgToast.SendMessage("setFadeTime", 0, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Builds and sends one spin request unless the game is quitting or a request is pending. A
    /// normal spin deducts bet times lines locally: bet 100 on 20 lines with 1,500 money gives
    /// -500, so it aborts, stops auto spin and returns to idle; with 3,000 it stores 1,000 and adds
    /// 2,000 to the points. A free spin counts down instead and sends the fixed value 255 as bet
    /// money.
    /// </summary>
    public IEnumerator sendSpinPacket()
    {
        if (N_GData.instance.isGameQuiting) yield break;

        if (isSpined == true)
            yield break;

        MPCS_SL_SELECT_REQ selectResPck = new MPCS_SL_SELECT_REQ();

        selectResPck.HWord = FPPacketSL.HPD_SL62;
        selectResPck.LWord = FPPacketSL.MPCS_SL_SELECT_REQ_TAG;

        startSpinTimeToast();
        PopupManager.Instance.hideJackpotGuide();

        long lGameMoney = GlobalData.g_lGameMoney;

        switch (_espin)
        {
            case eSpin.Normal:

                deleteTutoArrow();

                objManager.setSpinBt(1);

                rillManager.deleteAllStickyWildAni();

                sentBetIndex = objManager.betTabObjs.SelectedIndex;

                selectResPck.nBetMoney = (int)objManager.getBetChip();

                lastBetMoney = objManager.getBetChip();

                lGameMoney -= objManager.getBetChip() * (long)objManager.getSelectedLine();

                if (lGameMoney < 0)//베팅할 금액이 없다면.
                {
                    Debug.LogWarning("Error not Money");

                    stopSpinTimeToast();

                    // The store popup is skipped when bet tab index 0 is selected.
                    if (sentBetIndex != 0)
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
                else
                {
                    // The same bet total is added to the FP point and the level gauge before the
                    // reduced money is saved.
                    GlobalData.g_lFPPoint += (objManager.getBetChip() * (long)objManager.getSelectedLine());
                    AssignManager.Instance.gameLVTopUI.gamePoint += objManager.getBetChip() * (long)objManager.getSelectedLine();
                    scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
                    GlobalData.SetUserGameMoney(lGameMoney);
                }
                break;

            case eSpin.FreeSpin:

                bFreeSpinedCount++;
                bFreeSpin_Count--;

                objManager.setSpinBt(3);

                selectResPck.nBetMoney = 255;

                lastBetMoney = objManager.getBetChip();

                break;
        }

        objManager.betBt.SetActive(false);

        rillManager.startRoll();

        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(GlobalData.g_lTotAccount, 0.50f);

        selectResPck.bPayLine = objManager.getSelectedLine();
        selectResPck.dwTableActionID = dwTableActionID;
        selectResPck.wKeyIndex = 0;
        selectResPck.bRelay = 0;
        selectResPck.bPacketType = 0;

        NetworkManager.SendPacketToGame(selectResPck);

        // Set only after the packet is sent, so an aborted spin leaves spinning allowed.
        isSpined = true;
        yield return 0;
    }

    /// <summary>
    /// Ignored during auto spin or free spins, since spinContinue starts those spins itself.
    /// </summary>
    public void spinClick()
    {
        sndPlayer.playSound(1);

        if (isAutoSpin)
            return;

        if (_espin != eSpin.Normal)
            return;

        deleteTutoArrow();

        spin();
    }
    #endregion

    //퀘스트 달성 완료 여부를 전달 받음
    IEnumerator OnResQuestComplete(object packet)
    {
        MPSC_QUEST_COMPLETE pck = packet as MPSC_QUEST_COMPLETE;

        Debug.Log("Quest Complete Packet : " + pck.wQuestInx);

        QuestManager.Instance.RegisterCompleteQuest(pck.wQuestInx);
        QuestManager.Instance.CheckShowCompleteQuest();

        NetworkLock = false;
        yield break;
    }

    IEnumerator popNextInterval(float p_time)
    {
        yield return new WaitForSeconds(p_time);
    }

    /// <summary>
    /// Dequeues one packet from the given queue and starts its handler; a packet with no handler is
    /// dropped silently. The parameter hides the field of the same name.
    /// </summary>
    public void popPacketQueue(Queue<object> packetQueue)
    {
        lock (packetQueue)
        {
            object packet = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;

            if (packet != null)
            {
                Type type = packet.GetType();
                if (handlerTable.ContainsKey(type))
                    StartCoroutine(handlerTable[type](packet));
            }
        }
    }

    /// <summary>
    /// Bypasses both queues and NetworkLock; spinContinue uses it for the held bankrupt packet.
    /// </summary>
    public void callOnePacketHandle(object p_packet)
    {
        Type type = p_packet.GetType();
        if (handlerTable.ContainsKey(type))
            StartCoroutine(handlerTable[type](p_packet));
    }
    //패킷 핸들러 1개만 있으면 처리할 수 있는 큐
    public void OnPacket(object pck)
    {
        // Achievement packets skip the queues entirely, and a bankrupt packet overwrites any one
        // already held, so only the latest is kept.
        Type type = pck.GetType();

        Debug.Log("OnPacket ####### " + type.ToString());

        if (typeof(MPSC_ACHIEVE_INFO) == type)
        {
            N_AchieveManager.Instance.addAchieve(pck);
        }
        else if (typeof(MPSC_BANKRUPT) == type)
        {
            bankrupPck = pck;
            return;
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
    /// The quick queue is served first by Update.
    /// </summary>
    public void OnQuickPacket(object pck)
    {
        lock (quickPacketQueue)
        {
            quickPacketQueue.Enqueue(pck);
        }
    }

    /// <summary>
    /// Handles at most one packet per frame. When the quick queue yields a packet the frame ends,
    /// even if its type has no handler, so normal packets wait until the quick queue is empty.
    /// </summary>
    void Update()
    {
        if (NetworkManager.instance)
            NetworkManager.instance.PopPacket();

        if (NetworkLock)
        {
            return;
        }

        lock (quickPacketQueue)
        {
            object packet = quickPacketQueue.Count > 0 ? quickPacketQueue.Dequeue() : null;

            if (packet != null)
            {
                Type type = packet.GetType();
                if (handlerTable.ContainsKey(type))
                {
                    Debug.Log("Quick Packet Queue Deque! " + type.Name);
                    StartCoroutine(handlerTable[type](packet));
                }
                return;
            }
        }

        lock (packetQueue)
        {
            object packet = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;

            if (packet == null)
                return;

            Type type = packet.GetType();
            if (handlerTable.ContainsKey(type))
            {
                Debug.Log("Packet Queue Deque! " + type.Name);
                StartCoroutine(handlerTable[type](packet));
            }
            else
            {
                Debug.Log("Received Game Packet, but Not handled. " + packet.GetType().Name);
            }
        }
    }

    public void showCointEffect(long p_gainMoney)
    {
        // No coin effect for zero or negative gain, or when a big win is pending in the
        // achievement manager.
        if (p_gainMoney <= 0)
            return;

        if (N_AchieveManager.Instance.isHasBigWin())
            return;
        
        CPopupManager.Instance.showEarnMoneyCoinEff(p_gainMoney, 0, objManager.getTotalBet());
    }

    /// <summary>
    /// Adds the earning to the playing account at once but refreshes the top menu only after one
    /// second, hides the label after 2.5 seconds, and the last wait just delays the end of the
    /// coroutine. The total bet passed is the chip at sentBetIndex times 30.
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

        earnMoney.setLabelLongTextTween(earn, 0f, 0.7f);

        GlobalData.userTotalPlayingAccount += earn;

        yield return new WaitForSeconds(1f);

        GlobalData.updateTopMenuMoney();

        yield return new WaitForSeconds(1.5f);

        earnMoney.gameObject.SetActive(false);

        yield return new WaitForSeconds(1.3f);
    }

    public void setEarnMoney()
    {

    }

    #region PacketHandler
    IEnumerator OnResSeatInfo(object packet)
    {
        MPSC_SEAT_INFO pck = packet as MPSC_SEAT_INFO;

        GlobalData.g_bMySeat = pck.cSeat;

        yield break;
    }

    IEnumerator OnResTableInfo(object packet)
    {
        MPSC_SL_TABLE_INFO pck = packet as MPSC_SL_TABLE_INFO;

        // Replaces both totals instead of adding, and sets status End so setAutoSpin can start a
        // spin at once.
        GlobalData.userTotalAccount = pck.n64DBAccount;
        GlobalData.userTotalPlayingAccount = 0;

        Debug.Log("nSocialIndex OnResTableInfo DBAccount = " + pck.n64DBAccount);
        GlobalData.updateTopMenuMoney();
        AndroidManager.Instance.sendBuyPacket();
        gameStatus = eSLGameStatus.End;

        NetworkLock = false;
        yield break;
    }

    IEnumerator OnResBettingChips(object packet)
    {
        MPSC_SC_BETTING_CHIPS pck = packet as MPSC_SC_BETTING_CHIPS;

        // The chip list is kept here for the jackpot guide and also given to objManager for the
        // bet tabs.
        n64BetChip = pck.n64BetChip;
        objManager.setBetChips(pck.n64BetChip);

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Applies a spin result: stops the slow-network warning, advances the level UI counter, works
    /// out the free spins won and passes the result to the reels.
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

        freeSpinGet = 0;

        MPSC_SL62_RESULT_INFO pck = packet as MPSC_SL62_RESULT_INFO;

        resultGainMoney = pck.n64GainMoney;

        // A result makes the stage not clear, so spinContinue waits for MPSC_STAGE_CLEAR.
        isStageClear = false;

        // Server count minus local count. Example: local 3 after sending a free spin and server 5
        // gives 2 won.
        freeSpinGet = (byte)(pck.bFreeSpin_Count - bFreeSpin_Count);

        // First free spins won from a normal spin are taken directly, so spinContinue enters
        // free-spin mode with the full count and nothing to add.
        if (bFreeSpin_Count <= 0 && _espin != eSpin.FreeSpin)
        {
            freeSpinGet = 0;
            bFreeSpin_Count = pck.bFreeSpin_Count;
        }

        rillManager.setResult(pck);

        // The next spin request must carry the id from this result.
        dwTableActionID = pck.dwTableActionID;

        Debug.Log("bFreeSpin_Count " + bFreeSpin_Count);

        NetworkLock = false;
        yield break;
    }

    public void clickSkip()
    {
        rillManager.skip();
    }

    public void clickStopBt()
    {
        sndPlayer.playSound(1);

        stopBt.SetActive(false);

        // In free-spin mode the spin button keeps its free-spin state.
        if (_espin != eSpin.FreeSpin)
            objManager.setSpinBt(4);

        rillManager.rillStop();
    }

    /// <summary>
    /// Runs when the reels stop: optionally requests the time bonus, updates the level gauge and
    /// experience, clears isSpined and starts popping achievements; OnAllAhieveOut, set in Start,
    /// is the callback that continues the spin.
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
                        // Returns false without adding parameters when the user number is 0 or the
                        // login token is empty.
                        if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
                        {
                            return false;
                        }
                        el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken).AddURiParam(0);
                        return true;
                    })
                    .SetCallback(ApiTimeBonusCallback)
            );
        }

        AssignManager.Instance.gameLVTopUI.updateGage();
        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();

        isSpined = false;
        objManager.setSpinBt(1);

        N_AchieveManager.Instance.totalBet = objManager.getTotalBet();

        N_AchieveManager.Instance.popNextAchieve();
    }

    /// <summary>
    /// Only PROC_STAT "00" registers a time bonus, and not if the "timebonus" pref was stored
    /// meanwhile; the other codes are ignored and a failed call is only logged.
    /// </summary>
    void ApiTimeBonusCallback(MGASClient.RESULT result, string text)
    {
        if (result == MGASClient.RESULT.SUCCESS)
        {
            Debug.Log(string.Format("CBApiTimeBonusCollect => {0}", text));
            SimpleJSON.JSONNode n = SimpleJSON.JSON.Parse(text);
            if (n == null)
            {
                return;
            }
            Debug.Log("ClassicSlotManager::ReceiveApi Node:" + n.ToString());
            switch (n["Result"]["PROC_STAT"].Value)
            {
                case "00":
                    if (PlayerPrefs.HasKey("timebonus"))
                    {
                        return;
                    }
                    int iBonusType = n["List"]["BONUS_TYPE"].AsInt;
                    int iRemainSecond = n["List"]["REMAIN_SECOND"].AsInt;
                    GameManager.Instance.RegisterTimeBonus(iBonusType, iRemainSecond);
                    break;
                case "21":
                    break;
                case "22":
                    break;
                case "23":
                    break;
            }


        }
        else // Error
        {
            FailedCBApiTimeBonus();
        }
    }

    void FailedCBApiTimeBonus()
    {
        Debug.Log("FailedCBApiTimeBonusInfo");
    }

    /// <summary>
    /// Keeps the local and server totals for the top-menu update, goes to the lobby, and stops
    /// every coroutine on this object, leaving NetworkLock as it is.
    /// </summary>
    IEnumerator OnCloseInfo(object packet)
    {
        MPSC_CONNECT_CLOSE_RES pck = packet as MPSC_CONNECT_CLOSE_RES;

        GlobalData.tGAccountMoney = GlobalData.g_lTotAccount;
        GlobalData.tSTAccountMoney = pck.n64TotalAccount;

        GlobalData.updateTopMoneyWithServerTotal();

        NetworkManager.instance.OnGotoCasinoLobby();

        StopAllCoroutines();
        yield break;
    }

    IEnumerator OnResBankrupt(object packet)
    {
        MPSC_BANKRUPT pck = packet as MPSC_BANKRUPT;
        Debug.Log("OnResBankrupt dwBankruptSeatMark:" + pck.dwBankruptSeatMark);

        PopupManager.Instance.ShowBankup();
        PopupManager.Instance.ShowOffer();

        // NetworkLock is released only after the popups have had two seconds.
        yield return new WaitForSeconds(2);

        NetworkLock = false;
        yield break;
    }
    IEnumerator OnResRStatusInfo(object packet)
    {
        MPSC_R_STATUS_INFO pck = packet as MPSC_R_STATUS_INFO;

        // Only status type 4 is handled; it renews the jackpot amount, and the guide is set up the
        // first time only.
        if (pck.bType == 4)
        {
            AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().OnJackpotRenew(pck.n64Data);
            if (!isJackpotGuideShow)
            {
                PopupManager.Instance.initJackpotGuide(0, null, pck.n64Data, n64BetChip[3], n64BetChip);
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
        get
        {
            return _jackpotMoney;
        }
        set
        {
            _jackpotMoney = value;
        }
    }

    /// <summary>
    /// Releases waitStageClear; NetworkLock is not touched.
    /// </summary>
    IEnumerator OnStageClear(object packet)
    {
        isStageClear = true;

        yield break;
    }

    IEnumerator OnExtraGameResult(object packet)
    {
        MPSC_SL_EXTRAGAME_RESULT pck = packet as MPSC_SL_EXTRAGAME_RESULT;

        // Reports the free spins counted since the last extra-game result, then resets the counter
        // for the next sequence.
        objManager.showFreeSpinResult(bFreeSpinedCount, pck.n64TotalEarnMoney, freeSpinResultClose);

        bFreeSpinedCount = 0;

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Checks the level needed for the current game type; if the user is below it, shows a popup
    /// whose close goes to the lobby and returns without popping achievements. The loop stops at
    /// the first entry for this game type.
    /// </summary>
    public void freeSpinResultClose()
    {
        if (!isLockCheck)
        {
            foreach (var data in N_GData.instance.gameOpenConditionByUserLv)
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

    public void onEventOutMsgClose()
    {
        Destroy(msgPop);
        NetworkManager.instance.OnGotoCasinoLobby();

        StopAllCoroutines();
    }
    #endregion

    public void addUserTutoArrow()
    {
        // The arrow appears only for a user with no game points yet, when it is not already active
        // and the object still exists.
        if (AssignManager.Instance.gameLVTopUI.gamePoint > 0)
            return;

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

    public void deleteTutoArrow()
    {
        if (tutoBetArrowObj != null)
        {
            Destroy(tutoBetArrowObj);
            // Nulled after Destroy so later checks skip it; isTutorialActived stays as it was.
            tutoBetArrowObj = null;
        }
    }

    public void OnAllAhieveOut()
    {
        objManager.setBetListLock();
        objManager.setAutoSpinListLabel();

        // More achievements still queued are popped first; only when none remain does the spin end
        // and spinContinue run.
        if (N_AchieveManager.Instance.achieveCnt > 0)
        {
            N_AchieveManager.Instance.popNextAchieve();
        }
        else
        {
            gameStatus = eSLGameStatus.End;

            winchipUpdater.setLabelLongWithOrigin(resultGainMoney);

            spinContinue();
        }
    }

    public void OnUnHandleAhieveOut(object pck)
    {

    }
}
