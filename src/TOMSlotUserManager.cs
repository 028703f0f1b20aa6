/*
 * Keeps a ranked list of twelve table seats. Start creates twelve profile rows stacked in a scroll
 * area, plus twelve seat records tagged with seat numbers and starting at -1 points. Server data
 * arrives through addUsersInfo, addUserInfo, setSeatState and setUsersSoclaiPoint, which look
 * records up by seat and write into them. refreshProfiles then sorts the records by points and
 * binds record i to row i, so the rows stay fixed while data moves between them. Pictures download
 * asynchronously and come back through setUserPicTexture, keyed by user number.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

public class TOMSlotUserManager : MonoBehaviour {

    /// <summary>
    /// 유저 프로파일 데이터(Transform)
    /// </summary>
    public List<TOMSlotUserProfile> userProfiles = new List<TOMSlotUserProfile>();

    /// <summary>
    /// 유저 프로파일 스크롤
    /// </summary>
    public tk2dUIScrollableArea userScroll = null;
    /// <summary>
    /// 유저 프로파일 스크롤 컨텐츠Transform
    /// </summary>
    public Transform contentObj;
    /// <summary>
    /// 유저 프로파일 Transform
    /// </summary>
    public Transform userTranPre;

    private Transform myTransform;
    private TOMSlotManager slotManager;
    private UserPicDownLoader picDownloader;

    /// <summary>
    /// Vertical spacing between rows; also the scroll step used by setUserListPos.
    /// </summary>
    public float userOneItemDis = 120.0f;
    /// <summary>
    /// Added to the rows' total height to give the scroll content length: with 12 rows it becomes
    /// -65 + 120 × 12 = 1375.
    /// </summary>
    public float baseContentLength = -65.0f;

    /// <summary>
    /// 유저 데이터
    /// </summary>
    public List<TOMSlotUserData> userDatas = new List<TOMSlotUserData>();

    public N_TkScrollAdd slotListScrollAdd;

    public GameObject socialPointResultPop = null;

    void Awake()
    {
        myTransform = transform;
        slotManager = FindObjectOfType<TOMSlotManager>();
        picDownloader = GetComponent<UserPicDownLoader>();
    }

    /// <summary>
    /// 테이블에 표시될 유저 정보 Transform 을 12개 생성한다.
    /// </summary>
	private void initUserProfiles() {
        // Seat records are created here, so the seat lookups used by the add and set methods
        // return null until Start has run.
        for (int i = 0; i < 12; i++) {
			Transform profileObj = Instantiate(userTranPre) as Transform;
			profileObj.parent = contentObj;
            profileObj.localScale = Vector3.one;
            // Row i sits i × 120 below the first; for example, row 3 is at y = -360. The content
            // length grows with each row so that the last row can be scrolled into view.
            profileObj.localPosition = Vector3.down * userOneItemDis * i;
            userScroll.ContentLength = baseContentLength + userOneItemDis * (i + 1);
            userProfiles.Add(profileObj.GetComponent<TOMSlotUserProfile>());

            // The rank label belongs to the row position, not to the player, because sorting moves
            // data between rows rather than moving the rows.
            profileObj.GetComponent<TOMSlotUserProfile>().rankNum = i+1;

            TOMSlotUserData profileData = new TOMSlotUserData();
            profileData.seatNo = (sbyte)i;
            // -1 marks an empty seat, which sorts below any occupied seat holding 0 or more
            // points.
            profileData.userSocialPoint = -1;
            userDatas.Add(profileData);
        }
        if (!N_Utils.is4x3Resolution()) {
        }
    }

    void Start() {
        initUserProfiles();
    }

    void Update() {

    }

    /// <summary>
    /// The array index is the seat number, so each record is looked up by seat rather than by list
    /// position, which sorting changes. The array needs at least as many entries as there are
    /// records.
    /// </summary>
    public void setUsersSoclaiPoint(long[] p_n64UserPoint)
    {
        for (int i = 0; i < userDatas.Count; i++)
        {
            TOMSlotUserData userData = getUserData((sbyte)i);
            // Empty seats keep -1 whatever the server sends, so they stay at the bottom of the
            // ranking.
            if (userData.userNo == 0)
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

    /// <summary>
    /// 게임 입장시 유저 정보를 화면에 표시한다.
    /// (최초 화면 셋팅)
    /// </summary>
    public void addUsersInfo(SL_SeatData[] p_userInfo)
    {
        // The array index is the seat number. Seats are written without refreshing, and the list
        // is sorted once at the end.
        for (int i = 0; i < p_userInfo.Length; i++)
        {
            // The cast selects the MS_SeatData overload of addUserInfo, which leaves existing
            // points untouched.
            addUserInfo((sbyte)i, (MS_SeatData)p_userInfo[i], false);
        }
        refreshProfiles();
    }

    /// <summary>
    /// 자리에 앉은 유저의 데이터 반환 (nUserNo 가 0 일 경우도 데이터 있음)
    /// </summary>
    public TOMSlotUserData getUserData(sbyte p_seatNo)
    {
        // This overload matches on seat number, while the int overload further down matches on
        // user number. The declared type of the argument decides which lookup runs.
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
    /// 해당 자리 상태 업데이트
    /// </summary>
    public void setSeatState(MPSC_SEAT_INFO pck)
    {
        // A vacated seat keeps its record and seat number but loses its user number and drops to
        // -1 points. It then sorts to the bottom and its row becomes an invite slot. A seat with
        // no record is ignored.
        if (pck.dwSeatState == (uint)eSeatState.NOT_SITED)
        {
            int toUserDataIndex = getUserDataIndex(pck.cSeat);
            if (toUserDataIndex < 0)
            {
                return;
            }

            userDatas[toUserDataIndex].userNo = 0;
            userDatas[toUserDataIndex].userSocialPoint = -1;
            refreshProfiles();
        }
        else if (((uint)eSeatState.READY & pck.dwSeatState) > 0)
        {
        }
    }

    /// <summary>
    /// 유저 상태 표시 (최초 화면 셋팅)
    /// </summary>
    public void addUserInfo(sbyte p_seat, MS_SL72_SEAT_DATA p_userInfo, bool isRefresh)
    {
        // The record is used without a null check, so this needs initUserProfiles to have created
        // the seat records.
        TOMSlotUserData data = getUserData(p_seat);
        data.gameRank = p_userInfo.wUserRank;
        data.name = p_userInfo.osNickName;
        data.userAccount = p_userInfo.n64InplayMoney;
        data.userNo = p_userInfo.nUserNo;
        data.userSocialPoint = p_userInfo.n64UserPoint;
        // Stores the local player's seat in GlobalData; refreshProfiles reads it to decide whether
        // to follow the local player's row.
        if (data.userNo == GlobalData.g_iMyUserNo)
        {
            GlobalData.g_bMySeat = p_seat;
        }
        if (data.userNo == 0)
        {
            data.userSocialPoint = -1;
        }

        // The download is keyed by user number, so its callback still finds the right record and
        // row after sorting has moved them.
        picDownloader.downLoadTextureWithUserID(p_userInfo.nUserNo, p_userInfo.szUserID, setUserPicTexture);
        if (isRefresh)
        {
            refreshProfiles();
        }
    }

    /// <summary>
    /// 유저 상태 표시 (최초 화면 셋팅)
    /// </summary>
    public void addUserInfo(sbyte p_seat, MS_SeatData p_userInfo, bool isRefresh)
    {
        // Same as the other overload, except that the seat's points are not overwritten; they are
        // only reset to -1 for an empty seat.
        TOMSlotUserData data = getUserData(p_seat);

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

    public void refreshProfiles()
    {
        TOMSlotUserProfile myProfile = getUserProfile(GlobalData.g_iMyUserNo);

        // The local player's position before sorting is read only when g_bMySeat is above 0, the
        // same condition that allows scrolling below.
        int myPrevIndex = 0;
        if (GlobalData.g_bMySeat > 0)
        { 
            myPrevIndex = getUserDataIndex(GlobalData.g_iMyUserNo);
        }
        
        sortUserData();
        // Record i is bound to row i, so after sorting the top row shows the highest points; both
        // lists hold twelve entries.
        for (int i = 0; i < userProfiles.Count; i++)
        {
            userProfiles[i].setUserData(userDatas[i]);
        }

        int myUserNowIndex = getUserDataIndex(GlobalData.g_iMyUserNo);
        // Skips the scroll while the scroll background is pressed, so the automatic move doesn't
        // fight a drag in progress.
        if (GlobalData.g_bMySeat > 0 && !userScroll.backgroundUIItem.IsPressed && myPrevIndex != myUserNowIndex)
        {
            setUserListPos(myUserNowIndex);
        }
    }

	/// <summary>
	/// Steps the list to indexes 2, 4, 6, 8 and 10, one second apart.
	/// </summary>
	private IEnumerator userListMoveTest()
    {
        for (int i = 0; i < 5; i++)
        {
            yield return new WaitForSeconds(1);
            setUserListPos((i + 1) * 2);
        }
    }

    /// <summary>
    /// Scrolls so that the row above p_index sits at the top, keeping one row of context. Index 5
    /// moves to 4 × 120 = 480, and 0 stays at 0.
    /// </summary>
    public void setUserListPos(int p_index)
    {
        if (p_index >= 1)
        {
            p_index--;
        }
        slotListScrollAdd.slotListMoveTo(p_index * userOneItemDis);
    }
    
    public void sortUserData()
    {
        // Sorts descending by points, with ties broken by name in descending string order, so 500,
        // 300, 0, -1, -1 puts empty seats last. List.Sort is not stable, so fully equal entries
        // can swap.
        userDatas.Sort((TOMSlotUserData x, TOMSlotUserData y) =>
        {
            if (y.userSocialPoint == x.userSocialPoint)
            {
                return (y.name).CompareTo(x.name);
            }
            else
            {
				return (y.userSocialPoint).CompareTo(x.userSocialPoint);
            }
        });
    }

    /// <summary>
    /// Downloader callback. It updates the stored record, so later rebinding keeps the picture, and
    /// also the row currently showing that user, if there is one.
    /// </summary>
    public void setUserPicTexture(Texture2D p_texture, int p_userNo)
    {
        // p_userNo is an int, so this calls the user-number lookup.
        TOMSlotUserData data = getUserData(p_userNo);
        if (data != null)
        {
            data.userPicTexture = p_texture;
        }

        TOMSlotUserProfile prof = getUserProfile(p_userNo);
        if (prof != null)
        {
            prof.setPicTexture(p_texture);
        }
    }

    public TOMSlotUserProfile getUserProfile(int p_userNo)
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

    public TOMSlotUserData getUserData(int p_userNo)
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
    /// Returns 0 when no record has that user number.
    /// </summary>
    public int getUserDataIndex(int p_userNo)
    {
        for(int i = 0 ; i < userDatas.Count ; i++)
        {
            if(userDatas[i].userNo == p_userNo)
            {
                return i;
            }
        }
        return 0;
    }

    public void showEmoticon(sbyte p_seat, string p_emoticonName)
    {
        // p_seat is an sbyte, so getUserData here looks up by seat.
        TOMSlotUserProfile tprofile = getUserProfile(getUserData(p_seat).userNo);
        Transform backupParent = tprofile.transform.parent;
        // With no parent, localPosition equals the world position. Setting parent keeps the world
        // position, so the row doesn't move while it is checked.
        tprofile.transform.parent = null;

        // The emoticon is shown only while the row's world y is between -94.52 and 192 and this
        // manager's own local x is within 19 of 0. Otherwise the parent is restored and nothing is
        // shown.
        if (tprofile.transform.localPosition.y > 192 || tprofile.transform.localPosition.y < -(94.52f) || Mathf.Abs(transform.localPosition.x) > 19)
        {
            tprofile.transform.parent = backupParent;
            return;
        }

        if (tprofile != null)
        {
            tprofile.SetEmoticon(GameManager.Instance.GetEmoticonAnimationName(p_emoticonName));
        }
        else
        {
            Debug.Log("tprofile is null !!!!");
        }

        tprofile.transform.parent = backupParent;
    }

    /// <summary>
    /// Reads rSResultBoard at indexes 0 to 11, skipping entries whose user number is 0 or less.
    /// </summary>
    public void showSocialResult(MPSC_SL72_POINT_PAYMENT resultData)
    {
        socialPointResultPop.SetActive(true);
        AudioManager.Instance.SetSound(68);
        N_SocialResultListType resultListType = socialPointResultPop.GetComponent<N_SocialResultListType>();
        // Gives the popup the slot manager's object as its callback target.
        resultListType.setCallBackObj(slotManager.gameObject);
        List<N_SocialResultUserData> resultUserDatas = new List<N_SocialResultUserData>();

        for (sbyte i = 0; i < 12; i++)
        {
            if (resultData.rSResultBoard[i].nUserNo > 0) {
                // Only the local player's reward is added to the local money total, followed by a
                // refresh of the top menu.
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

                TOMSlotUserProfile userProfile = getUserProfile(resultUserData.userNo);
                // A player who has no visible row gets a null picture in the result list.
                if (userProfile != null)
                {
                    resultUserData.userPic = userProfile.userPic.material;
                }
                else
                {
                    resultUserData.userPic = null;
                }

                resultUserDatas.Add(resultUserData);
            }
        }

        resultListType.initList(resultUserDatas);
    }

	/// <summary>
	/// Reached through each profile's invite button, which TOMSlotUserProfile.Start wires to this
	/// method by name. Guests go through ButtonManager instead of the invitation popup.
	/// </summary>
	public void inviteButtonClick()
	{
		if (LobbyManager.Instance.bGuest) {
			ButtonManager.Instance.GeustPeristalsis(null);
			return;
		}
		CPopupManager.Instance.ShowGameInvitation();
	}

    private float contentYPos = 0;

    /// <summary>
    /// Samples the content's local y into contentYPos every 0.2 seconds for as long as the
    /// coroutine runs.
    /// </summary>
    IEnumerator contentObjPosChecker()
    {
        while (true)
        {
            contentYPos = contentObj.localPosition.y;
            yield return new WaitForSeconds(0.2f);
        }
    }
}
