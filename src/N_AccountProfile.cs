/*
 * Shows an account profile popup for the local user or for the user id held by the N_MyAccountPop
 * two levels up. On its first enable it queues a server request, then fills the name, level,
 * gauge, chips, friend count, avatar and a ranking list from the JSON reply. initList clears the
 * rank list, puts a loading indicator in it and queues the request. ApiProfileInfoCallback parses
 * the reply and hands the RankList array to setRankList. The loading indicator's text is also the
 * failure and empty-list message, so it must exist before the callback runs.
 */
using System;
using UnityEngine;

public class N_AccountProfile : MonoBehaviour
{
	public Transform rankList;

	public SysFontText lvTxt;

	public SysFontText bonusTxt;

	public SysFontText yourFriendTxt;

	public tk2dTextMesh expLabel;

	private bool isInited;

	private LoadingIndicator loadingIndicator;

	public Transform listItem;

	/// <summary>
	/// True when the popup shows the local user; only then may the nickname change button appear.
	/// </summary>
	private bool checkMyProfile;

	public Renderer photo;

	public SysFontText userName;

	public SysFontText userLv;

	public SysFontText bonusChip;

	public SysFontText myTotalChip;

	public SysFontText friendCnt;

	public tk2dSprite vipLvSpr;

	public tk2dClippedSprite levelGageSpr;

	public GameObject nickNameChangeBt;

	public tk2dUIScrollableArea scrollArea;

	private void Start()
	{
		this.lvTxt.Text = StringPack.STRING_LV_TXT;
		this.bonusTxt.Text = StringPack.STRING_BONUS_TXT;
		this.yourFriendTxt.Text = StringPack.STRING_YOURFRIENDS;
		// Hidden until a successful reply in the casino lobby decides whether to show it.
		this.nickNameChangeBt.SetActive(false);
	}

	private void OnEnable()
	{
		if (!this.isInited)
		{
			this.initList();
		}
	}

