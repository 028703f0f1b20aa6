/*
 * Draws one seat's profile: picture, name, rank, social-point counter, and an invite button for an
 * empty seat. ZeusUserManager calls setUserData with the seat's record. A different user number
 * starts a horizontal flip that swaps the content at its midpoint. The same user is updated in
 * place: a gain label floats up when the social point rose, and a rank effect plays when the rank
 * also improved into the top three. Start finds child objects by path, so every later call needs
 * Start to have run.
 */
using Holoville.HOTween;
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class ZeusUserProfile : MonoBehaviour
{
    public Renderer userPic;
    Shader photoShader;
    Transform myTransform;
    private SysFontText userName;
    private tk2dTextMesh chipLabel;
    /// <summary>
    /// The userAccount setter also redraws chipLabel, which Start assigns.
    /// </summary>
    private long _userAccount;
    private Transform profileObj;
    private Material defaultPic;
    /// <summary>
    /// The user number now shown: -1 until first set and 0 for an empty seat. ZeusUserManager finds
    /// profiles by this value.
    /// </summary>
    public int userNo = -1;

    private ZeusUserManager userManager;
    Material picMaterial;

    GameObject myProfileBg;
    GameObject rankObj;
    GameObject ProfileBg;
    GameObject goUserBox;
    public GameObject inviteBt;

    ZeusUserData userData;
    /// <summary>
    /// The record waiting to be applied at the midpoint of changeAni.
    /// </summary>
    ZeusUserData userTData;
    Transform effObj;

    CPopEmoticon popemo;

    public Transform gainMoneyPre;
    public Transform pirateBullet;

    ZeusRillManager rillManager;

    public long userAccount
    {
        get
        {
            return _userAccount;
        }
        set
        {
            _userAccount = value;
            chipLabel.text = N_Utils.makeMoneyString(_userAccount,5,0);
            chipLabel.Commit();
        }
    }
    /// <summary>
    /// The local position the user box gets for every seat except this client's own.
    /// </summary>
    private Vector3 userBoxUserPos = new Vector3(14.83551f, 24.1f, -0.001f);

    /// <summary>
    /// The last rank seen for this user. It is reset to 10 when the user changes, so the first gain
    /// afterwards always counts as a climb, since ranks run from 1 to 6.
    /// </summary>
    int tRankNum = 10;
    /// <summary>
    /// Indexed in reverse of rank: rank 1 plays great3 and rank 3 plays great.
    /// </summary>
    string[] userEffAnimName = new string[]{"great","great2","great3"};
    void Start()
    {
        myTransform = transform;
        profileObj = myTransform.Find("profile");

        photoShader = Shader.Find("tk2d/BlendVertexColor");
        // Each profile gets its own material for downloaded pictures; the renderer's starting
        // material is kept as the fallback.
        picMaterial = new Material(photoShader);

        userPic = profileObj.Find("pic").GetComponent<Renderer>();
        userName = profileObj.Find("name").GetComponent<SysFontText>();

        chipLabel = myTransform.Find("profile").Find("account").GetComponent<tk2dTextMesh>();
        chipLabel.text = "0";
        chipLabel.Commit();

        goUserBox = base.transform.Find("profile/bg/userBox").gameObject;

        rankObj = profileObj.Find("rank").gameObject;
        myProfileBg = profileObj.Find("myBg").gameObject;
        myProfileBg.transform.parent = myTransform;
        myProfileBg.SetActive(false);

        userManager = FindObjectOfType<ZeusUserManager>();

        defaultPic = userPic.material;
        goUserBox.SetActive(false);
    }

    void Update()
    {

    }

    public void setPicTexture(Texture2D p_texture)
    {
        // A null texture restores the default material.
        if (p_texture != null)
        {
            userPic.material = picMaterial;
            userPic.material.mainTexture = p_texture;
        }
        else
        {
            userPic.material = defaultPic;
        }
    }

    /// <summary>
    /// For an unchanged user, the gain is the record's social point minus the shown value. For
    /// example, shown 200 and record 350 floats 150 and returns true. A smaller rank number than
    /// the stored one, such as 4 to 2, plays the top-three effect. A new user stops every running
    /// coroutine, pending gain labels included, starts the flip, and returns false.
    /// </summary>
    public bool setUserData(ZeusUserData p_data, bool p_isSkip = false)
    {
        userTData = p_data;
        bool isPlayMoneyGain = false;
        if (p_data.userNo != userNo)
        {

            tRankNum = 10;
            StopAllCoroutines();
            StartCoroutine(changeAni());
        }
        else
        {
            bool isUserAttack = false;

            if (userAccount < p_data.userSocialPoint)
            {
                showGainMoney(p_data.userSocialPoint - userAccount, p_isSkip);

                if (p_data.userSocialPoint - userAccount != 0)
                {
                    isPlayMoneyGain = true;
                }
            }

            if (isPlayMoneyGain)
            {
                Debug.Log("userData.rank " + tRankNum + " p_data.rank " + p_data.rank);
                if (tRankNum > p_data.rank)
                {
                    isUserAttack = true;
                }
                tRankNum = p_data.rank;

                
            }
            changeProfile(p_data, isUserAttack);
        }
        return isPlayMoneyGain;
    }

    /// <summary>
    /// Shrinks x scale from 1 by 0.1 per frame for ten frames, applies the pending record, grows
    /// back over ten frames, and then sets exactly 1 to absorb float drift.
    /// </summary>
    IEnumerator changeAni()
    {
        int tFrame = 10;
        float scaleValue = 1;
        for (int i = 0; i < 10; i++)
        {
            myTransform.localScale = new Vector3(1f * scaleValue, 1f, 1f);
            scaleValue -= 1f / tFrame;

            yield return 0;
        }

        changeProfile(userTData);

        for (int i = 0; i < 10; i++)
        {

            myTransform.localScale = new Vector3(1f * scaleValue, 1f, 1f);
            scaleValue += 1f / tFrame;

            yield return 0;
        }

        myTransform.localScale = Vector3.one;

    }

    /// <summary>
    /// A seated user gets picture, name, rank and points. A null record or a user number of 0
    /// clears the widgets and places the invite button at this profile's local position.
    /// </summary>
    void changeProfile(ZeusUserData p_data, bool b_userEff = false)
    {
        Debug.Log("changeProfile Ani !! b_userEff " + b_userEff);
        if (p_data != null && p_data.userNo != 0)
        {
            rankObj.SetActive(true);
            rankObj.GetComponent<tk2dTextMesh>().text = p_data.rank.ToString();
            inviteBt.SetActive(false);
            goUserBox.SetActive(true);

            userPic.gameObject.SetActive(true);
            profileObj.gameObject.SetActive(true);

            setPicTexture(p_data.userPicTexture);

            userName.Text = p_data.name;

            // The clamp writes into the shared record, so later sorts see 0 instead of a negative
            // value for this seated user.
            if (p_data.userSocialPoint < 0)
            {
                p_data.userSocialPoint = 0;
            }
            userAccount = p_data.userSocialPoint;

            userNo = p_data.userNo;

            if (userNo == GlobalData.g_iMyUserNo)
            {
                myProfileBg.SetActive(true);
            }
            else
            {
                myProfileBg.SetActive(false);
                goUserBox.transform.localPosition = userBoxUserPos;
            }

            // The effect needs a rank of 1 to 3 and a climb reported by setUserData. Any existing
            // effect is destroyed first, so at most one stays attached.
            if(p_data.rank < 4 && b_userEff == true)
            {
                Debug.Log("changeProfile Ani !! ");
                if(effObj != null)
                {
                    Destroy(effObj.gameObject);
                }
                effObj = userManager.userEffAnim();
                SkeletonAnimation skEff = effObj.GetComponent<SkeletonAnimation>();
                if(p_data.rank == 1)
                {
                    effObj.parent = profileObj.transform;
                    effObj.localPosition = new Vector3(0f, -16.25f,-5);
                    skEff.state.SetAnimation(0, userEffAnimName[2], false);
                }    
                else if(p_data.rank == 2)
                {
                    effObj.parent = profileObj.transform;
                    effObj.localPosition = new Vector3(0f, -16.25f, -5);
                    skEff.state.SetAnimation(0, userEffAnimName[1], false);
                }
                else if(p_data.rank == 3)
                {
                    effObj.parent = profileObj.transform;
                    effObj.localPosition = new Vector3(0f, -16.25f, -5);
                    skEff.state.SetAnimation(0, userEffAnimName[0], false);
                }
            }
        }
        else
        {
            goUserBox.transform.localPosition = userBoxUserPos;
            myProfileBg.SetActive(false);
            userName.Text = string.Empty;
            setPicTexture(null);
            chipLabel.text = string.Empty;
            userNo = 0;

            if(!LobbyManager.Instance.bGuest)
            {
                profileObj.gameObject.SetActive(true);
                userPic.gameObject.SetActive(false);

                inviteBt.transform.localPosition = myTransform.localPosition;
                rankObj.SetActive(false);
                inviteBt.SetActive(true);
                goUserBox.SetActive(false);
            }
            else
            {
                profileObj.gameObject.SetActive(true);
                userPic.gameObject.SetActive(false);

                inviteBt.transform.localPosition = myTransform.localPosition;
                rankObj.SetActive(false);
                inviteBt.SetActive(true);
                goUserBox.SetActive(false);
            }
        }

        userData = p_data;

        if (userData != null)
        {   
            // The rank badge is attached for any non-null record, empty seats included.
            Transform attachObj = CPopupManager.Instance.attachRankPre(userPic.transform, new Vector3(-0.021f, 0.428f, -0.010f), userData.gameRank);
            if (attachObj != null)
            {
                attachObj.localScale = new Vector3(0.0147f, 0.0147f, 1f);
            }

        }
    }

    /// <summary>
    /// Replaces any open emoticon. OnClose clears the reference so a closed popup is not destroyed
    /// again, and if creation throws, the reference is cleared and the error is swallowed.
    /// </summary>
    public void SetEmoticon(string sprName)
    {
        if (popemo != null)
            popemo.DestroyNow();

        try
        {
            popemo = CPopupManager.Instance.CreateEmoticon(sprName, transform, Vector3.zero);
            popemo.OnClose += (obj) =>
            {
                popemo = null;
            };
            popemo.Show();
        }
        catch (System.Exception)
        {
            popemo = null;
        }
    }

    public void showAccount()
    {
        PopupManager.Instance.showUserAccount(userNo, null);
    }

    public void showGainMoney(long p_GainMoney, bool p_isSkip = false)
    {
        // A zero gain does nothing; p_isSkip only skips shotBullet, and the label still appears.
        if (p_GainMoney == 0)
        {
            return;
        }

        if (!p_isSkip)
        {
            shotBullet();
        }

        StartCoroutine(showGainMoneyInterval(p_GainMoney));
    }

    public void shotBullet()
    {
    }

    /// <summary>
    /// After 0.5 s, spawns a label under this profile and starts its fade. It is moved toward a
    /// point 50 units up over 1.5 s and destroyed 3.3 s after it was spawned.
    /// </summary>
    IEnumerator showGainMoneyInterval(long p_GainMoney)
    {
        yield return new WaitForSeconds(0.5f);

        Transform gainMoneyObj = Instantiate(gainMoneyPre) as Transform;
        // Copying this object's layer lets the same camera render the label.
        gainMoneyObj.gameObject.layer = gameObject.layer;
        gainMoneyObj.parent = myTransform;
        gainMoneyObj.localPosition = Vector3.back;

        gainMoneyObj.GetComponent<N_tk2dFadeOut>().spriteFadeOutInTime(1f, 0.5f);

        gainMoneyObj.GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_GainMoney, GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);
        Destroy(gainMoneyObj.gameObject, 3.3f);

        HotweenAnimation.MoveTo(gainMoneyObj, Vector3.up * 50f + Vector3.back, 0f, 1.5f, EaseType.AnimationCurve, null);
        yield return new WaitForSeconds(1.5f);
    }
}
