/*
 * Popup that sends a memo to one user. SetPopup must run first: it sets the panel depth, the
 * sender id and token, the recipient label and the recipient number. OnSend starts Transmit, which
 * builds the sender query, appends the receiver and the escaped message text, sends it, and closes
 * the popup when any response arrives.
 */
using UnityEngine;
using System.Collections;

public class SendPopUp : MonoBehaviour {

    protected PopupType _PopupType;

    public UILabel labelTo;
    public UIInput labelText;

    private string sLoginUserId;
    private string sLoginToken;

    /// <summary>
    /// Stays -1 until SetPopup copies the recipient's number from the popup type.
    /// </summary>
    private int _iTargetUserNo = -1;

    public void SetPopup(PopupType pType)
    {
        _PopupType = pType;

        UIPanel uiPanel = gameObject.GetComponent<UIPanel>();
        uiPanel.depth = pType.panelDepth;

        sLoginUserId = GlobalData.g_iUSN.ToString();
        sLoginToken = GlobalData.g_strLoginToken;

        Debug.Log("Login Token Length : " + sLoginToken.Length);
        // Only the first 32 characters of the token are sent, so the stored token must be at least
        // that long.
        sLoginToken = sLoginToken.Substring(0, 32);

        labelTo.text = "To. " + pType.txtMsg;

        _iTargetUserNo = pType.userNo;
    }

    public void OnSend()
    {
        Debug.Log("OnSend");

        StartCoroutine("Transmit");
    }

    public void OnClose()
    {
        PopupManager.Instance.DeletePopup(gameObject);
    }

    private IEnumerator Transmit()
    {
        string strArg = string.Format("senderUsn={0}&senderLoginToken={1}", sLoginUserId, sLoginToken);

        string url = GameManager.Instance.GetWebUrl(GameManager.eWebReqAddressType.eWebReqAddressType_SendMemoCall, strArg);

        Debug.Log("Dev Message Test : Length : " + sLoginToken.Length);

        // Receiver and message are appended to the URL that GetWebUrl built; the message is
        // URL-escaped so spaces and symbols survive the query string.
        url = string.Format("{0}&receiverUsn={1}&msg={2}", url, _iTargetUserNo, WWW.EscapeURL(labelText.value));

        Debug.Log("Dev Message Test : receiverUsn=" + _iTargetUserNo);

        using (WWW www = new WWW(url))
        {
            yield return www;

            Debug.Log("Dev Test Message Test : " + www.text);

            // The popup closes whatever the reply says; the response text is only logged.
            PopupManager.Instance.DeletePopup(gameObject);
        }
    }
}
