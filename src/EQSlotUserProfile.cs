/*
 * Shows one seat's player on the table: picture, name, chip count and rank badge, or an invite
 * button when the seat is empty. setUserData is the entry point. A new player triggers a
 * horizontal flip that swaps the content at its midpoint through changeProfile, while the same
 * player gets a floating gain popup when the count rises. The class also hosts emoticon popups and
 * opens the account view for the shown user.
 */
using System;
using UnityEngine;
using System.Collections;

public class EQSlotUserProfile : MonoBehaviour {
    
    public Transform gainMoneyPre;
    public Renderer userPic;
    Shader photoShader ;
    Transform myTransform;
    public int userNo = -1;
    SysFontText userName;
    tk2dTextMesh chipLabel;
    long _userAccount;
    Transform profileObj;
    Material defaultPic;
    EQUserManager userManager;
    Material picMaterial;
    GameObject myProfileBg;
    GameObject rankObj;
    public GameObject inviteBt;
    EQSlotUserData userData;
    EQSlotUserData userTData;
	CPopEmoticon popemo;
	void Start () {
        myTransform = transform;
        profileObj = myTransform.Find("profile");
        photoShader = Shader.Find("tk2d/BlendVertexColor");
        picMaterial = new Material(photoShader);
        
        userPic = profileObj.Find("pic").GetComponent<Renderer>();
        userName = profileObj.Find("name").GetComponent<SysFontText>();
        chipLabel = myTransform.Find("profile").Find("account").GetComponent<tk2dTextMesh>();
        chipLabel.text = "0";
        chipLabel.Commit();
        // bg and myBg are moved out of profile onto the root, so hiding profileObj for an empty
        // seat does not hide them; myBg is switched separately.
        profileObj.Find("bg").parent = myTransform;
        myProfileBg = profileObj.Find("myBg").gameObject;
        myProfileBg.transform.parent = myTransform;
        myProfileBg.SetActive(false);
        rankObj = profileObj.Find("rank").gameObject;
        userManager = FindObjectOfType<EQUserManager>();
        // The material assigned in the scene is kept so that setPicTexture(null) can restore it.
        defaultPic = userPic.material;

    }

    /// <summary>
    /// Holds the last shown userSocialPoint; setting it rewrites and commits the chip label.
    /// </summary>
    public long userAccount
    {
        get
        {
            return this._userAccount;
        }
        set
        {
            this._userAccount = value;
            chipLabel.text = N_Utils.makeMoneyString((this._userAccount));
            chipLabel.Commit();
        }
    }

    // Update is called once per frame
    void Update () {
	    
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

    public void setUserData(EQSlotUserData p_data)
    {

        userTData = p_data;
        // A different userNo runs the flip, and StopAllCoroutines first cancels any earlier flip
        // or pending gain popup. For the same user, a rise shows the difference: with 1000 shown
        // and 1500 received, it floats 500.
        if(p_data.userNo != userNo)
        {
            StopAllCoroutines();
            StartCoroutine(changeAni());
        }
        else
        {
            if(userAccount < p_data.userSocialPoint)
            {
                showGainMoney(p_data.userSocialPoint - userAccount);
            }
            changeProfile(p_data);    
        }
    }


    /// <summary>
    /// Squeezes the x scale from 1 by 0.1 per frame for 10 frames, swaps the content at width 0,
    /// then grows it back over 10 frames. The last assignment removes float drift from adding the
    /// 0.1 steps.
    /// </summary>
    IEnumerator changeAni()
    {
        int tFrame = 10;
        float scaleValue = 1f;
        for(int i = 0 ; i < 10; i ++)
        {
            myTransform.localScale = new Vector3(1 * scaleValue, 1, 1);
            scaleValue -= 1f/ tFrame;
            yield return 0;
        }
        
        changeProfile(userTData);

        for(int i = 0 ; i < 10; i ++)
        {
           myTransform.localScale = new Vector3(1 * scaleValue, 1, 1);
            scaleValue += 1f/ tFrame;
            yield return 0;
        }
        myTransform.localScale = Vector3.one;

    }

    void changeProfile(EQSlotUserData p_data)
    {
        // A null record or userNo 0 means an empty seat. Negative points are clamped to 0 in the
        // passed record itself.
        if (p_data != null && p_data.userNo != 0)
        {
            rankObj.SetActive(true);
            inviteBt.SetActive(false);
            profileObj.gameObject.SetActive(true);
            setPicTexture(p_data.userPicTexture);
            userName.Text = p_data.name;
            if (p_data.userSocialPoint < 0)
            {
                p_data.userSocialPoint = 0;
            }
            userAccount = p_data.userSocialPoint;
            userNo = p_data.userNo;
            if(userNo == GlobalData.g_iMyUserNo)
            {
                myProfileBg.SetActive(true);
            }
            else
            {
                 myProfileBg.SetActive(false);
            }
        }
        else
        {
            myProfileBg.SetActive(false);
            userName.Text = "invite";
            setPicTexture(null);
            // Writing the label directly leaves _userAccount at its previous value.
            chipLabel.text = string.Empty;
            userNo = 0;
			if(! LobbyManager.Instance.bGuest){
				profileObj.gameObject.SetActive(false);
				inviteBt.transform.localPosition = myTransform.localPosition;
				inviteBt.SetActive(true);
			}else{
				profileObj.gameObject.SetActive(false);
				inviteBt.transform.localPosition = myTransform.localPosition;
				inviteBt.SetActive(true);
			}
            
        }
        // The rank badge is attached for any non-null record, empty seats included.
        userData = p_data;
        if(userData != null)
        {
            Transform ttran = CPopupManager.Instance.attachRankPre(userPic.transform, new Vector3(0, 0.45f, -0.01f), userData.gameRank);
            if (ttran != null)
            {
                ttran.localScale = new Vector3(0.0143f, 0.0143f, 1);
            }
        }
        
    }
    
    public void SetEmoticon(string sprName)
	{
		
		// Only one emoticon is kept. The OnClose handler clears the field so a closed popup is not
		// destroyed again, and a failed creation leaves no emoticon.
		if(popemo != null)
		{
			popemo.DestroyNow();
		}
		
		try
		{
			popemo = CPopupManager.Instance.CreateEmoticon(sprName, transform, Vector3.zero);
			popemo.OnClose += (obj) => {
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

    public void showGainMoney(long p_GainMoney)
    {
        // A zero gain shows nothing.
        if (p_GainMoney == 0)
        {
            return;
        }
        StartCoroutine(showGainMoneyInterval(p_GainMoney));
    }
    IEnumerator showGainMoneyInterval(long p_GainMoney)
    {
        // After 0.5 s, spawns the amount one unit in front of the profile, fades it, moves it
        // toward (0, 50, -1) over 1.5 s and destroys it after 3.3 s.
        yield return new WaitForSeconds(0.5f);
        Transform gainMoneyObj = (Transform)Instantiate(gainMoneyPre);
        gainMoneyObj.parent = myTransform;
        gainMoneyObj.localPosition = Vector3.back;
        gainMoneyObj.GetComponent<N_tk2dFadeOut>().spriteFadeOutInTime(1f, 0.5f);
        gainMoneyObj.GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_GainMoney, GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);
        Destroy(gainMoneyObj.gameObject, 3.3f);
        HotweenAnimation.MoveTo(gainMoneyObj, Vector3.up * 50f + Vector3.back, 0, 1.5f, Holoville.HOTween.EaseType.AnimationCurve);
        yield return new WaitForSeconds(1.5f);
    }
}
