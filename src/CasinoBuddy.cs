using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using Facebook.Unity;
using static MGASClient;
using SimpleJSON;

public class CasinoBuddy : cUIScrollListBase
{
	private enum eSendType
	{
		NONE = 0,
		RECEIVEGIFT,
		SENDGIFT,
		SENDGIFTALL,
		SENDINVITE,
		INVITECOUNT,
	}

	public UIButton[] _button;
	public UITexture _profile;
	public string url;

	public UILabel labelReceiveNick;
	public UILabel labelItem;
	public UILabel labelDay;

	public string sGiftSeq;

	private Transform myTrans;
	private eSendType popupType;

	public GameObject goGift;
	public GameObject goGiftAni;

	public UILabel labelNick;
	public UILabel labelChip;
	public GameObject[] goLable;

	private bool isSettingProfile = false;

	//gift
	public UISprite spriteActive;
	public UILabel labelActive;

	//Invitebonus
	private GameObject goInvitePopup;

	public N_SysFontText sysFontNick;
	public N_SysFontText sysFontItem;
	public N_SysFontText sysFontDay;

	public UIButton itemButton;

	private long updateMoney;
	private long earnMoney;

	private int inviteBonusTotal;

	private MS_BuddyInfo _info;
	private UIButton tCurrentBt;
	private string[] sUid = new string[1];

	void Awake()
	{
		myTrans = transform;
	}

	public void HighScore()
	{
		labelNick.text = string.Empty;
		labelChip.text = "0";
	}

