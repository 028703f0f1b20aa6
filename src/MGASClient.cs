/*
 * Queues HTTP requests to a game API and runs them on a fixed number of Unity coroutines, signs
 * POST bodies with an HMAC header, loads avatar textures through a disk cache, and keeps a clock
 * offset taken from a network time server. Callers take a pooled MGASElement from Create,
 * configure it with chained setters and pass it to Enq. They get the outcome through its
 * callbacks, after which the element is reset and returned to the pool. Resume must run before
 * anything is processed, because it starts the time sync, the request coroutines and the texture
 * coroutines; Suspend clears the flags their loops check. SetServiceKey must also run before any
 * signed request can leave the queue, and NPTime's offset feeds the request timestamp.
 */
using System;
using System.IO;
using UnityEngine;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Security.Cryptography;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Owns the request queue, the texture queue and cache, and the NPTime instance. After
/// FreeManagedObjects the queues are null, and Enq then silently drops requests.
/// </summary>
public class MGASClient : CBaseDisposable
{
    /// <summary>
    /// Counts avatar lookups through CasinoLoadAvatar(string), including calls from the int
    /// overload and the fallback in CasinoLoadAvatarWithUserId; nothing here resets it.
    /// </summary>
    public static int totalAvataApiCallCnt = 0;
    /// <summary>
    /// Counts every request GenerateWWW creates, so a request retried after a timeout is counted
    /// once per attempt.
    /// </summary>
    public static int totalApiCallCnt = 0;

    /// <summary>
    /// One queued API request: route, body, callbacks, timeout and retry settings. MGASThread
    /// returns it to the pool right after its callbacks run, so a caller must not keep or reuse an
    /// element after enqueuing it.
    /// </summary>
    public class MGASElement
    {
        public string m_Controller;
        public string m_URIParams;
        public MGASCallback m_Callback;
        public MGASCallback m_Callback2;//For Internal Use
        public MGASSetParam m_SetParam;
        /// <summary>
        /// Extra attempts allowed after a timeout; 0 makes the first timeout final.
        /// </summary>
        public int m_RetryCount;
        /// <summary>
        /// Seconds allowed per attempt; 0 or less disables the timeout, so the coroutine waits
        /// until the request finishes.
        /// </summary>
        public int m_Timeout;
        public bool m_SkipHMACAuth;
        /// <summary>
        /// How many more times MGASThread may call m_SetParam; it is decremented before each call,
        /// whether that call succeeds or not.
        /// </summary>
        public int m_RetrySetParamCount;

        /// <summary>
        /// Null until AddBodyParam runs. Null means a GET with no body and no auth headers;
        /// non-null means a JSON POST.
        /// </summary>
        private JSONNode m_BodyParams;
        public JSONNode bodyParams { get { return m_BodyParams; } }

        /// <summary>
        /// Shared free list, created lazily by Create. _created counts every element built since
        /// the last Clear, and _max caps that count at 50.
        /// </summary>
        private static Queue<MGASElement> _pool;
        private static int _created;
        private static int _max;

        public class LoadingIndicatorInfo
        {
            public Transform trs;
            public bool isTk2d;
            public Vector3 pos;

            public LoadingIndicatorInfo(Transform trs, bool isTk2d, Vector3 pos)
            {
                this.trs = trs;
                this.isTk2d = isTk2d;
                this.pos = pos;
            }
        }
        /// <summary>
        /// Set by SetLoadingIndicator. MGASThread builds an indicator from it when the request is
        /// dequeued and destroys it on every finish path.
        /// </summary>
        public LoadingIndicatorInfo liInfo;

        /// <summary>
        /// The SetParam budget starts at 2, the same value ResetSetParam restores when an element
        /// is recycled.
        /// </summary>
        public MGASElement() 
        {
            m_RetrySetParamCount = 2;
        }


        /// <summary>
        /// Reuses a pooled element when one is free; otherwise it builds a new one while fewer than
        /// 50 exist. Once 50 have been built and none has been returned, it logs and returns null.
        /// </summary>
        public static MGASElement Create()
        {
            if (_pool == null) {
                _pool = new Queue<MGASElement> ();
                _max = 50;
            }

            MGASElement el = null;
            if (_pool.Count == 0) {
                if (_created < _max) {
                    el = new MGASElement ();
                    _created++;
                } else {
                    Debug.Log ("MGASElement pool is full ...");
                    return null;
                }
            } else {
                el = _pool.Dequeue();
            }

            return el;
        }

        /// <summary>
        /// Clears every field back to its default so no route, body, callback or indicator carries
        /// into the next request. SetCallback(null) clears both callback slots. After Clear has
        /// dropped the pool, the element is still reset but is not kept.
        /// </summary>
        public static void Return(MGASElement aElement)
        {
            aElement
                .SetController(null)
                .ResetURiParam()
                .ResetSkipHMACAuth()
                .SetCallback(null)
                .SetRetryCount(0)
                .SetTimeout(0)
                .ResetBodyParam()
                .ResetLoadingIndicatorInfo()
                .ResetSetParam();

            if (_pool != null)
                _pool.Enqueue(aElement);
        }

        /// <summary>
        /// Drops all pooled elements and zeroes the created counter, so the next Create starts a
        /// fresh pool with room for 50 new elements.
        /// </summary>
        public static void Clear()
        {
            if (_pool == null)
                return;

            while (_pool.Count > 0) {
                MGASElement el = _pool.Dequeue ();
                el = null;
            }

            _pool.Clear ();
            _pool = null;
            _created = 0;
        }

        public MGASElement SetController(string aController)
        {
            m_Controller = aController;
            return this;
        }

        /// <summary>
        /// Sends the request without auth headers, and MGASThread then also skips waiting for the
        /// public key.
        /// </summary>
        public MGASElement SkipHMACAuth()
        {
            m_SkipHMACAuth = true;
            return this;
        }

