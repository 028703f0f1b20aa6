/*
 * Drives the lobby profile widget: nickname, chip balance, level label, experience gauge and
 * avatar texture. SetUserProfile fills the nickname, pushes the global total account through
 * UpdateMoney and recomputes the gauge. It then either assigns the default texture for a guest or
 * requests the Facebook avatar. bLoadedProfileTexture stops repeat avatar loads until
 * ResetLoadedProfileTexture clears it. Every money update caches the shown amount in lMyMoney,
 * which GetMyMoney returns.
 */
using System;
using System.Collections;
using UnityEngine;

public class CasinoProfile : MonoBehaviour
{
	public UILabel labelNick;
	public N_SysFontText sysFontNick;
	public TGLabel labelChip;
	public UILabel labelLv;
	public UISprite uiGage;
	public UITexture userProfile;
	public UIPanel panelLevelupEffect;
	public GameObject objLevelEffect;
	public UISpriteAnimation spraniChipEffect;

	protected float fExp;
	protected long lMyMoney;

	private bool bLoadedProfileTexture;
	/// <summary>
	/// Unix epoch in UTC, used only to log the avatar request's start and end as seconds since
	/// 1970.
	/// </summary>
	private DateTime epoc = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	public long GetMyMoney()
	{
		return lMyMoney;
	}

	void Start()
	{
		labelChip.stringNullWhenZero = false;
		bLoadedProfileTexture = false;
	}

	public void ResetLoadedProfileTexture()
	{
		bLoadedProfileTexture = false;
		Debug.LogWarning("CasinoProfile::ResetLoadedProfileTexture called !");
	}

	public void SetUserProfile(MS_UserProfile profile)
	{
		sysFontNick.Text = N_Utils.getSumString(profile.osNickName, 12);
		Debug.Log("SetUserProfile:" + profile.bUserLevel + ", Name : " + profile.osNickName);
		UpdateMoney(GlobalData.g_lTotAccount);
		OnChangeLevel();

		// Only a guest whose texture is not yet loaded gets the default texture. Every other case,
		// including a guest already loaded, goes to LoadFacebookUserAvatar, which returns at once
		// while the flag is set.
		if (!bLoadedProfileTexture && LobbyManager.Instance.bGuest)
		{
			bLoadedProfileTexture = true;
			userProfile.mainTexture = AssignManager.Instance.defaultAbleTexture;
			LobbyManager.Instance.tUserProfile = AssignManager.Instance.defaultAbleTexture;
		}
		else
		{
			LoadFacebookUserAvatar();
		}
	}

	public void LoadFacebookUserAvatar()
	{
		if (bLoadedProfileTexture)
			return;

		// The flag is set before the asynchronous request starts, so a second call while the
		// download is still running does not start another.
		bLoadedProfileTexture = true;
		string url = string.Format("https://graph.facebook.com/{0}/picture", GlobalData.g_fbid);
		Debug.LogWarning("CasinoProfile::LoadFacebookUserAvatar() START TIME - " + DateTime.UtcNow.Subtract(epoc).TotalSeconds);

		// The callback runs when the download coroutine finishes. It stores the texture in
		// LobbyManager too, where SetRank.SetMyRank reads it. Any exception from the assignment is
		// logged and not rethrown.
		StartCoroutine(AndroidManager.Instance.mgasclient.LoadTexture(url, string.Empty, new MGASClient.CasinoLoadAvatarCallback((MGASClient.RESULT result, string aText, Texture2D aTexture) =>
		{
			try
			{
				userProfile.mainTexture = aTexture;
				LobbyManager.Instance.tUserProfile = aTexture;
			}
			catch (Exception e)
			{
				Debug.LogWarning("CasinoProfile::LoadFacebookUserAvatar() exception : " + e.ToString());
			}
			Debug.LogWarning("CasinoProfile::LoadFacebookUserAvatar() END TIME - " + DateTime.UtcNow.Subtract(epoc).TotalSeconds);
		})));
	}

