/// <summary> 
///   @file N_gameServerConnector.cs 
///   @content (커스텀) 게임서버로 진입정보 전달 및 입장 기능
/// @date    2018-05-2910:20:28
/// </summary>
using System;
using UnityEngine;
using System.Collections;
using SimpleJSON;
using System.Collections.Generic;
/// <summary>
/// Sends a game-server info request to the lobby (or, for game-to-game moves, to the game server),
/// then connects to the returned address. One static flag, isGameServerConnect, is shared by all
/// paths to block repeated connects.
/// </summary>
public class N_gameServerConnector : MonoBehaviour
{
	/// <summary>
	/// Sent as dwReqIndex with each lobby request; nothing in this class changes it from 0.
	/// </summary>
	private uint reqIndex = 0;
	/// <summary>
	/// Table number and version from the last lobby request, kept so the API failure callback can
	/// resend the same request.
	/// </summary>
	private int iTableNo = 0;
	private int tVer = 0;

	public static bool isGameServerConnect = false;

	// LMSC_M_BLINDLIST_GET_RES.nResult (0 is a list to join from)
	public enum BLINDGET_RES
	{
		/// <summary>
		/// Matches the nResult == 0 check that N_TournamentListPop.OnResponse makes before looking
		/// up a blind step and calling connectGame.
		/// </summary>
		NORMAL = 0,
	}

	/// <summary>
	/// 게임서버 접속, lobby로 테이블 번호 전달
	/// </summary>
	public void connectGame(int iTableNo, byte bSuitedChannel = 0)
	{
		//이중 터치 방지
		if(isGameServerConnect)
			return;

		// The loading overlay stays up until OnServerInfoResult or ApiGameServerCallback clears
		// it, or until loadingInterval times out.
		CPopupManager.Instance.AddLoading();

		LobbyManager.Instance.iEnterRoomNo = iTableNo;

		// The local tVer hides the field of the same name. N_GData's stored version wins unless it
		// is 0 or -255. For example, a stored 7 sends 7, while a stored 0 sends
		// getGameVersionHigh().
		int tVer = NetworkManager.instance.getGameVersionHigh();
		if(N_GData.instance.tVer != 0 && N_GData.instance.tVer != -255)
		{
			tVer = N_GData.instance.tVer;
		}
        N_GData.instance.setLastGameData(LobbyManager.Instance.bGameType, iTableNo);

		//failed 재사용을 위해 저장
		this.iTableNo = iTableNo;
		this.tVer = tVer;

		//게임서버 정보 요청
		LMCS_M_GAMESERVER_INFO_REQ pck = new LMCS_M_GAMESERVER_INFO_REQ();
		pck.HWord = FPPacket_LSMC.HPD_MOBILE;
		pck.LWord = FPPacket_LSMC.LMCS_M_GAMESERVER_INFO_REQ_TAG;
		pck.bGameType = LobbyManager.Instance.bGameType;
		pck.nBlindOptionNo = iTableNo;
		pck.nGameServerVersion = tVer;
		pck.dwReqIndex = reqIndex;
		pck.bSuitedChannel = bSuitedChannel;
		// The loadingInterval coroutine started next is the timeout. OnResponse stops it by name
		// when the reply arrives.
		NetworkManager.SendPacketToLobby(pck);

		//혹시 모름
		StartCoroutine("loadingInterval");
	}


	/// <summary>
	/// game to game 게임서버 접속, game으로 테이블 번호 전달
	/// </summary>
	public static void connectGameToGame(int iTableNo)
	{
		//이중 터치 방지
		if(isGameServerConnect)
			return;
		
		// Unlike connectGame, this shows no loading overlay, starts no timeout and doesn't save
		// iTableNo or tVer for a retry.
		LobbyManager.Instance.iEnterRoomNo = iTableNo;
		
		int tVer = NetworkManager.instance.getGameVersionHigh();
		if(N_GData.instance.tVer != 0 && N_GData.instance.tVer != -255)
		{
			tVer = N_GData.instance.tVer;
		}
		N_GData.instance.setLastGameData(LobbyManager.Instance.bGameType, iTableNo);
		
		//게임서버 정보 요청
		MPCS_GAMESERVER_INFO_REQ pck = new MPCS_GAMESERVER_INFO_REQ();
		pck.HWord = FPPacket_R.HPD_SYS_R;
		pck.LWord = FPPacket_R.MPCS_GAMESERVER_INFO_REQ_TAG;
		pck.bGameType = LobbyManager.Instance.bGameType;
		pck.nBlindOptionNo = iTableNo;
		pck.nGameServerVersion = tVer;
		NetworkManager.SendPacketToGame(pck);
	}

	/// <summary>
	/// 게임서버 접속 상태 set
	/// </summary>
	public void setIsGameServerConnect(bool p_bool)
	{
		// Callers must reset this to false before another connect can start, because every connect
		// path returns early while it is true.
		isGameServerConnect = p_bool;
	}