        MGASElement ResetSkipHMACAuth()
        {
            m_SkipHMACAuth = false;
            return this;
        }

        /// <summary>
        /// Appends one path segment; starting from null, AddURiParam(42) followed by
        /// AddURiParam("x") gives "/42/x". ToString is called on the argument, so it must not be
        /// null.
        /// </summary>
        public MGASElement AddURiParam(object aURiParam)
        {
            m_URIParams += "/" + aURiParam.ToString();

            return this;
        }

        MGASElement ResetURiParam()
        {
            m_URIParams = null;

            return this;
        }

        /// <summary>
        /// Creates the JSON object on first use and stores every value as its string form; a
        /// repeated key overwrites the earlier value. Any body turns the request into a signed POST
        /// unless SkipHMACAuth was set.
        /// </summary>
        public MGASElement AddBodyParam(string aKey, object aValue)
        {
            if (m_BodyParams == null)
            {
                JSONClass jc = new JSONClass();
                m_BodyParams = jc;
            }
            m_BodyParams[aKey] = aValue.ToString();

            return this;
        }

        MGASElement ResetBodyParam()
        {
            m_BodyParams = null;

            return this;
        }

        MGASElement ResetSetParam()
        {
            m_SetParam = null;
            m_RetrySetParamCount = 2;

            return this;
        }

        /// <summary>
        /// The delegate runs on the request coroutine just before sending and can fill in the
        /// element. Returning false puts the element back on the queue for another try.
        /// </summary>
        public MGASElement SetParam(MGASSetParam aSetParam)
        {
            m_SetParam = aSetParam;

            return this;
        }

        /// <summary>
        /// Fills the first empty slot: the first callback goes to m_Callback, the second to
        /// m_Callback2, and any further one is ignored. Passing null clears both slots. MGASThread
        /// calls m_Callback2 only when m_Callback is set, and passes it the same result.
        /// </summary>
        public MGASElement SetCallback(MGASCallback aCallback)
        {
            if (m_Callback == null)
                m_Callback = aCallback;
            else if (m_Callback2 == null)
                m_Callback2 = aCallback;

            if (aCallback == null && m_Callback != null)
                m_Callback = m_Callback2 = null;

            return this;
        }

        public MGASElement SetRetryCount(int aRetryCount)
        {
            m_RetryCount = aRetryCount;

            return this;
        }

        public MGASElement SetTimeout(int aTimeout)
        {
            m_Timeout = aTimeout;

            return this;
        }

        /// <summary>
        /// Nothing is shown here; the indicator appears only when a request coroutine dequeues this
        /// element.
        /// </summary>
        public MGASElement SetLoadingIndicator(Transform aTransform, bool aIsTk2d, Vector3 aPos)
        {
            liInfo = new LoadingIndicatorInfo(aTransform, aIsTk2d, aPos);
            return this;
        }

        MGASElement ResetLoadingIndicatorInfo()
        {
            liInfo = null;
            return this;
        }
    }

    /// <summary>
    /// Passed to callbacks: SUCCESS carries the response text, GENERAL_FAIL an error description,
    /// and TIME_OUT a message naming the URL.
    /// </summary>
    public enum RESULT
    {
        SUCCESS = 0,
        GENERAL_FAIL = -1,
        TIME_OUT = -2
    }

    /// <summary>
    /// The current game's codes that a request body carries as A1_CD and A2_CD.
    /// </summary>
    public class MGASMD
    {
        /// <summary>
        /// Shared instance created when the class is first used; both fields stay null until
        /// assigned.
        /// </summary>
        public static MGASMD CurrentMD = new MGASMD();
        public string _conf_id;
        public string game_id;
    }

    /// <summary>
    /// A pending texture load, held in m_LoadTextureQueue until a LoadTextureThread coroutine
    /// passes it to LoadTexture.
    /// </summary>
    private class LoadTextureElement
    {
        public string aURL;
        public string aText;
        public CasinoLoadAvatarCallback aCallback;

        public LoadTextureElement(string aURL, string aText, CasinoLoadAvatarCallback aCallback)
        {
            this.aURL = aURL;
            this.aText = aText;
            this.aCallback = aCallback;
        }
    }

    /// <summary>
    /// True while request coroutines should keep looping; Suspend clears it so each MGASThread loop
    /// exits on its next outer check.
    /// </summary>
    private bool m_threadRun = false;
    /// <summary>
    /// Unix epoch in UTC, used for the request timestamp when no NPTime exists.
    /// </summary>
    private DateTime epoc = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// Created by Resume and set to null by Suspend. GenerateWWW uses its corrected timestamp when
    /// it is present.
    /// </summary>
    private NPTime nptime = null;

    #region API Connection

    /// <summary>
    /// The number of request coroutines and also the number of texture-loading coroutines that
    /// Resume starts.
    /// </summary>
    private int _maxThread = 4;
    private string _apiURL = "http://dev.game-api.example/api/FullHouseCasino";

    public string ApiUrl
    {
        get
        {
            return _apiURL;
        }
    }

    /// <summary>
    /// Returns true only when the URL actually changed. GenerateWWW reads _apiURL on every attempt,
    /// so even retries of in-flight requests use the new base.
    /// </summary>
    public bool ResetApiUrl(string aAPIurl)
    {
        if (_apiURL == aAPIurl)
        {
            return false;
        }

        _apiURL = aAPIurl;
        return true;
    }

    string _serviceID = "fullhousecasino";
    string _deviceId = string.Empty;
    string _service_key = string.Empty;
    /// <summary>
    /// Both are set by SetServiceKey. The public key is the Base64 form of the service key; it goes
    /// into the signing key input and is also passed as the AES key.
    /// </summary>
    string _public_key = string.Empty;

    /// <summary>
    /// Keeps the default base URL, service id and four coroutines; only the device id is read from
    /// the platform.
    /// </summary>
    public MGASClient()
    {
        _deviceId = AndroidManager.Instance.GetDeviceID();
    }

