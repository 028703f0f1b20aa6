using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Data kept for the whole session, shared by the lobby and the games. Made on first use and never
/// destroyed; resetData clears what belongs to one account and keeps the server settings.
/// </summary>
public class N_GData {
	public enum GAME_TYPE_CODE {
		BLACKJACK = 12,	// GAMETYPE.BLACKJACK
		SLOT = 67,		// the slot that the fourth attendance day opens (PanelBeginnerAttendance)
	}

	private static N_GData _instance = null;
	public static N_GData instance {
		get {
			if (_instance == null) {
				_instance = new N_GData();
			}
			return _instance;
		}
	}

	// Servers
	public string originLobbyIP = string.Empty;
	public int lobbyPort = 0;
	public string originGameServerIP = string.Empty;
	public int gameServerPort = 0;
	public string fastestServerIP = string.Empty;	// PingCheck's pick; empty means the original IP
	public uint dwPublicIP = 0;
	public int tVer = 0;							// dev server version picked at the splash; 0 for none
	public int connectionLogLevel = 0;

	// Login
	public int LoginType = 0;
	public bool isPreLoginPro = false;
	public bool isPreLogined = false;
	public bool isPreSceneLobby = false;
	public bool isGameQuiting = false;
	public bool isFacebookInited = false;
	public bool isFacebookTrans = false;
	public int facebookFriendsCount = 0;
	public int gcmInvitedFriendCount = 0;

	// On/off settings
	public bool isEventNoti = false;
	public bool isMemorikiStoreOn = false;
	public bool isEvviniaLoginOn = false;
	public bool isGoldenLine = false;
	public int jackpotNotificationInterval = 0;
	public int jackpotNotificationPopupDestroy = 0;
	public JSONArray gameOpenConditionByUserLv = null;

	// Payment
	public string payment_public_key = string.Empty;
	public string[] androidProductIds = null;
	public int starterPackOrderCnt = 0;
	public int dailyBonusPck = 0;

	// Games
	public uint defaultBetMoney = 0;
	public int nVideoPokerHandIdx = 1;
	public int bg_goldenBall_step = -1;
	private int lastGameId = 0;
	private int lastGameTableNo = 0;
	private Dictionary<int, int> attGameEventCodes = new Dictionary<int, int>();

	// Popups
	public bool isEventGamePop = false;
	public bool isBJEventGamePop = false;
	public bool isReviewPopped = false;
	public bool isLimmitedPopped = false;
	public long specialOfferCompareMoney = -1;
	public long reviewConditionFirstMoney = 0;
	public long reviewConditionBoughtMoney = 0;
	public long reviewConditionBonusMoney = 0;
	public bool[] TUTORIAL_COIN_DONE = new bool[7];	// tips, game lobby, invite, store, my forest, dice, exchange

	// Ads
	public int adVungle = 0;
	public int AdmobFreeEvent = -1;
	public int AdmobEventActive = 0;
	public bool AdmobPopupCheck = false;
	public bool bFirstCheck1 = true;
	public bool bFirstCheck2 = true;
	public DateTime nButtonTimer1 = DateTime.Now;
	public DateTime nButtonTimer2 = DateTime.Now;
	public int nEventStart = 0;
	public int nEventEnd = 0;
	public int nRadomCheck = 0;
	public int nRandomCount = 0;
	public int nCareCheck = 0;
	public int nCareCount = 0;
	public int nLimitSecond = 0;
	public int nEvent1MaxCount = 0;
	public int nEvent1FromChip = 0;
	public int nEvent1UpChip = 0;
	public int nEvent2MaxCount = 0;
	public int nEvent2Chip = 0;

	private string debugText = string.Empty;

	private N_GData() {
	}

	/// <summary>
	/// Clears what belongs to the signed-in account; the server address, port and version stay.
	/// </summary>
	public void resetData() {
		LoginType = 0;
		facebookFriendsCount = 0;
		gcmInvitedFriendCount = 0;
		starterPackOrderCnt = 0;
		dailyBonusPck = 0;

		defaultBetMoney = 0;
		nVideoPokerHandIdx = 1;
		bg_goldenBall_step = -1;
		lastGameId = 0;
		lastGameTableNo = 0;
		attGameEventCodes.Clear();

		isEventGamePop = false;
		isBJEventGamePop = false;
		isReviewPopped = false;
		isLimmitedPopped = false;
		specialOfferCompareMoney = -1;
		reviewConditionFirstMoney = 0;
		reviewConditionBoughtMoney = 0;
		reviewConditionBonusMoney = 0;
		TUTORIAL_COIN_DONE = new bool[7];

		adVungle = 0;
		AdmobFreeEvent = -1;
		AdmobPopupCheck = false;
		bFirstCheck1 = true;
		bFirstCheck2 = true;
	}

	/// <summary>
	/// The server found fastest by PingCheck, or p_originIP when none was found.
	/// </summary>
	public string getFastestServerIP(string p_originIP) {
		if (string.IsNullOrEmpty(fastestServerIP)) {
			return p_originIP;
		}
		return fastestServerIP;
	}

	public bool isOriginServerIP() {
		return string.IsNullOrEmpty(fastestServerIP) || fastestServerIP == originLobbyIP || fastestServerIP == originGameServerIP;
	}

	// Event code per game type; sent once on connect, then cleared to -1
	public void setAttGameEventCode(int p_gameType, int p_eventCode) {
		attGameEventCodes[p_gameType] = p_eventCode;
	}

	public int getAttGameEventCode(int p_gameType) {
		int code;
		if (attGameEventCodes.TryGetValue(p_gameType, out code)) {
			return code;
		}
		return -1;
	}

	// The last game, for the help desk and crash reports
	public void setLastGameData(int p_gameId, int p_tableNo) {
		lastGameId = p_gameId;
		lastGameTableNo = p_tableNo;
	}

	public int getLastGameId() {
		return lastGameId;
	}

	public int getLastGameTableNo() {
		return lastGameTableNo;
	}

	// When the monthly reward was taken (DateTime.Ticks); read to place the reward alarms
	public void setMonthlyRewardTime() {
		PlayerPrefs.SetString("MonthlyRewardTime", DateTime.Now.Ticks.ToString());
	}

	public string getMonthlyRewardTime() {
		return PlayerPrefs.GetString("MonthlyRewardTime", string.Empty);
	}

	/// <summary>
	/// Keeps the last debug line (server and port picked on the dev screens) and logs it.
	/// </summary>
	public void labelDebug(string p_text) {
		debugText = p_text;
		Debug.Log("[N_GData] " + debugText);
	}
}
