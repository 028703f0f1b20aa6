/*
 * Runs one slot-table scene. It takes server packets, dispatches them one per frame to coroutine
 * handlers looked up by packet type, and turns spin requests into outgoing select packets.
 * Incoming packets go through OnPacket or OnQuickPacket into queues. Update drains the quick queue
 * before the normal one, and only while NetworkLock is off. A spin goes from spin to
 * sendSpinPacket, then the send queue, the result handler and onSpinEnd, then the achievement
 * manager's callbacks, which end in spinContinue choosing the next spin from respin, free-spin,
 * bonus or auto-spin state. Social points, payments and bankruptcy packets are parked in fields
 * and replayed once the round has settled.
 */
using Holoville.HOTween;
using JsonFx.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
/// <summary>
/// Holds the client-side state of a spin round and the handlers for the table's packets; needs
/// sibling FSBSlotObjManager and scene-wide FSBUserManager2, FSBRillManager and N_SoundPlayer
/// objects, found in Awake.
/// </summary>
public class FSBSlotManager : MonoBehaviour
{
    /// <summary>
    /// Maps a packet's runtime type to its handler; a packet whose exact type is not a key is
    /// dropped (Update logs it, other dispatchers ignore it silently).
    /// </summary>
    private Dictionary<Type, PacketHandler> handlerTable;

    /// <summary>
    /// Static so the sound player found by the last Awake is shared by every click handler without
    /// a lookup.
    /// </summary>
    public static N_SoundPlayer sndPlayer = null;
    /// <summary>
    /// Gates Update's dispatch of both incoming queues; handlers clear it when they finish.
    /// </summary>
    private bool networkLock;

    private FSBSlotObjManager objManager;
    /// <summary>
    /// Initial capacity 64 only presizes the queue; it still grows as packets arrive. Locked on
    /// every access because producers and Update both touch it.
    /// </summary>
    private Queue<object> packetQueue = new Queue<object>(0x40);
    /// <summary>
    /// Drained before packetQueue each frame; when a quick packet is dispatched, Update returns, so
    /// normal packets wait a frame.
    /// </summary>
    private Queue<object> quickPacketQueue = new Queue<object>(0x40);
    private Queue<object> achieveQueue = new Queue<object>(0x40);

    private FSBUserManager2 userInfoManager;
    public FSBRillManager rillManager;

    public N_UITKTextNumUpdater winchipUpdater;
    public N_UITKTextNumUpdater totalWinchipUpdater;

    PanelTopUIMenu scrTopMenu;

    public GameObject nguiTopAnchor;

    public MPSC_SL_OPTION_INFO slotOptionInfo;
    private eSLGameStatus gameStatus;
    private int changeAccountNum = 0;

    public uint dwTableActionID;
    /// <summary>
    /// A value of -1 means "no social round yet"; the next point-time packet adopts its own index.
    /// OnResTableInfo and socialResultPopClose set -1.
    /// </summary>
    int nSocialIndex = 0;

    /// <summary>
    /// Backing store for bFreeSpin_Count; write through the property so the object manager's
    /// counter stays in step.
    /// </summary>
    private byte _bFreeSpin_Count;
    private byte _bReSpin_Count;


    /// <summary>
    /// The mode of the current spin. spinContinue changes it on mode entry, and sendSpinPacket
    /// branches on it to build the request.
    /// </summary>
    public eSpin _espin = eSpin.Normal;
    /// <summary>
    /// Bet tab index at the last start or normal spin. Index 0 suppresses the store popup when the
    /// balance is short.
    /// </summary>
    private int sentBetIndex = 0;
    /// <summary>
    /// Cleared by each result and set by a stage-clear packet or game start; spinContinue will not
    /// start a new round while it is false.
    /// </summary>
    private bool _isStageClear = false;

    public byte bBonusStep;


    private byte bBonus;

    private bool isInited;
    public int bonusCount;
    /// <summary>
    /// Backing store for nowAutoSpinCnt, whose setter also refreshes autoSpinCntTxt.
    /// </summary>
    private int _nowAutoSpinCnt;
    public tk2dTextMesh autoSpinCntTxt;

    private GameObject spinTimeMsgToast;

    public Transform choiceBGOut;
    public Transform choiceBGIn;

    private bool isAutoSpin = false;
    /// <summary>
    /// Indexed by selectBonus (the free-spin type), so valid types are 0 to 6; for example type 2
    /// shows "X3, X5, X8".
    /// </summary>
    private string[] multipleText = new string[] { "X0, X0, X0", "X2, X3, X5", "X3, X5, X8", "X5, X8, X10", "X8, X10, X15", "X10, X15, X30", "X15, X30, X50" };
    /// <summary>
    /// Counts free spins sent in the current run, shown in the free-spin summary and reset when
    /// that summary opens.
    /// </summary>
    private byte bFreeSpinedCount;
    private byte bReSpinedCount;
    /// <summary>
    /// True from the moment a select request is queued until onSpinEnd, so spin() cannot queue a
    /// second request meanwhile.
    /// </summary>
    public bool isSpined = false;
    /// <summary>
    /// Per-line bet for the next request; set by every caller just before spin().
    /// </summary>
    private long spinBetMoney = 0;
    public int selectBonus = 0;
    public GameObject WildViewObj;
    public tk2dTextMesh multipleView;
    public Transform scatterCount;
    public tk2dTextMesh bonusGameCnt;
    /// <summary>
    /// Free spins awarded by an extra-game packet and not yet announced. While it is non-zero,
    /// result packets do not overwrite the free-spin count.
    /// </summary>
    private byte freeSpinGet = 0;
    public bool isBonusGameResult = false;
    /// <summary>
    /// Enabled by a start-game packet and disabled on disconnect; queued outgoing packets wait in
    /// sendPacketQueue until it is true.
    /// </summary>
    private bool isCanSendPacket = false;
    /// <summary>
    /// Outgoing packets, sent at most one per frame by Update.
    /// </summary>
    private Queue<HS_PK_HEADER> sendPacketQueue = new Queue<HS_PK_HEADER>(0x40);
    /// <summary>
    /// A point-time packet for a social index other than the current one, kept until the current
    /// social round closes.
    /// </summary>
    private MPSC_SL83_POINT_TIME pointTimePck;
    /// <summary>
    /// Social info that arrived mid-round or for another index, replayed when the round ends or a
    /// matching point-time packet comes.
    /// </summary>
    private MPSC_SL83_SOCIAL_INFO socialPointPrePck;
    /// <summary>
    /// Point payment held back until gameStatus is End, no achievements are queued and the UI is
    /// not switching modes.
    /// </summary>
    private object paymentPacket;

    /// <summary>
    /// Bet chip list from the table info; the jackpot guide reads its first four entries.
    /// </summary>
    private long[] n64BetChip;

    /// <summary>
    /// Win of the last result, added to the total-win label once all achievements have been shown.
    /// </summary>
    private long resultGainMoney;
    private byte bWinningMode;
    /// <summary>
    /// Starts true; false between sending a select request and its result, so a start-game packet
    /// arriving in between triggers a reconnect.
    /// </summary>
    private bool isResultRecived = true;
    public long lastBetMoney = 0;
    public GameObject stopBt;
    public GameObject skipBt;
    /// <summary>
    /// Seconds left for a saved point-time packet, counted down once per second by timerMinus.
    /// </summary>
    private ushort wTimeForSocial;

