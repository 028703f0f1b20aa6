/*
 * Keeps the twelve-row player ranking list of the slot table: one data object per seat (0–11) and
 * one on-screen row per rank. Server packets flow in through addUserInfo/addUsersInfo,
 * setUsersSoclaiPoint and setSeatState, which write into userDatas. refreshProfiles then sorts
 * that list by social point and binds row i to data i, so a row's position is the player's rank.
 * The picture downloader calls back into setUserPicTexture. The rows and data exist only after
 * Start has run initUserProfiles, so packet handlers called before that find no seats.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 유저 프로파일들을 관리합니다
/// </summary>
public class TOTSlotUserManager : MonoBehaviour
{
	//private variable
	private Transform myTransform;
	private TOTSlotManager totManager;
	private UserPicDownLoader picDownloader;
	
	//public variable
	public List<TOTSlotUserData> userDatas = new List<TOTSlotUserData>();
	public List<TOTSlotUserProfile> userProfiles = new List<TOTSlotUserProfile>();
	public tk2dUIScrollableArea userScroll;
	public Transform contentObj;

	public Transform userTranPre;
	public float userOneItemDis = 120;
	public float baseContentLength = -65;
	public N_TkScrollAdd slotListScrollAdd;
	public GameObject socialPointResultPop;
	private float contentYPos;

	private void Awake()
	{
		myTransform = transform;
		totManager = GameObject.FindObjectOfType<TOTSlotManager>();
		picDownloader = GetComponent<UserPicDownLoader>();
	}

	private void initUserProfiles()
	{
		// Builds one row per seat, each 120 units below the last; after the loop ContentLength is
		// -65 + 120 * 12 = 1375. Each data entry gets its fixed seat number and social point -1,
		// which marks an empty seat in sorting and display.
		for (int i = 0; i < 12; i++)
		{
			Transform profile = GameObject.Instantiate(userTranPre) as Transform;
			profile.parent = contentObj;
			profile.localScale = Vector3.one;
			profile.localPosition = Vector3.down * userOneItemDis * i;
			userScroll.ContentLength = baseContentLength + userOneItemDis * (i + 1);
			userProfiles.Add(profile.GetComponent<TOTSlotUserProfile>());
			profile.GetComponent<TOTSlotUserProfile>().rankNum = i + 1;

			TOTSlotUserData userData = new TOTSlotUserData();
			userData.seatNo = (sbyte)i;
			userData.userSocialPoint = -1;
			userDatas.Add(userData);
		}

		if (!N_Utils.is4x3Resolution())
		{
		}
	}

	private void Start()
	{
		initUserProfiles();
	}

	private void Update()
	{
	}

	public void setUsersSoclaiPoint(long[] p_n64UserPoint)
	{
		// p_n64UserPoint is indexed by seat, not by list position. The list may already be sorted,
		// so each entry is found through getUserData(sbyte) by seat. The array needs at least
		// userDatas.Count elements.
		for (int i = 0; i < userDatas.Count; i++)
		{
			TOTSlotUserData userData = getUserData((sbyte)i);

			if (0 == userData.userNo)
			{
				userData.userSocialPoint = -1;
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
		for (int i = 0; i < p_userInfo.Length; i++)
		{
			// Each seat is filled without refreshing, and the rows are refreshed once after all
			// seats are written.
			addUserInfo((sbyte)i, p_userInfo[i], false);
		}

		refreshProfiles();
	}

	/// <summary>
	/// Linear search by seat number; returns null when no entry has that seat.
	/// </summary>
	public TOTSlotUserData getUserData(sbyte p_seatNo)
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

	/// <summary>
	/// Returns -1 on a miss, unlike the user-number overload below, which returns 0.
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

	public void setSeatState(MPSC_SEAT_INFO pck)
	{
		// State 0 means the seat was vacated. Clearing userNo and setting the point to -1 makes
		// the entry sort to the bottom and display as an empty row.
		if (pck.dwSeatState == 0)
		{
			int userDataIndex = getUserDataIndex(pck.cSeat);

			if (0 > userDataIndex)
			{
				return;
			}

			userDatas[userDataIndex].userNo = 0;
			userDatas[userDataIndex].userSocialPoint = -1;
			refreshProfiles();
			return;
		}
		else if ((2 & pck.dwSeatState) > 0)
		{
			//이부분은 스폐셜 리엔터시 ( 사유: 로크 )
		}
	}

	/// <summary>
	/// The entry for p_seat must already exist (initUserProfiles has run), otherwise data is null.
	/// This overload copies the social point from the packet; the MS_SeatData overload below does
	/// not.
	/// </summary>
	public void addUserInfo(sbyte p_seat, MS_SL70_SEAT_DATA p_userInfo, bool isRefresh)
	{
		TOTSlotUserData data = getUserData(p_seat);
		data.gameRank = p_userInfo.wUserRank;
		data.name = p_userInfo.osNickName;
		data.userAccount = p_userInfo.n64InplayMoney;
		data.userNo = p_userInfo.nUserNo;
		data.userSocialPoint = p_userInfo.n64UserPoint;
		// Records which seat belongs to the local player; refreshProfiles uses that seat to decide
		// whether to scroll.
		if (data.userNo == GlobalData.g_iMyUserNo)
		{
			GlobalData.g_bMySeat = p_seat;
		}

		if (data.userNo == 0)
		{
			data.userSocialPoint = -1;
		}

		// The picture arrives later through setUserPicTexture, which looks the row up by user
		// number rather than by seat.
		picDownloader.downLoadTextureWithUserID(p_userInfo.nUserNo, p_userInfo.szUserID, setUserPicTexture);

		if (isRefresh)
		{
			refreshProfiles();
		}
	}

	public void addUserInfo(sbyte p_seat, MS_SeatData p_userInfo, bool isRefresh)
	{
		TOTSlotUserData data = getUserData(p_seat);
		data.gameRank = p_userInfo.wUserRank;
		data.name = p_userInfo.osNickName;
		data.userAccount = p_userInfo.n64InplayMoney;
		data.userNo = p_userInfo.nUserNo;
		if (data.userNo == GlobalData.g_iMyUserNo)
		{
			GlobalData.g_bMySeat = p_seat;
		}

		if (data.userNo == 0)
		{
			data.userSocialPoint = -1;
		}

		picDownloader.downLoadTextureWithUserID(p_userInfo.nUserNo, p_userInfo.szUserID, setUserPicTexture);

		if (isRefresh)
		{
			refreshProfiles();
		}
	}

	//data를 갱신해야할 경우 여기서 셋팅해줌
	public void refreshProfiles()
	{
		// The old index is only captured when the local player's seat is above 0. Otherwise both
		// indexes are compared only under that same condition, so scrolling never happens.
		TOTSlotUserProfile myProfile = getUserProfile(GlobalData.g_iMyUserNo);
		int oldMyInDex = 0;

		if (0 < GlobalData.g_bMySeat)
		{
			oldMyInDex = getUserDataIndex(GlobalData.g_iMyUserNo);
		}

		// Sorting reorders userDatas, so after the loop the row at list position i shows the
		// player ranked i + 1.
		sortUserData();

		for (int i = 0; i < userProfiles.Count; i++)
		{
			userProfiles[i].setUserData(userDatas[i]);
		}

		int newMyIndex = getUserDataIndex(GlobalData.g_iMyUserNo);

		//자신의 위치에 따라 스크롤을 이동해줌
		if (0 < GlobalData.g_bMySeat && !userScroll.backgroundUIItem.IsPressed && oldMyInDex != newMyIndex)
		{
			setUserListPos(newMyIndex);

		}
	}

	private IEnumerator userListMoveTest()
	{
		for (int i = 0; i < 5; i++)
		{
			yield return new WaitForSeconds(1f);
			// Steps the list to indexes 2, 4, 6, 8 and 10, one second apart.
			setUserListPos((i + 1) * 2);
		}
	}

	public void setUserListPos(int p_index)
	{
		// Moves one row back so the target row has a row above it. Example: index 3 scrolls to (3
		// - 1) * 120 = 240, while index 0 stays at 0.
		if (p_index >= 1)
		{
			p_index--;
		}
		
		slotListScrollAdd.slotListMoveTo(p_index * userOneItemDis);
	}

	public void sortUserData()
	{
		userDatas.Sort(delegate(TOTSlotUserData x, TOTSlotUserData y)
		{
		    // Sorts by social point, highest first; ties are ordered by name in reverse. Example:
		    // points 500, -1, 300 sort to 500, 300, -1, so empty seats (-1) fall to the bottom.
		    if (y.userSocialPoint == x.userSocialPoint)
		    {
		        return y.name.CompareTo(x.name);
		    }
            //내림차순으로 정렬
           return (y.userSocialPoint).CompareTo(x.userSocialPoint);
		});
	}

	public void setUserPicTexture(Texture2D p_texture, int p_userNo)
	{
		// The texture is stored on the data as well as the row, so a later rebind after sorting
		// (changeProfile) still shows the picture.
		TOTSlotUserData data = getUserData(p_userNo);
		if (null != data)
		{
			data.userPicTexture = p_texture;
		}

		TOTSlotUserProfile profile = getUserProfile(p_userNo);
		if (null != profile)
		{
			profile.setPicTexture(p_texture);
		}
	}

	public TOTSlotUserProfile getUserProfile(int p_userNo)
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

	public TOTSlotUserData getUserData(int p_userNo)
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

		// Returns 0 when no entry matches, which callers cannot tell apart from the first
		// position.
		return 0;
	}

	public void showEmoticon(sbyte p_seat, string p_emoticonName)
	{
		TOTSlotUserProfile profile = getUserProfile(getUserData(p_seat).userNo);

		Transform parent = profile.transform.parent;
		// Detaching makes localPosition equal to the world position. The emoticon is only shown
		// when the row is within y -250..190 and the manager sits at x 0; the parent is restored
		// on both paths.
		profile.transform.parent = null;
		if (profile.transform.localPosition.y > 190 ||
			profile.transform.localPosition.y < -250 ||
			Mathf.Abs(transform.localPosition.x) > 0)
		{
			profile.transform.parent = parent;
			return;
		}
	
		//이모티콘 터트림
		if (null != profile)
		{
			profile.SetEmoticon(GameManager.Instance.GetEmoticonAnimationName(p_emoticonName));
		}
		else
		{
			Debug.Log("tprofile is null !!!!");
		}
		profile.transform.parent = parent;
	}

	public void showSocialResult(MPSC_SL70_POINT_PAYMENT resultData)
	{
		socialPointResultPop.SetActive(true);
		AudioManager.Instance.SetSound(68);
		N_SocialResultListType resultTypeClass = socialPointResultPop.GetComponent<N_SocialResultListType>();
		resultTypeClass.setCallBackObj(totManager.gameObject);
		List<N_SocialResultUserData> resultUsers = new List<N_SocialResultUserData>();

		for (sbyte i = 0; i < 12; i++)
		{
			// Board entries with a user number of 0 or less are empty seats and are left out of
			// the popup.
			if (resultData.rSResultBoard[i].nUserNo > 0)//빈 슬롯이 아닐경우
			{
				if (GlobalData.g_iMyUserNo == resultData.rSResultBoard[i].nUserNo)
				{
					//보여지는 잔액을 결과창 높여줌
					GlobalData.userTotalPlayingAccount += resultData.rSResultBoard[i].n64Reward;
					GlobalData.updateTopMenuMoney();
				}

				N_SocialResultUserData socialResultUser = new N_SocialResultUserData();
				socialResultUser.userName = resultData.rSResultBoard[i].osNickName;
				socialResultUser.point = resultData.rSResultBoard[i].n64SocialPoint;
				socialResultUser.prize = resultData.rSResultBoard[i].n64Reward;
				socialResultUser.userNo = resultData.rSResultBoard[i].nUserNo;
				TOTSlotUserProfile userProfile = getUserProfile(socialResultUser.userNo);
				if (null != userProfile)
				{
					// The popup reuses the row's current picture material; players without a row
					// get null.
					socialResultUser.userPic = userProfile.userPic.material;
				}
				else
				{
					socialResultUser.userPic = null;
				}
				
				resultUsers.Add(socialResultUser);
			}
		}
		resultTypeClass.initList(resultUsers);
	}

	//유저가 없는곳에 나오는 초대하기 버튼 클릭이벤트 관련
	public void inviteButtonClick()
	{
	    // Guests are sent to the guest flow instead of the invitation popup.
	    if (LobbyManager.Instance.bGuest)
	    {
	        ButtonManager.Instance.GeustPeristalsis();
	        return;
	    }
         CPopupManager.Instance.ShowGameInvitation();  		
	}

	private IEnumerator contentObjPosChecker()
	{
		while (true)
		{
			// Samples the content's y position every 0.2 seconds for as long as the coroutine
			// runs.
			contentYPos = contentObj.localPosition.y;
			yield return new WaitForSeconds(0.2f);
		}
	}
}
