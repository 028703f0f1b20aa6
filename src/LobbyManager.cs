/*
 * Holds lobby state in one scene-wide MonoBehaviour reached through the lazily cached Instance
 * property. That state covers buddy and Holdem ranking lists with their expected counts, popup and
 * tab selection, table and buddy UI references, object pools and connection details. The ranking
 * lists are exposed through properties whose setters replace the whole list, so FindBuddy and
 * GetActiveFriendCnt read whichever buddy list was assigned last. The Facebook friends manager is
 * created on demand and disposed when the object is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class LobbyManager : MonoBehaviour
{
    public static LobbyManager _instance = null;
    private List<MS_BuddyInfo> _listBuddy = new List<MS_BuddyInfo>();
    private List<BuddyRank> _listBuddyRank = new List<BuddyRank>();
    private List<BuddyRank> _listFBFriends = new List<BuddyRank>();
    private List<MS_BuddyInfo> _listHoldem = new List<MS_BuddyInfo>();
    /// <summary>
    /// _iDaily starts at 1 and these boolean flags start true; nothing in this class changes them.
    /// </summary>
    public int _iDaily = 1;
    public bool _bDaily = true;
    public bool bTournament = true;
    public bool bTodayTourna = true;
    public bool bFirst = true;
    public List<QuestList> _listQuest = new List<QuestList>();

    public List<MS_BuddyInfo> listBuddyRanking
    {
        get { return _listBuddy; }
        set { _listBuddy = value; }
    }

    public List<BuddyRank> listBuddyRankInfo
    {
        get { return _listBuddyRank; }
        set { _listBuddyRank = value; }
    }

    public List<BuddyRank> listFBFriends
    {
        get { return _listFBFriends; }
        set { _listFBFriends = value; }
    }

    /// <summary>
    /// Expected count stored beside the buddy ranking list; nothing here compares it with the
    /// list's actual size.
    /// </summary>
    private int _listBuddyExpectCnt;
    public int listBuddyRankingExpectCnt
    {
        get { return _listBuddyExpectCnt; }
        set { _listBuddyExpectCnt = value; }
    }

    public List<MS_BuddyInfo> listHoldemRanking
    {
        get { return _listHoldem; }
        set { _listHoldem = value; }
    }

    private int _listHoldemExpectCnt;
    public int listHoldemRankingExpectCnt
    {
        get { return _listHoldemExpectCnt; }
        set { _listHoldemExpectCnt = value; }
    }

	public bool bGuest = true;
	
    /// <summary>
    /// Integer popup selector; the POPUP_ constants below name four values, 0 to 3.
    /// </summary>
    public int PopUpType;
    public const int POPUP_INVITE_LOBBY = 0;
    public const int POPUP_GIFT = 1;
    public const int POPUP_RECEIVE = 2;
    public const int POPUP_INVITE_GAME = 3;
    
    public GameObject goCamera;
    public UIDraggableCamera goTableCamera;
    public UIDraggableCamera goBuddyCamera;

    public GameObject goTableTop;
    public GameObject goTableBottom;
    public GameObject goBuddyTop;
    public GameObject goBuddyBottom;

    public GameObject[] goList;
    public GameObject goBuddyOffset;
    public GameObject goTableOffset;

	void Start ()
    {
        
	}
    /// <summary>
    /// Disposes the friends manager and clears the field, so a later CreateFBFriendsManager call
    /// builds a new instance instead of finding the disposed one.
    /// </summary>
    void OnDestroy()
    {
        if (fbFriendsManager != null)
        {
            fbFriendsManager.Dispose();
            fbFriendsManager = null;
        }
    }
    /// <summary>
    /// Repeated calls keep the existing manager; a new one is built only while the field is null.
    /// </summary>
    public void CreateFBFriendsManager()
    {
        if (fbFriendsManager == null)
        {
            fbFriendsManager = new FBFriendsManager();
        }
    }

    public List<GameObject> lBuddy = new List<GameObject>();
    public List<GameObject> lRoomList;
    public GameObject goLobby;
    public MS_BuddyInfo msInfo;

    /// <summary>
    /// Scans the buddy ranking list in order and returns the first entry whose nUserNo matches.
    /// With duplicates the earliest entry wins, and an unknown number gives null.
    /// </summary>
    public MS_BuddyInfo FindBuddy(int iUserNo)
    {
        foreach (MS_BuddyInfo info in _listBuddy)
        {
            if (info.nUserNo == iUserNo)
            {
                return info;
            }
        }

        return null;
    }

    public static LobbyManager Instance
    {
        get
        {
            // Unity's object truth test treats a destroyed instance as missing, so the scene is
            // searched again. If no LobbyManager exists, the property returns null and searches
            // again on the next access.
            if(!_instance)
                _instance = FindObjectOfType(typeof (LobbyManager)) as LobbyManager;
            return _instance;
        }
    }

    public MS_T_GSInfo gsinfo;
    public int iTournaRoomNo;

    public UICheckButtons btnBegginer;
    public UICheckButtons btnRegular;
    public UICheckButtons btnVIP;

    public UICheckButtons btn9Filter;
    public UICheckButtons btn6Filter;
    public UICheckButtons btnEmptyFilter;
    public UICheckButtons btnFullFilter;

    public GameObject goTable;
    public UITable uiTable;
    public GameObject goBuddy;
    public GameObject[] goBuddyList;
    public GameObject[] goPool;
    public GameObject goCasinoRoom;
    public string sTicketCnt;

    public List<GameObject> _listTablePool = new List<GameObject>();
    public List<GameObject> _listBCTablePool = new List<GameObject>();
    public List<GameObject> _listBuddyPool = new List<GameObject>();
    public List<GameObject> _listMessagePool = new List<GameObject>();
    public List<GameObject> _listBCGiftPool = new List<GameObject>();

    public TapState _tapState;
    public TapState _tempTap;

    public bool bSelectOption;
    public bool bMyRank;

    public int iJoinNo;
    public GameTable joinTable;
    public GameObject goObjectPool;
    public int[] iMaxList;

    public string sendTarget;
    public int sendUser;

    public int iTournament;
    public Tourna tourna;

    public int iTicketCnt;
    public bool bCasinoButton;

    public string _svIp;
    public int _svPort;
    public byte bGameType;
    public byte bConnectType;

    public int iEnterRoomNo;

    public bool bFirstLogin;
    public bool bDailyBonus;
    public bool bSpecialOffer;
    public bool bTimeBonus;
    public Texture tUserProfile;

    public bool checkShowFacebookSharePopup;
    public FBFriendsManager fbFriendsManager;

    /// <summary>
    /// Counts entries in the same list FindBuddy searches whose nLastAccesTime is at most 48; for
    /// values 10, 48 and 49 the result is 2.
    /// </summary>
    public int GetActiveFriendCnt()
    {
        int iCnt = 0;

        foreach(MS_BuddyInfo info in listBuddyRanking)
        {
            if (info.nLastAccesTime <= 48)
            {
                iCnt++;
            }
        }

        return iCnt;
    }

    /// <summary>
    /// Lobby tabs; _tapState and _tempTap hold values of this type.
    /// </summary>
    public enum TapState
    {
        Buddy,
        Store,
        Event,
        Mission,
        Option,
    }
}
