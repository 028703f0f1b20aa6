/*
 * Drives a tournament side panel that slides between three horizontal positions, shows the
 * remaining time, the prize table and nearby and top rankers, and lets the player jump to another
 * game in the tournament. Each time it is enabled, showFirstView snaps it to the hidden position,
 * clears the ranking widgets and starts initInterval. Two frames later initInterval has loaded the
 * tournament record, built the game buttons, started the once-a-second timer and slid the panel to
 * the middle position. Report and thumbnail packets then refresh the prize table, rewards and rank
 * thumb, all of which share rewardsArr, tournaPrizeInfo and myRank. Picking a game button checks
 * money, client support and level before starting the scene load.
 */
using UnityEngine;
using System;
using SimpleJSON;
using System.Collections.Generic;

public class N_TournamentInfoPop : MonoBehaviour
{
    public enum ViewType : int
    {
        hide = 0,
        middle,
        full
    }

    /// <summary>
    /// The three snap positions are filled in Awake. Only their x differs, and each keeps the
    /// panel's starting z.
    /// </summary>
    private Vector3 hidePos = Vector3.zero;
    private Vector3 middlePos = Vector3.zero;
    private Vector3 fullPos = Vector3.zero;
    /// <summary>
    /// Backing field for nowViewType. The setter reads its old value to decide whether to send a
    /// state packet.
    /// </summary>
    private ViewType _nowViewType;

    public ViewType nowViewType
    {
        // Every assignment restarts the slide tween, even when the value does not change. The OPEN
        // or CLOSE packet is sent only when the value changes. Hide sends CLOSE. Middle and full
        // both send OPEN, so a middle-to-full switch sends OPEN again.
        set
        {
            ViewType tBeforeType = _nowViewType;
            _nowViewType = value;

            if (_nowViewType == ViewType.hide)
            {
                moveUI(hidePos);
                if (tBeforeType != value)
                {
                    sendPckChangeUIState(MPCS_SL_TOUR_UI_STATE.UI_STATE.CLOSE);
                }
            }
            else if (_nowViewType == ViewType.middle)
            {
                if (tBeforeType != value)
                {
                    sendPckChangeUIState(MPCS_SL_TOUR_UI_STATE.UI_STATE.OPEN);
                }
                // Element 0 of middleBts is shown in the middle view and element 1 in the full
                // view. setObjActiveInArr is called with that index.
                N_Utils.setObjActiveInArr(middleBts, 0);
                moveUI(middlePos);
            }
            else if (_nowViewType == ViewType.full)
            {
                if (tBeforeType != value)
                {
                    sendPckChangeUIState(MPCS_SL_TOUR_UI_STATE.UI_STATE.OPEN);
                }
                N_Utils.setObjActiveInArr(middleBts, 1);
                moveUI(fullPos);
            }
        }
        get
        {
            return _nowViewType;
        }
    }

    private bool isUIDragging = false;

    public tk2dUIToggleButtonGroup tabGroup;
    private Transform myTransform;
    public GameObject[] infoObjs;
    public tk2dTextMesh timeTxt;
    public tk2dTextMesh prizePool;
    public tk2dTextMesh nowPlayingUserCntTxt;

    public tk2dClippedSprite[] timeGages;

    /// <summary>
    /// Holds the tournament's game-type list once initGameBts replaces it with the packet's array.
    /// Its positions line up with the per-game arrays of the tournament record, such as
    /// n64SmallMoney and wBlindOption.
    /// </summary>
    private byte[] gameTypes = new byte[5];

    /// <summary>
    /// initInterval copies this into N_TournamentListPop.nowTournaNum and uses it to look up the
    /// tournament record.
    /// </summary>
    public int nowTournaNum = 0;
    public GameObject[] tournaIconAnis;

    /// <summary>
    /// The tournament record the panel shows. setTournaInfo, setTournaState and the thumbnail
    /// handler compare incoming packets against its nTournamentNo.
    /// </summary>
    private MS_TOUR_INFO tournaInfoPck;

    public tk2dTextMesh tournaNumberTxt;

    #region viewtype ui관련.

    public GameObject[] middleBts;
    Holoville.HOTween.Tweener tweener;
    /// <summary>
    /// True while a slide tween runs or a drag is in progress. The side and middle buttons do
    /// nothing while it is set.
    /// </summary>
    private bool isMoving = false;
    /// <summary>
    /// Kills any running slide tween so the drag owns the position. Setting isMoving blocks button
    /// toggles until a later tween finishes.
    /// </summary>
    public void onPressUIItem()
    {
        isUIDragging = true;
        isMoving = true;
        if (tweener != null)
        {
            HotweenAnimation.DestoryAnimation(tweener);
        }
    }

    /// <summary>
    /// Snaps to whichever of the three positions is closest on x. Ties keep the lower index because
    /// the comparison is strict. Example: with hide at -609.75 and middle at -351.6, a release at
    /// -480 is 129.75 from hide and 128.4 from middle, so the panel snaps to middle.
    /// </summary>
    public void onReleaseUIItem()
    {
        // A release without a matching press is ignored, so no snap or packet happens.
        if (!isUIDragging)
        {
            return;
        }
        isUIDragging = false;
        float tNowPos = transform.localPosition.x;
        float[] tDists = new float[3];
        tDists[(int)ViewType.hide] = Math.Abs(hidePos.x - tNowPos);
        tDists[(int)ViewType.middle] = Math.Abs(middlePos.x - tNowPos);
        tDists[(int)ViewType.full] = Math.Abs(fullPos.x - tNowPos);

        int tIndex = 0;
        for (int i = 1; i < tDists.Length; i++)
        {
            if (tDists[tIndex] > tDists[i])
            {
                tIndex = i;
            }
        }
        nowViewType = (ViewType)tIndex;
    }

