/*
 * Resolves named asset bundles to versioned download URLs, fetches them through Unity's cache with
 * a shared queue worked by up to _maxThread coroutines, and serves assets from the loaded bundles,
 * falling back to packed prefabs and Resources. SetupBundleInfo must run first: it fills dicBundle
 * with a version and URL per key, which LoadCacheOrDownloadQueue, isCached, isBundleLoaded and
 * DownloadThread all read. Callers enqueue elements and then call DownloadStart. The workers
 * dequeue elements, report per-element and overall progress through each element's callback, and
 * requeue failures until trycnt reaches retryDownload. The last worker to exit fires the finish
 * callback when the rounded ratio reaches 1. LoadLevelAddScene and LoadLevelAdditiveAsync wrap
 * this flow to wait for a scene bundle before loading the middle loading scene.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System;
using SimpleJSON;

public class CAssetBundleManager : CBaseDisposable
{
	//지정되지 않은 에셋번들 url을 위한 사전작업 수행시 dicBundle에 세팅
    public class CAssetBundleInfo
    {
        public int 				version;
        /// <summary>
        /// Null until a DownloadThread worker stores the finished request's bundle, and set back to
        /// null by Unload; isBundleLoaded needs it non-null.
        /// </summary>
        public AssetBundle 		bundle;
		/// <summary>
		/// Empty until getBundleUrl fills it; once non-empty, getBundleUrl returns it unchanged
		/// instead of rebuilding it.
		/// </summary>
		public string			url;

        public CAssetBundleInfo( int version )
        {
            this.version = version;
            this.bundle = null;
			this.url = "";
        }

        public CAssetBundleInfo( int version, string url)
        {
            this.version = version;
			this.url = url;
			this.bundle = null;
        }		
    }

    /// <summary>
    /// One queued request for a bundle key. progress keeps the last request progress seen, so each
    /// poll adds only the increase to the shared total, and trycnt counts failed attempts against
    /// retryDownload.
    /// </summary>
    public class CAssetBundleDownloadElement
    {
        public string          				assetBundleKey;
        public float           				progress;
        public int             				trycnt;
		/// <summary>
		/// Called per element with its own progress and the overall ratio; its own progress is -1
		/// when its retries are exhausted.
		/// </summary>
		public loadFromCacheOrDownloadProgress		onloadFromCacheOrDownloadProgress;
		
		public CAssetBundleDownloadElement( string assetBundleKey, loadFromCacheOrDownloadProgress onloadFromCacheOrDownloadProgress)
        {
            this.progress = 0.0f;
            this.trycnt = 0;
            this.assetBundleKey = assetBundleKey;
            this.onloadFromCacheOrDownloadProgress = onloadFromCacheOrDownloadProgress;
        }
    }

	public delegate void finishedLoadFromCacheOrDownload( );
	/// <summary>
	/// Set by SetLoadFromCacheOrDownloadOnFinish; the last worker to exit calls it once when the
	/// rounded overall ratio reaches 1, and then clears it.
	/// </summary>
	finishedLoadFromCacheOrDownload onFinishedLoadFromCacheOrDownload = null;

	//try -> download (only)
	public delegate void loadFromCacheOrDownloadProgress(string assetBundleKey, float progress, float totalProgress);	

    /// <summary>
    /// Maps a bundle key to its version, URL and loaded bundle; in asset-bundle mode the queue
    /// accepts only keys present here.
    /// </summary>
    Dictionary<string /*로드시 request 키*/ , CAssetBundleInfo > dicBundle;

	/// <summary>
	/// URL probed by speedtest; the result is stored under a PlayerPrefs key built from this URL.
	/// </summary>
	public string speedDataCollectionUrl = string.Empty;

    /// <summary>
    /// Upper bound on concurrent DownloadThread coroutines started by DownloadStart.
    /// </summary>
    protected int 					_maxThread = 4;

    /// <summary>
    /// An element whose trycnt equals this is reported with -1 and dropped; at 1, a single failed
    /// attempt ends it.
    /// </summary>
    protected int 					retryDownload = 1;
    protected int 					retryTimeout = 30;
    /// <summary>
    /// Count of running DownloadThread coroutines; DownloadStart raises it and each worker lowers
    /// it on exit.
    /// </summary>
    protected int 					threadCnt = 0;    

    /// <summary>
    /// Sum of per-element progress, with each element adding up to 1; divided by totalProgress to
    /// give the overall ratio.
    /// </summary>
    protected float 				currentProgress = 0.0f;
    /// <summary>
    /// Number of elements enqueued since the last reset, rising by 1 per accepted element; both
    /// counters return to 0 when the last worker exits.
    /// </summary>
    protected float 				totalProgress 	= 0.0f;
	protected Queue< CAssetBundleDownloadElement >	downloadQueue = null; //	 다운로드 대기 큐

	public CAssetBundleManager() 
	{
		dicBundle = new Dictionary<string, CAssetBundleInfo>();		// key, int version, string url
		downloadQueue				= new Queue< CAssetBundleDownloadElement >();
	}
	
	protected override void FreeManagedObjects ()
	{
	}

	/// <summary>
	/// Treats the text before the first '/' as the bundle key and the next segment as the asset
	/// name, as in "Key/Name". Tries the loaded bundle first, then (outside asset-bundle mode) a
	/// CPackedPrefab child of "packedPrefab" named by the key, then Resources.Load with the whole
	/// path. Every hit is returned as a new instance, and a miss logs and returns null.
	/// </summary>
	public GameObject Load(string pathname)
	{		
		UnityEngine.Object obj = null;
		
		string[] strArr = pathname.Split('/');
		if(strArr.Length > 0)
		{
			if (dicBundle.ContainsKey( strArr[0] ) && dicBundle[ strArr[0] ].bundle != null) {
				obj = dicBundle[ strArr[0] ].bundle.LoadAsset(strArr[1]);
			}
			
			if( !GlobalDefine._isAssetBundleScene && obj == null && GameObject.Find("packedPrefab") != null)
			{
				Transform packedPrefabFolder = GameObject.Find("packedPrefab").transform.Find(strArr[0]);
				if(packedPrefabFolder != null)
				{
					GameObject[] prefab = packedPrefabFolder.gameObject.GetComponent<CPackedPrefab>().prefab;
					for(int i = 0 ; i < prefab.Length ; ++i)
					{
						if(prefab[i] != null && prefab[i].name == strArr[1])
						{
							// A packed prefab match returns its clone at once, skipping the
							// Resources fallback.
							return (GameObject)GameObject.Instantiate(prefab[i]);
						}
					}
				}
			}
		}

		if(obj == null)
		{
			// Resources gets the full path, not the split parts.
			obj = Resources.Load(pathname);
		}
		
		if( obj == null )
		{
			Debug.Log("AssetBundleManager::Load failed - " + pathname);
			return null;
		}
		
		return (GameObject)GameObject.Instantiate(obj);
	}
	
	/// <summary>
	/// Uses the same lookup order as Load, but returns the asset itself rather than a clone, and
	/// the bundle lookup is filtered to type T.
	/// </summary>
	public T Load<T>(string pathname) where T : UnityEngine.Object
	{
		T obj = default(T);
		
		string[] strArr = pathname.Split('/');
		if(strArr.Length > 0)
		{
			if (dicBundle.ContainsKey( strArr[0] ) && dicBundle[ strArr[0] ].bundle != null) {
				obj = (T)dicBundle[ strArr[0] ].bundle.LoadAsset(strArr[1], typeof(T));
			}
			
			if( !GlobalDefine._isAssetBundleScene && obj == null && GameObject.Find("packedPrefab") != null)
			{
				Transform packedPrefabFolder = GameObject.Find("packedPrefab").transform.Find(strArr[0]);
				if(packedPrefabFolder != null)
				{
					GameObject[] prefab = packedPrefabFolder.gameObject.GetComponent<CPackedPrefab>().prefab;
					for(int i = 0 ; i < prefab.Length ; ++i)
					{
						if(prefab[i] != null && prefab[i].name == strArr[1])
						{
							// A name match whose prefab is not a T yields null here, without
							// trying Resources.
							return prefab[i] as T;
						}
					}
				}
			}
		}

		if(obj == null)
		{
			obj = Resources.Load<T>(pathname);
		}
		
		if( obj == null )
		{
			Debug.Log("AssetBundleManager::Load failed - " + pathname);
			return default(T);
		}
		
		return obj;
	}

	/// <summary>
	/// Unload(false) frees the bundle while keeping assets already loaded from it. Clearing the
	/// field makes isBundleLoaded false, so the next request goes through the download queue again,
	/// where the cached copy can be reused.
	/// </summary>
	public void Unload(string assetBundleKey)
	{
		if (isBundleLoaded (assetBundleKey) && dicBundle.ContainsKey (assetBundleKey) && dicBundle[ assetBundleKey ].bundle != null) {
			dicBundle[ assetBundleKey].bundle.Unload(false);
			dicBundle[ assetBundleKey ].bundle = null;
		}
	}

	//앱 메인에서 사용하는 씬 로드 함수..
	void LoadScene( string p_sceneName )
	{
		// The coroutine is hosted by AndroidManager.Instance.
		AndroidManager.Instance.StartCoroutine( LoadLevelAddScene(p_sceneName) );
	}

	/// <summary>
	/// In asset-bundle mode, queues the scene's bundle if it is not loaded, starts the workers and
	/// polls every frame; it gives up only when the element it queued reaches retryDownload
	/// failures.
	/// </summary>
	public IEnumerator LoadLevelAddScene( string p_sceneName )
	{
		Debug.Log("Load Level Add Scene : " + p_sceneName);

		if (PopupManager.Instance != null)
		{
			PopupManager.Instance.RemoveQuestCompleteNotice();
		}
	
		if(GlobalDefine._isAssetBundleScene)
		{
			//로드되지 않은 번들을 다운로드.
			CAssetBundleManager.CAssetBundleDownloadElement sceneEl = null;
			if( !isBundleLoaded( p_sceneName ) )
			{
				sceneEl = new CAssetBundleManager.CAssetBundleDownloadElement( p_sceneName, null );
				LoadCacheOrDownloadQueue( sceneEl );
				DownloadStart();
			}	
			
			//번들 로드 완료까지 대기
			while( !isBundleLoaded( p_sceneName ) )
			{
				// The failure check applies only to the element created in this call.
				if( sceneEl != null && sceneEl.trycnt >= retryDownload )
				{
					Debug.Log("Load Level Add Scene download failed : " + p_sceneName);
					yield break;
				}
				yield return 0;
			}
		}

		CMiddleSceneLoader.nextSceneName = p_sceneName;
		yield return Application.LoadLevelAsync("middleLoadingScene");
	}

    /// <summary>
    /// Unlike LoadLevelAddScene, it queues the bundle in any mode and has no failure exit: it
    /// yields every frame until isBundleLoaded turns true.
    /// </summary>
    public IEnumerator LoadLevelAdditiveAsync( string p_sceneName )
	{
		Debug.Log("Load Level Additive Async : " + p_sceneName);

		if( !isBundleLoaded( p_sceneName ) )
		{
			LoadCacheOrDownloadQueue( new CAssetBundleManager.CAssetBundleDownloadElement(p_sceneName, null));
			DownloadStart();
		}	

		while( !isBundleLoaded( p_sceneName ) )
		{
			yield return 0;
		}	

		CMiddleSceneLoader.nextSceneName = p_sceneName;
		yield return Application.LoadLevelAsync("middleLoadingScene");
	}

	/// <summary>
	/// Times one download of speedDataCollectionUrl and stores the rate in MiB per second under
	/// "SPEED_TEST_" plus the URL, negated when the request reports an error. For example,
	/// 3,145,728 bytes in 1.5 s gives 3145728 / 1.5 / 1048576 = 2.0.
	/// </summary>
	IEnumerator speedtest()
	{
		using(WWW www = new WWW(speedDataCollectionUrl))
		{
			DateTime st = DateTime.Now;

			while(!www.isDone)
			{
				yield return 0;
			}

			TimeSpan sp = DateTime.Now - st;

			string net = "unknown";
			if( Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork )
			{
				net = "wifi";
			}
			else if( Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork )
			{
				net = "3g/lte";
			}

			float speed = 0;
			float q = 1f;
			if(www.bytesDownloaded > 0)
			{
				// A sub-millisecond finish is recorded as a fixed 2; otherwise the rate is rounded
				// to five decimals.
				if(sp.TotalMilliseconds > 0)
				{
					if(sp.TotalSeconds > 0)
						q = (float)sp.TotalSeconds;

					speed = (((float)www.bytesDownloaded / q) / (1024 * 1024));

					speed = trim(speed, 5);
				}
				else
				{
					speed = 2f;
				}

				Debug.Log("downloaded bytes : " + www.bytesDownloaded + " / " + q + " / (1024 * 1024) = " + speed);

			}

			if(string.IsNullOrEmpty(www.error))
			{
				Debug.Log(string.Format("cdn speed test success - net:{0} spd:{1} url:{2}", net, speed, speedDataCollectionUrl));
				PlayerPrefs.SetFloat("SPEED_TEST_" + speedDataCollectionUrl, speed);
			}
			else
			{
				Debug.Log(string.Format("cdn speed test fail - net:{0} spd:{1} err:{2} url:{3}", net, speed, www.error, speedDataCollectionUrl));
				// The sign marks failure while the magnitude is kept; zero bytes gives 0.
				PlayerPrefs.SetFloat("SPEED_TEST_" + speedDataCollectionUrl, speed*-1);
			}
		}

	}

	/// <summary>
	/// Returns the URL stored for the key if it is non-empty. Otherwise builds one from the FTP
	/// base, OS name, download version, language and key, and stores it only if the key is already
	/// in dicBundle. Expects a non-empty key.
	/// </summary>
	string getBundleUrl(string assetBundleKey)
	{
		if( dicBundle.ContainsKey (assetBundleKey ) && !string.IsNullOrEmpty (dicBundle[assetBundleKey].url) ) {
			return  dicBundle[assetBundleKey].url;
		}

		string szOS 	= ClientInfo.Instance.GetOSName();
		string szLang 	= ClientInfo.Instance.GetLanguageName();

		// The CHK language type replaces the language name with "chk".
		if( ClientInfo.Instance._nLangType == (int)ClientInfo.LANGUAGE_TYPE.CHK ) {
			szLang = "chk";
		} 

		string strUrl = "";
	
		string szProd = "unity3d";
		char beginChar = (assetBundleKey.ToCharArray()[0]);
		// Keys starting with a lowercase ASCII letter (codes 97 to 122, 'a' to 'z') get the
		// "assetBundle" extension, except "galaxySlot", which keeps "unity3d". For example,
		// "LobbyScene" starts with 'L' (76), giving ".../{lang}_LobbyScene.unity3d".
		if( 97 <= (int)beginChar && 122 >= (int)beginChar && assetBundleKey != "galaxySlot") {
			szProd = "assetBundle";
		}

		strUrl = string.Format("{0}/assetbundle/{1}/{2}/{3}_{4}.{5}", GlobalDefine._szFtpUrl , szOS, GlobalDefine._name_dn_version, szLang, assetBundleKey, szProd);

		// During SetupBundleInfo the key is not added yet, so the URL reaches the entry through
		// its constructor instead.
		if (dicBundle.ContainsKey( assetBundleKey ) ) {
			dicBundle[ assetBundleKey ].url = strUrl;
		} 

		return strUrl;
	}

	//캐시에 존재는 하고 업데이트 없는지 확인 
	public bool isCached(string assetBundleKey)
	{
		// Outside asset-bundle mode, a packed-prefab folder holding any prefab, or a scene in the
		// build, counts as cached without consulting dicBundle.
		if(!GlobalDefine._isAssetBundleScene) {
			if(GameObject.Find("packedPrefab") != null)
			{
				Transform packedPrefabFolder = GameObject.Find("packedPrefab").transform.Find(assetBundleKey);
				if(packedPrefabFolder != null)
				{
					GameObject[] prefab = packedPrefabFolder.gameObject.GetComponent<CPackedPrefab>().prefab;
					if(prefab.Length > 0) return true;
				}
			}
			
			if(Application.CanStreamedLevelBeLoaded(assetBundleKey)) return true;
		}
		
		// Otherwise this returns true only when Unity's cache holds this key's URL at the version
		// from dicBundle; unknown keys give false.
		if (dicBundle.ContainsKey(assetBundleKey)) {
			return Caching.IsVersionCached(getBundleUrl(assetBundleKey), dicBundle[ assetBundleKey ].version);		
		}
		
		return false;		
	}

	/// <summary>
	/// Uses the same shortcuts as isCached outside asset-bundle mode; otherwise the bundle must be
	/// cached at the current version and already stored by a worker.
	/// </summary>
	public bool isBundleLoaded(string assetBundleKey)
	{
		if(!GlobalDefine._isAssetBundleScene) {
			if(GameObject.Find("packedPrefab") != null)
			{
				Transform packedPrefabFolder = GameObject.Find("packedPrefab").transform.Find(assetBundleKey);
				if(packedPrefabFolder != null)
				{
					GameObject[] prefab = packedPrefabFolder.gameObject.GetComponent<CPackedPrefab>().prefab;
					if(prefab.Length > 0) return true;
				}
			}
			
			if(Application.CanStreamedLevelBeLoaded(assetBundleKey)) return true;
		}
		
		// The indexer is reached only after isCached returned true through its dicBundle branch,
		// because its other true paths are the shortcuts already checked above, so the key exists.
		if (isCached(assetBundleKey) && dicBundle[ assetBundleKey ].bundle != null)			
		{
			return true;
		}
		
		return false;	
	}
	
	//캐시 삭제 ex. .. 데이터 클리어할 때..
	public void Delete(string assetBundleKey)
	{  
		// Deletes by URL, so getBundleUrl builds one even for a key not in dicBundle.
		Caching.DeleteFromCache( getBundleUrl (assetBundleKey) ); 
	}
 
	/// <summary>
	/// Sums the lengths of files one level below persistentDataPath/UnityCache/Shared whose path
	/// contains "-" plus the key, and returns 0 when the folder is missing. Matching is by
	/// substring, so files of keys that begin with this key are counted too. An exception ends the
	/// scan and returns the total so far.
	/// </summary>
	public long Size(string assetBundleKey)
	{
		long size = 0;

		try
		{		
			string cacheFolder = Application.persistentDataPath + "/UnityCache/Shared";

			if(Directory.Exists(cacheFolder))
			{
				string[] strDirs = Directory.GetDirectories(cacheFolder);

				foreach(string strDir in strDirs)
				{
					string[] strFiles = Directory.GetFiles(strDir);

					foreach(string strFile in strFiles)
					{
						if(strFile.Contains("-" + assetBundleKey))
						{
							FileInfo finfo = new FileInfo(strFile);
							size += finfo.Length;
						}
					}
				}
			}
		}
		catch(Exception)
		{

		}

		return size;
	}

	//먼저 불러오는 JSON을 파싱해서 각 씬과 리소스 명에 해당하는(BundleKey) 번들 리소스 URL, 버전 등을 가져옴. (1st trigger)
	public void SetupBundleInfo( string jsonstring )
    {
		// Parsing that yields null leaves dicBundle unchanged.
		JSONClass clsData 	= (JSONClass)JSONNode.Parse(jsonstring);

		if(clsData == null) return;

		SetupBundleInfo( clsData );
    }
	
	/// <summary>
	/// Adds one dicBundle entry per top-level key and reads its value as the version. Known "ver_"
	/// keys map to fixed bundle keys; for example, {"ver_lobby": 12} gives dicBundle["LobbyScene"]
	/// with version 12. Dictionary.Add throws on an existing key, so a second call with the same
	/// data throws.
	/// </summary>
	public void SetupBundleInfo( JSONClass cls )
	{

		ArrayList AllKeys = cls.GetKeys();

		if(AllKeys != null)
		{
			if(AllKeys.Count > 0)
			{
				for(int i = 0; i < AllKeys.Count; i++)
				{
		            switch(AllKeys[i].ToString()) {
					    case "ver_manager":
                            dicBundle.Add("ManagerScene" , new CAssetBundleInfo(cls["ver_manager"].AsInt, getBundleUrl("ManagerScene")));	
						    break;
					    case "ver_login":
                            dicBundle.Add("LoginScene" , new CAssetBundleInfo(cls["ver_login"].AsInt, getBundleUrl("LoginScene")));	
						    break;
					    case "ver_lobby":
                            dicBundle.Add("LobbyScene" , new CAssetBundleInfo(cls["ver_lobby"].AsInt, getBundleUrl("LobbyScene")));	
						    break;
					    case "ver_baccarat":
							dicBundle.Add("Baccarat", new CAssetBundleInfo(cls["ver_baccarat"].AsInt, getBundleUrl("Baccarat")));	
						    break;
					    case "ver_holdem":
                            dicBundle.Add("Holdem" , new CAssetBundleInfo(cls["ver_holdem"].AsInt, getBundleUrl("Holdem")));	                                                
						    break;
					    case "ver_heroslot":
                            dicBundle.Add("Slot" , new CAssetBundleInfo(cls["ver_heroslot"].AsInt, getBundleUrl("Slot")));		
						    break;	
					    case "ver_classicslot":
							dicBundle.Add("ClassicSlot", new CAssetBundleInfo(cls["ver_classicslot"].AsInt, getBundleUrl("ClassicSlot")));	
						    break;		
					    case "ver_fullhouseslot":
                            dicBundle.Add("SocialSlot" , new CAssetBundleInfo(cls["ver_fullhouseslot"].AsInt, getBundleUrl("SocialSlot")));	
						    break;
					    case "ver_sicbo":
                            dicBundle.Add("Sicbo" , new CAssetBundleInfo(cls["ver_sicbo"].AsInt, getBundleUrl("Sicbo")));	
						    break;
					    case "ver_pangslot":
							dicBundle.Add("PangSlot", new CAssetBundleInfo(cls["ver_pangslot"].AsInt, getBundleUrl("PangSlot")));	
						    break;	
					    case "ver_eqSlot":
							dicBundle.Add("EQSlot", new CAssetBundleInfo(cls["ver_eqSlot"].AsInt, getBundleUrl("EQSlot")));	
						    break;
					    case "ver_blackjack":
                            dicBundle.Add("BlackJack" , new CAssetBundleInfo(cls["ver_blackjack"].AsInt, getBundleUrl("BlackJack")));	
						    break;
				  	    case "ver_pirateslot":
                            dicBundle.Add("PirateSlot" , new CAssetBundleInfo(cls["ver_pirateslot"].AsInt, getBundleUrl("PirateSlot")));	
						    break;
					    case "ver_wwslot":
							dicBundle.Add("WildWesternSlot", new CAssetBundleInfo(cls["ver_wwslot"].AsInt, getBundleUrl("WildWesternSlot")));
						    break;
					    case "ver_galaxyslot":
                            dicBundle.Add("galaxySlot" , new CAssetBundleInfo(cls["ver_galaxyslot"].AsInt, getBundleUrl("galaxySlot")));	
						    break;
				  	    case "ver_CandyBreakSlot":
							dicBundle.Add("CandyBreakSlot", new CAssetBundleInfo(cls["ver_CandyBreakSlot"].AsInt, getBundleUrl("CandyBreakSlot")));
						    break;
					    case "ver_TrickOrTreatSlot":
							dicBundle.Add("TrickOrTreatSlot", new CAssetBundleInfo(cls["ver_TrickOrTreatSlot"].AsInt, getBundleUrl("TrickOrTreatSlot")));
						    break;
				  	    case "ver_BeautyAndBeastSlot":
							dicBundle.Add("BeautyAndBeastSlot", new CAssetBundleInfo(cls["ver_BeautyAndBeastSlot"].AsInt, getBundleUrl("BeautyAndBeastSlot")));
						    break;
				  	    case "ver_TreasureOfMayaSlot":
							dicBundle.Add("TreasureOfMayaSlot", new CAssetBundleInfo(cls["ver_TreasureOfMayaSlot"].AsInt, getBundleUrl("TreasureOfMayaSlot")));
						    break;
					    default:
						    // Any other JSON key names the bundle as it stands, so its URL
						    // extension follows the first-letter rule in getBundleUrl.
						    dicBundle.Add(AllKeys[i].ToString(), new CAssetBundleInfo(cls[AllKeys[i].ToString()].AsInt, getBundleUrl(AllKeys[i].ToString())));
						    break;
				    }
	    		}
			}
		}

		Debug.Log("SetupBundleInfo:" +dicBundle.Count);
	}

	//인자로 받은 에셋번들 다운로드 요소를 Queue에 추가
    public bool LoadCacheOrDownloadQueue(CAssetBundleDownloadElement el)
    {
        // Asset-bundle mode accepts only keys set up in dicBundle. In other modes a key in
        // dicBundle is always accepted, and an unknown key is accepted only when its scene is in
        // the build and an object with that name exists.
        if ( GlobalDefine._isAssetBundleScene ) {
				
			if(el == null || string.IsNullOrEmpty(el.assetBundleKey) || !dicBundle.ContainsKey(el.assetBundleKey)) {
			    Debug.Log("CAssetBundleManager::LoadCacheOrDownload canceled : " + (el != null && el.assetBundleKey != null && dicBundle.ContainsKey(el.assetBundleKey)));

			    return false;
		    }

	    } else {
        
		    if (el == null || string.IsNullOrEmpty(el.assetBundleKey))
		    {
		        Debug.Log("CAssetBundleManager::LoadCacheOrDownload canceled : " + (el != null && el.assetBundleKey != null && dicBundle.ContainsKey(el.assetBundleKey)));
			    return false; 
		    }
		
        	if( !dicBundle.ContainsKey( el.assetBundleKey ) )
            {
	        	if (!Application.CanStreamedLevelBeLoaded(el.assetBundleKey) || GameObject.Find(el.assetBundleKey) == null) 
                {
					return false;
				}
        	}
        }

		// Each accepted element adds 1 to totalProgress, so the overall ratio counts elements;
		// duplicates are not filtered and are counted twice.
		lock( downloadQueue )
		{
            downloadQueue.Enqueue(el); //큐에 담아둠
			totalProgress++;	
		}
		
        return true;
    }
	
	//DownloadThread 쓰레드에서 날릴 최종 완료 델리게이트 세팅 : 씬 코루틴 쪽에 설정
	public void SetLoadFromCacheOrDownloadOnFinish( finishedLoadFromCacheOrDownload onFinishedLoadFromCacheOrDownload)
	{
		// Set this before DownloadStart; it is called at most once and then cleared.
		this.onFinishedLoadFromCacheOrDownload = onFinishedLoadFromCacheOrDownload;
	}

	//Download thread run: threadCnt을 증가시키며 다운로드 쓰레드 수행
	public void DownloadStart()
	{
		// Tops the worker count up to _maxThread: with threadCnt at 1 and _maxThread at 4, three
		// more start. At the limit none start, and running workers pick up new elements because
		// they loop until the queue is empty.
		for (int iter = threadCnt; iter < _maxThread; ++iter) {
			threadCnt++;
			AndroidManager.Instance.StartCoroutine(DownloadThread());
		}	
	}

	//실제 다운로드 로직//
    IEnumerator DownloadThread()
	{
		CAssetBundleDownloadElement el = null;
		
		while(true)
		{
            el = null;
			
			lock( downloadQueue )
			{
                if (downloadQueue.Count > 0)
                {
                    el = downloadQueue.Dequeue();
                }
			}	
		
            //인자 큐가 비어있을 경우 루프 탈출
            if (el == null)
            {
                break;
            }

			//씬이 로드되어 있다면 +1카운팅시킴
			if (!GlobalDefine._isAssetBundleScene) {
				// Outside asset-bundle mode, a scene in the build or an object with the key's name
				// counts as a finished element worth 1.
				if(Application.CanStreamedLevelBeLoaded(el.assetBundleKey) || GameObject.Find(el.assetBundleKey) != null)
	            {
	                currentProgress++;
	                if (el.onloadFromCacheOrDownloadProgress != null) {
	                    el.onloadFromCacheOrDownloadProgress(el.assetBundleKey, 1.0f, currentProgress / totalProgress);
	                }

					yield return 0;
	                continue;
				}
			}

			//캐싱되고 버전도 최신이고 번들각체에 받은 정보들이 로딩됐다면
			//currentProgress 카운팅시키고 감시용 델리게이트에 진행률 보냄
			if (isCached(el.assetBundleKey) && dicBundle[ el.assetBundleKey ].bundle != null)			
			{
				currentProgress++;
                if (el.onloadFromCacheOrDownloadProgress != null) {
                    el.onloadFromCacheOrDownloadProgress(el.assetBundleKey, 1.0f, currentProgress / totalProgress);
                }

				yield return 0;
				continue;
			}
	
            // Retries are exhausted, so the element is reported with -1 and dropped. It adds
            // nothing to currentProgress, which can keep the rounded ratio below 1 and skip the
            // finish callback.
            if( el.trycnt == retryDownload ) {
                if (el.onloadFromCacheOrDownloadProgress != null) {
                    el.onloadFromCacheOrDownloadProgress(el.assetBundleKey, -1.0f, currentProgress / totalProgress);
                }
				yield return 0;
				continue;
            }

            float progressGap = 0;
			DateTime st = DateTime.Now; 
			// Start time in ticks, later converted to whole seconds for the crash report.
			long sec = st.Ticks;  
			long term = sec; 
			long bytesDownloaded = 0;

			//다운로드 시도 url, 버전체크
			WWW www = WWW.LoadFromCacheOrDownload(dicBundle[ el.assetBundleKey ].url, dicBundle[ el.assetBundleKey ].version);

			//진행 상황 주기적으로 감시, progressGap +-체크
			while( true ) {
	            float progress = www.progress;
	            // Only the increase since the last poll is added; for example, a stored 0.3 and a
	            // new 0.5 add 0.2, so an element contributes at most its final progress.
	            progressGap = progress - el.progress;
	            el.progress = progress;
	            currentProgress += progressGap;

	            // Intermediate callbacks fire only on an increase and below 1; completion is
	            // reported after the loop.
	            if (el.progress != 1.0f && progressGap > 0.0f)
	            {
	                if (el.onloadFromCacheOrDownloadProgress != null) {
	                    el.onloadFromCacheOrDownloadProgress(el.assetBundleKey, el.progress, currentProgress / totalProgress);
	                }
	            }

				if( www.isDone ) {
					// The downloaded size is read from the cache folder through Size, not from the
					// request.
					bytesDownloaded = Size(el.assetBundleKey);
					break;
				}

	            yield return 0;
			}

			DateTime ed = DateTime.Now;
			// There are 10,000,000 ticks per second, and integer division truncates, so 1.9 s
			// gives 1.
			sec = (ed.Ticks - sec) / 10000000;

			float speed = bytesDownloaded;
			if(sec >= 1 && speed > 0) {
				speed /= sec;
			}	

			string msg = "";

			//그러나 번들리소스를 로딩하지 못했을 수도 있음. (구) 리소스와 다를 수 있으므로
			if( !string.IsNullOrEmpty(www.error) || el.progress != 1.0f ) {
				if(!string.IsNullOrEmpty(www.error)) { msg = www.error; }

				// Errors containing "already loaded" are not sent to the crash report, but they
				// still count as a failure and are retried.
				if( msg != null && !msg.Contains("already loaded") ) {
					AndroidManager.Instance.crashReport.Report("", 2, (int)CrashReport.BUGREPORT_CLASSNAME.eCLASS_ASSETBUNDLEMANAGER, string.Format("{{\"url\":\"{0}\",\"version\":\"{1}\",\"progress\":\"{2}\",\"elapsed\":\"{3}\",\"error\":\"{4}\"}}", dicBundle[ el.assetBundleKey ].url, dicBundle[ el.assetBundleKey ].version, el.progress, sec, msg));
				}

				//이전 로딩 진행률만큼 전체 진행률에서 뺌
				currentProgress -= el.progress;
				el.progress = 0;
				// trycnt is compared with retryDownload when this element is dequeued again.
				el.trycnt++;
				www.Dispose();
				www = null;
			
				//혹여 실패했다면 최대 리트라이 전까지는 반복
				lock( downloadQueue ) {
					downloadQueue.Enqueue(el); //try one more. 재시도할 경우 다시 큐에 담음.
				}

				Debug.Log("Download failed .... " + msg);

                yield return 0;
                continue;
            }

			//응답받은 번들 번들 에셋 데이터 set.			
			dicBundle[ el.assetBundleKey ].bundle = www.assetBundle; 

			Debug.Log("CAssetBundleManager::DownloadThread() downloaded !!!! "+ el.assetBundleKey + " " + (dicBundle[ el.assetBundleKey ].bundle != null) + " " + (Caching.IsVersionCached(dicBundle[ el.assetBundleKey ].url, dicBundle[ el.assetBundleKey ].version) ? "Cached!!" : "No Cached.."));

			//그리고 진행률 감시 델리게이트에 진행률 전달
			if (el.onloadFromCacheOrDownloadProgress != null)
            {
				Debug.Log("CAssetBundleManager::DownloadThread() " + el.assetBundleKey + " done : "+ currentProgress +"/"+ totalProgress + " ("+ (currentProgress/totalProgress) +")");
				// Rounding to one decimal lets 0.96 count as complete. If no finish callback is
				// set and no other element is queued or downloading (a worker whose element is done
				// but which has not ended yet leaves the sum whole), this element's callback
				// receives the final 1.0 and the counters are reset.
				float tt = trim(currentProgress/totalProgress, 1);
				if(tt >= 1.0f && onFinishedLoadFromCacheOrDownload == null && downloadQueue.Count == 0 && (threadCnt == 1 || totalProgress - currentProgress < 0.01f)){
					currentProgress = totalProgress = 0;
					el.onloadFromCacheOrDownloadProgress(el.assetBundleKey, 1.0f, 1.0f);
				} else {
					el.onloadFromCacheOrDownloadProgress(el.assetBundleKey, 1.0f, currentProgress / totalProgress );
				}
            }

			www.Dispose();
			www = null;

			yield return 0;
		}

		// Keeps the count from going negative.
		if (threadCnt > 0)
		{		
			threadCnt--;
		}

		// The last worker to exit fires the finish callback when the rounded ratio reaches 1. For
		// example, 3 of 3 elements give 1.0, while 2 of 3 give trim(0.667, 1) = 0.7 and the
		// callback stays set.
		if (threadCnt == 0) {
			Debug.Log("CAssetBundleManager::DownloadThread() all done : "+ currentProgress +"/"+ totalProgress + " ("+ (currentProgress/totalProgress) +")");
			float tt = trim((float)(currentProgress/totalProgress), 1);
			if (tt >= 1.0f && onFinishedLoadFromCacheOrDownload != null) {
				currentProgress = totalProgress = 0;
				onFinishedLoadFromCacheOrDownload();
				onFinishedLoadFromCacheOrDownload = null;
			}

			// The counters reset whether or not the callback fired, so the next batch starts from
			// zero.
			currentProgress = totalProgress = 0;
		}
	}
	
	/// <summary>
	/// Rounds to decPlaces decimals with Mathf.Round; for example, trim(0.94, 1) = round(9.4) / 10
	/// = 0.9. Halfway values go to the even neighbour, and a negative decPlaces returns f
	/// unchanged.
	/// </summary>
	float trim(float f, int decPlaces)
    {        
        if (decPlaces >= 0)
        {            
            float pow = Mathf.Pow(10, decPlaces);
            return Mathf.Round(f * pow) / pow;        
        }

        return f;
    }
}
