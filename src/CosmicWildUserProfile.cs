/*
 * Shows one seat's player profile (photo, name, chip count and rank badge) and switches it between
 * an occupied seat and an invite slot. Callers send data through setUserData: a different user
 * starts a horizontal flip in changeAni, which swaps the contents at its midpoint through
 * changeProfile, while the same user is updated in place and may show a floating gain amount.
 * Start must run first, because it caches the child components and the default material that the
 * other methods use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CosmicWildUserProfile : MonoBehaviour
{
	public Renderer userPic;
	public int userNo = -1;					//profile에 userNo
	Shader photoShader;
	Transform myTransform;
	SysFontText userName;
	tk2dTextMesh chipLabel;
	long _userAccount;
	Transform profileObj;
	CosmicSlotUserData sicbouserManager;
	Material defaultPic, picMaterial;
	GameObject myProfileBg;
	CosmicWildUserManager userManager;
	GameObject rankObj;
	[SerializeField]
	tk2dTextMesh tkMeshStarPoint;
	public GameObject inviteBt;

	public long userAccount
	{
		get{
			return _userAccount;
		}
		set{
			_userAccount = value;
			// The star point label shows the same text, but only when this seat holds the local
			// user's number; only chipLabel is committed.
			chipLabel.text = N_Utils.makeMoneyString(_userAccount, 5, 0);
			if(userNo == GlobalData.g_iMyUserNo)
			{
				tkMeshStarPoint.text = N_Utils.makeMoneyString(_userAccount, 5, 0);
			}
			chipLabel.Commit();
		}
	}

	void Start ()
	{
		myTransform = transform;
		profileObj = myTransform.Find("profile");
		photoShader = Shader.Find("tk2d/BlendVertexColor");
		picMaterial = new Material(photoShader);
		
		userPic = profileObj.Find("pic").GetComponent<Renderer>();
		userName = profileObj.Find("name").GetComponent<SysFontText>();
		chipLabel = myTransform.Find("profile").Find ("account").GetComponent<tk2dTextMesh> ();
		chipLabel.text = "0";
		chipLabel.Commit();

		myProfileBg = profileObj.Find("myBg").gameObject;
		// Moving the highlight background out from under profile lets it stay visible or hidden on
		// its own when changeProfile turns the profile child off.
		myProfileBg.transform.parent = myTransform;
		myProfileBg.SetActive(false);
		
		userManager = FindObjectOfType<CosmicWildUserManager>();
		// Saved before any photo is set, so setPicTexture(null) puts back the prefab's own
		// material.
		defaultPic = userPic.material;
	}

	void Update ()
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
		{
			userPic.material = defaultPic;
		}
	}

	CosmicSlotUserData userData, userTData;
	bool isEmptyProfile=false;
	public Transform gainMoneyPre;
	public void setUserData(CosmicSlotUserData p_data)
	{
		userTData = p_data;
		
		// StopAllCoroutines also cancels pending gain popups and a running exit effect, so the
		// exit flag and object have to be reset here by hand.
		if(p_data.userNo != userNo)
		{
			StopAllCoroutines();
			if(isExitEffectOn)
			{
				skaExitEffect.gameObject.SetActive(false);
				isExitEffectOn = false;
			}
			StartCoroutine(changeAni());
		}
		else
		{
			changeProfile(p_data);
		}
	}
	
	IEnumerator changeAni()
	{
		// Ten steps of 0.1 take the x scale through 1, 0.9 ... 0.1 to about 0, where the contents
		// are swapped. The second loop grows it back, and the final assignment removes float
		// drift.
		int tFrame = 10;
		float scaleValue = 1f;
		
		for(int i = 0 ; i < tFrame ; ++i)
		{
			myTransform.localScale = new Vector3(1f * scaleValue, 1f, 1f);
			scaleValue -= 1f / tFrame;
			yield return 0;
		}
		
		changeProfile(userTData);
		
		for(int i = 0 ; i < tFrame ; ++i)
		{
			myTransform.localScale = new Vector3(1f * scaleValue, 1f, 1f);
			scaleValue += 1f / tFrame;
			yield return 0;
		}
		myTransform.localScale = Vector3.one;
		
	}
	
	void changeProfile(CosmicSlotUserData p_data)
	{
		if(p_data != null && p_data.userNo != 0)
		{
			isEmptyProfile = true;
			inviteBt.SetActive(false);
			profileObj.gameObject.SetActive(true);
			setPicTexture(p_data.userPicTexture);
			userName.Text = p_data.name;
			
			if(p_data.userSocialPoint < 0)
			{
				p_data.userSocialPoint = 0;
			}
			
			// The check runs before userAccount and userNo are overwritten. A new user arrives
			// through changeAni with a different userNo, so only an increase for the same user
			// shows a popup; for example, 1,000 to 1,500 shows 500.
			if((p_data.userNo == userNo && p_data.userSocialPoint > 0 && p_data.userSocialPoint > userAccount))
			{
				StartCoroutine(showGainMoneyInterval(p_data.userSocialPoint - userAccount));
			}
			
			userAccount = p_data.userSocialPoint;
			
			userNo = p_data.userNo;
			myProfileBg.SetActive(true);
		}
		else
		{
			userName.Text = "invite";
			setPicTexture(null);
			// The label is cleared directly rather than through userAccount, so the stored account
			// and the star point label keep their last values.
			chipLabel.text = string.Empty;
			userNo = 0;
			
			if(!LobbyManager.Instance.bGuest)
			{
				isEmptyProfile = true;
				profileObj.gameObject.SetActive(false);
				inviteBt.transform.localPosition = myTransform.localPosition;
				inviteBt.SetActive(true);
				myProfileBg.gameObject.SetActive(false);
			}
			else
			{
				profileObj.gameObject.SetActive(false);
				inviteBt.transform.localPosition = myTransform.localPosition;
				inviteBt.SetActive(true);
				myProfileBg.gameObject.SetActive(false);
				
				// The flag is set when a player was shown, so a guest sees the exit effect once on
				// the change to an empty seat, not on every later empty update.
				if(isEmptyProfile)
				{
					isEmptyProfile = false;
					StartCoroutine("SetExitEffect");
				}
			}
		}
		
		userData = p_data;
		if(userData != null )
		{
			{
				Transform rank = CPopupManager.Instance.attachRankPre(userPic.transform, new Vector3(-0.018f, 0.421f, -0.01f), userData.gameRank);
				if(rank != null)
				{
					rank.localScale = new Vector3(0.0143f, 0.0143f, 1f);
				}
			}
		}
	}
	
	
	IEnumerator showGainMoneyInterval(long p_GainMoney)
	{	
		yield return new WaitForSeconds(0.5f);
		
		Transform gainMoneyObj = (Instantiate(gainMoneyPre.gameObject) as GameObject).transform;
		gainMoneyObj.parent = transform;
		gainMoneyObj.localPosition = Vector3.zero;
		gainMoneyObj.localScale = new Vector3(1.1f, 1.1f, 1.1f);
		
		gainMoneyObj.GetComponent<N_tk2dFadeOut>().spriteFadeOutInTime(1f, 0.5f);
		// The format adds group separators, so 1234567 becomes 1,234,567; the popup is destroyed
		// after 3.3 seconds.
		gainMoneyObj.GetComponent<tk2dTextMesh>().text = string.Format("{0:#,###0}", p_GainMoney);
		Destroy(gainMoneyObj.gameObject, 3.3f);
		
		HotweenAnimation.MoveTo(gainMoneyObj, new Vector3(0, 50f, -3), 1f, 1f);
		
		yield return new WaitForSeconds(1.5f);
		
	}
	
	CPopEmoticon popemo;
	public void SetEmoticon(string sprName)
	{
		if(popemo != null)
		{
			// A seat holds only one emoticon, so any existing one is destroyed first; OnClose
			// clears the field once that popup closes.
			popemo.DestroyNow();
		}
		try
		{
			popemo = CPopupManager.Instance.CreateEmoticon(sprName, transform, Vector3.zero);
			popemo.OnClose += delegate(CPopupBase obj) {
				popemo = null;
			};
			popemo.Show();
		}
		catch (System.Exception)
		{
			// If creating or showing the popup throws, the field is left null and the next call
			// starts fresh.
			popemo = null;
		}
	}

	public void showAccount()
	{
		PopupManager.Instance.showUserAccount(userNo);
	}

	[SerializeField]
	Spine.Unity.SkeletonAnimation skaExitEffect;
	bool isExitEffectOn =false;
	IEnumerator SetExitEffect()
	{
		// Prevents overlapping runs; the flag is cleared after the one-second display, or by
		// setUserData when it stops the coroutines.
		if(isExitEffectOn){
			yield break;
		}
		isExitEffectOn = true;
		skaExitEffect.Reset();
		skaExitEffect.gameObject.SetActive(true);
		yield return new WaitForSeconds(1f);
		skaExitEffect.gameObject.SetActive(false);
		isExitEffectOn = false;
	}
}
