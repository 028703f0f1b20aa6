/*
 * Drives one user slot on a ranking board: picture, name, point label, rank number and celebration
 * effects. Start caches the child parts and must run before setUserData or the userAccount setter,
 * because both write to those cached components. setUserData sends a different user, or null,
 * through a squeeze-and-expand animation that swaps the profile at its midpoint. The same user is
 * updated in place instead, with a floating gain label when points rose and a rank effect when the
 * rank improved. An empty slot (null data or userNo 0) shows the invite button instead of the
 * profile.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;
using System;
using Holoville.HOTween;

public class SolleviaUserProfile : MonoBehaviour {
	public Renderer userPic;
	
	Shader photoShader;
	
	Transform myTransform;
	Transform profileObj;
	
	Material defaultPic;
	
	SolleviaUserManager userManager;
	
	/// <summary>
	/// Starts at -1 so that the first setUserData with any nonnegative userNo takes the animated
	/// swap path.
	/// </summary>
	public int userNo = -1;
	
	SysFontText userName;
	
	Material	picMaterial;	//!< 홈, 프로필 Picture Texture처리
	
	GameObject myProfileBg;
	
	tk2dTextMesh chipLabel;
	
	GameObject rankObj;
	
	public GameObject inviteBt;
	public GameObject goProfiler;
	
	SolleviaUserData userData;
	SolleviaUserData userTData;
	
	/// <summary>
	/// Only the backing field and the label change. The label is formatted by
	/// N_Utils.makeMoneyString, so chipLabel must already have been set by Start.
	/// </summary>
	public long userAccount
	{
		get {
			return _userAccount;
		}
		set {
			_userAccount = value;
			chipLabel.text = N_Utils.makeMoneyString(_userAccount, 5, 0);
			chipLabel.Commit();
		}
	}
	long _userAccount = 0;
	
	Transform effObj = null;
	/// <summary>
	/// Last rank seen for the current user. It is reset to 10 on each user swap, so a first gain at
	/// rank 3 counts as a climb (10 &gt; 3).
	/// </summary>
	int tRankNum = 10;
	
	/// <summary>
	/// Indexed in reverse of rank: rank 1 plays entry 2, rank 2 plays entry 1 and rank 3 plays
	/// entry 0.
	/// </summary>
	string[] userEffAnimName = { "great", "great2", "great3" };
	
	// 스피치
	CPopEmoticon	popemo = null;
	
	public Transform gainMoneyPre;
	public Transform pirateBullet;
	
	SolleviaRillManager rillManager;
	
	// Use this for initialization
	void Start () {
		myTransform = transform;
		profileObj = myTransform.Find("profile");
		
		photoShader = Shader.Find("tk2d/BlendVertexColor");
		picMaterial = new Material(photoShader);
		
		userPic 			= profileObj.Find("pic").GetComponent<Renderer>();
		userName 			= profileObj.Find ("name").GetComponent<SysFontText>();
		chipLabel			= myTransform.Find("profile").Find ("account").GetComponent<tk2dTextMesh>();
		chipLabel.text = "0";
		chipLabel.Commit();
		
		// bg and myBg are moved out from under profile so that they stay visible when the invite
		// state hides profileObj.
		profileObj.Find("bg").parent = myTransform;
		myProfileBg = profileObj.Find("myBg").gameObject;
		myProfileBg.transform.parent = myTransform;
		myProfileBg.SetActive(false);
		rankObj = profileObj.Find("rank").gameObject;
		userManager = FindObjectOfType(typeof(SolleviaUserManager)) as SolleviaUserManager;
		// Captured before any swap so that setPicTexture(null) can restore the original material.
		defaultPic	= userPic.material;
	}
	
	void Update() {
		
	}
	
	public void setPicTexture(Texture2D p_texture) {
		if(p_texture != null) {
			userPic.material = picMaterial;
			userPic.material.mainTexture = p_texture;
		}
		else {
			userPic.material = defaultPic;
		}
	}
	
	public bool setUserData(SolleviaUserData p_data, bool p_isSkip = false) {
		
		userTData = p_data;
		bool isIGain = false;
		// A new occupant, or empty data, stops all running coroutines (including pending gain
		// labels) and starts the animation. changeAni reads userTData at its midpoint, so it shows
		// the newest data even if this method is called again mid-animation.
		if(p_data == null || p_data.userNo != userNo) {
			tRankNum = 10;
			StopAllCoroutines();
			StartCoroutine(changeAni());
		}
		else {
			bool isRankUE = false;
			// 돈이 증가되어야 하면 파티클 실행
			if(userAccount < p_data.userSocialPoint) {
				showGainMoney(p_data.userSocialPoint - userAccount, p_isSkip);
				
				if((p_data.userSocialPoint - userAccount) > 0) {
					isIGain = true;
					
				}
			}
			
			if(isIGain) {
				// 순위가 변경되어야 하면...
				Debug.Log("userData.rank " + tRankNum + " p_data.rank " + p_data.rank);
				// Rank is compared and stored only when points rose. For example, tRankNum 10 and
				// rank 2 set isRankUE, and a later update still at rank 2 does not replay the
				// effect.
				if(tRankNum > p_data.rank) {
					isRankUE = true;
				}
				
				tRankNum = p_data.rank;
			}
			
			changeProfile(p_data, isRankUE);
		}
		
		return isIGain;
	}
	
	/// <summary>
	/// Shrinks the x scale by 0.1 per frame over ten frames (1.0 down to 0.1), then swaps the
	/// profile while the width is near zero. It grows back the same way and finally snaps to
	/// exactly one to remove float drift.
	/// </summary>
	IEnumerator changeAni() {
		int tFrame = 10;
		float scaleValue = 1;
		for(int i = 0; i < 10; i++) {
			myTransform.localScale = new Vector3(1f * scaleValue, 1, 1);
			scaleValue -= 1f / tFrame;
			yield return 0;
		}
		
		changeProfile(userTData);
		
		for(int i = 0; i < 10; i++) {
			myTransform.localScale = new Vector3(1f * scaleValue, 1, 1);
			scaleValue += 1f / tFrame;
			yield return 0;
		}
		
		myTransform.localScale = Vector3.one;
	}
	
	void changeProfile(SolleviaUserData p_data, bool b_userEff = false) {
		
		Debug.Log("changeProfile Ani !! b_userEff " + b_userEff);
		if(p_data != null && p_data.userNo != 0) {
			rankObj.SetActive(true);
			rankObj.GetComponent<tk2dTextMesh>().text = p_data.rank.ToString();
			goProfiler.SetActive(true);
			inviteBt.SetActive(false);
			
			profileObj.gameObject.SetActive(true);
			
			setPicTexture(p_data.userPicTexture);
			userName.Text = p_data.name;
			// Negative points are clamped to 0 in the caller's data object itself, not only on
			// screen.
			if(p_data.userSocialPoint < 0) p_data.userSocialPoint = 0;
			userAccount = p_data.userSocialPoint;
			userNo = p_data.userNo;
			if(userNo == GlobalData.g_iMyUserNo)
			{
				myProfileBg.SetActive(true);
			}
			else
			{
				myProfileBg.SetActive(false);
			}
			
			// The effect is replaced rather than stacked: any earlier effObj is destroyed before a
			// new one is taken from userManager.
			if(p_data.rank < 4 && b_userEff) {
				Debug.Log("changeProfile Ani !! ");
				if(effObj != null) {
					Destroy(effObj.gameObject);
				}

				effObj = userManager.userEffAnim();
				SkeletonAnimation anim = effObj.GetComponent<SkeletonAnimation>();
				
				if(p_data.rank == 1) {
					effObj.parent = profileObj.transform;
					effObj.localPosition = new Vector3(0, -16.25f, -5);
					anim.state.SetAnimation(0, userEffAnimName[2], false);
				}
				else if(p_data.rank == 2) {
					effObj.parent = profileObj.transform;
					effObj.localPosition = new Vector3(0, -16.25f, -5);
					anim.state.SetAnimation(0, userEffAnimName[1], false);
				}
				else if(p_data.rank == 3) {
					effObj.parent = profileObj.transform;
					effObj.localPosition = new Vector3(0, -16.25f, -5);
					anim.state.SetAnimation(0, userEffAnimName[0], false);
				}
				
				
			}
			
		}
		else {
			// The label is cleared directly rather than through userAccount, so _userAccount keeps
			// the previous user's amount.
			myProfileBg.SetActive(false);
			userName.Text = "invite";
			setPicTexture(null);
			chipLabel.text = string.Empty;
			userNo = 0;
			
			if (LobbyManager.Instance.bGuest == false)
			{
				profileObj.gameObject.SetActive(false);
				
				inviteBt.transform.localPosition = myTransform.localPosition;
				
				goProfiler.SetActive(true);
				inviteBt.SetActive(true);
			}
			else
			{
				profileObj.gameObject.SetActive(false);
				inviteBt.transform.localPosition = myTransform.localPosition;
				
				goProfiler.SetActive(true);
				inviteBt.SetActive(true);
			}
		}
		
		userData = p_data;
		
		if(userData != null)
		{
			// The rank icon is attached whenever the data is non-null, including the invite state
			// with userNo 0.
			Transform rankIcon = CPopupManager.Instance.attachRankPre(userPic.transform, new Vector3(0.0f, 0.41f, -0.01f), userData.gameRank);
			if(rankIcon != null)
			{
				rankIcon.localScale = new Vector3(0.0143f, 0.0143f, 1f);	
			}
		}
	}
	
	#region 스피치
	public void SetEmoticon( string sprName)
	{
		// Only one emoticon is shown at a time. Any existing one is destroyed first, and the
		// OnClose handler clears the reference so a closed emoticon is not acted on again.
		if (popemo != null)
		{
			popemo.DestroyNow();
		}
		try
		{
			popemo = CPopupManager.Instance.CreateEmoticon(sprName, transform, Vector3.zero);
			popemo.OnClose += (CPopupBase obj) => {
				popemo = null;
			};
	
			popemo.Show();
		}
		catch (Exception)
		{
			// If creation or Show throws, the reference is dropped so the next call does not act
			// on a half-built emoticon.
			popemo = null;
		}
	}
	
	public void showAccount()
	{
		PopupManager.Instance.showUserAccount(userNo);
	}
	
	#endregion
	
	#region ProfileBg
	
	public void showGainMoney(long p_GainMoney, bool p_isSkip = false) {
		
		// setUserData passes only positive gains, and a zero gain shows nothing.
		if(p_GainMoney == 0)
			return;
		
		if(p_isSkip == false)
			shotBullet();
		
		StartCoroutine(showGainMoneyInterval(p_GainMoney));
	}
	

	public void shotBullet() {
	}
	
	
	
	IEnumerator showGainMoneyInterval(long p_GainMoney) {
		// The half-second delay means a user swap in that window stops this coroutine before the
		// label is created.
		yield return new WaitForSeconds(0.5f);
		
		Transform gainMoneyObj = Instantiate(gainMoneyPre) as Transform;
		// The label takes this slot's layer so that the same camera renders it.
		gainMoneyObj.gameObject.layer = this.gameObject.layer;
		gainMoneyObj.parent = myTransform;
		gainMoneyObj.localPosition = Vector3.back;
		gainMoneyObj.GetComponent<N_tk2dFadeOut>().spriteFadeOutInTime(1f, 0.5f);
		gainMoneyObj.GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_GainMoney, GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);
		// Destroyed after 3.3 s, which outlasts both the 1.5 s rise and the fade started above.
		Destroy(gainMoneyObj.gameObject, 3.3f);
		HotweenAnimation.MoveTo(gainMoneyObj, Vector3.up * 50 + Vector3.back, 0, 1.5f, EaseType.AnimationCurve);
		yield return new WaitForSeconds(1.5f);
	}
	
	
	#endregion
}
