/*
 * Lets a player enter a user id and a mobile code from another device to move a guest account onto
 * this one. onShow fills the guide text and input placeholders. OnClickBtnConfirm checks the
 * fields, sends them with this device's two ids to /GuestSwitchDevice/v2, and turns the returned
 * PROC_STAT into a guest login, a toast or a message popup. Closing through the close button sets
 * closingOption, which onClose reads to send ShowButton to the ButtonFunction object.
 */
using UnityEngine;
using SimpleJSON;
using static MGASClient;



public class CPopDeviceSwitchingInputCode : CPopupBase
{
    [SerializeField]
    private SysFontText sysfont0;

    [SerializeField]
    private tk2dTextMesh txtUserId;

    [SerializeField]
    private tk2dTextMesh txtMobileCode;


    [SerializeField]
    private BoxCollider colBtnConfirm;


    protected override void onShow()
    {
        sysfont0.Text = StringPack.STRING_DEVICE_SWITCHING_GUIDE3;

        //placehodler..
        tk2dUITextInput uiText = transform.Find("window/1.UpperInput/txtinputUserId").GetComponent<tk2dUITextInput>();
        uiText.emptyDisplayText = "guest@000000";
        tk2dTextMesh txtEmpty = transform.Find("window/1.UpperInput/txtinputUserId/txtEmptyDisplay").GetComponent<tk2dTextMesh>();
        // The placeholder mesh is drawn in light grey (0.7 on each channel). Its text is copied
        // from emptyDisplayText, so the input and its display show the same string.
        txtEmpty.color = new Color(0.7f, 0.7f, 0.7f);
        txtEmpty.text = uiText.emptyDisplayText;

        // uiText and txtEmpty are reused for the mobile code field, which gets the same treatment
        // with its own placeholder.
        uiText = transform.Find("window/1.UpperInput/txtinputMobileCode").GetComponent<tk2dUITextInput>();
        uiText.emptyDisplayText = "******";
        txtEmpty = transform.Find("window/1.UpperInput/txtinputMobileCode/txtEmptyDisplay").GetComponent<tk2dTextMesh>();
        txtEmpty.color = new Color(0.7f,0.7f,0.7f);
        txtEmpty.text = uiText.emptyDisplayText;

        // The base call comes after the text setup, so the popup opens with its labels already
        // filled.
        base.onShow();
    }

    public void OnClickBtnConfirm(tk2dUIItem item)
    {
        // The collider acts as a busy flag until the server answers.
        if (!colBtnConfirm.enabled) return;
        colBtnConfirm.enabled = false;

        // Empty fields are rejected before any request and the button is re-enabled.
        if (string.IsNullOrEmpty(txtUserId.text) ||
            string.IsNullOrEmpty(txtMobileCode.text))
        {
            CPopupManager.Instance.ShowToastMsg(StringPack.STRING_DEVICE_SWITCHING_WRONG_INPUT, 4f, 0);
            colBtnConfirm.enabled = true;
            return;
        }

        // This request sends no usn or login token, and it skips HMAC auth. All parameters are
        // bound when the request is queued, so the typed values are read at click time.
        AndroidManager.Instance.mgasclient.Enq(
            MGASElement.Create().
            SetController("/GuestSwitchDevice/v2").
            AddBodyParam("did", AndroidManager.Instance.GetDeviceID2()).
            AddBodyParam("uid", AndroidManager.Instance.GetDeviceID()).
            AddBodyParam("user_id", txtUserId.text).
            AddBodyParam("mobile_code", txtMobileCode.text).
            SkipHMACAuth().
            SetCallback(
                delegate (MGASClient.RESULT result, string aText)
                {
                    {
                        Debug.Log(aText);
                        if ((int)result == 0)
                        {
                            JSONNode resultNode = JSON.Parse(aText);

                            // Here PROC_STAT is read at the top level, not under "Result" as in
                            // the code generation response.
                            if (resultNode != null && resultNode["PROC_STAT"] != null)
                            {
                                string procStat = resultNode["PROC_STAT"].Value;

                                if("00".Equals(procStat))
                                {
                                    //게스트로그인
                                    GameObject.Find("ButtonFunction").SendMessage("OnGuestLogin");
                                    return;
                                }
                                else if("11".Equals(procStat))
                                {
                                    CPopupManager.Instance.ShowToastMsg(StringPack.STRING_DEVICE_SWITCHING_INVALID_VALUE, 4f, 0);
                                    colBtnConfirm.enabled = true;
                                    return;
                                }
                                else if ("12".Equals(procStat))
                                {
                                    CPopupManager.Instance.ShowToastMsg(StringPack.STRING_DEVICE_SWITCHING_WRONG_INPUT, 4f, 0);
                                    colBtnConfirm.enabled = true;
                                    return;
                                }
                                else if ("13".Equals(procStat))
                                {
                                    // Status "13" shows a message popup the player must confirm,
                                    // not a timed toast like the other failures.
                                    CPopupManager.Instance.ShowMessagePopOk(StringPack.STRING_DEVICE_SWITCHING_COUNT_OVER);
                                    colBtnConfirm.enabled = true;
                                    return;
                                }

                            }
                        }

                        // Any other status, a parse failure or a transport error lands here.
                        CPopupManager.Instance.ShowToastMsg(StringPack.STRING_DEVICE_SWITCHING_TRY_AGAIN, 4f, 0);
                        colBtnConfirm.enabled = true;
                        return;
                    }
                })
            );
    }

    public override void onClickBtnClose()
    {
        // Marks that the user closed the popup, so onClose restores the button it hid.
        closingOption = 1;
        // closingOption is an inherited field. It is set before the base close call, so onClose
        // can read it during the same close.
        base.onClickBtnClose();
    }

    protected override void onClose()
    {
        base.onClose();

        // Checked after base.onClose, so the button comes back only on a user close.
        if(closingOption == 1)
        {
            GameObject.Find("ButtonFunction").SendMessage("ShowButton");
        }
    }

}
