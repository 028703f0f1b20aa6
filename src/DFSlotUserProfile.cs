/*
 * Shows one row of the table's user list, either an occupant's picture, name, social point and
 * rank badge or an invite button. Start finds its child objects by name and sets up a private
 * picture material. The manager calls setUserData on every refresh: a change of occupant plays a
 * horizontal flip that swaps the content at its narrowest point, while the same occupant is
 * updated in place and any rise in points floats up as a gain label. Emoticon popups and the gain
 * label are parented to the row.
 */
using UnityEngine;
using System.Collections;

public class DFSlotUserProfile : MonoBehaviour {

    /// <summary>
    /// Starts at -1, so the first setUserData call, even for an empty seat with 0, differs and
    /// plays the flip.
    /// </summary>
    public int userNo = -1;
    public Renderer userPic;
    Shader photoShader;

    Transform myTransform;

    SysFontText userName;
    tk2dTextMesh chipLabel;

    long _userAccount = 0;

    /// <summary>
    /// The setter needs chipLabel, which is assigned in Start; the displayed value is the social
    /// point, not money.
    /// </summary>
    public long userAccount {
        get { return _userAccount; }
        set {
            _userAccount = value;
            chipLabel.text = N_Utils.makeMoneyString( _userAccount,5,0 );
            chipLabel.Commit();
        }
    }

    
    public Transform gainMoneyPre;

    Transform profileObj;

    Material defaultPic;

    DFSlotUserManager userManager;
    /// <summary>
    /// One material per row, so a downloaded texture does not show up in other rows.
    /// </summary>
    Material picMaterial;

    GameObject myProfileBg;
    GameObject rankObj;

    public  int rankNum;

    public GameObject inviteBt;

    DFSlotUserData userData;
    /// <summary>
    /// Most recent data passed in; changeAni reads it when it swaps the content, so the newest data
    /// is shown.
    /// </summary>
    DFSlotUserData userTData;

    void Awake() {
    }

    // Use this for initialization
    void Start () {
        // Child lookups depend on the prefab's names: profile, pic, name, account, myBg and rank.
        myTransform = transform;
        profileObj = myTransform.Find( "profile" );

        photoShader = Shader.Find("tk2d/BlendVertexColor");
        picMaterial = new Material(photoShader);

        userPic = ( profileObj.Find( "pic" ).GetComponent<Renderer>() );
        userName = ( profileObj.Find( "name" ).GetComponent<SysFontText>() );
        chipLabel = ( myTransform.Find( "profile" ).Find( "account" ).GetComponent<tk2dTextMesh>() );
        chipLabel.text = "0";
        chipLabel.Commit();

        myProfileBg = (profileObj.Find( "myBg" ).gameObject);
        myProfileBg.SetActive(false);

        rankObj = ( profileObj.Find( "rank" ).gameObject );

        rankObj.GetComponent<tk2dTextMesh>().text = rankNum.ToString();

        userManager = (DFSlotUserManager)GameObject.FindObjectOfType( typeof( DFSlotUserManager ) );

        inviteBt.GetComponent<tk2dUIItem>().sendMessageTarget = userManager.gameObject;
        inviteBt.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "inviteButtonClick";
        // Captured before any texture is set, so setPicTexture(null) can restore the default
        // picture.
        defaultPic = userPic.material;

        // Guests and non-guests both start with the profile hidden and the invite button shown.
        if( LobbyManager.Instance.bGuest == false ) {
            profileObj.gameObject.SetActive( false );
            inviteBt.SetActive( true );
        } else {
            profileObj.gameObject.SetActive( false );
            inviteBt.SetActive( true );
        }



	}

    // Update is called once per frame
    void Update () {
    }


    /// <summary>
    /// A null texture restores the default material instead of showing an empty one.
    /// </summary>
    public void setPicTexture( Texture2D p_texture ) {
        if( p_texture != null ) {
            userPic.material = picMaterial;
            userPic.material.mainTexture = p_texture;    
            return;
        }
        userPic.material = defaultPic;
    }

    /// <summary>
    /// A new occupant restarts the flip; StopAllCoroutines also ends any running gain-label
    /// coroutine on this row.
    /// </summary>
    public void setUserData( DFSlotUserData p_data ) {
        userTData = p_data;
        if (p_data.userNo != userNo)
        {
            StopAllCoroutines();
            StartCoroutine(changeAni());
            return;
            
        }
        else
        {
            // Shows only increases: displayed 100 and new 250 shows +150, while a drop updates the
            // label silently.
            if (userAccount < p_data.userSocialPoint)
            {
                showGainMoney(p_data.userSocialPoint - userAccount);
            }
            changeProfile(p_data);
        }
    }

    /// <summary>
    /// Scale x goes 1.0, 0.9 … 0.1 over 10 frames, the content swaps near 0, then 0.0 … 0.9 over 10
    /// frames; the final assignment removes float drift.
    /// </summary>
    IEnumerator changeAni()
    {
        if (myTransform == null)
            myTransform = transform;

        int tFrame = 10;
        float scaleValue = 1.0f;
        for (int i = 0; i < 10; ++i)
        {
            myTransform.localScale = new Vector3(1.0f * scaleValue, 1f, 1f);
            scaleValue -= 1.0f / (float)tFrame;
            yield return 0;
        }
        changeProfile(userTData);

        for (int i = 0; i < 10; ++i)
        {
            myTransform.localScale = new Vector3(1.0f * scaleValue, 1f, 1f);
            scaleValue += 1.0f / (float)tFrame;
            yield return 0;
        }
        myTransform.localScale = Vector3.one;
    }

