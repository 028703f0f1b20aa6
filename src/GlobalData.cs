/*
 * Holds the logged-in user's session data in static members shared across the app. Most properties
 * read and write fields of one MS_DBLoginInfo2 record, _UserInfo, so replacing it in SetUserInfo
 * or InitData changes them all together. Seat and user number live in separate fields, where -1
 * means unset. InitData clears the session, and the money methods update the balances and refresh
 * the top menu's animated money display.
 */
using UnityEngine;
using System;

using SimpleJSON;


public static class GlobalData
{
	private static sbyte _bMySeat = -1;	
	public static sbyte g_bMySeat { 
		get { 
			return _bMySeat; 
		}
		set {
			_bMySeat = value;
			Debug.Log("MySeat__________" + value);
		}
	}
	/// <summary>
	/// Updated by the g_bLevel setter before the new level is stored, so it holds the level before
	/// the most recent change.
	/// </summary>
	public static byte g_bPrevLevel = 0;
	public static DateTime g_spanMonthlyPackageTimeOut;
    public static string g_fbid;

    private static int _iMyUserNo = -1;		
	public static int g_iMyUserNo {	
		get {
			return _iMyUserNo;
		}
		set {
			_iMyUserNo = value;
		}
	}		
	
	static MS_DBLoginInfo2 _UserInfo = new MS_DBLoginInfo2();	
	
	public static string g_strLoginToken {
		get {
			return _UserInfo.szLoginToken;
		}  
		set {
			_UserInfo.szLoginToken = value;
		}
	}	
			
	public static int g_iUSN {		
		get {
			return _UserInfo.nUserNo;
		}
		set {
			_UserInfo.nUserNo = value;
		}
	}	
	
	/// <summary>
	/// Total is account plus play money: 1000 and 250 give 1250; this is the value the top menu
	/// animates.
	/// </summary>
	public static long g_lTotAccount {
		get {
			return _UserInfo.n64TotalAccount + _UserInfo.n64TotalPlayMoney;
		}
	}
	
	public static long g_lAccountMoney {
		get {
			return _UserInfo.n64TotalAccount;		
		}
	}
		
	public static long tGAccountMoney;
	/// <summary>
	/// Server total that updateTopMoneyWithServerTotal moves into the account.
	/// </summary>
	public static long tSTAccountMoney;
	
	
	public static long g_lGameMoney {
		get {
			return _UserInfo.n64TotalPlayMoney;			
		}
	}
	
	public static long g_lRakeBack {
		get {
			return _UserInfo.n64RakeBack;			
		}
		set {
			_UserInfo.n64RakeBack = value;
		}
		
	}
	
	public static ushort g_usTicketCount {
		get {
			return _UserInfo.wTicketCount;          
		}
		set {
			_UserInfo.wTicketCount = value;
		}
	}

	public static long g_lFPPoint {
		get {
			return _UserInfo.n64FP;
		}
		set {
			_UserInfo.n64FP = value;
		}		
	}

	public static byte g_bLevel { 
		get {
			return _UserInfo.bUserLevel;
		}
		set {
			g_bPrevLevel = _UserInfo.bUserLevel;
			_UserInfo.bUserLevel = value;
		}		
	}
	
	public static byte g_bSiteKey  {	
		get {
			return _UserInfo.bSiteKey;
		}
		set {
			_UserInfo.bSiteKey = value;
		}		
	}
	
	public static string g_UserNick {
		get {
			return _UserInfo.osNickName;
		}	
		set {
			_UserInfo.osNickName = value;
		}
	}

	public static string g_MemorikiID = string.Empty;		
	public static string g_UserID = string.Empty;//사용자 id 저장	
	static public string g_strMonthlyPackageOrderId = string.Empty;
	static public bool g_bMonthlyPackageBoughtUser = false;
	
	// for store
	public static bool isUserLvSetted = false;
	public static int userVipLv = 0;
		
