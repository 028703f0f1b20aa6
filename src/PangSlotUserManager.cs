/*
 * Manages six player seats around a slot machine. On Start it fits the slot and the six profile
 * views to the screen's aspect ratio, and it creates one data record per seat with no player in
 * it. Server data then arrives through addUsersInfo/addUserInfo, setUsersSoclaiPoint and
 * setSeatState, which update these records. refreshProfiles sorts the records by points and gives
 * record i to profile view i, so the view a player appears in follows their rank, not their seat.
 * Pictures download asynchronously and come back through setUserPicTexture, which matches them by
 * user number.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PangSlotUserManager : MonoBehaviour
{

    Transform myTransform;
    PangSlotManager pangManager;

    /// <summary>
    /// One record per seat. sortUserData reorders this list, so an index here is a rank, not a seat
    /// number; use getUserData(sbyte) to look up a seat.
    /// </summary>
    public List<PangSlotUserData> userDatas = new List<PangSlotUserData>();

    /// <summary>
    /// Views in child order user0..user5. After each refresh, view i shows userDatas[i].
    /// </summary>
    public List<PangSlotUserProfile> userProfiles = new List<PangSlotUserProfile>();

    UserPicDownLoader picDownloader;
    public GameObject sideBg;

    public Transform sideLeftBg;
    public Transform sideRightBg;
    public Transform slotObj;

    public Transform sideLeftPos;
    public Transform sideRightPos;
    public Transform sideBottomPos;

    public GameObject socialPointResultPop;

    // Use this for initialization
    void Awake()
    {
        myTransform = this.transform;
        pangManager = GameObject.FindObjectOfType<PangSlotManager>();
        picDownloader = this.GetComponent<UserPicDownLoader>();
    }

    void Start()
    {
        initUserProfiles();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Needs slotObj, the side markers and children named user0..user5 to exist. Several steps use
    /// += or -=, so running it a second time would shift everything again.
    /// </summary>
    void initUserProfiles()
    {
        // Lines this object up vertically with the slot's local y.
        myTransform.localPosition = Vector3.up * slotObj.localPosition.y;
        float timeValue = 17f;
        float scaleValue = 0.45f;
        float maxRatio = 0.75f;
        float minRatio = 0.5625f;
        float screenRatio = (float)Screen.height / (float)Screen.width;
        float minMaxRatio = maxRatio - minRatio;


        // Normalizes the aspect ratio to 0..1 over the range 0.5625..0.75. For example, 1920x1080
        // gives 0.5625 and becomes 0, 1024x768 gives 0.75 and becomes 1, and 1280x800 gives
        // (0.625-0.5625)/0.1875 ≈ 0.33. Values outside the range are clamped first.
        float moveRatio = screenRatio - minRatio;
        if (moveRatio < 0)
            moveRatio = 0;
        if (moveRatio > minMaxRatio)
            moveRatio = minMaxRatio;

        moveRatio = moveRatio / minMaxRatio;

        Vector3 otherUserUserPos = new Vector3(-566f, 197.36f, 0f);
        Vector3 otherUserUserPos2 = new Vector3(-566f, -6.2f, 0f);
        Vector3 otherUserUserPos3 = new Vector3(-566f, -210.2f, 0f);
        Vector3 otherUserUserPos4 = new Vector3(566f, 197.36f, 0f);
        Vector3 otherUserUserPos5 = new Vector3(566f, -6.2f, 0f);
        Vector3 otherUserUserPos6 = new Vector3(566f, -210.2f, 0f);

        Vector3[] tPosArray = new Vector3[6]{otherUserUserPos,otherUserUserPos2,otherUserUserPos3,
            otherUserUserPos4,otherUserUserPos5,otherUserUserPos6};

        Vector3 otherUserUserPosT = new Vector3(-422.8f, 168.1332f, 0f);
        Vector3 otherUserUserPosT2 = new Vector3(-422.8f, 24.06318f, 0f);
        Vector3 otherUserUserPosT3 = new Vector3(-422.8f, -120.8068f, 0f);
        Vector3 otherUserUserPosT4 = new Vector3(422.8f, 168.1332f, 0f);
        Vector3 otherUserUserPosT5 = new Vector3(422.8f, 24.06318f, 0f);
        Vector3 otherUserUserPosT6 = new Vector3(422.8f, -120.8068f, 0f);

        Vector3[] tPosArray2 = new Vector3[6]{otherUserUserPosT,otherUserUserPosT2,otherUserUserPosT3,
            otherUserUserPosT4,otherUserUserPosT5,otherUserUserPosT6};

        // At moveRatio 0 the slot moves up 17 units and keeps scale 1. At moveRatio 1 it stays in
        // place and is scaled to 1.45.
        slotObj.localPosition += Vector3.up * timeValue * (1 - moveRatio);
        slotObj.localScale = Vector3.one * (1f + scaleValue * moveRatio);

        // Seat numbers 0..5 are fixed here. A userNo of 0 and a point of -1 mark an empty seat,
        // and -1 sorts below any real player.
        for (int i = 0; i < 6; i++)
        {
            userProfiles.Add(myTransform.Find("user" + i).GetComponent<PangSlotUserProfile>());
            PangSlotUserData spinUserData = new PangSlotUserData();
            spinUserData.seatNo = (sbyte)i;
            spinUserData.userSocialPoint = -1;
            userDatas.Add(spinUserData);
        }

        for (int i = 0; i < 6; i++)
        {
            // Shifts each view by the difference of its two anchors, scaled by (1-moveRatio). For
            // view 0 at moveRatio 0 the difference is (-143.2, 29.2268), so the view moves 143.2
            // right and 29.2268 down. At moveRatio 1 it does not move.
            userProfiles[i].transform.localPosition -= (tPosArray[i] - tPosArray2[i]) * (1 - moveRatio);
        }

        // Detaching the markers makes their localPosition equal their world position. Those world
        // values are then written into the backgrounds' local positions: x from the left or right
        // marker, y from the bottom marker.
        sideLeftPos.parent = null;
        sideRightPos.parent = null;
        sideBottomPos.parent = null;

        sideLeftBg.localPosition = new Vector3(sideLeftPos.localPosition.x, sideBottomPos.localPosition.y, sideLeftBg.localPosition.z);
        sideRightBg.localPosition = new Vector3(sideRightPos.localPosition.x, sideBottomPos.localPosition.y, sideRightBg.localPosition.z);

    }

    /// <summary>
    /// The array is indexed by seat number, because getUserData receives the seat index. An empty
    /// seat gets -1 whatever the array holds.
    /// </summary>
    public void setUsersSoclaiPoint(long[] p_n64UserPoint)
    {
        for (int i = 0; i < userDatas.Count; i++)
        {
            PangSlotUserData tData = getUserData((sbyte)i);
            if (tData.userNo == 0)
            {
                tData.userSocialPoint = -1;
            }
            else
            {
                tData.userSocialPoint = p_n64UserPoint[i];
            }
        }
        refreshProfiles();
    }

    /// <summary>
    /// Entry i goes to seat i. The cast selects the MS_SeatData overload, which keeps each seat's
    /// existing point. Profiles are refreshed once, after all entries, rather than once per seat.
    /// </summary>
    public void addUsersInfo(SL_SeatData[] p_userInfo)
    {
        for (int i = 0; i < p_userInfo.Length; i++)
        {
            addUserInfo((sbyte)i, (MS_SeatData)p_userInfo[i], false);
        }

        refreshProfiles();
    }

    /// <summary>
    /// Searches linearly, because sorting moves records around. Returns null for an unknown seat.
    /// Passing an sbyte chooses this seat lookup, while an int chooses the user-number overload
    /// below.
    /// </summary>
    public PangSlotUserData getUserData(sbyte p_seatNo)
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
    /// A seat state of 0 means the seat was emptied: it is cleared to the empty markers and the
    /// views are redisplayed. An unknown seat is ignored.
    /// </summary>
    public void setSeatState(MPSC_SEAT_INFO pck)
    {
        if ((pck.dwSeatState) == 0)
        {
            int tIndex = getUserDataIndex(pck.cSeat);
            if (tIndex < 0)
                return;
            userDatas[tIndex].userNo = 0;
            userDatas[tIndex].userSocialPoint = -1;
            refreshProfiles();
        }
        else if ((pck.dwSeatState & FPDefine.MD_ST_SITDOWN) > 0)
        {

        }

    }

    /// <summary>
    /// Unlike the MS_SeatData overload, this one also takes the social point. When the user is the
    /// local player, their seat is stored globally. A picture download is requested on every call,
    /// and the callback finds the record by user number, not by seat.
    /// </summary>
    public void addUserInfo(sbyte p_seat, MS_SL64_SEAT_DATA p_userInfo, bool isRefresh)
    {
        PangSlotUserData tUserData = getUserData(p_seat);
        tUserData.gameRank = p_userInfo.wUserRank;
        tUserData.name = p_userInfo.osNickName;
        tUserData.userAccount = p_userInfo.n64InplayMoney;
        tUserData.userNo = p_userInfo.nUserNo;
        tUserData.userSocialPoint = p_userInfo.n64UserPoint;
        if (tUserData.userNo == GlobalData.g_iMyUserNo)
        {
            GlobalData.g_bMySeat = p_seat;
        }

        if (tUserData.userNo == 0)
        {
            tUserData.userSocialPoint = -1;
        }

        picDownloader.downLoadTextureWithUserID(p_userInfo.nUserNo, p_userInfo.szUserID,
                                                new PicDownloadCallBack(setUserPicTexture));

        if (isRefresh)
            refreshProfiles();
    }

    /// <summary>
    /// Fills the same fields as the overload above except the point, which keeps its current value
    /// unless the seat is empty.
    /// </summary>
    public void addUserInfo(sbyte p_seat, MS_SeatData p_userInfo, bool isRefresh)
    {
        PangSlotUserData tUserData = getUserData(p_seat);
        tUserData.gameRank = p_userInfo.wUserRank;
        tUserData.name = p_userInfo.osNickName;
        tUserData.userAccount = p_userInfo.n64InplayMoney;
        tUserData.userNo = p_userInfo.nUserNo;
        if (tUserData.userNo == GlobalData.g_iMyUserNo)
        {
            GlobalData.g_bMySeat = p_seat;
        }

        if (tUserData.userNo == 0)
        {
            tUserData.userSocialPoint = -1;
        }

        picDownloader.downLoadTextureWithUserID(p_userInfo.nUserNo, p_userInfo.szUserID,
                                                new PicDownloadCallBack(setUserPicTexture));
        if (isRefresh)
            refreshProfiles();
    }

    //프로필 데이터값대로 셋팅.
    public void refreshProfiles()
    {
        // Sorting first makes view i show the i-th ranked record. If a different user now lands in
        // a view, setUserData animates a flip.
        sortUserData();
        for (int i = 0; i < userProfiles.Count; i++)
        {
            userProfiles[i].setUserData(userDatas[i]);
        }
    }


    public void sortUserData()
    {
        // Sorts by points, highest first; a tie is broken by name in reverse order. A null name
        // counts as lower than any other name, so it sorts last.
        userDatas.Sort((x, y) =>
        {
            if (y.userSocialPoint == (x.userSocialPoint))
            {
                return string.Compare(y.name, x.name);
            }
            else
            {
                return y.userSocialPoint.CompareTo(x.userSocialPoint);
            }
        });
    }

    /// <summary>
    /// Storing the texture in the record lets later refreshes apply it again. The view currently
    /// showing that user gets it at once. If the user has left, neither lookup matches and the
    /// texture is not stored.
    /// </summary>
    public void setUserPicTexture(Texture2D p_texture, int p_userNo)
    {
        PangSlotUserData tData = getUserData(p_userNo);

        if (tData != null)
        {
            tData.userPicTexture = p_texture;
        }

        PangSlotUserProfile tProfile = getUserProfile(p_userNo);

        if (tProfile != null)
        {
            tProfile.setPicTexture(p_texture);
        }
    }

    /// <summary>
    /// Matches the user number that changeProfile stored in each view.
    /// </summary>
    public PangSlotUserProfile getUserProfile(int p_userNo)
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

    public PangSlotUserData getUserData(int p_userNo)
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
    /// Resolves the seat to its user number, then to whichever view currently shows that user,
    /// since views follow rank order.
    /// </summary>
    public void showEmoticon(sbyte p_seat, string p_emoticonName)
    {
        PangSlotUserProfile tProfile = getUserProfile(getUserData(p_seat).userNo);

        if (tProfile != null)
        {
            tProfile.SetEmoticon(GameManager.Instance.GetEmoticonAnimationName(p_emoticonName));
        }
        else
        {
            Debug.Log("tprofile is null !!!!");
        }
    }


    /// <summary>
    /// Reads six board entries. The local player's reward is added to the global playing total, and
    /// the top menu is updated. Each entry's picture is the material of the view showing that user,
    /// or null if no view shows them.
    /// </summary>
    public void showSocialResult(MPSC_SL64_POINT_PAYMENT resultData)
    {
        socialPointResultPop.SetActive(true);
        AudioManager.Instance.SetSound(AudioManager.Bgm.SOCIAL_POINT_POPUP);

        N_SocialResultManager resultManager = socialPointResultPop.GetComponent<N_SocialResultManager>();

        resultManager.setCallBackObj(pangManager.gameObject);

        for (sbyte i = 0; i < 6; i++)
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

            PangSlotUserProfile tProfile = getUserProfile(resultUserData.userNo);

            if (tProfile != null)
            {
                resultUserData.userPic = tProfile.userPic.material;
            }
            else
            {
                resultUserData.userPic = null;
            }
            resultManager.setSocialResult(i, resultUserData);
        }
    }

    public void inviteButtonClick()
    {

        // Guests get a separate button flow instead of the invitation popup.
        if (LobbyManager.Instance.bGuest)
        {
            ButtonManager.Instance.GeustPeristalsis();
            return;
        }

        CPopupManager.Instance.ShowGameInvitation();
    }
}

/// <summary>
/// Plain per-seat record. seatNo never changes after creation. A userNo of 0 means empty, and a
/// userSocialPoint of -1 marks an empty seat; changeProfile clamps it to 0 in place.
/// </summary>
public class PangSlotUserData
{
    public sbyte seatNo;//방번호

    public string name;//이름
    public int userNo;
    public Texture2D userPicTexture;//유저 사진
    public string userUrl;

    public long userAccount;

    public long userSocialPoint;

    public int gameRank;//게임랭크

}
