/*
 * Runs a store popup that shows several pages of purchasable chip offers and slides between them.
 * onShow either asks the server for an order count first or builds the page at once, and both
 * paths end in setStoreMode, which picks the page from StoreMode. The normal and first-purchase
 * pages are filled from local SQLite rows, while the special offer, monthly package and lucky chip
 * box pages are filled in callbacks of MGAS server requests. Page changes slide the outgoing
 * container and the incoming one by 1920 units with HOTween, and the shared isBlockingClick flag
 * makes further mode changes and purchases return early until the switch completes or a request
 * fails. Purchases fill AndroidManager.Instance.lastOffer and pass an item sequence to InAppBuy,
 * and ClosePopup runs lobby follow-ups and a one-shot close callback before closing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.XPath;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;

using Mono.Data.Sqlite;
using SimpleJSON;

public class N_StorePop : CPopupBase
{
	/// <summary>
	/// Sprite names for the bonus-percent badge, chosen through the bonusBgSpriteIndex arrays of
	/// the three offer builders; those arrays use indices 0 to 3 only, so this array needs at least
	/// four entries.
	/// </summary>
	public static string[] bonusPerBgSprNames = { "shop_more_gold", "shop_more_silver", "shop_more_brinze", "shop_more_normal" };
	
	/// <summary>
	/// setStoreMode and the slide coroutines test activeSelf on entries 0, 1, 4 and 5 to learn
	/// which page is showing and which container must slide out.
	/// </summary>
	public GameObject[] storeObjs;		// 0 : normal / 1 : 최초구매 / 2 : 10M특가 / 3 : 이벤트팝업 / 4 : 정기결제 / 5 : 럭키칩박스
	
	/// <summary>
	/// Also used as an index into storeObjs by initItemObjs and N_Utils.setObjActiveInArr, so every
	/// mode value must be a valid index there.
	/// </summary>
	public int StoreMode = 0;			// 0 : normal / 1 : 최초구매 / 2 : 10M특가 / 3 : 이벤트팝업 / 4 : 정기결제 / 5 : 럭키칩박스
	/// <summary>
	/// Public and not set in this class; it gates the extend-period prompt in setAttendanceReward
	/// and, in the lobby, makes ClosePopup call checkBeginnerAttendanceEvent when
	/// popupChkPck.bResult is non-zero, instead of showNextOrderPop.
	/// </summary>
	public bool isTodayFirst=false;
	
	
	/// <summary>
	/// Filled in onShow with the payment bonus of the VIP level one above the user's current level.
	/// </summary>
	public SysFontText couponExLabel;
	
	/// <summary>
	/// Compared against the zero-based slot index in setNormalStore, so the value 3 marks the
	/// fourth slot with the hit sprite.
	/// </summary>
	int hitIndex = 3;           // hit index, 1 ~ 5
	int firstOfferhitIndex = 1;  // hit index, 1 ~ 4
	int specialOfferhitIndex = 3;  // hit index, 1 ~ 4

	/// <summary>
	/// None of the three best indices is assigned in this class, so each keeps its default 0 and
	/// slot 0 takes the "best" background; the best test runs before the hit test, so a slot
	/// matching both shows as best.
	/// </summary>
	int bestIndex;          // best index, 0 ~ 5
	int firstOfferbestIndex;  // best index, 0 ~ 5
	int specialOfferbestIndex;// best index, 0 ~ 5

	/// <summary>
	/// Cached in onShow and used only for the Find of the VIP sprite.
	/// </summary>
	Transform myTrans;
	/// <summary>
	/// Set at the start of setStoreMode and cleared when the incoming page finishes sliding or on
	/// failure paths; while set, setStoreMode, BuyItem, BuyMonthlyItem and BuyLuckyChipBox return
	/// early.
	/// </summary>
	bool isBlockingClick;
	
	/// <summary>
	/// Built by initItemObjs on the first run in mode 0, 1 or 2 and never rebuilt, because
	/// initItemObjs returns once it is non-null; later modes reuse the same slots and length.
	/// </summary>
	Transform[] buyItemTrans;
	
	/// <summary>
	/// When true, onShow and setVIPInfo keep the coupon button hidden.
	/// </summary>
	public bool isCouponOnly;
	public GameObject couponBtObj;
	public tk2dSprite userVipSpr;
	
	public Transform normalStoreItems;
	public Transform firstOfferItems;
	
	/// <summary>
	/// Panel inside storeObjs[4] that shows the monthly package offer; it shares the page with
	/// attendanceReward, and its activeSelf tells which of the two is in use.
	/// </summary>
	public Transform monthlyProduction;
	
	/// <summary>
	/// Panel inside storeObjs[4] with thirty day cells, used once a monthly package is active.
	/// </summary>
	public Transform attendanceReward;
	
	public Transform trsLuckyChipBox;
	
	/// <summary>
	/// Entries 0 and 1 are filled by setMontlyProduct, and entries 3 to 5 by setAttendanceReward.
	/// </summary>
	public tk2dTextMesh[] monthlyPackageInfoLabels;
	
	public tk2dTextMesh lblLCBCount;
	public tk2dTextMesh[] lblLCBChips;
	public tk2dTextMesh lblLCBPriceOnly;
	/// <summary>
	/// Entries 0 and 1 hold the normal and discount prices, and entry 2 holds the mm:ss countdown.
	/// </summary>
	public tk2dTextMesh[] lblLCBPrices;
	public SysFontText lblLCBNotice;
	/// <summary>
	/// Shown with the discount prices while a lucky chip box time limit runs, otherwise
	/// lblLCBPriceOnly is shown instead.
	/// </summary>
	public GameObject salesPricesObj;
	public GameObject FGBlock;
	
	/// <summary>
	/// Slot 0 holds today's day number (1-based, or 0 if none), and slots 1 and up hold each day's
	/// ORDER_STATUS; filled by ApiPaymentMonthCallback.
	/// </summary>
	byte[] attendanceResult;
	/// <summary>
	/// Zero-based per-day reward amounts, so day d's reward is at index d - 1.
	/// </summary>
	long[] dailyBonusMoney;
	
	/// <summary>
	/// Set when the premium page is opened from the first-purchase page, so OnClickChipsItem goes
	/// back to mode 1 instead of mode 0.
	/// </summary>
	private bool isFirstOffer;
	
	public tk2dUIItem GetRewardBtn;
	public tk2dUIItem ExtendPeriodBtn;
	
	public tk2dTextMesh EndInLbl;
	
	// 알림 팝업 표시용 프리팹. 차후 공통 프리팹화 할 수도 있으므로, 스토어내에서 별도로 선언한다.
	GameObject toastMsg;

	/// <summary>
	/// Set to true by the builders of the normal, first-purchase and special pages; BuyItem does
	/// nothing until one of them has run.
	/// </summary>
	bool bisPayment;


	// 특가 아이템 리스트
	private List<OFFER_LIST> lists;


	/// <summary>
	/// Sets up VIP display and hidden buttons, then builds the page either in the order-count
	/// callback (when the isOrderBefore pref is 0 or missing) or at once; base.onShow runs in both
	/// cases, before the request returns.
	/// </summary>
	protected override void onShow()
	{
		myTrans = transform;

		userVipSpr = myTrans.Find("window/vipSpr").GetComponent<tk2dSprite>();
		// The sprite is for the level above the stored one, e.g. userVipLv 0 selects "popup_vip1";
		// the label below uses the same level + 1.
		userVipSpr.SetSprite ("popup_vip" + (GlobalData.userVipLv + 1));
		couponExLabel.Text = string.Format(StringPack.STRING_VIP_PRICE_PER_BONUS,GameManager.Instance.ToStringMoney(AndroidManager.Instance.sqlitemanager.GetVIPPaymentLevelBonus(GlobalData.userVipLv + 1), GameManager.eMoneyPrintType.MONEY_TYPE_MONEY));

		AndroidManager.isConsumming = false;
		
		if(isCouponOnly)
		{
			couponBtObj.SetActive(false);
		}
		if(SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby)
		{
			couponBtObj.SetActive(false);
		}
		// The claim button and its collider stay off until setAttendanceReward enables them for
		// today's cell.
		GetRewardBtn.gameObject.SetActive(false);
		GetRewardBtn.GetComponent<Collider>().enabled = false;
		ExtendPeriodBtn.gameObject.SetActive(false);
		
		// This class never writes this key, so the value comes from elsewhere or is the default 0.
		int isOrderBefore = PlayerPrefs.GetInt("isOrderBefore",0);
		
		if(isOrderBefore == 0)
		{
			AndroidManager.Instance.mgasclient.Enq(
				MGASClient.MGASElement.Create().SetController("/OrderCount")
				                      .SetParam(new MGASClient.MGASSetParam(
				el=>{
					// The parameter builder returns false, adding no parameters, when there is no
					// user number or login token; the same check appears in every request here.
					if(GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
						return false;
					
					el.AddBodyParam("usn",GlobalData.g_iUSN)
					  .AddBodyParam("login_token",GlobalData.g_strLoginToken);
					return true;
				}
				))
				                      .SetCallback(new MGASClient.MGASCallback(ApiOrderCountCallback))
				                      .SetTimeout(10)
				                      .SetRetryCount(1));
		}
		else
		{
			try
			{
				// Building the page here, unlike in ApiOrderCountCallback, is guarded by the catch
				// below.
				setStoreMode(StoreMode);
				setVIPInfo();
				// A success clears the static flag so a later failure again gets one reopen
				// attempt.
				isReopenedAfterError = false;
			}
			catch(Exception ex)
			{
				// If building the page throws, the error is reported and the store is reopened once in
				// the same mode, then this copy is closed. A second failure in a row only closes it.
				AndroidManager.Instance.crashReport.Report(string.Empty,128,92,"{\"error\":\""+ex.Message.ToString()+"\"}");
				if(!isReopenedAfterError)
				{
					isReopenedAfterError = true;
					StartCoroutine(closeInterval());
				}
				else
				{
					isReopenedAfterError = false;
					StartCoroutine(closeNextFrame());
				}
			}
		}
		
		
		base.onShow();
	}

	/// <summary>
	/// Static so the value survives this popup's close and is seen by the copy that closeInterval
	/// opens.
	/// </summary>
	static bool isReopenedAfterError;

	/// <summary>
	/// Waits one frame so the close happens outside onShow.
	/// </summary>
	IEnumerator closeNextFrame()
	{
		yield return 0;
		ClosePopup();
	}

	/// <summary>
	/// Opens a new store in the same mode one frame later, then closes this copy a frame after
	/// that, so the new popup already exists when this one's ClosePopup runs.
	/// </summary>
	IEnumerator closeInterval()
	{
		yield return 0;
		
		PopupManager.Instance.showStoreWithMode (StoreMode);
		
		yield return 0;
		
		ClosePopup();
	}

	/// <summary>
	/// Stores PRE_ORDER_SEQ and PRE_ORDER_KEY on AndroidManager whenever they are present, even if
	/// the status is not "00", and builds the page only on status "00"; a null parse result after
	/// success leaves the popup open with no page built.
	/// </summary>
	public void ApiOrderCountCallback(MGASClient.RESULT result, string text)
	{
		if(result == MGASClient.RESULT.SUCCESS)
		{
			JSONNode js = JSONNode.Parse(text);
			if(js != null)
			{
				string rs = string.Empty;
				JSONNode tmpNode = js["Result"]["PROC_STAT"];
				// If PROC_STAT is missing, rs stays empty, the "00" test fails and the popup
				// closes through FailedResponseApi.
				if(tmpNode != null)	rs = tmpNode.Value;

				JSONNode preOrderNode = js["Result"]["PRE_ORDER_SEQ"];
				if(preOrderNode != null)
					AndroidManager.Instance._pre_order_seq = preOrderNode.Value;

				JSONNode preOrderKeyNode = js["Result"]["PRE_ORDER_KEY"];
				if(preOrderKeyNode != null)
					AndroidManager.Instance._pre_order_key = preOrderKeyNode.Value;

				Debug.Log("결과 응답코드 => " + rs);
				if(rs.Equals("00"))
				{
					int total_order_history = 0;
					int recordList = 0;

					JSONNode tnode = js["List"];
					
					if(tnode != null)
						recordList = tnode.Count;
					
					for(int i = 0; i < recordList; i++)
					{
						total_order_history += tnode[i]["ORDER_CNT"].AsInt;
						Debug.Log("Jason Order Count Test : " + tnode[i]["ORDER_CNT"].AsInt);
					}
					
					setStoreMode(StoreMode);
					setVIPInfo();
				}
				else
				{
					FailedResponseApi();
				}
			}
		}
		else if(result == MGASClient.RESULT.TIME_OUT)
		{
			// The message's OK callback, timeOutCallBack, closes the store.
			CPopupManager.Instance.ShowMessageOk(StringPack.STRING_CHECK_NET_CONDITION, timeOutCallBack);
		}
		else
		{
			FailedResponseApi();
		}
	}

	/// <summary>
	/// Modes 2 and 5 and coupon-only stores hide the coupon button; other modes show it with the
	/// VIP sprite. The scene check runs last, so outside the lobby the button is always hidden.
	/// </summary>
	public void setVIPInfo()
	{
		// 쿠폰 소지 팝업 및 VIP 확인 버튼
		if(StoreMode == 2 || StoreMode == 5 || isCouponOnly)
		{
			couponBtObj.SetActive(false);
		}
		else
		{
			couponBtObj.SetActive(true);
			userVipSpr.gameObject.SetActive(true);
		}
		
		if(SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby)
		{
			couponBtObj.SetActive(false);
		}
	}

	public void timeOutCallBack(CPopupBase p_base)
	{
		ClosePopup();
	}

	void Update()
	{
		
	}
	
	#region ===================상품 목록===================


	/// <summary>
	/// Drops the call entirely while isBlockingClick is set. Modes 0 and 1 build at once if neither
	/// page 4 nor page 5 is showing, otherwise they slide that page out and their own in. Mode 2
	/// only sends a request, and modes 4 and 5 leave the flag set for their coroutines or failure
	/// paths to clear. A value with no branch, such as 3, leaves the flag set.
	/// </summary>
	public void setStoreMode(int p_storeMode)
	{
		if(isBlockingClick) return;
		isBlockingClick = true;
		
		if(toastMsg != null)
		{
			Destroy(toastMsg);
			toastMsg = null;
		}
		
		// Assigned before initItemObjs because that method reads StoreMode to choose the slot
		// count and the parent page.
		StoreMode = p_storeMode;
		
		initItemObjs();
		
		if (p_storeMode == 0)
		{
			if(!storeObjs[4].activeSelf && !storeObjs[5].activeSelf)
			{
				setNormalStore();
				isBlockingClick = false;
			}
			else
			{
				if(storeObjs[4].activeSelf)
				{
					if(monthlyProduction.gameObject.activeSelf)
					{
						// Only luckyChipBoxBtn is looked up: if it is still a child of
						// storeObjs[4], both shared buttons are moved onto the sliding panel so
						// they leave with it, and the tween's end handler moves them back.
						if(storeObjs[4].transform.Find("luckyChipBoxBtn") != null)
						{
							storeObjs[4].transform.Find("chipsItemBtn").parent = monthlyProduction;
							storeObjs[4].transform.Find("luckyChipBoxBtn").parent = monthlyProduction;
						}
						// The outgoing panel slides right to x = 1920 over 0.5 s; when it
						// finishes, the page is hidden and the panel is reset to x = 0 for its
						// next entry.
						HotweenAnimation.MoveTo(monthlyProduction, new Vector3(1920 * 1, 0, 0), 0, 0.5f, EaseType.EaseOutCubic, delegate()
						{
							storeObjs[4].SetActive(false);
							monthlyProduction.transform.localPosition = Vector3.zero;
							monthlyProduction.Find("chipsItemBtn").parent = storeObjs[4].transform;
							monthlyProduction.Find("luckyChipBoxBtn").parent = storeObjs[4].transform;
						});
					}
					else
					{
						if(storeObjs[4].transform.Find("luckyChipBoxBtn") != null)
						{
							storeObjs[4].transform.Find("chipsItemBtn").parent = attendanceReward;
							storeObjs[4].transform.Find("luckyChipBoxBtn").parent = attendanceReward;
						}
						HotweenAnimation.MoveTo(attendanceReward, new Vector3(1920 * 1, 0, 0), 0, 0.5f, EaseType.EaseOutCubic, delegate()
						{
							storeObjs[4].SetActive(false);
							attendanceReward.transform.localPosition = Vector3.zero;
							attendanceReward.Find("chipsItemBtn").parent = storeObjs[4].transform;
							attendanceReward.Find("luckyChipBoxBtn").parent = storeObjs[4].transform;
						});
					}
					
					
					// The normal page starts at x = -1920 and slides to 0 beside the outgoing
					// panel; it is filled only after the slide, and only then is the flag cleared.
					storeObjs[0].SetActive(true);
					normalStoreItems.localPosition = new Vector3(-1920 * 1, 0, 0);
					HotweenAnimation.MoveTo(normalStoreItems, Vector3.zero, 0, 0.5f, EaseType.EaseOutCubic, delegate()
					{
						setNormalStore();
						isBlockingClick = false;
					});
				}
				else if(storeObjs[5].activeSelf)
				{
					HotweenAnimation.MoveTo(trsLuckyChipBox, new Vector3(1920 * 1, 0, 0), 0, 0.5f, EaseType.EaseOutCubic, delegate()
					{
						storeObjs[5].SetActive(false);
						trsLuckyChipBox.transform.localPosition = Vector3.zero;
					});
					
					storeObjs[0].SetActive(true);
					normalStoreItems.localPosition = new Vector3(-1920 * 1, 0, 0);
					HotweenAnimation.MoveTo(normalStoreItems, Vector3.zero, 0, 0.5f, EaseType.EaseOutCubic, delegate()
					{
						// Restores the coupon button and VIP sprite, which setLuckyChipBox hid,
						// with the coupon button shown only in the lobby.
						if(SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby)
						{
							couponBtObj.SetActive(false);
						}
						else
						{
							couponBtObj.SetActive(true);
						}
						userVipSpr.gameObject.SetActive(true);
						
						setNormalStore();
						isBlockingClick = false;
					});
				}
			}
		}
		else if (p_storeMode == 1)
		{
			// Same flow as mode 0, but it fills firstOfferItems through setFirstStore.
			if(!storeObjs[4].activeSelf && !storeObjs[5].activeSelf)
			{
				setFirstStore();
				isBlockingClick = false;
			}
			else
			{
				if(storeObjs[4].activeSelf)
				{
					if(monthlyProduction.gameObject.activeSelf)
					{
						if(storeObjs[4].transform.Find("luckyChipBoxBtn") != null)
						{
							storeObjs[4].transform.Find("chipsItemBtn").parent = monthlyProduction;
							storeObjs[4].transform.Find("luckyChipBoxBtn").parent = monthlyProduction;
						}
						HotweenAnimation.MoveTo(monthlyProduction, new Vector3(1920 * 1, 0, 0), 0, 0.5f, EaseType.EaseOutCubic, delegate()
						{
							storeObjs[4].SetActive(false);
							monthlyProduction.transform.localPosition = Vector3.zero;
							monthlyProduction.Find("chipsItemBtn").parent = storeObjs[4].transform;
							monthlyProduction.Find("luckyChipBoxBtn").parent = storeObjs[4].transform;
						});
					}
					else
					{
						if(storeObjs[4].transform.Find("luckyChipBoxBtn") != null)
						{
							storeObjs[4].transform.Find("chipsItemBtn").parent = attendanceReward;
							storeObjs[4].transform.Find("luckyChipBoxBtn").parent = attendanceReward;
						}
						HotweenAnimation.MoveTo(attendanceReward, new Vector3(1920 * 1, 0, 0), 0, 0.5f, EaseType.EaseOutCubic, delegate()
						{
							storeObjs[4].SetActive(false);
							attendanceReward.transform.localPosition = Vector3.zero;
							attendanceReward.Find("chipsItemBtn").parent = storeObjs[4].transform;
							attendanceReward.Find("luckyChipBoxBtn").parent = storeObjs[4].transform;
						});
					}
					
					storeObjs[1].SetActive(true);
					firstOfferItems.localPosition = new Vector3(-1920 * 1, 0, 0);
					HotweenAnimation.MoveTo(firstOfferItems, Vector3.zero, 0, 0.5f, EaseType.EaseOutCubic, delegate()
					{
						setFirstStore();
						isBlockingClick = false;
					});
				}
				else if(storeObjs[5].activeSelf)
				{
					HotweenAnimation.MoveTo(trsLuckyChipBox, new Vector3(1920 * 1, 0, 0), 0, 0.5f, EaseType.EaseOutCubic, delegate()
					{
						storeObjs[5].SetActive(false);
						trsLuckyChipBox.transform.localPosition = Vector3.zero;
					});
					
					storeObjs[1].SetActive(true);
					firstOfferItems.localPosition = new Vector3(-1920 * 1, 0, 0);
					HotweenAnimation.MoveTo(firstOfferItems, Vector3.zero, 0, 0.5f, EaseType.EaseOutCubic, delegate()
					{
						if(SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby)
						{
							couponBtObj.SetActive(false);
						}
						else
						{
							couponBtObj.SetActive(true);
						}
						userVipSpr.gameObject.SetActive(true);
						
						setFirstStore();
						isBlockingClick = false;
					});
				}
			}
		}
		else if (p_storeMode == 2)
		{
			// setSpecialOffer only queues the request, so the flag is cleared before
			// ApiSpecialOfferCallback fills the page.
			setSpecialOffer();
			isBlockingClick = false;
		}
		else if (p_storeMode == 4)
		{	
			// The flag is cleared later by setMontlyProduct or setAttendanceReward, or on the
			// request's failure paths.
			setMonthlyPackage();
		}
		else if( p_storeMode == 5)
		{
			checkLuckyChipBox();
		}
	}

	/// <summary>
	/// Finds the item slots under storeObjs[StoreMode] at "contents/Items/BuyItem0" and so on: six
	/// slots for mode 0, four for modes 1 and 2. It returns at once for modes 3 to 5 and whenever
	/// the array already exists; a missing child leaves a null entry.
	/// </summary>
	void initItemObjs()
	{
		if(StoreMode == 3 || StoreMode == 4 || StoreMode == 5 || buyItemTrans != null) return;
		
		if (StoreMode == 0)
		{
			buyItemTrans = new Transform[6];
		}
		else if (StoreMode == 1)
		{
			buyItemTrans = new Transform[4];
		}
		else if (StoreMode == 2)
		{
			buyItemTrans = new Transform[4];
		}
		
		if(buyItemTrans != null)
		{
			for(int i = 0 ; i < buyItemTrans.Length ; i++)
			{
				buyItemTrans[i] = storeObjs[StoreMode].transform.Find("contents/Items/BuyItem"+i); // 창 offset등을 위하여 창에 item위치를 잡는다.
			}
		}
	}

	/// <summary>
	/// With no order id, or with the package timeout already passed, it clears the id and shows the
	/// purchase panel, fetching the premium offer list only when none is cached. Otherwise it asks
	/// PaymentMonth for the order's daily status to show the attendance panel. Example: an id with
	/// one hour left gives about 3600 seconds, which is over 0, so the attendance branch runs.
	/// </summary>
	public void setMonthlyPackage()
	{
		if(string.IsNullOrEmpty(GlobalData.g_strMonthlyPackageOrderId) || (GlobalData.g_spanMonthlyPackageTimeOut - DateTime.Now).TotalSeconds <= 0)
		{
			GlobalData.g_strMonthlyPackageOrderId = string.Empty;
			
			// Only the first cached entry, PREMIUM_OFFER[0], is ever read, so one successful fetch
			// is kept for later opens.
			if(ClientInfo.Instance._client_info.PREMIUM_OFFER.Count == 0)
			{
				// 정기결제 상품 아직 받아온 적없음. 요청한다.
				AndroidManager.Instance.mgasclient.Enq(
					MGASClient.MGASElement.Create().SetController("Payment/PremiumOfferList")
                              .SetParam(new MGASClient.MGASSetParam(
								el=>{
									if(GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
										return false;
									
									el.AddURiParam(GlobalData.g_iUSN)
										.AddURiParam(GlobalData.g_strLoginToken);
									return true;
								}
							)
	                      )
						  .SetCallback((MGASClient.RESULT result,string text)=>
						  {
								// Only List[0] is read. Status "00" caches it and starts the
								// slide; a timeout shows the network message; any other success
								// status or error closes the store through FailedResponseApi. The
								// flag is cleared in each non-success path.
								if(result == MGASClient.RESULT.SUCCESS)
								{
									Debug.Log("PremiumOfferList - "+text);
									JSONNode jn = JSON.Parse(text);
									
									if("00".Equals((string)jn["Result"]["PROC_STAT"]))
									{
										PREMIUM_OFFER_LIST p_list = new PREMIUM_OFFER_LIST();
										
										p_list.seq = jn["List"][0]["SEQ"].AsInt;
										p_list.item_no = jn["List"][0]["ITEM_NO"].AsInt;
										p_list.item_name = (string)jn["List"][0]["ITEM_NAME"];
										p_list.item_price = jn["List"][0]["BASE_PRICE"].AsFloat;
										p_list.special_price = jn["List"][0]["SPECIAL_PRICE"].AsFloat;
										p_list.special_info = (string)jn["List"][0]["SPECIAL_INFO"];
										p_list.bonus_ratio = jn["List"][0]["BONUS_RATIO"].AsFloat;
										
										// The three chip counts are summed and multiplied by ten
										// for monthlyPackageInfoLabels[0] in setMontlyProduct.
										p_list.daily_reward1 = jn["List"][0]["CHIP_10DAYS_CNT"].AsLong;
										p_list.daily_reward2 = jn["List"][0]["CHIP_20DAYS_CNT"].AsLong;
										p_list.daily_reward3 = jn["List"][0]["CHIP_30DAYS_CNT"].AsLong;
										
										ClientInfo.Instance._client_info.PREMIUM_OFFER.Add(p_list);
										
										StartCoroutine(setMontlyProduct());
										return;
									}
								}
								else if(result == MGASClient.RESULT.TIME_OUT)
								{
									CPopupManager.Instance.ShowMessageOk(StringPack.STRING_CHECK_NET_CONDITION,timeOutCallBack);
									isBlockingClick = false;
									return;
								}
								
								FailedResponseApi();
								isBlockingClick = false;
						  }
						  )
						  .SetTimeout(10)
	                      .SetRetryCount(1));
			}
			else
			{
				// 중복으로, 매번 get 해올이유 없음.
				StartCoroutine(setMontlyProduct());
			}
		}
		else
		{
			// 정기결제 실제 받았는지 체크.
			AndroidManager.Instance.mgasclient.Enq(
				MGASClient.MGASElement.Create().SetController("Payment/PaymentMonth")
                          .SetParam(new MGASClient.MGASSetParam(
							el=>{
								if(GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
									return false;
								
								el.AddURiParam(GlobalData.g_iUSN)
									.AddURiParam(GlobalData.g_strLoginToken)
									.AddURiParam(GlobalData.g_strMonthlyPackageOrderId);
								return true;
							}
						)
                      )
					  .SetCallback(new MGASClient.MGASCallback(ApiPaymentMonthCallback))
					  .SetTimeout(10)
                      .SetRetryCount(1));
		}
	}
	
	/// <summary>
	/// Needs status "00" and at least 30 List entries to build the attendance panel; anything short
	/// of that, apart from a timeout, closes the store through FailedResponseApi.
	/// </summary>
	private void ApiPaymentMonthCallback(MGASClient.RESULT result,string text)
	{
		if(result == MGASClient.RESULT.SUCCESS)
		{
			string response = text;
			
			Debug.Log("ApiPaymentMonthCallback :: ResponseApi => " + response);
			
			JSONNode jn = JSONNode.Parse(response);
			
			if(jn != null && "00".Equals((string)jn["Result"]["PROC_STAT"]) && jn["List"].Count >= 30)
			{
				// Both arrays are allocated on the first good response and then reused, so their
				// sizes come from that response's count; attendanceResult has one extra slot for
				// today's index.
				if(attendanceResult == null)
					attendanceResult = new byte[jn["List"].Count + 1];
				
				if(dailyBonusMoney == null)
					dailyBonusMoney = new long[jn["List"].Count];
				
				// 0번 인덱스는 오늘 출석일
				attendanceResult[0] = 0;
				
				// Slot 0 ends at the first day whose status is 2, or, if there is none, at the
				// last day with a status above 0. Example: statuses 1, 1, 2, 0, … give slot 0 = 3,
				// because the check stops moving once the day it points at has status 2.
				for(byte i = 0; i < jn["List"].Count; i++)
				{
					attendanceResult[i + 1] = (byte)jn["List"][i]["ORDER_STATUS"].AsInt;
					dailyBonusMoney[i] = jn["List"][i]["MONTH_MONEY"].AsLong;
					
					if(attendanceResult[0] == 0 || attendanceResult[attendanceResult[0]] != 2)
					{
						if(attendanceResult[i + 1] > 0)
						{
							attendanceResult[0] = (byte)(i + 1);
						}
					}
				}
				
				// Every day after today is marked 3. With no day above 0, slot 0 stays 0 and all
				// thirty days become 3.
				for(byte i = (byte)(attendanceResult[0] + 1); i < attendanceResult.Length; i++)
				{
					attendanceResult[i] = 3;
				}
				
				StartCoroutine(setAttendanceReward());
				return;
			}
		}
		else if(result == MGASClient.RESULT.TIME_OUT)
		{
			isBlockingClick = false;
			CPopupManager.Instance.ShowMessageOk(StringPack.STRING_CHECK_NET_CONDITION,timeOutCallBack);
			return;
		}
		
		FailedResponseApi();
		isBlockingClick = false;
	}

	public void OnClickPremiumItem()
	{
		setStoreMode(4);
	}
	
	/// <summary>
	/// Makes OnClickChipsItem return to the first-purchase page instead of the normal one.
	/// </summary>
	public void OnClickPremiumItemForFirstOffer()
	{
		isFirstOffer = true;
		
		setStoreMode(4);
	}
	
	public void OnClickChipsItem()
	{
		if(isFirstOffer)
		{
			setStoreMode(1);
		}
		else
		{
			setStoreMode(0);
		}
	}

	/// <summary>
	/// The lucky chip box page opens only in the casino lobby; elsewhere the click is ignored.
	/// </summary>
	public void OnClickLuckyChipBox()
	{
		if(SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby) return;
		setStoreMode(5);
	}

	#region ==========MonthlyPackage====================
	/// <summary>
	/// Shows the purchase panel of page 4, fills prices and totals from PREMIUM_OFFER[0], then
	/// slides it in against whichever page is showing. From pages 0 and 1 the old page leaves to
	/// the left and this panel enters from the right; from page 5 it enters from the left. With no
	/// page showing, the flag is simply cleared.
	/// </summary>
	IEnumerator setMontlyProduct()
	{		
		storeObjs[4].SetActive(true);
		monthlyProduction.gameObject.SetActive(true);
		attendanceReward.gameObject.SetActive(false);
		
		// Outside the lobby the lucky chip box button and the arrow are hidden, matching
		// OnClickLuckyChipBox, which refuses outside the lobby.
		if(SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby)
		{
			if(storeObjs[4].transform.Find("luckyChipBoxBtn") != null)
			{
				storeObjs[4].transform.Find("luckyChipBoxBtn").gameObject.SetActive(false);
			}
			storeObjs[4].transform.Find("leftArrowBtn/rightArrowBtn").gameObject.SetActive(false);
		}
		else
		{
			if(storeObjs[4].transform.Find("luckyChipBoxBtn") != null)
			{
				storeObjs[4].transform.Find("luckyChipBoxBtn").gameObject.SetActive(true);
			}
			storeObjs[4].transform.Find("leftArrowBtn/rightArrowBtn").gameObject.SetActive(true);
		}
		
		tk2dTextMesh lbl = monthlyProduction.Find("Price/lblBefore").GetComponent<tk2dTextMesh>();
		lbl.text = "$ "+ClientInfo.Instance._client_info.PREMIUM_OFFER[0].item_price;
		
		lbl = monthlyProduction.Find("Price/lblAfter").GetComponent<tk2dTextMesh>();
		lbl.text = "$ "+ClientInfo.Instance._client_info.PREMIUM_OFFER[0].special_price;
		
		// Convert.ToInt64 throws a FormatException if special_info is not a whole number.
		monthlyPackageInfoLabels[1].text = GameManager.Instance.ToStringMoney(Convert.ToInt64(ClientInfo.Instance._client_info.PREMIUM_OFFER[0].special_info),GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
		// Example: daily rewards 1000, 2000 and 3000 give (3000 + 2000 + 1000) * 10 = 60000 on
		// label 0.
		monthlyPackageInfoLabels[0].text = GameManager.Instance.ToStringMoney(Convert.ToInt64((ClientInfo.Instance._client_info.PREMIUM_OFFER[0].daily_reward3 + ClientInfo.Instance._client_info.PREMIUM_OFFER[0].daily_reward2 + ClientInfo.Instance._client_info.PREMIUM_OFFER[0].daily_reward1 )*10),GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
		
		monthlyProduction.localPosition = Vector3.zero;
		
		// Both shared buttons ride on the panel during the slide and are handed back to
		// storeObjs[4] in the tween's end handler.
		storeObjs[4].transform.Find("chipsItemBtn").parent = monthlyProduction;
		storeObjs[4].transform.Find("luckyChipBoxBtn").parent = monthlyProduction;
		
		if(storeObjs[0].activeSelf)
		{
			HotweenAnimation.MoveTo(normalStoreItems, new Vector3(-1920 * 1, 0, 0), 0, 0.5f, EaseType.EaseOutCubic, delegate()
			{
				storeObjs[0].SetActive(false);
				normalStoreItems.localPosition = Vector3.zero;	
			});
			monthlyProduction.localPosition = new Vector3(1920 * 1, 0, 0);
			HotweenAnimation.MoveTo(monthlyProduction, Vector3.zero, 0, 0.5f, EaseType.EaseOutCubic, delegate()
			{
				monthlyProduction.Find("chipsItemBtn").parent = storeObjs[4].transform;
				monthlyProduction.Find("luckyChipBoxBtn").parent = storeObjs[4].transform;
				isBlockingClick = false;
			});
			
			// Waits as long as the 0.5 s tween before the coroutine ends.
			yield return new WaitForSeconds(0.5f);
		}
		else if(storeObjs[1].activeSelf)
		{
			HotweenAnimation.MoveTo(firstOfferItems, new Vector3(-1920 * 1, 0, 0), 0, 0.5f, EaseType.EaseOutCubic, delegate()
			{
				storeObjs[1].SetActive(false);
				firstOfferItems.localPosition = Vector3.zero;	
			});
			monthlyProduction.localPosition = new Vector3(1920 * 1, 0, 0);
			HotweenAnimation.MoveTo(monthlyProduction, Vector3.zero, 0, 0.5f, EaseType.EaseOutCubic, delegate()
			{
				monthlyProduction.Find("chipsItemBtn").parent = storeObjs[4].transform;
				monthlyProduction.Find("luckyChipBoxBtn").parent = storeObjs[4].transform;
				isBlockingClick = false;
			});
			
			yield return new WaitForSeconds(0.5f);
		}
		else if(storeObjs[5].activeSelf)
		{
			HotweenAnimation.MoveTo(trsLuckyChipBox, new Vector3(1920 * 1, 0, 0), 0, 0.5f, EaseType.EaseOutCubic, delegate()
			{
				if(SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby)
				{
					couponBtObj.SetActive(false);
				}
				else
				{
					couponBtObj.SetActive(true);
				}
				userVipSpr.gameObject.SetActive(true);
				
				storeObjs[5].SetActive(false);
				trsLuckyChipBox.transform.localPosition = Vector3.zero;
			});
			
			monthlyProduction.localPosition = new Vector3(-1920 * 1, 0, 0);
			HotweenAnimation.MoveTo(monthlyProduction, Vector3.zero, 0, 0.5f, EaseType.EaseOutCubic, delegate()
			{
				monthlyProduction.Find("chipsItemBtn").parent = storeObjs[4].transform;
				monthlyProduction.Find("luckyChipBoxBtn").parent = storeObjs[4].transform;
				isBlockingClick = false;
			});
		}
		else
		{
			isBlockingClick = false;
		}
		
		yield return null;
	}
	
	
	/// <summary>
	/// Shows the attendance panel of page 4 from attendanceResult and dailyBonusMoney, positions
	/// the claim button, shows the extend button and the end timer, then slides in like
	/// setMontlyProduct. It needs ApiPaymentMonthCallback to have filled at least thirty days.
	/// </summary>
	IEnumerator setAttendanceReward()
	{	
		storeObjs[4].SetActive(true);
		monthlyProduction.gameObject.SetActive(false);
		attendanceReward.gameObject.SetActive(true);
		
		if(SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby)
		{
			if(storeObjs[4].transform.Find("luckyChipBoxBtn") != null)
			{
				storeObjs[4].transform.Find("luckyChipBoxBtn").gameObject.SetActive(false);
			}
			storeObjs[4].transform.Find("leftArrowBtn/rightArrowBtn").gameObject.SetActive(false);
		}
		else
		{
			if(storeObjs[4].transform.Find("luckyChipBoxBtn") != null)
			{
				storeObjs[4].transform.Find("luckyChipBoxBtn").gameObject.SetActive(true);
			}
			storeObjs[4].transform.Find("leftArrowBtn/rightArrowBtn").gameObject.SetActive(true);
		}
		
		// 현 라벨위치 변경으로 일단 한줄밖에 쓸수가 없어서 첫줄에 묶어서 표현할 수 밖에없음
		monthlyPackageInfoLabels[4].gameObject.transform.localPosition = new Vector3(monthlyPackageInfoLabels[4].gameObject.transform.localPosition.x, monthlyPackageInfoLabels[3].gameObject.transform.localPosition.y, monthlyPackageInfoLabels[4].gameObject.transform.localPosition.z);
		// Labels 4 and 5 are moved onto label 3's row, as the Korean comment above notes.
		monthlyPackageInfoLabels[5].gameObject.transform.localPosition = new Vector3(monthlyPackageInfoLabels[5].gameObject.transform.localPosition.x, monthlyPackageInfoLabels[3].gameObject.transform.localPosition.y, monthlyPackageInfoLabels[5].gameObject.transform.localPosition.z);
		
		// The three labels show the rewards of days 1, 11 and 21, at indices 0, 10 and 20.
		monthlyPackageInfoLabels[3].text = GameManager.Instance.ToStringMoney(dailyBonusMoney[0],GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
		monthlyPackageInfoLabels[4].text = GameManager.Instance.ToStringMoney(dailyBonusMoney[10],GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
		monthlyPackageInfoLabels[5].text = GameManager.Instance.ToStringMoney(dailyBonusMoney[20],GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
		
		// Each cell "days/1" to "days/30" gets its day number, status and reward; day i uses
		// reward index i - 1.
		for(byte i = 1; i <= 30; i++)
		{
			attendanceReward.Find("days/"+i).GetComponent<AttendanceDay>().Set(i,attendanceResult[i],dailyBonusMoney[i-1]);
		}
		
		// Today's reward is dailyBonusMoney[today - 1]. If no day had a status above 0, slot 0 is
		// 0 and day 1's reward is shown.
		attendanceReward.Find("titlebg/dailyGift/lblChips").GetComponent<tk2dTextMesh>().text = string.Format(StringPack.STRING_CHIPS,dailyBonusMoney[Math.Max(attendanceResult[0]-1, 0)]);
		
		// No day yet, or status 1 on today's slot, shows the gift sprite and hides the claim button.
		// Any other status moves the button onto today's day cell.
		if(attendanceResult[0] == 0 || attendanceResult[attendanceResult[0]] == 1)
		{
			attendanceReward.Find("titlebg/dailyGift").GetComponent<tk2dSprite>().enabled = true;
			
			GetRewardBtn.gameObject.SetActive(false);
			GetRewardBtn.GetComponent<Collider>().enabled = false;
		}
		else
		{
			attendanceReward.Find("titlebg/dailyGift").GetComponent<tk2dSprite>().enabled = false;
			
			GetRewardBtn.gameObject.SetActive(true);
			GetRewardBtn.GetComponent<Collider>().enabled = true;

			// The button is reparented onto today's cell and reset to local origin and unit scale,
			// so it sits on that cell.
			GetRewardBtn.transform.parent = attendanceReward.Find("days/"+attendanceResult[0]);
			GetRewardBtn.transform.localPosition = Vector3.zero;
			GetRewardBtn.transform.localScale = Vector3.one;
			
			Debug.LogWarning("isTodayFirst ? "+isTodayFirst);
			if(isTodayFirst)
			{
				// 어차피 날짜 지나면 다시 로드함. 이건 1초 단위도 계산해야해서 이 코드에서 해야.
				if((GlobalData.g_spanMonthlyPackageTimeOut - DateTime.Now).TotalSeconds <= 432000)
				{
					CPopupManager.Instance.ShowMessageOkCancel(string.Format(StringPack.STRING_EXTEND_PERIOD_RECOMMAND,(long)(GlobalData.g_spanMonthlyPackageTimeOut - DateTime.Now).TotalSeconds / 3600),onCloseExtendMsg);
				}
			}
		}
		
		// 2592000 seconds is thirty days; the extend button shows only when at most that much time
		// is left.
		if((long)(GlobalData.g_spanMonthlyPackageTimeOut - DateTime.Now).TotalSeconds <= 2592000)
		{
			ExtendPeriodBtn.gameObject.SetActive(true);
		}
		else
		{
			ExtendPeriodBtn.gameObject.SetActive(false);
		}
		
		//-----------하단 타이머.
		StopCoroutine("TickEndIn");
		StartCoroutine("TickEndIn");
		
		attendanceReward.localPosition = Vector3.zero;
		
		// The buttons are only moved if chipsItemBtn is still under storeObjs[4], i.e. not already
		// riding on a panel.
		if(storeObjs[4].transform.Find("chipsItemBtn") != null)
		{
			storeObjs[4].transform.Find("chipsItemBtn").parent = attendanceReward;
			storeObjs[4].transform.Find("luckyChipBoxBtn").parent = attendanceReward;
		}
		
		if(storeObjs[0].activeSelf)
		{
			HotweenAnimation.MoveTo(normalStoreItems, new Vector3(-1920 * 1, 0, 0), 0, 0.5f, EaseType.EaseOutCubic, delegate()
			{
				storeObjs[0].SetActive(false);
				normalStoreItems.localPosition = Vector3.zero;	
			});
			attendanceReward.localPosition = new Vector3(1920 * 1, 0, 0);
			HotweenAnimation.MoveTo(attendanceReward, Vector3.zero, 0, 0.5f, EaseType.EaseOutCubic, delegate()
			{
				attendanceReward.Find("chipsItemBtn").parent = storeObjs[4].transform;
				attendanceReward.Find("luckyChipBoxBtn").parent = storeObjs[4].transform;
				isBlockingClick = false;
			});
			
			yield return new WaitForSeconds(0.5f);
		}
		else if(storeObjs[1].activeSelf)
		{
			HotweenAnimation.MoveTo(firstOfferItems, new Vector3(-1920 * 1, 0, 0), 0, 0.5f, EaseType.EaseOutCubic, delegate()
			{
				storeObjs[1].SetActive(false);
				firstOfferItems.localPosition = Vector3.zero;	
			});
			attendanceReward.localPosition = new Vector3(1920 * 1, 0, 0);
			HotweenAnimation.MoveTo(attendanceReward, Vector3.zero, 0, 0.5f, EaseType.EaseOutCubic, delegate()
			{
				attendanceReward.Find("chipsItemBtn").parent = storeObjs[4].transform;
				attendanceReward.Find("luckyChipBoxBtn").parent = storeObjs[4].transform;
				isBlockingClick = false;
			});
			
			yield return new WaitForSeconds(0.5f);
		}
		else if(storeObjs[5].activeSelf)
		{
			HotweenAnimation.MoveTo(trsLuckyChipBox, new Vector3(1920 * 1, 0, 0), 0, 0.5f, EaseType.EaseOutCubic, delegate()
			{
				if(SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby)
				{
					couponBtObj.SetActive(false);
				}
				else
				{
					couponBtObj.SetActive(true);
				}
				userVipSpr.gameObject.SetActive(true);
				
				storeObjs[5].SetActive(false);
				trsLuckyChipBox.transform.localPosition = Vector3.zero;
			});
			attendanceReward.localPosition = new Vector3(-1920 * 1, 0, 0);
			HotweenAnimation.MoveTo(attendanceReward, Vector3.zero, 0, 0.5f, EaseType.EaseOutCubic, delegate()
			{
				attendanceReward.Find("chipsItemBtn").parent = storeObjs[4].transform;
				attendanceReward.Find("luckyChipBoxBtn").parent = storeObjs[4].transform;
				isBlockingClick = false;
			});
			
			yield return new WaitForSeconds(0.5f);
		}
		else
		{
			isBlockingClick = false;
		}
		
		yield return null;
	}
	
	
	/// <summary>
	/// Shows the time left on the package as hours:minutes:seconds and restarts itself by name once
	/// a second. Example: 93784 seconds gives s = 4, m = 93780 / 60 % 60 = 3, h = 26, shown as
	/// "0026:03:04". When the time left is zero or negative, no part is above 0, so the chain stops
	/// after showing it once.
	/// </summary>
	IEnumerator TickEndIn()
	{
		// 1초마다 시간 틱별로 업데이트
		long ticks = (long)(GlobalData.g_spanMonthlyPackageTimeOut - DateTime.Now).TotalSeconds;
				
		long s = ticks % 60;
		long m = (ticks - s) / 60 % 60;
		long h = ticks / 3600;
		
		EndInLbl.text = string.Format("{0:0000}:{1:00}:{2:00}", h, m, s);
		yield return new WaitForSeconds(1);
		if(h > 0 || m > 0 || s > 0)
			StartCoroutine ("TickEndIn");
	}

	/// <summary>
	/// Lobby only. It hides the claim button before sending the request so it cannot be pressed
	/// twice, then claims today's reward with month_day set to slot 0. On "00" it credits the
	/// account, clears the package state, and asks PaymentMonthCheck whether the package is still
	/// active. Other success statuses do nothing further, and the button stays hidden.
	/// </summary>
	public void OnClickRewardBtn()
	{
		if(SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby)
		{
			CPopupManager.Instance.ShowToastMsg(StringPack.STRING_DAILY_GIFT_LOBBY_ONLY,1f);
			return;
		}
		
		GetRewardBtn.gameObject.SetActive(false);
		GetRewardBtn.GetComponent<Collider>().enabled = false;
		
		//ApiPaymentMonth
		AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create().SetController("Payment/PaymentMonth")
                                      .SetParam(new MGASClient.MGASSetParam(
					el=>{
						if(GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
							return false;
						
						el.AddBodyParam("usn",GlobalData.g_iUSN)
							.AddBodyParam("login_token",GlobalData.g_strLoginToken)
							.AddBodyParam("order_id",GlobalData.g_strMonthlyPackageOrderId)
							.AddBodyParam("month_day",attendanceResult[0]);
						return true;
					}
                ))
					  .SetCallback((MGASClient.RESULT result,string text)=>
				{
							if(result == MGASClient.RESULT.SUCCESS)
							{
								Debug.Log("Payment/PaymentMonth Callback : "+text);					
								JSONNode node = JSON.Parse(text);
								
								if(node != null && "00".Equals((string)node["Result"]["PROC_STAT"]))
								{
									GlobalData.SetUserAccount(node["List"]["AccountReal"].AsLong,0);
									
									// The coin effect shows today's reward; slot 0 is at least 1
									// here because the button is only shown when slot 0 is
									// non-zero.
									CPopupManager.Instance.showEarnMoneyCoinEffNoMoneyUpdate(0,dailyBonusMoney[attendanceResult[0] - 1],0);
									GlobalData.updateTopMenuMoney();
									CPopupManager.Instance.ShowToastMsg(StringPack.STRING_DAILY_GIFT_ARRIVED,1f);
									
									// The package state is cleared here, and the PaymentMonthCheck
									// callback restores it if the server still reports the package
									// as paid.
									GlobalData.g_bMonthlyPackageBoughtUser = false;
									GlobalData.g_spanMonthlyPackageTimeOut = DateTime.Now;
									GlobalData.g_strMonthlyPackageOrderId = string.Empty;
									
									AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().SetMonthlyPaymentUserEffect(false);
									
									// The alarm release and setMonthlyRewardTime only run before
									// 21:00 local time.
									if(DateTime.Now.Hour < 21)
									{
										AndroidManager.Instance.RealeseAlarm(100);
										
										N_GData.instance.setMonthlyRewardTime();
									}
									
									AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create().SetController("Payment/PaymentMonthCheck")
				                                                     .SetParam(new MGASClient.MGASSetParam(
																		el=>{
																			if(GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
																				return false;
																			
																			el.AddURiParam(GlobalData.g_iUSN)
																			.AddURiParam(GlobalData.g_strLoginToken);
																			return true;
																		}
																	))
																	 .SetCallback((MGASClient.RESULT result2,string text2)=>
																  {
																		if(result2 == MGASClient.RESULT.SUCCESS)
																		{
																			Debug.Log("PaymentMonthCheck - "+text2);
																			JSONNode jn = JSON.Parse(text2);
																			
																			// The package counts as active only when PAYMENT_CHK
																			// reads true.
																			if(node != null && jn["List"] != null && jn["List"]["PAYMENT_CHK"] != null && jn["List"]["PAYMENT_CHK"].AsBool)
																			{
																				GlobalData.g_bMonthlyPackageBoughtUser = true;
																				
																				// With an order id and TIME_CHK above 0 seconds, the
																				// timeout becomes now plus TIME_CHK, and
																				// PaymentMonth is queried again; its callback
																				// rebuilds the attendance panel.
																				if(!string.IsNullOrEmpty(jn["List"]["ORDER_ID"]) && jn["List"]["TIME_CHK"].AsLong > 0)
																				{
																					GlobalData.g_strMonthlyPackageOrderId = (string)jn["List"]["ORDER_ID"];
																					GlobalData.g_spanMonthlyPackageTimeOut = DateTime.Now.AddSeconds((double)jn["List"]["TIME_CHK"].AsLong);
																					Debug.Log("Set TimeOut : "+GlobalData.g_spanMonthlyPackageTimeOut);
																					
																					AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().SetMonthlyPaymentUserEffect(true);
																					
																					AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create().SetController("Payment/PaymentMonth")
						                                                                                       .SetParam(new MGASClient.MGASSetParam(
																								el=>{
																									if(GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
																										return false;
																									
																									el.AddURiParam(GlobalData.g_iUSN)
																									.AddURiParam(GlobalData.g_strLoginToken)
																									.AddURiParam(GlobalData.g_strMonthlyPackageOrderId);
																									return true;
																								}
						                                                                                           
						                                                                                       ))
																					                           .SetCallback(new MGASClient.MGASCallback(ApiPaymentMonthCallback))
																								               .SetTimeout(10)
																							                   .SetRetryCount(1));
																				}
																			}
																		}
																		else if(result2 == MGASClient.RESULT.TIME_OUT)
																		{
																			CPopupManager.Instance.ShowMessageOk(StringPack.STRING_CHECK_NET_CONDITION,timeOutCallBack);
																		}
																  })
																      .SetTimeout(10)
																			.SetRetryCount(1));
								}
							}
							else if(result == MGASClient.RESULT.TIME_OUT)
							{
								CPopupManager.Instance.ShowMessageOk(StringPack.STRING_CHECK_NET_CONDITION,timeOutCallBack);
							}
						}
                        )
                                                        .SetTimeout(10)
                                                        .SetRetryCount(1));
	}

	/// <summary>
	/// Extends the package only when the message popup closed with option 1.
	/// </summary>
	public void onCloseExtendMsg(CPopupBase obj)
	{
		CPopMessage pm = obj as CPopMessage;
		if(pm.closingOption == 1)
		{
			OnClickExtendBtn();
		}
	}
	
	/// <summary>
	/// Makes sure a premium offer is cached, then asks the user to buy with its special price;
	/// confirmation goes to buyMonthlyItemCallBack. This fetch does not read the CHIP_*DAYS_CNT
	/// fields, so a cached entry made here has no daily reward counts from the server.
	/// </summary>
	public void OnClickExtendBtn()
	{
		if(ClientInfo.Instance._client_info.PREMIUM_OFFER.Count == 0)
		{
			// 정기결제 상품 아직 받아온 적없음. 요청한다.
			AndroidManager.Instance.mgasclient.Enq(
				MGASClient.MGASElement.Create().SetController("Payment/PremiumOfferList")
                              .SetParam(new MGASClient.MGASSetParam(
								el=>{
									if(GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
										return false;
									
									el.AddURiParam(GlobalData.g_iUSN)
										.AddURiParam(GlobalData.g_strLoginToken);
									return true;
								}
							)
	                      )
						  .SetCallback((MGASClient.RESULT result,string text)=>
						  {
								if(result == MGASClient.RESULT.SUCCESS)
								{
									JSONNode jn = JSON.Parse(text);
									
									if("00".Equals((string)jn["Result"]["PROC_STAT"]))
									{
										PREMIUM_OFFER_LIST p_list = new PREMIUM_OFFER_LIST();
										
										p_list.seq = jn["List"][0]["SEQ"].AsInt;
										p_list.item_no = jn["List"][0]["ITEM_NO"].AsInt;
										p_list.item_name = (string)jn["List"][0]["ITEM_NAME"];
										p_list.item_price = jn["List"][0]["BASE_PRICE"].AsFloat;
										p_list.special_price = jn["List"][0]["SPECIAL_PRICE"].AsFloat;
										p_list.special_info = (string)jn["List"][0]["SPECIAL_INFO"];
										p_list.bonus_ratio = jn["List"][0]["BONUS_RATIO"].AsFloat;
										
										ClientInfo.Instance._client_info.PREMIUM_OFFER.Add(p_list);
										
										CPopupManager.Instance.ShowMessageBuyCancel(string.Format(StringPack.STRING_PREMIUM_PACK_EXTEND,ClientInfo.Instance._client_info.PREMIUM_OFFER[0].special_price),buyMonthlyItemCallBack);
										return;
									}
								}
								else if(result == MGASClient.RESULT.TIME_OUT)
								{
									CPopupManager.Instance.ShowMessageOk(StringPack.STRING_CHECK_NET_CONDITION,timeOutCallBack);
									return;
								}
								
								FailedResponseApi();
						  }
						  )
						  .SetTimeout(10)
	                      .SetRetryCount(1));
		}
		else
		{
			CPopupManager.Instance.ShowMessageBuyCancel(string.Format(StringPack.STRING_PREMIUM_PACK_EXTEND,ClientInfo.Instance._client_info.PREMIUM_OFFER[0].special_price),buyMonthlyItemCallBack);
		}
	}
	
	//---------------------------
	
	#endregion

	#region ==================일반 목록===============================
	/// <summary>
	/// 일반 상점
	/// </summary>
	public void setNormalStore()
	{
		bisPayment = true;
		
		// Slot graphics run in reverse, so slot 0 shows "shop_goods_5" and slot 5 shows
		// "shop_goods_0". Slots 0 to 2 take the first three badge sprites, and slots 3 to 5 share
		// the fourth.
		int[] resources = {5,4,3,2,1,0};
		int[] bonusBgSpriteIndex = {0,1,2,3,3,3};

		// Shows only the page for the current StoreMode.
		N_Utils.setObjActiveInArr(storeObjs, StoreMode);
		
		if(SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby)
		{
			storeObjs[0].transform.Find("contents/luckyChipBoxBtn").gameObject.SetActive(false);
		}
		else
		{
			storeObjs[0].transform.Find("contents/luckyChipBoxBtn").gameObject.SetActive(true);
		}
		
		SqliteCommand cmds = AndroidManager.Instance.sqlitemanager.ReadBasicOfferOrderBySeqDesc ();
		if(cmds != null)
		{
			using (SqliteDataReader reader = cmds.ExecuteReader())
			{
				for (int i = 0; i < buyItemTrans.Length; i++)
				{
					if (reader.Read())
					{
						OFFER_LIST buy_item = new OFFER_LIST();
						
						buy_item.seq = reader.GetInt32(0);
						buy_item.item_price = reader.GetFloat(1);
						buy_item.item_info = reader.GetString(2);
						buy_item.item_ratio = reader.GetInt32(3);

						// The best slot gets the "_2" bar background and the hit slot gets the hit
						// sprite and the "_1" bar; every other slot has its "best" child
						// deactivated, and no code here reactivates it.
						Transform target = buyItemTrans[i].Find("best");				
						if(target != null)
						{
							if(bestIndex == i)
							{
								tk2dSlicedSprite bg = buyItemTrans[i].GetComponent<tk2dSlicedSprite>();
								bg.SetSprite ("g_shop_barbg_2");
							}else if(hitIndex == i) { 					
								tk2dSprite rec = target.GetComponent<tk2dSprite>();
								rec.SetSprite ("shop_hitgoods");
								
								tk2dSlicedSprite bg = buyItemTrans[i].GetComponent<tk2dSlicedSprite>();
								bg.SetSprite ("g_shop_barbg_1");
							}
							else
							{
								target.gameObject.SetActive(false);
							}
						}

						target = buyItemTrans[i].Find("gold");
						if(target != null)
						{
							tk2dSprite spr = target.GetComponent<tk2dSprite>();
							
							spr.SetSprite("shop_goods_"+resources[i]);
						}

						// 이벤트 칩 설명
						target = buyItemTrans[i].Find("chipBg/chip");
						if(target != null)
						{
							tk2dTextMesh lbl = target.GetComponent<tk2dTextMesh>();

							// long.Parse throws if the chip text is not a whole number.
							lbl.text = GameManager.Instance.ToStringMoney(long.Parse(buy_item.item_info),GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
						}
						
						// 금액당 칩 설명
						target = buyItemTrans[i].Find("per1chip");
						if(target != null)
						{
							tk2dTextMesh lbl = target.GetComponent<tk2dTextMesh>();

							// Chips per dollar use float division and truncate, e.g. 1,000,000
							// chips at 4.99 gives 200400.
							lbl.text = GameManager.Instance.ToStringMoney((long)(long.Parse(buy_item.item_info) / (buy_item.item_price)),GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
						}
						
						// 결제 금액
						target = buyItemTrans[i].Find("price");
						if(target != null)
						{
							tk2dTextMesh lbl = target.GetComponent<tk2dTextMesh>();
							lbl.text = "$ "+buy_item.item_price;
						}
						
						// 보너스 퍼센트
						target = buyItemTrans[i].Find("bonusPer");
						if(target != null)
						{
							tk2dTextMesh lbl = target.GetComponent<tk2dTextMesh>();
							
							lbl.text = "+"+buy_item.item_ratio;
						}
						
						// 보너스 퍼센트 배경
						target = buyItemTrans[i].Find("bonusBg");
						if(target != null)
						{
							tk2dSprite spr = target.GetComponent<tk2dSprite>();
							
							spr.SetSprite(bonusPerBgSprNames[bonusBgSpriteIndex[i]]);
						}
						// The slot object is renamed to the offer's seq, and BuyItem parses the
						// clicked item's name back into that sequence.
						buyItemTrans[i].name = buy_item.seq.ToString();
					}
				}
			}
			// Disposed after the using block has closed the reader.
			cmds.Dispose();
		}
	}

	/// <summary>
	/// 최초구매 상점
	/// </summary>
	public void setFirstStore()
	{
		bisPayment = true;
		
		int[] resources = {3,2,1,0};
		int[] bonusBgSpriteIndex = {0,1,2,3};

		N_Utils.setObjActiveInArr(storeObjs, StoreMode);
		
		if(SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby)
		{
			storeObjs[1].transform.Find("contents/luckyChipBoxBtn").gameObject.SetActive(false);
		}
		else
		{
			storeObjs[1].transform.Find("contents/luckyChipBoxBtn").gameObject.SetActive(true);
		}
		
		SqliteCommand cmds = AndroidManager.Instance.sqlitemanager.ReadEventOfferOrderBySeqDesc();
		
		if(cmds != null)
		{
			using (SqliteDataReader reader = cmds.ExecuteReader())
			{
				for (int i = 0; i < buyItemTrans.Length; i++)
				{
					if (reader.Read())
					{
						OFFER_LIST buy_item = new OFFER_LIST();
						
						buy_item.seq = reader.GetInt32(0);
						buy_item.item_price = reader.GetFloat(1);
						buy_item.item_info = reader.GetString(2);
						buy_item.item_ratio = reader.GetInt32(3);
						
						Transform target = buyItemTrans[i].Find("best");
						
						if(target != null)
						{
							if(firstOfferbestIndex == i)
							{
								tk2dSlicedSprite bg = buyItemTrans[i].GetComponent<tk2dSlicedSprite>();
								bg.SetSprite ("g_shop_specialbarbg_2");
							}else if(firstOfferhitIndex == i) { 	
								
								tk2dSprite rec = target.GetComponent<tk2dSprite>();
								rec.SetSprite ("shop_hitgoods");
								
								tk2dSlicedSprite bg = buyItemTrans[i].GetComponent<tk2dSlicedSprite>();
								bg.SetSprite ("g_shop_specialbarbg_1");
							}
							else
							{
								target.gameObject.SetActive(false);
							}
						}
						
						target = buyItemTrans[i].Find("gold");
						if(target != null)
						{
							tk2dSprite spr = target.GetComponent<tk2dSprite>();
							
							spr.SetSprite("shop_goods_"+resources[i]);
						}
						
						// 이벤트 칩 설명
						target = buyItemTrans[i].Find("chipBg/chip");
						if(target != null)
						{
							tk2dTextMesh lbl = target.GetComponent<tk2dTextMesh>();
							
							lbl.text = GameManager.Instance.ToStringMoney(long.Parse(buy_item.item_info),GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
						}
						
						// 금액당 칩 설명
						target = buyItemTrans[i].Find("per1chip");
						if(target != null)
						{
							tk2dTextMesh lbl = target.GetComponent<tk2dTextMesh>();
							
							lbl.text = GameManager.Instance.ToStringMoney((long)(long.Parse(buy_item.item_info) / (buy_item.item_price)),GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
						}
						
						// 결제 금액
						target = buyItemTrans[i].Find("price");
						if(target != null)
						{
							tk2dTextMesh lbl = target.GetComponent<tk2dTextMesh>();
							lbl.text = "$ "+buy_item.item_price;
						}
						
						// 보너스 퍼센트
						target = buyItemTrans[i].Find("bonusPer");
						if(target != null)
						{
							tk2dTextMesh lbl = target.GetComponent<tk2dTextMesh>();
							
							lbl.text = "+"+buy_item.item_ratio;
						}
						
						// 보너스 퍼센트 배경
						target = buyItemTrans[i].Find("bonusBg");
						if(target != null)
						{
							tk2dSprite spr = target.GetComponent<tk2dSprite>();
							
							spr.SetSprite(bonusPerBgSprNames[bonusBgSpriteIndex[i]]);
						}
						buyItemTrans[i].name = buy_item.seq.ToString();
					}
				}
			}
			cmds.Dispose();
		}
	} // end setFirstStore

	/// <summary>
	/// 특가 상점.
	/// 10M 특가상점을 대상으로 하며, 서버 데이터를 참조.
	/// 기존에 기획된 포맷에 대응시켜 여러 오퍼를 노출.
	/// </summary>
	public void setSpecialOffer()
	{
		AndroidManager.Instance.mgasclient.Enq(
			MGASClient.MGASElement.Create().SetController("/SpecialOffer")
                .SetParam(new MGASClient.MGASSetParam(
				el=>{
					if(GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
						return false;
					
					el.AddURiParam(GlobalData.g_iUSN)
						.AddURiParam(GlobalData.g_strLoginToken)
						.AddURiParam(N_GameBlindList.PlayedChannel);
					return true;
				}
				))
					              .SetCallback(new MGASClient.MGASCallback(ApiSpecialOfferCallback))
					              .SetTimeout(10)
				                  .SetRetryCount(1));
	}
	
	/// <summary>
	/// Reads the status from "ProcStat", not "PROC_STAT" as the other callbacks do. On "00" it
	/// shows the page and fills one slot per List entry, so the List must not have more entries
	/// than buyItemTrans or the four-entry sprite arrays. Every other outcome except a timeout
	/// closes the store.
	/// </summary>
	public void ApiSpecialOfferCallback(MGASClient.RESULT result, string text)
	{
		if(result == MGASClient.RESULT.SUCCESS)
		{
			string response = text;
			
			Debug.Log("ApiSpecialOfferCallback :: ResponseApi => " + response);
			
			JSONNode jn = JSONNode.Parse(response);
			
			if(jn != null)
			{
				string rs = string.Empty;
				
				JSONNode tmpNode = jn["Result"]["ProcStat"];

				if(tmpNode != null)
					rs = tmpNode.Value;
				
				Debug.Log("결과 응답코드 => " + rs);
				if(rs.Equals("00"))
				{
					N_Utils.setObjActiveInArr(storeObjs, StoreMode);
					
					JSONNode tnode = jn["List"];

					// Reused across responses and cleared, so BuyItem only sees the latest list.
					if(lists == null)
						lists = new List<OFFER_LIST>();
					else
						lists.Clear();

					if(tnode != null)
					{
						// Purchases are enabled only when the response carries a List node.
						bisPayment = true;
						
						int[] resources = {3,2,1,0};
						int[] bonusBgSpriteIndex = {0,1,2,3};
						
						for(int i = 0 ; i < tnode.Count ; i++)
						{
							OFFER_LIST buy_item = new OFFER_LIST();
							
							buy_item.item_info = tnode[i]["SPECIAL_INFO"].Value;
							// int.Parse throws if BONUS_RATIO or SEQ is not a whole number.
							buy_item.item_ratio = int.Parse(tnode[i]["BONUS_RATIO"].Value);
							buy_item.item_price = tnode[i]["SPECIAL_PRICE"].AsFloat;
							buy_item.item_price = tnode[i]["SPECIAL_PRICE"].AsFloat;
							
							buy_item.seq = int.Parse(tnode[i]["SEQ"].Value);
							
							// Labels, price and slot name come from the mirrored entry, Count - 1
							// - i. The entry added to lists comes from index i. Example: with 4
							// entries, slot 0 shows tnode[3].
							int loopOfferIndex = tnode.Count-1-i;
							
							
							Transform target = buyItemTrans[i].Find("best");				
							
							if(target != null)
							{
								if(specialOfferbestIndex == i)
								{
									tk2dSlicedSprite bg = buyItemTrans[i].GetComponent<tk2dSlicedSprite>();
									bg.SetSprite ("g_shop_specialbarbg_2");
								}
								else if(specialOfferhitIndex == i) { 					
									tk2dSprite rec = target.GetComponent<tk2dSprite>();
									rec.SetSprite ("shop_hitgoods");
									
									tk2dSlicedSprite bg = buyItemTrans[i].GetComponent<tk2dSlicedSprite>();
									bg.SetSprite ("g_shop_specialbarbg_1");
								}
								else
								{
									target.gameObject.SetActive(false);
								}
							}
							
							target = buyItemTrans[i].Find("gold");
							
							if(target != null)
							{
								tk2dSprite spr = target.GetComponent<tk2dSprite>();
								
								spr.SetSprite("shop_goods_"+resources[i]);
							}
							
							// 이벤트 칩 설명
							target = buyItemTrans[i].Find("chipBg/chip");
							// Chip count and price come from the mirrored entry, so the per-dollar
							// value is, for example, 10,000,000 / 9.99 = 1001001 after truncation.
							long chip = tnode[loopOfferIndex]["SPECIAL_INFO"].AsLong;
							float price = tnode[loopOfferIndex]["SPECIAL_PRICE"].AsFloat;
							
							if(target != null)
							{
								tk2dTextMesh lbl = target.GetComponent<tk2dTextMesh>();
								
								lbl.text = GameManager.Instance.ToStringMoney(chip,GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
							}
							
							// 금액당 칩 설명
							target = buyItemTrans[i].Find("per1chip");
							if(target != null)
							{
								tk2dTextMesh lbl = target.GetComponent<tk2dTextMesh>();
								
								lbl.text = GameManager.Instance.ToStringMoney((long)(chip / (price)),GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
							}
							
							// 결제 금액
							target = buyItemTrans[i].Find("price");
							if(target != null)
							{
								tk2dTextMesh lbl = target.GetComponent<tk2dTextMesh>();
								lbl.text = "$ "+price;
							}
							
							// 보너스 퍼센트
							target = buyItemTrans[i].Find("bonusPer");
							if(target != null)
							{
								tk2dTextMesh lbl = target.GetComponent<tk2dTextMesh>();
								
								lbl.text = "+"+tnode[loopOfferIndex]["BONUS_RATIO"].Value;
							}
							
							// 보너스 퍼센트 배경
							target = buyItemTrans[i].Find("bonusBg");
							if(target != null)
							{
								tk2dSprite spr = target.GetComponent<tk2dSprite>();
								
								spr.SetSprite(bonusPerBgSprNames[bonusBgSpriteIndex[i]]);
							}
							// The slot takes the mirrored entry's SEQ, while lists holds entry i;
							// BuyItem matches by seq, so every shown slot still finds its entry.
							buyItemTrans[i].name = tnode[loopOfferIndex]["SEQ"].Value;
							
							// 여러오퍼
							lists.Add(buy_item);
						}
					}
				}
				else
				{
					FailedResponseApi();
				}
			}
			else
			{
				FailedResponseApi();
			}
		}
		else if(result == MGASClient.RESULT.TIME_OUT)
		{
			CPopupManager.Instance.ShowMessageOk(StringPack.STRING_CHECK_NET_CONDITION,timeOutCallBack);
		}
		else
		{
			FailedResponseApi();
		}
	}
	#endregion

	#region ==================럭키칩박스==============================
	/// <summary>
	/// Clearing the item number first makes BuyLuckyChipBox refuse until the response sets a new
	/// one.
	/// </summary>
	public void checkLuckyChipBox()
	{
		// item no는 하나뿐임.
		luckyChipItemNo = 0;
		
		
		AndroidManager.Instance.mgasclient.Enq(
			MGASClient.MGASElement.Create().SetController("Payment/LuckyChipBox")
                              .SetParam(new MGASClient.MGASSetParam(
								el=>{
									if(GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
										return false;
									
									el.AddURiParam(GlobalData.g_iUSN)
										.AddURiParam(GlobalData.g_strLoginToken);
									return true;
								}
							)
	                      )
						  .SetCallback(new MGASClient.MGASCallback(ApiLuckyChipBoxCallback))
						  .SetTimeout(10)
	                      .SetRetryCount(1));
	}

	/// <summary>
	/// Absolute end time of the discount, computed from TIMECHECK seconds in
	/// ApiLuckyChipBoxCallback.
	/// </summary>
	private System.DateTime luckyChipBoxTimeLimit;
	/// <summary>
	/// Updates the mm:ss label once a second by starting a new copy of itself, e.g. 125 seconds
	/// shows "02:05". At expiry, while the discount prices are shown, it switches to the single
	/// price and requests the box again.
	/// </summary>
	IEnumerator CountLuckyChipBoxTimeLimit()
	{
		int remained = (int)(luckyChipBoxTimeLimit - DateTime.Now).TotalSeconds;
		if(remained <= 0 && salesPricesObj.activeSelf)
		{
			salesPricesObj.SetActive(false);
			lblLCBPriceOnly.gameObject.SetActive(true);
			lblLCBPrices[2].text = "00:00";
			checkLuckyChipBox();
		}
		else if(remained > 0)
		{
			lblLCBPrices[2].text = string.Format("{0:00}:{1:00}",remained / 60,remained % 60);
			yield return new WaitForSeconds(1f);
			StartCoroutine(CountLuckyChipBoxTimeLimit());
		}
	}
	
	/// <summary>
	/// Reads List[0] for the purchase count, item number, three chip amounts and prices. On "00" it
	/// fills the page and starts setLuckyChipBox; every other outcome except a timeout closes the
	/// store through FailedResponseApi.
	/// </summary>
	public void ApiLuckyChipBoxCallback(MGASClient.RESULT result, string text)
	{
		if(result == MGASClient.RESULT.SUCCESS)
		{
			Debug.Log("ApiLuckyChipBoxCallback :: ResponseApi => " + text);
			
			JSONNode jn = JSONNode.Parse(text);
			
			if(jn != null)
			{
				string rs = string.Empty;
				
				JSONNode tmpNode = jn["Result"]["PROC_STAT"];
				
				if(tmpNode != null)
					rs = tmpNode.Value;
				
				Debug.Log("Result Code => " + rs);
				if(rs.Equals("00"))
				{
						maxPurchaseCount = jn["List"][0]["MAXCOUNT"].AsInt;
						
						lblLCBCount.text = string.Format("({0}/{1})", jn["List"][0]["PAYCOUNT"].Value, maxPurchaseCount);
						// Purchases are blocked once PAYCOUNT reaches MAXCOUNT, e.g. 10 of 10.
						isOverMonthlyLimitLuckyChipBox = jn["List"][0]["PAYCOUNT"].AsInt >= jn["List"][0]["MAXCOUNT"].AsInt;
						
						luckyChipItemNo = jn["List"][0]["ITEM_NO"].AsInt;

						// The three chip amounts are sorted into descending order by hand.
						// Example: 300, 100, 500 takes the CHIP1 > CHIP2 branch, then the
						// not-over-CHIP3 branch, giving 500, 300, 100.
						long[] calChips = new long[] {jn["List"][0]["CHIP1"].AsLong, jn["List"][0]["CHIP2"].AsLong, jn["List"][0]["CHIP3"].AsLong};

						long topChip;
						long secondChip;
						long thirdChip;

						if(calChips[0] > calChips[1])
						{
							if(calChips[0] > calChips[2])
							{
								topChip = calChips[0];
								
								if(calChips[1] > calChips[2])
								{
									secondChip = calChips[1];
									thirdChip = calChips[2];
								}
								else
								{
									secondChip = calChips[2];
									thirdChip = calChips[1];
								}
							}
							else
							{
								topChip = calChips[2];
								secondChip = calChips[0];
								thirdChip = calChips[1];
							}
						}
						else
						{
							if(calChips[1] > calChips[2])
							{
								topChip = calChips[1];
								if(calChips[0] < calChips[2])
								{
									thirdChip = calChips[0];
									secondChip = calChips[2];
								}
								else
								{
									thirdChip = calChips[2];
									secondChip = calChips[0];
								}
							}
							else
							{
								topChip = calChips[2];
								secondChip = calChips[1];
								thirdChip = calChips[0];
							}
						}

						// The largest amount goes on the middle label, index 1; the second goes on
						// index 2 and the smallest on index 0.
						lblLCBChips[1].text = GameManager.Instance.ToStringMoney(topChip,GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
						lblLCBChips[2].text = GameManager.Instance.ToStringMoney(secondChip,GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
						lblLCBChips[0].text = GameManager.Instance.ToStringMoney(thirdChip,GameManager.eMoneyPrintType.MONEY_TYPE_NORMAL);
						
						// Stores the bought fraction per user, e.g. 3 of 10 gives 0.3; a MAXCOUNT
						// of 0 makes the float division give a non-finite value.
						PlayerPrefs.SetFloat("LuckyChipBoxCount"+GlobalData.g_iUSN, (float)jn["List"][0]["PAYCOUNT"].AsFloat / maxPurchaseCount);
						
						lblLCBPriceOnly.text = "$ "+jn["List"][0]["SPECIAL_PRICE"].Value;

						// A positive TIMECHECK, in seconds, switches to showing the normal and
						// discount prices with a countdown.
						if(jn["List"][0]["TIMECHECK"].AsInt > 0)
						{
							salesPricesObj.SetActive(true);
							lblLCBPriceOnly.gameObject.SetActive(false);
							
							lblLCBPrices[0].text = "$ "+jn["List"][0]["SPECIAL_PRICE"].Value;
							lblLCBPrices[1].text = "$ "+jn["List"][0]["DISCOUNT_PRICE"].Value;
							
							lblLCBNotice.Text = StringPack.STRING_LUCKY_CHIP_BOX_REPURCHASE_NOTICE_LIMIT_10M;
							
							luckyChipBoxTimeLimit = DateTime.Now.AddSeconds(jn["List"][0]["TIMECHECK"].AsDouble);
							StartCoroutine(CountLuckyChipBoxTimeLimit());
						}
						else
						{
							lblLCBNotice.Text = string.Format(StringPack.STRING_LUCKY_CHIP_BOX_REPURCHASE_NOTICE,topChip,jn["List"][0]["SPECIAL_PRICE"].Value);
							
							salesPricesObj.SetActive(false);
							lblLCBPriceOnly.gameObject.SetActive(true);
						}
					
					// Runs on every "00" response, including the re-request made when the
					// countdown expires.
					StartCoroutine(setLuckyChipBox());
				}
				else
				{
					FailedResponseApi();
				}
			}
			else
			{
				FailedResponseApi();
			}
		}
		else if(result == MGASClient.RESULT.TIME_OUT)
		{
			CPopupManager.Instance.ShowMessageOk(StringPack.STRING_CHECK_NET_CONDITION,timeOutCallBack);
		}
		else
		{
			FailedResponseApi();
		}
	}

	/// <summary>
	/// Hides the coupon button and VIP sprite, shows page 5, and slides it in from the right while
	/// the current page leaves to the left. From page 4 it moves whichever panel is active, with
	/// the shared buttons riding on it. If no other page is showing, as when this page is
	/// refreshed, it only clears the flag.
	/// </summary>
	IEnumerator setLuckyChipBox()
	{
		couponBtObj.SetActive(false);
		userVipSpr.gameObject.SetActive(false);
		storeObjs[5].SetActive(true);
		if(storeObjs[0].activeSelf)
		{
			HotweenAnimation.MoveTo(normalStoreItems, new Vector3(-1920 * 1, 0, 0), 0, 0.5f, EaseType.EaseOutCubic, delegate()
			{
				storeObjs[0].SetActive(false);
				normalStoreItems.localPosition = Vector3.zero;	
			});
			trsLuckyChipBox.localPosition = new Vector3(1920 * 1, 0, 0);
			HotweenAnimation.MoveTo(trsLuckyChipBox, Vector3.zero, 0, 0.5f, EaseType.EaseOutCubic, delegate()
			{
				isBlockingClick = false;
			});
			
			yield return new WaitForSeconds(0.5f);
		}
		else if(storeObjs[1].activeSelf)
		{
			HotweenAnimation.MoveTo(firstOfferItems, new Vector3(-1920 * 1, 0, 0), 0, 0.5f, EaseType.EaseOutCubic, delegate()
			{
				storeObjs[1].SetActive(false);
				firstOfferItems.localPosition = Vector3.zero;	
			});
			trsLuckyChipBox.localPosition = new Vector3(1920 * 1, 0, 0);
			HotweenAnimation.MoveTo(trsLuckyChipBox, Vector3.zero, 0, 0.5f, EaseType.EaseOutCubic, delegate()
			{
				isBlockingClick = false;
			});
			
			yield return new WaitForSeconds(0.5f);
		}
		else if(storeObjs[4].activeSelf)
		{
			Transform trs;
			
			if(monthlyProduction.gameObject.activeSelf)
			{
				trs = monthlyProduction;
			}
			else
			{
				trs = attendanceReward;
			}
			
			trs.localPosition = Vector3.zero;
			
			if(storeObjs[4].transform.Find("chipsItemBtn") != null)
			{
				storeObjs[4].transform.Find("chipsItemBtn").parent = trs;
				storeObjs[4].transform.Find("luckyChipBoxBtn").parent = trs;
			}
			
			HotweenAnimation.MoveTo(trs, new Vector3(-1920 * 1, 0, 0), 0, 0.5f, EaseType.EaseOutCubic, delegate()
			{
				storeObjs[4].SetActive(false);
				trs.localPosition = Vector3.zero;
				
				trs.Find("chipsItemBtn").parent = storeObjs[4].transform;
				trs.Find("luckyChipBoxBtn").parent = storeObjs[4].transform;
			});
			trsLuckyChipBox.localPosition = new Vector3(1920 * 1, 0, 0);
			HotweenAnimation.MoveTo(trsLuckyChipBox, Vector3.zero, 0, 0.5f, EaseType.EaseOutCubic, delegate()
			{
				isBlockingClick = false;
			});
		}
		else
		{
			isBlockingClick = false;
		}
		
		yield return null;
	}
	
	#endregion
	
	#endregion
	
	
	
	/// <summary>
	/// Closes the store before showing the network error message.
	/// </summary>
	public void FailedResponseApi()
	{
		ClosePopup();
		CPopupManager.Instance.ShowMessageOk(StringPack.STRING_NETWORK_ERROR_MSG);
	}
	
	/// <summary>
	/// Destroys any toast, then, in the lobby, asks CasinoLobby for either the beginner attendance
	/// check or the next queued popup. It runs the one-shot close callback, clearing it so it
	/// cannot fire twice, and finally closes.
	/// </summary>
	public void ClosePopup()
	{
		if(toastMsg != null)
		{
			Destroy(toastMsg);
			toastMsg = null;
		}

		if(SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby)
		{
			Debug.Log("ClosePopup : checkBeginnerAttendanceEvent!!!!");
			if(isTodayFirst && SceneManager.Instance.goOpenScene.GetComponent<CasinoLobby>().popupChkPck.bResult != 0)
			{
				Debug.LogWarning("!!");
				SceneManager.Instance.goOpenScene.GetComponent<CasinoLobby>().SendMessage("checkBeginnerAttendanceEvent");
			}
			else
			{
				Debug.LogWarning("!");
				FindObjectOfType<CasinoLobby>().SendMessage("showNextOrderPop");
			}
		}

		if(evt != null)
		{
			evt();
			evt = null;
		}
		
		Close();
	}
	
	/// <summary>
	/// Set through SetOnClose and called at most once, by ClosePopup.
	/// </summary>
	private OnCBEvent evt;
	public void SetOnClose(OnCBEvent e)
	{
		evt = e;
	}

	// 럭키칩 박스 구매

	bool isOverMonthlyLimitLuckyChipBox = false;
	/// <summary>
	/// Stays 0 until a lucky chip box response arrives; BuyLuckyChipBox refuses while it is 0.
	/// </summary>
	int luckyChipItemNo = 0;
	int maxPurchaseCount = 0;

	/// <summary>
	/// The monthly limit check and the waiting or no-item checks run before the isBlockingClick
	/// test and clear the flag themselves. A purchase marks AndroidManager as lucky-chip
	/// purchasing, sets a fresh lastOffer of type LUCKY_CHIP_BOX, and buys by item number.
	/// </summary>
	public void BuyLuckyChipBox()
	{
		if(isOverMonthlyLimitLuckyChipBox)
		{
			CPopupManager.Instance.ShowMessagePopOk(string.Format(StringPack.STRING_LUCKY_CHIP_BOX_PURCHASE_LIMIT, maxPurchaseCount));
			isBlockingClick = false;
			return;
		}
		
		
		if(AndroidManager.Instance.waitingForInAppPurchase || luckyChipItemNo == 0)
		{
			isBlockingClick = false;
			return;
		}
		
		if(isBlockingClick) return;
		
		string p_seq = string.Empty;
		p_seq = luckyChipItemNo.ToString();
		
		Debug.Log("BuyLuckyChipBox :: "+p_seq);
		
		AndroidManager.Instance.setIsLuckyChipPurchsing(true);
		AndroidManager.Instance.lastOffer = new OFFER_LIST_EXT();
		
		AndroidManager.Instance.lastOffer.offerType = OFFER_LIST_EXT.OFFER_TYPE.LUCKY_CHIP_BOX;
		
		AndroidManager.Instance.InAppBuy(p_seq);
	}
	
	/// <summary>
	/// Buys only when the popup closed with option 1.
	/// </summary>
	public void buyMonthlyItemCallBack(CPopupBase obj)
	{
		CPopMessage p_base = obj as CPopMessage;
		
		if(p_base.closingOption != 1)
			return;
		
		BuyMonthlyItem();
	}
	
	/// <summary>
	/// Needs a cached PREMIUM_OFFER[0]; it copies that offer's info, name and special price into a
	/// fresh lastOffer of type PREMIUM_PACKAGE and buys by its seq.
	/// </summary>
	public void BuyMonthlyItem()
	{
		if(AndroidManager.Instance.waitingForInAppPurchase) return;
		
		if(isBlockingClick) return;
		
		string p_seq = ClientInfo.Instance._client_info.PREMIUM_OFFER[0].seq.ToString();
		
		
		Debug.Log("정기 플안 선택 : "+p_seq);
		
		
		AndroidManager.Instance.lastOffer = new OFFER_LIST_EXT();

		AndroidManager.Instance.lastOffer.item_info = ClientInfo.Instance._client_info.PREMIUM_OFFER[0].special_info;
		AndroidManager.Instance.lastOffer.item_name = ClientInfo.Instance._client_info.PREMIUM_OFFER[0].item_name;
		AndroidManager.Instance.lastOffer.item_price = ClientInfo.Instance._client_info.PREMIUM_OFFER[0].special_price;
		
		AndroidManager.Instance.lastOffer.offerType = OFFER_LIST_EXT.OFFER_TYPE.PREMIUM_PACKAGE;
		
		AndroidManager.Instance.InAppBuy(p_seq);
	}

	/// <summary>
	/// Takes the sequence from the clicked item's name, as set by the page builders, and looks it
	/// up first in the local offer table. If there is no row or its info is empty, it uses the
	/// special offer list. If neither has the sequence, lastOffer stays empty but InAppBuy is still
	/// called. int.Parse throws if the name is not a whole number.
	/// </summary>
	public void BuyItem(tk2dUIItem p_item)
	{
		if(!bisPayment || AndroidManager.Instance.waitingForInAppPurchase) return;
		
		if(string.IsNullOrEmpty(p_item.name))
			return;

		if(isBlockingClick) return;
		
		string p_seq = p_item.name;
		Debug.Log("N_StorePop::BuyItem : "+p_seq);
		
		AndroidManager.Instance.lastOffer = new OFFER_LIST_EXT();

		int _seq = int.Parse(p_seq);

		OFFER p_offer = AndroidManager.Instance.sqlitemanager.GetOffer(_seq);
		
		if(p_offer != null)
		{
			AndroidManager.Instance.lastOffer.item_info = p_offer.item_info;
			AndroidManager.Instance.lastOffer.item_name = p_offer.item_name;
			AndroidManager.Instance.lastOffer.item_price = p_offer.item_price;
			AndroidManager.Instance.lastOffer.item_ratio = p_offer.item_ratio;
			
			AndroidManager.Instance.lastOffer.offerType = OFFER_LIST_EXT.OFFER_TYPE.STORE;
		}
		
		if(lists != null && (p_offer == null || string.IsNullOrEmpty(p_offer.item_info)))
		{
			foreach(OFFER_LIST q in lists)
			{
				if(q.seq == _seq)
				{
					AndroidManager.Instance.lastOffer.item_info = q.item_info;
					AndroidManager.Instance.lastOffer.item_name = q.item_name;
					AndroidManager.Instance.lastOffer.item_price = q.item_price;
					AndroidManager.Instance.lastOffer.item_ratio = q.item_ratio;
					
					AndroidManager.Instance.lastOffer.offerType = OFFER_LIST_EXT.OFFER_TYPE.SPECIAL;
					
					break;
				}
			}
		}
		
		
		AndroidManager.Instance.InAppBuy(p_seq);
	}
	
	public void showCouponUI()
	{
		PopupManager.Instance.ShowCoupon();
	}
}
