/*
 * Keeps a twelve-seat table ranked by social point. Start creates one GDSlotUserData per seat and
 * one profile row per rank. Seat packets update the data list through addUserInfo, addUsersInfo,
 * setSeatState and setUsersSoclaiPoint. refreshProfiles then sorts the data and binds row i to
 * entry i, so rows follow rank order rather than seat order. Pictures download asynchronously and
 * are matched back by user number. Lookups by seat need the twelve entries that Start creates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GDSlotUserManager : MonoBehaviour
{
	public List<GDSlotUserData> userDatas = new List<GDSlotUserData>();

	private Transform myTransform;

	private GDSlotManager slotManager;

	private UserPicDownLoader picDownloader;

	public tk2dUIScrollableArea userScroll;

	public Transform contentObj;

	public Transform userTranPre;

	public List<GDSlotUserProfile> userProfiles = new List<GDSlotUserProfile>();

	public GDSlotObjManager objManager;

	/// <summary>
	/// Vertical spacing between rows, which is also the scroll step per rank in setUserListPos.
	/// </summary>
	public float userOneItemDis = 120f;

	/// <summary>
	/// Added to the rows' total height for the scroll length; for twelve rows that is -65 + 120 *
	/// 12 = 1375.
	/// </summary>
	public float baseContentLength = -65f;

	public N_TkScrollAdd slotListScrollAdd;

	public GameObject socialPointResultPop;

	private float contentYPos;

	private void Awake()
	{
		this.myTransform = base.transform;
		this.slotManager = UnityEngine.Object.FindObjectOfType<GDSlotManager>();
		this.objManager = UnityEngine.Object.FindObjectOfType<GDSlotObjManager>();
		this.picDownloader = base.GetComponent<UserPicDownLoader>();
	}

	/// <summary>
	/// Row i sits at y = -120 * i with a fixed rankNum of i + 1. Seat entries start at point -1, so
	/// an empty seat sorts below any player with zero or more points.
	/// </summary>
	private void initUserProfiles()
	{
		for (int i = 0; i < 12; i++)
		{
			Transform profileTran = UnityEngine.Object.Instantiate<Transform>(this.userTranPre);
			profileTran.parent = this.contentObj;
			profileTran.localScale = Vector3.one;
			profileTran.localPosition = Vector3.down * this.userOneItemDis * (float)i;
			this.userScroll.ContentLength = this.baseContentLength + this.userOneItemDis * (float)(i + 1);
			this.userProfiles.Add(profileTran.GetComponent<GDSlotUserProfile>());
			profileTran.GetComponent<GDSlotUserProfile>().rankNum = i + 1;
			GDSlotUserData userData = new GDSlotUserData();
			userData.seatNo = (sbyte)i;
			userData.userSocialPoint = -1L;
			this.userDatas.Add(userData);
		}
	}

	private void Start()
	{
		this.socialPointResultPop = AndroidManager.Instance.bundleManager.Load("slotgamepopup/socialResult");
		this.socialPointResultPop.GetComponent<N_NGUIBlocker>().blockObj = this.objManager.nguiBlockObj;
		this.socialPointResultPop.transform.parent = this.objManager.popCameraTran;
		this.socialPointResultPop.transform.localPosition = Vector3.forward * 90f;
		this.initUserProfiles();
	}

	private void Update()
	{
	}

	/// <summary>
	/// Entry i is found by seat number i and takes p_n64UserPoint[i], so the array needs one value
	/// per seat. Empty seats, with user number 0, are forced to -1.
	/// </summary>
	public void setUsersSoclaiPoint(long[] p_n64UserPoint)
	{
		for (int i = 0; i < this.userDatas.Count; i++)
		{
			GDSlotUserData userData = this.getUserData((sbyte)i);
			if (userData.userNo == 0)
			{
				userData.userSocialPoint = -1L;
			}
			else
			{
				userData.userSocialPoint = p_n64UserPoint[i];
			}
		}
		this.refreshProfiles();
	}

	/// <summary>
	/// Fills seats by array position and refreshes once at the end rather than once per seat.
	/// </summary>
	public void addUsersInfo(SL_SeatData[] p_userInfo)
	{
		for (int i = 0; i < p_userInfo.Length; i++)
		{
			this.addUserInfo((sbyte)i, (MS_SeatData)p_userInfo[i], false);
		}
		this.refreshProfiles();
	}

	/// <summary>
	/// Searches by seat number rather than by index, because sorting reorders userDatas; it returns
	/// null if no entry has that seat.
	/// </summary>
	public GDSlotUserData getUserData(sbyte p_seatNo)
	{
		for (int i = 0; i < this.userDatas.Count; i++)
		{
			if (this.userDatas[i].seatNo == p_seatNo)
			{
				return this.userDatas[i];
			}
		}
		return null;
	}

	public int getUserDataIndex(sbyte p_seatNo)
	{
		for (int i = 0; i < this.userDatas.Count; i++)
		{
			if (this.userDatas[i].seatNo == p_seatNo)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Only state 0 is handled: it clears that seat's user and point. Other states and unknown
	/// seats are ignored.
	/// </summary>
	public void setSeatState(MPSC_SEAT_INFO pck)
	{
		if (pck.dwSeatState == 0u)
		{
			int userDataIndex = this.getUserDataIndex(pck.cSeat);
			if (userDataIndex < 0)
			{
				return;
			}
			this.userDatas[userDataIndex].userNo = 0;
			this.userDatas[userDataIndex].userSocialPoint = -1L;
			this.refreshProfiles();
		}
	}

	/// <summary>
	/// p_seat must be one of the twelve seats, since a null lookup would throw on the next line.
	/// When the user is the local player, the seat is recorded in GlobalData.g_bMySeat. A picture
	/// download starts on every call, even for an empty seat.
	/// </summary>
	public void addUserInfo(sbyte p_seat, MS_SL74_SEAT_DATA p_userInfo, bool isRefresh)
	{
		GDSlotUserData userData = this.getUserData(p_seat);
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
		this.picDownloader.downLoadTextureWithUserID(p_userInfo.nUserNo, p_userInfo.szUserID, new PicDownloadCallBack(this.setUserPicTexture));
		if (isRefresh)
		{
			this.refreshProfiles();
		}
	}

	/// <summary>
	/// Same as the other overload, but it leaves userSocialPoint as it was for a seated user.
	/// </summary>
	public void addUserInfo(sbyte p_seat, MS_SeatData p_userInfo, bool isRefresh)
	{
		GDSlotUserData userData = this.getUserData(p_seat);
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
		this.picDownloader.downLoadTextureWithUserID(p_userInfo.nUserNo, p_userInfo.szUserID, new PicDownloadCallBack(this.setUserPicTexture));
		if (isRefresh)
		{
			this.refreshProfiles();
		}
	}

	/// <summary>
	/// Records the local player's list position, sorts, and rebinds every row. It scrolls to the
	/// new position only if the player has a seat above 0, the list is not being pressed, and the
	/// position changed.
	/// </summary>
	public void refreshProfiles()
	{
		GDSlotUserProfile userProfile = this.getUserProfile(GlobalData.g_iMyUserNo);
		int previousUserDataIndex = 0;
		if (GlobalData.g_bMySeat > 0)
		{
			previousUserDataIndex = this.getUserDataIndex(GlobalData.g_iMyUserNo);
		}
		this.sortUserData();
		for (int i = 0; i < this.userProfiles.Count; i++)
		{
			this.userProfiles[i].setUserData(this.userDatas[i]);
		}
		int userDataIndex = this.getUserDataIndex(GlobalData.g_iMyUserNo);
		if (GlobalData.g_bMySeat > 0 && !this.userScroll.backgroundUIItem.IsPressed && previousUserDataIndex != userDataIndex)
		{
			this.setUserListPos(userDataIndex);
		}
	}

	/// <summary>
	/// Scrolls through positions 2, 4, 6, 8 and 10, one second apart.
	/// </summary>
	private System.Collections.IEnumerator userListMoveTest()
	{
		int i = 0;
		while (i < 5)
		{
			yield return new WaitForSeconds(1f);
			this.setUserListPos((i + 1) * 2);
			i++;
		}
		yield break;
	}

	/// <summary>
	/// Converts a rank position into a scroll offset one row above it; for example, 5 gives 4 * 120
	/// = 480, and both 0 and 1 give 0.
	/// </summary>
	public void setUserListPos(int p_index)
	{
		if (p_index >= 1)
		{
			p_index--;
		}
		this.slotListScrollAdd.slotListMoveTo(p_index * this.userOneItemDis);
	}

	/// <summary>
	/// Sorts by point in descending order, breaking ties by name in descending order, since y is
	/// compared to x.
	/// </summary>
	public void sortUserData()
	{
		this.userDatas.Sort(delegate(GDSlotUserData x, GDSlotUserData y)
		{
			if (y.userSocialPoint == x.userSocialPoint)
			{
				return y.name.CompareTo(x.name);
			}
			return y.userSocialPoint.CompareTo(x.userSocialPoint);
		});
	}

	/// <summary>
	/// Matches by user number in both lists, because the data and the rows may have moved since the
	/// download began.
	/// </summary>
	public void setUserPicTexture(Texture2D p_texture, int p_userNo)
	{
		GDSlotUserData userData = this.getUserData(p_userNo);
		if (userData != null)
		{
			userData.userPicTexture = p_texture;
		}
		GDSlotUserProfile userProfile = this.getUserProfile(p_userNo);
		if (userProfile != null)
		{
			userProfile.setPicTexture(p_texture);
		}
	}

	public GDSlotUserProfile getUserProfile(int p_userNo)
	{
		for (int i = 0; i < this.userProfiles.Count; i++)
		{
			if (this.userProfiles[i].userNo == p_userNo)
			{
				return this.userProfiles[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Takes a user number, while the sbyte overload takes a seat; an argument of type sbyte picks
	/// the seat version.
	/// </summary>
	public GDSlotUserData getUserData(int p_userNo)
	{
		for (int i = 0; i < this.userDatas.Count; i++)
		{
			if (this.userDatas[i].userNo == p_userNo)
			{
				return this.userDatas[i];
			}
		}
		return null;
	}

	/// <summary>
	/// A miss returns 0, the same result as a match at the first position.
	/// </summary>
	public int getUserDataIndex(int p_userNo)
	{
		for (int i = 0; i < this.userDatas.Count; i++)
		{
			if (this.userDatas[i].userNo == p_userNo)
			{
				return i;
			}
		}
		return 0;
	}

	/// <summary>
	/// Unparenting keeps the world position, so localPosition reads in world space. The emoticon
	/// shows only when the row's y lies between -94.52 and 192 and this object's local x is 0, and
	/// the parent is restored on both paths.
	/// </summary>
	public void showEmoticon(sbyte p_seat, string p_emoticonName)
	{
		GDSlotUserProfile userProfile = this.getUserProfile(this.getUserData(p_seat).userNo);
		if (userProfile == null)
		{
			Debug.Log("tprofile is null !!!!");
			return;
		}
		Transform parent = userProfile.transform.parent;
		userProfile.transform.parent = null;
		if (userProfile.transform.localPosition.y > 192f || userProfile.transform.localPosition.y < -94.52f || Mathf.Abs(base.transform.localPosition.x) > 0f)
		{
			userProfile.transform.parent = parent;
			return;
		}
		userProfile.SetEmoticon(GameManager.Instance.GetEmoticonAnimationName(p_emoticonName));
		userProfile.transform.parent = parent;
	}

	/// <summary>
	/// Walks all twelve board entries and skips user numbers of 0 or less. The local player's
	/// reward is added to the playing account. Each row's picture material is reused when that
	/// user's row exists.
	/// </summary>
	public void showSocialResult(MPSC_SL74_POINT_PAYMENT resultData)
	{
		this.socialPointResultPop.SetActive(true);
		AudioManager.Instance.SetSound(68);
		N_SocialResultListType resultList = this.socialPointResultPop.GetComponent<N_SocialResultListType>();
		resultList.setCallBackObj(this.slotManager.gameObject);
		List<N_SocialResultUserData> resultUsers = new List<N_SocialResultUserData>();
		for (sbyte i = 0; i < 12; i += 1)
		{
			if (resultData.rSResultBoard[i].nUserNo > 0)
			{
				if (GlobalData.g_iMyUserNo == resultData.rSResultBoard[i].nUserNo)
				{
					GlobalData.userTotalPlayingAccount += resultData.rSResultBoard[i].n64Reward;
					GlobalData.updateTopMenuMoney();
				}
				N_SocialResultUserData resultUserData = new N_SocialResultUserData();
				resultUserData.userName = resultData.rSResultBoard[i].osNickName;
				resultUserData.point = resultData.rSResultBoard[i].n64SocialPoint;
				resultUserData.prize = resultData.rSResultBoard[i].n64Reward;
				resultUserData.userNo = resultData.rSResultBoard[i].nUserNo;
				GDSlotUserProfile userProfile = this.getUserProfile(resultUserData.userNo);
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
		}
		resultList.initList(resultUsers);
	}

	/// <summary>
	/// Guests get the guest flow instead of the invitation popup.
	/// </summary>
	public void inviteButtonClick()
	{
		if (LobbyManager.Instance.bGuest)
		{
			ButtonManager.Instance.GeustPeristalsis(null);
			return;
		}
		CPopupManager.Instance.ShowGameInvitation();
	}

	/// <summary>
	/// Samples the content's y every 0.2 seconds until the coroutine is stopped.
	/// </summary>
	private System.Collections.IEnumerator contentObjPosChecker()
	{
		for (;;)
		{
			this.contentYPos = this.contentObj.localPosition.y;
			yield return new WaitForSeconds(0.2f);
		}
	}
}
