/*
 * Keeps six seat records and six profile panels for a slot table. Seat packets fill records by
 * seat number. refreshProfiles sorts the records by social points and hands them to the panels in
 * rank order. Picture downloads call back later by user number. Start must build both lists before
 * any packet handler runs.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class WOJUserManager : MonoBehaviour {
	public List<WWSlotUserData> userDatas = new List<WWSlotUserData>();
	public List<WWSlotUserProfile> userProfiles = new List<WWSlotUserProfile>();
	Transform myTransform;
	WWManager wwManager;
	UserPicDownLoader picDownloader;
	public GameObject socialPointResultPop;

	// Use this for initialization
	void Awake () {
		myTransform = transform;
		wwManager = FindObjectOfType<WWManager>();
		picDownloader = GetComponent<UserPicDownLoader>();
	}
	
	void initUserProfiles() {

		// Panels come from children user0 to user5; empty seats start at -1 points so they sort
		// below real scores.
		for(int i=0; i < 6; i++) {
			userProfiles.Add(myTransform.Find("user" + i).GetComponent<WWSlotUserProfile>());
			WWSlotUserData tUser = new WWSlotUserData();
			tUser.seatNo = (sbyte)i;
			tUser.userSocialPoint = -1;
			tUser.name = string.Empty;
			userDatas.Add(tUser);
		}
	}
	
	void Start () {
		initUserProfiles();
	}

	// Update is called once per frame
	void Update () {
	}

	public void setUsersSoclaiPoint(long[] p_n64UserPoint) {
		
		// Sorting reorders the list, so each seat is looked up by number; p_n64UserPoint is
		// indexed by seat.
		for(int i=0; i<userDatas.Count; i++) {
			WWSlotUserData tUser = getUserData((sbyte)i);
			if(tUser.userNo == 0) {
				tUser.userSocialPoint = -1;
			} else {
				tUser.userSocialPoint = p_n64UserPoint[i];
			}
		}
		refreshProfiles();
	}

	public void addUsersInfo(MS_SL67_SEAT_DATA[] p_userInfo) {
		
		for(int i=0; i < p_userInfo.Length; i++) {
			addUserInfo((sbyte)i, p_userInfo[i], false);
		}
		refreshProfiles();
	}

	/// <summary>
	/// Seats are found by seatNo, not position, since sortUserData reorders the list; null for an
	/// unknown seat.
	/// </summary>
	public WWSlotUserData getUserData(sbyte p_seatNo) {
		for(int i=0; i < userDatas.Count; i++) {
			if(userDatas[i].seatNo == p_seatNo) {
				return userDatas[i];
			}
		}
		return null;
	}
	public int getUserDataIndex(sbyte p_seatNo)
	{
		for(int i=0; i < userDatas.Count; i++) {
			if(userDatas[i].seatNo == p_seatNo) {
				return i;
			}
		}
		return -1;
	}

	public void setSeatState(MPSC_SEAT_INFO pck) {
		// A seat with no state is emptied to user 0 and -1 points, then the panels redraw.
		if(pck.dwSeatState == FPDefine.MD_ST_NONE ) { // 의미없는 값
			
			int targetIndex = getUserDataIndex(pck.cSeat);
			if(targetIndex < 0)
				return;
			userDatas[targetIndex].userNo = 0;
			userDatas[targetIndex].userSocialPoint = -1;

			refreshProfiles();
		}else if( (pck.dwSeatState & FPDefine.MD_ST_SITDOWN ) > 0) {		

		}
	}

	public void addUserInfo(sbyte p_seat, MS_SL67_SEAT_DATA p_userInfo, bool isRefresh) {
		WWSlotUserData tUser = getUserData(p_seat);
		tUser.name = p_userInfo.osNickName;
		tUser.userAccount = p_userInfo.n64InplayMoney;
		tUser.userNo = p_userInfo.nUserNo;
		tUser.userSocialPoint = p_userInfo.n64UserPoint;

		if(tUser.userNo == GlobalData.g_iMyUserNo) {
			GlobalData.g_bMySeat = p_seat;
		}
		if(tUser.userNo == 0)
			tUser.userSocialPoint = -1;

		// The picture arrives later through setUserPicTexture, matched by user number.
		picDownloader.downLoadTextureWithUserID(p_userInfo.nUserNo, p_userInfo.szUserID, setUserPicTexture);

		if(isRefresh)
			refreshProfiles();
	}

	/// <summary>
	/// This overload leaves userSocialPoint unchanged for a seated user.
	/// </summary>
	public void addUserInfo(sbyte p_seat, MS_SeatData p_userInfo, bool isRefresh) {
		WWSlotUserData tUser = getUserData(p_seat);
		tUser.name = p_userInfo.osNickName;
		tUser.userAccount = p_userInfo.n64InplayMoney;
		tUser.userNo = p_userInfo.nUserNo;

		if(tUser.userNo == GlobalData.g_iMyUserNo) {
			GlobalData.g_bMySeat = p_seat;
		}

		if(tUser.userNo == 0)
			tUser.userSocialPoint = -1;

		picDownloader.downLoadTextureWithUserID(p_userInfo.nUserNo, p_userInfo.szUserID, setUserPicTexture);

		if(isRefresh)
			refreshProfiles();
	}

	public void refreshProfiles() {
		sortUserData();
		// Panel i gets the i-th record after sorting, so panel order follows rank, not seat.
		for(int i=0; i < userProfiles.Count; i++) {
			if(userProfiles[i] == null) {
				Debug.Log("userProfiles[" + i + "] is null");
			}
			if(userDatas[i] == null) {
				Debug.Log("userData[" + i + "] is null");
			}
			userProfiles[i].setUserData(userDatas[i]);
		}
	}

	public void sortUserData() {
		// Higher points first; at equal points names compare in reverse, so B comes before A.
		userDatas.Sort(delegate(WWSlotUserData x, WWSlotUserData y) {
			if(y.userSocialPoint == x.userSocialPoint) {
				return y.name.CompareTo(x.name);
			} else {
				return y.userSocialPoint.CompareTo(x.userSocialPoint);
			}
		});
	}

	public void setUserPicTexture(Texture2D p_texture, int p_userNo) {
		// An int argument picks the user-number overload of getUserData, not the seat one.
		WWSlotUserData tUser = getUserData(p_userNo);
		if(tUser != null) {
			tUser.userPicTexture = p_texture;
		}
		WWSlotUserProfile tUserProfile = getUserProfile(p_userNo);
		if(tUserProfile != null) {
			tUserProfile.setPicTexture(p_texture);
		}
	}
	
	public WWSlotUserProfile getUserProfile(int p_userNo) {
		for(int i=0; i < userProfiles.Count; i++) {
			if(userProfiles[i].userNo == p_userNo) {
				return userProfiles[i];
			}
		}
		return null;
	}
	
	public WWSlotUserData getUserData(int p_userNo) {
		for(int i=0; i < userDatas.Count; i++) {
			if(userDatas[i].userNo == p_userNo) {
				return userDatas[i];
			}
		}
		return null;
	}

	public void showEmoticon(sbyte p_seat, string p_emoticonName)
	{
		// The sbyte argument selects the seat overload; the panel is then found by that seat's
		// user number.
		WWSlotUserProfile tprofile = getUserProfile(getUserData(p_seat).userNo);
		if(tprofile != null)
		{
			tprofile.SetEmoticon(GameManager.Instance.GetEmoticonAnimationName(p_emoticonName));
		}
		else
			Debug.Log("tprofile is null !!!!");
	}

	
	
	
	public void showSocialResult(MPSC_SL67_POINT_PAYMENT resultData) {
		
		socialPointResultPop.SetActive(true);
		AudioManager.Instance.SetSound(68);
		N_SocialResultManager socialResultMan = socialPointResultPop.GetComponent<N_SocialResultManager>();
		socialResultMan.setCallBackObj(wwManager.gameObject);

		// Six board entries are read; only the local player's reward is added to the GlobalData
		// total.
		for(sbyte i = 0; i < 6; i++) {
			if(GlobalData.g_iMyUserNo == resultData.rSResultBoard[i].nUserNo)
			{
				GlobalData.userTotalPlayingAccount += resultData.rSResultBoard[i].n64Reward;	// 나로 소셜 계산된 금액 계산
				GlobalData.updateTopMenuMoney();
			}
			N_SocialResultUserData tuserResult = new N_SocialResultUserData();
			tuserResult.userName = resultData.rSResultBoard[i].osNickName;
			tuserResult.point = resultData.rSResultBoard[i].n64SocialPoint;
			tuserResult.prize = resultData.rSResultBoard[i].n64Reward;
			tuserResult.userNo = resultData.rSResultBoard[i].nUserNo;

			WWSlotUserProfile tUserProfile = getUserProfile(tuserResult.userNo);
			if(tUserProfile != null) {
				// Reuses the panel's material so the popup shows the same picture.
				tuserResult.userPic = tUserProfile.userPic.material;
			} else {
				tuserResult.userPic = null;
			}

			socialResultMan.setSocialResult(i, tuserResult);
		}
		
	}
	
	public void inviteButtonClick() {
		// Guests go to ButtonManager instead of the invitation popup.
		if(LobbyManager.Instance.bGuest)
		{
			ButtonManager.Instance.GeustPeristalsis(null);
			return;
		}
		CPopupManager.Instance.ShowGameInvitation();
		
	}
	
	
	
}