    /// <summary>
    /// Bankruptcy packet held by OnPacket and handled by spinContinue between rounds, not mid-spin.
    /// </summary>
    private object bankrupPck;

    private bool isJackpotGuideShow = false;
    private long jackpotMoney = 0;

    public FSBBonusGame bonusGame;
    private GameObject msgPop;
    /// <summary>
    /// Set once the level check in resultClose or freeSpinResultClose passes, so that check runs
    /// only until it succeeds once.
    /// </summary>
    private bool isLockCheck = false;

    private long bonusResult = 0;
    private byte bonusFreeSpin = 0;

    /// <summary>
    /// Static so the tutorial arrow is shown at most once until a free-spin run clears it.
    /// </summary>
    public static bool isTutorialActived = false;
    public GameObject tutoBetArrowObj;
    public FSBSlotManager()
    {
    }

    /// <summary>
    /// Builds the dispatch table once; the null check makes a second call a no-op. Each handler
    /// returns an IEnumerator and is started as a coroutine.
    /// </summary>
    private void InitHandlerTable()
    {
        if (this.handlerTable != null)
        {
            return;
        }
        this.handlerTable = new Dictionary<Type, PacketHandler>();
        this.handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT), new PacketHandler(this.OnResChangeAccount));
        this.handlerTable.Add(typeof(MPSC_SL83_START_GAME), new PacketHandler(this.OnStartGame));
        this.handlerTable.Add(typeof(MPSC_SL83_TABLE_INFO), new PacketHandler(this.OnResTableInfo));
        this.handlerTable.Add(typeof(MPSC_SC_BETTING_CHIPS), new PacketHandler(this.OnResBettingChips));
        this.handlerTable.Add(typeof(MPSC_SL83_RESULT_INFO), new PacketHandler(this.OnResResultInfo));
        this.handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES), new PacketHandler(this.OnCloseInfo));
        this.handlerTable.Add(typeof(MPSC_BANKRUPT), new PacketHandler(this.OnResBankrupt));
        this.handlerTable.Add(typeof(MPSC_R_STATUS_INFO), new PacketHandler(this.OnResRStatusInfo));
        this.handlerTable.Add(typeof(MPSC_STAGE_CLEAR), new PacketHandler(this.OnStageClear));
        this.handlerTable.Add(typeof(MPSC_SL83_POINT_TIME), new PacketHandler(this.OnPointTime));
        this.handlerTable.Add(typeof(MPSC_SEAT_INFO), new PacketHandler(this.OnResSeatInfo));
        this.handlerTable.Add(typeof(MPSC_SEAT_DOWN3), new PacketHandler(this.OnResSitDown));
        this.handlerTable.Add(typeof(MPSC_SL83_SOCIAL_INFO), new PacketHandler(this.OnSocialInfo));
        this.handlerTable.Add(typeof(MPBT_MSG), new PacketHandler(this.OnSysMsg));
        this.handlerTable.Add(typeof(MPSC_SL83_POINT_PAYMENT), new PacketHandler(this.OnPointPayment));
        this.handlerTable.Add(typeof(MPSC_SL83_EXTRAGAME_RESULT), new PacketHandler(this.OnExtraGameResult));
        this.handlerTable.Add(typeof(MPSC_SL83_BONUS_RESULT), new PacketHandler(this.OnBonusGameResult));
        this.handlerTable.Add(typeof(MPSC_SL83_BONUS_CHECK), new PacketHandler(this.OnBonusGameCheckResult));
        this.handlerTable.Add(typeof(MPSC_QUEST_COMPLETE), new PacketHandler(this.OnResQuestComplete));
        this.handlerTable.Add(typeof(MPSC_SL_OPTION_INFO), new PacketHandler(this.OnUserLevelLimit));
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
    /// Caches the user number and the managers the rest of the class uses; runs before Start, so
    /// the references exist when the handler table is built.
    /// </summary>
    private void Awake()
    {
        GlobalData.g_iMyUserNo = DataHelper.Instance().Find<UserNo>().userNo;
        this.objManager = base.GetComponent<FSBSlotObjManager>();
        this.userInfoManager = FindObjectOfType<FSBUserManager2>();
        this.rillManager = FindObjectOfType<FSBRillManager>();
        FSBSlotManager.sndPlayer = FindObjectOfType<N_SoundPlayer>();
        if (!N_Utils.is4x3Resolution())
        {
        }
    }

    /// <summary>
    /// Restores normal time scale, registers this scene object, builds the handler table, wires the
    /// achievement callbacks that drive spinContinue, and moves the shared top menu under this
    /// scene's anchor.
    /// </summary>
    private void Start()
    {
        Time.timeScale = 1f;
        AudioManager.Instance.SetBGM(3, false);

        SceneManager.Instance.SetSceneObject(base.gameObject);
        this.InitHandlerTable();

        N_AchieveManager.Instance.initAchieveManager();
        N_AchieveManager.Instance.achieveAllOutCallBack = new N_AchieveManager.AchieveAllOutCallBack(this.OnAllAhieveOut);
        N_AchieveManager.Instance.unHandleAchieveOutCallBack = new N_AchieveManager.UnHandleAchieveOutCallback(this.OnUnHandleAhieveOut);
        // -1 is Unity's never-sleep value, so the screen stays on during long auto-spin runs.
        Screen.sleepTimeout = -1;

        AssignManager.Instance.goPanelTopMenu.transform.parent = this.nguiTopAnchor.transform;
        scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
        scrTopMenu.Init(gameObject);

        PopupManager.Instance.ClearLoading();
    }

    /// <summary>
    /// Stores the level-based limits and refreshes the bet list locks and auto-spin labels, which
    /// depend on them.
    /// </summary>
    private IEnumerator OnUserLevelLimit(object packet)
    {
        Debug.LogWarning("OnUserLevelLimit");
        this.slotOptionInfo = packet as MPSC_SL_OPTION_INFO;
        this.objManager.setBetListLock();
        this.objManager.setAutoSpinListLabel();
        yield break;
    }

    /// <summary>
    /// The packet carries deltas: both account totals are increased by its amounts, not replaced,
    /// before the top menu is refreshed.
    /// </summary>
    private IEnumerator OnResChangeAccount(object packet)
    {

        MPSC_CHANGE_ACCOUNT pck = packet as MPSC_CHANGE_ACCOUNT;
        GlobalData.userTotalAccount += pck.n64DBAccount ;
        GlobalData.userTotalPlayingAccount += pck.n64InplayMoney ;

        GlobalData.updateTopMenuMoney();

        Debug.Log(this.changeAccountNum++ + " OnResChangeAccount " + pck.n64DBAccount + " " + pck.n64InplayMoney);
        this.NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Setting the count also copies it to objManager.freeSpinCnt, so the displayed counter follows
    /// every change.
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
     /// Same pattern as bFreeSpin_Count: the setter mirrors the value into objManager.reSpinCnt.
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
    /// On the first start packet it restores the saved round (free spins, free-spin type, bonus
    /// count, bet) and resumes play; later start packets, as after a reconnect, only re-enable
    /// sending.
    /// </summary>
    private IEnumerator OnStartGame(object packet)
    {
        MPSC_SL83_START_GAME pck = packet as MPSC_SL83_START_GAME;


        // A second start packet while a result is still outstanding means the request may be lost,
        // so the game reconnects.
        if (!this.isResultRecived && isInited)
        {
            NetworkManager.instance.tryConnectToNowGame(true);
        }

        isCanSendPacket = true;
        if (isInited)
        {

            // Already set up: only sending is resumed, and the UI state is kept as it is.
            yield break;
        }

        isInited = true;

        this.dwTableActionID = pck.dwTableActionID;
        this.bFreeSpin_Count = pck.bFreeSpinCnt;

        selectBonus = pck.bFreeSpinType;
        if (selectBonus > 0)
        {
            WildViewObj.SetActive(true);
            // selectBonus indexes multipleText; a type outside 0 to 6 would throw here.
            multipleView.text = multipleText[selectBonus];
        }
        else
        {
            WildViewObj.SetActive(false);
        }

        bonusCount = pck.bBonusCount;
        BonusUIShowAnim(bonusCount);
        
        Debug.LogWarning("OnStartGame selectBonus " + pck.bFreeSpinType);

        objManager.setBetChipCurrent(pck.dwBetMoney);
        sentBetIndex = objManager.betTabObjs.SelectedIndex;
        addUserTutoArrow();

        Debug.Log("OnStartGame bFreeSpin_Count " + bFreeSpin_Count);
        // Marked clear so the spinContinue below is not held by waitStageClear.
        isStageClear = true;
        if (this.bFreeSpin_Count > 0.0)
        {
            this.spinContinue();
        }
        else
        {
            Debug.Log("OnStartGame pck.bBonus " + pck.bBonusCount + "    rillManager.isBonusGame " + rillManager.isBonusGame);
            // A pending bonus with no free spins puts the reels into bonus mode before continuing.
            if (pck.bBonusCount > 0.0)
            {
                rillManager.isBonusGame = true;
            }
            this.spinContinue();
        }
        this.NetworkLock = false;
    }

    /// <summary>
    /// Polls once per frame until a stage-clear packet sets isStageClear, then resumes the spin
    /// loop.
    /// </summary>
    private IEnumerator waitStageClear()
    {
        while (!isStageClear)
        {
            yield return 0;
        }

        this.spinContinue();
    }

    /// <summary>
    /// Fixed 4-second pause before the spin, used after announcing newly won free spins.
    /// </summary>
    private IEnumerator spinInterval()
    {
        yield return new WaitForSeconds(4f);
        spinBetMoney = objManager.getBetChip();
        this.spin();
    }

    /// <summary>
    /// Spins at once with the currently selected bet, skipping the mode and button checks of
    /// spinClick.
    /// </summary>
    public void spinDirect()
    {
        spinBetMoney = objManager.getBetChip();
        this.spin();
    }

    /// <summary>
    /// Decides what follows a finished round, in priority order: active bonus (stop), pending bonus
    /// (scatter spin), unfinished stage (wait), pending bankruptcy, respins, free spins, then
    /// normal play. On entering respin, free-spin or normal mode it only switches mode and UI and
    /// returns without spinning. The spin in that mode comes on a later call, once _espin already
    /// matches.
    /// </summary>
    private void spinContinue()
    {
        Debug.Log("spinContinue ");
        if (rillManager.isBonusActived)
        {
            return;
        }

        // Bonuses only start after free spins are used up; the mode falls back to Normal so the
        // next normal spin does not reuse the free-spin path.
        if (bonusCount > 0 && bFreeSpin_Count <= 0)
        {
            Debug.LogWarning("bonusCount ~~~~~~  : " + bonusCount + "|||   freespin 0000   : " + bFreeSpin_Count);
            rillManager.isBonusGame = true;
            _espin = eSpin.Normal;
        }
        if (this.rillManager.isBonusGame)
        {
            this.rillManager.showScatterSpin();
            return;
        }
        this.objManager.autoSpinBts[0].GetComponent<BoxCollider>().enabled = true;
        this.objManager.betBt.GetComponent<BoxCollider>().enabled = true;
   
        if (!isStageClear)
        {
            StartCoroutine(waitStageClear());
            return;
        }
        // Handled here so the bankruptcy popups appear between rounds; the field is cleared so the
        // packet runs once.
        if (bankrupPck != null)
        {
            callOnePacketHandle(bankrupPck);
            bankrupPck = null;
        }

        if (this.bReSpin_Count > 0)
        {
            this.objManager.closeTabs();
            this.objManager.betBt.SetActive(false);

            if (this._espin != eSpin.ReSpin)
            {
                this._espin = eSpin.ReSpin;
                this.objManager.showRespinMode();
            }
            else
            {
                spinBetMoney = objManager.getBetChip();
                this.spin();
            }
        }
        else if (this.bFreeSpin_Count > 0)
        {

            isTutorialActived = false;
            if (tutoBetArrowObj != null)
            {
                tutoBetArrowObj.SetActive(false);
            }    

            this.objManager.closeTabs();
            this.objManager.betBt.SetActive(false);

            if (this._espin != eSpin.FreeSpin)
            {
                this._espin = eSpin.FreeSpin;
                this.objManager.changeToUIMode(true, this.bFreeSpin_Count);
            }
            else if (freeSpinGet > 0)
            {
                StartCoroutine(showScatterInterval());
            }
            else
            {
                spinBetMoney = objManager.getBetChip();
                this.spin();
            }
        }
        else
        {
            addUserTutoArrow();
            objManager.setSpinBt(0);
            if (this._espin != eSpin.Normal)
            {
                this._espin = eSpin.Normal;
                this.objManager.changeToUIMode(false, 0);
            }
            else
            {
                this.checkAutoSpin();
            }
        }


        // Any mode but free spin resets the line bet labels to their -1 default.
        if (_espin != eSpin.FreeSpin)
        {
            objManager.setLineBetLabels(-1);
        }
    }


    /// <summary>
    /// Waits a frame, shows the award, then schedules the spin. freeSpinGet is reset right away, so
    /// result packets during the 4-second wait update the count again.
    /// </summary>
    private IEnumerator showScatterInterval()
    {
        yield return 0;
       objManager.showYouHaveFreeSpin(freeSpinGet); 
        StartCoroutine(spinInterval());

        freeSpinGet = 0;
    }

    /// <summary>
    /// Auto-spin decrements before spinning and switches off after the spin that brings the count
    /// to 0. From 2, for example, it spins at 1 and again at 0, then turns auto-spin off.
    /// </summary>
    public void checkAutoSpin()
    {
        if (this.isAutoSpin)
        {
            nowAutoSpinCnt--;
            spinBetMoney = objManager.getBetChip();
            this.spin();
            if (nowAutoSpinCnt <= 0)
            {
                this.setAutoSpin(false, 0);
            }
        }
        else
        {
            this.objManager.betBt.SetActive(true);
        }
    }

    public void showAutoSpinList()
    {
        FSBSlotManager.sndPlayer.playSound(0);
        this.objManager.autoSpinList.SetActive(true);
    }

    /// <summary>
    /// The item name encodes the index: "autoSpin3" becomes 3, which selects autoSpinCnts[3]. A
    /// name without a number would make int.Parse throw.
    /// </summary>
    public void selectAutoSpin(tk2dUIItem p_item)
    {
        int index2 = int.Parse(p_item.name.Replace("autoSpin", string.Empty));
        this.setAutoSpin(true, this.objManager.autoSpinCnts[index2]);
        this.objManager.autoSpinList.SetActive(false);
    }

    /// <summary>
    /// Enabling while the round is over and no free spins remain spins at once and counts that
    /// spin. With 10 spins chosen, the label reads 9 after the first. Disabling zeroes the count
    /// and resets the button.
    /// </summary>
    private void setAutoSpin(bool p_isAuto, int p_autoSpinCnt = 0)
    {
        if (p_isAuto)
        {
            this.isAutoSpin = true;
            this.objManager.setAutoSpin(1);
            nowAutoSpinCnt = p_autoSpinCnt;
            if (this.gameStatus == eSLGameStatus.End && this.bFreeSpin_Count == 0)
            {
                this.objManager.betBt.SetActive(false);
                nowAutoSpinCnt--;
                spinBetMoney = objManager.getBetChip();
                this.spin();
                if (nowAutoSpinCnt <= 0)
                {
                    this.setAutoSpin(false, 0);
                }
            }
        }
        else
        {
            nowAutoSpinCnt = 0;
            this.objManager.setAutoSpin(0);
            this.isAutoSpin = false;
        }
    }

    public void autoSpinOff()
    {
        FSBSlotManager.sndPlayer.playSound(0);
        this.setAutoSpin(false, 0);
    }

    /// <summary>
    /// Every assignment also refreshes the on-screen counter.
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
    /// Clears the win label and marks the status Spin even when a spin is already running; only the
    /// request is skipped while isSpined is true.
    /// </summary>
    public void spin()
    {
        winchipUpdater.setLabelLongWithOrigin(0);

        this.gameStatus = eSLGameStatus.Spin;
        if (this.isSpined)
        {
            return;
        }
        StartCoroutine(this.sendSpinPacket());
     
    }

    private void OnDestroy()
    {
        if (this.spinTimeMsgToast != null)
        {
            Destroy(this.spinTimeMsgToast);
        }
    }



    /// <summary>
    /// Started by name, so StopCoroutine("spinTimeCheck") can cancel it. If no result arrives
    /// within 10 seconds, it shows a network-check toast.
    /// </summary>
    private IEnumerator spinTimeCheck()
    {
        if (this.spinTimeMsgToast != null)
        {
            Destroy(this.spinTimeMsgToast);
        }
        yield return new WaitForSeconds(10f);
        this.spinTimeMsgToast = PopupManager.Instance.showToastMsg(StringPack.STRING_CHECK_NET_CONDITION, 10000f, 0x3e8);
    }

    /// <summary>
    /// Stops any earlier timer first, so only one countdown runs per request.
    /// </summary>
    public void startSpinTimeToast()
    {
        this.stopSpinTimeToast();
        base.StartCoroutine("spinTimeCheck");
    }

    /// <summary>
    /// Called when a result arrives or a spin is refused; an already visible toast is told to fade
    /// instead of being destroyed.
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
    /// Slides the bonus counter in when the count is positive and the panel is not yet in place. If
    /// the panel is already in, it updates the text and slides out at zero. While a tween is
    /// running, the panel is at neither position, so a positive count starts the slide in again.
    /// </summary>
    public void BonusUIShowAnim(int p_cnt)
    {   
        if (scatterCount.localPosition != choiceBGIn.localPosition)
        {

            if (p_cnt > 0)
            {
                bonusGameCnt.text = p_cnt.ToString(); 
                HotweenAnimation.MoveTo(scatterCount, choiceBGIn.localPosition, 0f, 1f, (EaseType)31, null);
            }
            else if (p_cnt <= 0)
            {
                bonusGameCnt.text = p_cnt.ToString();
            }
        }
        else
        {
            bonusGameCnt.text = p_cnt.ToString();
            if (p_cnt <= 0)
            {
                this.BonusUIHideAnim();
            }
        }
    }

    /// <summary>
    /// Tweens the bonus counter back to the out position over one second.
    /// </summary>
    public void BonusUIHideAnim()
    {
        {
            HotweenAnimation.MoveTo(scatterCount, choiceBGOut.localPosition, 0f, 1f, (EaseType)31, null);
        }
    }
    
    /// <summary>
    /// Builds the select request for the current mode, applies the local side effects (balance,
    /// points, free-spin count, sound) and queues the packet. The mode's settings are applied
    /// before the reels roll and the request is queued.
    /// </summary>
    public IEnumerator sendSpinPacket()
    {
        
        if (N_GData.instance.isGameQuiting)
        {
            yield break;
        }
        MPCS_SL83_SELECT_REQ selectResPck = new MPCS_SL83_SELECT_REQ();
        selectResPck.HWord = FPPacketSL83.HPD_SL83;
        selectResPck.LWord = FPPacketSL83.MPCS_SL83_SELECT_REQ_TAG;
        Debug.Log("MPCS_SL83_SELECT_REQ sendSpinPacket ");

        this.startSpinTimeToast();
        PopupManager.Instance.hideJackpotGuide();
        long currentGameMoney = GlobalData.g_lGameMoney;
        switch (this._espin)
        {
            case eSpin.Normal:
                objManager.setLineBetLabels(spinBetMoney);
                deleteTutoArrow();

                objManager.setSpinBt(1);
                WildViewObj.SetActive(false);
                sentBetIndex = objManager.betTabObjs.SelectedIndex;
                selectResPck.dwBetMoney = (uint)spinBetMoney;
                selectResPck.bActionType = 0;
                selectResPck.bFreeSpinSet = (byte)selectBonus;
                lastBetMoney = spinBetMoney;
                // Total stake is per-line bet times selected lines. A bet of 100 on 25 lines takes
                // 2500; with a balance of 2000 the result is -500 and the spin is refused.
                currentGameMoney -= spinBetMoney * objManager.getSelectedLine();

                if (currentGameMoney < 0)
                {
                    Debug.LogWarning("Error not Money");
                    this.stopSpinTimeToast();
                    // On the lowest bet tab, no store popup is shown; the spin is just cancelled.
                    if (sentBetIndex != 0)
                    {
                        PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_STORE_GETCHIP, new OnCBEvent(PopupManager.Instance.ShowStore), false);
                    }

                    // Puts the round back to idle and stops auto-spin, so the player can change
                    // the bet.
                    this.gameStatus = eSLGameStatus.End;
                    this.nowAutoSpinCnt = 0;
                    this.objManager.setSpinBt(0);
                    this.objManager.betBt.SetActive(true);
                    this.isAutoSpin = false;
                    yield break;
                }
                objManager.lastBetIndex = objManager.findBetIndex(lastBetMoney);
                GlobalData.g_lFPPoint += spinBetMoney * objManager.getSelectedLine();
                AssignManager.Instance.gameLVTopUI.gamePoint += spinBetMoney * objManager.getSelectedLine();
                scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();

                Debug.Log("spinBetMoney " + spinBetMoney);
                GlobalData.SetUserGameMoney(currentGameMoney);
                                
                sndPlayer.playBGM(16);

                break;
            case eSpin.FreeSpin:

                // In free-spin mode with no spins left, the client and server disagree, so the
                // game reconnects instead of sending.
                if (bFreeSpin_Count == 0)
                {
                    Debug.LogWarning("---------->>>>>   bFreeSpin_Count" + bFreeSpin_Count);
                    NetworkManager.instance.tryConnectToNowGame(true);
                    yield break;
                }
                WildViewObj.SetActive(true);
                multipleView.text = multipleText[selectBonus];
                this.bFreeSpinedCount++;
                if (bFreeSpin_Count > 0)
                {
                    bFreeSpin_Count--;
                }
                objManager.setSpinBt(5);

                // Free spins are sent at the current bet chip, and no balance is taken.
                selectResPck.dwBetMoney = (uint)objManager.getBetChip();
                selectResPck.bActionType = 1;
                selectResPck.bFreeSpinSet = (byte)selectBonus;
                Debug.Log("selectResPck.bFreeSpinSet " + selectBonus);
                lastBetMoney = spinBetMoney;
                sndPlayer.playBGM(17);
                break;
        }
        rillManager.startRoll();
        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(GlobalData.g_lTotAccount, 0.5f);

        selectResPck.dwTableActionID = this.dwTableActionID;
        selectResPck.wKeyIndex = 0;
        selectResPck.bRelay = 0;
        selectResPck.bPacketType = 0;

        // Queued rather than sent directly; Update sends it only once isCanSendPacket is true.
        this.addSendPackQueue(selectResPck);
        this.isResultRecived = false;

        this.isSpined = true;
        yield return 0;
    }

    public void spinClick()
    {
        if (this.isAutoSpin)
        {
            return;
        }

        if (this._espin != eSpin.Normal)
        {
            return;
        }
        this.objManager.betBt.SetActive(false);
        deleteTutoArrow();
        spinBetMoney = objManager.getBetChip();
        this.spin();
    }

    public void maxBetClick()
    {
        if (this.isAutoSpin)
        {
            return;
        }

        if (this._espin != eSpin.Normal)
        {
            return;
        }

        spinBetMoney = objManager.getMaxBetChip();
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

    public byte getFreespinGet()
    {
        return freeSpinGet;
    }



    /// <summary>
    /// Delays the next achievement popup by the given seconds.
    /// </summary>
    private IEnumerator popNextInterval(float p_time)
    {
        yield return new WaitForSeconds(p_time);
        N_AchieveManager.Instance.popNextAchieve();
    }

    /// <summary>
    /// Dispatches at most one packet from the given queue; an empty queue or a type with no handler
    /// does nothing.
    /// </summary>
    public void popPacketQueue(Queue<object> packetQueue)
    {
        lock (packetQueue)
        {
            object pck = packetQueue.Count> 0 ? packetQueue.Dequeue() : null;
            
            if (pck != null)
            {
                Type type = pck.GetType();
                if (this.handlerTable.ContainsKey(type))
                {
                    base.StartCoroutine(this.handlerTable[type](pck));
                }
            }
        }
    }
    /// <summary>
    /// Runs the matching handler immediately, bypassing the queues and NetworkLock.
    /// </summary>
    public void callOnePacketHandle(object p_packet)
    {
        Type key = p_packet.GetType();
        if (this.handlerTable.ContainsKey(key))
        {
            base.StartCoroutine(this.handlerTable[key](p_packet));
        }
    }

    /// <summary>
    /// After an achievement: more queued achievements first, then a held payment, otherwise the
    /// round ends, held social info is replayed and play continues.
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

            if (socialPointPrePck != null)
            {
                base.StartCoroutine(handlerTable[typeof(MPSC_SL83_SOCIAL_INFO)](socialPointPrePck));
            }
            socialPointPrePck = null;
            spinContinue();
        }
    }


    /// <summary>
    /// Sorts incoming packets. Achievement and extra-game packets go to the achievement manager, a
    /// bankruptcy is parked for spinContinue, and everything else waits in packetQueue for Update.
    /// </summary>
    public void OnPacket(object pck)
    {
        Type type = pck.GetType();
        
        Debug.Log("OnPacket ####### "+type.ToString());
        if (typeof(MPSC_ACHIEVE_INFO) == type)
        {
            N_AchieveManager.Instance.addAchieve(pck);
        }
        else if (typeof(MPSC_SL83_EXTRAGAME_RESULT) == type)
        {
            MPSC_SL83_EXTRAGAME_RESULT excGameResultPck = pck as MPSC_SL83_EXTRAGAME_RESULT;
            Debug.Log("MPSC_SL83_EXTRAGAME_RESULT pck.bType " + excGameResultPck.bType);
            Debug.Log("MPSC_SL83_EXTRAGAME_RESULT pck.bType " + bFreeSpin_Count);
            Debug.Log("MPSC_SL83_EXTRAGAME_RESULT pck.bEarnFreeSpin " + excGameResultPck.bEarnFreeSpin);
            
            // Type 1 carries earned free spins; recording them here, before the achievement
            // manager shows the packet, keeps the coming result packet from overwriting the
            // free-spin count.
            if (excGameResultPck.bType == 1)
            {
                freeSpinGet = excGameResultPck.bEarnFreeSpin;
            }

            N_AchieveManager.Instance.addAchieve(pck);
        }
        else if (typeof(MPSC_BANKRUPT) == type)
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
    /// For packets that must jump ahead of packetQueue; they still wait for NetworkLock to be off.
    /// </summary>
    public void OnQuickPacket(object pck)
    {
        lock (quickPacketQueue)
        {
            quickPacketQueue.Enqueue(pck);
        }
    }

    /// <summary>
    /// Null packets are ignored, so callers can pass a result without checking it.
    /// </summary>
    public void addSendPackQueue(HS_PK_HEADER sendPck)
    {
        if (sendPck != null)
        {
            lock (sendPacketQueue)
            {
                this.sendPacketQueue.Enqueue(sendPck);
            }
        }
    }

    /// <summary>
    /// Sending stops, and queued packets stay until a start-game packet enables sending again.
    /// </summary>
    public void OnGameServerDisConnected()
    {
        N_GData.instance.isPreSceneLobby = false;

        this.isCanSendPacket = false;
        Debug.Log("OnGameServerDisConnected");
    }

    /// <summary>
    /// Each frame: pulls packets from the network manager, sends at most one queued packet, then,
    /// unless locked, dispatches one quick packet or else one normal packet.
    /// </summary>
    private void Update()
    {
        if (NetworkManager.instance)
        {
            NetworkManager.instance.PopPacket();
        }
        
        lock (sendPacketQueue)
        {
            if (this.isCanSendPacket)
            {
                HS_PK_HEADER packet = this.sendPacketQueue.Count > 0 ? sendPacketQueue.Dequeue() : null;

                if (packet != null)
                {
                    NetworkManager.SendPacketToGame(packet);
                }
            }
        }

        if (!NetworkLock)
        {
            lock (quickPacketQueue)
            {
                object pck = quickPacketQueue.Count > 0 ? quickPacketQueue.Dequeue() : null;

                if (pck != null)
                {
                    Type type = pck.GetType();
          
                    if (handlerTable.ContainsKey(type))
                    {
                        Debug.Log("Quick Packet Queue Deque! " + type.Name);
                        base.StartCoroutine(handlerTable[type](pck));
                    }
                    return;
                }
            }


            lock (packetQueue)
            {
                object pck = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;

                if (pck == null)
                {
                    return;
                }

                Type type = pck.GetType();
                if (this.handlerTable.ContainsKey(type))
                {
                    Debug.Log("Packet Queue Deque! " + type.Name);

                    base.StartCoroutine(this.handlerTable[type](pck));
                }
                else
                {
                    Debug.Log("Received Game Packet, but Not handled. " + pck.GetType().Name);
                }
            }
        }
    }

    /// <summary>
    /// Only positive wins show the coin effect; the total bet is passed along with the amount.
    /// </summary>
    public void showCointEffect(long p_gainMoney)
    {
        if (p_gainMoney <= 0L)
        {
            return;
        }
        CPopupManager.Instance.showEarnMoneyCoinEff(p_gainMoney, 0L, objManager.getTotalBet());
    }

    public void setEarnMoney()
    {
    }

    /// <summary>
    /// Counts wTimeForSocial down once per second until stopped by name in OnPointTime.
    /// </summary>
    private IEnumerator timerMinus()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            wTimeForSocial--;
        }
    }
    /// <summary>
    /// Tracks the social countdown. A packet for the current index shows its time (or the countdown
    /// of a saved packet with the same index) and replays held social info. A packet for another
    /// index is saved and counted down locally until the current social round closes.
    /// </summary>
    private IEnumerator OnPointTime(object packet)
    {
        MPSC_SL83_POINT_TIME pck = packet as MPSC_SL83_POINT_TIME;
        base.StopCoroutine("timerMinus");
        // -1 means no active social round, so this packet's index becomes the current one.
        if (nSocialIndex == -1)
        {
            nSocialIndex = pck.nSocialIndex;
        }

        if (nSocialIndex == pck.nSocialIndex)
        {
            if (pointTimePck != null && pointTimePck.nSocialIndex == pck.nSocialIndex)
            {
                objManager.socialTimer.setTimeText(wTimeForSocial);
                Debug.Log("set before time " + pck.nSocialIndex + " Time:" + wTimeForSocial);
            }
            else
            {
                objManager.socialTimer.setTimeText(pck.wTime);
                Debug.Log("set  time " + pck.nSocialIndex + " Time:" + pck.wTime);
            }

            if (this.socialPointPrePck != null)
            {
                base.StartCoroutine(this.handlerTable[typeof(MPSC_SL83_SOCIAL_INFO)](this.socialPointPrePck));
            }

            socialPointPrePck = null;
            // A saved packet for a different index keeps counting; otherwise the saved packet is
            // used up and dropped.
            if (pointTimePck != null && pointTimePck.nSocialIndex != pck.nSocialIndex)
                StartCoroutine("timerMinus");
            else
                pointTimePck = null;
        }
        else
        {
            pointTimePck = pck;
            base.StartCoroutine("timerMinus");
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
    /// Points apply only for the current social index and only between rounds; anything else is
    /// held in socialPointPrePck and replayed later.
    /// </summary>
    private IEnumerator OnSocialInfo(object packet)
    {

        MPSC_SL83_SOCIAL_INFO pck = packet as MPSC_SL83_SOCIAL_INFO;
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
    /// Only message type 6 is handled, showing an emoticon at the sender's seat; other types are
    /// ignored.
    /// </summary>
    private IEnumerator OnSysMsg(object packet)
    {

        MPBT_MSG pck = packet as MPBT_MSG;

        if (pck.bType == 6)
        {
            Debug.Log("Robin Emoticon ________________________________________ : " + pck.pMsg);
            userInfoManager.showEmoticon(pck.cSeat, pck.pMsg);
        }

        yield break;
    }

    public void OnClickEmoticon()
    {
        FSBSlotManager.sndPlayer.playSound(0);
        PopupManager.Instance.ShowEmoticon();
    }

    /// <summary>
    /// Zeros the table and user points, then sets nSocialIndex to -1. The saved point-time packet
    /// replayed next is then adopted as the new social round.
    /// </summary>
    public void socialResultPopClose()
    {
        objManager.setSocialPoint(0);

        long[] zeros = new long[6];
        userInfoManager.setUsersSoclaiPoint(zeros);
        nSocialIndex = -1;
        if (pointTimePck != null)
        {
            base.StartCoroutine(this.handlerTable[typeof(MPSC_SL83_POINT_TIME)](pointTimePck));
        }
        if (gameStatus == eSLGameStatus.End)
        {
            N_AchieveManager.Instance.popNextAchieve();
        }
    }
    /// <summary>
    /// Shows the social result only when the round is over, no achievement is queued and the UI is
    /// not switching. Otherwise it keeps the packet for popNextAchieveQueue or OnAllAhieveOut to
    /// replay.
    /// </summary>
    private IEnumerator OnPointPayment(object packet)
    {
        MPSC_SL83_POINT_PAYMENT pck = packet as MPSC_SL83_POINT_PAYMENT;
        if (gameStatus == eSLGameStatus.End && achieveQueue.Count == 0 && !objManager.isUIChanging)
        {
            paymentPacket = null;
            userInfoManager.showSocialResult(pck);
        }
        else
        {
            paymentPacket = packet;
        }
        this.networkLock = false;
        yield break;
    }

    /// <summary>
    /// Loads the table: account, bet chips, social time limit, seats and pay table. It then finds
    /// this user's seat, by user number, to set the in-play money, and ends with the round idle.
    /// </summary>
    private IEnumerator OnResTableInfo(object packet)
    {

        MPSC_SL83_TABLE_INFO pck = packet as MPSC_SL83_TABLE_INFO;
        GlobalData.userTotalAccount = pck.n64DBAccount;
        nSocialIndex = -1;
        Debug.Log("nSocialIndex OnResTableInfo " + nSocialIndex + " DBAccount = " + pck.n64DBAccount);
        n64BetChip = pck.n64BetChip;
        objManager.socialTimer.maxTimeValue = pck.wSocialLimitTime;

        objManager.setBetChips(pck.n64BetChip);
        userInfoManager.addUsersInfo(pck.rSeatData);

        AndroidManager.Instance.sendBuyPacket();

        objManager.paytableInfo = pck.rPayTable;
        
        // On a later table info it only waits one frame and then carries on; it does not return.
        if (isInited)
        {
            yield return 0;
        }

        if (GlobalData.g_bMySeat >= 0)
        {
            bool found = false;
            // The seat index is taken from where the user number appears in the array. If it is
            // missing, the seat is set to -1 and in-play money to 0.
            for (int i = 0; i < pck.rSeatData.Length; ++i)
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
        this.gameStatus = eSLGameStatus.End;
        NetworkLock = false;
    }


    private IEnumerator OnResBettingChips(object packet)
    {

        MPSC_SC_BETTING_CHIPS pck = packet as MPSC_SC_BETTING_CHIPS;
        objManager.setBetChips(pck.n64BetChip);
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Handles a spin result: stops the network toast, counts results for the level animation, and
    /// stores the free-spin type and win. It then either lets the reels play the result or, in spin
    /// mode 2, ends the spin at once.
    /// </summary>
    private IEnumerator OnResResultInfo(object packet)
    {
        this.stopSpinTimeToast();
        AssignManager.Instance.gameLVTopUI.gameResultCnt++;
        // The level animation plays every gameResultShowCnt results; with a value of 5, every
        // fifth result shows it and the counter resets.
        if (AssignManager.Instance.gameLVTopUI.gameResultCnt >= AssignManager.Instance.gameLVTopUI.gameResultShowCnt)
        {
            AssignManager.Instance.gameLVTopUI.showAni();
            AssignManager.Instance.gameLVTopUI.gameResultCnt = 0;
        }

        MPSC_SL83_RESULT_INFO pck = packet as MPSC_SL83_RESULT_INFO;

        selectBonus = pck.bFreeSpin_type;
        resultGainMoney = pck.n64GainMoney;

        // Cleared so the next round waits for a stage-clear packet in spinContinue.
        isStageClear = false;
        if (freeSpinGet == 0)
        {
            this.bFreeSpin_Count = pck.bFreeSpin_Count;
        }

        this.isResultRecived = true;
        if (pck.bSpinMode == 2.0)
        {
            this.onSpinEnd();
        }
        else
        {
            rillManager.setResult(pck);
        }

        this.dwTableActionID = pck.dwTableActionID;
        Debug.Log("pck.bFreeSpin_Count " + pck.bFreeSpin_Count + " pck.bFreeSpin_type " + pck.bFreeSpin_type);
        NetworkLock = false;
        yield break;
    }

    public void clickSkip()
    {
        this.skipBt.SetActive(false);
        rillManager.skip();
    }

    public void clickStopBt()
    {
        this.stopBt.SetActive(false);
        rillManager.rillStop();
    }

    /// <summary>
    /// Ends a spin after the reels stop: asks the time-bonus service once if no "timebonus" key is
    /// stored, updates level and exp UI, stops the music, frees isSpined and hands control to the
    /// achievement manager, whose callbacks continue the loop.
    /// </summary>
    public void onSpinEnd()
    {
        if (!PlayerPrefs.HasKey("timebonus"))
        {
            AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create()
                        .SetController("/TimeBonus")
                        .SetParam(el =>
                        {
                            // Without a user number or login token, the parameter callback returns
                            // false and adds no parameters.
                            if (GlobalData.g_iUSN == 0
                                || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
                            {
                                return false;
                            }
                            el
                            .AddURiParam(GlobalData.g_iUSN)
                            .AddURiParam(GlobalData.g_strLoginToken)
                            .AddURiParam(0)
                            ;
                            return true;
                        })
                        .SetCallback(
                            (result, text) => ApiTimeBonusCallback(result, text)
                        ));
        }

        AssignManager.Instance.gameLVTopUI.updateGage();
        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
        if (N_AchieveManager.Instance.isHasBigWin())
        {
            FSBSlotManager.sndPlayer.stopBGM();

        }
        else
        {
            FSBSlotManager.sndPlayer.stopBGMContinue();
        }
        this.isSpined = false;
        if (this._espin == eSpin.FreeSpin)
        {
            this.objManager.setSpinBt(5);
        }
        else
        {
            this.objManager.setSpinBt(1);
        }
        N_AchieveManager.Instance.totalBet = objManager.getTotalBet();
        N_AchieveManager.Instance.popNextAchieve();
    }

    /// <summary>
    /// On success it parses the JSON. For PROC_STAT "00" it registers the bonus type and remaining
    /// seconds, unless a "timebonus" key already exists. Other codes and unparsable text are
    /// ignored.
    /// </summary>
    private void ApiTimeBonusCallback(MGASClient.RESULT result, string text)
    {
        if (result == MGASClient.RESULT.SUCCESS)
        {
            string json = text;
            Debug.Log(string.Format("CBApiTimeBonusCollect => {0}", json));

            SimpleJSON.JSONNode root = SimpleJSON.JSON.Parse(json);

            if (root == null)
            {
                return;
            }

            Debug.Log("EQManager::ReceiveApi Node:" + root.ToString());

            switch (root["Result"]["PROC_STAT"].Value)
            {
                case "00":
                    if (PlayerPrefs.HasKey("timebonus"))
                    {
                        return;
                    }

                    int nBonusType = root["List"]["BONUS_TYPE"].AsInt;
                    int nBonusTime = root["List"]["REMAIN_SECOND"].AsInt;

                    GameManager.Instance.RegisterTimeBonus(nBonusType, nBonusTime);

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

    void FailedCBApiTimeBonus()
    {
        Debug.Log("FailedCBApiTimeBonusInfo");
    }
    /// <summary>
    /// The server closed the table: it records local and server totals, returns to the lobby and
    /// stops every coroutine on this object.
    /// </summary>
    private IEnumerator OnCloseInfo(object packet)
    {

        MPSC_CONNECT_CLOSE_RES pck = packet as MPSC_CONNECT_CLOSE_RES;
        GlobalData.tGAccountMoney = GlobalData.g_lTotAccount;
        GlobalData.tSTAccountMoney = pck.n64TotalAccount;
        GlobalData.updateTopMoneyWithServerTotal();
        NetworkManager.instance.OnGotoCasinoLobby();
        base.StopAllCoroutines();
        yield break;
    }

    /// <summary>
    /// Shows the bankrupt and offer popups, then keeps NetworkLock for two more seconds before
    /// clearing it.
    /// </summary>
    private IEnumerator OnResBankrupt(object packet)
    {
        MPSC_BANKRUPT pck = packet as MPSC_BANKRUPT;
        Debug.Log("OnResBankrupt dwBankruptSeatMark:" + pck.dwBankruptSeatMark);

        PopupManager.Instance.ShowBankup();
        PopupManager.Instance.ShowOffer();

        yield return new WaitForSeconds(2);
        this.NetworkLock = false;
    }
    /// <summary>
    /// Status type 4 is the jackpot amount. The first time it arrives it also builds the jackpot
    /// guide from the first four bet chips times 30, so a chip of 1000 gives 30000, with the fourth
    /// as the top entry.
    /// </summary>
    private IEnumerator OnResRStatusInfo(object packet)
    {
        MPSC_R_STATUS_INFO pck = packet as MPSC_R_STATUS_INFO;

        if (pck.bType == 4)
        {
            AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().OnJackpotRenew(pck.n64Data);
            if (!isJackpotGuideShow)
            {
                long[] tBetChips = new long[4];
                for (int i = 0; i < tBetChips.Length; i++)
                {
                    tBetChips[i] = n64BetChip[i] * 30;
                }
                PopupManager.Instance.initJackpotGuide(0, null, pck.n64Data, tBetChips[3], tBetChips);
                PopupManager.Instance.setJackPotGuideMyPos(objManager.betTabObjs.SelectedIndex);
                isJackpotGuideShow = true;
            }

            JackpotMoney = pck.n64Data;
        }
        this.NetworkLock = false;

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

    /// <summary>
    /// Releases the wait in spinContinue and waitStageClear.
    /// </summary>
    private IEnumerator OnStageClear(object packet)
    {
        isStageClear = true;
        yield break;
    }
    /// <summary>
    /// Type 1 ends or continues a free-spin run: with spins left play continues; otherwise a
    /// summary with the run's spin count and total win opens. Type 2 shows the coin effect only
    /// without a big win. Other types close at once.
    /// </summary>
    private IEnumerator OnExtraGameResult(object packet)
    {
        MPSC_SL83_EXTRAGAME_RESULT pck = packet as MPSC_SL83_EXTRAGAME_RESULT;
        Debug.Log("MPSC_SL83_EXTRAGAME_RESULT pck.bType "+ pck.bType);
        Debug.Log("MPSC_SL83_EXTRAGAME_RESULT pck.bType " + bFreeSpin_Count);
        Debug.Log("MPSC_SL83_EXTRAGAME_RESULT pck.bEarnFreeSpin "+pck.bEarnFreeSpin);
        if (pck.bType == 1)
        {
            if (bFreeSpin_Count > 0)
            {
                freeSpinResultClose();
            }
            else
            {
                objManager.showFreeSpinResult(this.bFreeSpinedCount, pck.n64TotalEarnMoney, new ObjectCallBack(this.freeSpinResultClose));
                this.bFreeSpinedCount = 0;
            }
        }
        else if (pck.bType == 2)
        {
            if (!N_AchieveManager.Instance.isHasBigWin())
            {
                Debug.Log("MPSC_SL83_EXTRAGAME_RESULT pck.bType aaaaaaaaaaaaaaa" + pck.bType);
            showCointEffect(pck.n64TotalEarnMoney);
            resultClose();
        }
        }
        else
        {
            resultClose();
        }
        this.NetworkLock = false;

        yield break;
    }

    public void onHideTopUI()
    {
        scrTopMenu.TopUIHide(true);
    }
    /// <summary>
    /// Passes the bonus game's result to the bonus game object and frees the dispatch lock.
    /// </summary>
    private IEnumerator OnBonusGameResult(object packet)
    {

        MPSC_SL83_BONUS_RESULT pck = packet as MPSC_SL83_BONUS_RESULT;
        bonusGame.setResult(pck);
        this.NetworkLock = false;
        yield break;
    }

    private IEnumerator OnBonusGameCheckResult(object packet)
    {

        MPSC_SL83_BONUS_CHECK pck = packet as MPSC_SL83_BONUS_CHECK;
        bonusGame.setBonusCheck(pck);
        this.NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Before the next achievement, it checks once whether the player's level meets this game
    /// type's requirement. If not, a popup opens whose close leaves for the lobby, and the
    /// achievement chain stops there.
    /// </summary>
    public void freeSpinResultClose()
    {
        if (!isLockCheck)
        {
            foreach (SimpleJSON.JSONNode item in N_GData.instance.gameOpenConditionByUserLv)
            {
                if (item["gameType"].AsInt == LobbyManager.Instance.bGameType)
                {
                    if (GlobalData.g_bLevel < item["usrLv"].AsInt)
                    {
                        msgPop = PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.STRING_EVENT_OUT_MSG, item["usrLv"].Value), new OnCBEvent(onEventOutMsgClose), false);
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
    /// Same level gate as freeSpinResultClose, used after ordinary and type-2 results.
    /// </summary>
    public void resultClose()
    {
        if (!isLockCheck)
        {
            foreach (SimpleJSON.JSONNode item in N_GData.instance.gameOpenConditionByUserLv)
            { 
                if (item["gameType"].AsInt == LobbyManager.Instance.bGameType)
                {
                    if (GlobalData.g_bLevel < item["usrLv"].AsInt)
                    {
                        msgPop = PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.STRING_EVENT_OUT_MSG, item["usrLv"].Value), new OnCBEvent(onEventOutMsgClose), false);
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
    /// Closes the bonus game, restores the top and slot UI, records the free spins it awarded and
    /// queues an empty-body bonus result request.
    /// </summary>
    public void bonusResultClose(long p_reward, int p_freeSpinCnt)
    {
        FSBSlotManager.sndPlayer.stopBGM();
        bonusGame.gameObject.SetActive(false);
        this.scrTopMenu.TopUIShow(false);
        rillManager.isBonusActived = false;
        this.objManager.AllUIShow();
        Debug.Log("bonusResultClose " + p_freeSpinCnt);
        this.bonusFreeSpin = (byte)p_freeSpinCnt;

        MPCS_EMPTY pck = new MPCS_EMPTY();
        pck.HWord = FPPacketSL83.HPD_SL83;
        pck.LWord = FPPacketSL83.MPCS_SL83_BONUS_RESULT_REQ_TAG;
        this.addSendPackQueue(pck);
    }

    public void OnTopUIClose()
    {
    }

    private IEnumerator onSpinEndInterval(float p_time)
    {
        yield return new WaitForSeconds(p_time);
        onSpinEnd();
    }

    /// <summary>
    /// Closing the level popup destroys it, returns to the lobby and stops this object's
    /// coroutines.
    /// </summary>
    public void onEventOutMsgClose()
    {
        Destroy(msgPop);
        NetworkManager.instance.OnGotoCasinoLobby();
        base.StopAllCoroutines();
    }
    /// <summary>
    /// Shows the bet tutorial arrow only to a player with no game points yet, only once, and only
    /// while the arrow object still exists.
    /// </summary>
    public void addUserTutoArrow()
    {
        if ((AssignManager.Instance.gameLVTopUI.gamePoint) > 0)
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
    /// Destroys the arrow for good; later calls to addUserTutoArrow return early because the
    /// reference is null.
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
    /// Called when the achievement manager has nothing left to show. It refreshes bet limits, then
    /// shows remaining achievements or a held payment. Otherwise it ends the round, replays held
    /// social info, adds resultGainMoney to the win labels and continues play.
    /// </summary>
    public void OnAllAhieveOut()
    {
        this.objManager.setBetListLock();
        this.objManager.setAutoSpinListLabel();
        if (N_AchieveManager.Instance.achieveCnt > 0)
        {
            N_AchieveManager.Instance.popNextAchieve();
        }
        else if (this.paymentPacket != null)
        {
            this.gameStatus = eSLGameStatus.End;
            this.callOnePacketHandle(this.paymentPacket);
        }
        else
        {
            this.gameStatus = eSLGameStatus.End;
            if (this.socialPointPrePck != null)
            {
                base.StartCoroutine(this.handlerTable[typeof(MPSC_SL83_SOCIAL_INFO)](this.socialPointPrePck));
            }
            this.socialPointPrePck = null;
            if (totalWinchipUpdater.gameObject.activeSelf) totalWinchipUpdater.setLabelLongTextTween(totalWinchipUpdater.originalValue + resultGainMoney, 0, 0.7f);
            
            winchipUpdater.setLabelLongWithOrigin(resultGainMoney);
            this.spinContinue();
        }
    }


    /// <summary>
    /// Achievement-manager packets it does not handle come back here and run through the normal
    /// handler table.
    /// </summary>
    public void OnUnHandleAhieveOut(object pck)
    {
        callOnePacketHandle(pck);
    }

    /// <summary>
    /// Handlers return IEnumerator so they can run as coroutines and wait, as the bankruptcy
    /// handler does before releasing the lock.
    /// </summary>
    private delegate IEnumerator PacketHandler(object packet);
    public enum eSpin
    {
        Normal,
        FreeSpin,
        ReSpin
    }
}
