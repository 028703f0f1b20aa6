/*
 * Shows one seated player's profile card. Start caches the child parts and moves "bg" and "myBg"
 * to the root, so hiding "profile" for an empty seat leaves them in place. setUserData compares
 * user numbers. For a new user, changeAni squashes the card's width to zero, swaps the data and
 * grows it back. For the same user, it shows any point gain and refreshes in place. changeProfile
 * either fills the card or shows a waiting seat with the invite button, and both paths depend on
 * the references Start caches.
 */
using UnityEngine;
using System.Collections;
using System;
using Holoville.HOTween;
 
public class VegasSlotProfile : MonoBehaviour {
	/// <summary>
	/// Starts at -1, so the first call with any real user number takes the animated path.
	/// </summary>
	public int userNo = -1;
	public Renderer userPic;
	Shader photoShader;
	Transform myTransform;
	SysFontText userName;
	tk2dTextMesh chipLabel;
	long _userAccount;
	Transform profileObj;
	Material defaultPic;
	VegasSlotUserManager userManager;
	public long userAccount {
		get { return _userAccount; }
		set {
			_userAccount = value;
			chipLabel.text = N_Utils.makeMoneyString(_userAccount,5,0);
			chipLabel.Commit();
		}
	}
	private Material picMaterial;
	private GameObject myProfileBg;
	private GameObject rankObj;

	public GameObject inviteBt;
	private VegasSlotUserData userData;

	private VegasSlotUserData userTData;

	private CPopEmoticon popemo;
	
	void Start () {
		myTransform = transform;
		profileObj = myTransform.Find("profile");
		photoShader = Shader.Find ("tk2d/BlendVertexColor");
		// A separate material is used for downloaded photos, so the original stays in defaultPic
		// for a null texture.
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
		userManager = FindObjectOfType<VegasSlotUserManager>();
		defaultPic = userPic.material;
	}
	
	void Update () {
	
	}

	public void setPicTexture(Texture2D p_texture) {
		if(p_texture != null) {
			userPic.material = picMaterial;
			userPic.material.mainTexture = p_texture;
		} else {
			userPic.material = defaultPic;
		}
	}

	public void setUserData(VegasSlotUserData p_data) {
		userTData = p_data;
		if(p_data.userNo != userNo) {
			StopAllCoroutines();
			StartCoroutine(changeAni());
		} else {
			if(userAccount < p_data.userSocialPoint){
				// Only an increase in points shows a gain popup. Decreases just update the label.
				showGainMoney(p_data.userSocialPoint - userAccount);
			}
			changeProfile(p_data);
		}
	}

	IEnumerator changeAni() {
		// Ten frames of 0.1 steps shrink the x scale from 1 to 0, the data is swapped at zero
		// width, and then ten frames grow it back. The final assignment removes float drift.
		int tFrame = 10;
		float scaleValue = 1;
		for(int i=0; i<tFrame; i++) {
			myTransform.localScale = new Vector3(1 * scaleValue,1,1);
			scaleValue -= 1f/(tFrame);
			yield return 0;
		}
		changeProfile(userTData);
		for(int i=0; i<tFrame; i++) {
			myTransform.localScale = new Vector3(1 * scaleValue,1,1);
			scaleValue += 1f/(tFrame);
			yield return 0;
		}
		myTransform.localScale = Vector3.one;
	}

	void changeProfile(VegasSlotUserData p_data) {
		// A null record or user number 0 means an empty seat.
		if(p_data != null && p_data.userNo != 0) {
			rankObj.SetActive(true);
			inviteBt.SetActive(false);
			profileObj.gameObject.SetActive(true);
			setPicTexture(p_data.userPicTexture);
			userName.Text = p_data.name;
			// Clamps negative points on the passed record itself, not on a copy.
			if(p_data.userSocialPoint < 0) {
				p_data.userSocialPoint = 0;
			}
			userAccount = p_data.userSocialPoint;
			userNo = p_data.userNo;
			if(userNo == GlobalData.g_iMyUserNo) {
				myProfileBg.SetActive(true);
			} else {
				myProfileBg.SetActive(false);
			}
		} else {
			myProfileBg.SetActive(false);
			userName.Text = "waiting";
			setPicTexture(null);
			chipLabel.text = string.Empty;
			userNo = 0;
			if(!LobbyManager.Instance.bGuest) {
				profileObj.gameObject.SetActive(false);
				inviteBt.SetActive(true);
			} else {
				profileObj.gameObject.SetActive(false);
				inviteBt.SetActive(true);
			}
			
		}

		userData = p_data;
		if(userData != null)
		{
			// A rank badge is attached whenever a record exists, including for an empty seat with
			// user number 0.
			var rankpre = CPopupManager.Instance.attachRankPre(userPic.transform,new Vector3(-0.018f,0.443f,-0.01f),userData.gameRank);
			if (rankpre != null)
				rankpre.localScale = new Vector3 (0.0143f,0.0143f,1f);	
		}
	}

	public void SetEmoticon(string sprName)
	{
		// Only one emoticon is shown at a time, and any existing one is destroyed first.
		if (popemo != null)
			popemo.DestroyNow();
		try{
			popemo = CPopupManager.Instance.CreateEmoticon(sprName,transform,Vector3.zero);
			popemo.OnClose += (CPopupBase obj) => {
				// Clearing the field on close keeps DestroyNow from being called on an emoticon
				// that has already closed.
				popemo = null;
			};
			popemo.Show();
		}catch(Exception)
		{
			// Any failure while creating or showing the emoticon leaves no reference behind.
			popemo = null;
		}
	}

	public void showAccount() {
		PopupManager.Instance.showUserAccount(userNo, null);
	}

	public Transform gainMoneyPre;
	public void showGainMoney(long p_GainMoney) {
		// A zero gain shows nothing.
		if(p_GainMoney == 0) {
			return;
		}
		StartCoroutine(showGainMoneyInterval(p_GainMoney));
	}

	IEnumerator showGainMoneyInterval(long p_GainMoney) {
		// After a 0.5-second delay, the popup rises 50 units over 1.5 seconds and is destroyed 3.3
		// seconds after it spawns.
		yield return new WaitForSeconds(0.5f);
		Transform gainMoneyObj = Instantiate(gainMoneyPre) as Transform;
		gainMoneyObj.parent = myTransform;
		gainMoneyObj.localPosition = Vector3.back;
		gainMoneyObj.GetComponent<N_tk2dFadeOut>().spriteFadeOutInTime(1, 0.5f);
		gainMoneyObj.GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_GainMoney, GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);
		Destroy(gainMoneyObj.gameObject, (3.3f));
		HotweenAnimation.MoveTo(gainMoneyObj, Vector3.up*50+Vector3.back, 0, 1.5f, EaseType.Linear); 
		yield return new WaitForSeconds(1.5f);
	}

}
