/*
 * Runs the splash scene: it prepares global state, shows download progress, and either starts the
 * client-info request or waits for a developer to pick a server. Awake hands the slider, labels
 * and loading sprite to ClientInfo. In the DEVELOPER and DEV_OUTSIDE modes it shows the dev
 * buttons; otherwise it calls ClientInfo_Request at once. Each dev-button handler sets the mode,
 * calls GlobalDefine.Initialize and then ClientInfo_Request, in that order. Update pumps queued
 * network packets every frame and animates two loading dots.
 */
using UnityEngine;
using System.Net;


public class Splash : MonoBehaviour
{
	public UISlider _uiSlider;
	public UILabel _uiLabelDownload;
	public N_SysFontText assetDownMsg;
	public GameObject _goLoadingSprite;
	public GameObject[] _uiPointSprite = new GameObject[2];
	public GameObject goJason;

	public void tCallBack()
	{
	}
	
	void Awake()
	{
		AndroidManager aInstance = AndroidManager.Instance;
		WebManager webInstance = WebManager.Instance;
		
		SceneManager.Instance.SetSceneObject(gameObject);
		
		Screen.sleepTimeout = (int)SleepTimeout.NeverSleep;
		
        
        // An active goJason forces the REAL mode before the dev-button check below reads the mode.
        if (goJason && goJason.activeSelf)
        {
            GlobalDefine._My_Developer = MY_DEVELOPER.REAL;            
        }
		
		// ClientInfo gets the progress widgets only when a slider is assigned.
		if (_uiSlider)
		{
			ClientInfo.Instance._uiSlider = _uiSlider;
			ClientInfo.Instance._uiLabelDownload = _uiLabelDownload;

			ClientInfo.Instance._uiLoadingMsgTxt = assetDownMsg;
		}
		
		if (_goLoadingSprite)
		{
			_goLoadingSprite.SetActive(true);
			ClientInfo.Instance._goLoadingSprite = _goLoadingSprite;
		}
		
		Debug.Log("Splash Awkae :: 6");
        
        if (GlobalDefine._My_Developer == MY_DEVELOPER.DEVELOPER || GlobalDefine._My_Developer == MY_DEVELOPER.DEV_OUTSIDE)
		{
			devBts.SetActive(true);
		}
		else
		{
			devBts.SetActive(false);
			ClientInfo.Instance.ClientInfo_Request();
		}
	}
	
	public void setDevOutSide()
	{
		devBts.SetActive(false);
		GlobalDefine._My_Developer = MY_DEVELOPER.DEV_OUTSIDE;
		GlobalDefine.Initialize();
		ClientInfo.Instance.ClientInfo_Request();
	}
	
	public void setDevInSide()
	{
		devBts.SetActive(false);
		GlobalDefine._My_Developer = MY_DEVELOPER.DEVELOPER;
		GlobalDefine.Initialize();
		ClientInfo.Instance.ClientInfo_Request();
	}

	public void setDevQA()
	{
		devBts.SetActive(false);
		GlobalDefine._My_Developer = MY_DEVELOPER.DEV_QA;
		GlobalDefine.Initialize();
		ClientInfo.Instance.ClientInfo_Request();
	}
	
	public void setMarket()
	{
		devBts.SetActive(false);
		GlobalDefine._My_Developer = MY_DEVELOPER.MARKET;
		GlobalDefine.Initialize();
		ClientInfo.Instance.ClientInfo_Request();
	}
	
	public void setLanguage()
	{
		transform.Find("Camera/Anchor/Panel/DevBts/Language/Label").GetComponent<UILabel>().text = ClientInfo.Instance.RotateLanguage();
	}
	
