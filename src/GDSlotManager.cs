/*
 * Runs one slot table scene by turning server packets into game flow. Packets arrive through
 * OnPacket or OnQuickPacket, wait in queues, and Update starts at most one handler coroutine per
 * frame, choosing it by the packet's runtime type from handlerTable. A spin goes through spin and
 * sendSpinPacket, which charges the bet locally and sends a select request. OnResResultInfo then
 * hands the result to the reel manager, and onSpinEnd starts the achievement popups. When they run
 * out, OnAllAhieveOut or popNextAchieveQueue either runs a held payment packet or replays held
 * social info and calls spinContinue. spinContinue picks the next step: bonus, free spin, auto
 * spin or idle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class GDSlotManager : MonoBehaviour
{
    /// <summary>
    /// Keyed by the exact runtime type that GetType returns, so a packet whose class only derives
    /// from a registered type finds no handler.
    /// </summary>
    private Dictionary<Type, PacketHandler> handlerTable;
    /// <summary>
    /// Static, so it holds whatever player the most recent Awake found, and every instance shares
    /// it.
    /// </summary>
    public static N_SoundPlayer sndPlayer = null;
    /// <summary>
    /// Handlers run through StartCoroutine, which executes them at once up to their first yield.
    /// Handlers that only use yield break therefore finish within the call that starts them.
    /// </summary>
    private delegate IEnumerator PacketHandler(object packet);

    /// <summary>
    /// Builds the table only once. The null guard matters because Dictionary.Add throws on a
    /// duplicate key.
    /// </summary>
    private void InitHandlerTable()
    {
        if (handlerTable != null)
            return;

        handlerTable = new Dictionary<Type, PacketHandler>();
        
        handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT), new PacketHandler(OnResChangeAccount));

        // 3.4 Starttime
        handlerTable.Add(typeof(MPSC_SL74_START_GAME), new PacketHandler(OnStartGame));

        // Table info, bet chips and spin results are the main game-flow packets. Their handlers
        // clear NetworkLock when they finish.
        handlerTable.Add(typeof(MPSC_SL74_TABLE_INFO), new PacketHandler(OnResTableInfo));
        handlerTable.Add(typeof(MPSC_SC_BETTING_CHIPS), new PacketHandler(OnResBettingChips));
        handlerTable.Add(typeof(MPSC_SL74_RESULT_INFO), new PacketHandler(OnResResultInfo));

        handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES), new PacketHandler(OnCloseInfo));
        handlerTable.Add(typeof(MPSC_BANKRUPT), new PacketHandler(OnResBankrupt));
        handlerTable.Add(typeof(MPSC_R_STATUS_INFO), new PacketHandler(OnResRStatusInfo));
        
        handlerTable.Add(typeof(MPSC_STAGE_CLEAR), new PacketHandler(OnStageClear));
        handlerTable.Add(typeof(MPSC_SL74_POINT_TIME), new PacketHandler(OnPointTime));
        handlerTable.Add(typeof(MPSC_SEAT_INFO), new PacketHandler(OnResSeatInfo));
        handlerTable.Add(typeof(MPSC_SEAT_DOWN3), new PacketHandler(OnResSitDown));
        handlerTable.Add(typeof(MPSC_SL74_SOCIAL_INFO), new PacketHandler(OnSocialInfo));
        // MPBT_MSG is the system/chat message packet; OnSysMsg only acts on the player-chat type.
        handlerTable.Add(typeof(MPBT_MSG), new PacketHandler(OnSysMsg));
        handlerTable.Add(typeof(MPSC_SL74_POINT_PAYMENT), new PacketHandler(OnPointPayment));
        handlerTable.Add(typeof(MPSC_SL74_EXTRAGAME_RESULT), new PacketHandler(OnExtraGameResult));
        handlerTable.Add(typeof(MPSC_SL74_BONUS_RESULT), new PacketHandler(OnBonusGameResult));
        
        // Quest
        handlerTable.Add(typeof(MPSC_QUEST_COMPLETE), new PacketHandler(OnResQuestComplete));
        
        handlerTable.Add(typeof(MPSC_SL_OPTION_INFO), new PacketHandler(OnUserLevelLimit));
    }

    /// <summary>
    /// While true, Update still pumps NetworkManager but dequeues nothing, so queued packets wait.
    /// Most handlers set it back to false as their last step; OnResBankrupt does so only after a
    /// two second wait.
    /// </summary>
    private bool NetworkLock
    {
        get { return networkLock; }
        set
        {
            networkLock = value;
        }
    }

    /// <summary>
    /// Runs before Start and before any Update. The manager references found here are ready before
    /// the first packet handler can run.
    /// </summary>
    void Awake()
    {
        GlobalData.g_iMyUserNo = DataHelper.Instance().Find<UserNo>().userNo;
        objManager = GetComponent<GDSlotObjManager>();
        userInfoManager = FindObjectOfType<GDSlotUserManager>();
        rillManager = FindObjectOfType<GDRillManager>();
        sndPlayer = FindObjectOfType<N_SoundPlayer>();
    }
     
    void Start()
    {
        // WaitForSeconds uses scaled time, so the spin, scatter and toast delays below depend on
        // this scale being 1.
        Time.timeScale = 1.0f;
        AudioManager.Instance.SetBGM(3, false);
        SceneManager.Instance.SetSceneObject(gameObject);

        // Update runs only after Start, so the table exists before any packet is dispatched.
        InitHandlerTable();
        
        N_AchieveManager.Instance.initAchieveManager();
        // Achievement popups drive the end of each spin. These callbacks resume the flow once
        // every popup is out, and send packets the achievement manager did not handle back through
        // callOnePacketHandle.
        N_AchieveManager.Instance.achieveAllOutCallBack = OnAllAhieveOut;
        N_AchieveManager.Instance.unHandleAchieveOutCallBack = OnUnHandleAhieveOut;
        
        // screen Dim time not used.
        Screen.sleepTimeout = -1;

        // top UI
        AssignManager.Instance.goPanelTopMenu.transform.parent = nguiTopAnchor.transform;
        scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
        scrTopMenu.Init(gameObject);
        PopupManager.Instance.ClearLoading();
        // The spin button stays locked until OnStartGame leads to spinContinue, which sets it to
        // spin mode.
        objManager.setSpinBt((int)eSLButtonType.eBtLock);
    }

    /// <summary>
    /// Stores the option packet before refreshing the bet list lock and the auto-spin labels.
    /// NetworkLock is left untouched here.
    /// </summary>
    IEnumerator OnUserLevelLimit(object packet)
    {
        Debug.LogWarning("OnUserLevelLimit");
        slotOptionInfo = packet as MPSC_SL_OPTION_INFO;
        objManager.setBetListLock();
        objManager.setAutoSpinListLabel();
        yield break;
    }
    IEnumerator OnResChangeAccount(object packet)
    {
        // Applies the packet values as deltas rather than replacing the totals. For example, a
        // total of 1000 with n64DBAccount -200 becomes 800.
        MPSC_CHANGE_ACCOUNT pck = packet as MPSC_CHANGE_ACCOUNT;
        GlobalData.userTotalAccount += pck.n64DBAccount;
        GlobalData.userTotalPlayingAccount += pck.n64InplayMoney; //자산
        GlobalData.updateTopMenuMoney();
        // changeAccountNum only numbers these log lines.
        Debug.Log(String.Concat(changeAccountNum++, " OnResChangeAccount " , pck.n64DBAccount , " " , pck.n64InplayMoney));
        NetworkLock = false;
        yield break;
    }

    #region GameSetting

    /// <summary>
    /// The setter mirrors every change into objManager.freeSpinCnt. Increments, decrements and +=
    /// through this property therefore keep both counts equal.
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

    /// <summary>
    /// Set false when a spin result arrives, and true again by MPSC_STAGE_CLEAR or a start-game
    /// packet. spinContinue, showAutoSpinList and the spin buttons wait on it.
    /// </summary>
    bool isStageClear
    {
        get { return _isStageClear; }
        set { _isStageClear = value; }
    }

    #endregion

    #region StartTime
    IEnumerator OnStartGame(object packet)
    {
        // Takes the action ID that every later select request echoes, the free-spin count, the
        // current bet chip and the per-bet gauge array.
        MPSC_SL74_START_GAME pck = packet as MPSC_SL74_START_GAME;
        dwTableActionID = pck.dwTableActionID;
        bFreeSpin_Count = pck.bFreeSpinCnt;
        objManager.setBetChipCurrent(pck.dwBetMoney);
        // Captures which bet tab is selected. The gauge entry for that index becomes the
        // character's ball count, and setDgauge writes back to that same index later.
        sentBetIndex = objManager.betTabObjs.SelectedIndex;

        objManager.bGauge = pck.bGaugeData;

        rillManager.charCon.ballCnt = objManager.bGauge[sentBetIndex] ;

        addUserTutoArrow();

        Debug.Log("pck.bBonus  " + pck.bBonus);
        Debug.Log("OnStartGame bFreeSpin_Count " + bFreeSpin_Count);

        // Marked clear first so that spinContinue below proceeds instead of waiting.
        isStageClear = true;
        // If free spins remain, play resumes in free-spin mode. Otherwise the dragon is reset, and
        // a pending bonus starts the scatter spin instead of a normal continue.
        if (bFreeSpin_Count > 0)
        {
            spinContinue();
        }
        else
        {
            rillManager.charCon.setStoneDragon(); 
            if (pck.bBonus > 0)
            {
                rillManager.isBonusGame = true;
                rillManager.showScatterSpin();
            }
            else
            {
                spinContinue();
            }
        }
        NetworkLock = false;
        yield break;
    }
    /// <summary>
    /// Writes the gauge slot for the bet index used by the last spin and keeps the ball count in
    /// step with it. bonusResultClose calls it with 0.
    /// </summary>
    public void setDgauge(byte p_value)
    {
        objManager.bGauge[sentBetIndex] = p_value;
        rillManager.charCon.ballCnt = objManager.bGauge[sentBetIndex];
    }
    #endregion

    #region Spin
    /// <summary>
    /// Polls once per frame until the stage is clear, then re-enters spinContinue. It only ends on
    /// that flag, on StopAllCoroutines, or when the object is destroyed.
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
    /// Waits 4 seconds, then spins at the bet chip selected at that moment. showScatterInterval
    /// chains into it.
    /// </summary>
    IEnumerator spinInterval()
    {
        yield return new WaitForSeconds(4);
        spinBetMoney = objManager.getBetChip();
        spin();
    }

    /// <summary>
    /// Spins at once at the current chip, skipping the stage, auto-spin and mode checks that
    /// spinClick performs.
    /// </summary>
    public void spinDirect()
    {
        spinBetMoney = objManager.getBetChip();
        spin();
    }

    /// <summary>
    /// The checks run in a fixed order. An active bonus stops everything, and a pending bonus game
    /// replays the scatter spin. Next, an unfinished stage defers the decision to waitStageClear.
    /// Only then is a held bankrupt packet handled, and the code chooses between free-spin and
    /// normal play.
    /// </summary>
    void spinContinue()
    {
        Debug.Log("spinContinue ");

        if (rillManager.isBonusActived)
            return;
        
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
        // A bankrupt packet held back by OnPacket is only handled here, between spins, and the
        // field is cleared so it runs once.
        if (bankrupPck != null)
        {
            callOnePacketHandle(bankrupPck);
            bankrupPck = null;
        }
        // Newly won spins (freeSpinGet) count as free-spin play even when the remaining count is
        // 0.
        if (bFreeSpin_Count > 0 || freeSpinGet > 0)
        {
            isTutorialActived = false;
            if (tutoBetArrowObj != null)
            {
                tutoBetArrowObj.SetActive(false);
            }
            objManager.closeTabs();
            objManager.betBt.SetActive(false);
            // The first entry into free-spin mode only switches the UI, and this branch starts no
            // spin.
            if (_espin != eSpin.FreeSpin)
            {
                _espin = eSpin.FreeSpin;
                objManager.changeToUIMode(true, bFreeSpin_Count);
            }
            else
            {
                // Already in free-spin mode, newly won spins are announced first and spun after
                // delays. With none won, the next free spin starts straight away.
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
            addUserTutoArrow();
            objManager.setSpinBt((int)eSLButtonType.eBtSpin);
            // Coming back from free-spin mode only switches the UI back. Otherwise an auto spin
            // may start.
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
            objManager.setLineBetLabels();
        }
    }

    /// <summary>
    /// Announces the won spins after 3 seconds and adds them to the count. The next spin comes 4
    /// seconds later through spinInterval. Example: 2 left plus 3 won gives 5. freeSpinGet is
    /// cleared after spinInterval starts; that is safe because spinInterval yields before it reads
    /// anything.
    /// </summary>
    IEnumerator showScatterInterval()
    {
        yield return new WaitForSeconds(3);
        objManager.showYouHaveFreeSpin(freeSpinGet);
        bFreeSpin_Count += freeSpinGet;
        StartCoroutine(spinInterval());
        freeSpinGet = 0;
    }

    /// <summary>
    /// Decrements before spinning, and turns auto off when the count reaches 0, so the spin just
    /// started is the last one. Example: count 1 becomes 0, spins, then auto stops. Without auto,
    /// the bet button is shown again.
    /// </summary>
    public void checkAutoSpin()
    {
        if (isAutoSpin)
        {
            --nowAutoSpinCnt;
            sentBetIndex = objManager.betTabObjs.SelectedIndex;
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
    /// Ignored during a bonus game or while a stage is still in progress.
    /// </summary>
    public void showAutoSpinList()
    {
        if (rillManager.isBonusGame)
            return;
        if (!isStageClear)
            return;
        sndPlayer.playSound(1);
        objManager.autoSpinList.SetActive(true);
    }

    public void selectAutoSpin(tk2dUIItem p_item)
    {
        // Parses the item name after "autoSpin", so "autoSpin2" selects
        // objManager.autoSpinCnts[2]. int.Parse throws if anything else remains in the name.
        int autoSpinIndex = int.Parse(p_item.name.Replace("autoSpin", string.Empty));
        setAutoSpin(true, objManager.autoSpinCnts[autoSpinIndex]);
        objManager.autoSpinList.SetActive(false);
    }
    /// <summary>
    /// Turning auto on while idle (status End, no free spins) starts the first spin at once and
    /// counts it. Example: choosing 10 spins now leaves 9. Otherwise later checkAutoSpin calls use
    /// up the count. Turning it off zeroes the count and its label.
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
                --nowAutoSpinCnt;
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
        sndPlayer.playSound(1);
        setAutoSpin(false);
    }

    /// <summary>
    /// The setter writes every change into autoSpinCntTxt, so the on-screen count follows each
    /// decrement.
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
   
    /// <summary>
    /// Clears the win label and marks the status as Spin before sendSpinPacket runs. That coroutine
    /// runs synchronously up to its first yield.
    /// </summary>
    public void spin()
    {
        winchipUpdater.setLabelLongWithOrigin(0);
        gameStatus = eSLGameStatus.Spin;
        StartCoroutine(sendSpinPacket());
    }

    void OnDestroy()
    {
        if (spinTimeMsgToast != null)
        {
            Destroy(spinTimeMsgToast);
        }
    }
    /// <summary>
    /// If no result stops it within 10 seconds, shows the network-condition toast with the
    /// arguments 10 * 1000 and 1000. Any earlier toast is destroyed first.
    /// </summary>
    IEnumerator spinTimeCheck()
    {
        if (spinTimeMsgToast != null)
        {
            Destroy(spinTimeMsgToast);
        }
        yield return new WaitForSeconds(10);
        spinTimeMsgToast = PopupManager.Instance.showToastMsg(StringPack.STRING_CHECK_NET_CONDITION, 10 * 1000, 1000);
    }
    /// <summary>
    /// Started by string name because Unity can only stop string-started coroutines by that same
    /// name, as stopSpinTimeToast does.
    /// </summary>
    public void startSpinTimeToast()
    {
        stopSpinTimeToast();        
        StartCoroutine("spinTimeCheck");
    }

    /// <summary>
    /// Cancels the pending timer and fades out a toast that is already showing. DontRequireReceiver
    /// keeps SendMessage from logging an error if no setFadeTime handler exists.
    /// </summary>
    private void stopSpinTimeToast()
    {
        StopCoroutine("spinTimeCheck");
        if (spinTimeMsgToast != null)
        {
            spinTimeMsgToast.SendMessage("setFadeTime", 0, SendMessageOptions.DontRequireReceiver);
        }
    }

    public IEnumerator sendSpinPacket()
    {
        // isSpined stays true from the send until onSpinEnd, so only one select request is out per
        // result.
        if (N_GData.instance.isGameQuiting)
            yield break;
        if (isSpined)
            yield break;

        MPCS_SL74_SELECT_REQ selectResPck = new MPCS_SL74_SELECT_REQ();
        selectResPck.HWord = FPPacketSL74.HPD_SL74;
        selectResPck.LWord = FPPacketSL74.MPCS_SL74_SELECT_REQ_TAG;
        Debug.Log("MPCS_SL74_SELECT_REQ sendSpinPacket ");
        startSpinTimeToast();
        PopupManager.Instance.hideJackpotGuide();
        long gameMoney = GlobalData.g_lGameMoney;

        switch (_espin)
        {
            case eSpin.Normal:
                objManager.setLineBetLabels(spinBetMoney);
                sndPlayer.playBGM(0);
                deleteTutoArrow();
                objManager.setSpinBt((int)eSLButtonType.eBtLock);
                selectResPck.dwBetMoney = (uint)spinBetMoney;
                selectResPck.bActionType = (byte)SpinType.NORMAL;
                lastBetMoney = spinBetMoney;

                // The local charge is bet × selected lines. Example: bet 100 on 20 lines with 1500
                // money gives -500, so the spin aborts. With 5000, money becomes 3000 and FP point
                // and game point each gain 2000.
                gameMoney -= (spinBetMoney * objManager.getSelectedLine());
                if (gameMoney < 0)
                {
                	Debug.LogWarning("Error not Money");
                    stopSpinTimeToast();
                    // The store popup is skipped when the lowest bet tab (index 0) was the one
                    // selected.
                    if (sentBetIndex != 0)
                    {
                        PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_STORE_GETCHIP, PopupManager.Instance.ShowStore, false);
                    }
                    // Puts the table back to idle and stops auto spin. isSpined stays false
                    // because nothing was sent.
                    gameStatus = eSLGameStatus.End;
                    nowAutoSpinCnt = 0;
                    objManager.setSpinBt((int)eSLButtonType.eBtSpin);
                    objManager.betBt.SetActive(true);
                    isAutoSpin = false;
                    yield break;
                }
                GlobalData.g_lFPPoint += spinBetMoney * objManager.getSelectedLine();

                AssignManager.Instance.gameLVTopUI.gamePoint += (spinBetMoney * objManager.getSelectedLine());
                scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
                Debug.Log("spinBetMoney " + spinBetMoney);
                GlobalData.SetUserGameMoney(gameMoney);
                break;
            case eSpin.FreeSpin:
                // Free spins charge nothing. The spun count feeds the free-spin result popup, and
                // the remaining count drops through the property.
                bFreeSpinedCount++;
                bFreeSpin_Count--;

                objManager.setSpinBt((int)eSLButtonType.eBtStop);
                selectResPck.dwBetMoney = (uint)objManager.getBetChip();
                selectResPck.bActionType = (byte)SpinType.FREE;
                lastBetMoney = objManager.getBetChip();
                break;
        }
        // Reels start rolling before the request goes out. The reel result is applied when
        // OnResResultInfo arrives.
        rillManager.startRoll();
        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(GlobalData.g_lTotAccount, 0.5f);
        selectResPck.dwTableActionID = dwTableActionID;
        selectResPck.wKeyIndex = 0;
        selectResPck.bRelay = ((int)SpinType.FREE == selectResPck.bActionType) ? (byte)0 : (byte)0;
        selectResPck.bPacketType = ((int)SpinType.FREE == selectResPck.bActionType) ? (byte)0 : (byte)0;

        NetworkManager.SendPacketToGame(selectResPck);
        // Set only after a successful send, so the no-money path above leaves later spins
        // possible.
        isSpined = true;
        yield return 0;
    }

    /// <summary>
    /// Only accepted in normal mode, with the stage clear and auto spin off. The selected bet tab
    /// is captured for the gauge.
    /// </summary>
    public void spinClick()
    {
        if (!isStageClear)
            return;
        if (isAutoSpin)
            return;
        if (_espin != eSpin.Normal)
            return;
        objManager.betBt.SetActive(false);
        deleteTutoArrow();
        sentBetIndex = objManager.betTabObjs.SelectedIndex;
        spinBetMoney = objManager.getBetChip();
        spin();
    }
    /// <summary>
    /// Same guards as spinClick, but it spins at the highest bet index and chip.
    /// </summary>
    public void maxBetClick()
    {
        if (!isStageClear)
            return;
        if (isAutoSpin)
            return;
        if (_espin != eSpin.Normal)
            return;
        objManager.betBt.SetActive(false);
        sentBetIndex = objManager.getMaxBetIndex();
        spinBetMoney = objManager.getMaxBetChip();
        objManager.setMaxbetBall();
        spin();
    }
    
    IEnumerator OnResQuestComplete(object packet)
    {
        // Registers the quest and checks whether a completion popup should show, then clears
        // NetworkLock.
        MPSC_QUEST_COMPLETE pck = packet as MPSC_QUEST_COMPLETE;
        Debug.Log("Quest Complete Packet : " + pck.wQuestInx);
        QuestManager.Instance.RegisterCompleteQuest(pck.wQuestInx);
        QuestManager.Instance.CheckShowCompleteQuest();
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Waits p_time seconds, then asks the achievement manager for the next popup.
    /// </summary>
    IEnumerator popNextInterval(float p_time)
    {
        yield return new WaitForSeconds(p_time);
        N_AchieveManager.Instance.popNextAchieve();
    }

    /// <summary>
    /// Handles at most one packet per call. A packet whose type has no handler is dequeued and
    /// dropped without a log.
    /// </summary>
    public void popPacketQueue(Queue<object> packetQueue)
    {
        lock (packetQueue)
        {
            object packet = (packetQueue.Count > 0) ? packetQueue.Dequeue() : null;
            if (packet != null)
            {
                Type packetType = packet.GetType();
                if (handlerTable.ContainsKey(packetType))
                {
                    StartCoroutine(handlerTable[packetType](packet));
                }
            }
        }
    }
    
    /// <summary>
    /// Runs the handler immediately, bypassing both queues and NetworkLock. Unregistered types are
    /// ignored, and p_packet must not be null because GetType is called on it.
    /// </summary>
    public void callOnePacketHandle(object p_packet)
    {
        Type packetType = p_packet.GetType();
        if (handlerTable.ContainsKey(packetType))
        {
            StartCoroutine(handlerTable[packetType](p_packet));
        }
    }

    /// <summary>
    /// Same ending as OnAllAhieveOut, but it reads achieveQueue and leaves the win label unchanged.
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
                callOnePacketHandle(paymentPacket);
            }
            else
            {
                gameStatus = eSLGameStatus.End;
                if (socialPointPrePck != null)
                {
                    // Held social info is replayed now that the status is End. OnSocialInfo then
                    // applies it if it belongs to the current social round.
                    StartCoroutine(handlerTable[typeof(MPSC_SL74_SOCIAL_INFO)](socialPointPrePck));
                }
                socialPointPrePck = null;
                spinContinue();
            }
        }
    }

    /// <summary>
    /// Achievement info and extra-game results go to the achievement manager instead of the queue.
    /// A bankrupt packet is held for spinContinue, where a later one replaces an earlier one.
    /// Everything else waits in packetQueue.
    /// </summary>
    public void OnPacket(object pck)
    {
        Type packetType = pck.GetType();
        Debug.Log("OnPacket ####### " + packetType.ToString());
        if (typeof (MPSC_ACHIEVE_INFO) == packetType)
        {
            N_AchieveManager.Instance.addAchieve(pck);
        }
        else if (typeof(MPSC_SL74_EXTRAGAME_RESULT) == packetType)
        {
            N_AchieveManager.Instance.addAchieve(pck);
        }
        else if (typeof (MPSC_BANKRUPT) == packetType)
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
    /// Quick packets get their own queue, which Update serves before the normal one.
    /// </summary>
    public void OnQuickPacket(object pck)
    {
        lock (quickPacketQueue)
        {
            quickPacketQueue.Enqueue(pck);
        }
    }

    /// <summary>
    /// Starts at most one handler per frame. A dequeued quick packet ends the frame even if it had
    /// no handler, so the normal queue waits for the next frame. Normal packets without a handler
    /// are logged and dropped.
    /// </summary>
    void Update()
    {
        // The bool cast uses Unity's object truth test, which is false for a missing or destroyed
        // NetworkManager.
        if ((bool)NetworkManager.instance)
            NetworkManager.instance.PopPacket();

        if (NetworkLock)
            return;

        lock (quickPacketQueue)
        {
            object quickPck = (quickPacketQueue.Count > 0) ? quickPacketQueue.Dequeue() : null;
            if (quickPck != null)
            {
                Type packetType = quickPck.GetType();
                if (handlerTable.ContainsKey(packetType))
                {
                    Debug.Log("Quick Packet Queue Deque! " + packetType.Name);
                    StartCoroutine(handlerTable[packetType](quickPck));
                }
                return;
            }
        }

        lock (packetQueue)
        {
            object packet = (packetQueue.Count > 0) ? packetQueue.Dequeue() : null;
            if (packet == null)
                return;
            Type packetType = packet.GetType();
            if (handlerTable.ContainsKey(packetType))
            {
                Debug.Log("Packet Queue Deque! " + packetType.Name);
                StartCoroutine(handlerTable[packetType](packet));
                return;
            }

            Debug.Log("Received Game Packet, but Not handled. " + packet.GetType().Name);
        }
    }
    /// <summary>
    /// Zero or negative gains show no coin effect. The total bet is passed along with the gain.
    /// </summary>
    public void showCointEffect(long p_gainMoney)
    {
        if (p_gainMoney <= 0)
            return;
        CPopupManager.Instance.showEarnMoneyCoinEff(p_gainMoney, 0, objManager.getTotalBet());
    }
    #endregion
    
    #region USER
    public void setEarnMoney()
    {
    }

    /// <summary>
    /// Counts the saved social time down by one each second until StopCoroutine("timerMinus") stops
    /// it.
    /// </summary>
    IEnumerator timerMinus()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            wTimeForSocial--;
        }
    }

    //MPSC_SL74_POINT_TIME
    IEnumerator OnPointTime(object packet)
    {
        // nSocialIndex -1 means no round is active, so the first time packet adopts its index. A
        // packet for the current round shows either the locally counted-down time (if a saved
        // packet matches) or its own time. A packet for another round is saved and counted down.
        // Example: round 5 is active and round 6 arrives with 30 seconds. After 12 seconds
        // socialResultPopClose resets the round and replays it, so round 6 shows 18.
        MPSC_SL74_POINT_TIME pck = packet as MPSC_SL74_POINT_TIME;
        StopCoroutine("timerMinus");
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
            // A held social-info packet is replayed once the round time is set.
            if (socialPointPrePck != null)
            {
                StartCoroutine(handlerTable[typeof(MPSC_SL74_SOCIAL_INFO)](socialPointPrePck));
            }
            socialPointPrePck = null;
            // The countdown keeps running only while the saved packet belongs to another round.
            // Otherwise the saved packet has been used up and is cleared.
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

    //MPSC_SEAT_INFO
    IEnumerator OnResSeatInfo(object packet)
    {
        // Seat-state packets are passed straight to the user manager without touching NetworkLock.
        MPSC_SEAT_INFO pck = packet as MPSC_SEAT_INFO;
        userInfoManager.setSeatState(pck);
        yield break;
    }

    //MPSC_SEAT_DOWN3
    IEnumerator OnResSitDown(object packet)
    {
        MPSC_SEAT_DOWN3 pck = packet as MPSC_SEAT_DOWN3;
        userInfoManager.addUserInfo(pck.cSeat, pck.rSeatData, true);
        yield break;
    }

    //MPSC_SL74_SOCIAL_INFO
    IEnumerator OnSocialInfo(object packet)
    {
        // Points apply only to the current social round while the table is idle. Otherwise only
        // the latest packet is held, to be replayed by OnPointTime, popNextAchieveQueue or
        // OnAllAhieveOut.
        MPSC_SL74_SOCIAL_INFO pck = packet as MPSC_SL74_SOCIAL_INFO;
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
        // Only the player-chat type is acted on; its message is shown as an emoticon at the
        // sender's seat.
        MPBT_MSG pck = packet as MPBT_MSG;
        if (pck.bType == (byte)MPBT_MSG.Type.eB_CHAT_PLAYER)
        {
            Debug.Log("Robin Emoticon ________________________________________ : " + pck.pMsg);
            userInfoManager.showEmoticon(pck.cSeat, pck.pMsg);
        }
        yield break;
    }
    
    public void OnClickEmoticon()
    {
        sndPlayer.playSound(1);
        PopupManager.Instance.ShowEmoticon();
    }

    public void socialResultPopClose()
    {
        // Zeroes the table point and all 12 user point slots and ends the round. It then replays
        // any time packet saved for the next round.
        objManager.setSocialPoint(0);
        long[] emptyPoints = new long[12];
        userInfoManager.setUsersSoclaiPoint(emptyPoints);
        nSocialIndex = -1;
        if (pointTimePck != null)
        {
            StartCoroutine(handlerTable[typeof(MPSC_SL74_POINT_TIME)](pointTimePck));
        }
        // 사회적 포인트 보여주고 종료된 다음에 다음 이벤트 보여줌.
        if (gameStatus == eSLGameStatus.End)
        {
            // Achievement popups resume only if no spin is in progress.
            N_AchieveManager.Instance.popNextAchieve();
        }
    }

    //MPSC_SL74_POINT_PAYMENT
    IEnumerator OnPointPayment(object packet)
    {
        // The social result shows only when idle, with no queued achievements and no UI change in
        // progress. Otherwise the packet is held, and OnAllAhieveOut or popNextAchieveQueue hands
        // it back. The backing field is cleared directly, which has the same effect as NetworkLock
        // = false.
        MPSC_SL74_POINT_PAYMENT pck = packet as MPSC_SL74_POINT_PAYMENT;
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

    #endregion

    #region RESULT

    //MPSC_SL74_TABLE_INFO
    IEnumerator OnResTableInfo(object packet)
    {
        MPSC_SL74_TABLE_INFO pck = packet as MPSC_SL74_TABLE_INFO;
        // The account total is replaced here, not adjusted, and any social round is reset.
        GlobalData.userTotalAccount = pck.n64DBAccount;
        nSocialIndex = -1;
        Debug.Log("nSocialIndex OnResTableInfo " + nSocialIndex + " DBAccount = " + pck.n64DBAccount);

        n64BetChip = pck.n64BetChip;
        objManager.socialTimer.maxTimeValue = pck.wSocialLimitTime;
        objManager.setBetChips(pck.n64BetChip);
        userInfoManager.addUsersInfo(pck.rSeatData);

        objManager.paytableInfo = pck.rPayTable;
        if (GlobalData.g_bMySeat >= 0)
        {
            bool found = false;
            // The loop index is the seat number, and the seat is re-synced to where the user
            // really sits. Example: g_bMySeat 2 while the user is found at index 4 makes it 4. If
            // no seat matches, the seat becomes -1 and in-play money 0.
            for (int i = 0; i < pck.rSeatData.Length; i++)
            {
                if (pck.rSeatData[i].nUserNo == GlobalData.g_iMyUserNo)
                {
                    found = true;
                    // 자산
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
                GlobalData.userTotalPlayingAccount = 0L;
            }
        }
        else
        {
            GlobalData.userTotalPlayingAccount = 0L;
        }
        GlobalData.updateTopMenuMoney();
        AndroidManager.Instance.sendBuyPacket();//AndroidPlugin 

        // A table snapshot leaves the table idle, which the social and payment handlers check.
        gameStatus = eSLGameStatus.End;
        NetworkLock = false;
        yield break;
    }

    //MPSC_SC_BETTING_CHIPS
    IEnumerator OnResBettingChips(object packet)
    {
        // Refreshes the bet chip list only; n64BetChip, which the jackpot guide reads, is not
        // updated here.
        MPSC_SC_BETTING_CHIPS pck = packet as MPSC_SC_BETTING_CHIPS;
        objManager.setBetChips(pck.n64BetChip);

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// freeSpinGet is the server count minus the local count. Example: 3 left locally and 5 from
    /// the server gives 2 won, which spinContinue announces. With 0 left locally, the server count
    /// is taken as is and nothing is announced; 0 and 8 gives 8 spins and freeSpinGet 0.
    /// </summary>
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

    //MPSC_SL74_RESULT_INFO
    IEnumerator OnResResultInfo(object packet)
    { 
        // The result cancels the network-condition toast started by the send.
        stopSpinTimeToast();

        // Counts results and plays the level UI animation every gameResultShowCnt results. With 5,
        // the fifth result animates and the counter restarts.
        AssignManager.Instance.gameLVTopUI.gameResultCnt++;
        if ( AssignManager.Instance.gameLVTopUI.gameResultCnt >= AssignManager.Instance.gameLVTopUI.gameResultShowCnt )
        {
            AssignManager.Instance.gameLVTopUI.showAni();
            AssignManager.Instance.gameLVTopUI.gameResultCnt = 0;
        }
        MPSC_SL74_RESULT_INFO pck = packet as MPSC_SL74_RESULT_INFO;
        resultGainMoney = pck.n64GainMoney;
        
        // In FREE_ALL mode the reels are skipped and onSpinEnd runs directly. Otherwise the
        // free-spin difference is taken before the reels get the result. Both paths clear
        // isStageClear, so the next spin waits for MPSC_STAGE_CLEAR.
        if ((byte)SpinType.FREE_ALL == pck.bSpinMode)
        {
            isStageClear = false;
            onSpinEnd();
        }
        else
        {
            isStageClear = false;
            setFreeSpinGet(pck.bFreeSpin_Count);
            rillManager.setResult(pck);
        }
        // The new action ID is echoed by the next select request.
        dwTableActionID = pck.dwTableActionID;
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
        // Hides the stop button, plays clip 2 and stops the reels.
        stopBt.SetActive(false);
        sndPlayer.playSound(2);
        rillManager.rillStop();
    }


    /// <summary>
    /// The time bonus request is only queued while the "timebonus" key is absent. Its parameter
    /// builder returns false, adding nothing, when the user number is 0 or the login token is
    /// empty.
    /// </summary>
    public void onSpinEnd()
    {
        // Time Bonus API 
        if (!PlayerPrefs.HasKey("timebonus"))
            AndroidManager.Instance.mgasclient.Enq(
                MGASClient.MGASElement.Create()
                .SetController("/TimeBonus")
                .SetParam(new MGASClient.MGASSetParam((MGASClient.MGASElement el) =>
                {
                    if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
                        return false;
                    el.AddURiParam(GlobalData.g_iUSN)
                    .AddURiParam(GlobalData.g_strLoginToken)
                    .AddURiParam(0);
                    return true;
                }))
                .SetCallback(ApiTimeBonusCallback)
                );

        AssignManager.Instance.gameLVTopUI.updateGage();
        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
        // Clearing isSpined here is what lets sendSpinPacket send again. Popping achievements then
        // drives the flow back to spinContinue through OnAllAhieveOut.
        isSpined = false;
        objManager.setSpinBt((int)eSLButtonType.eBtLock);
        objManager.returnNomalBall();
        N_AchieveManager.Instance.totalBet = objManager.getTotalBet();
        N_AchieveManager.Instance.popNextAchieve();
    }

    private void ApiTimeBonusCallback(MGASClient.RESULT result, string text)
    {
        // PROC_STAT "00" registers the bonus type and remaining seconds, unless the "timebonus"
        // key appeared in the meantime. Every other code does nothing. A failed call is only
        // logged.
        if (result == MGASClient.RESULT.SUCCESS)
        {
            string strText = text;
            Debug.Log(string.Format("CBApiTimeBonusCollect => {0}", strText));

            JSONNode api_result = SimpleJSON.JSON.Parse(strText);
            if (api_result == null) return;

            Debug.Log("EQManager::ReceiveApi Node:" + api_result.ToString());

            string PROC_STAT = api_result["Result"]["PROC_STAT"].Value;

            switch (PROC_STAT)
            {
                case "00":
                    if (PlayerPrefs.HasKey("timebonus"))
                        break;
                    int _BONUS_TYPE = api_result["List"]["BONUS_TYPE"].AsInt;
                    int _REMAIN_SECOND = api_result["List"]["REMAIN_SECOND"].AsInt;
                    GameManager.Instance.RegisterTimeBonus(_BONUS_TYPE, _REMAIN_SECOND);
                    break;

                case "21":
                    break;
                case "22":
                    break;
                case "23":
                    break;

                default:
                    break;
            }
        }
        else
            FailedCBApiTimeBonus();
    }

    void FailedCBApiTimeBonus()
    {
        Debug.Log("FailedCBApiTimeBonusInfo");
    }

    //MPSC_CONNECT_CLOSE_RES
    IEnumerator OnCloseInfo(object packet)
    {
        // Records the local and server totals for the top menu, returns to the lobby and stops
        // every coroutine on this component. NetworkLock is not cleared.
        MPSC_CONNECT_CLOSE_RES pck = packet as MPSC_CONNECT_CLOSE_RES;
        GlobalData.tGAccountMoney = GlobalData.g_lTotAccount;
        GlobalData.tSTAccountMoney = pck.n64TotalAccount;
        GlobalData.updateTopMoneyWithServerTotal();
        NetworkManager.instance.OnGotoCasinoLobby();
        StopAllCoroutines();
        yield break;
    }

    //MPSC_BANKRUPT
    IEnumerator OnResBankrupt(object packet)
    {
        // Reached through spinContinue, which holds the packet until a spin finishes. The two
        // popups stay up for 2 seconds before queued packets resume.
        MPSC_BANKRUPT pck = packet as MPSC_BANKRUPT;
        Debug.Log("OnResBankrupt dwBankruptSeatMark:" + pck.dwBankruptSeatMark);
        PopupManager.Instance.ShowBankup();
        PopupManager.Instance.ShowOffer();
        yield return new WaitForSeconds(2);
        NetworkLock = false;
        yield break;
    }

    //MPSC_R_STATUS_INFO
    IEnumerator OnResRStatusInfo(object packet)
    {
        MPSC_R_STATUS_INFO pck = packet as MPSC_R_STATUS_INFO;
        // For type 4, the value goes to the top menu's jackpot refresh and is stored. The guide is
        // set up only once, and it reads n64BetChip[3], so table info with at least four chips
        // must have arrived first.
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

    //MPSC_STAGE_CLEAR
    IEnumerator OnStageClear(object packet)
    {
        // Sets the flag that waitStageClear, the spin buttons and the auto-spin list wait on.
        isStageClear = true;
        yield break;
    }

    //MPSC_SL74_EXTRAGAME_RESULT
    IEnumerator OnExtraGameResult(object packet)
    {
        MPSC_SL74_EXTRAGAME_RESULT pck = packet as MPSC_SL74_EXTRAGAME_RESULT;
        Debug.Log("MPSC_SL74_EXTRAGAME_RESULT pck.bType " + pck.bType);
        // A free-spin result shows the spun count and total and resets the count. A bonus result
        // shows only when no big win is pending in the achievement manager; it takes its free
        // spins from bonusFreeSpin. Other types close straight away.
        if (pck.bType == (byte)SpinType.FREE)
        {
            objManager.showFreeSpinResult(bFreeSpinedCount, pck.n64TotalEarnMoney, freeSpinResultClose);
            bFreeSpinedCount = 0;
        }
        else if (pck.bType == (byte)SpinType.BONUS)
        {
            if (!N_AchieveManager.Instance.isHasBigWin())
            {
                setFreeSpinGet(bonusFreeSpin);
                showCointEffect(pck.n64TotalEarnMoney);
                
                objManager.showBonusResult(bonusFreeSpin, pck.n64TotalEarnMoney, freeSpinResultClose);
            }
        }
        else
        {
            freeSpinResultClose();
        }
        NetworkLock = false;
        yield break;
    }
    //MPSC_SL74_BONUS_RESULT
    IEnumerator OnBonusGameResult(object packet)
    {
        // Hides the top UI and hands the result to the bonus game object. bonusResultClose runs
        // when that game finishes.
        MPSC_SL74_BONUS_RESULT pck = packet as MPSC_SL74_BONUS_RESULT;
        scrTopMenu.TopUIHide();
        bonusGame.gameObject.SetActive(true);
        bonusGame.setResult(pck);
        NetworkLock = false;
        yield break;
    }
    
    public void freeSpinResultClose()
    {
        // Runs the level check once per scene. The first open condition matching this game type
        // decides. If the level is too low, a popup leads to the lobby and the achievement chain
        // stops here.
        if (!isLockCheck)
        {
            foreach ( JSONNode conditions in N_GData.instance.gameOpenConditionByUserLv )
            {
                if ( conditions["gameType"].AsInt == LobbyManager.Instance.bGameType )
                {
                    if ( GlobalData.g_bLevel < conditions["usrLv"].AsInt)
                    {
                        msgPop = PopupManager.Instance.CreatePopup_Ok ( string.Format (StringPack.STRING_EVENT_OUT_MSG, conditions["usrLv"].Value), onEventOutMsgClose, false);
                        return;
                    }
                    break;
                }
            }
            // Marked done only after the check passes, so a blocked user hits it again on every
            // call.
            isLockCheck = true;    
        }
        N_AchieveManager.Instance.popNextAchieve();
    }

    public void bonusResultClose(long p_reward, int p_freeSpinCnt)
    {
        // Restores the UI and the dragon, resets the gauge for the bet just spun and stores the
        // bonus free spins. It then sends the bonus result request with an empty body.
        scrTopMenu.TopUIShow();
        sndPlayer.stopBGM();
        rillManager.isBonusActived = false;
        objManager.AllUIShow();

        rillManager.charCon.setGoldDragonDown();
        if (p_freeSpinCnt == 0)
        {
            rillManager.charCon.setStoneDragon(); 
        }
      
        Debug.Log("bonusResultClose " + p_freeSpinCnt);
        bonusFreeSpin = (byte)p_freeSpinCnt;
        setDgauge(0);

        MPCS_EMPTY bonusResultReq = new MPCS_EMPTY();
        bonusResultReq.HWord = FPPacketSL74.HPD_SL74;
        bonusResultReq.LWord = FPPacketSL74.MPCS_SL74_BONUS_RESULT_REQ_TAG;
        NetworkManager.SendPacketToGame(bonusResultReq);

        bonusResult = p_reward;
    }

	public void OnTopUIClose()
	{
	}

    /// <summary>
    /// Waits p_time seconds, then runs the same end-of-spin steps as onSpinEnd.
    /// </summary>
    IEnumerator onSpinEndInterval(float p_time)
    {
        yield return new WaitForSeconds(p_time);
        onSpinEnd();
    }

    public void onEventOutMsgClose()
    {
        // Destroys the level-limit popup, returns to the lobby and stops all coroutines on this
        // component.
        Destroy(msgPop);
        NetworkManager.instance.OnGotoCasinoLobby();
        StopAllCoroutines();
    }

    /// <summary>
    /// Only for a user whose game point is still 0, and only once, since the static flag is shared
    /// by every instance. Nothing happens if the arrow has been destroyed.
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
    /// Destroys the arrow for good, so addUserTutoArrow never shows it again in this scene.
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
    /// Remaining achievements are popped first. After that, a held payment packet runs or held
    /// social info is replayed. The win label shows the last result's gain before play continues.
    /// </summary>
    public void OnAllAhieveOut()
    {
        objManager.setBetListLock();
        objManager.setAutoSpinListLabel();

        if (N_AchieveManager.Instance.achieveCnt > 0)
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
                    StartCoroutine(handlerTable[typeof(MPSC_SL74_SOCIAL_INFO)](socialPointPrePck));
                }
                socialPointPrePck = null;

                winchipUpdater.setLabelLongWithOrigin(resultGainMoney);

                spinContinue();
            }
        }
    }
        
    public void OnUnHandleAhieveOut(object pck)
    {
        callOnePacketHandle(pck);
    }

    #endregion

    /// <summary>
    /// Backing field for NetworkLock; nothing in this component sets it true.
    /// </summary>
    bool networkLock;
    // data

    GDSlotObjManager objManager;
    GDSlotUserManager userInfoManager;
    // manager

    public GDRillManager            rillManager;

	// ui
	public N_UITKTextNumUpdater     winchipUpdater;
	// Top UI interface

    PanelTopUIMenu                  scrTopMenu;
    public GameObject               nguiTopAnchor;
    // slot options
    public MPSC_SL_OPTION_INFO      slotOptionInfo;
    // game state controll
    eSLGameStatus                   gameStatus;
    /// <summary>
    /// Only numbers the OnResChangeAccount log lines.
    /// </summary>
    int changeAccountNum = 0;
    public uint dwTableActionID;
    /// <summary>
    /// -1 means no social round is active.
    /// </summary>
    int nSocialIndex = -1;
    byte _bFreeSpin_Count = 0;
    /// <summary>
    /// Normal or FreeSpin. Only spinContinue switches it, and sendSpinPacket uses it to decide how
    /// a spin is charged.
    /// </summary>
    public eSpin _espin = eSpin.Normal;
    /// <summary>
    /// Bet tab index used by the last spin; it indexes the gauge array.
    /// </summary>
    int sentBetIndex = 0;
    bool _isStageClear = true;
    int _nowAutoSpinCnt = 0;
    public tk2dTextMesh autoSpinCntTxt;
    GameObject spinTimeMsgToast;
    bool isAutoSpin = false;
    /// <summary>
    /// Free spins sent since the last free-spin result, which OnExtraGameResult shows and resets.
    /// </summary>
    byte bFreeSpinedCount = 0;
    /// <summary>
    /// True from sending a select request until onSpinEnd.
    /// </summary>
    bool isSpined = false;
    long spinBetMoney;
    /// <summary>
    /// Spins won on top of the current count, waiting to be announced by showScatterInterval.
    /// </summary>
    byte freeSpinGet = 0;
    public bool isBonusGameResult;
    /// <summary>
    /// Seconds left for the saved next-round time packet, counted down by timerMinus.
    /// </summary>
    ushort wTimeForSocial;

    /// <summary>
    /// A time packet saved for a round other than the active one.
    /// </summary>
    MPSC_SL74_POINT_TIME pointTimePck;
    MPSC_SL74_SOCIAL_INFO socialPointPrePck;
    /// <summary>
    /// A payment packet held until the table is idle and achievements are done.
    /// </summary>
    object paymentPacket;

    /// <summary>
    /// Chip values from the table info; index 3 is passed to the jackpot guide.
    /// </summary>
    long[] n64BetChip;
    long resultGainMoney;
    byte bWinningMode;
    public long lastBetMoney;
    public enum eSpin
    {
        Normal,
        FreeSpin

    }

    // sndPlayer's clip numbers for the character and bonus sounds. 1, 2, 3, 7, 21 and 26 are the
    // other sounds the reels and buttons play by number, so these take the free places in order.
    public class GDSound
    {
        public const int SIL_IN = 0;
        public const int SIL_CHANGE = 4;
        public const int SIL_FALL = 5;
        public const int SIL_FALL_END = 6;
        public const int GAME_READY = 8;
        public const int BOX_CLICK = 9;
        public const int BONUS_MONEY = 10;
        public const int BONUS_FREESPIN = 11;
    }
    public GameObject stopBt;
    public GameObject skipBt;

    /// <summary>
    /// Held by OnPacket and handled between spins in spinContinue.
    /// </summary>
    object bankrupPck;
    bool isJackpotGuideShow = false;
    long jackpotMoney = 0;
    public GDBonusGame bonusGame;
    GameObject msgPop;

    bool isLockCheck = false;
    long bonusResult = 0;
    /// <summary>
    /// Free spins granted by the bonus game, applied when its extra-game result shows.
    /// </summary>
    byte bonusFreeSpin = 0;
    /// <summary>
    /// Static, so one shown tutorial arrow suppresses it for every instance.
    /// </summary>
    public static bool isTutorialActived = false;
    public GameObject tutoBetArrowObj = null;

    /// <summary>
    /// Initial capacity of 64; the queues grow past it as needed. This one is served after
    /// quickPacketQueue.
    /// </summary>
    Queue<object> packetQueue = new Queue<object>(0x40);
    Queue<object> quickPacketQueue = new Queue<object>(0x40);
    /// <summary>
    /// Read by popNextAchieveQueue, which dequeues from it only when it is non-empty.
    /// </summary>
    Queue<object> achieveQueue = new Queue<object>(0x40);
}
