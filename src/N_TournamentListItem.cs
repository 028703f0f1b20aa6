/*
 * A Unity row for one tournament in the tournament list. setItem stores the MS_TOUR_INFO and fills
 * the title, prize pool and blind sprite. Each time the row is enabled, a coroutine waits a frame
 * and then sets up the reservation button and game buttons and starts timeInterval, which polls
 * N_TournamentListPop.tServerTime every 5 seconds to show either a pre-start countdown or the
 * remaining play time with a gauge. Tapping a game button checks money, client support and level
 * before loading that game's scene. The reservation buttons store the tournament number in a
 * static field and schedule an Android alarm.
 */
using UnityEngine;
using System;
using System.Collections;

public class N_TournamentListItem : MonoBehaviour
{
	public SysFontText titleTxt, prizePoolTxt;
	public tk2dTextMesh prizePool, nowPlayingUserCntTxt, lastPlayingTimeTxt, lastStartTimeTxt;
	public tk2dSprite blindSpr;
	public tk2dClippedSprite timeGage;
	public GameObject[] stateObjs;
	public GameObject viewObj;
	public Transform[] gameBts;

	bool isNowCanJoinTournament = false;
	/// <summary>
	/// Replaced by tourInfo.bGSNo in initGameBts. Its indices line up with gameBts and
	/// tourInfo.n64SmallMoney.
	/// </summary>
	byte[] gameTypes = new byte[5];
	public MS_TOUR_INFO tourInfo;

	/// <summary>
	/// Indexed by bBlindStep - 1, so blind step 1 maps to the first name. A step of 0 or above 6
	/// would be out of range.
	/// </summary>
	public static string[] blindSprNames = new string[]{"gamelist_bigginer", "gamelist_regular", "gamelist_advanced", "gamelist_superior", "gamelist_vip", "gamelist_vvip"};

	public GameObject reserVationOnBt;

	void Start()
	{
		prizePoolTxt.Text = StringPack.STRING_TOURNAMENT_UI_TEXTS[0];
	}
	void Update()
	{	
	}
	void OnEnable()
	{
		// This runs again on every re-enable, so the row's setup and timer restart each time it
		// becomes visible.
		StartCoroutine(setInterval());
	}

	public void timeCheckStart()
	{
		// The string form lets an earlier timeInterval instance be stopped, so two loops never
		// write the same labels.
		StopCoroutine("timeInterval");
		StartCoroutine("timeInterval");
	}

	bool isStart5MinLeft()
	{
		// True when the start is less than 300 seconds away, and also once the start has passed,
		// because the difference is then negative.
		return tourInfo.tStartTime - N_TournamentListPop.tServerTime < 300;
	}

