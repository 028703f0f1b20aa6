/*
 * Keeps six seat records and the six PirateUserProfile panels, found as children "user0" to
 * "user5" in Start. Server data fills records by seat through addUserInfo, addUsersInfo,
 * setUsersSoclaiPoint and setSeatState. refreshProfiles then ranks the records by social point and
 * pushes record i into panel i. Downloaded pictures come back through setUserPicTexture, matched
 * by user number. showSocialResult fills the result popup from a payment packet and adds the local
 * user's reward to GlobalData. Lookups made before Start find an empty list.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 슬롯머신 json data에 담김 유저 데이터 형태
/// </summary>
public class PirateUserData
{
	/// <summary>
	/// Key for getUserData(sbyte); initUserProfiles sets it to 0..5 and nothing here changes it.
	/// </summary>
	public sbyte seatNo;
	/// <summary>
	/// 0 means an empty seat throughout this class and PirateUserProfile.
	/// </summary>
	public int userNo;
	public Texture2D userPicTexture;
	public string userUrl;
	public string name = string.Empty;
	public long userAccount;
	/// <summary>
	/// -1 marks an empty seat, so it sorts below any real point total.
	/// </summary>
	public long userSocialPoint;
	/// <summary>
	/// A 1-based place that sortUserData assigns.
	/// </summary>
	public int rank = 0;
	public int gameRank;
}
public class PirateUserManager : MonoBehaviour {

	Transform myTransform;

	PirateManager pirateManager;
	PirateObjManager objManager;

	public List<PirateUserData> userDatas = new List<PirateUserData>(); 

	public List<PirateUserProfile> userProfiles = new List<PirateUserProfile>(); 

	UserPicDownLoader picDownloader;
	public bool isAttack = false;
	public GameObject[] finalSprObjs;
	public tk2dSprite socialBoardTitleSpr;
	public GameObject socialPointResultPop;

	void Awake () {
		myTransform = transform;
		pirateManager = FindObjectOfType<PirateManager>();
		objManager =  FindObjectOfType<PirateObjManager>();
		picDownloader = GetComponent<UserPicDownLoader>();
	}
	
	void initUserProfiles () {
		// The six seats are fixed here and must match the six rows read in showSocialResult and
		// finalSprObjs.
		for (int i = 0; i < 6; i++) {
			userProfiles.Add(myTransform.Find("user" + i).GetComponent<PirateUserProfile>());
			PirateUserData t_pud = new PirateUserData();
			t_pud.seatNo = (sbyte)i;
			t_pud.userSocialPoint = -1;
			userDatas.Add(t_pud);
		}
	}
	// Use this for initialization
	void Start () {
		initUserProfiles();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	//json 데이터로 받은 멤버 point 정보를 밴드들에 뿌린다.
	//애니메이션 처리시 true를 리턴
	public bool setUsersSoclaiPoint(long[] p_n64UserPoint, byte p_init = 0, bool p_isSkip = false){
		// The array is read by list position, and only for occupied seats, so it needs an entry at
		// every occupied seat's index.
		for (int i = 0; i < userDatas.Count; i++) {

			PirateUserData udata = getUserData((sbyte)i);
			if(udata.userNo == 0){
				udata.userSocialPoint = -1;
			}else{
				udata.userSocialPoint = p_n64UserPoint[i];
			} 
		}
		// Returns true only when some panel started a gain animation and p_init is 0; p_isSkip
		// lets panels skip the bullet.
		if(refreshProfiles(p_isSkip) && p_init==0 ) return true;
		return false;
	}
	//게임 진입시 유저 기본 정보를 받는다.
	public void addUsersInfo(SL_SeatData[] p_userInfo)
	{	
		// The array index becomes the seat number, and the panels are refreshed once at the end
		// rather than once per seat.
		for (int i = 0; i < p_userInfo.Length; i++)
		{
			addUserInfo((sbyte)i, p_userInfo[i], false);
		}
		refreshProfiles();
	}
	/// <summary>
	/// Because the argument is sbyte, this overload matches by seat; an int argument picks the
	/// user-number overload below.
	/// </summary>
	public PirateUserData getUserData(sbyte p_seatNo){
		
		for (int i = 0; i < userDatas.Count; i++){
			if(userDatas[i].seatNo == p_seatNo){
				return userDatas[i];
			}
		}

		return null;	
	}
	public int getUserDataIndex(sbyte p_seatNo){
		
		for (int i = 0; i < userDatas.Count; i++){
			if(userDatas[i].seatNo == p_seatNo){
				return i;
			}
		}
		return -1;
	}
	//좌석 정보 변경 밴드
	public void setSeatState(MPSC_SEAT_INFO pck)
	{
		//좌석 없앰 
		if (pck.dwSeatState == FPDefine.MD_ST_NONE)
		{
			// Only the MD_ST_NONE state is handled; any other seat state changes nothing.
			int t_index = getUserDataIndex(pck.cSeat);
			if(t_index < 0) return;
			userDatas[t_index].userNo = 0;
			userDatas[t_index].userSocialPoint = -1;
			refreshProfiles();
		}
	}
	//seat에 알유저 정보
	public void addUserInfo(sbyte p_seat, MS_SL66_SEAT_DATA p_userInfo, bool isRefresh)
	{
		// The seat must be one created in initUserProfiles, 0 to 5.
		PirateUserData t_pud = getUserData(p_seat);
		t_pud.gameRank = p_userInfo.wUserRank;
		t_pud.name = p_userInfo.osNickName;
		t_pud.userAccount = p_userInfo.n64InplayMoney;
		t_pud.userNo = p_userInfo.nUserNo;
		t_pud.userSocialPoint = p_userInfo.n64UserPoint;
		// Records which seat belongs to the local player.
		if(t_pud.userNo == GlobalData.g_iMyUserNo){
			GlobalData.g_bMySeat = p_seat;
		}
		if(t_pud.userNo == 0){
			t_pud.userSocialPoint = -1;
		}
		// The picture arrives later through setUserPicTexture, which finds the record by user
		// number.
		picDownloader.downLoadTextureWithUserID(p_userInfo.nUserNo, p_userInfo.szUserID, setUserPicTexture);
		if(isRefresh)
			refreshProfiles();
	}
	/// <summary>
	/// Unlike the other overload, this one keeps the current social point, except that it sets -1
	/// for an empty seat.
	/// </summary>
	public void addUserInfo(sbyte p_seat, MS_SeatData p_userInfo, bool isRefresh)
	{
		PirateUserData t_pud = getUserData(p_seat);
		t_pud.gameRank = p_userInfo.wUserRank;
		t_pud.name = p_userInfo.osNickName;
		t_pud.userAccount = p_userInfo.n64InplayMoney;
		t_pud.userNo = p_userInfo.nUserNo;
		if(t_pud.userNo == GlobalData.g_iMyUserNo){
			GlobalData.g_bMySeat = p_seat;
		}
		if(t_pud.userNo == 0){
			t_pud.userSocialPoint = -1;
		}
		picDownloader.downLoadTextureWithUserID(p_userInfo.nUserNo, p_userInfo.szUserID, setUserPicTexture);
		if(isRefresh)
			refreshProfiles();
	}
	//유저 정보를 변경하고 새로고침하는 함수
	public bool refreshProfiles(bool p_isSkip = false)
	{
		bool isAni = false;
		// sortUserData sorts a copy and only writes rank, so userDatas keeps seat order and panel
		// i always shows seat i.
		sortUserData();

		for (int i = 0; i < userProfiles.Count; i++) {
			// Every panel is updated, with no early stop, and the result is true if any panel
			// animated.
			if(userProfiles[i].setUserData(userDatas[i], p_isSkip)) isAni = true;
		}
		return isAni;
	}
	public void sortUserData(){
		List<PirateUserData> t_sortedList = new List<PirateUserData>();
		for (int i = 0; i < userDatas.Count; i++) {
			t_sortedList.Add(userDatas[i]);
		}
		// The order is by points from high to low, with ties broken by name in descending order;
		// points 500, 300 and -1 give ranks 1, 2 and 3, and a tie between "Ann" and "Bob" puts Bob
		// first.
		t_sortedList.Sort(delegate (PirateUserData x, PirateUserData y) { if(y.userSocialPoint == x.userSocialPoint){
				return y.name.CompareTo(x.name);
			} return y.userSocialPoint.CompareTo(x.userSocialPoint); });
		//순위 대입
		for (int i = 0; i < t_sortedList.Count; i++) {
			t_sortedList[i].rank = i+1;
		}
	}
	public void setUserPicTexture(Texture2D p_texture, int p_userNo){
		// The int argument selects the user-number lookup, and both the stored record and the
		// on-screen panel get the texture.
		PirateUserData pfile = getUserData(p_userNo);
		if(pfile != null) pfile.userPicTexture = p_texture;
		PirateUserProfile prof = getUserProfile(p_userNo);
		//질의된 유저 프로 필에 텍스쳐가 들어왔으면...
		if(prof != null) prof.setPicTexture(p_texture);
	}
	public PirateUserProfile getUserProfile(int p_userNo){
		for (int i = 0; i < userProfiles.Count; i++) {
			if(userProfiles[i].userNo == p_userNo)
				return userProfiles[i];
		}
		return null;
	}
	public PirateUserData getUserData(int p_userNo){
		for (int i = 0; i < userDatas.Count; i++) {
			if(userDatas[i].userNo == p_userNo)
				return userDatas[i];
		}
		return null;
	}
	public void showEmoticon(sbyte p_seat, string p_emoticonName){
		//현재 밴드의 위치 정보를 파악
		
		PirateUserProfile t_userProfile = getUserProfile(getUserData(p_seat).userNo);
		//중앙 이모티콘 일 경우 해당 유저만 보임
		if(t_userProfile != null && Mathf.Abs(t_userProfile.transform.parent.localPosition.y) > 5f) return;

		if(t_userProfile != null){
			t_userProfile.SetEmoticon(GameManager.Instance.GetEmoticonAnimationName(p_emoticonName));
		}
		else Debug.Log("tprofile is null !!!!");
	}
	public void showSocialResult(MPSC_SL66_POINT_PAYMENT resultData){
		//자동 스핀 해제
		objManager.autoSpinList.SetActive(false);

		socialPointResultPop.SetActive(true);

		AudioManager.Instance.SetSound(68);
		N_SocialResultManager resultManager = socialPointResultPop.GetComponent<N_SocialResultManager>();
		// Boss type 3 uses the jackpot title and every other boss type uses the boss-result title.
		if(objManager.bossType == 3){
			socialBoardTitleSpr.spriteId = socialBoardTitleSpr.GetSpriteIdByName("pirate_text_jackpotresult");
		}
		else{
			socialBoardTitleSpr.spriteId = socialBoardTitleSpr.GetSpriteIdByName("pirate_text_bossresult");
		}


		resultManager.setCallBackObj(pirateManager.gameObject);
		// Reads six result rows, and row i drives finalSprObjs[i] and result slot i.
		for (sbyte i = 0; i < 6; i++)
		{	
			Debug.Log("lastAttack " + resultData.rSResultBoard[i].bLastAttack);
			// Only the local user's reward is added to the client-side total, and the top menu is
			// then updated.
			if(GlobalData.g_iMyUserNo == resultData.rSResultBoard[i].nUserNo){
				GlobalData.userTotalPlayingAccount += resultData.rSResultBoard[i].n64Reward;
				GlobalData.updateTopMenuMoney();
			}

			N_SocialResultUserData t_userData = new N_SocialResultUserData();
			
			t_userData.userName = resultData.rSResultBoard[i].osNickName;
			t_userData.point = resultData.rSResultBoard[i].n64SocialPoint;
			t_userData.prize = resultData.rSResultBoard[i].n64Reward;
			t_userData.userNo = resultData.rSResultBoard[i].nUserNo;
			if(resultData.rSResultBoard[i].bLastAttack > 0){
				finalSprObjs[i].SetActive(true);
			}
			else{
				finalSprObjs[i].SetActive(false);
			}
			PirateUserProfile t_profile = getUserProfile(t_userData.userNo);
			if(t_profile != null){
				// The picture is borrowed from the panel on screen, and it is null when that user
				// has no panel here.
				t_userData.userPic = t_profile.userPic.material;
			}
			else{
				t_userData.userPic = null;
			}
			resultManager.setSocialResult(i, t_userData);
		}
	}

	public void inviteButtonClick()
	{
		// Guests are routed to GeustPeristalsis and all other users get the invitation popup.
		if(LobbyManager.Instance.bGuest){
			ButtonManager.Instance.GeustPeristalsis(null);
		}
		else{
			CPopupManager.Instance.ShowGameInvitation();
		}
	}
}
