/*
 * Tracks who sits at each of six table seats and shows them on six profile widgets ranked by
 * social point. Start creates one data entry per seat and binds the child widgets "user0" to
 * "user5". Seat data updates entries, then refreshProfiles sorts the list and rebinds widget i to
 * entry i, so list order is rank order, not seat order. Pictures arrive later through the
 * downloader callback.
 */
using UnityEngine;

public class EQUserManager : MonoBehaviour {

	Transform myTransform;
	EQManager eqManager;

	/// <summary>
	/// Holds one entry per seat; after the first sort its index no longer equals the seat number,
	/// so find entries with getUserData or getUserDataIndex.
	/// </summary>
	public System.Collections.Generic.List<EQSlotUserData> userDatas = new System.Collections.Generic.List<EQSlotUserData>();

	public System.Collections.Generic.List<EQSlotUserProfile> userProfiles = new System.Collections.Generic.List<EQSlotUserProfile>();
	UserPicDownLoader picDownloader;
	public GameObject socialPointResultPop;


	void Awake () {
		myTransform = transform;
		eqManager = FindObjectOfType(typeof(EQManager)) as EQManager;
		picDownloader = GetComponent< UserPicDownLoader >();
		

	}

	void initUserProfiles () {
		for(int i = 0; i < 6; i++)
		{
			userProfiles.Add(myTransform.Find("user" + i).GetComponent<EQSlotUserProfile>());
			
			EQSlotUserData newUserData = new EQSlotUserData();
			newUserData.seatNo = (sbyte)i;
			// -1 marks an empty seat, which makes it sort below seats with a point of zero or
			// more.
			newUserData.userSocialPoint = -1;
			userDatas.Add(newUserData);
		}
		
		// On non-4:3 screens the widgets are moved into two columns of three, at x -404 and 403,
		// keeping their depth.
		if(!N_Utils.is4x3Resolution())
		{
			float zPos = userProfiles[0].transform.localPosition.z;
			userProfiles[0].transform.localPosition = new Vector3(-404f, 155.4f, zPos);
			userProfiles[1].transform.localPosition = new Vector3(-404f, 2.2f, zPos);
			userProfiles[2].transform.localPosition = new Vector3(-404f, -146.13f, zPos);
			
			userProfiles[3].transform.localPosition = new Vector3(403f, 155.4f, zPos);
			userProfiles[4].transform.localPosition = new Vector3(403f, 2.2f, zPos);
			userProfiles[5].transform.localPosition = new Vector3(403f, -146.13f, zPos);
		}
	}

