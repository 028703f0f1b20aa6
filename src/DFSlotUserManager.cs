/*
 * Keeps twelve seat records and twelve on-screen rows for a slot table, ranked by social point.
 * Start builds the rows and seeds one record for each seat 0–11. Server packets then fill or clear
 * records by seat and call refreshProfiles, which sorts the records and hands record i to row i.
 * Because sorting reorders the list, seats are found by searching seatNo and users by searching
 * userNo, not by list position. Pictures download asynchronously and are routed back by user
 * number, and a refresh can scroll the list so the local player's row stays in view after its rank
 * changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DFSlotUserManager : MonoBehaviour {

    Transform myTransform;
    DFSlotManager slotManager;
    UserPicDownLoader picDownloader;
    public tk2dUIScrollableArea userScroll;
    public Transform contentObj;
    public Transform userTranPre;

    public N_TkScrollAdd slotListScrollAdd;

    /// <summary>
    /// Seeded with 12 entries by initUserProfiles; after sortUserData the list index is the rank
    /// position, not the seat.
    /// </summary>
    public List<DFSlotUserData> userDatas = new List<DFSlotUserData>();
    /// <summary>
    /// Rows in screen order; after each refresh, row i shows userDatas[i].
    /// </summary>
    public List<DFSlotUserProfile> userProfiles = new List<DFSlotUserProfile>();

    public GameObject socialPointResultPop;

    /// <summary>
    /// Row spacing, which also sets the content-length step and the scroll offset for each row.
    /// </summary>
    public float userOneItemDis = 120;


    /// <summary>
    /// Added to the total row height to give the scroll content length: -65 + 12 * 120 = 1375 with
    /// the defaults.
    /// </summary>
    public float baseContentLength = -65;
    /// <summary>
    /// Latest content y, sampled by contentObjPosChecker.
    /// </summary>
    float contentYPos = 0;


    void Awake() {
        myTransform = transform;
        slotManager = GameObject.FindObjectOfType(typeof(DFSlotManager)) as DFSlotManager;

        // UserPicDownLoader must sit on the same object, because every addUserInfo call uses it.
        picDownloader = GetComponent<UserPicDownLoader>();
    }


    /// <summary>
    /// Builds 12 rows stacked downward and one empty record per seat, growing the content length as
    /// each row is added.
    /// </summary>
    void initUserProfiles() {

        for( int i = 0; i < 12; ++i ) {
            Transform o = GameObject.Instantiate( userTranPre ) as Transform;
            o.parent = contentObj;
            o.localScale = Vector3.one;
            o.localPosition = Vector3.zero+(Vector3.down * userOneItemDis * i);

            userScroll.ContentLength = baseContentLength + (userOneItemDis * (i+1));

            userProfiles.Add( o.GetComponent<DFSlotUserProfile>() );
            // Rank labels are fixed by row position; rows never move, only the data given to them
            // changes.
            o.GetComponent<DFSlotUserProfile>().rankNum = (i+1);

            DFSlotUserData newUserData = new DFSlotUserData();
            newUserData.seatNo = (sbyte)i;
            // -1 marks a seat with no points, which sorts it below every scored seat.
            newUserData.userSocialPoint = -1;
            userDatas.Add( newUserData );
        }

    }

    // Use this for initialization
    void Start () {
        initUserProfiles();
	}
	
	// Update is called once per frame
	void Update () {
	}

    /// <summary>
    /// The array is indexed by seat number, and it needs an entry for each occupied seat; empty
    /// seats are reset to -1 and their entries are not read.
    /// </summary>
    public void setUsersSoclaiPoint( long[] p_n64UserPoint ) {
        for( int i = 0; i < userDatas.Count; ++i ) {
            DFSlotUserData data = getUserData( (sbyte)i );
            if( data.userNo == 0 ) {
                data.userSocialPoint = -1;
                continue;
            }

            data.userSocialPoint = p_n64UserPoint[i];
        }
        refreshProfiles();
    }

    /// <summary>
    /// Array position is taken as the seat number; profiles are refreshed once after all seats are
    /// filled, not once per seat.
    /// </summary>
    public void addUsersInfo( SL_SeatData[] p_userInfo ) {
        for( int i = 0; i < p_userInfo.Length; ++i ) {
            addUserInfo( (sbyte)i, (MS_SeatData)p_userInfo[i], false );
        }
        refreshProfiles();
    }

    public DFSlotUserData getUserData( sbyte p_seatNo ) {
        for( int i = 0; i < userDatas.Count; ++i ) {
            if( userDatas[i].seatNo == p_seatNo ) {
                return userDatas[i];
            }
        }
        return null;
    }

    public int getUserDataIndex( sbyte p_seatNo ) {
        for( int i = 0; i < userDatas.Count; ++i ) {
            if( userDatas[i].seatNo == p_seatNo ) {
                return i;
            }
        }
        return -1;
    }


    /// <summary>
    /// State 0 clears the seat; only bit 0x02 is tested otherwise, and nothing else is handled.
    /// </summary>
    public void setSeatState( MPSC_SEAT_INFO pck ) {
        if( pck.dwSeatState == 0 ) { // 해당좌석 비우기.

            int userDataTableIndex = getUserDataIndex( pck.cSeat );
            if( userDataTableIndex < 0 ) {
                return;
            }
            // Name and picture stay on the record, but userNo 0 makes its row switch to the invite
            // view, and -1 moves it to the end when sorted.
            userDatas[userDataTableIndex].userNo = 0;

            userDatas[userDataTableIndex].userSocialPoint = -1;
            refreshProfiles();
        } else if( (pck.dwSeatState & 0x02) > 0 ) { // '누가 (나도 포함) 자리에 앉았다'
            // 아직은 이 패킷은 처리항목이 없음.
        }
    }

    /// <summary>
    /// The seat must be one of the 12 seeded seat numbers, since the record is used without a null
    /// check.
    /// </summary>
    public void addUserInfo( sbyte p_seat, MS_SL73_SEAT_DATA p_userInfo, bool isRefresh) {
        DFSlotUserData slotUserData = getUserData( p_seat );
        slotUserData.gameRank = p_userInfo.wUserRank;
        slotUserData.name = p_userInfo.osNickName;
        slotUserData.userAccount = p_userInfo.n64InplayMoney;
        slotUserData.userNo = p_userInfo.nUserNo;
        slotUserData.userSocialPoint = p_userInfo.n64UserPoint;

        // Records which seat is the local player's, which refreshProfiles reads to decide on
        // scrolling.
        if( slotUserData.userNo == GlobalData.g_iMyUserNo ) {
            GlobalData.g_bMySeat = p_seat;
        }

        if( slotUserData.userNo == 0 ) {
            slotUserData.userSocialPoint = -1;
        }

        // The picture arrives later and is routed by user number, not seat, so it still finds the
        // record after the list has been re-sorted.
        picDownloader.downLoadTextureWithUserID( p_userInfo.nUserNo, p_userInfo.szUserID, new PicDownloadCallBack( setUserPicTexture ) );

        if( isRefresh ) {
            refreshProfiles();
        }
    }

    /// <summary>
    /// Unlike the other overload, this does not copy a social point, so the record keeps its
    /// previous point or -1.
    /// </summary>
    public void addUserInfo( sbyte p_seat, MS_SeatData p_userInfo, bool isRefresh) {
        DFSlotUserData slotUserData = getUserData( p_seat );
        slotUserData.gameRank = p_userInfo.wUserRank;
        slotUserData.name = p_userInfo.osNickName;
        slotUserData.userAccount = p_userInfo.n64InplayMoney;
        slotUserData.userNo = p_userInfo.nUserNo;

        if( slotUserData.userNo == GlobalData.g_iMyUserNo ) {
            GlobalData.g_bMySeat = p_seat;
        }

        if( slotUserData.userNo == 0 ) {
            slotUserData.userSocialPoint = -1;
        }

        picDownloader.downLoadTextureWithUserID( p_userInfo.nUserNo, p_userInfo.szUserID, new PicDownloadCallBack( setUserPicTexture ) );

        if( isRefresh ) {
            refreshProfiles();
        }
    }

    /// <summary>
    /// The local player's list index is taken before and after sorting; every row is then rebound
    /// to the record at its own index.
    /// </summary>
    public void refreshProfiles() {
        DFSlotUserProfile myProfile = getUserProfile( GlobalData.g_iMyUserNo );
        int orgMyIndex = 0;
        // Seat 0 counts as no seat here, so a player in seat 0 never triggers automatic scrolling.
        if( GlobalData.g_bMySeat > 0 ) {
            orgMyIndex = getUserDataIndex( GlobalData.g_iMyUserNo );
        }

        sortUserData();


        for( int i = 0; i < userProfiles.Count; ++i ) {
            userProfiles[i].setUserData( userDatas[i] );
        }

        int afterMyUserIndex = getUserDataIndex( GlobalData.g_iMyUserNo );

        // Scrolls only when the player's rank position changed and the user is not holding the
        // scroll area, so a drag is not interrupted.
        if( GlobalData.g_bMySeat > 0
            &&  ( userScroll.backgroundUIItem.IsPressed == false )
            &&  ( orgMyIndex != afterMyUserIndex )
            ) {

            setUserListPos( afterMyUserIndex );
        }
    }


    /// <summary>
    /// Steps the list to indices 2, 4, 6, 8 and 10, one second apart.
    /// </summary>
    IEnumerator userListMoveTest() {
        for( int i = 0; i < 5; ++i ) {
            yield return new WaitForSeconds( 1.0f );
            setUserListPos( (i+1) * 2 );
        }
    }

    /// <summary>
    /// Index 0 and 1 both map to offset 0; otherwise one row above the target stays visible, e.g.
    /// index 5 scrolls to 4 * 120 = 480.
    /// </summary>
    public void setUserListPos( int p_index) {

        if( p_index >= 1 ) {  p_index -= 1; }
        slotListScrollAdd.slotListMoveTo( p_index * userOneItemDis);
    }

    /// <summary>
    /// Highest social point first; ties are ordered by name in reverse ordinal order, so "b" comes
    /// before "a". List.Sort is not stable.
    /// </summary>
    public void sortUserData() {
        userDatas.Sort( (x,y) => {
            if( y.userSocialPoint == x.userSocialPoint ) {
                return y.name.CompareTo( x.name );
            } else {
                return y.userSocialPoint.CompareTo( x.userSocialPoint );
            }
        } );
    }

    /// <summary>
    /// Stores the texture on the record so later row rebinds keep it, and applies it to the row now
    /// showing that user, if there is one.
    /// </summary>
    public void setUserPicTexture( Texture2D p_texture, int p_userNo) {

        DFSlotUserData data = getUserData( p_userNo );
        if (data != null)
            data.userPicTexture = p_texture;

        DFSlotUserProfile o = getUserProfile( p_userNo );
        if( o != null) {
            o.setPicTexture( p_texture );
        }
    }

    /// <summary>
    /// Matches a row's current userNo, which only changes when that row's changeProfile runs, so a
    /// row that is mid-flip still reports its previous occupant.
    /// </summary>
    public DFSlotUserProfile getUserProfile( int p_userNo ) {
        for( int i = 0; i < userProfiles.Count; ++i ) {
            if( userProfiles[i].userNo == p_userNo ) {
                return userProfiles[i];
            }
        }
        return null;
    }

    public DFSlotUserData getUserData( int p_userNo ) {
        for( int i = 0; i < userDatas.Count; ++i ) {
            if( userDatas[i].userNo == p_userNo ) {
                return userDatas[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns 0 when nothing matches, so a miss reads the same as the first position.
    /// </summary>
    public int getUserDataIndex( int p_userNo ) {
        for( int i = 0; i < userDatas.Count; ++i ) {
            if( userDatas[i].userNo == p_userNo ) {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// A profile is shown only while its row lies in the visible band.
    /// </summary>
    public void showEmoticon(sbyte p_seat , string p_emoticonName ) {

        DFSlotUserProfile tProfile = getUserProfile( getUserData( p_seat ).userNo );

        Transform orgParent = tProfile.transform.parent;

        // With no parent, localPosition equals the world position, which the bounds below are
        // measured against; the parent is restored on both exits.
        tProfile.transform.parent = null;

        
        // The x test reads the manager's own position, not the row's.
        if( tProfile.transform.localPosition.y > 192f || tProfile.transform.localPosition.y < -94.52f || Mathf.Abs(transform.localPosition.x) > 19f){
            tProfile.transform.parent = orgParent;
            return;
        }
        if( tProfile != null ) {
            tProfile.SetEmoticon( GameManager.Instance.GetEmoticonAnimationName(p_emoticonName) );
        } else {
            Debug.Log("tprofile is null !!!!");
        }
        tProfile.transform.parent = orgParent;

    }





    /// <summary>
    /// Opens the result popup and lists each of the 12 result slots that has a user, with the row's
    /// current picture material when one is found.
    /// </summary>
    public void showSocialResult(MPSC_SL73_POINT_PAYMENT resultData) {

        socialPointResultPop.SetActive(true);
        AudioManager.Instance.SetSound( 68 );
        N_SocialResultListType socialResult =  socialPointResultPop.GetComponent<N_SocialResultListType>();
        socialResult.setCallBackObj(slotManager.gameObject);
        List<N_SocialResultUserData> socialDat = new List<N_SocialResultUserData>();

        for( sbyte i = 0; i < 12; ++i ) {
            if( resultData.rSResultBoard[i].nUserNo > 0 ) {

                // The local player's reward is added straight to their total before the popup is
                // shown.
                if( GlobalData.g_iMyUserNo == resultData.rSResultBoard[i].nUserNo ) {
                    GlobalData.userTotalPlayingAccount += resultData.rSResultBoard[i].n64Reward;
                    GlobalData.updateTopMenuMoney();
                }

                N_SocialResultUserData resultD = new N_SocialResultUserData();
                resultD.userName = resultData.rSResultBoard[i].osNickName;
                resultD.point = resultData.rSResultBoard[i].n64SocialPoint;
                resultD.prize = resultData.rSResultBoard[i].n64Reward;
                resultD.userNo = resultData.rSResultBoard[i].nUserNo;

                DFSlotUserProfile tProfile = getUserProfile( resultD.userNo );
                if( tProfile != null ) {
                    resultD.userPic = tProfile.userPic.material;
                } else {
                    resultD.userPic = null;
                }
                socialDat.Add(resultD);
            }
        }
        socialResult.initList(socialDat);


    }

    /// <summary>
    /// The row's invite button calls this by method name through SendMessage, so renaming it breaks
    /// that link.
    /// </summary>
    public void inviteButtonClick() {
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
    /// Samples the content y every 0.2 s for as long as the coroutine runs.
    /// </summary>
    IEnumerator contentObjPosChecker() {
        while( true ) {
            contentYPos = contentObj.localPosition.y;
            yield return new WaitForSeconds( 0.2f );
        }
    }
}
