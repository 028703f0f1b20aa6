/*
 * Keeps six seat records and six on-screen profile rows, and keeps the rows showing the records in
 * social-point order. Start loads the social result popup and then creates the rows and records,
 * so seat lookups made before Start find nothing and return null. Seat packets fill records
 * through addUserInfo, setUsersSoclaiPoint and setSeatState. Each change ends in refreshProfiles,
 * which sorts the records and hands record i to row i. Picture downloads come back through
 * setUserPicTexture, which finds the record and row by user number because sorting moves records
 * away from their seat index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

public class FSBUserManager : MonoBehaviour
{
	private Transform myTransform;

	private FSBSlotManager slotManager;

	/// <summary>
	/// One record per seat. sortUserData reorders this list, so a list index is a rank, not a seat
	/// number.
	/// </summary>
	public List<FSBSlotUserData> userDatas = new List<FSBSlotUserData>();

	/// <summary>
	/// Rows in contentObj order. After each refresh, row i shows userDatas[i].
	/// </summary>
	public List<FSBUserProfile> userProfiles = new List<FSBUserProfile>();

	private UserPicDownLoader picDownloader;

	public tk2dUIScrollableArea userScroll;

	public Transform[] contentObj;

	public Transform userTranPre;

	public FSBSlotObjManager objManager;

	public Transform userEff;

	public N_TkScrollAdd slotListScrollAdd;

	public GameObject socialPointResultPop;

	/// <summary>
	/// Scroll distance per row, used by setUserListPos.
	/// </summary>
	public float userOneItemDis = 120f;

	public float baseContentLength = -65f;

	private float contentYPos;

	private void Awake()
	{
		myTransform = transform;
		slotManager = UnityEngine.Object.FindObjectOfType<FSBSlotManager>();
		objManager = UnityEngine.Object.FindObjectOfType<FSBSlotObjManager>();
		picDownloader = GetComponent<UserPicDownLoader>();
	}

	/// <summary>
	/// Creates six rows under contentObj[0..5] with rank labels 1 to 6, and six records for seats 0
	/// to 5. contentObj needs at least six entries.
	/// </summary>
	private void initUserProfiles()
	{
		for (int i = 0; i < 6; i++)
		{
			Transform profileTran = UnityEngine.Object.Instantiate(userTranPre);
			profileTran.parent = contentObj[i];
			profileTran.localScale = Vector3.one;
			profileTran.localPosition = Vector3.zero;
			userProfiles.Add(profileTran.GetComponent<FSBUserProfile>());
			profileTran.GetComponent<FSBUserProfile>().rankNum = i + 1;
			FSBSlotUserData userData = new FSBSlotUserData();
			userData.seatNo = (sbyte)i;
			// A point of -1 marks an empty seat, so it sorts below any occupied seat with zero or
			// more points.
			userData.userSocialPoint = -1L;
			userDatas.Add(userData);
		}
		if (!N_Utils.is4x3Resolution())
		{
		}
	}

	private void Start()
	{
		// The popup is parented under the popup camera before the rows are built.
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
	/// The array is indexed by seat number: the record for seat i gets p_n64UserPoint[i]. Empty
	/// seats (userNo 0) are forced to -1 instead.
	/// </summary>
	public void setUsersSoclaiPoint(long[] p_n64UserPoint)
	{
		for (int i = 0; i < userDatas.Count; i++)
		{
			FSBSlotUserData userData = getUserData((sbyte)i);
			if (userData.userNo == 0)
			{
				userData.userSocialPoint = -1L;
			}
			else
			{
				userData.userSocialPoint = p_n64UserPoint[i];
			}
		}
		refreshProfiles();
	}

	/// <summary>
	/// Element i is taken as seat i. Each add skips its own refresh, so the rows sort and redraw
	/// once at the end.
	/// </summary>
	public void addUsersInfo(SL_SeatData[] p_userInfo)
	{
		for (int i = 0; i < p_userInfo.Length; i++)
		{
			addUserInfo((sbyte)i, p_userInfo[i], false);
		}
		refreshProfiles();
	}

	/// <summary>
	/// Linear search by seat. Returns null when no record has that seat.
	/// </summary>
	public FSBSlotUserData getUserData(sbyte p_seatNo)
	{
		foreach (FSBSlotUserData userData in userDatas)
		{
			if (userData.seatNo == p_seatNo)
			{
				return userData;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns -1 when no record has the seat.
	/// </summary>
	public int getUserDataIndex(sbyte p_seatNo)
	{
		for (int i = 0; i < userDatas.Count; i++)
		{
			if (userDatas[i].seatNo == p_seatNo)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Only seat state 0 is handled. It empties the record by setting userNo to 0 and the point to
	/// -1; the name, picture and money stay in the record.
	/// </summary>
	public void setSeatState(MPSC_SEAT_INFO pck)
	{
		if (pck.dwSeatState == 0)
		{
			int userDataIndex = getUserDataIndex(pck.cSeat);
			if (userDataIndex >= 0)
			{
				userDatas[userDataIndex].userNo = 0;
				userDatas[userDataIndex].userSocialPoint = -1L;
				refreshProfiles();
			}
		}
	}

	/// <summary>
	/// Copies name, money, user number and social point from the packet. If the user is the local
	/// player, the seat goes into GlobalData.g_bMySeat.
	/// </summary>
	public void addUserInfo(sbyte p_seat, SL_SeatData p_userInfo, bool isRefresh)
	{
		FSBSlotUserData userData = getUserData(p_seat);
		userData.name = p_userInfo.osNickName;
		userData.userAccount = p_userInfo.n64InplayMoney;
		userData.userNo = p_userInfo.nUserNo;
		userData.userSocialPoint = p_userInfo.n64UserPoint;
		Debug.Log("p_userInfo.nUserNo " + p_userInfo.nUserNo + " GlobalData.g_iMyUserNo  " + GlobalData.g_iMyUserNo);
		if (userData.userNo == GlobalData.g_iMyUserNo)
		{
			GlobalData.g_bMySeat = p_seat;
		}
		if (userData.userNo == 0)
		{
			userData.userSocialPoint = -1L;
		}
		// The finished download is routed through setUserPicTexture by user number, so it still
		// finds the right record after sorting.
		picDownloader.downLoadTextureWithUserID(p_userInfo.nUserNo, p_userInfo.szUserID, setUserPicTexture);
		if (isRefresh)
		{
			refreshProfiles();
		}
	}

	/// <summary>
	/// Same as the other overload, except the packet has no social point to copy: an occupied seat
	/// keeps whatever point its record already held.
	/// </summary>
	public void addUserInfo(sbyte p_seat, MS_SeatData p_userInfo, bool isRefresh)
	{
		FSBSlotUserData userData = getUserData(p_seat);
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
			refreshProfiles();
		}
	}

	/// <summary>
	/// Sorts first, so the top row gets the highest point. The null checks only log; the
	/// setUserData call still runs.
	/// </summary>
	public void refreshProfiles()
	{
		sortUserData();
		for (int i = 0; i < userProfiles.Count; i++)
		{
			if (userProfiles[i] == null)
			{
				Debug.Log("userProfiles[" + i + "] is null");
			}
			if (userDatas[i] == null)
			{
				Debug.Log("userData[" + i + "] is null");
			}
			userProfiles[i].setUserData(userDatas[i]);
		}
	}

	/// <summary>
	/// Calls setUserListPos with 2, 4, 6, 8 and 10, one second apart.
	/// </summary>
	private IEnumerator userListMoveTest()
	{
		for (int i = 0; i < 5; i++)
		{
			yield return new WaitForSeconds(1f);
			setUserListPos((i + 1) * 2);
		}
	}

	/// <summary>
	/// Turns a one-based row number into a scroll offset. For example, 3 becomes 2, and 2 × 120 =
	/// 240. An index of 0 stays 0.
	/// </summary>
	public void setUserListPos(int p_index)
	{
		if (p_index >= 1)
		{
			p_index--;
		}
		slotListScrollAdd.slotListMoveTo((float)p_index * userOneItemDis);
	}

	/// <summary>
	/// Sorts by point, highest first; ties are ordered by name, descending. For example, points 50,
	/// 80, -1 become 80, 50, -1, and the tied names "a" and "b" put "b" first.
	/// </summary>
	public void sortUserData()
	{
		userDatas.Sort((FSBSlotUserData x, FSBSlotUserData y) => (y.userSocialPoint == x.userSocialPoint) ? y.name.CompareTo(x.name) : y.userSocialPoint.CompareTo(x.userSocialPoint));
	}

	public void setUserPicTexture(Texture2D p_texture, int p_userNo)
	{
		// p_userNo is an int, so this resolves to the user-number overload, not the seat overload.
		FSBSlotUserData userData = getUserData(p_userNo);
		if (userData != null)
		{
			userData.userPicTexture = p_texture;
		}
		FSBUserProfile userProfile = getUserProfile(p_userNo);
		if (userProfile != null)
		{
			userProfile.setPicTexture(p_texture);
		}
	}

	/// <summary>
	/// Rows start with userNo -1 until changeProfile sets it, so only rows that have shown a player
	/// can match.
	/// </summary>
	public FSBUserProfile getUserProfile(int p_userNo)
	{
		foreach (FSBUserProfile userProfile in userProfiles)
		{
			if (userProfile.userNo == p_userNo)
			{
				return userProfile;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns the first record with the user number. With 0, that is the first empty seat in the
	/// current order.
	/// </summary>
	public FSBSlotUserData getUserData(int p_userNo)
	{
		foreach (FSBSlotUserData userData in userDatas)
		{
			if (userData.userNo == p_userNo)
			{
				return userData;
			}
		}
		return null;
	}

	public int getUserDataIndex(int p_userNo)
	{
		for (int i = 0; i < userDatas.Count; i++)
		{
			if (userDatas[i].userNo == p_userNo)
			{
				return i;
			}
		}
		// Unlike the seat overload, a miss returns 0, the first index, not -1.
		return 0;
	}

	public void showEmoticon(sbyte p_seat, string p_emoticonName)
	{
		// The emoticon only shows while the unparented row sits between y -305 and 50 and this
		// manager's x is 0. The profile's parent is restored on both paths.
		FSBUserProfile userProfile = getUserProfile(getUserData(p_seat).userNo);
		Transform parent = userProfile.transform.parent;
		// With no parent, localPosition equals the world position, so the bounds test below uses
		// scene coordinates.
		userProfile.transform.parent = null;
		Debug.Log("myTransform.localPosition.y " + myTransform.localPosition.y);
		if (userProfile.transform.localPosition.y > 50f || userProfile.transform.localPosition.y < -305f || Mathf.Abs(base.transform.localPosition.x) > 0f)
		{
			userProfile.transform.parent = parent;
			return;
		}
		if (userProfile != null)
		{
			userProfile.SetEmoticon(GameManager.Instance.GetEmoticonAnimationName(p_emoticonName));
		}
		else
		{
			Debug.Log("tprofile is null !!!!");
		}
		userProfile.transform.parent = parent;
	}

	/// <summary>
	/// Builds the result popup from the six board entries and skips entries with user number 0 or
	/// less. Each player's picture is taken from the material on the row showing that player, or
	/// null if no row shows them.
	/// </summary>
	public void showSocialResult(MPSC_SL83_POINT_PAYMENT resultData)
	{
		socialPointResultPop.SetActive(true);
		AudioManager.Instance.SetSound(68);
		N_SocialResultListType resultList = socialPointResultPop.GetComponent<N_SocialResultListType>();
		resultList.setCallBackObj(slotManager.gameObject);
		List<N_SocialResultUserData> resultUsers = new List<N_SocialResultUserData>();
		for (sbyte i = 0; i < 6; i = (sbyte)(i + 1))
		{
			if (resultData.rSResultBoard[i].nUserNo <= 0)
			{
				continue;
			}
			if (GlobalData.g_iMyUserNo == resultData.rSResultBoard[i].nUserNo)
			{
				// The local player's reward is added to the running total, and the top menu is
				// redrawn.
				GlobalData.userTotalPlayingAccount += resultData.rSResultBoard[i].n64Reward;
				GlobalData.updateTopMenuMoney();
			}
			N_SocialResultUserData resultUserData = new N_SocialResultUserData();
			resultUserData.userName = resultData.rSResultBoard[i].osNickName;
			resultUserData.point = resultData.rSResultBoard[i].n64SocialPoint;
			resultUserData.prize = resultData.rSResultBoard[i].n64Reward;
			resultUserData.userNo = resultData.rSResultBoard[i].nUserNo;
			FSBUserProfile userProfile = getUserProfile(resultUserData.userNo);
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
		resultList.initList(resultUsers);
	}

	/// <summary>
	/// Reached by name through each row's invite button, which FSBUserProfile.Start wires to this
	/// object. Guests take a different path.
	/// </summary>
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
}