	IEnumerator timeInterval()
	{
		isNowCanJoinTournament = false;
		// The running state needs a server time strictly between start and limit. A time exactly
		// equal to tStartTime falls through to the final else, which rebuilds the list.
		if(N_TournamentListPop.tServerTime > tourInfo.tStartTime && N_TournamentListPop.tServerTime < tourInfo.tLimitTime)
		{
			N_Utils.setObjActiveInArr(stateObjs, 1);
			btColorSet(false);
			isNowCanJoinTournament = true;
			while (true) 
			{
				int tNowTime = N_TournamentListPop.tServerTime;
				if(tNowTime < tourInfo.tLimitTime)
				{
					int tLastTime = tourInfo.tLimitTime - tNowTime;
					// Remaining seconds are truncated to whole minutes and then split. For
					// example, 3725 s becomes 62 min, shown as 1:02.
					tLastTime = (tLastTime / 60);
					int tHour = tLastTime / 60;
					int tMin = tLastTime % 60;

					// Under 60 s the result would read 0:00, so it is forced to 0:01 while the
					// tournament is still running.
					if(tHour == 0 && tMin == 0) tMin = 1;

					lastPlayingTimeTxt.text = string.Format("{0}:{1:00}", tHour, tMin);
					// The fraction of time remaining; the gauge shows the elapsed part. With start
					// 1000, limit 4600 and now 1900: 2700/3600 = 0.75, so the clip width is 0.25.
					float persent = (float)(tourInfo.tLimitTime - tNowTime) /  (float)(tourInfo.tLimitTime - tourInfo.tStartTime);
					timeGage.ClipRect = new Rect(0, 0, 1.0f - persent, 1);
				}
				else
				{
					// Once the limit passes, the list popup is asked to rebuild its view and this
					// loop ends.
					CPopupManager.Instance.getTournamentListpop().initTournaListView();
					yield break;
				}
				yield return new WaitForSeconds(5f);
			}
		}
		else if(N_TournamentListPop.tServerTime < tourInfo.tStartTime)
		{
			N_Utils.setObjActiveInArr(stateObjs, 0);
			btColorSet(true);
			isNowCanJoinTournament = false;
			int tLastTime;
			int tHour;
			int tMin;

			// Before the start, the play-time label shows the tournament's total length rather
			// than a remaining time.
			int tournaTime = tourInfo.tLimitTime - tourInfo.tStartTime;
			tournaTime = (tournaTime / 60);
			int tournaTimeHour = tournaTime / 60;
			int tournaTimeMin = tournaTime % 60;
			
			if(tournaTimeHour == 0 && tournaTimeMin == 0) tournaTimeMin = 1;
			
			lastPlayingTimeTxt.text = string.Format("{0}:{1:00}", tournaTimeHour, tournaTimeMin);

			timeGage.ClipRect = new Rect(0, 0, 0, 1);
			
			while (true) 
			{
				int tNowTime = N_TournamentListPop.tServerTime;
				if(tNowTime > tourInfo.tStartTime)
				{
					// When the start passes, the timer restarts only if the tournament state is
					// On, which moves it into the running branch. Otherwise the loop ends with the
					// waiting display left in place.
					if(tourInfo.tour_state.bState == MS_TOUR_STATE.STATE.On) timeCheckStart();
					yield break;
				}

				// Adding 60 before truncating counts a partial minute up. For example, 125 s left
				// gives 185/60 = 3, shown as 0H:03M.
				tLastTime = tourInfo.tStartTime - tNowTime + 60;
				tLastTime = (tLastTime / 60);
				tHour = tLastTime / 60;
				tMin = tLastTime % 60;
				if(tHour == 0 && tMin == 0) tMin = 1;

				lastStartTimeTxt.text = string.Format("{0}H:{1:00}M", tHour, tMin);
				// Hides the reservation button's parent once fewer than 5 minutes remain before
				// the start.
				reserVationOnBt.transform.parent.gameObject.SetActive(!isStart5MinLeft());
				yield return new WaitForSeconds(5f);
			}
		}
		else
		{
			CPopupManager.Instance.getTournamentListpop().initTournaListView();
		}
	}

	public void setItem(MS_TOUR_INFO p_info)
	{
		tourInfo = p_info;
		titleTxt.Text = tourInfo.szTitle;
		prizePool.text = GameManager.Instance.ToStringMoney(tourInfo.n64PrizePool);
		Debug.Log ("tourInfo.bBlindStep " + (tourInfo.bBlindStep - 1));
		blindSpr.SetSprite(blindSprNames[tourInfo.bBlindStep - 1]);
	}

	public void initReservationBt()
	{
		// The reserve button is shown unless this tournament is the one held in the static
		// reservation.
		reserVationOnBt.SetActive(tourInfo.nTournamentNo != N_TournamentListPop.tournaReservation);
	}

	IEnumerator setInterval()
	{
		yield return 0;
		// With no tourInfo yet, nothing is set up; the next enable tries again.
		if(tourInfo == null) yield break;

		viewObj.SetActive(true);
		initReservationBt();
		initGameBts(tourInfo.bGSNo);
		timeCheckStart();
	}

