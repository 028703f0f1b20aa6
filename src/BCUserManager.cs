/*
 * Manages the twelve seats of a baccarat table. Start collects one BCUserProfile and one sit
 * button per seat from children named "user0" to "user11", and loads the social result popup.
 * After that, server data is forwarded to the profiles, either by seat index or by user number.
 * Methods that take arrays expect them in seat order with at least twelve entries. MVP and
 * hot-player markers are set directly, or after a Spine animation coroutine that calls the setter
 * again with animation off. The sit buttons switch between sitting and inviting depending on
 * GlobalData.g_bMySeat.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BCUserManager : MonoBehaviour 
{
    /// <summary>
    /// Cached in Start, so activeSitBts and the animation coroutines rely on Start having run
    /// first.
    /// </summary>
    Transform myTranform;
	/// <summary>
	/// Filled in Start in the same loop as sitBts, so index i in both lists is seat i.
	/// </summary>
	private List<BCUserProfile> userProfiles = new List<BCUserProfile>();
	private List<tk2dUIItem> sitBts = new List<tk2dUIItem>();
	/// <summary>
	/// Set by BCUserProfile.sitButtonClick and cleared by its sitPackSendInterval callback; while
	/// true, further sit clicks are ignored.
	/// </summary>
	public bool isSitPacketSended = false;
	public BaccaratObjManager objManager;
	private Transform sitBtsObj;
	/// <summary>
	/// Last user number given the MVP marker; the MVP animation plays only when this changes.
	/// </summary>
	private int preMvpUserNo = 0;
	/// <summary>
	/// Last hot-player seat; -1 means none has been set yet.
	/// </summary>
	private sbyte preHotPlayer = -1;
	public Transform mvpPlayAniPre;
	public Transform hotPlayAniPre;
	public GameObject socialPointResultPop;
    private BaccaratManager baccaratManager;

	public GameObject tutoUserArrowObj;
    /// <summary>
    /// Static, so once the tutorial has been shown the flag stays set beyond this component
    /// instance.
    /// </summary>
    public static bool isTutorialActived = false;

    public Transform tutoUserArrow;
    public GameObject tutoBetArrow;

    /// <summary>
    /// Looks up the managers in Awake so they are available by the time Start wires the popup
    /// callback.
    /// </summary>
    void Awake()
    {
        baccaratManager = FindObjectOfType<BaccaratManager>();
        objManager = FindObjectOfType<BaccaratObjManager>();
    }
    void Start()
    {
        myTranform = transform;

        // Twelve seats are hard-coded; every "userN" child and "sitBts/userN" child must exist, or
        // Find returns null and GetComponent throws.
        for (int i = 0; i < 12; i++)
        {
            userProfiles.Add(myTranform.Find("user" + i).GetComponent<BCUserProfile>());

            tk2dUIItem sitBt = myTranform.Find("sitBts").Find("user" + i).GetComponent<tk2dUIItem>();
            sitBts.Add(sitBt);
            // Clicks send this message; setUserProfile later redirects the button's
            // sendMessageTarget to the seat's profile, where sitButtonClick is defined.
            sitBt.SendMessageOnClickMethodName = "sitButtonClick";
        }

        // The popup is loaded from the bundle manager, parented under the popup camera at local z
        // 90, and reports back to BaccaratManager's object.
        socialPointResultPop = AndroidManager.Instance.bundleManager.Load("slotgamepopup/socialResult");
        socialPointResultPop.GetComponent<N_NGUIBlocker>().blockObj = objManager.nguiBlockObj;
        socialPointResultPop.transform.parent = objManager.popCameraTran;
        socialPointResultPop.transform.localPosition = Vector3.forward * 90f;
        socialPointResultPop.GetComponent<N_SocialResultListType>().setCallBackObj(baccaratManager.gameObject);
    }

    /// <summary>
    /// Finds the "sitBts" container on first use and reuses the cached transform after that.
    /// </summary>
    public void activeSitBts(bool p_isActive)
    {
        if (sitBtsObj == null)
        {
            sitBtsObj = myTranform.Find("sitBts");
        }
        sitBtsObj.gameObject.SetActive(p_isActive);
    }

    /// <summary>
    /// Walks all seats; only the seat whose userNo matches is handled, and every other seat is
    /// cleared. Example: preMvpUserNo is 5 and setMvp(7) is called; seat 7 starts the animation
    /// without its flag being set. 1.1s later the coroutine calls setMvp(7, false), which takes the
    /// else branch and sets the flag.
    /// </summary>
    public void setMvp(int userNo, bool p_isAni = true)
    {
        for (int i = 0; i < userProfiles.Count; i++) {
			if(userNo == userProfiles[i].userNo)
			{
				if(p_isAni && preMvpUserNo != userNo)
				{
					StartCoroutine(showMvpPlayAni(userNo));
				}
				else
				{
					userProfiles[i].isMvpPlayer = true;
				}
			
				// Updated immediately, before the animation finishes, so a repeated call with the
				// same user in the meantime does not restart the animation.
				preMvpUserNo = userNo;
			}
			else
			{
				userProfiles[i].isMvpPlayer = false;
			}
		}
	}	
	/// <summary>
	/// Marks the MVP by seat index without animation; an index outside 0-11, such as -1, clears
	/// every seat.
	/// </summary>
	public void setMvp(sbyte seatindex)
    {
        for (int i = 0; i < userProfiles.Count; i++) {
			if(seatindex == i)
			{
				userProfiles[i].isMvpPlayer = true;
			}
			else
			{
				userProfiles[i].isMvpPlayer = false;
			}
		}
	}

	/// <summary>
	/// The effect is parented to this manager 41 units toward the camera and destroyed after 1.5s.
	/// The clip name is the seat number as two digits: seat 0 plays "01" and seat 11 plays "12".
	/// After 1.1s the non-animated setMvp shows the marker.
	/// </summary>
	IEnumerator showMvpPlayAni(int userNo)
    {
		Transform mvpPlayAniObj = Instantiate (mvpPlayAniPre) as Transform;
		mvpPlayAniObj.parent = myTranform;
		mvpPlayAniObj.localPosition = Vector3.back*41f;
        Destroy(mvpPlayAniObj.gameObject, 1.5f);
        mvpPlayAniObj.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, string.Format("{0:00}", getUserProfile(userNo).seatIndex + 1), false);
        yield return new WaitForSeconds(1.1f);
        setMvp(userNo, false);
    }

    /// <summary>
    /// Animates only when asked to, when the seat differs from the previous hot player, and when
    /// the seat is a real one (not negative). Otherwise it sets the markers directly, and -1 clears
    /// them all. Returns true only when the animation was started. Example: preHotPlayer 3 and
    /// setHotPlayer(3, true) sets seat 3's marker without animation and returns false.
    /// </summary>
    public bool setHotPlayer(sbyte seatindex, bool p_isAni = false)
    {
        bool isPlayingAni = false;
        if (p_isAni && preHotPlayer != seatindex && seatindex >= 0)
        {
            isPlayingAni = true;
            BaccaratManager.sndPlayer.playSound(24);
            StartCoroutine(showHotPlayAni(seatindex));
        }
        else
        {
            for (int i = 0; i < userProfiles.Count; i++)
            {
                if (seatindex == i)
                {
                    userProfiles[i].isHotPlayer = true;
                }
                else
                {
                    userProfiles[i].isHotPlayer = false;
                }
            }
        }
        // Recorded in both branches, so the animated call and its delayed non-animated follow-up
        // both leave the same value.
        preHotPlayer = seatindex;

        return isPlayingAni;
    }

    /// <summary>
    /// Same pattern as the MVP effect, but destroyed after 1.6s; the follow-up call passes false,
    /// so it reaches the direct-marking branch.
    /// </summary>
    IEnumerator showHotPlayAni(sbyte seatindex)
    {
        Transform hotPlayAniObj = Instantiate(hotPlayAniPre) as Transform;
        hotPlayAniObj.parent = myTranform;
        hotPlayAniObj.localPosition = Vector3.back * 41f;
        Destroy(hotPlayAniObj.gameObject, 1.6f);
        hotPlayAniObj.GetComponent<Spine.Unity.SkeletonAnimation>().state.SetAnimation(0, string.Format("{0:00}", seatindex + 1), false);
        yield return new WaitForSeconds(1.1f);
        setHotPlayer(seatindex, false);
    }
	
	/// <summary>
	/// Passes the seat's own sit button so the profile can hide it when occupied and show it when
	/// empty.
	/// </summary>
	public void setUserProfile(sbyte seatIndex, MS_SeatData p_data)
    {
        userProfiles[seatIndex].setUserProfile(p_data, sitBts[seatIndex]);
    }
	
	public void setUserAccount(sbyte seatIndex, long p_userAccount)
    {
        userProfiles[seatIndex].userAccount = p_userAccount;
    }

    /// <summary>
    /// Subtracts through the userAccount setter, which also refreshes the chip label and, for the
    /// local user, the global balance.
    /// </summary>
    public void betUserAccount(int p_userNo, long p_betChip)
    {
        BCUserProfile p_userProfile = getUserProfile(p_userNo);

        p_userProfile.userAccount -= p_betChip;
    }

	/// <summary>
	/// Overwrites every seat's balance; p_userAccounts[i] belongs to seat i.
	/// </summary>
	public void setUsersAccount(long[] p_userAccounts)
    {
        for (int i = 0; i < userProfiles.Count; i++)
        {
            userProfiles[i].userAccount = p_userAccounts[i];
        }
    }
	
	/// <summary>
	/// Adds per-seat deltas; a negative entry lowers the balance.
	/// </summary>
	public void addUsersAccount(long[] p_userAccounts)
    {
        for (int i = 0; i < userProfiles.Count; i++)
        {
            userProfiles[i].userAccount += p_userAccounts[i];
        }
       
    }
	
	/// <summary>
	/// Null while the local user has no seat, since getUserProfile finds no match.
	/// </summary>
	public BCUserProfile myProfile 
    { 
        get
        {
            return getUserProfile(GlobalData.g_iMyUserNo);
        } 
    }
	
	public BCUserProfile getSeatData(int p_seatNum)
    {
        return userProfiles[p_seatNum];
    }
	
	/// <summary>
	/// Linear search returning the first seat whose userNo matches, or null.
	/// </summary>
	public BCUserProfile getUserProfile(int p_userNo)
    {
        for (int i = 0; i < userProfiles.Count; i++) {
			if(userProfiles[i].userNo == p_userNo)
			{
				return userProfiles[i];
			}
		}

        return null;
    }
	
	public void onMySeat()
    {
        baccaratManager.onMySeatDown();
    }
	
	/// <summary>
	/// When the local user is unseated (g_bMySeat -1), every button plays "sitAni" and a click sits
	/// down. Otherwise every button plays "inviteAni" and a click opens the invitation.
	/// </summary>
	public void setSitAni()
    {
        if (GlobalData.g_bMySeat == -1)
        {
            foreach (tk2dUIItem sitBt in sitBts)
            {
                tk2dSpriteAnimator sitAni = sitBt.transform.Find("sitAni").GetComponent<tk2dSpriteAnimator>();
                sitAni.Play("sitAni");
                sitBt.SendMessageOnClickMethodName = "sitButtonClick";
            }
        }
        else 
        {
            foreach (tk2dUIItem sitBt in sitBts)
            {
                tk2dSpriteAnimator sitAni = sitBt.transform.Find("sitAni").GetComponent<tk2dSpriteAnimator>();
                sitAni.Play("inviteAni");
                sitBt.SendMessageOnClickMethodName = "inviteButtonClick";
            }
        }
    }
	
	public void setUserWinCount(byte[] winCnt)
    {
        for (int i = 0; i < userProfiles.Count; i++)
        {
            userProfiles[i].setWinGage(winCnt[i]);
        }
    }
	
	/// <summary>
	/// Reads exactly twelve entries. If the local user is found, their reward is added to the
	/// global balance before filtering, and the top menu is refreshed. The picture comes from the
	/// seat profile when that user is still seated, otherwise null. Entries with user number 0 or
	/// below are left out of the list.
	/// </summary>
	public void showSocialResult(MS_SOCIAL_RESULTBOARD[] resultData)
    {
        socialPointResultPop.SetActive(true);
        AudioManager.Instance.SetSound(68);
        N_SocialResultListType socialResultListTpye = socialPointResultPop.GetComponent<N_SocialResultListType>();
        List<N_SocialResultUserData> socialResultUserList = new List<N_SocialResultUserData>();
        for (int i = 0; i < 12; i++)
        {
            if (GlobalData.g_iMyUserNo == resultData[i].nUserNo)
            {
                GlobalData.userTotalPlayingAccount += resultData[i].n64Reward;

                GlobalData.updateTopMenuMoney();
            }

            N_SocialResultUserData socialResultUserData = new N_SocialResultUserData();
            socialResultUserData.userName = resultData[i].osNickName;
            socialResultUserData.point = resultData[i].n64SocialPoint;
            socialResultUserData.prize = resultData[i].n64Reward;
            socialResultUserData.userNo = resultData[i].nUserNo;
            BCUserProfile socialResultUserProfile = getUserProfile(socialResultUserData.userNo);
            if (socialResultUserProfile != null)
            {
                socialResultUserData.userPic = socialResultUserProfile.userPic.material;
            }
            else
            {
                socialResultUserData.userPic = null;
            }

            if (resultData[i].nUserNo > 0)
            {
                socialResultUserList.Add(socialResultUserData);
            }
        }
        socialResultListTpye.initList(socialResultUserList);
    }
	
	/// <summary>
	/// State 0 means the seat was vacated. If it was the local user's seat, BaccaratManager is told
	/// to leave, and setSitAni runs both before and after leaveSit re-shows the seat's button. A
	/// state with bit 2 set plays the sit animation; other nonzero states do nothing here.
	/// </summary>
	public void setUserSeatState(MPSC_SEAT_INFO pck)
    {
        Debug.Log(" setUserSeatState " + pck.dwSeatState + " seat " + pck.cSeat);
        if (pck.dwSeatState == 0u)
        {
            bool isMine = false;
            if (userProfiles[pck.cSeat].userNo == GlobalData.g_iMyUserNo)
            {
                baccaratManager.leaveMySeat();
                isMine = true;
                setSitAni();
            }
            userProfiles[pck.cSeat].leaveSit();
            if (isMine)
            {
                setSitAni();
            }
        }
        else if ((pck.dwSeatState & 2u) > 0)
        {
            userProfiles[pck.cSeat].playSitAni();
        }
    }
	
	public void setUserEmoticon(sbyte seatNum, string sprName)
    {
        userProfiles[seatNum].SetEmoticon(sprName);
    }
	
	/// <summary>
	/// Applies a full table snapshot. Each seat gets a fresh five-slot bet array copied from row i
	/// of usersBet, or all zeros when usersBet is null. If the local user is in no seat, the seat
	/// is reset to -1, and the sit buttons are switched to sit mode and shown.
	/// </summary>
	public void setUserProfiles(MS_SeatData[] p_data, long[,] usersBet = null)
    {
        bool isMySeated = false;
		for (int i = 0; i < userProfiles.Count; i++)
        {
            long[] userBets = new long[5];
            if (usersBet != null)
            {
                for (int j = 0; j < userBets.Length; j++)
                {
                    userBets[j] = usersBet[i, j];
                }
            }
            userProfiles[i].setUserProfile(p_data[i], sitBts[i], userBets);
            if (p_data[i].nUserNo == GlobalData.g_iMyUserNo)
            {
                isMySeated = true;
            }
        }

        if (!isMySeated)
        {
            GlobalData.g_bMySeat = -1;
            setSitAni();
            activeSitBts(true);
        }
    }
	
	/// <summary>
	/// Gives each seat a new zeroed array, so no seat shares its bet array with another.
	/// </summary>
	public void cleanAllUserBet()
    {
        for (int i = 0; i < userProfiles.Count; i++)
        {
            userProfiles[i].setUserBet(new long[5]);
        }
    }
	
	public void setUserTotalBet(sbyte cSeat, long[] usersBet = null)
    {
        userProfiles[cSeat].setUserBet(usersBet);
    }
	
	/// <summary>
	/// p_betIndex selects one of the five bet slots.
	/// </summary>
	public void addUserBetting(sbyte cSeat, int p_betIndex, long usersBet)
    {
        userProfiles[cSeat].addUserBet(p_betIndex, usersBet);
    }
	
	public void setUsersBet(long[,] usersBet = null)
    {
        for (int i = 0; i < userProfiles.Count; i++)
        {
            long[] userBets = new long[5];
            if (usersBet != null)
            {
                for (int j = 0; j < userBets.Length; j++)
                {
                    userBets[j] = usersBet[i, j];
                }
            }
            userProfiles[i].setUserBet(userBets);
        }
    }
	
	public void showUsersGainMoney(long[] gainMoneys)
    {
        for (int i = 0; i < userProfiles.Count; i++)
        {
            userProfiles[i].showGainMoney(gainMoneys[i]);
        }
    }
	
	/// <summary>
	/// Sums each of the five bet slots over all seats, skipping seats with no bet array. Example:
	/// seat 0 has [100,0,0,0,0] and seat 1 has [50,0,0,0,0], giving [150,0,0,0,0].
	/// </summary>
	public long[] getAllUserTotalBet()
    {
        long[] chipSum = new long[5];
        for (int i = 0; i < userProfiles.Count; i++)
        {
            for (int j = 0; j < chipSum.Length; j++)
            {
                if(userProfiles[i] != null && userProfiles[i].userBetChip != null)
                    chipSum[j] += userProfiles[i].userBetChip[j];
            }
        }
       
        return chipSum;
    }
    
    /// <summary>
    /// Stops and empties every seat's pending achievement animations.
    /// </summary>
    public void clearAchieve()
    {
        for (int i = 0; i < userProfiles.Count; i++)
        {
            userProfiles[i].resetAchieve();
        }
    }

    public void leaveMySit()
    {
        baccaratManager.leaveMySeat();
    }

    /// <summary>
    /// Skips when the player already has game points or when the static flag is set. Otherwise it
    /// sets the flag and replaces any previous arrow with a new one on the local user's profile,
    /// destroyed after 2s, then starts the bet-arrow sequence.
    /// </summary>
    public void addUserTutoArrow()
    {
        //튜토리얼을 한번만 보여주기 위해.
        if (AssignManager.Instance.gameLVTopUI.gamePoint > 0)
            return;
       
        if (isTutorialActived)
            return;

        isTutorialActived = true;

        if (tutoUserArrowObj != null)
        {
            Destroy(tutoUserArrowObj);
        }

        tutoUserArrowObj = Instantiate(tutoUserArrow).gameObject;
        tutoUserArrowObj.transform.parent = myProfile.transform;
        tutoUserArrowObj.transform.localPosition = Vector3.back * 1f;
        Destroy(tutoUserArrowObj, 2);

        StartCoroutine(showTutoBetArrowInterval());
    }

    /// <summary>
    /// Waits 2s, then polls each frame until the bet timer exceeds 2, then shows the bet arrow for
    /// the timer's value capped at 10. Example: timeCount 15 shows it for 10s, and timeCount 6 for
    /// 6s.
    /// </summary>
    IEnumerator showTutoBetArrowInterval()
    {
        yield return new WaitForSeconds(2);
        BaccaratBetTimer timer = FindObjectOfType<BaccaratBetTimer>();
        while (true)
        {
            if (timer.timeCount > 2)
                break;
            yield return 0;
        }

        float waitTime = timer.timeCount;
        if (waitTime > 10)
        {
            waitTime = 10;
        }

        tutoBetArrow.SetActive(true);
        yield return new WaitForSeconds(waitTime);
        tutoBetArrow.SetActive(false);
    }
}
