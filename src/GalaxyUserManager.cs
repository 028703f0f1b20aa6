/*
 * Keeps the twelve-seat player list for a shared slot room, ranked by social point.
 * initUserProfiles builds twelve profile rows and twelve seat records once. Server updates such as
 * seat data, seat state and point arrays then write into the records found by seat number.
 * refreshProfiles sorts the records by point, highest first, then by name, loads them into the
 * rows in rank order, and scrolls to the local player when their rank changes. Profile pictures
 * arrive asynchronously and are matched to records and rows by user number.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GalaxyUserManager : MonoBehaviour
{
	private Transform myTransform;
	GalaxySlotManager gsManager;
	public tk2dUIScrollableArea userScroll;

	public Transform contentObj;

	public Transform userTranPre;
	public N_TkScrollAdd slotListScrollAdd;

	public List<GalaxySlotUserData> userDatas = new List<GalaxySlotUserData>();
	public List<GalaxySlotUserProfile> userProfiles= new List<GalaxySlotUserProfile>();

	public float userOneItemDis = 120;
	public float baseContentLength = -65;

	private UserPicDownLoader picDownloader;
	public GameObject socialPointResultPop;

	void Awake()
	{
		myTransform = transform;
		gsManager = FindObjectOfType<GalaxySlotManager>();
		picDownloader = GetComponent<UserPicDownLoader>();
	}

	void initUserProfiles()
	{
		for(int i=0;i<12;i++)
		{
			Transform iObj = Instantiate(userTranPre) as Transform;
			iObj.parent = contentObj;
			iObj.localScale = Vector3.one;
			// Rows are stacked userOneItemDis apart and the scroll length grows with each one; for
			// example, twelve rows of 120 on a base of -65 give 1375.
			iObj.localPosition = Vector3.down*userOneItemDis*i;
			userScroll.ContentLength = baseContentLength + userOneItemDis*(i+1);

			userProfiles.Add(iObj.GetComponent<GalaxySlotUserProfile>());
			iObj.GetComponent<GalaxySlotUserProfile>().rankNum = i+1;
			GalaxySlotUserData iUserData = new GalaxySlotUserData();
			iUserData.seatNo= (sbyte)i;
			// A social point of -1 marks an empty seat, so that seat sorts below every occupied
			// seat with a non-negative point.
			iUserData.userSocialPoint = -1;
			userDatas.Add(iUserData);
		}

		if(!N_Utils.is4x3Resolution())
		{
		}
	}

	void Start ()
	{
		initUserProfiles();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setUsersSoclaiPoint(long[] p_n64UserPoint)
	{
		// Points are read by list position i but written to the record for seat i, so
		// p_n64UserPoint must be indexed by seat and hold at least as many entries as there are
		// records.
		for(int i=0;i<userDatas.Count;i++)
		{
			GalaxySlotUserData iUserData = getUserData((sbyte)i);
			if(iUserData.userNo==0)
				iUserData.userSocialPoint = -1;
			else
				iUserData.userSocialPoint = p_n64UserPoint[i];

		}
		refreshProfiles();
	}

	public void addUsersInfo(SL_SeatData[] p_userInfo)
	{
		for(int i=0;i<p_userInfo.Length;i++)
		{
			// Each incoming entry i goes to seat i, and the list refreshes only once, after every
			// entry is written.
			addUserInfo((sbyte)i,(MS_SeatData)p_userInfo[i],false);
		}
		refreshProfiles();
	}

	public GalaxySlotUserData getUserData(sbyte p_seatNo)
	{
		for(int i=0;i<userDatas.Count;i++)
		{
			if(userDatas[i].seatNo==p_seatNo)
			{
				return userDatas[i];
			}
		}
		return null;
	}

	public int getUserDataIndex(sbyte p_seatNo)
	{
		for(int i=0;i<userDatas.Count;i++)
		{
			if(userDatas[i].seatNo==p_seatNo)
			{
				return i;
			}
		}
		return -1;
	}

	public void setSeatState(MPSC_SEAT_INFO pck)
	{
		// State 0 frees the seat by clearing its user number and point, which moves the row to the
		// bottom; a seat that is not found is ignored.
		if(pck.dwSeatState ==0)
		{
			int tindex = getUserDataIndex(pck.cSeat);
			if(tindex<0)
				return;
			userDatas[tindex].userNo = 0;
			userDatas[tindex].userSocialPoint = -1;
			refreshProfiles();
		}
		else if(((uint)N_SeatState.eSEAT_STATE_WAIT&pck.dwSeatState)>0)
		{
			//대기열상태
		}
	}

	public void addUserInfo(sbyte p_seat,MS_SL68_SEAT_DATA p_userInfo,bool isRefresh)
	{
		// This expects the seat to exist, because getUserData returns null for an unknown seat
		// number.
		GalaxySlotUserData tData = getUserData(p_seat);
		tData.gameRank = p_userInfo.wUserRank;
		tData.name= p_userInfo.osNickName;
		tData.userAccount= p_userInfo.n64InplayMoney;
		tData.userNo= p_userInfo.nUserNo;
		tData.userSocialPoint= p_userInfo.n64UserPoint;

		// When this is the local player's user number, the seat they occupy is recorded.
		if(tData.userNo==GlobalData.g_iMyUserNo)
		{
			GlobalData.g_bMySeat = p_seat;
		}

		if(tData.userNo==0)
		{
			tData.userSocialPoint = -1;
		}
		picDownloader.downLoadTextureWithUserID(p_userInfo.nUserNo, p_userInfo.szUserID, new PicDownloadCallBack(setUserPicTexture));

		if(isRefresh)
		refreshProfiles();

	}

	/// <summary>
	/// Unlike the SL68 overload, this one keeps the existing social point unless the seat is empty.
	/// </summary>
	public void addUserInfo(sbyte p_seat,MS_SeatData p_userInfo,bool isRefresh)
	{
		GalaxySlotUserData tData = getUserData(p_seat);
		tData.gameRank = p_userInfo.wUserRank;
		tData.name= p_userInfo.osNickName;
		tData.userAccount= p_userInfo.n64InplayMoney;
		tData.userNo= p_userInfo.nUserNo;

		if(tData.userNo==GlobalData.g_iMyUserNo)
		{
			GlobalData.g_bMySeat = p_seat;
		}
		
		if(tData.userNo==0)
		{
			tData.userSocialPoint = -1;
		}
		picDownloader.downLoadTextureWithUserID(p_userInfo.nUserNo, p_userInfo.szUserID, new PicDownloadCallBack(setUserPicTexture));

		if(isRefresh)
			refreshProfiles();

	}


	public void refreshProfiles()
	{
		GalaxySlotUserProfile myProfile = getUserProfile(GlobalData.g_iMyUserNo);
		int beforeRank = 0;

		if(GlobalData.g_bMySeat > 0)
		{
			// beforeRank is the local player's list index before sorting, and
			// getUserDataIndex(int) returns 0 when the user is not found.
			beforeRank = getUserDataIndex(GlobalData.g_iMyUserNo);
		}

		sortUserData();

		for(int i=0;i<userProfiles.Count;i++)
		{
			userProfiles[i].setUserData(userDatas[i]);
		}

		int myDataIndex = getUserDataIndex(GlobalData.g_iMyUserNo);
		Debug.Log("userScroll.backgroundUIItem.IsPressed "+userScroll.backgroundUIItem.IsPressed);
		// The list scrolls only when the rank changed and the scroll area is not being pressed, so
		// a drag in progress is not overridden.
		if(GlobalData.g_bMySeat > 0 && !userScroll.backgroundUIItem.IsPressed)
		{
			Debug.Log("beforeRank  "+beforeRank+ " myDataIndex "+myDataIndex);
			if(beforeRank!=myDataIndex)
			{
				setUserListPos(myDataIndex);
			}
		}

	}
	IEnumerator userListMoveTest()
	{
		for(int i=0;i<5;i++)
		{
		yield return new WaitForSeconds(1);
		setUserListPos((i+1)*2);
		}
	}



	public void setUserListPos(int p_index)
	{

		// Indices of 1 or more are moved one row earlier; for example, index 3 scrolls to 2 * 120
		// = 240.
		if(p_index>=1)
		{
			 p_index--;
		}
		slotListScrollAdd.slotListMoveTo(p_index*userOneItemDis);
	}

	public void sortUserData()
	{
		userDatas.Sort((GalaxySlotUserData x, GalaxySlotUserData y) =>
		 { 
			// Ties on point are ordered by name, descending, because y is compared with x.
			if(y.userSocialPoint == x.userSocialPoint)
			{
				return y.name.CompareTo(x.name);
			}
			else
			{
			return y.userSocialPoint.CompareTo(x.userSocialPoint); 
			}
		});
	}

	public void setUserPicTexture(Texture2D p_texture, int p_userNo)
	{
		// Uses the int overloads, so records and rows are matched by user number, not by seat.
		GalaxySlotUserData tData = getUserData(p_userNo);
		if(tData!=null)
			tData.userPicTexture = p_texture;
		
		GalaxySlotUserProfile tProfile = getUserProfile(p_userNo);
		if(tProfile!=null)
			tProfile.setPicTexture(p_texture);

	}

	public GalaxySlotUserProfile getUserProfile(int p_userNo)
	{
		for(int i=0;i<userProfiles.Count;i++)
		{
			if(userProfiles[i].userNo ==p_userNo)
			{
				return userProfiles[i];
			}
		}

		return null;
	}

	public GalaxySlotUserData getUserData(int p_userNo)
	{
		for(int i=0;i<userDatas.Count;i++)
		{
			if(userDatas[i].userNo ==p_userNo)
			{
				return userDatas[i];
			}
		}
		
		return null;
	}

	public int getUserDataIndex(int p_userNo)
	{
		for(int i=0;i<userDatas.Count;i++)
		{
			if(userDatas[i].userNo ==p_userNo)
			{
				return i;
			}
		}
		
		return 0;
	}

	public void showEmoticon(sbyte p_seat, string p_emoticonName)
	{
		GalaxySlotUserProfile tprofile = getUserProfile(getUserData(p_seat).userNo);
		Transform tempObj = tprofile.transform.parent;
		// Unparenting the profile for a moment makes localPosition equal its world position. Rows
		// more than 150 units from the centre vertically get no emoticon, and the parent is
		// restored on both paths.
		tprofile.transform.parent = null;

		if(Mathf.Abs(tprofile.transform.localPosition.y)>150)
		{
			
		tprofile.transform.parent = tempObj;
			return;
		}


		if(tprofile!=null)

			tprofile.SetEmoticon(GameManager.Instance.GetEmoticonAnimationName(p_emoticonName));
		else
			Debug.Log("tprofile is null !!!!");

		tprofile.transform.parent =tempObj;
	}

	public void showSocialResult(MPSC_SL68_POINT_PAYMENT resultData)
	{
		socialPointResultPop.SetActive(true);
		AudioManager.Instance.SetSound(68);
		N_SocialResultListType tResultList = socialPointResultPop.GetComponent<N_SocialResultListType>();
		tResultList.setCallBackObj(gsManager.gameObject);
		List<N_SocialResultUserData> tList = new List<N_SocialResultUserData>();
		// Walks all twelve board entries and skips those with a user number of 0 or less; the
		// local player's reward is added to their in-play total while the list is built.
		for(sbyte i=0;i<12;i++)
		{
			if(resultData.rSResultBoard[i].nUserNo > 0)
			{
				if(GlobalData.g_iMyUserNo == resultData.rSResultBoard[i].nUserNo)
				{
					GlobalData.userTotalPlayingAccount += resultData.rSResultBoard[i].n64Reward;
					GlobalData.updateTopMenuMoney();
				}

				N_SocialResultUserData iSocialResult = new N_SocialResultUserData();
				iSocialResult.userName = resultData.rSResultBoard[i].osNickName;
				iSocialResult.point = resultData.rSResultBoard[i].n64SocialPoint;
				iSocialResult.prize = resultData.rSResultBoard[i].n64Reward;
				iSocialResult.userNo = resultData.rSResultBoard[i].nUserNo;
				GalaxySlotUserProfile userProfile = getUserProfile(iSocialResult.userNo);
					
				if(userProfile != null)
				{
					iSocialResult.userPic = userProfile.userPic.material;
				}
				else
				{
					iSocialResult.userPic = null;
				}
				tList.Add(iSocialResult);
			}
		}
		tResultList.initList(tList);
	}

	public void inviteButtonClick()
	{
		if(LobbyManager.Instance.bGuest == true)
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
			// Samples the content's y position every 0.2 s into contentYPos.
			contentYPos = contentObj.localPosition.y;
			yield return new WaitForSeconds(0.2f);
		}
	}
	float contentYPos;


}
