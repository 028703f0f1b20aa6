/*
 * Runs the client side of a horse-derby slot scene, moving server packets, spin requests and UI
 * state through one MonoBehaviour. Incoming packets arrive through OnPacket and OnQuickPacket and
 * are queued. Update then starts at most one handler per frame from handlerTable, as a coroutine,
 * while NetworkLock is false. Outgoing requests wait in sendPacketQueue and leave one per frame
 * once a start-game packet has set isCanSendPacket. A spin goes from spinClick, maxBetClick or
 * auto spin through spin and sendSpinPacket to the server, and OnResResultInfo hands the result to
 * rillManager. Achievement popups follow, and when they run out OnAllAhieveOut calls spinContinue,
 * which picks the next step from _espin, the re-spin and free-spin counts, isStageClear and the
 * bonus flags.
 */
using UnityEngine;
using System.Collections; //IEnumerator
using System.Collections.Generic;
using SimpleJSON;

public class DerbySlotManager : MonoBehaviour
{
    /// <summary>
    /// Maps each packet's runtime type to its handler coroutine. Lookups use GetType(), so only the
    /// exact registered type matches, not a subclass.
    /// </summary>
    Dictionary<System.Type, PacketHandler> handlerTable;

    /// <summary>
    /// Ordinary server packets, filled by OnPacket and drained by Update one per frame, but only
    /// after the quick queue is empty.
    /// </summary>
    Queue<object> packetQueue = new Queue<object>(64);
    /// <summary>
    /// Has priority over packetQueue: in any frame where Update dequeues a quick packet, it returns
    /// before touching packetQueue.
    /// </summary>
    Queue<object> quickPacketQueue = new Queue<object>(64);
    /// <summary>
    /// Drained one packet at a time by popNextAchieveQueue; an empty queue there ends the spin
    /// cycle. OnPointPayment also reads its Count.
    /// </summary>
    Queue<object> achieveQueue = new Queue<object>(64);

    /// <summary>
    /// Update dispatches queued handlers only while this is false; most handlers set it back to
    /// false as their last step.
    /// </summary>
    private bool networkLock = false;
    private DerbySlotObjManager objManager;

    public DerbyRillManager rillManager;

    /// <summary>
    /// Each handler takes the packet as object and casts it with as to its own type. Handlers are
    /// coroutines so that some can wait before finishing, as OnResBankrupt does for 2 seconds.
    /// </summary>
    private delegate IEnumerator PacketHandler(object packet);

    public N_UITKTextNumUpdater winchipUpdater;
    public N_UITKTextNumUpdater totalWinchipUpdater;
    private PanelTopUIMenu scrTopMenu = null;
    public GameObject nguiTopAnchor;

    public MPSC_SL_OPTION_INFO slotOptionInfo;

    /// <summary>
    /// Set to Spin in spin() and to End when a cycle finishes (table info, not enough money,
    /// achievements done). setAutoSpin and socialResultPopClose act at once only when it is End.
    /// </summary>
    private eSLGameStatus gameStatus;
    
    private int changeAccountNum;
    /// <summary>
    /// Taken from the start-game packet and from every result packet, then written into each spin
    /// request.
    /// </summary>
    public uint dwTableActionID;
    private int nSocialIndex;

    private byte _bFreeSpin_Count;
    private byte _bReSpin_Count;

    public enum eSpin
    {
        Normal,
        FreeSpin,
        ReSpin
    }
    /// <summary>
    /// Current spin mode. spinContinue switches it, and sendSpinPacket turns it into action type 0,
    /// 1 or 2.
    /// </summary>
    public eSpin _espin;

    /// <summary>
    /// Bet tab index captured at game start and at each normal spin. It picks the row of
    /// startRankCount and decides whether the store popup appears when money runs short.
    /// </summary>
    private int sentBetIndex;

    /// <summary>
    /// Turns false when a result arrives and true again on MPSC_STAGE_CLEAR or a start-game packet.
    /// While it is false, spinContinue defers through waitStageClear.
    /// </summary>
    private bool _isStageClear = true;

    public byte bBonusStep;
    
    private bool isInited = false;

    public int[] startRank;
    /// <summary>
    /// The initial sizes match the loops in OnStartGame: 4 gauges, horseCount [3,4], startRankCount
    /// [4,3]. OnStartGame replaces all three with the packet's arrays.
    /// </summary>
    public byte[] gaugeCount = new byte[4];
    public byte[,] horseCount = new byte[3, 4];
    public byte[,] startRankCount = new byte[4, 3];

    public GameObject[] rillRankImg;
    /// <summary>
    /// Indexed by rank minus one, so only rank values 1 to 3 map to a sprite; for example, rank 3
    /// gives "derby_text_ranking3".
    /// </summary>
    string[] rankTxt = new string[] { "derby_text_ranking1", "derby_text_ranking2", "derby_text_ranking3" };

    /// <summary>
    /// Static and filled in Awake, so every method after Awake can call it without a lookup.
    /// </summary>
    public static N_SoundPlayer sndPlayer = null;

    //----------------------------------------------------------------------------
    //----------------------------------------------------------------------------

