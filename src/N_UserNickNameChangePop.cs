/*
 * Runs a popup that changes the player's nickname. onShow fills the labels from the string pack
 * and hides the confirm button, and onTxtChange shows it only while the input is non-empty.
 * clickCofirm rejects names longer than eight characters or containing a space, then queues a
 * "/Member/ChangeNick" request through the MGAS client. When ProcStat is "00", ApiCallback writes
 * the new nickname to the top-menu profile, the global nick and the optional account profile, then
 * closes the popup.
 */
using UnityEngine;

public class N_UserNickNameChangePop : CPopupBase
{

    public SysFontText[] txts;
    public GameObject confirmBtObj;
    [SerializeField]
    tk2dUITextInputExt inputUserNickName;

    public N_AccountProfile accountProfile;

    protected override void onShow()
    {
        txts[0].Text = StringPack.STRING_NICKNAMECHANGE_TXTS[0];
        txts[1].Text = StringPack.STRING_NICKNAMECHANGE_TXTS[1];
        // The placeholder label and the input's empty-display text both get the same string.
        inputUserNickName.emptyDisplayLabel.Text = StringPack.STRING_NICKNAMECHANGE_TXTS[5];
        inputUserNickName.emptyDisplayText = StringPack.STRING_NICKNAMECHANGE_TXTS[5];
        confirmBtObj.SetActive(false);
        base.onShow();
    }

    public void onClose()
    {
        Close();
    }

    public void onTxtChange()
    {
        Debug.Log("onTxtChange " + inputUserNickName.Text.Length);
        confirmBtObj.SetActive(inputUserNickName.Text.Length > 0);
    }

    /// <summary>
    /// A nine-character name shows message 4, and any space shows message 3; either stops before a
    /// request is queued.
    /// </summary>
    public void clickCofirm()
    {
        if (inputUserNickName.Text.Length > 8)
        {
            CPopupManager.Instance.ShowMessageOk(StringPack.STRING_NICKNAMECHANGE_TXTS[4], null);
            return;
        }
        if (inputUserNickName.Text.Contains(" "))
        {
            CPopupManager.Instance.ShowMessageOk(StringPack.STRING_NICKNAMECHANGE_TXTS[3], null);
            return;
        }
        AndroidManager.Instance.mgasclient
        .Enq
        (
            MGASClient.MGASElement.Create()
            .SetController("/Member/ChangeNick")
            .SetParam(el =>
            {
                // When the user number is 0 or the login token is empty, the builder adds no
                // parameters and returns false.
                if (GlobalData.g_iUSN == 0 || string.IsNullOrEmpty(GlobalData.g_strLoginToken))
                    return false;

                // The path segments go in this order: "v1", user number, login token, then the
                // URL-escaped nickname.
                el.AddURiParam("v1").AddURiParam(GlobalData.g_iUSN).AddURiParam(GlobalData.g_strLoginToken).AddURiParam(WWW.EscapeURL(inputUserNickName.Text));
                return true;
            })
            .SetCallback(ApiCallback)
        );
    }

    /// <summary>
    /// Only a SUCCESS result is acted on; any other result is just logged. The nickname applied is
    /// read from the input field when the reply arrives.
    /// </summary>
    void ApiCallback(MGASClient.RESULT result,string text)
    {
        Debug.Log("userNickChangeResult => " + text);
        if (result == MGASClient.RESULT.SUCCESS)
        {
            var jsonObj = SimpleJSON.JSON.Parse(text);
            switch (jsonObj["ProcStat"].Value)
            {
                case "00":
                    AssignManager.Instance.goPanelTopMenu.GetComponent<PanelTopUIMenu>().goUserProfile.GetComponent<CasinoProfile>().sysFontNick.Text = inputUserNickName.Text;
                    GlobalData.g_UserNick = inputUserNickName.Text;
                    if (accountProfile != null)
                    {
                        accountProfile.userName.Text = inputUserNickName.Text;
                        accountProfile.nickNameChangeBt.SetActive(false);
                    }
                    onClose();
                    CPopupManager.Instance.ShowMessageOk(StringPack.STRING_NICKNAMECHANGE_TXTS[2], null);
                    break;
                // Any other ProcStat shows "Error" with the code and leaves the popup open.
                default:
                    CPopupManager.Instance.ShowMessageOk("Error " + jsonObj["ProcStat"].Value, null);
                    break;
            }
        }        
    }


}
