/*
 * Runs the client side of one networked candy-break slot table. Server packets come in through
 * OnPacket and OnQuickPacket, wait in locked queues, and are drained by Update at most one per
 * frame while NetworkLock is false. Each packet is dispatched by its runtime type through
 * handlerTable to a coroutine handler. A round runs spinClick → spin → sendSpinPacket, then
 * OnResResultInfo drives the symbol board, and onBreakEnd hands control to the achievement
 * manager. That manager's OnAllAhieveOut callback picks a deferred payment, the bonus game or
 * breakContinue, which starts the next free spin or auto spin or leaves the board idle. Shared
 * flags such as gameStatus, isStageClear, _espin and the held packets decide whether a handler
 * acts at once or defers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using System;
using Spine;

public class CandyBreakSlotManager : MonoBehaviour
{
    // Sound list indexes of the board's screens: the button click (0, as N_SoundPlayer.SFX.EFF_BTN2), then the first free ones after the board moves (2 to 5)
    public enum ebSND
    {
        UI = 0,
        BONUS_START = 6,
        BONUS_GAME,
        NO_COMBINATION,
        PERFECT_COMBINATION,
    }

    /// <summary>
    /// Main packet queue, filled by OnPacket and drained by Update. Every access in this class
    /// first takes a lock on the queue object itself.
    /// </summary>
    Queue<object> packetQueue = new Queue<object>(64);
    /// <summary>
    /// Update dequeues from this queue before packetQueue. While it holds anything, normal packets
    /// wait.
    /// </summary>
    Queue<object> quickPacketQueue = new Queue<object>(64);
    Queue<object> achieveQueue = new Queue<object>(64);

    /// <summary>
    /// Handlers are coroutines so they can wait between steps, for example OnResResultInfo pausing
    /// for the board animation. They are always started with StartCoroutine.
    /// </summary>
    private delegate IEnumerator PacketHandler(object packet);

    /// <summary>
    /// Keyed by the exact runtime type from GetType(), so a packet whose type is not listed here is
    /// never handled.
    /// </summary>
    Dictionary<Type, PacketHandler> handlerTable;

    /// <summary>
    /// While true, Update dispatches nothing. Most handlers set it back to false when they finish.
    /// </summary>
    private bool NetworkLock
    {
        get { return networkLock; }
        set { networkLock = value; }
    }

    /// <summary>
    /// Builds the table only once; the null guard makes later calls do nothing. It also prevents
    /// Dictionary.Add from throwing on a duplicate type key.
    /// </summary>
    void InitHandlerTable()
    {
        if(handlerTable != null)    return;

        handlerTable = new Dictionary<Type, PacketHandler>();
        handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT), OnResChangeAccount);
        handlerTable.Add(typeof(MPSC_SL69_START_GAME), OnStartGame);
        handlerTable.Add(typeof(MPSC_SL69_TABLE_INFO), OnResTableInfo);
        handlerTable.Add(typeof(MPSC_SL69_RESULT_INFO), OnResResultInfo);
        handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES), OnCloseInfo);
        handlerTable.Add(typeof(MPSC_BANKRUPT), OnResBankrupt);
        handlerTable.Add(typeof(MPSC_R_STATUS_INFO), OnResRStatusInfo);
        handlerTable.Add(typeof(MPSC_STAGE_CLEAR), OnStageClear);
        handlerTable.Add(typeof(MPSC_SL69_POINT_TIME), OnPointTime);
        handlerTable.Add(typeof(MPSC_SEAT_INFO), OnResSeatInfo);
        handlerTable.Add(typeof(MPSC_SEAT_DOWN3), OnResSitDown);
        handlerTable.Add(typeof(MPSC_SL69_SOCIAL_INFO), OnSocialInfo);
        handlerTable.Add(typeof(MPBT_MSG), OnSysMsg);
        handlerTable.Add(typeof(MPSC_SL69_POINT_PAYMENT), OnPointPayment);
        handlerTable.Add(typeof(MPSC_SL69_EXTRAGAME_RESULT), OnExtraGameResult);
        handlerTable.Add(typeof(MPSC_QUEST_COMPLETE),OnResQuestComplete);
        handlerTable.Add(typeof(MPSC_SL69_BONUS_INFO),  OnResBonusInfo);
        handlerTable.Add(typeof(MPSC_SL_OPTION_INFO),   OnUserLevelLimit);
    }




/// <summary>
/// Label that counts up the amount won in MoneyEffect. Awake moves it on 4:3 screens.
/// </summary>
public N_UITKTextNumUpdater earnMoney;
public static N_SoundPlayer sndPlayer;



/// <summary>
/// Lets OnStartGame enable the spin button's collider on the first start packet only.
/// </summary>
private bool isFirstStartGametInfo = true;

private CandyBreakSlotObjManager objManager;
private CandyBreakSlotUserManager userInfoManager;
public CandyBreakSymbolGenerator symbolController;
/// <summary>
/// Stores the option packet and refreshes the bet-list lock and auto-spin labels from it. It leaves
/// NetworkLock unchanged.
/// </summary>
IEnumerator OnUserLevelLimit(System.Object packet)
{
    Debug.LogWarning("OnUserLevelLimit");
    slotOptionInfo = packet as MPSC_SL_OPTION_INFO;
    objManager.setBetListLock();
    objManager.setAutoSpinListLabel();
    yield break;
}
/// <summary>
/// Caches components before Start runs, so sndPlayer is ready when Start calls stopBGM.
/// </summary>
void Awake ()
{
    GlobalData.g_iMyUserNo = DataHelper.Instance ().Find<UserNo> ().userNo;
    objManager = GetComponent<CandyBreakSlotObjManager>();
    userInfoManager = GameObject.FindObjectOfType<CandyBreakSlotUserManager>();
    sndPlayer = GameObject.FindObjectOfType<N_SoundPlayer>();

    // On 4:3 screens only y changes, to -320; x and z are kept.
    if(N_Utils.is4x3Resolution())
    {
        earnMoney.transform.localPosition = new Vector3(earnMoney.transform.localPosition.x, -320, earnMoney.transform.localPosition.z);
    }
}

private PanelTopUIMenu scrTopMenu;

public GameObject nguiTopAnchor;

/// <summary>
/// Prepares the scene: resets the time scale, registers this object, builds the handler table,
/// hooks the achievement callbacks, keeps the screen awake and re-parents the shared top menu.
/// </summary>
void Start ()
{
    Time.timeScale = 1.0f;
    sndPlayer.stopBGM();

    SceneManager.Instance.SetSceneObject(this.gameObject);

    InitHandlerTable();

    N_AchieveManager.Instance.initAchieveManager ();
    // When the achievement queue empties, OnAllAhieveOut resumes the round flow. Packets the
    // achievement manager does not handle come back through OnUnHandleAhieveOut.
    N_AchieveManager.Instance.achieveAllOutCallBack = OnAllAhieveOut;
    N_AchieveManager.Instance.unHandleAchieveOutCallBack = OnUnHandleAhieveOut;

    Screen.sleepTimeout = SleepTimeout.NeverSleep;

    // The shared top-menu panel is moved under this scene's anchor before its script is
    // initialized with this object.
    AssignManager.Instance.goPanelTopMenu.transform.parent = nguiTopAnchor.transform;
    scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
    scrTopMenu.Init(gameObject);

    PopupManager.Instance.ClearLoading ();
}


public MPSC_SL_OPTION_INFO slotOptionInfo;

/// <summary>
/// Set to Spin by spin() and to End by OnResTableInfo, OnAllAhieveOut and the no-money path. The
/// social and payment handlers show their results only when it is End and otherwise defer them.
/// </summary>
private eSLGameStatus gameStatus;

/// <summary>
/// Adds the packet amounts to the running totals as changes rather than absolute values. For
/// example, n64DBAccount of -100 lowers userTotalAccount by 100.
/// </summary>
IEnumerator OnResChangeAccount(System.Object packet)
{
    MPSC_CHANGE_ACCOUNT pck = packet as MPSC_CHANGE_ACCOUNT;

    GlobalData.userTotalAccount += pck.n64DBAccount;
    GlobalData.userTotalPlayingAccount += pck.n64InplayMoney;
    GlobalData.updateTopMenuMoney();
    // The post-increment logs the current count and then advances it.
    Debug.Log(changeAccountNum++ + " OnResChangeAccount " + pck.n64DBAccount + " " + pck.n64InplayMoney);

    NetworkLock = false;

    yield break;
}

int changeAccountNum = 0;
/// <summary>
/// Set by OnStartGame and by played results. It is echoed into every select, bonus-pick and
/// bonus-reward request.
/// </summary>
private uint dwTableActionID;
/// <summary>
/// A value of -1 means no social round is bound. OnPointTime then adopts the index of the next time
/// packet.
/// </summary>
private int nSocialIndex = 0;
private byte _bFreeSpin_Count;
/// <summary>
/// The setter copies the value to objManager.freeSpinCnt, so objManager from Awake must exist
/// before any assignment.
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
/// Current spin mode. breakContinue switches it, and sendSpinPacket uses it to choose between a
/// paid spin and a free spin.
/// </summary>
public eSpin _espin;
public enum eSpin
{
   Normal,
   FreeSpin
};
/// <summary>
/// Bet tab index captured when a start packet arrives or a paid spin is sent. It selects this
/// player's special count and the bet chip used by MoneyEffect.
/// </summary>
private int sentBetIndex;
public int SentBetIndex
{
    get
    {
        return sentBetIndex;
    }
}
/// <summary>
/// Cleared by every result packet and set by OnStartGame or OnStageClear. breakContinue waits for
/// it before starting another spin.
/// </summary>
private bool _isStageClear;
private bool isStageClear
{
  get{return _isStageClear;}
  set{_isStageClear = value;}
}
/// <summary>
/// Per-bet-tab counts from the server. The log lines read indexes 0 to 3, so the array must hold at
/// least four entries.
/// </summary>
public byte[] specialCollectedCount;
/// <summary>
/// Restores table state on (re)start, enables the spin button once, then forces isStageClear and
/// runs breakContinue to decide what happens next.
/// </summary>
IEnumerator OnStartGame(System.Object packet)
{
    MPSC_SL69_START_GAME pck = packet as MPSC_SL69_START_GAME;

    dwTableActionID = pck.dwTableActionID;

    bFreeSpin_Count = pck.bFreeSpinCnt;
    specialCollectedCount = pck.bSpecial;

    // Runs before SelectedIndex is read on the next line, so sentBetIndex reflects the bet money
    // given in the packet.
    objManager.setBetChipCurrent( pck.dwBetMoney, 25);

    sentBetIndex = objManager.betTabObjs.SelectedIndex;

    Debug.Log ("OnStartGame : ("+sentBetIndex+") " + specialCollectedCount[0] + " " + specialCollectedCount[1] + " " + specialCollectedCount[2] + " " + specialCollectedCount[3]);
    Debug.Log ("OnStartGame --- (freespin cnt : "+pck.bFreeSpinCnt+")");

    if(isFirstStartGametInfo)
    {
        isFirstStartGametInfo = false;
        GameObject.Find("spinBt").GetComponent<BoxCollider>().enabled = true;
    }

    // With free spins pending, the special display is forced. Otherwise it shows the counts for
    // the current tab, plus the spin guide when the player's game point is still 0.
    if(pck.bFreeSpinCnt > 0)
        objManager.setCollectedSpecialForce();
    else
    {
        objManager.setCollectedSpecial(sentBetIndex, true);

        if(AssignManager.Instance.gameLVTopUI.gamePoint == 0)
            objManager.spinGuide.SetActive(true);
    }

    isStageClear = true;
    breakContinue();

    NetworkLock = false;

    yield break;
}

/// <summary>
/// Checks once per frame until a stage-clear signal arrives, then re-enters breakContinue.
/// </summary>
IEnumerator waitStageClear()
{
    while(!isStageClear)
    {
        yield return 0;
    }

    breakContinue();
}

/// <summary>
/// Delays the spin by one frame.
/// </summary>
IEnumerator spinInterval()
{
    yield return 0;
    spin();
}

public void SetFirstView()
{
    isFirstedView = true;
}

private bool isFirstedView = false;
public bool GetFirstView()
{
    return isFirstedView;
}

/// <summary>
/// Decides the step after a round or a start packet. Bet buttons are enabled only on the first call
/// and only when no free spins are pending. A held bankrupt packet is handled before the next spin.
/// </summary>
void breakContinue()
{
    Debug.Log("breakContinue ");
    
    if(!GetFirstView() && bFreeSpin_Count == 0)
        objManager.EnableBetBtInit(true);

    SetFirstView();

    // When the stage is not clear, it returns and lets waitStageClear call back. The first-view
    // step above has already run by then.
    if(!isStageClear)
    {
        StartCoroutine(waitStageClear());
        return;
    }

    if(bankrupPck != null)
    {
        callOnePacketHandle(bankrupPck);
        bankrupPck = null;
    }
    
    // On the first free spin, and when free spins were newly won, it only enters free-spin mode,
    // and the next spin comes from StartFreeSpin. Otherwise the next free spin is sent at once.
    if(bFreeSpin_Count > 0)
    {
        objManager.setSpinBt(3);
        if(_espin != eSpin.FreeSpin)
        {
            _espin = eSpin.FreeSpin;
            objManager.EnterFreeSpinMode();
        }
        else if(freeSpinGet > 0)
        {
            objManager.EnterFreeSpinMode();
        }
        else
        {
            spin();
        }
    }
    else
    {
        if(_espin != eSpin.Normal)
        {
            _espin = eSpin.Normal;
        }

        objManager.setSpinBt(0);
        // The counter drops before spinning. For example, a count of 1 becomes 0, the spin is
        // sent, and auto spin is then switched off while that spin is already in progress.
        if(isAutoSpin)
        {
            nowAutoSpinCnt --;
            spin();

            if(nowAutoSpinCnt <= 0)
                setAutoSpin(false);
        }
    }
}

/// <summary>
/// Spins on the next frame and clears freeSpinGet, so later breakContinue calls spin directly
/// instead of re-entering free-spin mode.
/// </summary>
public void StartFreeSpin()
{
    StartCoroutine(spinInterval());
    freeSpinGet = 0;
}


public Spine.Unity.SkeletonAnimation btnAutoSpin;

/// <summary>
/// Opens the list only when auto spin is off and the list is hidden. Any other click switches auto
/// spin off and leaves the list's visibility as it is.
/// </summary>
public void showAutoSpinList()
{
    if(!isAutoSpin && !objManager.autoSpinList.activeSelf)
    {
        sndPlayer.playSound((int)N_SoundPlayer.SFX.EFF_BTN2);
        objManager.autoSpinList.SetActive(true);
    }
    else
    {
        sndPlayer.playSound((int)N_SoundPlayer.SFX.EFF_BTN2);
        setAutoSpin(false);
    }
}

public void selectAutoSpin(tk2dUIItem p_item)
{
    // Item names must be "autoSpin" followed only by digits; "autoSpin2", for example, picks
    // autoSpinCnts[2]. Any other suffix makes int.Parse throw.
    int index = int.Parse(p_item.name.Replace("autoSpin", string.Empty));
    setAutoSpin(true, objManager.autoSpinCnts[index]);
    objManager.autoSpinList.SetActive(false);
}

private int _nowAutoSpinCnt = 0;
/// <summary>
/// Turning auto spin on stores the count. If the table is idle (End) with no free spins, it spins
/// immediately and uses up one count; otherwise breakContinue uses the counts later. Both paths set
/// the "auto" animation, and Reset restarts the skeleton.
/// </summary>
private void setAutoSpin(bool p_isAuto, int p_autoSpinCnt = 0)
{
    Debug.Log("setAutoSpin : " + p_isAuto +" " +  p_autoSpinCnt);
    if(p_isAuto)
    {
        isAutoSpin = true;
        btnAutoSpin.AnimationName = "auto";
        nowAutoSpinCnt = p_autoSpinCnt;
        autoSpinCntTxt.gameObject.SetActive(true);
        objManager.spinGuide.SetActive(false);
        if(gameStatus == eSLGameStatus.End && bFreeSpin_Count == 0)
        {
            // Choosing 10 shows 9 once the first spin is sent. A count of 1 reaches 0 here and
            // immediately turns auto spin off again.
            nowAutoSpinCnt--;
            spin();
            if(nowAutoSpinCnt <= 0)
                setAutoSpin(false);
        }
    }
    else
    {
        btnAutoSpin.AnimationName = "auto";
        autoSpinCntTxt.gameObject.SetActive(false);
        isAutoSpin = false;
    }

    btnAutoSpin.Reset();
}

public void autoSpinOff()
{
    setAutoSpin(false);
}

public tk2dTextMesh autoSpinCntTxt;
/// <summary>
/// Every assignment rewrites the label, so autoSpinCntTxt must be assigned before the count is set.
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
/// gameStatus becomes Spin even when sendSpinPacket then exits early because of isSpined or
/// quitting. Only the no-money path sets it back to End.
/// </summary>
public void spin()
{
    gameStatus = eSLGameStatus.Spin;
    StartCoroutine(sendSpinPacket());
}
GameObject spinTimeMsgToast;

/// <summary>
/// Removes any network-warning toast that is still showing when this object is destroyed.
/// </summary>
void OnDestroy()
{
    if(spinTimeMsgToast != null)
    {
        Destroy(spinTimeMsgToast);
    }
}

/// <summary>
/// Clears any earlier toast, waits 10 seconds, then shows the check-network message. It is started
/// by name so StopCoroutine(string) can cancel it.
/// </summary>
IEnumerator spinTimeCheck()
{
    if(spinTimeMsgToast != null)
    {
        Destroy(spinTimeMsgToast);
    }
    yield return new WaitForSeconds(10);
    spinTimeMsgToast = PopupManager.Instance.showToastMsg(StringPack.STRING_CHECK_NET_CONDITION, 10000, 1000);
}
/// <summary>
/// Restarts the 10-second wait from zero each time a spin request is sent.
/// </summary>
private void startSpinTimeToast()
{
    stopSpinTimeToast();
    StartCoroutine("spinTimeCheck");
}

/// <summary>
/// Cancels the pending wait and tells an existing toast to fade with time 0. DontRequireReceiver
/// keeps SendMessage from logging an error when no receiver exists.
/// </summary>
private void stopSpinTimeToast()
{
    StopCoroutine("spinTimeCheck");
    if(spinTimeMsgToast != null)
    {
        spinTimeMsgToast.SendMessage("setFadeTime", 0, SendMessageOptions.DontRequireReceiver);
    }
}

/// <summary>
/// True in both modes where spins start without the player, auto spin and free spin.
/// </summary>
public bool IsAutoSpin
{
    get
    {
        return isAutoSpin || (_espin == eSpin.FreeSpin);
    }
}

/// <summary>
/// Set 0.1 seconds after a select request is sent and cleared in onBreakEnd. While it is set,
/// sendSpinPacket returns without sending.
/// </summary>
private bool isSpined = false;
/// <summary>
/// Builds and sends the select request. A paid spin is charged to the local money before the server
/// replies; a free spin charges nothing and is counted for the result popup.
/// </summary>
public IEnumerator sendSpinPacket()
{
    if(N_GData.instance.isGameQuiting)
    {
        yield break;
    }

    if(isSpined)
        yield break;

    MPCS_SL69_SELECT_REQ selectResPck = new MPCS_SL69_SELECT_REQ();
    selectResPck.HWord = FPPacketSL69.HPD_SL69;
    selectResPck.LWord = FPPacketSL69.MPCS_SL69_SELECT_REQ_TAG;
    startSpinTimeToast();

    PopupManager.Instance.hideJackpotGuide();
    
    Int64 lGameMoney = GlobalData.g_lGameMoney;

    switch(_espin)
    {
    case eSpin.Normal:
        sndPlayer.playBGM((int)N_SoundPlayer.BGM.BONUSBGM1);
        objManager.setSpinBt(1);
        sentBetIndex = objManager.betTabObjs.SelectedIndex;
        // Total bet is chip × selected lines; for example, a chip of 100 on 25 lines sends 2500.
        selectResPck.dwBetMoney = (uint)objManager.getBetChip() * objManager.getSelectedLine ();
        selectResPck.bActionType = 0;
        lGameMoney -= objManager.getBetChip() * objManager.getSelectedLine ();
        // When money runs short, nothing is sent: the toast timer stops, a store offer appears
        // unless the lowest tab (index 0) is selected, and the table returns to End with auto spin
        // cleared.
        if(lGameMoney < 0)
        {
            Debug.LogWarning("Error not Money " + lGameMoney);

            stopSpinTimeToast();

            if(sentBetIndex != 0)
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_STORE_GETCHIP,PopupManager.Instance.ShowStore,false);

            gameStatus = eSLGameStatus.End;
            nowAutoSpinCnt = 0;
            objManager.setSpinBt(0);
            isAutoSpin = false;
            yield break;
        }
        // The same total bet is added to the global point and to the game-level gauge points.
        GlobalData.g_lFPPoint += objManager.getBetChip() * objManager.getSelectedLine ();
        AssignManager.Instance.gameLVTopUI.gamePoint += objManager.getBetChip() * objManager.getSelectedLine ();
        scrTopMenu.goUserProfile.GetComponent<CasinoProfile> ().OnChangeExp ();

        GlobalData.SetUserGameMoney(lGameMoney);
        break;
    case eSpin.FreeSpin:
        // Counts free spins played for the free-spin result popup. OnExtraGameResult resets it.
        bFreeSpinedCount ++;
        sndPlayer.playBGM((int)N_SoundPlayer.BGM.BONUSBGM3);
        objManager.setSpinBt(3);
        selectResPck.dwBetMoney = (uint)objManager.getBetChip() * objManager.getSelectedLine ();
        selectResPck.bActionType = (byte)FPDefineSL69.ME_SL69_ACTION_TYPE.FREE_SPIN;
        break;
    }

    scrTopMenu.goUserProfile.GetComponent<CasinoProfile> ().UpdateMoneyAni (GlobalData.g_lTotAccount, 0.5f);

    selectResPck.dwTableActionID = dwTableActionID;
    selectResPck.wKeyIndex = 0;
    selectResPck.bRelay = 0;
    selectResPck.bPacketType = 0;

    Debug.Log("spin bet " + selectResPck.dwBetMoney*objManager.getSelectedLine ());

    NetworkManager.SendPacketToGame(selectResPck);
    // Symbols start dropping as soon as the request goes out, without waiting for the reply.
    symbolController.dropAllSymbol();
    yield return new WaitForSeconds(0.1f);

    isSpined = true;
    yield return 0;
}

#region btnClick
/// <summary>
/// Acts on the button's current animation name. From spin_idle it ignores the click in auto or
/// free-spin mode, otherwise plays the click animation once and spins when it completes. Removing
/// the handler before adding it keeps exactly one subscription.
/// </summary>
public void spinClick()
{
    if(objManager.spinBtn.AnimationName == "spin_idle")
    {
        if(isAutoSpin)  return;
        if(_espin != eSpin.Normal) return;

        objManager.spinGuide.SetActive(false);
        objManager.spinBtn.AnimationName = "spin_click";
        objManager.spinBtn.loop = false;
        objManager.spinBtn.Reset();
        objManager.spinBtn.state.Complete -= OnClickSpin;
        objManager.spinBtn.state.Complete += OnClickSpin;
        sndPlayer.playSound((int)N_SoundPlayer.SFX.SLOT_spin1);
    }
    else if(objManager.spinBtn.AnimationName == "skip_idle")
    {
        objManager.spinBtn.AnimationName = "skip_click";
        objManager.spinBtn.loop = false;
        objManager.spinBtn.Reset();
        objManager.spinBtn.state.Complete -= OnClickSkip;
        objManager.spinBtn.state.Complete += OnClickSkip;
        symbolController.skipAni();
    }
    else if(objManager.spinBtn.AnimationName == "skip_disable")
    {
        return;
    }
}

/// <summary>
/// Unsubscribes first so later completions on the same skeleton do not spin again.
/// </summary>
void OnClickSpin(Spine.AnimationState state, int trackIndex, int loopCount)
{
    objManager.spinBtn.state.Complete -= OnClickSpin;

    spin();
}

void OnClickSkip(Spine.AnimationState state, int trackIndex, int loopCount)
{
    objManager.spinBtn.state.Complete -= OnClickSkip;
    objManager.setSpinBt(4);
}

/// <summary>
/// Registers the completed quest, lets the quest manager show it and releases the lock.
/// </summary>
IEnumerator OnResQuestComplete(System.Object packet)
{
    MPSC_QUEST_COMPLETE pck = packet as MPSC_QUEST_COMPLETE;

    Debug.Log("Quest Complete Packet : "+ pck.wQuestInx);
    QuestManager.Instance.RegisterCompleteQuest(pck.wQuestInx);
    QuestManager.Instance.CheckShowCompleteQuest();
    NetworkLock = false;
    yield break;
}

#endregion btnclick

/// <summary>
/// When entering the bonus game and the board has no way, it re-requests bonus info.
/// bEnterToBonusGame stays true, so the next reply comes back through this branch. Otherwise it
/// plays the bonus intro and board setup in order. Packets that arrive outside entry only re-check
/// the board.
/// </summary>
IEnumerator OnResBonusInfo(System.Object packet)
{
    MPSC_SL69_BONUS_INFO pck = packet as MPSC_SL69_BONUS_INFO;

    if(bEnterToBonusGame)
    {
        if(symbolController.fastCheckNoway(pck.bSymbols))
        {
            Debug.Log("No way!!! re request bonus info !!!");
            StartCoroutine(intoBonusGame());
            yield break;
        }

        bEnterToBonusGame = false;
        bonusGameStart.gameObject.SetActive(true);
        bonusGameStart.Reset();
        // Each nested coroutine is yielded on so the intro, drop, data load and placement run one
        // after another.
        yield return StartCoroutine(objManager.StartBonusGame());

        symbolController.dropAllSymbol();
        yield return new WaitForSeconds(1f);
        
        symbolController.setSymbolData(pck.bSymbols);
        yield return StartCoroutine(symbolController.checkPlace2Enum());
        bonusGameStart.gameObject.SetActive(false);
        symbolController.showTouchHandInit();
        bonusGameTouchMessageObj.SetActive(true);
        // When the touch message hides, the hand hint moves to a breakable symbol.
        bonusGameTouchMessageObj.GetComponent<CandyBreakSlotYouHaveFreeSpin>().callBackObj = onHideBonusGameTouchMessage;
    }
    else
    {
        symbolController.checkPlace2();
    }
}

void onHideBonusGameTouchMessage()
{
    symbolController.moveHandToBreakable();
}

public GameObject bonusGameTouchMessageObj;

/// <summary>
/// Sends the picked column and row with the current table action id.
/// </summary>
public void SendPickSymbol(byte col, byte row)
{
    MPCS_SL69_BONUS_PICK_REQ bonusPickReqPck = new MPCS_SL69_BONUS_PICK_REQ();
    bonusPickReqPck.HWord = FPPacketSL69.HPD_SL69;
    bonusPickReqPck.LWord = FPPacketSL69.MPCS_SL69_BONUS_PICK_REQ_TAG;
    bonusPickReqPck.wKeyIndex = 0;
    bonusPickReqPck.bRelay = 0;
    bonusPickReqPck.bPacketType = 0;
    bonusPickReqPck.bColumn = col;
    bonusPickReqPck.bRow = row;
    bonusPickReqPck.dwTableActionID = dwTableActionID;
    Debug.Log("bonus pick request " + col + ", " + row);
    NetworkManager.SendPacketToGame(bonusPickReqPck);
}
/// <summary>
/// One-shot flag. It makes OnPacket queue the next extra-game result for OnExtraGameResult instead
/// of giving it to the achievement manager.
/// </summary>
private bool waitingBonusGameReward;
public void SendBonusReward()
{
    waitingBonusGameReward = true;
    MPCS_SL69_BONUS_RESULT_REQ bonusRewardReqPck = new MPCS_SL69_BONUS_RESULT_REQ();
    bonusRewardReqPck.HWord = FPPacketSL69.HPD_SL69;
    bonusRewardReqPck.LWord = FPPacketSL69.MPCS_SL69_BONUS_RESULT_REQ_TAG;
    bonusRewardReqPck.wKeyIndex = 0;
    bonusRewardReqPck.bRelay = 0;
    bonusRewardReqPck.bPacketType= 0;
    bonusRewardReqPck.dwTableActionID = dwTableActionID;
    Debug.Log("bonus reward request ");
    NetworkManager.SendPacketToGame(bonusRewardReqPck);
}

/// <summary>
/// Only waits p_time seconds; a caller must yield on it to get any delay.
/// </summary>
IEnumerator popNextInterval(float p_time)
{
    yield return new WaitForSeconds(p_time);
}

/// <summary>
/// The parameter hides the field of the same name. One packet is taken from the given queue and
/// dispatched; unlisted types are dropped.
/// </summary>
public void popPacketQueue(Queue<object> packetQueue)
{
    lock(packetQueue)
    {
        object packet = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;
        if(packet != null)
        {
            Type t = packet.GetType();
            if(handlerTable.ContainsKey(t))
            {
                StartCoroutine(handlerTable[t](packet));
            }
        }
        else
        {
            return;
        }
    }
}

/// <summary>
/// Dispatches at once, bypassing both queues and NetworkLock. Deferred packets are replayed this
/// way.
/// </summary>
public void callOnePacketHandle(object p_packet)
{
    Type t = p_packet.GetType();
    if(handlerTable.ContainsKey(t))
    {
        StartCoroutine(handlerTable[t](p_packet));
    }
}

bool networkLock = false;

/// <summary>
/// Routes each packet: achievement info goes to the achievement manager, and an extra-game result
/// is queued only while a bonus reward is awaited. A bankrupt packet is held, replacing any earlier
/// one, until breakContinue. Everything else is queued.
/// </summary>
public void OnPacket(System.Object pck)
{
    Type type = pck.GetType();
    Debug.Log("OnPacket ####### " + type.ToString());
    
    if (typeof(MPSC_ACHIEVE_INFO) == type)
    {
        N_AchieveManager.Instance.addAchieve (pck);
    }
    else if (typeof(MPSC_SL69_EXTRAGAME_RESULT) == type)
    {
        if(waitingBonusGameReward)
        {
            waitingBonusGameReward = false;
            lock (packetQueue)
            {
                packetQueue.Enqueue (pck);
            }
        }
        else
        {
            N_AchieveManager.Instance.addAchieve (pck);
        }
    }
    else if(typeof(MPSC_BANKRUPT) == type)
    {
        bankrupPck = pck;
    }
    else
    {
        lock (packetQueue)
        {
            packetQueue.Enqueue (pck);
        }
    }
}
/// <summary>
/// Queued for priority handling in Update.
/// </summary>
public void OnQuickPacket(System.Object pck)
{
    lock (quickPacketQueue)
    {
        quickPacketQueue.Enqueue (pck);
    }
}

/// <summary>
/// Pumps the network each frame, then handles at most one packet while unlocked. If a quick packet
/// was taken, even one without a handler, the normal queue waits until the next frame.
/// </summary>
void Update()
{
    if (NetworkManager.instance)
    {
        NetworkManager.instance.PopPacket ();
    }
    if(!NetworkLock)
    {
        lock (quickPacketQueue)
        {
            object packet = quickPacketQueue.Count > 0 ? quickPacketQueue.Dequeue() : null;
            if (packet != null)
            {
                Type t = packet.GetType();
                if(handlerTable.ContainsKey(t))
                {
                    Debug.Log("Quick Packet Queue Deque! " + t.Name);
                    StartCoroutine(handlerTable[t](packet));
                }
                return;
            }
        }

        lock (packetQueue)
        {
            object packet = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;

            if (packet != null)
            {
                Type t = packet.GetType();
                if(handlerTable.ContainsKey(t))
                {
                    Debug.Log("Packet Queue Deque! " + t.Name);
                    StartCoroutine(handlerTable[t](packet));
                }
                else
                {
                    // Packets without a handler are logged and discarded.
                    Debug.Log("Received Game Packet, but Not handled. " + packet.GetType().Name);
                }
            }
            else
            {
                return;
            }
        }
    }
}
/// <summary>
/// Gains of zero or less show no effect.
/// </summary>
public void showCointEffect(long p_gainMoney)
{
    if (p_gainMoney <= 0)
        return;

    Debug.Log ("showCoinEffect");
    CPopupManager.Instance.showEarnMoneyCoinEff(p_gainMoney, 0, 0);
}

/// <summary>
/// Plays the coin animation with total bet n64BetChip[sentBetIndex] × lines and tweens the label
/// from 0 over 0.7 s. It adds the gain to the playing account, updates the top menu after 1.5 s and
/// hides the label 1 s later.
/// </summary>
IEnumerator MoneyEffect(long earn)
{
    Debug.Log("MoneyEffect Money:"+earn);
    PassCoin coin = new PassCoin();
    coin.lEarn = earn;
    coin.lTotalBet = objManager.n64BetChip[sentBetIndex] * objManager.getSelectedLine ();
    scrTopMenu.CoinAnimation (coin, new Vector3(110f,-75f,0f));
    earnMoney.gameObject.SetActive (true);
    earnMoney.longValue = 0;
    earnMoney.originalValue = 0;
    earnMoney.setLabelLongTextTween (earn, 0f, 0.7f);
    GlobalData.userTotalPlayingAccount += earn;
    yield return new WaitForSeconds(1.5f);
    Debug.Log("updateTopMenuMoney:"+earn);
    GlobalData.updateTopMenuMoney();
    yield return new WaitForSeconds(1f);
    earnMoney.gameObject.SetActive (false);
}

private bool isFirstSpecialCheck;
private ushort wTimeForSocial = 0;
/// <summary>
/// Lowers wTimeForSocial once per second until it is stopped by name.
/// </summary>
IEnumerator timerMinus()
{
    while(true)
    {
        yield return new WaitForSeconds(1);
        wTimeForSocial --;
    }
}

/// <summary>
/// Time packet for a social index other than the bound one. socialResultPopClose replays it once
/// the current social round ends.
/// </summary>
private MPSC_SL69_POINT_TIME pointTimePck = null;
/// <summary>
/// Latest social-info packet that arrived while not idle or for another index. It is replayed
/// later, and a newer one replaces it.
/// </summary>
private MPSC_SL69_SOCIAL_INFO socialPointPrePck = null;
/// <summary>
/// Payment result held while the game is busy or achievements are pending; OnAllAhieveOut replays
/// it.
/// </summary>
private object paymentPacket = null;
/// <summary>
/// Filled by OnResTableInfo. OnResRStatusInfo reads index 3, so it needs at least four entries by
/// then.
/// </summary>
private long[] n64BetChip = {};
public int specialCollectCnt = 0;
private long resultGainMoney = 0;
private int freeSpinGet = 0;
/// <summary>
/// Set when a result reports bBonus == 1. It steers onBreakEnd, OnAllAhieveOut and OnResBonusInfo
/// toward the bonus game.
/// </summary>
private bool bEnterToBonusGame = false;

public Spine.Unity.SkeletonAnimation bonusGameStart;
private object bankrupPck = null;

/// <summary>
/// Adopts the packet's index when unbound. For the bound index it shows either the saved countdown
/// or the packet's time, then replays deferred social info. A packet for another index is saved and
/// counted down. For example, index 4 with wTime 60 while bound to 3 is saved; after the popup
/// closes it is replayed, shows about 52 if 8 seconds passed, and the saved packet is cleared.
/// </summary>
IEnumerator OnPointTime(System.Object packet)
{
    MPSC_SL69_POINT_TIME pck = packet as MPSC_SL69_POINT_TIME;
    StopCoroutine("timerMinus");
    if(nSocialIndex == -1)
        nSocialIndex = pck.nSocialIndex;
    Debug.Log("OnPointTime SocialIndex:" + pck.nSocialIndex + " Time:" +  pck.wTime);
    if(nSocialIndex == pck.nSocialIndex)
    {
        if(pointTimePck != null && pointTimePck.nSocialIndex == pck.nSocialIndex)
        {
            objManager.socialTimerNormal.setTimeText(wTimeForSocial, true);
            if(objManager.freespinModeObj.gameObject.activeSelf)
            {
                objManager.socialTimerFreespin.setTimeText(wTimeForSocial, true);
            }
            Debug.Log("set before time " + pck.nSocialIndex + " Time:" + wTimeForSocial);
        }
        else
        {
            objManager.socialTimerNormal.setTimeText(pck.wTime, true);
            if(objManager.freespinModeObj.gameObject.activeSelf)
            {
                objManager.socialTimerFreespin.setTimeText(pck.wTime, true);
            }
            Debug.Log("set  time " + pck.nSocialIndex + " Time:" + pck.wTime);
        }

        if(socialPointPrePck != null)
        {
            StartCoroutine(handlerTable[typeof(MPSC_SL69_SOCIAL_INFO)](socialPointPrePck));
        }
        socialPointPrePck = null;
        // A saved packet for another index keeps its countdown running; otherwise the saved packet
        // is no longer needed.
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

IEnumerator OnResSeatInfo(System.Object packet)
{
    MPSC_SEAT_INFO pck = packet as MPSC_SEAT_INFO;
    
    userInfoManager.setSeatState(pck);

    yield break;
}
IEnumerator OnResSitDown(System.Object packet)
{
    MPSC_SEAT_DOWN3 pck = packet as MPSC_SEAT_DOWN3;

    userInfoManager.addUserInfo(pck.cSeat,pck.rSeatData, true);
    yield break;
}
/// <summary>
/// Applies points only for the bound index while idle; otherwise it keeps the packet for later.
/// </summary>
IEnumerator OnSocialInfo(System.Object packet)
{
    MPSC_SL69_SOCIAL_INFO pck = packet as MPSC_SL69_SOCIAL_INFO;

    if(pck.nSocialIndex == nSocialIndex && gameStatus == eSLGameStatus.End)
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
/// Only player chat messages are shown, as an emoticon at the sender's seat; other message types
/// are ignored.
/// </summary>
IEnumerator OnSysMsg(System.Object packet)
{
    MPBT_MSG pck = packet as MPBT_MSG;

    if(pck.bType == (byte)MPBT_MSG.Type.eB_CHAT_PLAYER)
    {
        Debug.Log("Robin Emoticon ________________________________________ : " + pck.pMsg);
        userInfoManager.showEmoticon(pck.cSeat, pck.pMsg);
    }

    yield break;
}

public void OnClickEmoticon()
{
    sndPlayer.playSound((int)N_SoundPlayer.SFX.EFF_BTN2);
    PopupManager.Instance.ShowEmoticon();
}

/// <summary>
/// Zeroes the table point and the 12 user point slots and unbinds the social index. It then replays
/// a saved time packet and, if idle, resumes the achievement queue.
/// </summary>
public void socialResultPopClose()
{
    objManager.setSocialPoint(0);
    long[] pp = new long[12];
    userInfoManager.setUsersSoclaiPoint(pp);
    
    nSocialIndex = -1;

    if(pointTimePck != null)
        StartCoroutine(handlerTable[typeof(MPSC_SL69_POINT_TIME)](pointTimePck));

    if(gameStatus == eSLGameStatus.End)
        N_AchieveManager.Instance.popNextAchieve ();
}

/// <summary>
/// The social result is shown only when idle with no pending achievements; otherwise it waits for
/// OnAllAhieveOut. The lock is released either way.
/// </summary>
IEnumerator OnPointPayment(System.Object packet)
{
    MPSC_SL69_POINT_PAYMENT pck = packet as MPSC_SL69_POINT_PAYMENT;
    if(gameStatus == eSLGameStatus.End && N_AchieveManager.Instance.achieveCnt == 0)
    {
        userInfoManager.showSocialResult(pck);
        paymentPacket = null;
    }
    else
    {
        paymentPacket = packet;
    }

    networkLock = false;
    yield break;
}

/// <summary>
/// Loads the initial table: bet chips, social time limit and seats. It then finds this player's
/// seat by user number and corrects g_bMySeat to that array index. If the player is not found, the
/// seat becomes -1 and the playing money 0.
/// </summary>
IEnumerator OnResTableInfo(System.Object packet)
{
    MPSC_SL69_TABLE_INFO pck = packet as MPSC_SL69_TABLE_INFO;

    GlobalData.userTotalAccount = pck.n64DBAccount;
    nSocialIndex = -1;

    Debug.Log("nSocialIndex OnResTableInfo " + nSocialIndex + " DBAccount = " + pck.n64DBAccount);

    n64BetChip = pck.n64BetChip;

    // Both timers share the same limit, so they count against the same maximum.
    objManager.socialTimerNormal.maxTimeValue = (float)pck.wSocialLimitTime;
    objManager.socialTimerFreespin.maxTimeValue = (float)pck.wSocialLimitTime;

    objManager.setBetChips(pck.n64BetChip);

    userInfoManager.addUsersInfo(pck.rSeatData);

    if(GlobalData.g_bMySeat >= 0)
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

GameObject msgPop;
/// <summary>
/// After a free-spin result closes, the level check passes once per instance and is then skipped.
/// </summary>
bool isLockCheck = false;
/// <summary>
/// The first entry matching the current game type decides. If the player's level is below its
/// usrLv, a popup leads back to the lobby and the achievement queue is not resumed.
/// </summary>
public void freeSpinResultClose()
{
    NetworkLock = false;

    if(!isLockCheck)
    {
        foreach (SimpleJSON.JSONNode node in N_GData.instance.gameOpenConditionByUserLv)
        {
            if (node ["gameType"].AsInt == LobbyManager.Instance.bGameType)
            {
                if (GlobalData.g_bLevel < node ["usrLv"].AsInt)
                {
                    msgPop = PopupManager.Instance.CreatePopup_Ok (string.Format (StringPack.STRING_EVENT_OUT_MSG, node ["usrLv"].Value), onEventOutMsgClose, false);
                    return;
                }
                break;
            }
        }

        isLockCheck = true;
    }

    N_AchieveManager.Instance.popNextAchieve ();
}

/// <summary>
/// Releases the lock and the bonus-locked buttons. It shows the spin guide only when no auto or
/// free spins remain, then resumes achievements.
/// </summary>
public void bonusGameResultClose()
{
	NetworkLock = false;


    objManager.EnableBtnsForBonusGame();
    if(!isAutoSpin && objManager.freeSpinCnt == 0)
        objManager.spinGuide.SetActive(true);

	N_AchieveManager.Instance.popNextAchieve ();
}

/// <summary>
/// Plays the button sound only when the bonus game earned money.
/// </summary>
public void ShowEarnMoney()
{
    if(earnBonusMoney > 0)
        sndPlayer.playSound((int)N_SoundPlayer.SFX.EFF_BTN2);
}

/// <summary>
/// Leaves for the lobby and stops every coroutine on this component.
/// </summary>
public void onEventOutMsgClose()
{
    Destroy(msgPop);
    NetworkManager.instance.OnGotoCasinoLobby();

    StopAllCoroutines();
}

/// <summary>
/// Counts results for the level UI; with gameResultShowCnt 5, the animation plays on every fifth
/// result. It records the gain, special counts and free spins. Spin modes 0 and 1 load the board,
/// wait 1 s, place the symbols, wait dropWaitTime, then start the break. The table action id is
/// updated only in that branch.
/// </summary>
IEnumerator OnResResultInfo(System.Object packet)
{
    stopSpinTimeToast();

    AssignManager.Instance.gameLVTopUI.gameResultCnt++;
    if (AssignManager.Instance.gameLVTopUI.gameResultCnt >= AssignManager.Instance.gameLVTopUI.gameResultShowCnt )
    {
        AssignManager.Instance.gameLVTopUI.showAni ();
        AssignManager.Instance.gameLVTopUI.gameResultCnt = 0;
    }

    freeSpinGet = 0;
    MPSC_SL69_RESULT_INFO pck = packet as MPSC_SL69_RESULT_INFO;
    resultGainMoney = pck.n64GainMoney;
    // Stays false until a stage-clear or start packet arrives, so breakContinue cannot start the
    // next spin early.
    isStageClear = false;
    
    specialCollectCnt = pck.bSpecial[sentBetIndex];
    specialCollectedCount = pck.bSpecial;

    bFreeSpin_Count = pck.bFreeSpin_Count;

    Debug.Log("bFreeSpin_Count " + bFreeSpin_Count + "  bSpinMode " + pck.bSpinMode + "  bBonus " + pck.bBonus + "   gainMoney ::: " + resultGainMoney);
    Debug.Log("specialCollectCount " + sentBetIndex + ") " + specialCollectedCount[0] + " " + specialCollectedCount[1] + " " + specialCollectedCount[2] + " " + specialCollectedCount[3] );

    if(pck.bSpinMode  ==  0 || pck.bSpinMode == 1)
    {
        symbolController.setSymbolData(pck.result);
        yield return new WaitForSeconds(1f);
        symbolController.checkPlace();
        yield return new WaitForSeconds(CandyBreakSymbolGenerator.dropWaitTime);

        symbolController.startBreak();
        dwTableActionID = pck.dwTableActionID;
    }
    
    NetworkLock = false;
    bEnterToBonusGame = pck.bBonus == 1;
    yield break;
}

/// <summary>
/// Called while a break continues and switches the spin button to state 2.
/// </summary>
public void onBreakContinue()
{
    Debug.Log("onBreakContinue !!!");
    objManager.setSpinBt(2);
}

/// <summary>
/// Runs when the break finishes. It queues the TimeBonus request unless the "timebonus" key is
/// stored, and the parameter callback returns false when there is no USN or login token. It shows
/// coins unless a big win is pending and allows the next spin. It then passes control to the
/// achievement manager, which ends in OnAllAhieveOut.
/// </summary>
public void onBreakEnd()
{
    sndPlayer.stopBGMContinue();
    Debug.Log("onBreakEnd !!!");

    if(!PlayerPrefs.HasKey("timebonus"))
        AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create().SetController("/TimeBonus").SetParam(new MGASClient.MGASSetParam(el => {
            if(GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
                return false;

            el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken).AddURiParam(0);

            return true;
        })).SetCallback (ApiTimeBonusCallback));
    if(resultGainMoney > 0 && !N_AchieveManager.Instance.isHasBigWin())
    {
        showCointEffect(resultGainMoney);
    }
    AssignManager.Instance.gameLVTopUI.updateGage();
    scrTopMenu.goUserProfile.GetComponent<CasinoProfile> ().OnChangeExp ();
    isSpined = false;

    if(!bEnterToBonusGame)
    {
        objManager.setSpinBt(1);
    }

    N_AchieveManager.Instance.totalBet = objManager.getTotalBet ();
    N_AchieveManager.Instance.popNextAchieve ();
}

/// <summary>
/// Adds the A1_CD, A2_CD, USN and login_token body parameters and returns true.
/// </summary>
private static MGASClient.MGASSetParam dsp = (el) => {
    el.AddBodyParam("A1_CD", MGASClient.MGASMD.CurrentMD._conf_id)
    .AddBodyParam("A2_CD", MGASClient.MGASMD.CurrentMD.game_id)
    .AddBodyParam("USN", GlobalData.g_iUSN)
    .AddBodyParam("login_token", GlobalData.g_strLoginToken);
    return true;
};

/// <summary>
/// Maps the same four parameter names to positions 0 to 3.
/// </summary>
private static Dictionary<string, int> dsq = new Dictionary<string, int>{
    {"A1_CD", 0},
    {"A2_CD", 1},
    {"USN", 2},
    {"login_token", 3}
};


/// <summary>
/// On success it parses the reply and ignores unparsable text. For PROC_STAT "00" it registers the
/// time bonus, rechecking the stored key because the reply arrives later. The other listed codes do
/// nothing. A failed request only logs.
/// </summary>
private void ApiTimeBonusCallback(MGASClient.RESULT result, string text)
{
    if(result == MGASClient.RESULT.SUCCESS)
    {
        Debug.Log(string.Format("CBApiTimeBonusCollect => {0}", text));
        SimpleJSON.JSONNode node = SimpleJSON.JSON.Parse(text);
        if(node == null)
            return;

        Debug.Log("WWManager::ReceiveApi Node:" + node.ToString());

        switch(node["Result"]["PROC_STAT"].Value)
        {
        case "00":
            {
                if(PlayerPrefs.HasKey("timebonus"))
                {
                    return;
                }

                int _bonusType = node["List"]["BONUS_TYPE"].AsInt;
                int _remainTime = node["List"]["REMAIN_SECOND"].AsInt;
                GameManager.Instance.RegisterTimeBonus(_bonusType, _remainTime);
            }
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
/// Requests bonus info; the reply is handled by OnResBonusInfo.
/// </summary>
public IEnumerator intoBonusGame()
{
    MPCS_SL69_BONUS_INFO_REQ bonusInfoReqPck = new MPCS_SL69_BONUS_INFO_REQ();
    bonusInfoReqPck.HWord = FPPacketSL69.HPD_SL69;
    bonusInfoReqPck.LWord = FPPacketSL69.MPCS_SL69_BONUS_INFO_REQ_TAG;
    bonusInfoReqPck.wKeyIndex = 0;
    bonusInfoReqPck.bRelay = 0;
    bonusInfoReqPck.bPacketType = 0;
    Debug.Log("bonus info request ");
    NetworkManager.SendPacketToGame(bonusInfoReqPck);
    yield return 0;
}

/// <summary>
/// Saves local and server totals for the top-money reconciliation, leaves for the lobby and stops
/// all coroutines here, including the timers.
/// </summary>
IEnumerator OnCloseInfo(System.Object packet)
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
/// Shows the bankrupt and offer popups, then keeps NetworkLock cleared only after 2 seconds.
/// </summary>
IEnumerator OnResBankrupt(System.Object packet)
{
    MPSC_BANKRUPT pck = packet as MPSC_BANKRUPT;

    Debug.Log("OnResBankrupt" + " dwBankruptSeatMark:" + pck.dwBankruptSeatMark);
    PopupManager.Instance.ShowBankup();
    PopupManager.Instance.ShowOffer();

    yield return new WaitForSeconds(2.0f);

    NetworkLock = false;
}

IEnumerator OnResRStatusInfo(System.Object packet)
{
    MPSC_R_STATUS_INFO pck = packet as MPSC_R_STATUS_INFO;

    // Type 4 carries the jackpot amount. The guide is initialized only the first time, using
    // n64BetChip[3] and the full chip list from the table info.
    if(pck.bType == 4)
    {
        AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().OnJackpotRenew(pck.n64Data);

        if(!isJackpotGuideShow)
        {
            PopupManager.Instance.initJackpotGuide(0, null, pck.n64Data, n64BetChip[3],n64BetChip);
            PopupManager.Instance.setJackPotGuideMyPos(objManager.betTabObjs.SelectedIndex);
            isJackpotGuideShow = true;
        }

        JackpotMoney = pck.n64Data;
    }

    NetworkLock = false;
    yield break;
}

private bool isJackpotGuideShow = false;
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
private long jackpotMoney = 0;
/// <summary>
/// Releases a breakContinue that is waiting in waitStageClear.
/// </summary>
IEnumerator OnStageClear(System.Object packet)
{
    isStageClear = true;
    yield break;
}


private long earnBonusMoney = 0;
/// <summary>
/// Type 2 stores the bonus total, shows coins unless a big win is pending and opens the result
/// whose close callback releases the lock. Type 1 shows the free-spin count and total, then resets
/// the count. Any other type releases the lock immediately.
/// </summary>
IEnumerator OnExtraGameResult(System.Object packet)
{
    MPSC_SL69_EXTRAGAME_RESULT pck = packet as MPSC_SL69_EXTRAGAME_RESULT;

    Debug.Log("OnExtraGameResult : " + (FPDefineSL69.ME_SL69_ACTION_TYPE)pck.bType + " " + pck.n64TotalEarnMoney + " ");

    if(pck.bType == 2) // bonusGame
    {
        earnBonusMoney = pck.n64TotalEarnMoney;
        if(!N_AchieveManager.Instance.isHasBigWin())
        {
            showCointEffect(earnBonusMoney);
        }

        objManager.showBonusGameResult(pck.n64TotalEarnMoney, bonusGameResultClose);
    }
    else if(pck.bType == 1) // freespin
    {
        objManager.showFreeSpinResult(bFreeSpinedCount, pck.n64TotalEarnMoney, freeSpinResultClose);
        bFreeSpinedCount = 0;
    }
    else
    {
        NetworkLock = false;
    }
    yield break;
}

private bool isAutoSpin;
private byte bFreeSpinedCount;

/// <summary>
/// Runs when the achievement queue empties, in priority order: more achievements, then a deferred
/// payment, then deferred social points and either bonus-game entry or breakContinue. breakContinue
/// is skipped while any free-spin or bonus direction is still playing.
/// </summary>
public void OnAllAhieveOut ()
{
    objManager.setBetListLock();
    objManager.setAutoSpinListLabel();

    if(N_AchieveManager.Instance.achieveCnt > 0)
    {
        N_AchieveManager.Instance.popNextAchieve();
    }
    else if(paymentPacket != null)
    {
        gameStatus = eSLGameStatus.End;
        callOnePacketHandle(paymentPacket);
    }
    else
    {
        gameStatus = eSLGameStatus.End;
        if(socialPointPrePck != null)
        {
            StartCoroutine(handlerTable[typeof(MPSC_SL69_SOCIAL_INFO)](socialPointPrePck));
        }
        socialPointPrePck = null;
        if(bEnterToBonusGame && !objManager.isBonusGameDirection)
        {
            objManager.EnterBonusGameMode();
            
        }
        else if(!objManager.isFreeSpinDirection && !objManager.isBonusGameDirection && !objManager.isEnteredBonusGameMode)
        {
            breakContinue();
        }
    }
}
/// <summary>
/// Packets the achievement manager does not handle are dispatched here at once.
/// </summary>
public void OnUnHandleAhieveOut (object pck)
{
    callOnePacketHandle(pck);
}

public bool enableStopBtn = false;

}
