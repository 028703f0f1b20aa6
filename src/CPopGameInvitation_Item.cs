/*
 * Fills one half of an invitation row with a game friend's name and picture, and sends that friend
 * a push invitation. Set receives a friend index by message and enables the send button only when
 * the friend accepts pushes and the 24-hour check passes; it also queues a picture download.
 * SendGift posts a push request whose options are the current game type, room and time serialized
 * to JSON. ApiGcmSendInfo handles the reply and, on success, requests the invite reward and
 * updates quests.
 */
using UnityEngine;
using System.Text;
using JsonFx.Json;
using SimpleJSON;
using Defines;

/// <summary>
/// Content item element element
/// </summary>
public class CPopGameInvitation_Item : MonoBehaviour
{
	public MeshRenderer texProfile;
	public SysFontText txtNick;
	public tk2dUIUpDownButtonExt btnSend;

	/// <summary>
	/// Looked up on each Set; the material created when the picture arrives uses it.
	/// </summary>
	private Shader photoShader;
	
	/// <summary>
	/// Both fbid and friendUSN come from the friend in Set. fbid keys the 24-hour check and the
	/// quota; friendUSN is the push receiver.
	/// </summary>
	private string fbid;
	private int friendUSN;
	
	/// <summary>
	/// Set the specified index.
	/// </summary>
	/// <param name='index'>
	/// Index.
	/// </param>
	private void Set(int index)
	{
        photoShader = Shader.Find ("tk2d/BlendVertexColor");
		FBFriendsManager.Friend friend = LobbyManager.Instance.fbFriendsManager.GetGameFriend(index);
        txtNick.Text = friend.name;
		fbid = LobbyManager.Instance.fbFriendsManager.GetGameFriendsFBID(index);
        friendUSN = friend.usn;
       
        // The friend may be invited only when isOverSent24H returns true; otherwise the button and
        // its collider are both disabled.
        if(friend.isReceivingPushAllowed && LobbyManager.Instance.fbFriendsManager.isOverSent24H("GameInvitation", fbid.ToString()))
        {
            btnSend.Disabled = false;
            btnSend.GetComponent<Collider>().enabled = true;
        }
        else
        {
            btnSend.Disabled = true;
            btnSend.GetComponent<Collider>().enabled = false;
        }
		
		string url = string.Empty;
		// The picture address is built from the friend's Facebook id.
		url = string.Format("https://graph.facebook.com/{0}/picture", fbid);
		
		// The callback gives the row a new material carrying the downloaded picture; any exception
		// from that assignment is discarded.
		AndroidManager.Instance.mgasclient.LoadTextureEnq(url,string.Empty,
			delegate(MGASClient.RESULT result, string aText, Texture2D aTexture)
			{
				try
				{
					
					texProfile.material = new Material(photoShader);
					texProfile.material.mainTexture = aTexture;
				}
				catch (System.Exception) {}
			});
	}	
	
