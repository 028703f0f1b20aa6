/*
 * Runs the client side of one slot table: it takes in server packets, hands each one to a
 * coroutine handler chosen by packet type, builds and sends spin requests, and moves play between
 * normal, free-spin and re-spin modes. OnPacket sends incoming packets to the achievement manager,
 * holds a bankruptcy packet aside, or puts them in a locked queue. Update drains that queue one
 * packet per frame through handlerTable while NetworkLock is false, serving OnQuickPacket's queue
 * first. A spin runs spin → sendSpinPacket → OnResResultInfo, which gives the result to the reels.
 * After onSpinEnd and the achievement popups, OnAllAhieveOut calls spinContinue, which waits for
 * the stage-clear flag before choosing the next spin or handing control back to the player.
 * Outgoing requests wait in sendPacketQueue until OnStartGame enables sending.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Needs a SeaStoryObjManager on the same GameObject, plus a SeaStoryRillmanager and an
/// N_SoundPlayer somewhere in the scene. Awake looks these up, and most methods use objManager
/// without a null check.
/// </summary>
public class SeaStoryManager : MonoBehaviour
{
    /// <summary>
    /// Regular incoming packets. OnPacket fills this queue under a lock, and Update drains it one
    /// packet per frame while NetworkLock is false.
    /// </summary>
    Queue<object> packetQueue = new Queue<object>(64);
    /// <summary>
    /// Incoming packets from OnQuickPacket. Update serves this queue before packetQueue, and a
    /// frame that takes a quick packet handles no regular one.
    /// </summary>
    Queue<object> quickPacketQueue = new Queue<object>(64);
    /// <summary>
    /// Read only through popNextAchieveQueue. OnPacket sends achievement packets to
    /// N_AchieveManager rather than here.
    /// </summary>
    Queue<object> achieveQueue = new Queue<object>(64);
    /// <summary>
    /// Outgoing requests. Update sends at most one per frame and only while isCanSendPacket is
    /// true, so requests queued before OnStartGame or after a disconnect wait here.
    /// </summary>
    Queue<HS_PK_HEADER> sendPacketQueue = new Queue<HS_PK_HEADER>(64);
    private delegate IEnumerator PacketHandler(object packet);
    /// <summary>
    /// Maps a packet's exact runtime type to its handler coroutine. Lookups use GetType(), so a
    /// subclass of a registered type finds no handler.
    /// </summary>
    private Dictionary<System.Type, PacketHandler> handlerTable;
    /// <summary>
    /// Starts true. sendSpinPacket clears it and OnResResultInfo sets it again, so a later
    /// OnStartGame that finds it false knows a spin request never got its result.
    /// </summary>
    bool isResultRecived = true;
    /// <summary>
    /// Builds the table once; later calls return early, which also keeps Dictionary.Add from
    /// throwing on a second registration of the same type. Update and both dispatch helpers index
    /// handlerTable, so this must run before any packet is handled.
    /// </summary>
    void InitHandlerTable()
    {
        if (handlerTable != null)
            return;
        handlerTable = new Dictionary<System.Type, PacketHandler>();
        handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT), OnResChangeAccount);
        handlerTable.Add(typeof(MPSC_SL79_START_GAME), OnStartGame);
        handlerTable.Add(typeof(MPSC_SL79_TABLE_INFO), OnResTableInfo);
        handlerTable.Add(typeof(MPSC_SL79_RESULT_INFO), OnResResultInfo);
        handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES), OnCloseInfo);
        handlerTable.Add(typeof(MPSC_BANKRUPT), OnResBankrupt);
        handlerTable.Add(typeof(MPSC_R_STATUS_INFO), OnResRStatusInfo);
        handlerTable.Add(typeof(MPSC_STAGE_CLEAR), OnStageClear);
        handlerTable.Add(typeof(MPSC_SEAT_INFO), OnResSeatInfo);
        handlerTable.Add(typeof(MPSC_SEAT_DOWN3), OnResSitDown);

        handlerTable.Add(typeof(MPSC_SL79_EXTRAGAME_RESULT), OnExtraGameResult);
        
        handlerTable.Add(typeof(MPSC_QUEST_COMPLETE), OnResQuestComplete);

        handlerTable.Add(typeof(MPSC_SL_OPTION_INFO), OnUserLevelLimit);
    }

    bool _networkLock = false;

    /// <summary>
    /// Update starts queued handlers only while this is false, and most handlers set it back to
    /// false as their last step.
    /// </summary>
    bool NetworkLock
    {
        get
        {
            return _networkLock;
        }

        set
        {
            _networkLock = value;
        }
    }


    SeaStoryObjManager objManager;
    public SeaStoryRillmanager rillManager;
    public N_UITKTextNumUpdater winchipUpdater;
    public N_UITKTextNumUpdater totalWinchipUpdater;
    /// <summary>
    /// Static, so the player found by the latest Awake is shared by every instance and by any other
    /// class that reads it.
    /// </summary>
    public static N_SoundPlayer sndPlayer;
    public Spine.Unity.SkeletonAnimation[] bgAnis;
    /// <summary>
    /// Caches scene references and picks the background animation by screen shape. bgAnis needs at
    /// least two entries, and both get the same "960" or "720" animation.
    /// </summary>
    void Awake()
    {
        GlobalData.g_iMyUserNo = DataHelper.Instance().Find<UserNo>().userNo;
        objManager = GetComponent<SeaStoryObjManager>();
        rillManager = FindObjectOfType<SeaStoryRillmanager>();

        sndPlayer = FindObjectOfType<N_SoundPlayer>();

        if (N_Utils.is4x3Resolution())
        {
            bgAnis[0].AnimationName = "960";
            bgAnis[1].AnimationName = "960";
        }
        else
        {
            bgAnis[0].AnimationName = "720";
            bgAnis[1].AnimationName = "720";
        }
    }


    PanelTopUIMenu scrTopMenu;
    public GameObject nguiTopAnchor;

    public MPSC_SL_OPTION_INFO slotOptionInfo;

    IEnumerator OnUserLevelLimit(object packet)
    {
        Debug.LogWarning("OnUserLevelLimit");
        // Keeps the option packet, then has objManager refresh the bet-list lock and the auto-spin
        // labels.
        slotOptionInfo = packet as MPSC_SL_OPTION_INFO;
        objManager.setBetListLock();
        objManager.setAutoSpinListLabel();
        yield break;
    }

    /// <summary>
    /// Runs after Awake, so objManager already exists. Unity calls Start before the first Update,
    /// so handlerTable is built before Update dispatches anything. Also registers OnAllAhieveOut
    /// and OnUnHandleAhieveOut as the achievement manager's callbacks.
    /// </summary>
    void Start()
    {
        Time.timeScale = 1f;
        AudioManager.Instance.SetBGM(3, false);
        SceneManager.Instance.SetSceneObject(gameObject);
        InitHandlerTable();
        N_AchieveManager.Instance.initAchieveManager();
        N_AchieveManager.Instance.achieveAllOutCallBack = OnAllAhieveOut;
        N_AchieveManager.Instance.unHandleAchieveOutCallBack = OnUnHandleAhieveOut;


        // Keeps the device screen awake while at the table.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Moves the shared top menu under this scene's anchor before initialising it with this
        // GameObject.
        AssignManager.Instance.goPanelTopMenu.transform.parent = nguiTopAnchor.transform;
        scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
        scrTopMenu.Init(gameObject);

        PopupManager.Instance.ClearLoading();
    }

    /// <summary>
    /// Treats the packet's amounts as deltas: both totals are added to, not replaced. For example,
    /// an n64DBAccount of -500 lowers userTotalAccount by 500. The top menu then shows the new
    /// totals.
    /// </summary>
    IEnumerator OnResChangeAccount(object packet)
    {
        MPSC_CHANGE_ACCOUNT pck = packet as MPSC_CHANGE_ACCOUNT;
        GlobalData.userTotalAccount += pck.n64DBAccount;
        GlobalData.userTotalPlayingAccount += pck.n64InplayMoney;

        GlobalData.updateTopMenuMoney();
        // changeAccountNum only numbers these log lines.
        Debug.Log(changeAccountNum++ + " OnResChangeAccount " + pck.n64DBAccount + " " + pck.n64InplayMoney);
        NetworkLock = false;
        yield break;
    }



    /// <summary>
    /// The numeric values match the bActionType that sendSpinPacket writes for each mode.
    /// </summary>
    public enum eSpin : int { Normal = 0, FreeSpin = 1,ReSpin=2 };


    eSLGameStatus gameStatus;
    int changeAccountNum = 0;
    public uint dwTableActionID;
    int nSocialIndex;

    /// <summary>
    /// The setters below copy the counts into objManager, so assign them only after Awake has set
    /// objManager.
    /// </summary>
    byte _bFreeSpin_Count;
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
    byte _bReSpin_Count;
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
    public eSpin _espin = eSpin.Normal;
    /// <summary>
    /// Selected bet-tab index at the last spin request. sendSpinPacket uses it to decide whether an
    /// unaffordable bet offers the store.
    /// </summary>
    int sentBetIndex = 0;
    bool _isStageClear = false;
    public byte bBonusStep;
    bool isInited = false;

    /// <summary>
    /// Handles the first and every later start-game packet. Every call turns sending back on. Only
    /// the first call copies the table action id, the remaining free-spin and re-spin counts and
    /// the bet into local state, marks the stage clear and enters spinContinue, which switches
    /// modes if counts remain.
    /// </summary>
    IEnumerator OnStartGame(object packet)
    {
        MPSC_SL79_START_GAME pck = packet as MPSC_SL79_START_GAME;

        // On a later start, if a spin request's result never arrived, it calls
        // NetworkManager.tryConnectToNowGame.
        if (isResultRecived==false&&isInited == true)
        {
            NetworkManager.instance.tryConnectToNowGame(true);
        }
        isCanSendPacket = true;
        
        if(isInited)
        {
            yield break;
        }
        isInited = true;
        dwTableActionID = pck.dwTableActionID;
        bFreeSpin_Count = pck.bFreeSpinCnt;
        bReSpin_Count = pck.bReSpinCnt;

        objManager.setBetChipCurrent(pck.dwBetMoney);
        // Sets sentBetIndex from the tab matching the restored bet, so an unaffordable first spin
        // is judged against that tab.
        sentBetIndex = objManager.betTabObjs.SelectedIndex;

        addUserTutoArrow();
        Debug.Log("OnStartGame bFreeSpin_Count " + bFreeSpin_Count);
        // Marks the stage clear so spinContinue acts at once instead of waiting for
        // MPSC_STAGE_CLEAR.
        isStageClear = true;
        // Both branches call spinContinue, which reads bFreeSpin_Count itself.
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

    

    /// <summary>
    /// Checks once per frame until OnStageClear sets the flag, then calls spinContinue again.
    /// </summary>
    IEnumerator waitStageClear()
    {
        while(!isStageClear)
        {
            yield return 0;
        }
        spinContinue();
    }

    /// <summary>
    /// Spins with the current bet after a 4-second pause. showScatterInterval uses it after the
    /// free-spin award message.
    /// </summary>
    IEnumerator spinInterval()
    {
        yield return new WaitForSeconds(4f);
        spinBetMoney = objManager.getBetChip();
        spin();
    }

    /// <summary>
    /// Public entry that spins with the selected bet, without spinClick's auto-spin and mode
    /// checks.
    /// </summary>
    public void spinDirect()
    {
        spinBetMoney = objManager.getBetChip();
        spin();
    }

    /// <summary>
    /// Decides what follows a finished spin. It returns at once while the reel manager reports a
    /// bonus active, and defers through waitStageClear until the server has cleared the stage. It
    /// then handles any held bankruptcy packet and picks, in order: re-spins left, free spins held
    /// or newly won, or normal play. Entering a new mode only switches the UI; spinning happens on
    /// a later call once the mode is already set.
    /// </summary>
    void spinContinue()
    {
        Debug.Log("spinContinue ");

        if (rillManager.isBonusActived)
        {

            return;
        }

        if (!isStageClear)
        {
            StartCoroutine(waitStageClear());
        }
        else
        {
            // A bankruptcy packet held by OnPacket is handled only here, after the spin has
            // finished, and is then cleared so it runs once.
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
                // Free spins end the tutorial: the static flag is cleared and the arrow is hidden.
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
                else if (freeSpinGet > 0)
                {
                    StartCoroutine(showScatterInterval());
                }
                else
                {
                    spinBetMoney = objManager.getBetChip();
                    spin();
                }
            }
            else
            {
                // Normal play: shows the tutorial arrow if it is still due and makes the spin
                // button pressable. Auto-spin continues only if the mode was already Normal.
                addUserTutoArrow();
                objManager.setSpinBt((int)eSlotSpinBtnMode.SPIN_PRESS);
                if (_espin != eSpin.Normal)
                {
                    _espin = eSpin.Normal;
                    objManager.changeToUIMode(false,0);

                    
                }
                else
                {
                    checkAutoSpin();
                }
            }
            // Outside free-spin and re-spin modes, the line bet labels are reset with -1.
            if (_espin != eSpin.FreeSpin && _espin != eSpin.ReSpin)
            {
                objManager.setLineBetLabels(-1);
            }
        }

    }
    /// <summary>
    /// Free spins won by the last result beyond those already held, as set by setFreeSpinGet.
    /// showScatterInterval clears it after crediting them.
    /// </summary>
    byte freeSpinGet = 0;
    /// <summary>
    /// Shows the award 3 seconds after the result and adds freeSpinGet to bFreeSpin_Count. It then
    /// starts spinInterval, so the next free spin begins about 4 seconds later.
    /// </summary>
    IEnumerator showScatterInterval()
    {
        yield return new WaitForSeconds(3f);
        objManager.showYouHaveFreeSpin((int)freeSpinGet);
        bFreeSpin_Count += freeSpinGet;
        StartCoroutine(spinInterval());
        freeSpinGet = 0;
    }

    /// <summary>
    /// spinContinue calls this in normal mode. With auto-spin on, it spends one count per spin and
    /// turns auto-spin off once the count reaches zero; a count of 1 becomes 0, spins, then
    /// switches off. Otherwise it shows the bet button again for manual play.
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


    bool isAutoSpin = false;
    int _nowAutoSpinCnt = 0;
    byte bFreeSpinedCount;
    byte bReSpinedCount;


    public tk2dTextMesh autoSpinCntTxt;
    public void showAutoSpinList()
    {
        sndPlayer.playSound((int)eCommonSESound.OBJ_TOUCH);
        objManager.autoSpinList.SetActive(true);
    }

    /// <summary>
    /// The item name carries the index after the "autoSpin" prefix, so an item named "autoSpin2"
    /// selects autoSpinCnts[2]. int.Parse throws if the rest of the name is not a number.
    /// </summary>
    public void selectAutoSpin(tk2dUIItem p_item)
    {
        int p_idx = int.Parse(p_item.name.Replace("autoSpin", string.Empty));
        setAutoSpin(true, objManager.autoSpinCnts[p_idx]);
        objManager.autoSpinList.SetActive(false);
    }



    /// <summary>
    /// Turning on stores the count. If the game is idle (gameStatus End) and no free spins are
    /// held, it spins at once and spends one count, so choosing 10 shows 9. Otherwise the first
    /// automatic spin waits for checkAutoSpin. Turning off zeroes the counter and the auto-spin
    /// display.
    /// </summary>
    void setAutoSpin(bool p_isAuto, int p_autoSpinCnt = 0)
    {
        if (p_isAuto == true)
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
        sndPlayer.playSound((int)eCommonSESound.OBJ_TOUCH);
        setAutoSpin(false);
    }



    /// <summary>
    /// The setter writes the value to autoSpinCntTxt, so every change to the counter is shown on
    /// screen.
    /// </summary>
    int nowAutoSpinCnt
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
    /// True from the moment a spin request is queued until onSpinEnd. spin() sends nothing while it
    /// is set.
    /// </summary>
    public bool isSpined = false;

    /// <summary>
    /// Bet per line for the next request. A normal spin costs this times
    /// objManager.getSelectedLine().
    /// </summary>
    long spinBetMoney = 0;

    public bool isBonusGameResult;

    /// <summary>
    /// Clears the win label and sets gameStatus to Spin before the isSpined check, so a refused
    /// call still does both.
    /// </summary>
    public void spin()
    {
        winchipUpdater.setLabelLongWithOrigin(0);

        gameStatus = eSLGameStatus.Spin;
        if (isSpined)
        {
            return;
        }

        StartCoroutine(sendSpinPacket());
    }

    public Spine.Unity.SkeletonAnimation spinbubleAni;
    GameObject spinTimeMsgToast;
    void OnDestroy()
    {
        
        if (spinTimeMsgToast != null)
        {
            Destroy(spinTimeMsgToast);
        }
    }
    /// <summary>
    /// Started by name so stopSpinTimeToast can stop it with StopCoroutine(string), which only
    /// stops coroutines started by name. If no result arrives within 10 seconds, it shows the
    /// network-condition toast.
    /// </summary>
    IEnumerator spinTimeCheck()
    {
        if (spinTimeMsgToast != null)
        {
            Destroy(spinTimeMsgToast);
        }
        yield return new WaitForSeconds(10);

        spinTimeMsgToast = PopupManager.Instance.showToastMsg(StringPack.STRING_CHECK_NET_CONDITION, 10000f, 1000);
    }
    public void startSpinTimeToast()
    {
        stopSpinTimeToast();
        StartCoroutine("spinTimeCheck");
    }

    /// <summary>
    /// Stops the pending timer and asks any shown toast to fade through SendMessage. A toast
    /// without a setFadeTime receiver ignores the message, and the toast reference is kept.
    /// </summary>
    void stopSpinTimeToast()
    {
        StopCoroutine("spinTimeCheck");
        if (spinTimeMsgToast != null)
        {
            spinTimeMsgToast.SendMessage("setFadeTime", 0, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Builds and queues one spin request for the current mode. Normal spins check and deduct money
    /// locally first; free spins and re-spins spend one held count and send the current bet chip.
    /// It returns without queuing when the game is quitting, when money is short, or when a free
    /// spin or re-spin has no count left, which calls tryConnectToNowGame instead.
    /// </summary>
    public IEnumerator sendSpinPacket()
    {
        if(N_GData.instance.isGameQuiting)
        {
            yield break;
        }
        MPCS_SL79_SELECT_REQ selectResPck = new MPCS_SL79_SELECT_REQ();
        selectResPck.HWord = FPPacketSL79.HPD_SL79;
        selectResPck.LWord = FPPacketSL79.MPCS_SL79_SELECT_REQ_TAG;
        Debug.Log("MPCS_SL79_SELECT_REQ sendSpinPacket ");
        startSpinTimeToast();
        PopupManager.Instance.hideJackpotGuide();

        long gameMoney = GlobalData.g_lGameMoney;
        switch (_espin)
        {
            case eSpin.Normal:
                objManager.setLineBetLabels(spinBetMoney);
                deleteTutoArrow();
                objManager.setSpinBt((int)eSlotSpinBtnMode.SPIN_HOLD);
                sentBetIndex = objManager.betTabObjs.SelectedIndex;
                selectResPck.dwBetMoney = (uint)spinBetMoney;
                selectResPck.bActionType = 0;
                lastBetMoney = spinBetMoney;
                // Total cost is bet times selected lines. For example, money 1500 with bet 100 on
                // 20 lines gives -500, so the spin is refused.
                gameMoney -= spinBetMoney * objManager.getSelectedLine();
                if (gameMoney < 0)
                {
                    Debug.LogWarning("Error not Money");
                    stopSpinTimeToast();
                    // The store offer appears only when the bet tab is not the first one; at index
                    // 0 the refusal shows no popup.
                    if (sentBetIndex != 0)
                    {
                        PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_STORE_GETCHIP, PopupManager.Instance.ShowStore, false);
                    }
                    // A refusal sets the game idle, stops auto-spin and restores the spin and bet
                    // buttons so the player can choose again.
                    gameStatus = eSLGameStatus.End;
                    nowAutoSpinCnt = 0;
                    objManager.setSpinBt((int)eSlotSpinBtnMode.SPIN_PRESS);
                    objManager.betBt.SetActive(true);
                    isAutoSpin = false;
                    yield break;
                }
                objManager.lastBetIndex = objManager.findBetIndex(lastBetMoney);
                // Points and the level gauge grow by the full stake when the request is sent,
                // before any result arrives.
                GlobalData.g_lFPPoint += spinBetMoney * objManager.getSelectedLine();
                AssignManager.Instance.gameLVTopUI.gamePoint += spinBetMoney * objManager.getSelectedLine();
                scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
                Debug.Log("spinBetMoney " + spinBetMoney);
                // Local money is reduced now, before the server answers.
                GlobalData.SetUserGameMoney(gameMoney);
                break;
            case eSpin.FreeSpin:
                sndPlayer.playBGM((int)eGameBGMSounds.FREESPIN);
                if (bFreeSpin_Count <= 0)
                {
                    NetworkManager.instance.tryConnectToNowGame(true);
                    yield break;
                }
                // The counters move before the request is queued. bFreeSpinedCount feeds the
                // free-spin summary in OnExtraGameResult, and the lowered bFreeSpin_Count is what
                // setFreeSpinGet compares with the server's count.
                bFreeSpinedCount++;
                bFreeSpin_Count--;
                objManager.setSpinBt((int)eSlotSpinBtnMode.FREESPIN_PLAYING);
                selectResPck.dwBetMoney = (uint)objManager.getBetChip();
                selectResPck.bActionType = 1;
                lastBetMoney = spinBetMoney;
                break;
            case eSpin.ReSpin:
                if (bReSpin_Count <= 0)
                {
                    NetworkManager.instance.tryConnectToNowGame(true);
                    yield break;
                }
                bReSpinedCount++;
                bReSpin_Count--;
                objManager.setSpinBt((int)eSlotSpinBtnMode.RESPIN_PLAYING);
                selectResPck.dwBetMoney = (uint)objManager.getBetChip();
                selectResPck.bActionType = 2;
                lastBetMoney = spinBetMoney;
                break;

        }

        // The reels start rolling at once while the request still waits in the send queue.
        rillManager.startRoll();
        sndPlayer.playSound((int)eCommonSESound.SPIN_START);
        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(GlobalData.g_lTotAccount, 0.5f);

        // Every request carries the latest table action id, which OnStartGame and each result
        // update.
        selectResPck.dwTableActionID = dwTableActionID;
        selectResPck.wKeyIndex = 0;
        selectResPck.bRelay = 0;
        selectResPck.bPacketType = 0;

        addSendPackQueue(selectResPck);
        // Records a pending result for OnStartGame's reconnect check and blocks further spins
        // until onSpinEnd.
        isResultRecived = false;
        isSpined = true;
        yield return 0;
    }

    /// <summary>
    /// Ignored during auto-spin or outside normal mode. Otherwise it hides the bet button and
    /// removes the tutorial arrow before spinning with the selected bet.
    /// </summary>
    public void spinClick()
    {
        if (isAutoSpin)
            return;
        if (_espin != eSpin.Normal)
            return;
        objManager.betBt.SetActive(false);
        deleteTutoArrow();
        spinbubleAni.Reset();
        spinBetMoney = objManager.getBetChip();
        spin();
    }

    /// <summary>
    /// Same guards as spinClick, but spins with the maximum bet chip and leaves the bet button and
    /// tutorial arrow as they are.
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

    
    IEnumerator popNextInterval(float p_time)
    {
        yield return new WaitForSeconds(p_time);
        N_AchieveManager.Instance.popNextAchieve();
    }

    /// <summary>
    /// The parameter hides the field of the same name, so this drains whichever queue is passed in.
    /// It takes one packet and starts its handler; a packet without a handler is dropped.
    /// </summary>
    public void popPacketQueue(Queue<object> packetQueue)
    {
        lock (packetQueue)
        {
            object pck = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;

            if (pck != null)
            {
                System.Type packetType = pck.GetType();


                if (handlerTable.ContainsKey(packetType))
                {
                    StartCoroutine(handlerTable[packetType](pck));
                }
            }
        }
    }


    /// <summary>
    /// Starts a handler at once, bypassing the queues and NetworkLock. Types without a handler are
    /// ignored, and a null p_packet throws at GetType.
    /// </summary>
    public void callOnePacketHandle(object p_packet)
    {
        System.Type packetType = p_packet.GetType();


        if (handlerTable.ContainsKey(packetType))
        {
            StartCoroutine(handlerTable[packetType](p_packet));
        }
    }


    bool isJackpotGuideShow = false;
    /// <summary>
    /// With nothing queued, marks the round over and continues with spinContinue.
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
    /// <summary>
    /// Sends each incoming packet on its way: achievement info and extra-game results go to the
    /// achievement manager, a bankruptcy packet is held for spinContinue, and everything else is
    /// queued under a lock for Update.
    /// </summary>
    public void OnPacket(object pck)
    {
        System.Type packetType = pck.GetType();
        Debug.Log("OnPacket ####### " + packetType.ToString());
        if (typeof(MPSC_ACHIEVE_INFO) == packetType)
        {
            MPSC_ACHIEVE_INFO achiPck = (MPSC_ACHIEVE_INFO)pck;
            // A packet with any of the five jackpot bits is also kept for onSpinEnd's jackpot
            // animation, besides being added as an achievement. A later jackpot packet replaces
            // one not yet shown.
            if ((achiPck.wShareType & (ushort)eNetAchieveBit.JACKPOT_TOUCH) > 0 || (achiPck.wShareType & (ushort)eNetAchieveBit.JACKPOT_MINI) > 0 || (achiPck.wShareType & (ushort)eNetAchieveBit.JACKPOT_MINOR) > 0 || (achiPck.wShareType & (ushort)eNetAchieveBit.JACKPOT_MAJOR) > 0 || (achiPck.wShareType & (ushort)eNetAchieveBit.JACKPOT_GRAND) > 0)
            {
                jackpotAchivePck = achiPck;
            }

            N_AchieveManager.Instance.addAchieve(pck);
        }
        else if (typeof(MPSC_SL79_EXTRAGAME_RESULT) == packetType)
        {
            N_AchieveManager.Instance.addAchieve(pck);
        }
        else if (typeof(MPSC_BANKRUPT) == packetType)
        {
            // Only the latest bankruptcy packet is kept.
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
    /// Stops sending but leaves requests in sendPacketQueue; they go out once OnStartGame sets
    /// isCanSendPacket again.
    /// </summary>
    public void OnGameServerDisConnected()
    {
        N_GData.instance.isPreSceneLobby = false;
        isCanSendPacket = false;
        Debug.Log("OnGameServerDisConnected");
    }
    bool isCanSendPacket = false;

    public MPSC_ACHIEVE_INFO jackpotAchivePck;
	/// <summary>
	/// Each frame it lets NetworkManager deliver received packets and sends at most one queued
	/// request. Then, if NetworkLock is false, it starts one handler, with a quick packet taking
	/// precedence over a regular one.
	/// </summary>
	void Update ()
    {
        if (NetworkManager.instance)
            NetworkManager.instance.PopPacket();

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
        if (NetworkLock == false)
        {
            lock (quickPacketQueue)
            {
                object quickPacket = quickPacketQueue.Count > 0 ? quickPacketQueue.Dequeue() : null;

                if (quickPacket != null)
                {
                    System.Type packetType = quickPacket.GetType();


                    if (handlerTable.ContainsKey(packetType))
                    {

                        Debug.Log("Quick Packet Queue Deque! " + packetType.Name);
                        StartCoroutine(handlerTable[packetType](quickPacket));
                    }
                    // Returns even when the quick packet had no handler, so the regular queue
                    // waits until the next frame.
                    return;
                }
            }

            lock (packetQueue)
            {
                object pck = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;

                if (pck == null)
                    return;
                System.Type packetType = pck.GetType();


                if (handlerTable.ContainsKey(packetType))
                {

                    Debug.Log("Packet Queue Deque! " + packetType.Name);
                    StartCoroutine(handlerTable[packetType](pck));
                }
                else
                {
                    Debug.Log("Received Game Packet, but Not handled. " + pck.GetType().Name);
                }
            }
        }
    }

    public void showCointEffect(long p_gainMoney)
    {
        // Zero or negative gains show no coin effect.
        if (p_gainMoney <= 0)
        {
            return;
        }
        CPopupManager.Instance.showEarnMoneyCoinEff(p_gainMoney, 0, objManager.getTotalBet());
    }

    public void setEarnMoney()
    {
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
        sndPlayer.playSound((int)eCommonSESound.SPIN_START);
    }

    /// <summary>
    /// Replaces the account totals, unlike OnResChangeAccount's deltas, and loads the bet chips,
    /// jackpot percent and pay table. It sets the game idle at the end, and after the first start
    /// game it waits one frame before finishing.
    /// </summary>
    IEnumerator OnResTableInfo(object packet)
    {
        MPSC_SL79_TABLE_INFO pck = packet as MPSC_SL79_TABLE_INFO;
        GlobalData.userTotalAccount = pck.n64DBAccount;
        GlobalData.userTotalPlayingAccount = 0;
        nSocialIndex = -1;
        Debug.Log("nSocialIndex OnResTableInfo " + nSocialIndex + " DBAccount = " + pck.n64DBAccount);

        n64BetChip = pck.n64BetChip;
        objManager.bJackpotPercent = pck.bJackpotPercent;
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

    IEnumerator OnResBettingChips(object packet)
    {
        MPSC_SC_BETTING_CHIPS pck = packet as MPSC_SC_BETTING_CHIPS;

        objManager.setBetChips(pck.n64BetChip);

        NetworkLock = false;
        yield break;
    }

    long[] n64BetChip;

    /// <summary>
    /// Splits the server's free-spin count into newly won spins. With spins held, say 4 held and
    /// the server reporting 9, freeSpinGet becomes 5, credited later by showScatterInterval. With
    /// none held, the count is taken directly and freeSpinGet is 0, so spinContinue's mode change
    /// starts play. The difference is cast to byte, so a server count below the held one wraps
    /// around.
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
    /// Handles the spin result: stops the timeout toast, bumps the level UI counter and stores the
    /// gain for OnAllAhieveOut. It clears the stage flag so spinContinue waits for
    /// MPSC_STAGE_CLEAR, updates the free-spin and re-spin counts, and gives the packet to the
    /// reels.
    /// </summary>
    IEnumerator OnResResultInfo(object packet)
    {
        stopSpinTimeToast();

        AssignManager.Instance.gameLVTopUI.gameResultCnt++;
        // The level UI animates once every gameResultShowCnt results, and then the counter
        // restarts.
        if(AssignManager.Instance.gameLVTopUI.gameResultCnt >= AssignManager.Instance.gameLVTopUI.gameResultShowCnt)
        {
            AssignManager.Instance.gameLVTopUI.showAni();
            AssignManager.Instance.gameLVTopUI.gameResultCnt = 0;
        }
        MPSC_SL79_RESULT_INFO pck = packet as MPSC_SL79_RESULT_INFO;

        resultGainMoney = pck.n64GainMoney;

        isStageClear = false;
        isResultRecived = true;
        // Must run after sendSpinPacket's local decrement and before the next spin, because it
        // compares against the held count.
        setFreeSpinGet(pck.bFreeSpin_Count);
        bReSpin_Count = pck.bReSpin_Count;

        


        rillManager.setResult(pck);

        dwTableActionID = pck.dwTableActionID;
        Debug.Log("pck.bFreeSpin_Count " + pck.bFreeSpin_Count);
        Debug.Log("bFreeSpin_Count " + bFreeSpin_Count);
        Debug.Log("bReSpin_Count " + bReSpin_Count);
        NetworkLock = false;
        yield break;
    }
    public GameObject stopBt;
    public GameObject skipBt;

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
    /// Ends a spin: asks for a time bonus if none is stored yet, updates the level gauge and
    /// experience, and clears isSpined. Then it plays the jackpot animation if a jackpot packet was
    /// kept, or starts showing achievements directly.
    /// </summary>
    public void onSpinEnd()
    {
        if(!PlayerPrefs.HasKey("timebonus"))
        {
            AndroidManager.Instance.mgasclient.Enq(
                MGASClient.MGASElement.Create()
                .SetController("/TimeBonus")
                .SetParam(new MGASClient.MGASSetParam(delegate (MGASClient.MGASElement el)
                {
                    // Without a user number or login token, the param setter returns false and
                    // adds no parameters.
                    if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
                        return false;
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
        isSpined = false;
        objManager.setSpinBt((int)eSlotSpinBtnMode.SPIN_HOLD);
        if(jackpotAchivePck != null)
        {
            StartCoroutine(showJackpotShark());
        }
        else
        {
            // A pending big win stops the background music before the achievements show.
            if (N_AchieveManager.Instance.isHasBigWin())
            {
                sndPlayer.stopBGM();
            }
            
            N_AchieveManager.Instance.totalBet = objManager.getTotalBet();
            N_AchieveManager.Instance.popNextAchieve();
        }
    }

    /// <summary>
    /// Shows the shark and effect for the first matching jackpot bit, checked in order mini, minor,
    /// major, grand, using sharkAniNames[0] to [3]. A packet with only the touch bit keeps the
    /// previous animation names. It clears jackpotAchivePck, waits about 2.83 seconds, hides both,
    /// then continues the achievement queue just like onSpinEnd's other branch.
    /// </summary>
    IEnumerator showJackpotShark()
    {
        sharkAni.gameObject.SetActive(true);
        jackpotEffAni.gameObject.SetActive(true);

        if ((jackpotAchivePck.wShareType & (ushort)eNetAchieveBit.JACKPOT_MINI) > 0)
        {
            sndPlayer.playSound((int)eCommonSESound.JACKPOT_MINI);
            sharkAni.AnimationName = sharkAniNames[0];
            jackpotEffAni.AnimationName = sharkAniNames[0];
        }
        else if ((jackpotAchivePck.wShareType & (ushort)eNetAchieveBit.JACKPOT_MINOR) > 0)
        {
            sndPlayer.playSound((int)eCommonSESound.JACKPOT_MAJOR);
            sharkAni.AnimationName = sharkAniNames[1];
            jackpotEffAni.AnimationName = sharkAniNames[1];
        }
        else if ((jackpotAchivePck.wShareType & (ushort)eNetAchieveBit.JACKPOT_MAJOR) > 0)
        {
            sndPlayer.playSound((int)eCommonSESound.JACKPOT_MEGA);
            sharkAni.AnimationName = sharkAniNames[2];
            jackpotEffAni.AnimationName = sharkAniNames[2];
        }
        else if ((jackpotAchivePck.wShareType & (ushort)eNetAchieveBit.JACKPOT_GRAND) > 0)
        {
            sndPlayer.playSound((int)eCommonSESound.JACKPOT_GRAND);
            sharkAni.AnimationName = sharkAniNames[3];
            jackpotEffAni.AnimationName = sharkAniNames[3];
        }
        sharkAni.Reset();
        jackpotAchivePck = null;

        yield return new WaitForSeconds(2.8333f);
        sharkAni.gameObject.SetActive(false);
        jackpotEffAni.gameObject.SetActive(false);
        N_AchieveManager.Instance.totalBet = objManager.getTotalBet();
        N_AchieveManager.Instance.popNextAchieve();
    }

    public Spine.Unity.SkeletonAnimation sharkAni;
    public Spine.Unity.SkeletonAnimation jackpotEffAni;

    static string[] sharkAniNames = new string[] { "mini", "big", "mega", "monster" };

    public long lastBetMoney = 0;

    /// <summary>
    /// On success it parses the reply, returning if the parse gives null. Only a "00" status
    /// registers the time bonus, and only while the "timebonus" key is still absent; other statuses
    /// do nothing. Failed calls go to FailedCBApiTimeBonus, which only logs.
    /// </summary>
    void ApiTimeBonusCallback(MGASClient.RESULT result, string text)
    {
        if (result == MGASClient.RESULT.SUCCESS)
        {
            Debug.Log(string.Format("CBApiTimeBonusCollect => {0}", text));
            JSONNode jn = JSON.Parse(text);
            if (jn == null)
                return;

            Debug.Log("EQManager::ReceiveApi Node:" + jn.ToString());
            switch (jn["Result"]["PROC_STAT"].Value)
            {
                case "00":
                    if (PlayerPrefs.HasKey("timebonus"))
                        return;
                    int type = jn["List"]["BONUS_TYPE"].AsInt;
                    int remain_second = jn["List"]["REMAIN_SECOND"].AsInt;
                    GameManager.Instance.RegisterTimeBonus(type, remain_second);
                    break;
                case "21": break;
                case "22": break;
                case "23": break;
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
    /// Records the client total and the server total for the money update, then leaves for the
    /// casino lobby and stops every coroutine on this component.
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

    /// <summary>
    /// Shows the bankruptcy and offer popups and waits 2 seconds before releasing NetworkLock, so
    /// queued packets wait behind the popups.
    /// </summary>
    IEnumerator OnResBankrupt(object packet)
    {
        MPSC_BANKRUPT pck = packet as MPSC_BANKRUPT;
        Debug.Log("OnResBankrupt dwBankruptSeatMark:" + pck.dwBankruptSeatMark);
        PopupManager.Instance.ShowBankup();
        PopupManager.Instance.ShowOffer();
        yield return new WaitForSeconds(2.0f);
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


    long jackpotMoney;

    /// <summary>
    /// Only type 4 status packets, and only while no bonus is active, update the jackpot displays
    /// and JackpotMoney. The jackpot guide is set up once per instance, and every packet releases
    /// NetworkLock.
    /// </summary>
    IEnumerator OnResRStatusInfo(object packet)
    {
        MPSC_R_STATUS_INFO pck = packet as MPSC_R_STATUS_INFO;
        if (pck.bType == 4 && !rillManager.isBonusActived)
        {

            AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().OnJackpotRenew(pck.n64Data);
            objManager.setJackpotTxt(pck.n64Data, false);
            if (!isJackpotGuideShow)
            {
                PopupManager.Instance.initJackpotGuide(1, StringPack.STRING_JACKPOT_GUIDE, 0, 0, null);
                isJackpotGuideShow = true;
            }
            JackpotMoney = pck.n64Data;
        }
        
        NetworkLock = false;
        yield break;
    }

    IEnumerator OnStageClear(object packet)
    {
        // Lets spinContinue, or a waiting waitStageClear, go on to the next step.
        isStageClear = true;
        yield break;
    }

    GameObject msgPop = null;

    /// <summary>
    /// Shows the summary for a finished bonus round and resets its spin counter. Type 2 (re-spin)
    /// skips the summary when nothing was earned, type 1 always shows the free-spin summary, and
    /// other types go straight to resultClose. Both summaries call back into the close methods.
    /// </summary>
    IEnumerator OnExtraGameResult(object packet)
    {
        MPSC_SL79_EXTRAGAME_RESULT pck = packet as MPSC_SL79_EXTRAGAME_RESULT;

        Debug.Log("MPSC_SL79_EXTRAGAME_RESULT pck.bType " + pck.bType);

        if (pck.bType == 2)//ReSpin
        {
            if (pck.n64TotalEarnMoney == 0)
            {
                resultClose();
            }
            else
            {
                objManager.showReSpinResult(bReSpinedCount, pck.n64TotalEarnMoney, resultClose);
            }
            bReSpinedCount = 0;
        }
        else if (pck.bType == 1)
        {
            objManager.showFreeSpinResult(bFreeSpinedCount, pck.n64TotalEarnMoney,  freeSpinResultClose);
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
    /// Set once the level check passes, so the close methods repeat the check until its first pass.
    /// </summary>
    bool isLockCheck = false;
    /// <summary>
    /// Finds this game type's entry in the level table. If the player's level is below its usrLv,
    /// it shows a message whose close leaves for the lobby, and stops here. Otherwise, or if the
    /// game type is missing from the table, it shows the next achievement.
    /// </summary>
    public void freeSpinResultClose()
    {
        if(!isLockCheck)
        {
            foreach (JSONNode item in N_GData.instance.gameOpenConditionByUserLv)
            {
                if (item["gameType"].AsInt == LobbyManager.Instance.bGameType)
                {
                    if (GlobalData.g_bLevel < item["usrLv"].AsInt)
                    {
                        msgPop = PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.STRING_EVENT_OUT_MSG, item["usrLv"].Value), onEventOutMsgClose, false);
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
    /// Same level check as freeSpinResultClose, used after re-spin summaries and other extra-game
    /// results.
    /// </summary>
    public void resultClose()
    {
        if (!isLockCheck)
        {
            foreach (JSONNode item in N_GData.instance.gameOpenConditionByUserLv)
            {
                if (item["gameType"].AsInt == LobbyManager.Instance.bGameType)
                {
                    if (GlobalData.g_bLevel < item["usrLv"].AsInt)
                    {
                        msgPop = PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.STRING_EVENT_OUT_MSG, item["usrLv"].Value), onEventOutMsgClose, false);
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
    /// Calls onSpinEnd after the given delay.
    /// </summary>
    IEnumerator onSpinEndInterval(float p_time)
    {
        yield return new WaitForSeconds(p_time);
        onSpinEnd();
    }

    /// <summary>
    /// Destroys the message popup, then leaves for the lobby and stops all coroutines on this
    /// component.
    /// </summary>
    public void onEventOutMsgClose()
    {
        Destroy(msgPop);

        NetworkManager.instance.OnGotoCasinoLobby();
        StopAllCoroutines();
    }

    public GameObject tutoBetArrowObj;
    /// <summary>
    /// Shows the bet tutorial arrow only to a player with no game points yet, and skips it while
    /// the static flag is set. Once deleteTutoArrow has destroyed the arrow, the null reference
    /// keeps it from being shown again.
    /// </summary>
    public void addUserTutoArrow()
    {
        if (AssignManager.Instance.gameLVTopUI.gamePoint > 0)
        {
            return;
        }
        if (isTutorialActived || tutoBetArrowObj == null || isTutorialActived == true)
        {
            return;
        }

        isTutorialActived = true;
        tutoBetArrowObj.SetActive(true);
    }
    public void deleteTutoArrow()
    {
        // Destroys the arrow for good and nulls the reference that addUserTutoArrow checks.
        if (tutoBetArrowObj != null)
        {
            Destroy(tutoBetArrowObj);
            tutoBetArrowObj = null;
        }
    }
    /// <summary>
    /// Static, so it carries over to later instances of this manager.
    /// </summary>
    public static bool isTutorialActived = false;


    /// <summary>
    /// If the achievement manager still counts achievements, shows the next one. Otherwise it marks
    /// the round over, adds the last result's gain to the total-win label (if shown) and the win
    /// label, and continues with spinContinue.
    /// </summary>
    public void OnAllAhieveOut()
    {
        objManager.setBetListLock();
        objManager.setAutoSpinListLabel();
        if(N_AchieveManager.Instance.achieveCnt > 0)
        {
            N_AchieveManager.Instance.popNextAchieve();
        }
        else
        {
            gameStatus = eSLGameStatus.End;

            if (totalWinchipUpdater.gameObject.activeSelf)
            {
                totalWinchipUpdater.setLabelLongTextTween(totalWinchipUpdater.originalValue + resultGainMoney,0,0.7f, false);
            }
            winchipUpdater.setLabelLongWithOrigin(resultGainMoney);

            spinContinue();
        }
    }
    /// <summary>
    /// Achievement packets the manager does not handle are run through handlerTable at once.
    /// </summary>
    public void OnUnHandleAhieveOut(object pck)
    {
        callOnePacketHandle(pck);
    }
    #region ScreenShot
    static MGASClient.MGASSetParam _scsSetParam;
    static Dictionary<string, int> _scsAchieveTypeDic;
    #endregion
    /// <summary>
    /// Bankruptcy packet held by OnPacket until spinContinue handles it.
    /// </summary>
    object bankrupPck = null;
    /// <summary>
    /// Gain from the last result, shown by OnAllAhieveOut.
    /// </summary>
    long resultGainMoney = 0;
    byte bWinningMode;
}
