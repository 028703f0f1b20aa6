/*
 * Drives one seat's profile panel: picture, name, rank tint and point label. setUserData checks
 * the incoming user number against the shown one. A new user triggers a ten-frame horizontal
 * squash that swaps content at its narrowest point. The same user gets a floating label for any
 * rise in points before the refresh. Start caches the children, so setters must not run before it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class WOJSlotUserProfile : MonoBehaviour {
	
	public Renderer userPic;
	Shader photoShader;
	Transform myTransform;
	SysFontText userName;
	
	tk2dTextMesh chipLabel;

	long _userAccount;


	/// <summary>
	/// changeProfile feeds userSocialPoint into this property, so the label shows points; Commit
	/// makes tk2d rebuild the text mesh.
	/// </summary>
	public long userAccount
	{
		set
		{
			_userAccount = value;
			chipLabel.text = N_Utils.makeMoneyString(_userAccount , 5 , 0);
			chipLabel.Commit();
		}
		get
		{
			return _userAccount;
		}
	}



	Transform profileObj;
	Material defaultPic;
	WWUserManager userManager;
	Material picMaterial;

	GameObject rankObj;
	public GameObject inviteBt;
	
	
	public int userNo = -1;
	WWSlotUserData userData;
	WWSlotUserData userTData;
	
	GameObject goEmoticon;

	public Transform gainMoneyPre;

	// Use this for initialization
	void Start () {
		myTransform = transform;

		profileObj = myTransform.Find("profile");
		
		photoShader = Shader.Find("tk2d/BlendVertexColor");
		picMaterial = new Material(photoShader);		
		userPic = profileObj.Find("pic").GetComponent<Renderer>();
		userName = profileObj.Find("name").GetComponent<SysFontText>();
		chipLabel = profileObj.Find("account").GetComponent<tk2dTextMesh>();
		chipLabel.text = "0";
		chipLabel.Commit();
		rankObj = profileObj.Find("rank").gameObject;
		userManager = FindObjectOfType<WWUserManager>();
		// The starting material is kept as the fallback when no picture is given.
		defaultPic = userPic.material;
	}
	
	// Update is called once per frame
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
	
	public void setUserData(WWSlotUserData p_data) {
		userTData = p_data;
		if(p_data.userNo != userNo) {
			//애니메이션 후에 보여준다.
			StopAllCoroutines();
			StartCoroutine(changeAni());
		} else {
			// Example: shown 1,000 and new 1,500 for the same user give a 500 label; a drop shows
			// nothing.
			if(userAccount < p_data.userSocialPoint) {
				showGainMoney(p_data.userSocialPoint - userAccount);
			}
			changeProfile(p_data);
		}
	}
	
	IEnumerator changeAni() {
		int tFrame = 10;
		float scaleValue = 1f;
		// Scale is set before each step, so frames run 1.0, 0.9 … 0.1, and the second loop climbs
		// back from near 0.
		for(int i=0; i < 10; i++) {
			myTransform.localScale = new Vector3(1f * scaleValue, 1f , 1f);		
			scaleValue -= 1f / tFrame;
			yield return 0;
		}
		// userTData is read only here, so the data setUserData stored last is what appears.
		changeProfile(userTData);
		
		for(int i=0; i < 10; i++) {
			myTransform.localScale = new Vector3(1f * scaleValue, 1f , 1f);
			scaleValue += 1f / tFrame;
			yield return 0;
		}
		myTransform.localScale = Vector3.one;
		
	}
	
	void changeProfile(WWSlotUserData p_data) {
		if(p_data != null && p_data.userNo != 0) {
			
			rankObj.SetActive(true);
			inviteBt.SetActive(false);
			profileObj.gameObject.SetActive(true);			
			
			setPicTexture(p_data.userPicTexture);
			userName.Text = p_data.name;

			// Negative points are written back as 0 into the caller's data object.
			if(p_data.userSocialPoint < 0)
				p_data.userSocialPoint = 0;
			userAccount = p_data.userSocialPoint;

			userNo = p_data.userNo;
			if(userNo == GlobalData.g_iMyUserNo) {
				// The local player's rank icon is tinted orange; others stay white.
				rankObj.GetComponent<tk2dSprite>().color = new Color(1f,166f/255f,0f);
			} else {
				rankObj.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f);
			}
		} else {
			userName.Text = "invite";
			setPicTexture(null);
			// Writes the label directly, leaving _userAccount at its previous value.
			chipLabel.text = string.Empty;
			userNo = 0;
			// 게스트면 프로필 대신 가상 유저 아이콘만 보여줘야 한다.
			// iOS 게스트면 그냥 비워져 있다.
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
	}


	public void SetEmoticon(int sprName)
	{
		if(goEmoticon != null)
			Destroy(goEmoticon);
		// sprName indexes AssignManager's emoticon list; the offset is applied under the popup
		// camera before reparenting, which keeps world position.
		goEmoticon = NGUITools.AddChild(PopupManager.Instance._objCamera, AssignManager.Instance.goEmoticon[sprName]);
		goEmoticon.transform.localPosition = myTransform.localPosition + new Vector3(163f, -51f, 0);
		goEmoticon.transform.localScale = new Vector3(100, 100, 100);
		goEmoticon.transform.parent = myTransform;
		// Each new emoticon destroys the previous one; otherwise it goes after three seconds.
		Destroy(goEmoticon, 3.0f);
	}

	public void showAccount()
	{
		PopupManager.Instance.showUserAccount(userNo, null);
	}




	//여기서부터 gain money 연출 

	public void showGainMoney(long p_GainMoney) {
		if(p_GainMoney == 0)
			return;

		StartCoroutine(showGainMoneyInterval(p_GainMoney));
	}

	/// <summary>
	/// Wait 0.5 s, move up 50 for 1.5 s while fading, then destroy 1.8 s later, about 3.8 s after
	/// the call.
	/// </summary>
	IEnumerator showGainMoneyInterval(long p_GainMoney) {
		yield return new WaitForSeconds(0.5f);

		Transform gainMoneyObj = Instantiate(gainMoneyPre) as Transform;
		gainMoneyObj.parent = myTransform;
		gainMoneyObj.localPosition = Vector3.back;
		gainMoneyObj.GetComponent<N_tk2dFadeOut>().spriteFadeOutInTime(1.0f, 0.5f);
		gainMoneyObj.GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_GainMoney, GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);
		HotweenAnimation.MoveTo(gainMoneyObj, Vector3.up * 50 + Vector3.back, 0f, 1.5f);
		
		yield return new WaitForSeconds(1.5f);
		Destroy (gainMoneyObj.gameObject, 1.8f);
	}
}