	/// <summary>
	/// Sends the gift.
	/// </summary>
	public void SendGift()
	{
		// A send count of 0 means the total invitations are used up.
		if(LobbyManager.Instance.fbFriendsManager.getSendCount("GameInvitation") == 0)
		{
			CPopupManager.Instance.ShowMessageOk(StringPack.STRING_GIFT_TOTAL_LIMIT_OVER, null, MESSAGE_TYPE.NORMAL);
			return;
		}
		
		// A friend who fails the 24-hour check is skipped without a message.
		if(!LobbyManager.Instance.fbFriendsManager.isOverSent24H("GameInvitation", fbid.ToString()))
			return;
		
		//갯수 갱신		
		btnSend.Disabled = true;
		// The button stays disabled after a send, including a failed one, until Set runs for this
		// row again.
		btnSend.GetComponent<Collider>().enabled = false;
		
		// Push options: the game type and room the friend is invited to, the sender, and the
		// client's time as text.
		GcmRoomState msg = new GcmRoomState();
		msg.game_type = LobbyManager.Instance.bGameType;
		msg.room_no = LobbyManager.Instance.iEnterRoomNo;
		msg.send_time = AndroidManager.Instance.mgasclient.getNPUTCTime().ToString();
		msg.senderId = GlobalData.g_iUSN;

		JsonWriterSettings settings = new JsonWriterSettings
		 {
			 PrettyPrint = false
		 };
		
		// Compact JSON without indentation is written into builder and passed as gcm_opt.
		StringBuilder builder = new StringBuilder();
		JsonWriter jsonWriter = new JsonWriter(builder , settings);
		jsonWriter.Write(msg);
		
		Debug.Log("CPopGameInvitation_Item::SendGift - GCM json : " + builder.ToString());
		string szOs = "ANDROID";
		
		// The parameter setter returns false when there is no user number or login token.
		AndroidManager.Instance.mgasclient.Enq(
			MGASClient.MGASElement.Create().SetController("/GcmSendInfo").SetParam(new MGASClient.MGASSetParam((MGASClient.MGASElement el) => {
				// usn, login token 없는 상태라면 추가입력을 받아야 함.
				if ( GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken) )
					return false;
				
				el.AddBodyParam("msg_type", 2)
					.AddBodyParam("game_type", LobbyManager.Instance.bGameType)
					.AddBodyParam("sender_usn", GlobalData.g_iUSN )
					.AddBodyParam("sender_login_token", GlobalData.g_strLoginToken )
					.AddBodyParam("receiver_usn", friendUSN )
					.AddBodyParam("phone_type", szOs)
					.AddBodyParam("lang_type", ClientInfo.Instance._nLangType)
					.AddBodyParam("gcm_opt", builder);
				
				return true;
			})).SetCallback(new MGASClient.MGASCallback(ApiGcmSendInfo))
		);
	}

	/// <summary>
	/// On success it spends the day's quota for this friend, shows the invite message, asks for the
	/// invite reward and advances the quests; a failed send shows the failure message only.
	/// </summary>
	private void ApiGcmSendInfo(MGASClient.RESULT result, string text)
	{
		Debug.Log("CPopGameInvitation_Item::ApiGcmSendInfo : " + text);
		// A non-success result, an unparsable body and any status other than "00" all count as
		// failure.
		JSONNode root = result == MGASClient.RESULT.SUCCESS ? JSON.Parse(text) : null;
		if(root == null || !"00".Equals(root["Result"]["PROC_STAT"].Value))
		{
			CPopupManager.Instance.ShowMessageOk(StringPack.STRING_GIFT_FAIL, null, MESSAGE_TYPE.NORMAL);
			return;
		}
		LobbyManager.Instance.fbFriendsManager.decreaseCount("GameInvitation", fbid.ToString());
		CPopupManager.Instance.ShowMessageOk(StringPack.STRING_INVITE, null, MESSAGE_TYPE.NORMAL);
		
		//초대보상 페이백
		AndroidManager.Instance.mgasclient.Enq(
				MGASClient.MGASElement.Create().SetController("/GameInviteRewardClient").SetParam(new MGASClient.MGASSetParam((MGASClient.MGASElement el) => {
					// usn, login token 없는 상태라면 추가입력을 받아야 함.
					if ( GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken) )
						return false;
					
					el.AddBodyParam("usn", GlobalData.g_iUSN )
						.AddBodyParam("login_token", GlobalData.g_strLoginToken )
						.AddBodyParam("receiver_usn", friendUSN );
					
					return true;
				})).SetCallback((res, aText)=>{
					Debug.Log("GameInviteRewardClient Result : "+res + " " + text);
				}));
		
		//전송시 퀘스트에 업데이트 3로
		N_GData.instance.gcmInvitedFriendCount++;
		
		//라이브이슈 : 같은 종류의 게임에 초대하기 했을때 내용 꼬이는것 수정 2016-02-12
		int kind = 0;
		// Game types without a listed kind update no game-specific quest.
		switch(LobbyManager.Instance.bGameType)
		{
		case 1://GAME_TYPE_TOTO 스타트맞추기(온게임넷)
			{
				kind = 34;
				break;				
			}
		case 51://홀짝
			{
				kind = 43;
				break;
			}
		case 11://포커
			{
				kind = 56;  
				break;
			}
		}	
		if(kind > 0)
			QuestManager.Instance.CheckCompleteQuest(kind, 1);
		
		// Each of quests 410 to 419 gets one progress step per successful invite.
		for(int i=0; i<10; i++)
		{
			QuestManager.Instance.CheckCompleteQuest(410+i, 1);
		}
	}
}
