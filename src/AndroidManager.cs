/*
 * Bridges the Unity game to its Android activity and to the game server for device data, login
 * hand-off, push registration, alarms, ad rewards, crash reports and in-app purchase verification.
 * Awake caches the activity in CommonPlugin and builds the SQLite and crash-report helpers.
 * Initialize must run next, because every server request goes through the mgasclient queue it
 * creates. Public methods that take one string, such as didPaymentSuccess or didNotificationID,
 * are not called from this class and receive their data as text. A store purchase flows from
 * didPaymentSuccess through sendAndroidData to the server, and the reply comes back by SendMessage
 * into InappResult, which updates balance, quests and popups. Purchases are also kept as
 * PaymentLocal records under the "payment" PlayerPrefs key, so SendPaymentLocalData can replay
 * them and InappLocalResult can delete them once settled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using UnityEngine;
using SimpleJSON;
using JsonFx.Json;
using JsonFx;
using Facebook.Unity;
using System.Net;

/// <summary>
/// Most callers reach this component through Instance rather than a scene reference, so its fields
/// act as shared purchase, login and notification state for the whole game, written by native
/// callbacks, coroutines and server callbacks alike.
/// </summary>
public class AndroidManager : MonoBehaviour
{
	public string BundleURL = "https://assets.example/bundles/asset.unity3d";
	public int iVersion = 1;

	/// <summary>
	/// The Android activity taken from UnityPlayer.currentActivity; it is static, so every instance
	/// shares it. Nearly every wrapper checks it for null first, so where it stays null those calls
	/// do nothing and getters fall back to empty strings, false or cached values.
	/// </summary>
	protected static AndroidJavaObject CommonPlugin = null;

	/// <summary>
	/// Fallback that GetDeviceID returns when no plugin exists; it starts empty and nothing in this
	/// class assigns it, so the devId getter only exposes that initial value from here.
	/// </summary>
	private string _devId = string.Empty;
	public string devId {
		get { return _devId; }
	}

	public string AssetName;
	
	public bool bAssetDown = false;
	public bool bDeveloper = false;

	static AndroidManager _instance;

	/// <summary>
	/// Lazy singleton: it first looks for an existing AndroidManager in the loaded scenes and
	/// creates one on a new GameObject only if none is found. The bool test uses Unity's overloaded
	/// operator, so a destroyed component also counts as missing. Adding the component runs Awake
	/// at once, so the first access can trigger the plugin queries and the help-desk lookup.
	/// DontDestroyOnLoad on the component keeps its GameObject across scene loads; an instance
	/// found in a scene is not marked by this getter.
	/// </summary>
	public static AndroidManager Instance {
		get {
			if (!_instance) {
				_instance = FindObjectOfType (typeof(AndroidManager)) as AndroidManager;
				if (!_instance) {
					_instance = new GameObject ("AndroidManager").AddComponent<AndroidManager> ();
					DontDestroyOnLoad (_instance);
				}
			}
			return _instance;
		}
	}

	/// <summary>
	/// Reward description that the native side hands over as JSON and GetRewardKey parses; the type
	/// field is the only value narrowed to a byte.
	/// </summary>
	public class REWARD_INFO:object
	{
		public int rewardNo;
		public byte rewardType;
		public string rewardKey;
		public string rewardAuthKey;

		public REWARD_INFO ()
		{
		}

		public REWARD_INFO (int rewardNo, byte rewardType, string rewardKey, string rewardAuthKey)
		{
			this.rewardNo = rewardNo;
			this.rewardType = rewardType;
			this.rewardKey = rewardKey;
			this.rewardAuthKey = rewardAuthKey;
		}

		/// <summary>
		/// Reads the four keys in a fixed order and returns false at the first missing one, leaving
		/// the earlier fields already assigned, so a partly filled object must not be reused after
		/// false. Example: {"RewardNo":5,"RewardType":2,"RewardKey":"k","RewardAuthKey":"a"} fills
		/// all four and returns true; without "RewardKey", rewardNo is 5 and rewardType 2 but the
		/// call returns false. The logging goes through AndroidManager.Instance, so calling this
		/// when no manager exists creates one.
		/// </summary>
		public bool SetRewardInfo(JSONNode rewardInfo)
		{
			if (rewardInfo == null) {
				Debug.LogWarning ("REWARD_INFO::SetRewardInfo(JSONNode) - rewardInfo is null");
				return false;
			}
			if (rewardInfo ["RewardNo"] != null) {
				rewardNo = rewardInfo ["RewardNo"].AsInt;
				AndroidManager.Instance.NSLog ("rewardInfo [RewardNo].AsInt : " + rewardInfo ["RewardNo"].AsInt);
			} else {
				Debug.LogWarning ("REWARD_INFO::SetRewardInfo(JSONNode) - RewardNo was not found");
				return false;
			}
			if (rewardInfo ["RewardType"] != null) {
				// In C#'s default unchecked context the cast keeps only the low eight bits, so a
				// RewardType of 300 would be stored as 44.
				rewardType = (byte)rewardInfo ["RewardType"].AsInt;
				AndroidManager.Instance.NSLog ("rewardInfo [RewardType].AsInt : " + rewardInfo ["RewardType"].AsInt);
			} else {
				Debug.LogWarning ("REWARD_INFO::SetRewardInfo(JSONNode) - RewardType was not found");
				return false;
			}
			if (rewardInfo ["RewardKey"] != null) {
				rewardKey = rewardInfo ["RewardKey"].Value;
				AndroidManager.Instance.NSLog ("rewardInfo [RewardKey].AsInt : " + rewardInfo ["RewardKey"].AsInt);
			} else {
				Debug.LogWarning ("REWARD_INFO::SetRewardInfo(JSONNode) - RewardKey was not found");
				return false;
			}
			if (rewardInfo ["RewardAuthKey"] != null) {
				rewardAuthKey = rewardInfo ["RewardAuthKey"].Value;
				AndroidManager.Instance.NSLog ("rewardInfo [RewardAuthKey].AsInt : " + rewardInfo ["RewardAuthKey"].AsInt);
			} else {
				Debug.LogWarning ("REWARD_INFO::SetRewardInfo(JSONNode) - RewardAuthKey was not found");
				return false;
			}

			return true;
		}
	}

	/// <summary>
	/// One-shot reward slot: GetRewardKey returns it and sets it back to null, so each stored
	/// reward is handed out once before the plugin is asked again.
	/// </summary>
	public REWARD_INFO rewardInfo = null;

	public CSQLiteManager sqlitemanager;

	public MGASClient mgasclient;
	public SimpleWebClient simplewebclient;
	public CAssetBundleManager bundleManager;
	

	public CrashReport crashReport;

	public PingCheck pingcheck;

	public bool isBindFacebook;

	private Coroutine sendiosdata;

	/// <summary>
	/// Static flag that is true from the moment sendAndroidData starts handling a store purchase
	/// until the native side calls consumeFinished. While it is set, initAndroidiapp returns early,
	/// so billing is not set up again in the middle of a consume.
	/// </summary>
	public static bool isConsumming;

	/// <summary>
	/// Pre-order sequence and key copied into every purchase request and every local PaymentLocal
	/// record. This class only reads them, so they must be set before a purchase callback arrives,
	/// or the requests carry empty strings.
	/// </summary>
	public string _pre_order_seq = string.Empty;
	public string _pre_order_key = string.Empty;

	/// <summary>
	/// In-memory list of purchase records that grows with each handled purchase in this session.
	/// sendIOSData writes the whole list into the "payment" PlayerPrefs key, while
	/// ClearPaymentLocalData and SendPaymentLocalData work from that stored copy instead.
	/// </summary>
	private PaymentLocalData paymentLocalData = new PaymentLocalData();

	/// <summary>
	/// Cached result of getMGasHostAdd; empty until the first lookup returns addresses.
	/// </summary>
	private string mgasHostAdd = string.Empty;

	/// <summary>
	/// Each helper is checked before disposal because they come into being at different times:
	/// sqlitemanager and crashReport in Awake, mgasclient and bundleManager only in Initialize, and
	/// pingcheck is assigned from outside this class.
	/// </summary>
	void OnDestroy()
	{
		if (pingcheck != null) {
			pingcheck.closeAllWorkers ();
		}

		if (mgasclient != null) {
			mgasclient.Dispose ();
		}

		if (bundleManager != null) {
			bundleManager.Dispose ();
		}

		if (sqlitemanager != null) {
			sqlitemanager.Dispose ();
		}

		if (crashReport != null) {
			crashReport.Dispose ();
		}

	}


	/// <summary>
	/// Thin wrapper over Debug.Log used by the purchase and reward code.
	/// </summary>
	public void NSLog(string log)
	{
		Debug.Log(log);
	}

	/// <summary>
	/// Runs when the component is created, including through Instance. The activity is fetched
	/// first because GetDeviceID, GetCountryCode and GetBundleVersion below all call through
	/// CommonPlugin; GetBundleVersion also refreshes GlobalDefine.bundleVersion as a side effect.
	/// SQLite and the crash reporter are built here rather than in Initialize, so offer lookups and
	/// crash reports exist before the web clients do.
	/// </summary>
	void Awake()
	{
		AndroidJavaClass jcUP = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidManager.CommonPlugin = jcUP.GetStatic<AndroidJavaObject>("currentActivity");
		Debug.Log (string.Format ("플러그인:{0}", CommonPlugin));

		Debug.Log ("UUID : " + GetDeviceID ());

		string szCountry = GetCountryCode();
		Debug.Log ("국가코드 : " + szCountry);

		Debug.Log ("번들버전 : " + GetBundleVersion ());
		// The country reply is JSON text, not a bare code. US and GB select EN, CN and TW select
		// CN, HK selects HK and JP selects JP; any other code, a missing "country" field or an
		// empty reply leaves ClientInfo's current language as it was. Example: {"country":"TW"}
		// sets _nLangType to LANG_LIST.CN.
		if (!string.IsNullOrEmpty (szCountry)) 
		{
			JSONNode node = JSONNode.Parse (szCountry);
			if (node != null) 
			{
				string szCode = string.Empty;
				JSONNode nodeCountry = node["country"];
				if(nodeCountry != null)
				{
					szCode = nodeCountry.Value;
					switch(szCode)
					{
					case "US":
					case "GB":
						ClientInfo.Instance._nLangType=(int) ClientInfo.LANG_LIST.EN;
						break;
					case "CN":
					case "TW":
						ClientInfo.Instance._nLangType=(int) ClientInfo.LANG_LIST.CN;
						break;
					case "HK":
						ClientInfo.Instance._nLangType=(int) ClientInfo.LANG_LIST.HK;
						break;
					case "JP":
						ClientInfo.Instance._nLangType=(int) ClientInfo.LANG_LIST.JP;
						break;
					}
				}
			}

		}

		
		sqlitemanager = new CSQLiteManager();
		sqlitemanager.Initialize ();

		crashReport = new CrashReport ();

		// A scene object named BtnHelpDesk with a HelpDesk component must exist at the moment this
		// manager wakes, since the result of Find is used without a check.
		HelpDesk helpdesk =  GameObject.Find("BtnHelpDesk").GetComponent<HelpDesk>();
		helpdesk.SetHelpDeskImg ();
	}

	void Start()
	{
	}

	IEnumerator VersionCheck()
	{
		yield return null;
	}

	public void ApplicationPause(bool paused)
	{
		if (CommonPlugin != null)
		{
			CommonPlugin.Call("ApplicationPause", paused);
		}
	}

	/// <summary>
	/// Prefers the plugin's answer; the Java method name in the string must match the plugin's
	/// spelling exactly. Without the plugin it falls back to Unity's reachability, where any state
	/// other than NotReachable counts as online.
	/// </summary>
	public bool InternetReachability()
	{
		if (CommonPlugin != null) 
		{
			return CommonPlugin.Call<bool>("InternetReachablity");
		} 
		else 
		{
			return !(Application.internetReachability == NetworkReachability.NotReachable);
		}
	}

	public void VersionCheck(string p_check)
	{
		if (CommonPlugin != null) 
		{
			CommonPlugin.Call("VersionCheck", p_check);
		}
	}

	/// <summary>
	/// Replaces lastOffer with a blank offer of type STORE before handing the update URL to the
	/// activity, so code that reads lastOffer afterwards, such as InAppBuy saving it or the failure
	/// handlers checking its type, sees a STORE offer until another offer is assigned.
	/// </summary>
	public void VersionUpdate(string p_url)
	{
		lastOffer = new OFFER_LIST_EXT ();
		lastOffer.offerType = OFFER_LIST_EXT.OFFER_TYPE.STORE;
		if (CommonPlugin != null) {
			CommonPlugin.Call ("VersionUpdate", p_url);
		}
	}

	public void showEvviniaStore()
	{
		Debug.Log ("!! showEvviniaStore ");
		if (CommonPlugin != null) {
			CommonPlugin.Call ("showEvviniaStore",GlobalData.g_iUSN.ToString());
		}
	}

	/// <summary>
	/// Must run after Awake, because it starts crashReport, and before any method that calls
	/// mgasclient.Enq, since the client exists only from here on. Any saved "rewardKey" preference
	/// is deleted on each start-up. The numbered log lines only trace progress.
	/// </summary>
	public void Initialize()
	{ 
		Debug.Log ("WebInitialize - 1");
		mgasclient = new MGASClient (GlobalDefine._szApiUrl + @"/api/FullHouseCasino", "fullhousecasino");
		Debug.Log ("WebInitialize - 2");
		mgasclient.Resume ();
		Debug.Log ("WebInitialize - 3");
		simplewebclient = new SimpleWebClient ();
		Debug.Log ("WebInitialize - 4");
		bundleManager = new CAssetBundleManager ();
		Debug.Log ("WebInitialize - 5");

		if (PlayerPrefs.HasKey ("rewardKey")) {
			PlayerPrefs.DeleteKey ("rewardKey");
		}
		Debug.Log ("WebInitialize - 6");
		crashReport.StartReport ();

	}

	/// <summary>
	/// Native initialisation runs only when the plugin exists and the isEvviniaLoginOn flag is set;
	/// the developer flag is passed through unchanged.
	/// </summary>
	public void initEvvinia()
	{
		Debug.Log (string.Format ("플러그인:{0}, 디버그모드:{1}", CommonPlugin, GlobalDefine._isDevoper));
		if (CommonPlugin != null && N_GData.instance.isEvviniaLoginOn) 
		{
			CommonPlugin.Call("initEvvinia", GlobalDefine._isDevoper);
		}
	}

	/// <summary>
	/// Starts from _devId and replaces it with the plugin's UUID when the activity is available.
	/// Every call crosses into Java and logs the result, and several request builders call it again
	/// each time they run.
	/// </summary>
	public string GetDeviceID()
	{
		string deviceID = string.Empty;

		deviceID = _devId;

		if (CommonPlugin != null) 
		{
			deviceID = CommonPlugin.Call<string>("GetDeviceUUID");
		}

		Debug.Log ("디바이스 UUID : " + deviceID);

		return deviceID;
	}

	/// <summary>
	/// Serial-based identifier from the plugin; unlike GetDeviceID it has no fallback and returns
	/// an empty string without the plugin.
	/// </summary>
	public string GetDeviceID2()
	{
		string deviceID = string.Empty;
		if (CommonPlugin != null) 
		{
			deviceID = CommonPlugin.Call<string>("GetDeviceUUIDbySerial");
		}

		Debug.Log ("디바이스 DID : " + deviceID);
		
		return deviceID;
	}

	public string GetRandomString()
	{
		return System.Guid.NewGuid().ToString();
	}

	/// <summary>
	/// Three-state cache: -1 means not yet asked, 0 denied and 1 granted. Only the first
	/// HasReadPhoneStatePermission call and OnResponseReadPhoneStatePermission write it.
	/// </summary>
	private int hasReadPhoneStatePermission = -1;

	/// <summary>
	/// The first call asks the plugin and caches the answer; later calls answer from the cache
	/// without crossing into Java. With no plugin the first call caches 0, and that stays until a
	/// permission response arrives.
	/// </summary>
	public bool HasReadPhoneStatePermission()
	{
		if (hasReadPhoneStatePermission >= 0) {
			return (hasReadPhoneStatePermission == 1);
		}
		bool ret = false;
		if (CommonPlugin != null) {
			ret = CommonPlugin.Call<bool>("HasReadPhoneStatePermission");
		}
		hasReadPhoneStatePermission = (ret == true) ? 1 : 0;
		return (hasReadPhoneStatePermission == 1);
	}

	public delegate void delegateOnResponseReadPhoneStatePermission(bool hasPermission);
	private delegateOnResponseReadPhoneStatePermission onResponseReadPhoneStatePermission = null;

	/// <summary>
	/// Only one callback is held: a second request before the response replaces the first callback,
	/// which then never fires. The request is sent only when the plugin exists, so without it the
	/// stored callback is never called.
	/// </summary>
	public void RequestReadPhoneStatePermission(delegateOnResponseReadPhoneStatePermission onResponseReadPhoneStatePermission) {
		this.onResponseReadPhoneStatePermission = onResponseReadPhoneStatePermission;
		if (CommonPlugin != null) {
			CommonPlugin.Call ("RequestReadPhoneStatePermission");
		}
	}

	/// <summary>
	/// Only the exact string "YES" counts as granted; null, empty or any other text is a denial.
	/// The cache is updated before the callback runs, so the callback can call
	/// HasReadPhoneStatePermission and get the new value, and the callback is cleared afterwards so
	/// it fires once.
	/// </summary>
	private void OnResponseReadPhoneStatePermission(string hasPermission) {
		bool ret = false;
		if (!string.IsNullOrEmpty (hasPermission)) {
			if ("YES".CompareTo (hasPermission) == 0) {
				ret = true;
			}
		}
		hasReadPhoneStatePermission = (ret == true) ? 1 : 0;
		if (onResponseReadPhoneStatePermission != null) {
			onResponseReadPhoneStatePermission (ret);
		}
		onResponseReadPhoneStatePermission = null;
	}

	/// <summary>
	/// Returns the plugin's raw reply, which Awake parses as JSON with a "country" field; empty
	/// when the plugin is missing.
	/// </summary>
	public string GetCountryCode()
	{
		string countryCode = string.Empty;

		if (CommonPlugin != null) 
		{
			countryCode = CommonPlugin.Call<string>("GetDeviceCountry");
		}

		return countryCode;
	}

	/// <summary>
	/// Writes the plugin's value into GlobalDefine.bundleVersion on every call, so other readers of
	/// that global see it too; without the plugin the previous global value is returned unchanged.
	/// </summary>
	public string GetBundleVersion()
	{
		if (CommonPlugin != null) 
		{
			GlobalDefine.bundleVersion = CommonPlugin.Call<string>("GetBundleVersion");
		}

		return GlobalDefine.bundleVersion;
	}

	public string GetOSVersion()
	{
		return CommonPlugin != null ? CommonPlugin.Call<string>("GetOSVersion") : string.Empty;
	}

	public string GetDeviceModelName()
	{
		return CommonPlugin != null ? CommonPlugin.Call<string>("GetDeviceModelName") : string.Empty;
	}

	/// <summary>
	/// strFBShareKey, when set from outside, wins once: it is returned and cleared, so the next
	/// call falls through to the plugin.
	/// </summary>
	public string GetFacebookShareRewardKey()
	{
		if(!string.IsNullOrEmpty(strFBShareKey))
		{
			string tRet = strFBShareKey;
			strFBShareKey = string.Empty;
			return tRet;
		}
		return CommonPlugin != null ? CommonPlugin.Call<string>("getFacebookShareRewardKey") : string.Empty;

	}

	public string strFBShareKey = string.Empty;

	/// <summary>
	/// Returns a cached reward first, then asks the plugin for JSON and parses it into a new
	/// REWARD_INFO. Null comes back when there is no plugin, the reply is empty, parsing gives no
	/// node, or any of the four reward keys is missing.
	/// </summary>
	public REWARD_INFO GetRewardKey()
	{
		REWARD_INFO ret = null;

		if( rewardInfo != null )
		{
			ret = rewardInfo;
			rewardInfo = null;
			return ret;
		}

		string rewardInfoString = null;
		rewardInfoString = CommonPlugin != null ? CommonPlugin.Call<string>("getRewardInfo") : null;
		if (string.IsNullOrEmpty(rewardInfoString)) {
			Debug.Log ("rewardInfoString is null");
			return null;
		}
		NSLog ("&&&&&&&&&  GetRewardKey   :    " + rewardInfoString);
		JSONNode rewardInfoNode = null;
		rewardInfoNode = JSON.Parse (rewardInfoString);
		if (rewardInfoNode == null) {
			NSLog ("rewardInfoNode was not set : " + rewardInfoString);
			return null;
		}
		NSLog ("&&&&&&&&&  GetRewardKey  rewardInfoNode :    " + rewardInfoNode);
		ret = new REWARD_INFO ();
		if( ret.SetRewardInfo( rewardInfoNode ) == true ) {
			NSLog ("&&&&&&&&&  GetRewardKey  rewardInfo :    " + ret);
			return ret;
		}
		return null;
	} 

	public void showStore()
	{
		PopupManager.Instance.ShowFHStore ();
	}

	/// <summary>
	/// Nothing happens without the plugin. With the flag off, native login is skipped and
	/// evviniaLoginComplete runs with an empty id, so the client-info request is still sent once
	/// the login token arrives.
	/// </summary>
	public void evviniaLogin()
	{
		if (CommonPlugin != null) 
		{
			if(N_GData.instance.isEvviniaLoginOn)
			{
				CommonPlugin.Call ("loginEvvinia");
			}
			else
			{
				evviniaLoginComplete(string.Empty);
			}
		}
	}

	/// <summary>
	/// Clears isBindFacebook before choosing the path, so a guest login is never left marked as
	/// bound; the rest mirrors evviniaLogin.
	/// </summary>
	public void evviniaGuestLogin()
	{
		Debug.Log ("evviniaGuestLogin    ");
		Instance.isBindFacebook = false;
		if (CommonPlugin != null) 
		{
			if(N_GData.instance.isEvviniaLoginOn)
			{
				CommonPlugin.Call ("loginEvviniaGuest");
			}
			else
			{
				evviniaLoginComplete(string.Empty);
			}
		}
	}

	/// <summary>
	/// With the flag off this behaves like a completed login with an empty id; with it on, the
	/// Facebook data is passed straight to the activity.
	/// </summary>
	public void sendFBDataToEvvinia(string p_fbData)
	{
		if(N_GData.instance.isEvviniaLoginOn)
		{
			Debug.Log ("sendFBDataToEvvinia 2    ");
			CommonPlugin.Call ("sendFBDataToEvvinia", p_fbData);
		}
		else
		{
			evviniaLoginComplete(string.Empty);
		}
	}

	/// <summary>
	/// Push alerts default to on: when the key is absent the method stores 1 so later reads agree,
	/// and any stored value above zero means on.
	/// </summary>
	public bool isAlram()
	{
		bool alram = true;

		if(PlayerPrefs.HasKey("isPushAlarm"))
		{
			alram = PlayerPrefs.GetInt("isPushAlarm") > 0;   
		}
		else
		{
			PlayerPrefs.SetInt("isPushAlarm",1);
		}

		return alram;
	}

	/// <summary>
	/// The preference is saved even without the plugin, so isAlram reflects the choice on every
	/// platform.
	/// </summary>
	public void setNotiActive(bool p_notiActive)
	{
		PlayerPrefs.SetInt("isPushAlarm", p_notiActive ? 1 : 0);
		if (CommonPlugin != null) CommonPlugin.Call ("setPushAlram", p_notiActive);
	}

	public void evviniaLogout()
	{
	}

	IEnumerator sendEvviniaLoginInterval(string p_fbData)
	{
		yield return new WaitForSeconds(10f);
		CommonPlugin.Call ("sendFBDataToEvvinia", p_fbData);

	}

	/// <summary>
	/// Stores the external id globally, then waits for login before reporting it to the server
	/// through sendUserInfoWaitToken.
	/// </summary>
	public void evviniaLoginComplete(string p_data)
	{
		GlobalData.g_MemorikiID = p_data;
		
		Debug.Log ("evviniaLoginComplete : " + p_data);

		StartCoroutine(sendUserInfoWaitToken(p_data));

	}

	/// <summary>
	/// Polls once per frame, with no time limit, until a login token exists and ClientInfo reports
	/// an MGAS service key, then sends the client info once and stops. The loop ends only on
	/// success or when the component's coroutines stop. Both evviniaLoginComplete and
	/// sendFBDataToEvviniaComplete start one, so each completion produces its own send.
	/// </summary>
	IEnumerator sendUserInfoWaitToken(string p_data)
	{
		while (true) 
		{
			yield return 0;
			if(!string.IsNullOrEmpty(GlobalData.g_strLoginToken) && ClientInfo.Instance.isMgasServiceKeyExist)
			{
				sendUserInfoSet(p_data);
				break;
			}
		}
		
	}

	/// <summary>
	/// The parameter callback reads the globals when MGASClient invokes it, not when Enq is called,
	/// and returns false when the user number or login token is missing. The body carries the
	/// external id, service type, bundle version, OS name, push registration id and device UUID;
	/// GetBundleVersion and GetDeviceID each make a plugin call while it is built.
	/// </summary>
	public void sendUserInfoSet(string p_data)
	{

		AndroidManager.Instance.mgasclient.Enq (MGASClient.MGASElement.Create ()
			.SetController ("/ClientInfo")
			.SetParam (new MGASClient.MGASSetParam ((MGASClient.MGASElement el) => {
				if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty (GlobalData.g_strLoginToken)) {
					return false;
				}
				el.AddBodyParam ("usn", GlobalData.g_iUSN)
					.AddBodyParam ("login_token", GlobalData.g_strLoginToken)
					.AddBodyParam ("evvinia_id", p_data)
					.AddBodyParam ("svc_type", GlobalDefine._svcType)
					.AddBodyParam ("client_version", GetBundleVersion ())
					.AddBodyParam ("client_type", ClientInfo.Instance.GetOSUpperName())
					.AddBodyParam ("phone_reg_id", szAndroidNotiID)
					.AddBodyParam ("phone_uuid", GetDeviceID ());
				return true;
			}))
			.SetCallback (ApiClientInfoCallback)
		);
	}

	/// <summary>
	/// The result is only logged; a failed client-info request is not retried here.
	/// </summary>
	private void ApiClientInfoCallback(MGASClient.RESULT result, string text)
	{
		Debug.Log ("############# userInfoSetResult " + text);
	}

	public void sendFBDataToEvviniaComplete(string p_data)
	{
		GlobalData.g_MemorikiID = p_data;

		Debug.Log ("sendFBDataToEvviniaComplete : " + p_data);


		StartCoroutine(sendUserInfoWaitToken(p_data));

	}


	/// <summary>
	/// Push registration id reported through didNotificationID; it is sent both in the client-info
	/// request and in the UserPhoneInfo request.
	/// </summary>
	public string szAndroidNotiID = string.Empty;
	/// <summary>
	/// A null id is stored as an empty string, so later formatting and request bodies never see
	/// null. The id is sent immediately, which only reaches the server when the user number is
	/// already known; otherwise it still goes out later inside sendUserInfoSet.
	/// </summary>
	public void didNotificationID(string p_message)
	{
		if(p_message == null)
		{
			p_message = string.Empty;
		}

		szAndroidNotiID = p_message;

		Debug.Log (string.Format("didNotificationID 결과 => {0}",szAndroidNotiID));

		Instance.SendNotificationID_ANDROID ();
	}
	/// <summary>
	/// Skips the request entirely when no user number is set. The parameter callback checks again
	/// when the request is built, because login state can change while the request waits in the
	/// queue.
	/// </summary>
	public void SendNotificationID_ANDROID()
	{
		string szOS = "ANDROID";

		Debug.Log (string.Format("알림서비스 정보 => {0}, {1}, {2}", szOS, szAndroidNotiID, GlobalData.g_iUSN));
		if (GlobalData.g_iUSN > 0) 
		{
			AndroidManager.Instance.mgasclient.Enq (MGASClient.MGASElement.Create ()
				.SetController ("/UserPhoneInfo")
				.SetParam (new MGASClient.MGASSetParam ((MGASClient.MGASElement el) => {
					if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty (GlobalData.g_strLoginToken)) {
						return false;
					}
					el.AddBodyParam ("usn", GlobalData.g_iUSN)
						.AddBodyParam ("login_token", GlobalData.g_strLoginToken)
						.AddBodyParam ("phone_type", szOS)
						.AddBodyParam ("registration_id", szAndroidNotiID);
					return true;
				}))
				.SetCallback (ApiUserPhoneInfoCallback)
			);
		}
			
	}

	private void ApiUserPhoneInfoCallback(MGASClient.RESULT result, string text)
	{
		Debug.Log ("RES_API_GCM_ADD_ID => " + text);
	}

	public void GetGcmState()
	{
		if (CommonPlugin != null) 
		{
			CommonPlugin.Call ("GetGcmState");
		}
	}

	public void InitPaymentIos()
	{
	}

	/// <summary>
	/// Offer currently being bought. InAppBuy and sendTestForceData save it under "lo" plus the
	/// user number as five ^-separated values: item_info, item_name, item_price, item_ratio and the
	/// numeric offer type. Example: item_info "1000", name "Chips", price 0.99, ratio 10 and type 2
	/// are stored as "1000^Chips^0.99^10^2", which InappTestForceResult splits back.
	/// </summary>
	public OFFER_LIST_EXT lastOffer = null;
	/// <summary>
	/// True from the start of a purchase until a server reply, time-out or failure clears it.
	/// initAndroidiapp refuses to run while it is set, and didPaymentFailed shows the failure
	/// message only when it is set.
	/// </summary>
	public bool waitingForInAppPurchase = false;
	/// <summary>
	/// Waiting popup shown during verification. didPaymentSuccess proceeds only when this is null,
	/// so a success arriving while the popup is open is ignored; CloseWaitingForInAppPurchasePop
	/// resets it.
	/// </summary>
	private CPopMessage waitingForInAppPurchasePop = null;

	///////////////////////
	// for luckychip box //
	///////////////////////
	private bool isLuckyChipPurchsing = false;

	/// <summary>
	/// Outside the casino lobby a purchase takes two calls. The first, with buyItem empty, stores
	/// the item in buyItem, sends the store-open packet and returns; a later call finds buyItem
	/// set, starts the native purchase and then clears buyItem. In the lobby the native purchase
	/// starts at once. Example: in a game scene InAppBuy("12") sends the packet, and a second
	/// InAppBuy("12") calls onInAppBuyIn. waitingForInAppPurchase is set on every call, and the
	/// native call needs both the plugin and a non-empty public key.
	/// </summary>
	public void InAppBuy(string p_szItem)
	{
		waitingForInAppPurchase = true;

		if (lastOffer != null) {
			// Saved before the purchase starts so InappTestForceResult can rebuild lastOffer from
			// PlayerPrefs after the reply, even across a restart.
			PlayerPrefs.SetString ("lo" + GlobalData.g_iUSN, string.Format ("{0}^{1}^{2}^{3}^{4}", lastOffer.item_info, lastOffer.item_name, lastOffer.item_price, lastOffer.item_ratio, (int) lastOffer.offerType));
		}

			if(SceneManager.Instance._eSceneState!=SceneManager.eScene.CasinoLobby && string.IsNullOrEmpty(buyItem))
			{
			sendInAppReqPack(p_szItem);
				return;
			}
			else
			{
			bool ret = false;
			if (CommonPlugin != null && !string.IsNullOrEmpty(N_GData.instance.payment_public_key)) {
				CommonPlugin.Call ("onInAppBuyIn", p_szItem, N_GData.instance.payment_public_key);
				ret = true;
			}
				Debug.Log("_____ callPurchase = " + ret);
			}
		buyItem = string.Empty;
	}
		
	/// <summary>
	/// Set from outside when a lucky chip box purchase begins; the failure handlers and the close
	/// handler of the lucky chip success popup set it back to false.
	/// </summary>
	public void setIsLuckyChipPurchsing(bool p_value){
		isLuckyChipPurchsing = p_value;
	}

	public bool isWaitingLuckyWaitingPop(){
		return isLuckyChipPurchsing;
	}

	public string peekIOSPayment()
	{
		return string.Empty;
	}

	public string buyItem = string.Empty;
	
	/// <summary>
	/// Remembers the item so the next InAppBuy call goes straight to the native purchase, then
	/// sends the store-open request to the game server with fixed packet words.
	/// </summary>
	public void sendInAppReqPack(string p_szItem)
	{
		buyItem = p_szItem;
		NetworkManager.SendPacketToGame(new MPCS_STORE_OPEN_REQ(){HWord=2, LWord=40});
	}

	/// <summary>
	/// Returns without doing anything while a consume or a purchase is in progress, so billing is
	/// not restarted mid-flow. The product id list and public key come from N_GData; an empty key
	/// also skips setup.
	/// </summary>
	public void initAndroidiapp()
	{
		if (isConsumming)
		{
			return;
		}

		if(waitingForInAppPurchase == true) 
		{
			return;
		}

		Debug.Log ("initAndroidiapp ");
		if (CommonPlugin != null) {
			if (!string.IsNullOrEmpty (N_GData.instance.payment_public_key)) {
				CommonPlugin.Call ("initPurchase", N_GData.instance.androidProductIds, N_GData.instance.payment_public_key);
			}
		}
	}

	/// <summary>
	/// False without the plugin; otherwise whatever the activity reports.
	/// </summary>
	public bool isCanGooglePay()
	{
		bool ret = false;
		if (CommonPlugin != null) {
			ret = CommonPlugin.Call<bool>("isCanGooglePay");
		}
		return ret;
	}


	/// <summary>
	/// Set by checkAndTryPurchase and cleared by the next success or failure callback.
	/// didPaymentFailed cleans up the UI only when it is set, so failures not preceded by a query
	/// are logged and otherwise ignored.
	/// </summary>
	private bool checkandtrypurchase =false;
	/// <summary>
	/// The query is answered asynchronously through didPaymentSuccess or didPaymentFailed, while
	/// purchaseNothing runs straight afterwards without waiting for that answer, and also runs when
	/// the plugin is missing.
	/// </summary>
	public void checkAndTryPurchase()
	{
		if (CommonPlugin != null) {
			checkandtrypurchase = true;
			CommonPlugin.Call ("queryPurchase");
		}
		purchaseNothing ();
	}

	/// <summary>
	/// The message is the purchase JSON that sendAndroidData parses. The coroutine is started by
	/// its name, so Unity can also stop it by name.
	/// </summary>
	public void didPaymentSuccess(string message)
	{
		Debug.Log ("AndroidManager::didPaymentSuccess(string) 0: " + message);
		checkandtrypurchase = false;
		if (this.waitingForInAppPurchasePop == null) {
			this.waitingForInAppPurchase = true;
			
				waitingForInAppPurchasePop = CPopupManager.Instance.ShowMessageNONE (StringPack.STRING_WAITING_FOR_INAPP_PURCHASE);
				LoadingIndicator.Create (waitingForInAppPurchasePop.transform, true, new Vector3 (25f, -80f, -2f));
				StartCoroutine ("sendAndroidData", message);

		}
	}

	/// <summary>
	/// Clears the pending-query flag in every case, but tears down popups and shows the failure
	/// message only when a query was pending. PaymentClear is skipped for lucky chip box offers and
	/// when no offer is recorded.
	/// </summary>
	public void didPaymentFailed(string message)
	{
		Debug.Log ("payment failed 0 : " + message);

		if (checkandtrypurchase) {

			if (lastOffer != null && lastOffer.offerType != OFFER_LIST_EXT.OFFER_TYPE.LUCKY_CHIP_BOX) {
					PopupManager.Instance.PaymentClear ();
				}

				if (PopupManager.Instance)
					PopupManager.Instance.DeleteLoading ();
			

			CloseWaitingForInAppPurchasePop ();

				Debug.Log ("payment failed 0");
				if(waitingForInAppPurchase == true)
				{
				isLuckyChipPurchsing = false;

				CPopupManager.Instance.ShowMessageOk (StringPack.STRING_PAYMENT_FAILED);
				}
				waitingForInAppPurchase = false;
		}
		checkandtrypurchase = false;
	}

	/// <summary>
	/// Calling it again after the popup is closed does nothing, since the field is nulled; the
	/// payment handlers rely on this when they call it twice on one path.
	/// </summary>
	public void CloseWaitingForInAppPurchasePop() {
		if (this.waitingForInAppPurchasePop != null) 
		{
			this.waitingForInAppPurchasePop.Close ();
			this.waitingForInAppPurchasePop = null;
		}
	}

	/// <summary>
	/// Acts only in the casino lobby, where it asks the lobby manager to run its popup check again.
	/// </summary>
	public void purchaseNothing()
	{
		Debug.LogWarning ("AndroidManager::purchaseNothing() !!!");

		if (SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby)
		{
			GameObject.Find ("tkLobbyManager").GetComponent<N_LobbyManager> ().sendLobbyPopCheckReq ();
		}
	}

	/// <summary>
	/// Sends a purchase straight to the Payment/PaymentForce endpoint instead of a store receipt.
	/// The item name must be numeric and appear as text in androidProductIds; otherwise seq stays 0
	/// and the coroutine ends after logging. Example: "15" with "15" in the list gives seq 15. Like
	/// a real purchase it saves lastOffer, shows the waiting popup and sets purchasedProductId; on
	/// success the reply goes to InappTestForceResult through SendMessage.
	/// </summary>
	IEnumerator sendTestForceData(string p_szItemName)
	{
		if (lastOffer.offerType != OFFER_LIST_EXT.OFFER_TYPE.LUCKY_CHIP_BOX) {
			PopupManager.Instance.PaymentClear ();
		}

		int seq = 0;
		int nItemNo = System.Convert.ToInt32(p_szItemName);
		foreach(string pid in N_GData.instance.androidProductIds)
		{
			if(pid.Equals(System.Convert.ToString(nItemNo)))
			{
				seq = nItemNo;
				break;
			}
		}

		if(seq <= 0)
		{
			Debug.Log ("cannot found product : " + p_szItemName);
			yield break;
			
		}
		if (lastOffer != null) {
			PlayerPrefs.SetString ("lo" + GlobalData.g_iUSN, string.Format ("{0}^{1}^{2}^{3}^{4}", lastOffer.item_info, lastOffer.item_name, lastOffer.item_price, lastOffer.item_ratio, (int)lastOffer.offerType));
		}
		// Calls the scene manager's pause handler with true and then with false in the same frame.
		SceneManager.Instance.callOnApplicationPause (true);
		SceneManager.Instance.callOnApplicationPause (false);

		this.waitingForInAppPurchase = true;
		waitingForInAppPurchasePop = CPopupManager.Instance.ShowMessageNONE (StringPack.STRING_WAITING_FOR_INAPP_PURCHASE);
		LoadingIndicator.Create (waitingForInAppPurchasePop.transform, true, new Vector3 (25f, -80f, -2f));

		
		// Must be set before the reply arrives, because the result handlers and
		// onEndGoldenBallPurchase read it.
		purchasedProductId = seq;
		mgasclient.Enq (MGASClient.MGASElement.Create ()
			          .SetController ("Payment/PaymentForce")
					  .SetParam (new MGASClient.MGASSetParam ((MGASClient.MGASElement el) => {
							if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty (GlobalData.g_strLoginToken)) {
								return false;
							}
							el.AddBodyParam ("usn", GlobalData.g_iUSN).AddBodyParam ("login_token", GlobalData.g_strLoginToken).AddBodyParam ("item_no", nItemNo);
							return true;
						}))
					.SetCallback ((MGASClient.RESULT result, string aText) => {
				if (PopupManager.Instance)
					PopupManager.Instance.DeleteLoading ();
				CloseWaitingForInAppPurchasePop();
				this.waitingForInAppPurchase = false;
						// Item 21 turns off the limited-offer timer and items 83 to 85 turn off
						// the starter-store timer; every success handler that sends purchases
						// repeats these two checks.
						if (result == MGASClient.RESULT.SUCCESS) {
						Debug.Log ("결과 정상(sendTestForceData) : " + aText);
						if(nItemNo == 21)
						{
							LimmitedOfferPop.setTimeOfferTimeOff();
						}
						if( (nItemNo >= 83) && (nItemNo <= 85) )
						{
							N_StarterStore.setTimeOfferTimeOff();
						}
	
						if (this.gameObject) {
								this.gameObject.SendMessage ("InappTestForceResult", aText);
							}
					} else {
						Debug.Log (" sendTestForceData " + aText);
						if (PopupManager.Instance)
							PopupManager.Instance.DeleteLoading ();
						isLuckyChipPurchsing = false;
						CPopupManager.Instance.ShowMessageOk (StringPack.STRING_PAYMENT_FAILED);
					}

				}));
		yield return null;
	}

	/// <summary>
	/// Verifies one store purchase with the server. The message must be JSON with a "Purchase"
	/// object (orderId, packageName, productId, purchaseTime, purchaseState, purchaseToken) and a
	/// "Signature"; productId and purchaseTime must be numeric text, or Convert throws and the
	/// coroutine ends. The purchase is recorded locally, packed into a "||"-joined request with a
	/// checksum, Base64-encoded and queued. The callback then chooses between time-out UI,
	/// InappResult plus consume, or error UI, and always closes the waiting popup at the end.
	/// </summary>
	IEnumerator sendAndroidData(string p_data)
	{
		Debug.Log ("sendAndroidData payment ################ " + p_data);

		JSONNode node = JSONNode.Parse (p_data);
		if (node != null) {

			if (lastOffer != null && lastOffer.offerType != OFFER_LIST_EXT.OFFER_TYPE.LUCKY_CHIP_BOX) {
				PopupManager.Instance.PaymentClear ();
			}

			// Set before the login wait, so initAndroidiapp cannot restart billing while this
			// purchase is still unconsumed.
			isConsumming = true;

			InappPurchase _purchase = new InappPurchase ();
			_purchase.orderId = node ["Purchase"] ["orderId"].Value;
			_purchase.packageName = node ["Purchase"] ["packageName"].Value;
			_purchase.productId = node ["Purchase"] ["productId"].Value;
			_purchase.purchaseTime = System.Convert.ToInt64 (node ["Purchase"] ["purchaseTime"].Value);
			_purchase.purchaseState = node ["Purchase"] ["purchaseState"].AsInt;
			_purchase.purchaseToken = node ["Purchase"] ["purchaseToken"].Value;

			int nItemNo = System.Convert.ToInt32(_purchase.productId);
			int seq = nItemNo;

			purchasedProductId = seq;
			
			// A purchase can arrive before login; the coroutine waits one frame at a time until
			// the user number is known, so the request carries a real user number and token.
			while (GlobalData.g_iUSN == 0) 
			{
				yield return 0;
			}

			//save local
			PaymentLocal _paymentLocal = new PaymentLocal();
			_paymentLocal.strOrder_seq = _pre_order_seq;
			_paymentLocal.strOrder_key = _pre_order_key;
			_paymentLocal.iUSN = GlobalData.g_iUSN;
			_paymentLocal.strLoginToken = GlobalData.g_strLoginToken;
			_paymentLocal.iItemNo = nItemNo;
			_paymentLocal.strOrderID = _purchase.orderId;
			_paymentLocal.strPayment = p_data;
			_paymentLocal.strOS = "google";

			// Appended for every purchase handled here during this session; nothing removes
			// entries from this in-memory list.
			paymentLocalData.listPaymentLocal.Add(_paymentLocal);

			StringBuilder jsonString_save = new StringBuilder ();
			JsonWriter jsonWriter_save = new JsonWriter (jsonString_save);

			jsonWriter_save.Write (paymentLocalData);
            
			JsonWriterSettings settings = new JsonWriterSettings ();
			settings.PrettyPrint = false;
            
			StringBuilder jsonString = new StringBuilder ();
			JsonWriter jsonWriter = new JsonWriter (jsonString, settings);

			jsonWriter.Write (_purchase);

			// 0 when the purchase happens in the casino lobby, otherwise the current game type
			// from LobbyManager.
			byte paymentChase = 0;
			if (SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby) {
				paymentChase = LobbyManager.Instance.bGameType;
			}

			// Fourteen fields in fixed order: user number, login token, item number, order id,
			// purchase time, purchase token, the compact purchase JSON, signature, device UUID,
			// pre-order sequence and key, service type, bundle version and the game type above.
			// sendAndroidLocalData uses the same layout without service type and bundle version.
			string szRequest = string.Format("{0}||{1}||{2}||{3}||{4}||{5}||{6}||{7}||{8}||{9}||{10}||{11}||{12}||{13}", 
			                                 GlobalData.g_iUSN, GlobalData.g_strLoginToken, nItemNo,
			                                 _purchase.orderId, 
			                                 _purchase.purchaseTime, 
			                                 _purchase.purchaseToken, 
			                                 jsonString.ToString(),
			                                 node["Signature"].Value,
			                                 AndroidManager.Instance.GetDeviceID(),
			                                 _pre_order_seq, 
			                                 _pre_order_key,
			                                 GlobalDefine._svcType,
			                                 AndroidManager.Instance.GetBundleVersion(),paymentChase);
			// The checksum is computed over the plain joined text, before Base64 encoding, and is
			// sent next to it as a separate body field.
			string checkSum = SHttpUtils.checkSum (szRequest);
			Debug.Log (string.Format("--CheckSum : {0}", checkSum));


			//Send data

			byte[] bytearray = System.Text.Encoding.UTF8.GetBytes(szRequest);
			// Round-trips the text through UTF-8 and only logs when it differs, which happens only
			// for strings holding unpaired surrogate characters; the request is sent either way.
			string aaaa = System.Text.Encoding.UTF8.GetString(bytearray);

			if(string.Compare(aaaa,szRequest ) != 0)
			{
				Debug.Log ("EEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEE bytearray is wrong...????? ");
			}

			string data = System.Convert.ToBase64String (bytearray,0,bytearray.Length);
			byte[] decodebytearray = System.Text.Encoding.UTF8.GetBytes (data);
			string sendStr = string.Format("data={0}&checksum={1}", data, checkSum);

			// This request has no parameter callback, so the user number and token are fixed
			// inside the encoded data at the moment it was built.
			mgasclient.Enq (MGASClient.MGASElement.Create ().SetController ("Payment/PaymentGooglePlayOrder/v2").AddBodyParam ("data", data).AddBodyParam ("checksum", checkSum).SetCallback ((MGASClient.RESULT result, string aText) => {
						if (result == MGASClient.RESULT.TIME_OUT) {
							Debug.Log ("!!!! AndroidManager::sendAndroidData :: time out");
							if (PopupManager.Instance)
								PopupManager.Instance.DeleteLoading ();
							CloseWaitingForInAppPurchasePop();
							this.waitingForInAppPurchase = false;

							CPopupManager.Instance.ShowMessageOk (StringPack.STRING_PAYMENT_FAILED);
							isLuckyChipPurchsing = false;

						} else if (result == MGASClient.RESULT.SUCCESS) {
							if (nItemNo == 21) {
								LimmitedOfferPop.setTimeOfferTimeOff ();
							}
							if ((nItemNo >= 83) && (nItemNo <= 85)) {
								N_StarterStore.setTimeOfferTimeOff ();
							}
							Debug.Log (string.Format ("결과 정상(sendAndroidData) : {0}", aText));
							if (this.gameObject) {
								try {
									this.gameObject.SendMessage ("InappResult", aText);
								} catch (Exception) {
								}
							}
							string szCode = null;
		                
							JSONNode tNode = JSONNode.Parse (aText);
							JSONNode tconNode = tNode ["Result"] ["PROC_STAT"];
							if (tconNode != null) {
								szCode = tconNode.Value;
							}
							Debug.Log (string.Format ("인앱 결과 에러코드 con => {0}", szCode));
							// The PROC_STAT code decides consumption: when its first character is
							// a digit below 3 the purchase is consumed. Example: "00" or "22" are
							// consumed, "43" is not. A first character that is not a digit makes
							// Int32.Parse throw inside the callback.
							if (!string.IsNullOrEmpty (szCode) && Int32.Parse (szCode.Substring (0, 1)) < 3) {
								Debug.Log ("consumEd!!!! ");
                        
								if (CommonPlugin != null)
									CommonPlugin.Call ("consumePurchase");
							}

						} else {
		                
							Debug.Log ("payment error 1111 " + aText);


							if (PopupManager.Instance) {
								PopupManager.Instance.DeleteLoading ();
								CloseWaitingForInAppPurchasePop ();
								CPopupManager.Instance.ShowMessageOk (StringPack.STRING_PAYMENT_FAILED);
								isLuckyChipPurchsing = false;
							}
						}

						// Shared cleanup after every branch; where an earlier branch already
						// closed the popup and reset the flag, repeating it has no further effect.
						if (PopupManager.Instance)
							PopupManager.Instance.DeleteLoading ();

						CloseWaitingForInAppPurchasePop();
						this.waitingForInAppPurchase = false;
					}));
				
		} else {
			// Reached when the purchase JSON does not parse. In Bingo the scene handler is told
			// the golden ball purchase failed. For special-day chip boxes and daily big wheel
			// offers the coroutine waits a frame, closes all popups and moves the lobby to its
			// next-order popup, which needs a CasinoLobby object in the scene.
			if (SceneManager.Instance._eSceneState == SceneManager.eScene.Bingo) {
				NetworkManager.instance._CurrentSceneHandler.SendMessage ("onGoldenBallPurchaseFail");
			}else if(lastOffer != null && lastOffer.offerType == OFFER_LIST_EXT.OFFER_TYPE.SPECIAL_DAY_CHIP_BOX) {
				yield return 0;
				CPopupManager.Instance.CloseAll ();
				FindObjectOfType<CasinoLobby>().showNextOrderPop ();
			}else if(lastOffer != null && lastOffer.offerType == OFFER_LIST_EXT.OFFER_TYPE.DAILY_BIGWHEEL) {
				yield return 0;
				CPopupManager.Instance.CloseAll ();
				FindObjectOfType<CasinoLobby>().showNextOrderPop ();
			}

			if (PopupManager.Instance)
				PopupManager.Instance.DeleteLoading ();

			CloseWaitingForInAppPurchasePop();
			this.waitingForInAppPurchase = false;
		}

		yield return null;
	}

	/// <summary>
	/// Native completion of consumePurchase; clearing the flag lets initAndroidiapp run again.
	/// </summary>
	public void consumeFinished()
	{
		Debug.Log ("consumeFinished !!!! ");
		isConsumming = false;
	}

	/// <summary>
	/// Verifies one App Store purchase. The JSON is read twice: SimpleJSON finds the offer by
	/// item_name to clear the payment UI, then JsonFx fills InappPurchaseData_Ios, whose item_name
	/// must be numeric. The request decodes the Base64 receipt and marks sandbox with "Y" only when
	/// the sandbox field is exactly "Sandbox". Time-outs and other failures are reported to
	/// crashReport together with the request text.
	/// </summary>
	IEnumerator sendIOSData(string p_data)
	{
		NSLog ("AndroidManager::sendIOSData start " + GlobalData.g_iUSN + " " + p_data);

		JSONNode peek = JSONNode.Parse (p_data);
		OFFER_LIST_EXT offer = null;
		offer = sqlitemanager.GetOffer (peek ["item_name"].Value);
		if (offer != null && offer.offerType != OFFER_LIST_EXT.OFFER_TYPE.LUCKY_CHIP_BOX) {
			PopupManager.Instance.PaymentClear ();
		}

		NSLog ("AndroidManager::sendIOSData 1");
		
		JsonReader reader = new JsonReader (p_data);
		NSLog ("AndroidManager::sendIOSData 2");
		InappPurchaseData_Ios inappData = reader.Deserialize<InappPurchaseData_Ios> ();
		NSLog ("AndroidManager::sendIOSData 3");
		if (inappData != null) {
			int nItemNo = System.Convert.ToInt32(inappData.item_name);
			NSLog ("AndroidManager::sendIOSData 4 nItemNo = " + nItemNo);
			
			int seq = nItemNo;

			purchasedProductId = seq;

			NSLog ("AndroidManager::sendIOSData waiting " + GlobalData.g_iUSN);
			while (GlobalData.g_iUSN == 0) {
				yield return 0;
			}
			NSLog ("AndroidManager::sendIOSData save local " + GlobalData.g_iUSN);

			//save local
			PaymentLocal _paymentLocal = new PaymentLocal();
			_paymentLocal.strOrder_seq = _pre_order_seq;
			_paymentLocal.strOrder_key = _pre_order_key;
			_paymentLocal.iUSN = GlobalData.g_iUSN;
			_paymentLocal.strLoginToken = GlobalData.g_strLoginToken;
			_paymentLocal.iItemNo = nItemNo;
			_paymentLocal.strPayment = p_data;
			_paymentLocal.strOS = "apple";

			paymentLocalData.listPaymentLocal.Add(_paymentLocal);

			//save
			StringBuilder jsonString_save = new StringBuilder ();
			JsonWriter jsonWriter_save = new JsonWriter (jsonString_save);
			
			jsonWriter_save.Write (paymentLocalData);

			// Persisted before the request is queued, so SendPaymentLocalData can resend the
			// purchase if no reply arrives; ClearPaymentLocalData removes entries once
			// InappLocalResult sees the server has settled them.
			PlayerPrefs.SetString("payment",jsonString_save.ToString());

			//let's send

			byte paymentChase = 0;
			if (SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby) {
				paymentChase = LobbyManager.Instance.bGameType;
			}

			// Nine fields: user number, login token, item number, decoded receipt, sandbox flag,
			// device UUID, pre-order sequence and key, and the game type.
			string szRequest = string.Format("{0}||{1}||{2}||{3}||{4}||{5}||{6}||{7}||{8}", 
			                                 GlobalData.g_iUSN, GlobalData.g_strLoginToken, nItemNo,
			                                 BASE64.base64_decode(inappData.receipt_data),
			                                 inappData.sandbox.Equals("Sandbox")?"Y":"N",
			                                 GetDeviceID(),
			                                 _pre_order_seq, 
			                                 _pre_order_key,paymentChase);
			string checkSum = SHttpUtils.checkSum (szRequest);
			Debug.Log (string.Format("--CheckSum : {0}", checkSum));

			string data = System.Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (szRequest));
			string sendStr = string.Format("data={0}&checksum={1}", data, checkSum);

			mgasclient.Enq (MGASClient.MGASElement.Create ().SetController ("Payment/PaymentAppleStoreOrder/v2").AddBodyParam ("data", data).AddBodyParam ("checksum", checkSum).SetCallback ((MGASClient.RESULT result, string aText) => {
				if (result == MGASClient.RESULT.TIME_OUT) {
					NSLog ("!!!! AndroidManager::sendIOSData :: time out - ");
					string deviceId = string.Empty;
					deviceId = GetDeviceID();

					crashReport.Report("Payment/PaymentAppleStoreOrder/v2",128,91,string.Format("{{\"reason\":\"time out\",\"request\":\"{0}\"}}",szRequest));

					if (PopupManager.Instance)
						PopupManager.Instance.DeleteLoading ();

					CloseWaitingForInAppPurchasePop();
					this.waitingForInAppPurchase = false;

					isLuckyChipPurchsing = false;

					CPopupManager.Instance.ShowMessageOk (StringPack.STRING_PAYMENT_FAILED);

				} else if (result == MGASClient.RESULT.SUCCESS) {
					NSLog (string.Format ("AndroidManager::sendIOSData(string) : {0}", aText));
					if (nItemNo == 21) {
						LimmitedOfferPop.setTimeOfferTimeOff ();
					}
					if ((nItemNo >= 83) && (nItemNo <= 85)) {
						N_StarterStore.setTimeOfferTimeOff ();
					}
					if (this.gameObject) {
						try {
							this.gameObject.SendMessage ("InappResult", aText);
						} catch (Exception) {
						}
					}

					string szCode = null;

					JSONNode tNode = JSONNode.Parse (aText);
					JSONNode tconNode = tNode ["Result"] ["PROC_STAT"];
					if (tconNode != null) {
						szCode = tconNode.Value;

					}
					NSLog (string.Format ("AndroidManager::sendIOSData(string) Payment/PaymentAppleStoreOrder/v2 result => {0}", szCode));
					if (!string.IsNullOrEmpty (szCode)) {
						// On this path the code only logs whether the purchase counts as consumed:
						// codes whose first digit is below 3, or exactly "21007", are logged as
						// consumed, and no native consume call is made.
						if (Int32.Parse (szCode.Substring (0, 1)) < 3 || "21007".Equals (szCode)) {
							NSLog (string.Format ("AndroidManager::sendIOSData(string) Payment/PaymentAppleStoreOrder/v2 result consumEd!!!! "));
						} else {
							NSLog (string.Format ("AndroidManager::sendIOSData(string) Payment/PaymentAppleStoreOrder/v2 result do not consum !!!! "));
						}
					}
				} else {
					NSLog(string.Format ("AndroidManager::sendIOSData(string) mgas result failed : {0}", aText));
					string deviceId = string.Empty;
					deviceId = GetDeviceID();

					crashReport.Report("Payment/PaymentAppleStoreOrder/v2",128,91,string.Format("{{\"reason\":\"{0}\",\"request\":\"{1}\"}}",aText, szRequest));

					if (PopupManager.Instance)
						PopupManager.Instance.DeleteLoading ();

					CloseWaitingForInAppPurchasePop ();
					isLuckyChipPurchsing = false;

					CPopupManager.Instance.ShowMessageOk (StringPack.STRING_PAYMENT_FAILED);
				}
			
				CloseWaitingForInAppPurchasePop();
				this.waitingForInAppPurchase = false;
				NSLog ("AndroidManager::sendIOSData(string) Payment/PaymentAppleStoreOrder/v2 end " + GlobalData.g_iUSN);
			}));
			NSLog ("AndroidManager::sendIOSData end " + GlobalData.g_iUSN);
			
		} else {
			NSLog ("AndroidManager::sendIOSData(string) inappData is null");

			CloseWaitingForInAppPurchasePop();
			this.waitingForInAppPurchase = false;
		}
		yield return null;
	}

	/// <summary>
	/// Handles the verification reply delivered by SendMessage. PROC_STAT "00" is success, "43" an
	/// already processed order, "21007" gets its own prefixed failure message, and anything else,
	/// including a missing code left empty, shows the generic failure. On success without a "List",
	/// the offer is looked up by purchasedProductId and handled once; with a "List", each element
	/// is handled with its own account fields. Quest 7 and, by offer type, quests 8, 9 or 10
	/// advance (in the list path only for credited entries), then a type-specific popup appears and
	/// the balance is updated.
	/// </summary>
	void InappResult(string p_message)
	{
		NSLog("AndroidManager::InappResult(string) ..."+p_message);
		JSONNode node = JSONNode.Parse (p_message);
		if (node != null) {
			
			string szCode = string.Empty;

			JSONNode conNode = node ["Result"] ["PROC_STAT"];
			if (conNode != null) {
				szCode = conNode.Value;
			}
			NSLog (string.Format ("AndroidManager::InappResult(string) => {0}", szCode));
			if (szCode.Equals ("00")) {
				int nArrayCount = 0;

				// Marks that this user has completed at least one order; nothing here clears the
				// key.
				PlayerPrefs.SetInt ("isOrderBefore", 1);

				JSONArray array = null;
				if (node ["List"] != null) {
					array = node ["List"].AsArray;
				}

				if (array != null) {
					nArrayCount = array.Count;
				} else {
					// The offer comes from SQLite by the product id saved when the request was
					// sent, not from lastOffer, and the "lo" backup is dropped because the server
					// has accepted the order.
					OFFER_LIST_EXT o = sqlitemanager.GetOffer(purchasedProductId.ToString());
					if (PlayerPrefs.HasKey ("lo" + GlobalData.g_iUSN)) {
						PlayerPrefs.DeleteKey ("lo" + GlobalData.g_iUSN);
					}
					QuestManager.Instance.CheckCompleteQuest(7, 1);
							
							if(o.offerType == OFFER_LIST_EXT.OFFER_TYPE.STORE)
							{
								QuestManager.Instance.CheckCompleteQuest(8, 1);
							}
							
					if(o.offerType == OFFER_LIST_EXT.OFFER_TYPE.SPECIAL)
					{
						QuestManager.Instance.CheckCompleteQuest(9, 1);
					}
							
					if(o.offerType == OFFER_LIST_EXT.OFFER_TYPE.LIMMITED)
					{
						QuestManager.Instance.CheckCompleteQuest(10, 1);
					}
					// tChange is filled only for premium packages and the default branch, by
					// parsing item_info as a number; lucky chip, golden ball, special day and big
					// wheel offers leave it 0, so the lobby balance below does not change for
					// them.
					long tChange = 0;
					if(o != null && o.offerType == OFFER_LIST_EXT.OFFER_TYPE.LUCKY_CHIP_BOX) {
						if(PopupManager.Instance)
							PopupManager.Instance.DeleteLoading();

						PlayerPrefs.SetString ("LuckyChipBoxLastPayTime" + GlobalData.g_iUSN, DateTime.Now.ToString ());
						if (SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby) {
							CPopupManager.Instance.ShowMessageOk (StringPack.STRING_LUCKY_CHIP_BOX_PAYMENT_SUCCESSFUL);
						} else {
							CPopupManager.Instance.ShowMessageOk (StringPack.STRING_LUCKY_CHIP_BOX_PAYMENT_SUCCESSFUL, ShowChoiceLuckyChipBox);
						}
					 }
					else if(o != null && o.offerType == OFFER_LIST_EXT.OFFER_TYPE.PREMIUM_PACKAGE){
						try {
							CPopupManager.Instance.ShowMessageOk (string.Format(StringPack.STRING_PREMIUM_PACK_BUY_SUCCESS, o.item_info), OnBuyPremiumPack);
						} catch (Exception e) {
							Debug.Log("AndroidManager::InappResult(string) : " + o.offerType + " " + e.ToString());
						}
					
						if (o != null && long.TryParse (o.item_info, out tChange) == false) {
							Debug.LogWarning("input money is " + o.item_info);
						}

					} else if(o != null && o.offerType == OFFER_LIST_EXT.OFFER_TYPE.BG_GOLDENBALL) {
						try {

							NSLog("InappResult - purchasedProductId : " + purchasedProductId);

							CPopupManager.Instance.ShowMessageOk (StringPack.STRING_GOLDEN_LINER_BUY_SUCCESS, onEndGoldenBallPurchase);
						} catch (Exception e) {
							Debug.Log("AndroidManager::InappResult(string) : " + o.offerType + " " + e.ToString());
						}
					} else if(o != null && o.offerType == OFFER_LIST_EXT.OFFER_TYPE.SPECIAL_DAY_CHIP_BOX) {
						if(PopupManager.Instance)
							PopupManager.Instance.DeleteLoading();
						
						PlayerPrefs.SetString ("SpecialDayChipBoxLastPayTime" + GlobalData.g_iUSN, DateTime.Now.ToString ());

						CPopupManager.Instance.ShowMessageOk (StringPack.STRING_SPECIAL_DAY_CHIP_BOX_PAYMENT_SUCCESSFUL, ShowChoiceSpecialDayChipBox);

					}else if(o != null && o.offerType == OFFER_LIST_EXT.OFFER_TYPE.DAILY_BIGWHEEL) {
						if(PopupManager.Instance)
							PopupManager.Instance.DeleteLoading();

						if (SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby)
						{
							GameObject.Find ("tkLobbyManager").GetComponent<N_LobbyManager> ().sendLobbyPopCheckReq2 ();
						}
					} else if(o != null) {
						try {
							CPopupManager.Instance.ShowMessageOk (string.Format(StringPack.STRING_PAYMENT_SUCCESSFUL, long.Parse(o.item_info)), ShowChoiceLuckyChipBox);
						} catch (Exception e) {
							Debug.Log("AndroidManager::InappResult(string) : " + o.offerType + " " + e.ToString());
						}
						
						if (o != null && long.TryParse (o.item_info, out tChange) == false) {
							Debug.LogWarning("input money is " + o.item_info);
						}
					}
					
					// Outside the lobby the balance is refreshed by asking the game server, and
					// only when networker 1 is connected. In the lobby the chip amount is added
					// locally instead. Example: item_info "50000" with a total of 1,000,000 sets
					// the account to 1,050,000 and refreshes the profile display.
					if (SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby) 
					{
						// Kept in the field so sendBuyPacket can send the same request again
						// later.
						buyPacket = new MPCS_AccountReq ();
						//수량 확인 패킷
						buyPacket.HWord = 19;
						buyPacket.LWord = 53;
						buyPacket.bType = 1;
						buyPacket.n64Cash = 0;
						if( NetworkManager.getNetworker(1).CONNECTED && 
						    NetworkManager.getNetworker(1).DISCONNECTED != true)
						{
							NetworkManager.SendPacketToGame (buyPacket);
						}
					} else {
						if(tChange > 0)
						{
							account_real = GlobalData.g_lTotAccount;
							GlobalData.SetUserAccount(account_real + tChange);
							
							PanelTopUIMenu panelTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
							if (panelTopMenu)
							{
								panelTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoney(GlobalData.g_lTotAccount);
							}
						} else {
							Debug.LogWarning ("money was not updated .....");
						}
					}
					
					return;
				}

				// Each list element carries account_seq_no, account_real, pay_platform and
				// order_id; missing fields keep their zero or empty defaults.
				for (int i = 0; i < nArrayCount; i++) {
					int account_seq = 0;
					long account_real = 0;
					string szPlatForm = string.Empty;
					string szOrderID = string.Empty;

					JSONNode temp = array [i] ["account_seq_no"];
					if (temp != null) {
						account_seq = temp.AsInt;
					}

					JSONNode temp2 = array [i] ["account_real"];
					if (temp2 != null) {
						account_real = temp2.AsLong;
					}

					JSONNode temp3 = array [i] ["pay_platform"];
					if (temp3 != null) {
						szPlatForm = temp3.Value;
					}

					JSONNode temp4 = array [i] ["order_id"];
					if (temp4 != null) {
						szOrderID = temp4.Value;
					}

					OFFER_LIST_EXT o = sqlitemanager.GetOffer(purchasedProductId.ToString());

					if (PlayerPrefs.HasKey ("lo" + GlobalData.g_iUSN)) {
						PlayerPrefs.DeleteKey ("lo" + GlobalData.g_iUSN);
					}
					
					// Only a positive sequence and a positive amount count as a credited purchase:
					// the amount is stored, applied in the lobby with its sequence number, and the
					// order is confirmed through sendConfirm. Otherwise the else branch shows the
					// same popups and, in the lobby, adds the parsed item_info locally.
					if (account_seq > 0 && account_real > 0) {
						this.account_real = account_real;
						
						long ttrty = GlobalData.g_lTotAccount;
						if (SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby) {
							GlobalData.SetUserAccount (account_real, account_seq);
							PanelTopUIMenu panelTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu> ();
							if (panelTopMenu) {
								panelTopMenu.goUserProfile.GetComponent<CasinoProfile> ().UpdateMoney (GlobalData.g_lTotAccount);
							}
						}

						// The argument is "platform||orderId", which sendConfirm splits back into
						// exactly two parts.
						StartCoroutine ("sendConfirm", string.Format ("{0}||{1}",
						                                              szPlatForm,
						                                              szOrderID
					                                              )
						                );

						if (PopupManager.Instance)
							PopupManager.Instance.DeleteLoading ();

						QuestManager.Instance.CheckCompleteQuest(7, 1);
						
						if(o.offerType == OFFER_LIST_EXT.OFFER_TYPE.STORE)
						{
							QuestManager.Instance.CheckCompleteQuest(8, 1);
						}
						
						if(o.offerType == OFFER_LIST_EXT.OFFER_TYPE.SPECIAL)
						{
							QuestManager.Instance.CheckCompleteQuest(9, 1);
						}
						
						if(o.offerType == OFFER_LIST_EXT.OFFER_TYPE.LIMMITED)
						{
							QuestManager.Instance.CheckCompleteQuest(10, 1);
						}

						if (o != null) {
							Debug.Log (string.Format ("AndroidManager::InappResult(string) lastOffer is {3} = chip:{0}, price:{1}, ratio:{2}", o.item_info, o.item_price, o.item_ratio, o.offerType));
						} else {
							Debug.Log ("AndroidManager::InappResult(string) lastOffer is null ...");
						}

						if (o != null && o.offerType == OFFER_LIST_EXT.OFFER_TYPE.PREMIUM_PACKAGE) {
							try {
								CPopupManager.Instance.ShowMessageOk (string.Format(StringPack.STRING_PREMIUM_PACK_BUY_SUCCESS, o.item_info), OnBuyPremiumPack);
							} catch (Exception e) {
								Debug.Log("AndroidManager::InappResult(string) : " + o.offerType + " " + e.ToString());
							}
						} else if (o != null && o.offerType == OFFER_LIST_EXT.OFFER_TYPE.BG_GOLDENBALL) {
							try {
								CPopupManager.Instance.ShowMessageOk (StringPack.STRING_GOLDEN_LINER_BUY_SUCCESS, onEndGoldenBallPurchase);
							} catch (Exception e) {
								Debug.Log("AndroidManager::InappResult(string) : " + o.offerType + " " + e.ToString());
							}
						} else if (o != null && o.offerType == OFFER_LIST_EXT.OFFER_TYPE.LUCKY_CHIP_BOX) {
							if(PopupManager.Instance)
								PopupManager.Instance.DeleteLoading();

							PlayerPrefs.SetString ("LuckyChipBoxLastPayTime" + GlobalData.g_iUSN, DateTime.Now.ToString ());
							if (SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby) {
								CPopupManager.Instance.ShowMessageOk (StringPack.STRING_LUCKY_CHIP_BOX_PAYMENT_SUCCESSFUL);
							} else {
								CPopupManager.Instance.ShowMessageOk (StringPack.STRING_LUCKY_CHIP_BOX_PAYMENT_SUCCESSFUL, ShowChoiceLuckyChipBox);
							}
						} else if (o != null && o.offerType == OFFER_LIST_EXT.OFFER_TYPE.SPECIAL_DAY_CHIP_BOX) {
							if(PopupManager.Instance)
								PopupManager.Instance.DeleteLoading();
							
							PlayerPrefs.SetString ("SpecialDayChipBoxLastPayTime" + GlobalData.g_iUSN, DateTime.Now.ToString ());
							
							CPopupManager.Instance.ShowMessageOk (StringPack.STRING_SPECIAL_DAY_CHIP_BOX_PAYMENT_SUCCESSFUL, ShowChoiceSpecialDayChipBox);

						}else if(o != null && o.offerType == OFFER_LIST_EXT.OFFER_TYPE.DAILY_BIGWHEEL) {
							if(PopupManager.Instance)
								PopupManager.Instance.DeleteLoading();
							
							if (SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby)
							{
								GameObject.Find ("tkLobbyManager").GetComponent<N_LobbyManager> ().sendLobbyPopCheckReq2 ();
							}
						} else {
							try{
								CPopupManager.Instance.ShowMessageOk (string.Format(StringPack.STRING_PAYMENT_SUCCESSFUL, long.Parse(o.item_info)), ShowChoiceLuckyChipBox);
							} catch (Exception e) {
								Debug.Log("AndroidManager::InappResult(string) : " + o.offerType + " " + e.ToString());
							}
						}
						
						if (SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby) 
						{
							buyPacket = new MPCS_AccountReq ();
							//수량 확인 패킷
							buyPacket.HWord = 19;
							buyPacket.LWord = 53;
							buyPacket.bType = 1;
							buyPacket.n64Cash = 0;
							if( NetworkManager.getNetworker(1).CONNECTED && 
							    NetworkManager.getNetworker(1).DISCONNECTED != true)
							{
								NetworkManager.SendPacketToGame (buyPacket);
							}
						}

					} else {
						long tChange = 0;
						if (o != null && o.offerType == OFFER_LIST_EXT.OFFER_TYPE.LUCKY_CHIP_BOX) {
							if(PopupManager.Instance)
								PopupManager.Instance.DeleteLoading();
							
							PlayerPrefs.SetString ("LuckyChipBoxLastPayTime" + GlobalData.g_iUSN, DateTime.Now.ToString ());
							if (SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby) {
								CPopupManager.Instance.ShowMessageOk (StringPack.STRING_LUCKY_CHIP_BOX_PAYMENT_SUCCESSFUL);
							} else {
								CPopupManager.Instance.ShowMessageOk (StringPack.STRING_LUCKY_CHIP_BOX_PAYMENT_SUCCESSFUL, ShowChoiceLuckyChipBox);
							}
						}
						else if (o != null && o.offerType == OFFER_LIST_EXT.OFFER_TYPE.PREMIUM_PACKAGE) {
							try {
								CPopupManager.Instance.ShowMessageOk (string.Format(StringPack.STRING_PREMIUM_PACK_BUY_SUCCESS, o.item_info), OnBuyPremiumPack);
							} catch (Exception e) {
								Debug.Log("AndroidManager::InappResult(string) : " + o.offerType + " " + e.ToString());
							}
							if (o != null && long.TryParse (o.item_info, out tChange) == false) {
								Debug.LogWarning("input money is " + o.item_info);
							}
						} else if (o != null && o.offerType == OFFER_LIST_EXT.OFFER_TYPE.BG_GOLDENBALL) {
							try {
								
								NSLog("InappResult - purchasedProductId : " + purchasedProductId);
								
								CPopupManager.Instance.ShowMessageOk (StringPack.STRING_GOLDEN_LINER_BUY_SUCCESS, onEndGoldenBallPurchase);
							} catch (Exception e) {
								Debug.Log("AndroidManager::InappResult(string) : " + o.offerType + " " + e.ToString());
							}
						} else if (o != null && o.offerType == OFFER_LIST_EXT.OFFER_TYPE.SPECIAL_DAY_CHIP_BOX) {
							if(PopupManager.Instance)
								PopupManager.Instance.DeleteLoading();
							
							PlayerPrefs.SetString ("SpecialDayChipBoxLastPayTime" + GlobalData.g_iUSN, DateTime.Now.ToString ());
							
							CPopupManager.Instance.ShowMessageOk (StringPack.STRING_SPECIAL_DAY_CHIP_BOX_PAYMENT_SUCCESSFUL, ShowChoiceSpecialDayChipBox);

						}else if(o != null && o.offerType == OFFER_LIST_EXT.OFFER_TYPE.DAILY_BIGWHEEL) {
							if(PopupManager.Instance)
								PopupManager.Instance.DeleteLoading();
							
							if (SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby)
							{
								GameObject.Find ("tkLobbyManager").GetComponent<N_LobbyManager> ().sendLobbyPopCheckReq2 ();
							}
						} else {
							try {
								CPopupManager.Instance.ShowMessageOk (string.Format(StringPack.STRING_PAYMENT_SUCCESSFUL, long.Parse(o.item_info)), ShowChoiceLuckyChipBox);
							} catch (Exception e) {
								Debug.Log("AndroidManager::InappResult(string) : " + o.offerType + " " + e.ToString());
							}
							if (o != null && long.TryParse (o.item_info, out tChange) == false) {
								Debug.LogWarning("input money is " + o.item_info);
							}

						}

						if (SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby) 
						{
							buyPacket = new MPCS_AccountReq ();
							//수량 확인 패킷
							buyPacket.HWord = 19;
							buyPacket.LWord = 53;
							buyPacket.bType = 1;
							buyPacket.n64Cash = 0;
							if( NetworkManager.getNetworker(1).CONNECTED && 
							    NetworkManager.getNetworker(1).DISCONNECTED != true)
							{
								NetworkManager.SendPacketToGame (buyPacket);
							}
						} else {
							if(tChange > 0)
							{
								this.account_real = GlobalData.g_lTotAccount;
								GlobalData.SetUserAccount(this.account_real + tChange);
								
								PanelTopUIMenu panelTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
								if (panelTopMenu)
								{
									panelTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoney(GlobalData.g_lTotAccount);
								}
							} else {
								Debug.LogWarning ("money was not updated .....");
							}
						}
					}
				}
			} else if (szCode.Equals ("43")) {
				NSLog ("AndroidManager::InappResult(string) Already payment ....");
				if (PopupManager.Instance)
					PopupManager.Instance.DeleteLoading ();

				isLuckyChipPurchsing = false;

				CPopupManager.Instance.ShowMessageOk (StringPack.STRING_PAYMENT_FAILED);
			} 
			else if (szCode.Equals ("21007"))
			{
				NSLog ("AndroidManager::InappResult(string) Send box blocked ....");
				if (PopupManager.Instance)
					PopupManager.Instance.DeleteLoading ();
				
				isLuckyChipPurchsing = false;
				
				CPopupManager.Instance.ShowMessageOk ("(21007)\n" +  StringPack.STRING_PAYMENT_FAILED);
			}else {
				if (PopupManager.Instance)
					PopupManager.Instance.DeleteLoading ();
				
				isLuckyChipPurchsing = false;

				CPopupManager.Instance.ShowMessageOk (StringPack.STRING_PAYMENT_FAILED);
			}
		}
	}
		
	/// <summary>
	/// Handles the reply to sendTestForceData. List entries carry the new amount as text in
	/// "Column1", converted with Convert.ToInt64. lastOffer is rebuilt from the "lo" backup when it
	/// holds exactly five ^-separated parts, and the backup is then deleted. A positive amount is
	/// applied in the lobby with sequence 0 and followed by quests and popups as in InappResult.
	/// </summary>
	void InappTestForceResult(string p_message)
	{
		Debug.Log ("인앱 결과 처리중...");
		JSONNode node = JSONNode.Parse (p_message);
		if (node != null) {

			string szCode = string.Empty;

			JSONNode conNode = node ["Result"] ["PROC_STAT"];
			if (conNode != null) {
				szCode = conNode.Value;
			}
			Debug.Log ("인앱 결과 에러코드 => " + szCode);
			if (szCode.Equals ("00")) {
				int nArrayCount = 0;

				PlayerPrefs.SetInt ("isOrderBefore", 1);

				JSONArray array = node ["List"].AsArray;
				if (array != null) {
					nArrayCount = array.Count;
				}

				for (int i = 0; i < nArrayCount; i++) {
					long account_real = 0;

					JSONNode temp2 = array [i] ["Column1"];
					if (temp2 != null) {
						account_real = System.Convert.ToInt64 ((string)temp2);
					}

					
					Debug.Log (" account real : " + account_real);

					if (PlayerPrefs.HasKey ("lo" + GlobalData.g_iUSN)) {
						// Example: "1000^Chips^0.99^10^2" gives item_info "1000", item_name
						// "Chips", price 0.99, ratio 10 and offer type 2; a part that fails
						// TryParse becomes 0.
						string[] szData = PlayerPrefs.GetString ("lo" + GlobalData.g_iUSN).Split ('^');
						if(szData != null && szData.Length == 5)
						{
							lastOffer = new OFFER_LIST_EXT ();

							lastOffer.item_info = szData[0];
							lastOffer.item_name = szData[1];
							float.TryParse(szData[2], out lastOffer.item_price);
							int.TryParse(szData[3], out lastOffer.item_ratio);

							int szTemp = 0;
							int.TryParse(szData[4], out szTemp);
							lastOffer.offerType = (OFFER_LIST_EXT.OFFER_TYPE) szTemp;
						}
					}

					if (PlayerPrefs.HasKey ("lo" + GlobalData.g_iUSN)) {
						PlayerPrefs.DeleteKey ("lo" + GlobalData.g_iUSN);
					}

					if (account_real > 0) {
						this.account_real = account_real;

						if (SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby) {
							GlobalData.SetUserAccount (account_real, 0);
							PanelTopUIMenu panelTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu> ();
							if (panelTopMenu)
							{
								panelTopMenu.goUserProfile.GetComponent<CasinoProfile> ().UpdateMoney (GlobalData.g_lTotAccount);
							}
						}

						if (PopupManager.Instance)
							PopupManager.Instance.DeleteLoading ();

						Debug.Log(string.Format("{3} - chip:{0}, price:{1}, ratio:{2}", lastOffer.item_info, lastOffer.item_price, lastOffer.item_ratio, lastOffer.offerType));

						QuestManager.Instance.CheckCompleteQuest(7, 1);
						
						if(lastOffer.offerType == OFFER_LIST_EXT.OFFER_TYPE.STORE)
						{
							QuestManager.Instance.CheckCompleteQuest(8, 1);
						}
						
						if(lastOffer.offerType == OFFER_LIST_EXT.OFFER_TYPE.SPECIAL)
						{
							QuestManager.Instance.CheckCompleteQuest(9, 1);
						}
						
						if(lastOffer.offerType == OFFER_LIST_EXT.OFFER_TYPE.LIMMITED)
						{
							QuestManager.Instance.CheckCompleteQuest(10, 1);
						}
						


						if (lastOffer.offerType == OFFER_LIST_EXT.OFFER_TYPE.PREMIUM_PACKAGE) {
							CPopupManager.Instance.ShowMessageOk (string.Format(StringPack.STRING_PREMIUM_PACK_BUY_SUCCESS, Instance.lastOffer.item_info), OnBuyPremiumPack);
						} else if (lastOffer != null && lastOffer.offerType == OFFER_LIST_EXT.OFFER_TYPE.BG_GOLDENBALL) {
							try {
								CPopupManager.Instance.ShowMessageOk (StringPack.STRING_GOLDEN_LINER_BUY_SUCCESS, onEndGoldenBallPurchase);
							} catch (Exception) {
							}
						} else if (lastOffer != null && lastOffer.offerType == OFFER_LIST_EXT.OFFER_TYPE.LUCKY_CHIP_BOX) {
							if(PopupManager.Instance)
								PopupManager.Instance.DeleteLoading();
							
							PlayerPrefs.SetString ("LuckyChipBoxLastPayTime" + GlobalData.g_iUSN, DateTime.Now.ToString ());
							if (SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby) {
								CPopupManager.Instance.ShowMessageOk (StringPack.STRING_LUCKY_CHIP_BOX_PAYMENT_SUCCESSFUL);
							} else {
								CPopupManager.Instance.ShowMessageOk (StringPack.STRING_LUCKY_CHIP_BOX_PAYMENT_SUCCESSFUL, ShowChoiceLuckyChipBox);
							}
						} else if (lastOffer != null && lastOffer.offerType == OFFER_LIST_EXT.OFFER_TYPE.SPECIAL_DAY_CHIP_BOX) {
							if(PopupManager.Instance)
								PopupManager.Instance.DeleteLoading();
							
							PlayerPrefs.SetString ("SpecialDayChipBoxLastPayTime" + GlobalData.g_iUSN, DateTime.Now.ToString ());
							
							CPopupManager.Instance.ShowMessageOk (StringPack.STRING_SPECIAL_DAY_CHIP_BOX_PAYMENT_SUCCESSFUL, ShowChoiceSpecialDayChipBox);

						}else if(lastOffer != null && lastOffer.offerType == OFFER_LIST_EXT.OFFER_TYPE.DAILY_BIGWHEEL) {
							if(PopupManager.Instance)
								PopupManager.Instance.DeleteLoading();
							
							if (SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby)
							{
								GameObject.Find ("tkLobbyManager").GetComponent<N_LobbyManager> ().sendLobbyPopCheckReq2 ();
							}
						} else if (lastOffer != null) {
							CPopupManager.Instance.ShowMessageOk (string.Format(StringPack.STRING_PAYMENT_SUCCESSFUL, long.Parse(lastOffer.item_info)));
						}

						if (SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby) 
						{
							buyPacket = new MPCS_AccountReq ();
							//수량 확인 패킷
							buyPacket.HWord = 19;
							buyPacket.LWord = 53;
							buyPacket.bType = 1;
							buyPacket.n64Cash = 0;
							if( NetworkManager.getNetworker(1).CONNECTED && 
							    NetworkManager.getNetworker(1).DISCONNECTED != true)
							{
								NetworkManager.SendPacketToGame (buyPacket);
							}
						}

					} else {
						if (PopupManager.Instance)
							PopupManager.Instance.DeleteLoading ();

						// tChange2 is parsed only for premium packages and by the last branch's
						// condition, which shows a failure message only when that parse fails. In
						// the lobby a positive value re-applies the current total and refreshes
						// the profile display.
						long tChange2 = 0;
						if (lastOffer != null && lastOffer.offerType == OFFER_LIST_EXT.OFFER_TYPE.LUCKY_CHIP_BOX) {
							if(PopupManager.Instance)
								PopupManager.Instance.DeleteLoading();
							
							PlayerPrefs.SetString ("LuckyChipBoxLastPayTime" + GlobalData.g_iUSN, DateTime.Now.ToString ());
							if (SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby) {
								CPopupManager.Instance.ShowMessageOk (StringPack.STRING_LUCKY_CHIP_BOX_PAYMENT_SUCCESSFUL);
							} else {
								CPopupManager.Instance.ShowMessageOk (StringPack.STRING_LUCKY_CHIP_BOX_PAYMENT_SUCCESSFUL, ShowChoiceLuckyChipBox);
							}
						}
						else if (lastOffer != null && lastOffer.offerType == OFFER_LIST_EXT.OFFER_TYPE.PREMIUM_PACKAGE) {
							CPopupManager.Instance.ShowMessageOk (string.Format(StringPack.STRING_PREMIUM_PACK_BUY_SUCCESS, Instance.lastOffer.item_info), OnBuyPremiumPack);
							if (long.TryParse (lastOffer.item_info, out tChange2) == false) {
								Debug.Log("input money is " + lastOffer.item_info);
							}
						} else if (lastOffer != null && lastOffer.offerType == OFFER_LIST_EXT.OFFER_TYPE.BG_GOLDENBALL) {
							try {
								CPopupManager.Instance.ShowMessageOk (StringPack.STRING_GOLDEN_LINER_BUY_SUCCESS, onEndGoldenBallPurchase);
							} catch (Exception) {
							}
						} else if (lastOffer != null && lastOffer.offerType == OFFER_LIST_EXT.OFFER_TYPE.SPECIAL_DAY_CHIP_BOX) {
							if(PopupManager.Instance)
								PopupManager.Instance.DeleteLoading();
							
							PlayerPrefs.SetString ("SpecialDayChipBoxLastPayTime" + GlobalData.g_iUSN, DateTime.Now.ToString ());
							
							CPopupManager.Instance.ShowMessageOk (StringPack.STRING_SPECIAL_DAY_CHIP_BOX_PAYMENT_SUCCESSFUL, ShowChoiceSpecialDayChipBox);

						}else if(lastOffer != null && lastOffer.offerType == OFFER_LIST_EXT.OFFER_TYPE.DAILY_BIGWHEEL) {
							if(PopupManager.Instance)
								PopupManager.Instance.DeleteLoading();
							
							if (SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby)
							{
								GameObject.Find ("tkLobbyManager").GetComponent<N_LobbyManager> ().sendLobbyPopCheckReq2 ();
							}
						} else if (lastOffer != null && long.TryParse (lastOffer.item_info, out tChange2) == false) {
							Debug.Log("input money is " + lastOffer.item_info);

							isLuckyChipPurchsing = false;
							CPopupManager.Instance.ShowMessageOk (StringPack.STRING_PAYMENT_FAILED);
						}
						
						if (SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby) 
						{
							buyPacket = new MPCS_AccountReq ();
							//수량 확인 패킷
							buyPacket.HWord = 19;
							buyPacket.LWord = 53;
							buyPacket.bType = 1;
							buyPacket.n64Cash = 0;
							if( NetworkManager.getNetworker(1).CONNECTED && 
							    NetworkManager.getNetworker(1).DISCONNECTED != true)
							{
								NetworkManager.SendPacketToGame (buyPacket);
							}
						} else {
							if(tChange2 > 0)
							{
								this.account_real = GlobalData.g_lTotAccount;
								GlobalData.SetUserAccount(this.account_real);
								
								PanelTopUIMenu panelTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>();
								if (panelTopMenu)
								{
									panelTopMenu.goUserProfile.GetComponent<CasinoProfile>().UpdateMoney(GlobalData.g_lTotAccount);
								}
							} else {
								Debug.LogWarning ("money was not updated .....");
							}
						}


					}
				}
			} else {
				if (PopupManager.Instance)
					PopupManager.Instance.DeleteLoading ();

				isLuckyChipPurchsing = false;
				CPopupManager.Instance.ShowMessageOk (StringPack.STRING_PAYMENT_FAILED);
			}
		}
	}

	/// <summary>
	/// Asks the server whether the user holds an active monthly package. When PAYMENT_CHK is true
	/// the user is marked as a buyer; with a non-empty ORDER_ID and a positive TIME_CHK the order
	/// id and expiry (now plus TIME_CHK seconds) are stored, the premium alarms rescheduled and the
	/// top-menu effect turned on. A TIME_CHK of zero or less clears the premium alarms instead.
	/// Example: TIME_CHK 172800 puts the expiry two days from now.
	/// </summary>
	public void PaymentMonthCheck()
	{
		mgasclient.Enq (MGASClient.MGASElement.Create ()
			.SetController ("Payment/PaymentMonthCheck")
			.SetParam (new MGASClient.MGASSetParam ((MGASClient.MGASElement el) => {
			if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty (GlobalData.g_strLoginToken)) {
				return false;
			}
			el.AddURiParam (GlobalData.g_iUSN).AddURiParam (GlobalData.g_strLoginToken);
            return true;
		}))
			.SetCallback ((result, text) => {
			if (result == MGASClient.RESULT.SUCCESS) {
				Debug.Log ("PaymentMonthCheck - " + text);
				JSONNode node = JSONNode.Parse (text);
				if (node != null) {
					if (node ["List"] != null) {
						if (node ["List"] ["PAYMENT_CHK"] != null) {
							if (node ["List"] ["PAYMENT_CHK"].AsBool) {
								GlobalData.g_bMonthlyPackageBoughtUser = true;
								if (string.IsNullOrEmpty ((string)node ["List"] ["ORDER_ID"]) == false) {
									if (node ["List"] ["TIME_CHK"].AsLong > 0) {
										GlobalData.g_strMonthlyPackageOrderId = (string)node ["List"] ["ORDER_ID"];
										GlobalData.g_spanMonthlyPackageTimeOut = DateTime.Now.AddSeconds (node ["List"] ["TIME_CHK"].AsLong);
										Debug.Log ("Set TimeOut : " + GlobalData.g_spanMonthlyPackageTimeOut);
										this.setPremiumAlram ();
										AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu> ().SetMonthlyPaymentUserEffect (true);
									} else {
										realeseAllPremiumAlram ();
									}
								}
							}
							
						}
					}
				}
			}
		}));
	}

	/// <summary>
	/// Close handler for the premium pack success popup. In the lobby it triggers the popup check
	/// unless the lobby already sent one, then runs the same month check as PaymentMonthCheck with
	/// one addition: an active package also opens the premium store.
	/// </summary>
	public void OnBuyPremiumPack(CPopupBase obj)
	{
		Debug.LogWarning ("AndroidManager::OnBuyPremiumPack !!!!!!!!!!!!!!!!!!!!");

		if (SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby)
		{
			N_LobbyManager lobby = FindObjectOfType<N_LobbyManager>();
			if (!lobby.isLoginPopChkReqSended) {
				lobby.sendLobbyPopCheckReq();
			}
		}

		mgasclient.Enq (MGASClient.MGASElement.Create ()
			.SetController ("Payment/PaymentMonthCheck")
			.SetParam (new MGASClient.MGASSetParam ((MGASClient.MGASElement el) => {
			if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty (GlobalData.g_strLoginToken)) {
				return false;
			}
			el.AddURiParam (GlobalData.g_iUSN).AddURiParam (GlobalData.g_strLoginToken);
            return true;
		}))
			.SetCallback ((result, text) => {
			if (result == MGASClient.RESULT.SUCCESS) {
				Debug.Log ("PaymentMonthCheck - " + text);
				JSONNode node = JSONNode.Parse (text);
				if (node != null) {
					if (node ["List"] != null) {
						if (node ["List"] ["PAYMENT_CHK"] != null) {
                                 if (node ["List"] ["PAYMENT_CHK"].AsBool) {
								GlobalData.g_bMonthlyPackageBoughtUser = true;
								if (string.IsNullOrEmpty ((string)node ["List"] ["ORDER_ID"]) == false) {
									if (node ["List"] ["TIME_CHK"].AsLong > 0) {
										GlobalData.g_strMonthlyPackageOrderId = (string)node ["List"] ["ORDER_ID"];
										GlobalData.g_spanMonthlyPackageTimeOut = DateTime.Now.AddSeconds (node ["List"] ["TIME_CHK"].AsLong);
										Debug.Log ("Set TimeOut : " + GlobalData.g_spanMonthlyPackageTimeOut);
										this.setPremiumAlram ();
										AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu> ().SetMonthlyPaymentUserEffect (true);
										PopupManager.Instance.ShowPreminumStore ();
									} else {
										realeseAllPremiumAlram ();
									}

								}
							}
						}
					}
				}
			}
		}));
		
		
	}

	/// <summary>
	/// Uses a coroutine because the release-then-schedule sequence waits a second between its two
	/// steps.
	/// </summary>
	public void setPremiumAlram()
	{
		StartCoroutine (setPremiumAlramInterval ());
	}

	/// <summary>
	/// Clears request codes 100 to 102 first, waits a second, then schedules one reminder per whole
	/// remaining day, capped at three, starting at request code 100. The cast truncates the seconds
	/// before dividing. Example: an expiry 2.5 days away gives 216000 / 86400 = 2 reminders; ten
	/// days away gives 3. If the stored reward time, held as ticks, has today's day of the month
	/// and an hour before 21, the schedule starts at index 1.
	/// </summary>
	IEnumerator setPremiumAlramInterval()
	{
		
		realeseAllPremiumAlram ();
		
		
		yield return new WaitForSeconds (1f);
		
		long premiumRewardCnt = (long)(GlobalData.g_spanMonthlyPackageTimeOut - DateTime.Now).TotalSeconds / 86400;
		
		if (premiumRewardCnt > 3) {
			premiumRewardCnt = 3;
		}
		
		int tStartIndex = 0;
		string tRewardTime = N_GData.instance.getMonthlyRewardTime ();
		if (string.IsNullOrEmpty (tRewardTime) == false && premiumRewardCnt > 0) {
			DateTime rewardDate = new DateTime (long.Parse (tRewardTime));
			if (rewardDate.Day == DateTime.Now.Day && rewardDate.Hour < 21) {
				tStartIndex = 1;
			}
		}
		Debug.Log ("setPremiumAlram tStartIndex " + tStartIndex);
		this.SetAlarm (7, 100, 2100, (int)premiumRewardCnt, 24, tStartIndex);
	}

	/// <summary>
	/// Popup close handler, also used after the generic payment success message. It clears the
	/// lucky chip flag and, in the lobby, resets the chip-box selection state before asking for the
	/// next popup check.
	/// </summary>
	public void ShowChoiceLuckyChipBox(CPopupBase obj)
	{
		Debug.LogWarning ("AndroidManager::ShowChoiceLuckyChipBox !!!!!!!!!!!!!!!!!!!!");

		isLuckyChipPurchsing = false;
		if (SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby)
		{
			GameObject.Find ("tkLobbyManager").GetComponent<N_LobbyManager> ().isCheckingChipBoxSelection = false;
			GameObject.Find ("tkLobbyManager").GetComponent<N_LobbyManager> ().sendLobbyPopCheckReq ();
		}
	}

	public void ShowChoiceSpecialDayChipBox(CPopupBase obj)
	{
		Debug.LogWarning ("AndroidManager::ShowChoiceSpecialDayChipBox !!!!!!!!!!!!!!!!!!!!");

		if (SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby)
		{
			GameObject.Find ("tkLobbyManager").GetComponent<N_LobbyManager> ().sendLobbyPopCheckReq2 ();
		}
	}

	/// <summary>
	/// Sends the last account request at most once; the field is cleared whether or not one was
	/// waiting.
	/// </summary>
	public void sendBuyPacket()
	{
		Debug.Log ("sendBuyPacket ");
		if (buyPacket != null) {
			Debug.Log ("sendBuyPacket buyPacket");
			NetworkManager.SendPacketToGame (buyPacket);
		}
		buyPacket = null;
	}

	/// <summary>
	/// Account-balance request built by the purchase handlers when not in the lobby; sendBuyPacket
	/// resends it.
	/// </summary>
	MPCS_AccountReq buyPacket;

	/// <summary>
	/// Product id of the purchase under verification, set when a request is sent and read by
	/// InappResult and onEndGoldenBallPurchase, which resets it to 0.
	/// </summary>
	private int purchasedProductId = 0;

	/// <summary>
	/// Last credited amount from a purchase reply; InappResult and InappTestForceResult write it.
	/// </summary>
	private long account_real = 0;

	/// <summary>
	/// Confirms a credited order. The message must split on "||" into exactly two parts, platform
	/// and order id, or the coroutine ends. It waits for login, builds
	/// "usn||token||platform||orderId", checksums and Base64-encodes it like the purchase requests,
	/// and only logs the result.
	/// </summary>
	IEnumerator sendConfirm(string p_message)
	{
		string[] szData = p_message.Split (new string[]{"||"}, System.StringSplitOptions.None);
		if (szData.Length != 2) {
			yield break;
		}
		
		while (GlobalData.g_iUSN == 0) 
		{
			yield return 0;
		}
		
		string szRequest = string.Format ("{0}||{1}||{2}||{3}", GlobalData.g_iUSN, GlobalData.g_strLoginToken, szData [0], szData [1]);
		string checkSum = SHttpUtils.checkSum (szRequest);
		Debug.Log (string.Format ("--CheckSum : {0}", checkSum));
		
		string data = System.Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (szRequest));
		string sendStr = string.Format ("data={0}&checksum={1}", data, checkSum);
		
		mgasclient.Enq (MGASClient.MGASElement.Create ().SetController ("Payment/PaymentConfirm").AddBodyParam ("data", data).AddBodyParam ("checksum", checkSum).SetCallback ((MGASClient.RESULT result, string aText) => {
			Debug.Log ("sendConfirm : " + result + " " + aText);
		}));

		
		yield return null;
	}

	/// <summary>
	/// Rebuilds the stored list from the "payment" JSON, drops every record whose order id equals
	/// the given one, and writes the rest back, storing an empty string once nothing remains.
	/// Removal iterates over a copy because removing from a List while enumerating it throws.
	/// </summary>
	private void ClearPaymentLocalData(string p_order_id)
	{
		string szData = PlayerPrefs.GetString ("payment", string.Empty);
		NSLog (string.Format ("AndroidManager::ClearPaymentLocalData(string) Start => {0}", szData));
		if (string.IsNullOrEmpty (szData)) {
			return;
		}

		SimpleJSON.JSONNode node = SimpleJSON.JSONNode.Parse (szData);

		if (node != null) {

			PaymentLocalData _paymentLocalData = new PaymentLocalData();
			_paymentLocalData.listPaymentLocal = new List<PaymentLocal>();

			int nPaymentLocalCount = 0;

			JSONNode tempPaymentLocalData = node ["listPaymentLocal"];
			if (tempPaymentLocalData != null) {
				nPaymentLocalCount = tempPaymentLocalData.Count;
			}

			for (int i = 0; i < nPaymentLocalCount; i++) {

				PaymentLocal _paymentLocal = new PaymentLocal();
				
				_paymentLocal.iUSN = tempPaymentLocalData[i]["iUSN"].AsInt;
				_paymentLocal.strLoginToken = tempPaymentLocalData[i]["strLoginToken"].Value;
				_paymentLocal.iItemNo = tempPaymentLocalData[i]["iItemNo"].AsInt;
				_paymentLocal.strOrderID = tempPaymentLocalData[i]["strOrderID"].Value;
				_paymentLocal.strPayment = tempPaymentLocalData[i]["strPayment"].Value;
				_paymentLocal.strOrder_seq = tempPaymentLocalData[i]["strOrder_seq"].Value;
				_paymentLocal.strOrder_key = tempPaymentLocalData[i]["strOrder_key"].Value;
				_paymentLocal.strOS = tempPaymentLocalData[i]["strOS"].Value;

				_paymentLocalData.listPaymentLocal.Add(_paymentLocal);
			}

			List<PaymentLocal> removeLocalList = new List<PaymentLocal>(_paymentLocalData.listPaymentLocal);
			
			foreach (PaymentLocal _payment in removeLocalList)
			{
				if (_payment.strOrderID.Equals(p_order_id))
				{
					_paymentLocalData.listPaymentLocal.Remove(_payment);
				}
			}
					
			StringBuilder jsonString_write = new StringBuilder ();
			JsonWriter WR_jsonWriter = new JsonWriter (jsonString_write);
			WR_jsonWriter.Write (_paymentLocalData);
					
			if(_paymentLocalData.listPaymentLocal.Count==0)
			{
				PlayerPrefs.SetString("payment",string.Empty);
			}
			else
			{
				PlayerPrefs.SetString("payment",jsonString_write.ToString());
			}

			NSLog (string.Format ("AndroidManager::ClearPaymentLocalData(string) End => {0}", PlayerPrefs.GetString("payment",string.Empty)));
					
		}
	}
	/// <summary>
	/// Replays every stored purchase record to the server, one coroutine each, choosing the request
	/// by the record's strOS; any value other than "google" takes the Apple path. Records are not
	/// removed here; InappLocalResult deletes them once the server's code says the order is
	/// settled.
	/// </summary>
	public void SendPaymentLocalData()
	{
		string szData = PlayerPrefs.GetString ("payment",string.Empty);
		if (string.IsNullOrEmpty (szData)) {
			return;
		}
		SimpleJSON.JSONNode node = SimpleJSON.JSONNode.Parse (szData);
		
		if (node != null) {
			
			PaymentLocalData _paymentLocalData = new PaymentLocalData();
			_paymentLocalData.listPaymentLocal = new List<PaymentLocal>();
 
			int nPaymentLocalCount = 0;
 
			JSONNode tempPaymentLocalData = node ["listPaymentLocal"];
			if (tempPaymentLocalData != null) {
				nPaymentLocalCount = tempPaymentLocalData.Count;
			}
			for (int i = 0; i < nPaymentLocalCount; i++) {
				
				PaymentLocal _paymentLocal = new PaymentLocal();
				
				_paymentLocal.iUSN = tempPaymentLocalData[i]["iUSN"].AsInt;
				_paymentLocal.strLoginToken = tempPaymentLocalData[i]["strLoginToken"].Value;
				_paymentLocal.iItemNo = tempPaymentLocalData[i]["iItemNo"].AsInt;
				_paymentLocal.strOrderID = tempPaymentLocalData[i]["strOrderID"].Value;
				_paymentLocal.strPayment = tempPaymentLocalData[i]["strPayment"].Value;
				_paymentLocal.strOrder_seq = tempPaymentLocalData[i]["strOrder_seq"].Value;
				_paymentLocal.strOrder_key = tempPaymentLocalData[i]["strOrder_key"].Value;
				_paymentLocal.strOS = tempPaymentLocalData[i]["strOS"].Value;

				_paymentLocalData.listPaymentLocal.Add(_paymentLocal);
			}

			foreach (PaymentLocal _payment in _paymentLocalData.listPaymentLocal)
			{
				SEND_DATA sendData = new SEND_DATA();
				sendData.p_itemNo = _payment.iItemNo;
				sendData.strPayment = _payment.strPayment;
				sendData.p_pre_prder_seq = _payment.strOrder_seq;
				sendData.p_pre_order_key = _payment.strOrder_key;
				
				
				if(_payment.strOS.Equals("google"))
				{
					StartCoroutine(sendAndroidLocalData(sendData));
				}
				else
				{
					StartCoroutine(sendIOSLocalData(sendData));
				}
			}
		}

	}

	/// <summary>
	/// Resends a stored Google purchase using the current user number and token, not those saved in
	/// the record, and twelve fields. Only success is forwarded, through SendMessage, to
	/// InappLocalResult with the order id; other results are logged and the record stays for the
	/// next replay.
	/// </summary>
	IEnumerator sendAndroidLocalData(SEND_DATA p_sendData)
	{

		JSONNode node = JSONNode.Parse (p_sendData.strPayment);
		if (node != null) {
			
			InappPurchase _purchase = new InappPurchase ();
			_purchase.orderId = node ["Purchase"] ["orderId"].Value;
			_purchase.packageName = node ["Purchase"] ["packageName"].Value;
			_purchase.productId = node ["Purchase"] ["productId"].Value;
			_purchase.purchaseTime = System.Convert.ToInt64 (node ["Purchase"] ["purchaseTime"].Value);
			_purchase.purchaseState = node ["Purchase"] ["purchaseState"].AsInt;
			_purchase.purchaseToken = node ["Purchase"] ["purchaseToken"].Value;
			
			JsonWriterSettings settings = new JsonWriterSettings ();
			settings.PrettyPrint = false;
			
			StringBuilder jsonString = new StringBuilder ();
			JsonWriter jsonWriter = new JsonWriter (jsonString, settings);
			
			jsonWriter.Write (_purchase);
			
			byte paymentChase = 0;
			if (SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby) {
				paymentChase = LobbyManager.Instance.bGameType;
			}

			string szRequest = string.Format("{0}||{1}||{2}||{3}||{4}||{5}||{6}||{7}||{8}||{9}||{10}||{11}", 
			                                 GlobalData.g_iUSN, GlobalData.g_strLoginToken, p_sendData.p_itemNo,
			                                 _purchase.orderId, 
			                                 _purchase.purchaseTime, 
			                                 _purchase.purchaseToken, 
			                                 jsonString.ToString(),
			                                 node["Signature"].Value,
			                                 AndroidManager.Instance.GetDeviceID(),
			                                 p_sendData.p_pre_prder_seq, 
			                                 p_sendData.p_pre_order_key,paymentChase);
			string checkSum = SHttpUtils.checkSum (szRequest);
			Debug.Log (string.Format("--CheckSum : {0}", checkSum));
			
			
			string data = System.Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (szRequest));
			string sendStr = string.Format("data={0}&checksum={1}", data, checkSum);

			mgasclient.Enq (MGASClient.MGASElement.Create ().SetController ("Payment/PaymentGooglePlayOrder/v2").AddBodyParam ("data", data).AddBodyParam ("checksum", checkSum).SetCallback ((MGASClient.RESULT result, string aText) => {
				
				if (result == MGASClient.RESULT.SUCCESS) {
					Debug.Log ("결과 정상(sendAndroidLocalData) : " + aText);
					if (p_sendData.p_itemNo == 21) {
						LimmitedOfferPop.setTimeOfferTimeOff ();
					}
					if ((p_sendData.p_itemNo >= 83) && (p_sendData.p_itemNo <= 85)) {
						N_StarterStore.setTimeOfferTimeOff ();
					}
					if (this.gameObject) {
						SEND_RESULT  _result = new SEND_RESULT();
						_result.order_id = _purchase.orderId;
						_result.order_res = aText;
						
						this.gameObject.SendMessage ("InappLocalResult", _result);
					}
				} else {
					//실패
					Debug.Log ("payment error 33333 " + aText);
				}
			}));
		}

		yield return null;
	}

	/// <summary>
	/// Resends a stored App Store purchase with the same nine-field layout as sendIOSData; on
	/// success the transaction id goes to InappLocalResult as the order id, and any other result is
	/// ignored, so the record stays stored.
	/// </summary>
	IEnumerator sendIOSLocalData(SEND_DATA p_sendData)
	{

		JsonReader reader = new JsonReader (p_sendData.strPayment);
		InappPurchaseData_Ios inappData = reader.Deserialize<InappPurchaseData_Ios> ();
		
		if (inappData != null) {

			byte paymentChase = 0;
			if (SceneManager.Instance._eSceneState != SceneManager.eScene.CasinoLobby) {
				paymentChase = LobbyManager.Instance.bGameType;
			}
			
			string szRequest = string.Format("{0}||{1}||{2}||{3}||{4}||{5}||{6}||{7}||{8}", 
			                                 GlobalData.g_iUSN, GlobalData.g_strLoginToken, p_sendData.p_itemNo,
			                                 BASE64.base64_decode(inappData.receipt_data),
			                                 inappData.sandbox.Equals("Sandbox")?"Y":"N",
			                                 GetDeviceID(),
			                                 p_sendData.p_pre_prder_seq, 
			                                 p_sendData.p_pre_order_key,paymentChase);
			string checkSum = SHttpUtils.checkSum (szRequest);
			Debug.Log (string.Format("--CheckSum : {0}", checkSum));
			
			
			string data = System.Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (szRequest));
			string sendStr = string.Format("data={0}&checksum={1}", data, checkSum);

			mgasclient.Enq (MGASClient.MGASElement.Create ().SetController ("Payment/PaymentAppleStoreOrder/v2").AddBodyParam ("data", data).AddBodyParam ("checksum", checkSum).SetCallback ((MGASClient.RESULT result, string aText) => {
				
				if (result == MGASClient.RESULT.SUCCESS) {
					NSLog (string.Format ("AndroidManager::sendIOSLocalData(SEND_DATA) Payment/PaymentAppleStoreOrder/v2 : {0}", aText));
					if (p_sendData.p_itemNo == 21) {
						LimmitedOfferPop.setTimeOfferTimeOff ();
					}
					if ((p_sendData.p_itemNo >= 83) && (p_sendData.p_itemNo <= 85)) {
						N_StarterStore.setTimeOfferTimeOff ();
					}
					if (this.gameObject) {
						SEND_RESULT  _result = new SEND_RESULT();
						_result.order_id = inappData.transaction_id;
						_result.order_res = aText;
						
						this.gameObject.SendMessage("InappLocalResult",_result);
					}
				}
			}));
		}

		yield return null;
	}

	/// <summary>
	/// Only the exact string "true" counts as accepted and shows the delay message; anything else
	/// shows the failure message.
	/// </summary>
	public void evviniaPayComplete(string p_result)
	{
		if (p_result == "true") {
			CPopupManager.Instance.ShowMessageOk(StringPack.STRING_PAYMENT_DELAY_MSG);
		}else{
			CPopupManager.Instance.ShowMessageOk(StringPack.STRING_PAYMENT_FAILED);
		}
	}
	
	/// <summary>
	/// Settles replayed purchases. Code "00" clears the record for every listed order id and, for
	/// entries with a positive sequence and amount, updates the lobby balance and confirms the
	/// order. Codes "43" and "22" clear the record under the locally known order id without
	/// crediting anything. Any other code keeps the record, so the next SendPaymentLocalData tries
	/// again.
	/// </summary>
	void InappLocalResult(SEND_RESULT p_send_result)
	{
		NSLog("AndroidManager::InappLocalResult(SEND_RESULT) ...");
		NSLog (string.Format ("szOrderID : {0}", p_send_result.order_id));
		NSLog (string.Format ("szResult : {0}", p_send_result.order_res));


		
		JSONNode node = JSONNode.Parse (p_send_result.order_res);
		if (node != null) {
			
			string szCode = string.Empty;
			
			JSONNode conNode = node ["Result"] ["PROC_STAT"];
			if (conNode != null) {
				szCode = conNode.Value;
			}
			NSLog (string.Format ("AndroidManager::InappLocalResult(SEND_RESULT) => {0}", szCode));
			//결제 정상 처리 완료
			if (szCode.Equals ("00")) {
				int nArrayCount = 0;
				
				PlayerPrefs.SetInt ("isOrderBefore", 1);

				JSONArray array = node ["List"].AsArray;
				if (array != null) {
					nArrayCount = array.Count;
				}

				for (int i = 0; i < nArrayCount; i++) {
					int account_seq = 0;
					long account_real = 0;
					string szPlatForm = string.Empty;
					string szOrderID = string.Empty;
					
					JSONNode temp = array [i] ["account_seq_no"];
					if (temp != null) {
						account_seq = temp.AsInt;
					}
					
					JSONNode temp2 = array [i] ["account_real"];
					if (temp2 != null) {
						account_real = System.Convert.ToInt64((string)temp2);
					}
					
					JSONNode temp3 = array [i] ["pay_platform"];
					if (temp3 != null) {
						szPlatForm = temp3.Value;
					}
					
					JSONNode temp4 = array [i] ["order_id"];
					if (temp4 != null) {
						szOrderID = temp4.Value;
					}

					//update
					ClearPaymentLocalData(szOrderID);
					
					if (account_seq > 0 && account_real > 0) {


						if (SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby) {
							GlobalData.SetUserAccount (account_real, account_seq);
							PanelTopUIMenu panelTopMenu = AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu> ();
							if (panelTopMenu) {
								panelTopMenu.goUserProfile.GetComponent<CasinoProfile> ().UpdateMoney (GlobalData.g_lTotAccount);
							}
						}
						
						StartCoroutine ("sendConfirm", string.Format ("{0}||{1}",
						                                              szPlatForm,
						                                              szOrderID
						                                              )
						                );

					}

				}
			} else if (szCode.Equals ("43")) {
				NSLog (string.Format ("AndroidManager::InappLocalResult(SEND_RESULT) already payment {0}", p_send_result.order_id));
				//이미 결제 처리되었음
				ClearPaymentLocalData(p_send_result.order_id);

			} else if (szCode.Equals ("22")) {
				//code not exist . delete
				ClearPaymentLocalData(p_send_result.order_id);

			}
		}

		
	}

	/// <summary>
	/// Plugin pass-throughs for scheduling and clearing local notification alarms; without the
	/// plugin they do nothing.
	/// </summary>
	public void SetTimeBonus(long second)
	{
		if (CommonPlugin != null) 
		{
			CommonPlugin.Call ("SetTimeBonusAlam",second);
		}
	}

	public void SetDailyBonus()
	{
		if (CommonPlugin != null) 
		{
			CommonPlugin.Call ("SetDailyAlarm");
		}
	}

	public void ReleaseLocalNotification()
	{
		if (CommonPlugin != null) 
		{
			CommonPlugin.Call ("RealeseAlarm");
		}
	}

	/// <summary>
	/// Interstitial ad setup and display are handed to the activity; the two show calls differ only
	/// in the Java method they name.
	/// </summary>
	public void inittitialADInit()
	{
		if (CommonPlugin != null) 
		{
			Debug.Log ("Free Event Button Click1 - init ADmob!!!!");
			CommonPlugin.Call ("initIntertitialAD");
		}
	}

	public void watchingIntertitialAD1()
	{
		if (CommonPlugin != null) 
		{
			Debug.Log ("Free Event Button Click1 - ADMOB1111");
			CommonPlugin.Call ("showIntertitialAd1");
		}
	}

	public void watchingIntertitialAD2()
	{

		if (CommonPlugin != null) 
		{
			Debug.Log ("Free Event Button Click1 - ADMOB2222");
			CommonPlugin.Call ("showIntertitialAd2");
		}
	}

	/// <summary>
	/// The ad type is the text after the first "D" in the key. Example: "AD2" has "D" at index 1,
	/// leaving "2", so type 2 is sent and nButtonTimer2 is stamped; a key with no "D" keeps the
	/// whole string, since IndexOf returns -1. Only types 1 and 2 stamp a timer, and byte.Parse
	/// throws for text that is not a number from 0 to 255.
	/// </summary>
	public void inititialAdReward(string adRewardKey)
	{
		N_GData.instance.AdmobPopupCheck = false;
			
			int tStarIndex = adRewardKey.IndexOf("D");
			string lastNumber = adRewardKey.Substring(tStarIndex+1);
			
			Debug.LogWarning("~~3~~~~~~3~~~~~3~~~~~3~~3~~~~3~ :::::: " + adRewardKey + ":::::" + tStarIndex +":::::::"+lastNumber);
					
			NetworkManager.SendPacketToLobby (new LMCS_ADEVENT_SET_REQ(){HWord = 20491, LWord = 49188,
				nEventSeq = N_GData.instance.AdmobFreeEvent, bADType = byte.Parse(lastNumber)});
			
			if(int.Parse(lastNumber) == 1)
			{
				N_GData.instance.nButtonTimer1 = System.DateTime.Now;
			}
			else if(int.Parse(lastNumber) == 2)
			{
				N_GData.instance.nButtonTimer2 = System.DateTime.Now;
			}
	}


	/// <summary>
	/// Same report as inititialAdReward, but the type arrives as a number; the byte cast keeps only
	/// its low eight bits.
	/// </summary>
	public void AdRewardVungle(int adRewardKey)
	{
		N_GData.instance.AdmobPopupCheck = false;

		Instance.NSLog("~~3~~~~~~3~~~~~3~~~~~3~~3~~~~3~ :::::: " + adRewardKey +"%%%%%"+N_GData.instance.AdmobFreeEvent);
		
		NetworkManager.SendPacketToLobby (new LMCS_ADEVENT_SET_REQ(){HWord = 20491, LWord = 49188,
			nEventSeq = N_GData.instance.AdmobFreeEvent, bADType = (byte) adRewardKey});
		
		if(adRewardKey == 1)
		{
			N_GData.instance.nButtonTimer1 = System.DateTime.Now;
		}
		else if(adRewardKey == 2)
		{
			N_GData.instance.nButtonTimer2 = System.DateTime.Now;
		}
	}

	/// <summary>
	/// Needs an N_TopupFreeEvent in the scene and forwards the load status to it unchanged.
	/// </summary>
	public void IntertitialADLoader(string mLoad)
	{
		Debug.LogWarning("IntertitialADLoader : " + mLoad);
		
		N_TopupFreeEvent tN_Event = FindObjectOfType<N_TopupFreeEvent> ();
		tN_Event.ADmobLoadButtonSetting (mLoad);
	}
	
	/// <summary>
	/// Both daily-bonus requests carry the Facebook friend count with fixed packet words.
	/// </summary>
	public void DailyBonusInfo()
	{
		NetworkManager.SendPacketToLobby (new LMCS_ATTENDANCE_INFO_REQ(){HWord = 20490, LWord = 45136,
			nBuddyCount = N_GData.instance.facebookFriendsCount});
	}

	public void DailyBonusReward()
	{
		NetworkManager.SendPacketToLobby (new LMCS_ATTENDANCE_REWARD_REQ(){HWord = 20490, LWord = 45138,
			nBuddyCount = N_GData.instance.facebookFriendsCount});
		
	}

	/// <summary>
	/// Forwards all parameters unchanged to the plugin's SetAlarm; startIndex defaults to 0, and
	/// setPremiumAlramInterval is the caller here that passes it.
	/// </summary>
	public void SetAlarm(int alarmType,int reqCodeStart,int startTime,int repeatCount,int repeatInterval,int startIndex = 0)
	{
		Debug.Log ("SetAlarm " + alarmType + " reqCodeStart " + reqCodeStart + " repeatCount " + repeatCount + " startTime " + startTime + " repeatInterval " + repeatInterval);
		if (CommonPlugin != null) 
		{
			CommonPlugin.Call ("SetAlarm",alarmType,reqCodeStart,startTime,repeatCount,repeatInterval,startIndex);
		}
	}

	public void RealeseAlarm(int reqCode)
	{
		if (CommonPlugin != null) 
		{
			CommonPlugin.Call ("RealeseAlarm",reqCode);
		}
		Debug.Log ("RealeseAlarm " + reqCode);
	}

	/// <summary>
	/// Clears request codes 100, 101 and 102, the range the premium schedule starts from.
	/// </summary>
	public void realeseAllPremiumAlram()
	{
		for (int i = 100; i < 103; i++) {
			RealeseAlarm (i);
		}
	}

	/// <summary>
	/// Reports the crash with scene name, last game id, table number and user id, or "-1" when no
	/// UserID exists, then leaves the game through quitTimer.
	/// </summary>
	public void onAppCrash(string p_err)
	{
		Debug.Log ("onAppCrash $$$$$%%%%%%%%%%###########\n" + p_err);
		UserID myInfo = DataHelper.Instance ().Find<UserID>();
		crashReport.Report(string.Empty,512,111,
			string.Format ("{{\"error\":\"{0}\",\"scene\":\"{1}\",\"gametype\":\"{2}\",\"tableno\":\"{3}\",\"userid\":\"{4}\"}}", 
			               p_err,
			               Application.loadedLevelName, 
			               N_GData.instance.getLastGameId ().ToString (), 
			               N_GData.instance.getLastGameTableNo ().ToString(),
			               myInfo != null ? myInfo.id : "-1"
		               	)
			               );
		StartCoroutine(quitTimer());
	}

	/// <summary>
	/// Uploads a crash message saved under "CrashReport". Nothing is sent when that message or the
	/// device UUID is empty, and the request skips HMAC authentication. The saved message is
	/// cleared only by the success callback, so a failed upload is tried again on the next call.
	/// </summary>
	public void sendCrashReport()
	{
		string debugMsg = PlayerPrefs.GetString("CrashReport", string.Empty);

		Debug.Log("debugMsg\n" + debugMsg);
		if (string.IsNullOrEmpty(debugMsg)) {
			return;
		}

		string deviceId = string.Empty;
		deviceId = GetDeviceID();

		if (string.IsNullOrEmpty(deviceId)) {
			return;
		}

		mgasclient.Enq(MGASClient.MGASElement.Create()
		               .SetController("Log/ClientErrorLog").SkipHMACAuth()
		               .AddBodyParam("uuid", deviceId).AddBodyParam("error_message", debugMsg).AddBodyParam("log_type", 1)
		               .SetCallback(ApiLogClientErrorLogCallback)
		               );
	}

	/// <summary>
	/// Resolves the gateway host once and caches the first address as text. Dns.GetHostAddresses
	/// blocks the calling thread until resolution finishes, and a failed lookup throws instead of
	/// returning.
	/// </summary>
	public string getMGasHostAdd()
	{
		if (string.IsNullOrEmpty (mgasHostAdd)) {
			IPAddress[] ipAddresses = Dns.GetHostAddresses ("gateway.example");
			if(ipAddresses != null){
				mgasHostAdd =ipAddresses [0].ToString();
			}

		}
		return mgasHostAdd;
	}

	/// <summary>
	/// Waits 0.1 seconds after the crash report has been queued, then asks the activity to exit.
	/// </summary>
	IEnumerator quitTimer()
	{
		yield return new WaitForSeconds(0.1f);

		Debug.Log ("quitTimer ");

		callGameExit();
	}

	public void callGameExit()
	{
		if (CommonPlugin != null) 
		{
			CommonPlugin.Call ("exitGame");
		}
	}

	public void ApiLogClientErrorLogCallback(MGASClient.RESULT result, string text)
	{
		if (result == MGASClient.RESULT.SUCCESS) {
			Debug.Log ("crashSendResponse " + text);
			PlayerPrefs.SetString ("CrashReport", string.Empty);
		} else {
			Debug.Log ("crashSendResponseFail ");
		}
	}

	public void OnApplicationQuit()
	{
	}

	public void callSetWelComeBackAlarm()
	{
		if (CommonPlugin != null) 
		{
			CommonPlugin.Call ("SetWelComeBackAlam");
		}
	}

	/// <summary>
	/// Close handler for the golden ball success popup. In the lobby it asks
	/// Payment/ExtraItemChannel for game type 13 and, on success, loads that game and stores BLIND
	/// minus one as the step (BLIND 3 gives step 2). In Bingo the scene handler receives the
	/// product id. purchasedProductId is reset to 0 afterwards; the request body already holds its
	/// value, because AddBodyParam takes it when the request is built here.
	/// </summary>
	public void onEndGoldenBallPurchase(CPopupBase obj)
	{
		NSLog ("onEndGoldenBallPurchase - purchasedProductId : " + purchasedProductId);

		if (SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby) {

			mgasclient.Enq (MGASClient.MGASElement.Create ()
				.SetController ("Payment/ExtraItemChannel")
			        .SetParam (new MGASClient.MGASSetParam ((MGASClient.MGASElement el) => {
				if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty (GlobalData.g_strLoginToken)) {
					return false;
				}
				el.AddBodyParam ("usn", GlobalData.g_iUSN)
					.AddBodyParam ("login_token", GlobalData.g_strLoginToken);

				return true;
			}))
				.AddBodyParam ("game_type", 13)
				.AddBodyParam ("item_no", purchasedProductId)
				.SetCallback ((MGASClient.RESULT result, string text) => {

				if(result == MGASClient.RESULT.SUCCESS)
				{
					Debug.Log("onEndGoldenBallPurchase - " + text);

					JSONNode node = JSONNode.Parse(text);
					if(node != null)
					{
						FindObjectOfType<N_LobbyManager>().downLoadOrSetGame(13);

						N_GData.instance.bg_goldenBall_step = node["List"]["BLIND"].AsInt - 1;
					}

				}
				}));

			
		} else if (SceneManager.Instance._eSceneState == SceneManager.eScene.Bingo) {
			NSLog ("SceneManager.Instance._eSceneState == SceneManager.eScene.Bingo - purchasedProductId : " + purchasedProductId);
			NetworkManager.instance._CurrentSceneHandler.SendMessage ("onGoldenBallPurchaseSuccess", purchasedProductId);
		}

		purchasedProductId = 0;

	}

	/// <summary>
	/// The three-second fallback timer starts before the close packet is sent; if
	/// stopConnectCloseTimer is not called in that time, the money totals are synced from the
	/// server total and the game returns to the casino lobby.
	/// </summary>
	public void sendConnectClose()
	{
		StartCoroutine ("connectCloseTimer");
		MPCS_CONNECT_CLOSE_REQ _packet = new MPCS_CONNECT_CLOSE_REQ ();
		_packet.HWord = 1;
		_packet.LWord = 3;

		N_GData.instance.isGameQuiting = true;
		NetworkManager.SendPacketToGame (_packet);

		if (SceneManager.Instance.isStayGameScene () && NetworkManager.instance._CurrentSceneHandler != null) {
			NetworkManager.instance._CurrentSceneHandler.SendMessage ("onGameClose");
		}
	}

	public void stopConnectCloseTimer()
	{
		StopCoroutine ("connectCloseTimer");
	}

	IEnumerator connectCloseTimer()
	{
		yield return new WaitForSeconds (3f);

		GlobalData.tGAccountMoney = GlobalData.g_lTotAccount;
		GlobalData.tSTAccountMoney = GlobalData.g_lTotAccount;
		GlobalData.updateTopMoneyWithServerTotal ();
		
		NetworkManager.instance.OnGotoCasinoLobby ();

	}

	/// <summary>
	/// Shows at most one message box: if an object named PopupMessageBox already exists, the call
	/// returns without showing anything. The prefab is loaded from Resources, renamed so that check
	/// finds it, moved to the current UI camera's layer or else the LoginScene layer, and given the
	/// target and callback names. An empty second function gives an OK box, otherwise OK/Cancel;
	/// p_btImgType 1 swaps the OK button sprites.
	/// </summary>
	public void ShowMessageBox(MESSAGE_BOX_TYPE p_type, string p_szMessage, GameObject p_goTarget,
	                           string p_szFunction1,string p_szParam = "", string p_szFunction2 = "", int p_btImgType = 0)
	{
		GameObject m = GameObject.Find ("PopupMessageBox");
		if (m != null) {
			return;
		}
		GameObject goMessageBoxObj = Resources.Load("Atlas/MessageBox/PopupMessageBox") as GameObject;
		if(goMessageBoxObj) {
			GameObject notiWin = GameObject.Instantiate(goMessageBoxObj) as GameObject;
			if(notiWin) {

				notiWin.name = "PopupMessageBox";

				if(p_btImgType == 1)
				{
					UIButton _btn = notiWin.transform.Find("Btn_Ok").GetComponent<UIButton>();
					_btn.normalSprite = "popup_Btn_fanpage_1";
					_btn.pressedSprite = "popup_Btn_fanpage_2";
				}

				if(UICamera.currentCamera)
				{
					SHttpUtils.ChangeLayersRecursively(notiWin.transform, UICamera.currentCamera.gameObject.layer);
				}
				else
				{
					SHttpUtils.ChangeLayersRecursively(notiWin.transform, LayerMask.NameToLayer("LoginScene"));
				}

				MessageBox mb = notiWin.GetComponent<MessageBox>();
				if(mb) {

					mb.m_mbType = p_type;
					mb.m_goTarget = p_goTarget;
					mb.m_szMessage = p_szMessage;
					mb.m_szFunctionOk = p_szFunction1;
					mb.m_szFunctionCancel = p_szFunction2;
					mb.m_szParam = p_szParam;

					if(string.IsNullOrEmpty(p_szFunction2)) {
						mb.ShowOk();
					}
					else {
						mb.ShowOkCancel();
					}

					if(SceneManager.Instance != null && SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby)
					{
						PopupManager.Instance.addTk2dBlock(notiWin);
					}

				}
			}
		}
	}

	/// <summary>
	/// Order matters: the login type is forgotten, the connection for the current scene is closed,
	/// profile and global data are reset, the Login scene is set, and only then is Facebook logged
	/// out.
	/// </summary>
	public void gotoLogin()
	{

		Instance.evviniaLogout();

		PlayerPrefs.DeleteKey ("LoginType");

		if (SceneManager.Instance._eSceneState == SceneManager.eScene.CasinoLobby) {
			NetworkManager.instance.DisconnectFromLobby (); 
		} else {
			NetworkManager.instance.DisconnectFromGame (); 
		}
		AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu> ().goUserProfile.GetComponent<CasinoProfile> ().InitProfile ();
		GlobalData.InitData();
		SceneManager.Instance.SetScene (SceneManager.eScene.Login);

		FB.LogOut();

		if (mgasclient != null) {
			
		}
	}
}
