/// <summary>
/// What PopupManager hands a message box through SetPopup: the text (or the receiver's name), the
/// panel depth, which buttons to show, the button callbacks and the receiver's user number.
/// </summary>
public class PopupType
{
	public enum ePopupButton
	{
		POPUP_BUTTON_NONE,		// no button
		POPUP_BUTTON_OK,
		POPUP_BUTTON_OKCANCEL,
		POPUP_BUTTON_GETCHIP,
		POPUP_BUTTON_BUYCANCEL,
	}

	public string			txtMsg;
	public int				panelDepth;
	public ePopupButton		flagButton = ePopupButton.POPUP_BUTTON_OK;
	public OnCBEvent		eventMethod;
	public OnCBEvent		eventMethod2;
	public bool				forceDisableWrapTxt;
	public int				userNo;
}
