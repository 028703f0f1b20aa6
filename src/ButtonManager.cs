/*
 * Handles lobby and casino-lobby button clicks. Most handlers pick their action from
 * UIButton.current.name, so one method serves many buttons, and the result is a UI change, a lobby
 * packet or a Facebook SDK call. Popups and tabs are GameObjects wired in the inspector; goTopTap
 * is addressed by name in OnTopButtons and by fixed index elsewhere. Binding a guest account to
 * Facebook runs as a chain: FacebookPeristalsis (initialising first if needed) asks for login,
 * LoginCallback starts CallGuestUserTrans, and that coroutine waits for a USN and login token
 * before queuing the transfer request. ApiGuestMemberTransCallback then returns to the login page
 * with login type 2 on success, or through GotoLoginPage otherwise. Shared state lives mostly in
 * the LobbyManager, GlobalData and N_GData singletons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using System;

public class ButtonManager : MonoBehaviour
{
    protected enum eButton { None, Holdem, Baccarat, Bingo, Slot, Store }
    protected enum ePopupType { None, Facebook, FacebookLogin }

    [SerializeField]
    protected GameObject goCreate;
    [SerializeField]
    protected GameObject goDaily;
    [SerializeField]
    protected GameObject goBuddy;
    [SerializeField]
    protected GameObject goInvite;
    /// <summary>
    /// Top tab panels. OnTopButtons matches them by GameObject name against the clicked object,
    /// while GetChip, Btn_Message and Btn_Option open indices 1, 2 and 3 directly, so the inspector
    /// order must keep those slots.
    /// </summary>
    [SerializeField]
    private GameObject[] goTopTap;
    [SerializeField]
    protected GameObject goMessage;
    [SerializeField]
    protected GameObject goProfile;
    [SerializeField]
    protected GameObject[] goLobbyButton;
    [SerializeField]
    protected GameObject goAlpha;
    [SerializeField]
    protected GameObject goGameTitle;
    [SerializeField]
    protected GameObject goPopupChallenge;
    /// <summary>
    /// Panel handed in by OptionMessage. It stands in for the clicked button when OnTopButtons runs
    /// from a button named Confirm, and it is cleared again at the end of OnTopButtons.
    /// </summary>
    private GameObject goTempOPtion;
    /// <summary>
    /// Next ranking page to request. Each counter starts at 2 and rises by one per FriendAttach0 or
    /// FriendAttach1 click; it is cast to byte when sent, so only its low 8 bits reach the packet.
    /// </summary>
    protected int iHoldemPage = 2;
    protected int iBuddyPage = 2;
    protected string lastResponse = string.Empty;
    /// <summary>
    /// Read by Callback: a query containing "/picture" makes a successful Graph reply be kept as a
    /// texture; anything else, including this empty default, is kept as raw text.
    /// </summary>
    public string ApiQuery = string.Empty;
    protected eButton _eButtonState;
    /// <summary>
    /// Dispatches on the clicked button's GameObject name. Names with no case, and the empty
    /// Cancel, Invite and TestButton cases, do nothing.
    /// </summary>
    public void OnLobbyButton()
    {
        switch (UIButton.current.name)
        {
        case "Hide":
            // Before the message window is hidden, every pooled message entry is moved back under
            // the object pool, reset to normal scale and deactivated, so the pool holds them
            // again.
            if (UIButton.current.transform.parent.name == "Message")
            {
                for (int i = 0; i < LobbyManager.Instance._listMessagePool.Count; ++i)
                {
                    LobbyManager.Instance._listMessagePool[i].transform.parent = LobbyManager.Instance.goObjectPool.transform;
                    LobbyManager.Instance._listMessagePool[i].transform.localScale = AssignManager.Instance.vcNormal;
                    LobbyManager.Instance._listMessagePool[i].SetActive(false);
                }
            }
            UIButton.current.transform.parent.gameObject.SetActive(false);
            break;
        case "Cancel":
            break;
        case "Close":
            Destroy(UIButton.current.transform.parent.gameObject);
            break;
        case "GetChip":
            goTopTap[1].SetActive(true);
            AssignManager.Instance.SetTweenScale(goTopTap[1], 0.3f, false);
            break;
        case "Invite":
            break;
        case "Challenge":
            // The join number comes from the SetBuddy on the parent of the UIEventTrigger that
            // fired, not from UIButton.current.
            LobbyManager.Instance.iJoinNo = UIEventTrigger.current.transform.parent.GetComponent<SetBuddy>().iJoinNo;
            int iTableNum = 0;
            string strNick = null;
            // Scans every ranking entry without stopping. With duplicate user numbers the last
            // match sets the table number and nick; with no match they stay 0 and null.
            for (int i = 0; i < LobbyManager.Instance.listBuddyRanking.Count; ++i)
            {
                if (LobbyManager.Instance.listBuddyRanking[i].nUserNo == LobbyManager.Instance.iJoinNo)
                {
                    iTableNum = LobbyManager.Instance.listBuddyRanking[i].wTableNo;
                    strNick = LobbyManager.Instance.listBuddyRanking[i].osNickName;
                }
            }
            // With no table list known, or no table of it matching, there is no table to join.
            GameTableList tables = DataHelper.Instance().Find<GameTableList>();
            LobbyManager.Instance.joinTable = tables != null ? tables.Find(iTableNum) : null;
            if (LobbyManager.Instance.joinTable == null)
                break;
            // The challenge text combines the nick, the table number and the small and big blinds
            // formatted as money; here it is only written to the log.
            string str = string.Format(StringPack.STRING_POP_CHALLANGE, strNick, LobbyManager.Instance.joinTable.wTableNo
                                        , GameManager.Instance.ToStringMoney(LobbyManager.Instance.joinTable.SBlindMoney, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL)
                                        , GameManager.Instance.ToStringMoney(LobbyManager.Instance.joinTable.BBlindMoney, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL));
            Debug.Log("Tester String Format Test : " + string.Format(StringPack.STRING_POP_CHALLANGE, strNick, LobbyManager.Instance.joinTable.wTableNo
                                        , GameManager.Instance.ToStringMoney(LobbyManager.Instance.joinTable.SBlindMoney, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL)
                                        , GameManager.Instance.ToStringMoney(LobbyManager.Instance.joinTable.BBlindMoney, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL)));
            Debug.Log("str : " + str);
            break;
        case "DailyPop":
            goDaily.SetActive(true);
            AssignManager.Instance.SetTweenScale(goDaily, 0.3f, false);
            break;
        case "DailyClose":
            // The daily panel is told to update through dailyChange, which is ignored if no script
            // handles it. The daily counter and today's date are then stored in PlayerPrefs under
            // "daily" and "date", and the pending flag is cleared.
            UIButton.current.transform.parent.gameObject.SendMessage("dailyChange", SendMessageOptions.DontRequireReceiver);
            PlayerPrefs.SetInt("daily", LobbyManager.Instance._iDaily);
            LobbyManager.Instance._bDaily = false;
            PlayerPrefs.SetString("date", DateTime.Today.ToString());
            UIButton.current.transform.parent.gameObject.SetActive(false);
            break;
        case "Btn_CreateTable":
            goCreate.SetActive(true);
            AssignManager.Instance.SetTweenScale(goCreate, 0.3f, false);
            break;
        case "Btn_Request":
            // Sends a Facebook app request; appRequestCallback only logs the outcome.
            FB.AppRequest("Calrivia Poker Gogo~!", null, null, null, null, null,
                                          "Play Friend Smash with me", appRequestCallback);
            break;
        case "Btn_Invite":
            goInvite.SetActive(true);
            break;
        case "FriendAttach0":
            // The clicked button hides itself, then the next page of 20 holdem rankings is
            // requested.
            UIButton.current.gameObject.SetActive(false);
            NetworkManager.SendPacketToLobby(new LMCS_HoldemRankingReq { bPageNo = (byte)iHoldemPage, bListCnt = 20 });
            ++iHoldemPage;
            break;
        case "FriendAttach1":
            NetworkManager.SendPacketToLobby(new LMCS_BuddyRankingReq { bPageNo = (byte)iBuddyPage, bListCnt = 100 });
            // The expected buddy count grows by the 100 entries requested, before any reply
            // arrives.
            LobbyManager.Instance.listBuddyRankingExpectCnt += 100;
            ++iBuddyPage;
            break;
        case "Quit":
            Application.Quit();
            break;
        case "Message":
            goMessage.SetActive(true);
            AssignManager.Instance.SetTweenScale(goMessage, 0.3f, false);
            break;
        case "TestButton":
            break;
        case "User_Profile":
            goProfile.SetActive(true);
            Debug.Log("Tester Button Click Test ~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");
            // Requests the profile of the current user, identified by GlobalData.g_iUSN.
            NetworkManager.SendPacketToLobby(new LMCS_UserProfileReq
                                             {
                nUserNo = GlobalData.g_iUSN,
                LWord = FPPacket_LSMC.LMCS_USER_PROFILE_REQ_TAG,
                HWord = FPPacket_LSMC.HPD_LM_ASK
            });
            break;
        }
    }
    /// <summary>
    /// A null result is ignored. Otherwise a cancelled request and one that returns a request ID
    /// are each logged; any other result produces no log.
    /// </summary>
    void appRequestCallback(IAppRequestResult result)
    {
        Debug.Log("appRequestCallback");
        if (result != null)
        {
            if (result.Cancelled)
            {
                Debug.Log("Request cancelled");
            }
            else if (!String.IsNullOrEmpty(result.RequestID))
            {
                Debug.Log("Request sent");
            }
        }
    }
    #region OptionMessage
    /// <summary>
    /// The stored panel is used only when the current button is named Confirm. From any other
    /// click, OnTopButtons acts on that button and then clears the stored panel unused.
    /// </summary>
    public void OptionMessage(GameObject go)
    {
        goTempOPtion = go;
        OnTopButtons();
    }
    #endregion
    #region OnTopButtons
    /// <summary>
    /// Shows the tab whose name equals the clicked object's name and hides the others, recording in
    /// LobbyManager which tab is active and whether it was entered from the option tab. Example:
    /// clicking Buddy while _tapState is Option shows the Buddy tab and goBuddy, sets bSelectOption
    /// true and _tapState to Buddy, and hides every other tab.
    /// </summary>
    public void OnTopButtons()
    {
        GameObject go = UIButton.current.gameObject;
        if (UIButton.current.name == "Confirm")
        {
            go = goTempOPtion;
        }
        foreach (GameObject goTap in goTopTap)
        {
            if (go.name == goTap.name)
            {
                goTap.SetActive(true);
                switch (go.name)
                {
                case "Option":
                    // Opening the option tab remembers the tab it was opened from, but only for
                    // Buddy, Event or Mission; any other state leaves _tempTap unchanged.
                    switch (LobbyManager.Instance._tapState)
                    {
                    case LobbyManager.TapState.Buddy:
                        LobbyManager.Instance._tempTap = LobbyManager.TapState.Buddy;
                        break;
                    case LobbyManager.TapState.Event:
                        LobbyManager.Instance._tempTap = LobbyManager.TapState.Event;
                        break;
                    case LobbyManager.TapState.Mission:
                        LobbyManager.Instance._tempTap = LobbyManager.TapState.Mission;
                        break;
                    }
                    break;
                case "Mission":
                    // bSelectOption records whether this tab was reached from the option tab.
                    if (LobbyManager.Instance._tapState == LobbyManager.TapState.Option)
                    {
                        LobbyManager.Instance.bSelectOption = true;
                    }
                    else
                    {
                        LobbyManager.Instance.bSelectOption = false;
                    }
                    LobbyManager.Instance._tapState = LobbyManager.TapState.Mission;
                    break;
                case "Store":
                    if (LobbyManager.Instance._tapState == LobbyManager.TapState.Option)
                    {
                        LobbyManager.Instance.bSelectOption = true;
                    }
                    else
                    {
                        LobbyManager.Instance.bSelectOption = false;
                    }
                    LobbyManager.Instance._tapState = LobbyManager.TapState.Store;
                    AssignManager.Instance.SetTweenScale(goTap, 0.3f, false);
                    break;
                case "Buddy":
                    if (LobbyManager.Instance._tapState == LobbyManager.TapState.Option)
                    {
                        LobbyManager.Instance.bSelectOption = true;
                    }
                    else
                    {
                        LobbyManager.Instance.bSelectOption = false;
                    }
                    LobbyManager.Instance._tapState = LobbyManager.TapState.Buddy;
                    goBuddy.SetActive(true);
                    break;
                case "Message":
                    AssignManager.Instance.SetTweenScale(goTap, 0.3f, false);
                    goTap.SendMessage("MessageSet");
                    break;
                }
            }
            else
            {
                // For Store and Message, the tabs that do not match are left as they are rather
                // than hidden.
                if (go.name == "Store" || go.name == "Message")
                {
                    continue;
                }
                goTap.SetActive(false);
                // The buddy list content is a separate object, so it is hidden together with the
                // Buddy tab.
                if (goTap.name == "Buddy")
                {
                    goBuddy.SetActive(false);
                }
            }
        }
        if (goTempOPtion != null)
        {
            goTempOPtion = null;
        }
        AudioManager.Instance.SetSound(AudioManager.eSoundVolume.Select);
    }
    #endregion
    #region ClosePopup
    public void ClosePopup(GameObject go)
    {
        Destroy(go);
    }
    #endregion
    #region OnCasinoLobbyButton
    /// <summary>
    /// Casino lobby counterpart of OnLobbyButton. Every click, matched or not, ends with the select
    /// sound.
    /// </summary>
    public void OnCasinoLobbyButton()
    {
        switch (UIButton.current.name)
        {
        case "Hide":
            if (UIButton.current.transform.parent.name == "Message")
            {
                for (int i = 0; i < LobbyManager.Instance._listMessagePool.Count; ++i)
                {
                    LobbyManager.Instance._listMessagePool[i].transform.parent = LobbyManager.Instance.goObjectPool.transform;
                    LobbyManager.Instance._listMessagePool[i].transform.localScale = AssignManager.Instance.vcNormal;
                    LobbyManager.Instance._listMessagePool[i].SetActive(false);
                }
            }
            UIButton.current.transform.parent.gameObject.SetActive(false);
            LobbyManager.Instance.bCasinoButton = false;
            break;
        case "GoHoldem":
            // The button pulses, and SetFinished sends the table list request for bGameType when
            // the 0.3 second forward tween ends. bGameType is assigned on the next lines, well
            // before then, so the request uses the newly chosen game.
            SetTweenScale(UIButton.current.gameObject);
            _eButtonState = eButton.Holdem;
            LobbyManager.Instance.bGameType = (int)MD_CLIENTTYPE_ID.MD_CLIENTTYPE_HO;
            break;
        case "GoBaccarat":
            SetTweenScale(UIButton.current.gameObject);
            _eButtonState = eButton.Baccarat;
            LobbyManager.Instance.bGameType = (int)MD_CLIENTTYPE_ID.MD_CLIENTTYPE_BC;
            break;
        case "GoSlot":
            SetTweenScale(UIButton.current.gameObject);
            _eButtonState = eButton.Slot;
            LobbyManager.Instance.bGameType = (int)MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL65;
            break;
        case "Btn_Event":
            break;
        case "Btn_Gift":
            // PopUpType tells the shared invite popup which mode to open in: 1 for gift, 2 for
            // receive and 0 for invite.
            LobbyManager.Instance.PopUpType = 1;
            goInvite.SetActive(true);
            break;
        case "Btn_Receive":
            LobbyManager.Instance.PopUpType = 2;
            goInvite.SetActive(true);
            break;
        case "Btn_Home":
            break;
        case "GoStore":
            GameManager.Instance._eStoreType = eStoreType.None;
            PopupManager.Instance.ShowStore();
            break;
        case "Btn_Message":
            UIButton.current.GetComponent<TweenScale>().PlayForward();
            goTopTap[2].SetActive(true);
            AssignManager.Instance.SetTweenScale(goTopTap[2], 0.3f, false);
            break;
        case "Btn_Option":
            goTopTap[3].SetActive(true);
            AssignManager.Instance.SetTweenScale(goTopTap[3].gameObject, 0.3f, false);
            break;
        case "Btn_Invite":
		    // Guests are sent to the Facebook binding flow instead of the invite popup.
		    if (LobbyManager.Instance.bGuest) {
                GeustPeristalsis();
            }
            else {
                LobbyManager.Instance.PopUpType = 0;
                CPopupManager.Instance.ShowInviteYourFriends();
            }
            break;
        case "Btn_Weekly":
            showRanking();
            break;
        }
        AudioManager.Instance.SetSound(AudioManager.eSoundVolume.Select);
    }
    #endregion

    /// <summary>
    /// Shows a loading indicator, then asks the challenge popup through SendMessage to run GetRank.
    /// The indicator is not removed here.
    /// </summary>
    public void showRanking()
    {
        PopupManager.Instance.AddLoading();
        goPopupChallenge.SetActive(true);
        goPopupChallenge.SendMessage("GetRank");
    }

    /// <summary>
    /// Records the open time through LimmitedOfferPop and logs out through AndroidManager. It then
    /// shows the popup leading to Facebook, passing on the optional callback object.
    /// </summary>
    public void GeustPeristalsis(GameObject p_callbackObj = null)
    {
        LimmitedOfferPop.setFBGeustPeristalsisOpenTime();
        AndroidManager.Instance.evviniaLogout();
        PopupManager.Instance.ShowGotoFaceBook(p_callbackObj);
    }

    /// <summary>
    /// Resets isFacebookStarted, so the next init completion is handled once.
    /// </summary>
    public void FacebookInit() {
        isFacebookStarted = false;
        Debug.Log("ButtonManager 페이스북 초기화 시작");
        FB.Init(onFacebookInitComplete, OnHideUnity);
    }

    bool isFacebookStarted;
    /// <summary>
    /// After the first completion, repeated completions are ignored until FacebookInit resets the
    /// flag. The first one marks the SDK ready in N_GData and resumes the login through
    /// FacebookPeristalsis.
    /// </summary>
    void onFacebookInitComplete()
    {
        if (isFacebookStarted)
        {
            return;
        }
        isFacebookStarted = true;
        N_GData.instance.isFacebookInited = true;


        FacebookPeristalsis();

    }

    void OnHideUnity(bool isGameShown)
    {
        Debug.Log("Is game showing? " + isGameShown);
    }

    /// <summary>
    /// Starts binding the account to Facebook. If neither N_GData nor the SDK reports
    /// initialisation, it initialises first and returns. onFacebookInitComplete then calls back in,
    /// and the flag it sets lets the second call pass this check.
    /// </summary>
    public void FacebookPeristalsis()
    {
        if (false == N_GData.instance.isFacebookInited && false == FB.IsInitialized) {
            FacebookInit();
            return;
        }

        // The three review-condition amounts are zeroed, and the transfer and bind flags are set,
        // before the login dialog opens.
        N_GData.instance.reviewConditionBoughtMoney = 0;
        N_GData.instance.reviewConditionBonusMoney = 0;
        N_GData.instance.reviewConditionFirstMoney = 0;
        N_GData.instance.isFacebookTrans = true;

        AndroidManager.Instance.isBindFacebook = true;


        Debug.Log("Tester Facebook Login Test 1 : " + FB.IsLoggedIn);

        FB.LogInWithReadPermissions(new List<string> { "email", "user_friends" }, LoginCallback);

    }

    /// <summary>
    /// Handles the login reply in priority order: an error, then a login with a non-empty token,
    /// then a cancel, then anything else. Only the login branch sets bTrans and starts the guest
    /// transfer; every other branch reports to crashReport and returns to the login page.
    /// </summary>
    private void LoginCallback(ILoginResult result)
    {
        Debug.Log("Tester Facebook Login Test 2 : " + result.Error);
        Debug.Log("Tester Facebook Login Test 3 : " + result.RawResult);
        bool bTrans = false;

        if (result.Error != null)
        {
            Debug.Log("Error Response:\n" + result.Error);
            Debug.Log("Error Response:\n" + result.RawResult);
            AndroidManager.Instance.crashReport.Report(string.Empty, 0x1, (int)CrashReport.EDomainCode.SNS_FACEBOOK_LOGIN, string.Format("{{\"access_token\":\"\",\"raw\":\"{0}\"}}", result.Error));
        }
        else if (FB.IsLoggedIn && null != result.AccessToken && !string.IsNullOrEmpty(result.AccessToken.TokenString))
        {
            Debug.LogWarning("LoginCallback : userId = " + result.AccessToken.UserId);
            GlobalData.g_fbid = result.AccessToken.UserId;
            AndroidManager.Instance.NSLog(string.Format("ButtonManager::LoginCallback(ILoginResult) : token : {0}", "***"));
            AndroidManager.Instance.NSLog(string.Format("ButtonManager::LoginCallback(ILoginResult) : token expired : {0} now : {1}", result.AccessToken.ExpirationTime, System.DateTime.Now));
            AndroidManager.Instance.NSLog(string.Format("ButtonManager::LoginCallback(ILoginResult) : permissions : {0}", result.AccessToken.Permissions));
            // Checks the granted permissions for email and user_friends. If either is missing,
            // this is reported, but the transfer still goes ahead.
            bool isExistEmailPBut = false;
            bool isExistUserFriend = false;
            foreach (string p_str in result.AccessToken.Permissions)
            {
                if (p_str.Equals("email"))
                {
                    isExistEmailPBut = true;
                }
                else if (p_str.Equals("user_friends"))
                {
                    isExistUserFriend = true;
                }
            }
            bTrans = true;
            if (false == isExistUserFriend || false == isExistEmailPBut)
            {
                AndroidManager.Instance.crashReport.Report(string.Empty, 0x1, (int)CrashReport.EDomainCode.SNS_FACEBOOK_FIRENDS_PGRANT, string.Format("{{\"access_token\":\"{0}\",\"raw\":\"{1}\",\"permissions\":\"{2}\"}}", result.AccessToken != null ? result.AccessToken.TokenString : "null", result.RawResult, Facebook.Unity.Utilities.ToCommaSeparateList(result.AccessToken.Permissions)));
            }

            StartCoroutine(CallGuestUserTrans());
        }
        else if (result.Cancelled)
        {
            Debug.Log("User canceled");
            AndroidManager.Instance.crashReport.Report(string.Empty, 0x1, (int)CrashReport.EDomainCode.SNS_FACEBOOK_LOGIN_USER_CANCEL, string.Format("{{\"access_token\":\"{0}\",\"raw\":\"{1}\"}}", result.AccessToken != null ? result.AccessToken.TokenString : "null", result.RawResult));
        }
        else
        {
            Debug.Log("Unknown error");
            AndroidManager.Instance.crashReport.Report(string.Empty, 0x1, (int)CrashReport.EDomainCode.SNS_FACEBOOK_LOGIN, string.Format("{{\"access_token\":\"\",\"raw\":\"{0}\"}}", result.RawResult));
        }

        if (false == bTrans)
        {
            GotoLoginPage();
        }
    }

    /// <summary>
    /// Clears isFacebookTrans, then polls every 0.2 seconds until both the USN and the login token
    /// are set. Each poll starts a fresh coroutine and ends this one. Only when both are set is the
    /// GuestUserTrans v2 request queued.
    /// </summary>
    IEnumerator CallGuestUserTrans() {
        N_GData.instance.isFacebookTrans = false;

        if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) {
            yield return new WaitForSeconds(0.2f);
            StartCoroutine(CallGuestUserTrans());
            yield break;
        }

        Debug.Log("########################## account guest to facebook !!!!!!");
        AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create()
                              .SetController("/GuestUserTrans/v2")
                              .SetParam(new MGASClient.MGASSetParam((el) =>
        {
            // The parameter builder checks the same two values again and returns false without
            // adding body fields when either is missing.
            if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) {
                return false;
            }
            el.AddBodyParam("usn", GlobalData.g_iUSN)
              .AddBodyParam("login_token", GlobalData.g_strLoginToken)
              .AddBodyParam("facebook_id", GlobalData.g_fbid)
              .AddBodyParam("phone_reg_id", AndroidManager.Instance.GetDeviceID2());

            return true;
        }))
                              .SetCallback(new MGASClient.MGASCallback(ApiGuestMemberTransCallback))
                              );
    }

    /// <summary>
    /// Treats the reply as a success only when the result is SUCCESS, the text parses and PROC_STAT
    /// is "00" or "22". Any other outcome, including a missing PROC_STAT, removes the loading
    /// indicator, reports the text and shows a failure popup whose OK goes through GotoLoginPage.
    /// </summary>
    private void ApiGuestMemberTransCallback(MGASClient.RESULT result, string text)
    {
        if (result == MGASClient.RESULT.SUCCESS)
        {
            Debug.Log(string.Format("CBApiLoginGuesttoFacebook => {0}", text));
            SimpleJSON.JSONNode node = SimpleJSON.JSONNode.Parse(text);
            if (node != null)
            {
                string procStat = string.Empty;
                SimpleJSON.JSONNode statNode = node["PROC_STAT"];
                if (statNode != null)
                {
                    procStat = statNode.Value;
                }
                if ("00".Equals(procStat) || "22".Equals(procStat))
                {
                    // The Facebook id is copied out before GlobalData.InitData and written back
                    // after it. Login type 2 is kept both in N_GData and in PlayerPrefs before
                    // returning to the login page.
                    string fbId = GlobalData.g_fbid;
                    GlobalData.InitData();
                    GlobalData.g_fbid = fbId;
                    N_GData.instance.LoginType = 2;
                    PlayerPrefs.SetInt("LoginType", 2);
                    GlobalData.SetUserInfo(null);
                    NetworkManager.instance.OnGotoLoginPage();
                    return;
                }
            }
        }
        if (PopupManager.Instance)
        {
            PopupManager.Instance.DeleteLoading();
        }
        AndroidManager.Instance.crashReport.Report("/GuestUserTrans", 0x100, 103, "{\"error\":\"" + text + "\"}");
        PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_GUEST_TRANSFER_FAIL, GotoLoginPage, false);
    }

    #region GoToLogin
    /// <summary>
    /// Resets GlobalData and sets login type 1 in N_GData only, without writing PlayerPrefs. It
    /// then returns to the login page.
    /// </summary>
    private void GotoLoginPage()
    {
        GlobalData.InitData();

        N_GData.instance.LoginType = 1;
        GlobalData.SetUserInfo(null);

        NetworkManager.instance.OnGotoLoginPage();
    }
    #endregion
    #region SetTweenScale
    /// <summary>
    /// Adds a one-shot scale tween to 1.1 over 0.3 seconds. The component is destroyed after one
    /// second, which leaves room for the 0.3 second forward run and the 0.3 second reverse run.
    /// </summary>
    private void SetTweenScale(GameObject go)
    {
        TweenScale _tween = go.AddComponent<TweenScale>();
        _tween.to = new Vector3(1.1f, 1.1f, 1.1f);
        _tween.duration = 0.3f;
        _tween.style = UITweener.Style.Once;
        // SetFinished is registered before PlayReverse, so the request is sent before the reverse
        // tween starts; the list is then cleared, so the reverse's own finish runs neither again.
        EventDelegate.Add(_tween.onFinished, SetFinished);
        EventDelegate.Add(_tween.onFinished, _tween.PlayReverse);
        EventDelegate.Add(_tween.onFinished, _tween.onFinished.Clear);
        _tween.PlayForward();
        Destroy(_tween, 1.0f);
    }
    /// <summary>
    /// Requests the lobby table list for the game type stored in LobbyManager.bGameType.
    /// </summary>
    public void SetFinished()
    {
        NetworkManager.SendPacketToLobby(new LMCS_MTableListReq
                                         {
            bSINo = LobbyManager.Instance.bGameType
        });
    }


    #endregion
    #region SendGCM
    /// <summary>
    /// Builds a GET URL on GlobalDefine._szOldUrl with these query values: the sender's USN and
    /// login token, the receiver from LobbyManager.sendUser, message type 1, the URL-escaped
    /// message and an app name. It hands the URL to N_SimpleAPICALL, and CBSendGCM only logs the
    /// reply.
    /// </summary>
    public void SendGCM()
    {
        string msg = "풀팟포커로 오세요~!";
        string _szUrl = string.Format("{0}/api/gcm/sendUserSideMSGCall.php?senderUsn={1}&senderLoginToken={2}&receiverUsn={3}&msgType=1&userMsg={4}&appName={5}", GlobalDefine._szOldUrl, GlobalData.g_iUSN, GlobalData.g_strLoginToken, LobbyManager.Instance.sendUser, WWW.EscapeURL(msg), "fulpotcasino");
        N_SimpleAPICALL.Instance.callApi(_szUrl, CBSendGCM);
    }
    void CBSendGCM(string p_item)
    {
        Debug.Log("CBSendGCM 결과 : " + p_item);
    }
    #endregion
    /// <summary>
    /// When the clicked button is Btn_Register, its parent panel is closed first. In every case,
    /// lobby info is then requested for the tournament in LobbyManager.iTournaRoomNo.
    /// </summary>
    public void TournamentInfo()
    {
        if (UIButton.current.name == "Btn_Register")
        {
            UIButton.current.transform.parent.gameObject.SetActive(false);
        }
        NetworkManager.SendPacketToLobby(new LMCS_TMLobbyInfoReq
                                         {
            nTournamentNo = LobbyManager.Instance.iTournaRoomNo
        });
    }
    /// <summary>
    /// The clicked button's name is the store item id. With the developer flag set, the coroutine
    /// named sendTestForceData is started on AndroidManager instead of the in-app purchase.
    /// </summary>
    public void BuyItem()
    {
        AudioManager.Instance.SetSound(AudioManager.eSoundVolume.Select);
        string item_idx = UIButton.current.name;
        Debug.Log("상점 인앱 구매 : " + item_idx);
        if (GlobalDefine._isDevoper == true)
        {
            AndroidManager.Instance.StartCoroutine("sendTestForceData", item_idx);
        }
        else
        {
            AndroidManager.Instance.InAppBuy(item_idx);
        }
    }
    public void OnCasinoLobby()
    {
        SceneManager.Instance.SetScene(SceneManager.eScene.CasinoLobby);
    }
    public void SendGift()
    {
        goInvite.SetActive(true);
    }
    public void OnFacebookFeed()
    {
        // Started by name, so StopCoroutine with the same string can stop it.
        StartCoroutine("FacebookFeed");
    }

    /// <summary>
    /// Looks up the scene's ButtonManager on first use and caches it. With none in the scene it
    /// returns null; unlike DataManager, it creates nothing.
    /// </summary>
    public static ButtonManager Instance
    {
        get
        {
            if (!_instance)
                _instance = FindObjectOfType(typeof(ButtonManager)) as ButtonManager;
            return _instance;

        }
    }
    private static ButtonManager _instance = null;


    IEnumerator FacebookFeed()
    {
        Debug.Log("ButtonManager::FacebookFeed");
        // Waiting for the end of the frame lets rendering finish, so ReadPixels copies the
        // completed frame.
        yield return new WaitForEndOfFrame();

        // The full screen is copied into an RGB24 texture and encoded as PNG. It is posted to
        // me/photos as the image field together with one extra form field, and the reply goes to
        // Callback.
        Texture2D _tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        _tex.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0);
        _tex.Apply();
        byte[] screenShot = _tex.EncodeToPNG();

        var wwwForm = new WWWForm();
        wwwForm.AddBinaryData("image", screenShot, "CalriviaCasino.png");
        wwwForm.AddField("Calrivia Casino~!~!~!~!~!", 1);
        FB.API("me/photos", HttpMethod.POST, Callback, wwwForm);
    }

    void Callback(IGraphResult result)
    {
        // The texture is cleared first, so a texture from an earlier reply does not survive. With
        // the empty default ApiQuery, a successful photo post stores the raw reply text.
        lastResponseTexture = null;
        // Some platforms return the empty string instead of null.
        if (!string.IsNullOrEmpty(result.Error))
        {
            lastResponse = "Error Response:\n" + result.Error;
        }
        else if (!ApiQuery.Contains("/picture"))
        {
            lastResponse = "Success Response:\n" + result.RawResult;
        }
        else
        {
            lastResponseTexture = result.Texture;
            lastResponse = "Success Response:\n";
        }
    }

    protected Texture2D lastResponseTexture;
}
