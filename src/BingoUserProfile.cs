/*
 * Displays one seat on the bingo board: picture, name, point total and rank badge, or an invite
 * button when the seat is empty. BingoUserManager pushes a record through setUserData on every
 * refresh. A different user number starts a horizontal flip that swaps the content at its
 * midpoint. The same user is updated in place, with a floating gain label when points rose. Child
 * objects are looked up in Start, so setUserData, changeProfile and the userAccount setter depend
 * on Start having run.
 */
using UnityEngine;
using System.Collections;

public class BingoUserProfile : MonoBehaviour
{

    public int userNo = -1;
    public Renderer userPic;
    private Shader photoShader;
    private Transform myTransform;
    private SysFontText userName;
    private tk2dTextMesh chipLabel;
    private long _userAccount;
    private Transform profileObj;
    private Material defaultPic;
    private BingoUserManager userManager;
    private Material picMaterial;
    private GameObject myProfileBg;
    private GameObject rankObj;
    public int rankNum = 0;
    public GameObject inviteBt;

    private BingoUserData userData;
    private BingoUserData userTData;

    private CPopEmoticon popemo;

    public Transform gainMoneyPre;

    /// <summary>
    /// Assigning it also rewrites and commits the point label, so changeProfile and
    /// resetSocialPoint update the screen just by setting it.
    /// </summary>
    public long userAccount
    {
        set
        {
            _userAccount = value;
            chipLabel.text = N_Utils.makeMoneyString(_userAccount, 5, 0);
            chipLabel.Commit();
        }
        get
        {
            return _userAccount;
        }
    }

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        myTransform = transform;
        profileObj = myTransform.Find("profile");
        photoShader = Shader.Find("tk2d/BlendVertexColor");
        // Each profile gets its own material for downloaded pictures; the picture's starting
        // material is kept as defaultPic and put back when a null texture arrives.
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

        userManager = FindObjectOfType<BingoUserManager>();
        // Wires the invite button to BingoUserManager.inviteButtonClick by method name.
        inviteBt.GetComponent<tk2dUIItem>().sendMessageTarget = userManager.gameObject;
        inviteBt.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "inviteButtonClick";

        defaultPic = userPic.material;

        // Both branches hide the profile and show the invite button, so every slot starts as an
        // empty seat until data arrives.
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

    public void setPicTexture(Texture2D p_texture)
    {

        if(p_texture != null)
        {
            userPic.material = picMaterial;
            userPic.material.mainTexture = p_texture;
        }
        else
            userPic.material = defaultPic;
    }

    public void setUserData(BingoUserData p_data)
    {

        // Kept in userTData so the flip applies the newest record even if another call arrives
        // while it runs.
        userTData = p_data;

        if (p_data.userNo != this.userNo)
        {
            // Stopping all coroutines restarts a running flip from full width and also cancels
            // pending gain-label coroutines.
            StopAllCoroutines();
            StartCoroutine(changeAni());
        }
        else
        {
            // For the same user, a rise in points floats the difference, e.g. 1200 shown and 1500
            // received floats 300; a drop only updates the label.
            if (userAccount < p_data.userSocialPoint)
            {
                showGainMoney(p_data.userSocialPoint - userAccount);
            }
            changeProfile(p_data);
        }
    }

    public void resetSocialPoint()
    {
        // Empty slots (userNo 0, or the starting -1) are left alone.
        if (this.userNo > 0)
            this.userAccount = 0;
    }

    IEnumerator changeAni()
    {
        if (myTransform == null) myTransform = transform;

        int tFrame = 10;
        float scaleValue = 1;
        // Each pass sets the scale and then steps it by 0.1: the first loop draws 1.0 down to 0.1
        // and leaves 0, and the second draws 0 up to 0.9. The final assignment snaps the scale to
        // exactly 1 so float error does not build up.
        for (int i = 0; i < 10; i++)
        {
            myTransform.localScale = new Vector3(1 * scaleValue, 1, 1);
            scaleValue -= 1 / (float)tFrame;
            yield return 0;
        }

        changeProfile(userTData);

        for (int i = 0; i < 10; i++)
        {
            myTransform.localScale = new Vector3(1 * scaleValue, 1, 1);
            scaleValue += 1 / (float)tFrame;
            yield return 0;
        }

        myTransform.localScale = Vector3.one;
    }

