/*
 * Shows one seat's profile view. Start caches the child parts and moves the bg and myBg children
 * out of profile, so hiding profile for an empty seat leaves them in place. PangSlotUserManager
 * sends records through setUserData. When the user differs from the one shown, a 20-frame
 * horizontal flip swaps the content at its midpoint; otherwise the content updates at once.
 * changeProfile either shows the player with their points, plus a floating gain number when the
 * points rise, or turns the view into an invite button.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PangSlotUserProfile : MonoBehaviour
{
    /// <summary>
    /// Starts at -1, which matches no record, so the first record always plays the flip. It becomes
    /// 0 when the view shows an empty seat.
    /// </summary>
    public int userNo = -1;

    public Renderer userPic;
    private Shader photoShader;
    Transform myTransform;
    SysFontText userName;

    tk2dTextMesh chipLabel;

    long _userAccount;

    /// <summary>
    /// Holds the point value being displayed, because changeProfile assigns userSocialPoint here.
    /// Each set reformats and commits the label.
    /// </summary>
    public long userAccount
    {
        get { return _userAccount; }
        set
        {
            _userAccount = value;
            chipLabel.text = N_Utils.makeMoneyString(_userAccount, 5);
            chipLabel.Commit();
        }
    }


    Transform profileObj;
    PangSlotUserData sicbouserManager;

    Material defaultPic;

    PangSlotUserManager userManager;
    Material picMaterial;
    GameObject myProfileBg;
    GameObject rankObj;

    public GameObject inviteBt;

    PangSlotUserData userData;
    PangSlotUserData userTData;

    public Transform gainMoneyPre;

    private CPopEmoticon popemo = null;

    // Use this for initialization
    void Start()
    {
        myTransform = transform;

        profileObj = myTransform.Find("profile");

        photoShader = Shader.Find("tk2d/BlendVertexColor");
        // One material is reused for every downloaded picture; only its mainTexture changes.
        picMaterial = new Material(photoShader);

        userPic = profileObj.Find("pic").GetComponent<Renderer>();

        userName = profileObj.Find("name").GetComponent<SysFontText>();
        chipLabel = myTransform.Find("profile").Find("account").GetComponent<tk2dTextMesh>();
        chipLabel.text = "0";
        chipLabel.Commit();

        profileObj.Find("bg").parent = myTransform;

        myProfileBg = profileObj.Find("myBg").gameObject;
        myProfileBg.transform.parent = myTransform;
        myProfileBg.SetActive(false);

        rankObj = profileObj.Find("rank").gameObject;

        userManager = GameObject.FindObjectOfType<PangSlotUserManager>();

        // Keeps the starting material as the fallback for a null texture.
        defaultPic = userPic.material;
    }

    // Update is called once per frame
    void Update()
    {

    }

    //사진 설정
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
    /// userTData always holds the latest record, so a flip already running shows the newest data at
    /// its midpoint. StopAllCoroutines also cancels any pending gain-number coroutine.
    /// </summary>
    public void setUserData(PangSlotUserData p_data)
    {
        userTData = p_data;
        if (p_data.userNo != userNo)
        {
            StopAllCoroutines();
            StartCoroutine(changeAni());
        }
        else
        {
            changeProfile(p_data);
        }
    }

    /// <summary>
    /// Scales x from 1 down to about 0 over 10 frames, swaps the content, then scales back up over
    /// 10 frames. The last line sets the scale to exactly one to remove floating-point drift.
    /// </summary>
    IEnumerator changeAni()
    {
        int tFrame = 10;

        float scaleValue = 1f;

        for (int i = 0; i < 10; i++)
        {
            myTransform.localScale = new Vector3(1f * scaleValue, 1f, 1f);
            scaleValue -= 1f / (tFrame);
            yield return 0;
        }

        changeProfile(userTData);

        for (int i = 0; i < 10; i++)
        {
            myTransform.localScale = new Vector3(1f * scaleValue, 1f, 1f);
            scaleValue += 1f / (tFrame);
            yield return 0;
        }

        myTransform.localScale = Vector3.one;
    }

    void changeProfile(PangSlotUserData p_data)
    {
        if (p_data != null && p_data.userNo != 0)
        {
            rankObj.SetActive(true);
            inviteBt.SetActive(false);
            profileObj.gameObject.SetActive(true);
            setPicTexture(p_data.userPicTexture);
            userName.Text = p_data.name;
            // Clamps the -1 empty marker to 0, and this changes the manager's shared record.
            if (p_data.userSocialPoint < 0)
                p_data.userSocialPoint = 0;

            // A gain shows only when points rise above the displayed value. For example, with 300
            // shown and 500 arriving, "200" floats up after 0.5 s.
            if (p_data.userSocialPoint > 0 && p_data.userSocialPoint > userAccount)
            {
                StartCoroutine(showGainMoneyInterval(p_data.userSocialPoint - userAccount));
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
        }
        else
        {
            // Branch for an empty seat or a null record: it clears the name, picture and label and
            // shows the invite button at this view's position.
            myProfileBg.SetActive(false);

            userName.Text = "invite";
            setPicTexture(null);

            chipLabel.text = string.Empty;
            userNo = 0;

            if (LobbyManager.Instance.bGuest == false)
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

        // The rank badge is attached for any non-null record, including an empty seat.
        if (userData != null)
        {
            Transform rankObj = CPopupManager.Instance.attachRankPre(userPic.transform, new Vector3(-0.016f, 0.431f, -0.01f), userData.gameRank);

            if (rankObj != null)
            {
                rankObj.localScale = new Vector3(0.0143f, 0.0143f, 1f);
            }
        }
    }

    /// <summary>
    /// The number is created under this view, fades, rises 50 units, and is destroyed after 3.3 s.
    /// </summary>
    IEnumerator showGainMoneyInterval(long p_GainMoney)
    {
        yield return new WaitForSeconds(0.5f);

        Transform gainMoneyObj = ((GameObject)Instantiate(gainMoneyPre.gameObject)).transform;
        gainMoneyObj.parent = this.transform;
        gainMoneyObj.localPosition = Vector3.zero;
        gainMoneyObj.localScale = new Vector3(1.1f, 1.1f, 1.1f);

        gainMoneyObj.GetComponent<N_tk2dFadeOut>().spriteFadeOutInTime(1f, 0.5f);

        gainMoneyObj.GetComponent<tk2dTextMesh>().text = string.Format("{0:#,###0}", p_GainMoney);
        Destroy(gainMoneyObj.gameObject, 3.3f);

        HotweenAnimation.MoveTo(gainMoneyObj, new Vector3(0f, 50f, -3f), 1f, 1f, Holoville.HOTween.EaseType.Linear, null);

        yield return new WaitForSeconds(1.5f);
    }

    //이모티콘
    public void SetEmoticon(string sprName)
    {
        // Only one emoticon is shown per view, so the previous one is destroyed first. OnClose
        // clears the reference, and a failed creation leaves none.
        if (popemo != null)
        {
            popemo.DestroyNow();
        }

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
        PopupManager.Instance.showUserAccount(userNo);
    }
}
