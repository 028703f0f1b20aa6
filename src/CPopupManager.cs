/*
 * Central MonoBehaviour singleton that creates popups, notices and effects from asset bundle
 * prefabs and places them on camera anchors. Creation goes through CreatePopup, which loads a
 * prefab path once into bundlePreDic and instantiates a copy. Each Show method then configures the
 * component, hooks an optional OnClose callback and calls Show inside a try/catch that only logs
 * failures. Open popups sit in popupStack; the top entry gets OnUpdate each frame and back-button
 * closing, and CloseAll force-closes all of them. A reference count keeps a shared loading overlay
 * up across nested requests and is mirrored with PopupManager, while broadcast messages are queued
 * and shown one after another.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using SimpleJSON;

/// <summary>
/// Lives for the whole session: Awake marks the instance DontDestroyOnLoad, so the stack, prefab
/// cache and queues below survive scene loads.
/// </summary>
public class CPopupManager : MonoBehaviour {

	// CPopupBase.closingOption of a closed popup: 1 for OK, 2 for cancel (as CPopMessage sets it)
	public enum enumCloseBtnOption
	{
		OK = 1,
		CANCEL = 2,
	}

	// ShowMessageOk's last argument; 0 keeps the message's own font size
	public class POPUP_TYPE
	{
		public const int OK = 0;
	}

	/// <summary>
	/// Replaced with a fresh instance in Awake, so a value set on this public field in the scene
	/// does not survive; it receives OnClose from each jackpot notice.
	/// </summary>
	public CJackPotNoticeManager jackPotNoticeManager;
	
	/// <summary>
	/// Installed bundle version, parsed once in Awake; InsertBroadcastNotice drops packets whose
	/// version is higher than this.
	/// </summary>
	private Version version;
	/// <summary>
	/// Packets carrying exactly 0.0.0 pass the version filter whatever the app version is.
	/// </summary>
	private Version zeroVersion = new Version("0.0.0");
	/// <summary>
	/// Receives OnClose from each big-win notice; like jackPotNoticeManager it is replaced in
	/// Awake.
	/// </summary>
	public BigwinNoticeManager bigwinNoticeManager;
	/// <summary>
	/// Built lazily by makeEarnMoneyViewer on the first coin or exp effect and reused afterwards.
	/// </summary>
	private EarnMoneyViewer earnMoneyViewer;

	
	/// <summary>
	/// Cached by Instance; FindObjectOfType runs again whenever this reads as null, which with
	/// Unity's == also covers a destroyed manager.
	/// </summary>
	private static CPopupManager _instance;
	
	public Transform cameraTopAnchor;
	/// <summary>
	/// Parent for the loading overlay, earn-money viewer, money animation and tournament start
	/// message; paymentClear and FindStorePop scan only its direct children.
	/// </summary>
	public Transform cameraAnchor;
	/// <summary>
	/// Parent of the tournament info panel built by showTournamentInfo.
	/// </summary>
	public Transform cameraPopUnderAnchor;
	/// <summary>
	/// Parent of the quest complete notice.
	/// </summary>
	public Transform cameraPopUpperAnchor;

	/// <summary>
	/// Open popups with the newest on top; Update, CloseTop and depthFront look only at the top,
	/// and the loading code re-enables tk2d UI cameras only while it is empty.
	/// </summary>
	public Stack<CPopupBase> popupStack;
	
	public static CPopupManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(CPopupManager)) as CPopupManager;
			}
			
			return _instance;
		}
	}

	/// <summary>
	/// Prefab cache keyed by bundle path; filled by loadPopupPre at startup and by CreatePopup on
	/// first use of any other path.
	/// </summary>
	private Dictionary<string, GameObject> bundlePreDic;

	private N_NewSlotOpen newSlotOpenPop;

	public GameObject accountPop;
    /// <summary>
    /// Holds the quit confirmation while it exists, so repeated back presses do not stack a second
    /// one; it reads as null again only once that object is destroyed.
    /// </summary>
    private GameObject quitPopObj;
    
    /// <summary>
    /// True from the moment a queued broadcast is shown until showBroadcastMsg finds the queue
    /// empty; the Insert methods start the chain only while it is false.
    /// </summary>
    private bool isShowingBroadcastNotice;
    
    /// <summary>
    /// Broadcast texts waiting to be shown, first in, first out.
    /// </summary>
    private Queue<string> broadcastMsgQ = new Queue<string>();
	
	/// <summary>
	/// Guard for ShowQuest: while it refers to a live object, no second quest popup is created.
	/// </summary>
	private GameObject questPopObj;
    public N_TournamentInfoPop tournamentInfoPop;
    /// <summary>
    /// Single quest complete notice; ShowQuestCompleteNotice creates it only when this is null.
    /// </summary>
    private QuestCompleteNotice questCompleteNotice;
    /// <summary>
    /// Guard for showTournamentListPop, which refuses to open a second list.
    /// </summary>
    private N_TournamentListPop tournamentListPop;
	
    /// <summary>
    /// Latest tournament start message; each showTournamentStartMsg call overwrites it.
    /// </summary>
    private N_TournamentStartMsg tournaStartMsg;
	
	/// <summary> 로딩 프리팹 </summary>
	public Transform loadingPre;
	
	/// <summary> 로딩 오브젝트 </summary>
	private Transform loadingObj = null;
	
	/// <summary> 로딩 카운트 </summary>
	private int _iLoadingCnt = 0;

    /// <summary>
    /// Open event web popup; while set, jackpot and big-win notices are skipped and further web
    /// views are refused.
    /// </summary>
    private EventWebPop webViewObj;
	
	private void Awake()
	{
        // A height/width ratio above 0.748 marks a squarer screen, e.g. 768/1024 = 0.75 passes
        // while 1080/1920 = 0.5625 does not; on such screens the static drop position and gravity
        // used by CPopRotateCoin are overridden.
        if (((float)Screen.height / (float)Screen.width) > 0.748f)
        {
			CPopRotateCoin.coinDownPos = -400;
			CPopRotateCoin.fGravity = -32.8f;
        }
		
		popupStack = new Stack<CPopupBase>();  
		
		GameObject.DontDestroyOnLoad(Instance);
		// The Android bundle version string must parse as a System.Version; a malformed string
		// makes the constructor throw and the rest of Awake does not run.
		version = new Version(AndroidManager.Instance.GetBundleVersion());
		jackPotNoticeManager = new CJackPotNoticeManager();	
		bigwinNoticeManager = new BigwinNoticeManager();
		// Preloads the store and message prefabs so the first store or message popup finds them
		// already cached.
		loadPopupPre();
	}
	
    /// <summary>
    /// The three effect methods share one viewer; whichever is called first builds it under
    /// cameraAnchor.
    /// </summary>
    public void showEarnMoneyCoinEff(long p_playMoney, long p_dbMoney, long p_totalBet = 0)
    {
		if(earnMoneyViewer == null)
			makeEarnMoneyViewer();

		earnMoneyViewer.showCointEffect(p_playMoney, p_dbMoney, p_totalBet);
	}
    
    /// <summary>
    /// Same as showEarnMoneyCoinEff but uses the viewer's variant that skips the money update.
    /// </summary>
    public void showEarnMoneyCoinEffNoMoneyUpdate(long p_playMoney, long p_dbMoney, long p_totalBet = 0)
    {
		if(earnMoneyViewer == null)
			makeEarnMoneyViewer();

		earnMoneyViewer.showCointEffectNoMoneyUpdate(p_playMoney, p_dbMoney, p_totalBet);
	}
	
	public void showEarnExpEff(long p_exp)
    {
		if(earnMoneyViewer == null)
			makeEarnMoneyViewer();
		
		earnMoneyViewer.showExpEffect(p_exp);
	}
    
    /// <summary>
    /// Depth just in front of the top popup, its depthFront minus 1, e.g. -20 gives -21; an empty
    /// stack, or a top entry whose access throws (such as a destroyed or null one), gives 0.
    /// </summary>
    public float depthFront
    {
        get
        {
            if (popupStack.Count > 0)
            {
                try
                {
                    Debug.Log("popupStack.Peek() name " + popupStack.Peek().gameObject.name);
                    return popupStack.Peek().depthFront - 1;
                }
                catch (Exception)
                {
                    return 0;
                }
            }
            return 0;
        }
    }
	
	public int Count
	{
		get { return popupStack.Count; }
	}
	
	/// <summary>
	/// Back-button close: acts only when the top popup exists and allows back closing, and returns
	/// whether it closed something; the stack entry is not popped here.
	/// </summary>
	public bool CloseTop()
	{
		CPopupBase popupToClose = null;
		
		if (popupStack.Count > 0)
		{
			CPopupBase ppp = popupStack.Peek();
			
			popupToClose = ppp;
			
			if (ppp != null && popupToClose.isBackToClose)
			{
				popupToClose.Close();
				popupToClose = null;
				
				return true;
			}	
		}
		
		return false;
	}

    /// <summary>
    /// Also removes the quest complete notice and the tournament start message, which are not stack
    /// entries.
    /// </summary>
    public void CloseAll()
	{
        if(questCompleteNotice != null)
            Destroy(questCompleteNotice.gameObject);
            
		CPopupBase popupToClose = null;
  
        Debug.Log("Close All popupStack "+popupStack.Count);
        
        
         deleteTournaStartMsg();

		if (popupStack.Count > 0)
		{
            // Looping over a snapshot keeps the loop valid even if Close alters popupStack;
            // isForceClose is set before Close so the popup sees it while closing.
            CPopupBase[] popupList = popupStack.ToArray();
            for(int i=0;i<popupList.Length;i++)
            {
                if(popupList[i] != null)
                {
                    popupList[i].isForceClose = true;
                    popupList[i].Close();
                }
            }
		}
        // Clearing after the loop also drops null entries and anything Close left behind.
        popupStack.Clear();
	}
    
    /// <summary>
    /// Closes each N_StorePop that is a direct child of cameraAnchor; deeper descendants are not
    /// searched.
    /// </summary>
    public void paymentClear()
    {
        foreach(Transform obj in cameraAnchor)
        {
            if(obj.GetComponent<N_StorePop>() != null)
                obj.GetComponent<N_StorePop>().ClosePopup();
        }
    }
	
	/// <summary>
	/// Returns the first direct child of cameraAnchor that carries N_StorePop, or null.
	/// </summary>
	public N_StorePop FindStorePop()
	{
		N_StorePop popupToClose = null;

		foreach(Transform obj in cameraAnchor)
        {
            if(obj.GetComponent<N_StorePop>() != null)
			{
				popupToClose = obj.GetComponent<N_StorePop>();
				break;
			}
        }

		return popupToClose;
	}

	private void OnDestroy()
	{
		// The stack is null after this, so nothing here that touches popupStack can run once the
		// manager is destroyed.
		CloseAll();
		popupStack = null;
	}
	
	// Update is called once per frame
	private void Update ()
	{
		CPopupBase popupToClose = null;
		
		// Only the top popup is ticked, so a popup covered by another stops updating until it is
		// on top again.
		if (popupStack.Count > 0)
		{
			CPopupBase ppp = popupStack.Peek();
			
			popupToClose = ppp;
			
			if (ppp != null && popupToClose.canUpdate)
				popupToClose.OnUpdate();

		}
	}

	/// <summary>
	/// Called once from Awake; Dictionary.Add throws on a repeated key, so a second call would fail
	/// on the first path.
	/// </summary>
	private void loadPopupPre()
	{
		bundlePreDic = new Dictionary<string, GameObject>();

		loadPopupPreWrap("manager/PopupStore");
		loadPopupPreWrap("manager/Message");
	}

	private void loadPopupPreWrap(string prefab)
	{
		bundlePreDic.Add(prefab, AndroidManager.Instance.bundleManager.Load<GameObject>(prefab));
	}

	/// <summary>
	/// Loads and caches a prefab on first request and instantiates a copy every time. A null
	/// instance is logged and returned, and callers then fail on GetComponent inside their own
	/// try/catch.
	/// </summary>
	private GameObject CreatePopup(string prefab)
	{ 
		if(bundlePreDic.ContainsKey(prefab))
		{
			return Instantiate( bundlePreDic[prefab] ) as GameObject;
		}
		else
		{
			// The key is added even when the load returns nothing, so later calls take the cached
			// branch without loading again.
			bundlePreDic.Add(prefab, AndroidManager.Instance.bundleManager.Load<GameObject>(prefab));
			
			GameObject obj = Instantiate( bundlePreDic[prefab] ) as GameObject;

			if(obj == null)
			{
				Debug.Log(string.Format("CPopupManager::CreatePopup({0}) - obj is null", prefab));
				return null;
			}

			return obj;
		}
	}

    public void CreateGameGuidePopup()
	{ 
        try
		{
			// Typical creation pattern: any failure, such as a missing prefab or component, is
			// caught and logged, and the caller gets no signal.
			PanelPopupGameGuide popup = CreatePopup("manager/PopupGameGuide").GetComponent<PanelPopupGameGuide>();
		
			popup.Show();
		}
		catch(Exception e)
		{
			Debug.Log("CPopupManager::CreateGameGuidePopup - " + e.ToString());	
		}
    }
    
    public void ShowInviteYourFriends()
	{
		try
		{
			CPopInviteYourFriends popup = CreatePopup("manager/InviteYourFriends").GetComponent<CPopInviteYourFriends>();
		
			popup.Show();
		}
		catch(Exception e)
		{
			Debug.Log("CPopupManager::ShowInviteYourFriends - " + e.ToString());	
		}
	}
	
	public void ShowGameInvitation()
	{
		try
		{
			CPopGameInvitation popup = CreatePopup("manager/GameInvitation").GetComponent<CPopGameInvitation>();
		
			popup.Show();
		}
		catch(Exception e)
		{
			Debug.Log("CPopupManager::ShowGameInvitation - " + e.ToString());	
		}
	}
	
	public void showGameOpen()
	{
		try
		{
			// The popup is created only when N_NewSlotOpen reports a game to show, and the
			// instance is kept for getNewSlotOpenPop.
			if(N_NewSlotOpen.isFoundCurrectGame())
			{
				newSlotOpenPop = CreatePopup("manager/PopupGameOpen").GetComponent<N_NewSlotOpen>();
				newSlotOpenPop.Show();
			}
		}
		catch(Exception e)
		{
			Debug.Log("CPopupManager::showGameOpen - " + e.ToString());	
		}
	}

	public N_NewSlotOpen getNewSlotOpenPop()
	{
		return newSlotOpenPop;
	}

    public void ShowGiftBox()
	{
		try
		{
			CPopGift popup = CreatePopup("lobby/Gift").GetComponent<CPopGift>();
		
			popup.Show();
		}
		catch(Exception e)
		{
			Debug.Log("CPopupManager::ShowGiftBox - " + e.ToString());	
		}
	}
	
	public void ShowGotoFaceBook(GameObject p_callbackObj = null)
	{
		try
		{
			GameObject obj = CreatePopup("manager/PopupFaceBookLogin");
		
			// Show runs before callbackObj is assigned.
			obj.GetComponent<ModalFaceBookLogin>().Show();
            obj.GetComponent<ModalFaceBookLogin>().callbackObj = p_callbackObj;
        }
		catch(Exception e)
		{
			Debug.Log("CPopupManager::ShowGotoFaceBook - " + e.ToString());	
		}
	}
    
    public void ShowCoupon()
	{
		try
		{
			N_CouponPop popup = CreatePopup("manager/PopupCoupon").GetComponent<N_CouponPop>();
		
			popup.Show();
		}
		catch(Exception e)
		{
			Debug.Log("CPopupManager::ShowCoupon - " + e.ToString());	
		}
	}
	
	/// <summary>
	/// Generic variant for any prefab path whose root carries a CPopupBase; returns the instance,
	/// or null when creation or Show threw.
	/// </summary>
	public GameObject ShowPopUp(string _Adress)
	{
        GameObject obj = null;
		try
		{
			obj = CreatePopup(_Adress);
			obj.GetComponent<CPopupBase>().Show();
		}
		catch(Exception e)
		{
            obj = null;
			Debug.Log("CPopupManager::ShowPopUp ::" + _Adress + " " + e.ToString());	
		}
        return obj;
	}
	
	/// <summary> 메시지 팝업 </summary>
	public GameObject ShowMessagePopOk(string _strMessage)
	{
        GameObject obj = null;
		try
		{
			// Unlike ShowMessageOk, Show runs before SetUp here and the font size is fixed at 35;
			// null is returned on failure.
			obj = CreatePopup("manager/Message");
			obj.GetComponent<CPopupBase>().Show();
            obj.GetComponent<CPopMessage>().SetUp(MESSAGE_MODE_TYPE.Ok, _strMessage, 35);
		}
		catch(Exception e)
		{
            obj = null;
			Debug.Log("CPopupManager::ShowMessagePopOk - " + e.ToString());	
		}
        return obj;
    }
    
    public void ShowLevelUpPopup(long lWinMoney, long lBonusMoney, long nFriendCnt, string szShareKey, ushort wLevel = 0, long n64Exp = 0, bool p_isByReward = false, Action<CPopupBase> callback = null)
	{
		try
		{
			// The callback is attached before Show, and SetInfo fills in the content after Show.
			N_UserLevelUpPop lvUp = CreatePopup("manager/UserLevelUpPop").GetComponent<N_UserLevelUpPop>();
            if(callback != null)
                lvUp.OnClose += callback;

			lvUp.Show();
			lvUp.SetInfo(lWinMoney, lBonusMoney, nFriendCnt, szShareKey, wLevel, n64Exp, p_isByReward);
		}
		catch(Exception e)
		{
			Debug.Log("CPopupManager::UserLevelUpPop - " + e.ToString());	
		}
	}
	
	public void ShowChallangePop(Action<CPopupBase> callback = null, int p_type = -1)
	{
		try
		{
			N_ChallangePop popup = CreatePopup("lobby/ChallangePop").GetComponent<N_ChallangePop>();
			
			// The first view is chosen before Show; the default -1 is passed through unchanged.
			popup.setFirstView(p_type);

			if(callback != null)
				popup.OnClose += callback;
			
			popup.Show();
		}
		catch(Exception e)
		{
			Debug.Log("CPopupManager::ShowChallangePop - " + e.ToString());	
		}
	}
	
	public void ShowTopupFreePop(Action<CPopupBase> callback = null)
	{
        try
        {
            N_TopupFreeEvent popup = CreatePopup("lobby/PopupFreeEvent").GetComponent<N_TopupFreeEvent>();

            if (callback != null)
                popup.OnClose += callback;

            popup.Show();
        }
        catch (Exception e)
        {
            Debug.Log("CPopupManager::ShowChallangePop - " + e.ToString());
        }
	}
    
    public void ShowPopupEmoticon()
    {
        try
        {
            CasinoEmoticon popup = CreatePopup("ingame/PopupEmoticon2").GetComponent<CasinoEmoticon>();
            

            popup.Show();
        }
        catch(Exception e)
        {
            Debug.Log("CPopupManager::CreateGameGuidePopup - " + e.ToString());	
        }
    }
	
    public void ShowPopupFacebookShareEvent(int shareCnt, long shareMoney)
    {
        Debug.LogWarning("ShowPopupFacebookShareEvent = shareCnt : "+shareCnt+" // shareMoney : "+shareMoney);
         try
        {
            CPopUpFacebookShare popup = CreatePopup("lobby/PopupFacebookShare").GetComponent<CPopUpFacebookShare>();
                        // Share count and reward are set before Show.
                        popup.Reset(shareCnt, shareMoney);

            popup.Show();
        }
        catch(Exception e)
        {
            Debug.Log("CPopupManager::CreateGameGuidePopup - " + e.ToString());	
        }
	}
    
    /// <summary>
    /// Returns null if creation failed before the popup was assigned; if Show itself threw, the
    /// popup is still returned.
    /// </summary>
    public RankingReward ShowChallangeRewardPop()
    {
        RankingReward popup = null;

        try
        {
			popup = CreatePopup("lobby/RankingReward").GetComponent<RankingReward>();

            popup.Show();
        }
        catch(Exception e)
        {
            Debug.Log("CPopupManager::RankingReward - " + e.ToString());	
        }

        return popup;
    }
    
    /// <summary>
    /// Builds the shared message prefab in OK mode, attaches the callback before Show and returns
    /// the popup, or null on failure.
    /// </summary>
    public CPopMessage ShowMessageOk(string message, Action<CPopupBase> callback = null, int fontsize = 0)
	{
		try
		{
			CPopMessage messagePop = CreatePopup("manager/Message").GetComponent<CPopMessage>();
			
			messagePop.SetUp(MESSAGE_MODE_TYPE.Ok, message, fontsize);

            if(callback != null)
                messagePop.OnClose += callback;
            
			messagePop.Show();
			
			return messagePop;
		}
		catch(Exception e)
		{
			Debug.Log("CPopupManager::ShowMessageOk - " + e.ToString());	
		}
		
		return null;
	}
	
    /// <summary>
    /// Same as ShowMessageOk but in MESSAGE_MODE_TYPE.None.
    /// </summary>
    public CPopMessage ShowMessageNONE(string message, Action<CPopupBase> callback = null, int fontsize = 0)
    {
        try
        {
            CPopMessage messagePop = CreatePopup("manager/Message").GetComponent<CPopMessage>();

            messagePop.SetUp(MESSAGE_MODE_TYPE.None, message, fontsize);

            if (callback != null)
                messagePop.OnClose += callback;

            messagePop.Show();

            return messagePop;
        }
        catch (Exception e)
        {
            Debug.Log("CPopupManager::ShowMessageOk - " + e.ToString());
        }

        return null;
    }
    
    public void ShowOption()
    {
		try
		{
			OptionManager popup = CreatePopup("manager/PopupOption").GetComponent<OptionManager>();
			
			popup.Show();
		}
		catch(Exception e)
		{
			Debug.Log("CPopupManager::ShowOption - " + e.ToString());	
		}
    }
	
	public GameObject showAccount()
	{
        // Returns null without creating anything while the game is paused with Time.timeScale at
        // 0.
        if (Time.timeScale == 0)
            return null;
            
		try
		{
			N_MyAccountPop popup = CreatePopup("manager/PopupMyAccount").GetComponent<N_MyAccountPop>();
			
			popup.Show();

            return popup.gameObject;
		}
		catch(Exception e)
		{
			Debug.Log("CPopupManager::showAccount - " + e.ToString());
		}

        return null;
	}

    public GameObject showStore()
    {
        try
        {
            N_StorePop popup = CreatePopup("manager/PopupStore").GetComponent<N_StorePop>();

            popup.Show();

            return popup.gameObject;
        }
        catch (Exception e)
        {
            Debug.Log("CPopupManager::showStore - " + e.ToString());
        }

        return null;
    }
    /// <summary>
    /// Has no try/catch, so a failed load or missing component throws to the caller instead of
    /// returning null.
    /// </summary>
    public GameObject showStarterStore()
    {
        {
            N_StarterStore popup = CreatePopup("manager/FirstOfferPop").GetComponent<N_StarterStore>();
            popup.Show();
            return popup.gameObject;
        }
    }
	public void showUserAccount(int p_userId, GameObject callbackObj = null)
	{
        // Ids of 0 or below are ignored; tUserId and showType 10 are set before Show, callbackObj
        // only after it.
        if(p_userId <= 0)
            return;
            
		try
		{
			N_MyAccountPop popup = CreatePopup("manager/PopupMyAccount").GetComponent<N_MyAccountPop>();
		
			popup.tUserId = p_userId;
			popup.showType = 10;
			
			popup.Show();

            if (callbackObj != null)
                popup.callbackObj = callbackObj;
		}
		catch(Exception e)
		{
			Debug.Log("CPopupManager::showUserAccount - " + e.ToString());	
		}
	}

    public void OnRoomBack()
    {
        Debug.Log("OnRoomBack");
        // A g_bMySeat below 0 counts as not seated: outside the lobby the connection is closed,
        // and in the lobby the network manager goes to the lobby; a seated player gets the quit
        // confirmation instead.
        if (GlobalData.g_bMySeat < 0)
        {
            if(SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby)
            {
                AndroidManager.Instance.sendConnectClose();
            }
            else
            {
                NetworkManager.instance.OnGotoCasinoLobby();
            }

		}
        else
        {
            Debug.Log("OnRoomBack Popup");
            QuitPop();
        }
    }
    
    /// <summary>
    /// OK (closingOption 1) quits the app from the None, Login or CasinoLobby scene, first storing
    /// the current local time under dailytime, and in any other scene closes the connection; cancel
    /// (2) does nothing.
    /// </summary>
    public void QuitPop()
    {
        if(Instance.quitPopObj != null)
            return;
            
        string strMessage = string.Empty;
        
        strMessage = StringPack.STRING_QUIT_MSG;

        // The returned GameObject, or null if ShowMessageOkCancel failed, is what the guard above
        // checks on the next call.
        Instance.quitPopObj = ShowMessageOkCancel(strMessage, delegate(CPopupBase obj) {

            CPopMessage mp = obj as CPopMessage;

            if (mp.closingOption == 1)
            {
                if (SceneManager.Instance._eSceneState == SceneManager.eScene.None || SceneManager.Instance._eSceneState == SceneManager.eScene.Login|| SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby)
                {
                    Debug.Log("Application Quit");

                    System.DateTime currentDate = System.DateTime.Now;
                    PlayerPrefs.SetString("dailytime", currentDate.ToString());
                    Application.Quit();
                }
                else
                {
                    Debug.Log("________________________OnClickQuit()");
                    AndroidManager.Instance.sendConnectClose();
                }
            }
            else if (mp.closingOption == 2)
            {

            }
        }, 0);
    }
	
	/// <summary> 메시지 팝업 </summary>
	public GameObject ShowMessageOkCancel(string message, Action<CPopupBase> callback = null, int fontsize = 0)
	{
		try
		{
			// Ok_Cancel mode; callbacks read CPopMessage.closingOption to tell the buttons apart,
			// as QuitPop does.
			CPopMessage message_ = CreatePopup("manager/Message").GetComponent<CPopMessage>();
			
			message_.SetUp(MESSAGE_MODE_TYPE.Ok_Cancel, message, fontsize);

            if(callback != null)
                message_.OnClose += callback;
            
			message_.Show();
			
			return message_.gameObject;
		}
		catch(Exception e)
		{
			Debug.Log("CPopupManager::ShowMessageOk - " + e.ToString());	
		}
		
		return null;
	}

	/// <summary>
	/// Buy_Cancel mode, otherwise the same as ShowMessageOkCancel.
	/// </summary>
	public GameObject ShowMessageBuyCancel(string message, Action<CPopupBase> callback = null, int fontsize = 0)
	{
		try
		{
			CPopMessage messagePop = CreatePopup("manager/Message").GetComponent<CPopMessage>();
			
			messagePop.SetUp(MESSAGE_MODE_TYPE.Buy_Cancel, message, fontsize);

            if(callback != null)
                messagePop.OnClose += callback;
            
			messagePop.Show();

			return messagePop.gameObject;
		}
		catch(Exception e)
		{
			Debug.Log("CPopupManager::ShowMessageOk - " + e.ToString());	
		}

		return null;
	}

	/// <summary>
	/// The three migration popups follow one shape: attach the callback if given, then Show.
	/// </summary>
	public void ShowDeviceIdMigrationAgreement(Action<CPopupBase> callback)
	{
		try
		{
			CPopDeviceIdMigration_Agreement popup = CreatePopup("manager/DeviceIdMigration_Agreement").GetComponent<CPopDeviceIdMigration_Agreement>();
			
			if(callback != null)
				popup.OnClose += callback;

			popup.Show();
		}
		catch(Exception e)
		{
			Debug.Log("CPopupManager::ShowDeviceIdMigrationAgreement - " + e.ToString());	
		}
	}

	public void ShowDeviceIdMigrationWarning(Action<CPopupBase> callback)
	{
		try
		{
            CPopDeviceIdMigration_Warning popup = CreatePopup("manager/DeviceIdMigration_Warning").GetComponent<CPopDeviceIdMigration_Warning>();
			
			if(callback != null)
				popup.OnClose += callback;

			popup.Show();
		}
		catch(Exception e)
		{
			Debug.Log("CPopupManager::ShowDeviceIdMigrationWarning - " + e.ToString());	
		}
	}
	
	public void ShowDeviceIdMigrationNotice(Action<CPopupBase> callback)
	{
		try
		{
            CPopDeviceIdMigration_Notice popup = CreatePopup("manager/DeviceIdMigration_Notice").GetComponent<CPopDeviceIdMigration_Notice>();
			
			if(callback != null)
				popup.OnClose += callback;

			popup.Show();
		}
		catch(Exception e)
		{
			Debug.Log("CPopupManager::ShowDeviceIdMigrationWarning - " + e.ToString());	
		}
	}

	/// <summary>
	/// The light is destroyed 0.4 seconds after creation, whatever its own animation is doing.
	/// </summary>
	public void ShowLight(Transform parent)
	{
		try
		{
			GameObject obj = CreatePopup("manager/rotateLight");
			
			obj.GetComponent<CPopLight>().Show(parent);

			Destroy(obj, 0.4f);
		}
		catch(Exception e)
		{
			Debug.Log("CPopupManager::ShowLight - " + e.ToString());	
		}	
	}

	/// <summary>
	/// The coin is destroyed after 5 seconds; its position, scale and motion come from the
	/// arguments.
	/// </summary>
	public void ShowCoinRotation(Vector3 pos, Vector3 zoom, Vector3 vMove)
	{
		try
		{
			GameObject obj = CreatePopup("manager/rotateCoin");
			
			obj.GetComponent<CPopRotateCoin>().Show(pos, zoom, vMove);
			
			Destroy(obj, 5);
		}
		catch(Exception e)
		{
			Debug.Log("CPopupManager::ShowCoinRotation - " + e.ToString());	
		}	
	}
	
	/// <summary>
	/// No timed destroy is scheduled here, unlike the coin and light effects.
	/// </summary>
	public void ShowStarRotation(Vector3 pos, Vector3 zoom, Vector3 vMove)
	{
		try
		{
			CreatePopup("manager/rotateStar").GetComponent<CPopRotateStar>().Show(pos, zoom, vMove);
		}
		catch(Exception e)
		{
			Debug.Log("CPopupManager::ShowStarRotation - " + e.ToString());	
		}	
	}

	/// <summary>
	/// Returns the instance even when the toast's Show threw, since obj was already assigned; null
	/// only when creation itself failed.
	/// </summary>
	public GameObject ShowToastMsg(string text, float p_time = 1.0f, int p_fontSize = 0)
	{
        GameObject obj = null;
		try
		{
			obj = CreatePopup("manager/Toast");

			obj.GetComponent<CPopToast>().Show(text, p_time, p_fontSize);
		}
		catch(Exception e)
		{
			Debug.Log("CPopupManager::ShowToastMsg - " + e.ToString());	
		}

        return obj;
	}
	
	/// <summary>
	/// Skipped entirely while an event web view is open; each notice reports its close to
	/// jackPotNoticeManager.
	/// </summary>
	public void ShowJackPotNotice(byte gameType, byte blindStep, string nickname, long money, float destroyInterval)
	{
        if(webViewObj != null)
            return;
            
        CPopJackPotNotice obj = null;
        
        try
		{
            obj = CreatePopup("manager/JackPotNotice").GetComponent<CPopJackPotNotice>();
            obj.OnClose += jackPotNoticeManager.OnCloseJackPotNotice;
            obj.Show(gameType, blindStep, nickname, money, destroyInterval);
        }
        catch(Exception e)
        {
            Debug.Log("CPopupManager::ShowJackPotNotice - " + e.ToString());
        }

	}
    
    public void ShowDeviceSwitchingCreateCode()
	{
        try
		{
			CPopDeviceSwitchingCreateCode popup = CreatePopup("manager/DeviceSwitchingCreateCode").GetComponent<CPopDeviceSwitchingCreateCode>();
			
			popup.Show();
		}
		catch(Exception e)
		{
			Debug.Log("CPopupManager::ShowDeviceSwitchingCreateCode - " + e.ToString());	
		}
    }
	
	public void ShowDeviceSwitchingInputCode()
	{
        try
		{
			CPopDeviceSwitchingInputCode popup = CreatePopup("manager/DeviceSwitchingInputCode").GetComponent<CPopDeviceSwitchingInputCode>();
			
			popup.Show();
		}
		catch(Exception e)
		{
			Debug.Log("CPopupManager::ShowDeviceSwitchingInputCode - " + e.ToString());		
		}
    }
    
	public void ShowBigwinPop(ushort p_shareType, long gainMoney, long bonusMoney, long bonusCnt, string shareKey, bool p_isSkip = false, long p_totalBet = 0)
    {
        CPopupBigwin obj = null;
        try
        {
            // Data is passed with initData before Show.
            obj = CreatePopup("ingame/BigWinPopup").GetComponent<CPopupBigwin>();
            obj.initData(p_shareType, gainMoney, bonusMoney, bonusCnt, shareKey, p_isSkip, p_totalBet);
            obj.Show();
        }
        catch (Exception e)
        {
            Debug.Log("CPopupManager::ShowBigwinPop - " + e.ToString());
        }
    }
    
	/// <summary>
	/// Places the animation under cameraAnchor 100 units below its origin and returns it; nothing
	/// here destroys it.
	/// </summary>
	public GameObject makeMoneyAni()
	{
        GameObject obj = null;
		try
		{
			obj = CreatePopup("ingame/moneyAni");
            obj.transform.parent = cameraAnchor;
            obj.transform.localPosition = Vector3.down * 100;

		}
		catch(Exception e)
		{
			Debug.Log("CPopupManager::makeMoneyAni - " + e.ToString());	
		}
        return obj;
	}
	
	/// <summary>
	/// Skipped while an event web view is open; each notice reports its close to
	/// bigwinNoticeManager.
	/// </summary>
	public void showBigwinNotice(MPSC_NOTICE_BIGWIN p_pck)
	{
        if(webViewObj != null)
            return;

        Debug.Log("CPopupManager::showBigwinNotice - ");
        CPopBigwinNotice obj = null;
        try
        {
            obj = CreatePopup("ingame/bigwinNotice").GetComponent<CPopBigwinNotice>();
            obj.OnClose += bigwinNoticeManager.OnCloseNotice;
            obj.Show(p_pck);
        }
        catch(Exception e)
        {
            Debug.Log("CPopupManager::showBigwinNotice - " + e.ToString());
        }
    }
    /// <summary> 감성 에니메이션 </summary>
    public CPopEmoticon CreateEmoticon(string aAnimationName, Transform aParent, Vector3 aPosition)
	{
        CPopEmoticon script;
		
		try
		{
			// Failures return null without logging.
			script = CreatePopup("ingame/emoticon").GetComponent<CPopEmoticon>();
            script.SetUp(aAnimationName, aParent, aPosition);

		}
		catch(Exception)
		{
            script = null;
		}
        
        return script;
    }
    
    /// <summary> 오늘의 캐시 </summary>
	public SpecialDayCash ShowSpecialDayCash(string szOrderId, long money1, long money2, long money3)
	{
		SpecialDayCash obj = null;
		try
		{
			// Box-selection variant keyed by an order id; the overload below sets up a purchase by
			// price and item number instead, and both return null silently on failure.
			obj = CreatePopup("specialdayevent/SpecialDayEvent_Cash").GetComponent<SpecialDayCash>();
			obj.SetUpBoxSelection(szOrderId, money1, money2, money3);
			obj.Show();
		}
		catch(Exception)
		{
			obj = null;
		}
		return obj;
	}

	public SpecialDayCash ShowSpecialDayCash(float price, int item_no, long money1, long money2, long money3)
	{
		SpecialDayCash obj = null;
		try
		{
			obj = CreatePopup("specialdayevent/SpecialDayEvent_Cash").GetComponent<SpecialDayCash>();
			obj.SetUpBuy(price, item_no, money1, money2, money3);
			obj.Show();
		}
		catch(Exception)
		{
			obj = null;
		}
		return obj;
	}
	
	/// <summary>
	/// Builds the shared EarnMoneyViewer at cameraAnchor's origin; on failure the field stays null
	/// and the exception is logged as an error.
	/// </summary>
	private void makeEarnMoneyViewer()
    {
		try
		{
			earnMoneyViewer = CreatePopup("manager/earnMoney").GetComponent<EarnMoneyViewer>();
			earnMoneyViewer.transform.parent = cameraAnchor;
			earnMoneyViewer.transform.localPosition = Vector3.zero;
		}
		catch(Exception e)
		{
			Debug.LogError("CPopupManager::makeEarnMoneyViewer - " + e.ToString());	
		}
	}
    
	public void CreateBroadcastNotice(string noticeMessage, float inoutInterval, float showingInterval)
	{
		try
		{
			CPopBroadcastNotice obj = CreatePopup("manager/broadcastNotice").GetComponent<CPopBroadcastNotice>();
		
			// This close handler is what advances the broadcast queue to its next message.
			obj.OnClose += delegate(CPopupBase obj_)
			{
				showBroadcastMsg();
			};       
		
			obj.Show(noticeMessage, inoutInterval, showingInterval);
		}
		catch(Exception e)
		{
			Debug.LogError("CPopupManager::CreateBroadcastNotice - " + e.ToString());	
		}
	}
    
    public void InsertBroadcastNotice(LMSC_NOTICE_GAME_MESSAGE_V2 packet)
    {
        // Accepts a message when its version is 0.0.0 or not newer than the app, e.g. app 1.2.3
        // takes 1.2.0 and 1.2.3 but drops 1.3.0, and starts the display chain only if nothing is
        // showing.
        if (packet.version == zeroVersion || packet.version <= version)
        {
		    broadcastMsgQ.Enqueue(packet.wszMessage);

            if (!isShowingBroadcastNotice)
                showBroadcastMsg();
        }
    }
    
    /// <summary>
    /// Same filter and queueing for the other notice packet type.
    /// </summary>
    public void InsertBroadcastNotice(MPSC_NOTICE_MESSAGE_V2 packet)
    {
        if (packet.version == zeroVersion || packet.version <= version)
        {
		    broadcastMsgQ.Enqueue(packet.wszMessage);
            
            if(!isShowingBroadcastNotice)
                showBroadcastMsg();
        }
    }
    
    /// <summary>
    /// Shows the next queued message with 1.7 s in/out and 2.0 s showing times, or clears the flag
    /// when the queue is empty. With three messages queued, three notices run back to back, each
    /// close triggering the next, and a fourth call clears the flag.
    /// </summary>
    private void showBroadcastMsg()
    {
        if(broadcastMsgQ.Count <= 0)
        {   
            isShowingBroadcastNotice = false;
            return;
        }
        
        isShowingBroadcastNotice = true;

        string msg = broadcastMsgQ.Dequeue();
        
        CreateBroadcastNotice(msg, 1.7f, 2.0f);
    }
	
	public void ShowQuest(bool p_isFromNoti = true)
    {
        if(questPopObj != null)
            return;

		try
		{
			N_QuestPopup quest = CreatePopup("manager/PopupQuest").GetComponent<N_QuestPopup>();
			
            // p_isFromNoti decides whether the popup opens on its reward tab.
            quest.isShowHaveRewardTab = p_isFromNoti;
            
			quest.Show();

            questPopObj = quest.gameObject;
		}
		catch(Exception e)
		{
			Debug.Log("CPopupManager::ShowQuest - " + e.ToString());	
		}
	}

    public void RemoveQuestCompleteNotice()
    {
        if(questCompleteNotice != null)
            Destroy(questCompleteNotice.gameObject);
    }
    
    public void showTournamentInfo(int p_tournaNum)
    {
        try
		{
            // A single info panel is reused: the first call creates it under cameraPopUnderAnchor
            // with z reset to 0, and later calls update the tournament number and reactivate it.
            if(tournamentInfoPop == null)
            {
                tournamentInfoPop = CreatePopup("manager/TournamentInfoPop").GetComponent<N_TournamentInfoPop>();
                tournamentInfoPop.nowTournaNum = p_tournaNum;
			    tournamentInfoPop.transform.parent = cameraPopUnderAnchor;
                tournamentInfoPop.transform.localPosition = new Vector3(tournamentInfoPop.transform.localPosition.x, tournamentInfoPop.transform.localPosition.y, 0);
            }
            else
            {
                tournamentInfoPop.nowTournaNum = p_tournaNum;
                tournamentInfoPop.gameObject.SetActive(true);
            }
		}
		catch(Exception e)
		{
			Debug.Log("CPopupManager::TournamentInfoPop - " + e.ToString());	
		}
    }
        
    public void ShowQuestCompleteNotice()
    {
		try
		{
            // At most one notice is kept under cameraPopUpperAnchor.
            if(questCompleteNotice == null)
            {
                questCompleteNotice = CreatePopup("manager/QuestCompleteNotice").GetComponent<QuestCompleteNotice>();
			    questCompleteNotice.transform.parent = cameraPopUpperAnchor;
            }
		}
		catch(Exception e)
		{
			Debug.Log("CPopupManager::ShowQuestCompleteNotice - " + e.ToString());	
		}

        // The top menu's new image 0 is shown on every call, even when the notice already existed
        // or creation failed.
        AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().ShowNewImage(0);
    }

    public GameObject FindQuestWindow()
    {
        return questPopObj;
    }

    /// <summary>
    /// Refreshes the open quest popup after a reward and returns true, or returns false when no
    /// quest popup is open.
    /// </summary>
    public bool UpdateQuestList()
    {
        if(questPopObj != null)
        {
            questPopObj.GetComponent<N_QuestPopup>().UpdateAfterReward(true);
            return true;
        }

        return false;
    }

    public N_UserNickNameChangePop showChangeNickNamePop()
    {
        N_UserNickNameChangePop nickPop = null;

        try
        {
			nickPop = CreatePopup("manager/NickNameChangePop").GetComponent<N_UserNickNameChangePop>();
			
			nickPop.Show();
		}
		catch(Exception e)
		{
			Debug.Log("CPopupManager::showChangeNickNamePop - " + e.ToString());	
		}
        
        return nickPop;
    }
    
    public void showTournamentListPop()
    {
        // Needs the static tournament list packet and no list popup already open.
        if(N_TournamentListPop.tournamentListPck == null)
            return;
            
        if(tournamentListPop != null)
            return;

		try
		{
			tournamentListPop = CreatePopup("lobby/TournamentListPop").GetComponent<N_TournamentListPop>();
			
			tournamentListPop.Show();
		}
		catch(Exception e)
		{
			Debug.Log("CPopupManager::showTournamentListPop - " + e.ToString());	
		}
    }
    
    public N_TournamentListPop getTournamentListpop()
    {
        return tournamentListPop;
    }

    public void showTournaResult(MPSC_SL_TOUR_RESULT p_resultPck)
    {
        try
		{
            N_TournamentResultPop resultPop = CreatePopup("ingame/TournamentResultPop").GetComponent<N_TournamentResultPop>();

            resultPop.resultPck = p_resultPck;
        
			resultPop.Show();
		}
		catch(Exception e)
		{
			Debug.Log("CPopupManager::showTournaResult - " + e.ToString());	
		}
    }

    public void showClientUpdateMsg()
    {
        try
		{
			// Uses its own UpdateMsgPop prefab rather than the shared message; OK (closingOption
			// 1) calls ClientInfo.Instance.MarketMove.
			CPopMessage updateInfoPop = CreatePopup("manager/UpdateMsgPop").GetComponent<CPopMessage>();
			
			updateInfoPop.SetUp(MESSAGE_MODE_TYPE.Ok, StringPack.STRING_CLIENT_UPDATE_MSG, 0);
			
			updateInfoPop.OnClose += delegate(CPopupBase obj)
			{
				CPopMessage msgPop = (CPopMessage)obj;

				if(msgPop.closingOption == 1)
				{
					ClientInfo.Instance.MarketMove();
				}

			};
			
			updateInfoPop.Show();
		}
		catch(Exception e)
		{
			Debug.Log("CPopupManager::showClientUpdateMsg - " + e.ToString());	
		}
    }
    
    public void showTournamentStartMsg(int p_tournaNum)
    {
        try
		{
			// Overwrites the field each call, so deleteTournaStartMsg removes only the latest
			// message.
			tournaStartMsg = CreatePopup("manager/TournamentStartMsgPop").GetComponent<N_TournamentStartMsg>();
			tournaStartMsg.transform.parent = cameraAnchor;
            tournaStartMsg.initView(p_tournaNum);
		}
		catch(Exception e)
		{
			Debug.Log("CPopupManager::showTournamentStartMsg - " + e.ToString());	
		}
    }
    
    public Transform attachRankPre(Transform p_target, Vector3 p_pos, int p_rank)
    {
        // Any existing child named rankSpr is removed first and the new badge gets that name, so
        // repeated calls replace rather than stack. Only ranks 1 to 100 get a badge, e.g. 0 or 101
        // just clear the old one and return null.
        Transform rankSpr = p_target.Find("rankSpr");

        if(rankSpr != null)
            Destroy(rankSpr.gameObject);
        
        try
        {
            if(p_rank > 0 && p_rank <= 100)
            {
                

			    Transform rankSpr_ = CreatePopup("manager/rankPreSpr").GetComponent<Transform>();
                rankSpr_.name = "rankSpr";
			    rankSpr_.parent = p_target;
                rankSpr_.localPosition = p_pos;
                // The sprite name comes from N_RankingAlram.getRankSprName for the rank.
                rankSpr_.GetComponent<tk2dSprite>().SetSprite(N_RankingAlram.getRankSprName(p_rank));
                
                rankSpr_.Find("rank").GetComponent<tk2dTextMesh>().text = p_rank.ToString();
                
                // Applies the target's layer to its children, the new badge included, so it
                // renders with the target.
                NGUITools.SetChildLayer(p_target, p_target.gameObject.layer);
                
			    return rankSpr_;
            }
        }
        catch(Exception e)
        {
            Debug.Log("CPopupManager::attachRankPre - " + e.ToString());	
        }

        return null;
    }

    public void deleteTournaStartMsg()
    {
        // Unity's bool conversion is false once the component is destroyed, so this does nothing
        // after the message is gone.
        if(tournaStartMsg)
            Destroy(tournaStartMsg.gameObject);
    }
	
	/// <summary>
	/// 로딩을 띄우는 공용 함수
	/// </summary>
	public void AddLoading()
	{
		Debug.Log("CAddLoading");

		// Reference counted: only the first request creates the overlay at z -610 under
		// cameraAnchor and turns tk2d UI cameras off, and each call adds one, e.g. two AddLoading
		// calls need two deletes before the overlay goes.
		if(loadingObj == null)
		{
			loadingObj = (Transform)Instantiate(loadingPre);
			loadingObj.parent = cameraAnchor;
			loadingObj.localPosition = new Vector3(0, 0, -610);
			
			CPopupBase.tk2dUICameras(false);
		}
		
		++_iLoadingCnt;
	}
	
	/// <summary>
	/// Delays one DeleteLoading by p_time seconds through a coroutine running on this object.
	/// </summary>
	public void deleteLoading(float p_time)
	{
		StartCoroutine(deleteLoadingInterval(p_time));
	}

	private IEnumerator deleteLoadingInterval(float p_time)
	{
		yield return new WaitForSeconds(p_time);

		DeleteLoading();
	}
	
	/// <summary>
	/// 클라 임의 조작으로 만들어진 로딩을 삭제하는 공용 함수
	/// </summary>
	public void DeleteLoading()
	{
		Debug.Log("CDeleteLoading");

        // Passes one release to PopupManager before counting down here, so both managers drop a
        // request.
        if (PopupManager.Instance != null)
            PopupManager.Instance.DeleteLoadingCross();

		--_iLoadingCnt;
		
		// Clamping at 0 keeps surplus deletes from driving the count negative.
		if(_iLoadingCnt <= 0)
		{
			_iLoadingCnt = 0;
			
			try
			{
				if(loadingObj != null)
					Destroy(loadingObj.gameObject);	
			}
			catch (Exception){}
			
			loadingObj = null;

            // UI cameras are turned back on only while popupStack is empty.
            if(Instance.popupStack.Count == 0)
			    CPopupBase.tk2dUICameras(true);
		}
	}
	
	/// <summary>
	/// 로딩을 초기화하는 공용 함수
	/// </summary>
	public void ClearLoading()
	{
		Debug.Log("CClearLoading" + Instance.popupStack.Count);

        if (PopupManager.Instance != null)
            PopupManager.Instance.ClearLoadingCross();
		
		// Drops all outstanding requests at once, unlike DeleteLoading, after telling PopupManager
		// to clear as well.
		_iLoadingCnt = 0;
			
		try
		{
			if(loadingObj != null)
				Destroy(loadingObj.gameObject);	
		}
		catch (Exception){}
		
		loadingObj = null;

        if (Instance.popupStack.Count == 0)
            CPopupBase.tk2dUICameras(true);
	}

    /// <summary>
    /// Same countdown as DeleteLoading without calling PopupManager, so it does not notify the
    /// other manager in turn.
    /// </summary>
    public void DeleteLoadingCross()
    {
        Debug.Log("CDeleteLoadingCross");

        --_iLoadingCnt;

        if (_iLoadingCnt <= 0)
        {
            _iLoadingCnt = 0;

            try
            {
                if (loadingObj != null)
                    Destroy(loadingObj.gameObject);
            }
            catch (Exception) { }

            loadingObj = null;

            if (Instance.popupStack.Count == 0)
                CPopupBase.tk2dUICameras(true);
        }
    }

    /// <summary>
    /// Same reset as ClearLoading without calling PopupManager.
    /// </summary>
    public void ClearLoadingCross()
    {
        Debug.Log("CClearLoadingCross");

        _iLoadingCnt = 0;

        try
        {
            if (loadingObj != null)
                Destroy(loadingObj.gameObject);
        }
        catch (Exception) { }

        loadingObj = null;

        if (Instance.popupStack.Count == 0)
            CPopupBase.tk2dUICameras(true);
    }

	
	public void showRankingAlram()
	{
		// Queues a /DailyRankInfo request; the parameter step adds the user number and login token
		// as URI parameters, and returns false without adding them when the number is 0 or the
		// token is empty.
		AndroidManager.Instance.mgasclient.Enq(MGASClient.MGASElement.Create()
			.SetController("/DailyRankInfo")
			.SetParam(new MGASClient.MGASSetParam((el)=>
			{
				if(GlobalData.g_iUSN == 0)
					return false;
				
				if(string.IsNullOrEmpty(GlobalData.g_strLoginToken))
					return false;

				el.AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken);

				return true;
			}))
			.SetCallback(rankInfoCallBack)
			);
	}
	
	void rankInfoCallBack(MGASClient.RESULT result, string text)
	{
		// Results are ignored outside the casino lobby; only result 0 is parsed and passed on.
		if(SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby)
            return;

        Debug.Log("rankInfoCallBack node:"+text);
        if(result == 0)
        {
            showRankingAlram(JSON.Parse(text));
        }
	}

    /// <summary>
    /// Shows the alarm only when a ranking above 0 matches the chkPop type: exp rankings count for
    /// types 2 and 4, chip rankings for 1 and 3. E.g. chkPop 2 with a tableExp ranking of 5 shows
    /// it, while chkPop 1 with only exp rankings falls through to the lobby's showNextOrderPop.
    /// </summary>
    public void showRankingAlram(JSONNode p_data)
    {
        N_RankingAlram popup = null;

        try
        {
            bool chkAlram = false;
            
            int showType = p_data["chkPop"].AsInt;
            
            if(p_data["tableExp"]["ranking"].AsInt > 0)
            {
                if(showType == 2 || showType == 4)          // 1 CHIP         2 EXP        3 CASHCHIP       4 CASHEXP ORDER
                    chkAlram = true;
            }
                
            if(p_data["slotExp"]["ranking"].AsInt > 0)
            {
                if(showType == 2 || showType == 4)
                    chkAlram = true;
            }
                            
            if(p_data["tableChip"]["ranking"].AsInt > 0)
            {
                if(showType == 1 || showType == 3)
                    chkAlram = true;
            }
                           
            if(p_data["slopChip"]["ranking"].AsInt > 0)
            {
                if(showType == 1 || showType == 3)
                    chkAlram = true;
            }

            if(chkAlram)
            {
                // The day of year is stored per user number when the alarm is shown.
                PlayerPrefs.SetInt("RankingAlramShowDay" + DataHelper.Instance().Find<UserNo>().userNo, DateTime.Now.DayOfYear);

			    popup = CreatePopup("lobby/RankingAlramPop").GetComponent<N_RankingAlram>();
                popup.rankInfoNode = p_data;
			    popup.Show();
            }
            else
            {
                FindObjectOfType<CasinoLobby>().showNextOrderPop();
            }
		}
		catch(Exception e)
		{
			Debug.Log("CPopupManager::showRankingAlram - " + e.ToString());	
		}
    }
    
    /// <summary>
    /// Closes an open event web view and reports whether there was one.
    /// </summary>
    public bool tryCloseWebView()
    {
        if(webViewObj != null)
        {
            webViewObj.clickClose();
            webViewObj = null;

            return true;
        }
        
        return false;
    }
    
    
    
    public void showEventWebView()
    {
        if(webViewObj != null)
            return;
            
        try
		{
            // Today's day of year is stored per user before the view is created; only one view
            // exists at a time.
            PlayerPrefs.SetInt("NotiEventShowDay" + DataHelper.Instance().Find<UserNo>().userNo, DateTime.Now.DayOfYear);
			webViewObj = CreatePopup("lobby/eventWebPop").GetComponent<EventWebPop>();
			webViewObj.Show();
		}
		catch(Exception e)
		{
			Debug.Log("CPopupManager::showWebView - " + e.ToString());	
		}
    }
    
    public void showEventWebViewWithLoginPop()
    {
        if(webViewObj != null)
            return;
            
        try
		{
            PlayerPrefs.SetInt("NotiEventShowDay" + DataHelper.Instance().Find<UserNo>().userNo, DateTime.Now.DayOfYear);
			webViewObj = CreatePopup("lobby/eventWebPop").GetComponent<EventWebPop>();
            // showType 1 selects the login-popup flow; on failure the lobby moves on to its next
            // popup.
            webViewObj.showType = 1;
			webViewObj.Show();
		}
		catch(Exception e)
		{
            FindObjectOfType<CasinoLobby>().showNextOrderPop();
			Debug.Log("CPopupManager::showWebView - " + e.ToString());	
		}
    }
    
    /// <summary>
    /// Returns the wheel popup, or null if creation failed before it was assigned.
    /// </summary>
    public N_Lobby_BigWheel showDailyBigWheel(int p_type, LMSC_LOGIN_POPUP_CHK_RES p_pck)
    {
        N_Lobby_BigWheel popup = null;
        
        try
		{
			popup = CreatePopup("lobby/DailyBigWheel").GetComponent<N_Lobby_BigWheel>();
            popup.loginPopPck = p_pck;
            popup.showType = p_type;
            popup.Show();
		}
		catch(Exception e)
		{
			Debug.Log("CPopupManager::showDailyBigWheel - " + e.ToString());	
		}
        
        return popup;
    }
	
}
