/*
 * Runs one poker table screen. Network packets are queued and then started one at a time from
 * Update as coroutine handlers, looked up by the packet's runtime type in the table built in
 * InitHandlerTable. Each handler updates the seat, chip, card and betting-button components and
 * then clears NetworkLock, which holds back the normal queue while it is set. The priority queue
 * ignores that lock, and a five-second timeout releases a lock that no handler clears. Achievement
 * packets for the local seat wait in their own queue, which is drained one entry at a time after a
 * pot is paid and after each reward popup closes. Tournament blind and break countdowns also tick
 * in Update, and the rebuy control is dimmed and undimmed through one named coroutine.
 */
using UnityEngine;
using System.Collections;
using System;
using Holoville.HOTween;

using System.Collections.Generic;

public class GameScene : MonoBehaviour
{
    /// <summary>
    /// Almost every handler writes to _goUserSlot, _goUserChip, _goTableCard and
    /// _goBetEventController without a null check, so these must be assigned in the inspector
    /// before any packet is dispatched.
    /// </summary>
    [SerializeField] protected UserSlot _goUserSlot;
    [SerializeField] protected TableCard _goTableCard;
    [SerializeField] protected UserChip _goUserChip;
    [SerializeField] protected UserCard _goUserCard;
    [SerializeField] protected HandRankings _goHandRanking;
    [SerializeField] protected EventBetButtonController _goBetEventController;
    [SerializeField] protected UISpriteAnimation _goTableAni;
    [SerializeField] protected UISprite _spriteTable;
    [SerializeField] protected UIButtonMessage[] _ButtonTarget;

    [SerializeField] protected GameObject _goStore;
    [SerializeField] protected GameObject _goBtnAddon;
    [SerializeField] protected UIButton _BtnEmoticon;

    [SerializeField] protected GameObject goAnchorTop;

    [SerializeField] GameObject goBtnMenu;

    [SerializeField] GameObject goBtnTrans;
    [SerializeField] GameObject goBtnTimeLimmit;

    /// <summary>
    /// clickRebuy reads this toggle's value and sends it as the auto-rebuy flag: 1 when checked, 0
    /// when not.
    /// </summary>
    public UIToggle rebuyBt;

    private PanelTopUIMenu scrTopMenu;

    public UILabel _lbRoomNum;
    public UILabel _lbBlind;
    public UILabel _lbTime;

    /// <summary>
    /// The blinds come from the table option packet, and OnLevelInfo replaces them at each
    /// tournament level. _fLevelupTime and _fBreakTime are seconds that Update counts down and
    /// clamps at zero.
    /// </summary>
    public long _lSBlind;
    public long _lBBlind;
    public float _fLevelupTime;
    public float _fBreakTime;

    /// <summary>
    /// While this is true, Update takes nothing from the normal queue. Each handler sets it back to
    /// false when it finishes, and Update forces it to false after five seconds.
    /// </summary>
    public bool NetworkLock
    {
        get
        {
            return _NetworkLock;
        }
        set
        {
            _NetworkLock = value;
        }
    }

    private bool _NetworkLock = false;
    /// <summary>
    /// Seconds the current lock has been held. It is reset whenever Update starts a handler and
    /// grows only in frames where the lock blocks the normal queue.
    /// </summary>
    private float _fLockTime = 0f;
    /// <summary>
    /// Type of the last packet Update dequeued, recorded even when no handler exists for it, so the
    /// lock-timeout error can name it.
    /// </summary>
    protected Type _LockPacketType;

    /// <summary>
    /// Seat count from the table option packet. It bounds the per-seat loops in the table info,
    /// result, hands and pot handlers, so those loops do nothing while it is still zero.
    /// </summary>
    private byte _bMaxUser;

    /// <summary>
    /// Every handler receives the packet as object and converts it to its own type with the as
    /// operator.
    /// </summary>
    private delegate IEnumerator PacketHandler(object packet);
    /// <summary>
    /// Keyed by exact runtime type. Dispatch uses GetType, so a packet whose type has no entry,
    /// including a derived type, is never handled.
    /// </summary>
    private Dictionary<Type, PacketHandler> _handlerTable;

    /// <summary>
    /// Both queues are only touched inside lock blocks on the queue object itself.
    /// _packetQuickQueue is served before _packetQueue in every frame.
    /// </summary>
    private Queue<object> _packetQueue = new Queue<object>(64);
    private Queue<object> _packetQuickQueue = new Queue<object>(64);

    protected GameObject goScene;

    private MPSC_ACHIEVEMENT_INFO _tmpBigwinAchievementInfo;
    private MPSC_ACHIEVEMENT_INFO _tmpJackpotAchievementInfo;
    private MPSC_ACHIEVEMENT_INFO _tmpLevelupAchievementInfo;

    void Awake()
    {
        // Start passes this cached object to the scene manager as the scene's root.
        goScene = this.gameObject;
    }

    void Start()
    {
        // Forces the normal time scale, because every WaitForSeconds pause in the handlers is
        // scaled by it.
        Time.timeScale = 1;
        // The menu button is hidden on screens that N_Utils.is4x3Resolution reports as 4:3.
        goBtnMenu.SetActive(!N_Utils.is4x3Resolution());

        SceneManager.Instance.SetSceneObject(goScene);

        // If no seat is held yet (g_bMySeat is -1), this zero-delay call leaves the rebuy dimmer
        // showing. Otherwise it shows the dimmer and clears it after the coroutine's first wait.
        hideRebuyBt(0);
        // -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen on during play. Destroy
        // below sets -2, SleepTimeout.SystemSetting.
        Screen.sleepTimeout = -1;

        _BtnEmoticon.isEnabled = false;
        // The saved "daily" value is reset to 0 every time this scene starts.
        PlayerPrefs.SetInt("daily", 0);

        for (int i = 0; i < _ButtonTarget.Length; i++)
        {
        }

        // The scene number is taken from this object's layer.
        AssignManager.Instance.iSceneNum = gameObject.layer;

        // Has to run before the first Update, which reads _handlerTable without a null check.
        // Unity runs Start before that frame.
        InitHandlerTable();

        // The shared top menu panel is moved under this scene's top anchor. OnTableMoveReq moves
        // it back under AssignManager before another scene loads.
        AssignManager.Instance.goPanelTopMenu.transform.parent = goAnchorTop.transform;
        scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
        scrTopMenu.Init(this.gameObject);
        AudioManager.Instance.SetBGM(3, false);

        CheckGuide();

        sendTableMove();
    }

    public void sendTableMove()
    {
        Debug.Log("sendTableMove");
    }

    void CheckGuide()
    {
        // Sets bit 0x04 of the saved "tutorial" flags once and never writes again while the bit is
        // present. Examples: a stored 3 becomes 3 | 4 = 7; a stored 6 already has the bit and is
        // left alone; a missing key yields 4.
        int iValue = 0;
        if (PlayerPrefs.HasKey("tutorial"))
        {
            iValue = PlayerPrefs.GetInt("tutorial");
            if ((iValue & 4) > 0)
            {
                return;
            }
        }
        iValue |= 0x04;
        PlayerPrefs.SetInt("tutorial", iValue);
    }

    private IEnumerator TestCode()
    {
        yield break;
    }

    void Destroy()
    {
        // Puts the device back on its own sleep setting (SleepTimeout.SystemSetting).
        Screen.sleepTimeout = -2;
    }


    /// <summary>
    /// Reward amount of the achievement popup being shown. The jackpot and level-up close callbacks
    /// add it to the player's total and then zero it, so it is credited at most once.
    /// </summary>
    long achieveGetAccount = 0;
    /// <summary>
    /// Holds achievement packets for the local seat. Entries are taken out one at a time by
    /// popNextAchieveQueue, never by Update.
    /// </summary>
    Queue<object> achieveQueue = new Queue<object>(64);
    /// <summary>
    /// Set when the local seat places a nonzero bet. OnResStageClear requires it before requesting
    /// a time bonus.
    /// </summary>
    bool isBetted = false;
    public void OnCloseJackpot()
    {
        // Credits the pending reward locally, refreshes the top-menu money and then starts the
        // next queued achievement, so several rewards from one hand appear one popup after
        // another.
        GlobalData.userTotalAccount += achieveGetAccount;
        achieveGetAccount = 0;
        GlobalData.updateTopMenuMoney();
        popNextAchieveQueue();
    }

    public void OnCloseBigWin()
    {
        // showBigWin never sets achieveGetAccount, so closing a big-win popup only advances the
        // queue.
        popNextAchieveQueue();
    }

    public void OnCloseLevelUp()
    {
        GlobalData.userTotalAccount += achieveGetAccount;
        achieveGetAccount = 0;
        GlobalData.updateTopMenuMoney();
        popNextAchieveQueue();
    }

    public void OnCloseGLevelUp()
    {
        GlobalData.userTotalAccount += achieveGetAccount;
        achieveGetAccount = 0;
        GlobalData.updateTopMenuMoney();
        popNextAchieveQueue();
    }

    public void OnCloseProfilePop()
    {
        // The profile popup credits nothing; closing it only continues the achievement chain.
        popNextAchieveQueue();
    }

    public void popNextAchieveQueue()
    {
        // Starts the handler for at most one queued achievement. When the queue is empty this does
        // nothing, which ends the chain of popups.
        popPacketQueue(achieveQueue);
    }


    /// <summary>
    /// While true, updateRebuyBt returns at once. OnResStageClear sets it back to false every hand.
    /// </summary>
    bool isRebuySended = false;
    public void clickRebuy()
    {
        // Nothing is sent while the player holds no seat.
        if (GlobalData.g_bMySeat == -1)
        {
            return;
        }
        MPCS_AUTO_REBUY packet = new MPCS_AUTO_REBUY();
        packet.HWord = FPPacket_R.HPD_PLAY_R;
        packet.LWord = FPPacket_R.MPCS_AUTO_REBUY_TAG;
        // The toggle's state at click time becomes the packet flag: checked sends 1, unchecked
        // sends 0.
        if (rebuyBt.value)
        {
            packet.bAutoRebuy = 1;
        }
        else
        {
            packet.bAutoRebuy = 0;
        }

        NetworkManager.SendPacketToGame(packet);
        // Dims the rebuy control for one second after the request goes out.
        hideRebuyBt(1);

    }

