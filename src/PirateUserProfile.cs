/*
 * Drives one seat's panel, which shows a picture, name, point total and rank, or an invite button
 * when the seat is empty. PirateUserManager.refreshProfiles calls setUserData. A new user number
 * plays a horizontal flip that swaps the content halfway, while the same user with more points
 * shows a floating gain label and can send a bullet to the boss through PirateRillManager. The
 * shown state lives in userNo and in userAccount, whose setter rewrites the chip label. Start
 * finds the child objects, so setUserData must not run before it.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;

public class PirateUserProfile : MonoBehaviour {
	public Renderer userPic;
	Shader photoShader;
	Transform myTransform;
	/// <summary>
	/// No record has user number -1, so the first setUserData always takes the flip path.
	/// </summary>
	public int userNo = -1;
	SysFontText userName;
	tk2dTextMesh chipLabel;
	long _userAccount;
	public long userAccount{
		get{
			return _userAccount;
		}
		set{
			_userAccount = value;
			chipLabel.text = N_Utils.makeMoneyString(_userAccount, 5);
			chipLabel.Commit();
		}
	}
	Transform profileObj;

	Material defaultPic;
	
	PirateUserManager userManager;

	
	Material picMaterial;
	
	GameObject myProfileBg;

	GameObject rankObj;
	GameObject rankBgObj;

	public GameObject inviteBt;

	PirateUserData userData;

	/// <summary>
	/// Holds the record waiting to be applied at the midpoint of changeAni, while userData holds
	/// the record last applied.
	/// </summary>
	PirateUserData userTData;

	CPopEmoticon popemo;


	public Transform gainMoneyPre;
	public Transform pirateBullet;

	PirateRillManager rillManager;
	// Use this for initialization
	void Start () {
		myTransform = transform;
		profileObj = myTransform.Find("profile");
		
		photoShader = Shader.Find("tk2d/BlendVertexColor");
		// One material per panel is reused for every downloaded picture, and defaultPic keeps the
		// renderer's original material.
		picMaterial = new Material(photoShader);
		userPic = profileObj.Find("pic").GetComponent<Renderer>();
		userName = profileObj.Find("name").GetComponent<SysFontText>();
		chipLabel = myTransform.Find("profile").Find("account").GetComponent<tk2dTextMesh>();
		chipLabel.text = "0";
		chipLabel.Commit();
		rankBgObj = profileObj.Find("bg").Find("rankBg").gameObject;
		// Moving "bg" and "myBg" to the root keeps them visible when profileObj is turned off for
		// an empty seat; rankBgObj was found before the move, so it still points to the right
		// object.
		profileObj.Find("bg").parent = myTransform;
		myProfileBg = profileObj.Find("myBg").gameObject;
		myProfileBg.transform.parent = myTransform;
		myProfileBg.SetActive(false);
		rankObj = profileObj.Find("rank").gameObject;
		userManager = FindObjectOfType<PirateUserManager>();
		defaultPic = userPic.material;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void setPicTexture(Texture2D p_texture){
		if(p_texture != null){
			userPic.material = picMaterial;
			userPic.material.mainTexture = p_texture;
		}else{
			userPic.material = defaultPic;
		}
	}
	//회전을 취하기 위해 bool
	public bool setUserData(PirateUserData p_data, bool p_isSkip=false)
	{
		userTData = p_data;
		//point changed
		bool is_changed = false;

		if(p_data.userNo != userNo){
			// This also cancels any pending gain-label coroutine from this panel.
			StopAllCoroutines();
			StartCoroutine(changeAni());
		}
		else{
			//애니메이션 이이라는 리턴 준비
			if(userAccount < p_data.userSocialPoint){
				showGainMoney(p_data.userSocialPoint - userAccount, p_isSkip);
				if(p_data.userSocialPoint - userAccount != 0)
					is_changed = true;
			}
			//상태 변경됨으로 이하 루틴
			changeProfile(p_data);
		}

		return is_changed;
	}
	IEnumerator changeAni(){
		// The x scale steps 1.0, 0.9, down to 0.1, the content swaps, then the scale goes 0.0 up
		// to 0.9 before being snapped to 1.
		int t_frame = 10;
		float t_str = 1f;
		for (int i = 0; i < 10; i++)
		{
			myTransform.localScale = new Vector3((1f * t_str), 1f, 1f);
			t_str -= 1f / (float)t_frame;
			yield return 0;
		}
		changeProfile(userTData);
		for (int i = 0; i < 10; i++)
		{
			myTransform.localScale = new Vector3((1f * t_str), 1f, 1f);
			t_str += 1f / (float)t_frame;
			yield return 0;
		}
		myTransform.localScale = Vector3.one;
	}
	void changeProfile(PirateUserData p_data){
		if(p_data != null && p_data.userNo != 0 ){
			
			rankBgObj.SetActive(true);
			rankObj.SetActive(true);

			rankObj.GetComponent<tk2dTextMesh>().text = p_data.rank.ToString();
			inviteBt.SetActive(false);
			profileObj.gameObject.SetActive(true);
			
			setPicTexture(p_data.userPicTexture);
			userName.Text = p_data.name;

			if(p_data.userSocialPoint < 0){
				// This clamp writes into the shared record, so later sorts see 0 rather than -1
				// for this seat.
				p_data.userSocialPoint = 0;
			}
			userAccount = p_data.userSocialPoint;
			
			userNo = p_data.userNo;
			
			
			if(userNo == GlobalData.g_iMyUserNo)
			{
				myProfileBg.SetActive(true);
			}
			else{
				myProfileBg.SetActive(false);
			}
			
		}else{
			myProfileBg.SetActive(false);
			rankBgObj.SetActive(false);
			
			userName.Text = "invite";
			setPicTexture(null);
			// The label is cleared directly, not through the setter, so _userAccount keeps its old
			// value.
			chipLabel.text = string.Empty;
			userNo = 0;

			if(!LobbyManager.Instance.bGuest)
			{
				profileObj.gameObject.SetActive(false);

				// In either branch the invite button is moved onto this panel's position and
				// shown.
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
		
		if(userData != null)
		{
			// A rank badge is attached for any record that is not null, including an empty seat.
			Transform tRanker = CPopupManager.Instance.attachRankPre(userPic.transform, new Vector3(-0.01f, 0.457f, -0.01f), userData.gameRank);
			if(tRanker != null){
				tRanker.localScale = new Vector3(0.0143f,0.0143f, 1f);
			}
		}
	}

	public void SetEmoticon(string sprName)
	{
		// A new emoticon replaces any one still showing.
		if(popemo != null)
		{
			popemo.DestroyNow();
		}
		
		try
		{
			popemo = CPopupManager.Instance.CreateEmoticon(sprName, this.transform, Vector3.zero);
			
			// Clearing the field on close keeps a closed popup from being destroyed again later.
			popemo.OnClose += (CPopupBase obj) =>  { popemo = null; };
			
			popemo.Show();
		}
		catch(System.Exception)
		{
			// If creation fails, the panel simply shows no emoticon.
			popemo = null;
		}
	}
	public void showAccount()
	{	
		PopupManager.Instance.showUserAccount(userNo);
	}

	public void showGainMoney(long p_GainMoney, bool p_isSkip = false){
		// A zero gain skips both the bullet and the label.
		if(p_GainMoney == 0){
			return;
		}
		if(!p_isSkip){
			shotBullet();
		}
			
		StartCoroutine(showGainMoneyInterval(p_GainMoney));
	}
	public void shotBullet(){
		
		Transform tlinebObj = GameObject.Instantiate(pirateBullet)as Transform;
		tlinebObj.parent = myTransform;
		tlinebObj.localPosition = Vector3.zero;
		
		if(rillManager == null){
			// The manager is looked up once and then cached.
			rillManager = FindObjectOfType<PirateRillManager>();
		}
		PirateManager.sndPlayer.playSound(2);
		tlinebObj.GetComponent<PirateBullet>().mvSpd = 2f;
		rillManager.bulletMoveToBoss(tlinebObj.GetComponent<PirateBullet>());
	}
	IEnumerator showGainMoneyInterval(long p_GainMoney){
		// The label appears 0.5 s after the bullet, rises 50 units over 1.5 s, and is destroyed at
		// 3.3 s.
		yield return new WaitForSeconds(.5f);
		
		
		Transform gainMoneyObj =  GameObject.Instantiate(gainMoneyPre)as Transform;
		gainMoneyObj.gameObject.layer = gameObject.layer;
		gainMoneyObj.parent = myTransform;
		
		gainMoneyObj.localPosition = Vector3.back;
		
		gainMoneyObj.GetComponent<N_tk2dFadeOut>().spriteFadeOutInTime(1f, .5f);
		
		gainMoneyObj.GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_GainMoney, GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);


		GameObject.Destroy(gainMoneyObj.gameObject, 3.3f);
		HotweenAnimation.MoveTo(gainMoneyObj, Vector3.up * 50f + Vector3.back, 0f, 1.5f, EaseType.EaseOutExpo);
		
		yield return new WaitForSeconds(1.5f);
	}
}
