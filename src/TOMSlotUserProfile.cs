/*
 * Drives one row of the ranked player list, showing either a seated player or an invite button.
 * Start caches child objects under "profile", creates a material for downloaded pictures, and
 * keeps the prefab's material as the fallback. It also routes invite clicks to the manager's
 * inviteButtonClick by message name. The manager calls setUserData after each sort. A new user
 * number plays a flip animation that swaps the content while the row is edge-on. The same user is
 * updated in place, and a floating gain label appears when that user's points went up.
 */
using UnityEngine;
using System.Collections;

public class TOMSlotUserProfile : MonoBehaviour {

    public Renderer userPic;
    private Shader photoShader;
    private Transform myTransform;

    private SysFontText userName;

    private tk2dTextMesh chipLabel;

    private long _userAccount;
    /// <summary>
    /// Setting this also rewrites and commits the chip label; changeProfile feeds it the player's
    /// points.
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
            chipLabel.text = N_Utils.makeMoneyString(_userAccount, 5, 0);
            chipLabel.Commit();
        }
    }

    private Transform profileObj;

    private Material defaultPic;
    private TOMSlotUserManager userManager;

    private Material picMaterial;

    private GameObject myProfileBg;
    /// <summary>
    /// Starts at -1, which no record holds, so the first setUserData always takes the animated
    /// path, even for an empty seat.
    /// </summary>
    public int userNo = -1;
    private GameObject rankObj;
    public int rankNum;

    public GameObject inviteBt = null;

	private TOMSlotUserData userData;
    /// <summary>
    /// The latest record passed to setUserData; changeAni reads it when it swaps the content, so a
    /// newer call mid-flip wins.
    /// </summary>
    private TOMSlotUserData userTData;

    private CPopEmoticon popemo = null;

    void Awake()
    {
    }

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
        
        myProfileBg = profileObj.Find("myBg").gameObject;
        myProfileBg.SetActive(false);

        rankObj = profileObj.Find("rank").gameObject;
        rankObj.GetComponent<tk2dTextMesh>().text = rankNum.ToString();

        userManager = FindObjectOfType<TOMSlotUserManager>();
		inviteBt.GetComponent<tk2dUIItem>().sendMessageTarget = userManager.gameObject;
		inviteBt.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "inviteButtonClick";
        defaultPic = userPic.material;

        // The row starts with its profile hidden and the invite button shown until changeProfile
        // fills it.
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
	
	void Update () {
	}

    /// <summary>
    /// One material per row is reused for every downloaded texture; a null texture restores the
    /// prefab's material.
    /// </summary>
    public void setPicTexture(Texture2D p_texture)
    {
        if (p_texture != null) {
            userPic.material = picMaterial;
            userPic.material.mainTexture = p_texture;
		} else {
			userPic.material = defaultPic;
		}
    }

    /// <summary>
    /// 입장시 표시
    /// </summary>
    public void setUserData(TOMSlotUserData p_data) {
        userTData = p_data;
        
        if (p_data.userNo != userNo)
        {
            // Restarts the flip if rows are rebound mid-animation. This also stops any
            // showGainMoneyInterval on this row, but that label was already scheduled for
            // destruction.
            StopAllCoroutines();
            StartCoroutine(changeAni());
        }
        else
        {
            // Example: if the row shows 200 and the new points are 350, a gain label of 150
            // appears; a drop shows nothing.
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

        // Scale x goes 1, 0.9 … 0.1 over ten frames, and the content swaps near 0. It then runs 0
        // … 0.9 and finally snaps to exactly 1, dropping accumulated float error.
        int tFrame = 10;
        float scaleValue = 1;
        for (int i = 0; i < tFrame; i++)
        {
            myTransform.localScale = new Vector3(1 * scaleValue, 1, 1);
            scaleValue -= 1.0f / tFrame;

            yield return 0;
        }

        changeProfile(userTData);

        for (int i = 0; i < tFrame; i++)
        {
            myTransform.localScale = new Vector3(1 * scaleValue, 1, 1);
            scaleValue += 1.0f / tFrame;

            yield return 0;
        }

        myTransform.localScale = Vector3.one;
    }

    private void changeProfile(TOMSlotUserData p_data)
    {
        if (p_data != null && p_data.userNo != 0) {
            rankObj.SetActive(true);

            inviteBt.SetActive(false);
            profileObj.gameObject.SetActive(true);
            setPicTexture(p_data.userPicTexture);
            userName.Text = p_data.name;

            // Negative points are clamped to 0 in the shared record itself, so the manager's later
            // sorts also see 0 for this seat.
            if (p_data.userSocialPoint < 0)
            {
                p_data.userSocialPoint = 0;
            }
            userAccount = p_data.userSocialPoint;
            userNo = p_data.userNo;
            // The local player's row gets the "me" box sprite and a green rank number; other rows
            // get the normal box and white.
            if (userNo == GlobalData.g_iMyUserNo)
            {
                myProfileBg.SetActive(true);
                myProfileBg.GetComponent<tk2dSlicedSprite>().SetSprite("maya_userbox_me");
                rankObj.GetComponent<tk2dTextMesh>().color = new Color(0.3921f, 0.95294f, 0);
            }
            else
            {
                myProfileBg.SetActive(true);
                myProfileBg.GetComponent<tk2dSlicedSprite>().SetSprite("maya_userbox_bg");
                rankObj.GetComponent<tk2dTextMesh>().color = new Color(1, 1, 1);
            }
        } else {
            myProfileBg.SetActive(false);

			userName.Text = "invite";
			setPicTexture(null);
            // Cleared directly rather than through userAccount, so the stored value keeps the last
            // player's points.
            chipLabel.text = string.Empty;
            userNo = 0;
            
            if (!LobbyManager.Instance.bGuest)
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
        // The rank badge is attached for any non-null record, empty seats included, using that
        // record's gameRank.
        if (userData != null)
        {
            Transform rankPre = CPopupManager.Instance.attachRankPre(userPic.transform, new Vector3(-0.011f, 0.428f, -0.01f), userData.gameRank);
            if (rankPre != null)
            {
                rankPre.localScale = new Vector3(0.0143f, 0.0143f, 1);
            }
        }
    }

    /// <summary>
    /// 이모티콘 시작
    /// </summary>
    public void SetEmoticon(string sprName)
    {
        // Allows only one emoticon per row: an existing one is destroyed first, and OnClose clears
        // the reference when it ends.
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
            // Any failure while creating or showing leaves no reference, so the next call starts
            // fresh.
            popemo = null;
        }
    }

    public void showAccount()
    {
        PopupManager.Instance.showUserAccount(userNo, null);
    }

    public Transform gainMoneyPre;
    /// <summary>
    /// 게인머니 띄움
    /// </summary>
    public void showGainMoney(long p_GainMoney)
    {
        // A zero gain shows nothing.
        if (p_GainMoney == 0)
        { 
            return;
        }

        Transform backupParent = myTransform.parent;
        // Detaching makes localPosition the world position for the logged check; the parent is
        // restored before the label starts.
        myTransform.parent = null;
        Debug.Log("myTransform.localPosition.y " + myTransform.localPosition.y + " rank " + rankNum);
		if (myTransform.localPosition.y > 190 || myTransform.localPosition.y < -(250) || Mathf.Abs(userManager.transform.localPosition.x) > 0)
		{
			myTransform.parent = backupParent;
			StartCoroutine(showGainMoneyInterval(p_GainMoney));
			return;
		}
        myTransform.parent = backupParent;
        StartCoroutine(showGainMoneyInterval(p_GainMoney));
    }

    private IEnumerator showGainMoneyInterval(long p_GainMoney)
    {
        Debug.LogWarning("showGainMoneyInterval - 1");
        // The label is parented to this row, offset 3 along -z, moved up 50 over 1.5 seconds, and
        // destroyed after 3.3 seconds regardless of the coroutine.
        Transform gainMoneyObj = Instantiate(gainMoneyPre) as Transform;
        gainMoneyObj.gameObject.layer = 0;
        gainMoneyObj.parent = myTransform;
        gainMoneyObj.localPosition = Vector3.back * 3;
        gainMoneyObj.GetComponent<N_tk2dFadeOut>().spriteFadeOutInTime(1.0f, 0.5f);
        gainMoneyObj.GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_GainMoney, GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);
        Destroy(gainMoneyObj.gameObject, 3.3f);
        HotweenAnimation.MoveTo(gainMoneyObj, Vector3.up * 50 + Vector3.back * 3, 0, 1.5f, Holoville.HOTween.EaseType.AnimationCurve);
        yield return new WaitForSeconds(1.5f);
    }
}
