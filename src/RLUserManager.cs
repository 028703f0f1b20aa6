/*
 * Keeps the six seat profiles of a roulette table in step with server data: balances, MVP and hot
 * flags, seat states, ranks and avatar pictures. Start finds the children user0 to user5 and the
 * matching buttons under sitBts, so a list index equals a seat number. Per-seat arrays from
 * packets are read by that same index. Sit buttons switch between sitting and inviting, depending
 * on whether the local player holds a seat.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RLUserManager : MonoBehaviour
{	

	private Transform myTranform;

	private List<RLUserProfile> userProfiles = new List<RLUserProfile>();

	/// <summary>
	/// Holds the same objects as userProfiles, but sortUserData reorders it, so it must not be
	/// indexed by seat.
	/// </summary>
	private List<RLUserProfile> userProfilesForSort = new List<RLUserProfile>();

	private List<tk2dUIItem> sitBts = new List<tk2dUIItem>();

	public bool isSitPacketSended = false;

	public static bool isTutorialActived = false;

	private Transform sitBtsObj;

	public GameObject socialPointResultPop;
	
	private RouletteManager rouletteManager;
	
	public GameObject tutoUserArrowObj;
	public Transform tutoUserArrow;
	
	public GameObject tutoBetArrow;
	
	private Shader photoShader;
	
	void Awake() {
		photoShader = Shader.Find("tk2d/BlendVertexColor");
		rouletteManager = FindObjectOfType<RouletteManager>();
	}
	
	void Start () {
		myTranform = transform;
		for (int i = 0; i < 6; i++)
		{
			RLUserProfile profile = myTranform.Find("user"+i).GetComponent<RLUserProfile>();
			userProfiles.Add(profile);
			userProfilesForSort.Add(profile);
			tk2dUIItem sitBt = myTranform.Find("sitBts").Find("user"+i).GetComponent<tk2dUIItem>();
			sitBts.Add(sitBt);
			sitBt.SendMessageOnClickMethodName = "sitButtonClick";
		}

	}
	
	/// <summary>
	/// Relies on myTranform, which Start assigns, so a call before Start fails. The sitBts child is
	/// looked up once and then cached.
	/// </summary>
	public void activeSitBts(bool p_isActive) {
		if (sitBtsObj == null) {
			sitBtsObj = myTranform.Find("sitBts");
		}
		sitBtsObj.gameObject.SetActive(p_isActive);
	}
	
	/// <summary>
	/// Matches by user number and clears the flag on every other seat. A number that no seat holds
	/// clears all of them.
	/// </summary>
	public void setMvp(int userNo) {
		for (int i = 0 ; i < userProfiles.Count ; i++)
		{
			if (userNo == userProfiles[i].userNo) {
				userProfiles[i].isMvpPlayer = true;
			} else {
				userProfiles[i].isMvpPlayer = false;
			}
			
		}
	}
	
	public void setMvp(sbyte seatindex) {
		for (int i = 0 ; i < userProfiles.Count ; i++)
		{
			if (seatindex == i) {
				userProfiles[i].isMvpPlayer = true;
			} else {
				userProfiles[i].isMvpPlayer = false;
			}

		}
	}
	
	public void setHotPlayer(sbyte seatindex) {
		for (int i = 0 ; i < userProfiles.Count ; i++)
		{
			if (seatindex == i) {
				userProfiles[i].isHotPlayer = true;
			} else {
				userProfiles[i].isHotPlayer = false;
			}
			
		}
	}

	public void setUserProfile(sbyte seatIndex, MS_SeatData p_data) {
		userProfiles[seatIndex].setUserProfile(p_data,sitBts[seatIndex]);
	}
	
	public void setUserAccount(sbyte seatIndex, long p_userAccount) {
		userProfiles[seatIndex].userAccount = p_userAccount;
	}

	/// <summary>
	/// The user must be seated. Otherwise getUserProfile returns null and the subtraction throws.
	/// </summary>
	public void betUserAccount(int p_userNo, long p_betChip) {
		RLUserProfile profile = getUserProfile(p_userNo);
		profile.userAccount -= p_betChip;
	}

	/// <summary>
	/// p_userAccounts is seat-indexed and needs at least six entries. This method overwrites
	/// balances; addUsersAccount adds to them.
	/// </summary>
	public void setUsersAccount(long[] p_userAccounts) {
		for (int i = 0; i < userProfiles.Count; i++) {
			Debug.Log("p_userAccounts  i " + i + " : " + p_userAccounts[i]);
			userProfiles[i].userAccount = p_userAccounts[i];
		}
	}

	public void addUsersAccount(long[] p_userAccounts) {
		for (int i = 0; i < userProfiles.Count; i++) {
			Debug.Log("p_userAccount add  i " + i + " : " + p_userAccounts[i]);
			userProfiles[i].userAccount += p_userAccounts[i];
		}
	}
	
	public RLUserProfile myProfile {
		get {
			return getUserProfile(GlobalData.g_iMyUserNo);
		}
	}
	
	public void hideAllReady() {
		for (int i = 0; i < userProfiles.Count; i++) {
			userProfiles[i].setReady(false);
		}
	}
	
	public void showAllAccountTxt(bool p_isShow) {
		foreach (RLUserProfile profile in userProfiles) {
			profile.showAccountTxt(p_isShow);
		}
	}
	
	public RLUserProfile getSeatData(int p_seatNum) {
		if (p_seatNum < userProfiles.Count && p_seatNum >= 0) {
			return userProfiles[p_seatNum];
		}
		return null;
	}
	
	/// <summary>
	/// A user number of 0 returns null without scanning, so 0 never matches a seat.
	/// </summary>
	public RLUserProfile getUserProfile(int p_userNo) {
		if (p_userNo == 0) return null;
		
		for (int i = 0; i < userProfiles.Count; i++)
		{
			if (userProfiles[i].userNo == p_userNo) {
				return userProfiles[i];
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Sorts by balance, highest first, and breaks ties by GameObject name in descending order.
	/// Only profiles with a positive user number get a rank. For example, user1 with 500, user2 and
	/// user4 with 300 each, and an empty seat give user1 rank 1, user4 rank 2 and user2 rank 3.
	/// </summary>
	public void sortUserData() {
		
		userProfilesForSort.Sort(delegate(RLUserProfile x, RLUserProfile y)
		{
			if (y.userAccount == x.userAccount) {
				return y.name.CompareTo(x.name);
			} else {
				return y.userAccount.CompareTo(x.userAccount);
			}
			
		});
		
		int cnt = 1;
		
		for (int i = 0; i < userProfilesForSort.Count; i++) {
			if (userProfilesForSort[i].userNo > 0) {
				userProfilesForSort[i].setRank(cnt++);
			}
		}
	}
	
	public void onMySeat() {
		rouletteManager.onMySeatDown();
	}
	
	public void setSitAni() {
		// A g_bMySeat of -1 means the local player has no seat. In that case the buttons play the
		// sit animation; otherwise they switch to invite mode and route clicks to
		// inviteButtonClick.
		if (GlobalData.g_bMySeat == -1) {
			
			foreach (tk2dUIItem item in sitBts) {
				tk2dSpriteAnimator ani = item.transform.Find ("sitAni").GetComponent<tk2dSpriteAnimator> ();
				ani.Play ("sitAni");
				item.SendMessageOnClickMethodName = "sitButtonClick";
			}
		} else {
			foreach (tk2dUIItem item in sitBts) {
				tk2dSpriteAnimator ani = item.transform.Find ("sitAni").GetComponent<tk2dSpriteAnimator> ();
				ani.Play ("inviteAni");
				item.SendMessageOnClickMethodName = "inviteButtonClick";
			}
		}
	}
	
	public void setUserWinCount(byte[] winCnt) {
		for (int i = 0; i < userProfiles.Count; i++) {
			userProfiles[i].setWinGage (winCnt [i]);
		}
	}
	
	public void showSocialResult(MS_SOCIAL_RESULTBOARD[] resultData) {
		socialPointResultPop.SetActive(true);
		AudioManager.Instance.SetSound(68);

		N_SocialResultManager resultManager = socialPointResultPop.GetComponent<N_SocialResultManager>();
		
		// Reads exactly six rows, so resultData must have at least six. Only the local player's
		// row adds its reward to the stored total.
		for (int i = 0 ; i < 6 ; i++)
		{
			if (GlobalData.g_iMyUserNo == resultData[i].nUserNo) {
				GlobalData.userTotalPlayingAccount += resultData[i].n64Reward;
				GlobalData.updateTopMenuMoney();
			} 
			N_SocialResultUserData data = new N_SocialResultUserData();
			data.userName = resultData[i].osNickName;
			data.point = resultData[i].n64SocialPoint;
			data.prize = resultData[i].n64Reward;
			data.userNo = resultData[i].nUserNo;
			RLUserProfile profile = getUserProfile(data.userNo);
			if (profile != null) {
				data.userPic = profile.userPic.material;
			} else {
				data.userPic = null;
			}
			resultManager.setSocialResult(i, data);
		}
	}
	
	public void setUserSeatState(MPSC_SEAT_INFO pck) {
		Debug.Log(" setUserSeatState " + pck.dwSeatState + " seat " + pck.cSeat);
		// State 0 clears the seat, and userNo is checked before leaveSit runs. Any other state
		// plays the sit animation only when bit value 2 is set.
		if (pck.dwSeatState == 0) {
			if (userProfiles[pck.cSeat].userNo == GlobalData.g_iMyUserNo) {
				rouletteManager.leaveMySeat();
				setSitAni();
				
			} 
			userProfiles[pck.cSeat].leaveSit();
		} else if ((2u & pck.dwSeatState) > 0) {
			userProfiles[pck.cSeat].playSitAni();
		}
	}

	public void setUserEmoticon(sbyte seatNum, string sprName) {

		userProfiles[seatNum].SetEmoticon(GameManager.Instance.GetEmoticonAnimationName(sprName));
	}
	
	
	public void setUserProfiles(MS_SeatData[] p_data) {
		bool bSeat = false;
		for (int i = 0; i < userProfiles.Count; i++) {
			userProfiles[i].setUserProfile(p_data[i],sitBts[i]);
			if(p_data[i].nUserNo == GlobalData.g_iMyUserNo) {
				bSeat = true;
			}
		}
		// g_bMySeat is set before setSitAni runs, because that method reads it to choose sit mode.
		if(!bSeat){
			GlobalData.g_bMySeat = -1;
			setSitAni();
			activeSitBts(true);
		}
		
	}
	
	public void showUsersGainMoney(long[] gainMoneys) {
		for (int i = 0; i < userProfiles.Count; i++) {
			userProfiles[i].showGainMoney(gainMoneys[i]);
		}
	}
	
	public void clearAchieve()
	{	
		for (int i = 0; i < userProfiles.Count; i++) {
			userProfiles[i].resetAchieve();
		}
	}
	
	public void leaveMySit() {
		rouletteManager.leaveMySeat();
	}
	
	public void addUserTutoArrow()
	{
	}	

	IEnumerator showTutoBetArrowInterval() {
		yield return new WaitForSeconds(2f);

		RLBetTimer betTimer = FindObjectOfType<RLBetTimer>();
		// Polls each frame until the bet timer passes 2. It then shows the arrow for that count
		// capped at 10: a count of 15 shows it for 10 seconds, a count of 7 for 7.
		while (true) {
			if (betTimer.timeCount > 2) {
				break;
			}
			yield return 0;
		}
		float waitTime = betTimer.timeCount;
		
		if (waitTime > 10) {
			waitTime = 10;
		}
		
		tutoBetArrow.SetActive(true);
		yield return new WaitForSeconds(waitTime);
		tutoBetArrow.SetActive(false);
		
	}

	public void loadUserImage(Renderer p_Texture, int p_userNo)
	{	
		StartCoroutine(loadImg(p_Texture,p_userNo));
	}
	

	
	IEnumerator loadImg(Renderer p_Texture, int p_userNo)
	{
		// The texture arrives later in the callback, and the coroutine itself only yields one
		// frame. Unity's overloaded null check treats a destroyed renderer as null.
		AndroidManager.Instance.mgasclient.CasinoLoadAvatar(WWW.EscapeURL(p_userNo.ToString()),
			(MGASClient.RESULT result, string aText, Texture2D aTexture) => {
				if (result == MGASClient.RESULT.SUCCESS)
				{
					if(!TextureBogusExtensions.isBogus(aTexture) && p_Texture != null)
					{
						p_Texture.material = new Material(photoShader);
						p_Texture.material.mainTexture = (Texture)aTexture;
					}
				}
			}
		);
		yield return 0;
	}	
}
