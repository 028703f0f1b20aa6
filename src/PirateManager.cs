/*
 * Runs one multiplayer slot table scene with a shared boss. OnPacket and OnQuickPacket sort server
 * packets into queues or hold them in fields, and Update hands at most one queued packet per
 * frame, only while networkLock is false, to a coroutine chosen by packet type from handlerTable.
 * A spin goes from spin and sendSpinPacket to the server, and OnResResultInfo passes the outcome
 * to the reel manager. onSpinEnd releases the spin guard and replays the newest boss info, and the
 * achievement manager's all-out callback ends in OnAllAhieveOut, which shows the win and calls
 * spinContinue to start the next free or auto spin. gameStatus, isStageClear, the free-spin
 * counters and nBossIndex are shared by these steps and decide which may run, with Delay holding
 * spins back while boss sequences play. Payment, bankrupt and mismatched boss-mode packets are
 * parked in fields and replayed later through callOnePacketHandle.
 */
using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PirateManager : MonoBehaviour
{
    // 매 프레임 마다 끊임없이 딜레게이션을 생성하지 않도록 Addressable Handler
    private Dictionary<Type, PirateManager.PacketHandler> handlerTable;

    /// <summary>
    /// Main FIFO of server packets; Update reads it only when quickPacketQueue had nothing to hand
    /// out that frame.
    /// </summary>
    private Queue<object> packetQueue = new Queue<object>(64);
    /// <summary>
    /// Filled by OnQuickPacket and drained ahead of packetQueue, so these packets jump ahead of
    /// normal game traffic.
    /// </summary>
    private Queue<object> quickPacketQueue = new Queue<object>(64);
    /// <summary>
    /// Only its Count is read here, by OnPointPayment, to decide whether a payment can be shown now
    /// or must wait.
    /// </summary>
    private Queue<object> achieveQueue = new Queue<object>(64);
    /// <summary>
    /// Boss-state packets waiting to be applied; popBossInfo drains the front entries that belong
    /// to the current or an older boss.
    /// </summary>
    private Queue<object> bossInfoQueue = new Queue<object>(64);

    /// <summary>
    /// Update dispatches nothing while this is true; most handlers set it back to false as their
    /// last step.
    /// </summary>
    private bool networkLock;

    private PirateObjManager objManager;
    private PirateUserManager userInfoManager;

    public N_UITKTextNumUpdater earnMoney;
    public N_UITKTextNumUpdater winchipUpdater;

    public static N_SoundPlayer sndPlayer;

    private PanelTopUIMenu scrTopMenu;
    public GameObject nguiTopAnchor;

    public MPSC_SL_OPTION_INFO slotOptionInfo;

    /// <summary>
    /// End allows a new spin, Spin marks a spin in progress, and Delay blocks spinContinue and
    /// spinClick while boss or payment sequences play.
    /// </summary>
    public eSLGameStatus gameStatus;
    private int changeAccountNum;
    /// <summary>
    /// Taken from start and result packets and echoed in every spin request, so each request
    /// carries the id from the last server reply.
    /// </summary>
    private uint dwTableActionID;

    private byte _bFreeSpin_Count;

    public enum eSpin
    {
        Normal,
        FreeSpin
    }

    public PirateManager.eSpin _espin;

    /// <summary>
    /// Bet tab index captured when a spin is sent; showCointEffect and MoneyEffect use it to index
    /// n64BetChip for the bet that produced the win.
    /// </summary>
    private int sentBetIndex;
    private bool _isStageClear;
    private int _nowAutoSpinCnt;
    public tk2dTextMesh autoSpinCntTxt;
    public PirateRillManager rillManager;
    private GameObject spinTimeMsgToast;
    /// <summary>
    /// Set after a spin request is sent and cleared in onSpinEnd, so a second request cannot go out
    /// while one is in flight.
    /// </summary>
    private bool isSpined;
    public bool isAutoSpin;
    /// <summary>
    /// Counts free spins used in the current run for the free-spin result popup; OnExtraGameResult
    /// shows it and resets it to zero.
    /// </summary>
    private byte bFreeSpinedCount;
    /// <summary>
    /// Boss-mode packet for a boss index other than the current one, kept until
    /// socialResultPopClose replays it through OnSpendBossMode.
    /// </summary>
    private MPSC_SL66_BOSS_MODE bossModePck;
    private ushort wJackpotTime;
    public PirateDoubleUp doubleUpObj;
    /// <summary>
    /// Free spins newly awarded by the last result, added to bFreeSpin_Count by spinContinue once
    /// the award has been shown.
    /// </summary>
    private byte freeSpinGet;
    private long winChipValue;
    /// <summary>
    /// Point payment held back until the boss is beaten or the achievement queue drains;
    /// OnAllAhieveOut and OnBossInfo replay it.
    /// </summary>
    private object paymentPacket;

    /// <summary>
    /// Seconds left on the jackpot boss, counted down once a second by jackpotBossCheckTimer and
    /// passed to objManager when the boss appears.
    /// </summary>
    private ushort jackpotBossTime;
    private long[] n64BetChip;
    public int moneyWheelCnt;
    private long resultGainMoney;

    private byte bWinningMode;
    public long lastBetMoney;
    private MPSC_SL66_RESULT_INFO resultInfoPck;
    public GameObject stopBt;
    public EQAniCon eqAniCon;
    /// <summary>
    /// Bankrupt packet held by OnPacket and handled only at the next spinContinue, so the bankrupt
    /// popup waits for the round to finish.
    /// </summary>
    private object bankrupPck;
    private bool isJackpotGuideShow;
    private long jackpotMoney;
    private GameObject msgPop;
    /// <summary>
    /// Set once the level check in freeSpinResultClose has passed, so that check runs at most once
    /// per scene.
    /// </summary>
    private bool isLockCheck;
    /// <summary>
    /// -1 means no current boss: the next boss-mode packet adopts its index, and
    /// socialResultPopClose resets it to -1 after a boss round.
    /// </summary>
    private int nBossIndex = -1;
    /// <summary>
    /// Handlers are coroutines so that a handler can wait for animations before releasing
    /// networkLock.
    /// </summary>
    private delegate IEnumerator PacketHandler(object packet);

    /// <summary>
    /// Builds the type-to-handler map once; the null check makes repeat calls do nothing. Every
    /// dispatcher indexes handlerTable, so this must run, as Start does, before the first packet is
    /// dispatched.
    /// </summary>
    private void InitHandlerTable()
    {
        if (this.handlerTable != null)
        {
            return;
        }
        this.handlerTable = new Dictionary<Type, PirateManager.PacketHandler>();
        this.handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT), new PirateManager.PacketHandler(this.OnResChangeAccount));
        this.handlerTable.Add(typeof(MPSC_SL66_START_GAME), new PirateManager.PacketHandler(this.OnStartGame));
        this.handlerTable.Add(typeof(MPSC_SL66_TABLE_INFO), new PirateManager.PacketHandler(this.OnResTableInfo));
        this.handlerTable.Add(typeof(MPSC_SC_BETTING_CHIPS), new PirateManager.PacketHandler(this.OnResBettingChips));
        this.handlerTable.Add(typeof(MPSC_SL66_RESULT_INFO), new PirateManager.PacketHandler(this.OnResResultInfo));
        this.handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES), new PirateManager.PacketHandler(this.OnCloseInfo));
        this.handlerTable.Add(typeof(MPSC_BANKRUPT), new PirateManager.PacketHandler(this.OnResBankrupt));
        this.handlerTable.Add(typeof(MPSC_R_STATUS_INFO), new PirateManager.PacketHandler(this.OnResRStatusInfo));
        this.handlerTable.Add(typeof(MPSC_STAGE_CLEAR), new PirateManager.PacketHandler(this.OnStageClear));
        this.handlerTable.Add(typeof(MPSC_SEAT_INFO), new PirateManager.PacketHandler(this.OnResSeatInfo));
        this.handlerTable.Add(typeof(MPSC_SEAT_DOWN3), new PirateManager.PacketHandler(this.OnResSitDown));
        this.handlerTable.Add(typeof(MPBT_MSG), new PirateManager.PacketHandler(this.OnSysMsg));
        this.handlerTable.Add(typeof(MPSC_SL66_POINT_PAYMENT), new PirateManager.PacketHandler(this.OnPointPayment));
        this.handlerTable.Add(typeof(MPSC_SL66_EXTRAGAME_RESULT), new PirateManager.PacketHandler(this.OnExtraGameResult));
        this.handlerTable.Add(typeof(MPSC_QUEST_COMPLETE), new PirateManager.PacketHandler(this.OnResQuestComplete));
        this.handlerTable.Add(typeof(MPSC_SL66_BOSS_MODE), new PirateManager.PacketHandler(this.OnBossMode));
        this.handlerTable.Add(typeof(MPSC_SL66_BOSS_INFO), new PirateManager.PacketHandler(this.OnBossInfo));
        this.handlerTable.Add(typeof(MPSC_SL66_DOUBLE_BONUS_RES), new PirateManager.PacketHandler(this.OnResDoubleUp));
        this.handlerTable.Add(typeof(MPSC_SL66_BOSS_ALERT), new PirateManager.PacketHandler(this.OnBossAlert));
        this.handlerTable.Add(typeof(MPSC_SL_OPTION_INFO), new PirateManager.PacketHandler(this.OnUserLevelLimit));
    }

    private bool NetworkLock
    {
        get
        {
            return this.networkLock;
        }
        set
        {
            this.networkLock = value;
        }
    }

    /// <summary>
    /// Caches the scene's managers before Start; the sound player is static, so every PirateManager
    /// method that plays a sound relies on it.
    /// </summary>
    private void Awake()
    {
        GlobalData.g_iMyUserNo = DataHelper.Instance().Find<UserNo>().userNo;

        this.objManager = base.GetComponent<PirateObjManager>();
        this.userInfoManager = UnityEngine.Object.FindObjectOfType<PirateUserManager>();
        sndPlayer = UnityEngine.Object.FindObjectOfType<N_SoundPlayer>();

        // On 4:3 screens the earned-money label is moved to a fixed vertical position, keeping its
        // x and z.
        if (N_Utils.is4x3Resolution())
        {
            this.earnMoney.transform.localPosition = new UnityEngine.Vector3(this.earnMoney.transform.localPosition.x, -213.25f, this.earnMoney.transform.localPosition.z);
        }
    }

    private void Start()
    {
        // Restores normal time so the WaitForSeconds delays used across the handlers run at real
        // speed.
        Time.timeScale = 1f;
        AudioManager.Instance.SetBGM(3, false);
        SceneManager.Instance.SetSceneObject(base.gameObject);
        // The handler table is built here, so packets dispatched before Start would reach a null
        // dictionary.
        this.InitHandlerTable();
        N_AchieveManager.Instance.initAchieveManager();
        // Achievement-queue callbacks tie the spin cycle to the achievement manager: when it
        // empties, OnAllAhieveOut continues the game.
        N_AchieveManager.Instance.achieveAllOutCallBack = new N_AchieveManager.AchieveAllOutCallBack(this.OnAllAhieveOut);
        N_AchieveManager.Instance.unHandleAchieveOutCallBack = new N_AchieveManager.UnHandleAchieveOutCallback(this.OnUnHandleAhieveOut);

        // -1 is Unity's never-sleep value, keeping the screen on during long auto-spin runs.
        UnityEngine.Screen.sleepTimeout = -1;

        AssignManager.Instance.goPanelTopMenu.transform.parent = this.nguiTopAnchor.transform;
        this.scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
        this.scrTopMenu.Init(base.gameObject);
        PopupManager.Instance.ClearLoading();
        sndPlayer.playSound(0);
    }

    /// <summary>
    /// Stores the option info and refreshes the bet and auto-spin lists from it; networkLock is
    /// left as it is.
    /// </summary>
    private IEnumerator OnUserLevelLimit(object packet)
    {
        Debug.LogWarning("OnUserLevelLimit");
        this.slotOptionInfo = (packet as MPSC_SL_OPTION_INFO);
        this.objManager.setBetListLock();
        this.objManager.setAutoSpinListLabel();
        yield break;
    }

    /// <summary>
    /// Server sends deltas, not totals: both account values are added to, then the top menu is
    /// redrawn and the change counter goes up by one.
    /// </summary>
    private IEnumerator OnResChangeAccount(object packet)
    {
        MPSC_CHANGE_ACCOUNT pck = packet as MPSC_CHANGE_ACCOUNT;
        GlobalData.userTotalAccount += pck.n64DBAccount;
        GlobalData.userTotalPlayingAccount += pck.n64InplayMoney;
        GlobalData.updateTopMenuMoney();
        int changeIndex = this.changeAccountNum;
        this.changeAccountNum = changeIndex + 1;
        Debug.Log(changeIndex + " OnResChangeAccount " + pck.n64DBAccount + " " + pck.n64InplayMoney);
        this.NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// The setter mirrors each change into objManager.freeSpinCnt, so decrements in sendSpinPacket
    /// and increments in spinContinue show at once.
    /// </summary>
    public byte bFreeSpin_Count
    {
        get
        {
            return this._bFreeSpin_Count;
        }
        set
        {
            this._bFreeSpin_Count = value;
            Debug.Log("_bFreeSpin_Count " + this._bFreeSpin_Count);
            this.objManager.freeSpinCnt = this.bFreeSpin_Count;
        }
    }

    /// <summary>
    /// False from a result packet until OnStageClear sets it again; spinContinue will not start
    /// another spin while it is false.
    /// </summary>
    private bool isStageClear
    {
        get
        {
            Debug.Log("get isStageClear " + this._isStageClear);
            return this._isStageClear;
        }
        set
        {
            this._isStageClear = value;
            Debug.Log("set isStageClear " + this._isStageClear);
        }
    }

    /// <summary>
    /// Joins the table: stores the action id and free-spin count, selects the server's current bet,
    /// then runs spinContinue so free spins owed from before begin at once.
    /// </summary>
    private IEnumerator OnStartGame(object packet)
    {
        MPSC_SL66_START_GAME pck = packet as MPSC_SL66_START_GAME;
        this.dwTableActionID = pck.dwTableActionID;
        this.bFreeSpin_Count = pck.bFreeSpinCnt;
        this.objManager.setBetChipCurrent(pck.dwBetMoney);
        this.sentBetIndex = this.objManager.betTabObjs.SelectedIndex;

        if (GlobalData.userVipLv >= 2)
        {
            QuestManager.Instance.CheckCompleteQuest(94, 1);
        }

        // End and stage-clear are set first so spinContinue neither waits nor returns early.
        this.gameStatus = eSLGameStatus.End;
        this.isStageClear = true;
        this.spinContinue();

        this.NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Polls every frame until OnStageClear sets the flag, then retries spinContinue; started by
    /// spinContinue when a result has not yet been cleared.
    /// </summary>
    private IEnumerator waitStageClear()
    {
        while (!this.isStageClear)
        {
            yield return 0;
        }
        spinContinue();
    }

    /// <summary>
    /// Free-spin entry pause: waits three seconds after the free-spin notice, then spins.
    /// </summary>
    private IEnumerator spinInterval()
    {
        Debug.Log("spinInterval !!! ");

        // Returns without waiting if the reels are already moving or another interval has set
        // Spin, so overlapping calls produce one spin.
        if (this.rillManager.isRollStarted)
        {
            yield break;
        }
        if (this.gameStatus == eSLGameStatus.Spin)
        {
            yield break;
        }

        // Spin is set before the wait so a second call during the three seconds sees it and
        // returns.
        this.gameStatus = eSLGameStatus.Spin;
        yield return new WaitForSeconds(3f);
        this.spin();
        yield break;
    }

    /// <summary>
    /// Decides what follows a finished round: free spin, auto spin, or idle. It runs after the win
    /// is shown and again on table start.
    /// </summary>
    private void spinContinue()
    {
        Debug.Log("spinContinue ");
        // Delay means a boss or payment sequence owns the screen; the sequence's end calls back
        // here or sets End.
        if (this.gameStatus == eSLGameStatus.Delay)
        {
            Debug.Log("spinContinue eSLGameStatus.Delay");
            return;
        }
        // The stage-clear packet has not arrived, so waitStageClear retries once it does.
        if (!this.isStageClear)
        {
            base.StartCoroutine(this.waitStageClear());
            Debug.Log("spinContinue waitStageClear");
            return;
        }
        // The held bankrupt packet is handled here, between rounds, and then cleared so it is
        // shown only once.
        if (this.bankrupPck != null)
        {
            this.callOnePacketHandle(this.bankrupPck);
            this.bankrupPck = null;
        }
        // Example: with 0 free spins left and freeSpinGet 5, the game enters free-spin mode, shows
        // the notice and spins after three seconds; the 5 are added on the next pass.
        if (this.bFreeSpin_Count > 0 || this.freeSpinGet > 0)
        {
            this.objManager.setSpinBt(3);
            // First pass into free-spin mode only switches mode and shows the remaining count;
            // freeSpinGet stays for the next pass.
            if (this._espin != PirateManager.eSpin.FreeSpin)
            {
                this._espin = PirateManager.eSpin.FreeSpin;
                this.objManager.showYouHaveFreeSpin(this.bFreeSpin_Count);
                base.StartCoroutine(this.spinInterval());
                return;
            }
            // Already in free-spin mode with a new award: add it to the count, show it, and clear
            // it so it is added once.
            if (this.freeSpinGet > 0)
            {
                this.objManager.showYouHaveFreeSpin(this.freeSpinGet);
                this.bFreeSpin_Count += this.freeSpinGet;
                base.StartCoroutine(this.spinInterval());
                this.freeSpinGet = 0;
                return;
            }
            // No new award, so the next free spin starts with no delay.
            this.spin();
            return;
        }
        else
        {
            if (this._espin != PirateManager.eSpin.Normal)
            {
                this._espin = PirateManager.eSpin.Normal;
            }
            this.objManager.setSpinBt(0);
            this.objManager.betBt.SetActive(true);
            // Auto spin counts down before each spin; at 1 the spin still runs and auto mode then
            // turns off, since the count reaches 0.
            if (this.isAutoSpin)
            {
                this.nowAutoSpinCnt--;
                this.spin();
                if (this.nowAutoSpinCnt <= 0)
                {
                    this.setAutoSpin(false, 0);
                }
            }
            return;
        }
    }

    public void showAutoSpinList()
    {
        sndPlayer.playSound(6);
        this.objManager.autoSpinList.SetActive(true);
    }

    /// <summary>
    /// The button name carries the list index, e.g. "autoSpin2" gives key 2 and the count at
    /// autoSpinCnts[2]; a name that is not "autoSpin" plus digits makes int.Parse throw.
    /// </summary>
    public void selectAutoSpin(tk2dUIItem p_item)
    {
        int key = int.Parse(p_item.name.Replace("autoSpin", string.Empty));
        sndPlayer.playSound(6);
        this.setAutoSpin(true, this.objManager.autoSpinCnts[key]);
        this.objManager.autoSpinList.SetActive(false);
    }

    /// <summary>
    /// Turning auto on while idle with no free spins spins at once and spends one of the count;
    /// otherwise the next spinContinue starts the run. Turning it off zeroes the count and the
    /// button state.
    /// </summary>
    private void setAutoSpin(bool p_isAuto, int p_autoSpinCnt = 0)
    {
        if (p_isAuto)
        {
            this.isAutoSpin = true;
            this.objManager.setAutoSpin(1);
            this.nowAutoSpinCnt = p_autoSpinCnt;
            // Example: p_autoSpinCnt 1 becomes 0 after this spin, so auto mode switches off right
            // after the single spin starts.
            if (this.gameStatus == eSLGameStatus.End && this.bFreeSpin_Count == 0)
            {
                this.nowAutoSpinCnt--;
                this.spin();
                if (this.nowAutoSpinCnt <= 0)
                {
                    this.setAutoSpin(false, 0);
                }
                return;
            }
        }
        else
        {
            this.nowAutoSpinCnt = 0;
            this.objManager.setAutoSpin(0);
            this.isAutoSpin = false;
        }
    }

    public void autoSpinOff()
    {
        sndPlayer.playSound(1);
        this.setAutoSpin(false, 0);
    }

    /// <summary>
    /// The setter writes every change to the on-screen counter, so the text always follows the
    /// remaining count.
    /// </summary>
    private int nowAutoSpinCnt
    {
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
    /// Shared entry for manual, auto and free spins; returns while the reels are rolling. It hides
    /// double-up and zeroes the win display before the request coroutine runs.
    /// </summary>
    public void spin()
    {
        if (this.rillManager.isRollStarted)
        {
            return;
        }
        this.objManager.doubleUpBt.gameObject.SetActive(false);
        this.winchipUpdater.setLabelLongWithOrigin(0L);
        this.gameStatus = eSLGameStatus.Spin;
        base.StartCoroutine(this.sendSpinPacket());
    }

    /// <summary>
    /// Removes the network-warning toast so it does not outlive the scene.
    /// </summary>
    private void OnDestroy()
    {
        if (this.spinTimeMsgToast != null)
        {
            UnityEngine.Object.Destroy(this.spinTimeMsgToast);
        }
    }

    /// <summary>
    /// Removes any earlier toast, then shows the network-condition warning if no result has stopped
    /// this coroutine within ten seconds of the spin.
    /// </summary>
    private IEnumerator spinTimeCheck()
    {
        if (this.spinTimeMsgToast != null)
        {
            UnityEngine.Object.Destroy(this.spinTimeMsgToast);
        }
        yield return new WaitForSeconds(10f);
        this.spinTimeMsgToast = PopupManager.Instance.showToastMsg(StringPack.STRING_CHECK_NET_CONDITION, 10000f, 1000);
        yield break;
    }

    /// <summary>
    /// Started by name so stopSpinTimeToast can stop it with the string overload; any earlier run
    /// is stopped first, leaving one timer.
    /// </summary>
    private void startSpinTimeToast()
    {
        this.stopSpinTimeToast();
        base.StartCoroutine("spinTimeCheck");
    }

    /// <summary>
    /// Stops the pending timer and fades out a toast already showing; OnResResultInfo calls this
    /// when the result arrives.
    /// </summary>
    private void stopSpinTimeToast()
    {
        base.StopCoroutine("spinTimeCheck");
        if (this.spinTimeMsgToast != null)
        {
            this.spinTimeMsgToast.SendMessage("setFadeTime", 0, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Builds and sends one spin request, charging the bet locally for normal spins and spending
    /// one free spin otherwise. isSpined blocks further sends until onSpinEnd.
    /// </summary>
    public IEnumerator sendSpinPacket()
    {
        if (N_GData.instance.isGameQuiting)
        {
            yield break;
        }

        // A request is already in flight, so this call ends before sending anything.
        if (this.isSpined)
        {
            yield break;
        }
        MPCS_SL66_SELECT_REQ selectResPck = new MPCS_SL66_SELECT_REQ
        {
            HWord = FPPacketSL66.HPD_SL66,
            LWord = FPPacketSL66.MPCS_SL66_SELECT_REQ_TAG
        };

        this.startSpinTimeToast();
        PopupManager.Instance.hideJackpotGuide();
        Debug.LogWarning("sendSpinPacket ###########@@@@@@@@@@@$$$$$$$$$$$ ");
        long lGameMoney = GlobalData.g_lGameMoney;

        // Both modes send the per-line bet chip; lastBetMoney keeps the total, bet chip times
        // selected lines.
        switch (this._espin)
        {
            case PirateManager.eSpin.Normal:
                this.objManager.setSpinBt(1);
                this.sentBetIndex = this.objManager.betTabObjs.SelectedIndex;

                selectResPck.dwBetMoney = (uint)this.objManager.getBetChip();
                this.lastBetMoney = (this.objManager.getBetChip() * this.objManager.getSelectedLine());
                selectResPck.bActionType = 0;

                // Example: bet chip 100 on 20 lines costs 2000; with 1500 game money the balance
                // would be -500, so the spin is refused and auto mode is cleared.
                lGameMoney -= (this.objManager.getBetChip() * this.objManager.getSelectedLine());
                if (lGameMoney < 0L)
                {
                    Debug.LogWarning("Error not Money");
                    this.stopSpinTimeToast();
                    // The store popup is skipped when the lowest bet tab, index 0, is selected.
                    if (this.sentBetIndex != 0)
                    {
                        PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_STORE_GETCHIP, new OnCBEvent(PopupManager.Instance.ShowStore), false);
                    }
                    this.gameStatus = eSLGameStatus.End;
                    this.nowAutoSpinCnt = 0;
                    this.objManager.setSpinBt(0);
                    this.objManager.betBt.SetActive(true);
                    this.isAutoSpin = false;
                    yield break;
                }

                // The total bet is added to the point total and the level UI before the new
                // balance is stored.
                GlobalData.g_lFPPoint += this.objManager.getBetChip() * this.objManager.getSelectedLine();
                AssignManager.Instance.gameLVTopUI.gamePoint += this.objManager.getBetChip() * this.objManager.getSelectedLine();
                this.scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
                GlobalData.SetUserGameMoney(lGameMoney);
                break;

            // Free spins charge no money: one is moved from the remaining count to the used count
            // for the result popup.
            case PirateManager.eSpin.FreeSpin:
                this.bFreeSpinedCount += 1;
                this.bFreeSpin_Count--;
                this.objManager.setSpinBt(3);
                selectResPck.dwBetMoney = (uint)this.objManager.getBetChip();
                selectResPck.bActionType = 1;
                this.lastBetMoney = (this.objManager.getBetChip() * this.objManager.getSelectedLine());
                break;
        }

        // Reels start rolling before the request is sent, so they spin while the reply is awaited.
        this.objManager.betBt.SetActive(false);
        this.rillManager.startRoll();
        this.scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(GlobalData.g_lTotAccount, 0.5f);
        selectResPck.dwTableActionID = this.dwTableActionID;
        selectResPck.wKeyIndex = 0;
        selectResPck.bRelay = 0;
        selectResPck.bPacketType = 0;
        NetworkManager.SendPacketToGame(selectResPck);
        // Set after sending; only onSpinEnd clears it.
        this.isSpined = true;

        yield return 0;

        yield break;
    }

    /// <summary>
    /// Manual spin button; ignored during Delay, auto spin and free-spin mode, which start their
    /// own spins.
    /// </summary>
    public void spinClick()
    {
        if (this.gameStatus == eSLGameStatus.Delay)
        {
            Debug.Log("spinClick eSLGameStatus.Delay");
            return;
        }
        if (this.isAutoSpin)
        {
            return;
        }
        if (this._espin != PirateManager.eSpin.Normal)
        {
            return;
        }
        sndPlayer.playSound(1);
        this.spin();
    }

    /// <summary>
    /// Registers the finished quest and lets the quest manager decide whether to show it.
    /// </summary>
    private IEnumerator OnResQuestComplete(object packet)
    {
        MPSC_QUEST_COMPLETE pck = packet as MPSC_QUEST_COMPLETE;
        Debug.Log("Quest Complete Packet : " + pck.wQuestInx);
        QuestManager.Instance.RegisterCompleteQuest(pck.wQuestInx);
        QuestManager.Instance.CheckShowCompleteQuest();
        this.NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Starts a boss fight when the packet is for the current or first boss: sets Delay, sets the
    /// boss HP, plays the warning and entrance, and clears social points. A packet for another boss
    /// is held for socialResultPopClose.
    /// </summary>
    private IEnumerator OnBossMode(object packet)
    {
        MPSC_SL66_BOSS_MODE pck = packet as MPSC_SL66_BOSS_MODE;
        Debug.Log("OnBossMode nBossIndex " + pck.nBossIndex + " pck.n64BossStamina " + pck.n64BossStamina);
        // -1 means no boss yet, so the first boss-mode packet always matches.
        if (this.nBossIndex == -1)
        {
            this.nBossIndex = pck.nBossIndex;
        }
        // Delay is left in place after the entrance; a later OnAllAhieveOut sets End again.
        if (this.nBossIndex == pck.nBossIndex)
        {
            this.gameStatus = eSLGameStatus.Delay;

            this.objManager.bossMaxHP = pck.n64BossStamina;
            this.objManager.setBossHP(pck.n64BossStamina, 0, false);

            this.objManager.showWarning(true);
            yield return new WaitForSeconds(2f);
            this.objManager.showWarning(false);
            
            // Six zero entries clear the social points shown for each player before the new boss.
            long[] emptyPoints = new long[6];
            this.userInfoManager.setUsersSoclaiPoint(emptyPoints, 0, false);

            // bBossType 3 also shows the jackpot timer and text and adds 1.5 and 3 seconds around
            // the entrance.
            if (pck.bBossType == 3)
            {
                this.objManager.setJackpotBossTime(this.jackpotBossTime);
                this.objManager.showJackpotTxt();
                yield return new WaitForSeconds(1.5f);
                this.objManager.setBossChar(pck.bBossType);
                this.objManager.bossCharAni.comeon();
                yield return new WaitForSeconds(3f);
            }
            else
            {
                this.objManager.setBossChar(pck.bBossType);
                this.objManager.bossCharAni.comeon();
            }
            // The packet was handled now, so any earlier deferred one is dropped.
            this.bossModePck = null;
        }
        else
        {
            // Deferred until the current boss round's results close; timerMinus is started
            // meanwhile.
            this.bossModePck = pck;
            base.StartCoroutine("timerMinus");
        }
        this.NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Replay of a held boss-mode packet from socialResultPopClose. Unlike OnBossMode it sets boss
    /// HP after the warning and pops the next achievement at the end so the achievement chain
    /// resumes.
    /// </summary>
    private IEnumerator OnSpendBossMode(object packet)
    {
        MPSC_SL66_BOSS_MODE pck = packet as MPSC_SL66_BOSS_MODE;
        Debug.Log("OnBossMode nBossIndex " + pck.nBossIndex + " pck.n64BossStamina " + pck.n64BossStamina);
        if (this.nBossIndex == -1)
        {
            this.nBossIndex = pck.nBossIndex;
        }
        if (this.nBossIndex == pck.nBossIndex)
        {
            this.gameStatus = eSLGameStatus.Delay;
            this.bossModePck = null;

            this.objManager.showWarning(true);
            yield return new WaitForSeconds(2f);
            this.objManager.showWarning(false);

            long[] emptyPoints = new long[6];
            this.userInfoManager.setUsersSoclaiPoint(emptyPoints, 0, false);

            if (pck.bBossType == 3)
            {
                this.objManager.setJackpotBossTime(this.jackpotBossTime);
                this.objManager.showJackpotTxt();
                yield return new WaitForSeconds(1.5f);
                this.objManager.bossMaxHP = pck.n64BossStamina;
                this.objManager.setBossHP(pck.n64BossStamina, 0, false);

                this.objManager.setBossChar(pck.bBossType);
                this.objManager.bossCharAni.comeon();
                yield return new WaitForSeconds(3f);
            }
            else
            {
                this.objManager.bossMaxHP = pck.n64BossStamina;
                this.objManager.setBossHP(pck.n64BossStamina, 0, false);

                this.objManager.setBossChar(pck.bBossType);
                this.objManager.bossCharAni.comeon();
            }
            // Continues the achievement chain that socialResultPopClose interrupted.
            N_AchieveManager.Instance.popNextAchieve();
        }
        else
        {
            this.bossModePck = pck;
            base.StartCoroutine("timerMinus");
        }
        this.NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Lowers wJackpotTime by one each second with no end condition; it runs until the coroutines
    /// are stopped.
    /// </summary>
    private IEnumerator timerMinus()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            this.wJackpotTime -= 1;
        }
    }

    /// <summary>
    /// Ignores its argument and applies the newest queued boss info for the current boss, only
    /// while idle (End). When the boss reaches zero it holds Delay through the final attack, then
    /// replays a held payment.
    /// </summary>
    private IEnumerator OnBossInfo(object packet)
    {
        // Returns with no action when nothing in the queue belongs to the current boss, in which
        // case networkLock is left as it is.
        object tLastPck = this.popBossInfo();
        if (tLastPck == null)
        {
            yield break;
        }
        else
        {
            MPSC_SL66_BOSS_INFO pck = tLastPck as MPSC_SL66_BOSS_INFO;
            Debug.Log("OnBossInfo nBossIndex " + pck.nBossIndex);
            // During a spin the info stays consumed from the queue, and onSpinEnd applies later
            // packets through OnBossInfoSpend.
            if (this.gameStatus == eSLGameStatus.End)
            {
                // Zero or less stamina sets Delay here so no spin starts while the defeat plays.
                if (pck.n64BossStamina <= 0L)
                {
                    this.gameStatus = eSLGameStatus.Delay;
                }
                if (this.userInfoManager.setUsersSoclaiPoint(pck.n64UserPoint, pck.bInit, false))
                {
                    yield return new WaitForSeconds(0.5f);
                }

                // setBossHP reports whether the bar changed; a living boss gets a half-second
                // pause, a defeated one five seconds.
                if (this.objManager.setBossHP(pck.n64BossStamina, pck.bInit, false))
                {
                    if (this.objManager.bossHP > 0L)
                    {
                        yield return new WaitForSeconds(0.5f);
                    }
                    else
                    {
                        yield return new WaitForSeconds(5f);
                    }
                }
                if (this.gameStatus == eSLGameStatus.Delay && pck.n64BossStamina <= 0L)
                {
                    if (this.objManager.bossCharAni != null)
                    {
                        this.objManager.showFinalAttack();
                        yield return new WaitForSeconds(5f);
                    }
                }
                // A payment that arrived before the boss fell is shown only now that HP is zero.
                if (this.paymentPacket != null && this.objManager.bossHP <= 0L)
                {
                    this.callOnePacketHandle(this.paymentPacket);
                }
            }
            // Cleared even when the idle-state checks skipped everything, so queued packets keep
            // flowing.
            this.NetworkLock = false;
            yield break;
        }
    }

    /// <summary>
    /// Called from onSpinEnd with a null packet: applies the newest boss info for the current boss,
    /// then hands control to the next achievement. p_isSkip drops the short pauses, but a defeated
    /// boss still waits five seconds.
    /// </summary>
    private IEnumerator OnBossInfoSpend(object packet, bool p_isSkip = false)
    {
        object tLastPck = this.popBossInfo();
        // With no boss info the achievement chain still continues, so the round is not left
        // waiting.
        if (tLastPck == null)
        {
            N_AchieveManager.Instance.popNextAchieve();
            yield break;
        }
        else
        {
            MPSC_SL66_BOSS_INFO pck = tLastPck as MPSC_SL66_BOSS_INFO;
            Debug.Log("OnBossInfo nBossIndex " + pck.nBossIndex);
            // The skip flag is passed to the point display too, and it drops the pause after the
            // points.
            if (this.userInfoManager.setUsersSoclaiPoint(pck.n64UserPoint, pck.bInit, p_isSkip) && !p_isSkip)
            {
                yield return new WaitForSeconds(0.5f);
            }

            if (this.objManager.setBossHP(pck.n64BossStamina, pck.bInit, p_isSkip))
            {
                if (this.objManager.bossHP > 0L)
                {
                    if (!p_isSkip)
                        yield return new WaitForSeconds(0.5f);
                }
                else
                {
                    yield return new WaitForSeconds(5f);
                }
            }
            // bInit 1 packets do not advance the achievement chain.
            if (pck.bInit != 1)
            {
                N_AchieveManager.Instance.popNextAchieve();
            }
            this.NetworkLock = false;
            yield break;
        }
    }

    /// <summary>
    /// Drops every queued info for the current or an older boss and returns the last one for the
    /// current boss, or null. Example: indices 4, 5, 5, 6 with nBossIndex 5 remove three entries
    /// and return the second index-5 packet, leaving index 6.
    /// </summary>
    public MPSC_SL66_BOSS_INFO popBossInfo()
    {
        object[] tArray = this.bossInfoQueue.ToArray();
        Debug.Log("popBossInfo count " + tArray.Length);
        MPSC_SL66_BOSS_INFO tLastPck = null;
        int removeCnt = 0;
        for (int i = 0; i < tArray.Length; i++)
        {
            MPSC_SL66_BOSS_INFO pck = tArray[i] as MPSC_SL66_BOSS_INFO;
            Debug.Log(" pck.nBossIndex " + pck.nBossIndex + " nBossIndex " + nBossIndex);
            if (pck.nBossIndex == this.nBossIndex)
            {
                removeCnt++;
                tLastPck = pck;
            }
            else if (pck.nBossIndex < this.nBossIndex)
            {
                removeCnt++;
            }
        }
        // Only the count is used, so removal comes off the front of the queue, in its order.
        for (int i = 0; i < removeCnt; i++)
        {
            this.bossInfoQueue.Dequeue();
        }
        return tLastPck;
    }

    public void onDoubleUpClose(long p_result)
    {
        this.objManager.doubleUpBt.gameObject.SetActive(false);
    }

    /// <summary>
    /// Passes the double-up result to the double-up object, which shows it.
    /// </summary>
    private IEnumerator OnResDoubleUp(object packet)
    {
        MPSC_SL66_DOUBLE_BONUS_RES pck = packet as MPSC_SL66_DOUBLE_BONUS_RES;
        Debug.Log("OnResDoubleUp  : " + pck.bResult);
        this.doubleUpObj.setResult(pck);
        this.NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// A bBossAlert of 1 turns the jackpot warning on; any other value turns it off.
    /// </summary>
    private IEnumerator OnBossAlert(object packet)
    {
        MPSC_SL66_BOSS_ALERT pck = packet as MPSC_SL66_BOSS_ALERT;
        Debug.Log("OnBossAlert  : " + pck.bBossAlert);
        if (pck.bBossAlert == 1)
        {
            this.objManager.showJackpotWarn(true);
        }
        else
        {
            this.objManager.showJackpotWarn(false);
        }
        this.NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Dispatches at most one packet from the given queue; unknown types are dropped after being
    /// dequeued.
    /// </summary>
    public void popPacketQueue(Queue<object> packetQueue)
    {
        lock (packetQueue)
        {
            object packet = (packetQueue.Count > 0) ? packetQueue.Dequeue() : null;
            if (packet != null)
            {
                Type type = packet.GetType();
                if (this.handlerTable.ContainsKey(type))
                {
                    base.StartCoroutine(this.handlerTable[type](packet));
                }
            }
        }
    }

    /// <summary>
    /// Runs a packet's handler at once, bypassing the queues and networkLock; used to replay held
    /// packets.
    /// </summary>
    public void callOnePacketHandle(object p_packet)
    {
        Type type = p_packet.GetType();
        if (this.handlerTable.ContainsKey(type))
        {
            base.StartCoroutine(this.handlerTable[type](p_packet));
        }
    }

    /// <summary>
    /// Attack from the last result, counted only while that result's boss index matches the current
    /// boss; otherwise 0.
    /// </summary>
    public long getMyDamage()
    {
        if (this.resultInfoPck != null && this.nBossIndex == this.resultInfoPck.nBossIndex)
        {
            return this.resultInfoPck.n64Attack;
        }
        return 0L;
    }

    public void addPointMyDamage()
    {
    }

    /// <summary>
    /// Routes each incoming packet: achievement-type packets go to the achievement manager,
    /// payments, bankrupt and boss info are held or handled specially, boss-mode restarts the
    /// jackpot timer, and all others join packetQueue.
    /// </summary>
    public void OnPacket(object pck)
    {
        Type type = pck.GetType();

        Debug.Log("OnPacket ####### " + type.ToString());
        // These two go through the achievement manager, which shows them in turn; the extra-game
        // result reaches OnExtraGameResult later through that manager's unhandled callback.
        if (typeof(MPSC_ACHIEVE_INFO) == type)
        {
            N_AchieveManager.Instance.addAchieve(pck);
            return;
        }
        if (typeof(MPSC_SL66_EXTRAGAME_RESULT) == type)
        {
            N_AchieveManager.Instance.addAchieve(pck);
            return;
        }
        // The payment is always stored so it can be replayed; it runs at once only when bossType
        // is 3 and the boss still has stamina, with End changed to Delay so no spin starts while
        // it plays.
        if (typeof(MPSC_SL66_POINT_PAYMENT) == type)
        {
            this.paymentPacket = pck;
            MPSC_SL66_POINT_PAYMENT payment = pck as MPSC_SL66_POINT_PAYMENT;
            if (this.objManager.bossType == 3 && payment.n64BossStamina > 0L)
            {
                if (this.gameStatus == eSLGameStatus.End)
                {
                    this.gameStatus = eSLGameStatus.Delay;
                }
                this.callOnePacketHandle(this.paymentPacket);
            }
            return;
        }
        // bInit 1 packets are not queued, and popBossInfo only reads the queue, so they change
        // nothing through OnBossInfo.
        if (typeof(MPSC_SL66_BOSS_INFO) == type)
        {
            MPSC_SL66_BOSS_INFO bossInfo = pck as MPSC_SL66_BOSS_INFO;
            if(bossInfo.bInit != 1)
            {
                lock (this.bossInfoQueue)
                {
                    this.bossInfoQueue.Enqueue(pck);
                }
            }
            Debug.Log("bossInfoQueue count " + this.bossInfoQueue.Count + " bossInfoQueue bossIndex " + bossInfo.nBossIndex);
            // When idle and the queue holds anything, OnBossInfo is run at once; during a spin the
            // queue waits for onSpinEnd.
            if (this.gameStatus == eSLGameStatus.End)
            {
                if (this.bossInfoQueue.Count > 0)
                {
                    this.callOnePacketHandle(pck);
                }
                else
                {
                    Debug.Log("tLastPck is null");
                }
            }
            return;
        }
        // The jackpot countdown restarts from the packet's limit time on every boss-mode packet,
        // before the packet itself is queued.
        if (typeof(MPSC_SL66_BOSS_MODE) == type)
        {
            MPSC_SL66_BOSS_MODE bossMode = pck as MPSC_SL66_BOSS_MODE;
            this.jackpotBossTime = bossMode.wJackpotLimitTime;
            base.StopCoroutine("jackpotBossCheckTimer");
            base.StartCoroutine("jackpotBossCheckTimer");

            lock (this.packetQueue)
            {
                this.packetQueue.Enqueue(pck);
            }
            return;
        }
        // Bankrupt is held, not queued, so spinContinue can show it between rounds.
        if (typeof(MPSC_BANKRUPT) == type)
        {
            this.bankrupPck = pck;
        }
        else
        {
            lock (this.packetQueue)
            {
                this.packetQueue.Enqueue(pck);
            }
        }
    }

    /// <summary>
    /// Priority channel: Update drains this queue before packetQueue.
    /// </summary>
    public void OnQuickPacket(object pck)
    {
        lock (this.quickPacketQueue)
        {
            this.quickPacketQueue.Enqueue(pck);
        }
    }

    /// <summary>
    /// Polls the network manager first, then, when unlocked, starts at most one handler per frame:
    /// a quick packet if one exists, otherwise the next normal packet.
    /// </summary>
    private void Update()
    {
        if (NetworkManager.instance)
            NetworkManager.instance.PopPacket();
            
        // While locked both queues keep filling, and nothing is dequeued.
        if (!this.NetworkLock)
        {
            // Each queue is locked while it is dequeued, the same object OnPacket and
            // OnQuickPacket lock while adding.
            lock (this.quickPacketQueue)
            {
                object packet = (this.quickPacketQueue.Count > 0) ? this.quickPacketQueue.Dequeue() : null;
                if (packet != null)
                {
                    Type type = packet.GetType();
                    if (this.handlerTable.ContainsKey(type))
                    {
                        Debug.Log("Quick Packet Queue Deque! " + type.Name);
                        base.StartCoroutine(this.handlerTable[type](packet));
                    }
                    // Returns after a quick packet even if it had no handler, so a normal packet
                    // waits for the next frame.
                    return;
                }
            }
            // An empty queue ends this frame's dispatch; a packet with no handler is logged and
            // dropped.
            lock (this.packetQueue)
            {
                object packet = (this.packetQueue.Count > 0) ? this.packetQueue.Dequeue() : null;
                if (packet == null)
                {
                    return;
                }
                Type type = packet.GetType();
                if (this.handlerTable.ContainsKey(type))
                {
                    Debug.Log("Packet Queue Deque! " + type.Name);
                    base.StartCoroutine(this.handlerTable[type](packet));
                }
                else
                {
                    Debug.Log("Received Game Packet, but Not handled. " + packet.GetType().Name);
                }
            }
        }
    }

    /// <summary>
    /// Zero or negative gain shows nothing; otherwise the win and the bet chip of the tab used for
    /// the spin go to the coin effect.
    /// </summary>
    public void showCointEffect(long p_gainMoney)
    {
        if (p_gainMoney <= 0L)
        {
            return;
        }
        N_AchieveManager.Instance.totalBet = this.objManager.n64BetChip[sentBetIndex];
        this.winChipValue = p_gainMoney;
        CPopupManager.Instance.showEarnMoneyCoinEff(p_gainMoney, 0L, this.objManager.n64BetChip[this.sentBetIndex]);
    }

    /// <summary>
    /// Plays the win count-up and adds the win to the in-play account at once, redrawing the top
    /// menu after one second; the label hides after 2.5 seconds and the coroutine ends 3.8 seconds
    /// in.
    /// </summary>
    private IEnumerator MoneyEffect(long earn)
    {
        winChipValue = earn;
        PassCoin coin = new PassCoin();
        coin.lEarn = earn;
        coin.lTotalBet = this.objManager.n64BetChip[this.sentBetIndex];
        scrTopMenu.CoinAnimation(coin, false);
        this.earnMoney.gameObject.SetActive(true);
        this.earnMoney.longValue = 0L;
        this.earnMoney.originalValue = 0L;
        this.earnMoney.setLabelLongTextTween(earn, 0f, 0.7f, false);
        GlobalData.userTotalPlayingAccount += earn;

        yield return new WaitForSeconds(1f);
        GlobalData.updateTopMenuMoney();

        yield return new WaitForSeconds(1.5f);
        this.earnMoney.gameObject.SetActive(false);
        yield return new WaitForSeconds(1.3f);

        yield break;
    }

    public void setEarnMoney()
    {
    }

    /// <summary>
    /// Passes seat state to the user manager.
    /// </summary>
    private IEnumerator OnResSeatInfo(object packet)
    {
        MPSC_SEAT_INFO pck = packet as MPSC_SEAT_INFO;
        this.userInfoManager.setSeatState(pck);
        yield break;
    }

    /// <summary>
    /// Adds the seated player's data to the user manager.
    /// </summary>
    private IEnumerator OnResSitDown(object packet)
    {
        MPSC_SEAT_DOWN3 pck = packet as MPSC_SEAT_DOWN3;
        this.userInfoManager.addUserInfo(pck.cSeat, pck.rSeatData, true);
        yield break;
    }

    /// <summary>
    /// Only bType 6 messages are handled here, as an emoticon shown at the sender's seat; other
    /// types do nothing.
    /// </summary>
    private IEnumerator OnSysMsg(object packet)
    {
        MPBT_MSG pck = packet as MPBT_MSG;
        if (pck.bType == 6)
        {
            Debug.Log("Robin Emoticon ________________________________________ : " + pck.pMsg);
            this.userInfoManager.showEmoticon(pck.cSeat, pck.pMsg);
        }
        yield break;
    }

    public void OnClickEmoticon()
    {
        sndPlayer.playSound(6);
        PopupManager.Instance.ShowEmoticon();
    }

    /// <summary>
    /// Ends a boss round: clears the boss index so the next boss-mode packet is adopted, then
    /// replays a held boss-mode packet or continues the achievement chain.
    /// </summary>
    public void socialResultPopClose()
    {
        this.nBossIndex = -1;
        if (this.bossModePck != null)
        {
            base.StartCoroutine(this.OnSpendBossMode(this.bossModePck));
            return;
        }
        N_AchieveManager.Instance.popNextAchieve();
    }

    /// <summary>
    /// Shows the social result for a boss round, or holds the packet when the game is busy. When
    /// bossType is 3, the boss still has HP and the index matches, the fail animation plays first.
    /// </summary>
    private IEnumerator OnPointPayment(object packet)
    {
        MPSC_SL66_POINT_PAYMENT pck = packet as MPSC_SL66_POINT_PAYMENT;
        // Runs now when idle with no queued achievements, or during Delay; otherwise it waits in
        // paymentPacket.
        if ((this.gameStatus == eSLGameStatus.End && this.achieveQueue.Count == 0) || this.gameStatus == eSLGameStatus.Delay)
        {
            yield return 0;
            this.objManager.socialTimer.gameObject.SetActive(false);
            Debug.Log("pck.nSocialIndex " + pck.nSocialIndex + " nBossIndex " + this.nBossIndex + " objManager.bossType " + this.objManager.bossType);
            // Each fail step waits 1.4 seconds, 2.8 seconds in all, before the result popup.
            if (pck.nSocialIndex == this.nBossIndex && this.objManager.bossHP > 0L && this.objManager.bossType == 3)
            {
                this.objManager.showJackpotFail();
                yield return new WaitForSeconds(1.4f);

                this.objManager.bossCharAni.fail();
                yield return new WaitForSeconds(1.4f);
            }
            // Leftover boss info for this boss is discarded before the result popup opens.
            this.popBossInfo();
            this.userInfoManager.showSocialResult(pck);
            this.paymentPacket = null;
        }
        else
        {
            // Held for OnAllAhieveOut or OnBossInfo to replay.
            this.paymentPacket = packet;
        }
        this.networkLock = false;
        yield break;
    }

    /// <summary>
    /// Counts jackpotBossTime down by one each second and ends at 0; callers stop any running copy
    /// by name before starting another.
    /// </summary>
    private IEnumerator jackpotBossCheckTimer()
    {
        while (jackpotBossTime > 0)
        {
            yield return new WaitForSeconds(1f);
            jackpotBossTime -= 1;
        }
        yield break;
    }

    /// <summary>
    /// Full table snapshot on entry: sets the DB account, bet chips, jackpot timer and players,
    /// finds the local seat, then sets End and releases the lock.
    /// </summary>
    private IEnumerator OnResTableInfo(object packet)
    {
        MPSC_SL66_TABLE_INFO pck = packet as MPSC_SL66_TABLE_INFO;
        GlobalData.userTotalAccount = pck.n64DBAccount;
        Debug.Log("nBossIndex OnResTableInfo " + nBossIndex + " DBAccount = " + pck.n64DBAccount);

        this.n64BetChip = pck.n64BetChip;
        this.objManager.socialTimer.maxTimeValue = pck.wJackpotLimitTime;
        // A nonzero social time restarts the jackpot countdown from that value.
        if (pck.wTimeForSocial > 0)
        {
            this.jackpotBossTime = pck.wTimeForSocial;
            base.StopCoroutine("jackpotBossCheckTimer");
            base.StartCoroutine("jackpotBossCheckTimer");
        }

        this.objManager.setBetChips(pck.n64BetChip);
        this.userInfoManager.addUsersInfo(pck.rSeatData);

        // Example: stored seat 2 but this user is found at index 4, so the seat becomes 4 and the
        // in-play money comes from that entry; if absent, the seat becomes -1 and in-play money 0.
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
            // A stored seat not present in the table is treated as not seated.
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

        this.gameStatus = eSLGameStatus.End;
        this.NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResBettingChips(object packet)
    {
        MPSC_SC_BETTING_CHIPS pck = packet as MPSC_SC_BETTING_CHIPS;
        this.objManager.setBetChips(pck.n64BetChip);
        this.NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Applies a spin result: stops the network toast, advances the level UI counter, works out new
    /// free spins, hands the result to the reel manager and stores the action id for the next
    /// request.
    /// </summary>
    private IEnumerator OnResResultInfo(object packet)
    {
        this.stopSpinTimeToast();

        // Every gameResultShowCnt results the level animation plays and the counter restarts at 0.
        AssignManager.Instance.gameLVTopUI.gameResultCnt += 1;
        if (AssignManager.Instance.gameLVTopUI.gameResultCnt >= AssignManager.Instance.gameLVTopUI.gameResultShowCnt)
        {
            AssignManager.Instance.gameLVTopUI.showAni();
            AssignManager.Instance.gameLVTopUI.gameResultCnt = 0;
        }

        this.freeSpinGet = 0;
        MPSC_SL66_RESULT_INFO pck = packet as MPSC_SL66_RESULT_INFO;
        this.resultInfoPck = pck;
        this.resultGainMoney = pck.n64GainMoney;

        this.isStageClear = false;
        // The local count was already lowered when the spin was sent, so the difference is the new
        // award: e.g. local 2, server 5, award 3.
        this.freeSpinGet = (byte)(pck.bFreeSpin_Count - this.bFreeSpin_Count);

        // With no local free spins the server count is taken directly and no award is recorded.
        if (this.bFreeSpin_Count <= 0)
        {
            this.freeSpinGet = 0;
            this.bFreeSpin_Count = pck.bFreeSpin_Count;
        }

        if (this.bFreeSpin_Count > 0)
        {
            QuestManager.Instance.CheckCompleteQuest(108, 1);
        }

        this.rillManager.setResult(pck);
        this.dwTableActionID = pck.dwTableActionID;
        Debug.Log("bFreeSpin_Count " + this.bFreeSpin_Count + " pck.bFreeSpin_Count " + pck.bFreeSpin_Count + " n64Attack " + pck.n64Attack);
        this.NetworkLock = false;
        yield break;
    }
    public void clickSkip()
    {
        this.rillManager.skip();
    }
    public void clickStopBt()
    {
        this.stopBt.SetActive(false);
        sndPlayer.playSound(1);
        this.rillManager.rillStop();
    }

    /// <summary>
    /// Refused while free spins remain or are pending; otherwise the last win is taken off the
    /// shown in-play account and given to the double-up game to stake.
    /// </summary>
    public void onClickDoubleUp()
    {
        if (this.bFreeSpin_Count > 0 || this.freeSpinGet > 0)
        {
            return;
        }
        sndPlayer.playSound(6);
        GlobalData.userTotalPlayingAccount -= this.winChipValue;
        GlobalData.updateTopMenuMoney();
        this.doubleUpObj.winMoney = this.winChipValue;
        doubleUpObj.gameObject.SetActive(true);
    }

    /// <summary>
    /// Closes a spin round: may ask the web API for a time bonus, refreshes level and experience
    /// UI, releases the spin guard, and applies the newest boss info, which leads into the
    /// achievement chain.
    /// </summary>
    public void onSpinEnd(bool p_isSkip = false)
    {
        // Requested only while the "timebonus" preference key is absent.
        if (!PlayerPrefs.HasKey("timebonus"))
        {
            AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create().SetController("/TimeBonus")
            .SetParam((MGASClient.MGASElement fw) =>
            {
                // Without a user number or login token the parameter builder returns false and
                // adds nothing.
                if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
                {
                    return false;
                }

                fw.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken).AddURiParam(0);
                return true;
            }).SetCallback(new MGASClient.MGASCallback(this.ApiTimeBonusCallback)));
        }

        AssignManager.Instance.gameLVTopUI.updateGage();
        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
        this.isSpined = false;
        this.objManager.setSpinBt(1);
        // The spin button is set before boss info is applied; p_isSkip shortens the boss pauses.
        base.StartCoroutine(this.OnBossInfoSpend(null, p_isSkip));
    }

    /// <summary>
    /// Registers the time bonus when PROC_STAT is "00", reading type and remaining seconds from the
    /// List node; other failures only log.
    /// </summary>
    private void ApiTimeBonusCallback(MGASClient.RESULT result, string text)
    {
        if (result == MGASClient.RESULT.SUCCESS)
        {
            Debug.Log(string.Format("CBApiTimeBonusCollect => {0}", text));
            JSONNode jsonnode = JSON.Parse(text);
            if (jsonnode == null)
            {
                return;
            }
            Debug.Log("PirateManager::ReceiveApi Node:" + jsonnode.ToString());
            string a2 = jsonnode["Result"]["PROC_STAT"].Value;
            if (a2 == "00")
            {
                // Checked again because the key may have been stored while the request was
                // pending.
                if (PlayerPrefs.HasKey("timebonus")) return;
                int xType = jsonnode["List"]["BONUS_TYPE"].AsInt;
                int remainSecond = jsonnode["List"]["REMAIN_SECOND"].AsInt;
                GameManager.Instance.RegisterTimeBonus(xType, remainSecond);
            }
        }
        else this.FailedCBApiTimeBonus();
    }

    private void FailedCBApiTimeBonus()
    {
        Debug.Log("FailedCBApiTimeBonusInfo");
    }

    /// <summary>
    /// Server closed the session: records local and server totals for the top menu, returns to the
    /// lobby, then stops every coroutine on this object.
    /// </summary>
    private IEnumerator OnCloseInfo(object packet)
    {
        MPSC_CONNECT_CLOSE_RES pck = packet as MPSC_CONNECT_CLOSE_RES;
        GlobalData.tGAccountMoney = GlobalData.g_lTotAccount;
        GlobalData.tSTAccountMoney = pck.n64TotalAccount;
        GlobalData.updateTopMoneyWithServerTotal();
        NetworkManager.instance.OnGotoCasinoLobby();
        // Also stops this handler, so nothing after it runs.
        base.StopAllCoroutines();
        yield break;
    }

    /// <summary>
    /// Shows the bankrupt and offer popups and keeps the lock for two seconds so queued packets
    /// wait behind them.
    /// </summary>
    private IEnumerator OnResBankrupt(object packet)
    {
        MPSC_BANKRUPT pck = packet as MPSC_BANKRUPT;
        Debug.Log("OnResBankrupt dwBankruptSeatMark:" + pck.dwBankruptSeatMark);
        PopupManager.Instance.ShowBankup();
        PopupManager.Instance.ShowOffer();
        yield return new WaitForSeconds(2f);
        this.NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// bType 4 carries the jackpot amount: it refreshes the top menu and stored value, and shows
    /// the jackpot guide only the first time.
    /// </summary>
    private IEnumerator OnResRStatusInfo(object packet)
    {
        MPSC_R_STATUS_INFO pck = packet as MPSC_R_STATUS_INFO;
        if (pck.bType == 4)
        {
            AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().OnJackpotRenew(pck.n64Data);
            if (!this.isJackpotGuideShow)
            {
                PopupManager.Instance.initJackpotGuide(1, StringPack.STRING_JACKPOT_GUIDE, 0L, 0L, null);
                this.isJackpotGuideShow = true;
            }
            this.JackpotMoney = pck.n64Data;
        }
        this.NetworkLock = false;
        yield break;
    }

    public long JackpotMoney
    {
        get
        {
            return this.jackpotMoney;
        }
        set
        {
            this.jackpotMoney = value;
        }
    }

    /// <summary>
    /// Lets a waiting spinContinue proceed; this handler does not release networkLock.
    /// </summary>
    private IEnumerator OnStageClear(object packet)
    {
        this.isStageClear = true;
        yield break;
    }

    /// <summary>
    /// Shows the free-spin run summary with the used count, then resets that count for the next
    /// run.
    /// </summary>
    private IEnumerator OnExtraGameResult(object packet)
    {
        MPSC_SL66_EXTRAGAME_RESULT pck = packet as MPSC_SL66_EXTRAGAME_RESULT;
        this.objManager.showFreeSpinResult(this.bFreeSpinedCount, pck.n64TotalEarnMoney, new ObjectCallBack(this.freeSpinResultClose));
        this.bFreeSpinedCount = 0;

        this.NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Closing the free-spin summary: checks once whether the player's level still meets this
    /// game's open level; if not, a popup sends them to the lobby, otherwise the achievement chain
    /// continues.
    /// </summary>
    public void freeSpinResultClose()
    {

        // The first entry matching the current game type decides; the loop stops there whether or
        // not the level passes.
        if (!this.isLockCheck)
        {
            foreach (JSONNode objUserLevel in N_GData.instance.gameOpenConditionByUserLv)
            {
                if (objUserLevel["gameType"].AsInt == LobbyManager.Instance.bGameType)
                {
                    if (GlobalData.g_bLevel < objUserLevel["usrLv"].AsInt)
                    {
                        this.msgPop = PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.STRING_EVENT_OUT_MSG, objUserLevel["usrLv"].Value), new OnCBEvent(this.onEventOutMsgClose), false);
                        // Returns without continuing the achievement chain and leaves isLockCheck
                        // false; the popup's close handler leaves the scene.
                        return;
                    }
                    break;
                }
            }
            this.isLockCheck = true;
        }
        N_AchieveManager.Instance.popNextAchieve();
    }

    /// <summary>
    /// Closes the level popup, returns to the lobby and stops this object's coroutines.
    /// </summary>
    public void onEventOutMsgClose()
    {
        Destroy(this.msgPop);
        NetworkManager.instance.OnGotoCasinoLobby();
        base.StopAllCoroutines();
    }

    /// <summary>
    /// Runs when the achievement manager has no more to show: unlocks bet lists and sets End, then
    /// does at most one of three things in order: show another achievement, replay a held payment,
    /// or show the last win and continue spinning.
    /// </summary>
    public void OnAllAhieveOut()
    {
        this.objManager.setBetListLock();
        this.objManager.setAutoSpinListLabel();
        this.gameStatus = eSLGameStatus.End;
        if (N_AchieveManager.Instance.achieveCnt > 0)
        {
            N_AchieveManager.Instance.popNextAchieve();
            return;
        }
        if (this.paymentPacket != null)
        {
            this.callOnePacketHandle(this.paymentPacket);
            return;
        }
        this.winChipValue = this.resultGainMoney;
        this.winchipUpdater.setLabelLongWithOrigin(this.resultGainMoney);
        this.spinContinue();
    }
    /// <summary>
    /// Packets the achievement manager does not handle itself are run through the handler table at
    /// once.
    /// </summary>
    public void OnUnHandleAhieveOut(object pck)
    {
        this.callOnePacketHandle(pck);
    }
}
