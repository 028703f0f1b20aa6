/*
 * Shows six table seats as profile cards, reordered by social points. Awake and Start cache scene
 * managers, load the result popup and build one GOFUserData and one GOFUserProfile per seat.
 * Server packets enter through addUsersInfo, addUserInfo, setUsersSoclaiPoint and setSeatState.
 * These update the shared userDatas list, and then refreshProfiles sorts it and hands entry i to
 * profile card i. Picture downloads come back by user number through setUserPicTexture.
 * showSocialResult fills the end-of-round result popup. Seat lookups only work after Start has
 * filled both lists.
 */
using UnityEngine;
using System.Collections.Generic;
using Spine.Unity;

public class GOFUserManager : MonoBehaviour {

	Transform myTransform;
	GOFSlotManager slotManager;
	GOFSlotObjManager objManager;

	public List<GOFUserData>		userDatas		= new List<GOFUserData>();
	public List<GOFUserProfile>		userProfiles	= new List<GOFUserProfile>();
	UserPicDownLoader picDownloader;

	public Transform					userEff;

	public bool							isAttack;
	public GameObject[]					finalSprObjs;
	public tk2dSprite					socialBoardTitleSpr;

	void Awake()
	{
		myTransform= transform;
		slotManager = FindObjectOfType<GOFSlotManager>();
		objManager = FindObjectOfType<GOFSlotObjManager>();
		picDownloader = GetComponent<UserPicDownLoader>();
	}

	/// <summary>
	/// Seats 0 to 2 come from the "left" child and seats 3 to 5 from "right", each found as "user"
	/// plus the seat number. Every data entry starts with userNo 0 and social point -1, which marks
	/// the seat as empty.
	/// </summary>
	void initUserProfiles()
	{
		for (int i = 0; i < 6; i++) {

			if (i < 3) {
				userProfiles.Add(myTransform.Find("left").Find("user" + i).GetComponent<GOFUserProfile>());
			} else {
				userProfiles.Add(myTransform.Find("right").Find("user" + i).GetComponent<GOFUserProfile>());
			}

			GOFUserData userData = new GOFUserData();
			userData.seatNo = (sbyte) i;
			userData.userSocialPoint = -1;
			userDatas.Add(userData);
		}

	}
	// Use this for initialization
	void Start()
	{
		socialPointResultPop = AndroidManager.Instance.bundleManager.Load("slotgamepopup/socialResult");
		socialPointResultPop.GetComponent<N_NGUIBlocker>().blockObj = objManager.nguiBlockObj;
		socialPointResultPop.transform.parent = objManager.popCameraTran;
		socialPointResultPop.transform.localPosition = Vector3.forward * 90;

		initUserProfiles();
	}

	// Update is called once per frame
	void Update ()
	{

	}

	/// <summary>
	/// The point array is read by seat number, because each entry is looked up by seat and not by
	/// list position. Empty seats are forced back to -1 so they sort last. The method returns true
	/// only when some card showed a gain and p_init is 0.
	/// </summary>
	public bool setUsersSoclaiPoint(long[] p_n64UserPoint, byte p_init = 0, bool p_isSkip = false)
	{
		for (int i = 0; i < userDatas.Count; i++)
		{
			GOFUserData user = getUserData((sbyte)i);
			if (user.userNo == 0)
			{
				user.userSocialPoint = -1;
			}
			else {
				user.userSocialPoint = p_n64UserPoint[i];
			}
		}

		if (refreshProfiles(p_isSkip) && p_init == 0)
			return true;

		return false;
	}
	/// <summary>
	/// Array index i becomes seat i. Profiles are refreshed once after all seats are written, not
	/// once per seat.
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
	/// This overload is chosen for sbyte arguments and matches by seat number. An int argument
	/// picks the userNo overload below instead, so the cast at the call site decides which lookup
	/// runs.
	/// </summary>
	public GOFUserData getUserData(sbyte p_seatNo)
	{
		for (int i = 0; i < userDatas.Count; i++)
		{
			if (userDatas[i].seatNo == p_seatNo)
				return userDatas[i];
		}
		return null;
	}
	public int getUserDataIndex(sbyte p_seatNo)
	{
		for (int i = 0; i < userDatas.Count; i++)
		{
			if (userDatas[i].seatNo == p_seatNo)
				return i;
		}
		return -1;
	}

