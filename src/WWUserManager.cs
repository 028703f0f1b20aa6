/*
 * Keeps per-seat player data for a six-seat table and displays it on six profile views in ranked
 * order. Start creates one WWSlotUserData per seat and pairs each with a child profile named user0
 * to user5. Packet handlers then fill or clear seats by seat number, and refreshProfiles sorts the
 * data by social point and gives entry i to profile i. Picture downloads come back through
 * setUserPicTexture, keyed by user number.
 */
using UnityEngine;
using System.Collections.Generic;

public class WWSlotUserData
{
    public sbyte seatNo;
    public string name;
    public int userNo;
    public Texture2D userPicTexture;
    public string userUrl;
    public long userAccount;
    public long userSocialPoint;
    public int gameRank;
}

public class WWUserManager : MonoBehaviour
{
    /// <summary>
    /// Reordered by sortUserData, so a list position is a rank, not a seat; find seats through
    /// getUserData(sbyte).
    /// </summary>
    public List<WWSlotUserData> userDatas = new List<WWSlotUserData>();
    /// <summary>
    /// Filled once in child-name order and never reordered; profile i shows whatever userDatas[i]
    /// holds after sorting.
    /// </summary>
    public List<WWSlotUserProfile> userProfiles = new List<WWSlotUserProfile>();

    private Transform myTransform;
    private WWManager wwManager;
    private UserPicDownLoader picDownloader;
    public GameObject socialPointResultPop;

    private void Awake()
    {
        myTransform = transform;

        wwManager = FindObjectOfType<WWManager>();

        picDownloader = GetComponent<UserPicDownLoader>();
    }

    /// <summary>
    /// Runs once from Start. It expects children user0 to user5, each with a WWSlotUserProfile.
    /// Each seat starts with point -1, so both lists hold six entries before the first refresh.
    /// </summary>
    void initUserProfiles()
    {
        for (int i = 0; i < 6; i++)
        {
            userProfiles.Add(myTransform.Find("user" + i).GetComponent<WWSlotUserProfile>());


            var tempUserData = new WWSlotUserData();
            tempUserData.seatNo = (sbyte)i;
            tempUserData.userSocialPoint = -1;
            tempUserData.name = string.Empty;

            userDatas.Add(tempUserData);
        }
    }
    // Use this for initialization
    void Start()
    {
        initUserProfiles();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The array is indexed by seat number: entry i goes to the seat whose seatNo is i, which is
    /// found by search because sorting has moved it. Seats with userNo 0 are set to -1 whatever the
    /// array holds. The array needs at least userDatas.Count entries.
    /// </summary>
    public void setUsersSoclaiPoint(long[] p_n64UserPoint)
    {
        for (int i = 0; i < userDatas.Count; i++)
        {
            // The sbyte cast selects the seat-number overload; an int argument would search by
            // user number instead.
            var userData = getUserData((sbyte)i);
            if (userData.userNo == 0)
            {
                userData.userSocialPoint = -1;
                continue;
            }
            userData.userSocialPoint = p_n64UserPoint[i];
        }

        refreshProfiles();
    }

    /// <summary>
    /// Fills seats from array position 0 upward and refreshes once at the end rather than once per
    /// seat.
    /// </summary>
    public void addUsersInfo(SL_SeatData[] p_userInfo)
    {
        for (int i = 0; i < p_userInfo.Length; i++)
        {
            addUserInfo((sbyte)i, (MS_SeatData)p_userInfo[i], false);
        }

        refreshProfiles();
    }



    public WWSlotUserData getUserData(sbyte p_seatNo)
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
    /// A state of 0 empties the seat: userNo becomes 0 and the point -1, which moves the seat down
    /// the ranking at refresh. Unknown seat numbers are ignored.
    /// </summary>
    public void setSeatState(MPSC_SEAT_INFO pck)
    {
        if (pck.dwSeatState == 0)
        {
            //plz delete User.
            int idx = getUserDataIndex(pck.cSeat);
            if (idx < 0)
            {
                return;
            }

            userDatas[idx].userNo = 0;
            userDatas[idx].userSocialPoint = -1;


            refreshProfiles();
        }
        else if ((pck.dwSeatState & 2) > 0)
        {
            //ESEAT_STATE_USER
        }
        return;
    }

    /// <summary>
    /// Copies the packet, including its social point, into the seat's data. It starts a picture
    /// download whose callback finds the seat again by user number. If the user is the local
    /// player, the seat number is stored globally.
    /// </summary>
    public void addUserInfo(sbyte p_seat, MS_SL67_SEAT_DATA p_userInfo, bool isRefresh)
    {
        var userData = getUserData(p_seat);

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
            userData.userSocialPoint = -1;
        }

        picDownloader.downLoadTextureWithUserID(p_userInfo.nUserNo, p_userInfo.szUserID, new PicDownloadCallBack(setUserPicTexture));

        if (isRefresh)
        {
            refreshProfiles();
        }
    }

