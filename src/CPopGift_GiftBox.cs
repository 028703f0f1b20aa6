/*
 * Loads the player's received gifts from the server in pages, shows one row per gift and lets the
 * player receive them all at once. OnEnable resets the list and starts LoadGift, whose callback
 * keeps requesting pages until a short page arrives or 100 gifts are held, then builds every row
 * in InitPanel. OnClickReceiveAll posts a receive-all request guarded by IsReceiveStart; its
 * callback clears the rows and hands the money update to onReceiveSuccess. RemoveItem takes one
 * row out and closes the gap.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;

public class CPopGift_GiftBox : MonoBehaviour
{
	public tk2dUIUpDownButtonExt btnReceiveAll;

	private LoadingIndicator loadingIndicator;
	
	private Vector3 itemInitPos = new Vector3(0f, 0f, -0.1f);
	private int countPerPage = 6; // 한 페이지 당 Item 개수

	/// <summary>
	/// The 1-based page requested next, incremented each time the request's parameter setter runs.
	/// </summary>
	private int loadPage = 1;
			
	public List<Gift> giftList = new List<Gift>();
	private int headIndex = 0; //첫 번째 인덱스
	private int tailIndex = 0; //마지막 인덱스
	private List<Transform> itemPool;
	public tk2dUIScrollableArea scrollArea;
	public Transform contentObj;
	
	/// <summary>
	/// A page of exactly this size signals that more may follow.
	/// </summary>
	int loadCountPerPage = 20;
	int maxTailIndex;		   // tail의 최대값
	
	float renewlength = 0;
	
	/// <summary>
	/// Blocks a second receive-all request until the reply or RemoveItem clears it.
	/// </summary>
	private bool isRecieveStart;
	
	/// <summary>
	/// Both are filled from the receive-all reply and used by onReceiveSuccess.
	/// </summary>
	private long updateMoney;
	private long earnMoney;
    private static MGASClient.MGASSetParam dug;

	private void OnEnable()
	{
		// An indicator with text holds a leftover empty or error message, so it is cleared and the
		// list reloaded. One with empty text means a load is still running, and the method
		// returns.
		if(loadingIndicator == null)
			loadingIndicator = LoadingIndicator.Create(transform, true, Vector3.zero);	
		else 
		{
			if(!string.IsNullOrEmpty(loadingIndicator.Text))
			{
				loadingIndicator.Text = string.Empty;
			}
			else
			{
				return;
			}
		}
		
		btnReceiveAll.Disabled = true;
		btnReceiveAll.GetComponent<BoxCollider>().enabled = false;
		giftList.Clear();
		if(itemPool != null)
		{
			for(int i = itemPool.Count - 1; i >=0 ; i--)
            {
				Destroy(itemPool[i].gameObject);
				itemPool.RemoveAt(i);
			}
		}
		loadPage = 1;
		LoadGift();
	}
	
	private void LoadGift()
	{
		AndroidManager.Instance.mgasclient.Enq(
			MGASClient.MGASElement.Create().SetController("/GiftBoxReceive").SetParam(new MGASClient.MGASSetParam((MGASClient.MGASElement el) => {
				if ( GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken) )
					return false;
				
				// Path parameters in order: user number, login token, page, page size.
				el.AddURiParam(GlobalData.g_iUSN)
					.AddURiParam(GlobalData.g_strLoginToken)
					.AddURiParam(loadPage++)
					.AddURiParam(loadCountPerPage);
				
				return true;
			})).SetCallback(new MGASClient.MGASCallback(ApiGiftBoxReceiveCallback))
		);
	}
	
	private void ApiGiftBoxReceiveCallback(MGASClient.RESULT result, string text)
	{
		if(result == MGASClient.RESULT.SUCCESS)
        {	
			JSONNode rootNode = JSON.Parse(text);

			if(rootNode != null)
			{
				string PROC_STAT = string.Empty;
				JSONNode rNode = rootNode["Result"]["PROC_STAT"];
				if(rNode != null)
				{
					PROC_STAT = rNode.Value;
				}
				Debug.Log("결과 에러코드 => " + PROC_STAT+ "  "+text);
				if(PROC_STAT.Equals("00"))
				{
					for(int i = 0; i < rootNode["List"].Count; i++)
					{
						Gift temp = new Gift();
						temp.sAvatarUrl = rootNode["List"][i]["SENDER_AVATAR"].Value;
						temp.sDay = rootNode["List"][i]["SEND_DAY"].Value;
						temp.sGiftSeq = rootNode["List"][i]["GIFT_SEQ"].Value;
						temp.sNick = rootNode["List"][i]["SUBJECT"].Value;
						temp.sGift = rootNode["List"][i]["ITEM_NAME"].Value;
						// int.Parse throws if ITEM_QTY is missing or not a number.
						temp.iItemQty = int.Parse(rootNode["List"][i]["ITEM_QTY"].Value);
						giftList.Add(temp);
					}
					
					// Paging continues while pages come back full and fewer than 100 gifts are
					// held. For example, 45 gifts arrive as 20, 20 and 5, and the short third page
					// ends it.
					if(rootNode["List"].Count == loadCountPerPage && giftList.Count < 100)
						LoadGift();
					else
					{
						// With no gifts the indicator stays and shows the empty text; otherwise
						// the rows are built and the indicator removed.
						if(giftList.Count <= 0)
						{
							btnReceiveAll.Disabled = true;
							btnReceiveAll.GetComponent<BoxCollider>().enabled = false;
							if(loadingIndicator != null)
							{
								loadingIndicator.Text = StringPack.STRING_EMPTY;
							}
						}
						else
						{
							InitPanel();
							btnReceiveAll.Disabled = false;
							btnReceiveAll.GetComponent<BoxCollider>().enabled = true;
							if(loadingIndicator != null)
							{
								Destroy(loadingIndicator.gameObject);
								loadingIndicator = null;
							}
						}
					}
				}
				else
				{
					// A status other than "00" keeps what was loaded and shows the empty text.
					btnReceiveAll.Disabled = true;
					if(loadingIndicator != null)
					{
						loadingIndicator.Text = StringPack.STRING_EMPTY;
					}
				}
			}
		}
		else
		{
			/* API_RECEIVE_FAIL*/
			if(loadingIndicator != null)
			{
				loadingIndicator.Text = StringPack.STRING_EMPTY;
			}
		}		
	}
	
	private void InitPanel()
	{
		if(itemPool == null ) itemPool = new List<Transform>();
		float itemHeight = 86f; // 한 아이템의 길이

		int startIndex = 0;
		int endIndex = Mathf.Min(countPerPage, giftList.Count);
		scrollArea.ContentLength = 0;
		
        // Every gift gets its own row, not just the first countPerPage. Row i sits 86·i below the
        // first, and the content length is 86 per gift.
        for(int i = 0; i < giftList.Count; i++)
		{
			Transform item = AndroidManager.Instance.bundleManager.Load("lobby/GiftBoxItem").transform;
			item.parent = contentObj;
				item.localPosition = itemInitPos + Vector3.down * (itemHeight * i);
			itemPool.Add(item);
			item.SendMessage("Set", giftList[i]);
		}
		scrollArea.ContentLength = itemHeight * (giftList.Count);
		
		// Head is 0 and tail is the last index of the first page: 10 gifts give tail 5, and 3
		// gifts give tail 2.
		headIndex = startIndex;
		tailIndex = startIndex + endIndex - 1;
		maxTailIndex = tailIndex;
	}
	
	public void OnScroll()
	{	
	}//OnScroll End
	
	public void RefreshList()
	{
	}
	
	public bool IsReceiveStart
	{
		get
		{
			return isRecieveStart;
		}
		set
		{
			isRecieveStart = value;
		}
	}
	
	public void OnClickReceiveAll()
	{
		if(IsReceiveStart)
			return;
		IsReceiveStart = true;
		AndroidManager.Instance.mgasclient.Enq(
			MGASClient.MGASElement.Create().SetController("/GiftReceive").SetParam(new MGASClient.MGASSetParam((MGASClient.MGASElement el) => {
				// usn, login token 없는 상태라면 추가입력을 받아야 함.
				if ( GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken) )
					return false;
				
				el.AddBodyParam("usn", GlobalData.g_iUSN)
					.AddBodyParam("login_token", GlobalData.g_strLoginToken)
					.AddBodyParam("gift_seq", 0);
				
				return true;
			})).SetCallback(new MGASClient.MGASCallback(ApiGiftReceiveCallback))
		);
	}
	
	private void ApiGiftReceiveCallback(MGASClient.RESULT result, string text)
	{
		// The flag is cleared before the result is checked, so a failed request can be retried.
		IsReceiveStart = false;
		if ( result == MGASClient.RESULT.SUCCESS )
		{
			Debug.Log("ApiGiftReceiveCallback : "+text);
			JSONNode rootNode = JSON.Parse(text);
			if(rootNode != null && "00".Equals(rootNode["PROC_STAT"].Value))
			{
				int rcvCnt = int.Parse(rootNode["RCV_CNT"].Value);
				this.updateMoney = rootNode["ACCOUNT_REAL"].AsLong;
				this.earnMoney = rootNode["RECEIVE_CHP"].AsLong;
				
				// onReceiveSuccess is passed as the message's callback, so the money effects are
				// tied to the message.
				CPopupManager.Instance.ShowMessageOk(
					StringPack.STRING_GIFT_RECEIVE_SUCCESS,
					delegate(CPopupBase me)
					{
						this.onReceiveSuccess(me);
					}
				);
				
				// All rows and gifts are dropped after a successful receive-all.
				giftList.Clear();
				for(int i = itemPool.Count - 1; i >=0 ; i--)
				{
					Destroy(itemPool[i].gameObject);
					itemPool.RemoveAt(i);
				}
				btnReceiveAll.Disabled = true;
                // Adds the difference between the new account balance and
                // GlobalData.userTotalAccount.
                N_GData.instance.reviewConditionBonusMoney += rootNode["ACCOUNT_REAL"].AsLong - GlobalData.userTotalAccount;
			}
		} 
		
		// Whatever the result, an indicator under GiftObj/giftBox shows the empty text.
		if(loadingIndicator == null)
			loadingIndicator = LoadingIndicator.Create(transform.Find("GiftObj/giftBox"), false, new Vector3(0, 20f, 0));
		loadingIndicator.Text = StringPack.STRING_EMPTY;
	}
	
	/// <summary>
	/// Plays the earn effect for earnMoney, stores updateMoney as the account, then animates the
	/// top menu coins and the profile money. The profile animation time is chips × 0.05 + 0.5, so
	/// 10 chips give 1.0.
	/// </summary>
	private void onReceiveSuccess(CPopupBase me)
	{
		// 포인트 획득 연출		
		CPopupManager.Instance
			.showEarnMoneyCoinEffNoMoneyUpdate(0L, earnMoney, 0L);
		// 포인트 변경
		GlobalData.SetUserAccount(updateMoney, 0);
		
		PassCoin _coinPass = new PassCoin();
		_coinPass.lEarn = GlobalData.g_lTotAccount;
		_coinPass.lTotalBet = 10;
		// 포인트 변경 연출
		AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().CoinAnimation(_coinPass, true);
		AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().goUserProfile.GetComponent<CasinoProfile>()
			.UpdateMoneyAni(GlobalData.g_lTotAccount, (PanelTopUIMenu.getChipCnt(_coinPass) * 0.05f)+0.5f);
	}
	
	public void RemoveItem(CPopGift_GiftBox_Item item)
	{
		foreach(Gift gift in giftList)
		{
			// A gift is matched to its row when the receive button's name equals the gift's
			// sequence.
			if(gift.sGiftSeq == item.btnReceive.name)
			{
				giftList.Remove(gift);
				break;
			}
		}
		int i;
		// i is the removed row's index; after removal it points at the row that followed, and
		// every row from there moves up 86. If the row is not pooled, i equals the count and
		// nothing moves.
		for( i = 0; i < itemPool.Count; i++)
		{
			if(itemPool[i].transform == item.transform)
				break;
		}
		itemPool.Remove(item.transform);		
		Destroy(item.gameObject);
		float itemHeight = 86f;
		for(; i < itemPool.Count; i++)
		{
			itemPool[i].transform.localPosition = 
				new Vector3(itemPool[i].transform.localPosition.x , itemPool[i].transform.localPosition.y + itemHeight,itemPool[i].transform.localPosition.z);
		}
		scrollArea.ContentLength -= itemHeight;
		// With no rows left, the indicator shows the empty text.
		if(itemPool.Count == 0)
		{
			btnReceiveAll.Disabled = true;
			if(loadingIndicator == null)
			loadingIndicator = LoadingIndicator.Create(transform, true, Vector3.zero);
			loadingIndicator.Text = StringPack.STRING_EMPTY;
		}
		// Clears the receive guard so another request can be made.
		IsReceiveStart = false;
	}
	
	/// <summary>
	/// The gift popup's close animation sends this message while the tab is active; rows are
	/// destroyed from the end.
	/// </summary>
	public void DestroyItemPool()
	{
		if(itemPool != null && itemPool.Count > 0)
		{		
			for(int i = itemPool.Count - 1; i >=0 ; i--)
			{
				Destroy(itemPool[i].gameObject);
				itemPool.RemoveAt(i);
			}
		}
	}
}
