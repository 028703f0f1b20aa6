/*
 * Runs the client side of a slot game scene: it routes server packets to per-type coroutine
 * handlers, sends spin requests, and moves each round through spin, result, achievements and the
 * next spin. Incoming packets go through OnPacket or OnQuickPacket into locked queues, and Update
 * drains at most one of them per frame into handlerTable. Outgoing packets wait in
 * sendPacketQueue, and Update sends one per frame once OnStartGame has allowed sending. A round
 * runs spin → sendSpinPacket → OnResResultInfo → onSpinEnd → achievement popups → OnAllAhieveOut →
 * spinContinue, which picks free spin, auto spin or an idle bet button. Flags such as isSpined,
 * isStageClear and the free-spin counters are shared across these steps and must change in that
 * order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

/// <summary>
/// Unity component that links the network layer, the reel manager (rillManager) and the UI object
/// manager (objManager) for one slot table.
/// </summary>
public class WASlotManager : MonoBehaviour
{
    /// <summary>
    /// Every packet handler is a coroutine, so it can wait (for example OnResBankrupt waits two
    /// seconds) before it clears NetworkLock.
    /// </summary>
    private delegate IEnumerator PacketHandler(object packet);

    // Unity화에 따른 Packet Queue 제어 Lock
    private Queue<object> packetQueue = new Queue<object>(64);
    /// <summary>
    /// Packets here are served before packetQueue in Update. Both queues are locked because
    /// producers may enqueue from outside Unity's update loop.
    /// </summary>
    private Queue<object> quickPacketQueue = new Queue<object>(64);
    private Queue<object> achieveQueue = new Queue<object>(64);

    /// <summary>
    /// Filled by addSendPackQueue and drained one packet per frame in Update, and only while
    /// isCanSendPacket is true.
    /// </summary>
    private Queue<HS_PK_HEADER> sendPacketQueue = new Queue<HS_PK_HEADER>(64);

    private Dictionary<Type, PacketHandler> handlerTable;
    /// <summary>
    /// Starts true, becomes false when a spin request is queued, and true again when its result
    /// arrives. OnStartGame reconnects if a restart packet finds it still false.
    /// </summary>
    private bool isResultRecived = true;
    /// <summary>
    /// Update only dequeues incoming packets while this is false, and most handlers clear it when
    /// they finish.
    /// </summary>
    private bool networkLock;
    //InGame Network LOCK
    private bool NetworkLock
    {
        get { return networkLock; }
        set { networkLock = value; }
    }

    private WASlotObjManager objManager;
    public WASlotRillManager rillManager = null;

    public N_UITKTextNumUpdater winchipUpdater;
    public N_UITKTextNumUpdater totalWinchipUpdater;

    public SkeletonAnimation[] bgAnis;

    PanelTopUIMenu scrTopMenu;
    public GameObject nguiTopAnchor;

    public MPSC_SL_OPTION_INFO slotOptionInfo;
    #region GamePlay Datas
    private eSLGameStatus gameStatus;
    private int changeAccountNum = 0;

    public uint dwTableActionID = 0;

    private int nSocialIndex = 0;

    public enum eSpin
    {
        Normal,
        FreeSpin,
    }
    /// <summary>
    /// Free spins still left. Go through the bFreeSpin_Count property so objManager.freeSpinCnt
    /// stays in sync.
    /// </summary>
    private byte _bFreeSpin_Count = 0;
    public eSpin _espin = eSpin.Normal;
    /// <summary>
    /// Bet tab index of the last spin. An index of 0 suppresses the store popup when money runs
    /// short.
    /// </summary>
    private int sentBetIndex = -1;
    private bool _isStageClear = false;
    public byte bBonusStep = 0;

    private bool isAutoSpin = false;
    private byte bFreeSpinedCount = 0;
    private byte bReSpinedCount = 0;
    public bool isSpined = false;
    private long spinBetMoney = 0;
    /// <summary>
    /// Free spins won by the last result that have not yet been added to bFreeSpin_Count.
    /// showScatterInterval adds them and resets this to 0.
    /// </summary>
    private byte freeSpinGet = 0;
    public bool isBonusGameResult = false;
    /// <summary>
    /// Set by OnPacket for achievements with certain share-type bits, and cleared at every
    /// onSpinEnd.
    /// </summary>
    public MPSC_ACHIEVE_INFO jackpotAchivePck = null;
    private long[] n64BetChip;
    public long resultGainMoney = 0;
    private byte bWinningMode = 0;
    public long lastBetMoney = 0;

    public GameObject stopBt;
    public GameObject skipBt;

    /// <summary>
    /// A bankrupt packet is held here instead of being queued, and spinContinue handles it once the
    /// round has settled.
    /// </summary>
    private object bankrupPck = null;

    #endregion

    /// <summary>
    /// Builds the packet-type to handler map once, and later calls return at once. Packet types
    /// missing from the map are dropped without running anything.
    /// </summary>
    private void InitHandlerTable()
    {
        if (handlerTable != null)
        {
            return;
        }
        handlerTable = new Dictionary<Type, PacketHandler>();
        handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT), new PacketHandler(OnResChangeAccount));
        handlerTable.Add(typeof(MPSC_SL80_START_GAME), new PacketHandler(OnStartGame));
        handlerTable.Add(typeof(MPSC_SL80_TABLE_INFO), new PacketHandler(OnResTableInfo));
        handlerTable.Add(typeof(MPSC_SL80_RESULT_INFO), new PacketHandler(OnResResultInfo));
        handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES), new PacketHandler(OnCloseInfo));
        handlerTable.Add(typeof(MPSC_BANKRUPT), new PacketHandler(OnResBankrupt));
        handlerTable.Add(typeof(MPSC_R_STATUS_INFO), new PacketHandler(OnResRStatusInfo));
        handlerTable.Add(typeof(MPSC_STAGE_CLEAR), new PacketHandler(OnStageClear));
        handlerTable.Add(typeof(MPSC_SEAT_INFO), new PacketHandler(OnResSeatInfo));
        handlerTable.Add(typeof(MPSC_SEAT_DOWN3), new PacketHandler(OnResSitDown));
        handlerTable.Add(typeof(MPSC_SL80_EXTRAGAME_RESULT), new PacketHandler(OnExtraGameResult));
        handlerTable.Add(typeof(MPSC_QUEST_COMPLETE), new PacketHandler(OnResQuestComplete));
        handlerTable.Add(typeof(MPSC_SL_OPTION_INFO), new PacketHandler(OnUserLevelLimit));
    }

    // Use this for initialization
    void Awake()
    {
        // Caches the sibling object manager and scene-wide singletons that the spin and packet
        // code uses throughout.
        GlobalData.g_iMyUserNo = DataHelper.Instance().Find<UserNo>().userNo;

        objManager = this.GetComponent<WASlotObjManager>();

        rillManager = FindObjectOfType<WASlotRillManager>();

        sndPlayer = FindObjectOfType<N_SoundPlayer>();

        if (N_Utils.is4x3Resolution())
        {
        }
    }

    /// <summary>
    /// Static, so any code can play sounds through it once Awake has found the player in the scene.
    /// </summary>
    public static N_SoundPlayer sndPlayer = null;
    bool isInited = false;
    void Start()
    {
        Time.timeScale = 1.0f;
        AudioManager.Instance.SetBGM(3);

        SceneManager.Instance.SetSceneObject(gameObject);

        // Start runs before the first Update, so the table exists before Update dequeues any
        // packet.
        InitHandlerTable();

        //	초기화(수신받기전에 초기화 하여 Queue에 바로 넣어질 수도 있음)
        N_AchieveManager.Instance.initAchieveManager();

        // The achievement manager calls back here when every popup is done, or when it gets a
        // packet it does not handle itself.
        N_AchieveManager.Instance.achieveAllOutCallBack = new N_AchieveManager.AchieveAllOutCallBack(OnAllAhieveOut);
        N_AchieveManager.Instance.unHandleAchieveOutCallBack = new N_AchieveManager.UnHandleAchieveOutCallback(OnUnHandleAhieveOut);

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Reparents the shared top menu under this scene's anchor, then initialises it with this
        // object.
        AssignManager.Instance.goPanelTopMenu.transform.parent = nguiTopAnchor.transform;
        scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>() as PanelTopUIMenu;
        scrTopMenu.Init(this.gameObject);

        PopupManager.Instance.ClearLoading();
        winchipUpdater.gameObject.SetActive(true);
    }

    /// <summary>
    /// Stores the option packet and refreshes which bet and auto-spin entries are locked. This is
    /// the only handler that leaves NetworkLock untouched.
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
    /// Adds the deltas to the running totals, unlike OnResTableInfo, which overwrites the DB
    /// account.
    /// </summary>
    private IEnumerator OnResChangeAccount(object packet)
    {
        MPSC_CHANGE_ACCOUNT pck = packet as MPSC_CHANGE_ACCOUNT;

        GlobalData.userTotalAccount += pck.n64DBAccount;
        GlobalData.userTotalPlayingAccount += pck.n64InplayMoney;
        GlobalData.updateTopMenuMoney();
        Debug.Log((changeAccountNum++) + " OnResChangeAccount " + pck.n64DBAccount + " " + pck.n64InplayMoney);

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// The setter mirrors the value into objManager.freeSpinCnt, so decrements such as
    /// --bFreeSpin_Count also update the UI.
    /// </summary>
    public byte bFreeSpin_Count
    {
        get { return _bFreeSpin_Count; }
        set
        {
            _bFreeSpin_Count = value;
            objManager.freeSpinCnt = bFreeSpin_Count;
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
    /// Handles the game-start packet. Every call re-enables sending, but only the first call sets
    /// up the table state and starts play.
    /// </summary>
    private IEnumerator OnStartGame(object packet)
    {
        MPSC_SL80_START_GAME pck = packet as MPSC_SL80_START_GAME;
        // A start packet on a session that is already set up, with a spin still waiting for its
        // result, triggers a fresh connection to the current game.
        if(!isResultRecived && isInited)
        {
            NetworkManager.instance.tryConnectToNowGame(true);
        }
        // Sending is enabled before the early return, so a repeated start after a disconnect
        // resumes the outgoing queue.
        isCanSendPacket = true;
        //初期化処理は最初だけ実施
        if (isInited)
            yield break;

        // From here on the code runs once per scene. NetworkLock is only cleared on this path.
        isInited = true;

        dwTableActionID = pck.dwTableActionID;

        bFreeSpin_Count = pck.bFreeSpinCnt;
        objManager.setBetChipCurrent(pck.dwBetMoney);
        sentBetIndex = objManager.betTabObjs.SelectedIndex;
        
        addUserTutoArrow();

        Debug.Log("OnStartGame bFreeSpin_Count " + bFreeSpin_Count);

        // Marks the stage clear so that spinContinue acts at once, either resuming free spins or
        // waiting for a bet.
        isStageClear = true;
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
    /// Polls once per frame until OnStageClear or OnStartGame sets isStageClear, then retries
    /// spinContinue.
    /// </summary>
    private IEnumerator waitStageClear()
    {
        //結果を待つ
        while (!isStageClear)
            yield return null;
        spinContinue();
    }
    /// <summary>
    /// Starts the next free spin four seconds after the "you have free spins" notice, using the
    /// current bet.
    /// </summary>
    private IEnumerator spinInterval()
    {
        yield return new WaitForSeconds(4);
        spinBetMoney = objManager.getBetChip();
        //	スピン開始
        spin();
    }

    public void spinDirect()
    {
        spinBetMoney = objManager.getBetChip();

        //	スピン開始
        spin();
    }

    /// <summary>
    /// Chooses the next step after a round: wait for stage clear, handle a deferred bankrupt
    /// packet, continue or start free spins, leave free-spin mode, or run the next auto spin.
    /// </summary>
    private void spinContinue()
    {
        Debug.Log("spinContinue ");
        // OnResResultInfo sets isStageClear to false, so a round cannot continue until
        // OnStageClear arrives.
        if (!isStageClear)
        {
            base.StartCoroutine(waitStageClear());
            return;
        }
       
        

        // The deferred bankrupt packet runs right away through callOnePacketHandle, bypassing
        // NetworkLock and the queue.
        if (bankrupPck != null)
        {
            callOnePacketHandle(bankrupPck);
            bankrupPck = null;
        }
        //FreeSpinの場合
        if (bFreeSpin_Count > 0 || freeSpinGet > 0)
        {
            // In free-spin mode the tutorial arrow, bet tabs and bet button are hidden.
            isTutorialActived = false;
            if (tutoBetArrowObj != null)
            {
                tutoBetArrowObj.SetActive(false);
            }
            objManager.closeTabs();
            objManager.betBt.SetActive(false);
            // On entering free-spin mode only the UI is switched here, and no spin is started in
            // this call.
            if (_espin != eSpin.FreeSpin)
            {
                _espin = eSpin.FreeSpin;
                objManager.changeToUIMode(true, bFreeSpin_Count);
            }
            //結果を見て、追加ならば追加を知らせる
            else if (freeSpinGet > 0)
            {
                // Won extra spins are announced first, then added to the count, then the next spin
                // starts: 3 + 4 seconds later.
                base.StartCoroutine(showScatterInterval());
            }
            else
            {
                //通常ならば次のスピン開始
                spinBetMoney = objManager.getBetChip();

                //	スピン

                spin();
            }
        }
        else
        {
            // Normal play: show the tutorial arrow if eligible and reset the spin button.
            addUserTutoArrow();
            objManager.setSpinBt(0);
            //	FreeSpin戻り（自動つなぎ権利あり）
            if (_espin != eSpin.Normal)
            {
                // On returning from free spins the UI switches back, and no auto spin is started
                // in this call.
                _espin = eSpin.Normal;
                objManager.changeToUIMode(false, 0);
            }
            // 통상 게임 일 경우
            else
            {
                // In normal mode either the next auto spin runs or the bet button is shown again.
                checkAutoSpin();
            }
        }

        // Line bet labels are reset whenever the UI is not in free-spin mode.
        if (_espin != eSpin.FreeSpin)
        {
            objManager.setLineBetLabels(-1);
        }
    }

    /// <summary>
    /// Example: 2 spins left and freeSpinGet is 3, so after 3 seconds the count becomes 5 and
    /// freeSpinGet becomes 0.
    /// </summary>
    private IEnumerator showScatterInterval()
    {
        yield return new WaitForSeconds(3);
        objManager.showYouHaveFreeSpin(freeSpinGet);
        // The addition goes through the property setter, so objManager.freeSpinCnt is updated too.
        bFreeSpin_Count += freeSpinGet;
        base.StartCoroutine(spinInterval());
        freeSpinGet = 0;
    }

    #region Spin

    /// <summary>
    /// Called between normal rounds. It uses up one auto spin, or re-enables the bet button when
    /// auto spin is off.
    /// </summary>
    public void checkAutoSpin()
    {
        if(isAutoSpin)
        {
            // The count is decremented before spinning. At 1 it drops to 0, the spin still runs,
            // and auto spin then switches off.
            nowAutoSpinCnt--;
            spinBetMoney = objManager.getBetChip();

            spin();
            if(nowAutoSpinCnt <= 0)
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
        if(!isStageClear)
        {
            return;
        }

        sndPlayer.playSound(0);
        objManager.autoSpinList.SetActive(true);
    }

    /// <summary>
    /// Item names carry the list index as a suffix, for example "autoSpin2" gives index 2 into
    /// objManager.autoSpinCnts. Any other suffix makes int.Parse throw.
    /// </summary>
    public void selectAutoSpin(tk2dUIItem p_item)
    {
        var index = int.Parse(p_item.name.Replace("autoSpin", string.Empty));
        setAutoSpin(true, objManager.autoSpinCnts[index]);
        objManager.autoSpinList.SetActive(false);
    }
    /// <summary>
    /// Turns auto spin on with a count, or off with the count reset to 0.
    /// </summary>
    void setAutoSpin(bool p_isAuto, int p_autoSpinCnt = 0)
    {
        if(p_isAuto)
        {
            isAutoSpin = true;
            objManager.setAutoSpin(1);
            nowAutoSpinCnt = p_autoSpinCnt;

            // Only an idle normal game (status End, no free spins left) starts the first auto spin
            // here. Otherwise checkAutoSpin picks it up after the current round.
            if(gameStatus == eSLGameStatus.End && bFreeSpin_Count == 0)
            {
                objManager.betBt.SetActive(false);
                // Example: a count of 10 becomes 9 before this spin, so ten spins run in total.
                nowAutoSpinCnt--;
                spinBetMoney = objManager.getBetChip();
                spin();
                if(nowAutoSpinCnt <= 0)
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
        sndPlayer.playSound(0);
        setAutoSpin(false);
    }

    int _nowAutoSpinCnt = 0;
    public tk2dTextMesh autoSpinCntTxt;
    /// <summary>
    /// The setter keeps autoSpinCntTxt in step with the counter.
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
    /// Zeroes the win label and marks the status as Spin even when a spin is already in progress.
    /// The request is only sent when isSpined is false.
    /// </summary>
    public void spin()
    {
		winchipUpdater.setLabelLongWithOrigin(0);

        gameStatus = eSLGameStatus.Spin;


        // isSpined is set in sendSpinPacket and cleared in onSpinEnd, so a second request cannot
        // go out while the reels are running.
        if(isSpined)
        {
            return;
        }

        base.StartCoroutine(sendSpinPacket());
    }

    GameObject spinTimeMsgToast = null;
    void OnDestroy()
    {
        if(spinTimeMsgToast != null)
        {
            Destroy(spinTimeMsgToast);
        }
    }
    /// <summary>
    /// Shows a network-condition toast if no result arrives within 10 seconds. Any toast that is
    /// already showing is destroyed first.
    /// </summary>
    IEnumerator spinTimeCheck()
    {
        if(spinTimeMsgToast != null)
        {
            Destroy(spinTimeMsgToast);
        }
        // OnResResultInfo stops this coroutine, so the toast only appears on a slow reply.
        yield return new WaitForSeconds(10f);
        spinTimeMsgToast = PopupManager.Instance.showToastMsg(StringPack.STRING_CHECK_NET_CONDITION, 10000, 1000);
        
    }
    /// <summary>
    /// Restarts the 10-second timer for each spin request.
    /// </summary>
    public void startSpinTimeToast()
    {
        stopSpinTimeToast();
        // Started by name, because StopCoroutine(string) can only stop coroutines that were
        // started with the same string.
        StartCoroutine("spinTimeCheck");
    }
    /// <summary>
    /// Cancels a pending timer and asks any toast already showing to fade out.
    /// </summary>
    void stopSpinTimeToast()
    {
        StopCoroutine("spinTimeCheck");
        if(spinTimeMsgToast != null)
        {
            // Unity's SendMessage with DontRequireReceiver does not error if the toast has no
            // setFadeTime method.
            spinTimeMsgToast.SendMessage("setFadeTime", 0, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Builds and queues a spin request. Normal spins charge bet × selected lines locally first,
    /// and free spins use up one free spin.
    /// </summary>
    public IEnumerator sendSpinPacket()
    {
        // No request is built while the game is quitting, and isSpined stays false.
        if(N_GData.instance.isGameQuiting)
        {
            yield break;
        }

        MPCS_SL80_SELECT_REQ selectResPck = new MPCS_SL80_SELECT_REQ();

        selectResPck.HWord = FPPacketSL80.HPD_SL80;
        selectResPck.LWord = FPPacketSL80.MPCS_SL80_SELECT_REQ_TAG;

        Debug.Log("MPCS_SL80_SELECT_REQ sendSpinPacket ");

        startSpinTimeToast();
        PopupManager.Instance.hideJackpotGuide();
        // Money is checked on a local copy and only written back through SetUserGameMoney once the
        // bet fits.
        Int64 p_moneyCheck = GlobalData.g_lGameMoney;

        switch (_espin)
        {
            case eSpin.Normal:

                objManager.setLineBetLabels(spinBetMoney);

                sndPlayer.playBGM(1);

                deleteTutoArrow();
                objManager.setSpinBt(1);
                sentBetIndex = objManager.betTabObjs.SelectedIndex;

                selectResPck.dwBetMoney = (uint)spinBetMoney;
                selectResPck.bActionType = 0;
                lastBetMoney = spinBetMoney;

                winchipUpdater.gameObject.SetActive(true);

                // Example: 10,000 chips with a bet of 100 on 20 lines gives 10,000 − 2,000 =
                // 8,000. A result below 0 cancels the spin.
                p_moneyCheck -= spinBetMoney * objManager.getSelectedLine();
                if(p_moneyCheck < 0)
                {
                    Debug.LogWarning("Error not Money");
                    stopSpinTimeToast();
                    // On failure the store popup is skipped for bet index 0. Status, auto spin and
                    // the bet button are all reset, and no request is queued.
                    if(sentBetIndex != 0)
                        PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_STORE_GETCHIP, PopupManager.Instance.ShowStore, false);
                    gameStatus = eSLGameStatus.End;
                    nowAutoSpinCnt = 0;
                    objManager.setSpinBt(0);

                    objManager.betBt.SetActive(true);
                    isAutoSpin = false;
                    yield break;
                }

                objManager.lastBetIndex = objManager.findBetIndex(lastBetMoney);

				// The points and the level UI gain the full amount staked, bet × lines.
				GlobalData.g_lFPPoint += spinBetMoney * objManager.getSelectedLine();

                AssignManager.Instance.gameLVTopUI.gamePoint += spinBetMoney * objManager.getSelectedLine();
                scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();

                Debug.Log("spinBetMoney " + spinBetMoney);
                GlobalData.SetUserGameMoney(p_moneyCheck);
                break;

            case eSpin.FreeSpin:
                sndPlayer.playBGM(2);
                // A free-spin request with no spins left is not sent, and the client reconnects to
                // the game instead.
                if (bFreeSpin_Count == 0)
                {
                    NetworkManager.instance.tryConnectToNowGame(true);
                    yield break;
                }
                // bFreeSpinedCount counts spins played in this free-spin run, for the summary
                // shown by OnExtraGameResult.
                bFreeSpinedCount++;
                --bFreeSpin_Count;

                objManager.setSpinBt(5);
                selectResPck.dwBetMoney = (uint)objManager.getBetChip();
                selectResPck.bActionType = 1;
                lastBetMoney = spinBetMoney;
                winchipUpdater.gameObject.SetActive(false);

                break;
        }

        // The reels start spinning before the request is even queued. They stop when
        // rillManager.setResult receives the server result.
        rillManager.startRoll();

        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(GlobalData.g_lTotAccount, 0.5f);

        selectResPck.dwTableActionID = dwTableActionID;
        selectResPck.wKeyIndex = 0;
        selectResPck.bRelay = 0;
        selectResPck.bPacketType = 0;
        // The request is only queued here. Update sends it on a later frame once isCanSendPacket
        // is true.
        addSendPackQueue(selectResPck);
        // These flags mark a request in flight until OnResResultInfo and onSpinEnd clear them.
        isResultRecived = false;
        isSpined = true;
        yield return 0;
    }

    /// <summary>
    /// Manual spin button. It is ignored during auto spin or free spins.
    /// </summary>
    public void spinClick()
    {
        if(isAutoSpin)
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

    /// <summary>
    /// Spins at the maximum bet chip, under the same auto-spin and free-spin guards as spinClick.
    /// </summary>
    public void maxBetClick()
    {
        if(isAutoSpin)
        {
            return;
        }

        if (_espin != eSpin.Normal)
        {
            return;
        }

        spinBetMoney = objManager.getMaxBetChip();

        spin();
    }

    /// <summary>
    /// Registers the completed quest, lets the quest manager show it, and then releases
    /// NetworkLock.
    /// </summary>
    private IEnumerator OnResQuestComplete(object packet)
    {
        MPSC_QUEST_COMPLETE pck = packet as MPSC_QUEST_COMPLETE;
        Debug.Log("Quest Complete Packet : " + pck.wQuestInx);
        // 퀘스트 완료 패킷 처리(완료처리 & 완료 프로모션 처리)
        QuestManager.Instance.RegisterCompleteQuest(pck.wQuestInx);

        QuestManager.Instance.CheckShowCompleteQuest();
        
        NetworkLock = false;
        yield break;
    }

    private IEnumerator popNextInterval(float p_time)
    {
        yield return new WaitForSeconds(p_time);
        N_AchieveManager.Instance.popNextAchieve();
    }

    //Unity화 Packet Handling
    public void popPacketQueue(Queue<object> packetQueue)
    {
        // Dequeues and dispatches one packet from the given queue under its lock. Packet types
        // without a handler are dropped.
        lock (packetQueue)
        {
            object packet = (packetQueue.Count > 0) ? packetQueue.Dequeue() : null;
            if (packet != null)
            {
                Type key = packet.GetType();
                if (handlerTable.ContainsKey(key))
                {
                    StartCoroutine(handlerTable[key](packet));
                }
            }
        }
    }

    /// <summary>
    /// Dispatches a packet right away, skipping the queues and the NetworkLock check. Used for the
    /// deferred bankrupt packet and for achievements the manager leaves unhandled.
    /// </summary>
    public void callOnePacketHandle(object p_packet)
    {
        Type key = p_packet.GetType();
        if (handlerTable.ContainsKey(key))
        {
            StartCoroutine(handlerTable[key](p_packet));
        }
    }
    /// <summary>
    /// When no achievement packet is waiting, the round ends and spinContinue decides what comes
    /// next.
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

    //Unity화 Packet Handling
    public void OnPacket(object pck)
    {
        // Achievement packet
        Type type = pck.GetType();

        // Routes incoming packets. Achievement and extra-game results go to the achievement
        // manager, a bankrupt packet is held for spinContinue, and everything else is queued for
        // Update.
        Debug.Log("OnPacket ####### " + type.ToString());
        if (typeof(MPSC_ACHIEVE_INFO) == type)
        {
            MPSC_ACHIEVE_INFO tempPck = pck as MPSC_ACHIEVE_INFO;
            // A packet with any of these share-type bits set is also kept in jackpotAchivePck, and
            // it is always passed to the achievement manager too.
            if ((tempPck.wShareType & 2) > 0 ||
                (tempPck.wShareType & 256) > 0 ||
                (tempPck.wShareType & 512) > 0 ||
                (tempPck.wShareType & 1024) > 0 ||
                (tempPck.wShareType & 2048) > 0
                )
            {
                jackpotAchivePck = tempPck;
            }
            N_AchieveManager.Instance.addAchieve(pck);
        }
        else if (typeof(MPSC_SL80_EXTRAGAME_RESULT) == type)
        {
            N_AchieveManager.Instance.addAchieve(pck);
        }
        else if(typeof(MPSC_BANKRUPT) == type)
        {
            // Only the latest bankrupt packet is kept. A second one before spinContinue replaces
            // the first.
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
    /// Quick packets skip packetQueue and are dispatched first in Update.
    /// </summary>
    public void OnQuickPacket(object pck)
    {
        lock (quickPacketQueue)
        {
            quickPacketQueue.Enqueue(pck);
        }
    }

    /// <summary>
    /// Null packets are ignored. The rest wait for Update, which sends one per frame.
    /// </summary>
    public void addSendPackQueue(HS_PK_HEADER sendPck)
    {
        if(sendPck == null)
        {
            return;
        }
        lock (sendPacketQueue)
        {
            sendPacketQueue.Enqueue(sendPck);
        }
    }

    /// <summary>
    /// Stops outgoing sends. Queued requests stay in sendPacketQueue until OnStartGame enables
    /// sending again.
    /// </summary>
    public void OnGameServerDisConnected()
    {
        N_GData.instance.isPreSceneLobby = false;
        isCanSendPacket = false;
        Debug.Log("OnGameServerDisConnected");
    }

    bool isCanSendPacket = false;
    /// <summary>
    /// Runs each frame in this order: pull packets from the network, send at most one queued
    /// request, then dispatch at most one incoming packet.
    /// </summary>
    void Update()
    {
        // PopPacket is called before the queues are read, so packets it delivers in this call can
        // be handled in the same frame.
        if (NetworkManager.instance) NetworkManager.instance.PopPacket();
        lock (sendPacketQueue)
        {
            // While sending is disabled, requests stay queued, in order.
            if (isCanSendPacket)
            {
                HS_PK_HEADER sendPck = sendPacketQueue.Count > 0 ? sendPacketQueue.Dequeue() : null;
                if (sendPck != null)
                {
                    NetworkManager.SendPacketToGame(sendPck);
                }
            }
        }

        //Processing of Quick Queue.
        if (NetworkLock == false)
        {
            // When a quick packet is present it is the only packet handled this frame, and the
            // normal queue waits.
            lock (quickPacketQueue)
            {
                object packet = (quickPacketQueue.Count > 0) ? quickPacketQueue.Dequeue() : null;
                if (packet != null)
                {
                    Type key = packet.GetType();
                    if (handlerTable.ContainsKey(key))
                    {
                        Debug.Log("Quick Packet Queue Deque! " + key.Name);
                        StartCoroutine(handlerTable[key](packet));
                    }
                    // Returns even for a quick packet without a handler, so that frame handles
                    // nothing from packetQueue.
                    return;
                }
            }

            // Unlike the quick queue, unhandled normal packets are logged before being dropped.
            lock (packetQueue)
            {
                object packet = (packetQueue.Count > 0) ? packetQueue.Dequeue() : null;
                if (packet == null)
                {
                    return;
                }
                Type key = packet.GetType();
                if (handlerTable.ContainsKey(key))
                {
                    Debug.Log("Packet Queue Deque! " + key.Name);
                    StartCoroutine(handlerTable[key](packet));
                }
                else
                    Debug.Log("Received Game Packet, but Not handled. " + packet.GetType().Name);
            }
        }
    }

    /// <summary>
    /// Plays the coin effect for positive wins only. Zero or negative amounts do nothing.
    /// </summary>
    public void showCointEffect(long p_gainMoney)
    {
        if(p_gainMoney <= 0)
        {
            return;
        }
        CPopupManager.Instance.showEarnMoneyCoinEff(p_gainMoney,0, objManager.getTotalBet());
    }
    public void setEarnMoney()
    {
    }

    private IEnumerator OnResSeatInfo(object packet)
    {
        MPSC_SEAT_INFO pck = packet as MPSC_SEAT_INFO;

        yield break;
    }

    private IEnumerator OnResSitDown(object packet)
    {
        MPSC_SEAT_DOWN3 pck = packet as MPSC_SEAT_DOWN3;

        yield break;
    }

    public void OnClickEmoticon()
    {
    }

    /// <summary>
    /// Overwrites the account total, stores the bet chip list (OnResRStatusInfo later reads
    /// n64BetChip[3]) and the paytable, and resets the game status to End.
    /// </summary>
    private IEnumerator OnResTableInfo(object packet)
    {
        MPSC_SL80_TABLE_INFO pck = packet as MPSC_SL80_TABLE_INFO;

        // The in-play total is reset to 0 here, and OnResChangeAccount adds later deltas on top.
        GlobalData.userTotalAccount = pck.n64DBAccount;
        GlobalData.userTotalPlayingAccount = 0;

        nSocialIndex = -1;

        Debug.Log("nSocialIndex OnResTableInfo " + nSocialIndex + " DBAccount = " + pck.n64DBAccount);

        n64BetChip = pck.n64BetChip;
        objManager.setBetChips(pck.n64BetChip);

        AndroidManager.Instance.sendBuyPacket();

        objManager.paytableInfo = pck.rPayTable;

        // When the session is already set up, the rest runs one frame later.
        if (isInited)
            yield return 0;

        GlobalData.g_bMySeat = 0;

        GlobalData.updateTopMenuMoney();

        // Status End lets setAutoSpin start its first spin at once.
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
    /// Example: 10 left, sendSpinPacket drops it to 9, and the server reports 12, so freeSpinGet is
    /// 3. With 0 left, the server count is copied in directly and nothing is announced.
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
    /// Handles a spin result. It cancels the slow-network toast, stores the win and the next action
    /// ID, and gives the outcome to the reels.
    /// </summary>
    private IEnumerator OnResResultInfo(object packet)
    {
        stopSpinTimeToast();

		// Every gameResultShowCnt results the level top UI plays its animation, and the counter
		// starts again from 0.
		AssignManager.Instance.gameLVTopUI.gameResultCnt ++;
		if(AssignManager.Instance.gameLVTopUI.gameResultCnt >= AssignManager.Instance.gameLVTopUI.gameResultShowCnt)
		{
			AssignManager.Instance.gameLVTopUI.showAni();

			AssignManager.Instance.gameLVTopUI.gameResultCnt = 0;
		}

        MPSC_SL80_RESULT_INFO pck = packet as MPSC_SL80_RESULT_INFO;

        resultGainMoney = pck.n64GainMoney;
        // The next round waits until OnStageClear sets isStageClear again.
        isStageClear = false;
        isResultRecived = true;
        // This must run before the reels get the result, so freeSpinGet is ready when spinContinue
        // runs after the achievements.
        setFreeSpinGet(pck.bFreeSpin_Count);
        rillManager.setResult(pck);
        dwTableActionID = pck.dwTableActionID;
        Debug.Log("pck.bFreeSpin_Count " + pck.bFreeSpin_Count);
        Debug.Log("bFreeSpin_Count " + bFreeSpin_Count);

        NetworkLock = false;

        yield break;
    }

    // 스킵 버튼 눌림 체크
    public void clickSkip()
    {
        // Hides the skip button and lets the reel manager finish the spin early.
        skipBt.SetActive(false);
        rillManager.skip();
    }
    public void clickStopBt()
    {
        stopBt.SetActive(false);
        rillManager.rillStop();
    }

    // 타임보너스 API 호출
    public void onSpinEnd()
    {
        // The time-bonus request is only sent while the "timebonus" key is absent from
        // PlayerPrefs.
        if (!PlayerPrefs.HasKey("timebonus"))
        {
            AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create()
                        .SetController("/TimeBonus")
                        .SetParam(new MGASClient.MGASSetParam((MGASClient.MGASElement el) =>
                        {
                            // Returning false adds no URI parameters when there is no user number
                            // or login token.
                            if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) return false;
                            el.AddURiParam(GlobalData.g_iUSN)
                            .AddURiParam(GlobalData.g_strLoginToken)
                            .AddURiParam(0);   // 최초접속=0
                            return true;
                        })
                        )
                        .SetCallback(this.ApiTimeBonusCallback)
            );
        }

        AssignManager.Instance.gameLVTopUI.updateGage();
        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();

        // Clearing isSpined here allows the next spin() to send a request.
        isSpined = false;
        objManager.setSpinBt(1);

        jackpotAchivePck = null;

        if (N_AchieveManager.Instance.isHasBigWin())
        {
            sndPlayer.stopBGM();
        }
        else
        {
            sndPlayer.stopBGMContinue();
        }
        N_AchieveManager.Instance.totalBet = objManager.getTotalBet();
        // Shows the queued achievements one by one. When they run out, OnAllAhieveOut continues
        // the round.
        N_AchieveManager.Instance.popNextAchieve();
    }

    /// <summary>
    /// Only a successful call with status "00" registers a time bonus with its type and remaining
    /// seconds, and that only while the "timebonus" key is still absent.
    /// </summary>
    private void ApiTimeBonusCallback(MGASClient.RESULT result, string text)
    {
        if (result == MGASClient.RESULT.SUCCESS)
        {
            Debug.Log(string.Format("CBApiTimeBonusCollect => {0}", text));

            var Node = SimpleJSON.JSON.Parse(text);
            if (Node == null) return;
            Debug.Log("EQManager::ReceiveApi Node:" + Node.ToString());

            // Statuses "21", "22" and "23" and unknown codes all end here without action.
            switch (Node["Result"]["PROC_STAT"].Value)
            {
                case "00":
                    if (PlayerPrefs.HasKey("timebonus"))
                        return;

                    int bonusType = 0;
                    int limitTime = 0;

                    bonusType = Node["List"]["BONUS_TYPE"].AsInt;
                    limitTime = Node["List"]["REMAIN_SECOND"].AsInt;

                    GameManager.Instance.RegisterTimeBonus(bonusType, limitTime);
                    break;
                case "21":
                    return;
                case "22":
                    return;
                case "23":
                    return;
                default:
                    break;
            }
        }
        else
        {
            FailedCBApiTimeBonus();
        }
    }

    void FailedCBApiTimeBonus()
    {
        Debug.Log("FailedCBApiTimeBonusInfo");
    }

    /// <summary>
    /// Stores the local and server totals for the top bar, returns to the lobby and stops all
    /// coroutines on this component.
    /// </summary>
    private IEnumerator OnCloseInfo(object packet)
    {
        MPSC_CONNECT_CLOSE_RES pck = packet as MPSC_CONNECT_CLOSE_RES;

        GlobalData.tGAccountMoney = GlobalData.g_lTotAccount;
        GlobalData.tSTAccountMoney = pck.n64TotalAccount;

        GlobalData.updateTopMoneyWithServerTotal();

        NetworkManager.instance.OnGotoCasinoLobby();

        // Coroutines such as waitStageClear or spinInterval that are still waiting are stopped
        // here, so no spin starts after leaving the table.
        StopAllCoroutines();

        yield break;
    }

    /// <summary>
    /// Shows the bankrupt and offer popups, then keeps NetworkLock for two more seconds before
    /// releasing it.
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

    bool isJackpotGuideShow = false;
    /// <summary>
    /// Only status type 4 is used, and only while no bonus is running on the reels. Other types
    /// just release NetworkLock.
    /// </summary>
    private IEnumerator OnResRStatusInfo(object packet)
    {
        MPSC_R_STATUS_INFO pck = packet as MPSC_R_STATUS_INFO;
        if (pck.bType == 4)
        {
            if (!rillManager.isBonusActived)
            {
                AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().OnJackpotRenew(pck.n64Data);

                if (!isJackpotGuideShow)
                {
                    // The jackpot guide is set up only once per scene, from the bet chip list that
                    // table info supplied.
                    PopupManager.Instance.initJackpotGuide(0, null, pck.n64Data, n64BetChip[3], n64BetChip);
                    PopupManager.Instance.setJackPotGuideMyPos(objManager.betTabObjs.SelectedIndex);
                    isJackpotGuideShow = true;
                }

                JackpotMoney = pck.n64Data;
            }
        }
        NetworkLock = false;

        yield break;
    }
    public long JackpotMoney { get;set;}
    /// <summary>
    /// Releases waitStageClear or the check at the top of spinContinue.
    /// </summary>
    private IEnumerator OnStageClear(object packet)
    {
        isStageClear = true;
        yield break;
    }

    bool isLockCheck = false;
    /// <summary>
    /// Type 1 shows the free-spin summary with the number of spins played and then resets that
    /// counter. Any other type goes straight to resultClose.
    /// </summary>
    private IEnumerator OnExtraGameResult(object packet)
    {
        MPSC_SL80_EXTRAGAME_RESULT pck = packet as MPSC_SL80_EXTRAGAME_RESULT;
        Debug.Log("MPSC_SL80_EXTRAGAME_RESULT pck.bType " + pck.bType);
        if(pck.bType == 1)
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
    /// Checked once: if the user's level is below the required level for this game type, a popup
    /// leads back to the lobby and no further achievements are shown.
    /// </summary>
    public void freeSpinResultClose()
    {
        if (!isLockCheck)
        {
            foreach (var item in N_GData.instance.gameOpenConditionByUserLv)
            {
                if (item["gameType"].AsInt == LobbyManager.Instance.bGameType)
                {
                    // isLockCheck is only set once the user passes, so a failing user is checked
                    // again at each close.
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
    /// Same level gate as freeSpinResultClose, used after non-free-spin extra-game results.
    /// </summary>
    public void resultClose()
    {
        if (!isLockCheck)
        {
            foreach (var item in N_GData.instance.gameOpenConditionByUserLv)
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

    private IEnumerator onSpinEndInterval(float p_time)
    {
        yield return new WaitForSeconds(p_time);

        onSpinEnd();
    }

    GameObject msgPop;
    /// <summary>
    /// Closing the level popup leaves the table and stops every coroutine on this component.
    /// </summary>
    public void onEventOutMsgClose()
    {
        Destroy(msgPop);
        NetworkManager.instance.OnGotoCasinoLobby();
        StopAllCoroutines();
    }
    #endregion
    public static bool isTutorialActived;


    public Spine.Unity.SkeletonAnimation buffaloAni;

    public WASlotCameraShake shakeScript;

    public Spine.Unity.SkeletonAnimation eagleAni;

    public GameObject tutoBetArrowObj;

    /// <summary>
    /// Shows the bet tutorial arrow only for a user with no game points, only once per arrow, and
    /// only while the arrow object exists.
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
            return;

        isTutorialActived = true;

        tutoBetArrowObj.SetActive(true);

    }

    /// <summary>
    /// Destroys the arrow for good, so addUserTutoArrow returns early from then on.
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
    /// Called when the achievement manager runs out of popups. It refreshes the bet locks, then
    /// shows any achievement still counted or ends the round.
    /// </summary>
    public void OnAllAhieveOut()
    {
        objManager.setBetListLock();
        objManager.setAutoSpinListLabel();

        // Ending the round sets status End, shows the stored win, and lets spinContinue choose the
        // next step.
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

    /// <summary>
    /// Packets the achievement manager passes back go through the handler table right away,
    /// skipping the queues and NetworkLock.
    /// </summary>
    public void OnUnHandleAhieveOut(object pck)
    {
        callOnePacketHandle(pck);
    }
}
