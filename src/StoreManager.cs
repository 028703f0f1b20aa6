/*
 * Runs the store popup with a chip-purchase tab, a limited tab and a coupon panel. Start either
 * switches to a coupon-only layout or clears the pending pre-order values and opens the chip tab.
 * The chip tab fills its Buy_Chip_n slots from local SQLite offer rows, in a first-purchase or a
 * regular layout; which one is chosen from a saved preference or from the server's order count in
 * ResponseApi. BuyItem reads the offer id stored as the clicked button's name, copies that offer
 * into AndroidManager.lastOffer and starts the in-app purchase.
 */
using UnityEngine;
using Mono.Data.Sqlite;
using SimpleJSON;

public class StoreManager : MonoBehaviour
{
	protected Transform myTrans;
	private GameObject[] goBuy_Chip;
	private UISprite _uiFirstTimeSprite;
	public UIButton Btn_Close;

	/// <summary>
	/// Holds the tab currently open: -1 for none, 0 for chips, 1 for limited. It stops the same tab
	/// from being set up twice.
	/// </summary>
	private int shopTabPreType = -1;

	/// <summary>
	/// Stays false until initFirstInApp or initInApp has filled the slots; BuyItem ignores clicks
	/// while it is false.
	/// </summary>
	private bool bisPayment;
	public N_SysFontText couponExLabel;

	public UIToggle[] storeTabs;
	public GameObject storeTabBt;

	public UIButton chipBt;
	public UIButton limmitBt;

	public GameObject chipsObj;
	public GameObject limmitObj;

	public bool isCouponOnly;

	public GameObject shopUIObj;
	public GameObject couponUIObj;

	public GameObject[] storeObjs;
	
	private void Awake()
	{
		myTrans = transform;
		couponExLabel.Text = StringPack.STRING_COUPON_EXP_TEXT;
	}

	private void Start()
	{
		AndroidManager.isConsumming = false;
		if(isCouponOnly) {
			setCouponOnlyUI();
		} else {
			AndroidManager.Instance._pre_order_seq = string.Empty;
			AndroidManager.Instance._pre_order_key = string.Empty;
			setChipItemTap ();
		}
	}

	public void setCouponOnlyUI() {
		// In coupon-only mode the coupon tab takes the first tab's position and starts active, and
		// the tab button is hidden.
		storeTabs[1].transform.localPosition = storeTabs[0].transform.localPosition;
		storeTabs[0].startsActive = false;
		storeTabs[1].startsActive = true;

		storeTabBt.gameObject.SetActive(false);
		showCoupon() ;
	}

	public void setChipItemTap()
	{
		if(shopTabPreType == 0) return;
		chipsObj.SetActive(true);
		limmitObj.SetActive(false);
		// The first-purchase marker is looked up and hidden here; only initFirstInApp shows it.
		_uiFirstTimeSprite = SHttpUtils.GetChildComponent<UISprite>(shopUIObj, "FirstTimeSprite");
		if(_uiFirstTimeSprite) _uiFirstTimeSprite.gameObject.SetActive(false);	
		bisPayment = false;
		checkInAppOrder ();
		shopTabPreType = 0;
	}

	public void checkInAppOrder()
	{
		// The default 0 builds nothing here, so purchases stay blocked until ResponseApi decides;
		// -1 picks the first-purchase layout; any other value picks the regular one.
		int isBefore = PlayerPrefs.GetInt("isOrderBefore", 0);

		if(isBefore == 0) {
			return;
		} else if (isBefore == -1) {
			initFirstInApp();
			return;
		} else {
			initInApp();
		}
	}
	
	

	public void setLimmitedTap()
	{
		if(shopTabPreType == 1) return;
		chipsObj.SetActive(false);
		limmitObj.SetActive(true);
		shopTabPreType = 1;
	}

	/// <summary>
	/// The pre-order sequence and key are stored whatever the status. On "00" the order_cnt values
	/// are summed: counts of 2, 0 and 1 give 3 and the regular layout, while 0 or a missing
	/// ORDER_COUNT gives the first-purchase layout.
	/// </summary>
	public void ResponseApi(string p_item) {
		string body = p_item;
		var jNode = JSON.Parse(body);
		if(jNode == null) return;

		string proc_stat = string.Empty;
		var node_proc_stat = jNode["proc_stat"];
		if(node_proc_stat != null) proc_stat = node_proc_stat.Value;

		var node2 = jNode["pre_order_seq"];
		if(node2 != null) AndroidManager.Instance._pre_order_seq = node2.Value;
		var node3 = jNode["pre_order_key"];
		if(node3 != null) AndroidManager.Instance._pre_order_key = node3.Value;
		
		Debug.Log("결과 에러코드 => " + proc_stat);
		if(proc_stat.Equals("00")) {
			int orderCnt = 0;
			int scnt = 0;
			var node_order_count = jNode["ORDER_COUNT"];
			if(node_order_count != null) {
				scnt = node_order_count.Count;
			}

			for(int i = 0; i < scnt; i++)
			{
				orderCnt += node_order_count[i]["order_cnt"].AsInt;
				Debug.Log("Gartatia Order Count Test : " + node_order_count[i]["order_cnt"].AsInt);
			}

			if (orderCnt == 0) {
				initFirstInApp ();
			} else {
				initInApp ();
			}

		} else {
			// Any other status closes the popup and shows a network-error message.
			FailedResponseApi();
		}
	}

