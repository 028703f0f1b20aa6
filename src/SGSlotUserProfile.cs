/*
 * Draws one row of the table's player list and animates its changes. The manager calls setUserData
 * with the record for this rank position. A different user plays a horizontal flip that swaps the
 * contents at its midpoint; the same user with more social points first shows a floating gain
 * label. changeProfile fills or clears the row, and the userAccount property writes the shown
 * social points into the account label. Start must run first, since it finds the child objects and
 * materials the rest uses.
 */
using System;
using System.Collections;
using UnityEngine;


public class SGSlotUserProfile : MonoBehaviour {
	///////////////////////////////////////////////////////////////////
	//	< Value
	///////////////////////////////////////////////////////////////////

	public Renderer userPic;

	Shader photoShader;

	Transform myTransform;

	SysFontText userName;

	tk2dTextMesh chipLabel;
	/// <summary>
	/// Last value written through userAccount, compared with new social points to find the gain.
	/// </summary>
	long _userAccount;

	/// <summary>
	/// Starts at -1, so the first setUserData call, even for an empty seat (userNo 0), takes the
	/// flip path.
	/// </summary>
	public int userNo = -1;

	/// <summary>
	/// Setting redraws and commits chipLabel, so it needs Start to have run.
	/// </summary>
	public long userAccount {
		get{
			return _userAccount;
		}
		set{
			_userAccount = value;
			chipLabel.text = N_Utils.makeMoneyString(_userAccount,5,0);
			chipLabel.Commit();
		}
	}

	void Awake()
	{
	}

	///////////////////////////////////////////////////////////////////
	//	< Getter & Setter
	///////////////////////////////////////////////////////////////////

	Transform profileObj;

	private Material defaultPic;

	private SGSlotUserManager userManager;

	private Material picMaterial;

	private GameObject myProfileBg;

	private GameObject rankObj;

	/// <summary>
	/// Position label set by the manager before Start reads it.
	/// </summary>
	public int rankNum;

	public GameObject inviteBt;

	///////////////////////////////////////////////////////////////////
	//	< init
	///////////////////////////////////////////////////////////////////

