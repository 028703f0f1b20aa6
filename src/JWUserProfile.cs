/*
 * Drives one row of the ranked player list; JWUserManager pushes a record into it through
 * setUserData after every sort. When the record belongs to a different player than the one shown,
 * the row shrinks horizontally over 10 frames, swaps its contents and grows back. When it is the
 * same player and their points rose, the gain floats above the row. Empty records show "waiting"
 * and an invite button. Rows are created in JWUserManager.Awake's sibling Start, and their
 * children are found in Start, so setUserData relies on Start having run first.
 */
using System;
using System.Collections;
using UnityEngine;

public class JWUserProfile : MonoBehaviour
{
	/// <summary>
	/// Starts at -1 so no row matches a real player or an empty seat (0) before its first
	/// changeProfile.
	/// </summary>
	public int userNo = -1;

	public Renderer userPic;

	private Shader photoShader;

	private Transform myTransform;

	private SysFontText userName;

	private tk2dTextMesh chipLabel;

	private long _userAccount;

	private Transform profileObj;

	private Material defaultPic;

	private JWUserManager userManager;

	private Material picMaterial;

	private GameObject myProfileBg;

	private GameObject rankObj;

	public int rankNum;

	public GameObject inviteBt;

	private JWSlotUserData userData;

	/// <summary>
	/// The latest record received, kept so changeAni can apply it halfway through the flip.
	/// </summary>
	private JWSlotUserData userTData;

	private CPopEmoticon popemo;

	public Transform gainMoneyPre;

	/// <summary>
	/// Setting the value also redraws chipLabel, which holds the displayed social points, so
	/// chipLabel must already be assigned by Start.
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

