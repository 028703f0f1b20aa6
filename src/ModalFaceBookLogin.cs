/*
 * On click, clears any open popups and messages, shows loading, closes every popup and starts the
 * Facebook flow; when the popup is destroyed, it notifies callbackObj through SendMessage.
 */
using UnityEngine;

public class ModalFaceBookLogin : CPopupBase
{
	public GameObject callbackObj;

	public void OnClickGoFaceBook()
	{
		Debug.Log("OnClickGoFaceBook");
		if (PopupManager.Instance != null)
		{
			PopupManager.Instance.DeleteOpenPopup();
			PopupManager.Instance.DeleteOpenMessage();
			PopupManager.Instance.AddLoading();
		}
		if (CPopupManager.Instance != null)
		{
			CPopupManager.Instance.CloseAll();
		}
		ButtonManager.Instance.FacebookPeristalsis();
	}

	private void OnDestroy()
	{
		if (callbackObj != null)
		{
			callbackObj.SendMessage("onCloseFBGuestPeristalsis");
		}
	}
}
