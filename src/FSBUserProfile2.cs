/*
 * Shows one player's seat card: picture, name, chip count, rank and, for an empty seat, an invite
 * button. Start looks up the child objects under "profile" and has to run before the other
 * members, because the label and renderer fields are only assigned there. setUserData is the entry
 * point. A different user flips the card through changeAni, which applies the stored data at its
 * midpoint via changeProfile. The same user instead gets a rising gain-money number and, after a
 * rank climb, a Spine effect. userTData carries the pending data into the coroutine, and tRankNum
 * keeps the last rank used for that comparison.
 */
using UnityEngine;
using System.Collections;
using System;
using Spine.Unity;
using Holoville.HOTween;

public class FSBUserProfile2 : MonoBehaviour {

    public Renderer			userPic;
    Shader			photoShader;

    /// <summary>
    /// Starts at -1, so the first setUserData with any other user number takes the flip path;
    /// changeProfile later sets it to the shown user, or 0 for an empty seat.
    /// </summary>
    public int userNo = -1;

    /// <summary>
    /// Lower numbers are better ranks; setUserData resets this to 10 on every user change, so any
    /// rank below 10 counts as a climb for the first gain.
    /// </summary>
    private int tRankNum = 10;

    Transform myTransform;
    SysFontText userName;
    
    tk2dTextMesh	chipLabel;
    private long	_userAccount;
    /// <summary>
    /// Writing this also reformats and commits the chip label, so it can only be set after Start
    /// has found chipLabel.
    /// </summary>
    public long 	userAccount {
        set {
            _userAccount = value;
            chipLabel.text = N_Utils.makeMoneyString(_userAccount, 5, 0);
            chipLabel.Commit();
        }
        get {
            return _userAccount;
        }
    }

    Transform profileObj;

    Material 			defaultPic;

    FSBUserManager2 userManager;


    Material picMaterial;
    
    GameObject myProfileBg;
    GameObject rankObj;
    // 해당 랭크
    GameObject rankBgObj;

    public GameObject inviteBt;

    FSBUserData2 userData;

    FSBUserData2 userTData;

    // 모션 재생 관련
    string[] userEffAnimName = new string[] {"great","great2","great3"};

    Transform effObj;

    CPopEmoticon popemo = null;


    public Transform gainMoneyPre;

    public Transform pirateBullet;

    FSBRillManager rillManager;

    // Use this for initialization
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

        rankBgObj = profileObj.Find("bg").Find("rankBg").gameObject;


        // Moving bg and myBg out from under profile means that deactivating profileObj for an
        // empty seat no longer hides them.
        Transform tBgTran = profileObj.Find("bg");
        tBgTran.parent = myTransform;

        myProfileBg = profileObj.Find("myBg").gameObject;
        myProfileBg.transform.parent = myTransform;
        myProfileBg.SetActive(false);

        rankObj = profileObj.Find("rank").gameObject;

        userManager = FindObjectOfType<FSBUserManager2>();


        // Captured before setPicTexture ever swaps materials, so setPicTexture(null) can put back
        // the picture material the scene started with.
        defaultPic = userPic.material;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// A non-null texture goes onto the single picMaterial built in Start; null restores the
    /// default material.
    /// </summary>
    public void setPicTexture(Texture2D p_texture)
    {
        if (p_texture != null)
        {
            userPic.material = picMaterial;
            userPic.material.mainTexture = p_texture;
        }
        else {
            userPic.material = defaultPic;
        }
    }

