/*
 * Shows the quest popup: it asks the server how long remains until the daily reset, then fills a
 * main list and a daily list of quest items from QuestManager and counts down to the reset. A
 * refresh waits briefly, clears both lists and calls QuestManager.RecvQuestList; OnUpdateQuestList
 * picks the tab and starts ResetQuestList, which builds the items and either removes the loading
 * indicator or relabels it. The loadingIndicator field is shared state that also acts as a busy
 * flag: refreshList and the timer's server request both do nothing while it is set. The last
 * region sends a blind list request to the lobby or game server, and the matching OnResponse
 * connects to the recommended channel.
 */
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class N_QuestPopup : CPopupBase
{
    #region QuestUIMember

    public tk2dUIToggleButtonGroup tabGroup;
    public tk2dTextMesh[] lbl_Endsin;
    public tk2dTextMesh vipBonus;
    public GameObject goMainNewCompleteIcon, goDailyNewCompleteIcon;
    public Transform listParentTran, dailyContentTran, mainContentTran;
    public tk2dUIScrollableArea mainScrollArea, dailyScrollArea;
    /// <summary>
    /// When true, the next OnUpdateQuestList chooses the tab through isGoDefaultMain and then sets
    /// this back to false, so it affects only one update.
    /// </summary>
    public bool isShowHaveRewardTab = false;

    /// <summary>
    /// Local time of the daily reset: Now plus the server's REMAIN_SECOND. It starts at Now, so the
    /// countdown begins expired and FixedUpdate asks the server again after about a second unless
    /// an indicator is showing.
    /// </summary>
    private System.DateTime timeout = System.DateTime.Now;
    /// <summary>
    /// The server's STD_TIME string, saved to PlayerPrefs whenever the daily tab is shown.
    /// </summary>
    private string resetTime = string.Empty;
    private Vector3 loadingindicatorPos = new Vector3(0f, 70f, -2f);
    /// <summary>
    /// Non-null while a list is loading or while it shows the no-quest message; refreshList returns
    /// early and FixedUpdate skips its server request while it is set.
    /// </summary>
    private LoadingIndicator loadingIndicator;
    /// <summary>
    /// Set by UpdateAfterReward and set back to false in ResetQuestList once a list has been
    /// rebuilt.
    /// </summary>
    private bool bSendQuestListToGameServerAfterUpdateQuestList;

    #endregion

    /************************************************
     * 
     * Quest List UI
     * 
     ***********************************************/

    public GameObject questItemPre;

    /// <summary>
    /// Number of items placed by the current ResetQuestList pass; it decides whether the indicator
    /// is removed or shows the no-quest text. UpdateQuestItem declares a local of the same name
    /// that hides this field.
    /// </summary>
    int cnt;

    public GameObject[] goQuestList;

    public GameObject goReward;

    protected override void onShow()
    {
        goMainNewCompleteIcon.SetActive(false);
        goDailyNewCompleteIcon.SetActive(false);
        #region Get server time to occur limit again
        // From server take remain time.
        AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create()
                .SetController("/RemainServerTime")
                .SetParam(new MGASClient.MGASSetParam((el) =>
                {
                    // 0. 계정이 생성되었는지 확인한다.
                    if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
                        return false;
                    // Add MGASParameter.
                    el.AddURiParam(GlobalData.g_iUSN)
                    .AddURiParam(GlobalData.g_strLoginToken)
                    .AddURiParam(4);
                    return true;
                }))
                .SetCallback(ApiRemainServerTimeCallback));
        #endregion

        // Remove quest complete notice
        PopupManager.Instance.RemoveQuestCompleteNotice();

        // With no quests cached, the list is fetched at once and the VIP label is set to zero, not
        // looked up the way refreshList does it.
        if (QuestManager.Instance.QuestCount == 0)
        {
            loadingIndicator = LoadingIndicator.Create(listParentTran, true, loadingindicatorPos);
            StartCoroutine("RefreshQuestList");
            vipBonus.text = "+ 0%";
        }
        else
        {
            // If both lists already have items, only the indicator is created; because it is then
            // set, the refreshList called from the server time callback returns without
            // rebuilding.
            if (mainContentTran.childCount == 0 || dailyContentTran.childCount == 0)
                refreshList();
            else
                loadingIndicator = LoadingIndicator.Create(listParentTran, true, loadingindicatorPos);
        }
        // The ends-in countdown group starts hidden; only the daily tab shows it, and only while
        // timeout is still ahead.
        lbl_Endsin[0].transform.parent.gameObject.SetActive(false);
        base.onShow();
    }

    #region Get server time to occur limit again
    /// <summary>
    /// On a successful call with PROC_STAT "00", sets the countdown: REMAIN_SECOND 3600 puts
    /// timeout one hour from now. Any other code destroys the popup. refreshList runs in both
    /// cases, and a failed result does nothing.
    /// </summary>
    void ApiRemainServerTimeCallback(MGASClient.RESULT result, string text)
    {
        if (result == MGASClient.RESULT.SUCCESS)
        {
            Debug.Log("### ### ApiRemainServerTimeCallback " + text);
            JSONNode json = JSON.Parse(text);
            if (json != null)
            {
                string strProcStat = string.Empty;
                JSONNode procStat = json["Result"]["PROC_STAT"];
                // A missing PROC_STAT leaves the string empty, which fails the "00" check and
                // leads to Destroy.
                if (procStat != null)
                {
                    strProcStat = procStat.Value;
                }
                Debug.Log(string.Format("CBApiQuestList 결과 에러코드 => {0}", strProcStat));

                if ("00".Equals(strProcStat))
                {
                    timeout = System.DateTime.Now.AddSeconds(json["List"]["REMAIN_SECOND"].AsDouble);
                    resetTime = json["List"]["STD_TIME"].Value;
                }
                else
                {
                    Destroy(gameObject);
                }
                refreshList();
            }
        }
        else
        {
        }
    }
    #endregion

    /// <summary>
    /// Returns early while an indicator exists. The bonus ratio is looked up for VIP level plus
    /// one, and the format puts commas in thousands, so a ratio of 1500 shows "+ 1,500%".
    /// </summary>
    public void refreshList()
    {
        if(loadingIndicator != null)
           return;
        loadingIndicator = LoadingIndicator.Create(listParentTran, true, loadingindicatorPos);
        StartCoroutine("RefreshQuestList");
        vipBonus.text = string.Format("+ {0:#,###0}%", AndroidManager.Instance.sqlitemanager.GetVIPQuestBonusRatio(GlobalData.userVipLv+1));
    }

    /// <summary>
    /// After a 0.1 s delay, clears both lists and passes this popup's GameObject to
    /// QuestManager.RecvQuestList.
    /// </summary>
    IEnumerator RefreshQuestList()
    {
        yield return new WaitForSeconds(0.1f);
        RemoveList();
        QuestManager.Instance.RecvQuestList(gameObject);
    }

    /// <summary>
    /// Walks the children from the end; each child is detached before Destroy so childCount falls
    /// at once, even though Unity destroys the object only at the end of the frame.
    /// </summary>
    void RemoveList()
    {
        Transform trsQuestTable = mainContentTran;
        for (int i = trsQuestTable.childCount - 1; i >= 0; i--)
        {
            Transform child = trsQuestTable.GetChild(i);
            child.parent = null;
            Destroy(child.gameObject);
        }

        trsQuestTable = dailyContentTran;
        for (int i = trsQuestTable.childCount - 1; i >= 0; i--)
        {
            Transform child = trsQuestTable.GetChild(i);
            child.parent = null;
            Destroy(child.gameObject);
        }
    }

    /// <summary>
    /// Checks quest indexes 1 to QuestCount. It returns true as soon as any daily quest is
    /// complete, false if only main quests are complete, and true if none are. True makes
    /// OnUpdateQuestList open the daily tab.
    /// </summary>
    bool isGoDefaultMain()
    {
        int iQuestCnt = QuestManager.Instance.QuestCount;
        bool bCheck = false;

        for (int i = 0; i < iQuestCnt; i++)
        {
            QuestList ql = QuestManager.Instance.FindQuestIndex(i + 1);

            if (ql != null)
            {
                // Skips quests whose game type is positive but has no name in StringPack;
                // ResetQuestList uses the same filter, so both see the same quests.
                if (StringPack.GetGameName((MD_CLIENTTYPE_ID)ql.iGameType) == string.Empty && ql.iGameType > 0)
                    continue;
                if (!ql.isMain)
                {
                    if (ql.bComplete)
                        return true;
                }
                else
                {
                    if (ql.bComplete)
                        bCheck = true;
                }
            }
        }

        if (bCheck)
            return false;

        return true;
    }

    /// <summary>
    /// Builds the main or daily list from quest indexes 1 to QuestCount. Each item sits 125 units
    /// below the one before, so three items sit at y 0, -125 and -250 and ContentLength ends at
    /// 375. A complete quest of either kind turns on the PLANET new image in the top menu.
    /// </summary>
    IEnumerator ResetQuestList(bool isMainQuest)
    {
        Transform trsQuestTable = null;
        tk2dUIScrollableArea tScrollArea;

        if (isMainQuest)
        {
            trsQuestTable = mainContentTran;
            tScrollArea = mainScrollArea;
        }
        else
        {
            trsQuestTable = dailyContentTran;
            tScrollArea = dailyScrollArea;
        }
        goMainNewCompleteIcon.SetActive(false);
        int iQuestCnt = QuestManager.Instance.QuestCount;

        // Resets scroll position and length before rebuilding, so the length is not added twice
        // across rebuilds.
        trsQuestTable.localPosition = Vector3.zero;
        tScrollArea.ContentLength = 0;
        bool showButtonIcon = false;
        cnt = 0;
        for (int i = 0; i < iQuestCnt; i++)
        {
            QuestList ql = QuestManager.Instance.FindQuestIndex(i + 1);

            if (ql != null)
            {
                if (StringPack.GetGameName((MD_CLIENTTYPE_ID)ql.iGameType) == string.Empty && ql.iGameType > 0)
                    continue;
                if (ql.isMain == isMainQuest)
                {
                    GameObject quest = Instantiate(questItemPre) as GameObject;
                    quest.transform.parent = trsQuestTable;
                    if (ql.bComplete) showButtonIcon = true;
                    quest.transform.localScale = Vector3.one;
                    quest.transform.localPosition = Vector3.down * 125f * cnt;
                    tScrollArea.ContentLength += 125f;

                    quest.GetComponent<N_QuestPopItem>().questPop = this;
                    quest.GetComponent<N_QuestPopItem>().SetQuest(ql);
                    cnt++;
                }
                else
                {
                    if (ql.bComplete) showButtonIcon = true;
                }
            }
        }
        if (showButtonIcon)
        {
            AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().ShowNewImage(PanelTopUIMenu.eTopEventBtn.PLANET);
        }
        else
        {
            AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().HideNewImage(PanelTopUIMenu.eTopEventBtn.PLANET);
        }
        yield return new WaitForSeconds(0.01f);
        if (bSendQuestListToGameServerAfterUpdateQuestList)
        {
            bSendQuestListToGameServerAfterUpdateQuestList = false;
        }
        // If items were placed, the indicator is removed. If not, it reads "no quest available",
        // and a new one is created if needed; this blocks refreshList until a tab click destroys
        // it.
        if (loadingIndicator != null)
        {
            if(cnt > 0)
            {
                Destroy(loadingIndicator.gameObject);
                loadingIndicator = null;
            }
            else
            {
                loadingIndicator.Text = StringPack.STRING_NO_QUEST_AVAILABLE;
            }
        }
        else
        {
            if (cnt == 0)
            {
                loadingIndicator = LoadingIndicator.Create(listParentTran, true, loadingindicatorPos);
                loadingIndicator.Text = StringPack.STRING_NO_QUEST_AVAILABLE;
            }
        }
    }

    public void OnUpdateQuestList()
    {
        if(isShowHaveRewardTab)
        {
            if(isGoDefaultMain())
            {
                tabGroup.SelectedIndex = 1;
                // The PlayerPrefs key is the user number followed by "_DailyQuestUserShow", and
                // its value is the current resetTime.
                PlayerPrefs.SetString(DataHelper.Instance().Find<UserNo>().userNo + "_" + "DailyQuestUserShow", resetTime);
                goDailyNewCompleteIcon.SetActive(false);
                mainScrollArea.gameObject.SetActive(false);
                dailyScrollArea.gameObject.SetActive(true);
                if (System.DateTime.Now < timeout)
                {
                    lbl_Endsin[0].transform.parent.gameObject.SetActive(true);
                }
                else
                {
                    lbl_Endsin[0].transform.parent.gameObject.SetActive(false);
                }
                StartCoroutine(ResetQuestList(false));
            }
            else
            {
                tabGroup.SelectedIndex = 0;
                mainScrollArea.gameObject.SetActive(true);
                dailyScrollArea.gameObject.SetActive(false);
                lbl_Endsin[0].transform.parent.gameObject.SetActive(false);
                StartCoroutine(ResetQuestList(true));
            }
            isShowHaveRewardTab = false;
        }
        else
        {
            // Without the flag, rebuilds whichever scroll area is active at the moment.
            if (mainScrollArea.gameObject.activeSelf)
                StartCoroutine(ResetQuestList(true));
            else
                StartCoroutine(ResetQuestList(false));
        }
    }
    /// <summary>
    /// Clears both lists, replaces the indicator and shows the main area, then rebuilds from
    /// QuestManager's current data without fetching it again.
    /// </summary>
    public void OnClickMainQuestTab()
    {
        RemoveList();
        if (loadingIndicator != null)
            Destroy(loadingIndicator.gameObject);
        loadingIndicator = LoadingIndicator.Create(listParentTran, true, loadingindicatorPos);
        mainScrollArea.gameObject.SetActive(true);
        dailyScrollArea.gameObject.SetActive(false);
        lbl_Endsin[0].transform.parent.gameObject.SetActive(false);
        OnUpdateQuestList();
    }
    /// <summary>
    /// Saves resetTime and hides the daily new icon before rebuilding the daily list from
    /// QuestManager's current data.
    /// </summary>
    public void OnClickDailyQuestTab()
    {
        PlayerPrefs.SetString(DataHelper.Instance().Find<UserNo>().userNo + "_" + "DailyQuestUserShow", resetTime);
        goDailyNewCompleteIcon.SetActive(false);
        RemoveList();
        if (loadingIndicator != null)
            Destroy(loadingIndicator.gameObject);
        loadingIndicator = LoadingIndicator.Create(listParentTran, true, loadingindicatorPos);
        mainScrollArea.gameObject.SetActive(false);
        dailyScrollArea.gameObject.SetActive(true);
        if (System.DateTime.Now < timeout)
        {
            lbl_Endsin[0].transform.parent.gameObject.SetActive(true);
        }
        else
        {
            lbl_Endsin[0].transform.parent.gameObject.SetActive(false);
        }

        OnUpdateQuestList();

    }
    /// <summary>
    /// Fetches the quest list again without the 0.1 s delay and without creating an indicator; only
    /// the flag is stored first.
    /// </summary>
    public void UpdateAfterReward(bool bSendQuestListToGameServerAfterUpdateQuestList = false)
    {
        this.bSendQuestListToGameServerAfterUpdateQuestList = bSendQuestListToGameServerAfterUpdateQuestList;
        RemoveList();
        QuestManager.Instance.RecvQuestList(gameObject);
    }
    /// <summary>
    /// Passes the reward data to each item in the active list in turn and stops at the first one
    /// whose UpdateItem returns true.
    /// </summary>
    public void UpdateQuestItem(QuestManager.RewardData data)
    {
        Debug.Log("UpdateQuestItem ");
        Transform trsQuestTable = null;        
        if (mainScrollArea.gameObject.activeSelf)
        {
            trsQuestTable = mainContentTran;
        }
        else
        {
            trsQuestTable = dailyContentTran;
        }
        
        int cnt = trsQuestTable.childCount;
        for (int i = 0; i < cnt; i++)
        {
            if (trsQuestTable.GetChild(i).GetComponent<N_QuestPopItem>().UpdateItem(data))
                break;
        }
    }

    /// <summary>
    /// Enables every button in goQuestList and then disables the clicked one. The clicked object's
    /// name is used as the quest index, so it must be a number in ushort range or ushort.Parse
    /// throws.
    /// </summary>
    public void ShowReward(GameObject go)
    {
        for (int i = 0; i < goQuestList.Length; i++)
        {
            goQuestList[i].GetComponent<UIButton>().isEnabled = true;
        }
        go.GetComponent<UIButton>().isEnabled = false;

        QuestList ql = QuestManager.Instance.FindQuestIndex(ushort.Parse(go.name));
        goReward.SendMessage("ShowReward", ql);
    }

    public void closePop()
    {
        Close();
    }
    /// <summary>
    /// time 
    /// </summary>
    float t = 0.0f;
    protected bool bTimer = false;

    /// <summary>
    /// Time.deltaTime in FixedUpdate is the fixed step, and t adds it up so the work runs about
    /// once a second. Hours use TotalHours, so 26 h 5 m 3 s shows "26", "5" and "3". After timeout,
    /// the server is asked again once a second while no indicator exists.
    /// </summary>
    private void FixedUpdate()
    {
        var timer = Time.deltaTime;
        t += timer;
        bTimer = true;

        System.DateTime currTimer = System.DateTime.Now;
        if (t >= 1 && currTimer <= timeout)
        {
            t = 0;
            System.TimeSpan time = timeout - currTimer;
            lbl_Endsin[0].text = ((int)time.TotalHours).ToString();
            lbl_Endsin[1].text = time.Minutes.ToString();
            lbl_Endsin[2].text = time.Seconds.ToString();
        }
        else if(t >= 1 && currTimer > timeout)
        {
            t = 0;
            if(loadingIndicator != null)
                return;
            AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create()
                .SetController("/RemainServerTime")
                .SetParam(new MGASClient.MGASSetParam((el) =>
                {
                    // 0. 계정이 생성되었는지 확인한다.
                    if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
                        return false;
                    // Add MGASParameter.
                    el.AddURiParam(GlobalData.g_iUSN)
                    .AddURiParam(GlobalData.g_strLoginToken)
                    .AddURiParam(4);
                    return true;
                }))
                .SetCallback(ApiRemainServerTimeCallback));
        }
    }
    public void CheckCompleteIcon()
    {
    }

    // Move to game.
    #region MOVE TO GAME
    uint blindListSeq = 0;
    /// <summary>
    /// The game type asked for by moveToGame; it is copied to LobbyManager when the blind list
    /// response arrives.
    /// </summary>
    byte bGameType;
    /// <summary>
    /// Index in rBlindInfo chosen by N_GameBlindList.findSuitedChannel and used to pick the blind
    /// option to connect to.
    /// </summary>
    int iRecommend;

    /// <summary>
    /// Sends the lobby request and adds a loading screen, which the matching OnResponse removes.
    /// </summary>
    void getGameBlindListInLobby()
    {
        NetworkManager.SendPacketToLobby(new LMCS_M_BLINDLIST_GET_REQ()
        {
            HWord = FPPacket_LSMC.HPD_MOBILE,
            LWord = FPPacket_LSMC.LMCS_M_BLINDLIST_GET_REQ_TAG,
            dwReqIndex = this.blindListSeq,
            bGameType = this.bGameType
        });
        CasinoLobby.isForBlindType = 2;
        CPopupManager.Instance.AddLoading();
    }

    void getGameBlindListInGame()
    {
        NetworkManager.SendPacketToGame(new MPCS_BLIND_INFO_REQ()
        {
            HWord = FPPacket_R.HPD_SYS_R,
            LWord = FPPacket_R.MPCS_BLIND_INFO_REQ_TAG,
            bGameType = this.bGameType
        });
        CasinoLobby.isForBlindType = 2;
        CPopupManager.Instance.AddLoading();
    }

    /// <summary>
    /// In the casino lobby it always asks the lobby server. Elsewhere it ignores the same game type
    /// LobbyManager already holds and otherwise asks the game server.
    /// </summary>
    public void moveToGame(byte p_bGameType)
    {
        if (SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby)
        {
            bGameType = p_bGameType;
            getGameBlindListInLobby();
        }
        else
        {
            if (p_bGameType == LobbyManager.Instance.bGameType)
            {
                return;
            }
            bGameType = p_bGameType;
            getGameBlindListInGame();
        }
    }

    /// <summary>
    /// Removes the loading screen, stores the game type and downloads its table data whatever the
    /// result. Only when nResult is 0 does it show loading again and connect through the
    /// N_gameServerConnector found in the scene.
    /// </summary>
    public void OnResponse(LMSC_M_BLINDLIST_GET_RES packet)
    {
        CPopupManager.Instance.DeleteLoading();
        LobbyManager.Instance.bGameType = bGameType;
        DataManager.Instance.DownloadTableData((MD_CLIENTTYPE_ID)LobbyManager.Instance.bGameType);

        if (packet.nResult == 0)
        {
            CPopupManager.Instance.AddLoading();
            this.iRecommend = N_GameBlindList.findSuitedChannel(packet.rBlindInfo);
            FindObjectOfType<N_gameServerConnector>()
                .connectGame((int)packet.rBlindInfo[this.iRecommend].wBlindOptionNo, 0x00);
        }
    }

    /// <summary>
    /// Same steps as the lobby response, but connects through the static connectGameToGame.
    /// </summary>
    public void OnResponse(MPSC_BLIND_INFO_RES packet)
    {
        CPopupManager.Instance.DeleteLoading();
        LobbyManager.Instance.bGameType = bGameType;
        DataManager.Instance.DownloadTableData((MD_CLIENTTYPE_ID)LobbyManager.Instance.bGameType);

        if (packet.nResult == 0)
        {
            CPopupManager.Instance.AddLoading();
            this.iRecommend = N_GameBlindList.findSuitedChannel(packet.rBlindInfo);
            N_gameServerConnector.connectGameToGame(packet.rBlindInfo[this.iRecommend].wBlindOptionNo);
        }
    }
    #endregion // MOVE TO GAME
}