	private void Start()
	{
		myTransform = base.transform;
		profileObj = myTransform.Find("profile");
		photoShader = Shader.Find("tk2d/BlendVertexColor");
		// Each row gets its own material, so setting its texture does not affect other rows.
		picMaterial = new Material(photoShader);
		userPic = profileObj.Find("pic").GetComponent<Renderer>();
		userName = profileObj.Find("name").GetComponent<SysFontText>();
		chipLabel = myTransform.Find("profile").Find("account").GetComponent<tk2dTextMesh>();
		chipLabel.text = "0";
		chipLabel.Commit();
		myProfileBg = profileObj.Find("myBg").gameObject;
		myProfileBg.SetActive(value: false);
		rankObj = profileObj.Find("rank").gameObject;
		rankObj.GetComponent<tk2dTextMesh>().text = rankNum.ToString();
		userManager = UnityEngine.Object.FindObjectOfType<JWUserManager>();
		inviteBt.GetComponent<tk2dUIItem>().sendMessageTarget = userManager.gameObject;
		inviteBt.GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "inviteButtonClick";
		// The material assigned in the scene is kept as the fallback when a player has no picture.
		defaultPic = userPic.material;
		// Both branches hide the profile and show the invite button, so every row starts looking
		// like an empty seat.
		if (!LobbyManager.Instance.bGuest)
		{
			profileObj.gameObject.SetActive(value: false);
			inviteBt.SetActive(value: true);
		}
		else
		{
			profileObj.gameObject.SetActive(value: false);
			inviteBt.SetActive(value: true);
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

	public void setUserData(JWSlotUserData p_data)
	{
		userTData = p_data;
		// A new player restarts the flip; StopAllCoroutines also cancels any running flip or gain
		// animation for this row.
		if (p_data.userNo != userNo)
		{
			StopAllCoroutines();
			StartCoroutine(changeAni());
			return;
		}
		// Compares against the displayed value, already clamped to at least 0. For example,
		// showing 500 with new points of 800 floats a gain of 300.
		if (userAccount < p_data.userSocialPoint)
		{
			showGainMoney(p_data.userSocialPoint - userAccount);
		}
		changeProfile(p_data);
	}

	private IEnumerator changeAni()
	{
		if (myTransform == null)
		{
			myTransform = base.transform;
		}
		int tFrame = 10;
		float scaleValue = 1f;
		// The x scale steps 1.0, 0.9, …, 0.1, so scaleValue ends near 0 when the contents are
		// swapped, then climbs back. The final assignment to Vector3.one removes float drift.
		for (int i = 0; i < 10; i++)
		{
			myTransform.localScale = new Vector3(1f * scaleValue, 1f, 1f);
			scaleValue -= 1f / (float)tFrame;
			yield return 0;
		}
		changeProfile(userTData);
		for (int i = 0; i < 10; i++)
		{
			myTransform.localScale = new Vector3(1f * scaleValue, 1f, 1f);
			scaleValue += 1f / (float)tFrame;
			yield return 0;
		}
		myTransform.localScale = Vector3.one;
	}

	private void changeProfile(JWSlotUserData p_data)
	{
		if (p_data != null && p_data.userNo != 0)
		{
			rankObj.SetActive(value: true);
			inviteBt.SetActive(value: false);
			profileObj.gameObject.SetActive(value: true);
			setPicTexture(p_data.userPicTexture);
			userName.Text = p_data.name;
			// Clamps negative points to 0 on the shared record itself, so later sorts see 0 rather
			// than -1 for an occupied seat.
			if (p_data.userSocialPoint < 0)
			{
				p_data.userSocialPoint = 0L;
			}
			userAccount = p_data.userSocialPoint;
			userNo = p_data.userNo;
			// The local player's row gets the highlight background and a green rank label; other
			// rows get white.
			if (userNo == GlobalData.g_iMyUserNo)
			{
				myProfileBg.SetActive(value: true);
				rankObj.GetComponent<tk2dTextMesh>().color = new Color(0.3921f, 0.95294f, 0f);
			}
			else
			{
				myProfileBg.SetActive(value: false);
				rankObj.GetComponent<tk2dTextMesh>().color = new Color(1f, 1f, 1f);
			}
		}
		else
		{
			myProfileBg.SetActive(value: false);
			userName.Text = "waiting";
			setPicTexture(null);
			chipLabel.text = string.Empty;
			// Setting userNo to 0 lets getUserProfile(0) find empty rows.
			userNo = 0;
			profileObj.gameObject.SetActive(value: false);
			inviteBt.SetActive(value: true);
		}
		userData = p_data;
		if (userData != null)
		{
			// A rank badge is attached for any non-null record, including empty seats.
			Transform rankQuad = CPopupManager.Instance.attachRankPre(userPic.transform, new Vector3(-0.019f, 0.414f, -0.01f), userData.gameRank);
			if (rankQuad != null)
			{
				rankQuad.localScale = new Vector3(0.0143f, 0.0143f, 1f);
			}
		}
	}

	public void SetEmoticon(string sprName)
	{
		// Only one emoticon is shown per row: any previous one is destroyed first, and the OnClose
		// handler clears the reference.
		if (popemo != null)
		{
			popemo.DestroyNow();
		}
		try
		{
			popemo = CPopupManager.Instance.CreateEmoticon(sprName, base.transform, Vector3.zero);
			popemo.OnClose += delegate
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

	public void showGainMoney(long p_GainMoney)
	{
		if (p_GainMoney == 0)
		{
			return;
		}
		Transform parent = myTransform.parent;
		// Detaching from the parent gives the world position; the gain is only shown while the row
		// is within 150 of y = 0 and the manager's y is not above 0.
		myTransform.parent = null;
		Debug.Log("myTransform.localPosition.y " + myTransform.localPosition.y + " rank " + rankNum);
		if (Mathf.Abs(myTransform.localPosition.y) > 150f || userManager.transform.localPosition.y > 0f)
		{
			myTransform.parent = parent;
		}
		else
		{
			myTransform.parent = parent;
			StartCoroutine(showGainMoneyInterval(p_GainMoney));
		}
	}

	private IEnumerator showGainMoneyInterval(long p_GainMoney)
	{
		// The label fades, rises 50 units over 1.5 s, and is destroyed after 3.3 s.
		Transform gainMoneyObj = UnityEngine.Object.Instantiate(gainMoneyPre);
		gainMoneyObj.parent = myTransform;
		gainMoneyObj.localPosition = Vector3.back;
		gainMoneyObj.GetComponent<N_tk2dFadeOut>().spriteFadeOutInTime(1f, 0.5f);
		gainMoneyObj.GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_GainMoney, GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);
		UnityEngine.Object.Destroy(gainMoneyObj.gameObject, 3.3f);
		HotweenAnimation.MoveTo(gainMoneyObj, Vector3.up * 50f + Vector3.back, 0f, 1.5f, Holoville.HOTween.EaseType.EaseOutCubic);
		yield return new WaitForSeconds(1.5f);
	}
}
