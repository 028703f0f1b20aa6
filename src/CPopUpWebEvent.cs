using System;
using System.Linq;
using UnityEngine;
using SimpleJSON;

/// <summary>
/// Web event prompt that sends an app request and then closes.
/// </summary>
public class CPopUpWebEvent : CPopupBase
{
    public Action<CPopUpWebEvent> clickItemAction;

    public void ClickItemAction()
    {
        GameObject.FindObjectOfType<CasinoLobby>().sendAppRequestME();
        this.Close();
    }

    /// <summary>
    /// CloseCoroutine has taken it off the stack already; the dim overlay goes once the stack is
    /// empty, then the lobby UI is refreshed before it destroys itself.
    /// </summary>
    protected override void onClose()
    {        
        this.gameObject.SetActive(false);
        if (!isIgnoreDepth)
        {
            if (CPopupManager.Instance.popupStack.Count == 0)
            {
                PopupManager.Instance.goAlpha.SetActive(false);
                tk2dUICameras(true);
            }
        }
        Debug.Log("onClose : " + this.gameObject.name + " stak : " + CPopupManager.Instance.popupStack.Count);
		GameObject.FindObjectOfType<N_LobbyManager> ().baseUIChanged ();
        Destroy(this.gameObject);
    }
}
