/*
 * Queues achievement packets from the server and shows them one popup at a time, crediting rewards
 * and updating level, experience and VIP state as each one is handled. Packets enter through
 * addAchieve. popNextAchieve takes them out and dispatches on exact runtime type through
 * handlerTable to one of two coroutine handlers, which pick a show method. isNowAchievePopShow
 * marks a popup in progress; each close callback clears it and calls popNextAchieve again, so the
 * chain moves on when a popup closes or when a handler continues at once. An MPSC_ACHIEVE_INFO can
 * carry several flag groups in wShareType, so it is held in idxAchievePck and shown one group at a
 * time, clearing each group's bits, before the next queued packet.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class N_AchieveManager : MonoBehaviour
{
    /// <summary>
    /// Invoked by popNextAchieve when it finds nothing left to show, which ends the chain.
    /// </summary>
    public delegate void AchieveAllOutCallBack();

    public AchieveAllOutCallBack achieveAllOutCallBack;

    /// <summary>
    /// Receives any dequeued object that is neither of the two handled packet types; the chain then
    /// stops until popNextAchieve is called again.
    /// </summary>
    public delegate void UnHandleAchieveOutCallback(object p_obj);

    public UnHandleAchieveOutCallback unHandleAchieveOutCallBack;

    private static N_AchieveManager _instance;

    /// <summary>
    /// Handlers are coroutines keyed by exact packet type; both handlers here finish without
    /// yielding, so StartCoroutine runs their whole body before it returns.
    /// </summary>
    private delegate IEnumerator PacketHandler(object packet);

    private Dictionary<Type, PacketHandler> handlerTable;    

    /// <summary>
    /// Last big win shown per game type, keyed by the MD_CLIENTTYPE_ID member name; only types in
    /// limitBigwinGameIds have entries.
    /// </summary>
    private Dictionary<string, long> beforeBigWinMoney;

    // AchieveManager 인스턴스
    public static N_AchieveManager Instance
    {
        get
        {
            // Unity's overloaded bool test also treats a destroyed instance as missing, so a new
            // one is built in that case too.
            if (!_instance)
            {
                if (!_instance)
                {
                    // AddComponent runs the field initializers, so limitBigwinGameIds and
                    // achieveQueue exist before the two init calls below.
                    _instance = new GameObject()
                    {
                        name = typeof(N_AchieveManager).Name
                    }.AddComponent(typeof(N_AchieveManager)) as N_AchieveManager;
                    // Kept across scene loads, so the queue and the stored big-win amounts survive
                    // scene changes.
                    DontDestroyOnLoad(_instance);
                    // Both tables are filled right after creation; popPacketQueue,
                    // callOnePacketHandle and the big-win checks rely on them being non-null.
                    _instance.InitHandlerTable();
                    _instance.initBeforeBigwin();
                }
            }

            return _instance;
        }
    }

    void InitHandlerTable()
    {
        // Repeated calls keep the existing table instead of adding duplicate keys, which
        // Dictionary.Add would reject.
        if (handlerTable != null)
        {
            return;
        }

        handlerTable = new Dictionary<Type, PacketHandler>();

        handlerTable.Add(typeof(MPSC_ACHIEVE_INFO), OnIDXAchievementInfo);
        handlerTable.Add(typeof(MPSC_ACHIEVEMENT_INFO), OnAchievementInfo);

        // Starts with no multi-flag packet in progress.
        idxAchievePck = null;
    }

    void initBeforeBigwin()
    {
        beforeBigWinMoney = new Dictionary<string, long>();
        // Every limit game type starts at 0, so its first positive big win passes the greater-than
        // test.
        for (int i = 0; i < limitBigwinGameIds.Length; i++)
        {
            beforeBigWinMoney.Add(limitBigwinGameIds[i].ToString(), 0);
        }
    }

    /// <summary>
    /// Sums n64JackPotBonusMoney over queued MPSC_ACHIEVE_INFO packets that have any of bits 2,
    /// 256, 512, 1024 or 2048; for example, two such packets with 100 and 250 give 350. The packet
    /// held in idxAchievePck and any MPSC_ACHIEVEMENT_INFO packets are not counted, and the queue
    /// is only read.
    /// </summary>
    public long getJackpotMoney()
    {
        long jackpotMoney = 0;
        foreach (object o in achieveQueue)
        {
            if (o == null)
            {
                continue;
            }

            Type type = o.GetType();

            // Exact type comparison, so subclasses of the packet type are not matched.
            if (typeof(MPSC_ACHIEVE_INFO) == type)
            {
                MPSC_ACHIEVE_INFO pck = o as MPSC_ACHIEVE_INFO;

                if (((pck.wShareType) & 2) > 0
                    || ((pck.wShareType) & 256) > 0
                    || ((pck.wShareType) & 512) > 0
                    || ((pck.wShareType) & 1024) > 0
                    || ((pck.wShareType) & 2048) > 0)
                {
                    jackpotMoney += pck.n64JackPotBonusMoney;
                }
            }
        }

        return jackpotMoney;
    }
    
    /// <summary>
    /// Scans in queue order and decides on the first packet carrying a big win: bits 4, 4096, 8192,
    /// 16384 or 32768 for MPSC_ACHIEVE_INFO, or bShareType 4 for MPSC_ACHIEVEMENT_INFO. Later
    /// packets are not checked, so a first big win that is too small gives false even if a larger
    /// one follows.
    /// </summary>
    public bool isHasBigWin()
    {
        Debug.Log("isHasBigWin ");
        foreach (object o in achieveQueue)
        {
            if (o == null)
            {
                continue;
            }

            Type type = o.GetType();

            Debug.Log("isHasBigWin type " + type.ToString ());
            if (typeof(MPSC_ACHIEVE_INFO) == type)
            {
                MPSC_ACHIEVE_INFO pck = o as MPSC_ACHIEVE_INFO;

                if (((pck.wShareType) & 4) > 0
                    || ((pck.wShareType) & 4096) > 0
                    || ((pck.wShareType) & 8192) > 0
                    || ((pck.wShareType) & 16384) > 0
                    || ((pck.wShareType) & 32768) > 0)
                {
                    Debug.Log("pck.n64BigWin " + pck.n64BigWin);

                    // Same threshold test the handlers apply; for example, a stored 5000 and an
                    // n64BigWin of 3000 give false.
                    return getBeforeBigwin() < pck.n64BigWin;
                }
            }
            else if (typeof(MPSC_ACHIEVEMENT_INFO) == type)
            {
                MPSC_ACHIEVEMENT_INFO pck = o as MPSC_ACHIEVEMENT_INFO;

                if (pck.bShareType == 4)
                {
                    return getBeforeBigwin() < pck.n64AchievementReward1;
                }
            }

        }

        return false;
    }

    /// <summary>
    /// Zeroes the stored amounts, so the next positive big win in each limit game type is shown
    /// whatever came before.
    /// </summary>
    public void resetBeforeBigwin()
    {
        for (int i = 0; i < limitBigwinGameIds.Length; i++)
        {
            beforeBigWinMoney[limitBigwinGameIds[i].ToString()] = 0;
        }
    }
    public bool isBigwinLimitGame()
    {
        // The game type is turned into its enum member name; a value that is not a defined member
        // gives a numeric string that matches no key.
        if (beforeBigWinMoney.ContainsKey(((MD_CLIENTTYPE_ID)LobbyManager.Instance.bGameType).ToString()))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Returns 0 for game types outside the limit list, so in those games every positive big win is
    /// shown.
    /// </summary>
    public long getBeforeBigwin()
    {
        if (beforeBigWinMoney.ContainsKey(((MD_CLIENTTYPE_ID)LobbyManager.Instance.bGameType).ToString()) == false)
        {
            return 0;
        }

        return beforeBigWinMoney[((MD_CLIENTTYPE_ID)LobbyManager.Instance.bGameType).ToString()];
    }

    // Use this for initialization
    void Start()
    {
        // Cached for the level-up and game-level paths, which use it to refresh the experience
        // display.
        scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
    }

    // Update is called once per frame
    void Update()
    {
    }
    
    /// <summary>
    /// Reopens the gate, drops both callbacks and empties the queue; callers must set the callbacks
    /// again after this.
    /// </summary>
    public void initAchieveManager()
    {
        isNowAchievePopShow = false;

        achieveAllOutCallBack = null;
        unHandleAchieveOutCallBack = null;

        clearAchieve();
    }

    public void clearAchieve()
    {
        achieveQueue.Clear();
    }

    public int achieveCnt
    {
        get
        {
            return achieveQueue.Count;
        }
    }

    /// <summary>
    /// Only enqueues; popNextAchieve has to be called to start showing.
    /// </summary>
    public void addAchieve(object pck)
    {
        lock (achieveQueue)
        {
            achieveQueue.Enqueue(pck);
        }
    }

    // 메시지 처리에 의한 팝업에서 확인을 눌를 경우 사용 됨
    public void popNextAchieve()
    {
        // A popup is already up, and its close callback will call back here, so the item waits.
        if (isNowAchievePopShow == true)
        {
            return;
        }

        Debug.Log("isNowAchievePopShow popNextAchieve ");

        // A multi-flag packet is still being worked through; it is handled again before anything
        // new is dequeued, and each pass clears one flag group.
        if (idxAchievePck != null)
        {
            isNowAchievePopShow = true;
            callOnePacketHandle(idxAchievePck);
            return;
        }
        object o = null;

        if (achieveQueue.Count > 0)
        {
            o = achieveQueue.Dequeue();
        }

        // Reached with an empty queue or a queued null; the chain ends and the all-out callback
        // fires.
        if (o == null)
        {
            isNowAchievePopShow = false;

            if (achieveAllOutCallBack != null)
            {
                achieveAllOutCallBack();
            }
            return;
        }

        Type type = o.GetType();

        if (typeof(MPSC_ACHIEVE_INFO) == type)
        {
            MPSC_ACHIEVE_INFO pck = o as MPSC_ACHIEVE_INFO;
            Debug.Log("tAchieve type " + pck.wShareType);
            // Held as the current packet and passed to the branch above through the recursive
            // call, which sets the gate and starts its handler.
            idxAchievePck = o;

            popNextAchieve();
        }
        else if (typeof(MPSC_ACHIEVEMENT_INFO) == type)
        {
            isNowAchievePopShow = true;
            callOnePacketHandle(o);
        }
        else
        {
            // Unknown types leave the gate open and go to the unhandled callback; nothing here
            // moves on to the next item.
            isNowAchievePopShow = false;

            if (unHandleAchieveOutCallBack != null)
            {
                unHandleAchieveOutCallBack(o);
            }
        }
    }

    /// <summary>
    /// Takes at most one packet from the given queue under that queue's lock and starts its
    /// handler; packets of unregistered types are dequeued and dropped.
    /// </summary>
    public void popPacketQueue(Queue<object> packetQueue)
    {
        lock (packetQueue)
        {
            object o = null;

            if (packetQueue.Count > 0)
            {
                o = packetQueue.Dequeue();
            }

            if (o != null)
            {
                Type type = o.GetType();

                if (handlerTable.ContainsKey(type))
                {
                    StartCoroutine(handlerTable[type](o));
                }
            }

        }
    }


    /// <summary>
    /// Dispatches by runtime type; types with no handler are ignored, and a null argument throws at
    /// GetType.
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
    /// Handles one flag group per call, in a fixed order: big win, jackpot, level up (bit 1), game
    /// level (bit 8), VIP (bit 16). Each branch clears its group's bits on the shared packet, so
    /// the next popNextAchieve pass falls to the next group. For example, wShareType 5 first shows
    /// the big win and leaves 1, then shows the level-up popup, and then the last branch releases
    /// idxAchievePck.
    /// </summary>
    IEnumerator OnIDXAchievementInfo(object packet)
    {
        MPSC_ACHIEVE_INFO pck = packet as MPSC_ACHIEVE_INFO;

        Debug.Log("OnIDXAchievementInfo " + pck.wShareType);

        if ((((pck.wShareType) & 4) > 0
             || ((pck.wShareType) & 4096) > 0
             || ((pck.wShareType) & 8192) > 0
             || ((pck.wShareType) & 16384) > 0 
             || ((pck.wShareType) & 32768) > 0))
        {
            if (getBeforeBigwin() < pck.n64BigWin)
            {
                // showBigWin receives wShareType before the bits are cleared below, so the popup
                // sees every bit still set on the packet.
                showBigWin(pck, totalBet);
          
                pck.wShareType = (ushort)((pck.wShareType) & (~4));
                pck.wShareType = (ushort)((pck.wShareType) & (~4096));
                pck.wShareType = (ushort)((pck.wShareType) & (~8192));
                pck.wShareType = (ushort)((pck.wShareType) & (~16384));
                pck.wShareType = (ushort)((pck.wShareType) & (~32768));
            }
            else
            {
                // A big win not above the stored amount is dropped without a popup, and the chain
                // continues at once.
                pck.wShareType = (ushort)((pck.wShareType) & (~4));
                pck.wShareType = (ushort)((pck.wShareType) & (~4096));
                pck.wShareType = (ushort)((pck.wShareType) & (~8192));
                pck.wShareType = (ushort)((pck.wShareType) & (~16384));
                pck.wShareType = (ushort)((pck.wShareType) & (~32768));


                // 지난 빅윈은 스킵
                isNowAchievePopShow = false;
                popNextAchieve();
            }
        }
        else if ((((pck.wShareType) & 2) > 0
                       || ((pck.wShareType) & 256) > 0
                       || ((pck.wShareType) & 512) > 0
                       || ((pck.wShareType) & 1024) > 0
                       || ((pck.wShareType) & 2048) > 0))
        {
            // The jackpot popup also receives the full flag word before the jackpot bits are
            // cleared.
            showJackpot(pck, totalBet);

            pck.wShareType = (ushort)((pck.wShareType) & (~2));
            pck.wShareType = (ushort)((pck.wShareType) & (~256));
            pck.wShareType = (ushort)((pck.wShareType) & (~512));
            pck.wShareType = (ushort)((pck.wShareType) & (~1024));
            pck.wShareType = (ushort)((pck.wShareType) & (~2048));
        }
        else if (((pck.wShareType) & 1) > 0) // lvup
        {
            pck.wShareType = (ushort)((pck.wShareType) & (~1));

            showLevelUpNew(pck);
          
        } 
        else if (((pck.wShareType) & 8) > 0) // gLevel up
        {
            pck.wShareType = (ushort)((pck.wShareType) & (~8));
            showGamelevelUp(pck);
        }
        else if (((pck.wShareType) & 16) > 0) // vip lv
        {
            // The VIP level goes up by exactly one, the profile is refreshed, and no popup is
            // waited for.
            GlobalData.userVipLv = GlobalData.userVipLv + 1;
            AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().getUserProfileInfo(null);
            pck.wShareType = (ushort)((pck.wShareType) & (~16));
            // 스킵
            isNowAchievePopShow = false;
            popNextAchieve();
        }
        else
        {
            // 처리 예정이 없지만 res packet이 있는 경우는 확인 처리
            idxAchievePck = null;

            Debug.Log("OnAchievementInfo Defalut ~!!!!!!!!!!!! " + pck.wShareType);
            isNowAchievePopShow = false;
            popNextAchieve();
        }
        // Ends without yielding, so all work happens inside the StartCoroutine call.
        yield break;
    }


    /// <summary>
    /// bShareType is compared as a single value, not as flags, so each packet gives at most one
    /// popup and is never kept in idxAchievePck.
    /// </summary>
    IEnumerator OnAchievementInfo(object packet)
    {
        MPSC_ACHIEVEMENT_INFO pck = packet as MPSC_ACHIEVEMENT_INFO;

        // Zero selects the quest-reward level-up popup.
        if (pck.bShareType == 0)
        {
            showlevelUpByQuestReward(pck);
        }
        else if (pck.bShareType == 4)
        {
            if (getBeforeBigwin() < pck.n64AchievementReward1)
            {
                showBigWin(pck);
            }
            else
            {
                // 지난 빅윈은 스킵
                isNowAchievePopShow = false;
                // 다음 팝업 콜
                popNextAchieve();
            }
            
        }
        else if (pck.bShareType == 2)
        {
            showJackpot(pck);
        }
        else if (pck.bShareType == 1)
        {
            showLevelUpNew(pck);
        }
        else if (pck.bShareType == 8)
        {
            showGamelevelUp(pck);
        }
        else if (pck.bShareType == 16)
        {
            GlobalData.userVipLv = GlobalData.userVipLv + 1;
            AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().getUserProfileInfo(null);
            // 스킵
            isNowAchievePopShow = false;
            popNextAchieve();
        }
        else
        {
            // Unknown share types are logged as errors and skipped.
            Debug.LogError("OnAchievementInfo Defalut ~!!!!!!!!!!!! " + pck.bShareType);
            isNowAchievePopShow = false;
            popNextAchieve();
        }
        yield break;
    }

    // IDX 처리
    
    public void OnCloseIdxBigWin()
    {
        // Each close callback here and below reopens the gate and advances the chain; the Idx and
        // image-popup sets behave alike.
        isNowAchievePopShow = false;
        popNextAchieve();
    }

    public void OnCloseIdxJackpot()
    {
        isNowAchievePopShow = false;
        popNextAchieve();
    }

    
    /// <summary>
    /// Credits the reward stored by the level-up show method, zeroes it so it cannot be added
    /// twice, and refreshes the money display before moving on.
    /// </summary>
    public void OnCloseIdxLevelUp()
    {
        isNowAchievePopShow = false;
        // 획득 금액 처리
        GlobalData.userTotalAccount = GlobalData.userTotalAccount + achieveGetAccount;
        achieveGetAccount = 0;

        GlobalData.updateTopMenuMoney();
        popNextAchieve();
    }

    public void OnIdxAchieveCloseDefault()
    {
        isNowAchievePopShow = false;
        popNextAchieve();
    }

    /// <summary>
    /// Same crediting as the level-up close, for the game-level popup.
    /// </summary>
    public void OnCloseIdxGLevelUp()
    {
        isNowAchievePopShow = false;

        // 획득 금액 처리
        GlobalData.userTotalAccount = GlobalData.userTotalAccount + achieveGetAccount;
        achieveGetAccount = 0;

        GlobalData.updateTopMenuMoney();
        popNextAchieve();
    }


    public void OnCloseIdxProfilePop()
    {
        isNowAchievePopShow = false;
        popNextAchieve();
    }




    // 이미지팝업에서 받아오는 부분
    public void OnCloseBigWin()
    {
        isNowAchievePopShow = false;
        popNextAchieve();
    }

    public void OnCloseJackpot()
    {
        isNowAchievePopShow = false;
        popNextAchieve();
    }

    public void OnCloseLevelUp()
    {
        isNowAchievePopShow = false;
        // 획득 금액 처리
        GlobalData.userTotalAccount = GlobalData.userTotalAccount + achieveGetAccount;
        achieveGetAccount = 0;

        GlobalData.updateTopMenuMoney();
        popNextAchieve();
    }

    /// <summary>
    /// Credits the given amount and refreshes the money display, but neither reopens the gate nor
    /// advances the chain.
    /// </summary>
    public void OnCloseLevelUpByReward(long reward)
    {
        GlobalData.userTotalAccount = GlobalData.userTotalAccount + reward;
        GlobalData.updateTopMenuMoney();
    }

    public void OnAchieveCloseDefault()
    {
        isNowAchievePopShow = false;
        popNextAchieve();
    }

    public void OnCloseGLevelUp()
    {
        isNowAchievePopShow = false;

        // 획득 금액 처리
        GlobalData.userTotalAccount = GlobalData.userTotalAccount + achieveGetAccount;
        achieveGetAccount = 0;

        GlobalData.updateTopMenuMoney();
        popNextAchieve();
    }


    public void OnCloseProfilePop()
    {
        isNowAchievePopShow = false;
        popNextAchieve();
    }

    /// <summary>
    /// Notifies the roulette scene if it is open, records the amount as the new threshold for limit
    /// game types, and opens the big-win popup with isSkipGame as its boolean flag and the total
    /// bet passed through.
    /// </summary>
    private void showBigWin(MPSC_ACHIEVE_INFO pck, long p_totalBet)
    {
        if (SceneManager.Instance._eSceneState == SceneManager.eScene.Roulette)
        {
            SceneManager.Instance.goOpenScene.SendMessage("OnBigwinOpen");
        }
       
        AudioManager.Instance.SetSound(50);

        Debug.Log("showBigWin ");

        if (isBigwinLimitGame())
        {
            // After this, the game type shows only larger big wins; for example, after 8000 a
            // later 6000 is skipped.
            beforeBigWinMoney[((MD_CLIENTTYPE_ID)LobbyManager.Instance.bGameType).ToString()] = pck.n64BigWin;
        }

        if (isSkipGame())
        {
            CPopupManager.Instance.ShowBigwinPop(
                pck.wShareType,
                pck.n64BigWin,
                ClientInfo.Instance.shareBonus,
                AndroidManager.Instance.sqlitemanager.GetVIPShareBonusRatio(GlobalData.userVipLv + 1),
                pck.szShareKey,
                true,
                p_totalBet);
        }
        else
        {
            CPopupManager.Instance.ShowBigwinPop(
                pck.wShareType,
                pck.n64BigWin,
                ClientInfo.Instance.shareBonus,
                AndroidManager.Instance.sqlitemanager.GetVIPShareBonusRatio(GlobalData.userVipLv + 1),
                pck.szShareKey,
                false,
                p_totalBet);
        }
    }

    /// <summary>
    /// True for a fixed set of bGameType values; the result goes straight to the popups as their
    /// boolean argument.
    /// </summary>
    bool isSkipGame()
    {
        if (LobbyManager.Instance.bGameType == 1 || LobbyManager.Instance.bGameType == 2 || LobbyManager.Instance.bGameType == 11 || LobbyManager.Instance.bGameType == 51 || LobbyManager.Instance.bGameType == 12 || LobbyManager.Instance.bGameType == 14)
        {
            return true;
        }
        return false;
    }

    private void showlevelUpByQuestReward(MPSC_ACHIEVE_INFO pck)
    {
        achieveGetAccount = pck.n64LevelupBonus;
        GlobalData.g_bLevel = (byte)pck.wLevel;

        
        PopupManager.Instance.CreateLevelUpByRewardPopup(pck.n64LevelupBonus,
                ClientInfo.Instance.shareBonus,
                AndroidManager.Instance.sqlitemanager.GetVIPShareBonusRatio(GlobalData.userVipLv + 1), pck.szShareKey, pck.wLevel, 0);
    }

    private void showlevelUp(MPSC_ACHIEVE_INFO pck)
    {
        achieveGetAccount = pck.n64LevelupBonus;
        GlobalData.g_bLevel = (byte)pck.wLevel;
        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();

        PopupManager.Instance.CreateLevelUpPopup(pck.n64LevelupBonus,
                ClientInfo.Instance.shareBonus,
                AndroidManager.Instance.sqlitemanager.GetVIPShareBonusRatio(GlobalData.userVipLv + 1), pck.szShareKey,pck.wLevel,0);
    }

    /// <summary>
    /// Stores the bonus in achieveGetAccount for the level-up close callback to credit, and sets
    /// the global level cast to a byte (a wLevel of 300 would become 44) before showing the popup.
    /// </summary>
    private void showLevelUpNew(MPSC_ACHIEVE_INFO pck)
    {
        achieveGetAccount = pck.n64LevelupBonus;
        GlobalData.g_bLevel = (byte)pck.wLevel;
        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();

        // The VIP share ratio is looked up with userVipLv + 1, the same offset every popup in this
        // class uses.
        CPopupManager.Instance.ShowLevelUpPopup(pck.n64LevelupBonus,
                       ClientInfo.Instance.shareBonus,
                       AndroidManager.Instance.sqlitemanager.GetVIPShareBonusRatio(GlobalData.userVipLv + 1), pck.szShareKey, pck.wLevel, 0, false, onLevelUpHide);
    }

    /// <summary>
    /// Level comes from nExtraData and the reward from n64AchievementReward1; the popup gets 0 as
    /// its level argument.
    /// </summary>
    private void showLevelUpNew(MPSC_ACHIEVEMENT_INFO pck)
    {
        achieveGetAccount = pck.n64AchievementReward1;
        GlobalData.g_bLevel = (byte)pck.nExtraData;
        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
        long udbRate = 0;
        udbRate = AndroidManager.Instance.sqlitemanager.GetVIPShareBonusRatio(GlobalData.userVipLv + 1);

        CPopupManager.Instance.ShowLevelUpPopup(pck.n64AchievementReward1,
                ClientInfo.Instance.shareBonus,
                udbRate,
                pck.szShareKey,
                0,
                0,
                false,
                onLevelUpHide);
    }

    /// <summary>
    /// Hide callback for the level-up popup; it only logs and does not advance the chain.
    /// </summary>
    private void onLevelUpHide(CPopupBase obj) {
		Debug.Log(obj.name);
    }

    /// <summary>
    /// Opens no modal popup: it runs the top-bar game-level animation, adds the experience reward
    /// to g_lFPPoint and moves on to the next item at once.
    /// </summary>
    private void showGamelevelUp(MPSC_ACHIEVE_INFO pck)
    {
        isNowAchievePopShow = false;

        AssignManager.Instance.gameLVTopUI.gameLv = pck.bGLevel;
        AssignManager.Instance.gameLVTopUI.showAni();
        AssignManager.Instance.gameLVTopUI.showLvUpMsg();
        GlobalData.g_lFPPoint += pck.n64GLevelUpExpReward;
        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();

        popNextAchieve();
    }

    /// <summary>
    /// Records the jackpot money as the pending credit and shows it through the big-win popup, with
    /// the full flag word and totalBet.
    /// </summary>
    private void showJackpot(MPSC_ACHIEVE_INFO pck, long p_totalBet)
    {
        Debug.Log("showJackpot ");
        achieveGetAccount = pck.n64JackPotBonusMoney;
        AudioManager.Instance.SetSound(50);

        if (isSkipGame())
        {
            long udbRate = 0;
            udbRate = AndroidManager.Instance.sqlitemanager.GetVIPShareBonusRatio(GlobalData.userVipLv + 1);

            CPopupManager.Instance.ShowBigwinPop(
                pck.wShareType,
                pck.n64JackPotBonusMoney,
                ClientInfo.Instance.shareBonus,
                udbRate,
                pck.szShareKey,
                true,
                p_totalBet);
        }
        else
        {
            long udbRate = 0;
            udbRate = AndroidManager.Instance.sqlitemanager.GetVIPShareBonusRatio(GlobalData.userVipLv + 1);

            CPopupManager.Instance.ShowBigwinPop(
                pck.wShareType,
                pck.n64JackPotBonusMoney,
                ClientInfo.Instance.shareBonus,
                udbRate,
                pck.szShareKey,
                false,
                p_totalBet);
        }
    }

    /// <summary>
    /// Public entry that opens a jackpot popup through PopupManager with dwShareReward and an empty
    /// share key; it leaves the gate and the queue as they are.
    /// </summary>
    public void showJackpot(long p_jackpotMoney)
    {
        achieveGetAccount = p_jackpotMoney;
        AudioManager.Instance.SetSound(50);


        long udbRate = 0;
        udbRate = AndroidManager.Instance.sqlitemanager.GetVIPShareBonusRatio(GlobalData.userVipLv + 1);

        PopupManager.Instance.CreateJackpotPopup(p_jackpotMoney, dwShareReward, udbRate, string.Empty);
    }

    /// <summary>
    /// Works like the flagged overload, but takes the amount from n64AchievementReward1 and passes
    /// a share type of 4 and a total bet of 0.
    /// </summary>
    private void showBigWin(MPSC_ACHIEVEMENT_INFO pck)
    {
        AudioManager.Instance.SetSound(50);

        Debug.Log("showBigWin ");
        
        if(isBigwinLimitGame())
        {
            beforeBigWinMoney[((MD_CLIENTTYPE_ID)LobbyManager.Instance.bGameType).ToString()] = pck.n64AchievementReward1;
        }

        long udbRate = 0;
        udbRate = AndroidManager.Instance.sqlitemanager.GetVIPShareBonusRatio(GlobalData.userVipLv + 1);
        if (isSkipGame()) {

            CPopupManager.Instance.ShowBigwinPop(
                4,
                pck.n64AchievementReward1,
                ClientInfo.Instance.shareBonus,
                udbRate,
                pck.szShareKey,
                true,
                0);
        } else {
            CPopupManager.Instance.ShowBigwinPop(
                4,
                pck.n64AchievementReward1,
                ClientInfo.Instance.shareBonus,
                udbRate,
                pck.szShareKey,
                false,
                0);
        }
    }

    /// <summary>
    /// Does not refresh the experience display; nExtraData is cast to a byte for the global level
    /// and to ushort for the popup.
    /// </summary>
    private void showlevelUpByQuestReward(MPSC_ACHIEVEMENT_INFO pck)
    {
        achieveGetAccount = pck.n64AchievementReward1;
        GlobalData.g_bLevel = (byte)pck.nExtraData;
        long udbRate = 0;
        udbRate = AndroidManager.Instance.sqlitemanager.GetVIPShareBonusRatio(GlobalData.userVipLv + 1);

        PopupManager.Instance.CreateLevelUpByRewardPopup(pck.n64AchievementReward1,
                ClientInfo.Instance.shareBonus,
                udbRate, pck.szShareKey,(ushort)pck.nExtraData,0);
    }

    private void showlevelUp(MPSC_ACHIEVEMENT_INFO pck)
    {
        achieveGetAccount = pck.n64AchievementReward1;
        GlobalData.g_bLevel = (byte)pck.nExtraData;
        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
        long udbRate = 0;
        udbRate = AndroidManager.Instance.sqlitemanager.GetVIPShareBonusRatio(GlobalData.userVipLv + 1);

        PopupManager.Instance.CreateLevelUpPopup(pck.n64AchievementReward1,
                ClientInfo.Instance.shareBonus,
                udbRate, pck.szShareKey,(ushort)pck.nExtraData,0);
    }


    /// <summary>
    /// In this packet type, game level and experience come from nExtraData and
    /// n64AchievementReward2.
    /// </summary>
    private void showGamelevelUp(MPSC_ACHIEVEMENT_INFO pck)
    {
        isNowAchievePopShow = false;

        AssignManager.Instance.gameLVTopUI.gameLv = pck.nExtraData;
        AssignManager.Instance.gameLVTopUI.showAni();
        AssignManager.Instance.gameLVTopUI.showLvUpMsg();
        GlobalData.g_lFPPoint += pck.n64AchievementReward2;
        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();

        popNextAchieve();
    }

    /// <summary>
    /// Passes share type 2 and a total bet of 0 to the shared popup.
    /// </summary>
    private void showJackpot(MPSC_ACHIEVEMENT_INFO pck)
    {
        achieveGetAccount = pck.n64AchievementReward1;
        AudioManager.Instance.SetSound(50);

        long udbRate = 0;
        udbRate = AndroidManager.Instance.sqlitemanager.GetVIPShareBonusRatio(GlobalData.userVipLv + 1);


        if (isSkipGame())
        {
            CPopupManager.Instance.ShowBigwinPop(
                2,
                pck.n64AchievementReward1,
                ClientInfo.Instance.shareBonus,
                udbRate,
                pck.szShareKey,
                true,
                0);
        } else {
            CPopupManager.Instance.ShowBigwinPop(
                2,
                pck.n64AchievementReward1,
                ClientInfo.Instance.shareBonus,
                udbRate,
                pck.szShareKey,
                false,
                0);
        }
    }

    /// <summary>
    /// Game types whose big wins are gated by beforeBigWinMoney; their member names become the
    /// dictionary keys.
    /// </summary>
    private MD_CLIENTTYPE_ID[] limitBigwinGameIds = new MD_CLIENTTYPE_ID[]{
        MD_CLIENTTYPE_ID.MD_CLIENTTYPE_HO,
        MD_CLIENTTYPE_ID.MD_CLIENTTYPE_QHO,
        MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SICBO,
        MD_CLIENTTYPE_ID.MD_CLIENTTYPE_ROULETTE,
        MD_CLIENTTYPE_ID.MD_CLIENTTYPE_BJ,
        MD_CLIENTTYPE_ID.MD_CLIENTTYPE_BG,
        MD_CLIENTTYPE_ID.MD_CLIENTTYPE_BC
    };

    /// <summary>
    /// 64 is only the starting capacity; the queue grows beyond it.
    /// </summary>
    Queue<System.Object> achieveQueue = new Queue<System.Object>(64);

    // 이중으로 팝업이 출력 되지 않도록 하는 기능
    object idxAchievePck;

    PanelTopUIMenu scrTopMenu;

    public uint dwShareReward; // 공유보상금

    /// <summary>
    /// True while a popup is waiting to be closed; popNextAchieve does nothing while it is set.
    /// </summary>
    public bool isNowAchievePopShow;

    /// <summary>
    /// Passed unchanged to the big-win and jackpot popups for MPSC_ACHIEVE_INFO packets.
    /// </summary>
    public long totalBet;
    /// <summary>
    /// Reward waiting to be credited; the show methods set it, and the level-up close callbacks add
    /// it to userTotalAccount and then zero it.
    /// </summary>
    private long achieveGetAccount = 0;
}
