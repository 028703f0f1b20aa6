/*
 * Runs the login screen's buttons and the guest, id/password and Facebook login flows, plus a few
 * lobby actions such as quick join, table filters and the daily popup. OnButtons handles every
 * button click and picks the action by the clicked object's name. Guest and Facebook logins build
 * a request packet, store it on NetworkManager.instance, and then either call OnConnected on an
 * already connected lobby networker or open a new lobby connection. Server replies come back
 * through OnPacket to the OnResponse overloads, which either save the returned user id and token
 * or show a popup whose OK button calls OnBlockByServer. Facebook login needs
 * N_GData.instance.isFacebookInited, which is set only after FacebookInit's callback has run.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using Mono.Data.Sqlite;
using UnityEngine;
using Facebook.Unity;

public class ButtonFunction : MonoBehaviour
{
	/// <summary>
	/// When true, Awake keeps this object alive across scene loads and Update drains the network
	/// packet queue every frame.
	/// </summary>
	public bool	isLoadingSceneBF;
	/// <summary>
	/// Shown again by Btn_Start and ShowButton, and hidden when a Facebook or asset-bundle-scene
	/// login begins.
	/// </summary>
	public GameObject	goTargetObject = null;
	public GameObject	goMyObject = null;

	public GameObject	goLogin = null;
	public GameObject	goSignin = null; // 이벤트중인지 확인 Signin UI
	public GameObject	goPopUpMessage;
	/// <summary>
	/// Taken from the "BG" child of the clicked Btn_Emoticon just before OnEmoticon starts, so the
	/// coroutine always has a sprite to resize.
	/// </summary>
	private UISprite	_spriteEmoticon;
	/// <summary>
	/// Direction flag for OnEmoticon: false grows the sprite, true shrinks it; it flips each time
	/// the sprite reaches one of its size limits.
	/// </summary>
	public bool			bEmoticon = false;
	
	/// <summary>
	/// Receives "dailyChange" with RequireReceiver when DailyClose is clicked, so it must have a
	/// component with that method.
	/// </summary>
	public GameObject	goDailyPopUp = null;
	
	public GameObject	goBtn_China = null;
	public GameObject	goBtn_English = null;
	public GameObject	goBtn_Language = null;

    public GameObject goBtn_FaceBook = null;
    public GameObject goBtn_Fulpot = null;
    public GameObject goBtn_Guest = null;

    public GameObject goCreate = null;

    protected bool isConnect = false;

    /// <summary>
    /// Filled by the web player login or by ClickButtonLogin before being stored in a UserID.
    /// </summary>
    string sId, sPw;

	/// <summary>
	/// Found by name in Awake and missing after a scene change; LoginFail and ShowButton check it
	/// to decide what to do.
	/// </summary>
	LoginScene _LoginScene;
	
	/// <summary>
	/// Toggled by Btn_Language; ShowLanguage shows or hides the language choice buttons based on
	/// it.
	/// </summary>
	private bool bLanguage = false;

	/// <summary>
	/// Set back to false on every FacebookInit so that onFacebookInitComplete does its work only
	/// once per init.
	/// </summary>
	private bool isFacebookStarted;
	
    /// <summary>
    /// FACEBOOK (2) is written to N_GData.instance.LoginType after a successful Facebook login; the
    /// web player path writes the literal 2.
    /// </summary>
    private enum eLoginType
    {
        NONE = 0,
        GUEST = 1,
        FACEBOOK = 2,
    }


	/// <summary>
	/// Order matters: the debug switch is set first so later logs follow it, LoginScene is found
	/// before anything uses it, and Facebook init starts last.
	/// </summary>
	void Awake()
	{
		string path = Application.persistentDataPath;
		// Drops the last path segment, e.g. "/a/b/files" becomes "/a/b"; the path must contain a
		// '/' or Substring gets -1 and throws.
		path = path.Substring(0, path.LastIndexOf('/'));
		path = System.IO.Path.Combine(path, "hellohowareyouiamfinethankyouandyou");
		// Debug output is switched on when this file exists; its contents are never read.
		if (System.IO.File.Exists(path))
		{
			Debug.m_DebugLevel = Debug.DEBUGGER.ON;
		}
		
		GameObject go = GameObject.Find("LoginScene");
		if(go){
			_LoginScene = go.GetComponent<LoginScene>();
		}
		
		
		Debug.Log("ButtonFunction Awake => " + _LoginScene);
		//로딩씬일때
		if(isLoadingSceneBF)
		{
			// Keeps the loading-scene instance across scene loads so its Update goes on pumping
			// packets.
			GameObject.DontDestroyOnLoad(gameObject);
		}
        FacebookInit();
	}

	void OnEnable ()
	{
		// Refreshes the language and login button sprites each time the object is enabled, so they
		// match the current _nLangType.
		ChangeLanguage();
	}

	// Update is called once per frame
	void Update () 
	{
		// Only the instance flagged as the loading scene pops packets; other instances leave the
		// queue alone.
		if(NetworkManager.instance && isLoadingSceneBF)
		{
			NetworkManager.instance.PopPacket();
		}
	}

	/// <summary>
	/// Reads credentials from the page URL's query. For example, "...?id=fb@123&amp;pwd=abc" gives
	/// sId "fb@123", sPw "abc" and the numeric id 123. The id must come before pwd, the URL must
	/// contain a '?', and the id must be all digits once "fb@" is removed, or the indexing or
	/// long.Parse throws.
	/// </summary>
	void webPlayerFacebookUserLogin()
	{
		WebIpManager.Instance.SetWebIP();
		
        string[] link					= Application.srcValue.Split(new string[] { "?" }, StringSplitOptions.None);
		string[] strDatas				= link[1].Split(new string[] { "&" }, StringSplitOptions.None);
		sId								= strDatas[0].Replace("id=", string.Empty);		
		sPw								= strDatas[1].Replace("pwd=", string.Empty);
		N_GData.instance.LoginType		= 2;
		
		GlobalData.g_UserID				= sId;
		DataHelper.Instance().Overwrite( new UserID(sId, sPw, long.Parse(sId.Replace("fb@", string.Empty))) );
		NetworkManager.instance.OnGotoCasinoLobby();
	}

    // 서버에서 밴당했으면 로그인 화면으로 강제 이동.
	private bool isBlockedCheck(SimpleJSON.JSONNode p_node)
	{
		string strRet = string.Empty;
		
		SimpleJSON.JSONNode node = p_node[ "Result" ][ "PROC_STAT" ];
		
		if(node != null)
		{
			strRet = node.Value;
		}
		else if(p_node["PROC_STAT"] != null)
		{
			strRet = p_node["PROC_STAT"].Value; 
		}
		
		// 21 is also the ban code that the OnResponse handlers test for.
		if(strRet.Equals("21"))
		{
			PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_GAME_BLCOK_MSG, OnBlockByServer,false);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Used as the OK callback for every login error popup, not only bans, so any failed server
	/// login ends back on the Login scene after disconnecting, resetting the profile and clearing
	/// GlobalData.
	/// </summary>
	private void OnBlockByServer()
	{
		PopupManager.Instance.DeleteOpenMessage();

		// Which connection to drop depends on the current scene: the lobby connection in
		// CasinoLobby, the game connection anywhere else.
		if(SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby)
			NetworkManager.instance.DisconnectFromLobby();
		else
			NetworkManager.instance.DisconnectFromGame();

		AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().goUserProfile.GetComponent<CasinoProfile>().InitProfile();
		GlobalData.InitData();
		SceneManager.Instance.SetScene(SceneManager.eScene.Login);
	}

    #region FacebookFunction


    /// <summary>
    /// Coroutine: waits one frame at a time until GameManager.Instance exists, registers this
    /// object with SceneManager, and then starts Facebook login.
    /// </summary>
    public IEnumerator preFacebookLogin()
    {
        Debug.Log("preFacebookLogin ::: 1");

        while(GameManager.Instance == null)
        {
            yield return 0;
        }

        Debug.Log("preFacebookLogin ::: 2");
        
        SceneManager.Instance.SetSceneObject(this.gameObject);
        
        Debug.Log("preFacebookLogin ::: 3");

        OnFacebookLogin();
    }

    /// <summary>
    /// Marks the session as non-guest and creates the friends manager only when a LobbyManager
    /// exists, then starts the SDK login and hides goTargetObject.
    /// </summary>
    public void OnFacebookLogin()
    {
		Debug.Log("ButtonFunction::OnFacebookLogin_______________________________________________________________");
		
		if(LobbyManager.Instance)
		{
			LobbyManager.Instance.bGuest = false;
			LobbyManager.Instance.CreateFBFriendsManager();
		}
			
        StartFBLogin();

        if(goTargetObject)
            goTargetObject.SetActive(false);
    }

    #endregion


	public void OnSwitchDevice()
	{
		CPopupManager.Instance.ShowDeviceSwitchingInputCode();
	}

    /// <summary>
    /// The Guest button path; it forwards to OnGuestLogin3.
    /// </summary>
    public void OnGuestLogin()
    {
		OnGuestLogin3();
    }
	
	/// <summary>
	/// Same request as OnGuestLogin3 with these differences: it marks LobbyManager as guest, sends
	/// "IOS" as the phone type, uses one device id for both UUID and GUID, and refreshes the web IP
	/// before a new connection.
	/// </summary>
	public void OnGuestLogin2()
	{
		AndroidManager.Instance.evviniaGuestLogin();
		
		if(LobbyManager.Instance)
		  	LobbyManager.Instance.bGuest = true;
		
        string platformType = "IOS";
        ClientInfo.Instance._nSiteKey = (byte)SITE_KEY.SITEKEY_GUEST;

        // The request is stored on NetworkManager.instance instead of being sent here; the guest
        // OnResponse sets it back to null when the result arrives.
        NetworkManager.instance.pckGuestMember = new LMCS_M_GUESTMEMBER_REQ();
        NetworkManager.instance.pckGuestMember.HWord = FPPacket_LSMC.HPD_MOBILE;
		NetworkManager.instance.pckGuestMember.LWord = FPPacket_LSMC.LMCS_M_GUESTMEMBER_REQ_TAG;
		NetworkManager.instance.pckGuestMember.dwReqIndex = 0;
        NetworkManager.instance.pckGuestMember.bPlatform  = (byte) ClientInfo.Instance.GetPlatform();
		NetworkManager.instance.pckGuestMember.bSiteKey = (byte)ClientInfo.Instance._nSiteKey;
        NetworkManager.instance.pckGuestMember.szPhoneType = platformType;
		NetworkManager.instance.pckGuestMember.szPhoneUUID = AndroidManager.Instance.GetDeviceID();
		NetworkManager.instance.pckGuestMember.szPhoneGUID = AndroidManager.Instance.GetDeviceID();
		// Sends the first character of _svcType as a byte, so _svcType must not be empty.
		NetworkManager.instance.pckGuestMember.cServiceType = (byte)GlobalDefine._svcType.ToCharArray()[0];
		NetworkManager.instance.pckGuestMember.szClientVersion = AndroidManager.Instance.GetBundleVersion();
		NetworkManager.instance.pckGuestMember.dwPublicIP = N_GData.instance.dwPublicIP;
		NetworkManager.instance.pckGuestMember.bPhoneAuthPopup = 0;


        // A lobby networker that is already connected is reused through OnConnected; otherwise
        // ConnectToLobby opens a new connection.
        if(NetworkManager.getNetworker(NetworkManager.SERVER_TYPE_LOBBY) != null && NetworkManager.getNetworker(NetworkManager.SERVER_TYPE_LOBBY).CONNECTED) {
			NetworkManager.instance.OnConnected(NetworkManager.SERVER_TYPE_LOBBY);			
		} else {
			Debug.Log("OnGuestLogin ::: Web_Guest_Login");
			WebIpManager.Instance.SetWebIP();

			NetworkManager.ConnectToLobby();
		}
	}

	/// <summary>
	/// Builds the guest-member request with the "ANDROID" phone type and two different device ids,
	/// then reuses or opens the lobby connection.
	/// </summary>
	public void OnGuestLogin3()
	{
        string platformType = "ANDROID";
        ClientInfo.Instance._nSiteKey = (byte)SITE_KEY.SITEKEY_GUEST;

        NetworkManager.instance.pckGuestMember = new LMCS_M_GUESTMEMBER_REQ();
        NetworkManager.instance.pckGuestMember.HWord = FPPacket_LSMC.HPD_MOBILE;
		NetworkManager.instance.pckGuestMember.LWord = FPPacket_LSMC.LMCS_M_GUESTMEMBER_REQ_TAG;
		NetworkManager.instance.pckGuestMember.dwReqIndex = 0;
        NetworkManager.instance.pckGuestMember.bPlatform  = (byte) ClientInfo.Instance.GetPlatform();
		NetworkManager.instance.pckGuestMember.bSiteKey = (byte)ClientInfo.Instance._nSiteKey;
        NetworkManager.instance.pckGuestMember.szPhoneType = platformType;
		NetworkManager.instance.pckGuestMember.szPhoneUUID = AndroidManager.Instance.GetDeviceID();
		NetworkManager.instance.pckGuestMember.szPhoneGUID = AndroidManager.Instance.GetDeviceID2();
		NetworkManager.instance.pckGuestMember.cServiceType = (byte)GlobalDefine._svcType.ToCharArray()[0];
		NetworkManager.instance.pckGuestMember.szClientVersion = AndroidManager.Instance.GetBundleVersion();
		NetworkManager.instance.pckGuestMember.dwPublicIP = N_GData.instance.dwPublicIP;
		NetworkManager.instance.pckGuestMember.bPhoneAuthPopup = 0;


        if(NetworkManager.getNetworker(NetworkManager.SERVER_TYPE_LOBBY) != null && NetworkManager.getNetworker(NetworkManager.SERVER_TYPE_LOBBY).CONNECTED) {
			NetworkManager.instance.OnConnected(NetworkManager.SERVER_TYPE_LOBBY);			
		} else {
			NetworkManager.ConnectToLobby();
		}
	}

    /// <summary>
    /// Removes the loading popup and shows a network error popup whose OK button has no callback.
    /// </summary>
    void FailedCBApiGuestLogin()
    {
        // 로딩 팝업 제거 및 에러 메세지 띄우기.
        if(PopupManager.Instance)    PopupManager.Instance.DeleteLoading();
        PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_NETWORK_ERROR_MSG, null,false);
    }

    // 버튼 클릭시 이벤트 처리.
    public void OnButtons()
    {
		Debug.Log(string.Format("로그인 관련 버튼 클릭 : ==="));

        if (UIButton.current == null)
            return;

		GameObject go = UIButton.current.gameObject;
		Debug.Log(string.Format("로그인 관련 버튼 클릭 : {0}", UIButton.current.name));
       // Cases are matched on the exact GameObject name, so renaming a button in the scene turns
       // off its handler.
       switch (go.name)
       {
       		case "Btn_Language":
				bLanguage = !bLanguage;
				ShowLanguage(bLanguage);
				break;

			// Stores the ENG language type, saves it under "LangType" in PlayerPrefs, swaps which
			// choice button is visible and re-skins the buttons.
			case "Btn_English":
				if(goBtn_English)
					goBtn_English.SetActive(false);
				if(goBtn_China)
					goBtn_China.SetActive(true);

				ClientInfo.Instance._nLangType = (int)LANG_TYPE.ENG;
				PlayerPrefs.SetInt("LangType", ClientInfo.Instance._nLangType);
				
		        ChangeLanguage();
				break;

			// Stores the KOR language type and persists it the same way as Btn_English.
			case "Btn_China":
				if(goBtn_English)
					goBtn_English.SetActive(true);
				if(goBtn_China)
					goBtn_China.SetActive(false);
				
				ClientInfo.Instance._nLangType = (int)LANG_TYPE.KOR;
				PlayerPrefs.SetInt("LangType", ClientInfo.Instance._nLangType);
				
		        ChangeLanguage();
				break;
				
           case "Btn_Start":
			goTargetObject.SetActive(true);
               goMyObject.SetActive(false);

               break;

		case "Btn_FaceBook":
				// In asset bundle scenes the target panel is hidden before each login or switch
				// action; the same check is repeated in the cases below.
				if(GlobalDefine._isAssetBundleScene && goTargetObject != null) {
					goTargetObject.SetActive(false);
				}
				
				OnFacebookLogin();
			break;
			
		case "Btn_Fulpot":
				if(GlobalDefine._isAssetBundleScene && goTargetObject != null) {
					goTargetObject.SetActive(false);
				}
				
				ClickButtonFulpot();
			break;
       case "Btn_Login":
				 if(GlobalDefine._isAssetBundleScene && goTargetObject != null) {
					 goTargetObject.SetActive(false);
				 }
				 
               ClickButtonLogin();
               break;

			case "Btn_Guest":			
				if(GlobalDefine._isAssetBundleScene && goTargetObject != null) {
					goTargetObject.SetActive(false);
				}
				
				OnGuestLogin();

               break;
			
			case "Btn_Switch":
				if(GlobalDefine._isAssetBundleScene && goTargetObject != null) {
					goTargetObject.SetActive(false);
				}
				
				OnSwitchDevice();
				
				break;

           case "Btn_Ok":
               // Destroys the button's parent, so Btn_Ok must be a direct child of the popup's
               // root object.
               Destroy(go.transform.parent.gameObject);
               break;
           case "Btn_Sign":
				if(goSignin) {
					goSignin.SetActive(true);
				}
               break;
           case "Btn_Emoticon":
               // The button needs a child named "BG" with a UISprite; otherwise GetComponent is
               // called on null and throws.
               _spriteEmoticon = go.transform.FindChild("BG").GetComponent<UISprite>();
               // Started by name; OnEmoticon restarts itself by name for each resize step.
               StartCoroutine("OnEmoticon");
               break;
           // Table filters toggle their check state and ask the open scene to rebuild its room
           // list; the three cases below do the same.
           case "Btn_6Players":
               CheckButtons(go);
               break;
           case "Btn_9Players":
               CheckButtons(go);
               break;
           case "Btn_Empty":
               CheckButtons(go);

               break;
           case "Btn_Full":
               CheckButtons(go);
               break;
           case "Btn_Playnow":
               Process_PlayNow();
               break;
           case "Cancel":
           // Hides the popup the button belongs to and restores the login buttons through
           // ShowButton.
           case "Close":
               go.transform.parent.gameObject.SetActive(false);
               ShowButton();
               break;
           case "DailyClose":
               // Logs the checkbox, notifies the daily popup, saves LobbyManager._iDaily as
               // "daily", clears _bDaily, and stores today's date as a culture-formatted string
               // under "date".
               Debug.Log(go.transform.parent.GetComponent<SetDaily>().dailyCheck.value);
               goDailyPopUp.SendMessage("dailyChange", SendMessageOptions.RequireReceiver);
               PlayerPrefs.SetInt("daily", LobbyManager.Instance._iDaily);
               LobbyManager.Instance._bDaily = false;
               PlayerPrefs.SetString("date", System.DateTime.Today.ToString());
               go.transform.parent.gameObject.SetActive(false);
               Debug.Log("Robin Daily Check Test : " + LobbyManager.Instance._iDaily);
               break;
           case "Btn_CreateTable":
				goCreate.SetActive(true);
				// Opens the create-table panel with a 0.3 s scale tween.
				AssignManager.Instance.SetTweenScale(goCreate, 0.3f, false);
               	break;
           case "Quit":
               Application.Quit();
               break;
       }

		if(AudioManager.Instance)
			AudioManager.Instance.SetSound((int)Sounds.Button_On);
    }

    #region LoginFunction

    /// <summary>
    /// Opens the id/password panel with a pop-in that scales from 0.1 to 1 over 0.1 s. Each click
    /// adds a new TweenScale, and each one is destroyed after 1 s.
    /// </summary>
    public void ClickButtonFulpot()
    {
		LobbyManager.Instance.bGuest = false;
		LobbyManager.Instance.CreateFBFriendsManager();

        Debug.Log("_______________________ClickButtonFulpot()");

        goLogin.SetActive(true);
        TweenScale ts = goLogin.AddComponent<TweenScale>();
        ts.from = new Vector3(0.1f, 0.1f, 0.1f);
        ts.to = new Vector3(1.0f, 1.0f, 1.0f);
        ts.duration = 0.1f;
        Destroy(ts, 1.0f);
    }

    /// <summary>
    /// Both fields on the open scene's LoginScene must be non-empty, or an empty-login popup
    /// appears and nothing is sent. On success it stores a UserID with numeric id 0, goes to the
    /// lobby, remembers the id and deletes any saved "pw".
    /// </summary>
    public void ClickButtonLogin()
    {
		if (string.IsNullOrEmpty(SceneManager.Instance.goOpenScene.GetComponent<LoginScene>().uiId.value) || 
			string.IsNullOrEmpty(SceneManager.Instance.goOpenScene.GetComponent<LoginScene>().uiPw.value))
        {
            PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_LOGIN_NULL, null,false);
            return;
        }

        sId = SceneManager.Instance.goOpenScene.GetComponent<LoginScene>().uiId.value.ToString();
        sPw = SceneManager.Instance.goOpenScene.GetComponent<LoginScene>().uiPw.value.ToString();
        Debug.Log("Login To Server : " + sId);
        DataHelper.Instance().Overwrite(new UserID(sId, sPw, 0));
        NetworkManager.instance.OnGotoCasinoLobby();
        PlayerPrefs.SetString("id", sId);
        PlayerPrefs.DeleteKey("pw");
    }

    /// <summary>
    /// Clears the login progress label and slider, asks LoginScene to show its buttons, and
    /// reactivates goTargetObject when they exist.
    /// </summary>
    private void ShowButton()
    {
		if(_LoginScene)
		{
			_LoginScene.SetUILabel(string.Empty, false);
			_LoginScene.SetUISlider(0, false);
			_LoginScene.SendMessage("showLoginBts");
		}

		AndroidManager.Instance.NSLog("ButtonFunction::ShowButton() goTargetObject is " + (goTargetObject != null));
		if(goTargetObject)
		{
			goTargetObject.SetActive(true);
		}
    }

    #endregion

	/// <summary>
	/// When shown, only the button for the other language appears: KOR shows the English button,
	/// and any other type shows the China button. When hidden, both are turned off.
	/// </summary>
	private void ShowLanguage(bool p_bActive)
	{
		if(p_bActive)
		{
			if( ClientInfo.Instance._nLangType == (int)LANG_TYPE.KOR )
			{
				if(goBtn_English)
					goBtn_English.SetActive(true);
				if(goBtn_China)
					goBtn_China.SetActive(false);
			}
			else
			{
				if(goBtn_English)
					goBtn_English.SetActive(false);
				if(goBtn_China)
					goBtn_China.SetActive(true);
			}
		}
		else
		{
			if(goBtn_English)
				goBtn_English.SetActive(false);
			if(goBtn_China)
				goBtn_China.SetActive(false);
		}
	}

	/// <summary>
	/// Maps _nLangType to a sprite suffix: ENG or TW give "chn", THA gives "tha", JP gives "jpn",
	/// and anything else keeps "eng". For THA the normal and disabled sprite is "language_tha_1"
	/// and hover and pressed use "language_tha_2".
	/// </summary>
	private void ChangeLanguage()
	{
		string sLang = "eng";
		if(ClientInfo.Instance._nLangType == (int)LANG_TYPE.ENG || ClientInfo.Instance._nLangType == (int)LANG_TYPE.TW ){
			sLang = "chn";
		}else if(ClientInfo.Instance._nLangType == (int)LANG_TYPE.THA){
			sLang = "tha";
		}else if(ClientInfo.Instance._nLangType == (int)LANG_TYPE.JP){
			sLang = "jpn";
		}
		
		if(goBtn_Language) {
			UIButton btn = goBtn_Language.GetComponent<UIButton>();
			
			if(btn) {
				// Sets the Background sprite directly as well as the button's state sprites, so
				// the shown image changes right away.
				UISprite spr = SHttpUtils.GetChildComponent<UISprite>(btn.gameObject, "Background");
				if(spr) {
					spr.spriteName = string.Format("language_{0}_1", sLang);
				}
				
				btn.normalSprite 	= string.Format("language_{0}_1", sLang);
				btn.hoverSprite 	= string.Format("language_{0}_2", sLang);
				btn.pressedSprite 	= string.Format("language_{0}_2", sLang);
				btn.disabledSprite 	= string.Format("language_{0}_1", sLang);
			}
		}
		
		if(goBtn_Fulpot) {
			UIButton btn = goBtn_Fulpot.GetComponent<UIButton>();
			
			if(btn) {
				UISprite spr = SHttpUtils.GetChildComponent<UISprite>(btn.gameObject, "Background");
				if(spr) {
					spr.spriteName = string.Format("login_fulpotlogin_{0}_1", sLang);
				}
				
				btn.normalSprite 	= string.Format("login_fulpotlogin_{0}_1", sLang);
				btn.hoverSprite 	= string.Format("login_fulpotlogin_{0}_2", sLang);
				btn.pressedSprite 	= string.Format("login_fulpotlogin_{0}_2", sLang);
				btn.disabledSprite 	= string.Format("login_fulpotlogin_{0}_1", sLang);
			}
		}
	}

   /// <summary>
   /// Uses the player's total account for the search; with no suitable table it asks the lobby to
   /// create one, otherwise it records the join target and connects to that table's game server.
   /// </summary>
   public void Process_PlayNow()
   {
       long money = GlobalData.g_lTotAccount;


       GameTable table = SearchRoom(money);

       if (table == null)
       {
       		CreateRoom(money);
       } else {
			DataHelper.Instance().Overwrite(new TargetGameTable(table.wTableNo,0,TargetGameTable.eJoinType.ROOM_CONNECT_JOIN, 0));
           	GameServerList list = DataHelper.Instance().Find<GameServerList>();
            MS_GSInfo gsInfo = list.Find(table.bGSNo);
            string svr = String.Format("{0}.{1}.{2}.{3}", gsInfo.dwServerIp[0], gsInfo.dwServerIp[1], gsInfo.dwServerIp[2], gsInfo.dwServerIp[3]);
            NetworkManager.ConnectToGame(svr, gsInfo.wGSPort);
            AssignManager.Instance.iJoinState = (int)GlobalDefine.eJoinState.PLAY_NOW;
       }
   }

   /// <summary>
   /// Chooses the table option with the highest seed money the player can afford, where money must
   /// be at least seed × 2 × 100. For example, a seed of 50 needs 10000. It then sends one
   /// create-room request with auto-sit type 3. If no option qualifies, it only logs.
   /// </summary>
   void CreateRoom(long money)
   {       
       Debug.Log("CreateRoom(PlayNow) ");

       byte iRand = (byte)(UnityEngine.Random.Range(0, 1) == 0 ? 6 : 9);
       byte iBrand = (byte)(UnityEngine.Random.Range(0, 1) == 0 ? 0 : 1);

       TableOptions op = DataHelper.Instance().Find<TableOptions>();
       List<MS_TableOption> opTables = new List<MS_TableOption>();

       foreach (KeyValuePair<uint, MS_TableOption> iter in op.table)
       {
           opTables.Add(iter.Value);
       }

       // The sort is descending by seed money, so the first option that passes the check below is
       // the largest one the player can afford.
       opTables.Sort(Quick_Sort);

       foreach (MS_TableOption table in opTables)
       {
           if (money >= (table.n64SeedMoney * 2) * 100)
           {
               Debug.Log("CreateRoom(PlayNow) SeedMoney:" + table.n64SeedMoney);
               //테이블 없으면 테이블 생성
               NetworkManager.SendPacketToLobby(new LMCS_CreateRoomReq()
               {
                   HWord = FPPacket_LSMC.HPD_LM_CREATE_ROOM,
                   LWord = FPPacket_LSMC.LMCS_CREATEROOM_REQ_TAG,
                   create_room =
                    {
                        bMaxSeat = iRand,
                        bOptionType = iBrand,
                        bSINo = table.bSINo,
                        wTableOptionNo = table.wTableOptionNo
                    },
                   bAutoSitdownType = 3
               });
               return;
           }
       }
       Debug.Log("Error CreateRoom MS_TableOption");
       return;
   }
   /// <summary>
   /// Makes two passes over the tables, sorted by seed money from highest to lowest. The first pass
   /// takes tables that have players and a free seat; the second also accepts empty tables. Both
   /// need money strictly above big blind × 100, so with 5000 money a table with a big blind of 50
   /// is rejected. Returns null when nothing fits.
   /// </summary>
   GameTable SearchRoom(long money)
   {
       GameTableList tables = DataHelper.Instance().Find<GameTableList>();
       List<GameTable> tempTables = tables.GetTableList(new CmpTableSeedMoneyReverse());

       Debug.Log("PlayNow Start 1");
       // 사람이 있고 빈 자리가 있으면서 자낸돈이 충분한 방
       foreach (GameTable table in tempTables)
       {
           Debug.Log("table NO:" + table.wTableNo + " BB:" + table.BBlindMoney + " Seat:" + table.bSeatCount + "/" + table.bMaxSeat + " ");
           bool CheckTable = true;

           if (money <= (table.BBlindMoney * 100))
           {
               CheckTable = false;
           }
           // A table is rejected in the first pass when it is full or has nobody seated.
           if (table.bMaxSeat == table.bSeatCount || table.bSeatCount == 0)
           {
               CheckTable = false;
           }

           if (CheckTable)
           {
               Debug.Log("Join1 table No:" + table.wTableNo);
               return table;
           }
       }
       Debug.Log("PlayNow Start 2");
       // 빈 방을 포함해 자리가 있으면서 자낸돈이 충분한 방
       foreach (GameTable table in tempTables)
       {
           Debug.Log("table NO:" + table.wTableNo + " BB:" + table.BBlindMoney + " Seat:" + table.bSeatCount + "/" + table.bMaxSeat + " ");
           bool CheckTable = true;

           if (money <= (table.BBlindMoney * 100))
           {
               CheckTable = false;
           }
           if (table.bMaxSeat == table.bSeatCount)
           {
               CheckTable = false;
           }

           if (CheckTable)
           {
               Debug.Log("Join2 table No:" + table.wTableNo);
               return table;
           }
       }

       Debug.Log("PlayNow End");
       return null;
   }

   /// <summary>
   /// Comparer for List.Sort that returns 1 when the first option has less seed money, which puts
   /// larger seed money first.
   /// </summary>
   int Quick_Sort(MS_TableOption _table1, MS_TableOption _table2)
   {
       if (_table1.n64SeedMoney < _table2.n64SeedMoney)
           return 1;
       else if (_table1.n64SeedMoney == _table2.n64SeedMoney)
           return 0;
       else
           return -1;
   }

   /// <summary>
   /// Destroys the parent of the given object; a null argument is ignored.
   /// </summary>
   public void ClosePop(GameObject go)
   {
       if (go == null)
           return;
       Destroy(go.transform.parent.gameObject);
   }

    #region FacebookLogin

    /// <summary>
    /// Calls FB.Init only when the SDK is not yet initialized; if it already is, no callback runs
    /// here and N_GData's flag keeps whatever value it had.
    /// </summary>
    public void FacebookInit() {
        isFacebookStarted = false;
        
        Debug.Log("buttonFuntion 페이스북 초기화 시작");
		
		if(FB.IsInitialized) {
		} else {
			// Initialize the Facebook SDK
			FB.Init(onFacebookInitComplete, OnHideUnity);
		}
    }

    /// <summary>
    /// Sets the flag that StartFBLogin checks; the started guard makes this run once per
    /// FacebookInit.
    /// </summary>
    void onFacebookInitComplete() {
        if (isFacebookStarted)
            return;

        isFacebookStarted = true;

        N_GData.instance.isFacebookInited = true;
    }

    void OnHideUnity(bool isGameShown) {
        Debug.Log("Is game showing? " + isGameShown);
    }

    #region Facebook Login

    /// <summary>
    /// If the SDK is not ready, it starts init and returns without logging in, so the player has to
    /// try again. A logged-in, unexpired token is reused directly; otherwise the SDK login dialog
    /// is opened with LoginCallback. The web IP is refreshed on both of those paths.
    /// </summary>
    void StartFBLogin()
    {
		Debug.Log("ButtonFunction::StartFBLogin() GraphApiVersion - " + FB.GraphApiVersion );

        if (!N_GData.instance.isFacebookInited)
        {
            FacebookInit();
            return;
        }

		Debug.Log(string.Format("페이스북 로그인 여부 : {0}", FB.IsLoggedIn));
        if(AccessToken.CurrentAccessToken != null)
        {
			AndroidManager.Instance.NSLog(string.Format("ButtonFunction::StartFBLogin() : token : {0}", string.IsNullOrEmpty(AccessToken.CurrentAccessToken.TokenString) ? "empty" : "set"));
			AndroidManager.Instance.NSLog(string.Format("ButtonFunction::StartFBLogin() : token expired : {0} now : {1}",AccessToken.CurrentAccessToken.ExpirationTime,System.DateTime.Now));
			AndroidManager.Instance.NSLog(string.Format("ButtonFunction::StartFBLogin() : permissions : {0}", AccessToken.CurrentAccessToken.Permissions.ToCommaSeparateList()));
        }
        // Both sides are converted to UTC before comparing, so the local time zone does not change
        // the expiry check.
        if (FB.IsLoggedIn && AccessToken.CurrentAccessToken != null && DateTime.Now.ToUniversalTime() < AccessToken.CurrentAccessToken.ExpirationTime.ToUniversalTime())
        {			
            GlobalData.g_fbid = AccessToken.CurrentAccessToken.UserId;
            bool bEmail=false;
            bool bFriends=false;
            foreach (string perm in AccessToken.CurrentAccessToken.Permissions)
            {
                if(perm.Equals("email"))
                    bEmail = true;
                if(perm.Equals("user_friends"))
                    bFriends = true;
            }
            // A missing email or user_friends permission is reported with code 3, but the login
            // goes on.
            if(!bEmail || !bFriends)
            {
                AndroidManager.Instance.crashReport.Report(string.Empty,1,3,
                  string.Format("{{\"access_token\":\"{0}\",\"raw\":\"{1}\",\"permissions\":\"{2}\"}}",
                 DescribeToken(AccessToken.CurrentAccessToken),
                 "auto login", AccessToken.CurrentAccessToken.Permissions.ToCommaSeparateList()));
            }
			
			if(bFriends) {
				FB.API("me/friends?fields=id&limit=40", HttpMethod.GET, OnGetFriendCount, null);
			}
			if(bEmail == true)
			{
				// The email field is requested only when the email permission was granted.
				FB.API("me/?fields=id,name,first_name,last_name,link,gender,email,timezone,locale,birthday,token_for_business", HttpMethod.GET, mgasfblogin, null);
			}
			else
			{
				FB.API("me/?fields=id,name,first_name,last_name,link,gender,timezone,locale,birthday,token_for_business", HttpMethod.GET, mgasfblogin, null);	
			}
            
        }
        else
        {
            FB.LogInWithReadPermissions(new List<string>() {
                "email,user_friends"
            }, LoginCallback);
        }



		WebIpManager.Instance.SetWebIP();
    } 
	
	/// <summary>
	/// The count is the length of the returned data array, so with limit=40 on this single page it
	/// is at most 40. A failed call leaves the old count.
	/// </summary>
	void OnGetFriendCount(IGraphResult result) {
		if (string.IsNullOrEmpty(result.Error))
        {
            SimpleJSON.JSONNode node = SimpleJSON.JSONNode.Parse(result.RawResult);
			N_GData.instance.facebookFriendsCount = node["data"].Count;
        }
	}

    /// <summary>
    /// On a Graph error it reports code 4, shows a message based on the error type and subcode,
    /// queues a server request carrying the token or "null", removes the saved LoginType, and runs
    /// LoginFail. On success it builds the Facebook member request, connects, and sends a profile
    /// summary to the Android side.
    /// </summary>
    void mgasfblogin(IGraphResult result)
    {
        if (!string.IsNullOrEmpty(result.Error))
        {
            AndroidManager.Instance.crashReport.Report(string.Empty,1,4,
                string.Format("{{\"access_token\":\"{0}\",\"raw\":\"{1}\",\"error\":\"{2}\"}}",
                DescribeToken(AccessToken.CurrentAccessToken), result.RawResult,result.Error));
			SimpleJSON.JSONNode node = SimpleJSON.JSON.Parse(result.RawResult);
			Debug.Log(node["type"].Value);
        	string type = node["type"].Value;
        	string error_subcode = node["error_subcode"].Value;
			ShowLoginErrorMessage(type, error_subcode);
			AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create()
                 .SetController("/FacebookMemberAsyncExceptLogin")
                 .SkipHMACAuth()
                 .AddBodyParam("svc_type",GlobalDefine._svcType)
                 .AddBodyParam("client_ver", AndroidManager.Instance.GetBundleVersion())
                 .AddBodyParam("platform",ClientInfo.Instance.GetPlatform())
                 .AddBodyParam("facebook_token",AccessToken.CurrentAccessToken != null ? AccessToken.CurrentAccessToken.TokenString : "null"));

			if(PlayerPrefs.HasKey("LoginType"))
				PlayerPrefs.DeleteKey("LoginType");

            LoginFail();

            return;        
        }
		else
		{
			ClientInfo.Instance._nSiteKey = (byte)SITE_KEY.SITEKEY_FACEBOOK;
			SimpleJSON.JSONNode node = SimpleJSON.JSONNode.Parse(result.RawResult);
			DateTime dt = DateTime.Now;
  			// The local UTC offset in hours: +9:30 gives 9 + 30/60 = 9.5, and -3:30 gives -3.5;
  			// the int cast below truncates these to 9 and -3.
  			TimeSpan ts = dt - dt.ToUniversalTime();
			float tz = ts.Hours + (ts.Minutes / 60.0f);
			Debug.Log("" + result.RawResult);
            NetworkManager.instance.pckFacebookMember = new LMCS_M_FACEBOOKMEMBER_SET_REQ();
            NetworkManager.instance.pckFacebookMember.HWord = FPPacket_LSMC.HPD_MOBILE;
			NetworkManager.instance.pckFacebookMember.LWord = FPPacket_LSMC.LMCS_M_FACEBOOKMEMBER_SET_REQ_TAG;
			NetworkManager.instance.pckFacebookMember.dwReqIndex = 0;
            NetworkManager.instance.pckFacebookMember.dwPublicIP = N_GData.instance.dwPublicIP;
			if(node["id"] != null)
				NetworkManager.instance.pckFacebookMember.szLoginUniqueID = node["id"].Value;
			if(node["name"] != null)
			{
				// Names are cut to the packet's lengths: 64 characters for the full name and 32
				// for the first and last names.
				if(node["name"].Value.Length > 64)
					NetworkManager.instance.pckFacebookMember.szUser = node["name"].Value.Substring(0,64);
				else
					NetworkManager.instance.pckFacebookMember.szUser = node["name"].Value;
			}

			if(node["first_name"] != null)
			{
				if(node["first_name"].Value.Length > 32)
					NetworkManager.instance.pckFacebookMember.szFirstName = node["first_name"].Value.Substring(0,32);
				else
					NetworkManager.instance.pckFacebookMember.szFirstName = node["first_name"].Value;
			}
			
			if(node["last_name"] != null)
			{
				if(node["last_name"].Value.Length > 32)
					NetworkManager.instance.pckFacebookMember.szLastName = node["last_name"].Value.Substring(0,32);
				else
					NetworkManager.instance.pckFacebookMember.szLastName = node["last_name"].Value;
			}
			if(node["link"] != null)
				NetworkManager.instance.pckFacebookMember.szLink = node["link"].Value;
			if(node["gender"] != null)
				NetworkManager.instance.pckFacebookMember.szGender = node["gender"].Value;
			if(node["email"] != null)
				NetworkManager.instance.pckFacebookMember.szEmail = node["email"].Value;

            NetworkManager.instance.pckFacebookMember.nTimeZone = (int) tz;
			if(node["locale"] != null)
				NetworkManager.instance.pckFacebookMember.szLocale = node["locale"].Value;
            NetworkManager.instance.pckFacebookMember.cSVCType = (byte)GlobalDefine._svcType.ToCharArray()[0];
            NetworkManager.instance.pckFacebookMember.szClientVersion = AndroidManager.Instance.GetBundleVersion();
            NetworkManager.instance.pckFacebookMember.bPlatform = (byte)ClientInfo.Instance.GetPlatform();
			if(node["token_for_business"] != null)
				NetworkManager.instance.pckFacebookMember.szBusinessToken = node["token_for_business"].Value;
			NetworkManager.instance.pckFacebookMember.szPhoneUUID = AndroidManager.Instance.GetDeviceID();
			NetworkManager.instance.pckFacebookMember.szPhoneDID = AndroidManager.Instance.GetDeviceID2();
            if (NetworkManager.getNetworker(NetworkManager.SERVER_TYPE_LOBBY) != null && NetworkManager.getNetworker(NetworkManager.SERVER_TYPE_LOBBY).CONNECTED)
            {
                NetworkManager.instance.OnConnected(NetworkManager.SERVER_TYPE_LOBBY);
            }
            else
            {
                NetworkManager.ConnectToLobby();
            }

			// Each field is read in its own try block so that a missing or bad field becomes an
			// empty string; access_token is read without one, and "hometown" is filled from
			// locale.
			SimpleJSON.JSONClass newNode = new SimpleJSON.JSONClass();
			try {
				newNode["id"] = node["id"].Value;
			} catch(Exception ex ) {
				newNode["id"] = string.Empty;
				Debug.Log("userGraphResult id : " + ex.ToString());
			}
			try {
				newNode["name"] = node["name"].Value;
			} catch(Exception ex ) {
				newNode["name"] = string.Empty;
				Debug.Log("userGraphResult name : " + ex.ToString());
			}
			try {
				newNode["email"] = node["email"].Value;
			} catch(Exception ex ) {
				newNode["email"] = string.Empty;
				Debug.Log("userGraphResult email : " + ex.ToString());
			}
			try {
				newNode["gender"] = node["gender"].Value;
			} catch(Exception ex ) {
				newNode["gender"] = string.Empty;
				Debug.Log("userGraphResult gender : " + ex.ToString());
			}
			try {
				newNode["birthday"] = node["birthday"].Value;
			} catch(Exception ex ) {
				newNode["birthday"] = string.Empty;
				Debug.Log("userGraphResult birthday : " + ex.ToString());
			}
			newNode["access_token"] = AccessToken.CurrentAccessToken.TokenString;
			try {
				newNode["user_location"] = node["location"]["name"].Value;
			} catch(Exception ex ) {
				newNode["user_location"] = string.Empty;
				Debug.Log("userGraphResult location : " + ex.ToString());
			}
			try {
				newNode["hometown"] = node["locale"].Value;
			} catch(Exception ex ) {
				newNode["hometown"] = string.Empty;
				Debug.Log("userGraphResult locale : " + ex.ToString());
			}	

			PlayerPrefs.SetInt("isEventFBLogined", 1);
			
			newNode["loginType"] = "1"; //페이스북 로그인
			AndroidManager.Instance.sendFBDataToEvvinia(newNode.ToString());
		}
    }

   
    /// <summary>
    /// The result's RawResult is parsed before anything else. Error report codes: 3 for missing
    /// permissions with a valid token, 2 for cancellation, 1 for any other failure or SDK error;
    /// every failure ends in LoginFail.
    /// </summary>
    void LoginCallback(ILoginResult result)    
    {
		Debug.Log("LoginCallback1 => " +  result.RawResult);
		Debug.Log("LoginCallback2 => " +  result.Error);
		SimpleJSON.JSONNode node = SimpleJSON.JSON.Parse(result.RawResult);
		Debug.Log(node["error"].Value);

		if(string.IsNullOrEmpty(result.Error))
		{
			// Success also needs the SDK to report logged in and a non-empty token string.
			if (FB.IsLoggedIn && result.AccessToken!= null && !string.IsNullOrEmpty(result.AccessToken.TokenString) )
			{						
				GlobalData.g_fbid = result.AccessToken.UserId;
				bool bEmail=false;
				bool bFriends=false;
				foreach (string perm in result.AccessToken.Permissions)
				{
					if(perm.Equals("email"))
						bEmail = true;
					if(perm.Equals("user_friends"))
						bFriends = true;
				}
				AndroidManager.Instance.NSLog(string.Format("ButtonFunction::LoginCallback : token : {0}", string.IsNullOrEmpty(result.AccessToken.TokenString) ? "empty" : "set"));
				AndroidManager.Instance.NSLog(string.Format("ButtonFunction::LoginCallback : token expired : {0} now : {1}",result.AccessToken.ExpirationTime,System.DateTime.Now));
				AndroidManager.Instance.NSLog(string.Format("ButtonFunction::LoginCallback : permissions : {0}", result.AccessToken.Permissions.ToCommaSeparateList()));

				if(bFriends) {
					FB.API("me/friends?fields=id&limit=40", HttpMethod.GET, OnGetFriendCount, null);
				}
				
				if(bEmail)
				{
					FB.API("me/?fields=id,name,first_name,last_name,link,gender,email,timezone,locale,birthday,token_for_business", HttpMethod.GET, mgasfblogin, null);
				}
				else
				{
					FB.API("me/?fields=id,name,first_name,last_name,link,gender,timezone,locale,birthday,token_for_business", HttpMethod.GET, mgasfblogin, null);
				}
				if(!bFriends || !bEmail)
				{
					AndroidManager.Instance.crashReport.Report(string.Empty,1,
						3,
						string.Format("{{\"access_token\":\"{0}\",\"raw\":\"{1}\",\"permissions\":\"{2}\"}}",
						DescribeToken(result.AccessToken), result.RawResult, result.AccessToken.Permissions.ToCommaSeparateList()));
				}
			}
			else if (result.Cancelled)
			{
				if(PlayerPrefs.HasKey("LoginType"))
					PlayerPrefs.DeleteKey("LoginType");

				AndroidManager.Instance.crashReport.Report(string.Empty,1,
					2,
					string.Format("{{\"access_token\":\"{0}\",\"raw\":\"{1}\"}}",
					DescribeToken(result.AccessToken), result.RawResult));
				LoginFail();
			}
			else
			{
				if(PlayerPrefs.HasKey("LoginType"))
					PlayerPrefs.DeleteKey("LoginType");

				AndroidManager.Instance.crashReport.Report(string.Empty,1,
					1,
					string.Format("{{\"access_token\":\"\",\"raw\":\"{0}\"}}",
					result.RawResult));

				LoginFail();
			}
		}
		else
		{
			AndroidManager.Instance.crashReport.Report(string.Empty,1,
				1,
				string.Format("{{\"access_token\":\"\",\"raw\":\"{0}\"}}",
				result.Error));
			LoginFail();
		}
    }

    /// <summary>
    /// Describes a token only as "null", "empty" or "set", so the error reports never contain the
    /// token string.
    /// </summary>
    private static string DescribeToken(AccessToken token)
    {
        if (token == null)
            return "null";
        return string.IsNullOrEmpty(token.TokenString) ? "empty" : "set";
    }

    /// <summary>
    /// Logs out of Facebook, then shows the login buttons when LoginScene is still present or
    /// returns to the login page after a scene change, and finally clears any loading popup.
    /// </summary>
    void LoginFail()
    {
		// 페이스북 로그인 끝
		if(FB.IsLoggedIn)
		  	FB.LogOut();
		
		// 씬체인지가 안일어났을때
		if(_LoginScene)
		{
			_LoginScene.SendMessage("showLoginBts");
		}
		// 씬체인지가 일어났을때
		else
		{
			NetworkManager.instance.OnGotoLoginPage();
		}

		PopupManager.Instance.ClearLoading();
    }

    #endregion

    #endregion

    /// <summary>
    /// The object must have a UICheckButtons component. Its check state is inverted, then the open
    /// scene receives "ResetRoom" so its room list follows the filter.
    /// </summary>
    void CheckButtons(GameObject go)
    {
        if (go.GetComponent<UICheckButtons>().Check)
            go.GetComponent<UICheckButtons>().Check = false;
        else
            go.GetComponent<UICheckButtons>().Check = true;

        SceneManager.Instance.goOpenScene.SendMessage("ResetRoom");
    }

    /// <summary>
    /// Changes the width by 10 every 0.01 s, and each step starts a new coroutine. Growing stops
    /// after the width passes 1150 (1150 becomes 1160), and shrinking stops at 80. Going from 80 to
    /// 1160 takes 108 steps. Once a limit is reached, the direction flag flips.
    /// </summary>
    IEnumerator OnEmoticon()
    {
        yield return new WaitForSeconds(0.01f);
        if (_spriteEmoticon.width <= 1150 && !bEmoticon)
        {
            _spriteEmoticon.width += 10;
            StartCoroutine("OnEmoticon");
        }
        else if (_spriteEmoticon.width > 80 && bEmoticon)
        {
            _spriteEmoticon.width -= 10;
            StartCoroutine("OnEmoticon");
        }
        else if (bEmoticon == true)
        {

            bEmoticon = false;
        }
        else if (bEmoticon == false)
        {
            bEmoticon = true;
        }
    }


    #region server connected


	
    /// <summary>
    /// Sends each packet to the matching OnResponse by its runtime type; other packet types are
    /// only logged.
    /// </summary>
    private void OnPacket( System.Object pck )
    {
        Debug.Log("LoginScene:OnPacket : " + pck.ToString());

        if (pck is LMSC_M_INITIALIZE_INFO) {
            OnResponse(pck as LMSC_M_INITIALIZE_INFO);
        } else if (pck is LMSC_M_FACEBOOKMEMBER_SET_RES) {
            OnResponse(pck as LMSC_M_FACEBOOKMEMBER_SET_RES);
        } else if (pck is LMSC_M_GUESTMEMBER_RES) {
            OnResponse(pck as LMSC_M_GUESTMEMBER_RES);
        }
    }

    /// <summary>
    /// Stores the new lobby port; the error reports below include it.
    /// </summary>
    void OnResponse(LMSC_M_INITIALIZE_INFO packet) {
        N_GData.instance.lobbyPort = packet.wNewPort;
    }

    /// <summary>
    /// Clears the stored request. On result 0 it saves the user id and login token, parses
    /// GlobalData.g_fbid as a long (it must be numeric), calls OnConnected again and sets the
    /// Facebook login type. Any other result shows a popup that leads to OnBlockByServer and is
    /// reported under code 51.
    /// </summary>
    void OnResponse(LMSC_M_FACEBOOKMEMBER_SET_RES packet) {		
        NetworkManager.instance.pckFacebookMember = null;
        if (packet.nResult == 0) {			
            DataHelper.Instance().Overwrite(new UserID(packet.szUserID, packet.szLoginToken, long.Parse(GlobalData.g_fbid)));

            GlobalData.g_strLoginToken = packet.szLoginToken;
            GlobalData.g_UserID = packet.szUserID;

            NetworkManager.instance.OnConnected(NetworkManager.SERVER_TYPE_LOBBY);
            N_GData.instance.LoginType = (int) eLoginType.FACEBOOK;
        } else {
			// 밴됐을 경우는 따로 처리해준다.
			if(packet.nResult == 21)
			{
				PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_GAME_BLCOK_MSG, OnBlockByServer,false);
			}
            else
            {
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_LOGIN_INVALID + " (" + packet.nResult + ")", OnBlockByServer, false);
            }
            AndroidManager.Instance.crashReport.Report(string.Empty, 8,51, 
                   "{\"result\":\"" + packet.nResult + "\", \"server\":\"" + 
                   N_GData.instance.getFastestServerIP(N_GData.instance.originLobbyIP) + 
                   "\",\"port\":\"" + N_GData.instance.lobbyPort + "\"}");
        }
    }

    /// <summary>
    /// Clears the stored request. On success it saves the id and token, remembers the id and
    /// deletes any saved "pw". Results 21, 25 and 26 have their own messages, other codes are shown
    /// with their number, and all failures are reported under code 52 and lead to OnBlockByServer.
    /// </summary>
    void OnResponse(LMSC_M_GUESTMEMBER_RES packet) {
        NetworkManager.instance.pckGuestMember = null;
        if (packet.nResult == 0)
        {
            DataHelper.Instance().Overwrite(new UserID(packet.szUserID, packet.szLoginToken,0));

            GlobalData.g_strLoginToken = packet.szLoginToken;
            GlobalData.g_UserID = packet.szUserID;

            NetworkManager.instance.OnConnected(NetworkManager.SERVER_TYPE_LOBBY);
            PlayerPrefs.SetString("id", packet.szUserID);
            PlayerPrefs.DeleteKey("pw");
        }
        else
        {
			if(packet.nResult == 21)
			{
				PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_GAME_BLCOK_MSG, OnBlockByServer,false);
			}
			else if (packet.nResult == 25) {
				PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_GUEST_ACCOUNT_CREATE_LIMIT, OnBlockByServer, false);
			}
			else if (packet.nResult == 26) {
				PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_LOGIN_IP_PILED, OnBlockByServer, false);
			}
            else
            {
                PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_LOGIN_INVALID + " (" + packet.nResult + ")", OnBlockByServer, false);
            }
            AndroidManager.Instance.crashReport.Report(string.Empty, 8, 52,
                   "{\"result\":\"" + packet.nResult + "\", \"server\":\"" +
                   N_GData.instance.getFastestServerIP(N_GData.instance.originLobbyIP) +
                   "\",\"port\":\"" + N_GData.instance.lobbyPort + "\"}");
        }
    }

    #endregion
	
	/// <summary>
	/// Turns a Graph error type (plus a subcode for OAuthException) into a message; for example,
	/// type "4" gives STRING_FACEBOOK_ERROR + "4". Unmatched types, and OAuthException with any
	/// other subcode, leave the message empty, but the box is still shown.
	/// </summary>
	private void ShowLoginErrorMessage(string _strErrorType, string _strErrorSubCode)
	{
		string strErrMsg = string.Empty;

		if(_strErrorType == "OAuthException")
		{
			if(_strErrorSubCode == "458" ||		// 로그인 단말기 & 앱 없음. 앱 최초 로그인 시
			   _strErrorSubCode == "460" || 	// 비밀번호 변경
			   _strErrorSubCode == "463" ||		// 장기간 미사용
			   _strErrorSubCode == "467")		// 교차 보안 위배
			{
				strErrMsg = StringPack.STRING_INVALID_FACEBOOK_TOKEN;
			}
		}
		else if(_strErrorType == "1" ||		// 잘못된 요청
				_strErrorType == "1609005") // 앱 리뷰 미완료
		{
			strErrMsg = StringPack.STRING_INVALID_FACEBOOK_TOKEN + _strErrorType;
		}
		else if(_strErrorType == "2" ||		// 서버 에러
				_strErrorType == "4" ||		// 사용량 제한 도달
				_strErrorType == "17" ||	// 사용량 제한 도달(사용자 단위)
				_strErrorType == "341")		// 일일 게시 한도 도달
		{
			strErrMsg = StringPack.STRING_FACEBOOK_ERROR + _strErrorType;
		}
		else if(_strErrorType == "10")		// 사용 권한 부족
		{
			strErrMsg = StringPack.STRING_OVERLAPPING_FACEBOOK_ERROR;
		}
		else if(_strErrorType == "506" ||	// 게시물 중복 게시
				_strErrorType == "459" ||	// 사용자 체크 포인트 오류
				_strErrorType == "464")		// 유효하지 않은 요청 (두번째 반입 시)
		{
			strErrMsg = StringPack.STRING_INFO_FACEBOOK_ERROR + _strErrorType;
		}

		AndroidManager.Instance.ShowMessageBox(
			MESSAGE_BOX_TYPE.MB_OK,
			strErrMsg,
			null,
			"",
			"",
			"",
			0
			);
	}

	/// <summary>
	/// Orders tables by their option's seed money from high to low; SearchRoom uses it so
	/// higher-stake tables are tried first.
	/// </summary>
	private class CmpTableSeedMoneyReverse : IComparer<GameTable>
	{
		public int Compare(GameTable lhs, GameTable rhs)
		{
			if (lhs.option.n64SeedMoney < rhs.option.n64SeedMoney)
				return 1;
			if (lhs.option.n64SeedMoney > rhs.option.n64SeedMoney)
				return -1;
			return 0;
		}
	}
}
