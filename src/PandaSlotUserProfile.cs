/*
 * Shows one row of the seat list: picture, name, chip amount, rank and highlight. When there is no
 * user, it shows an invite button instead. PandaSlotUserManager calls setUserData after each sort.
 * If the row's user changed, the row does a horizontal flip while changeProfile swaps the content.
 * If the user is the same, a rise in points first shows a floating gain amount. Start looks up the
 * child objects that the other methods use, so it must run before the first setUserData.
 */
using UnityEngine;
using System.Collections;
using System;

public class PandaSlotUserProfile : MonoBehaviour
{
    public Renderer userPic;
    Shader photoShader;

    Transform myTransform;

    SysFontText userName;

    tk2dTextMesh chipLabel;

    /// <summary>
    /// It starts at -1 so that the first setUserData, even for an empty seat with user 0, takes the
    /// flip path.
    /// </summary>
    public int userNo = -1;

    long _userAccount;

    Transform profileObj;

    Material defaultPic;

    PandaSlotUserManager userManager;

    Material picMaterial;
    /// <summary>
    /// The setter also writes the value to the chip label, so it needs chipLabel from Start.
    /// </summary>
    public long userAccount
    {
        get { return _userAccount; }
        set
        {
            _userAccount = value;
            chipLabel.text = N_Utils.makeMoneyString(_userAccount, 5,0);
            chipLabel.Commit();
        }
    }

    GameObject myProfileBg;

    GameObject rankObj;
    public int rankNum;

    public GameObject inviteBt;

    void Awake()
    {
        
    }

