/*
 * Runs the client side of one slot game scene: it takes server packets, queues them, and hands
 * them one per frame to coroutine handlers looked up by packet type, while driving the spin, free
 * spin, auto spin, bonus and double-up flow. OnPacket and OnQuickPacket fill two queues. Update
 * drains them only while NetworkLock is false, and the handlers clear that lock when they finish.
 * A spin goes from spin to sendSpinPacket, which sends the select request. OnResResultInfo passes
 * the result to the reel manager, and onSpinEnd clears isSpined. Once the achievement manager
 * reports all achievements shown, OnAllAhieveOut calls spinContinue, which picks the next step
 * from the shared state in _espin, bFreeSpin_Count, bonusCnt, isStageClear and isAutoSpin.
 */
using UnityEngine;

using Holoville.HOTween;
using Holoville.HOTween.Core;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;
using static FPDefineSL75;
using SimpleJSON;
using Spine.Unity;
using static MGASClient;


/// <summary>
/// MonoBehaviour for the slot scene; it expects a WOJObjManager on the same GameObject, because
/// Awake fetches it with GetComponent and nearly every method uses it.
/// </summary>
public class WOJManager : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares it; Awake sets it with FindObjectOfType, so it is null
    /// until a scene containing an N_SoundPlayer has awakened this component.
    /// </summary>
    public static N_SoundPlayer sndPlayer = null;

    /// <summary>
    /// Maps a packet's exact runtime type, as returned by GetType, to the coroutine that handles
    /// it; a subclass of a listed type finds no entry.
    /// </summary>
    private Dictionary<System.Type, PacketHandler> handlerTable;

    /// <summary>
    /// Runs once; the null guard matters because Dictionary.Add throws on a duplicate key, so a
    /// second fill would fail at the first Add.
    /// </summary>
    private void InitHandlerTable()
    {
        if (handlerTable != null)
            return;

        handlerTable = new Dictionary<System.Type, PacketHandler>();
        handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT), OnResChangeAccount);
        handlerTable.Add(typeof(MPSC_SL75_START_GAME), OnStartGame);
        handlerTable.Add(typeof(MPSC_SL75_TABLE_INFO), OnResTableInfo);
        handlerTable.Add(typeof(MPSC_SL75_RESULT_INFO), OnResResultInfo);
        handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES), OnCloseInfo);
        handlerTable.Add(typeof(MPSC_BANKRUPT), OnResBankrupt);
        handlerTable.Add(typeof(MPSC_R_STATUS_INFO), OnResRStatusInfo);
        handlerTable.Add(typeof(MPSC_STAGE_CLEAR), OnStageClear);
        handlerTable.Add(typeof(MPBT_MSG), OnSysMsg);
        handlerTable.Add(typeof(MPSC_SL75_EXTRAGAME_RESULT), OnExtraGameResult);
        handlerTable.Add(typeof(MPSC_QUEST_COMPLETE), OnResQuestComplete);
        handlerTable.Add(typeof(MPSC_SL75_DOUBLE_BONUS_RES), OnResDoubleUp);
        handlerTable.Add(typeof(MPSC_SL75_BONUS_INFO), OnResBonusInfo);
        handlerTable.Add(typeof(MPSC_SL75_BONUS_DOUBLE_RES), OnResBonusDoubleUp);
        handlerTable.Add(typeof(MPSC_SEAT_INFO), OnResSeatInfo);
        handlerTable.Add(typeof(MPSC_SEAT_DOWN3), OnResSitDown);
        // Shares OnResSeatInfo with MPSC_SEAT_INFO; that handler never reads the packet body, so
        // the entry only resets the stored seat.
        handlerTable.Add(typeof(MS_SL75_SEAT_DATA), OnResSeatInfo);
        handlerTable.Add(typeof(MPSC_SL_OPTION_INFO), OnUserLevelLimit);
    }

    /// <summary>
    /// When true, Update dispatches nothing from either queue; most handlers set it back to false
    /// as their last step.
    /// </summary>
    private bool networkLock;
    private bool NetworkLock
    {
        get
        {
            return networkLock;
        }
        set
        {
            networkLock = value;
        }
    }
    public WOJObjManager objManager;

    private WWUserManager userInfoManager;

    public N_UITKTextNumUpdater earnMoney;
    public N_UITKTextNumUpdater winchipUpdater;

    public WOJElectronic wojElectronic;
    public WOJTopDisplay wojTopDisplayObj;

    public int CurrentBonusGameResultType = 0;
    public long CurrentBonusGameResultMoney = 0;
    public int CurrentBonusGameResultFreeSpin = 0;

    public Transform background;

    private PanelTopUIMenu scrTopMenu;
    public GameObject nguiTopAnchor;
    private eSLGameStatus gameStatus;
    private int changeAccountNum;
    private uint dwTableActionID;
    private int nSocialIndex;
    public int CurrentDoubleUpType;
    public eDoubleType _eDoubleUpType;
    public eSpin _espin;
    private int sentBetIndex;

    /// <summary>
    /// Starts a HOTween scale of background to a uniform factor; with waitforsecond the coroutine
    /// waits delay plus timeScale seconds, e.g. 0.2 and 0.5 give 0.7 s, so a caller yielding on it
    /// resumes after that span; otherwise it yields for one frame.
    /// </summary>
    public IEnumerator RescaleBackground(float to, float delay, float timeScale, bool waitforsecond = false)
    {
        HotweenAnimation.ScaleTo(background, new Vector3(to, to, to), delay, timeScale, EaseType.EaseInSine);
        if(waitforsecond)
            yield return new WaitForSeconds(delay + timeScale);
        else yield return 0;
    }

    /// <summary>
    /// Caches the user number and the managers here so they are ready before Start and before any
    /// packet handler runs.
    /// </summary>
    void Awake()
    {
        GlobalData.g_iMyUserNo = DataHelper.Instance().Find<UserNo>().userNo;

        objManager = GetComponent<WOJObjManager>();
        userInfoManager = FindObjectOfType<WWUserManager>();
        sndPlayer = FindObjectOfType<N_SoundPlayer>();
    }

    public bool isFristSpinChecked = true;


    /// <summary>
    /// One pay value per symbol, filled by OnResTableInfo from column 2 of the server pay table;
    /// the loop there must not run past these 11 slots.
    /// </summary>
    public uint[] symbolBetArr = new uint[11];
    /// <summary>
    /// Builds the handler table before the first Update can dispatch packets, and wires the
    /// achievement manager's callbacks that resume the spin flow once achievements are shown.
    /// </summary>
    void Start()
    {
        Time.timeScale = 1;

        AudioManager.Instance.SetBGM(3, false);
    
        SceneManager.Instance.SetSceneObject(this.gameObject);

        InitHandlerTable();

        N_AchieveManager.Instance.initAchieveManager();
        N_AchieveManager.Instance.achieveAllOutCallBack = OnAllAhieveOut;
        N_AchieveManager.Instance.unHandleAchieveOutCallBack = OnUnHandleAhieveOut;
        // Keeps the device screen awake during play, since auto and free spins run without
        // touches.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Moves the shared top menu object under this scene's NGUI anchor before initialising it
        // with this GameObject.
        AssignManager.Instance.goPanelTopMenu.transform.parent = nguiTopAnchor.transform;
        scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
        scrTopMenu.Init(this.gameObject);
        isFristSpinChecked = true;

        PopupManager.Instance.ClearLoading();
    }

    #region Packet Receiver
    //============================< Receive Packet >============================
    private IEnumerator OnResChangeAccount(object packet)
    {
        // Applies the packet's values as deltas, not absolute totals: with a total of 5000 and
        // n64DBAccount of -200, the result is 4800.
        MPSC_CHANGE_ACCOUNT pck = packet as MPSC_CHANGE_ACCOUNT;

        GlobalData.userTotalAccount += pck.n64DBAccount;
        GlobalData.userTotalPlayingAccount += pck.n64InplayMoney;

        GlobalData.updateTopMenuMoney();

        // changeAccountNum only numbers these log lines.
        Debug.Log((changeAccountNum++) + " OnResChangeAccount " + pck.n64DBAccount + " " + pck.n64InplayMoney);

        // Releases the lock so Update can dispatch the next queued packet.
        NetworkLock = false;

        yield break;
    }
    #endregion

    /// <summary>
    /// Always assign through this property: the setter copies the count into objManager.freeSpinCnt
    /// so the UI stays in step.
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
    /// Sets the lock to false, which lets Update resume dispatch; SetNetworkLockTrue below blocks
    /// it.
    /// </summary>
    public void SetNetworkLock()
    {
        NetworkLock = false;
    }

    public void SetNetworkLockTrue()
    {
        NetworkLock = true;
    }
    /// <summary>
    /// Bet tab index captured when the game started or when the last normal spin was sent.
    /// </summary>
    public int SentBetIndex
    {
        get
        {
            return sentBetIndex;
        }
    }

    /// <summary>
    /// False from each result packet until OnStageClear or OnStartGame sets it; spinContinue will
    /// not move on to the next spin while it is false.
    /// </summary>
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
    /// Stores the option limits and refreshes which bet entries are locked and the auto spin
    /// labels; the lock is left unchanged.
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
    /// Stores the table action id that every later select request must echo, restores any free spin
    /// count and bet, then marks the stage clear so spinContinue can set the buttons at once.
    /// </summary>
    private IEnumerator OnStartGame(object packet)
    {
        MPSC_SL75_START_GAME pck = packet as MPSC_SL75_START_GAME;
        dwTableActionID = pck.dwTableActionID;
        bFreeSpin_Count = pck.bFreeSpinCnt;
        objManager.setBetChipCurrent(pck.dwBetMoney, 5);
        sentBetIndex = objManager.betTabObjs.SelectedIndex;

        addUserTutoArrow();

        isStageClear = true;

        spinContinue();

        // Shows the jackpot guide; sendSpinPacket hides it when a spin is sent.
        PopupManager.Instance.initJackpotGuide(1, StringPack.STRING_JACKPOT_GUIDE, 0, 0);

        NetworkLock = false;

        yield break;
    }

    /// <summary>
    /// Polls once per frame until a stage clear arrives, then runs spinContinue from the top, so a
    /// bonus found meanwhile still takes priority.
    /// </summary>
    private IEnumerator waitStageClear()
    {
        while(!isStageClear)
        {
            yield return 0;
        }
        spinContinue();
    }

    /// <summary>
    /// The 4 s pause gives the "you have free spins" message time to show before the free spin
    /// starts.
    /// </summary>
    IEnumerator spinInterval()
    {
        yield return new WaitForSeconds(4.0f);

        spin();
    }

    byte _bFreeSpin_Count = 0;
    /// <summary>
    /// Decides what follows a finished round, in this order: start a pending bonus game; wait for a
    /// stage clear; handle a held bankrupt packet; play free spins; then auto spin or hand control
    /// back to the player.
    /// </summary>
    private void spinContinue()
    {
        Debug.Log("spinContinue ");

        objManager.EnableBetBt(false);

        // Checked before the stage clear test so the bonus game starts even while the stage clear
        // is pending; bonusCnt is reset so a later call does not start it again.
        if(bonusCnt > 0)
        {
            objManager.doubleUpBtSprite.SetSprite("wj_bt_doubleup_disable");
            bulletCollectCnt = 0;

            wojTopDisplayObj.StartDisplay(WOJTopDisplay.BONUS_GAMEING_MODE);

            bulletCollectCnt = 0;

            objManager.DisableBtnsForBonusGame();

            bonusCnt = 0;

            StartCoroutine(bonusGameShowInterval());
            return;
        }

        if (isStageClear == false)
        {
            StartCoroutine(waitStageClear());
            return;
        }

        // A bankrupt packet held back by OnPacket is handled here, between rounds, and cleared so
        // it runs only once.
        if (bankrupPck != null)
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

            objManager.setSpinBt(3);

            // First entry into free spin mode: swaps the cabinet animation set to 13 and 15,
            // announces the count and spins after spinInterval.
            if ((int)_espin != (int)eSpin.FreeSpin)
            {
                _espin = eSpin.FreeSpin;

                wojElectronic.HideAllPartsAni();
                wojElectronic.initRotation(13, 15);
                objManager.showYouHaveFreeSpin(bFreeSpin_Count);
                StartCoroutine(spinInterval());
            }
            else if (freeSpinGet > 0)
            {
                objManager.showYouHaveFreeSpin(freeSpinGet);
                wojElectronic.HideAllPartsAni();
                wojElectronic.initRotation(13, 15);
                StartCoroutine(spinInterval());
                freeSpinGet = 0;
            }
            else
            {
                spin();
            }
        }
        else
        {
            // Leaving free spin mode resets isFristSpinChecked, so the next normal spin shows
            // SPIN_MODE instead of the last win.
            if ((int)_espin != (int)eSpin.Normal)
            {
                _espin = eSpin.Normal;

                wojElectronic.HideAllPartsAni();
                isFristSpinChecked = true;
                wojElectronic.initRotation(12, 14);
            }

            objManager.setSpinBt(0);
            // The count drops before the spin, and auto play turns off after it: with 1 left, it
            // goes to 0, the spin is sent, and setAutoSpin(false) makes it the last.
            if (isAutoSpin == true)
            {
                nowAutoSpinCnt--;
                spin();

                if (nowAutoSpinCnt <= 0)
                {
                    setAutoSpin(false);
                }
            }
            else
            {
                objManager.EnableBetBt(true);
            }
        }
    }

    public SkeletonAnimation btnAutoSpin;
    public tk2dSprite btnAutoSpinSprite;

    private int _nowAutoSpinCnt = 0;

    /// <summary>
    /// Opens the count list only when auto play is off and the list is hidden; any other press
    /// calls setAutoSpin(false).
    /// </summary>
    public void showAutoSpinList()
    {
        sndPlayer.playSound(AudioMap.EFF_SETTING_P);
        if (isAutoSpin == false && objManager.autoSpinList.activeSelf == false)
        {
            objManager.autoSpinList.SetActive(true);
        }
        else
        {
            setAutoSpin(false);
        }
    }

    /// <summary>
    /// Reads the index from the item name, so "autoSpin3" selects autoSpinCnts[3]; int.Parse throws
    /// if the rest of the name is not an integer.
    /// </summary>
    public void selectAutoSpin(tk2dUIItem p_item)
    {
        sndPlayer.playSound(AudioMap.EFF_SETTING_P);
        int autoIndex = int.Parse(p_item.name.Replace("autoSpin", string.Empty));
        setAutoSpin(true, objManager.autoSpinCnts[autoIndex]);
        objManager.autoSpinList.SetActive(false);
    }


    /// <summary>
    /// Turning auto play on shows the counter and disables bet and double-up. If the machine is
    /// idle (status End) and no free spins remain, it spins at once; otherwise spinContinue takes
    /// over after the current round.
    /// </summary>
    private void setAutoSpin(bool p_isAuto, int p_autoSpinCnt = 0)
    {
        if (p_isAuto)
        {
            isAutoSpin = true;
            btnAutoSpinSprite.SetSprite("wj_bt_auto_1");

            nowAutoSpinCnt = p_autoSpinCnt;

            autoSpinCntTxt.gameObject.SetActive(true);

            objManager.doubleUpBtSprite.SetSprite("wj_bt_doubleup_disable");

            objManager.EnableBetBt(false);

            // Example: choosing 10 while idle sends one spin and leaves 9 on the counter.
            if(gameStatus == eSLGameStatus.End && bFreeSpin_Count == 0)
            {
                nowAutoSpinCnt--;
                spin();
                if (nowAutoSpinCnt <= 0)
                {
                    setAutoSpin(false);
                }
            }
        }
        else
        {
            btnAutoSpinSprite.SetSprite("wj_bt_auto");

            autoSpinCntTxt.gameObject.SetActive(false);

            isAutoSpin = false;
        }
    }

    public void autoSpinOff()
    {
        setAutoSpin(false);
    }

    public tk2dTextMesh autoSpinCntTxt;
    public WOJRillManager rillManager;

    /// <summary>
    /// The setter also writes the on-screen counter, so every change to the count is shown.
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
    /// Clears the shown win to 0 and marks the status as Spin before the request coroutine starts;
    /// sendSpinPacket may still abort for lack of money.
    /// </summary>
    public void spin()
    {
        objManager.doubleUpBtSprite.SetSprite("wj_bt_doubleup_disable");

        winchipUpdater.setLabelLongWithOrigin(0);

        gameStatus = eSLGameStatus.Spin;
        StartCoroutine(sendSpinPacket());
    }

    GameObject spinTimeMsgToast;
    /// <summary>
    /// The slow-network toast comes from PopupManager, so it is destroyed here explicitly when the
    /// scene object goes away.
    /// </summary>
    void OnDestroy()
    {
        if (spinTimeMsgToast != null)
        {
            Destroy(spinTimeMsgToast);
        }
    }

    /// <summary>
    /// If no result arrives within 10 s of a spin request, shows a toast telling the player to
    /// check the network.
    /// </summary>
    private IEnumerator spinTimeCheck()
    {
        if (spinTimeMsgToast != null)
        {
            Destroy(spinTimeMsgToast);
        }
        yield return new WaitForSeconds(10f);
        spinTimeMsgToast = PopupManager.Instance.showToastMsg(StringPack.STRING_CHECK_NET_CONDITION, 10000, 1000);
    }

    /// <summary>
    /// Started by name because StopCoroutine with a string can only stop coroutines started by that
    /// same name.
    /// </summary>
    private void startSpinTimeToast()
    {
        stopSpinTimeToast();
        StartCoroutine("spinTimeCheck");
    }

    /// <summary>
    /// Cancels the pending 10 s timer and asks a toast already on screen to fade out at once;
    /// DontRequireReceiver avoids an error when it has no setFadeTime method.
    /// </summary>
    private void stopSpinTimeToast()
    {
        StopCoroutine("spinTimeCheck");
        if (spinTimeMsgToast != null)
        {
            spinTimeMsgToast.SendMessage("setFadeTime", 0, SendMessageOptions.DontRequireReceiver);
        }
    }
    /// <summary>
    /// Free spins count as automatic too, since they run without clicks.
    /// </summary>
    public bool IsAutoSpin { get { return isAutoSpin || _espin == eSpin.FreeSpin; } }

    /// <summary>
    /// True from sending a select request until onSpinEnd; while set, sendSpinPacket sends nothing.
    /// </summary>
    bool isSpined = false;
    public long LastWinMoney;
    bool isAutoSpin = false;
    byte bFreeSpinedCount = 0;
    public bool enableStopBtn = false;
    public bool enableSkipBtn = false;
    public WOJDoubleUp doubleUpObj;
    public WOJBonusGame bonusGameObj;
    private object paymentPacket;
    private long[] n64BetChip;
    /// <summary>
    /// Builds and sends one select request. A normal spin is charged up front, and the whole total
    /// bet must fit in the game money or the spin is aborted and the controls are reset. A free
    /// spin costs nothing and only counts toward the free spin summary.
    /// </summary>
    public IEnumerator sendSpinPacket()
    {
        if(N_GData.instance.isGameQuiting)
        {
            yield break;
        }
        if(isSpined == true)
        {
            yield break;
        }

        isStopDisplay = false;

        MPCS_SL75_SELECT_REQ selectResPck = new MPCS_SL75_SELECT_REQ();
        selectResPck.HWord = FPPacketSL75.HPD_SL75;
        selectResPck.LWord = FPPacketSL75.MPCS_SL75_SELECT_REQ_TAG;

        startSpinTimeToast();
        PopupManager.Instance.hideJackpotGuide();
        long tempGameMoney = GlobalData.g_lGameMoney;

        switch (_espin)
        {
            case eSpin.Normal:
                deleteTutoArrow();
                objManager.setSpinBt(1);
                sentBetIndex = objManager.betTabObjs.SelectedIndex;

                selectResPck.dwBetMoney = (uint)objManager.getBetChip();
                lastBetMoney = objManager.getBetChip();
                selectResPck.bActionType = (byte)ME_SL7_SELECT_TYPE.ME_SL_SELECT_NORMAL;

                // Total cost is chip times selected lines: money 1000, chip 50 and 25 lines give
                // 1250 and a remainder of -250, so the spin aborts.
                tempGameMoney -= objManager.getBetChip() * objManager.getSelectedLine();

                if (tempGameMoney < 0)
                {
                    Debug.LogWarning("Error not Money " + tempGameMoney);
                    stopSpinTimeToast();
                    // The store popup appears only when a bet tab other than the first was used
                    // and the money is greater than the first chip times the line count.
                    if (sentBetIndex != 0 && GlobalData.g_lGameMoney > n64BetChip[0] * objManager.getSelectedLine())
                    {
                        PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_STORE_GETCHIP, PopupManager.Instance.ShowStore, false);
                    }
                    gameStatus = eSLGameStatus.End;
                    nowAutoSpinCnt = 0;
                    objManager.setSpinBt(0);
                    objManager.EnableBetBt(true);
                    isAutoSpin = false;

                    yield break;
                }

                sndPlayer.playBGM(0);

                // Points and the level gauge grow by the full total bet of each normal spin.
                GlobalData.g_lFPPoint += (objManager.getBetChip() * objManager.getSelectedLine());
                AssignManager.Instance.gameLVTopUI.gamePoint += objManager.getBetChip() * objManager.getSelectedLine();

                scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();

                // The first spin after entering normal mode shows SPIN_MODE; later ones replay the
                // previous win plus jackpot if that sum was above zero.
                if (isFristSpinChecked == true)
                {
                    wojTopDisplayObj.StartDisplay(WOJTopDisplay.SPIN_MODE);
                }
                else if (resultGainMoney + gainJackpotMoney > 0)
                {
                    wojTopDisplayObj.StartDisplay(WOJTopDisplay.SHOW_END_WIN_MONEY2, LastWinMoney + gainJackpotMoney);
                }

                // The bet is deducted locally before the request is sent.
                GlobalData.SetUserGameMoney(tempGameMoney);
                break;
            case eSpin.FreeSpin:
                sndPlayer.playBGM(12);

                bFreeSpinedCount++;
                objManager.setSpinBt(3);

                wojTopDisplayObj.StartDisplay(WOJTopDisplay.FREE_SPIN, totalFreeSpinMoney);

                selectResPck.dwBetMoney = (uint)objManager.getBetChip();
                lastBetMoney = objManager.getBetChip();
                selectResPck.bActionType = (byte)ME_SL7_SELECT_TYPE.ME_SL_SELECT_FREESPIN;
                break;
        }

        objManager.betBtSprite.SetSprite("wj_bt_bet_disable");

        rillManager.startRoll();

        isFristSpinChecked = false;

        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(GlobalData.g_lTotAccount, 0.5f);

        // Echoes the action id from the last START_GAME or RESULT_INFO packet.
        selectResPck.dwTableActionID = dwTableActionID;
        selectResPck.wKeyIndex = 0;
        selectResPck.bRelay = 0;
        selectResPck.bPacketType = 0;

        NetworkManager.SendPacketToGame(selectResPck);
        // Set only after the send, so the early exits above leave it false and the next spin is
        // not blocked.
        isSpined = true;
        yield return 0;
    }

    /// <summary>
    /// Acts according to the spin button's current animation. In spin_idle it starts a normal spin
    /// unless auto or free spin is active. In skip_idle and freespin_idle the first press stops the
    /// reels and the next one skips; only skip_idle also switches the button to its skip state.
    /// </summary>
    public void spinClick()
    {
        if (objManager.spinBtn.AnimationName == "spin_idle")
        {
            if (isAutoSpin == true)
                return;

            if ((int)_espin != (int)eSpin.Normal)
                return;

            deleteTutoArrow();
            objManager.EnableBetBt(false);
            spin();
        }
        else if (objManager.spinBtn.AnimationName == "skip_idle")
        {
            if (enableStopBtn == true)
            {
                enableStopBtn = false;
                objManager.setSpinBt(WOJObjManager.SPIN_BTN_STATE_SKIP);
                rillManager.rillStop();
            }
            else if (enableSkipBtn == true)
            {
                enableSkipBtn = false;
                objManager.setSpinBt(WOJObjManager.SPIN_BTN_STATE_SKIP);
                rillManager.skip();
            }
        }
        else if (objManager.spinBtn.AnimationName == "skip_disable")
        {
            return;
        }
        else if (objManager.spinBtn.AnimationName == "freespin_idle")
        {
            if (enableStopBtn == true)
            {
                enableStopBtn = false;
                rillManager.rillStop();
            }
            else if (enableSkipBtn == true)
            {
                enableSkipBtn = false;
                rillManager.skip();
            }
        }
    }

    /// <summary>
    /// Registers the finished quest, lets the quest manager show it, and releases the lock.
    /// </summary>
    private IEnumerator OnResQuestComplete(object packet)
    {
        MPSC_QUEST_COMPLETE pck = packet as MPSC_QUEST_COMPLETE;

        Debug.Log("Quest Complete Packet : " + pck.wQuestInx);
        QuestManager.Instance.RegisterCompleteQuest(pck.wQuestInx);

        QuestManager.Instance.CheckShowCompleteQuest();

        NetworkLock = false;

        yield break;
    }

    /// <summary>
    /// Shows the double-up outcome on the win counter; a loss (0) also clears resultGainMoney, so
    /// the next spin does not replay the old win.
    /// </summary>
    public void onDoubleUpClose(long p_result)
    {
        objManager.doubleUpBtSprite.SetSprite("wj_bt_doubleup_disable");

        winchipUpdater.setLabelLongWithOrigin(p_result);

        Debug.Log("onDoubleUpClose : " + p_result + " " + resultGainMoney);
        if (p_result == 0)
        {
            if(resultGainMoney > 0)
            {
                resultGainMoney = 0;
            }
        }
    }

    /// <summary>
    /// Passes the normal double-up result to doubleUpObj and releases the lock.
    /// </summary>
    private IEnumerator OnResDoubleUp(object packet)
    {
        MPSC_SL75_DOUBLE_BONUS_RES pck = packet as MPSC_SL75_DOUBLE_BONUS_RES;
        Debug.Log("OnResDoubleUp  : " + pck.bResult);
        doubleUpObj.setNormalResult(pck);

        NetworkLock = false;

        yield break;
    }

    /// <summary>
    /// Same as OnResDoubleUp, for a double-up taken on bonus winnings.
    /// </summary>
    private IEnumerator OnResBonusDoubleUp(object packet)
    {
        MPSC_SL75_BONUS_DOUBLE_RES pck = packet as MPSC_SL75_BONUS_DOUBLE_RES;
        Debug.Log("OnResBonusDoubleUp  : " + pck.bResult);
        doubleUpObj.setBonusDoubleupResult(pck);

        NetworkLock = false;

        yield break;
    }

    /// <summary>
    /// Hands the result to the bonus game and sets the lock to true, so queued packets wait until a
    /// later call such as bonusGameResultClose or SetNetworkLock clears it.
    /// </summary>
    private IEnumerator OnResBonusInfo(object packet)
    {
        MPSC_SL75_BONUS_INFO pck = packet as MPSC_SL75_BONUS_INFO;

        bonusGameObj.setResult(pck);

        NetworkLock = true;

        yield break;
    }
    #region PacketQueue
    /// <summary>
    /// Normal packet queue, filled by OnPacket and drained by Update; every access locks on the
    /// queue object.
    /// </summary>
    private Queue<object> packetQueue = new Queue<object>(64);

    /// <summary>
    /// Dispatches at most one packet from the queue it is given, whatever the state of NetworkLock;
    /// a packet with no handler is dropped.
    /// </summary>
    public void popPacketQueue(Queue<object> packetQueue)
    {
        lock (packetQueue)
        {
            object pck = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;
			
            if (pck != null)
            {
                System.Type pckType = pck.GetType();

                if (handlerTable.ContainsKey(pckType))
                {
                    StartCoroutine(handlerTable[pckType](pck));
                }
                return;
            }             
        }   
    }
	/// <summary>
	/// Starts the handler at once, skipping both queues and the lock; types with no handler are
	/// ignored.
	/// </summary>
	public void callOnePacketHandle(object p_packet)
	{
		System.Type pckType = p_packet.GetType();
		
		if( handlerTable.ContainsKey( pckType ) )
		{
			StartCoroutine( handlerTable[ pckType ]( p_packet ) );
		}
	}
    #endregion

    /// <summary>
    /// After 1.333 s clears the paylines and marks, waits 0.5 s, then requests bonus info and opens
    /// the bonus game; the reply goes to OnResBonusInfo.
    /// </summary>
    private IEnumerator bonusGameShowInterval()
    {
        yield return new WaitForSeconds(1 + 0.333f);
        rillManager.stopPayLineInterval();

        rillManager.hideAllPayline();
        rillManager.hideAllMark();

        yield return new WaitForSeconds(0.5f);
        MPCS_EMPTY reqBonusGame = new MPCS_EMPTY();
        reqBonusGame.HWord = FPPacketSL75.HPD_SL75;
        reqBonusGame.LWord = FPPacketSL75.MPCS_SL75_BONUS_INFO_REQ_TAG;
        NetworkManager.SendPacketToGame(reqBonusGame);

        rillManager.showBonusMarks();

        bonusGameObj.gameObject.SetActive(true);
    }

    /// <summary>
    /// Routes each incoming packet. Achievement info and extra game results go to the achievement
    /// manager instead of the queue. A bankrupt packet is held, replacing any earlier one, until
    /// spinContinue handles it. All others are queued.
    /// </summary>
    public void OnPacket(object pck)
    {
        System.Type pckType = pck.GetType();

        Debug.Log("OnPacket ####### " + pckType.ToString());

        if (typeof(MPSC_ACHIEVE_INFO) == pckType)
        {
            N_AchieveManager.Instance.addAchieve(pck);
        }
        else if (typeof(MPSC_SL75_EXTRAGAME_RESULT) == pckType)
        {
            N_AchieveManager.Instance.addAchieve(pck);
        }
        else if (typeof(MPSC_BANKRUPT) == pckType)
        {
            bankrupPck = pck;
        }
        else
        {
			lock(packetQueue)
			{
				packetQueue.Enqueue(pck);
			}
        }
    }
	
	/// <summary>
	/// Quick packets get their own queue, which Update drains before the normal one.
	/// </summary>
	public void OnQuickPacket(object pck)
	{
		lock(quickPacketQueue)
		{
			quickPacketQueue.Enqueue(pck);
		}
	}
    private Queue<object> quickPacketQueue = new Queue<object>(64);
    private Queue<object> achieveQueue = new Queue<object>(64);

    #region Update
    /// <summary>
    /// Pumps the network every frame, then, if unlocked, dispatches one packet: a quick one if any
    /// is waiting, else one normal packet. Handlers are started as coroutines, so each frame starts
    /// at most one.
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
                object pck = quickPacketQueue.Count > 0 ? quickPacketQueue.Dequeue() : null;

                if (pck != null)
                {
                    System.Type pckType = pck.GetType();

                    if (handlerTable.ContainsKey(pckType))
                    {
                        Debug.Log("Quick Packet Queue Deque! " + pckType.Name);
                        StartCoroutine(handlerTable[pckType](pck));
                    }
                    // Returning here makes normal packets wait until the quick queue is empty.
                    return;
                }
            }

            lock (packetQueue)
            {
                object pck = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;
                if(pck == null)
                    return;

                System.Type pckType = pck.GetType();

                if (handlerTable.ContainsKey(pckType))
                {
                    Debug.Log("Packet Queue Deque! " + pckType.Name);
                    StartCoroutine(handlerTable[pckType](pck));
                }
                else
                {
                    // Unknown normal packets are logged and dropped.
                    Debug.Log("Received Game Packet, but Not handled. " + pck.GetType().Name);
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Plays the coin effect for a positive win; outside normal mode it also adds the win to the
    /// free spin total and shows it.
    /// </summary>
    public void showCointEffect(long p_gainMoney)
    {
        if (p_gainMoney <= 0)
            return;

        CPopupManager.Instance.showEarnMoneyCoinEff(p_gainMoney, 0, objManager.getTotalBet());
        
        if ((int)_espin != (int)eSpin.Normal)
        {
            if (p_gainMoney > 0)
            {
                totalFreeSpinMoney += p_gainMoney;
                wojTopDisplayObj.StartDisplay(WOJTopDisplay.SHOW_WIN_MONEY, p_gainMoney);
            }
        }
    }

    // Money Effect..
    IEnumerator MoneyEffect(long earn)
    {
        PassCoin coin = new PassCoin();
        coin.lEarn = earn;
        coin.lTotalBet = objManager.n64BetChip[sentBetIndex] * 30;
        scrTopMenu.CoinAnimation(coin, new Vector3(110, -75, 0));

        earnMoney.gameObject.SetActive(true);

        earnMoney.longValue = 0;
        earnMoney.originalValue = 0;
        earnMoney.setLabelLongTextTween(earn, 0, 0.7f);

        GlobalData.userTotalPlayingAccount += earn;

        yield return new WaitForSeconds(1.00f);
        GlobalData.updateTopMenuMoney();

        yield return new WaitForSeconds(1.5f);
        earnMoney.gameObject.SetActive(false);     
        yield return new WaitForSeconds(1.3f);
    }

    /// <summary>
    /// Only resets the stored seat to 0 and leaves the lock unchanged.
    /// </summary>
    private IEnumerator OnResSeatInfo(object packet)
    {
        MPSC_SEAT_INFO pck = packet as MPSC_SEAT_INFO;

        GlobalData.g_bMySeat = 0;
		
        yield break;
    }

    /// <summary>
    /// Adds the seated player's info at the seat index given by the packet.
    /// </summary>
    private IEnumerator OnResSitDown(object packet)
    {
        MPSC_SEAT_DOWN3 pck = packet as MPSC_SEAT_DOWN3;

        userInfoManager.addUserInfo(pck.cSeat, pck.rSeatData, true);

        yield break;
    }

    /// <summary>
    /// Handles only emoticon messages and ignores every other message type.
    /// </summary>
    private IEnumerator OnSysMsg(object packet)
    {
        MPBT_MSG pck = packet as MPBT_MSG;

        if(pck.bType == (byte)ME_MSG_TYPE.ME_MSG_TYPE_EMOTICON)
        {
            Debug.Log("Dana Emoticon ________________________________________ : " + pck.pMsg);

            //이모티콘 영역에서 이모티콘 보냈을 경우 이모티콘 비출력 2013-09-17
            if ((objManager.bottomUIObj.localPosition.x == objManager.firstBottomUIPos.x) && (objManager.bottomUIObj.localPosition.y == objManager.firstBottomUIPos.y) && (objManager.bottomUIObj.localPosition.z == objManager.firstBottomUIPos.z))
            {
                userInfoManager.showEmoticon(pck.cSeat, pck.pMsg);
            }
        }

        yield break;
    }

    public void OnClickEmoticon()
    {
        sndPlayer.playSound(AudioMap.EFF_SETTING_P);
        PopupManager.Instance.ShowEmoticon();
    }

    /// <summary>
    /// Sets the account to the server total and the playing account to zero. It stores the bet
    /// chips that sendSpinPacket uses for its money check, copies the pay table and sets the status
    /// to End so auto spin can start.
    /// </summary>
    private IEnumerator OnResTableInfo(object packet)
    {
        MPSC_SL75_TABLE_INFO pck = packet as MPSC_SL75_TABLE_INFO;

        GlobalData.userTotalAccount = pck.n64DBAccount;
        GlobalData.userTotalPlayingAccount = 0;
        n64BetChip = pck.n64BetChip;
        objManager.setBetChips(pck.n64BetChip);

        MS_SL75_PAYTALBE pt = pck.rPayTable;
        // Copies column 2 of each pay table row, up to the enum's count, into symbolBetArr.
        for(uint i = 0; i < (byte)ME_SL75_SYMBOL_INFO.SL75_PAYTABLE_COUNT; i++)
        {
            symbolBetArr[i] = pt.dwPayTable[i, 2];
            Debug.Log("symbole bet info : " + symbolBetArr[i]);
        }

        AndroidManager.Instance.sendBuyPacket();

        gameStatus = eSLGameStatus.End;

        wojElectronic.initBetInfo(symbolBetArr);

        NetworkLock = false;

        yield break;
    }

    /// <summary>
    /// Jackpot money read from the achievement manager when the last result arrived.
    /// </summary>
    private long gainJackpotMoney = 0;
    public bool isStopDisplay;
    private object bankrupPck;
    public long CurrentJackpotMoney;
    private long earnBonusMoney;
    public int bonusCnt = 0;
    public int bulletCollectCnt = 0;
    public byte[] bulletCollectedCount;

    /// <summary>
    /// Win of the last result packet, cleared by a lost double-up or when a bonus game closes.
    /// </summary>
    private long resultGainMoney = 0;
    private byte bWinningMode = 0;

    public long lastBetMoney = 0;
    /// <summary>
    /// Free spins granted by a bonus extra game, announced once by spinContinue.
    /// </summary>
    private int freeSpinGet = 0;

    /// <summary>
    /// Applies one spin result. It counts results for the level UI, stores the bonus count, win,
    /// free spins and next action id, and clears isStageClear until the stage clear arrives. Normal
    /// and free spin results go to the reels.
    /// </summary>
    private IEnumerator OnResResultInfo(object packet)
    {
        stopSpinTimeToast();

        AssignManager.Instance.gameLVTopUI.gameResultCnt++;

        // With gameResultShowCnt of 5, every fifth result plays the animation and the counter
        // restarts at 0.
        if(AssignManager.Instance.gameLVTopUI.gameResultCnt >= AssignManager.Instance.gameLVTopUI.gameResultShowCnt)
        {
            AssignManager.Instance.gameLVTopUI.showAni();
			AssignManager.Instance.gameLVTopUI.gameResultCnt = 0;
        }

        freeSpinGet = 0;
		
        MPSC_SL75_RESULT_INFO pck = packet as MPSC_SL75_RESULT_INFO;
        bonusCnt = pck.bBonus;

        resultGainMoney = pck.n64GainMoney;
        // LastWinMoney changes only when win plus jackpot is above zero, so it keeps the last
        // nonzero win for sendSpinPacket's display.
        if ((resultGainMoney + N_AchieveManager.Instance.getJackpotMoney()) > 0)
        {
            LastWinMoney = resultGainMoney;
        }

        isStageClear = false;

        bFreeSpin_Count = pck.bFreeSpin_Count;
        dwTableActionID = pck.dwTableActionID;

        Debug.Log("bFreeSpin_Count " + bFreeSpin_Count);
        Debug.Log("bonusCnt " + bonusCnt);
        Debug.Log("bSpinMode " + pck.bSpinMode);
        Debug.Log("resultGainMoney " + resultGainMoney);

        gainJackpotMoney = N_AchieveManager.Instance.getJackpotMoney();

        if(pck.bSpinMode == (byte)E_SL75_PlayType.SL75_PlayType_FreeSpin)
        {
            totalFreeSpinMoney += N_AchieveManager.Instance.getJackpotMoney();
        }

        if(pck.bSpinMode == (byte)E_SL75_PlayType.SL75_PlayType_Normal || pck.bSpinMode == (byte)E_SL75_PlayType.SL75_PlayType_FreeSpin)
        {
            rillManager.setResult(pck);
        }

        // A free-spin-complete result while not in free spin mode, with spins still pending,
        // starts the free spin sequence here directly.
        if(pck.bSpinMode == (byte)E_SL75_PlayType.SL75_PlayType_FreeSpin_Complete)
        {
			if ((int)_espin != (int)eSpin.FreeSpin && bFreeSpin_Count > 0)
            {
                spinContinue();
            }
        }

        NetworkLock = false;

        yield break;
    }

    /// <summary>
    /// Acts only when the button shows its enabled sprite. The current win is taken off the playing
    /// account because it is now at stake, and the normal UI is hidden for the double-up screen.
    /// </summary>
    public void onClickDoubleUp()
    {
        if ((int)objManager.doubleUpBtSprite.spriteId != objManager.doubleUpBtSprite.GetSpriteIdByName("wj_bt_doubleup"))
        {
            return;
        }

        isStopDisplay = true;
        wojTopDisplayObj.StartDisplay(WOJTopDisplay.END_GAME_MODE);

        GlobalData.userTotalPlayingAccount -= winchipUpdater.originalValue;
        GlobalData.updateTopMenuMoney();
        CurrentDoubleUpType = 0;
        doubleUpObj.enabled = false;

        objManager.NAllUIHide(false);
    }

    /// <summary>
    /// After 4 s, places the double-up bottom panel 1200 units right of its first position, then
    /// slides it 1200 units back over 1.3 s, so it ends at the first x.
    /// </summary>
    private IEnumerator onMoveEvent()
    {
        yield return new WaitForSeconds(4);
        doubleUpObj.doubleupBottomObj.localPosition = new Vector3(objManager.bottomDoubleupFirstPos.x + 1200, objManager.bottomDoubleupFirstPos.y, objManager.bottomDoubleupFirstPos.z);
        HotweenAnimation.MoveTo(doubleUpObj.doubleupBottomObj, new Vector3(doubleUpObj.doubleupBottomObj.localPosition.x - 1200, doubleUpObj.doubleupBottomObj.localPosition.y, doubleUpObj.doubleupBottomObj.localPosition.z), 0f, 1.3f, EaseType.EaseInStrong);
    }

    /// <summary>
    /// Marks the spin as finished. If no "timebonus" preference is stored it queues a time bonus
    /// request; the parameter builder returns false and skips the request when there is no user
    /// number or login token. Then it updates the gauges, clears isSpined, restores the normal spin
    /// button and passes the total bet to the achievement manager.
    /// </summary>
    public void onSpinEnd()
    {
        if(PlayerPrefs.HasKey("timebonus") == false)
        {
            AndroidManager.Instance.mgasclient.Enq(MGASElement.Create().SetController("/TimeBonus").SetParam(new MGASSetParam((MGASElement el) =>
            {
                if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
                    return false;

                el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken).AddURiParam(0);
                return true;
            })).SetCallback(ApiTimeBonusCallback));
        }

        AssignManager.Instance.gameLVTopUI.updateGage();
        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();

        isSpined = false;

        if ((int)_espin != (int)eSpin.FreeSpin)
            objManager.setSpinBt(1);

        N_AchieveManager.Instance.totalBet = objManager.getTotalBet();
        // Popping achievements leads on to OnAllAhieveOut, registered in Start as the manager's
        // all-out callback.
        N_AchieveManager.Instance.popNextAchieve();
    }

    /// <summary>
    /// Parses the JSON reply and reads Result.PROC_STAT; only "00" registers a time bonus, and the
    /// other listed codes do nothing.
    /// </summary>
    private void ApiTimeBonusCallback(MGASClient.RESULT result, string text)
    {
        if (result == MGASClient.RESULT.SUCCESS)
        {
            var strReceivedData = text;

            Debug.Log(string.Format("CBApiTimeBonusCollect => {0}", strReceivedData));

            var rootNode = JSON.Parse(strReceivedData);

            if (rootNode == null)
                return;

            Debug.Log("WWManager::ReceiveApi Node:" + rootNode.ToString());

            string resultCode = rootNode["Result"]["PROC_STAT"].Value;

            switch (resultCode)
            {
                case "00":
                    // Checked again because the preference may have been stored while the request
                    // was pending.
                    if (PlayerPrefs.HasKey("timebonus") == true)
                        return;

                    int n64BonusCoin = rootNode["List"]["BONUS_TYPE"].AsInt;
                    int timeRemainSecond = rootNode["List"]["REMAIN_SECOND"].AsInt;

                    GameManager.Instance.RegisterTimeBonus(n64BonusCoin, timeRemainSecond);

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
    /// Records the local and server totals for the lobby's money update, leaves for the lobby and
    /// stops every coroutine on this behaviour, this one included; the lock is left as it is.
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
    /// Shows the bankrupt and offer popups and keeps dispatch blocked for 2 s before releasing it.
    /// </summary>
    private IEnumerator OnResBankrupt(object packet)
    {
        MPSC_BANKRUPT pck = packet as MPSC_BANKRUPT;

        Debug.Log("OnResBankrupt dwBankruptSeatMark:" + pck.dwBankruptSeatMark);
        PopupManager.Instance.ShowBankup();
        PopupManager.Instance.ShowOffer(); 
        yield return new WaitForSeconds(2);
        NetworkLock = false;

        yield break;
    }

    /// <summary>
    /// Only a jackpot status updates the top menu and cabinet display, but the lock is released for
    /// every status type.
    /// </summary>
    private IEnumerator OnResRStatusInfo(object packet)
    {
        MPSC_R_STATUS_INFO pck = packet as MPSC_R_STATUS_INFO;

        if (pck.bType == (byte)Bet_R_Define.R_STATUS_JACKPOT)
        {
            AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().OnJackpotRenew(pck.n64Data);
            CurrentJackpotMoney = pck.n64Data;
            wojElectronic.UpdateJackpotMoney(CurrentJackpotMoney);
        }
        NetworkLock = false;

        yield break;
    }

    /// <summary>
    /// Lets waitStageClear, or the next spinContinue, go on; the lock is left unchanged.
    /// </summary>
    private IEnumerator OnStageClear(object packet)
    {
        isStageClear = true;
        yield break;
    }

    /// <summary>
    /// Stores the packet for OnAllAhieveOut. A bonus result records granted free spins and money
    /// and closes the bonus result. A free spin result shows the summary of spins played and resets
    /// the count. The free spin branch keeps the lock until freeSpinResultClose.
    /// </summary>
    private IEnumerator OnExtraGameResult(object packet)
    {
        MPSC_SL75_EXTRAGAME_RESULT pck = packet as MPSC_SL75_EXTRAGAME_RESULT;
        pckExtra = pck;
        Debug.Log("OnExtraGameResult : " + (ME_SL75_ACTION_TYPE)pck.bType + " " + pck.n64TotalEarnMoney + " " + pck.bEarnFreeSpin);
        if ((E_SL75_FreeSpinType)pck.bType == E_SL75_FreeSpinType.SL75_FreeSpinType_Bonus)
        {
            freeSpinGet = pck.bEarnFreeSpin;

            earnBonusMoney = pck.n64TotalEarnMoney;

            bonusGameResultClose();
        }
        else if ((E_SL75_FreeSpinType)pck.bType == E_SL75_FreeSpinType.SL75_FreeSpinType_FreeSpin)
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
	
	/// <summary>
	/// Releases the lock. Once per scene (isLockCheck) it checks the level needed for this game
	/// type. A player below it gets a popup that returns to the lobby, and achievements are not
	/// popped.
	/// </summary>
	public void freeSpinResultClose()
	{
		NetworkLock = false;
		
		if( isLockCheck == false )
		{
			foreach(JSONNode jNode in N_GData.instance.gameOpenConditionByUserLv)
			{
				if(jNode["gameType"].AsInt == LobbyManager.Instance.bGameType)
				{
					if(GlobalData.g_bLevel < jNode["usrLv"].AsInt)
					{
						msgPop = PopupManager.Instance.CreatePopup_Ok(string.Format(StringPack.STRING_EVENT_OUT_MSG, jNode["usrLv"].Value), onEventOutMsgClose);

						return;
					}
					else
					{
						// Only the first entry matching the game type is checked.
						break;
					}
				}
			}
			
			isLockCheck = true;
		}

		N_AchieveManager.Instance.popNextAchieve();
	}
	
    private MPSC_SL75_EXTRAGAME_RESULT pckExtra = null;
    /// <summary>
    /// Releases the lock, continues the achievement queue and plays the coin effect when the bonus
    /// paid anything.
    /// </summary>
    public void bonusGameResultClose()
    {
        NetworkLock = false;
        disableSpinContinueWhenAchieveQueue = true;
        N_AchieveManager.Instance.popNextAchieve();

        if (earnBonusMoney > 0)
        {
            sndPlayer.playSound(AudioMap.EFF_SETTING_P);
            showCointEffect(earnBonusMoney);
        }
    }

    GameObject msgPop;
    private bool isLockCheck;

    /// <summary>
    /// Closes the level popup, returns to the lobby and stops this behaviour's coroutines.
    /// </summary>
    public void onEventOutMsgClose()
    {
        Destroy(msgPop);
        NetworkManager.instance.OnGotoCasinoLobby();
		StopAllCoroutines();
    }

    /// <summary>
    /// Re-enables the controls and clears resultGainMoney so OnAllAhieveOut does not show the spin
    /// win again, then continues the achievement queue.
    /// </summary>
    public void OnCloseBonusGame(bool p_isBonusSuccess)
    {
        Debug.Log("OnCloseBonusGame !!! ");
        objManager.EnableBtnsForBonusGame();

        resultGainMoney = 0;
        wojTopDisplayObj.StartDisplay(WOJTopDisplay.SPIN_MODE);

        N_AchieveManager.Instance.popNextAchieve();
    }

    private bool disableSpinContinueWhenAchieveQueue = false;
    private bool _isStageClear = false;
    public MPSC_SL_OPTION_INFO slotOptionInfo = null;
    public GameObject tutoBetArrowObj;
    public long totalFreeSpinMoney;

    /// <summary>
    /// Shows the bet arrow only to a player with zero game points, once per process because the
    /// flag is static, and only while the arrow object still exists.
    /// </summary>
    public void addUserTutoArrow()
    {
        if (AssignManager.Instance.gameLVTopUI.gamePoint > 0)
            return;

        if (isTutorialActived == true)
            return;

        if (tutoBetArrowObj == null)
            return;

        isTutorialActived = true;

        tutoBetArrowObj.SetActive(true);
    }

    public static bool isTutorialActived = false;

    /// <summary>
    /// Destroys the arrow for good and nulls the reference, so addUserTutoArrow returns early from
    /// then on.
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
    /// Called when the achievement queue empties. It pops any achievements still pending, or
    /// handles a pending payment packet, or else finishes the round: paylines, double-up check, win
    /// display, then spinContinue.
    /// </summary>
    public void OnAllAhieveOut()
    {
        objManager.setBetListLock();
        objManager.setAutoSpinListLabel();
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
            rillManager.showPayLine();
            rillManager.checkReservedEnableDoubleUpBtnForBigWin();
            Debug.Log("OnAllAhieveOut resultGainMoney " + resultGainMoney);
            if (resultGainMoney > 0)
            {
                if (_espin == eSpin.FreeSpin)
                {
                    wojTopDisplayObj.StartDisplay(WOJTopDisplay.FREE_SPIN, totalFreeSpinMoney);
                }
                else
                {
                    if (isAutoSpin == false)
                    {
                        wojTopDisplayObj.StartDisplay(WOJTopDisplay.SHOW_WIN_MONEY, resultGainMoney);
                    }
                    else
                    {
                        wojTopDisplayObj.StartDisplay(WOJTopDisplay.FREE_SPIN, totalFreeSpinMoney);
                    }
                }
            }

            winchipUpdater.setLabelLongWithOrigin(resultGainMoney);

            // When the extra game was a bonus that granted free spins, spinContinue is not called
            // here.
            if (pckExtra != null)
            {
                if ((E_SL75_FreeSpinType)pckExtra.bType == E_SL75_FreeSpinType.SL75_FreeSpinType_Bonus && pckExtra.bEarnFreeSpin > 0)
                {
                    Debug.Log("achieveOut");
                }
                else
                {
                    spinContinue();
                }
                pckExtra = null;
            }
            else
            {
                spinContinue();
            }
        }
    }

    /// <summary>
    /// Packets the achievement manager passes back are dispatched at once, skipping the queues and
    /// the lock.
    /// </summary>
    public void OnUnHandleAhieveOut(object pck)
    {
        callOnePacketHandle(pck);
    }

    /// <summary>
    /// Handlers are coroutines so they can wait, as the bankrupt handler does for 2 s, before
    /// releasing the lock.
    /// </summary>
    private delegate IEnumerator PacketHandler(object packet);

    public enum eDoubleType
    {
        NORMAL_DOUBLEUP = 0,
        BONUS_DOUBLEUP = 1,
    }

    /// <summary>
    /// Spin mode kept in _espin; spinContinue and sendSpinPacket branch on it.
    /// </summary>
    public enum eSpin
    {
        Normal = 0,
        FreeSpin = 1,
    }
}
