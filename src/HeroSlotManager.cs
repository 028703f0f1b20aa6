/*
 * Runs one slot-game scene: packets from the game server arrive through OnPacket or OnQuickPacket,
 * wait in queues, and Update hands at most one per frame to a coroutine handler looked up by the
 * packet's runtime type in handlerTable, but only while NetworkLock is false. A spin starts in
 * spin and sendSpinPacket, which check and deduct the bet locally, start the reels and send the
 * select request. OnResResultInfo passes the result to rillManager, onSpinEnd re-enables controls
 * and pops achievements, and once the achievement manager reports none left, OnAllAhieveOut calls
 * spinContinue. spinContinue chooses the next step (free spin, auto spin or idle) from the shared
 * flags isStageClear, _espin, bFreeSpin_Count, freeSpinGet and isAutoSpin.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using static MGASClient;
using SimpleJSON;

////////////////////////////////////////////////////////////////////////
// HeroSlotManager
// 영웅의 슬롯게임 매니저.
// 게임중인 모든 동작을 컨트롤한다.
public class HeroSlotManager : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares it; Awake fills it with the first N_SoundPlayer found in
    /// the scene, and each button handler plays sound 0 through it.
    /// </summary>
    public static N_SoundPlayer sndPlayer = null;

    /// <summary>
    /// The values are also cast to int for objManager.setSpinBt, so Normal is button state 0 and
    /// FreeSpin is state 1.
    /// </summary>
    public enum eSpin
    {
        Normal = 0,
        FreeSpin,
    }

    /// <summary>
    /// Filled by OnPacket with every packet that is neither an achievement nor a bankrupt notice;
    /// Update drains it one packet per frame, taking the lock on both enqueue and dequeue.
    /// </summary>
    Queue<object>       packetQueue = new Queue<object>(64);
    /// <summary>
    /// Update checks this queue before packetQueue, so a waiting quick packet always goes ahead of
    /// a normal one.
    /// </summary>
    Queue<object>       quickPacketQueue = new Queue<object>(64);
    Queue<object>       achieveQueue = new Queue<object>(64);
    /// <summary>
    /// Maps a packet's runtime type to the coroutine that handles it; built once by
    /// InitHandlerTable from Start, and packets whose type has no entry are dropped.
    /// </summary>
    private Dictionary<Type, PacketHandler> handlerTable;

    public N_UITKTextNumUpdater earnMoney;
    public N_UITKTextNumUpdater winchipUpdater;
    public GameObject               topBg;

    // 공통 상단
    private PanelTopUIMenu          scrTopMenu;
    public GameObject               nguiTopAnchor;

    HeroObjManager objManager;

    /// <summary>
    /// Update dispatches queued packets only while this is false; most handlers set it back to
    /// false when they finish.
    /// </summary>
    private bool networkLock = false;
    private bool NetworkLock
    {
        get { return networkLock; }
        set { networkLock = value; }
    }

    public MPSC_SL_OPTION_INFO slotOptionInfo;

    /// <summary>
    /// Set to Spin by spin and to End by the table info, a failed bet or OnAllAhieveOut;
    /// setAutoSpin starts a spin at once only when this is End.
    /// </summary>
    eSLGameStatus gameStatus = eSLGameStatus.Ready;
    int changeAccountNum = 0;

    /// <summary>
    /// Taken from the start-game packet and from every result, then echoed in the next select
    /// request.
    /// </summary>
    uint dwTableActionID = 0;

    int nSocialIndex = 0;

    byte _bFreeSpin_Count = 0;
    /// <summary>
    /// The setter copies every change into objManager.freeSpinCnt, so objManager must already be
    /// assigned (Awake does this) before the count is written.
    /// </summary>
    public byte bFreeSpin_Count
    {
        get {
            return _bFreeSpin_Count;
        }
        set {
            _bFreeSpin_Count = value;
            objManager.freeSpinCnt = bFreeSpin_Count;
        }
    }

    /// <summary>
    /// Current spin mode; only spinContinue switches it, and sendSpinPacket uses it to choose a
    /// paid spin or a free spin.
    /// </summary>
    public eSpin            _espin = eSpin.Normal;

    /// <summary>
    /// Bet tab index recorded at game start and at every paid spin; it starts at -1, and index 0
    /// suppresses the store popup when money runs short.
    /// </summary>
    int sentBetIndex = -1;

    /// <summary>
    /// Cleared by every result and set again by the start-game and stage-clear packets;
    /// spinContinue waits until it is true.
    /// </summary>
    bool _isStageClear = false;
    bool isStageClear
    {
        get { return _isStageClear; }
        set { _isStageClear = value; }
    }

    int _nowAutoSpinCnt = 0;
    public tk2dTextMesh autoSpinCntTxt;
    /// <summary>
    /// The setter also writes the count to autoSpinCntTxt, so the label follows every decrement.
    /// </summary>
    int nowAutoSpinCnt
    {
        get { return _nowAutoSpinCnt; }
        set { _nowAutoSpinCnt = value; autoSpinCntTxt.text = _nowAutoSpinCnt.ToString(); }
    }

    public HeroRillManager      rillManager;

    GameObject spinTimeMsgToast = null;

    /// <summary>
    /// Set after a select request is sent and cleared in onSpinEnd; while it is set, sendSpinPacket
    /// sends nothing, so a second request cannot go out during a spin.
    /// </summary>
    bool isSpined = false;
    bool isAutoSpin = false;

    byte bFreeSpinedCount = 0;
    /// <summary>
    /// Free spins newly awarded by the latest result, computed in OnResResultInfo as the server
    /// count minus the local count and used up in spinContinue.
    /// </summary>
    byte freeSpinGet = 0;

    long[]                      n64BetChip;
    public int moneyWheelCnt;

    /// <summary>
    /// Win of the latest result; OnAllAhieveOut shows it on winchipUpdater only after every
    /// achievement popup is done.
    /// </summary>
    long resultGainMoney = 0;

    delegate IEnumerator PacketHandler(object packet);

    byte                        bWinningMode = 0;

    public long lastBetMoney;

    /// <summary>
    /// Returns early on a second call, because Dictionary.Add throws on a duplicate key.
    /// </summary>
    private void InitHandlerTable()
    {
        if (handlerTable != null)
        {
            return;
        }

        handlerTable = new Dictionary<Type, PacketHandler>();

        handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT), OnResChangeAccount);
        handlerTable.Add(typeof(MPSC_SL52_START_GAME), OnStartGame);
        handlerTable.Add(typeof(MPSC_SL52_TABLE_INFO), OnResTableInfo);
        handlerTable.Add(typeof(MPSC_SL52_RESULT_INFO), OnResResultInfo);
        handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES), OnCloseInfo);
        handlerTable.Add(typeof(MPSC_BANKRUPT), OnResBankrupt);
        handlerTable.Add(typeof(MPSC_R_STATUS_INFO), OnResRStatusInfo);
        handlerTable.Add(typeof(MPSC_STAGE_CLEAR), OnStageClear);
        handlerTable.Add(typeof(MPSC_SEAT_INFO), OnResSeatInfo);
        handlerTable.Add(typeof(MPSC_SL52_EXTRAGAME_RESULT), OnExtraGameResult);
        handlerTable.Add(typeof(MPSC_QUEST_COMPLETE), OnResQuestComplete);
        handlerTable.Add(typeof(MPSC_SL_OPTION_INFO), OnUserLevelLimit);
    }

    /// <summary>
    /// Caches the user number, the object manager and the sound player; on 4:3 screens it moves
    /// earnMoney to y = -281.1 and keeps topBg, and on other screens it hides topBg.
    /// </summary>
    void Awake()
    {
        GlobalData.g_iMyUserNo = DataHelper.Instance().Find<UserNo>().userNo;

        objManager = GetComponent<HeroObjManager>();

        sndPlayer = GameObject.FindObjectOfType<N_SoundPlayer>();

        if (N_Utils.is4x3Resolution()) {
            earnMoney.transform.localPosition = new Vector3(earnMoney.transform.localPosition.x, -281.1f, earnMoney.transform.localPosition.z);
        } else {
            topBg.SetActive(false);
        }
    }

    // Use this for initialization
    void Start()
    {
        // A time scale of 1 lets the WaitForSeconds delays used by the coroutines below run.
        Time.timeScale = 1;

        AudioManager.Instance.SetBGM(3);

        SceneManager.Instance.SetSceneObject(this.gameObject);

        InitHandlerTable();

        N_AchieveManager.Instance.initAchieveManager();
        N_AchieveManager.Instance.achieveAllOutCallBack = OnAllAhieveOut;
        N_AchieveManager.Instance.unHandleAchieveOutCallBack = OnUnHandleAhieveOut;

        // -1 is SleepTimeout.NeverSleep, which keeps the screen on during play.
        Screen.sleepTimeout = -1;

        // Moves the shared top menu under this scene's anchor before Init, so it draws in this
        // scene's layout.
        AssignManager.Instance.goPanelTopMenu.transform.parent = nguiTopAnchor.transform;

        scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
        scrTopMenu.Init(this.gameObject);
        PopupManager.Instance.ClearLoading();
    }

    /// <summary>
    /// Stores the server's slot options and refreshes bet-list locks and auto-spin labels from
    /// them; it leaves NetworkLock as it was.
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
    /// The packet carries deltas, which are added to the stored totals and not assigned over them.
    /// </summary>
    IEnumerator OnResChangeAccount(object packet)
    {
        MPSC_CHANGE_ACCOUNT pck = packet as MPSC_CHANGE_ACCOUNT;

        GlobalData.userTotalAccount += pck.n64DBAccount;
        GlobalData.userTotalPlayingAccount += pck.n64InplayMoney;

        GlobalData.updateTopMenuMoney();
        
        Debug.Log(changeAccountNum++ + " OnResChangeAccount " + pck.n64DBAccount + " "+ pck.n64InplayMoney);

        NetworkLock = false;

        yield break;
    }

    /// <summary>
    /// Marks the stage as cleared before calling spinContinue, so a free-spin count already carried
    /// by the start packet moves straight into free-spin mode.
    /// </summary>
    IEnumerator OnStartGame(object packet)
    {
        MPSC_SL52_START_GAME pck = packet as MPSC_SL52_START_GAME;

        dwTableActionID = pck.dwTableActionID;
        bFreeSpin_Count = pck.bFreeSpinCnt;
        objManager.setBetChipCurrent(pck.dwBetMoney, pck.bPayLine);

        sentBetIndex = objManager.betTabObjs.SelectedIndex;

        addUserTutoArrow();

        isStageClear = true;
        spinContinue();

        NetworkLock = false;
        yield break;
    }

    // 리모콘 화살표 튜토리얼 isTutorialActived
    public static bool isTutorialActived = false;
    public GameObject tutoBetArrowObj;

    /// <summary>
    /// Checks once per frame until a stage-clear packet sets the flag, then runs spinContinue
    /// again.
    /// </summary>
    IEnumerator waitStageClear()
    {
        while (isStageClear == false) {
            yield return 0;
        }

        spinContinue();
    }

    /// <summary>
    /// Waits 2 seconds after the free-spin notice is shown, then starts the spin.
    /// </summary>
    IEnumerator spinInterval()
    {
        yield return new WaitForSeconds(2.0f);
        spin();
    }

    /// <summary>
    /// Runs after the achievements of a result are done and after game start. Example: during free
    /// spins with 2 left locally and a result reporting 5, freeSpinGet is 3, so the notice shows 3,
    /// the count becomes 5 and a spin follows 2 seconds later.
    /// </summary>
    void spinContinue()
    {
        Debug.Log("spinContinue ");

        if (isStageClear == false) {
            StartCoroutine(waitStageClear());
            return;
        }

        // A bankrupt notice held back by OnPacket is handled here, once the stage has cleared.
        if (bankrupPck != null) {
            callOnePacketHandle(bankrupPck);
            bankrupPck = null;
        }

        if (bFreeSpin_Count > 0 || freeSpinGet > 0) {
            isTutorialActived = false;

            if (tutoBetArrowObj != null) {
                tutoBetArrowObj.SetActive(false);
            }

            objManager.setSpinBt(3);
            objManager.setActiveGameTypeBts(false);

            // The first entry into free-spin mode shows the whole count and spins after a delay;
            // later free spins go straight to spin unless new ones were won.
            if (_espin != HeroSlotManager.eSpin.FreeSpin) {
                _espin = HeroSlotManager.eSpin.FreeSpin;

                objManager.showYouHaveFreeSpin(bFreeSpin_Count);
                StartCoroutine(spinInterval());
            } else {
                if (freeSpinGet > 0) {
                    objManager.showYouHaveFreeSpin(freeSpinGet);
                    bFreeSpin_Count += freeSpinGet;
                    StartCoroutine(spinInterval());
                    freeSpinGet = 0;
                } else {
                    spin();
                }
            }
        } else {
            objManager.setActiveGameTypeBts(true);
            if (_espin != HeroSlotManager.eSpin.Normal) {
                _espin = HeroSlotManager.eSpin.Normal;
            }

            objManager.betBt.SetActive(true);
            objManager.setSpinBt((int)HeroSlotManager.eSpin.Normal);

            // The count drops before each auto spin, and auto mode turns off right after the last
            // spin is launched: with 1 left, it becomes 0, spins, then switches off.
            if (isAutoSpin == true) {
                nowAutoSpinCnt--;
                spin();
                if (nowAutoSpinCnt <= 0) {
                    setAutoSpin(false);
                }
            }
        }
    }

    public void showAutoSpinList()
    {
        if (isStageClear == false) {
            return;
        }

        sndPlayer.playSound(0);
        objManager.autoSpinList.SetActive(true);
    }

    /// <summary>
    /// The item name without "autoSpin" is parsed as an index into objManager.autoSpinCnts, so
    /// "autoSpin2" selects entry 2; int.Parse throws if the name holds any other characters.
    /// </summary>
    public void selectAutoSpin(tk2dUIItem p_item)
    {
        sndPlayer.playSound(0);

        int idx = int.Parse(p_item.name.Replace("autoSpin", string.Empty));
        setAutoSpin(true, objManager.autoSpinCnts[idx]);
        objManager.autoSpinList.SetActive(false);
    }

    /// <summary>
    /// Turning auto on starts a spin at once only when the game is at End and no free spins are
    /// pending; otherwise spinContinue picks up the auto count later.
    /// </summary>
    void setAutoSpin(bool p_isAuto, int p_autoSpinCnt = 0)
    {
        if (p_isAuto == true) {
            isAutoSpin = true;
            objManager.setAutoSpin(1);
            nowAutoSpinCnt = p_autoSpinCnt;
            if (gameStatus == eSLGameStatus.End) {
                if (bFreeSpin_Count == 0) {
                    nowAutoSpinCnt--;
                    spin();
                    if (nowAutoSpinCnt <= 0) {
                        setAutoSpin(false);
                    }
                }
            }
        } else {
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
    /// Clears the win label to 0 before sending; the spin itself starts in the sendSpinPacket
    /// coroutine.
    /// </summary>
    public void spin()
    {
        winchipUpdater.setLabelLongWithOrigin(0);

        gameStatus = eSLGameStatus.Spin;
        StartCoroutine(sendSpinPacket());
    }

    void OnDestroy()
    {
        if (spinTimeMsgToast != null) {
            Destroy(spinTimeMsgToast);
        }
    }

    /// <summary>
    /// If no result has stopped it within 10 seconds, shows the network-condition toast with 10000
    /// as its display time; any earlier toast is destroyed first.
    /// </summary>
    IEnumerator spinTimeCheck()
    {
        if (spinTimeMsgToast != null) {
            Destroy(spinTimeMsgToast);
        }

        yield return new WaitForSeconds(10.0f);

        spinTimeMsgToast = PopupManager.Instance.showToastMsg(StringPack.STRING_CHECK_NET_CONDITION, 10000);
    }

    /// <summary>
    /// The coroutine is started by name, because StopCoroutine with a string stops only coroutines
    /// started that way.
    /// </summary>
    void startSpinTimeToast()
    {
        stopSpinTimeToast();
        StartCoroutine("spinTimeCheck");
    }

    /// <summary>
    /// Stops the pending 10-second check and fades out a toast already shown by sending setFadeTime
    /// with 0.
    /// </summary>
    void stopSpinTimeToast()
    {
        StopCoroutine("spinTimeCheck");
        if (spinTimeMsgToast != null) {
            spinTimeMsgToast.SendMessage("setFadeTime", 0, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Exits without sending when the game is quitting or a spin is already in progress.
    /// </summary>
    public IEnumerator sendSpinPacket()
    {
        if (N_GData.instance.isGameQuiting)
        {
            yield break;
        }

        if (isSpined == true) {
            yield break;
        }

        MPCS_SL52_SELECT_REQ selectResPck = new MPCS_SL52_SELECT_REQ();
        selectResPck.HWord = FPPacketSL52.HPD_SL52;
        selectResPck.LWord = FPPacketSL52.MPCS_SL52_SELECT_REQ_TAG;
        startSpinTimeToast();

        PopupManager.Instance.hideJackpotGuide();

        // Works on a local copy of the game money. Example: 1000 money, a chip of 10 and 30 lines
        // leave 700; a chip of 50 gives -500, and the spin is called off.
        long betMoney = GlobalData.g_lGameMoney;

        switch (_espin) {
            case eSpin.Normal: // 일반일때.
                deleteTutoArrow();
                objManager.setSpinBt((int)HeroSlotManager.eSpin.FreeSpin);

                sentBetIndex = objManager.betTabObjs.SelectedIndex;

                selectResPck.dwBetMoney = (uint)objManager.getBetChip();
                selectResPck.bActionType = 0;

                lastBetMoney = objManager.getBetChip();

                // The amount deducted is the chip times the selected lines, while dwBetMoney
                // carries only the per-line chip.
                betMoney -= objManager.getBetChip() * objManager.getSelectedLine();
                if (betMoney < 0) {
                    Debug.LogWarning("Error not Money");
                    stopSpinTimeToast();
                    // The store offer pops up only when the bet tab is not the first one; either
                    // way the game returns to End, and auto spin and its count are reset.
                    if (sentBetIndex != 0) {
                        PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_STORE_GETCHIP, PopupManager.Instance.ShowStore);
                    }
                    gameStatus = eSLGameStatus.End;
                    nowAutoSpinCnt = 0;
                    objManager.setSpinBt((int)HeroSlotManager.eSpin.Normal);
                    objManager.betBt.SetActive(true);
                    isAutoSpin = false;
                    yield break;
                }

                // Adds the full bet to the player's points and the level gauge and refreshes
                // experience before the new money is stored.
                GlobalData.g_lFPPoint += objManager.getBetChip() * objManager.getSelectedLine();
                AssignManager.Instance.gameLVTopUI.gamePoint += objManager.getBetChip() * objManager.getSelectedLine();
                scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();

                GlobalData.SetUserGameMoney(betMoney);

                break;

            // A free spin deducts no money, counts down bFreeSpin_Count through its setter and
            // marks the request with action type 1.
            case eSpin.FreeSpin:
                bFreeSpinedCount++;
                bFreeSpin_Count--;
                objManager.setSpinBt(3);

                selectResPck.dwBetMoney = (uint)objManager.getBetChip();
                selectResPck.bActionType = 1;

                lastBetMoney = objManager.getBetChip();
                break;
        }

        // 조작 비활성화.
        objManager.betBt.SetActive(false);

        rillManager.startRoll();

        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(GlobalData.g_lTotAccount, 0.5f);

        // 슬롯스핀 요청.
        selectResPck.bPayLine = objManager.getSelectedLine();
        selectResPck.dwTableActionID = dwTableActionID;
        selectResPck.wKeyIndex = 0;
        selectResPck.bRelay = 0;
        selectResPck.bPacketType = 0;
        // Sent only after the local money, reels and button states are updated.
        NetworkManager.SendPacketToGame(selectResPck);

        isSpined = true;

        // Waits one frame before the coroutine ends.
        yield return 0;
    }

    /// <summary>
    /// Manual spins are ignored during auto spin and free-spin mode.
    /// </summary>
    public void spinClick()
    {
        sndPlayer.playSound(0);

        if (isAutoSpin == true) {
            return;
        }

        if (_espin != HeroSlotManager.eSpin.Normal) {
            return;
        }

        deleteTutoArrow();
        spin();
    }
    
    // 퀘스트 완료.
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

    // 수신대기 패킷 처리 함수.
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
                    StartCoroutine(
                        handlerTable[t].Invoke(pck)
                        );
                }
            }
        }
    }

    /// <summary>
    /// Runs the handler at once, skipping both the queues and the NetworkLock check.
    /// </summary>
    public void callOnePacketHandle(object p_packet)
    {
        Type t = p_packet.GetType();
        if (handlerTable.ContainsKey(t)) {
            StartCoroutine(
                handlerTable[t].Invoke(p_packet)
                );
        }
    }

    // 패킷 핸들러 체크
    // news : 전체 개이득 체크시 스핀하고 결과 받기 전까지 기다렸다가 진행해야 한다.
    // bankrup : 파산 개이득 체크시 베팅하고 결과 받기 전까지 기다렸다가 진행해야 한다.
    object bankrupPck = null;
    /// <summary>
    /// Achievement packets go to the achievement manager, and a bankrupt notice is held in
    /// bankrupPck until spinContinue, so only the last one is kept; all other packets are queued.
    /// </summary>
    public void OnPacket(object pck)
    {
        Type t = pck.GetType();

        Debug.Log("OnPacket ####### " + t.ToString());
        if(typeof(MPSC_ACHIEVE_INFO) == t) {
            N_AchieveManager.Instance.addAchieve(pck);
        } else if (typeof (MPSC_BANKRUPT) == t) {
            bankrupPck = pck;
        } else {
            lock (packetQueue) {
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
    /// Each frame, asks the network manager to pop packets first, then dispatches at most one
    /// queued packet while NetworkLock is false.
    /// </summary>
    void Update()
    {
        if (NetworkManager.instance) {
        NetworkManager.instance.PopPacket();
        }

        if(NetworkLock == false) {
            lock (quickPacketQueue) {
                object pck = quickPacketQueue.Count > 0
                        ? quickPacketQueue.Dequeue() : null;
                if (pck != null) {
                    Type t = pck.GetType();
                    if (handlerTable.ContainsKey(t)) {
                        Debug.Log("Quick Packet Queue Deque! " + t.Name);
                        StartCoroutine(
                            handlerTable[t].Invoke(pck)
                            );
                    }
                    // Returns after a quick packet even if no handler took it, so the normal queue
                    // waits a frame.
                    return;
                }
            }

            lock (packetQueue) {
                object pck = packetQueue.Count > 0
                        ? packetQueue.Dequeue() : null;

                if (pck == null) {
                    return;
                }

                Type t = pck.GetType();
                if (handlerTable.ContainsKey(t)) {
                    Debug.Log("Packet Queue Deque! " + t.Name);
                    StartCoroutine(
                        handlerTable[t].Invoke(pck)
                        );
                } else {
                    Debug.Log("Received Game Packet, but Not handled. " + pck.GetType().Name);
                }
            }
        }
    }

    /// <summary>
    /// Zero or negative gains show no coin effect.
    /// </summary>
    public void showCointEffect(long p_gainMoney)
    {
        if (p_gainMoney <= 0) {
            return;
        }

        CPopupManager.Instance.showEarnMoneyCoinEff(p_gainMoney, 0, objManager.getTotalBet());
    }

    // EarnMoney
    IEnumerator MoneyEffect(long earn)
    {
        PassCoin c = new PassCoin();
        c.lEarn = earn;
        c.lTotalBet = objManager.n64BetChip[sentBetIndex] * 30;
        scrTopMenu.CoinAnimation(c, false);

        earnMoney.gameObject.SetActive(true);
        earnMoney.longValue = 0;
        earnMoney.originalValue = 0;
        earnMoney.setLabelLongTextTween(earn);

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

    // 좌석정보 응답
    IEnumerator OnResSeatInfo(object packet)
    {
        MPSC_SEAT_INFO pck = packet as MPSC_SEAT_INFO;
        GlobalData.g_bMySeat = pck.cSeat;
        yield break;
    }

    // 테이블 정보 응답
    IEnumerator OnResTableInfo(object packet)
    {
        MPSC_SL52_TABLE_INFO pck = packet as MPSC_SL52_TABLE_INFO;

        // 자기 돈을 업데이트 해준다.
        GlobalData.userTotalAccount = pck.n64DBAccount;
        GlobalData.userTotalPlayingAccount = 0;
        Debug.Log("nSocialIndex OnResTableInfo DBAccount = " + pck.n64DBAccount);

        n64BetChip = pck.n64BetChip;

        objManager.setBetChips(pck.n64BetChip);
        GlobalData.updateTopMenuMoney();

        AndroidManager.Instance.sendBuyPacket();

        gameStatus = eSLGameStatus.End;
        NetworkLock = false;

        yield break;
    }

    // 베팅칩 변경 패킷
    IEnumerator OnResBettingChips(object packet)
    {
        MPSC_SC_BETTING_CHIPS pck = packet as MPSC_SC_BETTING_CHIPS;

        n64BetChip = pck.n64BetChip;

        objManager.setBetChips(pck.n64BetChip);

        NetworkLock = false;
        yield break;
    }

    // 결과 정보 출력.
    IEnumerator OnResResultInfo(object packet)
    {
        stopSpinTimeToast();

        AssignManager.Instance.gameLVTopUI.gameResultCnt++;
        // The level animation plays once every gameResultShowCnt results, after which the counter
        // restarts.
        if (AssignManager.Instance.gameLVTopUI.gameResultCnt >= AssignManager.Instance.gameLVTopUI.gameResultShowCnt) {
            AssignManager.Instance.gameLVTopUI.showAni();
            AssignManager.Instance.gameLVTopUI.gameResultCnt = 0;
        }

        freeSpinGet = 0;
        MPSC_SL52_RESULT_INFO pck = packet as MPSC_SL52_RESULT_INFO;

        resultGainMoney = pck.n64GainMoney;
        Debug.Log("result info resultGainMoney " + resultGainMoney);
        // Holds spinContinue until the stage-clear packet arrives for this result.
        isStageClear = false;

        freeSpinGet = (byte)(pck.bFreeSpin_Count - bFreeSpin_Count);
        // When the first free spins arrive in normal mode, the whole server count is taken: with 0
        // local and 8 from the server, freeSpinGet becomes 0 and the count becomes 8.
        if(bFreeSpin_Count <= 0) {
            if (_espin != HeroSlotManager.eSpin.FreeSpin) {
                freeSpinGet = 0;
                bFreeSpin_Count = pck.bFreeSpin_Count;
            }
        }

        objManager.heroFriendCnt.text = pck.bFriendsCnt.ToString();
        
        rillManager.setResult(pck);

        dwTableActionID = pck.dwTableActionID;

        Debug.Log("bFreeSpin_Count " + bFreeSpin_Count);

        NetworkLock = false;

        yield break;
    }

    // 스킵
    public void clickSkip()
    {
        rillManager.skip();

    }

    public GameObject stopBt;
    /// <summary>
    /// Hides the stop button and ends the reels early; spin button state 4 is set only outside
    /// free-spin mode.
    /// </summary>
    public void clickStopBt()
    {
        stopBt.SetActive(false);
        if (_espin != HeroSlotManager.eSpin.FreeSpin) {
            objManager.setSpinBt(4);
        }
        rillManager.rillStop();
        
    }

    /// <summary>
    /// Asks the /TimeBonus API only while PlayerPrefs has no "timebonus" key; the parameter builder
    /// returns false, skipping the request, when the user number or login token is missing.
    /// </summary>
    public void onSpinEnd()
    {
        // ★보너스 타임 체크 API 호출 추가
        if (!PlayerPrefs.HasKey("timebonus"))
        {
            AndroidManager.Instance.mgasclient.Enq(
                MGASElement.Create()
                .SetController("/TimeBonus")
                .SetParam(
                    new MGASSetParam(
                        (el) =>
                        {
                            if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
                                return false;

                            el.AddURiParam(GlobalData.g_iUSN)
                                .AddURiParam(GlobalData.g_strLoginToken)
                                .AddURiParam(0);

                            return true;
                        }
                    )
                )
                .SetCallback(ApiTimeBonusCallback)
            );
        }
        
        stopBt.SetActive(false);
        AssignManager.Instance.gameLVTopUI.updateGage();
        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
        // Clearing isSpined here is what lets sendSpinPacket send the next request.
        isSpined = false;

        objManager.setSpinBt(1);
        N_AchieveManager.Instance.totalBet = objManager.getTotalBet();
        N_AchieveManager.Instance.popNextAchieve();
    }

    /// <summary>
    /// Parses the JSON reply; only PROC_STAT "00" registers a bonus, using BONUS_TYPE and
    /// REMAIN_SECOND from List, and it rechecks the "timebonus" key before doing so. Other codes do
    /// nothing, and a failed request only logs.
    /// </summary>
    void ApiTimeBonusCallback(MGASClient.RESULT result, string text)
    {
        if (result == RESULT.SUCCESS)
        {
            var json = text;

            Debug.Log(string.Format("CBApiTimeBonusCollect => {0}", json));
            JSONNode node = JSON.Parse(json);

            if (node == null)
                return;

            Debug.Log("HeroSlotManager::ReceiveApi Node:" + node.ToString());
            switch (node["Result"]["PROC_STAT"].Value)
            {
                //성공(성공인 경우 &List:{} 리스트를 가져옴)
                case "00":
                    //보상 thx는 리겜 안함
                    if (PlayerPrefs.HasKey("timebonus"))
                        return;

                    //이곳에서 등록.
                    var bonusType = node["List"]["BONUS_TYPE"].AsInt;
                    var leftSec = node["List"]["REMAIN_SECOND"].AsInt;

                    GameManager.Instance.RegisterTimeBonus(bonusType, leftSec);
                    
                    break;
                //통신 장애
                case "21":
                    break;
                //이중 처리
                case "22":
                    break;
                //DB 오류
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
    /// Records the client and server totals, updates the top money and returns to the casino lobby;
    /// StopAllCoroutines stops every coroutine on this behaviour.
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
    /// Shows the bankrupt and offer popups, then waits 2 seconds before unlocking packet dispatch.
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

    /// <summary>
    /// Type 4 carries the jackpot amount; the guide is set up only once, indexing n64BetChip[3], so
    /// the table info must have arrived first with at least four chips.
    /// </summary>
    IEnumerator OnResRStatusInfo(object packet)
    {
        MPSC_R_STATUS_INFO pck = packet as MPSC_R_STATUS_INFO;

        // 잭팟 금액.
        if (pck.bType == 4) {
            AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().OnJackpotRenew(pck.n64Data);

            if (isJackpotGuideShow == false) {
                PopupManager.Instance.initJackpotGuide(0, null, pck.n64Data, n64BetChip[3], n64BetChip);
                PopupManager.Instance.setJackPotGuideMyPos(objManager.betTabObjs.SelectedIndex);
                isJackpotGuideShow = true;
            }
            JackpotMoney = pck.n64Data;
        }

        NetworkLock = false;
        yield break;
    }

    bool isJackpotGuideShow = false;
    long jackpotMoney = 0;
    public long JackpotMoney
    {
        get {
            return jackpotMoney;
        }
        set {
            jackpotMoney = value;
        }
    }

    /// <summary>
    /// Only sets the flag; a waiting waitStageClear sees it on its next frame and resumes the flow.
    /// </summary>
    IEnumerator OnStageClear(object packet)
    {
        isStageClear = true;
        yield break;
    }

    IEnumerator OnExtraGameResult(object packet)
    {
        MPSC_SL52_EXTRAGAME_RESULT pck = packet as MPSC_SL52_EXTRAGAME_RESULT;

        NetworkLock = false;
        yield break;

    }
    
    GameObject msgPop = null;
    bool isLockCheck = false;

    /// <summary>
    /// The level gate runs until it passes once. If the first open condition for this game type
    /// needs a higher level, a popup opens and the achievement queue is not advanced; otherwise
    /// isLockCheck is set and the next achievement pops.
    /// </summary>
    public void freeSpinResultClose()
    {
        #region [긴급점검] 팝업 처리 (임시) || 00. 완료

        //1-2 유저레벨 제한 : 게임
        if (!isLockCheck)
        {
            foreach (JSONNode openCondition in N_GData.instance.gameOpenConditionByUserLv)
            {
                if (openCondition["gameType"].AsInt == LobbyManager.Instance.bGameType)
                {
                    if (GlobalData.g_bLevel < openCondition["usrLv"].AsInt)
                    {
                        msgPop = PopupManager.Instance.CreatePopup_Ok(
                            string.Format(StringPack.STRING_EVENT_OUT_MSG, openCondition["usrLv"].Value), onEventOutMsgClose);

                        return;
                    }                   
                    break;
                }
            }

            isLockCheck = true;
        }

        #endregion [긴급점검] 팝업 처리 (임시) || 00. 완료

        N_AchieveManager.Instance.popNextAchieve();
    }

    /// <summary>
    /// Destroys the level popup, returns to the lobby and stops this behaviour's coroutines.
    /// </summary>
    public void onEventOutMsgClose()
    {
        Destroy(msgPop);
        NetworkManager.instance.OnGotoCasinoLobby();
        StopAllCoroutines();
    }

    /// <summary>
    /// Shows the bet arrow only for a player with no points yet, once, and only while the arrow
    /// object still exists.
    /// </summary>
    public void addUserTutoArrow()
    {
        if(AssignManager.Instance.gameLVTopUI.gamePoint > 0) {
            return;
        }

        if(isTutorialActived == true) {
            return;
        }

        if(tutoBetArrowObj == null) {
            return;
        }

        isTutorialActived = true;
        tutoBetArrowObj.SetActive(true);
    }

    /// <summary>
    /// Destroys the arrow and clears the reference, so addUserTutoArrow returns early from then on.
    /// </summary>
    public void deleteTutoArrow()
    {
        if(tutoBetArrowObj != null) {
            Destroy(tutoBetArrowObj);
            tutoBetArrowObj = null;
        }
    }

    /// <summary>
    /// Called back each time achievement popups run out; while more are counted it pops the next,
    /// and only when none remain does it end the round, show resultGainMoney and call spinContinue.
    /// </summary>
    public void OnAllAhieveOut()
    {
        objManager.setBetListLock();
        objManager.setAutoSpinListLabel();

        if(N_AchieveManager.Instance.achieveCnt > 0) {
            N_AchieveManager.Instance.popNextAchieve();
        } else {
            gameStatus = eSLGameStatus.End;

            Debug.Log("OnAllAhieveOut resultGainMoney " + resultGainMoney);
            winchipUpdater.setLabelLongWithOrigin(resultGainMoney);

            spinContinue();
        }
    }

    public void OnUnHandleAhieveOut(object pck)
    {

    }
}
