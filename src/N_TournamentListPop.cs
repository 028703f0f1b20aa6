/// <summary> 
///	@file N_TournamentListPop.cs 
///	@content 토너먼트 리스트 팝업
/// @date    2018-05-2910:20:28
/// </summary>
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class N_TournamentListPop : CPopupBase
{
	public static int 		selectedTournaNum = 0;		//추천탭에서 선택된 토너먼트 넘버
	public static int 		nowTournaNum = 0;			//현재 입장해 있는 토너먼트 넘버
	private static int 		_tServerTime;		//startTime 설정된 타임

	#region 추천
	public tk2dUIScrollableArea	tournaListScrollArea;							//토너먼트 리스트 스크롤
	public Transform			tournaListConetentTran; 					//토너먼트 리스트 아이템 컨텐츠
	public Transform 			tournaListItemPre; 							//토너먼트 리스트 아이템 프리팹
	private float 				tournaOneItemDis = 195;						//토너먼트 리스트 아이템간 거리
	private List<N_TournamentListItem> tournaItemList = new List<N_TournamentListItem>();	//리스트에 배치된 아이템 목록
	public SysFontText			tournamentListMsg;							//토너먼트 리스트 advice 메시지(리스트가 없을경우에 나옴)
	#endregion

	#region 히스토리 관련
	public tk2dUIToggleButtonGroup tabGroup;								//좌상단 탭 버튼 그룹
	public GameObject[]			listObjs; 									//리스트 스크롤뷰 관련 오브젝트들(컨트롤하기 위함)

	public tk2dUIScrollableArea	historyScroll;								//토너먼트 히스토리리스트 스크롤
	public Transform			historyContentTran; 						//토너먼트 히스토리 아이템 컨텐츠
	public Transform 			historyListItemPre; 						//토너먼트 히스토리 아이템 프리팹
	private float 				historyOneItemDis = 90;						//토너먼트 히스토리 아이템간 거리
	public SysFontText			historyMsg;									//토너먼트 히스토리 advice 메시지
	#endregion

	#region 블런드리스트(입장 시도 시에필요함)
	public byte blindListSeq;
	public byte blindStep;
	#endregion

    #region 토너먼트 리포트(유저수)
	public LMSC_TOURNAMENT_REPORT_RES	reportPck;							//토너먼트 리포트 관련 패킷
	#endregion

	#region 단일 정보만 요청해서 넣을 때
	// <summary>
	// 토너먼트 정보 리스트
	// </summary>
	public static LMSC_TOURNAMENT_LIST_RES _tournamentListPck = null;
	public static  LMSC_TOURNAMENT_LIST_RES tournamentListPck
	{
		get 
		{ 
			if(_tournamentListPck == null)
			{
				loadTournamentListPck();
			}
			return _tournamentListPck; 
		}
		set 
		{ 
			setTournamentListPck(value);
		}
	}

	/// <summary>
	/// 현재 토너먼트 맞는지 체크
	/// </summary>
	public static bool isNowGameSLTournament()
	{
		
		MS_TOUR_INFO tournaInfo = findTournaInfo(N_TournamentListPop.nowTournaNum);

		if(tournaInfo != null && tournaInfo.tour_state.bState == MS_TOUR_STATE.STATE.On)
			return true;

		return false;
	}

	/// <summary>
	/// 현재 토너먼트에 입장해있는지
	/// </summary>
	public static int findNowTournaNumber()
	{
		if(tournamentListPck == null)
			return 0;

		foreach(MS_TOUR_INFO info in tournamentListPck.tour_info_arr)
		{
			if(info.bBlindStep == N_GameBlindList.PlayedChannel)
			{
				for (int i = 0; i < info.bGSNo.Length; i++) 
				{
					if(info.bGSNo[i] == LobbyManager.Instance.bGameType)
					{
						return info.nTournamentNo;
					}
				}
			}
		}

		return 0;
	}

	/// <summary>
	/// 현재 토너먼트에 입장해있는지
	/// </summary>
	public static MS_TOUR_INFO findTournaInfo(int p_tournaNum)
	{
		if(tournamentListPck == null)
			return null;
		
		for(int i=0; i<tournamentListPck.tour_info_arr.Count; i++)
		{
			Debug.Log("tourna findTournaInfo " + p_tournaNum + " tournamentListPck.tour_info_arr[i].nTournamentNo " + tournamentListPck.tour_info_arr[i].nTournamentNo);
			if(p_tournaNum == tournamentListPck.tour_info_arr[i].nTournamentNo)
			{
				return tournamentListPck.tour_info_arr[i];
			}
		}
		
		return null;
	}

	/// <summary>
	/// 토너먼트예약설정됐는지 체크용
	/// </summary>
	public static int tournaReservation
	{
		get { return PlayerPrefs.GetInt("TournaReservation", 0); }
		set { PlayerPrefs.SetInt("TournaReservation", value); }
	}
	//패킷 로컬 저장 정보 로드
	private static void loadTournamentListPck()
	{
		Debug.Log("loadTournamentListPck start ");
		int tourCount = PlayerPrefs.GetInt("wTounrCount", 0);

		if(tourCount == 0)
			return;

		LMSC_TOURNAMENT_LIST_RES pck = new LMSC_TOURNAMENT_LIST_RES();
		pck.wTourCount = (ushort)tourCount;
		pck.tour_info_arr = new List<MS_TOUR_INFO>();

		for(int i=0; i<tourCount; i++)
		{
			MS_TOUR_INFO info = new MS_TOUR_INFO();
			info.nTournamentNo = PlayerPrefs.GetInt("nTournamentNo" + i, 0);
			info.n64PrizePool = long.Parse(PlayerPrefs.GetString("n64PrizePool" + i, "0"));
			info.bBlindStep = (byte)PlayerPrefs.GetInt("bBlindStep" + i, 0);
			for(int j=0; j<5; j++)
			{
				info.bGSNo[j] = (byte)PlayerPrefs.GetInt("bGSNo" + i + "_" + j, 0);
			}
			info.szTitle = PlayerPrefs.GetString("szTitle" + i, string.Empty);
			info.tStartTime = PlayerPrefs.GetInt("tStartTime"+i, 0);
			info.tLimitTime = PlayerPrefs.GetInt("tLimitTime"+i, 0);
	
			pck.tour_info_arr.Add(info);
		}

		_tournamentListPck = pck;

        Debug.Log("loadTournamentListPck complite!!  ");
	}

	public static int tServerTime
	{
		get
		{
			return _tServerTime + getServerTimeGap();
		}

		set
		{
			_tServerTime = value;
			Debug.Log("tServerTime set !!  " + tServerTime);
			PlayerPrefs.SetInt("serverTSetTime", (int)(System.DateTime.Now.Ticks / N_Utils.ONE_SEC_TICK));
		}
	}

	//로컬로 저장된 서버타임 설정과 응용프로그램 시작시에 시간차이 계산
	public static int getServerTimeGap()
	{
		int nowTime = (int)(System.DateTime.Now.Ticks / N_Utils.ONE_SEC_TICK);

		int settingTime = PlayerPrefs.GetInt("serverTSetTime", nowTime);

		return nowTime - settingTime;
	}

	//설정과 로컬저장
	private static void setTournamentListPck(LMSC_TOURNAMENT_LIST_RES p_tournamentListPck)
	{	
		Debug.Log("setTournamentListPck start " + p_tournamentListPck.wTourCount);
		_tournamentListPck = p_tournamentListPck;
		sortTournaInfo();
		//시간차이 계산안함. 대부분 1초전후
		PlayerPrefs.SetInt("wTounrCount", _tournamentListPck.wTourCount);

		if(_tournamentListPck.wTourCount == 0)
			return;
		
		for(int i=0; i<_tournamentListPck.wTourCount; i++)
		{
			Debug.Log("nTournamentNo " + _tournamentListPck.tour_info_arr[i].nTournamentNo);
			PlayerPrefs.SetInt("nTournamentNo" + i, _tournamentListPck.tour_info_arr[i].nTournamentNo);
			PlayerPrefs.SetString("n64PrizePool" + i, _tournamentListPck.tour_info_arr[i].n64PrizePool.ToString());
			PlayerPrefs.SetInt("bBlindStep" + i, _tournamentListPck.tour_info_arr[i].bBlindStep);
			for(int j=0; j<5; j++)
			{
				PlayerPrefs.SetInt("bGSNo" + i + "_" + j, _tournamentListPck.tour_info_arr[i].bGSNo[j]);
			}
			PlayerPrefs.SetString("szTitle" + i, _tournamentListPck.tour_info_arr[i].szTitle);
			PlayerPrefs.SetInt("tStartTime"+i, _tournamentListPck.tour_info_arr[i].tStartTime);
			PlayerPrefs.SetInt("tLimitTime"+i, _tournamentListPck.tour_info_arr[i].tLimitTime);
		}

		Debug.Log("setTournamentListPck complite!!! ");
    }
	#endregion

	/// <summary>
	/// 토너먼트에 들어갈 수 있는 시간대에 있는지
	/// </summary>
	public static bool isTournaActived()
	{
		if(tournamentListPck == null)
			return false;

		for(int i=0; i<_tournamentListPck.tour_info_arr.Count; i++)
		{
			if(tServerTime > _tournamentListPck.tour_info_arr[i].tStartTime && tServerTime < _tournamentListPck.tour_info_arr[i].tLimitTime)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// 해당 토너먼트의 상태를 변경
	/// </summary>
	public static void setTournaState(int p_tournaNum, MS_TOUR_STATE p_state)
	{
		//서버패킷이 이상하지만 crash시에 삭제하는부분이 구현안되어있음 tournamentListPck에서 제거해줌
		if(p_state.bState == MS_TOUR_STATE.STATE.Crash || p_state.bState == MS_TOUR_STATE.STATE.Delete)
		{
			for(int i=0; i<_tournamentListPck.tour_info_arr.Count; i++)
			{
				if(_tournamentListPck.tour_info_arr[i].nTournamentNo == p_tournaNum)
				{
					_tournamentListPck.tour_info_arr.Remove(_tournamentListPck.tour_info_arr[i]);
					if(_tournamentListPck.wTourCount > 0)
						_tournamentListPck.wTourCount --;
					
					break;
				}
			}

			sortTournaInfo();
			setTournamentListPck(_tournamentListPck);

			N_TournamentListPop tournaPop = CPopupManager.Instance.getTournamentListpop();

			if(tournaPop != null)
			{
				tournaPop.initTournaListView();
			}
		}
	}
	/// <summary>
	/// 토너먼트 정보 변경
	/// </summary>
	public static void setTournaInfo(MS_TOUR_INFO p_info)
	{
		bool find = false;

		for(int i=0; i<_tournamentListPck.tour_info_arr.Count; i++)
		{
			if(_tournamentListPck.tour_info_arr[i].nTournamentNo == p_info.nTournamentNo)
			{
				_tournamentListPck.tour_info_arr[i] = p_info;

				find = true;
			}
		}

		//리스트에 없으면 추가
		if(!find)
		{
			_tournamentListPck.tour_info_arr.Add(p_info);
		}

		sortTournaInfo();
		setTournamentListPck(_tournamentListPck);

		N_TournamentListPop tournaPop = CPopupManager.Instance.getTournamentListpop();
		
		if(tournaPop != null)
		{
			tournaPop.initTournaListView();
		}
	}

	/// <summary>
	/// 토너먼트 리스트 정렬 시작 시간 오름차순으로 정렬
	/// </summary>
	private static void sortTournaInfo()
	{
		_tournamentListPck.tour_info_arr.Sort(delegate(MS_TOUR_INFO x, MS_TOUR_INFO y) 
		                                      {return x.tStartTime.CompareTo(y.tStartTime);}
		                                      );
	}

	protected override void onShow()
	{

		tournamentListMsg.Text = StringPack.STRING_TOURNAMENT_UI_TEXTS[1];
		historyMsg.Text = StringPack.STRING_TOURNAMENT_UI_TEXTS[2];

		initTournaListView();

		startCallUserCnt();

		base.onShow();
	}

	private void startCallUserCnt()
	{
		StopCoroutine("callUserCntInterval");
		StartCoroutine("callUserCntInterval");
	}

	/// <summary>
	/// 서버시간이 지났는지 체크
	/// </summary>
	public static bool isSameTimeServerDay(int p_time)
	{
		DateTime tEpoc = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		tEpoc = tEpoc.AddSeconds(tServerTime);

		DateTime tTimeDate = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		tTimeDate = tTimeDate.AddSeconds(p_time);

		print("epoc day " + tEpoc.DayOfYear);
		print("tTimeDate day " + tTimeDate.DayOfYear);

		return tEpoc.DayOfYear == tTimeDate.DayOfYear;
	}

	/// <summary>
	/// 날짜 경과를 체크해서 day가 넘어가면 토너먼트 리스트 최신화
	/// </summary>
	public static void checkDateOver()
	{
		DateTime tEpoc = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		tEpoc = tEpoc.AddSeconds(tServerTime);

		long epocSetDate = long.Parse(PlayerPrefs.GetString("epocSetDate", "0"));
		DateTime tTime = new DateTime(epocSetDate);

		if(tEpoc.DayOfYear != tTime.DayOfYear || epocSetDate == 0)
		{
			N_TournamentListPop.sendTournaInfoReq();
		}
	}

	/// <summary>
	/// 토너먼트 정보 리스트 불러오는 req packet
	/// </summary>
	public static void sendTournaInfoReq()
	{
		Debug.Log("sendTournaInfoReq LMCS_TOURNAMENT_LIST_REQ_TAG ");
		MPCS_EMPTY packet = new MPCS_EMPTY();
		packet.HWord = FPPacket_LSMC.HPD_LOBBY;
		packet.LWord = FPPacket_LSMC.LMCS_TOURNAMENT_LIST_REQ_TAG;
		NetworkManager.SendPacketToLobby(packet);
	}

	/// <summary>
	/// 토너먼트 리스트뷰 그리기
	/// </summary>
	public void initTournaListView()
	{

		N_Utils.removeAllChild(tournaListConetentTran);
      	tournaItemList.Clear();

		//처음 들어왔을때 리스트를 바로 못받았을경우에 query를 다시 만들어줌
		if(tournamentListPck == null)
		{
			sendTournaInfoReq();
			return;
		}
		tournaListConetentTran.localPosition = Vector3.zero;
		tournaListScrollArea.ContentLength = 0;

		int listItemCount = 0;

		Debug.Log("N_TournamentListPop.tServerTime " + N_TournamentListPop.tServerTime);
		for( int i=0 ; i < tournamentListPck.tour_info_arr.Count; ++i)
		{
			Debug.Log("startTime  tournaInfoPck.tStartTime " + tournamentListPck.tour_info_arr[i].tStartTime 
			+ "tournamentListPck.tour_info_arr[i].tLimitTime " + tournamentListPck.tour_info_arr[i].tLimitTime
			+ " " + tournamentListPck.tour_info_arr[i].nTournamentNo);

			if(tournamentListPck.tour_info_arr[i].tLimitTime > tServerTime)
			{
				Transform tItem = Instantiate(tournaListItemPre) as Transform;
				tItem.parent = tournaListConetentTran;
				tItem.localPosition = Vector3.down * tournaOneItemDis * listItemCount;
				tItem.GetComponent<N_TournamentListItem>().setItem(tournamentListPck.tour_info_arr[i]);
				tournaItemList.Add(tItem.GetComponent<N_TournamentListItem>());
				tournaListScrollArea.ContentLength += tournaOneItemDis;
				listItemCount ++;
			}
		}

		if(tournaItemList.Count == 0)
		{
            tournamentListMsg.gameObject.SetActive(true);
		}else{
            tournamentListMsg.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// 서버에 유저수 요청
	/// </summary>
	public static void sendPlayingUserReq()
	{
		Debug.Log("LMCS_TOURNAMENT_REPORT_REQ_TAG send ");
		MPCS_EMPTY packet = new MPCS_EMPTY();
		packet.HWord = FPPacket_LSMC.HPD_LOBBY;
		packet.LWord = FPPacket_LSMC.LMCS_TOURNAMENT_REPORT_REQ_TAG;
		NetworkManager.SendPacketToLobby(packet);
	}		

	/// <summary>
	/// 유저수 interval
	/// </summary>
	private IEnumerator callUserCntInterval()
	{
		while(true)
		{
			sendPlayingUserReq();
			yield return new WaitForSeconds(5);
		}
	}



	#region  좌측 하단 기능 버튼
	/// <summary>
	/// 종료
	/// </summary>
	public void onClickClose()
	{
		Close();
	}

	/// <summary>
	/// 바로 팝업을 닫음 토너먼트 정보조회 할때 쓰임
	/// </summary>
	public void closeDirect()
	{
		onClose ();
	}
	
	#endregion
	



	#region 탭버튼 클릭
	/// <summary>
	/// 추천 토너먼트 or 히스토리 클릭
	/// </summary>
	public void onClickTab()
	{
		N_Utils.setObjActiveInArr (listObjs, tabGroup.SelectedIndex);

		//히스토리버튼
		if(tabGroup.SelectedIndex == 0)
		{
				
		}else{
			initTournamentHistory();
		}
	}

	/// <summary>
	/// 토너먼트히스토리리스트 초기화
	/// </summary>
	public void initTournamentHistory()
	{
		if(historyContentTran.childCount > 0)
			return;

		AndroidManager.Instance.mgasclient.Enq(

			MGASClient.MGASElement.Create()
			.SetController("/Tournament/History")
			.SetParam (new MGASClient.MGASSetParam(delegate(MGASClient.MGASElement el) {
				if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) {
					return false;
				}
				el.AddURiParam("v1").AddURiParam(GlobalData.g_iUSN);
				return true;
			} )).SetCallback(historyApiCallback)
		);
	}

	/// <summary>
	/// 콜백 초기화
	/// </summary>
	private void historyApiCallback(MGASClient.RESULT result, string text) {
		Debug.Log(string.Format("historyApiCallback => {0}", text));

		if (result == MGASClient.RESULT.SUCCESS)
		{

			SimpleJSON.JSONNode rawData = SimpleJSON.JSON.Parse(text);
			switch(rawData["ProcStat"].Value)
			{
				//00 성공
				case "00":
				{
					if (rawData["List"] == null || rawData["List"].Count == 0) {
						// 리스트가 통채로 무.
						historyMsg.gameObject.SetActive(true);
				    } else {
				        historyMsg.gameObject.SetActive(false);

						if(rawData["List"] != null)
						{
							for(int i=0; i<rawData["List"].Count; i++)
							{
								Transform tItem = Instantiate(historyListItemPre) as Transform;
								tItem.parent = historyContentTran;
								tItem.localPosition = Vector3.down * historyOneItemDis * i;
								tItem.GetComponent<N_TournamentHistoryItem>().setItem(rawData["List"][i]);

								historyScroll.ContentLength += historyOneItemDis;
							}
						}
				    }
  		  			break;
				}
			}
		}
	}
	#endregion

	#if UNITY_IOS
	public void onClickhistoryBack()
	{
		N_Utils.removeAllChild (historyContentTran);
	}
	#endif

	#region req,res 관련(블런드리스트,토너먼트리스트)
	/// <summary>
	/// 블런드리스트받은후 입장
	/// </summary>
	public void OnResponse(LMSC_M_BLINDLIST_GET_RES packet)
	{
		blindListSeq ++;
		
		CPopupManager.Instance.DeleteLoading();

		//공통 테이블 최신화
		DataManager.Instance.DownloadTableData((MD_CLIENTTYPE_ID)LobbyManager.Instance.bGameType);


		if(packet.nResult == 0)
		{
			MS_BlindInfo blindInfo = N_gameServerConnector.getBlindStep(packet.rBlindInfo, blindStep);
			
			if(blindInfo != null)
			{
				CPopupManager.Instance.AddLoading();
				GameObject.FindObjectOfType<N_gameServerConnector>().connectGame(blindInfo.wBlindOptionNo);
			}

		}
	}

	/// <summary>
	/// 토너먼트리스트 조회
	/// </summary>
	public void OnResponse(LMSC_TOURNAMENT_LIST_RES packet)
	{
		initTournaListView();
	}

	public void OnResponse(LMSC_TOURNAMENT_INFO packet)
	{
		initTournaListView();
	}

	public void OnResponse(LMSC_TOURNAMENT_STATE packet)
	{
		//sit n go 기능 수정으로 start result 대신에 사용
		if(packet.tour_state.bState == MS_TOUR_STATE.STATE.Crash || packet.tour_state.bState == MS_TOUR_STATE.STATE.Delete)
		{
			N_TournamentListPop.setTournaState(packet.nTournamentNo, packet.tour_state);
			initTournaListView();
			return;
		}

		//부분적 변경
		bool find = false;
		foreach(N_TournamentListItem item in tournaItemList)
		{
			if(item.tourInfo.nTournamentNo == packet.nTournamentNo)
			{
				item.tourInfo.tour_state.bState = packet.tour_state.bState;
				find = true;

				item.timeCheckStart();
			}
		}

		//리스트에 없으면 리스트 다시 그리기
		if(!find)
		{
			initTournaListView();
		}
	}

	public void OnResponse(LMSC_TOURNAMENT_REPORT_RES packet)
	{
		reportPck = packet;
		if(tournaItemList.Count > 0)
		{
			tournaListConetentTran.BroadcastMessage("setPlayingUserCnt");
		}
    }

	/// <summary>
	/// 토너먼트 리포트 찾기
	/// </summary>
	public MS_TOUR_REPORT findReport(int p_tournaNum)
	{
		if(reportPck == null)
		{
			return null;
		}

		for(int i=0; i<reportPck.tour_report_arr.Length; i++)
		{
			if(reportPck.tour_report_arr[i].nTournamentNo == p_tournaNum)
			{
				return reportPck.tour_report_arr[i];
			}
		}

		return null;
	}
	#endregion

	#region 예약 기능
	public void setTournaReservation()
	{
		if(tournaItemList.Count > 0)
		{
			tournaListConetentTran.BroadcastMessage("initReservationBt");
		}
	}
	#endregion
}