	public static void InitData() {		
		_bMySeat = -1;
		_iMyUserNo = -1;
		isUserLvSetted = false;
		userVipLv = 0;
		
		g_MemorikiID = string.Empty;
        g_fbid = null;
		g_UserID = string.Empty;
		
		LobbyManager.Instance.tUserProfile = null;

        Debug.LogWarning("GlobalData.InitData() : AssignManager.Instance = " + (AssignManager.Instance != null));

        if (AssignManager.Instance != null)	// Memory 최초 접속시 Lobby 씬에 AssignManager가 존재하지 않음
        {
            AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().goUserProfile.GetComponent<CasinoProfile>().ResetLoadedProfileTexture();
        }
		
		ClientInfo.Instance.isMgasServiceKeyExist = false;
		N_GData.instance.facebookFriendsCount = 0;
		
		// The friends manager is disposed before its reference is dropped.
		if (LobbyManager.Instance.fbFriendsManager != null)
		{
			LobbyManager.Instance.fbFriendsManager.Dispose();
			LobbyManager.Instance.fbFriendsManager = null;
		} // end if
		
		// Replaced last, so every property backed by _UserInfo reads defaults afterwards.
		_UserInfo = new MS_DBLoginInfo2();
	}
	
	public static void SetUserInfo(MS_DBLoginInfo2 info) {// MessageResponseHandler.cs
		// A null record resets the session data instead of being stored; a non-null one is kept as
		// given.
		if (info == null) {
			_UserInfo = new MS_DBLoginInfo2();
			N_GData.instance.specialOfferCompareMoney = -1;
			
			ClientInfo.Instance.isMgasServiceKeyExist = false;
			N_AchieveManager.Instance.resetBeforeBigwin();
		} // end if
		else {
			Debug.Log("______________GlobalData SetUserInfo Account:" + info.n64TotalAccount + " SeqNo:" + info.nAccountSeqNo + " GameMoney:" + info.n64TotalPlayMoney);	
			_UserInfo = info;
			AndroidManager.Instance.SendNotificationID_ANDROID();
		}
	}
	
	/// <summary>
	/// Always reports true; SeqNo is only logged, and Account replaces the stored account balance.
	/// </summary>
	public static bool SetUserAccount(long Account, int SeqNo = 0) {// MessageResponseHandler.cs
		Debug.Log("______________GlobalData Account:" + Account + " SeqNo:" + SeqNo);
		bool bChangeSeqNo = false;		
		bChangeSeqNo = true;
		lTotAccount = Account;
		return bChangeSeqNo;
	}
	
	public static void SetUserGameMoney(long lMoney) // MessageResponseHandler.cs
	{
		_UserInfo.n64TotalPlayMoney = lMoney;
	}

	/// <summary>
	/// Cached on first use by updateTopMenuMoney and not cleared by InitData.
	/// </summary>
	static PanelTopUIMenu scrTopMenu = null;
	
	private static long lTotAccount{ 
		set {
			_UserInfo.n64TotalAccount = value;
		}
	}


	public static void updateTopMenuMoney() {
		if (scrTopMenu == null) {
			scrTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
		}
		
		scrTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni(g_lTotAccount, 0.5f);
	}
	
	/// <summary>
	/// Moves the whole server total into the account and zeroes play money, so g_lTotAccount equals
	/// tSTAccountMoney: 5000 shows as 5000.
	/// </summary>
	public static void updateTopMoneyWithServerTotal() {

		userTotalAccount = tSTAccountMoney;
		userTotalPlayingAccount = 0;
		updateTopMenuMoney();
	}	
	
	
	/// <summary>
	/// Same field as g_lAccountMoney, but writable and logged on set.
	/// </summary>
	public static long userTotalAccount {
		get{
			return _UserInfo.n64TotalAccount;
		}
		set {
			_UserInfo.n64TotalAccount = value;
			Debug.Log("userTotalAccount set ..." + _UserInfo.n64TotalAccount);
		}
	}
	
	/// <summary>
	/// Same field as g_lGameMoney and SetUserGameMoney.
	/// </summary>
	public static long userTotalPlayingAccount {
		get {
			return _UserInfo.n64TotalPlayMoney;
		}
		set{
			_UserInfo.n64TotalPlayMoney = value;
		
		}
	}
}
