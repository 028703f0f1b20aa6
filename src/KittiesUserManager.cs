/*
 * Keeps one KittiesUserData record per seat for a six-seat table and pushes the records to six
 * KittiesUserProfile views. Seat packets fill or clear records through addUserInfo, setSeatState
 * and setUsersSoclaiPoint. Changes are shown through refreshProfiles, which ranks the records by
 * social point and hands record i to profile i. Pictures come from UserPicDownLoader and are
 * matched back by user number. Start loads the social result popup, which showSocialResult later
 * fills from a payment packet.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// Per-seat state. userNo 0 marks an empty seat, and userSocialPoint -1 puts empty seats below
/// occupied ones when ranking.
/// </summary>
public class KittiesUserData
{
    public sbyte seatNo;
    public int userNo;
    public string name = string.Empty;
    public Texture2D userPicTexture;
    public string userUrl;
    public long userAccount;   
    public long userSocialPoint;
    public int rank;
    public int gameRank;
}


public class KittiesUserManager : MonoBehaviour
{
    private Transform myTransform;
    private KittiesSlotManager slotManager;
    private KittiesSlotObjManager objManager;

    public List<KittiesUserData> userDatas = new List<KittiesUserData>();
    public List<KittiesUserProfile> userProfiles = new List<KittiesUserProfile>();
    
    private UserPicDownLoader picDownloader;

    public Transform userEff;
    
    public bool isAttack;

    public GameObject[] finalSprObjs;

    public tk2dSprite socialBoardTitleSpr;

    void Awake()
    {
        myTransform = transform;
        slotManager = FindObjectOfType<KittiesSlotManager>();
        objManager = FindObjectOfType<KittiesSlotObjManager>();
        picDownloader = GetComponent<UserPicDownLoader>();
        
    }
    /// <summary>
    /// Builds the six records in seat order and binds the children user0 to user5, so index i in
    /// both lists is seat i; refreshProfiles relies on this pairing.
    /// </summary>
    void initUserProfiles()
    {
        for (int i = 0; i < 6; i++)
        {
            userProfiles.Add(myTransform.Find("user" + i).GetComponent<KittiesUserProfile>());
            KittiesUserData userData = new KittiesUserData();
            userData.seatNo = (sbyte)i;
            userData.userSocialPoint = -1L;
            userDatas.Add(userData);
        }
        if (!N_Utils.is4x3Resolution())
        {
            float offsetZ = userProfiles[0].transform.localPosition.z;
        }
    }

    public GameObject socialPointResultPop;    

	// Use this for initialization
	void Start ()
    {
        // Awake has already resolved objManager, which supplies the popup's blocker object and
        // parent camera.
        socialPointResultPop = AndroidManager.Instance.bundleManager.Load("slotgamepopup/socialResult");
        socialPointResultPop.GetComponent<N_NGUIBlocker>().blockObj = objManager.nguiBlockObj;
        socialPointResultPop.transform.parent = objManager.popCameraTran;
		socialPointResultPop.transform.localPosition = Vector3.forward * 90.0f;

        initUserProfiles();
	}
	
	// Update is called once per frame
	void Update ()
    {
	    
	}

    /// <summary>
    /// Seat i takes p_n64UserPoint[i], so the array needs an entry per seat; empty seats are forced
    /// to -1. refreshProfiles runs before p_init is tested, so the views update on every call, but
    /// only a call with p_init 0 that changed a profile returns true.
    /// </summary>
    public bool setUsersSoclaiPoint(long[] p_n64UserPoint, byte p_init = 0, bool p_isSkip = false)
    {
        for (int i = 0; i < this.userDatas.Count; i++)
        {
            KittiesUserData tUserData = getUserData((sbyte)i);
            if(tUserData.userNo == 0)
            {
                tUserData.userSocialPoint = -1L;
            }
            else
            {
                tUserData.userSocialPoint = p_n64UserPoint[i];
            }
        }

        if (refreshProfiles(p_isSkip) && p_init == 0)
            return true;

        return false;
    }

    /// <summary>
    /// Array position becomes the seat number, and profiles refresh once after all seats are
    /// written.
    /// </summary>
    public void addUsersInfo(SL_SeatData[] p_userInfo)
    {
        for (int i = 0; i < p_userInfo.Length; i++)
        {
            this.addUserInfo((sbyte)i, p_userInfo[i], false);
        }
        this.refreshProfiles(false);
    }

    

    /// <summary>
    /// Looks up by seat; the int overload below looks up by user number, so the cast at each call
    /// site chooses which.
    /// </summary>
    public KittiesUserData getUserData(sbyte p_seatNo)
    {
        foreach (KittiesUserData targetData in userDatas)
        {
            if (targetData.seatNo == p_seatNo)
            {
                return targetData;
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

    public void setSeatState(MPSC_SEAT_INFO pck)
    {

        if (pck.dwSeatState == 0x00000000)
        { // BTN_SEAT_OFF
            // An unknown seat is ignored. Otherwise the seat is marked empty and drops to the
            // bottom of the ranking.
            int tIndex = getUserDataIndex(pck.cSeat);
            if (tIndex < 0)
                return;
            userDatas[tIndex].userNo = 0;
            userDatas[tIndex].userSocialPoint = -1L;
            refreshProfiles(false);
        }
        else if ((pck.dwSeatState & 0x2) > 0)
        {
        }
    }

    /// <summary>
    /// Copies a full seat packet, social point included, then requests the picture. The download
    /// callback finds the record by user number, not by seat.
    /// </summary>
    public void addUserInfo(sbyte p_seat, SL_SeatData p_userInfo, bool isRefresh)
    {
        KittiesUserData tUserData = getUserData(p_seat);
        tUserData.gameRank = p_userInfo.wUserRank;
        tUserData.name = p_userInfo.osNickName;
        tUserData.userAccount = p_userInfo.n64InplayMoney;
        tUserData.userNo = p_userInfo.nUserNo;
        tUserData.userSocialPoint = p_userInfo.n64UserPoint;
        if(tUserData.userNo == GlobalData.g_iMyUserNo)
        {
            GlobalData.g_bMySeat = p_seat;
        }
        if (tUserData.userNo == 0)
        {
            tUserData.userSocialPoint = -1L;
        }
        picDownloader.downLoadTextureWithUserID(p_userInfo.nUserNo, p_userInfo.szUserID, setUserPicTexture);
        if(isRefresh)
            refreshProfiles(false);
    }

    /// <summary>
    /// Same as the SL_SeatData overload except that the packet's point is not copied; an occupied
    /// seat keeps its previous point.
    /// </summary>
    public void addUserInfo(sbyte p_seat, MS_SeatData p_userInfo, bool isRefresh)
    {
        KittiesUserData tUserData = getUserData(p_seat);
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
            tUserData.userSocialPoint = -1L;
        }
        picDownloader.downLoadTextureWithUserID(p_userInfo.nUserNo, p_userInfo.szUserID, setUserPicTexture);
        if (isRefresh)
            refreshProfiles(false);
    }

    /// <summary>
    /// sortUserData only writes rank fields and leaves userDatas in seat order, so profile i still
    /// receives seat i's record. Returns true if any profile reports a point increase.
    /// </summary>
    public bool refreshProfiles(bool p_isSkip = false)
    {
        bool changedData = false;
        sortUserData();
        for (int i = 0; i < userProfiles.Count; i++)
        {
            if (userProfiles[i].setUserData(userDatas[i], p_isSkip))
                changedData = true;
        }
        return changedData;
    }

    /// <summary>
    /// Sorts a copy by social point, highest first, with ties ordered by name descending, then
    /// writes position plus one as rank. Example: a 500-point player gets 1, Bo and Ann at 300 get
    /// 2 and 3, and an empty seat at -1 gets 4.
    /// </summary>
    public void sortUserData()
    {
        List<KittiesUserData> userDataRankSort = new List<KittiesUserData>();

        for (int i = 0; i < userDatas.Count; i++)
        {
            userDataRankSort.Add(userDatas[i]);
        }

        userDataRankSort.Sort(delegate(KittiesUserData x, KittiesUserData y)
        {
            if (y.userSocialPoint == x.userSocialPoint)
                return y.name.CompareTo(x.name);
            return y.userSocialPoint.CompareTo(x.userSocialPoint);
        });

        for (int i = 0; i < userDataRankSort.Count; i++)
        {
            userDataRankSort[i].rank = i + 1;
        }
    }

    /// <summary>
    /// Download callback. It updates the stored record, so later refreshes reuse the texture, and
    /// it updates the profile currently showing that user, if there is one.
    /// </summary>
    public void setUserPicTexture(Texture2D p_texture, int p_userNo)
    {
        KittiesUserData userInfo = getUserData(p_userNo);
        if (userInfo != null)
        {
            userInfo.userPicTexture = p_texture;
        }
        KittiesUserProfile targetUser = getUserProfile(p_userNo);
        if (targetUser != null)
        {
            targetUser.setPicTexture(p_texture);
        }
    }

    /// <summary>
    /// Matches the number each profile last displayed. changeProfile sets this number and resets it
    /// to 0 for empty seats.
    /// </summary>
    public KittiesUserProfile getUserProfile(int p_userNo)
    {
        foreach (KittiesUserProfile profile in userProfiles)
        {
            if (profile.userNo == p_userNo)
            {
                return profile;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first match. All empty seats hold 0, so a lookup with 0 returns the lowest-index
    /// empty seat.
    /// </summary>
    public KittiesUserData getUserData(int p_userNo)
    {
        foreach (KittiesUserData targetData in userDatas)
        {
            if (targetData.userNo == p_userNo)
            {
                return targetData;
            }
        }
        return null;
    }

    public void showEmoticon(sbyte p_seat, string p_emoticonName)
    {
        // Resolves seat, then user, then the profile showing that user. No emoticon appears while
        // that profile's parent is more than 5 units off y 0.
        KittiesUserProfile tProfile = getUserProfile(getUserData(p_seat).userNo);

		if(tProfile != null && Mathf.Abs(tProfile.transform.parent.localPosition.y) > 5.0f)
			return;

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
    /// Fills one row for each of the six board entries that has a positive user number.
    /// </summary>
    public void showSocialResult(MPSC_SL87_POINT_PAYMENT resultData)
    {
        socialPointResultPop.SetActive(true);
        AudioManager.Instance.SetSound(68);
        N_SocialResultListType socialResultList = socialPointResultPop.GetComponent<N_SocialResultListType>();
        socialResultList.setCallBackObj(slotManager.gameObject);
        List<N_SocialResultUserData> userDatas = new List<N_SocialResultUserData>();
        
        for(sbyte i=0; i<6; ++i)
        {
            if (resultData.rSResultBoard[i].nUserNo <= 0)
                continue;
            // The local player's reward is added to GlobalData's playing balance at once, and the
            // top menu money is redrawn.
            if (GlobalData.g_iMyUserNo == resultData.rSResultBoard[i].nUserNo)
            {
                GlobalData.userTotalPlayingAccount += resultData.rSResultBoard[i].n64Reward;
                GlobalData.updateTopMenuMoney();
            }
            N_SocialResultUserData item = new N_SocialResultUserData();
            item.userName = resultData.rSResultBoard[i].osNickName;
            item.point = resultData.rSResultBoard[i].n64SocialPoint;
            item.prize = resultData.rSResultBoard[i].n64Reward;
            item.userNo = resultData.rSResultBoard[i].nUserNo;
            KittiesUserProfile userProfile = getUserProfile(item.userNo);
            // A user not shown in any profile gets a row with no picture.
            if(userProfile != null)
            {
                item.userPic = userProfile.userPic.material;
            }else{
                item.userPic = null;
            }
            userDatas.Add(item);
        }
        
        socialResultList.initList(userDatas);
    }

    public void inviteButtonClick()
    {
        // Guests get the guest prompt instead of the invitation popup.
        if(LobbyManager.Instance.bGuest == true) {
            ButtonManager.Instance.GeustPeristalsis(null);
            return;
        }
        CPopupManager.Instance.ShowGameInvitation();
    }

    /// <summary>
    /// Returns a fresh copy of userEff. KittiesUserProfile parents it and destroys its earlier
    /// copy.
    /// </summary>
    public Transform userEffAnim()
    {
        Transform salon = Instantiate(userEff) as Transform;
        return salon;
    }

}
