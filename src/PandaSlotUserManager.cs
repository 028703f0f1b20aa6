/*
 * Keeps the table's 12 seat records and 12 profile rows paired by list index. Seat and point
 * updates from packets change the records, and refreshProfiles then sorts them by social point and
 * pushes each record into the profile row at the same position. When the local user's rank
 * changes, the list scrolls to their row. Start loads the social result popup and builds the rows.
 * The seat-data methods rely on those rows and records already existing. showSocialResult fills
 * that popup and credits the local user's reward.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class PandaSlotUserManager : MonoBehaviour
{
    private Transform myTransform;

    private PandaSlotManager slotManager;

    private UserPicDownLoader picDownloader;

    public tk2dUIScrollableArea userScroll;
    public Transform contentObj;
    public Transform userTranPre;
    public PandaSlotObjManager objManager;

    public N_TkScrollAdd slotListScrollAdd;

    /// <summary>
    /// After sortUserData, entry i is shown by userProfiles[i]. Seat number and user number are the
    /// lookup keys, not the list position.
    /// </summary>
    public List<PandaSlotUserData> userDatas = new List<PandaSlotUserData>();
    public List<PandaSlotUserProfile> userProfiles = new List<PandaSlotUserProfile>();

    /// <summary>
    /// This is the vertical spacing between rows. It is also the scroll distance per row in
    /// setUserListPos.
    /// </summary>
    public float userOneItemDis = 120;

    /// <summary>
    /// This is added to the rows' total height when sizing the scroll area. With 12 rows the
    /// content length is -65 + 120 * 12 = 1375.
    /// </summary>
    public float baseContentLength = -65;

    public GameObject socialPointResultPop;
    
    float contentYPos;

    // Use this for initialization
    void Awake()
    {
        myTransform = transform;

        slotManager = FindObjectOfType<PandaSlotManager>();

        objManager = FindObjectOfType<PandaSlotObjManager>();
        picDownloader = GetComponent<UserPicDownLoader>();
    }

    void initUserProfiles()
    {
        // Builds a fixed 12 rows. Row i sits at y = -120 * i and shows rank i + 1. A matching
        // empty record is made for seat i.
        for (int i = 0; i < 12; i++)
        {
            Transform tProfile = GameObject.Instantiate(userTranPre) as Transform;
            tProfile.parent = contentObj;
            tProfile.localScale = Vector3.one;
            tProfile.localPosition = new Vector3(0, -userOneItemDis * i, 0);
            // The content length is set again on each pass, so after the loop it covers all 12
            // rows.
            userScroll.ContentLength = baseContentLength + userOneItemDis * (i + 1);

            userProfiles.Add(tProfile.GetComponent<PandaSlotUserProfile>());
            tProfile.GetComponent<PandaSlotUserProfile>().rankNum = (i + 1);

            PandaSlotUserData tdata = new PandaSlotUserData();
            tdata.seatNo = (sbyte)(i);
            // The seat starts empty, so it sorts below any real score.
            tdata.userSocialPoint = -1;
            userDatas.Add(tdata);
        }
    }

    void Start()
    {
        // The popup is loaded here rather than in Awake because objManager, found in Awake, must
        // already be set for its blocker and camera parent.
        GameObject PopAni = AndroidManager.Instance.bundleManager.Load("slotgamepopup/socialResult");
        PopAni.GetComponent<N_NGUIBlocker>().blockObj = objManager.nguiBlockObj;
        PopAni.transform.parent = objManager.popCameraTran;
        PopAni.transform.localPosition = Vector3.forward * 90;

        socialPointResultPop = PopAni;

        initUserProfiles();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// p_n64UserPoint is indexed by seat number and must have at least as many entries as
    /// userDatas, which is 12. Empty seats are forced to -1 whatever the array holds.
    /// </summary>
    public void setUsersSoclaiPoint(long[] p_n64UserPoint)
    {
        for (int i = 0; i < userDatas.Count; i++)
        {
            // The sbyte cast selects the seat-number overload. An int argument would call
            // getUserData(int), which looks up by user number.
            PandaSlotUserData tData = getUserData((sbyte)i);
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
    /// Entry i of p_userInfo goes to seat i. The list is refreshed once at the end instead of once
    /// per seat.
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
    /// Finds a record by seat number. The getUserData(int) overload further down finds one by user
    /// number, so the argument type picks the key.
    /// </summary>
    public PandaSlotUserData getUserData(sbyte p_seatNo)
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
    /// Only seat state 0 is handled here. It empties the seat. Other states leave the data
    /// unchanged.
    /// </summary>
    public void setSeatState(MPSC_SEAT_INFO pck)
    {
        if (pck.dwSeatState == 0)
        {
            int m_iDataIdx = getUserDataIndex(pck.cSeat);
            if (m_iDataIdx < 0)
            {
                return;
            }

            userDatas[m_iDataIdx].userNo = 0;
            userDatas[m_iDataIdx].userSocialPoint = -1;
            refreshProfiles();
        }
    }

    /// <summary>
    /// p_seat must be an existing seat number (0 to 11), because the result of getUserData is used
    /// without a check.
    /// </summary>
    public void addUserInfo(sbyte p_seat, SL_SeatData p_userInfo, bool isRefresh)
    {
        PandaSlotUserData tData = getUserData(p_seat);

        tData.gameRank = p_userInfo.wUserRank;
        tData.name = p_userInfo.osNickName;
        tData.userAccount = p_userInfo.n64InplayMoney;
        tData.userNo = p_userInfo.nUserNo;
        tData.userSocialPoint = p_userInfo.n64UserPoint;

        // Records which seat belongs to the local user. refreshProfiles tests this value.
        if (tData.userNo == GlobalData.g_iMyUserNo)
        {
            GlobalData.g_bMySeat = p_seat;
        }

        if (tData.userNo == 0)
        {
            tData.userSocialPoint = -1;
        }
        // The picture arrives later through setUserPicTexture. That callback looks up by user
        // number, so it still finds the right record and row after a re-sort.
        picDownloader.downLoadTextureWithUserID(p_userInfo.nUserNo, p_userInfo.szUserID, setUserPicTexture);

        if (isRefresh)
        {
            refreshProfiles();
        }
    }

    /// <summary>
    /// This overload does not copy a social point from MS_SeatData. An occupied seat keeps its
    /// previous point, and only an empty seat is reset to -1.
    /// </summary>
    public void addUserInfo(sbyte p_seat, MS_SeatData p_userInfo, bool isRefresh)
    {
        PandaSlotUserData tData = getUserData(p_seat);

        tData.gameRank = p_userInfo.wUserRank;
        tData.name = p_userInfo.osNickName;
        tData.userAccount = p_userInfo.n64InplayMoney;
        tData.userNo = p_userInfo.nUserNo;

        if (tData.userNo == GlobalData.g_iMyUserNo)
        {
            GlobalData.g_bMySeat = p_seat;
        }

        if (tData.userNo == 0)
        {
            tData.userSocialPoint = -1;
        }

        picDownloader.downLoadTextureWithUserID(p_userInfo.nUserNo, p_userInfo.szUserID, setUserPicTexture);

        if (isRefresh)
        {
            refreshProfiles();
        }
    }

    /// <summary>
    /// The local user's row position is taken before and after sorting. If it changed, the list
    /// scrolls to the new row, but only when the local user has a seat above 0 and the scroll area
    /// is not being pressed.
    /// </summary>
    public void refreshProfiles()
    {
        PandaSlotUserProfile MyProfile = getUserProfile(GlobalData.g_iMyUserNo);
        int tPreIdx = 0;
        if (GlobalData.g_bMySeat > 0)
        {
            // The int argument selects the user-number overload. That overload returns 0 rather
            // than -1 when the user is absent.
            tPreIdx = getUserDataIndex(GlobalData.g_iMyUserNo);
        }

        sortUserData();


        for (int i = 0; i < userProfiles.Count; i++)
        {
            // The pairing assumes both lists have the same length (12 each from initUserProfiles).
            userProfiles[i].setUserData(userDatas[i]);
        }

        int tPostIdx = getUserDataIndex(GlobalData.g_iMyUserNo);

        if (GlobalData.g_bMySeat > 0 && !userScroll.backgroundUIItem.IsPressed && tPreIdx != tPostIdx)
        {
            setUserListPos(tPostIdx);
        }
    }

    IEnumerator userListMoveTest()
    {
        for (int i = 0; i < 5; i++)
        {
            yield return new WaitForSeconds(1);
            setUserListPos((i + 1) * 2);
        }
    }

    /// <summary>
    /// The target is one row above the given index, so the row before it stays visible. For
    /// example, index 5 becomes 4 and scrolls to 4 * 120 = 480, while index 0 stays at 0.
    /// </summary>
    public void setUserListPos(int p_index)
    {
        if (p_index >= 1)
        {
            p_index -= 1;
        }

        slotListScrollAdd.slotListMoveTo(p_index * userOneItemDis);
    }

    /// <summary>
    /// Sorts by social point, highest first. Ties are broken by name in descending order. Empty
    /// seats hold -1, so they fall to the bottom.
    /// </summary>
    public void sortUserData()
    {
        userDatas.Sort(
            delegate (PandaSlotUserData x, PandaSlotUserData y)
            {
                if (y.userSocialPoint == x.userSocialPoint)
                {
                    return y.name.CompareTo(x.name);
                }
                else
                {
                    return y.userSocialPoint.CompareTo(x.userSocialPoint);
                }
            });
    }

    /// <summary>
    /// Called back by the picture downloader. The texture is stored on the record so changeProfile
    /// can reapply it when rows are reassigned after sorting, and it is also set on any row that
    /// currently shows this user.
    /// </summary>
    public void setUserPicTexture(Texture2D p_texture, int p_userNo)
    {
        PandaSlotUserData tData = getUserData(p_userNo);
        if (tData != null)
        {
            tData.userPicTexture = p_texture;
        }

        PandaSlotUserProfile tProfile = getUserProfile(p_userNo);
        if (tProfile != null)
        {
            tProfile.setPicTexture(p_texture);
        }
    }

    public PandaSlotUserProfile getUserProfile(int p_userNo)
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

    public PandaSlotUserData getUserData(int p_userNo)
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
    /// Returns 0 when the user is not found, so callers cannot tell "not found" from "first row".
    /// </summary>
    public int getUserDataIndex(int p_userNo)
    {
        for (int i = 0; i < userDatas.Count; i++)
        {
            if (userDatas[i].userNo == p_userNo)
            {
                return i;
            }
        }

        //최소3명인 조건이 있기 때문에 오류체크를 보류한다.
        return 0;
    }

    /// <summary>
    /// The sbyte seat selects the seat-number lookup. That seat's user number is then used to find
    /// its row.
    /// </summary>
    public void showEmoticon(sbyte p_seat, string p_emoticonName)
    {
        PandaSlotUserProfile tprofile = getUserProfile(getUserData(p_seat).userNo);

        Transform ParentBuff = tprofile.transform.parent;
        // Detaching the row makes its localPosition a world position. The emoticon is shown only
        // when that y lies between -305 and 50 and this manager has no horizontal offset. The row
        // is always re-parented afterwards.
        tprofile.transform.parent = null;

        Debug.Log("myTransform.localPosition.y " + myTransform.localPosition.y);

        if (tprofile.transform.localPosition.y > 50 || tprofile.transform.localPosition.y < -305 || Mathf.Abs(transform.localPosition.x) > 0)
        {
            tprofile.transform.parent = ParentBuff;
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

        tprofile.transform.parent = ParentBuff;
    }



    /// <summary>
    /// Reads 12 result board entries. Only entries with a user number above 0 reach the popup list.
    /// </summary>
    public void showSocialResult(MPSC_SL81_POINT_PAYMENT resultData)
    {
        socialPointResultPop.SetActive(true);

        AudioManager.Instance.SetSound(68);

        N_SocialResultListType tList = socialPointResultPop.GetComponent<N_SocialResultListType>();
        tList.setCallBackObj(slotManager.gameObject);

        List<N_SocialResultUserData> userdatas = new List<N_SocialResultUserData>();

        for (sbyte i = 0; i < 12; i++)
        {
            if (resultData.rSResultBoard[i].nUserNo > 0)
            {
                if(GlobalData.g_iMyUserNo == resultData.rSResultBoard[i].nUserNo)
                {
                    // The local user's reward is added to the in-play total right away, and the
                    // top menu money display is refreshed.
                    GlobalData.userTotalPlayingAccount += resultData.rSResultBoard[i].n64Reward;
                    GlobalData.updateTopMenuMoney();
                }
                
                N_SocialResultUserData tResult = new N_SocialResultUserData();
                tResult.userName = resultData.rSResultBoard[i].osNickName;
                tResult.point = resultData.rSResultBoard[i].n64SocialPoint;
                tResult.prize = resultData.rSResultBoard[i].n64Reward;
                tResult.userNo = resultData.rSResultBoard[i].nUserNo;

                // A user with no row gets a null picture in the result list.
                PandaSlotUserProfile tProfile = getUserProfile(tResult.userNo);
                if (tProfile != null)
                {
                    //원형으로 그리기 object object오류 때문에 쉐이더를 새로 정보를 통해 그린다.
                    tResult.userPic = tProfile.userPic.material;
                }
                else
                {
                    tResult.userPic = null;
                }
                userdatas.Add(tResult);
            }
        }

        tList.initList(userdatas);
    }

    public void inviteButtonClick()
    {
	    // Guests are sent to the guest prompt instead of the invitation popup.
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
    /// While running, this samples the content's y position every 0.2 s.
    /// </summary>
    IEnumerator contentObjPosChecker()
    {
        while(true)
        {
            contentYPos = contentObj.localPosition.y;
            yield return new WaitForSeconds(0.2f);
        }
         
    }
}
