/*
 * Sets the message text shown by an OK popup's window/txtMessage label.
 */
using UnityEngine;

public class CPopUpOk : CPopupBase
{
    public void SetPopUp (string _strLanguagePack) {
        gameObject.transform.FindChild("window").FindChild("txtMessage").GetComponent<SysFontText>().Text = _strLanguagePack;
    }
}