    private void InitHandlerTable()
    {
        // Makes repeat calls a no-op; otherwise Dictionary.Add would throw on the first key that
        // is already present.
        if (handlerTable != null)
        {
            return;
        }

        handlerTable = new Dictionary<System.Type, PacketHandler>();

        // Each packet type is registered exactly once here; a second Add of the same type would
        // throw ArgumentException.
        handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT), OnResChangeAccount);
        handlerTable.Add(typeof(MPSC_SL85_START_GAME), OnStartGame);

        handlerTable.Add(typeof(MPSC_SL85_TABLE_INFO), OnResTableInfo);
        handlerTable.Add(typeof(MPSC_SC_BETTING_CHIPS), OnResBettingChips);
        handlerTable.Add(typeof(MPSC_SL85_RESULT_INFO), OnResResultInfo);

        handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES), OnCloseInfo);
        handlerTable.Add(typeof(MPSC_BANKRUPT), OnResBankrupt);

        handlerTable.Add(typeof(MPSC_R_STATUS_INFO), OnResRStatusInfo);

        handlerTable.Add(typeof(MPSC_STAGE_CLEAR), OnStageClear);

        handlerTable.Add(typeof(MPSC_SEAT_INFO), OnResSeatInfo);
        handlerTable.Add(typeof(MPSC_SEAT_DOWN3), OnResSitDown);
        handlerTable.Add(typeof(MPBT_MSG), OnSysMsg);

        handlerTable.Add(typeof(MPSC_SL85_EXTRAGAME_RESULT), OnExtraGameResult);
        handlerTable.Add(typeof(MPSC_SL85_BONUS_CHECK), OnBonusGameCheckResult);
        handlerTable.Add(typeof(MPSC_SL85_BONUS_RESULT), OnBonusGameResult);

        handlerTable.Add(typeof(MPSC_QUEST_COMPLETE), OnResQuestComplete);

        handlerTable.Add(typeof(MPSC_SL_OPTION_INFO), OnUserLevelLimit);
    }

    /// <summary>
    /// Plain wrapper over networkLock; OnPointPayment writes the field directly, which has the same
    /// effect.
    /// </summary>
    private bool NetworkLock
    {
        get { return networkLock; }
        set
        {
            networkLock = value;
        }
    }

    //----------------------------------------------------------------------------

    void Awake()
    {
        GlobalData.g_iMyUserNo = DataHelper.Instance().Find<UserNo>().userNo;
	    // Later methods use objManager from this same GameObject, and rillManager and sndPlayer
	    // found in the scene, without looking them up again.
	    objManager = GetComponent<DerbySlotObjManager>();

        rillManager = FindObjectOfType<DerbyRillManager>();
        sndPlayer = FindObjectOfType<N_SoundPlayer>();

        if (N_Utils.is4x3Resolution())
        {
        }
    }

    //----------------------------------------------------------------------------

    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1.0f;
        AudioManager.Instance.SetBGM(3);
        SceneManager.Instance.SetSceneObject(this.gameObject);

        // The table must exist before the first Update looks packets up in it; Unity runs Start
        // before the first Update.
        InitHandlerTable();
        
        N_AchieveManager.Instance.initAchieveManager();
        // OnAllAhieveOut ends a spin cycle once the achievement manager has shown everything.
        // Packets the manager hands back through the second callback go through
        // callOnePacketHandle to handlerTable.
        N_AchieveManager.Instance.achieveAllOutCallBack = OnAllAhieveOut;
        N_AchieveManager.Instance.unHandleAchieveOutCallBack = OnUnHandleAhieveOut;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Moves the shared top menu under this scene's NGUI anchor, then binds it to this
        // GameObject.
        AssignManager.Instance.goPanelTopMenu.transform.parent = this.nguiTopAnchor.transform;
        scrTopMenu = (PanelTopUIMenu)AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
        scrTopMenu.Init(this.gameObject);
        
        PopupManager.Instance.ClearLoading();
    }

    //----------------------------------------------------------------------------

    IEnumerator OnUserLevelLimit(object packet)
    {
        Debug.LogWarning("OnUserLevelLimit");
        // The option packet is kept on the public field, then the bet list lock and the auto-spin
        // labels are refreshed.
        slotOptionInfo = packet as MPSC_SL_OPTION_INFO;
        objManager.setBetListLock();
        objManager.setAutoSpinListLabel();

        yield break;
    }

    // 플레이어 계정 정보 변경
    IEnumerator OnResChangeAccount(object packet)
    {
        MPSC_CHANGE_ACCOUNT pck = packet as MPSC_CHANGE_ACCOUNT;

        // Adds the packet's deltas to the running totals; OnResTableInfo instead sets the absolute
        // account. For example, a total of 1000 with n64DBAccount of -50 becomes 950.
        GlobalData.userTotalAccount += pck.n64DBAccount;
        GlobalData.userTotalPlayingAccount += pck.n64InplayMoney;

        GlobalData.updateTopMenuMoney();

        // The post-increment logs the count before it rises, so the first call logs 0.
        Debug.Log(changeAccountNum++ + " OnResChangeAccount " + pck.n64DBAccount + " " + pck.n64InplayMoney);

        NetworkLock = false;
        yield break;
    }

    //----------------------------------------------------------------------------

    public byte bFreeSpin_Count
    {
        // The setter copies every change into objManager.freeSpinCnt. Decrements such as
        // bFreeSpin_Count-- also go through it, so the UI count follows.
        get { return _bFreeSpin_Count; }
        set 
        { 
            _bFreeSpin_Count = value; 
            objManager.freeSpinCnt = bFreeSpin_Count;
        }
    }

    public byte bReSpin_Count
    {
        get { return _bReSpin_Count; }
        // Same mirroring as bFreeSpin_Count, into objManager.reSpinCnt.
        set 
        { 
            _bReSpin_Count = value;
            objManager.reSpinCnt = bReSpin_Count; 
        }
    }

    bool isStageClear
    {
        get { return _isStageClear; }
        set
        {
            _isStageClear = value;
        }
    }

    /// <summary>
    /// Bet chip list from the table-info packet; OnResRStatusInfo reads its first four entries.
    /// </summary>
    long[] n64BetChip;

    // 게임 시작
    IEnumerator OnStartGame(object packet)
    {
        // This packet can come again on a later join; those calls only reset the send flag, and
        // the full setup, the ranks with it, runs once, guarded by isInited.
        MPSC_SL85_START_GAME pck = packet as MPSC_SL85_START_GAME;
        
        // isResultRecived is false only between sending a spin request and getting its result. A
        // repeat start packet in that window triggers a reconnect.
        if (!isResultRecived && isInited)
        {
            NetworkManager.instance.tryConnectToNowGame(true);
        }

        // Opens the send gate in Update. Requests queued before the first start packet, or after a
        // disconnect, wait until this point.
        isCanSendPacket = true;

        if (isInited)
		{
			yield break;
		}

        isInited = true;

        startRank = new int[3];

        Debug.Log(" Horse dwBetMoney : " + pck.dwBetMoney);
        Debug.Log(" pck.bBonus  pck.bBonus : " + pck.bBonus);

        dwTableActionID = pck.dwTableActionID;
        // Assigned through the property setters so that objManager's counters update as well.
        bFreeSpin_Count = pck.bFreeSpinCnt;
        bReSpin_Count = pck.bReSpinCnt;
        
        objManager.setBetChipCurrent(pck.dwBetMoney);

        sentBetIndex = objManager.betTabObjs.SelectedIndex;

        getBigChipBonusMoney = 0;

        // After this line the array sizes come from the packet. The loops below still assume 4
        // gauges, horseCount [3,4] and startRankCount [4,3].
        gaugeCount = pck.bGaugeCnt;
        horseCount = pck.bHorseCount;
        startRankCount = pck.bRanking;

        for (int i = 0; i < 3; ++i)
        {
            // i*-1+2 reverses the column order, and the row is the current bet tab. For i=0,1,2
            // this reads columns 2,1,0, so startRank[0] = startRankCount[sentBetIndex,2].
            startRank[i] = startRankCount[sentBetIndex, i * -1 + 2];
        }
         
        for (int j = 0; j < 3; ++j)
        {
            for (int k = 0; k < 4; ++k)
            {
                Debug.Log(j + " :: " + k + " = " + horseCount[j, k]);
            }
        }

        for (int i = 0; i < 4; ++i)
        {
            Debug.Log(" Horse bGauge Cnt : " + gaugeCount[i]);
        }

        for (int j = 0; j < 4; ++j)
        {
            for (int k = 0; k < 3; ++k)
            {
                Debug.Log("FFFFF " + j + " :: " + k + " = " + startRankCount[j, k]);
            }
        }

        objManager.setHorseCount();

        addUserTutoArrow();

        Debug.Log("OnStartGame bFreeSpin_Count " + bFreeSpin_Count);
        
        // Forced true so that spinContinue below goes straight on instead of waiting for a
        // stage-clear packet.
        isStageClear = true;
        // Both branches call spinContinue. The bonus flag is set only when no free spins remain,
        // and then spinContinue shows the scatter spin instead of a normal spin.
        if (bFreeSpin_Count > 0)
        {
            spinContinue();
        }
        else
        {
            if (pck.bBonus > 0)
            {
                rillManager.isBonusGame = true;
            }
            spinContinue();
        }

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Checks once per frame until the stage-clear flag turns true, then runs spinContinue again so
    /// it repeats every check from the top.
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
    /// Waits 4 seconds, then spins with the current bet chip. showScatterInterval starts it, so the
    /// total delay there is 3 plus 4 seconds.
    /// </summary>
    IEnumerator spinInterval()
    {
        yield return new WaitForSeconds(4.0f);

        spinBetMoney = objManager.getBetChip();
        spin();
    }

    /// <summary>
    /// Spins at once with the current chip, without the auto-spin and mode checks that spinClick
    /// makes.
    /// </summary>
    public void spinDirect()
    {
        spinBetMoney = objManager.getBetChip();
        spin();
    }

    /// <summary>
    /// rankArr must have at least as many entries as rillRankImg, each from 1 to 3. For example,
    /// rankArr[0]=2 sets the first image to "derby_text_ranking2".
    /// </summary>
    public void RankPanelImg(int[] rankArr)
    {
        for( int i = 0; i < rillRankImg.Length; ++i )
        {
            rillRankImg[i].GetComponent<tk2dSprite>().SetSprite(rillRankImg[i].GetComponent<tk2dSprite>().GetSpriteIdByName(rankTxt[rankArr[i] - 1]));
        }
    }

    public void RankPanelShow(bool oncheck = false)
    {
        if (oncheck)
        {
            for (int i = 0; i < rillRankImg.Length; ++i)
            {
                rillRankImg[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < rillRankImg.Length; ++i)
            {
                rillRankImg[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// The checks run in priority order: active bonus does nothing, pending bonus shows the scatter
    /// spin, an uncleared stage waits, a held bankrupt packet is handled, then re-spin, free spin
    /// and normal mode.
    /// </summary>
    private void spinContinue()
    {
        Debug.Log("spinContinue ");

        if (rillManager.isBonusActived)
		{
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

		// OnPacket holds bankrupt packets here instead of queuing them, so they are handled
		// between spins. Clearing the field makes each one run only once.
		if (bankrupPck != null)
        {
            callOnePacketHandle(bankrupPck);
            bankrupPck = null;
        }

        // Re-spins take priority: when both counts are positive, the free spins wait until the
        // re-spins are used up.
        if (bReSpin_Count > 0)
        {
            objManager.closeTabs();
            objManager.betBt.SetActive(false);

            // The call that enters re-spin mode only switches the mode, shows the start ranks and
            // sets up the UI. An actual spin happens on a later call, when _espin is already
            // ReSpin.
            if (_espin != eSpin.ReSpin)
            {
                _espin = eSpin.ReSpin;
                RankPanelImg(startRank);
                RankPanelShow(true);
                objManager.showRespinMode(bReSpin_Count);
            }
            else
            {
                spinBetMoney = objManager.getBetChip();
                spin();
            }
        }
        else if (bFreeSpin_Count > 0)
        {
            // Resetting the static flag lets addUserTutoArrow show the arrow again after free
            // spins, while it still exists.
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
            else
            {
                spinBetMoney = objManager.getBetChip();
                spin();
            }
           
        }
        else
        {
            addUserTutoArrow();

            // Both branches return the UI to normal mode; they differ only in resetting _espin.
            objManager.setSpinBt(0);
            if (_espin != eSpin.Normal)
            {
                _espin = eSpin.Normal;
                objManager.changeToUIMode(false);
            }
            else
            {
                objManager.changeToUIMode(false);
            }
        }
    }

    /// <summary>
    /// Adds the newly won free spins to the count after 3 seconds, then spins 4 seconds later.
    /// freeSpinGet is zeroed only after both uses.
    /// </summary>
    IEnumerator showScatterInterval()
    {
        yield return new WaitForSeconds(3.0f);
        RankPanelShow(true);
        objManager.showYouHaveFreeSpin(freeSpinGet);
        bFreeSpin_Count += freeSpinGet;
        StartCoroutine(spinInterval());
        freeSpinGet = 0;
    }

    /// <summary>
    /// The count is decremented before each spin. For example, choosing 10 makes setAutoSpin spin
    /// once (leaving 9), then nine calls here bring it to 0 and turn auto spin off after the tenth
    /// spin.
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

    /// <summary>
    /// The list cannot open during re-spins or while the previous stage is not yet cleared.
    /// </summary>
    public void showAutoSpinList()
    {
        if (bReSpin_Count > 0)
        {
            return;
        }

        if (!isStageClear)
        {
            return;
        }

        sndPlayer.playSound(3);
        objManager.autoSpinList.SetActive(true);
    }

    public void selectAutoSpin(tk2dUIItem p_item)
    {
        objManager.autoSpinList.SetActive(false);

        if (bReSpin_Count > 0)
        {
            return;
        }

        // The button's name must be "autoSpin" followed by an index. For example, "autoSpin2"
        // selects autoSpinCnts[2]; any other suffix makes int.Parse throw FormatException.
        int i = int.Parse(p_item.name.Replace("autoSpin", string.Empty));
        setAutoSpin(true, objManager.autoSpinCnts[i]);
    }

    /// <summary>
    /// Turning it on spins at once only when the game is idle (End) and no free spins remain.
    /// Otherwise it only arms the count, and checkAutoSpin takes later spins. A count of 1 spins
    /// once and switches itself off again through the recursive call.
    /// </summary>
    private void setAutoSpin(bool p_isAuto, int p_autoSpinCnt = 0)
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
        sndPlayer.playSound(3);
        setAutoSpin(false);
    }

    private int _nowAutoSpinCnt;
    public tk2dTextMesh autoSpinCntTxt;

    /// <summary>
    /// The setter writes every change to autoSpinCntTxt, so that label must be assigned before any
    /// auto-spin use.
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
    /// The win label and the status reset even when isSpined blocks sending. isSpined stays true
    /// from a sent request until onSpinEnd.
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

    private GameObject spinTimeMsgToast = null;

    /// <summary>
    /// The toast is owned by this manager, so it goes away with the scene object.
    /// </summary>
    void OnDestroy()
    {
        if (spinTimeMsgToast != null)
        {
            Destroy(spinTimeMsgToast);
        }
    }

    /// <summary>
    /// Shows the network-condition toast if no result has arrived 10 seconds after the spin. It is
    /// started by name because StopCoroutine(string) only stops coroutines started with a string.
    /// </summary>
    IEnumerator spinTimeCheck()
    {
        if (spinTimeMsgToast != null)
        {
            Destroy(spinTimeMsgToast);
        }
        yield return new WaitForSeconds(10.0f);
        spinTimeMsgToast = PopupManager.Instance.showToastMsg(StringPack.STRING_CHECK_NET_CONDITION, 10000f);
    }

    public void startSpinTimeToast()
    {
        stopSpinTimeToast();
        StartCoroutine("spinTimeCheck");
    }

    private void stopSpinTimeToast()
    {
        StopCoroutine("spinTimeCheck");
        if (spinTimeMsgToast != null)
        {
            // Fades the toast instead of destroying it. DontRequireReceiver avoids an error if
            // nothing on the toast has setFadeTime.
            spinTimeMsgToast.SendMessage("setFadeTime", 0, SendMessageOptions.DontRequireReceiver);
        }
    }

    bool isAutoSpin = false;

    /// <summary>
    /// Count the spins taken in the current free-spin or re-spin run. They are shown in the result
    /// popups and reset in OnExtraGameResult.
    /// </summary>
    byte bFreeSpinedCount = 0;
    byte bReSpinedCount = 0;

    public bool isSpined = false;

    private long spinBetMoney;

    public IEnumerator sendSpinPacket()
    {
        // While the game is quitting, no request is built and no UI changes.
        if (N_GData.instance.isGameQuiting) {
            yield break;
        }

        MPCS_SL85_SELECT_REQ selectResPck = new MPCS_SL85_SELECT_REQ();

        selectResPck.HWord = FPPacketSL85.HPD_SL85;
        selectResPck.LWord = FPPacketSL85.MPCS_SL85_SELECT_REQ_TAG;
        Debug.Log("MPCS_SL85_SELECT_REQ sendSpinPacket ");

        startSpinTimeToast();

        PopupManager.Instance.hideJackpotGuide();

        // Only the normal-spin branch deducts from this local copy of the game money.
        long gamepoint = GlobalData.g_lGameMoney;
        Debug.LogWarning("MPCS_SL85_SELECT_REQ sendSpinPacket    ::::    " + gamepoint);
        switch (_espin)
        {
            case eSpin.Normal:
                sndPlayer.playBGM(0);
                deleteTutoArrow();
                objManager.setSpinBt(1);
                sentBetIndex = objManager.betTabObjs.SelectedIndex;
                selectResPck.dwBetMoney = (uint)spinBetMoney;
                selectResPck.bActionType = 0;
                lastBetMoney = spinBetMoney;

                // The cost is bet times selected lines. For example, a bet of 100 on 20 lines
                // costs 2000: with 1500 money the result is -500 and the spin is aborted, with
                // 3000 it is 1000 and the spin goes ahead.
                gamepoint -= spinBetMoney * objManager.getSelectedLine();
                if (gamepoint < 0)
                {
                    Debug.LogWarning("Error not Money");
                    stopSpinTimeToast();
                    // The store popup appears only when a bet tab other than the first is
                    // selected.
                    if (sentBetIndex != 0)
                    {
                        PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_STORE_GETCHIP,PopupManager.Instance.ShowStore);
                    }

                    // Aborting puts the game back to idle and shows the bet button again, so the
                    // player can pick another bet.
                    gameStatus = eSLGameStatus.End;
                    nowAutoSpinCnt = 0;
                    objManager.setSpinBt(0);
                    objManager.betBt.SetActive(true);
                    isAutoSpin = false;
                    yield break;

                }

                objManager.lastBetIndex = objManager.findBetIndex(lastBetMoney);

                // Adds the total bet to the level points; once gamePoint is above 0,
                // addUserTutoArrow no longer shows the arrow.
                GlobalData.g_lFPPoint += spinBetMoney * objManager.getSelectedLine();
                AssignManager.Instance.gameLVTopUI.gamePoint += spinBetMoney * objManager.getSelectedLine();
             
                scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
                Debug.Log("spinBetMoney " + spinBetMoney);
                GlobalData.SetUserGameMoney(gamepoint);

                break;

            case eSpin.FreeSpin:
                sndPlayer.playBGM(1);
                // A free-spin mode with no spins left sends no request and reconnects instead.
                // This also keeps the byte counter from wrapping below zero.
                if (bFreeSpin_Count == 0)
                {
                    //돌아가는 경우 - 만약 GAME OUT 하는 경우
                    NetworkManager.instance.tryConnectToNowGame(true);
                    yield break;
                }

                bFreeSpinedCount++;
                // The local count drops before the request is sent; setFreeSpinGet later
                // reconciles it with the count in the result.
                bFreeSpin_Count--;
                objManager.setSpinBt(5);
                selectResPck.dwBetMoney = (uint)objManager.getBetChip();
                selectResPck.bActionType = 1;
                lastBetMoney = spinBetMoney;
                break;

            case eSpin.ReSpin:
                sndPlayer.playBGM(1);
                if (bReSpin_Count == 0)
                {
                    //돌아가는 경우 - 만약 GAME OUT 하는 경우
                    NetworkManager.instance.tryConnectToNowGame(true);
                    yield break;
                }

                bReSpinedCount++;
                bReSpin_Count--;
                objManager.setSpinBt(6);
                selectResPck.dwBetMoney = (uint)objManager.getBetChip();
                selectResPck.bActionType = 2;
                lastBetMoney = spinBetMoney;
                break;
        }

        // The reels start before the request is queued; Update sends the request on a later frame.
        rillManager.startRoll();

        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(GlobalData.g_lTotAccount, 0.5f);

        selectResPck.dwTableActionID = dwTableActionID;
        selectResPck.wKeyIndex = 0;
        selectResPck.bRelay = 0;
        selectResPck.bPacketType = 0;

        addSendPackQueue(selectResPck);
        
        // Marks a request as outstanding; OnResResultInfo sets this back to true.
        isResultRecived = false;
        // Nothing before this line yields, so StartCoroutine runs all of it inside spin().
        // isSpined is therefore already true when spin() returns.
        isSpined = true;
        yield return 0;
    }

    /// <summary>
    /// Manual spins only take effect in normal mode and with auto spin off.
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

        deleteTutoArrow();

        spinBetMoney = objManager.getBetChip();
        spin();
    }

    /// <summary>
    /// Same checks as spinClick, but it spins with the maximum chip from objManager.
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
        spin();
    }

    IEnumerator OnResQuestComplete(object packet)
    {
        MPSC_QUEST_COMPLETE pck = packet as MPSC_QUEST_COMPLETE;
        //quest 완료를 알려주는 룰
        Debug.Log("Quest Complete Packet : " + pck.wQuestInx);

        QuestManager.Instance.RegisterCompleteQuest(pck.wQuestInx);
        QuestManager.Instance.CheckShowCompleteQuest();

        NetworkLock = false;
        yield break;
    }

    //------------------------------------------------------------------

    IEnumerator popNextInterval(float p_time)
    {
        yield return new WaitForSeconds(p_time);
        N_AchieveManager.Instance.popNextAchieve();
    }

    /// <summary>
    /// The parameter hides the field of the same name, so this locks and drains whichever queue is
    /// passed in. A packet type missing from handlerTable is dropped without a log.
    /// </summary>
    public void popPacketQueue(Queue<object> packetQueue)
    {
        lock (packetQueue)
        {
            object pck = (packetQueue.Count > 0) ? packetQueue.Dequeue() : null;
            if (pck != null)
            {
                System.Type pckType = pck.GetType();

                if (handlerTable.ContainsKey(pckType))
                {
                    StartCoroutine(handlerTable[pckType](pck));
                }
            }
        }
    }

    /// <summary>
    /// Skips the queues and NetworkLock and starts the handler at once. spinContinue and
    /// OnUnHandleAhieveOut use it.
    /// </summary>
    public void callOnePacketHandle(object p_packet)
    {
        System.Type pckType = p_packet.GetType();
        if (handlerTable.ContainsKey(pckType))
        {
            StartCoroutine(handlerTable[pckType](p_packet));
        }
    }

    /// <summary>
    /// With the queue empty, the cycle ends: the status becomes End and spinContinue chooses the
    /// next step.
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

    // 패킷은 안드로이드 / 유니티가 동일한 스레드에서 실행되는것이 아니기 때문에 이벤트로 처리하면 p.End() p.Handle() 이런 패킷류가 문제가 된다.
    // 모두 큐에다 넣어서 업데이트로 꺼내서 진행하도록 설계해야한다.
    public void OnPacket(object pck)
    {
        System.Type packetType = pck.GetType();
        Debug.Log("OnPacket ####### " + packetType.ToString());

        if (typeof(MPSC_ACHIEVE_INFO) == packetType)
        {
            MPSC_ACHIEVE_INFO atchPck = pck as MPSC_ACHIEVE_INFO;
            // These five bit tests are the same as (wShareType & 0xF02) != 0; for example, 258 has
            // bit 256 set. Only the latest matching packet is kept, and every achievement packet
            // still goes to the achievement manager.
            if ((atchPck.wShareType & 2) > 0 || (atchPck.wShareType & 256) > 0 || (atchPck.wShareType & 512) > 0 || (atchPck.wShareType & 1024) > 0 || (atchPck.wShareType & 2048) > 0)
            {
                jackpotAchivePck = atchPck;
            }

            N_AchieveManager.Instance.addAchieve(pck);
        }
        else if (typeof(MPSC_SL85_EXTRAGAME_RESULT) == packetType)
        {
            // Extra-game results go to the achievement manager, not the queue. They reach
            // handlerTable only if handed back through callOnePacketHandle.
            N_AchieveManager.Instance.addAchieve(pck);
        }
        else if (typeof(MPSC_BANKRUPT) == packetType)
        {
            // Only the latest bankrupt packet is held; spinContinue handles it before the next
            // spin.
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
        // Pairs with the lock in Update, which takes from this queue.
        lock (quickPacketQueue)
        {
            quickPacketQueue.Enqueue(pck);
        }
    }

    /// <summary>
    /// Sent one per frame by Update, and only while isCanSendPacket is true.
    /// </summary>
    Queue<HS_PK_HEADER> sendPacketQueue = new Queue<HS_PK_HEADER>(64);
    bool isResultRecived = true;
    bool isCanSendPacket = false;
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

    public void OnGameServerDisConnected()
    {
        N_GData.instance.isPreSceneLobby = false;
        // Stops sending; requests already queued stay there until the next start-game packet opens
        // the gate again.
        isCanSendPacket = false;
        Debug.Log("OnGameServerDisConnected");
    }

    /// <summary>
    /// Each frame pulls from the network manager, sends at most one request, then starts at most
    /// one handler. A started handler runs at once up to its first yield.
    /// </summary>
    void Update()
    {
        if (NetworkManager.instance)
        {
            NetworkManager.instance.PopPacket();
        }

        lock (sendPacketQueue)
        {
            if (isCanSendPacket)
            {
                HS_PK_HEADER sendPacket = (sendPacketQueue.Count > 0) ? sendPacketQueue.Dequeue() : null;
                if (sendPacket != null)
                {
                    NetworkManager.SendPacketToGame(sendPacket);
                }
            }
        }

        if (!NetworkLock)
        {
            lock (quickPacketQueue)
            {
                object quickPck = (quickPacketQueue.Count > 0) ? quickPacketQueue.Dequeue() : null;

                if (quickPck != null)
                {
                    System.Type quickPckType = quickPck.GetType();

                    if (handlerTable.ContainsKey(quickPckType))
                    {
                        Debug.Log("Quick Packet Queue Deque! " + quickPckType.Name);
                        StartCoroutine(handlerTable[quickPckType](quickPck));
                    }

                    // The return means packetQueue waits at least one more frame whenever a quick
                    // packet was taken.
                    return;
                }
            }

            lock (packetQueue)
            {
                object pck = (packetQueue.Count > 0) ? packetQueue.Dequeue() : null;

                if (pck != null)
                {
                    System.Type pckType = pck.GetType();

                    if (handlerTable.ContainsKey(pckType))
                    {
                        Debug.Log("Packet Queue Deque! " + pckType.Name);
                        StartCoroutine(handlerTable[pckType](pck));
                    }
                    else
                    {
                        Debug.Log("Received Game Packet, but Not handled. " + pck.GetType().Name);
                    }
                }
            }
        }
    }

    //-------------------------------------------------------------------------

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

    /// <summary>
    /// Lowered once per second by timerMinus; as a ushort it wraps from 0 to 65535.
    /// </summary>
    private ushort wTimeForSocial;

    IEnumerator timerMinus()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            wTimeForSocial--;
        }
    }

    //----------------------------------------------------------------------------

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

    /// <summary>
    /// Only type 6 messages are looked at, to fetch an emoticon id; every other type is ignored.
    /// </summary>
    IEnumerator OnSysMsg(object packet)
	{
		MPBT_MSG pck = packet as MPBT_MSG;
		if (pck.bType == 6)
		{
			Debug.Log("Robin Emoticon ________________________________________ : " + pck.pMsg);
			int sprName = GameManager.Instance.GetEmoticonName(pck.pMsg);
		}

		yield break;
	}

    public void OnClickEmoticon()
    {
        sndPlayer.playSound(3);
        PopupManager.Instance.ShowEmoticon();
    }

    /// <summary>
    /// Resets the social point display and index. The achievement chain resumes only if the spin
    /// cycle has already ended.
    /// </summary>
    public void socialResultPopClose()
    {
        objManager.setSocialPoint(0);

        long[] userID = new long[12];

        nSocialIndex = -1;
        if (gameStatus == eSLGameStatus.End)
        {
            N_AchieveManager.Instance.popNextAchieve();
        }
       
    }

    private object paymentPacket;

    /// <summary>
    /// Keeps the packet only while a cycle is still in progress (status not End, achievements
    /// queued, or the UI changing); otherwise it clears the stored packet.
    /// </summary>
    IEnumerator OnPointPayment(object packet)
    {
        if (gameStatus == eSLGameStatus.End && achieveQueue.Count == 0 && !objManager.isUIChanging)
        {
            paymentPacket = null;
        }
        else
        {
            paymentPacket = packet;
        }
        
        networkLock = false;
        yield break;
    }

    IEnumerator OnResTableInfo(object packet)
    {
        MPSC_SL85_TABLE_INFO pck = packet as MPSC_SL85_TABLE_INFO;

        // Sets the absolute account from the server and zeroes the playing account;
        // OnResChangeAccount later adds deltas to these.
        GlobalData.userTotalAccount = pck.n64DBAccount;
        GlobalData.userTotalPlayingAccount = 0;
        nSocialIndex = -1;

        Debug.Log("nSocialIndex OnResTableInfo " + nSocialIndex + " DBAccount = " + pck.n64DBAccount);

        n64BetChip = pck.n64BetChip;
        objManager.setBetChips(pck.n64BetChip);
        AndroidManager.Instance.sendBuyPacket();

        objManager.paytableInfo = pck.rPayTable;

        // On a repeat table-info packet this waits one frame, then runs the rest of the setup
        // anyway.
        if (isInited)
        {
            yield return 0;
        }

        GlobalData.g_bMySeat = 0;

        GlobalData.updateTopMenuMoney();
        // End lets setAutoSpin spin at once.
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

    void setFreeSpinGet(byte p_freeSpinCnt)
    {
        freeSpinGet = 0;
        // Newly won free spins are the server count minus the local count. For example, local 3
        // and server 8 give 5, which showScatterInterval adds later.
        freeSpinGet = (byte)(p_freeSpinCnt - bFreeSpin_Count);

        // With no local free spins, the server count is taken as it is and nothing is counted as
        // newly won.
        if (bFreeSpin_Count <= 0)
        {
            freeSpinGet = 0;
            bFreeSpin_Count = p_freeSpinCnt;
        }
    }

    void setReSpinGet(byte p_RespinCnt)
    {
        // Re-spin counts are replaced outright, with no "newly won" part.
        bReSpin_Count = p_RespinCnt;  
    }

    public long lastBetMoney = 0;
    private byte freeSpinGet = 0;
    private byte bWinningMode;

    public bool isBonusGameResult = false;
    // 게임 결과 데이터 수신
    IEnumerator OnResResultInfo(object packet)
    {
        stopSpinTimeToast();

        AssignManager.Instance.gameLVTopUI.gameResultCnt++;
        // Shows the level animation every gameResultShowCnt results. For example, with a show
        // count of 5 the fifth result plays it and restarts the count at 0.
        if (AssignManager.Instance.gameLVTopUI.gameResultCnt >= AssignManager.Instance.gameLVTopUI.gameResultShowCnt) 
        { 
            AssignManager.Instance.gameLVTopUI.showAni();
            AssignManager.Instance.gameLVTopUI.gameResultCnt = 0;
        }

        MPSC_SL85_RESULT_INFO pck = packet as MPSC_SL85_RESULT_INFO;

        // Kept for OnAllAhieveOut, which adds it to the win labels after the achievements.
        resultGainMoney = pck.n64GainMoney;

        // Spins wait for MPSC_STAGE_CLEAR after every result; spinContinue defers until then.
        isStageClear = false;

        isResultRecived = true;
        // Spin mode 3 ends the spin straight away without passing the result to the reels, and
        // leaves the spin counts unchanged.
        if (pck.bSpinMode == 3)
        {
            onSpinEnd();
        }
        else
        {
            setFreeSpinGet(pck.bFreeSpin_Count);
            // Free spins go through setFreeSpinGet to split out the newly won spins; re-spins are
            // overwritten directly.
            bReSpin_Count = pck.bReSpin_Count;
            rillManager.setResult(pck);
        }

        // The table action id from this result goes into the next spin request.
        dwTableActionID = pck.dwTableActionID;
        Debug.Log("pck.bFreeSpin_Count " + pck.bFreeSpin_Count);
        Debug.Log("bFreeSpin_Count " + bFreeSpin_Count);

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
        sndPlayer.playSound(3);
        rillManager.rillStop();
    }

    private long resultGainMoney = 0;

    private object bankrupPck;

    // 스핀 끝
    public void onSpinEnd() 
    {
        // Asks for a time bonus only while no "timebonus" key is stored. The parameter builder
        // returns false and adds nothing if the user number is 0 or the login token is empty.
        if (!PlayerPrefs.HasKey("timebonus"))
        {
            AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create().SetController("/TimeBonus").SetParam(new MGASClient.MGASSetParam((MGASClient.MGASElement el) =>
             {
                 if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
                 {
                     return false;
                 }

                 el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken).AddURiParam(0);

                 return true;
             })).SetCallback(ApiTimeBonusCallback));
        }

        // A big win counts toward quest 509 and stops the music; otherwise the music continues.
        if (N_AchieveManager.Instance.isHasBigWin())
        {
            QuestManager.Instance.CheckCompleteQuest(509, 1);
            sndPlayer.stopBGM();
        }
        else
        {
            sndPlayer.stopBGMContinue();
        }

        AssignManager.Instance.gameLVTopUI.updateGage();
        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
        // Clearing isSpined lets the next spin() send a request.
        isSpined = false;

        objManager.setSpinBt(1);

        // totalBet is set before the achievement chain starts; when the chain runs out,
        // OnAllAhieveOut is called.
        N_AchieveManager.Instance.totalBet = objManager.getTotalBet();
        N_AchieveManager.Instance.popNextAchieve();
    }
    

    private void ApiTimeBonusCallback(MGASClient.RESULT result, string text)
    {
        // 성공
        if (MGASClient.RESULT.SUCCESS == result)
        {

            Debug.Log(string.Format("CBApiTimeBonusCollect => {0}", text));

            // 파싱
            SimpleJSON.JSONNode resultJson = SimpleJSON.JSON.Parse(text);

            // A response that fails to parse is ignored.
            if (null == resultJson)
            {
                return;
            }

            Debug.Log("EQManager::ReceiveApi Node:" + resultJson.ToString());

            // Only code "00" does anything. Codes "21", "22", "23" and any others leave things
            // unchanged.
            string proc_str_code = resultJson["Result"]["PROC_STAT"].Value;  // 처리 코드

            switch (proc_str_code)
            {
                case "00":
                    // Checked again because the key may have been stored between sending the
                    // request and this callback.
                    if (PlayerPrefs.HasKey("timebonus"))
                    {
                        return;
                    }

                    int nBonus = resultJson["List"]["BONUS_TYPE"].AsInt;
                    int nTimeSec = resultJson["List"]["REMAIN_SECOND"].AsInt;

                    GameManager.Instance.RegisterTimeBonus(nBonus, nTimeSec);
                    break;

                case "21":
                    break;

                case "22":
                    break;

                case "23":
                    break;
            }
        }
        else // 실패
        {
            FailedCBApiTimeBonus();
        }
    }

    void FailedCBApiTimeBonus()
    {
        Debug.Log("FailedCBApiTimeBonusInfo");
    }

    IEnumerator OnCloseInfo(object packet)
    {
        MPSC_CONNECT_CLOSE_RES pck = packet as MPSC_CONNECT_CLOSE_RES;
        
        // Copies the local and server totals before updating the money display, then goes back to
        // the lobby.
        GlobalData.tGAccountMoney = GlobalData.g_lTotAccount;
        GlobalData.tSTAccountMoney = pck.n64TotalAccount;

        GlobalData.updateTopMoneyWithServerTotal();

        NetworkManager.instance.OnGotoCasinoLobby();
        // Stops every coroutine on this behaviour, including this one, so nothing runs after this
        // line.
        StopAllCoroutines();
        yield break;
    }

    IEnumerator OnResBankrupt(object packet)
    {
        MPSC_BANKRUPT pck = packet as MPSC_BANKRUPT;

        Debug.Log("OnResBankrupt dwBankruptSeatMark:" + pck.dwBankruptSeatMark);

        PopupManager.Instance.ShowBankup();
        PopupManager.Instance.ShowOffer();

        // NetworkLock is released only 2 seconds after the popups are shown.
        yield return new WaitForSeconds(2.0f);

        NetworkLock = false;

        yield break;
    }

    IEnumerator OnResRStatusInfo(object packet)
    {
        MPSC_R_STATUS_INFO pck = packet as MPSC_R_STATUS_INFO;

        // Jackpot updates (type 4) are ignored while a bonus game is active.
        if (pck.bType == 4 && !rillManager.isBonusActived)
        {
            AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().OnJackpotRenew(pck.n64Data);
            if (!isJackpotGuideShow)
            {
                // The guide is set up only once per scene. It needs n64BetChip from table info
                // with at least four entries. Each entry is multiplied by 30, so a chip of 1000
                // gives 30000, and entry 3 is also passed on its own.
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

        NetworkLock = false;

        yield break;
    }

    private bool isJackpotGuideShow = false;

    private long jackpotMoney;

    public long JackpotMoney
    {
        get { return jackpotMoney; }
        set { jackpotMoney = value; }
    }

    public MPSC_ACHIEVE_INFO jackpotAchivePck;

    IEnumerator OnStageClear(object packet)
    {
        // Ends the wait in waitStageClear, so the next spinContinue can go ahead.
        isStageClear = true;
        yield break;
    }
    
    public long getBigChipBonusMoney = 0;
    IEnumerator OnExtraGameResult(object packet)
    {
        MPSC_SL85_EXTRAGAME_RESULT pck = packet as MPSC_SL85_EXTRAGAME_RESULT;

        Debug.Log("MPSC_SL85_EXTRAGAME_RESULT pck.bType " + pck.bType);

        // Type 2 ends re-spins and type 1 ends free spins. Each plays its end animation and, 0.5
        // seconds later, shows a result popup whose close callback continues the achievement
        // chain.
        if (pck.bType == 2)
        {
            objManager.middleBG.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "respin_end", false);
            objManager.middleBG.GetComponent<Spine.Unity.SkeletonAnimation>().state.AddAnimation(0, "disable", true, 0);

            objManager.horseGauge.SetActive(true);

            yield return new WaitForSeconds(0.5f);
            objManager.showReSpinResult(bReSpinedCount, pck.n64TotalEarnMoney, resultClose);

            RankPanelShow(false);
            objManager.initHorseCount();
            objManager.setFreeSpinGage(0);
            bReSpinedCount = 0;
        }
        else if (pck.bType == 1)
        {
            objManager.middleBG.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, "freespin_end", false);
            objManager.middleBG.GetComponent<Spine.Unity.SkeletonAnimation>().state.AddAnimation(0, "disable", true, 0);

            objManager.horseGauge.SetActive(true);

            yield return new WaitForSeconds(0.5f);
            objManager.showFreeSpinResult(bFreeSpinedCount, pck.n64TotalEarnMoney, freeSpinResultClose);

            RankPanelShow(false);
            objManager.initHorseCount();
            objManager.setFreeSpinGage(0);
            bFreeSpinedCount = 0;
        }
        else if (pck.bType == 3)
        {
            objManager.setSpinBt(0);
            objManager.autoSpinBts[0].transform.GetComponent<BoxCollider>().enabled = true;
            objManager.betBt.SetActive(true);

            getBigChipBonusMoney = 0;

            // Bonus spins and money are applied only without a big win. They come from the values
            // bonusResultClose stored, and the chain continues 1.5 seconds later. With a big win
            // this branch does nothing further.
            if (!N_AchieveManager.Instance.isHasBigWin())
            {
                setFreeSpinGet(bonusFreeSpin);
                setReSpinGet(bonusRespin);
                getBigChipBonusMoney = pck.n64TotalEarnMoney;

                yield return new WaitForSeconds(1.5f);
                resultClose();
            }
        }
        else
        {
            resultClose();
        }

        // Every branch, including the unknown-type one, reaches this release.
        NetworkLock = false;
        yield break;
    }

    public void onHideTopUI()
    {
        scrTopMenu.TopUIHide(true);
    }

    public DerbyBonusGame bonusGame;
    
    IEnumerator OnBonusGameResult(object packet)
    {
        MPSC_SL85_BONUS_RESULT pck = packet as MPSC_SL85_BONUS_RESULT;
        bonusGame.setResult(pck);

        NetworkLock = false;
        yield break;
    }

    GameObject msgPop;
    bool isLockCheck = false;

    IEnumerator OnBonusGameCheckResult(object packet)
    {
        MPSC_SL85_BONUS_CHECK pck = packet as MPSC_SL85_BONUS_CHECK;
        bonusGame.initBonusGame(pck);

        NetworkLock = false;
        yield break;
    }

    public void freeSpinResultClose()
    {
        // The level check runs only until one call passes. If the player's level is below usrLv
        // for this game type, a popup is shown whose close returns to the lobby, and the
        // achievement chain stops. For example, usrLv 20 with level 15 shows the popup.
        if (!isLockCheck)
        {
            foreach (JSONNode container in N_GData.instance.gameOpenConditionByUserLv)
            {
                if (container["gameType"].AsInt == LobbyManager.Instance.bGameType)
                {
                    if (GlobalData.g_bLevel < container["usrLv"].AsInt)
                    {
                        msgPop = PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.STRING_EVENT_OUT_MSG, container["usrLv"].Value), onEventOutMsgClose, false);
                        return;
                    }
                    break;
                }
            }
			isLockCheck = true;
		}

        N_AchieveManager.Instance.popNextAchieve();
    }

    public void resultClose()
	{
		// Same level check as freeSpinResultClose, then the achievement chain continues.
		if (!isLockCheck)
		{
			foreach (JSONNode container in N_GData.instance.gameOpenConditionByUserLv)
			{
				if (container["gameType"].AsInt == LobbyManager.Instance.bGameType)
				{
					if (GlobalData.g_bLevel < container["usrLv"].AsInt)
					{
						msgPop = PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.STRING_EVENT_OUT_MSG, container["usrLv"].Value), onEventOutMsgClose, false);
						return;
					}
					break;
				}
			}
			isLockCheck = true;
		}
		N_AchieveManager.Instance.popNextAchieve();
	}

    long bonusResult;
    byte bonusFreeSpin;
    byte bonusRespin;
    
    //보너스게임 결과창을 나가면
    public void bonusResultClose(long p_reward, int p_freeSpinCnt, int p_RespinCnt)
    {
        scrTopMenu.TopUIShow();
        sndPlayer.stopBGM();
        rillManager.isBonusActived = false;
        objManager.AllUIShow();

        Debug.Log("bonusResultClose p_freeSpinCnt : " + p_freeSpinCnt);
        bonusFreeSpin = (byte)p_freeSpinCnt;
        Debug.Log("bonusResultClose p_RespinCnt : " + p_RespinCnt);
        bonusRespin = (byte)p_RespinCnt;
        Debug.Log("bonusResultClose p_reward : " + p_reward);
        getBigChipBonusMoney = p_reward;
        objManager.bgAnim.state.SetAnimation(0, "idle", false);

        MPCS_EMPTY pck = new MPCS_EMPTY();
        pck.HWord = FPPacketSL85.HPD_SL85;
        pck.LWord = FPPacketSL85.MPCS_SL85_BONUS_RESULT_REQ_TAG;

        addSendPackQueue(pck);
        bonusResult = p_reward;
    }

    public void OnTopUIClose()
    {
    }

    /// <summary>
    /// Delayed form of onSpinEnd.
    /// </summary>
    IEnumerator onSpinEndInterval(float p_time)
    {
        yield return new WaitForSeconds(p_time);
        onSpinEnd();
    }

    public void onEventOutMsgClose()
    {
        // Destroys the level popup, goes back to the lobby and stops every coroutine here.
        Destroy(msgPop);
        NetworkManager.instance.OnGotoCasinoLobby();
        StopAllCoroutines();
    }

    /// <summary>
    /// Static, so the flag keeps its value when this scene is loaded again.
    /// </summary>
    public static bool isTutorialActived = false;
    public GameObject tutoBetArrowObj;

    /// <summary>
    /// The arrow appears only for a player with no game points, only once, and only while the
    /// object exists; deleteTutoArrow destroys it for good.
    /// </summary>
    public void addUserTutoArrow()
    {
        if (AssignManager.Instance.gameLVTopUI.gamePoint > 0)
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

    public void deleteTutoArrow()
    {
        if (tutoBetArrowObj != null)
        {
            Destroy(tutoBetArrowObj);
            tutoBetArrowObj = null;
        }
    }

    public void OnAllAhieveOut()
    {
        objManager.setBetListLock();
        objManager.setAutoSpinListLabel();

        // More achievements pending: show the next one. Otherwise the cycle ends.
        if (N_AchieveManager.Instance.achieveCnt > 0)
        {
            N_AchieveManager.Instance.popNextAchieve();
        }
        else
        {
            gameStatus = eSLGameStatus.End;

            if (totalWinchipUpdater.gameObject.activeSelf)
            {
                // Tweens the total up by this spin's gain. For example, 5000 plus 1200 goes to
                // 6200 over 0.7 seconds.
                totalWinchipUpdater.setLabelLongTextTween(totalWinchipUpdater.originalValue + resultGainMoney, 0, .7f);
            }
            winchipUpdater.setLabelLongWithOrigin(resultGainMoney);
            spinContinue();
        }
    }

    public void OnUnHandleAhieveOut(object pck)
    {
        // Packets the achievement manager does not display are routed straight to their handlers.
        callOnePacketHandle(pck);
    }
}
