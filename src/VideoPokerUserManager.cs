/*
 * Keeps six seat records and six profile views, fills them from server seat packets and
 * social-point updates, and re-renders the profiles after each change. Records are looked up
 * either by seatNo or by userNo. refreshProfiles first calls sortUserData to assign ranks, then
 * hands record i to profile i. Picture downloads arrive later through setUserPicTexture and are
 * matched by userNo. Start must run initUserProfiles before any set or add method is called,
 * because those methods expect a record for every seat.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;

public class VideoPokerUserManager : MonoBehaviour {

	private Transform myTransform;

	private VideoPokerManager slotManager;
	private VideoPokerObjManager objManager;
	private UserPicDownLoader picDownloader;

	public Transform userEff;

	/// <summary>
	/// One record per seat, created in seat order by initUserProfiles; no method here reorders the
	/// list, so index i is seat i, and refreshProfiles relies on this to pair record i with profile
	/// i.
	/// </summary>
	public List<VideoPokerUserData> userDatas = new List<VideoPokerUserData>();
	public List<VideoPokerUserProfile> userProfiles = new List<VideoPokerUserProfile>();

	public bool isAttack;

	public GameObject[] finalSprObjs;

	// Use this for initialization
	void Awake () {

		myTransform = transform;

		slotManager = FindObjectOfType<VideoPokerManager>();
		objManager = FindObjectOfType<VideoPokerObjManager>();
		picDownloader = GetComponent<UserPicDownLoader>();
	}

	/// <summary>
	/// Builds six seat slots. Child transforms user0 to user5 must exist, and each is paired with a
	/// fresh record whose social point of -1 ranks it below any non-negative score.
	/// </summary>
	void initUserProfiles()
	{
		for(int i = 0; i < 6; i++)
		{
			userProfiles.Add(myTransform.Find("user" + i).GetComponent("VideoPokerUserProfile") as VideoPokerUserProfile);
			VideoPokerUserData tData = new VideoPokerUserData();
			tData.seatNo = (sbyte)i;
			tData.userSocialPoint = -1;
			tData.jackpotCount = 0;
			userDatas.Add (tData);
		}

		if(!N_Utils.is4x3Resolution())
		{

			float tZ = userProfiles[0].transform.localPosition.z;
		}
	}

	void Start()
	{
		// The result popup is loaded once, parented under the popup camera and pushed to z 90.
		// initUserProfiles follows, so seat records do not exist until Start has run.
		socialPointResultPop = AndroidManager.Instance.bundleManager.Load("slotgamepopup/socialResult");
		socialPointResultPop.GetComponent<N_NGUIBlocker>().blockObj = objManager.nguiBlockObj; 
		socialPointResultPop.transform.parent = objManager.popCameraTran;
		socialPointResultPop.transform.localPosition = Vector3.forward * 90; 

		initUserProfiles ();

	}

	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Copies the score and jackpot count for each seat; p_n64UserPoint is indexed by seat and
	/// needs at least userDatas.Count entries. The profiles are refreshed in every case, and p_init
	/// only decides the return value, which is true when some profile saw its score rise and p_init
	/// is 0.
	/// </summary>
	public bool setUsersSoclaiPoint(VP_SOCIALBOARD[] p_n64UserPoint, byte p_init = 0, bool p_isSkip = false)
    {
		for(int i = 0; i < userDatas.Count; i++)
		{
			
			VideoPokerUserData userdata = getUserData((sbyte)i);
			if (userdata.userNo == 0) {
				userdata.userSocialPoint = -1;	
			}
			else
			{
				userdata.userSocialPoint = p_n64UserPoint[i].n64SocialPoint;
			}
            
            // The jackpot count is taken even for empty seats, unlike the score.
            userdata.jackpotCount = p_n64UserPoint[i].bJackpotCount;
		}

        if (refreshProfiles(p_isSkip) && p_init == 0)
        {
            return true;
        }

        return false;

	}

    /// <summary>
    /// Same as the board overload but with bare scores, so jackpot counts keep their previous
    /// values.
    /// </summary>
    public bool setUsersSoclaiPoint(long[] p_n64UserPoint, byte p_init = 0, bool p_isSkip = false)
    {
        for (int i = 0; i < userDatas.Count; i++)
        {

            VideoPokerUserData userdata = getUserData((sbyte)i);
            if (userdata.userNo == 0)
            {
                userdata.userSocialPoint = -1;
            }
            else
            {
                userdata.userSocialPoint = p_n64UserPoint[i];
            }
        }

        if (refreshProfiles(p_isSkip) && p_init == 0)
        {
            return true;
        }

        return false;
    }

	/// <summary>
	/// Array position is taken as the seat number, and the profiles are refreshed once after all
	/// seats are filled instead of once per seat.
	/// </summary>
	public void addUsersInfo(MS_VP_SEAT_DATA[] p_userInfo)
	{
		for(int i = 0; i < p_userInfo.Length; i++)
		{
			addUserInfo((sbyte)i,p_userInfo[i],false);
		}
		refreshProfiles ();
	}

	/// <summary>
	/// The sbyte parameter selects this seat lookup; an int argument resolves to the userNo
	/// overload further down, so cast explicitly. Returns null for an unknown seat.
	/// </summary>
	public VideoPokerUserData getUserData(sbyte p_seatNo)
	{
		for(int i = 0; i < userDatas.Count; i++)
		{
			if(userDatas[i].seatNo == p_seatNo)
			{
				return userDatas[i];
			}
		}
		return null;
	}

	public int getUserDataIndex(sbyte p_seatNo)
	{
		for(int i = 0; i < userDatas.Count; i++)
		{
			if(userDatas[i].seatNo == p_seatNo)
			{
				return i;
			}
		}
		return -1;
	}

	public void setSeatState(MPSC_SEAT_INFO pck)
	{
		//유저 추가/감소
		if (pck.dwSeatState == 0) {
			// State 0 empties the seat: the record stays but loses its user and drops to -1 so it
			// sorts last. Other states leave the records untouched.
			int index = getUserDataIndex (pck.cSeat);
			if (index < 0) {
				return;
			}
			userDatas [index].userNo = 0;
			userDatas [index].userSocialPoint = -1;
			refreshProfiles ();
			return;
		} else if ((2 & pck.dwSeatState) <= 0) {
		} else {
		}
	}

	/// <summary>
	/// Fills the seat's record from a server seat entry and starts the picture download. The seat
	/// must exist, because the lookup result is used without a check. When the entry belongs to the
	/// local user, GlobalData.g_bMySeat is updated.
	/// </summary>
	public void addUserInfo(sbyte p_seat, MS_VP_SEAT_DATA p_userInfo, bool isRefresh)
	{
		VideoPokerUserData tUserData = getUserData (p_seat);
		tUserData.name = p_userInfo.osNickName;
		tUserData.userAccount = p_userInfo.n64InplayMoney;
		tUserData.userNo = p_userInfo.nUserNo;
        tUserData.jackpotCount = p_userInfo.bJackpotCount;
		tUserData.gameRank = p_userInfo.wUserRank;
        Debug.Log("attachRankPre :: userData.gameRank = " + p_userInfo.wUserRank);
		if(tUserData.userNo == GlobalData.g_iMyUserNo)
		{
			GlobalData.g_bMySeat = p_seat;
		}

		if (tUserData.userNo == 0) {
			tUserData.userSocialPoint = -1;
		}

		// The callback matches by userNo, so a picture that arrives after the seat changed hands
		// is dropped unless that user is still seated.
		picDownloader.downLoadTextureWithUserID(p_userInfo.nUserNo, p_userInfo.szUserID, setUserPicTexture);

		if (isRefresh) {
			refreshProfiles ();
		}
	}
    
    /// <summary>
    /// Same as the overload above, but this seat type carries no jackpot count, so the record keeps
    /// its previous count.
    /// </summary>
    public void addUserInfo(sbyte p_seat, MS_SeatData p_userInfo, bool isRefresh)
    {
		VideoPokerUserData tUserData = getUserData (p_seat);
		tUserData.name = p_userInfo.osNickName;
		tUserData.userAccount = p_userInfo.n64InplayMoney;
		tUserData.userNo = p_userInfo.nUserNo;
		tUserData.gameRank = p_userInfo.wUserRank;
        Debug.Log("attachRankPre :: userData.gameRank = " + p_userInfo.wUserRank);
        Debug.Log("p_userInfo.nUserNo " + p_userInfo.nUserNo + " GlobalData.g_iMyUserNo  " + GlobalData.g_iMyUserNo);
		if(tUserData.userNo == GlobalData.g_iMyUserNo)
		{
			GlobalData.g_bMySeat = p_seat;
		}

		if (tUserData.userNo == 0) {
			tUserData.userSocialPoint = -1;
		}

		picDownloader.downLoadTextureWithUserID(p_userInfo.nUserNo, p_userInfo.szUserID, setUserPicTexture);

		if (isRefresh) {
			refreshProfiles ();
		}
    }

    /// <summary>
    /// Reranks, then hands record i to profile i. Returns true if any profile reports a score
    /// increase; p_isSkip is passed through to suppress the shot effect.
    /// </summary>
    public bool refreshProfiles(bool p_isSkip = false)
    {
        bool isChange = false;
        sortUserData();
		for(int i = 0; i < userProfiles.Count; i++)
		{
            if (userProfiles[i].setUserData(userDatas[i], p_isSkip))
            {
                isChange = true;
            }
		}
        return isChange;
	}

	/// <summary>
	/// Ranks by score from high to low and breaks ties by name in reverse order; only the rank
	/// fields change, and the list itself keeps seat order. Example: scores 300, 100, 100 with
	/// names A and B on the two 100s give ranks 1, then 2 for B and 3 for A.
	/// </summary>
	public void sortUserData()
	{
		List<VideoPokerUserData> tSortedUserData = new List<VideoPokerUserData>();
		for(int i = 0; i < userDatas.Count; i++)
		{
			tSortedUserData.Add (userDatas[i]);
		}

		tSortedUserData.Sort ((VideoPokerUserData x, VideoPokerUserData y) => 
		                      {
			if(y.userSocialPoint == x.userSocialPoint)
			{
				return y.name.CompareTo(x.name);
			}
			return y.userSocialPoint.CompareTo(x.userSocialPoint);
		});

		for(int i = 0; i < tSortedUserData.Count; i++)
		{
			tSortedUserData [i].rank = i + 1;
		}

	}

	/// <summary>
	/// Download callback: updates the stored texture and the showing profile independently, each
	/// found by userNo, so either one may be missing.
	/// </summary>
	public void setUserPicTexture(Texture2D p_texture, int p_userNo)
	{
		VideoPokerUserData tUserData = getUserData(p_userNo);
		if(tUserData != null)
		{
			tUserData.userPicTexture = p_texture;
		}
			VideoPokerUserProfile tProfile = getUserProfile (p_userNo);
			if (tProfile != null) {
				tProfile.setPicTexture (p_texture);
			}
	}

	public VideoPokerUserProfile getUserProfile(int p_userNo)
	{
		for(int i = 0; i < userProfiles.Count; i++)
		{
			if(userProfiles[i].userNo == p_userNo)
			{
				return userProfiles[i];
			}
		}
		return null;
	}

	public VideoPokerUserData getUserData(int p_userNo)
	{
		for(int i = 0; i < userDatas.Count; i++)
		{
			if(userDatas[i].userNo == p_userNo)
			{
				return userDatas[i];
			}
		}
		return null;
	}

	public void showEmoticon(sbyte p_seat, string p_emoticonName)
	{
		// The sbyte argument makes this a seat lookup, followed by the profile for that seat's
		// userNo; the seat record is assumed to exist.
		VideoPokerUserProfile tProfile = getUserProfile (getUserData(p_seat).userNo);
		if (tProfile != null) {
			tProfile.SetEmoticon (GameManager.Instance.GetEmoticonAnimationName(p_emoticonName));
		} else {
			Debug.Log ("tprofile is null !!!!");
		}
	}

	public GameObject socialPointResultPop;
	public tk2dSprite socialBoardTitleSpr;

	/// <summary>
	/// Reads exactly six entries and skips those with a userNo of 0 or below. The local player's
	/// reward is added to the global playing total before the list is built.
	/// </summary>
	public void showSocialResult(MS_SOCIAL_RESULTBOARD[] resultData)
	{
		socialPointResultPop.SetActive (true);
		AudioManager.Instance.SetSound(68);
		

		N_SocialResultListType tResultListType = socialPointResultPop.GetComponent<N_SocialResultListType> ();
		tResultListType.setCallBackObj (slotManager.gameObject);
		List<N_SocialResultUserData> tUsers = new List<N_SocialResultUserData> ();
		for (int i = 0; i < 6; i++) {
			if (resultData[i].nUserNo > 0) {
				
				if(GlobalData.g_iMyUserNo == resultData[i].nUserNo)
				{
					GlobalData.userTotalPlayingAccount += resultData[i].n64Reward;
					GlobalData.updateTopMenuMoney();
				}

				N_SocialResultUserData tData = new N_SocialResultUserData(); 
				tData.userName = resultData [i].osNickName;
				tData.point = resultData [i].n64SocialPoint;
				tData.prize = resultData [i].n64Reward;
				tData.userNo = resultData [i].nUserNo;
				VideoPokerUserProfile tProfile = getUserProfile (tData.userNo);
				if (tProfile != null) {
					// Reuses the material currently on the profile picture, so the list shows
					// either the downloaded photo or the default image.
					tData.userPic = tProfile.userPic.material;
				} else {
					tData.userPic = null;
				}
				tUsers.Add (tData);
			}
		}
		tResultListType.initList (tUsers);
	}

	#region chatting

	public void inviteButtonClick()
	{
		// Guests are routed to the guest flow instead of the invitation popup.
		if (LobbyManager.Instance.bGuest)
		{
			ButtonManager.Instance.GeustPeristalsis(null);
			return;
		}
			CPopupManager.Instance.ShowGameInvitation();
	}

	#endregion

	public Transform userEffAnim()
	{
		// Each call creates a new instance; the caller owns it and must destroy it.
		Transform tUserEff = Instantiate (userEff) as Transform;
		return tUserEff;

	}

	public VideoPokerObjManager ObjManager()
	{
		return objManager;
	}

	/// <summary>
	/// Reads the displayed value from the local player's profile, which changeProfile sets from the
	/// social point, not from the record's userAccount. Returns -1 when the local player has no
	/// profile.
	/// </summary>
	public long myAccount()
	{
		long tAccount = -1;
		for(int i = 0; i < userProfiles.Count; i++)
		{
			if(GlobalData.g_iMyUserNo == userProfiles[i].userNo)
			{
				tAccount = userProfiles[i].userAccount;
			}
		}
		return tAccount;
	}
}
