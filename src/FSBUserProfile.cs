/*
 * Drives one leaderboard row: it shows either a player's picture, name and points, or an invite
 * button when the seat is empty. The manager calls setUserData on every refresh. When the user
 * number changes, the row squeezes its x-scale to zero, swaps in the new data, and grows back.
 * When the same user's points rise, a floating gain label is shown and then the row is redrawn.
 * Start must run first, because it looks up all the child objects the other methods use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using UnityEngine;

public class FSBUserProfile : MonoBehaviour
{
	public Renderer userPic;

	private Shader photoShader;

	private Transform myTransform;

	private SysFontText userName;

	private tk2dTextMesh chipLabel;

	/// <summary>
	/// Starts at -1, so the first setUserData always differs and plays the change animation.
	/// </summary>
	public int userNo = -1;

	/// <summary>
	/// The point value currently shown. setUserData compares incoming points against it to find a
	/// gain.
	/// </summary>
	private long _userAccount;

	private Transform profileObj;

	private Material defaultPic;

	private FSBUserManager userManager;

	private Material picMaterial;

	private GameObject myProfileBg;

	private GameObject rankObj;

	public int rankNum;

	public GameObject inviteBt;

	private FSBSlotUserData userData;

	/// <summary>
	/// The newest data passed in. changeAni reads it at the midpoint, so calls made during the
	/// animation still show the latest data.
	/// </summary>
	private FSBSlotUserData userTData;

	private CPopEmoticon popemo;

	public Transform gainMoneyPre;

	/// <summary>
	/// The setter formats the value into the chip label. chipLabel only exists after Start.
	/// </summary>
	public long userAccount
	{
		get
		{
			return _userAccount;
		}
		set
		{
			_userAccount = value;
			chipLabel.text = N_Utils.makeMoneyString(_userAccount, 5, 0);
			chipLabel.Commit();
		}
	}

	private void Awake()
	{
	}

	/// <summary>
	/// Finds children by the names "profile", "pic", "name", "account", "myBg" and "rank". Both
	/// guest branches hide the profile and show the invite button, so every row starts as an invite
	/// slot until data arrives.
	/// </summary>
	private void Start()
	{
		myTransform = transform;
		profileObj = myTransform.Find("profile");
		photoShader = Shader.Find("tk2d/BlendVertexColor");
		// Each row gets its own material. Later pictures only replace its mainTexture.
		picMaterial = new Material(photoShader);
		userPic = profileObj.Find("pic").GetComponent<Renderer>();
		userName = profileObj.Find("name").GetComponent<SysFontText>();
		chipLabel = myTransform.Find("profile").Find("account").GetComponent<tk2dTextMesh>();
		chipLabel.text = "0";
		chipLabel.Commit();
		myProfileBg = profileObj.Find("myBg").gameObject;
		myProfileBg.SetActive(false);
		rankObj = profileObj.Find("rank").gameObject;
		rankObj.GetComponent<tk2dTextMesh>().text = rankNum.ToString();
		userManager = UnityEngine.Object.FindObjectOfType<FSBUserManager>();
		inviteBt.GetComponent<tk2dUIItem>().sendMessageTarget = userManager.gameObject;
		inviteBt.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "inviteButtonClick";
		// Saves the prefab's material before any replacement, so setPicTexture(null) can restore
		// it.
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

	public void setPicTexture(Texture2D p_texture)
	{
		if (p_texture != null)
		{
			userPic.material = picMaterial;
			userPic.material.mainTexture = p_texture;
		}
		else
		{
			userPic.material = defaultPic;
		}
	}

	/// <summary>
	/// Example: a row showing user 7 at 100 that gets user 7 at 130 calls showGainMoney(30) and
	/// then redraws. If it gets user 9 instead, any running animation is stopped and a new one
	/// starts.
	/// </summary>
	public void setUserData(FSBSlotUserData p_data)
	{
		userTData = p_data;
		if (p_data.userNo != userNo)
		{
			StopAllCoroutines();
			StartCoroutine(changeAni());
			return;
		}
		// userAccount still holds the previous value here, because changeProfile updates it
		// afterwards.
		if (userAccount < p_data.userSocialPoint)
		{
			showGainMoney(p_data.userSocialPoint - userAccount);
		}
		changeProfile(p_data);
	}

	/// <summary>
	/// Over ten frames the x-scale goes 1, 0.9, … 0.1 and ends near 0. The content is swapped, then
	/// the scale climbs back over ten frames. The final line sets the scale exactly to one,
	/// clearing float drift.
	/// </summary>
	private IEnumerator changeAni()
	{
		if (myTransform == null)
		{
			myTransform = transform;
		}
		int tFrame = 10;
		float scaleValue = 1f;
		for (int i = 0; i < tFrame; i++)
		{
			myTransform.localScale = new Vector3(1f * scaleValue, 1f, 1f);
			scaleValue -= 1f / (float)tFrame;
			yield return 0;
		}
		changeProfile(userTData);
		for (int i = 0; i < tFrame; i++)
		{
			myTransform.localScale = new Vector3(1f * scaleValue, 1f, 1f);
			scaleValue += 1f / (float)tFrame;
			yield return 0;
		}
		myTransform.localScale = Vector3.one;
	}

	/// <summary>
	/// An occupied seat shows its data. The local player gets the highlight background and green
	/// rank text. A null or empty seat shows "waiting", the default picture and the invite button.
	/// </summary>
	private void changeProfile(FSBSlotUserData p_data)
	{
		if (p_data != null && p_data.userNo != 0)
		{
			rankObj.SetActive(true);
			inviteBt.SetActive(false);
			profileObj.gameObject.SetActive(true);
			setPicTexture(p_data.userPicTexture);
			userName.Text = p_data.name;
			if (p_data.userSocialPoint < 0)
			{
				// Writes 0 back into the shared record, so later sorting sees 0 rather than the
				// negative value.
				p_data.userSocialPoint = 0L;
			}
			userAccount = p_data.userSocialPoint;
			userNo = p_data.userNo;
			if (userNo == GlobalData.g_iMyUserNo)
			{
				myProfileBg.SetActive(true);
				rankObj.GetComponent<tk2dTextMesh>().color = new Color(0.3921f, 0.95294f, 0f);
			}
			else
			{
				myProfileBg.SetActive(false);
				rankObj.GetComponent<tk2dTextMesh>().color = new Color(1f, 1f, 1f);
			}
		}
		else
		{
			myProfileBg.SetActive(false);
			userName.Text = "waiting";
			setPicTexture(null);
			// Bypasses the userAccount setter, so _userAccount keeps the previous occupant's
			// value.
			chipLabel.text = string.Empty;
			userNo = 0;
			profileObj.gameObject.SetActive(false);
			inviteBt.SetActive(true);
		}
		userData = p_data;
	}

	/// <summary>
	/// Destroys any current emoticon first, so a row shows at most one. OnClose clears the
	/// reference. If creating or showing the emoticon throws, popemo is left null.
	/// </summary>
	public void SetEmoticon(string sprName)
	{
		if (popemo != null)
		{
			popemo.DestroyNow();
		}
		try
		{
			popemo = CPopupManager.Instance.CreateEmoticon(sprName, base.transform, new Vector3(-13.5f, 0f, -2f));
			popemo.OnClose += (CPopupBase obj) =>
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

	public void showAccount()
	{
		PopupManager.Instance.showUserAccount(userNo, null);
	}

	/// <summary>
	/// A gain of zero does nothing. Otherwise the row is detached to read its world position, as in
	/// FSBUserManager.showEmoticon. The effect only starts when y is between -403 and 126 and the
	/// manager's x is 0. The parent is restored on both paths.
	/// </summary>
	public void showGainMoney(long p_GainMoney)
	{
		if (p_GainMoney != 0)
		{
			Transform parent = myTransform.parent;
			myTransform.parent = null;
			Debug.Log("myTransform.localPosition.y " + myTransform.localPosition.y + " rank " + rankNum);
			if (myTransform.localPosition.y > 126f || myTransform.localPosition.y < -403f || Mathf.Abs(userManager.transform.localPosition.x) > 0f)
			{
				myTransform.parent = parent;
			}
			else
			{
				myTransform.parent = parent;
				StartCoroutine(showGainMoneyInterval(p_GainMoney));
			}
		}
	}

	/// <summary>
	/// Spawns the gain text at local z -1 and double scale. It fades, moves up by 50 over 1.5
	/// seconds, and is destroyed after 3.3 seconds.
	/// </summary>
	private IEnumerator showGainMoneyInterval(long p_GainMoney)
	{
		Transform gainMoneyObj = UnityEngine.Object.Instantiate(gainMoneyPre);
		gainMoneyObj.parent = myTransform;
		gainMoneyObj.localPosition = Vector3.back;
		gainMoneyObj.localScale *= 2f;
		gainMoneyObj.GetComponent<N_tk2dFadeOut>().spriteFadeOutInTime(1f, 0.5f);
		gainMoneyObj.GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_GainMoney, GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);
		UnityEngine.Object.Destroy(gainMoneyObj.gameObject, 3.3f);
		HotweenAnimation.MoveTo(gainMoneyObj, Vector3.up * 50f + Vector3.back, 0f, 1.5f, EaseType.AnimationCurve, null);
		yield return new WaitForSeconds(1.5f);
	}
}