    public GameObject rebuyDimObj;

    public void hideRebuyBt(float hideTIme)
    {
        // Any pending undim is stopped first, so only the latest call decides when the dimmer goes
        // away. Stopping by name works only because the coroutine is also started by its name
        // string below.
        StopCoroutine("hideRebuyBtInterval");
        // Without a seat the dimmer stays on and no undim is scheduled, until a later call made
        // while seated.
        if (GlobalData.g_bMySeat == -1)
        {
            rebuyDimObj.SetActive(true);
            return;
        }
        // Example: OnResResultInfo passes 999 s, which keeps the control dimmed through the payout
        // until OnResStageClear restarts it with 0.1 s.
        StartCoroutine("hideRebuyBtInterval", hideTIme);
    }
    IEnumerator hideRebuyBtInterval(float p_hideTime)
    {
        rebuyDimObj.SetActive(true);
        yield return new WaitForSeconds(p_hideTime);

        rebuyDimObj.SetActive(false);
    }

    public void OnClickHandRanking()
    {
        // Toggles the hand-ranking panel using its own isShow state.
        if (_goHandRanking.isShow)
            _goHandRanking.Hide();
        else
            _goHandRanking.Show();
    }

    /// <summary>
    /// 탑메뉴 열기
    /// </summary>
    public void OnClickMenu()
    {
        // Opens the top panel and hides the menu button. OnTopUIClose shows the button again.
        scrTopMenu.TopUIShow(true);
        goBtnMenu.SetActive(false);

    }

    public void OnTopUIClose()
    {
        goBtnMenu.SetActive(true);
    }

    void SetTransButtonActive(bool isActive)
    {
        if (isActive)
        {
            goBtnTrans.SetActive(true);
            // The transfer button starts at y 50 and bounces down to y -5 over half a second. The
            // time-limited offer button is hidden while it is shown.
            goBtnTrans.transform.localPosition = new Vector3(5, 50f, 0);
            HotweenAnimation.MoveTo(goBtnTrans.transform, new Vector3(5, -5f, 0), 0.0f, 0.5f, EaseType.EaseOutBounce);
            goBtnTimeLimmit.SetActive(false);
        }
        else
        {
            goBtnTrans.SetActive(false);

            // When the transfer button is hidden, the offer button is turned on only if
            // LimmitedOfferPop.isOfferOpenedTime15M is true; otherwise it keeps whatever state it
            // had.
            if (LimmitedOfferPop.isOfferOpenedTime15M())
            {
                goBtnTimeLimmit.SetActive(true);
            }
        }
    }

    public void OnClickTransfer()
    {
        Debug.Log("Transfer");
        // The transfer request carries only its header words, with no table or seat data.
        MPCS_TransferReq sendData = new MPCS_TransferReq();
        sendData.HWord = FPPacket_R.HPD_PLAY_R;
        sendData.LWord = FPPacket_R.MPCS_TRANSFER_REQ_TAG;
        NetworkManager.SendPacketToGame(sendData);

    }