	/// <summary>
	/// Only seat state 0 is handled. It empties the seat and re-sorts. Any other state is ignored.
	/// </summary>
	public void setSeatState(MPSC_SEAT_INFO pck)
	{
		if (pck.dwSeatState == 0)
		{
			int index = getUserDataIndex(pck.cSeat);

			if (index < 0)
			{
				return;
			}

			userDatas[index].userNo = 0;
			userDatas[index].userSocialPoint = -1;
			refreshProfiles();
		}
	}

	/// <summary>
	/// Unlike the MS_SeatData overload, this one also copies the social point. When the user number
	/// matches the local player, the seat is recorded globally. The picture download reports back
	/// by user number, not by seat.
	/// </summary>
	public void addUserInfo(sbyte p_seat, SL_SeatData p_userInfo, bool isRefresh)
	{
		GOFUserData user = getUserData(p_seat);

		user.gameRank = p_userInfo.wUserRank;
		user.name = p_userInfo.osNickName;
		user.userAccount = p_userInfo.n64InplayMoney;
		user.userNo = p_userInfo.nUserNo;
		user.userSocialPoint = p_userInfo.n64UserPoint;

		if (user.userNo == GlobalData.g_iMyUserNo)
		{
			GlobalData.g_bMySeat = p_seat;
		}

		if (user.userNo == 0) user.userSocialPoint = -1;

		picDownloader.downLoadTexture(p_userInfo.nUserNo, setUserPicTexture);

		if (isRefresh)
			refreshProfiles();
	}

	/// <summary>
	/// The social point is left as it was, unless the seat is now empty. In that case it becomes
	/// -1.
	/// </summary>
	public void addUserInfo(sbyte p_seat, MS_SeatData p_userInfo, bool isRefresh = true)
	{
		GOFUserData user = getUserData(p_seat);

		user.gameRank = p_userInfo.wUserRank;
		user.name = p_userInfo.osNickName;
		user.userAccount = p_userInfo.n64InplayMoney;
		user.userNo = p_userInfo.nUserNo;

		if (user.userNo == GlobalData.g_iMyUserNo)
		{
			GlobalData.g_bMySeat = p_seat;
		}

		if (user.userNo == 0) user.userSocialPoint = -1;

		picDownloader.downLoadTexture(p_userInfo.nUserNo, setUserPicTexture);

		if (isRefresh)
			refreshProfiles();
	}
	/// <summary>
	/// Sorting reorders userDatas, so card i always shows the entry ranked i+1, not a fixed seat.
	/// Every card is still updated after one reports a gain, because the loop does not stop early.
	/// </summary>
	public bool refreshProfiles(bool p_isSkip = false)
	{
		bool bIsGain = false;
		sortUserData();

		for (int i = 0; i < userProfiles.Count; i++)
		{
			if (userProfiles[i].setUserData(userDatas[i],p_isSkip) == true)
				bIsGain = true;
		}
		return bIsGain;
	}



	/// <summary>
	/// Sorts by social point descending, and ties fall back to name in descending order. For points
	/// 500, 200, 200 with names "b" and "a", and three empty seats at -1: rank 1 is 500, rank 2 is
	/// "b", rank 3 is "a", and ranks 4 to 6 are the empty seats. The sort works on a copy and then
	/// writes the results back in place.
	/// </summary>
	public void sortUserData()
	{
		List<GOFUserData> tList = new List<GOFUserData>();

		for (int i = 0; i < userDatas.Count; i++)
			tList.Add(userDatas[i]);

		tList.Sort(
			(x, y) =>
			{
				if (y.userSocialPoint == x.userSocialPoint)
					return y.name.CompareTo(x.name);
				else
					return y.userSocialPoint.CompareTo(x.userSocialPoint);
			}

													);

		for (int i = 0; i < tList.Count;i++ )
		{
			tList[i].rank = i + 1;
			userDatas[i] = tList[i];
		}

	}