	void Start () {

		myTransform = transform;
		profileObj = myTransform.Find ("profile");

		photoShader = Shader.Find ("tk2d/BlendVertexColor");

		// Each row owns one material for downloaded pictures, while defaultPic keeps the prefab's
		// material for empty rows.
		picMaterial = new Material( photoShader );
		userPic = profileObj.Find ("pic").GetComponent<Renderer>();
		userName = profileObj.Find ("name").GetComponent<SysFontText> ();

		chipLabel = myTransform.Find("profile").Find ("account").GetComponent<tk2dTextMesh>();
		chipLabel.text = "0";
		chipLabel.Commit ();

		myProfileBg = profileObj.Find("myBg").gameObject;
		myProfileBg.SetActive(false);

		rankObj = profileObj.Find("rank").gameObject;
		rankObj.GetComponent<tk2dTextMesh> ().text = rankNum+"";

		userManager = FindObjectOfType( typeof( SGSlotUserManager ) ) as SGSlotUserManager;

		// Clicks are sent as a message to the manager's inviteButtonClick.
		inviteBt.GetComponent<tk2dUIItem>().sendMessageTarget = userManager.gameObject;
		inviteBt.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "inviteButtonClick";

		defaultPic = userPic.material;



        // Rows start with the profile hidden and the invite button shown until changeProfile fills
        // them.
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

	void Update(){
        
	}

	#region pic
	/// <summary>
	/// Null restores the default material; otherwise the row's own material receives the texture.
	/// </summary>
	public void setPicTexture( Texture2D p_texture )
	{
		if( p_texture != null ){
			userPic.material = picMaterial;
			userPic.material.mainTexture = p_texture;
		}else{
			userPic.material = defaultPic;
		}
	}

	#endregion

	#region user_data

	/// <summary>
	/// Stores the record so the flip applies the latest one at its midpoint. StopAllCoroutines
	/// cancels a running flip or gain, so two animations never fight over the scale. Example: 100
	/// shown and 150 new for the same user gives a gain of 50.
	/// </summary>
	public void setUserData( SGSlotUserData p_data )
	{
		userTData = p_data;
		if (p_data.userNo != userNo)
		{
			StopAllCoroutines();
			StartCoroutine(changeAni());
		}
		else
		{
			if (userAccount < p_data.userSocialPoint)
			{
				showGainMoney(p_data.userSocialPoint - userAccount);
			}
			changeProfile(p_data);
		}
	}
	SGSlotUserData userTData;

	/// <summary>
	/// Scales x down over 10 frames (1.0, 0.9 … 0.1) and swaps contents at zero width. It then
	/// scales back up (0, 0.1 … 0.9), and the final Vector3.one clears float drift.
	/// </summary>
	IEnumerator changeAni()
	{
		if (myTransform == null)
			myTransform = transform;

		int tFrame = 10;
		float scaleValue = 1.0f;

		for (int i = 0; i < tFrame; i++)
		{
			myTransform.localScale = new Vector3(1 * scaleValue, 1, 1);
			scaleValue -= 1f / (float)tFrame;
			yield return 0;
		}

		changeProfile(userTData);

		for (int i = 0; i < tFrame; i++)
		{
			myTransform.localScale = new Vector3(1 * scaleValue, 1, 1);
			scaleValue += 1f / (float)tFrame;
			yield return 0;
		}

		myTransform.localScale = Vector3.one;
	}

	/// <summary>
	/// A null record or one with userNo 0 clears the row to "waiting" and shows the invite button.
	/// </summary>
	private void changeProfile(SGSlotUserData p_data)
	{
		if (p_data != null && p_data.userNo != 0)
		{
			rankObj.SetActive(true);
			inviteBt.SetActive(false);
			profileObj.gameObject.SetActive(true);
			
			setPicTexture(p_data.userPicTexture);

			userName.Text = p_data.name;
			// Negative points are clamped to 0 in the record object itself, which is the same
			// instance the manager holds.
			if (p_data.userSocialPoint < 0)
				p_data.userSocialPoint = 0;
			userAccount = p_data.userSocialPoint;

			userNo = p_data.userNo;

			// The local player's row gets its own background and a green rank label; other rows
			// get white.
			if (userNo == GlobalData.g_iMyUserNo)
			{
				myProfileBg.SetActive(true);
				rankObj.GetComponent<tk2dTextMesh>().color = new Color(0.3921f, 0.95294f, 0);
			}
			else
			{
				myProfileBg.SetActive(false);
				rankObj.GetComponent<tk2dTextMesh>().color = new Color(1, 1, 1);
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


		userData = p_data;
		if (userData != null)
		{
			// Attaches the game rank badge to the picture, and scales it when attachRankPre
			// returns one.
			Transform rankObj = CPopupManager.Instance.attachRankPre(userPic.transform, new Vector3(-0.016f, 0.418f, -0.01f), userData.gameRank);
			if (rankObj != null)
				rankObj.localScale = new Vector3(0.01408451f, 0.01408451f, 1);
		}
	}

	#endregion

	SGSlotUserData userData;

	#region ANI
	public void SetEmoticon(string sprName)
	{
		// Keeps one emoticon per row: an old one is destroyed first, and the reference clears when
		// it closes or when creation throws.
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
		catch (Exception)
		{
			popemo = null;
		}
	}
	CPopEmoticon popemo;
	public Transform gainMoneyPre;
	public void showAccount()
	{
		PopupManager.Instance.showUserAccount(userNo, null);
	}

	#endregion

	#region SOCIAL_POINT GAIN SOCIAL POINT
	public void showGainMoney(long p_GainMoney)
	{
		// Zero gains are ignored. The row is briefly unparented so localPosition gives its world
		// y; the label shows only for rows between -250 and 190, with the manager at x 0.
		if (p_GainMoney == 0)
		{
			return;
		}
		Transform pransform = myTransform.parent;
		myTransform.parent = null;

		Debug.Log("myTransform.localPosition.y " + myTransform.localPosition.y + " rank " + rankNum);
		if (myTransform.localPosition.y > 190 || myTransform.localPosition.y < -250 || Mathf.Abs(userManager.transform.localPosition.x) > 0)
		{
			myTransform.parent = pransform;
			return;
		}
		
		myTransform.parent = pransform;
		StartCoroutine(showGainMoneyInterval(p_GainMoney));
	}

	private IEnumerator showGainMoneyInterval(long p_GainMoney)
	{
		// Spawns the label 3 units in front and doubles its scale. It fades, moves up 50 over 1.5
		// seconds and is destroyed after 3.3 seconds.
		Transform gainMoneyObj = Instantiate(gainMoneyPre) as Transform;
		gainMoneyObj.gameObject.layer = 0;
		gainMoneyObj.transform.parent = myTransform;
		gainMoneyObj.transform.localPosition = Vector3.back * 3;
		gainMoneyObj.transform.localScale *= 2;
		gainMoneyObj.GetComponent<N_tk2dFadeOut>().spriteFadeOutInTime(1, 0.5f);
		gainMoneyObj.GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_GainMoney, GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);
		Destroy(gainMoneyObj.gameObject, 3.3f);
		HotweenAnimation.MoveTo(gainMoneyObj, Vector3.up * 50+Vector3.back*3, 0, 1.5f, Holoville.HOTween.EaseType.AnimationCurve, null);
		yield return new WaitForSeconds(1.5f);
        
	}

    #endregion
}