	// Use this for initialization
	void Start () {
		initUserProfiles();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Points are read by seat, so p_n64UserPoint[i] belongs to seat i and needs an entry for every
	/// seat; empty seats (user number 0) get -1 regardless.
	/// </summary>
	public void setUsersSoclaiPoint (long[] p_n64UserPoint) {
		for(int i = 0; i < userDatas.Count; i++)
		{
			EQSlotUserData p_userData = getUserData((sbyte)i);
			if(p_userData.userNo == 0)
			{
				p_userData.userSocialPoint = -1;
			}
			else
			{
				p_userData.userSocialPoint = p_n64UserPoint[i];
			}
		}
			
		
		refreshProfiles();
	}

	/// <summary>
	/// Seat number is the array index; seats are written without refreshing, then refreshed once.
	/// </summary>
	public void addUsersInfo (SL_SeatData[] p_userInfo) {
		for(int i = 0; i < p_userInfo.Length; i++)
		{
			addUserInfo ((sbyte) i, (MS_SeatData) p_userInfo[i], false);
		}


		

		refreshProfiles();
	}

	public EQSlotUserData getUserData (sbyte p_seatNo)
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

	/**
	 * return의 int값  -1(fail), else 진짜 데이터 인덱스.
	 */
	public int getUserDataIndex (sbyte p_seatNo)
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
	


	/// <summary>
	/// Only the empty-seat state is handled: the entry's user number becomes 0 and its point -1, so
	/// it sorts with the other empty seats. Unknown seats and other states are ignored.
	/// </summary>
	public void setSeatState (MPSC_SEAT_INFO pck)
	{
		if(pck.dwSeatState == FPDefine.MD_ST_NONE)
		{
			int userDataIndex = getUserDataIndex(pck.cSeat);

			if(userDataIndex < 0)
			{
				return;
			}
			userDatas[userDataIndex].userNo = 0;
			userDatas[userDataIndex].userSocialPoint = -1;
			refreshProfiles();
		}


	}

	/// <summary>
	/// Unlike the MS_SeatData overload, this copies the packet's social point, then still forces -1
	/// on an empty seat.
	/// </summary>
	public void addUserInfo (sbyte p_seat, MS_SL65_SEAT_DATA p_userInfo, bool isRefresh) {
		EQSlotUserData userData = getUserData(p_seat);
		
		userData.gameRank = p_userInfo.wUserRank;
		userData.name = p_userInfo.osNickName;
		userData.userAccount = p_userInfo.n64InplayMoney;
		userData.userNo = p_userInfo.nUserNo;
		userData.userSocialPoint = p_userInfo.n64UserPoint;


		if(userData.userNo == GlobalData.g_iMyUserNo)
		{
			GlobalData.g_bMySeat = p_seat;
		}

		if(userData.userNo == 0)
		{
			userData.userSocialPoint = -1;
		}
		

		// The download is keyed by user number, and setUserPicTexture matches the result back by
		// user number, not seat.
		picDownloader.downLoadTextureWithUserID(p_userInfo.nUserNo, p_userInfo.szUserID, setUserPicTexture);

		
		
	

		if(isRefresh)
			refreshProfiles();
	}


	/// <summary>
	/// Occupied seats keep their previous social point. The seat must exist, as getUserData returns
	/// null for an unknown seat.
	/// </summary>
	public void addUserInfo (sbyte p_seat, MS_SeatData p_userInfo, bool isRefresh) {
		EQSlotUserData userData = getUserData(p_seat);
		
		userData.gameRank = p_userInfo.wUserRank;
		userData.name = p_userInfo.osNickName;
		userData.userAccount = p_userInfo.n64InplayMoney;
		userData.userNo = p_userInfo.nUserNo;

		if(userData.userNo == GlobalData.g_iMyUserNo)
		{
			GlobalData.g_bMySeat = p_seat;
		}


		if(userData.userNo == 0)
		{
			userData.userSocialPoint = -1;
		}
		
		
		picDownloader.downLoadTextureWithUserID(p_userInfo.nUserNo, p_userInfo.szUserID, setUserPicTexture);



		if(isRefresh)
			refreshProfiles();
	}


	/// <summary>
	/// Sorting first puts the top-ranked player on widget 0.
	/// </summary>
	public void refreshProfiles () 
	{
		sortUserData();

		for(int i = 0; i < userProfiles.Count; i++)
		{
			userProfiles[i].setUserData(userDatas[i]);
		}
	}

	/// <summary>
	/// Orders by social point, highest first, with ties broken by name in reverse order. A null
	/// name, as on untouched empty seats that tie at -1, sorts as the lowest name.
	/// </summary>
	public void sortUserData () {
		userDatas.Sort ((x, y) =>
		               {
			if(y.userSocialPoint == x.userSocialPoint)
				return string.Compare(y.name, x.name);
			else
				return y.userSocialPoint.CompareTo(x.userSocialPoint);
		}
		               );
	}

	/// <summary>
	/// The data entry keeps the texture even when no widget currently carries that user number.
	/// </summary>
	public void setUserPicTexture (Texture2D p_texture, int p_userNo)
	{
		EQSlotUserData userData = getUserData(p_userNo);

		if(userData != null)
			userData.userPicTexture = p_texture;

		EQSlotUserProfile userProfile = getUserProfile(p_userNo);

		if(userProfile != null)
			userProfile.setPicTexture(p_texture);
	}

	/**
	 * 경고 null 반환 가능함
	 */
	public EQSlotUserProfile getUserProfile (int p_userNo) 
	{
		// First match wins, so with several empty seats at user number 0 only one widget is found.
		for(int i = 0; i < userProfiles.Count; i++)
		{
			if(userProfiles[i].userNo == p_userNo)
			{
				return userProfiles[i];
			}
		}

		return null;
	}

	public EQSlotUserData getUserData (int p_userNo) 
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




	

	public void showEmoticon(sbyte p_seat, string p_emoticonName) {

		// The seat is mapped to its user number, then to the widget showing that user; the
		// emoticon is skipped while that widget's parent sits more than 5 units off zero on y.
		EQSlotUserProfile tProfile = getUserProfile(getUserData(p_seat).userNo);

		if(tProfile != null && Mathf.Abs (tProfile.transform.parent.localPosition.y) > 5)
			return;


		if(tProfile != null)
		{
			tProfile.SetEmoticon(GameManager.Instance.GetEmoticonAnimationName(p_emoticonName));
		}
		else
		{
			Debug.Log("tprofile is null !!!!");
		}
	}

	public void showSocialResult (MPSC_SL65_POINT_PAYMENT resultData) 
	{

		socialPointResultPop.SetActive(true);
		AudioManager.Instance.SetSound(AudioManager.BET_SOUND_LIST_1_5_10.SL_ROUND_CLEAR_FX);
		N_SocialResultManager resultMng = socialPointResultPop.GetComponent< N_SocialResultManager >();
		resultMng.setCallBackObj(eqManager.gameObject);

		// Reads exactly six result rows; the local player's reward is added to the playing balance
		// and the top menu refreshed before the row is passed on.
		for(sbyte i = 0; i < 6; i++)
		{
			if(GlobalData.g_iMyUserNo == resultData.rSResultBoard[i].nUserNo)
			{
				GlobalData.userTotalPlayingAccount += resultData.rSResultBoard[i].n64Reward;
				GlobalData.updateTopMenuMoney();
			}

			N_SocialResultUserData rUserData = new N_SocialResultUserData();
			rUserData.userName = resultData.rSResultBoard[i].osNickName;
			rUserData.point = resultData.rSResultBoard[i].n64SocialPoint;
			rUserData.prize = resultData.rSResultBoard[i].n64Reward;
			rUserData.userNo = resultData.rSResultBoard[i].nUserNo;

			EQSlotUserProfile s_profile = getUserProfile(rUserData.userNo);
			



			if(s_profile != null)
			{
				rUserData.userPic = s_profile.userPic.material;
			}
			else
			{
				rUserData.userPic = null;
			}

			resultMng.setSocialResult(i, rUserData);

		}
	}


	public void inviteButtonClick (){
		if(LobbyManager.Instance.bGuest)
		{
			ButtonManager.Instance.GeustPeristalsis(null);
			return;
		}
		//친구초대 창 노출
		CPopupManager.Instance.ShowGameInvitation();
	}

} //end of class
