/*
 * Drives one seat's display: the profile panel, picture, name, chip balance, win gauge with fire
 * effect, hot/MVP markers, emoticons and event animations. BCUserManager pushes seat data and bets
 * into it, and the seat index comes from the GameObject's name. Achievement, bankruptcy and rebuy
 * events are queued by addAchievement and played one at a time. Update dequeues only while
 * unlocked, each played animation locks, and the animation-complete callback plays the next event
 * or unlocks. A sit click sends a sit-down packet and arms a N_TimeChecker that later clears the
 * manager's pending flag.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Holoville.HOTween;

public class BCUserProfile : MonoBehaviour 
{
    public Renderer userPic;
	private Shader photoShader;
	private Transform myTransform;
	private string picUrl = string.Empty;
	private SysFontText userName;
    /// <summary>
    /// Ten gauge bars, looked up in Start from "bar0" to "bar9" under "gage".
    /// </summary>
    public GameObject[] winGage = new GameObject[10];
    private GameObject myPicAni;
    private GameObject sitAni;
    private tk2dTextMesh chipLabel;
	private long _userAccount;
    /// <summary>
    /// Five bet slots; setUserProfile and setUserBet assign the caller's array by reference rather
    /// than copying it.
    /// </summary>
    public long[] userBetChip = new long[5];
    private GameObject profileObj;
	private BCUserManager userManager;
	private Material defaultPic;
	private tk2dSpriteAnimator userAni;
	public Transform gainMoneyPre;
	private GameObject hotPlayer;
	private GameObject mvpPlayer;
	private Spine.Unity.SkeletonAnimation fireAni;
	
	private bool _isHotPlayer;
	private bool _isMvpPlayer;
	/// <summary>
	/// Holds MPSC_ACHIEVEMENT_INFO, BACCARAT_BANKRUP or BACCARAT_REBUY objects; any other type is
	/// dequeued and dropped without effect. 10 is only the initial capacity.
	/// </summary>
	private Queue<object> achieveQueue = new Queue<object>(10);
	
	/// <summary>
	/// Parsed in Start from the object's name.
	/// </summary>
	public sbyte seatIndex;
	
	/// <summary>
	/// The setter toggles the marker object found in Start, so it must not be used before Start
	/// runs.
	/// </summary>
	public bool isHotPlayer
    {
        get
        {
            return _isHotPlayer;
        }

        set
        {
            _isHotPlayer = value;
            hotPlayer.SetActive(_isHotPlayer);
        }
    }
	
	public bool isMvpPlayer
    {
        get
        {
            return _isMvpPlayer;
        }

        set
        {
            _isMvpPlayer = value;
            mvpPlayer.SetActive(_isMvpPlayer);
        }
    }
	
	/// <summary>
	/// True while an event animation is playing; it stops Update from dequeuing.
	/// </summary>
	private bool isNetLocked = false;
	private tk2dUIItem sitBt;
	private MS_SeatData userData;
    private N_SoundPlayer sndPlayer;
    private CPopEmoticon popemo;
    
    /// <summary>
    /// For the local user, both the getter and the setter go through
    /// GlobalData.userTotalPlayingAccount, so the seat and the global balance agree. Every set
    /// reformats the chip label.
    /// </summary>
    public long userAccount
    {
        get
        {
            if (this.userNo == GlobalData.g_iMyUserNo)
            {
                return GlobalData.userTotalPlayingAccount;
            }

            return _userAccount;
        }
        set
        {
            _userAccount = value;

            //내 계정이라면 두개다 업데이트해줌.
            if (this.userNo == GlobalData.g_iMyUserNo)
            {
                GlobalData.userTotalPlayingAccount = _userAccount;
                GlobalData.updateTopMenuMoney();
            }

            chipLabel.text = N_Utils.makeMoneyString(_userAccount, 5, 1);
            chipLabel.Commit();
        }
    }

    /// <summary>
    /// Caches the children under "profile" and hides the panel, gauge and effects until seat data
    /// arrives.
    /// </summary>
    void Start()
    {
		myTransform = transform;
        photoShader = Shader.Find("tk2d/BlendVertexColor");
        userPic = myTransform.Find("profile").Find("pic").GetComponent<Renderer>();
        userName = myTransform.Find("profile").Find("name").GetComponent<SysFontText>();
        myPicAni = myTransform.Find("profile").Find("myPicAni").gameObject;
        myPicAni.SetActive(false);
		
        sitAni = myTransform.Find("profile").Find("sitAni").gameObject;
        sitAni.SetActive(false);

        chipLabel = myTransform.Find("profile").Find("chip").GetComponent<tk2dTextMesh>();
        chipLabel.text = "0";
        chipLabel.Commit();

        profileObj = myTransform.Find("profile").gameObject;
        profileObj.SetActive(false);

        // A name such as "user7" gives seat 7.
        seatIndex = (sbyte)System.Convert.ToInt16(gameObject.name.Replace("user", string.Empty));
        userManager = myTransform.parent.GetComponent<BCUserManager>();

        // The starting material is kept so an empty seat can restore it.
        defaultPic = userPic.material;
		userAni = myTransform.Find("profile").Find("userAni").GetComponent<tk2dSpriteAnimator>();
        // The completion callback is what advances the event queue after each animation.
        userAni.AnimationCompleted = aniComplete;
        userAni.gameObject.SetActive(false);

        hotPlayer = myTransform.Find("profile").Find("hotPlayer").gameObject;
		hotPlayer.SetActive(false);
        mvpPlayer = myTransform.Find("profile").Find("mvpPlayer").gameObject;
        mvpPlayer.SetActive(false);

        fireAni = myTransform.Find("profile").Find("fireAni").GetComponent<Spine.Unity.SkeletonAnimation>();
        fireAni.transform.localPosition = new Vector3(fireAni.transform.localPosition.x, -34f, fireAni.transform.localPosition.z);
        fireAni.gameObject.SetActive(false);

        Transform winGageObj = myTransform.Find("profile").Find("gage");
        for (int i = 0; i < 10; i++)
        {
			winGage[i] = winGageObj.Find("bar" + i).gameObject;
			winGage[i].SetActive(false);
		}
    }

	/// <summary>
	/// Tries at most one queued event per frame, and only while unlocked.
	/// </summary>
	void Update()
    {
        if (!isNetLocked)
        {
            popAchieveQueue();
        }
    }

    /// <summary>
    /// Returns the dequeued object, or null when the queue is empty; aniComplete uses the result to
    /// decide whether to unlock.
    /// </summary>
    private object popAchieveQueue()
    {
        object pck = achieveQueue.Count > 0 ? achieveQueue.Dequeue() : null;
        if (pck != null)
        {
            var aType = pck.GetType();
            if (typeof(MPSC_ACHIEVEMENT_INFO) == aType)
            {
                showAchieveAni(pck as MPSC_ACHIEVEMENT_INFO);
            }
            else if (typeof(BACCARAT_BANKRUP) == aType)
            {
                showBankrup();
            }
            else if (typeof(BACCARAT_REBUY) == aType)
            {
                showRebuy();
            }
        }
        return pck;

    }

	
    private void showRebuy()
    {
		playAnimation(BCUserProfile.UserAniType.rebuy);
        isNetLocked = true;
    }

    private void showBankrup()
    {
		playAnimation(BCUserProfile.UserAniType.pasan);
        isNetLocked = true;
    }

    private void showAchieveAni(MPSC_ACHIEVEMENT_INFO pck)
    {
		// A share type other than these two plays no animation, so it leaves the queue unlocked
		// for the next event.
		if(pck.bShareType == (sbyte)BD.BD_ACHIEVE_OPEN_ALL)
		{
			playAnimation(BCUserProfile.UserAniType.bigwin);
		}
		else if(pck.bShareType == (sbyte)BD.BD_ACHIEVE_OPEN_USER)
		{
			playAnimation(BCUserProfile.UserAniType.levelup);
		}
		else
		{
			this.isNetLocked = false;
			return;
		}
		
        this.isNetLocked = true;
    }

    public int userNo
    {
        get
        {
            return this.getUserNo();
        }
    }

    /// <summary>
    /// 0 when there is no seat data, for example after leaveSit.
    /// </summary>
    public int getUserNo()
    {
        if (this.userData != null)
            return this.userData.nUserNo;
        else
            return 0;
    }
	
    /// <summary>
    /// A seat counts as occupied when the user number is nonzero and any of bits 2, 4 or 8 (mask
    /// 14) is set. For the local user, it records the seat index and notifies the manager. An
    /// occupied seat hides its sit button, shows the panel and sets the balance through
    /// userAccount. An empty seat restores the default picture and shows the button. A null
    /// p_userBet keeps the current bet array.
    /// </summary>
    public void setUserProfile(MS_SeatData p_data, tk2dUIItem p_sitBt, long[] p_userBet = null)
    {
        if (sndPlayer == null) { sndPlayer = FindObjectOfType<N_SoundPlayer>(); }

        Debug.Log("setUserProfile userId " + p_data.nUserNo + " seat no " + seatIndex);
        this.sitBt = p_sitBt;
        if (p_userBet != null)
        {
            userBetChip = p_userBet;
        }
		// Messages from this seat's button now reach this object, so sitButtonClick and
		// inviteButtonClick run here.
		p_sitBt.sendMessageTarget = this.gameObject;
		
        if (p_data.nUserNo != 0 && (p_data.dwSeatState & 14u) > 0)
        {
			if(p_data.nUserNo == GlobalData.g_iMyUserNo)
            {
				GlobalData.g_bMySeat = seatIndex;

                userManager.onMySeat();
				userManager.setSitAni();
			}

			userData = p_data;
            p_sitBt.gameObject.SetActive(false);
			profileObj.SetActive(true);
            userAccount = p_data.n64InplayMoney;
			userName.Text = p_data.osNickName;
            if (string.IsNullOrEmpty(picUrl) || (userData != null && userData.nUserNo != p_data.nUserNo))
            {
                StartCoroutine(loadImg(userPic));
            }
			if(GlobalData.g_iMyUserNo == p_data.nUserNo)
			{
				myPicAni.SetActive(true);
			}
		}
        else
        {
            userPic.material = defaultPic;
            profileObj.SetActive(false);
            p_sitBt.gameObject.SetActive(true);
            this.userData = p_data;
        }

        // Attaches the rank badge to the picture and scales it down when one is returned.
        if (userData != null)
        {
            Transform rankObj = CPopupManager.Instance.attachRankPre(userPic.transform, new Vector3(-0.026f, 0.454f, -0.0005f), userData.wUserRank);
            if (rankObj != null)
            {
                rankObj.localScale = new Vector3(0.01470588f, 0.01470588f, 1);
            }
        }
    }
	
	/// <summary>
	/// Clearing userData first makes userNo 0, so setting userAccount to 0 touches only this seat's
	/// label and not the local user's global balance (unless g_iMyUserNo is itself 0). Rank 0 is
	/// attached to reset the badge.
	/// </summary>
	public void leaveSit()
    {
        userData = null;
        userBetChip = new long[5];
        userAccount = 0;
        userPic.material = defaultPic;
		CPopupManager.Instance.attachRankPre(userPic.transform, new Vector3(-0.020f, 0.5f, -0.01f), 0);
		profileObj.SetActive(false);
        sitBt.gameObject.SetActive(true);
        picUrl = string.Empty;
    }

    /// <summary>
    /// Also stops any running gain-money or avatar coroutine, unlocks the queue and drops all
    /// pending events.
    /// </summary>
    public void resetAchieve()
    {
        StopAllCoroutines();
        isNetLocked = false;
        achieveQueue.Clear();
    }

    public void setUserBet(long[] p_userBet)
    {
        userBetChip = p_userBet;
    }

    /// <summary>
    /// p_betIndex must fall within the array, 0-4 for the five-slot arrays; a null array is only
    /// logged.
    /// </summary>
    public void addUserBet(int p_betIndex, long p_betMoney)
    {
        if (userBetChip != null)
        {
            userBetChip[p_betIndex] += p_betMoney;
        }
        else
        {
            Debug.LogError("userChips Is Null");
        }
    }

    /// <summary>
    /// Resets the Spine skeleton before naming the "sit" clip so it plays from the start.
    /// </summary>
    public void playSitAni()
    {
        BaccaratManager.sndPlayer.playSound(30);
        sitAni.SetActive(true);
        Spine.Unity.SkeletonAnimation sitAniSp = sitAni.GetComponent<Spine.Unity.SkeletonAnimation>();
        sitAniSp.Reset();
		sitAniSp.AnimationName = "sit";
		
    }

    /// <summary>
    /// Removes the previous emoticon first. OnClose clears the field when it closes, and any
    /// exception while creating it leaves no emoticon.
    /// </summary>
    public void SetEmoticon(string sprName)
    {
        if (popemo != null)
        {
            popemo.DestroyNow();
        }
        try
        {
            popemo = CPopupManager.Instance.CreateEmoticon(GameManager.Instance.GetEmoticonAnimationName(sprName), transform, Vector3.zero);
            popemo.OnClose += (obj) => { popemo = null; };
            popemo.Show();
        }
        catch (Exception)
        {
            popemo = null;
        }
    }

    /// <summary>
    /// Requests the avatar by the escaped user number. Only a successful, non-bogus texture
    /// replaces the picture, using a new material with the cached shader. The coroutine itself
    /// yields once; the texture is applied whenever the callback fires.
    /// </summary>
    IEnumerator loadImg(Renderer p_Texture)
    {
        picUrl = string.Empty;

        Debug.Log(WWW.EscapeURL(userData.nUserNo.ToString()));
        AndroidManager.Instance.mgasclient.CasinoLoadAvatar(
                               WWW.EscapeURL(userData.nUserNo.ToString()),
                               delegate(MGASClient.RESULT result, string aText, Texture2D aTexture)
                               {
                                   if (result == MGASClient.RESULT.SUCCESS && !aTexture.isBogus())
                                   {
                                       if (p_Texture != null)
                                       {
                                           p_Texture.material = new Material(photoShader);
                                           p_Texture.material.mainTexture = aTexture;
                                       }
                                       else
                                       {
                                           Debug.Log("Null - PTexture");
                                       }
                                   }
                               });
        yield return 0;
    }

	/// <summary>
	/// Ignored while a sit request is pending or when the local user is already seated. Otherwise
	/// it sends a manual sit-down for this seat with no buy-in option, sets the pending flag, and
	/// replaces any earlier timer object.
	/// </summary>
	public void sitButtonClick()
    {
        if (userManager.isSitPacketSended)
            return;

        Debug.Log("OnClickSit");

        if (GlobalData.g_bMySeat != -1)
            return;

        AudioManager.Instance.SetSound(29);
        MPCS_SitDownReq req = new MPCS_SitDownReq();
        req.HWord = FPPacket_R.HPD_PLAY_R;
        req.LWord = FPPacket_R.MPCS_SITDOWN_REQ_TAG;
        req.bType = (byte)BD.BD_MANUAL_SIT_DOWN;
        req.bAutoSitdownType = (byte)(BD.NO_BUYIN_OPTION);
        req.cSeat = seatIndex;
        NetworkManager.SendPacketToGame(req);
        userManager.isSitPacketSended = true;
        if (timeCheckerObj)
            Destroy(timeCheckerObj);
        timeCheckerObj = new GameObject();
        timeCheckerObj.AddComponent<N_TimeChecker>().timeCheckStart(gameObject, 3, "sitPackSendInterval");
    }
    private GameObject timeCheckerObj;

    private void sitPackSendInterval()
    {
        userManager.isSitPacketSended = false;
    }
	
	/// <summary>
	/// Lights bars 0 to winCount-1; for example, 3 lights bars 0, 1 and 2, and values above 10
	/// light all ten. The fire effect plays "1" for 5-6 wins, "2" for 7-8 and "3" for 9 or more,
	/// and is hidden below 5.
	/// </summary>
	public void setWinGage(byte winCount) 
    {
        for 
			(int i = 0; i < winGage.Length; i++)
        {
            if (i <= winCount - 1)
            {
                winGage[i].SetActive(true);
            }
            else
            {
                winGage[i].SetActive(false);
            }
        }

        if(winCount >= 5 && winCount <= 6)
        {
            fireAni.gameObject.SetActive(true);
            fireAni.AnimationName = "1";
            fireAni.Reset();
        }
        else if(winCount >= 7 && winCount <= 8)
        {
            fireAni.gameObject.SetActive(true);
            fireAni.AnimationName = "2";
            fireAni.Reset();
        }
        else if(winCount >= 9)
        {
            fireAni.gameObject.SetActive(true);
            fireAni.AnimationName = "3";
            fireAni.Reset();
        }
        else
        {
            fireAni.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Each value maps to the clip of the same name in playAnimation.
    /// </summary>
    public enum UserAniType
    {
        rebuy,
        pasan,
        bigwin,
        levelup
    }

    /// <summary>
    /// Any object is accepted; only the three known types produce an animation.
    /// </summary>
    public void addAchievement(object pck)
    {
        achieveQueue.Enqueue(pck);
    }

    /// <summary>
    /// Hides the animation and plays the next queued event; when the queue is empty it unlocks so
    /// Update resumes polling.
    /// </summary>
    private void aniComplete(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
    {
        userAni.gameObject.SetActive(false);
        object pck = popAchieveQueue();
        if (pck == null)
        {
            isNetLocked = false;
        }
    
	}
	
	/// <summary>
	/// The animator object is activated before Play so the clip can run and its completion callback
	/// can fire.
	/// </summary>
	public void playAnimation(BCUserProfile.UserAniType aniType)
    {
		userAni.gameObject.SetActive(true);
		if(aniType == UserAniType.rebuy)
		{
            userAni.Play("rebuy");
		}
		else if(aniType == UserAniType.bigwin)
		{
            userAni.Play("bigwin");
		}
		else if(aniType == UserAniType.levelup)
		{
            userAni.Play("levelup");
        }
		else if(aniType == UserAniType.pasan)
		{
			userAni.Play("pasan");
        }
	}
	
	/// <summary>
	/// Guests get ButtonManager's GeustPeristalsis instead of the invitation popup.
	/// </summary>
	public void inviteButtonClick()
    {
        if (LobbyManager.Instance.bGuest)
        {
            ButtonManager.Instance.GeustPeristalsis(null);
            return;
        }
        else
            CPopupManager.Instance.ShowGameInvitation();
    }

    /// <summary>
    /// A zero gain shows nothing; any other amount, including a negative one, is shown.
    /// </summary>
    public void showGainMoney(long p_GainMoney)
    {
        if (p_GainMoney == 0)
        {
            return;
        }
        StartCoroutine(showGainMoneyInterval(p_GainMoney));
    }

    /// <summary>
    /// After 0.5s, spawns the label at the seat, starts its fade, moves it up 50 units over 1.5s
    /// and destroys it after 3.3s.
    /// </summary>
    IEnumerator showGainMoneyInterval(long p_GainMoney)
    {
        yield return new WaitForSeconds(0.5f);
        Transform gainMoneyObj = Instantiate(gainMoneyPre) as Transform;
        gainMoneyObj.parent = myTransform;
        gainMoneyObj.localPosition = Vector3.zero;
        gainMoneyObj.GetComponent<N_tk2dFadeOut>().spriteFadeOutInTime(1, .5f);
        gainMoneyObj.GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_GainMoney, GameManager.eMoneyPrintType.MONEY_TYPE_SHORT);
        Destroy(gainMoneyObj.gameObject, 3.3f);
        HotweenAnimation.MoveTo(gainMoneyObj, Vector3.up * 50, 0f, 1.5f, EaseType.AnimationCurve, null);
        yield return new WaitForSeconds(1.5f);

    }

    /// <summary>
    /// Opens the account popup for the current userNo, which is 0 when the seat is empty.
    /// </summary>
    public void showAccount()
    {
        PopupManager.Instance.showUserAccount(userNo, null);
    }
}


/// <summary>
/// Empty marker type; queuing an instance plays the "pasan" animation.
/// </summary>
public class BACCARAT_BANKRUP
{

}

/// <summary>
/// Empty marker type; queuing an instance plays the "rebuy" animation.
/// </summary>
public class BACCARAT_REBUY
{

}