	/// <summary>
	/// Called by the picture downloader. It stores the texture on the data entry and, if a card
	/// currently shows that user, puts it on the card too.
	/// </summary>
	public void setUserPicTexture(Texture2D p_texture, int p_userNo)
	{
		GOFUserData user = getUserData(p_userNo);
		if (user != null)
			user.userPicTexture = p_texture;

		GOFUserProfile profile = getUserProfile(p_userNo);
		if (profile != null)
			profile.setPicTexture(p_texture);
	}

	public GOFUserProfile getUserProfile(int p_userNo)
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
	public GOFUserData getUserData(int p_userNo)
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

	/// <summary>
	/// The emoticon is skipped when the card's parent is offset vertically by more than 5 units. It
	/// is only logged when no card shows that seat's user.
	/// </summary>
	public void showEmoticon(sbyte p_seat, string p_emoticonName)
	{
		GOFUserProfile user = getUserProfile(getUserData(p_seat).userNo);

		if (user != null && Mathf.Abs(user.transform.parent.localPosition.y) > 5)
		{
			return;
		}

		if (user != null)
		{
			user.SetEmoticon(GameManager.Instance.GetEmoticonAnimationName(p_emoticonName));
		}
		else
		{
			Debug.Log("tprofile is null !!!!");
		}
	}

	public GameObject socialPointResultPop;

	/// <summary>
	/// All six board entries are scanned, and only those with a positive user number are listed.
	/// The local player's reward is added to the global playing account, and the top menu money is
	/// updated at once. Each entry's picture is the card's material when a card shows that user,
	/// otherwise null.
	/// </summary>
	public void showSocialResult(MPSC_SL90_POINT_PAYMENT resultData)
	{
		socialPointResultPop.SetActive(true);

		AudioManager.Instance.SetSound(68);
		N_SocialResultListType resultList = socialPointResultPop.GetComponent<N_SocialResultListType>();
		resultList.setCallBackObj(slotManager.gameObject);

		List<N_SocialResultUserData> socialResult = new List<N_SocialResultUserData>();

		for (sbyte i = 0; i < 6; i++)
		{
			if (resultData.rSResultBoard[i].nUserNo > 0)
			{
				if (GlobalData.g_iMyUserNo == resultData.rSResultBoard[i].nUserNo)
				{
					GlobalData.userTotalPlayingAccount += resultData.rSResultBoard[i].n64Reward;
					GlobalData.updateTopMenuMoney();
				}

				N_SocialResultUserData user = new N_SocialResultUserData();

				user.userName = resultData.rSResultBoard[i].osNickName;
				user.point = resultData.rSResultBoard[i].n64SocialPoint;
				user.prize = resultData.rSResultBoard[i].n64Reward;
				user.userNo = resultData.rSResultBoard[i].nUserNo;

				GOFUserProfile tProfile = getUserProfile(user.userNo);
				if (tProfile == null)
				{
					user.userPic = null;
				}
				else {
					user.userPic = tProfile.userPic.material;
				}
				socialResult.Add(user);
			}
		}

		resultList.initList(socialResult);
	}

	/// <summary>
	/// Guests are sent to the guest flow instead of the invitation popup.
	/// </summary>
	public void inviteButtonClick()
	{
		if (LobbyManager.Instance.bGuest)
		{
			ButtonManager.Instance.GeustPeristalsis();
			return;
		}
		CPopupManager.Instance.ShowGameInvitation();
	}

	/// <summary>
	/// Returns a new copy of the userEff prefab. The caller parents it and destroys it.
	/// </summary>
	public Transform userEffAnim()
	{
		Transform effectTran =(Transform)Instantiate(userEff);

		return effectTran;
	}
}


/// <summary>
/// Plain per-seat record. rank is the social-point position set by sortUserData, and gameRank is
/// the server's user rank used for the rank badge.
/// </summary>
public class GOFUserData
{
	public sbyte seatNo;
	public int userNo;

	public Texture2D userPicTexture;
	public string userUrl;

	public string name = string.Empty;

	public long userAccount;
	public long userSocialPoint;

	public int rank;
	public int gameRank;
}
