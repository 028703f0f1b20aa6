/*
 * Keeps six data entries in seat order, each shown by the profile under the child of the same
 * index, and updates them from seat and point packets. addUserInfo, addUsersInfo, setSeatState and
 * setUsersSoclaiPoint write entries and then call refreshProfiles, which uses sortUserData to set
 * each entry's rank and pushes entry i to profile i. Pictures arrive later through the
 * UserPicDownLoader callback setUserPicTexture, which finds its target by user number rather than
 * by seat. The lists are built in Start, so seat and point calls find no entries until Start has
 * run.
 */
using System;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

/// <summary>
/// Seat-ordered variant: profile slot i always shows seat i, and ranks are computed separately.
/// </summary>
public class FSBUserManager2 : MonoBehaviour
{
	private Transform myTransform;

	private FSBSlotManager slotManager;

	/// <summary>
	/// Index i always holds seat i, because sortUserData writes rank only and never reorders this
	/// list.
	/// </summary>
	public List<FSBUserData2> userDatas = new List<FSBUserData2>();

	public List<FSBUserProfile2> userProfiles = new List<FSBUserProfile2>();

	private UserPicDownLoader picDownloader;

	public Transform userEff;

	private FSBSlotObjManager objManager;

	public bool isAttack;

	public GameObject[] finalSprObjs;

	public tk2dSprite socialBoardTitleSpr;

	public GameObject socialPointResultPop;

	private void Awake()
	{
		myTransform = transform;
		slotManager = UnityEngine.Object.FindObjectOfType<FSBSlotManager>();
		objManager = UnityEngine.Object.FindObjectOfType<FSBSlotObjManager>();
		picDownloader = GetComponent<UserPicDownLoader>();
	}

	private void initUserProfiles()
	{
		for (int i = 0; i < 6; i++)
		{
			// Expects child objects named user0 to user5 under this transform.
			userProfiles.Add(myTransform.Find("user" + i).GetComponent<FSBUserProfile2>());
			FSBUserData2 userData = new FSBUserData2();
			userData.seatNo = (sbyte)i;
			userData.userSocialPoint = -1L;
			userDatas.Add(userData);
		}
		if (!N_Utils.is4x3Resolution())
		{
			float z = userProfiles[0].transform.localPosition.z;
		}
	}

	private void Start()
	{
		// showSocialResult activates this popup, so a result must not arrive before Start has
		// loaded it.
		socialPointResultPop = AndroidManager.Instance.bundleManager.Load("slotgamepopup/socialResult");
		socialPointResultPop.GetComponent<N_NGUIBlocker>().blockObj = objManager.nguiBlockObj;
		socialPointResultPop.transform.parent = objManager.popCameraTran;
		socialPointResultPop.transform.localPosition = Vector3.forward * 90f;
		initUserProfiles();
	}

	private void Update()
	{
	}

