/*
 * Shows one seat's picture, name, social point and rank, or an invite button when the seat is
 * empty. KittiesUserManager passes a record to setUserData. A new user triggers a horizontal flip
 * that swaps the contents midway. A higher point for the same user floats the gain above the
 * profile, and a rank improvement into the top three also plays a celebration effect. Emoticons
 * and the rank badge are attached through CPopupManager.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class KittiesUserProfile : MonoBehaviour
{
    /// <summary>
    /// The user number last shown. It is -1 before the first update and 0 while the seat is empty;
    /// the manager's lookups by user number compare against it.
    /// </summary>
    public int userNo = -1;
    public Renderer userPic;
    private Shader photoShader;
    
    private Transform myTransform;
    private SysFontText userName;
    private tk2dTextMesh chipLabel;
    private long _userAccount;
    private Transform profileObj;

    private Material defaultPic;
    private KittiesUserManager userManager;

    private Material picMaterial;

    private GameObject myProfileBg;
    private GameObject rankObj;
    private GameObject rankBgObj;
    public GameObject inviteBt;
    private KittiesUserData userData;
    private KittiesUserData userTData;
    /// <summary>
    /// The rank at the last gain. A user change resets it to 10, so the next gain counts as a rank
    /// improvement.
    /// </summary>
    private int tRankNum = 10;

    private Transform effObj;

    private KittiesRillManager rillManager;

    private string[] userEffAnimName = new string[]{"great", "great2", "great3"};
    

    /// <summary>
    /// Setting this also redraws the chip label through makeMoneyString, passing 5.
    /// </summary>
    public long userAccount
    {
        get
        {
            return _userAccount;
        }
        set
        {
            _userAccount = value;
            chipLabel.text = N_Utils.makeMoneyString(_userAccount, 5);
            chipLabel.Commit();
        }
    }

    private CPopEmoticon popemo;
	
	// Use this for initialization
	void Start ()
    {
        myTransform = transform;
        profileObj = myTransform.Find("profile");
        photoShader = Shader.Find("tk2d/BlendVertexColor");
        picMaterial = new Material(photoShader);
        userPic = profileObj.Find("pic").GetComponent<Renderer>();
        userName = profileObj.Find("name").GetComponent<SysFontText>();
        chipLabel = myTransform.Find("profile").Find("account").GetComponent<tk2dTextMesh>();
        chipLabel.text = "0";
        chipLabel.Commit();
        // bg is moved out from under profile so it stays visible when profileObj is hidden for an
        // empty seat. myBg is moved too and is toggled on its own.
        rankBgObj = profileObj.Find("bg").Find("rankBg").gameObject;
        profileObj.Find("bg").parent = myTransform;
        myProfileBg = profileObj.Find("myBg").gameObject;
        myProfileBg.transform.parent = myTransform;
        myProfileBg.SetActive(false);
        rankObj = profileObj.Find("rank").gameObject;
        userManager = FindObjectOfType<KittiesUserManager>();
        // The picture's starting material is kept as the fallback when no texture is available.
        defaultPic = userPic.material;
    }
    
    // Update is called once per frame
    void Update ()
    {
	   
	}

    public void setPicTexture(Texture2D p_texture)
    {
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
    /// A different user stops all coroutines, including a pending flip or gain popup, then starts a
    /// flip that applies userTData midway, and returns false. For the same user, a point above the
    /// displayed one floats the difference and returns true. Example: shown 200, new 350 at rank 2
    /// with tRankNum 3 floats 150, sets bigUser and stores rank 2.
    /// </summary>
    public bool setUserData(KittiesUserData p_data, bool p_isSkip = false)
    {
        userTData = p_data;
        bool changedData = false;
        if (p_data.userNo != this.userNo)
        {
            tRankNum = 10;
            StopAllCoroutines();
            StartCoroutine(changeAni());

            return changedData;
        }
        else
        {
            bool bigUser = false;
            if (this.userAccount < p_data.userSocialPoint)
            {
                this.showGainMoney(p_data.userSocialPoint - this.userAccount, p_isSkip);
                if ((p_data.userSocialPoint - this.userAccount) != 0 )
                    changedData = true;
            }

            if (changedData)
            {
                Debug.Log("userData.rank " + tRankNum + " p_data.rank " + p_data.rank);
                if(tRankNum > p_data.rank)
                    bigUser = true;

                tRankNum = p_data.rank;
            }
            changeProfile(p_data, bigUser);
            return changedData;
        }
    }

    /// <summary>
    /// Narrows the x scale from 1 in ten frames of 0.1, swaps in userTData, and widens over ten
    /// more frames. It then sets the scale to exactly one to clear float rounding from the repeated
    /// steps.
    /// </summary>
    IEnumerator changeAni()
    {
        int tFrame = 10;
        float scaleValue = 1f;
        for (int i = 0; i < 10; i++)
        {
            myTransform.localScale = new Vector3(1f * scaleValue, 1f, 1f);
            scaleValue -= (1f / tFrame);
            yield return 0;
        }
        changeProfile(userTData);
        for (int i = 0; i < 10; i++)
        {
            myTransform.localScale = new Vector3(1f * scaleValue, 1f, 1f);
            scaleValue += (1f / tFrame);
            yield return 0;
        }
        myTransform.localScale = Vector3.one;
    }

    void changeProfile(KittiesUserData p_data, bool b_userEff = false)
    {
        Debug.Log("changeProfile Ani !! b_userEff " +b_userEff);
        if (p_data != null && p_data.userNo != 0)
        {
            rankObj.SetActive(true);
            rankObj.GetComponent<tk2dTextMesh>().text = p_data.rank.ToString();

            inviteBt.SetActive(false);
            profileObj.gameObject.SetActive(true);
            setPicTexture(p_data.userPicTexture);
            userName.Text = p_data.name;
			// The clamp writes 0 into the passed record itself, which is the manager's stored
			// object.
			if(p_data.userSocialPoint < 0)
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
            }


            // The effect plays only for ranks 1 to 3 after a rank improvement. Any earlier effect
            // object is destroyed first. Rank 1 uses the last entry of userEffAnimName and rank 3
            // the first.
            if (p_data.rank < 4 && b_userEff == true)
            {
                Debug.Log("changeProfile Ani !! ");
                if (effObj != null)
                {
                    Destroy(effObj.gameObject);
                }

                effObj = userManager.userEffAnim();
                Spine.Unity.SkeletonAnimation anim = effObj.GetComponent<Spine.Unity.SkeletonAnimation>();
                if (p_data.rank == 1)
                {
                    effObj.parent = profileObj.transform;
                    effObj.localPosition = new Vector3(0f, -16.25f, -5f);
                    anim.state.SetAnimation(0, userEffAnimName[2], false);
                }
                else if (p_data.rank == 2)
                {
                    effObj.parent = profileObj.transform;
                    effObj.localPosition = new Vector3(0f, -16.25f, -5f);
					anim.state.SetAnimation(0,userEffAnimName[1], false);
                }
                else if (p_data.rank == 3)
                {
                    effObj.parent = profileObj.transform;
                    effObj.localPosition = new Vector3(0f, -16.25f, -5f);
					anim.state.SetAnimation(0,userEffAnimName[0], false);
                }
            }
        }
        else
        {
            // Empty seat or null record. The invite button is moved to this profile's local
            // position so it shows in place of the profile.
            myProfileBg.SetActive(false);
            userName.Text = "invite";
            setPicTexture(null);
            chipLabel.text = string.Empty;
            userNo = 0;
            if (!LobbyManager.Instance.bGuest)
            {
                profileObj.gameObject.SetActive(false);
                inviteBt.transform.localPosition = myTransform.localPosition;
                inviteBt.SetActive(true);
            }
            else
            {
                profileObj.gameObject.SetActive(false);
                inviteBt.transform.localPosition = myTransform.localPosition;
                inviteBt.SetActive(true);
            }
        }
        userData = p_data;
        
        if (userData != null)
        {
            // The rank badge is attached for every non-null record, empty seats included, and
            // scaled down to fit the picture.
            Transform RankModule = CPopupManager.Instance.attachRankPre(userPic.transform, new Vector3(-0.02f, 0.500f, -0.01f), userData.gameRank);
            if (RankModule != null)
            {
                RankModule.localScale = new Vector3(0.0147058f, 0.0147058f, 1f);
            }

        }

    }

    /// <summary>
    /// Keeps one emoticon per profile. The previous one is destroyed, the reference clears itself
    /// on close, and a failure while creating or showing leaves no reference.
    /// </summary>
    public void SetEmoticon(string sprName)
    {
        if (popemo != null)
        {
            popemo.DestroyNow();
        }
        try
        {
            popemo = CPopupManager.Instance.CreateEmoticon(sprName, this.transform, Vector3.zero);
            popemo.OnClose += (obj) =>
                {
                    popemo = null;
                };
            popemo.Show();
        }
        catch (Exception)
        {
            popemo = null;
        }
    }

    public void showAccount()
    {
        PopupManager.Instance.showUserAccount(userNo);

    }

    public Transform gainMoneyPre;
    public Transform pirateBullet;

    /// <summary>
    /// A zero gain shows nothing. Otherwise the floating amount appears after half a second.
    /// </summary>
    public void showGainMoney(long p_GainMoney, bool p_isSkip = false)
    {
        if (p_GainMoney == 0)
            return;
        if (!p_isSkip)
        { 
            this.shotBullet();
        }

        StartCoroutine(showGainMoneyInterval(p_GainMoney));
    }

    public void shotBullet()
    {
    }

   
    /// <summary>
    /// Spawns the amount as a child text on this profile's layer and fades it in and out. It moves
    /// 50 units up over 1.5 seconds and is destroyed after 3.3 seconds.
    /// </summary>
    IEnumerator showGainMoneyInterval(long p_GainMoney)
    {
        yield return new WaitForSeconds(0.5f);
        Transform gainMoneyObj = UnityEngine.Object.Instantiate(gainMoneyPre) as Transform;
        gainMoneyObj.gameObject.layer = gameObject.layer;
        gainMoneyObj.parent = myTransform;
        gainMoneyObj.localPosition = Vector3.back;

        gainMoneyObj.GetComponent<N_tk2dFadeOut>().spriteFadeOutInTime(1.0f, 0.5f);
        gainMoneyObj.GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_GainMoney, GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);
        Destroy(gainMoneyObj.gameObject, 3.3f);
        HotweenAnimation.MoveTo(gainMoneyObj, Vector3.up * 50.0f + Vector3.back, 0, 1.5f, Holoville.HOTween.EaseType.Linear);

        yield return new WaitForSeconds(1.5f);
    }
}
