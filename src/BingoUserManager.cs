/*
 * Keeps a fixed board of twelve seat records and twelve profile widgets for a bingo table, and
 * keeps them in ranked order. Server packets change seat records through addUsersInfo,
 * usersEnterInfo, usersLeave, setSeatState and setUsersSoclaiPoint, and most of these then call
 * refreshProfiles. That method sorts the records by social point and hands record i to profile
 * slot i, so slots stay in place while data moves between them. A seat with user number 0 and
 * point -1 counts as empty and sorts after seats with non-negative points. Picture downloads come
 * back through setUserPicTexture, and social payment results fill a separate popup.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class BingoUserManager : MonoBehaviour
{

    private Transform myTransform;
    private BingoManager gameManager;
    private UserPicDownLoader picDownloader;

    public tk2dUIScrollableArea userScroll;
    public Transform contentObj;
    public Transform userTranPre;
    public N_TkScrollAdd slotListScrollAdd;
    public GameObject socialPointResultPop;

    private float contentYPos;

    public List<BingoUserData> userDatas = new List<BingoUserData>();
    public List<BingoUserProfile> userProfiles = new List<BingoUserProfile>();

    public float userOneItemDis = 120;
    public float baseContentLength = -65;

    void Awake()
    {
        myTransform = transform;
        gameManager = FindObjectOfType<BingoManager>();
        picDownloader = GetComponent<UserPicDownLoader>();
    }

    void initUserProfiles()
    {
        // Builds twelve profile widgets side by side, userOneItemDis apart, and grows the scroll
        // content each pass; with the defaults the last pass sets the length to -65 + 120 * 12 =
        // 1375. Each widget gets a seat record whose seat number is its index and whose point of
        // -1 marks it empty. userDatas must be at least as long as userProfiles, since
        // refreshProfiles pairs them by index.
        for (int i = 0; i < 12; i++)
        {
            Transform userTran = Instantiate(userTranPre) as Transform;
            userTran.parent = contentObj;
            userTran.localScale = Vector3.one;
            userTran.localPosition = Vector3.right * userOneItemDis * i;
            userScroll.ContentLength = baseContentLength + userOneItemDis*(i+1);
            userProfiles.Add(userTran.GetComponent<BingoUserProfile>());
            userTran.GetComponent<BingoUserProfile>().rankNum = i+1;
            BingoUserData userData = new BingoUserData();
            userData.seatNo = (sbyte)i;
            userData.userSocialPoint = -1;
            userDatas.Add(userData);

        }

        if (!N_Utils.is4x3Resolution())
        {
        }
    }


    // Use this for initialization
    void Start()
    {
        // The seat records made here must exist before any packet handler runs, because
        // addUserInfo looks seats up by number and does not create them.
        initUserProfiles();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void setUsersSoclaiPoint(MPSC_SOCIAL_CHANGE p_pck)
    {
        // An unknown user number skips the point update, but the board is still re-sorted and
        // redrawn.
        BingoUserData userData = getUserDataWithNo(p_pck.nUserNo);
        if (userData != null)
        {
            userData.userSocialPoint = p_pck.n64SocialPoint;
        }

        refreshProfiles();
    }

    public void addUsersInfo(MS_SOCIALBOARD2[] p_userInfo)
    {

        // Fills seats from 0 upward in array order, then resets the remaining seats up to 11 to
        // empty; the redraw is left to one call at the end instead of one per seat.
        for (int i = 0; i < p_userInfo.Length; i++)
        {
            addUserInfo((sbyte)i, p_userInfo[i], false);
        }

        for (int i = p_userInfo.Length; i < 12; i++)
        {
            addUserInfo((sbyte)i, null, false);
        }

        refreshProfiles();
    }

    public void usersEnterInfo(MS_SOCIALBOARD2 p_userInfo)
    {

        // A user already on the board keeps their seat; otherwise the first record with user
        // number 0 in the current sorted order is reused.
        BingoUserData userData = getUserDataWithNo(p_userInfo.nUserNo);
        if (userData == null)
            userData = getUserDataEmptySeat();

        addUserInfo(userData.seatNo, p_userInfo, false);

        refreshProfiles();
    }

    public void usersLeave(int p_userNo)
    {
        BingoUserData userData = getUserDataWithNo(p_userNo);
        if (userData != null)
        {
            // Zeroing the user number frees the seat for getUserDataEmptySeat, and point -1 sends
            // it to the end of the next sort.
            userData.userNo = 0;
            userData.userSocialPoint = -1;
        }
        refreshProfiles();
    }

    public void resetAllSocialPoint()
    {
        // Profiles showing a user set their displayed points to zero; empty slots are left as they
        // are.
        for (int i = 0; i < userProfiles.Count; i++)
        {
            userProfiles[i].resetSocialPoint();
        }
    }

    public BingoUserData getUserDataWithNo(int p_userNo)
    {
        for (int i = 0; i < userDatas.Count; i++)
        {
            if (userDatas[i].userNo == p_userNo) return userDatas[i];
        }

        return null;
    }

    public BingoUserData getUserDataEmptySeat()
    {
        for (int i = 0; i < userDatas.Count; i++)
        {
            if (userDatas[i].userNo == 0) return userDatas[i];
        }

        return null;
    }

    /// <summary>
    /// Seats are found by number because sorting reorders userDatas, so a seat's list index changes
    /// on every refresh.
    /// </summary>
    public BingoUserData getUserData(sbyte p_seatNo)
    {
        for (int i = 0; i < userDatas.Count; i++)
        {
            if (userDatas[i].seatNo == p_seatNo) return userDatas[i];
        }

        return null;
    }

    /// <summary>
    /// Returns -1 when no record has the seat, whereas getUserDataIndex(int) returns 0 instead.
    /// </summary>
    public int getUserDataIndex(sbyte p_seatNo)
    {
        for (int i = 0; i < userDatas.Count; i++)
        {
            if (userDatas[i].seatNo == p_seatNo) return i;
        }

        return -1;
    }

    public void setSeatState(MPSC_SEAT_INFO pck)
    {
        // State 0 empties the seat's record; the index check makes an unknown seat number a no-op.
        if (pck.dwSeatState == 0)
        {
            int index = getUserDataIndex(pck.cSeat);
            if (index < 0) return;

            userDatas[index].userNo = 0;
            userDatas[index].userSocialPoint = -1;
            refreshProfiles();
        }
        else if ((pck.dwSeatState & 0x00000002) > 0)
        {
        }
    }


    public void addUserInfo(sbyte p_seat, MS_SOCIALBOARD2 p_userInfo, bool isRefresh)
    {

        // A null entry is replaced by a newly built record, so unused seats go through the same
        // steps as real users.
        if (p_userInfo == null) p_userInfo = new MS_SOCIALBOARD2();

        // The sbyte overload matches by seat number, and the seat must already exist from
        // initUserProfiles.
        BingoUserData userData = getUserData(p_seat);

        userData.gameRank = p_userInfo.wUserRank;
        if (string.IsNullOrEmpty(p_userInfo.osNickName))
            p_userInfo.osNickName = String.Empty;

        userData.name = p_userInfo.osNickName;
        userData.userSocialPoint = p_userInfo.n64SocialPoint;
        userData.userNo = p_userInfo.nUserNo;
        // Records which seat belongs to the local user; refreshProfiles uses it to decide whether
        // to scroll.
        if (userData.userNo == GlobalData.g_iMyUserNo)
        {
            GlobalData.g_bMySeat = p_seat;
        }
        if (userData.userNo == 0)
        {
            userData.userSocialPoint = -1;
        }
        // Runs for empty seats too; the callback finds its owner by user number, so the picture
        // lands in the right slot even after later sorts.
        picDownloader.downLoadTextureWithUserID(p_userInfo.nUserNo, p_userInfo.szUserID, setUserPicTexture);

        // The callers in this file pass false and redraw once after all their changes.
        if (isRefresh)
            refreshProfiles();
    }

    public void refreshProfiles()
    {
        // Sorting changes which record each slot shows, so the local user's list index is read
        // before and after it; the list scrolls only when that index changed, the local seat
        // number is above 0 and the scroll area is not being pressed.
        BingoUserProfile myProfile = getUserProfile(GlobalData.g_iMyUserNo);
        int listIndex = 0;
        if (GlobalData.g_bMySeat > 0) listIndex = getUserDataIndex(GlobalData.g_iMyUserNo);
        sortUserData();
        for (int i = 0; i < userProfiles.Count; i++)
        {
            // Each profile compares the incoming record's user number with its own to choose
            // between a flip animation and an in-place update.
            userProfiles[i].setUserData(userDatas[i]);
        }

        int newIndex = getUserDataIndex(GlobalData.g_iMyUserNo);

        if (GlobalData.g_bMySeat > 0 && !userScroll.backgroundUIItem.IsPressed && listIndex != newIndex)
        {
            setUserListPos(newIndex);
        }
    }

    IEnumerator userListMoveTest()
    {
        // Steps the list to positions 2, 4, 6, 8 and 10, one second apart.
        for (int i = 0; i < 5; i++)
        {
            yield return new WaitForSeconds(1);
            setUserListPos((i + 1) * 2);
        }
    }

    /// <summary>
    /// 1부터 시작
    /// </summary>
    /// <param name="p_index"></param>
    public void setUserListPos(int p_index)
    {
        // Turns the 1-based position into a 0-based one and leaves 0 as 0; with the default
        // spacing, position 3 moves the list to 2 * 120 = 240.
        if (p_index >= 1) p_index -= 1;
        slotListScrollAdd.slotListMoveTo(p_index * userOneItemDis);
    }

    public void sortUserData()
    {

        // Sorts by social point descending and breaks ties by name descending; for example 30
        // ("Ann"), 30 ("Bob") and -1 come out Bob, Ann, then the empty seat. Names are never null
        // here, because addUserInfo swaps a null nickname for an empty string.
        userDatas.Sort((x, y) =>
        {
            if (y.userSocialPoint == x.userSocialPoint)
            {
                return y.name.CompareTo(x.name);
            }
            return y.userSocialPoint.CompareTo(x.userSocialPoint);
        }
        );
    }

    public void setUserPicTexture(Texture2D p_texture, int p_userNo)
    {
        // The int overload matches by user number; if that user has already left (user number
        // reset to 0), neither a record nor a profile matches and the texture is not stored.
        BingoUserData data = getUserData(p_userNo);
        if (data != null)
        {
            data.userPicTexture = p_texture;
        }

        BingoUserProfile profile = getUserProfile(p_userNo);
        if (profile != null) profile.setPicTexture(p_texture);
    }

    public BingoUserProfile getUserProfile(int p_userNo)
    {
        for (int i = 0; i < userProfiles.Count; i++)
        {
            // Matches the user number each profile last displayed, so it only finds users that
            // refreshProfiles has already drawn.
            if (userProfiles[i].userNo == p_userNo) return userProfiles[i];
        }

        return null;
    }

    public BingoUserData getUserData(int p_userNo)
    {
        for (int i = 0; i < userDatas.Count; i++)
        {
            if (userDatas[i].userNo == p_userNo) return userDatas[i];
        }

        return null;
    }

    public int getUserDataIndex(int p_userNo)
    {
        for (int i = 0; i < userDatas.Count; i++)
        {
            if (userDatas[i].userNo == p_userNo) return i;
        }

        // Returns 0, not -1, when the user is absent, which is the same value as the top slot.
        return 0;
    }

    public void showEmoticon(int p_userno, string p_emoticonName)
    {
        BingoUserProfile tprofile = getUserProfile(p_userno);
        if (tprofile == null)
        {
            Debug.Log("tprofile is null !!!!");
            return;
        }

        // Setting the parent to null keeps the world position, so localPosition then reads in
        // world units; the emoticon appears only when x lies between 220 and 564, and the parent
        // is restored on both paths.
        Transform originParent = tprofile.transform.parent;
        tprofile.transform.parent = null;
        if (tprofile.transform.localPosition.x < 220 || tprofile.transform.localPosition.x > 564)
        {
            tprofile.transform.parent = originParent;
            return;
        }

        tprofile.SetEmoticon(GameManager.Instance.GetEmoticonAnimationName(p_emoticonName));
        tprofile.transform.parent = originParent;
    }

    public void showSocialResult(MPSC_SOCIAL_PAYMENT resultData)
    {

        socialPointResultPop.SetActive(true);
        AudioManager.Instance.SetSound(68);

        N_SocialResultListType tResultList = socialPointResultPop.GetComponent<N_SocialResultListType>();
        tResultList.setCallBackObj(gameManager.gameObject);

        List<N_SocialResultUserData> tDatas = new List<N_SocialResultUserData>();

        // Walks at most twelve board entries and skips missing ones and those with user number 0
        // or below; the local user's reward is added to the running total and the top menu money
        // is refreshed.
        for (sbyte i = 0; i < 12; i++)
        {
            if (resultData.rSResultBoard.Length > i && resultData.rSResultBoard[i].nUserNo > 0)
            {
                if (GlobalData.g_iMyUserNo == resultData.rSResultBoard[i].nUserNo)
                {
                    GlobalData.userTotalPlayingAccount += resultData.rSResultBoard[i].n64Reward;
                    GlobalData.updateTopMenuMoney();
                }

                N_SocialResultUserData tSocialData = new N_SocialResultUserData();
                tSocialData.userName = resultData.rSResultBoard[i].osNickName;

                tSocialData.point = resultData.rSResultBoard[i].n64SocialPoint;
                tSocialData.prize = resultData.rSResultBoard[i].n64Reward;
                tSocialData.userNo = resultData.rSResultBoard[i].nUserNo;

                // The row reuses the picture material now on the user's profile, or none if they
                // are not on the board.
                BingoUserProfile tUserProfile = getUserProfile(tSocialData.userNo);
                if (tUserProfile != null)
                {
                    tSocialData.userPic = tUserProfile.userPic.material;
                }
                else
                {
                    tSocialData.userPic = null;
                }

                tDatas.Add(tSocialData);
            }
        }

        // Uses the same order as sortUserData: points descending, ties by name descending.
        tDatas.Sort((x, y) =>
        {
            if (y.point == x.point)
            {
                return y.userName.CompareTo(x.userName);
            }
            return y.point.CompareTo(x.point);
        }
        );

        tResultList.initList(tDatas);
    }

    public void inviteButtonClick()
    {
        // Each profile's invite button calls this by method name through SendMessage, so renaming
        // it breaks those buttons; guests go to the guest handler instead of the invitation popup.
        if (LobbyManager.Instance.bGuest)
        {
            ButtonManager.Instance.GeustPeristalsis(null);
            return;
        }
        CPopupManager.Instance.ShowGameInvitation();
    }

    IEnumerator contentObjPosChecker()
    {
        // Copies the content's y position into contentYPos every 0.2 seconds until the coroutine
        // is stopped.
        while (true)
        {
            contentYPos = contentObj.localPosition.y;
            yield return new WaitForSeconds(0.2f);
        }
    }
}