	private void initFirstInApp()
	{
		bisPayment = true;
		if(_uiFirstTimeSprite) _uiFirstTimeSprite.gameObject.SetActive(true);
		
		// Basic And First
		GameObject goBasic = SHttpUtils.GetChildComponent(shopUIObj, "Chips");
		if(goBasic) {

			int item_count = AndroidManager.Instance.sqlitemanager.GetEventOfferCount();
			goBuy_Chip = new GameObject[item_count];
			SqliteCommand chip_command = AndroidManager.Instance.sqlitemanager.ReadEventOffer();
			if(chip_command != null)
			{
				using(SqliteDataReader chip_reader = chip_command.ExecuteReader())
				{
					if(chip_reader != null) {
						// Slots are filled in row order and stop at whichever runs out first,
						// item_count or the reader's rows; a missing slot object is skipped, but
						// its row is still used up.
						for(int i = 0; i < item_count && chip_reader.Read(); i++) {
							goBuy_Chip[i] = SHttpUtils.GetChildComponent(goBasic, string.Format("Buy_Chip_{0}", i));
							if(goBuy_Chip[i]) {

								UIButton buy = SHttpUtils.GetChildComponent<UIButton>(goBuy_Chip[i], "buyButton");
								// The offer id from column 0 is stored as the button's name, and
								// BuyItem parses it back.
								buy.name = chip_reader.GetInt32(0).ToString();

								UILabel label_chips = SHttpUtils.GetChildComponent<UILabel>(goBuy_Chip[i], "labelChips");
								if(label_chips) 
								{
									// Column 4 is the chip amount, column 3 the price and column 5
									// the bonus percentage.
									label_chips.text = GameManager.Instance.ToStringMoney(chip_reader.GetInt64(4),GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
								}
								UILabel label_money = SHttpUtils.GetChildComponent<UILabel>(goBuy_Chip[i], "labelMoney");
								if(label_money) 
								{
									label_money.text = string.Format("¥ {0}", chip_reader.GetFloat(3));
								}
								UILabel label_event = SHttpUtils.GetChildComponent<UILabel>(goBuy_Chip[i], "Ratio");
								if(label_event) {
									// A zero bonus hides the percentage label, though its text is
									// still set.
									if(chip_reader.GetInt64(5) == 0) label_event.gameObject.SetActive(false);
									label_event.text = string.Format("{0}%", chip_reader.GetInt64(5));
								}

								UISprite spriteEvent = SHttpUtils.GetChildComponent<UISprite>(goBuy_Chip[i], "Event");
								if(spriteEvent) {
								}

							}
						}
					}
				}
				// The command is disposed after the using block has closed its reader.
				chip_command.Dispose();
			}
		}
	}

	/// <summary>
	/// Same fill as initFirstInApp, but it hides the first-purchase marker and the Event sprite,
	/// and for a zero bonus also hides baseChip and RatioBg.
	/// </summary>
	private void initInApp()
	{
		bisPayment = true;
		if(_uiFirstTimeSprite) _uiFirstTimeSprite.gameObject.SetActive(false);
		
		// Basic
		GameObject goBasic = SHttpUtils.GetChildComponent(shopUIObj, "Chips");
		if(goBasic) {
			
			int item_count = AndroidManager.Instance.sqlitemanager.GetEventOfferCount();
			goBuy_Chip = new GameObject[item_count];
			SqliteCommand chip_command = AndroidManager.Instance.sqlitemanager.ReadEventOffer();
			if(chip_command != null)
			{
				using(SqliteDataReader chip_reader = chip_command.ExecuteReader())
				{
					if(chip_reader != null) {
						for(int i = 0; i < item_count && chip_reader.Read(); i++) {
							goBuy_Chip[i] = SHttpUtils.GetChildComponent(goBasic, string.Format("Buy_Chip_{0}", i));
							
							if(goBuy_Chip[i]) {
								UIButton buy = SHttpUtils.GetChildComponent<UIButton>(goBuy_Chip[i], "buyButton");
								buy.name = chip_reader.GetInt32(0).ToString();
								UILabel label_chips = SHttpUtils.GetChildComponent<UILabel>(goBuy_Chip[i], "labelChips");
								if(label_chips) 
								{
									label_chips.text = GameManager.Instance.ToStringMoney(chip_reader.GetInt64(4), GameManager.eMoneyPrintType.MONEY_TYPE_MONEY);
								}
								UILabel label_money = SHttpUtils.GetChildComponent<UILabel>(goBuy_Chip[i], "labelMoney");
								if(label_money) 
								{
									label_money.text = string.Format("¥ {0}", chip_reader.GetFloat(3));
								}
								UILabel label_event = SHttpUtils.GetChildComponent<UILabel>(goBuy_Chip[i], "Ratio");
								UILabel baseChip = SHttpUtils.GetChildComponent<UILabel>(goBuy_Chip[i], "baseChip");
								UISprite ratioBg = SHttpUtils.GetChildComponent<UISprite>(goBuy_Chip[i], "RatioBg");

								if(label_event) {
									if(chip_reader.GetInt64(5) == 0) {
										label_event.gameObject.SetActive(false);
										if(baseChip)
											baseChip.gameObject.SetActive(false);
										if(ratioBg)
											ratioBg.gameObject.SetActive(false);
									}
									label_event.text = string.Format("{0}%", chip_reader.GetInt64(5));
								}

								UISprite spriteEvent = SHttpUtils.GetChildComponent<UISprite>(goBuy_Chip[i], "Event");
								if(spriteEvent) {
									spriteEvent.gameObject.SetActive(false);
								}
							}
						}
					}
				}
				chip_command.Dispose();
			}
		}
	}

	
	public void SetEvent()
	{
		// EventDelegate.Set replaces the close button's existing handlers, so a click then runs
		// CloseEvent.
		EventDelegate.Set (Btn_Close.onClick, CloseEvent);
	}
	public void CloseEvent()
	{
		// Opens an event popup with the get-chip text and passes ShowStore as its action.
		PopupManager.Instance.CreateEventPopup (StringPack.STRING_STORE_GETCHIP, PopupManager.Instance.ShowStore, false);
	}


	public void FailedResponseApi() {
		ClosePop();
		PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_NETWORK_ERROR_MSG);
	}
	
