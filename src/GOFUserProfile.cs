/*
 * Draws one seat card: picture, name, points label, rank number and, for empty seats, an invite
 * button. GOFUserManager calls setUserData with the data for this card's sorted position. When the
 * shown user changes, the card flips through changeAni and swaps content midway. When the same
 * user's points rise, it shows a floating gain label and may play a rank effect. changeProfile is
 * where every visible field is written, so both paths end there.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;
using Holoville.HOTween;

public class GOFUserProfile : MonoBehaviour {

	public Renderer userPic;
	Shader photoShader;
	Transform myTransform;
	SysFontText userName;
	tk2dTextMesh chipLabel;
	long _userAccount;
	Transform profileObj;
	Material defaultPic;
	GOFUserManager userManager;
	Material picMaterial;
	GameObject myProfileBg;
	GameObject rankObj;
	GameObject rankBgObj;
	public GameObject inviteBt;
	GOFUserData userData;
	GOFUserData userTData;
	Transform effObj;
	CPopEmoticon popemo;

	public Transform gainMoneyPre;
	public Transform pirateBullet;
	GOFRillManager rillManager;

	public int userNo = -1;
	int tRankNum = 10;
	string[] userEffAnimName = { "great", "great2", "great3" };

	/// <summary>
	/// Setting this redraws the points label at once, so it always shows the last value assigned.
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

	/// <summary>
	/// "bg" and "myBg" are moved out from under the profile child. This keeps them visible when
	/// that child is hidden for an empty seat. The original picture material is kept so it can be
	/// restored.
	/// </summary>
	void Start()
	{
		myTransform = transform;
		profileObj = myTransform.Find("profile");
		photoShader = Shader.Find("tk2d/BlendVertexColor");
		picMaterial = new Material(photoShader);
		userPic = profileObj.Find("pic").GetComponent<Renderer>();
		userName = profileObj.Find("name").GetComponent<SysFontText>();
		chipLabel = myTransform.Find("profile").Find("account").GetComponent<tk2dTextMesh>();
		chipLabel.text = "0";
		chipLabel.Commit();

		rankBgObj = profileObj.Find("bg").Find("rankBg").gameObject;
		profileObj.Find("bg").parent = myTransform;

		myProfileBg = profileObj.Find("myBg").gameObject;
		myProfileBg.transform.parent = myTransform;
		myProfileBg.SetActive(false);

		rankObj = profileObj.Find("rank").gameObject;
		userManager = FindObjectOfType<GOFUserManager>();
		defaultPic = userPic.material;
	}

	void Update()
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
	/// userTData keeps the latest data, so the mid-flip swap in changeAni uses the newest value. A
	/// different user restarts the flip and stops any pending gain labels. It also resets tRankNum
	/// to 10, which makes the first gain count as a rank-up because ranks stay at 6 or below.
	/// Example: the label shows 300 and new points are 450. A gain of 150 is shown, and if rank
	/// drops from 3 to 2, the effect plays. Lower points raise no gain.
	/// </summary>
	public bool setUserData(GOFUserData p_data, bool p_isSkip = false)
	{
		userTData = p_data;
		bool bIsGain = false;

		if (p_data.userNo != userNo)
		{
			tRankNum = 10;
			StopAllCoroutines();
			StartCoroutine(changeAni());
		}
		else
		{
			bool bRankUp = false;

			if (userAccount < p_data.userSocialPoint)
			{
				showGainMoney(p_data.userSocialPoint - userAccount, p_isSkip);
				if (p_data.userSocialPoint - userAccount != 0)
					bIsGain = true;
			}

			if (bIsGain)
			{
				Debug.Log("userData.rank " + tRankNum + " p_data.rank " + p_data.rank);
				if (tRankNum > p_data.rank)
					bRankUp = true;
				tRankNum = p_data.rank;
			}

			changeProfile(p_data, bRankUp);
		}
		return bIsGain;
	}

	/// <summary>
	/// Squashes the x scale from 1 toward 0 over 10 frames, applies the new profile, and then grows
	/// it back over 10 frames. It finally snaps to one to clear float drift.
	/// </summary>
	IEnumerator changeAni()
	{
		int tFrame = 10;
		float scaleValue = 1f;

		for (int i = 0; i < tFrame; i++)
		{
			myTransform.localScale = new Vector3(scaleValue, 1f, 1f);
			scaleValue -= 1f / tFrame;
			yield return 0;
		}

		changeProfile(userTData, false);

		for (int i = 0; i < tFrame; i++)
		{
			myTransform.localScale = new Vector3(scaleValue, 1f, 1f);
			scaleValue += 1f / tFrame;
			yield return 0;
		}

		myTransform.localScale = Vector3.one;
	}

	/// <summary>
	/// Negative points are clamped to 0 on the shared data object itself. The effect name is taken
	/// as 3 minus rank, so rank 1 plays "great3", rank 2 "great2" and rank 3 "great". Any earlier
	/// effect is destroyed first. The rank badge is attached whenever data is given, even for an
	/// empty seat.
	/// </summary>
	void changeProfile(GOFUserData p_data, bool b_userEff = false)
	{
		Debug.Log("changeProfile Ani !! b_userEff " + b_userEff);

		if (p_data != null && p_data.userNo != 0)
		{
			rankObj.SetActive(true);
			rankObj.GetComponent<tk2dTextMesh>().text = p_data.rank.ToString();
			inviteBt.SetActive(false);
			profileObj.gameObject.SetActive(true);
			setPicTexture(p_data.userPicTexture);
			userName.Text = p_data.name;

			if (p_data.userSocialPoint < 0)
				p_data.userSocialPoint = 0;

			userAccount = p_data.userSocialPoint;
			userNo = p_data.userNo;

			myProfileBg.SetActive(userNo == GlobalData.g_iMyUserNo);

			if (p_data.rank < 4 && b_userEff)
			{
				Debug.Log("changeProfile Ani !! ");

				if (effObj != null)
					Destroy(effObj.gameObject);

				effObj = userManager.userEffAnim();
				SkeletonAnimation effAni = effObj.GetComponent<SkeletonAnimation>();

				if (p_data.rank >= 1)
				{
					effObj.parent = profileObj;
					effObj.localPosition = new Vector3(0f, -16.25f, -5f);
					effAni.state.SetAnimation(0, userEffAnimName[3 - p_data.rank], false);
				}
			}
		}
		else
		{
			myProfileBg.SetActive(false);
			userName.Text = "invite";
			setPicTexture(null);
			chipLabel.text = string.Empty;
			userNo = 0;

			profileObj.gameObject.SetActive(false);
			inviteBt.transform.localPosition = myTransform.localPosition;
			inviteBt.SetActive(true);
		}

		userData = p_data;

		if (userData != null)
		{
			Transform rankTran = CPopupManager.Instance.attachRankPre(userPic.transform, new Vector3(-0.02f, 0.5f, -0.01f), userData.gameRank);
			if (rankTran != null)
				rankTran.localScale = new Vector3(0.01470588f, 0.01470588f, 1f);
		}
	}

	/// <summary>
	/// Only one emoticon exists at a time. The close handler clears the reference, and a failure
	/// while creating it leaves no emoticon.
	/// </summary>
	public void SetEmoticon(string sprName)
	{
		if (popemo != null)
			popemo.DestroyNow();

		try
		{
			popemo = CPopupManager.Instance.CreateEmoticon(sprName, transform, Vector3.zero);
			popemo.OnClose += (CPopupBase obj) =>
			{
				popemo = null;
			};
			popemo.Show();
		}
		catch (System.Exception)
		{
			popemo = null;
		}
	}

	public void showAccount()
	{
		PopupManager.Instance.showUserAccount(userNo, null);
	}

	/// <summary>
	/// A zero gain shows nothing. Skip mode suppresses only the shot call, while the label still
	/// appears.
	/// </summary>
	public void showGainMoney(long p_GainMoney, bool p_isSkip = false)
	{
		if (p_GainMoney == 0)
			return;

		if (!p_isSkip)
			shotBullet();

		StartCoroutine(showGainMoneyInterval(p_GainMoney));
	}

	public void shotBullet()
	{
	}

	/// <summary>
	/// After 0.5 s, a label on the card's layer rises 50 units over 1.5 s while fading. It is
	/// destroyed after 3.3 s.
	/// </summary>
	IEnumerator showGainMoneyInterval(long p_GainMoney)
	{
		yield return new WaitForSeconds(0.5f);

		Transform gainMoneyObj = Instantiate<Transform>(gainMoneyPre);
		gainMoneyObj.gameObject.layer = gameObject.layer;
		gainMoneyObj.parent = myTransform;
		gainMoneyObj.localPosition = Vector3.back;
		gainMoneyObj.GetComponent<N_tk2dFadeOut>().spriteFadeOutInTime(1f, 0.5f);
		gainMoneyObj.GetComponent<tk2dTextMesh>().text = GameManager.Instance.ToStringMoney(p_GainMoney, GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);
		Destroy(gainMoneyObj.gameObject, 3.3f);

		HotweenAnimation.MoveTo(gainMoneyObj, Vector3.up * 50f + Vector3.back, 0f, 1.5f, EaseType.AnimationCurve, null);

		yield return new WaitForSeconds(1.5f);
	}
}