    /// <summary>
    /// Returns true only when the same user comes back with more social points than the card
    /// currently shows. Example: shown 1,000 and new 1,500 shows a 500 gain and returns true; shown
    /// 1,500 and new 1,200 just updates the label and returns false.
    /// </summary>
    public bool setUserData(FSBUserData2 p_data, bool p_isSkip = false)
    {

        // Stored before the branch so changeAni reads the latest data when it reaches its
        // midpoint.
        userTData = p_data;

        bool bReturn = false;

        if (p_data.userNo != userNo)
        {
            tRankNum = 10;

            // Cancels a running flip and any gain-money coroutine still waiting, then restarts the
            // flip for the new user.
            StopAllCoroutines();
            StartCoroutine(changeAni());
        }
        else {
            // 돈을 시급하는 방식으로 변경했기 때문에 돈을 시급한 경우에만 돈을 표시해준다.

            bool bGainMoney = false;
            // 돈 차감 중에는 표시 하지 않는다
            if (userAccount < p_data.userSocialPoint)
            {
                showGainMoney((p_data.userSocialPoint - userAccount),p_isSkip);
                
                if ((p_data.userSocialPoint - userAccount) != 0) {
                    bReturn = true;
                }
            }

            if (bReturn)
            {
                Debug.Log("userData.rank " + tRankNum + " p_data.rank " + p_data.rank);
                // A smaller new rank is a climb. Example: after a user change tRankNum is 10, so a
                // gain at rank 2 sets the flag; a later gain still at rank 2 does not, since 2 > 2
                // is false.
                if (tRankNum > p_data.rank) {
                    bGainMoney = true;
                }

                tRankNum = p_data.rank;
            }

            // Without a gain bGainMoney stays false, so a plain refresh never plays the rank
            // effect.
            changeProfile(p_data, bGainMoney);
        }

        return bReturn;
    }

    /// <summary>
    /// Squeezes the card's X scale to zero over ten frames, swaps the content while it is edge-on,
    /// then widens it back. Trace: the first loop sets 1.0, 0.9 down to 0.1 and leaves scaleValue
    /// near 0; the second sets about 0.0 up to 0.9, and the last line snaps the scale back to
    /// exactly one.
    /// </summary>
    IEnumerator changeAni()
    {
        int tFrame = 10;
        float scaleValue = 1.0f;
        for (int i=0;i<10;i++)
        {
            myTransform.localScale = new Vector3(1.0f * scaleValue, 1.0f, 1.0f);
                scaleValue -= 1.0f / (float)tFrame;
            yield return 0;
        }

        // Called without the effect flag, so a user change never plays the rank effect.
        changeProfile(userTData);

        for (int i = 0; i < 10; i++)
        {
            myTransform.localScale = new Vector3(1.0f * scaleValue, 1.0f, 1.0f);
            scaleValue += 1.0f / (float)tFrame;
            yield return 0;
        }

        myTransform.localScale = Vector3.one;
    }

