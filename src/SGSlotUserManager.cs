/*
 * Keeps the twelve-seat slot table's player list. Start builds twelve profile rows and twelve seat
 * records, and seat packets fill the records. After each change the records are sorted by social
 * point and record i is handed to row i, so the rows show a live ranking. Seat packets are looked
 * up by seatNo, while pictures and profiles are looked up by userNo, because sorting reorders
 * userDatas and list index no longer equals seat. A userSocialPoint of -1 marks an empty seat and
 * keeps it at the bottom. It also scrolls to the local player's row, shows emoticons on visible
 * rows and fills the social point result popup.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SGSlotUserManager : MonoBehaviour {
    /* Value*/
    private Transform myTransform;

    private SGSlotManager slotManager;

    private UserPicDownLoader picDownloader;

    public tk2dUIScrollableArea userScroll;
    public Transform contentObj;
    public Transform userTranPre;
    public SGSlotObjManager objManager;
    public N_TkScrollAdd slotListScrollAdd;

    public GameObject socialPointResultPop;

    
    /// <summary>
    /// Sampled every 0.2 seconds by contentObjPosChecker.
    /// </summary>
    private float contentYPos;

    /// <summary>
    /// Seat records whose order changes on every sort, so a list index is a rank position, not a
    /// seat.
    /// </summary>
    public List<SGSlotUserData> userDatas = new List<SGSlotUserData>();
    /// <summary>
    /// Row views in screen order, row i at y = -userOneItemDis * i; this list is never reordered.
    /// </summary>
    public List<SGSlotUserProfile> userProfiles = new List<SGSlotUserProfile>();

    public float userOneItemDis = 120;

    /// <summary>
    /// Added to the rows' total height to get the scroll length; with 12 rows: -65 + 120 * 12 =
    /// 1375.
    /// </summary>
    public float baseContentLength = -65;

    /* Function */
    void Awake()
    {
        myTransform = transform;
        // FindObjectOfType returns the first match, so a second manager of either type in the
        // scene would be ignored.
        slotManager = FindObjectOfType(typeof(SGSlotManager)) as SGSlotManager;
        objManager = FindObjectOfType(typeof(SGSlotObjManager)) as SGSlotObjManager;

        picDownloader = GetComponent<UserPicDownLoader>();
    }
   
    /// <summary>
    /// Creates 12 rows and 12 empty seat records with seats 0 to 11. Row i sits at y = -120 * i
    /// (row 3 at -360) and shows rankNum i + 1 as its label. userSocialPoint -1 marks each seat as
    /// empty.
    /// </summary>
    void initUserProfiles()
    {
        for (int i = 0; i < 12; i++)
        {
            Transform CempPro = Instantiate(userTranPre) as Transform;
            CempPro.parent = contentObj;
            CempPro.localScale = Vector3.one;
            CempPro.localPosition = Vector3.down * userOneItemDis * i;
            // Recomputed on every pass, so after the last row it covers all twelve.
            userScroll.ContentLength = baseContentLength + userOneItemDis * (i + 1);

            userProfiles.Add(CempPro.GetComponent<SGSlotUserProfile>());
            CempPro.GetComponent<SGSlotUserProfile>().rankNum = i + 1;

            SGSlotUserData data = new SGSlotUserData();
            data.seatNo = (sbyte)i;
            data.userSocialPoint = -1;
            userDatas.Add(data);
        }

        if (!N_Utils.is4x3Resolution())
		{
		}
    }

    void Start()
    {
        // The popup is placed under the popup camera, 90 units forward, and its blocker uses the
        // object manager's blocking object, so Awake must have found objManager first.
        socialPointResultPop = AndroidManager.Instance.bundleManager.Load("slotgamepopup/socialResult");
        socialPointResultPop.GetComponent<N_NGUIBlocker>().blockObj = objManager.nguiBlockObj;
        socialPointResultPop.transform.parent = objManager.popCameraTran;
        socialPointResultPop.transform.localPosition = Vector3.forward * 90;

        // Rows and records are created only here, so a seat packet handled before Start finds no
        // records.
        initUserProfiles();
    }

    void Update()
    {

    }

    /// <summary>
    /// The array is indexed by seat number, and records are found by seat rather than list position
    /// because sorting reorders userDatas. It needs at least as many entries as there are records
    /// (12). Empty seats (userNo 0) stay at -1 so they sort last.
    /// </summary>
    public void setUsersSoclaiPoint(long[] p_n64UserPoint)
    {
        for (int i = 0; i < userDatas.Count; i++)
        {
            SGSlotUserData data = getUserData((sbyte)i);
            if (data.userNo == 0)
                data.userSocialPoint = -1;
            else
                data.userSocialPoint = p_n64UserPoint[i];
        }

        refreshProfiles();
    }

    /// <summary>
    /// Add all users info with seatNo
    /// </summary>
    /// <param name="p_userInfo"></param>
    public void addUsersInfo(SL_SeatData[] p_userInfo)
    {
        for (int i = 0; i < p_userInfo.Length; i++)
        {            
            addUserInfo((sbyte)i, p_userInfo[i], false);
        }
        refreshProfiles();

    }

    /// <summary>
    /// Linear search by seat; returns null when no record has that seat.
    /// </summary>
    public SGSlotUserData getUserData(sbyte p_seatNo)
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
    /// Returns -1 for an unknown seat, which setSeatState uses to ignore the packet.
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

    /// <summary>
    /// A state of 0 means the seat was vacated: its record is reset to empty (userNo 0, points -1)
    /// and the rows are resorted, which moves it to the bottom.
    /// </summary>
    public void setSeatState(MPSC_SEAT_INFO pck)
    {
        if (pck.dwSeatState == 0)
        {
            int dataIndex = getUserDataIndex(pck.cSeat);
            if (dataIndex < 0)
                return;

            userDatas[dataIndex].userNo = 0;
            userDatas[dataIndex].userSocialPoint = -1;
            refreshProfiles();
        }
        else if ((2 & pck.dwSeatState) > 0)
        {
        }
    }

    /// <summary>
    /// Overwrites the seat's record, social points included, and starts the picture download. The
    /// callback finds the record by userNo, so it still lands correctly after a resort. Pass
    /// isRefresh false when filling many seats and refresh once afterwards.
    /// </summary>
    public void addUserInfo(sbyte p_seat, MS_SL77_SEAT_DATA p_userInfo, bool isRefresh)
    {
        SGSlotUserData userData = getUserData(p_seat);
        userData.gameRank = p_userInfo.wUserRank;
        userData.name = p_userInfo.osNickName;
        userData.userAccount = p_userInfo.n64InplayMoney;
        userData.userNo = p_userInfo.nUserNo;
        userData.userSocialPoint = p_userInfo.n64UserPoint;

        // Remembers the local player's seat in GlobalData, which refreshProfiles checks before
        // scrolling.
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
            refreshProfiles();

    }

    /// <summary>
    /// Same as the other overload, except this packet carries no social points, so the record keeps
    /// its previous value unless the seat is empty.
    /// </summary>
    public void addUserInfo(sbyte p_seat, MS_SeatData p_userInfo, bool isRefresh)
    {
        SGSlotUserData userData = getUserData(p_seat);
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
            refreshProfiles();

    }

    /// <summary>
    /// Notes the local player's list position, sorts, pushes record i into row i, then scrolls to
    /// the player's row. The scroll happens only if that position changed, a seat above 0 is set,
    /// and the list is not being pressed. Example: own record at index 4 before and 2 after, so
    /// setUserListPos(2) runs.
    /// </summary>
    public void refreshProfiles()
    {
        SGSlotUserProfile myProfile = getUserProfile(GlobalData.g_iMyUserNo);

        int orgMyIndex = 0;
        // getUserDataIndex(int) returns 0 when the user is absent, so a missing player reads as
        // index 0.
        if (GlobalData.g_bMySeat > 0)
            orgMyIndex = getUserDataIndex(GlobalData.g_iMyUserNo);

        sortUserData();

        // Rows stay in place and only their contents change, so row 0 always shows the highest
        // score.
        for (int i = 0; i < userProfiles.Count; i++)
        {
            userProfiles[i].setUserData(userDatas[i]);
        }

        int myIndex = getUserDataIndex(GlobalData.g_iMyUserNo);

        if (GlobalData.g_bMySeat > 0 && !userScroll.backgroundUIItem.IsPressed && orgMyIndex != myIndex)
        {
            setUserListPos(myIndex);
        }
    }

    /// <summary>
    /// Steps the list once a second through indices 2, 4, 6, 8 and 10, which setUserListPos turns
    /// into offsets 120, 360, 600, 840 and 1080.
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
    /// An index of at least 1 is lowered by one: index 3 moves the content to 2 * 120 = 240, while
    /// index 0 stays at 0.
    /// </summary>
    public void setUserListPos(int p_index)
    {

        if (p_index >= 1)
            p_index -= 1;

        slotListScrollAdd.slotListMoveTo(p_index * userOneItemDis);
    }

    #region SOCIAL_POINT
    /// <summary>
    /// Sorts by social point in descending order, so empty seats at -1 come last; equal points fall
    /// back to name in descending order. List.Sort is not stable, so the comparator alone decides
    /// the order.
    /// </summary>
    public void sortUserData()
    {
        userDatas.Sort
        (
              delegate(SGSlotUserData x, SGSlotUserData y)
              {
                  if (y.userSocialPoint == x.userSocialPoint)
                  {
                      return y.name.CompareTo(x.name);
                  }
                  else
                      return y.userSocialPoint.CompareTo(x.userSocialPoint);

              }
        );

    }

    /// <summary>
    /// Picture download callback. It matches by userNo, so it reaches the right record and row
    /// wherever they now sit; a null texture makes the row show its default picture.
    /// </summary>
    public void setUserPicTexture(Texture2D p_texture, int p_userNo)
    {
        SGSlotUserData userData = getUserData(p_userNo);
        if (userData != null)
            userData.userPicTexture = p_texture;
        SGSlotUserProfile profile = getUserProfile(p_userNo);
        if (profile != null)
            profile.setPicTexture(p_texture);
    }

    /// <summary>
    /// Returns null when no row currently shows that user.
    /// </summary>
    public SGSlotUserProfile getUserProfile(int p_userNo)
    {
        for (int i = 0; i < userProfiles.Count; i++)
        {
            if (userProfiles[i].userNo == p_userNo)
                return userProfiles[i];
        }
        return null;
    }

    public SGSlotUserData getUserData(int p_userNo)
    {
        for (int i = 0; i < userDatas.Count; i++)
        {
            if (userDatas[i].userNo == p_userNo)
                return userDatas[i];
        }
        return null;
    }

    /// <summary>
    /// Unlike the seat overload, an unknown user gives 0, the top row.
    /// </summary>
    public int getUserDataIndex(int p_userNo)
    {
        for (int i = 0; i < userDatas.Count; i++)
        {
            if (userDatas[i].userNo == p_userNo)
                return i;
        }
        return 0;
    }

    public void showEmoticon(sbyte p_seat, string p_emoticonName)
    {
        // Finds the seat's user, then the row showing that user; an empty or unknown seat ends the
        // call early.
        SGSlotUserData seatData = getUserData(p_seat);
        SGSlotUserProfile profile = seatData != null ? getUserProfile(seatData.userNo) : null;

        if (profile == null)
        {
            Debug.Log("tprofile is null !!!!");
            return;
        }

        // With no parent, localPosition equals world position, so the check below tests where the
        // row is on screen; the parent is restored on both paths.
        Transform p = profile.transform.parent;
        profile.transform.parent = null;

        // Emoticons play only for rows whose world y lies between -94.52 and 192, and only while
        // this manager sits at x 0.
        if (profile.transform.localPosition.y > 192 || profile.transform.localPosition.y < -94.52f || Mathf.Abs(transform.localPosition.x) > 0)
        {
            profile.transform.parent = p;
            return;
        }

        if (profile != null)
            profile.SetEmoticon(GameManager.Instance.GetEmoticonAnimationName(p_emoticonName));
        else
            Debug.Log("tprofile is null !!!!");

        profile.transform.parent = p;


    }

    /// <summary>
    /// Opens the result popup and fills it from the 12-entry result board, skipping entries with no
    /// user. The local player's reward is added to their total money and the top menu is updated.
    /// Each entry reuses its row's current picture material, or null when no row shows that user.
    /// </summary>
    public void showSocialResult(MPSC_SL77_POINT_PAYMENT resultData)
    {
        socialPointResultPop.SetActive(true);

        AudioManager.Instance.SetSound(68);

        N_SocialResultListType result = socialPointResultPop.GetComponent<N_SocialResultListType>();
        // Popup callbacks go to the slot manager's object.
        result.setCallBackObj(slotManager.gameObject);

        List<N_SocialResultUserData> dataList = new List<N_SocialResultUserData>();

        for (sbyte i = 0; i < 12; i++)
        {
            if (resultData.rSResultBoard[i].nUserNo > 0)
            {
                if (GlobalData.g_iMyUserNo == resultData.rSResultBoard[i].nUserNo)
                {
                    GlobalData.userTotalPlayingAccount += resultData.rSResultBoard[i].n64Reward;
                    GlobalData.updateTopMenuMoney();
                }

                N_SocialResultUserData newUserData = new N_SocialResultUserData();
                newUserData.userName = resultData.rSResultBoard[i].osNickName;
                newUserData.point = resultData.rSResultBoard[i].n64SocialPoint;
                newUserData.prize = resultData.rSResultBoard[i].n64Reward;
                newUserData.userNo = resultData.rSResultBoard[i].nUserNo;

                SGSlotUserProfile temP = getUserProfile(newUserData.userNo);
                if (temP != null)
                    newUserData.userPic = temP.userPic.material;
                else
                    newUserData.userPic = null;

                dataList.Add(newUserData);
            }

        }
        

        result.initList(dataList);


    }
    #endregion

    /// <summary>
    /// Target of every row's invite button, wired in SGSlotUserProfile.Start. Guests get the guest
    /// prompt instead of the invitation popup.
    /// </summary>
    public void inviteButtonClick()
    {
        if (LobbyManager.Instance.bGuest)
        {
            ButtonManager.Instance.GeustPeristalsis(null);
            return;
        }

        CPopupManager.Instance.ShowGameInvitation();
    }

    /// <summary>
    /// Copies the content's y into contentYPos every 0.2 seconds for as long as the coroutine runs.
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
