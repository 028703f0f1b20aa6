/*
 * Runs the loading screen shown between scenes. The caller sets the static target name and
 * fast-load flag, and Start then clears popups, music and top UI and starts the load coroutine.
 * The coroutine picks tip and message text by target and animates the bar halfway over a short
 * wait. It then loads the target additively and, for ManagerScene, chains a second load of
 * LoginScene or LobbyScene. Update fills the bar from the pending operation, and the loader
 * destroys its own object when all loads finish.
 */
using UnityEngine;
using System.Collections;

public class CMiddleSceneLoader : MonoBehaviour {
	/// <summary>
	/// Read once in Start, so it has to be set before this scene loads.
	/// </summary>
	public static string nextSceneName = string.Empty;
	public static bool isFastLoad = false;

	public tk2dClippedSprite _uiSlider;
	public GameObject tipObj = null;
	public SysFontText loadingMsgLabel = null;
	public SysFontText loadingNumLabel = null;
	float loadValue = 0;

	public Transform centerBg = null;

	AsyncOperation status = null;

	void Awake()
	{
	}
	
	// Use this for initialization
	void Start () {

        try
        {
            AssignManager.Instance.gameLVTopUI.setHideAll();
        }
        catch (System.Exception ex)
        {
            // 로비는 컨트롤 없으나 자주 이쪽으로 넘어오므로...
        }

		if (isFastLoad == false)
		{
			if( AudioManager.Instance != null )
			{
				AudioManager.Instance.playBGMFadeOut();
			} 
		}

		if( PopupManager.Instance != null )
		{
			PopupManager.Instance.DeleteOpenPopup();
			PopupManager.Instance.DeleteOpenMessage();
		} 

		// 중간 로딩화면... 열리는 팝업까지 다 지우자...  
		if( CPopupManager.Instance != null )
		{
			CPopupManager.Instance.CloseAll();
			if(CPopupManager.Instance.tournamentInfoPop != null)
			{
				CPopupManager.Instance.tournamentInfoPop.closePop();
			}
		} 

		if( AssignManager.Instance != null && AssignManager.Instance.goPanelTopMenu != null && AssignManager.Instance.goPanelTopMenu.GetComponent<UIPanel>() != null )
		{
			AssignManager.Instance.goPanelTopMenu.GetComponent<UIPanel>().alpha = 0;
		}

		if (_uiSlider)
		{
			_uiSlider.ClipRect = new Rect(0, 0, 0, 1);

		}

		N_gameServerConnector.isGameServerConnect = false;

		StartCoroutine(LoadLevelAdditiveAsync(nextSceneName));


		
	}

	// Update is called once per frame
	void Update () {
		// Forced to 1 every frame so the WaitForSeconds steps of the tip wait run at real speed
		// even if a scene left time scaled or paused.
		Time.timeScale = 1.0f;

		if( status != null)
		{
			// Progress is added, not assigned, so the bar grows each frame by the current progress
			// and is capped at 1.
			loadValue += status.progress;

			if(loadValue > 1.0f)
			{
				loadValue = 1.0f;
			}

			if (_uiSlider)
			{
				_uiSlider.ClipRect = new Rect(0, 0, loadValue, 1);
			}

		}
	}


	IEnumerator LoadLevelInterval(string p_sceneName)
	{
		_uiSlider.ClipRect = new Rect(0, 0, 1.0f, 1);

		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		yield return 0;
		Application.LoadLevel(p_sceneName);
	}

	IEnumerator waitSomeTipTime(float timeValue)
	{
		// Splits the wait into 0.05-second steps. With 1 second that is 20 steps filling from 0 to
		// 0.475, then the value is set to 0.5. With fast load the wait is 0, the loop is skipped
		// and the bar jumps straight to half.
		int frame = (int)(timeValue/0.05f);
		for (int i = 0; i < frame; ++i)
		{
			yield return new WaitForSeconds(0.05f);
			
			loadValue = (0.5f / frame) * i;
			
			if (_uiSlider)
			{
				_uiSlider.ClipRect = new Rect(0, 0, loadValue, 1);
			}
		}

		loadValue = 0.5f;
	}

	void setGameLoadUI()
	{
		// Moves the bar 130 units down and scales it to 80% for the layout used while a tip is
		// shown.
		_uiSlider.transform.localPosition = Vector3.up*-130.0f;
		_uiSlider.transform.localScale = Vector3.one*0.8f;
	}