	public void UpdateMoney(long lMoney)
	{
		Debug.Log("_____________________________CasinoProfile::UpdateMoney lMoney:" + lMoney);
		// Sets the label at once with no tween; the UpdateMoneyAni overloads animate toward the
		// value instead.
		labelChip.GetComponent<N_UILabelSetter>().setLabelLongWithOrigin(lMoney);
		lMyMoney = lMoney;
	}

	public void UpdateMoneyAni(long lMoney, float duration)
	{
		labelChip.GetComponent<N_UILabelSetter>().setLabelLongTextTween(lMoney, 0f, duration);
		lMyMoney = lMoney;
	}

	public void UpdateMoneyAni(long lMoney, float delay, float duration)
	{
		Debug.Log("_____________________________CasinoProfile::UpdateMoneyAni lMoney:" + lMoney);
		labelChip.GetComponent<N_UILabelSetter>().setLabelLongTextTween(lMoney, delay, duration);
		lMyMoney = lMoney;
	}

	public void UpdateMoneyAni(long lMoney)
	{
		Debug.Log("_____________________________CasinoProfile::UpdateMoneyAni lMoney:" + lMoney);
		// This overload tweens with no delay over 0.5 seconds.
		labelChip.GetComponent<N_UILabelSetter>().setLabelLongTextTween(lMoney, 0f, 0.5f);
		lMyMoney = lMoney;
	}

	private void OnChangeLevel()
	{
		labelLv.text = string.Format("Lv {0}", GlobalData.g_bLevel);
		Debug.Log("Tester ~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~Casino Level Bug Test : " + GlobalData.g_bLevel);

		float fPer = 0f;
		int lv = GlobalData.g_bLevel;
		if (lv > 0)
		{
			long startPoint = AndroidManager.Instance.sqlitemanager.GetUserLvStartPoint(lv);
			long endPoint = AndroidManager.Instance.sqlitemanager.GetUserLvEndPoint(lv);
			long totExp = 0L;
			// Example: start point 1000, end point 3000 and 1500 points give myExp 500 and totExp
			// 2000, so fPer is 0.25. Level 0 skips this block, leaving the gauge empty and playing
			// no effect.
			long myExp = GlobalData.g_lFPPoint - startPoint;
			totExp = endPoint - startPoint;
			fPer = (float)myExp / (float)totExp;

			Debug.Log("Tester Level Change Test : " + GlobalData.g_bLevel);
			Debug.Log("OnChangeLevel fPer:" + fPer + " lv:" + lv + " TotExp:" + totExp + " lMyExp:" + myExp + "My Level Exp : " + GlobalData.g_lFPPoint);
			LevelupEffect(fPer);
		}
		uiGage.fillAmount = fPer;
	}

	private void LevelupEffect(float fPer)
	{
		// Exact float comparison: if the fraction is unchanged since the last call, no flash is
		// replayed. fExp starts at 0.
		if (fExp == fPer)
			return;

		fExp = fPer;
		panelLevelupEffect.alpha = 1f;
		// The marker sits 170 units times the fraction along the gauge, so 0.25 places it at x =
		// 42.5.
		float posX = 170f * fPer;
		objLevelEffect.SetActive(true);
		objLevelEffect.transform.localPosition = new Vector3(posX, 0f, 0f);
		StartCoroutine("HideLevelupEffect");
	}

	private IEnumerator HideLevelupEffect()
	{
		// The effect stays fully visible for one second and fades over the next. Only after that
		// wait is the marker hidden.
		yield return new WaitForSeconds(1f);
		AssignManager.Instance.SetTweenAnpha(panelLevelupEffect.gameObject, 1f, 0f);
		yield return new WaitForSeconds(1f);
		objLevelEffect.SetActive(false);
	}

	public void EventChipLight()
	{
		spraniChipEffect.Reset();
	}

	public void OnChangeExp()
	{
		OnChangeLevel();
	}

	public void InitProfile()
	{
		// Shows the loading texture and clears the labels but leaves bLoadedProfileTexture as it
		// is.
		userProfile.mainTexture = AssignManager.Instance.textureLoad;
		sysFontNick.Text = string.Empty;
		labelChip.text = null;
		labelLv.text = null;
		uiGage.fillAmount = 0f;
	}
}
