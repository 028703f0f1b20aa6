/*
 * Shows one friend in the send-gift list and sends that friend a gift. The list calls Set with a
 * friend index; Set stores the friend's id, which every later step reads, sets the button from the
 * 24-hour check and loads the friend's Facebook picture. SendGift checks the send limits and opens
 * a Facebook app request. A completed request, reported through TempLogCallback or
 * appRequestResult, lowers the local count, disables the button and posts the gift to the server,
 * and ApiSendGiftCallback turns the reply into a toast, lobby notice and quest updates, or a
 * failure popup.
 */
using UnityEngine;
using Facebook.Unity;
using Defines;
using SimpleJSON;

public class CPopGift_SendGift_Item : MonoBehaviour {
	
	public MeshRenderer texProfile;
	public SysFontText txtNick;
	
	public tk2dUIUpDownButtonExt btnSend;
	
	Shader photoShader;
	
	string fbid;
	
	void Set(int index)
	{
		// Looked up before the load so the callback can build a fresh material with it.
		photoShader = Shader.Find ("tk2d/BlendVertexColor");
		
		txtNick.Text = LobbyManager.Instance.fbFriendsManager.GetGameFriendsName(index);
		fbid = LobbyManager.Instance.fbFriendsManager.GetGameFriendsFBID(index);
			
		// The button is enabled exactly when isOverSent24H returns true for this friend; SendGift
		// repeats the same check.
		if (LobbyManager.Instance.fbFriendsManager.isOverSent24H("SendGift", fbid.ToString()) == true)
		{
			btnSend.Disabled = false;
		}
		else
		{
			btnSend.Disabled = true;
		}
		
		// 친구 아바타 확인
		string imageurl = string.Empty;

		imageurl = string.Format("https://graph.facebook.com/{0}/picture", fbid);
		
		// The callback gives the row its own new material before setting the picture; exceptions
		// there are swallowed.
		AndroidManager.Instance.mgasclient.LoadTextureEnq( imageurl, string.Empty, delegate(MGASClient.RESULT result, string aText, Texture2D aTexture)
		{
			try{
				texProfile.material = new Material (photoShader);
				texProfile.material.mainTexture = aTexture;
			}catch (System.Exception){}
		});
	}
	
	public void SendGift()
    {
		 // A SendGift count of zero blocks every send with the total-limit popup.
		 if (LobbyManager.Instance.fbFriendsManager.getSendCount("SendGift") == 0)
		 {
            CPopupManager.Instance.ShowMessageOk(StringPack.STRING_GIFT_TOTAL_LIMIT_OVER, null, PopupManager.MSG_TYPE.NONE);
            return;
         }
		
        // Does nothing, without a popup, when the per-friend check fails.
        if (LobbyManager.Instance.fbFriendsManager.isOverSent24H("SendGift", fbid.ToString()) == false)
        {
            return;
        }
		
		string[] to = new string[1];
		to[0] = fbid.ToString();
        FB.AppRequest(string.Format(StringPack.STRING_GIFT_SENDMESSAGE, GlobalData.g_UserNick),
                            to, null, null, null, null, "Full House Casino", TempLogCallback);
	}
	
