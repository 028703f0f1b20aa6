/*
 * Popup that offers a game download. Start localizes the Download and Later button sprites by the
 * client language, picks a banner texture from m_szFunctionOk, and builds a callback that sends
 * m_szFunctionOk with m_szParam to m_goTarget. OnClick runs that callback only for Btn_Download,
 * then destroys the popup by finding the object named LoadGameDownload. The public fields must be
 * set before Start, because the callback captures their values there.
 */
using System;

using UnityEngine;

public class LoadGameDownload : MonoBehaviour {
	public GameObject		m_goBtn_Download;
	public GameObject		m_goBtn_Later;
	public UITexture		m_uiTexture;

	public string			m_szFunctionOk = "";
	public string			m_szParam = "";
    public GameObject		m_goTarget;

	CMessageBoxCallback		m_download_callback = null;

	/// <summary>
	/// Also tears the popup down by name when this component is destroyed.
	/// </summary>
	void OnDestroy()
	{
		PopupDestory ();
		System.GC.Collect();
	}

	// Use this for initialization
	void Start () {
		string szLanguage = ClientInfo.Instance.GetLanguageName();

		if (m_goBtn_Download)
		{
			UIButton	pUiButton = m_goBtn_Download.GetComponent<UIButton>();

			if(pUiButton)
			{
				UISprite	pUiSprite = pUiButton.gameObject.GetChildComponent<UISprite>("Background");

				if(pUiSprite)
				{
					// Names are prefix plus language: for language name eng, the normal sprite is
					// bt_download1_eng and the pressed one is bt_download2_eng.
					pUiSprite.spriteName = string.Format("bt_download1_{0}", szLanguage);
				}

				pUiButton.normalSprite = string.Format("bt_download1_{0}", szLanguage);
				pUiButton.hoverSprite = string.Format("bt_download1_{0}", szLanguage);
				pUiButton.pressedSprite = string.Format("bt_download2_{0}", szLanguage);
				pUiButton.disabledSprite = string.Format("bt_download1_{0}", szLanguage);
			}
		}

		if (m_goBtn_Later)
		{
			UIButton	pUiButton = m_goBtn_Later.GetComponent<UIButton>();
			
			if(pUiButton)
			{
				UISprite	pUiSprite = pUiButton.gameObject.GetChildComponent<UISprite>("Background");
				
				if(pUiSprite)
				{
					pUiSprite.spriteName = string.Format("bt_later1_{0}", szLanguage);
				}
				
				pUiButton.normalSprite = string.Format("bt_later1_{0}", szLanguage);
				pUiButton.hoverSprite = string.Format("bt_later1_{0}", szLanguage);
				pUiButton.pressedSprite = string.Format("bt_later2_{0}", szLanguage);
				pUiButton.disabledSprite = string.Format("bt_later1_{0}", szLanguage);
			}
		}


		// An unlisted function name leaves the texture unchanged. Both goHoldem and
		// goHoldem_Invite load Atlas/GameDownload/eng/download_holdem when the language is eng.
		switch (m_szFunctionOk) 
		{
		case "goHoldem":
		case "goHoldem_Invite":
		{
			m_uiTexture.mainTexture = Resources.Load(string.Format("Atlas/GameDownload/{0}/download_{1}", szLanguage, "holdem")) as Texture2D;
		}
			break;
		case "goSlot":
		{
			m_uiTexture.mainTexture = Resources.Load(string.Format("Atlas/GameDownload/{0}/download_{1}", szLanguage, "heroslot")) as Texture2D;
		}
			break;
		case "goClassicSlot":
		{
			m_uiTexture.mainTexture = Resources.Load(string.Format("Atlas/GameDownload/{0}/download_{1}", szLanguage, "classicslot")) as Texture2D;
		}
			break;
		case "goSocialSlot":
		{
			m_uiTexture.mainTexture = Resources.Load(string.Format("Atlas/GameDownload/{0}/download_{1}", szLanguage, "fhslot")) as Texture2D;
		}
			break;
		}

		// The callback exists only after Start, so OnClick relies on Start having run.
		m_download_callback = new CMessageBoxCallback(m_goTarget, m_szFunctionOk, m_szParam);
	}

	
	public void OnClick()
	{
		Debug.Log("버튼 메세지 : " + UIButton.current.name);
		switch(UIButton.current.name)
		{
		case "Btn_Download":
		{
				m_download_callback.Run();
		}
			break;
		// Later does nothing beyond closing the popup below.
		case "Btn_Later":
		{
		}
			break;
		}
		
		PopupDestory();

	}
	
	void PopupDestory()
	{
		GameObject       pLoadSettingPopup     = null;
		
		pLoadSettingPopup = GameObject.Find("LoadGameDownload");
		if (pLoadSettingPopup)
		{
			Destroy(pLoadSettingPopup);
			pLoadSettingPopup = null;
		}
	}
}