    private void InitHandlerTable()
    {
        // Built only once. A second build would make Dictionary.Add throw on the first duplicate
        // key.
        if (_handlerTable != null)
            return;

        _handlerTable = new Dictionary<Type, PacketHandler>();

        // Each line maps one server packet type to its coroutine. A packet type left out of this
        // table is dequeued by Update and then dropped.
        _handlerTable.Add(typeof(MPSC_HO_TABLE_OPTION), new PacketHandler(OnResTableOption));
        _handlerTable.Add(typeof(MPSC_HO_TABLE_INFO), new PacketHandler(OnResTableInfo2));
        _handlerTable.Add(typeof(MPSC_HH_SELECT_INFO), new PacketHandler(OnResSelectInfo));
        _handlerTable.Add(typeof(MPSC_HO_PCARD_INFO), new PacketHandler(OnResPCardInfo));
        _handlerTable.Add(typeof(MPSC_HO_BCARD3_INFO), new PacketHandler(OnResBCard3Info));
        _handlerTable.Add(typeof(MPSC_HO_BCCARD1_INFO), new PacketHandler(OnResBCard1Info));
        _handlerTable.Add(typeof(MPSC_SEAT_INFO), new PacketHandler(OnResSeatInfo));
        _handlerTable.Add(typeof(MPSC_SEAT_DOWN3), new PacketHandler(OnResSeatDown2));
        _handlerTable.Add(typeof(MPSC_STAGE_CLEAR), new PacketHandler(OnResStageClear));
        _handlerTable.Add(typeof(MPSC_HO_DEALTCARD_INFO), new PacketHandler(OnResDealtCardInfo));
        _handlerTable.Add(typeof(MPSC_STAGE_INFO), new PacketHandler(OnResStageInfo));
        _handlerTable.Add(typeof(MPSC_HO_BLIND_INFO), new PacketHandler(OnResBlindInfo));
        _handlerTable.Add(typeof(MPSC_TABLE_STATE), new PacketHandler(OnResTableState));
        _handlerTable.Add(typeof(MPSC_TIME_INFO), new PacketHandler(OnResTimeInfo));
        _handlerTable.Add(typeof(MPSC_HO_RESULT_INFO), new PacketHandler(OnResResultInfo));
        _handlerTable.Add(typeof(MPSC_HO_SPEEDBTN_INFO), new PacketHandler(OnResSpeedBtnInfo));
        _handlerTable.Add(typeof(MPSC_HO_WAITFORBB), new PacketHandler(OnResWaitForBB));
        _handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT), new PacketHandler(OnResChangeAccount));
        _handlerTable.Add(typeof(MPSC_ACCOUNT_RES), new PacketHandler(OnResAccountCashRes));
        _handlerTable.Add(typeof(MPSC_R_STATUS_INFO), new PacketHandler(OnResRStatusInfo));
        _handlerTable.Add(typeof(MPSC_HO_CHIPTABLE_INFO), new PacketHandler(OnResChipTableInfo));
        _handlerTable.Add(typeof(MPSC_HO_SHOW_REQ), new PacketHandler(OnResShowReq));
        _handlerTable.Add(typeof(MPSC_HO_SHOW_INFO), new PacketHandler(OnResShowInfo));
        _handlerTable.Add(typeof(MPSC_HO_POT_INFO), new PacketHandler(OnResPotInfo));
        _handlerTable.Add(typeof(MPSC_STAGE_END_REQ), new PacketHandler(OnResStageEndReq));
        _handlerTable.Add(typeof(MPSC_HO_MUCKCARD_INFO), new PacketHandler(OnResMuckCardInfo));
        _handlerTable.Add(typeof(MPCS_HO_RESULT_USERSINFO), new PacketHandler(OnResResultUserInfo));
        _handlerTable.Add(typeof(MPSC_HO_HANDS_INFO), new PacketHandler(OnResHandsInfo));
        _handlerTable.Add(typeof(MPSC_HO_SELECT_REQ), new PacketHandler(OnResSelectReq));
        _handlerTable.Add(typeof(MPSC_HO_CARDHAND_INFO), new PacketHandler(OnResCardHandInfo));
        _handlerTable.Add(typeof(MPBT_HO_CHECKOPTION_INFO), new PacketHandler(OnResCheckOptionInfo));
        _handlerTable.Add(typeof(MPSC_HO_RETURNCHIP_INFO), new PacketHandler(OnResReturnChipInfo));
        _handlerTable.Add(typeof(MPSC_BUYIN_INFO), new PacketHandler(OnBuyinInfo));
        _handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES), new PacketHandler(OnCloseInfo));
        _handlerTable.Add(typeof(MPBT_MSG), new PacketHandler(OnSysMsg));
        _handlerTable.Add(typeof(MPBT_SYS_ERROR), new PacketHandler(OnSysError));
        _handlerTable.Add(typeof(MPSC_TRANSFER_INFO), new PacketHandler(OnTransferInfo));

        _handlerTable.Add(typeof(MPSC_BANKRUPT), new PacketHandler(OnResBankrupt));
        _handlerTable.Add(typeof(MPSC_HO_TournamentOption), new PacketHandler(OnTournamentOption));
        _handlerTable.Add(typeof(MPSC_T_StatusInfo), new PacketHandler(OnTStatusInfo));
        _handlerTable.Add(typeof(MPSC_TournamentStart), new PacketHandler(OnTournamentStart));
        _handlerTable.Add(typeof(MPSC_LevelInfo), new PacketHandler(OnLevelInfo));

        _handlerTable.Add(typeof(MPSC_MoreChipsButton), new PacketHandler(OnMoreChipsButton));
        _handlerTable.Add(typeof(MPSC_MoreChipsInfo), new PacketHandler(OnMoreChipsInfo));
        _handlerTable.Add(typeof(MPSC_MoreChipsResult), new PacketHandler(OnMoreChipsResult));
        _handlerTable.Add(typeof(MPSC_SemiInfo), new PacketHandler(OnSemiInfo));

        _handlerTable.Add(typeof(MPSC_ACHIEVEMENT_INFO), new PacketHandler(OnAchievementInfo));
        _handlerTable.Add(typeof(MPSC_QUEST_COMPLETE), new PacketHandler(OnResQuestComplete));
        _handlerTable.Add(typeof(MPSC_BIGGEST_MVP), new PacketHandler(OnResBiggestMVP));
        _handlerTable.Add(typeof(MPSC_HOT_PLAYER), new PacketHandler(OnResHotPlayer));

        _handlerTable.Add(typeof(MPSC_HO_TABLEMOVE_NOTICE), new PacketHandler(OnTableMoveReq));
        _handlerTable.Add(typeof(MPSC_HO_ACCOUNT_ANI), new PacketHandler(OnAccountAni));
    }

    void Update()
    {
        // Packets and timers are processed only by the scene the scene manager reports as open. If
        // no scene manager exists, the check is skipped and processing continues.
        if ((SceneManager.Instance && SceneManager.Instance.goOpenScene != this.gameObject))
            return;

        if (GameManager.Instance.GameType == GameManager.eGameType.GAME_TYPE_TOURNAMENT)
        {
            // In tournaments the level countdown runs every frame. While it is positive, the label
            // shows "Next Lv" with the remaining time; after that it is clamped to 0 and shows
            // "Level up" until OnLevelInfo supplies a new count.
            _fLevelupTime -= Time.deltaTime;
            if (_fLevelupTime > 0.0f)
            {
                _lbRoomNum.text = String.Format("No:{0} | {1}/{2} (Next Lv:{3})",
                                    GameManager.Instance.dwTableNo,
                                    GameManager.Instance.ToStringMoney(_lSBlind, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL),
                                    GameManager.Instance.ToStringMoney(_lBBlind, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL),
                                    GameManager.Instance.ToStringTime(_fLevelupTime));
            }
            else
            {
                _fLevelupTime = 0.0f;
                _lbRoomNum.text = String.Format("No:{0} | {1}/{2} (Level up)",
                                    GameManager.Instance.dwTableNo,
                                    GameManager.Instance.ToStringMoney(_lSBlind, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL),
                                    GameManager.Instance.ToStringMoney(_lBBlind, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL));
            }


            // Break time counts down the same way, only into the info label, and is clamped at 0
            // so that OnSemiInfo reloads it.
            _fBreakTime -= Time.deltaTime;
            if (_fBreakTime < 0.0f)
            {
                _fBreakTime = 0.0f;
            }
            _lbTime.text = String.Format(StringPack.STRING_TOURNAMENT_INFO_2,
                                GameManager.Instance.ToStringTime(_fBreakTime));
        }

        // PopPacket is called once per frame, before either queue is read.
        if (NetworkManager.instance)
            NetworkManager.instance.PopPacket();

        lock (_packetQuickQueue)
        {
            // The priority queue is served first, one packet per frame, whatever the state of
            // NetworkLock. Its handler also sets the lock, which holds back the normal queue until
            // it finishes.
            object pck = _packetQuickQueue.Count > 0 ? _packetQuickQueue.Dequeue() : null;
            if (pck != null)
            {
                Type type = pck.GetType();
                _LockPacketType = type;
                if (_handlerTable.ContainsKey(type))
                {
                    NetworkLock = true;
                    _fLockTime = 0.0f;
                    StartCoroutine(_handlerTable[type](pck));
                }

                // After a priority packet, handled or not, the frame ends. So no more than one
                // handler is started by Update per frame.
                return;
            } //전용큐 우신 체크
        }

        if (NetworkLock == false)
        {
            lock (_packetQueue)
            {
                // At most one normal packet starts per frame, and only while no handler holds the
                // lock. This keeps handlers that pause with WaitForSeconds in strict order.
                object pck = _packetQueue.Count > 0 ? _packetQueue.Dequeue() : null;
                if (pck == null)
                    return;

                Type type = pck.GetType();
                _LockPacketType = type;
                // A packet with no registered handler is consumed without taking the lock, so the
                // next packet can start on the following frame.
                if (_handlerTable.ContainsKey(type))
                {
                    NetworkLock = true;
                    _fLockTime = 0.0f;
                    StartCoroutine(_handlerTable[type](pck));
                }
            }
        }
        else
        {
            // A lock held longer than five seconds is released and the last packet type is logged.
            // A handler that never clears the lock therefore stalls the table for about five
            // seconds at most.
            _fLockTime += Time.deltaTime;
            if (_fLockTime > 5.0f)
            {
                NetworkLock = false;
                _fLockTime = 0.0f;

                Debug.LogError("Error Network Lock(LastPacketName:" + _LockPacketType.ToString() + ")");
            }
        }
    }

    private void showlevelUpByQuestReward(MPSC_ACHIEVEMENT_INFO pck)
    {
        // Stores the reward for a close callback to credit, and sets the level from nExtraData cut
        // down to a byte. The share ratio is looked up for the next VIP level (userVipLv + 1), as
        // in the other popup helpers.
        achieveGetAccount = pck.n64AchievementReward1;
        GlobalData.g_bLevel = (byte)pck.nExtraData;
        PopupManager.Instance.CreateLevelUpByRewardPopup(pck.n64AchievementReward1, ClientInfo.Instance.shareBonus, AndroidManager.Instance.sqlitemanager.GetVIPShareBonusRatio(GlobalData.userVipLv + 1), pck.szShareKey, (ushort)pck.nExtraData, 0);
    }

    private void showBigWin(MPSC_ACHIEVEMENT_INFO pck)
    {
        // Plays sound 50 and opens the big-win popup without storing a pending amount.
        AudioManager.Instance.SetSound(50);
        PopupManager.Instance.CreateBigwinPopup(pck.n64AchievementReward1, ClientInfo.Instance.shareBonus, AndroidManager.Instance.sqlitemanager.GetVIPShareBonusRatio(GlobalData.userVipLv + 1), pck.szShareKey);
    }

    private void showlevelUp(MPSC_ACHIEVEMENT_INFO pck)
    {
        achieveGetAccount = pck.n64AchievementReward1;
        GlobalData.g_bLevel = (byte)pck.nExtraData;
        // Like the quest variant, but it also refreshes the experience display on the top-menu
        // profile before the popup opens.
        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
        PopupManager.Instance.CreateLevelUpPopup(pck.n64AchievementReward1, ClientInfo.Instance.shareBonus, AndroidManager.Instance.sqlitemanager.GetVIPShareBonusRatio(GlobalData.userVipLv + 1), pck.szShareKey, (ushort)pck.nExtraData, 0);
    }

    /// <summary>
    /// Plays the same sound as a big win, and also stores the reward so OnCloseJackpot can credit
    /// it.
    /// </summary>
    private void showJackpot(MPSC_ACHIEVEMENT_INFO pck)
    {
        AudioManager.Instance.SetSound(50);
        achieveGetAccount = pck.n64AchievementReward1;
        PopupManager.Instance.CreateJackpotPopup(pck.n64AchievementReward1, ClientInfo.Instance.shareBonus, AndroidManager.Instance.sqlitemanager.GetVIPShareBonusRatio(GlobalData.userVipLv + 1), pck.szShareKey);
    }

    void OnPacket(object pck)
    {
        // Achievement packets are checked against the local seat and go to achieveQueue only on a
        // match; achievement packets for other seats are dropped here. Every other packet goes to
        // the normal queue.
        Type type = pck.GetType();
        Debug.Log(" OnPacket ####### " + type.ToString());
        if (typeof(MPSC_ACHIEVEMENT_INFO) == type)
        {
            MPSC_ACHIEVEMENT_INFO tpck = pck as MPSC_ACHIEVEMENT_INFO;

            if (GlobalData.g_bMySeat == tpck.cSeatIdx)
            {
                lock (achieveQueue)
                {
                    achieveQueue.Enqueue(pck);
                }
            }
        }

        else
        {
            lock (_packetQueue)
            {
                _packetQueue.Enqueue(pck);
            }
        } //일반 큐 산출
    }

    void OnQuickPacket(object pck)
    {
        // Packets given here skip NetworkLock and are started before any normal packet in the next
        // Update.
        lock (_packetQuickQueue)
        {
            _packetQuickQueue.Enqueue(pck);
        }//우신 큐 호출
    }

    public void OnPacketUnLock()
    {
        // Lets other components release the lock that a running handler would otherwise clear.
        NetworkLock = false;
    }

    public void OnPopupStore()
    {
        Debug.Log("OnPopupStore ");
        _goStore.SetActive(true);
        // Activates the store and scales it in over 0.3 s.
        AssignManager.Instance.SetTweenScale(_goStore, 0.3f, false);
    }


    //******************************* PACKET FUNCTION BEGIN **************************************

    public void OnSysError(uint iCode)
    {
        // Only logs the code. The object-taking OnSysError below is the one registered in the
        // handler table.
        Debug.Log("OnError Code:" + iCode);
    }

    void ApiTimeBonusCallback(MGASClient.RESULT result, string text) // 타임보너스
    {
        // Only a SUCCESS transport result is parsed. Any other result goes to
        // FailedCBApiTimeBonus, which only logs.
        if (result == MGASClient.RESULT.SUCCESS)
        {
            string responsejson = text;
            Debug.Log(String.Format("CBApiTimeBonusCollect => {0}", responsejson));

            SimpleJSON.JSONNode jsonParsed = SimpleJSON.JSON.Parse(responsejson);

            // If the text does not parse, the callback ends with nothing registered.
            if (jsonParsed == null)
                return;

            //"PROC_STAT":"00" 완료
            switch (jsonParsed["Result"]["PROC_STAT"].Value)
            {
                case "00": // 성공 -> 보너스 타입, 남은 시간 파싱, 클라이언트에서는 타이머 돌림
                    if (PlayerPrefs.HasKey("timebonus")) // 이미 프리팹이 상주해있음..
                        return;
                    // Example: PROC_STAT "00" with BONUS_TYPE 1 and REMAIN_SECOND 600 registers
                    // bonus type 1 with a 600-second remaining time.
                    int n_ptype = jsonParsed["List"]["BONUS_TYPE"].AsInt;
                    int sec_remained = jsonParsed["List"]["REMAIN_SECOND"].AsInt;
                    GameManager.Instance.RegisterTimeBonus(n_ptype, sec_remained);
                    break;
                case "21": // 보너스를 받을 수 있는 상태가 아님
                    break;
                case "22": // 최대 획득 횟수 초과
                    break;
                case "23": // 최대 획득 금액 초과
                    break;
            }
        } // 통신 결과 이상 없는 경우
        else // 통신 이상시.. fallback 없이 한번 보내어져 온 결과 간주, 다음 세션에서 재시도됨
        {
            FailedCBApiTimeBonus();
        }
    }

    void FailedCBApiTimeBonus()
    {
        Debug.Log("FailedCBApiTimeBonusInfo");
    }

    public void popPacketQueue(Queue<object> packetQueue)
    {
        lock (packetQueue)
        {
            // Unlike Update, this starts the handler without touching NetworkLock or _fLockTime.
            // OnAchievementInfo still sets NetworkLock to false when it ends.
            object pck = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;
            if (pck != null)
            {
                Type type = pck.GetType();
                if (_handlerTable.ContainsKey(type))
                {
                    StartCoroutine(_handlerTable[type](pck));
                }

                return;
            }
        }
    }

    public void UpdateChannelInfo(byte bBlindStep)
    {
        // bBlindStep is 1-based: 1 selects "gamelist_bigginer" and 4 selects "gamelist_superior".
        // 0 or any value above 4 falls outside the array, and the index throws.
        String[] sprNames = new String[] {
            "gamelist_bigginer","gamelist_regular","gamelist_advanced","gamelist_superior"};

        // The path is relative to this scene object. If the hierarchy differs, Find returns null
        // and the following lines fail.
        Transform goChannelInfo = transform.Find("GameRoomCamera/Anchor_TopLeft/ChannelInfo");

        if (N_Utils.is4x3Resolution())
        {
            // On 4:3 screens the badge is moved to y -150, keeping its x and z.
            goChannelInfo.localPosition = new Vector3(goChannelInfo.localPosition.x, -150, goChannelInfo.localPosition.z);
        }

        goChannelInfo.gameObject.GetComponent<UISprite>().spriteName = sprNames[bBlindStep - 1];
        goChannelInfo.gameObject.GetComponent<UISprite>().Invalidate(false);
    }


    private IEnumerator OnLoginRes2(object packet)
    {
        Debug.Log("OnLoginRes2");
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Big blind times the recommended play limit from the table option. updateRebuyBt compares the
    /// seated stack against it.
    /// </summary>
    long defaultRebuyMoney;

    private IEnumerator OnResTableOption(object packet)
    {
        MPSC_HO_TABLE_OPTION pck = packet as MPSC_HO_TABLE_OPTION;
        // The option is stored in DataHelper, so OnLevelInfo can later overwrite its blinds in
        // place.
        DataHelper.Instance().Overwrite<MPSC_HO_TABLE_OPTION>(pck);

        _lSBlind = pck.n64SBlind;
        _lBBlind = pck.n64BBlind;
        // Example: a big blind of 1,000 with wForPlayRecommandLimit 100 gives 100,000.
        defaultRebuyMoney = pck.n64BBlind * pck.wForPlayRecommandLimit;

        GlobalData.g_iMyUserNo = DataHelper.Instance().Find<UserNo>().userNo;

        // Seat and chip slots are created for this many seats. OnResTableInfo2 loops over the same
        // count, so this packet has to be handled first for any seat to be drawn.
        _bMaxUser = (pck.bMaxPlayer);
        _goUserSlot.InitUserSlot(_bMaxUser);
        _goUserChip.InitChips(_bMaxUser);


        // Big blinds above 500,000 use the VIP table sprite. Exactly 500,000 still uses the normal
        // one.
        if (_lBBlind > 500000)
        {
            _spriteTable.spriteName = "table_vip";
        }
        else
        {
            _spriteTable.spriteName = "table_normal";
        }


        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResTableInfo2(object packet)
    {
        MPSC_HO_TABLE_INFO pck = packet as MPSC_HO_TABLE_INFO;
        // Applies the full table snapshot: stage number, blind badge, local seat, money, seats,
        // dealer, board cards and pots.
        _goBetEventController.EvtShowMuck_SetStageNo(pck.dwStageNo);

        // 블라인드 레벨
        UpdateChannelInfo(pck.bBlindStep);
        // The local seat comes from the snapshot. Later code tests g_bMySeat against -1 or 0 to
        // tell whether the player is seated.
        GlobalData.g_bMySeat = pck.cSeat;
        // A 0.01 s dim makes the rebuy control follow the new seat state almost at once.
        hideRebuyBt(0.01f);

        // Buy


        AndroidManager.Instance.sendBuyPacket();

        // The server's account replaces the local total outright, unlike OnResChangeAccount, which
        // adds deltas.
        GlobalData.userTotalAccount = pck.n64DBAccount;
        Debug.Log("GlobalData.userTotalAccount " + GlobalData.userTotalAccount);

        GameManager.Instance.dwTableNo = pck.dwTableNo;

        // Tournament joins switch the game type, so Update starts running the level and break
        // countdowns. Other joins get fixed table and blind labels and an empty time label.
        if (DataHelper.Instance().Find<TargetGameTable>().GetJoinType == TargetGameTable.eJoinType.ROOM_CONNECT_TOURNAMENT)
        {
            GameManager.Instance.GameType = GameManager.eGameType.GAME_TYPE_TOURNAMENT;
        }
        else
        {
            _lbRoomNum.enabled = true;
            _lbRoomNum.text = String.Format("No:{0}", pck.dwTableNo);

            _lbBlind.enabled = true;
            _lbBlind.text = GameManager.Instance.ToStringMoney(_lSBlind, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL)
                            + " / " + GameManager.Instance.ToStringMoney(_lBBlind, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
            _lbTime.text = string.Empty;
        }

        for (byte bSeat = 0; bSeat < _bMaxUser; bSeat++)
        {
            Debug.Log("OnResTableInfo i:" + bSeat + " usn:" + pck.rSeatData[bSeat].nUserNo + " state:" + pck.rSeatData[bSeat].dwSeatState + " BetMoney:" + pck.n64PBet[bSeat]);
            // Empty seats (state 0) skip card and user setup but still have their bet amount
            // applied to the chips.
            if (pck.rSeatData[bSeat].dwSeatState > 0)
            {
                _goUserSlot.EvtUserCard_Setting(bSeat, pck.rPCard[bSeat].bCard);
                _goUserSlot.EvtUser(bSeat, pck.rSeatData[bSeat]);

                // Cards are darkened when bits 0x08 and 0x02 of the seat state are both clear;
                // either bit keeps them lit. Example: state 0x0A stays lit, state 0x01 is
                // darkened.
                if (((pck.rSeatData[bSeat].dwSeatState & 8) == 0) &&
                    ((pck.rSeatData[bSeat].dwSeatState & 2) == 0))
                {
                    _goUserSlot.EvtUserCard_SetDark(bSeat);
                }
            }
            _goUserChip.EvtBetChip_AddBetting(bSeat, pck.n64PBet[bSeat]);

        }

        // Only when seated: emoticons are enabled, the slot and chip layouts are reset for the
        // local seat, the sit-out state is applied and the auto-rebuy option is sent.
        if (GlobalData.g_bMySeat >= 0)
        {
            _BtnEmoticon.isEnabled = true;
            _goUserSlot.EvtUser_ResetPos(GlobalData.g_bMySeat);
            _goUserChip.EvtChip_ResetPos(GlobalData.g_bMySeat);
            _goBetEventController.EvtSitoutCheck_SetSitout(pck.rSeatData[GlobalData.g_bMySeat].dwSeatState);

            // autotopup works as on/off, so any nonzero value becomes 1. autotop is a fraction
            // scaled to percent and truncated to a byte; for example, 0.755 becomes 75.
            byte bAutoRebuy = (byte)(PlayerPrefs.GetFloat("autotopup") == 0 ? 0 : 1);
            byte bAutoRebuyPer = (byte)(PlayerPrefs.GetFloat("autotop") * 100);
            Debug.Log(String.Format("Send ClientOption AutoRebuy:{0} Per:{1}({2})", bAutoRebuy, bAutoRebuyPer, PlayerPrefs.GetFloat("autotop")));
            NetworkManager.SendPacketToGame(
                new MPCS_HO_CLIENTOPTION_INFO()
                {
                    HWord = FPPacketHO_R.HPD_RHO,
                    LWord = FPPacketHO_R.MPCS_HO_CLIENTOPTION_INFO_TAG,
                    bUseAutoRebuy = bAutoRebuy,
                    bRebuyPercent = bAutoRebuyPer,
                });
            // The in-play stack is taken from the local seat's snapshot entry. Without a seat it
            // is zero.
            GlobalData.userTotalPlayingAccount = pck.rSeatData[GlobalData.g_bMySeat].n64InplayMoney;
        }
        else
        {
            GlobalData.userTotalPlayingAccount = 0;
        }


        GlobalData.updateTopMenuMoney();

        //딜러, 오픈카드
        _goUserChip.EvtDealerChip_SetPos(pck.cDealerSeat);
        // The dealer index is kept on the slot component as well as moving the dealer chip.
        _goUserSlot.bDealer = (byte)pck.cDealerSeat;

        _goTableCard.EvtTableCard_Setting(pck.rBCard.bCount, pck.rBCard.bCard);



        // Pots 0 and 1 are shown on their own, pots 2 through 8 are summed into the third display,
        // and the total covers all nine. Example: pots 100, 50, 10, 20 and then zeros show 100, 50
        // and 30, with a total of 180.
        long lPotMoney = 0;
        long lTotMoney = pck.n64CurPot[0] + pck.n64CurPot[1];


        for (byte i = 2; i < 9; i++)
        {
            lPotMoney += pck.n64CurPot[i];
            lTotMoney += pck.n64CurPot[i];
        }



        _goUserChip.EvtPotMoney(0, pck.n64CurPot[0]);
        _goUserChip.EvtPotMoney(1, pck.n64CurPot[1]);
        _goUserChip.EvtPotMoney(2, lPotMoney);

        _goUserChip.EvtTotMoney_SetMoney(lTotMoney);



        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResSelectInfo(object packet)
    {
        MPSC_HH_SELECT_INFO pck = packet as MPSC_HH_SELECT_INFO;
        // When the account is zero, the seat is given button flags 256 instead of the flags in the
        // packet.
        if (pck.n64Account == 0)
        {
            _goUserSlot.EvtUser_SetBet(pck.cSeat, 256u);
        }
        else
        {
            _goUserSlot.EvtUser_SetBet(pck.cSeat, pck.dwBtnFlags);
        }

        _goUserSlot.EvtUser_SetPanMoney(pck.cSeat, pck.n64Account);


        _goUserChip.EvtChipAni((byte)pck.cSeat, pck.n64Bet);
        _goBetEventController.EvtBetData_AddBet((byte)pck.cSeat, pck.n64Bet);
        _goBetEventController.EvtBettingBtnClear();
        // Nonzero bets wait half a second for the chip animation before the bet stack grows. Zero
        // bets skip the wait and leave the points untouched.
        if (pck.n64Bet > 0)
        {
            yield return new WaitForSeconds(0.5f);
            if (pck.cSeat == GlobalData.g_bMySeat)
            {
                // The local player's bet is added to both point counters and sets isBetted for the
                // stage-clear time-bonus request.
                GlobalData.g_lFPPoint += pck.n64Bet;
                AssignManager.Instance.gameLVTopUI.gamePoint += pck.n64Bet;
                isBetted = true;
                scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
            }
            _goUserChip.EvtBetChip_AddBetting((byte)pck.cSeat, pck.n64Bet);
        }


        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResReturnChipInfo(object packet)
    {
        MPSC_HO_RETURNCHIP_INFO pck = packet as MPSC_HO_RETURNCHIP_INFO;
        // Returned chips are animated back, subtracted from the seat's bet stack, and the seat's
        // stack is set from the packet's account.
        _goUserChip.EvtReturnMoney((byte)pck.cSeat, pck.n64Chips);
        _goUserChip.EvtBetChip_SubBetting((byte)pck.cSeat, pck.n64Chips);
        _goUserSlot.EvtUser_SetPanMoney(pck.cSeat, pck.n64Account);

        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResPCardInfo(object packet)
    {
        MPSC_HO_PCARD_INFO pck = packet as MPSC_HO_PCARD_INFO;
        _goUserSlot.EvtUserCard_PCardInfo((byte)pck.cSeat, pck.rPCard.bCard);
        // Holds the normal queue for 0.2 s after each hole-card packet.
        yield return new WaitForSeconds(0.2f);
        NetworkLock = false;
    }

    private IEnumerator OnResBCard3Info(object packet)
    {
        MPSC_HO_BCARD3_INFO pck = packet as MPSC_HO_BCARD3_INFO;
        _goTableCard.EvtTableCard_Flop(pck.bCard);

        // The flop holds the queue for 1.5 s, three times as long as the turn or river.
        yield return new WaitForSeconds(1.5f);

        NetworkLock = false;

    }

    private IEnumerator OnResBCard1Info(object packet)
    {
        MPSC_HO_BCCARD1_INFO pck = packet as MPSC_HO_BCCARD1_INFO;
        // Card index 3 is shown as the turn. Any other index is shown as the river.
        if (pck.bCardIndex == 3)
        {
            _goTableCard.EvtTableCard_Turn(pck.bCard);
        }
        else
        {
            _goTableCard.EvtTableCard_River(pck.bCard);
        }

        yield return new WaitForSeconds(0.5f);

        NetworkLock = false;

    }

    GameObject sitDownToast;

    void makeSitDownToast()
    {
        // An earlier toast is destroyed first, so only one sit-down prompt exists at a time.
        // 999999 is passed as its duration, and OnResSeatDown2 or OnDestroy removes it.
        if (sitDownToast)
            Destroy(sitDownToast);

        sitDownToast = PopupManager.Instance.showToastMsg(StringPack.STRING_SICBO_SEATDOWNMSG, 999999.0f, 800);
    }

    void OnDestroy()
    {
        // Removes the toast along with this scene object.
        if (sitDownToast != null)
            Destroy(sitDownToast);
    }
    private IEnumerator OnResSeatInfo(object packet)
    {
        MPSC_SEAT_INFO pck = packet as MPSC_SEAT_INFO;
        Debug.Log("OnResSeatInfo seat:" + pck.cSeat + " dwState:" + pck.dwSeatState);
        // Sit-out state is applied only for the local seat.
        if (GlobalData.g_bMySeat == pck.cSeat)
        {
            _goBetEventController.EvtSitoutCheck_SetSitout(pck.dwSeatState);
        }

        // Mask 0x0E tests bits 0x02, 0x04 and 0x08. If any of them is set, the user stays in the
        // slot with an updated state; with none of them (for example 0x01 or 0), the user and
        // their bet chips are removed.
        if ((pck.dwSeatState & 0x0E) > 0)
        {
            _goUserSlot.EvtUser_SetUserState(pck.cSeat, pck.dwSeatState);
        }
        else
        {
            _goUserChip.EvtBetChip_OutUser(pck.cSeat);
            _goUserSlot.EvtUser_OutUser(pck.cSeat);

            // When the emptied seat is the local one, the player is left without a seat: seat -1,
            // rebuy dimmed, stand-up popup closed and sit-down toast shown.
            if (GlobalData.g_bMySeat == pck.cSeat)
            {
                GlobalData.g_bMySeat = -1;
                hideRebuyBt(0);
                PopupManager.Instance.DeletePopup_Ok(StringPack.STRING_SYS_STAND_UP);
                makeSitDownToast();
            }
        }

        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResSeatDown2(object packet)
    {
        MPSC_SEAT_DOWN_2 pck = packet as MPSC_SEAT_DOWN_2;
        _goUserSlot.EvtUser((byte)pck.cSeat, pck.rSeatData);
        _goUserSlot.EvtUser_SeatDown((byte)pck.cSeat);

        // Only a seat-down by the local user sets the local seat. The client options are sent
        // again here, as in OnResTableInfo2, and the sit-down toast is removed.
        if (pck.rSeatData.nUserNo == GlobalData.g_iMyUserNo)
        {
            GlobalData.g_bMySeat = pck.cSeat;
            hideRebuyBt(0.01f);
            _BtnEmoticon.isEnabled = true;
            _goUserSlot.EvtUser_ResetPos(GlobalData.g_bMySeat);
            _goUserChip.EvtChip_ResetPos(GlobalData.g_bMySeat);

            byte bAutoRebuy = (byte)(PlayerPrefs.GetFloat("autotopup") == 0 ? 0 : 1);
            byte bAutoRebuyPer = (byte)(PlayerPrefs.GetFloat("autotop") * 100);
            Debug.Log(String.Format("Send ClientOption AutoRebuy:{0} Per:{1}({2})", bAutoRebuy, bAutoRebuyPer, PlayerPrefs.GetFloat("autotop")));
            NetworkManager.SendPacketToGame(
                new MPCS_HO_CLIENTOPTION_INFO()
                {
                    HWord = FPPacketHO_R.HPD_RHO,
                    LWord = FPPacketHO_R.MPCS_HO_CLIENTOPTION_INFO_TAG,
                    bUseAutoRebuy = bAutoRebuy,
                    bRebuyPercent = bAutoRebuyPer,
                });

            if (sitDownToast != null)
                Destroy(sitDownToast);
        }


        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResStageClear(object packet)
    {
        // Resets per-hand state: the rebuy flag, user slots, board cards, edges, pots, show/muck
        // flags and speed buttons. The hand ranking is set to 0xFFFF.
        isRebuySended = false;
        _goUserSlot.EvtUser_StageClear();
        _goTableCard.EvtTalbeCard_Clear();
        _goTableCard.EvtTableCard_ResetEdge();
        _goUserChip.EvtPotMoney_Clear();

        // Dims for 0.1 s, replacing the 999 s dim set by OnResResultInfo.
        hideRebuyBt(0.1f);
        _goBetEventController.EvtShowMuck_SetFlag(0);
        _goBetEventController.EvtSpeedBtn_UnCheckExcept(null);
        _goHandRanking.SetHandRanking(0xFFFF);

        // A time bonus is requested only when no "timebonus" key is saved and the local player has
        // bet.
        if (!PlayerPrefs.HasKey("timebonus") && isBetted)
        {
            AndroidManager.Instance.mgasclient.Enq(
                MGASClient.MGASElement.Create()
                .SetController("/TimeBonus")
                .SetParam(new MGASClient.MGASSetParam((el) =>
                                                      {
                                                          // The parameter builder returns false when the user
                                                          // number is 0 or the login token is null or empty,
                                                          // and then adds nothing. Otherwise it appends the
                                                          // user number, the token and 0, in that order.
                                                          if (GlobalData.g_iUSN == 0
                                                              || String.IsNullOrEmpty(GlobalData.g_strLoginToken))
                                                              return false;
                                                          el.AddURiParam(GlobalData.g_iUSN)
                                                          .AddURiParam(GlobalData.g_strLoginToken)
                                                          .AddURiParam(0);
                                                          return true;
                                                      }
                                ))
                .SetCallback(ApiTimeBonusCallback)
            );
        }

        updateRebuyBt();
        NetworkLock = false;
        yield break;
    }

    public void updateRebuyBt()
    {
        // Unless a rebuy was already sent, this only logs, and only while seated with an in-play
        // stack below defaultRebuyMoney, for example 80,000 against 100,000.
        if (isRebuySended)
            return;

        if (GlobalData.g_bMySeat != -1 && GlobalData.userTotalPlayingAccount < defaultRebuyMoney)
        {
            Debug.Log("GlobalData.userTotalPlayingAccount " + GlobalData.userTotalPlayingAccount + " GlobalData.g_lTotAccount " + GlobalData.g_lTotAccount);
        }
    }

    private IEnumerator OnResDealtCardInfo(object pakcet)
    {
        MPSC_HO_DEALTCARD_INFO pck = pakcet as MPSC_HO_DEALTCARD_INFO;
        // The whole packet is handed to the slot component, which picks out the cards itself.
        _goUserSlot.EvtUserCard_SetCard(pck);
        yield break;
    }

    private IEnumerator OnResStageInfo(object packet)
    {
        MPSC_STAGE_INFO pck = packet as MPSC_STAGE_INFO;
        // The dealer chip is animated to the new dealer, unlike the table snapshot, which only
        // places it.
        _goUserChip.EvtDealerChip_Move(pck.cDealerSeat);
        _goUserSlot.bDealer = (byte)pck.cDealerSeat;
        _goBetEventController.EvtShowMuck_SetStageNo(pck.dwStageNo);

        // The seated mark is passed on as received. Status type 6 in OnResRStatusInfo feeds the
        // same call.
        _goUserSlot.EvtUser_SetPlayUser(pck.dwSeatedMark);

        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResBlindInfo(object packet)
    {
        MPSC_HO_BLIND_INFO pck = packet as MPSC_HO_BLIND_INFO;
        // Blinds follow the bet path of OnResSelectInfo, including the local point counters, but
        // never set isBetted.
        _goUserSlot.EvtUser_SetBet(pck.cSeat, pck.rBlind.dwBtnFlags);
        _goUserSlot.EvtUser_SetPanMoney(pck.cSeat, pck.n64Account);

        if (pck.cSeat == GlobalData.g_bMySeat)
        {
            GlobalData.g_lFPPoint += pck.rBlind.n64Bet;
            AssignManager.Instance.gameLVTopUI.gamePoint += pck.rBlind.n64Bet;
            scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
        }
        _goBetEventController.EvtBetData_AddBet((byte)pck.cSeat, pck.rBlind.n64Bet);
        _goUserChip.EvtChipAni((byte)pck.cSeat, pck.rBlind.n64Bet);
        // The blind chips are added to the seat's stack only after the half-second animation.
        yield return new WaitForSeconds(0.5f);

        _goUserChip.EvtBetChip_AddBetting((byte)pck.cSeat, pck.rBlind.n64Bet);
        NetworkLock = false;
    }

    private IEnumerator OnResTableState(object packet)
    {
        MPSC_TABLE_STATE pck = packet as MPSC_TABLE_STATE;

        Debug.Log("________________________________________Table State : " + pck.dwTableState);
        // State 4 (bit 2) plays sound 11 and restarts the table animation. Every other state
        // clears user states, bet chips and bet data. The two branches never both run.
        if (pck.dwTableState == (1 << 2))
        {
            AudioManager.Instance.SetSound(11);
            _goTableAni.Reset();

        }

        if (pck.dwTableState != (1 << 2))
        {
            _goUserSlot.EvtUser_TableState();
            _goUserChip.EvtBetChip_Delete();
            _goBetEventController.EvtBetData_Clear();
        }

        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResTimeInfo(object packet)
    {
        MPSC_TIME_INFO pck = (packet as MPSC_TIME_INFO);
        Debug.Log("OnResTimeInfo Seat:" + pck.cSeat + "Type:" + pck.bTimerType + " Time:" + pck.bTime);
        MPSC_TIME_INFO.TimerType t_type = (MPSC_TIME_INFO.TimerType)pck.bTimerType;
        // Only eTI_NORMAL acts: it starts the seat's turn timer with bTime, and the betting
        // controller's timer too when the seat is local. Hide and lock types are accepted and
        // ignored.
        switch (t_type)
        {
            case MPSC_TIME_INFO.TimerType.eTI_HIDE:
                break;
            case MPSC_TIME_INFO.TimerType.eTI_NORMAL:
                _goUserSlot.EvtUser_SetTurn(pck.cSeat, pck.bTime);
                if (GlobalData.g_bMySeat == pck.cSeat)
                {
                    _goBetEventController.EvtBet_SetTurn(pck.bTime);
                }
                break;
            case MPSC_TIME_INFO.TimerType.eTI_LOCK:
                break;

        }

        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResResultInfo(object packet)
    {
        // Every tenth result plays the level gauge animation and restarts the count: counts 1
        // through 9 do nothing, and 10 animates and resets to 0.
        AssignManager.Instance.gameLVTopUI.gameResultCnt++;
        if (AssignManager.Instance.gameLVTopUI.gameResultCnt >= 10)
        {
            AssignManager.Instance.gameLVTopUI.showAni();
            AssignManager.Instance.gameLVTopUI.gameResultCnt = 0;
        }

        MPSC_HO_RESULT_INFO pck = (packet as MPSC_HO_RESULT_INFO);
        // Each seat up to _bMaxUser gets its result amount through EvtUser_AddPanMoney.
        for (sbyte bSeat = 0; bSeat < _bMaxUser; bSeat++)
        {
            _goUserSlot.EvtUser_AddPanMoney(bSeat, pck.n64Account[bSeat]);
        }

        // Keeps the rebuy control dimmed until the next stage clear replaces this delay.
        hideRebuyBt(999.0f);
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResSpeedBtnInfo(object packet)
    {
        MPSC_HO_SPEEDBTN_INFO pck = packet as MPSC_HO_SPEEDBTN_INFO;
        // Only a seated player indexes the per-seat flag array. Without a seat the -1 index is
        // never used.
        if (GlobalData.g_bMySeat >= 0)
        {
            _goBetEventController.EvtSpeedBtn_ActiveFlag(pck.dwSpeedBtn[GlobalData.g_bMySeat]);
        }
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResWaitForBB(object packet)
    {
        MPSC_HO_WAITFORBB pck = packet as MPSC_HO_WAITFORBB;
        // Any nonzero byte counts as true for both the show and check states.
        _goBetEventController.EvtWaitBB_ShowButton((pck.bShow == 0) ? false : true);
        _goBetEventController.EvtWaitBB_Check((pck.bCheck == 0) ? false : true);
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResSelectReq(object packet)
    {
        MPSC_HO_SELECT_REQ pck = packet as MPSC_HO_SELECT_REQ;
        _goUserSlot.EvtUser_SetActionID(pck.cSeat, pck.dwTableActionID);
        _goBetEventController.EvtBettingBtn(pck.cSeat, pck.n64Account, pck.rSelect, pck.dwTableActionID);
        NetworkLock = false;
        // The prompt sound plays after the lock is released. Nothing in this handler waits, so the
        // order has no visible effect.
        AudioManager.Instance.SetSound(1);
        yield break;
    }

    void ResponseSelectButton()
    {

    }

    /// <summary>
    /// Counts change-account packets for the debug log only.
    /// </summary>
    int changeAccountNum = 0;
    private IEnumerator OnResChangeAccount(object packet)
    {
        MPSC_CHANGE_ACCOUNT pck = packet as MPSC_CHANGE_ACCOUNT;

        // Both packet values are deltas added to the totals. The local seat's stack is then set
        // from the new in-play total.
        GlobalData.userTotalAccount += pck.n64DBAccount;
        GlobalData.userTotalPlayingAccount += pck.n64InplayMoney;
        GlobalData.updateTopMenuMoney();
        _goUserSlot.EvtUser_SetPanMoney(GlobalData.g_bMySeat, GlobalData.userTotalPlayingAccount);
        Debug.Log(changeAccountNum++ + "OnResChangeAccount " + pck.n64DBAccount + " " + pck.n64InplayMoney);
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResAccountCashRes(object packet)
    {
        MPSC_ACCOUNT_RES pck = packet as MPSC_ACCOUNT_RES;
        // The seat's stack is updated only when bNotInUse is 0.
        if (pck.bNotInUse == 0)
        {
            _goUserSlot.EvtUser_SetPanMoney(pck.cSeat, pck.n64InplayMoney);
        }
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResRStatusInfo(object packet)
    {
        MPSC_R_STATUS_INFO pck = packet as MPSC_R_STATUS_INFO;
        Debug.Log(String.Format("Robin OnResRStatusInfo Test : {0}Jackpot Money : {1}", pck.bType, pck.n64Data));

        // bType picks the update: 2 moves the dealer, 6 sets the playing-seat mark, 7 is only
        // logged and 4 renews the jackpot. Other types change nothing.
        if (pck.bType == 2) //딜러 위치값
        {
            _goUserChip.EvtDealerChip_Move((int)pck.n64Data);
            _goUserSlot.bDealer = (byte)pck.n64Data;
        }

        if (pck.bType == 6)
        {
            _goUserSlot.EvtUser_SetPlayUser(pck.n64Data);
        }
        if (pck.bType == 7)
        {
            Debug.Log("OnResRStatusInfo~~~~~~~~~~ eSI_HIDE_PCARD :" + pck.n64Data);
        }

        //잭팟 갱신 n64Data
        if (pck.bType == 4)
        {
            AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().OnJackpotRenew(pck.n64Data);
        }



        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResChipTableInfo(object packet)
    {
        MPSC_HO_CHIPTABLE_INFO pck = packet as MPSC_HO_CHIPTABLE_INFO;
        _goBetEventController.EvtToggleBtnClear();

        // Same pot split as in OnResTableInfo2: pots 0 and 1 alone, 2 through 8 summed, and the
        // total over all nine.
        long lPotMoney = 0;
        long lTotMoney = pck.n64CurPot[0] + pck.n64CurPot[1];
        for (byte i = 2; i < 9; i++)
        {
            lPotMoney += pck.n64CurPot[i];
            lTotMoney += pck.n64CurPot[i];
        }

        _goUserChip.EvtPotMoney(0, pck.n64CurPot[0]);
        _goUserChip.EvtPotMoney(1, pck.n64CurPot[1]);
        _goUserChip.EvtPotMoney(2, lPotMoney);


        _goUserChip.EvtBetChip_MovePot();

        _goUserChip.EvtTotMoney_SetMoney(lTotMoney);
        // Waits 1 s when the slots report a showdown and 0.5 s otherwise before releasing the
        // lock.
        if (_goUserSlot.EvtUser_CheckShowDown() == true)
        {
            yield return new WaitForSeconds(1.0f);
        }
        else
        {
            yield return new WaitForSeconds(0.5f);
        }


        NetworkLock = false;
    }

    private IEnumerator OnResShowReq(object packet)
    {
        MPSC_HO_SHOW_REQ pck = packet as MPSC_HO_SHOW_REQ;
        _goBetEventController.EvtShowMuck_SetFlag(pck.dwBtnFlags);
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResShowInfo(object packet)
    {
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResStageEndReq(object packet)
    {
        // The stage-end reply is sent by the bet controller, not by this class.
        _goBetEventController.sendStageEndRes();
        NetworkLock = false;
        yield break;
    }

    void SendStageEndRes()
    {
    }

    private IEnumerator OnResMuckCardInfo(object packet)
    {
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResResultUserInfo(object packet)
    {
        MPCS_HO_RESULT_USERSINFO pck = packet as MPCS_HO_RESULT_USERSINFO;
        _goUserSlot.EvtUser_ResultUserInfo(pck);
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Latest hands snapshot. OnResPotInfo reads hand ranks and winning cards from it, so a hands
    /// packet has to be handled before a pot packet that pays anyone.
    /// </summary>
    MPSC_HO_HANDS_INFO tmpHandsInfo;
    private IEnumerator OnResHandsInfo(object packet)
    {
        MPSC_HO_HANDS_INFO pck = packet as MPSC_HO_HANDS_INFO;
        tmpHandsInfo = pck;

        for (byte i = 0; i < _bMaxUser; i++)
        {
            String strLog = "OnResHandsInfo Seat:" + i + " bEnableHi:" + pck.rCardHand[i].bEnableHi;
            for (int nCardHi = 0; nCardHi < 5; nCardHi++)
            {
                strLog += " (" + nCardHi + "-" + pck.rCardHand[i].bCardHi[nCardHi] + ") ";
            }
        }

        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResPotInfo(object packet)
    {
        MPSC_HO_POT_INFO pck = packet as MPSC_HO_POT_INFO;
        // uiPKHandHi and iWinnerSeat track the best enabled hand among this pot's winners. -1
        // means none was found.
        uint uiPKHandHi = 0;
        int iWinnerSeat = -1;

        //Clear Edge
        _goTableCard.EvtTableCard_ResetEdge();

        // Every player card and table card is darkened, and edges are cleared, before winners are
        // marked.
        for (int i = 0; i < _bMaxUser; i++)
        {
            _goUserSlot.EvtUserCard_SetDark((byte)i);
        }
        _goTableCard.EvtTableCard_SetDarkAll();

        for (byte i = 0; i < _bMaxUser; i++)
        {
            _goUserSlot.EvtUserCard_ResetEdge(i);
            // Seats with a positive return win this pot. When a winner's hand is enabled, its rank
            // is shown and compared, and <= lets a later seat win a tie. Example: seats 1 and 4
            // both at rank 500 leave iWinnerSeat at 4.
            if (pck.n64ReturnHi[i] > 0)
            {
                _goUserSlot.EvtUser_ReturnMoney(i, pck.n64ReturnHi[i]);
                _goUserSlot.EvtUser_SetWinner(i);

                if (tmpHandsInfo.rCardHand[i].bEnableHi > 0)
                {
                    _goUserSlot.EvtUser_Jokbo(i, tmpHandsInfo.rCardHand[i].dwPKHandHi);

                    if (uiPKHandHi <= tmpHandsInfo.rCardHand[i].dwPKHandHi)
                    {
                        uiPKHandHi = tmpHandsInfo.rCardHand[i].dwPKHandHi;
                        iWinnerSeat = (i);
                    }
                }
            }
        }

        //Show Winning Card
        Debug.Log("GameRoomNetHandler::OnResPotInfo PotIndex:" + pck.bPotIndex);
        // Winning cards are highlighted only for pot index 0, and only when some winner had an
        // enabled hand.
        if (pck.bPotIndex == 0 && iWinnerSeat >= 0)
        {
            Debug.Log("GameRoomNetHandler::OnResPotInfo iWinnerSeat:" + iWinnerSeat + " WinnerEnable:" + tmpHandsInfo.rCardHand[iWinnerSeat].bEnableHi);

            //Winning Jokbo
            _goUserChip.SetWinningHand_SetJokbo(uiPKHandHi);

            if (tmpHandsInfo.rCardHand[iWinnerSeat].bEnableHi > 0)
            {
                byte bCardNum;
                for (bCardNum = 0; bCardNum < 5; bCardNum++)
                {
                    // bCardHi entries above 1 are passed to the table cards as they are. Entries
                    // of 0 or 1 go to the winner's own card edges.
                    if (tmpHandsInfo.rCardHand[iWinnerSeat].bCardHi[bCardNum] > 1)
                    {
                        _goTableCard.EvtTableCard_SetWinnerEdge(tmpHandsInfo.rCardHand[iWinnerSeat].bCardHi[bCardNum]);
                    }
                    else
                    {
                        _goUserSlot.EvtUser_Winner((byte)iWinnerSeat);
                        _goUserSlot.EvtUserCard_SetEdge((byte)iWinnerSeat, tmpHandsInfo.rCardHand[iWinnerSeat].bCardHi[bCardNum]);
                    }
                }
            }
        }
        // Chips move to the winner. After 0.7 s the lock is released, the gauge and experience
        // refresh, and the first queued achievement starts; later ones follow from the popup close
        // callbacks.
        _goUserChip.EvtPotMoney_MoveToWinner(pck);

        yield return new WaitForSeconds(0.7f);

        NetworkLock = false;

        AssignManager.Instance.gameLVTopUI.updateGage();
        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();

        popNextAchieveQueue();
    }
    private IEnumerator OnResCardHandInfo(object packet)
    {
        MPSC_HO_CARDHAND_INFO pck = packet as MPSC_HO_CARDHAND_INFO;
        // Only the local seat's hand is highlighted. Other seats' packets only release the lock.
        if (pck.cSeat == GlobalData.g_bMySeat)
        {
            _goTableCard.EvtTableCard_ResetEdge();
            _goUserSlot.EvtUserCard_ResetEdge((byte)pck.cSeat);

            _goUserSlot.EvtUser_Jokbo((byte)pck.cSeat, pck.rCardHand.dwPKHandHi);
            _goHandRanking.SetHandRanking(pck.rCardHand.dwPKHandHi);

            // A hand value of 0 still resets edges and sets the ranking, but no card is
            // highlighted.
            if (pck.rCardHand.dwPKHandHi != 0)
            {
                string strLog = "OnResCardHandInfo ";
                for (int i = 0; i < 5; i++)
                {
                    strLog += i + "-" + pck.rCardHand.bCardHi[i] + ", ";

                    if (pck.rCardHand.bCardHi[i] > 1)
                    {
                        _goTableCard.EvtTableCard_SetEdge(pck.rCardHand.bCardHi[i]);
                    }
                    else
                    {
                        _goUserSlot.EvtUserCard_SetEdge((byte)pck.cSeat, pck.rCardHand.bCardHi[i]);
                    }
                }
            }
        }


        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResCheckOptionInfo(object packet)
    {
        MPBT_HO_CHECKOPTION_INFO pck = packet as MPBT_HO_CHECKOPTION_INFO;
        Debug.Log("MPBT_HO_CheckOptionInfo cSeat:" + pck.cSeat + " bType:" + pck.bType + " bCheck:" + pck.bCheck);
        if (pck.cSeat == GlobalData.g_bMySeat)
        {

        }
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnBuyinInfo(object packet)
    {
        MPSC_BUYIN_INFO pck = (packet as MPSC_BUYIN_INFO);

        if (GlobalData.g_bMySeat == pck.cSeat)
        {

        }
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnCloseInfo(object packet)
    {
        MPSC_CONNECT_CLOSE_RES pck = (packet as MPSC_CONNECT_CLOSE_RES);
        // Keeps the local total and the server's total so the money display can be updated before
        // returning to the lobby.
        GlobalData.tGAccountMoney = GlobalData.g_lTotAccount;
        GlobalData.tSTAccountMoney = (pck.n64TotalAccount);
        GlobalData.updateTopMoneyWithServerTotal();
        NetworkManager.instance.OnGotoCasinoLobby();
        // The lock is left set, so Update starts no further normal packets until its five-second
        // timeout. StopAllCoroutines ends every running handler, including this one.
        NetworkLock = true;
        StopAllCoroutines();
        yield break;
    }

    private IEnumerator OnSysMsg(object packet)
    {
        MPBT_MSG pck = packet as MPBT_MSG;

        if (pck.bType == 6)
        {
            _goUserSlot.EvtUser_Chat((byte)pck.cSeat, pck.pMsg);
        }
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnSysError(object packet)
    {
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnTransferInfo(object packet)
    {
        MPSC_TRANSFER_INFO pck = packet as MPSC_TRANSFER_INFO;
        Debug.Log("OnTransferInfo wTableNo:" + pck.trans_data.wTableNo);
        // A table number of 0 shows the transfer-failure popup. Otherwise the client disconnects,
        // waits one second, records the new table as a plain join and connects to the given
        // address and port.
        if (pck.trans_data.wTableNo != 0)
        {
            NetworkManager.instance.DisconnectFromGame();

            yield return new WaitForSeconds(1.0f);


            DataHelper.Instance().Overwrite<TargetGameTable>(
                    new TargetGameTable(pck.trans_data.wTableNo, 0, TargetGameTable.eJoinType.ROOM_CONNECT_JOIN, 0)
                );

            // The four entries of dwIp are joined in order with dots to form the address string.
            String ip_add =
                                String.Format("{0}.{1}.{2}.{3}", pck.trans_data.dwIp[0], pck.trans_data.dwIp[1],
                                                  pck.trans_data.dwIp[2], pck.trans_data.dwIp[3]);

            Debug.Log("OnTransferInfo Connect IP:" + ip_add + " port:" + pck.trans_data.wPort);
            NetworkManager.ConnectToGame(ip_add,
                                                     pck.trans_data.wPort);
        }
        else
        {
            PopupManager.Instance.CreatePopup_Ok(
                StringPack.STRING_TABLE_TRANSFER_FAIL);
        }
        // The lock is released only after the new connection has been requested, or after the
        // failure popup.
        NetworkLock = false;
    }

    private IEnumerator OnTournamentOption(object packet)
    {
        MPSC_HO_TournamentOption pck = (packet as MPSC_HO_TournamentOption);

        Debug.Log("OnTournamentOption bCurrentState:" + pck.bCurrentState + " dwRemainOrPassedTime:" + pck.dwRemainOrPassedTime + " bMaxLevel:" + pck.bMaxLevel + " dwRequireRebuyMoney:" + pck.lRequireRebuyMoney + " dwRebuyChips:" + pck.lRebuyChips + " dwRequireAddonMoney:" + pck.lRequireAddonMoney + " dwAddonChips:" + pck.lAddonChips);
        // Rebuy and add-on requirements are stored on the game manager. The packet's rebuy chips
        // are only logged.
        GameManager.Instance.lTournamentRebuyMoney = pck.lRequireRebuyMoney;
        GameManager.Instance.lTournamentAddonMoney = pck.lRequireAddonMoney;
        GameManager.Instance.lTournamentAddonChips = pck.lAddonChips;
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnTStatusInfo(object packet)
    {
        MPSC_T_StatusInfo pck = packet as MPSC_T_StatusInfo;

        Debug.Log("OnTStatusInfo Type:" + pck.bType + " Data:" + pck.n64Data);

        switch ((MPSC_T_StatusInfo.eType)(pck.bType))
        {
            case MPSC_T_StatusInfo.eType.eSI_FINAL_TABLE:
                {
                    // The final-table display is triggered only when n64Data is exactly 1. Every
                    // other status type is accepted and ignored.
                    if (pck.n64Data == 1)
                    {
                        _goUserSlot.OnFinal();
                    }
                    break;
                }
            case MPSC_T_StatusInfo.eType.eSI_END_REBUYADDON:
                break;
            case MPSC_T_StatusInfo.eType.eSI_CHANGE_TABLE:
                break;
            case MPSC_T_StatusInfo.eType.eSI_HAND_FOR_HAND:
            case MPSC_T_StatusInfo.eType.eSI_EARLY_END:
                break;
            case MPSC_T_StatusInfo.eType.eSI_TOURNAMENT_STATE:
                break;
            case MPSC_T_StatusInfo.eType.eSI_REBUYADDON_END:
                break;
            case MPSC_T_StatusInfo.eType.eSI_HIDE_PCARD:
                break;

        }

        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnTournamentStart(object packet)
    {
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnLevelInfo(object packet)
    {
        MPSC_LevelInfo pck = (packet as MPSC_LevelInfo);
        Debug.Log("OnLevelInfo bLevel:" + pck.bLevel + " n64Ante:" + pck.n64Ante + " Blind:" + pck.n64SBlind + "/" + pck.n64BBlind + " wRemainSec:" + pck.wRemainSec);

        // The new blinds are written into the stored table option as well as the labels, so later
        // readers of that option see the current level.
        DataHelper.Instance().Find<MPSC_HO_TABLE_OPTION>().n64SBlind = pck.n64SBlind;
        DataHelper.Instance().Find<MPSC_HO_TABLE_OPTION>().n64BBlind = pck.n64BBlind;

        _lSBlind = pck.n64SBlind;
        _lBBlind = pck.n64BBlind;

        _lbRoomNum.enabled = true;
        _lbRoomNum.text = String.Format("No:{0} | {1}/{2}",
                                    GameManager.Instance.dwTableNo,
                                    GameManager.Instance.ToStringMoney(_lSBlind, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL),
                                    GameManager.Instance.ToStringMoney(_lBBlind, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL));

        _lbBlind.enabled = true;

        _lbTime.enabled = true;

        // Restarts the level countdown that Update shows and decrements.
        _fLevelupTime = pck.wRemainSec;

        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnMoreChipsButton(object packet)
    {
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnMoreChipsInfo(object packet)
    {
        MPSC_MoreChipsInfo pck = (packet as MPSC_MoreChipsInfo);

        Debug.Log("OnMoreChipsInfo cSeat:" + pck.cSeat + " bMode:" + pck.bMode + " bButton:" + pck.bButton + " bWaitTime:" + pck.bWaitTime);
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnMoreChipsResult(object packet)
    {
        MPSC_MoreChipsResult pck = (packet as MPSC_MoreChipsResult);
        Debug.Log("MPSC_MoreChipsResult bErrorCode:" + pck.bErrorCode + " bButton:" + pck.bButton + " cSeat:" + pck.cSeat + " n64Chips:" + pck.n64Chips + " bMethod:" + pck.bMethod);

        if (pck.bErrorCode == 0)
        {
            _goUserSlot.EvtUser_SetPanMoney(pck.cSeat, pck.n64Chips);
        }
        else
        {
            PopupManager.Instance.CreatePopup_Ok("OnMoreChipsResult Error code(" + pck.bErrorCode + ")");
        }

        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnSemiInfo(object packet)
    {
        MPSC_SemiInfo pck = packet as MPSC_SemiInfo;
        Debug.Log("MPSC_SemiInfo wRank:" + pck.wRank + " (wRemaining:" + pck.wRemaining + " /wEntrants:" + pck.wEntrants + ") BreakTime:" + pck.tInBreakTime);

        _lbBlind.text = String.Format(StringPack.STRING_TOURNAMENT_INFO_1,
                            pck.wRemaining, pck.wEntrants);


        // Break time is reloaded only after the previous countdown has reached zero, so repeated
        // semi-info packets do not restart a running break timer.
        if (_fBreakTime <= 0.0f)
        {
            _fBreakTime = pck.tInBreakTime;
        }

        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnAchievementInfo(object packet)
    {
        MPSC_ACHIEVEMENT_INFO pck = (packet as MPSC_ACHIEVEMENT_INFO);

        // bType... bShareType picks the action: 0 calls showlevelUpByQuestReward, 4 showBigWin, 2
        // showJackpot, 1 showlevelUp and 8 showGamelevelUp; 16 raises userVipLv by one and opens
        // the VIP popup. Any other value shows nothing.
        if (GlobalData.g_bMySeat == pck.cSeatIdx)
        {
            if (pck.bShareType == 0)
                showlevelUpByQuestReward(pck);
            else if (pck.bShareType == 4)
                showBigWin(pck);
            else if (pck.bShareType == 2)
                showJackpot(pck);
            else if (pck.bShareType == 1)
                showlevelUp(pck);
            else if (pck.bShareType == 8)
                showGamelevelUp(pck);
            else if( pck.bShareType == 16)
            {
                GlobalData.userVipLv ++;
                showVipPop(this.gameObject);
            }
        }

        NetworkLock = false;
        yield break;
    }

    public void showVipPop(GameObject p_obj = null)
    {
        // Opens the account popup with showType 2 and p_obj as its callback object. The
        // achievement path passes this scene object.
        N_MyAccountPop pop = CPopupManager.Instance.showAccount().GetComponent<N_MyAccountPop>();
        pop.showType = 2;
        pop.callbackObj = p_obj;
    }

    private void showGamelevelUp(MPSC_ACHIEVEMENT_INFO pck)
    {
        // No popup close is awaited here, so the next queued achievement is started straight away.
        AssignManager.Instance.gameLVTopUI.gameLv = pck.nExtraData;
        AssignManager.Instance.gameLVTopUI.showAni();
        AssignManager.Instance.gameLVTopUI.showLvUpMsg();
        popNextAchieveQueue();
    }

    private IEnumerator OnResBankrupt(object packet)
    {
        MPSC_BANKRUPT pck = packet as MPSC_BANKRUPT;
        Debug.Log("OnResBankrupt dwBankruptSeatMark:" + pck.dwBankruptSeatMark);
        // Bits 0 through 8 of the mark stand for seats 0 through 8; for example, mark 18 (binary
        // 10010) marks seats 1 and 4. The local seat also gets the bankrupt and offer popups.
        for (int nNum = 0; nNum < 9; nNum++)
        {
            if ((pck.dwBankruptSeatMark & (1 << nNum)) > 0)
            {
                if (GlobalData.g_bMySeat == nNum)
                {
                    PopupManager.Instance.ShowBankup();
                    PopupManager.Instance.ShowOffer();
                }
                _goUserSlot.EvtUser_Bankrup(nNum);
            }
        }

        // Holds the queue for two seconds after marking bankrupt seats.
        yield return new WaitForSeconds(2.0f);
        NetworkLock = false;
    }

    private IEnumerator OnResQuestComplete(object packet)
    {
        MPSC_QUEST_COMPLETE pck = packet as MPSC_QUEST_COMPLETE;
        // The quest is registered first, so the completion check that follows can include it.
        QuestManager.Instance.RegisterCompleteQuest(pck.wQuestInx);
        QuestManager.Instance.CheckShowCompleteQuest();
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResBiggestMVP(object packet)
    {
        MPSC_BIGGEST_MVP pck = packet as MPSC_BIGGEST_MVP;
        // Only the first entry of szNickName is passed on.
        _goUserSlot.EvtUser_SetMVP(pck.szNickName[0]);
        NetworkLock = false;
        yield break;
    }

    private IEnumerator OnResHotPlayer(object packet)
    {
        NetworkLock = false;
        yield break;
    }

    public GameObject moveCamera;
    public Camera hoMainCamera;

    public GameObject moveTableObj;

    IEnumerator OnTableMoveReq(object packet)
    {
        moveTableObj.SetActive(true);

        moveCamera.SetActive(true);
        hoMainCamera.enabled = false;
        // The main camera is disabled, and the transition camera slides 1280 units to the right
        // over one second before the next scene loads.
        HotweenAnimation.MoveTo(moveCamera.transform, Vector3.right * 1280.0f, 0.0f, 1.0f, EaseType.AnimationCurve);

        yield return new WaitForSeconds(1.0f);

        // Reverses Start's reparenting and restores the top menu to full alpha before the Holdem
        // scene is loaded.
        AssignManager.Instance.goPanelTopMenu.transform.parent = AssignManager.Instance.transform;
        AssignManager.Instance.goPanelTopMenu.GetComponent<UIPanel>().alpha = 1.0f;


        Application.LoadLevel("Holdem");



        NetworkLock = false;
    }

    private IEnumerator OnAccountAni(object packet)
    {
        MPSC_HO_ACCOUNT_ANI pck = packet as MPSC_HO_ACCOUNT_ANI;
        // Nine seats are checked, and only an entry of exactly 1 triggers the recharge effect.
        for (int i = 0; i < 9; i++)
        {
            if (pck.bAccountChanged[i] == 1)
            {
                _goUserSlot.EvtUser_SetReCharge((sbyte)i);
            }
        }

        NetworkLock = false;
        yield break;
    }

}