    void changeProfile(FSBUserData2 p_data, bool b_userEff = false)
    {
        Debug.Log("changeProfile Ani !! b_userEff " + b_userEff);
        if (p_data != null && p_data.userNo != 0)
        {
            // 랭크 
            rankObj.SetActive(true);
            rankObj.GetComponent<tk2dTextMesh>().text = p_data.rank.ToString();

            inviteBt.SetActive(false);

            profileObj.gameObject.SetActive(true);

            setPicTexture(p_data.userPicTexture);
            userName.Text = p_data.name;

            // The clamp is written back into the caller's own record, not only onto the label.
            if (p_data.userSocialPoint < 0) {
                p_data.userSocialPoint = 0;
            }

            userAccount = p_data.userSocialPoint;
            userNo = p_data.userNo;

            // Highlights the seat of the local player.
            if (userNo == GlobalData.g_iMyUserNo)
            {
                myProfileBg.SetActive(true);
            }
            else {
                myProfileBg.SetActive(false);
            }

            
            // 등급
            if (p_data.rank < 4 && b_userEff)
            {
                Debug.Log("changeProfile Ani !! ");
                // Only one effect object is kept per profile: the old one is destroyed before
                // userManager supplies a new one.
                if (effObj != null)
                {
                    Destroy(effObj.gameObject);
                }
                    
                   effObj = userManager.userEffAnim();

                SkeletonAnimation tSkAni = effObj.GetComponent<SkeletonAnimation>();

                // Rank 1 plays great3, rank 2 great2 and rank 3 great, each parented to the
                // profile at the same local offset.
                if (p_data.rank == 1)
                {
                    effObj.parent = profileObj.transform;
                    effObj.localPosition = new Vector3(0.0f, -16.25f, -5.0f);
                    tSkAni.state.SetAnimation(0, userEffAnimName[2], false);
                }
                else if (p_data.rank == 2)
                {
                    effObj.parent = profileObj.transform;
                    effObj.localPosition = new Vector3(0.0f, -16.25f, -5.0f);
                    tSkAni.state.SetAnimation(0, userEffAnimName[1], false);
                }
                else if (p_data.rank == 3)
                {
                    effObj.parent = profileObj.transform;
                    effObj.localPosition = new Vector3(0.0f, -16.25f, -5.0f);
                    tSkAni.state.SetAnimation(0, userEffAnimName[0], false);
                }
            }
        }
        else
        {
            // Empty seat, meaning a null record or userNo 0: picture, name and label are cleared
            // and userNo becomes 0, so the next real user takes the flip path.
            myProfileBg.SetActive(false);
            userName.Text = "invite";
            setPicTexture(null);
            chipLabel.text = string.Empty;
            userNo = 0;

            // Both branches hide the profile and move the invite button to this card's local
            // position.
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

        // Kept even when null; the rank badge below is attached only for a non-null record and
        // uses gameRank, not rank.
        userData = p_data;

        if (userData != null)
        {
            // This local rankObj is the badge returned by attachRankPre and hides the rank text
            // field of the same name; its 0.0143 scale is applied only when a badge comes back.
            UnityEngine.Transform rankObj = CPopupManager.Instance.attachRankPre(userPic.transform, new UnityEngine.Vector3(0.0f, 0.41f, -0.01f), userData.gameRank);
            if (rankObj != null)
            {
                rankObj.localScale = new UnityEngine.Vector3(0.0143f, 0.0143f, 1f);
            }
        }
        

    }

    /// <summary>
    /// Keeps at most one emoticon: a shown one is destroyed first, OnClose clears the reference
    /// when it closes itself, and an exception while creating or showing leaves the reference null.
    /// </summary>
    public void SetEmoticon(string sprName)
    {
        // 생성한 데이터가 남아 있다면 바로 삭제 해주어 버린다
        if (popemo != null)
        {
            popemo.DestroyNow();
        }
        try
        {
            popemo = CPopupManager.Instance.CreateEmoticon(sprName, transform, Vector3.zero);
            popemo.OnClose += (CPopupBase obj) =>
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

    /// <summary>
    /// Uses whatever user number this card currently holds.
    /// </summary>
    public void showAccount()
    {
		PopupManager.Instance.showUserAccount(userNo, null);
    }
    #region 금액 표시 및 연출

    /// <summary>
    /// A zero gain does nothing; p_isSkip only suppresses shotBullet, and the number still appears.
    /// </summary>
    public void showGainMoney(long p_GainMoney, bool p_isSkip = false)
    {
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
	/// The number appears after 0.5 s, fades, rises 50 units over 1.5 s and is destroyed 3.3 s
	/// after it is created. A user change calls StopAllCoroutines, so a gain still inside its first
	/// 0.5 s is dropped.
	/// </summary>
	IEnumerator showGainMoneyInterval(long p_GainMoney)
	{

		// 하모니 관련으로 0.5초 추가
		yield return new WaitForSeconds(0.5f);
		Transform gainMoneyObj = Instantiate<Transform>(gainMoneyPre);
		
		// Copying the layer keeps the number visible to the camera that renders this profile;
		// Vector3.back places it one unit in front of the card.
		gainMoneyObj.gameObject.layer = this.gameObject.layer;
		gainMoneyObj.parent = myTransform;
		gainMoneyObj.localPosition = Vector3.back;
		gainMoneyObj.GetComponent<N_tk2dFadeOut>().spriteFadeOutInTime(1f, 0.5f);

        gainMoneyObj.GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_GainMoney, GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);

        Destroy(gainMoneyObj.gameObject, 3.3f);

		// 이동
		HotweenAnimation.MoveTo(gainMoneyObj, 
			Vector3.up * 50.0f + Vector3.back,
			0f, 1.5f, EaseType.EaseInStrong, null);

		yield return new WaitForSeconds(1.5f);
	} 
    #endregion



}