    public MGASClient(string aAPIurl, string aServiceID)
    {
        _apiURL = aAPIurl;
        _serviceID = aServiceID;
        _deviceId = AndroidManager.Instance.GetDeviceID();

    }

    public MGASClient(string aAPIurl, string aServiceID, int aMaxThread)
    {
        _apiURL = aAPIurl;
        _serviceID = aServiceID;
        _maxThread = aMaxThread;
        _deviceId = AndroidManager.Instance.GetDeviceID();
    }

    #endregion

    #region Queue Operations

    /// <summary>
    /// Requests waiting for a worker coroutine. Enq and the dequeue step lock it.
    /// </summary>
    Queue<MGASElement> m_queue = new Queue<MGASElement>();


    /// <summary>
    /// Suspends first so the loops stop, then empties the element pool, the request queue, the
    /// texture queue and the texture cache. Queued requests are dropped without their callbacks
    /// running.
    /// </summary>
    protected override void FreeManagedObjects()
    {
        Suspend();
        MGASElement.Clear();

        if (m_queue != null)
        {
            ClearQueue();
            m_queue = null;
        }

        if (m_LoadTextureQueue != null)
        {
            while(m_LoadTextureQueue.Count >0)
            {
                LoadTextureElement el = m_LoadTextureQueue.Dequeue();
                el = null;
            }

            m_LoadTextureQueue = null;
        }

        if (m_textureCache != null)
        {
            m_textureCache.Dispose();
            m_textureCache = null;
        }
    }

    #endregion

    #region Public Controll Interface

    /// <summary>
    /// Every call starts a fresh network time sync plus a retry watcher. The request coroutines
    /// start only if they are not already running, so repeated calls don't multiply them. The
    /// texture coroutines are always restarted, which discards any pending texture loads.
    /// </summary>
    public void Resume()
    {
        nptime = new NPTime();
        nptime.reset();
        AndroidManager.Instance.StartCoroutine(retryNPTime());

        if (!m_threadRun)
        {
            m_threadRun = true;

            for (int i = 0; i < _maxThread; ++i)
            {
                AndroidManager.Instance.StartCoroutine(MGASThread(i));
            }

            Debug.Log("Resumed All");
        }

        runLoadTextureThread = true;
        RestartLoadTextureThread();
    }

    /// <summary>
    /// Returns UTC corrected by the server offset. nptime is null after Suspend until the next
    /// Resume, so Resume must have run first.
    /// </summary>
    public DateTime getNPUTCTime()
    {
        return nptime.getDateTime();
    }

    /// <summary>
    /// Checks the sync 10 seconds later and starts another attempt if it has not succeeded. The
    /// captured instance is compared by identity, which ends the retry chain once Suspend nulls
    /// nptime or a newer Resume replaces it.
    /// </summary>
    IEnumerator retryNPTime()
    {
        NPTime np = nptime;
        yield return new WaitForSeconds(10.0f);

        if (np != null && np == nptime && np.succeed == false)
        {
            nptime.reset();
            AndroidManager.Instance.StartCoroutine(retryNPTime());
			yield break;
        }
    }

    /// <summary>
    /// Clears the run flags the texture and request loops check, and drops the NPTime so
    /// retryNPTime stops.
    /// </summary>
    public void Suspend()
    {
        if (runLoadTextureThread)
        {
            runLoadTextureThread = false;
            for (int i = 0; i < _maxThread; ++i)
            {
                AndroidManager.Instance.StopCoroutine(LoadTextureThread(i));
            }
        }

        if (m_threadRun)
        {
            m_threadRun = false;

            nptime = null;

            for (int i = 0; i < _maxThread; i++)
            {
                AndroidManager.Instance.StopCoroutine(MGASThread(i));
            }

            Debug.Log("Suspended All");
        }
    }

    /// <summary>
    /// Cuts the key at the first null character: abc followed by a null and more text keeps only
    /// abc, giving public key YWJj. Once the public key is set, request coroutines waiting on it go
    /// ahead.
    /// </summary>
    public void SetServiceKey(string serviceKey)
    {
        int _nullindex = serviceKey.IndexOf('\0');
        _service_key = _nullindex >= 0 ? serviceKey.Substring(0, _nullindex) : serviceKey;
        _public_key = Convert.ToBase64String(Encoding.UTF8.GetBytes(_service_key));

        ClientInfo.Instance.isMgasServiceKeyExist = true;
    }

    #endregion

    #region Web Request Thread

