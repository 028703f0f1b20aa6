/*
 * Keeps six seat records in userDatas and six profile views in userProfiles in step. Start builds
 * both after moving slotObj for the screen's aspect ratio, giving record i seat number i and
 * profile i the child userObj/user i. Seat packets, seat state changes and social points update
 * records, then refreshProfiles hands record i to profile i. Picture downloads finish later
 * through setUserPicTexture, which finds record and profile by user number. Every update path
 * expects initUserProfiles to have run, since seat lookups return null before it.
 */
using UnityEngine;
using System.Collections.Generic;
public class CosmicWildUserManager : MonoBehaviour {
    
    #region Member Variables

    private Transform myTransform = null;

    /// <summary>
    /// Found once in Awake; used to show the local player's coin reward.
    /// </summary>
    private CosmicWildSlotManager                 SlotManager = null;
    private UserPicDownLoader                         picDownloader = null;

    public GameObject                           sideBg             = null;
    public Transform                            sideLeftBg         = null;
    public Transform                            sideRightBg        = null;


    public Transform                            slotObj = null;
    public Transform                            sideLeftPos = null;
    public Transform                            sideRightPos = null;
    public Transform                            sideBottomPos = null;


    /// <summary>
    /// One record per seat, created in seat order; sortUserData does nothing, so index i stays seat
    /// i and lines up with userProfiles[i].
    /// </summary>
    public List<CosmicSlotUserData>               userDatas = new List<CosmicSlotUserData>() {};
    public List<CosmicWildUserProfile>                   userProfiles = new List<CosmicWildUserProfile>() { };
    public GameObject                           socialPointResultPop = null;



    #endregion Member Variables

    private void Awake()
    {
        myTransform = transform;
        SlotManager = FindObjectOfType<CosmicWildSlotManager>();
        picDownloader = GetComponent<UserPicDownLoader>();
    }

    private void Start()
    {
        initUserProfiles();
    }
	
	// Update is called once per frame
	void Update () {
	}
    /// <summary>
    /// Normalises the height/width ratio between 0.5625 (9:16) and 0.75 (3:4), then raises slotObj
    /// by 17 times the remainder: for 1920 by 1080 ratioTarget is 0 and the lift 17, for 1024 by
    /// 768 it is 1 and no lift, and wider screens clamp to 17.
    /// </summary>
    private void initUserProfiles()
    {
        // The manager follows slotObj's height before the lift below, so the lift moves only the
        // slot.
        myTransform.localPosition = Vector3.up * slotObj.localPosition.y;


        float additionalHeight = 17f;
           
        float pixel4_4 = 0.75f;
        float pixel5_1 = 0.5625f;

        float tCameraRatio = (float)Screen.height / (float)Screen.width;
        
        float ratio4_4_5_1 = pixel4_4 - pixel5_1;
        float ratioTarget = tCameraRatio - pixel5_1;

        if (ratioTarget < 0f)
            ratioTarget = 0f;
        if (ratioTarget > ratio4_4_5_1)
            ratioTarget = ratio4_4_5_1;

        ratioTarget = ratioTarget / ratio4_4_5_1;

        slotObj.localPosition += Vector3.up * additionalHeight * (1 - ratioTarget);
        slotObj.localScale = Vector3.one;
        // On 4:3 screens the slot's y is then set to 0, replacing the lift.
        if (N_Utils.is4x3Resolution())
        {
            slotObj.localPosition = new Vector3(slotObj.localPosition.x, 0f, slotObj.localPosition.z);
        }


        for (int i = 0; i < 6; i++)
        {
            userProfiles.Add(base.transform.Find("userObj").Find("user" + i).GetComponent<CosmicWildUserProfile>());
            Debug.Log("initUserProfiles ==" + userProfiles.Count);
            
            
            CosmicSlotUserData userData = new CosmicSlotUserData();
            userData.seatNo = (sbyte)i;
            // -1 marks a seat with no social point value, the same value empty seats get
            // elsewhere.
            userData.userSocialPoint = -1L;
            userDatas.Add(userData);
        }
    }

    /// <summary>
    /// p_n64UserPoint is indexed by seat and needs at least as many entries as there are records;
    /// seats with user number 0 get -1 instead.
    /// </summary>
    public void setUsersSoclaiPoint(long[] p_n64UserPoint)
    {
        for (int i = 0; i < userDatas.Count; i++)
        {
            Debug.Log("setUsersSoclaiPoint :::" + p_n64UserPoint[i]);
            CosmicSlotUserData tData = getUserData((sbyte)(i));
            if (tData.userNo == 0)
                tData.userSocialPoint = -1;
            else
                tData.userSocialPoint = p_n64UserPoint[i];
        }

        refreshProfiles();
    }

    /// <summary>
    /// The array index is the seat number, so it may hold no more than six entries; profiles
    /// refresh once after all seats are copied.
    /// </summary>
    public void addUsersInfo(SL84_SEAT_DATA[] p_userInfo)
    {
        for (int i = 0; i < p_userInfo.Length; i++)
        {
            addUserInfo((sbyte)i, p_userInfo[i], false);
        }

        refreshProfiles();
    }

