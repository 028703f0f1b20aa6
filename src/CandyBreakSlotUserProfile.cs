/*
 * Drives one leaderboard row. It finds its child parts in Start, then shows either a player's
 * picture, name, social point and rank badge, or an invite button. The manager calls setUserData
 * after each sort. A new occupant starts a horizontal flip that swaps the content at the midpoint,
 * while the same occupant with more points first gets a floating gain label. Emoticons and gain
 * labels are spawned as children of the row.
 */
using UnityEngine;
using System.Collections;

public class CandyBreakSlotUserProfile : MonoBehaviour {
	
	public Renderer userPic;
	Shader photoShader;
	
	Transform myTransform;
	
	SysFontText userName;
	tk2dTextMesh chipLabel;
	
	long _userAccount;
	
	Transform profileObj;
	
	Material defaultPic;
	CandyBreakSlotUserManager userManager;
	Material picMaterial;
	
	tk2dSprite profileBG;
	
	GameObject rankObj;
	
	public int rankNum;
	
	public GameObject inviteBt;
	
	CandyBreakSlotUserData userData;
	CandyBreakSlotUserData userTData;

	CPopEmoticon popemo;

	public Transform gainMoneyPre;

	public int userNo = -1;
	
	/// <summary>
	/// Every assignment reformats and commits the label, so this needs chipLabel from Start.
	/// </summary>
	public long userAccount 
	{
		get { return _userAccount; }
		set 
		{ 
			_userAccount = value;
		
			chipLabel.text = N_Utils.makeMoneyString(_userAccount);

			chipLabel.Commit();
		}
	}
		
