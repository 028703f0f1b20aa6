/*
 * Shows a loading tip for a game type and drives a progress bar that advances on its own. Enabling
 * the object looks up the tip text, first downloading and loading the tip list when it is not yet
 * loaded. SetGameType has to be called before enabling, or the previous type's tip and name show.
 * While the download flag is set, Update steps the bar until it is full, then removes the tip
 * object and tells the lobby that loading has ended.
 */
using UnityEngine;
using System.Collections.Generic;

public class CLoadGameTip : MonoBehaviour
{
	private int _nGameType = 0;
	
	public SysFontText    _uiLabel = null;
	public tk2dClippedSprite _uiSlider;

	public bool isDownLoad = false;
	public float fAutoProgressBar = 0f;

	private float fLastAutoTime;
	private float fAutoTime = 0.2f;

	private Vector3 sprTipPosition;

	public tk2dSprite sprTip;
	public tk2dTextMesh txtTipGameName;

	private SimpleJSON.JSONNode tipNode = null;

	private static Dictionary<int, List<string>> dic;

	void Awake()
	{
		// Kept as the base position so the name-width shift in GameTipContentsChange is measured
		// from the same spot on every call instead of adding up.
		sprTipPosition = sprTip.transform.localPosition;
	}

	void Start()
	{
		fLastAutoTime = Time.time;
	}

	void OnEnable()
	{
		GameTip_Request();
	}

	void Update()
	{
		if (isDownLoad)
		{
			// Adds 0.1 per 0.2-second step, so the bar fills after about ten steps, roughly two
			// seconds.
			if (Time.time - fLastAutoTime > fAutoTime)
			{
				fAutoProgressBar += 0.1f;
				fLastAutoTime = Time.time;
			}

			this.SetProgressPosition(fAutoProgressBar);

			if (fAutoProgressBar >= 1f)
			{
				GameObject obj = GameObject.Find("LoadGameTip");
				
				if ( obj )
				{
					Destroy(obj);
					obj = null;
					
					// 로비로 간다... -.-
					GameObject obSC = GameObject.Find("CasinoLobby");
					if (obSC)
					{
						obSC.BroadcastMessage("lobby_loadingEnd");
					}
					
					System.GC.Collect();
				}
			}
		}
	}

	public void GameTip_Request()
	{
		if (AndroidManager.Instance.sqlitemanager.IsLoadGameTipQuestList() == true)
		{
			GameTipContentsChange();
		}
		else
		{
			AndroidManager.Instance.simplewebclient.Enq(
				SimpleWebClient.Element.Create()
				.SetURL(GlobalDefine._szFtpUrl + "/assetbundle/globalinfo/" + ClientInfo.Instance.GetLanguageName() + "_gtql2.bin")
				.CachingKey( ClientInfo.Instance.GetLanguageName() + "_gtql2")
				.SetCallback((SimpleWebClient.RESULT result, SimpleJSON.JSONNode node) =>
				{
					// On failure nothing is loaded and the tip text is left as it was.
					if(result == SimpleWebClient.RESULT.SUCCESS)
					{					
						AndroidManager.Instance.sqlitemanager.Init(ClientInfo.Instance.GetLanguageName() + "_gtql2", null);
						GameTipContentsChange();
					}
					
					return;
				}));
			            
		}

	}

	void GameTipContentsChange()
	{
		if (_nGameType == 0)
		{
			txtTipGameName.text = string.Empty;
			sprTip.transform.localPosition = sprTipPosition;
		}
		else
		{
			txtTipGameName.text = StringPack.GetGameNameLong((MD_CLIENTTYPE_ID)_nGameType);

			Bounds bounds = txtTipGameName.GetEstimatedMeshBoundsForString(txtTipGameName.text);
			// Moves the tip icon right by the rendered name width plus 10, so it sits after the
			// name.
			sprTip.transform.localPosition = new Vector3(sprTipPosition.x + bounds.size.x + 10.0f, sprTipPosition.y, sprTipPosition.z);
		}

		_uiLabel.Text = AndroidManager.Instance.sqlitemanager.GetGameTip(_nGameType);
	}

	public void SetGameType(int p_nGameType)
	{
		_nGameType = p_nGameType;
	}

	// 다운로드 Bar를 셋팅한다.
	public void SetIsDownload(bool p_bIsDn)
	{
		this.isDownLoad = p_bIsDn;
		// Resets the fill so each download run starts from empty.
		this.fAutoProgressBar = 0f;
	}

	public void SetProgressActive(bool p_bActive)
	{
		if (_uiSlider)
		{
			_uiSlider.gameObject.SetActive(p_bActive);
		}
	}

	public void SetProgressPosition(float p_value)
	{
		fAutoProgressBar = Mathf.Max(0f, fAutoProgressBar);
		fAutoProgressBar = Mathf.Min(fAutoProgressBar, 1f);

		if (_uiSlider)
		{
			p_value = Mathf.Max(0f, p_value);
			p_value = Mathf.Min(p_value, 1f);

			_uiSlider.ClipRect = new Rect(0, 0, p_value, 1);
		}
	}
}
