/*
 * Keeps six seat records and six on-screen profile widgets for a table in step. Server seat
 * packets and social-point updates write into the records. refreshProfiles then ranks the records
 * by social point and pushes record i into profile i, reporting whether any profile showed a gain.
 * Start creates both lists, so they stay empty until it has run. Pictures arrive through the
 * downloader and are routed back by user number. The manager also fills the social-point result
 * popup and starts the invite flow.
 */
using UnityEngine;
using System.Collections.Generic;
using Holoville.HOTween;
using Spine.Unity;

public class ZeusUserManager : MonoBehaviour
{
    /// <summary>
    /// refreshProfiles pairs userProfiles[i] with userDatas[i]. Both stay in seat order, because
    /// sortUserData sorts only a copy.
    /// </summary>
    public List<ZeusUserData> userDatas = new List<ZeusUserData>();
    public List<ZeusUserProfile> userProfiles = new List<ZeusUserProfile>();
    private Transform myTransform;
    private ZeusSlotManager slotManager;
    private ZeusSlotObjManager objManager;
    private UserPicDownLoader picDownloader;
    public Transform userEff;
    public bool isAttack = false;

    public GameObject[] finalSprObjs; 
    public tk2dSprite socialBoardTitleSpr;
    public GameObject socialPointResultPop;
    /// <summary>
    /// Caches scene references; the picture downloader must sit on the same GameObject as this
    /// manager.
    /// </summary>
    void Awake()
    {
        myTransform = transform;
        slotManager = FindObjectOfType<ZeusSlotManager>();
        objManager = FindObjectOfType<ZeusSlotObjManager>();
        picDownloader = GetComponent<UserPicDownLoader>();
    }

    /// <summary>
    /// Creates one record per seat 0 to 5 with social point -1. That is the empty-seat value used
    /// throughout, and it sorts below any non-negative score.
    /// </summary>
    void initUserProfiles()
    {
        for (int i = 0; i < 6; i++)
        {
            // Throws if a child named user0 to user5 is missing or has no ZeusUserProfile
            // component.
            userProfiles.Add(myTransform.Find("user" + i).GetComponent<ZeusUserProfile>());

            ZeusUserData userData = new ZeusUserData();
            userData.seatNo = (sbyte)i;
            userData.userSocialPoint = -1;
            userDatas.Add(userData);
        }

        if (!N_Utils.is4x3Resolution())
        {
            float targetZ = userProfiles[0].transform.localPosition.z;
        }
    }

    void Start()
    {
        // The result popup is loaded from a bundle and parented under the popup camera before the
        // profiles are built.
        socialPointResultPop = AndroidManager.Instance.bundleManager.Load("slotgamepopup/socialResult");
        socialPointResultPop.GetComponent<N_NGUIBlocker>().blockObj = objManager.nguiBlockObj;
        socialPointResultPop.transform.parent = objManager.popCameraTran;
        socialPointResultPop.transform.localPosition = Vector3.forward * 90f;

        initUserProfiles();
    }

    void Update()
    {

    }