	// Use this for initialization
	void Start () {
		
		myTransform = transform;
		
		profileObj = myTransform.Find("profile");
		
		photoShader = Shader.Find("tk2d/BlendVertexColor");
		picMaterial = new Material(photoShader);
		userPic = profileObj.Find("pic").GetComponent<Renderer>();
		userName = profileObj.Find("name").GetComponent<SysFontText>();
		
		profileBG = myTransform.Find("Sprite").GetComponent<tk2dSprite>();
		
		chipLabel = profileObj.Find("account").GetComponent<tk2dTextMesh>();
		chipLabel.text = "0";
		chipLabel.Commit();

		rankObj = profileObj.Find("rank").gameObject;
		rankObj.GetComponent<tk2dTextMesh>().text = rankNum.ToString();
		
		userManager = FindObjectOfType<CandyBreakSlotUserManager>();
		
		inviteBt.GetComponent<tk2dUIItem>().sendMessageTarget = userManager.gameObject;
		inviteBt.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "inviteButtonClick";
		
		// Keeps the prefab's material so a null texture restores it. Downloaded textures all go
		// onto the row's own picMaterial.
		defaultPic = userPic.material;

		// Rows start on the invite button until a record with a user number arrives.
		if(!LobbyManager.Instance.bGuest)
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
	
	public void setUserData(CandyBreakSlotUserData p_data)
	{
		// The pending record is kept in userTData so a flip already running shows the latest data
		// when it reaches its midpoint.
		userTData = p_data;
		
		if( p_data.userNo != userNo)
		{
			StopAllCoroutines();
			StartCoroutine(changeAni());
		}
		else
		{
			// If the row shows 100 and the record now holds 130, a gain label of 30 appears and
			// the label then reads 130.
			if(userAccount < p_data.userSocialPoint)
			{
				showGainMoney(p_data.userSocialPoint-userAccount);
			}
			changeProfile(p_data);
		}
	}
	
	IEnumerator changeAni()
	{
		int tFrame = 10;
		
		float scaleValue = 1;
		float thisValue = 1;

		// The x scale runs 1, 0.9, ... 0.1 over ten frames and ends near 0. The content is swapped
		// while the row is edge-on, then the scale grows back and is finally set exactly to one.
		for(int i = 0 ; i < 10 ; i ++)
		{		
			myTransform.localScale = new Vector3(thisValue * scaleValue, 1, 1);
			scaleValue -= 1f/tFrame;
			
			yield return 0;
		}
		
		changeProfile(userTData);
		
		for(int i = 0 ; i < 10 ; i ++)
		{
			myTransform.localScale = new Vector3(thisValue * scaleValue, 1, 1);
			scaleValue += 1f/tFrame;
			yield return 0;
		}
		
		myTransform.localScale = Vector3.one;
	}
	
	
	
	void changeProfile(CandyBreakSlotUserData p_data)
	{
		// A null record or user number 0 shows the invite state.
		if(p_data != null && p_data.userNo != 0)
		{
			rankObj.SetActive(true);
			inviteBt.SetActive(false);
			profileObj.gameObject.SetActive(true);
			
			setPicTexture(p_data.userPicTexture);
			
			userName.Text = p_data.name;
			
			// Writes 0 back into the shared record, which replaces the manager's -1 marker.
			if(p_data.userSocialPoint < 0)
				p_data.userSocialPoint = 0;
				
			userAccount = p_data.userSocialPoint;
				
			userNo = p_data.userNo;
			
			// The local player's row gets a different box sprite and name colour.
			if(userNo == GlobalData.g_iMyUserNo)
			{
				profileBG.SetSprite("cb_userbox_me");
				
				userName.FontColor = new Color(89/255f, 218/255f, 255/255f);
			}
			else
			{
				profileBG.SetSprite("cb_userbox_bg");
				userName.FontColor = new Color(88/255f, 37/255f, 15/255f);
			}
		}
		else
		{
			profileBG.SetSprite("cb_userbox_bg");
			
			userName.Text = "invite";
			userName.FontColor = new Color(88/255f, 37/255f, 15/255f);
			setPicTexture(null);
			
			chipLabel.text = string.Empty;
			
			userNo = 0;
			if(!LobbyManager.Instance.bGuest)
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
		
		// The rank badge is attached for any non-null record, including empty seats.
		if(userData != null)
		{
			Transform t = CPopupManager.Instance.attachRankPre(userPic.transform, new Vector3(0,0.414f,-0.01f), userData.gameRank);
			if(t != null)
				t.localScale = new Vector3(0.01470588f,
				                           0.01470588f, 
				                           1);
		}
	}
	
	public void SetEmoticon(string sprName)
	{
		// Only one emoticon shows at a time. OnClose clears the reference, and a failed creation
		// leaves none.
		if(popemo != null) popemo.DestroyNow();

		try
		{
			popemo = CPopupManager.Instance.CreateEmoticon(sprName, transform, Vector3.zero);
			popemo.OnClose += (CPopupBase obj) => { popemo = null; };
			popemo.Show();
		}
		catch(System.Exception)
		{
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

		// Unparenting makes localPosition equal the world position for this check. The parent is
		// restored on both paths.
		Transform parent = myTransform.parent;
		myTransform.parent = null;
		Debug.Log("myTransform.localPosition.y "+myTransform.localPosition.y+" rank "+rankNum);

		// No label appears when the row's world y is beyond ±245 or the manager's local y is above
		// zero.
		if(Mathf.Abs(myTransform.localPosition.y) > 245 || userManager.transform.localPosition.y > 0)
		{
			myTransform.parent = parent;
			return;
		}

		
		myTransform.parent = parent;
		
		StartCoroutine(showGainMoneyInterval(p_GainMoney));
	}

	IEnumerator showGainMoneyInterval(long p_GainMoney)
	{
		Transform gainMoneyObj = (Transform)Instantiate(gainMoneyPre);
		gainMoneyObj.gameObject.layer = 0;
		gainMoneyObj.parent = myTransform;
		gainMoneyObj.localPosition = Vector3.back*3;
		// The label fades, rises 50 units over 1.5 seconds and is destroyed after 3.3 seconds.
		gainMoneyObj.GetComponent<N_tk2dFadeOut>().spriteFadeOutInTime(1, 0.5f);
		gainMoneyObj.GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_GainMoney, GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);
		
		Destroy(gainMoneyObj.gameObject, 3.3F);
		
		HotweenAnimation.MoveTo(gainMoneyObj, Vector3.up*50+Vector3.back*3, 0, 1.5f);
		yield return new WaitForSeconds(1.5f);
	}
}
