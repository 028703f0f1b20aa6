/*
 * Drives the login scene: it resets session state, picks which lobby server to use, and then
 * either starts a Facebook login on its own or shows the login buttons. Awake clears user data and
 * caches the progress widgets. Start fills N_GData's lobby host and port from the build mode and
 * then checks the saved LoginType. Update pumps NetworkManager every frame, and OnPacket sends
 * each received packet to an OnResponse overload that stores the session or shows an error popup.
 * Most failure paths end in OnBlockByServer, which drops any pending request packets, disconnects
 * and reloads the Login scene. The device-id migration helpers rebuild the pending guest request
 * and resend it.
 */
using UnityEngine;
using System;
using System.Net;
using System.Collections;
using System.Collections.Generic;

using syviTia;

using SimpleJSON;
using Holoville.HOTween;
using Facebook.Unity;

public class LoginScene : MonoBehaviour 
{
    private const string CLIENT_VERSION = "VER. 0.11.0";

    /// <summary>
    /// Cached by the Instance getter. It stays null until the first lookup finds a LoginScene in
    /// the loaded scenes.
    /// </summary>
    private static LoginScene _instance = null;
    /// <summary>
    /// StartDownload passes this to AndroidManager.VersionUpdate.
    /// </summary>
    protected string sDownloadURL = "http://www.game.example/publish/casino/index.php";
    /// <summary>
    /// The VersionCheck coroutine fetches this and reads APP_VERSION from the JSON reply.
    /// </summary>
    private string sCheckURL = "http://www.game.example/publish/casino/appVersionCheck.php";
    
	public UIInput	uiId;
	public UIInput	uiPw;
    
    public GameObject goLogin = null;
    public UIProgressBar uiLoading;
    public GameObject goUpdate;
    public GameObject goDownload;
    public UILabel labelDown;                                                           //다운로드 %
    public UILabel lblVersion;                                                          //버젼
    public UILabel labelIp;
    public GameObject goButton;                                                          //버튼 로그인테스트시만 보이도록 한다.

    public GameObject goAnchorTop;
    public GameObject objButtonFuntion;//버튼 기능용 object
    
    PanelTopUIMenu scrTopMenu = null;

    public GameObject goLoading;
    public UILabel labelServer;

    protected GameObject goScene = null;

    /// <summary>
    /// One counter is shared by both hidden buttons in HiddenCount, so presses on either button add
    /// to the same total.
    /// </summary>
    int iCount = 0;//for Hidden menu
    public UIButton BtnDelete = null;
    
    public GameObject goIdLogin = null;//for Hidden Test ID Login

    public GameObject _goObjProgress = null;//굳이 UIComponent를 필요하지않은 prefab으로 관리하기위함
    /// <summary>
    /// Found in Awake under the child named "Progress". If it stays null, SetUISlider does nothing.
    /// </summary>
    UISlider _uiSlider = null;
    /// <summary>
    /// Found in Awake under the child named "DownLoadLabel". If it stays null, SetUILabel does
    /// nothing.
    /// </summary>
    UILabel _uiLabelDownload = null;

    /// <summary>
    /// Set only in OnInitComplete, together with N_GData.isFacebookInited.
    /// </summary>
    public bool isFBInit = false;
    public GameObject eventObj;

    public string _szButtonName = string.Empty;

