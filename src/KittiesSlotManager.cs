/*
 * Runs the client side of a slot-machine table: inbound packets are routed by their runtime type
 * to coroutine handlers in handlerTable, and outbound requests wait in a queue. Update runs once
 * per frame: it sends at most one queued outbound packet while sending is allowed, then, while
 * NetworkLock is false, runs one quick-queue packet or else one main-queue packet. A spin goes
 * through spin, sendSpinPacket, OnResResultInfo and onSpinEnd, then through the achievement popups
 * to OnAllAhieveOut, and ends in spinContinue, which picks the next free spin, auto spin or idle
 * state. Shared fields such as gameStatus, _espin, bFreeSpin_Count, freeSpinGet and isStageClear
 * carry state between these steps. Bankrupt, payment, social and point-time packets that arrive at
 * the wrong moment are kept in fields and replayed once gameStatus is back to End.
 */
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using static MGASClient;
using SimpleJSON;
using Spine.Unity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KittiesSlotManager : MonoBehaviour
{
    // Sound list indexes of the free-spin screens (music and effects share the list); they follow the last index played (45, KITTIES_SOUND)
    public enum SOUNDENUM
    {
        EFF_YOU_HAVE_FS = 46,
        BGM_REFREE_S,
        EFF_CONGRA,
        BGM_CONGRATURATION,
    }

    /// <summary>
    /// Handlers are coroutines so that one can wait before it clears NetworkLock, as OnResBankrupt
    /// does. Every dispatch path starts them with StartCoroutine.
    /// </summary>
    private delegate IEnumerator PacketHandler(object packet);
    /// <summary>
    /// Keyed by the exact runtime type from GetType, so a packet object of a derived type would not
    /// find its base type's handler.
    /// </summary>
    private Dictionary<System.Type, PacketHandler> handlerTable;
    /// <summary>
    /// Filled by OnPacket with every type it does not intercept, and drained one packet per frame
    /// by Update. The capacity of 64 is only the starting size, because Queue grows as needed.
    /// </summary>
    Queue<object> packetQueue = new Queue<object>(64);
    /// <summary>
    /// Update checks this queue first, and a frame that dequeues a quick packet returns before it
    /// touches packetQueue.
    /// </summary>
    Queue<object> quickPacketQueue = new Queue<object>(64);
    /// <summary>
    /// Drained only through popNextAchieveQueue. OnPointPayment defers the payment popup while this
    /// queue holds entries.
    /// </summary>
    Queue<object> achieveQueue = new Queue<object>(64);

    /// <summary>
    /// Packets queued here stay put until isCanSendPacket is true, that is after OnStartGame and
    /// before a disconnect. Update then sends one per frame in FIFO order.
    /// </summary>
    Queue<HS_PK_HEADER> sendPacketQueue = new Queue<HS_PK_HEADER>(64);

    /// <summary>
    /// Starts true. It goes false when sendSpinPacket queues a request and true again when
    /// OnResResultInfo arrives. A later OnStartGame that finds it false forces a reconnect.
    /// </summary>
    bool isResultRecived = true;

    /// <summary>
    /// Called from Start. Dictionary.Add throws on a duplicate key, so each packet type can be
    /// registered only once, and the guard keeps a second call from rebuilding the table.
    /// </summary>
    void InitHandlerTable()
    {
        if (handlerTable != null) return;

        handlerTable = new Dictionary<System.Type, PacketHandler>();
        // Game Packet은 네트워크로 들어오는 순서를 지켜야 함으으....
        handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT), OnResChangeAccount);
        handlerTable.Add(typeof(MPSC_SL87_START_GAME), OnStartGame);

        handlerTable.Add(typeof(MPSC_SL87_TABLE_INFO), OnResTableInfo);
        handlerTable.Add(typeof(MPSC_SC_BETTING_CHIPS), OnResBettingChips);

        handlerTable.Add(typeof(MPSC_SL87_RESULT_INFO), OnResResultInfo);

        handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES), OnCloseInfo);


        // OnPacket never queues MPSC_BANKRUPT. It stores the packet in bankrupPck, and
        // spinContinue dispatches it through callOnePacketHandle at the end of a round.
        handlerTable.Add(typeof(MPSC_BANKRUPT), OnResBankrupt);
        handlerTable.Add(typeof(MPSC_R_STATUS_INFO), OnResRStatusInfo);

        handlerTable.Add(typeof(MPSC_STAGE_CLEAR), OnStageClear);
        handlerTable.Add(typeof(MPSC_SL87_POINT_TIME), OnPointTime);
        //seat 정보
        handlerTable.Add(typeof(MPSC_SEAT_INFO), OnResSeatInfo);
        handlerTable.Add(typeof(MPSC_SEAT_DOWN3), OnResSitDown);
        //social server
        handlerTable.Add(typeof(MPSC_SL87_SOCIAL_INFO), OnSocialInfo);
        //시스템 메세지 아프리카 TV
        handlerTable.Add(typeof(MPBT_MSG), OnSysMsg);

        handlerTable.Add(typeof(MPSC_SL87_POINT_PAYMENT), OnPointPayment);
        // OnPacket hands this packet to N_AchieveManager instead of queueing it, so this entry
        // serves paths that dispatch directly, such as OnUnHandleAhieveOut.
        handlerTable.Add(typeof(MPSC_SL87_EXTRAGAME_RESULT), OnExtraGameResult);

        //퀘스트 완료
        handlerTable.Add(typeof(MPSC_QUEST_COMPLETE), OnResQuestComplete);

        handlerTable.Add(typeof(MPSC_SL_OPTION_INFO), OnUserLevelLimit); // 사용자별 키 제한
    }

    bool networkLock = false;
    /// <summary>
    /// While this is true, Update dispatches nothing from either inbound queue. Handlers set it
    /// back to false when they finish, and the setter has no side effects.
    /// </summary>
    bool NetworkLock
    {
        set
        {
            networkLock = value;
        }
        get
        {
            return networkLock;
        }
    }

    KittiesSlotObjManager objManager;
    KittiesUserManager userInfoManager;
    public KittiesRillManager rillManager;

    public N_UITKTextNumUpdater winchipUpdater;
    public N_UITKTextNumUpdater totalWinchipUpdater;

    PanelTopUIMenu scrTopMenu;
    public GameObject nguiTopAnchor;
    public MPSC_SL_OPTION_INFO slotOptionInfo = null;


    /// <summary>
    /// Starts at End. spin sets it to Spin, and it returns to End on table info, on a refused bet,
    /// or when the popup chain ends. Deferred social and payment packets are applied only while it
    /// is End.
    /// </summary>
    eSLGameStatus gameStatus = eSLGameStatus.End;

    /// <summary>
    /// Used only to number the log line in OnResChangeAccount.
    /// </summary>
    int changeAccountNum = 0;
    /// <summary>
    /// Taken from OnStartGame and from every result packet, and echoed in each select request.
    /// </summary>
    public uint dwTableActionID = 0;

    /// <summary>
    /// -1 means no social round has been adopted yet. Table info and socialResultPopClose set it to
    /// -1, and the next OnPointTime then adopts the packet's round index.
    /// </summary>
    int nSocialIndex=0;


    byte _bFreeSpin_Count = 0;
    byte _bReSpin_Count = 0;

    /// <summary>
    /// Every write to this property, including ++, -- and +=, also copies the value to
    /// objManager.freeSpinCnt, so the on-screen counter follows it.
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
    /// Each write is mirrored to objManager.reSpinCnt, in the same way as bFreeSpin_Count.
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

    /// <summary>
    /// spinContinue chooses between Normal and FreeSpin from bFreeSpin_Count. In sendSpinPacket,
    /// Normal charges the bet and FreeSpin uses up one free spin.
    /// </summary>
    public enum eSpin
    {
        Normal,
        FreeSpin,
        ReSpin

    }

    /// <summary>
    /// Changed only inside spinContinue, and only when the free-spin count and the current mode
    /// disagree.
    /// </summary>
    public eSpin _espin = eSpin.Normal;

    /// <summary>
    /// Bet tab index at the last normal spin. When it is 0, a spin refused for lack of money shows
    /// no store popup.
    /// </summary>
    private int sentBetIndex = 0;


    /// <summary>
    /// Set false by every result and true by OnStageClear or the first OnStartGame. spinContinue
    /// polls it so that the next spin waits for the server's stage-clear packet.
    /// </summary>
    bool _isStageClear = false;
    /// <summary>
    /// Makes OnStartGame's setup run once per scene instance. Later start packets only reopen
    /// sending and, if a result was missed, reconnect.
    /// </summary>
    private bool isInited = false;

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
    /// Stores the per-user option packet so that objManager can lock bet entries and relabel the
    /// auto-spin list from it.
    /// </summary>
    IEnumerator OnUserLevelLimit(object packet)
    {
        Debug.LogWarning("OnUserLevelLimit");
        MPSC_SL_OPTION_INFO pck = packet as MPSC_SL_OPTION_INFO;
        this.slotOptionInfo = pck;
        this.objManager.setBetListLock();
        this.objManager.setAutoSpinListLabel();
        yield break;
    }


    /// <summary>
    /// Static, so every instance shares it. Awake reassigns it from whichever N_SoundPlayer
    /// FindObjectOfType returns, or null if the scene has none.
    /// </summary>
    public static N_SoundPlayer sndPlayer = null;


    /// <summary>
    /// Resolves the collaborators. objManager must be a component on this GameObject, while the
    /// user and reel managers may be anywhere in the scene.
    /// </summary>
    private void Awake()
    {
        GlobalData.g_iMyUserNo = DataHelper.Instance().Find<UserNo>().userNo;

        objManager = gameObject.GetComponent<KittiesSlotObjManager>();
        userInfoManager = GameObject.FindObjectOfType<KittiesUserManager>();
        rillManager = GameObject.FindObjectOfType<KittiesRillManager>();

        sndPlayer = GameObject.FindObjectOfType<N_SoundPlayer>();

        N_Utils.is4x3Resolution();
    }

    /// <summary>
    /// Unity runs Start before the first Update, so the handler table exists before Update
    /// dispatches any packet.
    /// </summary>
    void Start()
    {
        Time.timeScale = 1;
        AudioManager.Instance.SetBGM(eBGM.LOBBY, false);
        SceneManager.Instance.SetSceneObject(gameObject);

        InitHandlerTable();
        N_AchieveManager.Instance.initAchieveManager();
        // Wires the achievement-popup callbacks back into this class. The end of every popup chain
        // lands in OnAllAhieveOut, which restarts the spin cycle.
        N_AchieveManager.Instance.achieveAllOutCallBack = OnAllAhieveOut;
        N_AchieveManager.Instance.unHandleAchieveOutCallBack = OnUnHandleAhieveOut;
        //게임 SCENE진입은 상대 서버에서 
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Reparents the shared top menu under this scene's anchor before its script is initialised
        // with this GameObject.
        AssignManager.Instance.goPanelTopMenu.transform.parent = nguiTopAnchor.transform;
        scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
        scrTopMenu.Init(gameObject);
        PopupManager.Instance.ClearLoading();
    }

    ushort wTimeForSocial=0;

    /// <summary>
    /// Loops forever, lowering the social countdown once per second. Because OnPointTime starts it
    /// by name with StartCoroutine(string), StopCoroutine("timerMinus") can end it.
    /// </summary>
    IEnumerator timerMinus()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            wTimeForSocial--;
        }
    }


    /// <summary>
    /// Adds the deltas in the packet to the global totals instead of replacing them. For example, a
    /// total of 1000 with n64DBAccount of -200 becomes 800, and the top menu is then refreshed.
    /// </summary>
    IEnumerator OnResChangeAccount(object packet)
    {
        MPSC_CHANGE_ACCOUNT pck = packet as MPSC_CHANGE_ACCOUNT;

        GlobalData.userTotalAccount += pck.n64DBAccount;
        GlobalData.userTotalPlayingAccount += pck.n64InplayMoney;
        GlobalData.updateTopMenuMoney();
        //환전이 생기면 불러줌

        Debug.Log(changeAccountNum++ + " OnResChangeAccount " + pck.n64DBAccount + " " + pck.n64InplayMoney);
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// bFreeSpinedCount counts the free spins played in the current run and is reset after
    /// showFreeSpinResult. isSpined refuses further spin requests until onSpinEnd clears it.
    /// </summary>
    private bool isAutoSpin = false;
    byte bFreeSpinedCount = 0;
    byte bReSpinedCount = 0;
    public bool isSpined = false;


    /// <summary>
    /// Per-line bet chosen just before spin is called. sendSpinPacket multiplies it by the selected
    /// line count when it charges a normal spin.
    /// </summary>
    private long spinBetMoney = 0;

    /// <summary>
    /// Every start packet re-enables sending. Only the first one restores the table action id, the
    /// pending free spins and the selected bet chip, then calls spinContinue.
    /// </summary>
    IEnumerator OnStartGame(object packet)
    {
        MPSC_SL87_START_GAME pck = packet as MPSC_SL87_START_GAME;


        // A start packet that arrives after setup while a spin result is still outstanding means
        // the round was lost, so the client reconnects to the current game.
        if (isResultRecived == false && isInited == true)
        {
            NetworkManager.instance.tryConnectToNowGame(true);
        }

        isCanSendPacket = true;

        if (isInited == true)
        {
            yield break;
        }
        isInited = true;

        dwTableActionID = pck.dwTableActionID;
        bFreeSpin_Count = pck.bFreeSpinCnt;
        objManager.setBetChipCurrent(pck.dwBetMoney);
        sentBetIndex = objManager.betTabObjs.SelectedIndex;

        addUserTutoArrow();

        Debug.Log("OnStartGame bFreeSpin_Count " + bFreeSpin_Count);
        // Marking the stage clear lets spinContinue act at once. With restored free spins greater
        // than 0, it switches straight into free-spin mode.
        isStageClear = true;
        spinContinue();
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// yield return 0 waits one frame per check, so spinContinue runs on the first frame after
    /// OnStageClear flips the flag.
    /// </summary>
    IEnumerator waitStageClear()
    {
        while (isStageClear == false)
        {
            yield return 0;
        }
        spinContinue();
    }

    /// <summary>
    /// Gives the free-spin award display four seconds before the next free spin starts with the
    /// current bet chip.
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
    /// Decides what follows a finished round. It waits for stage clear, handles a held bankrupt
    /// packet, then branches on bFreeSpin_Count: enter free-spin mode, show a new award, spin the
    /// next free spin, leave free-spin mode, continue auto spin, or show the bet button.
    /// </summary>
    void spinContinue()
    {
        Debug.Log("spinContinue ");

        objManager.autoSpinBts[0].GetComponent<BoxCollider>().enabled = true;
        objManager.betBt.GetComponent<BoxCollider>().enabled = true;


        // The coroutine calls spinContinue again once the stage is clear, so this call stops here
        // to avoid acting twice.
        if (isStageClear == false)
        {
            StartCoroutine(waitStageClear());
            return;
        }

        // The bankrupt packet held by OnPacket is handled here, at a round boundary, and cleared
        // so it runs only once.
        if(bankrupPck != null)
        {
            callOnePacketHandle(bankrupPck);
            bankrupPck = null;
        }

        if (bFreeSpin_Count > 0)
        {

            isTutorialActived = false;
            if (tutoBetArrowObj != null)
            {
                tutoBetArrowObj.SetActive(false);
            }
            objManager.closeTabs();
            objManager.betBt.SetActive(false);
            // On the first entry into free spins, this branch only switches the UI and starts no
            // spin.
            if (_espin != eSpin.FreeSpin)
            {

                _espin = eSpin.FreeSpin;
                objManager.changeToUIMode(true, bFreeSpin_Count);
                Debug.LogWarning("freefreefreefreefreefree   11111111 ---> : " + bFreeSpin_Count);
            }
            else if (freeSpinGet > 0)
            {
                Debug.LogWarning("freefreefreefreefreefree   22222222- -------> : " + bFreeSpin_Count + " // vvvvv  -----> " + freeSpinGet);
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
            addUserTutoArrow();

            objManager.setSpinBt(0);
            // Leaving free-spin mode only switches the UI back. Auto spin resumes on a later
            // spinContinue.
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

        if (_espin != eSpin.FreeSpin)
        {
            objManager.setLineBetLabels(-1);
        }
    }

    IEnumerator showScatterInterval()
    {
        // rillManager.bFreespinCheck is set by setFreeSpinGet. When it is set, the music stops and
        // a sound plays for 2.5 seconds, then the congratulation Spine animation is reset and
        // shown for 3 seconds.
        if (rillManager.bFreespinCheck)
        {
            sndPlayer.stopBGM();
            sndPlayer.playSound((int)KITTIES_SOUND.KITTIES_PRO0045);
            yield return new WaitForSeconds(2.5f);
            rillManager.bFreespinCheck = false;
            objManager.congraturation.SetActive(true);
            objManager.congraturation.GetComponent<SkeletonAnimation>().Reset();
            sndPlayer.playSound((int)KITTIES_SOUND.KITTIES_ETC0015);
            yield return new WaitForSeconds(3f);
            objManager.congraturation.SetActive(false);
        }

        objManager.showYouHaveFreeSpin(freeSpinGet);
        // Adds the award to the remaining count, so 3 remaining plus 5 earned becomes 8.
        bFreeSpin_Count += freeSpinGet;
        StartCoroutine(spinInterval());
        // Cleared after it has been added, so the next spinContinue does not show the same award
        // again.
        freeSpinGet = 0;

        yield return 0;
    }
    /// <summary>
    /// Lowers the remaining count before it spins, so a count of 1 becomes 0, the spin still
    /// starts, and auto mode is then switched off.
    /// </summary>
    public void checkAutoSpin()
    {
        if (isAutoSpin == true)
        {
            //autoSpin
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
        sndPlayer.playSound((int)KITTIES_SOUND.KITTIES_ETC0002);
        objManager.autoSpinList.SetActive(true);
    }

    /// <summary>
    /// Reads the list index from the item name with "autoSpin" removed, so "autoSpin2" selects
    /// autoSpinCnts[2]. int.Parse throws FormatException if what is left is not a number.
    /// </summary>
    public void selectAutoSpin(tk2dUIItem p_item)
    {
        int i = int.Parse(p_item.name.Replace("autoSpin", string.Empty));
        setAutoSpin(true, objManager.autoSpinCnts[i]);
        objManager.autoSpinList.SetActive(false);
    }

    /// <summary>
    /// Turning auto spin on starts a spin at once only when the game is idle with no free spins.
    /// Otherwise the next checkAutoSpin picks it up. A count of 1 switches it off again straight
    /// after that first spin.
    /// </summary>
    void setAutoSpin(bool p_isAuto, int p_autoSpinCnt = 0)
    {
        if (p_isAuto == true)
        {
            isAutoSpin = true;
            objManager.setAutoSpin(1);
            nowAutoSpinCnt = p_autoSpinCnt;
            if(gameStatus == eSLGameStatus.End && bFreeSpin_Count == 0)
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
        sndPlayer.playSound((int)KITTIES_SOUND.KITTIES_ETC0002);
        setAutoSpin(false);
    }



    int _nowAutoSpinCnt = 0;
    public tk2dTextMesh autoSpinCntTxt;
    GameObject spinTimeMsgToast = null;
    public Transform choiceBGOut;
    public Transform choiceBGIn;

    /// <summary>
    /// Each write also updates autoSpinCntTxt, so the counter on screen always shows the remaining
    /// auto spins.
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
    /// The win label and gameStatus are reset before the isSpined check, so a refused call still
    /// leaves gameStatus at Spin.
    /// </summary>
    public void spin()
    {
        winchipUpdater.setLabelLongWithOrigin(0);
        gameStatus = eSLGameStatus.Spin;
        if(isSpined == true)
        {
            return;
        }
        StartCoroutine(sendSpinPacket());
    }


    /// <summary>
    /// Destroys a network-warning toast that is still visible, so it does not outlive the scene.
    /// </summary>
    void OnDestroy()
    {
        if (spinTimeMsgToast != null)
        {
            GameObject.Destroy(spinTimeMsgToast);
        }
    }
    // 키를 누른 후 특정 시간이 지나도 wait처리 후 결과가 들어오지 않는다면, 팝업 처리
    IEnumerator spinTimeCheck()
    {
        // 이전에 사용중이던 Toast 메세지가 있다면...
        if (spinTimeMsgToast != null)
        {
            // 빨리 없앤다.
            GameObject.Destroy(spinTimeMsgToast);
        }

        // 10초 재기
        yield return new WaitForSeconds(10f);

        // 팝업 메시지와 NetworkManager의 처리에 따른다.
        spinTimeMsgToast = PopupManager.Instance.showToastMsg(StringPack.STRING_CHECK_NET_CONDITION, 10000f, 1000);
    }

    // sendSpinPacket() 에서 호출.
    public void startSpinTimeToast()
    {
        // Stops any running check and starts a new one, restarting the 10-second warning timer. It
        // is started by name so that stopSpinTimeToast can stop it with StopCoroutine(string).
        stopSpinTimeToast();
        StartCoroutine("spinTimeCheck");
    }

    // 결과값을 받아 처리하면 종료.
    void stopSpinTimeToast()
    {
        // 10초 이내에 처리하면...삭제한다
        StopCoroutine("spinTimeCheck");

        // The toast is faded through SendMessage with a fade time of 0. DontRequireReceiver avoids
        // an error if nothing handles the message. The reference stays set until the next
        // spinTimeCheck destroys it.
        if (spinTimeMsgToast != null)
        {
            spinTimeMsgToast.SendMessage("setFadeTime", 0, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// When the counter panel is already at its in-position, only the text changes, and a count of
    /// 0 or less slides it out. When it is elsewhere, a positive count slides it in. Vector3 ==
    /// compares approximately in Unity.
    /// </summary>
    public void BonusUIShowAnim(int p_cnt)
    {
        if (scatterCount.localPosition == choiceBGIn.localPosition)
        {

            bonusGameCnt.text = p_cnt.ToString();

            if (p_cnt <= 0)
            {
                BonusUIHideAnim();
            }

        }
        else
        {
            if (p_cnt <= 0)
            {
                bonusGameCnt.text = p_cnt.ToString();
            }
            else
            {
                bonusGameCnt.text = p_cnt.ToString();
                HotweenAnimation.MoveTo(scatterCount, choiceBGIn.localPosition, 0, 1, EaseType.AnimationCurve);
            }
        }
    }

    public void BonusUIHideAnim()
    {
        HotweenAnimation.MoveTo(scatterCount, choiceBGOut.localPosition, 0, 1, EaseType.AnimationCurve);
    }


    public Transform scatterCount;
    public tk2dTextMesh bonusGameCnt;

    public SkeletonAnimation spinEff;

    /// <summary>
    /// Free spins newly earned by the latest result, set by setFreeSpinGet or by an extra-game
    /// packet of type 1. showScatterInterval uses it up and resets it to 0.
    /// </summary>
    byte freeSpinGet = 0;


    public bool isBonusGameResult = false;

    /// <summary>
    /// Holds the latest achievement packet whose share type carries any jackpot bit.
    /// </summary>
    public MPSC_ACHIEVE_INFO jackpotAchivePck;

    /// <summary>
    /// Gates the outbound queue in Update. OnStartGame sets it true and OnGameServerDisConnected
    /// sets it false.
    /// </summary>
    bool isCanSendPacket = false;

    public IEnumerator sendSpinPacket()
    {
        // Once the game is quitting, no request is built and no timer is started.
        if (N_GData.instance.isGameQuiting) yield break;

        MPCS_SL87_SELECT_REQ selectResPck = new MPCS_SL87_SELECT_REQ();
        selectResPck.HWord = FPPacketSL87.HPD_SL87;
        selectResPck.LWord = FPPacketSL87.MPCS_SL87_SELECT_REQ_TAG;

        // 버튼을 누르면 10초 타이머 시작, 결과 또는 게임 서버 연결 끊김시 타이머 중지

        Debug.Log("MPCS_SL87_SELECT_REQ sendSpinPacket ");
        // The warning timer starts before the money check, so the refusal path below has to stop
        // it again.
        startSpinTimeToast();
        PopupManager.Instance.hideJackpotGuide();

        // Works on a local copy. GlobalData is updated only after the bet has passed the check.
        long lGameMoney = GlobalData.g_lGameMoney;
        switch (_espin)
        {
            case eSpin.Normal:
                objManager.setLineBetLabels(spinBetMoney);

                deleteTutoArrow();

                objManager.setSpinBt(1);
                sentBetIndex = objManager.betTabObjs.SelectedIndex;
                selectResPck.dwBetMoney = (uint)spinBetMoney;
                selectResPck.bActionType = 0;
                lastBetMoney = spinBetMoney;

                // The charge is the per-line bet times the selected line count. For example, 100 ×
                // 20 lines = 2000, so a balance of 1500 goes to -500 and the spin is refused.
                lGameMoney -= (spinBetMoney * objManager.getSelectedLine());
                if (lGameMoney < 0)
                {
                    Debug.LogWarning("Error not Money");
                    stopSpinTimeToast();

                    if (sentBetIndex != 0)
                    {
                        PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_STORE_GETCHIP, PopupManager.Instance.ShowStore, false);
                    }
                    // A refused spin returns to idle: it cancels auto spin, resets the spin button
                    // and shows the bet button again. No request is queued.
                    gameStatus = eSLGameStatus.End;
                    nowAutoSpinCnt = 0;
                    objManager.setSpinBt(0);
                    objManager.betBt.SetActive(true);
                    isAutoSpin = false;
                    yield break; //-- 머니가 없는 경우 :만능린 !!
                }

                objManager.lastBetIndex = objManager.findBetIndex(lastBetMoney);

                // over 10000 point
                GlobalData.g_lFPPoint += spinBetMoney * objManager.getSelectedLine();
                AssignManager.Instance.gameLVTopUI.gamePoint += spinBetMoney * objManager.getSelectedLine();

                scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();


                Debug.Log("spinBetMoney " + spinBetMoney);

                GlobalData.SetUserGameMoney(lGameMoney);

                sndPlayer.playBGM(eBGM.KITTIES_NORMAL);
                break;
            case eSpin.FreeSpin:

                // Free-spin mode with no free spins left means the local state is out of step, so
                // the client reconnects instead of sending a request.
                if (bFreeSpin_Count == 0)
                {
                    Debug.LogWarning("---------->>>>>   bFreeSpin_Count" + bFreeSpin_Count);
                    NetworkManager.instance.tryConnectToNowGame(true);
                    yield break;
                }

                // Counts the spin as played and lowers the remaining count before the result
                // arrives. setFreeSpinGet later compares the server's count against this lowered
                // value.
                bFreeSpinedCount++;
                if (bFreeSpin_Count > 0)
                {
                    bFreeSpin_Count--;
                }

                objManager.setSpinBt(5);
                // A free spin sends the current chip value and charges no money.
                selectResPck.dwBetMoney = (uint)objManager.getBetChip();
                selectResPck.bActionType = 1;
                lastBetMoney = spinBetMoney;

                sndPlayer.playBGM(eBGM.KITTIES_FREESPIN);
                break;
        }

        // The reels start turning before the server answers, and OnResResultInfo later hands them
        // the result.
        rillManager.startRoll();
        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(GlobalData.g_lTotAccount, 0.5f);

        selectResPck.dwTableActionID = dwTableActionID;
        selectResPck.wKeyIndex = 0;

        selectResPck.bRelay = 0;
        selectResPck.bPacketType = 0;

        // Only queued here. Update sends it once isCanSendPacket is true.
        addSendPackQueue(selectResPck);

        // isSpined blocks further spins, and the cleared isResultRecived lets a later OnStartGame
        // detect a lost result.
        isResultRecived = false;
        isSpined = true;
        yield return 0;
    }

    /// <summary>
    /// Ignored during auto spin or outside normal mode. It hides the bet button and replays the
    /// spin effect before it spins at the selected chip.
    /// </summary>
    public void spinClick()
    {
        if (isAutoSpin == true)
        {
            return;
        }

        if (_espin != eSpin.Normal)
        {
            return;
        }

        objManager.betBt.SetActive(false);

        deleteTutoArrow();

        spinEff.Reset();
        spinBetMoney = objManager.getBetChip();
        spin();
    }

    /// <summary>
    /// Has the same guards as spinClick but spins at the maximum chip, without hiding the bet
    /// button or resetting the spin effect.
    /// </summary>
    public void maxBetClick()
    {
        if (isAutoSpin == true)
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
    /// Registers the completed quest index, asks QuestManager to show any pending completions, then
    /// clears NetworkLock.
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

    public byte getFreespinGet()
    {
        return freeSpinGet;
    }


    /// <summary>
    /// Waits the given number of seconds before showing the next achievement popup.
    /// </summary>
    IEnumerator popNextInterval(float p_time)
    {
        yield return new WaitForSeconds(p_time);
        N_AchieveManager.Instance.popNextAchieve();
    }

    /// <summary>
    /// OnAllPacketExcuteEnd 실행 중에 마지막에 실행되야 한다
    /// </summary>
    public void popPacketQueue(Queue<object> packetQueue)
    {
        lock (packetQueue)
        {
            object pck = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;
            if (pck != null)
            {
                System.Type t = pck.GetType();
                if (handlerTable.ContainsKey(t))
                {
                    StartCoroutine(handlerTable[t](pck));
                }
            }
        }
    }

    /// <summary>
    /// Starts the handler at once, skipping both queues and the NetworkLock gate. Types that have
    /// no handler are ignored.
    /// </summary>
    public void callOnePacketHandle(object p_packet)
    {
        System.Type t = p_packet.GetType();
        if (handlerTable.ContainsKey(t))
        {
            StartCoroutine(handlerTable[t](p_packet));
        }

    }

    /// <summary>
    /// Uses the same three-way fallback as OnAllAhieveOut: next queued achievement, then the
    /// deferred payment, then back to idle with the social replay and spinContinue. The win labels
    /// are not updated here.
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
                StartCoroutine(handlerTable[typeof(MPSC_SL87_SOCIAL_INFO)].Invoke(socialPointPrePck));
            }
            socialPointPrePck = null;

            spinContinue();
        }
    }

    /// <summary>
    /// Sorts inbound packets. Achievement packets go to N_AchieveManager, extra-game results record
    /// any earned free spins and also go there, a bankrupt packet is held, and everything else
    /// joins packetQueue.
    /// </summary>
    public void OnPacket(object pck)
    {
        var t = pck.GetType();

        // 먼저 올 수 있는 1 : jackpot중에는 remain time
        Debug.Log("OnPacket ####### " + t.ToString());
        if (typeof(MPSC_ACHIEVE_INFO) == t)
        {
            MPSC_ACHIEVE_INFO p_pck = pck as MPSC_ACHIEVE_INFO;
            // True when any of the five jackpot share bits is set in wShareType.
            if ((p_pck.wShareType & (ushort)eAcheiveBit.grand) > 0
                || (p_pck.wShareType & (ushort)eAcheiveBit.major) > 0
                || (p_pck.wShareType & (ushort)eAcheiveBit.minor) > 0
                || (p_pck.wShareType & (ushort)eAcheiveBit.mini) > 0
                || (p_pck.wShareType & (ushort)eAcheiveBit.electric) > 0)
            {
                jackpotAchivePck = p_pck;
            }
            N_AchieveManager.Instance.addAchieve(pck);
        }
        else if (typeof(MPSC_SL87_EXTRAGAME_RESULT) == t)
        {
            MPSC_SL87_EXTRAGAME_RESULT p_pck = pck as MPSC_SL87_EXTRAGAME_RESULT;
            Debug.Log("MPSC_SL87_EXTRAGAME_RESULT pck.bType " + p_pck.bType);


            Debug.Log("MPSC_SL87_EXTRAGAME_RESULT pck.bType " + bFreeSpin_Count);

            Debug.Log("MPSC_SL87_EXTRAGAME_RESULT pck.bEarnFreeSpin " + p_pck.bEarnFreeSpin);
            // Only bType 1 records bEarnFreeSpin. Other types leave freeSpinGet unchanged.
            if (p_pck.bType == 1)
            {
                freeSpinGet = p_pck.bEarnFreeSpin;
                // 플래그 세팅을 해쥬고, 
            }

            N_AchieveManager.Instance.addAchieve(pck);
        }
        else if (typeof(MPSC_BANKRUPT) == t)
        {
            // Only the latest bankrupt packet is kept, so an earlier one that was never handled is
            // overwritten.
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
    /// Null packets are dropped. The lock guards the queue that Update reads.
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
    /// Stops sending while queued outbound packets stay in place. The next OnStartGame enables
    /// sending again.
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
        // 송신 Queue가 비어 있으면, 조용해진다.
        lock (sendPacketQueue)
        {
            // The check happens inside the lock, and at most one packet is dequeued per frame, so
            // a queue of three takes three frames to empty.
            if (isCanSendPacket == true)
            {
                HS_PK_HEADER pck = sendPacketQueue.Count > 0 ? sendPacketQueue.Dequeue() : null;
                // Send Queue에 보낼 패킷이 있으면, 비로소 보낸다
                if (pck != null)
                {
                    NetworkManager.SendPacketToGame(pck);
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
                    System.Type t = pck.GetType();
                    if (handlerTable.ContainsKey(t))
                    {
                        Debug.Log("Quick Packet Queue Deque! " + t.Name);
                        StartCoroutine(handlerTable[t](pck));
                    }

                    // A dequeued quick packet uses up this frame even if its type has no handler,
                    // so the main queue waits until the next frame.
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

                {
                    System.Type t = pck.GetType();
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
    }

    /// <summary>
    /// Wins of 0 or less show no coin effect. Positive wins are passed on together with the current
    /// total bet.
    /// </summary>
    public void showCointEffect(long p_gainMoney)
    {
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
    /// pointTimePck holds a point-time packet for a round other than the adopted one, for
    /// socialResultPopClose to replay. socialPointPrePck holds a social packet that could not be
    /// applied yet.
    /// </summary>
    MPSC_SL87_POINT_TIME pointTimePck =null;
    MPSC_SL87_SOCIAL_INFO socialPointPrePck = null;
    /// <summary>
    /// For example, with round 3 adopted, a packet for round 4 with wTime 60 is saved and the
    /// countdown starts. After the popup closes, the index is -1, the replay adopts 4, the saved
    /// round matches, and the remaining countdown is shown.
    /// </summary>
    IEnumerator OnPointTime(object packet)
    {
        MPSC_SL87_POINT_TIME pck = packet as MPSC_SL87_POINT_TIME;
        base.StopCoroutine("timerMinus");
        Debug.Log("OnPointTime pck.wTime: " + pck.wTime);
        Debug.Log("OnPointTime pck.nSocialIndex: " + pck.nSocialIndex);

        // When no round is adopted, the packet's round is adopted here, so the same-round branch
        // below always runs for it.
        if (nSocialIndex==-1)
        {
            nSocialIndex = pck.nSocialIndex;
        }

        // Same round: show the saved countdown if one was running for this round, otherwise the
        // packet's time, then apply any held social points.
        if (nSocialIndex == pck.nSocialIndex)
        {
            // 이미 포인트 받앗다.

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
                StartCoroutine(handlerTable[typeof(MPSC_SL87_SOCIAL_INFO)].Invoke(socialPointPrePck));
            }

            socialPointPrePck = null;
            // A saved packet for another round keeps its countdown running. One that matches this
            // round has now been shown, so it is dropped.
            if (pointTimePck != null && pointTimePck.nSocialIndex != pck.nSocialIndex)
                StartCoroutine("timerMinus");
            else
                pointTimePck = null;


            
        }
        else
        {
            // 타이머만 재기 시켜줄때가 잇고 패킷을 받아야 할때가 있다.
            pointTimePck = pck;

            // The first decrement comes one second after this start, so setting wTimeForSocial on
            // the next line is still in time.
            StartCoroutine("timerMinus");

            wTimeForSocial = pck.wTime;
            Debug.Log("save time " + pck.nSocialIndex + " Time:" + pointTimePck);

        }

        yield break;


    }

    //MPSC_SEAT_INFO
    IEnumerator OnResSeatInfo(object packet)
    {
        MPSC_SEAT_INFO pck = packet as MPSC_SEAT_INFO;

        userInfoManager.setSeatState(pck);
        yield break;
    }

    IEnumerator OnResSitDown(object packet)
    {
        MPSC_SEAT_DOWN3 pck = packet as MPSC_SEAT_DOWN3;

        userInfoManager.addUserInfo(pck.cSeat, pck.rSeatData, true);

        yield break;
    }

    //MPSC_SL87_SOCIAL_INFO
    IEnumerator OnSocialInfo(object packet)
    {
        // Applied only for the adopted round while the game is idle. Otherwise the packet replaces
        // any held one and is replayed later by OnPointTime, popNextAchieveQueue or
        // OnAllAhieveOut.
        MPSC_SL87_SOCIAL_INFO pck = packet as MPSC_SL87_SOCIAL_INFO;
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


    IEnumerator OnSysMsg(object packet)
    {
        MPBT_MSG pck = packet as MPBT_MSG;
        // Only bType 6 is handled, by showing pMsg as an emoticon at the sender's seat. Other
        // types are ignored.
        if (pck.bType == 6)
        {
            Debug.Log("Alex Emoticon ________________________________________ : " + pck.pMsg);
            userInfoManager.showEmoticon(pck.cSeat, pck.pMsg);
        }

        yield break;
    }

    public void OnClickEmoticon()
    {
        sndPlayer.playSound((int)KITTIES_SOUND.KITTIES_ETC0002);
        PopupManager.Instance.ShowEmoticon();
    }


    /// <summary>
    /// Clears the table point and the six user points, and sets the round index to -1 so the next
    /// point-time packet is adopted. It then replays any saved point-time packet and, if idle,
    /// shows the next achievement popup.
    /// </summary>
    public void socialResultPopClose()
    {
        objManager.setSocialPoint(0);

        long[] pointArr = new long[6] { 0, 0, 0, 0, 0, 0 };
        userInfoManager.setUsersSoclaiPoint(pointArr);
        nSocialIndex = -1;


        if(pointTimePck != null)
            StartCoroutine(handlerTable[typeof(MPSC_SL87_POINT_TIME)].Invoke(pointTimePck));

        if (gameStatus== eSLGameStatus.End)
        {
            N_AchieveManager.Instance.popNextAchieve();
        }


        
    }


    object paymentPacket = null;
    /// <summary>
    /// Shows the social result at once only while idle with an empty achieveQueue. Otherwise it
    /// keeps the packet, and the popup-chain fallbacks call back through callOnePacketHandle after
    /// setting gameStatus to End, which clears it.
    /// </summary>
    IEnumerator OnPointPayment(object packet)
    {
        MPSC_SL87_POINT_PAYMENT pck = packet as MPSC_SL87_POINT_PAYMENT;

        if (gameStatus == eSLGameStatus.End && achieveQueue.Count == 0)
        {
            paymentPacket = null;
            userInfoManager.showSocialResult(pck);
        }
        else
        {
            paymentPacket = packet;
        }


        // Writes the field directly, which has the same effect as the NetworkLock setter.
        networkLock = false;
        yield break;
    }

    /// <summary>
    /// Kept from the table info so that OnResRStatusInfo can scale the bet chips for the jackpot
    /// guide.
    /// </summary>
    long[] n64BetChip;

    /// <summary>
    /// Replaces the account totals, resets the social round, and stores chips, seats and the pay
    /// table. On a repeat table info it waits one frame and then carries on, because yield return 0
    /// does not leave the coroutine.
    /// </summary>
    IEnumerator OnResTableInfo(object packet)
    {
        MPSC_SL87_TABLE_INFO pck = (packet as MPSC_SL87_TABLE_INFO);

        GlobalData.userTotalAccount = pck.n64DBAccount;
        GlobalData.userTotalPlayingAccount = 0;
        nSocialIndex = -1;
        Debug.Log("nSocialIndex OnResTableInfo " + nSocialIndex + " DBAccount = " + pck.n64DBAccount);

        n64BetChip = pck.n64BetChip;
        objManager.socialTimer.maxTimeValue = pck.wSocialLimitTime;
        objManager.setBetChips(pck.n64BetChip);
        userInfoManager.addUsersInfo(pck.rSeatData);

        //for packakge shop 인앱 기본값 보내서 결제 받을준비 해야함.
        AndroidManager.Instance.sendBuyPacket();

        objManager.paytableInfo = pck.rPayTable;

        if (isInited == true)
        {
            yield return 0;
        }

        // Looks for this user by user number across every seat. A matching seat overwrites the
        // stored seat index and the in-play money, and if there is no match the client is treated
        // as unseated.
        if (GlobalData.g_bMySeat >= 0)
        {
            bool found = false;
            for (int i = 0; i < pck.rSeatData.Length; i++)
            {
                if (pck.rSeatData[i].nUserNo == GlobalData.g_iMyUserNo)
                {
                    found = true;
                    GlobalData.userTotalPlayingAccount = pck.rSeatData[i].n64InplayMoney;
                    if (GlobalData.g_bMySeat != i) {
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

        gameStatus = eSLGameStatus.End;

        NetworkLock = false;

        yield break;
    }

    IEnumerator OnResBettingChips(object packet)
    {
        MPSC_SC_BETTING_CHIPS pck = (packet as MPSC_SC_BETTING_CHIPS);
        objManager.setBetChips(pck.n64BetChip);
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Earned spins are the server's count minus the local count, which sendSpinPacket has already
    /// lowered. For example, 2 left locally and 7 reported gives 5 earned. When the local count is
    /// 0, the server's count is taken directly and no award is kept.
    /// </summary>
    void setFreeSpinGet(byte p_freeSpinCnt)
    {
        freeSpinGet = 0;
        freeSpinGet = (byte)(p_freeSpinCnt - bFreeSpin_Count);

        if (freeSpinGet > 0)
        {
            Debug.LogWarning("setFreeSpinGet   setFreeSpinGet   setFreeSpinGet");
            rillManager.bFreespinCheck = true;
        }
        //Free 턴일경우에는 스캐터 카운터를 그대로 보여준다..
        if (bFreeSpin_Count <= 0)
        {
            freeSpinGet = 0;
            bFreeSpin_Count = p_freeSpinCnt;
        }
    }

    /// <summary>
    /// Gain of the latest result. OnAllAhieveOut uses it to update the win labels once the popups
    /// are done.
    /// </summary>
    long resultGainMoney = 0;
    byte bWinningMode = 0;
    public long lastBetMoney = 0;
    public GameObject stopBt;
    public GameObject skipBt;

    /// <summary>
    /// Stops the network-warning toast, advances the level-UI result counter, stores the gain,
    /// marks the stage not clear, updates the free-spin award, hands the result to the reels, and
    /// keeps the new table action id.
    /// </summary>
    IEnumerator OnResResultInfo(object packet)
    {
        stopSpinTimeToast();

        AssignManager.Instance.gameLVTopUI.gameResultCnt++;
        // With gameResultShowCnt at 5, the level animation plays on every fifth result and the
        // counter goes back to 0.
        if (AssignManager.Instance.gameLVTopUI.gameResultCnt >= AssignManager.Instance.gameLVTopUI.gameResultShowCnt)
        {
            AssignManager.Instance.gameLVTopUI.showAni();
            AssignManager.Instance.gameLVTopUI.gameResultCnt = 0;
        }



        MPSC_SL87_RESULT_INFO pck = packet as MPSC_SL87_RESULT_INFO;

        resultGainMoney = pck.n64GainMoney;

        // spinContinue now waits until OnStageClear sets this flag back to true.
        isStageClear = false;

        isResultRecived = true;

        // Runs before rillManager.setResult, so rillManager.bFreespinCheck is already set when the
        // reels receive the result.
        setFreeSpinGet(pck.bFreeSpin_Count);

        rillManager.setResult(pck);


        dwTableActionID = pck.dwTableActionID;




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
    /// Sends a time-bonus request unless the "timebonus" PlayerPrefs key exists. Its parameter
    /// callback returns false when there is no user number or login token, and otherwise adds three
    /// URI parameters and returns true.
    /// </summary>
    public void onSpinEnd()
    {
        if (!PlayerPrefs.HasKey("timebonus"))
        {
            AndroidManager.Instance.mgasclient.Enq(
                MGASElement.Create().
                SetController("/TimeBonus")
                .SetParam(el =>
                {
                    if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
                        return false;
                    else
                    {
                        el.AddURiParam(GlobalData.g_iUSN)       // Uno
                            .AddURiParam(GlobalData.g_strLoginToken)   // token
                            .AddURiParam(0);                     // 0 : 수령 명령
                        return true;
                    }
                })
                .SetCallback(ApiTimeBonusCallback));
        }

        AssignManager.Instance.gameLVTopUI.updateGage();
        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();

        // A pending big-win achievement stops the music outright. Otherwise stopBGMContinue is
        // used.
        if (N_AchieveManager.Instance.isHasBigWin())
        {
            sndPlayer.stopBGM();
        }
        else
        {
            sndPlayer.stopBGMContinue();
        }


        // Clearing isSpined here lets spin send a request again.
        isSpined = false;

        if (_espin == eSpin.FreeSpin)
        {
            objManager.setSpinBt(5);
        }
        else
        {
            objManager.setSpinBt(1);
        }
        N_AchieveManager.Instance.totalBet = objManager.getTotalBet();
        // Starts the achievement popup chain, whose end in OnAllAhieveOut leads back to
        // spinContinue.
        N_AchieveManager.Instance.popNextAchieve();
    }

    /// <summary>
    /// Only a PROC_STAT value of "00" is acted on, and the PlayerPrefs key is checked again before
    /// the bonus is registered. Other status values are ignored, and a failed request only logs.
    /// </summary>
    void ApiTimeBonusCallback(RESULT result, string text)
    {
        if (result == RESULT.SUCCESS)
        {
            string json = text;
            Debug.Log(string.Format("CBApiTimeBonusCollect => {0}", json));
            JSONNode node = JSON.Parse(json);
            if (node == null)
            {
                return;
            }

            Debug.Log("EQManager::ReceiveApi Node:" + node.ToString());
            switch (node["Result"]["PROC_STAT"].Value)
            {
                case "00":
                    if (PlayerPrefs.HasKey("timebonus"))
                    {
                        return;
                    }
                    int bonusType = node["List"]["BONUS_TYPE"].AsInt;
                    int remainSecond = node["List"]["REMAIN_SECOND"].AsInt;
                    GameManager.Instance.RegisterTimeBonus(bonusType, remainSecond);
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
    /// Stores both the local and the server account totals for the top-menu update, leaves for the
    /// casino lobby, then stops every coroutine on this behaviour, including this one.
    /// </summary>
    IEnumerator OnCloseInfo(object packet)
    {
        MPSC_CONNECT_CLOSE_RES pck = packet as MPSC_CONNECT_CLOSE_RES;

        GlobalData.tGAccountMoney = GlobalData.g_lTotAccount;
        GlobalData.tSTAccountMoney = pck.n64TotalAccount;

        GlobalData.updateTopMoneyWithServerTotal();

        NetworkManager.instance.OnGotoCasinoLobby();
        base.StopAllCoroutines();

        yield break;
    }


    object bankrupPck = null;

    /// <summary>
    /// Shows the bankrupt and offer popups, then clears NetworkLock only after a 2-second wait.
    /// </summary>
    IEnumerator OnResBankrupt(object packet)
    {
        MPSC_BANKRUPT pck = (packet as MPSC_BANKRUPT);
        Debug.Log("OnResBankrupt dwBankruptSeatMark:" + pck.dwBankruptSeatMark);
        PopupManager.Instance.ShowBankup();

        PopupManager.Instance.ShowOffer();

        yield return new WaitForSeconds(2f);
        NetworkLock = false;

        yield break;
    }

    /// <summary>
    /// The jackpot guide is set up once per instance, and later jackpot updates only refresh the
    /// amount.
    /// </summary>
    bool isJackpotGuideShow = false;
    long jackpotMoney = 0;

    IEnumerator OnResRStatusInfo(object packet)
    {
        MPSC_R_STATUS_INFO pck = (packet as MPSC_R_STATUS_INFO);

        if (pck.bType == 4)
        {
            AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().OnJackpotRenew(pck.n64Data);

            if (isJackpotGuideShow == false)
            {
                // Builds four values, each a bet chip times 50, so a chip of 100 gives 5000, and
                // passes the fourth as a separate argument. This needs at least four chips from
                // the table info.
                long[] tBetChips = new long[4];

                for (int i = 0; i < tBetChips.Length; i++)
                {
                    tBetChips[i] = n64BetChip[i] * 50;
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
    /// Releases the waitStageClear poll that spinContinue may be running.
    /// </summary>
    IEnumerator OnStageClear(object packet)
    {
        isStageClear = true;
        yield break;
    }

    IEnumerator OnExtraGameResult(object packet)
    {
        MPSC_SL87_EXTRAGAME_RESULT pck = (packet as MPSC_SL87_EXTRAGAME_RESULT);
        Debug.Log("MPSC_SL87_EXTRAGAME_RESULT pck.bType " + pck.bType);


        Debug.Log("MPSC_SL87_EXTRAGAME_RESULT pck.bType " + bFreeSpin_Count);

        Debug.Log("MPSC_SL87_EXTRAGAME_RESULT pck.bEarnFreeSpin " + pck.bEarnFreeSpin);
        // For type 1 it shows the free-spin summary with the played count and total earnings,
        // whose close runs freeSpinResultClose, and resets the count. Other types go straight to
        // resultClose.
        if (pck.bType == 1)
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

    public void onHideTopUI()
    {
        scrTopMenu.TopUIHide(true);
    }


    /// <summary>
    /// The level check runs once per instance. The first entry whose game type matches decides: a
    /// level below its usrLv shows a popup that returns to the lobby and stops the popup chain, and
    /// otherwise the chain continues.
    /// </summary>
    public void freeSpinResultClose()
    {
        if (isLockCheck == false)
        {

            foreach (JSONNode node in N_GData.instance.gameOpenConditionByUserLv)
            {
                if (node["gameType"].AsInt == LobbyManager.Instance.bGameType)
                {
                    if (GlobalData.g_bLevel < node["usrLv"].AsInt)
                    {
                        msgPop = PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.STRING_EVENT_OUT_MSG, node["usrLv"].Value), onEventOutMsgClose);
                        return;

                    }
                    else
                    {
                        break;
                    }

                }
            }

            isLockCheck = true;
        }

        N_AchieveManager.Instance.popNextAchieve();
    }


    /// <summary>
    /// Same one-time level check as freeSpinResultClose, used when no free-spin summary was shown.
    /// </summary>
    public void resultClose()
    {
        if (isLockCheck == false)
        {

            foreach (JSONNode node in N_GData.instance.gameOpenConditionByUserLv)
            {
                if (node["gameType"].AsInt == LobbyManager.Instance.bGameType)
                {
                    if (GlobalData.g_bLevel < node["usrLv"].AsInt)
                    {
                        msgPop = PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.STRING_EVENT_OUT_MSG, node["usrLv"].Value), onEventOutMsgClose);
                        return;
                    }
                    else
                    {
                        break;
                    }

                }
            }

            isLockCheck = true;
        }
        N_AchieveManager.Instance.popNextAchieve();


    }


    public void OnTopUIClose()
    {
    }

    IEnumerator onSpinEndInterval(float p_time)
    {
        yield return new WaitForSeconds(p_time);
        onSpinEnd();
    }

    GameObject msgPop;
    /// <summary>
    /// Set once a level check passes, or when no entry matches this game type, so both close paths
    /// skip the scan afterwards.
    /// </summary>
    bool isLockCheck = false;

    /// <summary>
    /// Destroys the level popup, goes to the casino lobby and stops all coroutines on this
    /// behaviour.
    /// </summary>
    public void onEventOutMsgClose()
    {
        GameObject.Destroy(msgPop);
        NetworkManager.instance.OnGotoCasinoLobby();

        base.StopAllCoroutines();
    }

    /// <summary>
    /// Static, so its value is shared and outlives this instance. spinContinue resets it when
    /// entering free spins.
    /// </summary>
    public static bool isTutorialActived = false;
    public GameObject tutoBetArrowObj;

    /// <summary>
    /// Shows the arrow only to players with no game points, only once, and only while the arrow
    /// object still exists.
    /// </summary>
    public void addUserTutoArrow()
    {
        if (AssignManager.Instance.gameLVTopUI.gamePoint > 0)
        {

            return;
        }
        if (isTutorialActived == false)
        {
            if (tutoBetArrowObj != null)
            {
                isTutorialActived = true;
                tutoBetArrowObj.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Destroys the arrow for good, so addUserTutoArrow does nothing afterwards.
    /// </summary>
    public void deleteTutoArrow()
    {
        if (tutoBetArrowObj != null)
        {
            GameObject.Destroy(tutoBetArrowObj);
            tutoBetArrowObj = null;
        }
    }


    /// <summary>
    /// Ends the popup chain. Remaining achievements pop next, then any deferred payment is shown,
    /// and otherwise the game goes idle. A total of 1000 with a gain of 250 tweens to 1250 over 0.7
    /// seconds before spinContinue.
    /// </summary>
    public void OnAllAhieveOut()
    {
        objManager.setBetListLock();
        objManager.setAutoSpinListLabel();
        
        // 모두 팝엄 종료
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
                StartCoroutine(handlerTable[typeof(MPSC_SL87_SOCIAL_INFO)].Invoke(socialPointPrePck));
            }
            socialPointPrePck = null;

            if (totalWinchipUpdater.gameObject.activeSelf == true)
            {
                totalWinchipUpdater.setLabelLongTextTween(totalWinchipUpdater.originalValue + resultGainMoney, 0, 0.7f);
            }
            winchipUpdater.setLabelLongWithOrigin(resultGainMoney);
            spinContinue();


        }

    }

    /// <summary>
    /// Achievement packets that the manager does not handle itself come back here and run their
    /// handler at once.
    /// </summary>
    public void OnUnHandleAhieveOut(object pck)
    {
        callOnePacketHandle(pck);
    }
}
