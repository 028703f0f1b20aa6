/*
 * Message popup with an OK button and an optional Cancel button, plus CMessageBoxCallback, which
 * delivers a named method call to a target GameObject through SendMessage. Callers set the public
 * text, function-name and target fields, then call one Show method. Each Show method builds the
 * callbacks or stores a download item and lays out the buttons. OnClick runs the matching action,
 * then destroys the object named PopupMessageBox.
 */
using UnityEngine;

public class CMessageBoxCallback
{
	public GameObject goTarget;
	public string	  strFunction = "";
	
	public string	  strParam = "";
	

	
	public CMessageBoxCallback (GameObject p_goTarget, string p_strFunction, string p_strParam = "")
	{
		goTarget = p_goTarget;
		strFunction = p_strFunction;
		strParam = p_strParam;
	}
	
	/// <summary>
	/// Does nothing without a target. A null or empty parameter sends the call with no argument;
	/// otherwise the string is passed as its single argument.
	/// </summary>
	public void Run()
	{
		if (goTarget)
		{
			if(true == string.IsNullOrEmpty(strParam))
            {
				goTarget.SendMessage(strFunction);
			}
            else
            {
				goTarget.SendMessage(strFunction, strParam);
			}
		}
	}
}

public class MessageBox : MonoBehaviour {
	public GameObject		m_goBtn_OK;
	public GameObject		m_goBtn_Cancel;
	public N_SysFontText	m_uiLable_Text;

	private Vector3			m_vecOrg_Ok;
	private Vector3			m_vecOrg_Cancel;

	public MESSAGE_BOX_TYPE m_mbType;

	public string			m_szMessage = "";
	public string			m_szFunctionOk = "";
	public string			m_szFunctionCancel = "";
	public string			m_szParam = "";
    public GameObject		m_goTarget;

	CMessageBoxCallback		m_ok_callback = null;
	CMessageBoxCallback		m_cancel_callback = null;

	CDownManagerItem		m_downmanager_item = null;
	void Awake()
	{
		m_ok_callback = null;
		m_cancel_callback = null;
		m_downmanager_item = null;


		if (m_goBtn_OK)
		{
			// These saved world positions let ShowOkCancel undo the centering that both
			// single-button Show methods apply.
			m_vecOrg_Ok = m_goBtn_OK.transform.position;
		}
		if (m_goBtn_Cancel)
		{
			m_vecOrg_Cancel = m_goBtn_Cancel.transform.position;
		}
	}
	public void ShowOk()
	{
		m_ok_callback = new CMessageBoxCallback (m_goTarget, m_szFunctionOk, m_szParam);

		if (m_uiLable_Text)
		{
			m_uiLable_Text.Text = m_szMessage;
		}
		if (m_goBtn_OK)
		{
			m_goBtn_OK.SetActive(true);
			// Centers OK at x 0 while keeping its height, since Cancel is hidden. The Vector2
			// conversion also sets z to 0.
			m_goBtn_OK.transform.position = new Vector2(0, m_goBtn_OK.transform.position.y);
		}

		if (m_goBtn_Cancel)
		{
			m_goBtn_Cancel.SetActive(false);
		}
	}

	public void ShowOkCancel()
	{
		// Unlike ShowOk, both callbacks here ignore m_szParam and send no argument.
		m_ok_callback = new CMessageBoxCallback (m_goTarget, m_szFunctionOk, "");
		m_cancel_callback = new CMessageBoxCallback (m_goTarget, m_szFunctionCancel, "");
		
		if (m_uiLable_Text)
		{
			m_uiLable_Text.Text = m_szMessage;
		}
		
		if (m_goBtn_OK)
		{
			m_goBtn_OK.SetActive(true);
			m_goBtn_OK.transform.position = m_vecOrg_Ok;
		}
		
		if (m_goBtn_Cancel)
		{
			m_goBtn_Cancel.SetActive(true);
			m_goBtn_Cancel.transform.position = m_vecOrg_Cancel;
		}
	}
	
	/// <summary>
	/// Shows an OK-only box whose OK starts the given download item; it builds no m_ok_callback.
	/// </summary>
	public void ShowOk(CDownManagerItem p_item )
	{
		m_downmanager_item = p_item;
		
		if (m_uiLable_Text)
		{
			m_uiLable_Text.Text = m_szMessage;
		}
		
		if (m_goBtn_OK)
		{
			m_goBtn_OK.SetActive(true);
			m_goBtn_OK.transform.position = new Vector2(0, m_goBtn_OK.transform.position.y);
		}
		
		if (m_goBtn_Cancel)
		{
			m_goBtn_Cancel.SetActive(false);
		}
	}

	public void OnClick()
	{
		Debug.Log("버튼 메세지 : " + UIButton.current.name);
		switch(UIButton.current.name)
		{
			case "Btn_Ok":
			{
				// A stored download item takes precedence over m_ok_callback.
				if(m_downmanager_item != null)
				{
					m_downmanager_item.Start();

				}
				else
				{
					m_ok_callback.Run();
				}
			}
			break;
			
			case "Btn_Cancel":
			{
				// m_cancel_callback is built only by ShowOkCancel, so Cancel depends on that
				// method having been called.
				m_cancel_callback.Run();
			}
			break;
		}
		
		PopupDestory();

	}

	void PopupDestory()
	{
		GameObject       pLoadSettingPopup     = null;
		
		pLoadSettingPopup = GameObject.Find("PopupMessageBox");
		if (pLoadSettingPopup)
		{
			Destroy(pLoadSettingPopup);
			pLoadSettingPopup = null;
		}
	}
}
