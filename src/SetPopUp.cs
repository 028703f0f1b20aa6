/*
 * Configures a generic message popup from a PopupType and runs its callbacks when OK or Cancel is
 * pressed. SetPopup must run first, since it stores the PopupType that both button handlers read.
 */
using UnityEngine;

public class SetPopUp : MonoBehaviour 
{
	public GameObject goOk;
	public GameObject goCancel;
	public N_SysFontText labelText;
	
	public GameObject[] goButtons;

	private PopupType _PopupType;

	//-------------------------------------------------------------------------------
	public void SetPopup( PopupType pType )
	{
		Debug.Log( string.Format( "SetPopup panelDepth:{0}, flagButton:{1}, txtMsg:{2}", 
									pType.panelDepth, pType.flagButton, pType.txtMsg ) );

		_PopupType = pType;

		// 텍스트 설정
		if( labelText != null )
		{
			// Shrinks the font to 80 percent and turns wrapping off; a font size of 0 is treated
			// as 36, giving (int)(36 * 0.8) = 28.
			if(_PopupType.forceDisableWrapTxt)
			{
				int originalFontSize = labelText.FontSize;
				
				if(originalFontSize == 0)
				{
					originalFontSize = 36;
				}
				
				labelText.FontSize = (int)((float)originalFontSize * 0.8f) ;
				labelText.isWrapTxt = false;
			}
			
			labelText.Text = pType.txtMsg;
		}

		// ** 패널 번호 설정 (버튼 컨트롤 이전에)
		UIPanel panel = this.gameObject.GetComponent<UIPanel>();
		if( panel != null )
		{
			panel.depth = pType.panelDepth;
		}
		
		// 버튼 활성화
		switch ( pType.flagButton)
		{
		case PopupType.ePopupButton.POPUP_BUTTON_OK :
			if( goButtons[0] != null )
			{
				goButtons[0].SetActive( true );
			}
			break;
		case PopupType.ePopupButton.POPUP_BUTTON_OKCANCEL :
			if( goButtons[1] != null )
			{
				goButtons[1].SetActive( true );
			}
			if( goCancel != null )
			{
				goCancel.SetActive( true );
			}
			break;
			
		case PopupType.ePopupButton.POPUP_BUTTON_GETCHIP :
			if( goButtons[2] != null )
			{
				goButtons[2].SetActive( true );
			}
			if( goCancel != null )
			{
				goCancel.SetActive( true );
			}
			break;
			
		case PopupType.ePopupButton.POPUP_BUTTON_BUYCANCEL :
			if( goButtons[3] != null )
			{
				goButtons[3].SetActive( true );
			}
			if( goCancel != null )
			{
				goCancel.SetActive( true );
			}
			break;
			
		case PopupType.ePopupButton.POPUP_BUTTON_NONE :	// 버튼 없음
			break;
		}
		
	}
	//-------------------------------------------------------------------------------
	public void OnOkButton()
	{
		// The callback runs before the popup is deleted; in the Login scene the login button is
		// then re-enabled.
		if( _PopupType.eventMethod != null )
		{
			_PopupType.eventMethod();
		}
		
		if( PopupManager.Instance )
		{
			PopupManager.Instance.DeletePopup(gameObject);
		}
		
		if( SceneManager.Instance && SceneManager.Instance._eSceneState == SceneManager.eScene.Login &&
			( LoginScene.Instance != null) )
		{
			( LoginScene.Instance ).SetLoginButtonActive( true );
		}

		
	}
	//-------------------------------------------------------------------------------
	public void OnCancelButton()
	{
		Debug.Log( "SetPopup OnCancelButton" );
		// Cancel runs eventMethod2 rather than eventMethod and leaves the login button alone.
		if( _PopupType.eventMethod2 != null )
		{
			_PopupType.eventMethod2();
		}

		if( PopupManager.Instance )
		{
			PopupManager.Instance.DeletePopup(gameObject);
		}
	
	}
}