	/// <summary>
	/// Returns true when the button is locked by level. Checks run in order: the per-game level
	/// from gameOpenConditionByUserLv, then the tournament's blind level limit, then whether the
	/// scene is cached. If the condition list is null, it returns false without touching the
	/// button. A lock shows the levelLimit label, hides downSpr and darkens the button.
	/// </summary>
	bool checkUserLvLimit(Transform p_item, byte p_gameType)
	{
		if(N_GData.instance.gameOpenConditionByUserLv == null) return false;

		foreach(SimpleJSON.JSONNode node in N_GData.instance.gameOpenConditionByUserLv)
		{
			if(node["gameType"].AsInt == p_gameType)
			{
				if(GlobalData.g_bLevel < node["usrLv"].AsInt)
				{
					p_item.Find("levelLimit").gameObject.SetActive(true);
					p_item.Find("levelLimit/lv").GetComponent<tk2dTextMesh>().text = node["usrLv"].Value;
					p_item.Find("downSpr").gameObject.SetActive(false);
					btColorSetWithIndex(true, getGameIndex(p_gameType));
					return true;
				}
			}
		}

		if(GlobalData.g_bLevel < tourInfo.getBlindLvLimit())
		{
			p_item.Find("levelLimit").gameObject.SetActive(true);
			p_item.Find("levelLimit/lv").GetComponent<tk2dTextMesh>().text = tourInfo.getBlindLvLimit().ToString();
			p_item.Find("downSpr").gameObject.SetActive(false);
			btColorSetWithIndex(true, getGameIndex(p_gameType));
			return true;
		}

		if(SceneManager.Instance.IsCachedScene(p_gameType))
		{
			p_item.Find("downSpr").gameObject.SetActive(false);
		}
		else
		{
			// An uncached scene shows an empty download dial on the button and tries to brighten
			// it.
			p_item.Find("downSpr").gameObject.SetActive(true);
			tk2dRadialSprite radial = p_item.Find("downSpr").GetComponent<tk2dRadialSprite>();
			radial.SetSprite("quest_download");
			radial.Value = 0;

			btColorSetWithIndex(false, getGameIndex(p_gameType));
		}

		return false;
	}

	void initGameBts(byte[] p_gameNums)
	{
		// p_gameNums must be no longer than gameBts or n64SmallMoney. A type of 0 hides its
		// button.
		gameTypes = p_gameNums;
		for(int i = 0; i < p_gameNums.Length; ++i)
		{
			// The button is named after its game type so moveOtherGame can parse the type back
			// from the tapped item.
			gameBts[i].name = p_gameNums[i].ToString();
			gameBts[i].gameObject.SetActive(gameTypes[i] != 0);
			gameBts[i].Find("minbet").GetComponent<SysFontText>().Text = N_Utils.makeMoneyString(tourInfo.n64SmallMoney[i]);
				
			int tIndex = N_LobbyManager.getLobbyGameIndexByGameType(p_gameNums[i]);
			// An index of -1 means this client does not know the game type, so the button shows
			// the update icon instead.
			if(tIndex == -1)
			{
				gameBts[i].Find("levelLimit").gameObject.SetActive(false);
				gameBts[i].Find("downSpr").gameObject.SetActive(false);
				gameBts[i].GetComponent<tk2dSprite>().SetSprite("quest_update");

				continue;
			}


			checkUserLvLimit(gameBts[i], gameTypes[i]);
			
			gameBts[i].GetComponent<tk2dSprite>().SetSprite(N_QuestPopItem.GetQuestIconName(p_gameNums[i]));
		}
	}

	#region 게임아이콘 이벤트

	void btColorSet(bool p_isDark)
	{
		for(int i = 0; i < gameBts.Length; ++i) btColorSetWithIndex(p_isDark, i);
	}