	IEnumerator LoadLevelAdditiveAsync(string p_sceneName)
	{
		float waitTime = 1f;

		if(isFastLoad == true)
		{
			waitTime = 0;
		}
		
		Debug.Log("p_sceneName = " + p_sceneName);


		bool bIsGameScene = false;
		if (p_sceneName == "LobbyScene")
		{				
			// Coming from any scene but Login shows the tip with type 0. Coming from Login shows a
			// random loading message instead, with no wait.
			if (SceneManager.Instance != null && SceneManager.Instance._eSceneStatePrev != SceneManager.eScene.Login)
			{
                tipObj.GetComponent<CLoadGameTip>().SetGameType(0);
                tipObj.SetActive(true);
                setGameLoadUI();
                yield return StartCoroutine(waitSomeTipTime(waitTime));
			}
			else
			{
				QHUser.dummyUserMoney = -1;
				loadingMsgLabel.Text = StringPack.STRING_LOADING_MSGS[Random.Range(0, StringPack.STRING_LOADING_MSGS.Length)];
			}
		}
		else if (p_sceneName == "LoginScene" || p_sceneName == "ManagerScene" || string.IsNullOrEmpty(p_sceneName))
		{
			tipObj.SetActive(false);
			if (p_sceneName == "ManagerScene")
			{
				loadingMsgLabel.Text = StringPack.STRING_LOADING_MSG1;
				// Without the pre-login path, ManagerScene is the first of two loads, hence the
				// step counter.
				if (N_GData.instance.isPreLoginPro == false)
				{
					loadingNumLabel.Text = "(1/2)";
				}
				else
				{
					loadingNumLabel.Text = string.Empty;
				}
			}
			else
			{
				loadingMsgLabel.Text = string.Empty;
				loadingNumLabel.Text = string.Empty;
			}
		}
		else
		{
			bIsGameScene = true;
			
			tipObj.GetComponent<CLoadGameTip>().SetGameType(LobbyManager.Instance.bGameType);
			tipObj.SetActive(true);

            setGameLoadUI();


			yield return StartCoroutine(waitSomeTipTime(waitTime));
		}


		Resources.UnloadUnusedAssets();
		System.GC.Collect();

		yield return 0;
		Debug.Log("장면 로딩하기 Additive : " + p_sceneName);

		long loadStartTick = System.DateTime.Now.Ticks;
		
		if (p_sceneName == "LobbyScene")
		{
			// Lobby loading waits until a user number and a login token exist, polling once per
			// frame.
			while (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
			{
				yield return 0;
			}
		}

		// Stored in the field so Update can read its progress for the bar.
		status = Application.LoadLevelAdditiveAsync(p_sceneName);
        yield return status;


		if (p_sceneName == "ManagerScene")
		{
			if (N_GData.instance.isPreLoginPro == false)
			{
				SceneManager.Instance.setScenePro(SceneManager.eScene.Login);
				LobbyManager.Instance.bCasinoButton = false;
				
				// Cleared before the bar reset so Update cannot redraw the first load's progress
				// over the reset.
				status = null;
				
				_uiSlider.ClipRect = new Rect(0, 0, 0, 1);
				
				loadValue = 0;
				
				loadingNumLabel.Text = "(2/2)";
				loadingMsgLabel.Text = StringPack.STRING_LOADING_MSG1;
				
				
				status = Application.LoadLevelAdditiveAsync("LoginScene");
				yield return status;
			}
			else
			{
				// The pre-login path waits for login to finish before loading the lobby.
				while(N_GData.instance.isPreLogined == false)
				{
					yield return 0;
				}

				_uiSlider.ClipRect = new Rect(0, 0, 0, 1);
				loadValue = 0;

				loadingMsgLabel.Text = StringPack.STRING_LOADING_MSGS[Random.Range(0, StringPack.STRING_LOADING_MSGS.Length)];

				status = Application.LoadLevelAdditiveAsync("LobbyScene");
				yield return status;
			}
			
		}

		// Destroying the loader ends the loading screen; the additively loaded scenes stay.
		Destroy(this.gameObject);
	}

	public void goToLobby()
	{
		NetworkManager.ConnectToLobby();
	}


    public void OnGameServerDisConnected()
    {
        Debug.Log("OnGameServerDisConnected");
	}
}
