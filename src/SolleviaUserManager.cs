/*
 * Keeps the per-seat data of a six-seat table and the six profile views that show it. Start builds
 * six empty seat records and finds profile children named user0 to user5, so seat updates work
 * only after Start. Server packets then fill or clear records through addUserInfo, setSeatState
 * and setUsersSoclaiPoint. refreshProfiles ranks the records by social point and hands record i to
 * profile i. Pictures download asynchronously and are matched back by user number; getUserData has
 * a seat overload (sbyte) and a user-number overload (int), chosen by the argument's type.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Keeps one SolleviaUserData and one SolleviaUserProfile for each of the six seats and keeps the profiles
/// in step with the seat data.
/// </summary>
public class SolleviaUserManager : MonoBehaviour {
	public List<SolleviaUserData> userDatas			= new List<SolleviaUserData>();
	public List<SolleviaUserProfile> userProfiles	= new List<SolleviaUserProfile>();
	
	private Transform myTransform;
	private SolleviaSlotManager slotManager;
	private SolleviaSlotObjManager objManager;
	private UserPicDownLoader picDownloader;
	
	public Transform userEff;
	
	public bool isAttack;
	
	public GameObject[] finalSprObjs;
	public tk2dSprite socialBoardTitleSpr;
	
	public GameObject socialPointResultPop;

	void Awake () {
		myTransform = transform;
		slotManager = GameObject.FindObjectOfType<SolleviaSlotManager>();
		objManager = GameObject.FindObjectOfType<SolleviaSlotObjManager>();
		picDownloader = GetComponent<UserPicDownLoader>();
	}

	/// <summary>
	/// A social point of -1 marks a seat with no user and sorts below any real score.
	/// </summary>
	void initUserProfiles () {
		for (int i = 0; i < 6; i++) {
			userProfiles.Add(myTransform.Find("user" + i).GetComponent<SolleviaUserProfile>());
			
			SolleviaUserData tSolleviaUserData 	= new SolleviaUserData();
			tSolleviaUserData.seatNo 		= (sbyte)i;
			tSolleviaUserData.userSocialPoint = -1;
			userDatas.Add(tSolleviaUserData);
		}

		if(!N_Utils.is4x3Resolution())
		{
			float tmpSavePosZ = userProfiles[0].transform.localPosition.z;
		}
	}
	
	void Start () {
		socialPointResultPop = AndroidManager.Instance.bundleManager.Load("slotgamepopup/socialResult");
		socialPointResultPop.GetComponent<N_NGUIBlocker>().blockObj = objManager.nguiBlockObj;
		socialPointResultPop.transform.parent = objManager.popCameraTran;
		socialPointResultPop.transform.localPosition = Vector3.forward * 90f;
		initUserProfiles();
	}
	
	void Update () {
				
	}
	
	/**
	 * param	: user's seat information
	 * desc		: save to user's Data
	 */
	public bool setUsersSoclaiPoint (Int64[] p_n64UserPoint , byte p_init = 0 , bool p_isSkip = false) {
		// p_n64UserPoint is read by seat position, so it needs at least one entry per seat; seats
		// with user number 0 get -1 whatever the array holds.
		for(int i=0; i < userDatas.Count; i++) {
			SolleviaUserData tUserData = getUserData((sbyte)i);
			
			if(tUserData.userNo == 0) {
				tUserData.userSocialPoint = -1;
			} else {
				tUserData.userSocialPoint = p_n64UserPoint[i];
			}
		}
		
		// Profiles are refreshed even when p_init is nonzero, but only p_init 0 lets a prize
		// report reach the caller.
		if(refreshProfiles(p_isSkip) && p_init == 0) {
			return true;
		}
		return false;
	}
	
	public void addUsersInfo (SL_SeatData[] p_userInfo) {
		for (int i = 0; i < p_userInfo.Length; i++) {
			// Entry i goes to seat i, and one refreshProfiles call follows after all seats are
			// copied.
			addUserInfo ((sbyte)i , p_userInfo[i] , false);
		}

		refreshProfiles();		
	}
	
	/**
	 * param	: index number => 0 ~ userData list's count
	 * desc		: user list's index 
	 */
	public SolleviaUserData getUserData(sbyte p_seatNo) {
		for (int i = 0; i < userDatas.Count; i++) {
			if (userDatas[i].seatNo == p_seatNo) {
				return userDatas[i];
			}
		}
		
		return null;
	}
	
	public int getUserDataIndex(sbyte p_seatNo) {		
		for (int i = 0; i < userDatas.Count; i++) {
			if (userDatas[i].seatNo == p_seatNo) {
				return i;
			}
		}
		
		return -1;
	}
	
	public void setSeatState(MPSC_SEAT_INFO pck) {
		// State 0 empties the seat; a seat with no record is ignored.
		if(pck.dwSeatState == 0) {
			int tIndex = getUserDataIndex(pck.cSeat);
			if (tIndex < 0) {
				return;
			}
			
			userDatas[tIndex].userNo = 0;
			userDatas[tIndex].userSocialPoint = -1;
			refreshProfiles(false);
		} else if((2 & pck.dwSeatState) > 0) {
		}
	}
	
	public void addUserInfo (sbyte p_seat , SL_SeatData p_userInfo , bool isRefresh) {		
		// p_seat is an sbyte, so this is the seat lookup, and the seat's record has to exist.
		SolleviaUserData 	tSolleviaUserData 		= getUserData(p_seat);
		
		tSolleviaUserData.gameRank 				= p_userInfo.wUserRank;
		
		tSolleviaUserData.name 					= p_userInfo.osNickName;		
		tSolleviaUserData.userAccount			= p_userInfo.n64InplayMoney;
		tSolleviaUserData.userNo				= p_userInfo.nUserNo;		
		tSolleviaUserData.userSocialPoint 		= p_userInfo.n64UserPoint;
		
		// Records this client's seat when the incoming user is the local user.
		if(tSolleviaUserData.userNo == GlobalData.g_iMyUserNo) {
			GlobalData.g_bMySeat = p_seat;
		}
		if(tSolleviaUserData.userNo == 0) {
			tSolleviaUserData.userSocialPoint = -1;
		}
		
		picDownloader.downLoadTexture(p_userInfo.nUserNo , (setUserPicTexture));
		
		if(isRefresh) {
			refreshProfiles();		
		}
	}
	
	/// <summary>
	/// Works like the SL_SeatData overload, but the social point keeps its old value unless the
	/// seat is empty, in which case it is set to -1.
	/// </summary>
	public void addUserInfo (sbyte p_seat , MS_SeatData p_userInfo , bool isRefresh) {		
		SolleviaUserData 	tSolleviaUserData 		= getUserData(p_seat);
		
		tSolleviaUserData.gameRank 				= p_userInfo.wUserRank;
		
		tSolleviaUserData.name 					= p_userInfo.osNickName;		
		tSolleviaUserData.userAccount			= p_userInfo.n64InplayMoney;
		tSolleviaUserData.userNo				= p_userInfo.nUserNo;		
		
		if(tSolleviaUserData.userNo == GlobalData.g_iMyUserNo) {
		  GlobalData.g_bMySeat = p_seat;
		}
		if(tSolleviaUserData.userNo == 0) {
			tSolleviaUserData.userSocialPoint = -1;
		}
		
		picDownloader.downLoadTexture(p_userInfo.nUserNo , (setUserPicTexture));
		
		if(isRefresh) {
			refreshProfiles();		
		}
	}
	
	public bool refreshProfiles(bool p_isSkip = false) {
		bool tIsPrizeGet = false;
		sortUserData();
		
		for(int i=0; i < userProfiles.Count; i++) {
			// Pairs record i with profile i by list position; the result is true if any profile's
			// setUserData returns true.
			if(userProfiles[i].setUserData (userDatas[i] , p_isSkip)){
				tIsPrizeGet = true;
			}
		}
		return tIsPrizeGet;
	}
	
	/// <summary>
	/// Ranks records without reordering userDatas: the copy holds the same record objects, so the
	/// ranks land on them. Order is social point descending, with ties broken by name descending;
	/// e.g. points 500, 300 and -1 give ranks 1, 2 and 3, and two users on 300 named "b" and "a"
	/// put "b" first.
	/// </summary>
	public void sortUserData () {
		List<SolleviaUserData> tList = new List<SolleviaUserData>();
		
		for(int i=0; i < userDatas.Count; i++) {
			tList.Add(userDatas[i]);
		}
		
		tList.Sort( delegate (SolleviaUserData x , SolleviaUserData y) {
			if(y.userSocialPoint == x.userSocialPoint) {
				return y.name.CompareTo(x.name);
			} 
			return (y.userSocialPoint).CompareTo(x.userSocialPoint);
		});
		
		for(int i=0; i < tList.Count; i++) {
			tList[i].rank = i + 1;
		}
	}
	
	/// <summary>
	/// p_userNo is an int, so both lookups match by user number, not seat; a user whose record or
	/// profile is gone when the download ends is skipped.
	/// </summary>
	public void setUserPicTexture (Texture2D p_texture , int p_userNo) {
		SolleviaUserData tSolleviaUserData = getUserData(p_userNo);
		if (tSolleviaUserData != null) {
			tSolleviaUserData.userPicTexture = p_texture;
		}
		
		SolleviaUserProfile tSolleviaUserProfile = getUserProfile(p_userNo);
		if (tSolleviaUserProfile != null) {
			tSolleviaUserProfile.setPicTexture(p_texture);
		}
	}
	
	public SolleviaUserProfile getUserProfile(int p_userNo) {
		for (int i = 0; i < userProfiles.Count; i++) {
			if (userProfiles[i].userNo == p_userNo) {
				return userProfiles[i];
			}
		}

		return null;
	}

	public SolleviaUserData getUserData(int p_userNo) {
		for (int i = 0; i < userDatas.Count; i++) {
			if (userDatas[i].userNo == p_userNo) {
				return userDatas[i];
			}
		}
		
		return null;
	}

	#region on game invite button event handler function
	public void inviteButtonClick()
	{
		//if is a guest user, return and output a guide-message.
		if(LobbyManager.Instance.bGuest)
		{
			ButtonManager.Instance.GeustPeristalsis(null);
			return;
		}
		
		CPopupManager.Instance.ShowGameInvitation();
	}
	#endregion
	
	#region for show emotion at profile
	public void showEmoticon(sbyte p_seat , string p_emoticonName) {
		// p_seat is an sbyte, so the seat overload finds the record, and its user number then
		// finds the profile.
		SolleviaUserProfile tProfile = getUserProfile(getUserData(p_seat).userNo);
		
		//in background or background-rolling
		if(tProfile != null && Mathf.Abs(tProfile.transform.parent.localPosition.y) > 5f) {
			return;
		} 
		
		if(tProfile != null) {
			tProfile.SetEmoticon(GameManager.Instance.GetEmoticonAnimationName(p_emoticonName));
		} else {
			Debug.Log("tprofile is null !!!!");
		}
	}
	#endregion 
	
	#region Social Point Result
	public void showSocialResult (MPSC_SL89_POINT_PAYMENT resultData) {
		socialPointResultPop.SetActive(true);		
		AudioManager.Instance.SetSound(AudioManager.Bgm.SOCIAL_POINT_POPUP);
		N_SocialResultListType tResultType = socialPointResultPop.GetComponent<N_SocialResultListType>();
		tResultType.setCallBackObj(slotManager.gameObject);
		List<N_SocialResultUserData> tDatas = new List<N_SocialResultUserData>();
		
		// Only result rows with a positive user number are listed; the local user's reward is also
		// added to the playing balance here.
		for(sbyte i=0; i < 6; i++) {
			if(resultData.rSResultBoard[i].nUserNo > 0){
			  //only me(not guest) decrease chip money right now
			  if(GlobalData.g_iMyUserNo == resultData.rSResultBoard[i].nUserNo){
				GlobalData.userTotalPlayingAccount += resultData.rSResultBoard[i].n64Reward;
				GlobalData.updateTopMenuMoney();
			  }

			  N_SocialResultUserData tData = new N_SocialResultUserData();
			  tData.userName = resultData.rSResultBoard[i].osNickName;
			  tData.point = resultData.rSResultBoard[i].n64SocialPoint;
			  tData.prize = resultData.rSResultBoard[i].n64Reward;
			  tData.userNo = resultData.rSResultBoard[i].nUserNo;
			  
			  SolleviaUserProfile tProfile = getUserProfile(tData.userNo);
			  if(tProfile != null) {
			  	// The profile's picture material is reused; users without a matching profile get
			  	// no picture.
			  	tData.userPic = tProfile.userPic.material;
			  } else {
			  	tData.userPic = null;
			  }
			  tDatas.Add(tData);
			}
		}
		tResultType.initList(tDatas);
	}
	#endregion

	#region gameUserSpward animation
	public Transform userEffAnim() {
		// Returns an unparented copy of userEff, which the caller has to place.
		Transform userEff2 = UnityEngine.Object.Instantiate(userEff) as Transform;
		return userEff2;
	}
	#endregion
}