    /// <summary>
    /// Tells the game server whether the panel is open or closed. Nothing is sent while the scene
    /// is CasinoLobby.
    /// </summary>
    private void sendPckChangeUIState(MPCS_SL_TOUR_UI_STATE.UI_STATE p_state)
    {
        if (SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby)
        {
            return;
        }
        var tPck = new MPCS_SL_TOUR_UI_STATE();
        tPck.HWord = FPPacketSlot.HPD_SL_TOURNAMENT;
        tPck.LWord = FPPacketSlot.MPCS_SL_TOUR_UI_STATE_TAG;
        tPck.bIsOpen = (byte)p_state;
        NetworkManager.SendPacketToGame(tPck);
    }

    void Awake()
    {
        myTransform = transform;
        // The three positions and the drag limits below must agree. The sticky drag item is
        // clamped between hide x and full x.
        hidePos = new Vector3(-609.75f, 0, myTransform.localPosition.z);
        middlePos = new Vector3(-426.6f + 75f, 0, myTransform.localPosition.z);
        fullPos = new Vector3(0, 0, myTransform.localPosition.z);

        N_Tk2DUIStickyDragItem tStickyDragItem = gameObject.GetComponent<N_Tk2DUIStickyDragItem>();
        tStickyDragItem.limitLTPos = new Vector2(hidePos.x, 0);
        tStickyDragItem.limitRBPos = new Vector2(fullPos.x, 0);
    }

    /// <summary>
    /// Runs on every activation, so reopening the panel always restarts from the hidden state.
    /// </summary>
    void OnEnable()
    {
        if (myTransform == null)
        {
            myTransform = transform;
        }
        showFirstView();
    }

    public void onClickTab()
    {
        N_Utils.setObjActiveInArr(infoObjs, tabGroup.SelectedIndex);
    }

    /// <summary>
    /// Puts the panel into its opening state. The position is set directly with no tween, the clock
    /// icon animation is set back to index 0, and the move-to-game guard is cleared. The rest of
    /// the setup waits for initInterval.
    /// </summary>
    public void showFirstView()
    {
        N_Utils.setObjActiveInArr(tournaIconAnis, 0);
        nowMovingOtherGame = false;

        myTransform.localPosition = hidePos;
        isMoving = false;
        reset();
        StartCoroutine(initInterval());
    }

    /// <summary>
    /// Replaces the stored record only when the packet is for the same tournament number. Packets
    /// for other tournaments are dropped.
    /// </summary>
    public void setTournaInfo(MS_TOUR_INFO p_tourInfoPck)
    {
        if (p_tourInfoPck.nTournamentNo == tournaInfoPck.nTournamentNo)
            tournaInfoPck = p_tourInfoPck;
    }

    /// <summary>
    /// The first yield defers setup by one frame. The second yield lets the hidden state settle
    /// before the middle view is set, so the panel slides in from hide and sends OPEN. The hide
    /// assignment runs before the record is fetched.
    /// </summary>
    private System.Collections.IEnumerator initInterval()
    {
        yield return 0;

        N_TournamentListPop.nowTournaNum = nowTournaNum;
        CPopupManager.Instance.showTournamentStartMsg(N_TournamentListPop.nowTournaNum);
        nowViewType = ViewType.hide;
        tournaInfoPck = N_TournamentListPop.findTournaInfo(N_TournamentListPop.nowTournaNum);

        if (tournaNumberTxt != null)
        {
            tournaNumberTxt.gameObject.SetActive(false);
        }

        // bGSNo is the tournament's list of game types. The game buttons are built from it.
        initGameBts(tournaInfoPck.bGSNo);
		prizePool.text = N_Utils.makeMoneyString(tournaInfoPck.n64PrizePool, 4, 0);
        nowPlayingUserCntTxt.text = "0";
        startTimer();
        onClickTab();
        yield return 0;
        nowViewType = ViewType.middle;
    }

    /// <summary>
    /// Toggles between hide and middle. From the full view it goes to hide.
    /// </summary>
    public void clickSideBt()
    {
        Debug.Log("clickSideBt 1 ");
        if (isMoving)
        {
            return;
        }

        if (nowViewType == ViewType.hide)
        {
            nowViewType = ViewType.middle;
        }
        else
        {
            nowViewType = ViewType.hide;
        }
    }

    /// <summary>
    /// Toggles between middle and full. In the hide view it does nothing.
    /// </summary>
    public void clickMiddleViewBt()
    {
        if (isMoving)
        {
            return;
        }
        if (nowViewType == ViewType.full)
        {
            nowViewType = ViewType.middle;
        }
        else if (nowViewType == ViewType.middle)
        {
            nowViewType = ViewType.full;
        }
    }

    private void moveUI(Vector3 p_targetPos)
    {
        isMoving = true;
        if (tweener != null)
        {
            HotweenAnimation.DestoryAnimation(tweener);
        }
        // A linear 0.15-second tween with no delay. moveAniEnd is its completion callback and
        // clears isMoving.
        tweener = HotweenAnimation.MoveTo(myTransform, p_targetPos, 0.0f, 0.15f, Holoville.HOTween.EaseType.Linear, moveAniEnd);
    }