    // Use this for initialization
    void Start()
    {
        myTransform = transform;
        profileObj = myTransform.Find("profile");

        photoShader = Shader.Find("tk2d/BlendVertexColor");
        // A separate material carries downloaded pictures. defaultPic keeps the prefab's material
        // for rows without a picture.
        picMaterial = new Material(photoShader);

        userPic = profileObj.Find("pic").GetComponent<Renderer>();
        userName = profileObj.Find("name").GetComponent<SysFontText>();
        chipLabel = myTransform.Find("profile").Find("account").GetComponent<tk2dTextMesh>();
        chipLabel.text = "0";
        chipLabel.Commit();



        myProfileBg = profileObj.Find("myBg").gameObject;
        myProfileBg.SetActive(false);

        rankObj = profileObj.Find("rank").gameObject;

        rankObj.GetComponent<tk2dTextMesh>().text = rankNum.ToString();

        userManager = FindObjectOfType<PandaSlotUserManager>();

        inviteBt.GetComponent<tk2dUIItem>().sendMessageTarget = userManager.gameObject;
        inviteBt.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "inviteButtonClick";



        defaultPic = userPic.material;

        // Both branches start the row hidden with only the invite button. changeProfile later
        // fills the row.
        if (!LobbyManager.Instance.bGuest)
        {
            profileObj.gameObject.SetActive(false);
            inviteBt.SetActive(true);
        }
        else
        {
            profileObj.gameObject.SetActive(false);
            inviteBt.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {


    }

    /// <summary>
    /// A null texture restores the default picture material.
    /// </summary>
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

    PandaSlotUserData userData;

    PandaSlotUserData userTData;

    /// <summary>
    /// The record is stored first because changeAni applies it halfway through the flip.
    /// </summary>
    public void setUserData(PandaSlotUserData p_data)
    {
        userTData = p_data;

        // StopAllCoroutines cancels any flip still in progress, so only the latest record is
        // applied.
        if(p_data.userNo != userNo)
        {
            StopAllCoroutines();
            StartCoroutine(changeAni());
        }
        else
        {
            // Only an increase shows the gain. For example, a row showing 100 that receives 250
            // shows a gain of 150 and then displays 250.
            if (userAccount < p_data.userSocialPoint)
            {
                showGainMoney(p_data.userSocialPoint - userAccount);
            }

            changeProfile(p_data);
        }
    }


    IEnumerator changeAni()
    {
        if (myTransform == null)
        {
            myTransform = transform;
        }

        // x scale steps 1.0, 0.9, … 0.1 over 10 frames and reaches 0 with the row edge-on. The
        // content is swapped there. The scale then steps back up from 0, and the last line snaps
        // it to exactly 1.
        int tFrame = 10;
        float scaleValue = 1f;
        for (int i = 0; i < 10; i++)
        {
            myTransform.localScale = new Vector3(1f * scaleValue, 1, 1);
            scaleValue -= 1f / ((float)tFrame);
            yield return 0;
        }

        changeProfile(userTData);

        for (int i = 0; i < 10; i++)
        {
            myTransform.localScale = new Vector3(1f * scaleValue, 1, 1);
            scaleValue += 1f / ((float)tFrame);
            yield return 0;
        }
        
        myTransform.localScale = Vector3.one;
    }

    void changeProfile(PandaSlotUserData p_data)
    {

        // Both a null record and user number 0 mean an empty seat.
        if (p_data != null && p_data.userNo != 0)
        {
            rankObj.SetActive(true);
            
            inviteBt.SetActive(false);
            profileObj.gameObject.SetActive(true);

            setPicTexture(p_data.userPicTexture);

            userName.Text = p_data.name;
            if (p_data.userSocialPoint < 0)
            {
                // This clamp writes into the shared record, so an occupied seat at -1 is stored
                // and sorted as 0 from then on.
                p_data.userSocialPoint = 0;
            }
            userAccount = p_data.userSocialPoint;

            userNo = p_data.userNo;

            // The local user's row gets the highlight background and a green rank number. Other
            // rows get white.
            if (userNo == GlobalData.g_iMyUserNo)
            {
                myProfileBg.SetActive(true);
                rankObj.GetComponent<tk2dTextMesh>().color = new Color(0.3921f, 0.95294f, 0f);
            }
            else
            {
                myProfileBg.SetActive(false);
                rankObj.GetComponent<tk2dTextMesh>().color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
            }
        }
        else
        {
            myProfileBg.SetActive(false);
            userName.Text = "waiting";
            setPicTexture(null);
            chipLabel.text = string.Empty;
            userNo = 0;
            profileObj.gameObject.SetActive(false);


            inviteBt.SetActive(true);
        }

        // The rank badge is attached under the picture even for empty seats, as long as the record
        // is not null.
        userData = p_data;
        if(userData != null)
        {
            Transform emoticon = CPopupManager.Instance.attachRankPre(userPic.transform, new Vector3(-0.02f, 0.44f, -0.01f), userData.gameRank);
            if(emoticon != null)
            {
                emoticon.localScale = new Vector3(0.0143f, 0.0143f, 1f);
            }
        }
    }
    
    public void SetEmoticon(string sprName)
    {
        // Any emoticon already shown is closed at once, so only one is visible at a time.
        if (popemo != null)
        {
            popemo.DestroyNow();
        }

        try
        {
            popemo = CPopupManager.Instance.CreateEmoticon(sprName, transform, new Vector3(-13.5f, 0, -2));
            // Clearing the field on close keeps the next call from destroying an emoticon that is
            // already gone.
            popemo.OnClose += delegate(CPopupBase obj)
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
        PopupManager.Instance.showUserAccount(userNo, null);
    }

    public Transform gainMoneyPre;

    CPopEmoticon popemo = null;

    public void showGainMoney(long p_GainMoney)
    {
        // A zero gain shows nothing.
        if (p_GainMoney == 0)
        {
            return;
        }

        Transform parentBuff = myTransform.parent;
        // Detaching the row makes its localPosition a world position. The gain text is shown only
        // when y is between -403 and 126 and the user list has no horizontal offset.
        myTransform.parent = null;

        Debug.Log("myTransform.localPosition.y " + myTransform.localPosition.y + " rank " + rankNum);

        if (myTransform.localPosition.y > 126 || myTransform.localPosition.y < -403 || Mathf.Abs(userManager.transform.localPosition.x) > 0)
        {
            myTransform.parent = parentBuff;
            return;
        }
        myTransform.parent = parentBuff;

        StartCoroutine(showGainMoneyInterval(p_GainMoney));
    }

    IEnumerator showGainMoneyInterval(long p_GainMoney)
    {
        // The gain text floats up 50 units over 1.5 s and starts fading after 1 s. It is destroyed
        // after 3.3 s regardless.
        Transform gainMoneyObj = GameObject.Instantiate(gainMoneyPre) as Transform;
        gainMoneyObj.gameObject.layer = 0;
        gainMoneyObj.parent = myTransform;
        gainMoneyObj.localPosition = Vector3.back * 3;
        gainMoneyObj.localScale *= 2;

        gainMoneyObj.GetComponent<N_tk2dFadeOut>().spriteFadeOutInTime(1, 0.5f);

        gainMoneyObj.GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_GainMoney, GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);


        GameObject.Destroy(gainMoneyObj.gameObject, 3.3f);
        HotweenAnimation.MoveTo(gainMoneyObj, Vector3.up * 50 + Vector3.back * 3, 0, 1.5f, Holoville.HOTween.EaseType.AnimationCurve);

        yield return new WaitForSeconds(1.5f);
    }
}