    /// <summary>
    /// Copies p_n64UserPoint[i] into seat i's record and forces -1 for empty seats, so the array
    /// needs an entry for every seat. refreshProfiles always runs; the method returns true only
    /// when some profile showed a gain and p_init is 0.
    /// </summary>
    public bool setUsersSoclaiPoint(long[] p_n64UserPoint, byte p_init = 0, bool p_isSkip = false)
    {
        for (int i = 0; i < userDatas.Count; i++ )
        {
            ZeusUserData data = getUserData((sbyte)i);

            if (data.userNo == 0)
            {
                data.userSocialPoint = -1;
            }
            else
            {
                data.userSocialPoint = p_n64UserPoint[i];
            }
        }

        if (refreshProfiles(p_isSkip) && p_init == 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void addUsersInfo(SL_SeatData[] p_userInfo)
    {
        // Array index i becomes seat i, and the profiles refresh once at the end rather than once
        // per seat.
        for (int i = 0; i < p_userInfo.Length; i++ )
        {
            addUserInfo((sbyte)i, p_userInfo[i],false);
        }

        refreshProfiles();
    }

    /// <summary>
    /// This sbyte overload matches seatNo, while the int overload below matches userNo, so the
    /// argument's type decides which field is searched. It returns null for a seat outside 0 to 5.
    /// </summary>
    public ZeusUserData getUserData(sbyte p_seatNo)
    {
        for (int i = 0; i < userDatas.Count; i++ )
        {
            if (userDatas[i].seatNo == p_seatNo)
            {
                return userDatas[i];
            }
        }

        return null;
    }

    //----RankManage
    public int getUserDataIndex(sbyte p_seatNo)
    {
        // Returns the record's position in the list, or -1 when no record has that seat.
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

        // For a cleared seat the record is kept but reset to no user and social point -1. The
        // refresh then shows that slot's invite state.
        if (pck.dwSeatState == FPDefine.MD_ST_NONE)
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
        else if ((pck.dwSeatState & FPDefine.MD_ST_SITDOWN) > 0)
        {
        }

    }

    public void addUserInfo(sbyte  p_seat, SL_SeatData p_userInfo,bool isRefresh)
    {
        // Throws if p_seat has no record. When the incoming user number equals this client's, the
        // seat is stored in GlobalData.
        ZeusUserData data = getUserData(p_seat);

        data.gameRank = p_userInfo.wUserRank;
        data.name = p_userInfo.osNickName;
        data.userAccount = p_userInfo.n64InplayMoney;
        data.userNo = p_userInfo.nUserNo;
        data.userSocialPoint = p_userInfo.n64UserPoint;

        if (data.userNo == GlobalData.g_iMyUserNo)
        {
            GlobalData.g_bMySeat = p_seat;
        }

        //SOCIALPOINT
        if (data.userNo == 0)
        {
            data.userSocialPoint = -1;
        }

        // The downloader calls back with the user number, which setUserPicTexture uses to find the
        // record and the profile.
        picDownloader.downLoadTextureWithUserID(p_userInfo.nUserNo, p_userInfo.szUserID, setUserPicTexture);

        if (isRefresh)
        {
            refreshProfiles();
        }
    }

    /// <summary>
    /// Same as the SL_SeatData overload, except that the social point is not copied from the
    /// packet. It keeps its old value unless the seat is empty.
    /// </summary>
    public void addUserInfo(sbyte p_seat, MS_SeatData p_userInfo, bool isRefresh)
    {
        ZeusUserData data = getUserData(p_seat);

        data.gameRank = p_userInfo.wUserRank;
        data.name = p_userInfo.osNickName;
        data.userAccount = p_userInfo.n64InplayMoney;
        data.userNo = p_userInfo.nUserNo;

        if (data.userNo == GlobalData.g_iMyUserNo)
        {
            GlobalData.g_bMySeat = p_seat;
        }

        //SOCIALPOINT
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

    /// <summary>
    /// Ranks the records first so that each profile receives current ranks. Returns true if any
    /// profile reported a social-point gain.
    /// </summary>
    public bool refreshProfiles(bool p_isSkip = false)
    {
        bool isPlayMoneyGain = false;

        sortUserData();

        for (int i = 0; i < userProfiles.Count; i++)
        {
            if (userProfiles[i].setUserData(userDatas[i],p_isSkip))
            {
                isPlayMoneyGain = true;
            }
        }

        return isPlayMoneyGain;
    }

    /// <summary>
    /// Sorts a copy by social point, highest first, breaks ties by name in reverse order, and
    /// writes ranks starting at 1. For example, points 300, 500 and -1 in seats 0 to 2 give ranks
    /// 2, 1 and 3.
    /// </summary>
    public void sortUserData()
    {
        List<ZeusUserData> tempDatas = new List<ZeusUserData>();

        for (int i = 0; i < userDatas.Count; i++)
        {
            tempDatas.Add(userDatas[i]);
        }

        tempDatas.Sort(delegate(ZeusUserData x, ZeusUserData y)
        {
            if (y.userSocialPoint == x.userSocialPoint)
            {
                return y.name.CompareTo(x.name);
            }
            else
                return y.userSocialPoint.CompareTo(x.userSocialPoint);
        });

        for (int i = 0; i < tempDatas.Count; i++)
        {
            tempDatas[i].rank = i + 1;
        }
    }

    /// <summary>
    /// Both lookups use the user number, and each step is skipped when nothing matches, such as
    /// when that user has left the seat.
    /// </summary>
    public void setUserPicTexture(Texture2D p_texture, int p_userNo)
    {
        ZeusUserData data = getUserData(p_userNo);
        if (data != null)
        {
            data.userPicTexture = p_texture;
        }

        ZeusUserProfile pro = getUserProfile(p_userNo);

        if (pro != null)
        {
            pro.setPicTexture(p_texture);
        }
    }

    /// <summary>
    /// Matches the number the profile last displayed, which changeProfile sets, not the record's
    /// number.
    /// </summary>
    public ZeusUserProfile getUserProfile(int p_userNo)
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

    public ZeusUserData getUserData(int p_userNo)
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



    public void showEmoticon(sbyte p_seat, string p_emoticonName)
    {
        // Throws if the seat has no record. Emoticons are not shown while the profile's parent
        // sits more than 5 units above or below zero on y.
        ZeusUserProfile profile = getUserProfile(getUserData(p_seat).userNo);
        if (profile != null && Mathf.Abs(profile.transform.parent.localPosition.y) > 5)
            return;
            

        if (profile != null)
        {
            profile.SetEmoticon(GameManager.Instance.GetEmoticonAnimationName(p_emoticonName));
        }
        else
        {
            Debug.Log("tprofile is null !!!!");
        }
    }

    /// <summary>
    /// Builds the popup list from six result-board entries and skips user numbers of 0 or less.
    /// This client's own reward is added to the global playing account and the top menu is updated.
    /// </summary>
    public void showSocialResult(MPSC_SL86_POINT_PAYMENT resultData)
    {
        socialPointResultPop.SetActive(true);
        AudioManager.Instance.SetSound(68);
        N_SocialResultListType listType = socialPointResultPop.GetComponent<N_SocialResultListType>();
        listType.setCallBackObj(slotManager.gameObject);

        List<N_SocialResultUserData> rList = new List<N_SocialResultUserData>();
        // rSResultBoard must hold at least six entries.
        for (sbyte i = 0; i < 6; i++)
        {
            if (resultData.rSResultBoard[i].nUserNo > 0)
            {
                if (GlobalData.g_iMyUserNo == resultData.rSResultBoard[i].nUserNo)
                {
                    GlobalData.userTotalPlayingAccount +=resultData.rSResultBoard[i].n64Reward;
                    GlobalData.updateTopMenuMoney();
                }

                N_SocialResultUserData result = new N_SocialResultUserData();
                result.userName = resultData.rSResultBoard[i].osNickName;
                result.point = resultData.rSResultBoard[i].n64SocialPoint;
                result.prize = resultData.rSResultBoard[i].n64Reward;
                result.userNo = resultData.rSResultBoard[i].nUserNo;
                ZeusUserProfile prof = getUserProfile(result.userNo);
                if(prof!=null)
                {
                    // The picture material is taken from the profile now showing that user, or
                    // left null when no profile does.
                    result.userPic = prof.userPic.material;
                }
                else
                {
                    result.userPic = null;
                }

                rList.Add(result);
            }
        }

        listType.initList(rList);
    }


    public void inviteButtonClick()
    {
        // Guests are sent to the guest flow instead of the invitation popup.
        if (LobbyManager.Instance.bGuest)
        {
            ButtonManager.Instance.GeustPeristalsis(null);
            return;
        }
        CPopupManager.Instance.ShowGameInvitation();
    }
    public Transform userEffAnim()
    {
        // Each call makes a new copy of userEff; ZeusUserProfile destroys its previous copy before
        // asking for another.
        Transform showRank = Instantiate(userEff) as Transform;
        return showRank;
    }
}
