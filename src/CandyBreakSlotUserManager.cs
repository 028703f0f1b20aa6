/*
 * Keeps twelve seat records and twelve profile rows for a slot room's social leaderboard. Start
 * builds the rows and blank records. Server seat and point updates write into records found by
 * seat number. refreshProfiles then sorts the records by social point and hands record i to row i,
 * so a row's occupant changes with rank. Pictures arrive later through setUserPicTexture, matched
 * by user number. When a refresh moves the local player's rank, the list scrolls toward them
 * unless the background is being pressed.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CandyBreakSlotUserManager : MonoBehaviour {
	
	Transform myTransform;
	CandyBreakSlotManager cbManager;
	UserPicDownLoader picDownloader;
	
	public List<CandyBreakSlotUserData> userDatas = new List<CandyBreakSlotUserData>();
	
	public List<CandyBreakSlotUserProfile> userProfiles = new List<CandyBreakSlotUserProfile>();
	
	public tk2dUIScrollableArea userScroll;
	
	public Transform contentObj;
	public Transform userTranPre;

	public N_TkScrollAdd slotListScrollAdd;
	
	public GameObject socialPointResultPop;
	
	public float userOneItemDis = 140;
	public float baseContentLength = -65;
	
	float contentYPos;
		
	// Use this for initialization
	void Awake ()
	{
		myTransform = transform;
		
		cbManager = FindObjectOfType<CandyBreakSlotManager>();
		
		picDownloader = GetComponent<UserPicDownLoader>();
	}
	
	/// <summary>
	/// Each row sits userOneItemDis below the previous one, and the content length grows with the
	/// count. With the defaults, twelve rows give 12*140-65 = 1615.
	/// </summary>
	void initUserProfiles()
	{
		for(int i=0; i < 12; i++)
		{
			Transform t = (Transform)Instantiate(userTranPre);
			
			t.parent = contentObj;
			t.localScale = Vector3.one;
			t.localPosition = Vector3.down * userOneItemDis*i;
			
			userScroll.ContentLength = baseContentLength+(userOneItemDis*(i+1));
			
			userProfiles.Add(t.GetComponent<CandyBreakSlotUserProfile>());
			t.GetComponent<CandyBreakSlotUserProfile>().rankNum = i+1;
			
			CandyBreakSlotUserData d = new CandyBreakSlotUserData();
			
			// Sorting reorders the list, so later seat lookups search by seatNo instead of
			// indexing by position.
			d.seatNo = (sbyte)i;
			// A point value of -1 with an empty name sorts blank seats below real players, and
			// CompareTo in the sort never meets a null name.
			d.userSocialPoint = -1;
			d.name = string.Empty;
			
			userDatas.Add(d);		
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
	/// Records are fetched by seat number i, not list position. The array is read by seat index for
	/// every record, so it needs at least twelve entries.
	/// </summary>
	public void setUsersSoclaiPoint(long[] p_n64UserPoint)
	{
		for(int i=0; i<userDatas.Count; i++)
		{
			CandyBreakSlotUserData d = getUserData((sbyte)i);
			
			if(d.userNo == 0)
			{
				d.userSocialPoint = -1;
				continue;
			}
			
			d.userSocialPoint = p_n64UserPoint[i];
		}		
		
		refreshProfiles();
	}
	
	
	/// <summary>
	/// Array position is used as the seat number. The list is refreshed once at the end rather than
	/// once per seat.
	/// </summary>
	public void addUsersInfo(SL_SeatData[] p_userInfo)
	{
		for(int i=0; i<p_userInfo.Length; i++)
		{
			addUserInfo((sbyte)i, (MS_SeatData)p_userInfo[i], false);
		}
		
		refreshProfiles();
	}
	
	/// <summary>
	/// The sbyte overloads search by seat and the int overloads by user number, so the argument's
	/// type picks the lookup.
	/// </summary>
	public CandyBreakSlotUserData getUserData(sbyte p_seatNo)
	{
		for(int i=0; i<userDatas.Count; i++)
		{
			if(userDatas[i].seatNo == p_seatNo)
				return userDatas[i];
		}
		
		return null;
	}
	
	public int getUserDataIndex(sbyte p_seatNo)
	{
		for(int i=0; i<userDatas.Count; i++)
		{
			if(userDatas[i].seatNo == p_seatNo)
				return i;
		}
		
		return -1;
	}	
	
	public void setSeatState(MPSC_SEAT_INFO pck)
	{
		// A zero state clears the seat. The -1 point value sends it to the bottom of the next
		// sort, and its row then shows the invite button.
		if(pck.dwSeatState == 0)
		{
			int userDataIndex = getUserDataIndex(pck.cSeat);
			
			if(userDataIndex < 0)
				return;
			
			userDatas[userDataIndex].userNo = 0;
			userDatas[userDataIndex].userSocialPoint = -1;
				
			refreshProfiles();
		}
		else if((2 & pck.dwSeatState) > 0) // user change seat
		{
		}
	}
	
	public void addUserInfo(sbyte p_seat, MS_SL69_SEAT_DATA p_userInfo, bool isRefresh)
	{		
		CandyBreakSlotUserData d = getUserData(p_seat);
		
		d.gameRank = p_userInfo.wUserRank;
		d.name = p_userInfo.osNickName;
		d.userAccount = p_userInfo.n64InplayMoney;
		d.userNo = p_userInfo.nUserNo;
		d.userSocialPoint = p_userInfo.n64UserPoint;
		
		// Remembers which seat the local player holds, which refreshProfiles checks before
		// scrolling.
		if(d.userNo == GlobalData.g_iMyUserNo)
			GlobalData.g_bMySeat = p_seat;
		
		if(d.userNo == 0)
			d.userSocialPoint = -1;
		
		// The picture loads asynchronously and comes back through setUserPicTexture keyed by user
		// number.
		picDownloader.downLoadTextureWithUserID(p_userInfo.nUserNo, p_userInfo.szUserID, new PicDownloadCallBack(setUserPicTexture));
		
		if(isRefresh)
			refreshProfiles();
	}
	
	/// <summary>
	/// Unlike the overload above, this one keeps the record's existing social point unless the seat
	/// is empty.
	/// </summary>
	public void addUserInfo(sbyte p_seat, MS_SeatData p_userInfo, bool isRefresh)
	{		
		CandyBreakSlotUserData d = getUserData(p_seat);
		
		d.gameRank = p_userInfo.wUserRank;
		d.name = p_userInfo.osNickName;
		d.userAccount = p_userInfo.n64InplayMoney;
		d.userNo = p_userInfo.nUserNo;
		if(d.userNo == GlobalData.g_iMyUserNo)
			GlobalData.g_bMySeat = p_seat;
		
		if(d.userNo == 0)
			d.userSocialPoint = -1;
		
		picDownloader.downLoadTextureWithUserID(p_userInfo.nUserNo, p_userInfo.szUserID, new PicDownloadCallBack(setUserPicTexture));
		
		if(isRefresh)
			refreshProfiles();
	}	
	
	public void refreshProfiles()
	{
		CandyBreakSlotUserProfile pro = getUserProfile(GlobalData.g_iMyUserNo);
		int beforeRank = 0;

		// The local player's index is taken before sorting so it can be compared with the index
		// afterwards.
		if(GlobalData.g_bMySeat > 0)
		{
			beforeRank = getUserDataIndex(GlobalData.g_iMyUserNo);
		}

		sortUserData();
		
		for(int i=0; i < userProfiles.Count; i++)
		{
			userProfiles[i].setUserData(userDatas[i]);
		}

		Debug.Log("userScroll.backgroundUIItem.IsPressed "+userScroll.backgroundUIItem.IsPressed);

		int myDataIndex = getUserDataIndex(GlobalData.g_iMyUserNo);

		if(GlobalData.g_bMySeat > 0 && !userScroll.backgroundUIItem.IsPressed)
		{
			Debug.Log("beforeRank  "+beforeRank+" myDataIndex "+myDataIndex);

			// If the local player climbs from index 4 to 0, the list scrolls to row 0. An
			// unchanged rank leaves the scroll alone.
			if(beforeRank != myDataIndex)
			{
				setUserListPos(myDataIndex);
			}
		}
	}

	public void setUserListPos(int p_index)
	{
		// Steps back one row so the row above stays in view. Index 3 scrolls to 2*140 = 280, and
		// index 0 stays at 0.
		if(p_index >= 1)
			p_index--;

		slotListScrollAdd.slotListMoveTo(p_index*userOneItemDis);
	}
	
	public void sortUserData()
	{
		// Sorts by social point, highest first, and breaks ties by name in reverse order. 50 comes
		// before 20, and with equal points "b" comes before "a".
		userDatas.Sort ((x,y) => 
		    {	
				if( y.userSocialPoint == x.userSocialPoint )
					return y.name.CompareTo(x.name);

				return y.userSocialPoint.CompareTo(x.userSocialPoint);
			});
	}
	
	public void setUserPicTexture(Texture2D p_texture, int p_userNo)
	{
		// Storing the texture on the record lets a later changeProfile reapply it. The row
		// currently showing that user is updated at once.
		CandyBreakSlotUserData d = getUserData(p_userNo);
		
		if( d != null)
			d.userPicTexture = p_texture;
		
		CandyBreakSlotUserProfile pro = getUserProfile(p_userNo);
		if(pro != null)
			pro.setPicTexture(p_texture);
	}
	
	/// <summary>
	/// Matches the userNo a row last displayed, which is -1 before its first display and 0 for an
	/// empty seat.
	/// </summary>
	public CandyBreakSlotUserProfile getUserProfile(int p_userNo)
	{
		for(int i=0; i<userProfiles.Count; i++)
		{
			if(userProfiles[i].userNo == p_userNo)
				return userProfiles[i];
		}
		
		return null;
	}
	
	public CandyBreakSlotUserData getUserData(int p_userNo)
	{
		for(int i=0; i<userDatas.Count; i++)
		{
			if(userDatas[i].userNo == p_userNo)
				return userDatas[i];
		}
		
		return null;
	}
	
	public int getUserDataIndex(int p_userNo)
	{
		for(int i=0; i<userDatas.Count; i++)
		{
			if(userDatas[i].userNo == p_userNo)
				return i;
		}

		// Unlike the seat overload, this returns 0 when nothing matches, which looks the same as
		// holding the top rank.
		return 0;
	}	
	
	public void showEmoticon(sbyte p_seat, string p_emoticonName)
	{
		CandyBreakSlotUserProfile prof = getUserProfile(getUserData(p_seat).userNo);
		if(prof == null)
			return;

		Transform profOrgParent = prof.transform.parent;
		prof.transform.parent = null;
		
		if(Mathf.Abs(transform.localPosition.y) > 245)
		{
			prof.transform.parent = profOrgParent;
			return;
		}
		
		if(prof != null)
			prof.SetEmoticon( GameManager.Instance.GetEmoticonAnimationName(p_emoticonName) );
		
		prof.transform.parent = profOrgParent;
	}	
	
	public void showSocialResult(MPSC_SL69_POINT_PAYMENT resultData)
	{
		// Plays sound 68 and lists each board entry with a positive user number. The local
		// player's reward is also added to their running total.
		socialPointResultPop.SetActive(true);
		
		AudioManager.Instance.SetSound(68);
		
		N_SocialResultListType socialResultListType = socialPointResultPop.GetComponent<N_SocialResultListType>();
		socialResultListType.setCallBackObj(cbManager.gameObject);
		
		List<N_SocialResultUserData> userList = new List<N_SocialResultUserData>();
		
		for(sbyte i=0; i<12; i++)
		{
			if(resultData.rSResultBoard[i].nUserNo <= 0)
				continue;
			
			if(GlobalData.g_iMyUserNo == resultData.rSResultBoard[i].nUserNo)
			{
				GlobalData.userTotalPlayingAccount += resultData.rSResultBoard[i].n64Reward;
				GlobalData.updateTopMenuMoney();
			}
			
			
			N_SocialResultUserData socialUser = new N_SocialResultUserData();
			
			socialUser.userName = resultData.rSResultBoard[i].osNickName;
			socialUser.point = resultData.rSResultBoard[i].n64SocialPoint;
			socialUser.prize = resultData.rSResultBoard[i].n64Reward;
			socialUser.userNo = resultData.rSResultBoard[i].nUserNo;
			
			CandyBreakSlotUserProfile up = getUserProfile(socialUser.userNo);
			
			if(up != null)
			{
				// Reuses the row's current picture material when that user still has a row.
				socialUser.userPic = up.userPic.material;
			}
			else
			{
				socialUser.userPic = null;
			}
			
			userList.Add(socialUser);
		}
		
		socialResultListType.initList(userList);
	}
	
	public void inviteButtonClick()
	{			
		// Guests get the guest prompt instead of the invitation popup.
		if(LobbyManager.Instance.bGuest)
		{
			ButtonManager.Instance.GeustPeristalsis(null);
			return;
		}
		
		CPopupManager.Instance.ShowGameInvitation();
	}
	
	IEnumerator contentObjPosChecker()
	{
		while(true)
		{
			contentYPos = contentObj.localPosition.y;
			yield return new WaitForSeconds(0.2f);
		}
	}
}