	public void ClosePop() {
		PopupManager.Instance.ClosePanelPopup(myTrans.gameObject);
	}
	
	/// <summary>
	/// UIButton.current is the button that was clicked. Its name must be the numeric offer id
	/// written by the init methods; for example, a name of "3" loads basic offer 3.
	/// </summary>
	public void BuyItem() {
		if (!bisPayment) return;
		if (string.IsNullOrEmpty (UIButton.current.name)) {
			return;
		}
		
		string goName = UIButton.current.name;
		
		Debug.Log ("상점 인앱 구매 : " + goName);
		AndroidManager.Instance.lastOffer = new OFFER_LIST_EXT ();
		
		int iTag;
		iTag = int.Parse (goName);
		
		OFFER_LIST itemOffer = AndroidManager.Instance.sqlitemanager.GetBasicOffer (iTag);
		AndroidManager.Instance.lastOffer.item_info = itemOffer.item_info;
		AndroidManager.Instance.lastOffer.item_name = itemOffer.item_name;
		AndroidManager.Instance.lastOffer.item_price = itemOffer.item_price;
		AndroidManager.Instance.lastOffer.item_ratio = itemOffer.item_ratio ;
        AndroidManager.Instance.lastOffer.offerType = OFFER_LIST_EXT.OFFER_TYPE.STORE;
		AndroidManager.Instance.InAppBuy (goName);
	}

	public void showCoupon()
	{
		// Index 1 of storeObjs is the coupon view and index 0 the store view.
		N_Utils.setObjActiveInArr(storeObjs, 1);
	}
	public void showStore()
	{
		N_Utils.setObjActiveInArr(storeObjs, 0);
	}

	public UILabel[] couponLabels;
	public void sendCoupon()
	{
		for(int i = 0; i < couponLabels.Length; i++) 
		{
			// Every coupon field must hold at least four characters; the first short field shows a
			// check popup and stops. The fields are then joined in array order.
			if(couponLabels[i].text.Length < 4) {
				PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_COUPON_CHECK);
				return;
			}
		}
		string couponTxt = string.Empty;
		for(int i = 0; i < couponLabels.Length; i++) {
			couponTxt += couponLabels[i].text;
		}
	}

	public void couponResponse(string p_item)
	{
		string body = p_item;
		
		var jNode = JSON.Parse(body);
		if(jNode == null) return;
		
		string proc_stat = string.Empty;
		var node_proc_stat = jNode["proc_stat"];
		// On "00" the lobby's icon 1 is marked new and each field is cleared through the UIInput
		// on the label's parent; any other value shows the failure popup.
		if(node_proc_stat.Value == "00") {
			PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_COUPON_SUCCESS);

			N_LobbyManager obj = GameObject.FindObjectOfType<N_LobbyManager>();
			if(obj != null) obj.showNewIcon(1, true);

			for(int i = 0; i < couponLabels.Length; i++) 
			{
				couponLabels[i].transform.parent.GetComponent<UIInput>().value = string.Empty;
			}
		} else {
			PopupManager.Instance.CreatePopup_Ok(StringPack.STRING_COUPON_FAILE);
		}
	}

}
