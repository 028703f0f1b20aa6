/*
 * Shows one seat's player profile in a slot room: picture, name, chip count and rank tint, or an
 * invite button when the seat is empty. setUserData is the entry point. A different user number
 * triggers a squash animation that swaps the contents halfway through; the same user only
 * refreshes, and if their chips grew, the difference floats up above the seat. Start looks up the
 * child objects "profile", "pic", "name", "account" and "rank", so it must run before any setter
 * is used.
 */
using UnityEngine;
using System.Collections;

public class WWSlotUserProfile : MonoBehaviour {

	public Renderer userPic;
	Shader photoShader;
	Transform myTransform;
	SysFontText userName;
	tk2dTextMesh chipLabel;

	long _userAccount;
	public long userAccount
	{
		get{ return _userAccount; }
		// Each assignment also rewrites the chip label with makeMoneyString(value, 5, 0).
		set
		{
			_userAccount = value;
            chipLabel.text = N_Utils.makeMoneyString(_userAccount, 5, 0);
            chipLabel.Commit ();
		}
	}
	
	Transform profileObj;
	/// <summary>
	/// Starts at -1, so the first setUserData takes the animated path unless the data also carries
	/// -1.
	/// </summary>
	public int userNo = -1;
	Material defaultPic;

	WWUserManager userManager;
	Material picMaterial;

	GameObject rankObj;
	public GameObject inviteBt;
	WWSlotUserData userData;
	/// <summary>
	/// Newest data received. changeAni reads it halfway through, so if a call arrives mid-animation
	/// the latest data is the one shown.
	/// </summary>
	WWSlotUserData userTData;
	CPopEmoticon popemo;

	public Transform gainMoneyPre;

	void Start()
	{
		myTransform = transform;
		profileObj = myTransform.Find("profile");
		photoShader = Shader.Find("tk2d/BlendVertexColor");
		picMaterial = new Material(photoShader);
		userPic = profileObj.Find("pic").GetComponent<Renderer>();
		userName = profileObj.Find("name").GetComponent<SysFontText>();
		chipLabel = profileObj.Find("account").GetComponent<tk2dTextMesh>();
		chipLabel.text = "0";
		chipLabel.Commit ();
		rankObj = profileObj.Find ("rank").gameObject;
		userManager = FindObjectOfType(typeof(WWUserManager)) as WWUserManager;
		// Keeps the scene's material so a null texture can restore it.
		defaultPic = userPic.material;
	}

	// Update is called once per frame
	void Update () {
	
	}

	public void setPicTexture(Texture2D p_texture)
	{
		if(p_texture != null)
		{
			// One shared material is reused, and only its texture changes per user.
			userPic.material = picMaterial;
			userPic.material.mainTexture = p_texture;
		}
		else
			userPic.material = defaultPic;
	}

	public void setUserData(WWSlotUserData p_data)
	{
        userTData = p_data;

		if(p_data.userNo != userNo)
		{
			// Stops an earlier swap animation or gain popup before starting the new swap.
			StopAllCoroutines();
			StartCoroutine(changeAni());	
		}
		else
        {
	        // The gain popup appears only when chips increased and the seat holds the same user.
	        if (userAccount < p_data.userSocialPoint)
				showGainMoney(p_data.userSocialPoint - userAccount);

			changeProfile(p_data);
        }
	}

	/// <summary>
	/// Scales x down from 1 to about 0 in ten frames (1, 0.9 … 0.1), swaps the profile while the
	/// seat is flat, scales back up in ten frames, then sets the scale to exactly 1 to remove float
	/// drift.
	/// </summary>
	IEnumerator changeAni()
	{
		int tFrame = 10;
		float scaleValue = 1;
		for(int i = 0; i < tFrame; i++)
		{
			myTransform.localScale = new Vector3(1 * scaleValue, 1, 1);
			scaleValue -= (float)1 / (float)tFrame;

			yield return 0;
		}

		changeProfile(userTData);

		for(int i = 0; i < tFrame; i++)
		{
			myTransform.localScale = new Vector3(1 * scaleValue, 1, 1);
			scaleValue += (float)1 / (float)tFrame;

			yield return 0;
		}

		myTransform.localScale = Vector3.one;
	}