	void TempLogCallback(IAppRequestResult response)
	{
		Debug.Log("Facebook App Request Result Error : " + response.Error);
		Debug.Log("Facebook App Request Result Text : " + response.RawResult);
		
		JSONNode root = JSON.Parse(response.RawResult);
		
		
		// Cancelled or failed requests change nothing; the count, button and server call follow
		// only a completed request.
		if (response.Cancelled == true || string.IsNullOrEmpty( response.Error ) == false ) return;

		LobbyManager.Instance.fbFriendsManager.decreaseCount("SendGift", fbid.ToString());

		btnSend.Disabled = true;
				
		AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create().
														SetController("/SendGiftFacebookFriend").
														SetParam(delegate(MGASClient.MGASElement el) 
						{
							if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) return false;
							el.AddBodyParam("usn", GlobalData.g_iUSN).
							AddBodyParam("login_token", GlobalData.g_strLoginToken).
							AddBodyParam("facebook_id", "fb@" + fbid);
						
							return true;
						}).
						SetCallback(ApiSendGiftCallback));
	}

	/// <summary>
	/// Same steps as TempLogCallback, driven by a string result in which only "true" counts as
	/// sent.
	/// </summary>
	public void appRequestResult(string p_data)
    {
		if (p_data != "true") return; //해당 친구에게 보내지 않았을때.

		LobbyManager.Instance.fbFriendsManager.decreaseCount("SendGift", fbid.ToString());
		
		btnSend.Disabled = true;

		AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create().
														SetController("/SendGiftFacebookFriend").
														SetParam(delegate(MGASClient.MGASElement el) 
						{
							if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) return false;
							el.AddBodyParam("usn", GlobalData.g_iUSN).
							AddBodyParam("login_token", GlobalData.g_strLoginToken).
							AddBodyParam("facebook_id", "fb@" + fbid);
						
							return true;
						}).
						SetCallback(ApiSendGiftCallback));
	}
	
	void ApiSendGiftCallback(MGASClient.RESULT result, string text)
	{
		if (result == MGASClient.RESULT.SUCCESS)
		{
			JSONNode root = JSON.Parse(text);
			if (root != null)
			{
				Debug.Log ("ApiSendGiftCallback node !!! " + root.ToString());
				string proc_stat = root["PROC_STAT"].Value;
				
				// Only "00" is success; "21" to "24" each show their own message, and any other
				// status or failed call shows the generic failure.
				if ("00".Equals(proc_stat))
				{
					CPopupManager.Instance.ShowToastMsg(StringPack.STRING_GIFT_SEND_SUCCESS, 1f);
					
					// 선물이 도착했다는 패킷을 보낸다
					LMBT_NOTICE_NEWTHING newThingPacket = new LMBT_NOTICE_NEWTHING();
					newThingPacket.HWord = FPPacket_LSMC.HPD_NOTICE;			// 0x5008 define
					newThingPacket.LWord = FPPacket_LSMC.LMBT_NOTICE_NEWTHING_TAG;			// 0x9006 define ( Event Send Gift )
					newThingPacket.bNoticeCode = 0x00;		// origin = 0
					// int.Parse throws if RECEIVER_USN is not an integer.
					newThingPacket.nUserNo = int.Parse(root["RECEIVER_USN"].Value);
					Debug.Log("CasinoBuddy::CBApiSendGift UserNo:" + newThingPacket.nUserNo);
					NetworkManager.SendPacketToLobby(newThingPacket);

					// QUEST 
					QuestManager.Instance.CheckCompleteQuest((int) QUEST_TYPE.QUEST_SEND_GIFT, 1);
					QuestManager.Instance.CheckCompleteQuest((int) QUEST_TYPE.QUEST_SEND_GIFT_RANDOM, 1);
					QuestManager.Instance.CheckCompleteQuest((int) QUEST_TYPE.QUEST_SEND_GIFT_RANDOM2, 1);

					// Ten consecutive quest ids starting at QUEST_MULTIQUEST_MINIGAME1 each get
					// one step of progress.
					for(int i = 0; i < 10; i++) {
						QuestManager.Instance.CheckCompleteQuest((int)QUEST_TYPE.QUEST_MULTIQUEST_MINIGAME1 + i, 1);
					}
					
					return;
				}
				else if ("21".Equals(proc_stat))
				{
					CPopupManager.Instance.ShowMessageOk(StringPack.STRING_GIFT_FAIL21, null, PopupManager.MSG_TYPE.NONE);
					return;
				}
				else if ("22".Equals(proc_stat))
				{
					CPopupManager.Instance.ShowMessageOk(StringPack.STRING_GIFT_FAIL22, null, PopupManager.MSG_TYPE.NONE);
					return;
				}
				else if ("23".Equals(proc_stat))
				{
					CPopupManager.Instance.ShowMessageOk(StringPack.STRING_GIFT_FAIL23, null, PopupManager.MSG_TYPE.NONE);
					return;
				}
				else if ("24".Equals(proc_stat))
				{
					CPopupManager.Instance.ShowMessageOk(StringPack.STRING_GIFT_FAIL24, null, PopupManager.MSG_TYPE.NONE);
					return;
				}
			}
		}
		
		CPopupManager.Instance.ShowMessageOk(StringPack.STRING_GIFT_FAIL, null, PopupManager.MSG_TYPE.NONE);
	}
}