    /// <summary>
    /// Same as the other overload, except the social point is not copied: the seat keeps its
    /// previous point unless it is empty.
    /// </summary>
    public void addUserInfo(sbyte p_seat, MS_SeatData p_userInfo, bool isRefresh)
    {
        var userData = getUserData(p_seat);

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
            userData.userSocialPoint = -1;
        }

        picDownloader.downLoadTextureWithUserID(p_userInfo.nUserNo, p_userInfo.szUserID, new PicDownloadCallBack(setUserPicTexture));

        if (isRefresh)
        {
            refreshProfiles();
        }
    }

    // 덱스쿨에 표시될 emoticon
    public void showEmoticon(sbyte p_seat, string p_emoticonName)
    {
        // Goes from seat number to user number to profile, because profiles are matched by user
        // number, not by position.
        WWSlotUserData userdata = getUserData(p_seat);
        WWSlotUserProfile tprofile = getUserProfile(userdata.userNo);
        if (tprofile != null)
        {
            tprofile.SetEmoticon(GameManager.Instance.GetEmoticonAnimationName(p_emoticonName));
        }
        else
        {
            Debug.Log("tprofile is null !!!!");
        }

  

    }

    /// <summary>
    /// Sorting must come first so that each profile index then shows the player of that rank. Both
    /// lists must have the same length.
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
    /// Sorts descending by social point and breaks ties by name in reverse order. Example: points
    /// 12, 5, -1, -1, with names Al and Bo on the two -1 entries, come out as 12, 5, Bo, Al.
    /// </summary>
    public void sortUserData()
    {
        userDatas.Sort((x, y) =>
        {
            if (y.userSocialPoint == x.userSocialPoint)
            {
                return y.name.CompareTo(x.name);
            }

            return y.userSocialPoint.CompareTo(x.userSocialPoint);
        });
    }


    /// <summary>
    /// Downloader callback that updates both the data and the profile bound to that user; either
    /// lookup may find nothing and is then skipped.
    /// </summary>
    public void setUserPicTexture(Texture2D p_texture, int p_userNo)
    {
        var userData = getUserData(p_userNo);

        if (userData != null)
        {
            userData.userPicTexture = p_texture;
        }

        var userProfile = getUserProfile(p_userNo);

        if (userProfile != null)
        {
            userProfile.setPicTexture(p_texture);
        }

    }

    public WWSlotUserProfile getUserProfile(int p_userNo)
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
    /// <summary>
    /// Searches by user number. With several empty seats, a userNo of 0 returns the first one in
    /// sorted order.
    /// </summary>
    public WWSlotUserData getUserData(int p_userNo)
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
    /// Fills the result popup from six board entries, which the board must contain. The local
    /// player's reward is added to the global playing total before the top menu is refreshed.
    /// Players without a matching profile get a null picture.
    /// </summary>
    public void showSocialResult(MPSC_SL67_POINT_PAYMENT resultData)
    {
        socialPointResultPop.SetActive(true);
        AudioManager.Instance.SetSound(68);

        N_SocialResultManager resultManager = socialPointResultPop.GetComponent<N_SocialResultManager>();
        resultManager.setCallBackObj(wwManager.gameObject);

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

            WWSlotUserProfile tempProfile = getUserProfile(resultUserData.userNo);

            if (tempProfile != null)
            {
                resultUserData.userPic = tempProfile.userPic.material;
            }
            else
            {
                resultUserData.userPic = null;
            }

            resultManager.setSocialResult(i, resultUserData);
        }
    }

    // 초대버튼 클릭
    public void inviteButtonClick()
    {
        // Guests go through the ButtonManager path; other players get the game invitation popup.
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
