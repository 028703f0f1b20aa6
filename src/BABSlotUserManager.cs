/*
 * Keeps twelve seat records and twelve profile rows for the slot table's player list, ranked by
 * social points. Start builds the rows and one empty record per seat. Server data then arrives
 * through addUsersInfo, addUserInfo, setSeatState and setUsersSoclaiPoint, which fill or clear
 * records found by seat number. refreshProfiles sorts the records and hands them to the rows by
 * position, so row k is given the k-th ranked record, and it scrolls the list when the local
 * player's place changes. Picture downloads call back into setUserPicTexture, which matches by
 * user number.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using System;

public class BABSlotUserManager : MonoBehaviour {

	private Transform myTransform;
	private BABSlotManager slotManager;
	private UserPicDownLoader picDownloader;


	public tk2dUIScrollableArea userScroll;
	public Transform contentObj;
	public Transform userTranPre;
	public N_TkScrollAdd slotListScrollAdd;
	public GameObject socialPointResultPop;
	/// <summary>
	/// Reordered by sortUserData, so list position is rank order, not seat order; look records up
	/// by seatNo, not by index.
	/// </summary>
	public List<BABSlotUserData> userDatas = new List<BABSlotUserData>();
	/// <summary>
	/// Fixed in creation order; row i always displays rank i + 1.
	/// </summary>
	public List<BABSlotUserProfile> userProfiles = new List<BABSlotUserProfile>();
	/// <summary>
	/// Vertical spacing between rows, also used to turn a row index into a scroll offset.
	/// </summary>
	public float userOneItemDis = 120f;
	public float baseContentLength = -65f;
	private float contentYPos = 0f;

	void Awake () {
		myTransform = this.transform;
		slotManager = GameObject.FindObjectOfType<BABSlotManager>();
		picDownloader = this.GetComponent<UserPicDownLoader>();
	}

	void initUserProfiles() {
		// Rows are stacked downward 120 apart, and the content length grows with each one: after
		// twelve rows it is -65 + 120 * 12 = 1375.
		for (int i=0; i<12; i++) {
			Transform newTran = Instantiate(userTranPre) as Transform;
			newTran.parent = contentObj;
			newTran.localScale = Vector3.one;
			newTran.localPosition = Vector3.down * userOneItemDis * i;
			// content length.
			userScroll.ContentLength = baseContentLength + (userOneItemDis * (i + 1));

			

			userProfiles.Add(newTran.GetComponent<BABSlotUserProfile>());
			newTran.GetComponent<BABSlotUserProfile>().rankNum = (i + 1);
			BABSlotUserData userData = new BABSlotUserData();
			userData.seatNo = (sbyte)i;
			// -1 marks an empty seat so it sorts below any occupied seat.
			userData.userSocialPoint = -1;
			userDatas.Add(userData);
		}
		if(!N_Utils.is4x3Resolution()){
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
	/// The array is indexed by seat number and needs at least as many entries as there are records
	/// (twelve). Empty seats keep -1 whatever the array holds.
	/// </summary>
	public void setUsersSoclaiPoint(long[] p_n64UserPoint) {
		for (int i=0; i<this.userDatas.Count; i++) {
			// The cast selects the sbyte overload, which searches by seat number.
			BABSlotUserData userData = this.getUserData((sbyte)i);
			if(userData.userNo == 0) {
				userData.userSocialPoint = -1;
			}else {
				userData.userSocialPoint = p_n64UserPoint[i];
			}
		}
		this.refreshProfiles();
	}

	public void addUsersInfo(SL_SeatData[] p_userInfo) {

		for (int i=0; i<p_userInfo.Length; i++) {
			// The array position is used as the seat number.
			this.addUserInfo((sbyte)i, (MS_SeatData)p_userInfo[i], false);
		}

		refreshProfiles();
	}

	/// <summary>
	/// Returns null when no record has that seat.
	/// </summary>
	public BABSlotUserData getUserData(sbyte p_seatNo)
	{
		for(int i = 0; i < userDatas.Count; ++i)
		{
			if(userDatas[i].seatNo == p_seatNo)
				return userDatas[i];
		}
		
		return null;
	}

	
	public int getUserDataIndex(sbyte p_seatNo)
	{
		for(int i = 0; i < userDatas.Count; ++i)
		{
			if(userDatas[i].seatNo == p_seatNo)
				return i;
		}
		
		return -1;
	}

	/// <summary>
	/// Only state 0 (seat vacated) is handled: the record is cleared to user 0 and -1 points and
	/// the list is re-sorted. Other states are ignored.
	/// </summary>
	public void setSeatState(MPSC_SEAT_INFO pck) {
		
		if((pck.dwSeatState == 0))
		{
			int index = getUserDataIndex(pck.cSeat);
			if(index < 0)
				return;
			userDatas[index].userNo = 0;
			userDatas[index].userSocialPoint = -1;
			refreshProfiles();
		}
	}

	/// <summary>
	/// Unlike the MS_SeatData overload, this one also copies the social points from the packet. It
	/// records the local player's seat in GlobalData and starts a picture download whose callback
	/// is setUserPicTexture. Pass isRefresh false when filling several seats, then call
	/// refreshProfiles once.
	/// </summary>
	public void addUserInfo(sbyte p_seat, MS_SL71_SEAT_DATA p_userInfo, bool isRefresh) {
		BABSlotUserData tempUserData = this.getUserData(p_seat);
		tempUserData.gameRank = p_userInfo.wUserRank;
		tempUserData.name = p_userInfo.osNickName;
		tempUserData.userAccount = p_userInfo.n64InplayMoney;
		tempUserData.userNo = p_userInfo.nUserNo;
		tempUserData.userSocialPoint = p_userInfo.n64UserPoint;
		if(tempUserData.userNo == GlobalData.g_iMyUserNo) {
			GlobalData.g_bMySeat = p_seat;
		}
		// An empty seat is forced to -1 so it sorts last.
		if(tempUserData.userNo == 0) {
			tempUserData.userSocialPoint = -1;
		}
		this.picDownloader.downLoadTextureWithUserID(p_userInfo.nUserNo, p_userInfo.szUserID, new PicDownloadCallBack(this.setUserPicTexture));
		if(isRefresh){
			refreshProfiles();
		}
	}

	/// <summary>
	/// Leaves userSocialPoint unchanged for occupied seats, so earlier points survive a seat
	/// update.
	/// </summary>
	public void addUserInfo(sbyte p_seat, MS_SeatData p_userInfo, bool isRefresh) {
		BABSlotUserData tempUserData = this.getUserData(p_seat);
		tempUserData.gameRank = p_userInfo.wUserRank;
		tempUserData.name = p_userInfo.osNickName;
		tempUserData.userAccount = p_userInfo.n64InplayMoney;
		tempUserData.userNo = p_userInfo.nUserNo;
		if(tempUserData.userNo == GlobalData.g_iMyUserNo) {
			GlobalData.g_bMySeat = p_seat;
		}
		if(tempUserData.userNo == 0) {
			tempUserData.userSocialPoint = -1;
		}
		this.picDownloader.downLoadTextureWithUserID(p_userInfo.nUserNo, p_userInfo.szUserID, new PicDownloadCallBack(this.setUserPicTexture));
		if(isRefresh){
			refreshProfiles();
		}
	}

	public void refreshProfiles() {
		BABSlotUserProfile myProfile = this.getUserProfile(GlobalData.g_iMyUserNo);
		// Position of the local player before sorting, compared afterwards to decide whether to
		// scroll.
		int beforeMyIndex = 0;
		if(GlobalData.g_bMySeat > 0) {
			beforeMyIndex = this.getUserDataIndex(GlobalData.g_iMyUserNo);
		}
		this.sortUserData();
		// Assumes there are as many records as rows (twelve each).
		for (int i=0; i<userProfiles.Count; i++) {
			userProfiles[i].setUserData(this.userDatas[i]);
		}
		int afterMyIndex = this.getUserDataIndex(GlobalData.g_iMyUserNo);
		// Scrolls only when the local seat number is above zero, the player is not touching the
		// list and the local player's position changed.
		if(GlobalData.g_bMySeat > 0 && !userScroll.backgroundUIItem.IsPressed && beforeMyIndex != afterMyIndex) {
			this.setUserListPos(afterMyIndex);
		}
	}

	/// <summary>
	/// Steps the list to indices 2, 4, 6, 8 and 10, one second apart.
	/// </summary>
	private IEnumerator userListMoveTest()
	{
		for (int i = 0; i < 5; i++) {
			yield return new WaitForSeconds(1.0f);
			setUserListPos((i + 1)*2);
		}
	}

	public void setUserListPos(int p_index) {
		// Aims one row above the target so the row above stays visible. Example: index 3 becomes
		// 2, an offset of 2 * 120 = 240.
		if (p_index >= 1) {
			p_index--;
		}
		slotListScrollAdd.slotListMoveTo(p_index*userOneItemDis);
	}

	public void sortUserData () {
		// Sorts by social points from high to low; on equal points, names in reverse order.
		// Example: 500, 300, 300 and -1 for an empty seat give 500, then the two 300s by name,
		// then the empty seat.
		userDatas.Sort((BABSlotUserData x, BABSlotUserData y) => {
			if(y.userSocialPoint == x.userSocialPoint) {
				return y.name.CompareTo(x.name);
			}else {
				return y.userSocialPoint.CompareTo(x.userSocialPoint);
			}
		});
	}

	/// <summary>
	/// Picture download callback. The texture is stored on the record so changeProfile can apply it
	/// later, and is applied now to any row already showing that user.
	/// </summary>
	public void setUserPicTexture(Texture2D p_texture, int p_userNo) {
		BABSlotUserData tUserData = this.getUserData(p_userNo);
		if(tUserData != null) {
			tUserData.userPicTexture = p_texture;
		}
		BABSlotUserProfile tUserProfile = this.getUserProfile(p_userNo);
		if(tUserProfile != null) {
			tUserProfile.setPicTexture(p_texture);
		}
	}

	public BABSlotUserProfile getUserProfile(int p_userNo) {
		for (int i=0; i<userProfiles.Count; i++) {
			if(userProfiles[i].userNo == p_userNo) {
				return userProfiles[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Searches by user number; returns null if no record matches.
	/// </summary>
	public BABSlotUserData getUserData(int p_userNo) {
		for (int i=0; i<this.userDatas.Count; i++) {
			if(this.userDatas[i].userNo == p_userNo) {
				return this.userDatas[i];
			} 
		}
		return null;
	}

	/// <summary>
	/// Unlike the seat-number overload, returns 0, not -1, when the user is not found.
	/// </summary>
	public int getUserDataIndex(int p_userNo) {
		for (int i=0; i<this.userDatas.Count; i++) {
			if(this.userDatas[i].userNo == p_userNo) {
				return i;
			} 
		}
		return 0;
	}

	public void showEmoticon (sbyte p_seat, string p_emoticonName) {
		
		BABSlotUserProfile tProfile = this.getUserProfile(this.getUserData(p_seat).userNo);
		Transform beforeParent = tProfile.transform.parent;
		// With the parent removed, localPosition gives the world position, so the y bounds test
		// the row's position on screen. No emoticon is shown outside 192 to -94.52, or while the
		// manager is moved sideways. The parent is restored on both paths.
		tProfile.transform.parent = null;
		if(tProfile.transform.localPosition.y > 192f ||
		   tProfile.transform.localPosition.y < -94.52f ||
		   Mathf.Abs(this.transform.localPosition.x) > 0f)
		{
			tProfile.transform.parent = beforeParent;
			return;
		}

		if(tProfile != null) {
			tProfile.SetEmoticon(GameManager.Instance.GetEmoticonAnimationName(p_emoticonName));
		}else {
			Debug.Log("tprofile is null !!!!");
		}
		tProfile.transform.parent = beforeParent;
	}


	public void showSocialResult(MPSC_SL71_POINT_PAYMENT resultData) {
		
		this.socialPointResultPop.SetActive(true);

		AudioManager.Instance.SetSound(68);
		N_SocialResultListType social = socialPointResultPop.GetComponent<N_SocialResultListType>();
		social.setCallBackObj(slotManager.gameObject);
		List<N_SocialResultUserData> tempData = new List<N_SocialResultUserData>();
		// The result board is read as twelve entries. Entries with user number 0 or below are
		// skipped.
		for (sbyte i=0; i<12; i++) {
			if(resultData.rSResultBoard[i].nUserNo > 0) {
				if(GlobalData.g_iMyUserNo == resultData.rSResultBoard[i].nUserNo) {
					// The local player's reward goes straight into the global money total and the
					// top menu.
					GlobalData.userTotalPlayingAccount += resultData.rSResultBoard[i].n64Reward;
					GlobalData.updateTopMenuMoney();
				}
				N_SocialResultUserData userData = new N_SocialResultUserData();
				userData.userName = resultData.rSResultBoard[i].osNickName;
				userData.point = resultData.rSResultBoard[i].n64SocialPoint;
				userData.prize = resultData.rSResultBoard[i].n64Reward;
				userData.userNo = resultData.rSResultBoard[i].nUserNo;
				BABSlotUserProfile profile = getUserProfile(userData.userNo);
				if(profile != null) {
					// The picture comes from whichever row currently shows that user.
					userData.userPic = profile.userPic.material;
				}else {
					userData.userPic = null;
				}
				tempData.Add(userData);
			}
		}
		social.initList(tempData);

	}
	
	/// <summary>
	/// Called by name through SendMessage from each row's invite button (set up in
	/// BABSlotUserProfile.Start), so renaming it breaks the button. Guests are sent elsewhere
	/// instead of getting the invitation popup.
	/// </summary>
	public void inviteButtonClick() {
		
		if(LobbyManager.Instance.bGuest) {
			ButtonManager.Instance.GeustPeristalsis(null);
			return;
		}
		
		CPopupManager.Instance.ShowGameInvitation();
	}

	/// <summary>
	/// Samples the content's y position every 0.2 seconds until the coroutine is stopped.
	/// </summary>
	private IEnumerator contentObjPosChecker() {
		while(true) {
			contentYPos = contentObj.localPosition.y;
			yield return new WaitForSeconds(0.2f);	
		}
	}

}