    /// <summary>
    /// Null data or userNo 0 shows the invite view; otherwise the occupant's details and a
    /// highlight for the local player are shown.
    /// </summary>
    void changeProfile(DFSlotUserData p_data)
    {
        if (p_data != null && p_data.userNo != 0)
        {

            rankObj.SetActive(true);

            inviteBt.SetActive(false);
            profileObj.gameObject.SetActive(true);

            setPicTexture(p_data.userPicTexture);
            userName.Text = (p_data.name);

            // Writes 0 back into the shared record, so an occupied seat that had -1 sorts as 0
            // from then on.
            if (p_data.userSocialPoint < 0)
            {
                p_data.userSocialPoint = 0;
            }
            userAccount = p_data.userSocialPoint;

            userNo = p_data.userNo;

            if (userNo == GlobalData.g_iMyUserNo)
            {
                myProfileBg.SetActive(true);
                myProfileBg.GetComponent<tk2dSlicedSprite>().SetSprite("df_userbox_me");
                rankObj.GetComponent<tk2dTextMesh>().color = new Color(100.0f / 255.0f, 243.0f / 255.0f, 0f / 255.0f);
            }
            else
            {
                myProfileBg.SetActive(true);
                myProfileBg.GetComponent<tk2dSlicedSprite>().SetSprite("df_userbox_bg");
                rankObj.GetComponent<tk2dTextMesh>().color = new Color(1, 1, 1);
            }
        }
        else
        {
            // Guests also hide the rank label; both cases show the invite button.
            myProfileBg.SetActive(false);
            userName.Text = ("invite");
            setPicTexture(null);
           chipLabel.text = string.Empty;
            userNo = 0;

            if (LobbyManager.Instance.bGuest == false)
            {
                profileObj.gameObject.SetActive(false);
                inviteBt.SetActive(true);
            }
            else
            {
                rankObj.SetActive(false);
                profileObj.gameObject.SetActive(false);
                inviteBt.SetActive(true);
            }
        }

        userData = p_data;

        if (userData != null)
        {
            // Runs for any non-null data, including empty seats; the scale is set only when a
            // badge is returned.
            Transform tt = CPopupManager.Instance.attachRankPre(userPic.transform, new Vector3(0f, 0.41f, -0.01f), userData.gameRank);
            if (tt != null)
            {
                tt.localScale = new Vector3(0.0143f, 0.0143f, 1f);
            }
        }
    }

    CPopEmoticon popemo;

    /// <summary>
    /// Only one emoticon per row: the previous one is destroyed before a new one is created.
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
            // Clears the reference when the popup closes itself, so a later call does not destroy
            // a closed popup.
            popemo.OnClose += (CPopupBase obj) =>
            {
                popemo = null;
            };
            popemo.Show();
        }
        catch (System.Exception)
        {
            // Any failure while creating or showing leaves no emoticon referenced.
            popemo = null;
        }
    }


    public void showAccount()
    {
        PopupManager.Instance.showUserAccount(userNo, null);
    }

    /// <summary>
    /// Skips zero and rows outside ±200 in y, or when the manager has moved sideways by more than
    /// 19.
    /// </summary>
    public void showGainMoney( long p_GainMoney ) {

        if( p_GainMoney == 0 ) {
            return;
        }

        Transform parentTran = myTransform.parent;

        // Unparenting makes localPosition read as the world position for the bounds test; the
        // parent is restored on both paths.
        myTransform.parent = null;

        Debug.Log( "myTransform.localPosition.y " + myTransform.localPosition.y +" rank "+ rankNum  );

        if( myTransform.localPosition.y > 200 || myTransform.localPosition.y < -200 || Mathf.Abs(userManager.transform.localPosition.x) > 19){
            myTransform.parent = parentTran;
            return;
        }

        myTransform.parent = parentTran;

         StartCoroutine( showGainMoneyInterval( p_GainMoney ) );
    }


    /// <summary>
    /// The label rises 50 units over 1.5 s while fading and is destroyed after 3.3 s whether or not
    /// the tween ends.
    /// </summary>
    IEnumerator showGainMoneyInterval( long p_GainMoney ) {
        Transform gainMoneyObj = GameObject.Instantiate( gainMoneyPre ) as Transform;
        gainMoneyObj.gameObject.layer = 0;
        gainMoneyObj.parent = myTransform;
        gainMoneyObj.localPosition = Vector3.back*3;
        gainMoneyObj.GetComponent<N_tk2dFadeOut>().spriteFadeOutInTime( 1.0f , 0.5f );

        gainMoneyObj.GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_GainMoney,GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);

        GameObject.Destroy( gainMoneyObj.gameObject, 3.3f );
        HotweenAnimation.MoveTo( gainMoneyObj, Vector3.up * 50 +Vector3.back*3, 0, 1.5f,Holoville.HOTween.EaseType.EaseInBounce );
        yield return new WaitForSeconds( 1.5f );

    }

}
