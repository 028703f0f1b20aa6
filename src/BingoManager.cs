/*
 * Runs the client side of a bingo table by turning server packets into board, money, social and
 * achievement updates. OnPacket and OnQuickPacket put packets into queues. Update takes at most
 * one packet per frame, looks up its runtime type in handlerTable and runs the matching handler as
 * a coroutine. Outgoing game packets wait in sendPacketQueue and leave only after table info has
 * arrived, no index check is pending and the game is not closing. nSendIdx and nRecvIdx are
 * reported by checkingConnect, and the MPSC_BG_INDEX_INFO reply either forces a reconnect or
 * restores the counters. The last region fetches golden ball offers through the MGAS client and
 * starts the in-app purchase.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class BingoManager : MonoBehaviour
{
    /// <summary>
    /// Each handler takes the boxed packet and returns an IEnumerator so Update can start it with
    /// StartCoroutine. Every handler registered below ends with yield break and never yields before
    /// that, so it finishes within the frame it starts.
    /// </summary>
    private delegate IEnumerator PacketHandler(object packet);
    /// <summary>
    /// Lookups use GetType(), so only the exact registered type matches. A packet of a subclass is
    /// treated as unhandled.
    /// </summary>
    private Dictionary<Type, PacketHandler> handlerTable;

    public static N_SoundPlayer sndPlayer;

    public BingoObjManager objManager;
    public BingoBoardManager boardManager;
    public BingoUserManager userInfoManager;

    public N_UITKTextNumUpdater earnMoney;

    public GameObject blockColliderPre;
    private GameObject topMenuBlockObj;
    private PanelTopUIMenu scrTopMenu;

    public GameObject nguiTopAnchor;
    public MS_LEVEL_LIMIT slotOptionInfo;

    private UInt32 dwShareReward;
    private bool isCanStart = false;

    public byte blindStep = 0;
    public Byte boardCardCnt;

    public GameObject uiblock;
    public GameObject goBtnMenu;

    private void InitHandlerTable()
    {
        // Builds the table only once. Dictionary.Add throws on a duplicate key, so running the
        // registrations a second time would fail.
        if (handlerTable != null)
        {
            return;
        }

        handlerTable = new Dictionary<Type, PacketHandler>();
        handlerTable.Add(typeof(MPSC_BG_INDEX_INFO), OnIndexInfo);
        handlerTable.Add(typeof(MPSC_BG_TABLE_INFO), OnResTableInfo);     // 테이블 접속
        handlerTable.Add(typeof(MPBT_BG_NEXT_GAME), OnNextGame);
        handlerTable.Add(typeof(MPSC_BG_UNFINISHED_INFO), OnUnfinished);

        handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT), OnResChangeAccount);  // 머니 증가
        handlerTable.Add(typeof(MPSC_BGIDX_START_GAME), OnIDXStartGame);   //게임 시작
        handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES), OnCloseInfo);     // 게임 끝
        handlerTable.Add(typeof(MPSC_PLAYER_STATE), OnPlayerState);
        handlerTable.Add(typeof(MPSC_R_STATUS_INFO), OnResRStatusInfo);   // 롤링 제트팟 받음
        handlerTable.Add(typeof(MPSC_BGIDX_RESULT_INFO), OnResultInfo);  // 결과

        handlerTable.Add(typeof(MPSC_SEATDOWN_CASINO), OnResCasinoSeatDown);
        // 소셜정보
        handlerTable.Add(typeof(MPSC_SOCIAL_INFO), OnSocialInfo);
        handlerTable.Add(typeof(MPSC_SOCIAL_CHANGE), OnSocialChange);
        handlerTable.Add(typeof(MPSC_SOCIAL_USER_ENTER), OnSocialUserEnter);
        handlerTable.Add(typeof(MPSC_SOCIAL_USER_LEAVE), OnSocialUserLeave);

        handlerTable.Add(typeof(MPSC_SOCIAL_PAYMENT), OnPointPayment);
        handlerTable.Add(typeof(MPBT_PLAYER_EMOTICON), OnSysMsg);

        handlerTable.Add(typeof(MPSC_QUEST_COMPLETE), OnResQuestComplete);

        // MS_LEVEL_LIMIT goes through the same dispatch as server packets. Its handler keeps it in
        // slotOptionInfo.
        handlerTable.Add(typeof(MS_LEVEL_LIMIT), OnUserLevelLimit);

        // 추가 아이템
        handlerTable.Add(typeof(MPSC_BG_USABLE_EXITEM), OnUsableExItem); //프로토 인앱결제
        handlerTable.Add(typeof(MPSC_BGIDX_GOLDEN_BALL_INFO), OnGolenBallInfo);

    }

    void Awake()
    {
        // Cleared so the first sendNextGame call can go out. sendBoardSelectInfo, sendNextGame and
        // OnUnfinished set it again.
        isNextGameStart = false;
        // OnPlayerState compares incoming user numbers with this value to find events for the
        // local player.
        GlobalData.g_iMyUserNo = DataHelper.Instance().Find<UserNo>().userNo;
        // The managers are looked up in the scene by type. FindObjectOfType returns null when no
        // such object exists, and later member calls on it would then throw.
        sndPlayer = FindObjectOfType(typeof(N_SoundPlayer)) as N_SoundPlayer;
        objManager = FindObjectOfType(typeof(BingoObjManager)) as BingoObjManager;
        boardManager = FindObjectOfType(typeof(BingoBoardManager)) as BingoBoardManager;
        userInfoManager = FindObjectOfType(typeof(BingoUserManager)) as BingoUserManager;

        // On 4:3 screens the menu button stays hidden. The earned-money label moves to y = -281.1
        // and keeps its x and z.
        if (N_Utils.is4x3Resolution())
        {
            goBtnMenu.SetActive(false);

            earnMoney.transform.localPosition = new Vector3(earnMoney.transform.localPosition.x, -281.1f, earnMoney.transform.localPosition.z);
        }

    }

    void Start()
    {
        // WaitForSeconds uses scaled time, so the loading delay, the index-check wait and
        // MoneyEffect depend on this scale being 1.
        Time.timeScale = 1.0f;

        SceneManager.Instance.SetSceneObject(gameObject);

        sndPlayer.playBGM(82);

        // Start runs before the first Update, so the table exists when Update first calls
        // ContainsKey on it.
        InitHandlerTable();

        N_AchieveManager.Instance.initAchieveManager();
        // Once the achievement manager has run out of items, OnAllAhieveOut requests the next
        // game. Items passed back to OnUnHandleAhieveOut are dispatched only when they are social
        // payment packets.
        N_AchieveManager.Instance.achieveAllOutCallBack = OnAllAhieveOut;
        N_AchieveManager.Instance.unHandleAchieveOutCallBack = OnUnHandleAhieveOut;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Moves the shared top menu panel under this scene's NGUI anchor, so it is placed with
        // this scene's UI.
        AssignManager.Instance.goPanelTopMenu.transform.parent = nguiTopAnchor.transform;

        scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
        scrTopMenu.Init(gameObject);

        // Creates the collider instance at the origin of the top menu's click sensor. Its layer is
        // set to default here and again in OnClickMenu.
        topMenuBlockObj = Instantiate(blockColliderPre) as GameObject;
        topMenuBlockObj.transform.parent = scrTopMenu.goSensorClick.transform;
        topMenuBlockObj.transform.localPosition = Vector3.zero;
        topMenuBlockObj.name = "blockCollider";
        topMenuBlockObj.layer = GameDefine.LAYER_DEFAULT;

        PopupManager.Instance.ClearLoading();
    }

    public uint getPurchasedProductId()
    {
        return (uint)purchasedProductId;
    }
    IEnumerator testInterval()
    {
        yield return new WaitForSeconds(2);

        yield break;
    }

    /// <summary>
    /// Starts a round. Any golden ball purchase id is reset and the golden number is cleared.
    /// initBoard runs before setBoardsData so the packet's boards are loaded onto a freshly reset
    /// board, then ball retrieval starts and the delayed loader is cancelled.
    /// </summary>
    IEnumerator OnIDXStartGame(object packet)
    {
        MPSC_BGIDX_START_GAME pck = (MPSC_BGIDX_START_GAME)packet;

        // Zeroed each round, so getPurchasedProductId returns a nonzero id only after
        // onGoldenBallPurchaseSuccess in the current round.
        purchasedProductId = 0;

        boardManager.initBoard();
        boardManager.bGoldenNumber = null;
        boardManager.setBoardsData(pck.bg_game);

        boardManager.startBallGet();

        clearLoading();

        yield break;
    }

    /// <summary>
    /// Handles a round result. It updates free cards, shows the result, stores level points and
    /// advances the game-level UI, then may queue a time bonus request.
    /// </summary>
    IEnumerator OnResultInfo(object packet)
    {
        MPSC_BGIDX_RESULT_INFO pck = (MPSC_BGIDX_RESULT_INFO)packet;

        clearLoading();

        objManager.setFreeCard(pck.bFreeBoardsCnt);

        // The UI block stays on while the result is shown. OnNextGame and OnUnfinished turn it off
        // again.
        uiblock.SetActive(true);

        objManager.showResult(pck);

        GlobalData.g_lFPPoint = pck.n64LevelPoint;

        // gamePoint grows by the current total bet on every result. sendBoardSelectInfo also adds
        // the total bet when the buy uses no free card.
        AssignManager.Instance.gameLVTopUI.gamePoint += objManager.getTotalBet();

        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();

        // 경험치 UI 연출
        AssignManager.Instance.gameLVTopUI.updateGage();

        // Paces the level animation with a counter. With boardGameResultShowCnt = 3, the animation
        // plays after the 3rd, 6th and 9th result, and the counter goes back to 0 each time.
        AssignManager.Instance.gameLVTopUI.gameResultCnt++;
        if (AssignManager.Instance.gameLVTopUI.gameResultCnt >= AssignManager.Instance.gameLVTopUI.boardGameResultShowCnt)
        {
            AssignManager.Instance.gameLVTopUI.showAni();
            AssignManager.Instance.gameLVTopUI.gameResultCnt = 0;
        }

      

        // The time bonus request is queued only while PlayerPrefs has no "timebonus" key. The
        // callback checks the key again before registering anything.
        if (!PlayerPrefs.HasKey("timebonus")) //이전에 확인하지 않은 경우
        {
            AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create()
                        .SetController("/TimeBonus")
                        .SetParam(new MGASClient.MGASSetParam(delegate (MGASClient.MGASElement el) {
                            // Returning false means the parameters could not be filled because the
                            // user serial or login token is missing. Otherwise the URI gets USN,
                            // token and 0, in that order.
                            if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
                                return false;

                            el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken).AddURiParam(0);

                            return true;
                        }))
                        .SetCallback(new MGASClient.MGASCallback(ApiTimeBonusCallback)));
        }

        yield break;
    }
    /// <summary>
    /// Handles the time bonus reply. Only PROC_STAT "00" registers a bonus, using BONUS_TYPE and
    /// REMAIN_SECOND from List. Codes 21, 22, 23 and any other value do nothing. A non-success
    /// result only logs.
    /// </summary>
    private void ApiTimeBonusCallback(MGASClient.RESULT result, string text)
    {
        if (result == MGASClient.RESULT.SUCCESS)
        {
            Debug.Log(string.Format("CBApiTimeBonusCollect => {0}", text));

            var json = JSON.Parse(text);
            if (json == null)
                return;

            Debug.Log("HeroSlotManager::ReceiveApi Node:" + json.ToString());
            switch (json["Result"]["PROC_STAT"].Value)
            {
                case "00":
                    // Checked again because the key may have been stored after the request was
                    // queued. A stored key always wins over a late reply.
                    if (PlayerPrefs.HasKey("timebonus"))
                        return;

                    int _type = json["List"]["BONUS_TYPE"].AsInt;
                    int _timer = json["List"]["REMAIN_SECOND"].AsInt;

                    GameManager.Instance.RegisterTimeBonus(_type, _timer);
                    break;
                case "21": //Out of Time
                    break;
                case "22": //Already Racieved
                    break;
                case "23": //Is Not You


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
    /// Stores the level-limit options, then rebuilds the toggle buttons from them.
    /// </summary>
    IEnumerator OnUserLevelLimit(object packet)
    {
        Debug.LogWarning("OnUserLevelLimit" + packet);  
        slotOptionInfo = (MS_LEVEL_LIMIT)packet;

        objManager.initToggleBts();

        yield break;
    }

    /// <summary>
    /// Shows the top UI and hides the menu button. OnTopUIClose brings the button back.
    /// </summary>
    public void OnClickMenu()
    {
        scrTopMenu.TopUIShow(true);
        topMenuBlockObj.layer = GameDefine.LAYER_DEFAULT;
        goBtnMenu.SetActive(false);
    }

    public void OnTopUIClose()
    {
        goBtnMenu.SetActive(true);
    }

    /// <summary>
    /// Handles the table-entry reply. Bet chips, reward multiplier, free cards, jackpot data, extra
    /// times and blind step are copied into the managers. isCanStart is then set, which opens
    /// Update's send gate. The social info request and the index check follow, and the check keeps
    /// the queue closed until OnIndexInfo answers.
    /// </summary>
    IEnumerator OnResTableInfo(object packet)
    {
        MPSC_BG_TABLE_INFO pck = (MPSC_BG_TABLE_INFO)packet;

        dwShareReward = pck.dwShareReward;

        objManager.betReward = pck.wRewardMultiply;
        objManager.setBetChips(pck.n64BetChip);
        objManager.setFreeCard(pck.bFreeBoardsCnt);

        objManager.bJackpotPercent = pck.bJackpotPercent;

        boardManager.setJackpotBall(pck.bJackpotBall);

        boardManager.lastExtraTime = pck.bExtraTimes;
        blindStep = pck.bBlindStep;
        isCanStart = true;

        // Sent straight through NetworkManager rather than sendPacketQueue, so isCheckingPackIndex
        // does not hold it back.
        sendSocialInfoReq();
        checkPackIndex();

        yield break;
    }

    /// <summary>
    /// Resumes a game that was still running. isNextGameStart is set so sendNextGame is ignored.
    /// The continue popup appears only when coming from the lobby. Clearing isCheckingPackIndex
    /// reopens the send queue without waiting for the index reply.
    /// </summary>
    IEnumerator OnUnfinished(object packet)
    {
        isNextGameStart = true;
        if (N_GData.instance.isPreSceneLobby)
        {
            isContinuePopActive = true;
            PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_BINGO_GAME_CONTINUE, playGameContinue, false);
        }
        isCheckingPackIndex = false;

        MPSC_BG_UNFINISHED_INFO pck = (MPSC_BG_UNFINISHED_INFO)packet;

        boardCardCnt = pck.bg_game.bBoardsCnt;

        // The board count is 1-based and the selection index is 0-based, so 4 boards selects index
        // 3.
        objManager.boardSelectGroup.SelectedIndex = pck.bg_game.bBoardsCnt - 1;
        objManager.boardBetSelectGroup.SelectedIndex = pck.bg_game.bBetPerCardIdx;

        // Order matters. Unused boards are hidden and the board is reset, then the golden number
        // is set (null when the packet has none). The boards are loaded next, and only then is the
        // saved progress replayed onto them.
        boardManager.hideNotUserBoards();
        boardManager.initBoard();
        if (pck.golden_Info != null)
        {
            boardManager.bGoldenNumber = pck.golden_Info.bGoldenBall;
        }
        else
        {
            boardManager.bGoldenNumber = null;
        }
        boardManager.setBoardsData(pck.bg_game);
        boardManager.setContinueGame(pck.bg_game_process);

        uiblock.SetActive(false);

        yield break;
    }

    public bool isContinuePopActive;

    public void playGameContinue()
    {
        isContinuePopActive = false;
    }

    IEnumerator OnNextGame(object packet)
    {
        clearLoading();

        uiblock.SetActive(false);

        objManager.showBoardSelectPop();
        PopupManager.Instance.showJackpotGuide(GameDefine.GTYPE_INNER_BINGO,StringPack.STRING_JACKPOT_GUIDE, 0, 0, null);

        yield break;
    }

    /// <summary>
    /// Buys boards for the next round. The check uses the money left after the bet: with 1000 money
    /// and a total bet of 1200 the result is -200, and without a free card the store popup opens
    /// and false is returned. On success the buy packet is queued and the delayed loader starts.
    /// When no free card is used, the bet is also taken from local money and added to points before
    /// the server replies.
    /// </summary>
    public bool sendBoardSelectInfo(Byte bBoardsCnt, Byte bBetPerCardIdx)
    {
        Int64 myUserMoney = GlobalData.g_lGameMoney;

        isNextGameStart = true;

        myUserMoney -= objManager.getTotalBet();

        if (myUserMoney < 0 && objManager.freeCardCnt == 0)
        {
            Debug.LogWarning("Error not Money");
            PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_STORE_GETCHIP, PopupManager.Instance.ShowStore, false);
            return false;
        }

        MPCS_BGIDX_BUY_BOARDS pck = new MPCS_BGIDX_BUY_BOARDS();
        pck.HWord = FPPacketBG.HPD_BG;
        pck.LWord = FPPacketBG.MPCS_BGIDX_BUY_BOARDS_TAG;
        pck.bBoardsCnt = bBoardsCnt;
        boardCardCnt = bBoardsCnt;

        boardManager.hideNotUserBoards();

        pck.bBetPerCardIdx = bBetPerCardIdx;

        // This enqueue and Update's dequeue lock on the same queue object.
        lock (sendPacketQueue)
        {
            sendPacketQueue.Enqueue(pck);
        }

        // The loader shows after one second unless a reply handler calls clearLoading first.
        addLoading();

        if (objManager.freeCardCnt == 0)
        {
            GlobalData.g_lFPPoint += objManager.getTotalBet();

            AssignManager.Instance.gameLVTopUI.gamePoint += objManager.getTotalBet();

            scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();

            Debug.Log("getTotalBet " + objManager.getTotalBet());

            GlobalData.SetUserGameMoney(myUserMoney);

            scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(GlobalData.g_lTotAccount, 0.5f);
        }

        return true;
    }

    /// <summary>
    /// Null packets are ignored. Non-null packets wait for the same send gate in Update as board
    /// purchases.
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
    /// Packets here are dispatched only while NetworkLock is false. quickPacketQueue is always
    /// served before this queue. 64 is only the starting capacity, and the queues grow past it.
    /// </summary>
    Queue<object> packetQueue = new Queue<object>(64);
    Queue<object> quickPacketQueue = new Queue<object>(64);
    Queue<object> achieveQueue = new Queue<object>(64);
    Queue<HS_PK_HEADER> sendPacketQueue = new Queue<HS_PK_HEADER>(64);

    /// <summary>
    /// While true, Update dispatches no received packets but still sends. Several handlers set it
    /// back to false when they finish.
    /// </summary>
    bool networkLock;

    bool NetworkLock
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

    /// <summary>
    /// Counts of sent and received game packets. checkingConnect reports them, and OnIndexInfo
    /// overwrites them with the server's values.
    /// </summary>
    public int nSendIdx;
    public int nRecvIdx;

    public int getSendPackCnt()
    {
        return sendPacketQueue.Count;
    }

    // Update is called once per frame
    void Update()
    {
        if (NetworkManager.instance != null)
        {
            // Polled once per frame before the queues are serviced.
            NetworkManager.instance.PopPacket();
        }

        lock (sendPacketQueue)
        {
            // Sending needs table info received, no pending index check and no close in progress.
            // At most one packet leaves per frame, and nSendIdx counts each one.
            if (isCanStart == true && isCheckingPackIndex == false && isCloseGame == false)
            {
                HS_PK_HEADER pck = (sendPacketQueue.Count > 0) ? sendPacketQueue.Dequeue() : null;

                if (pck != null)
                {
                    NetworkManager.SendPacketToGame(pck);
                    nSendIdx++;
                }
            }
        }

        // At most one received packet is dispatched per frame. A waiting quick packet is taken
        // first, and the return then skips the normal queue, so normal packets wait until the
        // quick queue is empty.
        if (NetworkLock == false)
        {
            lock (quickPacketQueue)
            {
                object p = (quickPacketQueue.Count > 0) ? quickPacketQueue.Dequeue() : null;

                if (p != null)
                {
                    Type packetType = p.GetType();
                    if (handlerTable.ContainsKey(packetType))
                    {
                        Debug.Log("Quick Packet Queue Deque! " + packetType.Name);
                        StartCoroutine(handlerTable[packetType](p));
                    }

                    // Returns even when the quick packet had no handler, so that frame still
                    // dispatches nothing from packetQueue.
                    return;
                }
            }

            lock (packetQueue)
            {
                object p = (packetQueue.Count > 0) ? packetQueue.Dequeue() : null;

                if (p == null)
                {
                    return;
                }

                Type packetType = p.GetType();

                if (handlerTable.ContainsKey(packetType))
                {
                    Debug.Log("Packet Queue Deque! " + packetType.Name);
                    StartCoroutine(handlerTable[packetType](p));
                }
                else
                {
                    // Unregistered types are logged and dropped, not re-queued.
                    Debug.Log("Received Game Packet, but Not handled. " + p.GetType().Name);
                }
            }
        }
    }

    /// <summary>
    /// Resets both counters to 0, so the next index check reports a fresh start.
    /// </summary>
    public void resetPacketIndex()
    {
        nSendIdx = 0;
        nRecvIdx = 0;
    }

    /// <summary>
    /// Runs a handler at once, bypassing both queues and NetworkLock. A packet whose type has no
    /// handler is ignored silently.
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
    /// Restarts a one-second timer using the string overloads. The loader appears only if
    /// clearLoading does not stop the timer first, so fast replies never show it.
    /// </summary>
    public void addLoading()
    {
        StopCoroutine("addLoadingInterval");
        StartCoroutine("addLoadingInterval");
    }

    public void clearLoading()
    {
        StopCoroutine("addLoadingInterval");
        CPopupManager.Instance.ClearLoading();
    }

    IEnumerator addLoadingInterval()
    {
        yield return new WaitForSeconds(1.0f);
        CPopupManager.Instance.AddLoading();
    }

    /// <summary>
    /// Sorts incoming packets. Start and result packets bump nRecvIdx when they arrive.
    /// Achievements with one of the four win share types go straight to the achievement manager and
    /// are popped. Other achievements are held for the result flow. Social payments go to the
    /// achievement manager, and everything else is queued for Update.
    /// </summary>
    public void OnPacket(object pck)
    {
        Type packetType = pck.GetType();
        Debug.Log("OnPacket ####### " + packetType.ToString());

        // Only these two types are counted, and checkingConnect reports this count as nRecvIdx.
        if (typeof(MPSC_BGIDX_START_GAME) == packetType || typeof(MPSC_BGIDX_RESULT_INFO) == packetType)
        {
            nRecvIdx++;
        }

        if (typeof(MPSC_ACHIEVE_INFO) == packetType)
        {
            MPSC_ACHIEVE_INFO mPck = (MPSC_ACHIEVE_INFO)pck;
            if (mPck.wShareType == GameDefine.STYPE_WIN2000 || mPck.wShareType == GameDefine.STYPE_WIN5000 || mPck.wShareType == GameDefine.STYPE_WIN10000 || mPck.wShareType == GameDefine.STYPE_WIN20000)
            {
                isNowAchievePopShow = true;
                N_AchieveManager.Instance.addAchieve(pck);
                N_AchieveManager.Instance.popNextAchieve();
            }
            else
            {
                // Only one held achievement is kept. A second non-win achievement replaces the
                // first before it is shown.
                idxAchievePck = pck;
            }
        }
        else if (typeof(MPSC_SOCIAL_PAYMENT) == packetType)
        {
            isNowAchievePopShow = true;
            N_AchieveManager.Instance.addAchieve(pck);
            N_AchieveManager.Instance.popNextAchieve();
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
    /// Quick packets skip OnPacket's sorting and counting and are dispatched before any normal
    /// packet.
    /// </summary>
    public void OnQuickPacket(object pck)
    {
        lock (quickPacketQueue)
        {
            quickPacketQueue.Enqueue(pck);
        }
    }

    /// <summary>
    /// When the app resumes (pause is false), the lobby flag and index-check flag are cleared.
    /// isCanStart also goes false, which closes the send gate until a new table info reopens it.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (!pause)
        {
            N_GData.instance.isPreSceneLobby = false;
            isCheckingPackIndex = false;
            isCanStart = false;
        }
    }

    public bool isCheckingPackIndex;

    bool isCloseGame;

    /// <summary>
    /// The flag lets only one check run at a time. It also blocks Update's sending until
    /// OnIndexInfo or OnUnfinished clears it.
    /// </summary>
    private void checkPackIndex()
    {
        if (isCheckingPackIndex == true) return;

        isCheckingPackIndex = true;

        StopCoroutine("checkingConnect");
        StartCoroutine("checkingConnect");
    }

    /// <summary>
    /// Waits 0.1 s, then waits frame by frame while the game connection is down or an in-app
    /// purchase is pending. It then reports both counters. The packet goes straight to
    /// NetworkManager because Update's send gate stays shut during the check.
    /// </summary>
    IEnumerator checkingConnect()
    {
        yield return new WaitForSeconds(0.1f);

        // Once isCanStart is false, a lost connection no longer keeps this loop waiting; only a
        // pending purchase does.
        while ((NetworkManager.isGameNetConnected() == false && isCanStart == true) || AndroidManager.Instance.waitingForInAppPurchase)
        {
            yield return 0;
        }

        MPCS_BG_CHECK_INDEX pck = new MPCS_BG_CHECK_INDEX();
        pck.HWord = FPPacketBG.HPD_BG;
        pck.LWord = FPPacketBG.MPCS_BG_CHECK_INDEX_TAG;
        pck.nSendIdx = nSendIdx;
        pck.nRecvIdx = nRecvIdx;

        NetworkManager.SendPacketToGame(pck);
    }

    public void sendSocialInfoReq()
    {
        MPCS_EMPTY pck = new MPCS_EMPTY();
        pck.HWord = FPPacket.HPD_CASINO_SYS;
        pck.LWord = FPPacket.MPCS_SOCIAL_INFO_REQ_TAG;
        NetworkManager.SendPacketToGame(pck);
    }

    /// <summary>
    /// When bNeedReset is 1, it reconnects to the current game and leaves isCheckingPackIndex set,
    /// so sending stays blocked. Otherwise it adopts the server's counters and reopens sending.
    /// After a failed purchase it also closes popups and the loader. NetworkLock is cleared in both
    /// cases.
    /// </summary>
    IEnumerator OnIndexInfo(object packet)
    {
        MPSC_BG_INDEX_INFO pck = (MPSC_BG_INDEX_INFO)packet;

        if (pck.bNeedReset == 1)
        {
            NetworkManager.instance.tryConnectToNowGame(true);
        }
        else
        {
            nSendIdx = pck.nSendIdx;
            nRecvIdx = pck.nRecvIdx;

            isCheckingPackIndex = false;

            if (isPurchaseFail)
            {
                CPopupManager.Instance.CloseAll();
                CPopupManager.Instance.ClearLoading();
                isPurchaseFail = false;
            }
        }

        NetworkLock = false;

        yield break;
    }

    /// <summary>
    /// Adds the server's deltas to both totals and does not replace them, unlike the seat-down
    /// handler.
    /// </summary>
    IEnumerator OnResChangeAccount(object packet)             //  머니 증가
    {
        MPSC_CHANGE_ACCOUNT pck = (MPSC_CHANGE_ACCOUNT)packet;

        GlobalData.userTotalAccount += pck.n64DBAccount;
        GlobalData.userTotalPlayingAccount += pck.n64InplayMoney;
        GlobalData.updateTopMenuMoney();
        Debug.Log(" OnResChangeAccount " + pck.n64DBAccount + " " + pck.n64InplayMoney);

        NetworkLock = false;

        yield break;
    }

    /// <summary>
    /// Closes the send gate. Queued packets stay in sendPacketQueue but are no longer sent.
    /// </summary>
    public void onGameClose()
    {
        isCloseGame = true;
    }

    /// <summary>
    /// Keeps the local total and the server total before refreshing the displayed money, then
    /// returns to the casino lobby. It closes the send gate, and StopAllCoroutines ends the
    /// coroutines still running on this component, such as the loader timer, the index check and
    /// MoneyEffect.
    /// </summary>
    IEnumerator OnCloseInfo(object packet)
    {
        MPSC_CONNECT_CLOSE_RES pck = (MPSC_CONNECT_CLOSE_RES)packet;

        GlobalData.tGAccountMoney = GlobalData.g_lTotAccount;
        GlobalData.tSTAccountMoney = pck.n64TotalAccount;

        GlobalData.updateTopMoneyWithServerTotal();

        NetworkManager.instance.OnGotoCasinoLobby();

        isCloseGame = true;

        StopAllCoroutines();

        yield break;
    }

    IEnumerator OnPlayerState(object packet)   // 상태 변화
    {
        MPSC_PLAYER_STATE pck = (MPSC_PLAYER_STATE)packet;

        Debug.Log("OnPlayerState bEventType:" + pck.bEventType);

        // Only an event of type 0 for the local user opens the bankup and offer popups.
        if (pck.nUserNo == GlobalData.g_iMyUserNo && pck.bEventType == 0)
        {
            PopupManager.Instance.ShowBankup();
            PopupManager.Instance.ShowOffer();
        }

        NetworkLock = false;

        yield break;
    }

    IEnumerator OnResRStatusInfo(object packet)   //  롤링 제트팟 받음
    {
        MPSC_R_STATUS_INFO pck = (MPSC_R_STATUS_INFO)packet;

        // Only the jackpot status type updates the top menu and the table's jackpot text. Other
        // types just clear NetworkLock.
        if (pck.bType == eRSTATUS_TYPE.RSTATUS_JACKPOT)
        {
            AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().OnJackpotRenew(pck.n64Data);  // 제트팟 Set
            objManager.setJackpotTxt(pck.n64Data);
        }

        NetworkLock = false;

        yield break;
    }

    IEnumerator OnSysMsg(object packet)     // 이모티콘
    {
        MPBT_PLAYER_EMOTICON pck = (MPBT_PLAYER_EMOTICON)packet;

        Debug.Log("Emoticon ________________________________________ : " + pck.pMsg);

        userInfoManager.showEmoticon(pck.nUserNo, pck.pMsg);

        yield break;
    }

    IEnumerator OnResSeatInfo(object packet)  //착석 유저 정보 수신
    {
        MPSC_SEAT_INFO pck = (MPSC_SEAT_INFO)packet;

        userInfoManager.setSeatState(pck);

        yield break;
    }

    /// <summary>
    /// Overwrites the account totals and the level data with the server's values, and keeps the
    /// seat number.
    /// </summary>
    IEnumerator OnResCasinoSeatDown(object packet)  // 착석
    {
        MPSC_SEATDOWN_CASINO pck = (MPSC_SEATDOWN_CASINO)packet;

        GlobalData.userTotalAccount = pck.n64DBAccount;
        GlobalData.userTotalPlayingAccount = pck.n64InplayMoney;

        GlobalData.g_bMySeat = pck.cSeat;
        GlobalData.g_bLevel = pck.bLevel;
        GlobalData.g_lFPPoint = pck.n64LevelPoint;

        // 로비 레벨, 케쉬 셋팅
        AssignManager.Instance.gameLVTopUI.gameLv = pck.bGLevel;
        AssignManager.Instance.gameLVTopUI.gamePoint = pck.n64GLevelPoint;

        yield break;
    }

    /// <summary>
    /// Same reset as resuming the app: sending stays blocked until a new table info sets isCanStart
    /// again.
    /// </summary>
    public void OnGameServerDisConnected()
    {
        N_GData.instance.isPreSceneLobby = false;
        isCheckingPackIndex = false;
        isCanStart = false;
        Debug.Log("OnGameServerDisConnected");
    }

    /// <summary>
    /// Zero or negative gains show no coin effect.
    /// </summary>
    public void showCointEffect(Int64 p_gainMoney)
    {
        if (p_gainMoney <= 0) return;

        CPopupManager.Instance.showEarnMoneyCoinEff(p_gainMoney, 0, objManager.getTotalBet());
    }

    /// <summary>
    /// Plays the win animation on a timed sequence. The earned label counts up from 0 over 0.7 s.
    /// The playing account grows at once, but the top menu shows it only at 1.0 s. The label hides
    /// at 2.5 s, and at 3.8 s the top menu and button are restored, except on 4:3 screens.
    /// </summary>
    IEnumerator MoneyEffect(Int64 earn)
    {
        if (!N_Utils.is4x3Resolution())
        {
            //먼저 탑메뉴를 내리고,
            scrTopMenu.TopUIShow(false);
        }

        goBtnMenu.SetActive(false);

        PassCoin coin = new PassCoin();
        coin.lEarn = earn;
        // The coin animation's total bet is the first bet chip times 30; a first chip of 100 gives
        // 3000.
        coin.lTotalBet = objManager.n64BetChip[0] * (30);
        scrTopMenu.CoinAnimation(coin, false);

        earnMoney.gameObject.SetActive(true);
        // Both values are zeroed so the tween counts from 0, not from the last win.
        earnMoney.longValue = 0;
        earnMoney.originalValue = 0;

        earnMoney.setLabelLongTextTween(earn, 0, 0.7f);  // 게임에서 번 돈

        GlobalData.userTotalPlayingAccount += earn;           // 가산점 추가

        yield return new WaitForSeconds(1.0f);

        GlobalData.updateTopMenuMoney();

        yield return new WaitForSeconds(1.5f);

        earnMoney.gameObject.SetActive(false);

        yield return new WaitForSeconds(1.3f);

        if (!N_Utils.is4x3Resolution())
        {
            scrTopMenu.TopUIHide();  
            goBtnMenu.SetActive(true);
        }
    }

    /// <summary>
    /// Copies the first nPlayerCnt boards into a 12-slot array. Slots past nPlayerCnt stay null
    /// when passed to addUsersInfo.
    /// </summary>
    IEnumerator OnSocialInfo(object packet)
    {
        MPSC_SOCIAL_INFO pck = (MPSC_SOCIAL_INFO)packet;

        objManager.socialPoint = pck.n64TablePoint;
        objManager.setSocialBingoCnt(pck.n64SocialCurent, pck.n64SocialEnd);

        MS_SOCIALBOARD2[] socialData = new MS_SOCIALBOARD2[12];

        for (int i = 0; i < pck.nPlayerCnt; i++)
        {
            socialData[i] = pck.rSocialBoard[i];
        }

        userInfoManager.addUsersInfo(socialData);

        yield break;
    }

    IEnumerator OnSocialChange(object packet)
    {
        MPSC_SOCIAL_CHANGE pck = (MPSC_SOCIAL_CHANGE)packet;

        // Only the current social value comes with a change, so 0 is passed as the second
        // argument.
        objManager.setSocialBingoCnt(pck.n64EXValue, 0);
        objManager.socialPoint = pck.n64TablePoint;

        userInfoManager.setUsersSoclaiPoint(pck);

        yield break;
    }

    IEnumerator OnSocialUserEnter(object packet)
    {
        MPSC_SOCIAL_USER_ENTER pck = (MPSC_SOCIAL_USER_ENTER)packet;
        userInfoManager.usersEnterInfo(pck.socialBoard);
        yield break;
    }

    IEnumerator OnSocialUserLeave(object packet)
    {
        MPSC_SOCIAL_USER_LEAVE pck = (MPSC_SOCIAL_USER_LEAVE)packet;
        userInfoManager.usersLeave(pck.nUserNo);

        yield break;
    }

    /// <summary>
    /// Ignored while isNextGameStart is true, which also covers a game resumed by OnUnfinished. It
    /// is sent directly instead of through sendPacketQueue. The delayed loader stays up until
    /// OnNextGame clears it.
    /// </summary>
    public void sendNextGame()
    {
        if (isNextGameStart) return;

        isNextGameStart = true;

        MPBT_BG_NEXT_GAME pck = new MPBT_BG_NEXT_GAME();

        pck.HWord = FPPacketBG.HPD_BG;
        pck.LWord = FPPacketBG.MPBT_BG_NEXT_GAME_TAG;
        NetworkManager.SendPacketToGame(pck);


        addLoading();
    }

    /// <summary>
    /// Dispatches one packet from the given queue without checking NetworkLock. Packets whose type
    /// has no handler are dequeued and dropped.
    /// </summary>
    public void popPacketQueue(Queue<object> packetQueue)
    {
        lock (packetQueue)
        {
            object p = (packetQueue.Count > 0) ? packetQueue.Dequeue() : null;

            if (p != null)
            {
                Type packetType = p.GetType();
                if (handlerTable.ContainsKey(packetType))
                {
                    StartCoroutine(handlerTable[packetType](p));
                }
            }
        }
    }

    /// <summary>
    /// Usually reached through OnUnHandleAhieveOut, because OnPacket gives social payments to the
    /// achievement manager instead of packetQueue.
    /// </summary>
    IEnumerator OnPointPayment(object packet)
    {
        MPSC_SOCIAL_PAYMENT pck = (MPSC_SOCIAL_PAYMENT)packet;

        userInfoManager.showSocialResult(pck);
        userInfoManager.resetAllSocialPoint();

        networkLock = false;
        yield break;
    }

    /// <summary>
    /// Requests fresh social info after the payment popup closes, then moves on to the next
    /// achievement.
    /// </summary>
    public void socialResultPopClose()
    {
        sendSocialInfoReq();
        N_AchieveManager.Instance.popNextAchieve();
    }

    /// <summary>
    /// Registers the completed quest index, then lets QuestManager decide whether to show it.
    /// </summary>
    IEnumerator OnResQuestComplete(object packet)
    {
        MPSC_QUEST_COMPLETE pck = (MPSC_QUEST_COMPLETE)packet;

        Debug.Log("Quest Complete Packet : " + pck.wQuestInx);

        QuestManager.Instance.RegisterCompleteQuest(pck.wQuestInx);
        QuestManager.Instance.CheckShowCompleteQuest();

        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// 아이템 구매결과
    /// </summary>
    #region
    int purchasedProductId;
    /// <summary>
    /// Set by onGoldenBallPurchaseFail. The next OnIndexInfo without a reset clears it and closes
    /// popups and the loader.
    /// </summary>
    bool isPurchaseFail = false;

    /// <summary>
    /// Set after a purchase or an MPSC_BG_USABLE_EXITEM reply, and cleared when golden ball info
    /// arrives.
    /// </summary>
    public bool isHasExtraItem = false;

    public tk2dTextMesh goldenPriceTxt;
    public tk2dUIItem goldenBuyItemBt;
    public GameObject goldenBuyPop;

    /// <summary>
    /// The offer entry that matches the current bet step. onClickBuyGoldenBall reads its
    /// SPECIAL_PRICE.
    /// </summary>
    private JSONNode selectedGoldenInfo;

    /// <summary>
    /// 골든볼 아이템 Offer Type 
    /// </summary>
    public void onGoldenBallPurchaseSuccess(int p_purchasedProductId)
    {
        // Keeps the product id for this round, hides the popup and the golden ball button, and
        // resumes the board.
        isHasExtraItem = true;
        purchasedProductId = p_purchasedProductId;

        goldenBuyPop.SetActive(false);
        boardManager.goldenBallBt.gameObject.SetActive(false);

        boardManager.onClickUnPause();
    }

    public void onGoldenBallPurchaseFail()
    {
        isPurchaseFail = true;
    }

    /// <summary>
    /// Closes without buying. It re-enables the button collider that onClickBuyGoldenItem disabled
    /// and resumes the board.
    /// </summary>
    public void closeGoldenLinerPop()
    {
        goldenBuyPop.SetActive(false);

        boardManager.goldenBallBt.GetComponent<Collider>().enabled = true;
        boardManager.onClickUnPause();
    } 

    /// <summary>
    /// Holds the offer list as JSON text. While empty, each click fetches the list again; once
    /// filled, later clicks reuse it.
    /// </summary>
    private string extraOfferListData = string.Empty;

    /// <summary>
    /// 골든볼 아이템 사용시 응답
    /// </summary>
    IEnumerator OnUsableExItem(object packet)
    {
        MPSC_BG_USABLE_EXITEM pck = (MPSC_BG_USABLE_EXITEM)packet;
        isHasExtraItem = true;
        NetworkLock = false;

        yield break;
    }

    /// <summary>
    /// The golden number arrives from the server. The extra item flag is cleared, the button hidden
    /// and startCheckBalls called.
    /// </summary>
    IEnumerator OnGolenBallInfo(object packet)
    {
        MPSC_BGIDX_GOLDEN_BALL_INFO pck = (MPSC_BGIDX_GOLDEN_BALL_INFO)packet;
        isHasExtraItem = false;
        boardManager.goldenBallBt.gameObject.SetActive(false);

        boardManager.bGoldenNumber = pck.info.bGoldenBall;
        boardManager.startCheckBalls();

        NetworkLock = false;

        yield break;
    }

    /// <summary>
    /// Disables the clicked collider and pauses the board until the popup closes or the request
    /// fails. On the first use it fetches the offer list with a 10 timeout and one retry. The body
    /// gets game type and room number, plus USN and login token from the delegate.
    /// </summary>
    public void onClickBuyGoldenItem(tk2dUIItem p_item)
    {
        p_item.GetComponent<Collider>().enabled = false;

        boardManager.onClickPause();

        if (string.IsNullOrEmpty(extraOfferListData))
        {
            AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create()
                .SetController("Payment/ExtraOfferList")
                .SetParam(new MGASClient.MGASSetParam(delegate(MGASClient.MGASElement el)
                {
                    if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
                        return false;

                    el.AddBodyParam("usn", GlobalData.g_iUSN).AddBodyParam("login_token", GlobalData.g_strLoginToken);
                    return true;
                }))
                .AddBodyParam("game_type", LobbyManager.Instance.bGameType)
                .AddBodyParam("blind_option_no", LobbyManager.Instance.iEnterRoomNo)
                .SetCallback(onbuyItemOfferList)
                .SetTimeout(10)
                .SetRetryCount(1));
        }
        else
        {
            showGoldenBuyUI();
        }
    }

    /// <summary>
    /// PROC_STAT "00" caches List as text and opens the popup. Other codes and other failures show
    /// a network error, a timeout shows the connection popup, and both restore the button.
    /// </summary>
    public void onbuyItemOfferList(MGASClient.RESULT result, string text)
    {
        if (result == MGASClient.RESULT.SUCCESS)
        {
            Debug.Log("onbuyItemOfferList => " + text);

            JSONNode rootJson = JSONNode.Parse(text);
            if (rootJson != null)
            {
                string procStat = string.Empty;
                JSONNode jsonResult = rootJson["Result"]["PROC_STAT"];
                // If PROC_STAT is absent, procStat stays empty and the failure branch runs.
                if (jsonResult != null)
                {
                    procStat = jsonResult.Value;
                }

                Debug.Log("결과 에러코드 => " + procStat);
                if (procStat.Equals("00"))
                {
                    extraOfferListData = rootJson["List"].ToString();
                    showGoldenBuyUI();
                }
                else
                {
                    FailedResponseApi();
                    restoreGoldenBuyButton();
                }
            }
        }
        else if (result == MGASClient.RESULT.TIME_OUT)
        {
            PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_CHECK_NET_CONDITION);
            restoreGoldenBuyButton();
        }
        else
        {
            FailedResponseApi();
            restoreGoldenBuyButton();
        }
    }

    /// <summary>
    /// 골든볼 구매창
    /// </summary>
    public void showGoldenBuyUI()
    {
        Debug.Log("showGoldenBuyUI " + extraOfferListData);
        if (string.IsNullOrEmpty(extraOfferListData))
            return;

        JSONNode json = JSONNode.Parse(extraOfferListData);

        for (int i = 0; i < json.Count; i++)
        {
            if (json[i]["STEP"].AsInt == objManager.boardBetSelectGroup.SelectedIndex + 1)
            {
                goldenBuyItemBt.name = json[i]["SEQ"].Value;
                goldenPriceTxt.text = "$ " + json[i]["SPECIAL_PRICE"].Value;

                selectedGoldenInfo = json[i];
            }
        }
        goldenBuyPop.SetActive(true);
    }

    public void onClickBuyGoldenBall(tk2dUIItem p_item)
    {
        // Ignored while another in-app purchase is pending or the button has no product id.
        if (AndroidManager.Instance.waitingForInAppPurchase) return;

        if (string.IsNullOrEmpty(p_item.name)) return;

        string productId = p_item.name;

        Debug.Log("상점 인앱 구매 : " + productId);

        AndroidManager.Instance.lastOffer = new OFFER_LIST_EXT();

        // int.Parse throws a FormatException for a non-numeric name, before the offer fields are
        // filled.
        int seq = int.Parse(productId);

        AndroidManager.Instance.lastOffer.item_name = productId;
        AndroidManager.Instance.lastOffer.item_price = selectedGoldenInfo["SPECIAL_PRICE"].AsFloat;
        AndroidManager.Instance.lastOffer.offerType = OFFER_LIST_EXT.OFFER_TYPE.BG_GOLDENBALL;

        AndroidManager.Instance.InAppBuy(productId);
    }

    public void FailedResponseApi()
    {
        PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_NETWORK_ERROR_MSG);
    }

    private void restoreGoldenBuyButton()
    {
        boardManager.goldenBallBt.GetComponent<Collider>().enabled = true;
        boardManager.onClickUnPause();
    }

    #endregion

    /// <summary>
    /// Hands the held achievement to the achievement manager but keeps it in idxAchievePck until
    /// popResultAchieve runs.
    /// </summary>
    public void addResultAchieve()
    {
        if (idxAchievePck != null)
            N_AchieveManager.Instance.addAchieve(idxAchievePck);
    }

    /// <summary>
    /// Pops the held achievement and clears it. With nothing held it calls OnAllAhieveOut directly,
    /// so the next game is requested anyway.
    /// </summary>
    public void popResultAchieve()
    {
        if (idxAchievePck != null)
        {
            isNowAchievePopShow = true;
            N_AchieveManager.Instance.popNextAchieve();
            idxAchievePck = null;
        }
        else
        {
            OnAllAhieveOut();
        }
    }

    /// <summary>
    /// The one non-win achievement OnPacket held back for the result flow, or null.
    /// </summary>
    object idxAchievePck;

    public bool isNowAchievePopShow;

    /// <summary>
    /// Resets the toggle buttons, marks no achievement popup showing and requests the next round
    /// through sendNextGame.
    /// </summary>
    public void OnAllAhieveOut()
    {
        objManager.initToggleBts();
        isNowAchievePopShow = false;
        sendNextGame();
    }

    /// <summary>
    /// Social payments returned here run OnPointPayment directly. Other types are dropped.
    /// </summary>
    public void OnUnHandleAhieveOut(object pck)
    {
        Type packetType = pck.GetType();

        if (typeof(MPSC_SOCIAL_PAYMENT) == packetType)
        {
            callOnePacketHandle(pck);
        }
    }

    public bool isNextGameStart;

    int nSocialIndex;
}