	/// <summary>
	/// Dark is 0.6 grey and light is white. Brightening is skipped while levelLimit is shown, and
	/// darkening is skipped while downSpr is visible.
	/// </summary>
	void btColorSetWithIndex(bool p_isDark, int p_index)
	{
		float color = 1.0f;
		if(p_isDark) color = 0.6f;

		if(!p_isDark)
		{
			if(!gameBts[p_index].Find("levelLimit").gameObject.activeSelf)
			{
				gameBts[p_index].GetComponent<tk2dSprite>().color = new Color(color, color, color);
			}
		}
		else if (!gameBts[p_index].Find("downSpr").gameObject.activeSelf)
		{
			gameBts[p_index].GetComponent<tk2dSprite>().color = new Color(color, color, color);
		}
	}

	public void checkUserLvLimitAll()
	{
		for(int i = 0; i < gameTypes.Length; ++i)
		{
			checkUserLvLimit(gameBts[i], gameTypes[i]);
		}
	}

	public void moveOtherGame(tk2dUIItem p_item)
	{
		// Set after a scene load starts and never cleared in this class, so later taps are
		// ignored.
		if(nowMovingOtherGame) return;

		bGameType = byte.Parse(p_item.name);

		// The button's minimum bet is compared with the player's total balance.
		if(tourInfo.n64SmallMoney[getGameIndex(bGameType)] > GlobalData.g_lTotAccount)
		{
			CPopupManager.Instance.ShowMessageOk(StringPack.STRING_SYS_ENOUGH_MONEY_FOR_SITDOWN, obj =>
			                                     {
				PopupManager.Instance.ShowStore();
			}, CPopupManager.POPUP_TYPE.OK);
			return;
		}

		int tIndex = N_LobbyManager.getLobbyGameIndexByGameType(bGameType);
		if(tIndex == -1)
		{
			CPopupManager.Instance.getTournamentListpop().closeDirect();
			CPopupManager.Instance.showClientUpdateMsg();
			return;
		}

		if(p_item.transform.Find("levelLimit").gameObject.activeSelf)
		{
			CPopupManager.Instance.ShowToastMsg(string.Format(StringPack.STRING_LOW_USER_LEVEL, p_item.transform.Find("levelLimit/lv").GetComponent<tk2dTextMesh>().text), 1.0f);
			return;
		}

		LobbyManager.Instance.bGameType = bGameType;
		// The popup receives a zero-based blind step, while PlayedChannel keeps the one-based
		// value.
		CPopupManager.Instance.getTournamentListpop().blindStep = (byte)(tourInfo.bBlindStep - 1);
		N_GameBlindList.PlayedChannel = tourInfo.bBlindStep;
		N_TournamentListPop.nowTournaNum = tourInfo.nTournamentNo;
		N_TournamentListPop.selectedTournaNum = tourInfo.nTournamentNo;
		CasinoLobby.isForBlindType = 1;
		// The button's download dial is passed along so the load can show its progress.
		SceneManager.Instance.StartInGameSceneWithLoadFromCacheOrDownload(bGameType, FindObjectOfType<CasinoLobby>().gameObject, "gameDownCallBack",
		                                                                  p_item.transform.Find("downSpr").GetComponent<tk2dRadialSprite>());
		nowMovingOtherGame = true;
	}
	#endregion

	int getGameIndex(int p_gameType)
	{
		for(int i = 0; i < gameTypes.Length; ++i)
		{
			// An unknown type falls back to index 0, the first button.
			if(gameTypes[i] == p_gameType) return i;
		}
		return 0;
	}

	private float parentYPos;
	public void onPressMoveGame()
	{
		parentYPos = transform.parent.localPosition.y;
	}

	public void onReleaseMoveGame(tk2dUIItem p_item)
	{
		// The parent's y is compared between press and release. Movement under 10 units counts as
		// a tap rather than a scroll drag.
		if(Mathf.Abs(parentYPos - transform.parent.localPosition.y) < 10)
		{
			moveOtherGame(p_item);
		}
	}

