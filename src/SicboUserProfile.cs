/*
 * Drives one seat's display: picture, nickname, balance label, hot and MVP badges, win bars with a
 * fire effect, bet slots and the seat's sit button. Start finds and hides the child parts and
 * takes seatIndex from the object's name. setUserProfile and leaveSit move the seat between
 * occupied and empty. Achievement, bankrupt and rebuy events queue through addAchievement and play
 * one at a time: Update dequeues only while no animation holds the lock, and the animator's
 * completion callback either chains the next event or releases the lock. A sit click sends a
 * sit-down request and blocks repeats for three seconds through a flag on the parent manager.
 */
using Holoville.HOTween;
using static MGASClient;
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SicboUserProfile : MonoBehaviour
{
    /// <summary>
    /// setUserProfile starts an avatar load whenever this is empty; leaveSit and loadImg set it to
    /// empty.
    /// </summary>
    private string picUrl = string.Empty;
    public Renderer userPic;
    /// <summary>
    /// Shader for downloaded avatar materials, looked up once in Start.
    /// </summary>
    private Shader photoShader;

    private Transform myTransform;
    private SysFontText userName;
    private GameObject myPicAni;
    private GameObject sitAni;
    private tk2dTextMesh chipLabel;
    /// <summary>
    /// Backing balance for other players; the local user's balance is kept in GlobalData instead
    /// (see userAccount).
    /// </summary>
    private long _userAccount;
    private GameObject profileObj;
    private SicboUserInfoManager sicbouserManager;
    private Material defaultPic;
    private tk2dSpriteAnimator userAni;
    private GameObject hotPlayer;
    private GameObject mvpPlayer;
    private SkeletonAnimation fireAni;
    private bool _isHotPlayer;
    private bool _isMvpPlayer;

    /// <summary>
    /// Parsed from the object name in Start: "user3" gives 3.
    /// </summary>
    public sbyte seatIndex;

    /// <summary>
    /// Ten bars; setWinGage lights the first winCount of them.
    /// </summary>
    public GameObject[] winGage = new GameObject[10];

    //유져의 배팅칩을갖고있는다
    public long[] userBetChip = new long[35];
    /// <summary>
    /// True while a user animation plays; Update stops dequeuing achievements until it is cleared.
    /// </summary>
    private bool isNetLocked;
    private tk2dUIItem sitBt;
    private MS_SeatData userData;
    private N_SoundPlayer sndPlayer;
    private CPopEmoticon popemo;
    private GameObject timeCheckerObj;

    public Transform gainMoneyPre;

    /// <summary>
    /// The setter toggles the badge object, so it must not run before Start has found that object.
    /// </summary>
    public bool isHotPlayer
    {
        get { return _isHotPlayer; }
        set
        {
            _isHotPlayer = value;
            hotPlayer.SetActive(_isHotPlayer);
        }
    }

    public bool isMvpPlayer
    {
        get { return _isMvpPlayer; }
        set
        {
            _isMvpPlayer = value;
            mvpPlayer.SetActive(_isMvpPlayer);
        }
    }

    public int userNo
    {
        get { return getUserNo(); }
    }

    /// <summary>
    /// Both accessors branch on whether this seat holds the local user. The local value is read
    /// from and written to the global playing balance, and the top menu is refreshed. The label
    /// always shows the stored value formatted by makeMoneyString.
    /// </summary>
    public long userAccount
    {
        get
        {
            if (userNo == GlobalData.g_iMyUserNo)
                return GlobalData.userTotalPlayingAccount;
            else return _userAccount;
        }
        set
        {
            _userAccount = value;
            if (userNo == GlobalData.g_iMyUserNo)
            {
                GlobalData.userTotalPlayingAccount = _userAccount;
                GlobalData.updateTopMenuMoney();
            }
            chipLabel.text = N_Utils.makeMoneyString(_userAccount, 5, 1);
            chipLabel.Commit();
        }
    }


    void Start()
    {
        myTransform = transform;
        photoShader  = Shader.Find("tk2d/BlendVertexColor");
        userPic = myTransform.Find("profile").Find("pic").GetComponent<Renderer>();
        userName = myTransform.Find("profile").Find("name").GetComponent<SysFontText>();
        myPicAni = myTransform.Find("profile").Find("myPicAni").gameObject;
        myPicAni.SetActive(false);
        sitAni =  myTransform.Find("profile").Find("sitAni").gameObject;
        sitAni.SetActive(false);
        chipLabel = myTransform.Find("profile").Find("chip").GetComponent<tk2dTextMesh>();
        chipLabel.text = "0";
        chipLabel.Commit();
        profileObj = myTransform.Find("profile").gameObject;
        profileObj.SetActive(false);
        // Strips "user" from the name and parses the rest, so a name not of the form userN makes
        // the conversion throw.
        seatIndex = (sbyte)System.Convert.ToInt16(name.Replace("user", string.Empty));
        
        // The parent must carry SicboUserInfoManager, because sit clicks and seat changes call
        // back into it.
        sicbouserManager = myTransform.parent.GetComponent<SicboUserInfoManager>();
        // Captured before any avatar replaces it, so empty seats can restore it.
        defaultPic = userPic.material;
        userAni = myTransform.Find("profile").Find("userAni").GetComponent<tk2dSpriteAnimator>();
        // This completion callback drives the achievement chain in aniComplete.
        userAni.AnimationCompleted = this.aniComplete;
        userAni.gameObject.SetActive(false);
        hotPlayer = myTransform.Find("profile").Find("hotPlayer").gameObject;
        hotPlayer.SetActive(false);
        mvpPlayer = myTransform.Find("profile").Find("mvpPlayer").gameObject;
        mvpPlayer.SetActive(false);
        fireAni = myTransform.Find("profile").Find("fireAni").GetComponent<SkeletonAnimation>();
        // Forces the fire effect's local y to -34 and keeps x and z.
        fireAni.transform.localPosition = new Vector3(fireAni.transform.localPosition.x, -34f, fireAni.transform.localPosition.z);
        fireAni.gameObject.SetActive(false);
        Transform gage = myTransform.Find("profile").Find("gage");
        for (int i = 0; i < 10; i++)
        {
            winGage[i] = gage.Find("bar" + i).gameObject;
            winGage[i].SetActive(false);
        }
        
    }
    
    void Update()
    {
        if (isNetLocked == false)
        {
            popAchieveQueue();
        }
    }

    /// <summary>
    /// Holds MPSC_ACHIEVEMENT_INFO, SICBO_BANKRUP or SICBO_REBUY objects; 10 is only the initial
    /// capacity.
    /// </summary>
    Queue<object> achieveQueue = new Queue<object>(10);

    /// <summary>
    /// Dequeues one event, starts its animation and returns it, or returns null when the queue is
    /// empty. Dispatch compares exact runtime types, so an object of any other type is dropped
    /// without an animation and without taking the lock.
    /// </summary>
    private object popAchieveQueue()
    {
        object pck = achieveQueue.Count > 0 ? achieveQueue.Dequeue() : null;
        if (pck != null)
        {
            Type type = pck.GetType();
            if (type == typeof(MPSC_ACHIEVEMENT_INFO))
            {
                showAchieveAni(pck as MPSC_ACHIEVEMENT_INFO);
            }
            else if (type == typeof(SICBO_BANKRUP))
            {
                showBankrup();
            }
            else if (type == typeof(SICBO_REBUY))
            {
                showRebuy();
            }
        }
        return pck;
    }

    /// <summary>
    /// Takes the lock so Update waits for aniComplete.
    /// </summary>
    private void showRebuy()
    {
        playAnimation(UserAniType.rebuy);
        isNetLocked = true;
    }

    /// <summary>
    /// Takes the lock so Update waits for aniComplete.
    /// </summary>
    private void showBankrup()
    {
        playAnimation(UserAniType.pasan);
        isNetLocked = true;
    }

    private void showAchieveAni(MPSC_ACHIEVEMENT_INFO pck)
    {
        // Only share types 4 and 1 have an animation; any other type releases the lock so the next
        // queued event can play.
        if (pck.bShareType == 4)
        {
            playAnimation(UserAniType.bigwin);
        }
        else if (pck.bShareType == 1)
        {
            playAnimation(UserAniType.levelup);
        }
        else
        {
            isNetLocked = false;
            return;
        }
        isNetLocked = true;
    }

    /// <summary>
    /// Returns 0 when the seat has no data, and the callers treat 0 as no user.
    /// </summary>
    public int getUserNo()
    {
        if (userData != null)
        {
            return userData.nUserNo;
        }
        return 0;
    }

    /// <summary>
    /// The seat counts as occupied when the user number is non-zero and any of the state bits in
    /// mask 14 (binary 1110) is set; otherwise it is shown empty with its sit button visible. For
    /// the local user, it also records the seat globally and tells the manager, whose setSitAni
    /// then sees a seat of 0 or more and switches every button to invite mode. When p_userBet is
    /// given, it replaces the bet slots by reference.
    /// </summary>
    public void setUserProfile(MS_SeatData p_data, tk2dUIItem p_sitBt, long[] p_userBet = null)
    {
        if (sndPlayer == null)
        {
            sndPlayer = FindObjectOfType<N_SoundPlayer>();
        }
        Debug.Log("setUserProfile userId " + p_data.nUserNo + " seat no " + seatIndex);
        sitBt = p_sitBt;
        if (p_userBet != null)
        {
            userBetChip = p_userBet;
        }

        // Makes the seat's sit button send its click messages to this profile.
        p_sitBt.sendMessageTarget = gameObject;


        if (p_data.nUserNo != 0 && (p_data.dwSeatState & 14u) > 0)
        {
            if (p_data.nUserNo == GlobalData.g_iMyUserNo)
            {
                GlobalData.g_bMySeat = seatIndex;
                sicbouserManager.onMySeat();
                sicbouserManager.setSitAni();
            }
            userData = p_data;
            p_sitBt.gameObject.SetActive(false);
            profileObj.SetActive(true);
            userAccount = p_data.n64InplayMoney;
            userName.Text = p_data.osNickName;
            // picUrl is only ever set to empty, so this branch runs on every occupied update.
            if(string.IsNullOrEmpty(picUrl) || (userData != null && userData.nUserNo != p_data.nUserNo))
            {
                StartCoroutine(loadImg(userPic));
            }
            
            if (GlobalData.g_iMyUserNo == p_data.nUserNo)
            {
                myPicAni.SetActive(true);
            }
        }
        else
        {
            // Empty seat: userData still takes the packet, so userNo reports whatever user number
            // the packet holds.
            userPic.material = defaultPic;
            profileObj.SetActive(false);
            p_sitBt.gameObject.SetActive(true);
            userData = p_data;
        }

        if (userData != null)
        {
            // Both branches leave userData non-null, so the rank badge is attached to occupied and
            // empty seats alike.
            Transform title = CPopupManager.Instance.attachRankPre(userPic.transform, new Vector3(-0.017f, 0.418f, -0.0005f), userData.wUserRank);
            if (title != null)
                title.localScale = new Vector3(0.0143f, 0.0143f, 1f);
        }
    }

    /// <summary>
    /// userData is cleared before the balance is zeroed, so the setter sees user number 0 and
    /// treats the seat as not the local user's.
    /// </summary>
    public void leaveSit()
    {
        userData = null;
        userBetChip = new long[35];
        userAccount = 0;
        userPic.material = defaultPic;
        profileObj.SetActive(false);
        sitBt.gameObject.SetActive(true);
        picUrl = string.Empty;
    }

    /// <summary>
    /// Stops every coroutine on this profile, including pending gain-money displays, then releases
    /// the lock and empties the queue.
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
    /// The object is enabled and the skeleton reset before the "sit" animation name is set.
    /// </summary>
    public void playSitAni()
    {
        sitAni.SetActive(true);
        SkeletonAnimation ani = sitAni.GetComponent<SkeletonAnimation>();
        ani.Reset();
        ani.AnimationName = "sit";
    }

    /// <summary>
    /// Only one emoticon at a time: the previous one is destroyed first. The close handler clears
    /// the reference; if creating or showing it throws, the reference is dropped and the exception
    /// is swallowed.
    /// </summary>
    public void SetEmoticon(string sprName)
    {
        if (popemo != null)
        {
            popemo.DestroyNow();
        }
        try
        {
            popemo = CPopupManager.Instance.CreateEmoticon(sprName, transform, Vector3.zero);
            popemo.OnClose += (CPopupBase obj) => { popemo = null; };
            popemo.Show();
        }
        catch (Exception)
        {
            popemo = null;
        }
    }


    /// <summary>
    /// The coroutine yields once, and the texture arrives in the client's callback. The callback
    /// swaps in a new material with the photo shader only on success, with a real texture and a
    /// live renderer.
    /// </summary>
    IEnumerator loadImg(Renderer p_Texture)
    {
        picUrl = string.Empty;
        AndroidManager.Instance.mgasclient.CasinoLoadAvatar(WWW.EscapeURL(userData.nUserNo.ToString()), (RESULT result, string aText, Texture2D aTexture) =>
        {

            if (result == RESULT.SUCCESS && !aTexture.isBogus() && p_Texture != null)
            {
                p_Texture.material = new Material(photoShader);
                p_Texture.material.mainTexture = aTexture;
            }
        });
        yield return 0;
    }

    /// <summary>
    /// Ignored while a sit request is pending or the local user already has a seat. Otherwise it
    /// sends a sit-down request for this seat, sets the shared pending flag and arms a 3-second
    /// checker that names sitPackSendInterval; an earlier checker object is destroyed first.
    /// </summary>
    public void sitButtonClick()
    {
        if (sicbouserManager.isSitPacketSended == true) return;
        Debug.Log("OnClickSit");
        if (GlobalData.g_bMySeat != -1) return;

        AudioManager.Instance.SetSound((int)SoundDefineType.FNameType.SFX_UI_BTN, false, false, 0.0f);


        MPCS_SitDownReq packet = new MPCS_SitDownReq();
        packet.HWord = FPPacket_R.HPD_PLAY_R;
        packet.LWord = FPPacket_R.MPCS_SITDOWN_REQ_TAG;
        packet.bType = 1;
        packet.bAutoSitdownType = 0;
        packet.cSeat = seatIndex;
        NetworkManager.SendPacketToGame(packet);
        sicbouserManager.isSitPacketSended = true;
        if (timeCheckerObj)
        {
            Destroy(timeCheckerObj);
        }
        timeCheckerObj = new GameObject();
        timeCheckerObj.AddComponent<N_TimeChecker>().timeCheckStart(this.gameObject, 3f, "sitPackSendInterval");
    }

    /// <summary>
    /// Named in the checker call above; clears the pending flag so sitting can be tried again.
    /// </summary>
    void sitPackSendInterval()
    {
        sicbouserManager.isSitPacketSended = false;
    }

    /// <summary>
    /// winCount 0 lights no bars, because i &lt;= -1 never holds; winCount 3 lights bars 0 to 2,
    /// and 10 or more lights all ten. The fire animation is "1" for 5 to 6, "2" for 7 to 8 and "3"
    /// for 9 or more, and it is hidden below 5.
    /// </summary>
    public void setWinGage(byte winCount)
    {
        for (int i = 0; i < winGage.Length; i++)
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
        if (winCount >= 5 && winCount <= 6)
        {
            fireAni.gameObject.SetActive(true);
            fireAni.AnimationName = "1";
            fireAni.Reset();
        }
        else if (winCount >= 7 && winCount <= 8)
        {
            fireAni.gameObject.SetActive(true);
            fireAni.AnimationName = "2";
            fireAni.Reset();
        }
        else if (winCount >= 9)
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


    public enum UserAniType
    {
        rebuy = 0x00,
        pasan,
        bigwin,
        levelup
    }

    /// <summary>
    /// Events play in arrival order as the lock allows.
    /// </summary>
    public void addAchievement(object pck)
    {
        achieveQueue.Enqueue(pck);
    }

    /// <summary>
    /// Hides the animator and plays the next queued event. The lock stays set if that event started
    /// an animation, and it is released when the queue was empty.
    /// </summary>
    private void aniComplete(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
    {
        userAni.gameObject.SetActive(false);
        if (popAchieveQueue() == null)
        {
            isNetLocked = false;
        }
    }


    /// <summary>
    /// Shows the animator and plays the clip named after the type; completion comes back through
    /// aniComplete.
    /// </summary>
    public void playAnimation(UserAniType aniType)
    {
        userAni.gameObject.SetActive(true);
        if (aniType == UserAniType.rebuy)
        {
            userAni.Play("rebuy");
        }
        else if (aniType == UserAniType.bigwin)
        {
            userAni.Play("bigwin");
        }
        else if (aniType == UserAniType.levelup)
        {
            userAni.Play("levelup");
        }
        else if (aniType == UserAniType.pasan)
        {
            userAni.Play("pasan");
        }
    }

    /// <summary>
    /// Guests get the guest prompt instead of the invitation popup.
    /// </summary>
    public void inviteButtonClick()
    {
        if (LobbyManager.Instance.bGuest == true)
        {
            ButtonManager.Instance.GeustPeristalsis(null);
            return;
        }
        CPopupManager.Instance.ShowGameInvitation();
    }

    /// <summary>
    /// A zero gain shows nothing.
    /// </summary>
    public void showGainMoney(long p_GainMoney)
    {
        if (p_GainMoney == 0)
            return;
        StartCoroutine(showGainMoneyInterval(p_GainMoney));
    }

    /// <summary>
    /// After 0.5 seconds, spawns the amount text at the seat, fades it, floats it 50 units up over
    /// 1.5 seconds, and destroys it 3.3 seconds after it spawned.
    /// </summary>
    IEnumerator showGainMoneyInterval(long p_GainMoney)
    {
        yield return new WaitForSeconds(0.5f);
        Transform gainMoneyObj = Instantiate(gainMoneyPre) as Transform;
        gainMoneyObj.parent = myTransform;
        gainMoneyObj.localPosition = Vector3.zero;
        gainMoneyObj.GetComponent<N_tk2dFadeOut>().spriteFadeOutInTime(1f, 0.5f);
        gainMoneyObj.GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_GainMoney, GameManager.eMoneyPrintType.MONEY_TYPE_SHORT);
        Destroy(gainMoneyObj.gameObject, 3.3f);
        HotweenAnimation.MoveTo(gainMoneyObj, Vector3.up * 50f, 0f, 1.5f, EaseType.EaseInOutBack);
        yield return new WaitForSeconds(1.5f);
    }

    public void showAccount()
    {
        PopupManager.Instance.showUserAccount(userNo);
    }

}

/// <summary>
/// Marker type with no data; queued through addAchievement to play the "pasan" animation.
/// </summary>
public class SICBO_BANKRUP
{

}
    
/// <summary>
/// Marker type with no data; queued through addAchievement to play the "rebuy" animation.
/// </summary>
public class SICBO_REBUY
{

}
