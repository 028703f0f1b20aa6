/*
 * Manages two socket connections as a single component that survives scene loads: slot 0 talks to
 * the lobby server and slot 1 to the game server. It turns their traffic into scene changes,
 * popups and packets for the open scene. Start creates both Networker objects and registers this
 * component as their SocketReceiver, and Update runs ping checks on whichever are connected.
 * PopPacket takes one packet per connection per call, lets LoginPacketProcess handle login,
 * handshake, notice and system-error packets, and forwards the rest to the open scene by
 * SendMessage. OnConnected sends the first request for a fresh socket, and OnDisconnected chooses
 * between a delayed reconnect coroutine, an error popup that leads back to the login page, or a
 * quiet stop. Retry state lives on each Networker as CONNECTING_REQ_COUNT and is shared by
 * ConnectToServer, OnDisconnected and ChangeNetworkState.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Collections;
using syviTia;
using System;
using System.Timers;

public class NetworkManager : MonoBehaviour, SocketReceiver
{
	/// <summary>
	/// Slot indices into _networker: 0 is the lobby connection and 1 the game connection.
	/// MAX_NETWORKER is the array length, and every id guard in this class rejects values at or
	/// above it.
	/// </summary>
	public const Byte SERVER_TYPE_LOBBY = 0;
	public const Byte SERVER_TYPE_GAME = 1;
	public const Byte MAX_NETWORKER = 2;
	
	/// <summary>
	/// Negative status codes returned by SendPacket, ConnectToServer and DisconnectToServer. A
	/// return of 0, or the Networker's own result, means the call went ahead.
	/// </summary>
	public  const int ER_NETWORK_NULL = -1001;
	public const int ER_NETWORK_ID = -1002;
	public const int ER_ALREADY_CONNECTING = -1003;
	public const int ER_ALREADY_DISCONNECTED = -1004;
	
	/// <summary>
	/// Host names and port that can be edited in the Inspector. At run time ConnectToLobby,
	/// ConnectToGame and OnConnected overwrite _svr_ip and _svr_port with the address actually
	/// used, and ChangeServer switches _svr_ip between _live_ip and _test_ip.
	/// </summary>
	[SerializeField] public string _svr_ip = "dev.example";	//dev
	[SerializeField] public string _live_ip = "live.example";
	[SerializeField] public string _edmund_ip;
	[SerializeField] public string _test_ip = "dev.example";	//dev
	[SerializeField] public string _heris_ip = "host-a.example";	//dev
	[SerializeField] public string _jay_ip = "host-b.example";	//dev
	[SerializeField] public string _brenden_ip = "host-c.example";	//dev
	[SerializeField] public int _svr_port = 8202;

	/// <summary>
	/// OnConnected sets its type to 500 each time the lobby connection comes up.
	/// </summary>
	public AntennaManager _antennaMng = new AntennaManager();

	/// <summary>
	/// PopPacket does nothing while this is null. OnDisconnected also sends
	/// OnGameServerDisConnected to this object for game-connection drops when the game type allows
	/// it.
	/// </summary>
	public GameObject _CurrentSceneHandler;
	public eLoginState eLogin;
	public UILabel labelIp;
	/// <summary>
	/// Set by tryConnectToNowScene (false) or tryConnectToNowGame (caller's value) before a
	/// reconnect. Cleared again when the game server answers with MPSC_CONNECT_RES.
	/// </summary>
	public bool isReDrawScene;
	/// <summary>
	/// Prepared lobby login requests. OnConnected sends one of them only when no token login
	/// applies, checking the token first, then Facebook, then guest. OnDisconnected's fatal branch
	/// and OnGotoLoginPage both drop them.
	/// </summary>
	public LMCS_M_FACEBOOKMEMBER_SET_REQ pckFacebookMember;
	public LMCS_M_GUESTMEMBER_REQ pckGuestMember;
	/// <summary>
	/// Filled in Start. Until then every entry is null, and getNetworker returns null.
	/// </summary>
	protected Networker[] _networker = new Networker[MAX_NETWORKER];

	/// <summary>
	/// Holds the id most recently passed to OnConnected.
	/// </summary>
	protected int _iConnectId = -1;
	
	protected static NetworkManager _instance = null;

	public delegate void NETCONNECT_CALLBACK();

	/// <summary>
	/// Finds an existing NetworkManager in the scene, or builds a new GameObject carrying one.
	/// Comparing with false uses Unity's object-to-bool conversion, so a destroyed component also
	/// counts as missing. Only a manager created here is passed to DontDestroyOnLoad.
	/// </summary>
	public static NetworkManager instance
	{
		get
		{
			if (_instance == false)
			{					
				_instance = FindObjectOfType(typeof(NetworkManager)) as NetworkManager;

				if (_instance == false)
				{
					GameObject networkManager = new GameObject();
					networkManager.name = "NetworkManager";

					_instance = networkManager.AddComponent(typeof(NetworkManager)) as NetworkManager;

					DontDestroyOnLoad(_instance);
				}
			}
			return _instance;
		}
	}

	public GameObject CurrentSceneHandler
	{
		set { _CurrentSceneHandler = value; }
	}

	/// <summary>
	/// Returns null for ids at or above MAX_NETWORKER and for slots not yet built by Start. Callers
	/// must pass a non-negative id.
	/// </summary>
	public static Networker getNetworker(int id)
	{
		if (MAX_NETWORKER <= id) return null;
		return instance._networker[id];
	}

	// Use this for initialization
	void Start()
	{
		// Each Networker gets its slot index, so it knows which connection it is. It also gets
		// this component as socket_receiver, so it can report back through the SocketReceiver
		// interface this class implements.
		for( int i=0; i<MAX_NETWORKER; ++i )
		{
			_networker[i]=new Networker();
			_networker[i].Initialize( i );
			_networker[i].socket_receiver = this;
		}
	}

	/// <summary>
	/// Both disconnects pass requestDisconnect true. OnDisconnected then treats the drop as
	/// intended and starts no reconnect. OnGotoLoginPage reuses this method to close both
	/// connections.
	/// </summary>
	public void OnDestroy()
	{
		DisconnectFromLobby();

		DisconnectFromGame();
	}

	public void OnApplicationQuit()
	{
		Debug.Log("OnApplicationQuit()!");

		// The saved value is 1 for a guest and 2 otherwise, the same encoding ApplicationPause
		// writes on resume. Quitting from the Login scene clears the key instead.
		if(SceneManager.Instance!=null) {
			if(SceneManager.Instance._eSceneState!=SceneManager.eScene.Login) {
				PlayerPrefs.SetInt("LoginType", (LobbyManager.Instance.bGuest)?1:2);
			}
			else {
				PlayerPrefs.DeleteKey("LoginType");
			}
		}
	}

	// Update is called once per frame
	void Update()
	{
		float	fDeltaTime = Time.deltaTime;
		
		// Only connected slots get a ping update, and each receives the frame's delta time.
		for(int i=0; i<MAX_NETWORKER; ++i)
		{
			if(_networker[i] == null || _networker[i].CONNECTED == false)
				continue;
			
			_networker[i].UpdatePingCheck(fDeltaTime);
		}
	}

	/// <summary>
	/// Takes at most one packet per connection per call, lobby first, then game. When the queue is
	/// empty and the Networker has raised DISCONNECTED, that is how a dropped socket reaches
	/// OnDisconnected. OnDisconnected resets the flag, so each drop is handled once.
	/// </summary>
	public void PopPacket()
	{
        if(_CurrentSceneHandler != null)
        {
            for( int id=0; id<MAX_NETWORKER; ++id )
            {
                if(_networker[id] == null) continue;

                PacketObject po = _networker[id].PopPacket();

                if(po == null)
                {
                    if(_networker[id].DISCONNECTED == true)
                    {
                        OnDisconnected(id);
                    }

                    continue;
                }

                // Packets the factory cannot build come back as null and are dropped without any
                // handling.
                HS_PK_HEADER pck = FPFactory.CreatePacket(po);


                if(pck != null)
                {
                    // When LoginPacketProcess returns true the packet is finished. Otherwise the
                    // type chain below runs. The tournament branches only match outside the
                    // CasinoLobby scene. Inside it, those packets fall through to the final else
                    // and reach the open scene's OnPacket.
                    if(LoginPacketProcess(id, pck) == false)
                    {
						// 상품  주문  응답
						if(pck is MPSC_STORE_OPEN_RES) {
							// A store-open reply immediately starts the in-app purchase of
							// whatever item AndroidManager currently holds as buyItem.
							AndroidManager.Instance.InAppBuy(AndroidManager.Instance.buyItem);
						}
						else if(pck is MPSC_STATUS_INFO) {
							// The status packet is only logged. Nothing else happens with it.
							Debug.Log("PopPacket : MPSC_STATUS_INFO ");
							MPSC_STATUS_INFO statusInfo = (MPSC_STATUS_INFO)pck;
						}
						else if(pck is MPSC_SL_TOUR_STATE && SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby){
							MPSC_SL_TOUR_STATE tPck = pck as MPSC_SL_TOUR_STATE;
							Debug.Log("MPSC_SL_TOUR_STATE " + tPck.tour_state.bState);
							// On opens the tournament info popup for that tournament number.
							// Delete, Crash, Result and Off all pass the whole packet to the
							// popup, if one is open. Any other state is ignored.
							if(tPck.tour_state.bState == MS_TOUR_STATE.STATE.On) {
  								Debug.Log("tourna tPck.nTournamentNo " + tPck.nTournamentNo);								
								CPopupManager.Instance.showTournamentInfo(tPck.nTournamentNo);
							}
							else if(tPck.tour_state.bState == MS_TOUR_STATE.STATE.Delete || tPck.tour_state.bState == MS_TOUR_STATE.STATE.Crash) {
								if(CPopupManager.Instance.tournamentInfoPop != null)
									CPopupManager.Instance.tournamentInfoPop.setTournaState(tPck);
							}
							else if(tPck.tour_state.bState == MS_TOUR_STATE.STATE.Result) {
								if(CPopupManager.Instance.tournamentInfoPop != null)
									CPopupManager.Instance.tournamentInfoPop.setTournaState(tPck);
							}
							else if(tPck.tour_state.bState == MS_TOUR_STATE.STATE.Off) {
								if(CPopupManager.Instance.tournamentInfoPop != null)
									CPopupManager.Instance.tournamentInfoPop.setTournaState(tPck);
							}
							
						}
						else if(pck is MPSC_SL_TOUR_REPORT && SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby){
							MPSC_SL_TOUR_REPORT tourinfo = pck as MPSC_SL_TOUR_REPORT;
							if(CPopupManager.Instance.tournamentInfoPop != null)
								CPopupManager.Instance.tournamentInfoPop.OnResponse(pck as MPSC_SL_TOUR_REPORT);
							
						}
						else if(pck is MPSC_SL_TOUR_INFO && SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby){
							MPSC_SL_TOUR_INFO tourinfo = pck as MPSC_SL_TOUR_INFO;
							// Updates the open info popup, if any, and always updates
							// N_TournamentListPop's list data.
							if(CPopupManager.Instance.tournamentInfoPop != null)
								CPopupManager.Instance.tournamentInfoPop.setTournaInfo(tourinfo.tour_info);		
							//전체 토너먼트 리스트 팝업 리스트 정보갱신
							N_TournamentListPop.setTournaInfo(tourinfo.tour_info);		
						}
						else if(pck is MPSC_SL_TOUR_THUMBNAIL && SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby){
							MPSC_SL_TOUR_THUMBNAIL tourRankNPlayerCount = pck as MPSC_SL_TOUR_THUMBNAIL;
							Debug.Log("MPSC_SL_TOUR_THUMBNAIL " + tourRankNPlayerCount.nUserRanking + " " + tourRankNPlayerCount.nPlyaerCount);
							if(CPopupManager.Instance.tournamentInfoPop != null)
								CPopupManager.Instance.tournamentInfoPop.OnResponse(tourRankNPlayerCount);
						}
						else if(pck is MPSC_SL_TOUR_RESULT && SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby){
							Debug.Log("onPacket MPSC_SL_TOUR_RESULT ");
							CPopupManager.Instance.showTournaResult( pck as MPSC_SL_TOUR_RESULT );							
						}
                        else {
							// Packets listed in IsQuickPacket go to OnQuickPacket and all others
							// to OnPacket. SendMessage with default options logs an error when the
							// open scene object has no method of that name.
							if(IsQuickPacket(pck)) {
								SceneManager.Instance.goOpenScene.SendMessage("OnQuickPacket", pck);	
							}
							else {
								SceneManager.Instance.goOpenScene.SendMessage("OnPacket", pck);
							}
							// Runs after every packet forwarded to the scene, so a pending
							// tournament selection produces its start-time toast here.
							checkTournaStartTime();
						}
                    }
                }
            }
        }
	}

	/// <summary>
	/// Checks the runtime type against a fixed list of eight packet types.
	/// </summary>
	private bool IsQuickPacket(object pck) {
		if(pck is MPSC_SEAT_DOWN3 		|| 
		   pck is MPSC_BUYIN_INFO			|| 
		   pck is MPBT_MSG 				|| 
		   pck is MPSC_CONNECT_CLOSE_INFO || 
		   pck is MPSC_SL63_POINT_INFO 	|| 
		   pck is MPSC_SL63_POINT_TIME 	|| 
		   pck is MPSC_SL63_POINT_PAYMENT	||
		   pck is MPSC_CONNECT_CLOSE_RES ) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns true when the packet is fully handled, so PopPacket passes it on no further.
	/// Handling specific to a connection runs first (0 lobby, 1 game), then a shared chain for
	/// both. The API key, system error, blind list, game-server info and blind info branches act
	/// but leave result false. PopPacket then still runs its own chain and forwards those packets
	/// to the open scene.
	/// </summary>
	private bool LoginPacketProcess(int id, object pck)
	{
		bool result = false;

		string errMessage = string.Empty;
		
		if(id == 0)
		{
			if(pck is MPSC_SecretNumRes)
			{					
				MPSC_SecretNumRes packet = pck as MPSC_SecretNumRes;

				// Passes the server's secret number to the lobby Networker. Slot 1 does the same
				// for the game connection below.
				_networker[id].OnSecretNumRes(packet.dwSecretNum);

				result = true;
			}
			else if( pck is LMSC_LOGIN_BY_TOKEN_RES2 || pck is LMSC_LOGIN_RES2)
			{					
				// Both reply types are read through LMSC_LOGIN_RES2, so this relies on the token
				// reply being an LMSC_LOGIN_RES2. With any other type, the as-cast yields null.
				LMSC_LOGIN_RES2 packet = pck as LMSC_LOGIN_RES2;

				Debug.Log("OnResLMSC_LoginRes2 ErrorCode:" + packet.bErrorCode);

				// Picks the error text. ER_NO leaves it empty. Codes without their own case use
				// the DB error string, and their name is logged.
				switch((LMSC_LOGIN_RES2.Code)packet.bErrorCode)
				{
				case LMSC_LOGIN_RES2.Code.ER_NO://로그인 성공
					break;
				case LMSC_LOGIN_RES2.Code.ER_NO_ID://ID가 존재하지 않습니다.
					// A reply saying the account does not exist also deletes the stored "id"
					// preference.
					PlayerPrefs.DeleteKey("id");
					errMessage = StringPack.STRING_LOGIN_NO_ID;
					break;
				case LMSC_LOGIN_RES2.Code.ER_ALREADY_CALL://이미 로그인 요청함.
					errMessage = StringPack.STRING_LOGIN_ERROR_ALREADY;
					break;
				case LMSC_LOGIN_RES2.Code.ER_PASSushort:
					errMessage = StringPack.STRING_LOGIN_DB_ERROR;
					break;
				case LMSC_LOGIN_RES2.Code.ER_LOGIN_CALL_COUNT://비정상적인 로그인 시도
					errMessage = StringPack.STRING_LOGIN_CALL_COUNT;
					break;
				case LMSC_LOGIN_RES2.Code.ER_LEAVE:
					errMessage = StringPack.STRING_LOGIN_LEAVE;
					break;
				case LMSC_LOGIN_RES2.Code.ER_ALREADY_LOGINED:
					errMessage = StringPack.STRING_LOGIN_LOGINED;
					break;
				case LMSC_LOGIN_RES2.Code.ER_DB_ERROR:
					errMessage = StringPack.STRING_LOGIN_DB_ERROR;
					break;
				case LMSC_LOGIN_RES2.Code.ER_VERSION_ERROR:
					errMessage = StringPack.STRING_LOGIN_VERSION;
					break;
				case LMSC_LOGIN_RES2.Code.ER_ISOLATION:
					errMessage = StringPack.STRING_SYS_BLOCKED_USER;
					break;
				default:
					errMessage = StringPack.STRING_LOGIN_DB_ERROR;
					Debug.Log(((LMSC_LOGIN_RES2.Code)packet.bErrorCode));
					break;
				}

				// For a token-login failure, only ER_ALREADY_LOGINED tears down. A plain-login
				// failure tears down for every code. Teardown clears loading, marks the game slot
				// RECV_DISCONNECT, closes the lobby, deletes the saved login type, and shows a box
				// whose OK runs OnGotoLoginPage on this object by name.
				if(packet.bErrorCode != (byte)LMSC_LOGIN_RES2.Code.ER_NO)
				{
					if(pck is LMSC_LOGIN_BY_TOKEN_RES2) {
						if(packet.bErrorCode == (byte)LMSC_LOGIN_RES2.Code.ER_ALREADY_LOGINED) {
							CPopupManager.Instance.ClearLoading();
							ChangeNetworkState(1, EM_NETWORK.RECV_DISCONNECT);
							DisconnectFromLobby();
							PlayerPrefs.DeleteKey("LoginType");
							AndroidManager.Instance.ShowMessageBox (MESSAGE_BOX_TYPE.MB_OK, errMessage, gameObject, "OnGotoLoginPage", string.Empty, string.Empty, 0);							
						}
					}
					else {
						CPopupManager.Instance.ClearLoading();
						ChangeNetworkState(1, EM_NETWORK.RECV_DISCONNECT);
						DisconnectFromLobby();
						PlayerPrefs.DeleteKey("LoginType");
						AndroidManager.Instance.ShowMessageBox (MESSAGE_BOX_TYPE.MB_OK, errMessage, gameObject, "OnGotoLoginPage", string.Empty, string.Empty,0);
					}
					// Every failed reply, token or not, ends here with a crash report. It holds
					// the error code, the fastest lobby address and the port, formatted as a JSON
					// string.
					AndroidManager.Instance.crashReport.Report(string.Empty, 8, 53, "{\"result\":\"" + packet.bErrorCode + "\", \"server\":\"" + N_GData.instance.getFastestServerIP(N_GData.instance.originLobbyIP) + "\",\"port\":\"" + N_GData.instance.lobbyPort.ToString() +"\"}");
				}
				else
				{				
					// 로그인 성공
					ChangeNetworkState(0, EM_NETWORK.CONNECTED);
					// On success, ChangeNetworkState(0, CONNECTED) just above resets the lobby
					// retry count to 0 and clears loading before any user data is stored.
					Debug.Log("packet.login_info Token received, usn " + packet.login_info.nUserNo);

					Debug.Log(" usn " + packet.login_info.nUserNo);
					// Both ad counters on N_GData are reset on every successful login, to 0 and
					// -1.
					N_GData.instance.adVungle = 0;
					N_GData.instance.AdmobFreeEvent = -1;
					Debug.Log("usn Set in adVungle init : [" + N_GData.instance.adVungle + "] // AdmobFreeEvent Value : [" + N_GData.instance.AdmobFreeEvent + "]");
					
					// The reported totals are replaced before storing. Total account becomes the
					// sum of the two GlobalData totals held before this call, and play money
					// becomes 0. For example, 1000 + 250 stores 1250.
					packet.login_info.n64TotalAccount = GlobalData.userTotalAccount + GlobalData.userTotalPlayingAccount;
					packet.login_info.n64TotalPlayMoney = 0;
					GlobalData.SetUserInfo(packet.login_info);
					
					// The stored user number is what OnConnected later reads back with
					// Find<UserNo> to fill the game-server connect request.
					DataHelper.Instance().Overwrite<UserNo>(new UserNo(packet.login_info.nUserNo));

					// If the lobby scene is already showing (a reconnect), it is refreshed and its
					// CasinoLobby is sent Reconnected. Otherwise the lobby scene is loaded.
					if(SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby) {
						SceneManager.Instance.setScenePro(SceneManager.eScene.CasinoLobby);
						GameObject.FindObjectOfType<CasinoLobby>().SendMessage("Reconnected");
					}
					else {
						SceneManager.Instance.SetScene(SceneManager.eScene.CasinoLobby);
					}
					if(packet is LMSC_LOGIN_RES2) {    // 토큰 로그인이 아닐경우에만 실행함.
						// Started by name, so OnGotoLoginPage can stop it with StopCoroutine using
						// the same string.
						StartCoroutine("CheckQuestLogin");
					}
				}
				// Success and failure both count as handled, so login replies never reach the open
				// scene.
				result = true;
			}
			else if(pck is LMSC_APIKEY_INFO ) {
				LMSC_APIKEY_INFO key = pck as LMSC_APIKEY_INFO;
				Debug.Log("Get Service From Server : " + key.szKey);
				// Hands the key to the service client. result stays false, so PopPacket also
				// forwards this packet to the open scene.
				AndroidManager.Instance.mgasclient.SetServiceKey(key.szKey);
			}
		}
		else if(id == 1) 
		{
			System.Type packetType = pck.GetType();
			
			if(pck is MPSC_SecretNumRes)
			{					
				MPSC_SecretNumRes packet = pck as MPSC_SecretNumRes;
				
				_networker[id].OnSecretNumRes(packet.dwSecretNum);

				result = true;
			}
			else if(pck is MPSC_CONNECT_RES)
			{					
				// The game server has accepted the connection. Level data goes to the top UI, and
				// the lobby connection is closed on purpose so it will not reconnect. The game
				// slot is marked CONNECTED, which resets its retry count, and the quest list is
				// sent to the game server.
				MPSC_CONNECT_RES packet = pck as MPSC_CONNECT_RES;

				Debug.Log("MPSC_ConnectRes " + packet.nUserNo);

				AssignManager.Instance.gameLVTopUI.gameLv = packet.bGLevel;
				AssignManager.Instance.gameLVTopUI.gamePoint = packet.n64GLevelPoint;

				DisconnectFromLobby();

				ChangeNetworkState(1, EM_NETWORK.CONNECTED);

				QuestManager.Instance.SendQuestListToGameServer(true);
				
				// Each known game type sets the title text and loads its scene. An unknown type
				// disconnects from the game, and the title text keeps whatever value it had.
				switch(LobbyManager.Instance.bGameType)
				{
					case 51:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.STRING_GAMENAME_BACCARAT;
						SceneManager.Instance.SetScene(SceneManager.eScene.BCGame);
						break;
					case 1:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.STRING_GAMENAME_HOLDEM;
						SceneManager.Instance.SetScene(SceneManager.eScene.HGame);
						break;
					case 2:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.STRING_GAMENAME_QUICKHOLDEM;
						SceneManager.Instance.SetScene(SceneManager.eScene.HGame);
						break;
					case 52:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.STRING_GAMENAME_HEROSLOT;
						SceneManager.Instance.SetScene(SceneManager.eScene.SLGame);
						break;
					case 62:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.STRING_GAMENAME_CLASSICSLOT;
						SceneManager.Instance.SetScene(SceneManager.eScene.ClassicSlot);
						break;
					case 63:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.STRING_GAMENAME_VEGASSLOT;
						SceneManager.Instance.SetScene(SceneManager.eScene.SocialSlot);
						break;
					case 11://시크보
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.STRING_GAMENAME_SICBO;
						SceneManager.Instance.SetScene(SceneManager.eScene.Sicbo);
						break;
						// 팡슬롯
					case 64:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.STRING_GAMENAME_PANGSLOT;
						SceneManager.Instance.SetScene(SceneManager.eScene.pangSlot);
						break;
						// 이퀄라이져
					case 65:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.STRING_GAMENAME_EQSLOT;
						SceneManager.Instance.SetScene(SceneManager.eScene.eqSlot);
						break;
						// 해적
					case 66:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.STRING_GAMENAME_PIRATESLOT;
						SceneManager.Instance.SetScene(SceneManager.eScene.pirateSlot);
						break;
					case 67:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.STRING_GAMENAME_WILDWESTERNSLOT;
						SceneManager.Instance.SetScene(SceneManager.eScene.wwSlot);
						break;
						// 갤럭시(sl68)
					case 68:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.GetGameName(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL68);
						SceneManager.Instance.SetScene(SceneManager.eScene.galaxySlot);
						break;

						// 캔디브레이크(sl69)
					case 69:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.STRING_GAMENAME_CANDYBREAKSLOT;
						SceneManager.Instance.SetScene(SceneManager.eScene.CandyBreakSlot);
						break;
						
						// 할로윈 트릭앤 트릿(sl70)
					case 70:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.STRING_GAMENAME_TRICKORTREATSLOT;
						SceneManager.Instance.SetScene(SceneManager.eScene.TrickOrTreatSlot);
						break;
						
						// 뷰티 앤 비스트(sl71)
					case 71:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.STRING_GAMENAME_BEAUTYANDBEASTSLOT;
						SceneManager.Instance.SetScene(SceneManager.eScene.BeautyAndBeastSlot);
						break;
						
						// 인카 트레져(sl72)
					case 72:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.STRING_GAMENAME_TREASUREOFMAYASLOT;
						SceneManager.Instance.SetScene(SceneManager.eScene.TreasureOfMayaSlot);
						break;
					// 드리밍 프리지(sl73)
					case 73:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.STRING_GAMENAME_DREAMINGFREEZYSLOT;
						SceneManager.Instance.SetScene(SceneManager.eScene.DreamingFreezySlot);
						break;
						// 골든 드래곤(sl74)
					case 74:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.GetGameName(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL74);
						SceneManager.Instance.SetScene(SceneManager.eScene.GoldenDragonSlot);
						break;
						// 휠 오브 잭팟(sl75)
					case 75:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.STRING_GAMENAME_WHEELOFJACKPOTSLOT;
						SceneManager.Instance.SetScene(SceneManager.eScene.WheelOfJackpotSlot);
						break;
					case 76:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.STRING_GAMENAME_JOURNEYTOTHEWESTSLOT;
						SceneManager.Instance.SetScene(SceneManager.eScene.JourneyToTheWestSlot);
						break;
					case 77:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.STRING_GAMENAME_SLUGGERSLOT;
						SceneManager.Instance.SetScene(SceneManager.eScene.SluggerSlot);
						break;
						// 잭 앤 더 빈스토크(sl78)
					case 78:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.STRING_GAMENAME_JACKANDBEANSTALKSLOT;
						SceneManager.Instance.SetScene(SceneManager.eScene.JackAndBeanstalkSlot);
						break;
					case 79:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.GetGameName(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL79);
						SceneManager.Instance.SetScene(SceneManager.eScene.SeaStorySlot);
						break;
					case 80:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.GetGameName(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL80);
						SceneManager.Instance.SetScene(SceneManager.eScene.WildAfricaSlot);
						break;
					case 81:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.GetGameName(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL81);
						SceneManager.Instance.SetScene(SceneManager.eScene.PandaSlot);
						break;
					case 82:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.GetGameName(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL82);
						SceneManager.Instance.SetScene(SceneManager.eScene.AliceSlot);
						break;
					case 83:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.GetGameName(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL83);
						SceneManager.Instance.SetScene(SceneManager.eScene.FengShenBangSlot);
						break;
					case 84:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.GetGameName(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL84);
						SceneManager.Instance.SetScene(SceneManager.eScene.CosmicSlot);
						break;
					case 85:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.GetGameName(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL85);
						SceneManager.Instance.SetScene(SceneManager.eScene.DerbySlot);
						break;
					case 86:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.GetGameName(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL86);
						SceneManager.Instance.SetScene(SceneManager.eScene.ZeusSlot);
						break;
					case 87:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.GetGameName(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL87);
						SceneManager.Instance.SetScene(SceneManager.eScene.KittiesSlot);
						break;
					case 88:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.GetGameName(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL88);
						SceneManager.Instance.SetScene(SceneManager.eScene.BlazingSlot);
						break;
					case 89:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.GetGameName(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL89);
						// If this game's scene is already open it is reloaded rather than set
						// again.
						if(SceneManager.Instance._eSceneState == SceneManager.eScene.MadnessOfSolleviaSlot ) {
							SceneManager.Instance.sceneReload();
						}
						else {
							SceneManager.Instance.SetScene(SceneManager.eScene.MadnessOfSolleviaSlot);
						}
						break;
					case 12:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.STRING_GAMENAME_BLACKJACK;
						SceneManager.Instance.SetScene(SceneManager.eScene.blackjack);
						break;
					case 13:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.GetGameNameLong(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_BG);
						// If this game's scene is already open, nothing happens. Otherwise it is
						// loaded.
						if(SceneManager.Instance._eSceneState == SceneManager.eScene.Bingo) {
							
						}
						else 
						SceneManager.Instance.SetScene(SceneManager.eScene.Bingo);
						break;
					case 14:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.GetGameNameLong( MD_CLIENTTYPE_ID.MD_CLIENTTYPE_ROULETTE );
						SceneManager.Instance.SetScene(SceneManager.eScene.Roulette);
						break;
					case 15:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.GetGameName(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_VP);
						SceneManager.Instance.SetScene(SceneManager.eScene.VieoPoker);
						break;
					case 90:
						AssignManager.Instance.gameLVTopUI.gameName.text = StringPack.GetGameName(MD_CLIENTTYPE_ID.MD_CLIENTTYPE_SL90);
						SceneManager.Instance.SetScene(SceneManager.eScene.GodOfFortune);
						break;
					default:
						// Goes through the static instance, which here is this same component.
						instance.DisconnectFromGame();
					break;
				}
				
				// Runs for every game type, including the unknown default, using the title text as
				// it now stands.
				AssignManager.Instance.gameLVTopUI.setGameLvInfo(AssignManager.Instance.gameLVTopUI.gameName.text, AssignManager.Instance.gameLVTopUI.gameLv);

				isReDrawScene = false;
				result = true;
			}
			else if(pck is MPSC_NOTICE_JACKPOT) {
				// Jackpot and big-win notices on the game connection are queued in their notice
				// managers and go no further.
				CPopupManager.Instance.jackPotNoticeManager.InsertJackPot(pck as MPSC_NOTICE_JACKPOT);
				result = true;
			}
			else if(pck is MPSC_NOTICE_BIGWIN) {
				CPopupManager.Instance.bigwinNoticeManager.InsertNotice(pck as MPSC_NOTICE_BIGWIN);
				result = true;
			}
		}
		
		// The shared chain applies to both connections. Alive pings are consumed here, so they
		// never reach the scene.
		if(pck is HSD_AlivePing)
		{
			result = true;
		}
		else if(pck is LMSC_NOTICE_GAME_MESSAGE_V2)
		{
			// Both notice message versions go to the same broadcast notice queue, whichever server
			// sent them.
			CPopupManager.Instance.InsertBroadcastNotice(pck as LMSC_NOTICE_GAME_MESSAGE_V2);
			result = true;
		}
		else if( pck is MPSC_NOTICE_MESSAGE_V2)
		{
			CPopupManager.Instance.InsertBroadcastNotice(pck as MPSC_NOTICE_MESSAGE_V2);
			result = true;
		}
		else if(pck is MPBT_SYS_ERROR)
		{					
			MPBT_SYS_ERROR packet = pck as MPBT_SYS_ERROR;
			
			Debug.Log("MPBT_SysError Code(" + id + "):" + packet.dwCode + " Type:" + packet.bType + " (H:"+packet.HWord+" L:"+packet.LWord+")");

		// cEvent stays null unless the error is type 0, arrives on the game connection, and has a
		// code other than 10. In that case the game slot is marked RECV_DISCONNECT, so
		// OnDisconnected will not retry, and the popups below use cEvent to go back to the casino
		// lobby. Loading is cleared for every type-0 error.
		OnCBEvent cEvent = null;
		if(packet.bType == 0) {    // 게임 클라이언트 에러타입
			CPopupManager.Instance.ClearLoading();
			if(id != 0 && packet.dwCode != 10) {		// 게임에러가 뜰 때에는 로비에 접속을 끊지않도록 수정함..
				ChangeNetworkState(1, EM_NETWORK.RECV_DISCONNECT);
				cEvent = doNotTryReconnect;
			}

		}

			switch(packet.dwCode)
			{
				case (UInt32) (MPBT_SYS_ERROR.SepcificCode.WB_ERROR_MAX_USER) :
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_MAX_USER_ERROR, cEvent, false);
					break;
				case (UInt32)(MPBT_SYS_ERROR.SepcificCode.WB_ERROR_FIX_SEAT):
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_FIX_SEAT_ERROR, cEvent, false);
					break;
				case (UInt32)(MPBT_SYS_ERROR.SepcificCode.WB_ERROR_TABLE_ENTER):
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_TABLE_ENTER_ERROR, cEvent, false);
					break;
				case (UInt32)(MPBT_SYS_ERROR.SepcificCode.WB_ERROR_TABLE_ENTER_PW):
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_TABLE_ENTER_PW_ERROR, cEvent, false);
					break;
				case (UInt32)(MPBT_SYS_ERROR.SepcificCode.WB_ERROR_TABLE_LEVEL):
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_TABLE_LEVEL_ERROR, cEvent, false);
					break;
				case (UInt32)(MPBT_SYS_ERROR.SepcificCode.WB_ERROR_FULL_ACCEPT):
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_ACCEPT_FULL, cEvent, false);
					break;
				case (UInt32)(MPBT_SYS_ERROR.SepcificCode.WB_ERROR_VERSION):
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_VERSION_ERROR, cEvent, false);
					break;
				// Resets the store type. With no cEvent, OK opens the store through
				// doNotTryReconnectStore. Otherwise OK goes back to the casino lobby.
				case (UInt32)(MPBT_SYS_ERROR.SepcificCode.WB_ERROR_ENOUGHOFMONEY):
					GameManager.Instance._eStoreType = eStoreType.None;
					if(cEvent == null ) {
						CPopupManager.Instance.ShowMessageOk(StringPack.STRING_SYS_ENOUGH_MONEY, doNotTryReconnectStore, 0).SetUIType(CPopupBase.UIType.upperPopup);
					}
					else {
						CPopupManager.Instance.ShowMessageOk(StringPack.STRING_SYS_ENOUGH_MONEY, doNotTryReconnect, 0).SetUIType(CPopupBase.UIType.upperPopup);
					}
					break;
				// Always removes the saved login type and sends the user to the login page,
				// whatever cEvent holds.
				case (UInt32)(MPBT_SYS_ERROR.SepcificCode.WB_ERROR_MULTI_LOGIN):
					PlayerPrefs.DeleteKey("LoginType");
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_MULTI_LOGIN_ERROR, OnGotoLoginPage, false);
					break;
				case (UInt32)(MPBT_SYS_ERROR.SepcificCode.WB_ERROR_USER_CLOSE_WB):
					// No popup for this code. If cEvent is set, the return to the lobby starts at
					// once. This code and WB_ERROR_DEALER_CONNECT below behave the same way.
					if(cEvent != null) cEvent();
					break;
				case (UInt32)(MPBT_SYS_ERROR.SepcificCode.WB_ERROR_SERVER_REV_DESTROY):
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_SERVER_REV_DESTROY, cEvent, false);
					break;
				case (UInt32)(MPBT_SYS_ERROR.SepcificCode.WB_ERROR_TABLE_REV_DESTROY):
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_TABLE_REV_DESTROY, cEvent, false);
					break;
				case (UInt32)(MPBT_SYS_ERROR.SepcificCode.WB_ERROR_MONEY_FOR_HAND):
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_MONEY_FOR_HAND, cEvent, false);
					break;
				case (UInt32)(MPBT_SYS_ERROR.SepcificCode.WB_ERROR_DEALER_CONNECT):
					if(cEvent != null) cEvent();
					break;
				case (UInt32)(MPBT_SYS_ERROR.SepcificCode.WB_ERROR_RESERVEED_SEAT):
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_RESERVEED_SEAT, cEvent, false);
					break;
				case (UInt32)(MPBT_SYS_ERROR.SepcificCode.WB_ERROR_AUTOREBUY_OPTION):
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_AUTOREBUY_OPTION, cEvent, false);
					break;
				case (UInt32)(MPBT_SYS_ERROR.SepcificCode.WB_ERROR_SITDOWN_MONEY):
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_ENOUGH_MONEY_FOR_SITDOWN, cEvent, false);
					break;
				case (UInt32)(MPBT_SYS_ERROR.SepcificCode.WB_ERROR_HEADUP_SITOUT):
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_HEADUP_SITOUT_USERCLOSE, cEvent, false);
					break;
				case (UInt32)(MPBT_SYS_ERROR.SepcificCode.WB_ERROR_DB_SET_ACCOUNT):
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_DB_SET_ACCOUNT_ERROR, cEvent, false);
					break;
				case (UInt32)(MPBT_SYS_ERROR.SepcificCode.WB_ERROR_NOT_EMPTY_SEAT):
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_NOT_EMPTY_SEAT, cEvent, false);
					break;
				case (UInt32) (MPBT_SYS_ERROR.SepcificCode.WB_ERROR_FULL_SEATED) :
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_FULL_SEATED, cEvent, false);
					break;
				case (UInt32) (MPBT_SYS_ERROR.SepcificCode.WB_ERROR_SAME_IP_EXISTENCE) :
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_SAME_IP_EXISTENCE, cEvent, false);
					break;
				case (UInt32)(MPBT_SYS_ERROR.SepcificCode.WB_ERROR_DB_ERROR):
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_DB_ERROR, cEvent, false);
					break;
				case (UInt32)(MPBT_SYS_ERROR.SepcificCode.WB_ERROR_BE_SENT_OFF):
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_BE_SENT_OFF, cEvent, false);
					break;
				case (UInt32)(MPBT_SYS_ERROR.SepcificCode.WB_ERROR_CANT_JOIN_BY_BE_SENT_OFF) :
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_CANT_JOIN_BY_BE_SENT_OFF, cEvent, false);
					break;
				case (UInt32)(MPBT_SYS_ERROR.SepcificCode.WB_ERROR_DB_TABLE_CLOSE):
					// 슬롯 게임 경우에는 모두 재접속을 유도함..
					if(isNowSlot()) {
						PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_TABLE_CLOSE_AND_RECONNECT, (cEvent == null)?tryConnectToNowScene:cEvent, false);
					}
					else {
						PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_TABLE_CLOSE, cEvent, false);	
					}
					break;
				case (UInt32)(MPBT_SYS_ERROR.SepcificCode.WB_ERROR_STAND_UP):
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_STAND_UP, cEvent, false);
					break;
				case (UInt32) (MPBT_SYS_ERROR.SepcificCode.WB_ERROR_DB_HAND_WRITE) :
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_DB_ERROR, cEvent, false);
					break;
				case (UInt32)(MPBT_SYS_ERROR.SepcificCode.WB_ERROR_BLOCKED_USER):
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_SYS_BLOCKED_USER, cEvent, false);
					break;
				default:
					// Unlisted codes are only logged, then cEvent runs if it was set.
					Debug.Log("MPBT_SysError Code:" + packet.dwCode);
					if(cEvent != null) cEvent();
					break;
			}
		}
		else if(pck is LMSC_M_BLINDLIST_GET_RES)
		{
			// The blind list only goes to an open tournament popup, and only outside the casino
			// lobby scene.
			if(CPopupManager.Instance.tournamentInfoPop != null && SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby)
				CPopupManager.Instance.tournamentInfoPop.OnResponse(pck as LMSC_M_BLINDLIST_GET_RES);
		}

			// 해당 게임서버의 정보(풀)
		else if(pck is MPSC_GAMESERVER_INFO_RES) {
			Debug.Log("On MPSC_GAMESERVER_INFO_RES ");
			// Used only while a tournament, quest or new-slot popup is open. The default bet, the
			// achievement bet total and the connect flag are reset before the reply is handed to
			// N_gameServerConnector.
			if(CPopupManager.Instance.tournamentInfoPop != null || CPopupManager.Instance.FindQuestWindow() != null || CPopupManager.Instance.getNewSlotOpenPop() != null) {
				N_GData.instance.defaultBetMoney = 0;
				N_AchieveManager.Instance.totalBet = 0;
				N_gameServerConnector.isGameServerConnect = false;
				
				N_gameServerConnector.OnServerInfoResult(pck as MPSC_GAMESERVER_INFO_RES);
			}
		}
		else if(pck is MPSC_BLIND_INFO_RES && SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby){   // 블라인드 정보 요청 응답(퀘스트에서 사용)
				// CasinoLobby.isForBlindType picks the receiver: 2 sends the reply to the quest
				// window's N_QuestPopup, and 3 sends it to the new-slot popup. Other values leave
				// it unhandled here, and it is still forwarded to the scene.
				if(CasinoLobby.isForBlindType == 2 && CPopupManager.Instance.FindQuestWindow() != null) {
				CPopupManager.Instance.FindQuestWindow().GetComponent<N_QuestPopup>().OnResponse(pck as MPSC_BLIND_INFO_RES);
			}
				else if(CasinoLobby.isForBlindType == 3 && CPopupManager.Instance.getNewSlotOpenPop() != null) {
				CPopupManager.Instance.getNewSlotOpenPop().OnResponse(pck as MPSC_BLIND_INFO_RES);
			}
				
			}
		
		return result;
	}

		/// <summary>
		/// Shows one toast about how long until the selected tournament starts, then clears the
		/// selection so it only appears once. The gap is the start time minus the server time,
		/// treated as seconds. Under 60 it is shown as is. Otherwise it becomes whole minutes, then
		/// hours and minutes: 5430 becomes 90, which shows as 1 and 30.
		/// </summary>
		private void checkTournaStartTime() {

			// In the casino lobby scene it returns before the selection is cleared, so the toast
			// can still fire after the next packet forwarded outside the lobby.
			if(SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby) {
				return ;
			}

			if(N_TournamentListPop.selectedTournaNum > 0) {
				int tSTime = N_TournamentListPop.findTournaInfo(N_TournamentListPop.selectedTournaNum).tStartTime - N_TournamentListPop.tServerTime;
				if(tSTime > 0) {

					if(tSTime < 60) {
						CPopupManager.Instance.ShowToastMsg(string.Format(StringPack.STRING_TOURNAMENT_UI_TEXTS[3], tSTime), 3f);
					} else {
						tSTime/= 60;
						int hours = tSTime / 60;
						int minutes = tSTime % 60;
	
						CPopupManager.Instance.ShowToastMsg(string.Format(StringPack.STRING_TOURNAMENT_UI_TEXTS[4], hours, minutes), 3f);
					}
				}

			}

			// Cleared even when the start time has passed (gap 0 or less) and no toast was shown.
			N_TournamentListPop.selectedTournaNum = 0;
		}


	
	/// <summary>
	/// Two forms: one with no argument for OnCBEvent-style callbacks such as cEvent, and one taking
	/// the popup for ShowMessageOk. Both only return to the casino lobby.
	/// </summary>
	public void doNotTryReconnect() {
		OnGotoCasinoLobby();
	}

	public void doNotTryReconnect(CPopupBase _cPop) {
		OnGotoCasinoLobby();
	}

	/// <summary>
	/// OK callback for the not-enough-money popup when no lobby return is pending. It opens the
	/// store.
	/// </summary>
	public void doNotTryReconnectStore(CPopupBase _cPop) {
		PopupManager.Instance.ShowStore();
	}

	/// <summary>
	/// Neither this method nor tryConnectToNowGame connects directly. Both run reconnectInterval,
	/// which pauses through SceneManager.appPausePro and resumes it 0.1 seconds later. They differ
	/// only in the isReDrawScene value they leave behind.
	/// </summary>
	public void tryConnectToNowScene() {
		isReDrawScene = false;
		StartCoroutine(reconnectInterval());
	}

	public void tryConnectToNowGame(bool p_isReDrawScene = false) {
		isReDrawScene = p_isReDrawScene;
		StartCoroutine(reconnectInterval());
	}

	private IEnumerator reconnectInterval() {
		SceneManager.Instance.appPausePro(true);
		// WaitForSeconds counts scaled time, so this delay stretches or stops with Time.timeScale.
		yield return new WaitForSeconds(0.1f);
		SceneManager.Instance.appPausePro(false);
	}

	public bool isNowSlot() {
		if(LobbyManager.Instance.bGameType >= 52) {	// 게임 타입 52번이 슬롯게임임..
			return true;
		}
		return false;
	}

	/// <summary>
	/// Runs once a socket is up. It copies the address actually reached into _svr_ip and _svr_port,
	/// then sends the opening request for that slot: a login for the lobby, a connect request for
	/// the game. Ids at or above MAX_NETWORKER are ignored.
	/// </summary>
	public void OnConnected(int id)
	{
		if( MAX_NETWORKER <= id) return;
	    	
		_iConnectId = id;

		string analytics = "";
		Networker _networker = getNetworker(id);

		// A connect analytics report is sent only while a Facebook or guest login request is
		// pending. The Facebook report also includes the login's unique ID.
		if(pckFacebookMember != null) {
			analytics = "{\"fbid\":\"" + pckFacebookMember.szLoginUniqueID + "\",\"server\":\"" + _networker.SERVER_IP 
			+ "\",\"port\":\"" + _networker.SERVER_PORT + "\",\"isOrigin\":\"" + N_GData.instance.isOriginServerIP() + "\"}";
			AndroidManager.Instance.crashReport.Report(string.Empty, 32, 71, analytics);
		}

		else if(pckGuestMember != null) {
			analytics = "{\"server\":\"" + _networker.SERVER_IP 
				+ "\",\"port\":\"" + _networker.SERVER_PORT + "\",\"isOrigin\":\"" + N_GData.instance.isOriginServerIP() + "\"}";
			AndroidManager.Instance.crashReport.Report(string.Empty, 32, 72, analytics);
		}

		Debug.Log("PING_TEST NetworkManager____________________OnConnected(int id):"+ id + " serverIP:" + _networker.SERVER_IP + " port "+ _networker.SERVER_PORT + " isOrigin "+ N_GData.instance.isOriginServerIP());
		instance._svr_ip = _networker.SERVER_IP;
		instance._svr_port = _networker.SERVER_PORT;

		if(id == 0)
		{
			_antennaMng.setAntennaType(500);

			// Login order: a token login when a user number is already known, then a pending
			// Facebook request, then a guest request, then saved id and password. With none of
			// these, nothing is sent.
			if(GlobalData.g_iUSN!=0)
			{
				LMCS_LoginByTokenReq3 pckLogin = new LMCS_LoginByTokenReq3();

				pckLogin.szID = DataHelper.Instance().Find<UserID>().id;
				pckLogin.szLoginToken = GlobalData.g_strLoginToken;
				
				pckLogin.bLanguage = (byte)ClientInfo.Instance._nLangType;
				pckLogin.bSiteKey = (byte)ClientInfo.Instance._nSiteKey;
				pckLogin.bPlatform = (byte)ClientInfo.Instance.GetPlatform();
				pckLogin.wMCVersion = 213;
				Debug.Log(string.Format("Language:{0}, SiteKey:{1}, Platform:{2}", pckLogin.bLanguage, pckLogin.bSiteKey, pckLogin.bPlatform));

				SendPacket(id, pckLogin);
				// After the token login, any packet the Networker kept for resending is sent again
				// on the same connection, and its loading indicator is removed.
				if(getNetworker(id).retrySendPkt != null) {
					SendPacket(id, getNetworker(id).retrySendPkt);
					CPopupManager.Instance.DeleteLoading();
				}
			}
			else if(pckFacebookMember != null)
			{
				SendPacket(id, pckFacebookMember);
			}
			else if(pckGuestMember != null) {
				SendPacket(id, pckGuestMember);
			}
			else if( DataHelper.Instance().Find<UserID>() != null )
			{
				LMCS_LoginReq2 pckLogin = new LMCS_LoginReq2();
				
				pckLogin.szID = DataHelper.Instance().Find<UserID>().id;
				pckLogin.szPW = DataHelper.Instance().Find<UserID>().pw;				
				pckLogin.bLanguage = (byte)ClientInfo.Instance._nLangType;
				pckLogin.bSiteKey = (byte)ClientInfo.Instance._nSiteKey;
				pckLogin.bPlatform = (byte)ClientInfo.Instance.GetPlatform();
				Debug.Log(string.Format("Language:{0}, SiteKey:{1}, Platform:{2}", pckLogin.bLanguage, pckLogin.bSiteKey, pckLogin.bPlatform));
				Debug.Log(string.Format("_________________________ID:{0}", pckLogin.szID));

				SendPacket(id, pckLogin);
			}
		}
		else if(id == 1)
		{
			GameManager.Instance.GameType = GameManager.eGameType.GAME_TYPE_NORMAL;
			
			MPCS_R_ConnectReq pckConnect = new MPCS_R_ConnectReq();
			
			pckConnect.wClientType = LobbyManager.Instance.bGameType;
			pckConnect.wVersionHigh = (ushort)getGameVersionHigh();
			pckConnect.wVersionLow = getGameVersionLow();
			pckConnect.bPlatform = (byte)ClientInfo.Instance.GetPlatform();
			pckConnect.bLanguage = (byte)ClientInfo.Instance._nLangType;
			pckConnect.wTableNo = DataHelper.Instance().Find<TargetGameTable>().tableNo;
			pckConnect.wBlindOptionNo = (ushort)LobbyManager.Instance.iEnterRoomNo;
			
			// A positive event code stored for this game type goes into bEvent, except for types
			// 14 and 15, where the field is left unset. In every positive case the stored code is
			// then set to -1, so it is sent at most once.
			if(N_GData.instance.getAttGameEventCode(LobbyManager.Instance.bGameType)>0) {
								
				if(LobbyManager.Instance.bGameType != 14 && LobbyManager.Instance.bGameType != 15)
					pckConnect.bEvent = (byte)N_GData.instance.getAttGameEventCode(LobbyManager.Instance.bGameType);
				N_GData.instance.setAttGameEventCode(LobbyManager.Instance.bGameType, -1);
			}
			else {
				pckConnect.bEvent = 0;
			}
			
			pckConnect.nUserNo = DataHelper.Instance().Find<UserNo>().userNo;
			pckConnect.szLoginToken = GlobalData.g_strLoginToken;
			
			// Outside the REAL and MARKET builds, an empty login token is reported in a developer
			// popup. The request is still sent.
			if(GlobalDefine._My_Developer != MY_DEVELOPER.REAL && GlobalDefine._My_Developer != MY_DEVELOPER.MARKET ) {
				Debug.Log("!!!!!!!!!!!!!!!!!!!!!!!!!!! GlobalData.g_strLoginToken is " + (string.IsNullOrEmpty(GlobalData.g_strLoginToken) ? "empty" : "set"));
				if(string.IsNullOrEmpty(GlobalData.g_strLoginToken) == true ) {
					PopupManager.Instance.CreatePopup_Ok("DEV:token is null\nNetworkManager:OnConnected(int)", null, false);
				}
			}
			
			// The listed types send auto-sit-down type 1, type 13 sends 3, and every other type
			// takes the seat type from the target table data.
			if( LobbyManager.Instance.bGameType == 52 || LobbyManager.Instance.bGameType == 62 || LobbyManager.Instance.bGameType == 63 ||
				LobbyManager.Instance.bGameType == 11 || LobbyManager.Instance.bGameType == 14 || LobbyManager.Instance.bGameType == 1 ||
				LobbyManager.Instance.bGameType == 2 || LobbyManager.Instance.bGameType == 51 || LobbyManager.Instance.bGameType == 64 || 
				LobbyManager.Instance.bGameType == 65 || LobbyManager.Instance.bGameType == 66 || LobbyManager.Instance.bGameType == 67 || 
				LobbyManager.Instance.bGameType == 68 || LobbyManager.Instance.bGameType == 69 || LobbyManager.Instance.bGameType == 70 || 
				LobbyManager.Instance.bGameType == 71 || LobbyManager.Instance.bGameType == 72 || LobbyManager.Instance.bGameType == 73 || LobbyManager.Instance.bGameType == 74 ||
				LobbyManager.Instance.bGameType == 75 || LobbyManager.Instance.bGameType == 76 || LobbyManager.Instance.bGameType == 77 ||
				LobbyManager.Instance.bGameType == 78 || LobbyManager.Instance.bGameType == 79 || LobbyManager.Instance.bGameType == 80 ||
				LobbyManager.Instance.bGameType == 81 || LobbyManager.Instance.bGameType == 82 || LobbyManager.Instance.bGameType == 83 ||
				LobbyManager.Instance.bGameType == 84 || LobbyManager.Instance.bGameType == 85 || LobbyManager.Instance.bGameType == 86 ||
				LobbyManager.Instance.bGameType == 87 || LobbyManager.Instance.bGameType == 88 || LobbyManager.Instance.bGameType == 15 ||
				LobbyManager.Instance.bGameType == 89 || LobbyManager.Instance.bGameType == 90 || LobbyManager.Instance.bGameType == 12 ) {
				
				pckConnect.bAutoSitdownType = 1;
			}
			else if(LobbyManager.Instance.bGameType == 13) {
				pckConnect.bAutoSitdownType = 3;
			}
			else {
				pckConnect.bAutoSitdownType = DataHelper.Instance().Find<TargetGameTable>().SeatType;				
			}

			pckConnect.cSeat = -1;
			
			SendPacket(id, pckConnect);
		}
	}

    /// <summary>
    /// Returns 207 for types 1, 2, 11, 12, 13, 14, 15 and 51. Returns 210 for 52 and for 62 through
    /// 90. Returns 3 for any other type.
    /// </summary>
    public ushort getGameVersionLow()
    {
		if(LobbyManager.Instance.bGameType == 51) {
			return 207;
		}
		if(LobbyManager.Instance.bGameType == 11) {
			return 207;
		}
		if(LobbyManager.Instance.bGameType == 14) {
			return 207;
		}
		if(LobbyManager.Instance.bGameType == 52) {
			return 210;
		}
		if(LobbyManager.Instance.bGameType == 62) {
			return 210;
		}
		if(LobbyManager.Instance.bGameType == 63) {
			return 210;
		}
		if(LobbyManager.Instance.bGameType == 64) {
			return 210;
		}
		if(LobbyManager.Instance.bGameType == 1) {
			return 207;
		}
		if(LobbyManager.Instance.bGameType == 2) {
			return 207;
		}
		if(LobbyManager.Instance.bGameType == 65) {
			return 210;
		}
		if(LobbyManager.Instance.bGameType == 12) {
			return 207;
		}
		if(LobbyManager.Instance.bGameType == 13) {
			return 207;
		}
		if(LobbyManager.Instance.bGameType == 66) {
			return 210;
		}
		if(LobbyManager.Instance.bGameType == 67) {
			return 210;
		}
		if(LobbyManager.Instance.bGameType == 68) {
			return 210;
		}
		if(LobbyManager.Instance.bGameType == 69) {
			return 210;
		}
		if(LobbyManager.Instance.bGameType == 70) {
			return 210;
		}
		if(LobbyManager.Instance.bGameType == 71) {
			return 210;
		}
		if(LobbyManager.Instance.bGameType == 72) {
			return 210;
		}
		if(LobbyManager.Instance.bGameType == 73) {
			return 210;
		}
		if(LobbyManager.Instance.bGameType == 74) {
			return 210;
		}
		if(LobbyManager.Instance.bGameType == 75) {
			return 210;
		}
		if(LobbyManager.Instance.bGameType == 76) {
			return 210;
		}
		if(LobbyManager.Instance.bGameType == 77) {
			return 210;
		}
		if(LobbyManager.Instance.bGameType == 78) {
			return 210;
		}
		if(LobbyManager.Instance.bGameType == 79) {
			return 210;
		}
		if(LobbyManager.Instance.bGameType == 80) {
			return 210;
		}
		if(LobbyManager.Instance.bGameType == 81) {
			return 210;
		}
		if(LobbyManager.Instance.bGameType == 82) {
			return 210;
		}
		if(LobbyManager.Instance.bGameType == 83) {
			return 210;
		}
		if(LobbyManager.Instance.bGameType == 84) {
			return 210;
		}
		if(LobbyManager.Instance.bGameType == 85) {
			return 210;
		}
		if(LobbyManager.Instance.bGameType == 86) {
			return 210;
		}
		if(LobbyManager.Instance.bGameType == 87) {
			return 210;
		}
		if(LobbyManager.Instance.bGameType == 88) {
			return 210;
		}
		if(LobbyManager.Instance.bGameType == 90) {
			return 210;
		}
		if(LobbyManager.Instance.bGameType == 15) {
			return 207;
		}
		if(LobbyManager.Instance.bGameType == 89) {
			return 210;
		}
		return 3;
    }

	/// <summary>
	/// For types 1 and 2 it returns 0x2000 plus the type. For the other types listed in
	/// getGameVersionLow it returns 0x1000 plus the type, so 63 gives 0x103F (4159). Anything else
	/// gives 0.
	/// </summary>
	public int getGameHPD() {
		if(LobbyManager.Instance.bGameType == 51) {
			return 0x1000 + 51;
		}
		if(LobbyManager.Instance.bGameType == 11) {
			return 0x1000 + 11;
		}
		if(LobbyManager.Instance.bGameType == 14) {
			return 0x1000 + 14;
		}
		if(LobbyManager.Instance.bGameType == 52) {
			return 0x1000 + 52;
		}
		if(LobbyManager.Instance.bGameType == 62) {
			return 0x1000 + 62;
		}
		if(LobbyManager.Instance.bGameType == 63) {
			return 0x1000 + 63;
		}
		if(LobbyManager.Instance.bGameType == 64) {
			return 0x1000 + 64;
		}
		if(LobbyManager.Instance.bGameType == 1) {
			return 0x2000 + 1;
		}
		if(LobbyManager.Instance.bGameType == 2) {
			return 0x2000 + 2;
		}
		if(LobbyManager.Instance.bGameType == 65) {
			return 0x1000 + 65;
		}
		if(LobbyManager.Instance.bGameType == 12) {
			return 0x1000 + 12;
		}
		if(LobbyManager.Instance.bGameType == 13) {
			return 0x1000 + 13;
		}
		if(LobbyManager.Instance.bGameType == 66) {
			return 0x1000 + 66;
		}
		if(LobbyManager.Instance.bGameType == 67) {
			return 0x1000 + 67;
		}
		if(LobbyManager.Instance.bGameType == 68) {
			return 0x1000 + 68;
		}
		if(LobbyManager.Instance.bGameType == 69) {
			return 0x1000 + 69;
		}
		if(LobbyManager.Instance.bGameType == 70) {
			return 0x1000 + 70;
		}
		if(LobbyManager.Instance.bGameType == 71) {
			return 0x1000 + 71;
		}
		if(LobbyManager.Instance.bGameType == 72) {
			return 0x1000 + 72;
		}
		if(LobbyManager.Instance.bGameType == 73) {
			return 0x1000 + 73;
		}
		if(LobbyManager.Instance.bGameType == 74) {
			return 0x1000 + 74;
		}
		if(LobbyManager.Instance.bGameType == 75) {
			return 0x1000 + 75;
		}
		if(LobbyManager.Instance.bGameType == 76) {
			return 0x1000 + 76;
		}
		if(LobbyManager.Instance.bGameType == 77) {
			return 0x1000 + 77;
		}
		if(LobbyManager.Instance.bGameType == 78) {
			return 0x1000 + 78;
		}
		if(LobbyManager.Instance.bGameType == 79) {
			return 0x1000 + 79;
		}
		if(LobbyManager.Instance.bGameType == 80) {
			return 0x1000 + 80;
		}
		if(LobbyManager.Instance.bGameType == 81) {
			return 0x1000 + 81;
		}
		if(LobbyManager.Instance.bGameType == 82) {
			return 0x1000 + 82;
		}
		if(LobbyManager.Instance.bGameType == 83) {
			return 0x1000 + 83;
		}
		if(LobbyManager.Instance.bGameType == 84) {
			return 0x1000 + 84;
		}
		if(LobbyManager.Instance.bGameType == 85) {
			return 0x1000 + 85;
		}
		if(LobbyManager.Instance.bGameType == 86) {
			return 0x1000 + 86;
		}
		if(LobbyManager.Instance.bGameType == 87) {
			return 0x1000 + 87;
		}
		if(LobbyManager.Instance.bGameType == 88) {
			return 0x1000 + 88;
		}
		if(LobbyManager.Instance.bGameType == 90) {
			return 0x1000 + 90;
		}
		if(LobbyManager.Instance.bGameType == 15) {
			return 0x1000 + 15;
		}
		if(LobbyManager.Instance.bGameType == 89) {
			return 0x1000 + 89;
		}
		return 0x0000;
	}
	
	/// <summary>
	/// Returns 2 only for type 52 and 1 for every other value, unknown types included.
	/// </summary>
	public int getGameVersionHigh()
    {
		if(LobbyManager.Instance.bGameType == 51) {
			return 1;
		}
		if(LobbyManager.Instance.bGameType == 11) {
			return 1;
		}
		if(LobbyManager.Instance.bGameType == 14) {
			return 1;
		}
		if(LobbyManager.Instance.bGameType == 52) {
			return 2;
		}
		if(LobbyManager.Instance.bGameType == 62) {
			return 1;
		}
		if(LobbyManager.Instance.bGameType == 63) {
			return 1;
		}
		if(LobbyManager.Instance.bGameType == 64) {
			return 1;
		}
		if(LobbyManager.Instance.bGameType == 1) {
			return 1;
		}
		if(LobbyManager.Instance.bGameType == 2) {
			return 1;
		}
		if(LobbyManager.Instance.bGameType == 65) {
			return 1;
		}
		if(LobbyManager.Instance.bGameType == 12) {
			return 1;
		}
		if(LobbyManager.Instance.bGameType == 13) {
			return 1;
		}
		if(LobbyManager.Instance.bGameType == 66) {
			return 1;
		}
		if(LobbyManager.Instance.bGameType == 67) {
			return 1;
		}
		if(LobbyManager.Instance.bGameType == 68) {
			return 1;
		}
		if(LobbyManager.Instance.bGameType == 69) {
			return 1;
		}
		if(LobbyManager.Instance.bGameType == 70) {
			return 1;
		}
		if(LobbyManager.Instance.bGameType == 71) {
			return 1;
		}
		if(LobbyManager.Instance.bGameType == 72) {
			return 1;
		}
		if(LobbyManager.Instance.bGameType == 73) {
			return 1;
		}
		if(LobbyManager.Instance.bGameType == 74) {
			return 1;
		}
		if(LobbyManager.Instance.bGameType == 75) {
			return 1;
		}
		if(LobbyManager.Instance.bGameType == 76) {
			return 1;
		}
		if(LobbyManager.Instance.bGameType == 77) {
			return 1;
		}
		if(LobbyManager.Instance.bGameType == 78) {
			return 1;
		}
		if(LobbyManager.Instance.bGameType == 79) {
			return 1;
		}
		if(LobbyManager.Instance.bGameType == 80) {
			return 1;
		}
		if(LobbyManager.Instance.bGameType == 81) {
			return 1;
		}
		if(LobbyManager.Instance.bGameType == 82) {
			return 1;
		}
		if(LobbyManager.Instance.bGameType == 83) {
			return 1;
		}
		if(LobbyManager.Instance.bGameType == 84) {
			return 1;
		}
		if(LobbyManager.Instance.bGameType == 85) {
			return 1;
		}
		if(LobbyManager.Instance.bGameType == 86) {
			return 1;
		}
		if(LobbyManager.Instance.bGameType == 87) {
			return 1;
		}
		if(LobbyManager.Instance.bGameType == 88) {
			return 1;
		}
		if(LobbyManager.Instance.bGameType == 90) {
			return 1;
		}
		if(LobbyManager.Instance.bGameType == 15) {
			return 1;
		}
		if(LobbyManager.Instance.bGameType == 89) {
			return 1;
		}
		return 1;
    }
	
	/// <summary>
	/// Called from PopPacket when a Networker reports a drop. Drops requested through
	/// DisconnectToServer stop after the flag reset. An unexpected drop from CONNECTED or
	/// CONNECTING schedules a delayed reconnect until the retry count passes 2. After that, or from
	/// any other state except RECV_DISCONNECT, it shows an error that leads to the login page.
	/// </summary>
	public void OnDisconnected(int id) // GameScene..
	{
		if(MAX_NETWORKER <= id) return;

		// 게임 중 끊김 이벤트 객체 처리일 경우..
		if(id == 1 && isCanSceneRecieveDisconnect() == true && _CurrentSceneHandler != null)
		{
			// Only game type 13 lets the scene handler react to a game-server drop, and it is told
			// before any retry or popup logic runs.
			_CurrentSceneHandler.SendMessage("OnGameServerDisConnected");
		}

		Debug.Log("OnDisconnected( " + id + " )");

		if(id == 0) {
			_networker[id].clearReceived();
		}

		// Resetting the flag stops PopPacket from reporting the same drop again on the next call.
		_networker[id].DISCONNECTED = false;

		if(_networker[id].REQUEST_DISCONNECT == false)
		{
			if(id == 1)
			{
				CPopupManager.Instance.AddLoading();
			}

			bool bRetryOver = false;
			
			if(_networker[id].NETWORK_STATE == EM_NETWORK.CONNECTED || _networker[id].NETWORK_STATE == EM_NETWORK.CONNECTING)
			{
				// The retry count is only raised for the game connection, or for the lobby outside
				// the casino lobby scene. A lobby drop inside the casino lobby scene therefore
				// retries without limit.
				if(id == 1 || SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby)
				{
					// Pre-increment then compare: counts 0 and 1 become 1 and 2 and retry. A count
					// of 2 becomes 3 and gives up. A game drop then shows the network error with
					// the encoded server address and returns. A lobby drop falls through to the
					// failure handling below.
					if(2 < ++_networker[id].CONNECTING_REQ_COUNT)
					{
						Debug.Log("OnDisconnected( " + id + " )" + "__________1");
						if(id != 0) {								
							_networker[id].Report();
							CPopupManager.Instance.ShowMessageOk(StringPack.STRING_POP_NETWORK_ERROR + "\n"+N_Utils.getStr6BitFromIPPort(_networker[id].SERVER_IP, (ushort)_networker[id].SERVER_PORT), OnGotoLoginPage, 0).SetUIType(CPopupBase.UIType.upperPopup);
							return;
						}
						bRetryOver = true;
					}
				}

				if(bRetryOver == false)
				{
					Debug.Log("OnDisconnected( " + id + " )" + "__________2");
					
					_networker[id].Report();
					
					// While a Facebook transfer or binding is in progress, no reconnect is
					// scheduled and the drop is left as it is.
					if(!N_GData.instance.isFacebookTrans && !AndroidManager.Instance.isBindFacebook) {
						if(SceneManager.Instance.isGameScene()) {
							// The coroutines are started by name so DisconnectToServer can stop
							// them with the same strings. They call Networker.Connect directly,
							// which does not raise the retry count the way ConnectToServer does.
							StartCoroutine("OnTryReconnectGame");
						}
						else {
							StartCoroutine("OnTryReconnectLobby");
						}
					}
					
					return;
				}
			}

			// 재접속 모두 실패했을 때
			if(_networker[id].NETWORK_STATE == EM_NETWORK.RECV_DISCONNECT)
			{
				// RECV_DISCONNECT is set by the login-failure and system-error paths, which
				// already showed their own popup, so nothing more is done here.
				Debug.Log("OnDisconnected( " + id + " )" + "__________4");
				
			}
			else
			{
				Debug.Log("OnDisconnected( " + id + " )" + "__________5");
				_networker[id].Report();
				
				CPopupManager.Instance.ClearLoading();

				if(pckFacebookMember != null) {
					pckFacebookMember = null;				
				}

				if(pckGuestMember != null) {
					pckGuestMember = null;				
				}

				// A lobby drop while in the casino lobby scene ends quietly. Any other fatal drop
				// deletes the saved login type and shows an OK box that runs OnGotoLoginPage.
				if(id == 0 && SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby) {
					//팝업 오픈하지 않고 조용히 종료함..
				} else {
					PlayerPrefs.DeleteKey("LoginType");
					AndroidManager.Instance.ShowMessageBox (MESSAGE_BOX_TYPE.MB_OK, StringPack.STRING_POP_NETWORK_ERROR + "\n"+N_Utils.getStr6BitFromIPPort(_networker[id].SERVER_IP, (ushort)_networker[id].SERVER_PORT), gameObject, "OnGotoLoginPage", string.Empty, string.Empty, 0);				
				}

			}
		}
	}

	/// <summary>
	/// Returns true only for game type 13.
	/// </summary>
	public bool isCanSceneRecieveDisconnect() {
		if(LobbyManager.Instance.bGameType == 13) {
			return true;
		}
		return false;
	}
	
	private IEnumerator OnTryReconnectLobby() {
		Debug.Log("OnTryReconnect id:0 DisconnectCnt:" + _networker[0].CONNECTING_REQ_COUNT);
		
		// Delay by retry count: 3 seconds when it is 1, 5 when it is 2, 10 otherwise. Before
		// reconnecting, the fastest address is looked up again from the original lobby address.
		float fSecond = 10.0f;
		if(_networker[0].CONNECTING_REQ_COUNT == 1){
			fSecond = 3.0f;
		}
		if(_networker[0].CONNECTING_REQ_COUNT == 2){
			fSecond = 5.0f;
		}

		// OnGotoCasinoLobby sets timeScale to 0 before reconnecting, and WaitForSeconds counts
		// scaled time. Without this reset the wait would never end.
		if(Time.timeScale == 0) Time.timeScale = 1;
		
		yield return new WaitForSeconds(fSecond);
		_networker[0].SERVER_IP = N_GData.instance.getFastestServerIP(N_GData.instance.originLobbyIP);
		_networker[0].SERVER_PORT = N_GData.instance.lobbyPort;
		Debug.Log("N_GData.instance.originLobbyIP = " + N_GData.instance.originLobbyIP);

		_networker[0].Connect();
	}

	private IEnumerator OnTryReconnectGame() {
		Debug.Log("OnTryReconnect id:1 DisconnectCnt:" + _networker[1].CONNECTING_REQ_COUNT);
		
		// The first game retry waits 0.1 seconds and later ones wait 5. The address is looked up
		// again from the game server address saved by ConnectToGame.
		float fSecond = 5.0f;
		if(_networker[1].CONNECTING_REQ_COUNT == 1){
			fSecond = 0.1f;
		}

		yield return new WaitForSeconds(fSecond);
		_networker[1].SERVER_IP = N_GData.instance.getFastestServerIP(N_GData.instance.originGameServerIP);
		_networker[1].SERVER_PORT = N_GData.instance.gameServerPort;

		_networker[1].Connect();
	}

	/// <summary>
	/// Returns ER_NETWORK_ID or ER_NETWORK_NULL for a bad or missing slot, and otherwise the
	/// Networker's result. If the send throws, it shows a popup with the packet's two header words
	/// combined and negated plus the first 30 characters of the message, sends a crash report, and
	/// returns -5.
	/// </summary>
	private static int SendPacket(int id, HS_PK_HEADER packet)
    {
		if( MAX_NETWORKER <= id) return ER_NETWORK_ID;
		
		Networker _networker = null;
		if( (_networker = getNetworker(id)) == null) return ER_NETWORK_NULL;
		
		try {
			return _networker.SendPacket(packet);
		}
		catch(System.Exception e) {
			int sendError = N_Utils.make32IntFromTwo16(packet.HWord, packet.LWord) * -1;
			// Math.Min keeps Substring within range when the exception message is shorter than 30
			// characters.
			CPopupManager.Instance.ShowMessagePopOk("Error 81 \n" + sendError + "\n" + e.Message.Substring(0, Math.Min(30, e.Message.Length)));
			byte[] b = System.BitConverter.GetBytes(sendError);
			AndroidManager.Instance.crashReport.Report(string.Empty, 64, 81, "{\"server\":\"" + _networker.SERVER_IP + "\",\"port\":\"" + _networker.SERVER_PORT + "\",\"error\":\"" + e.Message.ToString() + "\", \"packet\":\"" + packet.HWord + ":" + packet.LWord + "\"}");
			return -5;
		}

	}

	public static int SendPacketToLobby(HS_PK_HEADER pck)
	{
		return SendPacket(0, pck);
	}
	
	public static int SendPacketToGame(HS_PK_HEADER pck)
	{
		return SendPacket(1, pck);
	}

	public void sendPacketAccountDraw(long p_money)
	{
		// Header words are set here by hand, and the packet is sent on the game connection.
		MPCS_ACCOUNT_WITHDRAW pck = new MPCS_ACCOUNT_WITHDRAW();
		pck.HWord = FPPacket.HPD_SYS;
		pck.LWord = FPPacket.MPCS_ACCOUNT_WITHDRAW_TAG;
		pck.n64Account = p_money;
		
		NetworkManager.SendPacketToGame(pck);
	}
	
	public void ChangeServer()
	{

		// If _svr_ip differs from _live_ip it becomes _test_ip. If it already equals _live_ip, the
		// label reads Live Server and the value stays the same. labelIp must be assigned for the
		// second branch.
		if(instance._svr_ip != instance._live_ip)
		{
			instance._svr_ip = instance._test_ip;
		}
		else
		{
			labelIp.text = "Live Server";
			_instance._svr_ip = _instance._live_ip;
		}
	}

	/// <summary>
	/// Uses _instance directly rather than the instance property, so a NetworkManager must already
	/// exist. The chosen address and port are also saved to PlayerPrefs under ServerIp and
	/// ServerPort.
	/// </summary>
	public static int ConnectToLobby()
	{
		_instance._svr_ip = N_GData.instance.getFastestServerIP(N_GData.instance.originLobbyIP);
		_instance._svr_port = N_GData.instance.lobbyPort;
		PlayerPrefs.SetString("ServerIp", _instance._svr_ip);
		PlayerPrefs.SetInt("ServerPort", _instance._svr_port);
		return ConnectToServer(0, _instance._svr_ip, _instance._svr_port);
	}

	public static int ConnectToGame(string ip, ushort port)
	{
		// The original address and port are stored first, so OnTryReconnectGame can look up the
		// fastest address from the same source later.
		N_GData.instance.originGameServerIP = ip;
		N_GData.instance.gameServerPort = port;
		_instance._svr_ip = N_GData.instance.getFastestServerIP(N_GData.instance.originGameServerIP);
		_instance._svr_port = port;
		return ConnectToServer(1, _instance._svr_ip, _instance._svr_port);
	}

	/// <summary>
	/// Both helpers disconnect with the request flag set, so OnDisconnected treats the drop as
	/// intended and does not retry.
	/// </summary>
	public int DisconnectFromLobby()
	{
		return DisconnectToServer(0, true);
	}

	public int DisconnectFromGame()
	{
		return DisconnectToServer(1, true);
	}

	protected static int ConnectToServer(int id, string ip, int port)
	{
		if(MAX_NETWORKER <= id) return ER_NETWORK_ID;

		Debug.Log("_____________________ConnectToServer 1");
		Networker _networker = null;
		if( (_networker = getNetworker(id)) == null) return ER_NETWORK_NULL;

		Debug.Log("_____________________ConnectToServer 2");
        
        // Always closes the slot first. This also stops any reconnect coroutine for the slot, and
        // clearing DISCONNECTED afterwards keeps a leftover drop flag from reaching OnDisconnected
        // once the new connection starts.
        instance.DisconnectToServer(id, true);

        _networker.DISCONNECTED = false;

		Debug.Log("_____________________ConnectToServer 3");

		// Each explicit connect counts as an attempt toward OnDisconnected's limit.
		// ChangeNetworkState(id, CONNECTED) puts the count back to 0.
		_networker.CONNECTING_REQ_COUNT++;

		// The loading indicator is shown through CPopupManager only when PopupManager.Instance
		// exists.
		if(PopupManager.Instance)
		{
			CPopupManager.Instance.AddLoading();
		}
		
		_networker.SERVER_IP = ip;
		_networker.SERVER_PORT = port;
		Debug.Log("_____________________ConnectToServer " + ip + " " + port);
		return _networker.Connect(ip, port);
	}

	protected int DisconnectToServer(int id, bool requestDisconnect)
	{
		if(MAX_NETWORKER <= id) return ER_NETWORK_ID;
		
		Networker _networker = null;
		if( (_networker = getNetworker(id)) == null) return ER_NETWORK_NULL;

		// The reconnect coroutine is stopped and the ping relay reset before the early return, so
		// both happen even for a slot that already has a pending drop.
		StopCoroutine((id==0) ? "OnTryReconnectLobby":"OnTryReconnectGame");

		if(AndroidManager.Instance.pingcheck != null) {  // 기존 테이블에 보냈던 핑값 초기화
			AndroidManager.Instance.pingcheck.checkRelayToOriginSV();
		}

		// Returns ER_ALREADY_DISCONNECTED while a drop is waiting for PopPacket. In that case
		// REQUEST_DISCONNECT is not changed.
		if(_networker.DISCONNECTED == true) return ER_ALREADY_DISCONNECTED;
		
		_networker.REQUEST_DISCONNECT = requestDisconnect;

		_networker.Disconnect(9);

		if(id == 0)
		{
			// Packets the lobby Networker has already received are discarded, so none are handled
			// after the disconnect.
			_networker.clearReceived();
		}

		return 0;
	}

	public static void ApplicationPause(bool pause)
	{
		Debug.Log("NetworkManager::ApplicationPause start");
		
		Networker _networker = null;

		// Pause and resume are ignored in the Login and CasinoLobby scenes.
		if(SceneManager.Instance._eSceneState == SceneManager.eScene.Login) return;
		if(SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby) return;

		// On resume the login type is saved (1 guest, 2 otherwise) and SceneManager.resetPack runs
		// before the Networkers hear about the resume.
		if(pause == false) {
			PlayerPrefs.SetInt("LoginType", (LobbyManager.Instance.bGuest)?1:2);
			SceneManager.Instance.resetPack();	
		}

		for(int id=0; id<MAX_NETWORKER; ++id)
		{
		if( (_networker = getNetworker(id)) == null) continue;
		
		_networker.SetApplicationPause(pause);
			
		// On pause each slot is closed with the request flag set, so OnDisconnected will not try
		// to reconnect while paused.
		if(pause)
			instance.DisconnectToServer(id, true);
		}
		Debug.Log("NetworkManager::ApplicationPause end");
	}

	protected void SetRequestDisconnect(int iServerId)
	{
		// Checks both bounds, unlike the other id guards, which only reject ids that are too high.
		if(iServerId >= 0 && iServerId < MAX_NETWORKER) {
			_networker[iServerId].REQUEST_DISCONNECT = true;
		}
	}

	/// <summary>
	/// This form matches the name "OnGotoLoginPage" given to ShowMessageBox and fits OnCBEvent
	/// callbacks. The CPopupBase form below fits ShowMessageOk and has the same body. Both drop
	/// pending login requests, close both connections through OnDestroy, stop CheckQuestLogin, and
	/// show the login scene.
	/// </summary>
	public void OnGotoLoginPage()
	{
		Debug.Log("OnGotoLoginPage");
		
		CPopupManager.Instance.ClearLoading ();

		if(pckFacebookMember != null) {
			pckFacebookMember = null;				
		}

		if(pckGuestMember != null) {
			pckGuestMember = null;				
		}

		OnDestroy();


		StopCoroutine("CheckQuestLogin");
		
		if(SceneManager.Instance._eSceneState != SceneManager.eScene.Login) {
			SceneManager.Instance.SetScene(SceneManager.eScene.Login);
		}
		else {
			// When the login scene is already showing, there is no scene load. Time is unfrozen
			// and the object named ButtonFunction is asked to ShowButton.
			if(Time.timeScale != 1) Time.timeScale = 1;
			GameObject.Find("ButtonFunction").SendMessage("ShowButton");
		}
	}

	public void OnGotoLoginPage(CPopupBase _base) {
		Debug.Log("OnGotoLoginPage");
		
		CPopupManager.Instance.ClearLoading ();
		
		if(pckFacebookMember != null) {
			pckFacebookMember = null;				
		}
		
		if(pckGuestMember != null) {
			pckGuestMember = null;				
		}
		
		OnDestroy();
		
		
		StopCoroutine("CheckQuestLogin");
		
		if(SceneManager.Instance._eSceneState != SceneManager.eScene.Login) {
			SceneManager.Instance.SetScene(SceneManager.eScene.Login);
		}
		else {
			if(Time.timeScale != 1) Time.timeScale = 1;
			GameObject.Find("ButtonFunction").SendMessage("ShowButton");
		}
	}
	
	/// <summary>
	/// Leaves the game server and returns to the lobby. If the lobby connection has dropped, time
	/// is frozen and a new lobby connect starts. Otherwise loading is simply cleared.
	/// </summary>
	public void OnGotoCasinoLobby()
	{
		Debug.Log("OnGotoCasinoLobby");
		
		// The Facebook avatar is reloaded only when a Facebook id is stored.
		if(string.IsNullOrEmpty(GlobalData.g_fbid) == false) {
			AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().goUserProfile.GetComponent<CasinoProfile>().LoadFacebookUserAvatar();
		}

		AndroidManager.Instance.stopConnectCloseTimer();
		
		N_GData.instance.isGameQuiting = false;
		
		DisconnectFromGame();

		N_gameServerConnector connector = FindObjectOfType<N_gameServerConnector>();
		if(connector != null) {
			connector.setIsGameServerConnect(false);
		}		

		if(_networker[0].CONNECTED == false)
		{
			// Time stays frozen until something resets it. OnTryReconnectLobby does this, and so
			// does OnGotoLoginPage when the login scene is already open.
			Time.timeScale = 0;
			ConnectToLobby();
		}
		else
		{
			CPopupManager.Instance.ClearLoading();
		}
	}

	private IEnumerator CheckQuestLogin() {
		yield return new WaitForSeconds(900.0f);
	}

	/// <summary>
	/// Ids at or above MAX_NETWORKER are ignored. Only CONNECTED resets the retry count and clears
	/// loading. Any other state is just stored.
	/// </summary>
	public void ChangeNetworkState(int id, EM_NETWORK netState)
	{
		if(id >= MAX_NETWORKER) return;
		
		_networker[id].NETWORK_STATE = netState;

		if(netState == EM_NETWORK.CONNECTED)
		{
			_networker[id].CONNECTING_REQ_COUNT = 0;
			CPopupManager.Instance.ClearLoading();
		}

	}

	/// <summary>
	/// Reports false when slot 1 has not been created yet, otherwise the game Networker's CONNECTED
	/// flag.
	/// </summary>
	public static bool isGameNetConnected()
	{
		Networker _networker = getNetworker(1);
		if(_networker != null) {
			return _networker.CONNECTED;
		}

		return false;
	}
}