	private byte bGameType;
	private uint blindListSeq;
	private bool nowMovingOtherGame = false;
	public void gameDownCallBack()
	{
		// Brightens the chosen game's button after its download finishes.
		btColorSetWithIndex(false, getGameIndex(bGameType));
	}

	private void getGameBlindList()
	{
		LMCS_M_BLINDLIST_GET_REQ sendPacket = new LMCS_M_BLINDLIST_GET_REQ();
		sendPacket.HWord = FPPacket_LSMC.HPD_MOBILE;
		sendPacket.LWord = FPPacket_LSMC.LMCS_M_BLINDLIST_GET_REQ_TAG;
		// Sends the current blindListSeq and chosen game type to the lobby, and shows a loading
		// indicator.
		sendPacket.dwReqIndex = blindListSeq;
		sendPacket.bGameType = bGameType;

		NetworkManager.SendPacketToLobby(sendPacket);
		PopupManager.Instance.AddLoading();
	}

	public void setPlayerCnt(int p_userCnt)
	{
		nowPlayingUserCntTxt.text = p_userCnt.ToString();
	}

	public void setPlayingUserCnt()
	{
		MS_TOUR_REPORT reportInfo = CPopupManager.Instance.getTournamentListpop().findReport(tourInfo.nTournamentNo);
		// When no report exists for this tournament, the player-count label is left unchanged.
		if(reportInfo != null)
		{
			Debug.Log ("reportInfo.nPlyaerCount " + reportInfo.nPlyaerCount);
			nowPlayingUserCntTxt.text = reportInfo.nPlyaerCount.ToString();
		}
	}

	#region 예약하기 버튼
	public void onPressItemBt()
	{
		parentYPos = transform.parent.localPosition.y;
	}
	
	public void onReleaseItemBt(tk2dUIItem p_item)
	{
		if(Mathf.Abs(parentYPos - transform.parent.localPosition.y) < 10)
		{
			switch(p_item.name)
			{
			case "reservationOnBt":
				onReservation();
				break;
			case "reservationOffBt":
				offReservation();
				break;
			}
		}
	}

	public void onReservation()
	{
		reserVationOnBt.SetActive(false);
		N_TournamentListPop.tournaReservation = tourInfo.nTournamentNo;
		CPopupManager.Instance.getTournamentListpop().setTournaReservation();
		CPopupManager.Instance.ShowToastMsg(StringPack.STRING_TOURNAMENT_RESERVATION, 3.0f, 30);

		// Sets an alarm for 5 minutes before the start: the seconds until the start, minus 300,
		// are truncated to minutes and added to the local clock, then encoded as HHMM. For
		// example, 3900 s gives 60 min; at 14:20 local time, the alarm is 1520.
		int timeMinAfter5Min = tourInfo.tStartTime - N_TournamentListPop.tServerTime - 300;
		timeMinAfter5Min = (timeMinAfter5Min / 60);
		int tHour = timeMinAfter5Min / 60;
		int tMin = timeMinAfter5Min % 60;
		DateTime alarmAt = DateTime.Now.AddHours(tHour).AddMinutes(tMin);
		int alarmTime = alarmAt.Hour * 100 + alarmAt.Minute;

		// Alarm id 9 is released before being set, so a new reservation replaces the previous
		// alarm.
		AndroidManager.Instance.RealeseAlarm(9);
		AndroidManager.Instance.SetAlarm(9, 250, alarmTime, 1, 0, 0);
	}

	public void offReservation()
	{
		// Clearing the reservation to 0 makes initReservationBt show the reserve button for any
		// tournament with a non-zero number.
		N_TournamentListPop.tournaReservation = 0;
		AndroidManager.Instance.RealeseAlarm(9);
		reserVationOnBt.SetActive(true);
	}
	#endregion
}
