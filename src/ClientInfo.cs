/*
 * Runs the client's start-up chain from one shared instance. A country code picks the language
 * type, then an Initialize/v4 request is sent. If that request fails, it is retried against the
 * beta address and then against addresses fetched from the never-die URL. A good reply fills
 * BASIC_INFO, passes a required/recommended version gate and supplies the CDN root. From that
 * root, initDownUrl fetches gi.txt, and cachingInit then queues basic info, tournament info, the
 * on/off switches and, through Continue2, the version file that drives DownloadScene.
 * GlobalDefine's URL fields, N_GData.instance and PlayerPrefs keys such as sl, cdnurl, PROXY_LIMIT
 * and RecommendUpdate carry state between these steps and between runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.IO;

using UnityEngine;

using Facebook.Unity;

using JsonFx.Json;

using static MGASClient;
using SimpleJSON;

/// <summary>
/// Several public methods here (sendBasicInfoLog, MarketMove, moveGamePage, StartDownloadScene) are
/// handed to ShowMessageBox as name strings together with this gameObject. Renaming one of them
/// means changing every string that names it.
/// </summary>
public class ClientInfo : MonoBehaviour
{
    /// <summary>
    /// Filled lazily by Instance and reused after that.
    /// </summary>
    private static ClientInfo	_instance;

    public static int loadingIntervalTime = 10;

    public static ClientInfo Instance
    {
        get
        {
            // Unity's overloaded bool test on a component is also false once the component is
            // destroyed. A destroyed instance is therefore looked up or recreated instead of being
            // returned.
            if (!_instance)
            {
                // An existing ClientInfo in the loaded scenes is preferred, so one placed in a
                // scene keeps its wired UI references.
                _instance = FindObjectOfType(typeof(ClientInfo)) as ClientInfo;
                if (!_instance)
                {
                    // Only when no ClientInfo exists is a bare GameObject made. Its UI fields stay
                    // null, and SetUISlider, SetUILabel and SetLoadingSprite check for null before
                    // using them.
                    var obj = new GameObject("ClientInfo");
                    _instance = obj.AddComponent(typeof(ClientInfo)) as ClientInfo;
                    // Keeps the created component alive across later scene loads, including the
                    // LoadingScene reloads done by sendBasicInfoLog.
                    DontDestroyOnLoad(_instance);
                    // Outside the asset-bundle build, the packed-prefab scene is added on top, but
                    // only if the build can stream that scene.
                    if (!GlobalDefine._isAssetBundleScene && Application.CanStreamedLevelBeLoaded("cnc_PackedPrefab"))
                    {
                        Application.LoadLevelAdditive("cnc_PackedPrefab");
                    }
                }
            }
            
            return _instance;
        }
    }

    public bool     isMgasServiceKeyExist;

    /// <summary>
    /// Starts at 1, the EN value of LANG_LIST. It stays 1 when the country code is missing or is
    /// not one that ClientInfo_Request maps.
    /// </summary>
    public int      _nLangType = 1;

    // _nLangType's numbers, as the country code sets them when the client starts.
    public enum LANG_LIST
    {
        EN = 1,
        CN = 2,
        HK = 4,
        JP = 7,
    }

    /// <summary>
    /// CHK has the same value, 4, as LANG_LIST.HK. Continue2 compares with the literal 4 when it
    /// picks the "chk" version file.
    /// </summary>
    public enum LANGUAGE_TYPE
    {
        CHK = 4,
    }

    /// <summary>
    /// The download UI. DownloadScene and OnLoadFromCacheOrDownloadProgress write
    /// _uiLoadingMsgTxt.Text and _uiSlider.value directly, so these need to be assigned before a
    /// bundle download runs.
    /// </summary>
    public UISlider         _uiSlider;
    public UILabel          _uiLabelDownload;
    public N_SysFontText    _uiLoadingMsgTxt;
    public GameObject       _goLoadingSprite;

    int siteKey = 1;
    /// <summary>
    /// Plain read/write wrapper over siteKey, which defaults to 1.
    /// </summary>
    public int _nSiteKey
    {
        set { siteKey = value; }
        get { return siteKey; }
    }

    /// <summary>
    /// Holds the lists filled by parseInfoDataSimple and parseInfoData. The version gate,
    /// MarketMove and the server setup read BASIC_INFO[0], so a parse must have added an entry
    /// before those run.
    /// </summary>
    public CLIENT_INFO  _client_info=new CLIENT_INFO();

    long _shareBonus = 500;
    /// <summary>
    /// Read-only here; it stays 500 unless another member of this class assigns _shareBonus.
    /// </summary>
    public long shareBonus
    {
        get{ return _shareBonus; }
    }

    /// <summary>
    /// Read by GetSeasonName: 0 gives "Normal", 1 gives "Winter", and any other value also gives
    /// "Normal".
    /// </summary>
    public int _nSeasonsLobbyNum = 0;
    private void Awake()
    {
    }

    /// <summary>
    /// Maps the language type to the platform number that goes as the fourth URI parameter of
    /// Initialize/v4. Types 2 and 4 give 1, type 7 gives 11, and anything else gives 2. For
    /// example, the default type 1 sends 2, and a JP country code (type 7) sends 11.
    /// </summary>
    public int GetPlatform()
    {
        int nRst = 1;
        if(_nLangType == 2 || _nLangType == 4)
        {
            nRst = 1;
        }
        else if(_nLangType == 7)
        {
            nRst = 11;
        }
        else
        {
            nRst = 2;
        }
        return nRst;
    }

    /// <summary>
    /// Three-letter language tag used in the version file name and in the on/off ranking key. Types
    /// 2 and 4 give "chn", type 7 gives "jpn", and every other type gives "eng".
    /// </summary>
    public string GetLanguageName()
    {
        string nRst = "eng";

        if (_nLangType == 2 || _nLangType == 4)
        {
            nRst = "chn";
        }
        else if (_nLangType == 7)
        {
            nRst = "jpn";
        }

        return nRst;
    }

    /// <summary>
    /// The OS path segment of the version URL built in Continue2. It is fixed to "android".
    /// </summary>
    public string GetOSName()
    {
        string nRst = "android";
        return nRst;
    }

    public string GetSeasonName()
    {
        string nRst = "Normal";
        if (_nSeasonsLobbyNum == 0) 
        {
            nRst = "Normal";
        }
        else if (_nSeasonsLobbyNum == 1)
        {
            nRst = "Winter"; 
        }   
        
        return nRst;
    }

    /// <summary>
    /// Upper-case counterpart of GetOSName, also fixed.
    /// </summary>
    public string GetOSUpperName()
    {
        string nRst = "ANDROID";

        return nRst;
    }

    /// <summary>
    /// Filled by parseInfoData with one element per VIP_INFO entry. The same index in both arrays
    /// belongs to the same VIP entry, matching the order of the VIP_DATA list.
    /// </summary>
    public int[]    vipAutoSpinCnt;
    public int[]    vipBetStepLimmit;
    public long vipStartPoint;
    public long vipTargetPoint;
    /// <summary>
    /// Index into strlang used only by RotateLanguage. It does not touch _nLangType.
    /// </summary>
    private int lang=0;
    /// <summary>
    /// Steps through strlang and wraps around. From 0 it returns "English"; from 3 ("Japanese") it
    /// wraps to 0 and returns "Default Language".
    /// </summary>
    public string RotateLanguage()
    {
        lang = (lang + 1) % strlang.Length;
        return strlang[lang];
    }

    string[] strlang = new string[] { "Default Language", "English", "Chinese", "Japanese" };

    /// <summary>
    /// Set by initDownUrl when it queues gi.txt. parseInfoData checks it so that gi.txt is not
    /// requested a second time.
    /// </summary>
    private bool startLoadingGlobalInfo;
    /// <summary>
    /// Raw text of the last successful Initialize reply. ContinueForUpdateRecommendCancel parses it
    /// again after the recommended-update box.
    /// </summary>
    private string initStrData = string.Empty;
    /// <summary>
    /// Second path segment of every globalinfo URL built in this class.
    /// </summary>
    private string szAssetBundleFolder = "assetbundle";

    /// <summary>
    /// Start of the chain. It sets the language from the device country, resets N_GData, and
    /// initializes GlobalDefine, AndroidManager and StringPack. The Initialize/v4 request is queued
    /// only after these, because it reads GlobalDefine._svcType and AndroidManager's bundle
    /// version.
    /// </summary>
    public void ClientInfo_Request()
    {
        // The country code comes as JSON text, for example {"country":"JP"}, which sets type 7. An
        // empty string, text that does not parse, or a node without "country" leaves _nLangType
        // unchanged.
        string _jsonCountryCode = AndroidManager.Instance.GetCountryCode();

        if (!string.IsNullOrEmpty(_jsonCountryCode))
        {
            SimpleJSON.JSONNode _node = SimpleJSON.JSONNode.Parse(_jsonCountryCode);
            if (_node != null)
            {
                string _strCountryCode = string.Empty;

                JSONNode _nodeCountry = _node["country"];
                if (_nodeCountry != null)
                {
                    _strCountryCode = _nodeCountry.Value;

                    // US and GB give 1; CN and TW give 2; HK gives 4; JP gives 7. Any other code
                    // keeps the current value.
                    switch (_strCountryCode)
                    {
                        case "US":
                        case "GB":
                        {
                            _nLangType = 1;
                            break;
                        }
                        case "CN":
                        case "TW":
                        {
                            _nLangType = 2;
                            break;
                        }
                        case "HK":
                        {
                            _nLangType = 4;

                            break;
                        }
                        case "JP":
                        {
                            // Unlike the other cases, this one writes through the shared Instance
                            // rather than through this object.
                            Instance._nLangType = 7;
                            break;
                        }
                        default:
                        break;
                    }
                }
            }
        }
        	
        N_GData.instance.resetData();
		
        GlobalDefine.Initialize();
        AndroidManager.Instance.Initialize();
        StringPack.Initialize();
		        
        Debug.Log("!!!!!!!!!!!!!");
        // URI parameters go in this order: random string, service type, bundle version, platform.
        // The request skips HMAC auth, waits at most 15 seconds, and answers to
        // InitializeCallbackA. Every retry below uses the same callback, so each retry re-enters
        // that method.
        AndroidManager.Instance.mgasclient.Enq(
            MGASElement.Create().
            SetController("/Initialize/v4").
            AddURiParam(AndroidManager.Instance.GetRandomString()).
            AddURiParam(GlobalDefine._svcType).
            AddURiParam(AndroidManager.Instance.GetBundleVersion()).
            AddURiParam(GetPlatform()).
            SkipHMACAuth().
            SetTimeout(15).
            SetCallback(InitializeCallbackA)
            );
    }

    /// <summary>
    /// Handles failover for Initialize. In REAL and MARKET builds a failed reply first retries
    /// against the beta address; if ResetApiUrl refuses that, it goes on to the never-die address.
    /// Every other case hands the reply to InitializeCallback and records which address answered.
    /// </summary>
    private void InitializeCallbackA(MGASClient.RESULT result, string text)
    {
        Debug.Log("GlobalDefine._My_Developer == " + GlobalDefine._My_Developer);
        Debug.Log("GASClient.RESULT.SUCCESS " + result.ToString());
        if (result != MGASClient.RESULT.SUCCESS)
        {
            // Failover happens only in REAL and MARKET builds. In other builds a failure goes
            // straight to InitializeCallback, which starts from the saved proxy list.
            if (GlobalDefine._My_Developer == MY_DEVELOPER.REAL ||
                GlobalDefine._My_Developer == MY_DEVELOPER.MARKET)
            {
                // Remembers the address that just failed so the crash report can name it.
                string _strPreviousGS = AndroidManager.Instance.mgasclient.ApiUrl;
                // The same request is resent to the beta address. If it fails again, this method
                // runs again and asks ResetApiUrl for the beta address once more.
                if (AndroidManager.Instance.mgasclient.ResetApiUrl(GlobalDefine._szApiUrlBeta + "/api/FullHouseCasino"))
                {
                    AndroidManager.Instance.crashReport.Report("Initialize/v4", (int)LOG_TYPE.OPERATION, (int)LOG_ID.LOG_CONNCETION_S_A_2_B, string.Format("{{\"domain\":\"{0}\",\"available network\":\"{1}\"}}", _strPreviousGS, AndroidManager.Instance.InternetReachability()));
                    AndroidManager.Instance.mgasclient.Enq(
                        MGASElement.Create().
                        SetController("/Initialize/v4").
                        AddURiParam(AndroidManager.Instance.GetRandomString()).
                        AddURiParam(GlobalDefine._svcType).
                        AddURiParam(AndroidManager.Instance.GetBundleVersion()).
                        AddURiParam(GetPlatform()).
                        SkipHMACAuth().
                        SetTimeout(15).
                        SetCallback(InitializeCallbackA)
                        );
                }
                else
                {
                    // Reached when ResetApiUrl returns false for the beta address. The failure is
                    // reported, and then the never-die address is tried.
                    AndroidManager.Instance.crashReport.Report("Initialize/v1", (int)LOG_TYPE.OPERATION, (int)LOG_ID.LOG_CONNCETION_S_A_2_S_S, string.Format("{{\"domain\":\"{0}\",\"available network\":\"{1}\"}}", _strPreviousGS, AndroidManager.Instance.InternetReachability()));

                    // An empty never-die address skips the fetch and goes straight to
                    // NeverDieFailCallback.
                    if (!string.IsNullOrEmpty(GlobalDefine._szApiUrlNeverDie))
                    {
                        AndroidManager.Instance.simplewebclient.Enq(
                        SimpleWebClient.Element.Create()
                        .SetURL(GlobalDefine._szApiUrlNeverDie)
                        .SetCallback(delegate(SimpleWebClient.RESULT result2, JSONNode response2)
                        {
                            if (result2 == SimpleWebClient.RESULT.SUCCESS)
                            {

                                NeverDieCallback(response2);
                            }
                            else
                            {
                                NeverDieFailCallback();
                            }
                        })
                        );
                    }
                    else
                    {
                        NeverDieFailCallback();
                    }
                }

                // Ends here so that a failed reply in these builds reaches InitializeCallback only
                // through the retry, NeverDieCallback or NeverDieFailCallback.
                return;
            }
        }

        // A success in any build, or a failure outside REAL and MARKET. The report ID then depends
        // on whether the serving address equals the alpha address.
        InitializeCallback(result, text);
        if (AndroidManager.Instance.mgasclient.ApiUrl == GlobalDefine._szApiUrlAlpha)
        {            
            AndroidManager.Instance.crashReport.Report("Initialize/v1", (int)LOG_TYPE.OPERATION, (int)LOG_ID.LOG_OPERATION_S_1, string.Format("{{\"domain\":\"{0}\",\"available network\":\"{1}\"}}", AndroidManager.Instance.mgasclient.ApiUrl, AndroidManager.Instance.InternetReachability()));
        }
        else
        {
            AndroidManager.Instance.crashReport.Report("Initialize/v1", (int)LOG_TYPE.OPERATION, (int)LOG_ID.LOG_OPERATION_S_2, string.Format("{{\"domain\":\"{0}\",\"available network\":\"{1}\"}}", AndroidManager.Instance.mgasclient.ApiUrl, AndroidManager.Instance.InternetReachability()));
        }
    }
    /// <summary>
    /// Reads the never-die reply. "p" replaces the alpha address and "s" replaces the beta address;
    /// a missing key keeps the old value. A null node returns without queuing anything or showing a
    /// box.
    /// </summary>
    private void NeverDieCallback(JSONNode node)
    {
        if (node == null)
        {
            return;
        }
        
        if (node["p"] != null)
        {
            GlobalDefine._szApiUrlAlpha = node["p"].Value;
        }
        
        if (node["s"] != null)
        {
            GlobalDefine._szApiUrlBeta = node["s"].Value;
        }

        // Clearing the never-die address makes it one-shot. A later failure that reaches the check
        // in InitializeCallbackA goes straight to NeverDieFailCallback.
        GlobalDefine._szApiUrlNeverDie = string.Empty;

        // If ResetApiUrl refuses the new primary, the chain ends through NeverDieFailCallback.
        if (AndroidManager.Instance.mgasclient.ResetApiUrl(GlobalDefine._szApiUrlAlpha + "/api/FullHouseCasino"))
        {
            AndroidManager.Instance.mgasclient.Enq(
                MGASElement.Create().
                SetController("/Initialize/v4").
                AddURiParam(AndroidManager.Instance.GetRandomString()).
                AddURiParam(GlobalDefine._svcType).
                AddURiParam(AndroidManager.Instance.GetBundleVersion()).
                AddURiParam(GetPlatform()).
                SkipHMACAuth().
                SetTimeout(15).
                SetCallback(InitializeCallbackA)
            );
        }
        else
        {
            NeverDieFailCallback();
        }
    }
    /// <summary>
    /// Turns a dead end in failover into an ordinary failure, so InitializeCallback takes its
    /// saved-proxy path.
    /// </summary>
    private void NeverDieFailCallback()
    {
        InitializeCallback(MGASClient.RESULT.GENERAL_FAIL, "never die fail");
    }

    /// <summary>
    /// On success, this checks PROC_STAT, fills BASIC_INFO, stores the client IP and proxy list,
    /// applies the MARKET version gate and passes the reply to parseInfoDataSimple2 for the CDN
    /// step. A non-"00" status shows the server message and stops. On failure, it falls back to the
    /// stored CDN root and the saved proxy list.
    /// </summary>
    private void InitializeCallback (MGASClient.RESULT result, string text)
    {
        if (result == MGASClient.RESULT.SUCCESS)
        {
            // Kept so the recommend-cancel path can rerun parseInfoDataSimple2 on the same text.
            initStrData = text;
            Debug.Log("InitializeCallback => " + text);
            JSONNode node = SimpleJSON.JSONNode.Parse(text);
            JSONNode jNode = null;

            if (node != null)
            {
                jNode = node["List"];
            }

            // Without a "List" node, the status check and the IP and proxy handling are skipped,
            // and flow goes straight to the version check below.
            if (jNode != null)
            {
                string _strResultCode = string.Empty;
                string _strResultMsg = string.Empty;

                JSONNode _nodeResult = node["Result"]["PROC_STAT"];
                if(_nodeResult != null)
                {
                    _strResultCode = _nodeResult.Value;
                }
                
                JSONNode _nodeMsg = node["Result"]["PROC_MSG"];
                if(_nodeMsg != null)
                {
                    _strResultMsg = _nodeMsg.Value;
                }

                // Only the status text "00" continues start-up. Any other text, including an empty
                // one when PROC_STAT is missing, takes the message-box branch.
                if(_strResultCode.Equals("00"))
                {
                    parseInfoDataSimple(text);

                    if (node["ClientIP"] != null)
                    {
                        IPAddress _address = null;
                        try
                        {
                            _address = IPAddress.Parse(node["ClientIP"].Value); 
                        }
                        catch (Exception e)
                        {
                        }

                        // Reset to 0 first, so an unparsable address or an IPv6 address leaves 0.
                        // The empty catch keeps a malformed ClientIP from stopping start-up.
                        N_GData.instance.dwPublicIP = 0;

                        if (_address != null && _address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                        {
                            byte [] _addr = _address.GetAddressBytes();
                             
                            // Packs the IPv4 bytes starting from index 3, so byte 0 ends up
                            // lowest. Bytes 1,2,3,4 go 0x04, then 0x0403, then 0x040302, then
                            // 0x04030201.
                            for (int i = 3; i >= 0; i--)
                            {
                                N_GData.instance.dwPublicIP = N_GData.instance.dwPublicIP << 8;
                                N_GData.instance.dwPublicIP = N_GData.instance.dwPublicIP | _addr[i];
                            }
                        }

                        Debug.Log("ClientInfo::InitializeCallback(MGASClient.RESULT, string) client ip = " + N_GData.instance.dwPublicIP);
                    }
                    
                    Debug.Log("node[PROXY_LIST] " + jNode["PROXY_LIST"].ToString());
                    
                    //서버 제한 핑타임 PlayerPref 에 저장
                    if(jNode["PROXY_LIMIT"] != null) {
                        PingCheck.limitPingTime = jNode["PROXY_LIMIT"].AsLong;
                        PlayerPrefs.SetString("PROXY_LIMIT", PingCheck.limitPingTime.ToString());
                    }

                    if(jNode["PROXY_LIST"] != null)
                    {
                        //프록시 정보 PlayerPref 로 저장
                        PlayerPrefs.SetString("sl", jNode["PROXY_LIST"].ToString());
                    
                        // The list is turned into plain hosts by removing quotes and brackets and
                        // splitting on commas. For example, ["a","b"] becomes "a" and "b".
                        String[] sl = jNode["PROXY_LIST"].ToString().Replace("\"","").Replace("[","").Replace("]","").Split(new String[] { "," },StringSplitOptions.None);
                
                        if(sl != null && sl.Length > 0)
                        {
                            if (GlobalDefine._My_Developer == MY_DEVELOPER.MARKET ||
                                GlobalDefine._My_Developer == MY_DEVELOPER.REAL)
                            {
                                // REAL and MARKET builds copy the stored "FASTEST" value into
                                // fastestServerIP before the new ping check starts.
                                N_GData.instance.fastestServerIP = PlayerPrefs.GetString("FASTEST");
                            }

                            // Replaces any PingCheck that AndroidManager already holds, then runs
                            // it on the split host list.
                            AndroidManager.Instance.pingcheck = new PingCheck(sl);
                            AndroidManager.Instance.pingcheck.Run();
                        }
                    }
                    else
                    {
                        //프록시 정보 제거
                        PlayerPrefs.SetString("sl", "[]");
                    }
                }
                else
                {
                    // Error path: literal backslash-n sequences in PROC_MSG are turned into real
                    // line breaks for the box.
                    if(_nodeResult != null)
                    {
                        _strResultCode = _nodeResult.Value;
                    }

                    _nodeMsg = node["Result"]["PROC_MSG"];
                    if(_nodeMsg != null)
                    {
                        _strResultMsg = _nodeMsg.Value;
                        _strResultMsg = _strResultMsg.Replace("\\n", "\n");
                    }

                    Debug.Log("결과 에러코드 => " + _strResultCode);
                    if( _strResultMsg != null ) {
                        Debug.Log("msg = " + _strResultMsg);
                    }

                    // LINK, when present, replaces gamePageUrl. OK on the box then calls
                    // moveGamePage, which opens that page and quits.
                    JSONNode _nodelink = jNode["LINK"];
                    if(_nodelink != null)
                    {
                        gamePageUrl = _nodelink.Value;
                    }
                    AndroidManager.Instance.ShowMessageBox(MESSAGE_BOX_TYPE.MB_OK, _strResultMsg, this.gameObject, "moveGamePage", string.Empty, string.Empty, 1);
                    // Stops the chain: there is no version gate and no CDN step after a non-"00"
                    // status.
                    return;
                }
            }
            // System.Version compares each dotted part as a number, so "1.2.9" is lower than
            // "1.2.10". Both the bundle version and the BASIC_INFO[0] strings need this dotted
            // numeric form.
            System.Version clientVersion = new System.Version(AndroidManager.Instance.GetBundleVersion());
            System.Version androidVersionEssential = new System.Version(_client_info.BASIC_INFO[0].android_version);
            System.Version androidVersionRecommend = new System.Version(_client_info.BASIC_INFO[0].android_version_recommend);

            Debug.Log(string.Format("{0} / essential : {1}, recommend : {2}\r\n{3} : {4}", clientVersion.ToString(), androidVersionEssential.ToString(), androidVersionRecommend.ToString(), _client_info.BASIC_INFO[0].essential_message, _client_info.BASIC_INFO[0].recommend_message));
            // The version gate applies only to MARKET builds. If the client is below the essential
            // version, the box's OK calls MarketMove, and the return keeps the client from going
            // any further.
            if (GlobalDefine._My_Developer == MY_DEVELOPER.MARKET)
            {
                if (androidVersionEssential != null && clientVersion.CompareTo(androidVersionEssential) < 0)
                {
                    AndroidManager.Instance.ShowMessageBox(MESSAGE_BOX_TYPE.MB_OK, _client_info.BASIC_INFO[0].essential_message, this.gameObject, "MarketMove", string.Empty, string.Empty, 0);
                    return;
                }
                else if (androidVersionRecommend != null && clientVersion.CompareTo(androidVersionRecommend) < 0)
                {
                    // A suggested update is not shown again within 12 hours of the last
                    // postponement. ContinueForUpdateRecommendCancel writes that time when the
                    // player dismisses the box.
                    bool isRecentlyPostponed = false;
                    if (PlayerPrefs.HasKey("RecommendUpdate"))
                    {
                        DateTime lastUpdate = new DateTime();
                        // Stored text that does not parse counts as not postponed, so the box is
                        // shown.
                        if (DateTime.TryParse(PlayerPrefs.GetString("RecommendUpdate"), out lastUpdate))
                        {
                            TimeSpan span = DateTime.Now - lastUpdate;
                            // For example, a postponement 11 hours ago suppresses the box, while
                            // one 12.5 hours ago lets it show again.
                            if (span.TotalHours < 12)
                            {
                                isRecentlyPostponed = true;
                            }
                        }
                    }

                    if (!isRecentlyPostponed)
                    {
                        // OK calls MarketMove, and the other named method is
                        // ContinueForUpdateRecommendCancel. The return means the CDN step then
                        // runs only from that method.
                        AndroidManager.Instance.ShowMessageBox(MESSAGE_BOX_TYPE.MB_OK, _client_info.BASIC_INFO[0].recommend_message, this.gameObject, "MarketMove", string.Empty, "ContinueForUpdateRecommendCancel", 0);
                        return;
                    }
                }
            }
            // Reached with no gate, with the version high enough, or within 12 hours of a
            // postponement. It moves on to the CDN root.
            parseInfoDataSimple2(text);
        }
        else
        {
            // Null makes initDownUrl use the stored "cdnurl" or a default derived from the current
            // CDN URL.
            initDownUrl(null);

            // The proxy list that the last successful reply saved, or empty if none was ever
            // saved.
            string _strLastProxyList = PlayerPrefs.GetString("sl", string.Empty);
            Debug.Log("ClientInfo::InitializeCallback load sl = " + _strLastProxyList);

            // Parse only checks that the saved text is JSON. The split below removes the brackets
            // and quotes from the raw text before the entries are passed to PingCheck.
            JSONNode _nodeRecon = JSONNode.Parse(_strLastProxyList);

            if (_nodeRecon != null)
            {
                //서버 제한 핑타임 PlayerPref 에서 불러오기
                long.TryParse(PlayerPrefs.GetString("PROXY_LIMIT", "600"), out PingCheck.limitPingTime);

                // The same strip-and-split as the success path. For the saved "[]", the result is
                // one empty string, because Split on text with no comma returns a single element.
                String[] sl = _strLastProxyList.Replace("\"", "").Replace("[", "").Replace("]", "").Split(new String[] { "," }, StringSplitOptions.None);
                
                if (sl != null && sl.Length > 0)
                {
                    if (GlobalDefine._My_Developer == MY_DEVELOPER.MARKET ||
                        GlobalDefine._My_Developer == MY_DEVELOPER.REAL)
                    {
                        N_GData.instance.fastestServerIP = PlayerPrefs.GetString("FASTEST");
                    }

                    AndroidManager.Instance.pingcheck = new PingCheck(sl);
                    AndroidManager.Instance.pingcheck.Run();
                }
            }
        }
    }

    /// <summary>
    /// After 60 seconds, shows the "- 100" network box, whose OK calls sendBasicInfoLog. The
    /// StopCoroutine calls by the same name cancel it while it waits.
    /// </summary>
    IEnumerator basicInfoTimeCheck()
    {
        yield return new WaitForSeconds(60);

        AndroidManager.Instance.ShowMessageBox(MESSAGE_BOX_TYPE.MB_OK, StringPack.STRING_CHECK_NET_CONDITION + " - 100",
                    this.gameObject, "sendBasicInfoLog", string.Empty, string.Empty, 0);
    }

    /// <summary>
    /// Restores the three API addresses to their Org values, undoing any replacement or clearing
    /// done by NeverDieCallback, and then reloads LoadingScene.
    /// </summary>
    public void sendInitializeLog()
    {
        GlobalDefine._szApiUrlAlpha = GlobalDefine._szApiUrlAlphaOrg;
        GlobalDefine._szApiUrlBeta = GlobalDefine._szApiUrlBetaOrg;
        GlobalDefine._szApiUrlNeverDie = GlobalDefine._szApiUrlNeverDieOrg;

        Application.LoadLevel("LoadingScene");
    }

    /// <summary>
    /// Same steps as sendInitializeLog. This is the name the network-error boxes in this class pass
    /// as their OK method.
    /// </summary>
    public void sendBasicInfoLog()
    {
        GlobalDefine._szApiUrlAlpha = GlobalDefine._szApiUrlAlphaOrg;
        GlobalDefine._szApiUrlBeta = GlobalDefine._szApiUrlBetaOrg;
        GlobalDefine._szApiUrlNeverDie = GlobalDefine._szApiUrlNeverDieOrg;

        Application.LoadLevel("LoadingScene");
    }

    /// <summary>
    /// Returns how far the point has moved through its VIP band. With start 100, end 300 and point
    /// 150, it gives 50/200 = 0.25. When no band is found, it returns 1.
    /// </summary>
    public float getLvPersent(long p_lvPoint)
    {
        VIP_DATA _vipdata;
        _vipdata = AndroidManager.Instance.sqlitemanager.GetVipDataByPoint(p_lvPoint);
        if(_vipdata != null)
        {
            return (float)(p_lvPoint - _vipdata.start_point) / (float)(_vipdata.end_point - _vipdata.start_point);
        }
        else
        {
            return 1f;
        }
    }

    void ContinueForUpdateRecommendCancel()
    {
        // The parse queues the version request through initDownUrl and cachingInit, so only the
        // postponement time is recorded here; the stored timestamp is what the 12-hour
        // postponement check in InitializeCallback reads.
        parseInfoDataSimple2(initStrData);
        // DateTime.Now.ToString uses the current culture, and the 12-hour check reads the value
        // back with DateTime.TryParse in that same culture.
        PlayerPrefs.SetString("RecommendUpdate", DateTime.Now.ToString());
    }

    /// <summary>
    /// Fetches {ftp}/assetbundle/version/android/{dn_version}/{language}.txt, cached under the
    /// language key. A JSON object reply sets up the bundle info, then starts the bundle download
    /// or loads ManagerScene; MARKET builds also start preLogin.
    /// </summary>
    void Continue2()
    {
        string downloadBasicFolder = "assetbundle";

        string language = GetLanguageName();
        // Hong Sollevia shares "chn" text with mainland China and Taiwan elsewhere, but uses its own
        // "chk" version file for bundles.
        if (_nLangType == 4)
        {
            language = "chk";
        }

        Debug.Log("version down start ");
        AndroidManager.Instance.simplewebclient.Enq(
            SimpleWebClient.Element.Create()
            .SetURL(
                string.Format(
                    "{0}/{1}/version/{2}/{3}/{4}.txt"
                    , GlobalDefine._szFtpUrl
                    , downloadBasicFolder
                    , GetOSName()
                    , GlobalDefine._name_dn_version
                    , language
                  )
            )
            .CachingKey(language)
            .SetCallback(delegate(SimpleWebClient.RESULT result, JSONNode response)
            {
                // A failed request or a response that is not an object shows the network error box.
                if (result != SimpleWebClient.RESULT.SUCCESS || !(response is SimpleJSON.JSONClass))
                {
                    AndroidManager.Instance.ShowMessageBox(MESSAGE_BOX_TYPE.MB_OK, StringPack.STRING_CHECK_NET_CONDITION + " - 100",
                        this.gameObject, "sendBasicInfoLog", string.Empty, string.Empty, 0);
                    return;
                }
                Debug.Log("version response " + response.ToString());
                AndroidManager.Instance.bundleManager.SetupBundleInfo((SimpleJSON.JSONClass)response);
                // In the asset-bundle build, DownloadScene runs. Otherwise ManagerScene is loaded
                // additively through the bundle manager.
                if (GlobalDefine._isAssetBundleScene)
                {
                    Debug.Log("Continue2 ::: 1");
                    StartDownloadScene();
                }
                else
                {
                    Debug.LogWarning("Continue2 ::: 1 - 1");
                    StartCoroutine(AndroidManager.Instance.bundleManager.LoadLevelAddScene("ManagerScene"));
                }
                
                // Comes after the version file so that pre-login follows bundle setup. preLogin
                // itself does nothing unless LoadingScene is the current level.
                if (GlobalDefine._My_Developer == MY_DEVELOPER.MARKET)
                {
                    preLogin();
                }
            })
            );
    }

    /// <summary>
    /// The two logs only print URLs; the request actually queued is globalinfo/{dn_version}/bi.bin,
    /// cached under "basic_info". On success, the timer is stopped, the SQLite data is initialized
    /// under that same name and the offer seqs are read. initTournamentInfo is queued right after,
    /// whatever the result.
    /// </summary>
    private void getBasicInfo()
    {
        Debug.Log("BasicInfoGet URL : " + string.Format("{0}/api/etc/casinoBasicInfoGet.asp?phoneRegId={1}&svcType={2}&clientVer={3}&platform={4}", 
            GlobalDefine._szApiUrl, 
            AndroidManager.Instance.GetDeviceID(), 
            GlobalDefine._svcType, 
            AndroidManager.Instance.GetBundleVersion(),
            GetPlatform().ToString()));
        Debug.Log("BasicInfoGet URL : " + GlobalDefine._szApiUrl + "/api/FullHouseCasino/BasicInfo");
        // Overwrites the CDN URL that initDownUrl set. A later initDownUrl(null) derives its
        // default from this value.
        GlobalDefine._szCDNUrl = "http://cdn.game.example";

        AndroidManager.Instance.simplewebclient.Enq(
            SimpleWebClient.Element.Create()
            .SetURL(
                string.Format(
                    "{0}/{1}/globalinfo/{2}/bi.bin"
                    , GlobalDefine._szFtpUrl
                    , szAssetBundleFolder
                    , GlobalDefine._name_dn_version
                  )
            )
            .CachingKey("basic_info")
            .SetTimeout(10)
            .SetCallback(delegate(SimpleWebClient.RESULT result, JSONNode response)
            {
                if (result == SimpleWebClient.RESULT.SUCCESS)
                {
                    // Stops the 60-second timer so its network box does not appear after the data
                    // has arrived.
                    StopCoroutine("basicInfoTimeCheck");

                    AndroidManager.Instance.sqlitemanager.Init("basic_info", null);
                    N_GData.instance.androidProductIds = AndroidManager.Instance.sqlitemanager.GetAllOfferListSeq();
                }
                else
                {
                    AndroidManager.Instance.ShowMessageBox(MESSAGE_BOX_TYPE.MB_OK, StringPack.STRING_CHECK_NET_CONDITION + " - 101",
                        this.gameObject, "sendBasicInfoLog", string.Empty, string.Empty, 0);
                }
            })
            );

        initTournamentInfo();
    }

    /// <summary>
    /// Fetches tournamentInfo.txt, cached under its own key. A failure leaves tournaPrizeInfo
    /// unchanged and shows nothing.
    /// </summary>
    private void initTournamentInfo()
    {
        AndroidManager.Instance.simplewebclient.Enq(
            SimpleWebClient.Element.Create()
            .SetURL(
                string.Format(
                    "{0}/{1}/globalinfo/tournamentInfo.txt"
                    , GlobalDefine._szFtpUrl
                    , szAssetBundleFolder
                  )
            )
            .CachingKey("tournamentInfo")
            .SetTimeout(10)
            .SetCallback(delegate(SimpleWebClient.RESULT result, JSONNode response)
            {
                if (result == SimpleWebClient.RESULT.SUCCESS)
                {
                    N_TournamentInfoPop.tournaPrizeInfo = response;
                }
            })
            );
    }

    //GetBasicInfo 실패했을때!!!!!!!!!!!
    void didFailBasicInfo()
    {
        // Same timer stop and "- 100" box as the other basic-info failure paths.
        StopCoroutine("basicInfoTimeCheck");

        AndroidManager.Instance.ShowMessageBox(MESSAGE_BOX_TYPE.MB_OK, StringPack.STRING_CHECK_NET_CONDITION + " - 100",
                     this.gameObject, "sendBasicInfoLog", string.Empty, string.Empty, 0);
    }

    /// <summary>
    /// Builds one BASIC_INFO from the upper-case keys under "List", only when PROC_STAT is "00". It
    /// appends, so each successful Initialize adds another entry while all readers use index 0.
    /// </summary>
    void parseInfoDataSimple(string p_item)
    {

        Debug.Log("parseInfoData => " + p_item);

        SimpleJSON.JSONNode node = SimpleJSON.JSONNode.Parse(p_item);

        if (node != null)
        {
            string _strResultCode = string.Empty;
            string _strResultMsg = string.Empty;

            JSONNode _nodeResult = node["Result"]["PROC_STAT"];
            if (_nodeResult != null)
            {
                _strResultCode = _nodeResult.Value;
            }

            JSONNode _nodeMsg = node["Result"]["PROC_MSG"];
            if (_nodeMsg != null)
            {
                _strResultMsg = _nodeMsg.Value;
            }

            Debug.Log("결과 에러코드 => " + _strResultCode);

            if (_strResultCode.Equals("00"))
            {
                //base_info
                BASIC_INFO info = new BASIC_INFO();

                JSONNode _nodeInfo;
                _nodeInfo = node["List"]["ANDROID_VERSION"];
                if (_nodeInfo != null)
                {
                    info.android_version = _nodeInfo.Value;
                }

                _nodeInfo = node["List"]["ANDROID_REC_VERSION"];
                if (_nodeInfo != null)
                {
                    info.android_version_recommend = _nodeInfo.Value;
                }

                _nodeInfo = node["List"]["ANDROID_MARKET"];
                if (_nodeInfo != null)
                {
                    info.android_market = _nodeInfo.Value;
                }

                // Only type 2 reads the CN messages. Hong Sollevia (type 4) falls through to the
                // English messages.
                if (Instance._nLangType == 2)
                {
                    _nodeInfo = node["List"]["FORCE_MSG_CN"];
                    if (_nodeInfo != null)
                    {
                        info.essential_message = _nodeInfo.Value;
                    }

                    _nodeInfo = node["List"]["REC_MSG_CN"];
                    if (_nodeInfo != null)
                    {
                        info.recommend_message = _nodeInfo.Value;
                    }
                }
                else if (Instance._nLangType == 7)
                {
                    _nodeInfo = node["List"]["FORCE_MSG_JP"];
                    if (_nodeInfo != null)
                    {
                        info.essential_message = _nodeInfo.Value;
                    }

                    _nodeInfo = node["List"]["REC_MSG_JP"];
                    if (_nodeInfo != null)
                    {
                        info.recommend_message = _nodeInfo.Value;
                    }
                }
                else
                {
                    _nodeInfo = node["List"]["FORCE_MSG_EN"];
                    if (_nodeInfo != null)
                    {
                        info.essential_message = _nodeInfo.Value;
                    }

                    _nodeInfo = node["List"]["REC_MSG_EN"];
                    if (_nodeInfo != null)
                    {
                        info.recommend_message = _nodeInfo.Value;
                    }
                }

                _nodeInfo = node["List"]["GAME_SERVER_DOMAIN"];
                if (_nodeInfo != null)
                {
                    info.game_serverip = _nodeInfo.Value;
                    // The server domain is stored both in the entry and as the origin lobby
                    // address in N_GData.
                    N_GData.instance.originLobbyIP = _nodeInfo.Value;
                }

                _nodeInfo = node["List"]["GAME_SERVER_PORT"];
                if (_nodeInfo != null)
                {
                    // With tVer 0, the server's port is used; otherwise the stored "ServerPort" is
                    // used, with 0 when none is stored. game_port is set only inside this branch,
                    // so a missing GAME_SERVER_PORT leaves it at the BASIC_INFO default.
                    if (N_GData.instance.tVer == 0)
                    {
                        N_GData.instance.lobbyPort = _nodeInfo.AsInt;
                    }
                    else
                    {
                        N_GData.instance.lobbyPort = PlayerPrefs.GetInt("ServerPort", 0);
                    }

                    info.game_port = N_GData.instance.lobbyPort;
                }

                Debug.Log("game server info : " + info.game_serverip + ":" + info.game_port);

                _nodeInfo = node["List"]["ONOFF_YN"];
                if (_nodeInfo != null)
                {
                    // ONOFF_YN, read as an integer, becomes the crash report log level.
                    AndroidManager.Instance.crashReport.SetLogLevel(_nodeInfo.AsInt);
                }
                
                _client_info.BASIC_INFO.Add(info);
            }
        }
    }

    /// <summary>
    /// Passes List.GAME_DOWNLOAD_URL to initDownUrl. If there is no such node, nothing is queued
    /// and the start-up chain goes no further from this call.
    /// </summary>
    void parseInfoDataSimple2(string p_item)
    {

        Debug.Log("parseInfoData2 => " + p_item);

        SimpleJSON.JSONNode node = SimpleJSON.JSONNode.Parse(p_item);

        if (node != null)
        {
            JSONNode list = node["List"];
            JSONNode downloadUrl = list["GAME_DOWNLOAD_URL"];
            if (downloadUrl != null)
            {
                initDownUrl(downloadUrl.Value);
            }
        }
    }

    /// <summary>
    /// Chooses the CDN root. A non-empty argument is stored under "cdnurl". An empty one falls back
    /// to the stored "cdnurl", or to the current CDN URL cut at its last slash, so "root/x/y" gives
    /// "root/x". It then builds the FTP base, marks global info as started and fetches gi.txt with
    /// a 10-second timeout.
    /// </summary>
    public void initDownUrl(string p_url)
    {
        if (string.IsNullOrEmpty(p_url))
        {
            // The current CDN URL needs at least one '/' here, because the cut runs up to
            // LastIndexOf('/').
            string _default = GlobalDefine._szCDNUrl.Substring(0, GlobalDefine._szCDNUrl.LastIndexOf('/'));
            p_url = PlayerPrefs.GetString("cdnurl", _default);
        }
        else
        {
            PlayerPrefs.SetString("cdnurl", p_url);
        }

        // Every later globalinfo, version and bundle URL in this class is built on this base.
        GlobalDefine._szFtpUrl = string.Format("{0}/publish/fullhousecasino", p_url);
        GlobalDefine._szCDNUrl = p_url;

        Debug.Log("game_download_url " + GlobalDefine._szFtpUrl);

        startLoadingGlobalInfo = true;

        AndroidManager.Instance.simplewebclient.Enq(
            SimpleWebClient.Element.Create()
            .SetURL(
                string.Format(
                    "{0}/{1}/globalinfo/{2}/gi.txt"
                    , GlobalDefine._szFtpUrl
                    , szAssetBundleFolder
                    , GlobalDefine._name_dn_version
                  )
            )
            .SetTimeout(10)
            .SetCallback(delegate(SimpleWebClient.RESULT result, JSONNode response)
            {
                if (result == SimpleWebClient.RESULT.SUCCESS)
                {
                    Debug.Log("GI1 " + response.ToString());
                    // A live gi.txt sets the caching info and marks the CDN as reachable before
                    // cachingInit queues the next requests.
                    AndroidManager.Instance.simplewebclient.SetCachingInfo(response);
                    AndroidManager.Instance.simplewebclient.isCanConnectCDN = true;
                    cachingInit();
                }
                else
                {
                    Debug.Log("GI2 " + response.ToString());
                    // On failure, the caching info saved earlier is used with the CDN marked as
                    // unreachable. Without any saved info, the "- 100" network box is shown
                    // instead.
                    JSONNode _cachingInfo = AndroidManager.Instance.simplewebclient.getSavedCachingInfo();
                    if (_cachingInfo != null)
                    {
                        AndroidManager.Instance.simplewebclient.SetCachingInfo(_cachingInfo);
                        AndroidManager.Instance.simplewebclient.isCanConnectCDN = false;
                        cachingInit();
                    }
                    else
                    {
                        AndroidManager.Instance.ShowMessageBox(MESSAGE_BOX_TYPE.MB_OK, StringPack.STRING_CHECK_NET_CONDITION + " - 100",
                                        this.gameObject, "sendBasicInfoLog", string.Empty, string.Empty, 0);
                    }
                }
            })
            );
    }

    /// <summary>
    /// Queues the basic info, tournament info and version file (through getBasicInfo and
    /// Continue2), then global_onoff.txt. Each missing switch key keeps the current N_GData value.
    /// initEvvinia runs on every successful on/off reply, after the login flag is set.
    /// </summary>
    private void cachingInit()
    {
        getBasicInfo();
        Continue2();

        AndroidManager.Instance.simplewebclient.Enq(
            SimpleWebClient.Element.Create()
            .SetURL(
                string.Format(
                    "{0}/{1}/globalinfo/global_onoff.txt"
                    , GlobalDefine._szFtpUrl
                    , szAssetBundleFolder
                  )
            )
            .CachingKey("global_onoff")
            .SetCallback(delegate(SimpleWebClient.RESULT onoffResult, JSONNode onoffResponse)
            {
                if (onoffResult == SimpleWebClient.RESULT.SUCCESS)
                {
                    JSONNode _nodeInfo;
                    // The key IS_MEMORIKI_LOGINON feeds isEvviniaLoginOn. Only the value 1 turns
                    // it on.
                    _nodeInfo = onoffResponse["IS_MEMORIKI_LOGINON"];
                    if (_nodeInfo != null)
                    {
                        N_GData.instance.isEvviniaLoginOn = (_nodeInfo.AsInt == 1);
                    }

                    AndroidManager.Instance.initEvvinia();

                    _nodeInfo = onoffResponse["IS_MEMORIKI_PAYON"];
                    if (_nodeInfo != null)
                    {
                        N_GData.instance.isMemorikiStoreOn = (_nodeInfo.AsInt == 1);
                    }

                    // The key is built from the language, for example "eng_RANKING_BLOCK". Hong
                    // Sollevia looks up the "chn" key.
                    if (onoffResponse[GetLanguageName() + "_RANKING_BLOCK"] != null)
                    {
                        StringPack.STRING_RANKING_BLOCKED = onoffResponse[GetLanguageName() + "_RANKING_BLOCK"].Value;
                    }

                    _nodeInfo = onoffResponse["EVENT_NOTI"];
                    if (_nodeInfo != null)
                    {
                        N_GData.instance.isEventNoti = (_nodeInfo.AsInt == 1);
                    }

                    if (onoffResponse["JACKPOT_NOTI_INTERVAL"] != null)
                    {
                        N_GData.instance.jackpotNotificationInterval = onoffResponse["JACKPOT_NOTI_INTERVAL"].AsInt;
                    }

                    if (onoffResponse["JACKPOT_NOTI_POP_DESTROY"] != null)
                    {
                        N_GData.instance.jackpotNotificationPopupDestroy = onoffResponse["JACKPOT_NOTI_POP_DESTROY"].AsInt;
                    }

                    if (onoffResponse["SPEED_TEST"] != null)
                    {
                        AndroidManager.Instance.bundleManager.speedDataCollectionUrl = onoffResponse["SPEED_TEST"].Value;
                    }

                    if (onoffResponse["CONNECTION_LOG_LEVEL"] != null)
                    {
                        N_GData.instance.connectionLogLevel = onoffResponse["CONNECTION_LOG_LEVEL"].AsInt;
                    }

                    if (onoffResponse["BINGO_GOLDENLINE"] != null)
                    {
                        // Any nonzero value turns the golden line on; 0 turns it off.
                        N_GData.instance.isGoldenLine = (onoffResponse["BINGO_GOLDENLINE"].AsInt == 0) ? false : true;
                    }
                }
            })
            );
    }

    /// <summary>
    /// Parses the text, stops the basic-info timer when the text is JSON, and hands the node to the
    /// overload below.
    /// </summary>
    void parseInfoData(string p_item)
    {

        Debug.Log("parseInfoData => " + p_item);

        SimpleJSON.JSONNode node = SimpleJSON.JSONNode.Parse(p_item);

        if (node != null)
        {
            StopCoroutine("basicInfoTimeCheck");
            parseInfoData(node);
        }  
    }

    /// <summary>
    /// Reads a lower-case keyed reply. With proc_stat "00", it fills BASIC_INFO, the offer lists,
    /// time bonuses, VIP, level and game-level data, and the product IDs, and fetches gi.txt unless
    /// initDownUrl already started it. All lists are appended to, not cleared.
    /// </summary>
    void parseInfoData(JSONNode node)
    {
        string _strResultCode = string.Empty;
        string _strResultMsg = string.Empty;

        JSONNode _nodeResult = node["proc_stat"];
        if (_nodeResult != null)
        {
            _strResultCode = _nodeResult.Value;
        }

        JSONNode _nodeMsg = node["proc_msg"];
        if (_nodeMsg != null)
        {
            _strResultMsg = _nodeMsg.Value;
        }
        Debug.Log("결과 에러코드 => " + _strResultCode);

        if (_strResultCode.Equals("00"))
        {
            int basicCount = 0;
            int evt = 0;
            int bonus = 0;

            JSONNode _nodeevent = node["EVENT_DATA"];
            if (_nodeevent != null)
            {
                // The invite limit comes from the first EVENT_DATA entry and is converted with
                // Convert.ToInt32.
                CasinoInvite.inviteBonusMaxCnt = System.Convert.ToInt32(_nodeevent[0]["daily_invite_limit"].Value);
            }

            //base_info
            JSONNode _nodebase_info = node["BASIC_INFO"];
            if (_nodebase_info != null)
            {
                basicCount = _nodebase_info.Count;
            }

            // Skipped when initDownUrl has already queued gi.txt, so cachingInit is not started
            // twice from the same reply.
            if (!startLoadingGlobalInfo)
            {
                AndroidManager.Instance.simplewebclient.Enq(
                SimpleWebClient.Element.Create()
                .SetURL(
                    string.Format(
                        "{0}/{1}/globalinfo/{2}/gi.txt"
                        , GlobalDefine._szFtpUrl
                        , szAssetBundleFolder
                        , GlobalDefine._name_dn_version
                      )
                )
                .SetTimeout(10)
                .SetCallback(delegate(SimpleWebClient.RESULT result, JSONNode response)
                {
                    if (result == SimpleWebClient.RESULT.SUCCESS)
                    {
                        AndroidManager.Instance.simplewebclient.SetCachingInfo(response);
                        cachingInit();
                        AndroidManager.Instance.simplewebclient.isCanConnectCDN = true;
                    }
                    else
                    {
                        JSONNode mbinfo = AndroidManager.Instance.simplewebclient.getSavedCachingInfo();
                        if (mbinfo != null)
                        {
                            AndroidManager.Instance.simplewebclient.isCanConnectCDN = false;
                            AndroidManager.Instance.simplewebclient.SetCachingInfo(mbinfo);
                            cachingInit();
                        }
                        else
                        {
                            AndroidManager.Instance.ShowMessageBox(MESSAGE_BOX_TYPE.MB_OK, StringPack.STRING_CHECK_NET_CONDITION + " - 100",
                                this.gameObject, "sendBasicInfoLog", string.Empty, string.Empty, 0);
                        }
                    }
                })
                );
            }

            // Only CN and EN messages are read here. Every language type other than 2, including
            // 7, gets the EN messages.
            for (int i = 0; i < basicCount; i++)
            {
                BASIC_INFO info = new BASIC_INFO();

                JSONNode _nodeinfo;
                _nodeinfo = _nodebase_info[i]["api_version"];
                if (_nodeinfo != null)
                {
                    info.api_version = _nodeinfo.Value;
                }

                _nodeinfo = _nodebase_info[i]["android_version"];

                if (_nodeinfo != null)
                {
                    info.android_version = _nodeinfo.Value;
                }

                _nodeinfo = _nodebase_info[i]["android_rec_version"];
                if (_nodeinfo != null)
                {
                    info.android_version_recommend = _nodeinfo.Value;
                }

                _nodeinfo = _nodebase_info[i]["android_market"];
                if (_nodeinfo != null)
                {
                    info.android_market = _nodeinfo.Value;
                }

                if (Instance._nLangType == 2)
                {
                    _nodeinfo = _nodebase_info[i]["force_msg_cn"];
                    if (_nodeinfo != null)
                    {
                        info.essential_message = _nodeinfo.Value;
                    }

                    _nodeinfo = _nodebase_info[i]["rec_msg_cn"];
                    if (_nodeinfo != null)
                    {
                        info.recommend_message = _nodeinfo.Value;
                    }
                }
                else
                {
                    _nodeinfo = _nodebase_info[i]["force_msg_en"];
                    if (_nodeinfo != null)
                    {
                        info.essential_message = _nodeinfo.Value;
                    }

                    _nodeinfo = _nodebase_info[i]["rec_msg_en"];
                    if (_nodeinfo != null)
                    {
                        info.recommend_message = _nodeinfo.Value;
                    }
                }

                _client_info.BASIC_INFO.Add(info);
            }

            JSONNode _nodeproduct = node["ALL_OFFER_LIST"];
            if (_nodeproduct != null)
            {
                // Replaces the product ID array with one "seq" per ALL_OFFER_LIST entry, in list
                // order.
                N_GData.instance.androidProductIds = new string[_nodeproduct.Count];

                for (int i = 0; i < _nodeproduct.Count; i++)
                {
                    N_GData.instance.androidProductIds[i] = (string)_nodeproduct[i]["seq"];
                }
            }
            //offer_list
            JSONNode _nodeoffer = node["BASIC_OFFER_LIST"];
            if (_nodeoffer != null)
            {
                evt = _nodeoffer.Count;
            }

            for (int i = 0; i < evt; i++)
            {
                OFFER_LIST offer = new OFFER_LIST();

                JSONNode _nodeinfo;
                _nodeinfo = _nodeoffer[i]["seq"];

                if (_nodeinfo != null)
                {
                    offer.seq = _nodeinfo.AsInt;
                }

                _nodeinfo = _nodeoffer[i]["item_name"];
                if (_nodeinfo != null)
                {
                    offer.item_name = _nodeinfo.Value;
                }

                _nodeinfo = _nodeoffer[i]["item_price"];
                if (_nodeinfo != null)
                {
                    offer.item_price = _nodeinfo.AsFloat;
                }

                _nodeinfo = _nodeoffer[i]["item_info"];
                if (_nodeinfo != null)
                {
                    offer.item_info = _nodeinfo.Value;
                }

                _nodeinfo = _nodeoffer[i]["bonus_ratio"];
                if (_nodeinfo != null)
                {
                    offer.item_ratio = _nodeinfo.AsInt;
                }
                _client_info.OFFER_LIST.Add(offer);
            }

            //EVENT_OFFER
            JSONNode _nodeeventoffer = node["EVENT_OFFER"];
            // Each EVENT_OFFER entry goes into EVENT_OFFER and also into OFFER_LIST.
            if (_nodeeventoffer != null)
            {
                evt = _nodeeventoffer.Count;
            }

            for (int i = 0; i < evt; i++)
            {
                OFFER_LIST offer = new OFFER_LIST();

                JSONNode _nodeinfo;
                _nodeinfo = _nodeeventoffer[i]["seq"];
                if (_nodeinfo != null)
                {
                    offer.seq = _nodeinfo.AsInt;
                }

                _nodeinfo = _nodeeventoffer[i]["item_name"];
                if (_nodeinfo != null)
                {
                    offer.item_name = _nodeinfo.Value;
                }

                _nodeinfo = _nodeeventoffer[i]["item_price"];
                if (_nodeinfo != null)
                {
                    offer.item_price = _nodeinfo.AsFloat;
                }

                _nodeinfo = _nodeeventoffer[i]["item_info"];
                if (_nodeinfo != null)
                {
                    offer.item_info = _nodeinfo.Value;
                }

                _nodeinfo = _nodeeventoffer[i]["bonus_ratio"];
                if (_nodeinfo != null)
                {
                    offer.item_ratio = _nodeinfo.AsInt;
                }

                _client_info.EVENT_OFFER.Add(offer);
                // The same OFFER_LIST object sits in both lists, so a change made through one list
                // is seen through the other.
                _client_info.OFFER_LIST.Add(offer);
            }

            //god_bonus
            JSONNode _nodegodbonus = node["TIME_BONUS"];
            if (_nodegodbonus != null)
            {
                bonus = _nodegodbonus.Count;
            }

            // One TIME_BONUS per entry, with its type, money and connect seconds.
            for (int i = 0; i < bonus; i++)
            {
                TIME_BONUS info = new TIME_BONUS();

                JSONNode _nodeinfo;
                _nodeinfo = _nodegodbonus[i]["bonus_type"];
                if (_nodeinfo != null)
                {
                    info.bonus_type = _nodeinfo.AsInt;
                }

                _nodeinfo = _nodegodbonus[i]["bonus_money"];
                if (_nodeinfo != null)
                {
                    info.bonus_money = _nodeinfo.AsLong;
                }

                _nodeinfo = _nodegodbonus[i]["connect_second"];
                if (_nodeinfo != null)
                {
                    info.connect_second = _nodeinfo.AsInt;
                }

                _client_info.TIMEBONUS_LIST.Add(info);
            }

            JSONNode _nodeviplottoInfo = node["VIP_INFO"];
            if (_nodeviplottoInfo != null)
            {
                Debug.Log(" vip Data  " + _nodeviplottoInfo.ToString());
                // Both arrays are replaced with arrays sized to VIP_INFO, while VIP_DATA keeps
                // growing across calls.
                vipAutoSpinCnt = new int[_nodeviplottoInfo.Count];
                vipBetStepLimmit = new int[_nodeviplottoInfo.Count];
                for (int i = 0; i < _nodeviplottoInfo.Count; i++)
                {
                    VIP_DATA vipdata = new VIP_DATA();
                    vipAutoSpinCnt[i] = _nodeviplottoInfo[i]["auto_spin_limit"].AsInt;
                    vipBetStepLimmit[i] = _nodeviplottoInfo[i]["bet_step_limit"].AsInt;
                    vipdata.auto_spin_limit = vipAutoSpinCnt[i];
                    vipdata.bet_step_limit = vipBetStepLimmit[i];
                    vipdata.daily_chip_bonus = _nodeviplottoInfo[i]["daily_chip_bonus"].AsInt;
                    vipdata.daily_level_bonus = _nodeviplottoInfo[i]["daily_level_bonus"].AsInt;
                    vipdata.end_point = _nodeviplottoInfo[i]["end_point"].AsLong;
                    vipdata.payment_level_bonus = _nodeviplottoInfo[i]["payment_level_bonus"].AsInt;
                    vipdata.share_bonus_ratio = _nodeviplottoInfo[i]["share_bonus_ratio"].AsInt;
                    vipdata.start_point = _nodeviplottoInfo[i]["start_point"].AsLong;
                    vipdata.time_bonus_reset_cnt = _nodeviplottoInfo[i]["time_bonus_reset_cnt"].AsInt;
                    vipdata.quest_bonus_ratio = _nodeviplottoInfo[i]["quest_bonus_ratio"].AsInt;

                    _client_info.VIP_DATA.Add(vipdata);

                }
            }

            JSONNode _nodelevelInfo = node["LEVEL_INFO"];
            if (_nodelevelInfo != null)
            {
                for (int i = 0; i < _nodelevelInfo.Count; i++)
                {
                    LEVEL_DATA levdata = new LEVEL_DATA();
                    levdata.std_level = _nodelevelInfo[i]["std_level"].AsInt;
                    levdata.start_point = _nodelevelInfo[i]["start_point"].AsLong;
                    levdata.end_point = _nodelevelInfo[i]["end_point"].AsLong;
                    levdata.levelup_bonus = _nodelevelInfo[i]["levelup_bonus"].AsLong;
                    levdata.vip_level = _nodelevelInfo[i]["vip_level"].AsInt;

                    _client_info.LEVEL_DATA.Add(levdata);
                }
            }

            JSONNode _nodeglevelInfo = node["GAME_LEVEL_INFO"];
            if (_nodeglevelInfo != null)
            {
                for (int i = 0; i < _nodeglevelInfo.Count; i++)
                {
                    GLEVEL_DATA levdata = new GLEVEL_DATA();
                    levdata.game_level = _nodeglevelInfo[i]["game_level"].AsInt;
                    levdata.start_point = _nodeglevelInfo[i]["start_point"].AsLong;
                    levdata.end_point = _nodeglevelInfo[i]["end_point"].AsLong;
                    levdata.bonus_point = _nodeglevelInfo[i]["bonus_point"].AsLong;
                    levdata.bonus_chip = _nodeglevelInfo[i]["bonus_chip"].AsInt;

                    _client_info.GLEVEL_DATA.Add(levdata);
                }
            }

            if (node["RANK_REWARD_INFO"] != null)
            {
                // Stored as the raw JSON array, not as typed records.
                _client_info.rank_reward_info = node["RANK_REWARD_INFO"].AsArray;
            }
        }
    }

    /// <summary>
    /// Runs only while LoadingScene is loaded. LoginType 1 destroys LoadingBF. LoginType 2 marks
    /// pre-login in progress and starts Facebook. Any other value, including 0 when the key was
    /// never stored, clears both flags and destroys LoadingBF.
    /// </summary>
    public void preLogin()
    {
        Debug.Log("PreLogin ::: 1");
        if (Application.loadedLevelName != "LoadingScene")
        {
            return;
        }

        Debug.Log("PreLogin ::: 2");
        int loginType = PlayerPrefs.GetInt("LoginType");

        Debug.Log("iLoginType #$%%%%%%%########" + loginType);
        if (loginType == 1)
        {
            Destroy(GameObject.Find("LoadingBF"));
            return;
        }

        if (loginType == 2)
        {
            N_GData.instance.isPreLoginPro = true;
            N_GData.instance.isPreLogined = false;

            FacebookInit();
            return;
        }
        else
        {
            N_GData.instance.isPreLoginPro = false;
            N_GData.instance.isPreLogined = false;

            Destroy(GameObject.Find("LoadingBF"));
            return;
        }
    }

    /// <summary>
    /// When Facebook was already initialized in this run, FB.Init is skipped and OnInitComplete is
    /// called directly.
    /// </summary>
    public void FacebookInit()
    {
        Debug.Log("페이스북 초기화 시작");

        if (N_GData.instance.isFacebookInited)
        {
            OnInitComplete();
            return;
        }

        // OnInitComplete runs when the SDK is ready; OnHideUnity runs when the SDK reports that
        // the game was hidden or shown.
        FB.Init(this.OnInitComplete, this.OnHideUnity);
    }

    /// <summary>
    /// Cancels pre-login by clearing both flags and removing LoadingBF, for any isGameShown value.
    /// </summary>
    void OnHideUnity(bool isGameShown)
    {
        Debug.Log("Is game showing? " + isGameShown);

        N_GData.instance.isPreLoginPro = false;
        N_GData.instance.isPreLogined = false;

        Destroy(GameObject.Find("LoadingBF"));

        return;
    }

    /// <summary>
    /// Records the initialization so a later FacebookInit skips FB.Init, then waits for the network
    /// manager.
    /// </summary>
    void OnInitComplete()
    {
        N_GData.instance.isFacebookInited = true;

        Debug.Log("OnInitComplete ::: 1");
        StartCoroutine(waitForNetWorkManager());
    }

    /// <summary>
    /// Waits one frame at a time until NetworkManager.instance exists, then sets the game server
    /// for the build type. REAL and MARKET use BASIC_INFO[0] or a fixed host with port 20003.
    /// DEV_OUTSIDE, DEVELOPER and DEV_QA use fixed hosts with ports 28050, 10001 and 12001.
    /// Finally, it calls preFacebookLogin on LoadingBF.
    /// </summary>
    IEnumerator waitForNetWorkManager()
    {
        while (NetworkManager.instance == null)
        {
            Debug.Log("waitForNetWorkManager ::: 1");
            yield return 0;
        }
        Debug.Log("waitForNetWorkManager ::: 2");

        if (GlobalDefine._My_Developer == MY_DEVELOPER.MARKET ||
            GlobalDefine._My_Developer == MY_DEVELOPER.REAL)
        {
            // When no BASIC_INFO entry exists yet, a fixed host and port are used instead.
            if (Instance._client_info.BASIC_INFO.Count > 0)
            {
                NetworkManager.instance._svr_ip = ClientInfo.Instance._client_info.BASIC_INFO[0].game_serverip;
                NetworkManager.instance._svr_port = ClientInfo.Instance._client_info.BASIC_INFO[0].game_port;
            }
            else
            {
                NetworkManager.instance._svr_ip = "gs2.game.example";
                NetworkManager.instance._svr_port = 20003;
            }
        }
        else if (GlobalDefine._My_Developer == MY_DEVELOPER.DEV_OUTSIDE)
        {
            NetworkManager.instance._svr_ip = "dev.game.example";
            IPAddress[] ips;
            ips = Dns.GetHostAddresses(NetworkManager.instance._svr_ip);
            if (ips == null)
            {
                Debug.Log("Cannot resolve DNS : " + NetworkManager.instance._svr_ip);
            }

            NetworkManager.instance._svr_port = 28050;
        }
        else if (GlobalDefine._My_Developer == MY_DEVELOPER.DEVELOPER)
        {
            NetworkManager.instance._svr_ip = "gsconn.game.example";
            IPAddress[] ips;
            ips = Dns.GetHostAddresses(NetworkManager.instance._svr_ip);
            if (ips == null)
            {
                Debug.Log("Cannot resolve DNS : " + NetworkManager.instance._svr_ip);
            }

            NetworkManager.instance._svr_port = 10001;
        }
        else if (GlobalDefine._My_Developer == MY_DEVELOPER.DEV_QA)
        {
            NetworkManager.instance._svr_ip = "gsconn.game.example";
            IPAddress[] ips;
            ips = Dns.GetHostAddresses(NetworkManager.instance._svr_ip);
            if (ips == null)
            {
                Debug.Log("Cannot resolve DNS : " + NetworkManager.instance._svr_ip);
            }

            NetworkManager.instance._svr_port = 12001;
        }
        Debug.Log("SetServer ::: 1");
        // Hands control back to the LoadingBF object through Unity's SendMessage.
        GameObject.Find("LoadingBF").SendMessage("preFacebookLogin");
    }

    // 다운로드에 필요한 변수
    int downloadCount;
    /// <summary>
    /// downloadCount is the 1-based position of the current download among downloadTotal.
    /// downloadingState is 0 while waiting, 1 when the bundle manager reports finish, and -1 after
    /// a failure.
    /// </summary>
    int downloadTotal;
    int downloadingState;
    /// <summary>
    /// Started by string name. The error boxes pass this same name as their OK method, which
    /// restarts the whole download pass.
    /// </summary>
    public void StartDownloadScene()
    {
        StartCoroutine("DownloadScene");
    }
    /// <summary>
    /// First counts the scenes that still need downloading, then goes through the scenes in order.
    /// It downloads missing ones with a progress label, loads cached ones behind the spinner, and
    /// waits for each to finish or fail. At the end it loads ManagerScene additively. Any failure
    /// ends the coroutine and leaves the retry to the error box.
    /// </summary>
    private IEnumerator DownloadScene()
    {
        downloadCount = 0;
        downloadTotal = 0;
        downloadingState = 0;
        string[] downloadBundles;

        // 번들 추가할때마다 배열 수정 필요
        downloadBundles = new string[] { "LoginScene",
                                         "LobbyScene", 
                                         "FortuneSlot", 
                                         "ManagerScene"};
        // Matched to downloadBundles by index. LoginScene has no extra bundles; each of the other
        // three has two, which must be cached too.
        string[][] additionalBundles = new string[][]{
            new string[0], 
            new string[] { "lobby", "specialdayevent" },
            new string[] { "slotgamepopup", "slotgamesymbol" },
            new string[] { "manager", "ingame" }
        };

        // 이미 다운로드된 다운로드대상
        bool[] isDownloadedBundle = new bool[downloadBundles.Length];

        // 다운로드되지 않은 번들 갯수 파악
        for (int i = 0; i < downloadBundles.Length; i++)
        {
            if (AndroidManager.Instance.bundleManager.isCached(downloadBundles[i]))
            {
                isDownloadedBundle[i] = true;

                // 추가 다운로드
                for (int j = 0; j < additionalBundles[i].Length; j++)
                {
                    if (!AndroidManager.Instance.bundleManager.isCached(additionalBundles[i][j]))
                    {
                        isDownloadedBundle[i] = false;
                        break;
                    }
                }

                if (!isDownloadedBundle[i])
                {
                    downloadTotal += 1;
                }
            }
            else
            {
                downloadTotal += 1;
            }
        }

        for (int i = 0; i < downloadBundles.Length; i++)
        {
            if (!isDownloadedBundle[i])
            {
                downloadCount++;
                downloadingState = 0;

                SetLoadingSprite(false);
                SetUISlider(0.0f, true);
                // The label shows the position among scenes that need downloading, for example "2
                // / 3". It does not show the scene's index in the full list.
                SetUILabel(string.Format("{0} / {1}", downloadCount, downloadTotal), true);
                // The message is picked by the scene's index in downloadBundles, so
                // STRING_ASSETLOADING_MSGS needs at least four entries.
                _uiLoadingMsgTxt.Text = StringPack.STRING_ASSETLOADING_MSGS[i];

                // Bundles that isCached reports as missing are deleted first and then queued.
                // Cached bundles are queued without a delete.
                if (!AndroidManager.Instance.bundleManager.isCached(downloadBundles[i]))
                {
                    AndroidManager.Instance.bundleManager.Delete(downloadBundles[i]);
                }

                if (AndroidManager.Instance.bundleManager.LoadCacheOrDownloadQueue(new CAssetBundleManager.CAssetBundleDownloadElement(downloadBundles[i], new CAssetBundleManager.loadFromCacheOrDownloadProgress(OnLoadFromCacheOrDownloadProgress))))
                {
                    Debug.Log("download start ... " + downloadBundles[i]);
                }
                else
                {
                    Debug.Log("download failed ... " + downloadBundles[i]);
                    // A refused queue goes through the failure handler, which shows the box and
                    // sets the state to -1. The wait below then exits at once, and the coroutine
                    // ends after 0.1 seconds.
                    OnLoadFromCacheOrDownloadProgress(downloadBundles[i], -1, -1);
                }

                // 추가 다운로드
                for (int j = 0; j < additionalBundles[i].Length; j++)
                {
                    if (!AndroidManager.Instance.bundleManager.isCached(additionalBundles[i][j]))
                    {
                        AndroidManager.Instance.bundleManager.Delete(additionalBundles[i][j]);
                    }

                    if (AndroidManager.Instance.bundleManager.LoadCacheOrDownloadQueue(new CAssetBundleManager.CAssetBundleDownloadElement(additionalBundles[i][j], new CAssetBundleManager.loadFromCacheOrDownloadProgress(OnLoadFromCacheOrDownloadProgress))))
                    {
                        Debug.Log("download additional ... " + additionalBundles[i][j]);
                    }
                    else
                    {
                        Debug.Log("download additional failed ... " + additionalBundles[i][j]);
                        OnLoadFromCacheOrDownloadProgress(additionalBundles[i][j], -1, -1);
                    }
                }

                // A finish callback is registered again for every scene, so each wait ends on its
                // own scene's completion.
                AndroidManager.Instance.bundleManager.SetLoadFromCacheOrDownloadOnFinish(delegate()
                    {
                        downloadingState = 1;
                    });
                AndroidManager.Instance.bundleManager.DownloadStart();

                // download 체크
                while (downloadingState == 0)
                {
                    yield return 0;
                }
                yield return new WaitForSeconds(0.1f);

                // download error
                if (downloadingState == -1)
                {
                    yield break;
                }
            }
            else
            {
                downloadingState = 0;

                SetLoadingSprite(true);
                SetUISlider(1f, false);
                SetUILabel(string.Empty, false);

                // Unlike the download branch, a refusal here ends the coroutine at once, after the
                // failure handler has shown its box.
                if (AndroidManager.Instance.bundleManager.LoadCacheOrDownloadQueue(new CAssetBundleManager.CAssetBundleDownloadElement(downloadBundles[i], new CAssetBundleManager.loadFromCacheOrDownloadProgress(OnLoadFromCacheOrDownloadProgress))))
                {
                    // 추가 로드
                    for (int j = 0; j < additionalBundles[i].Length; j++)
                    {
                        if (!AndroidManager.Instance.bundleManager.LoadCacheOrDownloadQueue(new CAssetBundleManager.CAssetBundleDownloadElement(additionalBundles[i][j], new CAssetBundleManager.loadFromCacheOrDownloadProgress(OnLoadFromCacheOrDownloadProgress))))
                        {
                            OnLoadFromCacheOrDownloadProgress(additionalBundles[i][j], -1, -1);
                            yield break;
                        }
                    }

                    AndroidManager.Instance.bundleManager.SetLoadFromCacheOrDownloadOnFinish(delegate()
                    {
                        downloadingState = 1;
                    });
                    AndroidManager.Instance.bundleManager.DownloadStart();
                }
                else
                {
                    OnLoadFromCacheOrDownloadProgress(downloadBundles[i], -1, -1);
                    yield break;
                }

                while (downloadingState == 0)
                {
                    yield return 0;
                }

                yield return new WaitForSeconds(0.1f);

                if (downloadingState == -1)
                {
                    yield break;
                }
            }
        }

        SetLoadingSprite(true);
        SetUISlider(1f, false);
        SetUILabel(string.Empty, false);

        // Only the last bundle, ManagerScene, is loaded as a scene here; the others are only
        // downloaded or loaded from cache.
        StartCoroutine(AndroidManager.Instance.bundleManager.LoadLevelAdditiveAsync(downloadBundles[downloadBundles.Length - 1]));
    }

    /// <summary>
    /// Called by name on a failed additive load. It resets the UI and shows the scene name, and OK
    /// restarts StartDownloadScene, which counts bundles that are already cached as done.
    /// </summary>
    public void LoadLevelAdditiveAsyncError(string scene_name)
    {
        
        SetLoadingSprite(true);
        SetUISlider(1f, false);
        SetUILabel(string.Empty, false);
        _uiLoadingMsgTxt.Text = string.Empty;

        AndroidManager.Instance.ShowMessageBox(MESSAGE_BOX_TYPE.MB_OK, StringPack.STRING_NETWORK_ERROR_MSG + " (" + scene_name + ")", this.gameObject, "StartDownloadScene", string.Empty, string.Empty, 0);
    }
    

    /// <summary>
    /// A progress of -1 marks a failure, both from the bundle manager and from the calls in
    /// DownloadScene. The bundle is deleted so a retry starts it again, an error box with a restart
    /// button is shown, and the state becomes -1. Any other value sets the slider to the overall
    /// progress, not to this bundle's progress.
    /// </summary>
    private void OnLoadFromCacheOrDownloadProgress(string assetBundleKey, float progress, float totalProgress)
    {
        if (progress == -1)
        {
            SetLoadingSprite(true);
            SetUISlider(1f, false);
            SetUILabel(string.Empty, false);
            _uiLoadingMsgTxt.Text = string.Empty;

            Debug.Log("asset bundle loading failed : " + assetBundleKey);
            AndroidManager.Instance.bundleManager.Delete(assetBundleKey);

            AndroidManager.Instance.ShowMessageBox(MESSAGE_BOX_TYPE.MB_OK, StringPack.STRING_NETWORK_ERROR_MSG + " " + assetBundleKey, this.gameObject, "StartDownloadScene", string.Empty, string.Empty, 0);

            downloadingState = -1;
            return;
        }
        else
        {
            _uiSlider.value = totalProgress;
        }
    }
    
    /// <summary>
    /// Sets the slider's value and visibility, and does nothing when no slider is assigned.
    /// </summary>
    public void SetUISlider(float p_fPos, bool p_bActive)
    {
        if (_uiSlider)
        {
            _uiSlider.value = p_fPos;
            _uiSlider.gameObject.SetActive(p_bActive);
        }
    }

    /// <summary>
    /// Sets the download label's text and visibility, and does nothing when no label is assigned.
    /// </summary>
    public void SetUILabel(string p_szText, bool p_bActive)
    {
        if (_uiLabelDownload)
        {
            _uiLabelDownload.text = p_szText;
            _uiLabelDownload.gameObject.SetActive(p_bActive);
        }
    }

    /// <summary>
    /// Shows or hides the spinner object, and does nothing when none is assigned.
    /// </summary>
    public void SetLoadingSprite(bool p_bActive)
    {
        if (_goLoadingSprite)
        {
            _goLoadingSprite.SetActive(p_bActive);
        }
    }

    /// <summary>
    /// Waits for the async level load to finish, then unloads unused assets and forces a garbage
    /// collection.
    /// </summary>
    IEnumerator LoadScene(string p_sceneName)
    {
        Debug.Log("SCENE CHANGE : " + p_sceneName);
        AsyncOperation status = Application.LoadLevelAsync(p_sceneName);
        yield return status;

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Opens the market link from BASIC_INFO[0] and leaves the app running, so it needs at least
    /// one BASIC_INFO entry.
    /// </summary>
    public void MarketMove()
    {
        Application.OpenURL(_client_info.BASIC_INFO[0].android_market);
    }

    public void GameQuit()
    {
        Application.Quit();
    }

    private string gamePageUrl = "https://www.facebook.com/example.game.page";
    /// <summary>
    /// Opens gamePageUrl, which a LINK in an error reply may have replaced, and then quits the app.
    /// </summary>
    public void moveGamePage()
    {
        WebManager.Instance.OpenURL(gamePageUrl);
        Application.Quit();
    }

    /// <summary>
    /// Builds a local-time stamp as year, month, day, hour and minute, with each part after the
    /// year padded to two digits. Month 3 becomes "03" and minute 45 stays "45", giving 12 digits
    /// for a four-digit year.
    /// </summary>
    private string GetWebGiFileDateRinker()
    {
        string strRet;

        System.DateTime _dtNow = System.DateTime.Now;

        strRet = string.Format("{0}{1}{2}{3}{4}",
            CheckWebGIRinker(_dtNow.Year.ToString()),
            CheckWebGIRinker(_dtNow.Month.ToString()),
            CheckWebGIRinker(_dtNow.Day.ToString()),
            CheckWebGIRinker(_dtNow.Hour.ToString()),
            CheckWebGIRinker(_dtNow.Minute.ToString())
            );

        return strRet;
    }

    /// <summary>
    /// Adds a leading zero to values below 10, so "7" becomes "07" and "12" is returned unchanged.
    /// The input must parse as an int.
    /// </summary>
    private string CheckWebGIRinker(string _strCheck)
    {
        string strRet = _strCheck;

        if (int.Parse(strRet) < 10)
        {
            strRet = strRet.Insert(0, "0");
        }

        return strRet;
    }
}
