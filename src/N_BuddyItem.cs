/*
 * Drives one row of a Facebook friend list. setBuddy binds a friend index to the name, chip and
 * photo widgets and shows or hides the gift icon from the 24-hour check. The row's button reports
 * press and release; a short movement counts as a tap that starts a gift or opens the profile, and
 * a longer one asks the list to refresh. A gift goes out as a Facebook app request, and on success
 * sendSuccess reports it to the server and plays a short animation. ApiSendGiftCallback then turns
 * the server's PROC_STAT into popups, quest checks, a lobby notice and a lower send count.
 * friendIdx is set in setBuddy and read by every later call, so setBuddy must run first.
 */
using Facebook.Unity;
using UnityEngine;

public class N_BuddyItem : MonoBehaviour
{
	/// <summary>
	/// Material userPic had at Start, before any downloaded photo replaces it.
	/// </summary>
	private Material defaultPic;
	
	public SysFontText nameTxt;

	public SysFontText chipTxt;
	
	public Transform giftAni;
	
	public Transform giftIcon;
	
	public Renderer userPic;
	
	private Shader photoShader;
	
	public tk2dUIItem buddyBtItem;
	
	/// <summary>
	/// Friend index from setBuddy; every later lookup (Facebook id, USN, send checks) uses it.
	/// </summary>
	private int friendIdx;

	/// <summary>
	/// Parent's local x, captured on press and compared on release to tell a tap from a drag.
	/// </summary>
	private float pressXPos;

	private void Start()
	{
		defaultPic = userPic.material;
		photoShader = Shader.Find("tk2d/BlendVertexColor");
		// Routes the button's messages to this object so that onPressItem and onReleaseItem
		// receive them.
		buddyBtItem.sendMessageTarget = base.gameObject;
	}

	private void Update()
	{
	}

	public void setBuddy(int index)
	{
		friendIdx = index;
		nameTxt.Text = LobbyManager.Instance.fbFriendsManager.GetGameFriendsName(index);
		string url = string.Empty;
		// Photo URL is the Graph API picture endpoint for the friend's Facebook id.
		url = string.Format("https://graph.facebook.com/{0}/picture", LobbyManager.Instance.fbFriendsManager.GetGameFriendsFBID(index));
		AndroidManager.Instance.mgasclient.LoadTextureEnq(url, string.Empty, delegate(MGASClient.RESULT result, string aText, Texture2D aTexture)
		{
			// The load can finish before Start has cached the shader, so it is looked up again
			// here.
			if (photoShader == null)
			{
				photoShader = Shader.Find("tk2d/BlendVertexColor");
			}
			// Each finished load gives the renderer a new material that holds the downloaded
			// texture.
			userPic.material = new Material(photoShader);
			userPic.material.mainTexture = aTexture;
		});
		// isOverSent24H true is the case in which sendGift goes on to send, so the button and gift
		// icon are shown.
		if (LobbyManager.Instance.fbFriendsManager.isOverSent24H("SendGift", LobbyManager.Instance.fbFriendsManager.GetGameFriendsFBID(index)))
		{
			buddyBtItem.gameObject.SetActive(true);
			giftIcon.gameObject.SetActive(true);
		}
		else
		{
			buddyBtItem.gameObject.SetActive(false);
			giftIcon.gameObject.SetActive(false);
		}
		// No click message; press and release are routed separately so that onReleaseItem can tell
		// a tap from a drag.
		buddyBtItem.SendMessageOnClickMethodName = string.Empty;
		buddyBtItem.SendMessageOnDownMethodName = "onPressItem";
		buddyBtItem.SendMessageOnReleaseMethodName = "onReleaseItem";
		chipTxt.Text = GameManager.Instance.ToStringMoney(LobbyManager.Instance.fbFriendsManager.GetGameFriendsMoney(index), GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);
		// Turns the button back on after either branch, so only giftIcon stays hidden when the
		// 24-hour check fails.
		buddyBtItem.gameObject.SetActive(true);
	}

