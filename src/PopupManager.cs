/*
 * Builds and tracks the game's popups, toasts and loading overlay by cloning NGUI prefabs under a
 * shared camera object, and forwards many other popups to CPopupManager. Message popups (OK,
 * Cancel, Buy, none) get rising panel depths and go into one list. Panel popups (shop, quit, big
 * win and similar) go into a second list and turn on a shared backdrop that is hidden again once
 * that list empties. Most entry points do nothing while Time.timeScale is 0, and a popup created
 * here usually gets an input-blocking child from addTk2dBlock. The loading overlay is
 * reference-counted, so each AddLoading needs a matching delete call or a clear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopupManager : MonoBehaviour
{
	// CPopupManager.ShowMessageOk's last argument; 0 keeps the message's own font size
	public class MSG_TYPE
	{
		public const int NONE = 0;
	}

	/// <summary>
	/// Parent object for nearly every popup made here; NGUITools.AddChild clones a prefab under it.
	/// </summary>
	public GameObject 			_objCamera;
	/// <summary>
	/// A non-null value makes showJackpotGuide return at once, so only one guide is built through
	/// it; initJackpotGuide clears it first to force a rebuild.
	/// </summary>
	public GameObject 			jackpotGuideObj;
	
	/// <summary>
	/// Filled lazily by Instance; Unity's overloaded null test also treats a destroyed manager as
	/// missing, which triggers a fresh scene search.
	/// </summary>
	private static PopupManager _instance = null;
	/// <summary>
	/// Offset added to _iPanelStartNum to give each message popup its own depth; it only grows, and
	/// DeletePopup resets it to 0 once both lists are empty.
	/// </summary>
	private int					_iPanelCurrentNum = 0;
	/// <summary>
	/// Message popups still open; DeletePopup uses its count, with the panel list's, to decide when
	/// to reset the depth counter.
	/// </summary>
	private List<GameObject> 	_listMessagePopup = new List<GameObject>();
	/// <summary>
	/// Panel popups still open; ClosePanelPopup hides goAlpha when this becomes empty.
	/// </summary>
	private List<GameObject> 	_listPanelPopup = new List<GameObject>();
	
	/// <summary>
	/// Shared backdrop turned on by CreatePopup and the big-win family, and off by the close and
	/// delete methods.
	/// </summary>
	public GameObject goAlpha;
	public GameObject _goPopup;
	public GameObject _goPopupSend;
	public GameObject goQuitPop;
	public GameObject popupBigWin;
	public GameObject popupPayTable;
	public GameObject popupGameGuide;
	public GameObject goInvite;
	public GameObject goStore;
	public GameObject goOption;
	public GameObject goWeekly;
	public GameObject goGameOpen;
	public GameObject goFaceBook;
	public GameObject popupJackpotGuide;
	public GameObject goQuestRenewal;
	public GameObject goQuestCompleteNotice;
	public GameObject goQuestReward;
	public GameObject goComplete;
	public GameObject goBankrup;
	public GameObject goTooltip;
	public GameObject goLimmitedOffer;
	public GameObject goHelpDesk;
	public GameObject objPanelJackpot;
	public GameObject fgBlockObj;
	public GameObject _goLoading;
	/// <summary>
	/// The single loading overlay shared by AddLoading and AddLoadingByAdmob.
	/// </summary>
	private GameObject			_goCurrentLoading;
	/// <summary>
	/// Number of outstanding loading requests; the overlay exists only while this is above 0.
	/// </summary>
	private int					_iLoadingCnt = 0;
	/// <summary>
	/// Prefab cloned under popups by addTk2dBlock and addTk2dBlockBack.
	/// </summary>
	public Transform tk2dBlockPre;
	public bool isFirstGameStart = false;
	/// <summary>
	/// Base depth for message popups. With 300 and two open popups, the next gets depth 302 and the
	/// name "Popup_302".
	/// </summary>
	public int _iPanelStartNum = 300;

	/// <summary>
	/// The t_ fields keep the last arguments given to showJackpotGuide so showJackpotReGuide can
	/// rebuild the guide without them.
	/// </summary>
	private int t_type;
	private string t_msg;
	private long t_jackpotMoney;
	private long t_maxBetMoney;
	private long[] t_betCoin;

	/// <summary>
	/// Returns null if no PopupManager is in the scene, so callers during scene setup can get null.
	/// </summary>
	public static PopupManager Instance
	{
		get
		{
			if (!_instance)
			{
				_instance = FindObjectOfType(typeof(PopupManager)) as PopupManager;
			}
			return _instance;
		}
	}

	/// <summary>
	/// Clones _goPopup, names it by its depth, sends "SetPopup" with a PopupType holding the text,
	/// depth, OK flag and callback, records it, bumps the depth counter and blocks input. Returns
	/// null while paused, so callers must check.
	/// </summary>
	public GameObject CreatePopup_Ok(string text, OnCBEvent e = null, bool forceDisableWrapText = false)
	{
		if (Time.timeScale == 0){
			return null;
		}
		PopupType temp;
		
		Debug.Log("PopupManager CreatePopup_Ok ");
		
		GameObject goTemp =	NGUITools.AddChild(_objCamera, _goPopup);
		int panelDep = _iPanelCurrentNum + _iPanelStartNum;
		goTemp.transform.name = "Popup_"+panelDep;

		temp = new PopupType();
		temp.txtMsg = text;
		temp.panelDepth = panelDep;
		temp.flagButton = PopupType.ePopupButton.POPUP_BUTTON_OK;
		temp.eventMethod = e;
		temp.forceDisableWrapTxt = forceDisableWrapText;

		goTemp.SendMessage("SetPopup", temp);

		_listMessagePopup.Add(goTemp);

		// Incremented only after this popup used the current value, so the next one stacks one
		// depth higher.
		_iPanelCurrentNum++;

		// 기기 조작 방지
		addTk2dBlock(goTemp);
		
		Debug.Log("PopupManager CreateOk Cnt:"+_listMessagePopup.Count);
		return goTemp;
	}
	
	/// <summary>
	/// Same path as CreatePopup_Ok but with no buttons and no callback; it closes only through
	/// DeletePopup, DeletePopup_Ok or DeleteOpenMessage.
	/// </summary>
	public GameObject CreatePopup_None(string text, bool forceDisableWrapText = false)
	{
		if (Time.timeScale == 0){
			return null;
		}
		PopupType temp;
		
		Debug.Log("PopupManager CreatePopup_None ");
		
		GameObject goTemp =	NGUITools.AddChild(_objCamera, _goPopup);
		int panelDep = _iPanelCurrentNum + _iPanelStartNum;
		goTemp.transform.name = "Popup_"+panelDep;

		temp = new PopupType();
		temp.txtMsg = text;
		temp.panelDepth = panelDep;
		temp.flagButton = PopupType.ePopupButton.POPUP_BUTTON_NONE;
		temp.forceDisableWrapTxt = forceDisableWrapText;

		goTemp.SendMessage("SetPopup", temp);

		_listMessagePopup.Add (goTemp);
		
		_iPanelCurrentNum++;
		
		// 기기 조작 방지
		addTk2dBlock(goTemp);
		
		Debug.Log("PopupManager CreateNone Cnt:"+_listMessagePopup.Count);
		return goTemp;
	}

	/// <summary>
	/// Clones the block prefab under the popup at local z 1 on layer 17. Compare addTk2dBlockBack,
	/// which uses z -1 and a caller-given layer and returns the clone.
	/// </summary>
	public void addTk2dBlock(GameObject p_go)
	{
		Transform tk2dBlockObj = (Transform)Instantiate (tk2dBlockPre);
		tk2dBlockObj.parent = p_go.transform;
		tk2dBlockObj.localPosition = new Vector3(0,0,1);
		tk2dBlockObj.gameObject.layer=17;
	}

	public GameObject showAccount()
	{
		return CPopupManager.Instance.showAccount();
	}

	public void showUserAccount( int p_userNo, GameObject callbackObj = null )
	{
		CPopupManager.Instance.showUserAccount(p_userNo, callbackObj);
	}

	public Transform addTk2dBlockBack(GameObject p_go, int layer)
	{
		Transform tk2dBlockObj = (Transform)Instantiate (tk2dBlockPre);
		tk2dBlockObj.parent = p_go.transform;
		tk2dBlockObj.localPosition = new Vector3(0,0,-1);
		tk2dBlockObj.gameObject.layer=layer;
		return tk2dBlockObj;
	}

	/// <summary>
	/// Two guards: the jackpotGuideObj field and a child named "PopupJackpotGuide" under the
	/// camera. The arguments are cached before the guide is built, so showJackpotReGuide can reuse
	/// them.
	/// </summary>
	public void showJackpotGuide(int type, string msg, long jackpotMoney, long maxBetMoney, long[] betCoin){

		if(jackpotGuideObj!=null)
			return;
		if(Time.timeScale==0)
			return;
		if(_objCamera.transform.FindChild ("PopupJackpotGuide") == null)
		{
			t_type = type;
			t_msg = msg;
			t_jackpotMoney = jackpotMoney;
			t_maxBetMoney = maxBetMoney;
			t_betCoin = betCoin;

			GameObject temp;
			temp = NGUITools.AddChild(_objCamera, popupJackpotGuide);
			temp.name = "PopupJackpotGuide";
			jackpotGuideObj = temp;
			temp.GetComponent<PopupJackpotGuide>().initText(type, msg, jackpotMoney, maxBetMoney, betCoin);
			
			
			// Drops this object's "Camera" child to depth -80 while the guide shows;
			// hideJackpotGuide sets it back to 90. That child must exist or this line throws.
			PopupManager.Instance.transform.FindChild ("Camera").GetComponent<Camera> ().depth =-80;
		}
	}

	/// <summary>
	/// Clearing the field lets showJackpotGuide pass its first guard, and the guide is then built
	/// inactive. If a "PopupJackpotGuide" child already exists, nothing is built and the field
	/// stays null, so nothing is deactivated.
	/// </summary>
	public void initJackpotGuide(int type, string msg, long jackpotMoney, long maxBetMoney, long[] betCoin = null){

		if(jackpotGuideObj!=null)
			jackpotGuideObj=null;
		showJackpotGuide(type, msg, jackpotMoney, maxBetMoney, betCoin);
		if(jackpotGuideObj!=null)
			jackpotGuideObj.SetActive(false);
	}

	public void setJackPotGuideMyPos(int p_index){
		if(jackpotGuideObj!=null){
			jackpotGuideObj.GetComponent<PopupJackpotGuide>().setMyBetPos(p_index);
		}
	}

	/// <summary>
	/// Skips the jackpotGuideObj guard and searches the whole scene by name. It rebuilds from the
	/// cached t_ values, but takes the jackpot amount live from the top menu label's originalValue.
	/// Before any showJackpotGuide call the cached values are defaults (0, null).
	/// </summary>
	public void showJackpotReGuide(){
		
		if(Time.timeScale==0)
			return;
		if(GameObject.Find ("PopupJackpotGuide") == null)
		{
			GameObject temp;
			temp = NGUITools.AddChild(_objCamera, popupJackpotGuide);
			temp.name = "PopupJackpotGuide";
			jackpotGuideObj = temp;
			temp.GetComponent<PopupJackpotGuide>().initText(t_type, t_msg,AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().labelJackpot.originalValue, t_maxBetMoney, t_betCoin);
			
			
			PopupManager.Instance.transform.FindChild ("Camera").GetComponent<Camera> ().depth =-80;
		}
	}

	/// <summary>
	/// Acts only on an object still named "PopupJackpotGuide". It restores the camera depth before
	/// the guide's own OnClickClose runs.
	/// </summary>
	public void hideJackpotGuide(){
		
		if(jackpotGuideObj!=null && jackpotGuideObj.name == "PopupJackpotGuide")
		{
			PopupManager.Instance.transform.FindChild ("Camera").GetComponent<Camera> ().depth =90;
			jackpotGuideObj.GetComponent<PopupJackpotGuide>().OnClickClose();
		}
	}

	/// <summary>
	/// Loads the toast prefab from Resources on every call and gives its panel depth 1000 by
	/// default, above message popups that start at 300. The toast goes into no list and is not
	/// blocked by a pause.
	/// </summary>
	public GameObject showToastMsg(string text, float p_time = 1f, int p_depth = 1000)
	{
		GameObject temp = NGUITools.AddChild(_objCamera, Resources.Load("Atlas/MessageBox/TostMsg", typeof(GameObject)) as GameObject);
		temp.GetComponent<N_ToastMsg>().showMsg(text,p_time);
		temp.GetComponent<UIPanel>().depth = p_depth;
		return temp;
	}
	
	public GameObject showToastMsgWithoutSoftReturn(string text, float p_time = 1f, int p_depth = 1000)
	{
		GameObject temp = NGUITools.AddChild(_objCamera, Resources.Load("Atlas/MessageBox/TostMsg", typeof(GameObject)) as GameObject);
		// Wrapping is turned off on the "Text" child before showMsg, so the message is laid out
		// unwrapped.
		temp.transform.Find ("Text").gameObject.GetComponent<N_SysFontText>().isWrapTxt = false;
		temp.GetComponent<N_ToastMsg>().showMsg(text,p_time);
		temp.GetComponent<UIPanel>().depth = p_depth;
		return temp;
	}


	/// <summary>
	/// Same as showToastMsg but with a different prefab and an input blocker under the toast.
	/// </summary>
	public GameObject showBlockedToastMsg(string text, float p_time = 1f, int p_depth = 1000)
	{
		GameObject temp = NGUITools.AddChild(_objCamera, Resources.Load("Atlas/MessageBox/BlockedTostMsg", typeof(GameObject)) as GameObject);
		temp.GetComponent<N_ToastMsg>().showMsg(text,p_time);
		temp.GetComponent<UIPanel>().depth = p_depth;
		addTk2dBlock (temp);
		return temp;
	}
	
	/// <summary>
	/// Same as CreatePopup_Ok, but with the OK/Cancel flag and a second callback for the other
	/// button; nothing is returned.
	/// </summary>
	public void CreatePopup_OkCancel(string text, OnCBEvent e = null, OnCBEvent e2 = null, bool forceDisableWrapText = false)
	{
		if (Time.timeScale == 0){
			return;
		}
		
		PopupType temp;
		Debug.Log("PopupManager CreatePopup_OkCancel");
		
		GameObject goTemp =	NGUITools.AddChild(_objCamera, _goPopup);
		int panelDep = _iPanelCurrentNum + _iPanelStartNum;
		goTemp.transform.name = "Popup_"+panelDep;

		temp = new PopupType();
		temp.txtMsg = text;
		temp.panelDepth = panelDep;
		temp.flagButton = PopupType.ePopupButton.POPUP_BUTTON_OKCANCEL;
		temp.eventMethod = e;
		temp.eventMethod2 = e2;
		temp.forceDisableWrapTxt = forceDisableWrapText;
		
		goTemp.SendMessage("SetPopup", temp);
		
		_listMessagePopup.Add(goTemp);
		
		_iPanelCurrentNum++;
		
		Debug.Log("PopupManager CreatePopup_OkCancel Cnt:"+_listMessagePopup.Count);
		
		addTk2dBlock(goTemp);
	}
	
	/// <summary>
	/// Same as CreatePopup_OkCancel but flagged as a buy/cancel pair.
	/// </summary>
	public void CreatePopup_BuyCancel(string text, OnCBEvent e = null, OnCBEvent e2 = null, bool forceDisableWrapText = false)
	{
		if (Time.timeScale == 0){
			return;
		}
		
		PopupType temp;
		Debug.Log("PopupManager CreatePopup_BuyCancel");
		
		GameObject goTemp =	NGUITools.AddChild(_objCamera, _goPopup);
		int panelDep = _iPanelCurrentNum + _iPanelStartNum;
		goTemp.transform.name = "Popup_"+panelDep;

		temp = new PopupType();
		temp.txtMsg = text;
		temp.panelDepth = panelDep;
		temp.flagButton = PopupType.ePopupButton.POPUP_BUTTON_BUYCANCEL;
		temp.eventMethod = e;
		temp.eventMethod2 = e2;
		temp.forceDisableWrapTxt = forceDisableWrapText;
		
		goTemp.SendMessage("SetPopup", temp);
		
		_listMessagePopup.Add(goTemp);
		
		_iPanelCurrentNum++;
		
		Debug.Log("PopupManager CreatePopup_BuyCancel Cnt:"+_listMessagePopup.Count);
		
		addTk2dBlock(goTemp);
	}
	
	/// <summary>
	/// Uses the _goPopupSend prefab; the recipient string travels in txtMsg and its user number in
	/// userNo. No callback is attached.
	/// </summary>
	public void CreatePopup_SendMessage(string strTo, int iToUserNo, bool forceDisableWrapText = false)
	{
		if (Time.timeScale == 0){
			return;
		}
		
		PopupType temp;
		
		Debug.Log("PopupManager CreatePopup_SendMessage");
		
		GameObject goTemp =	NGUITools.AddChild(_objCamera, _goPopupSend);
		int panelDep = _iPanelCurrentNum + _iPanelStartNum;
		goTemp.transform.name = "Popup_"+panelDep;

		temp = new PopupType();
		temp.txtMsg = strTo;
		temp.userNo = iToUserNo;
		temp.panelDepth = panelDep;
		temp.flagButton = PopupType.ePopupButton.POPUP_BUTTON_OK;
		temp.eventMethod = null;
		temp.forceDisableWrapTxt = forceDisableWrapText;

		goTemp.SendMessage("SetPopup", temp);
		
		_listMessagePopup.Add(goTemp);
		
		_iPanelCurrentNum++;
		
		addTk2dBlock(goTemp);
	}
	
	/// <summary>
	/// Message popup with the GETCHIP button flag and one callback; its log lines reuse the
	/// OkCancel wording.
	/// </summary>
	public void CreateEventPopup(string text, OnCBEvent e = null, bool forceDisableWrapText = false)
	{
		if (Time.timeScale == 0){
			return;
		}
		
		PopupType temp;
		Debug.Log("PopupManager CreatePopup_OkCancel");
		
		GameObject goTemp =	NGUITools.AddChild(_objCamera, _goPopup);
		int panelDep = _iPanelCurrentNum + _iPanelStartNum;
		goTemp.transform.name = "Popup_"+panelDep;

		temp = new PopupType();
		temp.txtMsg = text;
		temp.panelDepth = panelDep;
		temp.flagButton = PopupType.ePopupButton.POPUP_BUTTON_GETCHIP;
		temp.eventMethod = e;
		temp.forceDisableWrapTxt = forceDisableWrapText;
		
		goTemp.SendMessage("SetPopup", temp);
		
		_listMessagePopup.Add(goTemp);
		
		_iPanelCurrentNum++;
		
		Debug.Log("PopupManager CreatePopup_OkCancel Cnt:"+_listMessagePopup.Count);
		
		addTk2dBlock(goTemp);
	}

	public GameObject rewardPopPre;
	/// <summary>
	/// Scales from 0.1 to full size over 0.1 s and blocks input. It touches neither list nor
	/// goAlpha, so the caller owns its removal.
	/// </summary>
	public GameObject createRewardPop()
	{
		if (Time.timeScale == 0){
			return null;
		}
		GameObject goTemp =	NGUITools.AddChild(_objCamera, rewardPopPre);
		goTemp.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		HotweenAnimation.ScaleTo(goTemp.transform, new Vector3(1f, 1f, 1f), 0f, 0.1f, Holoville.HOTween.EaseType.Linear);
		addTk2dBlock(goTemp);
		return goTemp;
	}
		
	/// <summary>
	/// Set by ShowOffer and checked there, so only one offer popup is open at a time; a destroyed
	/// popup compares as null again.
	/// </summary>
	private GameObject offerPopObj = null;
	public GameObject couponUI;
	/// <summary>
	/// Shared path for panel popups: backdrop on, clone, grow from 0.1 to 1 over 0.1 s, rename to
	/// sName, record it in _listPanelPopup, block input. Returns null while paused, when the
	/// prefab's own name already equals sName, or when a "gameOpen" object is already in the scene.
	/// </summary>
	GameObject CreatePopup(GameObject go, string sName = "" )
	{
		if (Time.timeScale == 0)
		{
			return null;
		}
		if(go.name == sName)
			return null;
		if(sName == "gameOpen" && GameObject.Find(sName) != null)
			return null;
		if(sName == "gameOpen" && GameObject.Find(sName) != null)
			return null;

		goAlpha.SetActive(true);
		
		GameObject goTemp =	NGUITools.AddChild(_objCamera, go);
		goTemp.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		HotweenAnimation.ScaleTo(goTemp.transform, new Vector3(1f, 1f, 1f), 0f, 0.1f, Holoville.HOTween.EaseType.Linear);
		// Later lookups depend on this name: QuitPop finds "Quit" under the camera and
		// PaymentClear matches names such as "Bankrup".
		goTemp.name = sName;
		_listPanelPopup.Add(goTemp);

		// 기기 조작 방지
		addTk2dBlock(goTemp);
		
		Debug.Log("CreatePopup ListPanelCnt:"+_listPanelPopup.Count);

		return goTemp;
	}

	// CreatePopup에 불필요한 부분들 많아 추가
	public void CreateTooltip( string str, float time )
	{
		if (Time.timeScale == 0){
			return;
		}
		GameObject goTemp =	NGUITools.AddChild(_objCamera, goTooltip);
		panelTooltip tTip = goTemp.GetComponent<panelTooltip>();
		tTip.SetText( str, time );
	}

	public void ShowWeeklyRank()
	{
		if (Time.timeScale == 0){
			return;
		}
		CreatePopup(goWeekly, "WeeklyRank");
	}

	public void ShowEmoticon()
	{
		if (Time.timeScale == 0){
			return;
		}
		CPopupManager.Instance.ShowPopupEmoticon();
	}
		
	/// <summary>
	/// With no starter-pack orders it opens the starter store and records the offer open time and
	/// last time. Otherwise it opens the store in mode 2 and resets specialOfferCompareMoney to 0.
	/// Returns null while paused or while an offer is already open.
	/// </summary>
	public GameObject ShowOffer()
	{
		if (Time.timeScale == 0){
			return null;
		}
		if(offerPopObj!=null)
			return null;
		GameObject go = null;
		if(N_GData.instance.starterPackOrderCnt == 0){
			N_StarterStore s = null;
			s = CPopupManager.Instance.showStarterStore().GetComponent<N_StarterStore>();
			if(s!=null){
				offerPopObj = s.gameObject;
				go = s.gameObject;
				N_StarterStore.setTimeOfferOpenTime();
				N_StarterStore.setTimeOfferLastTime();
			}
		} 
		else {
			N_StorePop s = null;
			s = CPopupManager.Instance.showStore().GetComponent<N_StorePop>();
			if(s!=null){
				offerPopObj = s.gameObject;
				s.StoreMode = 2;
				N_GData.instance.specialOfferCompareMoney = 0;
				go = s.gameObject;
			}
		}
		return go;
	}

	public void ShowOption(){
		if (Time.timeScale == 0){
			return;
		}
		CPopupManager.Instance.ShowOption();
	}

	public void ShowGotoFaceBook( GameObject p_callbackObj = null )
	{
		if (Time.timeScale == 0){
			return;
		}
		CPopupManager.Instance.ShowGotoFaceBook(p_callbackObj);
	}
	
	/// <summary>
	/// While paused it shows nothing and instead calls popNextAchieve on the achievement manager.
	/// </summary>
	public void showGameOpenPop()
	{
		Debug.Log( "showGameOpenPop .userVipLv " + GlobalData.userVipLv );
		if (Time.timeScale == 0)
		{
			N_AchieveManager.Instance.popNextAchieve();
			return;
		}
		
		CPopupManager.Instance.showGameOpen();
	}

	/// <summary>
	/// Has no pause check of its own, but CreatePopup still returns null while paused and refuses a
	/// second "gameOpen" object.
	/// </summary>
	public void showGameOpenPopWithOutPopNextAchieve()
	{
		Debug.Log( "showGameOpenPop .userLv " + GlobalData.g_bLevel );
		CreatePopup(goGameOpen, "gameOpen");
	}

	public void ShowFHStore(){
		if (Time.timeScale == 0){
			return;
		}
		N_StorePop s = CPopupManager.Instance.showStore().GetComponent<N_StorePop>();
		if(s!=null){
			s.StoreMode = 0;
		}
	}
	public void ShowCoupon(){
		if (Time.timeScale == 0){
			return;
		}
		CPopupManager.Instance.ShowCoupon();
	}
	
	/// <summary>
	/// Unlike ShowFHStore it has no pause check; it opens the store in mode 4.
	/// </summary>
	public void ShowPreminumStore(){
		N_StorePop s = CPopupManager.Instance.showStore().GetComponent<N_StorePop>();
		if(s!=null){
			s.StoreMode = 4;
		}
		
	}

	/// <summary>
	/// The in-game store (mode 0) opens when no earlier order is flagged in PlayerPrefs, when the
	/// language type is not 2, 3 or 4, or when the GlobalData external ID is empty. Otherwise the
	/// Android-side store opens, but only if isMemorikiStoreOn is set. Example: order flag 1,
	/// language 2, ID set, flag off ends in the in-game store.
	/// </summary>
	public void ShowStore(){
		if (Time.timeScale == 0){
			return;
		}

		int isOrderBefore = PlayerPrefs.GetInt("isOrderBefore", 0);
		if(isOrderBefore == 0 || ((ClientInfo.Instance._nLangType != 2)
		   && (ClientInfo.Instance._nLangType != 3)
		   && (ClientInfo.Instance._nLangType != 4)
		   ) || string.IsNullOrEmpty(GlobalData.g_MemorikiID))
		{
			N_StorePop s = CPopupManager.Instance.showStore().GetComponent<N_StorePop>();
			if(s!=null){
				s.StoreMode = 0;
			}
		}
		else
		{
			if(N_GData.instance.isMemorikiStoreOn && !string.IsNullOrEmpty(GlobalData.g_MemorikiID)) {
				AndroidManager.Instance.showEvviniaStore();
			} else {
				N_StorePop s = CPopupManager.Instance.showStore().GetComponent<N_StorePop>();
				if(s!=null){
					s.StoreMode = 0;
				}
			}
		}
	}

	/// <summary>
	/// Returns early while AndroidManager reports a lucky pop is waiting. Mode 5 also stores the
	/// current tick count under a key that ends in the user number.
	/// </summary>
	public void showStoreWithMode(int p_mode){
		if (Time.timeScale == 0){
			return;
		}
		if(AndroidManager.Instance.isWaitingLuckyWaitingPop()){
			return;
		}
		if(p_mode == 5){
			PlayerPrefs.SetString("LuckyChipBoxLastShow"+GlobalData.g_iUSN, System.DateTime.Now.Ticks.ToString());
		}
		N_StorePop s = CPopupManager.Instance.showStore().GetComponent<N_StorePop>();
		if(s!=null){
			s.StoreMode = p_mode;
		}
	}

	/// <summary>
	/// Opens the store in mode 4 and passes isTodayFirst on to it.
	/// </summary>
	public void ShowDailyAttendance( bool isTodayFirst = false ){
		if (Time.timeScale == 0){
			return;
		}
		N_StorePop s = CPopupManager.Instance.showStore().GetComponent<N_StorePop>();
		if(s!=null){
			s.StoreMode = 4;
			s.isTodayFirst = isTodayFirst;
		}
	}

	/// <summary>
	/// Queues a request to "Payment/PaymentMemorikiID". The parameter callback returns false when
	/// the user number is 0; otherwise it adds the usn and ID body fields. The reply goes to the
	/// two-argument memorikiPayIdSetResult.
	/// </summary>
	public void callMemorikiPayIDSet()
	{
		AndroidManager.Instance.mgasclient.Enq( MGASClient.MGASElement.Create().
		                                   SetController("Payment/PaymentMemorikiID").
		                                   SetParam(new MGASClient.MGASSetParam((MGASClient.MGASElement el) => {
			if (GlobalData.g_iUSN == 0) return false;
			
			el.AddBodyParam("usn", GlobalData.g_iUSN).AddBodyParam("memoriki_id", GlobalData.g_MemorikiID);
			return true;
		})).
		                                   SetCallback(memorikiPayIdSetResult));
	}
	
	/// <summary>
	/// Only a SUCCESS result reaches the JSON handler; any other result is just logged with its
	/// text.
	/// </summary>
	public void memorikiPayIdSetResult(MGASClient.RESULT aResult, string aText) {
		if (aResult == MGASClient.RESULT.SUCCESS) {
			memorikiPayIdSetResult(aText);
		} else {
			Debug.Log ("result : " + aResult + " " + aText);
		}
	}
	
	/// <summary>
	/// Unparsable text returns quietly. A "proc_stat" of "00" opens the Android-side store, and
	/// every other code is ignored.
	/// </summary>
	public void memorikiPayIdSetResult(string p_result) {
		string sConvert = p_result;
		SimpleJSON.JSONNode jo = SimpleJSON.JSON.Parse(sConvert);
		if (jo == null)
			return;
		switch (jo["proc_stat"].Value) {
		case "00":
			AndroidManager.Instance.showEvviniaStore();
			break;
		}
	}
			
	public void ShowHelpDesk()
	{
		if (Time.timeScale == 0)
		{
			return;
		}
		CreatePopup(goHelpDesk, "HelpDesk");
	}
	
	public void ShowQuest()
	{
		CPopupManager.Instance.ShowQuest(true);
	}

	public void ShowQuestFromNoti()
	{		
		CPopupManager.Instance.ShowQuest(true);
	}

	public GameObject FindQuestWindow()
	{
		return CPopupManager.Instance.FindQuestWindow();
	}

	/// <summary>
	/// Uses Instantiate instead of NGUITools.AddChild, so parent, scale and world position are set
	/// by hand. It has no pause check and is not listed.
	/// </summary>
	public void ShowQuestReward(QuestManager.RewardData data)
	{
		GameObject go = MonoBehaviour.Instantiate(goQuestReward) as GameObject;
		go.transform.parent = _objCamera.transform;
		go.transform.localScale = Vector3.one;
		go.transform.position = Vector3.zero;
		
		go.GetComponent<QuestRewardPop>().SetData(data);
	}

	public void ShowQuestCompleteNotice()
	{
		Debug.Log("ShowQuestCompleteNotice" );
		CPopupManager.Instance.ShowQuestCompleteNotice();
	}

	public void RemoveQuestCompleteNotice()
	{
		CPopupManager.Instance.RemoveQuestCompleteNotice();
	}

	public bool UpdateQuestList()
	{
		return CPopupManager.Instance.UpdateQuestList();
	}

	/// <summary>
	/// Guard for ShowBankup. While paused CreatePopup returns null, so the field stays null and a
	/// later call can try again.
	/// </summary>
	private GameObject bankrupPopObj = null;
	public void ShowBankup()
	{
		if (Time.timeScale == 0){
			return;
		}
		if(bankrupPopObj != null)
			return;
		bankrupPopObj = CreatePopup(goBankrup, "Bankrup");
	}
	
	public void ShowCompleteBox(string str)
	{
		if (Time.timeScale == 0)
		{
			return;
		}
		GameObject goTemp = NGUITools.AddChild(_objCamera, goComplete);
		goTemp.GetComponent<PopupQuestComplete>().SetComplete(str);
		// The completion box destroys itself 2 s after it appears.
		Destroy(goTemp, 2.0f);
	}

	public void CreateGameGuidePopup(){
		if (Time.timeScale == 0){
			return;
		}
		CPopupManager.Instance.CreateGameGuidePopup();
	}
	

	public void QuitPop()
	{
		if (Time.timeScale == 0){
			return;
		}

		// Relies on CreatePopup renaming the clone to "Quit", so a second quit popup is not
		// stacked.
		if(_objCamera.transform.FindChild ("Quit") == null){
			CreatePopup(goQuitPop, "Quit");
		}
	}

	public void ShowLimmitedOffer()
	{
		if (Time.timeScale == 0){
			return;
		}
		Debug.Log ("ShowLimmitedOffer ####################");
		// Loads the popup by resource path through CPopupManager, then InitOffer fills it.
		GameObject obj =  CPopupManager.Instance.ShowPopUp("lobby/LimitedTimeOffer");
		obj.GetComponent<LimmitedOfferPop>().InitOffer();
	}
	
	/// <summary>
	/// Panel popup built by hand rather than through CreatePopup: money animation first, then a 0.2
	/// s EaseOutBack grow. Because it is listed in _listPanelPopup, ClosePanelPopup can hide the
	/// backdrop afterwards.
	/// </summary>
	public void CreateBigwinPopup(long lWinMoney, long lBonusMoney, long nFriendCnt, string szShareKey)
	{
		if (Time.timeScale == 0)
		{
			return;
		}
		
		goAlpha.SetActive(true);

		CPopupManager.Instance.makeMoneyAni();
		
		GameObject goTemp =	NGUITools.AddChild(_objCamera, popupBigWin);
		goTemp.name = "BigWin";
		_listPanelPopup.Add(goTemp);
		
		goTemp.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		HotweenAnimation.ScaleTo(goTemp.transform, new Vector3(1f, 1f, 1f), 0f, 0.2f, Holoville.HOTween.EaseType.EaseOutBack);
		goTemp.GetComponent<BCPopupBigWin>().SetInfo(BCPopupBigWin.ePopType.eType_Bigwin, lWinMoney, lBonusMoney, nFriendCnt, szShareKey);

		// 기기 조작 방지
		addTk2dBlock(goTemp);
	}
	
	/// <summary>
	/// Same prefab and steps as CreateBigwinPopup, but named "Jackpot" and set up as the jackpot
	/// type.
	/// </summary>
	public void CreateJackpotPopup(long lWinMoney, long lBonusMoney, long nFriendCnt, string szShareKey)
	{
		if (Time.timeScale == 0)
		{
			return;
		}

		goAlpha.SetActive(true);

		CPopupManager.Instance.makeMoneyAni();
		
		GameObject goTemp =	NGUITools.AddChild(_objCamera, popupBigWin);
		goTemp.name = "Jackpot";
		_listPanelPopup.Add(goTemp);
		
		goTemp.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		HotweenAnimation.ScaleTo(goTemp.transform, new Vector3(1f, 1f, 1f), 0f, 0.2f, Holoville.HOTween.EaseType.EaseOutBack);
		goTemp.GetComponent<BCPopupBigWin>().SetInfo(BCPopupBigWin.ePopType.eType_Jackpot, lWinMoney, lBonusMoney, nFriendCnt, szShareKey);

		// 기기 조작 방지
		addTk2dBlock(goTemp);
	}
	
	/// <summary>
	/// Instead of the money animation it sends showStarAni with 3 to objPanelJackpot, and it passes
	/// level and experience on to the popup.
	/// </summary>
	public void CreateLevelUpPopup(long lWinMoney, long lBonusMoney, long nFriendCnt, string szShareKey, ushort wLevel = 0 , long n64Exp = 0)
	{
		if (Time.timeScale == 0)
		{
			return;
		}

		Debug.Log ("CreateLevelUpPopup");
		
		goAlpha.SetActive(true);
		objPanelJackpot.SendMessage("showStarAni", 3);
		
		GameObject goTemp =	NGUITools.AddChild(_objCamera, popupBigWin);
		goTemp.name = "Levelup";
		_listPanelPopup.Add(goTemp);
		
		goTemp.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		HotweenAnimation.ScaleTo(goTemp.transform, new Vector3(1f, 1f, 1f), 0f, 0.2f, Holoville.HOTween.EaseType.EaseOutBack);
		goTemp.GetComponent<BCPopupBigWin>().SetInfo(BCPopupBigWin.ePopType.eType_Levelup, lWinMoney, lBonusMoney, nFriendCnt, szShareKey, wLevel, n64Exp);

		// 기기 조작 방지
		addTk2dBlock(goTemp);
	}

	/// <summary>
	/// Delegates to CPopupManager with the share bonus, the VIP share ratio for the next VIP level
	/// (userVipLv + 1) and onLevelUpHide as the hide callback.
	/// </summary>
	public void CreateLevelUpByRewardPopup(long lWinMoney, long lBonusMoney, long nFriendCnt, string szShareKey, ushort wLevel = 0 , long n64Exp = 0)
	{
		if (Time.timeScale == 0)
		{
			return;
		}
		
		Debug.Log ("N_CreateLevelUpPopup");

		CPopupManager.Instance.ShowLevelUpPopup(lWinMoney, ClientInfo.Instance.shareBonus, 
		                                        AndroidManager.Instance.sqlitemanager.GetVIPShareBonusRatio(GlobalData.userVipLv + 1), 
		                                        szShareKey, wLevel, 0, true, onLevelUpHide);
	}

	private void onLevelUpHide(CPopupBase obj)
	{
		Debug.Log(obj.name);
		
	}

	/// <summary>
	/// Same as CreateLevelUpPopup, but named "GameLevelup" and set up as the game level-up type.
	/// </summary>
	public void CreateGLevelUpPopup(long lWinMoney, long lBonusMoney, long nFriendCnt, string szShareKey, ushort wLevel = 0 , long n64Exp = 0)
	{
		if (Time.timeScale == 0)
		{
			return;
		}
		
		Debug.Log ("CreateGLevelUpPopup");
		
		goAlpha.SetActive(true);
		objPanelJackpot.SendMessage("showStarAni", 3);
		
		GameObject goTemp =	NGUITools.AddChild(_objCamera, popupBigWin);
		goTemp.name = "GameLevelup";
		_listPanelPopup.Add(goTemp);
		
		goTemp.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		HotweenAnimation.ScaleTo(goTemp.transform, new Vector3(1f, 1f, 1f), 0f, 0.2f, Holoville.HOTween.EaseType.EaseOutBack);
		goTemp.GetComponent<BCPopupBigWin>().SetInfo(BCPopupBigWin.ePopType.eType_GameLevelUp, lWinMoney, lBonusMoney, nFriendCnt, szShareKey, wLevel, n64Exp);
		
		// 기기 조작 방지
		addTk2dBlock(goTemp);
	}
	
	/// <summary>
	/// The pay table is neither listed nor under the backdrop; only an input blocker is added.
	/// </summary>
	public void CreatePayTable(long lBetMoney)
	{
		if (Time.timeScale == 0)
		{
			return;
		}
		
		GameObject goTemp =	NGUITools.AddChild(_objCamera, popupPayTable);
		
		goTemp.GetComponent<SLPopupPayTable>().ShowPopupPayTable(lBetMoney, 1);
		
		// 기기 조작 방지
		addTk2dBlock(goTemp);
		
	}
	
	/// <summary>
	/// Removes and destroys the popup and forces a full garbage collection each time. The backdrop
	/// hides once no panel popup is left. The message depth counter is not reset here.
	/// </summary>
	public void ClosePanelPopup(GameObject go)
	{
		Debug.Log("ClosePopup0 _listEtcPopup count:" + _listPanelPopup.Count);
		
		_listPanelPopup.Remove(go);
		Destroy(go);
		go = null;
		System.GC.Collect();
		
		Debug.Log("ClosePopup1 _listEtcPopup count:" + _listPanelPopup.Count);
		
		if (_listPanelPopup.Count == 0)
		{
			goAlpha.SetActive(false);
		}
	}
	
	/// <summary>
	/// Empties the panel list without destroying those popups and without touching goAlpha; only
	/// the jackpot guide is destroyed.
	/// </summary>
	public void clearPannelPopup()
	{
		_listPanelPopup.Clear();
		
		if(jackpotGuideObj!=null)
			Destroy(jackpotGuideObj);
	}
	
	/// <summary>
	/// Counterpart for message popups. The depth resets only when both lists are empty: with popups
	/// at 300 and 301, deleting one leaves the counter at 2, so the next is 302.
	/// </summary>
	public void DeletePopup(GameObject obj)
	{
		Debug.Log("DeletePopup");
		_listMessagePopup.Remove(obj);
		Destroy(obj);
		obj = null;
		System.GC.Collect();

		if (_listMessagePopup.Count == 0 && _listPanelPopup.Count == 0)
		{
			_iPanelCurrentNum = 0;
			goAlpha.SetActive(false);
		}
		Debug.Log("PopupManager DeletePopup Cnt:"+_listMessagePopup.Count);
	}

	/// <summary>
	/// Destroys every message popup, ignoring any exception, then hides the backdrop even if panel
	/// popups remain. _iPanelCurrentNum is left as it was.
	/// </summary>
	public void DeleteOpenMessage(){
		Debug.Log("DeleteOpenMessage");

		try {
			foreach(GameObject go in _listMessagePopup){
						try {
								Destroy(go);
						} catch (System.Exception) {
						}
				}

		} catch (System.Exception) {
		}	
		
		goAlpha.SetActive(false);		
		_listMessagePopup.Clear();
	}

	/// <summary>
	/// Finds the first message popup whose "Label" text, with newlines turned into spaces, equals
	/// text under string.Compare (culture-sensitive, case-sensitive). Example: a label "Not
	/// enough\nchips" matches "Not enough chips". Only that one popup is deleted.
	/// </summary>
	public void DeletePopup_Ok(string text)
	{
		Debug.Log("DeletePopup_Ok : " + text);
		
		GameObject target = null;
		string temp;
		
		foreach (GameObject _temp in _listMessagePopup)
		{
			if (_temp.transform.Find("Label") != null)
			{
				temp = _temp.transform.Find("Label").gameObject.GetComponent<N_SysFontText>().Text.Replace("\n", " ");
				if (string.Compare(text, temp) == 0)
				{
					target = _temp;
					break;
				}
			}
		}
		
		if (target != null)
		{
			DeletePopup(target);
		}
	}
	
	public void DeleteOpenPopup(){
		Debug.Log("DeleteOpenPopup");

		// 모든 패널팝업 제거
		if(_listPanelPopup!=null && _listPanelPopup.Count > 0){
			try {
				// Walks backwards so removing entries does not shift the indexes still to visit.
				for(int i=_listPanelPopup.Count - 1; i >= 0; i--){
							try {
									Destroy(_listPanelPopup[i]);
									_listPanelPopup.Remove(_listPanelPopup[i]);
							} catch (System.Exception) {}
					}
			} catch (System.Exception) {}			
		}
		if(jackpotGuideObj!=null){
			// jackpotGuide 제거
			Destroy(jackpotGuideObj);
		}

		goAlpha.SetActive(false);
		_listPanelPopup.Clear();
	}
		
	/// <summary>
	/// Tells CPopupManager to clear first, then removes only payment-related popups by name,
	/// scanning from the end: with 3 entries, i starts at 3 and checks index 2. The backdrop hides
	/// only if nothing is left.
	/// </summary>
	public void PaymentClear()
	{
		Debug.Log("Dev Payment Clear : " + _listPanelPopup.Count);

		CPopupManager.Instance.paymentClear();
		for(int i=_listPanelPopup.Count; i>0; i--)
		{
			if(_listPanelPopup[i-1].name == "Store" || _listPanelPopup[i-1].name == "Bankrup" || _listPanelPopup[i-1].name == "SpecialOffer" || _listPanelPopup[i-1].name == "LimmitedOffer")
			{
				GameObject temp = _listPanelPopup[i-1].gameObject;
				
				_listPanelPopup.Remove(_listPanelPopup[i-1]);
				Debug.Log("Dev Payment Clear Test Popup Count : " + _listPanelPopup.Count);
				DestroyObject (temp);
				if(_listPanelPopup.Count == 0)
					break;
			}
		}
		
		if (_listPanelPopup.Count == 0)
		{
			goAlpha.SetActive(false);
		}
	}
	
	/// <summary>
	/// Only the first request builds the overlay and its blocker, and in the Login scene it is
	/// raised to y = 1. Later calls just add to the count.
	/// </summary>
	public void AddLoading()
	{
		Debug.Log("AddLoading");
		if(_iLoadingCnt==0){
			_goCurrentLoading =	NGUITools.AddChild(_objCamera, _goLoading);	
			addTk2dBlock(_goCurrentLoading);
			if (SceneManager.Instance._eSceneState == SceneManager.eScene.Login) {
				_goCurrentLoading.transform.localPosition = new Vector3(0,1,0);
		
			}
		}
		_iLoadingCnt++;
	}
	/// <summary>
	/// Same counting as AddLoading, but under the given camera, and in Login placed at z -10; both
	/// share one overlay and counter.
	/// </summary>
	public void AddLoadingByAdmob(GameObject objCamera)
	{
		Debug.Log("AddLoading");
		if(_iLoadingCnt==0){
			_goCurrentLoading =	NGUITools.AddChild(objCamera, _goLoading);	
			addTk2dBlock(_goCurrentLoading);
			if (SceneManager.Instance._eSceneState == SceneManager.eScene.Login) {
				_goCurrentLoading.transform.localPosition = new Vector3(0,1,-10);
				
			}
		}
		_iLoadingCnt++;
	}

	/// <summary>
	/// Waits p_time seconds in a coroutine before DeleteLoading. If this object is disabled first,
	/// Unity stops the coroutine and the delete never runs.
	/// </summary>
	public void deleteLoading(float p_time){
		StartCoroutine(deleteLoadingInterval (p_time));
	}


	
	IEnumerator deleteLoadingInterval(float p_time) {
		yield return new WaitForSeconds (p_time);
		DeleteLoading();
	}

	/// <summary>
	/// Notifies CPopupManager first, then counts down; the overlay goes only at zero, and the floor
	/// keeps extra deletes from going negative. Example: two AddLoading calls need two deletes
	/// before it disappears.
	/// </summary>
	public void DeleteLoading()
	{
		Debug.Log("DeleteLoading");

		if( CPopupManager.Instance != null)
		{
			CPopupManager.Instance.DeleteLoadingCross( );
		}

		_iLoadingCnt--;
		if(_iLoadingCnt<=0){
			_iLoadingCnt = 0;
			Destroy(_goCurrentLoading);
			_goCurrentLoading = null;
			System.GC.Collect();
		}
	}

	/// <summary>
	/// Drops every outstanding request at once, whatever the count, after notifying CPopupManager.
	/// </summary>
	public void ClearLoading()
	{
		Debug.Log("ClearLoading");
		
		if( CPopupManager.Instance != null)
		{
			CPopupManager.Instance.ClearLoadingCross( );
		}
		
		_iLoadingCnt = 0;
		Destroy(_goCurrentLoading);
		_goCurrentLoading = null;
		System.GC.Collect();
	}

	/// <summary>
	/// Same countdown as DeleteLoading but with no call to CPopupManager.
	/// </summary>
	public void DeleteLoadingCross()
	{
		Debug.Log("DeleteLoadingCross");
		
		_iLoadingCnt--;
		if(_iLoadingCnt<=0){
			_iLoadingCnt = 0;
			Destroy(_goCurrentLoading);
			_goCurrentLoading = null;
			System.GC.Collect();
		}
	}
	
	/// <summary>
	/// Same as ClearLoading but with no call to CPopupManager.
	/// </summary>
	public void ClearLoadingCross()
	{
		Debug.Log("ClearLoadingCross");
		
		_iLoadingCnt = 0;
		Destroy(_goCurrentLoading);
		_goCurrentLoading = null;
		System.GC.Collect();
	}
	
	/// <summary>
	/// With a negative seat value it sends a connection close outside the casino lobby, or returns
	/// to the casino lobby when already there. With a seat it shows the quit popup instead.
	/// </summary>
	public void OnRoomBack()
	{
		Debug.Log ("OnRoomBack");
		
		if(GlobalData.g_bMySeat < 0){
			if(SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby)
				AndroidManager.Instance.sendConnectClose();
			else
				NetworkManager.instance.OnGotoCasinoLobby();
		}else{
			Debug.Log("OnRoomBack Popup" );
			QuitPop();
		}
	}

	void OnGUI()
	{
	}
	
}
