/*
 * Draws one row of the ranking list: picture, name, social points, rank number, and an invite
 * button when the seat is empty. Start looks up child objects by name ("profile", "pic", "name",
 * "account", "myBg", "rank") and leaves the row empty. TOTSlotUserManager then calls setUserData
 * after each sort. A change of player plays a horizontal flip through changeAni, which applies the
 * pending data at its midpoint; the same player only updates its figures and may float the gained
 * amount above the row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//유저 프로파일 입니다 
public class TOTSlotUserProfile : MonoBehaviour
{
	//유저 프로파일 데이터 폼
	public Renderer userPic;
	private Material picMaterial;
	private Shader photoShader;
	private Transform myTransform;
	private SysFontText userName;
	private tk2dTextMesh chipLabel;
	private long _userAccount;

	public int userNo = -1;
	private Transform profileObj;

	private Material defaultPic;
	private TOTSlotUserManager userManager;

	private GameObject myProfileBg;
	private GameObject rankObj;
	public int rankNum = 0;
	public GameObject inviteBt;
	private TOTSlotUserData userData;
	private TOTSlotUserData userTData;
	private CPopEmoticon popemo;

	public Transform gainMoneyPre;
	
	/// <summary>
	/// Holds the displayed social point total despite its name. The setter writes chipLabel, so it
	/// must not be used before Start has found the label.
	/// </summary>
	public long userAccount
	{
		get { return _userAccount; }
		set 
		{ 
			_userAccount = value;
			chipLabel.text = N_Utils.makeMoneyString(_userAccount, 5, 0);
			chipLabel.Commit();
		}
	}

	void Awake()
	{
	}

	private void Start()
	{
		myTransform = transform;
		// Every later method depends on these lookups; a renamed child in the prefab leaves these
		// fields null.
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

		rankObj.GetComponent<tk2dTextMesh>().text = rankNum + "";
		userManager = GameObject.FindObjectOfType<TOTSlotUserManager>();
		
		// Routes the invite button's click by SendMessage to the manager's inviteButtonClick.
		inviteBt.GetComponent<tk2dUIItem>().sendMessageTarget = userManager.gameObject;
		inviteBt.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "inviteButtonClick";
		// The prefab's original material is kept so setPicTexture can fall back to it when there
		// is no photo.
		defaultPic = userPic.material;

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

	private void Update()
	{
	}

	//텍스쳐를 셋팅함
	public void setPicTexture(Texture2D p_texture)
	{
		//사진이 없을경우 기본 디폴트 텍스쳐를 사용함
		if (null != p_texture)
		{
			userPic.material = picMaterial;
			// The photo goes on a separate material created in Start, so the default material is
			// never modified.
			userPic.material.mainTexture = p_texture;
		}
		else
		{
			userPic.material = defaultPic;
		}
	}

	//데이터를 셋팅함(초기화겸용)
	public void setUserData(TOTSlotUserData p_data)
	{
		// The data is stored first so that changeAni applies the latest data at its midpoint.
		// StopAllCoroutines cancels an earlier flip (and any gain animation) before a new flip
		// starts.
		userTData = p_data;
		if (p_data.userNo != userNo)
		{
			//변경할 유저가 사라질경우 애니시간 조절
			StopAllCoroutines();
		    StartCoroutine(changeAni());
		}
		else
		{
			// Only increases are animated. Example: showing 300 and receiving 450 floats +150,
			// then changeProfile shows 450.
			if (userAccount < p_data.userSocialPoint)
			{
				showGainMoney(p_data.userSocialPoint - userAccount);
			}
			
			//프로파일 갱신함
			changeProfile(p_data);
		}
	}

	//유저가 변경되는 경우 계공하는 연출 실ㅅ행...
	private IEnumerator changeAni()
	{
		if (myTransform == null) myTransform = transform;
		int tFrame = 10;
		float scaleValue = 1;
		// Shrinks the row's x scale from 1 toward about 0 over 10 frames. The data is swapped
		// while the row is edge-on, then x grows back over 10 frames, and the last line snaps the
		// scale to exactly 1.
		for (int i = 0; i < tFrame; i++)
		{
			myTransform.localScale = new Vector3(1 * scaleValue, 1, 1);
			scaleValue -= 1f/ tFrame;
			yield return 0;
		}

		changeProfile(userTData);

		for (int i = 0; i < tFrame; i++)
		{
			myTransform.localScale = new Vector3(1 * scaleValue, 1, 1);
			scaleValue += 1f / tFrame;
			yield return 0;
		}

		 myTransform.localScale = Vector3.one;  
	}

	//연출 없이 즉시 데이터를 변경함
	private void changeProfile(TOTSlotUserData p_data)
	{
		if (null != p_data && p_data.userNo != 0)//새로운 유저의 정보를 입력함
		{
			
			rankObj.SetActive(true);
		    inviteBt.SetActive(false);
		    profileObj.gameObject.SetActive(true);

		    setPicTexture(p_data.userPicTexture);

			userName.Text = p_data.name;
		    // A negative point value (-1 for an empty seat) is clamped to 0 in the shared data
		    // object, not only on screen.
		    if (p_data.userSocialPoint < 0)
			    p_data.userSocialPoint = 0;
            userAccount = p_data.userSocialPoint;

			userNo = p_data.userNo;
	        // The local player's row gets its own background and a green rank number; every other
	        // row is reset to white, because rows are reused for different players after sorting.
	        if (userNo == GlobalData.g_iMyUserNo)
		    {//나의것을 편집함
		        myProfileBg.SetActive(true);
		        rankObj.GetComponent<tk2dTextMesh>().color = new Color(100 / 255f, 243 / 255f, 0 / 255f);
		    }
		    else
		    {//남의것을 편집함
		        myProfileBg.SetActive(false);
                rankObj.GetComponent<tk2dTextMesh>().color = new Color(255 / 255f, 255 / 255f, 255 / 255f);
		       
		    }
        }
		else
		{//시트가 비어져있는지 정상적이지 않은 오류가 생김, 빈시트 처리함
			myProfileBg.SetActive(false);
			userName.Text = "waiting";
			setPicTexture(null);
			chipLabel.text = string.Empty;
			// Resetting userNo to 0 lets lookups by user number 0 find empty rows, and makes the
			// next player to arrive trigger a flip.
			userNo = 0;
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

		userData = p_data;
		if (null != userData)
		{
			// A rank badge is attached to the picture for any non-null data, including empty
			// seats, and scaled to 0.0143 of its size.
			Transform rankTran = CPopupManager.Instance.attachRankPre(userPic.transform, new Vector3(-0.008f, 0.421f, -0.01f), userData.gameRank);
			if (null != rankTran)
			{
				
				rankTran.localScale = new Vector3(143/10000f, 143 / 10000f, 1);
			}
		}
	}

	public void SetEmoticon(string sprName)
	{
		// Only one emoticon exists per row. The OnClose handler clears the reference, and a
		// failure while creating the emoticon leaves no emoticon.
		if (null != popemo)
		{
			popemo.DestroyNow();
		}
		try
		{
			popemo = CPopupManager.Instance.CreateEmoticon(sprName, transform, Vector3.zero);
			popemo.OnClose += (CPopupBase obj) => { popemo = null; };
			popemo.Show();
		}
		catch (Exception)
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
		if (p_GainMoney == 0)
		{
			return;
		}

		// Unparenting exposes the world position for the same visible-window test the manager uses
		// for emoticons (y -250..190, manager at x 0). The parent is restored on both paths.
		Transform trans = myTransform.parent;
		myTransform.parent = null;

		Debug.Log("myTransform.localPosition.y " + myTransform.localPosition.y + " rank " + rankNum);
		if (myTransform.localPosition.y > 190 ||
			myTransform.localPosition.y < -250 ||
			Mathf.Abs(userManager.transform.localPosition.x) > 0)
		{
			myTransform.parent = trans;
			return;
		}
		myTransform.parent = trans;

		StartCoroutine(showGainMoneyInterval(p_GainMoney));
	}

	private IEnumerator showGainMoneyInterval(long p_GainMoney)
	{
		// The gain label starts 3 units in front of the row, rises 50 units with an overshoot
		// ease, fades, and is destroyed after 3.3 seconds.
		Transform gainMoneyObj = Instantiate(gainMoneyPre) as Transform;
		gainMoneyObj.gameObject.layer = 0;
		gainMoneyObj.parent = myTransform;
		gainMoneyObj.localPosition = Vector3.back * 3;
		gainMoneyObj.GetComponent<N_tk2dFadeOut>().spriteFadeOutInTime(1, 0.5f);
		gainMoneyObj.GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_GainMoney, GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);
		Destroy(gainMoneyObj.gameObject, 3.3f);

		HotweenAnimation.MoveTo(gainMoneyObj, (Vector3.up * 50) + (Vector3.back * 3), 0, 1.5f, Holoville.HOTween.EaseType.EaseOutBack);
		yield return new WaitForSeconds(1.5f);
	}
}