	//gift 클릭시 Api 콜백
	private void ApiSendGiftCallback(MGASClient.RESULT result, string text)
	{
		if( result == RESULT.SUCCESS )
		{
			var source = JSON.Parse( text );

			if( source != null )
			{
				string procStat = source[ "PROC_STAT" ].Value;

				if( "00".Equals( procStat ) )
				{
					// 선물 보내기 소켓
					LMBT_NOTICE_NEWTHING packet = new LMBT_NOTICE_NEWTHING();
					packet.HWord = FPPacket_LSMC.HPD_NOTICE;
					packet.LWord = FPPacket_LSMC.LMBT_NOTICE_NEWTHING_TAG;
					packet.bNoticeCode = (int)LMBT_NOTICE_NEWTHING.Code.EN_GIFT;
					packet.nUserNo = int.Parse(source["RECEIVER_USN"].Value);
					Debug.Log("CasinoBuddy::CBApiSendGift UserNo:" + packet.nUserNo);
					NetworkManager.SendPacketToLobby( packet );


					QuestManager.Instance.CheckCompleteQuest(MissionDetailCode.BUDDY_GIFT, 1);
					QuestManager.Instance.CheckCompleteQuest(MissionDetailCode.BUDDY_GIFT_RECIEVE, 1);
					QuestManager.Instance.CheckCompleteQuest(MissionDetailCode.BUDDY_GIFT_ALL, 1);

					PopupManager.Instance.showToastMsg(StringPack.STRING_GIFT_SEND_SUCCESS, 1f, 1000);

					// 캐지노로비 버디리스트 보낸 시간 체크
					if( myTrans.tag != "Buddy" )
					{
						foreach( MS_BuddyInfo buddy in LobbyManager.Instance.listBuddyRanking )
						{
							if( buddy.nUserNo == int.Parse( _button[0].name ) )
							{
								buddy.sGiftSendTime = "1";
								SceneManager.Instance.goOpenScene.GetComponent<CasinoLobby>().refreshBuddyList();
								break;
							}
						}
					}
					else // 버디 보상으로 넘어온 친구 텍스트 처리
					{
						foreach( MS_BuddyInfo buddy in LobbyManager.Instance.listBuddyRanking )
						{
							if( buddy.nUserNo == int.Parse( goGift.name ) )
							{
								buddy.sGiftSendTime = "1";
								goGift.SetActive( false );
								break;
							}
						}
					}
				}
				else if( "21".Equals( procStat ) )
				{
					PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_GIFT_FAIL21, null, false );
				}
				else if( "22".Equals( procStat ) )
				{
					PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_GIFT_FAIL22, null, false );
				}
				else if( "23".Equals( procStat ) )
				{
					PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_GIFT_FAIL23, null, false );
				}
				else if( "24".Equals( procStat ) )
				{
					PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_GIFT_FAIL24, null, false );
				}
				else
					PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_GIFT_FAIL, null, false );
			}
			else
				PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_GIFT_FAIL, null, false);
		}
		else
			PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_GIFT_FAIL, null, false);
	}

	//gift 받기 클릭시 Api 콜백
	private void ApiGiftReceiveCallback(MGASClient.RESULT result, string text)
	{
		if (result == RESULT.SUCCESS)
		{
			var source = JSON.Parse(text);
			if (source != null)
			{
				string procStat = source["PROC_STAT"].Value;
				if ("00".Equals(procStat))
				{
					updateMoney = source["ACCOUNT_REAL"].AsLong;

					earnMoney = updateMoney - GlobalData.userTotalAccount;
					List<Gift> gifts = myTrans.parent.parent.parent.parent.GetComponent<CasinoInvite>().giftList;
					foreach(Gift gift in gifts)
					{
						if(itemButton.name == gift.sGiftSeq)
						{
							gifts.Remove(gift);
							Debug.Log("______________gift Count : " + gifts.Count);
							break;
						}
					}
					myTrans.parent.GetComponent<UIDraggablePanel2>().RemoveItem(ListItem);
					N_GData.instance.reviewConditionBonusMoney += source["ACCOUNT_REAL"].AsLong - GlobalData.userTotalAccount;

					onReceiveSuccess();

				}
				else
				{
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_GIFT_FAIL, null, false);
				}
			}
			else
			{
				PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_GIFT_FAIL, null, false);
			}
		}
		else
		{
			PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_GIFT_FAIL, null, false);
		}
	}

	// gift 받기 팝업 확인 클릭 이벤트
	private void onReceiveSuccess()
	{
		CPopupManager.Instance.showEarnMoneyCoinEff(0, earnMoney, 0);
	}

	// invite API 돌리고 나서 콜백
	private void ApiBuddyInviteCallback(MGASClient.RESULT result, string text)
	{

		if (result == RESULT.SUCCESS)
		{
			JSONNode jsonData = JSONNode.Parse(text);

			if (jsonData != null)
			{
				string procStat = string.Empty;
				string procMsg = string.Empty;


				JSONNode data = jsonData["PROC_STAT"];
				if (data != null)
				{
					procStat = data.Value;
				}

				data = jsonData["PROC_MSG"];
				if (data != null)
				{
					procMsg = data.Value;
				}

				Debug.Log("결과 에러코드 => " + procStat);

				if (procStat.Equals("00"))
				{
					_button[0].isEnabled = false;

					int inviteTotal = int.Parse(jsonData["INVITE_CNT"].Value);

					Debug.Log("초대한 유저수 : " + inviteTotal);

					if (goInvitePopup)
					{
						Debug.Log("SuccessInvite call Child " + inviteTotal);
						goInvitePopup.SendMessage("SuccessInvite", inviteTotal);
					}

					if (procMsg.Equals("ALREADY INVITE USER"))
					{
						PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_ALREADY_INVITE, null, false);
					}
					else
					{
						PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_INVITE, null, false);

						QuestManager.Instance.CheckCompleteQuest(MissionDetailCode.CASINOLOBY_INVITEPOPUP_SEND, 1);
						QuestManager.Instance.CheckCompleteQuest(MissionDetailCode.CASINOLOBY_INVITE_BUDDIES, 1);
						QuestManager.Instance.CheckCompleteQuest(MissionDetailCode.CASINOLOBY_INVITE_ALL, 1);


					}
				}
				else
				{
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_GIFT_FAIL, null, false);
				}
			}
		}
		else
		{
			FailedCBApiInviteCount();
		}
	}

	// 초대 api 실패 했을 경우 콜백
	private void FailedCBApiInviteCount()
	{
		PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_GIFT_FAIL, null, false);
	}

	// buddy 리스트에 버디 fb 닉네임으로 API 날려서 썸네일 가져옴
	private void CBApiBuddyProfile(Texture2D tex)
	{
		_profile.mainTexture = tex;
	}

	public void ReceiveApi(JSONNode node)
	{
		switch (popupType)
		{
			case eSendType.SENDGIFT:
				if (node[0][0][0].Value == "00")
				{
					QuestManager.Instance.CheckCompleteQuest(MissionDetailCode.BUDDY_GIFT, 1);
					QuestManager.Instance.CheckCompleteQuest(MissionDetailCode.BUDDY_GIFT_RECIEVE, 1);
					QuestManager.Instance.CheckCompleteQuest(MissionDetailCode.BUDDY_GIFT_ALL, 1);

					PopupManager.Instance.showToastMsg(StringPack.STRING_GIFT_SEND_SUCCESS, 1f, 1000);

					// 캐지노로비 버디리스트 보낸 시간 체크
					if (myTrans.tag != "Buddy")
					{
						foreach (MS_BuddyInfo buddy in LobbyManager.Instance.listBuddyRanking)
						{
							if (buddy.nUserNo == int.Parse(_button[0].name))
							{
								buddy.sGiftSendTime = "1";
								SceneManager.Instance.goOpenScene.GetComponent<CasinoLobby>().refreshBuddyList();
								break;
							}
						}
					}
					else // 버디 보상으로 넘어온 친구 텍스트 처리
					{
						goGift.SetActive(false);
					}
				}
				else
				{
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_GIFT_FAIL, null, false);
				}
				break;
			case eSendType.SENDGIFTALL:
				if (node[0][0][0].Value == "00")
				{
					PopupManager.Instance.showToastMsg(StringPack.STRING_GIFT_SEND_SUCCESS, 1f, 1000);
				}
				else
				{
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_GIFT_FAIL, null, false);
				}
				break;
			case eSendType.RECEIVEGIFT:
				if (node[0][0][0].Value == "00")
				{
					updateMoney = node[0][0]["account_real"].AsLong;
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_GIFT_RECEIVE_SUCCESS, onReceiveSuccess, false);

					List<Gift> gifts = myTrans.parent.parent.parent.parent.GetComponent<CasinoInvite>().giftList;
					foreach (Gift gift in gifts)
					{
						if (gift.sGiftSeq == _button[1].name)
						{
							myTrans.parent.GetComponent<UIDraggablePanel2>().RemoveItem(ListItem);
							gifts.Remove(gift);
							break;
						}
					}
				}
				else
				{
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_GIFT_FAIL, null, false);
				}
				break;
			case eSendType.SENDINVITE:
				if (node[0][0][0].Value == "00")
				{
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_INVITE, null, false);
					Destroy(myTrans.gameObject);
				}
				else
				{
					PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_GIFT_FAIL, null, false);
				}
				break;
			case eSendType.INVITECOUNT:
				break;
		}
	}

	private void SetBuddy(MS_BuddyInfo buddy)
	{
		if (_profile)
			_profile.mainTexture = AssignManager.Instance.textureLoad;

		if (myTrans)
			myTrans.transform.localScale = new Vector3(1.15f, 1.15f, 1.15f);

		labelNick.text = buddy.osNickName; // 닉
		labelChip.text = GameManager.Instance.ToStringMoney(buddy.lAccount, GameManager.eMoneyPrintType.MONEY_TYPE_TABLE);

		sUid[0] = buddy.buddyfbid; // 헤더를 날려줄 fb 아이디
		Debug.Log("buddy.buddyfbid  " + buddy.buddyfbid);

		if (spriteActive)
			spriteActive.gameObject.SetActive(true);

		Debug.Log("Robin Buddy List Bug Test Name : " + buddy.osNickName + ", Last AccessTime : " + buddy.nLastAccesTime);

		if (buddy.nLastAccesTime < 48)
		{
			if (spriteActive)
				spriteActive.spriteName = "gamelist_highScore_userbox_heart";
		}
		else
		{
			if (spriteActive)
				spriteActive.spriteName = "gamelist_highScore_userbox_heart_dis";
		}

		if (goGift)
		{
			if (buddy.sGiftSendTime != "null" && int.Parse(buddy.sGiftSendTime) > 24)
			{
				goGift.name = buddy.nUserNo.ToString();
				goGift.SetActive(true);
			}
			else if (buddy.sGiftSendTime == "null")
			{
				goGift.name = buddy.nUserNo.ToString();
				goGift.SetActive(true);
			}
			else
				goGift.SetActive(false);
		}


		StartCoroutine
			(
				(AndroidManager.Instance.mgasclient.LoadTexture(buddy.sAvatarURL, string.Empty, delegate(RESULT result, string aText, Texture2D aTexture)
				{
					_profile.mainTexture = aTexture;
					return;
				}))
				);
		if (myTrans)
		{
			UIButton uiBt = myTrans.GetComponent<UIButton>();
			if (uiBt)
			{
				uiBt.enabled = false;
			}
		}
	}

	public void SetFacebookInvite(MS_BuddyInfo info)
	{
		if (_profile)
			_profile.mainTexture = AssignManager.Instance.textureLoad;

		if (myTrans)
			myTrans.transform.localScale = new Vector3(1.15f, 1.15f, 1.15f);

		labelNick.text = info.osNickName; // 닉
		labelChip.text = StringPack.STRING_CASINOBUDDY_INVITE;

		if (ClientInfo.Instance._nLangType == (int)LANG_TYPE.KOR)
		{
			labelChip.spacingX = 0;
		}
		else
		{
			labelChip.spacingX = 6;
		}

		if (spriteActive)
			spriteActive.gameObject.SetActive(false);

		if (goGift)
			goGift.SetActive(false);

		// 상대방 이미지 갖고옴
		if (_profile)
			_profile.mainTexture = null;

		StartCoroutine
			(
				(AndroidManager.Instance.mgasclient.LoadTexture(info.sAvatarURL, string.Empty, delegate(RESULT result, string aText, Texture2D aTexture)
				{
					_profile.mainTexture = aTexture;
					return;
				}))
				);
		if((bool)myTrans)
		{
			UIButton uiBt = myTrans.GetComponent<UIButton>();
			if ((bool)uiBt)
			{
				uiBt.enabled = true;
				EventDelegate.Add(uiBt.onClick, OnInvite);
			}
		}
	}

	// 캐지노로비 친구초대 팝업 오픈
	public void OnInvite()
	{
		LobbyManager.Instance.PopUpType = 0;
		CPopupManager.Instance.ShowGameInvitation();
	}


	// 받은 invite 횟수 세팅
	public void setInviteBonusTotal(int p_inviteTotal)
	{
		if (_info != null)
		{
			if (_info.invite_stats == "0" && p_inviteTotal < CasinoInvite.inviteBonusMaxCnt)
			{
				_button[0].gameObject.SetActive(false);
				_button[1].gameObject.SetActive(true);
			}
			else
			{
				_button[0].gameObject.SetActive(false);
				_button[1].gameObject.SetActive(true);
			}
		}
		else
		{
			_button[0].gameObject.SetActive(true);
			_button[1].gameObject.SetActive(false);
		}

	}

	public void SetItemGCMUserFriend(MS_BuddyInfo info)
	{
		_info = info;

		sysFontNick.Text = N_Utils.getSumString(info.osNickName, 14);
		itemButton.name = info.nUserNo.ToString();

		_button[1].name = info.nUserNo.ToString();

		Debug.Log("Robin Gift Test : ~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~ : " + info.osNickName + " " + info.sGiftSendTime);

		if (_info.iReceivingPushAllowed == 0)
		{
			itemButton.isEnabled = false;
			_button[1].isEnabled = false;
			_button[0].isEnabled = false;
		}
		else
		{
			if (info.invite_stats != "0")
			{
				_button[1].isEnabled = false;
				_button[0].isEnabled = false;
			}
			else
			{
				_button[0].isEnabled = false;
				_button[1].isEnabled = true;
			}
		}

		if (_button[1].isEnabled == true) // 초대를 할수있을때만
		{
			EventDelegate.Add(itemButton.onClick, SendGCMInvite);
			EventDelegate.Add(_button[1].onClick, SendGCMInvite);

			
		}

		if (isSettingProfile)
			StopCoroutine("SetProfile");

		_profile.mainTexture = null;

		isSettingProfile = true;
		StartCoroutine("SetProfile", info.sAvatarURL);
		isSettingProfile = false;
	}

	public void SetGift(MS_BuddyInfo info)
	{
		sysFontNick.Text = N_Utils.getSumString(info.osNickName, 14);
		itemButton.name = info.nUserNo.ToString();

		_button[1].gameObject.SetActive(false);

		sUid[0] = info.buddyfbid.ToString();

		Debug.Log("Robin Gift Test : ~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~ : " + info.sGiftSendTime + ", 18181818181818181818 : " + info.buddyfbid + "  " + info.u64FacebookNo);

		if (info.sGiftSendTime != "null" && int.Parse(info.sGiftSendTime) > 24)
		{
			itemButton.isEnabled = true;
		}
		else if (info.sGiftSendTime == "null")
		{
			itemButton.isEnabled = true;
		}
		else
		{
			itemButton.isEnabled = false;
		}

		EventDelegate.Add(itemButton.onClick, SendGift);

		if (isSettingProfile)
			StopCoroutine("SetProfile");

		_profile.mainTexture = null;

		isSettingProfile = true;
		StartCoroutine("SetProfile", info.sAvatarURL);
		isSettingProfile = false;
	}

	public string RevertMoney(string value, int itemQty)
	{
		char[] seperator = { ' ' };
		string[] strArray = value.Split(seperator);
		Debug.Log(strArray[0]);
		long tempValue = GetOriginalMoney(strArray[0]) * itemQty;

		resultContent = string.Format("{0}{1}", GameManager.Instance.ToStringMoney(tempValue, GameManager.eMoneyPrintType.MONEY_TYPE_TABLE), " CHIP");

		return resultContent;
	}

	public long GetOriginalMoney(string strMoney)
	{
		char[] number = strMoney.ToCharArray();
		long tempMoney = 0;
		long scale = 1;
		bool afterPoint = false;
		string letter = "";

		for (int i = 0; i < number.Length; i++)
		{
			if ('0' <= number[i] && number[i] <= '9')
			{
				tempMoney = tempMoney * 10 + (number[i] - 48);
				if (afterPoint) scale *= 10;
			}
			else if (number[i] == '.')
			{
				afterPoint = true;
			}
			else
			{
				letter = number[i].ToString();
			}
		}

		switch (letter)
		{
		case "":
			resultLong = tempMoney;
			break;
		case "K":
			resultLong = tempMoney * 1000;
			break;
		case "M":
			resultLong = tempMoney * 1000000;
			break;
		case "B":
			resultLong = tempMoney * 1000000000;
			break;
		}

		return resultLong / scale;
	}

	public string resultContent;
	public long resultLong;
	public void SetReceive(Gift _gift)
	{
		_profile.mainTexture = AssignManager.Instance.textureLoad;

		sysFontNick.Text = _gift.sNick;

		if (_gift.iItemQty != 1)
		{
			sysFontItem.Text = RevertMoney(_gift.sGift, _gift.iItemQty);
		}
		else
			sysFontItem.Text = _gift.sGift;


		long tempInt = long.Parse(_gift.sDay);

		string tempMent = null;

		if (tempInt == 1)
		{
			tempMent = string.Format(StringPack.STRING_DAY_AGO, tempInt);
		}
		else if (tempInt == 0)
		{

			tempMent = StringPack.STRING_TODAY;
		}
		else
			tempMent = string.Format(StringPack.STRING_DAY_AGO, tempInt);

		sysFontDay.Text = tempMent;
		itemButton.name = _gift.sGiftSeq;

		StartCoroutine
			(
				(AndroidManager.Instance.mgasclient.LoadTexture(_gift.sAvatarUrl, string.Empty, delegate(RESULT result, string aText, Texture2D aTexture)
				{
					_profile.mainTexture = aTexture;
					return;
				}))
				);


		EventDelegate.Add(itemButton.onClick, ReceiveGift);
	}

	public void SetInvite(BuddyRank buddyRank)
	{
		_profile.mainTexture = AssignManager.Instance.textureLoad;

		sysFontNick.Text = N_Utils.getSumString(buddyRank.sNick,14);

		_button[1].gameObject.SetActive(false);

		itemButton.name = buddyRank.sNick;

		sUid[0] = buddyRank.sFacebookId;

		goInvitePopup = buddyRank.goPopupInvite;

		StartCoroutine
			(
				(AndroidManager.Instance.mgasclient.LoadTexture(buddyRank.sAvatarUrl, string.Empty, delegate(RESULT result, string aText, Texture2D aTexture)
				{
					_profile.mainTexture = aTexture;
					return;
				}))
				);

		EventDelegate.Add(itemButton.onClick, SendInvite);

		if (buddyRank.bGiftButton)
			itemButton.isEnabled = false;

	}

	void TempLogCallback(IAppRequestResult response)
	{
		Debug.Log("Facebook App Request Result : " + response.RawResult);

		if (response.Cancelled || !string.IsNullOrEmpty(response.Error))
			return;

		popupType = eSendType.SENDGIFT;

		// 선물버튼 누를때마다 선물 보내짐.
		tCurrentBt.isEnabled = false;

		AndroidManager.Instance.mgasclient.Enq
			(
				MGASClient.MGASElement.Create()
						.SetController("/SendGift")
						.SetParam(new MGASSetParam((MGASClient.MGASElement el) =>
							{
								if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
								{
									return false;
								}

								el.AddBodyParam("usn", GlobalData.g_iUSN)
									.AddBodyParam("login_token", GlobalData.g_strLoginToken)
									.AddBodyParam("receiver_usn", tCurrentBt.name);

								return true;
							}
						))
						.SetCallback(
							new MGASClient.MGASCallback(ApiSendGiftCallback)
							)
			);

		if (myTrans.tag == "Buddy")
		{
			GameObject go = NGUITools.AddChild(myTrans.gameObject, goGiftAni);
			go.transform.localPosition = goGift.transform.localPosition;

			go.transform.localScale = new Vector3(100, 100, 100);

			Destroy(go, 1f);
		}
	}

	void LogCallback(IAppRequestResult response)
	{
		Debug.Log("Facebook App Request Result : " + response.RawResult);

		if (response.Cancelled || !string.IsNullOrEmpty(response.Error))
			return;

		var source = JSON.Parse(response.RawResult);

		popupType = eSendType.INVITECOUNT;

		//app request 정보를 dbagent로 보냄
		AndroidManager.Instance.mgasclient.Enq
			(
				MGASClient.MGASElement.Create()
					.SetController("/BuddyInvite")
					.SetParam(new MGASSetParam((MGASClient.MGASElement el) =>
				{
					if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
					{
						return false;
					}

					el.AddBodyParam("usn", GlobalData.g_iUSN)
						.AddBodyParam("login_token", GlobalData.g_strLoginToken)
						.AddBodyParam("buddy_fb_id", source["to"].Value);

					return true;
				}
				))
				.SetCallback(
					new MGASClient.MGASCallback(ApiBuddyInviteCallback)
					)
			);
	}

	public void ReceiveGift()
	{
		popupType = eSendType.RECEIVEGIFT;
		AndroidManager.Instance.mgasclient.Enq
			(
				MGASClient.MGASElement.Create()
						.SetController("/GiftReceive")
						.SetParam(new MGASSetParam((MGASClient.MGASElement el) =>
						{
							if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
							{
								return false;
							}

							el.AddBodyParam("usn", GlobalData.g_iUSN)
								.AddBodyParam("login_token", GlobalData.g_strLoginToken)
								.AddBodyParam("gift_seq", UIButton.current.name);

							return true;
						}
						))
						.SetCallback(
							new MGASClient.MGASCallback(ApiGiftReceiveCallback)
							)
			);
	}

	/// <summary>
	/// 카지노로비 2PLUS 친구 초대 이벤트.
	/// </summary>
	public void SendGCMInvite()
	{

		Debug.Log("CasinoBuddy::SendGCMInvite ButtonName:" + UIButton.current.name);

		// 초대하면 버튼이 비활성화 시킨다.
		UIButton.current.isEnabled = false;

		//초대 버튼을 누를때마다 현재 시간을 피피에 기록해 둔다. 이걸로 닉 표시.
		PlayerPrefs.SetString(UIButton.current.name + "Invite", System.DateTime.Now.Ticks.ToString());


		// 초대할수있는 게임 상태
		GcmRoomState GRS = new GcmRoomState();
		GRS.game_type = LobbyManager.Instance.bGameType; //게임타입
		GRS.room_no = LobbyManager.Instance.iEnterRoomNo; //방번호
		GRS.send_time = DateTime.Now.ToString(); // 일단 서버 체크는 하지 않음 이름만 이렇게 함
		GRS.senderId = GlobalData.g_iUSN;

		var writerSettings = new JsonFx.Json.JsonWriterSettings();
		writerSettings.PrettyPrint = false;
		var sb = new System.Text.StringBuilder();
		var writer = new JsonFx.Json.JsonWriter(sb, writerSettings);

		writer.Write(GRS);

		Debug.Log("Robin Gcm Bug Test : " + sb.ToString());

		string szOs;
#if UNITY_IPHONE
		szOs = "IOS";
#else
		szOs = "ANDROID";
#endif
		AndroidManager.Instance.mgasclient.Enq
			(
				MGASClient.MGASElement.Create()
				.SetController( "/GcmSendInfo" )
				.SetParam( new MGASSetParam( (MGASClient.MGASElement el) =>
				{

					if( GlobalData.g_iUSN == 0 || string.IsNullOrEmpty( GlobalData.g_strLoginToken ) )
					{
						return false;
					}

					el.AddBodyParam( "msg_type", 2 )
					.AddBodyParam( "game_type", LobbyManager.Instance.bGameType )
					.AddBodyParam( "sender_usn", GlobalData.g_iUSN )
					.AddBodyParam( "sender_login_token", GlobalData.g_strLoginToken )
					.AddBodyParam( "receiver_usn", UIButton.current.name )
					.AddBodyParam( "phone_type", szOs )
					.AddBodyParam( "lang_type", ClientInfo.Instance._nLangType )
					.AddBodyParam( "gcm_opt", sb );
					return true;
				} ) )
				.SetCallback(
					new MGASClient.MGASCallback( ApiGcmSendInfo )
				)
			);
	}

	//GCM SendInfo 결과를 받는 함수
	void ApiGcmSendInfo( MGASClient.RESULT result, string text )
	{
		Debug.Log("CBApiInviteGCM 결과 : " + text);
		var source = result == RESULT.SUCCESS ? JSON.Parse( text ) : null;
		if( source == null || !"00".Equals( source[ "Result" ][ "PROC_STAT" ].Value ) )
		{
			PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_GIFT_FAIL, null, false );
			return;
		}
		PopupManager.Instance.CreatePopup_Ok( StringPack.STRING_INVITE, null, false );

		AndroidManager.Instance.mgasclient.Enq
		(
			MGASClient.MGASElement.Create()
			.SetController("/GameInviteRewardClient")
			.SetParam(new MGASSetParam((MGASClient.MGASElement el) =>
				{

					if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
					{
						return false;
					}

					el.AddBodyParam("usn", GlobalData.g_iUSN)
					.AddBodyParam("login_token", GlobalData.g_strLoginToken)
					.AddBodyParam("receiver_usn", itemButton.name);
					return true;
				}))
				.SetCallback(
					new MGASClient.MGASCallback(ApiGameInviteRewardCallback)
				)
		);
		N_GData.instance.gcmInvitedFriendCount++;

		int qCode = 0;
		switch (LobbyManager.Instance.bGameType)
		{
			case 1 : qCode = 34;break; // 포커
			case 51: qCode = 43;break; // 블랙잭
			case 11: qCode = 56;break; // 바카라
		}

		if (qCode > 0)
			QuestManager.Instance.CheckCompleteQuest(qCode, 1);
	}

	//GameInviteReward 결과를 받는 함수
	void ApiGameInviteRewardCallback(MGASClient.RESULT result, string text)
	{
		Debug.Log("inviteSenderRewardResult 결과 : " + text);
	}

	// Which Facebook app request appRequestResult answers: a gift or an invitation.
	private enum RequestType { GIFT, INVITE }
	int appRequestType = -1;
	public void appRequestResult( string p_data)
	{
		if (p_data != "true")
			return;

		if (appRequestType == (int)RequestType.GIFT)
		{
			popupType = eSendType.SENDGIFT;

			// 선물버튼 누를때마다 선물 보내짐.
			tCurrentBt.isEnabled = false;

			AndroidManager.Instance.mgasclient.Enq
				(
					MGASClient.MGASElement.Create()
						.SetController("/SendGift")
						.SetParam(new MGASSetParam((MGASClient.MGASElement el) =>
						{
							if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
							{
								return false;
							}

							el.AddBodyParam("usn", GlobalData.g_iUSN)
							  .AddBodyParam("login_token", GlobalData.g_strLoginToken)
							  .AddBodyParam("receiver_usn", tCurrentBt.name);

							return true;
						}
						))
						.SetCallback(
							new MGASClient.MGASCallback(ApiSendGiftCallback)
							)
				);

			if (myTrans.tag == "Buddy")
			{
				GameObject go = NGUITools.AddChild(myTrans.gameObject, goGiftAni);
				go.transform.localPosition = goGift.transform.localPosition;

				go.transform.localScale = new Vector3(100, 100, 100);

				Destroy(go, 1f);
			}
		}
		else if (appRequestType == (int)RequestType.INVITE)
		{
			popupType = eSendType.INVITECOUNT;

			//app request 정보를 dbagent로 보냄
			AndroidManager.Instance.mgasclient.Enq
				(
					MGASClient.MGASElement.Create()
						.SetController("/BuddyInvite")
						.SetParam(new MGASSetParam((MGASClient.MGASElement el) =>
						{
							if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
							{
								return false;
							}

							el.AddBodyParam("usn", GlobalData.g_iUSN)
							  .AddBodyParam("login_token", GlobalData.g_strLoginToken)
							  .AddBodyParam("buddy_fb_id", sUid[0]);

							return true;
						}
						))
						.SetCallback(
							new MGASClient.MGASCallback(ApiBuddyInviteCallback)
							)
				);
		}
	}
	
	public void SendGift()
	{
		appRequestType = (int)RequestType.GIFT;
		tCurrentBt = UIButton.current;


		FB.AppRequest(string.Format(StringPack.STRING_GIFT_SENDMESSAGE, GlobalData.g_UserNick), sUid, null, null, null, null, "Full House Casino", TempLogCallback);
	}

	// 메일 서버로 잘못된 패킷을 받으면 에러를 메일로 날림
	private IEnumerator SendURL(string url)
	{
		using (WWW www = new WWW(url))
		{
			yield return www;

			if (www.error != null)
			{
				Debug.Log("Robin Send URL Error : " + www.text);
				yield break;
			}
		}
	}

	// 광고주기능 현재 서버에는 보내지 않음 -> 완료
	public void SendInvite()
	{
		//현재 invite_stats 는 요청 보냈는지 0/1을 리턴한다. 버튼도 그에 맞춰 숨김 처리
		appRequestType = (int)RequestType.INVITE;
		FB.AppRequest("Come Play This Full House Casino Go~!", sUid, null, null, 10, string.Empty, "Full House Casino", LogCallback);
	}

	public static string Base64Encode(string src, System.Text.Encoding enc)
	{
		byte[] b = enc.GetBytes(src);
		return System.Convert.ToBase64String(b);
	}

	public static string Base64Decode(string src, System.Text.Encoding enc)
	{
		byte[] b = System.Convert.FromBase64String(src);
		return enc.GetString(b);
	}



	private IEnumerator SetInviteImage(string _uid)
	{
		_profile.mainTexture = AssignManager.Instance.textureLoad;

		// 없는 hashkey로 날리면 홈페이지로 리다일랙팅되고 data내의 text에 홈페이지가 들어날라가서 에러처리해야함.
		string url = string.Format("https://graph.facebook.com/{0}/picture?access_token={1}", _uid, AccessToken.CurrentAccessToken.TokenString);

		using (WWW www = new WWW(url))
		{
			yield return www;

			if (www.error != null)
			{
				if (www.error.Length > 0)
				{
					yield break;
				}
			}

			try
			{
				if (www.texture.width != 0 && www.texture.height != 0)
				{
					if (www.texture.width != www.texture.height)
					{
						if (www.texture.height > www.texture.width)
						{
							_profile.width = 90 * www.texture.width / www.texture.height;
						}
						else
						{
							_profile.height = (www.texture.height) * 90 / www.texture.width;
						}

					}
				}

				_profile.mainTexture = www.texture;
			}
			catch (System.Exception exp)
			{
				Debug.LogException(exp);
			}
		}
		yield return null;
	}

	private IEnumerator SetProfile( string _url )
	{
		_profile.mainTexture = AssignManager.Instance.textureLoad;

		using (WWW www = new WWW(_url))
		{
			yield return www;

			if (www.error != null)
			{
				if (www.error.Length > 0)
				{
					yield break;
				}
			}

			try
			{
				if (www.texture.width != 0 && www.texture.height != 0)
				{
					if (www.texture.width != www.texture.height)
					{
						if (www.texture.height > www.texture.width)
						{
							_profile.width = 90 * www.texture.width / www.texture.height;
						}
						else
						{
							_profile.height = (www.texture.height) * 90 / www.texture.width;
						}

					}
				}

				_profile.mainTexture = www.texture;
			}
			catch (System.Exception exp)
			{
				Debug.LogException(exp);
			}
		}
		yield return null;
	}

	private void SetBuddyRank(BuddyRank buddy)
	{
		_profile.mainTexture = AssignManager.Instance.textureLoad;

		labelNick.text = buddy.sNick; // 닉

		labelChip.text = GameManager.Instance.ToStringMoney(buddy.lBigWinMoney, GameManager.eMoneyPrintType.MONEY_TYPE_JACKPOT);

		Debug.Log("Robin Casino Lobby Buddy Image Test : " + buddy.sAvatarUrl);

		if (isSettingProfile)
			StopCoroutine("SetProfile");

		_profile.mainTexture = null;

		isSettingProfile = true;
		StartCoroutine("SetProfile", buddy.sAvatarUrl);
		isSettingProfile = false;


		for (int i = 0; i < LobbyManager.Instance.listBuddyRanking.Count; i++)
		{
			if (LobbyManager.Instance.listBuddyRanking[i].nUserNo == buddy.iUsn)
			{
				if (LobbyManager.Instance.listBuddyRanking[i].nLastAccesTime > 48)
				{
					spriteActive.spriteName = "gamelist_highScore_userbox_heart_dis";
				}
				else
				{
					spriteActive.spriteName = "gamelist_highScore_userbox_heart";
				}
			}
		}
	}

	public void GiftBoxOpen()
	{
		AssignManager.Instance.EnableButton(UIButton.current);
		LobbyManager.Instance.PopUpType = 1;
		CPopupManager.Instance.ShowGiftBox();
	}
}