    public void moveAniEnd()
    {
        isMoving = false;
    }
    #endregion

    #region other
    /// <summary>
    /// Brings all game icons back to full brightness and clears the ranking widgets before the
    /// panel is deactivated.
    /// </summary>
    public void closePop()
    {
        btColorSet(false);
        reset();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The tournament list is updated for every tournament number. The panel closes only when the
    /// packet concerns its own tournament and the state is Crash, Delete or Off.
    /// </summary>
    public void setTournaState(MPSC_SL_TOUR_STATE p_state)
    {
        N_TournamentListPop.setTournaState(p_state.nTournamentNo, p_state.tour_state);
        Debug.Log("p_state.nTournamentNo " + p_state.nTournamentNo + " tournaInfoPck.nTournamentNo " + tournaInfoPck.nTournamentNo);
        if (p_state.nTournamentNo == tournaInfoPck.nTournamentNo)
        {
            // 대회가 끝나서 사라지거나, 서버로부터 해당 데이터가 없다고 응답을 하면, 자동으로 팝업을 닫아주는 것으로 함.
            if (p_state.tour_state.bState == MS_TOUR_STATE.STATE.Crash ||
                p_state.tour_state.bState == MS_TOUR_STATE.STATE.Delete)
            {
                closePop();
            }
            else if (p_state.tour_state.bState == MS_TOUR_STATE.STATE.Off)
            {
                closePop();
            }
        }
    }
    #endregion

    #region 게임버튼 세팅.

    /// <summary>
    /// Button slots for the tournament's games. The name of each active slot is set to its
    /// game-type number, and moveOtherGame parses that name back.
    /// </summary>
    public Transform[] gameBts;

    /// <summary>
    /// Fills the slots in order and skips the game type the lobby is currently on, so the slots
    /// stay packed. A zero entry still takes a slot but hides it. Example: with the current game 3
    /// and the list [3,5,0,7], slot 0 becomes game 5, slot 1 is hidden and slot 2 becomes game 7.
    /// </summary>
    private void initGameBts(byte[] p_gameNums)
    {
        gameTypes = p_gameNums;
        byte tFlagIndex = 0;
        for (int i = 0; i < p_gameNums.Length; i++)
        {
            Debug.Log("LobbyManager.Instance.bGameType " + LobbyManager.Instance.bGameType + " p_gameNums[i] " + p_gameNums[i]);
            if (LobbyManager.Instance.bGameType != p_gameNums[i])
            {
                if (p_gameNums[i] == 0)
                {
                    gameBts[tFlagIndex].gameObject.SetActive(false);
                }
                else
                {
                    gameBts[tFlagIndex].gameObject.SetActive(true);
                    gameBts[tFlagIndex].name = p_gameNums[i] + "";

                    int tLobbyIndex = N_LobbyManager.getLobbyGameIndexByGameType(p_gameNums[i]);
                    // An index of -1 means this client has no lobby entry for the game. The slot
                    // gets the quest_update sprite, and its level and download overlays are
                    // hidden.
                    if (tLobbyIndex == -1)
                    {
                        gameBts[tFlagIndex].Find("gameIcon0").GetComponent<tk2dSprite>().SetSprite("quest_update");
                        gameBts[tFlagIndex].Find("gameIcon0/levelLimit").gameObject.SetActive(false);
                        gameBts[tFlagIndex].Find("gameIcon0/downSpr").gameObject.SetActive(false);
                    }
                    else
                    {
                        checkUserLvLimit(gameBts[tFlagIndex], gameTypes[i]);
                        gameBts[tFlagIndex].Find("gameIcon0").GetComponent<tk2dSprite>().SetSprite(N_QuestPopItem.GetQuestIconName(p_gameNums[i]));
                    }
                }
                tFlagIndex++;
            }
        }
    }

    /// <summary>
    /// Returns true when the slot is shown as level-locked. It also sets the download overlay for
    /// unlocked games. When no open-condition table is loaded, it returns at once and leaves the
    /// slot untouched.
    /// </summary>
    private bool checkUserLvLimit(Transform p_item, byte p_gameType)
    {
        if (N_GData.instance.gameOpenConditionByUserLv == null)
        {
            return false;
        }

        if (p_gameType == 0)
        {
            p_item.gameObject.SetActive(false);
            return false;
        }

        // The tournament's blind level limit is checked first and applies to every game. When the
        // player is below it, the overlay shows that level and the icon is dimmed to 0.6.
        if (GlobalData.g_bLevel < tournaInfoPck.getBlindLvLimit())
        {
            p_item.Find("gameIcon0/levelLimit").gameObject.SetActive(true);
            tk2dTextMesh tLv = p_item.Find("gameIcon0/levelLimit/lv").GetComponent<tk2dTextMesh>();
            int tBlindLv = tournaInfoPck.getBlindLvLimit();
            tLv.text = tBlindLv.ToString();
            p_item.Find("gameIcon0/downSpr").gameObject.SetActive(false);
            p_item.Find("gameIcon0").GetComponent<tk2dSprite>().color = new Color(0.6f, 0.6f, 0.6f);
            return true;
        }

        // Scans the per-game open conditions. Any non-matching entry turns the lock overlay off.
        // The first entry for this game type whose usrLv is above the player's level locks the
        // slot and stops the scan.
        foreach (JSONNode tOnObject in N_GData.instance.gameOpenConditionByUserLv)
        {
            Debug.Log("checkUserLvLimit p_gameType " + p_gameType);
            if (tOnObject["gameType"].AsInt == p_gameType && GlobalData.g_bLevel < tOnObject["usrLv"].AsInt)
            {
                p_item.Find("gameIcon0/levelLimit").gameObject.SetActive(true);
                p_item.Find("gameIcon0/levelLimit/lv").GetComponent<tk2dTextMesh>().text = tOnObject["usrLv"].Value;
                p_item.Find("gameIcon0/downSpr").gameObject.SetActive(false);
                p_item.Find("gameIcon0").GetComponent<tk2dSprite>().color = new Color(0.6f, 0.6f, 0.6f);
                return true;
            }
            p_item.Find("gameIcon0/levelLimit").gameObject.SetActive(false);
        }

        // A game whose scene is already cached hides the download progress overlay. Otherwise the
        // radial progress shows and starts at 0.
        if (SceneManager.Instance.IsCachedScene(p_gameType))
        {
            p_item.Find("gameIcon0/downSpr").gameObject.SetActive(false);
        }
        else
        {
            p_item.Find("gameIcon0/downSpr").gameObject.SetActive(true);
            p_item.Find("gameIcon0/downSpr").GetComponent<tk2dRadialSprite>().Value = 0;
        }
        return false;
    }

    /// <summary>
    /// Re-runs the level and download checks over the same packed slot mapping that initGameBts
    /// built, skipping the current lobby game the same way.
    /// </summary>
    public void checkUserLvLimitAll()
    {
        int tFlagIndex = 0;
        for (int i = 0; i < gameTypes.Length; i++)
        {
            if (LobbyManager.Instance.bGameType != gameTypes[i])
            {
                checkUserLvLimit(gameBts[tFlagIndex], gameTypes[i]);
                tFlagIndex++;
            }
        }
    }



    /// <summary>
    /// Set once a game load starts, so repeated taps do nothing. showFirstView clears it.
    /// </summary>
    bool nowMovingOtherGame = false;
    byte bGameType;
    int tCoinObjId;
    /// <summary>
    /// Checks run in order: the tournament's entry money for that game against the player's total
    /// balance, then client support, then the level-lock overlay left by checkUserLvLimit. Only a
    /// fully passing slot starts the load.
    /// </summary>
    public void moveOtherGame(tk2dUIItem p_item)
    {
        if (nowMovingOtherGame)
        {
            return;
        }

        bGameType = byte.Parse(p_item.name);
        // getGameIndex maps the game type to its position in the tournament's per-game arrays.
        // When the type is not found, it falls back to position 0.
        if (tournaInfoPck.n64SmallMoney[getGameIndex(bGameType)] > GlobalData.g_lTotAccount)
        {
            CPopupManager.Instance.ShowMessageOk(StringPack.STRING_SYS_ENOUGH_MONEY_FOR_SITDOWN, (CPopupBase obj) =>
            {
                PopupManager.Instance.ShowStore();
            });
            return;
        }

        int tLobbyIndex = N_LobbyManager.getLobbyGameIndexByGameType(bGameType);
        if (tLobbyIndex == -1)
        {
            CPopupManager.Instance.showClientUpdateMsg();
            return;
        }

        bool tIsLimitLv = p_item.transform.Find("gameIcon0/levelLimit").gameObject.activeSelf;

        if (tIsLimitLv)
        {
            CPopupManager.Instance.ShowToastMsg(String.Format(StringPack.STRING_LOW_USER_LEVEL, p_item.transform.Find("gameIcon0/levelLimit/lv").GetComponent<tk2dTextMesh>().text), 1f);
        }
        else
        {
            // The load reports back through the method named gameDownCallBack on this object and
            // draws progress on the slot's radial sprite.
            SceneManager.Instance.StartInGameSceneWithLoadFromCacheOrDownload(bGameType, gameObject, "gameDownCallBack", p_item.transform.Find("gameIcon0/downSpr").GetComponent<tk2dRadialSprite>());
            nowMovingOtherGame = true;
        }
    }
    #endregion

    public void gameDownCallBack()
    {

    }

    /// <summary>
    /// Linear search over gameTypes. A type that is not found returns 0, not -1, so callers always
    /// get a valid-looking index.
    /// </summary>
    private int getGameIndex(int p_gameType)
    {
        for (int i = 0; i < gameTypes.Length; i++)
        {
            Debug.Log("getGameIndex p_gameType " + p_gameType + " gameTypes[i] " + gameTypes[i]);
            if (gameTypes[i] == p_gameType)
                return i;
        }
        return 0;
    }

    /// <summary>
    /// Sets every game icon to grey level 1.0 or 0.6, whether or not the slot is active.
    /// </summary>
    private void btColorSet(bool p_isDark)
    {
        float tColorPoint = 1.0f;
        if (p_isDark)
        {
            tColorPoint = 0.6f;
        }

        for (int i = 0; i < gameBts.Length; i++)
        {
            gameBts[i].Find("gameIcon0").GetComponent<tk2dSprite>().color = new Color(tColorPoint, tColorPoint, tColorPoint);
        }
    }

    /// <summary>
    /// Switches the lobby's game type, starts the table download, and connects using the blind
    /// option found at the same per-game index as the chosen game.
    /// </summary>
    private void getGameBlindList()
    {
        CPopupManager.Instance.DeleteLoading();
        LobbyManager.Instance.bGameType = bGameType;
        DataManager.Instance.DownloadTableData((MD_CLIENTTYPE_ID)LobbyManager.Instance.bGameType);
        CPopupManager.Instance.AddLoading();
        for (int i = 0; i < tournaInfoPck.wBlindOption.Length; i++)
        {
            Debug.Log("tournaInfoPck.wBlindOption " + tournaInfoPck.wBlindOption[i]);
        }
        N_gameServerConnector.connectGameToGame(tournaInfoPck.wBlindOption[getGameIndex(bGameType)]);
    }

    /// <summary>
    /// The bet and achievement counters are zeroed, and the connected flag is cleared, before the
    /// connector processes the server info.
    /// </summary>
    public void OnResponse(MPSC_GAMESERVER_INFO_RES packet)
    {
        N_GData.instance.defaultBetMoney = 0;
        N_AchieveManager.Instance.totalBet = 0;
        N_gameServerConnector.isGameServerConnect = false;
        N_gameServerConnector.OnServerInfoResult(packet);
    }

    /// <summary>
    /// The lobby game type and table data are switched whatever the result. A connection is
    /// attempted only for a NORMAL result with a non-null step-0 blind.
    /// </summary>
    public void OnResponse(LMSC_M_BLINDLIST_GET_RES packet)
    {
        CPopupManager.Instance.DeleteLoading();
        LobbyManager.Instance.bGameType = bGameType;
        DataManager.Instance.DownloadTableData((MD_CLIENTTYPE_ID)LobbyManager.Instance.bGameType);
        if (packet.nResult == (int)N_gameServerConnector.BLINDGET_RES.NORMAL)
        {
            MS_BlindInfo tBestInfo = N_gameServerConnector.getBlindStep(packet.rBlindInfo, 0);
            
            if (tBestInfo != null)
            {
                CPopupManager.Instance.AddLoading();
                N_gameServerConnector.connectGameToGame(tBestInfo.wBlindOptionNo);
            }

        }
    }

    /// <summary>
    /// 게임서버 정보 리스폰스.
    /// </summary>
    /// <param name="packet"></param>
    public void OnResponse(LMSC_M_GAMESERVER_INFO_RES packet)
    {
        N_GData.instance.defaultBetMoney = 0;
        N_AchieveManager.Instance.totalBet = 0;
        N_gameServerConnector.isGameServerConnect = false;
        N_gameServerConnector.OnServerInfoResult(packet);
    }

    /// <summary>
    /// A request is made only for a supported game with a pending download reward. The lobby index
    /// is stored in tCoinObjId so the callback can clear that reward.
    /// </summary>
    private void requestAssetDownGift()
    {
        int tLobbyIndex = N_LobbyManager.getLobbyGameIndexByGameType(bGameType);
        if (tLobbyIndex != -1 && N_LobbyManager.getIsHaveDownReward(tLobbyIndex))
        {
            tCoinObjId = tLobbyIndex;
            // 다운로드 할 수 있는 사이트가 정해지는 값을 구해줍니다.
            AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create().SetController("/GameDownloadInfo").SetParam(new MGASClient.MGASSetParam((el) =>
            {
                // Returning false from the parameter builder stops the request when there is no
                // user number or login token.
                if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
                    return false;

                el.AddBodyParam("usn", GlobalData.g_iUSN);
                el.AddBodyParam("login_token", GlobalData.g_strLoginToken);
                el.AddBodyParam("game_type", bGameType);
                return true;
            })).SetCallback(ApiGameDownloadInfoCallback));
        }
        else
        {
            N_LobbyManager.isHaveDownReward[tCoinObjId] = false;
        }
    }
    #region RESPONSE 함수들