	private void FailedCBSeverInfo()
	{
		CPopupManager.Instance.ClearLoading();
		CPopupManager.Instance.ShowMessageOk("FailedCBSeverInfo Error #");
	}

	/// <summary>
	/// 이동연결(테이블 번호가 이미 set되어 있는 상태여야 함)
	/// </summary>
	public void connectGame(byte bSuitedChannel = 0)
	{
		//이중 터치 방지
		if(isGameServerConnect)
			return;

		// Reads the table from LobbyManager.Instance.iEnterRoomNo, so that must already be set.
		CPopupManager.Instance.AddLoading();
		
		
		int tVer = NetworkManager.instance.getGameVersionHigh();
		if(N_GData.instance.tVer != 0 && N_GData.instance.tVer != -255)
		{
			tVer = N_GData.instance.tVer;
		}
        N_GData.instance.setLastGameData(LobbyManager.Instance.bGameType, LobbyManager.Instance.iEnterRoomNo);

		//failed를 위한 임시 저장
		this.iTableNo = LobbyManager.Instance.iEnterRoomNo;
		this.tVer = tVer;

		//게임서버 정보 요청
		LMCS_M_GAMESERVER_INFO_REQ pck = new LMCS_M_GAMESERVER_INFO_REQ();
		pck.HWord = FPPacket_LSMC.HPD_MOBILE;
		pck.LWord = FPPacket_LSMC.LMCS_M_GAMESERVER_INFO_REQ_TAG;
		pck.bGameType = LobbyManager.Instance.bGameType;
		pck.nBlindOptionNo = LobbyManager.Instance.iEnterRoomNo;
		pck.nGameServerVersion = tVer;
		pck.dwReqIndex = reqIndex;		//우주급(시간 없으니 그냥 붙여놈)
		pck.bSuitedChannel = bSuitedChannel;
		NetworkManager.SendPacketToLobby(pck);
		
		//혹시 모름
		StartCoroutine("loadingInterval");
	}


	/// <summary>
	/// The timeout is stopped first so its weak-network toast can't appear after a reply has
	/// arrived.
	/// </summary>
	public void OnResponse(LMSC_M_GAMESERVER_INFO_RES packet)
	{
		StopCoroutine("loadingInterval");
		OnServerInfoResult(packet);
	}
	
	/// <summary>
	/// Handles the game-server reply and connects to szDomainAddr. The lobby overload below
	/// connects to szServerIPV6 instead.
	/// </summary>
	public static void OnServerInfoResult(MPSC_GAMESERVER_INFO_RES packet)
	{
		//loading
		CPopupManager.Instance.ClearLoading();
		
		// The overlay is already cleared above, so a duplicate reply that returns early here
		// leaves no loading screen behind.
		if(packet.nResult == 0)
		{
			//연속 접속 방지
			if(isGameServerConnect)
				return;
			
			//입장 정보 초기화
			DataHelper.Instance().Overwrite<TargetGameTable>(new TargetGameTable(0, 0, TargetGameTable.eJoinType.ROOM_CONNECT_JOIN, 0));
			// Resets the join target to table 0 with ROOM_CONNECT_JOIN before the new connection
			// opens.
			DataHelper.Instance().Find<TargetGameTable>().tableNo = 0;
			
			//로비모드 세팅
			LobbyManager.Instance.bConnectType = 1;
			// Records the account total at the moment of connecting.
			N_GData.instance.specialOfferCompareMoney = GlobalData.g_lTotAccount;
			
			NetworkManager.ConnectToGame(packet.szDomainAddr, packet.wGameServerPort);
			
			// The flag is set only after ConnectToGame, so a non-zero nResult leaves connecting
			// open for another try.
			isGameServerConnect = true;
		}
		else
		{
			CPopupManager.Instance.ShowMessageOk(StringPack.STRING_NO_SERVER_INFO);
		}

	}

	public static void OnServerInfoResult(LMSC_M_GAMESERVER_INFO_RES packet)
	{
		//loading
		CPopupManager.Instance.ClearLoading();
		
		if(packet.nResult == 0)
		{
			//연속 접속 방지
			if(isGameServerConnect)
				return;
			
			//입장 정보 초기화
			DataHelper.Instance().Overwrite<TargetGameTable>(new TargetGameTable(0, 0, TargetGameTable.eJoinType.ROOM_CONNECT_JOIN, 0));
			DataHelper.Instance().Find<TargetGameTable>().tableNo = 0;
			
			//로비모드 세팅
			LobbyManager.Instance.bConnectType = 1;
			N_GData.instance.specialOfferCompareMoney = GlobalData.g_lTotAccount;
			
			NetworkManager.ConnectToGame(packet.szServerIPV6, packet.wGameServerPort);
			
			isGameServerConnect = true;
		}
		else
		{
			CPopupManager.Instance.ShowMessageOk(StringPack.STRING_NO_SERVER_INFO);
		}

	}

