/*
 * Requests a device-switching code from the server and shows it for a limited time. onShow fills
 * in the guide texts and the user id. The create button turns its collider off while a
 * /GuestGenerateCode request is queued. The callback then either shows the returned code and
 * starts a 180-second timer that blanks it, or shows a network toast. The collider serves as the
 * in-flight guard and is turned back on in both outcomes. onClose stops the timer so it cannot
 * clear the text after the popup has closed.
 */
using UnityEngine;
using System.Collections;
using SimpleJSON;
using static MGASClient;




public class CPopDeviceSwitchingCreateCode : CPopupBase
{
    [SerializeField]
    private SysFontText sysfont0;

    [SerializeField]
    private SysFontText sysfont1;

    [SerializeField]
    private SysFontText sysfontUserId;

    [SerializeField]
    private SysFontText sysfontMobileCode;

    [SerializeField]
    private tk2dTextMeshExt txtCode;

    [SerializeField]
    private BoxCollider colBtnCreateCode;

    private Coroutine timeLimitCoroutine;



    protected override void onShow()
    {
        sysfont0.Text = StringPack.STRING_DEVICE_SWITCHING_GUIDE1;
        sysfont1.Text = StringPack.STRING_DEVICE_SWITCHING_GUIDE2;
        sysfontUserId.Text = GlobalData.g_UserID;
        base.onShow();
    }

    public void OnClickBtnCreateCode(tk2dUIItem item)
    {
        // Ignores taps while a request is still outstanding.
        if (!colBtnCreateCode.enabled) return;
        colBtnCreateCode.enabled = false;

        AndroidManager.Instance.mgasclient.Enq(
            MGASElement.Create().
            SetController("/GuestGenerateCode").
            SetParam(
            new MGASSetParam(
                delegate (MGASElement el)
                {
                    // Without a user number or login token, the delegate returns false and adds no
                    // body parameters.
                    if (GlobalData.g_iUSN == 0 ||
                    string.IsNullOrEmpty(GlobalData.g_strLoginToken))
                        return false;
                    el.AddBodyParam("usn", GlobalData.g_iUSN).AddBodyParam("login_token", GlobalData.g_strLoginToken);
                    return true;
                }
                )).
            SetCallback(
                delegate (MGASClient.RESULT result, string aText)
                {
                    Debug.Log("### /GuestGenerateCode response : " + aText);
                    if ((int)result == 0)
                    {
                        JSONNode resultNode = JSON.Parse(aText);

                        // A code is shown only when PROC_STAT is "00" and a MOBILECODE entry
                        // exists; a null parse or any missing key falls through to the failure
                        // block.
                        if (resultNode != null &&
                        resultNode["Result"] != null &&
                        resultNode["Result"]["PROC_STAT"] != null &&
                        "00".Equals((string)resultNode["Result"]["PROC_STAT"]) &&
                        resultNode["List"] != null &&
                        resultNode["List"]["MOBILECODE"] != null)
                        {
                            txtCode.text = resultNode["List"]["MOBILECODE"].Value;
                            colBtnCreateCode.enabled = true;
                            // Stops an earlier timer so a new code gets the full 180 seconds
                            // instead of being blanked early by the old one.
                            if (timeLimitCoroutine != null)
                                CPopupManager.Instance.StopCoroutine(timeLimitCoroutine);
                            timeLimitCoroutine = CPopupManager.Instance.StartCoroutine(TimeLimit());
                            return;
                        }
                    } 
                    
                    { //실패---------------------------
                        // Reached for a non-zero result and for any response that failed the
                        // checks above.
                        CPopupManager.Instance.ShowToastMsg(StringPack.STRING_CHECK_NET_CONDITION, 2f, 0);
                        colBtnCreateCode.enabled = true;
                        return;
                    }

                })
            );
    }

    protected override void onClose()
    {
        if (timeLimitCoroutine != null)
        {
            CPopupManager.Instance.StopCoroutine(timeLimitCoroutine);
            timeLimitCoroutine = null;
        }
        base.onClose();
    }

    IEnumerator TimeLimit()
    {
        yield return new WaitForSeconds(180);
        txtCode.text = string.Empty;
    }

}