    /// <summary>
    /// Only a successful call whose PROC_STAT is "00" clears the pending reward flag. Other
    /// statuses, parse failures and failed calls leave it set.
    /// </summary>
    private void ApiGameDownloadInfoCallback(MGASClient.RESULT result, string text)
    {
        if (result == MGASClient.RESULT.SUCCESS)
        {
            Debug.Log(string.Format("gameDownGiftResult => {0}", text));

            SimpleJSON.JSONNode root = JSON.Parse(text);
            if (root == null)
                return;
            switch (root["PROC_STAT"].Value)
            {
                case "00":
                    N_LobbyManager.isHaveDownReward[tCoinObjId] = false;
                    break;
            }
        }
    }
    #endregion

    #region 보상.

    /// <summary>
    /// A static prize table shared by all instances. It holds parallel arrays: tournamentprize
    /// holds percentages per user-pool bracket, and the other keys hold bracket limits, grade rank
    /// limits, grade labels and gauge divisors.
    /// </summary>
    public static JSONNode tournaPrizeInfo;
    public tk2dRadialSprite[] downBgs;

    public tk2dUIScrollableArea prizeInfoScroll;
    public tk2dTextMesh tournaPrizeInfoTxt;
    byte beforeSettedPrizeIndex = 0;
    int beforTournaNum = 0;
    /// <summary>
    /// The reward amount for each grade at the current prize bracket and prize pool. It is rebuilt
    /// by initTournaPrize and read by findRankReward and the tie splitting.
    /// </summary>
    private long[] rewardsArr;
    /// <summary>
    /// Skips the rebuild when the text is already filled for the same bracket and tournament. Each
    /// reward is percent / 100 × pool. For example, 12.5 with a 1,000,000 pool gives 125,000. The
    /// scroll length starts at 31.3 and grows by 31.5 per row. Any exception is swallowed, which
    /// can leave rewardsArr partly filled.
    /// </summary>
    private void initTournaPrize(byte p_index)
    {
        try
        {
            if (tournaPrizeInfoTxt.text != string.Empty && beforeSettedPrizeIndex == p_index && beforTournaNum == tournaInfoPck.nTournamentNo)
                return;
            if (tournaPrizeInfo == null)
                return;

            string tInfo = string.Empty;
            beforTournaNum = tournaInfoPck.nTournamentNo;
            beforeSettedPrizeIndex = p_index;
            prizeInfoScroll.ContentLength = 31.3f;
            rewardsArr = new long[tournaPrizeInfo["tournamentprize"][p_index].Count];

            for (int i = 0; i < tournaPrizeInfo["tournamentprize"][p_index].Count; i++)
            {
                rewardsArr[i] = (long)((tournaPrizeInfo["tournamentprize"][p_index][i].AsFloat / 100) * tournaInfoPck.n64PrizePool);
                string tMoneyChar;

                tMoneyChar = N_Utils.makeMoneyString(rewardsArr[i], 10, 1);
                tInfo += string.Format("^CFFFFFFFF{0}  ^CFFDE58FF{1}\n",  tournaPrizeInfo["tournamentGradeInfo"][i].Value, tMoneyChar);
                prizeInfoScroll.ContentLength += 31.5f;
            }
            tournaPrizeInfoTxt.text = tInfo;
            tournaPrizeInfoTxt.transform.parent.localPosition = Vector3.zero;
        }
        catch (Exception e) { }
    }