	/// <summary>
	/// 응담 실패 시에 진행(응담 받음)
	/// </summary>
	private IEnumerator loadingInterval()
	{
		// This runs only if no reply stopped the coroutine within ClientInfo.loadingIntervalTime
		// seconds.
		yield return new WaitForSeconds(ClientInfo.loadingIntervalTime);
		
		CPopupManager.Instance.ClearLoading();
		CPopupManager.Instance.ShowToastMsg(StringPack.STRING_WEAK_NETWORK);
	}
	
	/// <summary>
	/// 게임서버 정보 api 콜백(tcp cutter)
	/// </summary>
	private void ApiGameServerCallback(MGASClient.RESULT result, string text) {
		//loading delete
		StopCoroutine("loadingInterval");
		CPopupManager.Instance.ClearLoading ();
		
		if (result == MGASClient.RESULT.SUCCESS)
		{
			
			Debug.Log(string.Format("serverInfoResult => {0}", text));
			
			SimpleJSON.JSONNode rawData = SimpleJSON.JSON.Parse(text);
			// Only the string "00" is handled. Any other PROC_STAT clears the loading overlay and
			// does nothing more.
			switch (rawData["Result"]["PROC_STAT"].Value)
			{
				//00 성공
				case "00":
				{
					//연속 접속 방지
					if(isGameServerConnect)
						return;
					
					//입장 정보 초기화
					DataHelper.Instance().Overwrite<TargetGameTable>(new TargetGameTable(0, 0, TargetGameTable.eJoinType.ROOM_CONNECT_JOIN, 0));
					DataHelper.Instance().Find<TargetGameTable>().tableNo = 0;
					
					//로비모드 세팅
					LobbyManager.Instance.bConnectType = 1;
					N_GData.instance.specialOfferCompareMoney = GlobalData.g_lTotAccount;
					
					JSONNode data = rawData["List"];
					if(data != null && data.Count > 0)
					{
						string query = string.Empty;
						
						query = "GAME_SERVER_IP";
						
						// Builds of type REAL use the fixed port 8204. Other builds parse
						// GAME_SERVER_PORT from its string form.
						if(GlobalDefine._My_Developer == MY_DEVELOPER.REAL)
							NetworkManager.ConnectToGame(rawData["List"][0][query], 8204);
						else
							NetworkManager.ConnectToGame(rawData["List"][0][query], (ushort)Convert.ToInt32((string)rawData["List"][0]["GAME_SERVER_PORT"]));
						
						isGameServerConnect = true;
					}else{
						CPopupManager.Instance.ShowMessageOk(StringPack.STRING_NO_SERVER_INFO);
					}
					
  		  			break;
				}
			}
		}
		else
		{
			// When the API call fails, falls back to the lobby packet using the table and version
			// that connectGame saved. bSuitedChannel keeps its default here, and no new timeout is
			// started.
			LMCS_M_GAMESERVER_INFO_REQ pck = new LMCS_M_GAMESERVER_INFO_REQ();
			pck.HWord = FPPacket_LSMC.HPD_MOBILE;
			pck.LWord = FPPacket_LSMC.LMCS_M_GAMESERVER_INFO_REQ_TAG;
			pck.bGameType = LobbyManager.Instance.bGameType;
			pck.nBlindOptionNo = iTableNo;
			pck.nGameServerVersion = tVer;
			pck.dwReqIndex = reqIndex;
			NetworkManager.SendPacketToLobby(pck);
		}
	}

	/// <summary>
	/// Blinfoinfo 배열중에 해당하는 step 값을 찾음
	/// </summary>
	public static SimpleJSON.JSONNode getBlindStep(SimpleJSON.JSONNode p_data, int p_step)
	{
		for(int i=0; i<p_data["List"]["GAME_BLIND_INFO"].Count; i++)
		{
			// BLIND_STEP counts from 1 while p_step counts from 0. For example, BLIND_STEP "3"
			// matches p_step 2. The first match is returned, or null if none matches.
			int jsonStep = Convert.ToInt32(p_data["List"]["GAME_BLIND_INFO"][i]["BLIND_STEP"].Value) - 1;
			
			if(jsonStep == p_step)
			{
				return p_data["List"]["GAME_BLIND_INFO"][i];
			}
		}
		
		return null;
	}

	/// <summary>
	/// Blinfoinfo 배열중에 해당하는 step 값을 찾음
	/// </summary>
	public static MS_BlindInfo getBlindStep(MS_BlindInfo[] p_data, int p_step)
	{
		for(int i=0; i<p_data.Length; i++)
		{
			// Uses the same 1-based to 0-based shift as the JSON overload. For example, bBlindStep
			// 1 matches p_step 0.
			int jsonStep = p_data[i].bBlindStep - 1;
			
			if(jsonStep == p_step)
			{
				return p_data[i];
			}
		}
		
		return null;
	}
}
