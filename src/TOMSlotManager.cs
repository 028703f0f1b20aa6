/*
 * Runs one slot-table scene by turning game-server packets and player input into spins and UI
 * updates. OnPacket and OnQuickPacket sort incoming packets. Update then pulls at most one per
 * frame while NetworkLock is false and runs its handler from handlerTable as a coroutine. A spin
 * goes from a button, auto-spin or free-spin step through spin and sendSpinPacket, which charges
 * the bet and sends the select request. It ends when the result handler, the reels and onSpinEnd
 * hand control to N_AchieveManager. When that queue empties, OnAllAhieveOut sets gameStatus to
 * End, replays any deferred payment or social packet and calls spinContinue to choose the next
 * step. The flags isSpined, isStageClear, _espin and gameStatus decide whether each step may
 * proceed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;
using SimpleJSON;

public class TOMSlotManager : MonoBehaviour
{
    /// <summary>
    /// Every packet handler takes the packet as object, casts it back to its own type, and runs as
    /// a coroutine so it can wait before unlocking the network queue.
    /// </summary>
    delegate IEnumerator PacketHandler(object packet);

    /// <summary>
    /// Maps a packet's runtime type to its handler; Update, popPacketQueue and callOnePacketHandle
    /// all look handlers up here by exact type, so subclasses of a registered type are not matched.
    /// </summary>
    Dictionary<System.Type, PacketHandler> handlerTable;
    /// <summary>
    /// While true, Update leaves both packet queues untouched; most handlers set it back to false
    /// as their last step before finishing.
    /// </summary>
    bool networkLock = false;
    public TOMSlotObjManager objManager;
    TOMSlotUserManager userInfoManager;
    public TOMRillManager rillManager;
    public N_UITKTextNumUpdater earnMoney;
	public N_UITKTextNumUpdater winchipUpdater;
    public TOMLeftSideCon leftSideCon;
    PanelTopUIMenu scrTopMenu;
    public GameObject nguiTopAnchor;

    public MPSC_SL_OPTION_INFO slotOptionInfo = null;

    /// <summary>
    /// Set to Spin by spin and back to End by table info, the achievement-out paths and a failed
    /// bet; OnSocialInfo, OnPointPayment, setAutoSpin and socialResultPopClose act only when it is
    /// End.
    /// </summary>
    eSLGameStatus gameStatus;

    /// <summary>
    /// Static so other scripts can play sounds through it; it is filled by Awake, so click handlers
    /// fail if no N_SoundPlayer exists in the scene.
    /// </summary>
    public static N_SoundPlayer sndPlayer = null;

    void InitHandlerTable()
    {
        // Dictionary.Add throws on a duplicate key, so this guard makes repeated calls harmless
        // and keeps the first registration.
        if (handlerTable != null)
            return;

        handlerTable = new Dictionary<Type, PacketHandler>();
        handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT), OnResChangeAccount);
        handlerTable.Add(typeof(MPSC_SL72_START_GAME), OnStartGame);
        handlerTable.Add(typeof(MPSC_SL72_TABLE_INFO), OnResTableInfo);
        handlerTable.Add(typeof(MPSC_SC_BETTING_CHIPS), OnResBettingChips); //베팅칩 변경
        handlerTable.Add(typeof(MPSC_SL72_RESULT_INFO), OnResResultInfo);
        handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES), OnCloseInfo);
        handlerTable.Add(typeof(MPSC_BANKRUPT), OnResBankrupt); //추가
        handlerTable.Add(typeof(MPSC_R_STATUS_INFO), OnResRStatusInfo); //추가
        handlerTable.Add(typeof(MPSC_STAGE_CLEAR), OnStageClear); //게임 종료
        handlerTable.Add(typeof(MPSC_SL72_POINT_TIME), OnPointTime); //소셜 시작
        handlerTable.Add(typeof(MPSC_SEAT_INFO), OnResSeatInfo);
        handlerTable.Add(typeof(MPSC_SEAT_DOWN3), OnResSitDown);
        handlerTable.Add(typeof(MPSC_SL72_SOCIAL_INFO), OnSocialInfo);
        handlerTable.Add(typeof(MPBT_MSG), OnSysMsg);
        handlerTable.Add(typeof(MPSC_SL72_POINT_PAYMENT), OnPointPayment);
        handlerTable.Add(typeof(MPSC_SL72_EXTRAGAME_RESULT), OnExtraGameResult); //프리스핀 결과
        handlerTable.Add(typeof(MPSC_SL72_BONUS_RESULT), OnBonusGameResult);
        handlerTable.Add(typeof(MPSC_QUEST_COMPLETE), OnResQuestComplete);
        handlerTable.Add(typeof(MPSC_SL_OPTION_INFO), OnUserLevelLimit);
    }

    bool NetworkLock
    {
        get { return networkLock; }
        set { networkLock = value; }
    }
    

    void Awake()
    {
        // The user number is copied into GlobalData before anything else because OnResTableInfo
        // compares seat data against GlobalData.g_iMyUserNo to find this player's seat.
        GlobalData.g_iMyUserNo = DataHelper.Instance().Find<UserNo>().userNo;

        objManager = gameObject.GetComponent<TOMSlotObjManager>();
        userInfoManager = (TOMSlotUserManager)FindObjectOfType(typeof(TOMSlotUserManager));
        rillManager = (TOMRillManager)FindObjectOfType(typeof(TOMRillManager));
        sndPlayer = (N_SoundPlayer)FindObjectOfType(typeof(N_SoundPlayer));

        // On 4:3 screens the earned-money label is moved to a fixed y of -281.1 while keeping its
        // x and z.
        if (N_Utils.is4x3Resolution())
        {
            earnMoney.transform.localPosition = new Vector3(earnMoney.transform.localPosition.x, -281.1f, earnMoney.transform.localPosition.z);
        }
    }

    /// <summary>
    /// Normal spins are paid from game money; FreeSpin spins consume bFreeSpin_Count and send
    /// action type 1 in the spin request.
    /// </summary>
    public enum eSpin
    {
        Normal = 0,
        FreeSpin
    }

    void Start()
    {
        // Resets the time scale to 1 in case an earlier scene left it paused or altered, since the
        // spin and popup waits use WaitForSeconds.
        Time.timeScale = 1;
        SceneManager.Instance.SetSceneObject(gameObject);
        // Handlers are registered here, so packets that Update dequeues before Start has run would
        // hit a null table.
        InitHandlerTable();

        N_AchieveManager.Instance.initAchieveManager();
        N_AchieveManager.Instance.achieveAllOutCallBack = OnAllAhieveOut;
        N_AchieveManager.Instance.unHandleAchieveOutCallBack = OnUnHandleAhieveOut;
        // A sleep timeout of -1 is Unity's never-sleep setting, so the screen stays on during
        // auto-spin.
        Screen.sleepTimeout = -1;

        // The shared top menu object is moved under this scene's NGUI anchor before it is
        // initialized with this game object.
        AssignManager.Instance.goPanelTopMenu.transform.parent = nguiTopAnchor.transform;
        scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
        scrTopMenu.Init(gameObject);

        PopupManager.Instance.ClearLoading();

    }

    IEnumerator OnUserLevelLimit(object packet)
    {
        Debug.LogWarning("OnUserLevelLimit");

        // Keeps the option packet so later bet-list checks can read it, then refreshes the bet
        // list locks and auto-spin labels right away.
        slotOptionInfo = packet as MPSC_SL_OPTION_INFO;

        objManager.setBetListLock();
        objManager.setAutoSpinListLabel();

        yield break;
    }

    IEnumerator OnResChangeAccount(object packet)
    {
        MPSC_CHANGE_ACCOUNT pck = packet as MPSC_CHANGE_ACCOUNT;
        // The packet carries deltas, not totals, so they are added to the stored account and
        // in-play amounts; for example a stored 5000 and an n64DBAccount of -200 give 4800.
        GlobalData.userTotalAccount += pck.n64DBAccount;
        GlobalData.userTotalPlayingAccount += pck.n64InplayMoney;

        GlobalData.updateTopMenuMoney();
        // changeAccountNum only numbers these log lines and is incremented after it is printed.
        Debug.Log(changeAccountNum++ + " OnResChangeAccount " + pck.n64DBAccount + " " + pck.n64InplayMoney);
        NetworkLock = false;
        yield break;
    }

    int changeAccountNum = 0;

    /// <summary>
    /// Taken from the start-game and result packets and echoed into every spin request, so each
    /// spin refers to the latest table action the server reported.
    /// </summary>
    public uint dwTableActionID = 0; // seatUniqueID

    /// <summary>
    /// -1 means no social round is tracked yet; OnPointTime adopts the next index it sees, and
    /// OnSocialInfo ignores points for any other index.
    /// </summary>
    private int nSocialIndex = 0; //소셜관련

    private byte _bFreeSpin_Count = 0; //남은 프리스핀횟수
    /// <summary>
    /// The setter mirrors the count into objManager.freeSpinCnt, so objManager must already be set,
    /// as Awake does, before any assignment; increments and decrements also go through this setter.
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
    /// Updated from the gauge count in the start-game and result packets; nothing shown here reads
    /// it back.
    /// </summary>
    byte m_FreeSpinGauge = 0; //프리스핀게이지 카운트
    byte m_TempFreeSpinGauge = 0; //임시 프리스핀게이지 저장용

    public byte FreeSpin_Gauge
    {
        get
        {
            return m_FreeSpinGauge;
        }
        set
        {
            m_FreeSpinGauge = value;
        }
    }

    public byte TempFreeSpin_Gauge
    {
        get
        {
            return m_TempFreeSpinGauge;
        }
        set
        {
            m_TempFreeSpinGauge = value;
        }
    }

    public void ShowLeftSideEvent(int idx)
    {
        leftSideCon.initLeftSideInfo(idx);
    }

    /// <summary>
    /// Current spin mode; spinContinue switches it and changes the UI mode when free spins start or
    /// run out, and sendSpinPacket branches on it.
    /// </summary>
    public eSpin _espin = eSpin.Normal;

    /// <summary>
    /// Index of the bet tab used for the last sent or started bet; when a normal spin cannot be
    /// paid, the store popup appears only if this index is not 0.
    /// </summary>
    int sentBetIndex = 0;
    /// <summary>
    /// False from a spin result until the stage-clear packet arrives; spin buttons and the
    /// auto-spin list stay inert while it is false, and spinContinue waits for it.
    /// </summary>
    bool _isStageClear = false;
    bool isStageClear
    {
        get { return _isStageClear; }
        set { _isStageClear = value; }
    }

    IEnumerator OnStartGame(object packet)
    {
        MPSC_SL72_START_GAME pck = packet as MPSC_SL72_START_GAME;

        dwTableActionID = pck.dwTableActionID;
        // The free spin count is set through its property, so objManager's copy updates too.
        bFreeSpin_Count = pck.bFreeSpinCnt;
        objManager.setBetChipCurrent(pck.dwBetMoney);
        sentBetIndex = objManager.betTabObjs.SelectedIndex;

        addUserTutoArrow();

        FreeSpin_Gauge = pck.bGaugeCnt;
        // Marked as cleared because a freshly started game has no pending stage, letting
        // spinContinue proceed immediately.
        isStageClear = true;

        spinContinue();

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Polls once per frame until OnStageClear sets the flag, then re-enters spinContinue, which
    /// will now take the cleared branch.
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
    /// Used after a free-spin award notice: it adds a 4 second pause on top of
    /// showScatterInterval's 3 seconds before the next spin starts.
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
    /// Decides what happens after a spin has fully settled: it shows the bonus scatter, waits for
    /// stage clear, starts or continues free spins, or returns to normal play and runs auto-spin.
    /// </summary>
    void spinContinue()
    {
        Debug.Log("spinContinue ");
        // While a bonus game is active nothing continues; bonusResultClose clears this flag.
        if (rillManager.isBonusActived)
            return;

        if (rillManager.isBonusGame)
        {
            rillManager.showScatterSpin();
        }
        else
        {
            if (isStageClear == false)
            {
                StartCoroutine(waitStageClear());
            }
            else
            {
                // A bankrupt packet held back by OnPacket is handled only here, once the stage is
                // clear, so its popup does not interrupt a running spin.
                if (bankrupPck != null)
                {
                    callOnePacketHandle(bankrupPck);
                    bankrupPck = null;
                }

                // freeSpinGet covers free spins just won in the last result that setFreeSpinGet
                // has not yet moved into the count.
                if (bFreeSpin_Count > 0 || freeSpinGet > 0)
                {
                    objManager.closeTabs();
                    objManager.betBt.SetActive(false);

                    // When entering free-spin mode the UI switches mode and no spin is started on
                    // this call.
                    if (_espin != eSpin.FreeSpin)
                    {
                        _espin = eSpin.FreeSpin;

                        objManager.changeToUIMode(true, bFreeSpin_Count);
                    }
                    else
                    {
                        // Free spins won while already in free-spin mode are announced and added
                        // by showScatterInterval before the next spin.
                        if (freeSpinGet > 0)
                        {
                            StartCoroutine(showScatterInterval());
                        }
                        else
                        {
                            spinBetMoney = objManager.getBetChip();
                            spin();
                        }
                    }
                }
                else
                {
                    objManager.setSpinBt(0);
                    objManager.betBt.SetActive(true);

                    // Leaving free-spin mode only switches the UI back; auto-spin resumes on a
                    // later call once the mode is already Normal.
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


                //노멀상태면 베팅버튼을 리프레시 시켜준다.
                if (_espin != eSpin.FreeSpin)
                {
                    // In normal mode the line-bet labels are refreshed with -1 after every settle,
                    // whereas sendSpinPacket passes the actual bet.
                    objManager.setLineBetLabels(-1);
                }
            }
        }
    }

    bool _isAutoSpin = false;
    int _nowAutoSpinCnt = 0;
    /// <summary>
    /// The setter also writes the number to autoSpinCntTxt, so that text mesh must be assigned in
    /// the inspector.
    /// </summary>
    int nowAutoSpinCnt
    {
        get { return _nowAutoSpinCnt; }
        set 
        { 
            _nowAutoSpinCnt = value;
            autoSpinCntTxt.text = _nowAutoSpinCnt.ToString();
        }
    }
    public tk2dTextMesh autoSpinCntTxt;
    /// <summary>
    /// Holds the slow-network toast so it can be faded when a result arrives and destroyed with
    /// this object.
    /// </summary>
    GameObject spinTimeMsgToast;
    void OnDestroy()
    {
        if (spinTimeMsgToast != null)
        {
            Destroy(spinTimeMsgToast);
        }
    }

    bool isAutoSpin
    {
        get { return _isAutoSpin; }
        set { _isAutoSpin = value; }
    }
    /// <summary>
    /// Counts free spins played in the current round; OnExtraGameResult shows it in the free-spin
    /// summary and then resets it to 0.
    /// </summary>
    byte bFreeSpinedCount;

    /// <summary>
    /// Bet per line for the next request, set just before each spin() call from the current or
    /// maximum bet chip.
    /// </summary>
    long spinBetMoney;
    /// <summary>
    /// Free spins awarded by the last result and not yet added to bFreeSpin_Count.
    /// </summary>
    byte freeSpinGet;
    public bool isBonusGameResult;

    IEnumerator showScatterInterval()
    {
        yield return new WaitForSeconds(3f);
        
        objManager.showYouHaveFreeSpin(freeSpinGet);

        // The award is added here through the property; for example a count of 2 and freeSpinGet
        // of 3 give 5.
        bFreeSpin_Count += freeSpinGet;

        StartCoroutine(spinInterval());

        // Cleared after scheduling the next spin; spinInterval waits 4 seconds first, so the spin
        // never sees the old value.
        freeSpinGet = 0;
    }

    /// <summary>
    /// Started by name so stopSpinTimeToast can stop it; if no result arrives within 10 seconds, a
    /// toast asks the user to check the network.
    /// </summary>
    IEnumerator spinTimeCheck()
    {
        if (spinTimeMsgToast != null)
        {
            Destroy(spinTimeMsgToast);
        }

        yield return new WaitForSeconds(10f);
        spinTimeMsgToast = PopupManager.Instance.showToastMsg(StringPack.STRING_CHECK_NET_CONDITION, 10000f, 1000);
    }

    public void startSpinTimeToast()
    {
        stopSpinTimeToast();
        // The string overload is used because StopCoroutine by name only stops coroutines started
        // by name.
        StartCoroutine("spinTimeCheck");
    }

    void stopSpinTimeToast()
    {
        StopCoroutine("spinTimeCheck");
        if (spinTimeMsgToast != null)
        {
            // Sets the toast's fade time to 0 through SendMessage; DontRequireReceiver avoids an
            // error if the toast has no such method.
            spinTimeMsgToast.SendMessage("setFadeTime", 0, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void checkAutoSpin()
    {
        // Each auto spin first decrements the remaining count and turns auto-spin off once it
        // reaches 0; for example a count of 1 spins once and then stops.
        if (isAutoSpin)
        {
            nowAutoSpinCnt--;
            spinBetMoney = objManager.getBetChip();
            spin();

            if (nowAutoSpinCnt <= 0)
            {
                setAutoSpin(false, 0);
            }
        }
    }

    public void showAutoSpinList()
    {
        // The auto-spin list opens only after the stage-clear packet has arrived.
        if (isStageClear == false) return;
        sndPlayer.playSound((int)N_SoundPlayer.SoundName.effect_btnclick);
        objManager.autoSpinList.SetActive(true);
    }

    public void selectAutoSpin(tk2dUIItem p_item)
    {
        // The item name must be "autoSpin" followed by digits; "autoSpin2" picks
        // objManager.autoSpinCnts[2], and any other name makes int.Parse throw.
        var t_index = int.Parse(p_item.name.Replace("autoSpin", string.Empty));
        setAutoSpin(true, objManager.autoSpinCnts[t_index]);
        objManager.autoSpinList.SetActive(false);
    }

    void setAutoSpin(bool p_isAuto, int p_autoSpinCnt = 0)
    {
        //<자동회전>
        if (p_isAuto)
        {
            isAutoSpin = true;
            objManager.setAutoSpin(1);
            nowAutoSpinCnt = p_autoSpinCnt;

            // A spin starts at once only when the table is idle, meaning the game has ended with
            // no free spins left and no bonus active or pending; otherwise spinContinue starts it
            // later through checkAutoSpin.
            if (gameStatus == eSLGameStatus.End && bFreeSpin_Count == 0 && rillManager.isBonusActived == false && rillManager.isBonusGame == false)
            {
                // The immediate spin uses up one count, so choosing 10 leaves 9 on the label.
                nowAutoSpinCnt--;
                spinBetMoney = objManager.getBetChip();
                spin();
                if (nowAutoSpinCnt <= 0)
                {
                    setAutoSpin(false, 0);
                }
            }
        }
        //<수동회전>
        else
        {
            nowAutoSpinCnt = 0;
            objManager.setAutoSpin(0);
            isAutoSpin = false;
        }
    }

    public void autoSpinOff()
    {
        sndPlayer.playSound((int)N_SoundPlayer.SoundName.effect_btnclick);
        setAutoSpin(false);
    }

    /// <summary>
    /// The win label is zeroed before the request so the previous win does not stay on screen
    /// during the new spin.
    /// </summary>
    public void spin()
    {
        winchipUpdater.setLabelLongWithOrigin(0);
        gameStatus = eSLGameStatus.Spin;
        StartCoroutine(sendSpinPacket());
    }


    /// <summary>
    /// Set once a spin request is sent and cleared only in onSpinEnd, so sendSpinPacket refuses a
    /// second request until the previous spin has finished.
    /// </summary>
    bool isSpined = false;

    /// <summary>
    /// Builds and sends one spin request; a normal spin is charged locally before sending, while a
    /// free spin only uses up one free spin.
    /// </summary>
    public IEnumerator sendSpinPacket()
    {
        // No request is sent while the game is quitting or a spin is still outstanding; these
        // exits leave gameStatus at Spin.
        if (N_GData.instance.isGameQuiting == true)
        {
            yield break;
        }

        if (isSpined == true)
        {
            yield break;
        }


        MPCS_SL72_SELECT_REQ selectResPck = new MPCS_SL72_SELECT_REQ();
        selectResPck.HWord = FPPacketSL72.HPD_SL72;
        selectResPck.LWord = FPPacketSL72.MPCS_SL72_SELECT_REQ_TAG;
        
        Debug.Log("MPCS_SL72_SELECT_REQ sendSpinPacket ");

        startSpinTimeToast();
        PopupManager.Instance.hideJackpotGuide();


        // Money is checked against the local game-money copy: a bet of 10 on 20 lines costs 200,
        // so 1000 leaves 800, while 150 gives -50 and the spin is refused.
        long curMoney = GlobalData.g_lGameMoney;

        switch(_espin)
        {
            case eSpin.Normal:
                objManager.setLineBetLabels(spinBetMoney);

                sndPlayer.playBGM((int)N_SoundPlayer.BGMNames.reels);

                deleteTutoArrow();

                objManager.setSpinBt(1);

                // The bet tab index is read again here so the store-popup decision below uses the
                // tab actually being spun.
                sentBetIndex = objManager.betTabObjs.SelectedIndex;
    
                selectResPck.dwBetMoney = (uint)spinBetMoney;
                selectResPck.bActionType = 0; //액션타입(0이면 일반, 1이면 프리스핀보유후 스핀)

                lastBetMoney = spinBetMoney;
                curMoney = curMoney - (spinBetMoney * objManager.getSelectedLine());

                // On a refused spin the UI goes back to idle with gameStatus End, and auto-spin is
                // turned off by setting its fields directly, so the auto-spin button state from
                // setAutoSpin(1) is not reset here.
                if (curMoney < 0)
                {
                    Debug.LogWarning("Error not Money");
                    stopSpinTimeToast();

                    if (sentBetIndex != 0)
                        PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_STORE_GETCHIP, PopupManager.Instance.ShowStore, false);

                    gameStatus = eSLGameStatus.End;
                    objManager.setSpinBt(0);                    
                    objManager.betBt.SetActive(true);

                    nowAutoSpinCnt = 0;
                    isAutoSpin = false;

                    yield break;
                }

                // The charged amount also counts toward the player's point and level gauge before
                // the new money is stored.
                GlobalData.g_lFPPoint += (spinBetMoney * objManager.getSelectedLine());

                AssignManager.Instance.gameLVTopUI.gamePoint += (spinBetMoney * objManager.getSelectedLine());

                scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();

                Debug.Log("spinBetMoney " + spinBetMoney);

                GlobalData.SetUserGameMoney(curMoney);

                break;

            case eSpin.FreeSpin:

                sndPlayer.playBGM((int)N_SoundPlayer.BGMNames.FreeSpin);

                // The played counter goes up and the remaining count down on every free spin.
                bFreeSpinedCount++;
                bFreeSpin_Count--;
                
                objManager.setSpinBt(5);
                
                // Free spins report the current bet chip without charging it.
                selectResPck.dwBetMoney = (uint)objManager.getBetChip();
                selectResPck.bActionType = 1; //액션타입(0이면 일반, 1이면 프리스핀보유후 스핀)

                lastBetMoney = objManager.getBetChip();

                break;

        }

        
        objManager.betBt.SetActive(false);
        rillManager.startRoll();
        // Starts the money tween toward the global total after the local charge, then fills the
        // remaining request fields and sends it.
        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(GlobalData.g_lTotAccount, 0.5f);

        selectResPck.dwTableActionID = dwTableActionID; 
        selectResPck.wKeyIndex = 0;
        selectResPck.bRelay = 0;
        selectResPck.bPacketType = 0; // pc, mobile 여부값

        NetworkManager.SendPacketToGame(selectResPck);
        // Marked only after the send, so the refused-money path above never blocks later spins.
        isSpined = true;

        yield return 0;
    }

    public void spinClick()
    {
        // Manual spin and max bet are accepted only when the stage is clear, auto-spin is off and
        // play is in normal mode.
        if (isStageClear == false) return;
        if (isAutoSpin == true) return;
        if (_espin != eSpin.Normal) return;

        deleteTutoArrow();
        spinBetMoney = objManager.getBetChip();
        spin();
    }
    
    public void maxBetClick()
    {
        if (isStageClear == false) return;
        if (isAutoSpin == true) return;
        if (_espin != eSpin.Normal) return;

        spinBetMoney = objManager.getMaxBetChip();
        spin();
    }



    IEnumerator OnResQuestComplete(object packet)
    {
        MPSC_QUEST_COMPLETE pck = packet as MPSC_QUEST_COMPLETE;
        Debug.Log("Quest Complete Packet : " + pck.wQuestInx);
        
        // Registers the quest first so CheckShowCompleteQuest can include it when deciding what to
        // show.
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
    /// packetQueue holds ordinary server packets, quickPacketQueue takes priority in Update, and
    /// achieveQueue is drained by popNextAchieveQueue; each queue is also its own lock object.
    /// </summary>
    Queue<object> packetQueue = new Queue<object>(64);
    Queue<object> quickPacketQueue = new Queue<object>(64);
    Queue<object> achieveQueue = new Queue<object>(64);

    /// <summary>
    /// The parameter hides the field of the same name, so this locks and pops whichever queue is
    /// passed in, and packets without a handler are dropped silently.
    /// </summary>
    public void popPacketQueue(Queue<object> packetQueue)
    {
        lock (packetQueue)
        {
            var packet = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;
            if (packet != null)
            {
                Type type = packet.GetType();
                if (handlerTable.ContainsKey(type))
                {
                    StartCoroutine(handlerTable[type](packet));
                }
            }
        }
    }

    /// <summary>
    /// Runs a handler immediately, skipping the queues and NetworkLock; deferred payment, bankrupt
    /// and unhandled achievement packets come back through here.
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
    /// Used to continue after an achievement; once achieveQueue is empty it does the same
    /// end-of-spin work as OnAllAhieveOut, except that it does not set the win label.
    /// </summary>
    public void popNextAchieveQueue()
    {
        if (achieveQueue.Count > 0)
       {
            popPacketQueue(achieveQueue);
       }
       else
       {
            if (paymentPacket != null)
            {
                gameStatus = eSLGameStatus.End;
                // gameStatus is set to End before the deferred payment is replayed so
                // OnPointPayment's check can pass and show the result.
                callOnePacketHandle(paymentPacket);
            }
            else
            {
                gameStatus = eSLGameStatus.End;

                if (socialPointPrePck != null)
                {
                    // A social packet held back during the spin is replayed now that the game has
                    // ended, so OnSocialInfo can apply it.
                    StartCoroutine(handlerTable[typeof(MPSC_SL72_SOCIAL_INFO)](socialPointPrePck));
                }
                socialPointPrePck = null;

                spinContinue();
            }
       }
    }

    object paymentPacket = null;

    /// <summary>
    /// Sorts each incoming packet: achievement info and extra-game results go to N_AchieveManager,
    /// a bankrupt packet replaces any earlier one held for spinContinue, and all others join
    /// packetQueue.
    /// </summary>
    public void OnPacket(object pck)
    {
        Type type = pck.GetType();
        Debug.Log("OnPacket ####### " + type.ToString());

        if (typeof(MPSC_ACHIEVE_INFO) == type)
        {
            N_AchieveManager.Instance.addAchieve(pck);
        }
        else if(typeof(MPSC_SL72_EXTRAGAME_RESULT) == type)
        {
            N_AchieveManager.Instance.addAchieve(pck);
        }
        else if(typeof(MPSC_BANKRUPT) == type)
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
    /// Pumps the network manager each frame, then handles at most one packet: a quick packet if one
    /// is waiting, otherwise one ordinary packet.
    /// </summary>
    void Update()
    {
        if (NetworkManager.instance)
        {
            NetworkManager.instance.PopPacket();
        }

        if (!NetworkLock)
        {
            lock (quickPacketQueue)
            {
                var qPacket = quickPacketQueue.Count > 0 ? quickPacketQueue.Dequeue() : null;
                if (qPacket != null)
                {
                    System.Type qType = qPacket.GetType();
                    if (handlerTable.ContainsKey(qType))
                    {
                        Debug.Log("Quick Packet Queue Deque! " + qType.Name);
                        StartCoroutine(handlerTable[qType](qPacket));

                    }
                    // Returning here means a frame that handled a quick packet leaves the ordinary
                    // queue for the next frame, even if the quick packet had no handler.
                    return;
                }
            }



            lock (packetQueue)
            {
                var packet = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;
                if (packet == null)
                    return;


                Type type = packet.GetType();

                if (handlerTable.ContainsKey(type))
                {
                    Debug.Log("Packet Queue Deque! " + type.Name);
                    StartCoroutine(handlerTable[type](packet));
                }
                else
                {
                    Debug.Log("Received Game Packet, but Not handled. " + packet.GetType().Name);
                }
            }
        }
    }
    ////////////////////////////////////////////////////////////////

    //결과 정산 시
    private long[] n64BetChip;  //베팅칩 비교

    //이벤트 넣으면서 추가
    private long resultGainMoney; //현재 게인값
    /// <summary>
    /// Values are per the comment above; nothing shown here reads or writes the field.
    /// </summary>
    private byte bWinningMode;  //프리스핀 이벤트 모드 체크용 2 모드면 빅윈 더블윈, 1 인경우 일반 자막만
    public long lastBetMoney = 0; //결과에서 스핀한 금액이 필요해서 넘겨줄때 저장용

    public void showCointEffect(long p_gainMoney)
    {
        // Zero or negative gains show no coin effect.
        if (p_gainMoney <= 0)
            return;
        CPopupManager.Instance.showEarnMoneyCoinEff(p_gainMoney, 0, objManager.getTotalBet());
    }

    IEnumerator MoneyEffect(long earn)
    {
        PassCoin coin = new PassCoin();
        coin.lEarn = earn;
        coin.lTotalBet = objManager.getTotalBet();
        scrTopMenu.CoinAnimation(coin, false);

        earnMoney.gameObject.SetActive(true);
        earnMoney.longValue = 0;
        earnMoney.originalValue = 0;
        earnMoney.setLabelLongTextTween(earn, 0, 0.7f);

        // The win is added to the in-play total at once, while the top menu refreshes a second
        // later so the coin animation plays first.
        GlobalData.userTotalPlayingAccount += earn;

        yield return new WaitForSeconds(1.0f);

        GlobalData.updateTopMenuMoney();

        yield return new WaitForSeconds(1.5f);

        earnMoney.gameObject.SetActive(false);

        yield return new WaitForSeconds(1.3f);
    }

    

    public GameObject stopBt;
    public GameObject skipBt;
    public EQAniCon eqAniCon;

    /// <summary>
    /// Holds the latest bankrupt packet until spinContinue handles it; a newer one overwrites an
    /// unhandled older one.
    /// </summary>
    object bankrupPck;

    public void setEarnMoney()
    {

    }

    public GameObject tutoBetArrowObj;

    /// <summary>
    /// Makes the jackpot guide initialize only on the first jackpot refresh of this scene.
    /// </summary>
    bool isJackpotGuideShow = false;

    long jackpotMoney = 0;
    public long JackpotMoney
    {
        get { return jackpotMoney; }
        set { jackpotMoney = value; }
    }
    GameObject msgPop;
    /// <summary>
    /// Set true once the level check in freeSpinResultClose has passed, so the check runs again
    /// only while it keeps failing.
    /// </summary>
    bool isLockCheck = false;

    //----------------------------------------
    // Packet Logic
    //----------------------------------------

    // SC_SLOT
    IEnumerator OnResTableInfo(object packet)
    {
        MPSC_SL72_TABLE_INFO pck = packet as MPSC_SL72_TABLE_INFO;
        // Table info replaces the stored account with the server's absolute value instead of
        // adding a delta.
        GlobalData.userTotalAccount = pck.n64DBAccount;

        // A new table resets social tracking so the next point-time packet sets the social index.
        nSocialIndex = -1;

        Debug.Log("nSocialIndex OnResTableInfo " + nSocialIndex + " DBAccount = " + pck.n64DBAccount);
        // Stored for the jackpot guide, which reads the fourth entry, n64BetChip[3].
        n64BetChip = pck.n64BetChip;

        objManager.socialTimer.maxTimeValue = pck.wSocialLimitTime;

        objManager.setBetChips(pck.n64BetChip);

        userInfoManager.addUsersInfo(pck.rSeatData);

        // A seat index of 0 or more means this player believes they are seated; the loop confirms
        // it by user number and corrects the stored seat index if the server lists the player
        // elsewhere.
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

            // If the player is not in the seat list the seat is cleared to -1 and the in-play
            // money to 0.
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

        // After table info the game counts as ended, so a spin can start and deferred social or
        // payment packets can apply.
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


    ushort wTimeForSocial;
    MPSC_SL72_POINT_TIME pointTimePck = null;
    MPSC_SL72_SOCIAL_INFO socialPointPrePck = null;
    /// <summary>
    /// Tracks the countdown of the current social round; a time packet for another round is kept
    /// with its own countdown until socialResultPopClose replays it.
    /// </summary>
    IEnumerator OnPointTime(object packet)
    {
        MPSC_SL72_POINT_TIME pck = packet as MPSC_SL72_POINT_TIME;

        StopCoroutine("timerMinus");

        // A reset index of -1 adopts the packet's round, so the first time packet after a reset
        // always takes the matching branch.
        if (nSocialIndex == -1 )
        {
            nSocialIndex = pck.nSocialIndex;
        }

        if ( nSocialIndex == pck.nSocialIndex)
        {
            // If this round's time was saved earlier, the locally counted-down remaining time is
            // shown instead of the packet's starting time.
            if ( pointTimePck != null && pointTimePck.nSocialIndex == pck.nSocialIndex)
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
                StartCoroutine(handlerTable[typeof(MPSC_SL72_SOCIAL_INFO)](socialPointPrePck));
            }
            socialPointPrePck = null;
            // A saved packet for a different round keeps counting down; a saved packet for this
            // round is now used up and cleared.
            if (pointTimePck != null && pointTimePck.nSocialIndex != pck.nSocialIndex)
                StartCoroutine("timerMinus");
            else
                pointTimePck = null;

        }        
        else
        {
            pointTimePck = pck;
            // The timer first waits a second before decrementing, so wTimeForSocial set on the
            // next line is the value it counts down from.
            StartCoroutine("timerMinus");
            wTimeForSocial = pck.wTime;
           Debug.Log("save time " + pck.nSocialIndex + " Time:" + pointTimePck);
        }

        yield break;
    }

    /// <summary>
    /// Decrements the saved social time once per second until stopped by name in OnPointTime.
    /// </summary>
    IEnumerator timerMinus()
    {
        while (true)
        {
            yield return new WaitForSeconds(1.0f);
            wTimeForSocial--;
        }        
    }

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

    IEnumerator OnSocialInfo(object packet)
    {
        MPSC_SL72_SOCIAL_INFO pck = packet as MPSC_SL72_SOCIAL_INFO;
        // Points are applied only for the tracked round and when no spin is running; otherwise the
        // packet is kept and replayed when the spin ends or the next matching time packet arrives.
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
        // Only emoticon system messages are shown; other message types are ignored.
        if (pck.bType == (byte)BT_MSG.USER_EMOTICON)
        {
            Debug.Log("Robin Emoticon ________________________________________ : " + pck.pMsg);
            userInfoManager.showEmoticon(pck.cSeat, pck.pMsg);
        }
        yield break;
    }

    public void OnClickEmoticon()
    {
        sndPlayer.playSound((int)N_SoundPlayer.SoundName.effect_btnclick);
        PopupManager.Instance.ShowEmoticon();
    }

    public void socialResultPopClose()
    {
        objManager.setSocialPoint(0);
        // Twelve zeros clear every user's social point display.
        long[] userPoints = new long[12];
        userInfoManager.setUsersSoclaiPoint(userPoints);
        // Reset to -1 so the replayed time packet below sets the next round's index.
        nSocialIndex = -1;

        if (pointTimePck != null)
        {
            StartCoroutine(handlerTable[typeof(MPSC_SL72_POINT_TIME)](pointTimePck));
        }

        // Achievement popping resumes here only if no spin is running.
        if (gameStatus == eSLGameStatus.End)
        {
            N_AchieveManager.Instance.popNextAchieve();
        }
    }

    IEnumerator OnPointPayment(object packet)
    {
        MPSC_SL72_POINT_PAYMENT pck = packet as MPSC_SL72_POINT_PAYMENT;
        // The social result shows only while idle, with no queued achievements and no UI mode
        // change running; otherwise it is saved and replayed when the achievement queue empties.
        if (gameStatus == eSLGameStatus.End && achieveQueue.Count == 0 && !objManager.isUIChanging)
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
    /// Works out how many free spins the last result awarded: with 2 remaining and a packet count
    /// of 5 the award is 3; with none remaining the award is the full packet count.
    /// </summary>
    void setFreeSpinGet(byte p_freeSpinCnt)
    {
        freeSpinGet = 0;
        freeSpinGet = (byte)(p_freeSpinCnt - bFreeSpin_Count);

        if (bFreeSpin_Count <= 0)
        {
            freeSpinGet = p_freeSpinCnt;

            // Outside free-spin mode the count is also set directly, so spinContinue sees free
            // spins and switches the UI to free-spin mode.
            if (_espin != eSpin.FreeSpin)
            {
                bFreeSpin_Count = p_freeSpinCnt;
            }
        }
    }

    IEnumerator OnResResultInfo(object packet)
    {
        stopSpinTimeToast();

        // Counts results and plays the level-gauge animation each time the count reaches
        // gameResultShowCnt, then starts over; with a show count of 5 it plays on every fifth
        // result.
        AssignManager.Instance.gameLVTopUI.gameResultCnt++;

        if (AssignManager.Instance.gameLVTopUI.gameResultCnt >= AssignManager.Instance.gameLVTopUI.gameResultShowCnt)
        {
            AssignManager.Instance.gameLVTopUI.showAni();
            AssignManager.Instance.gameLVTopUI.gameResultCnt = 0;
        }

        MPSC_SL72_RESULT_INFO pck = packet as MPSC_SL72_RESULT_INFO;

        setFreeSpinGet(pck.bFreeSpin_Count);

        FreeSpin_Gauge = pck.bGaugeCnt;

        resultGainMoney = pck.n64GainMoney;

        // Cleared until the server's stage-clear packet arrives, which holds back spinContinue and
        // the spin buttons.
        isStageClear = false;
        // In spin mode 2 the reels get no result here; the scatter is shown if the bonus is
        // already showing, otherwise the spin ends after 3.5 seconds.
        if (pck.bSpinMode == 2) //보너스 발판 1 일반 2 보너스 3 전부
        {
            if (rillManager.isShowBonus) //보너스가 활성화 되어진 상태이면
            {
                rillManager.showScatterSpin();
            }
            else
            {
                StartCoroutine(onSpinEndInterval(3.5f));
            }
        }
        else
        {
            rillManager.setResult(pck);
        }

        dwTableActionID = pck.dwTableActionID;

        Debug.Log("pck.bFreeSpin_Count " + pck.bFreeSpin_Count);
        Debug.Log("bFreeSpin_Count " + bFreeSpin_Count);
        NetworkLock = false;
        yield break;
    }

    IEnumerator onSpinEndInterval(float p_time)
    {
        yield return new WaitForSeconds(p_time);
        onSpinEnd();
    }

    public void clickSkip()
    {
        skipBt.SetActive(false);
        rillManager.skip();
    }

    public void clickStopBt()
    {
        stopBt.SetActive(false);
        sndPlayer.playSound((int)N_SoundPlayer.SoundName.effect_btnclick);
        rillManager.rillStop();
    }

    /// <summary>
    /// Finishes a spin on the client: it asks the server once for a time bonus, refreshes the
    /// gauges, allows the next spin request, and hands control to N_AchieveManager, whose callbacks
    /// lead on to spinContinue.
    /// </summary>
    public void onSpinEnd()
    {
        // The time-bonus request is queued only while no "timebonus" key is stored in PlayerPrefs.
        if (PlayerPrefs.HasKey("timebonus") == false)
        {
            AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create()
                .SetController("/TimeBonus")
                .SetParam(new MGASClient.MGASSetParam((MGASClient.MGASElement el) =>
                {
                    // The parameter builder returns false without adding parameters when the user
                    // number is 0 or the login token is empty.
                    if (GlobalData.g_iUSN == 0x0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) { return false; }
                    el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken).AddURiParam(0); return true;
                }))
                .SetCallback(ApiTimeBonusCallback)
            );
            
        }

        AssignManager.Instance.gameLVTopUI.updateGage();
        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();

        // Cleared here, not when the result arrives, so no new request can be sent while the reels
        // are still settling.
        isSpined = false;

        if (objManager.isFreeSpin)
        {
            // Spin button state 5 is used during free spins and state 1 otherwise, the same values
            // sendSpinPacket sets.
            objManager.setSpinBt(5);
        }
        else
        {
            objManager.setSpinBt(1);
        }

        // The achievement manager gets the total bet before popping, so it is current for whatever
        // it shows next.
        N_AchieveManager.Instance.totalBet = objManager.getTotalBet();
        N_AchieveManager.Instance.popNextAchieve();
    }

    void ApiTimeBonusCallback(MGASClient.RESULT result, string text)
    {
        if (result == MGASClient.RESULT.SUCCESS)
        {
            Debug.Log(string.Format("CBApiTimeBonusCollect => {0}", text));

            // Unparsable text gives a null node and the callback returns without doing anything.
            JSONNode node = JSON.Parse(text);

            if (node == null)
                return;

            Debug.Log("EQManager::ReceiveApi Node:" + node.ToString());
            switch (node["Result"]["PROC_STAT"].Value)
            {
                case "00":
                    {
                        // The PlayerPrefs key is checked again because it may have been stored
                        // while the request was pending.
                        if (PlayerPrefs.HasKey("timebonus") == false)
                        {
                            int bonusTiype = node["List"]["BONUS_TYPE"].AsInt;
                            int remainSecond = node["List"]["REMAIN_SECOND"].AsInt;

                            GameManager.Instance.RegisterTimeBonus(bonusTiype, remainSecond);
                        }
                    }
                    break;

                // Status codes 21, 22 and 23, and any unlisted code, are ignored.
                case "21":
                case "22":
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

    IEnumerator OnCloseInfo(object packet)
    {
        MPSC_CONNECT_CLOSE_RES pck = packet as MPSC_CONNECT_CLOSE_RES;

        // The local total and the server's total are both saved before returning to the lobby so
        // the top money can be reconciled there.
        GlobalData.tGAccountMoney = GlobalData.g_lTotAccount;

        GlobalData.tSTAccountMoney = pck.n64TotalAccount;

        GlobalData.updateTopMoneyWithServerTotal();

        NetworkManager.instance.OnGotoCasinoLobby();

        // Stops every coroutine on this component, including the timers and any spin waits, once
        // the lobby move has started.
        StopAllCoroutines();

        yield break;
    }

    IEnumerator OnResBankrupt(object packet)
    {
        MPSC_BANKRUPT pck = packet as MPSC_BANKRUPT;
        Debug.Log("OnResBankrupt dwBankruptSeatMark:" + pck.dwBankruptSeatMark);
        // bankruptcy popup show
        PopupManager.Instance.ShowBankup();
        PopupManager.Instance.ShowOffer();
        // The queue stays locked for 2 seconds while the bankrupt and offer popups appear.
        yield return new WaitForSeconds( 2.0f);

        NetworkLock = false;
        yield break;
    }

    IEnumerator OnResRStatusInfo(object packet)
    {
        MPSC_R_STATUS_INFO pck = packet as MPSC_R_STATUS_INFO;

        if (pck.bType == (byte)eRefreshType.Jackpot)
        {
            AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().OnJackpotRenew(pck.n64Data);

            if (isJackpotGuideShow == false)
            {
                // Relies on table info having stored n64BetChip with at least four entries, and
                // initializes the guide only once per scene.
                PopupManager.Instance.initJackpotGuide(0, null, pck.n64Data, n64BetChip[3], n64BetChip);
                PopupManager.Instance.setJackPotGuideMyPos(objManager.betTabObjs.SelectedIndex);
                isJackpotGuideShow = true;
            }

            JackpotMoney = pck.n64Data;
        }

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Lets waitStageClear and the spin buttons proceed; NetworkLock is not touched here.
    /// </summary>
    IEnumerator OnStageClear(object packet)
    {
        isStageClear = true;

        yield break;
    }

    IEnumerator OnExtraGameResult(object packet)
    {
        MPSC_SL72_EXTRAGAME_RESULT pck = packet as MPSC_SL72_EXTRAGAME_RESULT;

        // Type 1 shows the free-spin summary with the number of spins played and resets that
        // counter; type 2 shows the coin and win effects unless a big-win achievement is pending,
        // then continues directly.
        if (pck.bType == 1)
        {
            objManager.showFreeSpinResult(bFreeSpinedCount, pck.n64TotalEarnMoney,freeSpinResultClose);
            bFreeSpinedCount = 0;
        }
        else if (pck.bType == 2)
        {
            if(!N_AchieveManager.Instance.isHasBigWin())
            {
                showCointEffect(pck.n64TotalEarnMoney);
                winchipUpdater.setLabelLongTextTween(pck.n64TotalEarnMoney, 0f, 0.7f);
            }
            freeSpinResultClose();
        }

        NetworkLock = false;
        yield break;
    }


    public TOMBonusGame bonusGame;

    IEnumerator OnBonusGameResult(object packet)
    {
        MPSC_SL72_BONUS_RESULT pck = packet as MPSC_SL72_BONUS_RESULT;

        // The flag is raised for 2 seconds while the normal UI is hidden, then the bonus game
        // object is shown with the packet's result.
        objManager.isEarthQuake = true;

        objManager.AllUIHideForBonusGame();

        yield return new WaitForSeconds(2f);

        objManager.isEarthQuake = false;

        bonusGame.gameObject.SetActive(true);
        bonusGame.setResult(pck);

        NetworkLock = false;

        yield break;
    }

    /// <summary>
    /// Checks once whether the player's level still meets this game type's opening level; if not, a
    /// popup leads back to the lobby and achievement popping stops here.
    /// </summary>
    public void freeSpinResultClose()
    {
        if (isLockCheck == false)
        {
            foreach (JSONNode node in N_GData.instance.gameOpenConditionByUserLv)
            {
                // Only the first entry matching the current game type is checked; passing it, or
                // finding no match, sets isLockCheck so the check never runs again.
                if (node["gameType"].AsInt == LobbyManager.Instance.bGameType)
                {
                    if (GlobalData.g_bLevel < node["usrLv"].AsInt)
                    {
                        msgPop = PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.STRING_EVENT_OUT_MSG, node["usrLv"].Value), onEventOutMsgClose, false);
                        return;
                    }
                    break;

                }
            }

            isLockCheck = true;
        }

        N_AchieveManager.Instance.popNextAchieve();
    }

    public void bonusResultClose(long p_reward)
    {
        sndPlayer.stopBGM();

        // Clearing the flag lets spinContinue run again; the reward argument is not used here.
        rillManager.isBonusActived = false;
    }

    public void onEventOutMsgClose()
    {
        // Destroys the level popup, returns to the lobby and stops all coroutines on this
        // component.
        Destroy(msgPop);
        NetworkManager.instance.OnGotoCasinoLobby();
        StopAllCoroutines();
    }

    public void addUserTutoArrow()
    {
        // The tutorial arrow appears only for a player with no game points yet, once per run
        // because the flag is static, and only if the arrow object still exists.
        if (AssignManager.Instance.gameLVTopUI.gamePoint > 0) return;
        if (isTutorialActived == true) return;

        if (tutoBetArrowObj == null)
        {
            return;
        }

        isTutorialActived = true;

        tutoBetArrowObj.SetActive(true);
    }

    public void deleteTutoArrow()
    {
        // The arrow is destroyed, not hidden, so once a spin is made it cannot be shown again in
        // this scene.
        if (tutoBetArrowObj != null)
        {
            Destroy(tutoBetArrowObj);
            tutoBetArrowObj = null;
        }
    }

    /// <summary>
    /// Static, so it stays true across scene reloads and prevents the arrow from reappearing after
    /// the first time.
    /// </summary>
    public static bool isTutorialActived = false;

    private static MGASClient.MGASSetParam mgasParam;
    private static Dictionary<string, int> mgasKeys;
    /// <summary>
    /// Called by N_AchieveManager when it runs out of achievements; it refreshes bet locks, keeps
    /// popping while any remain, and otherwise ends the spin, replays deferred packets, shows the
    /// win and calls spinContinue.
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
            if (paymentPacket != null)
            {
                gameStatus = eSLGameStatus.End;
                callOnePacketHandle(paymentPacket);
            }
            else
            {
                gameStatus = eSLGameStatus.End;

                if (socialPointPrePck != null)
                {
                    StartCoroutine(handlerTable[typeof(MPSC_SL72_SOCIAL_INFO)](socialPointPrePck));
                }
                socialPointPrePck = null;

                // The win label gets its final value only after all achievement popups have
                // closed.
                winchipUpdater.setLabelLongWithOrigin(resultGainMoney);
                spinContinue();
            }
        }
    }
    /// <summary>
    /// Packets N_AchieveManager does not handle itself are sent straight to their handler,
    /// bypassing the queues and NetworkLock.
    /// </summary>
    public void OnUnHandleAhieveOut(object pck)
    {
        callOnePacketHandle(pck);
    }

}