    /// <summary>
    /// Returns the first bracket whose user limit is at least the count. With limits [10,50,100]
    /// and 37 players, this gives 1. If no bracket fits it returns 20, and it returns 0 when the
    /// table is missing or reading it throws.
    /// </summary>
    private int findPrizeRewardIndex(int p_userCnt)
    {
        if (tournaPrizeInfo == null)
            return 0;

        try
        {
            for (int i = 0; i < tournaPrizeInfo["tournamentUserPoolInfo"].Count; i++)
            {
                if (p_userCnt <= tournaPrizeInfo["tournamentUserPoolInfo"][i].AsInt)
                {
                    return i;
                }
            }
        }
        catch (Exception e) { return 0; }

        return 20;
    }

    /// <summary>
    /// Maps a rank to the first grade whose rank limit is at least that rank, so with limits
    /// [1,2,3,10] rank 7 gives grade 3. It returns -1 when the rank is beyond every limit.
    /// </summary>
    private int findPrizeGrade(int p_rank)
    {
        for (int i = 0; i < tournaPrizeInfo["tournamentGradeLV"].Count; i++)
        {
            if (p_rank <= tournaPrizeInfo["tournamentGradeLV"][i].AsInt)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Tie splitting applies only when the first entry is rank 1, and it reads indices 1 and 2, so
    /// the array needs at least three entries. The array is changed in place and also returned.
    /// </summary>
    private MS_TOUR_RANK[] setRankRewardSameType(MS_TOUR_RANK[] rankers)
    {
        if (rankers[0].nUserRanking == 1)
        {
            // Three-way tie at rank 1: rewards for grades 0 to 2 are pooled and split evenly;
            // e.g. 500 + 300 + 200 gives each 333.
            if (rankers[0].nUserRanking == rankers[1].nUserRanking && rankers[1].nUserRanking == rankers[2].nUserRanking)
            {
                long tSumReward = 0;
                for (int i = 0; i < rewardsArr.Length && i < 3; i++)
                {
                    tSumReward += rewardsArr[i];
                }

                for (int i = 0; i < rankers.Length; i++)
                {
                    rankers[i].n64TourReward = tSumReward / 3;
                }
            }
            else if (rankers[0].nUserRanking == rankers[1].nUserRanking && rankers[1].nUserRanking != rankers[2].nUserRanking)
            {
                long tSumReward = 0;
                for (int i = 0; i < rewardsArr.Length && i < 2; i++)
                {
                    tSumReward += rewardsArr[i];
                }

                for (int i = 0; i < 2; i++)
                {
                    rankers[i].n64TourReward = tSumReward / 2;
                }
                rankers[2].n64TourReward = findRankReward(rankers[2].nUserRanking);
            }
            else if (rankers[0].nUserRanking != rankers[1].nUserRanking && rankers[1].nUserRanking == rankers[2].nUserRanking)
            {
                rankers[0].n64TourReward = findRankReward(rankers[0].nUserRanking);

                long tSumReward = 0;
                for (int i = 1; i < rewardsArr.Length && i < 3; i++)
                {
                    tSumReward += rewardsArr[i];
                }
                for (int i = 1; i < 3; i++)
                {
                    rankers[i].n64TourReward = tSumReward / 2;
                }
            }
            else
            {
                for (int i = 0; i < rankers.Length; i++)
                {
                    rankers[i].n64TourReward = findRankReward(rankers[i].nUserRanking);
                }
            }
        }
        else
        {
            for (int i = 0; i < rankers.Length; i++)
            {
                rankers[i].n64TourReward = findRankReward(rankers[i].nUserRanking);
            }
        }
        return rankers;
    }
    #endregion

    #region 주위랭커.

    public Transform nearUserInfoTran;
    public N_TournamentUserProfile[] myNearProfiles;
    public N_TournamentUserProfile[] topProfiles;
    public tk2dTextMesh iconTimeTxt;

    /// <summary>
    /// The prize bracket is rebuilt first because the gauge divisor is read at the bracket index it
    /// stores. When the player is rank 1, slot 0 is hidden, slot 3 is shown, the list moves up 160,
    /// and the rankers fill slots 1 to 3 instead of 0 to 2.
    /// </summary>
    public void OnResponse(MPSC_SL_TOUR_REPORT packet)
    {
        initTournaPrize((byte)findPrizeRewardIndex(packet.tour_report.nPlyaerCount));
        nowPlayingUserCntTxt.text = packet.tour_report.nPlyaerCount + "";

        rankThumbDivid = tournaPrizeInfo["tournamentGageDivid"][(int)beforeSettedPrizeIndex].AsInt;
        bool isAmIRank1 = packet.rNearRanker[0].nUserNo == GlobalData.g_iUSN;
        if (isAmIRank1)
        {
            myNearProfiles[0].gameObject.SetActive(false);
            myNearProfiles[3].gameObject.SetActive(true);
            nearUserInfoTran.localPosition = new Vector3(0, 160, nearUserInfoTran.localPosition.z);
        }
        else
        {
            myNearProfiles[0].gameObject.SetActive(true);
            myNearProfiles[3].gameObject.SetActive(false);
            nearUserInfoTran.localPosition = new Vector3(0, 0, nearUserInfoTran.localPosition.z);
        }

        packet.rNearRanker = setRankRewardSameType(packet.rNearRanker);
        // Reset before the scan, so if the player is not among the near rankers the thumb clamps
        // to the bottom and its rank text is left unchanged.
        myRank = 100000;
        bool isAmIInNearRanker = false;
        for (int i = 0; i < packet.rNearRanker.Length; i++)
        {
            if (packet.rNearRanker[i].nUserNo == GlobalData.g_iUSN)
            {
                myRank = packet.rNearRanker[i].nUserRanking;
                isAmIInNearRanker = true;
            }

            if (isAmIRank1)
            {
                myNearProfiles[i + 1].setUserInfo(packet.rNearRanker[i]);
            }
            else
            {
                myNearProfiles[i].setUserInfo(packet.rNearRanker[i]);
            }
        }
        setRankThumb(isAmIInNearRanker);

        packet.rTopRanker = setRankRewardSameType(packet.rTopRanker);
        for (int i = 0; i < packet.rTopRanker.Length; i++)
        {
            topProfiles[i].setUserInfo(packet.rTopRanker[i]);
        }
    }

    /// <summary>
    /// Returns 0 for rank -1, for a rank past every grade, or when rewardsArr is missing or too
    /// short. Otherwise it returns the reward for that rank's grade.
    /// </summary>
    private long findRankReward(int p_rank)
    {
        if (p_rank == -1)
        {
            return 0;
        }
        else
        {
            int tFoundGradeNum = findPrizeGrade(p_rank);
            if (tFoundGradeNum < 0)
            {
                return 0;
            }
            else
            {
                if (rewardsArr == null)
                    return 0;
                if (rewardsArr.Length <= tFoundGradeNum)
                    return 0;
                return rewardsArr[tFoundGradeNum];
            }
        }
    }

    /// <summary>
    /// Restores the rank-1-less layout and fills every profile with an empty rank record. The
    /// divisor is set to 1 and myRank to 100000, so setRankThumb divides by zero, gets infinity and
    /// clamps the thumb to the bottom.
    /// </summary>
    private void reset()
    {
        myNearProfiles[0].gameObject.SetActive(true);
        myNearProfiles[3].gameObject.SetActive(false);
        nearUserInfoTran.localPosition = new Vector3(0, 0, nearUserInfoTran.localPosition.z);

        for (int i = 0; i < myNearProfiles.Length; i++)
        {
            myNearProfiles[i].setUserInfo(new MS_TOUR_RANK());
        }

        for (int i = 0; i < topProfiles.Length; i++)
        {
            topProfiles[i].setUserInfo(new MS_TOUR_RANK());
        }
        nowPlayingUserCntTxt.text = string.Empty;
        tournaPrizeInfoTxt.text = string.Empty;
        rankThumbRankTxt.text = string.Empty;
        rankThumbDivid = 1;
        myRank = 100000;
        setRankThumb(false);
        tournaPrizeInfoTxt.transform.parent.localPosition = Vector3.zero;
    }
    #endregion

    #region 타이머

    /// <summary>
    /// Gauge colours at fill 0, 0.25→0.5, 0.5→0.75 and 0.75→1. setGageColor blends linearly between
    /// neighbouring entries.
    /// </summary>
    private Color[] gageColorPoints = new Color[]
    {
        new Color(00/255f, 198/255f, 255/255f),
        new Color(255/255f, 186/255f, 0/255f),
        new Color(204/255f, 0/255f, 0/255f),
        new Color(135/255f, 135/255f,135/255f)
    };

    public Transform rankThumbTran;
    private float rankThumbTopY = 204f;
    private float rankThumbBottomY = -223f;
    /// <summary>
    /// The number of rank steps the thumb track is split into. It comes from tournamentGageDivid
    /// for the current prize bracket.
    /// </summary>
    int rankThumbDivid = 2;

    private int myRank = 100000;

    public tk2dTextMesh rankThumbRankTxt;

    /// <summary>
    /// Below 0.25 the first colour is used as is. Above that, each quarter blends between two
    /// entries. For example, 0.375 gives a factor of (0.375−0.25)×4 = 0.5, halfway between entries
    /// 0 and 1.
    /// </summary>
    private void setGageColor(tk2dClippedSprite p_spr, float p_value)
    {
        if (p_value <= 0.25f)
        {
            p_spr.color = gageColorPoints[0];
        }
        else if (p_value <= 0.50f)
        {
            float tExPoint = (p_value - 0.25f) * 4;
            p_spr.color = new Color(gageColorPoints[0].r + (gageColorPoints[1].r - gageColorPoints[0].r) * tExPoint, gageColorPoints[0].g + (gageColorPoints[1].g - gageColorPoints[0].g) * tExPoint, gageColorPoints[0].b + (gageColorPoints[1].b - gageColorPoints[0].b) * tExPoint);
        }
        else if (p_value <= 0.75f)
        {
            float tExPoint = (p_value - 0.50f) * 4;
            p_spr.color = new Color(gageColorPoints[1].r + (gageColorPoints[2].r - gageColorPoints[1].r) * tExPoint, gageColorPoints[1].g + (gageColorPoints[2].g - gageColorPoints[1].g) * tExPoint, gageColorPoints[1].b + (gageColorPoints[2].b - gageColorPoints[1].b) * tExPoint);
        }
        else
        {
            float tExPoint = (p_value - 0.75f) * 4;
            p_spr.color = new Color(gageColorPoints[2].r + (gageColorPoints[3].r - gageColorPoints[2].r) * tExPoint, gageColorPoints[2].g + (gageColorPoints[3].g - gageColorPoints[2].g) * tExPoint, gageColorPoints[2].b + (gageColorPoints[3].b - gageColorPoints[2].b) * tExPoint);
        }
    }

    /// <summary>
    /// The coroutine is started by name so that StopCoroutine with the same name can end the
    /// previous timer before a new one starts.
    /// </summary>
    public void startTimer()
    {
        StopCoroutine("timerInterval");
        StartCoroutine("timerInterval");
    }

    System.Collections.IEnumerator timerInterval()
    {
        bool isNowHurry = false;
        while (true)
        {
            // The server clock is shared through N_TournamentListPop and read again each second.
            // The loop ends once it reaches the tournament's limit time.
            int tServerTime = N_TournamentListPop.tServerTime;
            if (tServerTime < tournaInfoPck.tLimitTime)
            {
                int tLastTime = tournaInfoPck.tLimitTime - tServerTime;

                int tMinTime = tLastTime / 60;
                // More than 60 minutes shows hours and minutes. For example, 5000 s gives 83 min
                // and "1H 23M", while 125 s gives "2M 05S".
                if (tMinTime > 60)
                {
                    timeTxt.text = string.Format("{0}H {1:00}M", tMinTime / 60, tMinTime % 60);
                }
                else
                {
                    timeTxt.text = string.Format("{0}M {1:00}S", tMinTime, tLastTime % 60);
                }

                // The fraction of the tournament still remaining. The clip height is 1 minus it,
                // so both gauges fill as time passes. For example, 600 s left of 2400 gives a clip
                // of 0.75.
                float persent = (float)(tournaInfoPck.tLimitTime - tServerTime) / (float)(tournaInfoPck.tLimitTime - tournaInfoPck.tStartTime);
                timeGages[0].ClipRect = new Rect(0, 0, 1, 1 - persent);
                setGageColor(timeGages[0], 1 - persent);
                timeGages[1].ClipRect = new Rect(0, 0, 1, 1 - persent);
                // In the last minute the clock icon switches to animation 1 once, and the icon
                // counts down the seconds.
                if (tLastTime < 60)
                {
                    if (!isNowHurry)
                    {
                        isNowHurry = true;
                        N_Utils.setObjActiveInArr(tournaIconAnis, 1);
                    }
                    iconTimeTxt.text = tLastTime + "";
                }
            }
            else
            {
                timeTxt.text = "0M 00S";
                iconTimeTxt.text = "0";
                break;
            }
            yield return new WaitForSeconds(1.0f);
        }
    }

    /// <summary>
    /// Maps the rank linearly from the top y (204) to the bottom y (-223) over rankThumbDivid-1
    /// steps and clamps at the bottom. For example, with a divisor of 11, rank 3 gives 204 − 42.7 ×
    /// 2 = 118.6. A rank of 0 or less leaves the thumb where it is.
    /// </summary>
    private void setRankThumb(bool p_isSetRank = true)
    {
        float tHeight = rankThumbTopY - rankThumbBottomY;

        if (myRank > 0)
        {
            Vector3 tPos = rankThumbTran.localPosition;
            tPos.y = rankThumbTopY - tHeight / (rankThumbDivid - 1) * (myRank - 1);
            if (tPos.y < rankThumbBottomY)
                tPos.y = rankThumbBottomY;
            rankThumbTran.localPosition = tPos;

            if (p_isSetRank)
                rankThumbRankTxt.text = myRank.ToString();
        }
    }
    #endregion
    /// <summary>
    /// Packets for other tournaments are ignored. Otherwise the prize bracket is refreshed like the
    /// report handler does, and the rank comes straight from the packet, so the thumb and its text
    /// always update.
    /// </summary>
    public void OnResponse(MPSC_SL_TOUR_THUMBNAIL packet)
    {
        if (tournaInfoPck.nTournamentNo != packet.nTournamentNo)
            return;
        initTournaPrize((byte)findPrizeRewardIndex(packet.nPlyaerCount));
        nowPlayingUserCntTxt.text = packet.nPlyaerCount + "";

        rankThumbDivid = tournaPrizeInfo["tournamentGageDivid"][(int)beforeSettedPrizeIndex].AsInt;
        myRank = packet.nUserRanking;
        setRankThumb();
    }
}