	/// <summary>
	/// With a send count of 0, it opens the profile if the icon is hidden and otherwise shows the
	/// total-limit popup. If this friend fails the 24-hour check, it opens the profile only when
	/// the icon is hidden. Otherwise it sends an app request to this one friend with the user's
	/// nick in the message.
	/// </summary>
	public void sendGift()
	{
		if (LobbyManager.Instance.fbFriendsManager.getSendCount("SendGift") == 0)
		{
			if (!giftIcon.gameObject.activeSelf)
			{
				showProfile();
			}
			else
			{
				PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_GIFT_TOTAL_LIMIT_OVER, null, false);
			}
		}
		else if (!LobbyManager.Instance.fbFriendsManager.isOverSent24H("SendGift", LobbyManager.Instance.fbFriendsManager.GetGameFriendsFBID(friendIdx)))
		{
			if (!giftIcon.gameObject.activeSelf)
			{
				showProfile();
			}
		}
		else
		{
			string[] recipients = new string[1];
			recipients[0] = LobbyManager.Instance.fbFriendsManager.GetGameFriendsFBID(friendIdx);
			// The result arrives in TempLogCallback, which goes on to sendSuccess.
			FB.AppRequest(string.Format(StringPack.STRING_GIFT_SENDMESSAGE, GlobalData.g_UserNick), recipients, null, null, null, null, "Full House Casino", TempLogCallback);
		}
	}

	public void showProfile()
	{
		PopupManager.Instance.showUserAccount(LobbyManager.Instance.fbFriendsManager.GetGameFriendsUsn(friendIdx), null);
	}

	private void TempLogCallback(IAppRequestResult response)
	{
		Debug.Log("Facebook App Request Result Error : " + response.Error);
		Debug.Log("Facebook App Request Result Text : " + response.RawResult);
		// A cancelled dialog or any error stops here, with no server call and no animation.
		if (!response.Cancelled && string.IsNullOrEmpty(response.Error))
		{
			sendSuccess();
		}
	}

	private void sendSuccess()
	{
		AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create().SetController("/SendGiftFacebookFriend").SetParam(new MGASClient.MGASSetParam(delegate(MGASClient.MGASElement el)
		{
			// Returns false without adding body params when there is no USN or login token.
			if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
			{
				return false;
			}
			// The Facebook id is sent with an "fb@" prefix.
			el.AddBodyParam("usn", GlobalData.g_iUSN).AddBodyParam("login_token", GlobalData.g_strLoginToken).AddBodyParam("facebook_id", "fb@" + LobbyManager.Instance.fbFriendsManager.GetGameFriendsFBID(friendIdx));
			return true;
		})).SetCallback(ApiSendGiftCallback));
		if (!(giftIcon != null))
		{
			return;
		}
		// The animation is placed at the icon by parenting it with zero local position, then moved
		// to the icon's parent while keeping its world position, so hiding the icon does not hide
		// it. It plays before the server answers and is destroyed after 0.38 s.
		Transform ani = Object.Instantiate(giftAni);
		ani.parent = giftIcon.transform;
		ani.localPosition = Vector3.zero;
		ani.parent = giftIcon.transform.parent;
		giftIcon.gameObject.SetActive(false);
		Object.Destroy(ani.gameObject, 0.38f);
	}

	public void appRequestResult(string p_data)
	{
		// Only the exact string "true" leads to sendSuccess.
		if (!(p_data != "true"))
		{
			sendSuccess();
		}
	}

	private void ApiSendGiftCallback(MGASClient.RESULT result, string text)
	{
		if (result == MGASClient.RESULT.SUCCESS)
		{
			// A failed request, or text that does not parse, falls through to the generic failure
			// popup at the end.
			SimpleJSON.JSONNode root = SimpleJSON.JSON.Parse(text);
			if (root != null)
			{
				Debug.Log("CBApiSendGift node !!! " + root.ToString());
				string procStat = root["PROC_STAT"].Value;
				// "00" is the success path: a toast, a notice packet to the receiver's USN, quest
				// checks and a lower send count for this friend.
				if ("00".Equals(procStat))
				{
					PopupManager.Instance.showToastMsg(StringPack.STRING_GIFT_SEND_SUCCESS, 1f, 1000);
					LMBT_NOTICE_NEWTHING packet = new LMBT_NOTICE_NEWTHING();
					packet.HWord = FPPacket_LSMC.HPD_NOTICE;
					packet.LWord = FPPacket_LSMC.LMBT_NOTICE_NEWTHING_TAG;
					packet.bNoticeCode = 0;
					// int.Parse throws if RECEIVER_USN is not an integer string.
					packet.nUserNo = int.Parse(root["RECEIVER_USN"].Value);
					Debug.Log("CasinoBuddy::CBApiSendGift UserNo:" + packet.nUserNo);
					NetworkManager.SendPacketToLobby(packet);
					QuestManager.Instance.CheckCompleteQuest(4, 1);
					QuestManager.Instance.CheckCompleteQuest(5, 1);
					QuestManager.Instance.CheckCompleteQuest(6, 1);
					// Checks quest ids 400 through 409, each with 1.
					for (int i = 0; i < 10; i++)
					{
						QuestManager.Instance.CheckCompleteQuest(400 + i, 1);
					}
					LobbyManager.Instance.fbFriendsManager.decreaseCount("SendGift", LobbyManager.Instance.fbFriendsManager.GetGameFriendsFBID(friendIdx));
				}
				else if ("21".Equals(procStat))
				{
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_GIFT_FAIL21, null, false);
				}
				else if ("22".Equals(procStat))
				{
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_GIFT_FAIL22, null, false);
				}
				else if ("23".Equals(procStat))
				{
					// Code "23" also lowers the send count before showing its popup.
					LobbyManager.Instance.fbFriendsManager.decreaseCount("SendGift", LobbyManager.Instance.fbFriendsManager.GetGameFriendsFBID(friendIdx));
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_GIFT_FAIL23, null, false);
				}
				else if ("24".Equals(procStat))
				{
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_GIFT_FAIL24, null, false);
				}
				else
				{
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_GIFT_FAIL, null, false);
				}
				return;
			}
		}
		PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_GIFT_FAIL, null, false);
	}

	public void onInvite()
	{
		CPopupManager.Instance.ShowInviteYourFriends();
	}

	private void onPressItem()
	{
		pressXPos = base.transform.parent.localPosition.x;
	}

	private void onReleaseItem()
	{
		// While the friend manager is loading, a release does nothing.
		if (LobbyManager.Instance.fbFriendsManager.isLoading)
		{
			Debug.Log("isLoading.......................");
		}
		else
		{
			// Press at x 120 and release at 114 gives 6, a tap; release at 100 gives 20, a drag.
			float dragDistance = pressXPos - base.transform.parent.localPosition.x;
			if (Mathf.Abs(dragDistance) < 10f)
			{
				// On a tap, it sends a gift when the 24-hour check allows it and opens the profile
				// otherwise.
				if (LobbyManager.Instance.fbFriendsManager.isOverSent24H("SendGift", LobbyManager.Instance.fbFriendsManager.GetGameFriendsFBID(friendIdx)))
				{
					sendGift();
				}
				else
				{
					showProfile();
				}
			}
			else
			{
				// On a drag, it asks the N_lobbyBuddyList three transforms up to refresh the list.
				base.transform.parent.parent.parent.gameObject.GetComponent<N_lobbyBuddyList>().RefreshList();
			}
		}
	}
}
