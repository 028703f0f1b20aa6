/*
 * Drives a lobby popup with four views: a Facebook friend invite list, a send-gift friend list, a
 * received-gift box and a GCM member invite list. OnEnable reads LobbyManager.Instance.PopUpType,
 * activates the matching layers in popObjs and giftObjs, and starts that view's fetch, either an
 * MGAS request queued on mgasclient.Enq or a Facebook Graph call. Each callback parses the JSON
 * with SimpleJSON, usually requires PROC_STAT "00", and refills shared state: giftList,
 * LobbyManager.Instance.listBuddyRanking or listFBFriends. It then feeds a UIDraggablePanel2 whose
 * row callback binds one gift, or two friends, per row. Loading indicators are created on demand
 * and are either destroyed once data arrives or kept to show an empty or no-friend message.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using SimpleJSON;
using static MGASClient;

using Facebook.Unity;

/// <summary>
/// 친구목록, 친구초대 팝업 관련 Script 입니다.
/// Facebook Graph API (/me/invitable_friends) 연동
/// 친구목록 및 친구초대 Tab에서 보여지는 사용자 리스트는 MGAS에서 가져옴.
/// </summary>
public class CasinoInvite : MonoBehaviour 
{
	public UILabel labelMaxCount;
	public UIGrid gridInvite;
	public GameObject goInvite;

	protected Transform		myTrans;
	public GameObject[] goButton;
	
	public UISprite spriteTitle, spriteBottom;
	public GameObject goBottolabel;

	/// <summary>
	/// fb 초대 gameobject
	/// </summary>
	public GameObject goFBFriendsPanel;
	/// <summary>
	/// 이중 List Form fb 초대 gameobject
	/// </summary>
	public GameObject			goFBDualFriendsPanel;
	/// <summary>
	/// 이중 List Form GCM 초대 gameobject
	/// </summary>
	public GameObject			goGCMFBDualFriendsPanel;

	/// <summary>
	/// fb초대 보상 차감량 text.(0~40)
	/// </summary>
	public UILabel labelInviteCount;

	/// <summary>
	/// gift 선물, 수령 tab 전환. BtnGift[0] => 선물, BtnGift[1] => 수령
	/// </summary>
	public UIButton[ ]		BtnGift;
	/// <summary>
	/// gift 선물, 수령 tap .BtnGift [0] normal on/off image, .BtnGift[1] normal on/off image
	/// </summary>
	public GameObject[ ]	BtnImage;

	/// <summary>
	/// 초대, 친구목록 , 초대형가 꾸미는 좌측레이어 ( 초대{goInviteContents[0]·goInviteContents[1]}),친구목록{goInviteContents[2]} )
	/// </summary>
	public GameObject[ ]	goInviteContents; 
	/// <summary>
	/// 좌측 초대하기 (goInviteContents[0])내 배너 이미지
	/// </summary>
	public UISprite spriteInviteAd;
	/// <summary>
	/// 초대하기 좌측사이드 차감량  text (goInviteContents[0]·goInviteContents[1])
	/// </summary>
	public GameObject[]		goInviteReward;
	/// <summary>
	/// 초대하기 좌측사이드 초대현황/초대가능 필드 goInviteContents[0])
	/// </summary>
	public UILabel			labelInviteCnt;

	/// <summary>
	///  FB 초대/친구 팝업 전체 레이어  => .popObjs[0] 친구목록, .popObjs[1]채널링 GCM 초대, .popObjs[2]초대하기 팝업
	/// </summary>
	public GameObject[ ] popObjs;
	/// <summary>
	/// 팝업 탭 전환 선물중인 레이어 갯수(2).선물보내기(giftObjs[0]),  선물 수령(giftObjs[1])
	/// </summary>
	public GameObject[ ] giftObjs;
	/// <summary>
	/// 컨텐츠 영역 레이어 .listPannels[0]=친구목록, .listPannels[1]=초대하기 페널  , listPannels[2] = 선물하기 
	/// </summary>
	public GameObject[ ] listPannels;

	public N_SysFontText[ ] gameInviteTitleSysFonts;

	/// <summary>
	/// New balance taken from ACCOUNT_REAL by ApiGiftReceiveCallback; it is applied only when the
	/// success popup calls onReceiveSuccess.
	/// </summary>
	private	long	updateMoney;

	/// <summary>
	/// Set by ReceiveAll and cleared first thing in ApiGiftReceiveCallback, so a second tap while a
	/// receive request is pending does nothing.
	/// </summary>
	private	bool	isRecieveStart;

	public UIButton receiveAllBt;

	/// <summary>
	/// Indicator under GiftObj/giftBox. It is destroyed when the gift box has entries; otherwise it
	/// stays and shows STRING_EMPTY.
	/// </summary>
	private LoadingIndicator	giftboxLoadingIndicator;
	public static int inviteBonusMaxCnt;

	/// <summary>
	/// Rebuilt on every "00" gift box response; the gift panel's row callback reads it by row
	/// index, so it must not change between Init and row binding.
	/// </summary>
	public List<Gift> giftList = new List<Gift>( );

	/// <summary>
	/// Indicator under GiftObj/sendGift for the send-gift list; FriendGet destroys it after the
	/// list is built.
	/// </summary>
	private LoadingIndicator giftFriendLoadingIndicator;
	/// <summary>
	/// Indicator under InviteObj/BG for the Facebook invite list; its Text also serves as
	/// GetUserFriends' in-progress flag.
	/// </summary>
	private LoadingIndicator userFriendLoadingIndicator;

	/// <summary>
	/// Caches the transform used by ClosePop and fills each title font by index, so
	/// STRING_GAMEINVITE_TITLE needs at least as many entries as gameInviteTitleSysFonts.
	/// </summary>
	private void Awake() {
		myTrans = transform;
		for(int i=0;i<gameInviteTitleSysFonts.Length;i++) {
			gameInviteTitleSysFonts[i].Text = StringPack.STRING_GAMEINVITE_TITLE[i];
		}
	}

	/// <summary>
	/// Closes this popup, then shows at most one follow-up: the limited offer when its 48-hour
	/// window is open, otherwise, for guests only, the guest linking prompt when its 24-hour window
	/// is open.
	/// </summary>
	public void ClosePop()
	{
		PopupManager.Instance.ClosePanelPopup(myTrans.gameObject);

		if( LimmitedOfferPop.isOfferOpenTime48H() )
		{
			// The offer flag and both offer timestamps are recorded before the offer is shown.
			N_GData.instance.isLimmitedPopped = true;
			LimmitedOfferPop.setTimeOfferLastTime();
			LimmitedOfferPop.setTimeOfferOpenTime();
			PopupManager.Instance.ShowLimmitedOffer();
		}
		else if( LobbyManager.Instance.bGuest == true )
		{
			if( LimmitedOfferPop.isFBGeustPeristalsisOpenTime24H() )
			{
				ButtonManager.Instance.GeustPeristalsis(null);
			}
		}
	}

	private void OnEnable()
	{
		Debug.Log("CasinoInvite OnEnable => "+LobbyManager.Instance.PopUpType);

		// PopUpType picks the view: 0 is the Facebook invite list (popObjs[0]), 1 is send gift and
		// 2 is the gift box (both popObjs[1], with giftObjs[1] or giftObjs[0]), 3 is the GCM
		// invite list (popObjs[2]). Any other value changes no layer and starts no fetch.
		switch(LobbyManager.Instance.PopUpType)
		{
		case 3:
			N_Utils.setObjActiveInArr(popObjs, 2);
			GetGCMUserFriend();
			break;
		case 0:
			N_Utils.setObjActiveInArr(popObjs, 0);

			// fb 사용자 친구 가져오기.
			GetUserFriends();
			break;
		case 1:
			N_Utils.setObjActiveInArr(popObjs, 1);
			N_Utils.setObjActiveInArr(giftObjs, 1);
			
			// The tab of the active view starts toggled on and has its button disabled so it
			// cannot be pressed again. The other tab stays enabled, the same pairing SetTabGift
			// sets for this view.
			BtnGift[0].gameObject.GetComponent<UIToggle>().startsActive = false;
			BtnGift[1].gameObject.GetComponent<UIToggle>().startsActive = true;
			
			BtnGift[0].isEnabled = true;
			BtnGift[1].isEnabled = false;
			GetGiftFriends();
			break;
		case 2:
			N_Utils.setObjActiveInArr(popObjs, 1);
			N_Utils.setObjActiveInArr(giftObjs, 0);
			
			BtnGift[0].gameObject.GetComponent<UIToggle>().startsActive = true;
			BtnGift[1].gameObject.GetComponent<UIToggle>().startsActive = false;
			
			BtnGift[0].isEnabled = false;
			BtnGift[1].isEnabled = true;
			GetGiftBox();
			break;
		}
		
		// Both sprites are optional; MakePixelPerfect resizes each to its atlas size after the
		// layer switch.
		if (spriteTitle != null) spriteTitle.MakePixelPerfect();
		if (spriteBottom != null) spriteBottom.MakePixelPerfect();
	}

	/// <summary>
	/// Dispatches on the GameObject name of the pressed button (UIButton.current), so the tab
	/// buttons must be named exactly "Btn_GiftBox" and "Btn_SendGift". PopUpType is updated so
	/// SendAll and the next OnEnable follow the new tab.
	/// </summary>
	public void SetTabGift()
	{
		switch(UIButton.current.name)
		{
		case "Btn_GiftBox":
			// 수령리스트 출력.
			BtnGift[0].isEnabled = false;
			BtnGift[1].isEnabled = true;
			N_Utils.setObjActiveInArr(giftObjs, 0);
			LobbyManager.Instance.PopUpType = 2;
			GetGiftBox();
			break;
		case "Btn_SendGift":
			// 선물리스트 출력.
			GetGiftFriends();
			BtnGift[0].isEnabled = true;
			BtnGift[1].isEnabled = false;
			N_Utils.setObjActiveInArr(giftObjs, 1);
			LobbyManager.Instance.PopUpType = 1;
			break;
		}
		    // Destroys the rows of every list panel. The fetch started above answers later through
		    // its callback or the FriendGet coroutine, which waits for end of frame, so fresh rows
		    // are built after this clearing.
		    OnDisable();
	}

	/// <summary>
	/// GiftBox 수령리스트 호출 callback function
	/// </summary>
	/// <param name="result">Result.</param>
	/// <param name="text">Text.</param>
	private void ApiGiftBoxReceiveCallback(RESULT result, string text )
	{
		// A non-success result leaves the panel and indicator as they are. Unlike the other
		// responses here, PROC_STAT is read from inside the "Result" object.
		if( result == RESULT.SUCCESS)
		{
			JSONNode root = JSON.Parse(text);
			if (root != null)
			{
				string proc_stat = string.Empty;
				var node_proc_stat = root["Result"]["PROC_STAT"];
				if (node_proc_stat != null) proc_stat = node_proc_stat.Value;

				Debug.Log( "결과 에러코드 => "+proc_stat +"  " + text);

				if ( "00".Equals(proc_stat) ) //정상
				{
					giftList.Clear();

					// Example: a List with 3 entries yields 3 Gift objects in server order, which
					// become rows 0 to 2 of the gift panel.
					for( int i = 0; i < root["List"].Count; i++ )
					{
						Gift gift = new Gift();
						gift.sAvatarUrl = root["List"][i]["SENDER_AVATAR"].Value;
						gift.sDay = root["List"][i]["SEND_DAY"].Value;
						gift.sGiftSeq = root["List"][i]["GIFT_SEQ"].Value;
						gift.sNick = root["List"][i]["SUBJECT"].Value;
						gift.sGift = root["List"][i]["ITEM_NAME"].Value;
						// int.Parse throws if ITEM_QTY is missing or not numeric, which ends the
						// callback before the panel is filled.
						gift.iItemQty = int.Parse( root["List"][i]["ITEM_QTY"].Value );
						
						giftList.Add(gift);
					}

					// With no gifts, receive-all is disabled and the indicator stays as the empty
					// message; with gifts, the indicator is removed so the list shows.
					if( giftList.Count == 0 )
					{
						receiveAllBt.isEnabled = false;

						if(giftboxLoadingIndicator != null)
						{
							giftboxLoadingIndicator.Text = StringPack.STRING_EMPTY;
						}
					}
					else
					{
						receiveAllBt.isEnabled = true;

						if( giftboxLoadingIndicator != null )
						{
							Destroy( giftboxLoadingIndicator.gameObject );
							giftboxLoadingIndicator = null;
						}
					}
					
					// Init runs even with 0 gifts, which clears the panel. Each row object
					// receives its Gift through SendMessage("SetReceive"), so the row prefab must
					// handle that message.
					listPannels[1].GetComponent<UIDraggablePanel2>().Init( giftList.Count, (UIListItem item, int index)=>
					                                                      {
							item.Target.SendMessage( "SetReceive", giftList[index] );
					});
				}
				else // 이상 Receive 받은 선물이 없음. 이벤트 종료.
				{
					// Any code other than "00" is treated like an empty box.
					receiveAllBt.isEnabled = false;

					if(giftboxLoadingIndicator != null)
					{
						giftboxLoadingIndicator.Text = StringPack.STRING_EMPTY;
					}
				}
			}
		}
		else
		{
		}

	}

	/// <summary>
	/// 친구 전부 보내기 callback.
	/// </summary>
	/// <param name="result">Result.</param>
	/// <param name="text">json string data.</param>
	private void ApiSendGiftAllCallback( RESULT result, string text )
	{
		// Each recognised PROC_STAT returns after its own popup. A parse failure, an unknown code
		// or a non-success result falls through to the generic STRING_GIFT_FAIL popup.
		if( result == RESULT.SUCCESS)
		{
			JSONNode root = JSON.Parse(text);
			
			string sz_proc_stat = string.Empty;
			if (root != null)
			{
				sz_proc_stat = root["PROC_STAT"].Value;
			}

			if ( "00".Equals(sz_proc_stat) ) //정상
			{
				PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_GIFT_SEND_SUCCESS, null, false);

				// On success every cached buddy's sGiftSendTime is overwritten with "1" locally,
				// with no refetch of the list.
				foreach (MS_BuddyInfo info in LobbyManager.Instance.listBuddyRanking)
				{
					info.sGiftSendTime = "1";
				}
				return;
			}
			else if ( "21".Equals(sz_proc_stat) ) //전부 보냈거나 보낼지 못하는 친구.
			{
				PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_GIFT_FAIL21, null, false);
				return;
			}
			else if ( "22".Equals(sz_proc_stat) ) // 친구목록이 2,000명 이상
			{
				PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_GIFT_FAIL22, null, false);
				return;
			}
			else if ( "23".Equals(sz_proc_stat) ) // 레벨3 이상
			{
				PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_GIFT_FAIL23, null, false);
				return;
			}
			else if ( "24".Equals(sz_proc_stat) ) // 가입일 7일 이상
			{
				PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_GIFT_FAIL24, null, false);
				return;
			}
		}
		
		PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_GIFT_FAIL, null, false);
	}

	/// <summary>
	/// Gift receive Callback function.
	/// </summary>
	/// <param name="result">Result.</param>
	/// <param name="text">Text.</param>
	private void ApiGiftReceiveCallback(RESULT result, string text)
	{
		// Cleared before anything else so ReceiveAll can be tried again whatever the outcome.
		isRecieveStart = false;
		
		if( result == RESULT.SUCCESS)
		{
			JSONNode root = JSON.Parse(text);
			
			if (root != null && "00".Equals( root[ "PROC_STAT" ].Value ) )
			{
				int receive_count = int.Parse(root["RCV_CNT"].Value);

				// Stored, not applied: GlobalData is updated only when the user confirms the popup
				// created next.
				updateMoney = root[ "ACCOUNT_REAL" ].AsLong;

				PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_GIFT_RECEIVE_SUCCESS, onReceiveSuccess, false );

				// Removes every received gift row and disables receive-all, since all gifts were
				// taken in one request.
				listPannels[1].GetComponent<UIDraggablePanel2>().RemoveAll();
				receiveAllBt.isEnabled = false;

				// Adds the difference between the new balance and GlobalData.userTotalAccount,
				// computed now, before onReceiveSuccess applies updateMoney. Example: a balance of
				// 1,000 received as 1,500 adds 500.
				N_GData.instance.reviewConditionBonusMoney += (root[ "ACCOUNT_REAL" ].AsLong - GlobalData.userTotalAccount);
			}
		}

		// After any outcome the gift box indicator exists and shows the empty message, because the
		// list was either cleared or not refilled.
		if(giftboxLoadingIndicator == null)
		{
			giftboxLoadingIndicator = LoadingIndicator.Create(transform.Find("GiftObj/giftBox"), false, new Vector3(0.0f, 20.0f, 0.0f));
		}

		giftboxLoadingIndicator.Text = StringPack.STRING_EMPTY;
	}

	/// <summary>
	/// Applies the stored balance, then plays the coin animation from a PassCoin carrying the new
	/// total and a fixed lTotalBet of 10.
	/// </summary>
	private void onReceiveSuccess()
	{
		GlobalData.SetUserAccount(updateMoney, 0);

		PassCoin a_coin = new PassCoin();
		a_coin.lEarn = GlobalData.g_lTotAccount;
		a_coin.lTotalBet = 10;
		
		AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().CoinAnimation( a_coin, true );

		// The second argument is the chip count × 0.05 + 0.5. For example, 10 chips gives 1.0.
		AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().goUserProfile.GetComponent<CasinoProfile>().UpdateMoneyAni( GlobalData.g_lTotAccount, 
		                                                                                                                                PanelTopUIMenu.getChipCnt( a_coin ) * 0.05f + 0.5f );
	}

	private void CBApiInviteList(CDownManagerItem node) {

	}

	/// <summary>
	/// 친구선물 보내기, 받기 목록 초기화.
	/// </summary>
	private void OnDisable()
	{
		// childCount is read once per panel. Destroy takes effect at the end of the frame, so
		// GetChild(j) still indexes the original children while the loop runs.
		for(int i=0;i<listPannels.Length;i++){
			int childCount = listPannels[i].transform.childCount;
			for(int j=0;j<childCount;j++)
			{
				Destroy(listPannels[i].transform.GetChild(j).gameObject);
			}
		}
	}

	/// <summary>
	/// gift 수령 RESTful API 호출.(모두 받기).
	/// </summary>
	public void ReceiveAll()
	{
		// isRecieveStart makes this a one-at-a-time request; only ApiGiftReceiveCallback resets
		// it.
		if( isRecieveStart == true )
		{
			return;
		}

		isRecieveStart = true;
		AndroidManager.Instance.mgasclient.Enq(MGASElement.Create().
		                                       SetController("/GiftReceive").
		                                       SetParam(new MGASSetParam
		         ((MGASElement el) =>
		{
			// The parameter lambda returns false and adds nothing when there is no USN or login
			// token. gift_seq 0 is the value sent for receiving all gifts at once.
			if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) 
				return false;
			el.AddBodyParam("usn", GlobalData.g_iUSN)
				.AddBodyParam("login_token", GlobalData.g_strLoginToken )
				.AddBodyParam("gift_seq", 0);
			return true;
		})).
		                                       SetCallback(ApiGiftReceiveCallback));
		
	}

	/// <summary>
	/// gift 보내기 RESTful API 호출(모두 보내기).
	/// </summary>
	public void  SendAll()
	{
		// Does different work per PopUpType: 0 sends a Facebook app request, 1 queues the MGAS
		// send-to-all, and any other value does nothing.
		switch(LobbyManager.Instance.PopUpType){
		case 0:
			// 친구초대(FB app request)
			Dictionary<long,string> fbfriend = DataHelper.Instance().Find<FBFriends>().fbbuddy;
			// Every key of FBFriends.fbbuddy becomes one recipient id string, in dictionary key
			// order; an empty dictionary gives an empty recipient array.
			string[] to = new string[fbfriend.Count];
			int i = 0;
			foreach(long key in fbfriend.Keys)
			{
				to[i++] = key.ToString();
			}
			// The response only goes to LogCallback, so nothing in the popup changes after the
			// request.
			FB.AppRequest("Come Play This Fulpot Casino Go~!", to, null, null, null, null, "Fulpot Casino", LogCallback);
			break;
		case 1:
			// 친구목록 선물보내기(모두 보내기).
			AndroidManager.Instance.mgasclient.Enq(MGASElement.Create().
			                                       SetController("/SendGift").
			                                       SetParam(new MGASSetParam
			         ((MGASElement el) =>
			{
				if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) 
					return false;
				el.AddBodyParam("usn", GlobalData.g_iUSN)
					.AddBodyParam("login_token", GlobalData.g_strLoginToken )
					.AddBodyParam("receiver_usn", 0);
				return true;
			})).
			                                       SetCallback(ApiSendGiftAllCallback));

			break;
		}
	}

	private void LogCallback(IAppRequestResult response)
	{
		Debug.Log("Facebook App Request Result : "+response.RawResult);
	}

	/// <summary>
	/// Coroutine that GETs url and disposes the WWW on exit. A network error only logs. A "00" at
	/// node_send[0][0][0] removes every gridInvite child; any other code or an unparsable body
	/// shows STRING_GIFT_FAIL.
	/// </summary>
	private IEnumerator SendURL(string url)
	{
		using(WWW www = new WWW (url))
		{
			yield return www;

			if(www.error != null)
			{
				Debug.Log("Jason Send URL Error : "+www.text);
				yield break;
			}

			JSONNode node_send = JSON.Parse(www.text);

			if (node_send != null)
			{
				string sz_proc_stat = string.Empty;
				var node_proc_stat = node_send[0][0][0];
				if (node_proc_stat != null) sz_proc_stat = node_proc_stat.Value;

				if ( "00".Equals(sz_proc_stat) )
				{
					if (gridInvite != null)
					{
						for(int i=0; i < gridInvite.transform.childCount; i++)
						{
							Destroy(gridInvite.transform.GetChild(i).gameObject);
						}
					}
				}
				else
				{
					PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_GIFT_FAIL, null, false);
				}
			}
			else
			{
				PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_GIFT_FAIL, null, false);
			}
		}
		yield return null;
	}

	/// <summary>
	/// GiftBox 수령리스트 호출(MGAS).
	/// </summary>
	private void GetGiftBox()
	{
		// The indicator is reused across tab switches; its text is reset so a previous empty
		// message does not linger while loading.
		if(giftboxLoadingIndicator == null)
		{
			giftboxLoadingIndicator = LoadingIndicator.Create(transform.Find("GiftObj/giftBox"), false, new Vector3(0.0f, 20.0f, 0.0f));
		}
		else
		{
			giftboxLoadingIndicator.Text = null;
		}

		AndroidManager.Instance.mgasclient.Enq(MGASElement.Create().
		                                       SetController("/GiftBoxReceive").
		                                       SetParam(new MGASSetParam
		         ((MGASElement el) =>
		{
			if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) 
				return false;
			// USN and login token are appended as URI parameters in this order.
			el.AddURiParam(GlobalData.g_iUSN)
				.AddURiParam(GlobalData.g_strLoginToken);
			return true;
		})).
		                                       SetCallback(ApiGiftBoxReceiveCallback));
	}

	/// <summary>
	/// Coroutine that reads gift entries from the third element (index 2) of the parsed response
	/// and adds one goInvite instance per entry under goFBFriendsPanel, sending it SetReceive.
	/// Missing fields stay empty strings, and a network error ends it silently.
	/// </summary>
	private IEnumerator GetGiftList(string url)
	{
		using(WWW www = new WWW (url))
		{
			yield return www;
			
			if(www.error != null)
			{
				yield break;
			}
			
			Debug.Log("Jason Gift Test : "+www.text);
			JSONNode GiftList = JSON.Parse(www.text);
			
			if (GiftList != null)
			{
				for(int i=0; i < GiftList[2].Count; i++)
				{
					string sz_subject		= string.Empty;
					string sz_item_name 	= string.Empty;
					string sz_send_day		= string.Empty;
					string sz_gift_seq		= string.Empty;

					var node_subject = GiftList[2][i]["subject"];
					if (node_subject != null) sz_subject = node_subject.Value;
					var node_item_name = GiftList[2][i]["item_name"];
					if (node_item_name != null) sz_item_name = node_item_name.Value;
					var node_send_day = GiftList[2][i]["send_day"];
					if (node_send_day != null) sz_send_day = node_send_day.Value;
					var node_gift_seq = GiftList[2][i]["gift_seq"];
					if (node_gift_seq != null) sz_gift_seq = node_gift_seq.Value;
					
					Gift gift = new Gift();
					
					gift.sNick = sz_subject;
					gift.sGiftSeq = sz_gift_seq;
					gift.sGift = sz_item_name;
					gift.sDay = sz_send_day;
					
					GameObject go = NGUITools.AddChild(goFBFriendsPanel, goInvite);
					if( go ) go.SendMessage("SetReceive", gift);
				}
			}
			
		}
		yield return null;
	}

	/// <summary>
	/// GCM에서 친구목록 가져오는 구간(MGAS). (초대하기 팝업 고정 리스트) // 기기에서 저장되어 있는 친구 리스트를 가져옴.
	/// </summary>
	private void GetGCMUserFriend()
	{
		// Same /Friends request as InitUserFriend, but it has its own indicator under
		// GCMInviteObj/BG and its callback builds the GCM two-column list.
		AndroidManager.Instance.mgasclient.Enq(MGASElement.Create().
		                                       SetController("/Friends").
		                                       SetParam(new MGASSetParam
		         ((MGASElement el) =>
		{
			if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) 
				return false;
			el.AddURiParam(GlobalData.g_iUSN)
				.AddURiParam(GlobalData.g_strLoginToken);
			return true;
		})).
		                                       SetCallback(ApiBuddyListCallback).
		                                       SetLoadingIndicator(transform.Find("GCMInviteObj/BG"), false, new Vector3(0.0f, 20.0f, 0.0f)));
	}
	
	//가입되어 있는 Member List 조회 실패 처리
	void FailedCBApiBuddyList()
	{
		if(giftFriendLoadingIndicator != null)
		{
			giftFriendLoadingIndicator.Text = StringPack.STRING_NO_REGISTERED_FRIEND;
		}

		PopupManager.Instance.ClearLoading();
	}

	//가입되어 있는 Member List Callback
	private void ApiBuddyListCallback(RESULT result, string text )
	{
		if(result == RESULT.SUCCESS)
		{

			Debug.Log("text "+ text);

			JSONNode root = JSONNode.Parse(text);

			if (root == null) {
				return ;
			}

			// listBuddyRanking is shared with the send-gift view, so this refill also feeds the
			// cache GetGiftFriends checks.
			LobbyManager.Instance.listBuddyRanking.Clear();
			int listcount = root["List"].Count;


			if( listcount > 0 )
			{
				for(int i=0; i < listcount; i++)
				{
					JSONNode _root = root["List"][i];

					if (_root != null)
					{
						MS_BuddyInfo info = new MS_BuddyInfo();
						// int.Parse, byte.Parse and long.Parse throw on a missing or non-numeric
						// field, which stops the loop and skips the panel build.
						info.nUserNo			= int.Parse (_root["BUDDY_USN"].Value);
						info.bUserLevel			= byte.Parse (_root["BUDDY_LEVEL"].Value);
						info.osNickName			= _root["BUDDY_ALIAS"].Value;
						info.sAvatarURL			= _root["AVATAR_URL"].Value;
						
						info.sGiftSendTime		= _root["GIFT_SEND_DIFF_TIME"].Value;

						info.nLastAccesTime		= int.Parse (_root["LAST_ACCESS_DIFF_TIME"].Value);
						
						info.buddyfbid			= _root ["BUDDY_FB_ID"].Value;
						info.lAccount			= long.Parse ( _root ["BUDDY_ACCOUNT"].Value );
						
						info.bAppUser			= true;
						
						info.invite_stats = _root ["INVITE_STATS"].Value;
						
						// Receiving Push Allowed value exists in MG_MemberInviteList
						if(_root["FRIENDS"] != null)
						{
							info.iReceivingPushAllowed = _root["FRIENDS"].AsInt;
						}
						else
						{
							info.iReceivingPushAllowed = 1;
						}
						
						Debug.Log("Jason Buddy Last Access Diff Time Check : "+info.nLastAccesTime);
						Debug.Log("################# fbid!!! " + _root ["BUDDY_FB_ID"].Value);

						LobbyManager.Instance.listBuddyRanking.Add(info);
					}
				}

				// Started by name, so the string must match the coroutine method name exactly.
				StartCoroutine("GCMUserFriend");
			}
		}
	}

	/// <summary>
	/// GCM 친구 목록 data 가져 오기(MGAS).(회원모집 List)
	/// </summary>
	/// <returns>The user friend.</returns>
	private IEnumerator GCMUserFriend()
	{
		// Waits one frame end before building rows, so the panel binds after the current frame's
		// UI work.
		yield return new WaitForEndOfFrame();

		// MG_MemberInviteList로 부터 DB테이블 가져오기 완료
		List<MS_BuddyInfo> info = new List<MS_BuddyInfo>();

		// DB테이블에서 Facebook ID가 있는 사용자만 가져오기 (Guest에서는 제외시킴)
		foreach(MS_BuddyInfo _info in LobbyManager.Instance.listBuddyRanking)
		{
			if(_info.bAppUser)
			{
				info.Add(_info);
			}
		}
		// FB & GCM 회원모집 팝업 UIDraggable Panel 선언
		UIDraggablePanel2 _uiDraggablePanel2 = goGCMFBDualFriendsPanel.GetComponent<UIDraggablePanel2>();

		int tInviteBonusTotal = 0;
		// FB & GCM 회원모집 팝업 초기 Draggable 리스트 초기화 및 초대보상금 출력
		if(_uiDraggablePanel2)
		{
			// DB테이블에서 Facebook ID가 있는 사용자 리스트 초기화
			int j = (int)System.Math.Ceiling((float)(info.Count*0.5f));
			_uiDraggablePanel2.Init(j, (UIListItem item, int index)=>
			                               {
					if(index < j)
					{
						item.Target.SetActive(true);

						int i1 = index * 2;
						if(i1 < info.Count-1)
						{
							// FB & GCM 회원모집 리스트 초대보상 차감금액 설정
							if (info[i1].invite_stats != "0"){tInviteBonusTotal++;}
							if (info[i1+1].invite_stats != "0"){tInviteBonusTotal++;}
							item.Target.GetComponent<FriendDoubleItem>().setGCMBuddyInfos(info[i1],info[i1+1]);
						}
						else
						{
							// FB & GCM 회원모집 리스트 초대보상 차감금액 설정
							if (info[i1].invite_stats != "0"){tInviteBonusTotal++;}
							item.Target.GetComponent<FriendDoubleItem>().setGCMBuddyInfos(info[i1],null);
						}
					}
					else
					{
						item.Target.SetActive(false);
					}
				});
		}
		
		// FB & GCM 회원모집 리스트 초대보상 차감금액 전송
		_uiDraggablePanel2.transform.BroadcastMessage( "setInviteBonusTotal", tInviteBonusTotal );
	}

	/// <summary>
	/// Fetches registered friends for the send-gift view; CBApiBuddyList2 then starts FriendGet.
	/// </summary>
	void InitUserFriend()
	{
		AndroidManager.Instance.mgasclient.Enq( MGASElement.Create().
		                                       SetController("/Friends").
		                                       SetParam(new MGASSetParam
		         ((MGASElement el) =>
		{
				if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken)) 
					return false;
				el.AddURiParam(GlobalData.g_iUSN)
					.AddURiParam(GlobalData.g_strLoginToken);
				return true;
		})).
		                                       SetCallback(CBApiBuddyList2) );
	}
	
	void CBApiBuddyList2(RESULT result, string text )
	{
		// The result code is not consulted; the outcome depends only on whether the text parses
		// and how many List entries it has.
		JSONNode root = JSONNode.Parse(text);

		if (root == null)
		{
			if(giftFriendLoadingIndicator != null)
			{
				giftFriendLoadingIndicator.Text = StringPack.STRING_NO_REGISTERED_FRIEND;
			}

			return ;
		}

		// Clears and refills the shared listBuddyRanking with the same field mapping as
		// ApiBuddyListCallback, including its parse exceptions and the FRIENDS default of 1.
		LobbyManager.Instance.listBuddyRanking.Clear();
		
		int iListCnt = root[ "List" ].Count;
		if( iListCnt > 0 )
		{
			for(int i=0; i < iListCnt; i++)
			{
				
				JSONNode _root = root["List"][i];

				if (_root != null)
				{
					MS_BuddyInfo info = new MS_BuddyInfo();
					info.nUserNo			= int.Parse (_root[ "BUDDY_USN" ].Value);
					info.bUserLevel			= byte.Parse (_root[ "BUDDY_LEVEL" ].Value);
					info.osNickName			= _root[ "BUDDY_ALIAS" ].Value;
					info.sAvatarURL			= _root[ "AVATAR_URL" ].Value;
					
					info.sGiftSendTime		= _root[ "GIFT_SEND_DIFF_TIME" ].Value;
					
					info.nLastAccesTime		= int.Parse (_root[ "LAST_ACCESS_DIFF_TIME" ].Value);
					
					info.buddyfbid			= _root ["BUDDY_FB_ID"].Value;

					info.lAccount			= long.Parse ( _root ["BUDDY_ACCOUNT"].Value );
					
					info.bAppUser			= true;
					
					info.invite_stats = _root ["INVITE_STATS"].Value;
					// Receiving Push Allowed value exists in MG_MemberInviteList
					if(_root["FRIENDS"] != null)
					{
						info.iReceivingPushAllowed = _root["FRIENDS"].AsInt;
					}
					else
					{
						info.iReceivingPushAllowed = 1;
					}
					
					Debug.Log("Jason Buddy Last Access Diff Time Check : "+info.nLastAccesTime);
					Debug.Log("################# fbid!!! " + _root ["BUDDY_FB_ID"].Value);

					LobbyManager.Instance.listBuddyRanking.Add(info);
				}
			}
			StartCoroutine("FriendGet");
		}
		else
		{
			// 등록 친구 없음.
			if(giftFriendLoadingIndicator != null)
			{
				giftFriendLoadingIndicator.Text = StringPack.STRING_NO_REGISTERED_FRIEND;
			}
		}
	}
	

	/// <summary>
	/// 선물관련 팝업 친구 목록 출력.
	/// </summary>
	private void GetGiftFriends()
	{
		// The indicator is created once and then reused, with its text cleared for the new load.
		if(giftFriendLoadingIndicator == null)
		{
			giftFriendLoadingIndicator = LoadingIndicator.Create(transform.Find("GiftObj/sendGift"), false, new Vector3(0.0f, 20.0f, 0.0f));
		}
		else
		{
			giftFriendLoadingIndicator.Text = string.Empty;
		}

		// A non-empty listBuddyRanking, filled by either buddy callback, is reused without a
		// request. Otherwise non-guests fetch from the server and guests get the
		// no-registered-friend text.
		if(LobbyManager.Instance.listBuddyRanking.Count > 0) 
				StartCoroutine("FriendGet");
		else
		{
			if(LobbyManager.Instance.bGuest == false) // Guest가 아닐때만
			{	
				InitUserFriend();
			}
			else if(giftFriendLoadingIndicator != null)
			{
				giftFriendLoadingIndicator.Text = StringPack.STRING_NO_REGISTERED_FRIEND;
			}
			
			return;
		}
		

		Debug.Log("Jason Gift Send Friend Test : "+LobbyManager.Instance.listBuddyRanking.Count);
	}

	/// <summary>
	/// 선물보내기 친구 목록 출력.
	/// </summary>
	/// <returns>The get.</returns>
	private IEnumerator FriendGet()
	{
		// Binds the send-gift panel with the same two-per-row pairing as GCMUserFriend, using
		// bAppUser entries only, then removes the loading indicator.
		yield return new WaitForEndOfFrame();

		List<MS_BuddyInfo> info = new List<MS_BuddyInfo>();
		
		foreach(MS_BuddyInfo _info in LobbyManager.Instance.listBuddyRanking)
		{
			if(_info.bAppUser)
			{
				info.Add(_info);
			}
		}
		
		// Example: 4 friends give 2 rows, and row 1 has i1 = 2 < 3, so it shows info[2] and
		// info[3].
		int j = (int)System.Math.Ceiling((float)(info.Count*0.5f));
		
		listPannels[2].GetComponent<UIDraggablePanel2>().Init(j, (UIListItem item, int index)=>
		                                                           {
			Debug.Log("______________SetInvite Index:"+index);
			if(index < j)
			{
				item.Target.SetActive(true);
				
				int i1 = index * 2;
				if(i1 < info.Count-1)
				{
					item.Target.GetComponent<FriendDoubleItem>().setBuddyInfos(info[i1],info[i1+1]);
				}
				else
				{
					item.Target.GetComponent<FriendDoubleItem>().setBuddyInfos(info[i1],null);
				}
			}
			else
			{
				item.Target.SetActive(false);
			}
		});

		if(giftFriendLoadingIndicator != null)
		{
			Destroy(giftFriendLoadingIndicator.gameObject);
			giftFriendLoadingIndicator = null;
		}
	}


	/// <summary>
	/// 친구초대 팝업 친구 목록 출력
	/// </summary>
	public void GetUserFriends()
	{
		// An existing indicator with empty text means a Facebook request is still pending, so this
		// returns. Failure paths write a message into Text, which lets a later call clear it and
		// retry.
		if(userFriendLoadingIndicator != null)
		{
			if(userFriendLoadingIndicator.Text == string.Empty)
			{
				return;
			}
			else
			{
				userFriendLoadingIndicator.Text = string.Empty;
			}
		}
		else
		{
			userFriendLoadingIndicator = LoadingIndicator.Create(transform.Find("InviteObj/BG"), false, Vector3.zero);
		}
		// Graph call to invitable_friends requesting installed, name, picture and id;
		// CallbackFriendFql handles the response.
		FB.API("invitable_friends?fields=installed,name,picture,id",HttpMethod.GET, CallbackFriendFql);
	}

	/// <summary>
	/// Public entry that takes a raw friends JSON string through the same parsing as the Graph
	/// response.
	/// </summary>
	public void buddyListResult(string p_data)
	{
		fbFriendPro(p_data);
	}

	/// <summary>
	/// Rebuilds listFBFriends from the data array, then asks MGAS for the invite count.
	/// ApiBuddyInviteCallback sets the counter and builds the invite list.
	/// </summary>
	private void fbFriendPro(string p_data)
	{
		JSONNode json = JSONNode.Parse(p_data);

		if (json != null)
		{
			Debug.Log("Friends Count : "+json["data"].Count);
			
			LobbyManager.Instance.listFBFriends.Clear();

			for(int i=0; i < json["data"].Count; ++i)
			{
				var data = json["data"][i];

				Debug.Log("Jason Facebook Game Invite => is_app_user : "+data["id"].Value + ", Name : "+ data[ "name" ].Value);

				BuddyRank info = new BuddyRank();
				info.sFacebookId 	= data [ "id" ].Value;
				info.sNick 			= data [ "name" ].Value;
				// The avatar URL comes from the nested picture.data.url field of each entry.
				info.sAvatarUrl 	= data [ "picture" ][ "data" ][ "url" ].Value;
				// Each entry keeps a reference to this popup's GameObject.
				info.goPopupInvite 	= gameObject;

				Debug.Log("Jason Casino Invite List Test : "+info.sNick + ", FaceBook No : "+info.lFacebookNo);

				LobbyManager.Instance.listFBFriends.Add(info);
			}

			// These body parameters are added directly, not through a SetParam lambda, so their
			// values are read when this line runs.
			AndroidManager.Instance.mgasclient.Enq( MGASElement.Create().
			                                       SetController("/BuddyInvite" ).		                                       
			                                       AddBodyParam("usn", GlobalData.g_iUSN)
			                                       .AddBodyParam("login_token", GlobalData.g_strLoginToken)
			                                       .AddBodyParam("buddy_fb_id", GlobalData.g_fbid)
			                                       .SetCallback(ApiBuddyInviteCallback));
		}
		else
		{
			// If the text does not parse, the counter is shown as 0 and the indicator switches to
			// the no-Facebook-friend text.
			SuccessInvite(0);

			// FB 초대의 경우 Callback 이 제대로 안오는 경우가 있음, 초대하기 30건 보상 소진시킬시에 Popup에서의 Loading Indicator가 유지됨
			if(userFriendLoadingIndicator != null)
			{
				userFriendLoadingIndicator.Text = StringPack.STRING_NO_FACEBOOK_FRIEND;
			}
		}
	}

	/// <summary>
	/// 초대 보상금 호출  API Callback
	/// </summary>
	/// <param name="result">Result.</param>
	/// <param name="text">Text.</param>
	void ApiBuddyInviteCallback(RESULT result, string text )
	{
		// With a success result the list is rebuilt even when PROC_STAT is not "00"; the counter
		// then shows 0. With any other result, only the no-friend message is shown.
		if(result == RESULT.SUCCESS)
		{
			
			JSONNode root = JSON.Parse(text);
			
			if (root != null)
			{	
				string sz_proc_stat = string.Empty;
				var node_proc_stat = root["PROC_STAT"];
				if (node_proc_stat != null) sz_proc_stat = node_proc_stat.Value;
				
				Debug.Log( "결과 에러코드 => "+sz_proc_stat );
				
				if ( "00".Equals(sz_proc_stat) ) //정상
				{
					// int.Parse throws if INVITE_CNT is missing or not numeric, which skips
					// SetInviteList.
					int inviteCount = int.Parse(root["INVITE_CNT"].Value);
					
					SuccessInvite(inviteCount);
				}
				else
				{
					SuccessInvite(0);
				}
			}
			else
			{
				SuccessInvite(0);
			}
			
			SetInviteList();
		}
		else
		{
			didFailedApiInviteCount();
		}
	}
	
	/// <summary>
	/// 초대금 호출 API 실패 처리
	/// </summary>
	void didFailedApiInviteCount()
	{
		if(userFriendLoadingIndicator != null)
		{
			userFriendLoadingIndicator.Text = StringPack.STRING_NO_FACEBOOK_FRIEND;
		}
	}
	
	/// <summary>
	/// FB 친구 목록 호출 Callback
	/// </summary>
	/// <param name="result">Result.</param>
	void CallbackFriendFql( IGraphResult result )
	{
		// A Graph error shows a count of 0 and the no-Facebook-friend text; otherwise the raw JSON
		// goes to fbFriendPro.
		if (result.Error != null)
		{
			Debug.Log("Error Response:\n" + result.Error);
			SuccessInvite(0);

			if(userFriendLoadingIndicator != null)
			{
				userFriendLoadingIndicator.Text = StringPack.STRING_NO_FACEBOOK_FRIEND;
			}
		}
		else
		{
			Debug.Log(result.RawResult);
			Debug.Log("-------------------------------------------------------------------------------------------------------------------");
			fbFriendPro(result.RawResult);
		}
	}

	/// <summary>
	/// fb모집 리스트 갱신 callback
	/// </summary>
	void SetInviteList()
	{
		// Needs both goFBDualFriendsPanel and its UIDraggablePanel2, or nothing is rebuilt.
		if(goFBDualFriendsPanel)
		{
			UIDraggablePanel2 uiDPanel = goFBDualFriendsPanel.GetComponent<UIDraggablePanel2>();
			
			if(uiDPanel)
			{
				// Two friends per row: 7 friends give 4 rows, and row 3 has i1 = 6; since 6 < 6 is
				// false, it shows friend 6 alone.
				int j = (int)System.Math.Ceiling((float)(LobbyManager.Instance.listFBFriends.Count*0.5f));
				

				// With at least one row the indicator is destroyed; with none it stays and shows
				// the no-Facebook-friend text.
				if(j > 0)
				{
					if(userFriendLoadingIndicator != null)
					{
						Destroy(userFriendLoadingIndicator.gameObject);
						userFriendLoadingIndicator = null;
					}
				}
				else
				{
					if(userFriendLoadingIndicator != null)
					{
						userFriendLoadingIndicator.Text = StringPack.STRING_NO_FACEBOOK_FRIEND;
					}
				}

				uiDPanel.Init(j, (UIListItem item, int index)=>
				              {
						if(index < j)
						{
							item.Target.SetActive(true);

							int i1 = index * 2;
							// The row callback reads LobbyManager.Instance.listFBFriends when it
							// runs, so rows bound later reflect the list's contents at that time.
							if(i1 < LobbyManager.Instance.listFBFriends.Count-1)
							{
								item.Target.GetComponent<FriendDoubleItem>().setItems(LobbyManager.Instance.listFBFriends[i1],LobbyManager.Instance.listFBFriends[i1+1]);
							}
							else
							{
								item.Target.GetComponent<FriendDoubleItem>().setItems(LobbyManager.Instance.listFBFriends[i1],null);
							}
						}
						else
						{
							item.Target.SetActive(false);
						}
					});
			}
		}
	}

	/// <summary>
	/// 지급된 초대 보상 금액 설정.
	/// </summary>
	/// <param name="iCount">보상 금액.</param>
	public void SuccessInvite(int iCount)
	{
		Debug.Log("SuccessInvite called " + iCount);

		// Shows iCount against a fixed 40; the bracketed codes are NGUI color markup around "/
		// 40". Example: 12 shows as "12", then "/ 40" in the tagged color.
		labelInviteCnt.text = string.Format("{0}[602807] / 40[-]", iCount);
	}
}
