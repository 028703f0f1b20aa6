/*
 * Runs one slot-machine scene: it takes server packets, dispatches each to a coroutine handler
 * looked up by the packet's runtime type, sends spin requests, and moves play between normal,
 * free-spin and respin modes. Incoming packets go through OnPacket and OnQuickPacket into queues,
 * and Update dispatches at most one of them per frame, quick ones first, and none while
 * NetworkLock is true. Achievement and extra-game packets go to N_AchieveManager instead, and its
 * callbacks OnAllAhieveOut and OnUnHandleAhieveOut bring control back here. A spin runs spin, then
 * sendSpinPacket (charges the bet and queues the request), then OnResResultInfo, then onSpinEnd,
 * then the achievement chain, then spinContinue, which picks the next step. Outgoing packets wait
 * in sendPacketQueue until OnStartGame sets isCanSendPacket.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AliceSlotManager : MonoBehaviour
{
    /// <summary>
    /// Each handler is a coroutine that takes the packet as object and casts it to its own packet
    /// type.
    /// </summary>
    private delegate IEnumerator PacketHandler(object packet);
    /// <summary>
    /// Keyed by the packet's exact GetType(), so a subclass of a registered type finds no handler.
    /// Built once by InitHandlerTable from Start.
    /// </summary>
    private Dictionary<System.Type, PacketHandler> handlerTable;
    /// <summary>
    /// Static, so it is shared by every instance. Awake overwrites it with whatever
    /// FindObjectOfType returns in the current scene.
    /// </summary>
    public static N_SoundPlayer sndPlayer = null;
    /// <summary>
    /// While true, Update stops taking incoming packets. Most handlers set it back to false as
    /// their last step.
    /// </summary>
    private bool networkLock;
    private AliceSlotObjManager objManager;
    public AliceSlotRillmanager rillManager;
    public N_UITKTextNumUpdater winchipUpdater;
    public N_UITKTextNumUpdater totalWinchipUpdater;
    public Spine.Unity.SkeletonAnimation[] bgAnis;
    private PanelTopUIMenu scrTopMenu;
    public GameObject nguiTopAnchor;
    public MPSC_SL_OPTION_INFO slotOptionInfo;
    /// <summary>
    /// General incoming queue, filled by OnPacket and drained one packet per frame by Update. Every
    /// access locks the queue object itself.
    /// </summary>
    Queue<object> packetQueue = new Queue<object>(64);
    /// <summary>
    /// Filled by OnQuickPacket. Update drains it before packetQueue, so any waiting quick packet
    /// delays the general queue by a frame.
    /// </summary>
    Queue<object> quickPacketQueue = new Queue<object>(64);
    /// <summary>
    /// Only read by popNextAchieveQueue, which hands it to popPacketQueue.
    /// </summary>
    Queue<object> achieveQueue = new Queue<object>(64);
    /// <summary>
    /// Outgoing requests. Update sends at most one per frame, and only after isCanSendPacket has
    /// been set.
    /// </summary>
    Queue<HS_PK_HEADER> sendPacketQueue = new Queue<HS_PK_HEADER>(64);

    /// <summary>
    /// Starts true. sendSpinPacket clears it and OnResResultInfo sets it again, so OnStartGame can
    /// tell that a reconnect happened while a spin result was still owed.
    /// </summary>
    bool isResultRecived = true;


    private eSLGameStatus gameStatus;
    private int changeAccountNum;
    public uint dwTableActionID;
    private int nSocialIndex;
    private byte _bFreeSpin_Count;
    private byte _bReSpin_Count;
    public eSpin _espin;
    int sentBetIndex;
    /// <summary>
    /// The setter copies the value into objManager.freeSpinCnt, so each change, including the
    /// decrement in sendSpinPacket, reaches the UI counter. It needs objManager, which Awake
    /// assigns.
    /// </summary>
    public byte bFreeSpin_Count
    {
        get { return _bFreeSpin_Count; }
        set { _bFreeSpin_Count = value; objManager.freeSpinCnt = bFreeSpin_Count; }
    }

    /// <summary>
    /// Mirrors the respin count into objManager.reSpinCnt in the same way as bFreeSpin_Count.
    /// </summary>
    public byte bReSpin_Count
    {
        get { return _bReSpin_Count; }
        set { _bReSpin_Count = value; objManager.reSpinCnt = bReSpin_Count; }
    }

    private bool _isStageClear;

    /// <summary>
    /// Gate for spinContinue. OnResResultInfo sets it false, and OnStageClear or OnStartGame sets
    /// it true. While it is false, spinContinue defers to waitStageClear.
    /// </summary>
    private bool isStageClear
    {
        get { return _isStageClear; }
        set { _isStageClear = value; }
    }

    private bool NetworkLock
    {
        get { return networkLock; }
        set { networkLock = value; }
    }
    public byte bBonusStep;
    /// <summary>
    /// Caches objManager before anything else, because the property setters for free spins, respins
    /// and gauge all dereference it.
    /// </summary>
    private void Awake()
    {
        GlobalData.g_iMyUserNo = DataHelper.Instance().Find<UserNo>().userNo;
        objManager = GetComponent<AliceSlotObjManager>();
        rillManager = FindObjectOfType<AliceSlotRillmanager>();
        sndPlayer = FindObjectOfType(typeof(N_SoundPlayer)) as N_SoundPlayer;
        if (N_Utils.is4x3Resolution())
        {
        }
    }

    /// <summary>
    /// Unity calls Start before the first Update, so handlerTable exists by the time Update first
    /// looks up a packet type.
    /// </summary>
    private void Start()
    {
        Time.timeScale = 1f;
        AudioManager.Instance.SetBGM(3, false);
        SceneManager.Instance.SetSceneObject(gameObject);
        InitHandlerTable();

        N_AchieveManager.Instance.initAchieveManager();
        // These two callbacks are how N_AchieveManager hands control back: one when its queue runs
        // out, one for a packet it does not display itself.
        N_AchieveManager.Instance.achieveAllOutCallBack = OnAllAhieveOut;
        N_AchieveManager.Instance.unHandleAchieveOutCallBack = OnUnHandleAhieveOut;


        // A sleepTimeout of -1 is Unity's NeverSleep, which keeps the screen awake during play.
        Screen.sleepTimeout = -1;
        // Moves the shared top-menu object under this scene's NGUI anchor before initialising it
        // with this GameObject.
        AssignManager.Instance.goPanelTopMenu.transform.parent = nguiTopAnchor.transform;
        scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
        scrTopMenu.Init(gameObject);
        PopupManager.Instance.ClearLoading();
    }

    /// <summary>
    /// Stores the option info, then refreshes the bet-list lock and the auto-spin labels. Unlike
    /// most handlers it leaves NetworkLock unchanged.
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
    /// Adds the packet's amounts to the stored totals, whereas OnResTableInfo overwrites them.
    /// changeAccountNum only numbers the log lines.
    /// </summary>
    IEnumerator OnResChangeAccount(object packet)
    {
        MPSC_CHANGE_ACCOUNT pck = packet as MPSC_CHANGE_ACCOUNT;
        GlobalData.userTotalAccount += pck.n64DBAccount;
        GlobalData.userTotalPlayingAccount += pck.n64InplayMoney;
        GlobalData.updateTopMenuMoney();
        Debug.Log(changeAccountNum++ + " OnResChangeAccount " + pck.n64DBAccount + " " + pck.n64InplayMoney);
        NetworkLock = false;
        yield break;
    }


    private bool isInited;
    /// <summary>
    /// The first call initialises the table state. Any later call, after a reconnect, only
    /// re-enables sending and, if a spin result was still pending, asks NetworkManager to reconnect
    /// to the game again.
    /// </summary>
    IEnumerator OnStartGame(object packet)
    {
        MPSC_SL82_START_GAME pck = packet as MPSC_SL82_START_GAME;

        //네트워크 재연결 후 (resultpck을 받지 않은체) 다시 접속하면 요청을 다시 보냄
        if (!isResultRecived && isInited)
            NetworkManager.instance.tryConnectToNowGame(true);

        // From here Update may flush sendPacketQueue, including requests queued while
        // disconnected.
        isCanSendPacket = true;

        if (isInited)
            yield break;

        isInited = true;
        dwTableActionID = pck.dwTableActionID;
        bFreeSpin_Count = pck.bFreeSpinCnt;
        objManager.setBetChipCurrent(pck.dwBetMoney);
        sentBetIndex = objManager.betTabObjs.SelectedIndex;
        // Keeps one gauge value per bet tab. For example, with tab 2 selected, bGaugeArr[2] goes
        // through the bGaugeCount setter to the potion gauge.
        bGaugeArr = pck.bGaugeCnt;
        bGaugeCount = bGaugeArr[objManager.betTabObjs.SelectedIndex];
        addUserTutoArrow();
        Debug.Log("OnStartGame bFreeSpin_Count " + bFreeSpin_Count);


        // Marked clear here so the spinContinue calls below run at once instead of waiting.
        isStageClear = true;
        // A pending bonus resumes the scatter spin on the reels. Otherwise spinContinue chooses
        // the mode from the restored free-spin count.
        if (pck.bBonus > 0)
        {
            rillManager.isBonusGame = true;
            rillManager.showScatterSpin();
        }
        else
        {
            if (bFreeSpin_Count > 0)
            {
                spinContinue();
            }
            else
            {
                spinContinue();
            }
        }
        NetworkLock = false;
    }

    /// <summary>
    /// Checks once per frame until OnStageClear or OnStartGame sets isStageClear, then retries
    /// spinContinue.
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
    /// Waits 4 seconds, reads the current bet chip, then spins. showScatterInterval uses it to
    /// start a spin after announcing new free spins.
    /// </summary>
    IEnumerator spinInterval()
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
    /// Decides what follows a finished spin, with priority respin, then free spin, then normal. The
    /// first call in a new mode only switches the UI, and the actual spin starts on a later call
    /// once _espin already matches. It returns early while a bonus game or a UI change is running.
    /// </summary>
    void spinContinue()
    {
        Debug.Log("spinContinue ");
        if (rillManager.isBonusActived || objManager.isUIChanging)
            return;
        if (!isStageClear)
        {
            StartCoroutine(waitStageClear());
            return;
        }

        // A bankruptcy packet that OnPacket held back is dispatched here, between spins, then
        // cleared so it runs only once.
        if (bankrupPck != null)
        {
            callOnePacketHandle(bankrupPck);
            bankrupPck = null;
        }


        if (bReSpin_Count > 0)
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
        else if (bFreeSpin_Count > 0 || freeSpinGet > 0)
        {
            isTutorialActived = false;
            if (tutoBetArrowObj != null)
                tutoBetArrowObj.SetActive(false);
            objManager.closeTabs();
            objManager.betBt.SetActive(false);
            if (_espin != eSpin.FreeSpin)
            {
                _espin = eSpin.FreeSpin;
                objManager.changeToUIMode(true, bFreeSpin_Count);
            }
            else
            {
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
        // Line-bet labels are refreshed only outside free-spin and respin modes.
        if ((_espin != eSpin.FreeSpin && _espin != eSpin.ReSpin))
        {
            objManager.setLineBetLabels();
        }
    }

    /// <summary>
    /// Waits 3 seconds, shows the award and adds it to the count, then schedules the next spin. For
    /// example, 5 remaining plus 3 awarded gives 8.
    /// </summary>
    IEnumerator showScatterInterval()
    {
        yield return new WaitForSeconds(3f);
        objManager.showYouHaveFreeSpin(freeSpinGet);
        bFreeSpin_Count += freeSpinGet;
        StartCoroutine(spinInterval());
        freeSpinGet = 0;
    }

    /// <summary>
    /// Decrements before spinning and turns auto off once the count reaches 0. With 2 left, this
    /// spin leaves 1; on the next call the count reaches 0 and auto-spin ends after that spin
    /// starts.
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
            objManager.betBt.SetActive(true);
        }
    }

    public void showAutoSpinList()
    {
        sndPlayer.playSound(1);
        objManager.autoSpinList.SetActive(true);
    }

    public void selectAutoSpin(tk2dUIItem p_item)
    {
        // Reads the index from the item name, so "autoSpin2" picks autoSpinCnts[2]. int.Parse
        // throws if what remains after removing the prefix is not an integer.
        int index = int.Parse(p_item.name.Replace("autoSpin", string.Empty));
        setAutoSpin(true, objManager.autoSpinCnts[index]);
        objManager.autoSpinList.SetActive(false);
    }

    /// <summary>
    /// When enabling while idle (status End and no free spins), the first auto spin starts at once
    /// and uses one count. Otherwise the count waits for checkAutoSpin. Disabling zeroes the count
    /// and resets the UI.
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
        sndPlayer.playSound(1);
        setAutoSpin(false);
    }
    /**
     * nowAutoSpinCnt : 오토스핀 카운트.
     * 
     * */
    int _nowAutoSpinCnt;
    /// <summary>
    /// The setter writes into autoSpinCntTxt, so that field must be assigned before any auto-spin
    /// count is set.
    /// </summary>
    private int nowAutoSpinCnt
    {
        get { return _nowAutoSpinCnt; }
        set { _nowAutoSpinCnt = value; autoSpinCntTxt.text = _nowAutoSpinCnt.ToString(); }
    }

    public tk2dTextMesh autoSpinCntTxt;
    GameObject spinTimeMsgToast;
    bool isAutoSpin;
    byte bFreeSpinedCount;
    byte bReSpinedCount;
    public bool isSpined;
    long spinBetMoney;
    byte freeSpinGet;
    public bool isBonusGameResult;
    public MPSC_ACHIEVE_INFO jackpotAchivePck;

    bool isCanSendPacket;

    /// <summary>
    /// The win label and status are reset even when it returns early. isSpined blocks a second
    /// request until onSpinEnd clears it.
    /// </summary>
    public void spin()
    {
        winchipUpdater.setLabelLongWithOrigin(0);
        gameStatus = eSLGameStatus.Spin;
        if (isSpined) { return; }


        StartCoroutine(sendSpinPacket());
    }

    private void OnDestroy()
    {
        if (spinTimeMsgToast != null) Destroy(spinTimeMsgToast);
    }

    /// <summary>
    /// Shows the network-condition toast if 10 seconds pass before stopSpinTimeToast stops this
    /// coroutine.
    /// </summary>
    IEnumerator spinTimeCheck()
    {
        if (spinTimeMsgToast != null) Destroy(spinTimeMsgToast);
        yield return new WaitForSeconds(10f);
        spinTimeMsgToast = PopupManager.Instance.showToastMsg(StringPack.STRING_CHECK_NET_CONDITION, 10000f, 1000);
    }

    public void startSpinTimeToast()
    {
        stopSpinTimeToast();
        // Started with the string overload because StopCoroutine(string) only stops coroutines
        // started by name.
        StartCoroutine("spinTimeCheck");
    }

    private void stopSpinTimeToast()
    {
        StopCoroutine("spinTimeCheck");
        // A fade time of 0 ends the toast at once. DontRequireReceiver avoids an error if no
        // component handles setFadeTime.
        if (spinTimeMsgToast != null) spinTimeMsgToast.SendMessage("setFadeTime", 0, SendMessageOptions.DontRequireReceiver);
    }

    long[] n64BetChip;
    long resultGainMoney;
    byte bWinningMode;
    public long lastBetMoney;
    public byte[] bGaugeArr;
    private byte _bGaugeCount;
    public GameObject stopBt;
    public GameObject skipBt;
    public AliceSlotBonusGame bonusGame;

    /// <summary>
    /// Builds the select request according to _espin. Normal mode charges the bet locally and
    /// free-spin mode uses up one free spin. It then starts the reels, queues the request for
    /// Update to send and sets isSpined.
    /// </summary>
    public IEnumerator sendSpinPacket()
    {
        if (N_GData.instance.isGameQuiting) {
            yield break;
        }

        MPCS_SL82_SELECT_REQ selectResPck = new MPCS_SL82_SELECT_REQ();
        selectResPck.HWord = FPPacketSL82.HPD_SL82;
        selectResPck.LWord = FPPacketSL82.MPCS_SL82_SELECT_REQ_TAG;
        Debug.Log("MPCS_SL82_SELECT_REQ sendSpinPacket ");
        startSpinTimeToast();
        PopupManager.Instance.hideJackpotGuide();
        long tempMoney = GlobalData.g_lGameMoney;

        switch (_espin)
        {
            case eSpin.Normal:
                objManager.setLineBetLabels(spinBetMoney);
                sndPlayer.playBGM(0);
                deleteTutoArrow();

                objManager.setSpinBt(1);
                sentBetIndex = objManager.betTabObjs.SelectedIndex;
                selectResPck.dwBetMoney = (uint)spinBetMoney;
                selectResPck.bActionType = 0;
                lastBetMoney = spinBetMoney;
                // Total cost is the per-line bet times the selected lines. For example, a bet of
                // 100 on 20 lines with 1500 in hand leaves -500, so the spin is refused.
                tempMoney -= spinBetMoney * objManager.getSelectedLine();

                if (tempMoney < 0)
                {
                    Debug.LogWarning("Error not Money");
                    stopSpinTimeToast();
                    // The store popup appears only when a higher bet tab than the first was
                    // selected.
                    if (sentBetIndex != 0)
                        PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_STORE_GETCHIP, PopupManager.Instance.ShowStore, false);//잉여금을 모두 소진하였으니 칩을 충전해주세요
                    // Returns to the idle state and cancels auto-spin, since no request was sent.
                    gameStatus = eSLGameStatus.End;
                    nowAutoSpinCnt = 0;
                    objManager.setSpinBt(0);
                    objManager.betBt.SetActive(true);
                    isAutoSpin = false;
                    yield break;
                }
                objManager.lastBetIndex = objManager.findBetIndex(lastBetMoney);
                // Experience points and the level gauge both grow by the total bet just charged.
                GlobalData.g_lFPPoint += spinBetMoney * objManager.getSelectedLine();
                AssignManager.Instance.gameLVTopUI.gamePoint += spinBetMoney * objManager.getSelectedLine();
                scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
                Debug.Log("spinBetMoney " + spinBetMoney);
                GlobalData.SetUserGameMoney(tempMoney);
                break;
            case eSpin.FreeSpin:
                sndPlayer.playBGM(22);
                // A free-spin mode with no spins left is resolved by reconnecting to the game, not
                // by sending a request.
                if (bFreeSpin_Count == 0)
                {
                    NetworkManager.instance.tryConnectToNowGame(true);
                    yield break;
                }
                else
                {
                    bFreeSpinedCount++;
                    bFreeSpin_Count--;
                    objManager.setSpinBt(5);
                    // Free spins send the current bet chip with action type 1, and no money is
                    // deducted locally.
                    selectResPck.dwBetMoney = (uint)objManager.getBetChip();
                    selectResPck.bActionType = 1;
                    lastBetMoney = spinBetMoney;
                }
                break;
        }
        rillManager.startRoll();
        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(GlobalData.g_lTotAccount, 0.5f);
        selectResPck.dwTableActionID = dwTableActionID;
        selectResPck.wKeyIndex = 0;
        selectResPck.bRelay = 0;
        selectResPck.bPacketType = 0;
        addSendPackQueue(selectResPck); //sendPacket을 한 후에 isSpined를 true로

        // OnResResultInfo sets isResultRecived again, and onSpinEnd clears isSpined.
        isResultRecived = false;
        isSpined = true;
        yield return 0;
    }

    /// <summary>
    /// Manual spins are ignored during auto-spin or outside normal mode.
    /// </summary>
    public void spinClick()
    {
        if (isAutoSpin)
            return;
        if (_espin != eSpin.Normal)
            return;
        objManager.betBt.SetActive(false);
        deleteTutoArrow();
        spinBetMoney = objManager.getBetChip();
        spin();
    }

    /// <summary>
    /// Uses the same guards as spinClick but spins with the maximum bet chip.
    /// </summary>
    public void maxBetClick()
    {
        if (isAutoSpin)
            return;
        if (_espin != eSpin.Normal)
            return;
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


    /// <summary>
    /// Waits p_time seconds, then asks the achievement manager to show its next entry.
    /// </summary>
    IEnumerator popNextInterval(float p_time)
    {
        yield return new WaitForSeconds(p_time);
        N_AchieveManager.Instance.popNextAchieve();
    }

    /// <summary>
    /// Dequeues at most one packet. A packet whose type has no handler is dropped without a log.
    /// The parameter hides the packetQueue field of the same name.
    /// </summary>
    public void popPacketQueue(Queue<object> packetQueue)
    {
        lock (packetQueue)
        {
            object packet = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;
            if (packet != null)
            {
                System.Type type = packet.GetType();
                if (handlerTable.ContainsKey(type))
                    StartCoroutine(handlerTable[type](packet));
            }
        }
    }

    /// <summary>
    /// Dispatches at once, bypassing the queues and NetworkLock. An unregistered type does nothing.
    /// </summary>
    public void callOnePacketHandle(object p_packet)
    {
        System.Type type = p_packet.GetType();
        if (handlerTable.ContainsKey(type))
            StartCoroutine(handlerTable[type](p_packet));
    }



    /// <summary>
    /// Once the achievement queue is empty, the spin counts as finished and play continues.
    /// </summary>
    public void popNextAchieveQueue()
    {
        if (achieveQueue.Count > 0)
        {
            popPacketQueue(achieveQueue);
        }
        else
        {
            gameStatus = eSLGameStatus.End;
            spinContinue();
        }
    }

    object bankrupPck;

    /// <summary>
    /// Routes by packet type. Achievements and extra-game results go to N_AchieveManager, a
    /// bankruptcy packet is held for spinContinue, and everything else waits in packetQueue.
    /// </summary>
    public void OnPacket(object pck)
    {
        System.Type type = pck.GetType();
        Debug.Log("OnPacket ####### " + type.ToString());

        if (typeof(MPSC_ACHIEVE_INFO) == type)
        {
            MPSC_ACHIEVE_INFO achieve = pck as MPSC_ACHIEVE_INFO;
            // Any of bits 1, 8, 9, 10 or 11 set keeps the packet in jackpotAchivePck. For example,
            // 0x0102 matches on bits 1 and 8, while 0x0004 matches none of them.
            if ((achieve.wShareType & (1 << 1)) > 0 ||
                (achieve.wShareType & (1 << 8)) > 0 ||
                (achieve.wShareType & (1 << 9)) > 0 ||
                (achieve.wShareType & (1 << 10)) > 0 ||
                (achieve.wShareType & (1 << 11)) > 0)
            {
                jackpotAchivePck = achieve;
            }
            N_AchieveManager.Instance.addAchieve(pck);
        }
        else if (typeof(MPSC_SL82_EXTRAGAME_RESULT) == type)
        {
            N_AchieveManager.Instance.addAchieve(pck);
        }
        else if (typeof(MPSC_BANKRUPT) == type)
        {
            // Only the latest bankruptcy packet is kept, and it is handled at the next
            // spinContinue.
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
        lock (quickPacketQueue)
        {
            quickPacketQueue.Enqueue(pck);
        }
    }

    /// <summary>
    /// Null packets are ignored.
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
    /// Stops Update from sending. Queued requests stay queued until OnStartGame enables sending
    /// again.
    /// </summary>
    public void OnGameServerDisConnected()
    {
        N_GData.instance.isPreSceneLobby = false;
        isCanSendPacket = false;
        Debug.Log("OnGameServerDisConnected");
    }

    void Update()
    {
        if (NetworkManager.instance)
        {
            NetworkManager.instance.PopPacket();
        }
        // Sending happens before the NetworkLock check, so outgoing requests still go out while a
        // handler holds the lock.
        lock (sendPacketQueue)
        {
            if (isCanSendPacket)
            {
                HS_PK_HEADER sendPacket = sendPacketQueue.Count > 0 ? sendPacketQueue.Dequeue() : null;
                if (sendPacket != null)
                    NetworkManager.SendPacketToGame(sendPacket);
            }
        }

        if (NetworkLock)
            return;

        lock (quickPacketQueue)
        {
            object packet = quickPacketQueue.Count > 0 ? quickPacketQueue.Dequeue() : null;
            if (packet != null)
            {
                System.Type type = packet.GetType();
                if (handlerTable.ContainsKey(type))
                {
                    Debug.Log("Quick Packet Queue Deque! " + type.Name);
                    StartCoroutine(handlerTable[type](packet));
                }
                // Returns even when the quick packet had no handler, so only one incoming packet
                // is handled per frame.
                return;
            }
        }

        lock (packetQueue)
        {
            object packet = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;
            if (packet == null)
                return;

            System.Type type = packet.GetType();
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
    /// The null check makes repeated calls harmless. Without it, Dictionary.Add would throw on the
    /// duplicate keys.
    /// </summary>
    void InitHandlerTable()
    {
        if (handlerTable != null) return;
        handlerTable = new Dictionary<System.Type, PacketHandler>();
        handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT), OnResChangeAccount);
        handlerTable.Add(typeof(MPSC_SL82_START_GAME), OnStartGame);
        handlerTable.Add(typeof(MPSC_SL82_TABLE_INFO), OnResTableInfo);
        handlerTable.Add(typeof(MPSC_SL82_RESULT_INFO), OnResResultInfo);
        handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES), OnCloseInfo);
        handlerTable.Add(typeof(MPSC_BANKRUPT), OnResBankrupt);
        handlerTable.Add(typeof(MPSC_R_STATUS_INFO), OnResRStatusInfo);
        handlerTable.Add(typeof(MPSC_STAGE_CLEAR), OnStageClear);
        handlerTable.Add(typeof(MPSC_SEAT_INFO), OnResSeatInfo);
        handlerTable.Add(typeof(MPSC_SEAT_DOWN3), OnResSitDown);
        handlerTable.Add(typeof(MPSC_SL82_EXTRAGAME_RESULT), OnExtraGameResult);
        handlerTable.Add(typeof(MPSC_QUEST_COMPLETE), OnResQuestComplete);
        handlerTable.Add(typeof(MPSC_SL_OPTION_INFO), OnUserLevelLimit);
        handlerTable.Add(typeof(MPSC_SL82_BONUS_RESULT), OnBonusGameResult);
    }

    IEnumerator OnResSeatInfo(object packet)
    {
        MPSC_SEAT_INFO pck = packet as MPSC_SEAT_INFO;

        yield break;
    }
    IEnumerator OnResSitDown(object packet)
    {
        MPSC_SEAT_DOWN3 pck = packet as MPSC_SEAT_DOWN3;

        yield break;
    }

    public void OnClickEmoticon()
    {
        sndPlayer.playSound(0);
    }

    /// <summary>
    /// Overwrites the account totals, keeps the bet chips (OnResRStatusInfo later reads n64BetChip)
    /// and the paytable, then sets status End so auto-spin may start at once.
    /// </summary>
    IEnumerator OnResTableInfo(object packet)
    {
        MPSC_SL82_TABLE_INFO pck = packet as MPSC_SL82_TABLE_INFO;

        GlobalData.userTotalAccount = pck.n64DBAccount;
        GlobalData.userTotalPlayingAccount = 0;
        nSocialIndex = -1;
        Debug.Log("nSocialIndex OnResTableInfo " + nSocialIndex + " DBAccount = " + pck.n64DBAccount);

        n64BetChip = pck.n64BetChip;
        objManager.setBetChips(pck.n64BetChip);
        AndroidManager.Instance.sendBuyPacket();
        objManager.paytableInfo = pck.rPayTable;

        if (isInited)
        {
            yield return 0;
        }


        GlobalData.g_bMySeat = 0;
        GlobalData.updateTopMenuMoney();

        gameStatus = eSLGameStatus.End;
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Replaces the bet chip list, then releases NetworkLock.
    /// </summary>
    IEnumerator OnResBettingChips(object packet)
    {
        MPSC_SC_BETTING_CHIPS pck = packet as MPSC_SC_BETTING_CHIPS;

        objManager.setBetChips(pck.n64BetChip);

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Computes how many free spins the last result added. For example, 2 left locally and 5 from
    /// the server gives 3. If none were left locally, the server count is taken as is and nothing
    /// counts as newly awarded. The byte cast wraps, so 1 - 2 gives 255.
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
    /// <summary>
    /// The setter also pushes the value to the potion gauge in objManager.
    /// </summary>
    public byte bGaugeCount
    {
        get { return _bGaugeCount; }
        set { _bGaugeCount = value; objManager.setPotionGage(_bGaugeCount); }
    }

    /// <summary>
    /// Handles a spin result. It stops the network toast, advances the level-UI counter, blocks
    /// spinContinue until a stage clear arrives, and either ends the spin at once or hands the
    /// result to the reels.
    /// </summary>
    IEnumerator OnResResultInfo(object packet)
    {
        stopSpinTimeToast();
        AssignManager.Instance.gameLVTopUI.gameResultCnt++;
        // Every gameResultShowCnt results, the level UI animation plays and the counter restarts
        // at 0.
        if (AssignManager.Instance.gameLVTopUI.gameResultCnt >= AssignManager.Instance.gameLVTopUI.gameResultShowCnt)
        {
            AssignManager.Instance.gameLVTopUI.showAni();
            AssignManager.Instance.gameLVTopUI.gameResultCnt = 0;
        }
        MPSC_SL82_RESULT_INFO pck = packet as MPSC_SL82_RESULT_INFO;
        resultGainMoney = pck.n64GainMoney;
        isStageClear = false;
        isResultRecived = true;

        // For bSpinMode 0x02 the reels get no result and the spin ends at once. Other modes update
        // the free-spin award and pass the packet to rillManager.
        if (pck.bSpinMode == 0x02)
        {
            onSpinEnd();
        }
        else
        {
            setFreeSpinGet(pck.bFreeSpin_Count);
            rillManager.setResult(pck);
        }
        // Each result supplies the action ID that the next select request echoes back.
        dwTableActionID = pck.dwTableActionID;
        Debug.Log("pck.bFreeSpin_Count " + pck.bFreeSpin_Count);
        Debug.Log("bFreeSpin_Count " + bFreeSpin_Count);
        Debug.Log("bReSpin_Count " + bReSpin_Count);
        NetworkLock = false;
        yield break;
    }

    public void clickSkip()
    {
        skipBt.SetActive(false);
        rillManager.skip();
    }

    public void clickStopBt()
    {
        stopBt.SetActive(false);
        rillManager.rillStop();
    }

    /// <summary>
    /// Requests the time bonus unless the "timebonus" PlayerPrefs key exists. It then updates the
    /// level gauge, frees isSpined, stops the BGM if a big win is queued, and starts the
    /// achievement chain that ends in OnAllAhieveOut.
    /// </summary>
    public void onSpinEnd()
    {
        if (!PlayerPrefs.HasKey("timebonus"))
            AndroidManager.Instance.mgasclient.Enq(
            MGASClient.MGASElement.Create().SetController("/TimeBonus")
                .SetParam(
                    new MGASClient.MGASSetParam(
                        (p) =>
                        {
                            // Returns false to leave the request parameters unbuilt when there is
                            // no user number or login token.
                            if ((GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken)))
                                return false;

                            p.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken).AddURiParam(0);
                            return true;
                        }
                        )
                    )
                .SetCallback(ApiTimeBonusCallback)
        );
        AssignManager.Instance.gameLVTopUI.updateGage();
        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
        isSpined = false;
        objManager.setSpinBt(1);
        if (N_AchieveManager.Instance.isHasBigWin()) sndPlayer.stopBGM();
        N_AchieveManager.Instance.totalBet = objManager.getTotalBet();
        N_AchieveManager.Instance.popNextAchieve();
    }

    /// <summary>
    /// NetworkLock is released only after the 1.2-second delay and the bonus game setup, so queued
    /// packets wait until then.
    /// </summary>
    IEnumerator OnBonusGameResult(object packet)
    {
        MPSC_SL82_BONUS_RESULT pck = packet as MPSC_SL82_BONUS_RESULT;
        objManager.showGameTxt(0, 1f);
        yield return new WaitForSeconds(1.2f);
        scrTopMenu.TopUIHide(true);
        bonusGame.gameObject.SetActive(true);
        bonusGame.setPck(pck);
        NetworkLock = false;
    }

    /// <summary>
    /// Restores the top UI and reels after the bonus game, then queues a bonus-result request for
    /// Update to send.
    /// </summary>
    public void bonusResultClose(long p_reward)
    {
        scrTopMenu.TopUIShow(false);
        sndPlayer.stopBGM();
        rillManager.isBonusActived = false;
        objManager.AllUIShow();
        MPCS_EMPTY questRequestPck = new MPCS_EMPTY();
        questRequestPck.HWord = FPPacketSL82.HPD_SL82;
        questRequestPck.LWord = FPPacketSL82.MPCS_SL82_BONUS_RESULT_REQ_TAG;
        addSendPackQueue(questRequestPck);
    }

    /// <summary>
    /// On success, parses the JSON. PROC_STAT "00" registers the time bonus unless the PlayerPrefs
    /// key is already set, and the other listed codes are ignored. A failed result only logs.
    /// </summary>
    private void ApiTimeBonusCallback(MGASClient.RESULT result, string text)
    {
        if (result == MGASClient.RESULT.SUCCESS)
        {
            Debug.Log(string.Format("CBApiTimeBonusCollect => {0}", text));

            SimpleJSON.JSONNode node = SimpleJSON.JSON.Parse(text);
            if (node == null) {
                return;
            }
            Debug.Log("EQManager::ReceiveApi Node:" + node.ToString());

            switch (node["Result"]["PROC_STAT"].Value)
            {
                case "00":
                    if (PlayerPrefs.HasKey("timebonus"))
                        return;
                    int _iBonusType = node["List"]["BONUS_TYPE"].AsInt;    // 이벤트 플래그. ID정책에 명시
                    int _iEventTime = node["List"]["REMAIN_SECOND"].AsInt;    // 유저가 이벤트를 신청한 시간 ( s 단위 )
                    GameManager.Instance.RegisterTimeBonus(_iBonusType, _iEventTime);
                    break;
                case "21":  //해당 국가코드에 맞는 해당 시간조정 api정보 없음 ( DB COMMON 에러 )
                    break;
                case "22":  //이벤트 신청 시간 미입력
                    break;
                case "23":  //종료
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
    /// Saves the local and server totals for the lobby, leaves the scene, then stops every
    /// coroutine on this component, including this one.
    /// </summary>
    IEnumerator OnCloseInfo(object packet)
    {
        MPSC_CONNECT_CLOSE_RES receiveData = packet as MPSC_CONNECT_CLOSE_RES;

        GlobalData.tGAccountMoney = GlobalData.g_lTotAccount;
        GlobalData.tSTAccountMoney = receiveData.n64TotalAccount;
        GlobalData.updateTopMoneyWithServerTotal();

        NetworkManager.instance.OnGotoCasinoLobby();
        StopAllCoroutines();
        yield break;
    }

    /// <summary>
    /// Holds NetworkLock for 2 more seconds after the popups open, so queued packets wait behind
    /// them.
    /// </summary>
    IEnumerator OnResBankrupt(object packet)
    {
        MPSC_BANKRUPT pck = packet as MPSC_BANKRUPT;

        Debug.Log("OnResBankrupt dwBankruptSeatMark:" + pck.dwBankruptSeatMark);
        PopupManager.Instance.ShowBankup();
        PopupManager.Instance.ShowOffer();
        yield return new WaitForSeconds(2);
        NetworkLock = false;
    }

    bool isJackpotGuideShow;
    long jackpotMoney;

    public long JackpotMoney
    {
        get { return jackpotMoney; }
        set { jackpotMoney = value; }
    }

    /// <summary>
    /// Type 0x4 updates the jackpot amount, except while a bonus game runs. The guide is set up
    /// only once and reads n64BetChip[3], so the table info must have arrived with at least four
    /// chips.
    /// </summary>
    IEnumerator OnResRStatusInfo(object packet)
    {
        MPSC_R_STATUS_INFO pck = packet as MPSC_R_STATUS_INFO;

        if (pck.bType == 0x4 && !rillManager.isBonusActived)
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

    /// <summary>
    /// Sets the flag that waitStageClear polls, letting spinContinue go on.
    /// </summary>
    IEnumerator OnStageClear(object packet)
    {
        isStageClear = true;
        yield break;
    }

    GameObject msgPop;
    /// <summary>
    /// Type 2 shows the bonus total unless a big win is queued. Type 1 shows the free-spin summary
    /// with the number of spins played and resets that count. Any other type goes straight to
    /// resultClose. The popups' close callbacks continue the achievement chain.
    /// </summary>
    IEnumerator OnExtraGameResult(object packet)
    {
        MPSC_SL82_EXTRAGAME_RESULT pck = packet as MPSC_SL82_EXTRAGAME_RESULT;
        Debug.Log("MPSC_SL82_EXTRAGAME_RESULT pck.bType " + pck.bType);
        if (pck.bType == 2)
        {
            if (!N_AchieveManager.Instance.isHasBigWin())
            {
                showCointEffect(pck.n64TotalEarnMoney);
                objManager.showBonusResult(pck.n64TotalEarnMoney, resultClose);
            }
        }
        else if (pck.bType == 1)
        {
            objManager.showFreeSpinResult(bFreeSpinedCount, pck.n64TotalEarnMoney, freeSpinResultClose);
            bFreeSpinedCount = 0;
        }
        else
        {
            resultClose();
        }
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// On its first run, finds the entry for the current game type. If the user's level is below
    /// its usrLv, a popup is shown that leads back to the lobby, and the achievement chain is not
    /// continued. Once the check passes, isLockCheck skips it from then on.
    /// </summary>
    public void freeSpinResultClose()
    {
        if (!isLockCheck)
        {
            for (int i = 0; i < N_GData.instance.gameOpenConditionByUserLv.Count; i++)
            {
                SimpleJSON.JSONNode gtNode = N_GData.instance.gameOpenConditionByUserLv[i];
                if (gtNode["gameType"].AsInt == LobbyManager.Instance.bGameType)
                {
                    if (GlobalData.g_bLevel < gtNode["usrLv"].AsInt)
                    {
                        msgPop = PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.STRING_EVENT_OUT_MSG, gtNode["usrLv"].Value), onEventOutMsgClose, false);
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
    /// Runs the same level check as freeSpinResultClose and is used for bonus results and other
    /// extra-game types.
    /// </summary>
    public void resultClose()
    {
        if (!isLockCheck)
        {
            for (int i = 0; i < N_GData.instance.gameOpenConditionByUserLv.Count; i++)
            {
                SimpleJSON.JSONNode gtNode = N_GData.instance.gameOpenConditionByUserLv[i];
                if (gtNode["gameType"].AsInt == LobbyManager.Instance.bGameType)
                {
                    if (GlobalData.g_bLevel < gtNode["usrLv"].AsInt)
                    {
                        msgPop = PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.STRING_EVENT_OUT_MSG, gtNode["usrLv"].Value), onEventOutMsgClose, false);
                        return;
                    }
                    break;
                }
            }
            isLockCheck = true;
        }
        N_AchieveManager.Instance.popNextAchieve();
    }
    
    public void OnTopUIClose()
    {
    }

    /// <summary>
    /// Waits p_time seconds, then finishes the spin through onSpinEnd.
    /// </summary>
    IEnumerator onSpinEndInterval(float p_time)
    {
        yield return new WaitForSeconds(p_time);
        onSpinEnd();
    }

    /// <summary>
    /// Closes the level popup, returns to the lobby, and stops this component's coroutines.
    /// </summary>
    public void onEventOutMsgClose()
    {
        Destroy(msgPop);
        NetworkManager.instance.OnGotoCasinoLobby();
        StopAllCoroutines();
    }

    bool isLockCheck;
    /// <summary>
    /// Static, so once set it keeps its value in later instances of this scene.
    /// </summary>
    public static bool isTutorialActived;
    public GameObject tutoBetArrowObj;
    /// <summary>
    /// Shows the bet tutorial arrow only while no game points exist, the arrow has not been shown
    /// yet, and the object still exists.
    /// </summary>
    public void addUserTutoArrow()
    {
        if (AssignManager.Instance.gameLVTopUI.gamePoint > 0)
            return;
        if (isTutorialActived)
            return;
        if (tutoBetArrowObj == null)
            return;//프리팹이 없으면
        isTutorialActived = true;
        tutoBetArrowObj.SetActive(true);
    }

    /// <summary>
    /// Destroyed and set to null so the null checks elsewhere skip it afterwards.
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
    /// Pops the next achievement if any remain. Otherwise it marks the spin ended, adds
    /// resultGainMoney to the visible total-win label and the win label, and calls spinContinue.
    /// </summary>
    public void OnAllAhieveOut()
    {
        objManager.setBetListLock();
        objManager.setAutoSpinListLabel();
        if (N_AchieveManager.Instance.achieveCnt > 0)
            N_AchieveManager.Instance.popNextAchieve();
        else
        {
            gameStatus = eSLGameStatus.End;
            if (totalWinchipUpdater.gameObject.activeSelf)
                totalWinchipUpdater.setLabelLongTextTween(totalWinchipUpdater.originalValue + resultGainMoney, 0, 0.7f);
            winchipUpdater.setLabelLongWithOrigin(resultGainMoney);
            spinContinue();
        }
    }

    /// <summary>
    /// Packets the achievement manager does not display are handled through the normal handler
    /// table.
    /// </summary>
    public void OnUnHandleAhieveOut(object pck)
    {
        callOnePacketHandle(pck);
    }

    /// <summary>
    /// The current play mode. spinContinue switches it and sendSpinPacket uses it to build the
    /// request.
    /// </summary>
    public enum eSpin
    {
        Normal,
        FreeSpin,
        ReSpin
    }
}