    /// <summary>
    /// Builds the request for one attempt: a GET when the element has no body, otherwise a POST of
    /// the JSON body with the headers in postHeader. One coroutine reuses the same dictionary
    /// across requests. Signed requests therefore add and refresh the auth headers, and unsigned
    /// ones remove them, so stale values never carry over. Each call makes a new nonce and
    /// timestamp, so a retry is signed afresh.
    /// </summary>
    WWW GenerateWWW(MGASElement element, Dictionary<string, string> postHeader)
    {
        WWW www = null;

        if (element == null || postHeader == null)
            throw new System.ArgumentNullException();

        // Base API URL + Controller + URI params
        string called = _apiURL + element.m_Controller + element.m_URIParams;

        if (element.bodyParams == null) 
        {
            totalApiCallCnt++;
            www = new WWW(called);
         }
        else
        {
            Debug.Log(element.m_Controller + " bodyParams = " + element.bodyParams.ToString());
            
            // This is the UTF-8 byte length, not the character count; a body of ten ASCII
            // characters plus one two-byte character gives 12.
            postHeader["Content-Length"] = Encoding.UTF8.GetBytes(element.bodyParams.ToString()).Length.ToString();
            
            if (element.m_SkipHMACAuth == false)
            {
                if (postHeader.ContainsKey("service_id") == false)
                    postHeader.Add("service_id", _serviceID);
                if (postHeader.ContainsKey("nonce") == false)
                    postHeader.Add("nonce", string.Empty);
                if (postHeader.ContainsKey("timestamp") == false)
                    postHeader.Add("timestamp", string.Empty);
                if (postHeader.ContainsKey("uuid") == false)
                    postHeader.Add("uuid", _deviceId);
                if (postHeader.ContainsKey("platform") == false)
                    postHeader.Add("platform", ClientInfo.Instance.GetPlatform().ToString());
                if (postHeader.ContainsKey("version") == false)
                    postHeader.Add("version", AndroidManager.Instance.GetBundleVersion());
                if (postHeader.ContainsKey("Authorization") == false)
                    postHeader.Add("Authorization", string.Empty);

                string bodyMd5Hash = string.Empty;
                string authHashData = string.Empty;

                // Base64 of the MD5 of the body's UTF-8 bytes, hashed from the same ToString
                // output that is sent below.
                using (var md5 = new MD5CryptoServiceProvider())
                {
                    bodyMd5Hash = Convert.ToBase64String(md5.ComputeHash(Encoding.UTF8.GetBytes(element.bodyParams.ToString())));
                }

                postHeader["nonce"] = System.Guid.NewGuid().ToString();
                // Seconds since the Unix epoch, shifted by the network offset when an NPTime
                // exists; the offset is zero until a sync succeeds.
                postHeader["timestamp"] = (nptime != null ? nptime.getTimeStamp() : (long)(DateTime.UtcNow - epoc).TotalSeconds).ToString();

                // HMAC Authentication Msg Construction    
                #region  HMAC Authentication Msg Construction
                string tmp = string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}",
                                           bodyMd5Hash,
                                           string.IsNullOrEmpty(bodyMd5Hash) ? "GET" : "POST",
                                           postHeader["nonce"],
                                           _deviceId,
                                           postHeader["platform"],
                                           called,
                                           _serviceID,
                                           postHeader["timestamp"],
                                           postHeader["version"]);

                #endregion HMAC Auth
                
                // The signed message above concatenates, with no separators: body hash, method
                // word, nonce, device id, platform, full URL, service id, timestamp and version.
                // The method word is always POST here, because a Base64 MD5 is never empty. The
                // key input joins six values with '|', is encrypted with the public key and then
                // hashed. The header carries "HMAC " plus the resulting signature.
                string[] _auth_values = new string[] { _serviceID, _deviceId, _public_key, postHeader["nonce"], postHeader["platform"], postHeader["version"] };
                string _auth_key = string.Join("|", _auth_values);
                string _decrypted_key = Hashing.GetHashKeyByUniqueValue(AESCryptographyHelper.Encrypt(_auth_key, _public_key));
                postHeader["Authorization"] = "HMAC " + Hashing.GetHashHMACSHA256OfString(tmp, _decrypted_key);
            }
            else
            {
                // HMAC Authentication을 사용하지 않는 경우 해더 삭제 
                if (postHeader.ContainsKey("service_id"))
                    postHeader.Remove("service_id");

                if (postHeader.ContainsKey("nonce"))
                    postHeader.Remove("nonce");

                if (postHeader.ContainsKey("timestamp"))
                    postHeader.Remove("timestamp");

                if (postHeader.ContainsKey("uuid"))
                    postHeader.Remove("uuid");

                if (postHeader.ContainsKey("platform"))
                    postHeader.Remove("platform");

                if (postHeader.ContainsKey("version"))
                    postHeader.Remove("version");

                if (postHeader.ContainsKey("Authorization"))
                    postHeader.Remove("Authorization");
            }
                        
