/*
 * Holds the six seat profiles and their sit buttons and passes server seat, balance, bet and
 * result data to them, either by seat index or by user number. Start finds them as children user0
 * to user5 under this object and under "sitBts". Arrays passed in per seat (balances, win counts,
 * gains, bet matrices) are read in profile order, so index i always means seat i. Sit buttons
 * switch between a sit prompt and an invite prompt, depending on whether the local user already
 * holds a seat. A tutorial, guarded by a static flag, shows an arrow over the local user's profile
 * and then a bet arrow timed against the bet timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SicboUserInfoManager : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares it; once it is set, addUserTutoArrow returns early.
    /// </summary>
    public static bool isTutorialActived = false;
    private Transform myTranform;
    /// <summary>
    /// A profile sets this when it sends a sit request, and that profile's timer clears it about 3
    /// seconds later; while it is true, further sit clicks are ignored.
    /// </summary>
    public bool isSitPacketSended;
    /// <summary>
    /// Looked up on first use by activeSitBts.
    /// </summary>
    private Transform sitBtsObj;
    /// <summary>
    /// Filled in Start so that the list index equals the seat index and the suffix of the child
    /// name.
    /// </summary>
    private List<SicboUserProfile> userProfiles = new List<SicboUserProfile>();
    /// <summary>
    /// Parallel to userProfiles: sitBts[i] is the button for seat i.
    /// </summary>
    private List<tk2dUIItem> sitBts = new List<tk2dUIItem>();
    public GameObject socialPointResultPop;
    private SicboManager sicbomanager;

    public GameObject tutoUserArrowObj;
    public Transform tutoUserArrow;
    public GameObject tutoBetArrow;


    void Awake()
    {
        // Resolved in Awake, ahead of every Start, so that seat callbacks made later can reach it.
        sicbomanager = FindObjectOfType<SicboManager>();
    }

    void Start()
    {
        myTranform = transform;

        // The seat count is fixed at six; if a child named userN is missing under this object or
        // under "sitBts", Find returns null and GetComponent throws.
        for (int i = 0; i < 6; i++)
        {
            userProfiles.Add(myTranform.Find("user" + i).GetComponent<SicboUserProfile>());
            tk2dUIItem sitBt = myTranform.Find("sitBts").Find("user" + i).GetComponent<tk2dUIItem>();
            sitBts.Add(sitBt);
            // Every button starts in sit mode, and setSitAni may later switch it to invite mode.
            // With the down method name cleared, only a click sends a message.
            sitBt.SendMessageOnClickMethodName = "sitButtonClick";
            sitBt.SendMessageOnDownMethodName = string.Empty;
        }
    }

    public void activeSitBts(bool p_isActive)
    {
        // myTranform is assigned in Start, so this must not run before Start.
        if (sitBtsObj == null)
        {
            sitBtsObj = myTranform.Find("sitBts");
        }
        sitBtsObj.gameObject.SetActive(p_isActive);
    }

    /// <summary>
    /// Flags the seat or seats whose user number matches and clears every other seat. Unseated
    /// profiles report user number 0, so passing 0 flags each empty seat.
    /// </summary>
    public void setMvp(int userNo)
    {
        for (int i = 0; i < userProfiles.Count; i++)
        {
            if (userNo == userProfiles[i].userNo)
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
    /// Seat-index overload: seatindex 2 sets only userProfiles[2], and -1 clears the flag on every
    /// seat.
    /// </summary>
    public void setMvp(sbyte seatindex)
    {
        for (int i = 0; i < userProfiles.Count; i++)
        {
            if (seatindex == i)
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
    /// Same single-selection rule as setMvp(sbyte), but for the hot-player badge.
    /// </summary>
    public void setHotPlayer(sbyte seatindex)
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
    /// <summary>
    /// Passes the seat's own sit button so the profile can show or hide it and route its clicks to
    /// itself.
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
    /// Looks up by user number rather than seat, so the user must be seated; getUserProfile returns
    /// null otherwise.
    /// </summary>
    public void betUserAccount(int p_userNo, long p_betChip)
    {
        SicboUserProfile userProfile = getUserProfile(p_userNo);
        userProfile.userAccount -= p_betChip;
    }

    /// <summary>
    /// Overwrites balances seat by seat; the array needs an entry for each profile. For the local
    /// user, the profile setter also writes the global balance.
    /// </summary>
    public void setUsersAccount(long[] p_userAccounts)
    {
        for (int i = 0; i < userProfiles.Count; i++)
        {
            Debug.Log("p_userAccounts  i " + i + " : " + p_userAccounts[i]);
            userProfiles[i].userAccount = p_userAccounts[i];
        }
    }

    /// <summary>
    /// Adds per-seat deltas: a balance of 1000 with a delta of -200 becomes 800.
    /// </summary>
    public void addUsersAccount(long[] p_userAccounts)
    {
        for (int i = 0; i < userProfiles.Count; i++)
        {
            Debug.Log("p_userAccount add  i " + i + " : " + p_userAccounts[i]);
            userProfiles[i].userAccount += p_userAccounts[i];
        }
    }

    /// <summary>
    /// Null while the local user holds no seat, because it searches by user number.
    /// </summary>
    public SicboUserProfile myProfile
    {
        get { return getUserProfile(GlobalData.g_iMyUserNo); }
    }


    /// <summary>
    /// Indexes by seat, unlike getUserProfile, which scans by user number.
    /// </summary>
    public SicboUserProfile getSeatData(int p_seatNum)
    {
        return userProfiles[p_seatNum];
    }

    /// <summary>
    /// Linear scan that returns the first match, or null if there is none; searching for 0 matches
    /// the first empty seat.
    /// </summary>
    public SicboUserProfile getUserProfile(int p_userNo)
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

    public void onMySeat()
    {
        sicbomanager.onMySeatDown();
    }

    /// <summary>
    /// With no local seat (-1), each button plays "sitAni" and sends sitButtonClick. Otherwise each
    /// plays "inviteAni" and sends inviteButtonClick, and the profile set as the button's target
    /// handles either one. Each button needs a "sitAni" child.
    /// </summary>
    public void setSitAni()
    {
        int index = 0;
        if (GlobalData.g_bMySeat == -1)
        {
            foreach (tk2dUIItem bt in sitBts)
            {
                Transform sitAni = bt.transform.Find("sitAni");
                tk2dSpriteAnimator aniController = sitAni.GetComponent<tk2dSpriteAnimator>();
                aniController.Play("sitAni");
                bt.SendMessageOnClickMethodName = "sitButtonClick";
                index++;
            }
        }
        else
        {
            foreach (tk2dUIItem bt in sitBts)
            {
                Transform sitAni = bt.transform.Find("sitAni");
                tk2dSpriteAnimator aniController = sitAni.GetComponent<tk2dSpriteAnimator>();
                aniController.Play("inviteAni");
                bt.SendMessageOnClickMethodName = "inviteButtonClick";
            }
        }
    }

    /// <summary>
    /// winCnt[i] goes to seat i, and the profile turns it into lit bars and a fire effect.
    /// </summary>
    public void setUserWinCount(byte[] winCnt)
    {
        for (int i = 0; i < userProfiles.Count; i++)
        {
            userProfiles[i].setWinGage(winCnt[i]);
        }
    }

    /// <summary>
    /// Reads exactly six result entries, matching the seat count. The local user's reward is added
    /// to the global playing balance before that row is filled. A player with no seat has no
    /// profile, so that row gets no picture.
    /// </summary>
    public void showSocialResult(MS_SOCIAL_RESULTBOARD[] resultData)
    {
        socialPointResultPop.SetActive(true);

        AudioManager.Instance.SetSound((int)SoundDefineType.FNameType.SFX_N_SOCIAL_RESULT, false, false, 0.0f);
        N_SocialResultManager socialResult = socialPointResultPop.GetComponent<N_SocialResultManager>();
        for (int i = 0; i < 6; i++)
        {
            if (GlobalData.g_iMyUserNo == resultData[i].nUserNo)
            {
                GlobalData.userTotalPlayingAccount += resultData[i].n64Reward;
                GlobalData.updateTopMenuMoney();
            }
            N_SocialResultUserData data = new N_SocialResultUserData();
            data.userName = resultData[i].osNickName;
            data.point = resultData[i].n64SocialPoint;
            data.prize = resultData[i].n64Reward;
            data.userNo = resultData[i].nUserNo;
            SicboUserProfile profile = getUserProfile(data.userNo);
            if (profile != null)
            {
                data.userPic = profile.userPic.material;
            }
            else
            {
                data.userPic = null;
            }
            socialResult.setSocialResult(i, data);
        }
    }

    public void setUserSeatState(MPSC_SEAT_INFO pck)
    {
        Debug.Log(" setUserSeatState " + pck.dwSeatState + " seat " + pck.cSeat);
        // EMPTY is tested for equality, while SITDOWN is tested as a bit, so a state that combines
        // SITDOWN with other bits still plays the sit animation.
        if (pck.dwSeatState == (uint)SicboUserManager.eSEAT_STATE.EMPTY)
        {
            bool isMySeat = false;
            // This check must come before leaveSit, which clears the seat's user data and with it
            // the user number.
            if (userProfiles[pck.cSeat].userNo == GlobalData.g_iMyUserNo)
            {
                sicbomanager.leaveMySeat();
                isMySeat = true;
            }
            userProfiles[pck.cSeat].leaveSit();
            // setSitAni picks its mode from the global seat value, so it runs only after the
            // manager has been told the local seat was left.
            if (isMySeat == true)
            {
                setSitAni();
            }
        }
        else if ((pck.dwSeatState & (uint)SicboUserManager.eSEAT_STATE.SITDOWN) > 0)
        {
            userProfiles[pck.cSeat].playSitAni();
        }
    }

    public void setUserEmoticon(sbyte seatNum, string sprName)
    {
        // The sprite name is mapped to an animation name by GameManager before the profile shows
        // it.
        SicboUserProfile tprofile = userProfiles[seatNum];
        if (tprofile != null)
        {
            tprofile.SetEmoticon(GameManager.Instance.GetEmoticonAnimationName(sprName));
        }
        else
        {
            Debug.Log("tprofile is null !!!!");
        }
    }

    /// <summary>
    /// Rebuilds all seats from a full table snapshot. usersBet, when given, is indexed [seat, slot]
    /// with 35 slots per seat, and each seat gets its own copy, or all zeros when it is null. If
    /// the local user is in no seat, the global seat is reset to -1 and the sit buttons are shown
    /// in sit mode.
    /// </summary>
    public void setUserProfiles(MS_SeatData[] p_data, long[,] usersBet = null)
    {
        bool isExistMe = false;
        for (int i = 0; i < userProfiles.Count; i++)
        {
            // A new array for each seat, so profiles never share one bet buffer.
            long[] betChip = new long[35];
            if (usersBet != null)
            {
                for (int j = 0; j < betChip.Length; j++)
                {
                    betChip[j] = usersBet[i, j];
                }
            }
            userProfiles[i].setUserProfile(p_data[i], sitBts[i], betChip);
            if (p_data[i].nUserNo == GlobalData.g_iMyUserNo)
            {
                isExistMe = true;
            }
        }

        if (isExistMe == false)
        {
            GlobalData.g_bMySeat = -1;
            setSitAni();
            activeSitBts(true);
        }

    }

    /// <summary>
    /// Gives each seat a new zeroed 35-slot array instead of clearing the old one.
    /// </summary>
    public void cleanAllUserBet()
    {
        for (int i = 0; i < userProfiles.Count; i++)
        {
            userProfiles[i].setUserBet(new long[35]);
        }
    }

    /// <summary>
    /// Stores the array as given; a null argument leaves the profile with null bets, which
    /// getAllUserTotalBet skips.
    /// </summary>
    public void setUserTotalBet(sbyte cSeat, long[] usersBet = null) { userProfiles[cSeat].setUserBet(usersBet); }

    /// <summary>
    /// Same copy rule as setUserProfiles: a null matrix zeros every seat's bets.
    /// </summary>
    public void setUsersBet(long[,] usersBet = null)
    {
        for (int i = 0; i < userProfiles.Count; i++)
        {
            long[] betChip = new long[35];
            if (usersBet != null)
            {
                for (int j = 0; j < betChip.Length; j++)
                {
                    betChip[j] = usersBet[i, j];
                }
            }
            userProfiles[i].setUserBet(betChip);
        }
    }

    /// <summary>
    /// The profile ignores zero amounts, so only seats with a non-zero gain show a floating amount.
    /// </summary>
    public void showUsersGainMoney(long[] gainMoneys)
    {
        for (int i = 0; i < userProfiles.Count; i++)
        {
            userProfiles[i].showGainMoney(gainMoneys[i]);
        }
    }

    /// <summary>
    /// Sums the 35 bet slots across seats: if seat 0 has 100 and seat 3 has 50 in slot 7, slot 7 of
    /// the result is 150.
    /// </summary>
    public long[] getAllUserTotalBet()
    {
        long[] totalBet = new long[35];
        for (int i = 0; i < userProfiles.Count; i++)
        {
            for (int j = 0; j < totalBet.Length; j++)
            {
                if (userProfiles[i] != null && userProfiles[i].userBetChip != null)
                {
                    totalBet[j] += userProfiles[i].userBetChip[j];
                }
            }
        }
        return totalBet;
    }


    /// <summary>
    /// Stops each profile's coroutines and drops its queued achievement animations.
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
        sicbomanager.leaveMySeat();
    }

    /// <summary>
    /// Runs only when the top-UI game point is 0 or below and the static flag is not yet set. The
    /// arrow is parented to myProfile, so the local user must be seated.
    /// </summary>
    public void addUserTutoArrow()
    {
        if (AssignManager.Instance.gameLVTopUI.gamePoint > 0)
        {
            return;
        }
        if (isTutorialActived)
        {
            return;
        }
        isTutorialActived = true;
        if(tutoUserArrowObj != null)
        {
            Destroy(tutoUserArrowObj);
        }
        // Instantiating a Transform prefab returns a Transform, hence the cast before taking its
        // gameObject.
        tutoUserArrowObj = (Instantiate(tutoUserArrow) as Transform).gameObject;
        tutoUserArrowObj.transform.parent = myProfile.transform;
        tutoUserArrowObj.transform.localPosition = Vector3.back * 1f;
        // The arrow removes itself after 2 seconds, which is when the coroutine below starts
        // watching the bet timer.
        Destroy(tutoUserArrowObj, 2f);
        StartCoroutine(showTutoBetArrowInterval());
    }

    /// <summary>
    /// Waits 2 seconds, then polls each frame until the bet timer's count exceeds 2, then shows the
    /// bet arrow for that count capped at 10 seconds: a count of 14 shows it for 10 seconds, and a
    /// count of 6 for 6. A SicboBetTimer must exist in the scene.
    /// </summary>
    IEnumerator showTutoBetArrowInterval()
    {
        yield return new WaitForSeconds(2f);
        SicboBetTimer betTimer = FindObjectOfType<SicboBetTimer>();
        while (true)
        {
            if (betTimer.timeCount > 2)
            {
                break;
            }
            yield return 0;
        }
        float waitTime = betTimer.timeCount;
        if(waitTime > 10f)
            waitTime = 10f;
        tutoBetArrow.SetActive(true);
        yield return new WaitForSeconds(waitTime);
        tutoBetArrow.SetActive(false);
    }
}
