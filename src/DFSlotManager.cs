/*
 * Runs one slot table scene: it takes server packets, plays spins and switches between normal,
 * sticky, free-spin and re-spin modes while driving the two character animations from a gauge.
 * OnPacket and OnQuickPacket enqueue packets, and each frame Update dispatches at most one of
 * them, when NetworkLock is clear, to a coroutine handler looked up by runtime type in
 * handlerTable. A spin runs from spinClick, maxBetClick or auto-spin through spin and
 * sendSpinPacket, which takes the bet locally and starts the reels. OnResResultInfo then stores
 * counts and gauge and hands the result to rillManager. After that, onSpinEnd releases isSpined
 * and pops achievement popups, and OnAllAhieveOut calls spinContinue, which picks the next spin.
 * _espin, the spin counters, bGaugeCountArr, gameStatus and isStageClear are shared by all of
 * these steps.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

#endregion

/// <summary>
/// Start builds the packet handler table, and Unity runs Start before the first Update, so Update
/// never looks up handlers in an unbuilt table.
/// </summary>
public class DFSlotManager : MonoBehaviour
{
    // Sound list indexes named by the bonus game and the character; they follow the last index played by number (24)
    public enum eSoundIndex
    {
        /// <summary>
        /// Later members take the next integers in turn, so BONUS_ITEM_IN is 26, BONUS_ITEM_CLICK
        /// is 27 and FreezyLvUP_C is 31.
        /// </summary>
        BONUS_BOX_IN = 25,
        BONUS_ITEM_IN,
        BONUS_ITEM_CLICK,
        Level_5Wild_Start,
        Level_UpStart,
        Item_B_Special,
        FreezyLvUP_C,
    }

    /// <summary>
    /// sendSpinPacket switches on this mode. It chooses whether the bet is taken locally and which
    /// action type is sent: 0 for Normal and StickySpin, 1 for FreeSpin and 2 for ReSpin.
    /// spinContinue moves the game between the modes.
    /// </summary>
    public enum eSpin
    {
        Normal,
        FreeSpin,
        StickySpin,
        ReSpin
    }

    /// <summary>
    /// Handlers are keyed by the exact runtime type from GetType, so a packet whose type has no
    /// entry is logged and dropped, or skipped without a log in popPacketQueue.
    /// </summary>
    private Dictionary<Type, PacketHandler> handlerTable;
    /// <summary>
    /// While true, Update dispatches nothing from either queue. Most handlers clear it as they
    /// finish, and OnResBankrupt clears it only after a two-second wait.
    /// </summary>
    private bool networkLock;
    public DFSlotObjManager objManager;
    private DFSlotUserManager userInfoManager;
    public DFRillManager rillManager;
    public N_UITKTextNumUpdater earnMoney;
    public N_UITKTextNumUpdater winchipUpdater;
    public TOMLeftSideCon leftSideCon;
    public tk2dTextMesh m_GaugeCntTxt;
    public GameObject m_FreezyLevelLeftSide;
    public DFCharCon m_CharFreezy;
    public DFCharCon m_CharCold;

    /// <summary>
    /// Holds packets for ordinary handling. Update dispatches from it only when quickPacketQueue is
    /// empty, and every access is done inside a lock on the queue object.
    /// </summary>
    private readonly Queue<object> packetQueue = new Queue<object>(64);
    /// <summary>
    /// Packets here take priority. In a frame where one is dequeued, Update returns before it looks
    /// at packetQueue.
    /// </summary>
    private readonly Queue<object> quickPacketQueue = new Queue<object>(64);
    /// <summary>
    /// Drained one packet at a time by popNextAchieveQueue through popPacketQueue.
    /// </summary>
    private readonly Queue<object> achieveQueue = new Queue<object>(64);
    private PanelTopUIMenu scrTopMenu;
    public GameObject nguiTopAnchor;

    public MPSC_SL_OPTION_INFO slotOptionInfo;

    public eSLGameStatus gameStatus;

    private int changeAccountNum;
    public uint dwTableActionID;

    private int nSocialIndex;

    private byte _bReSpin_Count;
    private byte _bFreeSpin_Count;
    private byte _bGauge_Count;
    /// <summary>
    /// Gauge count for each bet tab. OnStartGame replaces the whole array with the server's copy,
    /// and OnResResultInfo overwrites only the entry for the tab that was bet.
    /// </summary>
    public byte[] bGaugeCountArr = new byte[4];

    private byte m_FreeSpinGauge;
    private byte m_TempFreeSpinGauge;

    /// <summary>
    /// Current spin mode, read by sendSpinPacket and spinClick and changed only by spinContinue in
    /// this class.
    /// </summary>
    public eSpin _espin = eSpin.Normal;

    // Spin Info
    private int sentBetIndex;
    /// <summary>
    /// Set false by each result packet. It becomes true again through OnStageClear or OnStartGame,
    /// and spinContinue waits in waitStageClear until then.
    /// </summary>
    private bool _isStageClear = false;


    private int _nowAutoSpinCnt;
    public tk2dTextMesh autoSpinCntTxt;
    private GameObject spinTimeMsgToast;

    private bool isAutoSpin = false;
    /// <summary>
    /// Number of free spins played in the current run, shown in the free-spin summary and reset to
    /// zero there. bReSpinedCount does the same for re-spins.
    /// </summary>
    private byte bFreeSpinedCount = 0;
    private byte bReSpinedCount = 0;
    /// <summary>
    /// Set once a spin request is sent and cleared in onSpinEnd, so a second sendSpinPacket before
    /// the result comes back sends nothing.
    /// </summary>
    private bool isSpined = false;

    /// <summary>
    /// Bet per line. The total taken is this times the selected line count, so 100 on 20 lines
    /// takes 2000 from game money.
    /// </summary>
    private long spinBetMoney;
    /// <summary>
    /// Spins newly awarded by a result. A nonzero value keeps spinContinue in the matching bonus
    /// branch, and showScatterInterval adds it to the count.
    /// </summary>
    private byte freeSpinGet;
    private byte reSpinGet;
    public bool isBonusGameResult;
    /// <summary>
    /// Seconds left on a social timer that is being counted down in the background by timerMinus.
    /// </summary>
    private ushort wTimeForSocial;

    /// <summary>
    /// Holds a POINT_TIME packet whose social index differs from the active one, so it can be
    /// replayed once the active round ends.
    /// </summary>
    private MPSC_SL73_POINT_TIME pointTimePck;
    /// <summary>
    /// SOCIAL_INFO packet put off until the game is idle at End with a matching index. It is
    /// replayed when a spin sequence finishes.
    /// </summary>
    private MPSC_SL73_SOCIAL_INFO socialPointPrePck;
    /// <summary>
    /// POINT_PAYMENT packet put off while a spin, achievements or a UI change was in progress. It
    /// is replayed by OnAllAhieveOut or popNextAchieveQueue.
    /// </summary>
    private object paymentPacket;

    /// <summary>
    /// Bet chip values from the table info packet, indexed like the bet tabs. The jackpot guide
    /// reads index 3.
    /// </summary>
    private long[] n64BetChip;
    private long resultGainMoney = 0;
    private byte bWinningMode;

    public long lastBetMoney = 0;

    public GameObject stopBt;
    public GameObject skipBt;

    public EQAniCon eqAniCon;

    /// <summary>
    /// Last bankrupt packet received. It is not queued but handled at the next spinContinue, and a
    /// newer one replaces it.
    /// </summary>
    private object bankrupPck;
    private bool isJackpotGuideShow;
    private long jackpotMoney;
    private GameObject msgPop;

    /// <summary>
    /// Makes the level check in resultPopupInterval run only once for each instance.
    /// </summary>
    private bool isLockCheck = false;
    public static N_SoundPlayer sndPlayer = null;

    public DFBonusGame bonusGame;

    /// <summary>
    /// Static, so it keeps its value across scene loads: once the arrow has been shown, later
    /// instances do not show it again.
    /// </summary>
    public static bool isTutorialActived = false;
    public GameObject tutoBetArrowObj;

    public byte FreezyLevelCount = 0; //서버로 받아오는 게이지 카운트 실제로 표시되지는 않음.해당 카운트에 의해 내부적으로 계산됨.

    public bool isShaked = false;


    /// <summary>
    /// The early return lets this run more than once without calling Add again on keys that are
    /// already there, since a second Add would throw.
    /// </summary>
    private void InitHandlerTable()
    {
        if (handlerTable != null)
            return;

        handlerTable = new Dictionary<Type, PacketHandler>();
        handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT), OnResChangeAccount);
        handlerTable.Add(typeof(MPSC_SL73_START_GAME), OnStartGame);
        handlerTable.Add(typeof(MPSC_SL73_TABLE_INFO), OnResTableInfo);
        handlerTable.Add(typeof(MPSC_SC_BETTING_CHIPS), OnResBettingChips);
        handlerTable.Add(typeof(MPSC_SL73_RESULT_INFO), OnResResultInfo);
        handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES), OnCloseInfo);
        handlerTable.Add(typeof(MPSC_BANKRUPT), OnResBankrupt);
        handlerTable.Add(typeof(MPSC_R_STATUS_INFO), OnResRStatusInfo);
        handlerTable.Add(typeof(MPSC_STAGE_CLEAR), OnStageClear);
        handlerTable.Add(typeof(MPSC_SL73_POINT_TIME), OnPointTime);
        handlerTable.Add(typeof(MPSC_SEAT_INFO), OnResSeatInfo);
        handlerTable.Add(typeof(MPSC_SEAT_DOWN3), OnResSitDown);
        handlerTable.Add(typeof(MPSC_SL73_SOCIAL_INFO), OnSocialInfo);
        handlerTable.Add(typeof(MPBT_MSG), OnSysMsg);
        handlerTable.Add(typeof(MPSC_SL73_POINT_PAYMENT), OnPointPayment);
        handlerTable.Add(typeof(MPSC_SL73_EXTRAGAME_RESULT), OnExtraGameResult);
        handlerTable.Add(typeof(MPSC_SL73_BONUS_RESULT), OnBonusGameResult);
        handlerTable.Add(typeof(MPSC_QUEST_COMPLETE), OnResQuestComplete);
        handlerTable.Add(typeof(MPSC_SL_OPTION_INFO), OnUserLevelLimit);
    }

    public bool NetworkLock
    {
        get { return networkLock; }
        set { networkLock = value; }
    }

    /// <summary>
    /// Caches the managers the rest of the class calls, sets the player's user number and moves the
    /// win label for 4:3 screens.
    /// </summary>
    private void Awake()
    {
        GlobalData.g_iMyUserNo = DataHelper.Instance().Find<UserNo>().userNo;

        objManager = GetComponent<DFSlotObjManager>();
        userInfoManager = FindObjectOfType<DFSlotUserManager>();
        rillManager = FindObjectOfType<DFRillManager>();
        sndPlayer = FindObjectOfType<N_SoundPlayer>();

        if (N_Utils.is4x3Resolution())
        {
            earnMoney.transform.localPosition = new Vector3(earnMoney.transform.localPosition.x, -281.1f,
                earnMoney.transform.localPosition.z);
        }
        else
        {
        }
    }

    /// <summary>
    /// Finishes scene setup: the handler table, achievement callbacks, the shared top menu and
    /// where the gauge panel sits for the screen ratio.
    /// </summary>
    private void Start()
    {
        // WaitForSeconds uses scaled time, so the timed coroutines here only run at their stated
        // lengths when timeScale is 1.
        Time.timeScale = 1.0f;
        SceneManager.Instance.SetSceneObject(gameObject);

        InitHandlerTable();

        N_AchieveManager.Instance.initAchieveManager();
        // The achievement manager calls OnAllAhieveOut when its popups are done. Packets it does
        // not handle come back through OnUnHandleAhieveOut into the handler table.
        N_AchieveManager.Instance.achieveAllOutCallBack = OnAllAhieveOut;
        N_AchieveManager.Instance.unHandleAchieveOutCallBack = OnUnHandleAhieveOut;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // The top menu object is shared across scenes, so it is reparented under this scene's
        // anchor before its script is set up here.
        AssignManager.Instance.goPanelTopMenu.transform.parent = nguiTopAnchor.transform;
        scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
        scrTopMenu.Init(gameObject);
        PopupManager.Instance.ClearLoading();

        if (N_Utils.is4x3Resolution())
        {
            m_FreezyLevelLeftSide.transform.localPosition = new Vector3(-511.1f, -600, 0);
        }
        else
        {
            m_FreezyLevelLeftSide.transform.localPosition = new Vector3(-511.1f, -492.8f, 0);
        }
    }


    /// <summary>
    /// Stores the level options and refreshes the bet and auto-spin lists. Unlike most handlers
    /// here, it does not touch NetworkLock.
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
    /// Adds the packet amounts to the stored totals instead of replacing them, so each packet is a
    /// change in money, not a balance.
    /// </summary>
    private IEnumerator OnResChangeAccount(object packet)
    {
        MPSC_CHANGE_ACCOUNT pck = packet as MPSC_CHANGE_ACCOUNT;
        GlobalData.userTotalAccount += pck.n64DBAccount;
        GlobalData.userTotalPlayingAccount += pck.n64InplayMoney;
        GlobalData.updateTopMenuMoney();
        Debug.Log(changeAccountNum++ + " OnResChangeAccount " + pck.n64DBAccount + " " + pck.n64InplayMoney);
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// The setter also pushes the value to objManager, so the displayed re-spin count follows every
    /// assignment, including the decrement in sendSpinPacket.
    /// </summary>
    public byte bReSpin_Count
    {
        set
        {
            _bReSpin_Count = value;
            objManager.reSpinCnt = bReSpin_Count;
        }
        get { return _bReSpin_Count; }
    }

    public byte bFreeSpin_Count
    {
        set
        {
            _bFreeSpin_Count = value;
            objManager.freeSpinCnt = bFreeSpin_Count;
        }
        get { return _bFreeSpin_Count; }
    }

    public byte bGauge_Count
    {
        set { _bGauge_Count = value; }
        get { return _bGauge_Count; }
    }

    //Level
    public byte FreeSpin_Gauge
    {
        get { return m_FreeSpinGauge; }
        set { m_FreeSpinGauge = value; }
    }

    public byte TempFreeSpin_Gauge
    {
        get { return m_TempFreeSpinGauge; }
        set { m_TempFreeSpinGauge = value; }
    }

    public void ShowLeftSideEvent(int idx)
    {
    }

    private bool isStageClear
    {
        set { _isStageClear = value; }
        get { return _isStageClear; }
    }

    /// <summary>
    /// Entry packet for the table. It restores spin counts, the bet and the gauge for the bet tab,
    /// then calls spinContinue so that a pending free or re-spin run goes on at once.
    /// </summary>
    private IEnumerator OnStartGame(object packet)
    {
        MPSC_SL73_START_GAME pck = packet as MPSC_SL73_START_GAME;

        dwTableActionID = pck.dwTableActionID;

        bFreeSpin_Count = pck.bFreeSpinCnt;
        bReSpin_Count = pck.bReSpinCount;

        //Level
        objManager.setBetChipCurrent(pck.dwBetMoney);
        // Read after setBetChipCurrent, so it is whichever tab that call leaves selected, and that
        // index picks the gauge below.
        sentBetIndex = objManager.betTabObjs.SelectedIndex;
        addUserTutoArrow();

        // With gauges [0,2,5,1] and tab 1 selected, the gauge becomes 2 and SetFreezyLevel turns
        // on the first two targets.
        FreeSpin_Gauge = pck.bGaugeCnt[sentBetIndex];
        // Array assignment copies the reference, so later writes to bGaugeCountArr change this
        // packet's array.
        bGaugeCountArr = pck.bGaugeCnt;
        bGauge_Count = FreeSpin_Gauge;
        SetFreezyLevel(); //게이지 레벨 세팅
        // Marks the stage clear before spinContinue, so that call goes ahead instead of starting
        // waitStageClear.
        isStageClear = true;
        spinContinue();
        initFCAnimationForStartGame();
        NetworkLock = false;
        yield break;
    }


    /// <summary>
    /// Linear search for a bet value. It returns 0 both for the first chip and when no chip
    /// matches, and needs n64BetChip from OnResTableInfo.
    /// </summary>
    private int BetMoneyIndex(uint curBetMoney)
    {
        for (int a = 0; a < n64BetChip.Length; a++)
        {
            if (curBetMoney == n64BetChip[a])
            {
                return a;
            }
        }
        return 0;
    }


    /// <summary>
    /// Polls once per frame until a stage-clear packet or OnStartGame sets the flag, then tries
    /// spinContinue again.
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
    /// Turns off as many reel targets as the "levels" node has children, then turns on the first
    /// bGauge_Count of them. A gauge of 3 leaves targets 0 to 2 active, so targetObjParent needs at
    /// least that many entries.
    /// </summary>
    public void SetFreezyLevel()
    {
        GameObject levelsObj = m_FreezyLevelLeftSide.transform.FindChild("levels").gameObject;
        for (int a = 0; a < levelsObj.transform.childCount; a++)
        {
            rillManager.targetObjParent[a].gameObject.SetActive(false);
        }
        for (int a = 0; a < bGauge_Count; a++)
        {
            rillManager.targetObjParent[a].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Waits four seconds, then spins at the current bet. Free-spin and re-spin follow-ups use it.
    /// </summary>
    private IEnumerator spinInterval()
    {
        yield return new WaitForSeconds(4.0f);
        spinBetMoney = objManager.getBetChip();
        spin();
    }

    public void spinDirect()
    {
        spinBetMoney = objManager.getBetChip();
        spin();
    }

    /// <summary>
    /// Picks the next step after a spin sequence, in this order: an active bonus stops here, a
    /// pending bonus game shows the scatter, an uncleared stage waits, a held bankrupt packet is
    /// handled, then re-spin comes before free spin, and otherwise normal play resumes with
    /// auto-spin.
    /// </summary>
    private void spinContinue() // call by ReSpin and FreeSpin
    {
        Debug.Log("spinContinue ");

        if (rillManager.isBonusActived)
        {
            Debug.Log("rillManager.isBonusActived : " + rillManager.isBonusActived);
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

        // Handled only here, between spins, and then dropped, so the bankrupt popups never cut
        // into a running spin.
        if (bankrupPck != null)
        {
            callOnePacketHandle(bankrupPck);
            bankrupPck = null;
        }


        // Either re-spins still to play or a new award keeps the table in re-spin mode. The bet
        // button and tabs stay closed for the whole run.
        if (bReSpin_Count > 0 || reSpinGet > 0)
        {
            objManager.closeTabs();
            objManager.betBt.SetActive(false);

            // On first entry it only starts the re-spin intro. The spin itself comes on later
            // calls. With a count of exactly 2, no spin is started here.
            if (_espin != eSpin.ReSpin)
            {
                _espin = eSpin.ReSpin;
                objManager.StartRespinDirection(true, bReSpin_Count);
            }
            else if (bReSpin_Count != 2) //리스핀 마지막 횟수가 아닐 때
            {
                spinBetMoney = objManager.getBetChip();
                spin();
            }
            objManager.tkuiBlock.SetActive(false);
            return;
        }
        // On first entry to free spin the UI changes mode. Later calls either show newly awarded
        // spins after the scatter delay or spin again straight away.
        if (bFreeSpin_Count > 0 || freeSpinGet > 0)
        {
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
            objManager.setSpinBt(0);

            // A sticky spin neither matches the bonus-mode test below nor becomes Normal, so
            // auto-spin is checked only once for it.
            if (_espin == eSpin.StickySpin) //StickySpin 경우
            {
                checkAutoSpin();
            }

            // Reached when a free or re-spin run has no spins left: the gauge effects are reset,
            // and the mode falls back to Normal.
            if (_espin == eSpin.FreeSpin || _espin == eSpin.ReSpin)
            {
                //현재 스핀 종료되고 프리스핀/리스핀 종료, 일반 스핀으로 전환됨.
                if (_espin == eSpin.FreeSpin && _espin != eSpin.ReSpin)
                {
                    StartCoroutine(NormalSpinFreezyAniInterval());
                }
                if(_espin == eSpin.ReSpin) {
                    rillManager.rillLines[2].freezyCenterEvent.SetActive(false);
                }

					
                rillManager.FreezyCount = 0;

                objManager.isFreeSpin = false;
                _espin = eSpin.Normal;
            }
            // Also true right after the reset above, so auto-spin picks up again in the same call
            // that ends a bonus run.
            if(_espin == eSpin.Normal) //Normal Sping 경우
					{
                checkAutoSpin();
            }
        }

        objManager.tkuiBlock.SetActive(false);
        // Outside free spin the line labels go back to normal. If the last spin used Max Bet, the
        // gauge shown goes back from the max-bet tab to the selected tab's entry.
        if (_espin != eSpin.FreeSpin)
        {
            objManager.setLineBetLabels(-1);
            if (objManager.isClickMaxBet)
            {
                objManager.isClickMaxBet = false;
                objManager.slotManager.bGauge_Count = objManager.slotManager.bGaugeCountArr[objManager.betTabObjs.SelectedIndex];
                objManager.slotManager.FreeSpin_Gauge = objManager.slotManager.bGaugeCountArr[objManager.betTabObjs.SelectedIndex];
                objManager.slotManager.SetFreezyLevel();
                objManager.slotManager.initFCAnimation(true);
            }
        }
    }

    /// <summary>
    /// Plays the end-of-free-spin character sequence: the freezy character starts, the cold one
    /// follows 2.3 seconds later, and the gauge animation is chosen after one more second.
    /// </summary>
    private IEnumerator NormalSpinFreezyAniInterval()
    {
        m_CharFreezy.NewFreezyIdleFreezyStart();

        yield return new WaitForSeconds(2.3f);

        m_CharCold.StartColdFreezeCon2();

        yield return new WaitForSeconds(1.0f);

        StartFCAnimation();
    }

    /// <summary>
    /// Waits 6.5 seconds for the scatter effect, adds the awarded spins to the count and clears the
    /// award. The next spin follows four seconds later, about 10.5 seconds after the start.
    /// </summary>
    private IEnumerator showScatterInterval()
    {
        yield return new WaitForSeconds(6.5f);
        objManager.showYouHaveFreeSpin(freeSpinGet);
        bFreeSpin_Count += freeSpinGet;
        StartCoroutine(spinInterval());
        freeSpinGet = 0;
    }

    /// <summary>
    /// Waits five seconds, shows the re-spin count and, through spinInterval, spins four seconds
    /// after that.
    /// </summary>
    private IEnumerator respinCenterInterval()
    {
        yield return new WaitForSeconds(5.0f);

        objManager.showYouHaveReSpin(bReSpin_Count);
        StartCoroutine(spinInterval());
    }

    /// <summary>
    /// Takes one from the counter before each auto spin and turns auto-spin off once it reaches
    /// zero, so a count of 10 runs ten spins.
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
    }

    public void showAutoSpinList()
    {
        sndPlayer.playSound(0);
        objManager.autoSpinList.SetActive(true);
    }

    /// <summary>
    /// The item's name minus "autoSpin" must be a number. "autoSpin2" selects entry 2 of
    /// autoSpinCnts, and any other text makes int.Parse throw.
    /// </summary>
    public void selectAutoSpin(tk2dUIItem p_item)
    {
        sndPlayer.playSound(0);
        int n = int.Parse(p_item.name.Replace("autoSpin", string.Empty));
        setAutoSpin(true, objManager.autoSpinCnts[n]);
        objManager.autoSpinList.SetActive(false);
    }

    /// <summary>
    /// Turning it on when the table is idle at End, with no free spins and no bonus, starts the
    /// first spin at once. A count of 1 spins once and turns auto-spin straight off.
    /// </summary>
    private void setAutoSpin(bool p_isAuto, int p_autoSpinCnt = 0)
    {
        if (p_isAuto)
        {
            isAutoSpin = true;
            objManager.setAutoSpin(1);
            nowAutoSpinCnt = p_autoSpinCnt;

            if (gameStatus == eSLGameStatus.End &&
                bFreeSpin_Count == 0 && !rillManager.isBonusActived && !rillManager.isBonusGame)
            {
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
        sndPlayer.playSound(0);
        setAutoSpin(false);
    }

    /// <summary>
    /// Every change also rewrites the on-screen counter, including the reset to zero when auto-spin
    /// stops.
    /// </summary>
    private int nowAutoSpinCnt
    {
        get { return _nowAutoSpinCnt; }
        set
        {
            _nowAutoSpinCnt = value;
            autoSpinCntTxt.text = _nowAutoSpinCnt + "";
        }
    }

    /// <summary>
    /// Clears the win label and marks the game as spinning before the request coroutine starts, so
    /// gameStatus reads Spin while the result is pending.
    /// </summary>
    public void spin()
    {
        winchipUpdater.setLabelLongWithOrigin(0);
        gameStatus = eSLGameStatus.Spin;
        StartCoroutine(sendSpinPacket());
    }

    private void OnDestroy()
    {
        if (spinTimeMsgToast != null)
            Destroy(spinTimeMsgToast);
    }

    /// <summary>
    /// If nothing stops it within ten seconds, shows the network-condition toast and keeps a
    /// reference to it so it can be faded or destroyed later.
    /// </summary>
    private IEnumerator spinTimeCheck()
    {
        if (spinTimeMsgToast != null)
            Destroy(spinTimeMsgToast);
        yield return new WaitForSeconds(10.0f);
        spinTimeMsgToast = PopupManager.Instance.showToastMsg(StringPack.STRING_CHECK_NET_CONDITION, 10000,
            1000);
    }

    /// <summary>
    /// Started by name so that stopSpinTimeToast can stop it with StopCoroutine(string), and any
    /// toast already showing is faded first.
    /// </summary>
    public void startSpinTimeToast()
    {
        stopSpinTimeToast();
        StartCoroutine("spinTimeCheck");
    }

    private void stopSpinTimeToast()
    {
        StopCoroutine("spinTimeCheck");
        if (spinTimeMsgToast != null)
            spinTimeMsgToast.SendMessage("setFadeTime", 0, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Builds and sends one spin request. It does nothing while the game is quitting or a request
    /// is still open, and in normal or sticky mode it also returns early when money is short.
    /// </summary>
    public IEnumerator sendSpinPacket()
    {
        if (N_GData.instance.isGameQuiting)
            yield break;

        if (isSpined)
        {
            yield break;
        }

        var selectResPck = new MPCS_SL73_SELECT_REQ();
        selectResPck.HWord = FPPacketSL73.HPD_SL73;
        selectResPck.LWord = FPPacketSL73.MPCS_SL73_SELECT_REQ_TAG;
        Debug.Log("MPCS_SL73_SELECT_REQ sendSpinPacket ");
        startSpinTimeToast();
        PopupManager.Instance.hideJackpotGuide();

        var lGameMoney = GlobalData.g_lGameMoney; //보유 머니

        // The list is cleared and then replaced by a new one, so effect data from the last spin
        // never carries into this one.
        rillManager.freezySymbolEffData.Clear();
        rillManager.freezySymbolEffData = new ArrayList();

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
                // The bet is taken from the local balance before the server answers. With 50,000
                // money, a per-line bet of 100 and 20 lines, 48,000 is left, and a negative result
                // cancels the spin.
                lGameMoney -= spinBetMoney * objManager.getSelectedLine();
                if (lGameMoney < 0)
                {
                    Debug.LogWarning("Error not Money");
                    stopSpinTimeToast();

                    // The store popup is shown only when the player is not on the lowest bet tab
                    // or tried Max Bet. On the lowest tab the spin just stops without it.
                    if (sentBetIndex != 0 || objManager.isClickMaxBet)
                    {
                        PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_STORE_GETCHIP,
                            PopupManager.Instance.ShowStore, false);

                        //Auto Max Bet Click
                        if (objManager.isClickMaxBet)
                        {
                            objManager.setLineBetLabels(-1);
                            objManager.isClickMaxBet = false;
                            objManager.slotManager.bGauge_Count = objManager.slotManager.bGaugeCountArr[objManager.betTabObjs.SelectedIndex];
                            objManager.slotManager.FreeSpin_Gauge = objManager.slotManager.bGaugeCountArr[objManager.betTabObjs.SelectedIndex];
                            objManager.slotManager.SetFreezyLevel();
                            objManager.slotManager.initFCAnimation(true);
                        }
                    }
                    // Returns to idle and cancels auto-spin, so checkAutoSpin does not keep trying
                    // to spin with no money.
                    gameStatus = eSLGameStatus.End;
                    nowAutoSpinCnt = 0;
                    objManager.setSpinBt(0);
                    isAutoSpin = false;
                    yield break;
                }

                // The bet counts as experience points, added locally in the same units as the
                // money taken.
                GlobalData.g_lFPPoint += spinBetMoney * objManager.getSelectedLine();
                AssignManager.Instance.gameLVTopUI.gamePoint += spinBetMoney * objManager.getSelectedLine();
                scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();

                Debug.Log("spinBetMoney " + spinBetMoney);
                Debug.Log("spintype normal");
                GlobalData.SetUserGameMoney(lGameMoney);
                // Only a normal spin reverts wild symbols and clears every sticky symbol, while a
                // sticky spin keeps sticky symbols and clears only cold events.
                rillManager.BroadcastMessage("DFSymbolWildToNormal");
                rillManager.m_SlotStickyParent.ClearAllSticky();
                rillManager.startRoll();
                break;
            // Takes the bet the same way as a normal spin, but a shortfall always shows the store
            // popup and leaves the auto-spin counter as it is.
            case eSpin.StickySpin:
                objManager.setLineBetLabels(spinBetMoney);
                sndPlayer.playBGM(1);
                deleteTutoArrow();
                objManager.setSpinBt(1);
                sentBetIndex = objManager.betTabObjs.SelectedIndex;
                selectResPck.dwBetMoney = (uint)spinBetMoney;
                selectResPck.bActionType = 0;
                lastBetMoney = spinBetMoney;
                lGameMoney -= spinBetMoney * objManager.getSelectedLine();
                if (lGameMoney < 0)
                {
                    Debug.LogWarning("Error not Money");
                    PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_STORE_GETCHIP,
                        PopupManager.Instance.ShowStore, false);
                    gameStatus = eSLGameStatus.End;
                    objManager.setSpinBt(0);
                    isAutoSpin = false;
                    yield break;
                }

                GlobalData.g_lFPPoint += spinBetMoney * objManager.getSelectedLine();
                AssignManager.Instance.gameLVTopUI.gamePoint += spinBetMoney * objManager.getSelectedLine();
                scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();

                Debug.Log("spinBetMoney " + spinBetMoney);
                Debug.Log("spintype sticky normal");
                GlobalData.SetUserGameMoney(lGameMoney);
                rillManager.m_SlotStickyParent.ClearStickyEventsForCold();
                rillManager.startRoll();
                break;
            // Free spins cost nothing locally: the count drops by one and the request carries the
            // current chip with action type 1.
            case eSpin.FreeSpin:
                sndPlayer.playBGM(16);
                bFreeSpinedCount++;
                bFreeSpin_Count--;
                objManager.setSpinBt(5);
                selectResPck.dwBetMoney = (uint)objManager.getBetChip();
                selectResPck.bActionType = 1;
                lastBetMoney = objManager.getBetChip();
                Debug.Log("spintype freespin");
                rillManager.m_SlotStickyParent.ClearStickyEventsForCold();
                rillManager.m_SlotStickyParent.ClearStickyEventsForMove();
                rillManager.startRoll();
                break;
            // Like a free spin but with action type 2 and the reels' re-spin start. Decrementing
            // through the property also updates objManager's counter.
            case eSpin.ReSpin:
                sndPlayer.playBGM(16);
                bReSpinedCount++;
                bReSpin_Count--;
                objManager.setSpinBt(6);
                selectResPck.dwBetMoney = (uint)objManager.getBetChip();
                selectResPck.bActionType = 2;
                lastBetMoney = objManager.getBetChip();
                Debug.Log("spintype respin");
                rillManager.m_SlotStickyParent.ClearStickyEventsForCold();
                rillManager.m_SlotStickyParent.ClearStickyEventsForMove();
                rillManager.startRollRespin();
                break;
        }
        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(GlobalData.g_lTotAccount);
        // Repeats the action ID from the most recent start or result packet, which ties this
        // request to the server's table state.
        selectResPck.dwTableActionID = dwTableActionID;
        selectResPck.wKeyIndex = 0;
        selectResPck.bRelay = 0;
        selectResPck.bPacketType = 0;
        NetworkManager.SendPacketToGame(selectResPck);
        isSpined = true;

        yield return 0;
    }

    /// <summary>
    /// Ignored while auto-spin runs and during free or re-spin runs, so manual spins only start
    /// from normal or sticky mode.
    /// </summary>
    public void spinClick()
    {
        if (isAutoSpin)
        {
            return;
        }

        if (_espin == eSpin.Normal || _espin == eSpin.StickySpin)
        {
            deleteTutoArrow();
            spinBetMoney = objManager.getBetChip();
            spin();
        }
    }

    /// <summary>
    /// Allowed only in normal mode. It shows the max-bet tab's gauge before spinning, and
    /// spinContinue or the money-shortfall path restores the selected tab's gauge afterwards.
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

        spinBetMoney = objManager.getMaxBetChip();

        objManager.isClickMaxBet = true;
        objManager.setLineBetLabels(-1);
        objManager.slotManager.bGauge_Count = objManager.slotManager.bGaugeCountArr[objManager.maxBetIndex];
        objManager.slotManager.FreeSpin_Gauge = objManager.slotManager.bGaugeCountArr[objManager.maxBetIndex];
        objManager.slotManager.SetFreezyLevel();
        objManager.slotManager.initFCAnimation(true);

        spin();
    }

    private IEnumerator OnResQuestComplete(object packet)
    {
        var pck = packet as MPSC_QUEST_COMPLETE;
        Debug.Log("Quest Complete Packet : " + pck.wQuestInx);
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

    /// <summary>
    /// Takes at most one packet. A packet with no handler is dropped without a log. The parameter
    /// hides the field of the same name, so the lock and dequeue use the queue passed in.
    /// </summary>
    public void popPacketQueue(Queue<object> packetQueue)
    {
        lock (packetQueue)
        {
            var pck = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;
            if (pck != null)
            {
                var type = pck.GetType();
                if (handlerTable.ContainsKey(type))
                {
                    StartCoroutine(handlerTable[type](pck));
                }
            }
        }
    }

    /// <summary>
    /// Runs a handler straight away, without going through either queue or the NetworkLock check.
    /// </summary>
    public void callOnePacketHandle(object p_packet)
    {
        Type type = p_packet.GetType();
        if (handlerTable.ContainsKey(type))
        {
            StartCoroutine(handlerTable[type](p_packet));
        }
    }

    /// <summary>
    /// Empties queued achievements first, then a deferred payment, and otherwise ends the spin
    /// sequence the same way OnAllAhieveOut does.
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
                StartCoroutine(handlerTable[typeof(MPSC_SL73_SOCIAL_INFO)](socialPointPrePck));
            }
            socialPointPrePck = null;
            spinContinue();
        }
    }

    /// <summary>
    /// Achievement and extra-game results go to the achievement manager, and a bankrupt packet is
    /// held for spinContinue. Every other packet waits in packetQueue.
    /// </summary>
    public void OnPacket(object pck)
    {
        Type type = pck.GetType();
        Debug.Log("OnPacket ####### " + type.ToString());

        if (typeof(MPSC_ACHIEVE_INFO) == type)
        {
            N_AchieveManager.Instance.addAchieve(pck);
        }
        else if (typeof(MPSC_SL73_EXTRAGAME_RESULT) == type)
        {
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

    public void OnQuickPacket(object pck)
    {
        lock (quickPacketQueue)
        {
            quickPacketQueue.Enqueue(pck);
        }
    }

    /// <summary>
    /// Pumps the network every frame, then dispatches at most one packet when unlocked: a quick
    /// packet if there is one, otherwise an ordinary one. Update itself never sets NetworkLock.
    /// </summary>
    private void Update()
    {
        if (NetworkManager.instance != null)
        {
            NetworkManager.instance.PopPacket();
        }

        if (!NetworkLock)
        {
            lock (quickPacketQueue)
            {
                var pck = quickPacketQueue.Count > 0 ? quickPacketQueue.Dequeue() : null;
                if (pck != null)
                {
                    var type = pck.GetType();
                    if (handlerTable.ContainsKey(type))
                    {
                        Debug.Log("Quick Packet Queue Deque! " + type.Name);
                        StartCoroutine(handlerTable[type](pck));
                    }
                    // Returns even when the quick packet had no handler, so an ordinary packet
                    // waits at least one more frame.
                    return;
                }
            }

            lock (packetQueue)
            {
                var pck = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;
                if (pck == null)
                    return;

                var type = pck.GetType();
                if (handlerTable.ContainsKey(type))
                {
                    Debug.Log("Packet Queue Deque! " + type.Name);
                    StartCoroutine(handlerTable[type](pck));
                }
                else
                {
                    Debug.Log("Received Game Packet, but Not handled. " + pck.GetType().Name);
                }
            }
        }
    }

    /// <summary>
    /// Amounts of zero or less show no coins. The total bet is passed along with the gain.
    /// </summary>
    public void showCointEffect(long p_gainMoney)
    {
        if (p_gainMoney <= 0)
            return;

        CPopupManager.Instance.showEarnMoneyCoinEff(p_gainMoney, 0, objManager.getTotalBet());
    }

    // Old Money Animation
    private IEnumerator MoneyEffect(long earn)
    {
        var coin = new PassCoin();
        coin.lEarn = earn;
        coin.lTotalBet = objManager.n64BetChip[sentBetIndex] * 30;

        scrTopMenu.CoinAnimation(coin, false);

        earnMoney.gameObject.SetActive(true);
        earnMoney.longValue = 0;
        earnMoney.originalValue = 0;
        earnMoney.setLabelLongTextTween(earn, 0, 0.7f);

        GlobalData.userTotalPlayingAccount += earn;

        yield return new WaitForSeconds(1.0f);

        GlobalData.updateTopMenuMoney();
        yield return new WaitForSeconds(1.5f);
        earnMoney.gameObject.SetActive(false);
        yield return new WaitForSeconds(1.3f);
    }

    public void setEarnMoney()
    {
    }

    /// <summary>
    /// Runs until stopped by name, taking one from wTimeForSocial each second with no lower bound.
    /// </summary>
    private IEnumerator timerMinus()
    {
        while (true)
        {
            yield return new WaitForSeconds(1.0f);
            wTimeForSocial--;
        }
    }

    /// <summary>
    /// Tracks one social round at a time. An index of -1 means no round is active, so the first
    /// packet's index is adopted. A packet for another round is saved and counted down in the
    /// background until socialResultPopClose replays it.
    /// </summary>
    private IEnumerator OnPointTime(object packet)
    {
        MPSC_SL73_POINT_TIME pck = packet as MPSC_SL73_POINT_TIME;
        StopCoroutine("timerMinus");

        if (nSocialIndex == -1)
        {
            nSocialIndex = pck.nSocialIndex;
        }

        if (nSocialIndex == pck.nSocialIndex)
        {
            // A saved packet for this same round means time has already been counted down since it
            // arrived, so the counted value is shown instead of the packet's.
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

            if (socialPointPrePck != null)
            {
                StartCoroutine(handlerTable[typeof(MPSC_SL73_SOCIAL_INFO)](socialPointPrePck));
            }
            socialPointPrePck = null;
            // If the saved packet belongs to another round it is kept and its countdown goes on.
            // Otherwise it has now been used and is dropped.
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
        var pck = packet as MPSC_SEAT_INFO;

        userInfoManager.setSeatState(pck);

        yield break;
    }

    private IEnumerator OnResSitDown(object packet)
    {
        var pck = packet as MPSC_SEAT_DOWN3;

        userInfoManager.addUserInfo(pck.cSeat, pck.rSeatData, true);

        yield break;
    }

    /// <summary>
    /// Social points are applied only at End and only for the active round. Otherwise the packet is
    /// held, and a newer one replaces it.
    /// </summary>
    private IEnumerator OnSocialInfo(object packet)
    {
        MPSC_SL73_SOCIAL_INFO pck = packet as MPSC_SL73_SOCIAL_INFO;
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
    /// Only message type 6 is handled: it shows an emoticon at the sender's seat. Other types are
    /// ignored.
    /// </summary>
    private IEnumerator OnSysMsg(object packet)
    {
        var pck = packet as MPBT_MSG;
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
    /// Zeroes the table point and the 12 seat points and clears the active round, so a saved
    /// POINT_TIME packet replayed next becomes the new round.
    /// </summary>
    public void socialResultPopClose()
    {
        objManager.setSocialPoint(0);
        var tData = new long[12];
        userInfoManager.setUsersSoclaiPoint(tData);
        nSocialIndex = -1;

        if (pointTimePck != null)
        {
            StartCoroutine(handlerTable[typeof(MPSC_SL73_POINT_TIME)](pointTimePck));
        }
        if (gameStatus == eSLGameStatus.End)
        {
            N_AchieveManager.Instance.popNextAchieve();
        }
    }

    /// <summary>
    /// Does the same reset as socialResultPopClose, 1.5 seconds after starting the snow-contact
    /// check.
    /// </summary>
    private IEnumerator resultPopupSocialInterval()
    {
        StartCoroutine(CheckSpinReStartInterval());
        yield return new WaitForSeconds(1.5f);
        objManager.setSocialPoint(0);
        var tData = new long[12];
        userInfoManager.setUsersSoclaiPoint(tData);
        nSocialIndex = -1;
        if (pointTimePck != null)
        {
            StartCoroutine(handlerTable[typeof(MPSC_SL73_POINT_TIME)](pointTimePck));
        }
        if (gameStatus == eSLGameStatus.End)
        {
            N_AchieveManager.Instance.popNextAchieve();
        }
    }


    /// <summary>
    /// The social result is shown only when the game is at End with no queued achievements and no
    /// UI change running. Otherwise the packet waits in paymentPacket.
    /// </summary>
    private IEnumerator OnPointPayment(object packet)
    {
        var pck = packet as MPSC_SL73_POINT_PAYMENT;
        if (gameStatus == eSLGameStatus.End && achieveQueue.Count == 0 && objManager.isUIChanging == false)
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
    /// Replaces the stored totals, resets the social round and loads the bet chips and seats, then
    /// checks that the local seat index matches where the player's user number appears.
    /// </summary>
    private IEnumerator OnResTableInfo(object packet)
    {
        var pck = packet as MPSC_SL73_TABLE_INFO;
        GlobalData.userTotalAccount = pck.n64DBAccount;
        nSocialIndex = -1;
        Debug.Log("nSocialIndex OnResTableInfo " + nSocialIndex + " DBAccount = " + pck.n64DBAccount);
        n64BetChip = pck.n64BetChip;
        objManager.socialTimer.maxTimeValue = pck.wSocialLimitTime;
        objManager.setBetChips(pck.n64BetChip);
        userInfoManager.addUsersInfo(pck.rSeatData);
        // The playing money is taken from the row holding the player's user number. If that row's
        // index differs from the stored seat, the stored seat moves to it.
        if (GlobalData.g_bMySeat >= 0)
        {
            var found = false;
            for (int i = 0; i < pck.rSeatData.Length; i++)
            {
                if (pck.rSeatData[i].nUserNo == GlobalData.g_iMyUserNo)
                {
                    found = true;
                    //tsc 6684 보냈던 값(잘못된 값) 때문에 생긴 버그 처리
                    GlobalData.userTotalPlayingAccount = pck.rSeatData[i].n64InplayMoney;
                    if (GlobalData.g_bMySeat != i) //맞지 않는 자리에서 서버로부터 잘못된 inplay money를 받았을 때
                    {
                        GlobalData.g_bMySeat = (sbyte) i; //올바른 내 자리로 수정한다.
                    }
                }
            }

            // With no matching row the player counts as unseated: seat -1 and no playing money.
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
        // A fresh table is idle, so the social and payment checks that need End can go ahead.
        gameStatus = eSLGameStatus.End;
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResBettingChips(object packet)
    {
        var pck = packet as MPSC_SC_BETTING_CHIPS;
        objManager.setBetChips(pck.n64BetChip);
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Returns how many spins a new total adds: a count of 3 and a total of 8 give 5. When nothing
    /// remains, the total is stored as the count and no award is reported.
    /// </summary>
    private void setFreeSpinGet(byte p_freeSpinCnt)
    {
        freeSpinGet = 0;
        freeSpinGet = (byte) (p_freeSpinCnt - bFreeSpin_Count);
        if (bFreeSpin_Count <= 0)
        {
            freeSpinGet = 0;
            bFreeSpin_Count = p_freeSpinCnt;
        }
    }

    private void setReSpinGet(byte p_reSpinCnt)
    {
        reSpinGet = 0;
        reSpinGet = (byte) (p_reSpinCnt - bReSpin_Count);
        if (bReSpin_Count <= 0)
        {
            reSpinGet = 0;
            bReSpin_Count = p_reSpinCnt;
        }
    }

    /// <summary>
    /// Handles one spin result. It stops the network toast, counts results for the level animation,
    /// stores counts and gauge for the tab that was bet, and then hands the reels their result.
    /// </summary>
    private IEnumerator OnResResultInfo(object packet)
    {
        stopSpinTimeToast();
        AssignManager.Instance.gameLVTopUI.gameResultCnt += 1;
        // Every gameResultShowCnt results the level animation plays and the count starts again, so
        // with a setting of 5 it plays on every fifth result.
        if (AssignManager.Instance.gameLVTopUI.gameResultCnt >= AssignManager.Instance.gameLVTopUI.gameResultShowCnt)
        {
            AssignManager.Instance.gameLVTopUI.showAni();
            AssignManager.Instance.gameLVTopUI.gameResultCnt = 0;
        }

        MPSC_SL73_RESULT_INFO pck = packet as MPSC_SL73_RESULT_INFO;

        FreezyLevelCount = pck.bGaugeCnt;

        bFreeSpin_Count = pck.bFreeSpin_Count;
        bReSpin_Count = pck.bReSpinCount;

        setFreeSpinGet(pck.bFreeSpin_Count);
        setReSpinGet(pck.bReSpinCount);

        //Level
        if (!objManager.isClickMaxBet)
        {
            sentBetIndex = objManager.betTabObjs.SelectedIndex;
        }
        else
        {
            // After a Max Bet spin the gauge belongs to the max-bet tab, not the selected one, so
            // it is stored under that index.
            sentBetIndex = objManager.maxBetIndex;
        }
        FreeSpin_Gauge = pck.bGaugeCnt;
        bGauge_Count = FreeSpin_Gauge;
        bGaugeCountArr[sentBetIndex] = pck.bGaugeCnt;

        // Gauge targets are redrawn here only during free spin. In normal play, spinContinue and
        // initFCAnimation update the visible gauge.
        if (objManager.isFreeSpin)
        {
            SetFreezyLevel(); //게이지 레벨 세팅
        }

        resultGainMoney = pck.n64GainMoney;
        // Cleared until a stage-clear packet arrives, so a spinContinue before then waits in
        // waitStageClear.
        isStageClear = false;

        Debug.Log("리스핀카운트" + pck.bReSpinCount + "// 프리스핀게이지 : " + pck.bGaugeCnt);

        // Spin mode 3 is handled apart from setResult: the scatter spin shows if the reels report
        // a bonus, otherwise the spin ends with zero delay.
        if (pck.bSpinMode == 3)
        {
            //스캐터일 경우

            if (rillManager.isShowBonus)
            {
                rillManager.showScatterSpin();
            }
            else
            {
                StartCoroutine(onSpinEndInterval(0));
            }
        }
        else
        {
            rillManager.setResult(pck);
        }

        // Kept for the next spin request, which sends it back.
        dwTableActionID = pck.dwTableActionID;

        Debug.Log("pck.dwTableActionID : " + pck.dwTableActionID);
        Debug.Log("pck.bFreeSpin_Count " + pck.bFreeSpin_Count);
        Debug.Log("bFreeSpin_Count " + bFreeSpin_Count);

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
    /// Runs after the reels stop. It asks for a time bonus if none is stored yet, reopens sending
    /// with isSpined, resets the spin button and starts the achievement popups that end in
    /// OnAllAhieveOut.
    /// </summary>
    public void onSpinEnd()
    {
        if (!PlayerPrefs.HasKey("timebonus"))
        {
            AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create()
                .SetController("/TimeBonus")
                .AddURiParam(GlobalData.g_iUSN)
                .AddURiParam(GlobalData.g_strLoginToken)
                .AddURiParam(0)
                .SetCallback(ApiTimeBonusCallback));
        }

        AssignManager.Instance.gameLVTopUI.updateGage();
        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();

        isSpined = false;

        if (objManager.isFreeSpin)
        {
            objManager.setSpinBt(5);
        }
        else
        {
            objManager.setSpinBt(1);
        }
        N_AchieveManager.Instance.totalBet = objManager.getTotalBet();
        N_AchieveManager.Instance.popNextAchieve();
    }

    /// <summary>
    /// Only a PROC_STAT of "00" does anything: it registers the bonus type and remaining seconds.
    /// Other codes and unparsable text are ignored, and a failed call only logs.
    /// </summary>
    private void ApiTimeBonusCallback(MGASClient.RESULT result, string text)
    {
        if (result == MGASClient.RESULT.SUCCESS)
        {
            Debug.Log(string.Format("CBApiTimeBonusCollect => {0}", text));

            var node = SimpleJSON.JSON.Parse(text);
            if (node == null)
            {
                return;
            }
            Debug.Log("EQManager::ReceiveApi Node:" + node.ToString());
            switch (node["Result"]["PROC_STAT"].Value)
            {
                case "00":
                {
                    // Checked again when the answer arrives, so if the key was stored after the
                    // request went out, this response registers nothing.
                    if (PlayerPrefs.HasKey("timebonus"))
                    {
                        return;
                    }

                    var bonus_type = node["List"]["BONUS_TYPE"].AsInt;
                    var remain_sec = node["List"]["REMAIN_SECOND"].AsInt;

                    GameManager.Instance.RegisterTimeBonus(bonus_type, remain_sec);
                    break;
                }
                case "21":
                {
                    break;
                }
                case "22":
                {
                    break;
                }
                case "23":
                {
                    break;
                }
                default:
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
    /// Keeps the local and server totals for the lobby, leaves the table and stops every coroutine
    /// on this object.
    /// </summary>
    private IEnumerator OnCloseInfo(object packet)
    {
        var pck = packet as MPSC_CONNECT_CLOSE_RES;
        GlobalData.tGAccountMoney = GlobalData.g_lTotAccount;
        GlobalData.tSTAccountMoney = pck.n64TotalAccount;
        GlobalData.updateTopMoneyWithServerTotal();
        NetworkManager.instance.OnGotoCasinoLobby();
        StopAllCoroutines();

        yield break;
    }

    /// <summary>
    /// The lock stays on for two seconds after the bankrupt and offer popups, so no other packet is
    /// handled while they open.
    /// </summary>
    private IEnumerator OnResBankrupt(object packet)
    {
        var pck = packet as MPSC_BANKRUPT;
        Debug.Log("OnResBankrupt dwBankruptSeatMark:" + pck.dwBankruptSeatMark);
        PopupManager.Instance.ShowBankup();
        PopupManager.Instance.ShowOffer();
        yield return new WaitForSeconds(2.0f);
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Status type 4 carries the jackpot amount. The top menu is renewed on every packet, but the
    /// guide is set up only on the first one, and it needs at least four bet chips.
    /// </summary>
    private IEnumerator OnResRStatusInfo(object packet)
    {
        var pck = packet as MPSC_R_STATUS_INFO;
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
        get { return jackpotMoney; }
        set { jackpotMoney = value; }
    }

    /// <summary>
    /// Releases any waitStageClear loop, which then calls spinContinue.
    /// </summary>
    private IEnumerator OnStageClear(object packet)
    {
        isStageClear = true;
        yield break;
    }

    /// <summary>
    /// Handles three summary types. Free-spin and re-spin summaries show a popup whose close
    /// callback resumes play, and a bonus summary shows the winnings and moves the achievement
    /// queue on.
    /// </summary>
    private IEnumerator OnExtraGameResult(object packet)
    {
        MPSC_SL73_EXTRAGAME_RESULT pck = packet as MPSC_SL73_EXTRAGAME_RESULT;
        if (pck.bType == (byte) eExtraGameList.FreeSpinEndSummary)
        {
            objManager.showFreeSpinResult(bFreeSpinedCount, pck.n64TotalEarnMoney, freeSpinResultClose);
            bFreeSpinedCount = 0;
        }
        else if (pck.bType == (byte) eExtraGameList.BonusEndSummary)
        {
            // Coins and the win label are skipped when a big-win popup is already pending, so the
            // gain is not shown twice.
            if (!N_AchieveManager.Instance.isHasBigWin())
            {
                showCointEffect(pck.n64TotalEarnMoney);
                winchipUpdater.setLabelLongTextTween(pck.n64TotalEarnMoney, 0, 0.7f);
            }

            N_AchieveManager.Instance.popNextAchieve();
        }
        else if (pck.bType == (byte) eExtraGameList.ReSpinEndSummary)
        {
            objManager.showReSpinResult(bReSpinedCount, pck.n64TotalEarnMoney, reSpinResultClose);
            // The first two auto-spin buttons get their colliders back when a re-spin run ends.
            objManager.autoSpinBts[0].GetComponent<BoxCollider>().enabled = true;
            objManager.autoSpinBts[1].GetComponent<BoxCollider>().enabled = true;
            bReSpinedCount = 0;
        }

        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnBonusGameResult(object packet)
    {
        var pck = packet as MPSC_SL73_BONUS_RESULT;
        bonusGame.gameObject.SetActive(true);
        bonusGame.setResult(pck);
        NetworkLock = false;
        yield break;
    }

    public void reSpinResultClose()
    {
        StartCoroutine(resultPopupInterval());
    }

    public void bonusEndResultClose()
    {
        StartCoroutine(resultPopupBonusInterval());
    }

    private IEnumerator resultPopupBonusInterval()
    {
        StartCoroutine(CheckSpinReStartInterval());
        yield return new WaitForSeconds(1.5f);
    }

    public void freeSpinResultClose()
    {
        StartCoroutine(resultPopupInterval());
    }

    /// <summary>
    /// Starts the snow check, then after 1.5 seconds checks, once per instance, whether the
    /// player's level is below what this game type needs. If so, a popup is shown whose close sends
    /// them to the lobby. Achievements continue either way.
    /// </summary>
    private IEnumerator resultPopupInterval()
    {
        StartCoroutine(CheckSpinReStartInterval());
        yield return new WaitForSeconds(1.5f);

        if (!isLockCheck)
        {
            foreach (var item in N_GData.instance.gameOpenConditionByUserLv)
            {
                if (item["gameType"].AsInt ==
                    LobbyManager.Instance.bGameType)
                {
                    if (GlobalData.g_bLevel < item["usrLv"].AsInt)
                    {
                        msgPop = PopupManager.Instance.CreatePopup_Ok(
                            string.Format(StringPack.STRING_EVENT_OUT_MSG, item["usrLv"].Value),
                            onEventOutMsgClose, false);
                        yield return 0;
                    }
                    break;
                }
            }
            isLockCheck = true;
        }
        N_AchieveManager.Instance.popNextAchieve();
    }

    /// <summary>
    /// Blocks input, stops the bonus music, clears the active-bonus flag and tells the server the
    /// bonus result was seen before the restart delay begins.
    /// </summary>
    public void bonusResultClose(long p_reward)
    {
        objManager.tkuiBlock.SetActive(true);
        sndPlayer.stopBGM();
        rillManager.isBonusActived = false;
        NetworkManager.SendPacketToGame(
            new MPCS_EMPTY()
            {
                HWord = FPPacketSL73.HPD_SL73,
                LWord = FPPacketSL73.MPCS_SL73_BONUS_RESULT_REQ_TAG
            });
        bonusEndResultClose();
    }

    /// <summary>
    /// Starts the reels' snow-contact check and then waits three seconds. Callers do not wait for
    /// it to finish.
    /// </summary>
    private IEnumerator CheckSpinReStartInterval()
    {
        rillManager.CheckSnowContact();
        yield return new WaitForSeconds(3f);
    }

    private IEnumerator onSpinEndInterval(float p_time)
    {
        yield return new WaitForSeconds(p_time);
        onSpinEnd();
    }

    /// <summary>
    /// Closes the level popup, leaves for the lobby and stops every coroutine here, including any
    /// still waiting in resultPopupInterval.
    /// </summary>
    public void onEventOutMsgClose()
    {
        Destroy(msgPop);
        NetworkManager.instance.OnGotoCasinoLobby();
        StopAllCoroutines();
    }

    /// <summary>
    /// The bet arrow shows only for a player with no game points yet, and only once, because
    /// isTutorialActived is static.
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

    public void deleteTutoArrow()
    {
        if (tutoBetArrowObj != null)
        {
            Destroy(tutoBetArrowObj);
            tutoBetArrowObj = null;
        }
    }

    /// <summary>
    /// A gauge of zero starts the idle loop. It is started by name, so initFCAnimation can stop it.
    /// </summary>
    public void StartFCAnimation() //스핀종료후 체크해서 도는거
    {
        if (bGauge_Count == 0)
        {
            isShaked = true;
            StartCoroutine("InitFCAniInterval");
        }
        if (bGauge_Count != 0)
        {
            isShaked = false;
        }
    }

    /// <summary>
    /// Sets both characters' animation for the gauge on entry. Named coroutines are used so
    /// initFCAnimation can stop the idle and normal loops before starting new ones.
    /// </summary>
    public void initFCAnimationForStartGame()
    {
        m_CharFreezy.StartFreezyInitCon();
        m_CharCold.initStartColdCon();

        if(bGauge_Count != 0) { //게이지가 있을 경우
            if(bGauge_Count == 5) { // 최초진입 게이지 5일때
                StartCoroutine("initFCBreakChar");
                return;
            }
            if(_espin == eSpin.FreeSpin) { //프리스핀 중일때
                StartCoroutine("initFCBreakChar");
                return;
            }
            StartCoroutine("FCNormalAniInterval", bGauge_Count); //노말 게이지만 깨짐
            
        }
        if (bGauge_Count == 0)
        {
            StartCoroutine("InitFCAniInterval"); //평소(인덱스 0)일때 깜빡거리는 모션
        }
    }

    /// <summary>
    /// Plays the full break: the cold character breaks at level 5, the freezy character breaks two
    /// seconds later and goes idle after 1.5 seconds more.
    /// </summary>
    private IEnumerator initFCBreakChar()
    {
        m_CharCold.StartColdBreakCon(5);
        yield return new WaitForSeconds(2.0f);

        m_CharFreezy.StartFreezyBreakCon();
        yield return new WaitForSeconds(1.5f);

        m_CharFreezy.StartFreezyIdleCon();
    }

    /// <summary>
    /// Stops both named loops first, so changing the bet never leaves two idle loops running, then
    /// starts the one that fits the current gauge.
    /// </summary>
    public void initFCAnimation(bool isChangeBet)
    {
        StopCoroutine("InitFCAniInterval");
        StopCoroutine("FCNormalAniInterval");
        m_CharFreezy.StartFreezyInitCon();
        m_CharCold.initStartColdCon();

        if (bGauge_Count == 0)
        {
            StartCoroutine("InitFCAniInterval");
        }

        if (bGauge_Count != 0)
        {
            StartCoroutine("FCNormalAniInterval", bGauge_Count);
        }
    }

    /// <summary>
    /// Every five seconds, with equal odds, either idles both characters or plays a shake. It runs
    /// until stopped by name.
    /// </summary>
    private IEnumerator InitFCAniInterval()
    {
        while (true)
        {
            var ran = UnityEngine.Random.Range(0.0f, 1.0f);
            if (ran >= 0.5)
            {
                m_CharFreezy.StartFreezyAddIdleCon();
                m_CharCold.initStartColdCon();
            }
            else
            {
                m_CharFreezy.StartFreezyShakeCon();
                m_CharCold.StartColdChakeCon();
            }
            yield return new WaitForSeconds(5.0f);
        }
    }

    /// <summary>
    /// Breaks the cold character at the gauge level, then after two seconds shows the next state,
    /// so a gauge of 3 shows state 4.
    /// </summary>
    private IEnumerator FCNormalAniInterval(int idx)
    {
        m_CharCold.StartColdBreakCon2(idx);
        yield return new WaitForSeconds(2.0f);
        m_CharCold.StartColdCon(idx+1);
        m_CharFreezy.StartFreezyAddIdleCon();
    }

    // N_AchieveManager를 통해서 팝업이 발생이 모두 끝나면 호출된다
    public void OnAllAhieveOut()
    {
        // Refreshes the bet and auto-spin locks first, since a finished spin can change what the
        // player may choose.
        objManager.setBetListLock();
        objManager.setAutoSpinListLabel();

        // More achievements come first, then a deferred payment result. Only when both are clear
        // does the spin sequence end: the deferred social points are applied, the win is shown and
        // spinContinue picks the next step.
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
            if (socialPointPrePck != null)
            {
                StartCoroutine(handlerTable[typeof(MPSC_SL73_SOCIAL_INFO)](socialPointPrePck));
            }
            socialPointPrePck = null;
            winchipUpdater.setLabelLongWithOrigin(resultGainMoney);
            spinContinue();
        }
    }

    /// <summary>
    /// Packets the achievement manager did not handle, such as extra-game results it was given,
    /// come back here to the handler table.
    /// </summary>
    public void OnUnHandleAhieveOut(object pck)
    {
        callOnePacketHandle(pck);
    }
      
    /// <summary>
    /// Every packet handler has this form, so handlers run as coroutines and can wait before
    /// clearing NetworkLock.
    /// </summary>
    private delegate IEnumerator PacketHandler(object packet);
}