    /// <summary>
    /// Lazy lookup through FindObjectOfType. The test uses Unity's overloaded bool, so a destroyed
    /// instance also starts a new search. The getter returns null if no LoginScene exists.
    /// </summary>
    public static LoginScene Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType( typeof( LoginScene ) ) as LoginScene;
            }

            return _instance;
        }
    }

    void Awake()
    {
        // Clears any stored user info so an earlier session does not carry into this login.
        GlobalData.SetUserInfo(null);
        CasinoLobby.isShopShowed = false;
        // The event object is shown when the flag is 0 or the key is missing, because GetInt falls
        // back to 0. Any other stored value hides it.
        if (PlayerPrefs.GetInt("isEventFBLogined", 0) == 0)
        {
            eventObj.SetActive(true);
        }
        else
        {
            eventObj.SetActive(false);
        }

        // Start later registers this with SceneManager as the current scene root.
        goScene = this.gameObject;

        //initialize value for Progress
        if(_goObjProgress)
        {
            GameObject goChild = SHttpUtils.GetChildComponent(_goObjProgress, "Progress");
            if(goChild)
            {
                _uiSlider = goChild.GetComponent<UISlider>();
            }

            GameObject goChild2 = SHttpUtils.GetChildComponent(_goObjProgress, "DownLoadLabel");
            if(goChild2) 
            {
                _uiLabelDownload = goChild2.GetComponent<UILabel>();
            }        
        }

        // Stops the jackpot notice for as long as the player is on the login screen.
        CPopupManager.Instance.jackPotNoticeManager.Stop();
    }

    void Start()
    {
        //지연로그인에서 재로그인으로 들어온 케이스
        if(N_GData.instance.tVer != 0)
        {
            // A nonzero tVer means a re-login. The login-test button is hidden and the lobby
            // address is read back from PlayerPrefs, falling back to an empty host and port 0 if
            // nothing was saved.
            goButton.SetActive(false);
            N_GData.instance.originLobbyIP = PlayerPrefs.GetString("ServerIp", string.Empty);
            N_GData.instance.lobbyPort = PlayerPrefs.GetInt("ServerPort", 0);
        }

        // Resets timeScale to 1 so that time-scaled tweens in this scene, such as the login-button
        // bounce, run at normal speed whatever value earlier code left.
        Time.timeScale = 1f;

        N_GData.instance.resetData();

        if(SceneManager.Instance)SceneManager.Instance.SetSceneObject(goScene);

		// Shows the bundle version reported by AndroidManager, not the CLIENT_VERSION constant.
		lblVersion.text = "VER " + AndroidManager.Instance.GetBundleVersion();

        if(AudioManager.Instance)
        {
            AudioManager.Instance.SetBGM(4, false);
        }

        if(AssignManager.Instance)
        {
            // Records this object's layer as the scene number and moves the shared top menu panel
            // under this scene's top anchor before initializing it.
            AssignManager.Instance.iSceneNum = gameObject.layer;
            AssignManager.Instance.goPanelTopMenu.transform.parent = goAnchorTop.transform;
            scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
            scrTopMenu.Init(null);
        }

        // A default lobby is chosen only on a fresh start (tVer 0). In each build mode, a
        // non-empty BASIC_INFO list leaves originLobbyIP and lobbyPort as they already are,
        // because the if-branches are empty.
        if(N_GData.instance.tVer == 0)
        {
            if(GlobalDefine._My_Developer==MY_DEVELOPER.REAL ||
				GlobalDefine._My_Developer == MY_DEVELOPER.MARKET)
            {
                // Release builds never show the test-login button.
                goButton.SetActive(false);
                
                if(ClientInfo.Instance._client_info.BASIC_INFO.Count>0)
                {
                }
                else
                {
                    N_GData.instance.originLobbyIP = "live-lobby.example";
                    N_GData.instance.lobbyPort = 20003; 
                }

                N_GData.instance.labelDebug("live:" + N_GData.instance.lobbyPort);
            }
            else if(GlobalDefine._My_Developer == MY_DEVELOPER.DEVELOPER)
            {
                if(ClientInfo.Instance._client_info.BASIC_INFO.Count>0){
                }
                else
                {
                    N_GData.instance.originLobbyIP = "dev-lobby.example";
                    N_GData.instance.lobbyPort = 10001;
                }

                try
                {
                    // The resolved addresses are not used; only whether the lookup throws matters.
                    // On failure the popup quits the app on OK and Start returns early, so neither
                    // auto-login nor the login buttons are reached.
                    IPAddress[] address  = Dns.GetHostAddresses(N_GData.instance.originLobbyIP);
                }
                catch(Exception e)
                {
                    PopupManager.Instance.CreatePopup_Ok("Please use private wifi or VPN.", delegate { Application.Quit(); }, false);
                    return;
                }

				N_GData.instance.labelDebug("lemon:" + N_GData.instance.lobbyPort);
            }
            else if(GlobalDefine._My_Developer == MY_DEVELOPER.DEV_OUTSIDE)
            {
                if(ClientInfo.Instance._client_info.BASIC_INFO.Count>0){
                }
                else
                {
                    N_GData.instance.originLobbyIP = "dev-outside.example";
                    N_GData.instance.lobbyPort = 28050;
                }

                try
                {
                    // Same reachability test as the DEVELOPER branch, against the outside
                    // development host.
                    IPAddress[] address  = Dns.GetHostAddresses(N_GData.instance.originLobbyIP);
                }
                catch(Exception e)
                {
                    PopupManager.Instance.CreatePopup_Ok("Please use private wifi or VPN.", delegate { Application.Quit(); }, false);
                    return;
                }

                N_GData.instance.labelDebug("mango:" + N_GData.instance.lobbyPort);
            }
            else if(GlobalDefine._My_Developer == MY_DEVELOPER.DEV_QA)
            {
                if(ClientInfo.Instance._client_info.BASIC_INFO.Count>0){
                }
                else
                {
                    // The QA branch sets host and port but does no DNS test, so an unreachable
                    // host is found only when connecting.
                    N_GData.instance.originLobbyIP =
					"dev-lobby.example";
                    N_GData.instance.lobbyPort = 12001;
                }

				N_GData.instance.labelDebug("qa:" + N_GData.instance.lobbyPort);
            }
        }

        try
        {
            // Any exception from clearing panel popups is swallowed so the login choice below
            // still runs.
            if(PopupManager.Instance != null)
            {
                PopupManager.Instance.clearPannelPopup();
            }
        }
        catch(Exception e) {}

        //지연로그인의 조건 체크
        if (AutoLogin())
        {
            // Only a saved LoginType of 2 gets here. The login is delegated to whichever component
            // on objButtonFuntion handles OnFacebookLogin.
            objButtonFuntion.SendMessage ("OnFacebookLogin");
        }
        else
        {
            showLoginBts();
        }
    }

    /// <summary>
    /// Either way OnInitComplete runs: at once if the SDK or N_GData already reports it as
    /// initialized, otherwise as the FB.Init callback.
    /// </summary>
    public void FacebookInit()
    {
		Debug.Log("페이스북 초기화 시작");
        if (N_GData.instance.isFacebookInited || FB.IsInitialized)
        {
            OnInitComplete();
        }
        else
            FB.Init(this.OnInitComplete, this.OnHideUnity);
    }

    void showLoginBts()
    {
        goLogin.SetActive(true);
        // Activates the login panel and tweens it to Vector3.zero with an EaseOutBounce ease.
        HotweenAnimation.MoveTo(goLogin.transform, Vector3.zero, 0, 1f, EaseType.EaseOutBounce, null);   
    }
    private void OnInitComplete()
    {
        // Makes the same choice as the end of Start, now that the SDK is ready. It hides the
        // loading indicator first so that it never stays over the buttons.
        isFBInit = true;
        N_GData.instance.isFacebookInited = true;
        Debug.Log("____________________________OnInitComplete() : " + FB.AppId);
        goLoading.SetActive(false);
        if(!AutoLogin())
        {
            showLoginBts();//trial of 지연로그인 ; 첫로그인은 로그인팝업 강제
        }
        else
        {
            objButtonFuntion.SendMessage ("OnFacebookLogin");
        }
    }

    /// <summary>
    /// Facebook SDK visibility callback. The login buttons are shown whether the game is being
    /// hidden or shown again.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {
        Debug.Log("Is game showing? " + isGameShown);
        showLoginBts();
    }

    //지연로그인 : 체크 경계부분 handling
    bool AutoLogin()
    {
        Debug.Log("LoginScene::AutoLogin");
        if(PlayerPrefs.HasKey("LoginType"))
        {
            int nLoginType = PlayerPrefs.GetInt("LoginType");
            Debug.Log("LoginScene::AutoLogin LoginType:" + nLoginType);
            if(nLoginType == 1)
            {
                Debug.Log("Guest Login Req");
                return false;
            }
            else if (nLoginType == 2)
            {
                Debug.Log("Facebook Login Req");
                return true;
            }
        }
        return false;
    }

    //public api
    public void SetLoginButtonActive(bool p_bActive)
    {   
        // Does nothing when goLogin is unset. The bounce tween runs even when the panel is being
        // deactivated.
        if(goLogin)
        {
            Debug.Log("_______________________SetLoginButtonActive()");
            goLogin.SetActive(p_bActive);
            HotweenAnimation.MoveTo(goLogin.transform, Vector3.zero, 0, 1f, EaseType.EaseOutBounce, null);   
        }
    }
    private void Update()
    {
        // Drains received packets once per frame while a NetworkManager exists.
        if (NetworkManager.instance)
            NetworkManager.instance.PopPacket();
    }

	/// <summary>
	/// Debug server and option picker driven by the clicked object's name. tVer is reset to 0
	/// first. Only the per-PC cases set it negative, and a nonzero tVer makes a later Start skip
	/// the per-build default host selection.
	/// </summary>
	public void IPChange(GameObject go)
	{
		labelServer.text = go.name;
		N_GData.instance.tVer = 0;
		IPAddress[] arrIp = null;
		DebugLabel.debugStr = go.name;
		switch(go.name){
		case "Live":
			// The live case stores the first resolved address as a numeric IP and uses port 20003.
			// This lookup is not wrapped in try/catch, unlike the other cases.
			arrIp = Dns.GetHostAddresses(NetworkManager.instance._live_ip);
			if (arrIp != null)
			{
				N_GData.instance.originLobbyIP = arrIp[0].ToString();
			}
			else
			{
				Debug.Log("Cannot resolve DNS : " + NetworkManager.instance._live_ip);
				N_GData.instance.originLobbyIP = NetworkManager.instance._live_ip;
			}
			N_GData.instance.lobbyPort = 20003;
			N_GData.instance.labelDebug("live:"+N_GData.instance.lobbyPort);
			break;
		case "Test":
                    // Only DEV_OUTSIDE and DEVELOPER builds change the host here. In other modes
                    // host and port stay unchanged, but the label is still written.
                    if (GlobalDefine._My_Developer == MY_DEVELOPER.DEV_OUTSIDE)
                    {
                        N_GData.instance.originLobbyIP = "dev-outside.example";
                        N_GData.instance.lobbyPort = 28050;
						try
						{
							arrIp  = Dns.GetHostAddresses(N_GData.instance.
								originLobbyIP);
						}
						catch(Exception e) {}
						if (arrIp == null)
						{
							Debug.Log("Cannot resolve DNS : " + N_GData.instance.originLobbyIP);
						}
                    }
                    else if (GlobalDefine._My_Developer == MY_DEVELOPER.DEVELOPER)
                    {
                        N_GData.instance.originLobbyIP = "dev-lobby.example";
                        N_GData.instance.lobbyPort = 10001;

						try
						{
							arrIp  = Dns.GetHostAddresses(N_GData.instance.originLobbyIP);
						}
						catch(Exception e) {}
						if (arrIp == null)
						{
							Debug.Log("Cannot resolve DNS : " + N_GData.instance.originLobbyIP);
						}
                    }
			N_GData.instance.labelDebug("lemon:"+N_GData.instance.lobbyPort);
			break;
		case "Alice":
                   // Each named-PC case points at a developer machine on port 8204 and tags tVer
                   // with its own negative value, from -1 to -4.
                   N_GData.instance.originLobbyIP = "alice-pc.example";

			N_GData.instance.tVer = -1;
			N_GData.instance.lobbyPort = 8204;
			try
			{
				arrIp  = Dns.GetHostAddresses(N_GData.instance.originLobbyIP);
			}
			catch(Exception e) {}
			if (arrIp == null)
			{
				Debug.Log("Cannot resolve DNS : " + N_GData.instance.originLobbyIP);
			}
			N_GData.instance.labelDebug("alice:"+N_GData.instance.lobbyPort);
			break;
		case "Bob":
            N_GData.instance.originLobbyIP = "bob-pc.example";

			N_GData.instance.tVer = -2;
			N_GData.instance.lobbyPort = 8204;
			try
			{
				arrIp  = Dns.GetHostAddresses(N_GData.instance.originLobbyIP);
			}
			catch(Exception e) {}
			if (arrIp == null)
			{
				Debug.Log("Cannot resolve DNS : " + N_GData.instance.originLobbyIP);
			}
			N_GData.instance.labelDebug("bob:"+N_GData.instance.lobbyPort);
			break;
		case "Carol":
			N_GData.instance.originLobbyIP = "carol-pc.example";
			N_GData.instance.tVer = -4;
			N_GData.instance.lobbyPort = 8204;
			try
			{
				arrIp  = Dns.GetHostAddresses(N_GData.instance.originLobbyIP);
			}
			catch(Exception e) {}
			if (arrIp == null)
			{
				Debug.Log("Cannot resolve DNS : " + N_GData.instance.originLobbyIP);
			}
			N_GData.instance.labelDebug("carol:"+N_GData.instance.lobbyPort);
			break;
		case "Dave":
			N_GData.instance.originLobbyIP = "dave-pc.example";
			N_GData.instance.tVer = -3;
			N_GData.instance.lobbyPort = 8204;
			try
			{
				arrIp  = Dns.GetHostAddresses(N_GData.instance.originLobbyIP);
			}
			catch(Exception e) {}
			if (arrIp == null)
			{
				Debug.Log("Cannot resolve DNS : " + N_GData.instance.originLobbyIP);
			}
			N_GData.instance.labelDebug("dave:"+N_GData.instance.lobbyPort);
			break;
		// The language and season cases change only ClientInfo settings and leave the server
		// selection alone.
		case "English":
			ClientInfo.Instance._nLangType = 1;
			break;
		case "China":
			ClientInfo.Instance._nLangType = 2;
			break;
		case "WINTER":
			ClientInfo.Instance._nSeasonsLobbyNum = 1;
			break;
		case "NORMAL":
			ClientInfo.Instance._nSeasonsLobbyNum = 0;
			break;
		}
		

		// Runs for every name, including unknown ones, so GlobalDefine is re-initialized after
		// each selection and NetworkManager gets the IP label.
		GlobalDefine.Initialize();
		NetworkManager.instance.labelIp = labelIp;
	}

    public void FinishApp()
    {
        // Kills the process at once and skips Unity's normal Application.Quit shutdown.
        System.Diagnostics.Process.GetCurrentProcess().Kill();
    }

    public void TestMessage(string arg)
    {
    }

    /// <summary>
    /// Packet types are tested in order and each handler receives the cast packet. Types that match
    /// nothing are only logged.
    /// </summary>
    void OnPacket(object pck)
    {
        Debug.Log("LoginScene:OnPacket : " + pck.ToString());

        if (pck is LMSC_M_INITIALIZE_INFO)
        {
            OnResponse(pck as LMSC_M_INITIALIZE_INFO);
        }
        if (pck is LMSC_M_FACEBOOKMEMBER_SET_RES)
        {
            OnResponse(pck as LMSC_M_FACEBOOKMEMBER_SET_RES);
        }
        else if (pck is LMSC_M_GUESTMEMBER_RES)
        {
            OnResponse(pck as LMSC_M_GUESTMEMBER_RES);
        }
        else if (pck is LMSC_SYS_ERROR)
        {
            OnResponse(pck as LMSC_SYS_ERROR);
        }
    }

    void OnResponse(LMSC_M_INITIALIZE_INFO packet)
    {
        // Takes the port given by the server for later lobby connections.
        N_GData.instance.lobbyPort = packet.wNewPort;
    }

    void OnResponse(LMSC_M_FACEBOOKMEMBER_SET_RES packet)
    {
        // The pending Facebook request is dropped whatever the result.
        NetworkManager.instance.pckFacebookMember = null;

        if (packet.nResult == 0)
        {
            // Success stores the user id, login token and Facebook id. Int64.Parse throws if
            // g_fbid is null or not numeric. The early return skips the crash report below.
            DataHelper.Instance().Overwrite<UserID>(new UserID(packet.szUserID, packet.szLoginToken, System.Int64.Parse( GlobalData.g_fbid) ));
            GlobalData.g_strLoginToken = packet.szLoginToken;
            GlobalData.g_UserID = packet.szUserID;
            AndroidManager.Instance.isBindFacebook = false;
            NetworkManager.instance.OnConnected(0);
            N_GData.instance.LoginType = 2;//로그인타입으로 페북로그인구분
            return;
        }
        else if (packet.nResult == 21)
        {
            PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_GAME_BLCOK_MSG, OnBlockByServer, false);
        }
        else
        {
            PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_LOGIN_INVALID + " (" + packet.nResult + ")", OnBlockByServer, false);
        }
        // Reported under category 8/51 with a small JSON body, for example {"result":"7",
        // "server":"<fastest server>","port":"20003"}.
        AndroidManager.Instance.crashReport.Report(string.Empty, 8, 51,
            "{\"result\":\"" + packet.nResult + "\", " +
            "\"server\":\"" + N_GData.instance.getFastestServerIP(N_GData.instance.originLobbyIP) + "\"" +
            ",\"port\":\"" + N_GData.instance.lobbyPort + "\"}");
    }
    
    void OnResponse(LMSC_M_GUESTMEMBER_RES packet)
    {
        // On success the pending guest request is cleared and the guest state is flagged. The user
        // id is saved under "id" and any saved "pw" is removed before returning.
        if (packet.nResult == 0)
        {
            NetworkManager.instance.pckGuestMember = null;
            AndroidManager.Instance.evviniaGuestLogin();
            if(LobbyManager.Instance)LobbyManager.Instance.bGuest = true;
            DataHelper.Instance().Overwrite<UserID>(new UserID(packet.szUserID, packet.szLoginToken, 0));
            GlobalData.g_strLoginToken = packet.szLoginToken;
            GlobalData.g_UserID = packet.szUserID;
            AndroidManager.Instance.isBindFacebook = false;
            NetworkManager.instance.OnConnected(0);

            PlayerPrefs.SetString("id", packet.szUserID);
            PlayerPrefs.DeleteKey("pw");
            return;
        }
        else if (packet.nResult == 21)
        {
            // The failure branches remove loading indicators from both popup managers before
            // showing their message.
            if(PopupManager.Instance != null) PopupManager.Instance.DeleteLoading();
            if(CPopupManager.Instance != null) CPopupManager.Instance.DeleteLoading();

            NetworkManager.instance.pckGuestMember = null;
            PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_GAME_BLCOK_MSG, OnBlockByServer, false);

        }
        else if(packet.nResult == 25)
        {
            if(PopupManager.Instance != null) PopupManager.Instance.DeleteLoading();
            if(CPopupManager.Instance != null) CPopupManager.Instance.DeleteLoading();
            PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_GUEST_ACCOUNT_CREATE_LIMIT, OnBlockByServer, false);
            
        }
        else if(packet.nResult == 26)
        {
            if(PopupManager.Instance != null) PopupManager.Instance.DeleteLoading();
            if(CPopupManager.Instance != null) CPopupManager.Instance.DeleteLoading();
            PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_LOGIN_IP_PILED, OnBlockByServer, false);
        }
        else
        {
            if(PopupManager.Instance != null) PopupManager.Instance.DeleteLoading();
            if(CPopupManager.Instance != null) CPopupManager.Instance.DeleteLoading();

            NetworkManager.instance.pckGuestMember = null;
            PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_LOGIN_INVALID + " (" + packet.nResult + ")", OnBlockByServer, false);
        }

        // Guest failures report under 8/52. The server field uses fastestServerIP when it is set
        // and originLobbyIP otherwise.
        AndroidManager.Instance.crashReport.Report(string.Empty, 8, 52,
            "{\"result\":\"" + packet.nResult + "\", " +
            "\"server\":\"" + (!string.IsNullOrEmpty(N_GData.instance.fastestServerIP) ? N_GData.instance.fastestServerIP : N_GData.instance.originLobbyIP) + "\"" +
            ",\"port\":\"" + N_GData.instance.lobbyPort + "\"}");
    }

    void OnResponse(LMSC_SYS_ERROR packet)
    {
        Debug.Log("LoginScene::OnResponse(LMSC_SYS_ERROR) Code :" + packet.dwCode + " Type:" + packet.bType + " (H:" + packet.HWord + " L:" + packet.LWord + ")");

        OnCBEvent doNotTryConnectCB = null;
        PopupManager.Instance.ClearLoading();

        // A bType of 0 marks network 0 as disconnected, re-initializes GlobalData and returns
        // without a popup and without reading dwCode.
        if(packet.bType == 0)
        {
            NetworkManager.instance.ChangeNetworkState(0, syviTia.EM_NETWORK.RECV_DISCONNECT);
            GlobalData.InitData();
            doNotTryConnectCB = NetworkManager.instance.OnGotoLoginPage; //reconnect alert
            return;
        }
        else
        {
            // For every other bType the callback is OnBlockByServer, so each popup below ends in a
            // disconnect and a return to the Login scene.
            doNotTryConnectCB = OnBlockByServer;
        }

        switch (packet.dwCode)
        {
            // Code 35 applies only while a guest request is pending. Without phone-state
            // permission, the agreement popup goes first. OK asks for the permission, and a grant
            // resends through ConnectDeviceIdMigration(false). A denial shows a notice and then
            // blocks. Declining the agreement leads to the migration warning. If the permission is
            // already granted, the request is resent at once.
            case 35:
                if(NetworkManager.instance.pckGuestMember == null)
                    return;

                if (AndroidManager.Instance.HasReadPhoneStatePermission() == false)
                {
                    CPopupManager.Instance.ShowDeviceIdMigrationAgreement((obj) =>
                    {
                        if (obj.closingOption == (int)CPopupManager.enumCloseBtnOption.OK)
                        {
                            Debug.Log("LoginScene::OnResponse(LMSC_SYS_ERROR) : ShowDeviceIdMigrationAgreement : " + obj.closingOption);

                            AndroidManager.Instance.RequestReadPhoneStatePermission((hasPermission) =>
                            {
                                Debug.Log("LoginScene::OnResponse(LMSC_SYS_ERROR) : onResponseReadPhoneStatePermission : " + hasPermission);

                                if (hasPermission == true)
                                {
                                    ConnectDeviceIdMigration(false);
                                }
                                else
                                {
                                    CPopupManager.Instance.ShowDeviceIdMigrationNotice((obj2) =>
                                    {
                                        OnBlockByServer();
                                    });
                                }
                            });
                        }
                        else
                        {
                            Debug.Log("LoginScene::OnResponse(LMSC_SYS_ERROR) : ShowDeviceIdMigrationAgreement : " + obj.closingOption);

                            ShowDeviceIdMigrationWarning();   
                        }
                    });
                }
                else
                {
                    ConnectDeviceIdMigration(false);
                }

                break;
            // Code 36 is the rollback path. It needs the same pending guest request and
            // permission. A denial shows a message whose callback runs the captured
            // doNotTryConnectCB.
            case 36:
                if(NetworkManager.instance.pckGuestMember == null)
                    return;

                if (AndroidManager.Instance.HasReadPhoneStatePermission() == false)
                {
                    AndroidManager.Instance.RequestReadPhoneStatePermission((hasPermission) =>
                    {
                        Debug.Log("LoginScene::OnResponse(LMSC_SYS_ERROR) : onResponseReadPhoneStatePermission : " + hasPermission);

                        if (hasPermission == true)
                        {
                            ConnectDeviceIdMigrationRollBack();
                        }
                        else
                        {
                            CPopupManager.Instance.ShowMessageOk(StringPack.STRING_DEVICE_ID_MIGRATION_NEED_PERMISSION, (p) => { doNotTryConnectCB(); });
                        }
                    });
                }
                else
                {
                    ConnectDeviceIdMigrationRollBack();
                }

                break;
            //ErrCode.vb 참고
            case 1:
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_MAX_USER_ERROR, doNotTryConnectCB, false);
                break;
            case 2:
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_FIX_SEAT_ERROR, doNotTryConnectCB, false);
                break;
            case 3:
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_TABLE_ENTER_ERROR, doNotTryConnectCB, false);
                break;
            case 4:
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_TABLE_ENTER_PW_ERROR, doNotTryConnectCB, false);
                break;
            case 5:
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_TABLE_LEVEL_ERROR, doNotTryConnectCB, false);
                break;
            case 6:
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_ACCEPT_FULL, doNotTryConnectCB, false);
                break;
            case 7:
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_VERSION_ERROR, doNotTryConnectCB, false);
                break;
            case 8:
				GameManager.Instance._eStoreType = eStoreType.None;
				PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_ENOUGH_MONEY,
					doNotTryConnectCB == null ? PopupManager.Instance.ShowStore : doNotTryConnectCB,
					false);
                break;
            case 9:
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_MULTI_LOGIN_ERROR_LOBBY, doNotTryConnectCB, false);
                break;
            //syvitia_native : 참가 테이블에서 일반 메시지 팝업이 추가되는것이 문제로 disconnect 후에 show
            case 10:
                // No popup is shown here; the callback is run directly.
                doNotTryConnectCB();
                break;
            case 11:
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_SERVER_REV_DESTROY, doNotTryConnectCB, false);
                break;
            case 12:
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_TABLE_REV_DESTROY, doNotTryConnectCB, false);
                break;
            case 13:
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_MONEY_FOR_HAND, doNotTryConnectCB, false);
                break;
            //syvitia_native : 참가 테이블에서 일반 메시지 팝업이 추가되는것이 문제로 disconnect 후에 show
            case 14:
                doNotTryConnectCB();
                break;
            case 15:
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_RESERVEED_SEAT, doNotTryConnectCB, false);
                break;
            case 16:
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_AUTOREBUY_OPTION, doNotTryConnectCB, false);
                break;
            case 17:
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_ENOUGH_MONEY_FOR_SITDOWN, doNotTryConnectCB, false);
                break;
            case 18:
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_HEADUP_SITOUT_USERCLOSE, doNotTryConnectCB, false);
                break;
            case 19:
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_DB_SET_ACCOUNT_ERROR, doNotTryConnectCB, false);
                break;
            case 20:
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_NOT_EMPTY_SEAT, doNotTryConnectCB, false);
                break;
            case 21:
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_FULL_SEATED, doNotTryConnectCB, false);
                break;
            case 22:
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_SAME_IP_EXISTENCE, doNotTryConnectCB, false);
                break;
            case 23:
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_DB_ERROR, doNotTryConnectCB, false);
                break;
            case 24:
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_BE_SENT_OFF, doNotTryConnectCB, false);
                break;
            case 25:
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_CANT_JOIN_BY_BE_SENT_OFF, doNotTryConnectCB, false);
                break;
            case 34:
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_BLOCKED_USER, doNotTryConnectCB, false);
                break;
            default:
                // Unlisted codes run the callback directly, without a popup.
                if(doNotTryConnectCB != null) doNotTryConnectCB();
                break;
        }
    }

    /// <summary>
    /// The CANCEL option continues the migration with ConnectDeviceIdMigration(true). Any other
    /// closing option blocks and returns to login.
    /// </summary>
    void ShowDeviceIdMigrationWarning()
    {
        CPopupManager.Instance.ShowDeviceIdMigrationWarning((obj) =>
        {
            if (obj.closingOption == (int)CPopupManager.enumCloseBtnOption.CANCEL)
            {
                ConnectDeviceIdMigration(true);
            }
            else
            {
                OnBlockByServer();
            }
        });
    }

    /// <summary>
    /// Replaces the pending guest request with a fresh one built from the device ids, site key 99
    /// and bPhoneAuthPopup 1. It also sets a PlayerPrefs marker. cServiceType takes the first
    /// character of GlobalDefine._svcType, so that string must not be empty.
    /// </summary>
    void ConnectDeviceIdMigration(bool useNewDeviceIdOnly)
    {
        //디바이스 id, id2 만드는부분
        {
            string szPhoneType = "ANDROID";


            ClientInfo.Instance._nSiteKey = 99;

            NetworkManager.instance.pckGuestMember = new LMCS_M_GUESTMEMBER_REQ();
            NetworkManager.instance.pckGuestMember.HWord = FPPacket_LSMC.HPD_MOBILE;
            NetworkManager.instance.pckGuestMember.LWord = FPPacket_LSMC.LMCS_M_GUESTMEMBER_REQ_TAG;
            NetworkManager.instance.pckGuestMember.dwReqIndex = 0;
            NetworkManager.instance.pckGuestMember.bPlatform = (byte)ClientInfo.Instance.GetPlatform(); // 1:PC, 3:ANDROID
            NetworkManager.instance.pckGuestMember.bSiteKey = 99;
            NetworkManager.instance.pckGuestMember.szPhoneType = szPhoneType;
            NetworkManager.instance.pckGuestMember.szPhoneUUID = AndroidManager.Instance.GetDeviceID();;
            NetworkManager.instance.pckGuestMember.szPhoneGUID = AndroidManager.Instance.GetDeviceID2();;
            NetworkManager.instance.pckGuestMember.cServiceType = (byte)GlobalDefine._svcType.ToCharArray()[0];
            NetworkManager.instance.pckGuestMember.szClientVersion = AndroidManager.Instance.GetBundleVersion();
            NetworkManager.instance.pckGuestMember.dwPublicIP = N_GData.instance.dwPublicIP;
            NetworkManager.instance.pckGuestMember.bPhoneAuthPopup = 1;
            
            PlayerPrefs.SetInt("mig_20161017", 1);

            // If lobby connection 0 is already open, a loading indicator is added and
            // OnConnected(0) is called on that connection. Otherwise a new lobby connection is
            // started.
            if(NetworkManager.getNetworker(0) != null && NetworkManager.getNetworker(0).CONNECTED)
            {
                PopupManager.Instance.AddLoading();
                NetworkManager.instance.OnConnected(0);
            }
            else
            {
                NetworkManager.ConnectToLobby(); /* Connect & Sign-in (Device) */
            }
        }
    }

    /// <summary>
    /// Builds the same guest request as ConnectDeviceIdMigration, except that bPhoneAuthPopup is 0
    /// and no PlayerPrefs marker is set. It then sends it the same way.
    /// </summary>
    void ConnectDeviceIdMigrationRollBack()
    {
        //디바이스 id, id2 만드는부분
        {
            string szPhoneType = "ANDROID";


            ClientInfo.Instance._nSiteKey = 99;

            NetworkManager.instance.pckGuestMember = new LMCS_M_GUESTMEMBER_REQ();
            NetworkManager.instance.pckGuestMember.HWord = FPPacket_LSMC.HPD_MOBILE;
            NetworkManager.instance.pckGuestMember.LWord = FPPacket_LSMC.LMCS_M_GUESTMEMBER_REQ_TAG;
            NetworkManager.instance.pckGuestMember.dwReqIndex = 0;
            NetworkManager.instance.pckGuestMember.bPlatform = (byte)ClientInfo.Instance.GetPlatform(); // 1:PC, 3:ANDROID
            NetworkManager.instance.pckGuestMember.bSiteKey = 99;
            NetworkManager.instance.pckGuestMember.szPhoneType = szPhoneType;
            NetworkManager.instance.pckGuestMember.szPhoneUUID = AndroidManager.Instance.GetDeviceID();;
            NetworkManager.instance.pckGuestMember.szPhoneGUID = AndroidManager.Instance.GetDeviceID2();;
            NetworkManager.instance.pckGuestMember.cServiceType = (byte)GlobalDefine._svcType.ToCharArray()[0];
            NetworkManager.instance.pckGuestMember.szClientVersion = AndroidManager.Instance.GetBundleVersion();
            NetworkManager.instance.pckGuestMember.dwPublicIP = N_GData.instance.dwPublicIP;
            NetworkManager.instance.pckGuestMember.bPhoneAuthPopup = 0;

            if(NetworkManager.getNetworker(0) != null && NetworkManager.getNetworker(0).CONNECTED)
            {
                PopupManager.Instance.AddLoading();
                NetworkManager.instance.OnConnected(0);
            }
            else
            {
                NetworkManager.ConnectToLobby(); /* Connect & Sign-in (Device) */
            }
        }
    }

    /// <summary>
    /// Guest-response variant that clears the pending request for every result. It has no
    /// LobbyManager flag, no evvinia call and no loading cleanup. Only codes 21 and 25 get their
    /// own messages. The report server comes from getFastestServerIP.
    /// </summary>
    void OnResponseNoneAndroid(LMSC_M_GUESTMEMBER_RES packet)
    {
        NetworkManager.instance.pckGuestMember = null;

        if (packet.nResult == 0)
        {
            DataHelper.Instance().Overwrite<UserID>(new UserID(packet.szUserID, packet.szLoginToken, 0));
            GlobalData.g_strLoginToken = packet.szLoginToken;
            GlobalData.g_UserID = packet.szUserID;
            AndroidManager.Instance.isBindFacebook = false;
            NetworkManager.instance.OnConnected(0);

            PlayerPrefs.SetString("id", packet.szUserID);
            PlayerPrefs.DeleteKey("pw");
            return;
        }
        else if (packet.nResult == 21)
        {
            PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_GAME_BLCOK_MSG, OnBlockByServer, false);
        }
        else if(packet.nResult == 25)
        {
            PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_GUEST_ACCOUNT_CREATE_LIMIT, OnBlockByServer, false);
        }
        else
        {
            PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_LOGIN_INVALID + " (" + packet.nResult + ")", OnBlockByServer, false);
        }

        AndroidManager.Instance.crashReport.Report(string.Empty, 8, 52,
            "{\"result\":\"" + packet.nResult + "\", " +
            "\"server\":\"" + N_GData.instance.getFastestServerIP(N_GData.instance.originLobbyIP) + "\"" +
            ",\"port\":\"" + N_GData.instance.lobbyPort + "\"}");
    }

    /// <summary>
    /// Shared end point for rejected logins. It drops both pending login requests, removes loading
    /// and open-message popups, disconnects from the lobby and reloads the Login scene.
    /// </summary>
    void OnBlockByServer()
    {
        NetworkManager.instance.pckGuestMember = null;
        NetworkManager.instance.pckFacebookMember = null;
        PopupManager.Instance.DeleteLoading();
        PopupManager.Instance.DeleteOpenMessage();
        NetworkManager.instance.DisconnectFromLobby();
        SceneManager.Instance.SetScene(SceneManager.eScene.Login);
    }

    public void onClickTest()
    {
    }

    public void SetDown(string s)
    {
        // Appends a percent sign, so "42" becomes "42 %".
        labelDown.text = s + " %";
    }

    public void StartDownload()
    {
        // Swaps the update prompt for the download panel before AndroidManager starts the update
        // from sDownloadURL.
        goUpdate.SetActive(false);
        goDownload.SetActive(true);

        AndroidManager.Instance.VersionUpdate(sDownloadURL);
    }

    public void CheckDown()
    {
        // Removes the loading indicator and shows the update prompt with a 0.3 scale tween.
        PopupManager.Instance.DeleteLoading();
        goUpdate.SetActive(true);
        AssignManager.Instance.SetTweenScale(goUpdate, 0.3f, false);
    }

    public void EqualsVersion()
    {
        // Calls FB.Init directly, without the already-initialized check that FacebookInit makes.
        FB.Init(this.OnInitComplete, this.OnHideUnity);
    }

    public void DownloadSuccess()
    {
        goDownload.SetActive(false);
    }

    IEnumerator VersionCheck()
    {
		using(var www = new WWW(sCheckURL))
		{
			// Yields until the request finishes. The using block disposes the WWW object
			// afterwards.
			yield return www;

			// If parsing gives null, AndroidManager.VersionCheck is not called. If APP_VERSION is
			// missing, it receives an empty string.
			JSONNode N = JSON.Parse(www.text);
			if(N != null)
			{
				string sCheck = string.Empty;
				JSONNode node_app_version = N["APP_VERSION"];
				if(node_app_version != null) sCheck = node_app_version.Value;
				Debug.Log("Erin Version Check : " + sCheck);
				AndroidManager.Instance.VersionCheck(sCheck);
			}
		}
    }

    public void OnSysError(uint iCode)
    {
        // Only logs the code.
        Debug.Log("OnError Code:" + iCode);
    }

    public void HiddenCount()
    {
        iCount++;
        if(iCount >= 10 )
        {
            // Checks the name of the button clicked now. At 10 or more presses, the first hidden
            // button reveals BtnDelete and the second slides the test-ID login panel to (470,
            // -160). Presses on other names keep counting without a reset.
            switch(UIButton.current.name)
            {
            case "Btn_Hidden":
                BtnDelete.gameObject.SetActive(true);
                iCount = 0;
                break;
            case "Btn_Erin":
                goIdLogin.gameObject.SetActive(true);
                iCount = 0;
                HotweenAnimation.MoveTo(goIdLogin.transform, new Vector3(470, -160,0), 0, 0.5f, EaseType.EaseOutBounce, null);   
                break;
            }
        }
    }

    public void OnDeletePP()
    {
        Debug.Log("LoginScene::OnDeletePP");
        // Clears all PlayerPrefs, including LoginType and the event flag. At the next launch,
        // AutoLogin returns false and Awake shows eventObj again.
        PlayerPrefs.DeleteAll();
    }

    public void SetUISlider(float p_fPos, bool p_bActive = true)
    {
        if(_uiSlider)
        {
            // Sets the slider value (NGUI slider values run from 0 to 1) and shows or hides the
            // slider.
            _uiSlider.value = p_fPos;
            _uiSlider.gameObject.SetActive(p_bActive);
        }
    }

    public void SetUILabel(string p_szText, bool p_bActive = true)
    {
        if(_uiLabelDownload)
        {
            // Sets the download label text and shows or hides it.
            _uiLabelDownload.text = p_szText;
            _uiLabelDownload.gameObject.SetActive(p_bActive);
        }
    }        
}