	/// <summary>
	/// Returns true only when some profile reported a change and p_init is 0. p_isSkip is passed
	/// through to each profile.
	/// </summary>
	public bool setUsersSoclaiPoint(long[] p_n64UserPoint, byte p_init = 0, bool p_isSkip = false)
	{
		for (int i = 0; i < userDatas.Count; i++)
		{
			// Points are indexed by seat. Unlike FSBUserManager, userDatas stays in seat order
			// here.
			FSBUserData2 userData = getUserData((sbyte)i);
			if (userData.userNo == 0)
			{
				userData.userSocialPoint = -1L;
			}
			else
			{
				userData.userSocialPoint = p_n64UserPoint[i];
			}
		}
		// Example: with p_init 1, this returns false even when profiles changed. Every profile is
		// still refreshed.
		if (refreshProfiles(p_isSkip) && p_init == 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Array entry i is written to seat i. The single refresh afterwards passes p_isSkip as false.
	/// </summary>
	public void addUsersInfo(SL_SeatData[] p_userInfo)
	{
		for (int i = 0; i < p_userInfo.Length; i++)
		{
			addUserInfo((sbyte)i, p_userInfo[i], false);
		}
		refreshProfiles();
	}

	public FSBUserData2 getUserData(sbyte p_seatNo)
	{
		foreach (FSBUserData2 userData in userDatas)
		{
			if (userData.seatNo == p_seatNo)
			{
				return userData;
			}
		}
		return null;
	}

	public int getUserDataIndex(sbyte p_seatNo)
	{
		for (int i = 0; i < userDatas.Count; i++)
		{
			if (userDatas[i].seatNo == p_seatNo)
			{
				return i;
			}
		}
		// setSeatState relies on -1 to skip seat numbers that have no entry.
		return -1;
	}

	public void setSeatState(MPSC_SEAT_INFO pck)
	{
		if (pck.dwSeatState == 0)
		{
			int userDataIndex = getUserDataIndex(pck.cSeat);
			if (userDataIndex >= 0)
			{
				// Points of -1 rank an emptied seat below any seated player, including one with 0
				// points.
				userDatas[userDataIndex].userNo = 0;
				userDatas[userDataIndex].userSocialPoint = -1L;
				refreshProfiles();
			}
		}
	}

	public void addUserInfo(sbyte p_seat, SL_SeatData p_userInfo, bool isRefresh)
	{
		FSBUserData2 userData = getUserData(p_seat);
		// gameRank is copied from the packet and is separate from the rank field that sortUserData
		// computes.
		userData.gameRank = p_userInfo.wUserRank;
		userData.name = p_userInfo.osNickName;
		userData.userAccount = p_userInfo.n64InplayMoney;
		userData.userNo = p_userInfo.nUserNo;
		userData.userSocialPoint = p_userInfo.n64UserPoint;
		if (userData.userNo == GlobalData.g_iMyUserNo)
		{
			GlobalData.g_bMySeat = p_seat;
		}
		if (userData.userNo == 0)
		{
			userData.userSocialPoint = -1L;
		}
		// The download also runs for an empty seat, whose user number is 0.
		picDownloader.downLoadTextureWithUserID(p_userInfo.nUserNo, p_userInfo.szUserID, setUserPicTexture);
		if (isRefresh)
		{
			refreshProfiles(false);
		}
	}

	public void addUserInfo(sbyte p_seat, MS_SeatData p_userInfo, bool isRefresh)
	{
		// No points in this packet. The existing userSocialPoint stays unless the seat is empty.
		FSBUserData2 userData = getUserData(p_seat);
		userData.gameRank = p_userInfo.wUserRank;
		userData.name = p_userInfo.osNickName;
		userData.userAccount = p_userInfo.n64InplayMoney;
		userData.userNo = p_userInfo.nUserNo;
		if (userData.userNo == GlobalData.g_iMyUserNo)
		{
			GlobalData.g_bMySeat = p_seat;
		}
		if (userData.userNo == 0)
		{
			userData.userSocialPoint = -1L;
		}
		picDownloader.downLoadTextureWithUserID(p_userInfo.nUserNo, p_userInfo.szUserID, setUserPicTexture);
		if (isRefresh)
		{
			refreshProfiles(false);
		}
	}

	/// <summary>
	/// Pairs slot i with seat i. It returns whether any profile's setUserData reported true.
	/// </summary>
	public bool refreshProfiles(bool p_isSkip = false)
	{
		// The call sits in the if, not joined to result with ||, so every profile is updated even
		// after one has reported true.
		bool result = false;
		// Only rank changes here, so userDatas[i] below still belongs to seat i.
		sortUserData();
		for (int i = 0; i < userProfiles.Count; i++)
		{
			if (userProfiles[i].setUserData(userDatas[i], p_isSkip))
			{
				result = true;
			}
		}
		return result;
	}

	public void sortUserData()
	{
		// Sorts a copy so userDatas keeps its seat order. Only the rank field is written, 1 for
		// the most points. Example: points 50, -1, 80 give ranks 2, 3, 1.
		List<FSBUserData2> sortedDatas = new List<FSBUserData2>();
		for (int i = 0; i < userDatas.Count; i++)
		{
			sortedDatas.Add(userDatas[i]);
		}
		// Equal points fall back to name descending. Example: two seats with 30 points named "Ann"
		// and "Ben" give Ben the lower rank number.
		sortedDatas.Sort((FSBUserData2 x, FSBUserData2 y) => (y.userSocialPoint == x.userSocialPoint) ? y.name.CompareTo(x.name) : y.userSocialPoint.CompareTo(x.userSocialPoint));
		for (int j = 0; j < sortedDatas.Count; j++)
		{
			sortedDatas[j].rank = j + 1;
		}
	}

	public void setUserPicTexture(Texture2D p_texture, int p_userNo)
	{
		// The entry and the profile are looked up separately, and either may be missing when the
		// user has left.
		FSBUserData2 userData = getUserData(p_userNo);
		if (userData != null)
		{
			userData.userPicTexture = p_texture;
		}
		FSBUserProfile2 userProfile = getUserProfile(p_userNo);
		if (userProfile != null)
		{
			userProfile.setPicTexture(p_texture);
		}
	}

	public FSBUserProfile2 getUserProfile(int p_userNo)
	{
		foreach (FSBUserProfile2 userProfile in userProfiles)
		{
			if (userProfile.userNo == p_userNo)
			{
				return userProfile;
			}
		}
		return null;
	}

	/// <summary>
	/// Overload by user number. A call with an sbyte argument binds to the seat-number overload
	/// instead, so a user number must be passed as an int.
	/// </summary>
	public FSBUserData2 getUserData(int p_userNo)
	{
		foreach (FSBUserData2 userData in userDatas)
		{
			if (userData.userNo == p_userNo)
			{
				return userData;
			}
		}
		return null;
	}

	public void showEmoticon(sbyte p_seat, string p_emoticonName)
	{
		// Finds the seat's user number first, then the profile that currently shows that user.
		FSBUserProfile2 userProfile = getUserProfile(getUserData(p_seat).userNo);
		// The emoticon only shows while the slot's parent is within 5 units of y 0.
		if (userProfile == null || !(Mathf.Abs(userProfile.transform.parent.localPosition.y) > 5f))
		{
			if (userProfile != null)
			{
				userProfile.SetEmoticon(GameManager.Instance.GetEmoticonAnimationName(p_emoticonName));
			}
			else
			{
				Debug.Log("tprofile is null !!!!");
			}
		}
	}

	public void showSocialResult(MPSC_SL83_POINT_PAYMENT resultData)
	{
		// The popup is shown before its list is filled. The sound plays once per result.
		socialPointResultPop.SetActive(true);
		AudioManager.Instance.SetSound(68);
		N_SocialResultListType resultList = socialPointResultPop.GetComponent<N_SocialResultListType>();
		resultList.setCallBackObj(slotManager.gameObject);
		List<N_SocialResultUserData> resultUsers = new List<N_SocialResultUserData>();
		// Skips board entries with user number 0 or below. The local player's reward is credited
		// immediately.
		for (sbyte i = 0; i < 6; i = (sbyte)(i + 1))
		{
			if (resultData.rSResultBoard[i].nUserNo <= 0)
			{
				continue;
			}
			if (GlobalData.g_iMyUserNo == resultData.rSResultBoard[i].nUserNo)
			{
				// The balance and the top menu update once for each board entry that matches the
				// local user number.
				GlobalData.userTotalPlayingAccount += resultData.rSResultBoard[i].n64Reward;
				GlobalData.updateTopMenuMoney();
			}
			N_SocialResultUserData resultUserData = new N_SocialResultUserData();
			resultUserData.userName = resultData.rSResultBoard[i].osNickName;
			resultUserData.point = resultData.rSResultBoard[i].n64SocialPoint;
			resultUserData.prize = resultData.rSResultBoard[i].n64Reward;
			resultUserData.userNo = resultData.rSResultBoard[i].nUserNo;
			// The picture is borrowed from the profile still showing this user. A user with no
			// matching profile gets no picture.
			FSBUserProfile2 userProfile = getUserProfile(resultUserData.userNo);
			if (userProfile != null)
			{
				resultUserData.userPic = userProfile.userPic.material;
			}
			else
			{
				resultUserData.userPic = null;
			}
			resultUsers.Add(resultUserData);
		}
		// Only the entries collected above reach the list. Unoccupied board entries are left out,
		// so the list may hold fewer than six.
		resultList.initList(resultUsers);
	}

	public void inviteButtonClick()
	{
		if (LobbyManager.Instance.bGuest)
		{
			ButtonManager.Instance.GeustPeristalsis(null);
		}
		else
		{
			CPopupManager.Instance.ShowGameInvitation();
		}
	}

	public Transform userEffAnim()
	{
		// Returns a new instance of userEff. The caller owns it and must destroy it.
		Transform effectTran = UnityEngine.Object.Instantiate(userEff);
		return effectTran;
	}
}
