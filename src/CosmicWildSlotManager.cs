/*
 * Runs one slot table scene in Unity by queueing incoming server packets and dispatching each one,
 * by its runtime type, to a coroutine handler, while also driving the spin cycle. OnPacket and
 * OnQuickPacket fill two locked queues, and Update dispatches at most one packet per frame, taking
 * the quick queue first, and only while networkLock is false. A round goes spin, then
 * sendSpinPacket (which debits a normal bet or uses up a free spin), then the result packet handed
 * to the reel manager, then onSpinEnd and the achievement popups, then OnAllAhieveOut or
 * popNextAchieveQueue, and finally spinContinue, which picks a free spin, an auto spin or waiting
 * for the player. Social point, point time and bankrupt packets are held back and replayed at
 * round boundaries, depending on gameStatus and the social manager's payment state.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
public class CosmicWildSlotManager : MonoBehaviour
{
    /// <summary>
    /// Maps a packet's runtime type to its handler coroutine. It is filled once by InitHandlerTable
    /// from Start, and every dispatch path looks up here, so a packet whose type is missing is
    /// dropped. Update logs such a packet; the other paths skip it silently.
    /// </summary>
    Dictionary<Type, PacketHandler> handlerTable;

    /// <summary>
    /// This is static, so it is shared by every instance. Awake sets it to the scene's sound
    /// player, and the click handlers and the background music loop read it.
    /// </summary>
    public static N_SoundPlayer sndPlayer = null;

    /// <summary>
    /// Each handler takes the packet as object and casts it with as to its own packet type.
    /// Returning IEnumerator lets a handler wait before finishing, as OnResBankrupt does before
    /// clearing the lock.
    /// </summary>
    private delegate IEnumerator PacketHandler(object packet);

    void InitHandlerTable()
    {
        // Dictionary.Add throws on a repeated key, so a second call must not rebuild the table.
        if (handlerTable != null)
            return;

        handlerTable = new Dictionary<Type, PacketHandler>();
        handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT), new PacketHandler(OnResChangeAccount));
        handlerTable.Add(typeof(MPSC_SL84_START_GAME), new PacketHandler(OnStartGame));
        handlerTable.Add(typeof(MPSC_SL84_TABLE_INFO), new PacketHandler(OnResTableInfo));
        handlerTable.Add(typeof(MPSC_SC_BETTING_CHIPS), new PacketHandler(OnResBettingChips));
        handlerTable.Add(typeof(MPSC_SL84_RESULT_INFO), new PacketHandler(OnResResultInfo));
        handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES), new PacketHandler(OnCloseInfo));
        handlerTable.Add(typeof(MPSC_BANKRUPT), new PacketHandler(OnResBankrupt));
        handlerTable.Add(typeof(MPSC_R_STATUS_INFO), new PacketHandler(OnResRStatusInfo));
        handlerTable.Add(typeof(MPSC_STAGE_CLEAR), new PacketHandler(OnStageClear));
        handlerTable.Add(typeof(MPSC_SL84_POINT_TIME), new PacketHandler(OnPointTime));
        handlerTable.Add(typeof(MPSC_SEAT_INFO), new PacketHandler(OnResSeatInfo));
        handlerTable.Add(typeof(MPSC_SEAT_DOWN3), new PacketHandler(OnResSitDown));
        handlerTable.Add(typeof(MPSC_SL84_SOCIAL_INFO), new PacketHandler(OnSocialInfo));
        handlerTable.Add(typeof(MPBT_MSG), new PacketHandler(OnSysMsg));
        handlerTable.Add(typeof(MPSC_SL84_POINT_PAYMENT), new PacketHandler(OnPointPayment));
        handlerTable.Add(typeof(MPSC_QUEST_COMPLETE), new PacketHandler(OnResQuestComplete));
        handlerTable.Add(typeof(MPSC_SL_OPTION_INFO), new PacketHandler(OnUserLevelLimit));
        handlerTable.Add(typeof(MPSC_SL84_SIGN_INFO), new PacketHandler(SetSky));
    }

    #region network Locker

    /// <summary>
    /// When true, Update takes nothing from either queue. Within this class it is only ever
    /// assigned false, by the handlers for account change, game start, quest, point payment, table
    /// info, betting chips, result, bankrupt and status info.
    /// </summary>
    bool networkLock;

    bool NetworkLock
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
    #endregion

    #region Objmanager

    /// <summary>
    /// Taken from the same GameObject in Awake. Many setters and handlers write through it, so it
    /// must exist before any packet or spin.
    /// </summary>
    CosmicWildSlotObjManager objManager;


    CosmicWildUserManager userInfoManager;

    public CosmicWildRillManager rillManager;

    public N_UITKTextNumUpdater winchipUpdater;

    PanelTopUIMenu scrTopMenu;

    /// <summary>
    /// The regular inbound queue, created with a capacity hint of 64. Every enqueue and dequeue
    /// locks the queue object itself, both in OnPacket and in Update.
    /// </summary>
    Queue<object> packetQueue = new Queue<object>(64);

    /// <summary>
    /// Update serves this queue before packetQueue and returns after taking one packet from it. A
    /// steady stream of quick packets therefore holds regular packets back frame by frame.
    /// </summary>
    Queue<object> quickPacketQueue = new Queue<object>(64);

    /// <summary>
    /// popNextAchieveQueue takes one packet from this queue per call. When it is empty, that method
    /// ends the round instead.
    /// </summary>
    Queue<object> achieveQueue = new Queue<object>(64);

    List<object> liPaymentPacket = new List<object>();


    public GameObject nguiTopAnchor;
    #endregion

    #region 로딩

    /// <summary>
    /// Set by OnUserLevelLimit, just before the object manager relocks the bet list and relabels
    /// the auto spin list.
    /// </summary>
    public MPSC_SL_OPTION_INFO slotOptionInfo;

    // 게임상태.
    public eSLGameStatus gameStatus;
    #endregion

    //Account;
    int changeAccountNum;

    //블럭 시작 , 결과 패킷 매칭 확인.
    public uint dwTableActionID;

    /// <summary>
    /// A value of -1 means no social round is current, and the next point time packet adopts its
    /// own index. OnResTableInfo and socialResultPopClose reset it to -1.
    /// </summary>
    int nSocialIndex;
    #region 스핀

    byte _bFreeSpin_Count;
    /// <summary>
    /// The setter copies the value into objManager.freeSpinCnt. The decrement in sendSpinPacket and
    /// the addition in showScatterInterval both go through it, so the two counts stay equal.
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

    public enum eSpin
    {
        Normal = 0,
        FreeSpin = 1,
        SpinMode_Auto = 2
    }
    /// <summary>
    /// spinClick and maxBetClick act only in Normal. spinContinue switches to FreeSpin while free
    /// spins remain and back to Normal once they run out.
    /// </summary>
    public eSpin _espin = eSpin.Normal;

    /// <summary>
    /// Bet tab index of the spin in flight. setDgauge uses it to index bGauge, and sendSpinPacket
    /// skips the store popup when it is 0.
    /// </summary>
    int sentBetIndex;

    /// <summary>
    /// OnResResultInfo sets this false, and OnStageClear or OnStartGame sets it true again.
    /// spinContinue will not start another spin until it is true.
    /// </summary>
    bool _isStageClear;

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
    #endregion
    #region 오토 
    int _nowAutoSpinCnt;

    public tk2dTextMesh autoSpinCntTxt;


    GameObject spinTimeMsgToast;

    bool isAutoSpin = false;
    /// <summary>
    /// The setter also writes the count into autoSpinCntTxt, so that text mesh must be assigned
    /// before any assignment.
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
    #endregion

    byte bFreeSpinedCount = 0;
    /// <summary>
    /// Blocks a second select request until onSpinEnd clears it. A rejected bet leaves it false,
    /// because it is set only after the packet is sent.
    /// </summary>
    bool isSpined = false;
    /// <summary>
    /// Per-line bet chosen by the caller before spin(). sendSpinPacket multiplies it by the number
    /// of selected lines to get the cost.
    /// </summary>
    Int64 spinBetMoney;
    #region packet


    /// <summary>
    /// Free spins just awarded but not yet announced. showScatterInterval adds them to
    /// bFreeSpin_Count and then zeroes this value.
    /// </summary>
    byte freeSpinGet;

    public Int64 resultGainMoney;

    /// <summary>
    /// OnPacket parks a bankrupt packet here instead of queueing it, and a later one replaces an
    /// earlier one. spinContinue dispatches it at the next round boundary and clears it.
    /// </summary>
    object bankrupPck;

    // 조커 표시중인지.
    bool isJackpotGuideShow = false;

    Int64 jackpotMoney = 0;

    public bool isBonusGameResult = false;
    /// <summary>
    /// Seconds left on a deferred social timer. OnPointTime loads it from a packet for another
    /// social index, and timerMinus lowers it by one each second.
    /// </summary>
    ushort wTimeForSocial;


    /// <summary>
    /// A point time packet held back because it belongs to a different social index than the
    /// current one. socialResultPopClose replays it once the current round's popup closes.
    /// </summary>
    MPSC_SL84_POINT_TIME pointTimePck;
    MPSC_SL84_SOCIAL_INFO socialPointPrePck;

    CosmicWildSocialManager SocialManager;

    /// <summary>
    /// Bet chip values from the table info packet. OnResRStatusInfo reads element 3, so table info
    /// with at least four chips must arrive before a jackpot status packet.
    /// </summary>
    Int64[] n64BetChip;
    #endregion

    byte bWinningMode;

    public Int64 lastBetMoney;

    public GameObject stopBt, skipBt;

    long bonusResult;

    byte bonusFreeSpin;

    /// <summary>
    /// Caches the scene managers this class calls into. The social and constellation managers get a
    /// second lookup only if the first one left them null.
    /// </summary>
    void Awake()
    {
        GlobalData.g_iMyUserNo = DataHelper.Instance().Find<UserNo>().userNo;
        objManager = GetComponent<CosmicWildSlotObjManager>();
        userInfoManager = FindObjectOfType<CosmicWildUserManager>();
        rillManager = FindObjectOfType<CosmicWildRillManager>();

        #region joker


        ConstellationManager = FindObjectOfType<CosmicWildConstellationManager>();
        #endregion
        sndPlayer = FindObjectOfType<N_SoundPlayer>();
        if (N_Utils.is4x3Resolution())
        {

        }
        else
        {

        }

        if (SocialManager == null)
        {
            SocialManager = FindObjectOfType<CosmicWildSocialManager>();
        }

        if (ConstellationManager == null)
        {
            ConstellationManager = FindObjectOfType<CosmicWildConstellationManager>();
        }
        if (GameObject.Find("pauseBt") != null)
        {
            // Hides the pause button if the scene has one.
            GameObject.Find("pauseBt").gameObject.SetActive(false);
        }
        // Clears the win label; winchipUpdater must be assigned in the inspector.
        winchipUpdater.setLabelLongWithOrigin(0);
    }

    void Start()
    {
        // Restores normal time flow, because the WaitForSeconds delays used throughout are scaled
        // by Time.timeScale.
        Time.timeScale = 1;

        SceneManager.Instance.SetSceneObject(gameObject);
        // Update first runs after Start, so the table exists before Update dispatches anything;
        // OnPacket only enqueues, so packets arriving earlier are held.
        InitHandlerTable();


        N_AchieveManager.Instance.initAchieveManager();

        // When every achievement popup has closed, OnAllAhieveOut resumes the spin loop. Packets
        // the achievement manager does not handle come back through callOnePacketHandle.
        N_AchieveManager.Instance.achieveAllOutCallBack = new N_AchieveManager.AchieveAllOutCallBack(OnAllAhieveOut);
        N_AchieveManager.Instance.unHandleAchieveOutCallBack = new N_AchieveManager.UnHandleAchieveOutCallback(OnUnHandleAhieveOut);

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // game top menu 생성.
        AssignManager.Instance.goPanelTopMenu.transform.parent = nguiTopAnchor.transform;
        // Reparents the shared top menu under this scene's anchor before initialising it with this
        // GameObject.
        scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
        scrTopMenu.Init(gameObject);
        PopupManager.Instance.ClearLoading();

        // The codes passed to setSpinBt follow one pattern. 0 is set when a round ends with no
        // payment pending, 1 while a spin or payment is under way, and 5 during a free spin.
        objManager.setSpinBt(1);
    }

    /// <summary>
    /// Stores the option packet and refreshes the bet and auto spin lists from it. It does not
    /// touch the network lock.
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
    /// Adds the packet amounts as deltas to the stored totals, unlike OnResTableInfo, which
    /// overwrites the account total. For example, a total of 5000 and an n64DBAccount of -200 give
    /// 4800.
    /// </summary>
    IEnumerator OnResChangeAccount(object packet)
    {
        MPSC_CHANGE_ACCOUNT pck = packet as MPSC_CHANGE_ACCOUNT;

        GlobalData.userTotalAccount += pck.n64DBAccount;
        GlobalData.userTotalPlayingAccount += pck.n64InplayMoney;
        GlobalData.updateTopMenuMoney();


        // changeAccountNum serves only as a running counter in this log line.
        Debug.Log(changeAccountNum++ + " OnResChangeAccount " + pck.n64DBAccount + " " + pck.n64InplayMoney);
        NetworkLock = false;

        #region
        yield break;
        #endregion
    }

    /// <summary>
    /// Records the table action ID that the next select request must echo. It also marks the stage
    /// clear, so spinContinue runs at once instead of waiting.
    /// </summary>
    IEnumerator OnStartGame(object packet)
    {
        MPSC_SL84_START_GAME pck = packet as MPSC_SL84_START_GAME;

        dwTableActionID = pck.dwTableActionID;

        objManager.setBetChipCurrent(pck.dwBetMoney);
        // Remembers which bet tab this round uses, for setDgauge and the store check in
        // sendSpinPacket.
        sentBetIndex = objManager.betTabObjs.SelectedIndex;
        addUserTutoArrow();

        isStageClear = true;

        if (bFreeSpin_Count  > 0)
        {
            spinContinue();
        }
        else
            spinContinue();

        NetworkLock = false;
        yield break;

    }


    /// <summary>
    /// Writes the gauge value for the bet index of the last spin and copies it to the character's
    /// ball count. bGauge must have an entry at that index.
    /// </summary>
    public void setDgauge(byte p_value)
    {
        objManager.bGauge[sentBetIndex] = p_value;
        rillManager.charCon.ballCnt = objManager.bGauge[sentBetIndex];
    }

    /// <summary>
    /// Polls once per frame until a stage clear arrives, then re-enters spinContinue. Only
    /// spinContinue starts it, when it finds the stage still uncleared.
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
    /// The 4-second delay gives the free spin notice time to show before the next spin starts.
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
    /// Decides what follows a finished round, in this order: stop while a bonus result is open,
    /// start a scatter spin in a bonus game, wait for stage clear, dispatch any parked bankrupt
    /// packet, then choose the free spin or the normal path.
    /// </summary>
    void spinContinue()
    {
        Debug.Log("spinContinue ");

        if (rillManager.isBonusActived)
        {
            // 보너스 결과 열려있으면 리턴.
            return;
        }

        if (rillManager.isBonusGame)
        {
            rillManager.showScatterSpin();
            return;
        }
        if (!isStageClear)
        {
            StartCoroutine(waitStageClear());
            return;
        }
        // The bankrupt handler runs here, between rounds, rather than when the packet arrives.
        if (bankrupPck != null)
        {
            callOnePacketHandle(bankrupPck);
            bankrupPck = null;
        }


        // The free spin path runs while spins remain or some have just been awarded. It hides the
        // tutorial arrow, the tabs and the bet button.
        if (bFreeSpin_Count > 0 || freeSpinGet > 0)
        {
            #region Tutorial

            isTutorialActived = false;
            if (tutoBetArrowObj != null)
                tutoBetArrowObj.SetActive(false);
            #endregion

            objManager.closeTabs();
            objManager.betBt.SetActive(false);


            // The call that enters free spin mode only switches the UI and does not spin. Spinning
            // happens on a later call, once _espin is already FreeSpin.
            if (_espin != eSpin.FreeSpin)
            {
                _espin = eSpin.FreeSpin;
                objManager.changeToUIMode(true, bFreeSpin_Count);
            }
            else
            {  // 결과는 보여준 후
                // Newly awarded spins are announced and added before the next spin. The return
                // keeps this call from starting a second spin alongside the delayed one.
                if (freeSpinGet > 0)
                {
                    StartCoroutine(showScatterInterval()); return;
                }

                spinBetMoney = objManager.getBetChip();
                spin();
            }
        }
        else
        {
            addUserTutoArrow();
            if (!SocialManager.CheckPayment)
            {
                objManager.setSpinBt(0);
            }

            // Leaving free spin mode only restores the normal UI. Auto spin is checked only when
            // the mode was already Normal.
            if (_espin != eSpin.Normal)
            {
                _espin = eSpin.Normal;
                objManager.changeToUIMode(false, 0);
            }
            else
                checkAutoSpin();

        }
        // Passing -1 resets the line bet labels outside free spin mode.
        if (_espin != eSpin.FreeSpin)
            objManager.setLineBetLabels(-1);
    }

    /// <summary>
    /// Waits 3 s, then adds the awarded spins through the setter and schedules the spin 4 s later.
    /// For example, 2 remaining spins and 5 awarded give 7, and the next spin starts about 7 s
    /// after entry. freeSpinGet is zeroed before that spin runs.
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
    /// Lowers the counter before spinning and turns auto spin off once it reaches 0, after the last
    /// spin has already started. For example, a count of 1 becomes 0, one spin is sent, and auto
    /// spin then ends.
    /// </summary>
    public void checkAutoSpin()
    {
        if (isAutoSpin)
        {
            nowAutoSpinCnt--;
            sentBetIndex = objManager.betTabObjs.SelectedIndex;
            spinBetMoney = objManager.getBetChip();
            spin();
            if (nowAutoSpinCnt <= 0)
            {
                setAutoSpin(false, 0);
            }
        }
        else
            objManager.betBt.SetActive(true);

    }


    public void showAutoSpinList()
    {
        sndPlayer.playSound(0);
        objManager.autoSpinList.SetActive(true);
    }

    public void selectAutoSpin(tk2dUIItem p_item)
    {
        // The item's name with "autoSpin" removed must parse as an integer. For example,
        // "autoSpin2" selects autoSpinCnts[2]. int.Parse throws on any other leftover text.
        int idx = int.Parse(p_item.name.Replace("autoSpin", string.Empty));
        setAutoSpin(true, objManager.autoSpinCnts[idx]);
        objManager.autoSpinList.SetActive(false);
    }

    /// <summary>
    /// Turning auto spin on starts the first spin at once only if the round has ended and no free
    /// spins remain. Otherwise checkAutoSpin picks it up from spinContinue later. Turning it off
    /// zeroes the counter.
    /// </summary>
    private void setAutoSpin(bool p_isAuto, int p_autoSpinCnt = 0)
    {
        if (p_isAuto)
        {
            isAutoSpin = true;
            objManager.setAutoSpin(1);
            nowAutoSpinCnt = p_autoSpinCnt;

            if (gameStatus == eSLGameStatus.End
                && bFreeSpin_Count == 0)
            {
                objManager.betBt.SetActive(false);

                spinBetMoney = objManager.getBetChip();

                // While a payment is pending, no spin starts and the counter stays as it is.
                if (SocialManager.CheckPayment)
                {
                    objManager.setSpinBt(1);
                    return;
                }
                nowAutoSpinCnt--;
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
        sndPlayer.playSound(0);
        setAutoSpin(false, 0);
    }

    /// <summary>
    /// spin() runs the shared start of a spin for the click, max bet, auto and free spin paths. It
    /// is refused while a payment is pending; otherwise it counts the event spin, sets Spin status,
    /// resets the win label and animation, starts the music loop, disables the wild reel light on
    /// the last reel, and sends the request.
    /// </summary>
    public void spin()
    {
        if (SocialManager.CheckPayment)
        {
            objManager.setSpinBt(1);
            return;
        }

        CheckEvent();

        // Set before sendSpinPacket, which may set it back to End when the balance cannot cover
        // the bet.
        gameStatus = eSLGameStatus.Spin;
        ConstellationManager.isSpinOn = true;

        winchipUpdater.setLabelLongWithOrigin(0);

        rillManager.skaTotalWinAni.AnimationName = "idle";
        rillManager.skaTotalWinAni.loop = true;
        rillManager.skaTotalWinAni.Reset();

        SetStraightBgm = true;

        // Started by name on the last reel's light component, so that component must contain a
        // coroutine called DisableWildReel.
        rillManager.rillLines[rillManager.rillLines.Length - 1].ReelLightAni.StartCoroutine("DisableWildReel");

        StartCoroutine(sendSpinPacket());
    }

    /// <summary>
    /// Removes any network condition toast still showing when the scene goes away.
    /// </summary>
    void OnDestroy()
    {
        if (spinTimeMsgToast != null)
        {
            Destroy(spinTimeMsgToast);
        }
    }

    /// <summary>
    /// Shows the network condition toast if no result has stopped this timer within 10 s. Any
    /// earlier toast is destroyed first.
    /// </summary>
    IEnumerator spinTimeCheck()
    {
        if (spinTimeMsgToast != null)
        {
            Destroy(spinTimeMsgToast);
        }
        yield return new WaitForSeconds(10);
        spinTimeMsgToast = PopupManager.Instance.showToastMsg(StringPack.STRING_CHECK_NET_CONDITION, 10000, 1000);
    }

    /// <summary>
    /// Stops any running timer first, so only one can be active. It is started by name because
    /// StopCoroutine with a string affects only coroutines started by name.
    /// </summary>
    public void startSpinTimeToast()
    {
        stopSpinTimeToast();
        StartCoroutine("spinTimeCheck");
    }
    void stopSpinTimeToast()
    {
        StopCoroutine("spinTimeCheck");
        // Fades the toast out by message; DontRequireReceiver keeps this quiet if nothing handles
        // setFadeTime.
        if (spinTimeMsgToast != null)
            spinTimeMsgToast.SendMessage("setFadeTime", 0, SendMessageOptions.DontRequireReceiver);
    }
    /// <summary>
    /// Builds and sends the select request unless the game is quitting or a spin is already
    /// pending. A normal spin costs spinBetMoney times the selected lines and is debited locally
    /// before the result comes back. A free spin costs nothing and uses up one free spin.
    /// </summary>
    public IEnumerator sendSpinPacket()
    {
        if (N_GData.instance.isGameQuiting)
            yield break;
        if (isSpined) yield break;
        MPCS_SL84_SELECT_REQ selectResPck = new MPCS_SL84_SELECT_REQ();

        selectResPck.HWord = FPPacketSL84.HPD_SL84;
        selectResPck.LWord = FPPacketSL84.MPCS_SL84_SELECT_REQ_TAG;

        Debug.Log("MPCS_SL84_SELECT_REQ sendSpinPacket ");


        //Always spin event time check
        startSpinTimeToast();

        PopupManager.Instance.hideJackpotGuide();
        // Works on a local copy of the balance, which is written back only if the bet is
        // affordable.
        Int64 myMoney = GlobalData.g_lGameMoney;
        switch (_espin)
        {
            case eSpin.Normal:
                #region normal spin
                objManager.setLineBetLabels(spinBetMoney);

                #region Tutorial

                deleteTutoArrow();
                #endregion
                objManager.setSpinBt(1);

                // 스핀 패킷 보낸다.
                selectResPck.dwBetMoney = (uint)spinBetMoney;
                lastBetMoney = spinBetMoney;
                // For example, a 1000 bet on 20 lines costs 20000. With a balance of 15000,
                // myMoney becomes -5000 and the spin is abandoned.
                myMoney -= (spinBetMoney * objManager.getSelectedLine());

                // On insufficient funds, the request is never sent and the reels never roll. The
                // round is closed again: End status, auto spin off, bet button back, spin button
                // released unless a payment is pending. The store popup appears only when the bet
                // tab is not index 0.
                if (myMoney < 0)
                {
                    Debug.LogWarning("Error not Money");
                    stopSpinTimeToast();
                    if (sentBetIndex != 0)
                    {
                        PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_STORE_GETCHIP, PopupManager.Instance.ShowStore, false);
                    }

                    gameStatus = eSLGameStatus.End;
                    nowAutoSpinCnt = 0;
                    if (!SocialManager.CheckPayment)
                    {
                        objManager.setSpinBt(0);
                    }
                    objManager.betBt.SetActive(true);
                    isAutoSpin = false;
                    yield break;
                }
                // Player points and the level UI's game point grow by the total bet, which is also
                // what later hides the tutorial arrow in addUserTutoArrow.
                GlobalData.g_lFPPoint += (spinBetMoney * objManager.getSelectedLine());
                AssignManager.Instance.gameLVTopUI.gamePoint += (spinBetMoney * objManager.getSelectedLine());

                scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
                #endregion
                Debug.Log("spinBetMoney " + spinBetMoney);
                GlobalData.SetUserGameMoney(myMoney);

                break;
            case eSpin.FreeSpin:

                // 스핀 패킷 보낸다.
                bFreeSpinedCount++;
                // The decrement goes through the setter, so objManager's free spin count drops
                // with it.
                bFreeSpin_Count--;
                objManager.setSpinBt(5);
                // Free spins use the currently selected chip, not spinBetMoney.
                selectResPck.dwBetMoney = (uint)objManager.getBetChip();
                lastBetMoney = objManager.getBetChip();

                break;
        }
        // The reels start rolling before the request goes out; the result packet later gives
        // rillManager the outcome.
        rillManager.startRoll();

        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(GlobalData.g_lTotAccount, 0.5f);

        // Echoes the latest ID from the start game or result packet, so the server can match this
        // request to the current round.
        selectResPck.dwTableActionID = dwTableActionID;
        selectResPck.wKeyIndex = 0;
        selectResPck.bRelay = 0;
        selectResPck.bPacketType = 0;
        NetworkManager.SendPacketToGame(selectResPck);

        // Set only after sending, so an early exit above leaves spinning allowed.
        isSpined = true;

        yield return 0;
    }

    /// <summary>
    /// Ignored during auto spin or free spin. It takes the bet from the selected tab.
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
        #region Tutorial
        deleteTutoArrow();
        #endregion

        sentBetIndex = objManager.betTabObjs.SelectedIndex;

        spinBetMoney = objManager.getBetChip();

        spin();
    }

    /// <summary>
    /// Like spinClick, but it selects the highest bet index and chip and updates the max bet
    /// display before spinning.
    /// </summary>
    public void maxBetClick()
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

        sentBetIndex = objManager.getMaxBetIndex();

        spinBetMoney = objManager.getMaxBetChip();

        objManager.setMaxbetBall();

        spin();

    }

    /// <summary>
    /// Registers the completed quest, lets the quest manager decide whether to show it, then
    /// releases the lock.
    /// </summary>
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
    /// Shows the next achievement after a delay of p_time seconds.
    /// </summary>
    IEnumerator popNextInterval(float p_time)
    {
        yield return new WaitForSeconds(p_time);
        N_AchieveManager.Instance.popNextAchieve();
    }

    /// <summary>
    /// The parameter hides the field of the same name, so this works on whichever queue is passed
    /// in. It takes at most one packet and ignores networkLock, and a type without a handler is
    /// dropped without a log.
    /// </summary>
    public void popPacketQueue(Queue<object> packetQueue)
    {
        lock (packetQueue)
        {
            object pck = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;
            if (pck != null)
            {
                Type t = pck.GetType();
                if (handlerTable.ContainsKey(t))
                {
                    StartCoroutine(handlerTable[t](pck));
                }

            }
        }
    }

    /// <summary>
    /// Runs a handler at once, bypassing both queues and the network lock. A null packet throws at
    /// GetType.
    /// </summary>
    public void callOnePacketHandle(object p_packet)
    {
        Type t = p_packet.GetType();

        if (handlerTable.ContainsKey(t))
        {
            StartCoroutine(handlerTable[t](p_packet));
        }
    }

    /// <summary>
    /// Takes one achievement packet if any remain. Otherwise it ends the round, replays the
    /// deferred social packet and continues the spin loop.
    /// </summary>
    public void popNextAchieveQueue()
    {
        Debug.Log("popNextAchieveQueuepopNextAchieveQueuepopNextAchieveQueue - 1");
        if (achieveQueue.Count > 0)
        {
            popPacketQueue(achieveQueue);
        }
        else
        {
            gameStatus = eSLGameStatus.End;
            if (socialPointPrePck != null)
            {
                // The indexer throws KeyNotFoundException for a missing type, but InitHandlerTable
                // always registers this one.
                StartCoroutine(handlerTable[typeof(MPSC_SL84_SOCIAL_INFO)](socialPointPrePck));
            }
            socialPointPrePck = null;
            spinContinue();
        }
    }


    /// <summary>
    /// Routes each packet one of three ways. Achievement info goes straight to the achievement
    /// manager, a bankrupt packet is parked until the next round boundary, and everything else
    /// joins the regular queue.
    /// </summary>
    public void OnPacket(object pck)
    {
        Type t = pck.GetType();
        Debug.Log("OnPacket ####### " + t);
        if (typeof(MPSC_ACHIEVE_INFO) == t)
        {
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
    /// Quick packets take priority over regular ones in Update.
    /// </summary>
    public void OnQuickPacket(object pck)
    {
        lock (quickPacketQueue)
        {
            quickPacketQueue.Enqueue(pck);
        }
    }


    //PacketQ 처리.
    void Update()
    {
        // Called every frame before the lock check, so the network manager is polled even while
        // dispatch is blocked.
        if (NetworkManager.instance)
            NetworkManager.instance.PopPacket();

        if (!networkLock)
        {
            #region quick Packet
            lock (quickPacketQueue)
            {
                object pck = quickPacketQueue.Count > 0 ? quickPacketQueue.Dequeue() : null;
                if (pck != null)
                {
                    Type t = pck.GetType();
                    if (handlerTable.ContainsKey(t))
                    {
                        Debug.Log("Quick Packet Queue Deque! " + t.Name);
                        StartCoroutine(handlerTable[t](pck));
                    }
                    // Returns even when the type has no handler, so at most one packet is taken
                    // per frame across both queues.
                    return;
                }

            }
            #endregion
            lock (packetQueue)
            {
                // 수신패킷.
                object pck = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;
                if (pck == null) return;
                Type t = pck.GetType();
                if (handlerTable.ContainsKey(t))
                {
                    Debug.Log("Packet Queue Deque! " + t.Name);
                    StartCoroutine(handlerTable[t](pck));
                }
                else
                {
                    Debug.Log("Received Game Packet, but Not handled. " + pck.GetType().Name);
                }


            }
        }
    }

    /// <summary>
    /// Plays the coin effect only for a positive gain, scaled against the current total bet.
    /// </summary>
    public void showCointEffect(Int64 p_gainMoney)
    {
        if (p_gainMoney > 0)
        {
            CPopupManager.Instance.showEarnMoneyCoinEff(p_gainMoney, 0, objManager.getTotalBet());
        }
    }

    public void setEarnMoney()
    {

    }

    /// <summary>
    /// Runs until StopCoroutine("timerMinus") stops it, so it must always be started by name.
    /// </summary>
    IEnumerator timerMinus()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            wTimeForSocial--;
        }
    }

    /// <summary>
    /// Compares the packet's social index with the current one. The first packet after a reset
    /// adopts its own index. A matching index shows either the saved countdown or the packet's
    /// time. A different index is saved, and its countdown runs in the background.
    /// </summary>
    IEnumerator OnPointTime(object packet)
    {
        MPSC_SL84_POINT_TIME pck = packet as MPSC_SL84_POINT_TIME;

        StopCoroutine("timerMinus");
        if (nSocialIndex == -1)
        {
            nSocialIndex = pck.nSocialIndex;
        }
        // For example, with index 4 saved at wTime 60, after socialResultPopClose the replay
        // adopts 4, finds pointTimePck has the same index, and shows the decremented
        // wTimeForSocial, such as 45.
        if (nSocialIndex == pck.nSocialIndex)
        {
            if (pointTimePck != null && pointTimePck.nSocialIndex == pck.nSocialIndex)
            {
                objManager.socialTimer.setTimeText(wTimeForSocial, false);
                Debug.Log("set before time " + pck.nSocialIndex + " Time:" + wTimeForSocial);
            }
            else
            {
                objManager.socialTimer.setTimeText(pck.wTime, false);
                Debug.Log("set  time " + pck.nSocialIndex + " Time:" + pck.wTime);
            }


            if (socialPointPrePck != null)
            {
                StartCoroutine(handlerTable[typeof(MPSC_SL84_POINT_TIME)](socialPointPrePck));
            }
            socialPointPrePck = null;
            // The background countdown keeps running only while the saved packet belongs to
            // another index. Otherwise the saved packet is dropped.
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

    /// <summary>
    /// Passes the seat snapshot to the user manager.
    /// </summary>
    IEnumerator OnResSeatInfo(object packet)
    {
        Debug.Log("Sit Info");
        MPSC_SEAT_INFO pck = packet as MPSC_SEAT_INFO;
        Debug.Log("Sit Info End");
        userInfoManager.setSeatState(pck);
        yield break;

    }

    /// <summary>
    /// Adds the seated user's data for the given seat.
    /// </summary>
    IEnumerator OnResSitDown(object packet)
    {
        MPSC_SEAT_DOWN3 pck = packet as MPSC_SEAT_DOWN3;
        userInfoManager.addUserInfo(pck.cSeat, pck.rSeatData, true);
        yield break;
    }

    /// <summary>
    /// Applies the social packet only when the round has ended, its index matches the social
    /// manager's current node, and no payment is pending. In that case it pushes the user points
    /// and the star animation. Otherwise the packet is handed to the social manager for later.
    /// </summary>
    IEnumerator OnSocialInfo(object packet)
    {
        Debug.Log("OnSocialInfo =============================================================================================");
        MPSC_SL84_SOCIAL_INFO pck = packet as MPSC_SL84_SOCIAL_INFO;

        if ((gameStatus == eSLGameStatus.End) && (SocialManager.NodeSocial == pck.nSocialIndex) && !SocialManager.CheckPayment)
        {
            MPSC_SL84_SOCIAL_INFO PopPck = null;
            PopPck = SocialManager.PopSocialInfo();

            Debug.LogWarning("OnSocialInfo ================================= Pck : " + SocialManager.NodeSocial);
            userInfoManager.setUsersSoclaiPoint(pck.n64UserPoint);
            socialPointPrePck = null;

            ConstellationManager.SetStarAnimation(pck);

        }
        else
        {
            Debug.LogWarning("OnSocialInfo ================================= DelayPacket : " +
                SocialManager.NodeSocial + " , " + pck.nSocialIndex + " , " +
                SocialManager.CheckPayment + " , " + gameStatus);

            // Packets for an index older than the current node are dropped.
            if (SocialManager.NodeSocial <= pck.nSocialIndex)
            {
                SocialManager.AddInfo(pck);
            }
        }
        yield break;
    }
    IEnumerator OnSysMsg(object packet)
    {
        MPBT_MSG pck = packet as MPBT_MSG;
        // Only type 6 is acted on, by showing the sender's emoticon at their seat. All other
        // message types are ignored.
        if (pck.bType == 6)
        {
            Debug.Log("Robin Emoticon ________________________________________ : " + pck.pMsg);
            userInfoManager.showEmoticon(pck.cSeat, pck.pMsg);
        }

        yield break;
    }
    public void OnClickEmoticon()
    {
        sndPlayer.playSound(0);
        PopupManager.Instance.ShowEmoticon();
    }

    /// <summary>
    /// Clears the social point display and the points of all six seats, then resets the index so a
    /// deferred point time packet can be adopted. Achievements continue only if the round has
    /// ended.
    /// </summary>
    public void socialResultPopClose()
    {
        objManager.setSocialPoint(0);

        userInfoManager.setUsersSoclaiPoint(new Int64[6]);
        nSocialIndex = -1;
        if (pointTimePck != null)
        {
            StartCoroutine(handlerTable[typeof(MPSC_SL84_POINT_TIME)](pointTimePck));
        }

        if (gameStatus == eSLGameStatus.End)
        {
            N_AchieveManager.Instance.popNextAchieve();
        }
    }

    /// <summary>
    /// Passes the payment to the social manager and releases the lock through the field directly.
    /// </summary>
    IEnumerator OnPointPayment(object packet)
    {
        MPSC_SL84_POINT_PAYMENT pck = packet as MPSC_SL84_POINT_PAYMENT;
        SocialManager.SetPointPayment(pck);
        networkLock = false;
        yield break;
    }

    /// <summary>
    /// Sets up the table from a full snapshot: account total, bet chips, seats, paytable, and the
    /// player's own seat and in-play money. It then marks the round ended and releases the lock.
    /// </summary>
    IEnumerator OnResTableInfo(object packet)
    {
        MPSC_SL84_TABLE_INFO pck = packet as MPSC_SL84_TABLE_INFO;
        GlobalData.userTotalAccount = pck.n64DBAccount;
        nSocialIndex = -1;
        Debug.LogWarning("nSocialIndex OnResTableInfo " + nSocialIndex + " DBAccount = " + pck.n64DBAccount);

        Debug.LogWarning("nSocialIndex " + pck.n64BetChip.Length);
        n64BetChip = pck.n64BetChip;
        objManager.setBetChips(pck.n64BetChip);

        userInfoManager.addUsersInfo(pck.rSeatData);

        objManager.paytableInfo = pck.rPayTable;
        // Finds the player's seat by user number. For example, with a stored seat of 2 but the
        // user found at index 4, the seat becomes 4. If the user is not found, the seat becomes -1
        // and in-play money 0.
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

        AndroidManager.Instance.sendBuyPacket();
        gameStatus = eSLGameStatus.End;
        NetworkLock = false;
        yield break;
    }

    IEnumerator OnResBettingChips(object packet)
    {
        MPSC_SC_BETTING_CHIPS pck = packet as MPSC_SC_BETTING_CHIPS;
        // Replaces the bet chip list shown by the object manager. The n64BetChip field is left as
        // it was.
        objManager.setBetChips(pck.n64BetChip);
        NetworkLock = false;
        yield break;
    }

    void setFreeSpinGet(byte p_freeSpinCnt)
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
    /// Stops the network toast timer, counts results for the level UI animation, and hands the
    /// result to the reels. It clears stage clear until OnStageClear arrives and keeps the new
    /// action ID for the next request.
    /// </summary>
    IEnumerator OnResResultInfo(object packet)
    {
        stopSpinTimeToast();
        AssignManager.Instance.gameLVTopUI.gameResultCnt++;

        // For example, with gameResultShowCnt set to 5, the animation plays on every fifth result.
        if (AssignManager.Instance.gameLVTopUI.gameResultCnt >= AssignManager.Instance.gameLVTopUI.gameResultShowCnt)
        {
            AssignManager.Instance.gameLVTopUI.showAni();
            AssignManager.Instance.gameLVTopUI.gameResultCnt = 0;
        }
        MPSC_SL84_RESULT_INFO pck = packet as MPSC_SL84_RESULT_INFO;
        resultGainMoney = pck.n64GainMoney;

        isStageClear = false;

        rillManager.setResult(pck);
        dwTableActionID = pck.dwTableActionID;

        NetworkLock = false;
        yield break;
    }



    public void clickSkip()
    {
        // Code 3 is the skip state for the spin button.
        objManager.setSpinBt(3);
    }



    public void clickStopBt()
    {
        sndPlayer.playSound(2);
        rillManager.rillStop();
    }

    /// <summary>
    /// Runs when the reels finish. It asks once for a time bonus, refreshes the level gauge and
    /// experience, and allows the next spin. It sets the spin button from the round status, then
    /// starts the achievement chain that ends in OnAllAhieveOut.
    /// </summary>
    public void onSpinEnd()
    {
        Debug.Log("onSpinEnd - 1");

        // The request is sent only while the timebonus key is absent from PlayerPrefs, and the
        // callback checks the key again.
        if (!PlayerPrefs.HasKey("timebonus"))
        {
            // The parameter lambda returns false, which skips the request, when there is no user
            // number or login token.
            AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create().SetController("/TimeBonus").SetParam(el =>
            {
                if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
                    return false;
                el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken).AddURiParam(0);
                return true;
            }).SetCallback(ApiTimeBonusCallback));
        }


        AssignManager.Instance.gameLVTopUI.updateGage();
        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();

        isSpined = false;

        ConstellationManager.isSpinOn = false;

        #region
        // Status is still Spin when nothing has reset it since spin(). Only then is the button
        // released, and only if no payment is pending.
        if (gameStatus == eSLGameStatus.Spin)
        {
            Debug.Log("Spin On");
            if (!SocialManager.CheckPayment)
            {
                objManager.setSpinBt(0);
            }
        }
        else
        {
            Debug.Log("Spin No");
            objManager.setSpinBt(1);
        }
        #endregion

        N_AchieveManager.Instance.totalBet = objManager.getTotalBet();

        N_AchieveManager.Instance.popNextAchieve();
    }

    /// <summary>
    /// Parses the JSON reply. Only a "00" status registers a time bonus with its type and remaining
    /// seconds; the other listed statuses, and any failure, only log.
    /// </summary>
    void ApiTimeBonusCallback(MGASClient.RESULT result, string text)
    {
        if (result == MGASClient.RESULT.SUCCESS)
        {

            Debug.Log(string.Format("CBApiTimeBonusCollect => {0}", text));

            var node = SimpleJSON.JSON.Parse(text);

            if (node == null)
                return;

            Debug.Log("EQManager::ReceiveApi Node:" + node.ToString());

            switch (node["Result"]["PROC_STAT"].Value)
            {
                case "00":
                    {
                        if (PlayerPrefs.HasKey("timebonus"))
                            return;

                        int BONUS_TYPE = node["List"]["BONUS_TYPE"].AsInt;
                        int REMAIN_SECOND = node["List"]["REMAIN_SECOND"].AsInt;

                        GameManager.Instance.RegisterTimeBonus(BONUS_TYPE, REMAIN_SECOND);
                    }
                    break;
                case "21": break;
                case "22": break;
                case "23": break;
            }
        }
        else
            FailedCBApiTimeBonus();
    }

    private void FailedCBApiTimeBonus()
    {
        Debug.Log("FailedCBApiTimeBonusInfo");
    }

    /// <summary>
    /// Keeps the local and server totals for the lobby's money update, leaves for the lobby, and
    /// stops every coroutine on this object, this one included.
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
    /// Shows the bankrupt and offer popups, then waits 2 s before clearing the lock.
    /// </summary>
    IEnumerator OnResBankrupt(object packet)
    {
        MPSC_BANKRUPT pck = packet as MPSC_BANKRUPT;
        Debug.Log("OnResBankrupt dwBankruptSeatMark:" + pck.dwBankruptSeatMark);

        PopupManager.Instance.ShowBankup();
        PopupManager.Instance.ShowOffer();
        yield return new WaitForSeconds(2f);

        NetworkLock = false;
        yield break;
    }

    IEnumerator OnResRStatusInfo(object packet)
    {
        MPSC_R_STATUS_INFO pck = packet as MPSC_R_STATUS_INFO;
        // Only status type 4 is handled: it renews the jackpot display and stores the amount. The
        // jackpot guide is set up only once per scene, using chip index 3 and the player's current
        // bet tab.
        if (pck.bType == 4)
        {
            AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().OnJackpotRenew(pck.n64Data);
            if (!isJackpotGuideShow)
            {
                Debug.LogWarning("n64BetChip" + n64BetChip.Length);
                PopupManager.Instance.initJackpotGuide(0, null, pck.n64Data, n64BetChip[3], n64BetChip);
                PopupManager.Instance.setJackPotGuideMyPos(objManager.betTabObjs.SelectedIndex);
                isJackpotGuideShow = true;
            }

            JackpotMoney = pck.n64Data;
        }

        NetworkLock = false;
        yield break;
    }
    public Int64 JackpotMoney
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
    /// Lets a spinContinue that is waiting through waitStageClear go ahead.
    /// </summary>
    IEnumerator OnStageClear(object packet)
    {
        isStageClear = true;
        yield break;
    }

    IEnumerator OnExtraGameResult(object packet)
    {

        yield break;
    }

    /// <summary>
    /// On the first call, it checks the player's level against the open condition for this game
    /// type. If the level is too low, it shows a popup that leads to the lobby and returns without
    /// continuing achievements. isLockCheck stays false in that case, so the check runs again next
    /// time.
    /// </summary>
    public void freeSpinResultClose()
    {
        if (!isLockCheck)
        {
            foreach (SimpleJSON.JSONNode jn in N_GData.instance.gameOpenConditionByUserLv)
            {
                if (jn["gameType"].AsInt == LobbyManager.Instance.bGameType)
                {
                    if(GlobalData.g_bLevel < jn["usrLv"].AsInt)
                    {
                        msgPop = PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.STRING_EVENT_OUT_MSG, jn["usrLv"].Value), onEventOutMsgClose, false);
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
    /// Calls onSpinEnd after a delay of p_time seconds.
    /// </summary>
    IEnumerator onSpinEndInterval(float p_time)
    {
        yield return new WaitForSeconds(p_time);
        onSpinEnd();
    }
    GameObject msgPop;
    /// <summary>
    /// Closes the level popup, then leaves for the lobby and stops all coroutines on this object.
    /// </summary>
    public void onEventOutMsgClose()
    {
        Destroy(msgPop);
        NetworkManager.instance.OnGotoCasinoLobby();
        StopAllCoroutines();
    }
    bool isLockCheck = false;

    #region tutorial

    /// <summary>
    /// This is static, so once set it stays set for later instances of this scene too.
    /// </summary>
    public static bool isTutorialActived = false;

    public GameObject tutoBetArrowObj;

    /// <summary>
    /// Shows the bet arrow only to a player with no game points yet, only once, and only while the
    /// arrow object still exists. The first normal spin adds to gamePoint, so it does not come back
    /// after that.
    /// </summary>
    public void addUserTutoArrow()
    {
        if (AssignManager.Instance.gameLVTopUI.gamePoint > 0)
            return;
        if (isTutorialActived)
            return;
        if (tutoBetArrowObj == null)
            return;
        isTutorialActived = true;
        tutoBetArrowObj.SetActive(true);
    }

    /// <summary>
    /// Destroys the arrow for good; later addUserTutoArrow calls then return early because the
    /// reference is null.
    /// </summary>
    public void deleteTutoArrow()
    {
        if (tutoBetArrowObj != null)
        {
            Destroy(tutoBetArrowObj);
            tutoBetArrowObj = null;
        }
    }
    #endregion

    /// <summary>
    /// Called when the achievement manager has no popup left to show. If achievements remain, the
    /// next one is shown; otherwise the round ends, one held social packet is replayed and the spin
    /// loop continues.
    /// </summary>
    public void OnAllAhieveOut()
    {
        Debug.Log("OnAllAhieveOutOnAllAhieveOutOnAllAhieveOut - 1");

        objManager.setBetListLock();
        objManager.setAutoSpinListLabel();
        if (N_AchieveManager.Instance.achieveCnt > 0)
        {
            N_AchieveManager.Instance.popNextAchieve();
        }
        else
        {
            Debug.Log("OnAllAhieveOut - 1");
            gameStatus = eSLGameStatus.End;
            Debug.Log("OnAllAhieveOut - socialPointPrePck" + socialPointPrePck);
            
            if (SocialManager == null)
            {
                SocialManager = FindObjectOfType<CosmicWildSocialManager>();
            }

            socialPointPrePck = SocialManager.PopSocialInfo();
            if (socialPointPrePck != null)
            {
                StartCoroutine(handlerTable[typeof(MPSC_SL84_SOCIAL_INFO)](socialPointPrePck));
            }
            socialPointPrePck = null;
            spinContinue();

        }
    }


    /// <summary>
    /// Hands achievement-side packets back to their normal handlers at once.
    /// </summary>
    public void OnUnHandleAhieveOut(object pck)
    {
        callOnePacketHandle(pck);
    }

    MPSC_SL84_SIGN_INFO SIGN_INFO;

    /// <summary>
    /// Stores the sign info and passes the social manager's current sign info to the constellation
    /// manager.
    /// </summary>
    IEnumerator SetSky(object packet)
    {
        SIGN_INFO = packet as MPSC_SL84_SIGN_INFO;

        SocialManager.SetSignInfo(SIGN_INFO);
        ConstellationManager.SetInfo(SocialManager.GetSignInfo(false));
        yield return 0;

    }

    CosmicWildConstellationManager ConstellationManager;

    /// <summary>
    /// Runs the social info handler through the table, the same handler StartCheckSocial calls
    /// directly.
    /// </summary>
    public void StartCheckNextGameInfo(MPSC_SL84_SOCIAL_INFO _info)
    {
        StartCoroutine(handlerTable[typeof(MPSC_SL84_SOCIAL_INFO)](_info));
    }

    bool CheckMaxGagueStar(MPSC_SL84_SOCIAL_INFO _pck)
    {
        bool _Return = true;

        Debug.Log("ocialManager.NodeSocial  =" + SocialManager.NodeSocial);
        Debug.Log("_pck.nSocialIndex_pck.nSocialIndex_pck.nSocialIndex_pck.nSocialIndex =" + _pck.nSocialIndex);
        if (ConstellationManager.GetSocialIndex != _pck.nSocialIndex)
        {
            return false;
        }

        Debug.Log("====================================================================================================================================================================================================================   " + _pck.StarSign.bMaxSignGauge);

        for (int i = 0; i < _pck.StarSign.bMaxSignGauge; i++)
        {
            if (_pck.StarSign.bAssign[i] == 0)
            {
                _Return = false;
                break;
            }
        }

        return _Return;
    }


    public void SetSceneChange()
    {

    }

    public void StartCheckSocial(MPSC_SL84_SOCIAL_INFO _info)
    {
        StartCoroutine(OnSocialInfo(_info));
    }

    private int nCountEventSpinWheel;

    /// <summary>
    /// Counts spins while the event flag is on. On the tenth counted spin it sends one applicant
    /// request, and isEventUse stops any further request for the life of this object.
    /// </summary>
    void CheckEvent()
    {
        if (!N_GData.instance.isEventGamePop) return;
        nCountEventSpinWheel++;
        if (nCountEventSpinWheel < 10) return;
        if (isEventUse) return;
        isEventUse = true;

        AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create().SetController("/EventApplicant").SetParam(el =>
        {
            // The request is skipped when there is no user number or login token.
            if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
                return false;
            el.AddBodyParam("usn",GlobalData.g_iUSN)
              .AddBodyParam("login_token",GlobalData.g_strLoginToken)
              .AddBodyParam("event_seq",38);//코스모스 이벤트 시퀀스
            return true;
        }).SetCallback(ApiEventApplicantEvent1Callback));
    }
    /// <summary>
    /// Shows the event message only for a "00" status; any other reply does nothing.
    /// </summary>
    void ApiEventApplicantEvent1Callback(MGASClient.RESULT result, string text)
    {
        if (result == MGASClient.RESULT.SUCCESS)
        {

            Debug.LogWarning(string.Format("checkEvent1Result => {0}", text));

            var node = SimpleJSON.JSON.Parse(text);

            Debug.LogWarning(string.Format("checkEvent1 => {0}", node));

            if (node == null)
                return;

            switch (node["PROC_STAT"].Value)
            {
                case "00":
                    CPopupManager.Instance.ShowMessageOk(StringPack.STRING_COSMIC_EVENT[0], GetEventMoney, 0);
                    break;
            }
        }
    }

    bool isEventUse = false;

    public void GetEventMoney(CPopupBase _basePop)
    {
    }

    int nGetEventMonyMount = 0;//획득한 돈의 양을 저장






    //사운드
    private int nStraightBgmPoint;

    /// <summary>
    /// The state callers ask for through SetStraightBgm.
    /// </summary>
    private bool isPlayStraightBgm = false;

    /// <summary>
    /// True while the music coroutine is actually running. It keeps a second loop from starting
    /// while the first is still inside its wait.
    /// </summary>
    private bool isPlayingStraightBgm;

    private N_SoundPlayer StraightBgmPlayer;

    /// <summary>
    /// Setting the same value again does nothing. Setting true starts the loop only if none is
    /// running. Setting false lets the running loop finish its current clip and then exit.
    /// </summary>
    public bool SetStraightBgm
    {
        set
        {
            if (isPlayStraightBgm == value)
                return;

            isPlayStraightBgm = value;

            if (isPlayStraightBgm == true)
            {
                if (isPlayingStraightBgm == false)
                    StartCoroutine("StartStraightBgm");
            }
            else
            {
                isPlayStraightBgm = false;
            }
        }
        get
        {
            return isPlayStraightBgm;
        }
    }
    /// <summary>
    /// Plays the clips in order and waits for each clip's length, wrapping back to the first. For
    /// example, with 3 clips it plays 0, 1, 2, 0. An empty clip array would throw on the first
    /// index.
    /// </summary>
    private IEnumerator StartStraightBgm()
    {
        float fWaitTime = 0f;

        while (isPlayStraightBgm)
        {
            AudioManager.Instance.playSnd(sndPlayer.arrAudioStraightBgm[nStraightBgmPoint], 1f);
            isPlayingStraightBgm = true;

            fWaitTime = sndPlayer.arrAudioStraightBgm[nStraightBgmPoint].length;

            if(nStraightBgmPoint + 1 < sndPlayer.arrAudioStraightBgm.Length)
            {
                 nStraightBgmPoint++;
            }else{
                nStraightBgmPoint = 0;
            }

            yield return new WaitForSeconds(fWaitTime);
        }
        isPlayingStraightBgm = false;
    }
}
