/*
 * Drives scene changes and the bundle downloads behind them. SetScene records the target in
 * _eSceneState and starts a coroutine. When asset-bundle scenes are enabled, that coroutine queues
 * the scene's bundles plus a shared "ingame" bundle for cache-or-download, then adds the level
 * from the first bundle. The invited-room and in-game paths reuse the same download step and
 * afterwards send messages to a caller-given object. All three paths share downloadingState as a
 * one-at-a-time gate and as the result that the download callbacks write. Pause, resume and a 10 s
 * reachability poll decide when to reconnect or to reload the current scene through
 * middleLoadingScene.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
/// <summary>
/// 씬 제어하는 컨트롤러.
/// </summary>
public class SceneManager : MonoBehaviour
{
    /// <summary>
    /// Backing field for Instance; filled on first access by finding an existing SceneManager or by
    /// creating one.
    /// </summary>
    private static SceneManager _instance = null;
    public GameObject goOpenScene = null;
    public GameObject goTempScene = null;
    public float[] fOption = new float[8];

    bool _isAutoLogin = false;
    public bool isAutoLogin
    {
        set { _isAutoLogin = value; }
        get { return _isAutoLogin; }
    }

    /// <summary>
    /// Scene ids stored in _eSceneState. GetSceneBundles maps each non-None value to its bundle
    /// list, and isGameScene treats every value except None, Login and CasinoLobby as a game.
    /// </summary>
    public enum eScene
    {
        None = 0,
        Login = 1,
        CasinoLobby = 2,
        BCGame = 3,
        HGame = 4,
        SLGame = 5,
        ClassicSlot = 6,
        SocialSlot = 7,
        Sicbo = 8,
        pangSlot = 9,
        eqSlot = 10,
        blackjack = 11,
        pirateSlot = 12,
        wwSlot = 13,
        galaxySlot = 14,
        CandyBreakSlot = 15,
        TrickOrTreatSlot = 16,
        BeautyAndBeastSlot = 17,
        TreasureOfMayaSlot = 18,
        Bingo = 19,
        DreamingFreezySlot = 20,
        GoldenDragonSlot = 21,
        WheelOfJackpotSlot = 22,
        JourneyToTheWestSlot = 23,
        SluggerSlot = 24,
        JackAndBeanstalkSlot = 25,
        Roulette = 26,
        SeaStorySlot = 27,
        WildAfricaSlot = 28,
        PandaSlot = 29,
        AliceSlot = 30,
        FengShenBangSlot = 31,
        CosmicSlot = 32,
        DerbySlot = 33,
        ZeusSlot = 34,
        KittiesSlot = 35,
        BlazingSlot = 36,
        VieoPoker = 37,
        MadnessOfSolleviaSlot = 38,
        GodOfFortune = 39,
    };

    /// <summary>
    /// Current scene. SetScene assigns it just before starting the load coroutine, which reads it.
    /// setScenePro copies the old value into _eSceneStatePrev first.
    /// </summary>
    public eScene _eSceneState = eScene.Login;
    public eScene _eSceneStatePrev = eScene.Login;
    /// <summary>
    /// Example: Roulette or Bingo gives true; CasinoLobby gives false.
    /// </summary>
    public bool isGameScene()
    {
        if (_eSceneState != eScene.Login && _eSceneState != eScene.None && _eSceneState != eScene.CasinoLobby)
            return true;

        return false;
    }

    /// <summary>
    /// Scenes in this set skip the pause-time reload in appPausePro unless NetworkManager reports
    /// isReDrawScene.
    /// </summary>
    public bool isStayGameScene()
    {
        return (_eSceneState == eScene.Bingo || _eSceneState == eScene.SluggerSlot);
    }

    public bool isDontDisconGame()
    {
        return (_eSceneState == eScene.blackjack );
    }

    private void Start()
    {
        fOption = new float[8];
        Application.targetFrameRate = 40;
        // Replaces any stored FBFriends in DataHelper with a new empty instance at startup.
        DataHelper.Instance().Overwrite<FBFriends>(new FBFriends());
        // Starts the reachability poll, which loops for as long as the coroutine keeps running on
        // this component.
        StartCoroutine(checkInternetState());
    }

    /// <summary>
    /// Common bookkeeping before a scene change. It re-parents the top menu panel under
    /// AssignManager, records the current state as previous, and clears NetworkManager's scene
    /// handler until SetSceneObject supplies a new one. It does not change _eSceneState; the
    /// argument is only logged, so callers assign the new state themselves.
    /// </summary>
    public void setScenePro(eScene eSceneState)
    {
        if (AssignManager.Instance) AssignManager.Instance.goPanelTopMenu.transform.parent = AssignManager.Instance.transform;

        Debug.Log(string.Format("SetScene => {0}", eSceneState));
        _eSceneStatePrev = _eSceneState;
        NetworkManager.instance.CurrentSceneHandler = null;
    }

    public void sceneReload()
    {
        Debug.Log("sceneReload " + _eSceneState.ToString());
    }

    /// <summary>
    /// Waits frame by frame until a FastLoadingScene exists, then does the setScenePro bookkeeping
    /// for the current state and asks that object to load the next scene.
    /// </summary>
    IEnumerator waitForFastScene()
    {
        FastLoadingScene fastSceneObj = null;
        while (true)
        {
            fastSceneObj = GameObject.FindObjectOfType<FastLoadingScene>();

            if (fastSceneObj != null)
                break;

            yield return 0;
        }

        setScenePro(_eSceneState);
        fastSceneObj.loadNextScene();
    }

    /// <summary>
    /// Order matters. setScenePro runs while _eSceneState still holds the old scene, so the old
    /// scene becomes _eSceneStatePrev. _eSceneState is set to the new scene before the load
    /// coroutine starts, because the coroutine snapshots it to detect later changes.
    /// </summary>
    public void SetScene(eScene eSceneState)
    {
        setScenePro(eSceneState);

        AssignManager.Instance.gameLVTopUI.gameResultCnt = 0;

        switch (eSceneState)
        {
            case eScene.Login:
                Debug.Log("_________________________go Login Scene");
                break;
            case eScene.CasinoLobby:
                // Entering the lobby clears the fast-load flag that appPausePro sets before
                // reloading through middleLoadingScene.
                CMiddleSceneLoader.isFastLoad = false;
                Destroy(GameObject.Find("LoadingBF"));
                LobbyManager.Instance.listBuddyRanking.Clear();
                break;
            default:
                break;
        }
        _eSceneState = eSceneState;
        StartGotoSceneWithLoadFromCacheOrDownload();

        LobbyManager.Instance.bCasinoButton = false;
    }


    /// <summary>
    /// Bundle names for a scene, scene bundle first. GotoSceneWithLoadFromCacheOrDownload adds the
    /// level from element 0, while the remaining names are only downloaded. Example:
    /// GoldenDragonSlot yields four names, and the level comes from GoldenDragonSlot. None and any
    /// unlisted value return null, which LoadScene treats as nothing to download.
    /// </summary>
    string[] GetSceneBundles(eScene scene)
    {
        switch (scene)
        {
            case eScene.Login:
                return new string[] { "LoginScene" };

            case eScene.CasinoLobby:
                return new string[] { "LobbyScene", "lobby", "specialdayevent" };

            case eScene.HGame: 
                return new string[] { "Holdem" };

            case eScene.BCGame:
                return new string[] { "Baccarat", "slotgamepopup" };

            case eScene.SLGame:
                return new string[] { "Slot" };

            case eScene.ClassicSlot:
                return new string[] { "ClassicSlot" };

            case eScene.SocialSlot:
                return new string[] { "SocialSlot" };

            case eScene.Sicbo:
                return new string[] { "Sicbo" };

            case eScene.pangSlot:
                return new string[] { "PangSlot" };

            case eScene.eqSlot:
                return new string[] { "EQSlot" };

            case eScene.blackjack:
                return new string[] { "BlackJack" };

            case eScene.pirateSlot:
                return new string[] { "PirateSlot" };

            case eScene.wwSlot:
                return new string[] { "WildWesternSlot" };

            case eScene.galaxySlot:
                return new string[] { "galaxySlot" };
                
            case eScene.CandyBreakSlot:
                return new string[] { "CandyBreakSlot" };

            case eScene.TrickOrTreatSlot:
                return new string[] { "TrickOrTreatSlot" };

            case eScene.BeautyAndBeastSlot:
                return new string[] { "BeautyAndBeastSlot" };

            case eScene.TreasureOfMayaSlot:
                return new string[] { "TreasureOfMayaSlot" };
                
            case eScene.Bingo:
                return new string[] { "Bingo" };

            case eScene.DreamingFreezySlot:
                return new string[] { "DreamingFreezySlot" };

            case eScene.WheelOfJackpotSlot:
                return new string[] { "WheelOfJackpotSlot", "slotgamepopup" };

            case eScene.GoldenDragonSlot:
                return new string[] { "GoldenDragonSlot", "slotgamepopup", "slotgamesymbol", "slotpaytabled" };

            case eScene.JourneyToTheWestSlot:
                return new string[] { "JourneyToTheWestSlot", "slotgamepopup", "slotgamesymbol" };

            case eScene.SluggerSlot:
                return new string[] { "SluggerSlot", "slotgamepopup", "slotgamesymbol" };

            case eScene.JackAndBeanstalkSlot:
                return new string[] { "JackAndBeanstalkSlot", "slotgamepopup", "slotgamesymbol" };

            case eScene.SeaStorySlot:
                return new string[] { "SeaStorySlot", "slotgamepopup", "slotgamesymbol" };

            case eScene.Roulette:
                return new string[] { "Roulette" };

            case eScene.WildAfricaSlot:
                return new string[] { "WildAfricaSlot", "slotgamepopup", "slotgamesymbol" };

            case eScene.PandaSlot:
                return new string[] { "PandaSlot", "slotgamepopup", "slotgamesymbol" };

            case eScene.AliceSlot:
                return new string[] { "AliceSlot", "slotgamepopup", "slotgamesymbol" };

            case eScene.FengShenBangSlot:
                return new string[] { "FengShenBangSlot", "slotgamepopup", "slotgamesymbol" };

            case eScene.CosmicSlot:
                return new string[] { "CosmicSlot", "slotgamepopup", "slotgamesymbol" };

            case eScene.DerbySlot:
                return new string[] { "DerbySlot", "slotgamepopup", "slotgamesymbol" };

            case eScene.ZeusSlot:
                return new string[] { "ZeusSlot", "slotgamepopup", "slotgamesymbol" };

            case eScene.KittiesSlot:
                return new string[] { "KittiesSlot", "slotgamepopup", "slotgamesymbol" };

            case eScene.BlazingSlot:
                return new string[] { "BlazingSlot", "slotgamepopup", "slotgamesymbol" };
                
             case eScene.VieoPoker:
                return new string[] { "VideoPoker",  "slotgamepopup" };

            case eScene.MadnessOfSolleviaSlot:
                return new string[] { "MadnessOfSolleviaSlot", "slotgamepopup", "slotgamesymbol" };

             case eScene.GodOfFortune:
                return new string[] { "FortuneSlot",  "slotgamepopup", "slotgamesymbol" };

        }

        return null;
    }

    /// <summary>
    /// Maps a GAMETYPE to its scene's bundle list. HOLDEM and QHOLDEM share the HGame bundles, and
    /// any type not listed returns null.
    /// </summary>
    public string[] GetSceneBundles(GAMETYPE gameType)
    {
        switch (gameType)
        {
            case GAMETYPE.HOLDEM: return GetSceneBundles(eScene.HGame);
            case GAMETYPE.QHOLDEM: return GetSceneBundles(eScene.HGame);
            case GAMETYPE.BACCARAT: return GetSceneBundles(eScene.BCGame);
            case GAMETYPE.HEROSLOT: return GetSceneBundles(eScene.SLGame);
            case GAMETYPE.CLASSICSLOT: return GetSceneBundles(eScene.ClassicSlot);
            case GAMETYPE.SOCIALSLOT: return GetSceneBundles(eScene.SocialSlot);
            case GAMETYPE.SICBO: return GetSceneBundles(eScene.Sicbo);
            case GAMETYPE.PANGSLOT: return GetSceneBundles(eScene.pangSlot);
            case GAMETYPE.EQSLOT: return GetSceneBundles(eScene.eqSlot);
            case GAMETYPE.BLACKJACK: return GetSceneBundles(eScene.blackjack);
            case GAMETYPE.PIRATESLOT: return GetSceneBundles(eScene.pirateSlot);
            case GAMETYPE.WWSLOT: return GetSceneBundles(eScene.wwSlot);
            case GAMETYPE.GALAXYSLOT: return GetSceneBundles(eScene.galaxySlot);
            case GAMETYPE.CANDYBREAKSLOT: return GetSceneBundles(eScene.CandyBreakSlot);
            case GAMETYPE.TRICKORTREATSLOT: return GetSceneBundles(eScene.TrickOrTreatSlot);
            case GAMETYPE.BEAUTYANDBEASTSLOT: return GetSceneBundles(eScene.BeautyAndBeastSlot);
            case GAMETYPE.TREASUREOFMAYASLOT: return GetSceneBundles(eScene.TreasureOfMayaSlot);
            case GAMETYPE.BINGO: return GetSceneBundles(eScene.Bingo);
            case GAMETYPE.DREAMINGFREEZYSLOT: return GetSceneBundles(eScene.DreamingFreezySlot);
            case GAMETYPE.GOLDENDRAGONSLOT: return GetSceneBundles(eScene.GoldenDragonSlot);
            case GAMETYPE.WHEELOFJACKPOTSLOT: return GetSceneBundles(eScene.WheelOfJackpotSlot);
            case GAMETYPE.JOURNEYTOTHEWESTSLOT: return GetSceneBundles(eScene.JourneyToTheWestSlot);
            case GAMETYPE.SLUGGERSLOT: return GetSceneBundles(eScene.SluggerSlot);
            case GAMETYPE.JACKANDBEANSTALKSLOT: return GetSceneBundles(eScene.JackAndBeanstalkSlot);
            case GAMETYPE.SEASTORYSLOT: return GetSceneBundles(eScene.SeaStorySlot);
            case GAMETYPE.ROULETTE: return GetSceneBundles(eScene.Roulette);
            case GAMETYPE.WILDAFRICASLOT: return GetSceneBundles(eScene.WildAfricaSlot);
            case GAMETYPE.PandaSlot: return GetSceneBundles(eScene.PandaSlot);
            case GAMETYPE.AliceSlot: return GetSceneBundles(eScene.AliceSlot);
            case GAMETYPE.FengShenBangSlot: return GetSceneBundles(eScene.FengShenBangSlot);
            case GAMETYPE.CosmicSlot: return GetSceneBundles(eScene.CosmicSlot);
            case GAMETYPE.DerbySlot: return GetSceneBundles(eScene.DerbySlot);
            case GAMETYPE.ZeusSlot: return GetSceneBundles(eScene.ZeusSlot);
            case GAMETYPE.KittiesSlot: return GetSceneBundles(eScene.KittiesSlot);
            case GAMETYPE.BlazingSlot: return GetSceneBundles(eScene.BlazingSlot);
            case GAMETYPE.VideoPoker: return GetSceneBundles(eScene.VieoPoker);
            case GAMETYPE.MadnessOfSollevia: return GetSceneBundles(eScene.MadnessOfSolleviaSlot);
            case GAMETYPE.GodOfFortune: return GetSceneBundles(eScene.GodOfFortune);
        }

        return null;
    }

    /// <summary>
    /// Takes a GAMETYPE as int and returns true only when every bundle of that game is cached; for
    /// example, SeaStorySlot needs all three of its names cached. An unknown type returns false.
    /// The shared ingame bundle that LoadScene also fetches is not part of this check.
    /// </summary>
    public bool IsCachedScene(int gameType)
    {
        string[] bundles = GetSceneBundles((GAMETYPE)gameType);

        if (bundles == null)
            return false;

        bool check = true;
        for (int i = 0; i < bundles.Length; i++)
        {
            check = check && AndroidManager.Instance.bundleManager.isCached(bundles[i]);
        }

        return check;
    }

    public void StartGotoSceneWithLoadFromCacheOrDownload()
    {
        StartCoroutine("GotoSceneWithLoadFromCacheOrDownload");
    }

    /// <summary>
    /// Shared gate and result for all download paths: -2 idle, 0 downloading, 1 finished, -1
    /// failed. A path proceeds only from -2 and sets 0. It then waits for the callbacks in
    /// LoadScene to move the value off 0, and resets it to -2 on both success and failure.
    /// </summary>
    int downloadingState = -2;
    IEnumerator GotoSceneWithLoadFromCacheOrDownload()
    {
        // Reached through a named StartCoroutine, so a second SetScene during a download exits
        // here; the running load, finding _eSceneState changed, starts again for the new scene.
        if (downloadingState != -2)
            yield break;

        downloadingState = 0;
        LobbyManager.Instance.listBuddyRanking.Clear();

        // Snapshot of the target, compared with _eSceneState after the wait to notice a SetScene
        // made in the meantime.
        eScene tScene = _eSceneState;
        string[] bundles = GetSceneBundles(_eSceneState);

        if(GlobalDefine._isAssetBundleScene)
        {
            // LoadScene only queues the downloads, starts them and yields once; completion is seen
            // through downloadingState in the loop below.
            yield return StartCoroutine(LoadScene(bundles, null, gameObject, "StartGotoSceneWithLoadFromCacheOrDownload"));
            
            while (downloadingState == 0)
                yield return 0;

            // On failure the gate is reopened and no level is loaded; LoadScene's callback has
            // already shown any error box and hidden the progress sprite.
            if(downloadingState == -1)
            {
                downloadingState = -2;
                yield break;
            }

            // Entering the lobby also waits, with no timeout, until ClientInfo reports that the
            // service key exists.
            if (_eSceneState == eScene.CasinoLobby)
            {
                while (!ClientInfo.Instance.isMgasServiceKeyExist)
                {
                    yield return 0;
                }
            }
        }

        // Reset before the restart check, because a restarted coroutine would exit at its own
        // guard if the state were still 0.
        downloadingState = -2;
        if (_eSceneState != tScene)
        {
            StartGotoSceneWithLoadFromCacheOrDownload();
            yield break;
        }
        // Adds the level from the first bundle name, which is the scene bundle by GetSceneBundles'
        // ordering. When asset-bundle scenes are off, the download block is skipped and execution
        // comes straight here.
        StartCoroutine(AndroidManager.Instance.bundleManager.LoadLevelAddScene(bundles[0]));
        yield break;
    }

    public void StartInvitedSceneWithLoadFromCacheOrDownload(int gameType, GameObject p_goTarget, string p_szFunction, tk2dRadialSprite p_goObject = null)
    {
        StartCoroutine(InvitedSceneWithLoadFromCacheOrDownload(gameType, p_goTarget, p_szFunction, p_goObject));
    }

    /// <summary>
    /// Download path for joining an invited room, with the same gate and waiting as the scene path.
    /// p_goObject shows progress, and p_goTarget with p_szFunction receives the error box.
    /// p_goTarget gets enterTheInvitedRoom only after success or when asset-bundle scenes are off;
    /// on failure nothing is sent.
    /// </summary>
    IEnumerator InvitedSceneWithLoadFromCacheOrDownload(int gameType, GameObject p_goTarget, string p_szFunction, tk2dRadialSprite p_goObject = null)
    {
        if (downloadingState != -2)
            yield break;

        if(GlobalDefine._isAssetBundleScene)
        {
            downloadingState = 0;
            string[] bundles = GetSceneBundles((GAMETYPE)gameType);
            yield return StartCoroutine(LoadScene(bundles, p_goObject, p_goTarget, p_szFunction));

            while (downloadingState == 0)
                yield return 0;

            if (downloadingState == -1)
            {
                downloadingState = -2;
                yield break;
            }

            downloadingState = -2;
        }
        p_goTarget.SendMessage("enterTheInvitedRoom");
    }

    public void StartInGameSceneWithLoadFromCacheOrDownload(int gameType, GameObject p_goTarget, string p_szFunction, tk2dRadialSprite p_goObject = null)
    {
        StartCoroutine(InGameSceneWithLoadFromCacheOrDownload(gameType, p_goTarget, p_szFunction, p_goObject));
    }

    /// <summary>
    /// Same gate and waiting as the other paths. Unlike the invited path, it resets the gate and
    /// gives up when the game type has no bundles. After success it sends getGameBlindList and then
    /// requestAssetDownGift to p_goTarget, in that order.
    /// </summary>
    IEnumerator InGameSceneWithLoadFromCacheOrDownload(int gameType, GameObject p_goTarget, string p_szFunction, tk2dRadialSprite p_goObject = null)
    {
        Debug.LogWarning("1");
        if (downloadingState != -2)
            yield break;

        Debug.LogWarning("2");
        if (GlobalDefine._isAssetBundleScene)
        {
            downloadingState = 0;
            Debug.LogWarning("3");
            string[] bundles = GetSceneBundles((GAMETYPE)gameType);
            Debug.LogWarning("4");
            if (bundles == null || bundles.Length == 0)
            {
                downloadingState = -2;
                yield break;
            }


            yield return StartCoroutine(LoadScene(bundles, p_goObject, p_goTarget, p_szFunction));
            Debug.LogWarning("5");
            while (downloadingState == 0)
                yield return 0;

            Debug.LogWarning("6");
            if (downloadingState == -1)
            {
                downloadingState = -2;
                yield break;
            }
            Debug.LogWarning("7");
            downloadingState = -2;
Debug.LogWarning("4");
        }

        p_goTarget.SendMessage("getGameBlindList");
        p_goTarget.SendMessage("requestAssetDownGift");

    }

    /// <summary>
    /// Queues the shared ingame bundle, then each named bundle, starts the downloads, and returns
    /// after one frame. Results arrive through the per-bundle callbacks, which write
    /// downloadingState. Any bundle not reported as cached has its entry deleted before it is
    /// queued. A null list returns before anything is queued and leaves downloadingState unchanged.
    /// </summary>
    IEnumerator LoadScene(string[] bundles, tk2dRadialSprite p_goObject = null, GameObject p_goTarget = null, string p_szFunction = null)
    {
        if (bundles == null)
            yield break;

        if (!AndroidManager.Instance.bundleManager.isCached("ingame"))
            AndroidManager.Instance.bundleManager.Delete("ingame");

        if (AndroidManager.Instance.bundleManager.LoadCacheOrDownloadQueue(new CAssetBundleManager.CAssetBundleDownloadElement("ingame", (assetBundleKey, progress, totalProgress) =>
        {
            // A progress of -1 marks failure. The bundle's entry is deleted, and an OK box with
            // the network error and bundle key goes to p_goTarget's p_szFunction when both are
            // given. The progress sprite is zeroed and hidden, and the gate is set to -1.
            if (progress == -1)
            {
                AndroidManager.Instance.bundleManager.Delete(assetBundleKey);

                if (p_goTarget != null && !String.IsNullOrEmpty(p_szFunction))
                {
                    AndroidManager.Instance.ShowMessageBox(MESSAGE_BOX_TYPE.MB_OK, StringPack.STRING_NETWORK_ERROR_MSG + " " + assetBundleKey, p_goTarget, p_szFunction);
                }

                if (p_goObject != null)
                {
                    p_goObject.Value = 0;
                    p_goObject.gameObject.SetActive(false);
                }
                downloadingState = -1;
            }
            else
            {
                // Otherwise the sprite shows totalProgress, and reaching 1 marks the download
                // finished. For example, 0.4 only updates the sprite, while 1.0 sets the state to
                // 1.
                if (p_goObject != null)
                {
                    p_goObject.Value = totalProgress;
                }

                if (totalProgress >= 1f)
                {
                    downloadingState = 1;
                }
            }
        })))
        {
        }
        else
        {
            // A queue request that returns false counts as a failure, the same as a failed
            // download.
            downloadingState = -1;
        }

        for (int i = 0; i < bundles.Length; ++i)
        {
            if(!AndroidManager.Instance.bundleManager.isCached(bundles[i]))
                AndroidManager.Instance.bundleManager.Delete(bundles[i]);

            // Same callback logic as for ingame, applied to each scene bundle in turn.
            if (AndroidManager.Instance.bundleManager.LoadCacheOrDownloadQueue(new CAssetBundleManager.CAssetBundleDownloadElement(bundles[i], (assetBundleKey, progress, totalProgress) =>
            {
                if (progress == -1)
                {
                    AndroidManager.Instance.bundleManager.Delete(assetBundleKey);

                    if (p_goTarget != null && !String.IsNullOrEmpty(p_szFunction))
                    {
                        AndroidManager.Instance.ShowMessageBox(MESSAGE_BOX_TYPE.MB_OK, StringPack.STRING_NETWORK_ERROR_MSG + " " + assetBundleKey, p_goTarget, p_szFunction);
                    }

                    if (p_goObject != null)
                    {
                        p_goObject.Value = 0;
                        p_goObject.gameObject.SetActive(false);
                    }
                    downloadingState = -1;
                }
                else
                {
                    if (p_goObject != null)
                    {
                        p_goObject.Value = totalProgress;
                    }

                    if (totalProgress >= 1f)
                    {
                        downloadingState = 1;
                    }
                }
            })))
            {
            }
            else
            {
                downloadingState = -1;
            }
        }
        // Downloads begin only here, after every element has been queued.
        AndroidManager.Instance.bundleManager.DownloadStart();
        
        yield return 0;
    }
	
	public AsyncOperation status;
	
	/// <summary>
	/// Index-based load. It starts an async level load and has CheckLoad log the progress. It then
	/// waits for completion, frees unused assets and runs a garbage collection.
	/// </summary>
	IEnumerator LoadScene(int index) {
        Debug.Log("SCENE CHANGE : " + index);
        status = Application.LoadLevelAsync(index);
        Debug.Log("Dev Scene Load Test : " + status.progress);

        StartCoroutine("CheckLoad");
		yield return status;
        Debug.Log("Complete LoadScene______________________");
        Resources.UnloadUnusedAssets();
        GC.Collect();
	}
	
	/// <summary>
	/// Logs progress every 0.1 s by starting a new copy of itself until status.progress reaches 1,
	/// so at most one copy is waiting at a time.
	/// </summary>
	IEnumerator CheckLoad() {
		yield return new WaitForSeconds(0.1f);
        if (status.progress < 1.0f)
        {
            Debug.Log("Dev Scene Load Test : " + status.progress);
            StartCoroutine("CheckLoad");
        }
        else
            StopCoroutine("CheckLoad");
	}

    /// <summary>
    /// Registers the new scene's root object as goOpenScene and as NetworkManager's scene handler,
    /// restoring what setScenePro cleared; a null or destroyed object is ignored.
    /// </summary>
    public void SetSceneObject(GameObject go)
    {
        if(go)
        {
            Debug.Log("SceneManager::SetSceneObject TopMenu Reset.");
            goOpenScene = go;
            NetworkManager.instance.CurrentSceneHandler = go;
        }
    }

    #region AppPause
    /// <summary>
    /// Lets other code run the same handling that Unity triggers on pause and resume.
    /// </summary>
    public void callOnApplicationPause(bool pause)
    {
        OnApplicationPause(pause);
    }

    /// <summary>
    /// HGame and Bingo run appPausePro directly on both pause and resume. Other scenes store the
    /// pause time as a ticks string on pause. On resume, checkPauseTime uses the elapsed time to
    /// decide whether to run a pause-and-resume cycle.
    /// </summary>
    private void OnApplicationPause(bool pause)
    {
        Debug.Log("OnApplicationPause " + pause);
        AndroidManager.Instance.ApplicationPause(pause);

        if(_eSceneState == eScene.HGame || _eSceneState == eScene.Bingo)
        {
            appPausePro(pause);
        }
        else
        {
            if (pause)
            {
                PlayerPrefs.SetString("AppPauseTime", DateTime.Now.Ticks.ToString());
            }
            else
            {
                StartCoroutine("checkPauseTime");
            }
        }
    }

    /// <summary>
    /// Acts only in the lobby or a game scene. With pause true it notifies NetworkManager,
    /// returning there for Bingo or SluggerSlot unless isReDrawScene is set. Otherwise, when no
    /// Facebook transfer is flagged, it reconnects the lobby in place or reloads the current scene.
    /// With pause false it only passes the resume to NetworkManager.
    /// </summary>
    public void appPausePro(bool pause)
    {
        if (_eSceneState == eScene.CasinoLobby || isGameScene())
        {
            if (pause)
            {
                NetworkManager.ApplicationPause(pause);

                if (isStayGameScene() &&
                    !NetworkManager.instance.isReDrawScene)
                    return;

                if (!N_GData.instance.isFacebookTrans)
                {
                    long ticks;
                    bool bTime = false;
                    // bTime stays false if no valid ticks string is stored. Only the day of the
                    // month is compared, so a pause at 23:59 checked at 00:01 differs and even the
                    // lobby is reloaded.
                    if (Int64.TryParse(PlayerPrefs.GetString("AppPauseTime"), out ticks))
                    {
                        DateTime dt = new DateTime(ticks);
                        bTime = (dt.Day == DateTime.Now.Day);
                    }

                    // A lobby return on the same day skips the reload and asks the CasinoLobby
                    // object to reconnect.
                    if (_eSceneState == eScene.CasinoLobby && bTime)
                    {
                        setScenePro(eScene.CasinoLobby);
                        GameObject.FindObjectOfType<CasinoLobby>().SendMessage("Reconnected");
                    }
                    else
                    {
                        setScenePro(_eSceneState);
                        // Sets the fast-load flag for middleLoadingScene; SetScene clears it again
                        // on entering the lobby.
                        CMiddleSceneLoader.isFastLoad = true;
                        Application.LoadLevel("middleLoadingScene");
                    }
                }
            }
            else
            {
                if(!N_GData.instance.isFacebookTrans)
                    NetworkManager.ApplicationPause(pause);
            }
        }
    }
    #endregion

    #region internet check
    bool preNetState = false;
    /// <summary>
    /// Polls every 10 s. It reconnects only on a change from offline to online. preNetState is
    /// updated on every poll, so each later return to online triggers a reconnect.
    /// </summary>
    IEnumerator checkInternetState()
    {
        // The first reading is taken before the first wait, so being online at start does not
        // count as a change.
        preNetState = AndroidManager.Instance.InternetReachability();

        bool nowNetState = false;
        while(true)
        {
            yield return new WaitForSeconds(10f);
            nowNetState = AndroidManager.Instance.InternetReachability();

            if (preNetState != nowNetState &&
                nowNetState)
            {
                NetworkManager.instance.tryConnectToNowGame(true);
            }
            preNetState = nowNetState;
        }
    }
    #endregion

    #region pause time lose process

    bool isLoadingAdded = false;
    /// <summary>
    /// Reads the stored pause time and, when the pause lasted too long or crossed a day, simulates
    /// a pause followed one frame later by a resume through appPausePro. Nothing happens when no
    /// time is stored.
    /// </summary>
    IEnumerator checkPauseTime()
    {
        string strLastTime = PlayerPrefs.GetString("AppPauseTime");
        Debug.Log("AppPauseTime " + strLastTime);

        if(!String.IsNullOrEmpty(strLastTime))
        {
            // Elapsed time in DateTime ticks of 100 ns each.
            long lastTime = DateTime.Now.Ticks - Convert.ToInt64(strLastTime);

            // 600,000,000 ticks is 60 s. A 90 s pause gives 900,000,000 and triggers the cycle.
            if (600000000 < lastTime)        //1min
            {
                appPausePro(true);
                yield return 0;
                appPausePro (false);
            }
            else
            {
                DateTime appPaused = new DateTime(Convert.ToInt64(strLastTime));
                // A short pause still triggers it when the day of the month changed, for example
                // 30 s spanning midnight.
                if(appPaused.Day != DateTime.Now.Day)
                {
                    appPausePro (true);
                    yield return 0;
                    appPausePro (false);
                }
            }
        }
    }

    #endregion

    public void resetPack()
    {
    }
    
    /// <summary>
    /// Lazy singleton. It returns an instance already in the scene if there is one; otherwise it
    /// creates a GameObject with this component and keeps it across level loads.
    /// </summary>
    public static SceneManager Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType(typeof(SceneManager)) as SceneManager;

                if (!_instance)
                {
                    var obj = new GameObject { name = "SceneManager" };
                    _instance = obj.AddComponent(typeof(SceneManager)) as SceneManager;
                    DontDestroyOnLoad(_instance);
                }
            }
            return _instance;
        }
    }
}
