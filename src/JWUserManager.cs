/*
 * Keeps twelve seat records and twelve profile rows in a scrolling list, and keeps the rows ranked
 * by social point. Seat and player updates come in through addUsersInfo, addUserInfo,
 * setUsersSoclaiPoint and setSeatState. Each of these edits the shared userDatas records, then
 * refreshProfiles sorts them and hands record i to row i, so a row's player changes whenever the
 * ranking moves. Player pictures arrive later through setUserPicTexture and are written both to
 * the record and to whichever row is showing that player. initUserProfiles must run, from Start,
 * before any update, because the updates look up seats that only exist once it has run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JWUserManager : MonoBehaviour
{
	private Transform myTransform;

	public List<JWSlotUserData> userDatas = new List<JWSlotUserData>();

	public tk2dUIScrollableArea userScroll;

	public Transform contentObj;

	public Transform userTranPre;

	public List<JWUserProfile> userProfiles = new List<JWUserProfile>();

	public float userOneItemDis = 120f;

	public float baseContentLength = -65f;

	private JWManager slotManager;

	private UserPicDownLoader picDownloader;

	public JWObjManager objManager;

	public N_TkScrollAdd slotListScrollAdd;

	public GameObject socialPointResultPop;

	private float contentYPos;

	private void Awake()
	{
		myTransform = base.transform;
		// References are looked up once here, so a JWManager and a UserPicDownLoader must already
		// exist when Awake runs.
		slotManager = UnityEngine.Object.FindObjectOfType<JWManager>();
		objManager = UnityEngine.Object.FindObjectOfType<JWObjManager>();
		picDownloader = base.GetComponent<UserPicDownLoader>();
	}

	private void initUserProfiles()
	{
		// Builds 12 rows spaced userOneItemDis apart going down; after the last row the content
		// length is -65 + 120 × 12 = 1375.
		for (int i = 0; i < 12; i++)
		{
			Transform profileTran = UnityEngine.Object.Instantiate(userTranPre);
			profileTran.parent = contentObj;
			profileTran.localScale = Vector3.one;
			profileTran.localPosition = Vector3.down * userOneItemDis * i;
			userScroll.ContentLength = baseContentLength + userOneItemDis * (float)(i + 1);
			userProfiles.Add(profileTran.GetComponent<JWUserProfile>());
			// Rank labels are fixed per row (1 to 12); only the player shown in a row moves.
			profileTran.GetComponent<JWUserProfile>().rankNum = i + 1;
			JWSlotUserData userData = new JWSlotUserData();
			userData.seatNo = (sbyte)i;
			// Each seat starts empty: seat numbers 0 to 11, with -1 points so the seat sorts below
			// any player.
			userData.userSocialPoint = -1L;
			userDatas.Add(userData);
		}
	}

	private void Start()
	{
		socialPointResultPop = AndroidManager.Instance.bundleManager.Load("slotgamepopup/socialResult");
		// The popup is pushed to z = 90 and stays loaded, so showSocialResult can reuse it by
		// activating it.
		socialPointResultPop.transform.localPosition = Vector3.forward * 90f;
		initUserProfiles();
	}

	private void Update()
	{
	}

	/// <summary>
	/// p_n64UserPoint is indexed by seat number, not list position, because the list is re-sorted;
	/// it needs at least userDatas.Count entries.
	/// </summary>
	public void setUsersSoclaiPoint(long[] p_n64UserPoint)
	{
		for (int i = 0; i < userDatas.Count; i++)
		{
			JWSlotUserData userData = getUserData((sbyte)i);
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

	public void addUsersInfo(SL_SeatData[] p_userInfo)
	{
		// The array index is used as the seat number; the rows are refreshed once after all seats
		// are filled rather than once per seat.
		for (int i = 0; i < p_userInfo.Length; i++)
		{
			addUserInfo((sbyte)i, p_userInfo[i], false);
		}
		refreshProfiles();
	}

	public JWSlotUserData getUserData(sbyte p_seatNo)
	{
		for (int i = 0; i < userDatas.Count; i++)
		{
			if (userDatas[i].seatNo == p_seatNo)
			{
				return userDatas[i];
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
		return -1;
	}

	/// <summary>
	/// Only seat state 0 is handled; it clears the seat to empty (user 0, -1 points). An unknown
	/// seat is ignored.
	/// </summary>
	public void setSeatState(MPSC_SEAT_INFO pck)
	{
		if (pck.dwSeatState == 0)
		{
			int userDataIndex = getUserDataIndex(pck.cSeat);
			if (userDataIndex < 0)
			{
				return;
			}
			userDatas[userDataIndex].userNo = 0;
			userDatas[userDataIndex].userSocialPoint = -1L;
			refreshProfiles();
		}
	}

	/// <summary>
	/// Overwrites the seat's record, including its social point; with isRefresh false the caller is
	/// expected to run refreshProfiles afterwards.
	/// </summary>
	public void addUserInfo(sbyte p_seat, MS_SL76_SEAT_DATA p_userInfo, bool isRefresh)
	{
		JWSlotUserData userData = getUserData(p_seat);
		userData.gameRank = p_userInfo.wUserRank;
		userData.name = p_userInfo.osNickName;
		userData.userAccount = p_userInfo.n64InplayMoney;
		userData.userNo = p_userInfo.nUserNo;
		userData.userSocialPoint = p_userInfo.n64UserPoint;
		// Records which seat belongs to the local player; refreshProfiles uses it to decide
		// whether to scroll.
		if (userData.userNo == GlobalData.g_iMyUserNo)
		{
			GlobalData.g_bMySeat = p_seat;
		}
		if (userData.userNo == 0)
		{
			userData.userSocialPoint = -1L;
		}
		// The picture arrives later through setUserPicTexture, matched by user number.
		picDownloader.downLoadTextureWithUserID(p_userInfo.nUserNo, p_userInfo.szUserID, setUserPicTexture);
		if (isRefresh)
		{
			refreshProfiles();
		}
	}

	/// <summary>
	/// Same as the other overload, except that the packet's social point is not copied: the
	/// existing points are kept unless the seat is empty.
	/// </summary>
	public void addUserInfo(sbyte p_seat, MS_SeatData p_userInfo, bool isRefresh)
	{
		JWSlotUserData userData = getUserData(p_seat);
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
			refreshProfiles();
		}
	}

	/// <summary>
	/// Remembers the local player's list index before sorting, then fills the rows in sorted order.
	/// If that index changed, it scrolls the list to the new one, but only when the player has a
	/// seat number above 0 and the list is not being dragged.
	/// </summary>
	public void refreshProfiles()
	{
		JWUserProfile userProfile = getUserProfile(GlobalData.g_iMyUserNo);
		int previousUserDataIndex = 0;
		if (GlobalData.g_bMySeat > 0)
		{
			previousUserDataIndex = getUserDataIndex(GlobalData.g_iMyUserNo);
		}
		sortUserData();
		for (int i = 0; i < userProfiles.Count; i++)
		{
			userProfiles[i].setUserData(userDatas[i]);
		}
		int userDataIndex = getUserDataIndex(GlobalData.g_iMyUserNo);
		if (GlobalData.g_bMySeat > 0 && !userScroll.backgroundUIItem.IsPressed && previousUserDataIndex != userDataIndex)
		{
			setUserListPos(userDataIndex);
		}
	}

	private IEnumerator userListMoveTest()
	{
		for (int i = 0; i < 5; i++)
		{
			yield return new WaitForSeconds(1f);
			setUserListPos((i + 1) * 2);
		}
	}

	public void setUserListPos(int p_index)
	{
		if (p_index >= 1)
		{
			// Scrolls so that the row above the target is at the top; for example, index 3 moves
			// the list to 2 × 120 = 240, while index 0 stays at 0.
			p_index--;
		}
		slotListScrollAdd.slotListMoveTo((float)p_index * userOneItemDis);
	}

	public void sortUserData()
	{
		// Sorts by social point in descending order, with ties ordered by name in descending
		// order; empty seats at -1 fall to the bottom.
		userDatas.Sort((JWSlotUserData x, JWSlotUserData y) => (y.userSocialPoint == x.userSocialPoint) ? y.name.CompareTo(x.name) : y.userSocialPoint.CompareTo(x.userSocialPoint));
	}

	public void setUserPicTexture(Texture2D p_texture, int p_userNo)
	{
		// An int argument selects the overload that searches by user number, not by seat.
		JWSlotUserData userData = getUserData(p_userNo);
		if (userData != null)
		{
			// The texture is kept on the record so that it follows the player when changeProfile
			// later moves them to another row.
			userData.userPicTexture = p_texture;
		}
		JWUserProfile userProfile = getUserProfile(p_userNo);
		if (userProfile != null)
		{
			userProfile.setPicTexture(p_texture);
		}
	}

	/// <summary>
	/// Matches on the row's userNo, which changeProfile sets; an empty row reports 0 and an
	/// untouched row reports -1.
	/// </summary>
	public JWUserProfile getUserProfile(int p_userNo)
	{
		for (int i = 0; i < userProfiles.Count; i++)
		{
			if (userProfiles[i].userNo == p_userNo)
			{
				return userProfiles[i];
			}
		}
		return null;
	}

	public JWSlotUserData getUserData(int p_userNo)
	{
		for (int i = 0; i < userDatas.Count; i++)
		{
			if (userDatas[i].userNo == p_userNo)
			{
				return userDatas[i];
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
		// Returns 0, not -1, when no record matches.
		return 0;
	}

	public void showEmoticon(sbyte p_seat, string p_emoticonName)
	{
		JWUserProfile userProfile = getUserProfile(getUserData(p_seat).userNo);
		Transform parent = userProfile.transform.parent;
		// Detaching from the parent makes localPosition read as world position; the emoticon is
		// only shown while the row is between y -94.52 and 192 and the manager is within 1200 of x
		// = 0. The parent is restored on both paths.
		userProfile.transform.parent = null;
		if (userProfile.transform.localPosition.y > 192f || userProfile.transform.localPosition.y < -94.52f || Mathf.Abs(base.transform.localPosition.x) > 1200f)
		{
			userProfile.transform.parent = parent;
		}
		else
		{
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
	}

	public void showSocialResult(MPSC_SL76_POINT_PAYMENT resultData)
	{
		socialPointResultPop.SetActive(value: true);
		AudioManager.Instance.SetSound(68);
		N_SocialResultListType resultList = socialPointResultPop.GetComponent<N_SocialResultListType>();
		resultList.setCallBackObj(slotManager.gameObject);
		List<N_SocialResultUserData> resultUsers = new List<N_SocialResultUserData>();
		// Scans all 12 result entries and skips those with user number 0 or less. The local
		// player's reward is added to the global playing account before the rows are built.
		for (sbyte i = 0; i < 12; i++)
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
				JWUserProfile userProfile = getUserProfile(resultUserData.userNo);
				if (userProfile != null)
				{
					// The row's current material is reused as the picture; a player with no
					// visible row gets null.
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
	/// Reached through SendMessage from each row's invite button, which JWUserProfile wires to this
	/// method's name.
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

	/// <summary>
	/// Samples the content's y position every 0.2 s into contentYPos, for as long as the coroutine
	/// runs.
	/// </summary>
	private IEnumerator contentObjPosChecker()
	{
		while (true)
		{
			contentYPos = contentObj.localPosition.y;
			yield return new WaitForSeconds(0.2f);
		}
	}
}
