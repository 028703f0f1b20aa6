/*
 * Keeps the data and profile widgets for six seats. Start pairs the child objects user0 to user5
 * with one VegasSlotUserData per seat, server packets fill or clear seats, and refreshProfiles
 * sorts the data and hands it in order to the widgets. Sorting reorders userDatas, so the getters
 * search by seatNo or userNo rather than by list index. Player pictures arrive through
 * UserPicDownLoader and are routed back by user number. The class also fills the social-point
 * result popup and handles the invite button.
 */
using UnityEngine;
using System.Collections.Generic;

public class VegasSlotUserManager : MonoBehaviour{
	
	private Transform myTransform;
	
	public List<VegasSlotUserData> userDatas = new List<VegasSlotUserData>();
	public List<VegasSlotProfile> userProfiles = new List<VegasSlotProfile>();
	private VegasSlotManager vsManager;

	private UserPicDownLoader picDownloader;

	public GameObject socialPointResultPop;
	
	//========================
	void Awake(){
		myTransform = transform;
		vsManager = FindObjectOfType(typeof(VegasSlotManager)) as VegasSlotManager;

		picDownloader = GetComponent<UserPicDownLoader>();
	}
	
	void initUserProfiles(){
		// Seats start numbered 0 to 5 with social point -1. A missing child user0 to user5 makes
		// this throw.
		for(int i=0; i<6; i++){
			userProfiles.Add(myTransform.Find("user" + i).GetComponent<VegasSlotProfile>());
			VegasSlotUserData vsUserData = new VegasSlotUserData();
			vsUserData.seatNo = (sbyte)i;
			vsUserData.userSocialPoint = -1;

			userDatas.Add(vsUserData);
		}
	}
	