	public GameObject devBts;
	/// <summary>
	/// Input must be "host:port:tver". For example "abc:9000:-3" passes: the port is between 1 and
	/// 65535, and tver is not positive.
	/// </summary>
	public void setDevIPPort()
	{
		UIInput devInputField = devBts.transform.Find("Input").GetComponent<UIInput>();
		string str = devInputField.value;
		string[] ss = str.Split(':');
		int port, tver;
		if (ss == null || ss.Length != 3 || string.IsNullOrEmpty(ss[0]) || !int.TryParse(ss[1], out port) || !int.TryParse(ss[2], out tver))
		{
			AndroidManager.Instance.ShowMessageBox( MESSAGE_BOX_TYPE.MB_OK, 
			    "wrong input, use domain:port:tver format",
			    gameObject, "tCallBack", string.Empty, string.Empty,  0  );
			
			return;
		}
		
		if (port <= 0 || port > 65535)
		{
			AndroidManager.Instance.ShowMessageBox( MESSAGE_BOX_TYPE.MB_OK, 
			    "wrong port",
			    gameObject, "tCallBack", string.Empty, string.Empty,   0 );
			
			return;
		}
		
		IPAddress[] ipAddr = null;
		
		// Two special host names force the MARKET mode, a tver of -255 and one fixed host name.
		// Any other host runs in DEVELOPER mode and must give a tver of zero or less.
		if (ss[0] == "live" || ss[0] == "fhcgs1")
		{
			tver = -255;
			ss[0] = "fhcgs1";
			GlobalDefine._My_Developer = MY_DEVELOPER.MARKET;
		}
		else
		{
			if (tver > 0)
			{
				AndroidManager.Instance.ShowMessageBox( MESSAGE_BOX_TYPE.MB_OK, 
				    "wrong tver",
				    gameObject, "tCallBack", string.Empty, string.Empty,   0 );
				
				return;
			}
			
			GlobalDefine._My_Developer = MY_DEVELOPER.DEVELOPER;
		}
		
		bool isDomain = true;
		
		// The host is first resolved as a name with a fixed domain suffix. A lookup failure is
		// swallowed so the literal-IP attempt can run next.
		try 
		{
			ipAddr = Dns.GetHostAddresses(ss[0] + ".gameserver.example");
		}
		catch (System.Exception) 
		{
		}
		
		if (ipAddr == null || ipAddr.Length == 0)
		{
			try
			{
				// If Parse throws, ipAddr is left as a one-element array holding null, which
				// passes the length test below. The null-element check that follows is what
				// reports an address that cannot be parsed.
				ipAddr = new IPAddress[1];
				ipAddr[0] = IPAddress.Parse(ss[0]);
				isDomain = false;
			}
			catch (System.Exception) 
			{
			}
		}
		
		if (ipAddr == null || ipAddr.Length == 0)
		{
			AndroidManager.Instance.ShowMessageBox( MESSAGE_BOX_TYPE.MB_OK, 
			    "cannot resolve domain " + ss[0] + ".gameserver.example",
			    gameObject, "tCallBack", string.Empty, string.Empty, 0   );
			
			return;
		}
		
		if (ipAddr != null && ipAddr[0] == null)
		{
			AndroidManager.Instance.ShowMessageBox( MESSAGE_BOX_TYPE.MB_OK, 
			    "cannot parse ip " + ss[0],
			    gameObject, "tCallBack", string.Empty, string.Empty, 0   );
			
			return;
		}
		
		// The stored server address keeps the suffix only when name resolution succeeded.
		if (isDomain)
			PlayerPrefs.SetString("ServerIp", ss[0] + ".gameserver.example");
		else
			PlayerPrefs.SetString("ServerIp", ss[0]);
        
		PlayerPrefs.SetInt("ServerPort", port);
        
		N_GData.instance.tVer = tver;
        
		// The new address and port are saved before Initialize and ClientInfo_Request run.
		devBts.SetActive(false);
		GlobalDefine.Initialize();
		ClientInfo.Instance.ClientInfo_Request();
		N_GData.instance.labelDebug(ss[0] + ":" + ss[1]);
	}
	
	void Start ()
	{
		// Only indexes 0 and 1 are read, so a non-empty array must hold at least two entries.
		if (_uiPointSprite.Length > 0)
		{
			for(int i = 0; i < 2; i++)
			{
				if (_uiPointSprite[i])
				{
					_uiPointSprite[i].SetActive(false);
				}
			}
		}
	}
	
	private float _fPointTime = 0;
	private int _nPointIndex = 0;
	
	// Update is called once per frame
	void Update ()
	{
		if(NetworkManager.instance)
		{
			NetworkManager.instance.PopPacket();
		}
		
		// Once a second the dots step through three states: none shown, the first shown, then both
		// shown. The first step happens as soon as more than one second of game time has passed.
		if ((Time.time - _fPointTime) > 1.0f)
		{
			_fPointTime = Time.time;
			
			if (_uiPointSprite.Length > 0)
			{
				if (_nPointIndex == 1)
				{
					if (_uiPointSprite[0])
					{
						_uiPointSprite[0].SetActive(true);
					}
					
					if (_uiPointSprite[1])
					{
						_uiPointSprite[1].SetActive(false);
					}
				}
				else if (_nPointIndex == 2)
				{
					if (_uiPointSprite[0])
					{
						_uiPointSprite[0].SetActive(true);
					}
					
					if (_uiPointSprite[1])
					{
						_uiPointSprite[1].SetActive(true);
					}
				}
				else
				{
					if (_uiPointSprite[0])
					{
						_uiPointSprite[0].SetActive(false);
					}
					
					if (_uiPointSprite[1])
					{
						_uiPointSprite[1].SetActive(false);
					}
				}
			}
			
			_nPointIndex++;
			// Keeps the index cycling 0, 1, 2.
			_nPointIndex %= 3;
		}
	}
	
	void OnPacket(object pck)
	{
		Debug.Log("LoginScene:OnPacket : " + pck.ToString());
	}
}
