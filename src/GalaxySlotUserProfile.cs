/*
 * Drives one seat's profile panel: picture, name, chip count, rank badge, and an invite button for
 * empty seats. Start caches the child objects and puts every seat in its invite state. After that,
 * setUserData is the entry point. When a different user takes the seat, it flips the panel
 * horizontally and swaps the data halfway through. For the same user, it floats a gained-chips
 * label before updating. changeProfile does the actual update and treats null data or userNo 0 as
 * an empty seat.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GalaxySlotUserProfile : MonoBehaviour {

	public Renderer userPic;

	private Shader photoShader;

	private Transform myTransform;

	private SysFontText userName;
	private tk2dTextMesh chipLabel;

	private long _userAccount;
	public long userAccount
	{
		get{ return _userAccount;}
		set{
			_userAccount = value;
			// The label is rewritten on every set, so the property can only be assigned after
			// Start has found chipLabel.
			chipLabel.text = N_Utils.makeMoneyString(_userAccount, 5, 0);
			chipLabel.Commit();}
	}
	
	//프로필 버튼 옵젝트들 그룹.
	private Transform profileObj;

	private Material defaultPic;

	public int userNo = -1; // 초기값 -1 (Non guest)

	private GalaxyUserManager userManager;

	private Material picMaterial;

	private GameObject rankObj;

	public int rankNum;

	public GameObject inviteBt;

	private GalaxySlotUserData userData;
	/// <summary>
	/// Holds the data for the flip animation, which applies it at its midpoint.
	/// </summary>
	private GalaxySlotUserData userTData;

	private CPopEmoticon popemo;

	void Awake () {
	}

	// Use this for initialization
	void Start () {
		myTransform = transform;
		profileObj = myTransform.Find("profile");

		photoShader = Shader.Find("tk2d/BlendVertexColor");
		// Pictures are shown through this material. defaultPic keeps the renderer's original
		// material for seats without a picture.
		picMaterial = new Material(photoShader);

		userPic = profileObj.Find("pic").GetComponent<Renderer>();
		userName = profileObj.Find("name").GetComponent<SysFontText>();
		chipLabel = myTransform.Find("profile").Find("account").GetComponent<tk2dTextMesh>();
		chipLabel.text = "0";
		chipLabel.Commit();
		rankObj = profileObj.Find("rank").gameObject;
		rankObj.GetComponent<tk2dTextMesh>().text = rankNum.ToString();

		userManager = FindObjectOfType(typeof(GalaxyUserManager)) as GalaxyUserManager;

		// A click on the invite button calls inviteButtonClick on the GalaxyUserManager's object.
		inviteBt.GetComponent<tk2dUIItem>().sendMessageTarget = userManager.gameObject;
		inviteBt.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "inviteButtonClick";

		defaultPic = userPic.material;
		if (!LobbyManager.Instance.bGuest) {
			profileObj.gameObject.SetActive(false);
			inviteBt.SetActive(true);
		}
		else{
			profileObj.gameObject.SetActive(false);
			inviteBt.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}



	public void setPicTexture(Texture2D p_texture) {
		if (p_texture != null) {
			userPic.material = picMaterial;
			userPic.material.mainTexture = p_texture;
		} else {
			userPic.material = defaultPic;
		}
	}

	public void setUserData(GalaxySlotUserData p_data)
	{
		userTData = p_data;
		// A different user starts the flip animation. StopAllCoroutines also cancels any flip or
		// gain-label coroutine still running on this panel.
		if (p_data.userNo != userNo)
		{
			StopAllCoroutines ();
			StartCoroutine (changeAni ());
		} else {
			// The comparison happens before changeProfile, which overwrites userAccount. Going
			// from 1000 to 1500 shows a gain of 500, while a drop shows nothing.
			if (userAccount < p_data.userSocialPoint)
				showGainMoney (p_data.userSocialPoint - userAccount);
			changeProfile(p_data);
		}
	}

	IEnumerator changeAni()
	{
		if (myTransform == null)
		{
			myTransform = transform;
		}
		// Ten frames squeeze the x scale from 1 down to 0.1, and the profile is swapped while the
		// panel is edge-on. Ten more frames widen it from 0 back to 0.9, and then it is set to
		// exactly 1.
		int tFrame = 10;
		float scaleValue = 1f;
		for (int i=0; i<tFrame; i++) {
			myTransform.localScale = new Vector3 (1f*scaleValue, 1f, 1f);
			scaleValue -= 1f/tFrame;
			yield return 0;
		}
		
		changeProfile (userTData);

		for (int i=0; i<tFrame; i++) {
			myTransform.localScale = new Vector3 (1f*scaleValue, 1f, 1f);
			scaleValue += 1f/tFrame;
			yield return 0;
		}
		myTransform.localScale = Vector3.one;
	}

	private void changeProfile(GalaxySlotUserData p_data)
	{
		if (p_data != null && p_data.userNo != 0) {
			rankObj.SetActive(true);
			inviteBt.SetActive(false);

			profileObj.gameObject.SetActive (true);
			setPicTexture (p_data.userPicTexture);
			userName.Text = p_data.name;
			// A negative value is clamped to 0 on the passed object itself, so the caller's record
			// changes too.
			if (p_data.userSocialPoint < 0) {
				p_data.userSocialPoint = 0;
			}
			userAccount = p_data.userSocialPoint;
			userNo = p_data.userNo;
		} else {
			// Null data or userNo 0 resets the panel to an empty invite slot with userNo 0.
			userName.Text = "invite";
			setPicTexture(null);
			chipLabel.text = string.Empty;
			userNo = 0;
			if (!LobbyManager.Instance.bGuest) {
				profileObj.gameObject.SetActive (false);
				inviteBt.SetActive(true);
			}
			else{
				profileObj.gameObject.SetActive(false);
				inviteBt.SetActive(true);
			}
		}
		userData = p_data;
		// The rank badge is attached whenever data is non-null, even for an empty seat with userNo
		// 0.
		if (userData != null) 
		{
			var pictureTr = CPopupManager.Instance.attachRankPre(userPic.transform, new Vector3(0,0.42f,-0.001f), userData.gameRank);
			if (pictureTr != null) {
				pictureTr.localScale = new Vector3(0.0143f, 0.0143f, 1f);
			}
		}
	}

	public void SetEmoticon(string sprName){
		// Only one emoticon exists at a time: the previous one is destroyed, and OnClose clears
		// the reference when the new one closes.
		if (popemo != null) {
			popemo.DestroyNow();		
		}

		try{
			popemo = CPopupManager.Instance.CreateEmoticon(sprName, this.transform, Vector3.zero);
			popemo.OnClose+= (CPopupBase obj) => {popemo = null;};
			popemo.Show();		
		}
		catch(Exception)
		{
			// If creating or showing the emoticon throws, the reference is dropped, so the next
			// call does not try to destroy it.
			popemo = null;
		}
	}

	public void showAccount()
	{
		PopupManager.Instance.showUserAccount (userNo, null);
	}

	public Transform gainMoneyPre;

	public void showGainMoney(long p_GainMoney)
	{
		if (p_GainMoney == 0) {
			return;
		}
		// With the parent briefly removed, localPosition equals world position. No gain label is
		// shown if the panel is more than 150 units from y = 0, or if the user manager sits above
		// y = 0.
		Transform tParentObj = myTransform.parent;
		myTransform.parent = null;
		Debug.Log ("myTransform.localPosition.y " + myTransform.localPosition.y + " rank " + rankNum);
		if (Mathf.Abs (myTransform.localPosition.y) > 150 || userManager.transform.localPosition.y > 0) {
			myTransform.parent = tParentObj;
			return;
		}
		
		myTransform.parent = tParentObj;

		StartCoroutine (showGainMoneyInterval (p_GainMoney));
	}

	IEnumerator showGainMoneyInterval(long p_GainMoney)
	{
		// The label sits at local z -3 and fades with spriteFadeOutInTime(1, 0.5). It rises 50
		// units over 1.5 seconds and is destroyed after 3.3 seconds, even if this coroutine is
		// stopped.
		Transform gainMoneyObj = Instantiate (gainMoneyPre);
		gainMoneyObj.gameObject.layer = 0;
		gainMoneyObj.parent = myTransform;
		gainMoneyObj.localPosition = Vector3.back*3;
		gainMoneyObj.GetComponent<N_tk2dFadeOut> ().spriteFadeOutInTime (1f, 0.5f);
		gainMoneyObj.GetComponent<tk2dTextMesh> ().text = GameManager.Instance.ToStringMoney (p_GainMoney, GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);
		Destroy (gainMoneyObj.gameObject, 3.3f);
		
		HotweenAnimation.MoveTo (gainMoneyObj, Vector3.up * 50 + Vector3.back*3, 0f, 1.5f, (Holoville.HOTween.EaseType)31, null);
		
		yield return new WaitForSeconds (1.5f);
	}
}

/// <summary>
/// A plain record for one seat. changeProfile reads userNo, name, userPicTexture, userSocialPoint
/// and gameRank from it.
/// </summary>
public class GalaxySlotUserData
{
	public sbyte seatNo;
	public string name;
	public int userNo;
	public Texture2D userPicTexture;
	public string userUrl;
	public long userAccount;
	public long userSocialPoint;
	public int gameRank;
}