	void changeProfile(WWSlotUserData p_data)
	{
		// A null entry or user number 0 means an empty seat.
		if(p_data != null && p_data.userNo != 0)
		{
			rankObj.SetActive (true);
			inviteBt.SetActive(false);
			
			profileObj.gameObject.SetActive(true);
			setPicTexture(p_data.userPicTexture);
			userName.Text = p_data.name;
			// Negative chips are clamped to 0 in the passed data object itself.
			if(p_data.userSocialPoint < 0)
				p_data.userSocialPoint = 0;
			userAccount = p_data.userSocialPoint;
			userNo = p_data.userNo;
			// The player's own seat gets an orange rank tint; every other seat is white.
			if (userNo == GlobalData.g_iMyUserNo)
				rankObj.GetComponent<tk2dSprite> ().color = new Color (1.0f, 0.6509804f, 0.0f);
			else
				rankObj.GetComponent<tk2dSprite> ().color = new Color (1.0f, 1.0f, 1.0f);

		}
		else
		{
			userName.Text = "invite";
			setPicTexture(null);
			chipLabel.text = string.Empty;
			// Setting userNo to 0 makes the next setUserData with a real user take the animated
			// path.
			userNo = 0;

			if(!LobbyManager.Instance.bGuest)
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
		// The rank badge is attached whenever data is present, even for an empty seat.
		if (userData != null) 
		{
			Transform tRank = CPopupManager.Instance.attachRankPre (userPic.transform, new Vector3 (-0.012f, 0.416f, -0.01f), userData.gameRank);
			if (tRank != null) {
				tRank.localScale = new Vector3 (0.0143f, 0.0143f, 1);
			}
		}
	}

	public void SetEmoticon(string sprName)
	{
		// Only one emoticon at a time: the previous one is destroyed first.
		if (popemo != null)
		{
			popemo.DestroyNow();
		}

		try
		{
			popemo = CPopupManager.Instance.CreateEmoticon(sprName, transform, Vector3.zero);
			// The close callback clears the reference so a later call does not destroy a closed
			// popup.
			popemo.OnClose += (obj) => { popemo = null; };
			popemo.Show();
		}
		catch (System.Exception e)
		{
			// Any failure while creating or showing the emoticon leaves no reference behind.
			popemo = null;
		}
	}

	public void showAccount()
	{
		PopupManager.Instance.showUserAccount(userNo);
	}

	public void showGainMoney(long p_GainMoney)
	{
		if(p_GainMoney == 0)
			return;

		StartCoroutine(showGainMoneyInterval(p_GainMoney));
	}

	/// <summary>
	/// After 0.5 s, a label fades over 1 s and rises 50 units over 1.5 s, then is destroyed 1.8 s
	/// later, about 3.8 s in total.
	/// </summary>
	IEnumerator showGainMoneyInterval(long p_GainMoney)
	{
		yield return new WaitForSeconds(0.5f);

		Transform gainMoneyObj = (Transform)Instantiate(gainMoneyPre);
		gainMoneyObj.parent = myTransform;
		gainMoneyObj.localPosition = Vector3.back;

		gainMoneyObj.GetComponent<N_tk2dFadeOut>().spriteFadeOutInTime(1, 0.5f);
		gainMoneyObj.GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_GainMoney, GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);
		HotweenAnimation.MoveTo(gainMoneyObj, Vector3.up * 50 + Vector3.back, 0, 1.5f, Holoville.HOTween.EaseType.AnimationCurve);
		yield return new WaitForSeconds(1.5f);
		Destroy(gainMoneyObj.gameObject, 1.8f);
	}

}