    void changeProfile(BingoUserData p_data)
    {
        if (p_data != null && p_data.userNo != 0)
        {
            rankObj.SetActive(true);
            inviteBt.SetActive(false);
            profileObj.gameObject.SetActive(true);
            setPicTexture(p_data.userPicTexture);

            userName.Text = p_data.name;
            // Negative points, such as the -1 empty marker, are clamped to 0 in the record itself,
            // which is the same object held in BingoUserManager.userDatas.
            if (p_data.userSocialPoint < 0) p_data.userSocialPoint = 0;

            userAccount = p_data.userSocialPoint;
            userNo = p_data.userNo;

            // The local user's slot gets its own background and a green rank number.
            if (userNo == GlobalData.g_iMyUserNo)
            {
                myProfileBg.SetActive(true);
                rankObj.GetComponent<tk2dTextMesh>().color = new Color(0.3921f, 0.95294f, 0);
            }
            else
            {
                myProfileBg.SetActive(false);
                rankObj.GetComponent<tk2dTextMesh>().color = Color.white;
            }

        }
        else
        {
            // A null record or user number 0 shows the waiting state with the default picture and
            // an empty point label.
            myProfileBg.SetActive(false);
            userName.Text = "waiting";
            setPicTexture(null);
            chipLabel.text = string.Empty;
            userNo = 0;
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

        userData = p_data;

        // A rank badge is attached for every non-null record, empty seats included, using that
        // record's gameRank.
        if (userData != null)
        {
            Transform rank = CPopupManager.Instance.attachRankPre(userPic.transform, new Vector3(-0.018f, 0.439f, -0.01f), userData.gameRank);
            if (rank != null)
            {
                rank.localScale = new Vector3(0.01470588f, 0.01470588f, 1f);
            }
        }
    }

    public void SetEmoticon(string sprName)
    {
        // Each profile keeps at most one emoticon popup; the close handler clears the reference,
        // and a failure during creation also leaves none.
        if (popemo != null)
        {
            popemo.DestroyNow();
        }
        try
        {
            popemo = CPopupManager.Instance.CreateEmoticon(sprName, transform, (Vector3.zero));
            popemo.OnClose += (CPopupBase obj) => { popemo = null; };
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

    // 획득한 머니를 보여주는 연출
    public void showGainMoney(long p_GainMoney)
    {
        if (p_GainMoney == 0) return;
        
        Transform originParent = myTransform.parent;
        myTransform.parent = null;
        Debug.Log("myTransform.localPosition.y " + myTransform.localPosition.y + " rank " + this.rankNum);
        // Setting the parent to null keeps the world position, so localPosition reads in world
        // units; the label is shown only when y is between -250 and 190 and the manager sits at x
        // 0, and the parent is restored on both paths.
        if (myTransform.localPosition.y > (110 + 80) || myTransform.localPosition.y < (-300 + 50) || Mathf.Abs(userManager.transform.localPosition.x) > 0)
        {
            myTransform.parent = originParent;
            return;
        }
        myTransform.parent = originParent;
        
        StartCoroutine(showGainMoneyInterval(p_GainMoney));
    }

    IEnumerator showGainMoneyInterval(long p_GainMoney)
    {
        // The label is parented to this profile one unit back on z, fades via N_tk2dFadeOut, is
        // destroyed after 3.3 seconds and is tweened 50 units upward.
        Transform gainMoneyObj = Instantiate(gainMoneyPre) as Transform;
        gainMoneyObj.parent = myTransform;
        gainMoneyObj.localPosition = Vector3.back;
        gainMoneyObj.GetComponent<N_tk2dFadeOut>().spriteFadeOutInTime(1, 0.5f);
        gainMoneyObj.GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_GainMoney, GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);
        Destroy(gainMoneyObj.gameObject, 3.3f);

        HotweenAnimation.MoveTo(gainMoneyObj, (Vector3.up * 50) + Vector3.back, 0, 1.5f, Holoville.HOTween.EaseType.AnimationCurve, null);

        yield return new WaitForSeconds(1.5f);

    }

}