            totalApiCallCnt++;
            www = new WWW(called, Encoding.UTF8.GetBytes(element.bodyParams.ToString()), postHeader);
        }
        return www;
    }

    /// <summary>
    /// One worker coroutine; Resume starts _maxThread of them and they all share m_queue. Each
    /// element goes through these steps in order: optional indicator, optional SetParam, waiting
    /// for the public key, sending with timeout and retry, reading the response, calling the
    /// callbacks, and returning the element to the pool.
    /// </summary>
    IEnumerator MGASThread(int threadOrder)
    {
        Debug.Log("Started : " + threadOrder);

        m_threadRun = true;

        MGASElement element = null;

        DateTime requestTime = DateTime.Now;
        bool requestTimeOut = false;

        WWW www = null;

        // Content-Type and Content-Length stay in the dictionary for every request; GenerateWWW
        // rewrites Content-Length for each POST.
        Dictionary<string, string> apiPostHeader = new Dictionary<string, string>();
        apiPostHeader.Add("Content-Type", "application/json");  // must be added
        apiPostHeader.Add("Content-Length", string.Empty);      // must be added

        LoadingIndicator li = null;

        while (m_threadRun)
        {
            if (m_queue != null)
            {
                // Drains the queue without checking m_threadRun, so a coroutine keeps working
                // until the queue is empty or it breaks out, and only then can it notice Suspend.
                while (m_queue.Count > 0)
                {
                    lock ( m_queue)
                    {
                        element = null;
                        if (m_queue.Count > 0)
                            element = m_queue.Dequeue();

                        if (element == null)
                            break;
                    }

                    requestTimeOut = false;
                    requestTime = System.DateTime.Now;

                    if (element.liInfo != null)
                    {
                        li = LoadingIndicator.Create(element.liInfo.trs, element.liInfo.isTk2d, element.liInfo.pos);
                        if (li == null)
                            Debug.Log("MGASThread LoadingIndicator not created");
                    }

                    // With a budget of 2, SetParam runs at most twice. Each false return requeues
                    // the element and leaves the inner loop. A third pass finds the budget at 0
                    // and fails the request with GENERAL_FAIL.
                    if (element.m_SetParam != null)
                    {
                        if (element.m_RetrySetParamCount > 0)
                        {
                            element.m_RetrySetParamCount--;

                            if (element.m_SetParam(element) == false)
                            {
                                if (li != null)
                                {
                                    GameObject.Destroy(li.gameObject);
                                    li = null;
                                }
                                // Goes to the back of the queue so other waiting requests run
                                // first; the indicator is destroyed now and recreated on the next
                                // pass.
                                m_queue.Enqueue(element);
                                break;
                            }
                        }
                        else
                        {
                            if (element.m_Callback != null)
                                element.m_Callback(RESULT.GENERAL_FAIL, "Set Param Error");

                            if (li != null)
                            {
                                GameObject.Destroy(li.gameObject);
                                li = null;
                            }
                            MGASElement.Return(element);
                            element = null;
                            break;
                        }
                    }

                    // it is blocked until API Public Key is exist.
                    while (element.m_SkipHMACAuth == false
                        && string.IsNullOrEmpty(_public_key) )
                    {
                        // Yields one frame per check. Until SetServiceKey runs, this coroutine
                        // holds its element and takes no others.
                        yield return 0;
                    }

                    // Used only for logging; the body follows a space so the log shows what is
                    // sent.
                    string called;
                    if (element.bodyParams == null)
                    {
                        called = _apiURL + element.m_Controller + element.m_URIParams;
                    }
                    else
                    {
                        if (element.m_URIParams == null)
                        {
                            called = _apiURL + element.m_Controller + " " + element.bodyParams.ToString();
                        }
                        else
                        {
                            called = _apiURL + element.m_Controller + element.m_URIParams + " " + element.bodyParams.ToString();
                        }
                    }

                    Debug.Log("MGASThread Call:" + called);

                    www = GenerateWWW(element, apiPostHeader);

                    // The timeout is measured per attempt from requestTime. Example: a timeout of
                    // 5 with a retry count of 2 allows three attempts, so TIME_OUT is reported
                    // after about 15 seconds.
                    while (!www.isDone)
                    {
                        TimeSpan ts = System.DateTime.Now - requestTime;

                        if (element.m_Timeout > 0 && (int)ts.TotalSeconds >= element.m_Timeout)
                        {
                            if (element.m_RetryCount > 0)
                            {
                                www.Dispose();
                                www = null;

                                element.m_RetryCount--;
                                requestTime = System.DateTime.Now;

                                www = GenerateWWW(element, apiPostHeader);
                            }
                            else
                            {
                                // Leaves the wait with the request unfinished; it is read and
                                // disposed below like any other.
                                requestTimeOut = true;
                                break;
                            }
                        }

                        yield return null;
                    }

                    string text = string.Empty;
                    string err = string.Empty;

                    // Each read is wrapped so that an exception leaves the empty or null default
                    // and processing continues.
                    try
                    {
                        text = www.text;
                    }
                    catch (Exception e1)
                    {
                    }

                    try
                    {
                        err = www.error;
                    }
                    catch (Exception e2)
                    {
                    }
                    
                    string url = www.url;                    

                    Dictionary<string, string> _responseHeaders = null;

                    try
                    {
                        _responseHeaders = www.responseHeaders;
                    }
                    catch (Exception e3)
                    {
                    }

                    www.Dispose();
                    www = null;

                    if (requestTimeOut)
                    {
                        Debug.Log("MGASThread Time Out : " + called);
                    }
                    else if (string.IsNullOrEmpty(err))
                    {                
                        Debug.Log("MGASThread Success : " + called + "|response|" + text);
                    }
                    else
                    {
                        // On failure the error text gains the response headers. If an
                        // MGASEXCEPTION header exists, its JSON HttpStatus leads the message and
                        // the raw header follows; otherwise every header is appended as ( key ,
                        // value ) pairs.
                        string _responseheader = string.Empty;

                        if (_responseHeaders != null && _responseHeaders.ContainsKey("MGASEXCEPTION"))
                        {
                            _responseheader = "MGASEXCEPTION : " + _responseHeaders["MGASEXCEPTION"];
                        }
                        else if (_responseHeaders != null)
                        {
                            foreach (var k in _responseHeaders.Keys)
                            {
                                _responseheader += string.Format(" ( {0} , {1} )", k, _responseHeaders[k]);
                            }
                        }


                        // The request headers are collected only for the failure log.
                        string strHeader = string.Empty;
                        foreach (var key in apiPostHeader.Keys)
                        {
                            strHeader += string.Format(" {{{0} : {1}}}", key, apiPostHeader[key]);
                        }

                        if (_responseHeaders != null && _responseHeaders.ContainsKey("MGASEXCEPTION"))
                        {
                            var _mgasexception = JSON.Parse(_responseHeaders["MGASEXCEPTION"]);
                            err = string.Format("[{0}]|response header|[MGASEXCEPTION:{1}]", _mgasexception["HttpStatus"],
                                                                                 _responseHeaders["MGASEXCEPTION"]) + " response header " + _responseheader;
                        }
                        else
                        {
                            err += " response header " + _responseheader;
                        }

                        Debug.Log("MGASThread Fail : " + called + " header:" + strHeader + " " + err);
                    }

                    // Any exception thrown by a callback is caught, so the element is still
                    // returned to the pool and the coroutine keeps running.
                    if (element.m_Callback != null)
                    {
                        try
                        {
                            if (requestTimeOut)
                            {
                                // The timeout message rebuilds the URL without the body.
                                element.m_Callback(RESULT.TIME_OUT, "request time out : " + _apiURL + element.m_Controller + element.m_URIParams);
                                if (element.m_Callback2 != null)
                                    element.m_Callback2(RESULT.TIME_OUT, "request time out : " + _apiURL + element.m_Controller + element.m_URIParams);
                            }
                            else if (string.IsNullOrEmpty(err))
                            {
                                element.m_Callback(RESULT.SUCCESS, text);
                                if (element.m_Callback2 != null)
                                    element.m_Callback2(RESULT.SUCCESS, text);
                            }
                            else
                            {

                                element.m_Callback(RESULT.GENERAL_FAIL, err);
                                if (element.m_Callback2 != null)
                                    element.m_Callback2(RESULT.GENERAL_FAIL, err);
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }

                    if (li != null)
                    {
                        GameObject.Destroy(li.gameObject);
                        li = null;
                    }
                    
                    // Recycled after the callbacks, so callbacks may read the element but nothing
                    // may hold it afterwards.
                    MGASElement.Return(element);
                    element = null;


                    if (requestTimeOut)
                    {
                        Debug.Log("requestTimeOut");
                    }
                }

                yield return null;
            }

            yield return null;
        }

        Debug.Log("MGASThread() Finished : " + threadOrder);
    }

    #endregion

    #region Controller Support Methods

    public void gotoLogin()
    {
        AndroidManager.Instance.gotoLogin();
    }

    #endregion

    #region Queue Contorller Methods Impl

    /// <summary>
    /// Adds a request for the worker coroutines; nothing is sent until Resume has started them.
    /// </summary>
    public void Enq(MGASElement element)
    {
        if (m_queue != null)
        {
            lock (m_queue)
            {
                m_queue.Enqueue(element);
            }
        }
    }

    /// <summary>
    /// Discards waiting elements without calling their callbacks or returning them to the pool.
    /// </summary>
    public void ClearQueue()
    {
        while (m_queue.Count > 0)
        {
            MGASElement el = m_queue.Dequeue();
            el = null;
        }
    }
    #endregion

    #region HTTP Token Requester

    /// <summary>
    /// Sends GET /MemberAvatar/{aUSN} and, on success, reads AVATAR from the first JSON entry. A
    /// .gif address yields the default texture when a callback exists. Any other address is loaded
    /// through LoadTexture and its cache. Failures and missing data reach the callback with the raw
    /// result and no texture.
    /// </summary>
    public void CasinoLoadAvatar(string aUSN, CasinoLoadAvatarCallback aCallback)
    {
        totalAvataApiCallCnt++;

        AndroidManager.Instance.mgasclient.Enq(MGASElement.Create().SetController("/MemberAvatar").AddURiParam(aUSN)
                .SetCallback(delegate (MGASClient.RESULT result, string aText)
        {
            // The game type is read only for the log line.
            int bGameType = 0;
            if (SceneManager.Instance.isGameScene())
            {
                bGameType = LobbyManager.Instance.bGameType;
            }
            Debug.Log("MGASClient::CasinoLoadAvatar - game = " + bGameType + " " +  aText);

            if (result == MGASClient.RESULT.SUCCESS)
            {
                JSONNode data = JSON.Parse(aText);

                if (data != null && data[0]["AVATAR"] != null)
                {
                    if (data[0]["AVATAR"].Value.EndsWith(".gif") && aCallback != null)
                    {
                        Debug.Log("MGASClient::CasinoLoadAvatar - do not load .gif, use default guest image");
                        aCallback(RESULT.SUCCESS, string.Empty, AssignManager.Instance.defaultAbleTexture);
                        return;
                    }
                    // Started directly rather than through LoadTextureEnq, so this load does not
                    // wait for a texture coroutine.
                    AndroidManager.Instance.StartCoroutine(LoadTexture(data[0]["AVATAR"].Value, aText, aCallback));
                    return;
                }
            }
            if (aCallback != null)
            {
                aCallback(result, aText, null);
            }
        }));
    }

    // p_userId 는  fb@ 77777777 or ro@88888888 or guest@39324a42 의 형태로 날라옴
    public void CasinoLoadAvatarWithUserId(string p_usn, string p_userId, CasinoLoadAvatarCallback aCallback)
    {
        // An empty id returns without calling the callback. The prefix checks run in order and the
        // first match wins. fb@ builds a social-graph picture URL and guest@ gives the default
        // texture. ro@ loads a CDN image named by the id without its @, so ro@88888888 becomes
        // ro88888888.png. Anything else falls back to the API lookup by p_usn.
        if (string.IsNullOrEmpty(p_userId)) return;
        string uri = string.Empty;
        Debug.Log("CasinoLoadAvatarWithUserId Called p_usn " + p_usn + " p_userId "  + p_userId);
        if (p_userId.Contains("fb@"))
        {
            uri = string.Format("http://graph.facebook.com/{0}/picture?type=square", p_userId.Replace("fb@", string.Empty).Trim('\0'));

            Debug.Log("FB URL " + uri);
            AndroidManager.Instance.StartCoroutine(LoadTexture(uri, string.Empty, aCallback));
        }
        else if (p_userId.Contains("guest@"))
        {
            aCallback(RESULT.SUCCESS, string.Empty, AssignManager.Instance.defaultAbleTexture);
        }
        else if (p_userId.Contains("ro@"))
        {
            uri = string.Format("{0}/images/avatar/{1}.png", GlobalDefine._szCDNUrl, p_userId.Replace("@", string.Empty).Trim('\0'));

            AndroidManager.Instance.StartCoroutine(LoadTexture(uri, string.Empty, aCallback));
        }
        else
        {
            CasinoLoadAvatar(p_usn, aCallback);
        }
    }

    public void CasinoLoadAvatar(int aUSN, CasinoLoadAvatarCallback aCallback)
    {
        CasinoLoadAvatar(aUSN.ToString(), aCallback);
    }

    public delegate void CasinoLoadAvatarCallback(RESULT result, string aText, Texture2D aTexture);

    #endregion

    #region Load Document or Image

    public delegate bool MGASSetParam(MGASClient.MGASElement el);

    public delegate void MGASCallback(RESULT result, string aText);

    #endregion

    #region Texture Cache

    /// <summary>
    /// Drops every pending texture load without calling its callback, then starts _maxThread
    /// LoadTextureThread coroutines. The queue must not be null, so this cannot run after
    /// FreeManagedObjects.
    /// </summary>
    public void RestartLoadTextureThread()
    {
        if (runLoadTextureThread == true)
        {
            runLoadTextureThread = false;
            for (int i = 0; i < _maxThread; ++i)
            {
                AndroidManager.Instance.StopCoroutine(LoadTextureThread(i));
            }
        }

        while (m_LoadTextureQueue.Count > 0)
        {
            LoadTextureElement el = m_LoadTextureQueue.Dequeue();
        }

        runLoadTextureThread = true;
        for (int i = 0; i < _maxThread; ++i)
        {
            AndroidManager.Instance.StartCoroutine(LoadTextureThread(i));
        }
    }

    /// <summary>
    /// Queues a load for the texture coroutines; it runs only after Resume has started them.
    /// </summary>
    public void LoadTextureEnq(string aURL, string aText, CasinoLoadAvatarCallback aCallback)
    {
        m_LoadTextureQueue.Enqueue(new LoadTextureElement(aURL, aText, aCallback));
    }

    private bool runLoadTextureThread = false;
    Queue<LoadTextureElement> m_LoadTextureQueue = new Queue<LoadTextureElement>();

    // need thread , else hang up
    IEnumerator LoadTextureThread(int threadseq)
    {
        // Each coroutine handles one load at a time and waits for LoadTexture to finish, so at
        // most _maxThread queued loads run together. An idle coroutine checks the queue once per
        // frame.
        Debug.Log("Start Laod Texture Thread : " + threadseq);

        while( runLoadTextureThread == true)
        {
            if (m_LoadTextureQueue.Count > 0)
            {
                LoadTextureElement el = null;
                lock (m_LoadTextureQueue)
                {
                    el = m_LoadTextureQueue.Dequeue();
                }

                if (el == null)
                    continue;

                yield return AndroidManager.Instance.StartCoroutine(LoadTexture(el.aURL, el.aText, el.aCallback));
            }

            yield return 0;
        }

        Debug.Log("Finished Laod Texture Thread : " + threadseq);
    }

    /// <summary>
    /// Created lazily by LoadTexture under the name tc and disposed in FreeManagedObjects.
    /// </summary>
    CCache m_textureCache;

    /// <summary>
    /// Decodes a cached image when the URL is already stored. Otherwise it downloads the image,
    /// waiting frame by frame, and reports SUCCESS only when there is no error and a texture
    /// exists; it then stores the texture re-encoded as PNG under the URL. After a failed download
    /// the texture is null, so the encoding call throws, the exception is caught and nothing is
    /// cached.
    /// </summary>
    public IEnumerator LoadTexture(string aURL, string aText, CasinoLoadAvatarCallback aCallback)
    {
        if (m_textureCache == null)
        {
            m_textureCache = new CCache("tc", true);
        }

        if (m_textureCache.isCached(aURL) == true)
        {
            byte[] cached = null;

            cached = m_textureCache.load(aURL);

            if (cached != null)
            {
                // The 2×2 size is only a starting size; LoadImage replaces it with the decoded
                // image's size.
                Texture2D tex = new Texture2D(2, 2, TextureFormat.ARGB32, false);
                tex.LoadImage(cached);

                if (aCallback != null)
                    aCallback(RESULT.SUCCESS, aText, tex);

                yield break;
            }
        }
        else
        {
            RESULT res = RESULT.GENERAL_FAIL;
            Texture2D t = null;
            int downloaded = 0;

            WWW www = new WWW(aURL);

            while (!www.isDone)
            {
                yield return 0;
            }

            if (string.IsNullOrEmpty(www.error) && www.texture != null)
            {
                res = RESULT.SUCCESS;
                t = www.texture;
                downloaded = www.bytesDownloaded;
            }

            www.Dispose();
            www = null;

            // The callback runs before caching, so the cache write does not delay the result.
            if (aCallback != null)
                aCallback(res, aText, t);

            try
            {
                m_textureCache.cache(aURL, t.EncodeToPNG());
            }
            catch (Exception e)
            {
            }
        }
    }

    #endregion
}

#region NPTime



/// <summary>
/// Keeps the difference between a network time server's clock and the local UTC clock. reset
/// resolves the server and sends one 48-byte UDP request to port 123. onSendTo then starts
/// ReceiveFrom, and its callback onReceiveFrom sets the offset and succeed. The socket callbacks
/// run on thread-pool threads, and the offset stays zero until a reply is accepted.
/// </summary>
public class NPTime
{
    /// <summary>
    /// Server time minus local UTC at the moment of the reply; both getters add it to
    /// DateTime.UtcNow.
    /// </summary>
    TimeSpan gapLocalAndServer;
    private DateTime epoc = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    public bool succeed = false;

    public NPTime()
    {
        gapLocalAndServer = new TimeSpan(0);
        succeed = false;
    }

    public long getTimeStamp()
    {
        // Example: a local clock 30 seconds slow gives an offset of +30 s, so the stamp is 30
        // higher than the local Unix time.
        long ts = (long)(DateTime.UtcNow + gapLocalAndServer).Subtract(epoc).TotalSeconds;
        return ts;
    }

    public DateTime getDateTime()
    {
        return DateTime.UtcNow.Add(gapLocalAndServer);
    }

    System.Net.Sockets.Socket m_socket;
    System.Net.EndPoint m_remote;
    byte[] buff;

    /// <summary>
    /// Each call starts a new attempt: DNS is resolved synchronously on the caller's thread, one
    /// address is picked at random, any previous socket is closed, and a new socket sends the
    /// request. Any failure logs a warning and returns with succeed still false, so retryNPTime can
    /// try again.
    /// </summary>
    public void reset()
    {
        if (m_remote != null)
        {
            m_remote = null;
        }

        System.Net.IPHostEntry hostentry = null;

        try
        {
            hostentry = System.Net.Dns.GetHostEntry("ntp.game-time.example");
        }
        catch (Exception)
        {
            Debug.LogWarning("NPTime::reset - dns resolve failed 0");
            return;
        }

        if (hostentry == null)
        {
            Debug.LogWarning("NPTime::reset - dns resolve failed 1");
            return;
        }

        System.Net.IPAddress[] addressList = hostentry.AddressList;
        if (addressList == null || addressList.Length == 0)
        {
            Debug.LogWarning("NPTime::reset - dns resolve failed 2");
            return;
        }

        int addridx = UnityEngine.Random.Range(0, addressList.Length - 1);
        m_remote = new System.Net.IPEndPoint(addressList[addridx], 123);

        if (m_socket != null)
        {
            Close();
        }

        try
        {
            m_socket = new System.Net.Sockets.Socket(addressList[addridx].AddressFamily, System.Net.Sockets.SocketType.Dgram, System.Net.Sockets.ProtocolType.Udp);
        }
        catch (System.Net.Sockets.SocketException se)
        {
            Debug.LogWarning(se.ErrorCode + " : " + se.Message);
            Close();
            return;
        }
        catch (Exception ee)
        {
            Debug.LogWarning(" : " + ee.Message);
            Close();
            return;
        }

        // A 48-byte packet with only the first byte set forms the whole request.
        byte[] packet_send = new byte[48];
        packet_send[0] = 0x1B;

        try
        {
            m_socket.BeginSendTo(packet_send, 0, 48, System.Net.Sockets.SocketFlags.None, m_remote, new AsyncCallback(onSendTo), m_socket);
        }
        catch (System.Net.Sockets.SocketException se)
        {
            Debug.LogWarning(se.ErrorCode + " : " + se.Message);
            Close();
        }
        catch (ObjectDisposedException ode)
        {
            Debug.LogWarning("socket closed : " + ode.Message);
            Close();
        }
        catch (Exception e)
        {
            Debug.LogWarning("socket closed : " + e.Message);
            Close();
        }
    }

    /// <summary>
    /// Completes the send. ObjectDisposedException, SocketException and other errors close the
    /// socket; InvalidOperationException just ends the attempt. On success the same socket starts
    /// listening for the reply.
    /// </summary>
    void onSendTo(IAsyncResult aAR)
    {
        System.Net.Sockets.Socket s = (System.Net.Sockets.Socket)aAR.AsyncState;

        try
        {
            int ret = s.EndSendTo(aAR);
        }
        catch (ObjectDisposedException ode)
        {
            Close();
            return;
        }
        catch (InvalidOperationException ioe)
        {
            return;
        }
        catch (System.Net.Sockets.SocketException se)
        {
            Close();
            return;
        }
        catch (Exception e)
        {
            Close();
            return;
        }

        ReceiveFrom();
    }

    private void ReceiveFrom()
    {
        // A fresh 48-byte buffer receives the reply; m_remote is passed by reference and updated
        // to the sender.
        buff = new byte[48];

        try
        {
            m_socket.BeginReceiveFrom(buff, 0, buff.Length, System.Net.Sockets.SocketFlags.None, ref m_remote, new AsyncCallback(onReceiveFrom), m_socket);
        }
        catch (ObjectDisposedException ode)
        {
            Close();
        }
        catch (System.Net.Sockets.SocketException se)
        {
            Close();
        }
        catch (Exception e)
        {
            Close();
        }
    }

    void onReceiveFrom(IAsyncResult aAR)
    {
        System.Net.Sockets.Socket s = (System.Net.Sockets.Socket)aAR.AsyncState;
        int ret = 0;

        try
        {
            ret = s.EndReceiveFrom(aAR, ref m_remote);
            // Only a full 48-byte reply is used. Bytes 40–43 hold the transmit time's whole
            // seconds since 1900 and bytes 44–47 its 32-bit binary fraction, both big-endian,
            // hence the byte swap. Example: a fraction of 0x80000000 adds 500 milliseconds.
            if (ret == 48)
            {
                UInt64 intpart = SwapEndianness(BitConverter.ToUInt32(buff, 40));
                UInt64 fractpart = SwapEndianness(BitConverter.ToUInt32(buff, 44));

                UInt64 milliseconds = (intpart * 1000) + ((fractpart * 1000) / 0x100000000UL);
                // Replies below this fixed lower bound are discarded without setting the offset.
                if (milliseconds < 3660290182925UL)
                {
                    Close();
                    return;
                }

                DateTime networktime = new DateTime(1900, 1, 1, 0, 0, 0, System.DateTimeKind.Utc).AddMilliseconds((long)milliseconds);

                gapLocalAndServer = networktime - DateTime.UtcNow;
                succeed = true;
                Debug.LogWarning("NPTime succeed " + gapLocalAndServer + " " + milliseconds);
                Close();
            }
            else
            {
                Close();
            }
        }
        catch (ObjectDisposedException ode)
        {
            Close();
        }
        catch (InvalidOperationException ioe)
        {
        }
        catch (System.Net.Sockets.SocketException se)
        {
            if (se.ErrorCode == 10004)
            {
                return;
            }

            Close();
        }
        catch (Exception e)
        {
            Close();
        }
    }

    /// <summary>
    /// Does nothing when no socket is open, so every failure path can call it.
    /// </summary>
    private void Close()
    {
        if (m_socket != null)
        {
            m_socket.Close();
            m_socket = null;
        }
    }

    /// <summary>
    /// Reverses the order of the low four bytes, so 0x11223344 becomes 0x44332211; the parameter is
    /// 64-bit but only its low 32 bits are used.
    /// </summary>
    static UInt32 SwapEndianness(UInt64 x)
    {
        return (UInt32)(((x & 0x000000ff) << 24) + ((x & 0x0000ff00) << 8) + ((x & 0x00ff0000) >> 8) + ((x & 0xff000000) >> 24));
    }
}

#endregion