    /// <summary>
    /// This sbyte overload searches by seat; the int overload below searches by user number, so the
    /// argument's type picks the key.
    /// </summary>
    public CosmicSlotUserData getUserData(sbyte p_seatNo)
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
    /// Only state 0 clears a seat, by zeroing the user number and social point; name and picture
    /// stay until a later addUserInfo, and other states change nothing.
    /// </summary>
    public void setSeatState(MPSC_SEAT_INFO pck)
    {
        Debug.Log("SEET DATA - " + pck.dwSeatState);
        if (pck.dwSeatState == 0)
        {
            Debug.Log("SEET DATA - " + pck.dwSeatState);

            int tDataIndex = getUserDataIndex(pck.cSeat);

            Debug.Log(tDataIndex);
            if (tDataIndex < 0)
                return;

            userDatas[tDataIndex].userNo = 0;
            userDatas[tDataIndex].userSocialPoint = -1;
            refreshProfiles();
        }
    }

    /// <summary>
    /// Copies one seat's packet into its record, remembers the local player's seat in
    /// GlobalData.g_bMySeat and forces -1 points on an empty seat. A picture download starts on
    /// every call; isRefresh false lets addUsersInfo refresh once for the batch.
    /// </summary>
    public void addUserInfo(sbyte p_seat, SL84_SEAT_DATA p_userInfo, bool isRefresh)
    {
        CosmicSlotUserData tUserData = getUserData(p_seat);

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

        picDownloader.downLoadTextureWithUserID(p_userInfo.nUserNo, p_userInfo.szUserID, new PicDownloadCallBack(setUserPicTexture));
        if (isRefresh)
        {
            refreshProfiles();
        }
    }

    /// <summary>
    /// Same as the SL84 overload, except the social point is not taken from the packet: it keeps
    /// its earlier value unless the seat is empty.
    /// </summary>
    public void addUserInfo(sbyte p_seat, MS_SeatData p_userInfo, bool isRefresh)
    {
        CosmicSlotUserData tUserData = getUserData(p_seat);
        Debug.Log("tUserData.name =" + p_userInfo.osNickName);
        Debug.Log("p_userInfo - n64InplayMoney =" + p_userInfo.n64InplayMoney);
        Debug.Log("p_userInfo - nUserNo =" + p_userInfo.nUserNo);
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

        picDownloader.downLoadTextureWithUserID(p_userInfo.nUserNo, p_userInfo.szUserID, new PicDownloadCallBack(setUserPicTexture));
        
        if (isRefresh)
        {
            refreshProfiles();
        }
    }


    /// <summary>
    /// Pairs record i with profile i; both lists hold six entries after initUserProfiles.
    /// </summary>
    public void refreshProfiles()
    {
        sortUserData();

        for (int i = 0; i < userProfiles.Count; i++)
        {
            userProfiles[i].setUserData(userDatas[i]);
        }
    }


    public void sortUserData()
    {
    }


    /// <summary>
    /// Download callback: record and profile are found by user number, not seat, and either may be
    /// missing.
    /// </summary>
    public void setUserPicTexture(Texture2D p_texture, int p_userNo)
    {
        CosmicSlotUserData tData = getUserData(p_userNo);

        if (tData != null)
            tData.userPicTexture = p_texture;

        CosmicWildUserProfile tProfile = getUserProfile(p_userNo);

        if (tProfile != null)
            tProfile.setPicTexture(p_texture);
    }

    public CosmicWildUserProfile getUserProfile(int p_userNo)
    {
        for(int i =0;i<userProfiles.Count;i++)
        {
            if(userProfiles[i].userNo == p_userNo)
            {
                return userProfiles[i];
            }
        }

        return null;
    }


    public CosmicSlotUserData getUserData(int p_userNo)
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
    /// Goes from seat to user number to profile; only a missing profile is logged.
    /// </summary>
    public void showEmoticon(sbyte p_seat, string p_emoticonName)
    {
        CosmicWildUserProfile tProfile = getUserProfile(getUserData(p_seat).userNo);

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
    /// Scans the six board entries for the local player's user number and shows the coin effect
    /// with the first match's reward; no match shows nothing.
    /// </summary>
    public void showSocialResult(MPSC_SL84_POINT_PAYMENT resultData)
    {
        for (sbyte i = 0; i < 6; i++)
        {
            if (GlobalData.g_iMyUserNo == resultData.rSResultBoard[i].nUserNo)
            {
                SlotManager.showCointEffect(resultData.rSResultBoard[i].n64Reward);                
                break;
            }
        }
    }

    /// <summary>
    /// p_index is not read; the money animation starts only for a positive prize.
    /// </summary>
    public void setSocialResult(int p_index, N_SocialResultUserData p_data = null)
    {
        if (p_data.prize > 0)
        {
            CPopupManager.Instance.makeMoneyAni();
        }
    }

    /// <summary>
    /// Guests go to ButtonManager.GeustPeristalsis; other players see the invitation popup.
    /// </summary>
    public void inviteButtonClick()
    {
        if (LobbyManager.Instance.bGuest == true)
        {
            ButtonManager.Instance.GeustPeristalsis(null);
        }
        else
        {
            CPopupManager.Instance.ShowGameInvitation();
        }
    }
}