	// Use this for initialization
	void Start () {
		initUserProfiles();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void setUsersSoclaiPoint(long[] p_n64UserPoint){
		for(int i=0; i<userDatas.Count; i++){
			// The list may be sorted, so each seat is found by seatNo while the incoming array is
			// read by seat index. An empty seat (userNo 0) keeps -1 whatever the array holds.
			VegasSlotUserData userData = getUserData((sbyte)i);
			if(userData.userNo == 0){
				userData.userSocialPoint = -1;
			}
			else{
				userData.userSocialPoint = p_n64UserPoint[i];
			}
		}
		
		refreshProfiles();
	}
	
	public void addUsersInfo(SL_SeatData[] p_userInfo){
		for(int i=0; i<p_userInfo.Length; i++){
			addUserInfo((sbyte)i, p_userInfo[i], p_userInfo[i].n64UserPoint, false);
		}
		
		refreshProfiles();
	}
	
	/// <summary>
	/// Finds a seat by seat number. The int overload below finds by user number, so an sbyte
	/// argument selects this one.
	/// </summary>
	public VegasSlotUserData getUserData(sbyte p_seatNo){
		for(int i=0; i<userDatas.Count; i++){
			if(userDatas[i].seatNo == p_seatNo){
				return userDatas[i];
			}
		}
		
		return null;
	}
	
	public int getUserDataIndex(sbyte p_seatNo){
		for(int i=0; i<userDatas.Count; i++){
			if(userDatas[i].seatNo == p_seatNo){
				return i;
			}
		}
		
		return -1;
	}
	
	public void setSeatState(MPSC_SEAT_INFO pck){
		// Only state 0 is handled: the seat is emptied by zeroing its user number and resetting
		// its point to -1.
		if(pck.dwSeatState == 0){
			int userDataIndex = getUserDataIndex(pck.cSeat);
			if(userDataIndex < 0){
				return;
			}
			userDatas[userDataIndex].userNo = 0;
			userDatas[userDataIndex].userSocialPoint = -1;
			refreshProfiles();
		}
	}
	
	public void addUserInfo(sbyte p_seat, MS_SeatData p_userInfo, long p_socialData, bool isRefresh){
		// The seat must exist, because the lookup result is dereferenced without a check. The
		// local player's seat is recorded in GlobalData, and a picture download is started that
		// calls setUserPicTexture when it finishes.
		VegasSlotUserData userDataVS = getUserData(p_seat);
		userDataVS.gameRank = p_userInfo.wUserRank;
		userDataVS.name = p_userInfo.osNickName;
		userDataVS.userAccount = p_userInfo.n64InplayMoney;
		userDataVS.userNo = p_userInfo.nUserNo;
		userDataVS.userSocialPoint = p_socialData;
		if(userDataVS.userNo == GlobalData.g_iMyUserNo) {
			GlobalData.g_bMySeat = p_seat;
		}
		if(userDataVS.userNo == 0){
			userDataVS.userSocialPoint = -1;
		}
		
		picDownloader.downLoadTextureWithUserID(userDataVS.userNo, p_userInfo.szUserID, new PicDownloadCallBack(setUserPicTexture));
		
		if(isRefresh){
			refreshProfiles();
		}
	}
	
	public void addUserInfo(sbyte p_seat, MS_SeatData p_userInfo, bool isRefresh){
		// Same as the overload above, but it leaves the stored social point unchanged unless the
		// seat is empty.
		VegasSlotUserData userDataVS = getUserData(p_seat);
		userDataVS.gameRank = p_userInfo.wUserRank;
		userDataVS.name = p_userInfo.osNickName;
		userDataVS.userAccount = p_userInfo.n64InplayMoney;
		userDataVS.userNo = p_userInfo.nUserNo;
		if(userDataVS.userNo == GlobalData.g_iMyUserNo) {
			GlobalData.g_bMySeat = p_seat;
		}
		if(userDataVS.userNo == 0){
			userDataVS.userSocialPoint = -1;
		}
		
		picDownloader.downLoadTextureWithUserID(userDataVS.userNo, p_userInfo.szUserID, new PicDownloadCallBack(setUserPicTexture));
		
		if(isRefresh){
			refreshProfiles();
		}
	}
	
	public void refreshProfiles(){
		// After sorting, widget i shows the i-th ranked user, so widget order follows the ranking,
		// not the seats.
		sortUserData();
		for(int i=0; i<userProfiles.Count; i++){
			userProfiles[i].setUserData(userDatas[i]);
		}
	}

	/// <summary>
	/// Orders by social point, highest first; a tie is broken by name in reverse order. A null name
	/// in a tie sorts last.
	/// </summary>
	private static System.Comparison<VegasSlotUserData> drm = 
		new System.Comparison<VegasSlotUserData>(
															(x,y)=>
		                                                        {
			
			// Example: with equal points, names A and B put B first. An empty seat's -1 sorts
			// below any point of zero or more.
			if(y.userSocialPoint == x.userSocialPoint){
				return string.Compare(y.name, x.name);
			}
			else{
				return y.userSocialPoint.CompareTo(x.userSocialPoint);
			}
		});
	
	public void sortUserData(){
		userDatas.Sort(VegasSlotUserManager.drm);
	}
	
	public void setUserPicTexture(Texture2D p_texture, int p_userNo){
		// The downloader calls back with a user number, so both int overloads match by userNo and
		// skip a user who is no longer present.
		VegasSlotUserData vsUserData = getUserData(p_userNo);
		if(vsUserData != null){
			vsUserData.userPicTexture = p_texture;
		}
		
		VegasSlotProfile vsProfile = getUserProfile(p_userNo);
		if(vsProfile != null){
			vsProfile.setPicTexture(p_texture);
		}
	}

	public VegasSlotProfile getUserProfile(int p_userNo){
		for(int i=0; i<userProfiles.Count; i++){
			if(userProfiles[i].userNo == p_userNo){
				return userProfiles[i];
			}
		}

		return null;
	}

	public VegasSlotUserData getUserData(int p_userNo){
		for(int i=0; i<userDatas.Count; i++){
			if(userDatas[i].userNo == p_userNo){
				return userDatas[i];
			}
		}
		
		return null;
	}

	public void showEmoticon(sbyte p_seat, string p_emoticonName){
		VegasSlotProfile profile = getUserProfile(getUserData(p_seat).userNo);
		// Does nothing when the profile's parent sits more than 5 units from zero on the y axis.
		if(profile != null && Mathf.Abs(profile.transform.parent.localPosition.y) > 5) return; 
		if(profile != null){
			profile.SetEmoticon(GameManager.Instance.GetEmoticonAnimationName(p_emoticonName));
		}
		else{
			Debug.Log("tprofile is null !!!!");
		}
	}
	
	public void showSocialResult(MPSC_SL63_POINT_PAYMENT resultData){
		socialPointResultPop.SetActive(true);
		N_SocialResultManager socialResult = socialPointResultPop.GetComponent<N_SocialResultManager>();
		socialResult.setCallBackObj(vsManager.gameObject);
		// Reads all six result-board entries. The local player's reward is added to the total
		// account and the top menu is updated before the entry is shown.
		for(sbyte i=0; i<6; i++){
			if(GlobalData.g_iMyUserNo == resultData.rSResultBoard[i].nUserNo)
			{
				GlobalData.userTotalPlayingAccount += resultData.rSResultBoard[i].n64Reward;
				GlobalData.updateTopMenuMoney();
			}
			
			N_SocialResultUserData userDataResult = new N_SocialResultUserData();
			userDataResult.userName = resultData.rSResultBoard[i].osNickName;
			userDataResult.point = resultData.rSResultBoard[i].n64SocialPoint;
			userDataResult.prize = resultData.rSResultBoard[i].n64Reward;
			userDataResult.userNo = resultData.rSResultBoard[i].nUserNo;
			VegasSlotProfile userProfile = getUserProfile(userDataResult.userNo);
			if(userProfile != null){
				userDataResult.userPic = userProfile.userPic.material;
			}
			else{
				userDataResult.userPic = null;
			}
			socialResult.setSocialResult(i, userDataResult);
		}
	}

	public void inviteButtonClick()
	{
		// Guests are sent to the guest handler instead of the invitation popup.
		if(LobbyManager.Instance.bGuest)
		{
			ButtonManager.Instance.GeustPeristalsis(null);
			return;
		}

		CPopupManager.Instance.ShowGameInvitation();
	}
}
