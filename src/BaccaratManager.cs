/*
 * Runs the client side of a 12-seat baccarat table in Unity. Server packets are queued, dispatched
 * through a table that maps each packet type to a coroutine handler, and turned into seat, chip,
 * timer, history and social-board updates, while the player's own button presses are batched into
 * select packets for the game server. Update serves the quick queue first and the ordinary queue
 * only while NetworkLock is off, so handlers that animate (shuffle, card deal, round result) hold
 * the lock and later packets wait. A round runs through onSelectReq opening betting, presses or
 * rebet/double requests, a time packet ending betting, onSelectResult fixing bets, card dealing,
 * onResultInfo paying chips out, and the stage-end exchange. Per-place state lives in betBtData,
 * read by casting indexes 0–4 to ME_Button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine.UI;
using static MGASClient;
using SimpleJSON;

public class BaccaratManager : MonoBehaviour
{
    private PanelTopUIMenu scrTopMenu;
    public BaccaratObjManager objManager;
    /// <summary>
    /// Set while a handler needs the screen to itself; Update stops taking from packetQueue while
    /// it is true. Handlers clear it at their end, and onCardShowEnd and networkLockTimer clear it
    /// from outside.
    /// </summary>
    private bool networkLock;
    /// <summary>
    /// Seconds spent locked since the last ordinary packet was dispatched; Update adds frame time
    /// while locked and resets it to 0 on dispatch.
    /// </summary>
    private float lockTime;

    /// <summary>
    /// Every server packet handler has this shape, so it can be started as a coroutine and spread
    /// its work over frames.
    /// </summary>
    private delegate IEnumerator PacketHandler(object packet);

    /// <summary>
    /// Type of the most recently dequeued packet from either queue, recorded in Update.
    /// </summary>
    protected System.Type lockPacketType;
    
    /// <summary>
    /// Ordinary packets, dispatched at most one per frame and only while NetworkLock is off.
    /// </summary>
    private Queue<object> packetQueue = new Queue<object>(64);
    /// <summary>
    /// Packets that bypass the lock; when Update takes one from here it skips the ordinary queue
    /// for that frame.
    /// </summary>
    private Queue<object> quickPacketQueue = new Queue<object>(64);
    /// <summary>
    /// Drained one packet at a time through popNextAchieveQueue.
    /// </summary>
    private Queue<object> achieveQueue = new Queue<object>(64);

    /// <summary>
    /// Maps a packet's runtime type to its handler; built once in InitHandlerTable. Update logs and
    /// drops a type that has no entry.
    /// </summary>
    private Dictionary<System.Type, PacketHandler> handlerTable;

    /// <summary>
    /// Sound player found in Awake; static, so it is reachable as BaccaratManager.sndPlayer.
    /// </summary>
    public static N_SoundPlayer sndPlayer;
    public GameObject blockColliderPre;
    private GameObject topMenuBlockObj;
    public GameObject nguiTopAnchor;

    /// <summary>
    /// At most one sit-down prompt exists, because makeSitDownToast destroys the previous one
    /// before creating another.
    /// </summary>
    GameObject sitDownToast;

    public Transform betBtsObj;
    /// <summary>
    /// While true, isBetable refuses bets and betPressing sends its batch and stops.
    /// </summary>
    public bool isBetTimeEnd;
    /// <summary>
    /// Button held down by betPressing after its first second; sendPackSelectEndInteval flushes
    /// chips batched for it when betting ends.
    /// </summary>
    tk2dUIItem nowPressingBtObj;
    /// <summary>
    /// One entry per child of betBtsObj, filled in initBetBts. Code elsewhere walks it by casting
    /// 0..Count-1 to ME_Button, so the button enum values must be exactly those indexes or the
    /// lookups throw.
    /// </summary>
    public Dictionary<FPDefineBC.ME_Button, BaccaratBetBtData> betBtData = new Dictionary<FPDefineBC.ME_Button, BaccaratBetBtData>();

    public Transform chipPre;
    public Transform userManagerTran;
    public Transform[] userProfiles;

    /// <summary>
    /// Depth offset for the next chip; grows by betDepthDis per chip so stacked chips sit at
    /// distinct z values, and getGainMoney resets it to 0.
    /// </summary>
    float betDepthValue;
    float betDepthDis = 0.0001f;

    /// <summary>
    /// Index of the chip the player bets with, used for betChipValues, moneyType and the chip
    /// sprite names.
    /// </summary>
    public int selectedChipIndex;
    /// <summary>
    /// Chips pressed since the last select packet; sendPackSelect sends it as the batch size and
    /// resets it to 0.
    /// </summary>
    ushort wBetAmount;
    /// <summary>
    /// Chip denominations from onTableOption; rebetToBtn's greedy split expects them in ascending
    /// order.
    /// </summary>
    public long[] betChipValues;
    /// <summary>
    /// Table maximum from onTableOption; setMaxBetLimit copies it into n64MaxBet for level 5 and
    /// above.
    /// </summary>
    long _baseMaxBet;
    /// <summary>
    /// Cap on the player's total bet in a round, checked by isBetable and IsDoublebetBtnActive.
    /// </summary>
    public long n64MaxBet;
    long n64MinBet;
    public Transform shuffleAniPre;

    /// <summary>
    /// Per-seat (12) by per-place (5) bet amounts from onSelectResult; onResultInfo clones it to
    /// work out which chips go to the dealer, and cleanStage resets it to zeros.
    /// </summary>
    long[,] totalBetResult;

    /// <summary>
    /// The player's own bet this round, summed over every place's betChip. Example: 500 on one
    /// place and 200 on another give 700.
    /// </summary>
    public long myTotalBet
    {
        get
        {
            long _myTotalBet = 0;
            for (int i=0;i< betBtData.Count; i++)
            {
                _myTotalBet += betBtData[(FPDefineBC.ME_Button)i].betChip;
            }
            return _myTotalBet;
        }
    }
    /// <summary>
    /// All seats' bets, summed over every place's totalBetChip.
    /// </summary>
    public long userTotalBet
    {
        get
        {
            long _userTotalBet = 0;
            for (int i = 0; i < betBtData.Count; i++)
            {
                _userTotalBet += betBtData[(FPDefineBC.ME_Button)i].totalBetChip;
            }
            return _userTotalBet;
        }
    }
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
    /// <summary>
    /// Set when onSelectResult finds a nonzero own bet; gates the time-bonus request in
    /// onStageEndReq.
    /// </summary>
    private bool isBetted;
    private long _myWinChip;
    /// <summary>
    /// Assigning it also redraws winBetLabel, so an assignment of 0 clears the shown win.
    /// </summary>
    private long myWinChip
    {
        get { return _myWinChip; }
        set
        {
            _myWinChip = value;
            winBetLabel.text = GameManager.Instance.ToStringMoney(_myWinChip, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
        }
    }

    /// <summary>
    /// Parallel lookup tables: a chip index selects the wire money type from moneyType, and a place
    /// index selects the wire bet target from betTagetValues. getMoneyTypeToIndex and
    /// getBetTargetValue map the wire values back.
    /// </summary>
    int[] moneyType = { 1, 2, 4, 8, 16 };
    int[] betTagetValues = { 1, 2, 4, 8, 16 };
    public BCCardShower cardShower;
    /// <summary>
    /// Set by onSelectResult; while it is false, cleanStage also clears n64ReBet.
    /// </summary>
    public bool isGameResult;
    /// <summary>
    /// Set by onStageEndReq; sendStageEndInteval waits for it and clears it after sending.
    /// </summary>
    public bool isStageEnded;
    bool isGameLvUpped;

    /// <summary>
    /// Round identifier from onSelectReq, echoed in every select packet this client sends.
    /// </summary>
    public uint dwTableActionID;
    /// <summary>
    /// True from onSelectReq until betting ends; isBetable and the rebet/double handlers refuse
    /// bets while it is false.
    /// </summary>
    bool isSelectStart;

    BaccaratBetTimer betTimer;
    BCUserManager userInfoManager;
    /// <summary>
    /// Table phase from the server. The code logs 2 as BC_STATE_BET_TIME, 4 as BC_STATE_CARDDEAL, 1
    /// as BC_STATE_START_TIME, 8 as BC_STATE_END and 0 as BC_STATE_NONE, and betToBtn draws chips
    /// only in state 2.
    /// </summary>
    public uint dwTableState;

    public BC5HistoryList history;
    public tk2dTextMesh myTotalBetlabel;
    public tk2dTextMesh winBetLabel;
    public Transform bottomAnchor;
    public GameObject diceRollBt;

    int changeAccountNum;
    /// <summary>
    /// Stage number from OnStageInfo, echoed in the stage-end response.
    /// </summary>
    private uint dwStageNo;

    private static System.Collections.Generic.Dictionary<string, int> dlr = null;
    private static MGASClient.MGASSetParam dls = null;
    private void InitHandlerTable()
    {
        // The early return stops the table from being rebuilt; Dictionary.Add would throw on a
        // second insertion of the same type.
        if(handlerTable != null)
        {
            return;
        }

        handlerTable = new Dictionary<System.Type, PacketHandler>();

        handlerTable.Add(typeof(MPSC_BC_TABLE_INFO), onTableInfo);
        handlerTable.Add(typeof(MPSC_BC_OTHERBETTING_INFO), onOtherBettingInfo);
        handlerTable.Add(typeof(MPSC_BC_OTHERREBET_INFO), OnResOtherRebetInfo);
        handlerTable.Add(typeof(MPSC_BC_CARDDEAL_INFO), OnResDealtCardInfo);
        handlerTable.Add(typeof(MPSC_BC_SELECT_REQ), onSelectReq);
        handlerTable.Add(typeof(MPSC_BC_RESULT_INFO), onResultInfo);
        handlerTable.Add(typeof(MPSC_BC_ACCOUNT_ANI), onUserAni);
        handlerTable.Add(typeof(MPSC_BC_HISTORY_RESET), OnHistoryReset);
        handlerTable.Add(typeof(MPSC_BC_TABLE_OPTION), onTableOption);
        handlerTable.Add(typeof(MPSC_SEAT_DOWN3), OnResSitDown);
        handlerTable.Add(typeof(MPSC_TABLE_STATE), OnResTableStatus);
        handlerTable.Add(typeof(MPSC_ACCOUNT_RES), OnResAccountCash);
        handlerTable.Add(typeof(MPSC_CHANGE_ACCOUNT), OnResChangeAccount);
        handlerTable.Add(typeof(MPSC_TIME_INFO), OnResTimeInfo);
        handlerTable.Add(typeof(MPSC_SEAT_INFO), OnResSeatInfo);
        handlerTable.Add(typeof(MPSC_CONNECT_CLOSE_RES), OnCloseInfo);
        handlerTable.Add(typeof(MPBT_MSG), OnSysMsg);
        handlerTable.Add(typeof(MPSC_BC_SHUFFLE_CARD_RES), OnShuffleResponse);
        handlerTable.Add(typeof(MPSC_BC_SELECT_RESULT), onSelectResult);
        handlerTable.Add(typeof(MPSC_STAGE_CLEAR), OnStageClear);
        handlerTable.Add(typeof(MPSC_STAGE_END_REQ), onStageEndReq);
        handlerTable.Add(typeof(MPSC_STAGE_INFO), OnStageInfo);
        handlerTable.Add(typeof(MPSC_ACHIEVEMENT_INFO), OnAchievementInfo);
        handlerTable.Add(typeof(MPSC_R_STATUS_INFO), OnResRStatusInfo);
        handlerTable.Add(typeof(MPSC_QUEST_COMPLETE), OnResQuestComplete);
        handlerTable.Add(typeof(MPSC_HOT_PLAYER), OnResHotPlayer);
        handlerTable.Add(typeof(MPSC_TRANSFER_INFO), OnTransferInfo);
        handlerTable.Add(typeof(MPSC_BC_POINT_TIME), OnPointTime);
        handlerTable.Add(typeof(MPSC_BC_SOCIAL_INFO), OnSocialInfo);
        handlerTable.Add(typeof(MPSC_BC_POINT_PAYMENT), OnPointPayment);
    }

    /// <summary>
    /// initBetBts runs first, so betBtData is filled before any handler or property reads it.
    /// GameObject.Find needs scene objects named Users and betTimer.
    /// </summary>
    void Awake()
    {
        initBetBts();
        sndPlayer = (N_SoundPlayer)FindObjectOfType(typeof(N_SoundPlayer));
        objManager = GetComponent<BaccaratObjManager>();
        userInfoManager = GameObject.Find("Users").GetComponent<BCUserManager>();
        betTimer = GameObject.Find("betTimer").GetComponent<BaccaratBetTimer>();
        cardShower = (BCCardShower)FindObjectOfType(typeof(BCCardShower));
        GlobalData.g_iMyUserNo = DataHelper.Instance().Find<UserNo>().userNo;
    }

    void Start()
    {
        Time.timeScale = 1;
        goBtnMenu.SetActive(!N_Utils.is4x3Resolution());
        
        makeSitDownToast();
        sndPlayer.playBGM(0);
        SceneManager.Instance.SetSceneObject(this.gameObject);
        initUserProfileTran();
        // Update and OnPacket index handlerTable without a null check, so it has to be built here,
        // before the first frame.
        InitHandlerTable();
        N_AchieveManager.Instance.initAchieveManager();
        N_AchieveManager.Instance.achieveAllOutCallBack = OnAllAhieveOut;
        N_AchieveManager.Instance.unHandleAchieveOutCallBack = OnUnHandleAhieveOut;
        // -1 equals SleepTimeout.NeverSleep, which keeps the screen on during play.
        Screen.sleepTimeout = -1;

        ///////TopUI//////////////
        AssignManager.Instance.goPanelTopMenu.transform.parent = nguiTopAnchor.transform;
        scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
        scrTopMenu.Init(this.gameObject);
        
        // Places a blocking collider at the top menu sensor's origin; layer 0 is Unity's default
        // layer.
        topMenuBlockObj = (GameObject)Instantiate(blockColliderPre);
        topMenuBlockObj.transform.parent = scrTopMenu.goSensorClick.transform;
        topMenuBlockObj.transform.localPosition = Vector3.zero;
        topMenuBlockObj.name = "blockCollider";
        topMenuBlockObj.layer = 0;
        PopupManager.Instance.ClearLoading();
    }

    #region betbutton
    /// <summary>
    /// Sets up each child of betBtsObj as a bet place. Presses and releases reach betBtDown and
    /// betBtRelease by SendMessage, the labels start hidden, and the child's name is parsed into
    /// its ME_Button id. Enum.Parse throws for a name that is not an ME_Button member, and Add
    /// throws for two children with the same name.
    /// </summary>
    void initBetBts()
    {
        foreach (Transform betBtObj in betBtsObj)
        {
            tk2dUIItem uiItem = betBtObj.GetComponent<tk2dUIItem>();
            uiItem.sendMessageTarget = gameObject;
            uiItem.SendMessageOnDownMethodName = "betBtDown";
            uiItem.SendMessageOnReleaseMethodName = "betBtRelease";
            BaccaratBetBtData data = new BaccaratBetBtData();
            data.uiItem = uiItem;
            data.topChip = betBtObj.Find("topLabel").GetComponent<tk2dTextMesh>();
            data.bottomChip = betBtObj.Find("bottomLabel").GetComponent<tk2dTextMesh>();
            data.bottomChip.scale = Vector3.one * 0.5f;
            data.btId = (FPDefineBC.ME_Button)System.Enum.Parse(typeof(FPDefineBC.ME_Button), uiItem.name);

            data.topChip.gameObject.SetActive(false);
            data.bottomChip.gameObject.SetActive(false);
            
            betBtData.Add(data.btId , data);
        }
    }

    /// <summary>
    /// Handles a press. The chip counted here is sent at once, then drawn and booked locally, and
    /// betPressing starts to repeat it while the button stays held. Nothing happens if isBetable
    /// refuses.
    /// </summary>
    void betBtDown(tk2dUIItem btObj)
    {
        if (!isBetable()) return;
        wBetAmount += 1;
        userInfoManager.tutoBetArrow.SetActive(false);
        // wBetAmount is already 1 here, so this sends a one-chip batch and resets the count to 0
        // before the local bookkeeping.
        sendPackSelect(btObj);
        FPDefineBC.ME_Button sendType = (FPDefineBC.ME_Button)System.Enum.Parse(typeof(FPDefineBC.ME_Button), btObj.name);
        betToBtn(betBtData[sendType], GlobalData.g_bMySeat);
        updateMyBet(sendType, betChipValues[selectedChipIndex]);
        setTotalbetLabel();
        objManager.setBetChipAble(userInfoManager.myProfile.userAccount, n64MaxBet);
        StartCoroutine("betPressing", btObj);
    }

    /// <summary>
    /// Books one local bet. The chip value comes off the own seat's account, is added to the
    /// place's own and overall totals, and is mirrored into the profile's per-place array at index
    /// (int)p_place.
    /// </summary>
    public void updateMyBet( FPDefineBC.ME_Button p_place, long p_chip)
    {
        userInfoManager.betUserAccount(GlobalData.g_iMyUserNo, p_chip);
        betBtData[p_place].betChip += p_chip;
        if(userInfoManager.myProfile == null)
        {
            Debug.Log("userInfoManager.myProfile is null");
        }
        if (userInfoManager.myProfile.userBetChip == null)
        {
            Debug.Log("userInfoManager.myProfile userBetChip is null");
        }
        userInfoManager.myProfile.userBetChip[(int)p_place] = betBtData[p_place].betChip;
        betBtData[p_place].totalBetChip += p_chip;
    }

    /// <summary>
    /// Repeats a held press. After one second it adds a chip every 0.1 s and sends the batched
    /// count after each ten chips. Example: holding for about 1.55 s adds around six chips, which
    /// betBtRelease then sends as one batch. It stops by itself once isBetable refuses.
    /// </summary>
    IEnumerator betPressing(tk2dUIItem btObj)
    {
        // Cleared for the first second, so a short press leaves nothing for
        // sendPackSelectEndInteval to flush.
        nowPressingBtObj = null;
        yield return new WaitForSeconds(1f);
        while (true)
        {
            nowPressingBtObj = btObj;
            for (int j = 0; j < 10; j++)
            {
                if (!isBetable()) yield break;
                if(isBetTimeEnd)
                {
                    ushort wFlag = 256;
                    setTotalbetLabel();
                    sendPackSelect(btObj, wFlag);
                    yield break;
                }
                wBetAmount += 1;
                sndPlayer.playSound(28);
                FPDefineBC.ME_Button sendType = (FPDefineBC.ME_Button)System.Enum.Parse(typeof(FPDefineBC.ME_Button), btObj.name);
                betToBtn(betBtData[(FPDefineBC.ME_Button)System.Enum.Parse(typeof(FPDefineBC.ME_Button), btObj.name)], GlobalData.g_bMySeat);
                updateMyBet((FPDefineBC.ME_Button)System.Enum.Parse(typeof(FPDefineBC.ME_Button), btObj.name), betChipValues[selectedChipIndex]);
                objManager.setBetChipAble(userInfoManager.myProfile.userAccount, n64MaxBet);
                yield return new WaitForSeconds(0.1f);
            }
            setTotalbetLabel();
            sendPackSelect(btObj);
        }
    }

    void betBtRelease(tk2dUIItem btObj)
    {
        // Stopping by name works because betPressing was started by name. The send that follows
        // flushes chips added since the last batch.
        StopCoroutine("betPressing");
        nowPressingBtObj = null;
        sendPackSelect(btObj);
    }
    #endregion

    #region userObjManage
    public void OnClickEmoticon()
    {
        sndPlayer.playSound(20);

        PopupManager.Instance.ShowEmoticon();
        
    }
    /// <summary>
    /// Caches the 12 seat anchors user0..user11 under userManagerTran; seat numbers from packets
    /// index this array directly.
    /// </summary>
    void initUserProfileTran()
    {
        userProfiles = new Transform[12];
        for (int i = 0; i < userProfiles.Length; i++)
        {
            userProfiles[i] = userManagerTran.Find("user" + i);
        }
    }

    /// <summary>
    /// Draws one chip of the selected denomination from a seat to a place, but only during table
    /// state 2.
    /// </summary>
    void betToBtn(BaccaratBetBtData btObj, int userSeat)
    {
        if (dwTableState != 2) return;
        sndPlayer.playSound(28);
        setTotalbetLabel();
        setBetChipAni( btObj, userSeat, selectedChipIndex);
    }

    /// <summary>
    /// Creates one chip at a seat's anchor and moves it to a random spot inside the place's
    /// collider. The chip is tagged with its seat and place so payouts know where to send it.
    /// p_selectChip picks the sprite from chipNames and must be 0–4. An MVP bettor's chip lights
    /// its first effect object, a hot player's gets a red background, and other chips hide the
    /// background. With p_isAni false the chip is placed instantly.
    /// </summary>
    public void setBetChipAni( BaccaratBetBtData btObj, int userSeat, int p_selectChip, bool p_isAni = true)
    {
        Transform chip = (Transform)Instantiate(chipPre);
        chip.parent = userProfiles[userSeat];
        chip.localPosition = Vector3.back*0.001f;

        tk2dSprite chipSprite = chip.GetComponent<tk2dSprite>();
        string[] chipNames = { "chip_8", "chip_9", "chip_11", "chip_10", "chip_6"};
        chipSprite.spriteId = chipSprite.GetSpriteIdByName(chipNames[p_selectChip]);

        Vector2 chipSize = new Vector2(34, 30);
        Vector2 btSize = btObj.uiItem.GetComponent<Collider>().bounds.size;

        // Keeps the whole 34×30 chip inside the button. Example: a 100×60 button gives x in
        // −33..33 and y in −15..15.
        float defaultXpos = Random.Range(chipSize.x / 2 - btSize.x / 2, btSize.x / 2 - chipSize.x / 2);
        float defaultYpos = Random.Range(chipSize.y / 2 - btSize.y / 2, btSize.y / 2 - chipSize.y / 2);
        
        // Transform.parent keeps world position, so the seat's position becomes the start of the
        // move in betBtsObj's space.
        chip.parent = betBtsObj;
        chip.GetComponent<ChipData>().seatIndex = userSeat;
        chip.GetComponent<ChipData>().betTarget = (int)btObj.btId;

        chipTranList.Add(chip);

        tk2dSprite betItemBG = chip.Find("bg").GetComponent<tk2dSprite>();
        if (userInfoManager.getSeatData(userSeat).isMvpPlayer)
        {
            chip.GetComponent<ChipData>().effObjs[0].SetActive(true);
            btObj.isMvpPlayerBetted = true;
        }
        else if (userInfoManager.getSeatData(userSeat).isHotPlayer)
        {
            betItemBG.color = Color.red;
            btObj.isHotPlayerBetted = true;
        }
        else
        {
            betItemBG.gameObject.SetActive(false);
        }

        float time = 0.5f;
        if (p_isAni)
        {
            
            HotweenAnimation.MoveTo(chip, new Vector3(btObj.uiItem.transform.localPosition.x + defaultXpos, btObj.uiItem.transform.localPosition.y - defaultYpos, -0.2f - betDepthValue), 0.05f, time, EaseType.EaseInStrong);
        }
        else
        {
            chip.localPosition = new Vector3(btObj.uiItem.transform.localPosition.x + defaultXpos, btObj.uiItem.transform.localPosition.y - defaultYpos, -0.2f - betDepthValue);
        }
        // Each chip sits 0.0001 further along −z than the last, so later chips have distinct
        // depths.
        betDepthValue += betDepthDis;
    }

    void showBtAniInterval(BaccaratBetBtData btObj)
    {
    }

    /// <summary>
    /// Sends every chip still in chipTranList back to its seat's anchor, destroys it after the
    /// move, then empties the list and resets chip depth. In onResultInfo this runs a second after
    /// getDealerGainMoney, so the dealer's chips, destroyed after 0.55 s, already compare equal to
    /// null and are skipped.
    /// </summary>
    void getGainMoney()
    {
        bool isPlaySound = false;
        foreach (Transform chip in chipTranList)
        {
            ChipData chipData = null;
            if (chip != null)
            {
                chipData = chip.GetComponent<ChipData>();
            }
            if (chipData != null)
            {
                isPlaySound = true;
                chip.parent = userProfiles[chipData.seatIndex];
                float time = 0.5f;
                HotweenAnimation.MoveTo(chip, new Vector3(0, 0, -0.001f), 0.05f, time, EaseType.EaseInStrong);
                Destroy(chip.gameObject, time + 0.05f);
            }
            
        }
        if(isPlaySound)
        {
            sndPlayer.playSound(29);
        }
        chipTranList.Clear();

        betDepthValue = 0f;
    }

    /// <summary>
    /// Sends the chips on every place with a positive entry in bettedValue to the dealer position.
    /// These chips stay in chipTranList until getGainMoney clears it. bettedValue is indexed by
    /// each chip's betTarget, so it needs an entry for every place.
    /// </summary>
    void getDealerGainMoney(long[] bettedValue)
    {
        bool isPlaySound = false;

        foreach (Transform chip in chipTranList)
        {
            ChipData chipData = null;
            if(chip != null) {
                chipData = chip.GetComponent<ChipData>();
            }
            if (chipData != null && bettedValue[chipData.betTarget] > 0)
            {
                isPlaySound = true;
                // Unparented, so the target position is in world space.
                chip.parent = null;
                float time = 0.5f;
                HotweenAnimation.MoveTo(chip, new Vector3(-0.5f, 271.02f, -0.001f), 0.05f, time, EaseType.EaseInStrong);
                Destroy(chip.gameObject, time + 0.05f);
            }
        }
        if(isPlaySound)
        {
            sndPlayer.playSound(29);
        }
    }
    
    /// <summary>
    /// Draws a seat's per-place amounts as chips by splitting each amount greedily, largest
    /// denomination first.
    /// </summary>
    void rebetToBtn(int userSeat, long[] bettedValue, bool p_isAni=true)
    {
        for (int i = 0; i < betBtData.Count; i++)
        {
            if(bettedValue[i] == 0)
            {
                continue;
            }
            long value = bettedValue[i];
            int p_count = 0;
            for (int j = betChipValues.Length - 1; j >= 0; j--)
            {
                // p_count holds the chips of the next larger denomination (j + 1) from the
                // previous step, so their value is removed before dividing by the current one.
                // Example with chips 100, 500, 1000, 5000, 10000 and an amount of 12600: one
                // 10000, no 5000, two 1000, one 500, one 100.
                if (p_count > 0) value -= p_count * betChipValues[j + 1];
                p_count = (int)(value / betChipValues[j]);
                for (int k = 0; k < p_count; k++)
                {
                    setBetChipAni(betBtData[(FPDefineBC.ME_Button)i], userSeat, j,p_isAni);
                }
            }
        }
    }
    #endregion

    #region GamePlayer
    /// <summary>
    /// Maps a wire money type back to a chip index; 8 gives 3. An unknown type gives −1, and
    /// callers index betChipValues with the result directly, so only the five listed types work.
    /// </summary>
    public int getMoneyTypeToIndex(int m_type)
    {
        for (int i = 0; i < moneyType.Length; i++)
        {
            if (moneyType[i] == m_type) return i;
        }
        return -1;
    }

    /// <summary>
    /// Decides whether one more chip of the selected value may be placed, and refreshes which chip
    /// buttons are enabled for the current account. The max-bet toast appears only after the seat,
    /// account and time checks pass. Example: cap 5000, current total 4600 and a 500 chip give
    /// 5100, so the toast shows and false is returned.
    /// </summary>
    public bool isBetable() 
    {
        if ((GlobalData.g_bMySeat == -1) || !isSelectStart)
        {
            return false;
        }
        objManager.setBetChipAble(userInfoManager.myProfile.userAccount, n64MaxBet);
        if (userInfoManager.myProfile.userAccount < betChipValues[selectedChipIndex]) return false;
        if(isBetTimeEnd)
        {
            return false;
        }
        if (myTotalBet + betChipValues[selectedChipIndex] > n64MaxBet)
        {
            PopupManager.Instance.showToastMsg(StringPack.STRING_EXCESS_MAX_BETTING, 1f, 1000);
            return false;
        }
        return true;
    }

    List<Transform> chipTranList = new List<Transform>() ;
    /// <summary>
    /// Maps a wire bet target back to a place; 4 gives index 2. Unmatched values fall back to
    /// B_TIE.
    /// </summary>
    public FPDefineBC.ME_Button getBetTargetValue(ushort p_targetValue)
    {
        for (int i = 0; i < betTagetValues.Length; i++)
        {
            if (betTagetValues[i] == p_targetValue) return (FPDefineBC.ME_Button)i;
        }
        return FPDefineBC.ME_Button.B_TIE;
    }

    /// <summary>
    /// Sends the chips batched in wBetAmount for one place, found from the button's name, with the
    /// selected chip's money type and the round's action id. Nothing is sent when no chips are
    /// batched; otherwise the count is reset to 0 so each chip is sent once.
    /// </summary>
    void sendPackSelect(tk2dUIItem p_uiItem, ushort wFlag=0)
    {
        if (wBetAmount == 0) return;
        MPCS_BC_SELECT_RES pck = new MPCS_BC_SELECT_RES();
        pck.wMoneyType = (ushort)moneyType[selectedChipIndex];
        pck.wBetTarget = (ushort)betTagetValues[(int)System.Enum.Parse(typeof(FPDefineBC.ME_Button), p_uiItem.name)];
        Debug.Log("sendPackSelect Bet : wBetAmount" + wBetAmount);
        pck.dwTableActionID = dwTableActionID;
        pck.HWord = FPPacketBC.HPD_BC;
        pck.LWord = FPPacketBC.MPCS_BC_SELECT_RES_TAG;
        pck.wBetAmount = wBetAmount;
        pck.wKeyIndex = 0;
        pck.bRelay = 0;
        pck.bPacketType = 0;
        NetworkManager.SendPacketToGame(pck);
        wBetAmount = 0;
    }

    /// <summary>
    /// Tells the server this client has finished betting: money type 256 and target 0, carrying
    /// whatever wBetAmount is left.
    /// </summary>
    void sendPackSelectEnd()
    {
        Debug.Log("sendPackSelectEnd wBetAmount" + wBetAmount);
        MPCS_BC_SELECT_RES pck = new MPCS_BC_SELECT_RES();
        pck.wMoneyType = 256;
        pck.wBetTarget = 0;
        pck.dwTableActionID = dwTableActionID;
        pck.HWord = FPPacketBC.HPD_BC;
        pck.LWord = FPPacketBC.MPCS_BC_SELECT_RES_TAG;
        pck.wBetAmount = wBetAmount;
        pck.wKeyIndex = 0;
        pck.bRelay = 0;
        pck.bPacketType = 0;
        NetworkManager.SendPacketToGame(pck);
    }

    /// <summary>
    /// Derives the player's cap from level. Example with a minimum of 1000: level 2 gives 5000,
    /// level 4 gives 10000, and level 5 or above uses the table maximum.
    /// </summary>
    public void setMaxBetLimit()
    {
        if (GlobalData.g_bLevel < 3) n64MaxBet = n64MinBet * 5;
        else if (GlobalData.g_bLevel < 5) n64MaxBet = n64MinBet * 10;
        else n64MaxBet = _baseMaxBet;
    }

    #region onNetMsg
    /// <summary>
    /// Applies the table limits. It stores the minimum, the table maximum and the chip values (also
    /// shared with BaccaratBetBtData), updates their labels, and sets the social and bet timer
    /// lengths. n64MaxBet is not changed here.
    /// </summary>
    IEnumerator onTableOption(object packet)
    {
        MPSC_BC_TABLE_OPTION pck = packet as MPSC_BC_TABLE_OPTION;
        _baseMaxBet = pck.n64MaxBet;
        n64MinBet = pck.n64MinBet;
        betChipValues = pck.n64BetChip;
        BaccaratBetBtData.betValues = betChipValues;
        
        objManager.setLabels(pck.n64MinBet, pck.n64MaxBet);
        objManager.setChiplabels(pck.n64BetChip);
        objManager.n_socialTimer.maxTimeValue = pck.wSocialLimitTime;

        betTimer.maxTime = pck.bSelectTime;

        yield return 0;
    }

    /// <summary>
    /// Shows another seat's chip batch. It adds amount × chip value to that seat's bets, updates
    /// its account, animates one chip every 0.05 s and then recomputes the place totals. Example:
    /// wBetAmount 3 with money type 4 books 3 × betChipValues[2]. The own seat's chips are drawn
    /// locally, so its packets are skipped.
    /// </summary>
    IEnumerator onOtherBettingInfo(object packet)
    {
        MPSC_BC_OTHERBETTING_INFO pck = packet as MPSC_BC_OTHERBETTING_INFO;
        if (pck.cSeat == GlobalData.g_bMySeat) yield break;
        int chipCnt = pck.wBetAmount;
        
        Debug.Log(" onOtherBettingInfo %%%%%%%%%%%$$$$$$$$$$$$$$  seat " + pck.cSeat);
        Debug.Log(" other wBetAmount ######wBetAmount   " + chipCnt + " pck.wBetTarget " + pck.wBetTarget + " (FPDefineBC.ME_Button)pck.bBetTarget " + getBetTargetValue(pck.wBetTarget).ToString());
        userInfoManager.addUserBetting(pck.cSeat, (int)getBetTargetValue(pck.wBetTarget), pck.wBetAmount * betChipValues[getMoneyTypeToIndex(pck.wMoneyType)]);
        userInfoManager.setUserAccount(pck.cSeat, pck.n64Account);
        sndPlayer.playSound(28);
        for (int i = 0; i < chipCnt; i++)
        {
            setBetChipAni(betBtData[getBetTargetValue(pck.wBetTarget)], pck.cSeat, getMoneyTypeToIndex(pck.wMoneyType), true);
            yield return new WaitForSeconds(0.05f);
        }
        setPlaceTotalbet();

        yield return 0;
    }

    /// <summary>
    /// Another seat's rebet arrives as full per-place amounts, so its total is replaced rather than
    /// added to, and its chips are redrawn through rebetToBtn.
    /// </summary>
    IEnumerator OnResOtherRebetInfo(object packet)
    {
        MPSC_BC_OTHERREBET_INFO pck = packet as MPSC_BC_OTHERREBET_INFO;
        if (pck.cSeat == GlobalData.g_bMySeat) yield break;
        userInfoManager.setUserTotalBet(pck.cSeat, pck.l64BetTotal);
        userInfoManager.setUserAccount(pck.cSeat, pck.n64Account);

        Debug.Log(" OnResOtherRebetInfo %%%%%%%%%%%$$$$$$$$$$$$$$  seat " + pck.cSeat);

        sndPlayer.playSound(28);
        rebetToBtn(pck.cSeat, pck.l64BetTotal, true);
        setPlaceTotalbet();
        yield return 0;
    }
    #endregion

    /// <summary>
    /// Sums a 12-seat by 5-place table into per-place totals; userBets must be at least 12×5.
    /// </summary>
    public long[] getBetPlaceTotalBets(long[,] userBets)
    {
        long[] totalBets = new long[5];
        for (int j = 0; j < 5; j++)
        {
            long value = 0;
            for (int i = 0; i < 12; i++)
                value += userBets[i, j];
            totalBets[j] = value;
        }
        return totalBets;
    }

    /// <summary>
    /// Holds the lock for 4.5 s while the shuffle animation plays, so no queued packet is handled
    /// during it.
    /// </summary>
    IEnumerator OnShuffleResponse(object packet)
    {
        NetworkLock = true;
        GameObject shuffleAniObj = Instantiate(shuffleAniPre).gameObject;
        yield return new WaitForSeconds(4.5f);
        Destroy(shuffleAniObj);
        NetworkLock = false;
        yield return 0;
    }

    /// <summary>
    /// Uses the same lock and animation as OnShuffleResponse, after clearing the history board.
    /// </summary>
    IEnumerator OnHistoryReset(object packet)
    {
        NetworkLock = true;
        history.ResetHistory();
        GameObject shuffleAniObj = Instantiate(shuffleAniPre).gameObject;
        yield return new WaitForSeconds(4.5f);
        Destroy(shuffleAniObj);
        NetworkLock = false;
        yield return 0;
    }

    /// <summary>
    /// Adopts the server's final bets once betting closes. Accounts are replaced, chips without a
    /// matching bet are destroyed, and the table is kept in totalBetResult for onResultInfo. The
    /// own total is added to the point counters and, when nonzero, sets isBetted.
    /// </summary>
    IEnumerator onSelectResult(object packet)
    {
        MPSC_BC_SELECT_RESULT pck = packet as MPSC_BC_SELECT_RESULT;
        isGameResult = true;
        userInfoManager.setUsersAccount(pck.n64Account);
        setPlaceBetChips(pck.n64Bet, false);
        totalBetResult = pck.n64Bet;
        setTotalbetLabel();
        objManager.hideBetChips();
        GlobalData.g_lFPPoint += myTotalBet;
        AssignManager.Instance.gameLVTopUI.gamePoint = AssignManager.Instance.gameLVTopUI.gamePoint + myTotalBet;
        
        if (myTotalBet > 0) isBetted = true;
        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();

        N_AchieveManager.Instance.totalBet = myTotalBet;

        yield return 0;
    }

    /// <summary>
    /// Passes the cards to the card shower and locks the queue; it stays locked until onCardShowEnd
    /// is called.
    /// </summary>
    IEnumerator OnResDealtCardInfo(object packet)
    {
        MPSC_BC_CARDDEAL_INFO pck = packet as MPSC_BC_CARDDEAL_INFO;

        cardShower.showCardResult(pck);

        NetworkLock = true;
        yield return 0;
    }
    public void onCardShowEnd()
    {
        NetworkLock = false;
    }

    /// <summary>
    /// Per seat, flag 1 adds a rebuy achievement and flag 2 a bankrupt one; for the own user, flag
    /// 2 also opens the bankrupt and offer popups.
    /// </summary>
    IEnumerator onUserAni(object packet)
    {
        MPSC_BC_ACCOUNT_ANI pck = packet as MPSC_BC_ACCOUNT_ANI;
        for (int i = 0; i < 12; i++)
        {
            BCUserProfile tUserProfile = userInfoManager.getSeatData(i);
            if (pck.bAccountChanged[i] == 1)
            {
                tUserProfile.addAchievement(new BACCARAT_REBUY());
            }
            else if (pck.bAccountChanged[i] == 2)
            {
                if(tUserProfile.userNo == GlobalData.g_iMyUserNo) 
                {
                    PopupManager.Instance.ShowBankup();
                    PopupManager.Instance.ShowOffer();
                }
                tUserProfile.addAchievement(new BACCARAT_BANKRUP());
            }
        }

        yield return 0;
    }
    /// <summary>
    /// Pays out a round in timed steps while the queue is locked; networkLockTimer also clears the
    /// lock after 7.5 s, separately from these steps. It advances the level UI's result counter,
    /// counts bet rounds toward the event entry, and sends losing chips to the dealer. A second
    /// later it returns the rest to their seats and applies accounts, win streaks and earnings. It
    /// then clears place labels and waits before starting the stage-end exchange.
    /// </summary>
    IEnumerator onResultInfo(object packet)
    {
        AssignManager.Instance.gameLVTopUI.gameResultCnt ++;
        if (AssignManager.Instance.gameLVTopUI.gameResultCnt >= AssignManager.Instance.gameLVTopUI.gameResultShowCnt)
        {
            AssignManager.Instance.gameLVTopUI.showAni();
            AssignManager.Instance.gameLVTopUI.gameResultCnt = 0;
        }
        MPSC_BC_RESULT_INFO pck = packet as MPSC_BC_RESULT_INFO;
        Debug.Log("Game Result !!!!!!@@@@@@@@@@@@ ");
        NetworkLock = true;
        StartCoroutine(networkLockTimer(7.5f));
        bool[] isCurrectPlace = new bool[5];
        bool isMoneyGained = false;
        // The round counter is kept in PlayerPrefs across sessions. Once it reaches 10 bet rounds
        // the event entry is requested, and sendSicboEventEnd returns early once its flag is set.
        bool isSended = (PlayerPrefs.GetInt("isSicboEventEnd") == 1) ? true : false;
        if (!isSended)
        {
            if (myTotalBet > 0)
            {
                int sicboPlayCnt = PlayerPrefs.GetInt("sicboPlayCnt");
                PlayerPrefs.SetInt("sicboPlayCnt", ++sicboPlayCnt);
                if (sicboPlayCnt >= 10)
                {
                    sendSicboEventEnd();
                }
            }
        }
        

        yield return new WaitForSeconds(1f);

        for (int i = 0; i < 12; i++)
        {
            long[] gainedMoney = new long[5];
            for (int j = 0; j < 5; j++)
            {
                if (pck.bBetPotWin[i, j] > 0) isCurrectPlace[j] = true;
            }
        }
        for (int j = 0; j < 5; j++)
        {
            if (isCurrectPlace[j])
            {
            }
        }

        // Starting from the final bets, each cell where bet × bBetPotWin is positive is zeroed,
        // which leaves only losing amounts. Example: 500 on a place with bBetPotWin 2 gives 1000
        // and is cleared, while 200 with 0 stays. Only places with amounts left send chips to the
        // dealer.
        long[,] dealerMoney = (long[,])totalBetResult.Clone();
        if (dealerMoney != null)
        {
            for (int i = 0; i < 12; i++)
            {
                long[] gainedMoney = new long[5];
                for (int j = 0; j < 5; j++)
                {
                    gainedMoney[j] = dealerMoney[i, j] * pck.bBetPotWin[i, j];
                    if (gainedMoney[j] > 0) dealerMoney[i, j] = 0;
                }
            }
        }
        getDealerGainMoney(getBetPlaceTotalBets(dealerMoney));

        yield return new WaitForSeconds(1f);

        getGainMoney();

        N_Utils.setObjActiveInArr(cardShower.boardAniObjs, -1);

        userInfoManager.addUsersAccount(pck.n64Account);
        userInfoManager.setUserWinCount(pck.bWinRelayCnt);
        userInfoManager.showUsersGainMoney(pck.n64Earn);
        if (GlobalData.g_bMySeat != -1)
        {
            // n64Earn is indexed by seat.
            myWinChip = pck.n64Earn[GlobalData.g_bMySeat];
            if(myWinChip > 0)
            {
                sndPlayer.playSound(22);
            }
        }

        cleanBetLabels();

        // Waits 2 s when setHotPlayer returns true, otherwise 0.5 s, before unlocking.
        if (userInfoManager.setHotPlayer(pck.cHotPlayerSeatIdx))
        {
            yield return new WaitForSeconds(2f);
        }
        else
        {
            yield return new WaitForSeconds(.5f);
        }

        
        NetworkLock = false;
        cardShower.hideDealCard();
        // The end response goes out only after onStageEndReq sets isStageEnded.
        StartCoroutine(sendStageEndInteval());
        yield return 0;
    }

    /// <summary>
    /// Clears the lock after the delay, whatever else has run meanwhile.
    /// </summary>
    IEnumerator networkLockTimer(float p_time)
    {
        yield return new WaitForSeconds(p_time);
        NetworkLock = false;
    }

    /// <summary>
    /// Resets the social round to −1 so the next point-time packet is adopted, replays any saved
    /// point-time packet, and moves the achievement display on.
    /// </summary>
    public void setUISocialPoint(long p_point)
    {
        objManager.n64TotialSocialPoint = p_point;
        nSocialIndex = -1;
        if(pointTimePck != null)
        {
            StartCoroutine(handlerTable[typeof(MPSC_BC_POINT_TIME)](pointTimePck));
        }
        
        N_AchieveManager.Instance.popNextAchieve();
    }
    IEnumerator OnStageClear(object packet)
    {
        cleanStage();
        yield return 0;
    }

    /// <summary>
    /// Updates the level gauge, then sets isStageEnded, which releases sendStageEndInteval. A time
    /// bonus is requested only when no timebonus key is stored and this client has bet. The request
    /// builder returns false when the USN is 0 or the login token is empty.
    /// </summary>
    IEnumerator onStageEndReq(object packet)
    {
        MPSC_STAGE_END_REQ pck = packet as MPSC_STAGE_END_REQ;
        
        sendPacketStageEnd();
        if (!PlayerPrefs.HasKey("timebonus") && isBetted)
        {
            MGASClient.MGASSetParam apicallParams = (el) =>
            {
                if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
                {
                    return false;
                }

                el.AddURiParam(GlobalData.g_iUSN)
                .AddURiParam(GlobalData.g_strLoginToken)
                .AddURiParam(0);


                return true;

            };
            AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create()
                    .SetController("/TimeBonus")
                    .SetParam(apicallParams)
                    .SetCallback(this.ApiTimeBonusCallback));
        }

        isStageEnded = true;
       
        yield return 0;
    }

    /// <summary>
    /// Only PROC_STAT 00 registers a bonus, from BONUS_TYPE and REMAIN_SECOND, and not if a
    /// timebonus key has been stored meanwhile. Other codes are ignored, and a failed call is only
    /// logged.
    /// </summary>
    void ApiTimeBonusCallback(MGASClient.RESULT result, string text)
    {
        if (result == RESULT.SUCCESS)
        {
            Debug.Log(string.Format("CBApiTimeBonusCollect => {0}", text));

            JSONNode node = JSON.Parse(text);
            if (node == null)
            {
                return;
            }

            Debug.Log("SicboManager::ReceiveApi Node:" + node.ToString());

            if (node["Result"]["PROC_STAT"].Value == "00")
            {
                if (PlayerPrefs.HasKey("timebonus"))
                {
                    return;
                }

                int type = node["List"]["BONUS_TYPE"].AsInt;
                int seconds = node["List"]["REMAIN_SECOND"].AsInt;
                GameManager.Instance.RegisterTimeBonus(type, seconds);
            }
            else if (node["Result"]["PROC_STAT"].Value == "21")
            {
                
            }
            else if (node["Result"]["PROC_STAT"].Value == "22")
            {
                
            }
            else if (node["Result"]["PROC_STAT"].Value == "23")
            {
                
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
    /// Applies an achievement only for the own seat: bet limits are refreshed, the next queued
    /// achievement is started, and the achievement is shown on the seat. The lock is cleared for
    /// any seat.
    /// </summary>
    IEnumerator OnAchievementInfo(object packet)
    {
        MPSC_ACHIEVEMENT_INFO pck = packet as MPSC_ACHIEVEMENT_INFO;
        
        if(GlobalData.g_bMySeat == pck.cSeatIdx)
        {
            if (pck.bShareType == 0)
            {
                objManager.setBetBtLimit();
            }
            else if (pck.bShareType == 1)
            {
                objManager.setBetBtLimit();
            }
            popNextAchieveQueue();
            userInfoManager.getSeatData(pck.cSeatIdx).addAchievement(pck);
            
        }
        
        NetworkLock = false;

        yield break;
    }
    
    /// <summary>
    /// Sends no packet. It refreshes the level gauge and experience, clears isGameLvUpped, moves
    /// the achievement display on and unlocks.
    /// </summary>
    public void sendPacketStageEnd()
    {
        Debug.Log("stageEnd!@##########$$$$$$$$$$$$$$");
        AssignManager.Instance.gameLVTopUI.updateGage();
        scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().OnChangeExp();
        isGameLvUpped = false;
                
        N_AchieveManager.Instance.popNextAchieve();
               
        NetworkLock = false;
    }
    /// <summary>
    /// Polls every frame until onStageEndReq has run, then sends the stage-end response with the
    /// stored stage number and clears the flag for the next round.
    /// </summary>
    IEnumerator sendStageEndInteval()
    {
        while (!isStageEnded)
        {
            yield return 0;
        }
        N_Utils.setObjActiveInArr(cardShower.boardAniObjs, -1);
        NetworkManager.SendPacketToGame(new MPCS_STAGE_END_RES() { HWord = FPPacket.HPD_PLAY, LWord = FPPacket.MPCS_STAGE_END_RES_TAG, dwStageNo = dwStageNo });
        Debug.Log("send stage end res!!!!!!!!!!!!!!!! ");
        isStageEnded = false;
        NetworkLock = false;
    }

    /// <summary>
    /// Applies a 12×5 bet table. It sets place totals and copies the own row into betChip and
    /// n64ReBet, or zeroes own bets when the user has no seat. With p_init every seat's chips are
    /// rebuilt without animation; otherwise chips whose seat and place now have no bet are
    /// destroyed.
    /// </summary>
    public void setPlaceBetChips(long[,] p_values, bool p_init = false)
    {
        long[] totalBets = getBetPlaceTotalBets(p_values);

        for(int i=0;i< betBtData.Count; i++)
        {
            betBtData[(FPDefineBC.ME_Button)i].totalBetChip = totalBets[i];
        }

        if (GlobalData.g_bMySeat != -1)
        {
            for(int i = 0; i < betBtData.Count; i++)
            {
                betBtData[(FPDefineBC.ME_Button)i].betChip = p_values[GlobalData.g_bMySeat, i];
                n64ReBet[i] = p_values[GlobalData.g_bMySeat, i];
            }
        }
        else
        {
            for (int i = 0; i < betBtData.Count; i++)
            {
                betBtData[(FPDefineBC.ME_Button)i].betChip = 0;
            }
        }

        if (p_init)
        {
            for (int i = 0; i < 12; i++)
            {
                long[] userChips = new long[betBtData.Count];
                for (int j = 0; j < betBtData.Count; j++)
                {
                    userChips[j] = p_values[i, j];
                }
                rebetToBtn(i, userChips, false);
            }
        }
        else
        {
            foreach (Transform chip in chipTranList)
            {
                ChipData chipData = null;
                if (chip != null)
                {
                    chipData = chip.GetComponent<ChipData>();
                }
                if (chipData != null)
                {
                    if(p_values[chipData.seatIndex,chipData.betTarget] == 0)
                    {
                        Destroy(chip.gameObject);
                    }
                }
            }
        }
    }

    long[] n64ReBet = new long[5];
    /// <summary>
    /// Sum of n64ReBet; IsRebetBtnActive compares it with the account.
    /// </summary>
    long myTotalRebet
    {
        get
        {
            long totalRebet = 0;
            for (int i = 0; i < n64ReBet.Length; i++)
            {
                totalRebet += n64ReBet[i];
            }
            return totalRebet;
        }
    }
    /// <summary>
    /// Opens betting. It stores the round's action id and the server's rebet amounts, enables
    /// affordable chips and sets isSelectStart.
    /// </summary>
    IEnumerator onSelectReq(object packet)
    {
        MPSC_BC_SELECT_REQ pck = packet as MPSC_BC_SELECT_REQ;
        dwTableActionID = pck.dwTableActionID;
        n64ReBet = pck.n64ReBet;

        objManager.setBetChipAble(userInfoManager.myProfile.userAccount, n64MaxBet);

        isSelectStart = true;
        yield return 0;
    }

    /// <summary>
    /// Rebuilds the table from a join snapshot. It waits one frame, clears the stage, then applies
    /// channel, money, seat, social timer, profiles, hot player and chips. A seat of −1 gives zero
    /// playing money. During bet time the bet timer restarts with the remaining time and endBetTime
    /// as its end callback.
    /// </summary>
    IEnumerator onTableInfo(object packet)
    {
        yield return 0;
        cleanStage();
        MPSC_BC_TABLE_INFO pck = packet as MPSC_BC_TABLE_INFO;
        UpdateChannelInfo(pck.bBlindStep);

        GlobalData.userTotalAccount = pck.n64DBAccount;
        GlobalData.g_bMySeat = pck.cSeat;
        if (GlobalData.g_bMySeat >= 0)
        {
            GlobalData.userTotalPlayingAccount = pck.rSeatData[GlobalData.g_bMySeat].n64InplayMoney;
        }
        else
        {
            GlobalData.userTotalPlayingAccount = 0;
        }

        // A running social timer makes the snapshot's social round the current one; otherwise −1
        // lets the next point-time packet set it.
        if(pck.wTimeForSocial > 0)
        {
            nSocialIndex = pck.nSocialIndex;
        }
        else
        {
            nSocialIndex = -1;
        }
        
        objManager.n_socialTimer.setTimeText(pck.wTimeForSocial, false);

        GlobalData.updateTopMenuMoney();

        dwTableState = pck.dwTableState;
        userInfoManager.setUserProfiles(pck.rSeatData, pck.rPlayerBet);
        userInfoManager.setHotPlayer(pck.cHotPlayerSeatIdx, false);
        setPlaceBetChips(pck.rPlayerBet, true);

        AndroidManager.Instance.sendBuyPacket();

        for (int i = 0; i < pck.bHistory.Length; i++)
        {
        }
        if (dwTableState == 2)
        {
            Debug.Log("BC_STATE_BET_TIME");
            betTimer.setTimer(pck.bTime, endBetTime);
        }
        else if (dwTableState == 4)
        {
            Debug.Log("BC_STATE_CARDDEAL");
        }
        else if (dwTableState == 1)
        {
            Debug.Log("BC_STATE_START_TIME");
        }
        else if (dwTableState == 8)
        {
            Debug.Log("BC_STATE_END");
        }
        else if (dwTableState == 0)
        {
            Debug.Log("BC_STATE_NONE");
            betTimer.timeCount = pck.bTime;
        }
        // Reads 64 history bytes, so bHistory needs at least that many. Bit 0x01 gives result 1,
        // else 0x02 gives 2, else 4; 0x10 sets pp and 0x08 sets bp. Example: 0x12 gives result 2
        // with pp true and bp false. Zero bytes are skipped.
        for (int i = 0; i < 64; i++)
        {
            if (pck.bHistory[i] > 0)
            {
                int res = (pck.bHistory[i] & 0x01) > 0 ? 1 : ((pck.bHistory[i] & 0x02) > 0 ? 2 : 4);
                bool pp = ((pck.bHistory[i] & 0x10) > 0)  ? true : false;
                bool bp = ((pck.bHistory[i] & 0x08) > 0)  ? true : false;
                AddHistoryItem(res, pp, bp);
            }
        }

        objManager.setBetBtLimit();
        yield return 0;
    }
    public void AddHistoryItem(int p_res, bool pp, bool bp)
    {
        history.AddHistoryItem(p_res, pp, bp);
    }

    public void setTotalbetLabel()
    {
        myTotalBetlabel.text = GameManager.Instance.ToStringMoney(myTotalBet, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
    }

    /// <summary>
    /// Ends local betting: every chip button is disabled, and the pending batch is flushed before
    /// the end is announced.
    /// </summary>
    void endBetTime()
    {
        for (int i = 0; i < 5; i++)
        {

        }
        objManager.setChipAble(-1);
        StartCoroutine(sendPackSelectEndInteval());
    }

    /// <summary>
    /// Stops the repeat, sends any chips batched for the still-held button, and waits 0.1 s. It
    /// then closes betting locally and sends the end packet.
    /// </summary>
    IEnumerator sendPackSelectEndInteval()
    {
        StopCoroutine("betPressing");
        if (wBetAmount > 0)
        {
            setTotalbetLabel();
            if (nowPressingBtObj) 
            {
                sendPackSelect(nowPressingBtObj, 0);
                yield return new WaitForSeconds(0.1f);
            }
        }
        nowPressingBtObj = null;
        isSelectStart = false;
        myWinChip = 0;

        sendPackSelectEnd();
    }

    /// <summary>
    /// Dispatches one packet from achieveQueue, if there is one.
    /// </summary>
    public void popNextAchieveQueue()
    {
        popPacketQueue(achieveQueue);
    }

    /// <summary>
    /// Type 4 carries a jackpot amount for the top menu; the lock is cleared for every type.
    /// </summary>
    IEnumerator OnResRStatusInfo(object packet)
    {
        MPSC_R_STATUS_INFO pck = packet as MPSC_R_STATUS_INFO;
        Debug.Log("JacPot ");
        if (pck.bType == 4) AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().OnJackpotRenew(pck.n64Data);
        NetworkLock = false;
        yield return 0;
    }

    IEnumerator OnResQuestComplete(object packet)
    {
        MPSC_QUEST_COMPLETE pck = packet as MPSC_QUEST_COMPLETE;
        QuestManager.Instance.RegisterCompleteQuest(pck.wQuestInx);
        QuestManager.Instance.CheckShowCompleteQuest();
        NetworkLock = false;
        yield break;
    }

    #region SeatInfo


    /// <summary>
    /// Any seat's sit-down updates that seat's profile; for the own user the sit-down prompt is
    /// also removed.
    /// </summary>
    IEnumerator OnResSitDown(object packet)
    {
        MPSC_SEAT_DOWN3 pck = packet as MPSC_SEAT_DOWN3;

        if (pck.rSeatData.nUserNo == GlobalData.g_iMyUserNo)
        {
            Destroy(sitDownToast);
        }
        userInfoManager.setUserProfile(pck.cSeat, pck.rSeatData);
        yield return 0;
    }

    public void onMySeatDown()
    {
        Destroy(sitDownToast);
    }

    /// <summary>
    /// The packet carries deltas, which are added to both the stored and in-play totals; the own
    /// profile then takes the new in-play total.
    /// </summary>
    IEnumerator OnResChangeAccount(object packet)
    {
        MPSC_CHANGE_ACCOUNT pck = packet as MPSC_CHANGE_ACCOUNT;

        GlobalData.userTotalAccount += pck.n64DBAccount;
        GlobalData.userTotalPlayingAccount += pck.n64InplayMoney;
        GlobalData.updateTopMenuMoney();
        if(userInfoManager.myProfile)
        {
            userInfoManager.myProfile.userAccount = GlobalData.userTotalPlayingAccount;
        }
        Debug.Log(changeAccountNum++ + "OnResChangeAccount " + pck.n64DBAccount + " " + pck.n64InplayMoney);
        yield return 0;
    }

    /// <summary>
    /// Type 1 plays the rebuy animation. The seat's in-play money is replaced, and for the own seat
    /// chip availability is recomputed from it.
    /// </summary>
    IEnumerator OnResAccountCash(object packet)
    {
        MPSC_ACCOUNT_RES pck = packet as MPSC_ACCOUNT_RES;

        if(pck.bType == 1)
        {
            BCUserProfile tUserProfile = userInfoManager.getSeatData(pck.cSeat);
            tUserProfile.playAnimation(BCUserProfile.UserAniType.rebuy);
        }
        userInfoManager.setUserAccount(pck.cSeat, pck.n64InplayMoney);

        if (pck.cSeat ==  GlobalData.g_bMySeat)
        {
            objManager.setBetChipAble(pck.n64InplayMoney, n64MaxBet);
        }
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Leaves the table. It saves money values for the top display, moves to the lobby, stops every
    /// coroutine on this component, and leaves NetworkLock on so Update dispatches no more ordinary
    /// packets.
    /// </summary>
    IEnumerator OnCloseInfo(object packet)
    {
        MPSC_CONNECT_CLOSE_RES pck = packet as MPSC_CONNECT_CLOSE_RES;

        GlobalData.tGAccountMoney = GlobalData.g_lTotAccount;
        GlobalData.tSTAccountMoney = pck.n64TotalAccount;

        GlobalData.updateTopMoneyWithServerTotal();
        NetworkManager.instance.OnGotoCasinoLobby();

        StopAllCoroutines();
        NetworkLock = true;

        yield return 0;
    }

    /// <summary>
    /// Applies seat states, then shows the sit-down prompt or the tutorial arrow, depending on
    /// whether the user holds a seat.
    /// </summary>
    IEnumerator OnResSeatInfo(object packet)
    {
        MPSC_SEAT_INFO pck = packet as MPSC_SEAT_INFO;
        userInfoManager.setUserSeatState(pck);

        if(GlobalData.g_bMySeat == -1)
        {
            makeSitDownToast();
        }
        
        if (GlobalData.g_bMySeat >= 0)
        {
            userInfoManager.addUserTutoArrow();
        }
        yield return 0;
    }
    /// <summary>
    /// The long duration keeps the prompt up until it is destroyed on sit-down, by the next call
    /// here, or in OnDestroy.
    /// </summary>
    void makeSitDownToast()
    {
        if (sitDownToast)
            Destroy(sitDownToast);
        sitDownToast = PopupManager.Instance.showToastMsg(StringPack.STRING_SICBO_SEATDOWNMSG, 999999, 800);
    }
    /// <summary>
    /// Only stores the new phase; the branches just log it.
    /// </summary>
    IEnumerator OnResTableStatus(object packet)
    {
        MPSC_TABLE_STATE pck = packet as MPSC_TABLE_STATE;
        dwTableState = pck.dwTableState;
        if (dwTableState == 2)
        {
            Debug.Log("BC_STATE_BET_TIME");
        }
        else if (dwTableState == 4)
        {
            Debug.Log("BC_STATE_CARDDEAL");
        }
        else if (dwTableState == 1)
        {
            Debug.Log("BC_STATE_START_TIME");
        }
        else if (dwTableState == 8)
        {
            Debug.Log("BC_STATE_END");
        }
        else if (dwTableState == 0)
        {
            Debug.Log("BC_STATE_NONE");
        }
        yield return 0;
    }

    IEnumerator OnStageInfo(object packet)
    {
        MPSC_STAGE_INFO pck = packet as MPSC_STAGE_INFO;
        dwStageNo = pck.dwStageNo;
        yield return 0;
    }

    /// <summary>
    /// Type 6 carries a seat's emoticon; other system messages are ignored here.
    /// </summary>
    IEnumerator OnSysMsg(object packet)
    {
        MPBT_MSG pck = packet as MPBT_MSG;
        if (pck.bType == 6)
        {
            userInfoManager.setUserEmoticon(pck.cSeat, pck.pMsg);
        }
        yield return 0;
    }

    /// <summary>
    /// Rebet is offered only with a seat, nothing bet yet this round, a nonzero rebet total and
    /// enough money to cover it. Example: a rebet of 3000 with an account of 2500 returns false.
    /// </summary>
    public bool IsRebetBtnActive()
    {
        if (GlobalData.g_bMySeat == -1)
        {
            return false;
        }

        long _myTotalBet = myTotalBet;
        long _myTotalRebet = myTotalRebet;

        if (_myTotalBet > 0)
        {
            return false;
        }
        if (_myTotalRebet > userInfoManager.myProfile.userAccount)
        {
            return false;
        }
        if (_myTotalRebet == 0)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Double is offered only with a seat and a current bet that is nonzero, affordable a second
    /// time and within the cap once doubled. Example with cap 5000: a bet of 2000 passes (4000), a
    /// bet of 3000 fails (6000).
    /// </summary>
    public bool IsDoublebetBtnActive()
    {
        if (GlobalData.g_bMySeat == -1)
        {
            return false;
        }

        long _myTotalBet = myTotalBet;
        if (_myTotalBet == 0)
        {
            return false;
        }
        if (_myTotalBet > userInfoManager.myProfile.userAccount)
        {
            return false;
        }
        if (_myTotalBet * 2 > n64MaxBet)
        {
            return false;
        }

        return true;
    }
    
    /// <summary>
    /// Sends a double request (money type 128, no batch count) and mirrors it locally by adding
    /// each place's current bet again and drawing those chips. The seat and betting checks and
    /// table state 2 must all hold.
    /// </summary>
    public void OnClickDoubleBet()
    {
        sndPlayer.playSound(20);
        if ((GlobalData.g_bMySeat == -1) || !isSelectStart)
        {
            return;
        }
        if (dwTableState == 2)
        {
            MPCS_BC_SELECT_RES pck = new MPCS_BC_SELECT_RES();
            pck.HWord = FPPacketBC.HPD_BC;
            pck.LWord = FPPacketBC.MPCS_BC_SELECT_RES_TAG;
            pck.wMoneyType = 128;
            pck.dwTableActionID = dwTableActionID;
            pck.wKeyIndex = 0;
            pck.bRelay = 0;
            pck.bPacketType = 0;
            NetworkManager.SendPacketToGame(pck);
            
            sndPlayer.playSound(28);
            // Amounts are read before updateMyBet adds them, so a place with 500 ends at 1000 and
            // 500 worth of chips is drawn.
            long[] userChips = new long[5];
            for(int i = 0; i < userChips.Length; i++)
            {
                userChips[i] = betBtData[(FPDefineBC.ME_Button)i].betChip;
                updateMyBet((FPDefineBC.ME_Button)i, userChips[i]);
            }
            
            rebetToBtn(GlobalData.g_bMySeat, userChips);
            objManager.setBetChipAble(userInfoManager.myProfile.userAccount, n64MaxBet);
            setTotalbetLabel();
        }
    }

    /// <summary>
    /// Replaces place totals with the user manager's per-place sums over all seats.
    /// </summary>
    public void setPlaceTotalbet()
    {
        long[] totalBets = userInfoManager.getAllUserTotalBet();
        for(int i = 0; i < betBtData.Count; i++)
        {
            betBtData[(FPDefineBC.ME_Button)i].totalBetChip = totalBets[i];
        }
    }

    /// <summary>
    /// Works like OnClickDoubleBet, but with money type 64 and n64ReBet as the amounts added and
    /// drawn.
    /// </summary>
    public void OnClickReBet()
    {
        sndPlayer.playSound(20);
        if ((GlobalData.g_bMySeat == -1) || !isSelectStart)
        {
            return;
        }
        if (dwTableState == 2)
        {
            Debug.Log("OnClickReBet SendSelectRes(type:Rebet)");
            MPCS_BC_SELECT_RES pck = new MPCS_BC_SELECT_RES();
            pck.HWord = FPPacketBC.HPD_BC;
            pck.LWord = FPPacketBC.MPCS_BC_SELECT_RES_TAG;
            pck.wMoneyType = 64;
            pck.dwTableActionID = dwTableActionID;
            pck.wKeyIndex = 0;
            pck.bRelay = 0;
            pck.bPacketType = 0;
            NetworkManager.SendPacketToGame(pck);
            sndPlayer.playSound(28);

            for (int i = 0; i < n64ReBet.Length; i++)
            {
                updateMyBet((FPDefineBC.ME_Button)i, n64ReBet[i]);
            }
            
            
            rebetToBtn(GlobalData.g_bMySeat, n64ReBet);
            objManager.setBetChipAble(userInfoManager.myProfile.userAccount, n64MaxBet);
            setTotalbetLabel();
        }
    }


    #endregion
    #endregion
    
    /// <summary>
    /// Dispatches at most one packet from the given queue; a type with no handler is dropped
    /// without a log.
    /// </summary>
    public void popPacketQueue(Queue<object> packetQueue)
    {
        lock (packetQueue)
        {
            object dqPck = packetQueue.Count > 0 ? packetQueue.Dequeue() : null;
            
            if (null != dqPck)
            {
                System.Type pckType = dqPck.GetType();

                if (handlerTable.ContainsKey(pckType))
                {
                    StartCoroutine(handlerTable[pckType](dqPck));
                }
            }
        }
    }
    /// <summary>
    /// Restarts the local countdown of nowTime; stopping by name first keeps only one copy running.
    /// </summary>
    public void startCheckBetTime()
    {
        StopCoroutine("checkBetTime");
        StartCoroutine("checkBetTime");
    }
    IEnumerator checkBetTime()
    {
        while (nowTime>0)
        {
            yield return new WaitForSeconds(1);
            nowTime--;
        }
    }
    /// <summary>
    /// Timer type 0 ends betting at once. Type 1 during bet time gives the bet timer the remaining
    /// nowTime, which checkBetTime has counted down since OnPacket received the packet.
    /// </summary>
    IEnumerator OnResTimeInfo(object packet)
    {
        
        MPSC_TIME_INFO pck = packet as MPSC_TIME_INFO;
        
        Debug.Log("pck.bTimerType  " + pck.bTimerType );

        if (pck.bTimerType == 0)
        {
            betTimer.stopTimer();
            endBetTime();
        }
        else if (pck.bTimerType == 1)
        {
            Debug.Log("SetTimer @#$$$$$$$$$ " + pck.bTime);
            if(dwTableState == 2)
            {
                StopCoroutine("checkBetTime");
                betTimer.setTimer(nowTime,endBetTime);
            }
            
        }
        yield return 0;
    }
    int mainTimeId;
    /// <summary>
    /// Seconds left in betting. A type-1 time packet sets it on arrival, and checkBetTime lowers it
    /// once a second.
    /// </summary>
    byte nowTime;
    /// <summary>
    /// Routes each incoming packet. Achievement and point-payment packets go to the achievement
    /// manager, and seat-info and point-time packets are handled at once, without the queue or
    /// lock. Time packets start the local countdown before being queued, and every other packet is
    /// queued for Update.
    /// </summary>
    public void OnPacket(object pck)
    {
        System.Type type = pck.GetType();
        Debug.Log("OnPacket  " + type.ToString());
        if (typeof(MPSC_ACHIEVE_INFO) == type)
        {
            N_AchieveManager.Instance.addAchieve(pck);
        }
        else if(typeof(MPSC_BC_POINT_PAYMENT) == type)
        {
            N_AchieveManager.Instance.addAchieve(pck);
        }
        else if(typeof(MPSC_SEAT_INFO) == type)
        {
            StartCoroutine(handlerTable[type](pck));
        }
        else if (typeof(MPSC_BC_POINT_TIME) == type)
        {
            StartCoroutine(handlerTable[type](pck));
        }
        else if (typeof(MPSC_TIME_INFO) == type)
        {
            MPSC_TIME_INFO timeInfo = pck as MPSC_TIME_INFO;
            if (timeInfo.bTimerType == 1)
            {
                nowTime = timeInfo.bTime;
                startCheckBetTime();
            }
            lock (packetQueue)
            {
                packetQueue.Enqueue(pck);
            }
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
    /// Queues a packet for the quick path, which Update serves ahead of the ordinary queue and
    /// regardless of NetworkLock.
    /// </summary>
    public void OnQuickPacket(object pck)
    {
        lock (quickPacketQueue)
        {
            quickPacketQueue.Enqueue(pck);
        }
    }

    public void OnSysError(uint iCode)
    {
        Debug.Log("OnError Code:" + iCode);
    }

    public GameObject goBtnMenu;
    public GameObject otherTableBt;
    /// <summary>
    /// Each frame asks NetworkManager to pop its packets, then dispatches one quick packet if any
    /// and returns. Otherwise it dispatches one ordinary packet when unlocked. A handler has
    /// started before the next packet is taken but may not have finished; handlers that must finish
    /// first set NetworkLock.
    /// </summary>
    void Update()
    {
        if (NetworkManager.instance)
        {
            NetworkManager.instance.PopPacket();
        }
        lock (quickPacketQueue)
        {
            object dqPck = quickPacketQueue.Count > 0 ? quickPacketQueue.Dequeue() : null;
            if (null != dqPck)
            {
                System.Type pckType = dqPck.GetType();
                lockPacketType = pckType;
                if (handlerTable.ContainsKey(pckType))
                {
                    Debug.Log("Quick Packet Queue Deque! " + pckType.Name);
                    StartCoroutine(handlerTable[pckType](dqPck));
                }
                return;
            }
        }

        if (!NetworkLock)
        {
            lock (packetQueue)
            {
                object dqPck = packetQueue.Count > 0  ? packetQueue.Dequeue() : null;
                if (null != dqPck)
                {
                    System.Type pckType = dqPck.GetType();
                    lockPacketType = pckType;
                    if (handlerTable.ContainsKey(pckType))
                    {
                        lockTime = 0;
                        Debug.Log("Packet Queue Deque! " + pckType.Name);
                        StartCoroutine(handlerTable[pckType](dqPck));
                    }
                    else
                    {
                        Debug.Log("Received Game Packet, but Not handled. " + dqPck.GetType().Name);
                    }
                }
            }
        }
        else
        {
            lockTime += Time.deltaTime;
        }
    }

    public void OnTopUIClose()
    {
        goBtnMenu.SetActive(true);
    }

    /// <summary>
    /// Shows the top menu and hides the menu button until OnTopUIClose restores it.
    /// </summary>
    public void OnClickMenu()
    {
        sndPlayer.playSound(20);
        scrTopMenu.TopUIShow(true);
        topMenuBlockObj.layer = 0;

        goBtnMenu.SetActive(false);
    }

    /// <summary>
    /// Requests a move to another table; the button stays hidden until OnTransferInfo answers.
    /// </summary>
    public void OnClickTransfer()
    {
        Debug.Log("OnClickTransfer");
        otherTableBt.SetActive(false);
        NetworkManager.SendPacketToGame(new MPCS_TransferReq()
        {
            HWord = FPPacket_R.HPD_PLAY_R,
            LWord = FPPacket_R.MPCS_TRANSFER_REQ_TAG,
        });
    }

    /// <summary>
    /// A nonzero table number means a target was found. The client disconnects, waits a second,
    /// records the target table and connects to the dotted address built from the four address
    /// bytes in order. Table 0 shows the failure popup.
    /// </summary>
    IEnumerator OnTransferInfo(object packet)
    {
        otherTableBt.SetActive(true);
        MPSC_TRANSFER_INFO pck = packet as MPSC_TRANSFER_INFO;
        Debug.Log("OnTransferInfo wTableNo:" + pck.trans_data.wTableNo);
        if (pck.trans_data.wTableNo != 0)
        {
            NetworkManager.instance.DisconnectFromGame();
            yield return new WaitForSeconds(1f);
            DataHelper.Instance().Overwrite<TargetGameTable>(new TargetGameTable(pck.trans_data.wTableNo, 0, TargetGameTable.eJoinType.ROOM_CONNECT_JOIN, 0));

            string ip_add;
            ip_add = string.Format("{0}.{1}.{2}.{3}", pck.trans_data.dwIp[0], pck.trans_data.dwIp[1], pck.trans_data.dwIp[2], pck.trans_data.dwIp[3]);
            NetworkManager.ConnectToGame(ip_add, pck.trans_data.wPort);
        }
        else
        {
            PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_TABLE_TRANSFER_FAIL, null, false);
        }
        NetworkLock = false;
        yield break;
    }

    IEnumerator OnResHotPlayer(object packet)
    {
        MPSC_HOT_PLAYER pck = packet as MPSC_HOT_PLAYER;
        NetworkLock = false;
        yield break;
    }

    /// <summary>
    /// Counts the saved social round's time down once per second until OnPointTime stops it by
    /// name.
    /// </summary>
    IEnumerator timerMinus()
    {
        while(true)
        {
            yield return new WaitForSeconds(1);
            wTimeForSocial--;
        }
    }
    ushort wTimeForSocial;
    /// <summary>
    /// Point-time packet for a social round other than the current one, kept until the round is
    /// reset and it can be replayed.
    /// </summary>
    MPSC_BC_POINT_TIME pointTimePck;
    /// <summary>
    /// Social-info packet for a round that is not yet current, replayed by OnPointTime when that
    /// round is adopted.
    /// </summary>
    MPSC_BC_SOCIAL_INFO socialPointPrePck;
    /// <summary>
    /// Social round this client shows; −1 means none, so the next point-time packet sets it.
    /// </summary>
    int nSocialIndex;

    /// <summary>
    /// Keeps the social timer in step across rounds. A packet for the current round (or any round,
    /// when none is set) sets the timer, using the saved countdown if a packet for this round was
    /// stored earlier, and replays a deferred social-info packet. A packet for another round is
    /// stored, and its time counts down in wTimeForSocial until socialResultPopClose or
    /// setUISocialPoint clears the round and replays it.
    /// </summary>
    IEnumerator OnPointTime(object packet)
    {
        MPSC_BC_POINT_TIME pck = packet as MPSC_BC_POINT_TIME;

        StopCoroutine("timerMinus");

        if(nSocialIndex == -1)
        {
            nSocialIndex = pck.nSocialIndex;
        }

        if (nSocialIndex == pck.nSocialIndex)
        {
            if(pointTimePck != null && pointTimePck.nSocialIndex == pck.nSocialIndex)
            {
                objManager.n_socialTimer.setTimeText(wTimeForSocial);
                Debug.Log("set before time " + pck.nSocialIndex + " Time:" + wTimeForSocial);
            }
            else
            {
                objManager.n_socialTimer.setTimeText(pck.dwTime);
                Debug.Log("set  time " + pck.nSocialIndex + " Time:" + pck.dwTime);
            }
            
            if(socialPointPrePck != null)
            {
                StartCoroutine(handlerTable[typeof(MPSC_BC_SOCIAL_INFO)](socialPointPrePck));
            }
            socialPointPrePck = null;
            // A stored packet for another round is kept and its countdown restarted; otherwise it
            // has just been used and is dropped.
            if (pointTimePck != null && pointTimePck.nSocialIndex != pck.nSocialIndex)
                StartCoroutine("timerMinus");
            else
                pointTimePck = null;
        }
        else
        {
            pointTimePck = pck;
            StartCoroutine("timerMinus");
            wTimeForSocial = pck.dwTime;
            Debug.Log("save time " + pck.nSocialIndex + " Time:" + pointTimePck);
        }
        
        yield break;
    }
    /// <summary>
    /// Applies table points and the social board only for the current round, making the
    /// first-ranked user MVP when that rank is above 0. A packet for another round is kept for
    /// OnPointTime.
    /// </summary>
    IEnumerator OnSocialInfo(object packet)
    {
        MPSC_BC_SOCIAL_INFO pck = packet as MPSC_BC_SOCIAL_INFO;

        Debug.Log("OnSocialInfo nSocialIndex " + pck.nSocialIndex);
        Debug.Log("onSocialPoint " + pck.n64TablePoint);
        Debug.Log("pck.rSocialBoard[0].bRank " + pck.rSocialBoard[0].bRank);
        
        if (pck.nSocialIndex == nSocialIndex)
        {
            Debug.Log("onSocialPoint " + pck.n64TablePoint);
            objManager.n64TotialSocialPoint = pck.n64TablePoint;
            objManager.setUserSicialBoard(pck.rSocialBoard);
            if (pck.rSocialBoard[0].bRank > 0)
            { 
                userInfoManager.setMvp(pck.rSocialBoard[0].nUserNo);
            }
            socialPointPrePck = null;
        }
        else
        {
            socialPointPrePck = pck;
        }
        
        yield break;
    }

    /// <summary>
    /// Shows the round's social results and hides the rank display.
    /// </summary>
    IEnumerator OnPointPayment(object packet)
    {
        MPSC_BC_POINT_PAYMENT pck = packet as MPSC_BC_POINT_PAYMENT;
        Debug.Log("onSocialPointReward ");
        userInfoManager.showSocialResult(pck.rSResultBoard);
        objManager.socialRankHideAll();
        yield return 0;
    }
    /// <summary>
    /// Zeroes the points, clears the round and replays a saved point-time packet, so the next round
    /// is adopted.
    /// </summary>
    public void socialResultPopClose()
    {
        objManager.n64TotialSocialPoint = 0;
        nSocialIndex = -1;
        if (pointTimePck != null)
        {
            StartCoroutine(handlerTable[typeof(MPSC_BC_POINT_TIME)](pointTimePck));
        }
        N_AchieveManager.Instance.popNextAchieve();
    }

    /// <summary>
    /// Gives up the seat locally: seat −1, sit buttons back, win cleared, chips disabled and the
    /// sit-down prompt shown again.
    /// </summary>
    public void leaveMySeat()
    {
        Debug.Log("leaveMySeat");
        GlobalData.g_bMySeat = -1;
        userInfoManager.activeSitBts(true);
        myWinChip = 0;
        objManager.setBetChipAble(0, n64MaxBet);
        makeSitDownToast();
    }

    /// <summary>
    /// Resets per-round state: place labels and totals, an empty 12×5 result table, the own total
    /// label and chip availability. n64ReBet is cleared only while isGameResult is false, so after
    /// a result it carries into the next round.
    /// </summary>
    public void cleanStage()
    {
        cleanBetLabels();

        totalBetResult = new long[12, 5];
        setTotalbetLabel();
        Debug.Log("cleanStage called!!!!!!!3" + GlobalData.g_iMyUserNo);
        if (GlobalData.g_bMySeat != -1)
        {
            if(userInfoManager.myProfile != null)
            {
                objManager.setBetChipAble(userInfoManager.myProfile.userAccount, n64MaxBet);
            }
        }
        if (!isGameResult)
        {
            n64ReBet = new long[5];
        }

        userInfoManager.cleanAllUserBet();
    }


    void setMvpBetPlace()
    {

    }

    /// <summary>
    /// Clears each place's hot and MVP flags and both of its bet totals.
    /// </summary>
    void cleanBetLabels()
    {
        for (int i = 0; i < betBtData.Count; i++)
        {
            betBtData[(FPDefineBC.ME_Button)i].isHotPlayerBetted = false;
            betBtData[(FPDefineBC.ME_Button)i].isMvpPlayerBetted = false;

            betBtData[(FPDefineBC.ME_Button)i].totalBetChip = 0;
            betBtData[(FPDefineBC.ME_Button)i].betChip = 0;
        }
    }

    /// <summary>
    /// Discards every pending packet in all three queues and returns to an unlocked, idle state
    /// with betting closed.
    /// </summary>
    public void resetPackQue()
    {
        packetQueue.Clear();
        quickPacketQueue.Clear();
        achieveQueue.Clear();
        cleanStage();
        userInfoManager.clearAchieve();
        betTimer.stopTimer();
        objManager.hideBetChips();
        NetworkLock = false;
        isSelectStart = false;
        myWinChip = 0;
    }

    /// <summary>
    /// Requests the event entry until the PlayerPrefs flag set by the callback stops further
    /// requests. The parameter builder returns false when the USN is 0 or the login token is empty.
    /// </summary>
    public void sendSicboEventEnd()
    {
        bool isSended = (PlayerPrefs.GetInt("isSicboEventEnd") == 1) ? true : false;
        if (isSended)
        {
            return;
        }

        AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create()
                .SetController("/EventApplicant")
                .SetParam(el =>
                {
                    if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
                    {
                        return false;
                    }

                    el
                    .AddBodyParam("event_seq", 3)
                    .AddBodyParam("usn", GlobalData.g_iUSN)
                    .AddBodyParam("login_token", GlobalData.g_strLoginToken)
                    ;

                    return true;
                })
                .SetCallback(new MGASClient.MGASCallback(this.ApiEventApplicantCallback)));
    }

    /// <summary>
    /// PROC_STAT 00 shows the completion message and sets the flag, and 31 sets the flag without a
    /// message. Other codes leave it unset, so a later round requests again.
    /// </summary>
    public void ApiEventApplicantCallback(MGASClient.RESULT result, string text)
    {
        if (result == RESULT.SUCCESS)
        {
            Debug.Log("sendSicboEventEnd ResponseApi => " + text);

            JSONNode node = JSONNode.Parse(text);
            if (node != null)
            {
                string procStat = string.Empty;
                JSONNode procStatNode = node["PROC_STAT"];
                if (procStatNode != null)
                {
                    procStat = procStatNode.Value;
                }

                Debug.Log("결과 에러코드 => " + procStat);

                if (procStat.Equals("00"))
                {
                    CPopupManager.Instance.ShowMessageOk(StringPack.STRING_SICBO_EVENTEND);
                    PlayerPrefs.SetInt("isSicboEventEnd", 1);
                }
                else if (procStat.Equals("31"))
                {
                    PlayerPrefs.SetInt("isSicboEventEnd", 1);
                }
                else
                {
                }
            }
            else
            {
            }
        }
    }
    void OnDestroy()
    {
        Destroy(sitDownToast);
    }

    /// <summary>
    /// Shows the channel's tier sprite. bBlindStep 1 to 4 picks the name, so other values fall
    /// outside the array. On 4:3 screens the label moves to y −150, and without a ChannelInfo
    /// object nothing happens.
    /// </summary>
    public void UpdateChannelInfo(byte bBlindStep)
    {
        string[] strSpriteName = { "gamelist_bigginer", "gamelist_regular", "gamelist_advanced", "gamelist_superior" };
        GameObject channelObj = GameObject.Find("ChannelInfo");
        if (channelObj == null)
            return;
        Transform channelTran = channelObj.transform;

        if (N_Utils.is4x3Resolution() == true)
        {
            channelTran.localPosition = new Vector3(channelTran.localPosition.x, -150f, channelTran.localPosition.z);
        }
    
        tk2dSprite channelSp = channelTran.gameObject.GetComponent<tk2dSprite>();
        if (channelSp != null)
        {
            channelSp.SetSprite(strSpriteName[bBlindStep - 1]);
        }
    }

    public void OnAllAhieveOut()
    {
    }

    /// <summary>
    /// Achievement packets the manager leaves unhandled are dispatched straight to their handler
    /// here.
    /// </summary>
    public void OnUnHandleAhieveOut(object pck)
    {
        callOnePacketHandle(pck);
    }

    /// <summary>
    /// Starts one packet's handler at once, without a queue or the lock; types with no handler are
    /// ignored.
    /// </summary>
    public void callOnePacketHandle(object p_packet)
    {
        System.Type objType = p_packet.GetType();

        if (handlerTable.ContainsKey(objType))
        {
            StartCoroutine(handlerTable[objType](p_packet));
        }
    }
}