	private void initList()
	{
		N_Utils.removeAllChild(this.rankList);
		int accountId;
		// A tUserId of 0 means the local user, whose id is GlobalData.g_iUSN; any other value is
		// the account to view.
		if (base.transform.parent.parent.GetComponent<N_MyAccountPop>().tUserId == 0)
		{
			accountId = GlobalData.g_iUSN;
			this.checkMyProfile = true;
		}
		else
		{
			accountId = base.transform.parent.parent.GetComponent<N_MyAccountPop>().tUserId;
			this.checkMyProfile = false;
		}
		this.loadingIndicator = LoadingIndicator.Create(this.rankList, true, Vector3.zero);
		// The parameter delegate returns false without a user number or login token. Otherwise it
		// builds the path v3 / own USN / token / Profile / accountId, with accountId captured from
		// this call.
		AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create().SetController("/ProfileInfo").SetParam(delegate(MGASClient.MGASElement el)
		{
			if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
			{
				return false;
			}
			el.AddURiParam("v3").AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken).AddURiParam("Profile").AddURiParam(accountId);
			return true;
		}).SetCallback(new MGASClient.MGASCallback(this.ApiProfileInfoCallback)));
	}

	/// <summary>
	/// A null texture leaves the current photo as it is; otherwise each call makes a new material
	/// with the tk2d/BlendVertexColor shader and assigns the texture to it.
	/// </summary>
	public void setPicTexture(Texture2D p_texture)
	{
		if (p_texture != null)
		{
			Shader shader = Shader.Find("tk2d/BlendVertexColor");
			Material material = new Material(shader);
			this.photo.material = material;
			this.photo.material.mainTexture = p_texture;
		}
	}

	/// <summary>
	/// isInited is set only after PROC_STAT "00", so a failed load is requested again on the next
	/// enable.
	/// </summary>
	private void ApiProfileInfoCallback(MGASClient.RESULT result, string text)
	{
		Debug.Log(string.Format("accountInfoResult => {0}", text));
		// A failed request, unparsable JSON, a missing PROC_STAT and any status other than "00"
		// all end the same way: the indicator shows the no-record text and no field is filled.
		if (result != MGASClient.RESULT.SUCCESS)
		{
			this.loadingIndicator.Text = StringPack.STRING_NO_RECORD_FOR_THE_LAST_WEEK;
		}
		else
		{
			Debug.Log(string.Format("accountInfoResult => {0}", text));
			SimpleJSON.JSONNode root = SimpleJSON.JSON.Parse(text);
			if (root == null)
			{
				this.loadingIndicator.Text = StringPack.STRING_NO_RECORD_FOR_THE_LAST_WEEK;
				return;
			}
			string procStat;
			if ((procStat = root["Result"]["PROC_STAT"].Value) != null)
			{
				if (!(procStat == "00"))
				{
					this.loadingIndicator.Text = StringPack.STRING_NO_RECORD_FOR_THE_LAST_WEEK;
					return;
				}
				this.isInited = true;
				SimpleJSON.JSONNode profileNode = root["ProfileInfo"];
				Debug.LogWarning(string.Concat(new object[]
				{
					"SceneManager.Instance._eSceneState = ",
					SceneManager.Instance._eSceneState,
					" / profileNode[\"NICK_CH\"].AsInt = ",
					profileNode["NICK_CH"].AsInt
				}));
				// Outside the casino lobby the button keeps the hidden state from Start. In the
				// lobby it shows only for the local user when NICK_CH is 1.
				if (SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby)
				{
					if (this.checkMyProfile)
					{
						this.nickNameChangeBt.SetActive(profileNode["NICK_CH"].AsInt == 1);
					}
					else
					{
						this.nickNameChangeBt.SetActive(false);
					}
				}
				// Avatars ending in .gif use the default texture. The local user reuses
				// LobbyManager.tUserProfile; a guest gets the default texture cached there; others
				// load the Facebook picture for g_fbid and cache it. Other users load their AVATAR
				// URL without caching.
				if (profileNode["AVATAR"].Value.EndsWith(".gif"))
				{
					this.setPicTexture(AssignManager.Instance.defaultAbleTexture);
				}
				else if (base.transform.parent.parent.GetComponent<N_MyAccountPop>().tUserId == 0)
				{
					if (LobbyManager.Instance.tUserProfile != null)
					{
						this.setPicTexture(LobbyManager.Instance.tUserProfile as Texture2D);
					}
					else if (LobbyManager.Instance.bGuest)
					{
						LobbyManager.Instance.tUserProfile = AssignManager.Instance.defaultAbleTexture;
						this.setPicTexture(LobbyManager.Instance.tUserProfile as Texture2D);
					}
					else
					{
						string url = string.Format("https://graph.facebook.com/{0}/picture", GlobalData.g_fbid);
						base.StartCoroutine(AndroidManager.Instance.mgasclient.LoadTexture(url, string.Empty, delegate(MGASClient.RESULT result2, string aText, Texture2D aTexture)
						{
							try
							{
								LobbyManager.Instance.tUserProfile = aTexture;
								this.setPicTexture(aTexture);
							}
							catch (Exception ex)
							{
								Debug.LogWarning("CasinoProfile::LoadFacebookUserAvatar() exception : " + ex.ToString());
							}
						}));
					}
				}
				else
				{
					base.StartCoroutine(AndroidManager.Instance.mgasclient.LoadTexture(profileNode["AVATAR"].Value, string.Empty, delegate(MGASClient.RESULT result2, string aText, Texture2D aTexture)
					{
						this.setPicTexture(aTexture);
					}));
				}
				this.userName.Text = profileNode["SCREEN_NAME"].Value;
				this.userLv.Text = profileNode["LEVEL"].Value;
				this.vipLvSpr.SetSprite("popup_vip" + profileNode["VIP_LEVEL"].Value);
				// The clip width is the fraction of the current level's span reached. For example,
				// START 1000, TARGET 3000 and LEVEL_POINT 2000 give 1000 / 2000 = 0.5.
				this.levelGageSpr.ClipRect = new Rect(0f, 0f, (float)((double)(profileNode["LEVEL_POINT"].AsLong - profileNode["START_POINT"].AsLong) / (double)(profileNode["TARGET_POINT"].AsLong - profileNode["START_POINT"].AsLong)), 1f);
				// Both numbers use integer division by 1000, and the span adds 1 first. For
				// example, START 1000, TARGET 2999 and LEVEL_POINT 2500 give 1 and 2 before
				// formatting.
				this.expLabel.text = GameManager.Instance.ToStringMoney((profileNode["LEVEL_POINT"].AsLong - profileNode["START_POINT"].AsLong) / 1000L, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY) + " / " + GameManager.Instance.ToStringMoney((profileNode["TARGET_POINT"].AsLong - profileNode["START_POINT"].AsLong + 1L) / 1000L, GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
				this.bonusChip.Text = GameManager.Instance.ToStringMoney(profileNode["LEVELUP_BONUS"].AsLong, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
				// The local user's count comes from N_GData's Facebook friend count, and others'
				// from BUDDY_CNT. In both cases a value of exactly 40 gets a trailing "+".
				if (base.transform.parent.parent.GetComponent<N_MyAccountPop>().tUserId == 0)
				{
					if (N_GData.instance.facebookFriendsCount == 40)
					{
						this.friendCnt.Text = N_GData.instance.facebookFriendsCount + "+";
					}
					else
					{
						this.friendCnt.Text = N_GData.instance.facebookFriendsCount.ToString();
					}
				}
				else if (profileNode["BUDDY_CNT"].AsInt == 40)
				{
					this.friendCnt.Text = profileNode["BUDDY_CNT"].Value + "+";
				}
				else
				{
					this.friendCnt.Text = profileNode["BUDDY_CNT"].Value;
				}
				this.myTotalChip.Text = GameManager.Instance.ToStringMoney(profileNode["TOT_ACCOUNT"].AsLong, GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
				// In the lobby, unless the developer setting is MARKET, the server total also
				// replaces the global account total, zeroes the playing amount and refreshes the
				// top menu money.
				if (SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby && GlobalDefine._My_Developer != MY_DEVELOPER.MARKET)
				{
					GlobalData.userTotalAccount = profileNode["TOT_ACCOUNT"].AsLong;
					GlobalData.userTotalPlayingAccount = 0L;
					GlobalData.updateTopMenuMoney();
				}
				this.setRankList(root["RankList"].AsArray);
				return;
			}
			this.loadingIndicator.Text = StringPack.STRING_NO_RECORD_FOR_THE_LAST_WEEK;
		}
	}

	public void clickChangeNickName()
	{
		CPopupManager.Instance.showChangeNickNamePop().accountProfile = this;
	}

	/// <summary>
	/// The first pass counts entries whose RANK is not the text "null"; with none, the indicator is
	/// left showing the no-record text. Otherwise the container, indicator included, is cleared and
	/// one row per ranked entry is added.
	/// </summary>
	private void setRankList(SimpleJSON.JSONArray p_node)
	{
		this.scrollArea.ContentLength = 0f;
		int rankedCount = 0;
		for (int i = 0; i < p_node.Count; i++)
		{
			if ("null".CompareTo(p_node[i]["RANK"].Value) != 0)
			{
				rankedCount++;
			}
		}
		Debug.Log("N_AccountProfile::setRankList count : " + rankedCount);
		if (rankedCount == 0)
		{
			this.loadingIndicator.Text = StringPack.STRING_NO_RECORD_FOR_THE_LAST_WEEK;
			return;
		}
		N_Utils.removeAllChild(this.rankList);
		int earliestRank = 0;
		int j = 0;
		int rowIndex = 0;
		while (j < p_node.Count)
		{
			Debug.Log("N_AccountProfile::setRankList rank : " + p_node[j]["RANK"].Value);
			if ("null".CompareTo(p_node[j]["RANK"].Value) != 0)
			{
				// earliestRank keeps the smallest RANK seen, with 0 meaning none yet; ranks 5, 2
				// and 7 leave 2. That value picks the badge attached to the photo below.
				if (earliestRank > p_node[j]["RANK"].AsInt || earliestRank == 0)
				{
					earliestRank = p_node[j]["RANK"].AsInt;
				}
				Transform row = UnityEngine.Object.Instantiate(this.listItem) as Transform;
				row.parent = this.rankList;
				row.localScale = Vector3.one;
				// rowIndex counts only placed rows, so skipped "null" entries leave no gap. Rows
				// step 73 units down, matching the 73 added to ContentLength.
				row.localPosition = new Vector3(0f, (float)(-(float)rowIndex * 73), 0f);
				row.Find("gameName").GetComponent<SysFontText>().Text = p_node[j]["RANK_TYPE"].Value;
				row.Find("bigWin").GetComponent<SysFontText>().Text = p_node[j]["GAME_TYPE"].Value;
				GameManager.eMoneyPrintType eMoneyPrintType;
				// RANK_CHECK equal to 1 selects the normal money format; a missing or other value
				// uses MONEY_TYPE_MONEY.
				if (p_node[j]["RANK_CHECK"] != null && p_node[j]["RANK_CHECK"].AsInt == 1)
				{
					eMoneyPrintType = GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL;
				}
				else
				{
					eMoneyPrintType = GameManager.eMoneyPrintType.MONEY_TYPE_MONEY;
				}
				row.Find("bigWinChip").GetComponent<SysFontText>().Text = GameManager.Instance.ToStringMoney(p_node[j]["RANK_VALUE"].AsLong, eMoneyPrintType);
				row.Find("rankTxt").GetComponent<SysFontText>().Text = p_node[j]["RANK_TITLE"].Value;
				row.Find("rank").GetComponent<SysFontText>().Text = p_node[j]["RANK"].Value;
				this.scrollArea.ContentLength += 73f;
				rowIndex++;
			}
			j++;
		}
		Transform rankBadge = CPopupManager.Instance.attachRankPre(this.photo.transform, Vector3.back * 0.01f, earliestRank);
		// When attachRankPre returns a badge, it gets a fixed offset and scale relative to the
		// photo; its z is kept.
		if (rankBadge != null)
		{
			rankBadge.localPosition = new Vector3(-0.02f, 0.43f, rankBadge.localPosition.z);
			rankBadge.localScale = new Vector3(0.015f, 0.015f, 1f);
		}
	}

	public void showStore()
	{
		GameManager.Instance._eStoreType = eStoreType.None;
		PopupManager.Instance.ShowStore();
	}

	public void showSendGift()
	{
		LobbyManager.Instance.PopUpType = 1;
		CPopupManager.Instance.ShowGiftBox();
	}
}
